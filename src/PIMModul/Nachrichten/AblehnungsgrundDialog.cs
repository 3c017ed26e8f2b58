/*
 * Dialog that asks whether a task should really be rejected and collects the reason in a text box.
 * Callers read the reason through Ablehnungsgrund after the dialog closes.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PIMModul.Nachrichten
{
	public class AblehnungsgrundDialog : FenvitoDialog
	{
		private FenvitoLabel fenvitoLabel1;
		private FenvitoTextBox tbAblehnungsgrund;
		private FenvitoLabel fenvitoLabel2;
		private System.ComponentModel.Container components = null;

        public string Ablehnungsgrund
        {
            get
            {
                // Gives the raw text box contents, which is an empty string when nothing was
                // typed.
                return tbAblehnungsgrund.Text;            
            }
        }

        public AblehnungsgrundDialog()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is disposed only on an explicit Dispose call, before the base dialog
			// releases its own resources.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			tbAblehnungsgrund = new WindowsControlLibrary.FenvitoTextBox();
			fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
			this.SuspendLayout();
			// 
			// fenvitoLabel1
			// 
			this.fenvitoLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.fenvitoLabel1.Location = new System.Drawing.Point(8, 8);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(374, 56);
			this.fenvitoLabel1.TabIndex = 0;
			this.fenvitoLabel1.Text = "Wollen Sie diese Aufgabe wirklich ablehnen? Wenn ja, geben Sie unten bitte den Ab" +
				"lehnungsgrund ein.";
			// 
			// tbAblehnungsgrund
			// 
			this.tbAblehnungsgrund.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbAblehnungsgrund.Location = new System.Drawing.Point(8, 96);
			this.tbAblehnungsgrund.Name = "tbAblehnungsgrund";
			this.tbAblehnungsgrund.Size = new System.Drawing.Size(376, 21);
			this.tbAblehnungsgrund.TabIndex = 2;
			this.tbAblehnungsgrund.Text = "";
			// 
			// fenvitoLabel2
			// 
			this.fenvitoLabel2.Location = new System.Drawing.Point(8, 72);
			this.fenvitoLabel2.Name = "fenvitoLabel2";
			this.fenvitoLabel2.Size = new System.Drawing.Size(106, 21);
			this.fenvitoLabel2.TabIndex = 1;
			this.fenvitoLabel2.Text = "Ablehnungsgrund:";
			// 
			// AblehnungsgrundDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(394, 175);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.fenvitoLabel2,
																		  this.tbAblehnungsgrund,
																		  this.fenvitoLabel1});
			this.Name = "AblehnungsgrundDialog";
			this.Text = "Aufgabe ablehnen";
			this.Controls.SetChildIndex(this.fenvitoLabel1, 0);
			this.Controls.SetChildIndex(this.tbAblehnungsgrund, 0);
			this.Controls.SetChildIndex(this.fenvitoLabel2, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
