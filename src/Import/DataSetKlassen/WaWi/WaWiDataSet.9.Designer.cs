namespace Import.DataSetKlassen.WaWi {
    using System;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class WaWiDataSet : global::System.Data.DataSet {

        #region Artikel
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class ArtikelRow : global::System.Data.DataRow {
            
            /// <summary>
            ///Represents the strongly named DataColumn 'VK_Staffelmenge_1'.
            ///</summary>
            public global::System.Int32 VK_Staffelmenge_1 {
                get {
                    try {
						return ((global::System.Int32)(this[this.tableArtikel.VK_Staffelmenge_1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte VKP_Staffelmenge_1 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.VK_Staffelmenge_1Column] = value;
                }
            }

			//VK Staffel 2
            /// <summary>
            ///Represents the strongly named DataColumn 'VK_Staffel_2'.
            ///</summary>
            public global::System.Decimal VKP_Staffel_2 {
                get {
                    try {
                        return ((global::System.Decimal)(this[this.tableArtikel.VKP_Staffel_2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte VKP_Staffel_2 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.VKP_Staffel_2Column] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'VK_Staffelmenge_2'.
            ///</summary>
            public global::System.Int32 VK_Staffelmenge_2 {
                get {
                    try {
                        return ((global::System.Int32)(this[this.tableArtikel.VK_Staffelmenge_2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte VKP_Staffelmenge_2 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.VK_Staffelmenge_2Column] = value;
                }
            }
            

			//VK Staffel 3
            /// <summary>
            ///Represents the strongly named DataColumn 'VK_Staffel_3'.
            ///</summary>
            public global::System.Decimal VKP_Staffel_3 {
                get {
                    try {
                        return ((global::System.Decimal)(this[this.tableArtikel.VKP_Staffel_3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte VKP_Staffel_3 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.VKP_Staffel_3Column] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'VK_Staffelmenge_3'.
            ///</summary>
            public global::System.Int32 VK_Staffelmenge_3 {
                get {
                    try {
                        return ((global::System.Int32)(this[this.tableArtikel.VK_Staffelmenge_3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte VKP_Staffelmenge_3 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.VK_Staffelmenge_3Column] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Lieferant1'.
            ///</summary>
            public global::System.Int32 Lieferant1 {
                get {
                    try {
                        return ((global::System.Int32)(this[this.tableArtikel.Lieferant1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Lieferant 1 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Lieferant1Column] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Lieferant1LZ'.
            ///</summary>
            public global::System.Int32 Lieferant1LZ {
                get {
                    try {
                        return ((global::System.Int32)(this[this.tableArtikel.Lieferant1LZColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Lieferzeit Lf. 1 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Lieferant1LZColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Lieferant1EKP'.
            ///</summary>
            public global::System.Decimal Lieferant1EKP {
                get {
                    try {
                        return ((global::System.Decimal)(this[this.tableArtikel.Lieferant1EKPColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte EKP Lf. 1 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Lieferant1EKPColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Lieferant1EKPpro'.
            ///</summary>
            public global::System.Decimal Lieferant1EKPpro {
                get {
                    try {
                        return ((global::System.Decimal)(this[this.tableArtikel.Lieferant1EKPproColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte EKP pro Lf.1 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Lieferant1EKPproColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Lieferant1BSN'.
            ///</summary>
            public global::System.String Lieferant1BSN {
                get {
                    try {
                        return ((global::System.String)(this[this.tableArtikel.Lieferant1BSNColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte BSN Lf.1 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Lieferant1BSNColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Lieferant1Menge'.
            ///</summary>
            public global::System.Decimal Lieferant1Menge {
                get {
                    try {
                        return ((global::System.Decimal)(this[this.tableArtikel.Lieferant1MengeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Menge Lf. 1 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Lieferant1MengeColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Lieferant2'.
            ///</summary>
            public global::System.Int32 Lieferant2 {
                get {
                    try {
                        return ((global::System.Int32)(this[this.tableArtikel.Lieferant2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Lieferant 2 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Lieferant2Column] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Lieferant2LZ'.
            ///</summary>
            public global::System.Int32 Lieferant2LZ {
                get {
                    try {
                        return ((global::System.Int32)(this[this.tableArtikel.Lieferant2LZColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Lieferzeit Lf. 2 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Lieferant2LZColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Lieferant2EKP'.
            ///</summary>
            public global::System.Decimal Lieferant2EKP {
                get {
                    try {
                        return ((global::System.Decimal)(this[this.tableArtikel.Lieferant2EKPColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte EPK Lf. 2 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Lieferant2EKPColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Lieferant2EKPpro'.
            ///</summary>
            public global::System.Decimal Lieferant2EKPpro {
                get {
                    try {
                        return ((global::System.Decimal)(this[this.tableArtikel.Lieferant2EKPproColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte EKP Pro Lf.2 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Lieferant2EKPproColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Lieferant2BSN'.
            ///</summary>
            public global::System.String Lieferant2BSN {
                get {
                    try {
                        return ((global::System.String)(this[this.tableArtikel.Lieferant2BSNColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte BSN Lf.2 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Lieferant2BSNColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Lieferant2Menge'.
            ///</summary>
            public global::System.Decimal Lieferant2Menge {
                get {
                    try {
                        return ((global::System.Decimal)(this[this.tableArtikel.Lieferant2MengeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Menge Lf. 2 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Lieferant2MengeColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Barcode'.
            ///</summary>
            public global::System.String Barcode {
                get {
                    try {
                        return ((global::System.String)(this[this.tableArtikel.BarcodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Barcode in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.BarcodeColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Gewicht'.
            ///</summary>
            public global::System.Decimal Gewicht {
                get {
                    try {
                        return ((global::System.Decimal)(this[this.tableArtikel.GewichtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Gewicht in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.GewichtColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Gültig_ab'.
            ///</summary>
            public global::System.DateTime Gültig_ab {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableArtikel.Gültig_abColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Gültig ab in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Gültig_abColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Gültig_bis'.
            ///</summary>
            public global::System.DateTime Gültig_bis {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableArtikel.Gültig_bisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Gültig bis in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Gültig_bisColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Gewichtseinheit'.
            ///</summary>
            public global::System.String Gewichtseinheit {
                get {
                    try {
                        return ((global::System.String)(this[this.tableArtikel.GewichtseinheitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Gewichtseinheit in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.GewichtseinheitColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Artikeltyp'.
            ///</summary>
            public global::System.String Artikeltyp {
                get {
                    try {
                        return ((global::System.String)(this[this.tableArtikel.ArtikeltypColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Artikeltyp in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.ArtikeltypColumn] = value;
                }
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Artikelnummer1' column value is DBNull.
            ///</summary>
            public bool IsArtikelnummer1Null() {
                return this.IsNull(this.tableArtikel.Artikelnummer1Column);
            }
            
            /// <summary>
            ///Sets the 'Artikelnummer1' column value to DBNull.
            ///</summary>
            public void SetArtikelnummer1Null() {
                this[this.tableArtikel.Artikelnummer1Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Artikelnummer2' column value is DBNull.
            ///</summary>
            public bool IsArtikelnummer2Null() {
                return this.IsNull(this.tableArtikel.Artikelnummer2Column);
            }
            
            /// <summary>
            ///Sets the 'Artikelnummer2' column value to DBNull.
            ///</summary>
            public void SetArtikelnummer2Null() {
                this[this.tableArtikel.Artikelnummer2Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Beschreibung' column value is DBNull.
            ///</summary>
            public bool IsBeschreibungNull() {
                return this.IsNull(this.tableArtikel.BeschreibungColumn);
            }
            
            /// <summary>
            ///Sets the 'Beschreibung' column value to DBNull.
            ///</summary>
            public void SetBeschreibungNull() {
                this[this.tableArtikel.BeschreibungColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Artikelbezeichnung1' column value is DBNull.
            ///</summary>
            public bool IsArtikelbezeichnung1Null() {
                return this.IsNull(this.tableArtikel.Artikelbezeichnung1Column);
            }
            
            /// <summary>
            ///Sets the 'Artikelbezeichnung1' column value to DBNull.
            ///</summary>
            public void SetArtikelbezeichnung1Null() {
                this[this.tableArtikel.Artikelbezeichnung1Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Artikelbezeichnung2' column value is DBNull.
            ///</summary>
            public bool IsArtikelbezeichnung2Null() {
                return this.IsNull(this.tableArtikel.Artikelbezeichnung2Column);
            }
            
            /// <summary>
            ///Sets the 'Artikelbezeichnung2' column value to DBNull.
            ///</summary>
            public void SetArtikelbezeichnung2Null() {
                this[this.tableArtikel.Artikelbezeichnung2Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Artikelsperre' column value is DBNull.
            ///</summary>
            public bool IsArtikelsperreNull() {
                return this.IsNull(this.tableArtikel.ArtikelsperreColumn);
            }
            
            /// <summary>
            ///Sets the 'Artikelsperre' column value to DBNull.
            ///</summary>
            public void SetArtikelsperreNull() {
                this[this.tableArtikel.ArtikelsperreColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Lagerführung' column value is DBNull.
            ///</summary>
            public bool IsLagerführungNull() {
                return this.IsNull(this.tableArtikel.LagerführungColumn);
            }
            
            /// <summary>
            ///Sets the 'Lagerführung' column value to DBNull.
            ///</summary>
            public void SetLagerführungNull() {
                this[this.tableArtikel.LagerführungColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Länge' column value is DBNull.
            ///</summary>
            public bool IsLängeNull() {
                return this.IsNull(this.tableArtikel.LängeColumn);
            }
            
            /// <summary>
            ///Sets the 'Länge' column value to DBNull.
            ///</summary>
            public void SetLängeNull() {
                this[this.tableArtikel.LängeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Breite' column value is DBNull.
            ///</summary>
            public bool IsBreiteNull() {
                return this.IsNull(this.tableArtikel.BreiteColumn);
            }
            
            /// <summary>
            ///Sets the 'Breite' column value to DBNull.
            ///</summary>
            public void SetBreiteNull() {
                this[this.tableArtikel.BreiteColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Höhe' column value is DBNull.
            ///</summary>
            public bool IsHöheNull() {
                return this.IsNull(this.tableArtikel.HöheColumn);
            }
            
            /// <summary>
            ///Sets the 'Höhe' column value to DBNull.
            ///</summary>
            public void SetHöheNull() {
                this[this.tableArtikel.HöheColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'EAN' column value is DBNull.
            ///</summary>
            public bool IsEANNull() {
                return this.IsNull(this.tableArtikel.EANColumn);
            }
            
            /// <summary>
            ///Sets the 'EAN' column value to DBNull.
            ///</summary>
            public void SetEANNull() {
                this[this.tableArtikel.EANColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Erfolgskontengruppe' column value is DBNull.
            ///</summary>
            public bool IsErfolgskontengruppeNull() {
                return this.IsNull(this.tableArtikel.ErfolgskontengruppeColumn);
            }
            
            /// <summary>
            ///Sets the 'Erfolgskontengruppe' column value to DBNull.
            ///</summary>
            public void SetErfolgskontengruppeNull() {
                this[this.tableArtikel.ErfolgskontengruppeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Aufwandskontengruppe' column value is DBNull.
            ///</summary>
            public bool IsAufwandskontengruppeNull() {
                return this.IsNull(this.tableArtikel.AufwandskontengruppeColumn);
            }
            
            /// <summary>
            ///Sets the 'Aufwandskontengruppe' column value to DBNull.
            ///</summary>
            public void SetAufwandskontengruppeNull() {
                this[this.tableArtikel.AufwandskontengruppeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'StSchlEK' column value is DBNull.
            ///</summary>
            public bool IsStSchlEKNull() {
                return this.IsNull(this.tableArtikel.StSchlEKColumn);
            }
            
            /// <summary>
            ///Sets the 'StSchlEK' column value to DBNull.
            ///</summary>
            public void SetStSchlEKNull() {
                this[this.tableArtikel.StSchlEKColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'StSchlVK' column value is DBNull.
            ///</summary>
            public bool IsStSchlVKNull() {
                return this.IsNull(this.tableArtikel.StSchlVKColumn);
            }
            
            /// <summary>
            ///Sets the 'StSchlVK' column value to DBNull.
            ///</summary>
            public void SetStSchlVKNull() {
                this[this.tableArtikel.StSchlVKColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'KontoEK' column value is DBNull.
            ///</summary>
            public bool IsKontoEKNull() {
                return this.IsNull(this.tableArtikel.KontoEKColumn);
            }
            
            /// <summary>
            ///Sets the 'KontoEK' column value to DBNull.
            ///</summary>
            public void SetKontoEKNull() {
                this[this.tableArtikel.KontoEKColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'KontoVK' column value is DBNull.
            ///</summary>
            public bool IsKontoVKNull() {
                return this.IsNull(this.tableArtikel.KontoVKColumn);
            }
            
            /// <summary>
            ///Sets the 'KontoVK' column value to DBNull.
            ///</summary>
            public void SetKontoVKNull() {
                this[this.tableArtikel.KontoVKColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Pins' column value is DBNull.
            ///</summary>
            public bool IsPinsNull() {
                return this.IsNull(this.tableArtikel.PinsColumn);
            }
            
            /// <summary>
            ///Sets the 'Pins' column value to DBNull.
            ///</summary>
            public void SetPinsNull() {
                this[this.tableArtikel.PinsColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Provisionsfähig' column value is DBNull.
            ///</summary>
            public bool IsProvisionsfähigNull() {
                return this.IsNull(this.tableArtikel.ProvisionsfähigColumn);
            }
            
            /// <summary>
            ///Sets the 'Provisionsfähig' column value to DBNull.
            ///</summary>
            public void SetProvisionsfähigNull() {
                this[this.tableArtikel.ProvisionsfähigColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Rabattfähig' column value is DBNull.
            ///</summary>
            public bool IsRabattfähigNull() {
                return this.IsNull(this.tableArtikel.RabattfähigColumn);
            }
            
            /// <summary>
            ///Sets the 'Rabattfähig' column value to DBNull.
            ///</summary>
            public void SetRabattfähigNull() {
                this[this.tableArtikel.RabattfähigColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Skontofähig' column value is DBNull.
            ///</summary>
            public bool IsSkontofähigNull() {
                return this.IsNull(this.tableArtikel.SkontofähigColumn);
            }
            
            /// <summary>
            ///Sets the 'Skontofähig' column value to DBNull.
            ///</summary>
            public void SetSkontofähigNull() {
                this[this.tableArtikel.SkontofähigColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Seriennummern' column value is DBNull.
            ///</summary>
            public bool IsSeriennummernNull() {
                return this.IsNull(this.tableArtikel.SeriennummernColumn);
            }
            
            /// <summary>
            ///Sets the 'Seriennummern' column value to DBNull.
            ///</summary>
            public void SetSeriennummernNull() {
                this[this.tableArtikel.SeriennummernColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Kategorien' column value is DBNull.
            ///</summary>
            public bool IsKategorienNull() {
                return this.IsNull(this.tableArtikel.KategorienColumn);
            }
            
            /// <summary>
            ///Sets the 'Kategorien' column value to DBNull.
            ///</summary>
            public void SetKategorienNull() {
                this[this.tableArtikel.KategorienColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Einheit' column value is DBNull.
            ///</summary>
            public bool IsEinheitNull() {
                return this.IsNull(this.tableArtikel.EinheitColumn);
            }
            
            /// <summary>
            ///Sets the 'Einheit' column value to DBNull.
            ///</summary>
            public void SetEinheitNull() {
                this[this.tableArtikel.EinheitColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Matchcode' column value is DBNull.
            ///</summary>
            public bool IsMatchcodeNull() {
                return this.IsNull(this.tableArtikel.MatchcodeColumn);
            }
            
            /// <summary>
            ///Sets the 'Matchcode' column value to DBNull.
            ///</summary>
            public void SetMatchcodeNull() {
                this[this.tableArtikel.MatchcodeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Einkaufspreis' column value is DBNull.
            ///</summary>
            public bool IsEinkaufspreisNull() {
                return this.IsNull(this.tableArtikel.EinkaufspreisColumn);
            }
            
            /// <summary>
            ///Sets the 'Einkaufspreis' column value to DBNull.
            ///</summary>
            public void SetEinkaufspreisNull() {
                this[this.tableArtikel.EinkaufspreisColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Verkaufspreis' column value is DBNull.
            ///</summary>
            public bool IsVerkaufspreisNull() {
                return this.IsNull(this.tableArtikel.VerkaufspreisColumn);
            }
            
            /// <summary>
            ///Sets the 'Verkaufspreis' column value to DBNull.
            ///</summary>
            public void SetVerkaufspreisNull() {
                this[this.tableArtikel.VerkaufspreisColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'VK_Staffel_1' column value is DBNull.
            ///</summary>
            public bool IsVKP_Staffel_1Null() {
                return this.IsNull(this.tableArtikel.VKP_Staffel_1Column);
            }
            
            /// <summary>
            ///Sets the 'VK_Staffel_1' column value to DBNull.
            ///</summary>
            public void SetVKP_Staffel_1Null() {
                this[this.tableArtikel.VKP_Staffel_1Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'VK_Staffel_2' column value is DBNull.
            ///</summary>
            public bool IsVKP_Staffel_2Null() {
                return this.IsNull(this.tableArtikel.VKP_Staffel_2Column);
            }
            
            /// <summary>
            ///Sets the 'VK_Staffel_2' column value to DBNull.
            ///</summary>
            public void SetVKP_Staffel_2Null() {
                this[this.tableArtikel.VKP_Staffel_2Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'VK_Staffel_3' column value is DBNull.
            ///</summary>
            public bool IsVKP_Staffel_3Null() {
                return this.IsNull(this.tableArtikel.VKP_Staffel_3Column);
            }
            
            /// <summary>
            ///Sets the 'VK_Staffel_3' column value to DBNull.
            ///</summary>
            public void SetVKP_Staffel_3Null() {
                this[this.tableArtikel.VKP_Staffel_3Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'VK_Staffelmenge_1' column value is DBNull.
            ///</summary>
            public bool IsVK_Staffelmenge_1Null() {
                return this.IsNull(this.tableArtikel.VK_Staffelmenge_1Column);
            }
            
            /// <summary>
            ///Sets the 'VK_Staffelmenge_1' column value to DBNull.
            ///</summary>
            public void SetVK_Staffelmenge_1Null() {
                this[this.tableArtikel.VK_Staffelmenge_1Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'VK_Staffelmenge_2' column value is DBNull.
            ///</summary>
            public bool IsVK_Staffelmenge_2Null() {
                return this.IsNull(this.tableArtikel.VK_Staffelmenge_2Column);
            }
            
            /// <summary>
            ///Sets the 'VK_Staffelmenge_2' column value to DBNull.
            ///</summary>
            public void SetVK_Staffelmenge_2Null() {
                this[this.tableArtikel.VK_Staffelmenge_2Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'VK_Staffelmenge_3' column value is DBNull.
            ///</summary>
            public bool IsVK_Staffelmenge_3Null() {
                return this.IsNull(this.tableArtikel.VK_Staffelmenge_3Column);
            }
            
            /// <summary>
            ///Sets the 'VK_Staffelmenge_3' column value to DBNull.
            ///</summary>
            public void SetVK_Staffelmenge_3Null() {
                this[this.tableArtikel.VK_Staffelmenge_3Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Lieferant1' column value is DBNull.
            ///</summary>
            public bool IsLieferant1Null() {
                return this.IsNull(this.tableArtikel.Lieferant1Column);
            }
            
            /// <summary>
            ///Sets the 'Lieferant1' column value to DBNull.
            ///</summary>
            public void SetLieferant1Null() {
                this[this.tableArtikel.Lieferant1Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Lieferant1LZ' column value is DBNull.
            ///</summary>
            public bool IsLieferant1LZNull() {
                return this.IsNull(this.tableArtikel.Lieferant1LZColumn);
            }
            
            /// <summary>
            ///Sets the 'Lieferant1LZ' column value to DBNull.
            ///</summary>
            public void SetLieferant1LZNull() {
                this[this.tableArtikel.Lieferant1LZColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Lieferant1EKP' column value is DBNull.
            ///</summary>
            public bool IsLieferant1EKPNull() {
                return this.IsNull(this.tableArtikel.Lieferant1EKPColumn);
            }
            
            /// <summary>
            ///Sets the 'Lieferant1EKP' column value to DBNull.
            ///</summary>
            public void SetLieferant1EKPNull() {
                this[this.tableArtikel.Lieferant1EKPColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Lieferant1EKPpro' column value is DBNull.
            ///</summary>
            public bool IsLieferant1EKPproNull() {
                return this.IsNull(this.tableArtikel.Lieferant1EKPproColumn);
            }
            
            /// <summary>
            ///Sets the 'Lieferant1EKPpro' column value to DBNull.
            ///</summary>
            public void SetLieferant1EKPproNull() {
                this[this.tableArtikel.Lieferant1EKPproColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Lieferant1BSN' column value is DBNull.
            ///</summary>
            public bool IsLieferant1BSNNull() {
                return this.IsNull(this.tableArtikel.Lieferant1BSNColumn);
            }
            
            /// <summary>
            ///Sets the 'Lieferant1BSN' column value to DBNull.
            ///</summary>
            public void SetLieferant1BSNNull() {
                this[this.tableArtikel.Lieferant1BSNColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Lieferant1Menge' column value is DBNull.
            ///</summary>
            public bool IsLieferant1MengeNull() {
                return this.IsNull(this.tableArtikel.Lieferant1MengeColumn);
            }
            
            /// <summary>
            ///Sets the 'Lieferant1Menge' column value to DBNull.
            ///</summary>
            public void SetLieferant1MengeNull() {
                this[this.tableArtikel.Lieferant1MengeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Lieferant2' column value is DBNull.
            ///</summary>
            public bool IsLieferant2Null() {
                return this.IsNull(this.tableArtikel.Lieferant2Column);
            }
            
            /// <summary>
            ///Sets the 'Lieferant2' column value to DBNull.
            ///</summary>
            public void SetLieferant2Null() {
                this[this.tableArtikel.Lieferant2Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Lieferant2LZ' column value is DBNull.
            ///</summary>
            public bool IsLieferant2LZNull() {
                return this.IsNull(this.tableArtikel.Lieferant2LZColumn);
            }
            
            /// <summary>
            ///Sets the 'Lieferant2LZ' column value to DBNull.
            ///</summary>
            public void SetLieferant2LZNull() {
                this[this.tableArtikel.Lieferant2LZColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Lieferant2EKP' column value is DBNull.
            ///</summary>
            public bool IsLieferant2EKPNull() {
                return this.IsNull(this.tableArtikel.Lieferant2EKPColumn);
            }
            
            /// <summary>
            ///Sets the 'Lieferant2EKP' column value to DBNull.
            ///</summary>
            public void SetLieferant2EKPNull() {
                this[this.tableArtikel.Lieferant2EKPColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Lieferant2EKPpro' column value is DBNull.
            ///</summary>
            public bool IsLieferant2EKPproNull() {
                return this.IsNull(this.tableArtikel.Lieferant2EKPproColumn);
            }
            
            /// <summary>
            ///Sets the 'Lieferant2EKPpro' column value to DBNull.
            ///</summary>
            public void SetLieferant2EKPproNull() {
                this[this.tableArtikel.Lieferant2EKPproColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Lieferant2BSN' column value is DBNull.
            ///</summary>
            public bool IsLieferant2BSNNull() {
                return this.IsNull(this.tableArtikel.Lieferant2BSNColumn);
            }
            
            /// <summary>
            ///Sets the 'Lieferant2BSN' column value to DBNull.
            ///</summary>
            public void SetLieferant2BSNNull() {
                this[this.tableArtikel.Lieferant2BSNColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Lieferant2Menge' column value is DBNull.
            ///</summary>
            public bool IsLieferant2MengeNull() {
                return this.IsNull(this.tableArtikel.Lieferant2MengeColumn);
            }
            
            /// <summary>
            ///Sets the 'Lieferant2Menge' column value to DBNull.
            ///</summary>
            public void SetLieferant2MengeNull() {
                this[this.tableArtikel.Lieferant2MengeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Barcode' column value is DBNull.
            ///</summary>
            public bool IsBarcodeNull() {
                return this.IsNull(this.tableArtikel.BarcodeColumn);
            }
            
            /// <summary>
            ///Sets the 'Barcode' column value to DBNull.
            ///</summary>
            public void SetBarcodeNull() {
                this[this.tableArtikel.BarcodeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Gewicht' column value is DBNull.
            ///</summary>
            public bool IsGewichtNull() {
                return this.IsNull(this.tableArtikel.GewichtColumn);
            }
            
            /// <summary>
            ///Sets the 'Gewicht' column value to DBNull.
            ///</summary>
            public void SetGewichtNull() {
                this[this.tableArtikel.GewichtColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Gültig_ab' column value is DBNull.
            ///</summary>
            public bool IsGültig_abNull() {
                return this.IsNull(this.tableArtikel.Gültig_abColumn);
            }
            
            /// <summary>
            ///Sets the 'Gültig_ab' column value to DBNull.
            ///</summary>
            public void SetGültig_abNull() {
                this[this.tableArtikel.Gültig_abColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Gültig_bis' column value is DBNull.
            ///</summary>
            public bool IsGültig_bisNull() {
                return this.IsNull(this.tableArtikel.Gültig_bisColumn);
            }
            
            /// <summary>
            ///Sets the 'Gültig_bis' column value to DBNull.
            ///</summary>
            public void SetGültig_bisNull() {
                this[this.tableArtikel.Gültig_bisColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Gewichtseinheit' column value is DBNull.
            ///</summary>
            public bool IsGewichtseinheitNull() {
                return this.IsNull(this.tableArtikel.GewichtseinheitColumn);
            }
            
            /// <summary>
            ///Sets the 'Gewichtseinheit' column value to DBNull.
            ///</summary>
            public void SetGewichtseinheitNull() {
                this[this.tableArtikel.GewichtseinheitColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Gets a value indicating whether the 'Artikeltyp' column value is DBNull.
            ///</summary>
            public bool IsArtikeltypNull() {
                return this.IsNull(this.tableArtikel.ArtikeltypColumn);
            }
            /// <summary>
            ///Sets the 'Artikeltyp' column value to DBNull.
            ///</summary>
            public void SetArtikeltypNull() {
                this[this.tableArtikel.ArtikeltypColumn] = global::System.Convert.DBNull;
            }
        }
        #endregion

        #region Lieferanten
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class LieferantenRow : global::System.Data.DataRow {
            
            private LieferantenDataTable tableLieferanten;

            internal LieferantenRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableLieferanten = ((LieferantenDataTable)(this.Table));
            }

            /// <summary>
            ///Represents the strongly named DataColumn 'Lieferantennummer'.
            ///</summary>
            public string Lieferantennummer {
                get {
                    return ((string)(this[this.tableLieferanten.LieferantennummerColumn]));
                }
                set {
                    this[this.tableLieferanten.LieferantennummerColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Straße'.
            ///</summary>
            public global::System.String Straße {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.StraßeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Straße in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.StraßeColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Hausnummer'.
            ///</summary>
            public global::System.String Hausnummer {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.HausnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Hausnummer in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.HausnummerColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'MatchCode'.
            ///</summary>
            public global::System.String MatchCode {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.MatchCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte MatchCode in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.MatchCodeColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Lieferbedingung'.
            ///</summary>
            public global::System.String Lieferbedingung {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.LieferbedingungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Lieferbedingung in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.LieferbedingungColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Zahlungsbedingung'.
            ///</summary>
            public global::System.String Zahlungsbedingung {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.ZahlungsbedingungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Zahlungsbedingung in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.ZahlungsbedingungColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'ZBedNetto'.
            ///</summary>
            public global::System.String ZBedNetto {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.ZBedNettoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte ZBedNetto in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.ZBedNettoColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'ZBedSSatz2'.
            ///</summary>
            public global::System.String ZBedSSatz2 {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.ZBedSSatz2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte ZBedSSatz2 in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.ZBedSSatz2Column] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'ZBedSSatz1'.
            ///</summary>
            public global::System.String ZBedSSatz1 {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.ZBedSSatz1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte ZBedSSatz1 in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.ZBedSSatz1Column] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'ZBedSTage1'.
            ///</summary>
            public global::System.String ZBedSTage1 {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.ZBedSTage1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte ZBedSTage1 in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.ZBedSTage1Column] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'ZBedSTage2'.
            ///</summary>
            public global::System.String ZBedSTage2 {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.ZBedSTage2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte ZBedSTage2 in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.ZBedSTage2Column] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Postleitzahl'.
            ///</summary>
            public global::System.String Postleitzahl {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.PostleitzahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Postleitzahl in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.PostleitzahlColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Ort'.
            ///</summary>
            public global::System.String Ort {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.OrtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Ort in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.OrtColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Bundesland'.
            ///</summary>
            public global::System.String Bundesland {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.BundeslandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bundesland in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.BundeslandColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Land'.
            ///</summary>
            public global::System.String Land {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.LandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Land in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.LandColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Postfach'.
            ///</summary>
            public global::System.String Postfach {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.PostfachColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Postfach in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.PostfachColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'Ansprechpartner'.
            ///</summary>
            public global::System.String Ansprechpartner {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.AnsprechpartnerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Ansprechpartner in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.AnsprechpartnerColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'LieferAnsprechpartner'.
            ///</summary>
            public global::System.String LieferAnsprechpartner {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.LieferAnsprechpartnerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte LieferLieferStraße in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.LieferAnsprechpartnerColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'LieferStraße'.
            ///</summary>
            public global::System.String LieferStraße {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.LieferStraßeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte LieferStraße in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.LieferStraßeColumn] = value;
                }
            }
            
            /// <summary>
            ///Represents the strongly named DataColumn 'LieferHausnummer'.
            ///</summary>
            public global::System.String LieferHausnummer {
                get {
                    try {
                        return ((global::System.String)(this[this.tableLieferanten.LieferHausnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte LieferHausnummer in Tabelle Lieferanten ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.LieferHausnummerColumn] = value;
                }
            }
        }
        #endregion
    }
}
