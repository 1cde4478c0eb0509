/*
 * Parses an XML file of plant and network data into one UnifilarCN and returns it. The top-level
 * loop dispatches on element name ("plant_data", "trafoMV", "trafoLV", "group") and hands each
 * element's subtree to a helper. Each helper walks the child elements and picks a field by their
 * name attribute. The helpers write straight into the shared unifilar field, and LV transformers
 * and groups are appended to the MV transformer's lists.
 */
using System;
using System.Xml;
using System.Collections.Generic;
namespace Caja_negra
{
	public class LecturaVarExCN
	{
		private String ficheroXML;
		/// <summary>
		/// Created once per instance and filled by every helper. leer_var_exogenas does not reset
		/// it, so each call adds to the same lists.
		/// </summary>
		private UnifilarCN unifilar = new UnifilarCN();

		public LecturaVarExCN(String ruta_fich)
		{
			 ficheroXML = ruta_fich;
		}
		public UnifilarCN leer_var_exogenas()
		{
			using(XmlTextReader lector = new XmlTextReader(ficheroXML))
			{
				// With no resolver, external resources such as DTDs referenced by the file are not
				// fetched while reading.
				lector.XmlResolver = null;

				lector.MoveToContent();
				// Steps past the root element's start tag so the loop sees its children.
				lector.ReadStartElement();//para "devices"

				// Reading an element leaves the reader on the node after it, so Read only moves on
				// from a node that is not an element start; elements that no case reads are
				// stepped into by their default.
				while(lector.NodeType == XmlNodeType.Element || lector.Read())
				{
					if(lector.NodeType == XmlNodeType.Element)
					{
						switch(lector.Name)
						{
						case "plant_data":
							// ReadSubtree gives the helper a reader limited to this element, so
							// the helper's loop ends at this element's end tag instead of running
							// on into its siblings.
							XmlReader plant_data = lector.ReadSubtree();
							leer_datos_planta(plant_data);
							break;
						case "trafoMV":
							// The name attribute is read while the reader still sits on the start
							// tag, before ReadSubtree and the helper move it on.
							unifilar.getTrafoMV().setNombre(lector.GetAttribute("name"));
							XmlReader trafoMV  = lector.ReadSubtree();
							leer_datos_trafoMV(trafoMV);
							break;
						case "trafoLV":
							// A fresh transformer is made for each element; the helper appends it
							// to the MV transformer's LV list once its children are read.
							TrafoLV_CN trafo = new TrafoLV_CN();
							trafo.setNombre(lector.GetAttribute("name"));
							XmlReader trafoLV = lector.ReadSubtree();
							leer_datos_trafoLV(trafoLV,trafo);
							break;
						case "group":
							GrupoCN grupo = new GrupoCN();
							grupo.setNombre(lector.GetAttribute("name"));
							// Only "MV" and "LV" are recognised; any other or missing type leaves
							// the group's MV flag at its default.
							if(lector.GetAttribute("type")=="MV")
							{
								grupo.setIsMV(true);
							}
							else if(lector.GetAttribute("type")=="LV")
							{
								grupo.setIsMV(false);
							}					
							XmlReader group = lector.ReadSubtree();
							leer_datos_grupo(group,grupo);
							break;
						default:
							// Moving one node on from an unknown element means its children are
							// visited as well, so a known element nested inside it is still read.
							lector.Read();
							break;
						}
					}
				}//while

			}//using
			return unifilar;
		}//void

		/// <summary>
		/// Reads one group: six consumption tables (P00, P01, P10, P11, Q00, Q10) with six load
		/// fractions each, the group's scalars and its drives. A child's name is split on '.' and
		/// the part before the first dot selects the case; for example, "P10_80.G-2" stores into
		/// P10 at load 0.8. Every child element needs a name attribute, because GetAttribute
		/// returns null without one and Split then throws.
		/// </summary>
		private void leer_datos_grupo(XmlReader lector, GrupoCN grupo)
		{
			ConsumosCN consumos_P00 = new ConsumosCN();
			ConsumosCN consumos_P01 = new ConsumosCN();
			ConsumosCN consumos_P10 = new ConsumosCN();
			ConsumosCN consumos_P11 = new ConsumosCN();
			ConsumosCN consumos_Q00 = new ConsumosCN();
			ConsumosCN consumos_Q10 = new ConsumosCN();
			// One working instance is reused for every "O_" element and stored each time as a
			// clone, so fields set on it once carry into every later clone.
			AccionamientoCN acc = new AccionamientoCN();
			char[] separator ={ '.' };
			char[] separator2 ={ '_' };
			String[] partes = new String[0];
			String[] partes2 = new String[0];
			LinkedList<AccionamientoCN> listaAcc = new LinkedList<AccionamientoCN>();

			lector.MoveToContent();
			lector.ReadStartElement();
			while(lector.NodeType == XmlNodeType.Element || lector.Read())
			{
				if(lector.NodeType == XmlNodeType.Element)
				{
					partes = lector.GetAttribute("name").Split(separator);

					switch(partes[0])
					{
					case "P00_50":
						consumos_P00.setConsumo(0.5, lector.ReadElementContentAsDouble());
						break;
					case "P00_60":
						consumos_P00.setConsumo(0.6, lector.ReadElementContentAsDouble());
						break;
					case "P00_70":
						consumos_P00.setConsumo(0.7, lector.ReadElementContentAsDouble());
						break;
					case "P00_80":
						consumos_P00.setConsumo(0.8, lector.ReadElementContentAsDouble());
						break;
					case "P00_90":
						consumos_P00.setConsumo(0.9, lector.ReadElementContentAsDouble());
						break;
					case "P00_100":
						consumos_P00.setConsumo(1.0, lector.ReadElementContentAsDouble());
						break;
					case "P01_50":
						consumos_P01.setConsumo(0.5, lector.ReadElementContentAsDouble());
						break;
					case "P01_60":
						consumos_P01.setConsumo(0.6, lector.ReadElementContentAsDouble());
						break;
					case "P01_70":
						consumos_P01.setConsumo(0.7, lector.ReadElementContentAsDouble());
						break;
					case "P01_80":
						consumos_P01.setConsumo(0.8, lector.ReadElementContentAsDouble());
						break;
					case "P01_90":
						consumos_P01.setConsumo(0.9, lector.ReadElementContentAsDouble());
						break;
					case "P01_100":
						consumos_P01.setConsumo(1.0, lector.ReadElementContentAsDouble());
						break;
					case "P10_50":
						consumos_P10.setConsumo(0.5, lector.ReadElementContentAsDouble());
						break;
					case "P10_60":
						consumos_P10.setConsumo(0.6, lector.ReadElementContentAsDouble());
						break;
					case "P10_70":
						consumos_P10.setConsumo(0.7, lector.ReadElementContentAsDouble());
						break;
					case "P10_80":
						consumos_P10.setConsumo(0.8, lector.ReadElementContentAsDouble());
						break;
					case "P10_90":
						consumos_P10.setConsumo(0.9, lector.ReadElementContentAsDouble());
						break;
					case "P10_100":
						consumos_P10.setConsumo(1.0, lector.ReadElementContentAsDouble());
						break;
					case "P11_50":
						consumos_P11.setConsumo(0.5, lector.ReadElementContentAsDouble());
						break;
					case "P11_60":
						consumos_P11.setConsumo(0.6, lector.ReadElementContentAsDouble());
						break;
					case "P11_70":
						consumos_P11.setConsumo(0.7, lector.ReadElementContentAsDouble());
						break;
					case "P11_80":
						consumos_P11.setConsumo(0.8, lector.ReadElementContentAsDouble());
						break;
					case "P11_90":
						consumos_P11.setConsumo(0.9, lector.ReadElementContentAsDouble());
						break;
					case "P11_100":
						consumos_P11.setConsumo(1.0, lector.ReadElementContentAsDouble());
						break;
					case "Q00_50":
						consumos_Q00.setConsumo(0.5, lector.ReadElementContentAsDouble());
						break;
					case "Q00_60":
						consumos_Q00.setConsumo(0.6, lector.ReadElementContentAsDouble());
						break;
					case "Q00_70":
						consumos_Q00.setConsumo(0.7, lector.ReadElementContentAsDouble());
						break;
					case "Q00_80":
						consumos_Q00.setConsumo(0.8, lector.ReadElementContentAsDouble());
						break;
					case "Q00_90":
						consumos_Q00.setConsumo(0.9, lector.ReadElementContentAsDouble());
						break;
					case "Q00_100":
						consumos_Q00.setConsumo(1.0, lector.ReadElementContentAsDouble());
						break;
					case "Q10_50":
						consumos_Q10.setConsumo(0.5, lector.ReadElementContentAsDouble());
						break;
					case "Q10_60":
						consumos_Q10.setConsumo(0.6, lector.ReadElementContentAsDouble());
						break;
					case "Q10_70":
						consumos_Q10.setConsumo(0.7, lector.ReadElementContentAsDouble());
						break;
					case "Q10_80":
						consumos_Q10.setConsumo(0.8, lector.ReadElementContentAsDouble());
						break;
					case "Q10_90":
						consumos_Q10.setConsumo(0.9, lector.ReadElementContentAsDouble());
						break;
					case "Q10_100":
						consumos_Q10.setConsumo(1.0, lector.ReadElementContentAsDouble());
						break;
					case "ND":
						grupo.setNumAccionamientos(lector.ReadElementContentAsInt());// num accionamientos en el grupo
						break;
					case "VFDposible":
						// VFDposible is read as an integer and stored on the group's decision
						// object, not on the group itself.
						grupo.getVar_Dec().setVFDposible(lector.ReadElementContentAsInt());
						break;
					case "K":
						grupo.setK_Cable(lector.ReadElementContentAsDouble());
						break;
					case "P_M":
						grupo.setP_motor_AR(lector.ReadElementContentAsDouble());
						break;
					case "PI_M":
						grupo.setP_instalacion_AR(lector.ReadElementContentAsDouble());
						break;
					case "P_VFD":
						grupo.setP_nuevo_VFD(lector.ReadElementContentAsDouble());
						break;
					case "PI_VFD":
						grupo.setP_instalacion_VFD(lector.ReadElementContentAsDouble());
						break;
					case "Q_0":
						grupo.setQ0(lector.ReadElementContentAsDouble());
						break;
					case "M_0":
						// M_0 and V_0 are read as XML Schema booleans, so their text must be true,
						// false, 1 or 0.
						grupo.setAR0(lector.ReadElementContentAsBoolean());
						break;
					case "V_0":
						grupo.setVFD0(lector.ReadElementContentAsBoolean());
						break;
					default:
						// Drives are read below; any other name is stepped into.
						if(!partes[0].Contains("O_") && !partes[0].Contains("B_"))
							lector.Read();
						break;
					}//switch partes[0]


					// Names containing "O_" hold a drive's working load, and the text after the
					// first underscore is the drive name, e.g. "O_M3.x" gives drive "M3".
					if(partes[0].Contains("O_"))
					{
						// For "O_" names the default branch did not advance, so the reader is
						// still on this element's start tag and its content can be read here.
						acc.setCargaFunciona(lector.ReadElementContentAsDouble());
						partes2 = partes[0].Split(separator2);
						acc.setNombre(partes2[1]);

						// Group name and MV flag are set on the shared instance for the first
						// drive only; because acc is reused, every later clone inherits them.
						if(listaAcc.Count == 0)
						{
							acc.setGrupo(grupo.getNombre());
							acc.setIsMV(grupo.getIsMV());
						}
						listaAcc.AddLast(acc.clone());

					}
					// Only drives already in listaAcc are searched, so a "B_" element must come
					// after the "O_" element of the same drive. The first drive with a matching
					// name gets the transformer name, and a name with no match is dropped.
					if(partes[0].Contains("B_"))
					{
						// ReadElementContentAsString advances the reader past the element, so the
						// loop goes on from the next sibling.
						String trafo = lector.ReadElementContentAsString();
						partes2 = partes[0].Split(separator2);
						foreach(AccionamientoCN accion in listaAcc)
						{
							if(accion.getNombre()==partes2[1])
							{
								accion.setTrafoLV(trafo);
								break;
							}
						}

					} 
				}//if LE||BE
			}//while
			// The drive list and the six tables are handed to the group, which is then appended to
			// the MV transformer's group list.
			grupo.setListaAcc(listaAcc);

			grupo.setP00(consumos_P00);
			grupo.setP01(consumos_P01);
			grupo.setP10(consumos_P10);
			grupo.setP11(consumos_P11);
			grupo.setQ00(consumos_Q00);
			grupo.setQ10(consumos_Q10);

			unifilar.getTrafoMV().getListaGrupos().AddLast(grupo);
		}//void

		/// <summary>
		/// Follows the same pattern as the group reader: the part of the name before the first '.'
		/// selects the field, so any name of the form SN.something sets SN.
		/// </summary>
		private void leer_datos_trafoLV(XmlReader lector, TrafoLV_CN trafo)
		{
			char[] separator ={ '.' };
			String[] elementos = new String[0];
			lector.MoveToContent();
			lector.ReadStartElement();//trafo
			while(lector.NodeType == XmlNodeType.Element || lector.Read())
			{
				if(lector.NodeType == XmlNodeType.Element)
				{
					elementos = lector.GetAttribute("name").Split(separator);

					switch(elementos[0])
					{
					case "PS":
						trafo.setPS(lector.ReadElementContentAsDouble());
						break;
					case "QS":
						trafo.setQS(lector.ReadElementContentAsDouble());
						break;
					case "KB":
						trafo.setK_cable_barra(lector.ReadElementContentAsDouble());
						break;
					case "Q_0":
						trafo.setQ0(lector.ReadElementContentAsDouble());
						break;
					case "SN":
						trafo.setSN(lector.ReadElementContentAsDouble());
						break;
					case "W0":
						trafo.setW0(lector.ReadElementContentAsDouble());
						break;
					case "WC":
						trafo.setWC(lector.ReadElementContentAsDouble());
						break;
					case "UC":
						trafo.setUC(lector.ReadElementContentAsDouble());
						break;
					case "KT":
						trafo.setK_cable_trafo(lector.ReadElementContentAsDouble());
						break;
					default:
						lector.Read();
						break;
					}//switch
				}//if LE||BE
			}//while
			// Appended only after all children are read, so the transformer in the list is
			// complete.
			unifilar.getTrafoMV().getListaTrafosLV().AddLast(trafo);
		}//void

		/// <summary>
		/// Unlike the LV reader, this matches the full name, so only values whose names end in
		/// ".TMV-1" are stored and any other suffix is skipped.
		/// </summary>
		private void leer_datos_trafoMV(XmlReader lector)
		{
			lector.MoveToContent();
			lector.ReadStartElement();//trafoMV
			while(lector.NodeType == XmlNodeType.Element || lector.Read())
			{
				if(lector.NodeType == XmlNodeType.Element)
				{
					switch(lector.GetAttribute("name"))
					{
					case "PS.TMV-1":
						unifilar.getTrafoMV().setPS(lector.ReadElementContentAsDouble());
						break;
					case "QS.TMV-1":
						unifilar.getTrafoMV().setQS(lector.ReadElementContentAsDouble());
						break;
					case "KB.TMV-1":
						unifilar.getTrafoMV().setK_cable_barra(lector.ReadElementContentAsDouble());
						break;
					case "Q_0.TMV-1":
						unifilar.getTrafoMV().setQ0(lector.ReadElementContentAsDouble());
						break;
					case "SN.TMV-1":
						unifilar.getTrafoMV().setSN(lector.ReadElementContentAsDouble());
						break;
					case "W0.TMV-1":
						unifilar.getTrafoMV().setW0(lector.ReadElementContentAsDouble());
						break;
					case "WC.TMV-1":
						unifilar.getTrafoMV().setWC(lector.ReadElementContentAsDouble());
						break;
					case "UC.TMV-1":
						unifilar.getTrafoMV().setUC(lector.ReadElementContentAsDouble());
						break;
					default:
						lector.Read();
						break;
					}//switch
				}//if LE||BE
			}//while
		}//void

		/// <summary>
		/// Fills plant-wide data with whole-name matching. h50..h100 and P50..P100 set hours and
		/// baseline power for cargas[0]..[5]; it also reads the energy price, P_box, the three
		/// P_com values and the number of years.
		/// </summary>
		private void leer_datos_planta(XmlReader lector)
		{
			lector.MoveToContent();
			lector.ReadStartElement();//plant_data
			while(lector.NodeType == XmlNodeType.Element || lector.Read())
			{
				if(lector.NodeType == XmlNodeType.Element)
				{
					switch(lector.GetAttribute("name"))
					{
					case "h100":
						unifilar.horas100(lector.ReadElementContentAsInt());
						break;
					case "h90":
						unifilar.horas90(lector.ReadElementContentAsInt());
						break;
					case "h80":
						unifilar.horas80(lector.ReadElementContentAsInt());
						break;
					case "h70":
						unifilar.horas70(lector.ReadElementContentAsInt());
						break;
					case "h60":
						unifilar.horas60(lector.ReadElementContentAsInt());
						break;
					case "h50":
						unifilar.horas50(lector.ReadElementContentAsInt());
						break;
					case "P100":
						unifilar.P100_inicial(lector.ReadElementContentAsDouble());
						break;
					case "P90":
						unifilar.P90_inicial(lector.ReadElementContentAsDouble());
						break;
					case "P80":
						unifilar.P80_inicial(lector.ReadElementContentAsDouble());
						break;
					case "P70":
						unifilar.P70_inicial(lector.ReadElementContentAsDouble());
						break;
					case "P60":
						unifilar.P60_inicial(lector.ReadElementContentAsDouble());
						break;
					case "P50":
						unifilar.P50_inicial(lector.ReadElementContentAsDouble());
						break;
					case "Price":
						unifilar.setPrecio(lector.ReadElementContentAsDouble());
						break;
					case "P_box":
						unifilar.setP_box(lector.ReadElementContentAsDouble());
						break;
					case "P_com_1":
						unifilar.setP_com_motor(lector.ReadElementContentAsDouble());
						break;
					case "P_com_2":
						unifilar.setP_com_VFD(lector.ReadElementContentAsDouble());
						break;
					case "P_com_3":
						unifilar.setP_com_condensador(lector.ReadElementContentAsDouble());
						break;
					case "Years":
						unifilar.setYears(lector.ReadElementContentAsInt());						
						break;
					default:
						lector.Read();
						break;
					}//switch
				}//if LE
			}//while
		}//void
	}//class
}
