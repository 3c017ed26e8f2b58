/*
 * Draws a capacity plan as three off-screen bitmaps and shows them in three panels: resource rows
 * on the left, a time header on top and the bar area in the middle, each shifted by the scroll
 * offsets. Visualisieren and GeplantenAuftragAnzeigen take a plan, run GraphicsConverter to build
 * row, time, bar and arrow objects, then ReorganizeObjects stacks the rows and aligns the bars.
 * LoadGraphics then recreates the bitmaps and their Graphics and calls Refresh. The control's
 * Paint handler draws all objects into the bitmaps, and each panel's Paint handler copies its
 * bitmap at the current offset. Zoom and resize repeat the conversion at a new bitmap width.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace PPS.Planung.Kapazitätsplanung
{
	public class ScrollablePictureBox : System.Windows.Forms.UserControl
	{
		#region >> Members <<
		
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.HScrollBar hScrollBar1;
		private System.Windows.Forms.VScrollBar vScrollBar1;

		/// <summary>
		/// panelDraw scrolls in both directions, panelRessourcen only vertically and panelZeit only
		/// horizontally, so rows and time columns stay aligned with the bars.
		/// </summary>
		private WindowsControlLibrary.DoubleBufferingPanel panelDraw;
        private WindowsControlLibrary.DoubleBufferingPanel panelRessourcen;
        private WindowsControlLibrary.DoubleBufferingPanel panelZeit;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;

		/// <summary>
		/// Pixel offsets into the bitmaps, taken from the scroll bar values; the panel Paint
		/// handlers draw the bitmaps shifted left and up by these amounts.
		/// </summary>
		private int iOffsetX = 0;
		private int iOffsetY = 0;
		private System.Drawing.Image ImageDraw;
		private System.Drawing.Image ImageRessourcen;
		private System.Drawing.Image ImageZeit;

		/// <summary>
		/// Bound to ImageDraw, ImageRessourcen and ImageZeit; LoadGraphics disposes and recreates
		/// them together with the bitmaps, and the control's Paint does nothing while graphicDraw
		/// is still null.
		/// </summary>
		private Graphics graphicDraw , graphicSpalte , graphicZeit;

        private Grobplanung planung;
		/// <summary>
		/// One row object per entry; ReorganizeObjects pairs the i-th row with the i-th plan
		/// position, and the last row's Rect.Bottom is taken as the total content height.
		/// </summary>
		private ArrayList spaltenobjekte = new ArrayList();
		private ArrayList zeichenobjekte = new ArrayList();
		private ArrayList pfeilobjekte = new ArrayList();
		private ArrayList zeitobjekte = new ArrayList();
		private ArrayList unterbrechungsobjekte = new ArrayList();

        /// <summary>
        /// Multiplies panelDraw's width to give the width of ImageDraw and ImageZeit; ZoomIn and
        /// ZoomOut keep it at 1, 2, 4, 8 or 16.
        /// </summary>
        private int zoomfaktor = 1; //wird für die Zeitansicht benutzt

		private ToolTip toolTip = new ToolTip();

        private Pen blackPen = new Pen( new SolidBrush( Color.Black ) , 1 );

		#endregion

		#region >> Methods <<

		public ScrollablePictureBox()
		{
			InitializeComponent();

			// Places the horizontal bar along the bottom of panelDraw's area and the vertical bar
			// along its right edge, each shortened by the other bar's thickness.
			hScrollBar1.SetBounds(
				0,
				this.panelDraw.Height - hScrollBar1.Height,
				this.panelDraw.Width - vScrollBar1.Width,
				hScrollBar1.Height
				);

			vScrollBar1.SetBounds(
				this.panelDraw.Width - vScrollBar1.Width,
				0,
				vScrollBar1.Width,
				this.panelDraw.Height - hScrollBar1.Height
				);
		}

		public int OffsetX
		{
			get
			{
				return iOffsetX;
			}
			// No clamping happens here; the new value only drives the scroll range refresh and the
			// repaint, so callers must keep it within the scrollable range.
			set
			{
				iOffsetX = value;
				SizeScrollBars();
				this.Invalidate();
			}
		}

		public int OffsetY
		{
			get
			{
				return iOffsetY;
			}
			set
			{
				iOffsetY = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.panelDraw = new WindowsControlLibrary.DoubleBufferingPanel();
            this.panelRessourcen = new WindowsControlLibrary.DoubleBufferingPanel();
            this.panelZeit = new WindowsControlLibrary.DoubleBufferingPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hScrollBar1.LargeChange = 100;
            this.hScrollBar1.Location = new System.Drawing.Point(0, 0);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(246, 14);
            this.hScrollBar1.SmallChange = 10;
            this.hScrollBar1.TabIndex = 0;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vScrollBar1.LargeChange = 100;
            this.vScrollBar1.Location = new System.Drawing.Point(0, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(14, 406);
            this.vScrollBar1.SmallChange = 10;
            this.vScrollBar1.TabIndex = 5;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // panelDraw
            // 
            this.panelDraw.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDraw.BackColor = System.Drawing.SystemColors.Window;
            this.panelDraw.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDraw.Location = new System.Drawing.Point(152, 40);
            this.panelDraw.Name = "panelDraw";
            this.panelDraw.Size = new System.Drawing.Size(248, 408);
            this.panelDraw.TabIndex = 3;
            this.panelDraw.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDraw_Paint);
            this.panelDraw.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelDraw_MouseMove);
            // 
            // panelRessourcen
            // 
            this.panelRessourcen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.panelRessourcen.BackColor = System.Drawing.SystemColors.Window;
            this.panelRessourcen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelRessourcen.Location = new System.Drawing.Point(0, 40);
            this.panelRessourcen.Name = "panelRessourcen";
            this.panelRessourcen.Size = new System.Drawing.Size(152, 408);
            this.panelRessourcen.TabIndex = 4;
            this.panelRessourcen.Paint += new System.Windows.Forms.PaintEventHandler(this.panelRessourcen_Paint);
            this.panelRessourcen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelRessourcen_MouseDown);
            // 
            // panelZeit
            // 
            this.panelZeit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelZeit.BackColor = System.Drawing.SystemColors.Window;
            this.panelZeit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelZeit.Location = new System.Drawing.Point(152, 0);
            this.panelZeit.Name = "panelZeit";
            this.panelZeit.Size = new System.Drawing.Size(248, 40);
            this.panelZeit.TabIndex = 5;
            this.panelZeit.Paint += new System.Windows.Forms.PaintEventHandler(this.panelZeit_Paint);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.vScrollBar1);
            this.panel1.Location = new System.Drawing.Point(400, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(16, 408);
            this.panel1.TabIndex = 6;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.hScrollBar1);
            this.panel2.Location = new System.Drawing.Point(152, 448);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(248, 16);
            this.panel2.TabIndex = 7;
            // 
            // ScrollablePictureBox
            // 
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelZeit);
            this.Controls.Add(this.panelDraw);
            this.Controls.Add(this.panelRessourcen);
            this.Controls.Add(this.panel2);
            this.Name = "ScrollablePictureBox";
            this.Size = new System.Drawing.Size(416, 464);
            this.Resize += new System.EventHandler(this.ScrollablePictureBox_Resize);
            this.SizeChanged += new System.EventHandler(this.UserPictureBox_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ScrollablePictureBox_Paint);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void panelDraw_Paint( object sender , PaintEventArgs e )
		{
			// Draw Image from OffSet in Panel
			if ( ImageDraw != null ) 
                e.Graphics.DrawImageUnscaled(
                ImageDraw,
                -OffsetX,
                -OffsetY,
                ImageDraw.Width,
                ImageDraw.Height
                );
		}

		private void panelRessourcen_Paint( object sender , PaintEventArgs e )
		{
			// Draw Image from OffSet in Panel
			if ( ImageRessourcen != null ) 
                e.Graphics.DrawImageUnscaled(
                ImageRessourcen,
                0,
                -OffsetY,
                ImageRessourcen.Width,
                ImageRessourcen.Height
                );
		}

		private void panelZeit_Paint( object sender , PaintEventArgs e )
		{
			// Draw Image from OffSet in Panel
			if ( ImageZeit != null ) 
                e.Graphics.DrawImageUnscaled(
                ImageZeit,
                -OffsetX,
                0,
                ImageZeit.Width,
                ImageZeit.Height
                );
		}

		private void hScrollBar1_Scroll( object sender , ScrollEventArgs e )
		{
			// Negative values are ignored; Refresh repaints at once so the panels show the new
			// offset while the bar is still being dragged.
			if ( e.NewValue < 0 ) 
                return;

			int iNew = e.NewValue;

			OffsetX = iNew;
			this.Refresh();
		}

		private void vScrollBar1_Scroll( object sender , ScrollEventArgs e )
		{
			if ( e.NewValue < 0 ) 
                return;

			int iNew = e.NewValue;

			OffsetY = iNew;
			this.Refresh();
		}

		private void UserPictureBox_SizeChanged( object sender , System.EventArgs e )
		{
			SizeScrollBars();
		}

		/// <summary>
		/// Draws into the off-screen bitmaps rather than into e.Graphics; the panels show the
		/// result when they paint. The bitmaps come fresh from LoadGraphics, so nothing is erased
		/// here first.
		/// </summary>
		private void ScrollablePictureBox_Paint( object sender , PaintEventArgs e )
		{
			if ( graphicDraw == null ) 
                return;

			foreach ( Zeitobjekt z in this.zeitobjekte)
			{
				z.Draw( graphicZeit , 0 , 0 );
				//grau
				graphicDraw.DrawLine( Pens.LightGray,
                    new Point( z.Rect.X , 0 ) , new Point( z.Rect.X ,  ((Spaltenobjekt)spaltenobjekte[spaltenobjekte.Count-1]).Rect.Bottom ) );
			}

			foreach ( Spaltenobjekt s in spaltenobjekte)
			{
				s.Draw( graphicSpalte , 0 , 0 );
				//grau
				graphicDraw.DrawLine( Pens.LightGray,
                    new Point( 0 , s.Rect.Bottom ) , new Point( this.ImageDraw.Width, s.Rect.Bottom ) );
			}

			foreach(GrobplanungPosition gpP in zeichenobjekte)
			{
                if (gpP != null && gpP.DrawObject != null)
                {
					gpP.DrawObject.Draw(graphicDraw,0,0);
				}
			}
			
            // Arrows are drawn after the bars so they lie on top of them.
            foreach (Bedingungspfeile bP in pfeilobjekte)
            {
                if (bP != null)
                {
					bP.Draw(graphicDraw);
				}
			}
		}

		private void panelRessourcen_MouseDown( object sender , MouseEventArgs e )
		{
			foreach ( Spaltenobjekt s in spaltenobjekte )
			{
				// The click is turned into bitmap coordinates by adding OffsetY; X stays as it is
				// because the resource panel never scrolls sideways.
				if ( s.ContainsKreuz( new Point( e.X , e.Y + this.OffsetY ) ) ) 
                {
					if ( s.Aufgeklappt == false )
						s.Aufklappen();
					else
						s.Zuklappen();
					// Expanding or collapsing changes the row's height, so the rows below are
					// restacked and the bitmaps resized to the new total height; the break toggles
					// at most one row per click.
					ReorganizeObjects();
					LoadGraphics();
					break;
				}
			}				
		}

		#region >> Load Methods <<

		private void LoadGraphics()
		{
			// The Graphics are disposed before their bitmaps because each one draws onto the image
			// it was created from.
			if ( graphicSpalte != null ) graphicSpalte.Dispose();
			if ( graphicDraw != null ) graphicDraw.Dispose();
			if ( graphicZeit != null ) graphicZeit.Dispose();
			if ( ImageRessourcen != null ) ImageRessourcen.Dispose();
			if ( ImageDraw != null ) ImageDraw.Dispose();
			if ( ImageZeit != null ) ImageZeit.Dispose();

			if ( spaltenobjekte.Count > 0 )
			{
				// The height is the bottom of the last row plus a 100-pixel margin. The width is
				// the panel width times the zoom, so a 248-pixel panel at zoom 4 gives 992.
				int iHeight = ((Spaltenobjekt)spaltenobjekte[spaltenobjekte.Count-1]).Rect.Bottom;

				try 
				{
					ImageRessourcen = new System.Drawing.Bitmap(
						this.panelRessourcen.Width, iHeight + 100);
					ImageDraw = new System.Drawing.Bitmap(
						this.panelDraw.Width * zoomfaktor , iHeight + 100);
				} 
				catch 
				{
					// If the Bitmap constructor throws, for example for a zero or negative size
					// while the panel is collapsed, a 1×1 bitmap keeps the rest of the code
					// working.
					ImageRessourcen = new System.Drawing.Bitmap(1,1);
					ImageDraw = new System.Drawing.Bitmap(1 , 1);
				}
			}
			else
			{
				try 
				{
					// With no rows the bitmaps are just the visible panel height.
					ImageRessourcen = new System.Drawing.Bitmap(
						this.panelRessourcen.Width, this.panelDraw.Height);
					ImageDraw = new System.Drawing.Bitmap(
						this.panelDraw.Width * zoomfaktor , this.panelDraw.Height);
				} 
				catch 
				{
					ImageRessourcen = new System.Drawing.Bitmap(1 ,1 );
					ImageDraw = new System.Drawing.Bitmap(1 , 1 );
				}
			}

			try 
			{
				ImageZeit = new System.Drawing.Bitmap(
					this.panelDraw.Width * zoomfaktor , this.panelZeit.Height);
			} 
			catch 
			{
				ImageZeit = new System.Drawing.Bitmap(1 , 1 );
			}
					
			// New Graphics are needed because the previous ones belonged to the bitmaps disposed
			// above.
			graphicSpalte = Graphics.FromImage(ImageRessourcen);
			graphicDraw = Graphics.FromImage(ImageDraw);
			graphicZeit = Graphics.FromImage(ImageZeit);
			
			// The scroll ranges follow the new ImageDraw size, and Refresh then redraws all
			// objects into the new, empty bitmaps.
			SizeScrollBars();
			
			this.Refresh();
		}

		#endregion

		#region >> Visualisation Methods <<

		private void SizeScrollBars()
		{
			hScrollBar1.Minimum = 0;
			vScrollBar1.Minimum = 0;

			if ( ImageDraw != null ) 
			{
				// The scroll range is the part of the bitmap outside the panel; the bar only reaches
				// Maximum - LargeChange + 1, so LargeChange - 1 is added. For a 992 bitmap, a 248
				// panel and LargeChange 100, Maximum is 843.
				hScrollBar1.Maximum = 
					ImageDraw.Width - panelDraw.Width + hScrollBar1.LargeChange - 1;
				// A 508-pixel bitmap in a 408-pixel panel with a 14-pixel bar gives a vertical
				// Maximum of 114.
				vScrollBar1.Maximum = 
					ImageDraw.Height + hScrollBar1.Height - panelDraw.Height;	
			}
			else
			{
				// Before any bitmap exists, both bars get a nominal range of 0 to 10.
				hScrollBar1.Maximum = 10;
				vScrollBar1.Maximum = 10;
			}
		} 

		/// <summary>
		/// Diese Methode wird immer dann aufgerufen, wenn z.B. der Vorgang aufgeklappt wird !!!
		/// Das bedeutet, daß der 2. Vorgang um die Höhe des ersten heruntergeschoben wird usw.
		/// alle unter dem aufgeklappten Vorgang liegenden Vorgänge müssen geschoben werden !!!
		/// Die Zeitpunkte der Vorgänge ändern sich nicht
		/// </summary>
		private void ReorganizeObjects()
		{
			// Rows are stacked top to bottom with no gaps. Heights 20, 60 and 20 give Y positions
			// 0, 20 and 80.
			int locY = 0;
			int oldY = 0;

			foreach ( Spaltenobjekt s in spaltenobjekte )
			{
				s.Rect = new Rectangle(new Point(0,locY),s.Rect.Size);
				locY += s.Rect.Size.Height;
			}

			int i = 0;

			foreach ( GrobplanungPosition g in this.planung.Positionen )
			{
				// Each position's bar takes the Y of its row's expander, while all X values stay
				// as they are, so the scheduled times do not move. Positions beyond the last row
				// would index past the list.
				oldY = ((Spaltenobjekt)spaltenobjekte[i]).KreuzLocation.Y; //Y von der entspr. Spalte holen

				//hier die DrawObjects dem locY anpassen
				g.DrawObject.boundingRect = 
					new Rectangle(
					new Point(g.DrawObject.boundingRect.Location.X , oldY) , 
					g.DrawObject.boundingRect.Size );
				// The RZRect and DZRect areas follow the bounding rectangle's new Y, keeping their
				// own X and size.
				g.DrawObject.RZRect = 
					new Rectangle(
					new Point(g.DrawObject.RZRect.Location.X , g.DrawObject.boundingRect.Location.Y ) , 
					g.DrawObject.RZRect.Size );
				g.DrawObject.DZRect = 
					new Rectangle(
					new Point(g.DrawObject.DZRect.Location.X , g.DrawObject.boundingRect.Location.Y ) , 
					g.DrawObject.DZRect.Size );

				i++;
			}

			Spaltenobjekt s1;

            // Pfeilobjekt aktualisieren
            foreach (Bedingungspfeile b in pfeilobjekte)
            {
                //Spaltenobjekt der Ressource holen
                s1 = (Spaltenobjekt)spaltenobjekte[b.SourceDrawObjectID];

                // Each arrow is rebuilt from its two draw objects. Its source ID is also used as
                // the row index, so IDs must match row positions.
                b.CreatePfeil(this.FindDrawObjectByID(b.SourceDrawObjectID),this.FindDrawObjectByID(b.DestinationDrawObjectID), s1);
            }
		}

        /// <summary>
        /// Linear search over the current positions; the first match wins, and null comes back when
        /// no draw object has that ID.
        /// </summary>
        private DrawObject FindDrawObjectByID(int ID)
        {
            foreach (GrobplanungPosition gP in this.zeichenobjekte)
                if(gP.DrawObject.ID == ID)
                    return gP.DrawObject;
            
            return null;
        }

        #endregion

        #region >> ZoomIn , ZoomOut <<

        /// <summary>
        /// Vergrößert die Timescaleview um einen Wert
        /// </summary>
        public void ZoomIn() 
        {
            if (this.planung == null)
                return;
            // The cap of 16 stops the bitmap width at 16 times the panel width.
            if (this.zoomfaktor >= 16)
                return;

            this.zoomfaktor *= 2;
            // LoadGraphics runs first so ImageDraw already has the new width that the converter
            // lays the plan out on; the static ID counter is reset before each conversion in every
            // path here.
            this.LoadGraphics();
            DrawObject.laufID = 0;
            GraphicsConverter gConverter = new GraphicsConverter(this.planung);
            gConverter.ConvertToGraphicObjects(this.ImageDraw.Size, true);

            // Only positions, time marks and breaks are replaced; the existing rows and arrows are
            // kept and then realigned by ReorganizeObjects.
            this.zeichenobjekte = gConverter.Planung.Positionen;
            this.zeitobjekte = gConverter.Zeitobjekte;
            this.unterbrechungsobjekte = gConverter.Unterbrechungsobjekte;

            this.ReorganizeObjects();
            // The second LoadGraphics gives fresh bitmaps sized to the reorganized rows and
            // triggers the redraw.
            this.LoadGraphics();

        } //public void ZoomIn()

        /// <summary>
        /// Verkleinert die Timescaleview um einen Wert
        /// </summary>
        public void ZoomOut() 
        {
            if (this.planung == null)
                return;
            if (this.zoomfaktor == 1)
                return;

            // Halving from a power of two stops at 1 because of the check above.
            this.zoomfaktor = (zoomfaktor / 2);
            this.LoadGraphics();
            DrawObject.laufID = 0;
            GraphicsConverter gConverter = new GraphicsConverter(this.planung);
            gConverter.ConvertToGraphicObjects(this.ImageDraw.Size, true);

            this.zeichenobjekte = gConverter.Planung.Positionen;
            this.zeitobjekte = gConverter.Zeitobjekte;
            this.unterbrechungsobjekte = gConverter.Unterbrechungsobjekte;

            // The offset is clamped to the narrower bitmap. Going from zoom 4 to 2 with a
            // 248-pixel panel gives a 496 bitmap and a limit of 248, so an offset of 600 becomes
            // 248. The OffsetX setter widens or narrows the bar's Maximum before Value is set.
            int maxOffsetX = Math.Max(0, this.ImageDraw.Width - this.panelDraw.Width);
            if (this.OffsetX > maxOffsetX)
            {
                this.OffsetX = maxOffsetX;
                hScrollBar1.Value = maxOffsetX;
            }

            this.ReorganizeObjects();
            this.LoadGraphics();
        } //public void ZoomOut()

        #endregion

		#region >> Aufgabe: Pure Visualisation <<

		/// <summary>
		/// die Visualiaition wird Datenbankunabhängig durchgeführt
		/// Die Planung wird also durch PlanenVorwärts... etc. vorher 
		/// festgelegt, um dann hier Visualisiert zu werden !!!
		/// </summary>
		public Grobplanung Visualisieren(PPS.Fertigungsaufträge.Fertigungsauftrag fa,
                                              bool vorwärts,
                                              DateTime datum,
                                              Grobplanung gp)
		{
			this.planung = gp;
          
            // Old positions are deleted and all lists cleared before scheduling, and the zoom goes
            // back to 1 so the converter works on a bitmap one panel wide.
            foreach ( GrobplanungPosition g in planung.Positionen ) g.Delete();
            
            this.zeichenobjekte.Clear();
            this.pfeilobjekte.Clear();
            this.zeitobjekte.Clear();
            this.spaltenobjekte.Clear();
			this.zoomfaktor = 1;
			this.LoadGraphics();

			DrawObject.laufID = 0;
			//Terminierung durchführen
			if(vorwärts == true)
			{
                planung.Typ = PPS.Planung.Kapazitätsplanung.Planungstyp.vorwärts;
				Vorwärtsterminierung vT = new Vorwärtsterminierung(fa , datum , planung );
				this.planung = vT.Planung;
			}
			else if(vorwärts == false)
			{
                planung.Typ = PPS.Planung.Kapazitätsplanung.Planungstyp.rückwärts;
				Rückwärtsterminierung rT = new Rückwärtsterminierung( fa , datum , planung );
				this.planung = rT.Planung;
			}
			
			//GrobplanungPositionen in ZeichenObjeckte umwandeln
			GraphicsConverter gConvert = new GraphicsConverter(gp);
            // False here, where zoom and resize pass true; rows and arrows are taken from this
            // conversion only in the two display paths.
            gConvert.ConvertToGraphicObjects(this.ImageDraw.Size, false);
            this.zeichenobjekte = planung.Positionen;
            this.zeitobjekte = gConvert.Zeitobjekte;
            this.spaltenobjekte = gConvert.Spaltenobjekte;
            this.pfeilobjekte = gConvert.Pfeilobjekte;
            this.unterbrechungsobjekte = gConvert.Unterbrechungsobjekte;

			this.ReorganizeObjects();
			// The view returns to the top-left corner before the final bitmap rebuild; the
			// scheduled plan is returned to the caller.
			this.OffsetX = 0;
			this.OffsetY = 0;
			LoadGraphics();

			return this.planung;
		} //public Grobplanung Visualisieren(...)

		#endregion

		#region >> Aufgabe: geplanten Auftrag anzeigen <<
		/// <summary>
		/// geplanten Auftrag aus der Datenbank laden und darstellen
		/// </summary>
		public void GeplantenAuftragAnzeigen(Grobplanung gp)
		{
			// Shows an already scheduled plan: no scheduling and no deleting of positions, and the
			// lists are replaced rather than cleared.
			this.planung = gp;
			this.zoomfaktor = 1;
			this.LoadGraphics();

			DrawObject.laufID = 0;
			//GrobplanungPositionen in ZeichenObjeckte umwandeln
			GraphicsConverter gConvert = new GraphicsConverter(gp);
			gConvert.ConvertToGraphicObjects(this.ImageDraw.Size , false);

            this.zeichenobjekte = planung.Positionen;
			this.zeitobjekte = gConvert.Zeitobjekte;
			this.spaltenobjekte = gConvert.Spaltenobjekte;
			this.pfeilobjekte = gConvert.Pfeilobjekte;
			this.unterbrechungsobjekte = gConvert.Unterbrechungsobjekte;

			ReorganizeObjects();

			this.OffsetX = 0;
			this.OffsetY = 0;
			LoadGraphics();
		}
		#endregion

		#region >> löscht alle Vorgänge vom GraphicPanel <<
		/// <summary>
		/// The plan itself is kept; with no rows left, LoadGraphics sizes the bitmaps to the panel,
		/// so an empty area is shown.
		/// </summary>
		public void Clear()
		{
            this.zeichenobjekte.Clear();
            this.pfeilobjekte.Clear();
            this.zeitobjekte.Clear();
            this.spaltenobjekte.Clear();
            this.LoadGraphics();
            this.Refresh();
		}
		#endregion

		#region >> MouseMove Drawing Panel <<
		private void panelDraw_MouseMove( object sender, MouseEventArgs e )
		{
			bool bTooltip = false;

            if (this.zeichenobjekte == null) 
                return;

            foreach (GrobplanungPosition gO in this.zeichenobjekte)
            { 
                if (gO != null)
                {
					// The mouse position is moved into bitmap coordinates with both offsets; the
					// first position hit supplies the tooltip.
					if(gO.DrawObject.HitTest(new Point(e.X + OffsetX, e.Y + OffsetY)))
					{
						this.toolTip.SetToolTip( this.panelDraw , gO.ToolTipText );
						this.toolTip.ShowAlways = true;
                        bTooltip = true;
						break;
					}
				} 
			} // foreach()

            // Passing null removes the tooltip when the pointer is over no bar.
            if ( bTooltip == false ) 
				this.toolTip.SetToolTip( this.panelDraw , null);
		}
		#endregion

		#region >> Resize Event <<

		private void ScrollablePictureBox_Resize( object sender , EventArgs e )
		{
			// Falls vorher ein Auftrag angezeigt wurde muss er auch wieder neu
			// konvertiert und angezeigt werden
			this.LoadGraphics();

			if ( this.planung == null ) 
                return;
			if ( this.planung.Positionen.Count == 0 ) 
                return;
            // Requires the control to sit on a form; a minimized form skips the conversion.
            if (this.ParentForm.WindowState == FormWindowState.Minimized) 
                return;

			DrawObject.laufID = 0;
			GraphicsConverter gConvert = new GraphicsConverter(planung);
			// The plan is converted again at the new width, keeping the current rows and arrows as
			// zoom does, then realigned and redrawn.
			gConvert.ConvertToGraphicObjects( this.ImageDraw.Size , true );
			
			this.zeichenobjekte = gConvert.Planung.Positionen;
			this.zeitobjekte = gConvert.Zeitobjekte;
			this.unterbrechungsobjekte = gConvert.Unterbrechungsobjekte;

			this.ReorganizeObjects();
			this.LoadGraphics();
		}
		#endregion

		#endregion
	}
}
