/*
 * Extends the LV transformer model for the medium-voltage bus. The busbar total adds the stored
 * results of every LV transformer in lista_trafosLV to PS/QS and the running drives, then applies
 * the inherited compensation and cable-loss steps. Transformer losses are added as in the LV
 * class, but no transformer cable loss follows. Each LV transformer must already hold results for
 * the same load level.
 */
using System;
using System.Collections.Generic;

namespace Caja_negra
{
	public class TrafoMV_CN : TrafoLV_CN
	{
		
		public void calculo_potenciasMV(double carga)
		{
			double P=0;
			double Q=0;
			
			double factor_carga=0;
			
			double[] pots=new double[3];
			
			pots=calcular_potencias_barraMV(carga);
			
			P=pots[0];
			Q=pots[1];
			
			double S=pots[2];
			
			factor_carga = S/SN;
			
			P = P + W0 + WC*Math.Pow(factor_carga,2);
			Q = Q + UC*Math.Pow(factor_carga,2);
			
			getP_activa()[carga]=P;
			getP_reactiva()[carga]=Q;
		}
		private double[] calcular_potencias_barraMV(double carga)
		{
			double P=0.0;
			double Q=0.0;
			
			double S = 0.0;
			
			double perdidas_cable=0.0;
			
			double[] pots=new double[3];
			
			
			// Suma las cargas que acometen a la barra
			P=PS;
			Q=QS;
			// LV transformers are summed without any load-level check, unlike the drives below.
			foreach(TrafoLV_CN trafo in lista_trafosLV)
			{
				P+=trafo.getP_activa()[carga];
				Q+=trafo.getP_reactiva()[carga];
			}
			foreach(AccionamientoCN acc in lista_acc)
			{
				if (acc.getCargaFunciona()<=carga)
				{
					P+=acc.getP_activa()[carga];
					Q+=acc.getP_reactiva()[carga];
				}
			}
			
			if (carga==1.0)
				p_reactiva_gorro=Q;
			
			Q=Math.Max(0,Q-Q_0-VD_reactiva);
			
			S = Math.Sqrt(Math.Pow(P,2) + Math.Pow(Q,2));
			
			perdidas_cable=K_cable_barra*Math.Pow(S,2);
			
			P += perdidas_cable;

			S = Math.Sqrt(Math.Pow(P,2) + Math.Pow(Q,2));
			
			pots[0]=P;
			pots[1]=Q;
			pots[2]=S;
			
			
			return pots;
		}
		public double getP_nuevo_condensadorMV()
		{
			double coste=0;
			if (VD_reactiva==0)
				coste=0;
			else
				coste = app_precio(preciosMT);
			
			return coste;
		}
		/// <summary>
		/// The flat base of 80 is multiplied by 30, giving 2400.
		/// </summary>
		public double getP_instalacion_condensadorMV()
		{
			double coste = 80;
			
			//Coste mano de obra
			return coste*30;
		}
		public double getP_interruptorMV()
		{
			double coste = 9000;
			return coste;
			
		}
		public LinkedList<TrafoLV_CN> getListaTrafosLV()
		{
			return lista_trafosLV;
		}
		public LinkedList<GrupoCN> getListaGrupos()
		{
			return lista_grupos;
		}
		/// <summary>
		/// The inherited inicializar does not clear this list, so transformers added here stay
		/// across resets.
		/// </summary>
		private LinkedList<TrafoLV_CN> lista_trafosLV = new LinkedList<TrafoLV_CN>();
		private LinkedList<GrupoCN> lista_grupos = new LinkedList<GrupoCN>();
	}
}
