/*
 * Offers a choice between three evaluation types as radio buttons, and GewählterTyp turns the
 * checked button into an Auswertungstyp value; rbFahrtenbuch starts checked, so the dialog opens
 * with one choice already made.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Logistik.Tools;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace Logistik.Fahrtenbücher
{
	/// <summary>
	/// Dieser Dialog wird verwendet, wenn ein Fahrtenbuch ausgewertet
	/// wird.
	/// </summary>
	public class AuswertungDlg : FenvitoDialog
	{
		private System.Windows.Forms.RadioButton rbFahrtenbuch;
		private System.Windows.Forms.RadioButton rbKosten;
		private System.Windows.Forms.RadioButton rbSteuer;

		private void InitializeComponent()
		{
			this.rbFahrtenbuch = new System.Windows.Forms.RadioButton();
			this.rbKosten = new System.Windows.Forms.RadioButton();
			this.rbSteuer = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// rbFahrtenbuch
			// 
			this.rbFahrtenbuch.Checked = true;
			this.rbFahrtenbuch.Location = new System.Drawing.Point(8, 8);
			this.rbFahrtenbuch.Name = "rbFahrtenbuch";
			this.rbFahrtenbuch.TabIndex = 1001;
			this.rbFahrtenbuch.TabStop = true;
			this.rbFahrtenbuch.Text = "Fahrtenbuch";
			// 
			// rbKosten
			// 
			this.rbKosten.Location = new System.Drawing.Point(8, 32);
			this.rbKosten.Name = "rbKosten";
			this.rbKosten.TabIndex = 1002;
			this.rbKosten.Text = "Kosten";
			// 
			// rbSteuer
			// 
			this.rbSteuer.Location = new System.Drawing.Point(8, 56);
			this.rbSteuer.Name = "rbSteuer";
			this.rbSteuer.TabIndex = 1003;
			this.rbSteuer.Text = "Steuer";
			// 
			// AuswertungDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(178, 127);
			this.Controls.Add(this.rbSteuer);
			this.Controls.Add(this.rbKosten);
			this.Controls.Add(this.rbFahrtenbuch);
			this.Name = "AuswertungDlg";
			this.Text = "Auswertung";
			this.Controls.SetChildIndex(this.rbFahrtenbuch, 0);
			this.Controls.SetChildIndex(this.rbKosten, 0);
			this.Controls.SetChildIndex(this.rbSteuer, 0);
			this.ResumeLayout(false);
		}

		public AuswertungDlg()
		{
			InitializeComponent();
		}

          public Auswertungstyp GewählterTyp
          {
               get
               {
                    // The buttons are tested in a fixed order, and the first one found checked
                    // decides the result.
                    if (rbFahrtenbuch.Checked)
                         return Auswertungstyp.Fahrtenbuch;
                    if (rbKosten.Checked)
                         return Auswertungstyp.Kosten;
                    if (rbSteuer.Checked)
                         return Auswertungstyp.Steuerbetrachtung;

                    // Reached only when none of the three buttons is checked.
                    throw new ArgumentException(
                         Sprachtools.Translate("Kein gültiger Auswerungstyp übergeben."));
                }
          }
     }
}
