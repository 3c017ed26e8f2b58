/*
 * Shows a dialog for merging duplicate records into one master record. The constructor loads one
 * record per duplicate id plus the master, then reads the master's properties of five simple types
 * by reflection to fill both the field combo and the result columns. Choosing a field lists that
 * field's value from every record. Clicking the assign button converts the text box value to the
 * field's type and writes it into a separate master instance; the result row then shows its values
 * again. The caller reads the option checkboxes and the edited master through properties, and
 * closing the dialog removes the master entry from the shared record list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using WindowsControlLibrary;
using KundenModul;
using DublettenModul.Base;
using Fenvito.Globalization;

namespace DublettenModul.LieferantenDubl
{
	using Kunden = KundenModul.Kunden;

	/// <summary>
	/// Summary description for Zusammenführung.
	/// </summary>
	public class LieferantenzusammenführungDlg : FenvitoDialog
	{
		private System.Windows.Forms.CheckBox cbAnsprechpartner;
		private System.Windows.Forms.CheckBox cbDublettenLöschen;
		private System.Windows.Forms.ListView lvFeldinhalt;
		private FenvitoLabel label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ListView lvErgebnis;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ColumnHeader chFeld;
		private System.Windows.Forms.TextBox tbManuell;
		private FenvitoLabel label2;
		private System.Windows.Forms.ComboBox cobFeldname;
		private System.Windows.Forms.Button btnZuweisen;
		private System.Windows.Forms.CheckBox cbkategorien;
		private System.Windows.Forms.CheckBox cbtermine;
		private System.Windows.Forms.CheckBox cbdocs;
		private System.Windows.Forms.CheckBox cbKontakte;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		DB_Connection dbConn;
		/// <summary>
		/// Filled once in the constructor. Every handler casts its entries to PropertyInfo and
		/// indexes them with the combo's SelectedIndex.
		/// </summary>
		ArrayList props;
		/// <summary>
		/// Duplicate ids passed in by the caller. The master id is not part of this list.
		/// </summary>
		private ArrayList ids = new ArrayList();
		/// <summary>
		/// One record per duplicate id, in the order of ids, followed by one more record loaded for
		/// the master. While the dialog is open the master is always the last entry.
		/// </summary>
		private ArrayList kunden = new ArrayList();
		/// <summary>
		/// Id of the record the duplicates merge into. It is used twice: once to load masterkunde
		/// and once to load the last entry of kunden.
		/// </summary>
		private int master;
		/// <summary>
		/// The record that the user's choices are written into. It is a separate instance from the
		/// master entry at the end of kunden, so that entry keeps the stored values for comparison.
		/// </summary>
		private Kunden masterkunde;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LieferantenzusammenführungDlg));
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
			// LieferantenzusammenführungDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(722, 375);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Name = "LieferantenzusammenführungDlg";
			this.Text = "Zusammenführung";
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each element of ids must be an int, because the foreach casts it. If ids is empty,
		/// kunden holds only the master.
		/// </summary>
		public LieferantenzusammenführungDlg(ArrayList ids, int master)
		{
			InitializeComponent();
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

			this.ids = ids;
			this.master = master;

			// Field assignments change this instance only.
			this.masterkunde = new Kunden(master);

			// The handler drops the trailing master entry, so after closing KundenDubletten holds
			// only the duplicates.
			this.Closing += new System.ComponentModel.CancelEventHandler(KundenzusammenführungDlg_Closing);

			foreach(int id in ids)
			{
				kunden.Add(new Kunden(id));
			}

			// Adding the master after the duplicates puts it at the index that the green highlight
			// and the Closing handler both rely on.
			kunden.Add(new Kunden(master));

			// Sizes the single column to just inside the list width.
			this.chFeld.Width = this.lvFeldinhalt.Width - 5;

			// Only properties of these five types are offered. btnZuweisen_Click converts typed
			// text to exactly these types. Their order fixes the combo index and the result column
			// index.
			props = Basis.getProperties(masterkunde, typeof(System.String), typeof(System.Int32), typeof(System.Boolean), typeof(decimal), typeof(System.DateTime));

			foreach (PropertyInfo prop in this.props)
			{
				this.cobFeldname.Items.Add(prop.Name);
				lvErgebnis.Columns.Add(prop.Name, 100, HorizontalAlignment.Left);
			}
			// Shows the master's loaded values before anything is assigned.
			this.FillErgebnis();
		}

		public Kunden MasterKunde
		{
			get
			{
				return this.masterkunde;
			}
		}

		public bool AnsprechpartnerÜbernehmen
		{
			get
			{
				return this.cbAnsprechpartner.Checked;
			}
		}

		public bool DublettenLöschen
		{
			get
			{
				return this.cbDublettenLöschen.Checked;
			}
		}

		/// <summary>
		/// While the dialog is open this list also holds the master as its last entry.
		/// </summary>
		public ArrayList KundenDubletten
		{
			get
			{
				return kunden;
			}
		}

		public bool KategorienÜbernehmen
		{
			get
			{
				return this.cbkategorien.Checked;
			}
		}

		public bool TermineÜbernehmen
		{
			get
			{
				return this.cbtermine.Checked;
			}
		}

		public bool KontakteÜbernehmen
		{
			get
			{
				return this.cbKontakte.Checked;
			}
		}

		public bool DokumenteÜbernehmen
		{
			get
			{
				return this.cbdocs.Checked;
			}
		}

		private void FillErgebnis()
		{
			// Clearing first keeps the result list at exactly one row.
			this.lvErgebnis.Items.Clear();
			// One column was added per property, so the subitem index i matches props[i].
			ListViewItem item = new ListViewItem(new String[this.lvErgebnis.Columns.Count]);

			for(int i = 0; i < props.Count; i++)
			{
				// Convert.ToString turns a null value into an empty string and an Int32 42 into
				// "42", so every column gets text.
				item.SubItems[i].Text = Convert.ToString(((PropertyInfo)this.props[i]).GetValue(masterkunde, null));
			}
			this.lvErgebnis.Items.Add(item);
		}

		#region events
		
		private void cobFeldname_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.lvFeldinhalt.Items.Clear();
			this.tbManuell.Clear();

			// Rows follow the order of kunden, so the last row shows the master's stored value. It
			// is highlighted in green below.
			foreach (Kunden kunde in kunden)
			{
				ListViewItem item = new ListViewItem(new String[1]);
				// Rows can only exist after a field is chosen. That keeps SelectedIndex valid here
				// and in btnZuweisen_Click.
				item.SubItems[0].Text = Convert.ToString(((PropertyInfo)this.props[this.cobFeldname.SelectedIndex]).GetValue(kunde, null));
				this.lvFeldinhalt.Items.Add(item);
			}
			// Boolean fields cannot be typed in. Their value comes only from a selected row's
			// text, which is "True" or "False".
			if (((PropertyInfo)this.props[this.cobFeldname.SelectedIndex]).PropertyType == typeof(Boolean))
			{
				this.tbManuell.Enabled = false;
			}
			else
			{
				this.tbManuell.Enabled = true;
			}
			// kunden always contains at least the master, so Count - 1 is never negative.
			this.lvFeldinhalt.Items[this.lvFeldinhalt.Items.Count - 1].BackColor = Color.LightGreen;
		}

		private void lvFeldinhalt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.lvFeldinhalt.SelectedItems.Count == 1)
			{
				// Selecting a row copies its text into tbManuell. The assign button then parses
				// only tbManuell, whether the text came from a row or was edited afterwards.
				this.tbManuell.Text = this.lvFeldinhalt.SelectedItems[0].SubItems[0].Text;
			}
		}

		private void btnZuweisen_Click(object sender, System.EventArgs e)
		{
			// Exactly one row must be selected. A manually typed value alone is not assigned.
			if (this.lvFeldinhalt.SelectedItems.Count != 1)
				return;
			// Empty text is accepted only after the user confirms it.
			if (this.tbManuell.Text == "")
			{
				// Answering Yes lets empty text reach the conversion. A String field is then set
				// to "". For the Int32, Boolean, decimal and DateTime branches, empty text throws
				// a FormatException and is caught below.
				if (MessageBox.Show(Sprachtools.Translate("Wollen Sie das Feld leer übernehmen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) != DialogResult.Yes)
				{
					return;
				}
			}

			Type propType = ((PropertyInfo)this.props[this.cobFeldname.SelectedIndex]).PropertyType;
			PropertyInfo prop = ((PropertyInfo)this.props[this.cobFeldname.SelectedIndex]);

			// The text must parse as the property's type, for example "12" for Int32 or "3,5" as a
			// decimal under a German culture.
			try
			{
			if (propType == typeof(String))
			{
				// Strings are stored exactly as shown in the text box, with no trimming.
				prop.SetValue(masterkunde, this.tbManuell.Text, null);
			}
			else if (propType == typeof(Int32))
			{
				prop.SetValue(masterkunde, Convert.ToInt32(this.tbManuell.Text), null);
			}
			else if (propType == typeof(Boolean))
			{
				// Accepts "True" or "False" in any letter case, which matches the text that
				// Convert.ToString puts into the rows.
				prop.SetValue(masterkunde, Convert.ToBoolean(this.tbManuell.Text), null);
			}
			else if (propType == typeof(decimal))
			{
				prop.SetValue(masterkunde, Convert.ToDecimal(this.tbManuell.Text), null);
			}
			else if (propType == typeof(DateTime))
			{
				// Dates are parsed under the current culture, the same culture used to display
				// them in the rows.
				prop.SetValue(masterkunde, Convert.ToDateTime(this.tbManuell.Text), null);
			}
			}
			catch (FormatException)
			{
				// After this message, masterkunde keeps its previous value and the result row
				// stays unchanged.
				FenvitoEvents.Notification(Sprachtools.Translate("Die Eingabe passt nicht zum Feldtyp."));
				return;
			}
			// Redraws the result row so that the newly assigned value shows.
			this.FillErgebnis();
		}

		private void KundenzusammenführungDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// This runs on every close, including a cancelled merge. Callers reading
			// KundenDubletten afterwards therefore see only the duplicates.
			kunden.RemoveAt(kunden.Count - 1);
		}

		#endregion
	}
}
