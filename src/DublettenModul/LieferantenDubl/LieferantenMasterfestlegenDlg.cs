using System.Collections;
using DublettenModul.Kunden;

namespace DublettenModul.LieferantenDubl
{
	/// <summary>
	/// Lets the user check the supplier that stays as master; the suppliers are rows of kunden
	/// like the customers, so the list is the customers' one.
	/// </summary>
	public class LieferantenMasterfestlegenDlg : KundenMasterfestlegenDlg
	{
		/// <param name="master">IDs of the suppliers the master may be chosen from</param>
		public LieferantenMasterfestlegenDlg(ArrayList master) : base(master)
		{
		}
	}
}
