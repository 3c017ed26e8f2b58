/*
 * Lets the user pick a supplier, or one specific price, for a material or assembly, working from a
 * list of supplier catalog entries. The constructor reads number formats, converts the PPS
 * quantity, builds the designer controls, restores two per-user checkbox settings and then fills
 * two radio lists that sit on the same spot: rlvLieferanten with one row per supplier, and
 * rlvRabatte with one row per price. The cbPreiseEinzeln checkbox decides which list is visible
 * and which one the LieferantenZuordnung getter reads. The row marked with ImageIndex 1 is the
 * current choice in each list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using Fenvito;
using Fenvito.Globalization;
using ArtikelModul.Rabatte;
namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
    public partial class LieferantenAuswahlDialog : FenvitoDialog
    {
        /// <summary>
        /// Article the lists are built for; also the value the picker is reset to whenever its
        /// content changes.
        /// </summary>
        private ArtikelModul.Artikel artikel;
        /// <summary>
        /// Supplier ID that gets the initial mark, if it occurs among the catalog entries.
        /// </summary>
        private int defaultLieferant;
        /// <summary>
        /// Number format strings ("n" plus a configured count of decimal places) for prices, EK
        /// quantities and PPS quantities.
        /// </summary>
        private string curnks;
        private string nks;
        private string nkspps;
        /// <summary>
        /// The requested quantity in the article's EK unit, derived from ppsmengeWE in the
        /// constructor.
        /// </summary>
        private decimal ekmengeWert;
        /// <summary>
        /// Created and laid out in InitializeComponent; each row's Tag holds a
        /// LieferantenModul.Lieferant.
        /// </summary>
        FenvitoRadioListView rlvLieferanten;
        /// <summary>
        /// Copy of the requested quantity converted to the article's PPS unit; its unit text is
        /// appended to every PPS quantity cell.
        /// </summary>
        private WertEinheit ppsmengeWE;
        /// <summary>
        /// Builds only the controls: artikel stays null and both lists stay empty.
        /// </summary>
        public LieferantenAuswahlDialog()
        {
            InitializeComponent();
        }
        public LieferantenAuswahlDialog(LieferantenkatalogModul.Lieferantenkatalog[] lieferantenKatalog, 
            ArtikelModul.Artikel artikel, string text, int defaultLieferantID, bool baugruppe, WertEinheit pps_menge)
        {
            // These fields must be set before InitLieferantenListBox runs, because every formatted
            // cell uses them.
            curnks = "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS;
            nks = "n" + FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS;
            nkspps = "n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
            defaultLieferant = defaultLieferantID;
            // The quantity is copied before ConvertTo, so the caller's pps_menge object is not
            // converted in place.
            ppsmengeWE = new WertEinheit(pps_menge);
            ppsmengeWE.ConvertTo(artikel.BasisArtikel.PPSEinheit);
            ekmengeWert = artikel.BasisArtikel.PpsEinheitZuEkEinheit(ppsmengeWE.Wert);
            InitializeComponent();
            // The array is indexed by each header's Index, so it stays correct if the column order
            // in the designer changes.
            FenvitoColumnTypes[] lvCT = new FenvitoColumnTypes[rlvRabatte.Columns.Count];
            lvCT[chrLieferant.Index] = FenvitoColumnTypes.STRING;
            lvCT[chrMengeEK.Index] = FenvitoColumnTypes.DECIMAL_NKS;
            lvCT[chrMengePPS.Index] = FenvitoColumnTypes.DECIMAL3;
            lvCT[chrPro.Index] = FenvitoColumnTypes.DECIMAL_NKS;
            lvCT[chrPreis.Index] = FenvitoColumnTypes.DECIMAL_NKS;
            lvCT[chrPreisProPPS.Index] = FenvitoColumnTypes.DECIMAL_NKS;
            lvCT[chrLieferzeit.Index] = FenvitoColumnTypes.DECIMAL3;
            lvCT[chrBis.Index] = FenvitoColumnTypes.DATE;
            lvCT[chrVon.Index] = FenvitoColumnTypes.DATE;
            lvCT[chrBemerkungen.Index] = FenvitoColumnTypes.STRING;
            lvCT[chrKatalogartikel.Index] = FenvitoColumnTypes.STRING;
            this.rlvRabatte.SetColumnTypes(lvCT);
            // Both Checked values are set before the handlers are attached, so restoring them
            // neither writes the settings back nor runs the visibility swap; visibility is
            // therefore set by hand here.
            cbPreiseEinzeln.Checked = PreiseEinzelnChecked;
            if (cbPreiseEinzeln.Checked)
                rlvLieferanten.Visible = false;
            else
                rlvRabatte.Visible = false;
            cbFesterLieferant.Checked = Benutzerverwaltung.User.Current.GetBoolValue(this.GetType(), "FesterLieferant", true);
            cbPreiseEinzeln.CheckedChanged += new EventHandler(cbPreiseEinzeln_CheckedChanged);
            cbFesterLieferant.CheckedChanged += new EventHandler(cbFesterLieferant_CheckedChanged);
            if (baugruppe)
                fenvitoLabel2.Text = "Lieferantenauswahl für die Baugruppe";
            this.artikel = artikel;
            // Turning the guard off keeps the ContentChanged handler from acting on this first
            // assignment.
            artikelLieferantenPicker1_ContentChanged_active = false;
            artikelLieferantenPicker1.Artikel = artikel;
            artikelLieferantenPicker1_ContentChanged_active = true;
            // Must run after this.artikel is set, because the rows read its EKP and conversion
            // factors.
            InitLieferantenListBox(lieferantenKatalog);
            Materialbezeichnung = text;
        }

        /// <summary>
        /// Fills both lists from the catalog entries and marks and selects the default supplier.
        /// Rows in rlvRabatte carry a LieferantenZuordnung in Tag; the manual EKP row carries null.
        /// </summary>
        private void InitLieferantenListBox( LieferantenkatalogModul.Lieferantenkatalog[] lieferantenKatalog)
        {
            bool hasLieferant = false;
            bool aktivItemSelected = false;
            ListViewItem aktivItem = null;
            // A manual purchase price adds one leading row. Its PPS price divides by
            // FaktorVkZuPPS, or by 1 when that factor is zero or less: EKP 10 with factor 4 shows
            // 2.5.
            if (artikel.EKPmanuell > 0)
            {
                ListViewItem ekpItem = new ListViewItem(new string[rlvRabatte.Columns.Count]);
                ekpItem.SubItems[chrLieferant.Index].Text = "EKP manuell";
                ekpItem.SubItems[chrBemerkungen.Index].Text = Sprachtools.Translate("manueller EKP aus Artikelstamm");
                ekpItem.SubItems[chrMengeEK.Index].Text = Sprachtools.Translate("Standardpreis");
                ekpItem.SubItems[chrPreis.Index].Text = Sprachtools.Translate("{0} €", artikel.EKPmanuell.ToString(curnks));
                ekpItem.SubItems[chrPreisProPPS.Index].Text = Sprachtools.Translate("{0} €", (artikel.EKPmanuell / (artikel.BasisArtikel.FaktorVkZuPPS <= 0 ? 1 : artikel.BasisArtikel.FaktorVkZuPPS)).ToString(curnks));
                ekpItem.SubItems[chrMengePPS.Index].Text = artikel.BasisArtikel.FaktorVkZuPPS.ToString(nkspps) + " " + ppsmengeWE.AktEinheit.ToString();
                ekpItem.Tag = null;
                ekpItem.ImageIndex = 0;
                rlvRabatte.Items.Add(ekpItem);
            }
            // Entries with no supplier or with an order block are skipped entirely; a supplier
            // listed in several entries gets only one supplier row and one "automatisch" row.
            foreach (LieferantenkatalogModul.Lieferantenkatalog LK in lieferantenKatalog)
            {
                hasLieferant = false;
                if (LK.Lieferant != null && !LK.Lieferant.Auftragssperre)
                {
                    foreach (ListViewItem lvi in rlvLieferanten.Items)
                        if (((LieferantenModul.Lieferant)lvi.Tag).ID == LK.Lieferant.ID)
                        {
                            hasLieferant = true;
                            break;
                        }
                    // The "automatisch" row only names the supplier (catalog and discount IDs 0);
                    // it is kept in aktivItem so the default mark below can be set on it too.
                    if (!hasLieferant)
                    {
                        aktivItem = new ListViewItem(new string[rlvRabatte.Columns.Count]);
                        aktivItem.SubItems[chrLieferant.Index].Text = LK.Lieferant.FirmBez1;
                        aktivItem.SubItems[chrBemerkungen.Index].Text = Sprachtools.Translate("Staffel automatisch wählen");
                        aktivItem.SubItems[chrMengeEK.Index].Text = Sprachtools.Translate("automatisch");
                        aktivItem.Tag = new LieferantenZuordnung(LK.Lieferant.ID, 0, 0);
                        aktivItem.ImageIndex = 0;
                        aktivItem.BackColor = FenvitoColors.ProtectedBackColor;
                        rlvRabatte.Items.Add(aktivItem);
                    }


                    // Example: ekmengeWert 10, article FaktorEkZuVK 2, catalog FaktorEkZuVK 4
                    // gives 10*2/4 = 5; with a catalog factor of 0 or less it stays 10.
                    decimal lFaktorEkZuVk = LK.FaktorEkZuVK <= 0 ? ekmengeWert : (ekmengeWert * artikel.BasisArtikel.FaktorEkZuVK / LK.FaktorEkZuVK);
                    // Continuing the example: 10/5 = 2, times FaktorVkZuPPS 3 gives 6; a zero
                    // lFaktorEkZuVk yields 0 instead of dividing by zero.
                    decimal lFaktorEkZuPPS = (lFaktorEkZuVk == 0 ? 0 : ekmengeWert / lFaktorEkZuVk) * artikel.BasisArtikel.FaktorVkZuPPS;
                    decimal lPreisPro = LK.PreisPro;

                    if (LK.Einkaufspreis > 0)
                    {
                        ListViewItem lvi = new ListViewItem(new string[rlvRabatte.Columns.Count]);
                        lvi.SubItems[chrLieferant.Index].Text = LK.Lieferant.FirmBez1;
                        lvi.SubItems[chrPreis.Index].Text = Sprachtools.Translate("{0} €", LK.Einkaufspreis.ToString(curnks));
                        // The PPS price divides by lFaktorEkZuPPS*PreisPro, or by 1 when that
                        // product is zero or less: price 12, factor 6, PreisPro 1 gives 2.
                        lvi.SubItems[chrPreisProPPS.Index].Text = Sprachtools.Translate("{0} €", (LK.Einkaufspreis / (lFaktorEkZuPPS * lPreisPro <= 0 ? 1 : lFaktorEkZuPPS * lPreisPro)).ToString(curnks));
                        lvi.SubItems[chrPro.Index].Text = LK.PreisPro.ToString(nks);
                        lvi.SubItems[chrMengeEK.Index].Text = Sprachtools.Translate("Standardpreis");
                        lvi.SubItems[chrBemerkungen.Index].Text = Sprachtools.Translate("Standardpreis des Lieferanten");
                        lvi.SubItems[chrLieferzeit.Index].Text = WertEinheit.MinimierteZeitEinheit(LK.Lieferzeit).ToString(nks);
                        lvi.SubItems[chrMengePPS.Index].Text = lFaktorEkZuPPS.ToString(nkspps) + " " + ppsmengeWE.AktEinheit.ToString();
                        // When Bezeichnung1 is blank after trimming, only the order number is
                        // shown.
                        lvi.SubItems[chrKatalogartikel.Index].Text = LK.Bezeichnung1.Trim() != "" ? LK.Bestellnummer + " - " + LK.Bezeichnung1 : LK.Bestellnummer;

                        // A year of 1 means the date is unset, so the cell stays empty.
                        if (LK.PreisVom != null && LK.PreisVom.Date.Year > 1)
                            lvi.SubItems[chrVon.Index].Text = LK.PreisVom.Date.ToShortDateString();
                        if (LK.PreisGültigBis != null && LK.PreisGültigBis.Date.Year > 1)
                            lvi.SubItems[chrBis.Index].Text = LK.PreisGültigBis.Date.ToShortDateString();

                        lvi.Tag = new LieferantenZuordnung(LK.Lieferant.ID, LK.ID, 0);
                        lvi.ImageIndex = 0;
                        rlvRabatte.Items.Add(lvi);
                    }


                    // One row per tiered price of this catalog entry; the price shown is the first
                    // value of Preisliste.
                    RabattCollection lRabatte =
                        RabattCollection.EinkaufArtikelStaffelpreiseByKatalogartikel(artikel, 0,false, LK.ID);

                    foreach (Rabatt lRabatt in lRabatte.Rabatte)
                    {
                        ListViewItem lvi = new ListViewItem(new string[rlvRabatte.Columns.Count]);
                        lvi.SubItems[chrLieferant.Index].Text = LK.Lieferant.FirmBez1;
                        lvi.SubItems[chrPreis.Index].Text = Sprachtools.Translate("{0} €", lRabatt.Preisliste[0].ToString(curnks));
                        lvi.SubItems[chrPreisProPPS.Index].Text = Sprachtools.Translate("{0} €", (lRabatt.Preisliste[0] / (lFaktorEkZuPPS * lRabatt.PreisPro <= 0 ? 1 : lFaktorEkZuPPS * lRabatt.PreisPro)).ToString(curnks));
                        lvi.SubItems[chrPro.Index].Text = lRabatt.PreisPro.ToString(nks);
                        lvi.SubItems[chrMengeEK.Index].Text = Rabatt.MengeFormat(lRabatt.Menge, lRabatt.RabattTyp) + " " + lRabatt.Einheit;
                        lvi.SubItems[chrBemerkungen.Index].Text = lRabatt.Bemerkung;
                        lvi.SubItems[chrLieferzeit.Index].Text = WertEinheit.MinimierteZeitEinheit(lRabatt.Lieferzeit).ToString(nks);
                        lvi.SubItems[chrKatalogartikel.Index].Text = LK.Bestellnummer + " - " + LK.Bezeichnung1;
                        // With lFaktorEkZuPPS 6 and a tier Menge of 10 the PPS cell shows ">= 60"
                        // for a "from" tier, or "<= 60" otherwise.
                        decimal lMengePPS = lFaktorEkZuPPS * lRabatt.Menge;
                        lvi.SubItems[chrMengePPS.Index].Text = (lRabatt.RabattTypMengeAb ? ">=" : "<=") + " " + lMengePPS.ToString(nkspps) + " " + ppsmengeWE.AktEinheit.ToString();
                        // Yellow marks a tier that the quantity does not reach: for a "from" tier
                        // of 100 with lFaktorEkZuVk 50, or an "up to" tier of 100 with 150. Such
                        // rows get a Tag without tier type and PPS quantity.
                        if ((lRabatt.RabattTypMengeAb && lFaktorEkZuVk < lRabatt.Menge) ||
                            (!lRabatt.RabattTypMengeAb && lFaktorEkZuVk > lRabatt.Menge))
                        {
                            lvi.BackColor = Color.Yellow;
                            lvi.Tag = new LieferantenZuordnung(LK.Lieferant.ID, LK.ID, lRabatt.ID);
                        }
                        else
                            lvi.Tag = new LieferantenZuordnung(LK.Lieferant.ID, LK.ID, lRabatt.ID,lRabatt.RabattTypMengeAb,lMengePPS);

                        // Red is set after yellow and overrides it: the price starts after today
                        // or ended before today.
                        if (lRabatt.DateVon != null && lRabatt.DateVon.Date.Year > 1)
                        {
                            lvi.SubItems[chrVon.Index].Text = lRabatt.DateVon.Date.ToShortDateString();
                            if (lRabatt.DateVon.Date > DateTime.Now.Date)
                                lvi.BackColor = Color.Red;
                        }
                        if (lRabatt.DateBis != null && lRabatt.DateBis.Date.Year > 1)
                        {
                            lvi.SubItems[chrBis.Index].Text = lRabatt.DateBis.Date.ToShortDateString();
                            if (lRabatt.DateBis.Date < DateTime.Now.Date)
                                lvi.BackColor = Color.Red;
                        }
                        lvi.ImageIndex = 0;
                        rlvRabatte.Items.Add(lvi);
                    }
                    // The supplier row goes in after its price rows. The first entry whose
                    // supplier matches defaultLieferant marks both this row and its "automatisch"
                    // row; every other new supplier clears both marks.
                    if (!hasLieferant)
                    {
                        ListViewItem lvi = new ListViewItem(new string[rlvLieferanten.Columns.Count]);
                        lvi.SubItems[chLieferant.Index].Text = LK.Lieferant.FirmBez1;
                        lvi.Tag = LK.Lieferant;
                        lvi.ImageIndex = 0;
                        if (LK.Lieferant.ID == defaultLieferant && ! aktivItemSelected)
                        {
                            lvi.ImageIndex = 1;
                            aktivItem.ImageIndex = 1;
                            aktivItemSelected = true;
                        }
                        else
                        {
                            lvi.ImageIndex = 0;
                            aktivItem.ImageIndex = 0;
                        }
                        rlvLieferanten.Items.Add(lvi);
                    }
                }
            }
            // With no default supplier found, the first row of each list gets the mark; in
            // rlvRabatte that is the manual EKP row if there is one.
            if (rlvLieferanten.Items.Count != 0)
                if (!aktivItemSelected)
                    rlvLieferanten.Items[0].ImageIndex = 1;
            if ( rlvRabatte.Items.Count != 0 )
                if ( !aktivItemSelected )
                    rlvRabatte.Items[0].ImageIndex = 1;
            // One step, plus one more for each unmarked row before the first marked one, so the
            // selection moves forward to the marked row's position.
            rlvLieferanten.SelectNextItem();
            foreach (ListViewItem lvi in rlvLieferanten.Items)
            {
                if (lvi.ImageIndex != 0)
                    break;
                rlvLieferanten.SelectNextItem();
            }
            rlvRabatte.SelectNextItem();
            foreach (ListViewItem lvi in rlvRabatte.Items)
            {
                if (lvi.ImageIndex != 0)
                    break;
                rlvRabatte.SelectNextItem();
            }

        }
        /// <summary>
        /// Stored per user under this dialog type; the constructor reads it to pick which list
        /// starts visible.
        /// </summary>
        public static bool PreiseEinzelnChecked
        {
            get { return Benutzerverwaltung.User.Current.GetBoolValue(typeof(LieferantenAuswahlDialog), "PreiseEinzeln", false); }
            set { Benutzerverwaltung.User.Current.SetBoolValue(typeof(LieferantenAuswahlDialog), "PreiseEinzeln", value); }
        }
        /// <summary>
        /// The Speichern key confirms the dialog. Space, Down and Up move the mark in the supplier
        /// list only while it has focus; all other keys, and these keys in other controls, go to
        /// the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Speichern))
            {
                OkButton.Focus();
                OkButton.PerformClick();
                return true;
            }
            else if (keyData == Keys.Space || keyData == Keys.Down)
            {
                if (this.rlvLieferanten.Focused)
                {
                    // At the last row SelectNextItem fails, so stepping back once per row wraps
                    // the selection to the top.
                    if (!this.rlvLieferanten.SelectNextItem())
                        for (int i = 0; i <= this.rlvLieferanten.Items.Count - 1; i++)
                            this.rlvLieferanten.SelectPrevItem();
                    // All marks are cleared first, so exactly the selected row carries ImageIndex
                    // 1.
                    foreach (ListViewItem lvi in this.rlvLieferanten.Items)
                        lvi.ImageIndex = 0;
                    if (this.rlvLieferanten.SelectedItems.Count > 0)
                        this.rlvLieferanten.SelectedItems[0].ImageIndex = 1;
                    return true;
                }
            }
            else if (keyData == Keys.Up)
            {
                if (this.rlvLieferanten.Focused)
                {
                    this.rlvLieferanten.SelectPrevItem();
                    foreach (ListViewItem lvi in this.rlvLieferanten.Items)
                        lvi.ImageIndex = 0;
                    if (this.rlvLieferanten.SelectedItems.Count > 0)
                        this.rlvLieferanten.SelectedItems[0].ImageIndex = 1;
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// In price mode the Tag of the marked rlvRabatte row is returned as is; the manual EKP row
        /// (null Tag) yields an empty LieferantenZuordnung. In supplier mode only LieferantID is
        /// filled in, from the marked supplier row.
        /// </summary>
        public LieferantenZuordnung LieferantenZuordnung
        {
            get
            {
                LieferantenZuordnung lz = new LieferantenZuordnung();
                if (cbPreiseEinzeln.Checked)
                {
                    if (rlvRabatte.GetMarkedItem().Tag == null)
                        return lz;
                    return (LieferantenZuordnung)rlvRabatte.GetMarkedItem().Tag;
                }
                else
                    lz.LieferantID = ((LieferantenModul.Lieferant)rlvLieferanten.GetMarkedItem().Tag).ID;
                return lz;
            }
        }
        /// <summary>
        /// READ-ONLY: Gibt zurück, ob der gewählte Lieferant per default diesen Preis verwendet
        /// </summary>
        public bool FixerLieferant
        {
            get { return cbFesterLieferant.Checked; }
        }
        public bool PreiseEinzeln
        {
            get { return cbPreiseEinzeln.Checked; }
        }
        /// <summary>
        /// The constructor sets this after the lists are filled, replacing the designer's
        /// placeholder text.
        /// </summary>
        public string Materialbezeichnung
        {
            get { return lMaterialbezeichnung.Text; }
            set { lMaterialbezeichnung.Text = value; }
        }
        /// <summary>
        /// Switches the caption between supplier and price wording, stores the choice per user and
        /// shows the matching list; both lists share the same position and size.
        /// </summary>
        private void cbPreiseEinzeln_CheckedChanged(object sender, EventArgs e)
        {
            cbFesterLieferant.Text =
                cbPreiseEinzeln.Checked ?
                Fenvito.Globalization.Sprachtools.Translate("Diesen Preis für das selbe Material in allen Staffeln verwenden") :
                Fenvito.Globalization.Sprachtools.Translate("Diesen Lieferanten für das selbe Material in allen Staffeln verwenden");
            Benutzerverwaltung.User.Current.SetBoolValue(this.GetType(), "PreiseEinzeln", cbPreiseEinzeln.Checked);
            rlvLieferanten.Visible = !cbPreiseEinzeln.Checked;
            rlvRabatte.Visible = cbPreiseEinzeln.Checked;
        }
        /// <summary>
        /// Stores the choice per user; the constructor restores it, with checked as the default.
        /// </summary>
        private void cbFesterLieferant_CheckedChanged(object sender, EventArgs e)
        {
            Benutzerverwaltung.User.Current.SetBoolValue(this.GetType(), "FesterLieferant", cbFesterLieferant.Checked);
        }
        /// <summary>
        /// Guard that stops the handler from reacting to its own assignment and to the one in the
        /// constructor.
        /// </summary>
        private bool artikelLieferantenPicker1_ContentChanged_active = true;
        /// <summary>
        /// Any content change in the picker is reset to the dialog's article, so the picker always
        /// shows the material being priced.
        /// </summary>
        private void artikelLieferantenPicker1_ContentChanged(object sender, EventArgs e)
        {
            if (artikelLieferantenPicker1_ContentChanged_active)
            {
                artikelLieferantenPicker1_ContentChanged_active = false;
                artikelLieferantenPicker1.Artikel = artikel;
                artikelLieferantenPicker1_ContentChanged_active = true;
            }
        }
        /// <summary>
        /// Article picker whose number and description boxes are set to Protected when it is
        /// constructed.
        /// </summary>
        class ArtikelMaterialPicker : ArtikelModul.ArtikelPicker
        {
            public ArtikelMaterialPicker()
                : base()
            {
                this.tbNummer.Protected = true;
                this.tbBezeichnung.Protected = true;
            }

        }
    }
}
