// Stands in for the TreeListView control's cancellable expand/collapse event (see TreeListView.cs).
namespace System.Windows.Forms
{
	public class TreeListViewCancelEventArgs : System.ComponentModel.CancelEventArgs
	{
		public TreeListViewCancelEventArgs(TreeListViewItem item)
		{
			Item = item;
		}

		/// <summary>The row to be expanded or collapsed.</summary>
		public TreeListViewItem Item { get; private set; }
	}

	public delegate void TreeListViewCancelEventHandler(object sender, TreeListViewCancelEventArgs e);
}
