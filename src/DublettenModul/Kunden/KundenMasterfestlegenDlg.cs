/*
 * Lets the user pick one customer out of a group of duplicates as the master. Each given customer
 * ID becomes a row showing number, company, town and street. The check boxes are made to act as a
 * single choice. Each row keeps its customer ID in its Tag, so a caller can read the checked row
 * of the public lvMasters to learn the chosen customer.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GeschäftspartnerModul;
using KundenModul;
using WindowsControlLibrary;

namespace DublettenModul.Kunden
{
	/// <summary>
	/// Zusammenfassung für AnsichtNeuProduktVorlage.
	/// </summary>
	public class KundenMasterfestlegenDlg : FenvitoDialog
	{
		#region Attribute
		private System.Windows.Forms.ColumnHeader chFirma1;
		private System.Windows.Forms.ColumnHeader chOrt;
		private System.Windows.Forms.ColumnHeader chstrasse;

		//Liste mit allen zu ändernden ArtikelIDs
		private ArrayList master;
		private System.Windows.Forms.ColumnHeader chnummer;
		
		public System.Windows.Forms.ListView lvMasters;

		/// <summary>
		/// Initialisiert Dialog für Festlegung des Masters für die Kundendubletten
		/// </summary>
		/// <param name="master">Erlaubte Artikel aus denen der Master ausgewählt werden kann</param>
		public KundenMasterfestlegenDlg(ArrayList master)
		{
			//
			// Required for Windows Form Designer support
			//  Kundennr.	Firma1	Ort Straße
			InitializeComponent();
			
			this.master = new ArrayList();
			// This is a separate copy, so later changes to the caller's list do not alter it. One
			// Kunden object is built per ID to fill its row.
			this.master = (ArrayList) master.Clone();
			foreach (int kd_id in master)
				lvMasters.Items.Add(lviFüllen(new KundenModul.Kunden(kd_id)));
		}
		
		#endregion 

		private void InitializeComponent ()
		{
            this.lvMasters = new System.Windows.Forms.ListView();
            this.chnummer = new System.Windows.Forms.ColumnHeader();
            this.chFirma1 = new System.Windows.Forms.ColumnHeader();
            this.chOrt = new System.Windows.Forms.ColumnHeader();
            this.chstrasse = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lvMasters
            // 
            this.lvMasters.CheckBoxes = true;
            this.lvMasters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chnummer,
            this.chFirma1,
            this.chOrt,
            this.chstrasse});
            this.lvMasters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMasters.GridLines = true;
            this.lvMasters.Location = new System.Drawing.Point(0, 0);
            this.lvMasters.Name = "lvMasters";
            this.lvMasters.Size = new System.Drawing.Size(362, 207);
            this.lvMasters.TabIndex = 1001;
            this.toolTip.SetToolTip(this.lvMasters, "Bitte einen Datensatz auswählen (Check Box)");
            this.lvMasters.View = System.Windows.Forms.View.Details;
            // The list's check boxes, not row selection, carry the choice. This handler keeps one
            // box set at a time.
            this.lvMasters.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvMasters_ItemCheck);
            // 
            // chnummer
            // 
            this.chnummer.Text = "Nummer";
            this.chnummer.Width = 61;
            // 
            // chFirma1
            // 
            this.chFirma1.Text = "Firma1";
            this.chFirma1.Width = 104;
            // 
            // chOrt
            // 
            this.chOrt.Text = "Ort";
            this.chOrt.Width = 99;
            // 
            // chstrasse
            // 
            this.chstrasse.Text = "Straße";
            this.chstrasse.Width = 94;
            // 
            // KundenMasterfestlegenDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(362, 247);
            this.Controls.Add(this.lvMasters);
            this.Name = "KundenMasterfestlegenDlg";
            this.Text = "Master festlegen";
            // Index 0 puts the list first in the z-order, so it docks last and Fill takes only the
            // space that other docked controls leave.
            this.Controls.SetChildIndex(this.lvMasters, 0);
            this.ResumeLayout(false);
        }
		
		/// <summary>
		/// Füllt ListViewItem mit Information
		/// </summary>
		/// <param name="kd"></param>
		/// <returns></returns>
		private ListViewItem lviFüllen (KundenModul.Kunden kd)
		{
			// An array sized to the column count creates one subitem per column up front, so the
			// indexed writes below stay in range. Writing by each header's Index keeps the values
			// aligned with their columns if the column order changes.
			ListViewItem lvi = new ListViewItem(new string[lvMasters.Columns.Count]);

			lvi.SubItems[chnummer.Index].Text		= kd.Nummer.ToString();
			lvi.SubItems[chFirma1.Index].Text		= kd.FirmBez1;
			lvi.SubItems[chOrt.Index].Text	= kd.Anschrift.Ort;
			lvi.SubItems[chstrasse.Index].Text		= kd.Anschrift.Straße;
			// The customer ID travels with the row, so the checked item alone identifies the
			// chosen master.
			lvi.Tag											= kd.ID;
			return lvi;
		}

		/// <summary>
		/// ItemCheck fires before the box changes, so the clicked item still has its old state and
		/// is skipped by its index. For example, with row 0 checked, checking row 2 unchecks row 0,
		/// and then row 2 becomes checked. Unchecking row 0 here raises ItemCheck again, and that
		/// call finds no other checked row.
		/// </summary>
		private void lvMasters_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			for (int i=0; i<lvMasters.Items.Count;i++)
			{
				if (lvMasters.Items[i].Checked && lvMasters.Items[i].Index != e.Index)
				{
					lvMasters.Items[i].Checked = false;
				}
			}
		}
	}
}
