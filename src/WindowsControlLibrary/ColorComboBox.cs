/*
 * Lists every known colour that is not a system colour as a Color item, and draws each item as a
 * swatch beside its name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A list of the known colours, each drawn with its swatch.</summary>
	public class ColorComboBox : FenvitoComboBox
	{
		public ColorComboBox()
		{
			foreach (KnownColor kc in Enum.GetValues(typeof(KnownColor)))
			{
				Color c = Color.FromKnownColor(kc);
				if (!c.IsSystemColor)
					Items.Add(c);
			}
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0)
			{
				Color c = (Color)Items[e.Index];
				using (SolidBrush b = new SolidBrush(c))
					e.Graphics.FillRectangle(b, e.Bounds.Left + 2, e.Bounds.Top + 2, 20, e.Bounds.Height - 4);
				using (SolidBrush t = new SolidBrush(e.ForeColor))
					e.Graphics.DrawString(c.Name, e.Font, t, e.Bounds.Left + 26, e.Bounds.Top);
			}
			base.OnDrawItem(e);
		}
	}
}
