namespace PPS.Planung.Technologien.Druckoptionen {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("KalkulationDataSet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    public partial class KalkulationDataSet : global::System.Data.DataSet {
        
        private KalkulationsStaffelDataTable tableKalkulationsStaffel;
        
        private KalkPositionenDataTable tableKalkPositionen;
        
        private NichtKalkPositionenDataTable tableNichtKalkPositionen;
        
        private global::System.Data.DataRelation relationKalkulationsStaffelKalkPositionen;
        
        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public KalkulationDataSet() {
            this.BeginInit();
            this.InitClass();
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler1;
            base.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected KalkulationDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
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
                if ((ds.Tables["KalkulationsStaffel"] != null)) {
                    base.Tables.Add(new KalkulationsStaffelDataTable(ds.Tables["KalkulationsStaffel"]));
                }
                if ((ds.Tables["KalkPositionen"] != null)) {
                    base.Tables.Add(new KalkPositionenDataTable(ds.Tables["KalkPositionen"]));
                }
                if ((ds.Tables["NichtKalkPositionen"] != null)) {
                    base.Tables.Add(new NichtKalkPositionenDataTable(ds.Tables["NichtKalkPositionen"]));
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
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public KalkulationsStaffelDataTable KalkulationsStaffel {
            get {
                return this.tableKalkulationsStaffel;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public KalkPositionenDataTable KalkPositionen {
            get {
                return this.tableKalkPositionen;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public NichtKalkPositionenDataTable NichtKalkPositionen {
            get {
                return this.tableNichtKalkPositionen;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Visible)]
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
            KalkulationDataSet cln = ((KalkulationDataSet)(base.Clone()));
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
                if ((ds.Tables["KalkulationsStaffel"] != null)) {
                    base.Tables.Add(new KalkulationsStaffelDataTable(ds.Tables["KalkulationsStaffel"]));
                }
                if ((ds.Tables["KalkPositionen"] != null)) {
                    base.Tables.Add(new KalkPositionenDataTable(ds.Tables["KalkPositionen"]));
                }
                if ((ds.Tables["NichtKalkPositionen"] != null)) {
                    base.Tables.Add(new NichtKalkPositionenDataTable(ds.Tables["NichtKalkPositionen"]));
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
            this.tableKalkulationsStaffel = ((KalkulationsStaffelDataTable)(base.Tables["KalkulationsStaffel"]));
            if ((initTable == true)) {
                if ((this.tableKalkulationsStaffel != null)) {
                    this.tableKalkulationsStaffel.InitVars();
                }
            }
            this.tableKalkPositionen = ((KalkPositionenDataTable)(base.Tables["KalkPositionen"]));
            if ((initTable == true)) {
                if ((this.tableKalkPositionen != null)) {
                    this.tableKalkPositionen.InitVars();
                }
            }
            this.tableNichtKalkPositionen = ((NichtKalkPositionenDataTable)(base.Tables["NichtKalkPositionen"]));
            if ((initTable == true)) {
                if ((this.tableNichtKalkPositionen != null)) {
                    this.tableNichtKalkPositionen.InitVars();
                }
            }
            this.relationKalkulationsStaffelKalkPositionen = base.Relations["KalkulationsStaffelKalkPositionen"];
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass() {
            this.DataSetName = "KalkulationDataSet";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
            this.Locale = new global::System.Globalization.CultureInfo("en-US");
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.tableKalkulationsStaffel = new KalkulationsStaffelDataTable();
            base.Tables.Add(this.tableKalkulationsStaffel);
            this.tableKalkPositionen = new KalkPositionenDataTable();
            base.Tables.Add(this.tableKalkPositionen);
            this.tableNichtKalkPositionen = new NichtKalkPositionenDataTable();
            base.Tables.Add(this.tableNichtKalkPositionen);
            global::System.Data.ForeignKeyConstraint fkc;
            fkc = new global::System.Data.ForeignKeyConstraint("KalkulationsStaffelKalkPositionen", new global::System.Data.DataColumn[] {
                        this.tableKalkulationsStaffel.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableKalkPositionen.KalkStaffelIDColumn});
            this.tableKalkPositionen.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            this.relationKalkulationsStaffelKalkPositionen = new global::System.Data.DataRelation("KalkulationsStaffelKalkPositionen", new global::System.Data.DataColumn[] {
                        this.tableKalkulationsStaffel.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableKalkPositionen.KalkStaffelIDColumn}, false);
            this.Relations.Add(this.relationKalkulationsStaffelKalkPositionen);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeKalkulationsStaffel() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeKalkPositionen() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeNichtKalkPositionen() {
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
            KalkulationDataSet ds = new KalkulationDataSet();
            global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
            if (!xs.Contains(ds.Namespace)) xs.Add(ds.GetSchemaSerializable());
            global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            return type;
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public delegate void KalkulationsStaffelRowChangeEventHandler(object sender, KalkulationsStaffelRowChangeEvent e);
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public delegate void KalkPositionenRowChangeEventHandler(object sender, KalkPositionenRowChangeEvent e);
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public delegate void NichtKalkPositionenRowChangeEventHandler(object sender, NichtKalkPositionenRowChangeEvent e);
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class KalkulationsStaffelDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnID;
            
            private global::System.Data.DataColumn columnMengeWert;
            
            private global::System.Data.DataColumn columnMengeEinheit;
            
            private global::System.Data.DataColumn columnKostenGesamtOhneZuschlag;
            
            private global::System.Data.DataColumn columnKostenGesamtMitZuschlag;
            
            private global::System.Data.DataColumn columnKostenFLOhneZuschlag;
            
            private global::System.Data.DataColumn columnKostenFLMitZuschlag;
            
            private global::System.Data.DataColumn columnKostenMaschOhneZuschlag;
            
            private global::System.Data.DataColumn columnKostenMaschMitZuschlag;
            
            private global::System.Data.DataColumn columnKostenLohnOhneZuschlag;
            
            private global::System.Data.DataColumn columnKostenLohnMitZuschlag;
            
            private global::System.Data.DataColumn columnKostenMaterialOhneZuschlag;
            
            private global::System.Data.DataColumn columnKostenMaterialMitZuschlag;
            
            private global::System.Data.DataColumn columnZuschlagFL;
            
            private global::System.Data.DataColumn columnZuschlagMasch;
            
            private global::System.Data.DataColumn columnZuschlagLohn;
            
            private global::System.Data.DataColumn columnZuschlagMaterial;
            
            private global::System.Data.DataColumn columnTechBezeichnung;
            
            private global::System.Data.DataColumn columnTechNummer;
            
            private global::System.Data.DataColumn columnZeichnNummer;
            
            private global::System.Data.DataColumn columnKalkuliertAm;
            
            private global::System.Data.DataColumn columnKalkuliertDurch;
            
            private global::System.Data.DataColumn columnLohnKostenberechnung;
            
            private global::System.Data.DataColumn columnMaterialKostenberechnung;
            
            private global::System.Data.DataColumn columnMaschinenKostenberechnung;
            
            private global::System.Data.DataColumn columnFremdleistungsKostenBerechnung;
            
            private global::System.Data.DataColumn columnNichtKalkuliert;
            
            private global::System.Data.DataColumn columnGesamtDurchlaufzeit;
            
            private global::System.Data.DataColumn columnStrategie;
            
            private global::System.Data.DataColumn columnAusschussGenauigkeit;
            
            private global::System.Data.DataColumn columnKommentar;
            
            private global::System.Data.DataColumn columnKurztext;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public KalkulationsStaffelDataTable() {
                this.TableName = "KalkulationsStaffel";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal KalkulationsStaffelDataTable(global::System.Data.DataTable table) {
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
            protected KalkulationsStaffelDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn IDColumn {
                get {
                    return this.columnID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MengeWertColumn {
                get {
                    return this.columnMengeWert;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MengeEinheitColumn {
                get {
                    return this.columnMengeEinheit;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn KostenGesamtOhneZuschlagColumn {
                get {
                    return this.columnKostenGesamtOhneZuschlag;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn KostenGesamtMitZuschlagColumn {
                get {
                    return this.columnKostenGesamtMitZuschlag;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn KostenFLOhneZuschlagColumn {
                get {
                    return this.columnKostenFLOhneZuschlag;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn KostenFLMitZuschlagColumn {
                get {
                    return this.columnKostenFLMitZuschlag;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn KostenMaschOhneZuschlagColumn {
                get {
                    return this.columnKostenMaschOhneZuschlag;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn KostenMaschMitZuschlagColumn {
                get {
                    return this.columnKostenMaschMitZuschlag;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn KostenLohnOhneZuschlagColumn {
                get {
                    return this.columnKostenLohnOhneZuschlag;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn KostenLohnMitZuschlagColumn {
                get {
                    return this.columnKostenLohnMitZuschlag;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn KostenMaterialOhneZuschlagColumn {
                get {
                    return this.columnKostenMaterialOhneZuschlag;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn KostenMaterialMitZuschlagColumn {
                get {
                    return this.columnKostenMaterialMitZuschlag;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ZuschlagFLColumn {
                get {
                    return this.columnZuschlagFL;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ZuschlagMaschColumn {
                get {
                    return this.columnZuschlagMasch;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ZuschlagLohnColumn {
                get {
                    return this.columnZuschlagLohn;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ZuschlagMaterialColumn {
                get {
                    return this.columnZuschlagMaterial;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TechBezeichnungColumn {
                get {
                    return this.columnTechBezeichnung;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TechNummerColumn {
                get {
                    return this.columnTechNummer;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ZeichnNummerColumn {
                get {
                    return this.columnZeichnNummer;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn KalkuliertAmColumn {
                get {
                    return this.columnKalkuliertAm;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn KalkuliertDurchColumn {
                get {
                    return this.columnKalkuliertDurch;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LohnKostenberechnungColumn {
                get {
                    return this.columnLohnKostenberechnung;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MaterialKostenberechnungColumn {
                get {
                    return this.columnMaterialKostenberechnung;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MaschinenKostenberechnungColumn {
                get {
                    return this.columnMaschinenKostenberechnung;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FremdleistungsKostenBerechnungColumn {
                get {
                    return this.columnFremdleistungsKostenBerechnung;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NichtKalkuliertColumn {
                get {
                    return this.columnNichtKalkuliert;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn GesamtDurchlaufzeitColumn {
                get {
                    return this.columnGesamtDurchlaufzeit;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn StrategieColumn {
                get {
                    return this.columnStrategie;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AusschussGenauigkeitColumn {
                get {
                    return this.columnAusschussGenauigkeit;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn KommentarColumn {
                get {
                    return this.columnKommentar;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn KurztextColumn {
                get {
                    return this.columnKurztext;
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
            public KalkulationsStaffelRow this[int index] {
                get {
                    return ((KalkulationsStaffelRow)(this.Rows[index]));
                }
            }
            
            public event KalkulationsStaffelRowChangeEventHandler KalkulationsStaffelRowChanging;
            
            public event KalkulationsStaffelRowChangeEventHandler KalkulationsStaffelRowChanged;
            
            public event KalkulationsStaffelRowChangeEventHandler KalkulationsStaffelRowDeleting;
            
            public event KalkulationsStaffelRowChangeEventHandler KalkulationsStaffelRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddKalkulationsStaffelRow(KalkulationsStaffelRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public KalkulationsStaffelRow AddKalkulationsStaffelRow(int ID, decimal MengeWert, string MengeEinheit, decimal KostenGesamtOhneZuschlag, decimal KostenGesamtMitZuschlag, decimal KostenFLOhneZuschlag, decimal KostenFLMitZuschlag, decimal KostenMaschOhneZuschlag, decimal KostenMaschMitZuschlag, decimal KostenLohnOhneZuschlag, decimal KostenLohnMitZuschlag, decimal KostenMaterialOhneZuschlag, decimal KostenMaterialMitZuschlag, decimal ZuschlagFL, decimal ZuschlagMasch, decimal ZuschlagLohn, decimal ZuschlagMaterial, string TechBezeichnung, string TechNummer, string ZeichnNummer, System.DateTime KalkuliertAm, string KalkuliertDurch, bool LohnKostenberechnung, bool MaterialKostenberechnung, bool MaschinenKostenberechnung, bool FremdleistungsKostenBerechnung, int NichtKalkuliert, string GesamtDurchlaufzeit, string Strategie, string AusschussGenauigkeit, string Kommentar, string Kurztext) {
                KalkulationsStaffelRow rowKalkulationsStaffelRow = ((KalkulationsStaffelRow)(this.NewRow()));
                rowKalkulationsStaffelRow.ItemArray = new object[] {
                        ID,
                        MengeWert,
                        MengeEinheit,
                        KostenGesamtOhneZuschlag,
                        KostenGesamtMitZuschlag,
                        KostenFLOhneZuschlag,
                        KostenFLMitZuschlag,
                        KostenMaschOhneZuschlag,
                        KostenMaschMitZuschlag,
                        KostenLohnOhneZuschlag,
                        KostenLohnMitZuschlag,
                        KostenMaterialOhneZuschlag,
                        KostenMaterialMitZuschlag,
                        ZuschlagFL,
                        ZuschlagMasch,
                        ZuschlagLohn,
                        ZuschlagMaterial,
                        TechBezeichnung,
                        TechNummer,
                        ZeichnNummer,
                        KalkuliertAm,
                        KalkuliertDurch,
                        LohnKostenberechnung,
                        MaterialKostenberechnung,
                        MaschinenKostenberechnung,
                        FremdleistungsKostenBerechnung,
                        NichtKalkuliert,
                        GesamtDurchlaufzeit,
                        Strategie,
                        AusschussGenauigkeit,
                        Kommentar,
                        Kurztext};
                this.Rows.Add(rowKalkulationsStaffelRow);
                return rowKalkulationsStaffelRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public KalkulationsStaffelRow FindByID(int ID) {
                return ((KalkulationsStaffelRow)(this.Rows.Find(new object[] {
                            ID})));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                KalkulationsStaffelDataTable cln = ((KalkulationsStaffelDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new KalkulationsStaffelDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnID = base.Columns["ID"];
                this.columnMengeWert = base.Columns["MengeWert"];
                this.columnMengeEinheit = base.Columns["MengeEinheit"];
                this.columnKostenGesamtOhneZuschlag = base.Columns["KostenGesamtOhneZuschlag"];
                this.columnKostenGesamtMitZuschlag = base.Columns["KostenGesamtMitZuschlag"];
                this.columnKostenFLOhneZuschlag = base.Columns["KostenFLOhneZuschlag"];
                this.columnKostenFLMitZuschlag = base.Columns["KostenFLMitZuschlag"];
                this.columnKostenMaschOhneZuschlag = base.Columns["KostenMaschOhneZuschlag"];
                this.columnKostenMaschMitZuschlag = base.Columns["KostenMaschMitZuschlag"];
                this.columnKostenLohnOhneZuschlag = base.Columns["KostenLohnOhneZuschlag"];
                this.columnKostenLohnMitZuschlag = base.Columns["KostenLohnMitZuschlag"];
                this.columnKostenMaterialOhneZuschlag = base.Columns["KostenMaterialOhneZuschlag"];
                this.columnKostenMaterialMitZuschlag = base.Columns["KostenMaterialMitZuschlag"];
                this.columnZuschlagFL = base.Columns["ZuschlagFL"];
                this.columnZuschlagMasch = base.Columns["ZuschlagMasch"];
                this.columnZuschlagLohn = base.Columns["ZuschlagLohn"];
                this.columnZuschlagMaterial = base.Columns["ZuschlagMaterial"];
                this.columnTechBezeichnung = base.Columns["TechBezeichnung"];
                this.columnTechNummer = base.Columns["TechNummer"];
                this.columnZeichnNummer = base.Columns["ZeichnNummer"];
                this.columnKalkuliertAm = base.Columns["KalkuliertAm"];
                this.columnKalkuliertDurch = base.Columns["KalkuliertDurch"];
                this.columnLohnKostenberechnung = base.Columns["LohnKostenberechnung"];
                this.columnMaterialKostenberechnung = base.Columns["MaterialKostenberechnung"];
                this.columnMaschinenKostenberechnung = base.Columns["MaschinenKostenberechnung"];
                this.columnFremdleistungsKostenBerechnung = base.Columns["FremdleistungsKostenBerechnung"];
                this.columnNichtKalkuliert = base.Columns["NichtKalkuliert"];
                this.columnGesamtDurchlaufzeit = base.Columns["GesamtDurchlaufzeit"];
                this.columnStrategie = base.Columns["Strategie"];
                this.columnAusschussGenauigkeit = base.Columns["AusschussGenauigkeit"];
                this.columnKommentar = base.Columns["Kommentar"];
                this.columnKurztext = base.Columns["Kurztext"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnID = new global::System.Data.DataColumn("ID", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnID);
                this.columnMengeWert = new global::System.Data.DataColumn("MengeWert", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnMengeWert);
                this.columnMengeEinheit = new global::System.Data.DataColumn("MengeEinheit", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnMengeEinheit);
                this.columnKostenGesamtOhneZuschlag = new global::System.Data.DataColumn("KostenGesamtOhneZuschlag", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKostenGesamtOhneZuschlag);
                this.columnKostenGesamtMitZuschlag = new global::System.Data.DataColumn("KostenGesamtMitZuschlag", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKostenGesamtMitZuschlag);
                this.columnKostenFLOhneZuschlag = new global::System.Data.DataColumn("KostenFLOhneZuschlag", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKostenFLOhneZuschlag);
                this.columnKostenFLMitZuschlag = new global::System.Data.DataColumn("KostenFLMitZuschlag", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKostenFLMitZuschlag);
                this.columnKostenMaschOhneZuschlag = new global::System.Data.DataColumn("KostenMaschOhneZuschlag", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKostenMaschOhneZuschlag);
                this.columnKostenMaschMitZuschlag = new global::System.Data.DataColumn("KostenMaschMitZuschlag", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKostenMaschMitZuschlag);
                this.columnKostenLohnOhneZuschlag = new global::System.Data.DataColumn("KostenLohnOhneZuschlag", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKostenLohnOhneZuschlag);
                this.columnKostenLohnMitZuschlag = new global::System.Data.DataColumn("KostenLohnMitZuschlag", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKostenLohnMitZuschlag);
                this.columnKostenMaterialOhneZuschlag = new global::System.Data.DataColumn("KostenMaterialOhneZuschlag", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKostenMaterialOhneZuschlag);
                this.columnKostenMaterialMitZuschlag = new global::System.Data.DataColumn("KostenMaterialMitZuschlag", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKostenMaterialMitZuschlag);
                this.columnZuschlagFL = new global::System.Data.DataColumn("ZuschlagFL", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnZuschlagFL);
                this.columnZuschlagMasch = new global::System.Data.DataColumn("ZuschlagMasch", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnZuschlagMasch);
                this.columnZuschlagLohn = new global::System.Data.DataColumn("ZuschlagLohn", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnZuschlagLohn);
                this.columnZuschlagMaterial = new global::System.Data.DataColumn("ZuschlagMaterial", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnZuschlagMaterial);
                this.columnTechBezeichnung = new global::System.Data.DataColumn("TechBezeichnung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnTechBezeichnung);
                this.columnTechNummer = new global::System.Data.DataColumn("TechNummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnTechNummer);
                this.columnZeichnNummer = new global::System.Data.DataColumn("ZeichnNummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnZeichnNummer);
                this.columnKalkuliertAm = new global::System.Data.DataColumn("KalkuliertAm", typeof(global::System.DateTime), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKalkuliertAm);
                this.columnKalkuliertDurch = new global::System.Data.DataColumn("KalkuliertDurch", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKalkuliertDurch);
                this.columnLohnKostenberechnung = new global::System.Data.DataColumn("LohnKostenberechnung", typeof(bool), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLohnKostenberechnung);
                this.columnMaterialKostenberechnung = new global::System.Data.DataColumn("MaterialKostenberechnung", typeof(bool), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnMaterialKostenberechnung);
                this.columnMaschinenKostenberechnung = new global::System.Data.DataColumn("MaschinenKostenberechnung", typeof(bool), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnMaschinenKostenberechnung);
                this.columnFremdleistungsKostenBerechnung = new global::System.Data.DataColumn("FremdleistungsKostenBerechnung", typeof(bool), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnFremdleistungsKostenBerechnung);
                this.columnNichtKalkuliert = new global::System.Data.DataColumn("NichtKalkuliert", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnNichtKalkuliert);
                this.columnGesamtDurchlaufzeit = new global::System.Data.DataColumn("GesamtDurchlaufzeit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGesamtDurchlaufzeit);
                this.columnStrategie = new global::System.Data.DataColumn("Strategie", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStrategie);
                this.columnAusschussGenauigkeit = new global::System.Data.DataColumn("AusschussGenauigkeit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAusschussGenauigkeit);
                this.columnKommentar = new global::System.Data.DataColumn("Kommentar", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKommentar);
                this.columnKurztext = new global::System.Data.DataColumn("Kurztext", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKurztext);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("KalkulationDataSetKey1", new global::System.Data.DataColumn[] {
                                this.columnID}, true));
                this.columnID.AllowDBNull = false;
                this.columnID.Unique = true;
                this.columnID.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnMengeWert.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnMengeEinheit.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnKostenGesamtOhneZuschlag.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnKostenGesamtMitZuschlag.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnKostenFLOhneZuschlag.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnKostenFLMitZuschlag.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnKostenMaschOhneZuschlag.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnKostenMaschMitZuschlag.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnKostenLohnOhneZuschlag.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnKostenLohnMitZuschlag.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnKostenMaterialOhneZuschlag.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnKostenMaterialMitZuschlag.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnZuschlagFL.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnZuschlagMasch.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnZuschlagLohn.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnZuschlagMaterial.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnTechBezeichnung.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnTechNummer.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnZeichnNummer.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnKalkuliertAm.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnKalkuliertDurch.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnLohnKostenberechnung.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnMaterialKostenberechnung.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnMaschinenKostenberechnung.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnFremdleistungsKostenBerechnung.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnNichtKalkuliert.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public KalkulationsStaffelRow NewKalkulationsStaffelRow() {
                return ((KalkulationsStaffelRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new KalkulationsStaffelRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(KalkulationsStaffelRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.KalkulationsStaffelRowChanged != null)) {
                    this.KalkulationsStaffelRowChanged(this, new KalkulationsStaffelRowChangeEvent(((KalkulationsStaffelRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.KalkulationsStaffelRowChanging != null)) {
                    this.KalkulationsStaffelRowChanging(this, new KalkulationsStaffelRowChangeEvent(((KalkulationsStaffelRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.KalkulationsStaffelRowDeleted != null)) {
                    this.KalkulationsStaffelRowDeleted(this, new KalkulationsStaffelRowChangeEvent(((KalkulationsStaffelRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.KalkulationsStaffelRowDeleting != null)) {
                    this.KalkulationsStaffelRowDeleting(this, new KalkulationsStaffelRowChangeEvent(((KalkulationsStaffelRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveKalkulationsStaffelRow(KalkulationsStaffelRow row) {
                this.Rows.Remove(row);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                KalkulationDataSet ds = new KalkulationDataSet();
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
                attribute2.FixedValue = "KalkulationsStaffelDataTable";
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
        public partial class KalkPositionenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnKalkStaffelID;
            
            private global::System.Data.DataColumn columnNummer;
            
            private global::System.Data.DataColumn columnBezeichnung;
            
            private global::System.Data.DataColumn columnTyp;
            
            private global::System.Data.DataColumn columnBeschreibung;
            
            private global::System.Data.DataColumn columnEinzelkosten;
            
            private global::System.Data.DataColumn columnSummenkosten;
            
            private global::System.Data.DataColumn columnPosition;
            
            private global::System.Data.DataColumn columnDurchlaufzeit;
            
            private global::System.Data.DataColumn columnAusschussQuote;
            
            private global::System.Data.DataColumn columnAusschussFix;
            
            private global::System.Data.DataColumn columnZeichnungsNummer;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public KalkPositionenDataTable() {
                this.TableName = "KalkPositionen";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal KalkPositionenDataTable(global::System.Data.DataTable table) {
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
            protected KalkPositionenDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn KalkStaffelIDColumn {
                get {
                    return this.columnKalkStaffelID;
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
            public global::System.Data.DataColumn TypColumn {
                get {
                    return this.columnTyp;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn BeschreibungColumn {
                get {
                    return this.columnBeschreibung;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EinzelkostenColumn {
                get {
                    return this.columnEinzelkosten;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SummenkostenColumn {
                get {
                    return this.columnSummenkosten;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PositionColumn {
                get {
                    return this.columnPosition;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DurchlaufzeitColumn {
                get {
                    return this.columnDurchlaufzeit;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AusschussQuoteColumn {
                get {
                    return this.columnAusschussQuote;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AusschussFixColumn {
                get {
                    return this.columnAusschussFix;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ZeichnungsNummerColumn {
                get {
                    return this.columnZeichnungsNummer;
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
            public KalkPositionenRow this[int index] {
                get {
                    return ((KalkPositionenRow)(this.Rows[index]));
                }
            }
            
            public event KalkPositionenRowChangeEventHandler KalkPositionenRowChanging;
            
            public event KalkPositionenRowChangeEventHandler KalkPositionenRowChanged;
            
            public event KalkPositionenRowChangeEventHandler KalkPositionenRowDeleting;
            
            public event KalkPositionenRowChangeEventHandler KalkPositionenRowDeleted;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddKalkPositionenRow(KalkPositionenRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public KalkPositionenRow AddKalkPositionenRow(KalkulationsStaffelRow parentKalkulationsStaffelRowByKalkulationsStaffelKalkPositionen, string Nummer, string Bezeichnung, string Typ, string Beschreibung, decimal Einzelkosten, decimal Summenkosten, string Position, string Durchlaufzeit, string AusschussQuote, string AusschussFix, string ZeichnungsNummer) {
                KalkPositionenRow rowKalkPositionenRow = ((KalkPositionenRow)(this.NewRow()));
                rowKalkPositionenRow.ItemArray = new object[] {
                        parentKalkulationsStaffelRowByKalkulationsStaffelKalkPositionen[0],
                        Nummer,
                        Bezeichnung,
                        Typ,
                        Beschreibung,
                        Einzelkosten,
                        Summenkosten,
                        Position,
                        Durchlaufzeit,
                        AusschussQuote,
                        AusschussFix,
                        ZeichnungsNummer};
                this.Rows.Add(rowKalkPositionenRow);
                return rowKalkPositionenRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                KalkPositionenDataTable cln = ((KalkPositionenDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new KalkPositionenDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnKalkStaffelID = base.Columns["KalkStaffelID"];
                this.columnNummer = base.Columns["Nummer"];
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                this.columnTyp = base.Columns["Typ"];
                this.columnBeschreibung = base.Columns["Beschreibung"];
                this.columnEinzelkosten = base.Columns["Einzelkosten"];
                this.columnSummenkosten = base.Columns["Summenkosten"];
                this.columnPosition = base.Columns["Position"];
                this.columnDurchlaufzeit = base.Columns["Durchlaufzeit"];
                this.columnAusschussQuote = base.Columns["AusschussQuote"];
                this.columnAusschussFix = base.Columns["AusschussFix"];
                this.columnZeichnungsNummer = base.Columns["ZeichnungsNummer"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnKalkStaffelID = new global::System.Data.DataColumn("KalkStaffelID", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKalkStaffelID);
                this.columnNummer = new global::System.Data.DataColumn("Nummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnNummer);
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBezeichnung);
                this.columnTyp = new global::System.Data.DataColumn("Typ", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnTyp);
                this.columnBeschreibung = new global::System.Data.DataColumn("Beschreibung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBeschreibung);
                this.columnEinzelkosten = new global::System.Data.DataColumn("Einzelkosten", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnEinzelkosten);
                this.columnSummenkosten = new global::System.Data.DataColumn("Summenkosten", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnSummenkosten);
                this.columnPosition = new global::System.Data.DataColumn("Position", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnPosition);
                this.columnDurchlaufzeit = new global::System.Data.DataColumn("Durchlaufzeit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDurchlaufzeit);
                this.columnAusschussQuote = new global::System.Data.DataColumn("AusschussQuote", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAusschussQuote);
                this.columnAusschussFix = new global::System.Data.DataColumn("AusschussFix", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAusschussFix);
                this.columnZeichnungsNummer = new global::System.Data.DataColumn("ZeichnungsNummer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnZeichnungsNummer);
                this.columnKalkStaffelID.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnNummer.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnBezeichnung.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnTyp.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnBeschreibung.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnEinzelkosten.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnSummenkosten.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnPosition.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public KalkPositionenRow NewKalkPositionenRow() {
                return ((KalkPositionenRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new KalkPositionenRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(KalkPositionenRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.KalkPositionenRowChanged != null)) {
                    this.KalkPositionenRowChanged(this, new KalkPositionenRowChangeEvent(((KalkPositionenRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.KalkPositionenRowChanging != null)) {
                    this.KalkPositionenRowChanging(this, new KalkPositionenRowChangeEvent(((KalkPositionenRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.KalkPositionenRowDeleted != null)) {
                    this.KalkPositionenRowDeleted(this, new KalkPositionenRowChangeEvent(((KalkPositionenRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.KalkPositionenRowDeleting != null)) {
                    this.KalkPositionenRowDeleting(this, new KalkPositionenRowChangeEvent(((KalkPositionenRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveKalkPositionenRow(KalkPositionenRow row) {
                this.Rows.Remove(row);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                KalkulationDataSet ds = new KalkulationDataSet();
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
                attribute2.FixedValue = "KalkPositionenDataTable";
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
        public partial class NichtKalkPositionenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnArbeitsgangNummer;

            private global::System.Data.DataColumn columnBezeichnung;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NichtKalkPositionenDataTable() {
                this.TableName = "NichtKalkPositionen";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal NichtKalkPositionenDataTable(global::System.Data.DataTable table) {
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
            protected NichtKalkPositionenDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ArbeitsgangNummerColumn {
                get {
                    return this.columnArbeitsgangNummer;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn BezeichnungColumn {
                get {
                    return this.columnBezeichnung;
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
            public NichtKalkPositionenRow this[int index] {
                get {
                    return ((NichtKalkPositionenRow)(this.Rows[index]));
                }
            }
            
            public event NichtKalkPositionenRowChangeEventHandler NichtKalkPositionenRowChanging;
            
            public event NichtKalkPositionenRowChangeEventHandler NichtKalkPositionenRowChanged;
            
            public event NichtKalkPositionenRowChangeEventHandler NichtKalkPositionenRowDeleting;
            
            public event NichtKalkPositionenRowChangeEventHandler NichtKalkPositionenRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddNichtKalkPositionenRow(NichtKalkPositionenRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NichtKalkPositionenRow AddNichtKalkPositionenRow(string ArbeitsgangNummer, string Bezeichnung) {
                NichtKalkPositionenRow rowNichtKalkPositionenRow = ((NichtKalkPositionenRow)(this.NewRow()));
                rowNichtKalkPositionenRow.ItemArray = new object[] {
                        ArbeitsgangNummer,
                        Bezeichnung};
                this.Rows.Add(rowNichtKalkPositionenRow);
                return rowNichtKalkPositionenRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                NichtKalkPositionenDataTable cln = ((NichtKalkPositionenDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new NichtKalkPositionenDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnArbeitsgangNummer = base.Columns["ArbeitsgangNummer"];
                this.columnBezeichnung = base.Columns["Bezeichnung"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnArbeitsgangNummer = new global::System.Data.DataColumn("ArbeitsgangNummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnArbeitsgangNummer);
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBezeichnung);
                this.columnArbeitsgangNummer.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
                this.columnBezeichnung.Namespace = "http://tempuri.org/KalkulationDataSet.xsd";
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NichtKalkPositionenRow NewNichtKalkPositionenRow() {
                return ((NichtKalkPositionenRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new NichtKalkPositionenRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(NichtKalkPositionenRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.NichtKalkPositionenRowChanged != null)) {
                    this.NichtKalkPositionenRowChanged(this, new NichtKalkPositionenRowChangeEvent(((NichtKalkPositionenRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.NichtKalkPositionenRowChanging != null)) {
                    this.NichtKalkPositionenRowChanging(this, new NichtKalkPositionenRowChangeEvent(((NichtKalkPositionenRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.NichtKalkPositionenRowDeleted != null)) {
                    this.NichtKalkPositionenRowDeleted(this, new NichtKalkPositionenRowChangeEvent(((NichtKalkPositionenRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.NichtKalkPositionenRowDeleting != null)) {
                    this.NichtKalkPositionenRowDeleting(this, new NichtKalkPositionenRowChangeEvent(((NichtKalkPositionenRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveNichtKalkPositionenRow(NichtKalkPositionenRow row) {
                this.Rows.Remove(row);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                KalkulationDataSet ds = new KalkulationDataSet();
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
                attribute2.FixedValue = "NichtKalkPositionenDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class KalkulationsStaffelRow : global::System.Data.DataRow {
            
            private KalkulationsStaffelDataTable tableKalkulationsStaffel;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal KalkulationsStaffelRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableKalkulationsStaffel = ((KalkulationsStaffelDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableKalkulationsStaffel.IDColumn]));
                }
                set {
                    this[this.tableKalkulationsStaffel.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal MengeWert {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkulationsStaffel.MengeWertColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte MengeWert in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.MengeWertColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string MengeEinheit {
                get {
                    try {
                        return ((string)(this[this.tableKalkulationsStaffel.MengeEinheitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte MengeEinheit in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.MengeEinheitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal KostenGesamtOhneZuschlag {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkulationsStaffel.KostenGesamtOhneZuschlagColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenGesamtOhneZuschlag in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.KostenGesamtOhneZuschlagColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal KostenGesamtMitZuschlag {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkulationsStaffel.KostenGesamtMitZuschlagColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenGesamtMitZuschlag in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.KostenGesamtMitZuschlagColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal KostenFLOhneZuschlag {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkulationsStaffel.KostenFLOhneZuschlagColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenFLOhneZuschlag in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.KostenFLOhneZuschlagColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal KostenFLMitZuschlag {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkulationsStaffel.KostenFLMitZuschlagColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenFLMitZuschlag in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.KostenFLMitZuschlagColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal KostenMaschOhneZuschlag {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkulationsStaffel.KostenMaschOhneZuschlagColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenMaschOhneZuschlag in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.KostenMaschOhneZuschlagColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal KostenMaschMitZuschlag {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkulationsStaffel.KostenMaschMitZuschlagColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenMaschMitZuschlag in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.KostenMaschMitZuschlagColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal KostenLohnOhneZuschlag {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkulationsStaffel.KostenLohnOhneZuschlagColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenLohnOhneZuschlag in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.KostenLohnOhneZuschlagColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal KostenLohnMitZuschlag {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkulationsStaffel.KostenLohnMitZuschlagColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenLohnMitZuschlag in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.KostenLohnMitZuschlagColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal KostenMaterialOhneZuschlag {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkulationsStaffel.KostenMaterialOhneZuschlagColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenMaterialOhneZuschlag in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.KostenMaterialOhneZuschlagColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal KostenMaterialMitZuschlag {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkulationsStaffel.KostenMaterialMitZuschlagColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenMaterialMitZuschlag in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.KostenMaterialMitZuschlagColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal ZuschlagFL {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkulationsStaffel.ZuschlagFLColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte ZuschlagFL in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.ZuschlagFLColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal ZuschlagMasch {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkulationsStaffel.ZuschlagMaschColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte ZuschlagMasch in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.ZuschlagMaschColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal ZuschlagLohn {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkulationsStaffel.ZuschlagLohnColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte ZuschlagLohn in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.ZuschlagLohnColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal ZuschlagMaterial {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkulationsStaffel.ZuschlagMaterialColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte ZuschlagMaterial in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.ZuschlagMaterialColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string TechBezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableKalkulationsStaffel.TechBezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte TechBezeichnung in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.TechBezeichnungColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string TechNummer {
                get {
                    try {
                        return ((string)(this[this.tableKalkulationsStaffel.TechNummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte TechNummer in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.TechNummerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ZeichnNummer {
                get {
                    try {
                        return ((string)(this[this.tableKalkulationsStaffel.ZeichnNummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte ZeichnNummer in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.ZeichnNummerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime KalkuliertAm {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableKalkulationsStaffel.KalkuliertAmColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KalkuliertAm in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.KalkuliertAmColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string KalkuliertDurch {
                get {
                    try {
                        return ((string)(this[this.tableKalkulationsStaffel.KalkuliertDurchColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KalkuliertDurch in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.KalkuliertDurchColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool LohnKostenberechnung {
                get {
                    try {
                        return ((bool)(this[this.tableKalkulationsStaffel.LohnKostenberechnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte LohnKostenberechnung in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.LohnKostenberechnungColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool MaterialKostenberechnung {
                get {
                    try {
                        return ((bool)(this[this.tableKalkulationsStaffel.MaterialKostenberechnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte MaterialKostenberechnung in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.MaterialKostenberechnungColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool MaschinenKostenberechnung {
                get {
                    try {
                        return ((bool)(this[this.tableKalkulationsStaffel.MaschinenKostenberechnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte MaschinenKostenberechnung in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.MaschinenKostenberechnungColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool FremdleistungsKostenBerechnung {
                get {
                    try {
                        return ((bool)(this[this.tableKalkulationsStaffel.FremdleistungsKostenBerechnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte FremdleistungsKostenBerechnung in Tabelle KalkulationsStaffel ist D" +
                                "BNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.FremdleistungsKostenBerechnungColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int NichtKalkuliert {
                get {
                    try {
                        return ((int)(this[this.tableKalkulationsStaffel.NichtKalkuliertColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte NichtKalkuliert in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.NichtKalkuliertColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string GesamtDurchlaufzeit {
                get {
                    try {
                        return ((string)(this[this.tableKalkulationsStaffel.GesamtDurchlaufzeitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte GesamtDurchlaufzeit in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.GesamtDurchlaufzeitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Strategie {
                get {
                    try {
                        return ((string)(this[this.tableKalkulationsStaffel.StrategieColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Strategie in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.StrategieColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AusschussGenauigkeit {
                get {
                    try {
                        return ((string)(this[this.tableKalkulationsStaffel.AusschussGenauigkeitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte AusschussGenauigkeit in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.AusschussGenauigkeitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Kommentar {
                get {
                    try {
                        return ((string)(this[this.tableKalkulationsStaffel.KommentarColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Kommentar in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.KommentarColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Kurztext {
                get {
                    try {
                        return ((string)(this[this.tableKalkulationsStaffel.KurztextColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Kurztext in Tabelle KalkulationsStaffel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkulationsStaffel.KurztextColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMengeWertNull() {
                return this.IsNull(this.tableKalkulationsStaffel.MengeWertColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMengeWertNull() {
                this[this.tableKalkulationsStaffel.MengeWertColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMengeEinheitNull() {
                return this.IsNull(this.tableKalkulationsStaffel.MengeEinheitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMengeEinheitNull() {
                this[this.tableKalkulationsStaffel.MengeEinheitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKostenGesamtOhneZuschlagNull() {
                return this.IsNull(this.tableKalkulationsStaffel.KostenGesamtOhneZuschlagColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKostenGesamtOhneZuschlagNull() {
                this[this.tableKalkulationsStaffel.KostenGesamtOhneZuschlagColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKostenGesamtMitZuschlagNull() {
                return this.IsNull(this.tableKalkulationsStaffel.KostenGesamtMitZuschlagColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKostenGesamtMitZuschlagNull() {
                this[this.tableKalkulationsStaffel.KostenGesamtMitZuschlagColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKostenFLOhneZuschlagNull() {
                return this.IsNull(this.tableKalkulationsStaffel.KostenFLOhneZuschlagColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKostenFLOhneZuschlagNull() {
                this[this.tableKalkulationsStaffel.KostenFLOhneZuschlagColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKostenFLMitZuschlagNull() {
                return this.IsNull(this.tableKalkulationsStaffel.KostenFLMitZuschlagColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKostenFLMitZuschlagNull() {
                this[this.tableKalkulationsStaffel.KostenFLMitZuschlagColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKostenMaschOhneZuschlagNull() {
                return this.IsNull(this.tableKalkulationsStaffel.KostenMaschOhneZuschlagColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKostenMaschOhneZuschlagNull() {
                this[this.tableKalkulationsStaffel.KostenMaschOhneZuschlagColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKostenMaschMitZuschlagNull() {
                return this.IsNull(this.tableKalkulationsStaffel.KostenMaschMitZuschlagColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKostenMaschMitZuschlagNull() {
                this[this.tableKalkulationsStaffel.KostenMaschMitZuschlagColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKostenLohnOhneZuschlagNull() {
                return this.IsNull(this.tableKalkulationsStaffel.KostenLohnOhneZuschlagColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKostenLohnOhneZuschlagNull() {
                this[this.tableKalkulationsStaffel.KostenLohnOhneZuschlagColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKostenLohnMitZuschlagNull() {
                return this.IsNull(this.tableKalkulationsStaffel.KostenLohnMitZuschlagColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKostenLohnMitZuschlagNull() {
                this[this.tableKalkulationsStaffel.KostenLohnMitZuschlagColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKostenMaterialOhneZuschlagNull() {
                return this.IsNull(this.tableKalkulationsStaffel.KostenMaterialOhneZuschlagColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKostenMaterialOhneZuschlagNull() {
                this[this.tableKalkulationsStaffel.KostenMaterialOhneZuschlagColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKostenMaterialMitZuschlagNull() {
                return this.IsNull(this.tableKalkulationsStaffel.KostenMaterialMitZuschlagColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKostenMaterialMitZuschlagNull() {
                this[this.tableKalkulationsStaffel.KostenMaterialMitZuschlagColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZuschlagFLNull() {
                return this.IsNull(this.tableKalkulationsStaffel.ZuschlagFLColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZuschlagFLNull() {
                this[this.tableKalkulationsStaffel.ZuschlagFLColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZuschlagMaschNull() {
                return this.IsNull(this.tableKalkulationsStaffel.ZuschlagMaschColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZuschlagMaschNull() {
                this[this.tableKalkulationsStaffel.ZuschlagMaschColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZuschlagLohnNull() {
                return this.IsNull(this.tableKalkulationsStaffel.ZuschlagLohnColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZuschlagLohnNull() {
                this[this.tableKalkulationsStaffel.ZuschlagLohnColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZuschlagMaterialNull() {
                return this.IsNull(this.tableKalkulationsStaffel.ZuschlagMaterialColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZuschlagMaterialNull() {
                this[this.tableKalkulationsStaffel.ZuschlagMaterialColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTechBezeichnungNull() {
                return this.IsNull(this.tableKalkulationsStaffel.TechBezeichnungColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTechBezeichnungNull() {
                this[this.tableKalkulationsStaffel.TechBezeichnungColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTechNummerNull() {
                return this.IsNull(this.tableKalkulationsStaffel.TechNummerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTechNummerNull() {
                this[this.tableKalkulationsStaffel.TechNummerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZeichnNummerNull() {
                return this.IsNull(this.tableKalkulationsStaffel.ZeichnNummerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZeichnNummerNull() {
                this[this.tableKalkulationsStaffel.ZeichnNummerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKalkuliertAmNull() {
                return this.IsNull(this.tableKalkulationsStaffel.KalkuliertAmColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKalkuliertAmNull() {
                this[this.tableKalkulationsStaffel.KalkuliertAmColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKalkuliertDurchNull() {
                return this.IsNull(this.tableKalkulationsStaffel.KalkuliertDurchColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKalkuliertDurchNull() {
                this[this.tableKalkulationsStaffel.KalkuliertDurchColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLohnKostenberechnungNull() {
                return this.IsNull(this.tableKalkulationsStaffel.LohnKostenberechnungColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLohnKostenberechnungNull() {
                this[this.tableKalkulationsStaffel.LohnKostenberechnungColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaterialKostenberechnungNull() {
                return this.IsNull(this.tableKalkulationsStaffel.MaterialKostenberechnungColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaterialKostenberechnungNull() {
                this[this.tableKalkulationsStaffel.MaterialKostenberechnungColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaschinenKostenberechnungNull() {
                return this.IsNull(this.tableKalkulationsStaffel.MaschinenKostenberechnungColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaschinenKostenberechnungNull() {
                this[this.tableKalkulationsStaffel.MaschinenKostenberechnungColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFremdleistungsKostenBerechnungNull() {
                return this.IsNull(this.tableKalkulationsStaffel.FremdleistungsKostenBerechnungColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFremdleistungsKostenBerechnungNull() {
                this[this.tableKalkulationsStaffel.FremdleistungsKostenBerechnungColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNichtKalkuliertNull() {
                return this.IsNull(this.tableKalkulationsStaffel.NichtKalkuliertColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNichtKalkuliertNull() {
                this[this.tableKalkulationsStaffel.NichtKalkuliertColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGesamtDurchlaufzeitNull() {
                return this.IsNull(this.tableKalkulationsStaffel.GesamtDurchlaufzeitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGesamtDurchlaufzeitNull() {
                this[this.tableKalkulationsStaffel.GesamtDurchlaufzeitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStrategieNull() {
                return this.IsNull(this.tableKalkulationsStaffel.StrategieColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStrategieNull() {
                this[this.tableKalkulationsStaffel.StrategieColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAusschussGenauigkeitNull() {
                return this.IsNull(this.tableKalkulationsStaffel.AusschussGenauigkeitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAusschussGenauigkeitNull() {
                this[this.tableKalkulationsStaffel.AusschussGenauigkeitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKommentarNull() {
                return this.IsNull(this.tableKalkulationsStaffel.KommentarColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKommentarNull() {
                this[this.tableKalkulationsStaffel.KommentarColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKurztextNull() {
                return this.IsNull(this.tableKalkulationsStaffel.KurztextColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKurztextNull() {
                this[this.tableKalkulationsStaffel.KurztextColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public KalkPositionenRow[] GetKalkPositionenRows() {
                return ((KalkPositionenRow[])(this.GetChildRows(this.Table.ChildRelations["KalkulationsStaffelKalkPositionen"])));
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class KalkPositionenRow : global::System.Data.DataRow {
            
            private KalkPositionenDataTable tableKalkPositionen;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal KalkPositionenRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableKalkPositionen = ((KalkPositionenDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int KalkStaffelID {
                get {
                    try {
                        return ((int)(this[this.tableKalkPositionen.KalkStaffelIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KalkStaffelID in Tabelle KalkPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkPositionen.KalkStaffelIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Nummer {
                get {
                    try {
                        return ((string)(this[this.tableKalkPositionen.NummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Nummer in Tabelle KalkPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkPositionen.NummerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableKalkPositionen.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bezeichnung in Tabelle KalkPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkPositionen.BezeichnungColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Typ {
                get {
                    try {
                        return ((string)(this[this.tableKalkPositionen.TypColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Typ in Tabelle KalkPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkPositionen.TypColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Beschreibung {
                get {
                    try {
                        return ((string)(this[this.tableKalkPositionen.BeschreibungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Beschreibung in Tabelle KalkPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkPositionen.BeschreibungColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal Einzelkosten {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkPositionen.EinzelkostenColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Einzelkosten in Tabelle KalkPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkPositionen.EinzelkostenColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal Summenkosten {
                get {
                    try {
                        return ((decimal)(this[this.tableKalkPositionen.SummenkostenColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Summenkosten in Tabelle KalkPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkPositionen.SummenkostenColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Position {
                get {
                    try {
                        return ((string)(this[this.tableKalkPositionen.PositionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Position in Tabelle KalkPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkPositionen.PositionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Durchlaufzeit {
                get {
                    try {
                        return ((string)(this[this.tableKalkPositionen.DurchlaufzeitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Durchlaufzeit in Tabelle KalkPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkPositionen.DurchlaufzeitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AusschussQuote {
                get {
                    try {
                        return ((string)(this[this.tableKalkPositionen.AusschussQuoteColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte AusschussQuote in Tabelle KalkPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkPositionen.AusschussQuoteColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AusschussFix {
                get {
                    try {
                        return ((string)(this[this.tableKalkPositionen.AusschussFixColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte AusschussFix in Tabelle KalkPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkPositionen.AusschussFixColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ZeichnungsNummer {
                get {
                    try {
                        return ((string)(this[this.tableKalkPositionen.ZeichnungsNummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte ZeichnungsNummer in Tabelle KalkPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKalkPositionen.ZeichnungsNummerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public KalkulationsStaffelRow KalkulationsStaffelRow {
                get {
                    return ((KalkulationsStaffelRow)(this.GetParentRow(this.Table.ParentRelations["KalkulationsStaffelKalkPositionen"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["KalkulationsStaffelKalkPositionen"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKalkStaffelIDNull() {
                return this.IsNull(this.tableKalkPositionen.KalkStaffelIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKalkStaffelIDNull() {
                this[this.tableKalkPositionen.KalkStaffelIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNummerNull() {
                return this.IsNull(this.tableKalkPositionen.NummerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNummerNull() {
                this[this.tableKalkPositionen.NummerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableKalkPositionen.BezeichnungColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBezeichnungNull() {
                this[this.tableKalkPositionen.BezeichnungColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTypNull() {
                return this.IsNull(this.tableKalkPositionen.TypColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTypNull() {
                this[this.tableKalkPositionen.TypColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBeschreibungNull() {
                return this.IsNull(this.tableKalkPositionen.BeschreibungColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBeschreibungNull() {
                this[this.tableKalkPositionen.BeschreibungColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEinzelkostenNull() {
                return this.IsNull(this.tableKalkPositionen.EinzelkostenColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEinzelkostenNull() {
                this[this.tableKalkPositionen.EinzelkostenColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSummenkostenNull() {
                return this.IsNull(this.tableKalkPositionen.SummenkostenColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSummenkostenNull() {
                this[this.tableKalkPositionen.SummenkostenColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPositionNull() {
                return this.IsNull(this.tableKalkPositionen.PositionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPositionNull() {
                this[this.tableKalkPositionen.PositionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDurchlaufzeitNull() {
                return this.IsNull(this.tableKalkPositionen.DurchlaufzeitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDurchlaufzeitNull() {
                this[this.tableKalkPositionen.DurchlaufzeitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAusschussQuoteNull() {
                return this.IsNull(this.tableKalkPositionen.AusschussQuoteColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAusschussQuoteNull() {
                this[this.tableKalkPositionen.AusschussQuoteColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAusschussFixNull() {
                return this.IsNull(this.tableKalkPositionen.AusschussFixColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAusschussFixNull() {
                this[this.tableKalkPositionen.AusschussFixColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZeichnungsNummerNull() {
                return this.IsNull(this.tableKalkPositionen.ZeichnungsNummerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZeichnungsNummerNull() {
                this[this.tableKalkPositionen.ZeichnungsNummerColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class NichtKalkPositionenRow : global::System.Data.DataRow {
            
            private NichtKalkPositionenDataTable tableNichtKalkPositionen;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal NichtKalkPositionenRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableNichtKalkPositionen = ((NichtKalkPositionenDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ArbeitsgangNummer {
                get {
                    try {
                        return ((string)(this[this.tableNichtKalkPositionen.ArbeitsgangNummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte ArbeitsgangNummer in Tabelle NichtKalkPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableNichtKalkPositionen.ArbeitsgangNummerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableNichtKalkPositionen.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bezeichnung in Tabelle NichtKalkPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableNichtKalkPositionen.BezeichnungColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsArbeitsgangNummerNull() {
                return this.IsNull(this.tableNichtKalkPositionen.ArbeitsgangNummerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetArbeitsgangNummerNull() {
                this[this.tableNichtKalkPositionen.ArbeitsgangNummerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableNichtKalkPositionen.BezeichnungColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBezeichnungNull() {
                this[this.tableNichtKalkPositionen.BezeichnungColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class KalkulationsStaffelRowChangeEvent : global::System.EventArgs {
            
            private KalkulationsStaffelRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public KalkulationsStaffelRowChangeEvent(KalkulationsStaffelRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public KalkulationsStaffelRow Row {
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
        public class KalkPositionenRowChangeEvent : global::System.EventArgs {
            
            private KalkPositionenRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public KalkPositionenRowChangeEvent(KalkPositionenRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public KalkPositionenRow Row {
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
        public class NichtKalkPositionenRowChangeEvent : global::System.EventArgs {
            
            private NichtKalkPositionenRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NichtKalkPositionenRowChangeEvent(NichtKalkPositionenRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NichtKalkPositionenRow Row {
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
