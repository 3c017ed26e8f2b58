/*
 * Shows a resizable, read-only dialog for a given calculation, with a KalkulationGrafikAuswertung
 * control docked to fill the form. The OK button is hidden and the cancel button is relabelled as
 * a close button. The window title is built and the chart is initialised only when a current user
 * exists. Otherwise the designer's default title remains and Init is never called.
 */
using PPS.Planung.Technologien.Kalkulation2.Controls;
using PPS.Planung.Technologien;

using Fenvito;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation2
{
	/// <summary>
	/// Dialog zur grafischen Auswertung einer Kalkulation.
	/// </summary>
	public class GrafikAuswertungDialog : WindowsControlLibrary.FenvitoDialog
	{
		private System.ComponentModel.Container components = null;
		private PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationGrafikAuswertung ucGrafik;
		
        /// <summary>
        /// Konstruktor
        /// </summary>
		public GrafikAuswertungDialog(Kalkulation.Kalkulation kalkulation)
		{
			InitializeComponent();
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            // The dialog only displays results, so the only button left is the one that closes it.
            this.OkButton.Visible = false;
            this.AbbrechenButton.Text = Sprachtools.Translate("Schliessen");

			#region Namen dieses Dialogs setzen
            if (Benutzerverwaltung.User.Current != null)
            {
                // The title names the last calculation date and the editor's full name when both
                // are present. Otherwise it falls back to the description of the current
                // technology.
                if (kalkulation.ZuletztKalkAm != null && kalkulation.Bearbeiter != null)
                    this.Text = Sprachtools.Translate("Kalkulation vom: {0} durch: {1}", kalkulation.ZuletztKalkAm.Date.ToShortDateString(), kalkulation.Bearbeiter.VollName);
                else
                    this.Text = Sprachtools.Translate("Kalkulation der Technologie: {0}", kalkulation.AktuelleTechnologie.Bezeichnung);

                // The grafik control receives the calculation only after the title is set, and
                // only in the user branch.
                this.ucGrafik.Init(kalkulation);
            }
			#endregion
		}

		#region Ressourcen

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Base disposal runs whether or not disposing is true.
			base.Dispose( disposing );
		}
		#endregion

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.ucGrafik = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationGrafikAuswertung();
            this.SuspendLayout();
            // 
            // ucGrafik
            // 
            this.ucGrafik.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGrafik.Location = new System.Drawing.Point(0, 0);
            this.ucGrafik.Name = "ucGrafik";
            this.ucGrafik.Size = new System.Drawing.Size(1010, 484);
            this.ucGrafik.TabIndex = 1001;

            // 
            // GrafikAuswertungDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1010, 527);
            this.Controls.Add(this.ucGrafik);
            this.Name = "GrafikAuswertungDialog";
            this.Text = "GrafikAuswertungDialog";
            this.Controls.SetChildIndex(this.ucGrafik, 0);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
