/*
 * Shows a small modal form that collects an identifier and a description for an interface
 * assignment. The caller shows the dialog and then reads the Bezeichner and Beschreibung
 * properties, which pass the text box contents straight through.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Fenvito.Dal;
using WindowsControlLibrary;
using Fenvito.Globalization;


namespace EDIFACT
{
	/// <summary>
	/// Summary description for SchnittstellenZuordnungDialog.
	/// </summary>
	public class SchnittstellenZuordnungDialog : WindowsControlLibrary.FenvitoDialog
	{
		private WindowsControlLibrary.FenvitoTextBox tbBezeichner;
		private WindowsControlLibrary.FenvitoTextBox tbBeschreibung;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel label2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public string Bezeichner
		{
			// Returns the text exactly as typed, without trimming or validation; an empty box
			// yields an empty string.
			get{return tbBezeichner.Text;}
		}
		public string Beschreibung
		{
			get{return tbBeschreibung.Text;}
		}

		public SchnittstellenZuordnungDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only when disposing explicitly, before the base
			// dialog disposes its own controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbBezeichner = new WindowsControlLibrary.FenvitoTextBox();
			this.tbBeschreibung = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.SuspendLayout();
			// 
			// tbBezeichner
			// 
			this.tbBezeichner.Location = new System.Drawing.Point(112, 40);
			this.tbBezeichner.Name = "tbBezeichner";
			this.tbBezeichner.Size = new System.Drawing.Size(216, 21);
			this.tbBezeichner.TabIndex = 0;
			this.tbBezeichner.Text = "";
			// 
			// tbBeschreibung
			// 
			this.tbBeschreibung.Location = new System.Drawing.Point(112, 80);
			this.tbBeschreibung.Name = "tbBeschreibung";
			this.tbBeschreibung.Size = new System.Drawing.Size(328, 21);
			this.tbBeschreibung.TabIndex = 1;
			this.tbBeschreibung.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Bezeichner";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Beschreibung";
			// 
			// SchnittstellenZuordnungDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = null;
			this.ClientSize = new System.Drawing.Size(450, 167);
			this.Controls.Add(this.tbBeschreibung);
			this.Controls.Add(this.tbBezeichner);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "SchnittstellenZuordnungDialog";
			this.Text = "Schnittstellenzuordnung";
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.tbBezeichner, 0);
			this.Controls.SetChildIndex(this.tbBeschreibung, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
