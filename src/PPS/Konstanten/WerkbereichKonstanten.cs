namespace PPS.Konstanten
{



    /// <summary>
    /// Klasse Konstanten: Enthält relevante Dinge rund um die Konstanten für die Bearbeitung von Werkbereichen
    /// </summary>
    internal sealed class WerkbereichKonstanten
    {
        /// <summary>
        /// Labels for plant area history; both also appear in konstArray.
        /// </summary>
        public const string PROPERTYNAME_BESCHREIBUNG = "Beschreibung";
        public const string PROPERTYNAME_FLAECHENKOSTEN = "Flächenkosten";

        /// <summary>
        /// In this list "Gelöscht." comes before "Neu angelegt.", the reverse of the machine and
        /// pool lists.
        /// </summary>
        public static string[] konstArray = { "Gelöscht.",
                                              "Neu angelegt.",
                                              "Bezeichnung",
                                              "Seriennummer",
                                              "Matchcode",
                                              "Flächenkosten",
                                              "Beschreibung"
                                              };
    }
}
