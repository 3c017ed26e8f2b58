/*
 * Draws a green precedence arrow from one DrawObject to another as seven straight segments. The
 * path runs out of the source's right edge, down to just above the target, left or right to just
 * before the target's left edge, down to the target's mid-height and into it, ending in two
 * arrowhead strokes. CreatePfeil must run before Draw, because the segments stay null until then.
 * Each segment builder starts at the end point of the one built before it, so the build order in
 * CreatePfeil matters.
 */
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung
{
	public class Bedingungspfeile
	{
		/// <summary>
		/// An immutable pair of end points for one segment.
		/// </summary>
		private class Linie
		{
			private Point punkt1;
			private Point punkt2;
			public Linie(Point p1, Point p2)
			{
				punkt1 = p1;
				punkt2 = p2;
			}
			public Point Punkt1{get{return punkt1;}}
			public Point Punkt2{get{return punkt2;}}
		}
		private Linie pfeilSource;
		private Linie pfeilDown1;
		private Linie pfeilHorizontal;
		private Linie pfeilDown2;
		private Linie pfeilDestination;
		private Linie pfeilKopfOben;
		private Linie pfeilKopfUnten;
		private DrawObject von;
		private DrawObject nach;
		private Spaltenobjekt so;

		/// <summary>
		/// Stores only the endpoints; no segments are built here.
		/// </summary>
		public Bedingungspfeile(DrawObject von, DrawObject nach)
		{
			this.von = von;
			this.nach = nach;
		}

		public int SourceDrawObjectID
		{
			get{ return von.ID; }
		}

		public int DestinationDrawObjectID
		{
			get{ return nach.ID; }
		}

		/// <summary>
		/// Replaces both endpoints and rebuilds all segments from their current bounding
		/// rectangles, so it has to be called again after either object moves.
		/// </summary>
		public void CreatePfeil(DrawObject von, DrawObject nach, Spaltenobjekt so)
		{
			this.von = von;
			this.nach = nach;
			this.so = so;
			pfeilSource = PfeilSourceErzeugen();
			pfeilDown1 = PfeilDown1Erzeugen();
			pfeilHorizontal = PfeilHorizontalErzeugen();
			pfeilDown2 = PfeilDown2Erzeugen();
			pfeilDestination = PfeilDestinationErzeugen();
			pfeilKopfOben = PfeilKopfObenErzeugen();
			pfeilKopfUnten = PfeilKopfUntenErzeugen();
		}

		private Linie PfeilSourceErzeugen()
		{
			int x1,y1;
			Point p1,p2;
			// The segment starts 2 px right of the source and runs 10 px at its mid-height. A
			// source at (100,50) sized 40x20 gives (142,60) to (152,60).
			x1 = von.boundingRect.Location.X + von.boundingRect.Width+2;
			y1 = von.boundingRect.Location.Y + von.boundingRect.Height/2;
			p1 = new Point(x1,y1);
			x1 += 10;
			p2 = new Point(x1,y1);
			return new Linie(p1,p2);
		}

		private Linie PfeilDown1Erzeugen()
		{
			int x1,y1;
			Point p;
			x1 = pfeilSource.Punkt2.X;
			// Descends to 5 px above the target's top edge, for example to y 75 for a target whose
			// top is at 80.
			y1 = nach.boundingRect.Top - 5;
			p = new Point(x1,y1);
			return new Linie(pfeilSource.Punkt2,p);
		}

		private Linie PfeilHorizontalErzeugen()
		{
			int x1,y1;
			Point p;
			// Stops 10 px left of the target's left edge, whether that lies left or right of the
			// descent.
			x1 = nach.boundingRect.Location.X-10;
			y1 = pfeilDown1.Punkt2.Y;
			p = new Point(x1,y1);
			return new Linie(pfeilDown1.Punkt2,p);
		}

		private Linie PfeilDown2Erzeugen()
		{
			int x1,y1;
			Point p;
			x1 = pfeilHorizontal.Punkt2.X;
			y1 = nach.boundingRect.Location.Y + nach.boundingRect.Height/2;
			p = new Point(x1,y1);
			return new Linie(pfeilHorizontal.Punkt2,p);
		}

		private Linie PfeilDestinationErzeugen()
		{
			int x1,y1;
			Point p;
			// The tip stops 2 px before the target's left edge.
			x1 = nach.boundingRect.Location.X-2;
			y1 = pfeilDown2.Punkt2.Y;
			p = new Point(x1,y1);
			return new Linie(pfeilDown2.Punkt2,p);
		}

		private Linie PfeilKopfObenErzeugen()
		{
			int x1,y1;
			Point p;
			// Both head strokes go 6 px back and 6 px up or down from the tip, forming a
			// right-pointing head. A tip at (98,90) gives (92,84) and (92,96).
			x1 = pfeilDestination.Punkt2.X-6;
			y1 = pfeilDestination.Punkt2.Y-6;
			p = new Point(x1,y1);
			return new Linie(pfeilDestination.Punkt2,p);
		}

		private Linie PfeilKopfUntenErzeugen()
		{
			int x1,y1;
			Point p;
			x1 = pfeilDestination.Punkt2.X-6;
			y1 = pfeilDestination.Punkt2.Y+6;
			p = new Point(x1,y1);
			return new Linie(pfeilDestination.Punkt2,p);
		}


		/// <summary>
		/// The pen is disposed by the using block after the seven segments are drawn.
		/// </summary>
		public void Draw(Graphics g)
		{
			using (Pen pen = new Pen(Color.Green,2))
			{
				g.DrawLine(pen,pfeilSource.Punkt1,pfeilSource.Punkt2);
				g.DrawLine(pen,pfeilDown1.Punkt1,pfeilDown1.Punkt2);
				g.DrawLine(pen,pfeilHorizontal.Punkt1,pfeilHorizontal.Punkt2);
				g.DrawLine(pen,pfeilDown2.Punkt1,pfeilDown2.Punkt2);
				g.DrawLine(pen,pfeilDestination.Punkt1,pfeilDestination.Punkt2);
				g.DrawLine(pen,pfeilKopfOben.Punkt1,pfeilKopfOben.Punkt2);
				g.DrawLine(pen,pfeilKopfUnten.Punkt1,pfeilKopfUnten.Punkt2);
			}
		}
	}
}
