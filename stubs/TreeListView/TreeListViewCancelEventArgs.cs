// Stands in for the expand/collapse event data of the TreeListView control (see TreeListView.cs):
// the row about to open or close; Cancel keeps it as it is.
using System.ComponentModel;

namespace System.Windows.Forms
{
	public class TreeListViewCancelEventArgs : CancelEventArgs
	{
		public TreeListViewItem Item { get; }

		public TreeListViewCancelEventArgs(TreeListViewItem item)
		{
			Item = item;
		}
	}

	public delegate void TreeListViewCancelEventHandler(object sender, TreeListViewCancelEventArgs e);
}
