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

		/// <summary>Sorts the rows by a column's text.</summary>
		public void SortBy(int column, bool ascending)
		{
			Sorting = ascending ? SortOrder.Ascending : SortOrder.Descending;
			ListViewItemSorter = new ColumnSorter(column, ascending);
		}

		/// <summary>The row of the record with the key (its Tag), or null.</summary>
		public ListViewItem FindByTag(object tag)
		{
			foreach (ListViewItem item in Items)
				if (Equals(item.Tag, tag) || Convert.ToString(item.Tag) == Convert.ToString(tag))
					return item;
			return null;
		}

		/// <summary>Appends an empty row for the record with the key and returns it.</summary>
		public ListViewItem InsertNewItem(object tag)
		{
			ListViewItem item = new ListViewItem();
			item.Tag = tag;
			Items.Add(item);
			return item;
		}

		/// <summary>Removes the row of the record with the key.</summary>
		public void DeleteItem(object tag)
		{
			ListViewItem item = FindByTag(tag);
			if (item != null)
				Items.Remove(item);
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
