/*
 * Tests single rules. A VFD takes effect only once it is marked possible, and then it zeroes and
 * locks reactive compensation. Resetting a cloned drive leaves the original's power tables intact.
 * The price follows the least-squares line at the reactive decision.
 */
using Xunit;

namespace Caja_negra.Tests
{
	public class ReglasTests
	{
		[Fact]
		public void Un_VFD_solo_se_acepta_si_es_posible_y_anula_la_compensacion()
		{
			Variables_Decision_GrupoCN vd = new Variables_Decision_GrupoCN();
			vd.setVFD(1);
			vd.setReactiva(20);
			Assert.Equal(0, vd.getVFD());
			Assert.Equal(20, vd.getReactiva());

			vd.setVFDposible(1);
			vd.setVFD(1);
			Assert.Equal(1, vd.getVFD());
			Assert.Equal(0, vd.getReactiva());
			vd.setReactiva(20);
			Assert.Equal(0, vd.getReactiva());
		}

		[Fact]
		public void Un_clon_se_reinicia_sin_tocar_el_original()
		{
			AccionamientoCN original = new AccionamientoCN();
			original.getP_activa()[1.0] = 30;
			original.getP_reactiva()[1.0] = 40;
			original.clone().inicializar();
			Assert.Equal(30, original.getP_activa()[1.0]);
			Assert.Equal(40, original.getP_reactiva()[1.0]);
		}

		[Fact]
		public void El_precio_sigue_la_recta_de_minimos_cuadrados()
		{
			// Points (0,1), (1,3), (2,2): slope 0.5 and intercept 1.5, so 3.5 at 4.
			TrafoLV_CN trafo = new TrafoLV_CN();
			// The reactive decision is the x at which the fitted line is evaluated.
			trafo.setVD_reactiva(4);
			Assert.Equal(3.5, trafo.app_precio(new double[,] { { 0, 1 }, { 1, 3 }, { 2, 2 } }), 10);
		}
	}
}
