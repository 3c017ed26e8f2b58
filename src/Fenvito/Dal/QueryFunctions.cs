namespace Fenvito.Dal
{
	/// <summary>The SQL functions a SelectQuery offers.</summary>
	public class QueryFunctions
	{
		public QueryFunction Count()
		{
			return new QueryFunction("COUNT(*)");
		}

		public QueryFunction Sum(TableColumn column)
		{
			return new QueryFunction("SUM(" + column.QualifiedName + ")");
		}
	}
}
