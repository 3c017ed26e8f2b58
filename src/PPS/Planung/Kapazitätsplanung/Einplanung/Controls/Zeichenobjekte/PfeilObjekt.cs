/*
 * Draws a red arrowhead whose tip is at the stored point, pointing up and to the right. A dark red
 * copy is drawn first, one pixel down and to the right, as a shadow under the red lines.
 */
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte {
	public class PfeilObjekt : IZeichenobjekt {
		private static Pen redPen = new Pen(System.Drawing.Color.Red, 3);
		private static Pen shadowPen = new Pen(System.Drawing.Color.DarkRed, 3);

		private Point point;

		public PfeilObjekt(Point point) {
			this.point = point;
		}

		#region ICanvasObjekt Member

		public void Draw(Graphics g, int x, int y) {
			// Subtracts the scroll offsets and moves 18 pixels down; for example, point (100,50)
			// with x=20, y=10 gives the tip (80,58).
			Point p = new Point(point.X - x, point.Y - y + 18);
			Point shadow = new Point(p.X + 1, p.Y + 1);

			g.DrawLine(shadowPen, shadow, new Point(shadow.X - 25, shadow.Y + 25));
			g.DrawLine(shadowPen, shadow, new Point(shadow.X - 20, shadow.Y));
			g.DrawLine(shadowPen, new Point(shadow.X + 0, shadow.Y - 1), new Point(shadow.X + 0, shadow.Y + 20));
			g.DrawLine(redPen, p, new Point(p.X -25, p.Y + 25));
			g.DrawLine(redPen, p, new Point(p.X -20, p.Y));
			g.DrawLine(redPen, new Point(p.X + 0, p.Y - 1), new Point(p.X + 0, p.Y + 20));
		}

		#endregion
	}
}
