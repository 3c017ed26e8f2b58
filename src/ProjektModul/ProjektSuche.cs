/*
 * Builds SQL text for a project search list. Suchen joins projects with their assigned personnel
 * and adds one field condition chosen by suchArt through SucheToolkit. It then appends editor,
 * status and date-range filters and finally puts the SELECT column list in front. The class keeps
 * no state and offers only this static method; the constants name the field choices that suchArt
 * is matched against.
 */
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using PersonalModul;
using Fenvito.Änderungsverfolgung;

namespace ProjektModul
{
    /// <summary>
    /// Bietet Funktionen zur Suche nach Projekten.
    /// </summary>
    public class ProjektSuche
    {
        /// <summary>
        /// These values are compared with suchArt in the switch below; an empty suchArt is treated
        /// as AlleFelder.
        /// </summary>
        public const string AlleFelder = "Alle Felder";
        public const string Nummer = "Nummer";
        public const string Bezeichnung = "Bezeichnung";
        public const string Status = "Status";
        public const string Start = "Start";
        public const string Abschluss = "Abschluss";
        public const string Bearbeiter = "Bearbeiter";
        public const string Volltext = "Volltext";

        /// <summary>
        /// The private constructor keeps the class from being instantiated, so Suchen is used
        /// statically.
        /// </summary>
        private ProjektSuche()
        {
            //Auschließen des Konstruktors
        }

        /// <param name="search">Suchtext</param>
        /// <param name="suchArt">Feld oder Definition (AlleFelder, Nummer,...)</param>
        public static string Suchen(string search, string suchArt, bool aktive, bool offene, bool abgeschlossene, Personal bearbeiter, FenvitoDate von, FenvitoDate bis)
        {
            string stringSQL;
            stringSQL = " from Projekte pr left join Personal p on pr.BearbeiterID=p.PersID ";

            // "0=0" is a true start that lets the field condition be appended directly, with each
            // later filter joined by "and".
            stringSQL += " where 0=0 and ";

            string stringSQL1 = "Select pr.ProjektID,pr.Nummer,pr.aBezeichnung,pr.aBeschreibung,pr.dateStart,pr.dateAbschluss,p.aVName,p.aName";

            // An empty search text is replaced by "*" before it is passed to SucheToolkit.
            if (search == "")
            {
                search = "*";
            }

            if (suchArt == "")
            {
                suchArt = AlleFelder;
            }


            switch (suchArt)
            {
                case AlleFelder:
                    // AlleFelder searches the same seven columns that the SELECT list returns.
                    stringSQL += SucheToolkit.GetSuchString(new[] { "pr.Nummer", "pr.aBezeichnung", "pr.aBeschreibung", "pr.dateStart", "pr.dateAbschluss", "p.aVName", "p.aName" }, search);

                    break;
                case Nummer:
                    stringSQL += SucheToolkit.GetSuchString(new[] { "pr.Nummer" }, search);
                    break;

                case Bezeichnung:
                    stringSQL += SucheToolkit.GetSuchString(new[] { "pr.aBezeichnung" }, search);
                    break;

                case Start:
                    stringSQL += SucheToolkit.GetSuchString(new[] { "pr.dateStart" }, search);
                    break;

                case Abschluss:
                    stringSQL += SucheToolkit.GetSuchString(new[] { "pr.dateAbschluss" }, search);
                    break;

                case Volltext:
                    stringSQL += SucheToolkit.GetSuchString(new[] { "pr.aBeschreibung" }, search);
                    break;

                case Bearbeiter:
                    stringSQL += SucheToolkit.GetSuchString(new[] { "p.aVName", "p.aName" }, search);
                    break;

                case Status:
                    // Status adds no text condition; the status flags further down do the
                    // filtering.
                    stringSQL += " 0=0 ";
                    break;
            }
            if (bearbeiter != null)
            {
                stringSQL += " and p.PersID = " + bearbeiter.PersID;
            }
            // Only projects of the chosen states (the status the list shows: open before the
            // start, completed after the completion date, active in between).
            string offen = "(pr.dateStart is null or date(pr.dateStart) > curdate())";
            string abgeschlossen = "(date(pr.dateStart) <= curdate() and date(pr.dateAbschluss) < curdate())";
            string aktiv = "(date(pr.dateStart) <= curdate() and (pr.dateAbschluss is null or date(pr.dateAbschluss) >= curdate()))";
            // "0=1" starts a false OR chain, so with no flag set the group is (0=1) and no rows
            // match; with offene and aktive set it becomes "(0=1 or offen or aktiv)".
            stringSQL += " and (0=1" + (offene ? " or " + offen : "") + (abgeschlossene ? " or " + abgeschlossen : "") + (aktive ? " or " + aktiv : "") + ")";
            if (von != null)
            {
                // Because SQL comparisons with null are not true, projects without a start date
                // are dropped here, and those without a completion date are dropped by the bis
                // filter.
                stringSQL += " and pr.dateStart >= " + DbTools.ValueToDBValue(von);
            }
            if (bis != null)
            {
                stringSQL += " and pr.dateAbschluss <= " + DbTools.ValueToDBValue(bis);
            }

            // The SELECT columns go in front of the assembled FROM/WHERE text.
            return stringSQL1 + stringSQL;
        }
    }
}
