/*
 * Builds an import DataSet named "Maschinen" that holds one table of the same name with a single
 * integer MASCHINENID column; Commit does nothing.
 */
using System.Data;
using System.Data.OleDb;
using Import.Base;
using Import.FenvitoProjektTechnologieImport;

namespace Import.Module{
	public class MaschinenImporter :  ImportBase{

		DataTable Maschinen;
		DataColumn MaschinenID;

		public MaschinenImporter() : base("Maschinen"){
		}

		protected override void PrepareDataSet() {
			Maschinen = new DataTable("Maschinen");
			MaschinenID = Maschinen.Columns.Add("MASCHINENID", typeof(int));
			DataSet.Tables.Add(Maschinen);
		}

		public override void Commit() {
		}
	}

}
