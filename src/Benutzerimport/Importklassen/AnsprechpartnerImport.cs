/*
 * Gathers contact-person records into the Ansprechpartner table of a dataset owned by this
 * instance, then passes that whole dataset to WaWiImport.ImportAnsprechpartner when Save is
 * called.
 */
using System.Collections;
using System.Data;
using Import.DataSetKlassen.WaWi;
using Import.ImportFactorys.WaWi;
using Benutzerimport.Base;

namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// Zusammenfassung für AnsprechpartnerImport.
	/// </summary>
	public class AnsprechpartnerImport : Basis
	{
		// Ansprechpartner DataSet //
		WaWiDataSet.AnsprechpartnerRow	ansprechpartnerRow;
		WaWiDataSet						wawiDS			= new WaWiDataSet();
		//---------//

		public AnsprechpartnerImport(Profil profil) : base(profil, true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			// NewAnsprechpartnerRow returns a row shaped like the table but not yet attached to
			// it, so the base overload gets both the row and its table.
			ansprechpartnerRow		= wawiDS.Ansprechpartner.NewAnsprechpartnerRow();
			DatensatzAnDataTableÜbergeben(datensatz, ansprechpartnerRow, wawiDS.Ansprechpartner);		
		}

		public override string Save()
		{
			return WaWiImport.ImportAnsprechpartner(wawiDS);	
		}
	
		public override bool Delete()
		{
			// No rows are cleared here; the table keeps its contents.
			return true;
		}
	}
}
