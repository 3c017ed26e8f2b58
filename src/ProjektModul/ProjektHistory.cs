/*
 * Supplies the change history for one project: the static property builds fresh entity parameters
 * (display name, Projekte table, neuter gender), and the constructor passes them to History along
 * with the project-ID and history-ID columns of the assignment table.
 */
using Fenvito.Base;
using WindowsControlLibrary;
using Fenvito.Änderungsverfolgung;
using Fenvito.Dal;
using Schema = Fenvito.Dal.Schema;

namespace ProjektModul
{
    public class ProjektHistory: History
    {
        private static EntityParams EntityParams
        {
            get
            {
                // Each read of this property creates a new parameter object, so callers share no
                // instance.
                EntityParams parameter = new EntityParams();
                parameter.EntityBezeichnung = "Projekt";
                parameter.Tabelle = Schema.Tables.Projekte;
                parameter.EntityGeschlecht = Geschlecht.Sächlich;
                return parameter;
            }
        }

        public ProjektHistory(Projekt projekt)
            : base(projekt, EntityParams, Schema.Tables.Projekthistoriezuordnung.ProjektID, Schema.Tables.Projekthistoriezuordnung.HistoryID)
        { }
    }
}
