/*
 * Loads and manages all qualification rows of one owner, either a Personal or a Leiharbeiter,
 * depending on which constructor ran; the other owner field stays null. Each constructor reads the
 * owner's QualifikationID values and builds one Qualifikation per ID. Save forwards to every
 * entry, and Delete removes all of the owner's rows with one statement.
 */
using System;
using System.Collections;

namespace PersonalModul
{
    public class Quali
    {
        public readonly Personal personal;
        public readonly Leiharbeiter leiharbeiter;

        public readonly IList QualiListe = new ArrayList();

        public Quali(Personal personal)
        {
            this.personal = personal;
            // The single column comes back as strings, so each ID is parsed; each Qualifikation
            // then runs its own query to load its row.
            IList l = personal.dbConn.getSingleColumn("select QualifikationID from Qualifikation where PersID=" + personal.PersID);

            foreach (string ID in l)
            {
                QualiListe.Add(new Qualifikation(this.personal,System.Int32.Parse(ID)));
            }
        }

        public Quali(Leiharbeiter leiharbeiter)
        {
            this.leiharbeiter = leiharbeiter;
            IList l = leiharbeiter.dbConn.getSingleColumn("select QualifikationID from Qualifikation where LeihArbID=" + leiharbeiter.LeihArbID);

            foreach (string ID in l)
            {
                QualiListe.Add(new Qualifikation(this.leiharbeiter, System.Int32.Parse(ID)));
            }
        }

        public void Save()
        {
            foreach (Qualifikation q in QualiListe)
            {
                    q.Save();
            }
        }

        public void Delete()
        {
            // Delete works on the database only and leaves QualiListe as it is.
            if (personal != null)
                personal.dbConn.nonquery("delete from qualifikation where PersID=" + personal.PersID);
            else
                leiharbeiter.dbConn.nonquery("delete from qualifikation where LeihArbID=" + leiharbeiter.LeihArbID);
        }
    }
}
