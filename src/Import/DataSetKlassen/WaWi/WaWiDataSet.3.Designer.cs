#pragma warning disable 1591
namespace Import.DataSetKlassen.WaWi {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class WaWiDataSet : global::System.Data.DataSet {
        public partial class LieferantenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private void InitClass() {
                this.columnLieferantennummer = new global::System.Data.DataColumn("Lieferantennummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnLieferantennummer);
                this.columnMatchCode = new global::System.Data.DataColumn("MatchCode", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnMatchCode);
                this.columnFirmenbezeichnung1 = new global::System.Data.DataColumn("Firmenbezeichnung1", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnFirmenbezeichnung1);
                this.columnFirmenbezeichnung2 = new global::System.Data.DataColumn("Firmenbezeichnung2", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnFirmenbezeichnung2);
                this.columnStraße = new global::System.Data.DataColumn("Straße", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnStraße);
                this.columnHausnummer = new global::System.Data.DataColumn("Hausnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnHausnummer);
                this.columnPostleitzahl = new global::System.Data.DataColumn("Postleitzahl", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnPostleitzahl);
                this.columnOrt = new global::System.Data.DataColumn("Ort", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnOrt);
                this.columnBundesland = new global::System.Data.DataColumn("Bundesland", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnBundesland);
                this.columnLand = new global::System.Data.DataColumn("Land", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnLand);
                this.columnPostfach = new global::System.Data.DataColumn("Postfach", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnPostfach);
                this.columnAnsprechpartner = new global::System.Data.DataColumn("Ansprechpartner", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnAnsprechpartner);
                this.columnLieferAnsprechpartner = new global::System.Data.DataColumn("Liefer-Ansprechpartner", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnLieferAnsprechpartner);
                this.columnLieferStraße = new global::System.Data.DataColumn("Liefer-Straße", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnLieferStraße);
                this.columnLieferHausnummer = new global::System.Data.DataColumn("Liefer-Hausnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnLieferHausnummer);
                this.columnLieferPLZ = new global::System.Data.DataColumn("Liefer-PLZ", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnLieferPLZ);
                this.columnLieferOrt = new global::System.Data.DataColumn("Lieferort", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnLieferOrt);
                this.columnLieferLand = new global::System.Data.DataColumn("Lieferland", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnLieferLand);
                this.columnLieferEmail = new global::System.Data.DataColumn("Liefer E-Mail", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnLieferEmail);
                this.columnTelefonvorwahl = new global::System.Data.DataColumn("Telefonvorwahl", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnTelefonvorwahl);
                this.columnTelefon = new global::System.Data.DataColumn("Telefon", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnTelefon);
                this.columnFaxvorwahl = new global::System.Data.DataColumn("Faxvorwahl", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnFaxvorwahl);
                this.columnFax = new global::System.Data.DataColumn("Fax", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnFax);
                this.columnKontonummer = new global::System.Data.DataColumn("Kontonummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnKontonummer);
                this.columnBLZ = new global::System.Data.DataColumn("BLZ", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnBLZ);
                this.columnBankname = new global::System.Data.DataColumn("Bankbezeichnung", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnBankname);
                this.columnBankSwift = new global::System.Data.DataColumn("BIC/Swift", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnBankSwift);
                this.columnIBAN = new global::System.Data.DataColumn("IBAN", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnIBAN);
                this.columnNotizen = new global::System.Data.DataColumn("Notizen", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnNotizen);
                this.columnEmail = new global::System.Data.DataColumn("Email", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnEmail);
                this.columnWeb = new global::System.Data.DataColumn("Web", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnWeb);
                this.columnEigeneNummer = new global::System.Data.DataColumn("Eigene Nummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnEigeneNummer);
                this.columnUST = new global::System.Data.DataColumn("UST-ID", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnUST);
                this.columnSteuernummer = new global::System.Data.DataColumn("Steuernummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnSteuernummer);
                this.columnFracht_Hausnummer = new global::System.Data.DataColumn("Fracht Hausnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.columnFracht_Hausnummer.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Fracht_Hausnummer");
                this.columnFracht_Hausnummer.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Fracht_HausnummerColumn");
                this.columnFracht_Hausnummer.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnFracht_Hausnummer");
                this.columnFracht_Hausnummer.ExtendedProperties.Add("Generator_UserColumnName", "Fracht Hausnummer");
                this.Columns.Add(this.columnFracht_Hausnummer);
                this.columnFracht_Postleitzahl = new global::System.Data.DataColumn("Fracht Postleitzahl", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.columnFracht_Postleitzahl.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Fracht_Postleitzahl");
                this.columnFracht_Postleitzahl.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Fracht_PostleitzahlColumn");
                this.columnFracht_Postleitzahl.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnFracht_Postleitzahl");
                this.columnFracht_Postleitzahl.ExtendedProperties.Add("Generator_UserColumnName", "Fracht Postleitzahl");
                this.Columns.Add(this.columnFracht_Postleitzahl);
                this.columnFrach_Straße = new global::System.Data.DataColumn("Fracht Straße", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.columnFrach_Straße.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Frach_Straße");
                this.columnFrach_Straße.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Frach_StraßeColumn");
                this.columnFrach_Straße.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnFrach_Straße");
                this.columnFrach_Straße.ExtendedProperties.Add("Generator_UserColumnName", "Frach Straße");
                this.Columns.Add(this.columnFrach_Straße);
                this.columnLieferzeit = new global::System.Data.DataColumn("Lieferzeit", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnLieferzeit);
                this.columnLieferbedingung = new global::System.Data.DataColumn("Lieferbedingung", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnLieferbedingung);
                this.columnZahlungsbedingung = new global::System.Data.DataColumn("Zahlungsbedingung-ID", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnZahlungsbedingung);
                this.columnZBedNetto = new global::System.Data.DataColumn("Netto Tage", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnZBedNetto);
                this.columnZBedSSatz1 = new global::System.Data.DataColumn("Skontosatz 1", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnZBedSSatz1);
                this.columnZBedSSatz2 = new global::System.Data.DataColumn("Skontosatz 2", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnZBedSSatz2);
                this.columnZBedSTage1 = new global::System.Data.DataColumn("Skonto Tage 1", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnZBedSTage1);
                this.columnZBedSTage2 = new global::System.Data.DataColumn("Skonto Tage 2", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnZBedSTage2);
                this.columnKostenstelle = new global::System.Data.DataColumn("Kostenstelle", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnKostenstelle);
                this.columnBetreuerVollname = new global::System.Data.DataColumn("BetreuerVollname", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnBetreuerVollname);
                this.columnBetreuerVorname = new global::System.Data.DataColumn("BetreuerVorname", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnBetreuerVorname);
                this.columnBetreuerNachname = new global::System.Data.DataColumn("BetreuerNachname", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnBetreuerNachname);
                this.columnBetreuerPersonalnummer = new global::System.Data.DataColumn("BetreuerPersonalnummer", typeof(int), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnBetreuerPersonalnummer);
                this.columnTelefonMobilVorwahl = new global::System.Data.DataColumn("Handy-Vorwahl", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnTelefonMobilVorwahl);
                this.columnTelefonMobil = new global::System.Data.DataColumn("Handy-Nummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnTelefonMobil);
                this.columnGruppe = new global::System.Data.DataColumn("Gruppe", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnGruppe);
                this.columnKreditlimit = new global::System.Data.DataColumn("Kreditlimit", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnKreditlimit);
                this.columnMindestbestellwert = new global::System.Data.DataColumn("Mindestbestellwert", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnMindestbestellwert);
                this.columnAnsprechpartnerID = new global::System.Data.DataColumn("Standard-Anspr.-ID", typeof(int), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnAnsprechpartnerID);
                this.columnWährung = new global::System.Data.DataColumn("Währung", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.Columns.Add(this.columnWährung);
            }
            
            public LieferantenRow NewLieferantenRow() {
                return ((LieferantenRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new LieferantenRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(LieferantenRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.LieferantenRowChanged != null)) {
                    this.LieferantenRowChanged(this, new LieferantenRowChangeEvent(((LieferantenRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.LieferantenRowChanging != null)) {
                    this.LieferantenRowChanging(this, new LieferantenRowChangeEvent(((LieferantenRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.LieferantenRowDeleted != null)) {
                    this.LieferantenRowDeleted(this, new LieferantenRowChangeEvent(((LieferantenRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.LieferantenRowDeleting != null)) {
                    this.LieferantenRowDeleting(this, new LieferantenRowChangeEvent(((LieferantenRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveLieferantenRow(LieferantenRow row) {
                this.Rows.Remove(row);
            }
            
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                WaWiDataSet ds = new WaWiDataSet();
                if (!xs.Contains(ds.Namespace)) xs.Add(ds.GetSchemaSerializable());
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "LieferantenDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }
        }
        
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class AnsprechpartnerDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnGeschäftspartnernummer;
            
            private global::System.Data.DataColumn columnFirmenbezeichnung1;
            
            private global::System.Data.DataColumn columnFirmenbezeichnung2;
            
            private global::System.Data.DataColumn columnFirmenbezeichnung3;
            
            private global::System.Data.DataColumn columnAnrede;
            
            private global::System.Data.DataColumn columnTitel;
            
            private global::System.Data.DataColumn columnName;
            
            private global::System.Data.DataColumn columnVorname;
            
            private global::System.Data.DataColumn columnStraße;
            
            private global::System.Data.DataColumn columnPostleitzahl;
            
            private global::System.Data.DataColumn columnOrt;
            
            private global::System.Data.DataColumn columnLand;
            
            private global::System.Data.DataColumn columnBundesland;
            
            private global::System.Data.DataColumn columnSprache;
            
            private global::System.Data.DataColumn columnTelefonvorwahl;
            
            private global::System.Data.DataColumn columnTelefon;
            
            private global::System.Data.DataColumn columnHandyvorwahl;
            
            private global::System.Data.DataColumn columnHandy;
            
            private global::System.Data.DataColumn columnFax;
            
            private global::System.Data.DataColumn columnEMail;
            
            private global::System.Data.DataColumn columnFunktion;
            
            private global::System.Data.DataColumn columnNotizen;
            
            private global::System.Data.DataColumn columnMailingListe;
            
            private global::System.Data.DataColumn columnAnsprechpartnerID;
            
            public AnsprechpartnerDataTable() {
                this.TableName = "Ansprechpartner";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal AnsprechpartnerDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            protected AnsprechpartnerDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            public global::System.Data.DataColumn NameColumn {
                get {
                    return this.columnName;
                }
            }
            
            public global::System.Data.DataColumn VornameColumn {
                get {
                    return this.columnVorname;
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
            
            public global::System.Data.DataColumn LandColumn {
                get {
                    return this.columnLand;
                }
            }
            
            public global::System.Data.DataColumn BundeslandColumn {
                get {
                    return this.columnBundesland;
                }
            }
            
            public global::System.Data.DataColumn TelefonColumn {
                get {
                    return this.columnTelefon;
                }
            }
            
            public global::System.Data.DataColumn HandyColumn {
                get {
                    return this.columnHandy;
                }
            }
            
            public global::System.Data.DataColumn FaxColumn {
                get {
                    return this.columnFax;
                }
            }
            
            public global::System.Data.DataColumn GeschäftspartnernummerColumn {
                get {
                    return this.columnGeschäftspartnernummer;
                }
            }
            
            public global::System.Data.DataColumn TelefonvorwahlColumn {
                get {
                    return this.columnTelefonvorwahl;
                }
            }
            
            public global::System.Data.DataColumn HandyvorwahlColumn {
                get {
                    return this.columnHandyvorwahl;
                }
            }
            
            public global::System.Data.DataColumn SpracheColumn {
                get {
                    return this.columnSprache;
                }
            }
            
            public global::System.Data.DataColumn TitelColumn {
                get {
                    return this.columnTitel;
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
            
            public global::System.Data.DataColumn Firmenbezeichnung3Column {
                get {
                    return this.columnFirmenbezeichnung3;
                }
            }
            
            public global::System.Data.DataColumn EMailColumn {
                get {
                    return this.columnEMail;
                }
            }
            
            public global::System.Data.DataColumn FunktionColumn {
                get {
                    return this.columnFunktion;
                }
            }
            
            public global::System.Data.DataColumn NotizenColumn {
                get {
                    return this.columnNotizen;
                }
            }
            
            public global::System.Data.DataColumn MailingListeColumn {
                get {
                    return this.columnMailingListe;
                }
            }
            
            public global::System.Data.DataColumn AnsprechpartnerIDColumn {
                get {
                    return this.columnAnsprechpartnerID;
                }
            }
            
            public global::System.Data.DataColumn AnredeColumn {
                get {
                    return this.columnAnrede;
                }
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            public AnsprechpartnerRow this[int index] {
                get {
                    return ((AnsprechpartnerRow)(this.Rows[index]));
                }
            }
            
            public event AnsprechpartnerRowChangeEventHandler AnsprechpartnerRowChanging;
            
            public event AnsprechpartnerRowChangeEventHandler AnsprechpartnerRowChanged;
            
            public event AnsprechpartnerRowChangeEventHandler AnsprechpartnerRowDeleting;
            
            public event AnsprechpartnerRowChangeEventHandler AnsprechpartnerRowDeleted;
            
            public void AddAnsprechpartnerRow(AnsprechpartnerRow row) {
                this.Rows.Add(row);
            }
            
            public AnsprechpartnerRow AddAnsprechpartnerRow(int Geschäftspartnernummer, string Firmenbezeichnung1, string Firmenbezeichnung2, string Firmenbezeichnung3, string Anrede, string Titel, string Name, string Vorname, string Straße, string Postleitzahl, string Ort, string Land, string Bundesland, string Sprache, string Telefonvorwahl, string Telefon, string Handyvorwahl, string Handy, string Fax, string EMail, string Funktion, string Notizen, string Mailingliste, int AnsprechpartnerID) {
                AnsprechpartnerRow rowAnsprechpartnerRow = ((AnsprechpartnerRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Geschäftspartnernummer,
                        Firmenbezeichnung1,
                        Firmenbezeichnung2,
                        Firmenbezeichnung3,
                        Anrede,
                        Titel,
                        Name,
                        Vorname,
                        Straße,
                        Postleitzahl,
                        Ort,
                        Land,
                        Bundesland,
                        Sprache,
                        Telefonvorwahl,
                        Telefon,
                        Handyvorwahl,
                        Handy,
                        Fax,
                        EMail,
                        Funktion,
                        Notizen,
                        Mailingliste,
                        AnsprechpartnerID};
                rowAnsprechpartnerRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowAnsprechpartnerRow);
                return rowAnsprechpartnerRow;
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                AnsprechpartnerDataTable cln = ((AnsprechpartnerDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new AnsprechpartnerDataTable();
            }
            
            internal void InitVars() {
                this.columnGeschäftspartnernummer = base.Columns["Geschäftspartnernummer"];
                this.columnFirmenbezeichnung1 = base.Columns["Firmenbezeichnung1"];
                this.columnFirmenbezeichnung2 = base.Columns["Firmenbezeichnung2"];
                this.columnFirmenbezeichnung3 = base.Columns["Firmenbezeichnung3"];
                this.columnAnrede = base.Columns["Anrede"];
                this.columnTitel = base.Columns["Titel"];
                this.columnName = base.Columns["Name"];
                this.columnVorname = base.Columns["Vorname"];
                this.columnStraße = base.Columns["Straße"];
                this.columnPostleitzahl = base.Columns["Postleitzahl"];
                this.columnOrt = base.Columns["Ort"];
                this.columnLand = base.Columns["Land"];
                this.columnBundesland = base.Columns["Bundesland"];
                this.columnSprache = base.Columns["Sprache"];
                this.columnTelefonvorwahl = base.Columns["Telefonvorwahl"];
                this.columnTelefon = base.Columns["Telefon"];
                this.columnHandyvorwahl = base.Columns["Handyvorwahl"];
                this.columnHandy = base.Columns["Handy"];
                this.columnFax = base.Columns["Fax"];
                this.columnEMail = base.Columns["EMail"];
                this.columnFunktion = base.Columns["Funktion"];
                this.columnNotizen = base.Columns["Notizen"];
                this.columnMailingListe = base.Columns["Mailing-Liste"];
                this.columnAnsprechpartnerID = base.Columns["AnsprechpartnerID"];
            }
            
            private void InitClass() {
                this.columnGeschäftspartnernummer = new global::System.Data.DataColumn("Geschäftspartnernummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnGeschäftspartnernummer);
                this.columnFirmenbezeichnung1 = new global::System.Data.DataColumn("Firmenbezeichnung1", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnFirmenbezeichnung1);
                this.columnFirmenbezeichnung2 = new global::System.Data.DataColumn("Firmenbezeichnung2", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnFirmenbezeichnung2);
                this.columnFirmenbezeichnung3 = new global::System.Data.DataColumn("Firmenbezeichnung3", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnFirmenbezeichnung3);
                this.columnAnrede = new global::System.Data.DataColumn("Anrede", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnAnrede);
                this.columnTitel = new global::System.Data.DataColumn("Titel", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnTitel);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnName);
                this.columnVorname = new global::System.Data.DataColumn("Vorname", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnVorname);
                this.columnStraße = new global::System.Data.DataColumn("Straße", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnStraße);
                this.columnPostleitzahl = new global::System.Data.DataColumn("Postleitzahl", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnPostleitzahl);
                this.columnOrt = new global::System.Data.DataColumn("Ort", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnOrt);
                this.columnLand = new global::System.Data.DataColumn("Land", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLand);
                this.columnBundesland = new global::System.Data.DataColumn("Bundesland", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBundesland);
                this.columnSprache = new global::System.Data.DataColumn("Sprache", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnSprache);
                this.columnTelefonvorwahl = new global::System.Data.DataColumn("Telefonvorwahl", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnTelefonvorwahl);
                this.columnTelefon = new global::System.Data.DataColumn("Telefon", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnTelefon);
                this.columnHandyvorwahl = new global::System.Data.DataColumn("Handyvorwahl", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnHandyvorwahl);
                this.columnHandy = new global::System.Data.DataColumn("Handy", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnHandy);
                this.columnFax = new global::System.Data.DataColumn("Fax", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnFax);
                this.columnEMail = new global::System.Data.DataColumn("EMail", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnEMail);
                this.columnFunktion = new global::System.Data.DataColumn("Funktion", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnFunktion);
                this.columnNotizen = new global::System.Data.DataColumn("Notizen", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnNotizen);
                this.columnMailingListe = new global::System.Data.DataColumn("Mailing-Liste", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnMailingListe);
                this.columnAnsprechpartnerID = new global::System.Data.DataColumn("AnsprechpartnerID", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnAnsprechpartnerID);
            }
        }
    }
}

#pragma warning restore 1591
