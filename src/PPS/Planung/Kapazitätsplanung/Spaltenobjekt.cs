/*
 * Draws one collapsible column header for a work step: a framed box with a plus/minus toggle
 * square and the step label, plus one tick and name per resource beneath it when expanded. The
 * toggle square is derived only in the Rect setter, so Rect must be assigned before ContainsKreuz
 * or Draw give useful results. Until then, the square is empty at the origin, because the
 * constructor writes the field directly. Aufklappen and Zuklappen change the height and the flag
 * that Draw reads.
 */
using System;
using System.Drawing;
using PPS.Data;
using System.Collections;

namespace PPS.Planung.Kapazitätsplanung
{
	public class Spaltenobjekt : IZeichenobjekt
	{
        private Rectangle rect; 
        private Rectangle kreuz;
        public ArrayList RessourcenIDs
        {
            get { return this.ressourcenIDs; }
        }
        private string arbeitsgangbezeichnung;
        private bool aufgeklappt;
        private int grobplanungspositionsID;
        public int GrobplanungspositionsID
        {
            get { return this.grobplanungspositionsID; }
        }
        public bool Aufgeklappt
        {
            get 
            { 
                return this.aufgeklappt; 
            }
        }
        public Rectangle Rect
        {
            get { return this.rect; }
            set 
            { 
                this.rect = value;
                int x, y;
                Point p = rect.Location;
                x = p.X + 5;
                y = rect.Location.Y + 15;
                // The toggle square is 10×10, offset 5 px right and 15 px down from the box
                // corner; a box at (100,0) gives a square from (105,15) to (115,25).
                kreuz = new Rectangle(new Point(x, y),new Size(10,10));
            }
        }
        public Point KreuzLocation
        {
            get{ return this.kreuz.Location;}
        }

        private ArrayList ressourcen=new ArrayList();
        private ArrayList ressourcenIDs = new ArrayList();

        public Spaltenobjekt(ArrayList ressourcen, ArrayList ressourcenIDs, string arbeitsgangbezeichnung, int breite, int grobplanungspositionsID)
        {
            // The collapsed height is 40; the resource and ID lists are kept as passed in, not
            // copied.
            this.rect = new Rectangle(0, 00, breite, 40);
            this.grobplanungspositionsID = grobplanungspositionsID;
            this.arbeitsgangbezeichnung = arbeitsgangbezeichnung;
            this.ressourcen = ressourcen;
            this.ressourcenIDs = ressourcenIDs;
        }

        public bool ContainsKreuz(Point point)
        {
            if (kreuz.Contains(point))
                return true;

            return false;
        }

        public void Draw(Graphics g, int x1, int y1)
        {
            // Pens and fonts created here are disposed once drawing is done.
            Pen myPen = new Pen(Color.Black, 1);
            g.DrawRectangle(myPen,this.rect);
            g.DrawRectangle(myPen,this.kreuz);
            int x;
            x =this.kreuz.X +15;
            Font drawFont = new System.Drawing.Font("Arial", 10, FontStyle.Bold);
            g.DrawString(this.arbeitsgangbezeichnung, drawFont, Brushes.Black, (float)x, (float)kreuz.Location.Y - 3);
            //zeichne die waagerechte von " - "
            g.DrawLine(myPen, new Point(this.kreuz.Left, this.kreuz.Top + 5), new Point(this.kreuz.Right, this.kreuz.Top + 5));
            // The vertical stroke is drawn only when collapsed, turning the minus into a plus.
            if(!this.aufgeklappt)
            {
                //zeichne die senkrechte von " + "
                g.DrawLine(myPen, new Point(this.kreuz.Left + 5, this.kreuz.Top), new Point(this.kreuz.Left + 5, this.kreuz.Bottom));
            }

            if (this.aufgeklappt)
            {
                Font drawFont1 = new System.Drawing.Font("Arial", 8, FontStyle.Bold);
                //zeichne die senkrechte unter dem Kreuz
                g.DrawLine(myPen, new Point(this.kreuz.Left + 5, this.kreuz.Bottom), new Point(this.kreuz.Left + 5, this.rect.Bottom - 10));
                //liste die Strichlchen für die Namen der ressourcen unter dem Kreuz
                int waagerecht = this.rect.Top + 55;
                // Ticks start 55 px below the top and step by 25 px. With three resources and Top
                // 0 they sit at 55, 80 and 105, and the connector ends at Bottom − 10 = 105 once
                // Aufklappen has made the height 115. Each entry is cast to string, so the list
                // must hold strings.
                for (int i = 0; i < ressourcen.Count; i++)
                {

                    g.DrawLine(myPen, new Point(this.kreuz.Left + 5, waagerecht), new Point(this.kreuz.Left + 15, waagerecht));
                    g.DrawString((string)ressourcen[i], drawFont1, Brushes.Black, new Point(this.kreuz.Left + 18, waagerecht - 6));
                    waagerecht=waagerecht+25;
                }
                drawFont1.Dispose();
            }
            drawFont.Dispose();
            myPen.Dispose();
        }
        public void Aufklappen()
        {
            // Adds 25 px per resource to the current height, matching the tick spacing in Draw;
            // starting from 40 with three resources, this gives 115.
            this.rect = new Rectangle(this.rect.Location, new Size(this.rect.Size.Width, this.rect.Size.Height + (25 * ressourcen.Count)));
            this.aufgeklappt = true;
        }
        public void Zuklappen()
        {
            // Resets to the fixed collapsed height of 40, whatever the resource count.
            this.rect.Size = new Size(this.rect.Size.Width, 40);
            this.aufgeklappt = false;
        }
	}
}
