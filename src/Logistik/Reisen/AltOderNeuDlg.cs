/*
 * Asks whether to create a new trip or import one from the logbook; IsOld reports the choice, and
 * import is preselected.
 */
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;


namespace Logistik.Reisen
{
	public class AltOderNeuDlg : WindowsControlLibrary.FenvitoDialog
	{
		private System.Windows.Forms.RadioButton rbNeu;
		private System.Windows.Forms.RadioButton rbAlt;
		
		#region WindowsDesigner

		void InitializeComponent()
		{
			this.rbNeu = new System.Windows.Forms.RadioButton();
			this.rbAlt = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// rbNeu
			// 
			this.rbNeu.Location = new System.Drawing.Point(8, 8);
			this.rbNeu.Name = "rbNeu";
			this.rbNeu.Size = new System.Drawing.Size(144, 24);
			this.rbNeu.TabIndex = 1001;
			this.rbNeu.Text = "Neue Fahrt erstellen";
			// 
			// rbAlt
			// 
			this.rbAlt.Checked = true;
			this.rbAlt.Location = new System.Drawing.Point(8, 40);
			this.rbAlt.Name = "rbAlt";
			this.rbAlt.Size = new System.Drawing.Size(240, 24);
			this.rbAlt.TabIndex = 1002;
			this.rbAlt.TabStop = true;
			this.rbAlt.Text = "Fahrt aus dem Fahrtenbuch importieren";
			// 
			// AltOderNeuDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(258, 111);
			this.Controls.Add(this.rbAlt);
			this.Controls.Add(this.rbNeu);
			this.Name = "AltOderNeuDlg";
			this.Text = "Frage";
			this.Controls.SetChildIndex(this.rbNeu, 0);
			this.Controls.SetChildIndex(this.rbAlt, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fragt ob eine neue Fahrt erstellt werden soll oder eine Fahrt aus dem Fahrtenbuch importiert.
		/// </summary>
		public AltOderNeuDlg()
		{	
			InitializeComponent();
		}
		/// <summary>
		/// Ist true wenn die Fahrt aus dem Fahrtenbuch importiert wurde.
		/// </summary>
		public bool IsOld
		{
			// True unless the user picked the new-trip option, because the two radio buttons
			// exclude each other.
			get{return rbAlt.Checked;}
		}
	}
}
