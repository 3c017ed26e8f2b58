using System.Data;

namespace FormularModul
{
	/// <summary>
	/// The data of one subreport of a print layout: the subreport's name and its table (or the
	/// tables of a DataSet).
	/// </summary>
	public class SubreportDataSource
	{
		private readonly string name;
		private readonly object daten;

		public SubreportDataSource(string name, DataTable table)
		{
			this.name = name;
			daten = table;
		}

		public SubreportDataSource(string name, DataSet ds)
		{
			this.name = name;
			daten = ds;
		}

		/// <summary>The subreport's name in the layout.</summary>
		public string Name { get { return name; } }

		/// <summary>The DataTable or DataSet the subreport is filled from.</summary>
		public object Daten { get { return daten; } }
	}
}
