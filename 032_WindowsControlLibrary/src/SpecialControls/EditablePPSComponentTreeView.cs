using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// A component tree list the user adds rows to, edits and deletes rows of (an editable list's events).
	/// </summary>
	public class EditablePPSComponentTreeView : PPSComponentTreeView
	{
		public event ListViewEditEventHandler ItemHinzufügen;
		public event ListViewEditEventHandler ItemBearbeiten;
		public event ListViewEditEventHandler ItemLöschen;

		/// <summary>Activating the list with no row offers a new one.</summary>
		public bool NeuItemActivated { get; set; }

		private bool geändert;

		/// <summary>Whether the user added, edited or deleted a row since the list was filled.</summary>
		public bool IsChangedByUser()
		{
			return geändert;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (Protected)
				return;
			if (e.KeyCode == Keys.Insert && ItemHinzufügen != null)
			{
				geändert = true;
				ItemHinzufügen(this, new ListViewEditEventArgs());
			}
			else if (e.KeyCode == Keys.Delete && ItemLöschen != null && FocusedItem != null)
			{
				geändert = true;
				ItemLöschen(this, new ListViewEditEventArgs(FocusedItem));
			}
		}

		protected override void OnDoubleClick(System.EventArgs e)
		{
			base.OnDoubleClick(e);
			if (Protected)
				return;
			if (FocusedItem == null && NeuItemActivated && ItemHinzufügen != null)
			{
				geändert = true;
				ItemHinzufügen(this, new ListViewEditEventArgs());
			}
			else if (FocusedItem != null && ItemBearbeiten != null)
			{
				geändert = true;
				ItemBearbeiten(this, new ListViewEditEventArgs(FocusedItem));
			}
		}
	}
}
