namespace Import.DataSetKlassen.WaWi {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class WaWiDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class StücklistenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnNummer;
            
            private global::System.Data.DataColumn columnBezeichnung;
            
            private global::System.Data.DataColumn columnBemerkung;
            
            private global::System.Data.DataColumn columnAngelegt_am;
            
            private global::System.Data.DataColumn columnSteuerschlüssel_Verkauf;
            
            private global::System.Data.DataColumn columnKostenstellennummer;
            
            private global::System.Data.DataColumn columnKostenträgernummer;
            
            private global::System.Data.DataColumn columnEinkaufspreis;
            
            private global::System.Data.DataColumn columnNetto;
            
            private StücklistenRowChangeEventHandler stücklistenRowChangingHandler;
            
            private StücklistenRowChangeEventHandler stücklistenRowChangedHandler;
            
            private StücklistenRowChangeEventHandler stücklistenRowDeletingHandler;
            
            private StücklistenRowChangeEventHandler stücklistenRowDeletedHandler;

            /// <summary>
            ///Initializes a new instance of StücklistenDataTable class.
            ///</summary>
            public StücklistenDataTable() {
                this.TableName = "Stücklisten";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            ///Initialize a new StücklistenDataTable object.
            ///</summary>
            internal StücklistenDataTable(global::System.Data.DataTable table) {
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

            protected StücklistenDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            public global::System.Data.DataColumn NummerColumn {
                get {
                    return this.columnNummer;
                }
            }
            
            public global::System.Data.DataColumn BezeichnungColumn {
                get {
                    return this.columnBezeichnung;
                }
            }
            
            public global::System.Data.DataColumn BemerkungColumn {
                get {
                    return this.columnBemerkung;
                }
            }
            
            public global::System.Data.DataColumn Angelegt_amColumn {
                get {
                    return this.columnAngelegt_am;
                }
            }
            
            public global::System.Data.DataColumn Steuerschlüssel_VerkaufColumn {
                get {
                    return this.columnSteuerschlüssel_Verkauf;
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
            
            public global::System.Data.DataColumn EinkaufspreisColumn {
                get {
                    return this.columnEinkaufspreis;
                }
            }
            
            public global::System.Data.DataColumn NettoColumn {
                get {
                    return this.columnNetto;
                }
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            public StücklistenRow this[int index] {
                get {
                    return ((StücklistenRow)(this.Rows[index]));
                }
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class BelegpositionenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            public BelegpositionenRow AddBelegpositionenRow(string Belegnummer, string Positionstyp, string Positionsnummer, string Artikelnummer, decimal Menge, decimal Einzelpreis, string Einheit, string Bezeichnung1, decimal Rabatt, decimal Einkaufspreis, string Steuerschlüsselnummer, string Bezeichnung2, string Kostenstellennummer, string Kostenträgernummer, bool Skontierbar, string Bestellnummer, decimal EKMenge, System.DateTime Fälligkeitsdatum, string Kurztext, string Langtext, decimal Maximale_Menge, string Notizen, string Lieferantenartikelnummer, string Textpositionstext, decimal Einheitumrechungsfaktor, string Projektnummer) {
                BelegpositionenRow rowBelegpositionenRow = ((BelegpositionenRow)(this.NewRow()));
                rowBelegpositionenRow.ItemArray = new object[] {
                        Belegnummer,
                        Positionstyp,
                        Positionsnummer,
                        Artikelnummer,
                        Menge,
                        Einzelpreis,
                        Einheit,
                        Bezeichnung1,
                        Rabatt,
                        Einkaufspreis,
                        Steuerschlüsselnummer,
                        Bezeichnung2,
                        Kostenstellennummer,
                        Kostenträgernummer,
                        Skontierbar,
                        Bestellnummer,
                        EKMenge,
                        Fälligkeitsdatum,
                        Kurztext,
                        Langtext,
                        Maximale_Menge,
                        Notizen,
                        Lieferantenartikelnummer,
                        Textpositionstext,
                        Einheitumrechungsfaktor,
                        Projektnummer};
                this.Rows.Add(rowBelegpositionenRow);
                return rowBelegpositionenRow;
            }

            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                BelegpositionenDataTable cln = ((BelegpositionenDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new BelegpositionenDataTable();
            }
            
            internal void InitVars() {
                this.columnBelegnummer = base.Columns["Belegnummer"];
                this.columnPositionstyp = base.Columns["Positionstyp"];
                this.columnPositionsnummer = base.Columns["Positionsnummer"];
                this.columnArtikelnummer = base.Columns["Artikelnummer"];
                this.columnMenge = base.Columns["Menge"];
                this.columnEinzelpreis = base.Columns["Einzelpreis"];
                this.columnEinheit = base.Columns["Einheit"];
                this.columnBezeichnung1 = base.Columns["Bezeichnung1"];
                this.columnRabatt = base.Columns["Rabatt"];
                this.columnEinkaufspreis = base.Columns["Einkaufspreis"];
                this.columnSteuerschlüsselnummer = base.Columns["Steuerschlüsselnummer"];
                this.columnBezeichnung2 = base.Columns["Bezeichnung2"];
                this.columnKostenstellennummer = base.Columns["Kostenstellennummer"];
                this.columnKostenträgernummer = base.Columns["Kostenträgernummer"];
                this.columnSkontierbar = base.Columns["Skontierbar"];
                this.columnBestellnummer = base.Columns["Bestellnummer"];
                this.columnEKMenge = base.Columns["EKMenge"];
                this.columnFälligkeitsdatum = base.Columns["Fälligkeitsdatum"];
                this.columnKurztext = base.Columns["Kurztext"];
                this.columnLangtext = base.Columns["Langtext"];
                this.columnMaximale_Menge = base.Columns["Maximale Menge"];
                this.columnNotizen = base.Columns["Notizen"];
                this.columnLieferantenartikelnummer = base.Columns["Lieferantenartikelnummer"];
                this.columnTextpositionstext = base.Columns["Textpositionstext"];
                this.columnEinheitumrechungsfaktor = base.Columns["Einheitumrechungsfaktor"];
                this.columnProjektnummer = base.Columns["Projektnummer"];
            }
            
            private void InitClass() {
                this.columnBelegnummer = new global::System.Data.DataColumn("Belegnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBelegnummer);
                this.columnPositionstyp = new global::System.Data.DataColumn("Positionstyp", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnPositionstyp);
                this.columnPositionsnummer = new global::System.Data.DataColumn("Positionsnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnPositionsnummer);
                this.columnArtikelnummer = new global::System.Data.DataColumn("Artikelnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnArtikelnummer);
                this.columnMenge = new global::System.Data.DataColumn("Menge", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnMenge);
                this.columnEinzelpreis = new global::System.Data.DataColumn("Einzelpreis", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnEinzelpreis);
                this.columnEinheit = new global::System.Data.DataColumn("Einheit", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnEinheit);
                this.columnBezeichnung1 = new global::System.Data.DataColumn("Bezeichnung1", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBezeichnung1);
                this.columnRabatt = new global::System.Data.DataColumn("Rabatt", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnRabatt);
                this.columnEinkaufspreis = new global::System.Data.DataColumn("Einkaufspreis", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnEinkaufspreis);
                this.columnSteuerschlüsselnummer = new global::System.Data.DataColumn("Steuerschlüsselnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnSteuerschlüsselnummer);
                this.columnBezeichnung2 = new global::System.Data.DataColumn("Bezeichnung2", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBezeichnung2);
                this.columnKostenstellennummer = new global::System.Data.DataColumn("Kostenstellennummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKostenstellennummer);
                this.columnKostenträgernummer = new global::System.Data.DataColumn("Kostenträgernummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKostenträgernummer);
                this.columnSkontierbar = new global::System.Data.DataColumn("Skontierbar", typeof(bool), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnSkontierbar);
                this.columnBestellnummer = new global::System.Data.DataColumn("Bestellnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBestellnummer);
                this.columnEKMenge = new global::System.Data.DataColumn("EKMenge", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnEKMenge);
                this.columnFälligkeitsdatum = new global::System.Data.DataColumn("Fälligkeitsdatum", typeof(global::System.DateTime), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnFälligkeitsdatum);
                this.columnKurztext = new global::System.Data.DataColumn("Kurztext", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKurztext);
                this.columnLangtext = new global::System.Data.DataColumn("Langtext", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLangtext);
                this.columnMaximale_Menge = new global::System.Data.DataColumn("Maximale Menge", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                this.columnMaximale_Menge.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Maximale_Menge");
                this.columnMaximale_Menge.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Maximale_MengeColumn");
                this.columnMaximale_Menge.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnMaximale_Menge");
                this.columnMaximale_Menge.ExtendedProperties.Add("Generator_UserColumnName", "Maximale Menge");
                base.Columns.Add(this.columnMaximale_Menge);
                this.columnNotizen = new global::System.Data.DataColumn("Notizen", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnNotizen);
                this.columnLieferantenartikelnummer = new global::System.Data.DataColumn("Lieferantenartikelnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferantenartikelnummer);
                this.columnTextpositionstext = new global::System.Data.DataColumn("Textpositionstext", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnTextpositionstext);
                this.columnEinheitumrechungsfaktor = new global::System.Data.DataColumn("Einheitumrechungsfaktor", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnEinheitumrechungsfaktor);
                this.columnProjektnummer = new global::System.Data.DataColumn("Projektnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnProjektnummer);
            }
            
            public BelegpositionenRow NewBelegpositionenRow() {
                return ((BelegpositionenRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new BelegpositionenRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(BelegpositionenRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ar != null)) {
                    this.ar(this, new BelegpositionenRowChangeEvent(((BelegpositionenRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.aq != null)) {
                    this.aq(this, new BelegpositionenRowChangeEvent(((BelegpositionenRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.au != null)) {
                    this.au(this, new BelegpositionenRowChangeEvent(((BelegpositionenRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.at != null)) {
                    this.at(this, new BelegpositionenRowChangeEvent(((BelegpositionenRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveBelegpositionenRow(BelegpositionenRow row) {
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
                attribute2.FixedValue = "BelegpositionenDataTable";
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
        public partial class ProjekteDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnProjektnummer;
            
            private global::System.Data.DataColumn columnStart_des_Projektes;
            
            private global::System.Data.DataColumn columnEnde_des_Projektes;
            
            private global::System.Data.DataColumn column_Bearbeiter__Personalnummer_;
            
            private global::System.Data.DataColumn columnBezeichnung;
            
            private global::System.Data.DataColumn columnBeschreibung;
            
            private global::System.Data.DataColumn columnSollstunden;
            
            private global::System.Data.DataColumn columnStatus;
            
            private global::System.Data.DataColumn columnText;

            /// <summary>
            ///Initializes a new instance of ProjekteDataTable class.
            ///</summary>
            public ProjekteDataTable() {
                this.TableName = "Projekte";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            ///Initialize a new ProjekteDataTable object.
            ///</summary>
            internal ProjekteDataTable(global::System.Data.DataTable table) {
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

            protected ProjekteDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            public global::System.Data.DataColumn ProjektnummerColumn {
                get {
                    return this.columnProjektnummer;
                }
            }
            
            public global::System.Data.DataColumn Start_des_ProjektesColumn {
                get {
                    return this.columnStart_des_Projektes;
                }
            }
            
            public global::System.Data.DataColumn Ende_des_ProjektesColumn {
                get {
                    return this.columnEnde_des_Projektes;
                }
            }
            
            public global::System.Data.DataColumn _Bearbeiter__Personalnummer_Column {
                get {
                    return this.column_Bearbeiter__Personalnummer_;
                }
            }
            
            public global::System.Data.DataColumn BezeichnungColumn {
                get {
                    return this.columnBezeichnung;
                }
            }
            
            public global::System.Data.DataColumn BeschreibungColumn {
                get {
                    return this.columnBeschreibung;
                }
            }
            
            public global::System.Data.DataColumn SollstundenColumn {
                get {
                    return this.columnSollstunden;
                }
            }
            
            public global::System.Data.DataColumn StatusColumn {
                get {
                    return this.columnStatus;
                }
            }
            
            public global::System.Data.DataColumn TextColumn {
                get {
                    return this.columnText;
                }
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            public ProjekteRow this[int index] {
                get {
                    return ((ProjekteRow)(this.Rows[index]));
                }
            }
            
            public event ProjekteRowChangeEventHandler ProjekteRowChanging;
            
            public event ProjekteRowChangeEventHandler ProjekteRowChanged;
            
            public event ProjekteRowChangeEventHandler ProjekteRowDeleting;
            
            public event ProjekteRowChangeEventHandler ProjekteRowDeleted;
            
            public void AddProjekteRow(ProjekteRow row) {
                this.Rows.Add(row);
            }
            
            public ProjekteRow AddProjekteRow(string Projektnummer, System.DateTime Start_des_Projektes, System.DateTime Ende_des_Projektes, string _Bearbeiter__Personalnummer_, string Bezeichnung, string Beschreibung, decimal Sollstunden, string Status, string Text) {
                ProjekteRow rowProjekteRow = ((ProjekteRow)(this.NewRow()));
                rowProjekteRow.ItemArray = new object[] {
                        Projektnummer,
                        Start_des_Projektes,
                        Ende_des_Projektes,
                        _Bearbeiter__Personalnummer_,
                        Bezeichnung,
                        Beschreibung,
                        Sollstunden,
                        Status,
                        Text};
                this.Rows.Add(rowProjekteRow);
                return rowProjekteRow;
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                ProjekteDataTable cln = ((ProjekteDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new ProjekteDataTable();
            }
            
            internal void InitVars() {
                this.columnProjektnummer = base.Columns["Projektnummer"];
                this.columnStart_des_Projektes = base.Columns["Start des Projektes"];
                this.columnEnde_des_Projektes = base.Columns["Ende des Projektes"];
                this.column_Bearbeiter__Personalnummer_ = base.Columns["Bearbeiter (Personalnummer)"];
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                this.columnBeschreibung = base.Columns["Beschreibung"];
                this.columnSollstunden = base.Columns["Sollstunden"];
                this.columnStatus = base.Columns["Status"];
                this.columnText = base.Columns["Text"];
            }
            
            private void InitClass() {
                this.columnProjektnummer = new global::System.Data.DataColumn("Projektnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnProjektnummer);
                this.columnStart_des_Projektes = new global::System.Data.DataColumn("Start des Projektes", typeof(global::System.DateTime), null, global::System.Data.MappingType.Attribute);
                this.columnStart_des_Projektes.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Start_des_Projektes");
                this.columnStart_des_Projektes.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Start_des_ProjektesColumn");
                this.columnStart_des_Projektes.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnStart_des_Projektes");
                this.columnStart_des_Projektes.ExtendedProperties.Add("Generator_UserColumnName", "Start des Projektes");
                base.Columns.Add(this.columnStart_des_Projektes);
                this.columnEnde_des_Projektes = new global::System.Data.DataColumn("Ende des Projektes", typeof(global::System.DateTime), null, global::System.Data.MappingType.Attribute);
                this.columnEnde_des_Projektes.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Ende_des_Projektes");
                this.columnEnde_des_Projektes.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Ende_des_ProjektesColumn");
                this.columnEnde_des_Projektes.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnEnde_des_Projektes");
                this.columnEnde_des_Projektes.ExtendedProperties.Add("Generator_UserColumnName", "Ende des Projektes");
                base.Columns.Add(this.columnEnde_des_Projektes);
                this.column_Bearbeiter__Personalnummer_ = new global::System.Data.DataColumn("Bearbeiter (Personalnummer)", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.column_Bearbeiter__Personalnummer_.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "_Bearbeiter__Personalnummer_");
                this.column_Bearbeiter__Personalnummer_.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "_Bearbeiter__Personalnummer_Column");
                this.column_Bearbeiter__Personalnummer_.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "column_Bearbeiter__Personalnummer_");
                this.column_Bearbeiter__Personalnummer_.ExtendedProperties.Add("Generator_UserColumnName", "Bearbeiter (Personalnummer)");
                base.Columns.Add(this.column_Bearbeiter__Personalnummer_);
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBezeichnung);
                this.columnBeschreibung = new global::System.Data.DataColumn("Beschreibung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBeschreibung);
                this.columnSollstunden = new global::System.Data.DataColumn("Sollstunden", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnSollstunden);
                this.columnStatus = new global::System.Data.DataColumn("Status", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnStatus);
                this.columnText = new global::System.Data.DataColumn("Text", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnText);
            }
            
            public ProjekteRow NewProjekteRow() {
                return ((ProjekteRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ProjekteRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(ProjekteRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ProjekteRowChanged != null)) {
                    this.ProjekteRowChanged(this, new ProjekteRowChangeEvent(((ProjekteRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ProjekteRowChanging != null)) {
                    this.ProjekteRowChanging(this, new ProjekteRowChangeEvent(((ProjekteRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ProjekteRowDeleted != null)) {
                    this.ProjekteRowDeleted(this, new ProjekteRowChangeEvent(((ProjekteRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ProjekteRowDeleting != null)) {
                    this.ProjekteRowDeleting(this, new ProjekteRowChangeEvent(((ProjekteRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveProjekteRow(ProjekteRow row) {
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
                attribute2.FixedValue = "ProjekteDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }
        }

    }
}
