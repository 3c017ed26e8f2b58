using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A list view filled from a query: one item a row, each filled by the QueryItem handler.
	/// </summary>
	public class FenvitoVirtualListView : FenvitoListView
	{
		public event QueryItemHandler QueryItem;

		/// <summary>Selects and focuses the row at the index (with single, only that row).</summary>
		public void SetFocusSelection(int index, bool single)
		{
			if (index < 0 || index >= Items.Count)
				return;
			SetSelection(Items[index], single);
			Items[index].Focused = true;
		}

		private string sortierung;

		/// <summary>Per column: a click on its header may sort by it (null: every column).</summary>
		public bool[] Sortable { get; set; }

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			if (Sortable != null && e.Column < Sortable.Length && !Sortable[e.Column])
				return;
			base.OnColumnClick(e);
		}

		/// <summary>Per display position the column shown there.</summary>
		public int[] ColumnAssignArray { get; set; }

		/// <summary>The rows listed by the result column at the index (1-based in ORDER BY), ascending or descending.</summary>
		public void SetSortingColumn(int spalte, bool aufsteigend)
		{
			SetSortingColumn((spalte + 1).ToString(), aufsteigend);
		}

		/// <summary>The order the rows are listed in: an ORDER BY list, ascending or descending.</summary>
		public void SetSortingColumn(string spalten, bool aufsteigend)
		{
			sortierung = spalten + (aufsteigend ? "" : " DESC");
		}

		/// <summary>
		/// Runs the query and lists its rows; an item's Name and Tag are the row's key column.
		/// Without a QueryItem handler the item shows the query's columns in their order. All
		/// rows are read at once (pageSize is the number a page would hold).
		/// </summary>
		public void Init(DB_Connection dbc, string sql, string keyColumn, int pageSize)
		{
			BeginUpdate();
			try
			{
				Items.Clear();
				if (sortierung != null && sql.IndexOf("order by", StringComparison.OrdinalIgnoreCase) < 0)
					sql += " ORDER BY " + sortierung;
				using (DataReaderEx rd = dbc.getResultReaderEx(sql))
					while (rd.Read())
					{
						ListViewItem lvi = new ListViewItem();
						for (int i = 1; i < Columns.Count; i++)
							lvi.SubItems.Add("");
						lvi.Name = rd.GetString(keyColumn);
						lvi.Tag = rd.GetValue(keyColumn);
						if (QueryItem != null)
							QueryItem(lvi, rd);
						else
							Spalten(lvi, rd);
						Items.Add(lvi);
					}
			}
			finally
			{
				EndUpdate();
			}
		}

		public int ItemCount { get { return Items.Count; } }

		private static void Spalten(ListViewItem lvi, DataReaderEx rd)
		{
			int c = 0;
			for (int i = 0; i < rd.FieldCount; i++)
			{
				object v = rd.GetValue(i);
				string text = v is DBNull ? "" : v is DateTime ? ((DateTime)v).ToString("d") : Convert.ToString(v);
				if (c < lvi.SubItems.Count)
					lvi.SubItems[c].Text = text;
				else
					lvi.SubItems.Add(text);
				c++;
			}
		}

		/// <summary>The row whose key is the value, or null.</summary>
		public ListViewItem FindByTag(object tag)
		{
			foreach (ListViewItem item in Items)
				if (item.Name == Convert.ToString(tag))
					return item;
			return null;
		}

		/// <summary>Selects the row at the index, alone if <paramref name="single"/>, and shows it; it is focused first, so the selection's handlers find it as the focused row.</summary>
		public void SelectItem(int index, bool single)
		{
			if (single)
				SelectedItems.Clear();
			Items[index].Focused = true;
			Items[index].Selected = true;
			EnsureVisible(index);
		}

		/// <summary>The rows, as the selected indices count them.</summary>
		public ListViewItemCollection Items2 { get { return Items; } }
	}
}
