/*
 * Declares the two roles a resource can take, Einrichter and Bearbeiter.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.SpecialControls;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Fertigungsaufträge;
using PPS.Ressourcen.Pool;
using PPS.Ressourcen;


namespace PPS.Planung.Arbeitsgänge
{
    /// <summary>
    /// Numbering starts at 1, so default(RessourcenRolle), value 0, matches no named role.
    /// </summary>
    public enum RessourcenRolle { Einrichter = 1, Bearbeiter = 2 };
}
