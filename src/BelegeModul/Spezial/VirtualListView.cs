using System.Windows.Forms;
using WindowsControlLibrary;

namespace BelegeModul.Spezial
{
	/// <summary>
	/// A list view that holds no items: it shows ItemCount rows and asks QueryItem for each row
	/// as it is drawn.
	/// </summary>
	public class VirtualListView : FenvitoListView
	{
		public event QueryItemHandler QueryItem;

		public VirtualListView()
		{
			VirtualMode = true;
		}

		/// <summary>The order wanted for the rows (a virtual list can't sort itself).</summary>
		public new SortOrder Sorting { get; set; }

		public int ItemCount
		{
			get { return VirtualListSize; }
			set { VirtualListSize = value; }
		}

		protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
		{
			ListViewItem item = null;
			if (QueryItem != null)
				QueryItem(e.ItemIndex, out item);
			e.Item = item;
			base.OnRetrieveVirtualItem(e);
		}
	}
}
