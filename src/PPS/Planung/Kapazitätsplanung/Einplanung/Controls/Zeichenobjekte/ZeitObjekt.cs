/*
 * Paints a 50-pixel-high box with a black one-pixel outline and centred text in a chosen colour,
 * black by default. When the tool tip is not empty, it appears as a second line under the label.
 * Coordinates are shifted by the scroll offset at paint time.
 */
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte
{
	public class ZeitObjekt : IZeichenobjekt
	{
		private Rectangle rect;
		private string bezeichnung;
		private Pen pen;
		private System.Drawing.Color color;
		public  string toolTip;
		
		/// <summary>
		/// Shared by every instance; each constructor sets the same centred alignment on it, so
		/// later constructions never change the result.
		/// </summary>
		private static StringFormat sf = new StringFormat();
	
		public Rectangle BoundingRectangle
		{
			get{return rect;}
		}

		public ZeitObjekt(int x, int y, int width, string bezeichnung, string toolTip)
		{
			rect = new Rectangle(x, y, width, 50);
			pen = new Pen(new SolidBrush(Color.Black),1);
			color = Color.Black;

			this.bezeichnung = bezeichnung;	
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			this.toolTip = toolTip;
		}

		public ZeitObjekt(int x, int y, int width, string bezeichnung, string toolTip, System.Drawing.Color color)
		{
			rect = new Rectangle(x, y, width, 50);
			pen = new Pen(new SolidBrush(Color.Black),1);
			this.color = color;

			this.bezeichnung = bezeichnung;	
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			this.toolTip = toolTip;
		}

		public void Draw(Graphics g, int offsetX, int offsetY)
		{
			if(rect.Width < 1) return;
			Rectangle draw1 = new Rectangle(rect.X-offsetX, rect.Y-offsetY, rect.Width, rect.Height);
			// The text rectangle sits one pixel below the outline rectangle.
			Rectangle draw2 = new Rectangle(rect.X-offsetX, rect.Y-offsetY+1, rect.Width, rect.Height);
			g.DrawRectangle(pen, draw1);
			// An empty tool tip gives a single 10-point label; otherwise label and tool tip are
			// drawn as two lines at 9 point.
			if(toolTip=="")
			{
				using(Font font = new Font("Arial",10))
				using(SolidBrush brush = new SolidBrush(color))
					g.DrawString(bezeichnung, font, brush, draw2, sf);
			}
			else
			{
				using(Font font = new Font("Arial",9))
				using(SolidBrush brush = new SolidBrush(color))
					g.DrawString(bezeichnung + "\n" + toolTip, font, brush, draw2, sf);
			}
		}
	}
}
