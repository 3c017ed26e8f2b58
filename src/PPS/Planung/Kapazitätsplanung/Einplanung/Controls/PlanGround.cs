/*
 * Draws and drives the capacity planning board: resource rows down the left, a time scale along
 * the top, and job and absence bars in a scrollable drawing panel. A load (LadenStarten to Laden)
 * clears the bar, row, break and time lists, rebuilds the resource rows from a ressourcenHeader
 * query, and then has a Converter turn occupancy records, absences, breaks and holidays into
 * drawable objects. Paint draws only the objects that meet the visible rectangle, shifted by
 * offsetX/offsetY. The mouse handlers share isDragMode, wurdeVerschoben and the selected bar:
 * MouseDown starts a drag or opens the context menu, MouseMove drags or arms a hover timer, and
 * MouseUp replans through CollisionDetector or Umplaner. Menu actions that change data reload the
 * whole board afterwards.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte;
using PPS.Stammdaten;
using PPS.Ressourcen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using System.ComponentModel;
using WindowsControlLibrary.SpecialControls;
using Betriebskalender;
using Fenvito.Globalization;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	/// <summary>
	/// Zeichenoberfläche der Plantafel.
	/// </summary>
	public class PlanGround : PPS.Planung.Kapazitätsplanung.Einplanung.Controls.BaseDrawGround
	{
		#region Membervariablen

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.ContextMenu cmRightClick;
		private System.Windows.Forms.MenuItem miFarbe;
		private System.Windows.Forms.MenuItem miAusplanen;
		private System.Windows.Forms.MenuItem miRessourceAusplanen;
		private System.Windows.Forms.MenuItem miVerschieben;
		private System.Windows.Forms.MenuItem miArbeitsgangVerschieben;


		private System.Windows.Forms.MenuItem miZeitübersicht;

		// Aktuelle Mausposition im Member speichern
		private Point Mausposition = new Point(0, 0);

		private Plantafel plantafel = null;
		/// <summary>
		/// Draws the vertical "now" line in Paint.
		/// </summary>
		private Pen redPen = null;

		/// <summary>
		/// Restricts the resource query and the occupancy load to one Werkbereich; zero or less
		/// adds no restriction.
		/// </summary>
		private int WerkbereichID = 0;

		// Mit Hilfe dieser Membervariable wird im Move-Event überprüft, ob eine Verschiebung der Box zufolge einer
		// Mausbewegung bei gehaltener Maustaste stattfindet.
		private bool isDragMode = false;

		/// <summary>
		/// Bar picked by the last right-click, or by SwitchBalkenobjekte. Every context menu
		/// handler reads its order and occupancy IDs from here.
		/// </summary>
		private PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt balkenObjekt;

		/// <summary>
		/// Hides the search arrow again: it runs 3000 ms after a Goto method enables it, and its
		/// Tick clears pfeilObjekt.
		/// </summary>
		private System.Windows.Forms.Timer timerPfeil;
		/// <summary>
		/// Debounces hover tooltips: every MouseMove outside a drag restarts this 500 ms timer, so
		/// the tooltip lookup runs only after the mouse rests.
		/// </summary>
		private System.Windows.Forms.Timer moveTimer;

		/// <summary>
		/// Arrow marking the bar found by a Goto method; Paint draws it last, so it sits above all
		/// bars.
		/// </summary>
		private PfeilObjekt pfeilObjekt = null;
		/// <summary>
		/// When true, dragging one bar drags every bar of the same order, and MouseUp replans the
		/// whole order through Umplaner instead of a single occupancy.
		/// </summary>
		private bool aufträgeKomplettVerschieben;
		/// <summary>
		/// Set by the first MouseMove while a bar is held; MouseUp uses it to tell a plain click
		/// from a real drag, and resets it.
		/// </summary>
		private bool wurdeVerschoben;

		/// <summary>
		/// Shift display switch: Paint draws break objects only when it is set, and Laden builds
		/// breaks instead of a plain holiday list.
		/// </summary>
		private bool loadSchicht;
		private bool loadAbwesenheitenZukunft;
		private bool loadAbwesenheitenVergangenheit;

		/// <summary>
		/// Tracks which absence sets the Converter has already built, so CreateAbwesenheiten skips
		/// repeated loads; Laden resets it and rebuilds the same sets.
		/// </summary>
		private bool abwesenheitZukunftObjekteGeladen;

		/// <summary>
		/// The display switches below can only be written; Paint, Laden and MouseUp read them on
		/// their next run.
		/// </summary>
		public bool AufträgeKomplettVerschieben
		{
			set{this.aufträgeKomplettVerschieben = value;}
		}
		public bool LoadSchicht
		{
			set{this.loadSchicht = value;}
		}
		public bool LoadAbwesenheitenZukunft
		{
			set{this.loadAbwesenheitenZukunft = value;}
		}
		public bool LoadAbwesenheitenVergangenheit
		{
			set{this.loadAbwesenheitenVergangenheit = value;}
		}
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private bool abwesenheitVergangenheitObjekteGeladen;
		private int cnt = 0;
		/// <summary>
		/// Own copy of the StrukturTyp values to show, filled by LoadPlanGround, so the caller's
		/// list can change without affecting reloads.
		/// </summary>
		private ArrayList ressourcenFilter = new ArrayList();
		/// <summary>
		/// Start date of the last load, reused by the parameterless LadenStarten that the menu
		/// handlers call.
		/// </summary>
		private DateTime von;

		#endregion



        #region Konstuktoren

        /// <summary>
        /// Konstruktor
        /// </summary>
        public PlanGround()
        {
            // Benötigt für Windows-Formulardesigner
            this.InitializeComponent();

			// grayPen draws the row and column grid lines in Paint; redPen draws the current time.
			this.grayPen = new Pen(new SolidBrush(Color.LightGray), 1F);
			this.redPen = new Pen(new SolidBrush(Color.Red), 1F);
			// Wired here rather than in the designer section, so DragAndDropEntfernen can unhook
			// MouseUp and MouseMove later.
			this.panelDraw.MouseUp += new MouseEventHandler(panelDraw_MouseUp);
			this.panelDraw.MouseMove += new MouseEventHandler(panelDraw_MouseMove);
			this.panelDraw.MouseDown += new MouseEventHandler(panelDraw_MouseDown);

			this.Mausposition = new Point ( 0, 0 );

			// Keeps a bar tooltip open for 20 seconds, long enough for the multi-bar texts that
			// moveTimer_Tick joins.
			this.toolTip.AutoPopDelay = 20 * 1000;
        }



		#endregion



		#region Eigenschaften

		/// <summary>
		/// Setzen und auslesen der Planungstafel, die die Planungsoberfläche darstellt.
		/// </summary>
		public PPS.Planung.Kapazitätsplanung.Einplanung.Plantafel Plantafel
		{
			get {return this.plantafel;}
			set {this.plantafel = value;}
		}

		#endregion



        #region Methoden

        /// <summary>
        /// Erstellt das Planungsraster mit den Infomationen aus den Ressourcenratern.
        /// </summary>
        private void ÜbersichtLaden()
        {
			// Lets Werkbereich serve repeated lookups from a cache while the rows are built; the
			// finally turns caching off again even when row building throws.
			Werkbereich.CacheDataFromDB = true;
            try
            {
                this.LoadGraphics();
				this.RessourcenSpalteFüllen();

				// Lays the scrollbars along the bottom and right edges of the drawing panel, each
				// shortened by the other's thickness so they do not overlap in the corner.
				this.hScrollBar.SetBounds(0, this.panelDraw.Height - this.hScrollBar.Height, this.panelDraw.Width - this.vScrollBar.Width, this.hScrollBar.Height);
				this.vScrollBar.SetBounds(this.panelDraw.Width - this.vScrollBar.Width, 0, this.vScrollBar.Width, this.panelDraw.Height - this.hScrollBar.Height);
            }
            finally
            {
				Werkbereich.CacheDataFromDB = false;
            }
        }

		/// <summary>
		///  füllt die Spalte der Ressourcen
		/// </summary>
		private void RessourcenSpalteFüllen()
		{
			// Joins the selected types with OR. For example, a filter of Maschine and Arbeitskraft
			// gives "typID = m OR typID = a", where m and a are their enum values.
			string filter = "";
			#region Filter setzen

			for(int i = 0; i < this.ressourcenFilter.Count; i++)
			{
				filter += "typID = " + (int)((StrukturTyp)this.ressourcenFilter[i]);
				
				if((i+1) != this.ressourcenFilter.Count)
				{
					filter += " OR ";
				}
			}

			string werkbereich = "";
			if(WerkbereichID > 0)
			{
				werkbereich = " AND werkbereichID = " + this.WerkbereichID +" ";
			}

			#endregion
			// Sorting by werkbereichID groups the rows, so a header row can be inserted each time
			// the Werkbereich changes while reading.
			string sql = "SELECT ressourcenHeaderID, werkbereichID, ressourcenid, typID FROM ressourcenHeader " +
				"WHERE ( " + filter + " ) " + werkbereich +
				"ORDER BY werkbereichID, typID ASC";

			FenvitoDataTable dt = new FenvitoDataTable(User.Current.Datenbankverbindung, sql);
			// Starts at 0, so the first resource read gets a Werkbereich header row in front of
			// it.
			int currentWBId = 0;

			while(!dt.EOF)
			{
				try
				{
					//						Wenn die Ressource eine Arbeitskraft und ausgeschieden ist, muss sie in der Ressourcenspalte
					//						ausgeblendet werden!

					if(dt.GetInt32("typID") == (int) StrukturTyp.Arbeitskraft && 
						Arbeitskraft.ArbeitskraftAusgeschieden(dt.GetInt32("ressourcenid")))
					{
						dt.Next();
						continue;
					}
					if(currentWBId != dt.GetInt32("werkbereichID"))
					{
						// Header row showing the Werkbereich name; it has no resource and is added
						// once per Werkbereich group.
						ressourcenObjekte.Add(new RessourcenObjekt(
							true,
							Werkbereich.GetWerkbereich(dt.GetInt32("werkbereichID")).Bezeichnung,
							null,
							panelRessourcen.Width,
							dt.GetInt32("werkbereichID")));
					}
					ressourcenObjekte.Add(new RessourcenObjekt(
						false,
						"",
						RessourcenFactory.CreateRessource(dt.GetInt32("ressourcenHeaderID")),
						panelRessourcen.Width,
						dt.GetInt32("werkbereichID")));
					currentWBId = dt.GetInt32("werkbereichID");
					dt.Next();
				}
				catch(Exception ex)
				{
					// The cursor is advanced before anything else, so a failing record cannot make
					// the loop run forever; missing records are skipped silently, and other errors
					// are reported and skipped.
					dt.Next();
					if(!(ex is FenvitoRecordNotFoundException))
					{
						FenvitoEvents.Notification(ex);
					}
				}
			}

			//Graphik neu laden
			this.LoadGraphics();
		}

		/// <summary>
		/// Lädt die Abwesenheiten
		/// </summary>
		public void CreateAbwesenheiten(bool auchVergangenheit)
		{
			// Without a Converter nothing has been loaded yet, so there is nothing to place
			// absences on.
			if(converter == null)
			{
				return;
			}
			// Once the past is loaded both flags are true, so a later request for future absences
			// only returns here. A request that includes the past after only the future was loaded
			// converts again with the past included.
			if((auchVergangenheit && this.abwesenheitVergangenheitObjekteGeladen) ||
				(!auchVergangenheit && this.abwesenheitZukunftObjekteGeladen))
			{
				return;
			}
			converter.ConvertAbwesenheiten2BalkenObjekten(this.anzeigeModus, auchVergangenheit);
			this.abwesenheitZukunftObjekteGeladen = true;
			this.abwesenheitVergangenheitObjekteGeladen = auchVergangenheit;
		}

		/// <summary>
		/// Lädt die Pausen
		/// </summary>
		public void CreateUnterbrechungen()
		{
			// Breaks are built only once per load, because Laden empties this list before each
			// rebuild.
			if(this.unterbrechungObjekte.Count == 0)
			{
				ArrayList list = new ArrayList();
				// The out list receives holidays expressed as shifts; it is not needed here, since
				// only the break objects are taken.
				converter.CreateUnterbrechungsobjekte(out list);
				this.UnterbrechungObjekte = converter.UnterbrechungObjekte;
			}
		}

		/// <summary>
		/// Lädt das Übersichtsraster
		/// </summary>
		/// <param name="anzeigeModus">Art der Anzeige des Rasters (Stunde, Tag, Woche)</param>
		/// <param name="ressourcenFilter">Anzuzeigende Ressourcen</param>
		/// <param name="loading">Raster neu laden oder Alte Position beibehalten</param>
		/// <param name="von">Startdatum des Rasters</param>
		/// <param name="WerkbereichID">Anzuzeigender Werkbereich</param>
		public void LoadPlanGround(Anzeigemodus.Art anzeigeModus, System.Collections.ArrayList ressourcenFilter, bool loading, DateTime von, int WerkbereichID)
		{
			this.anzeigeModus = anzeigeModus;
			this.ressourcenFilter.Clear();
			this.ressourcenFilter.AddRange(ressourcenFilter);
			this.LadenStarten(von, WerkbereichID);
			if(converter != null)
			{
				DateTime jetzt = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
				// Cuts the current time down to the start of its display unit. In hour mode 14:37
				// becomes 14:00, and in day and week mode it becomes midnight, so the scroll lands
				// on a column boundary.
				if(this.anzeigeModus == Anzeigemodus.Art.Stunde)
					jetzt = new DateTime(jetzt.Year, jetzt.Month, jetzt.Day, jetzt.Hour, 0, 0, 0);
				else if(this.anzeigeModus == Anzeigemodus.Art.Tag)
					jetzt = new DateTime(jetzt.Year, jetzt.Month, jetzt.Day, 0, 0, 0, 0);
				else if(this.anzeigeModus == Anzeigemodus.Art.Woche)
					jetzt = new DateTime(jetzt.Year, jetzt.Month, jetzt.Day, 0, 0, 0, 0);

				// If the shown range starts in the future, the current time is not on the board
				// and the scroll position is left alone.
				if(converter.AnzeigeStart > jetzt)
					return;

				if(loading)
				{
					if(converter.AnzeigeStart == DateTime.MinValue)
						return;

					// Clamps to the end of the range, so a board that lies wholly in the past
					// scrolls to its last column.
					if(converter.AnzeigeEnde < jetzt)
						jetzt = converter.AnzeigeEnde;

					TimeSpan ts = jetzt - converter.AnzeigeStart;

					// Converts the elapsed time into pixels with Converter.breite per unit. With a
					// width of 40, 5.5 hours in hour mode gives 220 pixels, and 14 days in week
					// mode gives 14*40/7 = 80 pixels.
					if(this.anzeigeModus == Anzeigemodus.Art.Stunde)
						this.offsetX = (int)(ts.TotalHours * Converter.breite);
					else if(this.anzeigeModus == Anzeigemodus.Art.Tag)
						this.offsetX = (int)(ts.TotalDays * Converter.breite);
					else if(this.anzeigeModus == Anzeigemodus.Art.Woche)
						this.offsetX = (int)(((ts.TotalDays * Converter.breite) / 7));

					this.hScrollBar.Value = this.offsetX;

					this.Refresh();
				}
			}
		}

		/// <summary>
		/// Lädt die Ressourcenübersicht und stellt die Ressourcenbelegung dar.
		/// </summary>
		public void LadenStarten()
		{
			// The dialog is handed to Laden, which advances it and closes it in its finally block,
			// even when loading fails.
			ProgressDialog3 pd = new ProgressDialog3();
			pd.Text = Sprachtools.Translate("Leitstand wird geladen!");
			pd.ShowCancelButton = false;
			pd.Show();
			this.Laden(this.von, pd);
			// Once the board is rebuilt, the owning Plantafel refreshes its undo/redo buttons and
			// list views from the new state.
			if(this.plantafel != null)
			{
				//Bearbeitungen-Anzeige neu setzen
				this.plantafel.UpdateUndoRedoButtons();
			}
			if(this.plantafel != null)
			{
				this.plantafel.UpdateListviews();
			}
		}
		/// <summary>
		/// Stores the start date and Werkbereich for later parameterless reloads, then loads.
		/// </summary>
		public void LadenStarten(DateTime von, int WerkbereichID)
		{
			this.WerkbereichID = WerkbereichID;
			this.von = von;
			this.LadenStarten();
		}

		/// <summary>
		/// Lädt die Ressourcenübersicht und den Planungsraster.
		/// </summary>
		private void Laden(System.DateTime von, ProgressDialog3 pd)
		{
			try
			{
				if(pd != null)
					pd.SetMaximum(5);
				// Remembers which absence sets were shown before the flags are reset, so the
				// reload can rebuild exactly those sets.
				bool loadAbwesenheitZukunftInDieFolgeFall = abwesenheitZukunftObjekteGeladen;
				bool loadAbwesenheitVergangenheitInDieFolgeFall = abwesenheitVergangenheitObjekteGeladen;
				this.abwesenheitZukunftObjekteGeladen = false;
				this.abwesenheitVergangenheitObjekteGeladen = false;

				balkenObjekte.Clear();
				ressourcenObjekte.Clear();
				unterbrechungObjekte.Clear();
				zeitObjekte.Clear();

				// Resets the static row counter before the rows are rebuilt, so the new rows count
				// from zero.
				RessourcenObjekt.Counter = 0;

				//Zeichenoberfläche vorbereiten
				this.ÜbersichtLaden();

				if(pd != null)
					pd.Increment(1);
				this.Refresh();

				// Created after the rows exist, because the Converter takes the freshly built row
				// objects and the panel width to place the bars.
				this.converter = new Converter(this.RessourcenObjekte, this.PanelDrawWidth);

				if(pd != null)
					pd.Increment(1);
				Boolean loadmaschine = false;
				Boolean loadarbeiter = false;
				Boolean loadHilf = false;
				// Turns the type filter into the three flags the occupancy loader expects; types
				// outside these three add no flag.
				for(int i = 0; i < this.ressourcenFilter.Count; i++)
				{
					if((StrukturTyp)ressourcenFilter[i] == StrukturTyp.Arbeitskraft)
						loadarbeiter = true;
					if((StrukturTyp)ressourcenFilter[i] == StrukturTyp.Maschine)
						loadmaschine = true;
					if((StrukturTyp)ressourcenFilter[i] == StrukturTyp.Werkzeug)
						loadHilf = true;
				}

				ArrayList list = RessourcenbelegungsLoader.LoadRessourcenbelegung(von, loadarbeiter, loadmaschine, loadHilf, this.WerkbereichID);

				if(pd != null)
					pd.Increment(1);

				// When no occupancy is found, the bar, row, break and time lists stay as cleared
				// above, and the Converter is not asked for absences, breaks or time columns.
				if(list.Count > 0)
				{
					//RessourcenBelegungen in BalkenObjekte umrechnen
					converter.ConvertPositionen2BalkenObjekten(list, this.anzeigeModus, von);

					if(loadAbwesenheitZukunftInDieFolgeFall)
					{
						this.CreateAbwesenheiten(loadAbwesenheitVergangenheitInDieFolgeFall);
					}

					// The board takes over the Converter's lists. Absences are converted before
					// this point, so they are part of what is taken over.
					this.BalkenObjekte = converter.BalkenObjekte;
					this.AbwesenheitZukunftObjekte = converter.AbwesenheitZukunftObjekte;
					this.AbwesenheitVergangenheitObjekte = converter.AbwesenheitVergangenheitObjekte;

					// Holds whatever days the time columns should mark: holiday shifts from the
					// break builder, or the calendar's holiday list.
					ArrayList feiertageAsSchicht = new ArrayList();
					//Unterbrechungen erstellen
					if(this.loadSchicht)
					{
						//Pausen nur, wenn die Schichten angezeigt werden
						converter.CreateUnterbrechungsobjekte(out feiertageAsSchicht);
						this.UnterbrechungObjekte = converter.UnterbrechungObjekte;
					}
					else
					{
						//Feiertage nur, wenn die Schichten nicht angezeigt werden
						Betriebskalender.Betriebskalender.Betriebskalendar.ResetFeiertagsCache();
						feiertageAsSchicht = Betriebskalender.Betriebskalender.Betriebskalendar.FeiertageList(converter.AnzeigeStart, converter.AnzeigeEnde, Benutzerverwaltung.User.Current.Mandant.DefaultBundID);
					}
					// The time columns are built after the range is known, and they are marked
					// with the holidays gathered above.
					converter.ConvertTimespan2ZeitObjekten(this.anzeigeModus, feiertageAsSchicht);
					this.ZeitObjekte = converter.ZeitObjekte;

					this.AnzeigeStart = converter.AnzeigeStart;

				}
				if(pd != null)
					pd.Increment(1);

			}
			catch(System.Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(pd != null)
					pd.CloseDialog(false);
			}


		}

		/// <summary>
		/// Verplant einen Auftrag der Plantafel.
		/// </summary>
		public bool Einplanen(Anzeigemodus.Art anzeigeModus, ref Fertigungsauftrag fa, Planungstyp pt, Materialplanungstyp mt, FenvitoDate datum, bool unteraufträgeTerminieren, bool dispositionAktualisieren, bool alteRBZverwenden)
		{
			// Stores the display mode and hands the order to an Einplaner starting at the given
			// date; the order is saved only when scheduling succeeds. The return value tells the
			// caller whether it did.
			this.anzeigeModus = anzeigeModus;
			Einplaner einplaner = new Einplaner(ref fa, pt, mt, datum.Date, false, unteraufträgeTerminieren,dispositionAktualisieren, alteRBZverwenden);
			bool erfolgreich = einplaner.EinplanungStarten();
			System.Collections.ArrayList ressBelegungen = einplaner.RessourcenBelegungen;
			if (erfolgreich)
			{
				fa.Save(false, unteraufträgeTerminieren, false);
			}
			return erfolgreich;
		}

		public void DragAndDropEntfernen()
		{
			// Turns the board read-only for planning: the four menu items that replan or unplan
			// are disabled, and bars can no longer be dragged to a new position or dropped. Colour
			// and time overview stay available.
			this.miArbeitsgangVerschieben.Enabled = false;
			this.miAusplanen.Enabled = false;
			this.miRessourceAusplanen.Enabled = false;
			this.miVerschieben.Enabled = false;
			this.panelDraw.MouseUp -= new MouseEventHandler(this.panelDraw_MouseUp);
			this.panelDraw.MouseMove -= new MouseEventHandler(this.panelDraw_MouseMove);
		}

		#endregion



		#region Ereignisbehandlungen

		// Neuzeichnen des Fensters
		private void PlanGround_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Draws in layers: breaks, resource rows with their bottom grid line, time columns
			// with their right grid line, absences, job bars, the red now line and the arrow.
			// Later layers cover earlier ones.
			if(cnt > 0) cnt ++;

			// Both rectangles are in board coordinates, so objects outside the scrolled view are
			// skipped before drawing.
			Rectangle visibleBalkenRect = new Rectangle ( this.offsetX, this.offsetY, this.panelDraw.Width, this.panelDraw.Height );
			Rectangle visibleZeitRect = new Rectangle ( this.offsetX, 0, this.panelZeit.Width, this.panelZeit.Height );

			if ( this.loadSchicht )
			{
				foreach ( UnterbrechungObjekt unterbrechung in this.unterbrechungObjekte )
				{
					if ( visibleBalkenRect.IntersectsWith(unterbrechung.BoundingRectangle) )
						unterbrechung.Draw ( this.graphicsBalken, this.offsetX, this.offsetY );
				}
			}

			foreach ( RessourcenObjekt ressourceObjekt in this.ressourcenObjekte )
			{
				// Rows scroll only vertically, so they get offsetY alone; the time columns below
				// get offsetX alone.
				ressourceObjekt.Draw ( this.graphicsRessourcen, 0, this.offsetY );

				#region Linie am unteren Rand des Ressourcenobjektes zeichnen

				this.graphicsBalken.DrawLine ( this.grayPen, 
					new Point ( 0, ressourceObjekt.BoundingRectangle.Bottom - this.offsetY ), 
					new Point ( this.imageBalken.Width, ressourceObjekt.BoundingRectangle.Bottom - this.offsetY ) );
				#endregion
			}

			foreach ( ZeitObjekt zeitObjekt in this.zeitObjekte )
			{
				if ( visibleZeitRect.IntersectsWith(zeitObjekt.BoundingRectangle) )
				{
					zeitObjekt.Draw ( this.graphicsZeiten, this.offsetX, 0 );

					#region Linie am rechten Rand des Zeitobjektes zeichnen

					this.graphicsBalken.DrawLine ( this.grayPen, 
						new Point ( zeitObjekt.BoundingRectangle.Right - this.offsetX, 0 ), 
						new Point ( zeitObjekt.BoundingRectangle.Right - this.offsetX, this.imageBalken.Height ) );
					#endregion
				}
			}

			if ( this.loadAbwesenheitenZukunft )
			{
				foreach ( PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt balkenObjekt in this.abwesenheitZukunftObjekte )
				{
					if (visibleBalkenRect.IntersectsWith(balkenObjekt.BoundingRectangle) )
						balkenObjekt.Draw ( this.graphicsBalken, this.offsetX, this.offsetY );
				}
			}

			if ( this.loadAbwesenheitenVergangenheit )
			{
				foreach ( PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt balkenObjekt in this.abwesenheitVergangenheitObjekte )
				{
					if (visibleBalkenRect.IntersectsWith(balkenObjekt.BoundingRectangle) )
						balkenObjekt.Draw ( this.graphicsBalken, this.offsetX, this.offsetY );
				}
			}

			foreach ( PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt balkenObjekt in this.balkenObjekte )
			{
				if (visibleBalkenRect.IntersectsWith(balkenObjekt.BoundingRectangle) )
					balkenObjekt.Draw ( this.graphicsBalken,this.offsetX, this.offsetY);
			}

			#region Rote Balken für Zeitpunkt 'jetzt'

			if ( this.converter != null )
			{
				// Same pixel formula as the scroll in LoadPlanGround, using the database clock, so
				// the red line matches the server's time rather than the client's.
				int xPos = 0;
				if ( this.converter.AnzeigeStart < Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime() )
				{
					if ( this.converter.AnzeigeStart == DateTime.MinValue )
						return;

					TimeSpan ts = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime() - this.converter.AnzeigeStart;

					if(this.anzeigeModus == Anzeigemodus.Art.Stunde)
						xPos = (int)(ts.TotalHours * Converter.breite);
					else if(this.anzeigeModus == Anzeigemodus.Art.Tag)
						xPos = (int)(ts.TotalDays * Converter.breite);
					else if(this.anzeigeModus == Anzeigemodus.Art.Woche)
						xPos = (int)(((ts.TotalDays * Converter.breite) / 7));

					this.graphicsBalken.DrawLine(this.redPen, xPos-this.offsetX, 0, xPos-this.offsetX, this.imageBalken.Height);
				}
			}

			#endregion

			#region Auftrag suchen Pfeil

			if ( this.pfeilObjekt != null )
				this.pfeilObjekt.Draw ( this.graphicsBalken, this.offsetX, this.offsetY );
			#endregion
		}

		/// <summary>
		/// Das MouseDown-Ereignis der PanelDraw.
		/// Prüft auf einen Linksklick des Benutzers.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void panelDraw_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int resBelID = 0;
			int auftragID = 0;
			PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt balkenObjekt = null;

			if(e.Button == MouseButtons.Left)
			{
				// Walks the list from the end because later bars are drawn on top, so the first
				// hit is the bar the user sees.
				for(int i = this.balkenObjekte.Count - 1; i >= 0; i--)
				{
					balkenObjekt = (PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt)this.balkenObjekte[i];
					if(balkenObjekt.HitTest(new Point(e.X + this.offsetX, e.Y + this.offsetY)))
					{
						resBelID = balkenObjekt.RessourcenBelegungsID;
						auftragID = balkenObjekt.AuftragID;
						this.isDragMode = true;
						break;
					}
					balkenObjekt = null;
				}

				if(this.isDragMode)
				{
					// Several bars can share one occupancy ID, and in whole-order mode all bars of
					// the order join as well; each gets the grab point so they move together.
					foreach(PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt balken in this.balkenObjekte)
					{
						if(balken.RessourcenBelegungsID == resBelID || (balken.AuftragID == auftragID && this.aufträgeKomplettVerschieben))
						{
							balken.BeginDrag(new Point(e.X + this.offsetX, e.Y + this.offsetY));
						}
					}
				}
			}
			else if(e.Button == MouseButtons.Right)
			{
				// The loop is left on the first hit, so the menu target is the topmost hit bar in
				// the list.
				for(int i = this.balkenObjekte.Count - 1; i >= 0; i--)
				{
					balkenObjekt = (PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt)this.balkenObjekte[i];
					if(balkenObjekt.HitTest(new Point(e.X + this.offsetX, e.Y + this.offsetY)))
					{
						// Clears and hides the hover tooltip, so it does not cover the context
						// menu.
						this.toolTip.SetToolTip(this.panelDraw, "");
						this.toolTip.Hide(this);
						// Kept in the field for the menu handlers, which run after this method
						// returns.
						this.balkenObjekt = balkenObjekt;
						this.cmRightClick.Show(this.panelDraw, new Point(e.X, e.Y));
						resBelID = balkenObjekt.RessourcenBelegungsID;
						auftragID = balkenObjekt.AuftragID;
						break;
					}
					balkenObjekt = null;
				}
			}

			// Tells the Plantafel what was hit; with no hit it passes order 0 and a null bar.
			if ( this.plantafel != null )
				this.plantafel.SetAuftragUndResBelegung ( auftragID, balkenObjekt );
		}

		private void miFarbe_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The transaction is opened before the dialog; Cancel rolls it back, and OK
				// commits the colour before the reload.
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				ColorDialog colorDlg = new ColorDialog();

				if(this.balkenObjekt != null)
					colorDlg.Color = this.balkenObjekt.Color;

				if(colorDlg.ShowDialog() == DialogResult.OK)
				{
					FarbFactory.SetAuftragColor(this.balkenObjekt, colorDlg.Color);
					this.balkenObjekt = null;
					Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
					this.LadenStarten();
				}
				else
				{
					Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				}
			}
			catch(Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();

				MessageBox.Show(Sprachtools.Translate("Bei der Farbveränderung ist ein Fehler aufgetreten! {0}",ex.Message));
			}
		}

		private void miRessourceAusplanen_Click(object sender, System.EventArgs e)
		{
			Fertigungsauftrag fa = null;
			try
			{
				// Looks up the occupancy for this bar's resource; if it no longer exists, the
				// board is stale and is only reloaded.
				RessZusammenfassung rz = new RessZusammenfassung(this.balkenObjekt.RessourcenHeaderID, this.balkenObjekt.RessourcenBelegungsID);

				if(!rz.Found)
				{
					this.balkenObjekt = null;
					this.LadenStarten();
					return;
				}

				// Reuses the order objects the Plantafel already holds, so edits go through the
				// same instance that is open there; other orders are loaded fresh.
				if(this.plantafel != null && this.plantafel.Fertigungsauftrag != null && 
					this.balkenObjekt.AuftragID == this.plantafel.Fertigungsauftrag.ID)
				{
					fa = this.plantafel.Fertigungsauftrag;
				}
				else if(this.plantafel != null && this.plantafel.EinplanAuftrag != null && 
					this.balkenObjekt.AuftragID == this.plantafel.EinplanAuftrag.ID)
				{
					fa = this.plantafel.EinplanAuftrag;
				}
				else
				{
					fa = new Fertigungsauftrag(this.balkenObjekt.AuftragID);
				}
				fa.QueryEditmode();

				String ausplanenmsg;
				String titletext;
				// Workers get a wording about cancelling the assignment; other resources are
				// unplanned from the work step.
				if(rz.Strukturtyp != StrukturTyp.Arbeitskraft)
				{
					ausplanenmsg = Sprachtools.Translate("Soll die Ressource '{0}' aus dem Arbeitsgang ausgeplant werden?", rz.Bezeichnung);
					titletext = Sprachtools.Translate("Ressource ausplanen");
				}
				else
				{
					ausplanenmsg = Sprachtools.Translate("Soll die Zuweisung des Arbeitsgangs an {0} aufgehoben werden?", rz.Bezeichnung);
					titletext = Sprachtools.Translate("Arbeitskraft ausplanen");
				}

				if(MessageBox.Show(ausplanenmsg,
					titletext,MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}

				// The undo entry is built from the summary before the assignment is deleted, while
				// its TechPos, header and processing type are still known.
				RessourcenZuordnungUndoRedo redo = new RessourcenZuordnungUndoRedo(true, rz.TechPosID, rz.RessourcenHeaderID, rz.Bearbeitungstyp);
				PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung.RessourcenzuordnungLöschen(rz.RessourcenHeaderID, rz.RessourcenBelegungsID);

				UndoRedoLog.Log(redo, this.balkenObjekt.AuftragID);

				this.balkenObjekt = null;
				this.LadenStarten();
			}
			catch(Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();

				MessageBox.Show(Sprachtools.Translate("Beim Ausplanen ist ein Fehler aufgetreten! {0}",ex.Message),Sprachtools.Translate("Ausplanen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				// Edit mode is left only for orders not open in an edit form, so an open form
				// keeps its lock.
				if(fa != null && !fa.InEditFormGeladen)
				{
					fa.LeaveEditmode();
				}
			}
		}

		private void miAusplanen_Click(object sender, System.EventArgs e)
		{
			Boolean istAGzugewiesen = true;
			Fertigungsauftrag fa = null;
			try
			{
				if(this.plantafel != null && this.plantafel.Fertigungsauftrag != null && this.balkenObjekt.AuftragID == this.plantafel.Fertigungsauftrag.ID)
				{
					fa = this.plantafel.Fertigungsauftrag;
				}
				else if(this.plantafel != null && this.plantafel.EinplanAuftrag != null && this.balkenObjekt.AuftragID == this.plantafel.EinplanAuftrag.ID)
				{
					fa = this.plantafel.EinplanAuftrag;
				}
				else
				{
					fa = new Fertigungsauftrag(this.balkenObjekt.AuftragID);
				}

				// Only orders that are Terminiert, Ausgesteuert or Abgeschlossen can be unplanned;
				// a dispatched order needs its material disposition removed first.
				if(fa.Status == FertigungsauftragStatus.Disponiert)
				{
					istAGzugewiesen = false;
					throw new ApplicationException(Sprachtools.Translate("Löschen Sie zunächst die Materialdisposition!"));
				}
				if(fa.Status != FertigungsauftragStatus.Terminiert && fa.Status != FertigungsauftragStatus.Ausgesteuert && fa.Status != FertigungsauftragStatus.Abgeschlossen)
				{
					istAGzugewiesen = false;
					throw new ApplicationException(Sprachtools.Translate("{0} hat den Status {1}.\r\nNur Aufträge mit dem Status 'Terminiert', 'Ausgesteuert' und 'Abgeschlossen' können ausgeplant werden.",fa.VolleNummer,fa.Status.Bezeichnung_Translate));
				}

				if(MessageBox.Show(Sprachtools.Translate("Fertigungsauftrag {0} wird ausgeplant. Fortfahren?",fa.VolleNummer),Sprachtools.Translate("Ausplanen"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
				{
					return;
				}
				User.Current.Datenbankverbindung.BeginTransaction();

				fa.QueryEditmode();
				FertigungsauftragStatus newStatus;
				// Unplanning a Terminiert order returns it to Erstellt; Ausgesteuert and
				// Abgeschlossen orders keep their status.
				if(fa.Status == FertigungsauftragStatus.Terminiert)
				{
					newStatus = FertigungsauftragStatus.Erstellt;
				}
				else
				{
					newStatus = fa.Status;
				}
				// Undo data for the occupancies and scheduled work steps is captured before
				// Ausplaner removes them, inside the same transaction as the removal.
				ArrayList undoRedoList = RessourcenBelegungLöschenUndoRedo.GetUndoRedo(
					Ressourcenbelegung.LoadRessourcenbelegung(fa.ID), fa.Status, newStatus, true);
				undoRedoList.AddRange(TerminierterArbeitsgangUndoRedo.GetUndoRedo(TerminierterArbeitsgang.GetTerminierteAGbyAuftrag(fa.ID)));

				UndoRedoLog.Log(undoRedoList, fa.ID);
				Ausplaner.Ausplanen(true, fa);

				this.balkenObjekt = null;
				User.Current.Datenbankverbindung.Commit();
				this.LadenStarten();
			}
			catch (System.IO.FileNotFoundException fex)
			{
				MessageBox.Show(Sprachtools.Translate("Zur Einrichtung des Planungspfades kontaktieren sie bitte ihren Systemadministrator! {0}",fex.Message));
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
			}
			catch(Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				if(istAGzugewiesen)
				{
					MessageBox.Show(Sprachtools.Translate("Beim Ausplanen ist ein Fehler aufgetreten! {0}",ex.Message),Sprachtools.Translate("Ausplanen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					MessageBox.Show(Sprachtools.Translate("Beim Ausplanen ist ein Fehler aufgetreten! {0}",ex.Message),Sprachtools.Translate("Ausplanen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			finally
			{
				if(fa != null && !fa.InEditFormGeladen)
				{
					fa.LeaveEditmode();
				}
			}
		}

		private void miVerschieben_Click(object sender, System.EventArgs e)
		{
			// Only orders held by the Plantafel as EinplanAuftrag are reused here; every other
			// order is loaded by the occupancy's order ID.
			Ressourcenbelegung rb = new Ressourcenbelegung(this.balkenObjekt.RessourcenBelegungsID);

			Fertigungsauftrag fa = null;
			try
			{
				if(this.plantafel != null && this.plantafel.EinplanAuftrag != null && rb.FeAuID == this.plantafel.EinplanAuftrag.ID)
				{
					fa = this.plantafel.EinplanAuftrag;
				}
				else
				{
					fa = new Fertigungsauftrag(rb.FeAuID);
				}

				fa.QueryEditmode();

				using(EinplanungDialog einDlg = new EinplanungDialog(fa.WunschStart, fa.WunschFertig, false, false, false))
				{
					this.ParentWindowFocused = false;
					if(einDlg.ShowDialog() != DialogResult.OK)
					{
						return;
					}
					// A dialog confirmed without a date stops here; the finally still restores
					// focus and edit mode.
					if(einDlg.Datum == null)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Bitte geben Sie ein Datum für die Terminierung an."));
						return;
					}
					
					// Collects every bar of the order, so Umplaner replans the order as a whole
					// from the chosen date.
					ArrayList balken = new ArrayList();

					foreach(BalkenObjekt balkenObjekt in this.balkenObjekte)
					{
						if(balkenObjekt.AuftragID == fa.ID)
						{
							balken.Add(balkenObjekt);
						}
					}
					Umplaner.Umplanen(fa, balken, this.anzeigeStart, this.anzeigeModus, einDlg.Datum.Date, einDlg.Typ, einDlg.MatTyp);
				}
			}
			catch(Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();

				MessageBox.Show(Sprachtools.Translate("Beim Verschieben ist ein Fehler aufgetreten! {0}",ex.Message),Sprachtools.Translate("Umplanen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				this.ParentWindowFocused = true;
				if(fa != null && !fa.InEditFormGeladen)
				{
					fa.LeaveEditmode();
				}
			}
			// Reached after a replan or after an error; the early returns on Cancel or a missing
			// date leave the board as it is.
			this.LadenStarten();
		}
		private void miArbeitsgangVerschieben_Click(object sender, System.EventArgs e)
		{
			Ressourcenbelegung rb = new Ressourcenbelegung(this.balkenObjekt.RessourcenBelegungsID);
			ZeitverschiebungDialog zVDialog = new ZeitverschiebungDialog(rb.DateVon);
			try
			{
				this.ParentWindowFocused = false;

				if(zVDialog.ShowDialog() == DialogResult.OK)
				{
					// Asks for reload and no exceptions, so failures appear as messages and the
					// board refreshes only after success.
					this.RessourcenBelegungVerschieben(rb, zVDialog.Datum, null, true, false);
				}
			}
			finally
			{
				this.ParentWindowFocused = true;
			}
		}

		/// <summary>
		/// Moves one occupancy to a new start through CollisionDetector. Errors are either thrown
		/// or shown to the user, according to throwException. It returns true on success and
		/// reloads the board when reload is set.
		/// </summary>
		internal bool RessourcenBelegungVerschieben(Ressourcenbelegung rb, DateTime start, TechPosRessourcenBelegungZuordnung zuordnung, bool reload, bool throwException)
		{
			try
			{
				string msg;
				// A start in the past either throws or shows a notification. After the
				// notification, processing stops.
				if(start < Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime())
				{
					msg = Fenvito.Globalization.Sprachtools.Translate("Man kann Arbeitsgänge nicht in die Vergangenheit verschieben!");
					if(throwException)
						throw new ApplicationException (msg);
					FenvitoEvents.Notification(msg);
					return false;
				}

				// A null zuordnung is passed from the menu and from drag and drop; the detector
				// receives the Plantafel alongside it.
				CollisionDetector cd = new CollisionDetector(rb, start, this.plantafel, zuordnung);

				ProgressDialog3 pd = new ProgressDialog3();
				pd.Text = Sprachtools.Translate("Umplanung berechnen!");
				pd.ShowCancelButton = false;
				pd.Show();
				// With throwException set, the detector is told not to report errors itself, so
				// the caller's exception carries the failure instead.
				if(!cd.StartCollisionDetection(pd, !throwException))
				{
					if(throwException)
						throw new ApplicationException (Fenvito.Globalization.Sprachtools.Translate("Bei der Umplanung ist ein Fehler aufgetreten!"));
					return false;
				}
			}
			catch(Exception ex)
			{
				if(throwException)
					throw ex;
				MessageBox.Show(Sprachtools.Translate("Umplanung abgebrochen! {0}", ex.Message), Sprachtools.Translate("Umplanen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if(reload)
				this.LadenStarten();
			return true;
		}

		private void miZeitübersicht_Click(object sender, System.EventArgs e)
		{
			Fertigungsauftrag fa = null;
			if(this.plantafel != null && this.plantafel.Fertigungsauftrag != null && 
				this.balkenObjekt.AuftragID == this.plantafel.Fertigungsauftrag.ID)
			{
				fa = this.plantafel.Fertigungsauftrag;
			}
			else if(this.plantafel != null && this.plantafel.EinplanAuftrag != null && 
				this.balkenObjekt.AuftragID == this.plantafel.EinplanAuftrag.ID)
			{
				fa = this.plantafel.EinplanAuftrag;
			}
			else
			{
				fa = new Fertigungsauftrag(this.balkenObjekt.AuftragID);
			}

			ZeitübersichtDialog zeit = new ZeitübersichtDialog(fa);
			zeit.ShowDialog();
		}

		private void moveTimer_Tick(object sender, System.EventArgs e)
		{
			// One-shot timer: it stops itself, so the lookup runs once per mouse rest.
			this.moveTimer.Enabled = false;
			Point P = new Point(this.Mausposition.X + this.offsetX, this.Mausposition.Y + this.offsetY);
			// Rows are 20 pixels high. For P.Y = 47 the row top is 40 and the offset 7 lies in
			// 2..16, so job bars are searched. An offset of 14 lies in both bands, and absences
			// are searched only if no job bar matched.
			int yOfRes = (P.Y / 20 ) * 20;
			Boolean showZukunftAbwesenheit = (((P.Y - yOfRes) >= 2) && ((P.Y - yOfRes) <= 16));
			Boolean showVergangenheitAbwesenheit = (((P.Y - yOfRes) >= 13) && ((P.Y - yOfRes) <= 19));
			string info = "";
			if(showZukunftAbwesenheit)
			{
				for(int i = this.balkenObjekte.Count - 1; i >= 0; i--)
				{
					Zeichenobjekte.BalkenObjekt balken = (Zeichenobjekte.BalkenObjekt) this.balkenObjekte[i];
					// Only bars in the row under the mouse are hit-tested.
					if(yOfRes != balken.YRessourcenObjekt) continue;
					if(balken.HitTest(P))
					{
						// Overlapping bars add their texts one after another, separated by a
						// dashed line.
						info += info == "" ? balken.ToolTipText : "\r\n----------------------------\r\n\r\n" + balken.ToolTipText;
					}
				}
			}
			if(info == "" && showVergangenheitAbwesenheit)
			{
				if(this.loadAbwesenheitenZukunft)
				{
					for(int i = this.abwesenheitZukunftObjekte.Count - 1; i >= 0; i--)
					{
						Zeichenobjekte.BalkenObjekt balken = (Zeichenobjekte.BalkenObjekt) this.abwesenheitZukunftObjekte[i];
						if(yOfRes != balken.YRessourcenObjekt) continue;
						if(balken.HitTest(P))
						{
							info += info == "" ? balken.ToolTipText : "\r\n----------------------------\r\n\r\n" + balken.ToolTipText;
						}
					}
				}
				if(this.loadAbwesenheitenVergangenheit)
				{
					for(int i = this.abwesenheitVergangenheitObjekte.Count - 1; i >= 0; i--)
					{
						Zeichenobjekte.BalkenObjekt balken = (Zeichenobjekte.BalkenObjekt) this.abwesenheitVergangenheitObjekte[i];
						if(yOfRes != balken.YRessourcenObjekt) continue;
						if(balken.HitTest(P))
						{
							info += info == "" ? balken.ToolTipText : "\r\n----------------------------\r\n\r\n" + balken.ToolTipText;
						}
					}
				}
			}
			if(info == "")
			{
				// A null text removes the tooltip, so an empty spot shows nothing.
				this.toolTip.SetToolTip(this.panelDraw, null);
			}
			else
			{
				this.toolTip.SetToolTip(this.panelDraw, info);
				this.toolTip.ShowAlways = true;
			}
			this.Refresh();
		}

		/// <summary>
		/// Das MouseMove-Ereignis der PanelDraw.
		/// Prüft ob die Maus über einem Balken ist oder ob ein Ihm grad gezogen wird.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void panelDraw_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			if(!this.isDragMode)
			{
				this.moveTimer.Enabled = false;
				Mausposition.X = e.X;
				Mausposition.Y = e.Y;
				this.moveTimer.Start();
				return;
			}

			this.wurdeVerschoben = true;
			#region verschieben des Objektes

			// While dragging at the left edge, the view scrolls back 30 pixels, as long as that
			// stays within the scrollbar minimum.
			if(e.X <= 0)
			{
				if(this.offsetX - 30 >= this.hScrollBar.Minimum)
				{
					this.offsetX -= 30;
					this.hScrollBar.Value = offsetX;
				}
			}
			else if(e.X >= this.panelDraw.Width)
			{
				try
				{
					// The scrollbar is set before offsetX; past its maximum the assignment throws,
					// the catch swallows it, and offsetX stays unchanged.
					this.hScrollBar.Value = offsetX + 30;
					this.offsetX += 30;
				}
				catch{}
			}

			foreach(Zeichenobjekte.BalkenObjekt balken in this.balkenObjekte)
			{
				if(balken.IsDragging())
				{
					// The mouse position is converted to board coordinates; each held bar moves
					// relative to its own grab point.
					balken.Drag(new Point(e.X + this.offsetX, e.Y + this.offsetY));
				}
			}

			#endregion
			this.Refresh();
		}

		private void SwitchBalkenobjekte(Point p)
		{
			int pos = -1;
			BalkenObjekt bObjekt = null;
			ArrayList pushBack = new ArrayList();
			Point myPoint = new Point(p.X + this.offsetX, p.Y + this.offsetY);
			// Rotates the bars stacked under the point. For hits at indices 5, 3 and 1, the top
			// bar moves to slot 3, the bar from 3 moves to slot 1, and the bottom bar is
			// reinserted at 5, so the hidden bar comes to the top.
			for(int i = this.balkenObjekte.Count - 1; i >= 0; i--)
			{
				BalkenObjekt b = (BalkenObjekt)this.balkenObjekte[i];
				if(b.HitTest(myPoint))
				{
					if(bObjekt == null)
					{
						pos = i;
						bObjekt = b;
						this.balkenObjekte.RemoveAt(i);
						pushBack.Add(b);
					}
					else
					{
						BalkenObjekt temp = b;
						this.balkenObjekte.RemoveAt(i);
						this.balkenObjekte.Insert(i, bObjekt);
						bObjekt = temp;
						pushBack.Add(b);
					}
				}
			}
			if(bObjekt != null)
				this.balkenObjekte.Insert(pos, bObjekt);
			if(pushBack.Count > 0)
			{
				BalkenObjekt front = (BalkenObjekt) pushBack[0];
				this.balkenObjekt = front;
			}
			for(int i = pushBack.Count - 1; i >= 1; i--)
			{
				BalkenObjekt push = (BalkenObjekt)pushBack[i];
				this.balkenObjekt = push;
			}
		}

		/// <summary>
		/// Das MouseUp-Ereignis der PanelDraw.
		/// Prüft nach Verschiebung auf einen Konflikt wenn es einer gibt, so wird ein
		/// Gantt-Diagramm geöffnet, und die Ressourcenzuweisung bereinigt.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void panelDraw_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Boolean switchBB = true;
			// A click without a drag only rotates the stacked bars under the pointer.
			if(!this.isDragMode)
			{
				this.SwitchBalkenobjekte(new Point(e.X, e.Y));
				this.Refresh();
				return;
			}
			// A bar was grabbed but never moved: the drag state ends and the click is treated like
			// a plain click.
			if(!this.wurdeVerschoben)
			{
				foreach(Zeichenobjekte.BalkenObjekt balken in this.balkenObjekte)
				{
					if(balken.IsDragging())
					{
						balken.EndDrag();
					}
				}
				this.SwitchBalkenobjekte(new Point(e.X, e.Y));
				this.Refresh();
				return;
			}
			Boolean colision = false;
			Boolean changed = false;
			ArrayList movingList = null;
			if(this.aufträgeKomplettVerschieben) movingList = new ArrayList();
			Fertigungsauftrag fa = null;
			try
			{
				// The Einplaner database cache stays on while the replan runs and is turned off in
				// the finally.
				Einplaner.DBCache(true);
				foreach(BalkenObjekt balkenObjekt in this.balkenObjekte)
				{
					if(balkenObjekt.IsDragging())
					{
						if(balkenObjekt.EndDrag())
						{
							changed = true;
							// Once a bar has changed, the stack is not rotated, because the board
							// is reloaded anyway.
							switchBB = false;
							
							if(this.aufträgeKomplettVerschieben)
							{
								movingList.Add(balkenObjekt);
							}
							else if(!colision)
							{
								// The bar's left edge is turned back into a date. A drop before
								// now stops the loop with a notice.
								DateTime startKoordinaten = Umplaner.KoordinatenInDatumUmrechnen(balkenObjekt.BoundingRectangle.Left, this.anzeigeModus, this.anzeigeStart);
								if(startKoordinaten < Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime())
								{
									FenvitoEvents.Notification(Sprachtools.Translate("Man kann Arbeitsgänge nicht in die Vergangenheit verschieben!"));
									break;
								}
								Ressourcenbelegung rb = new Ressourcenbelegung(balkenObjekt.RessourcenBelegungsID);

								CollisionDetector cd = new CollisionDetector(rb, startKoordinaten, this.plantafel, null);
								ProgressDialog3 pd = new ProgressDialog3();
								pd.Text = Sprachtools.Translate("Umplanung berechnen!");
								pd.ShowCancelButton = false;
								pd.Show();
								cd.StartCollisionDetection(pd, true);
								colision = true;
							}
						}
					}
				}

				if(this.aufträgeKomplettVerschieben)
				{
					if(changed && movingList.Count > 0)
					{
						// The order is taken from the first moved bar; all bars in the list belong
						// to it, since whole-order dragging groups bars by order.
						int id = ((BalkenObjekt)movingList[0]).AuftragID;
						fa = null;
						try
						{
							if(this.plantafel != null && this.plantafel.EinplanAuftrag != null && id == this.plantafel.EinplanAuftrag.ID)
							{
								fa = this.plantafel.EinplanAuftrag;
							}
							else
							{
								fa = new Fertigungsauftrag(id);
							}
							
							fa.QueryEditmode();
							// MinValue as the date, with forward planning and material planning
							// off; the new times come from the moved bars.
							Umplaner.Umplanen(fa, movingList, this.anzeigeStart, this.anzeigeModus,DateTime.MinValue,Planungstyp.vorwärts, Materialplanungstyp.aus);
						}
						finally
						{
							if(fa != null && !fa.InEditFormGeladen)
							{
								fa.LeaveEditmode();
							}
						}
					}
						
				}
			}
			catch(System.IO.FileNotFoundException fex)
			{
				MessageBox.Show(Sprachtools.Translate("Zur Einrichtung des Planungspfades kontaktieren sie bitte ihren Systemadministrator! {0}",fex.Message));
			}
			catch(Exception ex)
			{

				MessageBox.Show(ex.Message, Sprachtools.Translate("Umplanung abgebrochen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				Einplaner.DBCache(false);
			}

			// The drag state is reset even after an error, so the next click starts fresh.
			this.wurdeVerschoben = false;
			this.isDragMode = false;

			if(changed)
				this.LadenStarten();

			if(switchBB)
				this.SwitchBalkenobjekte(new Point(e.X, e.Y));
		}

		private void timerPfeil_Tick(object sender, System.EventArgs e)
		{
			this.pfeilObjekt = null;
			this.timerPfeil.Enabled = false;
			this.Refresh();
		}

		public Zeichenobjekte.BalkenObjekt GotoFA(int auftragID)
		{

			foreach(Zeichenobjekte.BalkenObjekt balken in this.balkenObjekte)
			{
				if(balken.AuftragID == auftragID)
				{
					// Scrolls so the bar sits 50 pixels from the top-left corner; a bar at Left 30
					// gives -20, which is clamped to 0.
					this.offsetX = balken.BoundingRectangle.Left - 50;
					this.offsetY = balken.BoundingRectangle.Top - 50;
					this.pfeilObjekt = new PfeilObjekt ( balken.BoundingRectangle.Location);

					if(this.offsetX < 0) this.offsetX = 0;
					if(this.offsetY < 0) this.offsetY = 0;

					this.hScrollBar.Value = this.offsetX;
					this.vScrollBar.Value = this.offsetY;
					// Enabling the timer shows the arrow for three seconds before timerPfeil_Tick
					// removes it.
					this.timerPfeil.Enabled = true;
					this.Refresh ();

					return balken;
				}
			}
			
			return null;
		}

		public Zeichenobjekte.BalkenObjekt GotoRB(int rbid)
		{
			foreach(Zeichenobjekte.BalkenObjekt balken in this.balkenObjekte)
			{
				if(balken.RessourcenBelegungsID == rbid)
				{
					this.offsetX = balken.BoundingRectangle.Left - 50;
					this.offsetY = balken.BoundingRectangle.Top - 50;
					this.pfeilObjekt = new PfeilObjekt ( balken.BoundingRectangle.Location);

					if(this.offsetX < 0) this.offsetX = 0;
					if(this.offsetY < 0) this.offsetY = 0;

					this.hScrollBar.Value = this.offsetX;
					this.vScrollBar.Value = this.offsetY;
					this.timerPfeil.Enabled = true;
					this.Refresh ();

					return balken;
				}
			}
			
			return null;
		}

		public Zeichenobjekte.BalkenObjekt GotoRessource(int rbid, int headerID)
		{
			foreach(Zeichenobjekte.BalkenObjekt balken in this.balkenObjekte)
			{
				// Matches on both the occupancy and the resource header, because one occupancy can
				// show as bars in several resource rows.
				if(balken.RessourcenBelegungsID == rbid && balken.RessourcenHeaderID == headerID)
				{
					this.offsetX = balken.BoundingRectangle.Left - 50;
					this.offsetY = balken.BoundingRectangle.Top - 50;
					this.pfeilObjekt = new PfeilObjekt ( balken.BoundingRectangle.Location);

					if(this.offsetX < 0) this.offsetX = 0;
					if(this.offsetY < 0) this.offsetY = 0;

					this.hScrollBar.Value = this.offsetX;
					this.vScrollBar.Value = this.offsetY;
					// Switching the timer off first restarts its countdown, so an arrow that is
					// already shown stays the full three seconds.
					this.timerPfeil.Enabled = false;
					this.timerPfeil.Enabled = true;
					this.Refresh ();

					return balken;
				}
			}
			
			return null;
		}

		public void GotoZeitpunkt(DateTime zielDatum)
		{
			// Dates outside the loaded range cannot be reached by scrolling, so the user is told
			// instead.
			if(zielDatum < this.converter.AnzeigeStart || zielDatum > this.converter.AnzeigeEnde)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Das eingegebene Datum liegt nicht im Anzeigezeitraum!"));
				return;
			}
			// The 50 pixels keep some space to the left of the target date; negative results are
			// clamped to 0.
			int xPos = Umplaner.DatumInKoordinatenUmrechnen(zielDatum, converter.AnzeigeModus, converter.AnzeigeStart) - 50;
			if(xPos < 0)
			{
				offsetX = 0;
			}
			else
			{
				offsetX = xPos;
			}
			this.hScrollBar.Value = offsetX;
			this.Refresh();
		}

		public void GotoStart()
		{
			this.offsetX = 0;
			hScrollBar.Value = 0;
			this.Refresh();
		}

		public void GotoEnd()
		{
			if(this.zeitObjekte.Count > 0)
			{
				// Scrolls so the right edge of the last time column meets the right edge of the
				// panel. With a right edge of 2000 and a panel 708 wide, the offset is 1292.
				System.Int32 xPos = ((ZeitObjekt) zeitObjekte[zeitObjekte.Count - 1]).BoundingRectangle.Right - this.panelDraw.Width;
				if(xPos < 0)
				{
					this.GotoStart();
					return;
				}
				
				this.offsetX = xPos;
				this.hScrollBar.Value = xPos;
				this.Refresh();
			}
		}

		public void IncrementOffset()
		{
			if(this.zeitObjekte.Count > 0)
			{
				// Scrolls in steps of 80 pixels; a step past the scrollbar maximum jumps to the
				// end instead.
				System.Int32 xPos = this.offsetX + 80;
				if(xPos <= hScrollBar.Maximum)
				{
					this.offsetX = xPos;
					this.hScrollBar.Value = xPos;
					this.Refresh();
				}
				else
				{
					this.GotoEnd();
				}
			}
		}

		public void DecrementOffset()
		{
			if(this.zeitObjekte.Count > 0)
			{
				// Steps back 80 pixels, or goes to the start when the step would be negative.
				System.Int32 xPos = this.offsetX - 80;
				if(xPos < 0)
				{
					this.GotoStart();
					return;
				}
				this.offsetX = xPos;
				this.hScrollBar.Value = xPos;
				this.Refresh();
			}
		}

		#endregion



		#region Aufräumarbeiten

		/// <summary>
		/// Prozedur zum Freigeben sämtlicher belegter Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Drops the bar references and disposes the container holding the two timers, then
				// lets the base class release the rest.
				if(this.balkenObjekte != null)
				{
					this.balkenObjekte.Clear();
				}
				if(this.components != null)
				{
					this.components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#endregion

		#region Vom Windows.Forms.Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cmRightClick = new System.Windows.Forms.ContextMenu();
			this.miFarbe = new System.Windows.Forms.MenuItem();
			this.miAusplanen = new System.Windows.Forms.MenuItem();
			this.miRessourceAusplanen = new System.Windows.Forms.MenuItem();
			this.miVerschieben = new System.Windows.Forms.MenuItem();
			this.miArbeitsgangVerschieben = new System.Windows.Forms.MenuItem();
			this.miZeitübersicht = new System.Windows.Forms.MenuItem();
			this.timerPfeil = new System.Windows.Forms.Timer(this.components);
			this.moveTimer = new System.Windows.Forms.Timer(this.components);
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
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
			// 
			// panelRessourcen
			// 
			this.panelRessourcen.Location = new System.Drawing.Point(0, 52);
			this.panelRessourcen.Size = new System.Drawing.Size(176, 532);
			// 
			// cmRightClick
			// 
			this.cmRightClick.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.miFarbe,
																						 this.menuItem1,
																						 this.miAusplanen,
																						 this.miRessourceAusplanen,
																						 this.miVerschieben,
																						 this.miArbeitsgangVerschieben,
																						 this.menuItem2,
																						 this.miZeitübersicht});
			// 
			// miFarbe
			// 
			this.miFarbe.Index = 0;
			this.miFarbe.Text = "Farbe auswählen";
			this.miFarbe.Click += new System.EventHandler(this.miFarbe_Click);
			// 
			// miAusplanen
			// 
			this.miAusplanen.Index = 2;
			this.miAusplanen.Text = "Fertigungsauftrag ausplanen";
			this.miAusplanen.Click += new System.EventHandler(this.miAusplanen_Click);
			// 
			// miRessourceAusplanen
			// 
			this.miRessourceAusplanen.Index = 3;
			this.miRessourceAusplanen.Text = "Ressource ausplanen";
			this.miRessourceAusplanen.Click += new System.EventHandler(this.miRessourceAusplanen_Click);
			// 
			// miVerschieben
			// 
			this.miVerschieben.Index = 4;
			this.miVerschieben.Text = "Fertigungsauftrag neu terminieren";
			this.miVerschieben.Click += new System.EventHandler(this.miVerschieben_Click);
			// 
			// miArbeitsgangVerschieben
			// 
			this.miArbeitsgangVerschieben.Index = 5;
			this.miArbeitsgangVerschieben.Text = "Arbeitsgang verschieben";
			this.miArbeitsgangVerschieben.Click += new System.EventHandler(this.miArbeitsgangVerschieben_Click);
			// 
			// miZeitübersicht
			// 
			this.miZeitübersicht.Index = 7;
			this.miZeitübersicht.Text = "Zeitübersicht Fertigungsauftrag";
			this.miZeitübersicht.Click += new System.EventHandler(this.miZeitübersicht_Click);
			// 
			// timerPfeil
			// 
			this.timerPfeil.Interval = 3000;
			this.timerPfeil.Tick += new System.EventHandler(this.timerPfeil_Tick);
			// 
			// moveTimer
			// 
			this.moveTimer.Interval = 500;
			this.moveTimer.Tick += new System.EventHandler(this.moveTimer_Tick);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "-";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 6;
			this.menuItem2.Text = "-";
			// 
			// PlanGround
			// 
			this.Name = "PlanGround";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.PlanGround_Paint);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
