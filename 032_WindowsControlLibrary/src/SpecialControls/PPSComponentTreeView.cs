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

		/// <summary>A double click on a group folds it up again.</summary>
		public bool CollapseOnDblClick { get; set; }

		/// <summary>Whether a double click or Enter on a group opens or closes it.</summary>
		public bool ExpandAndCollapseOnDoubleClickAndEnter { get; set; } = true;

		/// <summary>A double click activates the row (ItemActivate) where it opens or closes none.</summary>
		protected override void OnDoubleClick(System.EventArgs e)
		{
			base.OnDoubleClick(e);
			if (!ExpandAndCollapseOnDoubleClickAndEnter && SelectedItems.Count > 0)
				OnItemActivate(e);
		}

		/// <summary>Clicking a column header sorts the list.</summary>
		public bool IsSortable { get; set; }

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
