namespace Import.DataSetKlassen.WaWi {
    public partial class WaWiDataSet : global::System.Data.DataSet {


        public partial class KatalogartikelStücklistenPositionenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {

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

            public global::System.Data.DataColumn Beschreibung2Column {
                get {
                    return this.columnBeschreibung2;
                }
            }

            public global::System.Data.DataColumn EinzelpreisColumn {
                get {
                    return this.columnEinzelpreis;
                }
            }

            public global::System.Data.DataColumn EinkaufspreisColumn {
                get {
                    return this.columnEinkaufspreis;
                }
            }

            public global::System.Data.DataColumn GesamtpreisColumn {
                get {
                    return this.columnGesamtpreis;
                }
            }

            public global::System.Data.DataColumn MengeColumn {
                get {
                    return this.columnMenge;
                }
            }

            public global::System.Data.DataColumn EinheitColumn {
                get {
                    return this.columnEinheit;
                }
            }

            public global::System.Data.DataColumn RabattColumn {
                get {
                    return this.columnRabatt;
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

            public global::System.Data.DataColumn Steuerschlüssel_VerkaufColumn {
                get {
                    return this.columnSteuerschlüssel_Verkauf;
                }
            }

            public global::System.Data.DataColumn ArtikelnummerColumn {
                get {
                    return this.columnArtikelnummer;
                }
            }

            public global::System.Data.DataColumn HerstellerartikelnummerColumn {
                get {
                    return this.columnHerstellerartikelnummer;
                }
            }

            public global::System.Data.DataColumn KatalogbestellnummerColumn {
                get {
                    return this.columnKatalogbestellnummer;
                }
            }

            public global::System.Data.DataColumn HerstellerColumn {
                get {
                    return this.columnHersteller;
                }
            }

            public global::System.Data.DataColumn LieferantColumn {
                get {
                    return this.columnLieferant;
                }
            }

            public global::System.Data.DataColumn LohnminutenColumn {
                get {
                    return this.columnLohnminuten;
                }
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            public WaWiDataSet.KatalogartikelStücklistenPositionenRow this[int index] {
                get {
                    return ((WaWiDataSet.KatalogartikelStücklistenPositionenRow)(this.Rows[index]));
                }
            }

			public event KatalogartikelStücklistenPositionenRowChangeEventHandler KatalogartikelStücklistenPositionenRowChanging {
                add {
                    this.bh += value;
                }
                remove {
                    this.bh -= value;
                }
            }
            
			public event KatalogartikelStücklistenPositionenRowChangeEventHandler KatalogartikelStücklistenPositionenRowChanged {
                add {
                    this.bi += value;
                }
                remove {
                    this.bi -= value;
                }
            }
            
			public event KatalogartikelStücklistenPositionenRowChangeEventHandler KatalogartikelStücklistenPositionenRowDeleting {
                add {
                    this.bj += value;
                }
                remove {
                    this.bj -= value;
                }
            }
            
			public event KatalogartikelStücklistenPositionenRowChangeEventHandler KatalogartikelStücklistenPositionenRowDeleted {
                add {
                    this.bk += value;
                }
                remove {
                    this.bk -= value;
                }
            }

        public void AddKatalogartikelStücklistenPositionenRow(WaWiDataSet.KatalogartikelStücklistenPositionenRow row) {
            this.Rows.Add(row);
        }
        
        public WaWiDataSet.KatalogartikelStücklistenPositionenRow AddKatalogartikelStücklistenPositionenRow(string Stücklistennummer, int Positionsnummer, string Positionsart, string Bezeichnung, string Beschreibung, string Beschreibung2, decimal Einzelpreis, decimal Einkaufspreis, decimal Gesamtpreis, decimal Menge, string Einheit, decimal Rabatt, string Kostenstellennummer, string Kostenträgernummer, int Steuerschlüssel_Verkauf, string Artikelnummer, string Herstellerartikelnummer, string Katalogbestellnummer, string Hersteller, string Lieferant, decimal Lohnminuten) {
                WaWiDataSet.KatalogartikelStücklistenPositionenRow rowKatalogartikelStücklistenPositionenRow = ((WaWiDataSet.KatalogartikelStücklistenPositionenRow)(this.NewRow()));
                rowKatalogartikelStücklistenPositionenRow.ItemArray = new object[] {
                        Stücklistennummer,
                        Positionsnummer,
                        Positionsart,
                        Bezeichnung,
                        Beschreibung,
                        Beschreibung2,
                        Einzelpreis,
                        Einkaufspreis,
                        Gesamtpreis,
                        Menge,
                        Einheit,
                        Rabatt,
                        Kostenstellennummer,
                        Kostenträgernummer,
                        Steuerschlüssel_Verkauf,
                        Artikelnummer,
                        Herstellerartikelnummer,
                        Katalogbestellnummer,
                        Hersteller,
                        Lieferant,
                        Lohnminuten};
                this.Rows.Add(rowKatalogartikelStücklistenPositionenRow);
                return rowKatalogartikelStücklistenPositionenRow;
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                WaWiDataSet.KatalogartikelStücklistenPositionenDataTable cln = ((WaWiDataSet.KatalogartikelStücklistenPositionenDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new KatalogartikelStücklistenPositionenDataTable();
            }
            
            internal void InitVars() {
                this.columnStücklistennummer = base.Columns["Stücklistennummer"];
                this.columnPositionsnummer = base.Columns["Positionsnummer"];
                this.columnPositionsart = base.Columns["Positionsart"];
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                this.columnBeschreibung = base.Columns["Beschreibung"];
                this.columnBeschreibung2 = base.Columns["Beschreibung2"];
                this.columnEinzelpreis = base.Columns["Einzelpreis (VK)"];
                this.columnEinkaufspreis = base.Columns["Einzelpreis (EK)"];
                this.columnGesamtpreis = base.Columns["Gesamtpreis (VK)"];
                this.columnMenge = base.Columns["Menge"];
                this.columnEinheit = base.Columns["Einheit"];
                this.columnRabatt = base.Columns["Rabatt"];
                this.columnKostenstellennummer = base.Columns["Kostenstellennummer"];
                this.columnKostenträgernummer = base.Columns["Kostenträgernummer"];
                this.columnSteuerschlüssel_Verkauf = base.Columns["Steuerschlüssel Verkauf"];
                this.columnArtikelnummer = base.Columns["Artikelnummer"];
                this.columnHerstellerartikelnummer = base.Columns["Herstellerartikelnummer"];
                this.columnKatalogbestellnummer = base.Columns["Katalogbestellnummer"];
                this.columnHersteller = base.Columns["Hersteller"];
                this.columnLieferant = base.Columns["Lieferant"];
                this.columnLohnminuten = base.Columns["Einzel-Lohnminuten"];
            }
            
            private void InitClass() {
                this.columnStücklistennummer = new global::System.Data.DataColumn("Stücklistennummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnStücklistennummer);
                this.columnPositionsnummer = new global::System.Data.DataColumn("Positionsnummer", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnPositionsnummer);
                this.columnPositionsart = new global::System.Data.DataColumn("Positionsart", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnPositionsart);
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBezeichnung);
                this.columnBeschreibung = new global::System.Data.DataColumn("Beschreibung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBeschreibung);
                this.columnBeschreibung2 = new global::System.Data.DataColumn("Beschreibung2", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBeschreibung2);
                this.columnEinzelpreis = new global::System.Data.DataColumn("Einzelpreis (VK)", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnEinzelpreis);
                this.columnEinkaufspreis = new global::System.Data.DataColumn("Einzelpreis (EK)", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnEinkaufspreis);
                this.columnGesamtpreis = new global::System.Data.DataColumn("Gesamtpreis (VK)", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnGesamtpreis);
                this.columnMenge = new global::System.Data.DataColumn("Menge", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnMenge);
                this.columnEinheit = new global::System.Data.DataColumn("Einheit", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnEinheit);
                this.columnRabatt = new global::System.Data.DataColumn("Rabatt", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnRabatt);
                this.columnKostenstellennummer = new global::System.Data.DataColumn("Kostenstellennummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKostenstellennummer);
                this.columnKostenträgernummer = new global::System.Data.DataColumn("Kostenträgernummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKostenträgernummer);
                this.columnSteuerschlüssel_Verkauf = new global::System.Data.DataColumn("Steuerschlüssel Verkauf", typeof(int), null, global::System.Data.MappingType.Attribute);
                this.columnSteuerschlüssel_Verkauf.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Steuerschlüssel_Verkauf");
                this.columnSteuerschlüssel_Verkauf.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Steuerschlüssel_VerkaufColumn");
                this.columnSteuerschlüssel_Verkauf.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnSteuerschlüssel_Verkauf");
                this.columnSteuerschlüssel_Verkauf.ExtendedProperties.Add("Generator_UserColumnName", "Steuerschlüssel Verkauf");
                base.Columns.Add(this.columnSteuerschlüssel_Verkauf);
                this.columnArtikelnummer = new global::System.Data.DataColumn("Artikelnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnArtikelnummer);
                this.columnHerstellerartikelnummer = new global::System.Data.DataColumn("Herstellerartikelnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnHerstellerartikelnummer);
                this.columnKatalogbestellnummer = new global::System.Data.DataColumn("Katalogbestellnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKatalogbestellnummer);
                this.columnHersteller = new global::System.Data.DataColumn("Hersteller", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnHersteller);
                this.columnLieferant = new global::System.Data.DataColumn("Lieferant", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferant);
                this.columnLohnminuten = new global::System.Data.DataColumn("Einzel-Lohnminuten", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLohnminuten);
            }
            
            public WaWiDataSet.KatalogartikelStücklistenPositionenRow NewKatalogartikelStücklistenPositionenRow() {
                return ((WaWiDataSet.KatalogartikelStücklistenPositionenRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new KatalogartikelStücklistenPositionenRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(WaWiDataSet.KatalogartikelStücklistenPositionenRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.bi != null)) {
                    this.bi(this, new KatalogartikelStücklistenPositionenRowChangeEvent(((WaWiDataSet.KatalogartikelStücklistenPositionenRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.bh != null)) {
                    this.bh(this, new KatalogartikelStücklistenPositionenRowChangeEvent(((WaWiDataSet.KatalogartikelStücklistenPositionenRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.bk != null)) {
                    this.bk(this, new KatalogartikelStücklistenPositionenRowChangeEvent(((WaWiDataSet.KatalogartikelStücklistenPositionenRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.bj != null)) {
                    this.bj(this, new KatalogartikelStücklistenPositionenRowChangeEvent(((WaWiDataSet.KatalogartikelStücklistenPositionenRow)(e.Row)), e.Action));
                }
            }

        public void RemoveKatalogartikelStücklistenPositionenRow(WaWiDataSet.KatalogartikelStücklistenPositionenRow row) {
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
            attribute2.FixedValue = "KatalogartikelStücklistenPositionenDataTable";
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
        public partial class ArtikelpreiseDataTable : global::System.Data.DataTable , global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnArtikelnummer;
            private global::System.Data.DataColumn columnPreistyp;
            private global::System.Data.DataColumn columnWährung;
            private global::System.Data.DataColumn columnKundenNr;
            private global::System.Data.DataColumn columnLieferantenNr;
            private global::System.Data.DataColumn columnGültigVon;
            private global::System.Data.DataColumn columnGültigBis;
            private global::System.Data.DataColumn columnEinzelpreis;
            private global::System.Data.DataColumn columnPreisPro;
            
            public ArtikelpreiseDataTable() {
                this.TableName = "Artikelpreise";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            internal ArtikelpreiseDataTable(global::System.Data.DataTable table) {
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
            
            protected ArtikelpreiseDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            public global::System.Data.DataColumn ArtikelnummerColumn {
                get {
                    return this.columnArtikelnummer;
                }
            }
            
            public global::System.Data.DataColumn PreistypColumn {
                get {
                    return this.columnPreistyp;
                }
            }
            
            public global::System.Data.DataColumn WährungColumn {
                get {
                    return this.columnWährung;
                }
            }
            
            public global::System.Data.DataColumn KundenNrColumn {
                get {
                    return this.columnKundenNr;
                }
            }
            
            public global::System.Data.DataColumn LieferantenNrColumn {
                get {
                    return this.columnLieferantenNr;
                }
            }
            
            public global::System.Data.DataColumn GültigVonColumn {
                get {
                    return this.columnGültigVon;
                }
            }
            
            public global::System.Data.DataColumn GültigBisColumn {
                get {
                    return this.columnGültigBis;
                }
            }
            
            public global::System.Data.DataColumn EinzelpreisColumn {
                get {
                    return this.columnEinzelpreis;
                }
            }
            
            public global::System.Data.DataColumn PreisProColumn {
                get {
                    return this.columnPreisPro;
                }
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            public ArtikelpreiseRow this[int index] {
                get {
                    return ((ArtikelpreiseRow)(this.Rows[index]));
                }
            }
            
            public event ArtikelpreiseRowChangeEventHandler ArtikelpreiseRowChanging;
            
            public event ArtikelpreiseRowChangeEventHandler ArtikelpreiseRowChanged;
            
            public event ArtikelpreiseRowChangeEventHandler ArtikelpreiseRowDeleting;
            
            public event ArtikelpreiseRowChangeEventHandler ArtikelpreiseRowDeleted;
            
            public void AddArtikelpreiseRow(ArtikelpreiseRow row) {
                this.Rows.Add(row);
            }
            
            public ArtikelpreiseRow AddArtikelpreiseRow(string columnArtikelnummer, string columnPreistyp, string columnWährung, int columnKundenNr, int columnLieferantenNr, System.DateTime columnGültigVon, System.DateTime columnGültigBis, decimal columnEinzelpreis, decimal columnPreisPro) {
                ArtikelpreiseRow rowArtikelpreiseRow = ((ArtikelpreiseRow)(this.NewRow()));
                rowArtikelpreiseRow.ItemArray = new object[] {
                        columnArtikelnummer,
                        columnPreistyp,
                        columnWährung,
                        columnKundenNr,
                        columnLieferantenNr,
                        columnGültigVon,
                        columnGültigBis,
                        columnEinzelpreis,
                        columnPreisPro};
                this.Rows.Add(rowArtikelpreiseRow);
                return rowArtikelpreiseRow;
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                ArtikelpreiseDataTable cln = ((ArtikelpreiseDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new ArtikelpreiseDataTable();
            }
            
            internal void InitVars() {
                this.columnArtikelnummer = base.Columns["Artikelnummer"];
                this.columnPreistyp = base.Columns["Preistyp"];
                this.columnWährung = base.Columns["Währung"];
                this.columnKundenNr = base.Columns["KundenNr"];
                this.columnLieferantenNr = base.Columns["LieferantenNr"];
                this.columnGültigVon = base.Columns["GültigVon"];
                this.columnGültigBis = base.Columns["GültigBis"];
                this.columnEinzelpreis = base.Columns["Einzelpreis"];
                this.columnPreisPro = base.Columns["PreisPro"];
            }
            
            private void InitClass() {
                this.columnArtikelnummer = new global::System.Data.DataColumn("Artikelnummer", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnArtikelnummer);
                this.columnPreistyp = new global::System.Data.DataColumn("Preistyp", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnPreistyp);
                this.columnWährung = new global::System.Data.DataColumn("Währung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnWährung);
                this.columnKundenNr = new global::System.Data.DataColumn("KundenNr", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKundenNr);
                this.columnLieferantenNr = new global::System.Data.DataColumn("LieferantenNr", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferantenNr);
                this.columnGültigVon = new global::System.Data.DataColumn("GültigVon", typeof(global::System.DateTime), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnGültigVon);
                this.columnGültigBis = new global::System.Data.DataColumn("GültigBis", typeof(global::System.DateTime), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnGültigBis);
                this.columnEinzelpreis = new global::System.Data.DataColumn("Einzelpreis", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnEinzelpreis);
                this.columnPreisPro = new global::System.Data.DataColumn("PreisPro", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnPreisPro);
            }
            
            public ArtikelpreiseRow NewArtikelpreiseRow() {
                return ((ArtikelpreiseRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ArtikelpreiseRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(ArtikelpreiseRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ArtikelpreiseRowChanged != null)) {
                    this.ArtikelpreiseRowChanged(this, new ArtikelpreiseRowChangeEvent(((ArtikelpreiseRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ArtikelpreiseRowChanging != null)) {
                    this.ArtikelpreiseRowChanging(this, new ArtikelpreiseRowChangeEvent(((ArtikelpreiseRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ArtikelpreiseRowDeleted != null)) {
                    this.ArtikelpreiseRowDeleted(this, new ArtikelpreiseRowChangeEvent(((ArtikelpreiseRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ArtikelpreiseRowDeleting != null)) {
                    this.ArtikelpreiseRowDeleting(this, new ArtikelpreiseRowChangeEvent(((ArtikelpreiseRow)(e.Row)), e.Action));
                }
            }

        public void RemoveArtikelpreiseRow(ArtikelpreiseRow row) {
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
            attribute2.FixedValue = "ArtikelpreiseDataTable";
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
        public partial class KatalogartikelDataTable : global::System.Data.DataTable , global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnArtikelNr;
            private global::System.Data.DataColumn columnLieferantenNr;
            private global::System.Data.DataColumn columnBestellNr;
            private global::System.Data.DataColumn columnWährung;
            private global::System.Data.DataColumn columnPreisPro;
            private global::System.Data.DataColumn columnPreisEK;
            private global::System.Data.DataColumn columnEinheit;
            private global::System.Data.DataColumn columnRabattProzent;
            private global::System.Data.DataColumn columnLieferfrist;
            private global::System.Data.DataColumn columnMengePreisliste;
            private global::System.Data.DataColumn columnMindestabnahme;
            private global::System.Data.DataColumn columnAktionspreis;
            private global::System.Data.DataColumn columnAktionspreisPro;
            private global::System.Data.DataColumn columnAktionspreisVon;
            private global::System.Data.DataColumn columnAktionspreisBis;
            private KatalogartikelRowChangeEventHandler bp;
            private KatalogartikelRowChangeEventHandler bq;
            private KatalogartikelRowChangeEventHandler br;
            private KatalogartikelRowChangeEventHandler bs;
		}
    }
}
