using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Filling a list fast: rows collected with AddOptimiert come into the list together with
	/// ShowAddedListViewItems.
	/// </summary>
	public static class ListViewItemCollectionExtensions
	{
		private static readonly ConditionalWeakTable<ListView.ListViewItemCollection, List<ListViewItem>> gesammelt =
			new ConditionalWeakTable<ListView.ListViewItemCollection, List<ListViewItem>>();

		public static void AddOptimiert(this ListView.ListViewItemCollection items, ListViewItem item)
		{
			gesammelt.GetOrCreateValue(items).Add(item);
		}

		public static void ShowAddedListViewItems(this ListView.ListViewItemCollection items)
		{
			List<ListViewItem> liste;
			if (!gesammelt.TryGetValue(items, out liste))
				return;
			items.AddRange(liste.ToArray());
			liste.Clear();
		}
	}
}
