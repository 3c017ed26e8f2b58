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

		public bool IsExpanded
		{
			get { return expanded; }
		}

		public int Level
		{
			get { return parent == null ? 0 : parent.Level + 1; }
		}

		public string FullPath
		{
			get { return parent == null ? Text : parent.FullPath + "\\" + Text; }
		}

		public void Expand()
		{
			expanded = true;
		}

		public void Collapse()
		{
			expanded = false;
		}

		public void ExpandAll()
		{
			expanded = true;
			foreach (TreeListViewItem i in items)
				i.ExpandAll();
		}

		public new void Remove()
		{
			if (parent != null)
				parent.Items.Remove(this);
			else if (listView != null)
				listView.Items.Remove(this);
		}

		internal void Sammeln(List<TreeListViewItem> r)
		{
			r.Add(this);
			foreach (TreeListViewItem i in items)
				i.Sammeln(r);
		}
	}
}
