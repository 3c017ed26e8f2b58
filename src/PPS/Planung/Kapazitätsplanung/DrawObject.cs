/*
 * Drawable rectangle for capacity planning. Each instance takes a sequential ID from the static
 * laufID counter. Draw fills RZRect in red, then DZRect in blue, and outlines the bounding
 * rectangle. HitTest checks a point against the bounding rectangle. Null interruption lists are
 * replaced with empty ones, so both lists are never null.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Resources;

namespace PPS.Planung.Kapazitätsplanung
{

	/// <summary>
	/// Zentrale Klasse für das Zeichenverhalten - Abarbeitung von Objekten, die gezeichnet werden
	/// </summary>
	public class DrawObject : IZeichenobjekt
	{		
		private Rectangle boundingrect;
		public int ID;
		private String bez;
		private System.Drawing.Color color;
		private int fontsize;
		private StringFormat sf;
		private System.Collections.ArrayList unterbrechungen;
		private System.Collections.ArrayList tägl_unterbrechungen;
		private Rectangle rzrect;
		private Rectangle dzrect;

		/// <summary>
		/// A shared counter: each constructor takes its current value as ID and then increments it.
		/// Because the counter is public, other code can reset it, which would produce duplicate
		/// IDs.
		/// </summary>
		public static int laufID;
		public DrawObject(Point p, Size s, String bez, Color color, int fontsize, System.Collections.ArrayList unterbrechungen, System.Collections.ArrayList tägl_unterbrechungen, StringFormat sf)
		{
			// The bounding rectangle is built from the position p and the size s.
			this.boundingRect = new Rectangle(p.X,p.Y,s.Width,s.Height);
			this.bez = bez;
			this.color = color;
			this.fontsize = fontsize;
			this.sf = sf;
			if(unterbrechungen != null)
				this.unterbrechungen = unterbrechungen;
			else
				this.unterbrechungen = new ArrayList();
			
			if(tägl_unterbrechungen != null)
				this.tägl_unterbrechungen = tägl_unterbrechungen;
			else
				this.tägl_unterbrechungen = new ArrayList();

			this.ID = laufID;
			laufID++;
		}

		public Rectangle boundingRect
		{
			get{ return this.boundingrect; }
			set{ this.boundingrect = value; }
		}

		public Rectangle RZRect
		{
			get{ return this.rzrect; }
			set{ this.rzrect = value; }
		}

		public Rectangle DZRect
		{
			get{ return this.dzrect; }
			set{ this.dzrect = value; }
		}

		/// <summary>
		/// Testmethode,ob Punkt x,y das Zeichenobjekt trifft
		/// </summary>
		/// <param name="pt"></param>
		/// <returns></returns>
		public bool HitTest(Point pt)
		{
			// Rectangle.Contains includes the left and top edges but excludes the right and bottom
			// edges, so in a 10x10 box at (0,0) the point (10,5) misses.
			return boundingRect.Contains(pt);
		}

		public void Draw(Graphics g, int x, int y)
		{
			// The blue fill is painted over the red one where they overlap, and the outline goes
			// on top. Either rectangle left unset stays Rectangle.Empty.
			g.FillRectangle(Brushes.Red,RZRect);
			g.FillRectangle(Brushes.Blue,DZRect);
		    //draw boundingbox
			g.DrawRectangle(SystemPens.Highlight, this.boundingRect);
		}

		/// <summary>
		/// Funktion um ein Rechteck in sieben Teile zu zerlegen:
		/// oberes Drittel als Ganzes, darunter zwei Zeilen zu je drei Teilen
		/// </summary>
		/// <param name="rect">Das zu zerlegende Rechteck</param>
		/// <returns></returns>
		private Rectangle[] Rechteck_Teilen(Rectangle rect)
		{
			Rectangle[] rectarray = new Rectangle[7];
			int startx;
			int starty;
			int lx;
			int ly;
			startx = rect.Location.X;
			starty = rect.Location.Y;
			lx = rect.Size.Width;
			ly = rect.Size.Height;
			rectarray[0] = new Rectangle(rect.Location,new Size(lx,ly/3));
			rectarray[1] = new Rectangle(new Point(startx,starty+ly/3),new Size(lx/3,ly/3));
			rectarray[2] = new Rectangle(new Point(startx+lx/3,starty+ly/3),new Size(lx/3,ly/3));
			rectarray[3] = new Rectangle(new Point(startx+lx/3*2,starty+ly/3),new Size(lx/3,ly/3));
			rectarray[4] = new Rectangle(new Point(startx,starty+ly/3*2),new Size(lx/3,ly/3));
			rectarray[5] = new Rectangle(new Point(startx+lx/3,starty+ly/3*2),new Size(lx/3,ly/3));
			rectarray[6] = new Rectangle(new Point(startx+lx/3*2,starty+ly/3*2),new Size(lx/3,ly/3));
			return rectarray;
		}
	}
}
