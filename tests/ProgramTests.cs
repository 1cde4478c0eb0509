using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Caja_negra.Tests
{
	public class ProgramTests
	{
		public static string ejemplo(string fichero)
		{
			return Path.Combine(AppContext.BaseDirectory, "example", fichero);
		}
		/// <summary>
		/// Starts the built program on a plan and a plant, in a new working directory under a
		/// dot-decimal culture, and returns that directory.
		/// </summary>
		static string ejecutar(string fichero_plan, string planta)
		{
			string dir = Directory.CreateTempSubdirectory("caja_negra").FullName;
			ProcessStartInfo psi = new ProcessStartInfo("dotnet");
			psi.ArgumentList.Add(typeof(Program).Assembly.Location);
			psi.ArgumentList.Add(fichero_plan);
			psi.ArgumentList.Add(planta);
			psi.ArgumentList.Add("True");
			psi.WorkingDirectory = dir;
			psi.Environment["LC_ALL"] = "en_US.UTF-8";
			psi.RedirectStandardOutput = true;
			using(Process p = Process.Start(psi))
			{
				p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				Assert.Equal(0, p.ExitCode);
			}
			return dir;
		}
		static string[] ficheros(string dir)
		{
			return Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f).ToArray();
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void Evalua_el_plan_del_ejemplo_y_escribe_los_dos_ficheros(bool sin_espacios)
		{
			string planta = ejemplo("plant.xml");
			if (sin_espacios)
			{
				// The same plant with no whitespace between elements, as XML writers often give it.
				planta = Path.Combine(AppContext.BaseDirectory, "plant_sin_espacios.xml");
				File.WriteAllText(planta, Regex.Replace(File.ReadAllText(ejemplo("plant.xml")), @">\s+<", "><"));
			}
			string dir = ejecutar(ejemplo("plan.txt"), planta);

			Assert.Equal(new[] { "consumption.dat", "objectives_constraints.dat" }, ficheros(dir));
			double[] valores = File.ReadAllLines(Path.Combine(dir, "objectives_constraints.dat"))
				.Select(l => double.Parse(l, CultureInfo.InvariantCulture)).ToArray();
			// Worked out by hand from the formulas, for example/ (no cable or load losses):
			// EnergySavings: the new motors of GMV-1 save 5 kW a running drive (M1 from load 0.5,
			// M2 from 0.8), and P50..P100 lie 2 kW above the computed power with no upgrade:
			// 7 kW x 3000 h + 12 kW x 4500 h = 75000.
			// Cost: motors (1000+200) x (2+1) + 200 = 3800; GLV-1 capacitor of 10.5:
			// 2 x (86.96382 + 4x30 + 100), by the least-squares line of the LV table
			// 5.2720925 x + 31.6068495; TMV-1 capacitor of 100: 1028.65865 + 80x30 + 9000, by
			// the MV line 2.9223746 x + 736.4211873; capacitor commission 200.
			// IRR: the rate at which 7500 a year for 10 years repays the cost, 0.427554.
			// Slacks: 100 - (50 + (10 + 20 - 10.5) + 2 x 52) = -73.5 on TMV-1; no compensation on
			// TLV-1 and GMV-1; 10.5 - 20 = -9.5 on GLV-1.
			Assert.Equal(7, valores.Length);
			Assert.Equal(75000, valores[0], 6);
			Assert.Equal(17042.58629, valores[1], 4);
			Assert.Equal(0.427554, valores[2], 4);
			Assert.Equal(new double[] { -73.5, 0, 0, -9.5 }, valores.Skip(3));
			Directory.Delete(dir, true);
		}

		[Fact]
		public void Un_plan_que_no_existe_no_escribe_nada()
		{
			string dir = ejecutar(Path.Combine(Path.GetTempPath(), "no_existe_plan.txt"), ejemplo("plant.xml"));

			Assert.Empty(ficheros(dir));
			Directory.Delete(dir, true);
		}
	}
}
