using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A list whose rows the user adds (Insert key) and edits (Enter or double click); the window
	/// does the work in the ItemHinzufügen and ItemBearbeiten handlers. Rows carry their record's
	/// key in Tag.
	/// </summary>
	public class EditableListView : FenvitoListView
	{
		public event ListViewEditEventHandler ItemHinzufügen;
		public event ListViewEditEventHandler ItemBearbeiten;

		/// <summary>Removes all rows.</summary>
		public void Empty()
		{
			Items.Clear();
		}

		/// <summary>Adds an empty row for the new record with this key and selects it.</summary>
		public void InsertNewItem(int id)
		{
			ListViewItem item = new ListViewItem(new string[Columns.Count]);
			item.Tag = id;
			Items.Add(item);
			SelectedItems.Clear();
			item.Selected = true;
		}

		/// <summary>Removes the row of the record with this key.</summary>
		public void DeleteItem(int id)
		{
			foreach (ListViewItem item in Items)
				if (item.Tag is int && (int)item.Tag == id)
				{
					Items.Remove(item);
					return;
				}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (Protected)
				return;
			if (e.KeyCode == Keys.Insert && ItemHinzufügen != null)
				ItemHinzufügen(this, new ListViewEditEventArgs());
			else if (e.KeyCode == Keys.Enter && SelectedItems.Count > 0 && ItemBearbeiten != null)
				ItemBearbeiten(this, new ListViewEditEventArgs(SelectedItems[0]));
		}

		protected override void OnDoubleClick(System.EventArgs e)
		{
			base.OnDoubleClick(e);
			if (!Protected && SelectedItems.Count > 0 && ItemBearbeiten != null)
				ItemBearbeiten(this, new ListViewEditEventArgs(SelectedItems[0]));
		}
	}
}
