using System.Windows.Forms;
using WindowsControlLibrary.Data;

namespace WindowsControlLibrary
{
	/// <summary>Fills a list item from its row of the list's query.</summary>
	public delegate void QueryItemHandler(ListViewItem lvi, DataRecordEx dr);
}
