// Stands in for the row collection of the TreeListView control (see TreeListView.cs): the child
// rows of a tree list or of a row.
using System.Collections;
using System.Collections.Generic;

namespace System.Windows.Forms
{
	public class TreeListViewItemCollection : IEnumerable
	{
		private readonly List<TreeListViewItem> list = new List<TreeListViewItem>();
		private readonly TreeListView owner;
		private readonly TreeListViewItem parent;

		/// <summary>Sort settings of a tree list (the column and its order); the stand-in sorts nothing.</summary>
		public class TreeListViewItemCollectionComparer : ITreeListViewItemComparer
		{
			public int Column { get; set; }
			public SortOrder SortOrder { get; set; }

			/// <summary>Compares the rows' texts in the column.</summary>
			public int Compare(object x, object y)
			{
				ListViewItem a = (ListViewItem)x, b = (ListViewItem)y;
				string ta = Column < a.SubItems.Count ? a.SubItems[Column].Text : "";
				string tb = Column < b.SubItems.Count ? b.SubItems[Column].Text : "";
				int r = string.Compare(ta, tb, StringComparison.CurrentCulture);
				return SortOrder == SortOrder.Descending ? -r : r;
			}
		}

		/// <summary>The order Sort puts the rows in.</summary>
		public ITreeListViewItemComparer Comparer { get; set; }

		/// <summary>Puts the rows in the Comparer's order (keeping equal ones in place); with recursively also the rows below them.</summary>
		public void Sort(bool recursively)
		{
			if (Comparer != null)
			{
				List<TreeListViewItem> sortiert = new List<TreeListViewItem>(list);
				IComparer c = Comparer;
				for (int i = 1; i < sortiert.Count; i++)
				{
					TreeListViewItem x = sortiert[i];
					int j = i - 1;
					while (j >= 0 && c.Compare(sortiert[j], x) > 0)
					{
						sortiert[j + 1] = sortiert[j];
						j--;
					}
					sortiert[j + 1] = x;
				}
				Clear();
				foreach (TreeListViewItem i in sortiert)
					Add(i);
			}
			if (recursively)
				foreach (TreeListViewItem i in list)
				{
					if (i.Items.Comparer == null)
						i.Items.Comparer = Comparer;
					i.Items.Sort(true);
				}
		}

		/// <summary>Inserts the row right before another row of the collection.</summary>
		public void InsertBefore(TreeListViewItem vor, TreeListViewItem item)
		{
			int i = list.IndexOf(vor);
			if (i < 0)
				throw new ArgumentException("the row is not in this collection");
			Insert(i, item);
		}

		public TreeListViewItemCollection(TreeListView owner, TreeListViewItem parent)
		{
			this.owner = owner;
			this.parent = parent;
		}

		/// <summary>A free collection of rows, belonging to no list or row (to be added to one with AddRange).</summary>
		public TreeListViewItemCollection()
		{
		}

		/// <summary>The row these rows are below (null: top level or free).</summary>
		public TreeListViewItem Parent
		{
			get { return parent; }
		}

		/// <summary>Whether the rows keep themselves sorted; the stand-in keeps their order.</summary>
		public bool Sortable { get; set; }

		public int Count
		{
			get { return list.Count; }
		}

		public TreeListViewItem this[int index]
		{
			get { return list[index]; }
		}

		public TreeListViewItem Add(TreeListViewItem item)
		{
			Anhängen(item);
			list.Add(item);
			if (item.ListView != null)
				item.ListView.Zeigen(item);
			return item;
		}

		public TreeListViewItem Add(string text)
		{
			return Add(new TreeListViewItem(text));
		}

		public void AddRange(TreeListViewItem[] items)
		{
			foreach (TreeListViewItem i in items)
				Add(i);
		}

		/// <summary>Adds the rows; a list's top rows added to a row in no list stay in the list too (the export window reads them there after gathering them: NachrichtErzeugen).</summary>
		public void AddRange(TreeListViewItemCollection items)
		{
			if (items.owner != null && owner == null && (parent == null || parent.ListView == null))
			{
				list.AddRange(items.list);
				return;
			}
			foreach (TreeListViewItem i in new List<TreeListViewItem>(items.list))
				Add(i);
		}

		/// <summary>Inserts the row right after another row of the collection (at the end if that is not in it).</summary>
		public void InsertBehind(TreeListViewItem nach, TreeListViewItem item)
		{
			int i = list.IndexOf(nach);
			if (i < 0)
				Add(item);
			else
				Insert(i + 1, item);
		}

		public void Insert(int index, TreeListViewItem item)
		{
			Anhängen(item);
			list.Insert(index, item);
			if (item.ListView != null)
				item.ListView.Zeigen(item);
		}

		public void Remove(TreeListViewItem item)
		{
			TreeListView lv = item.ListView;
			if (list.Remove(item))
			{
				item.parent = null;
				item.listView = null;
				if (lv != null)
					lv.Wegnehmen(item);
			}
		}

		public void RemoveAt(int index)
		{
			Remove(list[index]);
		}

		/// <summary>Removes the rows; emptying the list's top rows empties the list (a row added to it as a plain row too).</summary>
		public void Clear()
		{
			foreach (TreeListViewItem i in list.ToArray())
				Remove(i);
			if (owner != null)
				((ListView)owner).Items.Clear();
		}

		public bool Contains(TreeListViewItem item)
		{
			return list.Contains(item);
		}

		public int IndexOf(TreeListViewItem item)
		{
			return list.IndexOf(item);
		}

		/// <summary>The row's place among these rows (as IndexOf).</summary>
		public int GetIndexOf(TreeListViewItem item)
		{
			return IndexOf(item);
		}

		/// <summary>The rows as they stand when the walk begins: a row the walk adds to another list or row (the mapping editor's DatenstrukturEintragen) leaves these rows and the walk goes on.</summary>
		public IEnumerator GetEnumerator()
		{
			return list.ToArray().GetEnumerator();
		}

		private void Anhängen(TreeListViewItem item)
		{
			if (item.parent != null)
				item.parent.Items.Remove(item);
			else if (item.listView != null)
				item.listView.Items.Remove(item);
			item.parent = parent;
			item.listView = owner;
		}
	}
}
