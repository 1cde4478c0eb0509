/*
 * Holds one drive's data: its name, group, LV transformer name, MV flag, working load, and active
 * and reactive power tables keyed by load fraction. clone gives independent copies of those
 * tables, so the same parsed drive can sit in several lists and be recalculated separately in
 * each.
 */
using System;
using System.Collections.Generic;

namespace Caja_negra
{
	public class AccionamientoCN
	{
		private String nombre = "";
		private String grupo = "";
		private String trafoLV = "";
		private bool isMV = false;
		private double cargafunciona = 0.5;
		private Dictionary<double, double> p_activa = new Dictionary<double, double>();
		private Dictionary<double, double> p_reactiva = new Dictionary<double, double>();
		private double p_reactiva_gorro = 0.0;

		/// <summary>
		/// Clears only the computed power data. Name, group, transformer and working load are kept,
		/// so the drive can be recalculated for new decision values.
		/// </summary>
		public void inicializar()
		{
			p_activa.Clear();
			p_reactiva.Clear();
			p_reactiva_gorro=0.0;
		}
		/// <summary>
		/// Copies scalar fields and the power dictionaries, so the clone can be reset or
		/// recomputed without touching the original.
		/// </summary>
		public AccionamientoCN clone()
		{
			AccionamientoCN nu = new AccionamientoCN();
			nu.setNombre(nombre);
			nu.setGrupo(grupo);
			nu.setTrafoLV(trafoLV);
			nu.setIsMV(isMV);
			nu.setCargaFunciona(cargafunciona);
			nu.setP_activa(new Dictionary<double,double>(p_activa));
			nu.setP_reactiva(new Dictionary<double,double>(p_reactiva));
			nu.setP_reactiva_gorro(p_reactiva_gorro);
			return nu;
		}
		public void setP_activa(Dictionary<double,double> pot)
		{
			p_activa = pot;
		}
		/// <summary>
		/// Returns the live dictionary, not a copy, so a caller that fills it changes this drive
		/// directly.
		/// </summary>
		public Dictionary<double,double> getP_activa()
		{
			return p_activa;
		}
		public void setP_reactiva(Dictionary<double,double> pot)
		{
			p_reactiva = pot;
		}
		public Dictionary<double,double> getP_reactiva()
		{
			return p_reactiva;
		}
		public void setP_reactiva_gorro(double q)
		{
			p_reactiva_gorro = q;
		}
		public double getP_reactiva_gorro()
		{
			return p_reactiva_gorro;
		}
		public void setNombre(String n)
		{
			this.nombre = n;
		}
		public String getNombre()
		{
			return nombre;
		}
		public void setGrupo(String g)
		{
			this.grupo = g;
		}
		public String getTrafoLV()
		{
			return trafoLV;
		}
		public void setTrafoLV(String trafo)
		{
			trafoLV = trafo;
		}
		public void setIsMV(bool isMediumVoltage)
		{
			isMV = isMediumVoltage;
		}
		public bool getIsMV()
		{
			return isMV;
		}
		public void setCargaFunciona(double carga)
		{
			cargafunciona = carga;
		}
		public double getCargaFunciona()
		{
			return cargafunciona;
		}

	}//class
}
