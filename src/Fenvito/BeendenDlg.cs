/*
 * A yes/no confirmation dialog for quitting the application. When mandantenwechsel is true, it
 * instead asks about switching to another Mandant. Translated button captions replace the
 * inherited OK and Cancel texts.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Fenvito.Globalization;

namespace Fenvito
{
	public class BeendenDlg : WindowsControlLibrary.FenvitoDialog
	{
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;
		public BeendenDlg(bool mandantenwechsel)
		{
			InitializeComponent();
			// The designer texts for quitting stay in place unless mandantenwechsel is true; only
			// then are the title and question replaced.
			if (mandantenwechsel)
			{
				this.Text = Sprachtools.Translate("Mandant wechseln");
				label1.Text = Sprachtools.Translate("Möchten Sie wirklich zu einem anderen Mandanten wechseln?");
			}
			OkButton.Text = Sprachtools.Translate("&Ja");
			AbbrechenButton.Text = Sprachtools.Translate("&Nein");
		}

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

	    #region Vom Windows Form-Designer generierter Code
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(322, 63);
            this.label1.TabIndex = 1;
            this.label1.Text = "Möchten Sie FENVITO Avenue wirklich beenden?";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BeendenDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(322, 103);
            this.Controls.Add(this.label1);
            this.Name = "BeendenDlg";
            this.Text = "Anwendung schließen";
            this.Controls.SetChildIndex(this.label1, 0);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
