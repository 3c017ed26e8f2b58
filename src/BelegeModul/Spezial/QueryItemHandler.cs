using System.Windows.Forms;

namespace BelegeModul.Spezial
{
	/// <summary>Builds the list item of row <paramref name="idx"/> of a VirtualListView.</summary>
	public delegate void QueryItemHandler(int idx, out ListViewItem item);
}
