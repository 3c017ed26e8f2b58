/*
 * Dialog that asks for a date range and prints the scrapping list for it. The range starts at the
 * earliest purchase date found in anlagegut, or today when none is returned, and ends today. OK
 * passes both dates to VerschrottungslisteDruck.Verschrottungsliste and closes the dialog, and
 * Abbrechen just closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace AnlagenBuchhaltung.Berichte
{
	public class VerschrottungslisteDruckDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.FenvitoLabel laHinweis;
		private WindowsControlLibrary.FenvitoDatePicker dateVon;
		private WindowsControlLibrary.FenvitoDatePicker dateBis;
		private WindowsControlLibrary.FenvitoLabel laVon;
		private WindowsControlLibrary.FenvitoLabel laBis;
		private WindowsControlLibrary.FenvitoButton buOK;
		private WindowsControlLibrary.FenvitoButton buAbbrechen;

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerschrottungslisteDruckDialog));
			this.laHinweis = new WindowsControlLibrary.FenvitoLabel();
			this.dateVon = new WindowsControlLibrary.FenvitoDatePicker();
			this.dateBis = new WindowsControlLibrary.FenvitoDatePicker();
			this.laVon = new WindowsControlLibrary.FenvitoLabel();
			this.laBis = new WindowsControlLibrary.FenvitoLabel();
			this.buOK = new WindowsControlLibrary.FenvitoButton();
			this.buAbbrechen = new WindowsControlLibrary.FenvitoButton();
			this.SuspendLayout();
			// 
			// laHinweis
			// 
			this.laHinweis.Location = new System.Drawing.Point(10, 9);
			this.laHinweis.Name = "laHinweis";
			this.laHinweis.Size = new System.Drawing.Size(282, 61);
			this.laHinweis.TabIndex = 0;
			this.laHinweis.Text = "Die Verschrottungsliste enthält alle Anlagegüter, \r\ndie in den von Ihnen eingegren" +
				"zten Zeitraum \r\nverschrottet wurden.";
			this.laHinweis.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// dateVon
			// 
			this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateVon.Location = new System.Drawing.Point(61, 75);
			this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateVon.Name = "dateVon";
			this.dateVon.Size = new System.Drawing.Size(86, 21);
			this.dateVon.TabIndex = 1;
			// 
			// dateBis
			// 
			this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateBis.Location = new System.Drawing.Point(197, 75);
			this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateBis.Name = "dateBis";
			this.dateBis.Size = new System.Drawing.Size(86, 21);
			this.dateBis.TabIndex = 2;
			// 
			// laVon
			// 
			this.laVon.Location = new System.Drawing.Point(17, 75);
			this.laVon.Name = "laVon";
			this.laVon.Size = new System.Drawing.Size(39, 21);
			this.laVon.TabIndex = 3;
			this.laVon.Text = "Von";
			this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laBis
			// 
			this.laBis.Location = new System.Drawing.Point(159, 75);
			this.laBis.Name = "laBis";
			this.laBis.Size = new System.Drawing.Size(35, 21);
			this.laBis.TabIndex = 4;
			this.laBis.Text = "Bis";
			this.laBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(61, 114);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(86, 25);
			this.buOK.TabIndex = 5;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(158, 114);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
			this.buAbbrechen.TabIndex = 6;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// VerschrottungslisteDruckDialog
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(301, 152);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.laBis);
			this.Controls.Add(this.laVon);
			this.Controls.Add(this.dateBis);
			this.Controls.Add(this.dateVon);
			this.Controls.Add(this.laHinweis);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VerschrottungslisteDruckDialog";
			this.Text = "Verschrottungsliste drucken";
			this.ResumeLayout(false);

		}
		#endregion

		public VerschrottungslisteDruckDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The query returns text, so it is parsed with DateTime.Parse using the current
			// culture; a null result makes the start fall back to today.
			string min = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT MIN(dateKaufdatum) FROM anlagegut");
			if (min != null)
			{
				dateVon.Value = DateTime.Parse(min);
			}
			else
			{
				dateVon.Value = DateTime.Now.Date;
			}
			dateBis.Value = DateTime.Now.Date;
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			VerschrottungslisteDruck.Verschrottungsliste(dateVon.Value, dateBis.Value);
			this.Close();
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
