// Stands in for a row of the TreeListView control (see TreeListView.cs): a list row with child rows.
using System.Collections.Generic;

namespace System.Windows.Forms
{
	public class TreeListViewItem : ListViewItem
	{
		private readonly TreeListViewItemCollection items;
		internal TreeListViewItem parent;
		internal TreeListView listView;
		private bool expanded;

		public TreeListViewItem() : this("")
		{
		}

		public TreeListViewItem(string text) : base(text)
		{
			items = new TreeListViewItemCollection(null, this);
		}

		public TreeListViewItem(string[] items) : base(items)
		{
			this.items = new TreeListViewItemCollection(null, this);
		}

		public TreeListViewItem(string text, int imageIndex) : this(text)
		{
			ImageIndex = imageIndex;
		}

		/// <summary>The position number the program shows for the row (kept only).</summary>
		public string PosNumber { get; set; }

		/// <summary>The full position text of the row, e.g. "10-20" (kept only).</summary>
		public string PositionsString { get; set; }

		/// <summary>The place among the rows shown of this row's last row below it (its own place if none is shown).</summary>
		public int LastChildIndexInListView
		{
			get
			{
				TreeListViewItem letzte = this;
				while (letzte.expanded && letzte.items.Count > 0)
					letzte = letzte.items[letzte.items.Count - 1];
				return letzte.Index;
			}
		}

		/// <summary>Opens this row and the rows below it down to the level given (the top rows are level 0).</summary>
		public void ExpandAllTillLevel(int level)
		{
			if (Level > level)
				return;
			Expand();
			foreach (TreeListViewItem i in items)
				i.ExpandAllTillLevel(level);
		}

		public TreeListViewItemCollection Items
		{
			get { return items; }
		}

		public TreeListViewItem Parent
		{
			get { return parent; }
		}

		/// <summary>The tree list the row stands in, or null.</summary>
		public new TreeListView ListView
		{
			get { return parent != null ? parent.ListView : listView; }
		}

		/// <summary>The row's position among the rows shown (-1 if it is not shown).</summary>
		public new int Index
		{
			get { return ListView == null ? -1 : ListView.Flach(true).IndexOf(this); }
		}

		/// <summary>Selecting a row focuses it (selected alone) in its tree list; unselecting takes it out of the selection.</summary>
		public new bool Selected
		{
			get { return base.Selected && base.ListView != null; }
			set
			{
				if (ListView != null && value)
					ListView.FocusedItem = this;
				else if (!value)
					base.Selected = false;
			}
		}

		public new bool Focused
		{
			get { return Selected; }
			set { Selected = value; }
		}

		public bool IsExpanded
		{
			get { return expanded; }
		}

		public int Level
		{
			get { return parent == null ? 0 : parent.Level + 1; }
		}

		/// <summary>The number of rows below this one (children, their children, …).</summary>
		public int ChildrenCount
		{
			get
			{
				int n = 0;
				foreach (TreeListViewItem i in items)
					n += 1 + i.ChildrenCount;
				return n;
			}
		}

		public string FullPath
		{
			get { return parent == null ? Text : parent.FullPath + "\\" + Text; }
		}

		/// <summary>The row shown after this one, or null.</summary>
		public TreeListViewItem NextVisibleItem
		{
			get { return Nachbar(1); }
		}

		/// <summary>The row shown before this one, or null.</summary>
		public TreeListViewItem PrevVisibleItem
		{
			get { return Nachbar(-1); }
		}

		private TreeListViewItem Nachbar(int richtung)
		{
			if (ListView == null)
				return null;
			List<TreeListViewItem> r = ListView.Flach(true);
			int i = r.IndexOf(this);
			if (i < 0 || i + richtung < 0 || i + richtung >= r.Count)
				return null;
			return r[i + richtung];
		}

		public void Expand()
		{
			if (!expanded && ListView != null && !ListView.OnBeforeExpand(this))
				return;
			bool war = expanded;
			expanded = true;
			if (!war && ListView != null)
			{
				foreach (TreeListViewItem i in items)
					ListView.Zeigen(i);
				ListView.OnAfterExpand(this, true);
			}
		}

		public void Collapse()
		{
			if (expanded && ListView != null && !ListView.OnBeforeCollapse(this))
				return;
			bool war = expanded;
			expanded = false;
			if (war && ListView != null)
			{
				foreach (TreeListViewItem i in items)
					ListView.Wegnehmen(i);
				ListView.OnAfterExpand(this, false);
			}
		}

		/// <summary>Opens this row (BeforeExpand first, which may fill it) and the rows below it.</summary>
		public void ExpandAll()
		{
			Expand();
			foreach (TreeListViewItem i in items)
				i.ExpandAll();
		}

		public void CollapseAll()
		{
			expanded = false;
			foreach (TreeListViewItem i in items)
			{
				i.CollapseAll();
				if (ListView != null)
					ListView.Wegnehmen(i);
			}
		}

		public new void Remove()
		{
			if (parent != null)
				parent.Items.Remove(this);
			else if (listView != null)
				listView.Items.Remove(this);
		}

		internal void Sammeln(List<TreeListViewItem> r, bool sichtbar)
		{
			r.Add(this);
			if (sichtbar && !expanded)
				return;
			foreach (TreeListViewItem i in items)
				i.Sammeln(r, sichtbar);
		}
	}
}
