using System;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace LieferantenModul
{
	/// <summary>Picks a supplier; Lieferant is null when none is chosen.</summary>
	public class LieferantenPicker : FenvitoUserControl
	{
		/// <summary>The chosen supplier's name, null when none is chosen.</summary>
		public string Lieferant { get; set; }

		public int LieferantID { get; set; }
	}
}
