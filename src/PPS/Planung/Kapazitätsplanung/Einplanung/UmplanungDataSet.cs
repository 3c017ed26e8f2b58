using System.Data;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	/// <summary>The rescheduling data set of a collision check: one table, umplanung.</summary>
	public class UmplanungDataSet : DataSet
	{
		public readonly DataTable umplanung = new DataTable("umplanung");

		public UmplanungDataSet()
		{
			DataSetName = "UmplanungDataSet";
			Tables.Add(umplanung);
		}
	}
}
