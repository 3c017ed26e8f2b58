using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Tree list of the program's component lists: groups with their lines below them.
	/// </summary>
	public class PPSComponentTreeView : TreeListView
	{
		/// <summary>Moves the selection one page up.</summary>
		public virtual void PageUp()
		{
			for (int i = 0; i < Seite() && SelectPrevItem(); i++)
			{
			}
		}

		/// <summary>Moves the selection one page down.</summary>
		public virtual void PageDown()
		{
			for (int i = 0; i < Seite() && SelectNextItem(); i++)
			{
			}
		}

		private int Seite()
		{
			int h = Items.Count == 0 || Items[0].Bounds.Height == 0 ? 1 : Items[0].Bounds.Height;
			return System.Math.Max(1, ClientSize.Height / h - 1);
		}

		/// <summary>Sizes every column to its widest content or header.</summary>
		public void SetColumnAutoSize()
		{
			foreach (ColumnHeader c in Columns)
				c.Width = -2;
		}

		/// <summary>Whether a double click or Enter on a group opens or closes it (closes where CollapseOnDblClick is set).</summary>
		public bool ExpandAndCollapseOnDoubleClickAndEnter { get; set; } = true;

		/// <summary>A double click opens or closes the row (Umschalten), or activates it (ItemActivate) where it opens or closes none.</summary>
		protected override void OnDoubleClick(System.EventArgs e)
		{
			if (ExpandAndCollapseOnDoubleClickAndEnter)
				Umschalten();
			base.OnDoubleClick(e);
			if (!ExpandAndCollapseOnDoubleClickAndEnter && SelectedItems.Count > 0)
				OnItemActivate(e);
		}

		/// <summary>Enter opens or closes the row as a double click does; "+" opens it.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter && ExpandAndCollapseOnDoubleClickAndEnter)
				Umschalten();
			else if ((e.KeyCode == Keys.Add || e.KeyCode == Keys.Oemplus) && FocusedItem != null)
				FocusedItem.Expand();
			base.OnKeyDown(e);
		}

		/// <summary>Opens the focused row with rows beneath it (BeforeExpand first, which may fill it), or closes it if it is open and CollapseOnDblClick is set.</summary>
		private void Umschalten()
		{
			TreeListViewItem zeile = FocusedItem;
			if (zeile == null || zeile.Items.Count == 0)
				return;
			if (!zeile.IsExpanded)
				zeile.Expand();
			else if (CollapseOnDblClick)
				zeile.Collapse();
		}

		/// <summary>Clicking a column header sorts the list.</summary>
		public bool IsSortable { get; set; }

		private readonly Sortierung sortierung = new Sortierung();

		/// <summary>Where IsSortable, a header click sorts the rows by that column as its type sorts (the same column again: the other way
		/// round), each row's rows beneath it and sorted so too; the focused row keeps the focus.</summary>
		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			base.OnColumnClick(e);
			if (!IsSortable)
				return;
			ListViewItem fokus = FocusedItem;
			sortierung.Column = e.Column;
			sortierung.SortOrder = SortierungAufsteigend ? SortOrder.Ascending : SortOrder.Descending;
			sortierung.Vergleicher = SpaltenVergleicher(e.Column, !SortierungAufsteigend);
			Items.Comparer = sortierung;
			Items.Sort(true);
			if (fokus != null && fokus.ListView == this)
				fokus.Focused = true;
		}

		/// <summary>The rows' order by a column.</summary>
		private class Sortierung : ITreeListViewItemComparer
		{
			public System.Collections.IComparer Vergleicher;
			public int Column { get; set; }
			public SortOrder SortOrder { get; set; }

			public int Compare(object x, object y)
			{
				return Vergleicher.Compare(x, y);
			}
		}

		/// <summary>The user's column widths and order are kept between sessions (kept only).</summary>
		public bool AutoSaveUserSettings { get; set; }

		/// <summary>Rows with children show a plus/minus sign (kept only).</summary>
		public bool ShowPlusMinus { get; set; }

		/// <summary>Removes every row.</summary>
		public void Empty()
		{
			Items.Clear();
		}
	}
}
