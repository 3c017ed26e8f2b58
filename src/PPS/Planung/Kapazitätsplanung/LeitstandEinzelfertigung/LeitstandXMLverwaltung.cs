/*
 * Declares LEFzugehörigkeit, which marks an entry as belonging to an order or to an offer, or as
 * one to ignore.
 */
using System.Data.SqlClient;
using WindowsControlLibrary;
using System.Windows.Forms;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary.Logging;
using PPS.Ressourcen;
using PPS.Planung.Technologien;
using PPS.Ressourcen.Pool;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public enum LEFzugehörigkeit
    {
        AUFTRAG = 0,
        ANGEBOT = 1,
        IGNORIEREN = 2
    }
}
