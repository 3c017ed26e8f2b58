using System.Windows.Forms;
using CallaTia;
using WindowsControlLibrary;

namespace DatevModul
{
	/// <summary>
	/// The DATEV export window the main window opens (menu DATEV), a child of the main window.
	/// It belongs to the accounting package (licence RW).
	/// </summary>
	public class DatevFormular : FenvitoBaseForm
	{
		public DatevFormular(Form mainWindow) : base(LizenzTyp.RW, "")
		{
			MdiParent = mainWindow;
			Text = Fenvito.Globalization.Sprachtools.Translate("DATEV-Export");
		}
	}
}
