/*
 * Modal dialog that shows the current scheduling date in a date picker and lets the user choose
 * another day. OK closes the dialog only when the picker holds a value, and the caller then reads
 * the chosen day through Datum.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls
{
	/// <summary>
	/// Summary description for ZeitverschiebungDialog.
	/// </summary>
	public class ZeitverschiebungDialog : Form
	{
		#region Steuerelemente
		private WindowsControlLibrary.FenvitoButton buOK;
		private WindowsControlLibrary.FenvitoButton buAbbrechen;
        private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoDateTimePicker dtVerschiebung;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		/// <summary>
		/// Das vom Anwender ausgewählte Datum.
		/// </summary>
		public DateTime Datum
		{
			// Drops the time of day, so a value of 14:30 yields midnight of the same day. Read it
			// only after OK, the one path that checks FenvitoValue for null.
			get { return dtVerschiebung.FenvitoValue.Date; }
		}

		/// <summary>
		/// Erzeugt einen neuen ZeitverschiebungsDialog.
		/// </summary>
		/// <param name="date">Aktueller Einplanungstermin.</param>
		public ZeitverschiebungDialog(DateTime date)
		{		
			// Must run first, because it creates dtVerschiebung, which the next statement fills.
			InitializeComponent();
			
			// Aktuelle Termin anzeigen
			dtVerschiebung.FenvitoValue = new WindowsControlLibrary.FenvitoDate(date);
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			// AllowEmpty lets the field be cleared, so an empty field keeps the dialog open and
			// returns no result.
			if(dtVerschiebung.FenvitoValue!=null)
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			// No DialogResult is set here, so a modal caller gets Cancel and should not read
			// Datum.
			this.Close();
		}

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
			base.Dispose( disposing );
		}
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buOK = new WindowsControlLibrary.FenvitoButton();
			this.buAbbrechen = new WindowsControlLibrary.FenvitoButton();
			this.dtVerschiebung = new WindowsControlLibrary.FenvitoDateTimePicker();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(8, 40);
			this.buOK.Name = "buOK";
			this.buOK.Protected = false;
			this.buOK.Size = new System.Drawing.Size(48, 23);
			this.buOK.TabIndex = 0;
			this.buOK.Text = "&OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(64, 40);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Protected = false;
			this.buAbbrechen.Size = new System.Drawing.Size(72, 23);
			this.buAbbrechen.TabIndex = 1;
			this.buAbbrechen.Text = "&Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// dtVerschiebung
			// 
			this.dtVerschiebung.AllowEmpty = true;
			this.dtVerschiebung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dtVerschiebung.LeftAllign = false;
			this.dtVerschiebung.Location = new System.Drawing.Point(16, 16);
			this.dtVerschiebung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dtVerschiebung.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtVerschiebung.Name = "dtVerschiebung";
			this.dtVerschiebung.Protected = false;
			this.dtVerschiebung.Size = new System.Drawing.Size(120, 20);
			this.dtVerschiebung.TabIndex = 2;
			this.dtVerschiebung.TopAllign = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.buAbbrechen,
																					this.buOK,
																					this.dtVerschiebung});
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(146, 71);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			// 
			// ZeitverschiebungDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(146, 71);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBox1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ZeitverschiebungDialog";
			this.Text = "Verschieben nach...";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
