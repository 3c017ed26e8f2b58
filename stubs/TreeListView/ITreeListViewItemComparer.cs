// Stands in for the row comparer interface of the TreeListView control (see TreeListView.cs).
using System.Collections;

namespace System.Windows.Forms
{
	public interface ITreeListViewItemComparer : IComparer
	{
		int Column { get; set; }
		SortOrder SortOrder { get; set; }
	}
}
