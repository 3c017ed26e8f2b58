using System.Windows.Forms;
using Fenvito.Globalization;
using PPS.Planung.Technologien;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	/// <summary>
	/// The large view of an order's material overview, opened from the control centre's material
	/// tab. No part of the first commit holds it: a window filled by the overview control, showing
	/// the order's structured bill of materials.
	/// </summary>
	public class MengenAuswertDialog : Form
	{
		private MengenAuswertControl ucMengen;

		public MengenAuswertDialog(PPS.Fertigungsaufträge.Fertigungsauftrag auftrag)
		{
			this.ucMengen = new MengenAuswertControl();
			this.ucMengen.Dock = DockStyle.Fill;
			this.Controls.Add(this.ucMengen);
			this.ClientSize = new System.Drawing.Size(900, 600);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = Sprachtools.Translate("Materialübersicht");
			this.ucMengen.FertigungsauftragAnzeigen(auftrag, PPS.Enumerations.MengenAuswertArt.StrukturStückliste);
		}
	}
}
