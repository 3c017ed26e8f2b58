using CallaTia;
using WindowsControlLibrary;

namespace Mehrsprachigkeit
{
	/// <summary>
	/// The window of the language module, opened from the main window's menu (Sprachen); it
	/// opens the module's licence.
	/// </summary>
	public class SprachModul : FenvitoBaseForm
	{
		public SprachModul() : base(LizenzTyp.Sprachen, "00")
		{
		}
	}
}
