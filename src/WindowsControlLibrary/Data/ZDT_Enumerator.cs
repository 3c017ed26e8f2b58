using System.Collections;

namespace WindowsControlLibrary.Data
{
	/// <summary>Walks the rows of a FenvitoDataTable; subclasses wrap each row (Current) in their own object.</summary>
	public class ZDT_Enumerator : IEnumerator
	{
		private readonly IEnumerable table;
		private IEnumerator rows;

		public ZDT_Enumerator(FenvitoDataTable zdt)
		{
			table = zdt;
			Reset();
		}

		public virtual object Current
		{
			get { return rows.Current; }
		}

		public virtual bool MoveNext()
		{
			return rows.MoveNext();
		}

		public virtual void Reset()
		{
			rows = table.GetEnumerator();
		}
	}
}
