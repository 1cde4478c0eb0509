/*
 * Describes one load level: its load fraction, the hours spent at it, its baseline power
 * (potencia_0) and its computed power (potencia). The baseline minus the computed power, times the
 * hours, gives the saving at that level.
 */
namespace Caja_negra
{
	public class CargasCN
	{
		private double carga;
		private int horas;
		private double potencia_0 =0;
		private double potencia =0;

		public CargasCN( double carga, int horas)
		{
			setCarga(carga);
			setHoras(horas);
		}
		public void setCarga(double carga)
		{
			this.carga = carga;
		}
		public double getCarga()
		{
			return carga;
		}
		public void setHoras(int horas)
		{
			this.horas = horas;
		}
		public int getHoras()
		{
			return horas;
		}
		public void setPotencia(double potencia)
		{
			this.potencia = potencia;
		}
		public double getPotencia()
		{
			return potencia;
		}
		public void setPotencia_0(double potencia)
		{
			this.potencia_0 = potencia;
		}
		public double getPotencia_0()
		{
			return potencia_0;
		}
	}//class
}
