/*
 * Opens MahnwesenDialog for the Lieferant partner type and the current user, adding no behaviour
 * of its own.
 */
using System.Windows.Forms;
using Stammdaten;
using WindowsControlLibrary;
using Fenvito.Globalization;
using Fenvito.Data;
using Benutzerverwaltung;
using FiBuModul;


namespace MahnwesenModul
{
	/// <summary>
	/// Zusammenfassung für LieferantenMahnwesenFormular.
	/// </summary>
	public class LieferantenMahnwesenFormular : MahnwesenDialog
	{
		
		

		/// <summary>
		/// User.Current is read once, when the form is constructed.
		/// </summary>
		public LieferantenMahnwesenFormular() : base(User.Current,GeschäftspartnerTyp.Lieferant)
		{
			

		}
	}
}
