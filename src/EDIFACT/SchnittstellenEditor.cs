/*
 * Builds a reflection-based tree of a chosen business object's members and lets the user map leaf
 * members to named interface entries stored in the interface definition table. Choosing an entry
 * in cbObjekt clears the tree, adds one root node and has ReadFieldInfos walk the type's
 * properties and fields recursively, attaching ExportTreeNodes under that root or under a given
 * parent. Double-clicking a leaf opens SchnittstellenZuordnungDialog and adds a list row holding
 * the dialog's identifier and description plus the node's full path. Speichern writes each list
 * row as a database insert. During recursion the felder list of Metadaten acts as the path of
 * types being expanded, which CheckInfo consults to skip cyclic references.
 */
using System;
using System.Collections;
using WindowsControlLibrary;
using Benutzerverwaltung;
using System.Reflection;
using XMLExport.Komponenten;
using XMLExport.Verarbeitung;
using System.Windows.Forms;
using System.ComponentModel;

namespace EDIFACT {
	public class SchnittstellenEditor : FenvitoBaseForm {
		private FenvitoTreeView tvDatenstruktur;
		private FenvitoComboBox cbObjekt;
		private FenvitoListView lvSchnittstelle;
		private ColumnHeader colBezeichner;
		private ColumnHeader colInterneBezeichnung;
		private ColumnHeader colSchnittstellenBeschreibung;
		private ContextMenu cmSchnittstelle;
		private MenuItem menuItem1;
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// The license type and the "43" argument go to FenvitoBaseForm. InitializeComponent has to run
    /// before initObjekte because cbObjekt is created there.
    /// </summary>
    public SchnittstellenEditor(User user)
            : base(user, CallaTia.LizenzTyp.WaWi_EDIFACT, "43") {
            InitializeComponent();
            this.HandBuchTyp = WindowsControlLibrary.HandBuchTyp.Technikmodule;
            initObjekte();
		}

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// No record object backs this editor, so the base form receives null. Its state lives in
    /// lvSchnittstelle and is written by Speichern.
    /// </summary>
    protected override WindowsControlLibrary.IDatensatz Datensatz {
			get {return null;}
		}

		private void InitializeComponent() {
			this.tvDatenstruktur = new WindowsControlLibrary.FenvitoTreeView();
			this.cbObjekt = new WindowsControlLibrary.FenvitoComboBox();
			this.lvSchnittstelle = new WindowsControlLibrary.FenvitoListView();
			this.colBezeichner = new System.Windows.Forms.ColumnHeader();
			this.colInterneBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.colSchnittstellenBeschreibung = new System.Windows.Forms.ColumnHeader();
			this.cmSchnittstelle = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// toolBar.Panel
			// 
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(1104, 44);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(88, 624);
			this.buAbbrechen.Name = "buAbbrechen";
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(8, 624);
			this.buOK.Name = "buOK";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(168, 624);
			this.buErweitern.Name = "buErweitern";
			// 
			// tvDatenstruktur
			// 
			this.tvDatenstruktur.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left);
			this.tvDatenstruktur.BackColor = System.Drawing.Color.Beige;
			this.tvDatenstruktur.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tvDatenstruktur.HideSelection = false;
			this.tvDatenstruktur.ImageIndex = -1;
			this.tvDatenstruktur.Location = new System.Drawing.Point(0, 80);
			this.tvDatenstruktur.Name = "tvDatenstruktur";
			this.tvDatenstruktur.Protected = true;
			this.tvDatenstruktur.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.tvDatenstruktur.SelectedImageIndex = -1;
			this.tvDatenstruktur.Size = new System.Drawing.Size(344, 568);
			this.tvDatenstruktur.Sorted = true;
			this.tvDatenstruktur.TabIndex = 48;
			this.tvDatenstruktur.TabStop = false;
			this.tvDatenstruktur.DoubleClick += new System.EventHandler(this.tvDatenstruktur_DoubleClick);
			// 
			// cbObjekt
			// 
			this.cbObjekt.Location = new System.Drawing.Point(0, 56);
			this.cbObjekt.Name = "cbObjekt";
			this.cbObjekt.Size = new System.Drawing.Size(144, 23);
			this.cbObjekt.TabIndex = 49;
			this.cbObjekt.Text = "Objekt auswählen";
			this.cbObjekt.SelectedIndexChanged += new System.EventHandler(this.cbObjekt_SelectedIndexChanged);
			// 
			// lvSchnittstelle
			// 
			this.lvSchnittstelle.AllowColumnReorder = true;
			this.lvSchnittstelle.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);
			this.lvSchnittstelle.BackColor = System.Drawing.SystemColors.Window;
			this.lvSchnittstelle.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																																									this.colBezeichner,
																																									this.colInterneBezeichnung,
																																									this.colSchnittstellenBeschreibung});
			this.lvSchnittstelle.ContextMenu = this.cmSchnittstelle;
			this.lvSchnittstelle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvSchnittstelle.FullRowSelect = true;
			this.lvSchnittstelle.GridLines = true;
			this.lvSchnittstelle.HideSelection = false;
			this.lvSchnittstelle.Location = new System.Drawing.Point(352, 80);
			this.lvSchnittstelle.Name = "lvSchnittstelle";
			this.lvSchnittstelle.Protected = false;
			this.lvSchnittstelle.Size = new System.Drawing.Size(752, 568);
			this.lvSchnittstelle.TabIndex = 60;
			this.lvSchnittstelle.View = System.Windows.Forms.View.Details;
			// 
			// colBezeichner
			// 
			this.colBezeichner.Text = "Bezeichner";
			this.colBezeichner.Width = 192;
			// 
			// colInterneBezeichnung
			// 
			this.colInterneBezeichnung.Text = "Interne Bezeichnung";
			this.colInterneBezeichnung.Width = 269;
			// 
			// colSchnittstellenBeschreibung
			// 
			this.colSchnittstellenBeschreibung.Text = "Beschreibung";
			this.colSchnittstellenBeschreibung.Width = 322;
			// 
			// cmSchnittstelle
			// 
			this.cmSchnittstelle.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																																										this.menuItem1});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "Eintrag löschen";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// SchnittstellenEditor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1104, 653);
			this.Controls.Add(this.lvSchnittstelle);
			this.Controls.Add(this.cbObjekt);
			this.Controls.Add(this.tvDatenstruktur);
			this.Name = "SchnittstellenEditor";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.tvDatenstruktur, 0);
			this.Controls.SetChildIndex(this.cbObjekt, 0);
			this.Controls.SetChildIndex(this.lvSchnittstelle, 0);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// These two strings are the exact values cbObjekt_SelectedIndexChanged compares against.
		/// Renaming one here without changing the handler leaves that choice with no effect.
		/// </summary>
		private void initObjekte()
		{
			cbObjekt.Items.Add("VerkaufsBeleg");
			cbObjekt.Items.Add("EinkaufsBeleg");
		}
		/// <summary>
		/// Adds one top-level node for t with a child per non-excluded field and property. For a
		/// non-simple member, the subtree from SubTypen replaces the plain name node. Simple
		/// members stay bare leaves because SubTypen returns null for them.
		/// </summary>
		protected void DatenstrukturEintragen(Type t) 
		{
			TreeNode node=new TreeNode(t.Name);
      Metadaten infos = new Metadaten(t, null);
			foreach(FieldInfo info in infos.fields)
			{
				if(!checkSerializable(info))
				{
					TreeNode n=new TreeNode(info.Name);
					TreeNode s=SubTypen(info, infos.felder);
					if(s!=null)
					{
						n=s;
					}
					node.Nodes.Add(n);
				}
			}
			foreach(PropertyInfo info in infos.properties)
			{
				if(!checkSerializable(info))
				{
					TreeNode n=new TreeNode(info.Name);
					TreeNode s=SubTypen(info, infos.felder);
					if(s!=null)
					{
						n=s;
					}
					node.Nodes.Add(n);
				}
			}
			tvDatenstruktur.Nodes.Add(node);
		}

		/// <summary>
		/// Returns null when the member's type is primitive, string, bool or decimal. Otherwise it
		/// returns a node named after the member, whose children come from the member's own type.
		/// Members named Lieferanschriften or ArtikelPositionen are expanded as Lieferanschrift or
		/// IArtikelPosition instead.
		/// </summary>
		protected TreeNode SubTypen(MemberInfo field, ArrayList baseTypen)
		{
			if(field is PropertyInfo)
			{
				if(!((PropertyInfo) field).PropertyType.IsPrimitive && !((PropertyInfo) field).PropertyType.Equals(typeof(string))
					&& !((PropertyInfo) field).PropertyType.Equals(typeof(bool)) && !((PropertyInfo) field).PropertyType.Equals(typeof(decimal)))
				{
					TreeNode node=new TreeNode(field.Name);
          Metadaten infos = null;
          //Spezielle Typen im Inneren klappern
					if(field.Name.Equals("Lieferanschriften"))
					{
						infos = new Metadaten(typeof(BelegeModul.Lieferanschrift), baseTypen);
					}
          else if (field.Name.Equals("ArtikelPositionen"))
          {
            infos = new Metadaten(typeof(BelegeModul.IArtikelPosition), baseTypen);
          }
          else
          {
						infos = new Metadaten(((PropertyInfo) field).PropertyType, baseTypen);
					}
          // In the property branch, nested properties are listed only when simple, and complex
          // ones are dropped. Nested fields of complex type recurse through SubTypen.
          foreach(PropertyInfo info in infos.properties)
					{
						//Zykliche Referenzen vermeiden
						if(!CheckInfo(info, infos.felder))
						{
							if(!checkSerializable(info))
							{
								if(info.PropertyType.IsPrimitive || info.PropertyType.Equals(typeof(string))
									|| info.PropertyType.Equals(typeof(bool)) || info.PropertyType.Equals(typeof(decimal))	)
								{
									node.Nodes.Add(new TreeNode(info.Name));
								}
							}
						}
					}
					foreach(FieldInfo info in infos.fields)
					{
						//Zykliche Referenzen vermeiden
						if(!CheckInfo(info, infos.felder))
						{
							if(!checkSerializable(info))
							{
								if(!info.FieldType.IsPrimitive && !info.FieldType.Equals(typeof(string))
									&& !info.FieldType.Equals(typeof(bool)) && !info.FieldType.Equals(typeof(decimal))	)
								{
									node.Nodes.Add(SubTypen(info, infos.felder));
								}
								else
								{
									node.Nodes.Add(new TreeNode(info.Name));
								}
							}
						}
					}
					return node;
				}
				return null;
			}
			else
			{
				// In the field branch, complex nested properties and fields both recurse through
				// SubTypen.
				if(!((FieldInfo) field).FieldType.IsPrimitive && !((FieldInfo) field).FieldType.Equals(typeof(string))
					&& !((FieldInfo) field).FieldType.Equals(typeof(bool)) && !((FieldInfo) field).FieldType.Equals(typeof(decimal))	)
				{
					TreeNode node=new TreeNode(field.Name);
					Metadaten infos = null;
					if(field.Name.Equals("Lieferanschriften"))
					{
            infos = new Metadaten(typeof(BelegeModul.Lieferanschrift), baseTypen);
					}
          else if (field.Name.Equals("ArtikelPositionen"))
          {
              infos = new Metadaten(typeof(BelegeModul.IArtikelPosition), baseTypen);
          }
          else
					{
						infos = new Metadaten(((FieldInfo) field).FieldType, baseTypen);
					}
					foreach(PropertyInfo info in infos.properties)
					{
						//Zykliche Referenzen vermeiden
						if(!CheckInfo(info, infos.felder))
						{
							if(!checkSerializable(info))
							{
								if(!info.PropertyType.IsPrimitive && !info.PropertyType.Equals(typeof(string))
									&& !info.PropertyType.Equals(typeof(bool)) && !info.PropertyType.Equals(typeof(decimal))	)
								{
									node.Nodes.Add(SubTypen(info, infos.felder));
								}
								else
								{
									node.Nodes.Add(new TreeNode(info.Name));
								}
							}
						}
					}
					foreach(FieldInfo info in infos.fields)
					{
						//Zykliche Referenzen vermeiden
						if(!CheckInfo(info, infos.felder))
						{
							if(!checkSerializable(info))
							{
								if(!info.FieldType.IsPrimitive && !info.FieldType.Equals(typeof(string))
									&& !info.FieldType.Equals(typeof(bool)) && !info.FieldType.Equals(typeof(decimal))	)
								{
									node.Nodes.Add(SubTypen(info, infos.felder));
								}
								else
								{
									node.Nodes.Add(new TreeNode(info.Name));
								}
							}
						}
					}
					return node;
				}
				return null;
			}
		}

		/// <summary>
		/// Despite its name, true means the member carries FenvitoNonSerialisableAttribute and so
		/// must be left out.
		/// </summary>
		private bool checkSerializable(MemberInfo info)
		{
			return info.IsDefined(typeof(FenvitoNonSerialisableAttribute), true);
		}

		/// <summary>
		/// Returns true when the member's declared type's FullName appears in felder. For example,
		/// with felder holding "BelegeModul.Lieferanschrift", a property of type Lieferanschrift is
		/// reported and its caller skips it. Members that are neither properties nor fields give
		/// false.
		/// </summary>
		private bool CheckInfo(MemberInfo info, ArrayList felder)
		{
			bool exists=false;
			if(info is PropertyInfo)
			{
				foreach(string feldName in felder)
				{
					if(feldName.Equals(((PropertyInfo) info).PropertyType.FullName))
					{
						exists=true;
					}
				}
			}
			else if(info is FieldInfo)
			{
				foreach(string feldName in felder)
				{
					if(feldName.Equals(((FieldInfo) info).FieldType.FullName))
					{
						exists=true;
					}
				}
			}
			return exists;
		}

		private void Zuordnung()
		{
			// Reached from the double-click handler, which has already checked that SelectedNode
			// is a non-null leaf.
			SchnittstellenZuordnungDialog dlg=new SchnittstellenZuordnungDialog();
			if(dlg.ShowDialog()==DialogResult.OK)
			{
				// The row gets one empty sub-item per column, so each column can be addressed by
				// its Index; reordering columns on screen does not change that Index.
				ListViewItem lvItem=new ListViewItem(new string[lvSchnittstelle.Columns.Count]);
				lvItem.SubItems[colBezeichner.Index].Text=dlg.Bezeichner;
				// FullPath joins the node labels from root to leaf with the tree's PathSeparator.
				// For example, root EinkaufsBeleg, child Kunde and leaf Name give those three
				// labels in order. This string is stored as the internal designation.
				lvItem.SubItems[colInterneBezeichnung.Index].Text=tvDatenstruktur.SelectedNode.FullPath;
				lvItem.SubItems[colSchnittstellenBeschreibung.Index].Text=dlg.Beschreibung;
				this.lvSchnittstelle.Items.Add(lvItem);
			}
		}

		private bool ZuordnungSpeichern()
		{
			// Every row currently listed is inserted, one insert per row with the three column
			// texts. Rows are not removed after saving, and true is returned whenever no exception
			// escapes.
			foreach(ListViewItem lvItem in lvSchnittstelle.Items)
			{
        Parameter[] parameter = new Parameter[3];
        parameter[0] = new Parameter(Fenvito.Dal.Schema.Tables.Schnittstellendefinition.aBezeichner, lvItem.SubItems[colBezeichner.Index].Text);
        parameter[1] = new Parameter(Fenvito.Dal.Schema.Tables.Schnittstellendefinition.aInternebezeichnung, lvItem.SubItems[colInterneBezeichnung.Index].Text);
        parameter[2] = new Parameter(Fenvito.Dal.Schema.Tables.Schnittstellendefinition.aBeschreibung, lvItem.SubItems[colSchnittstellenBeschreibung.Index].Text);
        dbConn.InsertValues(Fenvito.Dal.Schema.Tables.Schnittstellendefinition.TableName,parameter);
			}
			return true;
		}

		#region EventHandling

		/// <summary>
		/// Durchsucht das jeweilige ausgewählte Business Objekt auf seine Eigenschaften
		/// und fügt sie als Knoten in der Treeview ein 
		/// </summary>
		/// <param name="sender">cbObjekt</param>
		/// <param name="e"></param>
		private void cbObjekt_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(cbObjekt.SelectedItem.Equals("EinkaufsBeleg"))
			{
        Metadaten infos = new Metadaten(typeof(EinkaufsModul.EinkaufsBeleg), null);

				// The tree is cleared before the root is added because ReadFieldInfos, called with
				// a null parent, attaches every top-level member to Nodes[0].
				this.tvDatenstruktur.Nodes.Clear();
				this.tvDatenstruktur.Nodes.Add(typeof(EinkaufsModul.EinkaufsBeleg).Name);

				ReadFieldInfos(infos, null, 'A');
			}
			else if(cbObjekt.SelectedItem.Equals("VerkaufsBeleg"))
			{
        // Members are read from BelegBase while the root is labelled with the VerkaufsBeleg type
        // name.
        Metadaten infos = new Metadaten(typeof(BelegeModul.BelegBase), null);

				this.tvDatenstruktur.Nodes.Clear();
				this.tvDatenstruktur.Nodes.Add(typeof(VerkaufsModul.VerkaufsBeleg).Name);

				ReadFieldInfos(infos, null, 'A');
			}
		}

		private void tvDatenstruktur_DoubleClick(object sender, EventArgs e)
		{
			if(this.tvDatenstruktur.SelectedNode!=null)
			{
				// Only leaf nodes can be mapped; a node with children is a complex member and
				// double-clicking it does nothing.
				if(this.tvDatenstruktur.SelectedNode.Nodes.Count==0)
				{
					Zuordnung();
				}
			}
		}

		private void menuItem1_Click(object sender, EventArgs e)
		{
			// Removes only the focused row; other selected rows stay.
			if(this.lvSchnittstelle.FocusedItem!=null)
			{
				this.lvSchnittstelle.FocusedItem.Remove();
			}
		}

		protected override bool Speichern()
		{
			return ZuordnungSpeichern();
		}

		#endregion

    private bool checkZugriffsMethoden(MemberInfo info)
    {
      // GetAccessors(true) includes non-public get and set methods, so fewer than two means the
      // property has only a getter or only a setter. The cast requires info to be a PropertyInfo.
      MethodInfo[] methods=((PropertyInfo) info).GetAccessors(true);
      if(methods.Length<2)
      {
        return true;
      }
      return false;
    }
    #region Work
    /// <summary>
    /// Walks the properties of the type in infos first, then its fields, adding one ExportTreeNode
    /// per member under parent, or under the single root when parent is null. Members marked
    /// non-serialisable, named ImageData or typed SortedList are left out. Simple members become
    /// Simple leaves with a mapped data type, and arrays become a Complex node with one element
    /// child. Other object types recurse unless CheckInfo finds their type already on the path. The
    /// id argument is passed unchanged to each recursive call.
    /// </summary>
    private void ReadFieldInfos(XMLExport.Verarbeitung.Metadaten infos, ExportTreeNode parent, char id)
		{
			//PropertyInfos der übergebenen MetaInfo untersuchen
			foreach (PropertyInfo info in infos.properties)
			{
				if (!checkSerializable(info))
				{
					//Exclude "ImageData" and SortedList properties 
					if (info.Name.Equals("ImageData") || info.PropertyType == typeof(System.Collections.SortedList))
						continue;

					ExportTreeNode node = new ExportTreeNode();
					node.Text = info.Name;
					// Tag holds the declaring type's full name plus the member name, e.g.
					// BelegeModul.BelegBase.Nummer for a member Nummer declared on BelegBase.
					node.Tag = info.DeclaringType.FullName+"."+info.Name;
					if (MappingNetToXMLDatatype.TypeIsPrimitive(info.PropertyType))
					{
						//Property enthält einen primitiven Datentyp
						node.type = Datentypart.Simple;
						node.dataType = MappingNetToXMLDatatype.GetTypeFromFenvito(info.PropertyType);

						node.Text = info.Name;
						node.Tag = info.DeclaringType.FullName+"."+info.Name;
					}
					else if (info.PropertyType.IsArray)
					{
						//Property enthält ein Array

						node.Text = info.Name;
						node.Tag = info.DeclaringType.FullName+"."+info.Name;

						node.type = Datentypart.Complex;

						// The element child's Tag is the member name plus "Element", so a member
						// Positionen gives PositionenElement.
						Type arrayType = info.PropertyType.GetElementType();

						ExportTreeNode childNode = new ExportTreeNode();
						childNode.Tag = info.Name + "Element";
						childNode.Text = Fenvito.Globalization.Sprachtools.Translate("{0}Element", info.Name);
						if (MappingNetToXMLDatatype.TypeIsPrimitive(arrayType))
						{
							//Array enthält einen primitiven Datentyp
							childNode.type = Datentypart.Simple;
							childNode.dataType = arrayType;
							node.Nodes.Add(childNode);
						}
						else
						{
							//Array enthält ein Objekt
							childNode.type = Datentypart.Complex;
							node.Nodes.Add(childNode);
							// After the element type's subtree is built, the last felder entry is
							// removed. A type therefore counts as cyclic only while it is still
							// being expanded higher up this branch.
							Metadaten refInfos = new Metadaten(arrayType, infos.felder);
							ReadFieldInfos(refInfos, childNode, id);
							refInfos.felder.RemoveAt(refInfos.felder.Count-1);
						}
					}
					else
					{
						//Property ist ein Objekt

						//zyklische Referenzen ausklammern
						if (CheckInfo(info, infos.felder))
							continue;

						Metadaten refInfos = new Metadaten(info.PropertyType, infos.felder);
						node.type = Datentypart.Complex;
						node.dataType = info.PropertyType;
						node.Text = info.Name;
						node.Tag = info.DeclaringType.FullName+"."+info.Name;
						ReadFieldInfos(refInfos, node, id);
						refInfos.felder.RemoveAt(refInfos.felder.Count-1);
					}

          // With no parent the node goes under Nodes[0], so the caller must add the root before
          // calling.
          if (parent == null)
          {
            tvDatenstruktur.Nodes[0].Nodes.Add(node);
          }
          else
          {
            parent.Nodes.Add(node);
          }
				}
			}

			//FieldInfos der übergebenen MetaInfo untersuchen
			foreach (FieldInfo info in infos.fields)
			{
				if (!checkSerializable(info))
				{
					//Exclude "ImageData" and SortedList fields 
					if (info.Name.Equals("ImageData") || info.FieldType == typeof(System.Collections.SortedList))
						continue;

					ExportTreeNode node = new ExportTreeNode();
					// For fields, Tag is set before branching, so array fields get the same Tag
					// format as properties.
					node.Tag = info.DeclaringType.FullName+"."+info.Name;
					if (MappingNetToXMLDatatype.TypeIsPrimitive(info.FieldType))
					{
						//Field enthält einen primitiven Datentyp
						node.type = Datentypart.Simple;
						node.dataType = MappingNetToXMLDatatype.GetTypeFromFenvito(info.FieldType);

						node.Tag = info.DeclaringType.FullName+"."+info.Name;
						node.Text = info.Name;
					}
					else if (info.FieldType.IsArray)
					{
						//Field enthält ein Array

						node.Text = info.Name;
						node.type = Datentypart.Complex;

						Type arrayType = info.FieldType.GetElementType();

						ExportTreeNode childNode = new ExportTreeNode();
						childNode.Text = Fenvito.Globalization.Sprachtools.Translate("{0}Element", info.Name);
						childNode.Tag = info.Name + "Element";

						if (MappingNetToXMLDatatype.TypeIsPrimitive(arrayType))
						{
							//Array enthält einen primitiven Datentyp
							childNode.type = Datentypart.Simple;
							childNode.dataType = arrayType;
							node.Nodes.Add(childNode);
						}
						else
						{
							//Array enthält ein Objekt
							childNode.type = Datentypart.Complex;
							node.Nodes.Add(childNode);
							Metadaten refInfos = new Metadaten(arrayType, infos.felder);
							ReadFieldInfos(refInfos, childNode, id);
							refInfos.felder.RemoveAt(refInfos.felder.Count-1);
						}
					}
					else
					{
						//Field ist ein Objekt

						//zyklische Referenzen ausklammern
						if(CheckInfo(info, infos.felder))
							continue;

						Metadaten refInfos = new Metadaten(info.FieldType, infos.felder);
						node.type = Datentypart.Complex;
						node.dataType = info.FieldType;
						node.Tag = info.DeclaringType.FullName+"."+info.Name;
						node.Text = info.Name;
						ReadFieldInfos(refInfos, node, id);
						refInfos.felder.RemoveAt(refInfos.felder.Count-1);
					}

          if (parent == null)
          {
            tvDatenstruktur.Nodes[0].Nodes.Add(node);
          }
          else
          {
            parent.Nodes.Add(node);
          }
				}
			}
		}

		/// <summary>
		/// Liest das als Collection implementierte Property aus und fügt den Typen der Liste als ExportTreeNodes unter den übergebenen
		/// ParentNode ein
		/// </summary>
		/// <param name="info">Das auszulesende PropertyInfo</param>
		/// <param name="parent">Der ParentNode</param>
		private void ReadCollection(PropertyInfo info, ExportTreeNode parent, ArrayList felder)
		{
			ExportTreeNode collectionNode = new ExportTreeNode();
			collectionNode.Text = info.Name;
			// Here Tag is only the declaring type's full name, not type plus member as in
			// ReadFieldInfos.
			collectionNode.Tag = info.DeclaringType.FullName;
			collectionNode.type = Datentypart.Complex;
			parent.Nodes.Add(collectionNode);

			Metadaten infos = new Metadaten(info.PropertyType, null);

			// The collection's Item property, the usual name of a C# indexer, gives the element
			// type whose members ReadFieldInfos lists under the collection node. Parent must be
			// non-null because the collection node is added to it directly.
			MemberInfo item = infos.SearchForProperty("Item");

			Metadaten iteminfos = new Metadaten(((PropertyInfo) item).PropertyType, felder);

			ReadFieldInfos(iteminfos, collectionNode, 'A');
		}


		#endregion
	}
}
