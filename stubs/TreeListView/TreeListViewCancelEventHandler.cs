// Stands in for the TreeListView control's handler of a row about to expand (see TreeListView.cs).
namespace System.Windows.Forms
{
	public delegate void TreeListViewCancelEventHandler(object sender, TreeListViewCancelEventArgs e);
}
