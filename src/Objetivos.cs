/*
 * Evaluates one candidate design and returns its energy savings, cost and internal rate of return.
 * generar_objetivos must run first, because it loads or resets the unifilar field that every other
 * method reads. It applies the decision values, computes group powers at loads 0.5 to 1.0, assigns
 * drives to transformers, then derives savings, cost and IRR in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Caja_negra
{
	public class Objetivos
	{
		/// <summary>
		/// Null until generar_objetivos runs with primera true; later calls with primera false
		/// reuse it and reset it.
		/// </summary>
		UnifilarCN unifilar;
		public Dictionary<String,double> generar_rest_var_continuas()
		{
			Dictionary<String,double> var_con = new Dictionary<String,double>();
			double V = 0.0;
			char[] separator = {'-'};
			String[] nombre = new String[0];
			String key = "";
			//objetivos restricciones var continuas
			if(unifilar.getTrafoMV().getVD_reactiva() > 0.0000)
			{
				// For example, a decision value of 50 with P_reactiva_gorro 80 and Q0 20 gives 50
				// - max(0, 60) = -10. A decision value of 0 or less gives 0 regardless.
				V = unifilar.getTrafoMV().getVD_reactiva() - Math.Max(0,unifilar.getTrafoMV().getP_reactiva_gorro()-unifilar.getTrafoMV().getQ0());
			}
			else
			{
				V = 0;
			}
			key= "V_QTMV";
			var_con.Add(key,V);

			foreach(TrafoLV_CN trafo in unifilar.getTrafoMV().getListaTrafosLV())
			{
				if(trafo.getVD_reactiva() > 0.0000)
				{
					V = trafo.getVD_reactiva() - Math.Max(0,trafo.getP_reactiva_gorro()-trafo.getQ0());
				}
				else
				{
					V = 0;
				}
				nombre = trafo.getNombre().Split(separator);
				// The key uses the part after the first '-', so a name like "T-2" gives
				// "V_QTLV-2"; a name without '-' makes nombre[1] throw.
				key= "V_QTLV-"+nombre[1];
				var_con.Add(key,V);
			}//foreach trafos LV

			foreach(GrupoCN grupo in unifilar.getTrafoMV().getListaGrupos())
			{
				if(grupo.getVar_Dec().getReactiva() > 0.0000)
				{
					// The group's P_reactiva_gorro is taken from its first drive, so the group
					// must have at least one drive.
					V = grupo.getVar_Dec().getReactiva() - Math.Max(0,grupo.getListaAcc().First.Value.getP_reactiva_gorro()-grupo.getQ0());
				}
				else
				{
					V = 0;
				}
				nombre = grupo.getNombre().Split(separator);
				if(grupo.getIsMV())
					key= "V_QGMV-"+nombre[1];
				else
					key= "V_QGLV-"+nombre[1];
				var_con.Add(key,V);
			}
			return var_con;
		}

		public Dictionary<String,double> generar_objetivos(Dictionary<String,double> var_decision, bool primera, String ruta_ficheroXML)
		{
			var valores = new Dictionary<String,double>();
			LecturaVarExCN obtener_datos = new LecturaVarExCN(ruta_ficheroXML);
			double carga = 0.0;
			double ahorro_energetico = 0.0;
			double coste = 0.0;
			double TIR = 0.0;

			// Only the first evaluation parses the XML; later ones reset the computed values and
			// reuse the parsed network.
			if(primera)
				unifilar = obtener_datos.leer_var_exogenas();
			else
				inicializar();

			asignar_var_dec(var_decision);
			//calcular potencias
			for(int i=5; i<=10;i++)
			{
				// Dividing i from 5 to 10 by 10 gives exactly the same doubles as the literals 0.5
				// to 1.0, so dictionary keys and the equality tests elsewhere match.
				carga = Convert.ToDouble(i)/10;
				foreach(GrupoCN grupo in unifilar.getTrafoMV().getListaGrupos())
				{
					grupo.calculo_potencias(carga);
				}
			}//potencias grupos
			
			// The clones taken here copy each drive's power tables as they stand, so this step
			// runs after the group calculation.
			asignar_acc_trafos();

			ahorro_energetico = calcular_EnergySavings();
			coste = calcular_Cost();
			TIR = calcular_IRR(ahorro_energetico, coste);

			//escritura para gnuplot
			System.IO.StreamWriter file = new System.IO.StreamWriter("./consumption.dat",false);
			String title = "Load	Power";
			String data="";
			file.WriteLine(" ");
			file.WriteLine(title);
			for(int i=0; i<unifilar.cargas.Length; i++)
			{
				data = unifilar.cargas[i].getCarga() + "	" +unifilar.cargas[i].getPotencia_0()+ "	";
				file.WriteLine(data);
			}
			file.Close();

			valores.Add("EnergySavings",ahorro_energetico);
			valores.Add("Cost",coste);
			valores.Add("IRR",TIR);

			return valores;
		}

		private void inicializar()
		{
			unifilar.inicializar();
			unifilar.getTrafoMV().inicializar();
			foreach(TrafoLV_CN trafoLV in unifilar.getTrafoMV().getListaTrafosLV())
			{
				trafoLV.inicializar();
			}
			foreach(GrupoCN grupo in unifilar.getTrafoMV().getListaGrupos())
			{
				grupo.inicializar();
			}
		}
		/// <summary>
		/// MV drives are copied to the MV transformer. An LV drive goes to the first LV transformer
		/// whose name equals its trafoLV, and a drive with no match is left out. Copies keep
		/// changes made on the transformer side out of the group lists.
		/// </summary>
		private void asignar_acc_trafos()
		{
			foreach(GrupoCN grupo in unifilar.getTrafoMV().getListaGrupos())
			{
				foreach(AccionamientoCN acc in grupo.getListaAcc())
				{
					if(acc.getIsMV())
						unifilar.getTrafoMV().getListaAcc().AddLast(acc.clone());
					else
					{
						foreach(TrafoLV_CN trafoLV in unifilar.getTrafoMV().getListaTrafosLV())
						{
							if(acc.getTrafoLV()==trafoLV.getNombre())
							{
								trafoLV.getListaAcc().AddLast(acc.clone());break;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Keys are "Q-", "M-" or "V-" followed by the element's name; a missing key throws
		/// KeyNotFoundException. The M and V values are rounded to integers by Convert.ToInt32.
		/// </summary>
		private void asignar_var_dec(Dictionary<String,double> var_decision)
		{
			String codi = "";
			String codi2 ="";
			String codi3 ="";
			codi = "Q-"+unifilar.getTrafoMV().getNombre();
			unifilar.getTrafoMV().setVD_reactiva(var_decision[codi]);
			foreach(TrafoLV_CN trafo in unifilar.getTrafoMV().getListaTrafosLV())
			{
				codi = "Q-"+trafo.getNombre();
				trafo.setVD_reactiva(var_decision[codi]);
			}
			foreach(GrupoCN grupo in unifilar.getTrafoMV().getListaGrupos())
			{
				codi = "Q-"+grupo.getNombre();
				codi2 = "M-"+grupo.getNombre();
				codi3 = "V-"+grupo.getNombre();
				grupo.getVar_Dec().setAR(Convert.ToInt32(var_decision[codi2]));
				grupo.getVar_Dec().setVFD(Convert.ToInt32(var_decision[codi3]));
				grupo.getVar_Dec().setReactiva(var_decision[codi]);
			}

		}
		/// <summary>
		/// Uses bisection to find the rate r at which -cost + annual saving * (1 - (1+r)^-years) /
		/// r is zero, searching between -1 and 1 until the bracket is narrower than 1e-5. For
		/// example, a cost of 1000 and a saving of 200 a year over 10 years gives just over 0.15. A
		/// cost of 0 or less returns 0.
		/// </summary>
		private double calcular_IRR(double e_savings, double cost)
		{
			double TIR = 0.0;
			double VAN = 0.0;
			double TIRposible = -1.0;//por debajo de esta tir van positivo
			double TIRimposible = 1.0;//por encima de esta tir van negativo
			double TIRactual = 0.000;//tir=0.000
			double ahorro_anual = e_savings * unifilar.getPrecio();
			double años = unifilar.getYears();
			double epsilon=0.00001;
			if(cost>0)
			{
				while(Math.Abs(TIRposible-TIRimposible)>= epsilon)
				{
					TIRactual = (TIRposible+TIRimposible)/2.0;
					// A rate of r = 0 would divide by zero in the annuity factor, so 0.0001 is
					// used instead.
					if(TIRactual==0){ TIRactual=0.0001;}
					VAN = -cost + ahorro_anual*(1-Math.Pow(1+TIRactual,-años))/TIRactual;
					if(VAN> 0.0)
					{
						TIRposible = TIRactual;
					}
					else if(VAN< 0.0)
					{
						TIRimposible = TIRactual;
					}
					else if(VAN == 0.0)
					{
						TIRposible = TIRimposible;
					}
				}
				TIR = TIRactual;
			}
			return TIR;
		}
		private double calcular_Cost()
		{
			double aR_cost = 0.0;
			double vFD_cost = 0.0;
			double cond_cost = 0.0;
			foreach(GrupoCN grupo in unifilar.getTrafoMV().getListaGrupos())
			{
				// Each group adds (AR - AR0) times the unit plus installation price times (ND +
				// 1). For example, AR 1, AR0 0, prices 500 and 100 and ND 2 give 1800.
				aR_cost = aR_cost + (grupo.getVar_Dec().getAR()-grupo.getAR0())*(grupo.getP_motor_AR()+ grupo.getP_instalacion_AR())*(grupo.getNumAccionamientos()+1);
				vFD_cost = vFD_cost + (grupo.getVar_Dec().getVFD()-grupo.getVFD0())*(grupo.getP_nuevo_VFD()+ grupo.getP_instalacion_VFD())*(grupo.getNumAccionamientos()+1);
				if(grupo.getVar_Dec().getReactiva()>0.0)
				cond_cost = cond_cost + (grupo.getP_nuevo_condensador()+ grupo.getP_instalacion_condensador()+unifilar.getP_box())*(grupo.getNumAccionamientos()+1);
			}
			foreach(TrafoLV_CN trafo in unifilar.getTrafoMV().getListaTrafosLV())
			{
				if(trafo.getVD_reactiva()>0.0)
					cond_cost = cond_cost + trafo.getP_nuevo_condensadorLV()+trafo.getP_instalacion_condensadorLV() + trafo.getP_interruptorLV();
			}
			if(unifilar.getTrafoMV().getVD_reactiva()>0.0)
			cond_cost = cond_cost +unifilar.getTrafoMV().getP_nuevo_condensadorMV()+unifilar.getTrafoMV().getP_instalacion_condensadorMV()+unifilar.getTrafoMV().getP_interruptorMV();
			// Each P_com amount is added once, and only when its category's total is positive.
			if(aR_cost>0)
				aR_cost = aR_cost + unifilar.getP_com_motor();
			if(vFD_cost>0)
				vFD_cost = vFD_cost + unifilar.getP_com_VFD();
			if(cond_cost>0)
				cond_cost = cond_cost + unifilar.getP_com_condensador();
			return aR_cost + vFD_cost+ cond_cost;
		}
		private double calcular_EnergySavings()
		{
			double carga = 0.0;

			for(int i=5; i<=10;i++)
			{
				carga = Convert.ToDouble(i)/10;
				foreach(TrafoLV_CN trafoLV in unifilar.getTrafoMV().getListaTrafosLV())
				{
					trafoLV.calculo_potenciasLV(carga);
				}
				unifilar.getTrafoMV().calculo_potenciasMV(carga);
				// The MV active power at each load becomes that level's final power, which
				// calcular_ahorro_energético compares against the baseline.
				if(carga == 0.5)
				{
					unifilar.P50_final(unifilar.getTrafoMV().getP_activa()[carga]);
				}
				else if(carga == 0.6)
				{
					unifilar.P60_final(unifilar.getTrafoMV().getP_activa()[carga]);
				}
				else if(carga == 0.7)
				{
					unifilar.P70_final(unifilar.getTrafoMV().getP_activa()[carga]);
				}
				else if(carga == 0.8)
				{
					unifilar.P80_final(unifilar.getTrafoMV().getP_activa()[carga]);
				}
				else if(carga == 0.9)
				{
					unifilar.P90_final(unifilar.getTrafoMV().getP_activa()[carga]);
				}
				else if(carga == 1.0)
				{
					unifilar.P100_final(unifilar.getTrafoMV().getP_activa()[carga]);
				}
			}//potencias mv y lv
			return unifilar.calcular_ahorro_energético();
		}
	}
}
