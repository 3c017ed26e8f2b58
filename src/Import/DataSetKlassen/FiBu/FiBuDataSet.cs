/*
 * Defines the column layout of four DataTables: cost centres, general-ledger accounts, tax keys
 * and payment terms. Each table gets its layout from a private InitClass, which creates typed
 * DataColumns and adds each one to the table's column collection as soon as it is created. Every
 * column stores its values rather than computing them from an expression, and each holds int,
 * string, decimal or DateTime values. The order in which columns are added sets each column's
 * ordinal, so code that reads cells by index depends on that order. Code that reads cells by name
 * depends on the exact strings given here.
 */
namespace Import.DataSetKlassen.FiBu {

    /// <summary>
    /// The typed DataSet of the FiBu master-data imports (cost centres, general-ledger accounts,
    /// tax keys, payment terms): one table per target, its columns named as FiBuImport reads
    /// them. The rest of each table and row class is in FiBuDataSet.Shell.cs.
    /// </summary>
    [global::System.Serializable()]
    public partial class FiBuDataSet : global::System.Data.DataSet {

        public partial class KostenstelleDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Builds the cost-centre layout of nine columns, so Nummer ends up at ordinal 0 and
            /// Lohnkostenzuschlagssatz at ordinal 8.
            /// </summary>
            private void InitClass() {
                // The null third argument means the column has no expression, so its values are
                // stored, not computed. MappingType.Element makes WriteXml write the column as a
                // child element of each row. Every column below is built the same way.
                this.columnNummer = new global::System.Data.DataColumn("Nummer", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNummer);
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBezeichnung);
                // The column name is this exact string, including the parentheses, and a lookup by
                // name has to pass the same text. The field keeps typed access independent of that
                // string.
                this.column_Kostenträger__Typ_ = new global::System.Data.DataColumn("(Kostenträger)Typ)", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.column_Kostenträger__Typ_);
                this.columnBeschreibung = new global::System.Data.DataColumn("Beschreibung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBeschreibung);
                // Plan figures, the opening value and the surcharge rate are decimal, so amounts
                // keep exact base-10 digits. A value that cannot be converted to decimal is
                // rejected when it is set.
                this.columnPlan_gesamt = new global::System.Data.DataColumn("Plan_gesamt", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlan_gesamt);
                this.columnPlan_aktuelles_Jahr = new global::System.Data.DataColumn("Plan_aktuelles_Jahr", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlan_aktuelles_Jahr);
                this.columnPlan_Vorjahr = new global::System.Data.DataColumn("Plan_Vorjahr", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlan_Vorjahr);
                this.columnEröffnungswert = new global::System.Data.DataColumn("Eröffnungswert", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEröffnungswert);
                this.columnLohnkostenzuschlagssatz = new global::System.Data.DataColumn("Lohnkostenzuschlagssatz", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLohnkostenzuschlagssatz);
            }
        }

        public partial class SachkontoDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Builds the general-ledger account layout of twelve columns. Kontonummer, Bilanz1,
            /// Bilanz2, BWA, GuV and Kontoklasse are int columns, so an absent value is held as
            /// DBNull, not as 0.
            /// </summary>
            private void InitClass() {
                this.columnKontonummer = new global::System.Data.DataColumn("Kontonummer", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKontonummer);
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBezeichnung);
                this.columnBilanz1 = new global::System.Data.DataColumn("Bilanz1", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBilanz1);
                this.columnBilanz2 = new global::System.Data.DataColumn("Bilanz2", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBilanz2);
                this.columnBWA = new global::System.Data.DataColumn("BWA", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBWA);
                // Plan_Jahr and Plan_Monat sit at ordinals 5 and 6, between the int columns BWA
                // and GuV.
                this.columnPlan_Jahr = new global::System.Data.DataColumn("Plan_Jahr", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlan_Jahr);
                this.columnPlan_Monat = new global::System.Data.DataColumn("Plan_Monat", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlan_Monat);
                this.columnGuV = new global::System.Data.DataColumn("GuV", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGuV);
                this.columnBuchungstext = new global::System.Data.DataColumn("Buchungstext", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBuchungstext);
                // This is the only DateTime column in the four tables.
                this.columnDatum_des_Letzten_Umsatzes = new global::System.Data.DataColumn("Datum_des_Letzten_Umsatzes", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDatum_des_Letzten_Umsatzes);
                this.columnKontoklasse = new global::System.Data.DataColumn("Kontoklasse", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKontoklasse);
                // In this table the tax key number is a string, while the tax-key table below
                // declares a column of the same name as int. Matching rows across the two tables
                // therefore needs a conversion, for example "9" here against 9 there.
                this.columnSteuerschlüsselnummer = new global::System.Data.DataColumn("Steuerschlüsselnummer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSteuerschlüsselnummer);
            }
        }

        public partial class SteuerschlüsselDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Builds the tax-key layout of five columns. Bezeichnung is the only string column,
            /// Steuersatz the only decimal one, and the other three are int.
            /// </summary>
            private void InitClass() {
                // The number comes first, at ordinal 0, as in the cost-centre and account tables.
                this.columnSteuerschlüsselnummer = new global::System.Data.DataColumn("Steuerschlüsselnummer", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSteuerschlüsselnummer);
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBezeichnung);
                this.columnSteuerschlüsselart = new global::System.Data.DataColumn("Steuerschlüsselart", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSteuerschlüsselart);
                this.columnDatev = new global::System.Data.DataColumn("Datev", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDatev);
                this.columnSteuersatz = new global::System.Data.DataColumn("Steuersatz", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSteuersatz);
            }
        }

        public partial class ZahlungsbedingungDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Builds the payment-terms layout of eight columns. Unlike the other three tables, it
            /// starts with three string columns and has no numeric column at ordinal 0.
            /// </summary>
            private void InitClass() {
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBezeichnung);
                this.columnBeschreibung = new global::System.Data.DataColumn("Beschreibung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBeschreibung);
                this.columnMatchcode = new global::System.Data.DataColumn("Matchcode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatchcode);
                // From here int day counts and decimal rates alternate. Netto_Tage sits at ordinal
                // 3, Skonto_Satz1 at 4 and Skonto_Tage at 5.
                this.columnNetto_Tage = new global::System.Data.DataColumn("Netto_Tage", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNetto_Tage);
                this.columnSkonto_Satz1 = new global::System.Data.DataColumn("Skonto_Satz1", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSkonto_Satz1);
                this.columnSkonto_Tage = new global::System.Data.DataColumn("Skonto_Tage", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSkonto_Tage);
                // Skonto_Satz2 at ordinal 6 and Skonto_Tage2 at ordinal 7 form the second
                // rate-and-days pair, mirroring the first.
                this.columnSkonto_Satz2 = new global::System.Data.DataColumn("Skonto_Satz2", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSkonto_Satz2);
                // This is the last column added, so it has the highest ordinal, 7. A column added
                // after it would take ordinal 8 and leave the earlier ordinals unchanged.
                this.columnSkonto_Tage2 = new global::System.Data.DataColumn("Skonto_Tage2", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSkonto_Tage2);
            }
        }

    }
}
