/*
 * Dialog for entering a route name and distance, opened either to edit an existing route (only
 * route and distance shown, height 144) or to create a new one with start and destination town and
 * postal code prefilled (height 344). The properties read the values straight from the controls.
 * On closing with OK the Closing handler checks the required fields; if the user chooses to leave
 * with gaps, DialogResult becomes Abort, so callers need to test for OK rather than for anything
 * but Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Logistik.Fahrtenbücher;
using L=Fenvito.Globalization.Sprachtools;

namespace Logistik.Fahrtenbücher
{
	/// <summary>
	/// Summary description for EingabeDlg.
	/// </summary>
	public class EingabeDlg : WindowsControlLibrary.FenvitoDialog
	{
		#region Componentelemente
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoTextBox tbRoute;
		private WindowsControlLibrary.DecimalTextBox tbEntfernung;
		private System.Windows.Forms.GroupBox gbZiel;
		private System.Windows.Forms.GroupBox gbStart;
		private WindowsControlLibrary.AnschriftsFeld ucAnschNach;
		private WindowsControlLibrary.AnschriftsFeld ucAnschVon;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private WindowsControlLibrary.FenvitoLabel label2;
		#endregion

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EingabeDlg));
			this.tbRoute = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbEntfernung = new WindowsControlLibrary.DecimalTextBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.gbZiel = new System.Windows.Forms.GroupBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.ucAnschNach = new WindowsControlLibrary.AnschriftsFeld();
			this.gbStart = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ucAnschVon = new WindowsControlLibrary.AnschriftsFeld();
			this.panel3 = new System.Windows.Forms.Panel();
			this.gbZiel.SuspendLayout();
			this.panel2.SuspendLayout();
			this.gbStart.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbRoute
			// 
			this.tbRoute.Location = new System.Drawing.Point(80, 16);
			this.tbRoute.Name = "tbRoute";
			this.tbRoute.Size = new System.Drawing.Size(328, 21);
			this.tbRoute.TabIndex = 1001;
			this.tbRoute.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 23);
			this.label1.TabIndex = 1002;
			this.label1.Text = "Route";
			// 
			// tbEntfernung
			// 
			this.tbEntfernung.Format = "n1";
			this.tbEntfernung.Location = new System.Drawing.Point(80, 48);
			this.tbEntfernung.MaxValue = new decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 65536});
			this.tbEntfernung.MinValue = new decimal(new int[] {
																 0,
																 0,
																 0,
																 0});
			this.tbEntfernung.Name = "tbEntfernung";
			this.tbEntfernung.Size = new System.Drawing.Size(120, 21);
			this.tbEntfernung.TabIndex = 1003;
			this.tbEntfernung.Value = new decimal(new int[] {
																0,
																0,
																0,
																0});
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 1004;
			this.label2.Text = "Entfernung";
			// 
			// gbZiel
			// 
			this.gbZiel.Controls.Add(this.panel2);
			this.gbZiel.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbZiel.Location = new System.Drawing.Point(0, 96);
			this.gbZiel.Name = "gbZiel";
			this.gbZiel.Size = new System.Drawing.Size(418, 104);
			this.gbZiel.TabIndex = 1005;
			this.gbZiel.TabStop = false;
			this.gbZiel.Text = "Zielort";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.ucAnschNach);
			this.panel2.Location = new System.Drawing.Point(8, 24);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(400, 72);
			this.panel2.TabIndex = 0;
			// 
			// ucAnschNach
			// 
			this.ucAnschNach.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ucAnschNach.Anschrift = null;
			this.ucAnschNach.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucAnschNach.Location = new System.Drawing.Point(0, -32);
			this.ucAnschNach.Modified = false;
			this.ucAnschNach.Name = "ucAnschNach";
			this.ucAnschNach.Protected = false;
			this.ucAnschNach.Size = new System.Drawing.Size(400, 96);
			this.ucAnschNach.TabIndex = 0;
			this.ucAnschNach.User = null;
			// 
			// gbStart
			// 
			this.gbStart.Controls.Add(this.panel1);
			this.gbStart.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbStart.Location = new System.Drawing.Point(0, 0);
			this.gbStart.Name = "gbStart";
			this.gbStart.Size = new System.Drawing.Size(418, 96);
			this.gbStart.TabIndex = 1006;
			this.gbStart.TabStop = false;
			this.gbStart.Text = "Ausgangsort";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.panel1.Controls.Add(this.ucAnschVon);
			this.panel1.Location = new System.Drawing.Point(8, 16);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(400, 72);
			this.panel1.TabIndex = 0;
			// 
			// ucAnschVon
			// 
			this.ucAnschVon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ucAnschVon.Anschrift = null;
			this.ucAnschVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucAnschVon.Location = new System.Drawing.Point(0, -24);
			this.ucAnschVon.Modified = false;
			this.ucAnschVon.Name = "ucAnschVon";
			this.ucAnschVon.Protected = false;
			this.ucAnschVon.Size = new System.Drawing.Size(400, 96);
			this.ucAnschVon.TabIndex = 0;
			this.ucAnschVon.User = null;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.tbEntfernung);
			this.panel3.Controls.Add(this.label2);
			this.panel3.Controls.Add(this.label1);
			this.panel3.Controls.Add(this.tbRoute);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 199);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(418, 80);
			this.panel3.TabIndex = 1007;
			// 
			// EingabeDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(418, 319);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.gbZiel);
			this.Controls.Add(this.gbStart);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "EingabeDlg";
			this.Text = "Routeneingabe";
			this.Controls.SetChildIndex(this.gbStart, 0);
			this.Controls.SetChildIndex(this.gbZiel, 0);
			this.Controls.SetChildIndex(this.panel3, 0);
			this.gbZiel.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.gbStart.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#region Konstruktoren
		/// <summary>
		/// True in new-route mode; decides which fields the Closing check requires.
		/// </summary>
		private bool isneu;

		public EingabeDlg(string route, decimal entfernung)
		{
			InitializeComponent();
			// Without a current user the constructor stops here: the address fields get no user
			// and the Closing check is never attached.
			if (User.Current==null) return;
			this.ucAnschVon.User = User.Current;
			this.ucAnschNach.User = User.Current;
			this.Closing+=new CancelEventHandler(EingabeDlg_Closing);
			this.Height = 144; this.isneu=false;
			gbStart.Visible=false;gbZiel.Visible=false;
			this.tbRoute.Text=route;
			this.tbEntfernung.Text=entfernung.ToString();
		}

		public EingabeDlg(string startort, string startplz, string zielort, string zielplz)
		{
			InitializeComponent();
			if (User.Current==null) return;
			this.ucAnschVon.User = User.Current;
			this.ucAnschNach.User = User.Current;
			this.Closing+=new CancelEventHandler(EingabeDlg_Closing);
			this.Height = 344;
			this.isneu=true;
			this.ucAnschVon.tbOrt.Text = startort;
			this.ucAnschVon.tbPLZ.Text = startplz;
			this.ucAnschNach.tbOrt.Text = zielort;
			this.ucAnschNach.tbPLZ.Text = zielplz;
		}
		#endregion Konstruktoren
		#region Properties
		public string Route
		{
			get{return this.tbRoute.Text;}
		}
		public decimal Entfernung
		{get{return tbEntfernung.Value;}}
		public string VonOrt
		{get{return ucAnschVon.tbOrt.Text;}}
		public string VonPLZ
		{get{return ucAnschVon.tbPLZ.Text;}}
		public string NachOrt
		{get{return ucAnschNach.tbOrt.Text;}}
		public string NachPLZ
		{get{return ucAnschNach.tbPLZ.Text;}}
		#endregion Properties

		#region Methoden
		private void EingabeDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only OK closes are checked; other results close without prompting.
			if(this.DialogResult!=DialogResult.OK) return;
			if (isneu)
				if (this.ucAnschVon.tbOrt.Text==""||
					this.ucAnschVon.tbPLZ.Text==""||
					this.ucAnschNach.tbOrt.Text==""||
					this.ucAnschNach.tbPLZ.Text==""||
					this.tbRoute.Text=="")
				{
					// Yes turns the result into Abort and lets the dialog close; No or Cancel
					// keeps it open for correction.
					if (MessageBox.Show(L.Translate("Orte Postleitzahlen und Route dürfen nicht leer sein.\n"+
						"Die Route kann nicht gespeichert werden.\n" +
						"Trotzdem Beenden?"),
						L.Translate("Beenden"),MessageBoxButtons.YesNoCancel,
						MessageBoxIcon.Warning)==DialogResult.Yes)
					{
						this.DialogResult = DialogResult.Abort;
						e.Cancel=false;
					}
					else e.Cancel=true;
				}
				else e.Cancel=false;
			else
			{
				// Edit mode requires only the route text.
				if (this.tbRoute.Text=="")
					if (MessageBox.Show(L.Translate("Route darf nicht leer sein.\n"+
						"Die Route kann nicht gespeichert werden.\n" +
						"Trotzdem Beenden?"),
						L.Translate("Beenden"),MessageBoxButtons.YesNoCancel,
						MessageBoxIcon.Warning)==DialogResult.Yes)
					{
						this.DialogResult = DialogResult.Abort;
						e.Cancel=false;
					}
					else e.Cancel=true;
				else e.Cancel=false;
			}
		}
		#endregion Methoden
	}
}
