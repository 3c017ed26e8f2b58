/*
 * Gives each import module a DataSet named when it is built. CreateDataSet first has the subclass
 * fill that DataSet through PrepareDataSet and then returns the same instance. Commit is left to
 * each subclass.
 */
using System.Data;
using System.Runtime.CompilerServices;

namespace Import.Base{
	public abstract class ImportBase{
		private DataSet dataSet;
		
		protected ImportBase (string name)
		{
			dataSet = new DataSet(name);
		}
	
		protected System.Data.DataSet DataSet{
			get{
				return dataSet;
			}
		}

		protected abstract void PrepareDataSet();
	
		public System.Data.DataSet CreateDataSet() {
			this.PrepareDataSet();
			return this.DataSet;
		}
		
		public abstract void Commit();

        public void FlushDateSet()
        {
        }

        public void Rollback()
        {
        }
	}

}
