using System;
using System.Collections;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A detail list whose columns sort by their type (SetColumnTypes) when AllowSorting is set.
	/// </summary>
	public class FenvitoListView : ListView, IProtectableControl
	{
		/// <summary>Shows the tooltip of the cell at the point (lists with cell tooltips override it).</summary>
		protected virtual void SetTooltips(System.Drawing.Point p)
		{
		}

		/// <summary>While set, filling the list does not move the focus to it.</summary>
		public bool NoAutoFocus { get; set; }
		/// <summary>Typing in the list jumps to the matching row.</summary>
		public bool SucheErmöglichen { get; set; } = true;

		/// <summary>Height in pixels of the rows' font, as the designer sets it.</summary>
		public int FenvitoFontHeight { get; set; }

		/// <summary>Every list has a context menu the masks add their entries to.</summary>
		public FenvitoListView()
		{
			ContextMenu = new ContextMenu();
		}

		private FenvitoColumnTypes[] spaltenTypen = new FenvitoColumnTypes[0];
		private int sortSpalte = -1;

		/// <summary>Shows the selected row; without one, selects the first.</summary>
		public void EnsureSelected()
		{
			if (Items.Count == 0)
				return;
			// Mono's list reports no selection before its handle exists, so the item is kept here.
			ListViewItem item = SelectedItems.Count == 0 ? Items[0] : SelectedItems[0];
			item.Selected = true;
			item.Focused = true;
			item.EnsureVisible();
		}
		private bool sortAufsteigend = true;
		private bool absteigend;

		public bool Protected { get; set; }

		/// <summary>Loads the user's column order and sort column of the list; the layout is not stored, so false.</summary>
		public bool Load_CustomSortColumn(DB_Connection dbConn, bool sortieren = true)
		{
			return false;
		}

		/// <summary>Stores the user's column order and sort column of the list (the layout is not stored).</summary>
		public void SaveListViewColumns()
		{
		}

		/// <summary>Whether the user's column layout is stored by itself (it is not stored, as above).</summary>
		public bool AutoSaveUserSettings { get; set; }

		/// <summary>Applies the user's stored column layout (none is stored, so the designer's stays).</summary>
		public void SetListViewColumns()
		{
		}

		/// <summary>Asks for the tooltip of the item the mouse rests on.</summary>
		public event RequestToolTipEventHandler RequestToolTip;

		private ToolTip itemToolTip;

		protected override void OnItemMouseHover(ListViewItemMouseHoverEventArgs e)
		{
			base.OnItemMouseHover(e);
			if (RequestToolTip == null || e.Item == null)
				return;
			RequestToolTipEventArgs args = new RequestToolTipEventArgs(e.Item);
			RequestToolTip(this, args);
			if (itemToolTip == null)
				itemToolTip = new ToolTip();
			itemToolTip.SetToolTip(this, args.Text);
		}

		public bool Scrolled { get; set; }

		/// <summary>Data of the IsScrolled event.</summary>
		public class ScrollEventArgs : EventArgs
		{
		}

		public delegate void ScrollEventHandler(object sender, ScrollEventArgs e);

		/// <summary>Raised after the user scrolled the list vertically (not by Scroll).</summary>
		public event ScrollEventHandler IsScrolled;

		protected virtual void OnIsScrolled()
		{
			if (IsScrolled != null)
				IsScrolled(this, new ScrollEventArgs());
		}

		/// <summary>The vertical scroll position: the number of rows above the top row shown.</summary>
		public int ScrollBarOffsetY()
		{
			return TopItem == null ? 0 : TopItem.Index;
		}

		/// <summary>Scrolls the list by dy pixels (rows of the top row's height) downwards.</summary>
		public void Scroll(int dx, int dy)
		{
			if (Items.Count == 0 || dy == 0)
				return;
			int höhe = Math.Max(1, Items[0].Bounds.Height);
			int ziel = Math.Max(0, Math.Min(Items.Count - 1, ScrollBarOffsetY() + dy / höhe));
			Items[ziel].EnsureVisible();
		}

		/// <summary>Whether the list offers to print itself (ListenDruck).</summary>
		public bool DruckenErmöglichen { get; set; } = true;

		/// <summary>The heading ListenDruck prints above the list.</summary>
		public string ListenDruckTitel { get; set; }

		/// <summary>Prints the list as shown (heading, column titles, rows) on the printer the user picks.</summary>
		public void ListenDruck()
		{
			using (System.Drawing.Printing.PrintDocument doc = new System.Drawing.Printing.PrintDocument())
			using (PrintDialog dlg = new PrintDialog())
			{
				int zeile = -1;
				doc.PrintPage += delegate(object sender, System.Drawing.Printing.PrintPageEventArgs e)
				{
					float y = e.MarginBounds.Top;
					float höhe = Font.GetHeight(e.Graphics) + 2;
					if (zeile < 0)
					{
						e.Graphics.DrawString(ListenDruckTitel ?? "", new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold), System.Drawing.Brushes.Black, e.MarginBounds.Left, y);
						y += 2 * höhe;
					}
					for (; y + höhe <= e.MarginBounds.Bottom && zeile < Items.Count; zeile++, y += höhe)
					{
						float x = e.MarginBounds.Left;
						for (int i = 0; i < Columns.Count; i++)
						{
							string text = zeile < 0 ? Columns[i].Text : (i < Items[zeile].SubItems.Count ? Items[zeile].SubItems[i].Text : "");
							e.Graphics.DrawString(text, Font, System.Drawing.Brushes.Black, new System.Drawing.RectangleF(x, y, Columns[i].Width, höhe));
							x += Columns[i].Width;
						}
					}
					e.HasMorePages = zeile < Items.Count;
				};
				dlg.Document = doc;
				if (dlg.ShowDialog() == DialogResult.OK)
					doc.Print();
			}
		}

		public bool AllowSorting { get; set; }

		public void SetColumnTypes(params FenvitoColumnTypes[] typen)
		{
			spaltenTypen = typen;
		}

		/// <summary>The sort order is taken from the user's stored settings (off: as filled).</summary>
		public bool SortierreihenfolgeAusDB { get; set; } = true;

		/// <summary>A click on a column header sorts the list itself (off: only HeaderClicked is raised, the owner sorts).</summary>
		public bool SortOnHeaderClick { get; set; } = true;

		/// <summary>Raised after a click on a column header, AusgewählteSpalte and SortierungAufsteigend set.</summary>
		public event EventHandler HeaderClicked;

		/// <summary>The column last clicked (-1: none yet).</summary>
		public int AusgewählteSpalte { get; private set; } = -1;

		/// <summary>Ascending, unless the same column was clicked again (each click turns it).</summary>
		public bool SortierungAufsteigend { get; private set; } = true;

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			base.OnColumnClick(e);
			SortierungAufsteigend = e.Column != AusgewählteSpalte || !SortierungAufsteigend;
			AusgewählteSpalte = e.Column;
			if (HeaderClicked != null)
				HeaderClicked(this, EventArgs.Empty);
			if (!AllowSorting || !SortOnHeaderClick)
				return;
			absteigend = e.Column == sortSpalte && !absteigend;
			sortSpalte = e.Column;
			FenvitoColumnTypes typ = e.Column < spaltenTypen.Length ? spaltenTypen[e.Column] : FenvitoColumnTypes.String;
			ListViewItemSorter = new Vergleicher(e.Column, typ, absteigend);
		}

		/// <summary>Compares two rows by the column as its type sorts (SetColumnTypes).</summary>
		protected IComparer SpaltenVergleicher(int spalte, bool absteigend)
		{
			return new Vergleicher(spalte, spalte < spaltenTypen.Length ? spaltenTypen[spalte] : FenvitoColumnTypes.String, absteigend);
		}

		private class Vergleicher : IComparer
		{
			private readonly int spalte;
			private readonly FenvitoColumnTypes typ;
			private readonly bool absteigend;

			public Vergleicher(int spalte, FenvitoColumnTypes typ, bool absteigend)
			{
				this.spalte = spalte;
				this.typ = typ;
				this.absteigend = absteigend;
			}

			public int Compare(object x, object y)
			{
				string a = ((ListViewItem)x).SubItems[spalte].Text, b = ((ListViewItem)y).SubItems[spalte].Text;
				int r;
				decimal da, db;
				DateTime ta, tb;
				if ((typ == FenvitoColumnTypes.Decimal || typ == FenvitoColumnTypes.Integer) && decimal.TryParse(a, out da) && decimal.TryParse(b, out db))
					r = da.CompareTo(db);
				else if (typ == FenvitoColumnTypes.Date && DateTime.TryParse(a, out ta) && DateTime.TryParse(b, out tb))
					r = ta.CompareTo(tb);
				else
					r = string.Compare(a, b, StringComparison.CurrentCulture);
				return absteigend ? -r : r;
			}
		}

		private readonly System.Collections.Generic.Dictionary<ColumnHeader, int> verborgeneBreiten = new System.Collections.Generic.Dictionary<ColumnHeader, int>();

		/// <summary>Hides the column (width 0), keeping its width for ShowColumn.</summary>
		public void HideColumn(ColumnHeader column)
		{
			if (column.Width == 0)
				return;
			verborgeneBreiten[column] = column.Width;
			column.Width = 0;
		}

		/// <summary>Shows a column hidden by HideColumn again at its former width.</summary>
		public void ShowColumn(ColumnHeader column)
		{
			int breite;
			if (verborgeneBreiten.TryGetValue(column, out breite))
			{
				column.Width = breite;
				verborgeneBreiten.Remove(column);
			}
		}

		/// <summary>
		/// Removes all rows; a list whose selected row goes reports it (SelectedIndexChanged), as Windows
		/// does as it clears a list, and Mono does not.
		/// </summary>
		public void Empty()
		{
			bool gewählt = SelectedIndices.Count > 0;
			Items.Clear();
			if (gewählt)
				OnSelectedIndexChanged(EventArgs.Empty);
		}

		/// <summary>Adds a row for the object, with an empty cell per column.</summary>
		public ListViewItem CreateNewItem(object tag)
		{
			ListViewItem item = new ListViewItem("");
			for (int i = 1; i < Columns.Count; i++)
				item.SubItems.Add("");
			item.Tag = tag;
			Items.Add(item);
			return item;
		}

		/// <summary>The row that shows the object, or null.</summary>
		public ListViewItem FindByTag(object tag)
		{
			foreach (ListViewItem item in Items)
				if (object.Equals(item.Tag, tag))
					return item;
			return null;
		}

		/// <summary>Removes the row whose Tag equals the value.</summary>
		public void DeleteItem(object tag)
		{
			ListViewItem item = FindByTag(tag);
			if (item != null)
				Items.Remove(item);
		}

		/// <summary>The key of the row InsertNewItem added last, which SelectNextItem selects next.</summary>
		private object neuerEintrag;

		/// <summary>
		/// Adds an empty row for a new record with this key and selects it; it is the row SelectNextItem
		/// selects next, also once the list is filled anew (the costing window's Neu).
		/// </summary>
		public ListViewItem InsertNewItem(object tag)
		{
			ListViewItem item = new ListViewItem(new string[Math.Max(1, Columns.Count)]);
			item.Tag = tag;
			Items.Add(item);
			SelectedItems.Clear();
			item.Selected = true;
			neuerEintrag = tag;
			return item;
		}

		public void SortBy(ColumnHeader column, bool ascending)
		{
			SortBy(column.Index, ascending);
		}


		/// <summary>Sorts again by the column last sorted by (after new rows came in).</summary>
		public void SortBy()
		{
			if (sortSpalte >= 0)
				SortBy(sortSpalte, sortAufsteigend);
		}

		/// <summary>Sorts the rows by a column's text.</summary>
		public void SortBy(int column, bool ascending)
		{
			sortSpalte = column;
			sortAufsteigend = ascending;
			Sorting = ascending ? SortOrder.Ascending : SortOrder.Descending;
			ListViewItemSorter = new ColumnSorter(column, ascending);
		}

		private class ColumnSorter : IComparer
		{
			private readonly int column;
			private readonly bool ascending;

			public ColumnSorter(int column, bool ascending)
			{
				this.column = column;
				this.ascending = ascending;
			}

			public int Compare(object x, object y)
			{
				ListViewItem a = (ListViewItem)x, b = (ListViewItem)y;
				string ta = column < a.SubItems.Count ? a.SubItems[column].Text : "";
				string tb = column < b.SubItems.Count ? b.SubItems[column].Text : "";
				int c = String.Compare(ta, tb, StringComparison.CurrentCultureIgnoreCase);
				return ascending ? c : -c;
			}
		}

		/// <summary>
		/// Selects the row of the new record InsertNewItem added, where the list holds it; otherwise the
		/// row after the selected one (the first when none is selected).
		/// </summary>
		public virtual bool SelectNextItem()
		{
			ListViewItem neu = neuerEintrag == null ? null : FindByTag(neuerEintrag);
			neuerEintrag = null;
			if (neu != null)
			{
				SelectOnly(neu);
				return true;
			}
			int index = SelectedIndices.Count == 0 ? 0 : SelectedIndices[0] + 1;
			if (index >= Items.Count)
				return false;
			SelectOnly(Items[index]);
			return true;
		}

		/// <summary>Selects the row before the selected one.</summary>
		public virtual bool SelectPrevItem()
		{
			int index = SelectedIndices.Count == 0 ? Items.Count - 1 : SelectedIndices[0] - 1;
			if (index < 0 || index >= Items.Count)
				return false;
			SelectOnly(Items[index]);
			return true;
		}

		/// <summary>Moves the row at index von to index nach (nothing when either is out of range); the row stays selected.</summary>
		public void MoveFromTo(int von, int nach)
		{
			if (von < 0 || nach < 0 || von >= Items.Count || nach >= Items.Count || von == nach)
				return;
			ListViewItem item = Items[von];
			bool selected = item.Selected;
			BeginUpdate();
			Items.RemoveAt(von);
			Items.Insert(nach, item);
			item.Selected = selected;
			EndUpdate();
		}

		/// <summary>Selects the row (alone when single), focused first so the selection's handlers find it as the focused row, and shows it.</summary>
		public void SetSelection(ListViewItem item, bool single)
		{
			if (single)
				SelectedItems.Clear();
			item.Focused = true;
			item.Selected = true;
			item.EnsureVisible();
		}

		private void SelectOnly(ListViewItem item)
		{
			SetSelection(item, true);
		}
			/// <summary>The index of the column whose header lies at the x of the point (in the list's
		/// coordinates), in display order; Columns.Count when no column lies there.</summary>
		public int GetColumnHeaderIndexAt(System.Drawing.Point p)
		{
			ColumnHeader[] geordnet = new ColumnHeader[Columns.Count];
			foreach (ColumnHeader ch in Columns)
				geordnet[ch.DisplayIndex] = ch;
			int links = 0;
			foreach (ColumnHeader ch in geordnet)
			{
				if (p.X >= links && p.X < links + ch.Width)
					return ch.Index;
				links += ch.Width;
			}
			return Columns.Count;
		}
	}
}
