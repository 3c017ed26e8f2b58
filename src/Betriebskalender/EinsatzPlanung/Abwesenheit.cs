/*
 * Loads absence periods for the planning calendar from the database and turns each row into an
 * Abwesenheit that carries its start and end both as DateTime and as FenvitoDate. One loader
 * unions vacation, sick-leave and absence-time rows for workers, tagging each branch with a fixed
 * etyp value. The other loader reads machine reports, which carry their own type column. Both take
 * an id list and a date window, keep only rows whose period overlaps that window, and return a new
 * ArrayList. An empty id list means no id filter at all.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;

using Benutzerverwaltung;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace Betriebskalender.EinsatzPlanung
{
    /// <summary>
    /// Absence period for one resource. AbwesenheitVon/Bis hold the FenvitoDate form, and
    /// AbwZeitVon/Bis hold the same instants as DateTime, including the time of day.
    /// </summary>
    public class AbwesenheitObj
    {
        /// <summary>
        /// die ID des Objekts
        /// </summary>
        public int ID;       
        /// <summary>
        /// der Abwesenheitszeitraum VON
        /// </summary>
        public FenvitoDate AbwesenheitVon;
        /// <summary>
        /// der Abwesenheitszeitraum BIS
        /// </summary>
        public FenvitoDate AbwesenheitBis;
        /// <summary>
        /// der der Abwesenheit zugewiesene Typ
        /// </summary>
        public AbwesenheitsTyp AbwesenheitArt;
        /// <summary>
        /// der Serviceeinsatz- von Zeit
        /// </summary>
        public DateTime AbwZeitVon;
        /// <summary>
        /// der Serviceeinsatz- bis Zeit
        /// </summary>
        public DateTime AbwZeitBis;
}

    /// <summary>
    /// Adds the remark and the resource header id to the base period; both static loaders fill
    /// every field of the object.
    /// </summary>
    public class Abwesenheit : AbwesenheitObj
    {
        /// <summary>
        /// Bemerkung zur Abwesenheit
        /// </summary>
        public string Bemerkung = "";
        /// <summary>
        /// hält die RessourcenheaderID
        /// </summary>
        public int RessourcenHeaderID;

        /// <summary>
        /// The ids here are persid values matched against a.persid, while each result carries the
        /// header id found through arbeitskraft and a ressourcenheader row with typid 4. Every list
        /// element must be a boxed int, or the cast throws.
        /// </summary>
        public static ArrayList GetAbwesenheit_AK(ArrayList RessourcenIDs, DateTime von, DateTime bis)
        {
            ArrayList arr = new ArrayList();
            //die benötigte RessourcenIDs
            string Filter = "";
            if (RessourcenIDs.Count > 0)
            {
                // For ids [3,7,9] this builds "AND a.persid IN (3,7,9) ". The same text is
                // appended to all three union branches, which is why each branch aliases its table
                // as a.
                Filter = "AND a.persid IN (" + (int)RessourcenIDs[0];
                for (int i = 1; i < RessourcenIDs.Count; i++)
                    Filter += ("," + (int)RessourcenIDs[i]);

                Filter += ") ";
            }
            
            // A row is kept when its start is at or before bis and its end is at or after von, so
            // periods that only touch the window's edge are included. A fehlzeit row without
            // datebis counts as a single day. UNION also drops identical rows.
            string sql = "SELECT a.aBemerkungen, h.ressourcenheaderid, a.datevon, a.datebis, " +
                "NULL AS timevon, NULL AS timebis, 20 AS etyp " +
                "FROM urlaub a JOIN arbeitskraft k ON k.persid = a.persid " +
                "JOIN ressourcenheader h ON h.typid = 4 AND " +
                "h.ressourcenid = k.arbeitskraftid WHERE a.datevon <= '" +
                DbTools.DateTimeToDBValue(bis) + "' AND a.datebis >= '" +
                DbTools.DateTimeToDBValue(von) + "' " + Filter +  
                "UNION " +
                "SELECT a.aBemerkungen, h.ressourcenheaderid, a.datekrankvon AS datevon, " +
                "a.datekrankbis AS datebis, NULL AS timevon, NULL AS timebis, " +
                "21 AS etyp FROM krankmeldungen a " +
                "JOIN arbeitskraft k ON k.persid = a.persid " +
                "JOIN ressourcenheader h ON h.typid = 4 AND " +
                "h.ressourcenid = k.arbeitskraftid WHERE a.datekrankvon <= '" +
                DbTools.DateTimeToDBValue(bis) + "' AND a.datekrankbis >= '" +
                DbTools.DateTimeToDBValue(von) + "' " + Filter +
                "UNION " +
                "SELECT a.aBemerkungen, h.ressourcenheaderid, a.datevon, " +
                "IF (a.datebis IS NULL, a.datevon, a.datebis) AS datebis, " +
                "a.timevon, a.timebis, 22 AS etyp FROM fehlzeit a " +
                "JOIN arbeitskraft k ON k.persid = a.persid " +
                "JOIN ressourcenheader h ON h.typid = 4 AND h.ressourcenid = " +
                "k.arbeitskraftid WHERE a.datevon <= '" +   
                DbTools.DateTimeToDBValue(bis) + "' AND IF (a.datebis IS NULL, " +
                "a.datevon, a.datebis) >= '" +
                DbTools.DateTimeToDBValue(von) + "' " + Filter;

            IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql);
            try
            {
                while (dr.Read())
                {
                    Abwesenheit abwesenheit = new Abwesenheit();
                    abwesenheit.AbwesenheitArt = AbwesenheitsTyp.GetByID(dr.GetInt32("etyp"));
                    DateTime datevon = dr.GetDateTime("datevon");
                    DateTime datebis = dr.GetDateTime("datebis");
                    // The time column replaces the date's time of day by adding the differences.
                    // For example, datevon at 00:00:00 with timevon 08:30:00 adds 8 hours and 30
                    // minutes, leaving the date unchanged and the time at 08:30:00.
                    if (!dr.IsDBNull("timevon"))
                    {
                        DateTime timevon = dr.GetDateTime("timevon");
                        datevon = datevon.AddHours(timevon.Hour - datevon.Hour).AddMinutes(
                            timevon.Minute - datevon.Minute).AddSeconds(timevon.Second - datevon.Second);
                    }
                    if (!dr.IsDBNull("timebis"))
                    {
                        DateTime timebis = dr.GetDateTime("timebis");
                        datebis = datebis.AddHours(timebis.Hour - datebis.Hour).AddMinutes(
                            timebis.Minute - datebis.Minute).AddSeconds(timebis.Second - datebis.Second);
                    }
                    else
                        datebis = datebis.AddHours(23 - datebis.Hour).AddMinutes(59 - datebis.Minute).AddSeconds(59 - datebis.Second);

                    abwesenheit.RessourcenHeaderID = dr.GetInt32("ressourcenheaderid");
                    abwesenheit.AbwZeitVon = datevon;
                    abwesenheit.AbwZeitBis = datebis;
                    abwesenheit.AbwesenheitVon = new FenvitoDate(datevon);
                    abwesenheit.AbwesenheitBis = new FenvitoDate(datebis);
                    abwesenheit.Bemerkung = dr.GetString("aBemerkungen");
                    // Remarks longer than 200 characters are cut to their first 199 characters
                    // plus "...", giving 202 characters.
                    if (abwesenheit.Bemerkung.Length > 200)
                        abwesenheit.Bemerkung = abwesenheit.Bemerkung.Substring(0,199)+ "...";

                    arr.Add(abwesenheit);
                }
            }
            finally
            {
                // Disposing in finally releases the reader even when a conversion throws partway
                // through the loop.
                if (dr != null) dr.Dispose();
            }

            return arr;
        }

        /// <summary>
        /// The ids here are ressourcenheaderid values used directly, and the type comes from the
        /// row's own etyp column. Unlike the worker loader, times are taken as stored and the
        /// description is not shortened.
        /// </summary>
        public static ArrayList GetAbwesenheit_Masch(ArrayList RessourcenHeaderIDs, DateTime von, DateTime bis)
        {
            ArrayList arr = new ArrayList();
            //die benötigte RessourcenIDs
            string Filter = "";
            if (RessourcenHeaderIDs.Count > 0)
            {
                Filter = "AND ressourcenheaderid IN (" + (int)RessourcenHeaderIDs[0];
                for (int i = 1; i < RessourcenHeaderIDs.Count; i++)
                    Filter += ("," + (int)RessourcenHeaderIDs[i]);

                Filter += ") ";
            }
            
            // A report without datetimebis is treated as ending at its start instant, both in the
            // overlap test and in the returned period.
            string sql = "SELECT aBeschreibung, ressourcenheaderid, datetimevon, IF (datetimebis " +
                "IS NULL, datetimevon, datetimebis) AS datetimebis, etyp FROM maschinenmeldung " +
                "WHERE datetimevon <= '" + DbTools.DateTimeToDBValue(bis) + "' AND IF (datetimebis " +
                "IS NULL, datetimevon, datetimebis) >= '" + DbTools.DateTimeToDBValue(von) + "' " + Filter;

            IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql);
            try
            {
                while (dr.Read())
                {
                    Abwesenheit abwesenheit = new Abwesenheit();
                    abwesenheit.AbwesenheitArt = AbwesenheitsTyp.GetByID(dr.GetInt32("etyp"));
                    DateTime datevon = dr.GetDateTime("datetimevon");
                    DateTime datebis = dr.GetDateTime("datetimebis");

                    abwesenheit.RessourcenHeaderID = dr.GetInt32("ressourcenheaderid");
                    abwesenheit.AbwZeitVon = datevon;
                    abwesenheit.AbwZeitBis = datebis;
                    abwesenheit.AbwesenheitVon = new FenvitoDate(datevon);
                    abwesenheit.AbwesenheitBis = new FenvitoDate(datebis);
                    abwesenheit.Bemerkung = dr.GetString("aBeschreibung");

                    arr.Add(abwesenheit);
                }
            }
            finally
            {
                if (dr != null) dr.Dispose();
            }

            return arr;
        }
    }
}
