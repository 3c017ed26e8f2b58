using System.Windows.Forms;
using WindowsControlLibrary;

namespace Fenvito.Customizing.Controls
{
	/// <summary>Asks for the new caption of a dynamic control; empty when cancelled.</summary>
	public class ControlDialog : FenvitoDialog
	{
		private readonly FenvitoTextBox tbText = new FenvitoTextBox();
		private string ergebnis = "";

		public ControlDialog(string text)
		{
			Text = Fenvito.Globalization.Sprachtools.Translate("Beschriftung");
			ClientSize = new System.Drawing.Size(300, 80);
			tbText.SetBounds(8, 10, 284, 20);
			tbText.Text = text;
			Controls.Add(tbText);
			buOK.Click += delegate { ergebnis = tbText.Text; };
		}

		/// <summary>The caption entered, "" if the dialog was cancelled.</summary>
		public string getTextBox()
		{
			return ergebnis;
		}
	}
}
