/*
 * Asks for a project number in a modal dialog and, when it is confirmed with OK, records the
 * number through the LaufnummerAlpha and then on the Projekt; a rejected number keeps the dialog
 * open.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace ProjektModul
{
	/// <summary>
	/// Bildschirmmaske zur Vergabe einer Projektnummer.
	/// </summary>
	internal class ProjektNummernVergabeDlg : WindowsControlLibrary.FenvitoDialog
	{
		// <Neue Eingabevariablen hier Deklarieren>
		System.Windows.Forms.TextBox tbNummer;

		WindowsControlLibrary.FenvitoLabel laText;
		private Projekt projekt;
		private LaufnummerAlpha nummer;

		// </Neue Eingabevariablen hier Deklarieren>

		// <Konstruktor>
		public ProjektNummernVergabeDlg(Projekt proj, LaufnummerAlpha ldfnum) {
			projekt = proj;
			nummer = ldfnum;

			InitializeComponent();
		}
		// </Konstruktor>

		// <InitializeComponent>
		private void InitializeComponent()
		{
			tbNummer = new System.Windows.Forms.TextBox();

			this.laText = new WindowsControlLibrary.FenvitoLabel();
			this.SuspendLayout();

			this.tbNummer.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.tbNummer.Location = new System.Drawing.Point(16, 32);
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.Size = new System.Drawing.Size(327, 21);
			this.tbNummer.TabIndex = 1;
			// 
			// laText
			// 
			this.laText.AutoSize = true;
			this.laText.Location = new System.Drawing.Point(16, 8);
			this.laText.Name = "laText";
			this.laText.Size = new System.Drawing.Size(301, 15);
			this.laText.TabIndex = 1002;
			this.laText.Text = "Bitte vergeben Sie eine Nummer für das Projekt.";
			this.laText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(361, 114);

			this.Controls.Add(this.laText);
			this.Controls.Add(this.tbNummer);

			this.Name = "ProjektNummernVergabeDlg";
			this.Text = Sprachtools.Translate("Projektnummer eingeben");
			this.Closing += new System.ComponentModel.CancelEventHandler(ProjektNummernVergabeDlg_Closing);

			this.Controls.SetChildIndex(this.tbNummer, 0);
			this.Controls.SetChildIndex(this.laText, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		// </InitializeComponent>
		/// <summary>
		/// Nimmt die Eingabe entgegen
		/// </summary>
		private void ProjektNummernVergabeDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK) {
				try {
					// Save runs first, so when it throws the project keeps its previous number.
					nummer.Save(this.tbNummer.Text);
					projekt.Nummer = this.tbNummer.Text;				
				}
				catch (FenvitoIllegalOperationException ex) {
					// Cancelling the close lets the user correct the entry; the exception text is
					// translated before it is shown.
					e.Cancel = true;
					FenvitoEvents.Notification(Sprachtools.Translate(ex.Message));
				}
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch(keyData)
			{
				// Return confirms the dialog, which runs the Closing handler that stores the
				// number, unless the cancel button has focus.
				case Keys.Return:
					if (this.AbbrechenButton.Focused)
						break;
					this.DialogResult = DialogResult.OK;
					this.Close();
					return true;

			}
			// Other keys, and Return while the cancel button is focused, get the default handling.
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
