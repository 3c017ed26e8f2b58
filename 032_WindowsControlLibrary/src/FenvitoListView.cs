using System;
using System.Collections;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A list of the program's masks.</summary>
	public class FenvitoListView : ListView, IProtectableControl
	{
		private FenvitoColumnTypes[] columnTypes = new FenvitoColumnTypes[0];

		/// <summary>A protected list can't be changed by the user.</summary>
		public bool Protected { get; set; }

		/// <summary>How each column's text is compared when the list is sorted.</summary>
		public void SetColumnTypes(FenvitoColumnTypes[] types)
		{
			columnTypes = types ?? new FenvitoColumnTypes[0];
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
