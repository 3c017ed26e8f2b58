/*
 * Lets the user build one merged master customer from a set of duplicate customers. The
 * constructor loads each duplicate and the master as KundenModul.Kunden objects. It then uses
 * reflection to collect the master's string, int, bool, decimal and DateTime properties, which
 * fill both the field combo box and the columns of the result list. Choosing a field lists that
 * field's value for every loaded customer, and choosing a row copies its value into the manual
 * text box. The assign button writes that text back into the master by reflection and redraws the
 * result row, and callers read the master, the option check boxes and the customer list
 * afterwards.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Data;
using Microsoft.Win32;
using System.Windows.Forms;


namespace DublettenModul.Kunden
{
	/// <summary>
	/// Zusammenführung von ausgewählten Kunden.
	/// </summary>
	public class KundenzusammenführungDlg : WindowsControlLibrary.FenvitoDialog
	{		
		private System.Windows.Forms.CheckBox cbAnsprechpartner;
		private System.Windows.Forms.CheckBox cbDublettenLöschen;
		private System.Windows.Forms.ListView lvFeldinhalt;
		private WindowsControlLibrary.FenvitoLabel label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ListView lvErgebnis;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ColumnHeader chFeld;
		private System.Windows.Forms.TextBox tbManuell;
		private WindowsControlLibrary.FenvitoLabel label2;
		private System.Windows.Forms.ComboBox cobFeldname;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private WindowsControlLibrary.DB_Connection dbConn;
		/// <summary>
		/// Reflected properties of the master; item i here matches combo box item i and result
		/// column i, and the handlers index all three with the same number.
		/// </summary>
		private System.Collections.ArrayList props;
		private System.Windows.Forms.Button btnZuweisen;
		private System.Windows.Forms.CheckBox cbkategorien;
		private System.Windows.Forms.CheckBox cbtermine;
		private System.Windows.Forms.CheckBox cbdocs;
		private System.Windows.Forms.CheckBox cbKontakte;
		private int master;
		/// <summary>
		/// Object that receives assigned values; it is a separate instance from the master appended
		/// to kunden, which comes from its own new call.
		/// </summary>
		private KundenModul.Kunden masterkunde;
		
		/// <summary>
		/// Bereinigt alle verwendeten Ressourcen.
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

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KundenzusammenführungDlg));
            this.cbDublettenLöschen = new System.Windows.Forms.CheckBox();
            this.cbAnsprechpartner = new System.Windows.Forms.CheckBox();
            this.cobFeldname = new System.Windows.Forms.ComboBox();
            this.lvFeldinhalt = new System.Windows.Forms.ListView();
            this.chFeld = new System.Windows.Forms.ColumnHeader();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.tbManuell = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbKontakte = new System.Windows.Forms.CheckBox();
            this.cbdocs = new System.Windows.Forms.CheckBox();
            this.cbtermine = new System.Windows.Forms.CheckBox();
            this.cbkategorien = new System.Windows.Forms.CheckBox();
            this.btnZuweisen = new System.Windows.Forms.Button();
            this.lvErgebnis = new System.Windows.Forms.ListView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbDublettenLöschen
            // 
            this.cbDublettenLöschen.Checked = true;
            this.cbDublettenLöschen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDublettenLöschen.Location = new System.Drawing.Point(8, 144);
            this.cbDublettenLöschen.Name = "cbDublettenLöschen";
            this.cbDublettenLöschen.Size = new System.Drawing.Size(264, 24);
            this.cbDublettenLöschen.TabIndex = 1;
            this.cbDublettenLöschen.Text = "Duplikate nach Zusammenführung löschen";
            // 
            // cbAnsprechpartner
            // 
            this.cbAnsprechpartner.Checked = true;
            this.cbAnsprechpartner.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAnsprechpartner.Location = new System.Drawing.Point(8, 24);
            this.cbAnsprechpartner.Name = "cbAnsprechpartner";
            this.cbAnsprechpartner.Size = new System.Drawing.Size(192, 24);
            this.cbAnsprechpartner.TabIndex = 0;
            this.cbAnsprechpartner.Text = "Ansprechpartner übernehmen";
            // 
            // cobFeldname
            // 
            this.cobFeldname.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobFeldname.Location = new System.Drawing.Point(104, 24);
            this.cobFeldname.Name = "cobFeldname";
            this.cobFeldname.Size = new System.Drawing.Size(232, 23);
            this.cobFeldname.TabIndex = 1004;
            this.cobFeldname.SelectedIndexChanged += new System.EventHandler(this.cobFeldname_SelectedIndexChanged);
            // 
            // lvFeldinhalt
            // 
            this.lvFeldinhalt.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFeld});
            this.lvFeldinhalt.FullRowSelect = true;
            this.lvFeldinhalt.GridLines = true;
            this.lvFeldinhalt.Location = new System.Drawing.Point(8, 56);
            this.lvFeldinhalt.Name = "lvFeldinhalt";
            this.lvFeldinhalt.Size = new System.Drawing.Size(328, 144);
            this.lvFeldinhalt.TabIndex = 1005;
            this.lvFeldinhalt.View = System.Windows.Forms.View.Details;
            this.lvFeldinhalt.SelectedIndexChanged += new System.EventHandler(this.lvFeldinhalt_SelectedIndexChanged);
            // 
            // chFeld
            // 
            this.chFeld.Text = "Feldinhalte";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(32, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 16);
            this.label1.TabIndex = 1006;
            this.label1.Text = "Feldname";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.tbManuell);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.btnZuweisen);
            this.groupBox2.Controls.Add(this.lvFeldinhalt);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.cobFeldname);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(722, 240);
            this.groupBox2.TabIndex = 1008;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Datenabgleich ";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 208);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 16);
            this.label2.TabIndex = 1010;
            this.label2.Text = "Manuelle Eingabe";
            // 
            // tbManuell
            // 
            this.tbManuell.Location = new System.Drawing.Point(112, 208);
            this.tbManuell.Name = "tbManuell";
            this.tbManuell.Size = new System.Drawing.Size(224, 21);
            this.tbManuell.TabIndex = 1009;
            this.tbManuell.Text = "";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbKontakte);
            this.groupBox3.Controls.Add(this.cbdocs);
            this.groupBox3.Controls.Add(this.cbtermine);
            this.groupBox3.Controls.Add(this.cbkategorien);
            this.groupBox3.Controls.Add(this.cbAnsprechpartner);
            this.groupBox3.Controls.Add(this.cbDublettenLöschen);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox3.Location = new System.Drawing.Point(399, 17);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(320, 220);
            this.groupBox3.TabIndex = 1008;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = " Optionen ";
            // 
            // cbKontakte
            // 
            this.cbKontakte.Checked = true;
            this.cbKontakte.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKontakte.Location = new System.Drawing.Point(8, 120);
            this.cbKontakte.Name = "cbKontakte";
            this.cbKontakte.Size = new System.Drawing.Size(192, 24);
            this.cbKontakte.TabIndex = 5;
            this.cbKontakte.Text = "Kontakte übernehmen";
            // 
            // cbdocs
            // 
            this.cbdocs.Checked = true;
            this.cbdocs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbdocs.Location = new System.Drawing.Point(8, 96);
            this.cbdocs.Name = "cbdocs";
            this.cbdocs.Size = new System.Drawing.Size(192, 24);
            this.cbdocs.TabIndex = 4;
            this.cbdocs.Text = "Dokumente übernehmen";
            // 
            // cbtermine
            // 
            this.cbtermine.Checked = true;
            this.cbtermine.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbtermine.Location = new System.Drawing.Point(8, 72);
            this.cbtermine.Name = "cbtermine";
            this.cbtermine.Size = new System.Drawing.Size(192, 24);
            this.cbtermine.TabIndex = 3;
            this.cbtermine.Text = "Termine übernehmen";
            // 
            // cbkategorien
            // 
            this.cbkategorien.Checked = true;
            this.cbkategorien.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbkategorien.Location = new System.Drawing.Point(8, 48);
            this.cbkategorien.Name = "cbkategorien";
            this.cbkategorien.Size = new System.Drawing.Size(184, 24);
            this.cbkategorien.TabIndex = 2;
            this.cbkategorien.Text = "Kategorien übernehmen";
            // 
            // btnZuweisen
            // 
            this.btnZuweisen.Image = ((System.Drawing.Image)(resources.GetObject("btnZuweisen.Image")));
            this.btnZuweisen.Location = new System.Drawing.Point(352, 104);
            this.btnZuweisen.Name = "btnZuweisen";
            this.btnZuweisen.Size = new System.Drawing.Size(32, 72);
            this.btnZuweisen.TabIndex = 1007;
            this.toolTip.SetToolTip(this.btnZuweisen, "Ausgewählte Zeile zum Master hinzufügen");
            this.btnZuweisen.Click += new System.EventHandler(this.btnZuweisen_Click);
            // 
            // lvErgebnis
            // 
            this.lvErgebnis.Dock = System.Windows.Forms.DockStyle.Top;
            this.lvErgebnis.GridLines = true;
            this.lvErgebnis.Location = new System.Drawing.Point(3, 17);
            this.lvErgebnis.Name = "lvErgebnis";
            this.lvErgebnis.Size = new System.Drawing.Size(716, 63);
            this.lvErgebnis.TabIndex = 1007;
            this.lvErgebnis.View = System.Windows.Forms.View.Details;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvErgebnis);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 240);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(722, 88);
            this.groupBox1.TabIndex = 1009;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Ergebnis ";
            // 
            // KundenzusammenführungDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(722, 375);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Name = "KundenzusammenführungDlg";
            this.Text = "Zusammenführung";
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private	System.Collections.ArrayList ids = new ArrayList();
		/// <summary>
		/// Loaded customers, one per id in order, followed by the master as the last entry; the
		/// green highlight and the Closing handler both rely on that last position.
		/// </summary>
		private System.Collections.ArrayList kunden = new ArrayList();
		
		/// <summary>
		/// Master, und gerubletten Id's den einzelnen Lisviews zuweisen.
		/// </summary>
		/// <param name="ids">Arraylist mit Kunden Id's</param>
		/// <param name="master">Master Id</param>
		public KundenzusammenführungDlg(System.Collections.ArrayList ids, int master)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			
			this.ids = ids;
			this.master = master;
			masterkunde = new KundenModul.Kunden(master);
			this.Closing +=new CancelEventHandler(KundenzusammenführungDlg_Closing);
			foreach(int i in ids)
			{
				kunden.Add(new KundenModul.Kunden(i));	
			}
			// Appended last so the master's value appears as the final row of the field list.
			kunden.Add(new KundenModul.Kunden(master));
			// Sizes the single column to the list width, less a small margin.
			this.chFeld.Width = this.lvFeldinhalt.Width - 5;
			this.props = Base.Basis.getProperties(masterkunde, new Type[]{typeof(string),typeof(int),typeof(bool),typeof(decimal),typeof(System.DateTime)});
			foreach(PropertyInfo pi in props)
			{
				this.cobFeldname.Items.Add(pi.Name);
				this.lvErgebnis.Columns.Add(pi.Name,100,HorizontalAlignment.Left);
			}
			// Shows the master's starting values before any field is chosen.
			FillErgebnis();
		}

		/// <summary>
		/// Kunden Master einsetzen
		/// </summary>
		public KundenModul.Kunden MasterKunde
		{
			get{return masterkunde;}
		}
		
		/// <summary>
		/// Prüfen, ob Ansprechpartner miteingelesen werden muss
		/// </summary>
		public bool AnsprechpartnerÜbernehmen
		{
			get{return cbAnsprechpartner.Checked;}
		}
		
		/// <summary>
		/// Prüfen ob die zu löschenen Dubletten mit gelöscht werden sollen
		/// </summary>
		public bool DublettenLöschen
		{
			get{return cbDublettenLöschen.Checked;}
		}

		/// <summary>
		/// Namen und Wert der zu löschenden Kunden an anderer Stelle einsetzen. 
		/// </summary>
		public System.Collections.ArrayList KundenDubletten
		{
			// While the dialog is open this still holds the master as its last entry; the Closing
			// handler removes it, so after closing only the duplicates remain.
			get{return kunden;}
		}

		/// <summary>
		/// Prüfen, ob Kategorien übernommen werden sollen
		/// </summary>
		public bool KategorienÜbernehmen
		{
			get{return this.cbkategorien.Checked;}
		}

		/// <summary>
		/// Prüfen, teprüfen ob die Termine miteingelesen werden müssen
		/// </summary>
		public bool TermineÜbernehmen
		{
			get{return this.cbtermine.Checked;}
		}

		/// <summary>
		/// Prüfen, ob die Kontakte mit übernommen werden müssen
		/// </summary>
		public bool KontakteÜbernehmen
		{
			get{return this.cbKontakte.Checked;}
		}

		/// <summary>
		/// Prüfen ob eine neue Verknüpfung zu den Dokumenten bestehen soll
		/// </summary>
		public bool DokumenteÜbernehmen
		{
			get{return this.cbdocs.Checked;}
		}


		/// <summary>
		/// Daten für den Master in die Ergebnissliste laden
		/// </summary>
		private void FillErgebnis()
		{
			this.lvErgebnis.Items.Clear();
			// One empty subitem per column; columns were added one per property, so with three
			// properties subitems 0..2 line up with props 0..2.
			ListViewItem lvi = new ListViewItem(new string[this.lvErgebnis.Columns.Count]);

			for(int i=0;i<props.Count;i++)
			{
				lvi.SubItems[i].Text = Convert.ToString(((PropertyInfo)props[i]).GetValue(masterkunde,null));
			}
			this.lvErgebnis.Items.Add(lvi);
		}

		/// <summary>
		/// Entsprechend dem Feldname, Feldinhalte der zusammenzuführenden Kunden in die Liste der Feldinhalte schreiben.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cobFeldname_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lvFeldinhalt.Items.Clear();
			this.tbManuell.Clear();
			foreach(KundenModul.Kunden k in kunden)
			{
				ListViewItem lvi = new ListViewItem(new string[1]);
				
				// Reads the chosen property from each customer; Convert.ToString turns a null
				// value into an empty string.
				lvi.SubItems[0].Text = Convert.ToString(((PropertyInfo)props[this.cobFeldname.SelectedIndex]).GetValue(k,null));
                lvFeldinhalt.Items.Add(lvi);
			}
			// Boolean fields take no typed input; their value comes only from picking a row, which
			// still fills the disabled box.
			if(((System.Reflection.PropertyInfo)props[cobFeldname.SelectedIndex]).PropertyType == typeof(bool))
			{
				tbManuell.Enabled = false;				
			}
			else
			{
				tbManuell.Enabled = true;
			}			
			// kunden always ends with the master, so the list is never empty here and its last row
			// is the master's value.
			lvFeldinhalt.Items[lvFeldinhalt.Items.Count-1].BackColor = Color.LightGreen;
		}

		/// <summary>
		/// Gewählter Inhalt, in die Textbox des manueller Eingabe bringen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvFeldinhalt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Deselection, where the count drops to zero, is ignored, so the box keeps its last
			// text.
			if(this.lvFeldinhalt.SelectedItems.Count == 1)
			{
				tbManuell.Text =this.lvFeldinhalt.SelectedItems[0].SubItems[0].Text;
			}
		}

		/// <summary>
		/// Manuell eingegeben Wert, dem Wert in der Masterliste, entsprechend des Feldenames übernehmen.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnZuweisen_Click(object sender, System.EventArgs e)
		{
			// Requiring a selected row also ensures a field was chosen, since rows exist only
			// after a field selection.
			if(this.lvFeldinhalt.SelectedItems.Count != 1)
				return;

			// Empty input proceeds only after confirmation; for non-string fields, converting the
			// empty text then throws and is reported below.
			if(this.tbManuell.Text == "")
			{
				if(MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Wollen Sie das Feld leer übernehmen?"),Fenvito.Globalization.Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo)!=DialogResult.Yes)
					return;
			}
			System.Type t= ((System.Reflection.PropertyInfo)props[cobFeldname.SelectedIndex]).PropertyType;
			PropertyInfo pi=(PropertyInfo)props[cobFeldname.SelectedIndex];

			try
			{
			if(t == typeof(string))
			{
				pi.SetValue(masterkunde,this.tbManuell.Text,null);
			}
			else if(t == typeof(int))
			{
				// Text that does not match the type makes these Convert calls throw, for example
				// "abc" for an int field; the master keeps its value.
				pi.SetValue(masterkunde,Convert.ToInt32(this.tbManuell.Text),null);
			}
			else if(t == typeof(bool))
			{
				// Accepts only text that parses as a Boolean, such as the "True" or "False" shown
				// in the list.
				pi.SetValue(masterkunde,Convert.ToBoolean(this.tbManuell.Text),null);
			}
			else if(t == typeof(decimal))
			{
				pi.SetValue(masterkunde,Convert.ToDecimal(this.tbManuell.Text),null);
			}
			else if(t == typeof(System.DateTime))
			{
				// Parsed with the current culture's date format.
				pi.SetValue(masterkunde,Convert.ToDateTime(this.tbManuell.Text),null);
			}
			}
			catch(FormatException)
			{
				// Returns before redrawing; the master and the result row stay unchanged.
				WindowsControlLibrary.FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Die Eingabe passt nicht zum Feldtyp."));
				return;
			}
			// Redraws the result row so the assigned value becomes visible.
			FillErgebnis();
		}

		private void KundenzusammenführungDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Removes the master appended in the constructor, so KundenDubletten then returns only
			// the duplicates.
			this.kunden.RemoveAt(kunden.Count-1);
		}

	}
}
