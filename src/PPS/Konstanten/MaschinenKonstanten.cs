/*
 * Defines the caption texts for machines: two PROPERTYNAME constants, seventeen PROPNAME constants
 * for costs, times, energy use, the assigned asset and the cost centre, and a public static array
 * of all 28 captions. Every constant's text also appears in the array, which adds nine general
 * captions such as the two entries ending in a period, Nummer, Status and Matchcode.
 */
namespace PPS.Konstanten
{

    /// <summary>
    /// Klasse Konstanten: Enthält relevante Dinge rund um die Konstanten für die Bearbeitung von Maschinen
    /// </summary>
    internal sealed class MaschinenKonstanten
    {
        public const string PROPERTYNAME_WERKBEREICH = "Werkbereich";
        public const string PROPERTYNAME_KURZTEXT = "Kurztext";

        /// <summary>
        /// Fixe Kosten is the same text as WerkzeugKonstanten.KOSTEN_FIX_PROPNAME.
        /// </summary>
        public const string KOSTEN_FIX_PROPNAME = "Fixe Kosten";
        /// <summary>
        /// Here the TS and TA constants read Kosten TS and Kosten TA, whereas the same constant
        /// names in WerkzeugKonstanten hold Kosten Bearbeiten and Kosten Rüsten, so equal names do
        /// not mean equal texts across classes.
        /// </summary>
        public const string KOSTEN_TS_PROPNAME = "Kosten TS";
        public const string KOSTEN_TA_PROPNAME = "Kosten TA";
        public const string FBEDARF_PROPNAME = "Flächenbedarf";
        public const string LAUFZEIT_PROPNAME = "Laufzeit";
        public const string RUESTZEIT_PROPNAME = "Rüstzeit";
        public const string BEARBZEIT_PROPNAME = "Bearbeitungszeit";
        public const string STROMRUESTEN_PROPNAME = "Stromverbrauch Rüsten";
        public const string STROMBEARB_PROPNAME = "Stromverbrauch Bearbeiten";
        public const string SONSTKOSTEN_RUESTEN_PROPNAME = "Sonstige Kosten Rüsten";
        public const string SONSTKOSTEN_BEARB_PROPNAME = "Sonstige Kosten Bearbeiten";
        public const string SONSTKOSTEN_FIX_PROPNAME = "Sonstige Kosten Fix";
        public const string INSTANDKOSTEN_PROPNAME = "Instandhaltungskosten";
        /// <summary>
        /// These two texts differ from KOSTEN_TS_PROPNAME and KOSTEN_TA_PROPNAME, so this class
        /// carries two separate captions each for Bearbeiten and Rüsten costs.
        /// </summary>
        public const string KOSTEN_BEARB_PROPNAME = "Kosten beim Bearbeiten";
        public const string KOSTEN_RUEST_PROPNAME = "Kosten beim Rüsten";
        public const string ANLAGENGUT_PROPNAME = "Zugew. Anlagengut";
        public const string KST_PROPNAME = "Kostenstelle";

        /// <summary>
        /// The order does not follow the constants: Werkbereich and Kurztext sit at indices 5 and
        /// 6, Historie-Bemerkungen and Matchcode come between Instandhaltungskosten and Kosten beim
        /// Bearbeiten, and Kostenstelle is last at index 27.
        /// </summary>
        public static string[] konstArray = {   "Neu angelegt.",
                                                "Gelöscht.",
                                                "Nummer",
                                                "Seriennummer",
                                                "Bezeichnung",
                                                "Werkbereich",
                                                "Kurztext",
                                                "Status",
                                                "Fixe Kosten",
                                                "Kosten TS",
                                                "Kosten TA",
                                                "Flächenbedarf",
                                                "Laufzeit",
                                                "Rüstzeit",
                                                "Bearbeitungszeit",
                                                "Stromverbrauch Rüsten",
                                                "Stromverbrauch Bearbeiten",
                                                "Sonstige Kosten Rüsten",
                                                "Sonstige Kosten Bearbeiten",
                                                "Sonstige Kosten Fix",
                                                "Instandhaltungskosten",
                                                "Historie-Bemerkungen",
                                                "Matchcode",
                                                "Kosten beim Bearbeiten",
                                                "Kosten beim Rüsten",
                                                "Untertyp",
                                                "Zugew. Anlagengut",
                                                "Kostenstelle"
                                                };
    }
}
