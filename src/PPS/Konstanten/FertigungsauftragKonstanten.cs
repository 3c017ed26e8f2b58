/*
 * Gathers the literal texts for production orders: a status key, one message for creation and one
 * for a change, and a set of property captions for status messages.
 */
namespace PPS.Konstanten
{

    /// <summary>
    /// Klasse Konstanten: Enthält relevante Dinge rund um die Konstanten für die Bearbeitung eines Fertigungsauftrages
    /// </summary>
    internal sealed class FertigungsauftragKonstanten
    {
        public const string STATUS = "Status";

        /// <summary>
        /// Both messages share the same leading word and differ only in the last word, so only that
        /// final word tells them apart.
        /// </summary>
        public const string ANGELEGT_MESSAGE = "Fertigungsauftrag angelegt";
        public const string GEÄNDERT_MESSAGE = "Fertigungsauftrag geändert";

        //Konstanten in der Nachrichten-Tabelle für den "Status"
        public const string PROPERTYNAME_SOLLMENGE = "Sollmenge";
        public const string PROPERTYNAME_ZUSATZMENGE = "Zusatzmenge";
        public const string PROPERTYNAME_ARBEITSGANGGEÄNDERT = "Arbeitsgang";
        public const string PROPERTYNAME_RESSOURCE = "Ressource";
        public const string PROPERTYNAME_MATERIAL = "Material";
        public const string PROPERTYNAME_BAUGRUPPE = "Baugruppe";
        public const string PROPERTYNAME_EIGENLEISTUNG = "Eigenleistung";
        public const string PROPERTYNAME_FERTIGUNGELÖSCHT = "Fertigungsauftrag gelöscht";
        /// <summary>
        /// This text ends in erstellt while ANGELEGT_MESSAGE ends in angelegt, so the two constants
        /// hold different strings and cannot stand in for each other.
        /// </summary>
        public const string PROPERTYNAME_FERTIGUNGERSTELLT = "Fertigungsauftrag erstellt";
        public const string PROPERTYNAME_FASTART = "Fertigungsauftrag-Start";
        public const string PROPERTYNAME_FAENDE = "Fertigungsauftrag-Ende";
        public const string PROPERTYNAME_EINSTEUERNBIS = "Fertigungsauftrag Einsteurn Bis";
        public const string PROPERTYNAME_MENGEBZLAUSSCHUSS = "Ausschuss";
    }
}
