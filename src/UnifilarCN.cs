/*
 * Holds the plant-wide data for one evaluation: the MV transformer that owns the rest of the
 * network, six load levels, energy price, years and fixed prices. It also sums the energy saving
 * over the load levels.
 */
namespace Caja_negra
{
	public class UnifilarCN
	{
		/// <summary>
		/// Indexes 0 to 5 map to load fractions 0.5 to 1.0; the horasNN, PNN_inicial and PNN_final
		/// methods write into these slots.
		/// </summary>
		public CargasCN[] cargas = new CargasCN[6];
		private double preciokWh = 0.0;
		private int years = 0;
		/// <summary>
		/// These are the defaults kept when the plant data has no P_box or P_com entries.
		/// </summary>
		private double p_box = 100;
		private double p_com_motor = 200;
		private double p_com_VFD = 200;
		private double p_com_condensador = 200;
		private TrafoMV_CN trafoMV = new TrafoMV_CN();
		/// <summary>
		/// The six levels start with zero hours and zero powers until the plant data fills them.
		/// </summary>
		public UnifilarCN()
		{
			cargas[0] = new CargasCN(0.5, 0);
			cargas[1] = new CargasCN(0.6, 0);
			cargas[2] = new CargasCN(0.7, 0);
			cargas[3] = new CargasCN(0.8, 0);
			cargas[4] = new CargasCN(0.9, 0);
			cargas[5] = new CargasCN(1.0, 0);
		}
		/// <summary>
		/// Zeroes only the computed final powers; the hours and baseline powers read from the file
		/// are kept.
		/// </summary>
		public void inicializar()
		{
			P100_final(0);
			P90_final(0);
			P80_final(0);
			P70_final(0);
			P60_final(0);
			P50_final(0);
		}
		public double calcular_ahorro_energético()
		{
			double ahorro_energetico = 0.0;
			//calcular ahorro energetico por cada "carga" din, sumarlo
			for(int i = 0; i< cargas.Length;i++)
			{
				// Only levels whose power dropped by more than 1e-10 count, so a level whose power
				// rose never lowers the total. For example, a baseline of 100, a final power of 90
				// and 2000 hours add 20000.
				if(cargas[i].getPotencia_0()-cargas[i].getPotencia()>0.0000000001)
				ahorro_energetico = ahorro_energetico + (cargas[i].getPotencia_0()-cargas[i].getPotencia())*cargas[i].getHoras();
			}
			return ahorro_energetico;
		}

		public TrafoMV_CN getTrafoMV()
		{
			return trafoMV;
		}
		public void setTrafoMV(TrafoMV_CN trafo)
		{
			this.trafoMV = trafo;
		}

		public double getPrecio()
		{
			return preciokWh;
		}
		public void setPrecio(double p)
		{
			preciokWh = p;
		}

		public int getYears()
		{
			return years;
		}
		public void setYears(int y)
		{
			years = y;
		}

		public double getP_box()
		{
			return p_box;
		}
		public void setP_box(double p)
		{
			p_box = p;
		}
		public double getP_com_motor(){return p_com_motor;}
		public void setP_com_motor(double p){p_com_motor = p;}
		public double getP_com_VFD(){return p_com_VFD;}
		public void setP_com_VFD(double p){p_com_VFD = p;}
		public double getP_com_condensador(){return p_com_condensador;}
		public void setP_com_condensador(double p){p_com_condensador = p;}

		public void horas50(int horas)
		{
			cargas[0].setHoras(horas);
		}
		public void horas60(int horas)
		{
			cargas[1].setHoras(horas);
		}
		public void horas70(int horas)
		{
			cargas[2].setHoras(horas);
		}
		public void horas80(int horas)
		{
			cargas[3].setHoras(horas);
		}
		public void horas90(int horas)
		{
			cargas[4].setHoras(horas);
		}
		public void horas100(int horas)
		{
			cargas[5].setHoras(horas);
		}
		public void P50_inicial(double p50)
		{
			cargas[0].setPotencia_0(p50);
		}
		public void P60_inicial(double p60)
		{
			cargas[1].setPotencia_0(p60);
		}
		public void P70_inicial(double p70)
		{
			cargas[2].setPotencia_0(p70);
		}
		public void P80_inicial(double p80)
		{
			cargas[3].setPotencia_0(p80);
		}
		public void P90_inicial(double p90)
		{
			cargas[4].setPotencia_0(p90);
		}
		public void P100_inicial(double p100)
		{
			cargas[5].setPotencia_0(p100);
		}
		public void P50_final(double p50)
		{
			cargas[0].setPotencia(p50);
		}
		public void P60_final(double p60)
		{
			cargas[1].setPotencia(p60);
		}
		public void P70_final(double p70)
		{
			cargas[2].setPotencia(p70);
		}
		public void P80_final(double p80)
		{
			cargas[3].setPotencia(p80);
		}
		public void P90_final(double p90)
		{
			cargas[4].setPotencia(p90);
		}
		public void P100_final(double p100)
		{
			cargas[5].setPotencia(p100);
		}
	}//class
}
