/*
 * Reads a fixed list of decision variables from a text file and passes them, with the plant file
 * name, to Objetivos. The returned objectives, then the constraint violations, go to
 * objectives_constraints.dat, one number per line. Main sets a Spanish culture first, so numbers
 * are swapped between dot and comma on the way in and out. A missing variable file yields an empty
 * dictionary, and then no output file is written.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Caja_negra
{ public class Program
{
	/// <summary>
	/// Expects three arguments in order: decision-variable file, plant XML file, and a boolean
	/// string that is True on the first call, when the XML is read; fewer than three throws.
	/// </summary>
	static void Main(string[] datos)
	{
		System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es-ES");
		Objetivos calcula_f = new Objetivos();
		Dictionary<string,double> var_dec = new Dictionary<string,double>();
		Dictionary<string,double> objetivos = new Dictionary<string,double>();
		Dictionary<string,double> violaciones = new Dictionary<string,double>();
		
		string nombre_datos = "";
		string fichero_vars = "";
		
		bool primera=false;
		
		fichero_vars=datos[0];
		nombre_datos=datos[1];
		// Convert.ToBoolean accepts True or False in any letter case and throws FormatException
		// for anything else.
		primera=Convert.ToBoolean(datos[2]);
		

		Console.WriteLine(datos[0]+" "+datos[1]+" "+datos[2]);
		
		var_dec=lectura_var_decision(fichero_vars);
		
		if (var_dec.Count!=0)
		{
			objetivos = calcula_f.generar_objetivos(var_dec,primera,nombre_datos);
			violaciones = calcula_f.generar_rest_var_continuas();
			
			escribir_objetivos_violaciones(objetivos,violaciones);
		}
		
	}
	static void escribir_objetivos_violaciones(Dictionary<string,double> objetivos,Dictionary<string,double> violaciones)
	{
		string datos_salida = "./objectives_constraints.dat";
		
		string valor = "";
		string valorc = "";
		
		// Passing false overwrites the file on each run; replacing commas turns the culture's
		// decimal separator back into a dot.
		StreamWriter fs = new StreamWriter(datos_salida,false);

		foreach(KeyValuePair<string,double> p in objetivos)
		{
			valor=p.Value.ToString().Replace(',','.');

			fs.WriteLine(valor);
		}
		foreach(KeyValuePair<string,double> p in violaciones)
		{
			valorc=p.Value.ToString().Replace(',','.');

			fs.WriteLine(valorc);
		}
		
		fs.Close();
	}
	/// <summary>
	/// Reads 33 lines in fixed order: three transformer values, then ten entries for each of the Q,
	/// M and V prefixes, eight MV groups before two LV ones. The file must hold at least that many
	/// lines, since a null from ReadLine makes Replace throw; any extra lines are ignored.
	/// </summary>
	static Dictionary<string,double> lectura_var_decision(string fichero)
	{
		int k=0;
		
		string dato="";
		string valor = "";
		string clave = "";
		
		
		Dictionary<string,double> var_dec = new Dictionary<string,double>();
		
		if (File.Exists(fichero))
		{
			StreamReader fs = new StreamReader(fichero);
			
			dato=fs.ReadLine();
			// The reverse swap relies on the comma-decimal culture that Main sets.
			valor = dato.Replace('.',',');
			var_dec.Add("Q-TMV-1",Convert.ToDouble(valor));
			
			dato=fs.ReadLine();
			valor = dato.Replace('.',',');
			var_dec.Add("Q-TLV-1",Convert.ToDouble(valor));	
			
			dato=fs.ReadLine();
			valor = dato.Replace('.',',');
			var_dec.Add("Q-TLV-2",Convert.ToDouble(valor));		

			for (k=1;k<=8;k++)
			{
				clave="Q-GMV-"+k.ToString();
				dato=fs.ReadLine();
				valor = dato.Replace('.',',');
				var_dec.Add(clave,Convert.ToDouble(valor));
			}
			
			for (k=1;k<=2;k++)
			{
				clave="Q-GLV-"+k.ToString();
				dato=fs.ReadLine();
				valor = dato.Replace('.',',');
				var_dec.Add(clave,Convert.ToDouble(valor));
			}
			
			for (k=1;k<=8;k++)
			{
				clave="M-GMV-"+k.ToString();
				dato=fs.ReadLine();
				valor = dato.Replace('.',',');
				var_dec.Add(clave,Convert.ToDouble(valor));
			}
			
			for (k=1;k<=2;k++)
			{
				clave="M-GLV-"+k.ToString();
				dato=fs.ReadLine();
				valor = dato.Replace('.',',');
				var_dec.Add(clave,Convert.ToDouble(valor));
			}
			
			for (k=1;k<=8;k++)
			{
				clave="V-GMV-"+k.ToString();
				dato=fs.ReadLine();
				valor = dato.Replace('.',',');
				var_dec.Add(clave,Convert.ToDouble(valor));
			}
			
			for (k=1;k<=2;k++)
			{
				clave="V-GLV-"+k.ToString();
				dato=fs.ReadLine();
				valor = dato.Replace('.',',');
				var_dec.Add(clave,Convert.ToDouble(valor));
			}
			
			
			fs.Close();
		}
		
		return var_dec;
	}
}
}
