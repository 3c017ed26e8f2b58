/*
 * Builds Artikelpreise rows from incoming records in a dataset owned by this instance. Save
 * forwards the whole dataset to WaWiImport.ImportArtikelpreise and returns its string, and Delete
 * empties the table.
 */
using System.Collections;
using System.Data;
using Import.DataSetKlassen.WaWi;
using Import.ImportFactorys.WaWi;
using Benutzerimport.Base;

namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// Zusammenfassung für ArtikelpreiseImport.
	/// </summary>
	public class ArtikelpreiseImport : Basis
	{
		// Artikelpreise DataSet //
		WaWiDataSet.ArtikelpreiseRow	artikelpreiseRow;
		WaWiDataSet						wawiDS			= new WaWiDataSet();
		//---------//

		public ArtikelpreiseImport(Profil profil) : base(profil, true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			// Each call starts from a fresh detached row, and the previous row field is
			// overwritten.
			artikelpreiseRow		= wawiDS.Artikelpreise.NewArtikelpreiseRow();
			DatensatzAnDataTableÜbergeben(datensatz, artikelpreiseRow, wawiDS.Artikelpreise);		
		}

		public override string Save()
		{
			return WaWiImport.ImportArtikelpreise(wawiDS);	
		}
	
		public override bool Delete()
		{
			// Clears only Artikelpreise, the single table this class fills.
			wawiDS.Artikelpreise.Clear();
			return true;
		}
	}
}
