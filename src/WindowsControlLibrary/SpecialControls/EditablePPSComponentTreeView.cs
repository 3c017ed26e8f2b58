using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Component tree list whose rows the user adds (Insert key or the "new" row), edits (Enter or
	/// double click) and deletes (Delete key); the window does the work in the ItemHinzufügen,
	/// ItemBearbeiten and ItemLöschen handlers. Remembers whether the user changed the list.
	/// </summary>
	public class EditablePPSComponentTreeView : PPSComponentTreeView
	{
		public event ListViewEditEventHandler ItemHinzufügen;
		public event ListViewEditEventHandler ItemBearbeiten;
		public event ListViewEditEventHandler ItemLöschen;

		private bool changedByUser;
		private TreeListViewItem neuItem;

		/// <summary>The Tag of the row that stands for "add a new entry".</summary>
		protected static readonly object NeuItemTag = new object();

		/// <summary>Whether the row is one the user may not edit; the list itself marks none.</summary>
		protected virtual bool IsInNotEditableNodes(TreeListViewItem item)
		{
			return false;
		}

		/// <summary>Whether Empty puts the "new" row at the top of the emptied list.</summary>
		public bool NeuItemActivated { get; set; }

		/// <summary>The row that stands for "add a new entry" (its Tag is NeuItemTag).</summary>
		protected TreeListViewItem NeuZeile
		{
			get
			{
				if (neuItem == null)
				{
					neuItem = new TreeListViewItem(Fenvito.Globalization.Sprachtools.Translate("<Neu>"));
					neuItem.Tag = NeuItemTag;
				}
				return neuItem;
			}
		}

		/// <summary>Whether a row was added, edited or deleted by the user since the list was filled.</summary>
		public bool IsChangedByUser()
		{
			return changedByUser;
		}

		/// <summary>Removes every row (and shows the "new" row if NeuItemActivated); the list counts as unchanged.</summary>
		public new virtual void Empty()
		{
			base.Empty();
			changedByUser = false;
			if (NeuItemActivated)
				Items.Add(NeuZeile);
		}

		public new virtual void SortBy(int column, bool ascending)
		{
			base.SortBy(column, ascending);
		}

		/// <summary>Reads the user's column order of the list; there is none stored, so false.</summary>
		public bool Load_CustomSortColumn(DB_Connection dbConn)
		{
			return false;
		}

		/// <summary>Stores the user's column order of the list (none is kept).</summary>
		public void SaveListViewColumns()
		{
		}

		private void Melden(ListViewEditEventHandler handler, TreeListViewItem item)
		{
			if (handler == null)
				return;
			changedByUser = true;
			handler(this, item == null ? new ListViewEditEventArgs() : new ListViewEditEventArgs(item));
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (Protected)
				return;
			TreeListViewItem item = FocusedItem;
			if (e.KeyCode == Keys.Insert || (e.KeyCode == Keys.Enter && item != null && item == neuItem))
				Melden(ItemHinzufügen, null);
			else if (e.KeyCode == Keys.Enter && item != null)
				Melden(ItemBearbeiten, item);
			else if (e.KeyCode == Keys.Delete && item != null && item != neuItem)
				Melden(ItemLöschen, item);
		}

		protected override void OnDoubleClick(System.EventArgs e)
		{
			base.OnDoubleClick(e);
			TreeListViewItem item = FocusedItem;
			if (Protected || item == null)
				return;
			if (item == neuItem)
				Melden(ItemHinzufügen, null);
			else
				Melden(ItemBearbeiten, item);
		}
	}
}
