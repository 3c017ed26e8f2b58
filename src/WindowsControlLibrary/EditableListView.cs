using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A list whose rows the user adds (Insert key), edits (Enter or double click) and deletes
	/// (Delete key); the window does the work in the ItemHinzufügen, ItemBearbeiten and ItemLöschen
	/// handlers. Rows carry their record or its key in Tag.
	/// </summary>
	public class EditableListView : FenvitoListView
	{
		public event ListViewEditEventHandler ItemHinzufügen;
		public event ListViewEditEventHandler ItemBearbeiten;
		public event ListViewEditEventHandler ItemLöschen;

		private readonly MenuItem miNeu;

		public EditableListView()
		{
			miNeu = new MenuItem(Fenvito.Globalization.Sprachtools.Translate("Neu"), delegate
			{
				if (!Protected && AllowNew && ItemHinzufügen != null)
					ItemHinzufügen(this, new ListViewEditEventArgs());
			});
			ContextMenu = new ContextMenu(new MenuItem[] { miNeu });
		}

		/// <summary>The "new" entry of the list's context menu (adds a row).</summary>
		public MenuItem MiNeu
		{
			get { return miNeu; }
		}

		private bool changedByUser;

		/// <summary>Whether the user added, edited or deleted a row (through the list's actions) since SetChangedByUser(false).</summary>
		public bool IsChangedByUser()
		{
			return changedByUser;
		}

		/// <summary>Sets or clears the mark that the user changed the list.</summary>
		public void SetChangedByUser(bool geändert)
		{
			changedByUser = geändert;
		}

		/// <summary>Whether new rows may be added (the add action is offered).</summary>
		public bool AllowNew { get; set; } = true;

		/// <summary>The rows scrolled past at the top (the index of the first visible row).</summary>
		public int ScrollBarOffsetY()
		{
			return TopItem == null ? 0 : TopItem.Index;
		}

		/// <summary>What a double click on a row does: the editing actions edit it, Neu adds a row.</summary>
		public ItemActivateAktion ItemActivateAktion { get; set; } = ItemActivateAktion.BearbeiteListViewItem;

		private ListViewItem neuItem;

		/// <summary>The row that stands for "add a new entry" (its Tag is null).</summary>
		public ListViewItem NeuItem
		{
			get
			{
				if (neuItem == null)
					neuItem = new ListViewItem(Fenvito.Globalization.Sprachtools.Translate("<Neu>"));
				return neuItem;
			}
		}

		/// <summary>Removes the row that carries this record.</summary>
		public void DeleteItem(object tag)
		{
			ListViewItem item = FindByTag(tag);
			if (item != null)
				Items.Remove(item);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (Protected)
				return;
			if (e.KeyCode == Keys.Insert && AllowNew && ItemHinzufügen != null)
				Melden(ItemHinzufügen, null);
			else if (e.KeyCode == Keys.Enter && SelectedItems.Count > 0 && ItemBearbeiten != null)
				Melden(ItemBearbeiten, SelectedItems[0]);
			else if (e.KeyCode == Keys.Delete && SelectedItems.Count > 0 && ItemLöschen != null)
				Melden(ItemLöschen, SelectedItems[0]);
		}

		protected override void OnDoubleClick(System.EventArgs e)
		{
			base.OnDoubleClick(e);
			if (Protected)
				return;
			switch (ItemActivateAktion)
			{
				case ItemActivateAktion.BearbeiteListViewItem:
				case ItemActivateAktion.Bearbeiten:
				case ItemActivateAktion.Bearbeitungsform:
				case ItemActivateAktion.BearbeitenWennNichtGesperrt:
					if (SelectedItems.Count > 0 && ItemBearbeiten != null)
						Melden(ItemBearbeiten, SelectedItems[0]);
					break;
				case ItemActivateAktion.Neu:
					if (AllowNew && ItemHinzufügen != null)
						Melden(ItemHinzufügen, null);
					break;
			}
		}

		/// <summary>Raises the list's action for the row (null: a new row) and marks the list as changed by the user.</summary>
		private void Melden(ListViewEditEventHandler handler, ListViewItem item)
		{
			changedByUser = true;
			handler(this, item == null ? new ListViewEditEventArgs() : new ListViewEditEventArgs(item));
		}
	}
}
