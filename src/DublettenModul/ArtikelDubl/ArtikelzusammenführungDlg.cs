/*
 * Shows a dialog for merging duplicate articles into one master article. The constructor loads the
 * duplicates and the master as BasisArtikel objects. It then uses reflection to collect their
 * string, int, bool, Decimal and DateTime properties and those of the default variant, and lists
 * them with six price lists in a combo box and as result columns in one shared order. Choosing a
 * field lists every article's value, and selecting a row copies that value into the manual text
 * box. Assigning writes the text into the master through PropertyInfo.SetValue or the price list
 * array, then redraws the result row. After closing, the caller reads the master, the duplicate
 * list and the five option flags.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;
using WindowsControlLibrary;
using Benutzerverwaltung;
using DublettenModul.Base;
using ArtikelModul;

namespace DublettenModul.ArtikelDubl {
	/// <summary>
	/// Zusammenfassende Beschreibung für ArtikelzusammenführungDlg.
	/// </summary>
	public class ArtikelzusammenführungDlg : WindowsControlLibrary.FenvitoDialog {
		private System .Windows .Forms .GroupBox groupBox2;
		private WindowsControlLibrary.FenvitoLabel label2;
		private System.Windows.Forms.TextBox tbManuell;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox cbDublettenLöschen;
		private System.Windows.Forms.Button btnZuweisen;
		private System.Windows.Forms.ListView lvFeldinhalt;
		private WindowsControlLibrary.FenvitoLabel label1;
		private System.Windows.Forms.ComboBox cobFeldname;
		private System.Windows.Forms.ColumnHeader chFeld;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListView lvErgebnis;
		private System.Windows.Forms.CheckBox cbVarianten;
		private System.Windows.Forms.CheckBox cbDocs;
		private System.Windows.Forms.CheckBox cbLieferantenPreise;
		private System.Windows.Forms.CheckBox cbKatalogartikel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Releases the component container only when called with disposing true, then lets the
		/// base dialog release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// All five option check boxes start checked, so every option property returns true unless
		/// the user clears its box.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ArtikelzusammenführungDlg));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.tbManuell = new System.Windows.Forms.TextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cbKatalogartikel = new System.Windows.Forms.CheckBox();
			this.cbLieferantenPreise = new System.Windows.Forms.CheckBox();
			this.cbDocs = new System.Windows.Forms.CheckBox();
			this.cbVarianten = new System.Windows.Forms.CheckBox();
			this.cbDublettenLöschen = new System.Windows.Forms.CheckBox();
			this.btnZuweisen = new System.Windows.Forms.Button();
			this.lvFeldinhalt = new System.Windows.Forms.ListView();
			this.chFeld = new System.Windows.Forms.ColumnHeader();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cobFeldname = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvErgebnis = new System.Windows.Forms.ListView();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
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
			this.groupBox2.Size = new System.Drawing.Size(730, 240);
			this.groupBox2.TabIndex = 1009;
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
			this.groupBox3.Controls.Add(this.cbKatalogartikel);
			this.groupBox3.Controls.Add(this.cbLieferantenPreise);
			this.groupBox3.Controls.Add(this.cbDocs);
			this.groupBox3.Controls.Add(this.cbVarianten);
			this.groupBox3.Controls.Add(this.cbDublettenLöschen);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Right;
			this.groupBox3.Location = new System.Drawing.Point(407, 17);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(320, 220);
			this.groupBox3.TabIndex = 1008;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = " Optionen ";
			// 
			// cbKatalogartikel
			// 
			this.cbKatalogartikel.Checked = true;
			this.cbKatalogartikel.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbKatalogartikel.Location = new System.Drawing.Point(8, 88);
			this.cbKatalogartikel.Name = "cbKatalogartikel";
			this.cbKatalogartikel.Size = new System.Drawing.Size(264, 24);
			this.cbKatalogartikel.TabIndex = 5;
			this.cbKatalogartikel.Text = "Katalogartikel übernehmen";
			// 
			// cbLieferantenPreise
			// 
			this.cbLieferantenPreise.Checked = true;
			this.cbLieferantenPreise.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbLieferantenPreise.Location = new System.Drawing.Point(8, 64);
			this.cbLieferantenPreise.Name = "cbLieferantenPreise";
			this.cbLieferantenPreise.Size = new System.Drawing.Size(264, 24);
			this.cbLieferantenPreise.TabIndex = 4;
			this.cbLieferantenPreise.Text = "Lieferantenspezifische Preise übernehmen";
			// 
			// cbDocs
			// 
			this.cbDocs.Checked = true;
			this.cbDocs.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbDocs.Location = new System.Drawing.Point(8, 40);
			this.cbDocs.Name = "cbDocs";
			this.cbDocs.Size = new System.Drawing.Size(264, 24);
			this.cbDocs.TabIndex = 3;
			this.cbDocs.Text = "Dokumente übernehmen";
			// 
			// cbVarianten
			// 
			this.cbVarianten.Checked = true;
			this.cbVarianten.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbVarianten.Location = new System.Drawing.Point(8, 16);
			this.cbVarianten.Name = "cbVarianten";
			this.cbVarianten.Size = new System.Drawing.Size(264, 24);
			this.cbVarianten.TabIndex = 2;
			this.cbVarianten.Text = "Artikeloptionen übernehmen";
			// 
			// cbDublettenLöschen
			// 
			this.cbDublettenLöschen.Checked = true;
			this.cbDublettenLöschen.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbDublettenLöschen.Location = new System.Drawing.Point(8, 112);
			this.cbDublettenLöschen.Name = "cbDublettenLöschen";
			this.cbDublettenLöschen.Size = new System.Drawing.Size(264, 24);
			this.cbDublettenLöschen.TabIndex = 1;
			this.cbDublettenLöschen.Text = "Duplikate nach Zusammenführung löschen";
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
			// cobFeldname
			// 
			this.cobFeldname.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobFeldname.Location = new System.Drawing.Point(104, 24);
			this.cobFeldname.Name = "cobFeldname";
			this.cobFeldname.Size = new System.Drawing.Size(232, 23);
			this.cobFeldname.TabIndex = 1004;
			this.cobFeldname.SelectedIndexChanged += new System.EventHandler(this.cobFeldname_SelectedIndexChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvErgebnis);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 240);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(730, 88);
			this.groupBox1.TabIndex = 1010;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Ergebnis ";
			// 
			// lvErgebnis
			// 
			this.lvErgebnis.GridLines = true;
			this.lvErgebnis.Location = new System.Drawing.Point(3, 17);
			this.lvErgebnis.Name = "lvErgebnis";
			this.lvErgebnis.Size = new System.Drawing.Size(724, 63);
			this.lvErgebnis.TabIndex = 1007;
			this.lvErgebnis.View = System.Windows.Forms.View.Details;
			// 
			// ArtikelzusammenführungDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(730, 375);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Name = "ArtikelzusammenführungDlg";
			this.Text = "Artikel Zusammenführung";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ArtikelzusammenführungDlg_Closing);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Holds the ids passed to the constructor; it stays an empty list when no user is logged
		/// in.
		/// </summary>
		ArrayList ids = new ArrayList();
		/// <summary>
		/// Duplicates in the order of ids, followed by a second master instance until the dialog
		/// closes.
		/// </summary>
		ArrayList artikel = new ArrayList();
		/// <summary>
		/// The only instance that assignments change; the master copy in artikel keeps the loaded
		/// values.
		/// </summary>
		ArtikelModul.BasisArtikel masterartikel;
		/// <summary>
		/// Reflected properties of the master article, in the order that fixes the first combo box
		/// entries and columns.
		/// </summary>
		ArrayList props;
		/// <summary>
		/// Reflected properties of the master's default variant; they follow props in the combo box
		/// and the columns.
		/// </summary>
		ArrayList sekprops;

		/// <summary>
		/// Takes the ids of the duplicate articles and the id of the master article; when no user
		/// is logged in, only the controls are built and the field lists stay null.
		/// </summary>
		public ArtikelzusammenführungDlg( ArrayList ids, int master ) {
			// Runs first because every control used below is created here.
			InitializeComponent();
			if ( User.Current == null )
				return;
			// This instance receives every assigned value; a separate master instance goes to the
			// end of the artikel list, so the original values stay selectable in the field list.
			masterartikel = new ArtikelModul.BasisArtikel(User.Current, master);
			this.ids = ids;
			foreach (int id in ids)
				artikel.Add(new ArtikelModul.BasisArtikel(User.Current, id));
			// The master must be the last entry: the field list highlights its last row, and
			// Closing removes the last entry again.
			artikel.Add(new ArtikelModul.BasisArtikel(User.Current, master));
			// Sizes the single column just under the list width, so it fills the list.
			chFeld.Width = lvFeldinhalt.Width - 5;
			props = Basis.getProperties(masterartikel, new Type[] { typeof(string), typeof(int), 
									  typeof(bool), typeof(Decimal), typeof(DateTime) });
			sekprops = Basis.getProperties(masterartikel.DefaultVariante, new Type[] { typeof(string), typeof(int), 
										  typeof(bool), typeof(Decimal), typeof(DateTime) });
			// Combo box entries and result columns are added in the same order, so a combo box
			// index is also a column index: article properties first, then default variant
			// properties, then the price lists.
			foreach (PropertyInfo prop in props) {
				cobFeldname.Items.Add(prop.Name);
				lvErgebnis.Columns.Add(prop.Name, 100, HorizontalAlignment.Left);
			}
			foreach( PropertyInfo prop in sekprops ) {
				cobFeldname.Items.Add(prop.Name);
				lvErgebnis.Columns.Add(prop.Name, 100, HorizontalAlignment.Left);
			}
			// Six price lists are listed; Fillergebnis and the field list read PreisListe of the
			// default variant with index 0 to 5 by this position.
			for ( int i = 0; i < 6; i++ ) {
				cobFeldname.Items.Add ( "Preisliste " + i );
				lvErgebnis.Columns.Add ( "Preisliste " + i, 100, HorizontalAlignment.Left );
			}
			// Needs props, sekprops and all columns in place, because it writes one cell per
			// column.
			Fillergebnis();
		}

		public ArtikelModul.BasisArtikel MasterArtikel {
			get {
				return masterartikel;
			}
		}
		/// <summary>
		/// Returns the list itself, so reading it before Closing still includes the master copy at
		/// the end.
		/// </summary>
		public ArrayList ArtikelDubletten {
			get {
				return artikel;
			}
		}
		public bool DublettenLöschen {
			get {
				return cbDublettenLöschen.Checked;
			}
		}
		/// <summary>
		/// Reflects the check box labelled as taking over article options.
		/// </summary>
		public bool Optionen {
			get {
				return cbVarianten.Checked;
			}
		}
		public bool Docs {
			get {
				return cbDocs.Checked;
			}
		}
		public bool LieferantenPreise {
			get {
				return cbLieferantenPreise.Checked;
			}
		}
		public bool Katalogartikel {
			get {
				return cbKatalogartikel.Checked;
			}
		}
		
		/// <summary>
		/// Rebuilds the single result row from the current state of the master article and its
		/// default variant.
		/// </summary>
		private void Fillergebnis() {
			lvErgebnis.Items.Clear();
			// Starts with one empty cell per column, so every index up to Columns.Count - 1 can be
			// set directly.
			ListViewItem lvitems = new ListViewItem(new string[lvErgebnis.Columns.Count]);
			for ( int i = 0; i < props.Count; i++ ) {
				lvitems.SubItems[i].Text = Convert.ToString(((PropertyInfo)props[i]).GetValue(masterartikel, null));
			}
			for ( int i = 0; i < sekprops.Count; i++ ) {
				lvitems.SubItems[props.Count + i].Text = Convert.ToString(((PropertyInfo)sekprops[i]).GetValue(masterartikel.DefaultVariante, null));
			}
			decimal[] preisliste = new decimal[6];
			preisliste = masterartikel.DefaultVariante.PreisListe;
			// With 20 article and 10 variant properties, columns 30 to 35 show price lists 0 to 5.
			for ( int i = props.Count + sekprops.Count; i < cobFeldname.Items.Count; i++ ) {
				lvitems.SubItems[i].Text = preisliste[i - (props.Count+sekprops.Count)].ToString();
			}
			lvErgebnis.Items.Add(lvitems);
		}

		/// <summary>
		/// Lists the chosen field's value for each duplicate and, in the last row, for the master.
		/// </summary>
		private void cobFeldname_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Clears the manual text, so a value from the previous field is not assigned to the
			// new one.
			lvFeldinhalt.Items.Clear();
			tbManuell.Clear();
			ListViewItem lvitems;
			// Adds one row per entry, so two duplicates give three rows with the master last.
			foreach ( BasisArtikel _art in artikel ) {
				lvitems = new ListViewItem(new string[1]);
				// An index at or above props.Count selects a variant property, and one at or above
				// props.Count + sekprops.Count selects a price list.
				if (cobFeldname.SelectedIndex > (props.Count - 1)) { 
					if (cobFeldname.SelectedIndex > (props.Count + sekprops.Count - 1)) {
					// With 12 article and 4 variant properties, index 18 reads PreisListe[18 -
					// 16], which is price list 2.
					lvitems.SubItems[0].Text = _art.DefaultVariante.PreisListe[cobFeldname.SelectedIndex - (props.Count + sekprops.Count)].ToString();
					} else {
						// With 12 article properties, index 14 reads sekprops[2] from the default
						// variant.
						lvitems.SubItems[0].Text = Convert.ToString(((PropertyInfo)sekprops[cobFeldname.SelectedIndex - props.Count]).GetValue(_art.DefaultVariante, null));
					}
				} else { 
					lvitems.SubItems[0].Text = Convert.ToString(((PropertyInfo)props[cobFeldname.SelectedIndex]).GetValue(_art, null));
				}
				lvFeldinhalt.Items.Add(lvitems);
			}
			// Manual input is turned off for bool fields; price lists leave the Enabled state as
			// the last field set it.
			if (cobFeldname.SelectedIndex > (props.Count - 1)) {
				if ( cobFeldname.SelectedIndex < (props.Count + sekprops.Count) ) {
					if( ((PropertyInfo)sekprops[cobFeldname.SelectedIndex - props.Count]).PropertyType == typeof(bool) )
						tbManuell.Enabled = false;
					else
						tbManuell.Enabled = true;
				}
			} else if ( ((PropertyInfo)props[cobFeldname.SelectedIndex]).PropertyType == typeof(bool)) 
				tbManuell.Enabled = false;
			else
				tbManuell.Enabled = true;
			// Marks the master's current value, which is the last row because the master was added
			// last.
			lvFeldinhalt.Items[lvFeldinhalt.Items.Count-1].BackColor = System.Drawing.Color.LightGreen;
		}

		/// <summary>
		/// Applies the text of the manual field, not the selected row itself, to the chosen field
		/// of the master; a row only needs to be selected.
		/// </summary>
		private void btnZuweisen_Click(object sender, System.EventArgs e) {
			// Nothing is assigned unless exactly one row is selected.
			if ( lvFeldinhalt.SelectedItems.Count != 1)
				return;
			// Only FormatException is caught; an OverflowException from Convert, for example for
			// an int too large, leaves this handler uncaught.
			try {
			if ( cobFeldname.SelectedIndex > props.Count - 1 ) {
				if ( cobFeldname.SelectedIndex < ( props.Count + sekprops.Count ) ) {
					Type propType = ((PropertyInfo)sekprops[cobFeldname.SelectedIndex - props.Count]).PropertyType;
					PropertyInfo propInfo = (PropertyInfo)sekprops[cobFeldname.SelectedIndex - props.Count];
					if (propType == typeof(string)) {
						// An empty text box stores the empty string for string fields, while the
						// other types fail to convert and reach the catch.
						propInfo.SetValue(masterartikel.DefaultVariante, tbManuell.Text, null);
					}
					else if (propType == typeof(int)) {
						// Convert throws FormatException when the text does not fit the property
						// type.
						propInfo.SetValue(masterartikel.DefaultVariante, Convert.ToInt32( tbManuell.Text ), null);
					}
					else if (propType == typeof(bool)) {
						// The text box is disabled for bool fields, but selecting a row still
						// fills it, so a copied "True" or "False" is what arrives here.
						propInfo.SetValue(masterartikel.DefaultVariante, Convert.ToBoolean( tbManuell.Text ), null);
					}
					else if (propType == typeof(Decimal) ) {
						propInfo.SetValue(masterartikel.DefaultVariante, Convert.ToDecimal( tbManuell.Text ), null);
					}
					else if (propType == typeof(DateTime) ) {
						// Parses with the current culture, the same culture Convert.ToString used
						// to show the values in the field list.
						propInfo.SetValue(masterartikel.DefaultVariante, Convert.ToDateTime( tbManuell.Text ), null);
					}
				} else {
					// Uses the same offset as the field list, so index 16 with 12 and 4 properties
					// sets price list 0.
					masterartikel.DefaultVariante.PreisListe[cobFeldname.SelectedIndex - (props.Count+sekprops.Count)] = Convert.ToDecimal ( tbManuell.Text );
				}
			}
			else {
				Type propType = ((PropertyInfo)props[cobFeldname.SelectedIndex]).PropertyType;
				PropertyInfo propInfo = (PropertyInfo)props[cobFeldname.SelectedIndex];
				if (propType == typeof(string)) {
					propInfo.SetValue(masterartikel, tbManuell.Text, null);
				}
				else if (propType == typeof(int)) {
					propInfo.SetValue(masterartikel, Convert.ToInt32( tbManuell.Text ), null);
				}
				else if (propType == typeof(bool)) {
					propInfo.SetValue(masterartikel, Convert.ToBoolean( tbManuell.Text ), null);
				}
				else if (propType == typeof(Decimal) ) {
					propInfo.SetValue(masterartikel, Convert.ToDecimal( tbManuell.Text ), null);
				}
				else if (propType == typeof(DateTime) ) {
					propInfo.SetValue(masterartikel, Convert.ToDateTime( tbManuell.Text ), null);
				}
			}
			} catch (FormatException) {
				// Returns before Fillergebnis, so the result row keeps the old value and no
				// property was written.
				FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Die Eingabe passt nicht zum Feldtyp."));
				return;
			}
			// Only the result row is redrawn; the field list keeps showing the master copy's
			// original value.
			Fillergebnis();
		}

		/// <summary>
		/// Ignores a cleared or multiple selection, so the text box keeps its last value.
		/// </summary>
		private void lvFeldinhalt_SelectedIndexChanged(object sender, System.EventArgs e) {
			if ( lvFeldinhalt.SelectedItems.Count != 1 )
				return;
			// Copying the row value into the text box makes it the value that btnZuweisen assigns.
			tbManuell.Text = lvFeldinhalt.SelectedItems[0].SubItems[0].Text;
		}

		/// <summary>
		/// Runs on the Closing event, so ArtikelDubletten gives only the duplicates once the dialog
		/// has closed.
		/// </summary>
		private void ArtikelzusammenführungDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			// Removes the master instance appended in the constructor, so ArtikelDubletten
			// afterwards holds only the duplicates.
			artikel.RemoveAt(artikel.Count-1);
		}
	}
}
