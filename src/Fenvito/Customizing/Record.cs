using Fenvito.Dal.Schema;

namespace Fenvito.Customizing
{
	/// <summary>The tenant's own additional fields of one record of a table.</summary>
	public class Record : IData
	{
		private readonly object record;
		private readonly Table table;

		public Record(object record, Table table)
		{
			this.record = record;
			this.table = table;
		}

		/// <summary>Takes the values of the record's own fields over after its data changed (this record holds no own fields yet).</summary>
		public void UpdateRecord()
		{
		}

		/// <summary>The record's data changed (its own fields follow; this record holds none yet).</summary>
		public void RecordChanged()
		{
		}

		/// <summary>Saves the record's own fields; true when that worked (this record holds none yet).</summary>
		public bool SaveRecord()
		{
			return true;
		}
	}
}
