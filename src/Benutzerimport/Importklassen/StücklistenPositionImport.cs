/*
 * Collects parts-list position records into the StücklistenPositionen table of a dataset owned by
 * this instance and sends it to WaWiImport.ImportStücklistenPositionen on Save. Unlike the
 * catalogue variant, no Stückliste value is passed along.
 */
using System.Collections;
using System.Data;
using Import.DataSetKlassen.WaWi;
using Import.ImportFactorys.WaWi;
using Benutzerimport.Base;

namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// Zusammenfassung für StücklistenPositionImport.
	/// </summary>
	public class StücklistenPositionImport : Basis
	{
		// Stücklistenpositionen DataSet //
		WaWiDataSet.StücklistenPositionenRow	stücklistenPosRow;
		WaWiDataSet								wawiDS			= new WaWiDataSet();
		//---------//

		public StücklistenPositionImport(Profil profil) : base(profil, true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			// A fresh detached row per record is handed, with the StücklistenPositionen table, to
			// the base overload.
			stücklistenPosRow	= wawiDS.StücklistenPositionen.NewStücklistenPositionenRow();
			DatensatzAnDataTableÜbergeben(datensatz, stücklistenPosRow, wawiDS.StücklistenPositionen);		
		}

		public override string Save()
		{
			// Only the dataset is passed here, with no base-class value alongside it.
			return WaWiImport.ImportStücklistenPositionen(wawiDS);	
		}
	
		public override bool Delete()
		{
			// Clears StücklistenPositionen, the single table this class fills.
			wawiDS.StücklistenPositionen.Clear();
			return true;
		}
	}
}
