/*
 * Collects project records as rows of the Projekte table of a dataset owned by this instance and
 * sends that dataset to WaWiImport.ImportProjekte on Save.
 */
using System.Collections;
using System.Data;
using Import.DataSetKlassen.WaWi;
using Import.ImportFactorys.WaWi;
using Benutzerimport.Base;

namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// Zusammenfassung für ProjektImport.
	/// </summary>
	public class ProjektImport : Basis
	{
		// Projekt DataSet //
		WaWiDataSet.ProjekteRow	projektRow;
		WaWiDataSet				wawiDS			= new WaWiDataSet();
		//---------//

		public ProjektImport(Profil profil) : base(profil, true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			// The field and class say Projekt, but the table and row factory are Projekte.
			projektRow		= wawiDS.Projekte.NewProjekteRow();
			DatensatzAnDataTableÜbergeben(datensatz, projektRow, wawiDS.Projekte);		
		}

		public override string Save()
		{
			return WaWiImport.ImportProjekte(wawiDS);	
		}
	
		public override bool Delete()
		{
			// Clear removes every row from Projekte; the method always reports success.
			wawiDS.Projekte.Clear();
			return true;
		}
	}
}
