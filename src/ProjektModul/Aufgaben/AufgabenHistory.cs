using Fenvito.Dal;
using Fenvito.Dal.Schema;
using Fenvito.Änderungsverfolgung;

namespace ProjektModul.Aufgaben
{
    /// <summary>
    /// Summary description for AufgabenHistory.
    /// </summary>
    public class AufgabenHistory : History
    {
        /// <summary>
        /// Changes are linked to the task through the Aufgabenhistoryzuordnung table, pairing
        /// AufgabenID with HistoryID.
        /// </summary>
        public AufgabenHistory(Aufgabe aufgabe)
            : base(aufgabe, aufgabe?.EntityParameter, Tables.Aufgabenhistoryzuordnung.AufgabenID, Tables.Aufgabenhistoryzuordnung.HistoryID)
        {
        }

        /// <summary>
        /// Passes null on, so the base receives no task and no entity parameter.
        /// </summary>
        public AufgabenHistory()
            : this(null)
        {
        }
    } // AufgabenHistory
}
