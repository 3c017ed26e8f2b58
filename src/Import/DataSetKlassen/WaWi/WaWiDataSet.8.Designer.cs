namespace Import.DataSetKlassen.WaWi {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class WaWiDataSet : global::System.Data.DataSet {
        
        
        public partial class KundenRow : global::System.Data.DataRow {
            
            public bool IsAnsprechpartnerIDNull() {
                return this.IsNull(this.tableKunden.AnsprechpartnerIDColumn);
            }
            
            public void SetAnsprechpartnerIDNull() {
                this[this.tableKunden.AnsprechpartnerIDColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsGruppeNull() {
                return this.IsNull(this.tableKunden.GruppeColumn);
            }
            
            public void SetGruppeNull() {
                this[this.tableKunden.GruppeColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsLieferbedingungNull() {
                return this.IsNull(this.tableKunden.LieferbedingungColumn);
            }
            
            public void SetLieferbedingungNull() {
                this[this.tableKunden.LieferbedingungColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsZahlungsbedingungNull() {
                return this.IsNull(this.tableKunden.ZahlungsbedingungColumn);
            }
            
            public void SetZahlungsbedingungNull() {
                this[this.tableKunden.ZahlungsbedingungColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsZBedSTage2Null() {
                return this.IsNull(this.tableKunden.ZBedSTage2Column);
            }
            
            public void SetZBedSTage2Null() {
                this[this.tableKunden.ZBedSTage2Column] = global::System.Convert.DBNull;
            }
            
            public bool IsZBedSTage1Null() {
                return this.IsNull(this.tableKunden.ZBedSTage1Column);
            }
            
            public void SetZBedSTage1Null() {
                this[this.tableKunden.ZBedSTage1Column] = global::System.Convert.DBNull;
            }
            
            public bool IsZBedSSatz2Null() {
                return this.IsNull(this.tableKunden.ZBedSSatz2Column);
            }
            
            public void SetZBedSSatz2Null() {
                this[this.tableKunden.ZBedSSatz2Column] = global::System.Convert.DBNull;
            }
            
            public bool IsZBedSSatz1Null() {
                return this.IsNull(this.tableKunden.ZBedSSatz1Column);
            }
            
            public void SetZBedSSatz1Null() {
                this[this.tableKunden.ZBedSSatz1Column] = global::System.Convert.DBNull;
            }
            
            public bool IsZBedNettoNull() {
                return this.IsNull(this.tableKunden.ZBedNettoColumn);
            }
            
            public void SetZBedNettoNull() {
                this[this.tableKunden.ZBedNettoColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsLieferEmailNull() {
                return this.IsNull(this.tableKunden.LieferEmailColumn);
            }
            
            public void SetLieferEmailNull() {
                this[this.tableKunden.LieferEmailColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsLieferLandNull() {
                return this.IsNull(this.tableKunden.LieferLandColumn);
            }
            
            public void SetLieferLandNull() {
                this[this.tableKunden.LieferLandColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsLieferPLZNull() {
                return this.IsNull(this.tableKunden.LieferPLZColumn);
            }
            
            public void SetLieferPLZNull() {
                this[this.tableKunden.LieferPLZColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsLieferOrtNull() {
                return this.IsNull(this.tableKunden.LieferOrtColumn);
            }
            
            public void SetLieferOrtNull() {
                this[this.tableKunden.LieferOrtColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsLieferStraßeNull() {
                return this.IsNull(this.tableKunden.LieferStraßeColumn);
            }
            
            public void SetLieferStraßeNull() {
                this[this.tableKunden.LieferStraßeColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsLieferTelefonNull() {
                return this.IsNull(this.tableKunden.LieferTelefonColumn);
            }
            
            public void SetLieferTelefonNull() {
                this[this.tableKunden.LieferTelefonColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsLieferZusatzNull() {
                return this.IsNull(this.tableKunden.LieferZusatzColumn);
            }
            
            public void SetLieferZusatzNull() {
                this[this.tableKunden.LieferZusatzColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsLieferAnsprechpartnerNull() {
                return this.IsNull(this.tableKunden.LieferAnsprechpartnerColumn);
            }
            
            public void SetLieferAnsprechpartnerNull() {
                this[this.tableKunden.LieferAnsprechpartnerColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsLieferHausnummerNull() {
                return this.IsNull(this.tableKunden.LieferHausnummerColumn);
            }
            
            public void SetLieferHausnummerNull() {
                this[this.tableKunden.LieferHausnummerColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsFakturahinweisNull() {
                return this.IsNull(this.tableKunden.FakturahinweisColumn);
            }
            
            public void SetFakturahinweisNull() {
                this[this.tableKunden.FakturahinweisColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenstelleNull() {
                return this.IsNull(this.tableKunden.KostenstelleColumn);
            }
            
            public void SetKostenstelleNull() {
                this[this.tableKunden.KostenstelleColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsPostleitzahlNull() {
                return this.IsNull(this.tableKunden.PostleitzahlColumn);
            }
            
            public void SetPostleitzahlNull() {
                this[this.tableKunden.PostleitzahlColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsOrtNull() {
                return this.IsNull(this.tableKunden.OrtColumn);
            }
            
            public void SetOrtNull() {
                this[this.tableKunden.OrtColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsBundeslandNull() {
                return this.IsNull(this.tableKunden.BundeslandColumn);
            }
            
            public void SetBundeslandNull() {
                this[this.tableKunden.BundeslandColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsEmailNull() {
                return this.IsNull(this.tableKunden.EmailColumn);
            }
            
            public void SetEmailNull() {
                this[this.tableKunden.EmailColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsFirmennameNull() {
                return this.IsNull(this.tableKunden.FirmennameColumn);
            }
            
            public void SetFirmennameNull() {
                this[this.tableKunden.FirmennameColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsFirmenbezeichnung1Null() {
                return this.IsNull(this.tableKunden.Firmenbezeichnung1Column);
            }
            
            public void SetFirmenbezeichnung1Null() {
                this[this.tableKunden.Firmenbezeichnung1Column] = global::System.Convert.DBNull;
            }
            
            public bool IsFirmenbezeichnung2Null() {
                return this.IsNull(this.tableKunden.Firmenbezeichnung2Column);
            }
            
            public void SetFirmenbezeichnung2Null() {
                this[this.tableKunden.Firmenbezeichnung2Column] = global::System.Convert.DBNull;
            }
            
            public bool IsFaxvorwahlNull() {
                return this.IsNull(this.tableKunden.FaxvorwahlColumn);
            }
            
            public void SetFaxvorwahlNull() {
                this[this.tableKunden.FaxvorwahlColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsFaxNull() {
                return this.IsNull(this.tableKunden.FaxColumn);
            }
            
            public void SetFaxNull() {
                this[this.tableKunden.FaxColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsTelefonvorwahlNull() {
                return this.IsNull(this.tableKunden.TelefonvorwahlColumn);
            }
            
            public void SetTelefonvorwahlNull() {
                this[this.tableKunden.TelefonvorwahlColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsTelefonNull() {
                return this.IsNull(this.tableKunden.TelefonColumn);
            }
            
            public void SetTelefonNull() {
                this[this.tableKunden.TelefonColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsKontonummerNull() {
                return this.IsNull(this.tableKunden.KontonummerColumn);
            }
            
            public void SetKontonummerNull() {
                this[this.tableKunden.KontonummerColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsNotizenNull() {
                return this.IsNull(this.tableKunden.NotizenColumn);
            }
            
            public void SetNotizenNull() {
                this[this.tableKunden.NotizenColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsKundennummerIDNull() {
                return this.IsNull(this.tableKunden.KundennummerColumn);
            }
            
            public void SetKundennummerIDNull() {
                this[this.tableKunden.KundennummerColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class ArtikeltextRow : global::System.Data.DataRow {
            
            private ArtikeltextDataTable tableArtikeltext;
            
            internal ArtikeltextRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableArtikeltext = ((ArtikeltextDataTable)(this.Table));
            }
            
            public string Artikelnummer1 {
                get {
                    try {
                        return ((string)(this[this.tableArtikeltext.Artikelnummer1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Artikelnummer1 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikeltext.Artikelnummer1Column] = value;
                }
            }
            
            public string Sprache {
                get {
                    try {
                        return ((string)(this[this.tableArtikeltext.SpracheColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Sprache in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikeltext.SpracheColumn] = value;
                }
            }
            
            public string Kurztext1 {
                get {
                    try {
                        return ((string)(this[this.tableArtikeltext.Kurztext1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Kurztext1 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikeltext.Kurztext1Column] = value;
                }
            }
            
            public string Kurztext2 {
                get {
                    try {
                        return ((string)(this[this.tableArtikeltext.Kurztext2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Kurztext2 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikeltext.Kurztext2Column] = value;
                }
            }
            
            public string Langtext {
                get {
                    try {
                        return ((string)(this[this.tableArtikeltext.LangtextColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Langtext in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikeltext.LangtextColumn] = value;
                }
            }
            
            public bool IsArtikelnummer1Null() {
                return this.IsNull(this.tableArtikeltext.Artikelnummer1Column);
            }
            
            public void SetArtikelnummer1Null() {
                this[this.tableArtikeltext.Artikelnummer1Column] = global::System.Convert.DBNull;
            }
            
            public bool IsSpracheNull() {
                return this.IsNull(this.tableArtikeltext.SpracheColumn);
            }
            
            public void SetSpracheNull() {
                this[this.tableArtikeltext.SpracheColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsKurztext1Null() {
                return this.IsNull(this.tableArtikeltext.Kurztext1Column);
            }
            
            public void SetKurztext1Null() {
                this[this.tableArtikeltext.Kurztext1Column] = global::System.Convert.DBNull;
            }
            
            public bool IsKurztext2Null() {
                return this.IsNull(this.tableArtikeltext.Kurztext2Column);
            }
            
            public void SetKurztext2Null() {
                this[this.tableArtikeltext.Kurztext2Column] = global::System.Convert.DBNull;
            }
            
            public bool IsLangtextNull() {
                return this.IsNull(this.tableArtikeltext.LangtextColumn);
            }
            
            public void SetLangtextNull() {
                this[this.tableArtikeltext.LangtextColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class FolgeartikelRow : global::System.Data.DataRow {
            
            private FolgeartikelDataTable tableFolgeartikel;
            
            internal FolgeartikelRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableFolgeartikel = ((FolgeartikelDataTable)(this.Table));
            }
            
            public string Artikelnummer {
                get {
                    try {
                        return ((string)(this[this.tableFolgeartikel.ArtikelnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Artikelnummer in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableFolgeartikel.ArtikelnummerColumn] = value;
                }
            }
            
            public bool IsArtikelnummerNull() {
                return this.IsNull(this.tableFolgeartikel.ArtikelnummerColumn);
            }
            
            public void SetArtikelnummerNull() {
                this[this.tableFolgeartikel.ArtikelnummerColumn] = global::System.Convert.DBNull;
            }
            
            public string Folgeartikelnummer {
                get {
                    try {
                        return ((string)(this[this.tableFolgeartikel.FolgeartikelnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Folgeartikelnummer in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableFolgeartikel.FolgeartikelnummerColumn] = value;
                }
            }
            
            public bool IsFolgeartikelnummerNull() {
                return this.IsNull(this.tableFolgeartikel.FolgeartikelnummerColumn);
            }
            
            public void SetFolgeartikelnummerNull() {
                this[this.tableFolgeartikel.FolgeartikelnummerColumn] = global::System.Convert.DBNull;
            }
            
            public string Menge {
                get {
                    try {
                        return ((string)(this[this.tableFolgeartikel.MengeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Menge in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableFolgeartikel.MengeColumn] = value;
                }
            }
            
            public bool IsMengeNull() {
                return this.IsNull(this.tableFolgeartikel.MengeColumn);
            }
            
            public void SetMengeNull() {
                this[this.tableFolgeartikel.MengeColumn] = global::System.Convert.DBNull;
            }
            
            public string Einfügemodus {
                get {
                    try {
                        return ((string)(this[this.tableFolgeartikel.EinfügemodusColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Einfügemodus in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableFolgeartikel.EinfügemodusColumn] = value;
                }
            }
            
            public bool IsEinfügemodusNull() {
                return this.IsNull(this.tableFolgeartikel.EinfügemodusColumn);
            }
            
            public void SetEinfügemodusNull() {
                this[this.tableFolgeartikel.EinfügemodusColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class LagerRow : global::System.Data.DataRow {
            
            private LagerDataTable tableLager;
            
            internal LagerRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableLager = ((LagerDataTable)(this.Table));
            }
            
            public string Artikelnummer1 {
                get {
                    try {
                        return ((string)(this[this.tableLager.Artikelnummer1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Artikelnummer1 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLager.Artikelnummer1Column] = value;
                }
            }
            
            public bool IsArtikelnummer1Null() {
                return this.IsNull(this.tableLager.Artikelnummer1Column);
            }
            
            public void SetArtikelnummer1Null() {
                this[this.tableLager.Artikelnummer1Column] = global::System.Convert.DBNull;
            }
            
            public string SerieCharge {
                get {
                    try {
                        return ((string)(this[this.tableLager.SerieChargeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte SerieCharge in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLager.SerieChargeColumn] = value;
                }
            }
            
            public bool IsSerieChargeNull() {
                return this.IsNull(this.tableLager.SerieChargeColumn);
            }
            
            public void SetSerieChargeNull() {
                this[this.tableLager.SerieChargeColumn] = global::System.Convert.DBNull;
            }
            
            public decimal EKP {
                get {
                    try {
                        return ((decimal)(this[this.tableLager.EKPColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte EKP in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLager.EKPColumn] = value;
                }
            }
            
            public bool IsEKPNull() {
                return this.IsNull(this.tableLager.EKPColumn);
            }
            
            public void SetEKPNull() {
                this[this.tableLager.EKPColumn] = global::System.Convert.DBNull;
            }
            
            public string Lager {
                get {
                    try {
                        return ((string)(this[this.tableLager.LagerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Lager in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLager.LagerColumn] = value;
                }
            }
            
            public decimal MinBestand {
                get {
                    try {
                        return ((decimal)(this[this.tableLager.MinBestandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte MinBestand in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLager.MinBestandColumn] = value;
                }
            }
            
            public decimal Bestand {
                get {
                    try {
                        return ((decimal)(this[this.tableLager.BestandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bestand in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLager.BestandColumn] = value;
                }
            }
            
            public decimal NormBestand {
                get {
                    try {
                        return ((decimal)(this[this.tableLager.NormBestandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte NormBestand in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLager.NormBestandColumn] = value;
                }
            }
            
            public bool IsLagerNull() {
                return this.IsNull(this.tableLager.LagerColumn);
            }
            
            public void SetLagerNull() {
                this[this.tableLager.LagerColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsMinBestandNull() {
                return this.IsNull(this.tableLager.MinBestandColumn);
            }
            
            public void SetMinBestandNull() {
                this[this.tableLager.MinBestandColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsBestandNull() {
                return this.IsNull(this.tableLager.BestandColumn);
            }
            
            public void SetBestandNull() {
                this[this.tableLager.BestandColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsNormBestandNull() {
                return this.IsNull(this.tableLager.NormBestandColumn);
            }
            
            public void SetNormBestandNull() {
                this[this.tableLager.NormBestandColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class ArtikelRow : global::System.Data.DataRow {
            
            private ArtikelDataTable tableArtikel;
            
            internal ArtikelRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableArtikel = ((ArtikelDataTable)(this.Table));
            }
            
            public string Artikelnummer1 {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.Artikelnummer1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Artikelnummer1 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Artikelnummer1Column] = value;
                }
            }
            
            public string Artikelnummer2 {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.Artikelnummer2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Artikelnummer2 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Artikelnummer2Column] = value;
                }
            }
            
            public string Beschreibung {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.BeschreibungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Beschreibung in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.BeschreibungColumn] = value;
                }
            }
            
            public string Artikelbezeichnung1 {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.Artikelbezeichnung1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Artikelbezeichnung1 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Artikelbezeichnung1Column] = value;
                }
            }
            
            public string Artikelbezeichnung2 {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.Artikelbezeichnung2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Artikelbezeichnung2 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.Artikelbezeichnung2Column] = value;
                }
            }
            
            public string Matchcode {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.MatchcodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Matchcode in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.MatchcodeColumn] = value;
                }
            }
            
            public string Artikelsperre {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.ArtikelsperreColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Artikelsperre in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.ArtikelsperreColumn] = value;
                }
            }
            
            public string Lagerführung {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.LagerführungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Lagerführung in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.LagerführungColumn] = value;
                }
            }
            
            public int Länge {
                get {
                    try {
                        return ((int)(this[this.tableArtikel.LängeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Länge in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.LängeColumn] = value;
                }
            }
            
            public int Breite {
                get {
                    try {
                        return ((int)(this[this.tableArtikel.BreiteColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Breite in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.BreiteColumn] = value;
                }
            }
            
            public int Höhe {
                get {
                    try {
                        return ((int)(this[this.tableArtikel.HöheColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Höhe in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.HöheColumn] = value;
                }
            }
            
            public string Kategorien {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.KategorienColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Kategorien in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.KategorienColumn] = value;
                }
            }
            
            public string EAN {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.EANColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte EAN in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.EANColumn] = value;
                }
            }
            
            public string Erfolgskontengruppe {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.ErfolgskontengruppeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Erfolgskontengruppe in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.ErfolgskontengruppeColumn] = value;
                }
            }
            
            public string Aufwandskontengruppe {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.AufwandskontengruppeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Aufwandskontengruppe in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.AufwandskontengruppeColumn] = value;
                }
            }
            
            public string StSchlEK {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.StSchlEKColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte StSchlEK in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.StSchlEKColumn] = value;
                }
            }
            
            public string StSchlVK {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.StSchlVKColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte StSchlVK in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.StSchlVKColumn] = value;
                }
            }
            
            public string KontoEK {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.KontoEKColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KontoEK in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.KontoEKColumn] = value;
                }
            }
            
            public string KontoVK {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.KontoVKColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KontoVK in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.KontoVKColumn] = value;
                }
            }
            
            public string Pins {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.PinsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Pins in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.PinsColumn] = value;
                }
            }
            
            public string Provisionsfähig {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.ProvisionsfähigColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Provisionsfähig in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.ProvisionsfähigColumn] = value;
                }
            }
            
            public string Rabattfähig {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.RabattfähigColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Rabattfähig in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.RabattfähigColumn] = value;
                }
            }
            
            public string Skontofähig {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.SkontofähigColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Skontofähig in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.SkontofähigColumn] = value;
                }
            }
            
            public string Seriennummern {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.SeriennummernColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Seriennummern in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.SeriennummernColumn] = value;
                }
            }
            
            public string Einheit {
                get {
                    try {
                        return ((string)(this[this.tableArtikel.EinheitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Einheit in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.EinheitColumn] = value;
                }
            }
            
            public decimal Einkaufspreis {
                get {
                    try {
                        return ((decimal)(this[this.tableArtikel.EinkaufspreisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Einkaufspreis in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.EinkaufspreisColumn] = value;
                }
            }
            
            public decimal Verkaufspreis {
                get {
                    try {
                        return ((decimal)(this[this.tableArtikel.VerkaufspreisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Verkaufspreis in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.VerkaufspreisColumn] = value;
                }
            }
            
            public decimal VKP_Staffel_1 {
                get {
                    try {
                        return ((decimal)(this[this.tableArtikel.VKP_Staffel_1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte VKP_Staffel_1 in Tabelle Artikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikel.VKP_Staffel_1Column] = value;
                }
            }
        }
    }
}
#pragma warning restore 1591
