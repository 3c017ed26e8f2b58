/*
 * Holds the captions for resource pools: two named property constants and a public static array of
 * ten captions that includes both of their texts.
 */
namespace PPS.Konstanten
{

    /// <summary>
    /// Klasse Konstanten: Enthält relevante Dinge rund um die Konstanten für die Bearbeitung von Ressourcen-Pools
    /// </summary>
    internal sealed class PoolKonstanten
    {
        public const string PROPERTYNAME_KALKNACH = "Kalkulation nach";
        public const string PROPERTYNAME_RESSEINPLANEN = "Ress. einplanen";

        /// <summary>
        /// The two constants sit at indices 7 and 8, and Nummer comes last at index 9 rather than
        /// at index 2 as in the worker and machine arrays.
        /// </summary>
        public static string[] konstArray = {   "Neu angelegt.",
                                                "Gelöscht.",
                                                "Matchcode",
                                                "Bezeichnung",
                                                "Bemerkungen",
                                                "Status",
                                                "Untertyp",
                                                "Kalkulation nach",
                                                "Ress. einplanen",
                                                "Nummer"
                                                };
    }
}
