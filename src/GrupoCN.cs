/*
 * Models a group of drives that share one set of decisions held in var_dec: an AR motor, a new VFD
 * and reactive compensation. calculo_potencias blends the active and reactive consumption curves
 * by the 0/1 flags. It subtracts compensation, adds the cable loss and writes the same P and Q
 * into every drive of lista_accionamientos under the load key. The cost getters price the
 * compensation, choosing the MV or LV table or tiers by isMV. setListaAcc has to come before
 * setIsMV for the flag to reach those drives.
 */
using System;
using System.Collections.Generic;

namespace Caja_negra
{
	public class GrupoCN
	{
		/// <summary>
		/// Resets the decisions and every drive; var_dec.inicializar leaves VFDposible as it was.
		/// </summary>
		public void inicializar()
		{
			var_dec.inicializar();
			foreach(AccionamientoCN acc in lista_accionamientos)
			{
				acc.inicializar();
			}
		}
		
		/// <summary>
		/// Each weight is AR or 1-AR times VFD or 1-VFD, so with both flags at 0 or 1 a single
		/// curve remains: AR=1, VFD=0 leaves only P10.getConsumo(carga). Net reactive power is
		/// clamped at zero, and the apparent power it forms with P gives the cable loss
		/// K_cable*S^2, which is added to P.
		/// </summary>
		public void calculo_potencias(double carga)
		{
			double P=0.0;
			double Q=0.0;

			double Qgorro=0.0;
			
			double QGC=0.0;
			
			double S=0.0;
			
			
			//Realiza los cálculos de P y Q
			P =   P00.getConsumo(carga)*(1-var_dec.getAR())*(1-var_dec.getVFD()) 
				+ P10.getConsumo(carga)*var_dec.getAR()*(1-var_dec.getVFD())
				+ P01.getConsumo(carga)*(1-var_dec.getAR())*var_dec.getVFD()
				+ P11.getConsumo(carga)*var_dec.getAR()*var_dec.getVFD();
			
			// Only the VFD=0 curves feed this estimate, so with VFD=1 Qgorro reduces to Q_0.
			// Example: AR=0, VFD=0, Q00 consumption 50, Q_0 10 and compensation 20 give Qgorro 60
			// and QGC 30; compensation 80 gives QGC -30, which Max turns into 0.
			Qgorro =  Q00.getConsumo(carga)*(1-var_dec.getAR())*(1-var_dec.getVFD())
					+ Q10.getConsumo(carga)*var_dec.getAR()*(1-var_dec.getVFD())
					+ Q_0;
			QGC=Qgorro - Q_0 - var_dec.getReactiva();	
					
			Q=Math.Max(0,QGC);

			S = Math.Sqrt(Math.Pow(P,2) + Math.Pow(Q,2));
			P = P + K_cable*Math.Pow(S,2);
			
			foreach(AccionamientoCN acc in lista_accionamientos)
			{
				acc.getP_activa()[carga]=P;
				acc.getP_reactiva()[carga]=Q;
				// Only the full-load pass, by exact equality with 1.0, records the uncompensated
				// reactive figure on the drives.
				if (carga==1.0)
					acc.setP_reactiva_gorro(Qgorro);
			}
			
		}
		/// <summary>
		/// No compensation means no capacitor cost; otherwise the fitted line of the MV or LV table
		/// is evaluated at the compensation amount.
		/// </summary>
		public double getP_nuevo_condensador()
		{
			double coste=0;
			if (var_dec.getReactiva()==0)
				coste=0;
			else
			{
				if (isMV)
					coste = app_precio(preciosMT);
				else
					coste = app_precio(preciosBT);
			}
			return coste;
		}
		/// <summary>
		/// Fits y = m*x + n by least squares over the rows, with column 0 as x and column 1 as y,
		/// then evaluates it at the compensation. Example with rows {0,1} and {1,3}: N=2, s_x=1,
		/// s_y=4, s_xy=3, s_x2=1, so m=2 and n=1. The table needs two distinct x values, or the
		/// denominator is zero.
		/// </summary>
		private double app_precio(double[,] tabla)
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
			
			double result=m*var_dec.getReactiva()+n;
			
			return result;
		}
		/// <summary>
		/// MV uses a flat base of 80; LV steps to 4, 8 or 16 at 100 and 300. The base is multiplied
		/// by 30, so LV with 150 gives 8*30 = 240.
		/// </summary>
		public double getP_instalacion_condensador()
		{
			double coste = 0;
			if(isMV)
			{
				coste = 80;
			}
			else
			{
				if (var_dec.getReactiva() < 100)
					coste = 4;
				else if (var_dec.getReactiva() >= 100 && var_dec.getReactiva() < 300 )
					coste = 8;
				else if (var_dec.getReactiva() >= 300 )
					coste = 16;
			}
			
			
			//Coste mano de obra
			return coste*30;
		}
		public Variables_Decision_GrupoCN getVar_Dec()
		{
			return var_dec;
		}
		/// <summary>
		/// Values are copied into the held object, not the argument kept. setVFD runs before
		/// setReactiva, so a VFD accepted as 1 forces compensation to 0. VFDposible is not copied,
		/// so this group's own setting decides whether the VFD is accepted.
		/// </summary>
		public void setVar_Dec(Variables_Decision_GrupoCN variables)
		{
			var_dec.setAR(variables.getAR());
			var_dec.setVFD(variables.getVFD());
			var_dec.setReactiva(variables.getReactiva());
		}
		public void setNombre(string name)
		{
			nombre=name;
		}
		public string getNombre()
		{
			return nombre;
		}
		public void setIsMV(bool isMediumVoltage)
		{
			isMV=isMediumVoltage;
			// Propagates the flag, which decides whether each drive feeds the MV bus or an LV
			// transformer.
			foreach(AccionamientoCN acc in lista_accionamientos)
				acc.setIsMV(isMediumVoltage);
		}
		public bool getIsMV()
		{
			return isMV;
		}
		/// <summary>
		/// Keeps the caller's list itself, so later changes on either side affect both.
		/// </summary>
		public void setListaAcc(LinkedList<AccionamientoCN> lista)
		{
			lista_accionamientos=lista;
		}
		public LinkedList<AccionamientoCN> getListaAcc()
		{
			return lista_accionamientos;
		}
		public void setNumAccionamientos(int num)
		{
			num_accionamientos=num;
		}
		public int getNumAccionamientos()
		{
			return num_accionamientos;
		}
		public void setK_Cable(double constante)
		{
			K_cable=constante;
		}
		public double getK_Cable()
		{
			return K_cable;
		}
		public void setQ0(double q0)
		{
			Q_0=q0;
		}
		public double getQ0()
		{
			return Q_0;
		}
		public void setAR0(bool is_ar)
		{
			if (is_ar==true)
				AR_0=1;
			else
				AR_0=0;
		}
		public int getAR0()
		{
			return AR_0;
		}
		public void setVFD0(bool is_VFD)
		{
			if (is_VFD==true)
				VFD_0=1;
			else
				VFD_0=0;
		}
		public int getVFD0()
		{
			return VFD_0;
		}
		public void setP_motor_AR(double p)
		{
			p_motor_AR=p;
		}
		public double getP_motor_AR()
		{
			return p_motor_AR;
		}
		public void setP_instalacion_AR(double p)
		{
			p_instalacion_AR=p;
		}
		public double getP_instalacion_AR()
		{
			return p_instalacion_AR;
		}
		public void setP_nuevo_VFD(double p)
		{
			p_nuevo_VFD=p;
		}
		public double getP_nuevo_VFD()
		{
			return p_nuevo_VFD;
		}
		public void setP_instalacion_VFD(double p)
		{
			p_instalacion_VFD=p;
		}
		public double getP_instalacion_VFD()
		{
			return p_instalacion_VFD;
		}
		/// <summary>
		/// The consumption setters hand the argument to copiar on the held instance rather than
		/// replacing the field.
		/// </summary>
		public void setP00(ConsumosCN p00)
		{
			P00.copiar(p00);
		}
		public void setP01(ConsumosCN p01)
		{
			P01.copiar(p01);
		}
		public void setP10(ConsumosCN p10)
		{
			P10.copiar(p10);
		}
		public void setP11(ConsumosCN p11)
		{
			P11.copiar(p11);
		}
		public void setQ00(ConsumosCN q00)
		{
			Q00.copiar(q00);
		}
		public void setQ10(ConsumosCN q10)
		{
			Q10.copiar(q10);
		}
		private string nombre = "";
		
		private bool isMV = false;
		private int num_accionamientos = 0;
		private double K_cable = 0;
		private double Q_0 = 0;
		private int AR_0 = 0;
		private int VFD_0=0;
		private double p_motor_AR=0;
		private double p_instalacion_AR=0;
		private double p_nuevo_VFD=0;
		private double p_instalacion_VFD=0;
		
		private ConsumosCN P00 = new ConsumosCN();
		private ConsumosCN P10 = new ConsumosCN();
		private ConsumosCN P01 = new ConsumosCN();
		private ConsumosCN P11 = new ConsumosCN();
		
		private ConsumosCN Q00 = new ConsumosCN();
		private ConsumosCN Q10 = new ConsumosCN();
		
		private LinkedList<AccionamientoCN> lista_accionamientos = new LinkedList<AccionamientoCN>();
		private Variables_Decision_GrupoCN var_dec = new Variables_Decision_GrupoCN();
		private readonly double[,] preciosBT ={ 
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
        private readonly double[,] preciosMT={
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
		public GrupoCN()
		{
			
		}
	}
}
