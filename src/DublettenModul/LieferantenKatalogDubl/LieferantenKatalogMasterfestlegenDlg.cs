/*
 * Shows one row per supplier catalog id and lets the user check exactly one of them as the master.
 * Each row is built from a loaded LieferantenkatalogModul.Lieferantenkatalog and tagged with its
 * ID. The caller can then read the checked row's Tag through the public lvMasters list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace DublettenModul.LieferantenKatalogDubl
{
	/// <summary>
	/// Dialog zum Auswählen des MasterLieferantenKataloges
	/// </summary>
	public class LieferantenKatalogMasterfestlegenDlg : WindowsControlLibrary.FenvitoDialog
	{
		private System.Windows.Forms.ColumnHeader chbestnr;
		private System.Windows.Forms.ColumnHeader chbezeichnung;
		private System.Windows.Forms.ColumnHeader chliefnr;
		private System.Windows.Forms.ColumnHeader chlief;
		private System.Windows.Forms.ColumnHeader chbezeicnung2;
		private System.Windows.Forms.ColumnHeader chartnr;
		public System.Windows.Forms.ListView lvMasters;
		private System.Windows.Forms.ColumnHeader chhersteller;
		private System.Collections.ArrayList master;		

		private void InitializeComponent()
		{
			this.lvMasters = new System.Windows.Forms.ListView();
			this.chbestnr = new System.Windows.Forms.ColumnHeader();
			this.chbezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chliefnr = new System.Windows.Forms.ColumnHeader();
			this.chlief = new System.Windows.Forms.ColumnHeader();
			this.chbezeicnung2 = new System.Windows.Forms.ColumnHeader();
			this.chartnr = new System.Windows.Forms.ColumnHeader();
			this.chhersteller = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvMasters
			// 
			this.lvMasters.CheckBoxes = true;
			this.lvMasters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.chbestnr,
																						this.chbezeichnung,
																						this.chliefnr,
																						this.chlief,
																						this.chbezeicnung2,
																						this.chartnr,
																						this.chhersteller});
			this.lvMasters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMasters.GridLines = true;
			this.lvMasters.Location = new System.Drawing.Point(0, 0);
			this.lvMasters.Name = "lvMasters";
			this.lvMasters.Size = new System.Drawing.Size(650, 223);
			this.lvMasters.TabIndex = 1001;
			this.toolTip.SetToolTip(this.lvMasters, "Bitte einen Datensatz auswählen (Check Box)");
			this.lvMasters.View = System.Windows.Forms.View.Details;
			this.lvMasters.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvMasters_ItemCheck);
			// 
			// chbestnr
			// 
			this.chbestnr.Text = "Bestell Nr";
			this.chbestnr.Width = 70;
			// 
			// chbezeichnung
			// 
			this.chbezeichnung.Text = "Bezeichnung";
			this.chbezeichnung.Width = 130;
			// 
			// chliefnr
			// 
			this.chliefnr.Text = "Lieferant Nr";
			this.chliefnr.Width = 80;
			// 
			// chlief
			// 
			this.chlief.Text = "Lieferant";
			this.chlief.Width = 100;
			// 
			// chbezeicnung2
			// 
			this.chbezeicnung2.Text = "Bezeichnung 2";
			this.chbezeicnung2.Width = 100;
			// 
			// chartnr
			// 
			this.chartnr.Text = "Artikel Nr";
			this.chartnr.Width = 70;
			// 
			// chhersteller
			// 
			this.chhersteller.Text = "Hersteller";
			this.chhersteller.Width = 96;
			// 
			// LieferantenKatalogMasterfestlegenDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(650, 263);
			this.Controls.Add(this.lvMasters);
			this.Name = "LieferantenKatalogMasterfestlegenDlg";
			this.Text = "Master festlegen";
			this.Controls.SetChildIndex(this.lvMasters, 0);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="master">ArrayList: IDs der Lieferantenkatalogs für die Festlegung des Masters</param>
		public LieferantenKatalogMasterfestlegenDlg(ArrayList master)
		{
			InitializeComponent();
			this.master = new ArrayList();
			// Stores a shallow copy, so later changes to the caller's list do not alter this
			// field.
			this.master = (ArrayList) master.Clone();
			foreach(int ii in master)
			{
                lvMasters.Items.Add(lviFüllen(ii));
			}

		}

		/// <summary>
		/// Einfügen der Daten in die ListView-Items, Zuweisung der Tags, Backcolors.
		/// </summary>
		/// <param name="id">ID des Lieferantenkataloges</param>
		/// <returns>Fertiger ListViewItem</returns>
		private ListViewItem lviFüllen(int id)
		{
			LieferantenkatalogModul.Lieferantenkatalog lika = new LieferantenkatalogModul.Lieferantenkatalog(id);
			// One empty subitem per column; each value is placed by its header's Index, so the
			// mapping follows the column order set in InitializeComponent.
			ListViewItem lvi = new ListViewItem(new string[lvMasters.Columns.Count]);
			if (lika != null)
			{
				// When Artikel is null, the article number cell stays empty.
				if (lika.Artikel != null)
				{
					lvi.SubItems[this.chartnr.Index].Text = lika.Artikel.Artikelnummer;
				}
				lvi.SubItems[this.chbestnr.Index].Text   = lika.Bestellnummer;
				lvi.SubItems[this.chbezeichnung.Index].Text = lika.Bezeichnung1;
				lvi.SubItems[this.chbezeicnung2.Index].Text = lika.Bezeichnung2;
				lvi.SubItems[this.chhersteller.Index].Text = lika.Hersteller;
				lvi.SubItems[this.chlief.Index].Text = lika.Lieferant.FirmBez1;
				lvi.SubItems[this.chliefnr.Index].Text = lika.Lieferant.Nummer.ToString();
				// The tag carries the catalog ID for whoever reads the checked row.
				lvi.Tag = lika.ID;
			}
			else
			{
				lvi.BackColor = Color.Gray;
				lvi.Tag = null;
			}
			return lvi;

		}

		/// <summary>
		/// CheckBoxen lassen sich nur einmal checken bzw. unchecken, können nur einmal gecheckt werden.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvMasters_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// Keeps at most one row checked: whenever a row's check state is about to change,
			// every other checked row is unchecked, so checking row 2 while row 0 is checked
			// clears row 0.
			for (int i=0;i<lvMasters.Items.Count;i++)
			{
				if (lvMasters.Items[i].Checked == true && lvMasters.Items[i].Index != e.Index)
				{
					lvMasters.Items[i].Checked = false;
				}
			}
		}
	}
}
