/*
 * Draws one labelled box for the capacity-planning chart: the rectangle from the constructor is
 * outlined in black, and the caption is centred inside it. The font, brush, pen and string format
 * are static, so every instance shares them and none are created per draw call.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PPS.Planung.Kapazitätsplanung
{
	/// <summary>
	/// Zusammenfassung für Zeitobjekt.
	/// </summary>
	public class Zeitobjekt : IZeichenobjekt
    {
        private Rectangle rect;
        private string beschriftung;
        /// <summary>
        /// Shared by all instances; the 7-point size keeps captions small enough to fit narrow
        /// boxes.
        /// </summary>
        private static Font font = new Font("Arial", 7);
        private static SolidBrush sb = new SolidBrush(Color.Black);
        private static Pen blackPen = new Pen(sb, 1);
        private static StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        private string toolTip = "";
        
        public Zeitobjekt(Rectangle rect, string beschriftung)
        {
            this.rect = rect;
            this.beschriftung = beschriftung;
            this.toolTip = "";
        }

        public Zeitobjekt(Rectangle rect, string beschriftung, string toolTip)
        {
            this.rect = rect;
            this.beschriftung = beschriftung;
            this.toolTip = toolTip;
        }

        #region IZeichenobjekt-Member
        public Rectangle Rect
        {
            get{ return rect; }
        }

        /// <summary>
        /// Drawing uses only the stored rectangle, so the box appears exactly where Rect reports
        /// it.
        /// </summary>
        public void Draw(Graphics g, int x, int y)
        {
            g.DrawRectangle(blackPen, rect);
            g.DrawString(this.beschriftung, font, sb, rect, sf);
        }
        #endregion
    }
}
