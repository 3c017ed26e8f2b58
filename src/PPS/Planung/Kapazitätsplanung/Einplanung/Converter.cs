/*
 * Converts planning data into pixel-positioned drawing objects for a capacity chart. Work-step
 * bookings become bars, resource absences become thin bars split into past and future, the time
 * axis becomes labelled hour, day or calendar-week cells, and off-shift periods become
 * interruption strips. ConvertPositionen2BalkenObjekten has to run first: it fixes start and ende
 * from the bookings, and the other converters measure x from that start and take y from the
 * BoundingRectangle of the RessourcenObjekt list given to the constructor. Horizontal positions
 * scale elapsed time by breite pixels per hour, per day or per seven days, depending on the
 * display mode. The static InSchicht overloads use a resource's shift model to decide whether a
 * moment falls inside a shift, and the interruption computation relies on them. Time2String
 * formats second counts in the unit configured as the largest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;

using PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Ressourcen;
using PPS.Planung.Technologien.Zeitplanung;
using Fenvito.Globalization;

using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Benutzerverwaltung;
using Betriebskalender;
using Betriebskalender.EinsatzPlanung;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
    /// <summary>
    /// Keeps the display range and the generated object lists between calls. Each Convert or Create
    /// method clears and refills its own output list, and the properties hand these lists out by
    /// reference, so a caller holding one sees it change on the next conversion.
    /// </summary>
    public class Converter
    {
        #region internal private fields
        /// <summary>
        /// Left edge of the display. Every x coordinate produced here is the time elapsed since
        /// this value, scaled by breite. Only ConvertPositionen2BalkenObjekten assigns it.
        /// </summary>
        private DateTime start;
        /// <summary>
        /// Right edge of the display: the latest booking end, and never earlier than the database
        /// time when the positions are converted.
        /// </summary>
        private DateTime ende;
        private int planGroundWidth;
        /// <summary>
        /// Pixels per display unit: one hour in Stunde mode and one day in Tag mode. In Woche mode,
        /// day spans are divided by seven, so a full week is also 80 pixels wide.
        /// </summary>
        public const int breite = 80;

        /// <summary>
        /// Each ConvertPositionen2BalkenObjekten call appends to this list and nothing here clears
        /// it, so FindStart, FindEnde and the bar loop also see the bookings of earlier calls.
        /// </summary>
        private ArrayList ressourcenBelegungen = new ArrayList();
        /// <summary>
        /// Chart rows. Converters find a row by comparing Ressource.RessourcenHeaderID and use
        /// BoundingRectangle.Top or Bottom for y. Entries whose Ressource is null are skipped
        /// everywhere.
        /// </summary>
        private ArrayList ressourcenObjekte = new ArrayList();
        private BalkenObjektList balkenObjekte = new BalkenObjektList();
        private ArrayList abwesenheitZukunftObjekte = new ArrayList();
        private ArrayList abwesenheitVergangenheitObjekte = new ArrayList();
        private ArrayList zeitObjekte = new ArrayList();
        private ArrayList unterbrechungObjekte = new ArrayList();
        private Anzeigemodus.Art anzeigeModus;
        /// <summary>
        /// Lower bound for start. Only the DateTime overload of ConvertPositionen2BalkenObjekten
        /// sets it.
        /// </summary>
        DateTime ZeitstrahlAb = new DateTime();
        /// <summary>
        /// Database date taken in the DateTime overload. When setStart is true it caps start, so
        /// the current day always stays in view.
        /// </summary>
        DateTime MinumumAb = new DateTime();

        #endregion

        #region public properties

        /// <summary>
        /// Midnight of the earliest booking unless clamped. CreateUnterbrechungsobjekte reads the
        /// range through this property and AnzeigeEnde.
        /// </summary>
        public DateTime AnzeigeStart
        {
            get
            {
                return this.start;
            }
        }

        public DateTime AnzeigeEnde
        {
            get
            {
                return this.ende;
            }
        }

        public Anzeigemodus.Art AnzeigeModus
        {
            get
            {
                return this.anzeigeModus;
            }
        }

        public BalkenObjektList BalkenObjekte
        {
            get
            {
                return this.balkenObjekte;
            }
        }


        public ArrayList AbwesenheitZukunftObjekte
        {
            get
            {
                return this.abwesenheitZukunftObjekte;
            }
        }

        public ArrayList AbwesenheitVergangenheitObjekte
        {
            get
            {
                return this.abwesenheitVergangenheitObjekte;
            }
        }

        public ArrayList ZeitObjekte
        {
            get
            {
                return this.zeitObjekte;
            }
        }

        /// <summary>
        /// The setter swaps the list instance. CreateUnterbrechungsobjekte clears and fills
        /// whichever list is current at that moment.
        /// </summary>
        public ArrayList UnterbrechungObjekte
        {
            get
            {
                return this.unterbrechungObjekte;
            }
            set
            {
                this.unterbrechungObjekte = value;
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Converter Konstruktor
        /// </summary>
        /// <param name="ressourcenObjekte">Liste mit Ressourcenobjekten</param>
        /// <param name="planGroundWidth">Breite der Ressourcenbelegung</param>
        /// 



        public Converter(ArrayList ressourcenObjekte, int planGroundWidth)
        {
            // Only the references are copied into the converter's own list. Later changes to the
            // caller's list do not change the rows, but the RessourcenObjekt instances are shared.
            this.ressourcenObjekte.AddRange(ressourcenObjekte);
            this.planGroundWidth = planGroundWidth;
        }

        /// <summary>
        /// Entry point for a display that has to start no earlier than von and no later than today.
        /// It records both bounds and then runs the common conversion with setStart true.
        /// </summary>
        public void ConvertPositionen2BalkenObjekten(ArrayList ressourcenBelegungen, Anzeigemodus.Art anzeigeModus, DateTime von)
        {
            ZeitstrahlAb = von;
            // GetDate is the date from the database connection, not the local clock. It becomes
            // the latest allowed display start.
            MinumumAb = User.Current.Datenbankverbindung.GetDate();
            ConvertPositionen2BalkenObjekten(ressourcenBelegungen, anzeigeModus, true);
        }

        /// <summary>
        /// Konvertiert Objektarrays in Balkenobjekten
        /// </summary>
        /// <param name="ressourcenBelegungen"></param>
        /// <param name="anzeigemodus"></param>
        /// 


        public void ConvertPositionen2BalkenObjekten(ArrayList ressourcenBelegungen, Anzeigemodus.Art anzeigeModus, bool setStart)
        {
            this.anzeigeModus = anzeigeModus;
            // Only the bar list is reset. The absence, time-axis and interruption lists are
            // rebuilt by their own methods, which must be called again after a new range.
            this.balkenObjekte.Clear();

            this.ressourcenBelegungen.AddRange(ressourcenBelegungen);

            // Midnight of the earliest DateVon among all bookings held.
            this.start = this.FindStart();

            if (setStart)
            {
                // The two clamps run in this order, so the cap wins. Example: earliest booking 1
                // March, von 5 March, database date 3 March: start is raised to 5 March, then
                // lowered to 3 March.
                if (this.start < ZeitstrahlAb)
                {
                    this.start = ZeitstrahlAb;
                }

                if (start > MinumumAb && MinumumAb.Year > 0)
                {
                    this.start = MinumumAb;
                }
            }

            // Unlike start, ende keeps its time of day. When there are no bookings FindEnde
            // returns DateTime.MinValue, and the next check replaces it with the database time.
            this.ende = this.FindEnde();

            if (ende < User.Current.Datenbankverbindung.GetDateTime())
            {
                ende = User.Current.Datenbankverbindung.GetDateTime();
            }

            // x, y and w are reused for every booking and every involved resource. x and w depend
            // only on the booking, so all bars of one booking line up horizontally.
            int x = 0;
            int y = 0;
            int w = 0;
            // Caches RessourcenHeaderID to row Top, so the linear search over ressourcenObjekte
            // runs at most once per resource during this call.
            Hashtable hashtableRes = new Hashtable();
            foreach (Ressourcenbelegung pos in this.ressourcenBelegungen)
            {
                if (this.anzeigeModus == Anzeigemodus.Art.Stunde)
                {
                    // Example in Stunde mode: a step starting 2.5 hours after start gets x = 2.5 *
                    // 80 = 200, and a 90-minute step gets w = 120. The casts truncate toward zero.
                    x = (int)((pos.DateVon - start).TotalHours * Converter.breite);
                    w = (int)((pos.DateBis - pos.DateVon).TotalHours * Converter.breite);
                }
                else
                {
                    // Tag divides by 1 and Woche by 7. Example in Woche mode: a start 1.5 days
                    // after the display start gives 1.5 * 80 / 7 = 17.1, so x = 17.
                    x = (int)((pos.DateVon - start).TotalDays * Converter.breite / (double)ZeitFaktorErmitteln(this.anzeigeModus));
                    w = (int)(((pos.DateBis - pos.DateVon).TotalDays * Converter.breite) / (double)ZeitFaktorErmitteln(this.anzeigeModus));
                }

                // A booking that involves several resources produces one bar in each of their
                // rows.
                foreach (int resID in pos.InvolvedRessourcen)
                {
                    y = 0;
                    bool found = false;

                    if (hashtableRes.ContainsKey(resID))
                    {
                        y = (int)hashtableRes[resID];
                        found = true;
                    }
                    else
                    {
                        foreach (RessourcenObjekt roBj in ressourcenObjekte)
                        {
                            if (roBj.Ressource == null)
                            {
                                continue;
                            }
                            if (roBj.Ressource.RessourcenHeaderID == resID)
                            {
                                y = roBj.BoundingRectangle.Top;
                                hashtableRes.Add(resID, y);
                                found = true;
                                break;
                            }
                        }
                    }

                    // Resources that have no row in ressourcenObjekte get no bar. No error is
                    // raised.
                    if (found)
                    {
                        string toolTip = "";

                        // Offers show their validity instead of a delivery date. The expiry check
                        // uses the local clock (DateTime.Now), not the database time used
                        // elsewhere.
                        if (pos.Fertigungsauftragtyp == FertigungsauftragTyp.Angebot)
                        {
                            toolTip += "Angebot ";
                            // new DateTime() stands for no date set, so no validity text is added
                            // in that case.
                            if (pos.AngebotBis != new DateTime())
                            {
                                toolTip += "gültig bis " + pos.AngebotBis.ToShortDateString();
                                if (pos.AngebotBis < DateTime.Now)
                                {
                                    toolTip += " (ABGELAUFEN!)";
                                }
                                else if (pos.AngebotBis < pos.Fa_dateBis)
                                {
                                    toolTip += " (Liefertermin kann nicht gehalten werden!)";
                                } //end if
                            } //end if
                        }
                        else if (pos.Liefertermin != new DateTime())
                        {
                            toolTip += "Liefertermin für Auftrag: " + pos.Liefertermin.ToShortDateString();
                            // Completed orders are never flagged, even when the delivery date has
                            // passed.
                            if
                                (
                                    pos.FAStatus != FertigungsauftragStatus.Abgeschlossen &&
                                    pos.Liefertermin < DateTime.Now
                                )
                            {
                                toolTip += " (ABGELAUFEN!)";
                            }
                            else if
                                (
                                    pos.FAStatus != FertigungsauftragStatus.Abgeschlossen &&
                                    pos.Liefertermin < pos.Fa_dateBis
                                )
                            {
                                toolTip += " (Liefertermin kann nicht gehalten werden!)";
                            } //end if
                        } //end if

                        // The blank line separating the delivery text from the step details is
                        // added only when a delivery text exists.
                        if (toolTip != "")
                        {
                            toolTip += "\n\n";
                        }

                        // The durations come from ConvertZeitObjekte2Int(start, end), which is
                        // negative for a forward span. Math.Abs makes it positive before it is
                        // cast to uint for Time2String.
                        toolTip += pos.Labelbezeichnung +
                            "\nAG - Start: " + pos.DateVon.ToShortDateString() + " " +
                                                  pos.DateVon.ToShortTimeString() +
                                                  " AG - Ende: " + pos.DateBis.ToShortDateString() + " " +
                                                  pos.DateBis.ToShortTimeString() +
                                                  " (Dauer: " +
                                                  Converter.Time2String((uint)Math.Abs(Converter.ConvertZeitObjekte2Int(pos.DateVon, pos.DateBis))) + ")" +

                            "\nFA - Start: " + pos.Fa_dateVon.ToShortDateString() + " " +
                                              pos.Fa_dateVon.ToShortTimeString() +
                                              " FA - Ende: " + pos.Fa_dateBis.ToShortDateString() + " " +
                                              pos.Fa_dateBis.ToShortTimeString() +
                                              " (Dauer: " +
                                              Converter.Time2String((uint)Math.Abs(Converter.ConvertZeitObjekte2Int(pos.Fa_dateVon, pos.Fa_dateBis))) + ")" +
                                              "\nFA - Status: " + pos.FAStatus.Bezeichnung;

                        // The bar carries the booking ID, the row's resource ID, the order type
                        // and FeAuID, so it can be traced back to its booking. Its frame colour is
                        // fixed to black.
                        BalkenObjekt bjekt = new BalkenObjekt(x, y, 2, w, 14, pos.Farbe, pos.Balkenbezeichnung, toolTip, pos.ID, resID, pos.Fertigungsauftragtyp, pos.FeAuID, Color.Black);

                        this.balkenObjekte.Add(bjekt);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the absence bars for all rows within the display range, using start and ende from
        /// the last position conversion. With auchVergangenheit false, only absences from the
        /// current database time onwards are requested.
        /// </summary>
        public void ConvertAbwesenheiten2BalkenObjekten(Anzeigemodus.Art anzeigeModus, bool auchVergangenheit)
        {
            // Both lists are rebuilt from scratch, so an absence is never listed twice across
            // calls.
            abwesenheitZukunftObjekte.Clear();
            abwesenheitVergangenheitObjekte.Clear();
            System.Collections.ArrayList arbeitskraefte = new System.Collections.ArrayList();
            System.Collections.ArrayList maschinen = new System.Collections.ArrayList();
            foreach (RessourcenObjekt roBj in ressourcenObjekte)
            {
                if (roBj.Ressource == null)
                {
                    continue;
                }
                // Workers are collected by Ressource.ID and machines by RessourcenHeaderID,
                // because the two lookup functions below take different keys. Resources of any
                // other StrukturTyp get no absence bars.
                if (roBj.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft) // Is Arbeitskraft
                {
                    arbeitskraefte.Add(roBj.Ressource.ID);
                }
                else if (roBj.Ressource.StrukturTyp == StrukturTyp.Maschine)
                {
                    maschinen.Add(roBj.Ressource.RessourcenHeaderID);
                }
            }

            DateTime vergangeneAnzeigeStart = auchVergangenheit ? start : User.Current.Datenbankverbindung.GetDateTime();
            // The worker and machine results are merged into one list, and rows are then found
            // through each absence's RessourcenHeaderID.
            System.Collections.ArrayList abwesend = Betriebskalender.EinsatzPlanung.Abwesenheit.GetAbwesenheit_AK(arbeitskraefte, vergangeneAnzeigeStart, ende);
            abwesend.AddRange(Betriebskalender.EinsatzPlanung.Abwesenheit.GetAbwesenheit_Masch(maschinen, vergangeneAnzeigeStart, ende));

            Hashtable htResources = new Hashtable();

            foreach (Abwesenheit abwesenheit in abwesend)
            {
                int xPos = 0;
                int yPos = 0;
                int width = 0;

                int resID = abwesenheit.RessourcenHeaderID;

                #region Abwesenheitsart
                Color color;
                string toolTip;

                // Maps each absence type to a bar colour and a translated label. Some types share
                // a colour, such as Wartung with Urlaub, Reparatur with krank, and Fehler with
                // Fehlzeit. Any other type is skipped by the final continue.
                if (abwesenheit.AbwesenheitArt == AbwesenheitsTyp.Stillstand)
                {
                    color = Color.FromArgb(0, 0, 0);
                    toolTip = Sprachtools.Translate("Stillstand");
                }
                else if (abwesenheit.AbwesenheitArt == AbwesenheitsTyp.Fehler)
                {
                    color = Color.FromArgb(255, 0, 0);
                    toolTip = Sprachtools.Translate("Fehler");
                }
                else if (abwesenheit.AbwesenheitArt == AbwesenheitsTyp.Reparatur)
                {
                    color = Color.FromArgb(192, 192, 0);
                    toolTip = Sprachtools.Translate("Reparatur");
                }
                else if (abwesenheit.AbwesenheitArt == AbwesenheitsTyp.Wartung)
                {
                    color = Color.FromArgb(0, 192, 0);
                    toolTip = Sprachtools.Translate("Wartung");
                }
                else if (abwesenheit.AbwesenheitArt == AbwesenheitsTyp.Inspektion)
                {
                    color = Color.FromArgb(0, 0, 255);
                    toolTip = Sprachtools.Translate("Inspektion");
                }
                else if (abwesenheit.AbwesenheitArt == AbwesenheitsTyp.Urlaub)
                {
                    color = Color.FromArgb(0, 192, 0);
                    toolTip = Sprachtools.Translate("Urlaub");
                }
                else if (abwesenheit.AbwesenheitArt == AbwesenheitsTyp.Krank)
                {
                    color = Color.FromArgb(192, 192, 0);
                    toolTip = Sprachtools.Translate("krank");
                }
                else if (abwesenheit.AbwesenheitArt == AbwesenheitsTyp.Fehlzeit)
                {
                    color = Color.FromArgb(255, 0, 0);
                    toolTip = Sprachtools.Translate("Fehlzeit");
                }
                else
                {
                    continue;
                }
                #endregion
                // The tooltip shows the full absence span even when the bar is split at the
                // current time below.
                toolTip += " " + abwesenheit.AbwZeitVon + " - " + abwesenheit.AbwZeitBis;
                if (abwesenheit.Bemerkung.Length > 0)
                {
                    toolTip += "\r\n" + abwesenheit.Bemerkung;
                }

                // Same per-call row cache as in the position conversion, keyed by
                // RessourcenHeaderID.
                bool found = false;
                if (htResources.ContainsKey(resID))
                {
                    yPos = (int)htResources[resID];
                    found = true;
                }
                else
                {
                    foreach (RessourcenObjekt roBj in ressourcenObjekte)
                    {
                        if (roBj.Ressource == null)
                        {
                            continue;
                        }
                        if (roBj.Ressource.RessourcenHeaderID == resID)
                        {
                            yPos = roBj.BoundingRectangle.Top;
                            htResources.Add(resID, yPos);
                            found = true;
                            break;
                        }
                    }
                }

                if (found)
                {
                    DateTime von = abwesenheit.AbwZeitVon;
                    DateTime bis = abwesenheit.AbwZeitBis;
                    DateTime now = User.Current.Datenbankverbindung.GetDateTime();
                    // An absence that spans the current time is split. The part up to now goes
                    // into the past list, the remainder is started at now, and because von >= now
                    // is then true the remainder goes into the future list. Absences wholly before
                    // now go only to the past list, and those from now on go only to the future
                    // list.
                    if (abwesenheit.AbwZeitVon < now && abwesenheit.AbwZeitBis > now)
                    {
                        bis = User.Current.Datenbankverbindung.GetDateTime();
                        AddAbwesenheitsobjekt(color, toolTip, von, bis, xPos, yPos, width, false);
                        bis = abwesenheit.AbwZeitBis;
                        von = now;
                    }
                    AddAbwesenheitsobjekt(color, toolTip, von , bis, xPos, yPos, width, (von >= now));
                } //end if
            }
        }

        /// <summary>
        /// Converts a time span into a thin absence bar and sorts it into the future or past list.
        /// The x and width arguments are overwritten by the calculation, so only y is taken from
        /// the caller.
        /// </summary>
        private void AddAbwesenheitsobjekt(Color color, string toolTip, DateTime von, DateTime bis, int x, int y, int width, bool zukunft)
        {
            #region calculate transition
            if (this.anzeigeModus == Anzeigemodus.Art.Stunde)
            {
                x = (int)((von - start).TotalHours * Converter.breite);
                width = (int)((bis - von).TotalHours * Converter.breite);
            }
            else
            {
                x = (int)((von - start).TotalDays * Converter.breite / (double)ZeitFaktorErmitteln(this.anzeigeModus));
                width = (int)(((bis - von).TotalDays * Converter.breite) / (double)ZeitFaktorErmitteln(this.anzeigeModus));
            }
            #endregion
            // The bar is shifted one pixel right. It has no label or booking link and uses the
            // Rahmenplan type as a placeholder; fill and frame share the same colour.
            BalkenObjekt obj = new BalkenObjekt(x + 1, y, 13, width, 6, color, "", toolTip, 0, 0, FertigungsauftragTyp.Rahmenplan, 0, color);
            if (zukunft)
            {
                this.abwesenheitZukunftObjekte.Add(obj);
            }
            else
            {
                this.abwesenheitVergangenheitObjekte.Add(obj);
            }
        }

        /// <summary>
        /// Whole seconds from b to a, truncated. Passing (start, end) of a forward span gives a
        /// negative value; callers take Math.Abs.
        /// </summary>
        public static int ConvertZeitObjekte2Int(DateTime a, DateTime b)
        {
            return (int)((a.Ticks - b.Ticks) / TimeSpan.TicksPerSecond);
        }

        /// <summary>
        /// Formats a second count as unit-labelled parts. The configured largest unit
        /// (MaxZeitEinheit) decides whether larger parts are folded into smaller ones. Example:
        /// 90061 seconds is 1 day, 1 hour, 1 minute, 1 second. When the largest unit has ID 13, the
        /// day is folded in, giving "25 &lt;13&gt; 1 &lt;12&gt; 1 &lt;11&gt;". Parts that are zero
        /// are left out.
        /// </summary>
        public static string Time2String(uint zeit_in_sec)
        {
            // The uint is cast to int before the TimeSpan is built, and TimeSpan normalises the
            // seconds into days, hours, minutes and seconds.
            TimeSpan span = new TimeSpan(0, 0, (int)zeit_in_sec);

            string erg = "";
            int tage = span.Days;
            int stunden = span.Hours;
            int minuten = span.Minutes;
            int sekunden = span.Seconds;

            // Number of whole 365-day blocks in the span. It is printed with unit 15 only when
            // that unit is the configured largest.
            int tausendColenSparChen = (int)Math.Floor(span.Days / 365.00);
            if
                (
                    Einheiten.GetEinheitByID(PPSEinrichtung.GetEinrichtung().MaxZeitEinheit).ID == 15 &&
                    tausendColenSparChen > 0
                )
            {
                erg += tausendColenSparChen + " " + Einheiten.GetEinheitByID(15).ToString() + " ";
                // The printed blocks are removed from the day count so they are not shown twice.
                tage -= tausendColenSparChen * 365;
            }
            else if (Einheiten.GetEinheitByID(PPSEinrichtung.GetEinrichtung().MaxZeitEinheit).ID == 14)
            {
                // Days already contain all years because TimeSpan has no year part, so the full
                // day count is kept.
            }
            else if (Einheiten.GetEinheitByID(PPSEinrichtung.GetEinrichtung().MaxZeitEinheit).ID == 13)
            {
                // Days are folded into hours, so the day part disappears.
                stunden += tage * 24;
                tage = 0;
            }
            else if (Einheiten.GetEinheitByID(PPSEinrichtung.GetEinrichtung().MaxZeitEinheit).ID == 12) // if min 
            {
                // Days fold into hours and hours into minutes, leaving only minutes and seconds.
                stunden += tage * 24;
                tage = 0;
                minuten += stunden * 60;
                stunden = 0;
            }
            else if (Einheiten.GetEinheitByID(PPSEinrichtung.GetEinrichtung().MaxZeitEinheit).ID == 11) // if sec
            {
                // Everything is folded down to seconds, so the output is a single seconds part.
                stunden += tage * 24;
                tage = 0;
                minuten += stunden * 60;
                stunden = 0;
                sekunden += minuten * 60;
                minuten = 0;
            }

            // Each part is printed only when it is positive, followed by a trailing space.
            if (tage > 0)
            {
                erg += tage + " " + Einheiten.GetEinheitByID(14).ToString() + " ";
            }
            if (stunden > 0)
            {
                erg += stunden + " " + Einheiten.GetEinheitByID(13).ToString() + " ";
            }
            if (minuten > 0)
            {
                erg += minuten + " " + Einheiten.GetEinheitByID(12).ToString() + " ";
            }
            // The seconds part is also printed when nothing else was, so a zero span gives "0"
            // with unit 11 rather than an empty string.
            if (erg.Length == 0 || sekunden > 0)
            {
                erg += sekunden + " " + Einheiten.GetEinheitByID(11).ToString();
            }
            return erg;
        }

        /// <summary>
        /// Builds the time-axis header cells for the current display range. Each cell starts at its
        /// offset from start in pixels. Tag mode needs holidays to colour cells and loads them
        /// itself when feiertage is null.
        /// </summary>
        public void ConvertTimespan2ZeitObjekten(Anzeigemodus.Art modus, ArrayList feiertage)
        {
            this.zeitObjekte.Clear();
            
            // One cell per hour from start until the last hour of ende's date, because the loop
            // compares dates only.
            if(modus == Anzeigemodus.Art.Stunde)
            {
                // Fangen wir mit der ersten Stunde an und gehen Stundenweise weiter
                for(DateTime i = this.start; i.Date <= this.ende.Date; i = i.AddHours(1))
                {
                    // Abstand errechnen
                    TimeSpan abstand = i - start;
                    
                    // Stunden * Converter.breite = Abstand zum Anfang
                    int x = (int)(abstand.TotalHours * Converter.breite);

                    // Every hour cell is breite wide, so hour n after start sits at n * 80.
                    this.zeitObjekte.Add( new ZeitObjekt(x, 0, Converter.breite, i.ToShortDateString() + "\n" + i.ToShortTimeString(), ""));
                }
            }
            else if(modus == Anzeigemodus.Art.Tag)
            {
                int cnt = 0;
                bool islsgF = false;
                
                // With no list supplied, holidays are read for the whole range of days plus one
                // extra day and sorted. A list from CreateUnterbrechungsobjekte is already sorted
                // the same way.
                if(feiertage == null)
                {
                    feiertage = Betriebskalender.Betriebskalender.Betriebskalendar.FeiertageList(this.start.Date, this.ende.Date.AddHours(24), Benutzerverwaltung.User.Current.Mandant.DefaultBundID);
                    feiertage.Sort(new DateTimeComparer(false));
                }

                // The holiday cursor cnt only moves forward, which relies on the list being
                // ordered with earlier dates first, in step with the day loop.
                for(DateTime i = this.start; i.Date <= this.ende.Date; i = i.AddDays(1))
                {
                    if(feiertage.Count > 0)
                    {
                        // Advances past holidays earlier than the current day but stops at the
                        // last element, so feiertage[cnt] is always a valid index.
                        while(cnt < feiertage.Count - 1 && (DateTime)feiertage[cnt] < i)
                        {
                            cnt++;
                        }

                        // An exact DateTime comparison. A holiday matches only if it carries the
                        // same time of day as i, which is midnight when start came from FindStart.
                        islsgF = (DateTime)feiertage[cnt] == i;
                    }
                    else
                    {
                        islsgF = false;
                    }

                    // Abstand errechnen
                    TimeSpan abstand = i - start;
                    
                    // Tage * 80 = Abstand zum Anfang
                    int x = (int)(abstand.TotalDays * Converter.breite);

                    // Holidays and Sundays get a red cell, other days the default colour.
                    if(islsgF || i.DayOfWeek == DayOfWeek.Sunday)
                    {
                        this.zeitObjekte.Add(new ZeitObjekt(x, 0, Converter.breite, i.ToString("dddd") + "\n" + i.ToShortDateString(), "", Color.Red));
                    }
                    else
                    {
                        this.zeitObjekte.Add(new ZeitObjekt(x, 0, Converter.breite, i.ToString("dddd") + "\n" + i.ToShortDateString(), ""));
                    }
                }
            }
            else if(modus == Anzeigemodus.Art.Woche)
            {
                // Kalenderweise anzeigen
                
                // Das aktuelle Culture Calendar
                Calendar cal = CultureInfo.CurrentCulture.Calendar;
                
                // Woche mode first draws a partial cell for the days of start's calendar week that
                // are visible, then full cells for every following week. Weeks follow the
                // first-four-day rule with Monday as the first day.
                DateTime current = this.start;
                
                // Aktuelle Kalender Woche (zu beginn der Bereichsanzeige)
                int kw = cal.GetWeekOfYear(current, CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday);
                string kwold = kw.ToString();
                
                int cnt = 0;
                
                // Die Tage bis zum Wochenbeginn ermitteln
                while(cal.GetWeekOfYear(current, CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday).ToString() == kwold)
                {
                    current = current.AddDays(1);
                    cnt++;
                }

                string toolTip = "";

                // Keeps AddDays(-7) from going below the smallest DateTime when start lies in the
                // very first week of the calendar. Without this check that call would throw.
                if(current > new DateTime().AddDays(7))
                {
                    DateTime s = current.AddDays(-7);
                    DateTime e = current.AddDays(-1);
                    // The tooltip spans the whole week containing start, Monday to Sunday, using
                    // the first five characters of each short date string.
                    toolTip = s.ToShortDateString().Substring(0, 5) + " - " + e.ToShortDateString().Substring(0, 5);
                }

                // The partial first cell is cnt sevenths of breite wide, computed with integer
                // division. Example: cnt = 4 gives 80 * 4 / 7 = 45 pixels at x = 0.
                this.zeitObjekte.Add(new ZeitObjekt(0, 0, Converter.breite * cnt / ZeitFaktorErmitteln(modus), "KW " + kw.ToString(), toolTip));
                
                // OK, vor current ist die erste Kalenderwoche
                // Also fangen wir da mal an
                
                // Den ersten Wochentag laden
                for(DateTime i = current; i.Date <= this.ende.Date; i = i.AddDays(7))
                {
                    // Delimitierendes Datum
                    toolTip = i.ToShortDateString().Substring(0, 5) + " - " + i.AddDays(6).ToShortDateString().Substring(0, 5);

                    // Aktuelle Kalenderwoche ermitteln
                    kw = cal.GetWeekOfYear(i, CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday);

                    // Each week begins at its day offset times 80 / 7, so consecutive cells are 80
                    // pixels apart and match the width given below.
                    int x = (int)((i - start).TotalDays * Converter.breite / (double)ZeitFaktorErmitteln(modus));
                    
                    this.zeitObjekte.Add(new ZeitObjekt(x, 0, Converter.breite, "KW " + kw.ToString(), toolTip));
                }
            }
        }

        /// <summary>
        /// Shows a progress dialog without a cancel button and builds the interruption strips. The
        /// private overload closes the dialog in every case. It needs start, ende and the row
        /// rectangles from an earlier position conversion, and returns the holidays it loaded so
        /// ConvertTimespan2ZeitObjekten can reuse them.
        /// </summary>
        public void CreateUnterbrechungsobjekte(out ArrayList feiertage)
        {
                feiertage = new ArrayList();
                ProgressDialog3 pd = new ProgressDialog3();
                pd.Text = Sprachtools.Translate( "Schichtmodelle werden geladen");
                pd.ShowCancelButton = false;
                pd.Show();

            CreateUnterbrechungsobjekte(pd, out feiertage);
        }
        #endregion

        #region static methods
        /// <summary>
        /// Checks a single resource: it is wrapped in a one-element list for a
        /// SchichtKapazitätBuilder, and the result comes from the full overload with that day's
        /// holiday check.
        /// </summary>
        public static bool InSchicht(RessourcenObjekt resObj, DateTime time)
        {
            
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            al.Add(resObj);

            SchichtKapazitätBuilder skb = new SchichtKapazitätBuilder(al);
            DateTime Schichtende = new DateTime();
            return (InSchicht(skb, time, ref Schichtende));
        }

        private static bool InSchicht(SchichtKapazitätBuilder skb, DateTime time)
        {
            DateTime Schichtende = new DateTime();
            return InSchicht(skb, time, ref Schichtende);
        }

        private static bool InSchicht(SchichtKapazitätBuilder skb, DateTime time, ref DateTime Schichtende)
        {
            return InSchicht(skb, time, ref Schichtende, false);
        }
        private static bool InSchicht(SchichtKapazitätBuilder skb, DateTime time, ref DateTime Schichtende, bool rekursiverAufruf)
        {
            // Holidays are queried for exactly the day of time. Any hit marks the day as a holiday
            // for the shift check.
            System.Collections.ArrayList feiertage = Betriebskalender.Betriebskalender.Betriebskalendar.FeiertageList(time, time, Benutzerverwaltung.User.Current.Mandant.DefaultBundID);
               
            return InSchicht(skb, time, ref Schichtende, rekursiverAufruf, (feiertage.Count > 0));
        }

        /// <summary>
        /// Decides whether time falls inside a shift of the first resource in skb. Only
        /// RessSchichtmodellZuordnung[0] is read. Schichtende receives the end of the matching
        /// shift once one is found. If the shift does not cover time, the previous day's shift is
        /// checked for overrunning midnight.
        /// </summary>
        public static bool InSchicht(SchichtKapazitätBuilder skb, DateTime time, ref DateTime Schichtende, bool rekursiverAufruf, bool istFeiertag)
        {
            // Reset first, so a caller never sees a shift end left over from an earlier call.
            Schichtende = new DateTime();

            // A resource without assigned shift models is never in shift.
            if (skb.RessSchichtmodellZuordnung[0].sez.Length == 0)
            {
                return false;
            }
            // Wochentag wurde nicht gefunden, also Ressource außer Arbeit
            bool einModellAktuell = false;
            for(int i=0; i<skb.RessSchichtmodellZuordnung[0].sez.Length; i++)
            {
                PPS.Planung.Technologien.Zeitplanung.Zeitmodell zm = skb.RessSchichtmodellZuordnung[0].sez[i].zm;

                // A model that does not apply at that time is passed over and the later models
                // are looked at.
                // Gibt es ein Zeitmodell?
                if(zm.IsAktuell(time))
                {
                    einModellAktuell = true;

                    // Ermitteln: Wochentag, Kalenderwoche
                    int wochentag = (int)time.DayOfWeek;
                    // Sonntag nicht 0 sondern 7
                    if(wochentag == 0) 
                    {
                        wochentag = 7;
                    }
                    // The week number inside the model's rotation, derived from how many weeks
                    // time's date lies after the model's Beginn.
                    int woche = zm.AktWoNummer(zm.AbstandWochen(time.Date,zm.Beginn));
                    
                    // Nun die Einsatzplanung zur Aktuellen Woche, zum Wochentag holen
                    for(int j=0; j<skb.RessSchichtmodellZuordnung[0].sez[i].epo.Length; j++)
                    {
                        PPS.Planung.Technologien.Zeitplanung.EinsatzplanungObjekt epo = skb.RessSchichtmodellZuordnung[0].sez[i].epo[j];
                        if(epo.WoTag == wochentag && epo.WoNr == woche)
                        {
                            // OK, die Schicht gefunden
                            // In den Zeiten suchen
                            Betriebskalender.Betriebskalender.Betriebskalendar xschicht = epo.AktSchicht;

                            // Shifts that do not work on holidays exclude the whole day when
                            // istFeiertag is set. Shifts that do work on holidays ignore the flag.
                            if(!epo.ArbeitAnFeiertage)
                            {
                                if(istFeiertag) // DateTime is feiertag
                                { 
                                    return false;
                                }
                            }
                            
                            // Schicht beginnt um
                            DateTime schichtVon = new DateTime(time.Year, time.Month, time.Day, Convert.ToInt32(xschicht.Von_k[wochentag-1].Substring(0, 2)), Convert.ToInt32(xschicht.Von_k[wochentag-1].Substring(3, 2)), 0);
                            // Schicht endet um
                            DateTime schichtBis = new DateTime(time.Year, time.Month, time.Day, Convert.ToInt32(xschicht.Bis_k[wochentag-1].Substring(0, 2)), Convert.ToInt32(xschicht.Bis_k[wochentag-1].Substring(3, 2)), 0);
                            
                            // An end before the start means the shift runs past midnight, so its
                            // end moves to the next day. Example: 22:00–06:00 checked at 23:30
                            // gives an end of 06:00 the next day, and the result is true.
                            if(schichtVon > schichtBis) // wegen time
                            {
                                schichtBis = schichtBis.AddDays(1);
                            }
                            Schichtende = schichtBis;

                            // A time before the shift start does not return here. The loop breaks,
                            // and the previous day's shift is checked below instead.
                            if(schichtVon <= time)
                            {
                                return schichtBis > time;
                            }
                            break;
                        }
                    }
                }
            }

            // No time model applies at that time, so the resource is off shift; the day before is
            // not looked at.
            if(!einModellAktuell)
            {
                return false;
            }

            // When called with rekursiverAufruf true, the previous-day check is skipped.
            if(rekursiverAufruf)
            {
                return false;
            }
            // Checks one minute before midnight of time's day through the three-argument overload,
            // which passes false for rekursiverAufruf. Example: with a 22:00–06:00 shift, time
            // 03:00 finds the previous day's shift at 23:59 ending 06:00, and 06:00 > 03:00 gives
            // true.
            DateTime Schichtende2 = new DateTime();
            DateTime datumPruef = time.Date.AddMinutes(-1);
            bool schichtstart = InSchicht(skb, datumPruef, ref Schichtende2);
            return (schichtstart && Schichtende2 > time); 
        }
        #endregion
        
        #region private methods
        /// <summary>
        /// Erstellt die Unterbrechungsobjekte (nach Feierabend)
        /// </summary>
        /// <param name="pd">ProgressDialog zum steuern des Ladebalkens</param>
        /// 
        private void CreateUnterbrechungsobjekte(ProgressDialog3 pd, out ArrayList feiertage)
        {
            // Both caches are switched on for the many repeated shift and calendar reads in this
            // loop. The finally block switches them off again even when an exception is thrown.
            PPS.Planung.Technologien.Zeitplanung.Zeitmodell.CacheDataFromDB_EinsatzplanungCollection = true;
            Betriebskalender.Betriebskalender.Betriebskalendar.CacheDataFromDB_GetBetriebskalender = true;

                    if(pd != null)
                    {
                    // One progress step per row. The increment comes before the null-resource
                    // check, so skipped rows still advance the bar.
                    pd.SetMaximum(this.ressourcenObjekte.Count);
                    }
                    try
                    {
                        // This local start hides the start field. Below, start means the day after
                        // AnzeigeEnde, and this.start is the display start used for x.
                        DateTime start = this.AnzeigeEnde.AddDays(1);
                        Hashtable htBetriebskalender = new Hashtable();
                        this.unterbrechungObjekte.Clear();
                        int width = 0;
                        int x = 0;

                        // Alle Feiertage des gewählten Zeitraumes vorab holen
                        feiertage = Betriebskalender.Betriebskalender.Betriebskalendar.FeiertageList(this.AnzeigeStart, start, Benutzerverwaltung.User.Current.Mandant.DefaultBundID);
                        feiertage.Sort(new DateTimeComparer(false));
                        // Ressourcen durchgehen und jeweils Schichtmodell prüfen,
                        // an jedem Tag des dargestellten Zeitraumes!!!
                        ArrayList personalIdsMit7x24Std = new ArrayList();
                        // Absences are loaded only for workers, keyed by PersonalID. Machines get
                        // an empty absence list.
                        foreach (RessourcenObjekt resObj in this.ressourcenObjekte)
                        {
                            if (resObj.Ressource == null)
                            {
                                continue;
                            }
                            if (resObj.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft) // Is Arbeitskraft
                            {
                                personalIdsMit7x24Std.Add(((Arbeitskraft)resObj.Ressource).PersonalID);
                            }
                        }//end foreach
                        // The absences exclude Fehlzeiten and come sorted, which the forward-only
                        // abwCNT cursor depends on.
                        Hashtable htAbwesenheiten = Arbeitskraft.AbwesenheitOhneFehlzeitenSortiert_AusDB(personalIdsMit7x24Std, this.start, this.ende);
                        foreach(RessourcenObjekt resObj in this.ressourcenObjekte)
                        {
                            // Cursors into the sorted holiday and absence lists. They are reset
                            // for each row because each row walks the days again from the start.
                            int cntFeiertag = 0;
                            int abwCNT = 0;
                            if (pd != null)
                            {
                                pd.Increment(1);
                            }
                            if(resObj.Ressource == null)
                            {
                                continue;
                            }
                            if(resObj.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft || resObj.Ressource.StrukturTyp == StrukturTyp.Maschine)
                            {
                                // The cast Hashtable lookup yields null for a worker without
                                // absences. The next check replaces that with an empty list.
                                ArrayList abwesenheitend = (resObj.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft) ? (ArrayList)htAbwesenheiten[((Arbeitskraft)resObj.Ressource).PersonalID] : new ArrayList();
                                if(abwesenheitend == null)
                                {
                                    abwesenheitend = new ArrayList();
                                }
                                
                                ArrayList resObjList = new ArrayList();
                                resObjList.Add(resObj.Ressource);

                                SchichtKapazitätBuilder skb = new SchichtKapazitätBuilder(resObjList);

                                
                                
                                // OK, hier ist die Ressource drin
                                DateTime leereZeitVon = this.AnzeigeStart;
                                
                                // Year > 1 excludes an unset DateTime. Subtracting a minute from
                                // that value would throw.
                                if (leereZeitVon.Year > 1)
                                {
                                    DateTime bis = leereZeitVon;

                                    // If a shift from the previous day is still running at the
                                    // display start, the first gap begins one minute after that
                                    // shift ends rather than at the display start.
                                    if (InSchicht(skb, leereZeitVon.Date.AddMinutes(-1), ref bis))
                                    {
                                        leereZeitVon = bis.AddMinutes(1);
                                    }
                                }
                                
                                
                                // Walks days up to one day past the local start. The inner while
                                // also moves zeitpunkt, so this loop's own increment only adds a
                                // day after the models have been tried.
                                for (DateTime zeitpunkt = this.AnzeigeStart; zeitpunkt < start.AddDays(1); zeitpunkt=zeitpunkt.AddDays(1))
                                {                                   

                                    for(int i=0; i<skb.RessSchichtmodellZuordnung[0].sez.Length; i++)
                                    {
                                        PPS.Planung.Technologien.Zeitplanung.Zeitmodell zm = skb.RessSchichtmodellZuordnung[0].sez[i].zm;
                                        // Keeps one model as long as it applies, advancing a day
                                        // per pass. When it stops applying, control falls through
                                        // to the next model for the same day.
                                        while(zm.IsAktuell(zeitpunkt) && zeitpunkt <= start.AddDays(1))
                                        {
                                            // Ermitteln: Wochentag, Kalenderwoche
                                            int wochentag = (int)zeitpunkt.DayOfWeek;
                                            // Sonntag nicht 0 sondern 7
                                            if(wochentag == 0) 
                                            {
                                                wochentag = 7;
                                            }
                                            // Same weekday and rotation-week calculation as in
                                            // InSchicht. The week distance is computed from
                                            // zeitpunkt itself, not its Date.
                                            int woche = zm.AktWoNummer(zm.AbstandWochen(zeitpunkt, zm.Beginn));
                                            // Nun die Einsatzplanung zur Aktuellen Woche, zum Wochentag holen




                                            PPS.Planung.Technologien.Zeitplanung.EinsatzplanungObjekt epo = skb.RessSchichtmodellZuordnung[0].sez[i].GetEpo(wochentag, woche);
                                            
                                            // A day without a plan entry in this model produces no
                                            // strip and does not move leereZeitVon. The gap
                                            // carries on into the next day.
                                            if(epo != null)
                                            {
                                                // Shifts are cached per call, keyed by shift ID, so
                                                // AktSchicht is fetched at most once per shift.
                                                Betriebskalender.Betriebskalender.Betriebskalendar xschicht = 
                                                    (Betriebskalender.Betriebskalender.Betriebskalendar)htBetriebskalender[epo.SchichtID];
                                                
                                                if(xschicht == null)
                                                {
                                                    xschicht = epo.AktSchicht;
                                                    htBetriebskalender.Add(xschicht.ID, xschicht);
                                                }

                                                bool isFrtgE = false;
                                                // Wenn die Schicht nicht für Feiertage da ist, müssen die abgezogen werden.
                                                
                                                if (!epo.ArbeitAnFeiertage && feiertage.Count > 0)
                                                {
                                                    while (cntFeiertag < feiertage.Count - 1 && (DateTime)feiertage[cntFeiertag] < zeitpunkt)
                                                    {
                                                        cntFeiertag++;
                                                    }

                                                    isFrtgE = (DateTime)feiertage[cntFeiertag] == zeitpunkt;
                                                }

                                                if (!isFrtgE && abwesenheitend.Count > 0)
                                                {
                                                    // Skips absences that ended before this day but
                                                    // keeps the last one as a candidate. The day is free
                                                    // if zeitpunkt lies within that absence.
                                                    while (abwCNT < abwesenheitend.Count - 1 && ((Betriebskalender.EinsatzPlanung.AbwesenheitObj)abwesenheitend[abwCNT]).AbwZeitBis < zeitpunkt)
                                                    {
                                                        abwCNT++;
                                                    }

                                                    Betriebskalender.EinsatzPlanung.AbwesenheitObj abwObj = (Betriebskalender.EinsatzPlanung.AbwesenheitObj)abwesenheitend[abwCNT];
                                                    isFrtgE = (abwObj.AbwZeitVon <= zeitpunkt && abwObj.AbwZeitBis >= zeitpunkt);
                                                }

                                                DateTime bis;
                                                if(isFrtgE)
                                                {
                                                    // On a free day the gap may start at its midnight,
                                                    // unless a shift from the day before still runs into
                                                    // it.
                                                    if(leereZeitVon > zeitpunkt)
                                                    {
                                                        if(!InSchicht(skb, zeitpunkt.Date.AddMinutes(-1)))
                                                        {
                                                            leereZeitVon = zeitpunkt;
                                                        }
                                                    }

                                                    // The string comparison of the zero-padded "HH?mm"
                                                    // values orders the times, so a start equal to or
                                                    // after the end means the shift crosses midnight.
                                                    // The free period then runs until one minute after
                                                    // the shift would have ended on the next day.
                                                    if
                                                        (
                                                            xschicht.Von_k[wochentag-1].CompareTo(xschicht.Bis_k[wochentag-1]) == 0 
                                                            || xschicht.Von_k[wochentag-1].CompareTo(xschicht.Bis_k[wochentag-1]) == 1
                                                        )
                                                    {
                                                        bis = new DateTime (
                                                            zeitpunkt.Year,
                                                            zeitpunkt.Month,
                                                            zeitpunkt.Day,
                                                            Convert.ToInt32(xschicht.Bis_k[wochentag-1].Substring(0, 2)),
                                                            Convert.ToInt32(xschicht.Bis_k[wochentag-1].Substring(3, 2)),
                                                            0
                                                            );

                                                        bis = bis.AddDays(1).AddMinutes(1);
                                                    }
                                                    else
                                                    {
                                                        // For a shift within one day, the free period runs
                                                        // to one minute before the next midnight (23:59 when
                                                        // zeitpunkt is at midnight).
                                                        bis = zeitpunkt.AddDays(1).AddMinutes(-1);
                                                    }
                                                }
                                                else
                                                {
                                                    // Hier ist die Schicht aktiv
                                                    bis = new DateTime (
                                                        zeitpunkt.Year,
                                                        zeitpunkt.Month,
                                                        zeitpunkt.Day,
                                                        Convert.ToInt32(xschicht.Von_k[wochentag-1].Substring(0, 2)),
                                                        Convert.ToInt32(xschicht.Von_k[wochentag-1].Substring(3, 2)),
                                                        0
                                                        );
                                                    // On a working day the gap ends one minute before
                                                    // the shift starts. Example: shift 06:00–14:00 gives
                                                    // bis = 05:59, and the strip ends at 06:00.
                                                    bis = bis.AddMinutes(-1);
                                                }
                                                
                                                
                                                // The strip's end is bis plus the minute taken off
                                                // above, but never later than midnight after the
                                                // display end day.
                                                DateTime ende = ((bis.AddMinutes(1) < start.Date) ? bis.AddMinutes(1) : start.Date);
                                                // Empty or negative spans are not drawn, such as
                                                // when leereZeitVon already lies after the shift
                                                // start.
                                                if(ende >= leereZeitVon)
                                                {
                                                    // Schönen Teil ausgeben
                                                    if(this.anzeigeModus == Anzeigemodus.Art.Stunde)
                                                    {
                                                        // x is measured from the display start field. The
                                                        // width spans from the gap start to the strip end,
                                                        // with the same scaling as the bars.
                                                        x = (int)((leereZeitVon - this.start).TotalHours * Converter.breite);
                                                        width = (int)((ende - leereZeitVon).TotalHours * Converter.breite);
                                                    }
                                                    else
                                                    {
                                                        x = (int)((leereZeitVon - this.start).TotalDays * Converter.breite / (double)ZeitFaktorErmitteln(this.anzeigeModus));
                                                        width = (int)(((ende - leereZeitVon).TotalDays * Converter.breite) / (double)ZeitFaktorErmitteln(this.anzeigeModus));
                                                    }   

                                                    this.unterbrechungObjekte.Add(new UnterbrechungObjekt(x, resObj.BoundingRectangle.Bottom - 3, width));
                                                }

                                                // The next gap starts one minute after today's shift
                                                // end. For a shift crossing midnight (start at or
                                                // after end) that end lies on the next day, hence
                                                // the extra 1440 minutes. Example: 22:00–06:00 gives
                                                // the next day's 06:01.
                                                if
                                                    (
                                                        xschicht.Von_k[wochentag-1].CompareTo(xschicht.Bis_k[wochentag-1]) == 0 
                                                        || xschicht.Von_k[wochentag-1].CompareTo(xschicht.Bis_k[wochentag-1]) == 1
                                                    )
                                                {
                                                    leereZeitVon = new DateTime(
                                                        zeitpunkt.Year,
                                                        zeitpunkt.Month,
                                                        zeitpunkt.Day,
                                                        Convert.ToInt32(xschicht.Bis_k[wochentag-1].Substring(0, 2)),
                                                        Convert.ToInt32(xschicht.Bis_k[wochentag-1].Substring(3, 2)),
                                                        0
                                                        );

                                                        leereZeitVon = leereZeitVon.AddMinutes(1441);
                                                }
                                                else
                                                {
                                                    leereZeitVon = new DateTime(
                                                        zeitpunkt.Year,
                                                        zeitpunkt.Month,
                                                        zeitpunkt.Day,
                                                        Convert.ToInt32(xschicht.Bis_k[wochentag-1].Substring(0, 2)),
                                                        Convert.ToInt32(xschicht.Bis_k[wochentag-1].Substring(3, 2)),
                                                        0
                                                        );

                                                        leereZeitVon = leereZeitVon.AddMinutes(1);
                                                }
                                            }
                                            
                                            // Tag inkrementieren
                                            zeitpunkt = zeitpunkt.AddDays(1);
                                            // Leaves the while as soon as the model no longer
                                            // applies to the new day, so the next model in sez is
                                            // tried for that day.
                                            if(!zm.IsAktuell(zeitpunkt))
                                            {
                                                break;
                                            }
                                        }

                                        // Once the walk has gone past the day after the display
                                        // end, the open gap is closed at that day's midnight,
                                        // unless it starts later, and the model loop is left.
                                        if(zeitpunkt > start)
                                        {
                                            if(start.Date < leereZeitVon)
                                            {
                                                break;
                                            }
                                            if(this.anzeigeModus == Anzeigemodus.Art.Stunde)
                                            {
                                                x = (int)((leereZeitVon - this.start).TotalHours * Converter.breite);
                                                width = (int)((start.Date - leereZeitVon).TotalHours * Converter.breite);
                                            }
                                            else
                                            {
                                                x = (int)((leereZeitVon - this.start).TotalDays * Converter.breite / (double)ZeitFaktorErmitteln(this.anzeigeModus));
                                                width = (int)(((start.Date - leereZeitVon).TotalDays * Converter.breite) / (double)ZeitFaktorErmitteln(this.anzeigeModus));
                                            }     
                                            this.unterbrechungObjekte.Add(new UnterbrechungObjekt(x, resObj.BoundingRectangle.Bottom - 3, width));
                                            break;
                                        } // Ende
                                    }
                                }
                            }
                        }//end foreach
                    }
                    catch(Exception e)
                    {
                        // Exceptions propagate to the caller after the finally block has reset the
                        // caches and closed the dialog.
                        throw (e);
                    }
                    finally
                    {
                        PPS.Planung.Technologien.Zeitplanung.Zeitmodell.CacheDataFromDB_EinsatzplanungCollection = false;
                        Betriebskalender.Betriebskalender.Betriebskalendar.CacheDataFromDB_GetBetriebskalender = false;
                        if(pd != null)
                        {
                            // Closes the dialog opened by the public overload. Callers passing
                            // null get no progress handling.
                            pd.CloseDialog(false);
                        }
                    }
        }

        /// <summary>
        /// Ermittelt den frühsten Startpunkt aller Fertigungsaufträge
        /// </summary>
        /// <returns>DateTime</returns>
        /// 
        private DateTime FindStart()
        {
            DateTime min = DateTime.MaxValue;
            foreach (Ressourcenbelegung pos in this.ressourcenBelegungen)
            {
                if (pos.DateVon < min)
                {
                    min = pos.DateVon;
                }
            }
            // The time of day is dropped so the axis always begins at a day boundary.
            min = new DateTime(min.Year, min.Month, min.Day, 0, 0, 0);
            return min;
        }

        /// <summary>
        /// Ermittelt den spätesten Endpunkt aller Fertigungsaufträge
        /// </summary>
        /// <returns>DateTime</returns>
        /// 
        private DateTime FindEnde()
        {
            DateTime max = DateTime.MinValue;
            foreach (Ressourcenbelegung pos in this.ressourcenBelegungen)
            {
                if (pos.DateBis > max)
                {
                    max = pos.DateBis;
                }
            }
            return max;
        }

        /// <summary>
        /// Ermittelt den Zeitfaktor zum Modus der Anzeige
        /// </summary>
        /// <param name="anzeigeModus">Ausgewählte Anzeigeart</param>
        /// <returns>Zeitfaktor</returns>
        /// 
        private int ZeitFaktorErmitteln(Anzeigemodus.Art anzeigeModus)
        {
            if (anzeigeModus == Anzeigemodus.Art.Stunde)
            {
                return 1;
            }
            else if (anzeigeModus == Anzeigemodus.Art.Tag)
            {
                return 1;
            }
            else if (anzeigeModus == Anzeigemodus.Art.Woche)
            {
                return 7;
            }
            else
            {
                return 0;
            }
        }
        #endregion
    }
}
