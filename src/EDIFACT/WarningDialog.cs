using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace EDIFACT
{
	/// <summary>Asks to confirm a warning (e.g. overwriting a profile): OK goes on, Abbrechen stops.</summary>
	public class WarningDialog : FenvitoDialog
	{
		private readonly Label lbWarnung = new Label();

		public WarningDialog()
		{
			Text = Sprachtools.Translate("Warnung");
			ClientSize = new System.Drawing.Size(320, 110);
			lbWarnung.SetBounds(12, 12, 296, 50);
			Controls.Add(lbWarnung);
		}

		/// <summary>The text of the warning.</summary>
		public string Warnung
		{
			get { return lbWarnung.Text; }
			set { lbWarnung.Text = Sprachtools.Translate(value); }
		}
	}
}
