#pragma warning disable 1591

namespace Import.DataSetKlassen.WaWi {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class WaWiDataSet : global::System.Data.DataSet {

        public partial class AnsprechpartnerDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
			public AnsprechpartnerRow NewAnsprechpartnerRow() {
                return ((AnsprechpartnerRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new AnsprechpartnerRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(AnsprechpartnerRow);
            }

            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ab != null)) {
                    this.ab(this, new AnsprechpartnerRowChangeEvent(((AnsprechpartnerRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.aa != null)) {
                    this.aa(this, new AnsprechpartnerRowChangeEvent(((AnsprechpartnerRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ad != null)) {
                    this.ad(this, new AnsprechpartnerRowChangeEvent(((AnsprechpartnerRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ac != null)) {
                    this.ac(this, new AnsprechpartnerRowChangeEvent(((AnsprechpartnerRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveAnsprechpartnerRow(AnsprechpartnerRow row) {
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
                attribute2.FixedValue = "AnsprechpartnerDataTable";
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
        public partial class LieferantenkatalogDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnLieferantennummer;
            
            private global::System.Data.DataColumn columnBestellnummer;
            
            private global::System.Data.DataColumn columnMatchcode;
            
            private global::System.Data.DataColumn columnBezeichnung1;
            
            private global::System.Data.DataColumn columnBezeichnung2;
            
            private global::System.Data.DataColumn columnRabatt;
            
            private global::System.Data.DataColumn columnEinkaufspreis;
            
            private global::System.Data.DataColumn columnEinkaufspreis_pro;
            
            private global::System.Data.DataColumn columnEinkaufspreis_Einheit;
            
            private global::System.Data.DataColumn columnEinkaufspreis_vom;
            
            private global::System.Data.DataColumn columnEinkaufspreis_bis;
            
            private global::System.Data.DataColumn columnEmpfohlener_Verkaufspreis;
            
            private global::System.Data.DataColumn columnGarantie_für_Einkauf_in_Tagen;
            
            private global::System.Data.DataColumn columnLieferfrist;
            
            private global::System.Data.DataColumn columnBarcode;
            
            private global::System.Data.DataColumn columnHerstellerartikelnummer;
            
            private global::System.Data.DataColumn columnHersteller;
            
            public LieferantenkatalogDataTable() {
                this.TableName = "Lieferantenkatalog";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            internal LieferantenkatalogDataTable(global::System.Data.DataTable table) {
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
            
            protected LieferantenkatalogDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            public global::System.Data.DataColumn LieferantennummerColumn {
                get {
                    return this.columnLieferantennummer;
                }
            }
            
            public global::System.Data.DataColumn BestellnummerColumn {
                get {
                    return this.columnBestellnummer;
                }
            }
            
            public global::System.Data.DataColumn MatchcodeColumn {
                get {
                    return this.columnMatchcode;
                }
            }
            
            public global::System.Data.DataColumn Bezeichnung1Column {
                get {
                    return this.columnBezeichnung1;
                }
            }
            
            public global::System.Data.DataColumn Bezeichnung2Column {
                get {
                    return this.columnBezeichnung2;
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
            
            public global::System.Data.DataColumn Einkaufspreis_proColumn {
                get {
                    return this.columnEinkaufspreis_pro;
                }
            }
            
            public global::System.Data.DataColumn Einkaufspreis_EinheitColumn {
                get {
                    return this.columnEinkaufspreis_Einheit;
                }
            }
            
            public global::System.Data.DataColumn Einkaufspreis_vomColumn {
                get {
                    return this.columnEinkaufspreis_vom;
                }
            }
            
            public global::System.Data.DataColumn Einkaufspreis_bisColumn {
                get {
                    return this.columnEinkaufspreis_bis;
                }
            }
            
            public global::System.Data.DataColumn Empfohlener_VerkaufspreisColumn {
                get {
                    return this.columnEmpfohlener_Verkaufspreis;
                }
            }
            
            public global::System.Data.DataColumn Garantie_für_Einkauf_in_TagenColumn {
                get {
                    return this.columnGarantie_für_Einkauf_in_Tagen;
                }
            }
            
            public global::System.Data.DataColumn LieferfristColumn {
                get {
                    return this.columnLieferfrist;
                }
            }
            
            public global::System.Data.DataColumn BarcodeColumn {
                get {
                    return this.columnBarcode;
                }
            }
            
            public global::System.Data.DataColumn HerstellerartikelnummerColumn {
                get {
                    return this.columnHerstellerartikelnummer;
                }
            }
            
            public global::System.Data.DataColumn HerstellerColumn {
                get {
                    return this.columnHersteller;
                }
            }

            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            public LieferantenkatalogRow this[int index] {
                get {
                    return ((LieferantenkatalogRow)(this.Rows[index]));
                }
            }
            
            public event LieferantenkatalogRowChangeEventHandler LieferantenkatalogRowChanging;
            
            public event LieferantenkatalogRowChangeEventHandler LieferantenkatalogRowChanged;
            
            public event LieferantenkatalogRowChangeEventHandler LieferantenkatalogRowDeleting;
            
            public event LieferantenkatalogRowChangeEventHandler LieferantenkatalogRowDeleted;
            
            public void AddLieferantenkatalogRow(LieferantenkatalogRow row) {
                this.Rows.Add(row);
            }
            
            public LieferantenkatalogRow AddLieferantenkatalogRow(int Lieferantennummer, string Bestellnummer, string Matchcode, string Bezeichnung1, string Bezeichnung2, decimal Rabatt, decimal Einkaufspreis, decimal Einkaufspreis_pro, string Einkaufspreis_Einheit, System.DateTime Einkaufspreis_vom, System.DateTime Einkaufspreis_bis, decimal Empfohlener_Verkaufspreis, int Garantie_für_Einkauf_in_Tagen, int Lieferfrist, string Barcode, string Herstellerartikelnummer, string Hersteller) {
                LieferantenkatalogRow rowLieferantenkatalogRow = ((LieferantenkatalogRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Lieferantennummer,
                        Bestellnummer,
                        Matchcode,
                        Bezeichnung1,
                        Bezeichnung2,
                        Rabatt,
                        Einkaufspreis,
                        Einkaufspreis_pro,
                        Einkaufspreis_Einheit,
                        Einkaufspreis_vom,
                        Einkaufspreis_bis,
                        Empfohlener_Verkaufspreis,
                        Garantie_für_Einkauf_in_Tagen,
                        Lieferfrist,
                        Barcode,
                        Herstellerartikelnummer,
                        Hersteller};
                rowLieferantenkatalogRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowLieferantenkatalogRow);
                return rowLieferantenkatalogRow;
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                LieferantenkatalogDataTable cln = ((LieferantenkatalogDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new LieferantenkatalogDataTable();
            }
            
            internal void InitVars() {
                this.columnLieferantennummer = base.Columns["Lieferantennummer"];
                this.columnBestellnummer = base.Columns["Bestellnummer"];
                this.columnMatchcode = base.Columns["Matchcode"];
                this.columnBezeichnung1 = base.Columns["Bezeichnung1"];
                this.columnBezeichnung2 = base.Columns["Bezeichnung2"];
                this.columnRabatt = base.Columns["Rabatt"];
                this.columnEinkaufspreis = base.Columns["Einkaufspreis"];
                this.columnEinkaufspreis_pro = base.Columns["Einkaufspreis pro"];
                this.columnEinkaufspreis_Einheit = base.Columns["Einkaufspreis Einheit"];
                this.columnEinkaufspreis_vom = base.Columns["Einkaufspreis vom"];
                this.columnEinkaufspreis_bis = base.Columns["Einkaufspreis bis"];
                this.columnEmpfohlener_Verkaufspreis = base.Columns["Empfohlener Verkaufspreis"];
                this.columnGarantie_für_Einkauf_in_Tagen = base.Columns["Garantie für Einkauf in Tagen"];
                this.columnLieferfrist = base.Columns["Lieferfrist"];
                this.columnBarcode = base.Columns["Barcode"];
                this.columnHerstellerartikelnummer = base.Columns["Herstellerartikelnummer"];
                this.columnHersteller = base.Columns["Hersteller"];
            }
            
            private void InitClass() {
                this.columnLieferantennummer = new global::System.Data.DataColumn("Lieferantennummer", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferantennummer);
                this.columnBestellnummer = new global::System.Data.DataColumn("Bestellnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBestellnummer);
                this.columnMatchcode = new global::System.Data.DataColumn("Matchcode", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnMatchcode);
                this.columnBezeichnung1 = new global::System.Data.DataColumn("Bezeichnung1", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBezeichnung1);
                this.columnBezeichnung2 = new global::System.Data.DataColumn("Bezeichnung2", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBezeichnung2);
                this.columnRabatt = new global::System.Data.DataColumn("Rabatt", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnRabatt);
                this.columnEinkaufspreis = new global::System.Data.DataColumn("Einkaufspreis", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnEinkaufspreis);
                this.columnEinkaufspreis_pro = new global::System.Data.DataColumn("Einkaufspreis pro", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                this.columnEinkaufspreis_pro.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Einkaufspreis_pro");
                this.columnEinkaufspreis_pro.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Einkaufspreis_proColumn");
                this.columnEinkaufspreis_pro.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnEinkaufspreis_pro");
                this.columnEinkaufspreis_pro.ExtendedProperties.Add("Generator_UserColumnName", "Einkaufspreis pro");
                base.Columns.Add(this.columnEinkaufspreis_pro);
                this.columnEinkaufspreis_Einheit = new global::System.Data.DataColumn("Einkaufspreis Einheit", typeof(string), null, global::System.Data.MappingType.Attribute);
                this.columnEinkaufspreis_Einheit.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Einkaufspreis_Einheit");
                this.columnEinkaufspreis_Einheit.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Einkaufspreis_EinheitColumn");
                this.columnEinkaufspreis_Einheit.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnEinkaufspreis_Einheit");
                this.columnEinkaufspreis_Einheit.ExtendedProperties.Add("Generator_UserColumnName", "Einkaufspreis Einheit");
                base.Columns.Add(this.columnEinkaufspreis_Einheit);
                this.columnEinkaufspreis_vom = new global::System.Data.DataColumn("Einkaufspreis vom", typeof(global::System.DateTime), null, global::System.Data.MappingType.Attribute);
                this.columnEinkaufspreis_vom.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Einkaufspreis_vom");
                this.columnEinkaufspreis_vom.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Einkaufspreis_vomColumn");
                this.columnEinkaufspreis_vom.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnEinkaufspreis_vom");
                this.columnEinkaufspreis_vom.ExtendedProperties.Add("Generator_UserColumnName", "Einkaufspreis vom");
                base.Columns.Add(this.columnEinkaufspreis_vom);
                this.columnEinkaufspreis_bis = new global::System.Data.DataColumn("Einkaufspreis bis", typeof(global::System.DateTime), null, global::System.Data.MappingType.Attribute);
                this.columnEinkaufspreis_bis.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Einkaufspreis_bis");
                this.columnEinkaufspreis_bis.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Einkaufspreis_bisColumn");
                this.columnEinkaufspreis_bis.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnEinkaufspreis_bis");
                this.columnEinkaufspreis_bis.ExtendedProperties.Add("Generator_UserColumnName", "Einkaufspreis bis");
                base.Columns.Add(this.columnEinkaufspreis_bis);
                this.columnEmpfohlener_Verkaufspreis = new global::System.Data.DataColumn("Empfohlener Verkaufspreis", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                this.columnEmpfohlener_Verkaufspreis.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Empfohlener_Verkaufspreis");
                this.columnEmpfohlener_Verkaufspreis.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Empfohlener_VerkaufspreisColumn");
                this.columnEmpfohlener_Verkaufspreis.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnEmpfohlener_Verkaufspreis");
                this.columnEmpfohlener_Verkaufspreis.ExtendedProperties.Add("Generator_UserColumnName", "Empfohlener Verkaufspreis");
                base.Columns.Add(this.columnEmpfohlener_Verkaufspreis);
                this.columnGarantie_für_Einkauf_in_Tagen = new global::System.Data.DataColumn("Garantie für Einkauf in Tagen", typeof(int), null, global::System.Data.MappingType.Attribute);
                this.columnGarantie_für_Einkauf_in_Tagen.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Garantie_für_Einkauf_in_Tagen");
                this.columnGarantie_für_Einkauf_in_Tagen.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Garantie_für_Einkauf_in_TagenColumn");
                this.columnGarantie_für_Einkauf_in_Tagen.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnGarantie_für_Einkauf_in_Tagen");
                this.columnGarantie_für_Einkauf_in_Tagen.ExtendedProperties.Add("Generator_UserColumnName", "Garantie für Einkauf in Tagen");
                base.Columns.Add(this.columnGarantie_für_Einkauf_in_Tagen);
                this.columnLieferfrist = new global::System.Data.DataColumn("Lieferfrist", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferfrist);
                this.columnBarcode = new global::System.Data.DataColumn("Barcode", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBarcode);
                this.columnHerstellerartikelnummer = new global::System.Data.DataColumn("Herstellerartikelnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnHerstellerartikelnummer);
                this.columnHersteller = new global::System.Data.DataColumn("Hersteller", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnHersteller);
            }
            
            public LieferantenkatalogRow NewLieferantenkatalogRow() {
                return ((LieferantenkatalogRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new LieferantenkatalogRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(LieferantenkatalogRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.LieferantenkatalogRowChanged != null)) {
                    this.LieferantenkatalogRowChanged(this, new LieferantenkatalogRowChangeEvent(((LieferantenkatalogRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.LieferantenkatalogRowChanging != null)) {
                    this.LieferantenkatalogRowChanging(this, new LieferantenkatalogRowChangeEvent(((LieferantenkatalogRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.LieferantenkatalogRowDeleted != null)) {
                    this.LieferantenkatalogRowDeleted(this, new LieferantenkatalogRowChangeEvent(((LieferantenkatalogRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.LieferantenkatalogRowDeleting != null)) {
                    this.LieferantenkatalogRowDeleting(this, new LieferantenkatalogRowChangeEvent(((LieferantenkatalogRow)(e.Row)), e.Action));
                }
            }
            
            public void RemoveLieferantenkatalogRow(LieferantenkatalogRow row) {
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
                attribute2.FixedValue = "LieferantenkatalogDataTable";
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
        public partial class BankverbindungenGPDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnGeschäftspartnerNr;
            
            private global::System.Data.DataColumn columnKontonummer;
            
            private global::System.Data.DataColumn columnBLZ;
            
            private global::System.Data.DataColumn columnIBAN;
            
            public BankverbindungenGPDataTable() {
                this.TableName = "BankverbindungenGP";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            internal BankverbindungenGPDataTable(global::System.Data.DataTable table) {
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
            
            protected BankverbindungenGPDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            public global::System.Data.DataColumn GeschäftspartnerNrColumn {
                get {
                    return this.columnGeschäftspartnerNr;
                }
            }
            
            public global::System.Data.DataColumn KontonummerColumn {
                get {
                    return this.columnKontonummer;
                }
            }
            
            public global::System.Data.DataColumn BLZColumn {
                get {
                    return this.columnBLZ;
                }
            }
            
            public global::System.Data.DataColumn IBANColumn {
                get {
                    return this.columnIBAN;
                }
            }

            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            public BankverbindungenGPRow this[int index] {
                get {
                    return ((BankverbindungenGPRow)(this.Rows[index]));
                }
            }
            
            public event BankverbindungenGPRowChangeEventHandler BankverbindungenGPRowChanging;
            
            public event BankverbindungenGPRowChangeEventHandler BankverbindungenGPRowChanged;
            
            public event BankverbindungenGPRowChangeEventHandler BankverbindungenGPRowDeleting;
            
            public event BankverbindungenGPRowChangeEventHandler BankverbindungenGPRowDeleted;

            public void AddBankverbindungenGPRow(BankverbindungenGPRow row) {
                this.Rows.Add(row);
            }
            
            public BankverbindungenGPRow BankverbindungenGPRow(int GeschäftspartnerNr, string Kontonummer, string BLZ, string IBAN) {
                BankverbindungenGPRow rowBankverbindungenGPRow = ((BankverbindungenGPRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        GeschäftspartnerNr,
                        Kontonummer,
                        BLZ,
                        IBAN};
                rowBankverbindungenGPRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowBankverbindungenGPRow);
                return rowBankverbindungenGPRow;
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                BankverbindungenGPDataTable cln = ((BankverbindungenGPDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new BankverbindungenGPDataTable();
            }
            
            internal void InitVars() {
                this.columnGeschäftspartnerNr = base.Columns["GeschäftspartnerNr"];
                this.columnKontonummer = base.Columns["Kontonummer"];
                this.columnBLZ = base.Columns["BLZ"];
                this.columnIBAN = base.Columns["IBAN"];
            }
        }
    }
}
#pragma warning restore 1591
