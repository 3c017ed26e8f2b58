using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PIMModul.Erinnerung
{
	/// <summary>
	/// Asks an administrator, at start-up, to finish the setup of a tenant that is still being set
	/// up (maintenance mode); OK means it is finished.
	/// </summary>
	public class FenvitoEinrichtungDialog : FenvitoDialog
	{
		public FenvitoEinrichtungDialog()
		{
			Text = Sprachtools.Translate("Grundeinrichtung");
			Label text = new Label
			{
				Text = Sprachtools.Translate("Der Mandant befindet sich noch im Wartungsmodus. Ist die Grundeinrichtung oder das Update abgeschlossen?"),
				Left = 12, Top = 12, Width = 360, Height = 60
			};
			Controls.Add(text);
		}
	}
}
