using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace DublettenModul.Base
{
	/// <summary>
	/// The list of the duplicate windows: a list view that shows controls (a check box, a coloured
	/// panel) in a cell, given by column and row.
	/// </summary>
	public class ListviewControl : FenvitoListView
	{
		private struct EmbeddedControl
		{
			public Control Control;
			public int Column;
			public int Row;
		}

		private readonly ArrayList embedded = new ArrayList();

		/// <summary>Places the control in the cell of the column and row.</summary>
		public void AddEmbeddedControl(Control c, int col, int row)
		{
			EmbeddedControl ec;
			ec.Control = c;
			ec.Column = col;
			ec.Row = row;
			embedded.Add(ec);
			Controls.Add(c);
			PlaceControl(ec);
		}

		/// <summary>The control in the cell of the column and row, or null.</summary>
		public Control GetEmbeddedControl(int col, int row)
		{
			foreach (EmbeddedControl ec in embedded)
				if (ec.Column == col && ec.Row == row)
					return ec.Control;
			return null;
		}

		/// <summary>Takes every control out of the list.</summary>
		public void RemoveAllControls()
		{
			foreach (EmbeddedControl ec in embedded)
			{
				Controls.Remove(ec.Control);
				ec.Control.Dispose();
			}
			embedded.Clear();
		}

		private void PlaceControl(EmbeddedControl ec)
		{
			if (ec.Row < 0 || ec.Row >= Items.Count || ec.Column < 0 || ec.Column >= Columns.Count || !IsHandleCreated)
				return;
			Rectangle r = Items[ec.Row].GetBounds(ItemBoundsPortion.Entire);
			int x = r.Left;
			for (int i = 0; i < ec.Column; i++)
				x += Columns[i].Width;
			ec.Control.Bounds = new Rectangle(x, r.Top, Columns[ec.Column].Width, r.Height);
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			foreach (EmbeddedControl ec in embedded)
				PlaceControl(ec);
		}
	}
}
