/*
 * Import module for tools: it registers under the name "Werkzeug" with ImportBase and prepares a
 * data set holding one table, Werkzeuge, with an int column WERKZEUGID.
 */
using System.Data;

namespace Import.Module
{
    public class WerkzeugImporter : Base.ImportBase
    {
        private DataTable Werkzeuge;
        private DataColumn WerkzeugID;


		public WerkzeugImporter()
			: base("Werkzeug")
		{
		}

        protected override void PrepareDataSet()
        {
            Werkzeuge = new DataTable("Werkzeuge");
            WerkzeugID = Werkzeuge.Columns.Add("WERKZEUGID", typeof(int));
            this.DataSet.Tables.Add(Werkzeuge);            
        }
        public override void Commit()
        {
        }
    }
}
