/*
 * Collects storage records into the Lager table of a dataset owned by this instance, then passes
 * the dataset to WaWiImport.ImportLager on Save; Delete empties the table.
 */
using System.Collections;
using System.Data;
using Import.DataSetKlassen.WaWi;
using Import.ImportFactorys.WaWi;
using Benutzerimport.Base;

namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// Zusammenfassung für LagerImport.
	/// </summary>
	public class LagerImport : Basis
	{
		// Lager DataSet //
		WaWiDataSet.LagerRow	lagerRow;
		WaWiDataSet				wawiDS			= new WaWiDataSet();
		//---------//

		public LagerImport(Profil profil) : base(profil, true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			// The row is built from Lager's own factory and then filled by the base overload,
			// which also gets the table.
			lagerRow		= wawiDS.Lager.NewLagerRow();
			DatensatzAnDataTableÜbergeben(datensatz, lagerRow, wawiDS.Lager);		
		}

		public override string Save()
		{
			return WaWiImport.ImportLager(wawiDS);	
		}
	
		public override bool Delete()
		{
			// Removes every row from Lager, the only table used here.
			wawiDS.Lager.Clear();
			return true;
		}
	}
}
