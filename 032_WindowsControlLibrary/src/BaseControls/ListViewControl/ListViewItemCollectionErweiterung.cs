using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls.ListViewControl
{
	/// <summary>
	/// Filling a list in one go: rows given to AddOptimiert are kept back and added together, in
	/// one update, by ShowAddedListViewItems.
	/// </summary>
	public static class ListViewItemCollectionErweiterung
	{
		private static readonly ConditionalWeakTable<ListView.ListViewItemCollection, List<ListViewItem>> wartend =
			new ConditionalWeakTable<ListView.ListViewItemCollection, List<ListViewItem>>();

		public static void AddOptimiert(this ListView.ListViewItemCollection items, ListViewItem item)
		{
			wartend.GetOrCreateValue(items).Add(item);
		}

		public static void ShowAddedListViewItems(this ListView.ListViewItemCollection items)
		{
			List<ListViewItem> liste = wartend.GetOrCreateValue(items);
			items.AddRange(liste.ToArray());
			liste.Clear();
		}
	}
}
