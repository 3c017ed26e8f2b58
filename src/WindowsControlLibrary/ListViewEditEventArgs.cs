using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>The row an editable list adds, edits or deletes.</summary>
	public class ListViewEditEventArgs : EventArgs
	{
		public readonly ListViewItem Item;

		public ListViewEditEventArgs()
		{
		}

		public ListViewEditEventArgs(ListViewItem item)
		{
			Item = item;
		}
	}

	public delegate void ListViewEditEventHandler(object sender, ListViewEditEventArgs e);
}
