/*
 * Lays out a user control of four panels plus two scroll bars and keeps one off-screen bitmap with
 * its Graphics for each of the time, resource and bar areas. OnPaint clears the three images, lets
 * base.OnPaint raise the Paint event for whoever draws into them, then invalidates the panels,
 * whose own Paint handlers copy the finished images to the screen. The images are created lazily
 * on the first paint and rebuilt on each later resize. The scroll handlers store the new position
 * in offsetX or offsetY and repaint at once; the scroll ranges follow the loaded time columns and
 * resource rows.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls
{
	/// <summary>
	/// Drawing ground of the control centre's boards (the plan board PlanGround and the order's
	/// time overview): a corner panel, the time axis on top, the resource column on the left and
	/// the bar area with its scroll bars. The subclass draws in its Paint handler into the
	/// images of the three areas (graphicsZeiten, graphicsRessourcen, graphicsBalken), shifted by
	/// the scroll offsets; the areas then show their images.
	/// </summary>
	public class BaseDrawGround : UserControl
	{
		/// <summary>
		/// panel1 is the corner above the resource column; panel2 is created with zero height below
		/// everything.
		/// </summary>
		protected Panel panel1;
		protected Panel panel2;
		protected Panel panelZeit;
		protected Panel panelDraw;
		protected Panel panelRessourcen;
		protected HScrollBar hScrollBar;
		protected VScrollBar vScrollBar;
		protected ToolTip toolTip = new ToolTip();

		/// <summary>
		/// Plain ArrayLists; ScrollbereichSetzen reads only the ZeitObjekt and RessourcenObjekt
		/// entries and skips any other element type.
		/// </summary>
		protected ArrayList ressourcenObjekte = new ArrayList();
		protected ArrayList zeitObjekte = new ArrayList();
		protected ArrayList balkenObjekte = new ArrayList();
		protected ArrayList unterbrechungObjekte = new ArrayList();
		protected ArrayList abwesenheitZukunftObjekte = new ArrayList();
		protected ArrayList abwesenheitVergangenheitObjekte = new ArrayList();

		protected Converter converter;
		protected Anzeigemodus.Art anzeigeModus = Anzeigemodus.Art.Tag;
		protected DateTime anzeigeStart;
		/// <summary>
		/// Current scroll positions, set only by the scroll handlers and compared with the
		/// BoundingRectangle values of the drawing objects.
		/// </summary>
		protected int offsetX;
		protected int offsetY;

		/// <summary>
		/// Null until the first paint or LoadGraphics call; each bitmap is exactly the size of its
		/// panel, at least 1 by 1.
		/// </summary>
		protected Bitmap imageBalken;
		protected Bitmap imageZeiten;
		protected Bitmap imageRessourcen;
		protected Graphics graphicsBalken;
		protected Graphics graphicsZeiten;
		protected Graphics graphicsRessourcen;
		protected Pen grayPen = new Pen(new SolidBrush(Color.LightGray), 1F);

		/// <summary>
		/// True by default.
		/// </summary>
		private bool parentWindowFocused = true;

		public BaseDrawGround()
		{
			this.panel1 = new Panel();
			this.panel2 = new Panel();
			this.panelZeit = new Panel();
			this.panelDraw = new Panel();
			this.panelRessourcen = new Panel();
			this.hScrollBar = new HScrollBar();
			this.vScrollBar = new VScrollBar();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();

			// Fixed grid: a 176-pixel left column and a 52-pixel top row, so 176 + 708 = 884 and
			// 52 + 532 = 584, the control's own size. The anchors make the time axis stretch
			// horizontally, the resource column vertically and the bar area both ways.
			this.panel1.Location = new Point(0, 0);
			this.panel1.Size = new Size(176, 52);
			this.panel1.Name = "panel1";
			this.panelZeit.Location = new Point(176, 0);
			this.panelZeit.Size = new Size(708, 52);
			this.panelZeit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.panelZeit.Name = "panelZeit";
			this.panelRessourcen.Location = new Point(0, 52);
			this.panelRessourcen.Size = new Size(176, 532);
			this.panelRessourcen.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom;
			this.panelRessourcen.Name = "panelRessourcen";
			this.panelDraw.Location = new Point(176, 52);
			this.panelDraw.Size = new Size(708, 532);
			this.panelDraw.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;
			this.panelDraw.Name = "panelDraw";
			this.panel2.Location = new Point(0, 584);
			this.panel2.Size = new Size(884, 0);
			this.panel2.Name = "panel2";

			// Docked inside panelDraw, so they lie over the bottom and right edges of the bar
			// image.
			this.hScrollBar.Dock = DockStyle.Bottom;
			this.vScrollBar.Dock = DockStyle.Right;
			this.hScrollBar.SmallChange = 10;
			this.hScrollBar.LargeChange = 80;
			this.vScrollBar.SmallChange = 10;
			this.vScrollBar.LargeChange = 80;
			this.hScrollBar.Scroll += new ScrollEventHandler(hScrollBar_Scroll);
			this.vScrollBar.Scroll += new ScrollEventHandler(vScrollBar_Scroll);
			this.panelDraw.Controls.Add(this.hScrollBar);
			this.panelDraw.Controls.Add(this.vScrollBar);

			this.panelZeit.Paint += new PaintEventHandler(panelZeit_Paint);
			this.panelDraw.Paint += new PaintEventHandler(panelDraw_Paint);
			this.panelRessourcen.Paint += new PaintEventHandler(panelRessourcen_Paint);

			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panelZeit);
			this.Controls.Add(this.panelRessourcen);
			this.Controls.Add(this.panelDraw);
			this.Size = new Size(884, 584);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>The bars drawn on the board.</summary>
		public ArrayList BalkenObjekte
		{
			get { return this.balkenObjekte; }
			set { this.balkenObjekte = value; }
		}

		/// <summary>The columns of the time axis; the horizontal scroll range follows them.</summary>
		public ArrayList ZeitObjekte
		{
			get { return this.zeitObjekte; }
			set
			{
				this.zeitObjekte = value;
				// Recomputes the horizontal range right away; setting BalkenObjekte or the other
				// lists leaves the ranges as they are.
				this.ScrollbereichSetzen();
			}
		}

		public ArrayList UnterbrechungObjekte
		{
			get { return this.unterbrechungObjekte; }
			set { this.unterbrechungObjekte = value; }
		}

		public ArrayList AbwesenheitZukunftObjekte
		{
			get { return this.abwesenheitZukunftObjekte; }
			set { this.abwesenheitZukunftObjekte = value; }
		}

		public ArrayList AbwesenheitVergangenheitObjekte
		{
			get { return this.abwesenheitVergangenheitObjekte; }
			set { this.abwesenheitVergangenheitObjekte = value; }
		}

		/// <summary>The rows of the resource column.</summary>
		public ArrayList RessourcenObjekte
		{
			// No setter: callers fill this list in place, and the vertical range only follows it
			// on the next LoadGraphics or ZeitObjekte assignment.
			get { return this.ressourcenObjekte; }
		}

		/// <summary>The time at the left edge of the time axis.</summary>
		public DateTime AnzeigeStart
		{
			get { return this.anzeigeStart; }
			set { this.anzeigeStart = value; }
		}

		/// <summary>Hour, day or week per column.</summary>
		public Anzeigemodus.Art AnzeigeModus
		{
			get { return this.anzeigeModus; }
			set { this.anzeigeModus = value; }
		}

		public int PanelDrawWidth
		{
			get { return this.panelDraw.Width; }
		}

		/// <summary>False while the board's window has opened a dialog of its own.</summary>
		public bool ParentWindowFocused
		{
			get { return this.parentWindowFocused; }
			set { this.parentWindowFocused = value; }
		}

		/// <summary>
		/// Makes the images of the three areas in the areas' current sizes and sets the scroll
		/// ranges to the rows and columns loaded.
		/// </summary>
		protected void LoadGraphics()
		{
			// NeuesBild disposes the old image and Graphics before the out argument overwrites the
			// field.
			this.imageBalken = NeuesBild(this.panelDraw, this.imageBalken, this.graphicsBalken, out this.graphicsBalken);
			this.imageZeiten = NeuesBild(this.panelZeit, this.imageZeiten, this.graphicsZeiten, out this.graphicsZeiten);
			this.imageRessourcen = NeuesBild(this.panelRessourcen, this.imageRessourcen, this.graphicsRessourcen, out this.graphicsRessourcen);
			this.ScrollbereichSetzen();
		}

		private static Bitmap NeuesBild(Panel panel, Bitmap alt, Graphics altGraphics, out Graphics graphics)
		{
			if (altGraphics != null)
				altGraphics.Dispose();
			if (alt != null)
				alt.Dispose();
			// Bitmap rejects a width or height of 0, which a panel can have when the control is
			// shrunk, so each side is at least 1.
			Bitmap bild = new Bitmap(Math.Max(1, panel.Width), Math.Max(1, panel.Height));
			graphics = Graphics.FromImage(bild);
			return bild;
		}

		/// <summary>
		/// Uses the right-most column edge and the lowest row edge as content size. Maximum never
		/// drops below offset + LargeChange, so the current position stays inside the range: with
		/// no columns and offsetX 0 the maximum is 80; with a last column ending at 1200 and
		/// offsetX 300 it is 1200.
		/// </summary>
		private void ScrollbereichSetzen()
		{
			int breite = 0;
			foreach (object o in this.zeitObjekte)
			{
				ZeitObjekt z = o as ZeitObjekt;
				if (z != null && z.BoundingRectangle.Right > breite)
					breite = z.BoundingRectangle.Right;
			}
			int höhe = 0;
			foreach (object o in this.ressourcenObjekte)
			{
				RessourcenObjekt r = o as RessourcenObjekt;
				if (r != null && r.BoundingRectangle.Bottom > höhe)
					höhe = r.BoundingRectangle.Bottom;
			}
			this.hScrollBar.Maximum = Math.Max(breite, this.offsetX + this.hScrollBar.LargeChange);
			this.vScrollBar.Maximum = Math.Max(höhe, this.offsetY + this.vScrollBar.LargeChange);
		}

		/// <summary>Clears the images, lets the subclass draw into them and shows them.</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// graphicsBalken stands for all three images, which LoadGraphics always creates
			// together.
			if (this.graphicsBalken == null)
				this.LoadGraphics();
			// Clearing before base.OnPaint means the Paint handlers draw onto empty images and
			// nothing from the previous frame stays visible.
			this.graphicsBalken.Clear(Color.White);
			this.graphicsZeiten.Clear(SystemColors.Control);
			this.graphicsRessourcen.Clear(SystemColors.Control);
			base.OnPaint(e);
			// The panels repaint from the updated images only after being invalidated here.
			this.panelDraw.Invalidate();
			this.panelZeit.Invalidate();
			this.panelRessourcen.Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Before the first paint there is nothing to rebuild; OnPaint creates the images then.
			// Invalidate makes the next paint redraw everything at the new size.
			if (this.graphicsBalken != null)
				this.LoadGraphics();
			this.Invalidate();
		}

		/// <summary>
		/// Draws at 0,0 without scaling; the image already matches the panel size.
		/// </summary>
		private void panelDraw_Paint(object sender, PaintEventArgs e)
		{
			if (this.imageBalken != null)
				e.Graphics.DrawImageUnscaled(this.imageBalken, 0, 0);
		}

		private void panelZeit_Paint(object sender, PaintEventArgs e)
		{
			if (this.imageZeiten != null)
				e.Graphics.DrawImageUnscaled(this.imageZeiten, 0, 0);
		}

		private void panelRessourcen_Paint(object sender, PaintEventArgs e)
		{
			if (this.imageRessourcen != null)
				e.Graphics.DrawImageUnscaled(this.imageRessourcen, 0, 0);
		}

		private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// Refresh paints synchronously, so the board follows the thumb while it is dragged.
			this.offsetX = e.NewValue;
			this.Refresh();
		}

		private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			this.offsetY = e.NewValue;
			this.Refresh();
		}
	}
}
