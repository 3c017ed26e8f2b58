/*
 * Lists articles by ID in a check-box list view, one row each, and lets at most one row stay
 * checked, so a caller can read the single chosen master from lvMasters.CheckedItems and its Tag
 * after the dialog closes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using ArtikelModul;
using Fenvito.Data;



namespace DublettenModul.ArtikelDubl
{
	/// <summary>
	/// Summary description for ArtikelMasterfestlegenDlg.
	/// </summary>
	public class ArtikelMasterfestlegenDlg : FenvitoDialog
	{
		public ListView lvMasters;
		private System.Windows.Forms.ColumnHeader chnummer1;
		private System.Windows.Forms.ColumnHeader chNummer2;
		private System.Windows.Forms.ColumnHeader chBez1;
		private System.Windows.Forms.ColumnHeader chBez2;
		private ArrayList master;

		private void InitializeComponent()
		{
			this.lvMasters = new System.Windows.Forms.ListView();
			this.chnummer1 = new System.Windows.Forms.ColumnHeader();
			this.chNummer2 = new System.Windows.Forms.ColumnHeader();
			this.chBez1 = new System.Windows.Forms.ColumnHeader();
			this.chBez2 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvMasters
			// 
			this.lvMasters.CheckBoxes = true;
			this.lvMasters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.chnummer1,
																						this.chNummer2,
																						this.chBez1,
																						this.chBez2});
			this.lvMasters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMasters.GridLines = true;
			this.lvMasters.Location = new System.Drawing.Point(0, 0);
			this.lvMasters.Name = "lvMasters";
			this.lvMasters.Size = new System.Drawing.Size(474, 207);
			this.lvMasters.TabIndex = 1001;
			this.toolTip.SetToolTip(this.lvMasters, "Bitte einen Datensatz auswählen (Check Box)");
			this.lvMasters.View = System.Windows.Forms.View.Details;
			this.lvMasters.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvMasters_ItemCheck);
			// 
			// chnummer1
			// 
			this.chnummer1.Text = "Nummer 1";
			this.chnummer1.Width = 102;
			// 
			// chNummer2
			// 
			this.chNummer2.Text = "Nummer 2";
			this.chNummer2.Width = 103;
			// 
			// chBez1
			// 
			this.chBez1.Text = "Bezeichnung 1";
			this.chBez1.Width = 129;
			// 
			// chBez2
			// 
			this.chBez2.Text = "Bezeichnung 2";
			this.chBez2.Width = 136;
			// 
			// ArtikelMasterfestlegenDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(474, 247);
			this.Controls.Add(this.lvMasters);
			this.Name = "ArtikelMasterfestlegenDlg";
			this.Text = "Master festlegen";
			this.Controls.SetChildIndex(this.lvMasters, 0);
			this.ResumeLayout(false);

		}

		public ArtikelMasterfestlegenDlg(ArrayList master)
		{
			InitializeComponent();
			this.master = new ArrayList();
			this.master = (ArrayList)master.Clone();

			// Each element of master must be a boxed int, because the foreach casts every element
			// to int.
			foreach (int i in master)
			{
				this.lvMasters.Items.Add(lviFüllen(i));
			}
		}

		private ListViewItem lviFüllen(int id)
		{
			BasisArtikel artikel = new BasisArtikel(Benutzerverwaltung.User.Current, id);
			// One empty string per column is passed so that each SubItem exists and can be
			// addressed by its column header's Index.
			ListViewItem item = new ListViewItem(new string[this.lvMasters.Columns.Count]);

			if (artikel != null)
			{
				item.SubItems[this.chnummer1.Index].Text = artikel.DefaultVariante.Artikelnummer;
				item.SubItems[this.chNummer2.Index].Text = artikel.DefaultVariante.Artikelnummer2;
				item.SubItems[this.chBez1.Index].Text = artikel.DefaultVariante.Bezeichnung;
				item.SubItems[this.chBez2.Index].Text = artikel.DefaultVariante.Beschreibung;
				// Tag carries the article ID that callers read back from the checked item.
				item.Tag = artikel.ID;
			}
			else
			{
				item.BackColor = Color.Gray;
				item.Tag = null;
			}
			return item;
		}

		private void lvMasters_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			for (int i = 0; i < this.lvMasters.Items.Count; i++)
			{
				// Unchecks every other checked row, so a new check replaces the previous one and
				// at most one row remains checked.
				if (this.lvMasters.Items[i].Checked && this.lvMasters.Items[i].Index != e.Index)
				{
					this.lvMasters.Items[i].Checked = false;
				}
			}
		}


	}
}
