using CallaTia;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS
{
	/// <summary>
	/// A maintenance window opened by the hidden menu entry PPS-Migration (MainWindow.DiensteUndBerichte.cs, users
	/// boss/admin only) as a dialog. No part of the first commit holds it and nothing in the code
	/// says what it does beyond being opened: a plain window with its title.
	/// </summary>
	public class PPS_MigrationForm : FenvitoBaseForm
	{
		public PPS_MigrationForm() : base(LizenzTyp.PPS, "")
		{
			this.Text = Sprachtools.Translate("PPS-Migration");
		}
	}
}
