using System;
using System.Collections.Generic;
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// One cell of the time bar above the drawing panel (a week, a day or an hour): its place and
	/// width in pixels on the whole time line, its caption and the time it starts; its left edge
	/// is a guide line in the drawing panel.
	/// </summary>
	public class ZeitleistenObjekt : IDisposable
	{
		private static readonly Pen penRahmen = new Pen(Color.Gray, 1);
		private readonly int x, y, width, height;
		private readonly string text;
		private readonly Font font;
		private readonly SolidBrush brush;
		private readonly StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap };

		public ZeitleistenObjekt(int x, int y, int width, int height, string text, DateTime zeit, int fontSize, Color farbe, Anzeigemodus.Art anzeigeModus)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
			this.text = text;
			Zeit = zeit;
			AnzeigeModus = anzeigeModus;
			font = new Font("Arial", fontSize);
			brush = new SolidBrush(farbe);
		}

		public DateTime Zeit { get; private set; }
		public Anzeigemodus.Art AnzeigeModus { get; private set; }
		public int X { get { return x; } }
		public int Width { get { return width; } }

		/// <summary>The guide lines (x on the whole time line) the cell adds to the drawing panel: its left edge.</summary>
		public List<int> Hilfslinien
		{
			get { return new List<int> { x }; }
		}

		/// <summary>Draws the cell, scrolled by offsetX, if it lies in the visible width.</summary>
		public void Draw(Graphics g, int offsetX, int widthPane)
		{
			int links = x - offsetX;
			if (links > widthPane || links + width < 0)
				return;
			Rectangle r = new Rectangle(links, y, width, height - 1);
			g.DrawRectangle(penRahmen, r);
			g.DrawString(text, font, brush, r, format);
		}

		public void Dispose()
		{
			font.Dispose();
			brush.Dispose();
			format.Dispose();
		}
	}
}
