/*
 * Models a low-voltage transformer and its busbar. calculo_potenciasLV adds the fixed bus load
 * PS/QS to the powers of the attached drives running at the given load level. It removes reactive
 * compensation, adds busbar cable loss, transformer losses and transformer cable loss, and stores
 * P and Q per load level. Drive powers for that level must be written first, and the MV subclass
 * reads the stored results. The cost getters price the compensation VD_reactiva by tiers or by a
 * line fitted to the price table.
 */
using System;
using System.Collections.Generic;

namespace Caja_negra
{
	public class TrafoLV_CN
	{
		
		/// <summary>
		/// Clears the drive list as well as the results, so drives must be re-added with add_acc
		/// before the next calculation.
		/// </summary>
		public void inicializar()
		{
			VD_reactiva=0;
			lista_acc.Clear();
			pot_activa.Clear();
			pot_reactiva.Clear();
			p_reactiva_gorro=0;
		}
		public void calculo_potenciasLV(double carga)
		{
			double P=0;
			double Q=0;
			double S=0;
			
			double factor_carga=0;
			
			double[] pots=new double[3];
			
			pots=calcular_potencias_barraLV(carga);
			
			P=pots[0];
			Q=pots[1];
			
			S=pots[2];
			
			// SN must be nonzero; at zero the load factor becomes infinity or NaN. Example: P=300,
			// Q=400, S=500 from the busbar with SN=1000 give 0.5, then W0=2, WC=8 and UC=40 give
			// P=304 and Q=410.
			factor_carga = S/SN;
			
			P = P + W0 + WC*Math.Pow(factor_carga,2);
			Q = Q + UC*Math.Pow(factor_carga,2);
			
			S = Math.Sqrt(Math.Pow(P,2) + Math.Pow(Q,2));
			
			// The transformer cable loss uses the apparent power after the transformer losses.
			P += K_cable_trafo*Math.Pow(S,2);
			
			pot_activa[carga]=P;
			pot_reactiva[carga]=Q;
		}
		/// <summary>
		/// Returns P, Q and S in that order. A drive counts only when its getCargaFunciona() is at
		/// or below carga, and its dictionaries must then already hold an entry for carga, or the
		/// indexer throws KeyNotFoundException.
		/// </summary>
		private double[] calcular_potencias_barraLV(double carga)
		{
			double P=0.0;
			double Q=0.0;
			
			double S = 0.0;
			
			double perdidas_cable=0.0;
			
			double[] pots=new double[3];
			
			
			// Suma las cargas que acometen a la barra
			P=PS;
			Q=QS;
			foreach(AccionamientoCN acc in lista_acc)
			{
				if (acc.getCargaFunciona()<=carga)
				{
					P+=acc.getP_activa()[carga];
					Q+=acc.getP_reactiva()[carga];
				}
			}
			
			// At full load the reactive total before compensation is kept for getP_reactiva_gorro.
			if (carga==1.0)
				p_reactiva_gorro=Q;
			
			// The clamp keeps Q from going negative: Q=120, Q_0=20 and VD_reactiva 150 give 0.
			Q=Math.Max(0,Q-Q_0-VD_reactiva);
			
			S = Math.Sqrt(Math.Pow(P,2) + Math.Pow(Q,2));
			
			perdidas_cable=K_cable_barra*Math.Pow(S,2);
			
			P += perdidas_cable;

			// S is recomputed because P now includes the cable loss.
			S = Math.Sqrt(Math.Pow(P,2) + Math.Pow(Q,2));
			
			pots[0]=P;
			pots[1]=Q;
			pots[2]=S;
			
			
			return pots;
		}
		/// <summary>
		/// No compensation means no capacitor cost; otherwise the LV table's fitted line is
		/// evaluated at VD_reactiva.
		/// </summary>
		public double getP_nuevo_condensadorLV()
		{
			double coste=0;
			if (VD_reactiva==0)
				coste=0;
			else
				coste = app_precio(preciosBT);
			
			return coste;
		}
		/// <summary>
		/// Least-squares line through the table rows, column 0 as x and column 1 as y, evaluated at
		/// VD_reactiva; TrafoMV_CN calls it with the MV table.
		/// </summary>
		public double app_precio(double[,] tabla)
		{
			int N=0;
			double s_x=0;
			double s_y=0;
			double s_xy=0;
			double s_x2=0;
			
			for (int i = 0;i<tabla.GetLength(0);i++)
			{
				N++;
				s_x+=tabla[i,0];
				s_y+=tabla[i,1];
				s_xy=s_xy+tabla[i,0]*tabla[i,1];
				s_x2=s_x2+Math.Pow(tabla[i,0],2);
			}

			double m=(N*s_xy-s_x*s_y)/(N*s_x2-Math.Pow(s_x,2));
			
			double n=(s_y-m*s_x)/N;
			
			double result=m*VD_reactiva+n;
			
			return result;
		}
		/// <summary>
		/// Tiers at 100 and 300 give a base of 4, 8 or 16, multiplied by 30; exactly 300 falls in
		/// the top tier, giving 480.
		/// </summary>
		public double getP_instalacion_condensadorLV()
		{
			double coste = 0;
			
			if (VD_reactiva < 100)
				coste = 4;
			else if (VD_reactiva >= 100 && VD_reactiva < 300 )
				coste = 8;
			else if (VD_reactiva >= 300 )
				coste = 16;
			
			//Coste mano de obra
			return coste*30;
		}
		/// <summary>
		/// Uses the same tier bounds as the installation cost and returns 500, 1000 or 2000
		/// directly.
		/// </summary>
		public double getP_interruptorLV()
		{
			double coste = 0;
			
			if (VD_reactiva < 100)
				coste = 500;
			else if (VD_reactiva >= 100 && VD_reactiva < 300 )
				coste = 1000;
			else if (VD_reactiva >= 300 )
				coste = 2000;
			
			return coste;
			
		}
		public void add_acc(AccionamientoCN acc)
		{
			lista_acc.AddLast(acc);
		}
		/// <summary>
		/// Replaces the dictionary reference, so later results land in the caller's dictionary.
		/// </summary>
		public void setP_activa(Dictionary<double,double> pot)
		{
			pot_activa=pot;
		}
		public Dictionary<double,double> getP_activa()
		{
			return pot_activa;
		}
		public void setP_reactiva(Dictionary<double,double> pot)
		{
			pot_reactiva=pot;
		}
		public Dictionary<double,double> getP_reactiva()
		{
			return pot_reactiva;
		}
		public double getP_reactiva_gorro()
		{
			return p_reactiva_gorro;
		}
		public void setNombre(string name)
		{
			nombre=name;
		}
		public string getNombre()
		{
			return nombre;
		}
		public void setPS(double ps)
		{
			PS=ps;
		}
		public double getPS()
		{
			return PS;
		}
		public void setQS(double qs)
		{
			QS=qs;
		}
		public double getQS()
		{
			return QS;
		}
		public void setK_cable_barra(double k)
		{
			K_cable_barra=k;
		}
		public double getK_cable_barra()
		{
			return K_cable_barra;
		}
		public void setQ0(double q0)
		{
			Q_0=q0;
		}
		public double getQ0()
		{
			return Q_0;
		}
		public void setSN(double sn)
		{
			SN=sn;
		}
		public double getSN()
		{
			return SN;
		}
		public void setW0(double w0)
		{
			W0=w0;
		}
		public double getW0()
		{
			return W0;
		}
		public void setWC(double wc)
		{
			WC=wc;
		}
		public double getWC()
		{
			return WC;
		}
		public void setUC(double uc)
		{
			UC=uc;
		}
		public double getUC()
		{
			return UC;
		}
		public void setK_cable_trafo(double k)
		{
			K_cable_trafo=k;
		}
		public double getK_cable_trafo()
		{
			return K_cable_trafo;
		}
		public LinkedList<AccionamientoCN> getListaAcc()
		{
			return lista_acc;
		}
		public void setVD_reactiva(double reactiva)
		{
			VD_reactiva=reactiva;
		}
		public double getVD_reactiva()
		{
			return VD_reactiva;
		}
		
		//Inicializacion de parametros
		protected double PS=0.0;
		protected double QS=0.0;
		
		protected double K_cable_barra=0.0;
		protected double Q_0=0.0;
		protected double SN=0.0;
		
		protected double K_cable_trafo=0.0;
		
		protected double VD_reactiva=0.0;
		
		protected string nombre="";
		
		//Indica los accionamientos asociados a la barra
		protected LinkedList<AccionamientoCN> lista_acc = new LinkedList<AccionamientoCN>();
		
		private Dictionary<double,double> pot_activa = new Dictionary<double,double>();
		private Dictionary<double,double> pot_reactiva = new Dictionary<double,double>();
		
		protected double p_reactiva_gorro=0.0;
		//Parametros del transformador
		protected double W0=0.0;
		protected double WC=0.0;
		protected double UC=0.0;
		
		protected readonly double[,] preciosBT ={ 
                                                   { 2,51},
                                                   {2.5,52},
                                                   {4,58},
                                                   {5,60},
                                                   {6.25,64},
                                                   {8,70},
                                                   {10,78},
                                                   {12.5,84},
                                                   {16,120},
                                                   {20,130},
                                                   {25,150},
                                                   {32,210},
                                                   {40,250} };
        protected readonly double[,] preciosMT={
                                                  {50,900},
                                                  {75,965},
                                                  {100,1030},
                                                  {133,1120},
                                                  {150,1160},
                                                  {167,1200},
                                                  {200,1330},
                                                  {250,1480},
                                                  {300,1630},
                                                  {400,1880},
                                                  {500,2160},
                                                  {600,2530} };
		public TrafoLV_CN()
		{
			
		}
	}
}
