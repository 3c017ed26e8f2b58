// Stands in for the TreeListView control (a list whose rows form a tree), which can't be had
// here: a plain list of the program's kind whose rows are TreeListViewItems.
namespace System.Windows.Forms
{
	public class TreeListView : WindowsControlLibrary.FenvitoListView
	{
		/// <summary>The row whose Tag is the value, or null.</summary>
		public new TreeListViewItem FindByTag(object tag)
		{
			foreach (ListViewItem item in Items)
				if (Equals(item.Tag, tag))
					return item as TreeListViewItem;
			return null;
		}
	}

	public class TreeListViewItem : ListViewItem
	{
		public TreeListViewItem(string text) : base(text)
		{
		}
	}
}
