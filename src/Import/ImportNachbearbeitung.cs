/*
 * Recomputes nested-set bounds for the categories of one root: every row gets its own interval,
 * then rows with ID up to 10 enclose them all.
 */
using Benutzerverwaltung;
using WindowsControlLibrary;
using System.Data.SqlClient;
using System.Windows.Forms;
using FiBuModul;


namespace Import
{
   public sealed class ImportNachbearbeitung
   {
      private ImportNachbearbeitung()
      {            
      }
      public static void KategorienUpdate(KategorienTyp typ)
      {
         User.Current.Datenbankverbindung.nonquery("update kategorien set lft = 2 * kategorienID, rgt = 2 * kategorienID + 1 where root=?" ,
                   new Parameter("root", (int)typ));
         User.Current.Datenbankverbindung.nonquery("set @anz = (select count(*)from kategorien);");
         // Runs after the per-row update and overwrites it; with 50 category rows in total, these
         // rows get 1..101.
         User.Current.Datenbankverbindung.nonquery("update kategorien k set lft=1, rgt = 2*@anz+1 where kategorienID<=10 and root=?", 
                                                   new Parameter("root", (int)typ));
      }

   }
}
