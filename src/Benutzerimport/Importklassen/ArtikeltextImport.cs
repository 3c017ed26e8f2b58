/*
 * Turns each record into a new Artikeltext row of a dataset owned by this instance, then sends
 * that dataset to WaWiImport.ImportArtikeltext on Save and returns its string.
 */
using System.Collections;
using System.Data;
using Import.DataSetKlassen.WaWi;
using Import.ImportFactorys.WaWi;
using Benutzerimport.Base;

namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// Zusammenfassung für ArtikeltextImport.
	/// </summary>
	public class ArtikeltextImport : Basis
	{
		// Artikeltext DataSet //
		WaWiDataSet.ArtikeltextRow		artikeltextRow;
		WaWiDataSet						wawiDS			= new WaWiDataSet();
		//---------//

		public ArtikeltextImport(Profil profil) : base(profil, true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			// Row creation and filling are split: the row is made here, and the base overload
			// receives it along with its table.
			artikeltextRow		= wawiDS.Artikeltext.NewArtikeltextRow();
			DatensatzAnDataTableÜbergeben(datensatz, artikeltextRow, wawiDS.Artikeltext);		
		}

		public override string Save()
		{
			return WaWiImport.ImportArtikeltext(wawiDS);	
		}
	
		public override bool Delete()
		{
			// Empties Artikeltext so the same instance can collect a fresh batch.
			wawiDS.Artikeltext.Clear();
			return true;
		}
	}
}
