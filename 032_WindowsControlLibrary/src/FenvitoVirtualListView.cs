using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A list filled by a query: one row per record, its key in the Tag.</summary>
	public class FenvitoVirtualListView : FenvitoListView
	{
		/// <summary>
		/// Runs the query and shows its rows; every column but the key column is shown in the
		/// order of the query.
		/// </summary>
		public void Init(DB_Connection dbConn, string sql, string keyColumn, int pageSize)
		{
			BeginUpdate();
			Items.Clear();
			using (DataReaderEx rd = dbConn.getResultReaderEx(sql))
			{
				int key = -1;
				for (int i = 0; i < rd.FieldCount; i++)
					if (String.Equals(rd.GetName(i), keyColumn, StringComparison.OrdinalIgnoreCase))
						key = i;
				while (rd.Read())
				{
					ListViewItem item = null;
					for (int i = 0; i < rd.FieldCount; i++)
					{
						if (i == key)
							continue;
						object v = rd.GetValue(i);
						string text = v is DBNull ? "" : v is DateTime ? ((DateTime)v).ToString("d") : Convert.ToString(v);
						if (item == null)
							item = new ListViewItem(text);
						else
							item.SubItems.Add(text);
					}
					item.Tag = key < 0 ? null : rd.GetValue(key);
					Items.Add(item);
				}
			}
			EndUpdate();
		}

		/// <summary>The row whose key is the value, or null.</summary>
		public ListViewItem FindByTag(object tag)
		{
			foreach (ListViewItem item in Items)
				if (item.Tag != null && Convert.ToString(item.Tag) == Convert.ToString(tag))
					return item;
			return null;
		}

		/// <summary>Selects the row at the index, alone if <paramref name="single"/>, and shows it.</summary>
		public void SelectItem(int index, bool single)
		{
			if (single)
				SelectedItems.Clear();
			Items[index].Selected = true;
			Items[index].Focused = true;
			EnsureVisible(index);
		}
	}
}
