/*
 * Builds Lieferanten rows from supplier records in a dataset owned by this instance, hands the
 * whole dataset to WaWiImport.ImportLieferanten on Save, and clears the table on Delete.
 */
using System.Collections;
using System.Data;
using Import.DataSetKlassen.WaWi;
using Import.ImportFactorys.WaWi;
using Benutzerimport.Base;

namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// Zusammenfassung für LieferantenImport.
	/// </summary>
	public class LieferantenImport : Basis
	{
		// Lieferanten DataSet //
		WaWiDataSet.LieferantenRow	lieferantenRow;
		WaWiDataSet					wawiDS			= new WaWiDataSet();
		//---------//

		public LieferantenImport(Profil profil) : base(profil, true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			// A new detached row is created for each record and passed with its table to the base
			// overload.
			lieferantenRow		= wawiDS.Lieferanten.NewLieferantenRow();
			DatensatzAnDataTableÜbergeben(datensatz, lieferantenRow, wawiDS.Lieferanten);		
		}

		public override string Save()
		{
			return WaWiImport.ImportLieferanten(wawiDS);	
		}
	
		public override bool Delete()
		{
			// Empties Lieferanten so the instance can gather a new batch.
			wawiDS.Lieferanten.Clear();
			return true;
		}
	}
}
