/*
 * Asks the user for a quantity, in the article's PPS unit, to withdraw from or return to a stock
 * object. The constructor takes its texts and upper limit from the stock object and article. For a
 * withdrawal it locks the form to a small fixed size and hides the list. For a return it fills the
 * list with a "new stock object" row plus the related stock objects, and checks one row. After the
 * dialog closes, the caller reads Entnahmemenge, Komplettentnahme and, for returns, EinlagerLEO.
 * The isLoading flag keeps the check handler from enforcing single selection while the list is
 * filled and while that handler changes checks itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LagerModul;
using WindowsControlLibrary;
using Fenvito;
using Fenvito.Globalization;
using ArtikelModul;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	public class ButtonZuordnung
	{
		public System.Windows.Forms.Button ControlButton;
		public System.Windows.Forms.Button ParentButton;
		public bool OnlyUnAble;
	}

	public class ChargenmengeDialog : FenvitoDialog
	{
		private FenvitoCheckBox cbKomplett;
		private DecimalTextBox dtbMenge;
		private FenvitoLabel laMenge;
		private FenvitoLabel laGesamt;
		private System.ComponentModel.IContainer components;
		private GroupBox groupBox1;
		private FenvitoLabel lbHinweis;
		private WindowsControlLibrary.FenvitoListView lvLeos;
		private System.Windows.Forms.ColumnHeader chReststücknummer;
		private System.Windows.Forms.ColumnHeader chArtikelnummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chMengePPS;
		private System.Windows.Forms.ColumnHeader chLänge;
		private System.Windows.Forms.ColumnHeader chBreite;
		private System.Windows.Forms.ColumnHeader chHöhe;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.ColumnHeader chSeriennummer;
		private System.Windows.Forms.ColumnHeader chChargennummer;
		private System.Windows.Forms.ColumnHeader chZeichnungsnummer;
		private System.Windows.Forms.ColumnHeader chEinkauf;
		/// <summary>
		/// Starts as true, so check events raised during construction only record einlagerLEO.
		/// </summary>
		private bool isLoading = true;
		private LagerEinzelobjekt einlagerLEO;
		private FenvitoEinrichtung einrichtung;

		public ChargenmengeDialog(LagerEinzelobjekt leo, Artikel artikel, bool entnahme)
		{
			InitializeComponent();

			// With a null leo the dialog keeps its designer values, including the MinValue and
			// MaxValue limits. isLoading stays true, so single selection is never enforced.
			if (leo == null)
			{
				return;
			}
			einrichtung = FenvitoEinrichtung.GetEinrichtung();

			if (entnahme)
			{
				lbHinweis.Visible = false;
				lvLeos.Visible = false;
				// Minimum, current and maximum size are all set to the same value, so the
				// withdrawal form cannot be resized.
				MinimumSize = new System.Drawing.Size(511, 180);
				Size = new System.Drawing.Size(511, 180);
				MaximumSize = new System.Drawing.Size(511, 180);
				Text = Sprachtools.Translate((String.IsNullOrEmpty(leo.Charge) ? "Entnahme für {0}" : "Entnahme für {0} Charge {1}"), artikel.Artikelnummer, leo.Charge);
				laMenge.Text = artikel.BasisArtikel.PPSEinheit.MatchCode + " " + Sprachtools.Translate("entnehmen");
				cbKomplett.Text = String.IsNullOrEmpty(leo.Charge) ? Sprachtools.Translate("alle entnehmen") : Sprachtools.Translate("komplette Charge entnehmen");
				laGesamt.Text = Sprachtools.Translate((String.IsNullOrEmpty(leo.Charge) ? "Welche Menge soll von der Zeichnungsnummer entnommen werden?" : "Welche Menge soll von der Charge entnommen werden?") +
				                                      "\r\nDie maximale Entnahmemenge beträgt {0}",
					artikel.BasisArtikel.VkEinheitZuPpsEinheit(leo.Menge).ToString("n" + einrichtung.MengenAnzeigeMinNKS) + " " + artikel.BasisArtikel.PPSEinheit.MatchCode);
			}
			else
			{
				Text = Sprachtools.Translate((String.IsNullOrEmpty(leo.Charge) ? "Rückgabe für {0}" : "Rückgabe für {0} Charge {1}"), artikel.Artikelnummer, leo.Charge);
				laMenge.Text = artikel.BasisArtikel.PPSEinheit.MatchCode + " " + Sprachtools.Translate("zurückgeben");
				cbKomplett.Text = String.IsNullOrEmpty(leo.Charge) ? Sprachtools.Translate("alle zurückgeben") : Sprachtools.Translate("komplette Charge zurückgeben");
				laGesamt.Text = Sprachtools.Translate((String.IsNullOrEmpty(leo.Charge) ? "Welche Menge soll von der Zeichnungsnummer zurückgegeben werden?" : "Welche Menge soll von der Charge zurückgegeben werden?")
				                                      + "\r\nDie maximale Rückgabemenge beträgt {0}",
					artikel.BasisArtikel.VkEinheitZuPpsEinheit(leo.Menge).ToString("n" + einrichtung.MengenAnzeigeMinNKS) + " " + artikel.BasisArtikel.PPSEinheit.MatchCode);
				lvLeos.BeginUpdate();
				ListViewItem item;
				// The item gets one empty string per column, so its SubItems can be indexed by
				// each column header's Index.
				item = new ListViewItem(new String[lvLeos.Columns.Count]);
				// This row has no Tag. Checking it sets einlagerLEO to null, which stands for a
				// new stock object.
				item.SubItems[chReststücknummer.Index].Text = Sprachtools.Translate("Neues Lagerobjekt");
				lvLeos.Items.AddOptimiert(item);
				List<LagerEinzelobjekt> liste = LagerEinzelobjekt.GetVerwandteLagereinzelobjekte(leo, LEOTyp.LagerEinzelobjekt);
				foreach (LagerEinzelobjekt l in liste)
				{
					item = new System.Windows.Forms.ListViewItem(new String[lvLeos.Columns.Count]);
					item.Tag = l;
					item.SubItems[chBezeichnung.Index].Text = l.Bezeichnung;
					item.SubItems[chMenge.Index].Text = Format.NKSMinAnzeige(l.Menge) + " " + artikel.BasisArtikel.VKEinheit;
					item.SubItems[chMengePPS.Index].Text = Format.NKSMinAnzeige(artikel.BasisArtikel.VkEinheitZuPpsEinheit(l.Menge)) + " " + ((object) artikel.BasisArtikel.PPSEinheit).ToString();
					item.SubItems[chSeriennummer.Index].Text = l.Serial;
					item.SubItems[chChargennummer.Index].Text = l.Charge;
					item.SubItems[chZeichnungsnummer.Index].Text = l.Zeichnungsnummer;
					// Shows the purchase date if there is one, otherwise the manufacturing date,
					// otherwise an empty string.
					item.SubItems[chEinkauf.Index].Text = ((l.EinkaufsDatum != null) ? l.EinkaufsDatum.Date.ToShortDateString() : ((l.HerstellungsDatum != null) ? l.HerstellungsDatum.Date.ToShortDateString() : ""));
					if (lvLeos.Columns.Contains(chArtikelnummer))
					{
						item.SubItems[chArtikelnummer.Index].Text = artikel.Artikelnummer;
					}
				     
					// The first tracking mode set to LagerPlusVerkauf wins, checked in the order
					// serial number, charge, drawing number. If none is set, the Typ cell stays
					// empty.
					if (artikel.BasisArtikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf) item.SubItems[chTyp.Index].Text = "Seriennummer";
					else if (artikel.BasisArtikel.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf) item.SubItems[chTyp.Index].Text = "Charge";
					else if (artikel.BasisArtikel.ZeichnungsNrVerw == ZeichnungsNrVerw.LagerPlusVerkauf) item.SubItems[chTyp.Index].Text = "Zeichnungsnummer";
					lvLeos.Items.AddOptimiert(item);
				}
				lvLeos.Items.ShowAddedListViewItems();
				lvLeos.EndUpdate();
				// Checks the first related object if one exists, otherwise the new-object row. For
				// example, with 3 items the index is Min(1, 2) = 1; with only the new row it is
				// Min(1, 0) = 0. Because isLoading is still true, the handler only stores the Tag.
				lvLeos.Items[Math.Min(1, lvLeos.Items.Count - 1)].Checked = true;
			}

			// From here on, check changes made by the user go through the single-selection logic
			// in lvLeos_ItemChecked.
			isLoading = false;
			dtbMenge.MinValue = 0;
			dtbMenge.MaxValue = artikel.BasisArtikel.VkEinheitZuPpsEinheit(leo.Menge);
		}

		/// <summary>
		/// The value is in the PPS unit and lies between 0 and the converted stock quantity.
		/// </summary>
		public decimal Entnahmemenge { get { return dtbMenge.Value; } }

		public bool Komplettentnahme { get { return cbKomplett.Checked; } }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void cbKomplett_CheckedChanged(object sender, EventArgs e)
		{
			if (cbKomplett.Checked)
			{
				// Checking the box fills in the maximum and locks the field. Unchecking unlocks
				// the field but keeps the value.
				dtbMenge.Value = dtbMenge.MaxValue;
				dtbMenge.Protected = true;
			}
			else
				dtbMenge.Protected = false;
		}

		public LagerEinzelobjekt EinlagerLEO { get { return einlagerLEO; } }

		/// <summary>
		/// A checked item's Tag becomes einlagerLEO, which is null for the new-object row. The loop
		/// then checks only e.Item and unchecks every other row. isLoading stops the ItemChecked
		/// events raised by these changes from running the loop again. If the user unchecks the
		/// single checked row, that row is checked again, so exactly one row always stays checked.
		/// </summary>
		private void lvLeos_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (e.Item.Checked)
				einlagerLEO = e.Item.Tag as LagerEinzelobjekt;
			if (isLoading)
				return;
			isLoading = true;
			bool check = false;
			foreach (ListViewItem item in lvLeos.Items)
			{
				check = e.Item == item;
				if (item.Checked != check)
					item.Checked = check;
			}
			isLoading = false;
		}

		/// <summary>
		/// The shortcut keys for save, new entry and list save all close the dialog with OK. Every
		/// other key goes to the base handling.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Speichern) ||
			    keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Neuanlage) ||
			    keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.ListenSpeichern))
			{
				DialogResult = System.Windows.Forms.DialogResult.OK;
				Close();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		#region Vom Designer generierter Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.cbKomplett = new WindowsControlLibrary.FenvitoCheckBox();
            this.dtbMenge = new WindowsControlLibrary.DecimalTextBox();
            this.laMenge = new WindowsControlLibrary.FenvitoLabel();
            this.laGesamt = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvLeos = new WindowsControlLibrary.FenvitoListView();
            this.chReststücknummer = new System.Windows.Forms.ColumnHeader();
            this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chMengePPS = new System.Windows.Forms.ColumnHeader();
            this.chLänge = new System.Windows.Forms.ColumnHeader();
            this.chBreite = new System.Windows.Forms.ColumnHeader();
            this.chHöhe = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chSeriennummer = new System.Windows.Forms.ColumnHeader();
            this.chChargennummer = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            this.chEinkauf = new System.Windows.Forms.ColumnHeader();
            this.lbHinweis = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbKomplett
            // 
            this.cbKomplett.Location = new System.Drawing.Point(259, 83);
            this.cbKomplett.Name = "cbKomplett";
            this.cbKomplett.Size = new System.Drawing.Size(237, 19);
            this.cbKomplett.TabIndex = 0;
            this.cbKomplett.Text = "komplette Charge entnehmen";
            this.cbKomplett.UseVisualStyleBackColor = true;
            this.cbKomplett.CheckedChanged += new System.EventHandler(this.cbKomplett_CheckedChanged);
            // 
            // dtbMenge
            // 
            this.dtbMenge.Location = new System.Drawing.Point(7, 81);
            this.dtbMenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbMenge.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbMenge.Name = "dtbMenge";
            this.dtbMenge.Size = new System.Drawing.Size(100, 21);
            this.dtbMenge.TabIndex = 1;
            this.dtbMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // laMenge
            // 
            this.laMenge.Location = new System.Drawing.Point(113, 81);
            this.laMenge.Name = "laMenge";
            this.laMenge.Size = new System.Drawing.Size(138, 21);
            this.laMenge.TabIndex = 2;
            this.laMenge.Text = "entnehmen";
            this.laMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laGesamt
            // 
            this.laGesamt.Location = new System.Drawing.Point(8, 16);
            this.laGesamt.Name = "laGesamt";
            this.laGesamt.Size = new System.Drawing.Size(488, 52);
            this.laGesamt.TabIndex = 3;
            this.laGesamt.Text = "Label";
            this.laGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvLeos);
            this.groupBox1.Controls.Add(this.lbHinweis);
            this.groupBox1.Controls.Add(this.laGesamt);
            this.groupBox1.Controls.Add(this.cbKomplett);
            this.groupBox1.Controls.Add(this.dtbMenge);
            this.groupBox1.Controls.Add(this.laMenge);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(505, 285);
            this.groupBox1.TabIndex = 1001;
            this.groupBox1.TabStop = false;
            // 
            // lvLeos
            // 
            this.lvLeos.AllowColumnReorder = true;
            this.lvLeos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvLeos.BackColor = System.Drawing.SystemColors.Window;
            this.lvLeos.CheckBoxes = true;
            this.lvLeos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chReststücknummer,
            this.chArtikelnummer,
            this.chBezeichnung,
            this.chMenge,
            this.chMengePPS,
            this.chLänge,
            this.chBreite,
            this.chHöhe,
            this.chTyp,
            this.chSeriennummer,
            this.chChargennummer,
            this.chZeichnungsnummer,
            this.chEinkauf});
            this.lvLeos.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLeos.FullRowSelect = true;
            this.lvLeos.GridLines = true;
            this.lvLeos.HideSelection = false;
            this.lvLeos.Location = new System.Drawing.Point(8, 136);
            this.lvLeos.Name = "lvLeos";
            this.lvLeos.Protected = false;
            this.lvLeos.Size = new System.Drawing.Size(489, 142);
            this.lvLeos.TabIndex = 10;
            this.lvLeos.UseCompatibleStateImageBehavior = false;
            this.lvLeos.View = System.Windows.Forms.View.Details;
            this.lvLeos.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvLeos_ItemChecked);
            // 
            // chReststücknummer
            // 
            this.chReststücknummer.Text = "Reststücknr.";
            this.chReststücknummer.Width = 120;
            // 
            // chArtikelnummer
            // 
            this.chArtikelnummer.Text = "Artikelnr.";
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 100;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            // 
            // chMengePPS
            // 
            this.chMengePPS.Text = "Menge in PPS-Einheit";
            // 
            // chLänge
            // 
            this.chLänge.Text = "Länge";
            // 
            // chBreite
            // 
            this.chBreite.Text = "Breite";
            // 
            // chHöhe
            // 
            this.chHöhe.Text = "Höhe";
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 120;
            // 
            // chSeriennummer
            // 
            this.chSeriennummer.Text = "Seriennr.";
            this.chSeriennummer.Width = 120;
            // 
            // chChargennummer
            // 
            this.chChargennummer.Text = "Chargennr.";
            this.chChargennummer.Width = 120;
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichnungsnr.";
            this.chZeichnungsnummer.Width = 120;
            // 
            // chEinkauf
            // 
            this.chEinkauf.Text = "Lagereingangsdatum";
            // 
            // lbHinweis
            // 
            this.lbHinweis.Location = new System.Drawing.Point(8, 112);
            this.lbHinweis.Name = "lbHinweis";
            this.lbHinweis.Size = new System.Drawing.Size(488, 24);
            this.lbHinweis.TabIndex = 4;
            this.lbHinweis.Text = "Wählen Sie aus, welchem Lagerobjekt die Rückgabemenge hinzugefügt wird.";
            this.lbHinweis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ChargenmengeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(505, 325);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximumSize = new System.Drawing.Size(1024, 750);
            this.MinimumSize = new System.Drawing.Size(511, 350);
            this.Name = "ChargenmengeDialog";
            this.Text = "Chargenmenge";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
			#endregion
		}
}
