namespace Import.DataSetKlassen.WaWi {
    using System;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class WaWiDataSet : System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class KatalogartikelStücklistenPositionenRow : System.Data.DataRow {
            
            private KatalogartikelStücklistenPositionenDataTable tableKatalogartikelStücklistenPositionen;
            
            public decimal Rabatt {
                get {
                    try {
                        return ((decimal)(this[this.tableKatalogartikelStücklistenPositionen.RabattColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Rabatt in Tabelle KatalogartikelStücklistenPositionen ist DB" +
                                "Null.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.RabattColumn] = value;
                }
            }
            
            public string Kostenstellennummer {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelStücklistenPositionen.KostenstellennummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Kostenstellennummer in Tabelle KatalogartikelStücklistenPo" +
                                "sitionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.KostenstellennummerColumn] = value;
                }
            }
            
            public string Kostenträgernummer {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelStücklistenPositionen.KostenträgernummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Kostenträgernummer in Tabelle KatalogartikelStücklistenPo" +
                                "sitionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.KostenträgernummerColumn] = value;
                }
            }
            
            public int Steuerschlüssel_Verkauf {
                get {
                    try {
                        return ((int)(this[this.tableKatalogartikelStücklistenPositionen.Steuerschlüssel_VerkaufColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Steuerschlüssel Verkauf in Tabelle KatalogartikelStückl" +
                                "istenPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.Steuerschlüssel_VerkaufColumn] = value;
                }
            }
            
            public string Artikelnummer {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelStücklistenPositionen.ArtikelnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Artikelnummer in Tabelle KatalogartikelStücklistenPositi" +
                                "onen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.ArtikelnummerColumn] = value;
                }
            }
            
            public string Herstellerartikelnummer {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelStücklistenPositionen.HerstellerartikelnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Herstellerartikelnummer in Tabelle KatalogartikelStücklis" +
                                "tenPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.HerstellerartikelnummerColumn] = value;
                }
            }
            
            public string Katalogbestellnummer {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelStücklistenPositionen.KatalogbestellnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Katalogbestellnummer in Tabelle KatalogartikelStückliste" +
                                "nPositionen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.KatalogbestellnummerColumn] = value;
                }
            }
            
            public string Hersteller {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelStücklistenPositionen.HerstellerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Hersteller in Tabelle KatalogartikelStücklistenPosition" +
                                "en ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.HerstellerColumn] = value;
                }
            }
            
            public string Lieferant {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelStücklistenPositionen.LieferantColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Lieferant in Tabelle KatalogartikelStücklistenPositione" +
                                "n ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.LieferantColumn] = value;
                }
            }
            
            public decimal Lohnminuten {
                get {
                    try {
                        return ((decimal)(this[this.tableKatalogartikelStücklistenPositionen.LohnminutenColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Lohnminuten in Tabelle KatalogartikelStücklistenPositio" +
                                "nen ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.LohnminutenColumn] = value;
                }
            }
            
            public bool IsStücklistennummerNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.StücklistennummerColumn);
            }
            
            public void SetStücklistennummerNull() {
                this[this.tableKatalogartikelStücklistenPositionen.StücklistennummerColumn] = System.Convert.DBNull;
            }
            
            public bool IsPositionsnummerNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.PositionsnummerColumn);
            }
            
            public void SetPositionsnummerNull() {
                this[this.tableKatalogartikelStücklistenPositionen.PositionsnummerColumn] = System.Convert.DBNull;
            }
            
            public bool IsPositionsartNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.PositionsartColumn);
            }
            
            public void SetPositionsartNull() {
                this[this.tableKatalogartikelStücklistenPositionen.PositionsartColumn] = System.Convert.DBNull;
            }
            
            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.BezeichnungColumn);
            }
            
            public void SetBezeichnungNull() {
                this[this.tableKatalogartikelStücklistenPositionen.BezeichnungColumn] = System.Convert.DBNull;
            }
            
            public bool IsBeschreibungNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.BeschreibungColumn);
            }
            
            public void SetBeschreibungNull() {
                this[this.tableKatalogartikelStücklistenPositionen.BeschreibungColumn] = System.Convert.DBNull;
            }
            
            public bool IsBeschreibung2Null() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.Beschreibung2Column);
            }
            
            public void SetBeschreibung2Null() {
                this[this.tableKatalogartikelStücklistenPositionen.Beschreibung2Column] = System.Convert.DBNull;
            }
            
            public bool IsEinzelpreisNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.EinzelpreisColumn);
            }
            
            public void SetEinzelpreisNull() {
                this[this.tableKatalogartikelStücklistenPositionen.EinzelpreisColumn] = System.Convert.DBNull;
            }
            
            public bool IsEinkaufspreisNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.EinkaufspreisColumn);
            }
            
            public void SetEinkaufspreisNull() {
                this[this.tableKatalogartikelStücklistenPositionen.EinkaufspreisColumn] = System.Convert.DBNull;
            }
            
            public bool IsGesamtpreisNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.GesamtpreisColumn);
            }
            
            public void SetGesamtpreisNull() {
                this[this.tableKatalogartikelStücklistenPositionen.GesamtpreisColumn] = System.Convert.DBNull;
            }
            
            public bool IsMengeNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.MengeColumn);
            }
            
            public void SetMengeNull() {
                this[this.tableKatalogartikelStücklistenPositionen.MengeColumn] = System.Convert.DBNull;
            }
            
            public bool IsEinheitNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.EinheitColumn);
            }
            
            public void SetEinheitNull() {
                this[this.tableKatalogartikelStücklistenPositionen.EinheitColumn] = System.Convert.DBNull;
            }
            
            public bool IsRabattNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.RabattColumn);
            }
            
            public void SetRabattNull() {
                this[this.tableKatalogartikelStücklistenPositionen.RabattColumn] = System.Convert.DBNull;
            }
            
            public bool IsKostenstellennummerNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.KostenstellennummerColumn);
            }
            
            public void SetKostenstellennummerNull() {
                this[this.tableKatalogartikelStücklistenPositionen.KostenstellennummerColumn] = System.Convert.DBNull;
            }
            
            public bool IsKostenträgernummerNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.KostenträgernummerColumn);
            }
            
            public void SetKostenträgernummerNull() {
                this[this.tableKatalogartikelStücklistenPositionen.KostenträgernummerColumn] = System.Convert.DBNull;
            }
            
            public bool IsSteuerschlüssel_VerkaufNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.Steuerschlüssel_VerkaufColumn);
            }
            
            public void SetSteuerschlüssel_VerkaufNull() {
                this[this.tableKatalogartikelStücklistenPositionen.Steuerschlüssel_VerkaufColumn] = System.Convert.DBNull;
            }
            
            public bool IsArtikelnummerNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.ArtikelnummerColumn);
            }
            
            public void SetArtikelnummerNull() {
                this[this.tableKatalogartikelStücklistenPositionen.ArtikelnummerColumn] = System.Convert.DBNull;
            }
            
            public bool IsHerstellerartikelnummerNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.HerstellerartikelnummerColumn);
            }
            
            public void SetHerstellerartikelnummerNull() {
                this[this.tableKatalogartikelStücklistenPositionen.HerstellerartikelnummerColumn] = System.Convert.DBNull;
            }
            
            public bool IsKatalogbestellnummerNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.KatalogbestellnummerColumn);
            }
            
            public void SetKatalogbestellnummerNull() {
                this[this.tableKatalogartikelStücklistenPositionen.KatalogbestellnummerColumn] = System.Convert.DBNull;
            }
            
            public bool IsHerstellerNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.HerstellerColumn);
            }
            
            public void SetHerstellerNull() {
                this[this.tableKatalogartikelStücklistenPositionen.HerstellerColumn] = System.Convert.DBNull;
            }
            
            public bool IsLieferantNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.LieferantColumn);
            }
            
            public void SetLieferantNull() {
                this[this.tableKatalogartikelStücklistenPositionen.LieferantColumn] = System.Convert.DBNull;
            }
            
            public bool IsLohnminutenNull() {
                return this.IsNull(this.tableKatalogartikelStücklistenPositionen.LohnminutenColumn);
            }
            
            public void SetLohnminutenNull() {
                this[this.tableKatalogartikelStücklistenPositionen.LohnminutenColumn] = System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class ArtikelpreiseRow : System.Data.DataRow {
            
            private ArtikelpreiseDataTable tableArtikelpreise;
            
            internal ArtikelpreiseRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableArtikelpreise = ((ArtikelpreiseDataTable)(this.Table));
            }
            
            public string Artikelnummer {
                get {
                    try {
                        return ((string)(this[this.tableArtikelpreise.ArtikelnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Artikelnummer in Tabelle Artikelpreise ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikelpreise.ArtikelnummerColumn] = value;
                }
            }
            
            public bool IsArtikelnummerNull() {
                return this.IsNull(this.tableArtikelpreise.ArtikelnummerColumn);
            }
            
            public void SetArtikelnummerNull() {
                this[this.tableArtikelpreise.ArtikelnummerColumn] = System.Convert.DBNull;
            }
            
            public string Preistyp {
                get {
                    try {
                        return ((string)(this[this.tableArtikelpreise.PreistypColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Preistyp in Tabelle Artikelpreise ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikelpreise.PreistypColumn] = value;
                }
            }
            
            public bool IsPreistypNull() {
                return this.IsNull(this.tableArtikelpreise.PreistypColumn);
            }
            
            public void SetPreistypNull() {
                this[this.tableArtikelpreise.PreistypColumn] = System.Convert.DBNull;
            }
            
            public string Währung {
                get {
                    try {
                        return ((string)(this[this.tableArtikelpreise.WährungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Währung in Tabelle Artikelpreise ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikelpreise.WährungColumn] = value;
                }
            }
            
            public bool IsWährungNull() {
                return this.IsNull(this.tableArtikelpreise.WährungColumn);
            }
            
            public void SetWährungNull() {
                this[this.tableArtikelpreise.WährungColumn] = System.Convert.DBNull;
            }
            
            public int KundenNr {
                get {
                    try {
                        return ((int)(this[this.tableArtikelpreise.KundenNrColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KundenNr in Tabelle Artikelpreise ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikelpreise.KundenNrColumn] = value;
                }
            }
            
            public bool IsKundenNrNull() {
                return this.IsNull(this.tableArtikelpreise.KundenNrColumn);
            }
            
            public void SetKundenNrNull() {
                this[this.tableArtikelpreise.KundenNrColumn] = System.Convert.DBNull;
            }
            
            public int LieferantenNr {
                get {
                    try {
                        return ((int)(this[this.tableArtikelpreise.LieferantenNrColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte LieferantenNr in Tabelle Artikelpreise ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikelpreise.LieferantenNrColumn] = value;
                }
            }
            
            public bool IsLieferantenNrNull() {
                return this.IsNull(this.tableArtikelpreise.LieferantenNrColumn);
            }
            
            public void SetLieferantenNrNull() {
                this[this.tableArtikelpreise.LieferantenNrColumn] = System.Convert.DBNull;
            }
            
            public System.DateTime GültigVon {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableArtikelpreise.GültigVonColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte GültigVon in Tabelle Artikelpreise ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikelpreise.GültigVonColumn] = value;
                }
            }
            
            public bool IsGültigVonNull() {
                return this.IsNull(this.tableArtikelpreise.GültigVonColumn);
            }
            
            public void SetGültigVonNull() {
                this[this.tableArtikelpreise.GültigVonColumn] = System.Convert.DBNull;
            }
            
            public System.DateTime GültigBis {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableArtikelpreise.GültigBisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte GültigBis in Tabelle Artikelpreise ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikelpreise.GültigBisColumn] = value;
                }
            }
            
            public bool IsGültigBisNull() {
                return this.IsNull(this.tableArtikelpreise.GültigBisColumn);
            }
            
            public void SetGültigBisNull() {
                this[this.tableArtikelpreise.GültigBisColumn] = System.Convert.DBNull;
            }
            
            public decimal Einzelpreis {
                get {
                    try {
                        return ((decimal)(this[this.tableArtikelpreise.EinzelpreisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Einzelpreis in Tabelle Artikelpreise ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikelpreise.EinzelpreisColumn] = value;
                }
            }
            
            public bool IsEinzelpreisNull() {
                return this.IsNull(this.tableArtikelpreise.EinzelpreisColumn);
            }
            
            public void SetEinzelpreisNull() {
                this[this.tableArtikelpreise.EinzelpreisColumn] = System.Convert.DBNull;
            }
            
            public decimal PreisPro {
                get {
                    try {
                        return ((decimal)(this[this.tableArtikelpreise.PreisProColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte PreisPro in Tabelle Artikelpreise ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableArtikelpreise.PreisProColumn] = value;
                }
            }
            
            public bool IsPreisProNull() {
                return this.IsNull(this.tableArtikelpreise.PreisProColumn);
            }
            
            public void SetPreisProNull() {
                this[this.tableArtikelpreise.PreisProColumn] = System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class KatalogartikelRow : System.Data.DataRow {
            
            private KatalogartikelDataTable tableKatalogartikel;
            
            internal KatalogartikelRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableKatalogartikel = ((KatalogartikelDataTable)(this.Table));
            }
            
            public bool IsArtikelNrNull() {
                return this.IsNull(this.tableKatalogartikel.ArtikelNrColumn);
            }
            
            public void SetArtikelNrNull() {
                this[this.tableKatalogartikel.ArtikelNrColumn] = System.Convert.DBNull;
            }
            
            public string ArtikelNr {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikel.ArtikelNrColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte ArtikelNr in Tabelle Katalogartikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikel.ArtikelNrColumn] = value;
                }
            }
            
            public bool IsLieferantenNrNull() {
                return this.IsNull(this.tableKatalogartikel.LieferantenNrColumn);
            }
            
            public void SetLieferantenNrNull() {
                this[this.tableKatalogartikel.LieferantenNrColumn] = System.Convert.DBNull;
            }
            
            public string LieferantenNr {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikel.LieferantenNrColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte LieferantenNr in Tabelle Katalogartikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikel.LieferantenNrColumn] = value;
                }
            }
            
            public bool IsBestellNrNull() {
                return this.IsNull(this.tableKatalogartikel.BestellNrColumn);
            }
            
            public void SetBestellNrNull() {
                this[this.tableKatalogartikel.BestellNrColumn] = System.Convert.DBNull;
            }
            
            public string BestellNr {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikel.BestellNrColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte BestellNr in Tabelle Katalogartikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikel.BestellNrColumn] = value;
                }
            }
            
            public bool IsWährungNull() {
                return this.IsNull(this.tableKatalogartikel.WährungColumn);
            }
            
            public void SetWährungNull() {
                this[this.tableKatalogartikel.WährungColumn] = System.Convert.DBNull;
            }
            
            public string Währung {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikel.WährungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Währung in Tabelle Katalogartikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikel.WährungColumn] = value;
                }
            }
            
            public bool IsPreisProNull() {
                return this.IsNull(this.tableKatalogartikel.PreisProColumn);
            }
            
            public void SetPreisProNull() {
                this[this.tableKatalogartikel.PreisProColumn] = System.Convert.DBNull;
            }
            
            public decimal PreisPro {
                get {
                    try {
                        return ((decimal)(this[this.tableKatalogartikel.PreisProColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte PreisPro in Tabelle Katalogartikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikel.PreisProColumn] = value;
                }
            }
            
            public bool IsPreisEKNull() {
                return this.IsNull(this.tableKatalogartikel.PreisEKColumn);
            }
            
            public void SetPreisEKNull() {
                this[this.tableKatalogartikel.PreisEKColumn] = System.Convert.DBNull;
            }
            
            public decimal PreisEK {
                get {
                    try {
                        return ((decimal)(this[this.tableKatalogartikel.PreisEKColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte PreisEK in Tabelle Katalogartikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikel.PreisEKColumn] = value;
                }
            }
            
            public bool IsEinheitNull() {
                return this.IsNull(this.tableKatalogartikel.EinheitColumn);
            }
            
            public void SetEinheitNull() {
                this[this.tableKatalogartikel.EinheitColumn] = System.Convert.DBNull;
            }
            
            public string Einheit {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikel.EinheitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Einheit in Tabelle Katalogartikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikel.EinheitColumn] = value;
                }
            }
            
            public bool IsRabattProzentNull() {
                return this.IsNull(this.tableKatalogartikel.RabattProzentColumn);
            }
            
            public void SetRabattProzentNull() {
                this[this.tableKatalogartikel.RabattProzentColumn] = System.Convert.DBNull;
            }
            
            public decimal RabattProzent {
                get {
                    try {
                        return ((decimal)(this[this.tableKatalogartikel.RabattProzentColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte RabattProzent in Tabelle Katalogartikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikel.RabattProzentColumn] = value;
                }
            }
            
            public bool IsLieferfristNull() {
                return this.IsNull(this.tableKatalogartikel.LieferfristColumn);
            }
            
            public void SetLieferfristNull() {
                this[this.tableKatalogartikel.LieferfristColumn] = System.Convert.DBNull;
            }
            
            public decimal Lieferfrist {
                get {
                    try {
                        return ((decimal)(this[this.tableKatalogartikel.LieferfristColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Lieferfrist in Tabelle Katalogartikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikel.LieferfristColumn] = value;
                }
            }
            
            public bool IsMengePreislisteNull() {
                return this.IsNull(this.tableKatalogartikel.MengePreislisteColumn);
            }
            
            public void SetMengePreislisteNull() {
                this[this.tableKatalogartikel.MengePreislisteColumn] = System.Convert.DBNull;
            }
            
            public decimal MengePreisliste {
                get {
                    try {
                        return ((decimal)(this[this.tableKatalogartikel.MengePreislisteColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte MengePreisliste in Tabelle Katalogartikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikel.MengePreislisteColumn] = value;
                }
            }
            
            public bool IsMindestabnahmeNull() {
                return this.IsNull(this.tableKatalogartikel.MindestabnahmeColumn);
            }
            
            public void SetMindestabnahmeNull() {
                this[this.tableKatalogartikel.MindestabnahmeColumn] = System.Convert.DBNull;
            }
            
            public decimal Mindestabnahme {
                get {
                    try {
                        return ((decimal)(this[this.tableKatalogartikel.MindestabnahmeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Mindestabnahme in Tabelle Katalogartikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikel.MindestabnahmeColumn] = value;
                }
            }
            
            public bool IsAktionspreisNull() {
                return this.IsNull(this.tableKatalogartikel.AktionspreisColumn);
            }
            
            public void SetAktionspreisNull() {
                this[this.tableKatalogartikel.AktionspreisColumn] = System.Convert.DBNull;
            }
            
            public decimal Aktionspreis {
                get {
                    try {
                        return ((decimal)(this[this.tableKatalogartikel.AktionspreisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Aktionspreis in Tabelle Katalogartikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikel.AktionspreisColumn] = value;
                }
            }
            
            public bool IsAktionspreisProNull() {
                return this.IsNull(this.tableKatalogartikel.AktionspreisProColumn);
            }
            
            public void SetAktionspreisProNull() {
                this[this.tableKatalogartikel.AktionspreisProColumn] = System.Convert.DBNull;
            }
            
            public decimal AktionspreisPro {
                get {
                    try {
                        return ((decimal)(this[this.tableKatalogartikel.AktionspreisProColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte AktionspreisPro in Tabelle Katalogartikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikel.AktionspreisProColumn] = value;
                }
            }
            
            public bool IsAktionspreisVonNull() {
                return this.IsNull(this.tableKatalogartikel.AktionspreisVonColumn);
            }
            
            public void SetAktionspreisVonNull() {
                this[this.tableKatalogartikel.AktionspreisVonColumn] = System.Convert.DBNull;
            }
            
            public System.DateTime AktionspreisVon {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableKatalogartikel.AktionspreisVonColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte AktionspreisVon in Tabelle Katalogartikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikel.AktionspreisVonColumn] = value;
                }
            }
            
            public bool IsAktionspreisBisNull() {
                return this.IsNull(this.tableKatalogartikel.AktionspreisBisColumn);
            }
            
            public void SetAktionspreisBisNull() {
                this[this.tableKatalogartikel.AktionspreisBisColumn] = System.Convert.DBNull;
            }
            
            public System.DateTime AktionspreisBis {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableKatalogartikel.AktionspreisBisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte AktionspreisBis in Tabelle Katalogartikel ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikel.AktionspreisBisColumn] = value;
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class KatalogartikelpreiseRow : System.Data.DataRow {
            
            private KatalogartikelpreiseDataTable tableKatalogartikelpreise;
            
            internal KatalogartikelpreiseRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableKatalogartikelpreise = ((KatalogartikelpreiseDataTable)(this.Table));
            }
            
            public string Stärke {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.StärkeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Stärke in Tabelle Katalogartikelpreise ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.StärkeColumn] = value;
                }
            }
            
            public string PlattenProPalette {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.PlattenProPaletteColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte PlattenProPalette in Tabelle Katalogartikelpreise ist" +
                                " DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.PlattenProPaletteColumn] = value;
                }
            }
            
            public string KostenProPalette1 {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.KostenProPalette1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenProPalette1 in Tabelle Katalogartikelpreise ist" +
                                " DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.KostenProPalette1Column] = value;
                }
            }
            
            public string KostenProPalette1Bis {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.KostenProPalette1BisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenProPalette1Bis in Tabelle Katalogartikelpreise" +
                                " ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.KostenProPalette1BisColumn] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
