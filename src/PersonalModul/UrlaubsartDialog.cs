/*
 * Edits one Urlaubsart object in a modal dialog. The constructor copies the object's name, two
 * flags and description into the controls. The OK button sets DialogResult, which closes the
 * dialog and runs OnClosing. There the entries are validated and the name must be non-empty and
 * accepted by CheckUArtName; then they are written back and Save is called. Any exception is shown
 * to the user and the dialog stays open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Description of UrlaubsartDialog.
	/// </summary>
	public class UrlaubsartDialog : FenvitoBaseDialog
	{
		private System.Windows.Forms.GroupBox grpUArt;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoTextBox tbUArtName;
		private WindowsControlLibrary.FenvitoLabel label2;
		private System.Windows.Forms.CheckBox cbAbgezogen;
		private System.Windows.Forms.CheckBox cbBezahlt;
		private WindowsControlLibrary.FenvitoLabel label3;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private WindowsControlLibrary.FenvitoTextBox tbUArtBeschreibung;

		// Der Container für irgendwelche Komponenten
		private System.ComponentModel.Container components = null;
		
		// Verweise auf die Urlaubsart
		private Urlaubsart urlaubsart;

		/// <summary>
		/// Designermethode. Bitte nur mit dem Designer ändern
		/// </summary>
		private void InitializeComponent()
		{
			this.grpUArt = new System.Windows.Forms.GroupBox();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.cbBezahlt = new System.Windows.Forms.CheckBox();
			this.cbAbgezogen = new System.Windows.Forms.CheckBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.tbUArtName = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.tbUArtBeschreibung = new WindowsControlLibrary.FenvitoTextBox();
			this.grpUArt.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpUArt
			// 
			this.grpUArt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.grpUArt.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.tbUArtBeschreibung,
																					this.label3,
																					this.cbBezahlt,
																					this.cbAbgezogen,
																					this.label2,
																					this.tbUArtName,
																					this.label1});
			this.grpUArt.Location = new System.Drawing.Point(0, 0);
			this.grpUArt.Name = "grpUArt";
			this.grpUArt.Size = new System.Drawing.Size(288, 248);
			this.grpUArt.TabIndex = 0;
			this.grpUArt.TabStop = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 16);
			this.label3.TabIndex = 6;
			this.label3.Text = "Attribute";
			// 
			// cbBezahlt
			// 
			this.cbBezahlt.Location = new System.Drawing.Point(96, 104);
			this.cbBezahlt.Name = "cbBezahlt";
			this.cbBezahlt.Size = new System.Drawing.Size(96, 24);
			this.cbBezahlt.TabIndex = 3;
			this.cbBezahlt.Text = "Wird bezahlt";
			// 
			// cbAbgezogen
			// 
			this.cbAbgezogen.Location = new System.Drawing.Point(96, 72);
			this.cbAbgezogen.Name = "cbAbgezogen";
			this.cbAbgezogen.Size = new System.Drawing.Size(184, 24);
			this.cbAbgezogen.TabIndex = 2;
			this.cbAbgezogen.Text = "Wird vom Urlaub abgezogen";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 144);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 24);
			this.label2.TabIndex = 3;
			this.label2.Text = "Beschreibung";
			// 
			// tbUArtName
			// 
			this.tbUArtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbUArtName.BackColor = System.Drawing.SystemColors.Window;
			this.tbUArtName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbUArtName.Location = new System.Drawing.Point(96, 32);
			this.tbUArtName.Name = "tbUArtName";
			this.tbUArtName.Protected = false;
			this.tbUArtName.Size = new System.Drawing.Size(184, 21);
			this.tbUArtName.TabForwardHandling = true;
			this.tbUArtName.TabIndex = 1;
			this.tbUArtName.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name";
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(128, 256);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(72, 24);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buUArtOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(208, 256);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(72, 24);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buUArtAbbrechen_Click);
			// 
			// tbUArtBeschreibung
			// 
			this.tbUArtBeschreibung.Location = new System.Drawing.Point(96, 144);
			this.tbUArtBeschreibung.Multiline = true;
			this.tbUArtBeschreibung.Name = "tbUArtBeschreibung";
			this.tbUArtBeschreibung.Protected = false;
			this.tbUArtBeschreibung.Size = new System.Drawing.Size(184, 96);
			this.tbUArtBeschreibung.TabForwardHandling = true;
			this.tbUArtBeschreibung.TabIndex = 7;
			this.tbUArtBeschreibung.Text = "";
			// 
			// UrlaubsartDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(290, 287);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buAbbrechen,
																		  this.buOK,
																		  this.grpUArt});
			this.Name = "UrlaubsartDialog";
			this.Text = "Urlaubsart";
			this.grpUArt.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// Konstruktor des Urlaubsart-Dialogs
		/// </summary>
		/// <param name="uArt">Urlaubsart</param>
		public UrlaubsartDialog(Urlaubsart uArt)
		{
			// The controls must exist before MaskenLaden writes into them.
			InitializeComponent();

			urlaubsart = uArt;
			
			// uArt is not checked for null, so a null argument fails in MaskenLaden.
			MaskenLaden();
		}

		/// <summary>
		/// Lade die Maskeninhalte
		/// </summary>
		private void MaskenLaden()
		{
			tbUArtName.Text			= urlaubsart.uArt;
			cbAbgezogen.Checked		= urlaubsart.abgezogen;
			cbBezahlt.Checked		= urlaubsart.bezahlt;
			tbUArtBeschreibung.Text = urlaubsart.uArtBeschreibung;
		}
		
		/// <summary>
		/// Bearbeite das Schließen des Dialoges
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			// Only an OK result copies and saves; any other result closes the dialog and leaves
			// the object untouched.
			if (this.DialogResult == DialogResult.OK)
			{
				// Prüfe die Controls.
				if (!ValidateAllControls(this))
				{
					// Cancelling the close keeps the dialog open so the user can correct the
					// input.
					e.Cancel=true;
					return;
				}

				try
				{
					// The empty name is rejected before the uniqueness check runs.
					if (tbUArtName.Text.Length==0)
					{
						throw new System.ApplicationException(Sprachtools.Translate("Bitte geben Sie einen Namen ein."));
					}
					if (!urlaubsart.CheckUArtName(tbUArtName.Text))
					{
						throw new System.ApplicationException(Sprachtools.Translate("Dieser Name ist bereits vergeben.\nBitte wählen Sie einen anderen."));
					}
			
					// Fields are copied only after both checks pass, but if Save then throws, the
					// object keeps the new values while the dialog stays open.
					urlaubsart.uArt					= tbUArtName.Text;
					urlaubsart.abgezogen			= cbAbgezogen.Checked;
					urlaubsart.bezahlt				= cbBezahlt.Checked;
					urlaubsart.uArtBeschreibung		= tbUArtBeschreibung.Text;
				
					urlaubsart.Save();
				}
				catch (Exception exception)
				{
					// Both validation messages and any error from Save end here.
					FenvitoEvents.Notification(exception, Sprachtools.Translate("Eingabefehler"));
					e.Cancel=true;
				}
			}		
		}

		/// <summary>
		/// Räume die benutzten Ressourcen auf
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}		

		private void buUArtOK_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal dialog starts closing, which runs the checks in
			// OnClosing.
			this.DialogResult = DialogResult.OK;
		}

		private void buUArtAbbrechen_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult property and CancelButton already give Cancel, so Escape
			// closes the dialog the same way.
			this.DialogResult = DialogResult.Cancel;
		}
	}
}
