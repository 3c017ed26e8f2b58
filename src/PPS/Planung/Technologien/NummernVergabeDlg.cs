/*
 * Dialog that asks for the number of a new master technology copied from a given source
 * technology. The text box starts with the source's number. When the dialog closes with OK, the
 * Closing handler checks that the number is not empty and not already taken, then copies the
 * source under that number. A failed check keeps the dialog open. ZielTechnologie returns the copy
 * after a successful close, and Enter acts as OK unless the cancel button has focus.
 */
using System;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Zusammenfassung für NummernVergabeDlg.
	/// </summary>
	public class NummernVergabeDlg : WindowsControlLibrary.FenvitoDialog
	{
		private System.Windows.Forms.TextBox tbNummer;
        private Technologie erzeugteTechnologie;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
        private Technologie quellTechnologie;

		private void InitializeComponent()
		{
            this.tbNummer = new System.Windows.Forms.TextBox();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.SuspendLayout();
            // 
            // tbNummer
            // 
            this.tbNummer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNummer.Location = new System.Drawing.Point(16, 32);
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(327, 21);
            this.tbNummer.TabIndex = 1001;
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.AutoSize = true;
            this.fenvitoLabel1.Location = new System.Drawing.Point(16, 8);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(327, 15);
            this.fenvitoLabel1.TabIndex = 1002;
            this.fenvitoLabel1.Text = "Bitte vergeben Sie eine Nummer für die neue Technologie.";
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NummernVergabeDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(361, 114);
            this.Controls.Add(this.fenvitoLabel1);
            this.Controls.Add(this.tbNummer);
            this.Name = "NummernVergabeDlg";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.NummernVergabeDlg_Closing);
            this.Controls.SetChildIndex(this.tbNummer, 0);
            this.Controls.SetChildIndex(this.fenvitoLabel1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// InitializeComponent runs before the null check, so the controls exist even when the
        /// constructor throws.
        /// </summary>
        public NummernVergabeDlg(Technologie tech)
		{
            this.InitializeComponent();
			this.Text = Sprachtools.Translate("Neue Stammtechnologie anlegen");
			if (tech == null)
			{
                throw new System.ArgumentException(Sprachtools.Translate("Übergebene Technolgie war null!"));
			}
            this.quellTechnologie = tech;
            // Prefilled with the source's number; confirming it unchanged is rejected whenever
            // ExistsTechNummer finds that number.
            this.tbNummer.Text = tech.Nummer;
			// Tab order after construction: text box, then OK, then cancel, overriding the
			// designer values.
			this.tbNummer.TabIndex = 1;
            this.OkButton.TabIndex = 2;
            this.AbbrechenButton.TabIndex = 3;
        }

        public string Nummer
        {
            get{return this.tbNummer.Text;}
        }
        public Technologie ZielTechnologie
        {
            // Null until an OK close has passed both checks and the copy succeeded.
            get { return this.erzeugteTechnologie; }
        }

        public Technologie QuellTechnologie
        {
            get { return quellTechnologie; }
            // Can replace the source after construction; the copy uses whatever value is set when
            // the dialog closes.
            set { quellTechnologie = value; }
        }

        private void NummernVergabeDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // Only an OK close is checked and copies; any other close leaves ZielTechnologie null.
            if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
                // Cancelling Closing keeps the dialog open so the user can correct the number.
                if (this.tbNummer.Text == "")
				{
					e.Cancel = true;
					FenvitoEvents.Notification(Sprachtools.Translate("Bitte eine Nummer wählen."));
					return;
				}
				
				if (Technologie.ExistsTechNummer(this.tbNummer.Text))
				{
					e.Cancel = true;
					FenvitoEvents.Notification(Sprachtools.Translate("Es existiert bereits eine Technologie mit dieser Nummer.\r\nBitte wählen Sie eine anderen Wert."));
					return;
				}
                //Neue Technologie erzeugen
				try
				{
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    // The copy is made while the dialog closes, so ZielTechnologie is set only
                    // after a confirmed, successful close.
                    this.erzeugteTechnologie = this.quellTechnologie.Copy(this.tbNummer.Text);

					this.Cursor = System.Windows.Forms.Cursors.Default;
				}
				catch(System.Exception)
				{
					// Keeps the dialog open and rethrows, so the error still reaches the caller.
					e.Cancel = true;
					// The bare throw keeps the original stack trace.
					throw;
				}
				finally
				{
					// Also resets the cursor when the copy throws.
					this.Cursor = System.Windows.Forms.Cursors.Default;
				}
			}
		}

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // Enter confirms and closes unless the cancel button has focus; the checks in Closing can still cancel the close.
            if (keyData == System.Windows.Forms.Keys.Enter && !this.AbbrechenButton.Focused)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                // Close raises Closing, so the empty and duplicate checks run for Enter just as
                // for the OK button.
                this.Close();
                return true;
            }

            return base.ProcessCmdKey (ref msg, keyData);
        }

    }
}
