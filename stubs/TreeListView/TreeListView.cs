// Stands in for the TreeListView control (a list whose rows form a tree), which can't be had
// here: a plain list of the program's kind that keeps its rows as a tree of TreeListViewItems
// (the members the program calls); it shows the top rows only.
using System.Collections.Generic;

namespace System.Windows.Forms
{
	public class TreeListView : WindowsControlLibrary.FenvitoListView
	{
		private readonly TreeListViewItemCollection items;
		private TreeListViewItem focusedItem;

		public TreeListView()
		{
			items = new TreeListViewItemCollection(this, null);
		}

		public new TreeListViewItemCollection Items
		{
			get { return items; }
		}

		public new TreeListViewItem FocusedItem
		{
			get { return focusedItem; }
			set { focusedItem = value; }
		}

		/// <summary>Number of rows of the whole tree.</summary>
		public int ItemsCount
		{
			get { return Flach().Count; }
		}

		/// <summary>The rows of the whole tree in their order (parents before their children).</summary>
		internal List<TreeListViewItem> Flach()
		{
			List<TreeListViewItem> r = new List<TreeListViewItem>();
			foreach (TreeListViewItem i in items)
				i.Sammeln(r);
			return r;
		}

		public TreeListViewItem GetTreeListViewItemFromIndex(int index)
		{
			List<TreeListViewItem> r = Flach();
			return index >= 0 && index < r.Count ? r[index] : null;
		}

		public new TreeListViewItem GetItemAt(int x, int y)
		{
			return base.GetItemAt(x, y) as TreeListViewItem;
		}

		/// <summary>Focuses the row after the focused one in the tree.</summary>
		public void SelectNextItem()
		{
			List<TreeListViewItem> r = Flach();
			int i = r.IndexOf(focusedItem);
			if (i + 1 < r.Count)
				focusedItem = r[i + 1];
		}

		/// <summary>Focuses the row before the focused one in the tree.</summary>
		public void SelectPrevItem()
		{
			List<TreeListViewItem> r = Flach();
			int i = r.IndexOf(focusedItem);
			if (i > 0)
				focusedItem = r[i - 1];
		}

		public void ExpandAll()
		{
			foreach (TreeListViewItem i in Flach())
				i.Expand();
		}

		public void CollapseAll()
		{
			foreach (TreeListViewItem i in Flach())
				i.Collapse();
		}

		/// <summary>The row whose Tag is the value, or null.</summary>
		public new TreeListViewItem FindByTag(object tag)
		{
			foreach (TreeListViewItem item in Flach())
				if (Equals(item.Tag, tag))
					return item;
			return null;
		}
	}
}
