using System.Windows.Forms;
using DatabaseLibrary;
using Stammdaten;
using WindowsControlLibrary;
using Fenvito.Globalization;
using Fenvito.Data.CollectionHelpers; 
using Fenvito.Data;
using Benutzerverwaltung;
using FiBuModul;
using LicenseLibrary;
using FenvitoGlobal;


namespace MahnwesenModul
{
	/// <summary>
	/// Zusammenfassung für LieferantenMahnwesenFormular.
	/// </summary>
	public class LieferantenMahnwesenFormular : MahnwesenDialog
	{
		
		

		/// <summary>
		/// Fixes the dialog to the current user and to partners of type Lieferant; all behaviour
		/// comes from MahnwesenDialog.
		/// </summary>
		public LieferantenMahnwesenFormular() : base(User.Current,GeschäftspartnerTyp.Lieferant)
		{
			

		}
	}
}
