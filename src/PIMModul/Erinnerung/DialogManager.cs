/*
 * Runs the periodic reminder check. Construction creates the message window, loads the user's
 * reminder data and starts a one-minute timer. It then shows the birthday dialog and, depending on
 * role permissions, the open recurring purchase and sales documents as modal dialogs, and finally
 * runs a first check. Each timer tick and each reload request from the window ends in
 * NachrichtenLaden, which merges delivered appointments, due reminders and missed reminders into
 * that window.
 */
using System;
using Benutzerverwaltung;
using System.Collections;
using WindowsControlLibrary;
using System.Windows.Forms;
using BelegeModul.Verträge;

namespace PIMModul.Erinnerung
{
    public class DialogManager
    {
        private GeburtstageErinnerungsDialog geburtstage;
        /// <summary>
        /// Static, so it is shared by every DialogManager and by the static helpers below. It is
        /// null until the first constructor runs, and a later construction replaces it.
        /// </summary>
        private static Erinnerung erinnerung;
        private System.Windows.Forms.Timer Timer_Erinnerung;

        private User user;

        private PIMModul.Nachrichten.NachrichtenWindow nachrichtenWin;            
        public PIMModul.Nachrichten.NachrichtenWindow NachrichtenWindow
        {
            get { return nachrichtenWin; }
        }

        /// <summary>
        /// The window and its reload handler must exist before TimerStarten, because the first
        /// check at the end of startup passes items to that window.
        /// </summary>
        public DialogManager(User user, Timer termine)
        {            
            this.Timer_Erinnerung = termine;
            this.user = user;

            nachrichtenWin = new PIMModul.Nachrichten.NachrichtenWindow();
            nachrichtenWin.QueryReload += new EventHandler(nachrichtenWin_QueryReload);

            FenvitoBaseForm.MainWindow.AddOwnedForm(nachrichtenWin);
      
            erinnerung = new Erinnerung(user);         
            TimerStarten();                      
        }

        private void TimerStarten()
        {            
            Timer_Erinnerung.Tick+=new EventHandler(Timer_Erinnerung_Tick);
            Timer_Erinnerung.Interval = 60000;
            Timer_Erinnerung.Enabled = true;

            // GeburtstagslisteLaden returns a count, and the birthday dialog appears only when it
            // is positive. The dialog is disposed explicitly because ShowDialog does not dispose
            // the form on close.
            if (erinnerung.GeburtstagslisteLaden() > 0)
            {
                geburtstage = new GeburtstageErinnerungsDialog();                
                geburtstage.ShowDialog();                
                geburtstage.Dispose();
            }

            // Purchase-side recurring documents need read-write access to role code 0D, and the
            // sales side below needs code 13. Both checks and both loads use User.Current rather
            // than the stored user.
            if (User.Current.RolePermission("0D", CallaTia.RoleAccess.RW))
            {
                Vertrag[] wiederkehrende = Vertrag.GetOffeneWiederkehrendeBelege(WaWiBereich.Einkauf, User.Current, false);
                if (wiederkehrende.Length > 0)
                {
                    WiederkehrendeBelegeDlg wd = new WiederkehrendeBelegeDlg(wiederkehrende);
                    wd.ShowDialog(FenvitoBaseForm.MainWindow);
                    wd.Dispose();
                }
            }

            if (User.Current.RolePermission("13", CallaTia.RoleAccess.RW))
            {
                Vertrag[] wiederkehrende = Vertrag.GetOffeneWiederkehrendeBelege(WaWiBereich.Verkauf, User.Current, false);
                if (wiederkehrende.Length > 0)
                {
                    WiederkehrendeBelegeDlg wd = new WiederkehrendeBelegeDlg(wiederkehrende);                    
                    wd.ShowDialog(FenvitoBaseForm.MainWindow);
                    wd.Dispose();
                }
            }

            // Runs the first check at once instead of waiting a full minute for the first tick.
            OnTimedEvent_Erinnerung(this, null);
        }

        private void Timer_Erinnerung_Tick(Object sender, EventArgs e)
        {
            OnTimedEvent_Erinnerung(null, null);
        }

        /// <summary>
        /// The combined ArrayList holds its own references, so clearing the two Erinnerung lists
        /// afterwards does not empty it. It only leaves those lists empty for the next load.
        /// </summary>
        private void NachrichtenLaden()
        {
            erinnerung.ErinnerungsTermineLaden();
            erinnerung.VerpassteErinnerungLaden();

            ArrayList spätereAufgaben = new ArrayList();
            spätereAufgaben.AddRange(SendenAn.GetTerminzusendungen());
            spätereAufgaben.AddRange(erinnerung.Erinnerungsliste);
            spätereAufgaben.AddRange(erinnerung.VerpassteErinnerungsliste);

            nachrichtenWin.TermineHinzufügen(spätereAufgaben);

            erinnerung.Erinnerungsliste.Clear();
            erinnerung.VerpassteErinnerungsliste.Clear();
        }


        /// <summary>
        /// Returns early when the timer switch is off, no user is logged in, the connection is not
        /// open or the Mandant is offline. Messages load only while the window is hidden, so an
        /// open window is not refilled underneath the user.
        /// </summary>
        private void OnTimedEvent_Erinnerung(object source, System.Timers.ElapsedEventArgs e)
        {
            if (!TimerThreadManager.TimerIsEnabled || User.Current == null)
                return; 
               
            if (User.Current.Datenbankverbindung.State != System.Data.ConnectionState.Open || User.Current.Mandant.MandantOffline)
            {
                System.Diagnostics.Trace.WriteLine("+++ MANDANT OFFLINE +++", "Fenvito.PIM");                
                return;
            }

            System.Console.WriteLine("Angehalten");

            if (!nachrichtenWin.Visible)
            {
                NachrichtenLaden();
            }

            System.Console.WriteLine("Fortgesetzt");
        }

        
        public static Erinnerung Erinnerungen
        {
            get
            {
                return erinnerung;
            }
        }

        /// <summary>
        /// This and the removal and clearing helpers below dereference the static erinnerung, so
        /// they need a DialogManager to have been constructed first. Every list entry is cast to
        /// Termin.
        /// </summary>
        public static void TerminEntfernen(int terminid)
        {
            for (int i = 0; i < erinnerung.Erinnerungsliste.Count; i++)
            {
                Termin t = (Termin)erinnerung.Erinnerungsliste[i];
                if (t.ID == terminid)
                {
                    erinnerung.Erinnerungsliste.RemoveAt(i);
                }
            }
        }

        public static void TerminEntfernenAusBestätigungsListe(int terminid)
        {
            for (int i = 0; i < erinnerung.BestätigungsTerminliste.Count; i++)
            {
                Termin t = (Termin)erinnerung.BestätigungsTerminliste[i];
                if (t.ID == terminid)
                {
                    erinnerung.BestätigungsTerminliste.RemoveAt(i);
                }
            }
        }

        public static void TerminEinfügen(Termin termin)
        {            
        }
        
        public static void ZugesendetGeöfnetLeeren()
        {
            erinnerung.iZugesendetGeöffnet.Clear();
        }

        public static void BestätigungGeöfnetLeeren()
        {
            erinnerung.iBestätigungGeöffnet.Clear();
        }

        /// <summary>
        /// Reload requested by the window itself; it skips the visibility and connection checks of
        /// the timer path.
        /// </summary>
        private void nachrichtenWin_QueryReload(object sender, EventArgs e)
        {
            NachrichtenLaden();
        }
        
    }
}
