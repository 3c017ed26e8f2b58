/*
 * Lets the user pick a proforma invoice from one given business partner's account and shows its
 * figures read-only, so that a taxed down payment can be posted from it. The constructor stores
 * the user and the account. It narrows the picker to incoming invoices for supplier accounts and
 * to outgoing invoices for all other accounts, and it locks the info group. Each selection in the
 * picker raises ProformaAusgewählt. That handler takes the picked document into aktBeleg, warns
 * and clears the picker when the document belongs to another partner, and then calls MaskenLaden
 * to fill or reset the fields. OK closes the dialog with DialogResult.OK, after which the caller
 * reads the Beleg and Steuerschlüssel properties.
 */
#region
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FiBuModul;
using Stammdaten;
using WindowsControlLibrary;
using Benutzerverwaltung;
using Fenvito.Globalization;
using BelegeModul;

#endregion


namespace BuchungModul
{
    /// <summary>
    /// Dialog for choosing the proforma invoice behind a down payment. Its result is the Beleg and
    /// Steuerschlüssel properties, which are read once the dialog has closed with OK.
    /// </summary>
    public class ProformaAnzahlungDialog : FenvitoBaseDialog
    {
        #region Declarations 

        /// <summary>
        /// Account that a chosen document must belong to. ProformaAusgewählt compares against it,
        /// and the constructor reads its KontoArt to decide which document type the picker offers.
        /// </summary>
        private IKontoInterface persKonto;
        /// <summary>
        /// Document currently shown. It is null until the first selection and is returned unchanged
        /// by the Beleg property.
        /// </summary>
        private BelegeModul.IBeleg aktBeleg;
        /// <summary>
        /// User handed to both pickers and passed to FiBuParameter.GetFibuParameter on every call
        /// to MaskenLaden.
        /// </summary>
        private User user;
        private GroupBox groupBox1;
        private Button buBuchen;
        private Button buAbbrechen;
        private FenvitoLabel label58;
        /// <summary>
        /// Picker for the proforma invoice. Its AuswahlGeändert event is the only thing that drives
        /// loading the form.
        /// </summary>
        private BelegPicker ucProforma;
        private FenvitoLabel label4;
        private FenvitoLabel label43;
        private FenvitoLabel label3;
        private GroupBox groupBox2;
        private FenvitoLabel label2;
        private FenvitoLabel label15;
        private FenvitoLabel label1;
        private FenvitoLabel label23;
        private FenvitoDatePicker dateBelegdatum;
        private FenvitoLabel label14;
        private FenvitoLabel label13;
        private FenvitoTextBox tbBeleg1;
        private FenvitoLabel label16;
        private FenvitoTextBox tbNameKunde;
        private FenvitoLabel label8;
        private FenvitoTextBox tbKundenNr;
        /// <summary>
        /// Tax key picker. MaskenLaden fills and locks or unlocks it, and the Steuerschlüssel
        /// property reads its current key.
        /// </summary>
        private SteuerschlüsselPicker ucStSchl;
        /// <summary>
        /// Pickers for the down-payment and clearing accounts. Both sit in groupBox1, which the
        /// constructor leaves editable, and both start with no account chosen.
        /// </summary>
        private SachKontoPicker ucAnzahlungskonto;
        private SachKontoPicker ucVerrechnungskonto;
        /// <summary>
        /// Read-only amount boxes that MaskenLaden fills from the document. All four are formatted
        /// to two decimals and share the same value bounds.
        /// </summary>
        private DecimalTextBox tbAnzahlungsbetrag;
        private FenvitoDatePicker dateFällig;
        private DecimalTextBox tbBrutto;
        private DecimalTextBox tbSteuer;
        private DecimalTextBox tbNetto;
        /// <summary>
        /// Designer container released in Dispose. InitializeComponent never assigns it, so here it
        /// stays null.
        /// </summary>
        private Container components;

        #endregion

        /// <summary>
        /// Expects a non-null konto, because its KontoArt is read further down; a null account
        /// would make the constructor throw there.
        /// </summary>
        public ProformaAnzahlungDialog (User user, IKontoInterface konto)
            : base ()

        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent ();

            this.user = user;
            this.persKonto = konto;
            // Both pickers get the user before any selection can happen.
            ucProforma.User = user;
            ucStSchl.User = user;
            // Overrides the designer's BezeichnungVisible = true, so the 88-pixel picker shows
            // only the key itself.
            ucStSchl.BezeichnungVisible = false;

            // Overrides the designer's NullZulässig = false, so the picker accepts the null key
            // that MaskenLaden sets when there is no document or no Sollbesteuerung.
            ucStSchl.NullZulässig = true;
            Editiermodus (true);
            // groupBox2 only displays values that MaskenLaden copies from the document, so its
            // fields are made non-editable. groupBox1 with the pickers stays open for input.
            SetEditable (groupBox2, false);
            // Replaces the designer's AlleRechnungen. A supplier account (Lieferant) offers only
            // Eingangsrechnung documents; any other KontoArt, such as a customer account, offers
            // only Ausgangsrechnung documents.
            ucProforma.BelegTyp = persKonto.KontoArt == WindowsControlLibrary.KontoArt.Lieferant ? 
                BelegTyp.Eingangsrechnung : BelegTyp.Ausgangsrechnung;
            // Puts the cursor in the invoice picker, since choosing a document is the first step.
            ucProforma.Focus ();
        }


        /// <summary>
        /// Copies aktBeleg into the display fields and sets up the tax key picker, or resets every
        /// field when aktBeleg is null. In the shown code it is called only from
        /// ProformaAusgewählt.
        /// </summary>
        private void MaskenLaden ()
        {
            if (aktBeleg != null)
            {
                // Assumes the document has a business partner; the number and the company name are
                // both shown as text.
                tbKundenNr.Text = aktBeleg.Geschäftspartner.Nummer.ToString ();
                tbNameKunde.Text = aktBeleg.Geschäftspartner.Firmenname.ToString ();
                tbBeleg1.Text = aktBeleg.BelegNummer.ToString ();
                dateBelegdatum.FenvitoValue = aktBeleg.BelegDatum;
                // Only the date part of the due date is kept. A due time of 14:30 on a given day
                // shows as that day at midnight.
                dateFällig.Value = aktBeleg.FälligkeitsDatum.Date;
                // The proforma amount of the document becomes the down-payment amount shown.
                tbAnzahlungsbetrag.Value = aktBeleg.ProformarechnungBetrag;
                // Gesamtwert is treated as the net amount. The gross amount on the next line adds
                // the tax to it.
                tbNetto.Value = aktBeleg.Gesamtwert;
                // Gross is derived rather than read from the document. With Gesamtwert 1000.00 and
                // SteuerBetrag 190.00, Netto shows 1000.00, Steuer shows 190.00 and Brutto shows
                // 1190.00.
                tbBrutto.Value = aktBeleg.SteuerBetrag + aktBeleg.Gesamtwert;
                tbSteuer.Value = aktBeleg.SteuerBetrag;
                // Fetched again on every load. Sollbesteuerung decides whether the tax key comes
                // from the document or is the null key.
                if (FiBuParameter.GetFibuParameter(user).SollBesteuerung)
                {
                    // Takes the kind first and then the key itself, both from the document's first
                    // tax key. This assumes the document has at least one entry there.
                    ucStSchl.Schlüsselart = aktBeleg.Steuerschlüssel[0].Schlüsselart;
                    ucStSchl.Steuerschlüssel = aktBeleg.Steuerschlüssel[0];
                    // Unlocks the picker so the user can replace the document's key. The
                    // Steuerschlüssel property then returns the user's choice.
                    ucStSchl.Protected = !true;
                }
                else
                {
                    // Without Sollbesteuerung the down payment carries the null key with ID 0, and
                    // the picker is locked so the user cannot change it.
                    ucStSchl.Schlüsselart = FiBuModul.SchlüsselArt.NullSchlüssel;
                    ucStSchl.StSchlID = 0;
                    ucStSchl.Protected = true;
                }
            }
            else
            {
                // With no document selected, partner, name and document number are cleared.
                tbKundenNr.Text = Sprachtools.Translate("");
                tbNameKunde.Text = Sprachtools.Translate("");
                tbBeleg1.Text = Sprachtools.Translate("");
                // Both dates go back to empty, which their AllowEmpty setting permits.
                dateBelegdatum.FenvitoValue = null;
                dateFällig.FenvitoValue = null;
                // All four amounts are reset to zero, the lower bound set for these boxes.
                tbAnzahlungsbetrag.Value = new Decimal(0);
                tbNetto.Value = new Decimal(0);
                tbBrutto.Value = new Decimal(0);
                tbSteuer.Value = new Decimal(0);
                // Resets the picker to the null key, the same state used when there is no
                // Sollbesteuerung.
                ucStSchl.Schlüsselart = FiBuModul.SchlüsselArt.NullSchlüssel;
                ucStSchl.StSchlID = 0;
                // With no document, the picker stays unlocked only under Sollbesteuerung, which
                // matches the state it would take once a document is loaded.
                ucStSchl.Protected = !FiBuParameter.GetFibuParameter(user).SollBesteuerung;
            }
        }


        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            // Releases the designer container only on an explicit dispose and only when it exists.
            // The base class then disposes the form and its controls.
            if (disposing && (components != null))
            {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        #endregion


        #region Vom Windows Form Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            // Creates every control first. The three SuspendLayout calls below hold layout until
            // all positions are set, and the matching ResumeLayout calls at the end apply them in
            // one pass.
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ucVerrechnungskonto = new BuchungModul.SachKontoPicker();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.ucAnzahlungskonto = new BuchungModul.SachKontoPicker();
            this.label43 = new WindowsControlLibrary.FenvitoLabel();
            this.ucStSchl = new FiBuModul.SteuerschlüsselPicker();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.label58 = new WindowsControlLibrary.FenvitoLabel();
            this.ucProforma = new BelegeModul.BelegPicker();
            this.buBuchen = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbNameKunde = new WindowsControlLibrary.FenvitoTextBox();
            this.label8 = new WindowsControlLibrary.FenvitoLabel();
            this.tbKundenNr = new WindowsControlLibrary.FenvitoTextBox();
            this.tbAnzahlungsbetrag = new WindowsControlLibrary.DecimalTextBox();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label15 = new WindowsControlLibrary.FenvitoLabel();
            this.dateFällig = new WindowsControlLibrary.FenvitoDatePicker();
            this.tbBrutto = new WindowsControlLibrary.DecimalTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.label23 = new WindowsControlLibrary.FenvitoLabel();
            this.dateBelegdatum = new WindowsControlLibrary.FenvitoDatePicker();
            this.tbSteuer = new WindowsControlLibrary.DecimalTextBox();
            this.label14 = new WindowsControlLibrary.FenvitoLabel();
            this.label13 = new WindowsControlLibrary.FenvitoLabel();
            this.tbNetto = new WindowsControlLibrary.DecimalTextBox();
            this.tbBeleg1 = new WindowsControlLibrary.FenvitoTextBox();
            this.label16 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucVerrechnungskonto);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.ucAnzahlungskonto);
            this.groupBox1.Controls.Add(this.label43);
            this.groupBox1.Controls.Add(this.ucStSchl);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label58);
            this.groupBox1.Controls.Add(this.ucProforma);
            // groupBox1 is docked to the top at 80 pixels high. groupBox2 is placed below it at y
            // 80 with a height of 176, and the buttons sit at y 264 in a 295-pixel-high client
            // area.
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(576, 80);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // ucVerrechnungskonto
            // 
            this.ucVerrechnungskonto.AllowEmpty = true;
            this.ucVerrechnungskonto.BezeichnungVisible = true;
            this.ucVerrechnungskonto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucVerrechnungskonto.Funktion = null;
            this.ucVerrechnungskonto.Konto = null;
            // Konto null with KontoID -1 means no account is chosen, and AllowEmpty lets the field
            // stay that way.
            this.ucVerrechnungskonto.KontoID = -1;
            this.ucVerrechnungskonto.Location = new System.Drawing.Point(432, 48);
            this.ucVerrechnungskonto.Name = "ucVerrechnungskonto";
            this.ucVerrechnungskonto.Protected = false;
            this.ucVerrechnungskonto.Size = new System.Drawing.Size(88, 21);
            this.ucVerrechnungskonto.TabIndex = 122;
            // Only the account selection part is shown; the picker's text box is hidden.
            this.ucVerrechnungskonto.TextBoxVisible = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(304, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 21);
            this.label3.TabIndex = 123;
            this.label3.Text = "Verrechnungskonto";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucAnzahlungskonto
            // 
            this.ucAnzahlungskonto.AllowEmpty = true;
            this.ucAnzahlungskonto.BezeichnungVisible = true;
            this.ucAnzahlungskonto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucAnzahlungskonto.Funktion = null;
            this.ucAnzahlungskonto.Konto = null;
            this.ucAnzahlungskonto.KontoID = -1;
            this.ucAnzahlungskonto.Location = new System.Drawing.Point(120, 48);
            this.ucAnzahlungskonto.Name = "ucAnzahlungskonto";
            this.ucAnzahlungskonto.Protected = false;
            this.ucAnzahlungskonto.Size = new System.Drawing.Size(88, 21);
            this.ucAnzahlungskonto.TabIndex = 120;
            this.ucAnzahlungskonto.TextBoxVisible = false;
            // 
            // label43
            // 
            this.label43.Location = new System.Drawing.Point(8, 48);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(104, 21);
            this.label43.TabIndex = 121;
            this.label43.Text = "Anzahlungskonto";
            this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucStSchl
            // 
            this.ucStSchl.AllowEmpty = true;
            this.ucStSchl.BezeichnungVisible = true;
            this.ucStSchl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucStSchl.Location = new System.Drawing.Point(432, 16);
            this.ucStSchl.Name = "ucStSchl";
            // This value is overridden to true in the constructor.
            this.ucStSchl.NullZulässig = false;
            this.ucStSchl.Protected = false;
            this.ucStSchl.Size = new System.Drawing.Size(88, 24);
            this.ucStSchl.TabIndex = 118;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(304, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 22);
            this.label4.TabIndex = 119;
            this.label4.Text = "St.Schlüssel";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label58
            // 
            this.label58.Location = new System.Drawing.Point(8, 16);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(112, 21);
            this.label58.TabIndex = 117;
            this.label58.Text = "Proformarechnung";
            this.label58.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucProforma
            // 
            this.ucProforma.AllowEmpty = true;
            // The picker starts with no document and an empty number, offering all invoices. The
            // constructor then narrows it to one document type.
            this.ucProforma.Beleg = null;
            this.ucProforma.BelegNummer = "";
            this.ucProforma.BelegTyp = BelegeModul.BelegTyp.AlleRechnungen;
            this.ucProforma.BezeichnungVisible = false;
            this.ucProforma.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucProforma.Location = new System.Drawing.Point(120, 16);
            this.ucProforma.Name = "ucProforma";
            this.ucProforma.Protected = false;
            this.ucProforma.Size = new System.Drawing.Size(88, 21);
            this.ucProforma.TabIndex = 116;
            // This subscription is what makes each selection load the form through
            // ProformaAusgewählt.
            this.ucProforma.AuswahlGeändert += new System.EventHandler(this.ProformaAusgewählt);
            // 
            // buBuchen
            // 
            this.buBuchen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buBuchen.Location = new System.Drawing.Point(384, 264);
            this.buBuchen.Name = "buBuchen";
            this.buBuchen.Size = new System.Drawing.Size(77, 24);
            this.buBuchen.TabIndex = 1;
            this.buBuchen.Text = "OK";
            // Runs Speichern, which closes the dialog with OK.
            this.buBuchen.Click += new System.EventHandler(this.buBuchen_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(480, 264);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbNameKunde);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.tbKundenNr);
            this.groupBox2.Controls.Add(this.tbAnzahlungsbetrag);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.dateFällig);
            this.groupBox2.Controls.Add(this.tbBrutto);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label23);
            this.groupBox2.Controls.Add(this.dateBelegdatum);
            this.groupBox2.Controls.Add(this.tbSteuer);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.tbNetto);
            this.groupBox2.Controls.Add(this.tbBeleg1);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Location = new System.Drawing.Point(0, 80);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(576, 176);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Beleg Info";
            // 
            // tbNameKunde
            // 
            this.tbNameKunde.BackColor = System.Drawing.SystemColors.Window;
            this.tbNameKunde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbNameKunde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNameKunde.Location = new System.Drawing.Point(200, 16);
            this.tbNameKunde.Name = "tbNameKunde";
            this.tbNameKunde.Protected = false;
            this.tbNameKunde.Size = new System.Drawing.Size(352, 21);
            this.tbNameKunde.TabForwardHandling = true;
            this.tbNameKunde.TabIndex = 146;
            this.tbNameKunde.Text = "";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 16);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(112, 21);
            this.label8.TabIndex = 147;
            this.label8.Text = "Geschäftspartner";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKundenNr
            // 
            this.tbKundenNr.BackColor = System.Drawing.SystemColors.Window;
            this.tbKundenNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKundenNr.Location = new System.Drawing.Point(120, 16);
            this.tbKundenNr.Name = "tbKundenNr";
            this.tbKundenNr.Protected = false;
            this.tbKundenNr.Size = new System.Drawing.Size(80, 21);
            this.tbKundenNr.TabForwardHandling = true;
            this.tbKundenNr.TabIndex = 145;
            this.tbKundenNr.Text = "";
            // 
            // tbAnzahlungsbetrag
            // 
            this.tbAnzahlungsbetrag.BackColor = System.Drawing.SystemColors.Window;
            this.tbAnzahlungsbetrag.ForeColor = System.Drawing.SystemColors.ControlText;
            // Two decimal places. The initial text "0,00" uses a comma as the decimal separator.
            this.tbAnzahlungsbetrag.Format = "n2";
            this.tbAnzahlungsbetrag.Location = new System.Drawing.Point(120, 48);
            // Input is limited to 18 characters. MinValue is zero, and the same limits and bounds
            // are repeated for the net, gross and tax boxes.
            this.tbAnzahlungsbetrag.MaxLength = 18;
            this.tbAnzahlungsbetrag.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbAnzahlungsbetrag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbAnzahlungsbetrag.Name = "tbAnzahlungsbetrag";
            this.tbAnzahlungsbetrag.Protected = false;
            this.tbAnzahlungsbetrag.Size = new System.Drawing.Size(120, 21);
            this.tbAnzahlungsbetrag.TabForwardHandling = true;
            this.tbAnzahlungsbetrag.TabIndex = 143;
            this.tbAnzahlungsbetrag.Text = "0,00";
            this.tbAnzahlungsbetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbAnzahlungsbetrag.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 21);
            this.label2.TabIndex = 144;
            this.label2.Text = "Anzahlungsbetrag";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(304, 48);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(112, 21);
            this.label15.TabIndex = 142;
            this.label15.Text = "Fällig";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateFällig
            // 
            this.dateFällig.AllowEmpty = true;
            this.dateFällig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateFällig.LeftAllign = false;
            this.dateFällig.Location = new System.Drawing.Point(432, 48);
            // Both date pickers accept dates from 1800-01-01 up to 9999-01-01.
            this.dateFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateFällig.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateFällig.Name = "dateFällig";
            this.dateFällig.Protected = false;
            this.dateFällig.Size = new System.Drawing.Size(88, 24);
            this.dateFällig.TabIndex = 141;
            // 
            // tbBrutto
            // 
            this.tbBrutto.BackColor = System.Drawing.SystemColors.Window;
            this.tbBrutto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBrutto.Format = "n2";
            this.tbBrutto.Location = new System.Drawing.Point(120, 144);
            this.tbBrutto.MaxLength = 18;
            this.tbBrutto.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbBrutto.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbBrutto.Name = "tbBrutto";
            this.tbBrutto.Protected = false;
            this.tbBrutto.Size = new System.Drawing.Size(120, 21);
            this.tbBrutto.TabForwardHandling = true;
            this.tbBrutto.TabIndex = 139;
            this.tbBrutto.Text = "0,00";
            this.tbBrutto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbBrutto.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 144);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 21);
            this.label1.TabIndex = 140;
            this.label1.Text = "Betrag Brutto";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(304, 80);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(112, 21);
            this.label23.TabIndex = 138;
            this.label23.Text = "Belegdatum";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateBelegdatum
            // 
            this.dateBelegdatum.AllowEmpty = true;
            this.dateBelegdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBelegdatum.LeftAllign = false;
            this.dateBelegdatum.Location = new System.Drawing.Point(432, 80);
            this.dateBelegdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBelegdatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateBelegdatum.Name = "dateBelegdatum";
            this.dateBelegdatum.Protected = false;
            this.dateBelegdatum.Size = new System.Drawing.Size(88, 24);
            this.dateBelegdatum.TabIndex = 131;
            // 
            // tbSteuer
            // 
            this.tbSteuer.BackColor = System.Drawing.SystemColors.Window;
            this.tbSteuer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSteuer.Format = "n2";
            this.tbSteuer.Location = new System.Drawing.Point(432, 112);
            this.tbSteuer.MaxLength = 18;
            this.tbSteuer.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSteuer.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSteuer.Name = "tbSteuer";
            this.tbSteuer.Protected = false;
            this.tbSteuer.Size = new System.Drawing.Size(120, 21);
            this.tbSteuer.TabForwardHandling = true;
            this.tbSteuer.TabIndex = 133;
            this.tbSteuer.Text = "0,00";
            this.tbSteuer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbSteuer.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(304, 112);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(112, 21);
            this.label14.TabIndex = 136;
            this.label14.Text = "Steuer";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(8, 112);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(112, 21);
            this.label13.TabIndex = 135;
            this.label13.Text = "Betrag Netto";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNetto
            // 
            this.tbNetto.BackColor = System.Drawing.SystemColors.Window;
            this.tbNetto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNetto.Format = "n2";
            this.tbNetto.Location = new System.Drawing.Point(120, 112);
            this.tbNetto.MaxLength = 18;
            this.tbNetto.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbNetto.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbNetto.Name = "tbNetto";
            this.tbNetto.Protected = false;
            this.tbNetto.Size = new System.Drawing.Size(120, 21);
            this.tbNetto.TabForwardHandling = true;
            this.tbNetto.TabIndex = 132;
            this.tbNetto.Text = "0,00";
            this.tbNetto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbNetto.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // tbBeleg1
            // 
            this.tbBeleg1.BackColor = System.Drawing.SystemColors.Window;
            this.tbBeleg1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBeleg1.Location = new System.Drawing.Point(120, 80);
            this.tbBeleg1.Name = "tbBeleg1";
            this.tbBeleg1.Protected = false;
            this.tbBeleg1.Size = new System.Drawing.Size(120, 21);
            this.tbBeleg1.TabForwardHandling = true;
            this.tbBeleg1.TabIndex = 130;
            this.tbBeleg1.Text = "";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 80);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(112, 21);
            this.label16.TabIndex = 134;
            this.label16.Text = "Belegnr.";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ProformaAnzahlungDialog
            // 
            this.AcceptButton = this.buBuchen;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(576, 295);
            // Controls are added to the form in this order, which sets their docking and stacking
            // order.
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buBuchen);
            this.Controls.Add(this.groupBox1);
            this.Name = "ProformaAnzahlungDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            // Window title shown on the dialog.
            this.Text = "Verteuerte Anzahlung";
            // Layout resumes without an immediate pass; the positions set above take effect at the
            // next layout.
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


        /// <summary> Setzt die neuen Werte in den Datensatz</summary>
        private void Speichern ()
        {
            // Stores nothing by itself. It sets OK and closes, leaving the caller to read Beleg
            // and Steuerschlüssel.
            try
            {
                DialogResult = DialogResult.OK;
                base.Close ();
            }
            catch (ApplicationException aex)
            {
                // Shows the message of an ApplicationException raised while closing, with a
                // translated caption and an OK button.
                MessageBox.Show (aex.Message, Sprachtools.Translate ("Achtung"), MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }

        #region Eventhandler

        /// <summary>
        /// OK button handler; delegates to Speichern.
        /// </summary>
        private void buBuchen_Click (object sender, System.EventArgs e)
        {
            Speichern ();
        }

        private void buAbbrechen_Click (object sender, System.EventArgs e)
        {
            // Sets Cancel explicitly before closing, matching the button's own DialogResult.
            DialogResult = DialogResult.Cancel;
            base.Close ();
        }


        /// <summary>
        /// Handles each change in the proforma picker: it takes over the selection, checks the
        /// business partner and reloads the fields.
        /// </summary>
        private void ProformaAusgewählt (object sender, System.EventArgs e)
        {
            // The selection is taken into aktBeleg before the partner check, so the Beleg property
            // reflects the picker at this point.
            aktBeleg = ucProforma.Beleg;
            // A null selection skips the check. Otherwise DatensatzToolkit.Vergleich compares the
            // document partner's account with the dialog's account.
            if (ucProforma.Beleg != null && !DatensatzToolkit.Vergleich (
                ucProforma.Beleg.Geschäftspartner.PersonKonto, persKonto))
            {
                // {0} is replaced through Sprachtools.Translate with the Bezeichnung of the
                // dialog's account, so the message names the expected partner.
                string text = "Bitte wählen Sie einen Beleg vom Geschäftspartner : '{0}' aus!";
                object[] args = new object[1] { persKonto.Bezeichnung };
                MessageBox.Show (Sprachtools.Translate (text, args));
                // Clears the picker so the document from the wrong partner is no longer selected
                // there.
                ucProforma.Beleg = null;
            }
            // Runs whether or not the check failed, so the fields always match aktBeleg after a
            // selection.
            MaskenLaden ();
        }

        #endregion

        /// <summary>
        /// Selected proforma document; null when nothing has been chosen.
        /// </summary>
        public BelegeModul.IBeleg Beleg { get { return aktBeleg; } }

        /// <summary>The tax key the down payment is posted with (the document's first under accrual-based taxation, which the user may change; else the null key).</summary>
        public Steuerschlüssel Steuerschlüssel { get { return ucStSchl.Steuerschlüssel; } }
    }
}
