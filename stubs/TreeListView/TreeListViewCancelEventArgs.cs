// Stands in for the event data of the TreeListView control (see TreeListView.cs): the row about
// to expand, with the choice to stop it.
using System.ComponentModel;

namespace System.Windows.Forms
{
	public class TreeListViewCancelEventArgs : CancelEventArgs
	{
		public readonly TreeListViewItem Item;

		public TreeListViewCancelEventArgs(TreeListViewItem item)
		{
			Item = item;
		}
	}
}
