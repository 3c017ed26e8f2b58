/*
 * Computes a project's actual and planned costs from the database. Actual labor cost is booked
 * hours times the rate of employees and of temp workers, and actual material cost is the booked
 * order positions of posted purchase documents. The two balance methods subtract these actuals,
 * taken for exact dates, from plan figures taken for whole calendar years.
 */
using System;
using WindowsControlLibrary;
using Benutzerverwaltung;

namespace ProjektModul
{
    public class ProjektBudgets
    {
        /// <summary>
        /// Runs two queries in turn on the current user's connection and adds their sums, with both
        /// ends of the date range included. Example: 10 hours at rate 50 by an employee plus 4
        /// hours at 30 by a temp worker gives 500 + 120 = 620.
        /// </summary>
        public static decimal Personalkosten(Projekt projekt, DateTime datumVon, DateTime datumBis)
        {
            //Estlohn
            decimal retval = 0;

            // Because of ifnull, a project without bookings still yields one row with 0 rather
            // than NULL.
            string sqlCmd = @"SELECT ifnull(sum(ps.fpstunden*p.verrechnung),0)as kosten 
					FROM projektstunden ps, 
					projektressourcen pr,
					personal p
					WHERE ps.ProjektRessourcenID=pr.ProjektRessourcenID
					AND pr.persid=p.persid and pr.projektID=" + projekt.ID +
            " AND ps.datedatum >= '" + DB_Connection.DateTimeToDBString(datumVon) +
            "'AND ps.datedatum <= '" + DB_Connection.DateTimeToDBString(datumBis) + "'";

            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sqlCmd))
            {
                if (dr.Read())
                {
                    retval += dr.GetDecimal("kosten");
                }
            }

            //Leiharbeiter
            sqlCmd = @"SELECT ifnull(sum(ps.fpstunden*l.fpkostensatz),0)as kosten 
					FROM projektstunden ps, 
					projektressourcen pr,
					leiharbeiter l
					WHERE ps.ProjektRessourcenID=pr.ProjektRessourcenID
					AND pr.leiharbID=l.leiharbID and pr.projektID=" + projekt.ID +
            " AND ps.datedatum >= '" + DB_Connection.DateTimeToDBString(datumVon) +
            "'AND ps.datedatum <= '" + DB_Connection.DateTimeToDBString(datumBis) + "'";

            // Same query for resources linked to a temp worker, priced with that worker's
            // fpkostensatz; its result is added to the employee total.
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sqlCmd))
            {
                if (dr.Read())
                {
                    retval += dr.GetDecimal("kosten");
                }
            }                

            return retval;
        }

        /// <summary>
        /// Sums fpgesamtpreis of the project's order positions whose linked purchase document has
        /// the type in materialverbrauch, is posted and was created within the inclusive date
        /// range.
        /// </summary>
        public static decimal Materialkosten(Projekt projekt, DateTime datumVon, DateTime datumBis)
        {
            double materialverbrauch = 1610612741; // es gibt "bekanntermaßen" eine Buchungsbelegart mit dieser ID

            // Wir hängen uns an die "Bestellungartikelpositionen" dran, die im Formularmodul die Bestellpositonen darstellen
            // != Einkaufartikelpositionen
            string sqlCmd = "SELECT sum(bp.fpgesamtpreis)" +
                "FROM  einkaufbeleg e, " +
                "projekte p , `einkaufartikelpositionen`ep ,bestellungartikelpositionen bp " +
                "WHERE bp.ProjektID = p.projektID " +
                "AND p.projektID = " + projekt.ID +
                " AND e.BelegTyp = " + materialverbrauch +
                " AND e.dateErstellung >= '" + DB_Connection.DateTimeToDBString(datumVon) +
                "' AND e.dateErstellung <= '" + DB_Connection.DateTimeToDBString(datumBis) +
                "' AND e.bVerbucht = 1 " +
                "AND bp.Bestellungartikelpositionenid = ep.Bestellungartikelpositionenid " +
                "AND ep.belegid = e.belegid";

            // A null text result returns 0, so decimal.Parse only sees a value.
            if (User.Current.Datenbankverbindung.gettext(sqlCmd) == null)
            { return 0; }
            return decimal.Parse(User.Current.Datenbankverbindung.gettext(sqlCmd));
        }

        public static decimal SaldoPersonalkosten(Projekt projekt, DateTime datumVon, DateTime datumBis)
        {
            // The plan covers every calendar year from datumVon.Year to datumBis.Year, while the
            // actual cost counts only the exact dates. Example: a plan of 1000 with 620 booked
            // gives 380, and a negative result means the plan is exceeded.
            return GetGesamtPlanPersonalkosten(projekt, datumVon.Year, datumBis.Year) - Personalkosten(projekt, datumVon, datumBis);
        }

        public static decimal SaldoMaterialkosten(Projekt projekt, DateTime datumVon, DateTime datumBis)
        {
            return GetGesamtPlanMaterialkosten(projekt, datumVon.Year, datumBis.Year) - Materialkosten(projekt, datumVon, datumBis);
        }


        /// <summary>
        /// Adds fpPersonalkosten of the project's plan rows with Jahr from jahrVon to jahrBis
        /// inclusive; no matching rows give a null text result and so 0.
        /// </summary>
        private static decimal GetGesamtPlanPersonalkosten(Projekt projekt, int jahrVon, int jahrBis)
        {
            String sqlCmd = "SELECT SUM(fpPersonalkosten) FROM projektPlanung p, projekte e " +
                "WHERE p.projektID=e.ProjektID " +
                "AND p.projektID = " + projekt.ID +
                " AND p.Jahr >= " + jahrVon +
                " AND p.Jahr <= " + jahrBis;


            if (User.Current.Datenbankverbindung.gettext(sqlCmd) == null)
            { return 0; }
            return decimal.Parse(User.Current.Datenbankverbindung.gettext(sqlCmd));
        }

        /// <summary>
        /// Works like GetGesamtPlanPersonalkosten but sums the fpMaterialkosten column.
        /// </summary>
        private static decimal GetGesamtPlanMaterialkosten(Projekt projekt, int jahrVon, int jahrBis)
        {
            String sqlCmd = "SELECT SUM(fpMaterialkosten) FROM projektPlanung p, projekte e " +
                "WHERE p.projektID = e.projektID " +
                "AND p.projektID = " + projekt.ID +
                " AND p.Jahr >= " + jahrVon +
           " AND p.Jahr <= " + jahrBis;


            if (User.Current.Datenbankverbindung.gettext(sqlCmd) == null)
            { return 0; }
            return decimal.Parse(User.Current.Datenbankverbindung.gettext(sqlCmd));
        }
    }
}
