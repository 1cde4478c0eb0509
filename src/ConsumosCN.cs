/*
 * Stores one consumption value for each of the six load fractions 0.5, 0.6, 0.7, 0.8, 0.9 and 1.0,
 * addressed by the fraction itself.
 */
using System;

namespace Caja_negra
{
	public class ConsumosCN
	{
		private double consumo50 = 0;
		private double consumo60 = 0;
		private double consumo70 = 0;
		private double consumo80 = 0;
		private double consumo90 = 0;
		private double consumo100 = 0;

		public void copiar(ConsumosCN original)
		{
			consumo50 = original.getConsumo(0.5);
			consumo60= original.getConsumo(0.6);
			consumo70= original.getConsumo(0.7);
			consumo80= original.getConsumo(0.8);
			consumo90= original.getConsumo(0.9);
			consumo100= original.getConsumo(1.0);
		}
		/// <summary>
		/// Convert.ToInt32 rounds carga*100 to the nearest integer, so 0.7*100, which is slightly
		/// above 70 in floating point, still selects case 70. A fraction outside the six, such as
		/// 0.55, is silently ignored.
		/// </summary>
		public void setConsumo(double carga, double consumo)
		{
			switch(System.Convert.ToInt32(carga*100))
			{
			case 50:
				consumo50 = consumo;
				break;
			case 60:
				consumo60 = consumo;
				break;
			case 70:
				consumo70 = consumo;
				break;
			case 80:
				consumo80 = consumo;
				break;
			case 90:
				consumo90 = consumo;
				break;
			case 100:
				consumo100 = consumo;
				break;
			}
		}

		/// <summary>
		/// Uses the same rounding as setConsumo; an unknown fraction returns 0.0.
		/// </summary>
		public double getConsumo(double carga)
		{
			int cargaint = System.Convert.ToInt32(carga*100);
			double cons = 0.0;
			switch(cargaint)
			{
			case 50:
				cons = consumo50;
				break;
			case 60:
				cons = consumo60;
				break;
			case 70:
				cons = consumo70;
				break;
			case 80:
				cons = consumo80;
				break;
			case 90:
				cons = consumo90;
				break;
			case 100:
				cons = consumo100;
				break;
			}
			return cons;
		}

	}//class
}
