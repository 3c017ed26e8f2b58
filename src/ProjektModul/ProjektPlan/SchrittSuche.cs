/*
 * Builds, but does not run, an SQL select over the steps of one project plan. It combines a text
 * search, optional date bounds and an optional worker filter.
 */
using WindowsControlLibrary;
 
namespace ProjektModul.ProjektPlan {
   public class SchrittSuche {
      /// <summary>
      /// The switch matches these field choices, and an empty choice falls back to AlleFelder.
      /// </summary>
      public const string AlleFelder   = "Alle Felder";
      public const string Nummer       = "Nummer";
      public const string Bezeichnung  = "Bezeichnung";
      public const string Bemerkung    = "Bemerkung";
      private SchrittSuche() {}
      public static string Suchen(string suche, string felder, FenvitoDate von, FenvitoDate bis, int mtyp, int mid, int ppid) {
         string sql = "Select * from Projektplan pl where ProjektPlanID=" + ppid + " and ";
         // An empty search becomes "*" before it is passed on as the search term.
         if (suche == "")
            suche = "*";
         if (felder == "")
            felder = AlleFelder;
         switch (felder) {
            case AlleFelder:      sql += SucheToolkit.GetSuchString(new string[] {"pl.SchrittNummer", "pl.aBezeichnung", "pl.aBemerkung"}, suche); break;
            case Nummer:          sql += SucheToolkit.GetSuchString(new string[] {"pl.SchrittNummer"}, suche); break;
            case Bezeichnung:     sql += SucheToolkit.GetSuchString(new string[] {"pl.aBezeichnung"}, suche); break;
            case Bemerkung:       sql += SucheToolkit.GetSuchString(new string[] {"pl.aBemerkung"}, suche); break;
         }
         // von counts from the start of its day and bis to the end of its day, so both days are
         // included. Either bound applies alone when the other is null.
         if (von != null && bis != null) {
            sql += " AND Start >='" + von + " 00:00:00' ";
            sql += " AND Ende <='" + bis + " 23:59:59' ";
         } else if (von != null) {
            sql += " AND Start >='" + von + " 00:00:00' ";
         } else if (bis != null) {
            sql += " AND Ende <='" + bis + " 23:59:59' ";
         }
         // If mid is zero or less, no worker filter is added. Otherwise a step matches when mid
         // and mtyp match either its Bearbeiter or its Zuarbeiter.
         if (mid > 0)
            sql += " AND ((BearbeiterID = " + mid + " AND bBearbeiterTyp=" + mtyp + ")OR(ZuarbeiterID = " + mid + " AND bZuarbeiterTyp=" + mtyp + ")) ";
         return sql;
      }
   }
}
