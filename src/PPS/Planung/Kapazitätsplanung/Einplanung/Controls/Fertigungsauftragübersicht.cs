/*
 * Draws a schedule overview for one production order: a column of resources grouped by work area,
 * a time header, and bars for the order's resource allocations with interruption markers over
 * them. ÜbersichtLaden shows a wait window and sets the view mode in the combo box. It then clears
 * the four object lists, calls LoadGraphics, builds the resource rows from a database query, and
 * has a Converter turn the allocations into bar, time and interruption objects. The Paint handler
 * draws these lists shifted by the scroll offsets. Each mouse move restarts a 200 ms timer, and
 * when it ticks the tooltip is set to the bar under the pointer.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte;
using PPS.Fertigungsaufträge;
using PPS.Ressourcen;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;


namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	/// <summary>
	/// Summary description for Fertigungsauftragübersicht.
	/// </summary>
	public class Fertigungsauftragübersicht : BaseDrawGround
	{
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.FenvitoComboBox cobAnsichtsModus;
		private System.Windows.Forms.Timer moveTimer;
		private PPS.Fertigungsaufträge.Fertigungsauftrag auftrag;
		/// <summary>
		/// Set while ÜbersichtLaden changes the combo box selection in code, so the
		/// SelectedIndexChanged handler returns at once instead of loading again.
		/// </summary>
		private bool isInserting = false;
		/// <summary>
		/// Last pointer position relative to panelDraw, written on each mouse move and read when
		/// the timer ticks.
		/// </summary>
		private Point Mausposition;

		/// <summary>
		/// The combo box items are Anzeigemodus.Art values, so the SelectedIndexChanged handler can
		/// cast SelectedItem back; the box has no selection until ÜbersichtLaden sets it.
		/// </summary>
		public Fertigungsauftragübersicht()
		{
			Mausposition = new Point(0,0);
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			//Anzeigemodi einfüllen
			cobAnsichtsModus.Items.Add(Anzeigemodus.Art.Stunde);
			cobAnsichtsModus.Items.Add(Anzeigemodus.Art.Tag);
			cobAnsichtsModus.Items.Add(Anzeigemodus.Art.Woche);

			this.anzeigeModus = Anzeigemodus.Art.Woche;

		}

		public Fertigungsauftrag Auftrag
		{
			get{return this.auftrag;}
			// Null is accepted and clears the order; any other value must already be simulated.
			set
			{
				// The check runs before the field is assigned, so an order that was not simulated
				// is not stored.
				if (value != null && !value.Simuliert)
					throw new ApplicationException(Sprachtools.Translate("Der Auftrag wurde nicht terminiert oder den Arbeitsgängen wurden keine Zeiten zugeordnet."));
				this.auftrag = value;
			}

		}

		/// <summary>
		/// Stet die Übersicht mit dem aktuell eingestelltem Anzeigemodus wider
		/// </summary>
		public void ÜbersichtLaden()
		{
			this.ÜbersichtLaden(this.anzeigeModus);
		}
		/// <summary>
		/// Stellt die Übersicht mit dem als Parameter übergebenen Anzeigemodus dar.
		/// </summary>
		/// <param name="anzeigeModus">Art.Stunde, Art.Tag oder Art.Woche</param>
		public void ÜbersichtLaden(Anzeigemodus.Art anzeigeModus)
		{
			// The wait window is shown and repainted before loading, because loading runs on the
			// UI thread and the window would not paint otherwise.
			Mandanten.warteWin win = new Mandanten.warteWin("Die Zeitübersicht wird geladen!",false);
			win.timer1.Start();
			win.Show();
			win.Invalidate();
			win.Refresh();

			try
			{
			this.anzeigeModus = anzeigeModus;
			// Flipped around the assignment so the change handler sees true; this relies on the
			// flag being false on entry.
			isInserting = !isInserting;
			this.cobAnsichtsModus.SelectedItem = this.anzeigeModus;
			isInserting = !isInserting;
			// The lists are cleared first so a reload replaces the previous objects rather than
			// adding to them.
			this.ClearData();
			
			this.LoadGraphics();
			// Must run before BalkenFeldFüllen, which builds its Converter from the resource rows
			// filled here.
			this.RessourcenSpalteFüllen();
			this.BalkenFeldFüllen();
			}
			finally
			{
			// The wait window only closes once bDenyClosing is cleared. This runs in a finally
			// block, so the window also closes when a loading step throws.
			win.bDenyClosing = false;
			win.Close();
			}
		}
		private void ClearData()
		{
			this.ressourcenObjekte.Clear();
			this.zeitObjekte.Clear();
			this.balkenObjekte.Clear();
			this.unterbrechungObjekte.Clear();
		}
		/// <summary>
		/// befüllt den ressourcenSpaltePanel
		/// </summary>
		private void RessourcenSpalteFüllen()
		{
			if(this.auftrag == null)
				throw new ApplicationException(Sprachtools.Translate("Der Auftrag muss initialisiert sein!"));

			// Counter is static and shared by every RessourcenObjekt, so it is set back to zero
			// before this load creates its rows.
			RessourcenObjekt.Counter = 0;
			
			string sql = "";

			// Sorting by werkbereichID keeps the rows of one work area together, which the header
			// logic in the loop below depends on.
			sql = "SELECT DISTINCT(rh.ressourcenHeaderID), rh.werkbereichID "+ 
				"FROM ressourcenHeader rh, ressourcenZuordnung rz, ressourcenBelegung rb " +
				"WHERE rh.ressourcenHeaderID = rz.ressourcenHeaderID " +
				"AND rz.ressourcenBelegungsID = rb.ressourcenBelegungsID AND rb.feauid = " + this.auftrag.ID + " ORDER BY rh.werkbereichID, rh.typID ASC";
	
			FenvitoDataTable dt = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, sql);

			// Holds the previous row's work area; starting at 0 means the first row gets a header
			// unless its werkbereichID is 0. Example: work areas 3, 3, 5 give header 3, resource,
			// resource, header 5, resource.
			int z = 0;
			while(!dt.EOF)
			{
				if (z != dt.GetInt32("werkbereichID"))
				{
					this.ressourcenObjekte.Add(new RessourcenObjekt(true, new PPS.Stammdaten.Werkbereich(dt.GetInt32("werkbereichID")).Bezeichnung, null, this.panelRessourcen.Width,dt.GetInt32("werkbereichID")));
				}

				this.ressourcenObjekte.Add(new RessourcenObjekt(false, "", RessourcenFactory.CreateRessource(dt.GetInt32("ressourcenHeaderID")), this.panelRessourcen.Width,dt.GetInt32("werkbereichID")));
				z = dt.GetInt32("werkbereichID");
				dt.Next();
			}
		}

		/// <summary>
		/// befüllt das Balkenfelt
		/// </summary>
		private void BalkenFeldFüllen()
		{
			//Ressourcenbelegungen laden
			ArrayList ressBelegungen = null;				
		
			//Converter instanzieren
			this.converter = new Converter(this.ressourcenObjekte, this.panelDraw.Width);
			
			// When the order has no allocations, the lists stay empty from ClearData and
			// AnzeigeStart keeps its previous value.
			ressBelegungen = RessourcenbelegungsLoader.LoadRessourcenbelegung(this.auftrag.ID);
			if(ressBelegungen.Count != 0)
			{
				this.converter.ConvertPositionen2BalkenObjekten(ressBelegungen, anzeigeModus, false);
				this.BalkenObjekte = this.converter.BalkenObjekte;
				ArrayList feiertage = new ArrayList();
				// The holidays returned here feed ConvertTimespan2ZeitObjekten, so this call must
				// come first.
				this.converter.CreateUnterbrechungsobjekte(out feiertage);
				this.converter.ConvertTimespan2ZeitObjekten(anzeigeModus, feiertage);
				this.UnterbrechungObjekte = this.converter.UnterbrechungObjekte;
				this.ZeitObjekte = this.converter.ZeitObjekte;
				this.AnzeigeStart = this.converter.AnzeigeStart;
			}
		}


		private void Fertigungsauftragübersicht_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Bounding rectangles are in absolute coordinates, so visibility is tested against the
			// viewport shifted by the offsets, and drawing subtracts them. Example: a row whose
			// bottom is 120 with offsetY 40 gets its line at y 80.
			Rectangle offsetrectangleDraw = new Rectangle(this.offsetX, this.offsetY, this.panelDraw.Width,this.panelDraw.Height);
			Rectangle offsetrectangelZeit = new Rectangle(this.offsetX, 0, this.panelZeit.Width,this.panelZeit.Height);
			

			foreach (RessourcenObjekt r in this.ressourcenObjekte)
			{
				r.Draw(this.graphicsRessourcen, 0, this.offsetY);
				// Horizontal grid line under each resource row, across the whole bar image.
				this.graphicsBalken.DrawLine(this.grayPen, new Point(0, r.BoundingRectangle.Bottom-this.offsetY), new Point(this.imageBalken.Width, r.BoundingRectangle.Bottom-this.offsetY));
			}

			foreach(ZeitObjekt z in this.zeitObjekte)
			{
				// prüfen ob das Zeitobjekt zeichenwürdig ist!
				if (offsetrectangelZeit.IntersectsWith(z.BoundingRectangle))
				{
					z.Draw(this.graphicsZeiten, this.offsetX, 0);
					// Vertical grid line at the right edge of each visible time cell.
					this.graphicsBalken.DrawLine(this.grayPen, new Point(z.BoundingRectangle.Right-this.offsetX, 0), new Point(z.BoundingRectangle.Right-this.offsetX, this.imageBalken.Height));
				}
			}

			// Bars are drawn after the grid lines, and interruptions after the bars, so each layer
			// paints over the one before.
			foreach (BalkenObjekt bo in balkenObjekte)
			{
				// prüfen, ob das Balkenobjekt zeichenwürdig ist
				if (offsetrectangleDraw.IntersectsWith(bo.BoundingRectangle))
				{
					bo.Draw(this.graphicsBalken, this.offsetX, this.offsetY);
				}
			}

			foreach (UnterbrechungObjekt uo in unterbrechungObjekte)
			{
				if (offsetrectangleDraw.IntersectsWith(uo.BoundingRectangle))
				{
					uo.Draw(this.graphicsBalken, this.offsetX, this.offsetY);
				}
			}
		}

		/// <summary>
		/// Each move stops and restarts the timer, so Tick fires only after the pointer has rested
		/// for the 200 ms interval.
		/// </summary>
		private void panelDraw_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//Timer zurücksetzen
			this.moveTimer.Enabled = false;

			//Mausposition merken
			this.Mausposition.X = e.X;
			this.Mausposition.Y = e.Y;
			
			// Timer neu starten
			this.moveTimer.Start();
		}

		private void moveTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopped at once so the tooltip lookup runs a single time per pause.
			this.moveTimer.Enabled = false;
			// prüfen, ob die Mausposition über einem BalkenObjekt-Bereich ist
			Point absMaus = new Point(Mausposition.X + this.offsetX, Mausposition.Y + this.offsetY);
			bool b = false;
			// The first bar that is hit supplies the tooltip; later overlapping bars are not
			// checked.
			foreach (BalkenObjekt bo in this.balkenObjekte)
			{
				if (bo.HitTest(absMaus))
				{
					toolTip.SetToolTip(this.panelDraw, bo.ToolTipText);
					toolTip.ShowAlways = true;
					b = true;
					break;
				}
			}
			// Removes the tooltip when the pointer rests outside every bar.
			if (!b)
				toolTip.SetToolTip(this.panelDraw, null);
			this.Refresh();
		}

		private void cobAnsichtsModus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.isInserting)
				return;
			// Without a simulated order the mode change is refused with a notification, and
			// nothing is reloaded.
			if (this.auftrag == null || !this.auftrag.Simuliert)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Der Auftrag wurde nicht terminiert oder den Arbeitsgängen wurden keine Zeiten zugeordnet."));
				return;
			}
			this.anzeigeModus = (Anzeigemodus.Art)cobAnsichtsModus.SelectedItem;

			this.ÜbersichtLaden(this.anzeigeModus);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cobAnsichtsModus = new WindowsControlLibrary.FenvitoComboBox();
			this.moveTimer = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelZeit
			// 
			this.panelZeit.Size = new System.Drawing.Size(708, 52);
			// 
			// panelDraw
			// 
			this.panelDraw.Location = new System.Drawing.Point(176, 52);
			this.panelDraw.Size = new System.Drawing.Size(708, 532);
			this.panelDraw.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelDraw_MouseMove);
			// 
			// panelRessourcen
			// 
			this.panelRessourcen.Location = new System.Drawing.Point(0, 52);
			this.panelRessourcen.Size = new System.Drawing.Size(176, 532);
			// 
			// cobAnsichtsModus
			// 
			this.cobAnsichtsModus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAnsichtsModus.Location = new System.Drawing.Point(8, 16);
			this.cobAnsichtsModus.Name = "cobAnsichtsModus";
			this.cobAnsichtsModus.Size = new System.Drawing.Size(160, 21);
			this.cobAnsichtsModus.TabIndex = 13;
			this.cobAnsichtsModus.SelectedIndexChanged += new System.EventHandler(this.cobAnsichtsModus_SelectedIndexChanged);
			// 
			// moveTimer
			// 
			this.moveTimer.Interval = 200;
			this.moveTimer.Tick += new System.EventHandler(this.moveTimer_Tick);
			// 
			// Fertigungsauftragübersicht
			// 
			this.Controls.Add(this.cobAnsichtsModus);
			this.Name = "Fertigungsauftragübersicht";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Fertigungsauftragübersicht_Paint);
			this.Controls.SetChildIndex(this.cobAnsichtsModus, 0);
			this.Controls.SetChildIndex(this.panel2, 0);
			this.Controls.SetChildIndex(this.panelRessourcen, 0);
			this.Controls.SetChildIndex(this.panelDraw, 0);
			this.Controls.SetChildIndex(this.panelZeit, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
