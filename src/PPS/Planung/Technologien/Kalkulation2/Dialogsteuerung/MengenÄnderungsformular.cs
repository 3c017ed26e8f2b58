/*
 * Asks for a changed quantity and, when the dialog is closed with the OK button, writes it into
 * the calculation and recalculates it. The constructor stores the technology and the calculation
 * before the controls are built. OnClosing reads the text box value, pairs it with the
 * technology's current lot-size unit, assigns it to MengeAb and then calls the surcharge-basis
 * step and Kalkulieren in that order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using WindowsControlLibrary;
using PPS.Planung.Technologien.Kalkulation2;

namespace PPS.Planung.Technologien.Kalkulation2.Dialogsteuerung
{
	/// <summary>
	/// Summary description for MengenÄnderungsformular.
	/// </summary>
	public class MengenÄnderungsformular : FenvitoBaseDialog
	{
		#region Forms-classes
		private FenvitoButton buOK;
		private FenvitoButton buAbbrechen;
		private GroupBox groupBox1;
		private DecimalTextBox tbMinimalmenge;		
		private FenvitoLabel label4;
		#endregion 

		private PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.KalkulationK kalkulation;
		private Technologie technologie;

		private Container components = null;
// ---------------------
		public MengenÄnderungsformular(Technologie tech, PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.KalkulationK kalk)
		{
			this.technologie=tech;
			this.kalkulation=kalk;
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) components.Dispose();
			}
			base.Dispose( disposing );
		}
// -------------------
		protected override void  OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Only buOK sets DialogResult to OK. Cancel or the window's close box leave the
			// calculation untouched.
			if (this.DialogResult==DialogResult.OK)
			{
				// The entered number is taken in the lot size's current unit. For example, 250
				// becomes a WertEinheit of 250 in that unit, with no conversion.
				WindowsControlLibrary.Einheit ein = technologie.Losgröße.AktEinheit;
				WindowsControlLibrary.WertEinheit we = new WindowsControlLibrary.WertEinheit(tbMinimalmenge.Value, ein);
				kalkulation.MengeAb = we ;
				// This runs after MengeAb is set and before Kalkulieren, so the recalculation sees
				// both the new quantity and whatever this call prepares.
				PPS.Planung.Technologien.Kalkulation2.Anwendungsfallsteuerung.Kalkulationssteuerung.GetZuschlagsgrundlagen(kalkulation,technologie);
				kalkulation.Kalkulieren();
			}
			base.OnClosing(e);
		}
// -------------------
		#region Windows Form-Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buOK = new WindowsControlLibrary.FenvitoButton();
			this.buAbbrechen = new WindowsControlLibrary.FenvitoButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbMinimalmenge = new WindowsControlLibrary.DecimalTextBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(58, 78);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(96, 26);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "Kalkulieren";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(163, 78);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(96, 26);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbMinimalmenge);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Location = new System.Drawing.Point(10, 9);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(268, 51);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// tbMinimalmenge
			// 
			this.tbMinimalmenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbMinimalmenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMinimalmenge.Format = "n4";
			this.tbMinimalmenge.Location = new System.Drawing.Point(163, 17);
			this.tbMinimalmenge.MaxValue = new System.Decimal(new int[] {
																			1316134902,
																			2328,
																			0,
																			65536});
			this.tbMinimalmenge.MinValue = new System.Decimal(new int[] {
																			1316134902,
																			2328,
																			0,
																			-2147418112});
			this.tbMinimalmenge.Name = "tbMinimalmenge";
			this.tbMinimalmenge.Size = new System.Drawing.Size(96, 21);
			this.tbMinimalmenge.TabIndex = 1;
			this.tbMinimalmenge.Value = new System.Decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 0});
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(19, 17);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(135, 19);
			this.label4.TabIndex = 1;
			this.label4.Text = "geänderte Menge:";
			// 
			// MengenÄnderungsformular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(288, 108);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Name = "MengenÄnderungsformular";
			this.Text = "Menge ändern";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
