/*
 * Manages the steps of a project plan kept as rows of the projektplan table, each identified by
 * its plan ID and a step number. NeuerSchritt derives the next number from the existing rows and
 * inserts a new row, and Load reads all rows of a plan back into ProjektSchritt objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WindowsControlLibrary;
using Benutzerverwaltung;

namespace ProjektModul.ProjektPlan
{
    public class Projektplan
    {
        public Projektplan()
        {
        }

        /// <summary>
        /// The number is computed before the insert, so the new row does not count toward it.
        /// LaufendeNummer reads through User.Current's connection, while the insert goes through
        /// the given user's.
        /// </summary>
        public static void NeuerSchritt(User user, int ppID, ProjektSchritt schritt)
        {
            int laufendeNummer = LaufendeNummer(ppID);

            // The new row holds only the plan ID and number, and the generated ID and the number
            // are then written back into schritt.
            schritt.SchrittID = user.Datenbankverbindung.InsertValues_ID("ProjektPlan",
            new Parameter("ProjektplanID", ppID),
            new Parameter("Schrittnummer", laufendeNummer.ToString()));

            schritt.Nummer = laufendeNummer.ToString();
        }

        /// <summary>
        /// Returns the highest Schrittnummer of the plan, plus one. A plan with
        /// no steps gets 1. If the highest number is 3, the result is 4.
        /// </summary>
        private static int LaufendeNummer(int ppID)
        {
            String sqlCmd = "select Schrittnummer from projektplan where ProjektplanID=" + ppID;
            int laufendeNummer = 0;
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sqlCmd))
            {
                while (dr.Read())
                {
                    // Keeps the largest value, so the result does not depend on the order
                    // the rows come back in.
                    laufendeNummer = Math.Max(laufendeNummer, dr.GetInt32(0));
                }
            }

            return laufendeNummer + 1;
        }

        /// <summary>
        /// Returns one ProjektSchritt per row of the plan, in the order the database returns them,
        /// since the query does not sort; a plan with no rows gives an empty list.
        /// </summary>
        public static List<ProjektSchritt> Load(int ppID)
        {
            List<ProjektSchritt> schritte = new List<ProjektSchritt>();

            String sqlCmd = "SELECT * FROM projektplan WHERE ProjektplanID=" + ppID;

            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sqlCmd))
            {
                while (dr.Read())
                {
                    ProjektSchritt neuerSchritt = new ProjektSchritt();
                    neuerSchritt.ProjektPlanID = dr.GetNullsafeInt("ProjektplanID");
                    neuerSchritt.Nummer = dr.GetNullsafeString("Schrittnummer");
                    neuerSchritt.Bezeichnung = dr.GetNullsafeString("aBezeichnung");
                    neuerSchritt.BearbeiterTyp = dr.GetNullsafeInt("bBearbeiterTyp");
                    neuerSchritt.BearbeiterID = dr.GetNullsafeInt("BearbeiterID");
                    neuerSchritt.ZuarbeiterTyp = dr.GetNullsafeInt("bZuarbeiterTyp");
                    neuerSchritt.ZuarbeiterID = dr.GetNullsafeInt("ZuarbeiterID");
                    neuerSchritt.Start = dr.GetFenvitoDate("Start");
                    neuerSchritt.Ende = dr.GetFenvitoDate("Ende");
                    neuerSchritt.Notizen = dr.GetString("aBemerkung");
                    neuerSchritt.SchrittID = dr.GetNullsafeInt("SchrittID");
                    neuerSchritt.StatusInt = dr.GetNullsafeInt("Status");
                    neuerSchritt.Status = dr.GetNullsafeString("aStatus");
                    schritte.Add(neuerSchritt);
                }
            }
            return schritte;
        }
    }
}
