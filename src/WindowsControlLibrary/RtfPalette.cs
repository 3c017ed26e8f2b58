/*
 * Formats the selection of the given RichTextBox with four buttons in a row. Three of them toggle
 * bold, italic or underline, and the fourth sets the text colour chosen in a colour dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A small tool window that formats the selected text of a rich-text field.</summary>
	public class RtfPalette : Form
	{
		private readonly RichTextBox rtb;

		public RtfPalette(RichTextBox rtb)
		{
			this.rtb = rtb;
			Text = Fenvito.Globalization.Sprachtools.Translate("Palette");
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			// Four 36-pixel slots plus 4 pixels of margin make the window 148 pixels wide.
			ClientSize = new Size(4 * 36 + 4, 36);
			AddButton(0, "F", delegate { Toggle(FontStyle.Bold); });
			AddButton(1, "K", delegate { Toggle(FontStyle.Italic); });
			AddButton(2, "U", delegate { Toggle(FontStyle.Underline); });
			AddButton(3, "A", delegate
			{
				using (ColorDialog cd = new ColorDialog())
					if (cd.ShowDialog(this) == DialogResult.OK)
						rtb.SelectionColor = cd.Color;
			});
		}

		private void AddButton(int i, string text, EventHandler click)
		{
			Button b = new Button();
			b.Text = text;
			// Button i starts at x = 2 + 36·i, so button 3 spans 110 to 144.
			b.Bounds = new Rectangle(2 + i * 36, 2, 34, 32);
			b.Click += click;
			Controls.Add(b);
		}

		private void Toggle(FontStyle style)
		{
			// SelectionFont is null when the selection mixes fonts, so the box's own Font is used
			// instead.
			Font f = rtb.SelectionFont ?? rtb.Font;
			// XOR flips only the given style, so Bold|Italic ^ Bold leaves Italic.
			rtb.SelectionFont = new Font(f, f.Style ^ style);
		}
	}
}
