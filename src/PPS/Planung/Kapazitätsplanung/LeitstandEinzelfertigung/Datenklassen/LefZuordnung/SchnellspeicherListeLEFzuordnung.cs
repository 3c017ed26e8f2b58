/*
 * Saves a list of LEFzuordnung entries, filled from within its own assembly, in one database
 * transaction using SaveWithoutChecking.
 */
using System.Collections.Generic;
using WindowsControlLibrary;
using Benutzerverwaltung;



namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
    public class SchnellspeicherListeLEFzuordnung
    {

        internal List<LEFzuordnung> liste = new List<LEFzuordnung>();

        internal SchnellspeicherListeLEFzuordnung()
        {

        }

        public void Schnellspeichern()
        {
            bool ok = true;
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();

                foreach (LEFzuordnung neu in liste)
                {
                    neu.SaveWithoutChecking();

                }

                // Reached only if every save succeeded: clearing the flag makes the finally block
                // commit, while any exception leaves it true and rolls all the saves back.
                ok = false;
            }
            finally
            {
                if (ok)
                    User.Current.Datenbankverbindung.Rollback();
                else
                    User.Current.Datenbankverbindung.Commit();
            }

        }




    }
}
