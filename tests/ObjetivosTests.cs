/*
 * Checks Objetivos on the example plant. An instance that first evaluates another plan and is then
 * called with the flag false must give the same objectives and continuous-variable slacks as a
 * fresh instance called with true. An all-zero plan must give savings only, with no cost or IRR.
 * plan keys each decision value by its plant element code.
 */
using System.Collections.Generic;
using Xunit;

namespace Caja_negra.Tests
{
	public class ObjetivosTests
	{
		/// <summary>
		/// The decision values that the example plant reads, all others being absent.
		/// </summary>
		static Dictionary<string,double> plan(double q_tmv, double q_tlv, double q_gmv, double m_gmv, double v_gmv, double q_glv, double m_glv, double v_glv)
		{
			return new Dictionary<string,double>
			{
				{ "Q-TMV-1", q_tmv }, { "Q-TLV-1", q_tlv },
				{ "Q-GMV-1", q_gmv }, { "M-GMV-1", m_gmv }, { "V-GMV-1", v_gmv },
				{ "Q-GLV-1", q_glv }, { "M-GLV-1", m_glv }, { "V-GLV-1", v_glv }
			};
		}

		[Fact]
		public void Reevaluar_sobre_los_datos_cargados_da_lo_mismo_que_una_carga_nueva()
		{
			string xml = ProgramTests.ejemplo("plant.xml");
			Dictionary<string,double> segundo = plan(0, 30, 40, 0, 1, 0, 1, 1);
			Objetivos reutilizado = new Objetivos();
			// A different plan is evaluated first, so any value left over from it in the reused
			// instance would break the equalities below.
			reutilizado.generar_objetivos(plan(100, 0, 0, 1, 0, 10.5, 0, 0), true, xml);
			Dictionary<string,double> objetivos = reutilizado.generar_objetivos(segundo, false, xml);
			// Slacks are read after the objectives call, in the same order as on the fresh
			// instance.
			Dictionary<string,double> holguras = reutilizado.generar_rest_var_continuas();

			Objetivos nuevo = new Objetivos();
			Assert.Equal(nuevo.generar_objetivos(segundo, true, xml), objetivos);
			Assert.Equal(nuevo.generar_rest_var_continuas(), holguras);
		}

		[Fact]
		public void Sin_mejoras_no_hay_coste_ni_TIR()
		{
			Objetivos calcula = new Objetivos();
			Dictionary<string,double> objetivos = calcula.generar_objetivos(plan(0, 0, 0, 0, 0, 0, 0, 0), true, ProgramTests.ejemplo("plant.xml"));

			// P50..P100 lie 2 kW above the computed power over 7500 hours; no fee is charged.
			Assert.Equal(15000, objetivos["EnergySavings"], 6);
			Assert.Equal(0, objetivos["Cost"]);
			Assert.Equal(0, objetivos["IRR"]);
		}
	}
}
