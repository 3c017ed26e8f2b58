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
			blackPen = new Pen(Color.Black, 1);
			teilKapa = tKapa;
			abezeichnung = abezeich;
			aktdate = tmpaktDate;
		}

		public void Draw(Graphics graphics)
		{
			// Farbe ausgeben
			graphics.FillRectangle(new SolidBrush(color), rect);
			// horizontalen Rand ausgeben wenn nicht eine freie Kapazitätszeile ist.
			if (fabezeichung != "Frei")
			{
				graphics.DrawRectangle(blackPen, rect);
			}
			else
			{
				graphics.DrawRectangle(new Pen(Color.Red), rect);
			}
			
			// Text zentriert ausgeben
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			// The label is centred in the box both ways and is clipped to the rectangle.
			graphics.DrawString(fabezeichung, new Font("arial", 8), 
				new SolidBrush(Color.Black), rect, sf);
		}

		/// <summary>
		/// Contains excludes the right and bottom edges, so a point on those edges misses this box.
		/// </summary>
		public bool HitTest(Point pt)
		{
			// liegt der Punkt innerhalb des Kastens
			return rect.Contains(pt);
		}

		/// <summary>
		/// Three lines ending in CRLF: work step, part minutes, and the date in the current
		/// culture's short format.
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
