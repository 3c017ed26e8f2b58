/*
 * Defines the typed data set WaWiDataSet, with two nested tables in this part. The Artikel table
 * passes row deletions on as a typed event, removes rows, and tells XML serialization its shape:
 * an optional inline XSD followed by one diffgram element. The Lieferanten table keeps one cached
 * DataColumn field per column. InitVars fills these fields by looking up each column by its name
 * in the table, and the public ...Column properties only return them. The serialization
 * constructor and Clone both end up with new column objects, so both re-run InitVars to keep the
 * fields in step; rows are added from a prepared LieferantenRow or from positional values, and
 * looked up through the primary key.
 */
namespace Import.DataSetKlassen.WaWi {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("WaWiDataSet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class WaWiDataSet : global::System.Data.DataSet {
        
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class ArtikelDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Runs the base handling first, so handlers of the untyped RowDeleting event see the
            /// row before those of ArtikelRowDeleting. RowDeleting comes before the row is marked
            /// Deleted, so subscribers can still read its current values. The typed event is raised
            /// only when it has subscribers, and it carries the same row cast to ArtikelRow
            /// together with the original action.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ArtikelRowDeleting != null)) {
                    this.ArtikelRowDeleting(this, new ArtikelRowChangeEvent(((ArtikelRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// DataRowCollection.Remove takes the row out of the table at once. This differs from
            /// DataRow.Delete, which only marks the row Deleted, so a removed row leaves no pending
            /// deletion behind for later change tracking.
            /// </summary>
            public void RemoveArtikelRow(ArtikelRow row) {
                this.Rows.Remove(row);
            }
            
            /// <summary>
            /// XmlSerializer calls this through the XmlSchemaProviderAttribute on the class to get
            /// the schema type for an ArtikelDataTable member. The result is a complex type whose
            /// content is a sequence of two wildcards plus two fixed attributes. As a side effect,
            /// xs may gain the whole data set schema.
            /// </summary>
            public new static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                // A fresh data set is built only to read its schema and its Namespace, so each
                // call pays for a full WaWiDataSet construction.
                WaWiDataSet ds = new WaWiDataSet();
                // The whole data set schema is added once to the caller's schema set, so the table
                // type can refer to the element definitions it contains.
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                // The check is by target namespace alone: if xs already holds any schema for that
                // namespace, this one is not added, even if it differs.
                if (!xs.Contains(dsSchema.TargetNamespace)) {
                    xs.Add(dsSchema);
                }
                // First wildcard: elements from the XSD namespace, zero to unbounded times, so an
                // inline schema may come before the data or be left out entirely.
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                // XmlSchemaParticle uses decimal.MaxValue to stand for maxOccurs="unbounded".
                any1.MaxOccurs = decimal.MaxValue;
                // Lax processing validates a wildcard element only when a declaration for it is
                // known, and skips it otherwise.
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                // Second wildcard: exactly one element from the diffgram namespace (MinOccurs 1,
                // default MaxOccurs 1), which carries the rows together with their change state.
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                // The two fixed attributes pin the values each instance must carry: the data set's
                // namespace and the table type name "ArtikelDataTable".
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "ArtikelDataTable";
                type.Attributes.Add(attribute2);
                // Items in a sequence must appear in the order they were added, so the optional
                // schema comes before the diffgram.
                type.Particle = sequence;
                return type;
            }
        }
        
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class LieferantenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Cached column references, one per column, each set only by InitVars. A field stays
            /// null until InitVars finds a column of the matching name. Several fields bind to
            /// column names that differ from their own, so InitVars, not the field name, is where
            /// each link is made.
            /// </summary>
            private global::System.Data.DataColumn columnLieferantennummer;

            private global::System.Data.DataColumn columnMatchCode;

            private global::System.Data.DataColumn columnFirmenbezeichnung1;
            
            private global::System.Data.DataColumn columnFirmenbezeichnung2;
            
            private global::System.Data.DataColumn columnStraße;
            
            private global::System.Data.DataColumn columnHausnummer;

            private global::System.Data.DataColumn columnPostleitzahl;
            
            private global::System.Data.DataColumn columnOrt;
            
            private global::System.Data.DataColumn columnBundesland;
            
            private global::System.Data.DataColumn columnLand;
            
            private global::System.Data.DataColumn columnPostfach;

            private global::System.Data.DataColumn columnAnsprechpartner;
            
            private global::System.Data.DataColumn columnLieferAnsprechpartner;
            
            private global::System.Data.DataColumn columnLieferStraße;
            
            private global::System.Data.DataColumn columnLieferHausnummer;
            
            private global::System.Data.DataColumn columnLieferPLZ;
            
            private global::System.Data.DataColumn columnLieferOrt;
            
            private global::System.Data.DataColumn columnLieferLand;
            
            private global::System.Data.DataColumn columnLieferEmail;
            
            private global::System.Data.DataColumn columnTelefonvorwahl;
            
            private global::System.Data.DataColumn columnTelefon;
            
            private global::System.Data.DataColumn columnFaxvorwahl;
            
            private global::System.Data.DataColumn columnFax;
            
            private global::System.Data.DataColumn columnKontonummer;
            
            private global::System.Data.DataColumn columnSteuernummer;

            private global::System.Data.DataColumn columnKostenstelle;

            private global::System.Data.DataColumn columnBLZ;

            private global::System.Data.DataColumn columnBankname;
            
            private global::System.Data.DataColumn columnBankSwift;
            
            private global::System.Data.DataColumn columnIBAN;
            
            private global::System.Data.DataColumn columnNotizen;

            private global::System.Data.DataColumn columnEmail;
            
            private global::System.Data.DataColumn columnWeb;
            
            private global::System.Data.DataColumn columnEigeneNummer;

            private global::System.Data.DataColumn columnUST;

            private global::System.Data.DataColumn columnFracht_Hausnummer;

            private global::System.Data.DataColumn columnFracht_Postleitzahl;

            private global::System.Data.DataColumn columnFrach_Straße;

            private global::System.Data.DataColumn columnLieferzeit;

            private global::System.Data.DataColumn columnLieferbedingung;

            private global::System.Data.DataColumn columnZahlungsbedingung;

            private global::System.Data.DataColumn columnZBedNetto;

            private global::System.Data.DataColumn columnZBedSSatz1;

            private global::System.Data.DataColumn columnZBedSSatz2;

            private global::System.Data.DataColumn columnZBedSTage1;

            private global::System.Data.DataColumn columnZBedSTage2;
            
            private global::System.Data.DataColumn columnBetreuerVollname;
            
            private global::System.Data.DataColumn columnBetreuerVorname;
            
            private global::System.Data.DataColumn columnBetreuerNachname;
            
            private global::System.Data.DataColumn columnBetreuerPersonalnummer;
            
            private global::System.Data.DataColumn columnTelefonMobilVorwahl;
            
            private global::System.Data.DataColumn columnTelefonMobil;
            
            private global::System.Data.DataColumn columnGruppe;
            
            private global::System.Data.DataColumn columnKreditlimit;
            
            private global::System.Data.DataColumn columnMindestbestellwert;
            
            private global::System.Data.DataColumn columnAnsprechpartnerID;
            
            private global::System.Data.DataColumn columnWährung;
            
            /// <summary>
            /// Sets the table name first, then runs InitClass between BeginInit and EndInit. This
            /// way the table treats all setup done in InitClass as one initialization block,
            /// completed by EndInit.
            /// </summary>
            public LieferantenDataTable() {
                this.TableName = "Lieferanten";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            /// Takes over the table-level settings of an existing table, but copies neither its
            /// columns nor its rows. The column fields are not set here; they stay null until
            /// InitVars runs. table.DataSet must not be null, because three of the checks read from
            /// it.
            /// </summary>
            internal LieferantenDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                // Case sensitivity, locale and namespace are set only when the source table
                // differs from its data set. A table that merely inherits these from the data set
                // therefore keeps inheriting them, instead of getting a fixed copy.
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by name. A source table on "de-DE" inside a data set on
                // "en-US" gets its own Locale; if both are on "de-DE", Locale is left unset.
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                // Prefix and MinimumCapacity are copied in every case, without comparing them to
                // the data set.
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            /// <summary>
            /// The base constructor rebuilds the columns from the serialized data, so InitVars must
            /// follow to bind the fields to those new column objects. Without it, every ...Column
            /// property would return null.
            /// </summary>
            protected LieferantenDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            /// <summary>
            /// Like every ...Column property below, this returns the field set by InitVars. It is
            /// null before InitVars has run, or when the table has no column of the matching name.
            /// </summary>
            public global::System.Data.DataColumn LieferantennummerColumn {
                get {
                    return this.columnLieferantennummer;
                }
            }
            
            public global::System.Data.DataColumn StraßeColumn {
                get {
                    return this.columnStraße;
                }
            }
            
            public global::System.Data.DataColumn PostleitzahlColumn {
                get {
                    return this.columnPostleitzahl;
                }
            }
            
            public global::System.Data.DataColumn OrtColumn {
                get {
                    return this.columnOrt;
                }
            }
            
            public global::System.Data.DataColumn BundeslandColumn {
                get {
                    return this.columnBundesland;
                }
            }
            
            public global::System.Data.DataColumn LandColumn {
                get {
                    return this.columnLand;
                }
            }
            
            public global::System.Data.DataColumn PostfachColumn {
                get {
                    return this.columnPostfach;
                }
            }
            
            public global::System.Data.DataColumn AnsprechpartnerColumn {
                get {
                    return this.columnAnsprechpartner;
                }
            }
            
            public global::System.Data.DataColumn LieferAnsprechpartnerColumn {
                get {
                    return this.columnLieferAnsprechpartner;
                }
            }
            
            public global::System.Data.DataColumn LieferStraßeColumn {
                get {
                    return this.columnLieferStraße;
                }
            }
            
            public global::System.Data.DataColumn LieferHausnummerColumn {
                get {
                    return this.columnLieferHausnummer;
                }
            }
            
            public global::System.Data.DataColumn LieferPLZColumn {
                get {
                    return this.columnLieferPLZ;
                }
            }
            
            public global::System.Data.DataColumn LieferOrtColumn {
                get {
                    return this.columnLieferOrt;
                }
            }
            
            public global::System.Data.DataColumn LieferLandColumn {
                get {
                    return this.columnLieferLand;
                }
            }
            
            public global::System.Data.DataColumn LieferEmailColumn {
                get {
                    return this.columnLieferEmail;
                }
            }
            
            public global::System.Data.DataColumn TelefonvorwahlColumn {
                get {
                    return this.columnTelefonvorwahl;
                }
            }
            
            public global::System.Data.DataColumn TelefonColumn {
                get {
                    return this.columnTelefon;
                }
            }
            
            public global::System.Data.DataColumn FaxvorwahlColumn {
                get {
                    return this.columnFaxvorwahl;
                }
            }
            
            public global::System.Data.DataColumn FaxColumn {
                get {
                    return this.columnFax;
                }
            }
            
            public global::System.Data.DataColumn KontonummerColumn {
                get {
                    return this.columnKontonummer;
                }
            }
            
            public global::System.Data.DataColumn SteuernummerColumn {
                get {
                    return this.columnSteuernummer;
                }
            }
            
            public global::System.Data.DataColumn KostenstelleColumn {
                get {
                    return this.columnKostenstelle;
                }
            }
            
            public global::System.Data.DataColumn BLZColumn {
                get {
                    return this.columnBLZ;
                }
            }
            
            public global::System.Data.DataColumn BanknameColumn {
                get {
                    return this.columnBankname;
                }
            }
            
            public global::System.Data.DataColumn BankSwiftColumn {
                get {
                    return this.columnBankSwift;
                }
            }
            
            public global::System.Data.DataColumn IBANColumn {
                get {
                    return this.columnIBAN;
                }
            }
            
            public global::System.Data.DataColumn NotizenColumn {
                get {
                    return this.columnNotizen;
                }
            }
            
            public global::System.Data.DataColumn EmailColumn {
                get {
                    return this.columnEmail;
                }
            }
            
            public global::System.Data.DataColumn WebColumn {
                get {
                    return this.columnWeb;
                }
            }
            
            public global::System.Data.DataColumn MatchCodeColumn {
                get {
                    return this.columnMatchCode;
                }
            }

            public global::System.Data.DataColumn HausnummerColumn {
                get {
                    return this.columnHausnummer;
                }
            }
            
            public global::System.Data.DataColumn LieferbedingungColumn {
                get {
                    return this.columnLieferbedingung;
                }
            }

            public global::System.Data.DataColumn ZahlungsbedingungColumn {
                get {
                    return this.columnZahlungsbedingung;
                }
            }

            public global::System.Data.DataColumn ZBedNettoColumn {
                get {
                    return this.columnZBedNetto;
                }
            }

            public global::System.Data.DataColumn ZBedSSatz1Column {
                get {
                    return this.columnZBedSSatz1;
                }
            }

            public global::System.Data.DataColumn ZBedSSatz2Column {
                get {
                    return this.columnZBedSSatz2;
                }
            }

            public global::System.Data.DataColumn ZBedSTage1Column {
                get {
                    return this.columnZBedSTage1;
                }
            }

            public global::System.Data.DataColumn ZBedSTage2Column {
                get {
                    return this.columnZBedSTage2;
                }
            }
            
            public global::System.Data.DataColumn BetreuerVollnameColumn {
                get {
                    return this.columnBetreuerVollname;
                }
            }
            
            public global::System.Data.DataColumn BetreuerVornameColumn {
                get {
                    return this.columnBetreuerVorname;
                }
            }
            
            public global::System.Data.DataColumn BetreuerNachnameColumn {
                get {
                    return this.columnBetreuerNachname;
                }
            }
            
            public global::System.Data.DataColumn BetreuerPersonalnummerColumn {
                get {
                    return this.columnBetreuerPersonalnummer;
                }
            }
            
            public global::System.Data.DataColumn TelefonMobilVorwahlColumn {
                get {
                    return this.columnTelefonMobilVorwahl;
                }
            }
            
            public global::System.Data.DataColumn TelefonMobilColumn {
                get {
                    return this.columnTelefonMobil;
                }
            }
            
            public global::System.Data.DataColumn GruppeColumn {
                get {
                    return this.columnGruppe;
                }
            }
            
            public global::System.Data.DataColumn KreditlimitColumn {
                get {
                    return this.columnKreditlimit;
                }
            }
            
            public global::System.Data.DataColumn MindestbestellwertColumn {
                get {
                    return this.columnMindestbestellwert;
                }
            }
            
            public global::System.Data.DataColumn WährungColumn {
                get {
                    return this.columnWährung;
                }
            }

            public global::System.Data.DataColumn Fracht_HausnummerColumn {
                get {
                    return this.columnFracht_Hausnummer;
                }
            }

            public global::System.Data.DataColumn Fracht_PostleitzahlColumn {
                get {
                    return this.columnFracht_Postleitzahl;
                }
            }

            public global::System.Data.DataColumn Frach_StraßeColumn {
                get {
                    return this.columnFrach_Straße;
                }
            }

            public global::System.Data.DataColumn LieferzeitColumn {
                get {
                    return this.columnLieferzeit;
                }
            }

            public global::System.Data.DataColumn USTColumn {
                get {
                    return this.columnUST;
                }
            }

            public global::System.Data.DataColumn EigeneNummerColumn {
                get {
                    return this.columnEigeneNummer;
                }
            }
            
            public global::System.Data.DataColumn Firmenbezeichnung1Column {
                get {
                    return this.columnFirmenbezeichnung1;
                }
            }

            public global::System.Data.DataColumn Firmenbezeichnung2Column {
                get {
                    return this.columnFirmenbezeichnung2;
                }
            }
            
            public global::System.Data.DataColumn AnsprechpartnerIDColumn {
                get {
                    return this.columnAnsprechpartnerID;
                }
            }
            
            /// <summary>
            /// Browsable(false) hides Count from property grids. It returns Rows.Count, which still
            /// includes rows marked Deleted until AcceptChanges removes them.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Casts the row at the given position. Rows marked Deleted are returned too, and an
            /// index outside 0 to Count-1 throws.
            /// </summary>
            public LieferantenRow this[int index] {
                get {
                    return ((LieferantenRow)(this.Rows[index]));
                }
            }

            public event LieferantenRowChangeEventHandler LieferantenRowChanging;
            
            public event LieferantenRowChangeEventHandler LieferantenRowChanged;
            
            public event LieferantenRowChangeEventHandler LieferantenRowDeleting;
            
            public event LieferantenRowChangeEventHandler LieferantenRowDeleted;

            /// <summary>
            /// The row should come from this table's NewRow and must not already be in a table.
            /// Rows.Add checks constraints and throws if the row belongs to another table or breaks
            /// a constraint.
            /// </summary>
            public void AddLieferantenRow(LieferantenRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Builds a row from positional values: NewRow creates a detached row, ItemArray fills
            /// it, and Rows.Add attaches it. The int and decimal parameters cannot be left out, so
            /// a caller who wants DBNull in those columns has to fill a NewRow by hand and use the
            /// single-argument overload.
            /// </summary>
            public LieferantenRow AddLieferantenRow(string Lieferantennummer, string MatchCode, string Firmenbezeichnung1, string Firmenbezeichnung2, string Straße, string Hausnummer, string Postleitzahl, string Ort, string Bundesland, string Land, string Postfach, string Ansprechpartner, string LieferAnsprechpartner, string LieferStraße, string LieferHausnummer, string LieferPLZ, string LieferOrt, string LieferLand, string LieferEmail, string Telefonvorwahl, string Telefon, string Faxvorwahl, string Fax, string Kontonummer, string BLZ, string Bankname, string BankSwift, string IBAN, string Notizen, string Email, string Web, string EigeneNummer, string UST, string Steuernummer, string Fracht_Hausnummer, string Fracht_Postleitzahl, string Frach_Straße, string Lieferzeit, string Lieferbedingung, string Zahlungsbedingung, string ZBedNetto, string ZBedSSatz1, string ZBedSSatz2, string ZBedSTage1, string ZBedSTage2, string Kostenstelle, string BetreuerVollname, string BetreuerVorname, string BetreuerNachname, int BetreuerPersonalnummer, string TelefonMobilVorwahl, string TelefonMobil, string Gruppe, decimal Kreditlimit, decimal Mindestbestellwert, int AnsprechpartnerID, string Währung) {
                LieferantenRow rowLieferantenRow = ((LieferantenRow)(this.NewRow()));
                // ItemArray assigns by position: element i goes to the column at ordinal i, so
                // this list must match the table's column order. It follows the order in which
                // InitVars lists the columns, not the order of the fields; for example,
                // Steuernummer comes after UST, and Kostenstelle after ZBedSTage2. The first
                // argument lands in ordinal 0 and Währung in the last.
                object[] columnValuesArray = new object[] {
                        Lieferantennummer,
                        MatchCode,
                        Firmenbezeichnung1,
                        Firmenbezeichnung2,
                        Straße,
                        Hausnummer,
                        Postleitzahl,
                        Ort,
                        Bundesland,
                        Land,
                        Postfach,
                        Ansprechpartner,
                        LieferAnsprechpartner,
                        LieferStraße,
                        LieferHausnummer,
                        LieferPLZ,
                        LieferOrt,
                        LieferLand,
                        LieferEmail,
                        Telefonvorwahl,
                        Telefon,
                        Faxvorwahl,
                        Fax,
                        Kontonummer,
                        BLZ,
                        Bankname,
                        BankSwift,
                        IBAN,
                        Notizen,
                        Email,
                        Web,
                        EigeneNummer,
                        UST,
                        Steuernummer,
                        Fracht_Hausnummer,
                        Fracht_Postleitzahl,
                        Frach_Straße,
                        Lieferzeit,
                        Lieferbedingung,
                        Zahlungsbedingung,
                        ZBedNetto,
                        ZBedSSatz1,
                        ZBedSSatz2,
                        ZBedSTage1,
                        ZBedSTage2,
                        Kostenstelle,
                        BetreuerVollname,
                        BetreuerVorname,
                        BetreuerNachname,
                        BetreuerPersonalnummer,
                        TelefonMobilVorwahl,
                        TelefonMobil,
                        Gruppe,
                        Kreditlimit,
                        Mindestbestellwert,
                        AnsprechpartnerID,
                        Währung};
                // Setting ItemArray on the still detached row converts each value to its column's
                // type. A value that cannot be converted throws here, before the row is added.
                rowLieferantenRow.ItemArray = columnValuesArray;
                // Add attaches the row and checks constraints such as the primary key. If it
                // throws, the row stays detached and the table is unchanged.
                this.Rows.Add(rowLieferantenRow);
                return rowLieferantenRow;
            }

            /// <summary>
            /// Rows.Find works only when the table has a primary key, and throws
            /// MissingPrimaryKeyException otherwise; it returns null when no row matches. The int
            /// is wrapped as a one-element key, so 1001 becomes { 1001 }, and the key must
            /// therefore consist of exactly one column.
            /// </summary>
            public LieferantenRow FindByLieferantennummer(int Lieferantennummer) {
                return ((LieferantenRow)(this.Rows.Find(new object[] {
                            Lieferantennummer})));
            }
            
            /// <summary>
            /// Enumerates the untyped DataRow objects, including rows marked Deleted, so callers
            /// cast each one to LieferantenRow themselves.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// base.Clone copies the schema but no rows, and the copy gets column objects of its
            /// own. InitVars is therefore re-run to bind the copy's fields to the copy's columns by
            /// name, not to this table's.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                LieferantenDataTable cln = ((LieferantenDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// DataTable calls this whenever it needs a new table of the same type, as in Clone.
            /// This makes the copy a LieferantenDataTable, so the cast in Clone holds.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new LieferantenDataTable();
            }
            
            /// <summary>
            /// Looks up each column by its name in the table. DataColumnCollection returns null for
            /// a name it does not have, so a renamed column leaves its field null without any
            /// error. Changing a column name therefore means changing the matching string here as
            /// well.
            /// </summary>
            internal void InitVars() {
                this.columnLieferantennummer = base.Columns["Lieferantennummer"];
                this.columnMatchCode = base.Columns["MatchCode"];
                this.columnFirmenbezeichnung1 = base.Columns["Firmenbezeichnung1"];
                this.columnFirmenbezeichnung2 = base.Columns["Firmenbezeichnung2"];
                this.columnStraße = base.Columns["Straße"];
                this.columnHausnummer = base.Columns["Hausnummer"];
                this.columnPostleitzahl = base.Columns["Postleitzahl"];
                this.columnOrt = base.Columns["Ort"];
                this.columnBundesland = base.Columns["Bundesland"];
                this.columnLand = base.Columns["Land"];
                this.columnPostfach = base.Columns["Postfach"];
                this.columnAnsprechpartner = base.Columns["Ansprechpartner"];
                // The Liefer fields for contact person, street, house number and PLZ bind to names
                // with a hyphen ("Liefer-Straße"). LieferOrt and LieferLand bind to names without
                // one.
                this.columnLieferAnsprechpartner = base.Columns["Liefer-Ansprechpartner"];
                this.columnLieferStraße = base.Columns["Liefer-Straße"];
                this.columnLieferHausnummer = base.Columns["Liefer-Hausnummer"];
                this.columnLieferPLZ = base.Columns["Liefer-PLZ"];
                this.columnLieferOrt = base.Columns["LieferOrt"];
                this.columnLieferLand = base.Columns["LieferLand"];
                // columnLieferEmail binds to "Liefer E-Mail", with a space and a hyphen, while
                // columnEmail below binds to plain "Email".
                this.columnLieferEmail = base.Columns["Liefer E-Mail"];
                this.columnTelefonvorwahl = base.Columns["Telefonvorwahl"];
                this.columnTelefon = base.Columns["Telefon"];
                this.columnFaxvorwahl = base.Columns["Faxvorwahl"];
                this.columnFax = base.Columns["Fax"];
                this.columnKontonummer = base.Columns["Kontonummer"];
                this.columnBLZ = base.Columns["BLZ"];
                // The two bank fields bind to names unlike their own: columnBankname to
                // "Bankbezeichnung", and columnBankSwift to "BIC/Swift".
                this.columnBankname = base.Columns["Bankbezeichnung"];
                this.columnBankSwift = base.Columns["BIC/Swift"];
                this.columnIBAN = base.Columns["IBAN"];
                this.columnNotizen = base.Columns["Notizen"];
                this.columnEmail = base.Columns["Email"];
                this.columnWeb = base.Columns["Web"];
                // columnEigeneNummer and the three Fracht fields bind to names with a space.
                // columnUST binds to "UST-ID", and columnFrach_Straße, spelled as it stands, binds
                // to "Fracht Straße".
                this.columnEigeneNummer = base.Columns["Eigene Nummer"];
                this.columnUST = base.Columns["UST-ID"];
                this.columnSteuernummer = base.Columns["Steuernummer"];
                this.columnFracht_Hausnummer = base.Columns["Fracht Hausnummer"];
                this.columnFracht_Postleitzahl = base.Columns["Fracht Postleitzahl"];
                this.columnFrach_Straße = base.Columns["Fracht Straße"];
                this.columnLieferzeit = base.Columns["Lieferzeit"];
                this.columnLieferbedingung = base.Columns["Lieferbedingung"];
                // The payment fields bind to descriptive names: columnZahlungsbedingung to
                // "Zahlungsbedingung-ID", and the ZBed fields to "Netto Tage", "Skontosatz 1/2"
                // and "Skonto Tage 1/2".
                this.columnZahlungsbedingung = base.Columns["Zahlungsbedingung-ID"];
                this.columnZBedNetto = base.Columns["Netto Tage"];
                this.columnZBedSSatz1 = base.Columns["Skontosatz 1"];
                this.columnZBedSSatz2 = base.Columns["Skontosatz 2"];
                this.columnZBedSTage1 = base.Columns["Skonto Tage 1"];
                this.columnZBedSTage2 = base.Columns["Skonto Tage 2"];
                this.columnKostenstelle = base.Columns["Kostenstelle"];
                this.columnBetreuerVollname = base.Columns["BetreuerVollname"];
                this.columnBetreuerVorname = base.Columns["BetreuerVorname"];
                this.columnBetreuerNachname = base.Columns["BetreuerNachname"];
                this.columnBetreuerPersonalnummer = base.Columns["BetreuerPersonalnummer"];
                // The TelefonMobil fields bind to "Handy-Vorwahl" and "Handy-Nummer", not to names
                // that start with Telefon.
                this.columnTelefonMobilVorwahl = base.Columns["Handy-Vorwahl"];
                this.columnTelefonMobil = base.Columns["Handy-Nummer"];
                this.columnGruppe = base.Columns["Gruppe"];
                this.columnKreditlimit = base.Columns["Kreditlimit"];
                this.columnMindestbestellwert = base.Columns["Mindestbestellwert"];
                // columnAnsprechpartnerID binds to the abbreviated name "Standard-Anspr.-ID"; the
                // string must match the column name exactly, including the dots and hyphens.
                this.columnAnsprechpartnerID = base.Columns["Standard-Anspr.-ID"];
                this.columnWährung = base.Columns["Währung"];
            }
        }
    }
}
