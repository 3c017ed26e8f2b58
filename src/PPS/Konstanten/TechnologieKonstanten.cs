/*
 * Collects the names for technology records: a table name with its column names, status and
 * message texts, a history table with its id column, and property captions. Like
 * FertigungsauftragKonstanten it has no caption array.
 */
namespace PPS.Konstanten
{

    internal sealed class TechnologieKonstanten
    {
        public const string TABLENAME = "technologie";

        /// <summary>
        /// The column texts differ from the PROPERTYNAME captions further down, e.g. the number
        /// column is ATECHNOLOGIENUMMER while its caption is Technologienummer.
        /// </summary>
        public const string TECHNOLOGIEID = "TECHNOLOGIEID";
        public const string TECHNOLOGIENUMMER = "ATECHNOLOGIENUMMER";
        public const string BEZEICHNUNG = "ABEZEICHNUNG";
        public const string GEÄNDERTAM = "DATEVERAENDERTAM";
        public const string ANGELEGTAM = "DATEANGELEGTAM";
        public const string SUCHBEGRIFF = "ASUCHBEGRIFF";
        public const string LOSGRÖßE = "FPLOSGROESSE";
        public const string LOSGRÖßEEINHEIT = "FPLOSGROESSEWE";
        public const string ISOID = "ISOID";
        public const string STATUS = "eSTATUS";
        public const string BESCHREIBUNG = "ABESCHREIBUNG";

        public const string ANGELEGT_MESSAGE = "Technologie angelegt";
        public const string GEÄNDERT_MESSAGE = "Technologie geändert";
        /// <summary>
        /// Texts that the constant names pair with a true and a false status.
        /// </summary>
        public const string STATUS_TRUE = "freigeschaltet";
        public const string STATUS_FALSE = "gesperrt";

        //Tabellenkonstanten der Eigentlichen Tabelle "TechnologieHistory"
        public const string EXT_HISTORY_TABLENAME = "TechnologieHistory";
        /// <summary>
        /// Same text as TECHNOLOGIEID, so both tables name their id column identically.
        /// </summary>
        public const string EXT_HISTORY_TECHNOLOGIEID = "TECHNOLOGIEID";

        //Konstanten in der Nachrichten-Tabelle für den "Status"
        public const string PROPERTYNAME_NUMMER = "Technologienummer";
        public const string PROPERTYNAME_BEZEICHNUNG = "Bezeichnung";
        public const string PROPERTYNAME_SUCHBEGRIFF = "Suchbegriff";
        public const string PROPERTYNAME_BESCHREIBUNG = "Beschreibung";
        public const string PROPERTYNAME_ENDPRODUKT = "Baugruppennummer";
        public const string PROPERTYNAME_ISO = "ISO-Nummer";
        public const string PROPERTYNAME_STATUS = "Technologiestatus";
        public const string PROPERTYNAME_LOSGRÖßE = "Losgröße";
        public const string LANGTEXTID = "LangtextID";
    }
}
