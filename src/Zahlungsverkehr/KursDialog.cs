/*
 * Modal dialog that shows a given exchange rate in two boxes, marks the first as Protected and
 * lets the user edit the second, returning the edited payment rate through Kurs. The value is
 * captured whenever the edit box is validated and again when the dialog closes with OK, where an
 * empty box keeps the dialog open with a notification.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace Zahlungsverkehr
{
	/// <summary>
	/// Zusammenfassung für Kurs.
	/// </summary>
	public class KursDialog : WindowsControlLibrary.FenvitoBaseDialog
	{
        private decimal kurs;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
        private System.Windows.Forms.GroupBox gbKurs;
        private WindowsControlLibrary.FenvitoLabel laKurs;
        private WindowsControlLibrary.FenvitoLabel laZahlungskurs;
        private WindowsControlLibrary.DecimalTextBox tbKurs;
        private WindowsControlLibrary.DecimalTextBox tbZahlungskurs;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Both boxes start with the caller's rate, so OK without edits returns that same rate.
		/// </summary>
		public KursDialog(decimal kurs)
		{
            InitializeComponent();
            tbKurs.Value=kurs;
            tbZahlungskurs.Value=kurs;
            tbKurs.Protected=true;
			tbZahlungskurs.Focus();
        }

        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.gbKurs = new System.Windows.Forms.GroupBox();
            this.tbZahlungskurs = new WindowsControlLibrary.DecimalTextBox();
            this.tbKurs = new WindowsControlLibrary.DecimalTextBox();
            this.laZahlungskurs = new WindowsControlLibrary.FenvitoLabel();
            this.laKurs = new WindowsControlLibrary.FenvitoLabel();
            this.gbKurs.SuspendLayout();
            this.SuspendLayout();
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(96, 103);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(90, 25);
            this.buOK.TabIndex = 1;
            this.buOK.Text = "OK";
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(202, 103);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(90, 25);
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // gbKurs
            // 
            this.gbKurs.Controls.Add(this.tbZahlungskurs);
            this.gbKurs.Controls.Add(this.tbKurs);
            this.gbKurs.Controls.Add(this.laKurs);
            this.gbKurs.Controls.Add(this.laZahlungskurs);
            this.gbKurs.Location = new System.Drawing.Point(5, 9);
            this.gbKurs.Name = "gbKurs";
            this.gbKurs.Size = new System.Drawing.Size(288, 86);
            this.gbKurs.TabIndex = 0;
            this.gbKurs.TabStop = false;
            // 
            // tbZahlungskurs
            // 
            this.tbZahlungskurs.Format = "n6";
            this.tbZahlungskurs.Location = new System.Drawing.Point(154, 52);
            this.tbZahlungskurs.MaxValue = new decimal(new int[] {
                                                                     1316134902,
                                                                     2328,
                                                                     0,
                                                                     65536});
            this.tbZahlungskurs.MinValue = new decimal(new int[] {
                                                                     1316134902,
                                                                     2328,
                                                                     0,
                                                                     -2147418112});
            this.tbZahlungskurs.Name = "tbZahlungskurs";
            this.tbZahlungskurs.Size = new System.Drawing.Size(120, 21);
            this.tbZahlungskurs.TabIndex = 1;
            this.tbZahlungskurs.Value = new decimal(new int[] {
                                                                  0,
                                                                  0,
                                                                  0,
                                                                  393216});
            this.tbZahlungskurs.Validated += new System.EventHandler(this.tbZahlungskurs_Validated);
            // 
            // tbKurs
            // 
            this.tbKurs.Format = "n6";
            this.tbKurs.Location = new System.Drawing.Point(154, 17);
            this.tbKurs.MaxValue = new decimal(new int[] {
                                                             1316134902,
                                                             2328,
                                                             0,
                                                             65536});
            this.tbKurs.MinValue = new decimal(new int[] {
                                                             1316134902,
                                                             2328,
                                                             0,
                                                             -2147418112});
            this.tbKurs.Name = "tbKurs";
            this.tbKurs.Size = new System.Drawing.Size(120, 21);
            this.tbKurs.TabIndex = 0;
            this.tbKurs.Value = new decimal(new int[] {
                                                          0,
                                                          0,
                                                          0,
                                                          393216});
            // 
            // laZahlungskurs
            // 
            this.laZahlungskurs.Location = new System.Drawing.Point(10, 52);
            this.laZahlungskurs.Name = "laZahlungskurs";
            this.laZahlungskurs.Size = new System.Drawing.Size(144, 21);
            this.laZahlungskurs.TabIndex = 2;
            this.laZahlungskurs.Text = "Kurs des Kreditinstitutes";
            this.laZahlungskurs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laKurs
            // 
            this.laKurs.Location = new System.Drawing.Point(10, 17);
            this.laKurs.Name = "laKurs";
            this.laKurs.Size = new System.Drawing.Size(120, 21);
            this.laKurs.TabIndex = 1;
            this.laKurs.Text = "Zahlungskurs";
            this.laKurs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // KursDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(301, 136);
            this.Controls.Add(this.gbKurs);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.MaximumSize = new System.Drawing.Size(307, 164);
            this.MinimumSize = new System.Drawing.Size(230, 146);
            this.Name = "KursDialog";
            this.Text = "Zahlungskurs";
            this.gbKurs.ResumeLayout(false);
            this.gbKurs.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion

        #region Eventmethoden

        private void buAbbrechen_Click(object sender, System.EventArgs e)
        {
            this.DialogResult=DialogResult.Cancel;
        }

        private void buOK_Click(object sender, System.EventArgs e)
        {
            this.DialogResult=DialogResult.OK;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Runs on every close, but only an OK result is checked. The value is copied into kurs
        /// before the empty-text test. Throwing ApplicationException sends the error to the catch,
        /// which shows it and sets e.Cancel so the dialog stays open for correction.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if(this.DialogResult == DialogResult.OK)
                {
                    kurs = tbZahlungskurs.Value;

                    // Zahlungskurs muss angegeben sein
                    if(tbZahlungskurs.Text=="")
                        throw new ApplicationException(Sprachtools.Translate("Geben Sie bitte einen Zahlungskurs an."));
                }

            } catch(ApplicationException ex)
            {
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
                e.Cancel = true;
            }
        }

        #endregion

        #region Eigenschaften

        public decimal Kurs
        {
            get {return kurs;}
        }

        #endregion

        /// <summary>
        /// Keeps kurs current whenever focus leaves the edit box, so Kurs can already hold an
        /// edited value when the dialog is cancelled.
        /// </summary>
        private void tbZahlungskurs_Validated(object sender, System.EventArgs e)
        {
            kurs = tbZahlungskurs.Value;
        }
    }
}
