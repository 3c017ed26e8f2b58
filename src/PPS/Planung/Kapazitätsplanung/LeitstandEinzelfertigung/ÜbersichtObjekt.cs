using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// A row's label in the overview column left of the drawing panel (machine, area, heading,
	/// workers): two lines of text over the row's height; a machine's or area's label can be
	/// dragged onto another row to swap their order.
	/// </summary>
	public class ÜbersichtObjekt
	{
		/// <summary>Width of the overview column (all labels).</summary>
		public static int Width = 150;

		private static readonly Pen penDrag = new Pen(Color.Blue, 2);
		private readonly Font font1;
		private readonly Font font2;
		private readonly Brush brush;
		private readonly ZeichenObjekt zeichenObjekt;
		private bool dragging;
		private Point dragStart;
		private Point dragAktuell;

		public ÜbersichtObjekt(string bezeichnung, string bezeichnung2, Font font1, Font font2, Brush brush, ZeichenObjekt zeichenObjekt)
		{
			Bezeichnung = bezeichnung;
			Bezeichnung2 = bezeichnung2;
			this.font1 = font1;
			this.font2 = font2;
			this.brush = brush;
			this.zeichenObjekt = zeichenObjekt;
		}

		public string Bezeichnung { get; set; }
		public string Bezeichnung2 { get; set; }

		/// <summary>The row the label belongs to.</summary>
		public ZeichenObjekt ZeichenObjekt { get { return zeichenObjekt; } }

		/// <summary>Draws the label at the row's place (scrolled by offsetY), with the row's background.</summary>
		public void Draw(Graphics g, int offsetY, int heightPane)
		{
			int y = zeichenObjekt.LocationY - offsetY;
			int höhe = zeichenObjekt.GetCurrentHeight();
			if (höhe <= 0 || y > heightPane || y + höhe < 0)
				return;
			if (zeichenObjekt.BGBrush != null)
				g.FillRectangle(zeichenObjekt.BGBrush, 0, y, Width, höhe);
			g.DrawString(Bezeichnung ?? "", font1, brush, new RectangleF(2, y + 1, Width - 4, höhe / 2f + 4));
			if (!string.IsNullOrEmpty(Bezeichnung2))
				g.DrawString(Bezeichnung2, font2, brush, new RectangleF(2, y + höhe / 2f, Width - 4, höhe / 2f));
			g.DrawLine(ZeichenObjekt.penBlack, 0, y + höhe - 1, Width, y + höhe - 1);
		}

		public void BeginDrag(Point p)
		{
			dragging = true;
			dragStart = p;
			dragAktuell = p;
		}

		public void Drag(Point p)
		{
			if (dragging)
				dragAktuell = p;
		}

		public void EndDrag()
		{
			dragging = false;
		}

		/// <summary>While dragged, a frame of the label's size follows the mouse.</summary>
		public void DrawDragDrop(Graphics g, int heightPane)
		{
			if (!dragging)
				return;
			int höhe = zeichenObjekt.GetCurrentHeight();
			int y = dragAktuell.Y - (dragStart.Y - zeichenObjekt.LocationY);
			if (y > heightPane || y + höhe < 0)
				return;
			g.DrawRectangle(penDrag, 1, y, Width - 2, höhe);
		}
	}
}
