/*
 * Imports cost centers and cost objects from the rows in list, keeping one ID mapping for each
 * kind. For every row of the current MDNr, column 9 chooses the kind (0 means cost center), and an
 * existing record matching columns 9, 12 and 3 is looked up. When none is found, a new one named
 * after column 7 is saved, and column 10 is then mapped to the resulting ID. The constructor opens
 * both mappings and the status dialog; AllesSchließen closes them once Datenbanktransaktion has
 * finished.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul;

namespace Import
{
   public class Kostenstellenimport : BasisImport
   {
      private Kostenstelle kostenstelle;
      private IdZuordnung idzuordnungKostenstelle;
      private IdZuordnung idzuordnungKostentraeger;
      /// <summary>
      /// Counts the rows mapped by Datenbanktransaktion, whether their ID was found or newly
      /// created.
      /// </summary>
      public int anzahl;

      public Kostenstellenimport(User user, string Transferdatei, string mdnr, string struk) : 
                                             base(user, mdnr, Transferdatei, struk)
      {
         idzuordnungKostenstelle = new IdZuordnung(MDNr, "Kostenstelle", true);
         idzuordnungKostentraeger = new IdZuordnung(MDNr, "Kostentraeger", true);
         stat = new Statusdialog();
         stat.UpdateTextBox("Kostenstelle/Kostenträger");
         stat.ProgressbarWerteSetzen(Transferdatei, "K");
         stat.Show();
         anzahl = 0;
      }

      public override void AllesSchließen()
      {
         idzuordnungKostenstelle.SchreibenSchließen();
         idzuordnungKostentraeger.SchreibenSchließen();
         stat.Close();
      }
      protected override void Datenbanktransaktion()
      {
         try
         {
            string sql = null;
            dbConn = user.Datenbankverbindung;

            for (int i = 0; i < anzdatensaetze; i++)
            {
               // Rows of other MDNr values are skipped and advance no progress step.
               if (list[i, 1] == MDNr.ToString())
               {
                  // A non-numeric column 9 makes int.Parse throw, which ends the loop through the
                  // rollback below.
                  if (int.Parse(list[i, 9]) == 0)
                  {
                     sql = dbConn.gettext("select Kostenstelleid from Kostenstelle where eTyp=? and fpSaldo2Vorjahr=?" +
                                 " and (fpUmsatzSollAktPeriode=? or fpUmsatzHabenAktPeriode=?)",
                                 new Parameter("eTyp", list[i, 9]), new Parameter("fpSaldo2Vorjahr", list[i, 12]),
                                 new Parameter("fpUmsatzSollAktPeriode", list[i, 3]), new Parameter("fpUmsatzHabenAktPeriode", list[i, 3]));
                     // A null result means no matching record, so one is created and its new ID is
                     // used instead.
                     if (sql == null)
                     {
                        kostenstelle = new Kostenstelle(user, KstKtrTyp.Kostenstelle);
                        kostenstelle.Bezeichnung = list[i, 7];
                        kostenstelle.Save();
                        sql = kostenstelle.ID.ToString();
                     }
                     idzuordnungKostenstelle.Schreiben_(list[i, 10], sql, "Not use");
                     anzahl++;
                  }
                  else
                  {
                     sql = dbConn.gettext("select Kostenstelleid from Kostenstelle where eTyp=? and fpSaldo2Vorjahr=?" + 
                             " and (fpUmsatzSollAktPeriode=? or fpUmsatzHabenAktPeriode=?)",
                             new Parameter("eTyp", list[i, 9]), new Parameter("fpSaldo2Vorjahr", list[i, 12]),
                             new Parameter("fpUmsatzSollAktPeriode", list[i, 3]), new Parameter("fpUmsatzHabenAktPeriode", list[i, 3]));
                     if (sql == null)
                     {
                        kostenstelle = new Kostenstelle(user, KstKtrTyp.Kostenträger);
                        kostenstelle.Bezeichnung = list[i, 7];
                        kostenstelle.Save();
                        sql = kostenstelle.ID.ToString();
                     }
                     idzuordnungKostentraeger.Schreiben_(list[i, 10], sql, "Not use");
                     anzahl++;
                  }
                  stat.Schritt(anzdatensaetze, 0);
               }
            }
         }
         catch (Exception e)
         {
            // Any failure undoes the database work of this import before the exception is passed
            // on to the caller.
            dbConn.Rollback();
            throw e;
         }
      }
   }
   /// <summary>
   /// Holds a progress bar given by the caller; it sets no values on it.
   /// </summary>
   public class Status
   {
      private ProgressBar status;

      public Status(ProgressBar st)
      {
         status = st;
      }
      private void SetMinMaxValue()
      {
      }
   }
}
