/*
 * Builds an import mapping between an external XML structure and an internal business type, and
 * feeds XML data through it. An XSD chosen by the user is read into trvImportstruktur, and the
 * type picked in cobArt is reflected into trvModul. The user then drags leaf nodes from the
 * external tree onto leaves of the internal tree with the same data type. Saving the structure
 * prunes trvModul to its mapped branches with DeleteNodes, then rebuilds and stores the schema
 * field through SetSchema and SetDataTable. Saving data hands each record node of a loaded XML
 * document, together with the mapped tree, to ObjektErsteller. The schema, isImportable and the
 * contents of trvModul decide what UpdateButtons enables.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using Fenvito.Globalization;
using Fenvito.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary;
using System.Xml.Schema;
using XMLExport.Verarbeitung;
using System.Xml;
using XMLExport.Komponenten;
using WindowsControlLibrary.Dialog;
using CallaTia;
using Benutzerverwaltung;
using System.Resources;

namespace XMLExport.Dialoge
{
	/// <summary>
	/// Zusammenfassung für XMLImportDialog.
	/// </summary>
	public class XMLImportDialog : FenvitoBaseForm
	{
		/// <summary>
		/// Drop-down of the Import toolbar button; it holds the Struktur entry before the Daten
		/// entry.
		/// </summary>
		private ContextMenu cntmenu1;
		private MenuItem buImportDaten;
		private MenuItem buSpeichernStruktur;
		private MenuItem buSpeichernDaten;
		private MenuItem buImportSchema;
		private OpenFileDialog openFileDialog1;
		private GroupBox grpKonfiguratorAllg;
		private FenvitoLabel label5;
		private FenvitoLabel label3;
		private FenvitoLabel label6;
		private FenvitoTextBox tbDatum;
		private FenvitoTextBox tbName;
		private	FenvitoRichTextBox riBeschreibung;
		private XMLSchemaSuchPanel ucSuchPanel;
		/// <summary>
		/// Mapping schema that is stored or being built; null means none is selected or started,
		/// and several handlers test for that.
		/// </summary>
		private XSDNeu schema;
		/// <summary>
		/// External XSD loaded from a file; only its exportschema is read, into trvImportstruktur.
		/// </summary>
		private XSDNeu extschema;
		/// <summary>
		/// XML data loaded through Import/Daten; buSaveDaten_Click refuses to run while it is null.
		/// </summary>
		private XMLNeu dokument;
		private ObjektErsteller o;
		private TabPage tabAllg;
		private TabPage tabDaten;
		private FenvitoTreeView trvImportDaten;
		private ToolBarButton buImport;
		private ContextMenu cntMenuSpeichern;
		private GroupBox grpZuordnung;		
		private FenvitoLabel label4;
		private FenvitoLabel label2;
		private FenvitoComboBox cobArt;
		private FenvitoTreeView trvModul;
		private FenvitoLabel label8;
		private FenvitoTreeView trvImportstruktur;
		/// <summary>
		/// Set by Neu; while true, UpdateButtons takes its first branch.
		/// </summary>
		private bool isImportable;
		private Panel panel1;
		private FenvitoLabel label7;
		private FenvitoTabControl tcXMLImport;
		private ContextMenu datenCntMenue;
		private MenuItem miDeleteNode;
		/// <summary>
		/// Node under the last right click in trvModul or trvImportDaten, so the shared delete menu
		/// acts on whichever tree was clicked last.
		/// </summary>
		private ExportTreeNode ClickedNode;
		private FenvitoLabel label13;
		private Panel panel2;
		private FenvitoLabel label14;
		private FenvitoLabel label15;
		private FenvitoLabel label16;
		private FenvitoLabel label17;
		private FenvitoLabel label20;
		private FenvitoLabel label21;
		private FenvitoLabel label22;
		private FenvitoLabel label23;
		private Panel panel4;
		private FenvitoLabel label38;
		private FenvitoLabel label39;
		private FenvitoLabel label40;
		private FenvitoLabel label41;
		private FenvitoLabel label42;
		private FenvitoLabel label43;
		private FenvitoLabel label9;
		private FenvitoTextBox tbBearbeiter;
		private GroupBox grpDaten;
		private ImageList imageList;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// InitializeComponent has to run before the controls below are touched, and buImport must
		/// exist before UpdateButtons reads it at the end.
		/// </summary>
		public XMLImportDialog(User user) : base(LizenzTyp.Null, "00")
		{
			this.user = user;
			//
			// Erforderlich für die Windows Form-Designerunterstützung.
			//
			InitializeComponent();

			// This overrides the designer value of true, so false is the value in effect.
			ucSuchPanel.IsExport = false;
			InitFenvitoBaseClass(ucSuchPanel, tcXMLImport, false);

			// The Import button is built in code and placed at position 3 of the inherited
			// toolbar; the return value of AddImageToImageList becomes its image index.
			buImport = new ToolBarButton("Import");
			buImport.Style = ToolBarButtonStyle.DropDownButton;
			buImport.DropDownMenu = cntmenu1;
			buImport.ImageIndex = AddImageToImageList(imageList.Images[0]);
			toolBar.Buttons.Insert(3, buImport);

			// Menüpunkte für Speichern
			buSpeichern.DropDownMenu = cntMenuSpeichern;
			buSpeichern.Style = ToolBarButtonStyle.DropDownButton;

			// Ereignisse
			ucSuchPanel.MusterListView.SelectedIndexChanged += new EventHandler(lvMuster_SelectedIndexChanged);
			// Only trvImportstruktur starts drags, and only trvModul sets a Move effect on
			// entering, so nodes travel from the external tree to the internal one.
			trvModul.DragDrop += new DragEventHandler(treeView_DragDrop);
			trvImportstruktur.DragDrop += new DragEventHandler(treeView_DragDrop);
			trvImportstruktur.ItemDrag += new ItemDragEventHandler(treeView_ItemDrag);
			trvModul.DragEnter += new DragEventHandler(treeView_DragEnter);

			// miDeleteNode has index -1 in the designer because it joins a menu only here.
			datenCntMenue = new ContextMenu();
			datenCntMenue.MenuItems.Add(miDeleteNode);

			// The search starts after all handlers are wired, so a selection in the list already
			// reaches lvMuster_SelectedIndexChanged.
			ucSuchPanel.SucheBeginnen();
			UpdateButtons();
		}
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Datensatz

		protected override IDatensatz Datensatz { get { return null; } }

		#endregion
			

		#region Toolbars

		/// <summary>
		/// Picks one of three states, then overrides them when trvModul has nodes. For example,
		/// after Neu the first branch disables Speichern, but once a type is reflected into
		/// trvModul it is enabled again. A schema that is not new leaves the buttons as they are.
		/// </summary>
		protected override void UpdateButtons()
		{
			if(isImportable)
			{
				buImport.Enabled = true;
				buImportDaten.Enabled = false;
				buImportSchema.Enabled = true;
				buBearbeiten.Enabled = false;
				buSpeichern.Enabled = false;
				buLöschen.Enabled = false;
			}
			else if(schema != null)
			{
				if(schema.IsNew)
				{
					buNeu.Enabled = true;
					buBearbeiten.Enabled = false;
					buLöschen.Enabled = false;
					buImport.Enabled = true;
					buSpeichern.Enabled = false;
				}
			}
			else
			{	
				buNeu.Enabled = true;
				buBearbeiten.Enabled = false;
				buImport.Enabled = false;
				buLöschen.Enabled = false;
				buSpeichern.Enabled = false;

			}
			if(trvModul.Nodes.Count > 0 )
			{
				buSpeichern.Enabled = true;
				buSpeichernStruktur.Enabled = true;
				buImport.Enabled = true;
				buImportDaten.Enabled = true;
				buImportSchema.Enabled = true;
				buBearbeiten.Enabled = false;
			}
		}

		#endregion

		#region alte Methoden
		/// <summary>
		/// Returns true without storing anything; storing happens through the Struktur and Daten
		/// entries of the Speichern drop-down.
		/// </summary>
		protected override bool Speichern()
		{
			return true;
		}

		protected override void Bearbeiten()
		{
			// The stored mapping is carried onto the reflected structure, so each node stands
			// once in the tree and the stored assignments stay.
			ExportTreeNode[] gespeichert = new ExportTreeNode[trvModul.Nodes.Count];
			// The array keeps references to the stored nodes after Clear empties the collection.
			trvModul.Nodes.CopyTo(gespeichert, 0);
			trvModul.Nodes.Clear();
			// If the selected name matches no case, trvModul stays empty and every stored node is
			// put back at top level unchanged.
			FindStrukture((string)cobArt.SelectedItem);
			foreach(ExportTreeNode alt in gespeichert)
			{
				ZuordnungÜbernehmen(alt, trvModul.Nodes);
			}
			UpdateButtons();
			SetEditable(cobArt, false);
			SetEditable(trvModul, true);
		}
		
		/// <summary>
		/// Carries a stored node onto the structure node of the same tag, child by child; a stored
		/// node the structure does not hold, such as an assigned external element, is moved there.
		/// </summary>
		private void ZuordnungÜbernehmen(ExportTreeNode alt, TreeNodeCollection ziel)
		{
			// Only direct children of ziel are searched, and matching compares Tag values, not
			// texts. Example: a stored Artikel→Preis→external leaf finds the structure nodes
			// Artikel and Preis, and the external leaf, which has no counterpart, is moved under
			// the new Preis.
			ExportTreeNode neu = null;
			foreach(ExportTreeNode n in ziel)
			{
				if(n.Tag != null && n.Tag.Equals(alt.Tag))
				{
					neu = n;
					break;
				}
			}
			if(neu == null)
			{
				// The node is detached first because a WinForms TreeNode can sit in only one
				// collection at a time.
				alt.Remove();
				ziel.Add(alt);
				return;
			}
			// The children are copied first, because the recursive calls can move them out of
			// alt.Nodes while it is being walked.
			ExportTreeNode[] kinder = new ExportTreeNode[alt.Nodes.Count];
			alt.Nodes.CopyTo(kinder, 0);
			foreach(ExportTreeNode kind in kinder)
			{
				ZuordnungÜbernehmen(kind, neu.Nodes);
			}
		}
		
		/// <summary>
		/// löscht die alte Mustersturktur
		/// </summary>
		protected override void Löschen()
		{
			// With no schema loaded there is nothing to delete. After deletion the list is cleared
			// and searched again, so the removed entry disappears, and the mask is emptied and
			// locked.
			if(schema == null)
				return;
			if(MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie die angelegte Importstruktur löschen wollen?"),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo) == DialogResult.Yes)		
			{
				schema.Delete();
				ucSuchPanel.MusterListView.Items.Clear();
				ucSuchPanel.SucheBeginnen();
				LeereMaskeLaden(this);
				editiermodus = false;
				UpdateButtons();
				SetEditable(this, false);
			}
		}

		protected override void Neu()
		{
			// Dropping schema makes the next structure save create a new XSDNeu. The full DateTime
			// string written to tbDatum is later parsed back by Convert.ToDateTime in
			// SetSchemaInfos.
			LeereMaskeLaden(this);
			trvModul.Nodes.Clear();
			isImportable = true;
			schema = null;
			UpdateButtons();
			tcXMLImport.SelectedTab = tabAllg;
			tbDatum.Text = DateTime.Now.ToString();
			tbBearbeiter.Text = user.Username;
		}


		protected override void Verwerfen() { }

		#endregion
		#region ListViewEvents

		/// <summary>
		/// bei klick auf einen eintrag in LV Schema wird das entsprechende objekt cXSDSchema fnd. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvMuster_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( ucSuchPanel.MusterListView.SelectedItems.Count > 0 )
			{
				LeereMaskeLaden(this);
				// LoadSchema replaces the schema field, and ReadSchema reads exportschema from
				// that new object, so this order is required.
				LoadSchema(ucSuchPanel.MusterListView.SelectedItems[0].Tag);
				
				// intern true draws the stored mapping in trvModul, with its internal nodes
				// coloured PapayaWhip.
				ReadSchema(schema.exportschema, trvModul,true);
				editiermodus = true;
				SetEditable(this, false);
				buBearbeiten.Enabled = true;
				buLöschen.Enabled = true;
				buImport.Enabled = false;
				buSpeichern.Enabled = false;
				tcXMLImport.SelectedTab = tabAllg;
				
			}
			else
			{
				// Clearing the selection also drops the loaded schema, so handlers that test for
				// null treat the form as empty.
				schema = null;
				LeereMaskeLaden(this);
				buLöschen.Enabled = false;
				buImport.Enabled = false;
				buSpeichern.Enabled = false;
			}
		}
		private void LoadSchema(object classObject)
		{
			// The list item's Tag is converted to an Int16 key. FindString matches by prefix and
			// gives -1 when nothing matches, which clears the selection.
			schema = new XSDNeu(user,Convert.ToInt16(classObject), false);
			int index = cobArt.FindString(schema.Art);
			cobArt.SelectedIndex = index;
			tbName.Text = schema.Name;
			// The stored date is shown as dd.MM.yyyy; SetSchemaInfos reads this text back with
			// Convert.ToDateTime.
			tbDatum.Text = schema.Datum.ToString("dd.MM.yyyy");
			tbBearbeiter.Text = schema.Ersteller;
		}
		#endregion
		#region Schema Verarbeitung
		/// <summary>
		/// lesen des XML-Schemas 
		/// </summary>
		/// <param name="inhalt"></param>
		private void ReadSchema(XmlSchema inhalt, TreeView ziel, bool intern)
		{
			// Only top-level elements with an inline complex type are expanded; their sequence
			// children all land at the root level of ziel. Documentation text from all annotations
			// is appended to riBeschreibung.
			ziel.Nodes.Clear();
			riBeschreibung.Text = Sprachtools.Translate("");
			foreach (XmlSchemaObject obj in inhalt.Items)
			{
				if(obj is XmlSchemaElement)
				{
					XmlSchemaElement elem = new XmlSchemaElement();
					elem = (XmlSchemaElement) obj;
					// Without a loaded mapping, the name is taken from the element; with several
					// top-level elements, the last one's name remains.
					if(schema == null)
					{
						tbName.Text= elem.Name;
						tbDatum.Text = System.DateTime.Now.ToString();
					}
					if(elem.SchemaType is XmlSchemaComplexType)
					{
						XmlSchemaComplexType cType = new XmlSchemaComplexType();
						cType = (XmlSchemaComplexType)elem.SchemaType;
						BuildXmlSchemaElements(cType, null, ziel,intern);
					}
				}
				else if(obj is XmlSchemaAnnotation)
				{
					foreach(XmlSchemaObject o in ((XmlSchemaAnnotation)obj).Items)
					{
						if( o is XmlSchemaDocumentation)
						{
							XmlSchemaDocumentation d = (XmlSchemaDocumentation)o;
							foreach(XmlNode node in d.Markup)
							{
								riBeschreibung.Text = riBeschreibung.Text + node.InnerText;
							}
						}
					}
				}
			}
		}
		
		private void FillCobArten()
		{
			cobArt.Items.Add("Artikel");
			cobArt.Items.Add("Lieferantenkatalog");
			cobArt.Items.Add("Bestellung");
			cobArt.SelectedIndex = 0;
		}
		/// <summary>
		/// Copies the mask into schema. An unparseable tbDatum makes Convert.ToDateTime throw, and
		/// buSaveSchema_Click reports this through its catch.
		/// </summary>
		private void SetSchemaInfos()
		{
			schema.Name = tbName.Text;
			schema.Bereich = "";
			schema.Art = (string)cobArt.SelectedItem;
			schema.Datum = Convert.ToDateTime(tbDatum.Text);
		}

		#endregion
		#region Tree Verarbeitung

		/// <summary>
		/// baut aus dem XML-Schema Tree (zur Parametrisierung der xml-datei)
		/// </summary>
		/// <param name="t"></param>
		/// <param name="parent"></param>
		private void BuildXmlSchemaElements(XmlSchemaComplexType t,ExportTreeNode parent, TreeView ziel,bool intern)
		{
			// Only sequence particles are read, and every item is cast to XmlSchemaElement, so
			// other particle kinds and sequence items other than elements add nothing or throw.
			if( t.Particle is XmlSchemaSequence )
			{
				XmlSchemaSequence sequence = new XmlSchemaSequence();
				sequence = (XmlSchemaSequence) t.Particle;
				foreach(XmlSchemaObject o in sequence.Items)
				{
					XmlSchemaElement element = (XmlSchemaElement) o;
					ExportTreeNode root = new ExportTreeNode();
					// A child with an inline complex type becomes a Complex node and recurses with
					// ziel null, because it hangs under root rather than under the tree.
					if(element.SchemaType is XmlSchemaComplexType)
					{
						root.type = Datentypart.Complex;
						root.BackColor = Color.LemonChiffon;
						XmlSchemaComplexType cType = new XmlSchemaComplexType();
						cType = (XmlSchemaComplexType)element.SchemaType;
						BuildXmlSchemaElements((XmlSchemaComplexType)element.SchemaType,root,null,intern);
					}
					else
					{
						// A leaf is Extern, and its parent turns Simple. Example:
						// Artikel→Preis→price gives price Extern and Preis Simple, which is the
						// shape SetSchema writes for a mapped internal leaf.
						root.type = Datentypart.Extern;
						if(intern)
							root.BackColor = Color.LightSalmon;
						else
							root.BackColor =Color.LightSalmon;
						if(parent != null)
						{
							parent.type = Datentypart.Simple;
							if(intern)
								parent.BackColor = Color.PapayaWhip;
						}
					}
					// The data type comes from the XML type name and only adds a " (Name)" suffix
					// when mapped. Tag keeps the bare element name, which matching and SetSchema
					// use.
					root.dataType	  = MappingNetToXMLDatatype.getNetTypefromXML(element.SchemaTypeName.Name);
					root.Text		  = element.Name;
					if(root.dataType != null)
						root.Text	= root.Text + Sprachtools.Translate(" (" + root.dataType.Name + ")");
					root.Tag		  = element.Name;				
					// A recursive call adds root to its parent before that parent itself is
					// attached.
					if(parent != null)
						parent.Nodes.Add(root);
					else
						ziel.Nodes.Add(root);
				}
			}
		}

		/// <summary>
		/// zeige importierte Datendokument im TreeView an
		/// </summary>
		/// <param name="dokument"></param>
		private void ShowDocument(XmlDocument dokument)
		{
			trvImportDaten.Nodes.Clear();
			// BeginUpdate and EndUpdate suspend and resume drawing of the tree while the whole
			// document is added.
			trvImportDaten.BeginUpdate();
			DisplayTree(dokument.DocumentElement,null);
			trvImportDaten.EndUpdate();
		}

		private void DisplayTree(XmlNode node,ExportTreeNode parent)
		{
			// An element with children becomes a LemonChiffon node named after it. A text node
			// shows its value, and a childless element gets an "<empty>" child. Example:
			// <Preis>12</Preis> yields Preis with the child "12".
			if(node.HasChildNodes)
			{
				ExportTreeNode child = new ExportTreeNode();
				child.Text		= node.Name;
				child.Tag		= node.Name;
				child.BackColor = Color.LemonChiffon;
				foreach(XmlNode n in node.ChildNodes)
				{
					DisplayTree(n,child);
				}
				// The node is attached only after its children are built; only the document
				// element reaches the tree root.
				if(parent != null)
				{
					parent.Nodes.Add(child);
				}
				else
				{
					trvImportDaten.Nodes.Add(child);
				}
			}
			else
			{

				ExportTreeNode child = new ExportTreeNode();
				if(node.Name.Equals("#text"))
				{
					child.Text		= node.Value;
					child.BackColor = Color.LightCoral;
				}
				else{
					child.Text		= node.Name;
					ExportTreeNode grand = new ExportTreeNode();
					grand.Text		= Sprachtools.Translate("<empty>");
					grand.BackColor = Color.LightCoral;
					child.Nodes.Add(grand);
				}
				
				parent.Nodes.Add(child);
				
			}
		}
		#endregion
		#region Import/Save Events

		private void buImportSchema_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.Filter="*.xsd|*.xsd";
			openFileDialog1.Title="Laden einer XSD-Datei als Struktur in die Anwendung";
			if (openFileDialog1.ShowDialog()== DialogResult.OK)
			{
				string filename = openFileDialog1.FileName;
				// The external structure goes to extschema, so the mapping in schema is left as it
				// is.
				extschema  = new XSDNeu(user,filename,false);
				ReadSchema(extschema.exportschema, trvImportstruktur,false);
				Editiermodus(true);
				// cobArt is unlocked only if no type is chosen yet; its change handler then
				// reflects the chosen type once.
				if (cobArt.SelectedIndex ==-1)
				{
					cobArt.Protected = false;
				}
				else
				{
					cobArt.Protected = true;
				}
				tbDatum.Protected = true;
				tbBearbeiter.Protected = true;
				buImportDaten.Enabled = true;
				tbName.Focus();
			}


		}

		private void buImportDaten_Click(object sender, System.EventArgs e)
		{
			// Data import needs a loaded or started mapping schema.
			if(schema == null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Fehlende Struktur! Bitte vor dem Import der Daten das zugehörige Schema laden"), Sprachtools.Translate("Fehler"));
				return;
			}
			openFileDialog1.Filter="*.xml|*.xml";
			openFileDialog1.Title="Laden eines XML-Dokumentes in die Anwendung";
			if (openFileDialog1.ShowDialog()== DialogResult.OK)
			{
				string filename = openFileDialog1.FileName;
				try
				{
					dokument  = new XMLNeu(filename);
					ShowDocument(dokument.XmlDokument);
					// Unprotecting the tree enables the right-click delete menu on the data nodes.
					trvImportDaten.Protected = false;
					buSpeichern.Enabled = true;
					trvImportDaten.ExpandAll();
					tcXMLImport.SelectedTab = tabDaten;
				}
				catch(Exception ex)
				{
					// Any failure while loading or showing the file is reported, and the earlier
					// tree state is kept as far as ShowDocument had not yet cleared it.
					FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Laden des Dokumentes"));
				}
			}


		}
		

		private bool SetSchema(bool intern)
		{
			// Without a schema nothing can be written, and the caller stops.
			if ( schema == null ) return false;
			// The schema is emptied and rebuilt in full from trvModul, with a root element named
			// after tbName holding one sequence.
			schema.ClearSchema();
			SetSchemaInfos();
			try
			{
				schema.SetSchemaName(tbName.Text);
				schema.SetSchemaDoku(riBeschreibung.Text);
				XmlSchemaSequence grandSequence;
				//neues Element einfuegen
				XmlSchemaElement elem = schema.InsertRootNode(tbName.Text);
				// complex type einfuegen
				XmlSchemaComplexType cType = schema.AddComplexTypeToElem(elem);
				// sequence einfuegen
				grandSequence = schema.AddSequenceToCType(cType);
				// Complex nodes recurse through SetDataTable. Every other node becomes an element
				// whose sequence holds exactly its first child, the mapped external element. A
				// non-complex node without children makes Nodes[0] throw, which ends up in the
				// catch below.
				foreach(ExportTreeNode node in trvModul.Nodes)
				{
					if(node.type == Datentypart.Complex)
					{				
						XmlSchemaElement grand = schema.InsertSchemaElement((string)node.Tag,null,null,grandSequence,node.type,intern,node.multiline);
						XmlSchemaComplexType grandType = schema.AddComplexTypeToElem(grand);
						XmlSchemaSequence sequence = schema.AddSequenceToCType(grandType);
						SetDataTable(node, sequence,intern);
					}
					else
					{
						XmlSchemaElement grand     = schema.InsertSchemaElement((string)node.Tag,null, node.dataType,grandSequence,node.type,intern,node.multiline);
						XmlSchemaComplexType gType = schema.AddComplexTypeToElem(grand);
						XmlSchemaSequence gSeq     = schema.AddSequenceToCType(gType);
						schema.AddElementToSeq((string)node.Nodes[0].Tag,"", ((ExportTreeNode)node.Nodes[0]).dataType, gSeq,intern,((ExportTreeNode)node.Nodes[0]).multiline);
					}
					schema.Bereich  = "";
					schema.Art		= cobArt.Text;
				}
			}
			catch(Exception ex)
			{
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Warnung"));
				// A schema that could not be rebuilt in full is not saved.
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Applies the same rules as the loop in SetSchema, one level down, appending to seq in
		/// tree order.
		/// </summary>
		private void SetDataTable(ExportTreeNode  node, XmlSchemaSequence seq,bool intern)
		{
			foreach(ExportTreeNode child in node.Nodes)
			{
				if(child.type == Datentypart.Complex)
				{
					XmlSchemaElement grand = schema.InsertSchemaElement((string)child.Tag,null,null,seq,child.type,intern,child.multiline);
					XmlSchemaComplexType grandType = schema.AddComplexTypeToElem(grand);
					XmlSchemaSequence sequence = schema.AddSequenceToCType(grandType);
					SetDataTable(child, sequence,intern);
				}
				else
				{
					XmlSchemaElement grand     = schema.InsertSchemaElement((string)child.Tag,null, child.dataType, seq,child.type, intern,child.multiline);
					XmlSchemaComplexType gType = schema.AddComplexTypeToElem(grand);
					XmlSchemaSequence gSeq     = schema.AddSequenceToCType(gType);
					schema.AddElementToSeq((string)child.Nodes[0].Tag,"", ((ExportTreeNode)child.Nodes[0]).dataType, gSeq, intern, ((ExportTreeNode)child.Nodes[0]).multiline);
				}
			}
		}

		private void buSaveSchema_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(schema == null)
				{
					// A new mapping gets a fresh XSDNeu on its first save.
					schema = new XSDNeu(user, false);
				}
				// Pruning runs before the count check, so a tree without any mapped leaf ends up
				// empty and triggers the message.
				DeleteNodes(null);
				if(trvModul.Nodes.Count == 0)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Es wurde noch keine Zuordnungsstruktur angelegt"),Sprachtools.Translate("Fehler: Keine Zuordnung vorgenommen."));
					return;
				}
				SetSchemaInfos();
				// SetSchema calls SetSchemaInfos again after ClearSchema; a failed rebuild stops
				// here before Save.
				if(!SetSchema(false))
					return;
				schema.Save();
				// The list is refreshed so the saved structure appears in the search panel.
				ucSuchPanel.MusterListView.Items.Clear();
				ucSuchPanel.SucheBeginnen();
				editiermodus = false;
			}
			catch(Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}


		}

		private void buSaveDaten_Click(object sender, System.EventArgs e)
		{
			if(dokument == null )
			{
				MessageBox.Show(Sprachtools.Translate("Bitte Laden Sie vor der Speicherung das gewünschte Dokument über den Menüpunkt \"Import/Daten\""), Sprachtools.Translate("Fehler: Kein XML-Dokument geladen"));
				return;
			}
			// Warnungsfenster anzeigen!
			ImportWarnungsDialog wd = new ImportWarnungsDialog();
			// Only OK from the warning dialog lets the data be written.
			wd.ShowDialog();
			DialogResult ergebnis = wd.DialogResult;
			wd.Dispose();
			
			if(ergebnis != DialogResult.OK)
				return;
			// Unmapped branches are pruned first, so ObjectErsteller sees only mapped paths.
			DeleteNodes(null);
			// Each child of the document's root node is one record. For example, a root with three
			// Artikel children creates three ObjektErsteller. The tree is sorted, so records run
			// in text order.
			foreach(ExportTreeNode xtn in trvImportDaten.Nodes[0].Nodes)
			{
				o = new ObjektErsteller((string)cobArt.SelectedItem,trvModul.Nodes,xtn, user);
			}
		}

		#endregion
		#region Reflection Methoden
		private void FindStrukture(string art)
		{
			// Each known name reflects one business type into the top level of trvModul, adding to
			// what it already holds. Any other name adds nothing.
			switch(art)
			{
				case "Artikel":
					Metadaten objInfoA = new Metadaten(typeof(ArtikelModul.BasisArtikel),null);
					ReadFieldInfos(objInfoA,null,'A');
					break;		
				case "Lieferantenkatalog":
					Metadaten objInfoL = new Metadaten(typeof(LieferantenkatalogModul.Lieferantenkatalog),null);
					ReadFieldInfos(objInfoL,null,'L');
					break;
				case "Bestellung":
					Metadaten objInfoB = new Metadaten(typeof(EinkaufsModul.EinkaufsBeleg),null);
					ReadFieldInfos(objInfoB,null,'B');
					break;
				case "Auftrag":
					Metadaten objInfoC = new Metadaten(typeof(VerkaufsModul.VerkaufsBeleg),null);
					ReadFieldInfos(objInfoC,null,'B');
					break;
				default:	
					break;
			}		
		}


		/// <summary>
		/// lesen der Eigenschaften einer Klasse
		/// </summary>
		/// <param name="t"></param>
		/// <param name="id"> - die id dient zur Beschriftung der Textboxen der Gruppierungen A = ARTIKEL, B = AUFTRAG, L = LIEFERAMTENKATALOG</param>
		private void ReadFieldInfos(Metadaten infos, ExportTreeNode parent,char id)
		{
			// Properties are read before fields. Members marked FenvitoNonSerialisable, named
			// ImageData, typed SortedList or of an enum type are skipped.
			foreach (PropertyInfo o in infos.properties)
			{
				if( !CheckSerializable(o) && !o.Name.Equals("ImageData") && o.PropertyType != typeof(SortedList) && !MappingNetToXMLDatatype.TypeIsENum(o.PropertyType) ) // es dürfen keine abgeleiteten Klassen von FenvitoBaseCollection verwendet werden!!!
				{
					// For a type deriving directly from FenvitoBaseCollection, no node is made for
					// the member; its type is reflected into the same parent, which flattens the
					// collection.
					if(infos.TypeInfo.BaseType == typeof(FenvitoBaseCollection))
					{
						PropertyInfo p = infos.properties[0];		
						Metadaten objInfo = new Metadaten(o.PropertyType,infos.felder);
						ReadFieldInfos(objInfo,parent,id);
					}
					else
					{
						ExportTreeNode item = new ExportTreeNode();
						Datentypart myType;		
						if(MappingNetToXMLDatatype.TypeIsPrimitive(o.PropertyType))
						{
							// Read-only properties are left out, because a mapped value could not
							// be written back to them.
							if(CheckZugriffsMethoden(o))
							{
								continue;
							}else
							{
								myType		  = Datentypart.Simple;
								item.dataType = MappingNetToXMLDatatype.GetTypeFromFenvito(o.PropertyType);
								item.Tag	  = o.Name;
								item.BackColor = Color.PapayaWhip;
								if(o.PropertyType == typeof(FenvitoDate))
									item.Text	  = Sprachtools.Translate("{0} (Datum)", o.Name);
								else
									item.Text = Sprachtools.Translate("{0} (" + o.PropertyType.Name + ")", o.Name);
							}
						}
						else if(o.PropertyType.IsArray)
						{
							item.Text		= o.Name;
							item.Tag		= o.Name;
							myType		  = Datentypart.Complex;
							item.BackColor = Color.LemonChiffon;
							Type elementType		= o.PropertyType.GetElementType();
							ExportTreeNode element = new ExportTreeNode();
							element.Tag				= o.Name + "Element";
							element.Text			= Sprachtools.Translate("{0}Element (" + elementType.Name + ")", o.Name);
							if(MappingNetToXMLDatatype.TypeIsPrimitive(elementType))
							{
								element.type				= Datentypart.Simple;
								element.dataType			= elementType;
								element.BackColor			= Color.PapayaWhip;
								item.Nodes.Add(element);
							}else
							{
								element.type				= Datentypart.Complex;
								element.BackColor			= Color.LemonChiffon;
								item.Nodes.Add(element);
								Metadaten objInfo = new Metadaten(elementType, infos.felder);
								ReadFieldInfos(objInfo, element,id);
								objInfo.felder.RemoveAt(objInfo.felder.Count -1);
							}

						}else
						{
							// CheckInfo skips a member whose type's full name is already listed in
							// felder.
							if(CheckInfo(o,infos.felder))
								continue;
							else
							{
								Metadaten objInfo = new Metadaten(o.PropertyType, infos.felder);
								myType = Datentypart.Complex;
								item.dataType  = o.PropertyType;
								item.Text	   = o.Name;
								item.Tag	   = o.Name;
								item.BackColor = Color.LemonChiffon;
								ReadFieldInfos(objInfo,item,id);
								objInfo.felder.RemoveAt(objInfo.felder.Count -1);
							}
						}
						item.type		= myType;
						// Top-level members go straight into trvModul; nested ones go under their
						// parent node.
						if(parent== null)
						{
							trvModul.Nodes.Add(item);
						}
						else
						{
							if(o.Name.Equals("ID") && parent.Text.Equals("Geschäftspartner"))
							{
								Console.WriteLine("Stop");
							}
							parent.Nodes.Add(item);
						}						
					}
				}
			}
			// Fields follow the same rules as properties. There is no read-only check, and array
			// element labels carry no type suffix.
			foreach (FieldInfo o in infos.fields)
			{
				if( !CheckSerializable(o) && !o.Name.Equals("ImageData") && !MappingNetToXMLDatatype.TypeIsENum(o.FieldType)  && o.FieldType != typeof(SortedList)) // es dürfen keine abgeleiteten Klassen von FenvitoBaseCollection verwendet werden!!!
				{
					if(infos.TypeInfo.BaseType == typeof(FenvitoBaseCollection))
					{
						FieldInfo p = infos.fields[0];		
						Metadaten objInfo = new Metadaten(o.FieldType,infos.felder);
						ReadFieldInfos(objInfo,parent,id);
					}
					else
					{
						ExportTreeNode item = new ExportTreeNode();
						Datentypart myType;				
						item.Tag	= o.Name;
						if(MappingNetToXMLDatatype.TypeIsPrimitive(o.FieldType))
						{
							myType		  = Datentypart.Simple;
							item.dataType = MappingNetToXMLDatatype.GetTypeFromFenvito(o.FieldType);
							item.Tag	  = o.Name;						
							item.BackColor = Color.PapayaWhip;
							if(o.FieldType == typeof(FenvitoDate))
								item.Text	  = Sprachtools.Translate("{0} (Datum)",o.Name);
							else
								item.Text	  = Sprachtools.Translate("{0} (" + o.FieldType.Name + ")", o.Name);


						}else if(o.FieldType.IsArray)
						{
							item.Text		= o.Name;
							item.BackColor = Color.LemonChiffon;
							myType		  = Datentypart.Complex;
							Type elementType		= o.FieldType.GetElementType();
							ExportTreeNode element = new ExportTreeNode();
							element.Text			= Sprachtools.Translate("{0}Element", o.Name);
							element.Tag				= o.Name + "Element";
							if(MappingNetToXMLDatatype.TypeIsPrimitive(elementType))
							{
								element.type				= Datentypart.Simple;
								element.dataType			= elementType;
								element.BackColor			= Color.PapayaWhip;
								item.Nodes.Add(element);
							}else
							{
								element.type				= Datentypart.Complex;
								element.BackColor			= Color.LemonChiffon;
								item.Nodes.Add(element);
								Metadaten objInfo = new Metadaten(elementType, infos.felder);
								ReadFieldInfos(objInfo, element, id);
								objInfo.felder.RemoveAt(objInfo.felder.Count -1);
							}
						}else
						{
							if(CheckInfo(o,infos.felder))
								continue;
							else
							{
								Metadaten objInfo	= new Metadaten(o.FieldType, infos.felder);
								myType				= Datentypart.Complex;
								item.dataType		= o.FieldType;
								item.Tag			= o.Name;
								item.Text			= o.Name;
								item.BackColor		= Color.LemonChiffon;
								ReadFieldInfos(objInfo,item,id);
								objInfo.felder.RemoveAt(objInfo.felder.Count -1);
							}
						}
						item.type		= myType;
						if(parent== null)
						{
							trvModul.Nodes.Add(item);
						}
						else
						{
							parent.Nodes.Add(item);
						}						

					}

				}
			}

			
		}
		private bool CheckSerializable(MemberInfo o)
		{
			// True means the member carries the attribute, directly or inherited, and is excluded.
			return o.IsDefined(typeof(FenvitoNonSerialisableAttribute),true);
		}
		/// <summary>
		/// Methoden, die das Serialisieren erlauben enthalten 2 Arugumente und sind somit nicht verwertbar bzw. sollen nicht in die Strukturzuordnung aufgenommen werden
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		private bool CheckZugriffsMethoden(PropertyInfo o)
		{
			// True for a property without a setter; the caller then skips it.
			if(o.CanWrite)
				return false;
			else
				return true;
		}
		/// <summary>
		/// Zirkuläre Referenzen überprüfen
		/// </summary>
		/// <param name="o"></param>
		/// <param name="felder"></param>
		/// <returns></returns>
		private bool CheckInfo(MemberInfo o, ArrayList felder)
		{
			// True when the member's type full name equals any entry of felder. Members that are
			// neither properties nor fields give false.
			bool val = false;
			if(o is PropertyInfo)
				foreach(string s in felder)
				{
					if(s.Equals(((PropertyInfo)o).PropertyType.FullName))
					{
						val=true;
					}
				}
			else if(o is FieldInfo)
				foreach(string s in felder)
				{
					if(s.Equals(((FieldInfo)o).FieldType.FullName))
					{
						val=true;
					}
				}
			return val;
		}
		#region Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(XMLImportDialog));
			this.cntmenu1 = new System.Windows.Forms.ContextMenu();
			this.buImportSchema = new System.Windows.Forms.MenuItem();
			this.buImportDaten = new System.Windows.Forms.MenuItem();
			this.buSpeichernStruktur = new System.Windows.Forms.MenuItem();
			this.buSpeichernDaten = new System.Windows.Forms.MenuItem();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.ucSuchPanel = new XMLExport.Dialoge.XMLSchemaSuchPanel();
			this.tcXMLImport = new WindowsControlLibrary.FenvitoTabControl();
			this.tabAllg = new System.Windows.Forms.TabPage();
			this.grpZuordnung = new System.Windows.Forms.GroupBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this.label38 = new WindowsControlLibrary.FenvitoLabel();
			this.label39 = new WindowsControlLibrary.FenvitoLabel();
			this.label40 = new WindowsControlLibrary.FenvitoLabel();
			this.label41 = new WindowsControlLibrary.FenvitoLabel();
			this.label42 = new WindowsControlLibrary.FenvitoLabel();
			this.label43 = new WindowsControlLibrary.FenvitoLabel();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label22 = new WindowsControlLibrary.FenvitoLabel();
			this.label23 = new WindowsControlLibrary.FenvitoLabel();
			this.label20 = new WindowsControlLibrary.FenvitoLabel();
			this.label21 = new WindowsControlLibrary.FenvitoLabel();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.cobArt = new WindowsControlLibrary.FenvitoComboBox();
			this.trvModul = new WindowsControlLibrary.FenvitoTreeView();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.trvImportstruktur = new WindowsControlLibrary.FenvitoTreeView();
			this.grpKonfiguratorAllg = new System.Windows.Forms.GroupBox();
			this.tbBearbeiter = new WindowsControlLibrary.FenvitoTextBox();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.tbDatum = new WindowsControlLibrary.FenvitoTextBox();
			this.tbName = new WindowsControlLibrary.FenvitoTextBox();
			this.riBeschreibung = new WindowsControlLibrary.FenvitoRichTextBox();
			this.tabDaten = new System.Windows.Forms.TabPage();
			this.grpDaten = new System.Windows.Forms.GroupBox();
			this.trvImportDaten = new WindowsControlLibrary.FenvitoTreeView();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label17 = new WindowsControlLibrary.FenvitoLabel();
			this.label16 = new WindowsControlLibrary.FenvitoLabel();
			this.label14 = new WindowsControlLibrary.FenvitoLabel();
			this.label15 = new WindowsControlLibrary.FenvitoLabel();
			this.label13 = new WindowsControlLibrary.FenvitoLabel();
			this.cntMenuSpeichern = new System.Windows.Forms.ContextMenu();
			this.miDeleteNode = new System.Windows.Forms.MenuItem();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.tcXMLImport.SuspendLayout();
			this.tabAllg.SuspendLayout();
			this.grpZuordnung.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel1.SuspendLayout();
			this.grpKonfiguratorAllg.SuspendLayout();
			this.tabDaten.SuspendLayout();
			this.grpDaten.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// buVerwerfen
			// 
			this.buVerwerfen.Visible = false;
			// 
			// toolBar
			// 
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(1024, 42);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(312, 640);
			this.buAbbrechen.Name = "buAbbrechen";
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(232, 640);
			this.buOK.Name = "buOK";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(392, 640);
			this.buErweitern.Name = "buErweitern";
			// 
			// cntmenu1
			// 
			this.cntmenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.buImportSchema,
																					 this.buImportDaten});
			// 
			// buImportSchema
			// 
			this.buImportSchema.Index = 0;
			this.buImportSchema.Text = "Struktur";
			this.buImportSchema.Click += new System.EventHandler(this.buImportSchema_Click);
			// 
			// buImportDaten
			// 
			this.buImportDaten.Index = 1;
			this.buImportDaten.Text = "Daten";
			this.buImportDaten.Click += new System.EventHandler(this.buImportDaten_Click);
			// 
			// buSpeichernStruktur
			// 
			this.buSpeichernStruktur.Index = 0;
			this.buSpeichernStruktur.Text = "Struktur";
			this.buSpeichernStruktur.Click += new System.EventHandler(this.buSaveSchema_Click);
			// 
			// buSpeichernDaten
			// 
			this.buSpeichernDaten.Index = 1;
			this.buSpeichernDaten.Text = "Daten";
			this.buSpeichernDaten.Click += new System.EventHandler(this.buSaveDaten_Click);
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.ucSuchPanel.Extended = true;
			this.ucSuchPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucSuchPanel.IsExport = true;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 56);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.Size = new System.Drawing.Size(432, 584);
			this.ucSuchPanel.TabIndex = 47;
			this.ucSuchPanel.Load += new System.EventHandler(this.ucSuchPanel_Load);
			// 
			// tcXMLImport
			// 
			this.tcXMLImport.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tcXMLImport.Controls.Add(this.tabAllg);
			this.tcXMLImport.Controls.Add(this.tabDaten);
			this.tcXMLImport.Location = new System.Drawing.Point(440, 64);
			this.tcXMLImport.Name = "tcXMLImport";
			this.tcXMLImport.SelectedIndex = 0;
			this.tcXMLImport.Size = new System.Drawing.Size(584, 600);
			this.tcXMLImport.TabIndex = 48;
			// 
			// tabAllg
			// 
			this.tabAllg.Controls.Add(this.grpZuordnung);
			this.tabAllg.Controls.Add(this.grpKonfiguratorAllg);
			this.tabAllg.Location = new System.Drawing.Point(4, 24);
			this.tabAllg.Name = "tabAllg";
			this.tabAllg.Size = new System.Drawing.Size(576, 572);
			this.tabAllg.TabIndex = 0;
			this.tabAllg.Text = "Import-Struktur";
			// 
			// grpZuordnung
			// 
			this.grpZuordnung.Controls.Add(this.panel4);
			this.grpZuordnung.Controls.Add(this.label7);
			this.grpZuordnung.Controls.Add(this.panel1);
			this.grpZuordnung.Controls.Add(this.label4);
			this.grpZuordnung.Controls.Add(this.label2);
			this.grpZuordnung.Controls.Add(this.cobArt);
			this.grpZuordnung.Controls.Add(this.trvModul);
			this.grpZuordnung.Controls.Add(this.label8);
			this.grpZuordnung.Controls.Add(this.trvImportstruktur);
			this.grpZuordnung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpZuordnung.Location = new System.Drawing.Point(0, 232);
			this.grpZuordnung.Name = "grpZuordnung";
			this.grpZuordnung.Size = new System.Drawing.Size(576, 340);
			this.grpZuordnung.TabIndex = 52;
			this.grpZuordnung.TabStop = false;
			this.grpZuordnung.Text = "Strukturzuordnung";
			// 
			// panel4
			// 
			this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel4.Controls.Add(this.label38);
			this.panel4.Controls.Add(this.label39);
			this.panel4.Controls.Add(this.label40);
			this.panel4.Controls.Add(this.label41);
			this.panel4.Controls.Add(this.label42);
			this.panel4.Controls.Add(this.label43);
			this.panel4.Location = new System.Drawing.Point(240, 232);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(320, 80);
			this.panel4.TabIndex = 43;
			// 
			// label38
			// 
			this.label38.Location = new System.Drawing.Point(40, 8);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(100, 16);
			this.label38.TabIndex = 5;
			this.label38.Text = "Strukturknoten";
			// 
			// label39
			// 
			this.label39.BackColor = System.Drawing.Color.PapayaWhip;
			this.label39.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label39.Location = new System.Drawing.Point(8, 32);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(24, 16);
			this.label39.TabIndex = 4;
			// 
			// label40
			// 
			this.label40.Location = new System.Drawing.Point(40, 56);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(184, 16);
			this.label40.TabIndex = 3;
			this.label40.Text = "Zugeordnetes externes Element";
			// 
			// label41
			// 
			this.label41.BackColor = System.Drawing.Color.LightSalmon;
			this.label41.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label41.Location = new System.Drawing.Point(8, 56);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(24, 16);
			this.label41.TabIndex = 2;
			// 
			// label42
			// 
			this.label42.Location = new System.Drawing.Point(40, 32);
			this.label42.Name = "label42";
			this.label42.Size = new System.Drawing.Size(100, 16);
			this.label42.TabIndex = 1;
			this.label42.Text = "Internes Element";
			// 
			// label43
			// 
			this.label43.BackColor = System.Drawing.Color.LemonChiffon;
			this.label43.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label43.Location = new System.Drawing.Point(8, 8);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(24, 16);
			this.label43.TabIndex = 0;
			// 
			// label7
			// 
			this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.label7.Location = new System.Drawing.Point(16, 216);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(56, 16);
			this.label7.TabIndex = 42;
			this.label7.Text = "Legende";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.label22);
			this.panel1.Controls.Add(this.label23);
			this.panel1.Controls.Add(this.label20);
			this.panel1.Controls.Add(this.label21);
			this.panel1.Location = new System.Drawing.Point(16, 232);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(216, 80);
			this.panel1.TabIndex = 41;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(40, 56);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(128, 16);
			this.label22.TabIndex = 9;
			this.label22.Text = "Externes Element";
			// 
			// label23
			// 
			this.label23.BackColor = System.Drawing.Color.LightSalmon;
			this.label23.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label23.Location = new System.Drawing.Point(8, 56);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(24, 16);
			this.label23.TabIndex = 8;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(40, 8);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(136, 16);
			this.label20.TabIndex = 7;
			this.label20.Text = "Externer Strukturknoten";
			// 
			// label21
			// 
			this.label21.BackColor = System.Drawing.Color.LemonChiffon;
			this.label21.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label21.Location = new System.Drawing.Point(8, 8);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(24, 16);
			this.label21.TabIndex = 6;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(136, 16);
			this.label4.TabIndex = 40;
			this.label4.Text = "Externe Struktur";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.label2.Location = new System.Drawing.Point(304, 21);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 24);
			this.label2.TabIndex = 38;
			this.label2.Text = "Internes Modul";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobArt
			// 
			this.cobArt.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.cobArt.BackColor = System.Drawing.Color.Beige;
			this.cobArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobArt.Items.AddRange(new object[] {
														"Artikel",
														"Auftrag"});
			this.cobArt.Location = new System.Drawing.Point(416, 21);
			this.cobArt.Name = "cobArt";
			this.cobArt.Protected = true;
			this.cobArt.Size = new System.Drawing.Size(144, 23);
			this.cobArt.TabIndex = 37;
			this.cobArt.TabStop = false;
			this.cobArt.SelectedIndexChanged += new System.EventHandler(this.cobArt_SelectedIndexChanged_1);
			// 
			// trvModul
			// 
			this.trvModul.AllowDrop = true;
			this.trvModul.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.trvModul.BackColor = System.Drawing.Color.Beige;
			this.trvModul.ForeColor = System.Drawing.SystemColors.ControlText;
			this.trvModul.ImageIndex = -1;
			this.trvModul.Location = new System.Drawing.Point(240, 77);
			this.trvModul.Name = "trvModul";
			this.trvModul.Protected = true;
			this.trvModul.SelectedImageIndex = -1;
			this.trvModul.Size = new System.Drawing.Size(320, 122);
			this.trvModul.TabIndex = 35;
			this.trvModul.TabStop = false;
			this.trvModul.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trvModul_MouseUp);
			// 
			// label8
			// 
			this.label8.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.label8.Location = new System.Drawing.Point(240, 53);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(136, 24);
			this.label8.TabIndex = 32;
			this.label8.Text = "Zuordnungsstruktur";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// trvImportstruktur
			// 
			this.trvImportstruktur.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.trvImportstruktur.BackColor = System.Drawing.Color.Beige;
			this.trvImportstruktur.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.trvImportstruktur.ForeColor = System.Drawing.SystemColors.ControlText;
			this.trvImportstruktur.ImageIndex = -1;
			this.trvImportstruktur.ItemHeight = 18;
			this.trvImportstruktur.Location = new System.Drawing.Point(16, 77);
			this.trvImportstruktur.Name = "trvImportstruktur";
			this.trvImportstruktur.Protected = true;
			this.trvImportstruktur.SelectedImageIndex = -1;
			this.trvImportstruktur.Size = new System.Drawing.Size(216, 123);
			this.trvImportstruktur.Sorted = true;
			this.trvImportstruktur.TabIndex = 19;
			this.trvImportstruktur.TabStop = false;
			// 
			// grpKonfiguratorAllg
			// 
			this.grpKonfiguratorAllg.Controls.Add(this.tbBearbeiter);
			this.grpKonfiguratorAllg.Controls.Add(this.label9);
			this.grpKonfiguratorAllg.Controls.Add(this.label5);
			this.grpKonfiguratorAllg.Controls.Add(this.label3);
			this.grpKonfiguratorAllg.Controls.Add(this.label6);
			this.grpKonfiguratorAllg.Controls.Add(this.tbDatum);
			this.grpKonfiguratorAllg.Controls.Add(this.tbName);
			this.grpKonfiguratorAllg.Controls.Add(this.riBeschreibung);
			this.grpKonfiguratorAllg.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpKonfiguratorAllg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.grpKonfiguratorAllg.Location = new System.Drawing.Point(0, 0);
			this.grpKonfiguratorAllg.Name = "grpKonfiguratorAllg";
			this.grpKonfiguratorAllg.Size = new System.Drawing.Size(576, 232);
			this.grpKonfiguratorAllg.TabIndex = 48;
			this.grpKonfiguratorAllg.TabStop = false;
			this.grpKonfiguratorAllg.Text = "Allgemein";
			// 
			// tbBearbeiter
			// 
			this.tbBearbeiter.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.tbBearbeiter.BackColor = System.Drawing.Color.Beige;
			this.tbBearbeiter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbBearbeiter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeiter.Location = new System.Drawing.Point(496, 64);
			this.tbBearbeiter.Name = "tbBearbeiter";
			this.tbBearbeiter.Protected = true;
			this.tbBearbeiter.ReadOnly = true;
			this.tbBearbeiter.Size = new System.Drawing.Size(64, 20);
			this.tbBearbeiter.TabIndex = 23;
			this.tbBearbeiter.TabStop = false;
			this.tbBearbeiter.Text = "";
			// 
			// label9
			// 
			this.label9.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.label9.Location = new System.Drawing.Point(416, 64);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 24);
			this.label9.TabIndex = 22;
			this.label9.Text = "Bearbeiter";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 24);
			this.label5.TabIndex = 21;
			this.label5.Text = "Bemerkungen";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.label3.Location = new System.Drawing.Point(416, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 24);
			this.label3.TabIndex = 19;
			this.label3.Text = "Datum";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 32);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(48, 24);
			this.label6.TabIndex = 18;
			this.label6.Text = "Name";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbDatum
			// 
			this.tbDatum.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.tbDatum.BackColor = System.Drawing.Color.Beige;
			this.tbDatum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbDatum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDatum.Location = new System.Drawing.Point(496, 32);
			this.tbDatum.Name = "tbDatum";
			this.tbDatum.Protected = true;
			this.tbDatum.ReadOnly = true;
			this.tbDatum.Size = new System.Drawing.Size(64, 20);
			this.tbDatum.TabIndex = 14;
			this.tbDatum.TabStop = false;
			this.tbDatum.Text = "";
			// 
			// tbName
			// 
			this.tbName.BackColor = System.Drawing.Color.Beige;
			this.tbName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbName.Location = new System.Drawing.Point(64, 32);
			this.tbName.Name = "tbName";
			this.tbName.Protected = true;
			this.tbName.ReadOnly = true;
			this.tbName.Size = new System.Drawing.Size(272, 20);
			this.tbName.TabIndex = 15;
			this.tbName.TabStop = false;
			this.tbName.Text = "";
			// 
			// riBeschreibung
			// 
			this.riBeschreibung.AcceptsTab = true;
			this.riBeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.riBeschreibung.BackColor = System.Drawing.Color.Beige;
			this.riBeschreibung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.riBeschreibung.HideSelection = false;
			this.riBeschreibung.Location = new System.Drawing.Point(16, 96);
			this.riBeschreibung.Name = "riBeschreibung";
			this.riBeschreibung.Protected = true;
			this.riBeschreibung.ReadOnly = true;
			this.riBeschreibung.Size = new System.Drawing.Size(544, 120);
			this.riBeschreibung.TabIndex = 16;
			this.riBeschreibung.Text = "";
			// 
			// tabDaten
			// 
			this.tabDaten.Controls.Add(this.grpDaten);
			this.tabDaten.Location = new System.Drawing.Point(4, 24);
			this.tabDaten.Name = "tabDaten";
			this.tabDaten.Size = new System.Drawing.Size(576, 572);
			this.tabDaten.TabIndex = 2;
			this.tabDaten.Text = "Import-Daten";
			// 
			// grpDaten
			// 
			this.grpDaten.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.grpDaten.Controls.Add(this.trvImportDaten);
			this.grpDaten.Controls.Add(this.panel2);
			this.grpDaten.Controls.Add(this.label13);
			this.grpDaten.Location = new System.Drawing.Point(8, 8);
			this.grpDaten.Name = "grpDaten";
			this.grpDaten.Size = new System.Drawing.Size(568, 504);
			this.grpDaten.TabIndex = 45;
			this.grpDaten.TabStop = false;
			this.grpDaten.Text = "Importdaten";
			// 
			// trvImportDaten
			// 
			this.trvImportDaten.AllowDrop = true;
			this.trvImportDaten.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.trvImportDaten.BackColor = System.Drawing.Color.Beige;
			this.trvImportDaten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.trvImportDaten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.trvImportDaten.ImageIndex = -1;
			this.trvImportDaten.ItemHeight = 18;
			this.trvImportDaten.Location = new System.Drawing.Point(8, 29);
			this.trvImportDaten.Name = "trvImportDaten";
			this.trvImportDaten.Protected = true;
			this.trvImportDaten.SelectedImageIndex = -1;
			this.trvImportDaten.Size = new System.Drawing.Size(552, 379);
			this.trvImportDaten.Sorted = true;
			this.trvImportDaten.TabIndex = 35;
			this.trvImportDaten.TabStop = false;
			this.trvImportDaten.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trvImportDaten_MouseUp);
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.label17);
			this.panel2.Controls.Add(this.label16);
			this.panel2.Controls.Add(this.label14);
			this.panel2.Controls.Add(this.label15);
			this.panel2.Location = new System.Drawing.Point(16, 432);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(264, 56);
			this.panel2.TabIndex = 43;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(39, 8);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(184, 16);
			this.label17.TabIndex = 5;
			this.label17.Text = "Strukturknoten";
			// 
			// label16
			// 
			this.label16.BackColor = System.Drawing.Color.LemonChiffon;
			this.label16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label16.Location = new System.Drawing.Point(8, 8);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(24, 16);
			this.label16.TabIndex = 4;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(40, 32);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(184, 16);
			this.label14.TabIndex = 3;
			this.label14.Text = "Datenelemente";
			// 
			// label15
			// 
			this.label15.BackColor = System.Drawing.Color.LightCoral;
			this.label15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label15.Location = new System.Drawing.Point(8, 32);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(24, 16);
			this.label15.TabIndex = 2;
			// 
			// label13
			// 
			this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label13.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.label13.Location = new System.Drawing.Point(16, 416);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(80, 16);
			this.label13.TabIndex = 44;
			this.label13.Text = "Legende";
			// 
			// cntMenuSpeichern
			// 
			this.cntMenuSpeichern.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.buSpeichernStruktur,
																							 this.buSpeichernDaten});
			// 
			// miDeleteNode
			// 
			this.miDeleteNode.Index = -1;
			this.miDeleteNode.Text = "Entfernen";
			this.miDeleteNode.Click += new System.EventHandler(this.miDeleteNode_Click);
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// XMLImportDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1024, 669);
			this.Controls.Add(this.tcXMLImport);
			this.Controls.Add(this.ucSuchPanel);
			this.Name = "XMLImportDialog";
			this.Text = "XML-Import";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.tcXMLImport, 0);
			this.tcXMLImport.ResumeLayout(false);
			this.tabAllg.ResumeLayout(false);
			this.grpZuordnung.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.grpKonfiguratorAllg.ResumeLayout(false);
			this.tabDaten.ResumeLayout(false);
			this.grpDaten.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// strukturknoten von externer zu interner strucktur ziehen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			// The node itself is the drag data, so WinForms stores it under its type's full name,
			// which is the format DragDrop asks for.
			DoDragDrop(e.Item, DragDropEffects.Move);
		}

		private void treeView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = System.Windows.Forms.DragDropEffects.Move;
		}

		/// <summary> 
		/// knoten ablegen und in struktur abspeichern
		/// </summary>
		private void treeView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent("XMLExport.Komponenten.ExportTreeNode", false ))
			{
				Point pos				= ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
				// GetNodeAt gives null over empty space, and the drop is then ignored.
				ExportTreeNode target	= (ExportTreeNode)((TreeView)sender).GetNodeAt(pos);
				ExportTreeNode source	= (ExportTreeNode)e.Data.GetData("XMLExport.Komponenten.ExportTreeNode");
				if(target == null)
					return;
				
				// Vorbedingungen überprüfen!
				if(source.Nodes.Count > 0)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Sie können nur Blätter in der Hierarchie verschieben die elementare Typen beinhalten"), Sprachtools.Translate("Fehler: Nur Blätter in Hierarchie verschiebbar"));
					return;
				}
				if(target.Nodes.Count > 0)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Der Zielknoten ist kein elementarer Knoten. Es sind ausschließlich Blätter in der Hierarchie zuzuordnen."), Sprachtools.Translate("Fehler: Nur Blätter in Hierarchie zuordnen"));
					return;
				}
				if(source.dataType != target.dataType)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Die Datentypen von Quellknoten und Zielknoten müssen identisch sein."), Sprachtools.Translate("Fehler: Keine Datentypübereinstimmung"));
					return;
				}
				if(target.Nodes.Count > 0)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Bereits ein Element für dieses zugeordnet"),Sprachtools.Translate("Fehler"));
					return;
				}
				if(target.type == Datentypart.Extern)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("An ein externes Element kann kein Element angefügt werden"),Sprachtools.Translate("Fehler"));
					return;
				}

				// Drops within one tree pass the checks but change nothing. A copy marked Extern
				// hangs under the target, which turns PapayaWhip. Since the target now has a
				// child, a second drop onto it fails the leaf check.
				if(target.TreeView != source.TreeView)
				{
					ExportTreeNode copy = new ExportTreeNode(source);
					copy.type	= Datentypart.Extern;
					copy.BackColor = Color.LightSalmon;
					target.BackColor = Color.PapayaWhip;
					target.Nodes.Add(copy);
					target.Expand();
					source.Remove();
					buSpeichern.Enabled = true;
				}
			}
		}

		private void ucSuchPanel_Load(object sender, System.EventArgs e)
		{
		}

		private void miDeleteNode_Click(object sender, System.EventArgs e)
		{
			MenuItem temp = (MenuItem) sender;
			// When the node is its parent's only child, RemoveParentNode removes the ancestors
			// that would be left empty. Example: deleting price in Artikel→Preis→price removes
			// Preis, and Artikel stays because it has no parent.
			if(ClickedNode != null)
			{
				if(ClickedNode.Parent != null)
				{
					if(ClickedNode.Parent.Nodes.Count < 2)
					{
						RemoveParentNode((ExportTreeNode)ClickedNode.Parent);
					}
				}
				ClickedNode.Remove();
			}
		}

		private void RemoveParentNode(ExportTreeNode child)
		{
			// Climbs while each parent would be left without children. A top-level node is never
			// removed here, because its Parent is null.
			ExportTreeNode parent = (ExportTreeNode)child.Parent;
			if(parent != null)
			{
				if(parent.Nodes.Count < 2)
				{
					RemoveParentNode(parent);
				}
				child.Remove();
			}
		}

		/// <summary>
		/// Keeps only branches that end in Extern leaves: emptied nodes and childless non-Extern
		/// nodes are removed. Example: Artikel{Name{price(Extern)}, Nummer} loses Nummer and keeps
		/// Name. A nested call returns true only when no Extern leaf stayed directly under parent.
		/// </summary>
		private bool DeleteNodes(ExportTreeNode parent)
		{
			// ausgeben und löschen des gesamten(! relevanten) Baumes)
			bool val = true;
			if(parent == null)
			{
				for(int i=0;i < trvModul.Nodes.Count;i++)
				{
					if(trvModul.Nodes[i].Nodes.Count > 0)
					{
						DeleteNodes((ExportTreeNode)trvModul.Nodes[i]);
						if(trvModul.Nodes[i].Nodes.Count<1)
						{
							trvModul.Nodes[i].Remove();
							// After Remove the later nodes shift down one index, so i is stepped
							// back to look at the node now in that slot.
							i--;
						}
					}
					else
						if(((ExportTreeNode)trvModul.Nodes[i]).type != Datentypart.Extern)
					{
						trvModul.Nodes[i].Remove();
						i--;
					}
					
				}
				return false;
			}
			else
			{
				for(int i=0;i< parent.Nodes.Count;i++)
				{
					if(parent.Nodes[i].Nodes.Count > 0)
					{
						DeleteNodes((ExportTreeNode)parent.Nodes[i]);
						if(parent.Nodes[i].Nodes.Count<1)
						{
							parent.Nodes[i].Remove();
							i--;
						}
					}
					else if(((ExportTreeNode)parent.Nodes[i]).type != Datentypart.Extern)
					{
						parent.Nodes[i].Remove();
						i--;
					}
					else
						val = false;
				}
				return val;
			}
		}

		private void cobArt_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
			// This runs only after buImportSchema_Click unlocks the box. Reflection runs once, and
			// then Protected flips back to true.
			if(cobArt.Protected == true)
				return;
			if(cobArt.SelectedIndex != -1)
			{
				FindStrukture((string)cobArt.SelectedItem);
			}
			cobArt.Protected = !cobArt.Protected;
		}

		private void trvImportDaten_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only a right click on a node of an unprotected tree remembers it and opens the
			// shared delete menu.
			if ( e.Button.ToString().Equals("Right"))
			{
				if(trvImportDaten.Protected == true)
				{
					return;
				}
				ClickedNode = ((ExportTreeNode)trvImportDaten.GetNodeAt(e.X, e.Y));
				if( ClickedNode == null)
				{
					return;
				}
				ClickedNode.ForeColor = Color.Black;

				datenCntMenue.Show(trvImportDaten, new Point(e.X, e.Y));
			}	
		}

		private void trvModul_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ( e.Button.ToString().Equals("Right"))
			{
				if(trvModul.Protected == true)
				{
					return;
				}
				ClickedNode = ((ExportTreeNode)trvModul.GetNodeAt(e.X, e.Y));
				if( ClickedNode == null)
				{
					return;
				}
				ClickedNode.ForeColor = Color.Black;

				datenCntMenue.Show(trvModul, new Point(e.X, e.Y));
			}	
		}
	}
	#endregion
}
