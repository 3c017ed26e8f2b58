/*
 * Paints a three-pixel-high light-gray bar for an interruption at a chart position and width,
 * shifted by the scroll offset.
 */
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte
{
	public class UnterbrechungObjekt : IZeichenobjekt
	{
		static private SolidBrush grayBrush = new SolidBrush(Color.LightGray);
		static private int zähler = 0;
		private Rectangle rect;
		
		public UnterbrechungObjekt(int x, int y, int width)
		{
			if(zähler >0)zähler++;
			rect = new Rectangle(x, y, width, 3);
		}
		public Rectangle BoundingRectangle
		{
			get{return rect;}
		}

		public void Draw(Graphics g, int offsetX, int offsetY)
		{
			if(rect.Width < 1) return;
			// The fill is one pixel wider than the stored rectangle, while BoundingRectangle still
			// reports the unwidened width.
			Rectangle rect1 = new Rectangle(rect.X-offsetX, rect.Y-offsetY, rect.Width+1, rect.Height);
			g.FillRectangle(grayBrush, rect1);
		}
	}
}
