/*
 * Splits a planned block's time into gross minutes per kind of day, draws the block as a bar in a
 * Gantt chart, lets the user move or resize it with the mouse, and groups and sorts collections of
 * blocks. Dragging runs in a fixed order: StartDrag saves the edges and mouse position in a
 * DragDropDaten snapshot, Drag moves edges relative to that snapshot, and EndDrag either restores
 * the snapshot or just drops it. While a snapshot exists, Draw paints the block only in the drag
 * pass. The static grouping methods rely on QuickSortNachZugehörigkeit to place entries with equal
 * keys next to each other before cutting them into groups. LEFzuordnungTag holds a per-day net
 * rate for a block and stores it in the lefzuordnungtag table, and LEFzuordnungComparer gives a
 * second ordering of blocks by flags, position number, type and ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;



namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
    public partial class LEFzuordnung : IFertigungsauftragGetter, WindowsControlLibrary.IDatensatz, WindowsControlLibrary.IDatabaseRow
    {
        /// <summary>
        /// Drawing resources shared by all instances. Draw recolours StaticBrush and replaces
        /// StaticHatchBrush on each call, so their state lasts only until the next block is drawn.
        /// </summary>
        static SolidBrush StaticBrush = new SolidBrush(Color.White);
        static HatchBrush StaticHatchBrush = new HatchBrush(HatchStyle.DarkUpwardDiagonal, Color.Red, Color.White);
        static SolidBrush BlackBrush = new SolidBrush(Color.Black);
        static SolidBrush WhiteBrush = new SolidBrush(Color.White);
        static Font StaticFont = new Font("Arial", 8);
        static Font StaticBoldFont = new Font("Arial", 8, FontStyle.Bold);

        /// <summary>
        /// Passed to every DrawString call; while it stays null, the default text layout applies.
        /// </summary>
        static StringFormat StaticStringFormat = null;

        static int ZweiJahreInMinuten = 1036800;

        static string strAbgeschlossen = "";

        /// <summary>
        /// Walks the block day by day in local time and adds each day's share of gross minutes to
        /// one group of the ref totals. If a LEFzuordnungTag exists for that date, the share goes
        /// to the single-day totals; otherwise it goes to holiday, Saturday, Sunday or workday.
        /// Single-day entries that would exceed the block's net minutes may be deleted along the
        /// way. The ref values are added to, not reset. Example: a block from Friday 22:00 to
        /// Saturday 02:00 local, with no entries or holidays, adds 120 minutes to the workday total
        /// and 120 to the Saturday total.
        /// </summary>
        private void BerechneBruttozeitenNachTagesart(ref double nettoEinzeltage, ref double bruttoEinzeltage, ref Double bruttoWerktag, ref Double bruttoSamstag, ref Double bruttoSonntag, ref Double bruttoFeiertag)
        {
            SortiereEinzeltageFallsNötig();
            if (!BruttoMinutenBestimmbar) // Bruttominuten nicht bestimmbar: Nicht berechnen
            {
                return;
            }

            // Holiday dates are cast to DateTime and compared for equality with local midnight
            // dates below. They must therefore be midnight values in ascending order for the
            // forward-only index to find them.
            ArrayList feiertage = GetFeiertage(startZeitUTC, endeZeitUTC);
            double w;
            DateTime startT, endeT, ordnungAnfang, ordnungEnde, feier;
            int iO, iF;
            bool ok, feiertag;

            DateTime startTUTC = startZeitUTC.ToLocalTime();
            startT = startTUTC.Date; // Uhrzeit wird auf 00:00:00 gesetzt
            endeT = (endeZeitUTC.ToLocalTime()).Date; // Uhrzeit wird auf 00:00:00 gesetzt
            ordnungAnfang = startZeitUTC; // Anfang eines Tages der Ordnung
            feier = startT; // aktuelles Datum der Ordnung
            // Both indices only move forward across the whole loop, so each list is scanned once
            // in total. This needs einzeltage and feiertage to ascend by date.
            iF = iO = 0;

            // Turns false once single-day entries have been cut off for exceeding the net budget.
            // From then on, every remaining day is classified by day type only.
            bool nichtVorziehen = true;

            // Iterates local calendar dates from the start day through the end day inclusive. Each
            // pass covers the piece of the block between ordnungAnfang and the next local
            // midnight.
            while (feier <= endeT)
            {
                // Next local midnight as UTC, capped at the block end so the last day only counts
                // up to the end time. A block ending exactly at midnight still runs a final pass
                // that adds zero minutes.
                ordnungEnde = feier.AddDays(1).ToUniversalTime();
                if (ordnungEnde > endeZeitUTC)
                {
                    ordnungEnde = endeZeitUTC;
                }

                w = (ordnungEnde - ordnungAnfang).TotalMinutes; // Gesamte Länge des Blockteils in diesem Tag der Ordnung

                //##### Gibt es einen Einzeltag am aktuellen Datum der Ordnung: Dann diesen berücksichtigen und sonst die Tagesart (letzter if-Block)
                if (einzeltage.Count > 0 && nichtVorziehen != false)
                {
                    // Advances iO to the first entry not before the current date, but never past
                    // the last one, so einzeltage[iO] is always a valid index here.
                    for (; (iO < einzeltage.Count - 1 && einzeltage[iO].DatumLokal < feier); iO++)
                    {

                    }

                    // Only an exact date match counts. If the scan stopped at the last entry
                    // because every entry is earlier, ok stays false.
                    ok = einzeltage[iO].DatumLokal == feier;
                }
                else
                {
                    ok = false;
                }
                if (ok)
                {
                    // Net minutes this entry allows for w gross minutes. For example, a rate of
                    // 720 per 24 h and w = 120 give 60.
                    double netErg = einzeltage[iO].NettoMinuten(w);

                    // If this day would push the counted net minutes over the block's total
                    // NettoMinuten, this entry and every later one are deleted from the database
                    // and from the list. The loop counts backwards so RemoveAt keeps the lower
                    // indices valid. This day then falls through to the day-type classification.
                    if (netErg + nettoEinzeltage > this.NettoMinuten)
                    {
                        for (int i = einzeltage.Count - 1; i >= iO; i--)
                        {
                            einzeltage[i].Delete();
                            einzeltage.RemoveAt(i);
                        }
                        // Stops the single-day lookup for all remaining days, since the entries
                        // from iO onwards no longer exist.
                        nichtVorziehen = false;
                        ok = false;
                    }
                    else
                    {
                        // A day covered by a single-day entry counts towards both single-day
                        // totals and towards no day type.
                        bruttoEinzeltage += w;
                        nettoEinzeltage += netErg;
                    }
                }
                //#####

                if (!ok)
                {
                    if (feiertage.Count > 0) // haben wir einen Feiertag am Datum der Ordnung?
                    {
                        // Same forward-only scan as for single days; iF stays on the last holiday
                        // once every holiday is earlier than the current date.
                        for (; (iF < feiertage.Count - 1 && (DateTime)feiertage[iF] < feier); iF++)
                        {

                        }

                        feiertag = (DateTime)feiertage[iF] == feier;
                    }
                    else
                    {
                        feiertag = false;
                    }

                    if (feiertag)
                    {
                        bruttoFeiertag += w;
                    }
                    else
                    {
                        // The weekday comes from the local date, so each piece is classified by
                        // the local day it falls on.
                        if (feier.DayOfWeek == DayOfWeek.Saturday)
                        {
                            bruttoSamstag += w;
                        }
                        else if (feier.DayOfWeek == DayOfWeek.Sunday)
                        {
                            bruttoSonntag += w;
                        }
                        else
                        {
                            bruttoWerktag += w;
                        }
                    }
                }
                feier = feier.AddDays(1);
                // The next day's piece starts where this one ended, so consecutive pieces cover
                // the block without gaps or overlap.
                ordnungAnfang = ordnungEnde;
            }
        }

        #region Draw methods
        // Zeichen-Methode für eine Bearbeitung im Gantt-Diagramm
        public void Draw(Graphics gDraw, int offsetX, int offsetY, bool dragMode)
        {
            // Draws in two passes. With dragMode false, only blocks without a drag snapshot are
            // painted; with dragMode true, only the block being dragged. A dragged block is
            // therefore never painted twice.
            if (dragMode == (dragDropDaten == null))
            {
                return;
            }

            // Zeichenkoordinaten mit Offset für Bildlaufleisten
            int l = DrawCoordLeft - offsetX; // aktueller linker Zeichenbereich
            int t = DrawCoordTop - offsetY; // aktueller oberer Zeichenbereich
            int r = DrawCoordRight - offsetX; // aktueller rechter Zeichenbereich
            int b = DrawCoordBottom - offsetY; // aktueller unterer Zeichenbereich

            int w = r - l; // aktuelle Breite des Ablaufs
            int h = b - t; // aktuelle Höhe des Ablaufs
           
            //##### Wenn linker und rechter Rand zusammenfallen, dann pinsele eine Linie

            bool markiert = nutzerEinstellungen.MarkierterFAindex == FAindex;
            // A zero-width block is drawn as a vertical line. The pen follows the same priority as
            // the frame further down: marked first, then maintenance type in red, then finished
            // time recording in green, else black.
            if (r == l)
            {
                if (markiert)
                {
                    gDraw.DrawLine(ZeichenObjekt.penMarkiert, l, t, r, b); // Linie aus (l,t) nach (r,b) zeichnen
                }
                else
                {
                    if (fertigungsauftragTyp == FertigungsauftragTyp.Instandhaltung_Wartung_Umbau)
                    {
                        gDraw.DrawLine(ZeichenObjekt.penRed, l, t, r, b); // Linie aus (l,t) nach (r,b) zeichnen
                    }
                    else
                    {
                        if (ZeiterfassungAbgeschlossen)
                        {
                            gDraw.DrawLine(ZeichenObjekt.penGreen, l, t, r, b); // Linie aus (l,t) nach (r,b) zeichnen
                        }
                        else
                        {
                            gDraw.DrawLine(ZeichenObjekt.penBlack, l, t, r, b); // Linie aus (l,t) nach (r,b) zeichnen
                        }
                    }
                }
                return;
            }
            //##### Rechteck für den aktuellen Bereich zeichnen
            if (markiert)
            {
                // The shared hatch brush is rebuilt on each call because its colours depend on the
                // block's state. The old brush is disposed first, so only one live instance
                // remains.
                StaticHatchBrush.Dispose(); // Hintergrundfüllung ohne Rahmen; für den entsprechenden Block
                StaticHatchBrush = new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.FromArgb(64,128,255), Color.FromArgb(0, 255, 255));
                gDraw.FillRectangle(StaticHatchBrush, l, t, w, h);
            }
            else if (AlarmFarben)
            {
                StaticHatchBrush.Dispose(); // Hintergrundfüllung ohne Rahmen; für den entsprechenden Block
                // Alarm hatching is orange over white for maintenance blocks and orange over red
                // for all others.
                StaticHatchBrush = new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.Orange, fertigungsauftragTyp == FertigungsauftragTyp.Instandhaltung_Wartung_Umbau ? Color.White : Color.Red);
                gDraw.FillRectangle(StaticHatchBrush, l, t, w, h);
            }
            else
            {
                // Reuses the shared solid brush by recolouring it to this block's background.
                StaticBrush.Color = bgColor;
                gDraw.FillRectangle(StaticBrush, l, t, w, h);
            }

            //##### Falls der Vorgang breit genug ist: Bezeichnung, Position und Bearbeitungstyp einzeichnen
            if (w > 20)
            {
                //##### Zusätzliche Infos einsetzen
                String text = "";
                // The label is drawn only on bars wider than 20 pixels. It starts with the order
                // name when faID is set; otherwise it uses the first document assignment's name
                // and position, or nothing if there is none.
                if (faID != 0)
                {
                    text = bezFA + "; ";
                }
                else
                {
                    if (belegZuordnungen.Count > 0)
                    {
                        text = belegZuordnungen[0].BelegName + " Pos. " + belegZuordnungen[0].BelegPositionsNummer + "; ";
                    }
                }
                if (nutzerEinstellungen.ArtikelBezeichnungAnzeigen)
                {
                    text = text + artikelNummer + " " + artikelBezeichnung;
                }
                // Bars taller than 17 pixels put the second part of the label on a new line;
                // flatter bars keep one line joined by a dash.
                text += h > 17 ? "\r\n" : " - ";
                if (nutzerEinstellungen.PositionAnzeigen)
                {
                    text = text + "Pos. " + this.PositionAGinFA + "; ";
                }
                text = text + bezeichnung + " ";
                if (nutzerEinstellungen.BearbeitungstypAnzeigen)
                {
                    text = text + "(" + this.BearbTypToString + ") ";
                }

                //##### Text einzeichnen
                if (AlarmFarben || markiert)
                {
                    // A white copy drawn one pixel down and right sits under the black text. This
                    // gives the bold label an outline that stays readable on the hatched fill.
                    gDraw.DrawString(text, StaticBoldFont, WhiteBrush, new Rectangle(l + 1, t + 1, w, h), StaticStringFormat);
                    gDraw.DrawString(text, StaticBoldFont, BlackBrush, new Rectangle(l, t, w, h), StaticStringFormat);
                }
                else
                {
                    // Normal blocks use the per-block text brush and the regular font.
                    gDraw.DrawString(text, StaticFont, textBrush, new Rectangle(l, t, w, h), StaticStringFormat);
                }
            }
            //##### Den Rahmen einzeichnen
            if (markiert)
            {
                // The frame is drawn last, so it lies on top of the fill and the text.
                gDraw.DrawRectangle(ZeichenObjekt.penMarkiert, l, t, w, h);
            }
            else
            {
                if (fertigungsauftragTyp == FertigungsauftragTyp.Instandhaltung_Wartung_Umbau)
                {
                    gDraw.DrawRectangle(ZeichenObjekt.penRed, l, t, w, h);
                }
                else
                {
                    if (ZeiterfassungAbgeschlossen)
                    {
                        gDraw.DrawRectangle(ZeichenObjekt.penGreen, l, t, w, h);
                        // A second rectangle, inset by 2 pixels on each side, gives blocks with
                        // finished time recording a double green frame.
                        gDraw.DrawRectangle(ZeichenObjekt.penGreen, l+2, t+2, w-4, h-4);
                    }
                    else
                    {
                        gDraw.DrawRectangle(ZeichenObjekt.penBlack, l, t, w, h);
                    }
                }
            }

        }
        #endregion

        #region Bearbeitung per Drag and Drop verschieben / bearbeiten

        //Wird ausgelöst, wenn die Bearbeitungsbelegung per Mouse Drag and Drop verändert wird
        public void StartDrag(int x, int y, LEFdragMode mode, Anzeigemodus.Art anzeigeModus)
        {
            // Snapshot of the edges and mouse position at drag start. Drag computes every new
            // position from this snapshot instead of adding up small moves, and the snapshot's
            // presence switches Draw to the drag pass.
            dragDropDaten = new DragDropDaten();

            dragDropDaten.DrawCoordLeft = DrawCoordLeft;
            dragDropDaten.DrawCoordRight = DrawCoordRight;
            dragDropDaten.DrawCoordTop = DrawCoordTop;
            dragDropDaten.DrawCoordBottom = DrawCoordBottom;

            dragDropDaten.X = x;
            dragDropDaten.Y = y;

            dragDropDaten.Mode = mode;

            if (mode == LEFdragMode.DRAGEND)
            {
                // For an end drag, LimitX is the pixel position of the earliest end that still
                // fits the net minutes, measured from the left edge; Drag keeps the right edge at
                // or right of it. Example: if MinutenZuPixel returns 30 and DrawCoordLeft is 100,
                // LimitX is 130.
                double min = (FrühestesEndeUTCausNettoMinuten() - startZeitUTC).TotalMinutes;
                dragDropDaten.LimitX = DrawCoordLeft + Anzeigemodus.MinutenZuPixel(min, anzeigeModus);
            }
            else if (mode == LEFdragMode.DRAGSTART)
            {
                // For a start drag, the mirror rule holds. LimitX is the latest allowed start
                // measured back from the right edge, and Drag keeps the left edge at or left of
                // it.
                double min = (endeZeitUTC - SpätesterStartUTCausNettoMinuten()).TotalMinutes;
                dragDropDaten.LimitX = DrawCoordRight - Anzeigemodus.MinutenZuPixel(min, anzeigeModus);
            }
            else
            {
                // Moving the whole block has no limit.
                dragDropDaten.LimitX = 0;
            }
        }

        /// <summary>
        /// Picks the drag mode from the mouse x. Within 5 pixels of either edge it resizes,
        /// choosing the start edge when x is at or left of the middle and the end edge otherwise;
        /// elsewhere the block is moved. Example: with left 100 and right 108, x 103 gives 208 -
        /// 206 = 2, so DRAGSTART, while x 105 gives -2, so DRAGEND. Bars 10 pixels wide or less
        /// never yield NORESIZE for an x inside them.
        /// </summary>
        public LEFdragMode GetDragMode(int x)
        {
            // A zero-width block can only be stretched by its end.
            if (this.DrawCoordRight == this.DrawCoordLeft)
            {
                return LEFdragMode.DRAGEND;
            }

            // Abstand zu linkem bzw. rechtem Rand?
            if (x + 5 >= this.DrawCoordRight || x - 5 <= this.DrawCoordLeft)
            {
                if (this.DrawCoordRight + this.DrawCoordLeft - 2 * x >= 0)
                {
                    return LEFdragMode.DRAGSTART;
                }

                return LEFdragMode.DRAGEND;
            }
            else
            {
                return LEFdragMode.NORESIZE;
            }
        }
        /// <summary>
        /// Does nothing unless StartDrag ran first. Edges are set from the snapshot plus the mouse
        /// offset since drag start, so repeated calls do not accumulate error. Resize modes change
        /// one edge, clamped to LimitX; any other mode shifts all four edges.
        /// </summary>
        public void Drag(int x, int y)
        {
            if (this.dragDropDaten != null)
            {
                if (this.dragDropDaten.Mode == LEFdragMode.DRAGSTART)
                {
                    int neu = dragDropDaten.DrawCoordLeft + (x - dragDropDaten.X);
                    // Math.Min keeps the left edge from moving past the latest allowed start.
                    this.DrawCoordLeft = Math.Min(neu, dragDropDaten.LimitX);
                }
                else if (this.dragDropDaten.Mode == LEFdragMode.DRAGEND)
                {
                    int neu = dragDropDaten.DrawCoordRight + (x - dragDropDaten.X);
                    // Math.Max keeps the right edge from moving before the earliest allowed end.
                    this.DrawCoordRight = Math.Max(neu, dragDropDaten.LimitX);
                }
                else
                {
                    this.DrawCoordLeft = dragDropDaten.DrawCoordLeft + (x - dragDropDaten.X);
                    this.DrawCoordRight = dragDropDaten.DrawCoordRight + (x - dragDropDaten.X);
                    this.DrawCoordTop = dragDropDaten.DrawCoordTop + (y - dragDropDaten.Y);
                    this.DrawCoordBottom = dragDropDaten.DrawCoordBottom + (y - dragDropDaten.Y);
                }
            }
        }

        /// <summary>
        /// With reset, the edges return to the snapshot, which cancels the drag. The snapshot is
        /// cleared in every case, so Draw returns to the normal pass; without a prior StartDrag,
        /// the call only clears.
        /// </summary>
        public void EndDrag(bool reset)
        {
            if (reset && this.dragDropDaten != null)
            {
                this.DrawCoordLeft = dragDropDaten.DrawCoordLeft;
                this.DrawCoordRight = dragDropDaten.DrawCoordRight;
                this.DrawCoordTop = dragDropDaten.DrawCoordTop;
                this.DrawCoordBottom = dragDropDaten.DrawCoordBottom;
            }
            this.dragDropDaten = null;
        }
        #endregion
        /// <summary>
        /// Groups offer entries by belegPosID. The sort drops entries that have an order ID, lack a
        /// document position, or have neither machine nor storage. It also puts equal belegPosID
        /// values next to each other, so each key opens one group; this matters because
        /// SortedList.Add throws on an existing key.
        /// </summary>
        public static SortedList<int, List<LEFzuordnung>> AufWaWiAngeboteAufteilen(IList<LEFzuordnung> inputList)
        {
            var list = LEFzuordnung.QuickSortNachZugehörigkeit(inputList, LEFzugehörigkeit.ANGEBOT, true, true);
            var sortierterListocolist = new SortedList<int, List<LEFzuordnung>>();

            // -1 marks that no group has been opened yet.
            int lastbid = -1;
            List<LEFzuordnung> liste = null;
            foreach (var lefz in list)
            {
                if (lastbid != lefz.belegPosID)
                {
                    liste = new List<LEFzuordnung>();
                    sortierterListocolist.Add(lefz.belegPosID, liste);
                    lastbid = lefz.belegPosID;
                }
                liste.Add(lefz);
            }
            return sortierterListocolist;
        }
        /// <summary>
        /// Same grouping for production orders. Sorting by faID and AG position keeps the entries
        /// of one order together, dropping those without an order ID or without machine and
        /// storage, and the groups are keyed by FertigungsauftragID.
        /// </summary>
        public static SortedList<int, List<LEFzuordnung>> AufFertigungsaufträgeAufteilen(IList<LEFzuordnung> inputList)
        {
            var list = LEFzuordnung.QuickSortNachZugehörigkeit(inputList, LEFzugehörigkeit.AUFTRAG, true, true);
            var sortierterListocolist = new SortedList<int, List<LEFzuordnung>>();

            int lastfaid = -1;
            List<LEFzuordnung> liste = null;
            foreach (var lefz in list)
            {
                if (lastfaid != lefz.FertigungsauftragID)
                {
                    liste = new List<LEFzuordnung>();
                    sortierterListocolist.Add(lefz.FertigungsauftragID, liste);
                    lastfaid = lefz.FertigungsauftragID;
                }
                liste.Add(lefz);
            }
            return sortierterListocolist;
        }
        /// <summary>
        /// Funktion, die Bearbeitungen nach Maschinen und Ablagen aufteilt
        /// </summary>
        /// <param name="sortierenNachStartZeit">Da bei der Wiederanzeige vom LEF die SortBox verwendet wird, wird hier nicht noch ein SortEvent ausgelöst</param>
        public static void AufZeichenObjekteAufteilen(IList<LEFzuordnung> inputList, bool sortierenNachStartZeit, out SortedList<int, ListLEFzuordnung> lefzMaschinen, out SortedList<int, ListLEFzuordnung> lefzAblagen)
        {
            // Both outputs are always created, so when inputList is empty the callers get empty
            // lists rather than null.
            lefzMaschinen = new SortedList<int, ListLEFzuordnung>();
            lefzAblagen = new SortedList<int, ListLEFzuordnung>();
            ListLEFzuordnung liste;
            foreach (var lefz in inputList)
            {
                // A block with a machine is filed under that machine only, even if it also has a
                // storage. Blocks with neither are left out.
                if (lefz.lefMaschineID != 0)
                {
                    if (!lefzMaschinen.TryGetValue(lefz.lefMaschineID, out liste))
                    {
                        liste = new ListLEFzuordnung();
                        lefzMaschinen.Add(lefz.lefMaschineID, liste);
                    }
                    liste.Add(lefz);
                }
                else if (lefz.lefAblageID != 0)
                {
                    if (!lefzAblagen.TryGetValue(lefz.lefAblageID, out liste))
                    {
                        liste = new ListLEFzuordnung();
                        lefzAblagen.Add(lefz.lefAblageID, liste);
                    }
                    liste.Add(lefz);
                }
            }

            // Sorts each list in place by start time. The sorted copy is written back into the
            // same list object, so the instances stored in the SortedLists stay valid; lists with
            // one entry are already in order.
            if (sortierenNachStartZeit)
            {
                List<LEFzuordnung> tempLEFzsorted;
				foreach (List<LEFzuordnung> lefzmachine in lefzMaschinen.Values)
				{
					if (lefzmachine.Count > 1)
					{
						tempLEFzsorted = LEFzuordnung.QuickSort(lefzmachine, LEFsortierung.STARTZEIT);
						lefzmachine.Clear();
						for (int i = 0; i < tempLEFzsorted.Count; i++)
						{
							lefzmachine.Add(tempLEFzsorted[i]);
						}
					}
				}

                foreach (List<LEFzuordnung> lefzablagen in lefzAblagen.Values)
				{

					if (lefzablagen.Count > 1)
					{
						tempLEFzsorted = LEFzuordnung.QuickSort(lefzablagen, LEFsortierung.STARTZEIT);
						lefzablagen.Clear();
						for (int i = 0; i < tempLEFzsorted.Count; i++)
						{
							lefzablagen.Add(tempLEFzsorted[i]);
						}
					}
				}
			}
        }
        /// <summary>
        /// Teile und herrsche Algorithmus- Umfang= n*log(n), wie der von quicksort
        /// </summary>
        public static List<LEFzuordnung> QuickSort(IList<LEFzuordnung> list,
            LEFsortierung sortierung)
        {
            // Recursive three-way quicksort that returns a new list and leaves the input
            // untouched. Entries with equal keys keep their input order. Example with starts 8:00,
            // 6:00, 7:00: the pivot is 6:00, nothing is smaller, and 8:00 and 7:00 are larger.
            // That sublist pivots on 7:00, giving 6:00, 7:00, 8:00.
            var returnList = new List<LEFzuordnung>(list.Count);
            if (list.Count >= 2)
            {
                DateTime schlüssel;
                if (sortierung == LEFsortierung.STARTZEIT)
                {
                    // Count >> 1 is the middle index, e.g. 5 entries give index 2. For settings
                    // other than start and end, the key is the start plus half the duration.
                    schlüssel = list[list.Count >> 1].startZeitUTC;
                }
                else if (sortierung == LEFsortierung.ENDEZEIT)
                {
                    schlüssel = list[list.Count >> 1].endeZeitUTC;
                }
                else
                {
                    schlüssel = list[list.Count >> 1].startZeitUTC.AddMinutes((list[list.Count >> 1].endeZeitUTC - list[list.Count >> 1].startZeitUTC).TotalMinutes / 2);
                }

                DateTime zeit;
                // size collects the entries after the pivot, gleich those equal to it.
                List<LEFzuordnung> size = new List<LEFzuordnung>(list.Count);
                List<LEFzuordnung> gleich = new List<LEFzuordnung>(2);
                for (int i = 0; i < list.Count; i++)
                {
                    if (sortierung == LEFsortierung.STARTZEIT)
                    {
                        zeit = list[i].startZeitUTC;
                    }
                    else if (sortierung == LEFsortierung.ENDEZEIT)
                    {
                        zeit = list[i].endeZeitUTC;
                    }
                    else
                    {
                        zeit = list[i].startZeitUTC.AddMinutes((list[i].endeZeitUTC - list[i].startZeitUTC).TotalMinutes / 2);
                    }
                    if (zeit < schlüssel)
                    {
                        returnList.Add(list[i]);
                    }
                    else if (zeit > schlüssel)
                    {
                        size.Add(list[i]);
                    }
                    else
                    {
                        gleich.Add(list[i]);
                    }
                }
                // A part with one entry is already sorted and skips the recursive call.
                if (returnList.Count > 1)
                {
                    returnList = QuickSort(returnList, sortierung);
                }
                // Entries equal to the pivot go between the sorted smaller and larger parts.
                returnList.AddRange(gleich);

                if (size.Count > 1)
                {
                    size = QuickSort(size, sortierung);
                }
                returnList.AddRange(size);
            }
            else if (list.Count == 1)
            {
                returnList.Add(list[0]);
            }

            return returnList;
        }
        #region InsertSortiert

        /// <summary>
        /// Anmerkung: Sortierung erfolgt hier noch einmal und sie kann geändert werden lefz.BearbTyp, lefz.AGPosition, lefz.PositionAGinFA
        /// </summary>
        public static void InsertSortiert(List<LEFzuordnung> list, LEFzuordnung lefz)
        {
            // Removes every entry with the same id first, so inserting a changed block moves it
            // instead of duplicating it.
            int i;
            for (i = list.Count - 1; i >= 0; i--) //lösche einen doppelten Eintrag!
            {
                if (list[i].id == lefz.id)
                {
                    list.RemoveAt(i);
                }
            }
            // Non-numeric AG positions count as -1, so they sort before all numeric ones.
            int agPos;
            if (!int.TryParse(lefz.PositionAGinFA, out agPos))
            {
                agPos = -1;
            }

            // Finds the first entry the new block belongs before: one with a higher AG position,
            // one with the same position and a later start, or one with the same position and
            // start where the types match or the new block is a Durchlauf. If none is found, the
            // block is appended.
            for (i = 0; i < list.Count; i++)
            {
                int freiPos;
                if (!int.TryParse(list[i].PositionAGinFA, out freiPos))
                {
                    freiPos = -1;
                }


                if (agPos < freiPos)
                {
                    break;
                }
                if (agPos == freiPos)
                {
                    if (lefz.startZeitUTC < list[i].startZeitUTC)
                    {
                        break;
                    }
                    if (lefz.startZeitUTC == list[i].startZeitUTC)
                    {
                        if (lefz.bearbTyp == list[i].bearbTyp || lefz.bearbTyp == Bearbeitungstyp.Durchlauf)
                        {
                            break;
                        }  
                    }
                }
            }
            list.Insert(i, lefz);
            // If start times are out of order anywhere, the list is rebuilt in place with
            // QuickSortNachZugehörigkeit ignoring assignment. That sort orders by AG position,
            // start and type, and drops entries its filter rejects, such as those with neither
            // machine nor storage. The list object itself is kept because callers hold it.
            for (i = 1; i < list.Count; i++)
            {
                if (list[i - 1].startZeitUTC > list[i].startZeitUTC)
                {
                    var tempLEFzsorted = LEFzuordnung.QuickSortNachZugehörigkeit(list, LEFzugehörigkeit.IGNORIEREN, true, true);
                    list.Clear();
                    list.AddRange(tempLEFzsorted);
                    break;
                }
            }
        }
        #endregion



        public static List<LEFzuordnung> QuickSortNachZugehörigkeit(
                IList<LEFzuordnung> list, LEFzugehörigkeit zugehörigkeit, bool vorwärts, bool einträgeOhneMaschineOderAblageEntfernen)
        {
            // Filters and sorts in one recursive three-way quicksort. An entry is kept if it has a
            // machine or storage (or removal is off) and also meets one of two conditions: it has
            // an order ID under any setting but ANGEBOT, or it has a document position but no
            // order ID under any setting but AUFTRAG. Rejected entries go to no partition; the
            // one-entry case applies its own check below.
            var returnList = new List<LEFzuordnung>(list.Count);
            if (list.Count >= 2)
            {
                // Pivot keys come from the middle element. The pivot itself also passes through
                // the filter, so its keys are used even when it is dropped.
                int schlüssel = list[list.Count >> 1].faID;
                int schlüsselPosID = list[list.Count >> 1].belegPosID;
                int agPosition;
                if (!int.TryParse(list[list.Count >> 1].PositionAGinFA, out agPosition))
                {
                    agPosition = -1;
                }
                List<LEFzuordnung> bigger = new List<LEFzuordnung>(list.Count);
                List<LEFzuordnung> same = new List<LEFzuordnung>(2);
                for (int i = 0; i < list.Count; i++)
                {
                    if ((zugehörigkeit != LEFzugehörigkeit.ANGEBOT && list[i].faID != 0
                            && (list[i].lefAblageID > 0 || list[i].LefMaschineID > 0 || !einträgeOhneMaschineOderAblageEntfernen))||
                        ((zugehörigkeit != LEFzugehörigkeit.AUFTRAG && list[i].belegPosID != 0 && list[i].faID == 0
                            && (list[i].lefAblageID > 0 || list[i].LefMaschineID > 0 || !einträgeOhneMaschineOderAblageEntfernen))))
                    {
                        // AUFTRAG compares by order ID first, then falls through to AG position
                        // (non-numeric counts as -1), start time and type.
                        if (zugehörigkeit == LEFzugehörigkeit.AUFTRAG)
                        {
                            if (schlüssel < list[i].faID)
                            {
                                bigger.Add(list[i]);
                            }
                            else if (schlüssel > list[i].faID)
                            {
                                returnList.Add(list[i]);
                            }
                            else
                            {
                                int freiPos;
                                if (!int.TryParse(list[i].PositionAGinFA, out freiPos))
                                {
                                    freiPos = -1;
                                }

                                if (agPosition > freiPos)
                                {
                                    returnList.Add(list[i]);
                                }
                                else if (agPosition < freiPos)
                                {
                                    bigger.Add(list[i]);
                                }
                                else if (list[list.Count >> 1].startZeitUTC < list[i].startZeitUTC)
                                {
                                    bigger.Add(list[i]);
                                }
                                else if (list[list.Count >> 1].startZeitUTC > list[i].startZeitUTC)
                                {
                                    returnList.Add(list[i]);
                                }
                                else if (list[list.Count >> 1].bearbTyp != list[i].bearbTyp)
                                {
                                    if (list[list.Count >> 1].bearbTyp ==
                                        Bearbeitungstyp.Durchlauf)
                                    {
                                        returnList.Add(list[i]);
                                    }
                                    else
                                    {
                                        bigger.Add(list[i]);
                                    }
                                }
                                else
                                {
                                    same.Add(list[i]);
                                }

                            }
                        }

                        else // LEFzugehörigkeit.ANGEBOT oder LEFzugehörigkeit.IGNORIEREN
                        {
                            // ANGEBOT compares by belegPosID first. IGNORIEREN skips straight to
                            // AG position, start time and type.
                            if (zugehörigkeit == LEFzugehörigkeit.ANGEBOT && schlüsselPosID < list[i].belegPosID)
                            {
                                bigger.Add(list[i]);
                            }
                            else if (zugehörigkeit == LEFzugehörigkeit.ANGEBOT && schlüsselPosID > list[i].belegPosID)
                            {
                                returnList.Add(list[i]);
                            }
                            else
                            {
                                int freiPos;
                                if (!int.TryParse(list[i].PositionAGinFA, out freiPos))
                                {
                                    freiPos = -1;
                                }

                                if (agPosition > freiPos)
                                {
                                    returnList.Add(list[i]);
                                }
                                else if (agPosition < freiPos)
                                {
                                    bigger.Add(list[i]);
                                }
                                else if (list[list.Count >> 1].startZeitUTC < list[i].startZeitUTC)
                                {
                                    bigger.Add(list[i]);
                                }
                                else if (list[list.Count >> 1].startZeitUTC > list[i].startZeitUTC)
                                {
                                    returnList.Add(list[i]);
                                }
                                else if (list[list.Count >> 1].bearbTyp != list[i].bearbTyp)
                                {
                                    if (list[list.Count >> 1].bearbTyp ==
                                        Bearbeitungstyp.Durchlauf)
                                    {
                                        returnList.Add(list[i]);
                                    }
                                    else
                                    {
                                        bigger.Add(list[i]);
                                    }
                                }
                                else
                                {
                                    same.Add(list[i]);
                                }

                            }
                        }

                    }
                }
                if (returnList.Count > 1)
                {
                    returnList = QuickSortNachZugehörigkeit(returnList, zugehörigkeit, vorwärts, einträgeOhneMaschineOderAblageEntfernen);
                }
                if (bigger.Count > 1)
                {
                    bigger = QuickSortNachZugehörigkeit(bigger, zugehörigkeit, vorwärts, einträgeOhneMaschineOderAblageEntfernen);
                }
                // Descending order joins bigger, same and the smaller part. The flag is passed
                // down, so every recursion level is reversed alike.
                if (vorwärts == false)
                {
                    //same an bigger wird getauscht
                    bigger.AddRange(same);
                    bigger.AddRange(returnList);
                    return bigger;
                }
                else
                {
                    returnList.AddRange(same);
                    returnList.AddRange(bigger);
                }
            }
            else if (list.Count == 1)
            {
                // A single entry under AUFTRAG needs a machine or storage and a positive order ID.
                // Under ANGEBOT it needs a machine or storage, no order ID and a belegPosID of at
                // least 0. IGNORIEREN needs only the machine or storage check, and with removal
                // off it keeps the entry unconditionally.
                if ((list[0].lefAblageID > 0 || list[0].LefMaschineID > 0 || !einträgeOhneMaschineOderAblageEntfernen )&& (
                    (zugehörigkeit == LEFzugehörigkeit.AUFTRAG && list[0].faID > 0 && (list[0].lefAblageID > 0 || list[0].LefMaschineID > 0)) ||
                    (zugehörigkeit == LEFzugehörigkeit.ANGEBOT && list[0].faID == 0 && list[0].belegPosID >= 0 && (list[0].lefAblageID > 0 || list[0].LefMaschineID > 0)) ||
                    (zugehörigkeit == LEFzugehörigkeit.IGNORIEREN)))
                {
                    returnList.Add(list[0]);
                }
                // Annahme: Es gibt keine Aufträge ohne ID
            }

            return returnList;
        }
        /// <summary>
        /// Looks up by this block's own faID. The cached order is returned when its ID matches;
        /// otherwise the request goes to faGetter.
        /// </summary>
        public Fertigungsauftrag GetFertigungsauftrag(int faid)
        {
            if (fertigungsauftrag != null && fertigungsauftrag.ID == this.faID)
            {
                return fertigungsauftrag;
            }
            return faGetter.GetFertigungsauftrag(this.faID);
        }
        /// <summary>
        /// Drag snapshot holding the edges and mouse position at drag start, the clamp position for
        /// resizing, and the mode. An instance exists only between StartDrag and EndDrag.
        /// </summary>
        private class DragDropDaten
        {
            public int DrawCoordLeft;
            public int DrawCoordRight;
            public int DrawCoordTop;
            public int DrawCoordBottom;

            public int X;
            public int Y;

            public int LimitX;

            public LEFdragMode Mode;
        }
    }


    #region LEFzuordnungTag

    /// <summary>
    /// Durch diese Klasse wird die Arbeitszeit auf die Tage verteilt.
    /// </summary>
    public class LEFzuordnungTag
    {
        /// <summary>
        /// Database row ID; 0 means the row is not stored yet, and Save then inserts one.
        /// </summary>
        public int ID;
        public LEFzuordnung LefZuordnung;
        /// <summary>
        /// Net minutes per 24 gross hours; the default 1440 makes net equal gross.
        /// </summary>
        public int NettoMinutenPro24hBrutto = 60 * 24;
        /// <summary>
        /// Compared with the block's local start date and local end time, so it is expected to
        /// carry no time of day.
        /// </summary>
        public DateTime DatumLokal = LeitstandEF.MINDATE;
        public bool Warnen = true;

        internal LEFzuordnungTag(int id, LEFzuordnung lefZuordnung, DateTime datumLokal, int nettoMinutenPro24hBrutto, bool warnen)
        {
            this.ID = id;
            this.LefZuordnung = lefZuordnung;
            this.DatumLokal = datumLokal;
            this.Warnen = warnen;
            this.NettoMinutenPro24hBrutto = nettoMinutenPro24hBrutto;
        }


        /// <summary>
        /// Clonekonstruktor für die LEFAutoVert
        /// </summary>
        /// <param name="tag">Clone</param>
        internal LEFzuordnungTag(LEFzuordnungTag tag, LEFzuordnung lefZuordnung)
		{
            // ID 0 makes the copy a new row on its next Save, so it never writes over the source's
            // row.
            this.ID = 0;
            this.LefZuordnung = lefZuordnung;
            this.DatumLokal = tag.DatumLokal;
            this.Warnen = tag.Warnen;
            this.NettoMinutenPro24hBrutto = tag.NettoMinutenPro24hBrutto;
        }


        /// <summary>
        /// Info-Funktion
        /// </summary>
        /// <param name="lefz">Info über Einzeltag</param>
        /// <returns>ob der Einzeltag überschneidet</returns>
        public bool Überschneidet(LEFzuordnung lefz)
        {
            // True when the date lies between the block's local start date and its local end time.
            // A block ending exactly at midnight of this date still counts as overlapping it.
            if (lefz != null && lefz.StartZeitUTC.ToLocalTime().Date <= this.DatumLokal && lefz.EndeZeitUTC.ToLocalTime() >= this.DatumLokal)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Info-Funktion
        /// </summary>
        public double NettoMinuten(double bruttoÜberschneidung)
        {
            // Example: at 480 net minutes per day, 720 gross minutes give 480 * 720 / 1440 = 240.
            return NettoMinutenPro24hBrutto * bruttoÜberschneidung / 1440;
        }
        /// <summary>
        /// Info-Funktion
        /// </summary>
        public double BruttoMinuten(double nettoÜberschneidung)
        {
            // Inverse of NettoMinuten: 240 net minutes at 480 per day give 720 gross. A rate of 0
            // yields infinity in double arithmetic, or NaN for 0 net minutes.
            return nettoÜberschneidung * 1440 / NettoMinutenPro24hBrutto;
        }



        /// <summary>
        /// Gives the minutes of this local day that overlap both the block and [vonUTC, bisUTC), or
        /// 0 if there is no overlap. The start is the latest of day start, block start and vonUTC;
        /// the end is the earliest of the next local midnight, block end and bisUTC.
        /// </summary>
        public double BruttoÜberschneidung(DateTime vonUTC, DateTime bisUTC)
        {
            // Same date test as Überschneidet, plus a check that the block overlaps the window at
            // all.
            if (this.LefZuordnung == null
                    || this.LefZuordnung.StartZeitUTC.ToLocalTime().Date > this.DatumLokal
                    || this.LefZuordnung.EndeZeitUTC.ToLocalTime() < this.DatumLokal
                    || bisUTC <= this.LefZuordnung.StartZeitUTC
                    || vonUTC >= this.LefZuordnung.EndeZeitUTC)
            {
                return 0;
            }

            // Local midnight of this date in UTC, pushed later to the block start or to vonUTC if
            // either is later.
            DateTime anfang = this.DatumLokal.ToUniversalTime();
            if (anfang < this.LefZuordnung.StartZeitUTC)
            {
                anfang = this.LefZuordnung.StartZeitUTC;
            }
            if (anfang < vonUTC)
            {
                anfang = vonUTC;
            }

            DateTime ende = this.DatumLokal.AddDays(1).ToUniversalTime();
            if (ende > this.LefZuordnung.EndeZeitUTC)
            {
                ende = this.LefZuordnung.EndeZeitUTC;
            }
            if (ende > bisUTC)
            {
                ende = bisUTC;
            }

            TimeSpan umfang = ende - anfang;
            // Math.Max keeps the result from going negative. This happens, for example, when
            // vonUTC lies after this day's end but before the block end, which places the start
            // after the clamped end.
            return Math.Max(0, umfang.TotalMinutes);
        }


        /// <summary>
        /// AutoVerteilen
        /// </summary>
        public bool Save()
        {
            // Returns false without writing when there is no block or the block reports IsNew,
            // since the row stores the block's ID.
            if (this.LefZuordnung == null || this.LefZuordnung.IsNew)
            {
                return false;
            }
            // A date outside the block's span is deleted from the database instead of saved, and
            // false is returned.
            if (this.LefZuordnung.StartZeitUTC.ToLocalTime().Date > DatumLokal || this.LefZuordnung.EndeZeitUTC.ToLocalTime() < DatumLokal)
            {
                this.Delete();
                return false;
            }
            // A nonzero ID is checked against the table, so an ID with no matching row leads to an
            // insert rather than an update.
            bool isNew = ID == 0;
            if (!isNew)
            {
                using (WindowsControlLibrary.DataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT lefzuordnungtagID FROM lefzuordnungtag WHERE lefzuordnungtagID=" + ID))
                {
                    isNew = !reader.Read();
                }
            }

            // Warnen is stored as the short value 1 or 0.
            WindowsControlLibrary.Parameter[] paras = new WindowsControlLibrary.Parameter[] {
                    new WindowsControlLibrary.Parameter("LEFzuordnungID", LefZuordnung.ID),
                    new WindowsControlLibrary.Parameter("nettoMinutenProTag", NettoMinutenPro24hBrutto),
                    new WindowsControlLibrary.Parameter("dateDatum", DatumLokal),
                    new WindowsControlLibrary.Parameter("bWarnungAnzeigen", (short)(Warnen? 1: 0))
                };
            if (isNew)
            {
                // The ID returned by the insert is kept, so later Saves update this row.
                this.ID = Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("lefzuordnungtag", paras);
            }
            else
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("lefzuordnungtag", "lefzuordnungtagID=" + ID, paras);
            }
            return true;
        }
        /// <summary>
        /// Clears ID in every case, so a following Save inserts a new row.
        /// </summary>
        public void Delete()
        {
            if (ID != 0)
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM lefzuordnungtag WHERE LEFzuordnungtagID=" + ID);
            }
            ID = 0;
        }
        /// <summary>
        /// Removes all day rows of the block by its ID; any loaded LEFzuordnungTag objects keep
        /// their old IDs.
        /// </summary>
        public static void Delete(LEFzuordnung lefz)
        {
            if (lefz != null)
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM lefzuordnungtag WHERE lefzuordnungid=" + lefz.ID);
            }
        }
    }
    #endregion

    #region LEFzuordnungComparer
    public class LEFzuordnungComparer : IComparer<LEFzuordnung>
    {
        /// <summary>
        /// Orders nulls last, redundant blocks first and Eigenleistung blocks last. It then
        /// compares PositionAGinFA with PositionsnummernComparer; on equal positions a Durchlauf
        /// comes first, and finally the lower ID.
        /// </summary>
        public int Compare(LEFzuordnung lef1, LEFzuordnung lef2)
        {
            bool ignore = false;
            if (lef1 == null && lef2 == null)
            {
                return 0;
            }
            if (lef1 == null)
            {
                return 1;
            }
            if (lef2 == null)
            {
                return -1;
            }
            if (lef1.IsRedundant && !lef2.IsRedundant)
            {
                return -1;
            }
            if (!lef1.IsRedundant && lef2.IsRedundant)
            {
                return 1;
            }
            if (lef1.IsEigenleistung && !lef2.IsEigenleistung)
            {
                return 1;
            }
            if (!lef1.IsEigenleistung && lef2.IsEigenleistung)
            {
                return -1;
            }
            if (!ignore)
            {
                PositionsnummernComparer comp = new PositionsnummernComparer();
                int value = comp.Compare(lef1.PositionAGinFA, lef2.PositionAGinFA);
                if (value == 0)
                {
                    // Unlike QuickSortNachZugehörigkeit, this comparer puts a Durchlauf before
                    // other types with the same position.
                    if (lef1.BearbTyp != lef2.BearbTyp)
                    {
                        if (lef1.BearbTyp == PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf)
                        {
                            return -1;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                    // ID breaks the last tie, so 0 results only for two blocks with the same ID.
                    if (lef1.ID < lef2.ID)
                    {
                        return -1;
                    }
                    if (lef1.ID > lef2.ID)
                    { 
                        return 1;
                    }
                    return 0;
                }
                return value;
            }
            return 0;
        }
    }
    #endregion

}
