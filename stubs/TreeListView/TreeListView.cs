// Stands in for the TreeListView control (a list whose rows form a tree), which can't be had
// here: a plain list of the program's kind that keeps its rows as a tree of TreeListViewItems
// (the members the program calls); it shows the top rows and, beneath an expanded row, its rows
// in tree order. The selection is the list's own: a row clicked is selected (in its first column at
// its icon too, as the list's click or double click), a row the program focuses or selects is
// selected alone; moving through the rows walks the tree as it is expanded.
// A double click is answered by the list's OnDoubleClick alone.
using System.Collections.Generic;

namespace System.Windows.Forms
{
	public class TreeListView : WindowsControlLibrary.FenvitoListView
	{
		private readonly TreeListViewItemCollection items;
		/// <summary>Mono's rows (the list's item control), which take the mouse's presses.</summary>
		private readonly Control zeilen;

		/// <summary>The sort settings of the rows (kept only).</summary>
		public TreeListViewItemCollection.TreeListViewItemCollectionComparer Comparer { get; set; }
		/// <summary>A double click (or Enter) on an expanded row closes it, where the list opens rows so (PPSComponentTreeView).</summary>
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
			// Mono's list activates a row on a double click (before its DoubleClick); a tree list
			// answers its double click itself (OnDoubleClick), so that activation is taken off.
			zeilen = typeof(ListView).GetField("item_control", Reflection.BindingFlags.NonPublic | Reflection.BindingFlags.Instance)?.GetValue(this) as Control;
			if (zeilen != null)
			{
				zeilen.DoubleClick -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), zeilen, "ItemsDoubleClick");
				// The first-column pick (Picken) comes after Mono's mouse-up as well, where a list's own OnMouseUp skips its base.
				zeilen.MouseUp += (s, e) =>
				{
					Drawing.Point p = PointToClient(zeilen.PointToScreen(e.Location));
					Picken(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
				};
			}
		}

		/// <summary>Whether Mono's list answered the press of the button itself (at a row's text): it raises its click or double
		/// click, then OnMouseClick or OnMouseDoubleClick (which no tree answers itself, as TechnologieTreeView does OnDoubleClick),
		/// before OnMouseUp.</summary>
		private bool beantwortet;

		/// <summary>A right press anywhere in a row is taken by Mono's list as one at the row's text (off it, it keeps the selection
		/// until the release, after the menu): it selects the row, alone and focused, unless it is selected, and raises its click;
		/// a right press on no row clears the selection, as the Windows list selects the row under a right click (or none) before
		/// its menu opens.</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			beantwortet = false;
			ListViewItem zeile = e.Button == MouseButtons.Right && zeilen != null ? base.GetItemAt(e.X, e.Y) : null;
			if (zeile != null)
				zeilen.GetType().GetField("clicked_item", Reflection.BindingFlags.NonPublic | Reflection.BindingFlags.Instance).SetValue(zeilen, zeile);
			else if (e.Button == MouseButtons.Right)
				base.SelectedItems.Clear();
			base.OnMouseDown(e);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			beantwortet = true;
			base.OnMouseClick(e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			beantwortet = true;
			base.OnMouseDoubleClick(e);
		}

		/// <summary>A click in a row's first column (its icon or empty text too) picks the row and is the list's click or double
		/// click, as the Windows list does: Mono's list answers it only at the row's text, elsewhere it moves the focus alone,
		/// raises no click, and its mouse-up clears the selection. A press the list answered itself is not answered again (its
		/// double click's dialog may have rebuilt the rows, leaving a row under the pointer unselected).</summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			Picken(e);
			base.OnMouseUp(e);
		}

		private void Picken(MouseEventArgs e)
		{
			ListViewItem zeile = e.Button == MouseButtons.Left && !beantwortet ? base.GetItemAt(e.X, e.Y) : null;
			beantwortet = true;
			if (zeile != null && !zeile.Selected && zeile.SubItems[0].Bounds.Contains(e.Location))
			{
				zeile.Selected = true;
				zeile.Focused = true;
				if (e.Clicks > 1)
					OnDoubleClick(EventArgs.Empty);
				else
					OnClick(EventArgs.Empty);
			}
		}

		public new TreeListViewItemCollection Items
		{
			get { return items; }
		}

		/// <summary>Removes every row, the tree's too (the list's own Empty takes only the rows shown).</summary>
		public new void Empty()
		{
			base.Empty();
			items.Clear();
		}

		/// <summary>The list's focused row; focusing a row selects it alone (a row not shown: none).</summary>
		public new TreeListViewItem FocusedItem
		{
			get { return base.FocusedItem as TreeListViewItem; }
			set
			{
				foreach (ListViewItem i in base.Items)
					if (i != value)
						i.Selected = false;
				if (value != null && ((ListViewItem)value).ListView == this)
				{
					((ListViewItem)value).Selected = true;
					((ListViewItem)value).Focused = true;
				}
			}
		}

		/// <summary>The rows selected in the list (read from the rows: Mono's list reports none before its handle exists).</summary>
		public new List<TreeListViewItem> SelectedItems
		{
			get
			{
				List<TreeListViewItem> r = new List<TreeListViewItem>();
				foreach (ListViewItem i in base.Items)
					if (i.Selected && i is TreeListViewItem)
						r.Add((TreeListViewItem)i);
				return r;
			}
		}

		/// <summary>The places of the selected rows among the rows shown.</summary>
		public new List<int> SelectedIndices
		{
			get
			{
				List<int> r = new List<int>();
				foreach (ListViewItem i in SelectedItems)
					r.Add(i.Index);
				return r;
			}
		}

		/// <summary>Takes the row and the rows below it off the list shown.</summary>
		internal void Wegnehmen(TreeListViewItem item)
		{
			List<TreeListViewItem> r = new List<TreeListViewItem>();
			item.Sammeln(r, false);
			foreach (ListViewItem i in r)
				if (i.ListView == this)
					base.Items.Remove(i);
		}

		/// <summary>Shows the row where it stands in the tree, with its rows shown below it, if its parent is shown and expanded (a top row always).</summary>
		internal void Zeigen(TreeListViewItem item)
		{
			Wegnehmen(item);
			TreeListViewItem p = item.Parent;
			if (p != null && (!p.IsExpanded || ((ListViewItem)p).ListView != this))
				return;
			TreeListViewItemCollection geschwister = p == null ? items : p.Items;
			int n = geschwister.IndexOf(item);
			ListViewItem vor = p;
			if (n > 0)
			{
				TreeListViewItem letzte = geschwister[n - 1];
				while (letzte.IsExpanded && letzte.Items.Count > 0)
					letzte = letzte.Items[letzte.Items.Count - 1];
				vor = letzte;
			}
			int stelle = vor == null ? 0 : base.Items.IndexOf(vor) + 1;
			List<TreeListViewItem> r = new List<TreeListViewItem>();
			item.Sammeln(r, true);
			foreach (TreeListViewItem i in r)
				base.Items.Insert(stelle++, i);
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
			if (FocusedItem == null)
			{
				FocusedItem = items.Count > 0 ? items[0] : null;
				return FocusedItem != null;
			}
			TreeListViewItem n = FocusedItem.NextVisibleItem;
			if (n == null)
				return false;
			FocusedItem = n;
			return true;
		}

		/// <summary>Focuses the row shown before the focused one; false if there is none.</summary>
		public override bool SelectPrevItem()
		{
			TreeListViewItem p = FocusedItem == null ? null : FocusedItem.PrevVisibleItem;
			if (p == null)
				return false;
			FocusedItem = p;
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
