/*
 * Turns parts-list header records into Stücklisten rows of a dataset owned by this instance, then
 * passes the dataset to WaWiImport.ImportStücklisten on Save and returns its string.
 */
using System.Collections;
using System.Data;
using Import.DataSetKlassen.WaWi;
using Import.ImportFactorys.WaWi;
using Benutzerimport.Base;

namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// Zusammenfassung für StücklistenImport.
	/// </summary>
	public class StücklistenImport : Basis
	{
		// Stücklisten DataSet //
		WaWiDataSet.StücklistenRow	stücklistenRow;
		WaWiDataSet					wawiDS			= new WaWiDataSet();
		//---------//

		public StücklistenImport(Profil profil) : base(profil, true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			// A detached row shaped like Stücklisten is made and handed, with the table, to the
			// base overload.
			stücklistenRow		= wawiDS.Stücklisten.NewStücklistenRow();
			DatensatzAnDataTableÜbergeben(datensatz, stücklistenRow, wawiDS.Stücklisten);		
		}

		public override string Save()
		{
			return WaWiImport.ImportStücklisten(wawiDS);	
		}
	
		public override bool Delete()
		{
			// Empties Stücklisten so a later Save includes only newer records.
			wawiDS.Stücklisten.Clear();
			return true;
		}
	}
}
