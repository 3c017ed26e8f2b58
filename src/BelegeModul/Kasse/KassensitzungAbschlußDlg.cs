/*
 * Closes a till session in a dialog that shows the cashier, start and close time, number of
 * receipts, income and cash balance, and asks for an amount to keep, a ledger account and a
 * comment. The constructor only fills the fields from the session. All booking happens in
 * OnClosing when the dialog closes with OK: if the amount to keep differs from the session
 * balance, Ausbuchen first books the difference out as an expense receipt and writes the new
 * balance into tbKasseninhalt. OnClosing then copies that balance and the comment back into the
 * session, closes it, recalculates it and posts it. The shared session and the verbucht flag tie
 * the two methods together.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;
using Fenvito.Globalization;
using Benutzerverwaltung;
using BuchungModul;
using FiBuModul;

namespace BelegeModul.Kasse
{
	/// <summary>
	/// Closes a till session; any cash above the amount to keep is booked out to a ledger account
	/// first.
	/// </summary>
	public class KassensitzungAbschlußDlg : FenvitoDialog
	{
        private Kassenblatt sitzung;
        /// <summary>
        /// Set right after Verbuchen, so pressing OK again after a cancel for negative balances
        /// closes the dialog without booking or posting a second time.
        /// </summary>
        private bool verbucht;

        #region Designercode
        private FenvitoLabel label1;
		private FenvitoLabel label2;
		private GroupBox groupBox1;
		private FenvitoLabel label3;
		private FenvitoLabel label4;
		private FenvitoLabel label5;
		private FenvitoTextBox tbKassierer;
		private FenvitoTextBox tbStart;
		private FenvitoLabel label7;
        private FenvitoLabel label9;
        private FenvitoLabel label10;
        private FenvitoLabel label11;
        private DecimalTextBox tbKasseninhalt;
        private IntegerTextBox tbAnzahlBelege;
        private FenvitoTextBox tbKommentar;
        private FenvitoLabel label12;
        private DecimalTextBox tbEinnahmen;
        private FenvitoTextBox tbAbschluss;
        private SachKontoPicker ucSachKonto;
        private FenvitoLabel fenvitoLabel1;
        private FenvitoLabel fenvitoLabel3;
        private FenvitoLabel fenvitoLabel2;
        private DecimalTextBox tbRestbetrag;
        private System.ComponentModel.Container components = null;
        #endregion
        #region Construction
        /// <summary>
        /// A null sitzung fails with a NullReferenceException at the first property access below,
        /// because there is no argument check.
        /// </summary>
        public KassensitzungAbschlußDlg(Kassenblatt sitzung) 
		{
			InitializeComponent();

            this.sitzung = sitzung;

            this.tbKassierer.Text = sitzung.GeoeffnetBearbeiter.VollName;
            this.tbStart.Text = Sprachtools.Translate("{0}, {1}",sitzung.DateEroeffnet.Date.ToShortDateString(),
                sitzung.DateEroeffnet.Date.ToShortTimeString());
            // The close time comes from the database server clock. Date and time are read by two
            // separate calls.
            this.tbAbschluss.Text = Sprachtools.Translate("{0}, {1}",User.Current.Datenbankverbindung.GetDateTime().ToShortDateString(),
                User.Current.Datenbankverbindung.GetDateTime().ToShortTimeString());
            // The balance shown comes from the cash book, while Ausbuchen works on the session's
            // own Endbestand and then replaces this value with it.
            this.tbKasseninhalt.Value = sitzung.Kassenbuch.Endbestand;
            this.tbKommentar.Text = sitzung.Kommentar;
            this.tbEinnahmen.Value = sitzung.EinnahmenBetrag;
            // Kassenbelege() is called once, only to count the session's receipts.
            this.tbAnzahlBelege.Value = sitzung.Kassenbelege().Count;
            // Only a warning: the dialog stays open, and the OK path checks negative balances
            // again after booking.
            if(this.tbKasseninhalt.Value < 0)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Der Bestand der Kasse darf nicht unter Null gehen!"));
            }
        }
        #endregion

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.tbKassierer = new WindowsControlLibrary.FenvitoTextBox();
            this.tbStart = new WindowsControlLibrary.FenvitoTextBox();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbKommentar = new WindowsControlLibrary.FenvitoTextBox();
            this.tbAnzahlBelege = new WindowsControlLibrary.IntegerTextBox();
            this.tbEinnahmen = new WindowsControlLibrary.DecimalTextBox();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.tbAbschluss = new WindowsControlLibrary.FenvitoTextBox();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.label9 = new WindowsControlLibrary.FenvitoLabel();
            this.label10 = new WindowsControlLibrary.FenvitoLabel();
            this.label11 = new WindowsControlLibrary.FenvitoLabel();
            this.tbKasseninhalt = new WindowsControlLibrary.DecimalTextBox();
            this.label12 = new WindowsControlLibrary.FenvitoLabel();
            this.ucSachKonto = new BuchungModul.SachKontoPicker();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.tbRestbetrag = new WindowsControlLibrary.DecimalTextBox();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 23);
            this.label1.TabIndex = 1001;
            this.label1.Text = "Kassierer";
            // 
            // tbKassierer
            // 
            this.tbKassierer.BackColor = System.Drawing.Color.Beige;
            this.tbKassierer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKassierer.Location = new System.Drawing.Point(144, 32);
            this.tbKassierer.Name = "tbKassierer";
            this.tbKassierer.Protected = true;
            this.tbKassierer.ReadOnly = true;
            this.tbKassierer.Size = new System.Drawing.Size(112, 21);
            this.tbKassierer.TabIndex = 1002;
            this.tbKassierer.TabStop = false;
            this.tbKassierer.Text = "Max Mustermann";
            // 
            // tbStart
            // 
            this.tbStart.BackColor = System.Drawing.Color.Beige;
            this.tbStart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbStart.Location = new System.Drawing.Point(144, 64);
            this.tbStart.Name = "tbStart";
            this.tbStart.Protected = true;
            this.tbStart.ReadOnly = true;
            this.tbStart.Size = new System.Drawing.Size(112, 21);
            this.tbStart.TabIndex = 1002;
            this.tbStart.TabStop = false;
            this.tbStart.Text = "1.1.2006, 09.00";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(128, 23);
            this.label2.TabIndex = 1001;
            this.label2.Text = "Sitzungsstart";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucSachKonto);
            this.groupBox1.Controls.Add(this.tbKommentar);
            this.groupBox1.Controls.Add(this.tbAnzahlBelege);
            this.groupBox1.Controls.Add(this.tbEinnahmen);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbKassierer);
            this.groupBox1.Controls.Add(this.tbStart);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbAbschluss);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.fenvitoLabel1);
            this.groupBox1.Controls.Add(this.fenvitoLabel3);
            this.groupBox1.Controls.Add(this.fenvitoLabel2);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.tbRestbetrag);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.tbKasseninhalt);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(498, 369);
            this.groupBox1.TabIndex = 1006;
            this.groupBox1.TabStop = false;
            // 
            // tbKommentar
            // 
            this.tbKommentar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbKommentar.Location = new System.Drawing.Point(144, 288);
            this.tbKommentar.Name = "tbKommentar";
            this.tbKommentar.Size = new System.Drawing.Size(344, 21);
            this.tbKommentar.TabIndex = 1010;
            // 
            // tbAnzahlBelege
            // 
            this.tbAnzahlBelege.BackColor = System.Drawing.Color.Beige;
            this.tbAnzahlBelege.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAnzahlBelege.Location = new System.Drawing.Point(144, 128);
            this.tbAnzahlBelege.MaxLength = 11;
            this.tbAnzahlBelege.Name = "tbAnzahlBelege";
            this.tbAnzahlBelege.Protected = true;
            this.tbAnzahlBelege.ReadOnly = true;
            this.tbAnzahlBelege.Size = new System.Drawing.Size(112, 21);
            this.tbAnzahlBelege.TabIndex = 1009;
            this.tbAnzahlBelege.TabStop = false;
            // 
            // tbEinnahmen
            // 
            this.tbEinnahmen.BackColor = System.Drawing.Color.Beige;
            this.tbEinnahmen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEinnahmen.Location = new System.Drawing.Point(144, 160);
            this.tbEinnahmen.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbEinnahmen.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbEinnahmen.Name = "tbEinnahmen";
            this.tbEinnahmen.Protected = true;
            this.tbEinnahmen.ReadOnly = true;
            this.tbEinnahmen.Size = new System.Drawing.Size(112, 21);
            this.tbEinnahmen.TabIndex = 1003;
            this.tbEinnahmen.TabStop = false;
            this.tbEinnahmen.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(128, 23);
            this.label3.TabIndex = 1001;
            this.label3.Text = "Sitzungsabschluss";
            // 
            // tbAbschluss
            // 
            this.tbAbschluss.BackColor = System.Drawing.Color.Beige;
            this.tbAbschluss.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAbschluss.Location = new System.Drawing.Point(144, 96);
            this.tbAbschluss.Name = "tbAbschluss";
            this.tbAbschluss.Size = new System.Drawing.Size(112, 21);
            this.tbAbschluss.TabIndex = 1011;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 128);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(128, 23);
            this.label4.TabIndex = 1001;
            this.label4.Text = "Anzahl Belege";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 160);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(128, 23);
            this.label5.TabIndex = 1001;
            this.label5.Text = "Einnahmen";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(256, 160);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(16, 25);
            this.label7.TabIndex = 1007;
            this.label7.Text = "€";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 192);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(128, 23);
            this.label9.TabIndex = 1001;
            this.label9.Text = "Kasseninhalt";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(256, 192);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(16, 25);
            this.label10.TabIndex = 1008;
            this.label10.Text = "€";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 320);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(352, 40);
            this.label11.TabIndex = 1007;
            this.label11.Text = "Klicken Sie auf OK um die Kassensitzung abzuschließen oder auf Abbrechen, um den " +
                "Vorgang abzubrechen.";
            // 
            // tbKasseninhalt
            // 
            this.tbKasseninhalt.BackColor = System.Drawing.Color.Beige;
            this.tbKasseninhalt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKasseninhalt.Location = new System.Drawing.Point(144, 192);
            this.tbKasseninhalt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbKasseninhalt.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbKasseninhalt.Name = "tbKasseninhalt";
            this.tbKasseninhalt.Protected = true;
            this.tbKasseninhalt.ReadOnly = true;
            this.tbKasseninhalt.Size = new System.Drawing.Size(112, 21);
            this.tbKasseninhalt.TabIndex = 1003;
            this.tbKasseninhalt.TabStop = false;
            this.tbKasseninhalt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 288);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(128, 23);
            this.label12.TabIndex = 1001;
            this.label12.Text = "Kommentar";
            // 
            // ucSachKonto
            // 
            this.ucSachKonto.Funktion = null;
            this.ucSachKonto.Konto = null;
            this.ucSachKonto.KontoID = -1;
            this.ucSachKonto.Location = new System.Drawing.Point(144, 256);
            this.ucSachKonto.Name = "ucSachKonto";
            this.ucSachKonto.Size = new System.Drawing.Size(344, 20);
            this.ucSachKonto.TabIndex = 1012;
            this.ucSachKonto.TextBoxVisible = true;
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.Location = new System.Drawing.Point(8, 256);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(128, 23);
            this.fenvitoLabel1.TabIndex = 1001;
            this.fenvitoLabel1.Text = "Buchen in Sachkonto";
            // 
            // tbRestbetrag
            // 
            this.tbRestbetrag.BackColor = System.Drawing.SystemColors.Window;
            this.tbRestbetrag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRestbetrag.Location = new System.Drawing.Point(144, 224);
            this.tbRestbetrag.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRestbetrag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbRestbetrag.Name = "tbRestbetrag";
            this.tbRestbetrag.Size = new System.Drawing.Size(112, 21);
            this.tbRestbetrag.TabIndex = 1003;
            this.tbRestbetrag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.Location = new System.Drawing.Point(256, 224);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(16, 25);
            this.fenvitoLabel2.TabIndex = 1008;
            this.fenvitoLabel2.Text = "€";
            // 
            // fenvitoLabel3
            // 
            this.fenvitoLabel3.Location = new System.Drawing.Point(8, 216);
            this.fenvitoLabel3.Name = "fenvitoLabel3";
            this.fenvitoLabel3.Size = new System.Drawing.Size(128, 40);
            this.fenvitoLabel3.TabIndex = 1001;
            this.fenvitoLabel3.Text = "Zu behaltender Restbetrag";
            // 
            // KassensitzungAbschlußDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(498, 409);
            this.Controls.Add(this.groupBox1);
            this.Name = "KassensitzungAbschlußDlg";
            this.Text = "Kassensitzung abschließen";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Books the surplus (Endbestand minus restbetrag) as an expense receipt. Example:
        /// Endbestand 500.00, restbetrag 150.00 gives BetragAusgabe 350.00 and a new Endbestand of
        /// 150.00.
        /// </summary>
        private void Ausbuchen(IKontoInterface sachkonto, decimal restbetrag)
        {
            // Both checks throw ArgumentException subtypes, which OnClosing catches to keep the
            // dialog open.
            if(restbetrag < 0)
                throw new ArgumentOutOfRangeException(Sprachtools.Translate("Restbetrag darf nicht negativ sein"));
            if(sachkonto == null)
                throw new ArgumentNullException(Sprachtools.Translate("sachkonto"),
                    Sprachtools.Translate("Sachkonto muss eingetragen werden"));

            // The booking receipt belongs to the current user and this session. It has no receipt
            // numbers, cost centre, cost unit or tax, and its date comes from the database clock.
            Kassenbeleg beleg = new Kassenbeleg(User.Current, this.sitzung);
            beleg.BelegNr1 = "";
            beleg.BelegNr2 = "";
            beleg.DateBelegDatum = (FenvitoDate)User.Current.Datenbankverbindung.GetDateTime();
            beleg.Kostenstelle = null;
            beleg.Kostenträger = null;
            beleg.Steuerschlüssel = null;
            beleg.Steuer = 0;
            beleg.Konto = sachkonto;
            // Because this uses the session's Endbestand, the example in the summary applies to
            // the session balance, not to the value first shown in the dialog.
            beleg.BetragAusgabe = sitzung.Endbestand - restbetrag;
            beleg.BuchungsText = "Kassenausbuchung bei Kassenabschluss";
            // Saved before Bestandausrechnen and saved again afterwards so the computed balance is
            // stored too.
            beleg.Save();
            beleg.Bestandausrechnen();
            beleg.Save();
            // The session and cash book totals are recalculated only after the receipt exists.
            this.sitzung.Endbestand -= beleg.BetragAusgabe;
            this.sitzung.Save();
            this.sitzung.Ausrechnen_Kassenblatt();
            this.sitzung.Kassenbuch.Ausrechnen_Kassenbuch();
            // OnClosing later writes this value back into sitzung.Endbestand, so the two stay in
            // step only if Ausbuchen runs first.
            this.tbKasseninhalt.Value = this.sitzung.Endbestand;
        }
        
        /// <summary>
        /// All booking happens while closing with OK; a caught argument error or negative balances
        /// cancel the close.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
		{
 			// The base handler runs before any booking, so booking starts only after it has
 			// returned.
 			base.OnClosing (e);
			if(this.DialogResult == DialogResult.OK && !verbucht)
			{
                try
                {
                    // No receipt is booked when the amount to keep equals the current balance.
                    if(sitzung.Endbestand != tbRestbetrag.Value)
                        Ausbuchen(ucSachKonto.Konto, tbRestbetrag.Value);
                }
                catch(ArgumentException ex)
                {
                    // verbucht is still false here, so after the user corrects the account or the
                    // amount, the next OK tries the whole booking again.
                    FenvitoEvents.Notification(ex);
                    e.Cancel = true;
                    return;
                }
                // Edit mode is entered only after booking succeeded. The catch path above returns
                // before this line, so there is no edit mode to leave on that path.
                sitzung.QueryEditmode();
                sitzung.Kommentar = this.tbKommentar.Text;
                // Takes the balance shown in the dialog, which Ausbuchen updates after booking.
                sitzung.Endbestand = this.tbKasseninhalt.Value;
                sitzung.Abschließen();
                sitzung.Save();
                // Order matters: close, save, update balances, recalculate sheet and book, then
                // post, then check for negatives.
                sitzung.BeständeAktualisieren();
                sitzung.Ausrechnen_Kassenblatt();
                sitzung.Kassenbuch.Ausrechnen_Kassenbuch();
                sitzung.Verbuchen();
                verbucht = true;
                if (!sitzung.BeständePrüfen())
                {
                    FenvitoEvents.Notification(
                        Sprachtools.Translate("Achtung es wurden Negativbestände in der Kasse entdeckt!"));
                    // Posting has already happened at this point; cancelling only keeps the dialog
                    // open.
                    e.Cancel = true;
                }
                // Edit mode is left on this path whether or not the negative-balance check
                // cancelled the close.
                sitzung.LeaveEditmode();
			}
		}
	}
}
