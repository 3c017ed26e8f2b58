/*
 * Represents one bar in a planning chart: a rectangle placed at the resource row's y plus an
 * offset, with fill color, label, tooltip and the IDs of its booking, order and header. Draw
 * paints it shifted by the view offset, with a red frame and red top and bottom strips for the
 * Angebot order type and the instance frame pen otherwise. Dragging moves only X: BeginDrag
 * records the old X and the grab offset, Drag moves the bar, EndDrag reports whether X changed,
 * and UndoDragging restores it. Bars created with a non-black frame color ignore all drag calls.
 */
using System;
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte
{
	public class BalkenObjekt : IZeichenobjekt, IDisposable
	{
    /// <summary>
    /// Pen, font, brush and StringFormat are static and shared by every bar; Dispose frees only the
    /// per-instance frame pen.
    /// </summary>
    private static Pen redPen = new Pen(new SolidBrush(Color.Red), 1f);
    private static Font font = new Font("Arial", 8);
    private static SolidBrush sb = new SolidBrush(Color.Black);
    /// <summary>
    /// Created by the first constructor call, with centered, non-wrapping text.
    /// </summary>
    private static StringFormat sf = null;
    
    private Rectangle rect;
    private Pen blackPen;
    private Color color;
    private string bezeichnung;
    private string toolTipText;
    private bool isDragging;
    private Point dragPoint;
    private int ressourcenBelegungsID;
    private PPS.Fertigungsaufträge.Enum.FertigungsauftragTyp fat;
    private int auftragID;
    /// <summary>
    /// X before the current drag, used by EndDrag and UndoDragging.
    /// </summary>
    private int oldX;
    private int yRessourcenObjekt;
    private int ressourcenHeaderID;
    private bool draggable = true;
    private bool disposed;

    public PPS.Fertigungsaufträge.Enum.FertigungsauftragTyp Fertigungsauftragtyp
    {
      get
      {
        return this.fat;
      }
    }

    public int RessourcenBelegungsID
    {
      get
      {
        return this.ressourcenBelegungsID;
      }
    }
		public Rectangle BoundingRectangle 
    {
      get
      {
        return rect;
      }
    }
		
    public string Bezeichnung
    {
      get
      {
        return this.bezeichnung;
      }
    }

    public string ToolTipText
    {
      get
      {
        return this.toolTipText;
      }
    }

    public int AuftragID
    {
      get
      {
        return this.auftragID;
      }
    }

    public int RessourcenHeaderID
    {
      get
      {
        return this.ressourcenHeaderID;
      }
    }

    public System.Drawing.Color Color
    {
      get
      {
        return this.color;
      }
    }

    public BalkenObjekt(int x, int yRessourcenObjekt, int yOffset, int width, int height, Color color, string bezeichnung, string toolTipText, int ressourcenBelegungsID, int ressourcenHeaderID, PPS.Fertigungsaufträge.Enum.FertigungsauftragTyp fat, int auftragID, Color rahmen)
		{
      this.yRessourcenObjekt = yRessourcenObjekt;
      this.ressourcenHeaderID = ressourcenHeaderID;

      // The row's y plus the offset gives the bar's top, e.g. yRessourcenObjekt 100 and yOffset 4
      // give Y 104; yRessourcenObjekt is also kept separately.
      rect = new Rectangle(x, yRessourcenObjekt + yOffset, width, height);

      // Only a black frame color makes the bar draggable.
      if (rahmen == System.Drawing.Color.Black)
      {
        blackPen =  new Pen(System.Drawing.Color.Black, 1f);
        this.draggable = true;
      }
      else
      {
        blackPen =  new Pen(rahmen, 1f);
        this.draggable = false;
      }

      this.color = color;

      this.bezeichnung = bezeichnung;
      this.toolTipText = toolTipText;

      if (sf == null) 
      {
        sf = new StringFormat();
        sf.FormatFlags = StringFormatFlags.NoWrap;
        sf.Alignment = StringAlignment.Center;
        sf.LineAlignment = StringAlignment.Center;
      }
      this.ressourcenBelegungsID = ressourcenBelegungsID;

      this.fat = fat;
      this.auftragID = auftragID;

      this.dragPoint = new Point(0, 0);
    }

    public void Draw(System.Drawing.Graphics g, int offsetX, int offsetY) 
    {
      // Bars with zero or negative width are not drawn.
      if (rect.Width < 1) 
      {
        return;
      }

      // Converts chart coordinates to view coordinates, e.g. rect.X 500 with offsetX 200 draws at
      // 300.
      Rectangle drawRect = new Rectangle(rect.X - offsetX, rect.Y - offsetY, rect.Width, rect.Height);

      using (SolidBrush fill = new SolidBrush(color))
      {
        g.FillRectangle(fill, drawRect);
      }

      g.DrawString(bezeichnung, font, sb, drawRect, sf);

      if (fat == PPS.Fertigungsaufträge.Enum.FertigungsauftragTyp.Angebot) 
      {
        g.DrawRectangle(redPen, drawRect);

        using (SolidBrush redFill = new SolidBrush(redPen.Color))
        {
          // Two-pixel strips along the top and bottom make offer bars stand out more than the
          // one-pixel frame.
          g.FillRectangle(
            redFill, 
            new Rectangle(drawRect.Location, new Size(drawRect.Width, 2))
            );

          g.FillRectangle(
            redFill, 
            new Rectangle(drawRect.Location.X, drawRect.Bottom - 1, drawRect.Width, 2)
            );
        }
      }
      else
      {
        g.DrawRectangle(blackPen, drawRect);
      }
    }

		public bool IsDragging()
		{
			return this.isDragging;
		}

		/// <summary>
		/// Tests against the unshifted rectangle, so the point must be in chart coordinates, not
		/// view coordinates.
		/// </summary>
		public bool HitTest(System.Drawing.Point pt)
		{
			return rect.Contains(pt);
		}

		public void Drag(System.Drawing.Point pt)
		{
      if (! draggable)
      {
        return;
      }

      // Keeps the grab point under the cursor, e.g. grabbed at 320 with rect.X 300 gives
      // dragPoint.X 20, and moving to 350 gives rect.X 330.
      this.rect.X = pt.X - this.dragPoint.X;
		}

    public void Drag(int x)
		{
      if (! draggable) 
      {
        return;
      }

      this.rect.X = x - this.dragPoint.X;
		}

    public void BeginDrag(Point pt)
    {
      if (! draggable) 
      {
        return;
      }

      this.oldX = this.rect.X;

      dragPoint.X = pt.X - this.rect.X;
      
      this.isDragging = true;
    }

    public bool EndDrag()
    {
      if (! draggable) 
      {
        return (false);
      }

      this.isDragging = false;
      // Returns true only if the bar ended at a different X than where BeginDrag found it.
      return (this.oldX != this.rect.X);
    }

    public void UndoDragging()
    {
      if (! draggable) 
      {
        return;
      }

      this.rect.X = this.oldX;
    }

    public int YRessourcenObjekt
    {
      get
      {
        return yRessourcenObjekt;
      }
    }

    public void Dispose() 
    {
      if (! this.disposed) 
      {
        // Disposes the frame pen and the brush taken from it, at most once.
        this.blackPen.Brush.Dispose();
        this.blackPen.Dispose();

        this.disposed = true;
      }
    }
  }
}
