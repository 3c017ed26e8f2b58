/*
 * Turns customer records into Kunden rows of a dataset owned by this instance, sends the dataset
 * to WaWiImport.ImportKunden on Save, and empties the table on Delete.
 */
using System.Collections;
using System.Data;
using Import.DataSetKlassen.WaWi;
using Import.ImportFactorys.WaWi;
using Benutzerimport.Base;

namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// Zusammenfassung für KundenImport.
	/// </summary>
	public class KundenImport : Basis
	{
		// Kunden DataSet //
		WaWiDataSet.KundenRow	kundenRow;
		WaWiDataSet				wawiDS			= new WaWiDataSet();
		//---------//

		public KundenImport(Profil profil) : base(profil, true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			// A fresh detached row per record is handed, with the Kunden table, to the base
			// overload.
			kundenRow		= wawiDS.Kunden.NewKundenRow();
			DatensatzAnDataTableÜbergeben(datensatz, kundenRow, wawiDS.Kunden);		
		}

		public override string Save()
		{
			return WaWiImport.ImportKunden(wawiDS);	
		}
	
		public override bool Delete()
		{
			// Clearing Kunden means a later Save carries only records added after this.
			wawiDS.Kunden.Clear();
			return true;
		}
	}
}
