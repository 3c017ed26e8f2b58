/*
 * Draws and drives an interactive planning chart: a timeline header, a resource column and rows of
 * time bars for assignments on machines and storage places, plus a workforce row. Positions come
 * from the display mode, whose integer value times 12 gives pixels per day. Across daylight-saving
 * switches a one-hour correction applies, and the conversions, timeline builders and
 * ErmittleFreieTage all share it, so bars, columns and free days line up. InitStartUndEndeZeit,
 * ZeilenErzeugen and ZeitleisteZeichnen set range, rows and columns, and Paint draws them shifted
 * by offsetX and offsetY. Mouse handlers share drag state with the parent form and fill
 * aktuellerDatensatz for the menu handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Collections;
using Fenvito.Globalization;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
    /// <summary>
    /// Besides drawing, the panel answers order lookups through IFertigungsauftragGetter by
    /// searching the assignments held in its rows.
    /// </summary>
    public class ZeichenPanel : BaseDrawPanel, IFertigungsauftragGetter
    {
        /// <summary>
        /// Most handlers and loaders use this without a null check: timers, mouse moves, menus,
        /// loading and ErmittleFreieTage during a full paint. It must therefore be set before the
        /// panel gets input or is loaded. The null test in the Paint handler guards only the
        /// auto-load timer reset.
        /// </summary>
        internal LeitstandEinzelfertigungFormular ParentForm;

        /// <summary>
        /// Its integer value sets the scale: value × 12 pixels per day and value ÷ 2 pixels per
        /// hour. Only ZeitleisteZeichnen and the public ZeilenErzeugen change it. Every offset and
        /// time conversion reads it, so changing it means rebuilding the timeline columns as well.
        /// </summary>
        private Anzeigemodus.Art anzeigeModus;
        /// <summary>
        /// Availability of the workforce over the loaded range. InitStartUndEndeZeit replaces it
        /// with a fresh instance and ZeilenErzeugen hands it to the rows. The resource-column
        /// context menu is offered only while it is non-null.
        /// </summary>
        private ArbeitskraftVerfügbarkeitHelper akvh;

        /// <summary>
        /// Marker arrow state. pfeilKoordinaten is in content coordinates, and the offsets are
        /// subtracted at paint time. SetGezeigteZeitPfeil sets it, and timerPfeil clears it
        /// together with pfeilAnzeigen.
        /// </summary>
        private bool pfeilAnzeigen = false;
        private Point pfeilKoordinaten = new Point(0, 0);

        /// <summary>
        /// Position of the last press in panelDraw. A second left press within 3 pixels of it,
        /// while timerDoppelklick runs, counts as a double click.
        /// </summary>
        private Point letzterKlick = new Point(0, 0);

        /// <summary>
        /// Context of the last right-click or double-click, read by the mi…_Click handlers.
        /// panelDraw_MouseUp clears it on every release before it may fill it again, and several
        /// handlers clear it when done.
        /// </summary>
        private ContextMenuObject aktuellerDatensatz = null;

        /// <summary>
        /// Passed to ObjekteNeuEinlesen and BerechneHöhe, so a change takes effect only at the next
        /// ZeilenErzeugen or ZeilenHöheBerechnen.
        /// </summary>
        public bool BreiteBalken = true;

        /// <summary>
        /// Rows of the main area, such as ÜberschriftenObjekt, MaschinenObjekt, AblageObjekt and
        /// ArbeitskraftübersichtObjekt. Its Height is the total content height used for the
        /// vertical scroll limits.
        /// </summary>
        private ZeichenObjektCollection listeZeichenobjekte;
        /// <summary>
        /// Timeline columns. Its Width is the scrollable content width, exposed here as maxOffsetX
        /// and written only by the three InitZeitleiste methods.
        /// </summary>
        private ZeitleistenObjektCollection listeZeitleistenobjekte;

        /// <summary>
        /// Translated weekday names in DayOfWeek order, with Sunday at index 0, so
        /// (int)date.DayOfWeek indexes them directly.
        /// </summary>
        private string[] tage;
        /// <summary>
        /// Calendar, week rule (dtfi) and first weekday (dow) of the current culture. They are
        /// always used together for calendar week numbers and for the start of the next calendar
        /// week.
        /// </summary>
        private Calendar calendar;
        private CalendarWeekRule dtfi;
        /// <summary>
        /// Time of the green go-to marker. MinValue means no marker, because it lies before every
        /// loaded range.
        /// </summary>
        private DateTime dtGoto = DateTime.MinValue;
        /// <summary>
        /// Free-day rectangles and guide-line x positions in content coordinates. They are rebuilt
        /// only on a full draw and reused by later paints until fullDraw is set again.
        /// </summary>
        private List<KoordinatenFreieTage> drawFT = new List<KoordinatenFreieTage>();
        private List<int> drawHilfslinien = new List<int>();
        /// <summary>
        /// Pens for the red current-time line and the green go-to marker drawn in Paint.
        /// </summary>
        private Pen redPen = new Pen(new SolidBrush(Color.Red));
        private Pen greenPen = new Pen(new SolidBrush(Color.DarkGreen));

        /// <summary>
        /// Local time at the view's left edge, refreshed on every paint and exposed read-only.
        /// </summary>
        private DateTime paintOffsetXTime;
        private DayOfWeek dow;
        /// <summary>
        /// Draw-area size seen by the last paint. Setting either to 0 makes the next paint redo the
        /// scrollbar steps and ranges, which the rebuild methods rely on after the content size
        /// changes.
        /// </summary>
        private int lastImageDrawWidth;
        private int lastImageDrawHeight;
        private int widthZeitleiste;

        /// <summary>
        /// Workforce collection of the loaded range, stored by InitStartUndEndeZeit.
        /// AllesNeuLadenUndZeichnen reloads it, so that method needs InitStartUndEndeZeit to have
        /// run first.
        /// </summary>
        private LEFarbeitskraftCollection lefac;

        /// <summary>
        /// Drag state: the bar under the last press in panelDraw, the panel point of that press,
        /// and the machine row a resource menu was opened on. A non-null dragdropLEFzuordnung arms
        /// a drag before the drag threshold is crossed.
        /// </summary>
        private LEFzuordnung dragdropLEFzuordnung = null;
        private Point dragStartPoint = new Point(0, 0);
        private MaschinenObjekt aktMaschObjekt = null;

        /// <summary>
        /// Resource row being dragged in the left column to reorder rows. It is null when no
        /// reorder drag runs.
        /// </summary>
        private ÜbersichtObjekt üoDrag = null;

        /// <summary>
        /// Mouse position in panelDraw from the last move outside a drag. The delayed tooltip and
        /// the time-record menu item use it rather than the click position.
        /// </summary>
        private Point Mausposition = new Point(0, 0);

        /// <summary>
        /// timerGoto and timerPfeil remove the green marker and the marker arrow after 3.5 s.
        /// timerMove delays the tooltip until the mouse rests, and timerDoppelklick bounds the
        /// double-click window.
        /// </summary>
        private System.Windows.Forms.Timer timerGoto;
        private System.Windows.Forms.Timer timerPfeil;
        private System.Windows.Forms.Timer timerMove;
        private System.Windows.Forms.Timer timerDoppelklick;
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// InitializeComponent must run first, because it creates the timers and the components
        /// container that the following lines configure. Paint, Resize and the timer ticks are
        /// attached there, while the sub-panel mouse handlers are attached here.
        /// </summary>
        public ZeichenPanel()
        {
            InitializeComponent();

            tage = new string[] { 
                Sprachtools.Translate("Sonntag"), Sprachtools.Translate("Montag"), Sprachtools.Translate("Dienstag"), Sprachtools.Translate("Mittwoch"), 
                Sprachtools.Translate("Donnerstag"), Sprachtools.Translate("Freitag"), Sprachtools.Translate("Samstag") };

            // Replaces the designer's 300 ms with the system double-click time, so the hand-made
            // double click in panelDraw_MouseDown matches the user's setting.
            timerDoppelklick.Interval = SystemInformation.DoubleClickTime;

            calendar = CultureInfo.CurrentCulture.Calendar;
            dtfi = CultureInfo.CurrentCulture.DateTimeFormat.CalendarWeekRule;
            dow = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

            // Start state: empty rows and columns and the Woche_groß scale. Range, rows and
            // columns come from later calls to InitStartUndEndeZeit, ZeilenErzeugen and
            // ZeitleisteZeichnen. fullDraw makes the first paint compute guide lines and free
            // days.
            this.akvh = new ArbeitskraftVerfügbarkeitHelper();
            this.listeZeichenobjekte = new ZeichenObjektCollection();
            this.listeZeitleistenobjekte = new ZeitleistenObjektCollection();

            this.anzeigeModus = Anzeigemodus.Art.Woche_groß;
            this.fullDraw = true;

            // Each sub-panel gets its own handlers. During a drag, the header, the top corner, the
            // resource column and the panel itself forward their moves to panelDraw_MouseMove.
            panelRessourcen.MouseDown += new MouseEventHandler(panelRessourcen_MouseDown);
            panelRessourcen.MouseMove += new MouseEventHandler(panelRessourcen_MouseMove);
            panelRessourcen.MouseUp += new MouseEventHandler(panelRessourcen_MouseUp);

            panelDraw.MouseDown += new MouseEventHandler(panelDraw_MouseDown);
            panelDraw.MouseMove += new MouseEventHandler(panelDraw_MouseMove);
            panelDraw.MouseUp += new MouseEventHandler(panelDraw_MouseUp);
            panelDraw.MouseLeave += new EventHandler(panelDraw_MouseLeave);

            panelZeit.MouseDown += new MouseEventHandler(panelZeit_MouseDown);
            panelZeit.MouseMove += new MouseEventHandler(panelZeit_MouseMove);

            panelObereEcke.MouseMove += new MouseEventHandler(panelObereEcke_MouseMove);

            this.vScrollBar.MouseHover += new EventHandler(vScrollBar_MouseHover);
            this.hScrollBar.MouseHover += new EventHandler(hScrollBar_MouseHover);
            
            this.MouseWheel += new MouseEventHandler(ZeichenPanel_MouseWheel);
            this.MouseMove += new MouseEventHandler(ZeichenPanel_MouseMove);
        }

        /// <summary>
        /// Scrollable content width in pixels, stored in the timeline collection. SetGezeigteZeit
        /// and SetGezeigteZeitPfeil declare a local of the same name, so inside them
        /// this.maxOffsetX is this property.
        /// </summary>
        private int maxOffsetX
        {
            get { return listeZeitleistenobjekte.Width; }
            set { listeZeitleistenobjekte.Width = value; }
        }

        public Anzeigemodus.Art AnzeigeModus
        {
            get { return anzeigeModus; }
        }

        [DefaultValue(0)]
        public int OffsetX
        {
            get
            {
                return offsetX;
            }
            set
            {
                int alt = offsetX;
                // The offset is clamped to 0 … (timeline width − view width + 1), so the view
                // never scrolls past either end. When the view is wider than the timeline, Max
                // forces it to 0.
                offsetX = Math.Max(0, Math.Min(maxOffsetX - imageDraw.Width + 1, value));
                // The maximum is the content width and LargeChange is the view width (set in
                // Paint), so the largest value a user can scroll to is width − view + 1, which
                // matches the clamp above. Example: width 2016 and view 800 give offsets 0 … 1217.
                this.hScrollBar.Maximum = maxOffsetX;
                this.hScrollBar.Value = offsetX;
                if (alt != offsetX)
                {
                    // A changed offset needs a full redraw: visible timeline range, free days and
                    // guide lines.
                    fullDraw = true;
                }
            }
        }

        [DefaultValue(0)]
        public int OffsetY
        {
            get
            {
                return offsetY;
            }
            set
            {
                int alt = offsetY;
                // The offset uses the same clamp as OffsetX, against the total row height. The
                // scrollbar maximum is at least the view height, so a short chart still has a
                // valid range.
                offsetY = Math.Max(0, Math.Min(listeZeichenobjekte.Height - imageDraw.Height + 1, value));
                this.vScrollBar.Maximum = Math.Max(imageDraw.Height, listeZeichenobjekte.Height);
                this.vScrollBar.Value = offsetY;
                if (alt != offsetY)
                {
                    fullDraw = true;
                }
            }
        }

        /// <summary>
        /// Size of the main draw image, used by the keyboard paging in ProcessCmdKey.
        /// </summary>
        public Size SizeZeichenbereich
        {
            get
            {
                return new Size(imageDraw.Width, imageDraw.Height);
            }
        }

        public DateTime PaintOffsetXTime
        {
            get
            {
                return paintOffsetXTime;
            }
        }

        /// <summary>
        /// Paints in layers, each over the last: timeline columns, resource overview, row
        /// backgrounds with guide lines and free days, and the rows. Then comes either the dragged
        /// bar or the from/to arrows, then the current-time line, the go-to marker and the marker
        /// arrow. Scrollbar steps are redone whenever the draw image has changed size.
        /// </summary>
        private void ZeichenPanel_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn before the timeline collection exists and a user is logged in. The
            // now line below reads the time through that user's database connection.
            if (listeZeitleistenobjekte == null || Benutzerverwaltung.User.Current == null)
            {
                return;
            }
            // Neues Zeitfenster laden?
            if (ParentForm != null)
            {
                ParentForm.ResetAutoLoadTimer();
            }

            int maxOffsetY;

            // A change in height resets the scroll steps and clamps offsetY, so a taller window
            // does not leave empty space below the last row.
            if (lastImageDrawHeight != imageDraw.Height)
            {
                fullDraw = true;
                lastImageDrawHeight = imageDraw.Height;
                maxOffsetY = imageDraw.Height;
                if (listeZeichenobjekte != null)
                {
                    maxOffsetY = Math.Max(maxOffsetY, listeZeichenobjekte.Height);
                }
                this.vScrollBar.Minimum = 0;
                // Arrow clicks on the scrollbar move a twentieth of the view and page clicks move
                // a whole view, e.g. 30 and 600 pixels for a 600-pixel view.
                this.vScrollBar.SmallChange = imageDraw.Height / 20;
                this.vScrollBar.LargeChange = imageDraw.Height;
                this.vScrollBar.Maximum = maxOffsetY;

                if ((offsetY > 0) && (maxOffsetY - offsetY < imageDraw.Height))
                {
                    // Example: content 1000, view 600 and offsetY 500 leave only 500 pixels below
                    // the top, so the offset becomes 400.
                    OffsetY = Math.Max(0, maxOffsetY - imageDraw.Height);
                }
            }

            if (lastImageDrawWidth != imageDraw.Width)
            {
                fullDraw = true;
                lastImageDrawWidth = imageDraw.Width;
                this.hScrollBar.Minimum = 0;
                this.hScrollBar.SmallChange = imageDraw.Width / 20;
                this.hScrollBar.LargeChange = imageDraw.Width;
                // Horizontal steps follow the same rule as the vertical ones, with the timeline
                // width as maximum.
                this.hScrollBar.Maximum = maxOffsetX;
            }

            // While a bar is being dragged, the overview width is left alone.
            if (dragdropLEFzuordnung == null)
            {
                ÜbersichtObjekt.Width = imageÜbersicht.Width;
            }

            if (fullDraw)
            {
                // If the visible timeline range cannot be determined, nothing is drawn. fullDraw
                // stays set, so the next paint tries again.
                if (!listeZeitleistenobjekte.ErmittleAnzeigeBereich(offsetX, imageZeiten.Width + 1))
                {
                    return;
                }
                // Free days are looked up from the left edge to the right edge of the view, or to
                // the end of the timeline when the view is wider.
                drawFT = ErmittleFreieTage(Offset2LokaleZeit(offsetX), Offset2LokaleZeit(Math.Min(offsetX + imageDraw.Width, maxOffsetX)));
                drawHilfslinien.Clear();

                // A guide line at the end of the timeline, except in Woche_klein, where it is
                // drawn only if the view ends on a Monday.
                if ((anzeigeBisLokal.DayOfWeek == DayOfWeek.Monday) || (anzeigeModus != Anzeigemodus.Art.Woche_klein))
                {
                    drawHilfslinien.Add(maxOffsetX);
                }
            }

            paintOffsetXTime = Offset2LokaleZeit(offsetX);

            // Only the columns between the visible-range indexes found by ErmittleAnzeigeBereich
            // are drawn, both ends included.
            for (int i = listeZeitleistenobjekte.AnzeigeBereichStartIndex; i <= listeZeitleistenobjekte.AnzeigeBereichEndeIndex; i++)
            {
                ZeitleistenObjekt curItem = listeZeitleistenobjekte[i];
                curItem.Draw(graphicsZeiten, offsetX, imageZeiten.Width);
                if (fullDraw)
                {
                    // Guide lines are gathered only on a full draw. Otherwise the list from the
                    // last full draw is reused.
                    drawHilfslinien.AddRange(curItem.Hilfslinien);
                }
            }
            // fullDraw is reset only after the timeline loop, because the loop reads it to decide
            // whether to collect guide lines.
            fullDraw = false;

            // The resource overview scrolls only vertically. During a reorder drag the dragged
            // entry is drawn over it.
            listeZeichenobjekte.PaintÜbersicht(graphicsÜbersicht, offsetY, imageÜbersicht.Height);
            if (üoDrag != null)
            {
                üoDrag.DrawDragDrop(graphicsÜbersicht, imageÜbersicht.Height);
            }

            // Clipping is set only when no drag is running. During a drag the clip region in
            // effect is left unchanged.
            if (dragdropLEFzuordnung == null && üoDrag == null)
            {
                graphicsDraw.SetClip(new Rectangle(0, 0, imageDraw.Width, imageDraw.Height));
            }
            // Row backgrounds come first and each row then draws its own bars, so bars appear
            // above guide lines and free-day shading.
            listeZeichenobjekte.PaintMain(graphicsDraw, offsetX, offsetY, imageDraw.Width, imageDraw.Height, drawHilfslinien, drawFT);

            if (listeZeichenobjekte != null)
            {
                foreach (ZeichenObjekt curItem in listeZeichenobjekte)
                {
                    curItem.Draw(graphicsDraw, offsetX, offsetY, imageDraw.Width, imageDraw.Height, maxOffsetX);
                }
            }

            if (dragdropLEFzuordnung != null)
            {
                // During a bar drag the bar is drawn on top at its dragged position, and the
                // from/to arrows are left out.
                dragdropLEFzuordnung.Draw(graphicsDraw, offsetX, offsetY, true);
            }
            else
            {
                // VonBis-Pfeile
                if (pfeilVon.Count > 1)
                {
                    // Arrow points are in content coordinates, so the offsets are subtracted here.
                    // A list needs at least two points to form a segment.
                    for (int i = 1; i < pfeilVon.Count; i++)
                    {
                        // For vertical segments the ends are nudged by 2/−1 pixels depending on
                        // direction, so the thick pen joins cleanly with the horizontal segments.
                        if (pfeilVon[i-1].X == pfeilVon[i].X)
                        {
                            graphicsDraw.DrawLine(ZeichenObjekt.penBlueThick, pfeilVon[i - 1].X - offsetX, pfeilVon[i - 1].Y - offsetY + ((pfeilVon[i-1].Y > pfeilVon[i].Y) ? 2 : -1), pfeilVon[i].X - offsetX, pfeilVon[i].Y - offsetY + ((pfeilVon[i - 1].Y < pfeilVon[i].Y) ? 2 : -1));                            
                        }
                        else
                        {
                            graphicsDraw.DrawLine(ZeichenObjekt.penBlueThick, pfeilVon[i - 1].X - offsetX, pfeilVon[i - 1].Y - offsetY, pfeilVon[i].X - offsetX, pfeilVon[i].Y - offsetY);
                        }
                    }
                    // The two strokes form the arrowhead at the last point, opening 10 pixels to
                    // the left and 9 up or down.
                    graphicsDraw.DrawLine(ZeichenObjekt.penBlueThick, pfeilVon[pfeilVon.Count - 1].X - offsetX, pfeilVon[pfeilVon.Count - 1].Y - offsetY + (1), pfeilVon[pfeilVon.Count - 1].X - offsetX - 10, pfeilVon[pfeilVon.Count - 1].Y - offsetY - 9);
                    graphicsDraw.DrawLine(ZeichenObjekt.penBlueThick, pfeilVon[pfeilVon.Count - 1].X - offsetX, pfeilVon[pfeilVon.Count - 1].Y - offsetY - (1), pfeilVon[pfeilVon.Count - 1].X - offsetX - 10, pfeilVon[pfeilVon.Count - 1].Y - offsetY + 9);
                }

                // The to-arrow is drawn exactly like the from-arrow and runs from the current
                // assignment to its successor.
                if (pfeilBis.Count > 1)
                {
                    for (int i = 1; i < pfeilBis.Count; i++)
                    {
                        if (pfeilBis[i - 1].X == pfeilBis[i].X)
                        {
                            graphicsDraw.DrawLine(ZeichenObjekt.penBlueThick, pfeilBis[i - 1].X - offsetX, pfeilBis[i - 1].Y - offsetY + ((pfeilBis[i - 1].Y > pfeilBis[i].Y) ? 2 : -1), pfeilBis[i].X - offsetX, pfeilBis[i].Y - offsetY + ((pfeilBis[i - 1].Y < pfeilBis[i].Y) ? 2 : -1));
                        }
                        else
                        {
                            graphicsDraw.DrawLine(ZeichenObjekt.penBlueThick, pfeilBis[i - 1].X - offsetX, pfeilBis[i - 1].Y - offsetY, pfeilBis[i].X - offsetX, pfeilBis[i].Y - offsetY);
                        }
                    }
                    graphicsDraw.DrawLine(ZeichenObjekt.penBlueThick, pfeilBis[pfeilBis.Count - 1].X - offsetX, pfeilBis[pfeilBis.Count - 1].Y - offsetY + (1), pfeilBis[pfeilBis.Count - 1].X - offsetX - 10, pfeilBis[pfeilBis.Count - 1].Y - offsetY - 9);
                    graphicsDraw.DrawLine(ZeichenObjekt.penBlueThick, pfeilBis[pfeilBis.Count - 1].X - offsetX, pfeilBis[pfeilBis.Count - 1].Y - offsetY - (1), pfeilBis[pfeilBis.Count - 1].X - offsetX - 10, pfeilBis[pfeilBis.Count - 1].Y - offsetY + 9);
                }
            }


            // Echtzeit-Linie
            DateTime jetzt = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
            // The red now line uses database time, not the local clock, and is drawn only inside
            // the loaded range.
            if (anzeigeVonLokal <= jetzt && anzeigeBisLokal > jetzt)
            {
                // The line is placed with the same local-time conversion as the bars, including
                // the DST correction.
                int x = LokaleZeit2Offset(jetzt);
                graphicsDraw.DrawLine(redPen, x - offsetX, 0, x - offsetX, imageDraw.Height);
            }

            // The green goto marker is shown until timerGoto resets dtGoto to MinValue, which is
            // outside every range.
            if (anzeigeVonLokal <= dtGoto && anzeigeBisLokal > dtGoto)
            {
                int x = LokaleZeit2Offset(dtGoto);
                graphicsDraw.DrawLine(greenPen, x - offsetX, 0, x - offsetX, imageDraw.Height);
            }

            if (pfeilAnzeigen)
            {
                ZeichenObjektCollection.ZeichnePfeil(graphicsDraw, pfeilKoordinaten.X - offsetX, pfeilKoordinaten.Y - offsetY);
            }
        }

        private void ZeichenPanel_Resize(object sender, EventArgs e)
        {
            this.Invalidate(true); // To invoke a repaint on resizing
        }

        /// <summary>
        /// Fires once, 3.5 s after SetGezeigteZeit(…, true) started it. Clearing dtGoto removes the
        /// green marker on the repaint.
        /// </summary>
        private void timerGoto_Tick(object sender, System.EventArgs e)
        {
            dtGoto = DateTime.MinValue;
            timerGoto.Enabled = false;
            this.Refresh();
        }

        /// <summary>
        /// Fires once, 3.5 s after SetGezeigteZeitPfeil started it, and hides the marker arrow.
        /// </summary>
        private void timerPfeil_Tick(object sender, System.EventArgs e)
        {
            pfeilKoordinaten = new Point(0, 0);
            pfeilAnzeigen = false;
            timerPfeil.Enabled = false;
            this.Refresh();
        }

        /// <summary>
        /// Turning itself off makes each rest of the mouse produce one tooltip update.
        /// panelDraw_MouseUp also calls this directly after a plain release.
        /// </summary>
        private void timerMove_Tick(object sender, System.EventArgs e)
        {
            // During drag-and-drop the move timer keeps running and no tooltip is built.
            if (ParentForm.DragDropMode)
            {
                return;
            }

            timerMove.Enabled = false;

            GetToolTipCaption();
            // An empty caption removes the tooltip from panelDraw. ShowAlways lets the tooltip
            // appear even while the form is not active.
            if (toolTipCaption == "")
            {
                toolTip.SetToolTip(panelDraw, null);
            }
            else
            {
                toolTip.SetToolTip(panelDraw, toolTipCaption);
                toolTip.ShowAlways = true;
            }
            this.Refresh();
        }

        /// <summary>
        /// Only ends the double-click window opened by panelDraw_MouseDown. A press after this tick
        /// starts a new window instead of opening the edit dialog.
        /// </summary>
        private void timerDoppelklick_Tick(object sender, System.EventArgs e)
        {
            timerDoppelklick.Enabled = false;
        }

        /// <summary>
        /// Text built by GetToolTipCaption and shown by timerMove_Tick. Empty means no tooltip, and
        /// MouseLeave clears it.
        /// </summary>
        private string toolTipCaption = "";

        /// <summary>
        /// Picks the row under the mouse and builds text for the kind found. A heading gives its
        /// overview label. A bar on a machine or storage row gives order, article, document,
        /// operation and time details. An empty spot on a machine row asks the row itself, and the
        /// workforce row lists availability against planned need for the day. Every non-empty
        /// result except the heading label is also stored in ParentForm.LastToolTip.
        /// </summary>
        private void GetToolTipCaption()
        {
            // Mouse coordinates are relative to the panel, so the scroll offsets are added to find
            // the row and bar under the mouse.
            ZeichenObjekt curItem = listeZeichenobjekte.GetZeichenObjekt(Mausposition.Y + OffsetY);
            toolTipCaption = "";
            if (curItem is ÜberschriftenObjekt)
            {
                toolTipCaption = curItem.ÜbersichtObjekt.Bezeichnung;
                return;
            }

            if ((curItem is MaschinenObjekt) || (curItem is AblageObjekt))
            {
                bool istMaschine = (curItem is MaschinenObjekt);
                LEFzuordnung curLEF = listeZeichenobjekte.GetLEFzuordnung(Mausposition.X + offsetX, Mausposition.Y + offsetY);
                if (curLEF != null)
                {
                    // The first line names the reference, the kind of entry, the article number
                    // and the article name.
                    toolTipCaption = curLEF.RefBez + " (";
                    // FapAgID 0 marks an offer-only entry. Otherwise the order type decides
                    // between offer and order.
                    if (curLEF.FapAgID == 0)
                    {
                        toolTipCaption += Sprachtools.Translate("Angebot");
                    }
                    else if (curLEF.FertigungsauftragTyp == FertigungsauftragTyp.Angebot)
                    {
                        toolTipCaption += Sprachtools.Translate("Fertigungsangebot");
                    }
                    else
                    {
                        toolTipCaption += Sprachtools.Translate("Fertigungsauftrag");
                    }
                    toolTipCaption += ") " + curLEF.ArtikelNummer + " - " + curLEF.ArtikelBezeichnung + "\r\n";

                    // The drawing number line is added only for a non-empty value.
                    if (curLEF.Zeichnungsnummer != "")
                    {
                        toolTipCaption += Sprachtools.Translate("Zeichnungsnummer") + ": " + curLEF.Zeichnungsnummer + "\r\n";
                    }


                    // One line per document position linked to the bar: document, position,
                    // customer and delivery date.
                    foreach (LEFbelegZuordnung curBZ in curLEF.BelegZuordnungen)
                    {
                        toolTipCaption += curBZ.BelegName + " " + Sprachtools.Translate("Pos.") + " " + curBZ.BelegPositionsNummer + ": " + curBZ.Kunde + " " + Sprachtools.Translate("Liefertermin: ") + curBZ.LieferTermin.ToShortDateString() + "\r\n";
                    }

                    // After a blank line come the operation's position in the order, its name and
                    // its processing type.
                    toolTipCaption += "\r\n" + Sprachtools.Translate("FA-Pos.") + " " + curLEF.PositionAGinFA + " " + curLEF.BezeichnungArbeitsgang + " (" + curLEF.BearbTypToString + ")\r\n";

                    if (istMaschine)
                    {
                        toolTipCaption += Sprachtools.Translate("Maschine") + ": " + ((MaschinenObjekt)curItem).LEFMaschine.MaschBez + "\r\n\r\n";

                        // Minutes are turned into seconds for Time2String. The cast to uint needs
                        // non-negative minutes.
                        toolTipCaption += Sprachtools.Translate("Planzeit") + "\r\n" + curLEF.StartZeitUTC.ToLocalTime().ToString() + " - " + curLEF.EndeZeitUTC.ToLocalTime().ToString() + "\r\n" + Sprachtools.Translate("Brutto") + ": " + WindowsControlLibrary.WertEinheit.Time2String((uint)(curLEF.BruttoMinuten * 60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit) + "\r\n" + Sprachtools.Translate("Netto") + ": " + WindowsControlLibrary.WertEinheit.Time2String((uint)(curLEF.NettoMinuten * 60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                        if (curLEF.FapAgID != 0)
                        {
                            // Istzeiten vorhanden?
                            toolTipCaption += "\r\n\r\n" + Sprachtools.Translate("Istzeiten (gesamter Arbeitsgang)") + "\r\n";
                            // Time records are loaded for the bar's operation and machine. The
                            // first one in the list supplies the displayed start.
                            List<LEFmaschZeiterfassung> listeIstZeiten = LEFmaschZeiterfassung.LadeEinträgeSortiert(curLEF.FapAgID, curLEF.LefMaschineID);
                            uint gesamtSekunden = 0;
                            bool laeuft = false;
                            DateTime letztesEnde = DateTime.MinValue;
                            // Database time in UTC, matching the UTC record times, serves as the
                            // end for records that are still running.
                            DateTime dtNow = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();

                            // Only time records with the same processing type as the bar count.
                            // Running records count up to database time now.
                            foreach (LEFmaschZeiterfassung curZE in listeIstZeiten)
                            {
                                if (curLEF.BearbTyp == curZE.Bearbeitungstyp)
                                {
                                    if (curZE.Läuft)
                                    {
                                        laeuft = true;
                                        gesamtSekunden += curZE.SekundenVor(dtNow, true);
                                    }
                                    else
                                    {
                                        // letztesEnde holds the latest end of the finished records
                                        // and is shown when no record is running.
                                        if (letztesEnde < curZE.EndeZeitUTC)
                                        {
                                            letztesEnde = curZE.EndeZeitUTC;
                                        }
                                        // A finished record adds its full duration; for example
                                        // 08:00–09:30 adds 5400 seconds.
                                        gesamtSekunden += (uint)(curZE.EndeZeitUTC - curZE.StartZeitUTC).TotalSeconds;
                                    }
                                }
                            }
                            // The empty check counts all loaded records, including those of
                            // another processing type.
                            if (listeIstZeiten.Count == 0)
                            {
                                if (curLEF.ZeiterfassungAbgeschlossen)
                                {
                                    toolTipCaption += Sprachtools.Translate("Arbeitsgang abgeschlossen, keine Zeiterfassung");
                                }
                                else
                                {
                                    toolTipCaption += Sprachtools.Translate("noch nicht begonnen");
                                }
                            }
                            else
                            {
                                // The first record is taken as the earliest start, which relies on
                                // LadeEinträgeSortiert returning records sorted.
                                toolTipCaption += listeIstZeiten[0].StartZeitUTC.ToLocalTime().ToString() + " - " + (laeuft ? Sprachtools.Translate("Zeiterfassung läuft") : letztesEnde.ToLocalTime().ToString()) + "\r\n" + Sprachtools.Translate("gemeldete Maschinenzeit") + ": " + WindowsControlLibrary.WertEinheit.Time2String(gesamtSekunden, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                                if (curLEF.ZeiterfassungAbgeschlossen)
                                {
                                    toolTipCaption += "\r\n" + Sprachtools.Translate("Arbeitsgang abgeschlossen");
                                }
                            }
                        }
                    }
                    else
                    {
                        // Storage rows show the translated label of their LEFablageTyp, the place
                        // name, and the planned start and end.
                        if (((AblageObjekt)curItem).LEFablageTyp == LEFablageTyp.FREMDLEISTER)
                        {
                            toolTipCaption += Sprachtools.Translate("Fremdleister");
                        }
                        if (((AblageObjekt)curItem).LEFablageTyp == LEFablageTyp.LAGER)
                        {
                            toolTipCaption += Sprachtools.Translate("Ablage");
                        }
                        if (((AblageObjekt)curItem).LEFablageTyp == LEFablageTyp.SPEDITION)
                        {
                            toolTipCaption += Sprachtools.Translate("Spedition");
                        }
                        toolTipCaption += ": " + ((AblageObjekt)curItem).LEFablage.Bezeichnung + "\r\n";

                        toolTipCaption += Sprachtools.Translate("Planzeit") + ": " + curLEF.StartZeitUTC.ToLocalTime().ToString() + " - " + curLEF.EndeZeitUTC.ToLocalTime().ToString();
                    }
                    // The text is stored in the parent form as well. The return skips the
                    // empty-spot lookup below.
                    ParentForm.LastToolTip = toolTipCaption;
                    return;
                }

                if (istMaschine)
                {
                    // No bar was hit. A machine row may still supply a tooltip for the spot, while
                    // storage rows leave the text empty.
                    toolTipCaption = ((MaschinenObjekt)curItem).GetToolTip(Mausposition.X + offsetX, Mausposition.Y + offsetY);
                    if (toolTipCaption != "")
                    {
                        ParentForm.LastToolTip = toolTipCaption;
                        return;
                    }
                }

            }
            else if (curItem is ArbeitskraftübersichtObjekt)
            {
                ArbeitskraftübersichtObjekt auoCurItem = curItem as ArbeitskraftübersichtObjekt;
                // The day under the mouse. Availability and planned need are taken for that day,
                // from midnight to the next midnight.
                DateTime datum = Offset2LokaleZeit(Mausposition.X + this.OffsetX).Date;
                List<ArbeitskraftVerfügbarkeit> aktAnzahlListe = auoCurItem.Akvh.GetBereich(datum, datum.AddDays(1));
                List<ArbeitskraftVerfügbarkeit> planAnzahlListe = auoCurItem.AkvhPlan.GetBereich(datum, datum.AddDays(1));
                toolTipCaption = this.tage[(int)datum.DayOfWeek] + ", " + datum.ToShortDateString() + "\r\n\r\n";
                toolTipCaption = toolTipCaption + Sprachtools.Translate("Anwesende Arbeitskräfte nach Schichtmodell:") + "\r\n";
                foreach (ArbeitskraftVerfügbarkeit va in aktAnzahlListe)
                {
                    toolTipCaption = toolTipCaption + va.von.ToShortTimeString() + " - " + va.bis.ToShortTimeString() + " : " + va.Anzahl + "\r\n";
                }
                toolTipCaption = toolTipCaption + "\r\n" + Sprachtools.Translate("Benötigte Arbeitskräfte nach Plan:") + "\r\n";
                foreach (ArbeitskraftVerfügbarkeit va in planAnzahlListe)
                {
                    toolTipCaption = toolTipCaption + va.von.ToShortTimeString() + " - " + va.bis.ToShortTimeString() + " : " + va.Anzahl + "\r\n";
                }

                // The trailing line break from the last availability line is removed.
                if (toolTipCaption.EndsWith("\r\n"))
                {
                    toolTipCaption = toolTipCaption.Substring(0, toolTipCaption.Length - 2);
                }
                ParentForm.LastToolTip = toolTipCaption;
            }
        }

        /// <summary>
        /// Lets the parent form forward key presses to the protected handler below.
        /// </summary>
        public bool PublicProcessCmdKey(ref Message msg, Keys keyData)
        {
            return this.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Handles navigation keys only, and each handled key returns true so it is not processed
        /// further. The properties clamp the offsets, so pressing Left at offset 0 leaves it at 0.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (listeZeichenobjekte == null)
            {
                return false;
            }
            if (keyData == Keys.Left)
            {
                // The arrow keys scroll horizontally by one Schrittweite of the mode and
                // vertically by 32 pixels. Home and End page horizontally by one view width. All
                // clamping is done in the OffsetX and OffsetY setters.
                this.OffsetX -= Anzeigemodus.Schrittweite(anzeigeModus);
                this.Refresh();
                return true;
            }
            if (keyData == Keys.Right)
            {
                this.OffsetX += Anzeigemodus.Schrittweite(anzeigeModus);
                this.Refresh();
                return true;
            }
            if (keyData == Keys.Up)
            {
                this.OffsetY -= 32;
                this.Refresh();
                return true;
            }
            if (keyData == Keys.Down)
            {
                this.OffsetY += 32;
                this.Refresh();
                return true;
            }
            if (keyData == Keys.PageUp)
            {
                this.OffsetY = this.OffsetY - this.SizeZeichenbereich.Height;
                this.Refresh();
                return true;
            }
            if (keyData == Keys.PageDown)
            {
                this.OffsetY = this.OffsetY + this.SizeZeichenbereich.Height;
                this.Refresh();
                return true;
            }
            if (keyData == Keys.Home)
            {
                this.OffsetX = this.OffsetX - this.SizeZeichenbereich.Width;
                this.Refresh();
                return true;
            }
            if (keyData == Keys.End)
            {
                this.OffsetX = this.OffsetX + this.SizeZeichenbereich.Width;
                this.Refresh();
                return true;
            }
            // F5 reloads workforce, rows and timeline for the current range.
            if (keyData == Keys.F5)
            {
                this.AllesNeuLadenUndZeichnen(true);
                return true;
            }

            // Apart from F1 and Ctrl+Q, keys are not passed to the base class, so other command
            // keys are reported as unhandled.
            return ((keyData == Keys.F1) || (keyData == (Keys.Q | Keys.Control))) && base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// A standard wheel notch has a Delta of 120, so one notch scrolls 60 pixels, and rolling
        /// towards the user (negative Delta) scrolls down. The wheel is ignored until the parent
        /// form reports it is loaded.
        /// </summary>
        private void ZeichenPanel_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!ParentForm.Geladen)
            {
                return;
            }
            // Mouse-Rad
            OffsetY -= e.Delta / 2;
            this.Refresh();
        }

        private void hScrollBar_MouseHover(object sender, EventArgs e)
        {
            // The scrollbar hover handlers act only during drag-and-drop. Hovering the horizontal
            // bar scrolls down, and hovering the vertical bar scrolls right.
            if (!ParentForm.DragDropMode)
            {
                return;
            }
            OffsetY += 32;
            this.Refresh();
        }

        private void vScrollBar_MouseHover(object sender, EventArgs e)
        {
            if (!ParentForm.DragDropMode)
            {
                return;
            }
            OffsetX += Anzeigemodus.Schrittweite(anzeigeModus);
            this.Refresh();
        }

        private void panelZeit_MouseMove(object sender, MouseEventArgs e)
        {
            if (ParentForm.DragDropMode)
            {
                // During a drag, mouse moves over neighbouring panels are mapped into panelDraw
                // coordinates and handled as drag moves there. This lets auto-scroll work when the
                // cursor leaves the drawing area.
                Point koordPanel = this.panelDraw.PointToClient(this.panelZeit.PointToScreen(e.Location));
                // The synthetic event always reports the left button, so a drag started from a
                // forwarded move is a plain move rather than a resize.
                panelDraw_MouseMove(null, new MouseEventArgs(MouseButtons.Left, 1, koordPanel.X, koordPanel.Y, 0));
            }
        }

        private void panelObereEcke_MouseMove(object sender, MouseEventArgs e)
        {
            if (ParentForm.DragDropMode)
            {
                Point koordPanel = this.panelDraw.PointToClient(this.panelObereEcke.PointToScreen(e.Location));
                panelDraw_MouseMove(null, new MouseEventArgs(MouseButtons.Left, 1, koordPanel.X, koordPanel.Y, 0));
            }
        }

        /// <summary>
        /// Focus lets arrow keys and F5 reach ProcessCmdKey after a click on the header.
        /// </summary>
        private void panelZeit_MouseDown(object sender, MouseEventArgs e)
        {
            this.Focus();
        }

        private void ZeichenPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (ParentForm.DragDropMode)
            {
                Point koordPanel = this.panelDraw.PointToClient(this.PointToScreen(e.Location));
                panelDraw_MouseMove(null, new MouseEventArgs(MouseButtons.Left, 1, koordPanel.X, koordPanel.Y, 0));
            }
        }

        /// <summary>
        /// A second nearby left press inside the double-click window opens the edit dialog and
        /// stops. Otherwise the window is opened again and any earlier drag is reset. The bar under
        /// the press, with any button, then arms a drag and becomes the parent form's current
        /// assignment.
        /// </summary>
        private void panelDraw_MouseDown(object sender, MouseEventArgs e)
        {
            // This is a hand-made double click: a second left press while timerDoppelklick runs,
            // within 3 pixels of the first. It opens the edit dialog for the bar hit.
            if (e.Button == MouseButtons.Left && timerDoppelklick.Enabled && Math.Abs(letzterKlick.X - e.X) < 4 && Math.Abs(letzterKlick.Y - e.Y) < 4)
            {
                ZeichenObjekt curItem = listeZeichenobjekte.GetZeichenObjekt(e.Y + OffsetY);
                if (curItem != null)
                {
                    if ((curItem is MaschinenObjekt) || (curItem is AblageObjekt))
                    {
                        LEFzuordnung curLEF = listeZeichenobjekte.GetLEFzuordnung(e.X + offsetX, e.Y + offsetY);
                        if (curLEF != null)
                        {
                            toolTip.SetToolTip(panelDraw, "");
                            aktuellerDatensatz = new ContextMenuObject();
                            aktuellerDatensatz.ZeichenObjekt = curItem;
                            aktuellerDatensatz.LefZuordnung = curLEF;
                            // The edit handler is called directly with a filled context, the same
                            // way the context menu item calls it.
                            miLEFzuordnungBearbeiten_Click(null, null);
                            return;
                        }
                    }
                }
            }
            timerDoppelklick.Enabled = true;
            letzterKlick.X = e.X;
            letzterKlick.Y = e.Y;

            Focus();
            // Any leftover drag state in the parent form is cleared before the new press is
            // evaluated.
            ParentForm.ResetDragDrop();
            this.Cursor = Cursors.Default;
            if (listeZeichenobjekte == null)
            {
                return;
            }

            this.Refresh();

            // Pressing on a bar arms drag mode. The real drag starts only in MouseMove, after the
            // DRAGPIXEL threshold.
            dragdropLEFzuordnung = listeZeichenobjekte.GetLEFzuordnung(e.X + offsetX, e.Y + offsetY);
            if (dragdropLEFzuordnung != null)
            {
                dragStartPoint = e.Location;
                ParentForm.DragDropMode = true;
                ParentForm.AktuelleZuordnung = dragdropLEFzuordnung;
            }

            // Arrows are recomputed for the parent form's current assignment, which was just
            // replaced if a bar was hit.
            VonBisPfeileBerechnen();
        }

        /// <summary>
        /// Polylines in content coordinates. pfeilVon runs from the predecessor to the current
        /// assignment and pfeilBis from the current assignment to its successor.
        /// VonBisPfeileBerechnen rebuilds them, and ClearPfeile empties them whenever rows or bars
        /// change.
        /// </summary>
        private List<Point> pfeilVon = new List<Point>();
        private List<Point> pfeilBis = new List<Point>();

        public void ClearPfeile()
        {
            pfeilVon.Clear();
            pfeilBis.Clear();
        }

        /// <summary>
        /// Runs only when the user setting asks for arrows and a current assignment exists. The
        /// entries of its production order are loaded, or, without an order, those of its offer
        /// position. An entry with neither gets no arrows. At least two entries are needed, and an
        /// entry whose ID is not found gets no arrows either.
        /// </summary>
        public void VonBisPfeileBerechnen()
        {
            List<LEFzuordnung> list = null;
            ClearPfeile();
            if (ParentForm.NutzerEinstellungen.PfeileAnzeigen && (ParentForm.AktuelleZuordnung != null))
            {
                if (ParentForm.AktuelleZuordnung.FertigungsauftragID != 0)
                {
                    // The entries are sorted by how they belong to the order or offer. The
                    // neighbours of the current entry in this order become the ends of the from
                    // and to arrows.
                    list = LEFzuordnung.QuickSortNachZugehörigkeit(LEFzuordnung.LadeEinträgeFA(ParentForm.AktuelleZuordnung.FertigungsauftragID, null, ParentForm, ParentForm.NutzerEinstellungen, true), LEFzugehörigkeit.AUFTRAG, true, true);
                }
                else if (ParentForm.AktuelleZuordnung.WaWiAngebotPositionID != 0)
                {
                    list = LEFzuordnung.QuickSortNachZugehörigkeit(LEFzuordnung.LadeEinträgeBelegPosition(ParentForm.AktuelleZuordnung.WaWiAngebotPositionID, null, ParentForm, ParentForm.NutzerEinstellungen, true), LEFzugehörigkeit.ANGEBOT, true, true);
                }

                if (listeZeichenobjekte != null && list != null && list.Count > 1)
                {
                    LEFzuordnung vorgaenger = null;
                    LEFzuordnung nachfolger = null;

                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].ID == ParentForm.AktuelleZuordnung.ID)
                        {
                            if (i > 0)
                            {
                                vorgaenger = list[i - 1];
                            }
                            if (i < (list.Count-1))
                            {
                                nachfolger = list[i + 1];
                            }
                            break; 
                        }
                    }

                    if (vorgaenger != null)
                    {
                        BerechnePfeile(listeZeichenobjekte.GetPoint(vorgaenger, false, imageDraw.Width, true, this), listeZeichenobjekte.GetPoint(ParentForm.AktuelleZuordnung, true, LokaleZeit2Offset(anzeigeBisLokal), false, this), pfeilVon);
                    }
                    if (nachfolger != null)
                    {
                        BerechnePfeile(listeZeichenobjekte.GetPoint(ParentForm.AktuelleZuordnung, false, imageDraw.Width, false, this), listeZeichenobjekte.GetPoint(nachfolger, true, LokaleZeit2Offset(anzeigeBisLokal), true, this), pfeilBis);
                    }
                }
            }
        }

        /// <summary>
        /// Example: start (100,50) and end (200,120). Since 100 &lt; 168 the points are (100,50),
        /// (114,50), (114,120), (200,120). With end (110,120) the path is (100,50), (114,50),
        /// (114,85), (92,85), (92,120), (110,120).
        /// </summary>
        private void BerechnePfeile(Point start, Point ende, List<Point> liste)
        {
            // A negative Y from GetPoint means a point that cannot be drawn. In that case no arrow
            // is built.
            if ((start.Y >= 0) && (ende.Y >= 0))
            {
                liste.Add(start);
                // Arrows on the same row are a straight line. Otherwise the path leaves 14 pixels
                // to the right. If the target is more than 32 pixels further right, it drops
                // straight down. If not, it turns back at half height and comes in 18 pixels left
                // of the target.
                if (start.Y != ende.Y)
                {
                    liste.Add(new Point(start.X + 14, start.Y));
                    if (start.X < ende.X - 32)
                    {
                        liste.Add(new Point(start.X + 14, ende.Y));
                    }
                    else
                    {
                        liste.Add(new Point(start.X + 14, (ende.Y + start.Y) / 2));
                        liste.Add(new Point(ende.X - 18, (ende.Y + start.Y) / 2));
                        liste.Add(new Point(ende.X - 18, ende.Y));
                    }
                }
                liste.Add(ende);
            }
        }


        /// <summary>
        /// Has two phases. While a bar is armed but no drag item exists, each move is tested
        /// against the drag threshold, and the first move beyond it creates the drag item and
        /// returns. Afterwards each move drags the bar, sets the cursor and auto-scrolls near the
        /// edges. Outside a drag, a move only records Mausposition and restarts the tooltip timer.
        /// </summary>
        private void panelDraw_MouseMove(object sender, MouseEventArgs e)
        {
            // VerschiebeModus?
            if (ParentForm.DragDropMode && ParentForm.EditMode && (ParentForm.LEFdragDropItem == null) && (dragdropLEFzuordnung != null))
            {
                // The drag item is created only after the mouse has moved past DRAGPIXEL, so a
                // plain click does not start a drag.
                if (Math.Abs(e.X - dragStartPoint.X) > LeitstandEF.DRAGPIXEL || Math.Abs(e.Y - dragStartPoint.Y) > LeitstandEF.DRAGPIXEL)
                {
                    this.Cursor = Cursors.Default;
                    List<LEFzuordnung> lstQuelle = new List<LEFzuordnung>();
                    lstQuelle.Add(dragdropLEFzuordnung);
                    // The source row is found from the press point, not from the current position.
                    ZeichenObjekt Quelle = listeZeichenobjekte.GetZeichenObjekt(dragStartPoint.Y + OffsetY);
                    if (Quelle == null)
                    {
                        return;
                    }

                    // Only the right button can resize. GetDragMode chooses between moving the
                    // start, moving the end, or no resize, based on the press position.
                    LEFdragMode Modus = (e.Button == MouseButtons.Right) ? dragdropLEFzuordnung.GetDragMode(offsetX + dragStartPoint.X) : LEFdragMode.NORESIZE;
                    // From here on LEFdragDropItem is set, so this block is skipped on later
                    // moves.
                    ParentForm.LEFdragDropItem = new LeitstandEFdragDropItem(Quelle, null, lstQuelle, ParentForm, e.Button == MouseButtons.Right, Modus, e.X, e.Y);
                    // StartDrag and GetDragMode take content coordinates, so the offsets are added
                    // to the press point.
                    dragdropLEFzuordnung.StartDrag(offsetX + dragStartPoint.X, offsetY + dragStartPoint.Y, Modus, anzeigeModus);
                    // Cursor
                    this.Cursor = (Modus == LEFdragMode.NORESIZE) ? Cursors.Default : Cursors.SizeWE;

                    ClearPfeile();

                    return;
                }
            }
            else
            {
                timerMove.Enabled = false;
                Mausposition.X = e.X;
                Mausposition.Y = e.Y;
            }

            bool drawnow = false;
            // This also runs for moves below the threshold and outside edit mode, calling Drag on
            // the armed bar. Repainting happens only in the drag-item branch below.
            if (dragdropLEFzuordnung != null)
            {
                dragdropLEFzuordnung.Drag(offsetX + e.X, offsetY + e.Y);
                drawnow = dragdropLEFzuordnung.IsVisible(offsetX, OffsetY, panelDraw.Width, panelDraw.Height);
            }

            if (ParentForm.DragDropMode && ParentForm.EditMode && ParentForm.LEFdragDropItem != null)
            {
                // Within a 20 pixel margin of the panel edge, or outside the panel, the view
                // auto-scrolls. Outside the panel it scrolls faster (a step of 1/10 instead of
                // 1/16).
                if (e.X >= 20 && e.Y >= 20 && e.X < panelDraw.Width - 20 && e.Y < panelDraw.Height - 20)
                {
                    if (listeZeichenobjekte == null || listeZeichenobjekte.Count == 0)
                    {
                        Cursor = Cursors.No;
                    }
                    else if ((listeZeichenobjekte.Contains((ParentForm.LEFdragDropItem.Source as ZeichenObjekt))) && (ParentForm.LEFdragDropItem.Mode == LEFdragMode.NORESIZE))
                    {
                        Cursor = Cursors.Default;
                    }
                    else if ((listeZeichenobjekte.Contains((ParentForm.LEFdragDropItem.Source as ZeichenObjekt))) && (ParentForm.LEFdragDropItem.Mode != LEFdragMode.NORESIZE))
                    {
                        Cursor = Cursors.SizeWE;
                    }
                    else
                    {
                        Cursor = (ParentForm.LEFdragDropItem.Mode == LEFdragMode.NORESIZE) ? Cursors.Cross : Cursors.SizeWE;
                    }
                }
                else
                {
                    this.Cursor = Cursors.SizeAll;
                    // No auto-scroll while the cursor is over the parent form's list view.
                    if (!ParentForm.CursorOverListView(this.panelDraw.PointToScreen(e.Location)))
                    {
                        // ScrollSpeed is an exponent, so a setting of 3 scrolls 8 times as fast.
                        int speedFactor = 1 << ParentForm.NutzerEinstellungen.ScrollSpeed;

                        if (e.X < 20)
                        {
                            // Example with ScrollSpeed 1 (factor 2): inside the margin a step is
                            // Schrittweite/16 × 2, outside it is Schrittweite/10 × 2. The integer
                            // division happens before the multiplication.
                            OffsetX -= (e.X < 0 ? (Anzeigemodus.Schrittweite(anzeigeModus) / 10) * speedFactor : (Anzeigemodus.Schrittweite(anzeigeModus) / 16) * speedFactor);
                            drawnow = true;
                        }
                        else if (e.X >= panelDraw.Width - 20)
                        {
                            OffsetX += (e.X >= panelDraw.Width ? (Anzeigemodus.Schrittweite(anzeigeModus) / 10) * speedFactor : (Anzeigemodus.Schrittweite(anzeigeModus) / 16) * speedFactor);
                            drawnow = true;
                        }
                        else if (e.Y >= panelDraw.Height - 20)
                        {
                            // Vertical auto-scroll moves 4 pixels times the speed factor per move
                            // event, e.g. 16 with a ScrollSpeed of 2. Scrolling happens only when
                            // a move event arrives, not on a timer.
                            OffsetY += 4 * speedFactor;
                            drawnow = true;
                        }
                        else if (e.Y <= 20)
                        {
                            OffsetY -= 4 * speedFactor;
                            drawnow = true;
                        }
                    }
                }

                if (drawnow)
                {
                    this.Refresh();
                }
            }
            else
            {
                // When not dragging, timerMove restarts on every move, so the tooltip is built
                // only once the mouse rests for 620 ms.
                timerMove.Enabled = true;
                Cursor = (ParentForm.LEFdragDropItem == null || ParentForm.LEFdragDropItem.Mode == LEFdragMode.NORESIZE) ? Cursors.Default : Cursors.SizeWE;
            }
        }

        /// <summary>
        /// Leaving the area cancels a pending tooltip and restores the cursor.
        /// </summary>
        private void panelDraw_MouseLeave(object sender, EventArgs e)
        {
            toolTipCaption = "";
            timerMove.Enabled = false;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// A pending drag item is dropped on the list view, on a row, or as a resize, and then the
        /// drag state is always cleared. After a real drop the chart is reloaded or repainted and
        /// the arrows and messages are refreshed. Otherwise a right click in edit mode opens a
        /// context menu, and any other release shows the tooltip at once.
        /// </summary>
        private void panelDraw_MouseUp(object sender, MouseEventArgs e)
        {
            aktuellerDatensatz = null;

            bool muss_gespeichert = false;
            bool ok = false;
            // This local variable hides the field fullDraw. Here it only decides between a full
            // reload and a simple repaint after the drop.
            bool fullDraw = false;
            this.Cursor = Cursors.Default;
            if (ParentForm.DragDropMode && ParentForm.EditMode && ParentForm.LEFdragDropItem != null)
            {
                // Verschieben des ausgewählten Balkens
                LeitstandEFdragDropItem DragDrop = ParentForm.LEFdragDropItem;
                if (listeZeichenobjekte == null || DragDrop == null)
                {
                    return;
                }
                // A release at the exact press point on the source row counts as a click, not a
                // drop.
                if ((listeZeichenobjekte.Contains(DragDrop.Source as ZeichenObjekt)) && (dragStartPoint.X == e.X) && (dragStartPoint.Y == e.Y))
                {
                    ParentForm.ResetDragDrop();
                    dragStartPoint = new Point(0, 0);
                    SetSelectedLEFzuordnungNull(true);
                    return;
                }
                // A release over the parent form's list view hands the drop to that view and skips
                // the row handling.
                if (ParentForm.CursorOverListView(panelDraw.PointToScreen(e.Location)))
                {
                    ParentForm.DropOnListView(panelDraw.PointToScreen(e.Location));
                    dragStartPoint = new Point(0, 0);
                    SetSelectedLEFzuordnungNull(true);
                    return;
                }
                // An empty drag item leaves nothing to place, so the drag is ended and the user is
                // warned.
                if ((DragDrop.LEFzuordnungen == null) || (DragDrop.LEFzuordnungen.Count == 0))
                {
                    SetSelectedLEFzuordnungNull(true);
                    MessageBox.Show(Sprachtools.Translate("Es wurde keine Zuordnung ausgewählt."), Sprachtools.Translate("Zuordnung verschieben"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Setze Nettozeit auf mindestens 1 Minute
                foreach (LEFzuordnung cur in DragDrop.LEFzuordnungen)
                {
                    if (cur.NettoMinuten < 1)
                    {
                        cur.NettoMinuten = 1;
                    }
                }
                if (DragDrop.Mode == LEFdragMode.NORESIZE)
                {
                    // Moving: the target row is the one under the release point. ItemDrop places
                    // the bars there and reports in fullDraw whether a full reload is needed.
                    ZeichenObjekt Ziel = listeZeichenobjekte.GetZeichenObjekt(e.Y + offsetY);
                    if (Ziel != null)
                    {
                        // Sub-row counts from before the drop, compared afterwards to decide
                        // whether heights change. A missing source counts as one sub-row.
                        int ZeilenHoeheAlt = Ziel.Zeilen;
                        ZeichenObjekt quelleZ = DragDrop.Source as ZeichenObjekt;
                        int QuelleHoeheAlt = quelleZ == null ? 1 : quelleZ.Zeilen;

                        List<LEFzuordnung> listDD = null;
                        listDD = Ziel.ItemDrop(DragDrop, e.X, e.Y, offsetX, offsetY, imageDraw.Width, imageDraw.Height, maxOffsetX, e.Button == MouseButtons.Left, out fullDraw);
                        if (listDD != null)
                        {
                            foreach (LEFzuordnung curItem in listDD)
                            {
                                // Each moved bar is re-sorted in the row collection after its
                                // times changed.
                                listeZeichenobjekte.AktualisiereSortierung(curItem);
                            }
                        }
                        ok = ((listDD != null) && (listDD.Count > 0));

                        if (listDD != null)
                        {
                            if (listDD.Count == 1)
                            {
                                // If a dropped bar lies outside the loaded time window,
                                // ZeitstrahlVerschieben widens the window and asks for a full
                                // reload. For several bars, only the earliest start and the latest
                                // end need to be checked.
                                fullDraw |= ZeitstrahlVerschieben(listDD[0]);
                            }
                            else if (listDD.Count > 1)
                            {
                                // Example: bars 08–10, 07–09 and 09–12 give min 07–09 and max
                                // 09–12, so both window edges are checked.
                                LEFzuordnung min = listDD[0];
                                LEFzuordnung max = listDD[0];
                                for (int i = 1; i < listDD.Count; i++)
                                {
                                    if (listDD[i].StartZeitUTC < min.StartZeitUTC)
                                    {
                                        min = listDD[i];
                                    }
                                    if (listDD[i].EndeZeitUTC > max.EndeZeitUTC)
                                    {
                                        max = listDD[i];
                                    }
                                }
                                fullDraw |= ZeitstrahlVerschieben(min);
                                // When one bar is both the earliest and the latest, it is checked
                                // only once.
                                if (!object.ReferenceEquals(min, max))
                                {
                                    fullDraw |= ZeitstrahlVerschieben(max);
                                }
                            }
                        }

                        // When no full reload follows, row heights are recalculated only if the
                        // target or source row gained or lost sub-rows.
                        if (!fullDraw && ((ZeilenHoeheAlt != Ziel.Zeilen) || ((quelleZ != null) && (QuelleHoeheAlt != quelleZ.Zeilen))))
                        {
                            ZeilenHöheBerechnen();
                        }
                    }
                }
                else
                {
                    // Resizing: only the first dragged assignment changes, and its row is found by
                    // looking it up in the collection.
                    ZeichenObjekt Ziel = null;
                    listeZeichenobjekte.GetLEFzuordnung(DragDrop.LEFzuordnungen[0], out Ziel);
                    if (Ziel != null)
                    {
                        // Time under the release point in UTC, which becomes the new start or end.
                        DateTime ersatz = Offset2UTC(offsetX + e.X);
                        try
                        {
                            if (DragDrop.Mode == LEFdragMode.DRAGEND)
                            {
                                // A resize keeps at least one minute between start and end.
                                if (ersatz < DragDrop.LEFzuordnungen[0].StartZeitUTC.AddMinutes(1))
                                {
                                    // Example: start 08:00 and a release at 07:50 give an end of
                                    // 08:01.
                                    ersatz = DragDrop.LEFzuordnungen[0].StartZeitUTC.AddMinutes(1);
                                }
                                DragDrop.LEFzuordnungen[0].SetEndeZeitUTCfallsMöglich(ersatz);
                            }
                            else if (DragDrop.Mode == LEFdragMode.DRAGSTART)
                            {
                                if (ersatz > DragDrop.LEFzuordnungen[0].EndeZeitUTC.AddMinutes(-1))
                                {
                                    ersatz = DragDrop.LEFzuordnungen[0].EndeZeitUTC.AddMinutes(-1);
                                }
                                DragDrop.LEFzuordnungen[0].SetStartZeitUTCfallsMöglich(ersatz);
                            }
                            DragDrop.LEFzuordnungen[0].Save();
                            // Neighbour entries gathered on the assignment are refreshed in the
                            // row. The list is then emptied so they are not applied twice.
                            if (DragDrop.LEFzuordnungen[0].NachbarObjekte.Count > 0)
                            {
                                Ziel.AktualisiereNachbarObjekte(DragDrop.LEFzuordnungen[0].NachbarObjekte);
                                DragDrop.LEFzuordnungen[0].NachbarObjekte.Clear();
                            }
                            Ziel.AktualisiereLefZuordnung(DragDrop.LEFzuordnungen[0]);
                            ok = true;
                            fullDraw = ZeitstrahlVerschieben(DragDrop.LEFzuordnungen[0]);
                            ZeilenHöheBerechnen();
                        }
                        catch
                        {
                            // Any failure while resizing asks for a full reload instead of a local
                            // update.
                            fullDraw = true;
                        }
                    }
                }
                // EndDrag is told to reset the dragged bar only when the drop did not succeed.
                SetSelectedLEFzuordnungNull(!ok);

                ParentForm.SucheAktualisieren();
            }

            // This is true only when a real drag item existed. A plain click leads to the context
            // menu or tooltip branch instead.
            muss_gespeichert |= ParentForm.DragDropMode && ParentForm.LEFdragDropItem != null;
            // Cleared after every release, drop or not. The second SetSelectedLEFzuordnungNull
            // call does nothing when the first one already ran.
            ParentForm.ResetDragDrop();
            dragStartPoint = new Point(0, 0);
            SetSelectedLEFzuordnungNull(true);
            if (muss_gespeichert)
            {
                // The local fullDraw, set by ItemDrop, ZeitstrahlVerschieben or a failed resize,
                // decides between reloading the drawing area and repainting in place.
                if (fullDraw)
                {
                    ParentForm.ZeichenbereichNeuladen();
                }
                else
                {
                    if (listeZeichenobjekte.AktualisiereArbeitsübersicht(this))
                    {
                        // Wenn zusätzliche Arbeitskräfte gebraucht werden, ist eine neue Höhenberechnung erforderlich
                        this.ZeilenHöheBerechnen();
                    }
                    this.Refresh();
                }
                VonBisPfeileBerechnen();
                ParentForm.UpdateMeldungen();
            }
            else
            {
                // KontextMenü
                if (e.Button == MouseButtons.Right && ParentForm.EditMode)
                {
                    // The row under the release point decides the menu items. aktuellerDatensatz
                    // records the row, the bar and the clicked local time for the handlers.
                    toolTip.SetToolTip(panelDraw, "");
                    toolTip.Hide(this);
                    ZeichenObjekt curItem = listeZeichenobjekte.GetZeichenObjekt(e.Y + OffsetY);
                    if (curItem == null)
                    {
                        return;
                    }

                    // Only the resource-column menu sets aktMaschObjekt, and it is cleared here
                    // before a new menu.
                    aktMaschObjekt = null;

                    ContextMenu men = new ContextMenu();

                    if (curItem is ÜberschriftenObjekt)
                    {
                        aktuellerDatensatz = new ContextMenuObject();
                        aktuellerDatensatz.GeklickterZeitpunktLokal = Offset2LokaleZeit(e.X + this.OffsetX);

                        // A machine group heading offers machine utilisation for the clicked month
                        // in addition to the settings item.
                        if (((ÜberschriftenObjekt)curItem).ObjektTyp == LEFzuordnungTyp.MASCHINE)
                        {
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Maschinenauslastung"), new EventHandler(miMaschinenauslastung_Click)));
                        }                        
                        if (((ÜberschriftenObjekt)curItem).ObjektTyp == LEFzuordnungTyp.ARBEITSKRAFT)
                        {
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miArbeitskräfteBearbeiten_Click)));
                        }
                        else if (((ÜberschriftenObjekt)curItem).ObjektTyp == LEFzuordnungTyp.FREMDLEISTER)
                        {
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miFremdleisterBearbeiten_Click)));
                        }
                        else if (((ÜberschriftenObjekt)curItem).ObjektTyp == LEFzuordnungTyp.ABLAGE)
                        {
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miAblagenBearbeiten_Click)));
                        }
                        else if (((ÜberschriftenObjekt)curItem).ObjektTyp == LEFzuordnungTyp.MASCHINE)
                        {
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miMaschineBearbeiten_Click)));
                        }
                        else if (((ÜberschriftenObjekt)curItem).ObjektTyp == LEFzuordnungTyp.SPEDITION)
                        {
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miSpeditionenBearbeiten_Click)));
                        }
                    }
                    else if ((curItem is MaschinenObjekt) || (curItem is AblageObjekt))
                    {
                        aktuellerDatensatz = new ContextMenuObject();
                        aktuellerDatensatz.ZeichenObjekt = curItem;
                        aktuellerDatensatz.LefZuordnung = listeZeichenobjekte.GetLEFzuordnung(e.X + offsetX, e.Y + offsetY);
                        aktuellerDatensatz.GeklickterZeitpunktLokal = Offset2LokaleZeit(e.X + this.OffsetX);
                        if (aktuellerDatensatz.LefZuordnung != null)
                        {

                            // Edit, delete and whole-order items appear only when a bar was hit.
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Bearbeiten"), new EventHandler(miLEFzuordnungBearbeiten_Click)));
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Löschen"), new EventHandler(miLEFzuordnungLöschen_Click)));
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate((aktuellerDatensatz.LefZuordnung.FertigungsauftragTyp == FertigungsauftragTyp.Angebot) ? "Angebot löschen" : "Auftrag löschen"), new EventHandler(miLEFauftragLöschen_Click)));
                            men.MenuItems.Add("-");
                            // The mark item toggles. It reads "Markierung aufheben" when this
                            // bar's order is already the marked one.
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate((ParentForm.NutzerEinstellungen.MarkierterFAindex == aktuellerDatensatz.LefZuordnung.FAindex) ? "Markierung aufheben" : ((aktuellerDatensatz.LefZuordnung.FertigungsauftragTyp == FertigungsauftragTyp.Angebot) ? "Angebot markieren" : "Auftrag markieren")), new EventHandler(miLEFzuordnungMarkieren_Click)));
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Aufteilen"), new EventHandler(miLEFzuordnungAufteilen_Click)));

                            // Verbindungsmenus
                            aktuellerDatensatz.VerwandteObjekte = curItem.GetVerwandteZuordnungen(aktuellerDatensatz.LefZuordnung);
                            MenuItem miVerbindungLinks = null;
                            MenuItem miVerbindungRechts = null;

                            foreach (LEFzuordnung curLefz in aktuellerDatensatz.VerwandteObjekte)
                            {
                                // Only exact contact (end equals start) allows joining. The first
                                // match on each side is used.
                                if ((miVerbindungLinks == null) && (curLefz.EndeZeitUTC == aktuellerDatensatz.LefZuordnung.StartZeitUTC))
                                {
                                    miVerbindungLinks = new MenuItem(Sprachtools.Translate("Verbinden"), new EventHandler(miLEFzuordnungVerbindenLinks_Click));
                                    men.MenuItems.Add(miVerbindungLinks);
                                    aktuellerDatensatz.Vorgänger = curLefz;
                                }
                                if ((miVerbindungRechts == null) && (curLefz.StartZeitUTC == aktuellerDatensatz.LefZuordnung.EndeZeitUTC))
                                {
                                    miVerbindungRechts = new MenuItem(Sprachtools.Translate("Verbinden"), new EventHandler(miLEFzuordnungVerbindenRechts_Click));
                                    men.MenuItems.Add(miVerbindungRechts);
                                    aktuellerDatensatz.Nachfolger = curLefz;
                                }
                            }
                            // When neighbours exist on both sides, the menu items are renamed so
                            // they can be told apart.
                            if ((miVerbindungLinks != null) && (miVerbindungRechts != null))
                            {
                                miVerbindungLinks.Text = Sprachtools.Translate("Verbinden mit Zuordnung links");
                                miVerbindungRechts.Text = Sprachtools.Translate("Verbinden mit Zuordnung rechts");
                            }
                        }

                        if (curItem is MaschinenObjekt)
                        {
                            // On an empty spot of a machine row, a time-record item appears when
                            // the row reports an operation. The lookup uses Mausposition, the last
                            // recorded mouse position, not e.
                            if (aktuellerDatensatz.LefZuordnung == null)
                            {
                                // evtl. Zeiterfassung
                                long agFapID = ((MaschinenObjekt)curItem).GetTechPosIndex(Mausposition.X + offsetX, Mausposition.Y + offsetY, out aktuellerDatensatz.Bezeichnung, out aktuellerDatensatz.Von, out aktuellerDatensatz.Bis);
                                if (agFapID > 0)
                                {
                                    aktuellerDatensatz.AgFapID = (int)agFapID;
                                    men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Zeiterfassung"), new EventHandler(miZeiterfassung_Click)));
                                }
                            }
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Maschinenauslastung"), new EventHandler(miMaschinenauslastung_Click)));
                        }

                        if (aktuellerDatensatz.LefZuordnung != null)
                        {
                            men.MenuItems.Add("-");
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate((aktuellerDatensatz.LefZuordnung.FertigungsauftragTyp == FertigungsauftragTyp.Angebot) ? "Angebot verschieben" : "Auftrag verschieben"), new EventHandler(miLEFauftragVerschieben_Click)));
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Links andocken"), new EventHandler(miLEFlinksAndocken_Click)));
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Rechts andocken"), new EventHandler(miLEFrechtsAndocken_Click)));
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Lagerzeiten ausrichten"), new EventHandler(miLEFlagerzeitenAusrichten_Click)));
                        }
                        if ((curItem is AblageObjekt) || (curItem is MaschinenObjekt))
                        {
                            // Block verschieben appears on every machine and storage row, whether
                            // or not a bar was hit.
                            men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Block verschieben"), new EventHandler(miBlockVerschieben_Click)));
                            if (men.MenuItems.Count > 0)
                            {
                                men.MenuItems.Add("-");
                            }

                            if (curItem is MaschinenObjekt)
                            {
                                men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miMaschineBearbeiten_Click)));
                            }
                            else
                            {
                                if (((AblageObjekt)curItem).LEFablageTyp == LEFablageTyp.FREMDLEISTER)
                                {
                                    men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miFremdleisterBearbeiten_Click)));
                                }
                                else if (((AblageObjekt)curItem).LEFablageTyp == LEFablageTyp.LAGER)
                                {
                                    men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miAblagenBearbeiten_Click)));
                                }
                                else if (((AblageObjekt)curItem).LEFablageTyp == LEFablageTyp.SPEDITION)
                                {
                                    men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miSpeditionenBearbeiten_Click)));
                                }
                            }
                        }
                    }
                    else if (curItem is ArbeitskraftübersichtObjekt)
                    {
                        // Übersicht
                        ArbeitskraftübersichtObjekt auoCurItem = curItem as ArbeitskraftübersichtObjekt;
                        // The workforce row opens a day overview dialog for the clicked day at
                        // once, instead of a menu, and returns.
                        DateTime datum = Offset2LokaleZeit(e.X + this.OffsetX).Date;
                        List<ArbeitskraftVerfügbarkeit> aktAnzahlListe = auoCurItem.Akvh.GetBereich(datum, datum.AddDays(1));
                        List<ArbeitskraftVerfügbarkeit> planAnzahlListe = auoCurItem.AkvhPlan.GetBereich(datum, datum.AddDays(1));

                        // Assignments of that day are loaded for all machine IDs present in the
                        // rows.
                        LeitstandEFTagesÜbersichtDialog dlg = new LeitstandEFTagesÜbersichtDialog(datum, aktAnzahlListe, planAnzahlListe, LEFzuordnung.LadeEinträge(datum, datum.AddDays(1), listeZeichenobjekte.GetLefMaschinenIDs(), null, true, ParentForm, ParentForm.NutzerEinstellungen));
                        try
                        {
                            // While the dialog is moved, the panel behind it is repainted, and the
                            // handler is removed afterwards.
                            dlg.Move += new EventHandler(RefreshPanel);
                            if (dlg.ShowDialog(ParentForm) == DialogResult.OK)
                            {
                                AllesNeuLadenUndZeichnen(true);
                            }
                            dlg.Move -= new EventHandler(RefreshPanel);
                        }
                        finally
                        {
                            if (dlg != null)
                            {
                                dlg.Dispose();
                            }
                        }
                        return;
                    }

                    if (men.MenuItems.Count > 0)
                    {
                        // The menu opens at the release point only if at least one item was added.
                        men.Show(panelDraw, new Point(e.X, e.Y));
                    }
                }
                else
                {
                    // A plain release repaints and builds the tooltip immediately instead of
                    // waiting for timerMove.
                    this.Refresh();
                    timerMove_Tick(null, null);
                }
            }
        }

        private void RefreshPanel(object sender, EventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// Opens the options dialog on the machine tab and preselects the machine when the context
        /// is a machine row. The whole chart is reloaded afterwards, whatever the dialog returned.
        /// </summary>
        private void miMaschineBearbeiten_Click(object sender, EventArgs e)
        {
            using (LeitstandEFOptionenDialog dlg = new LeitstandEFOptionenDialog())
            {
                dlg.Move += new EventHandler(RefreshPanel);
                dlg.SetTabMaschinen();
                if ((aktuellerDatensatz != null) && (aktuellerDatensatz.ZeichenObjekt != null) && (aktuellerDatensatz.ZeichenObjekt is MaschinenObjekt))
                {
                    dlg.SelectMaschineID(((MaschinenObjekt)aktuellerDatensatz.ZeichenObjekt).LEFMaschine.ID);
                }
                dlg.ShowDialog(ParentForm);
                dlg.Move -= new EventHandler(RefreshPanel);
            }
            AllesNeuLadenUndZeichnen(true);
        }

        /// <summary>
        /// Same pattern on the workforce tab, with a full reload regardless of the result.
        /// </summary>
        private void miArbeitskräfteBearbeiten_Click(object sender, EventArgs e)
        {
            using (LeitstandEFOptionenDialog dlg = new LeitstandEFOptionenDialog())
            {
                dlg.Move += new EventHandler(RefreshPanel);
                dlg.SetTabArbeitskräfte();
                dlg.ShowDialog(ParentForm);
                dlg.Move -= new EventHandler(RefreshPanel);
            }
            AllesNeuLadenUndZeichnen(true);
        }

        /// <summary>
        /// Same pattern on the Fremdleister tab.
        /// </summary>
        private void miFremdleisterBearbeiten_Click(object sender, EventArgs e)
        {
            using (LeitstandEFOptionenDialog dlg = new LeitstandEFOptionenDialog())
            {
                dlg.Move += new EventHandler(RefreshPanel);
                dlg.SetTabFremdleister();
                dlg.ShowDialog(ParentForm);
                dlg.Move -= new EventHandler(RefreshPanel);
            }
            AllesNeuLadenUndZeichnen(true);
        }

        /// <summary>
        /// Same pattern on the Ablagen tab.
        /// </summary>
        private void miAblagenBearbeiten_Click(object sender, EventArgs e)
        {
            using (LeitstandEFOptionenDialog dlg = new LeitstandEFOptionenDialog())
            {
                dlg.Move += new EventHandler(RefreshPanel);
                dlg.SetTabAblagen();
                dlg.ShowDialog(ParentForm);
                dlg.Move -= new EventHandler(RefreshPanel);
            }
            AllesNeuLadenUndZeichnen(true);
        }

        /// <summary>
        /// Same pattern on the Speditionen tab.
        /// </summary>
        private void miSpeditionenBearbeiten_Click(object sender, EventArgs e)
        {
            using (LeitstandEFOptionenDialog dlg = new LeitstandEFOptionenDialog())
            {
                dlg.Move += new EventHandler(RefreshPanel);
                dlg.SetTabSpeditionen();
                dlg.ShowDialog(ParentForm);
                dlg.Move -= new EventHandler(RefreshPanel);
            }
            AllesNeuLadenUndZeichnen(true);
        }

        /// <summary>
        /// Example: a 2-hour bar starting 10:00 with a neighbour time of 09:00 moves to
        /// 09:00–11:00. If the neighbour time is not earlier than the start, nothing changes.
        /// </summary>
        private void miLEFlinksAndocken_Click(object sender, EventArgs e)
        {
            if ((aktuellerDatensatz == null) || (aktuellerDatensatz.LefZuordnung == null))
            {
                return;
            }
            try
            {
                // Docking moves the bar to the nearest neighbour's time and shifts the other end
                // so the duration stays the same. Failures are swallowed.
                DateTime vorgaenger = aktuellerDatensatz.LefZuordnung.NachbarUTC(true);
                if (aktuellerDatensatz.LefZuordnung.StartZeitUTC > vorgaenger)
                {
                    aktuellerDatensatz.LefZuordnung.SetStartZeitUTC(vorgaenger, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
                    aktuellerDatensatz.LefZuordnung.Save();
                    this.AllesNeuLadenUndZeichnen(true);
                    this.Refresh();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirror of left docking: the end moves to the later neighbour time and the start follows.
        /// The local vorgaenger holds the right-hand neighbour's time here.
        /// </summary>
        private void miLEFrechtsAndocken_Click(object sender, EventArgs e)
        {
            if ((aktuellerDatensatz == null) || (aktuellerDatensatz.LefZuordnung == null))
            {
                return;
            }
            try
            {
                DateTime vorgaenger = aktuellerDatensatz.LefZuordnung.NachbarUTC(false);
                if (aktuellerDatensatz.LefZuordnung.EndeZeitUTC < vorgaenger)
                {
                    aktuellerDatensatz.LefZuordnung.SetEndeZeitUTC(vorgaenger, LEFzeitberechnung.ÄNDERE_STARTZEIT);
                    aktuellerDatensatz.LefZuordnung.Save();
                    this.AllesNeuLadenUndZeichnen(true);
                    this.Refresh();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads every entry of the bar's production order, or else of its offer position, and lets
        /// the dialog align their storage times. The chart is reloaded only on OK.
        /// </summary>
        private void miLEFlagerzeitenAusrichten_Click(object sender, EventArgs e)
        {
            if (aktuellerDatensatz == null || aktuellerDatensatz.LefZuordnung == null)
            {
                return;
            }

            IList<LEFzuordnung> list = null;
            if (aktuellerDatensatz.LefZuordnung.FertigungsauftragID > 0)
            {
                list = LEFzuordnung.LadeEinträgeFA(aktuellerDatensatz.LefZuordnung.FertigungsauftragID, null, ParentForm, ParentForm.NutzerEinstellungen, true);
            }
            else if (aktuellerDatensatz.LefZuordnung.WaWiAngebotPositionID > 0)
            {
                list = LEFzuordnung.LadeEinträgeBelegPosition(aktuellerDatensatz.LefZuordnung.WaWiAngebotPositionID, null, ParentForm, ParentForm.NutzerEinstellungen, true);
            }

            if (list != null && list.Count > 0)
            {
                using (LeitstandEFLagerAngleichenDialog dlg = new LeitstandEFLagerAngleichenDialog(list))
                {
                    dlg.Move += new EventHandler(RefreshPanel);
                    if (dlg.ShowDialog(ParentForm) == DialogResult.OK)
                    {
                        this.AllesNeuLadenUndZeichnen(true);
                    }
                    dlg.Move -= new EventHandler(RefreshPanel);
                }
            }
        }

        /// <summary>
        /// Works on the clicked machine or storage row from the clicked local time. On OK the
        /// dialog's entries are saved in one call. An error is shown, and the chart is reloaded in
        /// either case.
        /// </summary>
        private void miBlockVerschieben_Click(object sender, EventArgs e)
        {
            if (aktuellerDatensatz == null || aktuellerDatensatz.ZeichenObjekt == null)
            {
                return;
            }

            bool maschNichtAblage;
            int ablageMaschID;
            if (aktuellerDatensatz.ZeichenObjekt is MaschinenObjekt)
            {
                maschNichtAblage = true;
                ablageMaschID = ((MaschinenObjekt)aktuellerDatensatz.ZeichenObjekt).LEFMaschine.ID;
            }
            else if (aktuellerDatensatz.ZeichenObjekt is AblageObjekt)
            {
                maschNichtAblage = false;
                ablageMaschID = ((AblageObjekt)aktuellerDatensatz.ZeichenObjekt).LEFablage.ID;
            }
            else
            {
                return;
            }

            using (LeitstandEFBlockVerschiebenDialog dlg = new LeitstandEFBlockVerschiebenDialog(this, ablageMaschID, maschNichtAblage, aktuellerDatensatz.GeklickterZeitpunktLokal))
            {
                dlg.Move += new EventHandler(RefreshPanel);
                if (dlg.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    try
                    {
                        dlg.Zuordnungen.Schnellspeichern();
                    }
                    catch (Exception ex)
                    {
                        WindowsControlLibrary.ErrorDialog fehler = new WindowsControlLibrary.ErrorDialog(ex, Sprachtools.Translate("Fehler"), Sprachtools.Translate("Beim Verschieben der Zuordnungen ist ein Fehler aufgetreten."));
                        fehler.ExitOnButtonClick = false;
                        fehler.ShowDialog();
                    }
                    AllesNeuLadenUndZeichnen(true);
                }
                dlg.Move -= new EventHandler(RefreshPanel);
            }
        }

        /// <summary>
        /// Opens the edit dialog only in edit mode. After any result other than Cancel, a bar now
        /// outside the visible span is brought into view with the marker arrow. The chart is then
        /// reloaded, and the bar becomes the current assignment for search, messages and arrows.
        /// </summary>
        private void miLEFzuordnungBearbeiten_Click(object sender, EventArgs e)
        {
            if ((aktuellerDatensatz == null) || (aktuellerDatensatz.LefZuordnung == null) || !ParentForm.EditMode)
            {
                return;
            }
            using (LeitstandEFZuordnungBearbeitenDialog dlg = new LeitstandEFZuordnungBearbeitenDialog(aktuellerDatensatz.LefZuordnung, true))
            {
                dlg.Move += new EventHandler(RefreshPanel);
                if (dlg.ShowDialog(ParentForm) != DialogResult.Cancel)
                {
                    // evtl. anzeigen
                    if (Offset2LokaleZeit(offsetX) > aktuellerDatensatz.LefZuordnung.EndeZeitUTC.ToLocalTime() || Offset2LokaleZeit(offsetX + imageDraw.Width) < aktuellerDatensatz.LefZuordnung.StartZeitUTC.ToLocalTime())
                    {
                        // This happens when the bar ends before the left edge or starts after the
                        // right edge, compared in local time.
                        ParentForm.ZeigeZuordnung(aktuellerDatensatz.LefZuordnung, false);
                        PfeilAnzeigen(aktuellerDatensatz.LefZuordnung);
                    }

                    this.AllesNeuLadenUndZeichnen(false);
                    ParentForm.AktuelleZuordnung = aktuellerDatensatz.LefZuordnung;
                    ParentForm.SucheAktualisieren();
                    ParentForm.UpdateMeldungen();
                    VonBisPfeileBerechnen();
                }
                dlg.Move -= new EventHandler(RefreshPanel);
            }
        }

        /// <summary>
        /// After confirmation the bar is first removed from its row through a drag item holding
        /// only it, and then deleted. The view is updated locally: sorting, row heights, workforce
        /// row, current assignment, search and messages.
        /// </summary>
        private void miLEFzuordnungLöschen_Click(object sender, EventArgs e)
        {
            if ((aktuellerDatensatz == null) || (aktuellerDatensatz.LefZuordnung == null) || (aktuellerDatensatz.ZeichenObjekt == null))
            {
                return;
            }
            DialogResult result = MessageBox.Show(Sprachtools.Translate("Möchten Sie den Eintrag wirklich entfernen?"), Sprachtools.Translate("Zuordnung löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                List<LEFzuordnung> list = new List<LEFzuordnung>();
                list.Add(aktuellerDatensatz.LefZuordnung);
                // The bar is taken out of its row before it is deleted in the database, so the
                // drawing and the stored data agree.
                aktuellerDatensatz.ZeichenObjekt.Remove(new LeitstandEFdragDropItem(null, null, list, ParentForm,
                false, LEFdragMode.NORESIZE, 0, 0), null);

                aktuellerDatensatz.LefZuordnung.Delete();
                if (listeZeichenobjekte != null)
                {
                    listeZeichenobjekte.AktualisiereSortierung(aktuellerDatensatz.LefZuordnung);
                }
                ZeilenHöheBerechnen();
                AktualisiereArbeitsübersicht();
                ParentForm.AktuelleZuordnung = null;
                ParentForm.SucheAktualisieren();
                ParentForm.UpdateMeldungen();
                this.Refresh();
            }
            aktuellerDatensatz = null;
        }

        /// <summary>
        /// Deletes every assignment of the bar's order or offer after OK. The prompt names the
        /// order number, or else the first linked document and position. faNr keeps a trailing
        /// space so that {0} joins the following word.
        /// </summary>
        private void miLEFauftragLöschen_Click(object sender, EventArgs e)
        {
            if ((aktuellerDatensatz == null) || (aktuellerDatensatz.LefZuordnung == null) || (aktuellerDatensatz.ZeichenObjekt == null))
            {
                return;
            }

            string faNr = "";
            if (aktuellerDatensatz.LefZuordnung.FertigungsauftragID != 0)
            {
                faNr = aktuellerDatensatz.LefZuordnung.FertigungsauftragVolleNummer + " ";
            }
            else if (aktuellerDatensatz.LefZuordnung.BelegZuordnungen.Count > 0)
            {
                faNr = aktuellerDatensatz.LefZuordnung.BelegZuordnungen[0].BelegName + " Pos. " + aktuellerDatensatz.LefZuordnung.BelegZuordnungen[0].BelegPositionsNummer + " ";
            }
            string fUo = (aktuellerDatensatz.LefZuordnung.FertigungsauftragTyp == FertigungsauftragTyp.Angebot) ? "Angebot" : "Auftrag";

            // The text key contains the word Angebot or Auftrag, so two different texts are
            // translated.
            if (MessageBox.Show(Sprachtools.Translate("Alle Zuordnungen zu " + fUo + " {0}werden gelöscht.", faNr), Sprachtools.Translate("Mehrere Zuordnungen löschen"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                aktuellerDatensatz.LefZuordnung.AuftragKomplettLöschen();

                this.AllesNeuLadenUndZeichnen(true);
                ClearPfeile();
            }
            aktuellerDatensatz = null;
        }

        /// <summary>
        /// Toggles the marked order, where MarkierterFAindex 0 means none is marked. Only a repaint
        /// is needed.
        /// </summary>
        private void miLEFzuordnungMarkieren_Click(object sender, EventArgs e)
        {
            if ((aktuellerDatensatz == null) || (aktuellerDatensatz.LefZuordnung == null))
            {
                return;
            }
            if (ParentForm.NutzerEinstellungen.MarkierterFAindex == aktuellerDatensatz.LefZuordnung.FAindex)
            {
                ParentForm.NutzerEinstellungen.MarkierterFAindex = 0;
            }
            else
            {
                ParentForm.NutzerEinstellungen.MarkierterFAindex = aktuellerDatensatz.LefZuordnung.FAindex;
            }
            this.Refresh();
        }

        /// <summary>
        /// Loads all entries of the bar's order or offer position for the move dialog. Moving or
        /// resizing the dialog repaints the panel, and only OK reloads the chart.
        /// </summary>
        private void miLEFauftragVerschieben_Click(object sender, EventArgs e)
        {
            if ((aktuellerDatensatz == null) || (aktuellerDatensatz.LefZuordnung == null))
            {
                return;
            }
            IList<LEFzuordnung> list = null;
            if (aktuellerDatensatz.LefZuordnung.FertigungsauftragID > 0)
            {
                list = LEFzuordnung.LadeEinträgeFA(aktuellerDatensatz.LefZuordnung.FertigungsauftragID, null, ParentForm, ParentForm.NutzerEinstellungen, true);
            }
            else if (aktuellerDatensatz.LefZuordnung.WaWiAngebotPositionID > 0)
            {
                list = LEFzuordnung.LadeEinträgeBelegPosition(aktuellerDatensatz.LefZuordnung.WaWiAngebotPositionID, null, ParentForm, ParentForm.NutzerEinstellungen, true);
            }

            if ((list != null) && list.Count > 0)
            {
                using (LeitstandEFverschiebenDialog dlg = new LeitstandEFverschiebenDialog(list))
                {
                    dlg.Move += new EventHandler(RefreshPanel);
                    dlg.Resize += new EventHandler(RefreshPanel);
                    if (dlg.ShowDialog(ParentForm) == DialogResult.OK)
                    {
                        this.AllesNeuLadenUndZeichnen(true);
                    }
                    dlg.Resize -= new EventHandler(RefreshPanel);
                    dlg.Move -= new EventHandler(RefreshPanel);
                }
            }
        }

        /// <summary>
        /// Splits the bar at the dialog's split time and passes start, split time and end in UTC. A
        /// failure is shown, but the chart is still reloaded and the bar made current.
        /// </summary>
        private void miLEFzuordnungAufteilen_Click(object sender, EventArgs e)
        {
            if ((aktuellerDatensatz == null) || (aktuellerDatensatz.LefZuordnung == null) || (aktuellerDatensatz.ZeichenObjekt == null))
            {
                return;
            }

            using (LeitstandEFZuordnungTeilenDialog dlg = new LeitstandEFZuordnungTeilenDialog(aktuellerDatensatz.LefZuordnung))
            {
                dlg.Move += new EventHandler(RefreshPanel);
                if (dlg.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    try
                    {
                        aktuellerDatensatz.LefZuordnung.TeilenUndSpeichern(dlg.Start.ToUniversalTime(), dlg.TeilenBei.ToUniversalTime(), dlg.Ende.ToUniversalTime());
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, Sprachtools.Translate("Aufteilen"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    this.AllesNeuLadenUndZeichnen(false);
                    ParentForm.AktuelleZuordnung = aktuellerDatensatz.LefZuordnung;
                    ParentForm.SucheAktualisieren();
                    ParentForm.UpdateMeldungen();
                    ClearPfeile();
                }
                dlg.Move -= new EventHandler(RefreshPanel);
            }

            aktuellerDatensatz = null;
        }

        /// <summary>
        /// Joins the bar with the entry that ends exactly at its start. If their processing types
        /// differ, the user picks setup or run type, and Cancel leaves everything unchanged. The
        /// partner is then removed from the row and the merged bar refreshed. Even after an error
        /// the chart is reloaded.
        /// </summary>
        private void miLEFzuordnungVerbindenLinks_Click(object sender, EventArgs e)
        {
            if ((aktuellerDatensatz == null) || (aktuellerDatensatz.LefZuordnung == null) || (aktuellerDatensatz.ZeichenObjekt == null) || (aktuellerDatensatz.Vorgänger == null))
            {
                return;
            }
            try
            {
                if (aktuellerDatensatz.LefZuordnung.BearbTyp != aktuellerDatensatz.Vorgänger.BearbTyp)
                {
                    DialogResult dr = MessageBox.Show(Sprachtools.Translate("Es wird versucht eine Rüstzeit mit einer Bearbeitungszeit zu verbinden.") + "\r\n" + Sprachtools.Translate("Soll die neue Zuordnung den Typ 'Rüstzeit' erhalten? (Nein für 'Bearbeitungszeit')"), Sprachtools.Translate("Zuordnungen verbinden"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dr == DialogResult.Yes)
                    {
                        aktuellerDatensatz.LefZuordnung.VerbindenUndSpeichern(aktuellerDatensatz.Vorgänger, Bearbeitungstyp.Rüst);
                    }
                    else if (dr == DialogResult.No)
                    {
                        aktuellerDatensatz.LefZuordnung.VerbindenUndSpeichern(aktuellerDatensatz.Vorgänger, Bearbeitungstyp.Durchlauf);
                    }
                    else
                    {
                        return;
                    }

                }
                else
                {
                    aktuellerDatensatz.LefZuordnung.VerbindenUndSpeichern(aktuellerDatensatz.Vorgänger, aktuellerDatensatz.LefZuordnung.BearbTyp);
                }
                List<LEFzuordnung> list = new List<LEFzuordnung>();
                list.Add(aktuellerDatensatz.Vorgänger);
                // After joining, the partner entry is removed from the row and the merged entry is
                // refreshed in it.
                aktuellerDatensatz.ZeichenObjekt.Remove(new LeitstandEFdragDropItem(null, null, list, ParentForm,
                false, LEFdragMode.NORESIZE, 0, 0), null);
                aktuellerDatensatz.ZeichenObjekt.AktualisiereLefZuordnung(aktuellerDatensatz.LefZuordnung);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Sprachtools.Translate("Zuordnungen verbinden"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            this.AllesNeuLadenUndZeichnen(false);
            ParentForm.SucheAktualisieren();
            ParentForm.AktuelleZuordnung = aktuellerDatensatz.LefZuordnung;
            ClearPfeile();
        }

        /// <summary>
        /// Same as joining left, with the entry that starts exactly at the bar's end.
        /// </summary>
        private void miLEFzuordnungVerbindenRechts_Click(object sender, EventArgs e)
        {
            if ((aktuellerDatensatz == null) || (aktuellerDatensatz.LefZuordnung == null) || (aktuellerDatensatz.ZeichenObjekt == null) || (aktuellerDatensatz.Nachfolger == null))
            {
                return;
            }
            try
            {

                if (aktuellerDatensatz.LefZuordnung.BearbTyp != aktuellerDatensatz.Nachfolger.BearbTyp)
                {
                    DialogResult dr = MessageBox.Show(Sprachtools.Translate("Es wird versucht eine Rüstzeit mit einer Bearbeitungszeit zu verbinden.") + "\r\n" + Sprachtools.Translate("Soll die neue Zuordnung den Typ 'Rüstzeit' erhalten? (Nein für 'Bearbeitungszeit')"), Sprachtools.Translate("Zuordnungen verbinden"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dr == DialogResult.Yes)
                    {
                        aktuellerDatensatz.LefZuordnung.VerbindenUndSpeichern(aktuellerDatensatz.Nachfolger, Bearbeitungstyp.Rüst);
                    }
                    else if (dr == DialogResult.No)
                    {
                        aktuellerDatensatz.LefZuordnung.VerbindenUndSpeichern(aktuellerDatensatz.Nachfolger, Bearbeitungstyp.Durchlauf);
                    }
                    else
                    {
                        return;
                    }

                }
                else
                {
                    aktuellerDatensatz.LefZuordnung.VerbindenUndSpeichern(aktuellerDatensatz.Nachfolger, aktuellerDatensatz.LefZuordnung.BearbTyp);
                }
                List<LEFzuordnung> list = new List<LEFzuordnung>();
                list.Add(aktuellerDatensatz.Nachfolger);
                aktuellerDatensatz.ZeichenObjekt.Remove(new LeitstandEFdragDropItem(null, null, list, ParentForm,
                false, LEFdragMode.NORESIZE, 0, 0), null);
                aktuellerDatensatz.ZeichenObjekt.AktualisiereLefZuordnung(aktuellerDatensatz.LefZuordnung);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Sprachtools.Translate("Zuordnungen verbinden"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            this.AllesNeuLadenUndZeichnen(false);
            ParentForm.SucheAktualisieren();
            ParentForm.AktuelleZuordnung = aktuellerDatensatz.LefZuordnung;
            ClearPfeile();
        }

        /// <summary>
        /// Opens the utilisation dialog for the month of the clicked time: a single machine for a
        /// machine row, otherwise all machines in the rows. Example: a click on the 17th gives
        /// AddDays(1 − 17), the 1st of that month.
        /// </summary>
        private void miMaschinenauslastung_Click(object sender, EventArgs e)
        {
            if ((listeZeichenobjekte == null) || (aktuellerDatensatz == null) || (aktuellerDatensatz.GeklickterZeitpunktLokal == DateTime.MinValue))
            {
                return;
            }
            DateTime monat = aktuellerDatensatz.GeklickterZeitpunktLokal.Date;
            // The clicked date is reduced to the first day of its month.
            monat = monat.AddDays(1 - monat.Day);
            LeitstandEFMaschAuslastungDialog dlg = null;
            if (aktuellerDatensatz.ZeichenObjekt != null && aktuellerDatensatz.ZeichenObjekt is MaschinenObjekt)
            {
                dlg = new LeitstandEFMaschAuslastungDialog(monat, ((MaschinenObjekt)aktuellerDatensatz.ZeichenObjekt).LEFMaschine, null);
            }
            else
            {
                dlg = new LeitstandEFMaschAuslastungDialog(monat, null, listeZeichenobjekte.GetLefMaschinenIDs());
            }
            try
            {
                dlg.Move += new EventHandler(RefreshPanel);
                if ((dlg != null) && (dlg.ShowDialog(ParentForm) == DialogResult.OK))
                {
                    this.AllesNeuLadenUndZeichnen(false);
                }
                dlg.Move -= new EventHandler(RefreshPanel);
            }
            finally
            {
                dlg.Dispose();
            }
        }

        /// <summary>
        /// Needs an operation found on an empty spot of a machine row. Without a stored label, one
        /// is built from the order, article position and article name. The dialog gets the time
        /// records, net actual times and assignments for the operation and machine, with the spot's
        /// span in local time.
        /// </summary>
        private void miZeiterfassung_Click(object sender, EventArgs e)
        {
            if (aktuellerDatensatz.AgFapID > 0 && aktuellerDatensatz.ZeichenObjekt != null && aktuellerDatensatz.ZeichenObjekt is MaschinenObjekt)
            {
                LEFmaschine aktMaschine = ((MaschinenObjekt)aktuellerDatensatz.ZeichenObjekt).LEFMaschine;
                if (aktMaschine == null)
                {
                    return;
                }

                if (aktuellerDatensatz.Bezeichnung == "")
                {
                    string Fabezeichnung, Artikelposition, Artikelbezeichnung;
                    LEFmaschZeiterfassung.LadeFAbezeichnung(aktuellerDatensatz.AgFapID, out Fabezeichnung, out Artikelposition, out Artikelbezeichnung);
                    aktuellerDatensatz.Bezeichnung = Fabezeichnung + ", Pos. " + Artikelposition + " - " + Artikelbezeichnung;
                }

                using (LeitstandEFZeiterfassungDialog dlg = new LeitstandEFZeiterfassungDialog(aktuellerDatensatz.Bezeichnung,
                    aktMaschine.MaschNr + " - " + aktMaschine.MaschBez, LEFmaschZeiterfassung.LadeEinträgeSortiert(aktuellerDatensatz.AgFapID, aktMaschine.ID),
                    LEFnettoIstZeit.LadeEinträgeSortiert(aktuellerDatensatz.AgFapID, aktMaschine.ID),
                    LEFzuordnung.LadeEinträgeFapMasch(aktuellerDatensatz.AgFapID, aktMaschine.ID, ParentForm, ParentForm.NutzerEinstellungen),
                    aktuellerDatensatz.AgFapID, aktMaschine.MaschID, aktMaschine.ID, aktuellerDatensatz.Von.ToLocalTime(), aktuellerDatensatz.Bis.ToLocalTime()))
                {
                    dlg.Move += new EventHandler(RefreshPanel);
                    if (dlg.ShowDialog(ParentForm) == DialogResult.OK)
                    {
                        AllesNeuLadenUndZeichnen(false);
                    }
                    dlg.Move -= new EventHandler(RefreshPanel);
                }
            }
        }

        /// <summary>
        /// Re-sorts one assignment in the rows and does nothing before rows exist.
        /// </summary>
        internal void AktualisiereSortierung(LEFzuordnung lefz)
        {
            if (listeZeichenobjekte != null)
            {
                listeZeichenobjekte.AktualisiereSortierung(lefz);
            }
        }

        public void AktualisiereArbeitsübersicht()
        {
            if (listeZeichenobjekte != null)
            {
                listeZeichenobjekte.AktualisiereArbeitsübersicht(this);
            }
        }

        /// <summary>
        /// Delegates to the helper with the workforce row's availability and plan over the loaded
        /// range. Without that row the result is empty.
        /// </summary>
        public IList<DateTime> ÜberschreitungenTage()
        {
            if ((listeZeichenobjekte == null) || (listeZeichenobjekte.ArbeitskraftübersichtObjekt == null))
            {
                return new List<DateTime>();
            }
            return ArbeitskraftVerfügbarkeitHelper.ÜberschreitungenTage(listeZeichenobjekte.ArbeitskraftübersichtObjekt.Akvh, listeZeichenobjekte.ArbeitskraftübersichtObjekt.AkvhPlan, anzeigeVonLokal, anzeigeBisLokal);
        }

        /// <summary>
        /// Collects every row's messages, then adds the collection's conflicts for the parent form.
        /// </summary>
        public List<LEFagMeldung> Meldungen()
        {
            List<LEFagMeldung> liste = new List<LEFagMeldung>();
            if (listeZeichenobjekte != null)
            {
                foreach (ZeichenObjekt curItem in listeZeichenobjekte)
                {
                    liste.AddRange(curItem.Meldungen);
                }
            }
            // This call runs even when listeZeichenobjekte is null.
            liste.AddRange(listeZeichenobjekte.GetKonflikte(ParentForm));
            return liste;
        }

        /// <summary>
        /// Ends the drag of the armed bar, resetting it when asked, and disarms it. Calling it
        /// again has no effect.
        /// </summary>
        private void SetSelectedLEFzuordnungNull(bool reset)
        {
            if (dragdropLEFzuordnung != null)
            {
                dragdropLEFzuordnung.EndDrag(reset);
            }
            dragdropLEFzuordnung = null;
        }

        /// <summary>
        /// Ends a resource reorder. The row under the release point is the target, and Tauschen
        /// reports whether the order changed. Only then are the rows rebuilt, which reloads
        /// assignments and time records.
        /// </summary>
        private void panelRessourcen_MouseUp(object sender, MouseEventArgs e)
        {
            if (üoDrag == null)
            {
                return;
            }

            // The target may be null when the release is below the last row. It is passed to
            // Tauschen as it is.
            ÜbersichtObjekt ziel = listeZeichenobjekte.GetÜbersichtObjekt(e.Y + offsetY);

            üoDrag.EndDrag();
            bool gedreht = listeZeichenobjekte.Tauschen(üoDrag, ziel);
            üoDrag = null;
            if (gedreht)
            {
                ZeilenErzeugen();
            }

            ClearPfeile();
            this.Refresh();
        }

        /// <summary>
        /// During a bar drag the move is forwarded to the draw area. During a reorder drag the view
        /// scrolls 30 pixels per move while the cursor is above or below the panel.
        /// </summary>
        private void panelRessourcen_MouseMove(object sender, MouseEventArgs e)
        {
            if (ParentForm.DragDropMode)
            {
                Point koordPanel = this.panelDraw.PointToClient(this.panelRessourcen.PointToScreen(e.Location));
                panelDraw_MouseMove(null, new MouseEventArgs(MouseButtons.Left, 1, koordPanel.X, koordPanel.Y, 0));
            }
            else
            {
                if (üoDrag == null)
                {
                    return;
                }

                // Field and scrollbar are written directly, bypassing OffsetY, so this scroll does
                // not set fullDraw. Example: content 1200 and panel 500 cap offsetY at 700.
                if (e.Y <= 0)
                {
                    offsetY = Math.Max(0, offsetY - 30);
                    vScrollBar.Value = offsetY;
                }
                else if (e.Y >= panelDraw.Height)
                {
                    offsetY = Math.Min(Math.Max(listeZeichenobjekte.Height - panelDraw.Height, 0), offsetY + 30);
                    vScrollBar.Value = offsetY;
                }

                // The reorder drag gets x in content coordinates but y in panel coordinates.
                üoDrag.Drag(new Point(e.X + offsetX, e.Y));
                this.Refresh();
            }
        }

        /// <summary>
        /// A left press starts a reorder only on machine and storage rows, and other rows clear
        /// üoDrag again. A right press in edit mode opens a settings menu matching the row, plus
        /// Ausblenden for machines.
        /// </summary>
        private void panelRessourcen_MouseDown(object sender, MouseEventArgs e)
        {
            this.Focus();
            if (listeZeichenobjekte == null)
            {
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                üoDrag = listeZeichenobjekte.GetÜbersichtObjekt(e.Y + offsetY);
                if ((üoDrag != null) && (üoDrag.ZeichenObjekt != null))
                {
                    if ((üoDrag.ZeichenObjekt is MaschinenObjekt) || (üoDrag.ZeichenObjekt is AblageObjekt))
                    {
                        üoDrag.BeginDrag(new Point(e.X + offsetX, e.Y + offsetY));
                    }
                    else
                    {
                        üoDrag = null;
                    }
                }
            }
            else if (e.Button == MouseButtons.Right && ParentForm.EditMode && akvh != null)
            {
                // KontextMenü
                ÜbersichtObjekt curItem = listeZeichenobjekte.GetÜbersichtObjekt(e.Y + offsetY);
                if (curItem == null)
                {
                    return;
                }

                ZeichenObjekt curDetail = curItem.ZeichenObjekt;
                if (curDetail == null)
                {
                    return;
                }

                aktMaschObjekt = null;
                aktuellerDatensatz = new ContextMenuObject();
                aktuellerDatensatz.ZeichenObjekt = curDetail;

                if (curDetail is ÜberschriftenObjekt)
                {
                    ContextMenu men = new ContextMenu();
                    if (((ÜberschriftenObjekt)curDetail).ObjektTyp == LEFzuordnungTyp.ARBEITSKRAFT)
                    {
                        men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miArbeitskräfteBearbeiten_Click)));
                    }
                    else if (((ÜberschriftenObjekt)curDetail).ObjektTyp == LEFzuordnungTyp.FREMDLEISTER)
                    {
                        men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miFremdleisterBearbeiten_Click)));
                    }
                    else if (((ÜberschriftenObjekt)curDetail).ObjektTyp == LEFzuordnungTyp.ABLAGE)
                    {
                        men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miAblagenBearbeiten_Click)));
                    }
                    else if (((ÜberschriftenObjekt)curDetail).ObjektTyp == LEFzuordnungTyp.MASCHINE)
                    {
                        men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miMaschineBearbeiten_Click)));
                    }
                    else if (((ÜberschriftenObjekt)curDetail).ObjektTyp == LEFzuordnungTyp.SPEDITION)
                    {
                        men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miSpeditionenBearbeiten_Click)));
                    }
                    men.Show(panelRessourcen, new Point(e.X, e.Y));
                }
                else if (curDetail is MaschinenObjekt)
                {
                    // Remembered for Ausblenden, the only handler that reads aktMaschObjekt.
                    aktMaschObjekt = curDetail as MaschinenObjekt;
                    ContextMenu men = new ContextMenu();
                    men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miMaschineBearbeiten_Click)));
                    men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Ausblenden"), new EventHandler(miMaschineAusblenden_Click)));
                    men.Show(panelRessourcen, new Point(e.X, e.Y));
                }
                else if (curDetail is AblageObjekt)
                {
                    ContextMenu men = new ContextMenu();
                    if (((AblageObjekt)curDetail).LEFablageTyp == LEFablageTyp.FREMDLEISTER)
                    {
                        men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miFremdleisterBearbeiten_Click)));
                    }
                    else if (((AblageObjekt)curDetail).LEFablageTyp == LEFablageTyp.LAGER)
                    {
                        men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miAblagenBearbeiten_Click)));
                    }
                    else if (((AblageObjekt)curDetail).LEFablageTyp == LEFablageTyp.SPEDITION)
                    {
                        men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miSpeditionenBearbeiten_Click)));
                    }
                    men.Show(panelRessourcen, new Point(e.X, e.Y));
                }
                else if (curDetail is ArbeitskraftübersichtObjekt)
                {
                    ContextMenu men = new ContextMenu();
                    men.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miArbeitskräfteBearbeiten_Click)));
                    men.Show(panelRessourcen, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// Sets both visibility levels of the machine to NIE and saves, then rebuilds rows and
        /// timeline. A save error is shown and nothing is rebuilt.
        /// </summary>
        private void miMaschineAusblenden_Click(object sender, EventArgs e)
        {
            if (aktMaschObjekt != null)
            {
                try
                {
                    aktMaschObjekt.LEFMaschine.SichtbarkeitAdmin = LEFsichtbarkeit.NIE;
                    aktMaschObjekt.LEFMaschine.SichtbarkeitReadonly = LEFsichtbarkeit.NIE;
                    aktMaschObjekt.LEFMaschine.Save();

                    ZeilenErzeugen();

                    ZeitleisteZeichnen(this.AnzeigeModus);
                    this.Refresh();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Sprachtools.Translate("Ausblenden"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            ClearPfeile();
        }

        #region Implementierung IFertigungsauftragGetter
        /// <summary>
        /// Returns the first loaded order with this ID found among the rows' assignments.
        /// Assignments whose order is not loaded are passed over, and the result is null when none
        /// matches.
        /// </summary>
        public Fertigungsauftrag GetFertigungsauftrag(int faid)
        {
            if (listeZeichenobjekte != null)
            {
                foreach (ZeichenObjekt curObj in listeZeichenobjekte)
                {
                    foreach (LEFzuordnung curZuordnung in curObj.Zuordnungen)
                    {
                        if (curZuordnung.FertigungsauftragID == faid)
                        {
                            if (curZuordnung.FertigungsauftragWennGeladen != null)
                            {
                                return curZuordnung.FertigungsauftragWennGeladen;
                            }
                        }
                    }
                }
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Widens the parent's time window when a dropped bar lies outside the drawn width, and
        /// returns true so the caller reloads. A bar left of the start moves the window start;
        /// otherwise the end moves.
        /// </summary>
        private bool ZeitstrahlVerschieben(LEFzuordnung lefZuordnung)
        {
            // Nothing changes when the bar lies inside the drawn width, or when it is very long
            // (over 1,000,000 net minutes).
            if (lefZuordnung == null || ((lefZuordnung.DrawCoordLeft >= 0 && lefZuordnung.DrawCoordRight <= maxOffsetX) || lefZuordnung.NettoMinuten > 1000000))
            {
                return false;
            }
            DateTime zeit = GetGezeigteZeit();
            if (lefZuordnung.DrawCoordLeft < 0)
            {
                DateTime vonZeitraum = lefZuordnung.StartZeitUTC.ToLocalTime();
                vonZeitraum = new DateTime(vonZeitraum.Year, vonZeitraum.Month, 1);

                // The new window start is the first of the month the bar starts in, but never more
                // than 23 months before the shown time.
                while (vonZeitraum < zeit.AddMonths(-23))
                {
                    // Example: a bar starting 30 months before the shown time gives the 1st of its
                    // month. That date is moved forward month by month until it is no earlier than
                    // 23 months before.
                    vonZeitraum = vonZeitraum.AddMonths(1);
                }
                ParentForm.SetZeitVon(vonZeitraum);
            }
            else
            {
                DateTime bisZeitraum = lefZuordnung.EndeZeitUTC.ToLocalTime();
                // The new window end is the last day of the month the bar ends in, capped at 23
                // months after the shown time.
                bisZeitraum = new DateTime(bisZeitraum.Year, bisZeitraum.Month, 1).AddMonths(1);

                // Example: a bar ending mid-month gives the 1st of the following month. SetZeitBis
                // then gets the day before, which is the last day of the bar's month.
                while (bisZeitraum > zeit.AddMonths(23))
                {
                    bisZeitraum = bisZeitraum.AddMonths(-1);
                }
                ParentForm.SetZeitBis(bisZeitraum.AddDays(-1));
            }
            return true;
        }

        public DateTime GetGezeigteZeit()
        {
            // The time at the centre of the view, clamped to the loaded range.
            DateTime zeit = Offset2LokaleZeit(offsetX + imageDraw.Width / 2);
            if (zeit < anzeigeVonLokal)
            {
                return anzeigeVonLokal;
            }
            if (zeit > anzeigeBisLokal)
            {
                return anzeigeBisLokal;
            }
            return zeit;
        }

        /// <summary>
        /// Brings a loaded bar into view. It returns false if the bar is not in the rows or lies
        /// outside the loaded range. The row is scrolled just far enough to be fully visible, and
        /// then the start time, or the range start, is centred without a marker line.
        /// </summary>
        public bool ZeigeZeichenobjekt(LEFzuordnung lefz)
        {
            if (listeZeichenobjekte == null)
            {
                return false;
            }

            ZeichenObjekt curZobjekt;
            LEFzuordnung curLEF = listeZeichenobjekte.GetLEFzuordnung(lefz, out curZobjekt);
            if (curLEF == null || lefz.EndeZeitUTC < AnzeigeVonUTC || lefz.StartZeitUTC > AnzeigeBisUTC)
            {
                return false;
            }

            DateTime gotozeit = lefz.StartZeitUTC.ToLocalTime();
            if (gotozeit < anzeigeVonLokal)
            {
                gotozeit = anzeigeVonLokal;
            }
            if (curZobjekt != null)
            {
                if (OffsetY > curZobjekt.LocationY)
                {
                    OffsetY = curZobjekt.LocationY;
                }
                else if (OffsetY + panelDraw.Height < curZobjekt.LocationY + curZobjekt.GetCurrentHeight())
                {
                    OffsetY = curZobjekt.LocationY + curZobjekt.GetCurrentHeight() - panelDraw.Height;
                }
            }
            SetGezeigteZeit(gotozeit, false);

            return true;
        }

        /// <summary>
        /// Scrolls the workforce row into view and centres the given time. Returns false when there
        /// is no such row.
        /// </summary>
        public bool ZeigeArbeitskraftObjekt(DateTime anzeigeZeit)
        {
            if (listeZeichenobjekte == null || listeZeichenobjekte.ArbeitskraftübersichtObjekt == null)
            {
                return false;
            }
            ZeichenObjekt curZobjekt = listeZeichenobjekte.ArbeitskraftübersichtObjekt;

            if (OffsetY > curZobjekt.LocationY)
            {
                OffsetY = curZobjekt.LocationY;
            }
            else if (OffsetY + panelDraw.Height < curZobjekt.LocationY + curZobjekt.GetCurrentHeight())
            {
                OffsetY = curZobjekt.LocationY + curZobjekt.GetCurrentHeight() - panelDraw.Height;
            }

            SetGezeigteZeit(anzeigeZeit, false);
            return true;
        }

        /// <summary>
        /// Like ZeigeZeichenobjekt, but scrolls by the bar's own edges and puts the marker arrow at
        /// its left-bottom corner.
        /// </summary>
        public bool PfeilAnzeigen(LEFzuordnung lefz)
        {
            if (listeZeichenobjekte == null)
            {
                return false;
            }

            ZeichenObjekt curZobjekt;
            LEFzuordnung curLEF = listeZeichenobjekte.GetLEFzuordnung(lefz, out curZobjekt);
            if (curLEF == null || lefz.EndeZeitUTC < AnzeigeVonUTC || lefz.StartZeitUTC > AnzeigeBisUTC)
            {
                return false;
            }

            DateTime zeit = lefz.StartZeitUTC.ToLocalTime();
            if (zeit < anzeigeVonLokal)
            {
                zeit = anzeigeVonLokal;
            }

            // Vertical scrolling keeps the bar in view with a 20 pixel margin. The arrow is placed
            // at least 10 pixels from the left and 15 pixels above the total height.
            if (OffsetY > curLEF.DrawCoordTop)
            {
                OffsetY = curLEF.DrawCoordTop;
            }
            else if (curLEF.DrawCoordBottom > OffsetY + panelDraw.Height + 20)
            {
                OffsetY = curLEF.DrawCoordBottom - panelDraw.Height + 20;
            }

            SetGezeigteZeitPfeil(zeit, Math.Max(curLEF.DrawCoordLeft, 10), Math.Min(curLEF.DrawCoordBottom, listeZeichenobjekte.Height - 15));

            return true;
        }

        /// <summary>
        /// For a message, the bar is found from the message, and the arrow points at its start or
        /// its end depending on the message type.
        /// </summary>
        public bool PfeilAnzeigen(LEFagMeldung meldung)
        {
            if (listeZeichenobjekte == null)
            {
                return false;
            }

            ZeichenObjekt curZobjekt;
            LEFzuordnung curLEF = listeZeichenobjekte.GetLEFzuordnung(meldung, out curZobjekt);
            if (curLEF == null || curLEF.EndeZeitUTC < AnzeigeVonUTC || curLEF.StartZeitUTC > AnzeigeBisUTC)
            {
                return false;
            }
            DateTime zeit;
            int x = 0;
            // Messages about net time or lateness point at the bar's end. All other messages point
            // at its start.
            if (meldung.Typ == LEFagMeldungTyp.NETTOZEIT || meldung.Typ == LEFagMeldungTyp.NETTOZEIT_MIT_RATE || meldung.Typ == LEFagMeldungTyp.VERSPÄTET_BEENDET || meldung.Typ == LEFagMeldungTyp.VERSPÄTET_NOCH_NICHT_BEENDET)
            {
                zeit = curLEF.EndeZeitUTC.ToLocalTime();
                x = Math.Max(curLEF.DrawCoordRight, 10);
            }
            else
            {
                zeit = curLEF.StartZeitUTC.ToLocalTime();
                x = Math.Max(curLEF.DrawCoordLeft, 10);
            }
            if (zeit < anzeigeVonLokal)
            {
                zeit = anzeigeVonLokal;
            }

            if (OffsetY > curLEF.DrawCoordTop)
            {
                OffsetY = curLEF.DrawCoordTop;
            }
            else if (curLEF.DrawCoordBottom > OffsetY + panelDraw.Height + 20)
            {
                OffsetY = curLEF.DrawCoordBottom - panelDraw.Height + 20;
            }

            SetGezeigteZeitPfeil(zeit, x, Math.Min(curLEF.DrawCoordBottom, listeZeichenobjekte.Height - 15));
            return true;
        }

        /// <summary>
        /// Centres the given local time and returns early for times outside the loaded range.
        /// offsetX is set directly, so the OffsetX clamp does not run, and fullDraw is set
        /// explicitly instead. With linieAnzeigen the green marker appears for 3.5 s. Example: a
        /// time at pixel 5000 and a view 800 wide give an offset of 4600.
        /// </summary>
        public void SetGezeigteZeit(DateTime zeit, bool linieAnzeigen)
        {
            if (zeit < anzeigeVonLokal || zeit > anzeigeBisLokal)
            {
                return;
            }

            fullDraw = true;
            int newOffset = LokaleZeit2Offset(zeit) - imageDraw.Width / 2;

            // This local maxOffsetX hides the property. Its limit is computed from the end of the
            // range, while the property (the timeline width) is used for the right-edge clamp.
            int maxOffsetX = LokaleZeit2Offset(anzeigeBisLokal) - 1;

            if (newOffset + imageDraw.Width > maxOffsetX)
            {
                newOffset = this.maxOffsetX - imageDraw.Width;
            }

            if (newOffset < 0)
            {
                offsetX = 0;
            }
            else if (newOffset > maxOffsetX)
            {
                offsetX = maxOffsetX;
            }
            else
            {
                offsetX = newOffset;
            }

            this.hScrollBar.Maximum = maxOffsetX;
            this.hScrollBar.Value = offsetX;
            if (linieAnzeigen)
            {
                dtGoto = zeit;
                // Turning the timer off and on again restarts its 3.5 second countdown.
                timerGoto.Enabled = false;
                timerGoto.Enabled = true;
                this.Refresh();
            }
        }

        /// <summary>
        /// Same centring as SetGezeigteZeit, then the marker arrow at (x, y) in content coordinates
        /// for 3.5 s.
        /// </summary>
        private void SetGezeigteZeitPfeil(DateTime zeit, int x, int y)
        {
            if (zeit < anzeigeVonLokal || zeit > anzeigeBisLokal)
            {
                return;
            }

            fullDraw = true;
            int newOffset = LokaleZeit2Offset(zeit) - imageDraw.Width / 2;

            int maxOffsetX = LokaleZeit2Offset(anzeigeBisLokal) - 1;

            if (newOffset + imageDraw.Width > maxOffsetX)
            {
                newOffset = this.maxOffsetX - imageDraw.Width;
            }

            if (newOffset < 0)
            {
                offsetX = 0;
            }
            else if (newOffset > maxOffsetX)
            {
                offsetX = maxOffsetX;
            }
            else
            {
                offsetX = newOffset;
            }

            this.hScrollBar.Maximum = maxOffsetX;
            this.hScrollBar.Value = offsetX;
            pfeilKoordinaten = new Point(x, y);
            pfeilAnzeigen = true;
            timerPfeil.Enabled = false;
            timerPfeil.Enabled = true;
            this.Refresh();
        }

        public int LokaleZeit2Offset(DateTime zeit)
        {
            TimeSpan zeitsp = zeit - anzeigeVonLokal;
            // Pixels per day are (int)anzeigeModus * 12, so the mode value is pixels per two
            // hours. For example, a mode value of 24 gives 288 pixels per day and 12 pixels per
            // hour.
            double offs = (int)anzeigeModus * 12d * zeitsp.TotalDays;
            // When a DST switch lies between the view start and the given time, the wall-clock
            // difference is one hour off from real time. Half the mode value (one hour in pixels)
            // is added or removed so that bars line up with the timeline, which also shrinks or
            // grows at the switch.
            if (anzeigeVonLokal.IsDaylightSavingTime() != zeit.IsDaylightSavingTime())
            {
                // Example at mode 24: the view starts in winter and zeit lies after the spring
                // switch. The wall-clock difference includes an hour that never happened, so 12
                // pixels are taken off.
                if (zeit.IsDaylightSavingTime() == offs > 0)
                {
                    offs -= (int)anzeigeModus / 2d;
                }
                else
                {
                    offs += (int)anzeigeModus / 2d;
                }
            }
            // Banker's rounding is used here and in Offset2LokaleZeit so that the conversions in
            // both directions round the same way.
            return (int)Math.Round(offs, MidpointRounding.ToEven);
        }

        public int UTC2Offset(DateTime utc)
        {
            TimeSpan zeitsp = utc - AnzeigeVonUTC;
            // UTC has no DST, so no correction is needed. The scale matches LokaleZeit2Offset.
            return (int)Math.Round(((int)anzeigeModus * 12d) * zeitsp.TotalDays, MidpointRounding.ToEven);
        }

        /// <summary>
        /// A day has 864,000,000,000 ticks and mode × 12 pixels, so ticks per pixel are 864e9 / (12
        /// × mode) = 72e9 / mode. Example: mode 24 gives 3,000,000,000 ticks, which is five minutes
        /// per pixel.
        /// </summary>
        public DateTime Offset2LokaleZeit(int offset)
        {
            // Konvertiert offsetX + X
            double Abtastrate = 72000000000d / (int)anzeigeModus;

            TimeSpan hinzu = new TimeSpan((long)Math.Round(Abtastrate * offset, MidpointRounding.ToEven));
            DateTime result = anzeigeVonLokal + hinzu;
            // This is the inverse of the DST correction in LokaleZeit2Offset. The wall-clock
            // result is moved by one hour when the pixel distance crosses a switch.
            if (anzeigeVonLokal.IsDaylightSavingTime() != result.IsDaylightSavingTime())
            {
                // Example: the view starts in winter and the offset lands after the spring switch.
                // The real-time result is one wall-clock hour early, so an hour is added.
                if (result.IsDaylightSavingTime() == result > anzeigeVonLokal)
                {
                    result = result.AddHours(1);
                }
                else
                {
                    result = result.AddHours(-1);
                }
            }

            return result;
        }

        /// <summary>
        /// Same scale without a DST step, because UTC has none. The resize drop uses it.
        /// </summary>
        public DateTime Offset2UTC(int offset)
        {
            // Konvertiert offsetX + X
            double Abtastrate = 72000000000d / (int)anzeigeModus;

            TimeSpan hinzu = new TimeSpan((long)Math.Round(Abtastrate * offset, MidpointRounding.ToEven));
            return AnzeigeVonUTC + hinzu;
        }

        /// <summary>
        /// Full reload in a fixed order: workforce, then range and availability (which also empty
        /// the timeline), rows, timeline and scroll width, messages, arrows and repaint. Needs
        /// lefac from an earlier InitStartUndEndeZeit.
        /// </summary>
        private void AllesNeuLadenUndZeichnen(bool updateMeldungen)
        {
            this.lefac.LadeEinträge(false);
            this.InitStartUndEndeZeit(this.anzeigeVonLokal, this.anzeigeBisLokal, this.lefac);
            this.ZeilenErzeugen();
            this.ZeitleisteZeichnen(this.AnzeigeModus);
            this.ParentForm.UpdateMeldungen();
            this.ClearPfeile();
            this.Refresh();
        }

        public void InitStartUndEndeZeit(DateTime von, DateTime bis, LEFarbeitskraftCollection lefac)
        {
            // Invalid or too large ranges are ignored and the previous state is kept. The limit is
            // MAXYEARS plus one day.
            if (von >= bis || von < LeitstandEF.MINDATE || bis > LeitstandEF.MAXDATE || von.AddYears(LeitstandEF.MAXYEARS).AddDays(1) < bis)
            {
                return;
            }
            // The timeline is emptied here, and ZeitleisteZeichnen rebuilds it.
            this.listeZeitleistenobjekte.Clear();
            // Only whole days are kept. Availability is still computed from the unrounded von and
            // bis.
            this.anzeigeVonLokal = von.Date;
            this.anzeigeBisLokal = bis.Date;
            fullDraw = true;
            this.lefac = lefac;
            this.akvh = new ArbeitskraftVerfügbarkeitHelper();
            this.akvh.BerechneVerfügbarkeit(von, bis, lefac.Arbeitskräfte);
            ClearPfeile();
        }

        /// <summary>
        /// Rebuilds the timeline for a mode. The centred time is read first, then the mode changes,
        /// holidays for the range are loaded and sorted, and the columns are built. Finally offsetX
        /// is clamped and the old centre restored. An invalid range returns without changes, using
        /// the same test as InitStartUndEndeZeit.
        /// </summary>
        public void ZeitleisteZeichnen(Anzeigemodus.Art anzeigeModus)
        {
            if (anzeigeVonLokal >= anzeigeBisLokal || anzeigeVonLokal < LeitstandEF.MINDATE ||anzeigeBisLokal > LeitstandEF.MAXDATE || anzeigeVonLokal.AddYears(LeitstandEF.MAXYEARS).AddDays(1) < anzeigeBisLokal)
            {
                return;
            }

            // Read before the mode changes, because Offset2LokaleZeit converts with the current
            // mode.
            DateTime curDate = GetGezeigteZeit();

            this.panelDraw.AllowDrop = this.ParentForm.EditMode;
            this.anzeigeModus = anzeigeModus;
            fullDraw = true;

            // Holidays are kept in the user settings. InitZeitleisteTage and ErmittleFreieTage
            // walk them with a forward-only index, which needs the ascending sort below.
            ParentForm.NutzerEinstellungen.Feiertage = Betriebskalender.Betriebskalender.Betriebskalendar.FeiertageList(anzeigeVonLokal, anzeigeBisLokal, Benutzerverwaltung.User.Current.Mandant.DefaultBundID);
            ParentForm.NutzerEinstellungen.Feiertage.Sort(new PPS.Planung.Kapazitätsplanung.Einplanung.DateTimeComparer(false));
            ParentForm.NutzerEinstellungen.FeiertageVonLokal = anzeigeVonLokal.Date;
            ParentForm.NutzerEinstellungen.FeiertageBisLokal = anzeigeBisLokal.Date;

            TimeSpan zeitspanne = (anzeigeBisLokal - anzeigeVonLokal);
            // The total width is whole days times pixels per day. After this the span is corrected
            // by one hour's pixels if it starts and ends in different DST states, so a span that
            // leaves DST gains one hour of width.
            widthZeitleiste = ((int)anzeigeModus) * 12 * ((int)zeitspanne.TotalDays);
            // stundeOffset is the pixel width of one hour: mode*12 per day divided by 24 equals
            // mode/2.
            int stundeOffset = ((int)anzeigeModus) >> 1;
            if (((int)anzeigeModus) >= 1)
            {
                if (anzeigeVonLokal.IsDaylightSavingTime() && !anzeigeBisLokal.IsDaylightSavingTime())
                {
                    widthZeitleiste += stundeOffset; // Mehr Platz nötig, eine Stunde kommt hinzu
                }
                else if (!anzeigeVonLokal.IsDaylightSavingTime() && anzeigeBisLokal.IsDaylightSavingTime())
                {
                    widthZeitleiste -= stundeOffset; // Weniger Platz nötig, eine Stunde fehlt
                }
            }

            listeZeitleistenobjekte.Clear();

            // Week modes get one column per calendar week, day modes one per day, and all other
            // modes one per hour.
            if (anzeigeModus == Anzeigemodus.Art.Woche_klein || anzeigeModus == Anzeigemodus.Art.Woche_mittel || anzeigeModus == Anzeigemodus.Art.Woche_groß)
            {
                InitZeitleisteWochen(anzeigeVonLokal, anzeigeBisLokal, anzeigeModus);
            }
            else if (anzeigeModus == Anzeigemodus.Art.Tag_klein || anzeigeModus == Anzeigemodus.Art.Tag_groß)
            {
                InitZeitleisteTage(anzeigeVonLokal, anzeigeBisLokal, anzeigeModus);
            }
            else
            {
                InitZeitleisteStunden(anzeigeVonLokal, anzeigeBisLokal, anzeigeModus);
            }
            // maxOffsetX was just rebuilt by the Init method and may now be smaller than the old
            // scroll position. The scrollbar value is only set if it fits, otherwise assigning it
            // would throw.
            if (offsetX > maxOffsetX)
            {
                if (hScrollBar.Maximum >= maxOffsetX)
                {
                    hScrollBar.Value = maxOffsetX;
                }
                offsetX = maxOffsetX;
            }
            // Zeroing these values forces the next paint to redo the scrollbar ranges for the new
            // width.
            lastImageDrawWidth = 0;
            lastImageDrawHeight = 0;

            // The time that was centred before the mode change stays centred afterwards.
            SetGezeigteZeit(curDate, false);
        }

        /// <summary>
        /// Example: mode 24 gives 288 pixels per day and 2016 per week. If the next calendar week
        /// starts 4 days after the range start, the first column is 1152 pixels wide.
        /// </summary>
        private void InitZeitleisteWochen(DateTime anzeigeVonLokal, DateTime anzeigeBisLokal, Anzeigemodus.Art anzeigeModus)
        {
            string KW = Sprachtools.Translate("KW");
            int stundeOffset = ((int)anzeigeModus) >> 1;
            int stepsPerDay = ((int)anzeigeModus) * 12;
            int stepsPerWeek = stepsPerDay * 7;

            int bisher = 0;

            // The result is discarded.
            calendar.GetWeekOfYear(anzeigeVonLokal, dtfi, dow);
            DateTime start = anzeigeVonLokal;
            // The first column runs only up to the start of the next calendar week, so it may be
            // shorter than seven days. Its label is taken from end-7 so that it names the week
            // that contains start.
            DateTime end = WindowsControlLibrary.FenvitoDate.GetBeginnNächsteKalenderwoche(anzeigeVonLokal, calendar, dtfi, dow);
            if (end > anzeigeBisLokal)
            {
                end = anzeigeBisLokal;
            }

            TimeSpan zeitSpan = (end - start);
            int width = stepsPerDay * ((int)zeitSpan.TotalDays);
            // In Woche_klein no DST correction is applied to column widths. The full-draw code in
            // Paint likewise adds the end guide line there only on Mondays.
            if ((anzeigeModus != Anzeigemodus.Art.Woche_klein) && (start.IsDaylightSavingTime() != end.IsDaylightSavingTime()))
            {
                if (start.IsDaylightSavingTime())
                {
                    width += stundeOffset;
                }
                else
                {
                    width -= stundeOffset;
                }
            }

            // Woche_klein uses a smaller font (8 instead of 10) and a shorter date label.
            listeZeitleistenobjekte.Add(new ZeitleistenObjekt(bisher, 0, width, imageZeiten.Height, KW + ZeitleisteWochenString(end.AddDays(-7), anzeigeModus), start, anzeigeModus == Anzeigemodus.Art.Woche_klein ? 8 : 10, Color.Black, anzeigeModus));
            bisher += width;

            // Every further column is a full week, except the last, which is cut off at
            // anzeigeBisLokal and sized by whole days.
            while (end < anzeigeBisLokal)
            {
                start = end;
                end = start.AddDays(7);
                if (end > anzeigeBisLokal)
                {
                    end = anzeigeBisLokal;
                    zeitSpan = (end - start);
                    width = stepsPerDay * ((int)zeitSpan.TotalDays);
                }
                else
                {
                    width = stepsPerWeek;
                }
                if ((anzeigeModus != Anzeigemodus.Art.Woche_klein) && (start.IsDaylightSavingTime() != end.IsDaylightSavingTime()))
                {
                    if (start.IsDaylightSavingTime())
                    {
                        width += stundeOffset;
                    }
                    else
                    {
                        width -= stundeOffset;
                    }
                }
                listeZeitleistenobjekte.Add(new ZeitleistenObjekt(bisher, 0, width, imageZeiten.Height, KW + ZeitleisteWochenString(start, anzeigeModus), start, anzeigeModus == Anzeigemodus.Art.Woche_klein ? 8 : 10, Color.Black, anzeigeModus));
                bisher += width;
            }

            // maxOffsetX is the sum of all column widths and becomes the scrollable width.
            this.maxOffsetX = bisher;
        }

        /// <summary>
        /// The label is a space, the week number, a line break and the seven-day span from date to
        /// date + 6. Woche_klein shows day.month. without the year, and the other week modes show
        /// short dates.
        /// </summary>
        private string ZeitleisteWochenString(DateTime date, Anzeigemodus.Art anzeigeModus)
        {
            if (anzeigeModus == Anzeigemodus.Art.Woche_klein)
            {
                return " " + calendar.GetWeekOfYear(date, dtfi, dow) + "\r\n" + date.Day + "." + date.Month + ". - " + date.AddDays(6).Day + "." + date.AddDays(6).Month + ".";
            }
            else
            {
                return " " + calendar.GetWeekOfYear(date, dtfi, dow) + "\r\n" + date.ToShortDateString() + " - " + date.AddDays(6).ToShortDateString();
            }
        }

        /// <summary>
        /// One column per day from the range start. Sundays and listed holidays are red and other
        /// days black. Tag_klein puts the date on a second line, and the other day mode puts it
        /// after a comma.
        /// </summary>
        private void InitZeitleisteTage(DateTime anzeigeVonLokal, DateTime anzeigeBisLokal, Anzeigemodus.Art anzeigeModus)
        {
            int stepsPerDay = ((int)anzeigeModus) * 12;
            int stundeOffset = ((int)anzeigeModus) >> 1;

            DateTime curDate = anzeigeVonLokal;
            int bisher = 0;
            int width = 0;
            Color col;

            int nextFeiertag = 0;
            bool feiertag = false;
            ArrayList feiertage = ParentForm.NutzerEinstellungen.Feiertage;

            while (curDate < anzeigeBisLokal)
            {
                feiertag = false;
                if (feiertage.Count > 0)
                {
                    // The holiday list is sorted (see ZeitleisteZeichnen) and the days ascend, so
                    // the index only ever moves forward. It stops at the last entry so the
                    // comparison below never goes out of range.
                    while ((nextFeiertag < (feiertage.Count - 1)) && ((DateTime)feiertage[nextFeiertag] < curDate))
                    {
                        nextFeiertag++;
                    }
                    // A Sunday is red even when it is not in the holiday list. If the holiday list
                    // is empty, the colour check below still marks Sundays.
                    feiertag = (((DateTime)feiertage[nextFeiertag] == curDate) || (curDate.DayOfWeek == DayOfWeek.Sunday));
                }
                col = ((!feiertag) && ((curDate.DayOfWeek != DayOfWeek.Sunday))) ? Color.Black : Color.Red;
                width = stepsPerDay;
                // On a switch day the column is one hour wider when leaving DST and one hour
                // narrower when entering it.
                if (curDate.IsDaylightSavingTime() != curDate.AddDays(1).IsDaylightSavingTime())
                {
                    if (curDate.IsDaylightSavingTime())
                    {
                        width += stundeOffset;
                    }
                    else
                    {
                        width -= stundeOffset;
                    }
                }
                listeZeitleistenobjekte.Add(new ZeitleistenObjekt(bisher, 0, width, imageZeiten.Height, tage[(int)curDate.DayOfWeek] + ((anzeigeModus != Anzeigemodus.Art.Tag_klein) ? ", " : "\r\n") + curDate.ToShortDateString(), curDate, 10, col, anzeigeModus));
                bisher += width;
                curDate = curDate.AddDays(1);
            }

            this.maxOffsetX = bisher;
        }

        /// <summary>
        /// One column per hour, mode ÷ 2 pixels wide, e.g. 12 pixels at mode 24. Stunde_groß uses
        /// font size 10 and the other hour modes use 8.
        /// </summary>
        private void InitZeitleisteStunden(DateTime anzeigeVonLokal, DateTime anzeigeBisLokal, Anzeigemodus.Art anzeigeModus)
        {
            int fontSize = anzeigeModus == Anzeigemodus.Art.Stunde_groß ? 10 : 8;
            int stundeOffset = ((int)anzeigeModus) >> 1;

            DateTime curDate = anzeigeVonLokal;
            int bisher = 0;

            while (curDate < anzeigeBisLokal)
            {
                // On a switch day, the 02:00 hour is drawn double width when leaving DST, for the
                // repeated hour. It is skipped when entering DST, for the missing hour. This keeps
                // the hour columns in step with LokaleZeit2Offset.
                if (curDate.IsDaylightSavingTime() != curDate.AddDays(1).IsDaylightSavingTime())
                {
                    if (curDate.IsDaylightSavingTime())
                    {
                        for (int i = 0; i < 24; i++)
                        {
                            DateTime time = curDate.AddHours(i);
                            listeZeitleistenobjekte.Add(new ZeitleistenObjekt(bisher, 0, stundeOffset * (time.Hour == 2 ? 2 : 1), imageZeiten.Height, curDate.ToShortDateString() + "\r\n" + time.ToString("HH:mm"), time, fontSize, Color.Black, anzeigeModus));
                            bisher += stundeOffset * (time.Hour == 2 ? 2 : 1);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 24; i++)
                        {
                            DateTime time = curDate.AddHours(i);
                            if (time.Hour == 2)
                            {
                                continue;
                            }
                            listeZeitleistenobjekte.Add(new ZeitleistenObjekt(bisher, 0, stundeOffset, imageZeiten.Height, curDate.ToShortDateString() + "\r\n" + time.ToString("HH:mm"), time, fontSize, Color.Black, anzeigeModus));
                            bisher += stundeOffset;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < 24; i++) // normaler Tag
                    {
                        DateTime time = curDate.AddHours(i);
                        listeZeitleistenobjekte.Add(new ZeitleistenObjekt(bisher, 0, stundeOffset, imageZeiten.Height, curDate.ToShortDateString() + "\r\n" + time.ToString("HH:mm"), time, fontSize, Color.Black, anzeigeModus));
                        bisher += stundeOffset;
                    }
                }
                curDate = curDate.AddDays(1);
            }

            this.maxOffsetX = bisher;
        }

        /// <summary>
        /// Loads the range's assignments with the parent form's search filters, plus the time
        /// records. A progress dialog is shown, and the finally block always closes it.
        /// </summary>
        private void ZeilenErzeugen()
        {
            try
            {
                WindowsControlLibrary.ProgressDialogAsync.StartProgressbar(ParentForm, Sprachtools.Translate("Lade Leitstand..."));
                ZeilenErzeugen(AnzeigeModus, LEFzuordnung.LadeEinträge(anzeigeVonLokal, anzeigeBisLokal, null, ParentForm.Suchtyp, ParentForm.SuchKundeID, ParentForm.SuchArbeitsgangID, ParentForm.SuchVarianteID, 0, 0, ParentForm, ParentForm.NutzerEinstellungen),
                    LEFmaschZeiterfassung.LadeEinträgeSortiert(anzeigeVonLokal, anzeigeBisLokal));
            }
            finally
            {
                WindowsControlLibrary.ProgressDialogAsync.DisposeProgressbar();
            }
        }

        /// <summary>
        /// Rebuilds the rows from machines, storage places, the given assignments and time records,
        /// using the current availability helper. Zeroing the size cache and setting fullDraw make
        /// the next paint redo the scroll ranges and caches.
        /// </summary>
        public void ZeilenErzeugen(Anzeigemodus.Art anzeigeModus, IList<LEFzuordnung> zuordnungen, IList<LEFmaschZeiterfassung> zeiterfassungen)
        {
            this.anzeigeModus = anzeigeModus;
            listeZeichenobjekte.Clear();
            LEFmaschineCollection LEFmaschinen = new LEFmaschineCollection();
            // Machines and storage entries are loaded depending on edit mode. The null filter
            // loads all of them.
            LEFmaschinen.LadeEinträge(ParentForm.EditMode, null);  // all
            LEFablageCollection LEFablagen = new LEFablageCollection();
            LEFablagen.LadeEinträge(ParentForm.EditMode, null);  // all

            listeZeichenobjekte.ObjekteNeuEinlesen(LEFmaschinen, LEFablagen, zuordnungen, zeiterfassungen, BreiteBalken, this, akvh);
            lastImageDrawWidth = 0;
            lastImageDrawHeight = 0;
            fullDraw = true;
        }

        /// <summary>
        /// Recomputes row heights after sub-rows change. The height cache reset makes the next
        /// paint clamp offsetY again.
        /// </summary>
        public void ZeilenHöheBerechnen()
        {
            if (listeZeichenobjekte != null)
            {
                listeZeichenobjekte.BerechneHöhe(BreiteBalken);
            }
            lastImageDrawHeight = 0;
            fullDraw = true;
        }

        /// <summary>
        /// Returns merged rectangles, in content x, for Saturdays, Sundays and listed holidays from
        /// the Monday before von to one day after bis. Each day's width follows the same DST rule
        /// as the day columns, so the shading meets the column borders.
        /// </summary>
        public List<KoordinatenFreieTage> ErmittleFreieTage(DateTime von, DateTime bis)
        {
            List<KoordinatenFreieTage> liste = new List<KoordinatenFreieTage>();

            DateTime start = von.Date;
            // Taking the weekday of the day before maps Monday to 0 and Sunday to 6. Subtracting
            // it moves start back to the Monday of the week. For example, a Wednesday von gives
            // preWeekday Tuesday (2), so start goes back two days.
            DateTime preWeekday = von.AddDays(-1); // DayOfWeek um 1 runter (Sonntag 0 zu 6)
            start = start.AddDays(-(int)preWeekday.DayOfWeek); // Woche beginnt am Montag

            // The loop runs one day past bis so that a free day straddling the right edge is still
            // covered.
            DateTime end = bis.Date.AddDays(1);

            // A Sunday von gives preWeekday Saturday (6), so start goes back six days to the
            // Monday. xStart is the pixel of that Monday, which is negative when it lies before
            // the loaded range start.
            DateTime curDate = start;
            bool dst = start.IsDaylightSavingTime();
            int xStart = LokaleZeit2Offset(start);
            int xEnde = LokaleZeit2Offset(start);

            int stepsPerDay = ((int)anzeigeModus) * 12;
            int stundeOffset = ((int)anzeigeModus) >> 1;

            int nextFeiertag = 0;
            ArrayList feiertage = ParentForm.NutzerEinstellungen.Feiertage;
            bool samstagSonntag;

            KoordinatenFreieTage freietag;

            while (curDate <= end)
            {
                // Weekends count as free without a holiday lookup, and the holiday index advances
                // only on weekdays.
                samstagSonntag = ((curDate.DayOfWeek == DayOfWeek.Saturday) || (curDate.DayOfWeek == DayOfWeek.Sunday));
                if (!samstagSonntag)
                {
                    if (feiertage.Count > 0)
                    {
                        // The holiday index moves forward only. This needs the ascending sort done
                        // in ZeitleisteZeichnen.
                        while ((nextFeiertag < (feiertage.Count - 1)) && ((DateTime)feiertage[nextFeiertag] < curDate))
                        {
                            nextFeiertag++;
                        }
                        samstagSonntag = ((DateTime)feiertage[nextFeiertag] == curDate);
                    }
                }

                curDate = curDate.AddDays(1);

                // Example at mode 24: a normal day spans 288 pixels, the day the clocks go back
                // spans 300, and the day they go forward spans 276.
                xEnde = xStart + stepsPerDay;
                // The x position advances per day, with the same one-hour DST correction as the
                // timeline columns, so shaded weekends line up with the columns.
                if (curDate.IsDaylightSavingTime() != dst)
                {
                    if (dst)
                    {
                        xEnde += stundeOffset;
                    }
                    else
                    {
                        xEnde -= stundeOffset;
                    }
                    dst = curDate.IsDaylightSavingTime();
                }

                // Free days that lie wholly before the view start (xEnde < 0) are skipped.
                if (samstagSonntag && (xEnde >= 0))
                {
                    freietag = new KoordinatenFreieTage();
                    freietag.StartX = xStart;
                    freietag.EndeX = xEnde;
                    // Adjacent free days, such as Saturday and Sunday or a holiday next to a
                    // weekend, are merged into one rectangle. The tolerance of one pixel absorbs
                    // rounding.
                    if ((liste.Count > 0) && (liste[liste.Count - 1].EndeX >= freietag.StartX-1))
                    {
                        freietag.StartX = liste[liste.Count - 1].StartX;
                        liste.RemoveAt(liste.Count - 1);
                    }
                    liste.Add(freietag);
                }

                // Each day starts where the previous one ended, so no rounding gaps appear between
                // days.
                xStart = xEnde;
            }

            return liste;
        }

        /// <summary>
        /// The row and column collections are disposed together with the timers' container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                // The collections are disposed only together with components.
                listeZeichenobjekte.Dispose();
                listeZeitleistenobjekte.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the timer intervals: goto marker and arrow 3.5 s, tooltip delay 620 ms, and double
        /// click 300 ms until the constructor replaces it. It also sets the tooltip delays and
        /// attaches Paint and Resize.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerGoto = new System.Windows.Forms.Timer(this.components);
            this.timerPfeil = new System.Windows.Forms.Timer(this.components);
            this.timerMove = new System.Windows.Forms.Timer(this.components);
            this.timerDoppelklick = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 25000;
            this.toolTip.InitialDelay = 600;
            this.toolTip.ReshowDelay = 250;
            // 
            // timerGoto
            // 
            this.timerGoto.Interval = 3500;
            this.timerGoto.Tick += new System.EventHandler(this.timerGoto_Tick);
            // 
            // timerPfeil
            // 
            this.timerPfeil.Interval = 3500;
            this.timerPfeil.Tick += new System.EventHandler(this.timerPfeil_Tick);
            // 
            // timerMove
            // 
            this.timerMove.Interval = 620;
            this.timerMove.Tick += new System.EventHandler(this.timerMove_Tick);
            // 
            // timerDoppelklick
            // 
            this.timerDoppelklick.Interval = 300;
            this.timerDoppelklick.Tick += new System.EventHandler(this.timerDoppelklick_Tick);
            // 
            // ZeichenPanel
            // 
            this.Name = "ZeichenPanel";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ZeichenPanel_Paint);
            this.Resize += new System.EventHandler(this.ZeichenPanel_Resize);
            this.ResumeLayout(false);
        }

        #region ContextMenuObject
        /// <summary>
        /// This holds the context of the last right-click or double-click for the menu handlers.
        /// The handlers set it back to null when they are done.
        /// </summary>
        private class ContextMenuObject
        {
            /// <summary>
            /// Bar hit by the click; null on an empty spot or a heading row. Most handlers return
            /// early without it.
            /// </summary>
            public LEFzuordnung LefZuordnung = null;
            public ZeichenObjekt ZeichenObjekt = null;
            /// <summary>
            /// Entries touching the bar on the left and on the right. They are set only when a join
            /// item is offered.
            /// </summary>
            public LEFzuordnung Vorgänger = null;
            public LEFzuordnung Nachfolger = null;
            public List<LEFzuordnung> VerwandteObjekte = new List<LEFzuordnung>();
            /// <summary>
            /// Operation found on an empty spot of a machine row. It is above 0 only when the
            /// time-record item is offered.
            /// </summary>
            public int AgFapID = 0;
            /// <summary>
            /// Local time at the click. It is MinValue when the menu came from the resource column,
            /// where no time is taken.
            /// </summary>
            public DateTime GeklickterZeitpunktLokal = DateTime.MinValue;
            /// <summary>
            /// Span returned by GetTechPosIndex, treated as UTC because miZeiterfassung converts it
            /// with ToLocalTime.
            /// </summary>
            public DateTime Von = DateTime.MinValue;
            public DateTime Bis = DateTime.MinValue;
            /// <summary>
            /// Label for the time-record dialog, built on demand when it is left empty.
            /// </summary>
            public string Bezeichnung = "";
        }
        #endregion
    }
}
