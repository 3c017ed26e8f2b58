/*
 * Declares the columns of both tables of TechnologieDataSet. For a new table, its constructor
 * calls InitClass, which creates each DataColumn, stores it in the field that the typed row
 * properties and column accessors read, and adds it to the table. The order of the Add calls fixes
 * the column ordinals and the order of elements written to XML.
 */
namespace Import.DataSetKlassen.PPS {

    /// <summary>
    /// The typed DataSet of the FENVITO-Projekt technology import: technology heads (D600) and
    /// their positions (D601), columns named as the reader and TechImportController fill them.
    /// The rest of each table and row class is in TechnologieDataSet.Shell.cs.
    /// </summary>
    [global::System.Serializable()]
    public partial class TechnologieDataSet : global::System.Data.DataSet {

        public partial class TechnologieDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Nummer becomes ordinal 0 and Bemerkung ordinal 5; all six hold strings. A null
            /// expression means each column stores assigned values rather than computing them.
            /// MappingType.Element writes each column as a child element in XML. Adding a second
            /// column with an existing name would throw DuplicateNameException.
            /// </summary>
            private void InitClass() {
                this.columnNummer = new global::System.Data.DataColumn("Nummer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNummer);
                this.columnMatchcode = new global::System.Data.DataColumn("Matchcode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatchcode);
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBezeichnung);
                this.columnLosgroesseEinheit = new global::System.Data.DataColumn("LosgroesseEinheit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLosgroesseEinheit);
                this.columnBearbeiterNummer = new global::System.Data.DataColumn("BearbeiterNummer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBearbeiterNummer);
                this.columnBemerkung = new global::System.Data.DataColumn("Bemerkung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBemerkung);
            }
        }

        public partial class TechnologiePositionDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Menge is this table's only decimal column. TechnologieNummer ties a position to a
            /// head row only by matching values, because no DataRelation or constraint is declared
            /// between the two tables here.
            /// </summary>
            private void InitClass() {
                this.columnTechnologieNummer = new global::System.Data.DataColumn("TechnologieNummer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTechnologieNummer);
                this.columnNummer = new global::System.Data.DataColumn("Nummer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNummer);
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBezeichnung);
                this.columnMenge = new global::System.Data.DataColumn("Menge", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMenge);
                this.columnEinheit = new global::System.Data.DataColumn("Einheit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEinheit);
                this.columnBemerkung = new global::System.Data.DataColumn("Bemerkung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBemerkung);
            }
        }

    }
}
