/*
 * Merges duplicate supplier catalog records into a master record. The constructor loads each
 * duplicate id and then the master as catalog objects, and builds a list of the master's string,
 * bool, decimal and DateTime properties. Picking a property shows its value in every loaded
 * catalog. The chosen or typed value is written into the master, and the result row is redrawn.
 * After closing, the caller reads MasterKatalog, KatalogDubletten and DublettenLöschen, and
 * closing first drops the master's extra copy from the list.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace DublettenModul.LieferantenKatalogDubl
{
	public class LieferantenKatalogzusammenführungDlg : WindowsControlLibrary.FenvitoDialog
	{
		private System.Windows.Forms.GroupBox groupBox2;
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

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Globale Variablen
		/// <summary>
		/// Replaced by the constructor's argument.
		/// </summary>
		private System.Collections.ArrayList ids = new ArrayList();
		/// <summary>
		/// Holds the duplicates in the order of ids, followed by a second, separately loaded
		/// instance of the master.
		/// </summary>
		private System.Collections.ArrayList kataloge = new ArrayList();
		private LieferantenkatalogModul.Lieferantenkatalog masterkatalog;
		/// <summary>
		/// Index i matches item i in cobFeldname and column i in lvErgebnis, because all three are
		/// filled in the same loop.
		/// </summary>
		private System.Collections.ArrayList props;
		#endregion

		/// <summary>
		/// Freigabe aller verwendeten Ressourcen.
		/// </summary>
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit einem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LieferantenKatalogzusammenführungDlg));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.tbManuell = new System.Windows.Forms.TextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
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
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label2,
																					this.tbManuell,
																					this.groupBox3,
																					this.btnZuweisen,
																					this.lvFeldinhalt,
																					this.label1,
																					this.cobFeldname});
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
			this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.cbDublettenLöschen});
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Right;
			this.groupBox3.Location = new System.Drawing.Point(407, 17);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(320, 220);
			this.groupBox3.TabIndex = 1008;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = " Optionen ";
			// 
			// cbDublettenLöschen
			// 
			this.cbDublettenLöschen.Checked = true;
			this.cbDublettenLöschen.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbDublettenLöschen.Location = new System.Drawing.Point(8, 24);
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
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.lvErgebnis});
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
			this.lvErgebnis.Dock = System.Windows.Forms.DockStyle.Top;
			this.lvErgebnis.GridLines = true;
			this.lvErgebnis.Location = new System.Drawing.Point(3, 17);
			this.lvErgebnis.Name = "lvErgebnis";
			this.lvErgebnis.Size = new System.Drawing.Size(724, 63);
			this.lvErgebnis.TabIndex = 1007;
			this.lvErgebnis.View = System.Windows.Forms.View.Details;
			// 
			// LieferantenKatalogzusammenführungDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(730, 375);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBox1,
																		  this.groupBox2});
			this.Name = "LieferantenKatalogzusammenführungDlg";
			this.Text = "Lieferanten Katalogartikel Zusammenführung";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ArtikelzusammenführungDlg_Closing);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Constructor
		/// <summary>
		/// Initialisiert den Dialog
		/// </summary>
		public LieferantenKatalogzusammenführungDlg(ArrayList ids, int master)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// Without a current user the dialog stays empty: masterkatalog is null and no fields
			// are listed.
			if (Benutzerverwaltung.User.Current == null)
				return;

			masterkatalog = new LieferantenkatalogModul.Lieferantenkatalog(master);
			this.ids = ids;
			foreach (int id in ids)
				kataloge.Add(new LieferantenkatalogModul.Lieferantenkatalog(id));

			kataloge.Add(new LieferantenkatalogModul.Lieferantenkatalog(master));

			chFeld.Width = this.lvFeldinhalt.Width - 5;

			props = DublettenModul.Base.Basis.getProperties(masterkatalog, typeof(string), typeof(bool), typeof(decimal), typeof(DateTime));

			// RemoveAt(i--) steps back so the entry that slides into slot i is checked too;
			// removing index 3 moves the old index 4 to 3.
			for (int i = 0; i < props.Count; i++)
				if (((System.Reflection.PropertyInfo)props[i]).Name == "IsNew" ||
					((System.Reflection.PropertyInfo)props[i]).Name == "Modified")
					props.RemoveAt(i--);

			foreach (System.Reflection.PropertyInfo pi in props)
			{
				this.cobFeldname.Items.Add(pi.Name);
				this.lvErgebnis.Columns.Add(pi.Name, 100, HorizontalAlignment.Left);
			}

			Fillergebnis();
		}
		#endregion

		#region Properties
		/// <summary>
		/// The edited master instance, distinct from the unedited copy held last in kataloge.
		/// </summary>
		public LieferantenkatalogModul.Lieferantenkatalog MasterKatalog
		{
			get
			{
				return this.masterkatalog;
			}
		}

		public System.Collections.ArrayList KatalogDubletten
		{
			get
			{
				return this.kataloge;
			}
		}

		/// <summary>
		/// Checked by default in the designer setup.
		/// </summary>
		public bool DublettenLöschen
		{
			get
			{
				return this.cbDublettenLöschen.Checked;
			}
		}
		#endregion

		#region private helper
		/// <summary>
		/// Füllt die ListView für das Ergebnis
		/// </summary>
		private void Fillergebnis()
		{
			lvErgebnis.Items.Clear();
			// One empty string per column gives SubItems an entry for every property, since one
			// column is added per property.
			ListViewItem item = new ListViewItem(new string[this.lvErgebnis.Columns.Count]);
			for (int i = 0; i < props.Count; i++)
				item.SubItems[i].Text = Convert.ToString(((System.Reflection.PropertyInfo)props[i]).GetValue(this.masterkatalog, null));

			lvErgebnis.Items.Add(item);
		}
		#endregion

		#region Events

		private void cobFeldname_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lvFeldinhalt.Items.Clear();
			tbManuell.Clear();
			foreach (LieferantenkatalogModul.Lieferantenkatalog k in this.kataloge)
			{
				ListViewItem item = new ListViewItem(new string[1]);
				// SelectedIndex indexes props directly because the combo items were added in props
				// order.
				item.SubItems[0].Text = Convert.ToString(((System.Reflection.PropertyInfo)props[this.cobFeldname.SelectedIndex]).GetValue(k, null));
				lvFeldinhalt.Items.Add(item);
			}
			// For bool fields the box is disabled, but selecting a row still fills it, so Zuweisen
			// converts that text, such as "True".
			if (((System.Reflection.PropertyInfo)props[this.cobFeldname.SelectedIndex]).PropertyType == typeof(bool))
				tbManuell.Enabled = false;
			else
				tbManuell.Enabled = true;
			// The last row is the master's own value, because the master copy was appended last.
			lvFeldinhalt.Items[lvFeldinhalt.Items.Count - 1].BackColor = System.Drawing.Color.LightGreen;
		}

		private void btnZuweisen_Click(object sender, System.EventArgs e)
		{
			// Exactly one row must be selected, although the assigned value is read from
			// tbManuell, which the user may have edited.
			if (lvFeldinhalt.SelectedItems.Count != 1)
				return;

			Type pt = ((System.Reflection.PropertyInfo)props[this.cobFeldname.SelectedIndex]).PropertyType;
			System.Reflection.PropertyInfo pi = (System.Reflection.PropertyInfo)props[this.cobFeldname.SelectedIndex];
			if (pt == typeof(string))
				pi.SetValue(this.masterkatalog, tbManuell.Text, null);

			if (pt == typeof(int))
				pi.SetValue(this.masterkatalog, Convert.ToInt32(tbManuell.Text), null);

			if (pt == typeof(bool))
				pi.SetValue(this.masterkatalog, Convert.ToBoolean(tbManuell.Text), null);

			// A malformed decimal or date shows a notice and returns before Fillergebnis, so the
			// master and result row stay unchanged.
			try
			{
				if (pt == typeof(decimal))
					pi.SetValue(this.masterkatalog, Convert.ToDecimal(tbManuell.Text), null);

				if (pt == typeof(DateTime))
					pi.SetValue(this.masterkatalog, Convert.ToDateTime(tbManuell.Text), null);
			}
			catch (FormatException)
			{
				WindowsControlLibrary.FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Die Eingabe passt nicht zum Feldtyp."));
				return;
			}

			Fillergebnis();

		}

		private void lvFeldinhalt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvFeldinhalt.SelectedItems.Count != 1)
				return;

			// Copies the chosen value into the manual box so btnZuweisen assigns it.
			this.tbManuell.Text = this.lvFeldinhalt.SelectedItems[0].SubItems[0].Text;

		}

		private void ArtikelzusammenführungDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Removes the master copy appended in the constructor, leaving only the duplicates in
			// KatalogDubletten.
			if (kataloge.Count > 0)
				kataloge.RemoveAt(kataloge.Count - 1);
		}
		#endregion

	}
}
