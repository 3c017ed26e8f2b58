using CallaTia;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS
{
	/// <summary>
	/// A maintenance window opened by the menu entry Kalkulationskorrektur Katalogartikel
	/// (MainWindow.DiensteUndBerichte.cs) as an MDI child. No part of the first commit holds it and nothing in the
	/// code says what it does beyond being opened: a plain window with its title.
	/// </summary>
	public class Mehrfachkalk : FenvitoBaseForm
	{
		public Mehrfachkalk() : base(LizenzTyp.PPS, "")
		{
			this.Text = Sprachtools.Translate("Kalkulationskorrektur Katalogartikel");
		}
	}
}
