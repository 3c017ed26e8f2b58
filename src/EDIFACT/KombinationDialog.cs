using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace EDIFACT
{
	/// <summary>Asks whether a new mapping goes before or after the mapping an element already has.</summary>
	public class KombinationDialog : FenvitoDialog
	{
		private readonly RadioButton rbDavor = new RadioButton();
		private readonly RadioButton rbDahinter = new RadioButton();

		public KombinationDialog()
		{
			Text = Sprachtools.Translate("Zuordnung kombinieren");
			ClientSize = new System.Drawing.Size(320, 110);
			rbDavor.Text = Sprachtools.Translate("Vor die vorhandene Zuordnung setzen");
			rbDavor.SetBounds(12, 12, 296, 22);
			rbDahinter.Text = Sprachtools.Translate("Hinter die vorhandene Zuordnung setzen");
			rbDahinter.SetBounds(12, 38, 296, 22);
			rbDahinter.Checked = true;
			Controls.Add(rbDavor);
			Controls.Add(rbDahinter);
		}

		/// <summary>The new mapping goes before the existing one.</summary>
		public bool Davor
		{
			get { return rbDavor.Checked; }
			set { rbDavor.Checked = value; }
		}

		/// <summary>The new mapping goes after the existing one.</summary>
		public bool Dahinter
		{
			get { return rbDahinter.Checked; }
			set { rbDahinter.Checked = value; }
		}
	}
}
