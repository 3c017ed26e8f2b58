using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A list view filled from a query: one item a row, each filled by the QueryItem handler.
	/// </summary>
	public class FenvitoVirtualListView : FenvitoListView
	{
		public event QueryItemHandler QueryItem;

		/// <summary>
		/// Runs the query and lists its rows; an item's Name is the row's key column. All rows are
		/// read at once (pageSize is the number a page would hold).
		/// </summary>
		public void Init(DB_Connection dbc, string sql, string keyColumn, int pageSize)
		{
			BeginUpdate();
			try
			{
				Items.Clear();
				using (DataReaderEx rd = dbc.getResultReaderEx(sql))
					while (rd.Read())
					{
						ListViewItem lvi = new ListViewItem();
						for (int i = 1; i < Columns.Count; i++)
							lvi.SubItems.Add("");
						lvi.Name = rd.GetString(keyColumn);
						if (QueryItem != null)
							QueryItem(lvi, rd);
						Items.Add(lvi);
					}
			}
			finally
			{
				EndUpdate();
			}
		}

		public int ItemCount { get { return Items.Count; } }
	}
}
