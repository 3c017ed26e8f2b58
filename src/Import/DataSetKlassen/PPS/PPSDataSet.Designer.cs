#pragma warning disable 1591

namespace Import.DataSetKlassen.PPS {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("PPSDataSet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    public class PPSDataSet : global::System.Data.DataSet {
        
        private ArbeitsgangDataTable tableArbeitsgang;
        
        private MaschineDataTable tableMaschine;
        
        private WerkzeugDataTable tableWerkzeug;
        
        private TechnologieDataTable tableTechnologie;
        
        private TechnologiePositionDataTable tableTechnologiePosition;
        
        private global::System.Data.DataRelation relationTechnologieTechnologiePosition;
        
        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public PPSDataSet() {
            this.BeginInit();
            this.InitClass();
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler1;
            base.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected PPSDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context, false) {
            if ((this.IsBinarySerialized(info, context) == true)) {
                this.InitVars(false);
                global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            if ((this.DetermineSchemaSerializationMode(info, context) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
                if ((ds.Tables["Arbeitsgang"] != null)) {
                    base.Tables.Add(new ArbeitsgangDataTable(ds.Tables["Arbeitsgang"]));
                }
                if ((ds.Tables["Maschine"] != null)) {
                    base.Tables.Add(new MaschineDataTable(ds.Tables["Maschine"]));
                }
                if ((ds.Tables["Werkzeug"] != null)) {
                    base.Tables.Add(new WerkzeugDataTable(ds.Tables["Werkzeug"]));
                }
                if ((ds.Tables["Technologie"] != null)) {
                    base.Tables.Add(new TechnologieDataTable(ds.Tables["Technologie"]));
                }
                if ((ds.Tables["TechnologiePosition"] != null)) {
                    base.Tables.Add(new TechnologiePositionDataTable(ds.Tables["TechnologiePosition"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
            }
            this.GetSerializationData(info, context);
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Browsable(false)]
        public ArbeitsgangDataTable Arbeitsgang {
            get {
                return this.tableArbeitsgang;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Browsable(false)]
        public MaschineDataTable Maschine {
            get {
                return this.tableMaschine;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Browsable(false)]
        public WerkzeugDataTable Werkzeug {
            get {
                return this.tableWerkzeug;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Browsable(false)]
        public TechnologieDataTable Technologie {
            get {
                return this.tableTechnologie;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Browsable(false)]
        public TechnologiePositionDataTable TechnologiePosition {
            get {
                return this.tableTechnologiePosition;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [global::System.ComponentModel.Browsable(true)]
        public override global::System.Data.SchemaSerializationMode SchemaSerializationMode {
            get {
                return this._schemaSerializationMode;
            }
            set {
                this._schemaSerializationMode = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataTableCollection Tables {
            get {
                return base.Tables;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataRelationCollection Relations {
            get {
                return base.Relations;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override global::System.Data.DataSet Clone() {
            PPSDataSet cln = ((PPSDataSet)(base.Clone()));
            cln.InitVars();
            cln.SchemaSerializationMode = this.SchemaSerializationMode;
            return cln;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override bool ShouldSerializeRelations() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                this.Reset();
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXml(reader);
                if ((ds.Tables["Arbeitsgang"] != null)) {
                    base.Tables.Add(new ArbeitsgangDataTable(ds.Tables["Arbeitsgang"]));
                }
                if ((ds.Tables["Maschine"] != null)) {
                    base.Tables.Add(new MaschineDataTable(ds.Tables["Maschine"]));
                }
                if ((ds.Tables["Werkzeug"] != null)) {
                    base.Tables.Add(new WerkzeugDataTable(ds.Tables["Werkzeug"]));
                }
                if ((ds.Tables["Technologie"] != null)) {
                    base.Tables.Add(new TechnologieDataTable(ds.Tables["Technologie"]));
                }
                if ((ds.Tables["TechnologiePosition"] != null)) {
                    base.Tables.Add(new TechnologiePositionDataTable(ds.Tables["TechnologiePosition"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXml(reader);
                this.InitVars();
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            stream.Position = 0;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars() {
            this.InitVars(true);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars(bool initTable) {
            this.tableArbeitsgang = ((ArbeitsgangDataTable)(base.Tables["Arbeitsgang"]));
            if ((initTable == true)) {
                if ((this.tableArbeitsgang != null)) {
                    this.tableArbeitsgang.InitVars();
                }
            }
            this.tableMaschine = ((MaschineDataTable)(base.Tables["Maschine"]));
            if ((initTable == true)) {
                if ((this.tableMaschine != null)) {
                    this.tableMaschine.InitVars();
                }
            }
            this.tableWerkzeug = ((WerkzeugDataTable)(base.Tables["Werkzeug"]));
            if ((initTable == true)) {
                if ((this.tableWerkzeug != null)) {
                    this.tableWerkzeug.InitVars();
                }
            }
            this.tableTechnologie = ((TechnologieDataTable)(base.Tables["Technologie"]));
            if ((initTable == true)) {
                if ((this.tableTechnologie != null)) {
                    this.tableTechnologie.InitVars();
                }
            }
            this.tableTechnologiePosition = ((TechnologiePositionDataTable)(base.Tables["TechnologiePosition"]));
            if ((initTable == true)) {
                if ((this.tableTechnologiePosition != null)) {
                    this.tableTechnologiePosition.InitVars();
                }
            }
            this.relationTechnologieTechnologiePosition = this.Relations["TechnologieTechnologiePosition"];
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass() {
            this.DataSetName = "PPSDataSet";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/PPSDataSet.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.tableArbeitsgang = new ArbeitsgangDataTable();
            base.Tables.Add(this.tableArbeitsgang);
            this.tableMaschine = new MaschineDataTable();
            base.Tables.Add(this.tableMaschine);
            this.tableWerkzeug = new WerkzeugDataTable();
            base.Tables.Add(this.tableWerkzeug);
            this.tableTechnologie = new TechnologieDataTable();
            base.Tables.Add(this.tableTechnologie);
            this.tableTechnologiePosition = new TechnologiePositionDataTable();
            base.Tables.Add(this.tableTechnologiePosition);
            global::System.Data.ForeignKeyConstraint fkc;
            fkc = new global::System.Data.ForeignKeyConstraint("TechnologieTechnologiePosition", new global::System.Data.DataColumn[1] {
                        this.tableTechnologie.TechnologienummerColumn}, new global::System.Data.DataColumn[1] {
                        this.tableTechnologiePosition.TechnologienummerColumn});
            this.tableTechnologiePosition.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            this.relationTechnologieTechnologiePosition = new global::System.Data.DataRelation("TechnologieTechnologiePosition", new global::System.Data.DataColumn[1] {
                        this.tableTechnologie.TechnologienummerColumn}, new global::System.Data.DataColumn[1] {
                        this.tableTechnologiePosition.TechnologienummerColumn}, false);
            this.Relations.Add(this.relationTechnologieTechnologiePosition);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeArbeitsgang() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeMaschine() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeWerkzeug() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeTechnologie() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeTechnologiePosition() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
            PPSDataSet ds = new PPSDataSet();
            global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
            if (!xs.Contains(ds.Namespace)) xs.Add(ds.GetSchemaSerializable());
            global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            return type;
        }

        public delegate void ArbeitsgangRowChangeEventHandler(object sender, ArbeitsgangRowChangeEvent e);
        
        public delegate void MaschineRowChangeEventHandler(object sender, MaschineRowChangeEvent e);
        
        public delegate void TechnologiePositionRowChangeEventHandler(object sender, TechnologiePositionRowChangeEvent e);
        
        public delegate void TechnologieRowChangeEventHandler(object sender, TechnologieRowChangeEvent e);
        
        public delegate void WerkzeugRowChangeEventHandler(object sender, WerkzeugRowChangeEvent e);

        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public class ArbeitsgangDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnNummer;
            
            private global::System.Data.DataColumn columnBezeichnung;
            
            private global::System.Data.DataColumn columnTA;
            
            private global::System.Data.DataColumn columnTSMaschine;
            
            private global::System.Data.DataColumn columnTSLohn;
            
            private global::System.Data.DataColumn columnAusbringEinheit;
            
            private global::System.Data.DataColumn columnBemerkung;
            
            private global::System.Data.DataColumn columnPersonalnummer;
            
            private global::System.Data.DataColumn columnLohnkosten_pro_Minute;
            
            private global::System.Data.DataColumn columnMaschinennummer;
            
            private global::System.Data.DataColumn columnMaschinenkosten_TA_pro_Minute;
            
            private global::System.Data.DataColumn columnMaschinenkosten_TS_pro_Minute;
            
            private global::System.Data.DataColumn columnMaschinenkosten_Fix;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ArbeitsgangDataTable() {
                this.TableName = "Arbeitsgang";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ArbeitsgangDataTable(global::System.Data.DataTable table) {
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
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected ArbeitsgangDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NummerColumn {
                get {
                    return this.columnNummer;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn BezeichnungColumn {
                get {
                    return this.columnBezeichnung;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TAColumn {
                get {
                    return this.columnTA;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TSMaschineColumn {
                get {
                    return this.columnTSMaschine;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TSLohnColumn {
                get {
                    return this.columnTSLohn;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AusbringEinheitColumn {
                get {
                    return this.columnAusbringEinheit;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn BemerkungColumn {
                get {
                    return this.columnBemerkung;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PersonalnummerColumn {
                get {
                    return this.columnPersonalnummer;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Lohnkosten_pro_MinuteColumn {
                get {
                    return this.columnLohnkosten_pro_Minute;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MaschinennummerColumn {
                get {
                    return this.columnMaschinennummer;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Maschinenkosten_TA_pro_MinuteColumn {
                get {
                    return this.columnMaschinenkosten_TA_pro_Minute;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Maschinenkosten_TS_pro_MinuteColumn {
                get {
                    return this.columnMaschinenkosten_TS_pro_Minute;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Maschinenkosten_FixColumn {
                get {
                    return this.columnMaschinenkosten_Fix;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ArbeitsgangRow this[int index] {
                get {
                    return ((ArbeitsgangRow)(this.Rows[index]));
                }
            }
            
            public event ArbeitsgangRowChangeEventHandler ArbeitsgangRowChanging;
            
            public event ArbeitsgangRowChangeEventHandler ArbeitsgangRowChanged;
            
            public event ArbeitsgangRowChangeEventHandler ArbeitsgangRowDeleting;
            
            public event ArbeitsgangRowChangeEventHandler ArbeitsgangRowDeleted;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddArbeitsgangRow(ArbeitsgangRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ArbeitsgangRow AddArbeitsgangRow(string Nummer, string Bezeichnung, decimal TA, decimal TSMaschine, decimal TSLohn, string AusbringEinheit, string Bemerkung, string Personalnummer, decimal Lohnkosten_pro_Minute, string Maschinennummer, decimal Maschinenkosten_TA_pro_Minute, decimal Maschinenkosten_TS_pro_Minute, decimal Maschinenkosten_Fix) {
                ArbeitsgangRow rowArbeitsgangRow = ((ArbeitsgangRow)(this.NewRow()));
                rowArbeitsgangRow.ItemArray = new object[] {
                        Nummer,
                        Bezeichnung,
                        TA,
                        TSMaschine,
                        TSLohn,
                        AusbringEinheit,
                        Bemerkung,
                        Personalnummer,
                        Lohnkosten_pro_Minute,
                        Maschinennummer,
                        Maschinenkosten_TA_pro_Minute,
                        Maschinenkosten_TS_pro_Minute,
                        Maschinenkosten_Fix};
                this.Rows.Add(rowArbeitsgangRow);
                return rowArbeitsgangRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                ArbeitsgangDataTable cln = ((ArbeitsgangDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new ArbeitsgangDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnNummer = base.Columns["Nummer"];
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                this.columnTA = base.Columns["TA"];
                this.columnTSMaschine = base.Columns["TSMaschine"];
                this.columnTSLohn = base.Columns["TSLohn"];
                this.columnAusbringEinheit = base.Columns["AusbringEinheit"];
                this.columnBemerkung = base.Columns["Bemerkung"];
                this.columnPersonalnummer = base.Columns["Personalnummer"];
                this.columnLohnkosten_pro_Minute = base.Columns["Lohnkosten pro Minute"];
                this.columnMaschinennummer = base.Columns["Maschinennummer"];
                this.columnMaschinenkosten_TA_pro_Minute = base.Columns["Maschinenkosten TA pro Minute"];
                this.columnMaschinenkosten_TS_pro_Minute = base.Columns["Maschinenkosten TS pro Minute"];
                this.columnMaschinenkosten_Fix = base.Columns["Maschinenkosten Fix"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnNummer = new global::System.Data.DataColumn("Nummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnNummer);
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBezeichnung);
                this.columnTA = new global::System.Data.DataColumn("TA", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnTA);
                this.columnTSMaschine = new global::System.Data.DataColumn("TSMaschine", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnTSMaschine);
                this.columnTSLohn = new global::System.Data.DataColumn("TSLohn", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnTSLohn);
                this.columnAusbringEinheit = new global::System.Data.DataColumn("AusbringEinheit", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnAusbringEinheit);
                this.columnBemerkung = new global::System.Data.DataColumn("Bemerkung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBemerkung);
                this.columnPersonalnummer = new global::System.Data.DataColumn("Personalnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnPersonalnummer);
                this.columnLohnkosten_pro_Minute = new global::System.Data.DataColumn("Lohnkosten pro Minute", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                this.columnLohnkosten_pro_Minute.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Lohnkosten_pro_Minute");
                this.columnLohnkosten_pro_Minute.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Lohnkosten_pro_MinuteColumn");
                this.columnLohnkosten_pro_Minute.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnLohnkosten_pro_Minute");
                this.columnLohnkosten_pro_Minute.ExtendedProperties.Add("Generator_UserColumnName", "Lohnkosten pro Minute");
                base.Columns.Add(this.columnLohnkosten_pro_Minute);
                this.columnMaschinennummer = new global::System.Data.DataColumn("Maschinennummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnMaschinennummer);
                this.columnMaschinenkosten_TA_pro_Minute = new global::System.Data.DataColumn("Maschinenkosten TA pro Minute", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                this.columnMaschinenkosten_TA_pro_Minute.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Maschinenkosten_TA_pro_Minute");
                this.columnMaschinenkosten_TA_pro_Minute.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Maschinenkosten_TA_pro_MinuteColumn");
                this.columnMaschinenkosten_TA_pro_Minute.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnMaschinenkosten_TA_pro_Minute");
                this.columnMaschinenkosten_TA_pro_Minute.ExtendedProperties.Add("Generator_UserColumnName", "Maschinenkosten TA pro Minute");
                base.Columns.Add(this.columnMaschinenkosten_TA_pro_Minute);
                this.columnMaschinenkosten_TS_pro_Minute = new global::System.Data.DataColumn("Maschinenkosten TS pro Minute", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                this.columnMaschinenkosten_TS_pro_Minute.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Maschinenkosten_TS_pro_Minute");
                this.columnMaschinenkosten_TS_pro_Minute.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Maschinenkosten_TS_pro_MinuteColumn");
                this.columnMaschinenkosten_TS_pro_Minute.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnMaschinenkosten_TS_pro_Minute");
                this.columnMaschinenkosten_TS_pro_Minute.ExtendedProperties.Add("Generator_UserColumnName", "Maschinenkosten TS pro Minute");
                base.Columns.Add(this.columnMaschinenkosten_TS_pro_Minute);
                this.columnMaschinenkosten_Fix = new global::System.Data.DataColumn("Maschinenkosten Fix", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                this.columnMaschinenkosten_Fix.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Maschinenkosten_Fix");
                this.columnMaschinenkosten_Fix.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Maschinenkosten_FixColumn");
                this.columnMaschinenkosten_Fix.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnMaschinenkosten_Fix");
                this.columnMaschinenkosten_Fix.ExtendedProperties.Add("Generator_UserColumnName", "Maschinenkosten Fix");
                base.Columns.Add(this.columnMaschinenkosten_Fix);
                this.columnNummer.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnBezeichnung.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnTA.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnTSMaschine.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnTSLohn.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnAusbringEinheit.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnBemerkung.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnPersonalnummer.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnLohnkosten_pro_Minute.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnMaschinennummer.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnMaschinenkosten_TA_pro_Minute.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnMaschinenkosten_TS_pro_Minute.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnMaschinenkosten_Fix.Namespace = "http://tempuri.org/PPSDataSet.xsd";
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ArbeitsgangRow NewArbeitsgangRow() {
                return ((ArbeitsgangRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ArbeitsgangRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(ArbeitsgangRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ArbeitsgangRowChanged != null)) {
                    this.ArbeitsgangRowChanged(this, new ArbeitsgangRowChangeEvent(((ArbeitsgangRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ArbeitsgangRowChanging != null)) {
                    this.ArbeitsgangRowChanging(this, new ArbeitsgangRowChangeEvent(((ArbeitsgangRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ArbeitsgangRowDeleted != null)) {
                    this.ArbeitsgangRowDeleted(this, new ArbeitsgangRowChangeEvent(((ArbeitsgangRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ArbeitsgangRowDeleting != null)) {
                    this.ArbeitsgangRowDeleting(this, new ArbeitsgangRowChangeEvent(((ArbeitsgangRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveArbeitsgangRow(ArbeitsgangRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                PPSDataSet ds = new PPSDataSet();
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
                attribute2.FixedValue = "ArbeitsgangDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public class MaschineDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnMaschinennummer;
            
            private global::System.Data.DataColumn columnBezeichnung;
            
            private global::System.Data.DataColumn columnKosten_TA_pro_Minute;
            
            private global::System.Data.DataColumn columnKosten_TS_pro_Minute;
            
            private global::System.Data.DataColumn columnKosten_Fix;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MaschineDataTable() {
                this.TableName = "Maschine";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal MaschineDataTable(global::System.Data.DataTable table) {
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
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected MaschineDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MaschinennummerColumn {
                get {
                    return this.columnMaschinennummer;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn BezeichnungColumn {
                get {
                    return this.columnBezeichnung;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Kosten_TA_pro_MinuteColumn {
                get {
                    return this.columnKosten_TA_pro_Minute;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Kosten_TS_pro_MinuteColumn {
                get {
                    return this.columnKosten_TS_pro_Minute;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Kosten_FixColumn {
                get {
                    return this.columnKosten_Fix;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MaschineRow this[int index] {
                get {
                    return ((MaschineRow)(this.Rows[index]));
                }
            }
            
            public event MaschineRowChangeEventHandler MaschineRowChanging;
            
            public event MaschineRowChangeEventHandler MaschineRowChanged;
            
            public event MaschineRowChangeEventHandler MaschineRowDeleting;
            
            public event MaschineRowChangeEventHandler MaschineRowDeleted;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddMaschineRow(MaschineRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MaschineRow AddMaschineRow(string Maschinennummer, string Bezeichnung, decimal Kosten_TA_pro_Minute, decimal Kosten_TS_pro_Minute, decimal Kosten_Fix) {
                MaschineRow rowMaschineRow = ((MaschineRow)(this.NewRow()));
                rowMaschineRow.ItemArray = new object[] {
                        Maschinennummer,
                        Bezeichnung,
                        Kosten_TA_pro_Minute,
                        Kosten_TS_pro_Minute,
                        Kosten_Fix};
                this.Rows.Add(rowMaschineRow);
                return rowMaschineRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                MaschineDataTable cln = ((MaschineDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new MaschineDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnMaschinennummer = base.Columns["Maschinennummer"];
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                this.columnKosten_TA_pro_Minute = base.Columns["Kosten TA pro Minute"];
                this.columnKosten_TS_pro_Minute = base.Columns["Kosten TS pro Minute"];
                this.columnKosten_Fix = base.Columns["Kosten Fix"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnMaschinennummer = new global::System.Data.DataColumn("Maschinennummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnMaschinennummer);
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBezeichnung);
                this.columnKosten_TA_pro_Minute = new global::System.Data.DataColumn("Kosten TA pro Minute", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                this.columnKosten_TA_pro_Minute.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Kosten_TA_pro_Minute");
                this.columnKosten_TA_pro_Minute.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Kosten_TA_pro_MinuteColumn");
                this.columnKosten_TA_pro_Minute.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnKosten_TA_pro_Minute");
                this.columnKosten_TA_pro_Minute.ExtendedProperties.Add("Generator_UserColumnName", "Kosten TA pro Minute");
                base.Columns.Add(this.columnKosten_TA_pro_Minute);
                this.columnKosten_TS_pro_Minute = new global::System.Data.DataColumn("Kosten TS pro Minute", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                this.columnKosten_TS_pro_Minute.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Kosten_TS_pro_Minute");
                this.columnKosten_TS_pro_Minute.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Kosten_TS_pro_MinuteColumn");
                this.columnKosten_TS_pro_Minute.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnKosten_TS_pro_Minute");
                this.columnKosten_TS_pro_Minute.ExtendedProperties.Add("Generator_UserColumnName", "Kosten TS pro Minute");
                base.Columns.Add(this.columnKosten_TS_pro_Minute);
                this.columnKosten_Fix = new global::System.Data.DataColumn("Kosten Fix", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                this.columnKosten_Fix.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Kosten_Fix");
                this.columnKosten_Fix.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Kosten_FixColumn");
                this.columnKosten_Fix.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnKosten_Fix");
                this.columnKosten_Fix.ExtendedProperties.Add("Generator_UserColumnName", "Kosten Fix");
                base.Columns.Add(this.columnKosten_Fix);
                this.columnMaschinennummer.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnBezeichnung.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnKosten_TA_pro_Minute.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnKosten_TS_pro_Minute.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnKosten_Fix.Namespace = "http://tempuri.org/PPSDataSet.xsd";
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MaschineRow NewMaschineRow() {
                return ((MaschineRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new MaschineRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(MaschineRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.MaschineRowChanged != null)) {
                    this.MaschineRowChanged(this, new MaschineRowChangeEvent(((MaschineRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.MaschineRowChanging != null)) {
                    this.MaschineRowChanging(this, new MaschineRowChangeEvent(((MaschineRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.MaschineRowDeleted != null)) {
                    this.MaschineRowDeleted(this, new MaschineRowChangeEvent(((MaschineRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.MaschineRowDeleting != null)) {
                    this.MaschineRowDeleting(this, new MaschineRowChangeEvent(((MaschineRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveMaschineRow(MaschineRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                PPSDataSet ds = new PPSDataSet();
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
                attribute2.FixedValue = "MaschineDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public class WerkzeugDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnWerkzeugnummer;
            
            private global::System.Data.DataColumn columnBezeichnung;
            
            private global::System.Data.DataColumn columnKosten;
            
            private global::System.Data.DataColumn columnNotiz;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public WerkzeugDataTable() {
                this.TableName = "Werkzeug";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal WerkzeugDataTable(global::System.Data.DataTable table) {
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
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected WerkzeugDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn WerkzeugnummerColumn {
                get {
                    return this.columnWerkzeugnummer;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn BezeichnungColumn {
                get {
                    return this.columnBezeichnung;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn KostenColumn {
                get {
                    return this.columnKosten;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NotizColumn {
                get {
                    return this.columnNotiz;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public WerkzeugRow this[int index] {
                get {
                    return ((WerkzeugRow)(this.Rows[index]));
                }
            }
            
            public event WerkzeugRowChangeEventHandler WerkzeugRowChanging;
            
            public event WerkzeugRowChangeEventHandler WerkzeugRowChanged;
            
            public event WerkzeugRowChangeEventHandler WerkzeugRowDeleting;
            
            public event WerkzeugRowChangeEventHandler WerkzeugRowDeleted;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddWerkzeugRow(WerkzeugRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public WerkzeugRow AddWerkzeugRow(string Werkzeugnummer, string Bezeichnung, decimal Kosten, string Notiz) {
                WerkzeugRow rowWerkzeugRow = ((WerkzeugRow)(this.NewRow()));
                rowWerkzeugRow.ItemArray = new object[] {
                        Werkzeugnummer,
                        Bezeichnung,
                        Kosten,
                        Notiz};
                this.Rows.Add(rowWerkzeugRow);
                return rowWerkzeugRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                WerkzeugDataTable cln = ((WerkzeugDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new WerkzeugDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnWerkzeugnummer = base.Columns["Werkzeugnummer"];
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                this.columnKosten = base.Columns["Kosten"];
                this.columnNotiz = base.Columns["Notiz"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnWerkzeugnummer = new global::System.Data.DataColumn("Werkzeugnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnWerkzeugnummer);
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBezeichnung);
                this.columnKosten = new global::System.Data.DataColumn("Kosten", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKosten);
                this.columnNotiz = new global::System.Data.DataColumn("Notiz", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnNotiz);
                this.columnWerkzeugnummer.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnBezeichnung.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnKosten.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnNotiz.Namespace = "http://tempuri.org/PPSDataSet.xsd";
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public WerkzeugRow NewWerkzeugRow() {
                return ((WerkzeugRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new WerkzeugRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(WerkzeugRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.WerkzeugRowChanged != null)) {
                    this.WerkzeugRowChanged(this, new WerkzeugRowChangeEvent(((WerkzeugRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.WerkzeugRowChanging != null)) {
                    this.WerkzeugRowChanging(this, new WerkzeugRowChangeEvent(((WerkzeugRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.WerkzeugRowDeleted != null)) {
                    this.WerkzeugRowDeleted(this, new WerkzeugRowChangeEvent(((WerkzeugRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.WerkzeugRowDeleting != null)) {
                    this.WerkzeugRowDeleting(this, new WerkzeugRowChangeEvent(((WerkzeugRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveWerkzeugRow(WerkzeugRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                PPSDataSet ds = new PPSDataSet();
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
                attribute2.FixedValue = "WerkzeugDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public class TechnologieDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnTechnologienummer;
            
            private global::System.Data.DataColumn columnMatchcode;
            
            private global::System.Data.DataColumn columnBezeichnung;
            
            private global::System.Data.DataColumn columnLosgröße_Wert;
            
            private global::System.Data.DataColumn columnLosgröße_Einheit;
            
            private global::System.Data.DataColumn columnBearbeiternummer;
            
            private global::System.Data.DataColumn columnGeändert_am;
            
            private global::System.Data.DataColumn columnBemerkung;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TechnologieDataTable() {
                this.TableName = "Technologie";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TechnologieDataTable(global::System.Data.DataTable table) {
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
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected TechnologieDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TechnologienummerColumn {
                get {
                    return this.columnTechnologienummer;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MatchcodeColumn {
                get {
                    return this.columnMatchcode;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn BezeichnungColumn {
                get {
                    return this.columnBezeichnung;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Losgröße_WertColumn {
                get {
                    return this.columnLosgröße_Wert;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Losgröße_EinheitColumn {
                get {
                    return this.columnLosgröße_Einheit;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn BearbeiternummerColumn {
                get {
                    return this.columnBearbeiternummer;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Geändert_amColumn {
                get {
                    return this.columnGeändert_am;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn BemerkungColumn {
                get {
                    return this.columnBemerkung;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TechnologieRow this[int index] {
                get {
                    return ((TechnologieRow)(this.Rows[index]));
                }
            }
            
            public event TechnologieRowChangeEventHandler TechnologieRowChanging;
            
            public event TechnologieRowChangeEventHandler TechnologieRowChanged;
            
            public event TechnologieRowChangeEventHandler TechnologieRowDeleting;
            
            public event TechnologieRowChangeEventHandler TechnologieRowDeleted;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddTechnologieRow(TechnologieRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TechnologieRow AddTechnologieRow(string Technologienummer, string Matchcode, string Bezeichnung, decimal Losgröße_Wert, string Losgröße_Einheit, string Bearbeiternummer, System.DateTime Geändert_am, string Bemerkung) {
                TechnologieRow rowTechnologieRow = ((TechnologieRow)(this.NewRow()));
                rowTechnologieRow.ItemArray = new object[] {
                        Technologienummer,
                        Matchcode,
                        Bezeichnung,
                        Losgröße_Wert,
                        Losgröße_Einheit,
                        Bearbeiternummer,
                        Geändert_am,
                        Bemerkung};
                this.Rows.Add(rowTechnologieRow);
                return rowTechnologieRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TechnologieRow FindByTechnologienummer(string Technologienummer) {
                return ((TechnologieRow)(this.Rows.Find(new object[] {
                            Technologienummer})));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                TechnologieDataTable cln = ((TechnologieDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new TechnologieDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnTechnologienummer = base.Columns["Technologienummer"];
                this.columnMatchcode = base.Columns["Matchcode"];
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                this.columnLosgröße_Wert = base.Columns["Losgröße Wert"];
                this.columnLosgröße_Einheit = base.Columns["Losgröße Einheit"];
                this.columnBearbeiternummer = base.Columns["Bearbeiternummer"];
                this.columnGeändert_am = base.Columns["Geändert am"];
                this.columnBemerkung = base.Columns["Bemerkung"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnTechnologienummer = new global::System.Data.DataColumn("Technologienummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnTechnologienummer);
                this.columnMatchcode = new global::System.Data.DataColumn("Matchcode", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnMatchcode);
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBezeichnung);
                this.columnLosgröße_Wert = new global::System.Data.DataColumn("Losgröße Wert", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                this.columnLosgröße_Wert.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Losgröße_Wert");
                this.columnLosgröße_Wert.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Losgröße_WertColumn");
                this.columnLosgröße_Wert.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnLosgröße_Wert");
                this.columnLosgröße_Wert.ExtendedProperties.Add("Generator_UserColumnName", "Losgröße Wert");
                base.Columns.Add(this.columnLosgröße_Wert);
                this.columnLosgröße_Einheit = new global::System.Data.DataColumn("Losgröße Einheit", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.columnLosgröße_Einheit.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Losgröße_Einheit");
                this.columnLosgröße_Einheit.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Losgröße_EinheitColumn");
                this.columnLosgröße_Einheit.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnLosgröße_Einheit");
                this.columnLosgröße_Einheit.ExtendedProperties.Add("Generator_UserColumnName", "Losgröße Einheit");
                base.Columns.Add(this.columnLosgröße_Einheit);
                this.columnBearbeiternummer = new global::System.Data.DataColumn("Bearbeiternummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBearbeiternummer);
                this.columnGeändert_am = new global::System.Data.DataColumn("Geändert am", typeof(global::System.DateTime), null, global::System.Data.MappingType.Attribute);
                this.columnGeändert_am.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Geändert_am");
                this.columnGeändert_am.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Geändert_amColumn");
                this.columnGeändert_am.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnGeändert_am");
                this.columnGeändert_am.ExtendedProperties.Add("Generator_UserColumnName", "Geändert am");
                base.Columns.Add(this.columnGeändert_am);
                this.columnBemerkung = new global::System.Data.DataColumn("Bemerkung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBemerkung);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("PPSDataSetKey1", new global::System.Data.DataColumn[] {
                                this.columnTechnologienummer}, true));
                this.columnTechnologienummer.AllowDBNull = false;
                this.columnTechnologienummer.Unique = true;
                this.columnTechnologienummer.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnMatchcode.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnBezeichnung.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnLosgröße_Wert.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnLosgröße_Einheit.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnBearbeiternummer.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnGeändert_am.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnBemerkung.Namespace = "http://tempuri.org/PPSDataSet.xsd";
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TechnologieRow NewTechnologieRow() {
                return ((TechnologieRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new TechnologieRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(TechnologieRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.TechnologieRowChanged != null)) {
                    this.TechnologieRowChanged(this, new TechnologieRowChangeEvent(((TechnologieRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.TechnologieRowChanging != null)) {
                    this.TechnologieRowChanging(this, new TechnologieRowChangeEvent(((TechnologieRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.TechnologieRowDeleted != null)) {
                    this.TechnologieRowDeleted(this, new TechnologieRowChangeEvent(((TechnologieRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.TechnologieRowDeleting != null)) {
                    this.TechnologieRowDeleting(this, new TechnologieRowChangeEvent(((TechnologieRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveTechnologieRow(TechnologieRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                PPSDataSet ds = new PPSDataSet();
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
                attribute2.FixedValue = "TechnologieDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public class TechnologiePositionDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnTechnologienummer;
            
            private global::System.Data.DataColumn columnArt;
            
            private global::System.Data.DataColumn columnMenge;
            
            private global::System.Data.DataColumn columnNummer;
            
            private global::System.Data.DataColumn columnBezeichnung;
            
            private global::System.Data.DataColumn columnEinheit;
            
            private global::System.Data.DataColumn columnBemerkung;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TechnologiePositionDataTable() {
                this.TableName = "TechnologiePosition";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TechnologiePositionDataTable(global::System.Data.DataTable table) {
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
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected TechnologiePositionDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TechnologienummerColumn {
                get {
                    return this.columnTechnologienummer;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ArtColumn {
                get {
                    return this.columnArt;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MengeColumn {
                get {
                    return this.columnMenge;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NummerColumn {
                get {
                    return this.columnNummer;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn BezeichnungColumn {
                get {
                    return this.columnBezeichnung;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EinheitColumn {
                get {
                    return this.columnEinheit;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn BemerkungColumn {
                get {
                    return this.columnBemerkung;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TechnologiePositionRow this[int index] {
                get {
                    return ((TechnologiePositionRow)(this.Rows[index]));
                }
            }
            
            public event TechnologiePositionRowChangeEventHandler TechnologiePositionRowChanging;
            
            public event TechnologiePositionRowChangeEventHandler TechnologiePositionRowChanged;
            
            public event TechnologiePositionRowChangeEventHandler TechnologiePositionRowDeleting;
            
            public event TechnologiePositionRowChangeEventHandler TechnologiePositionRowDeleted;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddTechnologiePositionRow(TechnologiePositionRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TechnologiePositionRow AddTechnologiePositionRow(TechnologieRow parentTechnologieRowByTechnologieTechnologiePosition, string Art, decimal Menge, string Nummer, string Bezeichnung, string Einheit, string Bemerkung) {
                TechnologiePositionRow rowTechnologiePositionRow = ((TechnologiePositionRow)(this.NewRow()));
                rowTechnologiePositionRow.ItemArray = new object[] {
                        parentTechnologieRowByTechnologieTechnologiePosition[0],
                        Art,
                        Menge,
                        Nummer,
                        Bezeichnung,
                        Einheit,
                        Bemerkung};
                this.Rows.Add(rowTechnologiePositionRow);
                return rowTechnologiePositionRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                TechnologiePositionDataTable cln = ((TechnologiePositionDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new TechnologiePositionDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnTechnologienummer = base.Columns["Technologienummer"];
                this.columnArt = base.Columns["Art"];
                this.columnMenge = base.Columns["Menge"];
                this.columnNummer = base.Columns["Nummer"];
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                this.columnEinheit = base.Columns["Einheit"];
                this.columnBemerkung = base.Columns["Bemerkung"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnTechnologienummer = new global::System.Data.DataColumn("Technologienummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnTechnologienummer);
                this.columnArt = new global::System.Data.DataColumn("Art", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnArt);
                this.columnMenge = new global::System.Data.DataColumn("Menge", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnMenge);
                this.columnNummer = new global::System.Data.DataColumn("Nummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnNummer);
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBezeichnung);
                this.columnEinheit = new global::System.Data.DataColumn("Einheit", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnEinheit);
                this.columnBemerkung = new global::System.Data.DataColumn("Bemerkung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBemerkung);
                this.columnTechnologienummer.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnArt.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnMenge.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnNummer.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnBezeichnung.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnEinheit.Namespace = "http://tempuri.org/PPSDataSet.xsd";
                this.columnBemerkung.Namespace = "http://tempuri.org/PPSDataSet.xsd";
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TechnologiePositionRow NewTechnologiePositionRow() {
                return ((TechnologiePositionRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new TechnologiePositionRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(TechnologiePositionRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.TechnologiePositionRowChanged != null)) {
                    this.TechnologiePositionRowChanged(this, new TechnologiePositionRowChangeEvent(((TechnologiePositionRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.TechnologiePositionRowChanging != null)) {
                    this.TechnologiePositionRowChanging(this, new TechnologiePositionRowChangeEvent(((TechnologiePositionRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.TechnologiePositionRowDeleted != null)) {
                    this.TechnologiePositionRowDeleted(this, new TechnologiePositionRowChangeEvent(((TechnologiePositionRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.TechnologiePositionRowDeleting != null)) {
                    this.TechnologiePositionRowDeleting(this, new TechnologiePositionRowChangeEvent(((TechnologiePositionRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveTechnologiePositionRow(TechnologiePositionRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                PPSDataSet ds = new PPSDataSet();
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
                attribute2.FixedValue = "TechnologiePositionDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ArbeitsgangRow : global::System.Data.DataRow {
            
            private ArbeitsgangDataTable tableArbeitsgang;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ArbeitsgangRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableArbeitsgang = ((ArbeitsgangDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Nummer {
                get {
                    try {
                        return ((string)(this[this.tableArbeitsgang.NummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Nummer in Tabelle Arbeitsgang ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArbeitsgang.NummerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableArbeitsgang.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bezeichnung in Tabelle Arbeitsgang ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArbeitsgang.BezeichnungColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal TA {
                get {
                    try {
                        return ((decimal)(this[this.tableArbeitsgang.TAColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte TA in Tabelle Arbeitsgang ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArbeitsgang.TAColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal TSMaschine {
                get {
                    try {
                        return ((decimal)(this[this.tableArbeitsgang.TSMaschineColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte TSMaschine in Tabelle Arbeitsgang ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArbeitsgang.TSMaschineColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal TSLohn {
                get {
                    try {
                        return ((decimal)(this[this.tableArbeitsgang.TSLohnColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte TSLohn in Tabelle Arbeitsgang ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArbeitsgang.TSLohnColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AusbringEinheit {
                get {
                    try {
                        return ((string)(this[this.tableArbeitsgang.AusbringEinheitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte AusbringEinheit in Tabelle Arbeitsgang ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArbeitsgang.AusbringEinheitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Bemerkung {
                get {
                    try {
                        return ((string)(this[this.tableArbeitsgang.BemerkungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bemerkung in Tabelle Arbeitsgang ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArbeitsgang.BemerkungColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Personalnummer {
                get {
                    try {
                        return ((string)(this[this.tableArbeitsgang.PersonalnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Personalnummer in Tabelle Arbeitsgang ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArbeitsgang.PersonalnummerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal Lohnkosten_pro_Minute {
                get {
                    try {
                        return ((decimal)(this[this.tableArbeitsgang.Lohnkosten_pro_MinuteColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Lohnkosten pro Minute in Tabelle Arbeitsgang ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArbeitsgang.Lohnkosten_pro_MinuteColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Maschinennummer {
                get {
                    try {
                        return ((string)(this[this.tableArbeitsgang.MaschinennummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Maschinennummer in Tabelle Arbeitsgang ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArbeitsgang.MaschinennummerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal Maschinenkosten_TA_pro_Minute {
                get {
                    try {
                        return ((decimal)(this[this.tableArbeitsgang.Maschinenkosten_TA_pro_MinuteColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Maschinenkosten TA pro Minute in Tabelle Arbeitsgang ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArbeitsgang.Maschinenkosten_TA_pro_MinuteColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal Maschinenkosten_TS_pro_Minute {
                get {
                    try {
                        return ((decimal)(this[this.tableArbeitsgang.Maschinenkosten_TS_pro_MinuteColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Maschinenkosten TS pro Minute in Tabelle Arbeitsgang ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArbeitsgang.Maschinenkosten_TS_pro_MinuteColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal Maschinenkosten_Fix {
                get {
                    try {
                        return ((decimal)(this[this.tableArbeitsgang.Maschinenkosten_FixColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Maschinenkosten Fix in Tabelle Arbeitsgang ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArbeitsgang.Maschinenkosten_FixColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNummerNull() {
                return this.IsNull(this.tableArbeitsgang.NummerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNummerNull() {
                this[this.tableArbeitsgang.NummerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableArbeitsgang.BezeichnungColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBezeichnungNull() {
                this[this.tableArbeitsgang.BezeichnungColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTANull() {
                return this.IsNull(this.tableArbeitsgang.TAColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTANull() {
                this[this.tableArbeitsgang.TAColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTSMaschineNull() {
                return this.IsNull(this.tableArbeitsgang.TSMaschineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTSMaschineNull() {
                this[this.tableArbeitsgang.TSMaschineColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTSLohnNull() {
                return this.IsNull(this.tableArbeitsgang.TSLohnColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTSLohnNull() {
                this[this.tableArbeitsgang.TSLohnColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAusbringEinheitNull() {
                return this.IsNull(this.tableArbeitsgang.AusbringEinheitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAusbringEinheitNull() {
                this[this.tableArbeitsgang.AusbringEinheitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBemerkungNull() {
                return this.IsNull(this.tableArbeitsgang.BemerkungColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBemerkungNull() {
                this[this.tableArbeitsgang.BemerkungColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPersonalnummerNull() {
                return this.IsNull(this.tableArbeitsgang.PersonalnummerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPersonalnummerNull() {
                this[this.tableArbeitsgang.PersonalnummerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLohnkosten_pro_MinuteNull() {
                return this.IsNull(this.tableArbeitsgang.Lohnkosten_pro_MinuteColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLohnkosten_pro_MinuteNull() {
                this[this.tableArbeitsgang.Lohnkosten_pro_MinuteColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaschinennummerNull() {
                return this.IsNull(this.tableArbeitsgang.MaschinennummerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaschinennummerNull() {
                this[this.tableArbeitsgang.MaschinennummerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaschinenkosten_TA_pro_MinuteNull() {
                return this.IsNull(this.tableArbeitsgang.Maschinenkosten_TA_pro_MinuteColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaschinenkosten_TA_pro_MinuteNull() {
                this[this.tableArbeitsgang.Maschinenkosten_TA_pro_MinuteColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaschinenkosten_TS_pro_MinuteNull() {
                return this.IsNull(this.tableArbeitsgang.Maschinenkosten_TS_pro_MinuteColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaschinenkosten_TS_pro_MinuteNull() {
                this[this.tableArbeitsgang.Maschinenkosten_TS_pro_MinuteColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaschinenkosten_FixNull() {
                return this.IsNull(this.tableArbeitsgang.Maschinenkosten_FixColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaschinenkosten_FixNull() {
                this[this.tableArbeitsgang.Maschinenkosten_FixColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class MaschineRow : global::System.Data.DataRow {
            
            private MaschineDataTable tableMaschine;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal MaschineRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableMaschine = ((MaschineDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Maschinennummer {
                get {
                    try {
                        return ((string)(this[this.tableMaschine.MaschinennummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Maschinennummer in Tabelle Maschine ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableMaschine.MaschinennummerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableMaschine.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bezeichnung in Tabelle Maschine ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableMaschine.BezeichnungColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal Kosten_TA_pro_Minute {
                get {
                    try {
                        return ((decimal)(this[this.tableMaschine.Kosten_TA_pro_MinuteColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Kosten TA pro Minute in Tabelle Maschine ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableMaschine.Kosten_TA_pro_MinuteColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal Kosten_TS_pro_Minute {
                get {
                    try {
                        return ((decimal)(this[this.tableMaschine.Kosten_TS_pro_MinuteColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Kosten TS pro Minute in Tabelle Maschine ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableMaschine.Kosten_TS_pro_MinuteColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal Kosten_Fix {
                get {
                    try {
                        return ((decimal)(this[this.tableMaschine.Kosten_FixColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Kosten Fix in Tabelle Maschine ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableMaschine.Kosten_FixColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaschinennummerNull() {
                return this.IsNull(this.tableMaschine.MaschinennummerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaschinennummerNull() {
                this[this.tableMaschine.MaschinennummerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableMaschine.BezeichnungColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBezeichnungNull() {
                this[this.tableMaschine.BezeichnungColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKosten_TA_pro_MinuteNull() {
                return this.IsNull(this.tableMaschine.Kosten_TA_pro_MinuteColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKosten_TA_pro_MinuteNull() {
                this[this.tableMaschine.Kosten_TA_pro_MinuteColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKosten_TS_pro_MinuteNull() {
                return this.IsNull(this.tableMaschine.Kosten_TS_pro_MinuteColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKosten_TS_pro_MinuteNull() {
                this[this.tableMaschine.Kosten_TS_pro_MinuteColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKosten_FixNull() {
                return this.IsNull(this.tableMaschine.Kosten_FixColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKosten_FixNull() {
                this[this.tableMaschine.Kosten_FixColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class WerkzeugRow : global::System.Data.DataRow {
            
            private WerkzeugDataTable tableWerkzeug;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal WerkzeugRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableWerkzeug = ((WerkzeugDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Werkzeugnummer {
                get {
                    try {
                        return ((string)(this[this.tableWerkzeug.WerkzeugnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Werkzeugnummer in Tabelle Werkzeug ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableWerkzeug.WerkzeugnummerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableWerkzeug.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bezeichnung in Tabelle Werkzeug ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableWerkzeug.BezeichnungColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal Kosten {
                get {
                    try {
                        return ((decimal)(this[this.tableWerkzeug.KostenColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Kosten in Tabelle Werkzeug ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableWerkzeug.KostenColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Notiz {
                get {
                    try {
                        return ((string)(this[this.tableWerkzeug.NotizColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Notiz in Tabelle Werkzeug ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableWerkzeug.NotizColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsWerkzeugnummerNull() {
                return this.IsNull(this.tableWerkzeug.WerkzeugnummerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetWerkzeugnummerNull() {
                this[this.tableWerkzeug.WerkzeugnummerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableWerkzeug.BezeichnungColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBezeichnungNull() {
                this[this.tableWerkzeug.BezeichnungColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKostenNull() {
                return this.IsNull(this.tableWerkzeug.KostenColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKostenNull() {
                this[this.tableWerkzeug.KostenColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNotizNull() {
                return this.IsNull(this.tableWerkzeug.NotizColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNotizNull() {
                this[this.tableWerkzeug.NotizColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class TechnologieRow : global::System.Data.DataRow {
            
            private TechnologieDataTable tableTechnologie;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TechnologieRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableTechnologie = ((TechnologieDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Technologienummer {
                get {
                    return ((string)(this[this.tableTechnologie.TechnologienummerColumn]));
                }
                set {
                    this[this.tableTechnologie.TechnologienummerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Matchcode {
                get {
                    try {
                        return ((string)(this[this.tableTechnologie.MatchcodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Matchcode in Tabelle Technologie ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologie.MatchcodeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableTechnologie.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bezeichnung in Tabelle Technologie ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologie.BezeichnungColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal Losgröße_Wert {
                get {
                    try {
                        return ((decimal)(this[this.tableTechnologie.Losgröße_WertColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Losgröße Wert in Tabelle Technologie ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologie.Losgröße_WertColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Losgröße_Einheit {
                get {
                    try {
                        return ((string)(this[this.tableTechnologie.Losgröße_EinheitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Losgröße Einheit in Tabelle Technologie ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologie.Losgröße_EinheitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Bearbeiternummer {
                get {
                    try {
                        return ((string)(this[this.tableTechnologie.BearbeiternummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bearbeiternummer in Tabelle Technologie ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologie.BearbeiternummerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Geändert_am {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableTechnologie.Geändert_amColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Geändert am in Tabelle Technologie ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologie.Geändert_amColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Bemerkung {
                get {
                    try {
                        return ((string)(this[this.tableTechnologie.BemerkungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bemerkung in Tabelle Technologie ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologie.BemerkungColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMatchcodeNull() {
                return this.IsNull(this.tableTechnologie.MatchcodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMatchcodeNull() {
                this[this.tableTechnologie.MatchcodeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableTechnologie.BezeichnungColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBezeichnungNull() {
                this[this.tableTechnologie.BezeichnungColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLosgröße_WertNull() {
                return this.IsNull(this.tableTechnologie.Losgröße_WertColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLosgröße_WertNull() {
                this[this.tableTechnologie.Losgröße_WertColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLosgröße_EinheitNull() {
                return this.IsNull(this.tableTechnologie.Losgröße_EinheitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLosgröße_EinheitNull() {
                this[this.tableTechnologie.Losgröße_EinheitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBearbeiternummerNull() {
                return this.IsNull(this.tableTechnologie.BearbeiternummerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBearbeiternummerNull() {
                this[this.tableTechnologie.BearbeiternummerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGeändert_amNull() {
                return this.IsNull(this.tableTechnologie.Geändert_amColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGeändert_amNull() {
                this[this.tableTechnologie.Geändert_amColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBemerkungNull() {
                return this.IsNull(this.tableTechnologie.BemerkungColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBemerkungNull() {
                this[this.tableTechnologie.BemerkungColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TechnologiePositionRow[] GetTechnologiePositionRows() {
                return ((TechnologiePositionRow[])(this.GetChildRows(this.Table.ChildRelations["TechnologieTechnologiePosition"])));
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class TechnologiePositionRow : global::System.Data.DataRow {
            
            private TechnologiePositionDataTable tableTechnologiePosition;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TechnologiePositionRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableTechnologiePosition = ((TechnologiePositionDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Technologienummer {
                get {
                    try {
                        return ((string)(this[this.tableTechnologiePosition.TechnologienummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Technologienummer in Tabelle TechnologiePosition ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologiePosition.TechnologienummerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Art {
                get {
                    try {
                        return ((string)(this[this.tableTechnologiePosition.ArtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Art in Tabelle TechnologiePosition ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologiePosition.ArtColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal Menge {
                get {
                    try {
                        return ((decimal)(this[this.tableTechnologiePosition.MengeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Menge in Tabelle TechnologiePosition ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologiePosition.MengeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Nummer {
                get {
                    try {
                        return ((string)(this[this.tableTechnologiePosition.NummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Nummer in Tabelle TechnologiePosition ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologiePosition.NummerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableTechnologiePosition.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bezeichnung in Tabelle TechnologiePosition ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologiePosition.BezeichnungColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Einheit {
                get {
                    try {
                        return ((string)(this[this.tableTechnologiePosition.EinheitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Einheit in Tabelle TechnologiePosition ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologiePosition.EinheitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Bemerkung {
                get {
                    try {
                        return ((string)(this[this.tableTechnologiePosition.BemerkungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bemerkung in Tabelle TechnologiePosition ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologiePosition.BemerkungColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TechnologieRow TechnologieRow {
                get {
                    return ((TechnologieRow)(this.GetParentRow(this.Table.ParentRelations["TechnologieTechnologiePosition"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["TechnologieTechnologiePosition"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTechnologienummerNull() {
                return this.IsNull(this.tableTechnologiePosition.TechnologienummerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTechnologienummerNull() {
                this[this.tableTechnologiePosition.TechnologienummerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsArtNull() {
                return this.IsNull(this.tableTechnologiePosition.ArtColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetArtNull() {
                this[this.tableTechnologiePosition.ArtColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMengeNull() {
                return this.IsNull(this.tableTechnologiePosition.MengeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMengeNull() {
                this[this.tableTechnologiePosition.MengeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNummerNull() {
                return this.IsNull(this.tableTechnologiePosition.NummerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNummerNull() {
                this[this.tableTechnologiePosition.NummerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableTechnologiePosition.BezeichnungColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBezeichnungNull() {
                this[this.tableTechnologiePosition.BezeichnungColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEinheitNull() {
                return this.IsNull(this.tableTechnologiePosition.EinheitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEinheitNull() {
                this[this.tableTechnologiePosition.EinheitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBemerkungNull() {
                return this.IsNull(this.tableTechnologiePosition.BemerkungColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBemerkungNull() {
                this[this.tableTechnologiePosition.BemerkungColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ArbeitsgangRowChangeEvent : global::System.EventArgs {
            
            private ArbeitsgangRow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ArbeitsgangRowChangeEvent(ArbeitsgangRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ArbeitsgangRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class MaschineRowChangeEvent : global::System.EventArgs {
            
            private MaschineRow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MaschineRowChangeEvent(MaschineRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MaschineRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class WerkzeugRowChangeEvent : global::System.EventArgs {
            
            private WerkzeugRow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public WerkzeugRowChangeEvent(WerkzeugRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public WerkzeugRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class TechnologieRowChangeEvent : global::System.EventArgs {
            
            private TechnologieRow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TechnologieRowChangeEvent(TechnologieRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TechnologieRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class TechnologiePositionRowChangeEvent : global::System.EventArgs {
            
            private TechnologiePositionRow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TechnologiePositionRowChangeEvent(TechnologiePositionRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TechnologiePositionRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
    }
}

#pragma warning restore 1591
