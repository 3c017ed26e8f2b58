using System;
using System.Collections;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A list of the program's masks; each column has a type that says how its values are shown
	/// and sorted.
	/// </summary>
	public class FenvitoListView : ListView, IProtectableControl
	{
		private FenvitoColumnTypes[] columnTypes = new FenvitoColumnTypes[0];

		/// <summary>The list is shown read-only.</summary>
		public bool Protected { get; set; }

		public bool Scrolled { get; set; }

		public bool AllowSorting { get; set; }

		public void SetColumnTypes(FenvitoColumnTypes[] types)
		{
			columnTypes = types;
		}

		/// <summary>Removes all rows.</summary>
		public void Empty()
		{
			Items.Clear();
		}

		/// <summary>Adds a row for the object, with an empty cell per column.</summary>
		public ListViewItem CreateNewItem(object tag)
		{
			ListViewItem item = new ListViewItem("");
			for (int i = 1; i < Columns.Count; i++)
				item.SubItems.Add("");
			item.Tag = tag;
			Items.Add(item);
			return item;
		}

		/// <summary>The row that shows the object, or null.</summary>
		public ListViewItem FindByTag(object tag)
		{
			foreach (ListViewItem item in Items)
				if (object.Equals(item.Tag, tag))
					return item;
			return null;
		}

		public void SortBy(ColumnHeader column, bool ascending)
		{
			SortBy(column.Index, ascending);
		}

		/// <summary>Sorts the rows by a column's text.</summary>
		public void SortBy(int column, bool ascending)
		{
			Sorting = ascending ? SortOrder.Ascending : SortOrder.Descending;
			ListViewItemSorter = new ColumnSorter(column, ascending);
		}

		private class ColumnSorter : IComparer
		{
			private readonly int column;
			private readonly bool ascending;

			public ColumnSorter(int column, bool ascending)
			{
				this.column = column;
				this.ascending = ascending;
			}

			public int Compare(object x, object y)
			{
				ListViewItem a = (ListViewItem)x, b = (ListViewItem)y;
				string ta = column < a.SubItems.Count ? a.SubItems[column].Text : "";
				string tb = column < b.SubItems.Count ? b.SubItems[column].Text : "";
				int c = String.Compare(ta, tb, StringComparison.CurrentCultureIgnoreCase);
				return ascending ? c : -c;
			}
		}
	}
}
