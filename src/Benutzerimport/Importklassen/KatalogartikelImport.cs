/*
 * Collects catalogue-item records as Katalogartikel rows of a dataset owned by this instance and
 * passes the whole dataset to WaWiImport.ImportKatalogartikel on Save.
 */
using System.Collections;
using System.Data;
using Import.DataSetKlassen.WaWi;
using Import.ImportFactorys.WaWi;
using Benutzerimport.Base;

namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// Zusammenfassung für KatalogartikelImport.
	/// </summary>
	public class KatalogartikelImport : Basis
	{
		// Katalogartikel DataSet //
		WaWiDataSet.KatalogartikelRow	katalogartikelRow;
		WaWiDataSet						wawiDS			= new WaWiDataSet();
		//---------//

		public KatalogartikelImport(Profil profil) : base(profil, true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			// The row comes from the table's own factory, so its columns match Katalogartikel
			// before the base overload sets values.
			katalogartikelRow		= wawiDS.Katalogartikel.NewKatalogartikelRow();
			DatensatzAnDataTableÜbergeben(datensatz, katalogartikelRow, wawiDS.Katalogartikel);		
		}

		public override string Save()
		{
			return WaWiImport.ImportKatalogartikel(wawiDS);	
		}
	
		public override bool Delete()
		{
			// Returns true without clearing Katalogartikel, so its rows remain for a later Save.
			return true;
		}
	}
}
