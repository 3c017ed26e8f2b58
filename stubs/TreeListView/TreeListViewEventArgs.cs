// Stands in for the event data of the TreeListView control after a row opened or closed (see TreeListView.cs).
namespace System.Windows.Forms
{
	public class TreeListViewEventArgs : EventArgs
	{
		public TreeListViewItem Item { get; }

		public TreeListViewEventArgs(TreeListViewItem item)
		{
			Item = item;
		}
	}

	public delegate void TreeListViewEventHandler(object sender, TreeListViewEventArgs e);
}
