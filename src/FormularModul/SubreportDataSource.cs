namespace FormularModul
{
	/// <summary>
	/// Data for one subreport, by the subreport's name. A single source without a name is given to
	/// every subreport (Kernel.PrepareReport).
	/// </summary>
	public class SubreportDataSource
	{
		private readonly string subReport;
		private readonly object dataSource;

		public SubreportDataSource(string SubReport, object DataSource)
		{
			subReport = SubReport;
			dataSource = DataSource;
		}

		public string SubReport { get { return subReport; } }
		public object DataSource { get { return dataSource; } }
	}
}
