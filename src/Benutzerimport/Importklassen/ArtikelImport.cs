/*
 * Fills the Artikel table of a dataset owned by this instance, one row per record, and sends the
 * dataset to WaWiImport.ImportArtikel on Save; Delete empties that table.
 */
using System.Collections;
using System.Data;
using Import.DataSetKlassen.WaWi;
using Import.ImportFactorys.WaWi;
using Benutzerimport.Base;

namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// Zusammenfassung für ArtikelImport.
	/// </summary>
	public class ArtikelImport : Basis
	{
		// Artikel DataSet //
		WaWiDataSet.ArtikelRow		artikelRow;
		WaWiDataSet					wawiDS			= new WaWiDataSet();
		//---------//

		public ArtikelImport(Profil profil) : base(profil, true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			// A new detached row is created for every record and handed, with its table, to the
			// base overload.
			artikelRow		= wawiDS.Artikel.NewArtikelRow();
			DatensatzAnDataTableÜbergeben(datensatz, artikelRow, wawiDS.Artikel);		
		}

		public override string Save()
		{
			return WaWiImport.ImportArtikel(wawiDS);	
		}
	
		public override bool Delete()
		{
			// Clear removes every row from Artikel, so a later Save sends only records added after
			// this call.
			wawiDS.Artikel.Clear();
			return true;
		}
	}
}
