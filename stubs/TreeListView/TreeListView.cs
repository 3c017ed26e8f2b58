// Stands in for the TreeListView control (a list whose rows form a tree), which can't be had
// here: a plain list of the program's kind that keeps its rows as a tree of TreeListViewItems
// (the members the program calls); it shows the top rows only. The focused row is the selected
// one; moving through the rows walks the tree as it is expanded.
using System.Collections.Generic;

namespace System.Windows.Forms
{
	public class TreeListView : WindowsControlLibrary.FenvitoListView
	{
		private readonly TreeListViewItemCollection items;
		private TreeListViewItem focusedItem;

		/// <summary>The sort settings of the rows (kept only).</summary>
		public TreeListViewItemCollection.TreeListViewItemCollectionComparer Comparer { get; set; }
		/// <summary>A double click on an expanded item collapses it.</summary>
		public bool CollapseOnDblClick { get; set; }

		/// <summary>Raised before a row opens; Cancel keeps it closed.</summary>
		public event TreeListViewCancelEventHandler BeforeExpand;

		/// <summary>False if a BeforeExpand handler cancels opening the row.</summary>
		internal bool OnBeforeExpand(TreeListViewItem item)
		{
			if (BeforeExpand == null)
				return true;
			TreeListViewCancelEventArgs e = new TreeListViewCancelEventArgs(item);
			BeforeExpand(this, e);
			return !e.Cancel;
		}

		public TreeListView()
		{
			items = new TreeListViewItemCollection(this, null);
			// A tree list always shows its rows with their columns.
			View = View.Details;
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

		/// <summary>The selected rows: the focused one.</summary>
		public new List<TreeListViewItem> SelectedItems
		{
			get
			{
				List<TreeListViewItem> r = new List<TreeListViewItem>();
				if (focusedItem != null)
					r.Add(focusedItem);
				return r;
			}
		}

		/// <summary>The place of the selected row among the rows shown (none if no row is focused).</summary>
		public new List<int> SelectedIndices
		{
			get
			{
				List<int> r = new List<int>();
				if (focusedItem != null && focusedItem.Index >= 0)
					r.Add(focusedItem.Index);
				return r;
			}
		}

		/// <summary>Number of rows of the whole tree.</summary>
		public int ItemsCount
		{
			get { return Flach(false).Count; }
		}

		/// <summary>The rows in their order (parents before their children); only the expanded ones' children if sichtbar.</summary>
		internal List<TreeListViewItem> Flach(bool sichtbar)
		{
			List<TreeListViewItem> r = new List<TreeListViewItem>();
			foreach (TreeListViewItem i in items)
				i.Sammeln(r, sichtbar);
			return r;
		}

		/// <summary>The row at the position among the rows shown.</summary>
		public TreeListViewItem GetTreeListViewItemFromIndex(int index)
		{
			List<TreeListViewItem> r = Flach(true);
			return index >= 0 && index < r.Count ? r[index] : null;
		}

		public new TreeListViewItem GetItemAt(int x, int y)
		{
			return base.GetItemAt(x, y) as TreeListViewItem;
		}

		/// <summary>Focuses the row shown after the focused one (the first if none); false if there is none.</summary>
		public override bool SelectNextItem()
		{
			if (focusedItem == null)
			{
				focusedItem = items.Count > 0 ? items[0] : null;
				return focusedItem != null;
			}
			TreeListViewItem n = focusedItem.NextVisibleItem;
			if (n == null)
				return false;
			focusedItem = n;
			return true;
		}

		/// <summary>Focuses the row shown before the focused one; false if there is none.</summary>
		public override bool SelectPrevItem()
		{
			TreeListViewItem p = focusedItem == null ? null : focusedItem.PrevVisibleItem;
			if (p == null)
				return false;
			focusedItem = p;
			return true;
		}

		/// <summary>Raised after a row opened or closed.</summary>
		public event TreeListViewEventHandler AfterExpand;
		public event TreeListViewEventHandler AfterCollapse;

		internal void OnAfterExpand(TreeListViewItem item, bool expanded)
		{
			TreeListViewEventHandler h = expanded ? AfterExpand : AfterCollapse;
			if (h != null)
				h(this, new TreeListViewEventArgs(item));
		}

		/// <summary>Raised before a row closes; Cancel keeps it open.</summary>
		public event TreeListViewCancelEventHandler BeforeCollapse;

		/// <summary>False if a BeforeCollapse handler cancels closing the row.</summary>
		internal bool OnBeforeCollapse(TreeListViewItem item)
		{
			if (BeforeCollapse == null)
				return true;
			TreeListViewCancelEventArgs e = new TreeListViewCancelEventArgs(item);
			BeforeCollapse(this, e);
			return !e.Cancel;
		}

		public void ExpandAll()
		{
			foreach (TreeListViewItem i in Flach(false))
				i.Expand();
		}

		public void CollapseAll()
		{
			foreach (TreeListViewItem i in Flach(false))
				i.Collapse();
		}

		/// <summary>The row whose Tag is the value, or null.</summary>
		public new TreeListViewItem FindByTag(object tag)
		{
			foreach (TreeListViewItem item in Flach(false))
				if (Equals(item.Tag, tag))
					return item;
			return null;
		}
	}
}
