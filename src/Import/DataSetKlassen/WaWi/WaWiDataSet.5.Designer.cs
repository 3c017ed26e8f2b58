namespace Import.DataSetKlassen.WaWi {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class WaWiDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class BankverbindungenGPDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private void InitClass() {
                this.columnGeschäftspartnerNr = new global::System.Data.DataColumn("GeschäftspartnerNr", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnGeschäftspartnerNr);
                this.columnKontonummer = new global::System.Data.DataColumn("Kontonummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKontonummer);
                this.columnBLZ = new global::System.Data.DataColumn("BLZ", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBLZ);
                this.columnIBAN = new global::System.Data.DataColumn("IBAN", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnIBAN);
            }
            
            public BankverbindungenGPRow NewBankverbindungenGPRow() {
                return ((BankverbindungenGPRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new BankverbindungenGPRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(BankverbindungenGPRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.aj != null)) {
                    this.aj(this, new BankverbindungenGPRowChangeEvent(((BankverbindungenGPRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ai != null)) {
                    this.ai(this, new BankverbindungenGPRowChangeEvent(((BankverbindungenGPRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.al != null)) {
                    this.al(this, new BankverbindungenGPRowChangeEvent(((BankverbindungenGPRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ak != null)) {
                    this.ak(this, new BankverbindungenGPRowChangeEvent(((BankverbindungenGPRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveBankverbindungenGPRow(BankverbindungenGPRow row) {
                this.Rows.Remove(row);
            }
            
            /// <summary>
            ///Gets the typed XmlSchema needed for XmlSerialization.
            ///</summary>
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
                attribute2.FixedValue = "BankverbindungenGPDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class BelegeDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnBelegnummer1;
            
            private global::System.Data.DataColumn columnBelegnummer2;
            
            private global::System.Data.DataColumn columnBelegtyp;
            
            private global::System.Data.DataColumn columnBelegdatum;
            
            private global::System.Data.DataColumn columnFälligkeitsdatum;
            
            private global::System.Data.DataColumn columnFälligkeitsdatum2;
            
            private global::System.Data.DataColumn columnKundennummer;
            
            private global::System.Data.DataColumn columnLieferantennummer;
            
            private global::System.Data.DataColumn columnMatchcode_der_Zahlungsbedingung;
            
            private global::System.Data.DataColumn columnZahlungsart;
            
            private global::System.Data.DataColumn columnStraße;
            
            private global::System.Data.DataColumn columnPostleitzahl;
            
            private global::System.Data.DataColumn columnPostfach;
            
            private global::System.Data.DataColumn columnOrt;
            
            private global::System.Data.DataColumn columnBundesland;
            
            private global::System.Data.DataColumn columnLand;
            
            private global::System.Data.DataColumn columnBrutto_oder_Netto;

            private global::Import.DataSetKlassen.WaWi.WaWiDataSet.BelegeRowChangeEventHandler belegeRowChangingEvent;

            private global::Import.DataSetKlassen.WaWi.WaWiDataSet.BelegeRowChangeEventHandler belegeRowChangedEvent;

            private global::Import.DataSetKlassen.WaWi.WaWiDataSet.BelegeRowChangeEventHandler belegeRowDeletingEvent;

            private global::Import.DataSetKlassen.WaWi.WaWiDataSet.BelegeRowChangeEventHandler belegeRowDeletedEvent;

            public BelegeDataTable() {
                this.TableName = "Belege";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            internal BelegeDataTable(global::System.Data.DataTable table) {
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
            
            protected BelegeDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            public event BelegeRowChangeEventHandler BelegeRowChanging {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.belegeRowChangingEvent = ((BelegeRowChangeEventHandler)(global::System.Delegate.Combine(this.belegeRowChangingEvent, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.belegeRowChangingEvent = ((BelegeRowChangeEventHandler)(global::System.Delegate.Remove(this.belegeRowChangingEvent, value)));
                }
            }
            
            public event BelegeRowChangeEventHandler BelegeRowChanged {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.belegeRowChangedEvent = ((BelegeRowChangeEventHandler)(global::System.Delegate.Combine(this.belegeRowChangedEvent, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.belegeRowChangedEvent = ((BelegeRowChangeEventHandler)(global::System.Delegate.Remove(this.belegeRowChangedEvent, value)));
                }
            }
            
            public event BelegeRowChangeEventHandler BelegeRowDeleting {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.belegeRowDeletingEvent = ((BelegeRowChangeEventHandler)(global::System.Delegate.Combine(this.belegeRowDeletingEvent, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.belegeRowDeletingEvent = ((BelegeRowChangeEventHandler)(global::System.Delegate.Remove(this.belegeRowDeletingEvent, value)));
                }
            }
            
            public event BelegeRowChangeEventHandler BelegeRowDeleted {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.belegeRowDeletedEvent = ((BelegeRowChangeEventHandler)(global::System.Delegate.Combine(this.belegeRowDeletedEvent, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.belegeRowDeletedEvent = ((BelegeRowChangeEventHandler)(global::System.Delegate.Remove(this.belegeRowDeletedEvent, value)));
                }
            }
            
            public global::System.Data.DataColumn Belegnummer1Column {
                get {
                    return this.columnBelegnummer1;
                }
            }
            
            public global::System.Data.DataColumn Belegnummer2Column {
                get {
                    return this.columnBelegnummer2;
                }
            }
            
            public global::System.Data.DataColumn BelegtypColumn {
                get {
                    return this.columnBelegtyp;
                }
            }
            
            public global::System.Data.DataColumn BelegdatumColumn {
                get {
                    return this.columnBelegdatum;
                }
            }
            
            public global::System.Data.DataColumn FälligkeitsdatumColumn {
                get {
                    return this.columnFälligkeitsdatum;
                }
            }
            
            public global::System.Data.DataColumn Fälligkeitsdatum2Column {
                get {
                    return this.columnFälligkeitsdatum2;
                }
            }
            
            public global::System.Data.DataColumn KundennummerColumn {
                get {
                    return this.columnKundennummer;
                }
            }
            
            public global::System.Data.DataColumn LieferantennummerColumn {
                get {
                    return this.columnLieferantennummer;
                }
            }
            
            public global::System.Data.DataColumn Matchcode_der_ZahlungsbedingungColumn {
                get {
                    return this.columnMatchcode_der_Zahlungsbedingung;
                }
            }
            
            public global::System.Data.DataColumn ZahlungsartColumn {
                get {
                    return this.columnZahlungsart;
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
            
            public global::System.Data.DataColumn PostfachColumn {
                get {
                    return this.columnPostfach;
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
            
            public global::System.Data.DataColumn Brutto_oder_NettoColumn {
                get {
                    return this.columnBrutto_oder_Netto;
                }
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            public BelegeRow this[int index] {
                get {
                    return ((BelegeRow)(this.Rows[index]));
                }
            }
            
            public void AddBelegeRow(BelegeRow row) {
                this.Rows.Add(row);
            }

            public BelegeRow AddBelegeRow(long Belegnummer1, string Belegnummer2, string Belegtyp, System.DateTime Belegdatum, System.DateTime Fälligkeitsdatum, System.DateTime Fälligkeitsdatum2, string Kundennummer, string Lieferantennummer, string Matchcode_der_Zahlungsbedingung, string Zahlungsart, string Straße, string Postleitzahl, string Postfach, string Ort, string Bundesland, string Land, string Brutto_oder_Netto) {
                BelegeRow rowBelegeRow = ((BelegeRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Belegnummer1,
                        Belegnummer2,
                        Belegtyp,
                        Belegdatum,
                        Fälligkeitsdatum,
                        Fälligkeitsdatum2,
                        Kundennummer,
                        Lieferantennummer,
                        Matchcode_der_Zahlungsbedingung,
                        Zahlungsart,
                        Straße,
                        Postleitzahl,
                        Postfach,
                        Ort,
                        Bundesland,
                        Land,
                        Brutto_oder_Netto};
                rowBelegeRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowBelegeRow);
                return rowBelegeRow;
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                BelegeDataTable cln = ((BelegeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new BelegeDataTable();
            }
            
            internal void InitVars() {
                this.columnBelegnummer1 = base.Columns["Belegnummer1"];
                this.columnBelegnummer2 = base.Columns["Belegnummer2"];
                this.columnBelegtyp = base.Columns["Belegtyp"];
                this.columnBelegdatum = base.Columns["Belegdatum"];
                this.columnFälligkeitsdatum = base.Columns["Fälligkeitsdatum"];
                this.columnFälligkeitsdatum2 = base.Columns["Fälligkeitsdatum2"];
                this.columnKundennummer = base.Columns["Kundennummer"];
                this.columnLieferantennummer = base.Columns["Lieferantennummer"];
                this.columnMatchcode_der_Zahlungsbedingung = base.Columns["Matchcode der Zahlungsbedingung"];
                this.columnZahlungsart = base.Columns["Zahlungsart"];
                this.columnStraße = base.Columns["Straße"];
                this.columnPostleitzahl = base.Columns["Postleitzahl"];
                this.columnPostfach = base.Columns["Postfach"];
                this.columnOrt = base.Columns["Ort"];
                this.columnBundesland = base.Columns["Bundesland"];
                this.columnLand = base.Columns["Land"];
                this.columnBrutto_oder_Netto = base.Columns["Brutto oder Netto"];
            }
            
            private void InitClass() {
                this.columnBelegnummer1 = new global::System.Data.DataColumn("Belegnummer1", typeof(long), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBelegnummer1);
                this.columnBelegnummer2 = new global::System.Data.DataColumn("Belegnummer2", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBelegnummer2);
                this.columnBelegtyp = new global::System.Data.DataColumn("Belegtyp", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBelegtyp);
                this.columnBelegdatum = new global::System.Data.DataColumn("Belegdatum", typeof(global::System.DateTime), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBelegdatum);
                this.columnFälligkeitsdatum = new global::System.Data.DataColumn("Fälligkeitsdatum", typeof(global::System.DateTime), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnFälligkeitsdatum);
                this.columnFälligkeitsdatum2 = new global::System.Data.DataColumn("Fälligkeitsdatum2", typeof(global::System.DateTime), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnFälligkeitsdatum2);
                this.columnKundennummer = new global::System.Data.DataColumn("Kundennummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKundennummer);
                this.columnLieferantennummer = new global::System.Data.DataColumn("Lieferantennummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferantennummer);
                this.columnMatchcode_der_Zahlungsbedingung = new global::System.Data.DataColumn("Matchcode der Zahlungsbedingung", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.columnMatchcode_der_Zahlungsbedingung.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Matchcode_der_Zahlungsbedingung");
                this.columnMatchcode_der_Zahlungsbedingung.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Matchcode_der_ZahlungsbedingungColumn");
                this.columnMatchcode_der_Zahlungsbedingung.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnMatchcode_der_Zahlungsbedingung");
                this.columnMatchcode_der_Zahlungsbedingung.ExtendedProperties.Add("Generator_UserColumnName", "Matchcode der Zahlungsbedingung");
                base.Columns.Add(this.columnMatchcode_der_Zahlungsbedingung);
                this.columnZahlungsart = new global::System.Data.DataColumn("Zahlungsart", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnZahlungsart);
                this.columnStraße = new global::System.Data.DataColumn("Straße", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnStraße);
                this.columnPostleitzahl = new global::System.Data.DataColumn("Postleitzahl", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnPostleitzahl);
                this.columnPostfach = new global::System.Data.DataColumn("Postfach", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnPostfach);
                this.columnOrt = new global::System.Data.DataColumn("Ort", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnOrt);
                this.columnBundesland = new global::System.Data.DataColumn("Bundesland", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBundesland);
                this.columnLand = new global::System.Data.DataColumn("Land", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLand);
                this.columnBrutto_oder_Netto = new global::System.Data.DataColumn("Brutto oder Netto", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.columnBrutto_oder_Netto.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Brutto_oder_Netto");
                this.columnBrutto_oder_Netto.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Brutto_oder_NettoColumn");
                this.columnBrutto_oder_Netto.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnBrutto_oder_Netto");
                this.columnBrutto_oder_Netto.ExtendedProperties.Add("Generator_UserColumnName", "Brutto oder Netto");
                base.Columns.Add(this.columnBrutto_oder_Netto);
            }
            
            public BelegeRow NewBelegeRow() {
                return ((BelegeRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new BelegeRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(BelegeRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.belegeRowChangedEvent != null)) {
                    this.belegeRowChangedEvent(this, new BelegeRowChangeEvent(((BelegeRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.belegeRowChangingEvent != null)) {
                    this.belegeRowChangingEvent(this, new BelegeRowChangeEvent(((BelegeRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.belegeRowDeletedEvent != null)) {
                    this.belegeRowDeletedEvent(this, new BelegeRowChangeEvent(((BelegeRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.belegeRowDeletingEvent != null)) {
                    this.belegeRowDeletingEvent(this, new BelegeRowChangeEvent(((BelegeRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveBelegeRow(BelegeRow row) {
                this.Rows.Remove(row);
            }
            
            /// <summary>
            ///Gets the typed XmlSchema needed for XmlSerialization.
            ///</summary>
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
                attribute2.FixedValue = "BelegeDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class BelegpositionenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnBelegnummer;
            
            private global::System.Data.DataColumn columnPositionstyp;
            
            private global::System.Data.DataColumn columnPositionsnummer;
            
            private global::System.Data.DataColumn columnArtikelnummer;
            
            private global::System.Data.DataColumn columnMenge;
            
            private global::System.Data.DataColumn columnEinzelpreis;
            
            private global::System.Data.DataColumn columnEinheit;
            
            private global::System.Data.DataColumn columnBezeichnung1;
            
            private global::System.Data.DataColumn columnRabatt;
            
            private global::System.Data.DataColumn columnEinkaufspreis;
            
            private global::System.Data.DataColumn columnSteuerschlüsselnummer;
            
            private global::System.Data.DataColumn columnBezeichnung2;
            
            private global::System.Data.DataColumn columnKostenstellennummer;
            
            private global::System.Data.DataColumn columnKostenträgernummer;
            
            private global::System.Data.DataColumn columnSkontierbar;
            
            private global::System.Data.DataColumn columnBestellnummer;
            
            private global::System.Data.DataColumn columnEKMenge;
            
            private global::System.Data.DataColumn columnFälligkeitsdatum;
            
            private global::System.Data.DataColumn columnKurztext;
            
            private global::System.Data.DataColumn columnLangtext;
            
            private global::System.Data.DataColumn columnMaximale_Menge;
            
            private global::System.Data.DataColumn columnNotizen;
            
            private global::System.Data.DataColumn columnLieferantenartikelnummer;
            
            private global::System.Data.DataColumn columnTextpositionstext;
            
            private global::System.Data.DataColumn columnEinheitumrechungsfaktor;
            
            private global::System.Data.DataColumn columnProjektnummer;

            private global::Import.DataSetKlassen.WaWi.WaWiDataSet.BelegpositionenRowChangeEventHandler belegpositionenRowChangingEvent;

            private global::Import.DataSetKlassen.WaWi.WaWiDataSet.BelegpositionenRowChangeEventHandler belegpositionenRowChangedEvent;

            private global::Import.DataSetKlassen.WaWi.WaWiDataSet.BelegpositionenRowChangeEventHandler belegpositionenRowDeletingEvent;

            private global::Import.DataSetKlassen.WaWi.WaWiDataSet.BelegpositionenRowChangeEventHandler belegpositionenRowDeletedEvent;

            public BelegpositionenDataTable() {
                this.TableName = "Belegpositionen";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            internal BelegpositionenDataTable(global::System.Data.DataTable table) {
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
            
            protected BelegpositionenDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            public event BelegpositionenRowChangeEventHandler BelegpositionenRowChanging {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.belegpositionenRowChangingEvent = ((BelegpositionenRowChangeEventHandler)(global::System.Delegate.Combine(this.belegpositionenRowChangingEvent, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.belegpositionenRowChangingEvent = ((BelegpositionenRowChangeEventHandler)(global::System.Delegate.Remove(this.belegpositionenRowChangingEvent, value)));
                }
            }
            
            public event BelegpositionenRowChangeEventHandler BelegpositionenRowChanged {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.belegpositionenRowChangedEvent = ((BelegpositionenRowChangeEventHandler)(global::System.Delegate.Combine(this.belegpositionenRowChangedEvent, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.belegpositionenRowChangedEvent = ((BelegpositionenRowChangeEventHandler)(global::System.Delegate.Remove(this.belegpositionenRowChangedEvent, value)));
                }
            }
            
            public event BelegpositionenRowChangeEventHandler BelegpositionenRowDeleting {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.belegpositionenRowDeletingEvent = ((BelegpositionenRowChangeEventHandler)(global::System.Delegate.Combine(this.belegpositionenRowDeletingEvent, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.belegpositionenRowDeletingEvent = ((BelegpositionenRowChangeEventHandler)(global::System.Delegate.Remove(this.belegpositionenRowDeletingEvent, value)));
                }
            }
            
            public event BelegpositionenRowChangeEventHandler BelegpositionenRowDeleted {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.belegpositionenRowDeletedEvent = ((BelegpositionenRowChangeEventHandler)(global::System.Delegate.Combine(this.belegpositionenRowDeletedEvent, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.belegpositionenRowDeletedEvent = ((BelegpositionenRowChangeEventHandler)(global::System.Delegate.Remove(this.belegpositionenRowDeletedEvent, value)));
                }
            }
            
            public global::System.Data.DataColumn BelegnummerColumn {
                get {
                    return this.columnBelegnummer;
                }
            }
            
            public global::System.Data.DataColumn PositionstypColumn {
                get {
                    return this.columnPositionstyp;
                }
            }
            
            public global::System.Data.DataColumn PositionsnummerColumn {
                get {
                    return this.columnPositionsnummer;
                }
            }
            
            public global::System.Data.DataColumn ArtikelnummerColumn {
                get {
                    return this.columnArtikelnummer;
                }
            }
            
            public global::System.Data.DataColumn MengeColumn {
                get {
                    return this.columnMenge;
                }
            }
            
            public global::System.Data.DataColumn EinzelpreisColumn {
                get {
                    return this.columnEinzelpreis;
                }
            }
            
            public global::System.Data.DataColumn EinheitColumn {
                get {
                    return this.columnEinheit;
                }
            }
            
            public global::System.Data.DataColumn Bezeichnung1Column {
                get {
                    return this.columnBezeichnung1;
                }
            }
            
            public global::System.Data.DataColumn RabattColumn {
                get {
                    return this.columnRabatt;
                }
            }
            
            public global::System.Data.DataColumn EinkaufspreisColumn {
                get {
                    return this.columnEinkaufspreis;
                }
            }
            
            public global::System.Data.DataColumn SteuerschlüsselnummerColumn {
                get {
                    return this.columnSteuerschlüsselnummer;
                }
            }
            
            public global::System.Data.DataColumn Bezeichnung2Column {
                get {
                    return this.columnBezeichnung2;
                }
            }
            
            public global::System.Data.DataColumn KostenstellennummerColumn {
                get {
                    return this.columnKostenstellennummer;
                }
            }
            
            public global::System.Data.DataColumn KostenträgernummerColumn {
                get {
                    return this.columnKostenträgernummer;
                }
            }
            
            public global::System.Data.DataColumn SkontierbarColumn {
                get {
                    return this.columnSkontierbar;
                }
            }
            
            public global::System.Data.DataColumn BestellnummerColumn {
                get {
                    return this.columnBestellnummer;
                }
            }
            
            public global::System.Data.DataColumn EKMengeColumn {
                get {
                    return this.columnEKMenge;
                }
            }
            
            public global::System.Data.DataColumn FälligkeitsdatumColumn {
                get {
                    return this.columnFälligkeitsdatum;
                }
            }
            
            public global::System.Data.DataColumn KurztextColumn {
                get {
                    return this.columnKurztext;
                }
            }
            
            public global::System.Data.DataColumn LangtextColumn {
                get {
                    return this.columnLangtext;
                }
            }
            
            public global::System.Data.DataColumn Maximale_MengeColumn {
                get {
                    return this.columnMaximale_Menge;
                }
            }
            
            public global::System.Data.DataColumn NotizenColumn {
                get {
                    return this.columnNotizen;
                }
            }
            
            public global::System.Data.DataColumn LieferantenartikelnummerColumn {
                get {
                    return this.columnLieferantenartikelnummer;
                }
            }
            
            public global::System.Data.DataColumn TextpositionstextColumn {
                get {
                    return this.columnTextpositionstext;
                }
            }
            
            public global::System.Data.DataColumn EinheitumrechungsfaktorColumn {
                get {
                    return this.columnEinheitumrechungsfaktor;
                }
            }
            
            public global::System.Data.DataColumn ProjektnummerColumn {
                get {
                    return this.columnProjektnummer;
                }
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            public BelegpositionenRow this[int index] {
                get {
                    return ((BelegpositionenRow)(this.Rows[index]));
                }
            }
            
            public void AddBelegpositionenRow(BelegpositionenRow row) {
                this.Rows.Add(row);
            }
        }
    }
}

#pragma warning restore 1591
