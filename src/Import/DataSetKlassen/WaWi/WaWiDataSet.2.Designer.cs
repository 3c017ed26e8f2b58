#pragma warning disable 1591

namespace Import.DataSetKlassen.WaWi {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class WaWiDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class ArtikelDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnArtikelnummer1;
            
            private global::System.Data.DataColumn columnArtikelnummer2;
            
            private global::System.Data.DataColumn columnArtikelbezeichnung1;
            
            private global::System.Data.DataColumn columnArtikelbezeichnung2;
            
            private global::System.Data.DataColumn columnBeschreibung;
            
            private global::System.Data.DataColumn columnMatchcode;
            
            private global::System.Data.DataColumn columnArtikelsperre;
            
            private global::System.Data.DataColumn columnKategorien;
            
            private global::System.Data.DataColumn columnEinheit;
            
            private global::System.Data.DataColumn columnEinkaufspreis;
            
            private global::System.Data.DataColumn columnVerkaufspreis;
            
            private global::System.Data.DataColumn columnVKP_Staffel_1;
            
            private global::System.Data.DataColumn columnVK_Staffelmenge_1;
            
            private global::System.Data.DataColumn columnVKP_Staffel_2;
            
            private global::System.Data.DataColumn columnVK_Staffelmenge_2;
            
            private global::System.Data.DataColumn columnVKP_Staffel_3;
            
            private global::System.Data.DataColumn columnVK_Staffelmenge_3;
            
            private global::System.Data.DataColumn columnLieferant1;
            
            private global::System.Data.DataColumn columnLieferant1LZ;
            
            private global::System.Data.DataColumn columnLieferant1BSN;
            
            private global::System.Data.DataColumn columnLieferant1EKP;
            
            private global::System.Data.DataColumn columnLieferant1EKPpro;
            
            private global::System.Data.DataColumn columnLieferant1Menge;
            
            private global::System.Data.DataColumn columnLieferant2;
            
            private global::System.Data.DataColumn columnLieferant2LZ;
            
            private global::System.Data.DataColumn columnLieferant2BSN;
            
            private global::System.Data.DataColumn columnLieferant2EKP;
            
            private global::System.Data.DataColumn columnLieferant2EKPpro;
            
            private global::System.Data.DataColumn columnLieferant2Menge;
            
            private global::System.Data.DataColumn columnBarcode;
            
            private global::System.Data.DataColumn columnGewicht;
            
            private global::System.Data.DataColumn columnGültig_ab;
            
            private global::System.Data.DataColumn columnGültig_bis;
            
            private global::System.Data.DataColumn columnGewichtseinheit;
            
            private global::System.Data.DataColumn columnArtikeltyp;
            
            private global::System.Data.DataColumn columnLagerführung;
            
            private global::System.Data.DataColumn columnLänge;
            
            private global::System.Data.DataColumn columnBreite;
            
            private global::System.Data.DataColumn columnHöhe;
            
            private global::System.Data.DataColumn columnEAN;
            
            private global::System.Data.DataColumn columnErfolgskontengruppe;
            
            private global::System.Data.DataColumn columnAufwandskontengruppe;
            
            private global::System.Data.DataColumn columnStSchlEK;
            
            private global::System.Data.DataColumn columnStSchlVK;
            
            private global::System.Data.DataColumn columnKontoEK;
            
            private global::System.Data.DataColumn columnKontoVK;
            
            private global::System.Data.DataColumn columnPins;
            
            private global::System.Data.DataColumn columnProvisionsfähig;
            
            private global::System.Data.DataColumn columnRabattfähig;
            
            private global::System.Data.DataColumn columnSkontofähig;
            
            private global::System.Data.DataColumn columnSeriennummern;
            
            public ArtikelDataTable() {
                this.TableName = "Artikel";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            internal ArtikelDataTable(global::System.Data.DataTable table) {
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
            
            protected ArtikelDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            public global::System.Data.DataColumn Artikelnummer1Column {
                get {
                    return this.columnArtikelnummer1;
                }
            }
            
            public global::System.Data.DataColumn Artikelnummer2Column {
                get {
                    return this.columnArtikelnummer2;
                }
            }
            
            public global::System.Data.DataColumn BeschreibungColumn {
                get {
                    return this.columnBeschreibung;
                }
            }
            
            public global::System.Data.DataColumn Artikelbezeichnung1Column {
                get {
                    return this.columnArtikelbezeichnung1;
                }
            }
            
            public global::System.Data.DataColumn Artikelbezeichnung2Column {
                get {
                    return this.columnArtikelbezeichnung2;
                }
            }
            
            public global::System.Data.DataColumn MatchcodeColumn {
                get {
                    return this.columnMatchcode;
                }
            }
            
            public global::System.Data.DataColumn ArtikelsperreColumn {
                get {
                    return this.columnArtikelsperre;
                }
            }
            
            public global::System.Data.DataColumn LagerführungColumn {
                get {
                    return this.columnLagerführung;
                }
            }
            
            public global::System.Data.DataColumn LängeColumn {
                get {
                    return this.columnLänge;
                }
            }
            
            public global::System.Data.DataColumn BreiteColumn {
                get {
                    return this.columnBreite;
                }
            }
            
            public global::System.Data.DataColumn KategorienColumn {
                get {
                    return this.columnKategorien;
                }
            }
            
            public global::System.Data.DataColumn HöheColumn {
                get {
                    return this.columnHöhe;
                }
            }
            
            public global::System.Data.DataColumn EANColumn {
                get {
                    return this.columnEAN;
                }
            }
            
            public global::System.Data.DataColumn ErfolgskontengruppeColumn {
                get {
                    return this.columnErfolgskontengruppe;
                }
            }
            
            public global::System.Data.DataColumn AufwandskontengruppeColumn {
                get {
                    return this.columnAufwandskontengruppe;
                }
            }
            
            public global::System.Data.DataColumn StSchlEKColumn {
                get {
                    return this.columnStSchlEK;
                }
            }
            
            public global::System.Data.DataColumn StSchlVKColumn {
                get {
                    return this.columnStSchlVK;
                }
            }
            
            public global::System.Data.DataColumn KontoEKColumn {
                get {
                    return this.columnKontoEK;
                }
            }
            
            public global::System.Data.DataColumn KontoVKColumn {
                get {
                    return this.columnKontoVK;
                }
            }
            
            public global::System.Data.DataColumn PinsColumn {
                get {
                    return this.columnPins;
                }
            }
            
            public global::System.Data.DataColumn ProvisionsfähigColumn {
                get {
                    return this.columnProvisionsfähig;
                }
            }
            
            public global::System.Data.DataColumn RabattfähigColumn {
                get {
                    return this.columnRabattfähig;
                }
            }
            
            public global::System.Data.DataColumn SkontofähigColumn {
                get {
                    return this.columnSkontofähig;
                }
            }
            
            public global::System.Data.DataColumn SeriennummernColumn {
                get {
                    return this.columnSeriennummern;
                }
            }
            
            public global::System.Data.DataColumn EinheitColumn {
                get {
                    return this.columnEinheit;
                }
            }
            
            public global::System.Data.DataColumn EinkaufspreisColumn {
                get {
                    return this.columnEinkaufspreis;
                }
            }
            
            public global::System.Data.DataColumn VerkaufspreisColumn {
                get {
                    return this.columnVerkaufspreis;
                }
            }
            
            public global::System.Data.DataColumn VKP_Staffel_1Column {
                get {
                    return this.columnVKP_Staffel_1;
                }
            }
            
            public global::System.Data.DataColumn VK_Staffelmenge_1Column {
                get {
                    return this.columnVK_Staffelmenge_1;
                }
            }
            
            public global::System.Data.DataColumn VKP_Staffel_2Column {
                get {
                    return this.columnVKP_Staffel_2;
                }
            }
            
            public global::System.Data.DataColumn VK_Staffelmenge_2Column {
                get {
                    return this.columnVK_Staffelmenge_2;
                }
            }
            
            public global::System.Data.DataColumn VKP_Staffel_3Column {
                get {
                    return this.columnVKP_Staffel_3;
                }
            }
            
            public global::System.Data.DataColumn VK_Staffelmenge_3Column {
                get {
                    return this.columnVK_Staffelmenge_3;
                }
            }
            
            public global::System.Data.DataColumn Lieferant1Column {
                get {
                    return this.columnLieferant1;
                }
            }
            
            public global::System.Data.DataColumn Lieferant1LZColumn {
                get {
                    return this.columnLieferant1LZ;
                }
            }
            
            public global::System.Data.DataColumn Lieferant1EKPColumn {
                get {
                    return this.columnLieferant1EKP;
                }
            }
            
            public global::System.Data.DataColumn Lieferant1EKPproColumn {
                get {
                    return this.columnLieferant1EKPpro;
                }
            }
            
            public global::System.Data.DataColumn Lieferant1BSNColumn {
                get {
                    return this.columnLieferant1BSN;
                }
            }
            
            public global::System.Data.DataColumn Lieferant1MengeColumn {
                get {
                    return this.columnLieferant1Menge;
                }
            }
            
            public global::System.Data.DataColumn Lieferant2Column {
                get {
                    return this.columnLieferant2;
                }
            }
            
            public global::System.Data.DataColumn Lieferant2LZColumn {
                get {
                    return this.columnLieferant2LZ;
                }
            }
            
            public global::System.Data.DataColumn Lieferant2EKPColumn {
                get {
                    return this.columnLieferant2EKP;
                }
            }
            
            public global::System.Data.DataColumn Lieferant2EKPproColumn {
                get {
                    return this.columnLieferant2EKPpro;
                }
            }
            
            public global::System.Data.DataColumn Lieferant2BSNColumn {
                get {
                    return this.columnLieferant2BSN;
                }
            }
            
            public global::System.Data.DataColumn Lieferant2MengeColumn {
                get {
                    return this.columnLieferant2Menge;
                }
            }
            
            public global::System.Data.DataColumn BarcodeColumn {
                get {
                    return this.columnBarcode;
                }
            }
            
            public global::System.Data.DataColumn GewichtColumn {
                get {
                    return this.columnGewicht;
                }
            }
            
            public global::System.Data.DataColumn Gültig_abColumn {
                get {
                    return this.columnGültig_ab;
                }
            }
            
            public global::System.Data.DataColumn Gültig_bisColumn {
                get {
                    return this.columnGültig_bis;
                }
            }
            
            public global::System.Data.DataColumn GewichtseinheitColumn {
                get {
                    return this.columnGewichtseinheit;
                }
            }
            
            public global::System.Data.DataColumn ArtikeltypColumn {
                get {
                    return this.columnArtikeltyp;
                }
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            public ArtikelRow this[int index] {
                get {
                    return ((ArtikelRow)(this.Rows[index]));
                }
            }
            
            public event ArtikelRowChangeEventHandler ArtikelRowChanging;
            
            public event ArtikelRowChangeEventHandler ArtikelRowChanged;
            
            public event ArtikelRowChangeEventHandler ArtikelRowDeleting;
            
            public event ArtikelRowChangeEventHandler ArtikelRowDeleted;
            
            public void AddArtikelRow(ArtikelRow row) {
                this.Rows.Add(row);
            }
            
            public ArtikelRow AddArtikelRow(string Artikelnummer1, string Artikelnummer2, string Matchcode, string Artikelbezeichnung1, string Artikelbezeichnung2, string Beschreibung, string Artikelsperre, string Kategorien, string Einheit, decimal Einkaufspreis, decimal Verkaufspreis, string Barcode, decimal VKP_Staffel_1, int VK_Staffelmenge_1, decimal VKP_Staffel_2, int VK_Staffelmenge_2, decimal VKP_Staffel_3, int VK_Staffelmenge_3, int Lieferant1, string Lieferant1BSN, int Lieferant1LZ, decimal Lieferant1EKP, decimal Lieferant1EKPpro, decimal Lieferant1Menge, int Lieferant2, string Lieferant2BSN, int Lieferant2LZ, decimal Lieferant2EKP, decimal Lieferant2EKPpro, decimal Lieferant2Menge, decimal Gewicht, System.DateTime Gültig_ab, System.DateTime Gültig_bis, string Gewichtseinheit, string Artikeltyp, string Lagerführung, int Länge, int Breite, int Höhe, string EAN, string Erfolgskontengruppe, string Aufwandskontengruppe, string StSchlEK, string StSchlVK, string KontoEK, string KontoVK, string Pin) {
                ArtikelRow rowArtikelRow = ((ArtikelRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Artikelnummer1,
                        Artikelnummer2,
                        Matchcode,
                        Artikelbezeichnung1,
                        Artikelbezeichnung2,
                        Beschreibung,
                        Artikelsperre,
                        Kategorien,
                        Einheit,
                        Einkaufspreis,
                        Verkaufspreis,
                        VKP_Staffel_1,
                        VK_Staffelmenge_1,
                        VKP_Staffel_2,
                        VK_Staffelmenge_2,
                        VKP_Staffel_3,
                        VK_Staffelmenge_3,
                        Lieferant1,
                        Lieferant1BSN,
                        Lieferant1LZ,
                        Lieferant1EKP,
                        Lieferant1EKPpro,
                        Lieferant1Menge,
                        Lieferant2,
                        Lieferant2BSN,
                        Lieferant2LZ,
                        Lieferant2EKP,
                        Lieferant2EKPpro,
                        Lieferant2Menge,
                        Barcode,
                        Gewicht,
                        Gültig_ab,
                        Gültig_bis,
                        Gewichtseinheit,
                        Artikeltyp,
                        Lagerführung,
                        Länge,
                        Breite,
                        Höhe,
                        EAN,
                        Erfolgskontengruppe,
                        Aufwandskontengruppe,
                        StSchlEK,
                        StSchlVK,
                        KontoEK,
                        KontoVK,
                        Pin};
                rowArtikelRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowArtikelRow);
                return rowArtikelRow;
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                ArtikelDataTable cln = ((ArtikelDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new ArtikelDataTable();
            }
            
            internal void InitVars() {
                this.columnArtikelnummer1 = base.Columns["Artikelnummer1"];
                this.columnArtikelnummer2 = base.Columns["Artikelnummer2"];
                this.columnMatchcode = base.Columns["Matchcode"];
                this.columnArtikelbezeichnung1 = base.Columns["Artikelbezeichnung1"];
                this.columnArtikelbezeichnung2 = base.Columns["Artikelbezeichnung2"];
                this.columnBeschreibung = base.Columns["Beschreibung"];
                this.columnArtikelsperre = base.Columns["Artikelsperre"];
                this.columnKategorien = base.Columns["Kategorien"];
                this.columnEinheit = base.Columns["Einheit"];
                this.columnEinkaufspreis = base.Columns["Einkaufspreis (global)"];
                this.columnVerkaufspreis = base.Columns["Verkaufspreis (einzeln)"];
                this.columnVKP_Staffel_1 = base.Columns["VKP Staffel 1"];
                this.columnVK_Staffelmenge_1 = base.Columns["VK Staffel 1 Menge"];
                this.columnVKP_Staffel_2 = base.Columns["VKP Staffel 2"];
                this.columnVK_Staffelmenge_2 = base.Columns["VK Staffel 2 Menge"];
                this.columnVKP_Staffel_3 = base.Columns["VKP Staffel 3"];
                this.columnVK_Staffelmenge_3 = base.Columns["VK Staffel 3 Menge"];
                this.columnBarcode = base.Columns["Barcode"];
                this.columnLieferant1 = base.Columns["Lieferant 1 Nr."];
                this.columnLieferant1BSN = base.Columns["BSN Lf. 1"];
                this.columnLieferant1LZ = base.Columns["Lieferzeit Lf. 1"];
                this.columnLieferant1EKP = base.Columns["EKPLf. 1"];
                this.columnLieferant1EKPpro = base.Columns["EKP pro Lf. 1"];
                this.columnLieferant1Menge = base.Columns["Menge Lf. 1"];
                this.columnLieferant2 = base.Columns["Lieferant 2 Nr."];
                this.columnLieferant2BSN = base.Columns["BSN Lf. 2"];
                this.columnLieferant2LZ = base.Columns["Lieferzeit Lf.2"];
                this.columnLieferant2EKP = base.Columns["EKPLf. 2"];
                this.columnLieferant2EKPpro = base.Columns["EKP pro Lf. 2"];
                this.columnLieferant2Menge = base.Columns["Menge Lf. 2"];
                this.columnGewicht = base.Columns["Gewicht"];
                this.columnGültig_ab = base.Columns["Gültig ab"];
                this.columnGültig_bis = base.Columns["Gültig bis"];
                this.columnGewichtseinheit = base.Columns["Gewichtseinheit"];
                this.columnArtikeltyp = base.Columns["Artikeltyp"];
                this.columnLagerführung = base.Columns["Lagerführung"];
                this.columnLänge = base.Columns["Länge"];
                this.columnBreite = base.Columns["Breite"];
                this.columnHöhe = base.Columns["Höhe"];
                this.columnEAN = base.Columns["EAN"];
                this.columnErfolgskontengruppe = base.Columns["Erfolgskontengruppe"];
                this.columnAufwandskontengruppe = base.Columns["Aufwandskontengruppe"];
                this.columnStSchlEK = base.Columns["StSchlEK"];
                this.columnStSchlVK = base.Columns["StSchlVK"];
                this.columnKontoEK = base.Columns["KontoEK"];
                this.columnKontoVK = base.Columns["KontoVK"];
                this.columnPins = base.Columns["Pins"];
                this.columnProvisionsfähig = base.Columns["Provisionsfähig"];
                this.columnRabattfähig = base.Columns["Rabattfähig"];
                this.columnSkontofähig = base.Columns["Skontofähig"];
                this.columnSeriennummern = base.Columns["Seriennummern"];
            }
            
            private void InitClass() {
                this.columnArtikelnummer1 = new global::System.Data.DataColumn("Artikelnummer1", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnArtikelnummer1);
                this.columnArtikelnummer2 = new global::System.Data.DataColumn("Artikelnummer2", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnArtikelnummer2);
                this.columnMatchcode = new global::System.Data.DataColumn("Matchcode", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnMatchcode);
                this.columnArtikelbezeichnung1 = new global::System.Data.DataColumn("Artikelbezeichnung1", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnArtikelbezeichnung1);
                this.columnArtikelbezeichnung2 = new global::System.Data.DataColumn("Artikelbezeichnung2", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnArtikelbezeichnung2);
                this.columnBeschreibung = new global::System.Data.DataColumn("Beschreibung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBeschreibung);
                this.columnArtikelsperre = new global::System.Data.DataColumn("Artikelsperre", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnArtikelsperre);
                this.columnKategorien = new global::System.Data.DataColumn("Kategorien", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKategorien);
                this.columnEinheit = new global::System.Data.DataColumn("Einheit", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnEinheit);
                this.columnEinkaufspreis = new global::System.Data.DataColumn("Einkaufspreis (global)", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnEinkaufspreis);
                this.columnVerkaufspreis = new global::System.Data.DataColumn("Verkaufspreis (einzeln)", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnVerkaufspreis);
                this.columnVKP_Staffel_1 = new global::System.Data.DataColumn("VKP Staffel 1", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnVKP_Staffel_1);
                this.columnVK_Staffelmenge_1 = new global::System.Data.DataColumn("VK Staffel 1 Menge", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnVK_Staffelmenge_1);
                this.columnVKP_Staffel_2 = new global::System.Data.DataColumn("VKP Staffel 2", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnVKP_Staffel_2);
                this.columnVK_Staffelmenge_2 = new global::System.Data.DataColumn("VK Staffel 2 Menge", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnVK_Staffelmenge_2);
                this.columnVKP_Staffel_3 = new global::System.Data.DataColumn("VKP Staffel 3", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnVKP_Staffel_3);
                this.columnVK_Staffelmenge_3 = new global::System.Data.DataColumn("VK Staffel 3 Menge", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnVK_Staffelmenge_3);
                this.columnLieferant1 = new global::System.Data.DataColumn("Lieferant 1 Nr.", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferant1);
                this.columnLieferant1BSN = new global::System.Data.DataColumn("BSN Lf. 1", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferant1BSN);
                this.columnLieferant1LZ = new global::System.Data.DataColumn("Lieferzeit Lf. 1", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferant1LZ);
                this.columnLieferant1EKP = new global::System.Data.DataColumn("EKPLf. 1", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferant1EKP);
                this.columnLieferant1EKPpro = new global::System.Data.DataColumn("EKP pro Lf. 1", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferant1EKPpro);
                this.columnLieferant1Menge = new global::System.Data.DataColumn("Menge Lf. 1", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferant1Menge);
                this.columnLieferant2 = new global::System.Data.DataColumn("Lieferant 2 Nr.", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferant2);
                this.columnLieferant2BSN = new global::System.Data.DataColumn("BSN Lf. 2", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferant2BSN);
                this.columnLieferant2LZ = new global::System.Data.DataColumn("Lieferzeit Lf.2", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferant2LZ);
                this.columnLieferant2EKP = new global::System.Data.DataColumn("EKPLf. 2", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferant2EKP);
                this.columnLieferant2EKPpro = new global::System.Data.DataColumn("EKP pro Lf. 2", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferant2EKPpro);
                this.columnLieferant2Menge = new global::System.Data.DataColumn("Menge Lf. 2", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLieferant2Menge);
                this.columnBarcode = new global::System.Data.DataColumn("Barcode", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBarcode);
                this.columnGewicht = new global::System.Data.DataColumn("Gewicht", typeof(decimal), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnGewicht);
                this.columnGültig_ab = new global::System.Data.DataColumn("Gültig ab", typeof(global::System.DateTime), null, global::System.Data.MappingType.Attribute);
                this.columnGültig_ab.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Gültig_ab");
                this.columnGültig_ab.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Gültig_abColumn");
                this.columnGültig_ab.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnGültig_ab");
                this.columnGültig_ab.ExtendedProperties.Add("Generator_UserColumnName", "Gültig ab");
                base.Columns.Add(this.columnGültig_ab);
                this.columnGültig_bis = new global::System.Data.DataColumn("Gültig bis", typeof(global::System.DateTime), null, global::System.Data.MappingType.Attribute);
                this.columnGültig_bis.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Gültig_bis");
                this.columnGültig_bis.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Gültig_bisColumn");
                this.columnGültig_bis.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnGültig_bis");
                this.columnGültig_bis.ExtendedProperties.Add("Generator_UserColumnName", "Gültig bis");
                base.Columns.Add(this.columnGültig_bis);
                this.columnGewichtseinheit = new global::System.Data.DataColumn("Gewichtseinheit", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnGewichtseinheit);
                this.columnArtikeltyp = new global::System.Data.DataColumn("Artikeltyp", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnArtikeltyp);
                this.columnLagerführung = new global::System.Data.DataColumn("Lagerführung", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLagerführung);
                this.columnLänge = new global::System.Data.DataColumn("Länge", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnLänge);
                this.columnBreite = new global::System.Data.DataColumn("Breite", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnBreite);
                this.columnHöhe = new global::System.Data.DataColumn("Höhe", typeof(int), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnHöhe);
                this.columnEAN = new global::System.Data.DataColumn("EAN", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnEAN);
                this.columnErfolgskontengruppe = new global::System.Data.DataColumn("Erfolgskontengruppe", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnErfolgskontengruppe);
                this.columnAufwandskontengruppe = new global::System.Data.DataColumn("Aufwandskontengruppe", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnAufwandskontengruppe);
                this.columnStSchlEK = new global::System.Data.DataColumn("StSchlEK", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnStSchlEK);
                this.columnStSchlVK = new global::System.Data.DataColumn("StSchlVK", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnStSchlVK);
                this.columnKontoEK = new global::System.Data.DataColumn("KontoEK", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKontoEK);
                this.columnKontoVK = new global::System.Data.DataColumn("KontoVK", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnKontoVK);
                this.columnPins = new global::System.Data.DataColumn("Pins", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnPins);
                this.columnProvisionsfähig = new global::System.Data.DataColumn("Provisionsfähig", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnProvisionsfähig);
                this.columnRabattfähig = new global::System.Data.DataColumn("Rabattfähig", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnRabattfähig);
                this.columnSkontofähig = new global::System.Data.DataColumn("Skontofähig", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnSkontofähig);
                this.columnSeriennummern = new global::System.Data.DataColumn("Seriennummern", typeof(string), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnSeriennummern);
            }
            
            public ArtikelRow NewArtikelRow() {
                return ((ArtikelRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ArtikelRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(ArtikelRow);
            }
            
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ArtikelRowChanged != null)) {
                    this.ArtikelRowChanged(this, new ArtikelRowChangeEvent(((ArtikelRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ArtikelRowChanging != null)) {
                    this.ArtikelRowChanging(this, new ArtikelRowChangeEvent(((ArtikelRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ArtikelRowDeleted != null)) {
                    this.ArtikelRowDeleted(this, new ArtikelRowChangeEvent(((ArtikelRow)(e.Row)), e.Action));
                }
            }
        }
    }
}

#pragma warning restore 1591
