using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A list whose rows the user adds (Insert key) and edits (Enter or double click); the window
	/// does the work in the ItemHinzufügen, ItemBearbeiten and ItemLöschen (Delete key) handlers. Rows carry their record's
	/// key in Tag.
	/// </summary>
	public class EditableListView : FenvitoListView
	{
		public event ListViewEditEventHandler ItemHinzufügen;
		public event ListViewEditEventHandler ItemBearbeiten;
		public event ListViewEditEventHandler ItemLöschen;

		/// <summary>What activating a row does.</summary>
		public ItemActivateAktion ItemActivateAktion { get; set; }

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (Protected)
				return;
			if (e.KeyCode == Keys.Insert && ItemHinzufügen != null)
				ItemHinzufügen(this, new ListViewEditEventArgs());
			else if (e.KeyCode == Keys.Enter && SelectedItems.Count > 0 && ItemBearbeiten != null)
				ItemBearbeiten(this, new ListViewEditEventArgs(SelectedItems[0]));
			else if (e.KeyCode == Keys.Delete && SelectedItems.Count > 0 && ItemLöschen != null)
				ItemLöschen(this, new ListViewEditEventArgs(SelectedItems[0]));
		}

		protected override void OnDoubleClick(System.EventArgs e)
		{
			base.OnDoubleClick(e);
			if (!Protected && SelectedItems.Count > 0 && ItemBearbeiten != null)
				ItemBearbeiten(this, new ListViewEditEventArgs(SelectedItems[0]));
		}
	}
}
