/*
 * A dialog that hosts one resource-usage control filling its client area and initialises that
 * control with the resource header id it is given.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Ressourcen
{
	/// <summary>
	/// Zusammenfassung für RessourcenVerwendungsDlg.
	/// </summary>
	public class RessourcenVerwendungsDlg : WindowsControlLibrary.FenvitoDialog
	{
		private Ressourcenverwendungsnachweis ucRessVerwendung;
		
		private System.ComponentModel.Container components;

		public RessourcenVerwendungsDlg(int ressheaderid)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// This must follow InitializeComponent, because the control is only created there.
			ucRessVerwendung.Init(ressheaderid);
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose, not during finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.ucRessVerwendung = new Ressourcenverwendungsnachweis();
            this.SuspendLayout();
            // 
            // ucRessVerwendung
            // 
            this.ucRessVerwendung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucRessVerwendung.Location = new System.Drawing.Point(0, 0);
            this.ucRessVerwendung.Name = "ucRessVerwendung";
            this.ucRessVerwendung.Size = new System.Drawing.Size(432, 349);
            this.ucRessVerwendung.TabIndex = 0;
            // 
            // RessourcenVerwendungsDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(432, 349);
            this.Controls.Add(this.ucRessVerwendung);
            this.Name = "RessourcenVerwendungsDlg";
            this.Text = "Ressourcenverwendung";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
