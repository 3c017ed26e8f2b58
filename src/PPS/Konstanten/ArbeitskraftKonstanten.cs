/*
 * Holds the fixed texts for single workers: four named property captions plus a public static
 * array of all 13 captions, starting with the two entries that end in a period.
 */
namespace PPS.Konstanten
{

    /// <summary>
    /// Klasse Konstanten: Enthält relevante Dinge rund um die Konstanten für die Bearbeitung von Einzelarbeitskräften
    /// </summary>
    internal sealed class ArbeitskraftKonstanten
    {
        public const string TEAM_PROPNAME = "Gruppe";
        public const string LOHNKOSTEN_PROPNAME = "Lohnkosten";
        /// <summary>
        /// Kostenstelle and Werkbereich are the same texts as the like-named constants in
        /// MaschinenKonstanten and WerkzeugKonstanten.
        /// </summary>
        public const string KST_PROPNAME = "Kostenstelle";
        public const string WERKBEREICH_PROPNAME = "Werkbereich";

        /// <summary>
        /// The last four entries, indices 9 to 12, repeat the four constants above in the same
        /// order, so renaming a caption means editing both places.
        /// </summary>
        public static string[] konstArray = { "Neu angelegt.",
                                              "Gelöscht.",
                                              "Nummer",
                                              "Bezeichnung",
                                              "Matchcode",
                                              "Status",
                                              "Untertyp",
                                              "Bemerkungen",
                                              "Historie-Bemerkungen",
                                              "Gruppe",
                                              "Lohnkosten",
                                              "Kostenstelle",
                                              "Werkbereich"
                                              };
    }
}
