/*
 * Contract for Leitstand targets that a drag-and-drop item can be removed from; the caller passes
 * the item together with the LEFzuordnung it belongs to.
 */
using System.Windows.Forms;
using PPS.Fertigungsaufträge;
using PPS.Ressourcen;
using PPS.Ressourcen.Pool;
using PPS.Planung.Technologien;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    //######################################################################################################

    public interface ILeitstandEFdragable
    {
        void Remove(LeitstandEFdragDropItem item, LEFzuordnung lefz);
    }
}
