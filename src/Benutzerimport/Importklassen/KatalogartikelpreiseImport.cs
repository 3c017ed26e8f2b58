/*
 * Fills the Katalogartikelpreise table of a dataset owned by this instance from incoming records
 * and sends the dataset to WaWiImport.ImportKatalogartikelpreise on Save, returning that call's
 * string.
 */
using System.Collections;
using System.Data;
using Import.DataSetKlassen.WaWi;
using Import.ImportFactorys.WaWi;
using Benutzerimport.Base;

namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// Zusammenfassung für KatalogartikelpreiseImport.
	/// </summary>
	public class KatalogartikelpreiseImport : Basis
	{
		// Preise DataSet //
		WaWiDataSet.KatalogartikelpreiseRow	katalogartikelpreiseRow;
		WaWiDataSet							wawiDS							= new WaWiDataSet();
		//---------//

		public KatalogartikelpreiseImport(Profil profil) : base(profil, true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			// The field always holds the row for the latest record only.
			katalogartikelpreiseRow			= wawiDS.Katalogartikelpreise.NewKatalogartikelpreiseRow();
			DatensatzAnDataTableÜbergeben(datensatz, katalogartikelpreiseRow, wawiDS.Katalogartikelpreise);		
		}

		public override string Save()
		{
			return WaWiImport.ImportKatalogartikelpreise(wawiDS);	
		}
	
		public override bool Delete()
		{
			// Nothing is removed here; Katalogartikelpreise keeps its rows.
			return true;
		}		
	}
}
