/*
 * Builds a business object for an area name and fills it from two trees: a structure tree
 * describing its members and a data tree holding the values. Only "Artikel" and "Auftrag" create
 * an object, loaded from the WaWi DLL through ObjectLoader. SetData walks the structure nodes
 * recursively. Simple nodes receive a value found by name in the data tree. Complex nodes have
 * their property object created when null (arrays sized by the matching data count) and filled in
 * turn, with collections handled by SetCollectionObject. Each filled object is saved at the end of
 * its own SetData call, and edit mode is left afterwards.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.BaseControls;
using XMLExport.Komponenten;
using XMLExport.Messages;
using System.Resources;
using CI.WinForms;


using System.Xml.Schema;
namespace XMLExport.Verarbeitung
{
	public class ObjektErsteller
	{
		#region Felder
		/// <summary>
		/// Stays null for any area other than the two handled below, and then SetData is skipped.
		/// </summary>
		private object _objekt = null;
		#endregion

		public ObjektErsteller(string bereich, TreeNodeCollection trvStruktur , ExportTreeNode ndDaten, Benutzerverwaltung.User user)
		{
			object[] param;
			if (bereich.Equals("Artikel"))
			{
				try
				{
					param = new object[] { user };
					_objekt = WindowsControlLibrary.Interface.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interface.Dlls.WaWi, "ArtikelModul.BasisArtikel", param);

					// A null result is thrown here and rethrown by the catch, so every load
					// failure surfaces as a NotImplementedException with a translated message.
					if (_objekt == null) throw new NotImplementedException(Fenvito.Globalization.Sprachtools.Translate("Objekt konnte nicht erstellt werden(Objektersteller)"));
				}
				catch
				{
					throw new NotImplementedException(Fenvito.Globalization.Sprachtools.Translate("Objekt konnte nicht erstellt werden(Objektersteller)"));
				}
			}
			else if(bereich.Equals("Auftrag"))
			{
				try
				{
					// The Auftrag object is constructed with the user plus BelegTyp.Auftrag.
					param = new object[]{user, BelegeModul.BelegTyp.Auftrag};
					_objekt = WindowsControlLibrary.Interface.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interface.Dlls.WaWi, "VerkaufsModul.VerkaufsBeleg", param);
					if (_objekt == null) throw new NotImplementedException(Fenvito.Globalization.Sprachtools.Translate("Objekt konnte nicht erstellt werden"));
				}
				catch
				{
					throw new NotImplementedException(Fenvito.Globalization.Sprachtools.Translate("Objekt konnte nicht erstellt werden"));
				}
			}

			try
			{
				if (_objekt != null)
				{
					SetData(trvStruktur, ndDaten, _objekt, user);

				}
			}
			finally
			{
				// Edit mode is left after SetData, also when SetData fails.
				if(_objekt is ILockableDatensatz)
				{
					((WindowsControlLibrary.ILockableDatensatz)_objekt).LeaveEditmode();
				}
			}
		}

		/// <summary>
		/// ndDaten is the whole data subtree and is searched anew for each structure node. Returns
		/// without action when o is null.
		/// </summary>
		private void SetData(TreeNodeCollection trvStruktur , TreeNode ndDaten,  object o, Benutzerverwaltung.User user)
		{
			if (o == null)
				return;
			Metadaten objektMetadaten = new Metadaten(o.GetType(),null);
			objektMetadaten.SetQueryEditMode(o);
			foreach (ExportTreeNode nd in trvStruktur)
			{
				if (nd.type == Datentypart.Simple)
				{
					// Null means no matching data node or the marker "<empty>"; in that case the
					// property keeps its current value.
					string wert = SearchSubNodes(nd, ndDaten);
					
					if(wert != null)
					objektMetadaten.SetProperty((string)nd.Tag, wert, o, nd.dataType);
				}
				else if (nd.type == Datentypart.Complex)
				{
					// The member is found by the structure node's display text. Non-property
					// members leave getter null and skip the branches below.
					MemberInfo member = objektMetadaten.SearchForProperty(nd.Text);
					object getter = member is PropertyInfo ? ((PropertyInfo)member).GetValue(o, null) : null;
					bool neuGefuellt = false;
					if (getter == null && member is PropertyInfo)
					{
						if (((PropertyInfo)member).PropertyType.IsArray)
						{
							// The array length is the child count of the data node found for the
							// grandchild's tag, or 0 when none is found. For example, three item
							// nodes give a new array of length 3, built by the first public
							// constructor.
							ExportTreeNode trvNode = SearchArrayInData((string)nd.Nodes[0].Nodes[0].Tag, (ExportTreeNode)ndDaten);
							int sizef = trvNode != null ? trvNode.Nodes.Count : 0;
							Type type = ((PropertyInfo)member).PropertyType;
							object[] ar = new object[] { sizef };
							ConstructorInfo[] ctor = type.GetConstructors();
							getter = ctor[0].Invoke(ar);
							((PropertyInfo)member).SetValue(o, getter, null);

						}
						else
						{
							Type type = ((PropertyInfo)member).PropertyType;
							IKonstruktor ikon = null;
							// Interface and abstract types get only the owning object. Concrete
							// types also get User.Current rather than the user parameter.
							if (type.IsInterface)
							{
								ikon = new IKonstruktor(type, o);

							}
							else if (type.IsAbstract)
							{
								ikon = new IKonstruktor(type, o);
							}
							else
							{
								ikon = new IKonstruktor(type, o, Benutzerverwaltung.User.Current);
							}
							getter = ikon.Objekt;
							SetData(nd.Nodes, ndDaten, getter, user);
							// This flag lets the final else skip filling the new object a second
							// time.
							neuGefuellt = true;
							((PropertyInfo)member).SetValue(o, getter, null);
						}
					}
					if(member is PropertyInfo)
					{
						// Arrays are filled element-wise from the data, whether they were just
						// created or already existed.
						if(((PropertyInfo)member).PropertyType.IsArray)
							getter = SetArrayElements(getter, (string)nd.Nodes[0].Nodes[0].Tag, (ExportTreeNode)ndDaten);
						
						else if (((PropertyInfo)member).PropertyType.BaseType == typeof(Fenvito.Base.FenvitoBaseCollection))
						{
							// The element type is the type of the collection type's first
							// property, so that property list must not be empty.
							Metadaten sub = new Metadaten(((PropertyInfo)member).PropertyType, null);
							Metadaten elementMetadaten= new Metadaten(sub.properties[0].PropertyType,null);
							SetCollectionObject(nd.Nodes, ndDaten, o, elementMetadaten, user);
						}
						else if (!neuGefuellt)
							SetData(nd.Nodes, ndDaten, getter, user);
					}
					
				}
				
			}
			// This runs after the loop, so nested objects filled by recursive calls are saved
			// before their owner.
			objektMetadaten.SaveObjekt(o);
		
		}

		/// <summary>
		/// Creates one element object and fills it once per matching data group; every pass writes
		/// into that same object. Any exception is caught and ignored, so the caller goes on with
		/// the next structure node.
		/// </summary>
		private void SetCollectionObject(TreeNodeCollection StrukturNodes, TreeNode ndDaten, object superelem, Metadaten s, Benutzerverwaltung.User user)
		{
			try
			{
				TreeNode tagNames = StrukturNodes[0].Nodes[0];
				// Each data group is the parent of a data node whose Tag equals the Tag of the
				// first grandchild structure node.
				ArrayList datalist = FindElemsInList(tagNames, ndDaten, null);
				Type t= s.TypeInfo;
				Type[] k = new Type[] { superelem.GetType() };
				object Elem = GetObjekt(t, superelem);
				for (int i = 0; i < datalist.Count; i++)
				{
					SetData(StrukturNodes, (TreeNode)datalist[i], Elem, user);
				}

			}
			catch
			{
			}
		}
		/// <summary>
		/// Depth-first: descendants are searched before a node is tested. A parent is added once
		/// for each matching child, so it can appear more than once.
		/// </summary>
		private ArrayList FindElemsInList(TreeNode nd, TreeNode ndDaten, ArrayList nodes)
		{
			if(nodes == null)
				nodes = new ArrayList();
			foreach (ExportTreeNode ndChild in ndDaten.Nodes)
			{
				if (ndChild.Nodes.Count > 0)
				{
					nodes = FindElemsInList(nd, ndChild, nodes);
				}
				if (ndChild.Tag != null && ndChild.Tag.Equals(nd.Tag))
				{
					nodes.Add(ndChild.Parent);
				}
			}
			
			return nodes;
		}

		private object GetObjekt(Type typ, object o)
		{
			IKonstruktor ikon = null;
			if (typ.IsInterface)
			{
				ikon = new IKonstruktor(typ, o);

			}
			else if (typ.IsAbstract)
			{
				ikon = new IKonstruktor(typ, o);
			}
			else
			{
				// Same construction rule as in SetData.
				ikon = new IKonstruktor(typ, o, Benutzerverwaltung.User.Current);
			}
			return ikon.Objekt;
		}

		/// <summary>
		/// Element i takes the text of the first child of the i-th data node, converted to the
		/// element type. With an array of length 4 and two data nodes, only elements 0 and 1
		/// change. Without data, the instance is returned unchanged.
		/// </summary>
		private object SetArrayElements(object instanz, string arrayName, ExportTreeNode trvDaten)
		{
			ExportTreeNode trvData = SearchArrayInData(arrayName, trvDaten);
			if (trvData == null)
				return instanz;
			for (int i = 0; i < ((Array)instanz).Length; i++)
			{
				Type ArrayType = ((Array)instanz).GetType();
				Type ArrayElemType = ArrayType.GetElementType();
				if (i < trvData.Nodes.Count)
				{
					object inhalt = MappingNetToXMLDatatype.NetWerttypBestimmung(trvData.Nodes[i].Nodes[0].Text, ArrayElemType);

					((Array)instanz).SetValue(inhalt, i);
				}
			}
			return instanz;
		}
		/// <summary>
		/// Matches deeper in the tree win over the current level. Returns the parent of the first
		/// node whose Text equals arrayName.
		/// </summary>
		private ExportTreeNode SearchArrayInData(string arrayName, ExportTreeNode trvDaten)
		{
			
			foreach (ExportTreeNode nd in trvDaten.Nodes)
			{
				if (nd.Nodes.Count > 0)
				{
					ExportTreeNode arrayData = SearchArrayInData(arrayName, nd);
					if (arrayData != null)
						return arrayData;
				}
				if (nd.Text.Equals(arrayName))
				{
					return (ExportTreeNode)nd.Parent;
				}
			}
			return null;
		}
		/// <summary>
		/// Follows only the first branch: it returns at the first Extern child or the first child
		/// that has children, so later siblings are never searched.
		/// </summary>
		private string SearchSubNodes(ExportTreeNode nd, TreeNode daten)
		{
			foreach (ExportTreeNode n in nd.Nodes)
			{
				if (n.type == Datentypart.Extern)
				{
					return SearchWert((string)n.Tag, daten.Nodes);
				}
				else if (n.Nodes.Count > 0)
				{
					return(SearchSubNodes(n, daten));
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first child's text of the first node named name, searching descendants
		/// first; "&lt;empty&gt;" becomes null. A matched node must have a child.
		/// </summary>
		private string SearchWert(string name, TreeNodeCollection daten)
		{
			string s = null;
			foreach (TreeNode node in daten)
			{
				if (node.Nodes.Count > 0)
				{
					s = SearchWert(name, node.Nodes);
					if (s != null)
						return s;

				}
				if (node.Text.Equals(name))
				{
					s = node.Nodes[0].Text;
					if (s.Equals("<empty>"))
						s = null;
					return s;
				}
			}
			return s;
		}
		/// <summary>
		/// For each top-level element, nested complex types are searched first and a name match on
		/// the element itself overrides that result. Later items overwrite earlier results.
		/// </summary>
		private Type FindXMLSchemaElementType(XmlSchema schema, string name)
		{
			Type type = null;
			foreach (XmlSchemaObject item in schema.Items)
			{
				if (item is XmlSchemaElement)
				{
					if (((XmlSchemaElement)item).SchemaType is XmlSchemaComplexType)
					{
						type = FindXMLSchemaElemTypeInNode((XmlSchemaComplexType)((XmlSchemaElement)item).SchemaType, name);
					}
					if (((XmlSchemaElement)item).Name.Equals(name))
					{
						type = MappingNetToXMLDatatype.getNetTypefromXML(((XmlSchemaElement)item).SchemaTypeName.Name);
					}
				}
			}
			return type;
		}
		/// <summary>
		/// Only sequence particles are searched, and every item is cast to XmlSchemaElement. A
		/// direct match returns at once, while a nested result is replaced by any later complex
		/// sibling.
		/// </summary>
		private Type FindXMLSchemaElemTypeInNode(XmlSchemaComplexType t, string name)
		{
			Type type = null;
			if (t.Particle is XmlSchemaSequence)
			{
				XmlSchemaSequence s = new XmlSchemaSequence();
				s = (XmlSchemaSequence)t.Particle;
				foreach (XmlSchemaObject item in s.Items)
				{
					XmlSchemaElement xmlElem = (XmlSchemaElement)item;
					if (xmlElem.SchemaType is XmlSchemaComplexType)
					{
						XmlSchemaComplexType tc = new XmlSchemaComplexType();
						tc = (XmlSchemaComplexType)xmlElem.SchemaType;
						type = FindXMLSchemaElemTypeInNode(tc, name);
						
					}
					else if (xmlElem.Name.Equals(name))
					{
						return MappingNetToXMLDatatype.getNetTypefromXML(xmlElem.SchemaTypeName.Name);
					}
				}
			}
			return type;
			
		}
	}
}
