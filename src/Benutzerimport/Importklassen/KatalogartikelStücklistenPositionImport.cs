/*
 * Gathers parts-list position records for catalogue items into a dataset owned by this instance.
 * On Save the dataset goes to WaWiImport.ImportKatalogartikelStücklistenPositionen together with
 * the inherited Stückliste value, and Delete empties the table.
 */
using System.Collections;
using System.Data;
using Import.DataSetKlassen.WaWi;
using Import.ImportFactorys.WaWi;
using Benutzerimport.Base;

namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// Zusammenfassung für KatalogartikelStücklistenPositionImport.
	/// </summary>
	public class KatalogartikelStücklistenPositionImport : Basis
	{
		// Stücklistenpositionen DataSet //
		WaWiDataSet.KatalogartikelStücklistenPositionenRow	stücklistenPosRow;
		WaWiDataSet											wawiDS			= new WaWiDataSet();
		//---------//

		public KatalogartikelStücklistenPositionImport(Profil profil) : base(profil, true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			// A detached row typed for KatalogartikelStücklistenPositionen is created and passed
			// with that table to the base overload.
			stücklistenPosRow	= wawiDS.KatalogartikelStücklistenPositionen.NewKatalogartikelStücklistenPositionenRow();
			DatensatzAnDataTableÜbergeben(datensatz, stücklistenPosRow, wawiDS.KatalogartikelStücklistenPositionen);		
		}

		public override string Save()
		{
			// This importer alone among these also passes Stückliste, taken from the base class,
			// to the import call.
			return WaWiImport.ImportKatalogartikelStücklistenPositionen(wawiDS, Stückliste);	
		}
	
		public override bool Delete()
		{
			wawiDS.KatalogartikelStücklistenPositionen.Clear();
			return true;
		}
	}
}
