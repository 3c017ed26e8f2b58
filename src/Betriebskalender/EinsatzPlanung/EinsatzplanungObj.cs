using System;
using System.Drawing;

using WindowsControlLibrary;

namespace Betriebskalender.EinsatzPlanung
{
    /// <summary>
    /// One scheduling entry, a single shift on one weekday of a given week, carrying the shift
    /// model and history-set IDs it came from, the absence period, the resource's entry and exit
    /// dates and the grid display colour.
    /// </summary>
    public class EinsatzplanungObj
    {
        /// <summary>
        /// hält die Eisatzplanungs-ID
        /// </summary>
        public int ID;
        /// <summary>
        /// enthält die Bezeichnung des Schichtmodells
        /// </summary>
        public string Bezeichnung;
        /// <summary>
        /// enthält die ID des Schichtmodells
        /// </summary>
        public int SchichtModellID;
        /// <summary>
        /// enthält die ID des SchichtModellSets
        /// </summary>
        public int SchichtModellSetID;
        /// <summary>
        /// enthält die ID des SchichtModellHistorySets
        /// </summary>
        public int SchichtModellHistorySetID;
        /// <summary>
        /// enthält die ID der Schicht
        /// </summary>
        public int SchichtID;
        /// <summary>
        /// enthält die Bezeichnungs der Schicht
        /// </summary>
        public string SchichtBezeichnung;
        /// <summary>
        /// entshält die Vollbezeichnung der Schicht
        /// </summary>
        public string SchichtVollBezeichnung = "";
        /// <summary>
        /// enthält den Tooltip Text (Anzahl Mitarbeiter, Abwesenheit zu dieser Zeit, Wartung wegen Betrieb Ja/Nein)
        /// </summary>
        public string ToolTipText;
        /// <summary>
        /// enthält die Wochennummer die für die Berechnung der Einsatzplanung zuständig sind
        /// </summary>
        public int WoNummer;
        /// <summary>
        /// enthält den Wochentags-Index, der dem FenvitoDate.GetWeekday() entspricht
        /// 1 = Mo .... 7 = So
        /// </summary>
        public int WoTag;
        /// <summary>
        /// enthält die ID, die in der SchichtModellHistory zu finden ist
        /// </summary>
        public int BeginWithSchichtID;
        /// <summary>
        /// enthält die Bezeichnung, die in der SchichtModellHistory zu finden ist
        /// </summary>
        public string BeginWithSchichtBezeichnung;
        /// <summary>
        /// hält das Einsatzabwesenheitsdatum
        /// </summary>
        public DateTime AbDatum;
        /// <summary>
        /// hält das Einsatzabwesenheitsdatum
        /// </summary>
        public FenvitoDate BisDatum;

        /// <summary>
        /// hält das Ressourceneintrittsdatum
        /// </summary>
        public FenvitoDate RessEintrittsdatum;
        /// <summary>
        /// hält das Ressourcenaustrittsdatum
        /// </summary>
        public FenvitoDate RessAustrittsdatum;

        /// <summary>
        /// hält den Hintergrundtypen, wenn an Feiertagen gearbeitet wird
        /// True = an Feiertagen wird gearbeitet
        /// False = an Feiertagen wird nicht gearbeitet
        /// </summary>
        public bool ArbeitAnFeiertage;

        /// <summary>
        /// hält die Anzahl der Arbeitswochen
        /// </summary>
        public int WoAnzahl;
        /// <summary>
        /// hält, den Hintergrundtyp für die Anzeige im Grid
        /// </summary>
        public Color Color;

        
        /// <summary>
        /// New entries start with a light yellow grid background. Code that marks holidays,
        /// absences or other states is expected to overwrite Color afterwards.
        /// </summary>
        public EinsatzplanungObj()
        {
            // The field and the type share the name Color. Here the right-hand side binds to
            // System.Drawing.Color, so this assigns a named colour to the field.
            Color = Color.LightYellow;
        }
    }
}
