/*
 * Collects the settings for a periodic booking: number of instalments, date of the last
 * instalment, endless repetition, payment method and payment terms. The constructor empties every
 * input, sets the end date from the booking's document date, fills the payment-method list and
 * preselects payment terms from the booking's accounts. The count field and the repeat check box
 * steer each other through their handlers. A typed count recalculates the end date and unchecks
 * repetition, while checking repetition empties both the count and the date. The caller reads the
 * results through the read-only properties once the OK handler has let the dialog close.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using FiBuModul;
using WindowsControlLibrary;

using Fenvito.Globalization;
using Benutzerverwaltung;

namespace BuchungModul
{
	/// <summary>
	/// Summary description for PeriodischVBDialog.
	/// </summary>
    public class PeriodischVBDialog : FenvitoBaseDialog
    {		
        private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoCheckBox cbWiederholung;
		private System.Windows.Forms.Button buAbbrechen;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label2;
		private System.Windows.Forms.Button buOK;
		private WindowsControlLibrary.FenvitoLabel label5;
        private WindowsControlLibrary.IntegerTextBox tbAnzRaten;
        private WindowsControlLibrary.FenvitoDatePicker ucDatumEnde;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Standardbuchung aktBuchung;
        private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoComboBox cobZahlungsArt;
        private FiBuModul.ZahlungsbedingungenPicker ucZahlBed;
        private FiBuModul.Zahlungsbedingung aktZahlungsbedingung;
        private DB_Connection dbConn;
        private User user;

        #region Konstruktor
        /// <summary>
        /// The payment terms come from the debit account first and fall back to the credit account.
        /// If neither has any, the picker starts empty.
        /// </summary>
        public PeriodischVBDialog(User user, Standardbuchung aktBuchung)
		{
            InitializeComponent();
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.aktBuchung = aktBuchung;
            // Clearing the fields runs before the end date is set, so the booking date is not
            // wiped.
            LeereMaskenLaden(this.groupBox1);
            this.ucDatumEnde.Value = aktBuchung.Belegdatum;

            this.ucZahlBed.User = user;
            this.cobZahlungsArt.Items.AddRange(ZahlungsArt.GetValues());
            // The handler is attached before the picker is filled, so the initial assignment also
            // passes through it.
            this.ucZahlBed.AuswahlGeändert += new EventHandler(ucZahlBed_AuswahlGeändert);
            if (aktBuchung.KontoSoll.Zahlungsbedingung != null)
                this.aktZahlungsbedingung = aktBuchung.KontoSoll.Zahlungsbedingung;
            else if (aktBuchung.KontoHaben.Zahlungsbedingung != null)
                this.aktZahlungsbedingung = aktBuchung.KontoHaben.Zahlungsbedingung;
            this.ucZahlBed.Zahlungsbedingung = this.aktZahlungsbedingung;
		}
        #endregion Konstruktor

        #region Getter+Setter
        /// <summary>
        /// These properties read the controls directly, so they return whatever the controls hold
        /// at the moment of reading, such as after the dialog has closed.
        /// </summary>
        public int AnzRaten
		{
			get{return tbAnzRaten.Value;}
		}
        public FenvitoDate DatumEnde
		{
            get { return this.ucDatumEnde.FenvitoValue; }
		}
        public FiBuModul.Zahlungsbedingung Zahlungsbedingung
        {
            get { return this.ucZahlBed.Zahlungsbedingung; }
        }
		public bool Wiederholung
		{
			get{return cbWiederholung.Checked;}
		}
        /// <summary>
        /// The combo box index is used as the ID, so the item order from ZahlungsArt.GetValues must
        /// match the IDs.
        /// </summary>
        public ZahlungsArt Zahlungsart
        {
            get { return ZahlungsArt.GetByID(cobZahlungsArt.SelectedIndex); }
        }
        #endregion Getter+Setter
        #region Methoden
        /// <summary>
        /// Recurses through nested containers, empties text and combo boxes, and unchecks check
        /// boxes.
        /// </summary>
        private void LeereMaskenLaden(Control container)
        {
            // Only the group box is passed in, but the recursion also reaches the inner controls
            // of composite inputs such as the pickers, whose text boxes are emptied as well.
            foreach (Control control in container.Controls)
            {
                if (control is ComboBox || control is TextBox)
                {
                    control.Text = Sprachtools.Translate("");
                }
                if (control is CheckBox)
                {
                    CheckBox ch = (CheckBox)control;
                    ch.Checked = false;
                }

                if (control.Controls.Count > 0)
                {
                    LeereMaskenLaden(control);
                }
            }
        }
        #endregion Methoden
        #region Windows Form-Designer generierter Code

        /// <summary>
        /// Die Aktuelle Ressource verwendet
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cobZahlungsArt = new WindowsControlLibrary.FenvitoComboBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.cbWiederholung = new WindowsControlLibrary.FenvitoCheckBox();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.buOK = new System.Windows.Forms.Button();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.tbAnzRaten = new WindowsControlLibrary.IntegerTextBox();
            this.ucDatumEnde = new WindowsControlLibrary.FenvitoDatePicker();
            this.ucZahlBed = new FiBuModul.ZahlungsbedingungenPicker();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucZahlBed);
            this.groupBox1.Controls.Add(this.cobZahlungsArt);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cbWiederholung);
            this.groupBox1.Controls.Add(this.buAbbrechen);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.buOK);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.tbAnzRaten);
            this.groupBox1.Controls.Add(this.ucDatumEnde);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(538, 190);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // cobZahlungsArt
            // 
            this.cobZahlungsArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobZahlungsArt.Location = new System.Drawing.Point(160, 56);
            this.cobZahlungsArt.Name = "cobZahlungsArt";
            this.cobZahlungsArt.Protected = false;
            this.cobZahlungsArt.Size = new System.Drawing.Size(355, 23);
            this.cobZahlungsArt.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.Location = new System.Drawing.Point(10, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(134, 24);
            this.label1.TabIndex = 21;
            this.label1.Text = "Zahlungsart";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbWiederholung
            // 
            this.cbWiederholung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cbWiederholung.Location = new System.Drawing.Point(160, 120);
            this.cbWiederholung.Name = "cbWiederholung";
            this.cbWiederholung.Protected = false;
            this.cbWiederholung.Size = new System.Drawing.Size(345, 17);
            this.cbWiederholung.TabIndex = 4;
            this.cbWiederholung.Text = "Buchung jede Periode wiederholen (kein Ende)";
            this.cbWiederholung.CheckedChanged += new System.EventHandler(this.cbWiederholung_CheckedChanged);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(432, 155);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
            this.buAbbrechen.TabIndex = 6;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(10, 155);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(201, 25);
            this.label4.TabIndex = 17;
            this.label4.Text = "Zur Taskliste hinzufügen";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label3.Location = new System.Drawing.Point(272, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(125, 25);
            this.label3.TabIndex = 16;
            this.label3.Text = "Datum letzte Rate";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label2.Location = new System.Drawing.Point(10, 88);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(134, 25);
            this.label2.TabIndex = 15;
            this.label2.Text = "Anzahl der Raten";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buOK
            // 
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(307, 155);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(96, 25);
            this.buOK.TabIndex = 5;
            this.buOK.Text = "OK";
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label5.Location = new System.Drawing.Point(10, 17);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(142, 25);
            this.label5.TabIndex = 13;
            this.label5.Text = "Zahlungsbedingung";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAnzRaten
            // 
            this.tbAnzRaten.BackColor = System.Drawing.SystemColors.Window;
            this.tbAnzRaten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAnzRaten.Format = null;
            this.tbAnzRaten.Location = new System.Drawing.Point(160, 88);
            this.tbAnzRaten.MaxLength = 11;
            this.tbAnzRaten.MaxValue = 2147483647;
            this.tbAnzRaten.MinValue = -2147483647;
            this.tbAnzRaten.Name = "tbAnzRaten";
            this.tbAnzRaten.Protected = false;
            this.tbAnzRaten.Size = new System.Drawing.Size(77, 21);
            this.tbAnzRaten.TabIndex = 2;
            this.tbAnzRaten.Text = "0";
            this.tbAnzRaten.TabForwardHandling = true;
            this.tbAnzRaten.TextChanged += new System.EventHandler(this.tbAnzRaten_TextChanged);
            // 
            // ucDatumEnde
            // 
            this.ucDatumEnde.AllowEmpty = true;
            this.ucDatumEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucDatumEnde.Location = new System.Drawing.Point(408, 88);
            this.ucDatumEnde.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucDatumEnde.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.ucDatumEnde.Name = "ucDatumEnde";
            this.ucDatumEnde.Protected = false;
            this.ucDatumEnde.Size = new System.Drawing.Size(106, 26);
            this.ucDatumEnde.TabIndex = 3;
            // 
            // ucZahlBed
            // 
            this.ucZahlBed.AllowEmpty = true;
            this.ucZahlBed.BezeichnungVisible = true;
            this.ucZahlBed.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucZahlBed.Location = new System.Drawing.Point(160, 24);
            this.ucZahlBed.Name = "ucZahlBed";
            this.ucZahlBed.Protected = false;
            this.ucZahlBed.Size = new System.Drawing.Size(352, 21);
            this.ucZahlBed.TabIndex = 0;
            this.ucZahlBed.User = null;
            // 
            // PeriodischVBDialog
            // 
            this.AcceptButton = this.buOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(537, 194);
            this.Controls.Add(this.groupBox1);
            this.Name = "PeriodischVBDialog";
            this.Text = "Periodisch buchen";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Vom Windows Form-Designer generierter Code
        #endregion Windows Form-Designer generierter Code

        /// <summary>
        /// The end date is recalculated from the database's current date plus the number of
        /// instalments in months, whatever date was shown before. Example: 12 instalments from 15
        /// March gives 15 March of the next year. Typing a count clears endless repetition; emptying
        /// the field, as checking endless repetition does, leaves the box as it is.
        /// </summary>
        private void tbAnzRaten_TextChanged(object sender, System.EventArgs e)
        {
            if (this.ucDatumEnde.FenvitoValue != null)
            {
                // The picker carries the base date here: this first assignment loads the database
                // date, so the next line reads it back through FenvitoValue before it adds the
                // months.
                this.ucDatumEnde.Value = user.Datenbankverbindung.GetDate();
                this.ucDatumEnde.Value = this.ucDatumEnde.FenvitoValue.Date.AddMonths(tbAnzRaten.Value);
            }
            else
            {
                this.ucDatumEnde.Value = user.Datenbankverbindung.GetDate();
                this.ucDatumEnde.Value = this.ucDatumEnde.FenvitoValue.Date.AddMonths(tbAnzRaten.Value);
            }
            if (tbAnzRaten.Text != "")
                this.cbWiederholung.Checked = false;
        }

        /// <summary>
        /// Endless repetition clears the instalment count and the end date. Unchecking restores the
        /// end date to the database's current date.
        /// </summary>
        private void cbWiederholung_CheckedChanged(object sender, System.EventArgs e)
        {
            if (cbWiederholung.Checked)
            {
                this.tbAnzRaten.Clear();
                // This assignment must come after Clear. When the count was not empty, clearing it
                // raises tbAnzRaten_TextChanged, which writes a date into the picker, and this
                // line empties the picker again.
                this.ucDatumEnde.FenvitoValue = null;
            }
            else
            {
                // The count is empty at this point, so the restored date is the database's current
                // date and is not derived from an instalment count.
                this.ucDatumEnde.FenvitoValue = new FenvitoDate(user.Datenbankverbindung.GetDate());
            }
        }

        private void ucZahlBed_AuswahlGeändert(object sender, EventArgs e)
        {
            // The public Zahlungsbedingung property reads the picker and not this field, so this
            // field only mirrors the picker's selection.
            this.aktZahlungsbedingung = this.ucZahlBed.Zahlungsbedingung;
        }

        #region EventHandler
        /// <summary>
        /// A count or endless repetition is required before OK is accepted. Otherwise the user is
        /// notified, focus returns to the count field, and the dialog stays open.
        /// </summary>
        private void buOK_Click(object sender, System.EventArgs e)
        {
            // The check looks at the raw text and not at the parsed value, so a typed "0" counts
            // as an entered instalment count and passes.
            if (tbAnzRaten.Text == "" &&
                     !cbWiederholung.Checked)
            {
                WindowsControlLibrary.FenvitoEvents.Notification(Sprachtools.Translate("Bitte wählen Sie die Anzahl der Raten aus\noder wählen Sie das Kontrollkästchen für Wiederholen ohne festgelegtes Ende!"));
                tbAnzRaten.Focus();
                // Clicking the button applies its own DialogResult of OK to the form before this
                // handler runs, so setting the result back to None here is what keeps the modal
                // dialog open.
                this.DialogResult = System.Windows.Forms.DialogResult.None;
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }
        #endregion
    }
}
