using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using ArtikelModul;
using Benutzerverwaltung;
using XMLExport.Komponenten;
using XMLExport.Verarbeitung;
using Xunit;

namespace Fenvito.Tests
{
	public class XMLExportTests
	{
		/// <summary>An import structure is stored as XSD text and read back from the table.</summary>
		[Fact]
		public void ImportstrukturSpeichernUndLaden()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM xmlschema;", Datenbank.Tenant);
			XSDNeu s = new XSDNeu(u, false);
			s.Name = "ArtImp";
			s.Art = "Artikel";
			XmlSchemaElement root = s.InsertRootNode("Art Imp");
			XmlSchemaSequence seq = s.AddSequenceToCType(s.AddComplexTypeToElem(root));
			s.AddElementToSeq("Nr", "", typeof(string), seq, false, false);
			s.Save();

			Assert.Equal("1", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM xmlschema WHERE bIsExport=0"));
			XSDNeu geladen = new XSDNeu(u, s.ID, false);
			Assert.Equal("ArtImp", geladen.Name);
			Assert.Equal("Artikel", geladen.Art);
			XmlSchemaElement e = (XmlSchemaElement)geladen.exportschema.Items[0];
			Assert.Equal("ArtImp", e.Name);
			XmlSchemaElement nr = (XmlSchemaElement)((XmlSchemaSequence)((XmlSchemaComplexType)e.SchemaType).Particle).Items[0];
			Assert.Equal("Nr", nr.Name);
			Assert.Equal("string", nr.SchemaTypeName.Name);
			// An import structure is no export structure.
			Assert.Null(new XSDNeu(u, s.ID, true).Name);
		}

		/// <summary>
		/// The export's modules and their areas (Verarbeitung.Module; its export dialog is missing): a new
		/// tenant offers no module, and module "Artikel" no area.
		/// </summary>
		[Fact]
		public void ModuleUndBereicheDesExports()
		{
			Module module = new Module(Datenbank.User);
			Assert.Empty(module.Modul);
			module.SetBereiche("Artikel");
			Assert.Empty(module.Bereiche);
		}

		/// <summary>A structure just saved knows its row, so deleting it removes that row.</summary>
		[Fact]
		public void NeueImportstrukturLöschen()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM xmlschema;", Datenbank.Tenant);
			XSDNeu s = new XSDNeu(u, false);
			s.Name = "Weg";
			s.InsertRootNode("Weg");
			s.Save();
			s.Delete();
			Assert.Equal("0", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM xmlschema"));
		}

		/// <summary>Each record of an XML file becomes an article, its fields mapped by the structure.</summary>
		[Fact]
		public void XmlDateiAlsArtikelImportieren()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM basisartikel WHERE BasisArtikelID<>1; DELETE FROM varianten WHERE VariantenID<>1;", Datenbank.Tenant);
			string datei = Path.Combine(Path.GetTempPath(), "p029-artikel.xml");
			File.WriteAllText(datei, "<Artikel><Artikel><Nr>A-1</Nr><Bez>Schraube</Bez></Artikel><Artikel><Nr>A-2</Nr><Bez/></Artikel></Artikel>");
			XmlDocument doc = new XMLNeu(datei).XmlDokument;

			// The mapping: DefaultVariante.Artikelnummer <- Nr, DefaultVariante.Bezeichnung <- Bez.
			TreeNode struktur = new TreeNode();
			ExportTreeNode variante = new ExportTreeNode("DefaultVariante", typeof(Artikel), Datentypart.Complex, false);
			variante.Tag = "DefaultVariante";
			struktur.Nodes.Add(variante);
			variante.Nodes.Add(Zuordnung("Artikelnummer", "Nr"));
			variante.Nodes.Add(Zuordnung("Bezeichnung", "Bez"));

			ExportTreeNode daten = Datenbaum(doc.DocumentElement);
			foreach (ExportTreeNode satz in daten.Nodes)
				new ObjektErsteller("Artikel", struktur.Nodes, satz, u);

			Assert.Equal("2", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM basisartikel WHERE BasisArtikelID<>1"));
			Assert.Equal("Schraube", u.Datenbankverbindung.gettext("SELECT aBez FROM varianten WHERE aArtikelNummer='A-1'"));
			// An empty element leaves the field unset.
			Assert.Null(u.Datenbankverbindung.gettext("SELECT aBez FROM varianten WHERE aArtikelNummer='A-2'"));
		}

		/// <summary>Records are written as XML with their schema location; empty values are nil.</summary>
		[Fact]
		public void ArtikelAlsXmlExportieren()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM basisartikel WHERE BasisArtikelID<>1; DELETE FROM varianten WHERE VariantenID<>1;"
				+ "INSERT INTO basisartikel (BasisArtikelID) VALUES (7);"
				+ "INSERT INTO varianten (VariantenID,BasisArtikelID,aArtikelNummer,aBez) VALUES (5,7,'A-7','Mutter');", Datenbank.Tenant);
			// The record picker lists the articles, without the shipped base row 1.
			System.Data.DataTable auswahl = new DatenSelect((int)Exportbereich.Artikel).Ergebnis;
			Assert.Single(auswahl.Rows);
			Assert.Equal("A-7", auswahl.Rows[0]["nr"]);

			Artikel a = new BasisArtikel(u).DefaultVariante;
			a.Artikelnummer = (string)auswahl.Rows[0]["nr"];
			string datei = Path.Combine(Path.GetTempPath(), "p029-export.xml");
			XMLNeu xml = new XMLNeu("Export", "Artikelliste", datei, "artikel.xsd");
			xml.BuildXMLElement(a, typeof(Artikel), new[] {
				new ExportTreeNode("Artikelnummer", typeof(string), Datentypart.Simple, false),
				new ExportTreeNode("Bezeichnung", typeof(string), Datentypart.Simple, false) }, "Artikel");
			xml.BeendeDokument();

			XmlDocument doc = new XmlDocument();
			doc.Load(datei);
			XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
			ns.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			Assert.Equal("artikel.xsd", doc.SelectSingleNode("/Artikelliste/@xsi:noNamespaceSchemaLocation", ns).Value);
			Assert.Equal("A-7", doc.SelectSingleNode("/Artikelliste/Artikel/Artikelnummer").InnerText);
			Assert.Equal("true", doc.SelectSingleNode("/Artikelliste/Artikel/Bezeichnung/@xsi:nil", ns).Value);
		}

		/// <summary>
		/// The value and type mapping of export and import (MappingNetToXMLDatatype): a double
		/// written in the German culture reads back, and the schema types date and byte (as the
		/// structure writes sbyte) are known.
		/// </summary>
		[Fact]
		public void XmlDatentypenHinUndZurück()
		{
			Assert.Equal(1.5, MappingNetToXMLDatatype.NetWerttypBestimmung(MappingNetToXMLDatatype.XMLTypBestimmung(1.5), typeof(double)));
			Assert.Equal(typeof(DateTime), MappingNetToXMLDatatype.getNetTypefromXML("date"));
			Assert.Equal(typeof(sbyte), MappingNetToXMLDatatype.getNetTypefromXML(MappingNetToXMLDatatype.getXMLTypefromNET(typeof(sbyte))));
		}

		private static ExportTreeNode Zuordnung(string eigenschaft, string element)
		{
			ExportTreeNode feld = new ExportTreeNode(eigenschaft, typeof(string), Datentypart.Simple, false);
			feld.Tag = eigenschaft;
			ExportTreeNode ext = new ExportTreeNode(element, typeof(string), Datentypart.Extern, false);
			ext.Tag = element;
			feld.Nodes.Add(ext);
			return feld;
		}

		/// <summary>
		/// The XML import window (licensed) made as its constructor makes it: Neu empties its mask but
		/// not its search panel, whose search (run again as Neu empties the search field) still lists
		/// the import structures.
		/// </summary>
		[Fact]
		public void ImportfensterNeuBehältDieSuche()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			Type t = typeof(XMLExport.Dialoge.XMLImportDialog);
			using (XMLExport.Dialoge.XMLImportDialog f = PPSRessourcenTests.Fenster<XMLExport.Dialoge.XMLImportDialog>())
			{
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				XMLExport.Dialoge.XMLSchemaSuchPanel panel = (XMLExport.Dialoge.XMLSchemaSuchPanel)feld("ucSuchPanel");
				panel.IsExport = false;
				typeof(WindowsControlLibrary.FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(WindowsControlLibrary.SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new object[] { panel, feld("tcXMLImport"), false });
				ToolBarButton import = new ToolBarButton("Import");
				import.Style = ToolBarButtonStyle.DropDownButton;
				import.DropDownMenu = (ContextMenu)feld("cntmenu1");
				t.GetField("buImport", alle).SetValue(f, import);
				((ToolBar)feld("toolBar")).Buttons.Insert(3, import);
				panel.SucheBeginnen();
				f.Show();

				PPSRessourcenTests.Knopf(f, "buNeu");
				Assert.Equal(Datenbank.User.Datenbankverbindung.gettext("SELECT COUNT(*) FROM xmlschema WHERE bIsExport=0"), panel.MusterListView.Items.Count.ToString());
			}
		}

		/// <summary>
		/// The search panel of the import structures: a search text with a filter field typed freely
		/// (none of the list picked) searches all fields.
		/// </summary>
		[Fact]
		public void SchemaSucheMitFreiemFilter()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			Datenbank.Sql("DELETE FROM xmlschema;", Datenbank.Tenant);
			XSDNeu s = new XSDNeu(Datenbank.User, false);
			s.Name = "ArtImp";
			s.Art = "Artikel";
			s.InsertRootNode("ArtImp");
			s.Save();
			using (XMLExport.Dialoge.XMLSchemaSuchPanel panel = new XMLExport.Dialoge.XMLSchemaSuchPanel())
			{
				Func<string, Control> feld = name => (Control)typeof(XMLExport.Dialoge.XMLSchemaSuchPanel).GetField(name, alle).GetValue(panel);
				panel.IsExport = false;
				panel.User = Datenbank.User;
				panel.SucheBeginnen();
				((ComboBox)feld("cobFilter")).SelectedIndex = -1;
				feld("cobFilter").Text = "Bezeichnung";
				feld("tbSearch").Text = "Art*";
				Assert.Single(panel.MusterListView.Items);
			}
		}

		/// <summary>
		/// The structure tree of the import window for orders (XMLImportDialog.FindStrukture): the
		/// order's array Steuerschlüssel, read before its customer, leaves the customer's account its
		/// tax key (Mend XMLImportDialog; without it the element type stayed on the cycle
		/// list and Geschäftspartner > PersonKonto lost its Steuerschlüssel).
		/// </summary>
		[Fact]
		public void ImportstrukturAuftragBehältSteuerschlüsselDesKontos()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			Type t = typeof(XMLExport.Dialoge.XMLImportDialog);
			using (XMLExport.Dialoge.XMLImportDialog f = PPSRessourcenTests.Fenster<XMLExport.Dialoge.XMLImportDialog>())
			{
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				t.GetMethod("FindStrukture", alle).Invoke(f, new object[] { "Auftrag" });
				Func<TreeNodeCollection, string, TreeNode> knoten = (nodes, text) => System.Linq.Enumerable.Single(System.Linq.Enumerable.Cast<TreeNode>(nodes), n => n.Text == text);
				TreeNode konto = knoten(knoten(((TreeView)t.GetField("trvModul", alle).GetValue(f)).Nodes, "Geschäftspartner").Nodes, "PersonKonto");
				Assert.Contains(System.Linq.Enumerable.Cast<TreeNode>(konto.Nodes), n => n.Text == "Steuerschlüssel");
			}
		}

		/// <summary>
		/// A stored article import structure (DefaultVariante > Artikelnummer &lt;- Nr) picked in the
		/// import window and edited (Bearbeiten): the article structure stands once in the tree and
		/// keeps the stored assignment.
		/// </summary>
		[Fact]
		public void ImportstrukturBearbeitenBehältZuordnung()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			Type t = typeof(XMLExport.Dialoge.XMLImportDialog);
			Datenbank.Sql("DELETE FROM xmlschema;", Datenbank.Tenant);
			using (XMLExport.Dialoge.XMLImportDialog f = PPSRessourcenTests.Fenster<XMLExport.Dialoge.XMLImportDialog>())
			{
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				Func<string, object[], object> rufe = (name, args) => t.GetMethod(name, alle).Invoke(f, args);
				Func<TreeNodeCollection, string, TreeNode[]> knoten = (nodes, tag) => System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(System.Linq.Enumerable.Cast<TreeNode>(nodes), n => tag.Equals(n.Tag)));
				rufe("InitializeComponent", null);
				t.GetField("buImport", alle).SetValue(f, new ToolBarButton("Import"));
				((XMLExport.Dialoge.XMLSchemaSuchPanel)feld("ucSuchPanel")).IsExport = false;
				typeof(WindowsControlLibrary.FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(WindowsControlLibrary.SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new object[] { feld("ucSuchPanel"), feld("tcXMLImport"), false });
				rufe("Neu", null);
				((ComboBox)feld("cobArt")).SelectedItem = "Artikel";
				rufe("FindStrukture", new object[] { "Artikel" });
				TreeView modul = (TreeView)feld("trvModul");
				// Nr dropped from the external structure onto Artikelnummer, then saved as structure.
				ExportTreeNode nr = new ExportTreeNode("Nr", typeof(string), Datentypart.Extern, false);
				nr.Tag = "Nr";
				knoten(knoten(modul.Nodes, "DefaultVariante")[0].Nodes, "Artikelnummer")[0].Nodes.Add(nr);
				((TextBox)feld("tbName")).Text = "ArtImp";
				Assert.Null(FenvitoTests.Hinweis(() => rufe("buSaveSchema_Click", new object[] { null, EventArgs.Empty })));

				rufe("LoadSchema", new object[] { ((XSDNeu)feld("schema")).ID });
				rufe("ReadSchema", new object[] { ((XSDNeu)feld("schema")).exportschema, modul, true });
				rufe("Bearbeiten", null);
				TreeNode[] variante = knoten(modul.Nodes, "DefaultVariante");
				Assert.Single(variante);
				Assert.Equal("Nr", knoten(variante[0].Nodes, "Artikelnummer")[0].Nodes[0].Tag);
				Assert.Single(knoten(variante[0].Nodes, "Bezeichnung"));
			}
		}

		/// <summary>The data tree the import dialog shows for a loaded document (XMLImportDialog.DisplayTree).</summary>
		private static ExportTreeNode Datenbaum(XmlNode node)
		{
			ExportTreeNode n = new ExportTreeNode();
			n.Text = node.Name;
			n.Tag = node.Name;
			foreach (XmlNode c in node.ChildNodes)
			{
				if (c.HasChildNodes)
					n.Nodes.Add(Datenbaum(c));
				else
				{
					ExportTreeNode blatt = new ExportTreeNode();
					if (c.Name.Equals("#text"))
						blatt.Text = c.Value;
					else
					{
						blatt.Text = c.Name;
						ExportTreeNode leer = new ExportTreeNode();
						leer.Text = "<empty>";
						blatt.Nodes.Add(leer);
					}
					n.Nodes.Add(blatt);
				}
			}
			return n;
		}
	}
}
