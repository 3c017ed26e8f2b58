/*
 * One box in the capacity diagram. The constructor captures its rectangle, fill colour, label,
 * work step, partial minutes and date. Draw paints the box, HitTest checks mouse positions against
 * the same rectangle, and GetTooltip turns the remaining data into hover text.
 */
using System;
using System.Drawing;

namespace PPS.Ressourcen.Kapazitätsübersicht
{
	/// <summary>
	/// Diagrammeinträge für die Choose Box.
	/// </summary>
	public class DiagrammKomponenten
	{
		private Rectangle rect;
		private Pen blackPen;
		private Color color;
		private string fabezeichung;
		private string abezeichnung;
		private int teilKapa;
		private DateTime aktdate;

		public DiagrammKomponenten(Rectangle rechteck, Color farbe, string bezeichnung, string abezeich, int tKapa, DateTime tmpaktDate)
		{
			rect = rechteck;
			color = farbe;
			fabezeichung = bezeichnung;
			blackPen = Pens.Black;
			teilKapa = tKapa;
			abezeichnung = abezeich;
			aktdate = tmpaktDate;
		}

		/// <summary>
		/// Fills the box, then outlines it in red when the label is exactly "Frei" and in black
		/// otherwise. The label is centred horizontally and vertically in Arial 8, and every GDI
		/// object created here is disposed; the shared Pens.Black is not.
		/// </summary>
		public void Draw(Graphics graphics)
		{
			// Farbe ausgeben
			using (SolidBrush fillBrush = new SolidBrush(color))
				graphics.FillRectangle(fillBrush, rect);
			// horizontalen Rand ausgeben wenn nicht eine freie Kapazitätszeile ist.
			if (fabezeichung != "Frei")
			{
				graphics.DrawRectangle(blackPen, rect);
			}
			else
			{
				using (Pen redPen = new Pen(Color.Red))
					graphics.DrawRectangle(redPen, rect);
			}
			
			// Text zentriert ausgeben
			using (StringFormat sf = new StringFormat())
			using (Font textFont = new Font("arial", 8))
			using (SolidBrush textBrush = new SolidBrush(Color.Black))
			{
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				graphics.DrawString(fabezeichung, textFont, 
					textBrush, rect, sf);
			}
		}

		/// <summary>
		/// Rectangle.Contains includes the left and top edges but not the right and bottom; a box
		/// at (0,0) sized 10×10 contains (0,0) but not (10,10).
		/// </summary>
		public bool HitTest(Point pt)
		{
			// liegt der Punkt innerhalb des Kastens
			return rect.Contains(pt);
		}

		/// <summary>
		/// Shows the work step name rather than the drawn label, plus the minutes and the date in
		/// the current culture's short format, on CRLF-separated lines.
		/// </summary>
		public string GetTooltip
		{
			get
			{
				// Rückgabe des Tooltips.
				string s = "Arbeitsgang: " + abezeichnung 
					+ "\r\nTeilminuten:  " + teilKapa 
					+ "\r\nDatum:          " + aktdate.ToShortDateString() + "\r\n";
				return s;
			}
		}
	}
}
