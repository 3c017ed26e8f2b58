using System;
using PPS.Ressourcen;
using PPS.Ressourcen.Pool;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary;
using PPS.Planung.Technologien;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// 0 to 2 match LEFzuordnungTyp by name and number, so casting between them keeps the name.
    /// </summary>
    public enum LEFablageTyp
    {
        LAGER = 0,
        FREMDLEISTER = 1,
        SPEDITION = 2,
        /// <summary>An area of production means: counts as a machine (3, like LEFzuordnungTyp.MASCHINE).</summary>
        PRODUKTIONSMITTEL = 3,
        /// <summary>The store area, under the name the form uses.</summary>
        ABLAGE = LAGER
    }

    public enum LEFzuordnungTyp
    {
        LAGER = 0,
        FREMDLEISTER = 1,
        SPEDITION = 2,
        MASCHINE = 3,
        ARBEITSKRAFT = 4,
        // The store area, under the name the order info uses.
        ABLAGE = LAGER
    }

    /// <summary>
    /// Nothing orders von before bis; a default instance has both at DateTime.MinValue.
    /// </summary>
    public struct Zeitraum
    {
        public DateTime von;
        public DateTime bis;
    }
}
