/*
 * Builds an in-memory DataSet for a one-month capacity report from a list of Kapazitätswerte
 * entries, then shows it in a print preview. KapazitätsÜbersicht must run first. It creates three
 * tables for weeks, days and per-entry details, and links weeks to days by calendar week number.
 * It then walks the month day by day: a week row is added when the week number changes, a day row
 * for the first entry of each date, and a detail row for each entry with booked minutes. Drucken
 * passes the filled DataSet to the preview form and does nothing before the first build.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Globalization;

using Fenvito.Data;

using NPlot;


namespace PPS.Ressourcen.Kapazitätsübersicht {
    public class KapazitätsDataset {

        /// <summary>
        /// Week number of the most recent week row. Starts at 0, and KapazitätsÜbersicht does not
        /// reset it, so it keeps its value from an earlier call on the same instance.
        /// </summary>
        private int tmpKW;
        private int tmpTagesID;
        /// <summary>
        /// Date of the most recent day row, DateTime.MinValue until the first one. An entry whose
        /// shift starts on another date opens a new day row.
        /// </summary>
        private DateTime tmpdate;
        private DateTime monatsbeginn;
        private DateTime monatsende;
        /// <summary>
        /// Result of the last KapazitätsÜbersicht call. It stays null until then, which makes
        /// Drucken do nothing.
        /// </summary>
        private DataSet ds;

        public KapazitätsDataset() {
            tmpTagesID = 0;
        }

        /// <summary>
        /// Each call replaces ds with a new DataSet. Every element of tmpWochenWerte is cast to
        /// Kapazitätswerte, and a null list yields the three tables with no rows. tmpDatetag must
        /// have no time part, because it is compared with Schichtbeginn.Date. The loop runs as many
        /// days as tmpDatetag's month has, starting at tmpDatetag itself, so passing the first of
        /// the month covers exactly that month.
        /// </summary>
        public void KapazitätsÜbersicht( ArrayList tmpWochenWerte, DateTime tmpDatetag) {
            ds = new DataSet("KapazitätsÜbersicht");
           

            DataTable dtMoWochenübersicht = new DataTable("dtMoWoübersicht");
            dtMoWochenübersicht.Columns.Add("KW", typeof(int));
            dtMoWochenübersicht.Columns.Add("MonatVon", typeof(DateTime));
            dtMoWochenübersicht.Columns.Add("MonatBis", typeof(DateTime));
            ds.Tables.Add(dtMoWochenübersicht);

            DataTable dtWoTagesWerte = new DataTable("dtWoTagesWerte");
            dtWoTagesWerte.Columns.Add("KWdesTag", typeof(int));
            dtWoTagesWerte.Columns.Add("SollTagesKapa", typeof(int));
            dtWoTagesWerte.Columns.Add("IstTagesKapa", typeof(int));
            dtWoTagesWerte.Columns.Add("GenutzteTagesKapa", typeof(int));
            dtWoTagesWerte.Columns.Add("TagID", typeof(int));
            dtWoTagesWerte.Columns.Add("TagTypID", typeof(string));
            dtWoTagesWerte.Columns.Add("TagDatum", typeof(DateTime));
            ds.Tables.Add(dtWoTagesWerte);

            // With the constructor's default constraints, KW must be unique in the week table and
            // each day row's KWdesTag must match an existing week row. For that reason a week row
            // is added before any day row of its week within the same iteration.
            DataRelation wochedertageBez= new DataRelation("KWzuKWdesTag",
                                            dtMoWochenübersicht.Columns["KW"],
                                            dtWoTagesWerte.Columns["KWdesTag"]);
            ds.Relations.Add(wochedertageBez);

         
            DataTable dtArbeitsgänge = new DataTable("dtDetailWerte");
            dtArbeitsgänge.Columns.Add("akt_TagID", typeof(int));
            dtArbeitsgänge.Columns.Add("akt_Datum", typeof(DateTime));
            dtArbeitsgänge.Columns.Add("FaNr", typeof(string));
            dtArbeitsgänge.Columns.Add("RessourcenTyp", typeof(string));
            dtArbeitsgänge.Columns.Add("RessourcenBezeichnung", typeof(string));
            dtArbeitsgänge.Columns.Add("ArbeitsgangID", typeof(int));
            dtArbeitsgänge.Columns.Add("ArbeitsgangBezeichnung", typeof(string));
            dtArbeitsgänge.Columns.Add("Teilauslastung", typeof(int));
            ds.Tables.Add(dtArbeitsgänge);

           
            if (tmpWochenWerte != null) {

                // Week numbers use the current culture's calendar with FirstFourDayWeek and Monday
                // as the first day: a week counts for the year that holds at least four of its
                // days.
                Calendar cal = CultureInfo.CurrentCulture.Calendar;


                int tageImMonat = cal.GetDaysInMonth(tmpDatetag.Year, tmpDatetag.Month);
                for (int tage = 0; tage < tageImMonat; tage++, tmpDatetag = tmpDatetag.AddDays(1)) {

                    // Every entry is scanned for every day, so the work grows with days times
                    // entries. Entries whose shift starts outside the covered days never match and
                    // add nothing.
                    for (int i = 0; i < tmpWochenWerte.Count; i++) {

                        if (((Kapazitätswerte)tmpWochenWerte[i]).Schichtbeginn.Date == tmpDatetag) {

                            Kapazitätswerte tmpWochenwerte = (Kapazitätswerte)tmpWochenWerte[i];

                            // Monatsdaten einfügen...
                            if (tmpKW != cal.GetWeekOfYear(tmpDatetag, System.Globalization.CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday)) {
                                // Days run in ascending order, so each week touched by the month
                                // gets one row, stored with the first and last day of the month.
                                tmpKW = cal.GetWeekOfYear(tmpDatetag, System.Globalization.CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday);
                                DataRow nextKWRow = dtMoWochenübersicht.NewRow();
                                nextKWRow["KW"] = tmpKW;
                                // Steps back to day 1 and forward to the last day. On day 17,
                                // AddDays(-17 + 1) goes back 16 days to day 1; adding the month
                                // length minus one, e.g. 30 - 1, then gives day 30.
                                monatsbeginn = tmpDatetag.AddDays(-cal.GetDayOfMonth(tmpDatetag) + 1);
                                monatsende = monatsbeginn.AddDays(cal.GetDaysInMonth(monatsbeginn.Year, monatsbeginn.Month) - 1);
                                nextKWRow["MonatVon"] = monatsbeginn;
                                nextKWRow["MonatBis"] = monatsende;
                                dtMoWochenübersicht.Rows.Add(nextKWRow);
                            }
                            // KW("Tagesübersicht")...
                            if (tmpdate.Date != tmpWochenwerte.Schichtbeginn.Date) {
                                string[] wochentage = { "Montag", "Dienstag", "Mittwoch", "Donnerstag", "Freitag", "Samstag", "Sonntag" };
                                // Only the first entry seen for a date creates the day row, so
                                // Soll and Ist come from that entry alone. GenutzteTagesKapa, by
                                // contrast, sums the minutes of all entries on that date.
                                tmpdate = tmpWochenwerte.Schichtbeginn;

                                DataRow nextTDRow = dtWoTagesWerte.NewRow();
                                nextTDRow["KWdesTag"] = tmpKW;
                                // Planned plus extra capacity of that first entry, e.g. 480 and 60
                                // give 540.
                                nextTDRow["SollTagesKapa"] = tmpWochenwerte.TagesKapa + tmpWochenwerte.ExtraKapa;
                                nextTDRow["IstTagesKapa"] = tmpWochenwerte.GesamtKapa;
                                nextTDRow["GenutzteTagesKapa"] = GenutzteTagesKapa(tmpWochenWerte, tmpDatetag);

                                // DayOfWeek counts Sunday as 0. Mapping it to 7 gives Monday 1
                                // through Sunday 7, so index tmpTagesID - 1 picks the name: Monday
                                // 1 gives wochentage[0] "Montag", Sunday 0 becomes 7 and gives
                                // wochentage[6] "Sonntag".
                                tmpTagesID = (int)tmpDatetag.DayOfWeek;
                                if (tmpTagesID == 0)
                                    tmpTagesID = 7;
                                nextTDRow["TagID"] = Convert.ToInt32(cal.GetDayOfMonth(tmpdate));
                                nextTDRow["TagTypID"] = wochentage[tmpTagesID - 1];
                                nextTDRow["TagDatum"] = Convert.ToDateTime(tmpdate.Date);
                                dtWoTagesWerte.Rows.Add(nextTDRow);
                            }

                            // Monatswochentagesdetails einfügen...
                            if (tmpWochenwerte.TeilTagesAuslastungsMinuten != 0) {
                                // One detail row per entry whose booked minutes are not zero;
                                // negative values pass this check as well.
                                DataRow nextMonth = dtArbeitsgänge.NewRow();
                                nextMonth["akt_TagID"] = Convert.ToInt32(cal.GetDayOfMonth(tmpdate));
                                nextMonth["akt_Datum"] = tmpdate.Date;
                                // The order number is stored with the prefix "LA", e.g. 1234
                                // becomes "LA1234".
                                nextMonth["FaNr"] = "LA" + tmpWochenwerte.FertigungsauftragsNr;
                                nextMonth["RessourcenTyp"] = tmpWochenwerte.StrukturTyp;
                                nextMonth["RessourcenBezeichnung"] = tmpWochenwerte.RessourcenBezeichung;
                                nextMonth["ArbeitsgangBezeichnung"] = tmpWochenwerte.Arbeitsgangbezeichnung;
                                nextMonth["Teilauslastung"] = tmpWochenwerte.TeilTagesAuslastungsMinuten;

                                if (nextMonth != null) {
                                    dtArbeitsgänge.Rows.Add(nextMonth);
                                }
                            }
                        }

                    }
                }
            }

        }

        /// <summary>
        /// Shows the last built DataSet in a preview form for the current user and adds that form
        /// as an MDI child.
        /// </summary>
        public void Drucken() {
            if (ds != null) {
                Benutzerverwaltung.User benutzer = Benutzerverwaltung.User.Current;

                FormularModul.PreviewForm f = new FormularModul.PreviewForm(benutzer,
                                                                    13,
                                                                    3,
                                                                    1,
                                                                    0,
                                                                    true, ds);
                WindowsControlLibrary.MdiHelper.AddChild(f);
            }
        }

        // finde zu Datum Tageswerte
        private int FreieTagesKapa(ArrayList tmpListe, DateTime aktDatum, int tmpMaxTagesKap) {
            for (int i = 0; i < tmpListe.Count; i++) {
                if (((Kapazitätswerte)tmpListe[i]).Schichtbeginn.Date == aktDatum) {
                    tmpMaxTagesKap = tmpMaxTagesKap - ((Kapazitätswerte)tmpListe[i]).TeilTagesAuslastungsMinuten;
                }
            }
            return tmpMaxTagesKap;
        }

        // alle gebuchten Auslastungen eines Tages addieren
        private int GenutzteTagesKapa(ArrayList tmparray, DateTime tmpDatetag) {
            // Sums TeilTagesAuslastungsMinuten over all entries whose shift starts on tmpDatetag,
            // e.g. entries of 90 and 30 minutes give 120. The result is 0 when nothing matches,
            // and like the main loop it needs a date without a time part.
            int tmpZeit = 0;
            for (int i = 0; i < tmparray.Count; i++) {
                if (((Kapazitätswerte)tmparray[i]).Schichtbeginn.Date == tmpDatetag) {
                    tmpZeit += ((Kapazitätswerte)tmparray[i]).TeilTagesAuslastungsMinuten;
                }
            }
            return tmpZeit;
        }
    }
}
