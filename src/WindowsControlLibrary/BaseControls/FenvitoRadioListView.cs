using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// A detail list in which one row at a time is marked like a radio button: the marked row shows
	/// image 1, the others image 0. A click (or Space) marks the clicked row unless the list is Protected.
	/// </summary>
	public class FenvitoRadioListView : FenvitoListView
	{
		public FenvitoRadioListView()
		{
			ImageList bilder = new ImageList();
			bilder.ImageSize = new Size(16, 16);
			bilder.Images.Add(RadioBild(false));
			bilder.Images.Add(RadioBild(true));
			SmallImageList = bilder;
		}

		private static Bitmap RadioBild(bool markiert)
		{
			Bitmap bmp = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.Transparent);
				g.DrawEllipse(Pens.Black, 2, 2, 11, 11);
				if (markiert)
					g.FillEllipse(Brushes.Black, 5, 5, 6, 6);
			}
			return bmp;
		}

		/// <summary>The marked row (image 1), or null when none is marked.</summary>
		public ListViewItem GetMarkedItem()
		{
			foreach (ListViewItem lvi in Items)
				if (lvi.ImageIndex == 1)
					return lvi;
			return null;
		}

		/// <summary>Marks the row and unmarks all others.</summary>
		public void MarkItem(ListViewItem item)
		{
			foreach (ListViewItem lvi in Items)
				lvi.ImageIndex = lvi == item ? 1 : 0;
		}

		protected override void OnClick(EventArgs e)
		{
			if (!Protected && SelectedItems.Count > 0)
				MarkItem(SelectedItems[0]);
			base.OnClick(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space && !Protected && SelectedItems.Count > 0)
				MarkItem(SelectedItems[0]);
			base.OnKeyDown(e);
		}
	}
}
