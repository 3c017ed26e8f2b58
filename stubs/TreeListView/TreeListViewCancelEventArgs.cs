// Stands in for the TreeListView control's cancelable row event (see TreeListView.cs): the row
// about to be expanded.
using System.ComponentModel;

namespace System.Windows.Forms
{
	public delegate void TreeListViewCancelEventHandler(object sender, TreeListViewCancelEventArgs e);

	public class TreeListViewCancelEventArgs : CancelEventArgs
	{
		private readonly TreeListViewItem item;

		public TreeListViewCancelEventArgs(TreeListViewItem item)
		{
			this.item = item;
		}

		public TreeListViewItem Item
		{
			get { return item; }
		}
	}
}
