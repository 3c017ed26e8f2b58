using System;
using System.Windows.Forms;
using CallaTia;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS
{
	/// <summary>
	/// The PPS settings window, opened by the main menu. No part of the first commit holds it:
	/// it shows the tenant's one settings row (PPSEinrichtung.GetEinrichtung) for editing and
	/// saves it to the table ppseinrichtung.
	/// </summary>
	public class PPSEinrichtungForm : FenvitoBaseForm
	{
		private PropertyGrid pgEinrichtung;
		private Button buSpeichern;
		private PPSEinrichtung einrichtung;

		public PPSEinrichtungForm() : base(LizenzTyp.PPS, "")
		{
			InitializeComponent();
			einrichtung = PPSEinrichtung.GetEinrichtung();
			pgEinrichtung.SelectedObject = einrichtung;
		}

		private void InitializeComponent()
		{
			this.pgEinrichtung = new PropertyGrid();
			this.buSpeichern = new Button();
			this.SuspendLayout();
			this.pgEinrichtung.Dock = DockStyle.Fill;
			this.buSpeichern.Dock = DockStyle.Bottom;
			this.buSpeichern.Text = Sprachtools.Translate("Speichern");
			this.buSpeichern.Click += new EventHandler(this.buSpeichern_Click);
			this.Controls.Add(this.pgEinrichtung);
			this.Controls.Add(this.buSpeichern);
			this.Text = Sprachtools.Translate("PPS-Einrichtung");
			this.ResumeLayout(false);
		}

		private void buSpeichern_Click(object sender, EventArgs e)
		{
			einrichtung.Save();
		}
	}
}
