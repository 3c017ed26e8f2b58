namespace PPS.Konstanten
{



    /// <summary>
    /// Klasse Konstanten: Enthält relevante Dinge rund um die Konstanten für die Bearbeitung von Gruppen von Arbeitskräften
    /// </summary>
    internal sealed class ArbeitskraftGruppeKonstanten
    {
        /// <summary>
        /// Only this label has its own constant; the others exist only in konstArray.
        /// </summary>
        public const string SPEZIFIKATION_PROPNAME = "Spezifikation";

        /// <summary>
        /// Group history labels. Deleted is at index 0 and created at index 1.
        /// </summary>
        public static string[] konstArray = { "Gelöscht.",
                                              "Neu angelegt.",
                                              "Nummer",
                                              "Spezifikation",
                                              "Matchcode",
                                              "Status",
                                              "Bemerkungen"
                                              };
    }
}
