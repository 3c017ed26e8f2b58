/*
 * Supplies captions for tools: seven named property constants covering cost centre, costs, plant
 * area and two lead times, and a public static array listing all tool captions.
 */
namespace PPS.Konstanten
{



    /// <summary>
    /// Klasse Konstanten: Enthält relevante Dinge rund um die Konstanten für die Bearbeitung von Werkzeugen
    /// </summary>
    internal sealed class WerkzeugKonstanten
    {
        public const string KST_PROPNAME = "Kostenstelle";
        /// <summary>
        /// Despite the TS and TA names these hold Kosten Bearbeiten and Kosten Rüsten, which differ
        /// from the like-named constants in MaschinenKonstanten.
        /// </summary>
        public const string KOSTEN_TS_PROPNAME = "Kosten Bearbeiten";
        public const string KOSTEN_TA_PROPNAME = "Kosten Rüsten";
        public const string KOSTEN_FIX_PROPNAME = "Fixe Kosten";
        public const string WERKBEREICH_PROPNAME = "Werkbereich";
        public const string VORLAUF_BEREITSTELLUNG_PROPNAME = "Vorlauf Bereitstellung";
        public const string VORLAUF_BESTELLUNG_PROPNAME = "Vorlauf Bestellung";

        /// <summary>
        /// Nummer sits at index 1, between Gelöscht. and Neu angelegt.; the seven constants above
        /// appear in the same order at indices 9 to 15, and Typ, at index 7, is in no other array
        /// here.
        /// </summary>
        public static string[] konstArray = { "Gelöscht.",
                                              "Nummer",
                                              "Neu angelegt.",
                                              "Bezeichnung",
                                              "Matchcode",
                                              "Status",
                                              "Bemerkungen",
                                              "Typ",
                                              "Untertyp",
                                              "Kostenstelle",
                                              "Kosten Bearbeiten",
                                              "Kosten Rüsten",
                                              "Fixe Kosten",
                                              "Werkbereich",
                                              "Vorlauf Bereitstellung",
                                              "Vorlauf Bestellung",
                                              "Bemerkungen",
                                              "Historie-Bemerkungen"
                                              };
    }
}
