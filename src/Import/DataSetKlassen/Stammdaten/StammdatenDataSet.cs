/*
 * Builds the column layout of four DataTable types nested in a serializable DataSet: appointments,
 * places, contact addresses and raw-material prices. In each table, InitClass creates its
 * DataColumns, stores each one in a field and appends it to the table's Columns collection. The
 * order of those calls is therefore the ordinal order of the columns, which is what ItemArray and
 * index-based access see. No column gets an expression, so every value is stored rather than
 * computed. Nothing here sets AllowDBNull, which DataColumn leaves at true, so any cell may hold
 * DBNull.
 */
namespace Import.DataSetKlassen.Stammdaten {

    /// <summary>
    /// The typed DataSet of the master-data imports (places, appointments, contact addresses,
    /// raw-material prices): one table per target, its columns named as StammdatenImport reads
    /// them. The rest of each table and row class is in StammdatenDataSet.Shell.cs.
    /// </summary>
    [global::System.Serializable()]
    public partial class StammdatenDataSet : global::System.Data.DataSet {

        public partial class TermineDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Each column is stored in its field and then added, so code that uses the field and
            /// code that looks the column up by name reach the same DataColumn object. The thirteen
            /// Add calls fix the ordinals: Betreff is 0 and Teilnehmertyp is 12. Adding a second
            /// column with an existing name throws DuplicateNameException, so each name must stay
            /// unique within this table.
            /// </summary>
            private void InitClass() {
                // The third argument is the expression, and null makes a plain stored column.
                // MappingType.Element makes WriteXml write the value as a child element named
                // after the column rather than as an attribute.
                this.columnBetreff = new global::System.Data.DataColumn("Betreff", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBetreff);
                this.columnBemerkung = new global::System.Data.DataColumn("Bemerkung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBemerkung);
                // Datum, Uhrzeit and Uhrzeit_Ende are three separate DateTime columns. A value put
                // into Uhrzeit therefore still carries a date part, and only the time part says
                // anything beyond what Datum holds.
                this.columnDatum = new global::System.Data.DataColumn("Datum", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDatum);
                this.columnUhrzeit = new global::System.Data.DataColumn("Uhrzeit", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUhrzeit);
                this.columnUhrzeit_Ende = new global::System.Data.DataColumn("Uhrzeit_Ende", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUhrzeit_Ende);
                // Because the bool columns allow DBNull, each of them has three states: true,
                // false and DBNull, where DBNull means no value was set. Code that reads them must
                // handle the DBNull case separately.
                this.columnErinnerung = new global::System.Data.DataColumn("Erinnerung", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnErinnerung);
                this.columnDatum_der_Erinnerung = new global::System.Data.DataColumn("Datum_der_Erinnerung", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDatum_der_Erinnerung);
                this.columnWarnsignal_der_Erinnerung = new global::System.Data.DataColumn("Warnsignal_der_Erinnerung", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWarnsignal_der_Erinnerung);
                // Dringlichkeit holds an int while Priorität holds free text, so the two columns
                // are kept apart and neither is derived from the other.
                this.columnDringlichkeit = new global::System.Data.DataColumn("Dringlichkeit", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDringlichkeit);
                this.columnPriorität = new global::System.Data.DataColumn("Priorität", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPriorität);
                this.columnErledigt = new global::System.Data.DataColumn("Erledigt", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnErledigt);
                this.columnPeriodisch = new global::System.Data.DataColumn("Periodisch", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriodisch);
                this.columnTeilnehmertyp = new global::System.Data.DataColumn("Teilnehmertyp", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTeilnehmertyp);
            }
        }

        public partial class OrtDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Creates six string columns in the order Ortsname, Postleitzahl, Vorwahl, Bundesland,
            /// Staat, Land, which gives ordinals 0 through 5. Column names only need to be unique
            /// within one table, so Postleitzahl, Bundesland and Land can also appear in the
            /// contact table without any conflict.
            /// </summary>
            private void InitClass() {
                this.columnOrtsname = new global::System.Data.DataColumn("Ortsname", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrtsname);
                // Postleitzahl and Vorwahl are strings rather than numbers, so leading zeros in
                // the imported text are kept as they are.
                this.columnPostleitzahl = new global::System.Data.DataColumn("Postleitzahl", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPostleitzahl);
                this.columnVorwahl = new global::System.Data.DataColumn("Vorwahl", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVorwahl);
                this.columnBundesland = new global::System.Data.DataColumn("Bundesland", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBundesland);
                this.columnStaat = new global::System.Data.DataColumn("Staat", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStaat);
                this.columnLand = new global::System.Data.DataColumn("Land", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLand);
            }
        }

        public partial class KontaktadressenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Creates seventeen columns. Geburtstag is the only one that is not a string, and its
            /// DateTime type means a value must convert to a date before it can be stored. Every
            /// phone number is split into a prefix column followed by a number column:
            /// Telefonvorwahl then Telefon, MobilVorwahl then Mobil, and Faxvorwahl then Fax.
            /// Moving any of these calls changes the ordinal of every column added after it.
            /// </summary>
            private void InitClass() {
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnVorname = new global::System.Data.DataColumn("Vorname", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVorname);
                this.columnGeburtstag = new global::System.Data.DataColumn("Geburtstag", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGeburtstag);
                // Straße, like Priorität above, contains a non-ASCII character. That character is
                // also part of the XML element name written for the column and of the name used
                // for lookups.
                this.columnStraße = new global::System.Data.DataColumn("Straße", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStraße);
                this.columnPostleitzahl = new global::System.Data.DataColumn("Postleitzahl", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPostleitzahl);
                this.columnOrt = new global::System.Data.DataColumn("Ort", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrt);
                this.columnBundesland = new global::System.Data.DataColumn("Bundesland", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBundesland);
                this.columnLand = new global::System.Data.DataColumn("Land", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLand);
                this.columnPostfach = new global::System.Data.DataColumn("Postfach", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPostfach);
                this.columnEmail = new global::System.Data.DataColumn("Email", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEmail);
                this.columnTelefonvorwahl = new global::System.Data.DataColumn("Telefonvorwahl", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTelefonvorwahl);
                this.columnTelefon = new global::System.Data.DataColumn("Telefon", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTelefon);
                this.columnMobilVorwahl = new global::System.Data.DataColumn("MobilVorwahl", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMobilVorwahl);
                this.columnMobil = new global::System.Data.DataColumn("Mobil", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMobil);
                this.columnFaxvorwahl = new global::System.Data.DataColumn("Faxvorwahl", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFaxvorwahl);
                this.columnFax = new global::System.Data.DataColumn("Fax", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFax);
                this.columnNotizen = new global::System.Data.DataColumn("Notizen", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNotizen);
            }
        }

        public partial class RohstoffpreisDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Creates three columns. Wert and ProKilogramm are two independent stored decimals.
            /// Neither one is computed from the other, because both columns are created with a null
            /// expression.
            /// </summary>
            private void InitClass() {
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBezeichnung);
                // Decimal keeps the digits in base ten, so a price such as 0.1 is stored exactly.
                // A double could not represent that value exactly.
                this.columnWert = new global::System.Data.DataColumn("Wert", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWert);
                this.columnProKilogramm = new global::System.Data.DataColumn("ProKilogramm", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProKilogramm);
            }
        }

    }
}
