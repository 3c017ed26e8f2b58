#pragma warning disable 1591
namespace Import.DataSetKlassen.WaWi {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class WaWiDataSet : global::System.Data.DataSet {
        public partial class LieferantenRow : System.Data.DataRow {

            #region LieferPLZ
            public string LieferPLZ {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.LieferPLZColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'LieferPLZ\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.LieferPLZColumn] = value;
                }
            }
            #endregion LieferPLZ

            #region LieferOrt
            public string LieferOrt {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.LieferOrtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'LieferOrt\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.LieferOrtColumn] = value;
                }
            }
            #endregion LieferOrt

            #region LieferLand

            public string LieferLand {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.LieferLandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'LieferLand\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.LieferLandColumn] = value;
                }
            }
            #endregion LieferLand
            #region LieferEmail

            public string LieferEmail {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.LieferEmailColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'LieferEmail\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.LieferEmailColumn] = value;
                }
            }
            #endregion LieferEmail
            #region Telefonvorwahl
            public string Telefonvorwahl {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.TelefonvorwahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Telefonvorwahl\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.TelefonvorwahlColumn] = value;
                }
            }
            #endregion Telefonvorwahl
            #region Telefon
            public string Telefon {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.TelefonColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Telefon\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.TelefonColumn] = value;
                }
            }
            #endregion Telefon
            #region Faxvorwahl

            public string Faxvorwahl {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.FaxvorwahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Faxvorwahl\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.FaxvorwahlColumn] = value;
                }
            }
            #endregion Faxvorwahl
            #region Fax
            public string Fax {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.FaxColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Fax\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.FaxColumn] = value;
                }
            }
            #endregion Fax
            #region Kontonummer

            public string Kontonummer {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.KontonummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Kontonummer\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.KontonummerColumn] = value;
                }
            }
            #endregion Kontonummer
            #region Steuernummer

            public string Steuernummer {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.SteuernummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Steuernummer\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.SteuernummerColumn] = value;
                }
            }
            #endregion Steuernummer
            #region Kostenstelle

            public string Kostenstelle {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.KostenstelleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Kostenstelle\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.KostenstelleColumn] = value;
                }
            }
            #endregion Kostenstelle
            #region BLZ

            public string BLZ {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.BLZColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'BLZ\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.BLZColumn] = value;
                }
            }
            #endregion BLZ
            #region Bankname

            public string Bankname {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.BanknameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Bankname\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.BanknameColumn] = value;
                }
            }
            #endregion Bankname
            #region BankSwift

            public string BankSwift {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.BankSwiftColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'BankSwift\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.BankSwiftColumn] = value;
                }
            }
            #endregion BankSwift
            #region IBAN

            public string IBAN {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.IBANColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'IBAN\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.IBANColumn] = value;
                }
            }
                #endregion IBAN
            #region EigeneNummer

            public string EigeneNummer {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.EigeneNummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'EigeneNummer\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.EigeneNummerColumn] = value;
                }
            }
            #endregion EigeneNummer
            #region Notizen

            public string Notizen {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.NotizenColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Notizen\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.NotizenColumn] = value;
                }
            }
            #endregion Notizen
            #region Email

            public string Email {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.EmailColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Email\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.EmailColumn] = value;
                }
            }
            #endregion Email
            #region Web

            public string Web {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.WebColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Web\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.WebColumn] = value;
                }
            }
            #endregion Web

            #region Fracht_Hausnummer
            public string Fracht_Hausnummer {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.Fracht_HausnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Fracht Hausnummer\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.Fracht_HausnummerColumn] = value;
                }
            }
            #endregion Fracht_Hausnummer

            #region Fracht_Postleitzahl
            public string Fracht_Postleitzahl {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.Fracht_PostleitzahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Fracht Postleitzahl\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.Fracht_PostleitzahlColumn] = value;
                }
            }
            #endregion Fracht_Postleitzahl

            #region Frach_Straße
            public string Frach_Straße {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.Frach_StraßeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Frach Straße\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.Frach_StraßeColumn] = value;
                }
            }
            #endregion Frach_Straße

            #region Lieferzeit

            public string Lieferzeit {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.LieferzeitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Lieferzeit\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.LieferzeitColumn] = value;
                }
            }
            #endregion Lieferzeit
            #region UST
            public string UST {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.USTColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'UST\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.USTColumn] = value;
                }
            }
            #endregion UST

            #region Firmenbezeichnung1
            public string Firmenbezeichnung1 {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.Firmenbezeichnung1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Firmenbezeichnung1\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.Firmenbezeichnung1Column] = value;
                }
            }
            #endregion Firmenbezeichnung1
            #region Firmenbezeichnung2

            public string Firmenbezeichnung2 {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.Firmenbezeichnung2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Firmenbezeichnung2\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.Firmenbezeichnung2Column] = value;
                }
            }
            #endregion Firmenbezeichnung2
            #region BetreuerVorname
            public string BetreuerVorname {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.BetreuerVornameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'BetreuerVorname\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.BetreuerVornameColumn] = value;
                }
            }
            #endregion BetreuerVorname
            #region BetreuerNachname

            public string BetreuerNachname {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.BetreuerNachnameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'BetreuerNachname\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.BetreuerNachnameColumn] = value;
                }
            }
            #endregion BetreuerNachname
            #region BetreuerPersonalnummer

            public int BetreuerPersonalnummer {
                get {
                    try {
                        return ((int)(this[this.tableLieferanten.BetreuerPersonalnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'BetreuerPersonalnummer\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.BetreuerPersonalnummerColumn] = value;
                }
            }
            #endregion BetreuerPersonalnummer
            #region TelefonMobilVorwahl

            public string TelefonMobilVorwahl {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.TelefonMobilVorwahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'TelefonMobilVorwahl\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.TelefonMobilVorwahlColumn] = value;
                }
            }
            #endregion TelefonMobilVorwahl
            #region TelefonMobil

            public string TelefonMobil {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.TelefonMobilColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'TelefonMobil\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.TelefonMobilColumn] = value;
                }
            }
            #endregion TelefonMobil

            #region Gruppe
            public string Gruppe {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.GruppeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Gruppe\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.GruppeColumn] = value;
                }
            }
            #endregion Gruppe
            #region AnsprechpartnerID
            public int AnsprechpartnerID {
                get {
                    try {
                        return ((int)(this[this.tableLieferanten.AnsprechpartnerIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'AnsprechpartnerID\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.AnsprechpartnerIDColumn] = value;
                }
            }
            #endregion AnsprechpartnerID
            #region Kreditlimit

            public decimal Kreditlimit {
                get {
                    try {
                        return ((decimal)(this[this.tableLieferanten.KreditlimitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Kreditlimit\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.KreditlimitColumn] = value;
                }
            }
            #endregion Kreditlimit
            #region Mindestbestellwert

            public decimal Mindestbestellwert {
                get {
                    try {
                        return ((decimal)(this[this.tableLieferanten.MindestbestellwertColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Mindestbestellwert\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.MindestbestellwertColumn] = value;
                }
            }
            #endregion Mindestbestellwert
            #region Währung

            public string Währung {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.WährungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Währung\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.WährungColumn] = value;
                }
            }
            #endregion Währung
            #region BetreuerVollname

            public string BetreuerVollname {
                get {
                    try {
                        return ((string)(this[this.tableLieferanten.BetreuerVollnameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'BetreuerVollname\' in Tabelle \'Lieferanten\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferanten.BetreuerVollnameColumn] = value;
                }
            }
            #endregion BetreuerVollname
     
            #region IsLieferantennummerNull
            public bool IsLieferantennummerNull() {
                return this.IsNull(this.tableLieferanten.LieferantennummerColumn);
            }
            
            public void SetLieferantennummerNull() {
                this[this.tableLieferanten.LieferantennummerColumn] = global::System.Convert.DBNull;
            }
            #endregion IsLieferantennummerNull
            #region IsBetreuerVollnameNull

            public bool IsBetreuerVollnameNull() {
                return this.IsNull(this.tableLieferanten.BetreuerVollnameColumn);
            }
            
            public void SetBetreuerVollnameNull() {
                this[this.tableLieferanten.BetreuerVollnameColumn] = global::System.Convert.DBNull;
            }
            #endregion IsBetreuerVollnameNull
            #region IsBetreuerPersonalnummerNull
            public bool IsBetreuerPersonalnummerNull() {
                return this.IsNull(this.tableLieferanten.BetreuerPersonalnummerColumn);
            }
            
            public void SetBetreuerPersonalnummerNull() {
                this[this.tableLieferanten.BetreuerPersonalnummerColumn] = global::System.Convert.DBNull;
            }
            #endregion IsBetreuerPersonalnummerNull
            #region IsBetreuerNachnameNull
            public bool IsBetreuerNachnameNull() {
                return this.IsNull(this.tableLieferanten.BetreuerNachnameColumn);
            }
            
            public void SetBetreuerNachnameNull() {
                this[this.tableLieferanten.BetreuerNachnameColumn] = global::System.Convert.DBNull;
            }
            #endregion IsBetreuerNachnameNull
            #region IsBetreuerVornameNull

            public bool IsBetreuerVornameNull() {
                return this.IsNull(this.tableLieferanten.BetreuerVornameColumn);
            }
            
            public void SetBetreuerVornameNull() {
                this[this.tableLieferanten.BetreuerVornameColumn] = global::System.Convert.DBNull;
            }
            #endregion IsBetreuerVornameNull
            #region IsStraßeNull

            public bool IsStraßeNull() {
                return this.IsNull(this.tableLieferanten.StraßeColumn);
            }
            
            public void SetStraßeNull() {
                this[this.tableLieferanten.StraßeColumn] = global::System.Convert.DBNull;
            }
            #endregion IsStraßeNull
            #region IsPostleitzahlNull

            public bool IsPostleitzahlNull() {
                return this.IsNull(this.tableLieferanten.PostleitzahlColumn);
            }
            
            public void SetPostleitzahlNull() {
                this[this.tableLieferanten.PostleitzahlColumn] = global::System.Convert.DBNull;
            }
            #endregion IsPostleitzahlNull
            #region IsOrtNull

            public bool IsOrtNull() {
                return this.IsNull(this.tableLieferanten.OrtColumn);
            }
            
            public void SetOrtNull() {
                this[this.tableLieferanten.OrtColumn] = global::System.Convert.DBNull;
            }
            #endregion IsOrtNull
            #region IsBundeslandNull

            public bool IsBundeslandNull() {
                return this.IsNull(this.tableLieferanten.BundeslandColumn);
            }
            
            public void SetBundeslandNull() {
                this[this.tableLieferanten.BundeslandColumn] = global::System.Convert.DBNull;
            }
            #endregion IsBundeslandNull
            #region IsLandNull
            public bool IsLandNull() {
                return this.IsNull(this.tableLieferanten.LandColumn);
            }
            
            public void SetLandNull() {
                this[this.tableLieferanten.LandColumn] = global::System.Convert.DBNull;
            }
            #endregion IsLandNull
            #region IsPostfachNull

            public bool IsPostfachNull() {
                return this.IsNull(this.tableLieferanten.PostfachColumn);
            }
            
            public void SetPostfachNull() {
                this[this.tableLieferanten.PostfachColumn] = global::System.Convert.DBNull;
            }
            #endregion IsPostfachNull
            #region IsAnsprechpartnerNull

            public bool IsAnsprechpartnerNull() {
                return this.IsNull(this.tableLieferanten.AnsprechpartnerColumn);
            }
            
            public void SetAnsprechpartnerNull() {
                this[this.tableLieferanten.AnsprechpartnerColumn] = global::System.Convert.DBNull;
            }
            #endregion IsAnsprechpartnerNull
            #region IsLieferAnsprechpartnerNull

            public bool IsLieferAnsprechpartnerNull() {
                return this.IsNull(this.tableLieferanten.LieferAnsprechpartnerColumn);
            }

            public void SetLieferAnsprechpartnerNull() {
                this[this.tableLieferanten.LieferAnsprechpartnerColumn] = global::System.Convert.DBNull;
            }
            #endregion IsLieferAnsprechpartnerNull

            #region IsTelefonvorwahlNull
            public bool IsTelefonvorwahlNull() {
                return this.IsNull(this.tableLieferanten.TelefonvorwahlColumn);
            }
            
            public void SetTelefonvorwahlNull() {
                this[this.tableLieferanten.TelefonvorwahlColumn] = global::System.Convert.DBNull;
            }
            #endregion IsTelefonvorwahlNull
            #region IsTelefonNull
            public bool IsTelefonNull() {
                return this.IsNull(this.tableLieferanten.TelefonColumn);
            }
            
            public void SetTelefonNull() {
                this[this.tableLieferanten.TelefonColumn] = global::System.Convert.DBNull;
            }
            #endregion IsTelefonNull
            #region IsFaxvorwahlNull

            public bool IsFaxvorwahlNull() {
                return this.IsNull(this.tableLieferanten.FaxvorwahlColumn);
            }
            
            public void SetFaxvorwahlNull() {
                this[this.tableLieferanten.FaxvorwahlColumn] = global::System.Convert.DBNull;
            }
            #endregion IsFaxvorwahlNull
            #region IsFaxNull

            public bool IsFaxNull() {
                return this.IsNull(this.tableLieferanten.FaxColumn);
            }
            
            public void SetFaxNull() {
                this[this.tableLieferanten.FaxColumn] = global::System.Convert.DBNull;
            }
            #endregion IsFaxNull
            #region IsKontonummerNull

            public bool IsKontonummerNull() {
                return this.IsNull(this.tableLieferanten.KontonummerColumn);
            }
            
            public void SetKontonummerNull() {
                this[this.tableLieferanten.KontonummerColumn] = global::System.Convert.DBNull;
            }
            #endregion IsKontonummerNull
            #region IsNotizenNull
            public bool IsNotizenNull() {
                return this.IsNull(this.tableLieferanten.NotizenColumn);
            }
            
            public void SetNotizenNull() {
                this[this.tableLieferanten.NotizenColumn] = global::System.Convert.DBNull;
            }
            #endregion IsNotizenNull
            #region IsEmailNull
            public bool IsEmailNull() {
                return this.IsNull(this.tableLieferanten.EmailColumn);
            }
            
            public void SetEmailNull() {
                this[this.tableLieferanten.EmailColumn] = global::System.Convert.DBNull;
            }
            #endregion IsEmailNull
            #region IsWebNull

            public bool IsWebNull() {
                return this.IsNull(this.tableLieferanten.WebColumn);
            }
            
            public void SetWebNull() {
                this[this.tableLieferanten.WebColumn] = global::System.Convert.DBNull;
            }
            #endregion IsWebNull 
            #region IsLieferbedingungNull
            public bool IsLieferbedingungNull() {
                return this.IsNull(this.tableLieferanten.LieferbedingungColumn);
            }
            
            public void SetLieferbedingungNull() {
                this[this.tableLieferanten.LieferbedingungColumn] = global::System.Convert.DBNull;
            }
            #endregion IsLieferbedingungNull
            #region IsZahlungsbedingungNull

            public bool IsZahlungsbedingungNull() {
                return this.IsNull(this.tableLieferanten.ZahlungsbedingungColumn);
            }
            
            public void SetZahlungsbedingungNull() {
                this[this.tableLieferanten.ZahlungsbedingungColumn] = global::System.Convert.DBNull;
            }
            #endregion IsZahlungsbedingungNull
            #region IsZBedSTage2Null
            public bool IsZBedSTage2Null() {
                return this.IsNull(this.tableLieferanten.ZBedSTage2Column);
            }
            
            public void SetZBedSTage2Null() {
                this[this.tableLieferanten.ZBedSTage2Column] = global::System.Convert.DBNull;
            }
            #endregion IsZBedSTage2Null
            #region IsZBedSTage1Null

            public bool IsZBedSTage1Null() {
                return this.IsNull(this.tableLieferanten.ZBedSTage1Column);
            }
            
            public void SetZBedSTage1Null() {
                this[this.tableLieferanten.ZBedSTage1Column] = global::System.Convert.DBNull;
            }
            #endregion IsZBedSTage1Null
            #region IsZBedSSatz2Null

            public bool IsZBedSSatz2Null() {
                return this.IsNull(this.tableLieferanten.ZBedSSatz2Column);
            }
            
            public void SetZBedSSatz2Null() {
                this[this.tableLieferanten.ZBedSSatz2Column] = global::System.Convert.DBNull;
            }
            #endregion IsZBedSSatz2Null
            #region IsZBedSSatz1Null

            public bool IsZBedSSatz1Null() {
                return this.IsNull(this.tableLieferanten.ZBedSSatz1Column);
            }
            
            public void SetZBedSSatz1Null() {
                this[this.tableLieferanten.ZBedSSatz1Column] = global::System.Convert.DBNull;
            }
            #endregion IsZBedSSatz1Null
            #region IsZBedNettoNull

            public bool IsZBedNettoNull() {
                return this.IsNull(this.tableLieferanten.ZBedNettoColumn);
            }
            
            public void SetZBedNettoNull() {
                this[this.tableLieferanten.ZBedNettoColumn] = global::System.Convert.DBNull;
            }
            #endregion IsZBedNettoNull
            #region IsLieferEmailNull

            public bool IsLieferEmailNull() {
                return this.IsNull(this.tableLieferanten.LieferEmailColumn);
            }
            
            public void SetLieferEmailNull() {
                this[this.tableLieferanten.LieferEmailColumn] = global::System.Convert.DBNull;
            }
            #endregion IsLieferEmailNull
            #region IsLieferLandNull
            public bool IsLieferLandNull() {
                return this.IsNull(this.tableLieferanten.LieferLandColumn);
            }
            
            public void SetLieferLandNull() {
                this[this.tableLieferanten.LieferLandColumn] = global::System.Convert.DBNull;
            }
            #endregion IsLieferLandNull
            #region IsLieferPLZNull

            public bool IsLieferPLZNull() {
                return this.IsNull(this.tableLieferanten.LieferPLZColumn);
            }
            
            public void SetLieferPLZNull() {
                this[this.tableLieferanten.LieferPLZColumn] = global::System.Convert.DBNull;
            }
            #endregion IsLieferPLZNull
            #region IsLieferOrtNull
            public bool IsLieferOrtNull() {
                return this.IsNull(this.tableLieferanten.LieferOrtColumn);
            }
            
            public void SetLieferOrtNull() {
                this[this.tableLieferanten.LieferOrtColumn] = global::System.Convert.DBNull;
            }
            #endregion IsLieferOrtNull
            #region IsLieferStraßeNull

            public bool IsLieferStraßeNull() {
                return this.IsNull(this.tableLieferanten.LieferStraßeColumn);
            }
            
            public void SetLieferStraßeNull() {
                this[this.tableLieferanten.LieferStraßeColumn] = global::System.Convert.DBNull;
            }
            #endregion IsLieferStraßeNull
            #region IsLieferHausnummerNull

            public bool IsLieferHausnummerNull() {
                return this.IsNull(this.tableLieferanten.LieferHausnummerColumn);
            }
            
            public void SetLieferHausnummerNull() {
                this[this.tableLieferanten.LieferHausnummerColumn] = global::System.Convert.DBNull;
            }
            #endregion IsLieferHausnummerNull
            #region IsHausnummerNull

            public bool IsHausnummerNull() {
                return this.IsNull(this.tableLieferanten.HausnummerColumn);
            }
            public void SetHausnummerNull() {
                this[this.tableLieferanten.HausnummerColumn] = global::System.Convert.DBNull;
            }
            #endregion IsHausnummerNull
            #region IsMatchCodeNull
            public bool IsMatchCodeNull() {
                return this.IsNull(this.tableLieferanten.MatchCodeColumn);
            }
            
            public void SetMatchCodeNull() {
                this[this.tableLieferanten.MatchCodeColumn] = global::System.Convert.DBNull;
            }
            #endregion IsMatchCodeNull

            #region IsFracht_HausnummerNull
            public bool IsFracht_HausnummerNull() {
                return this.IsNull(this.tableLieferanten.Fracht_HausnummerColumn);
            }
            
            public void SetFracht_HausnummerNull() {
                this[this.tableLieferanten.Fracht_HausnummerColumn] = global::System.Convert.DBNull;
            }
            #endregion IsFracht_HausnummerNull
            #region IsFracht_PostleitzahlNull
            public bool IsFracht_PostleitzahlNull() {
                return this.IsNull(this.tableLieferanten.Fracht_PostleitzahlColumn);
            }
            
            public void SetFracht_PostleitzahlNull() {
                this[this.tableLieferanten.Fracht_PostleitzahlColumn] = global::System.Convert.DBNull;
            }
            #endregion IsFracht_PostleitzahlNull
            #region IsFrach_StraßeNull
            public bool IsFrach_StraßeNull() {
                return this.IsNull(this.tableLieferanten.Frach_StraßeColumn);
            }
            
            public void SetFrach_StraßeNull() {
                this[this.tableLieferanten.Frach_StraßeColumn] = global::System.Convert.DBNull;
            }
            #endregion IsFrach_StraßeNull
            #region IsLieferzeitNull

            public bool IsLieferzeitNull() {
                return this.IsNull(this.tableLieferanten.LieferzeitColumn);
            }
            
            public void SetLieferzeitNull() {
                this[this.tableLieferanten.LieferzeitColumn] = global::System.Convert.DBNull;
            }
            #endregion IsLieferzeitNull
            #region IsUSTNull

            public bool IsUSTNull() {
                return this.IsNull(this.tableLieferanten.USTColumn);
            }
            
            public void SetUSTNull() {
                this[this.tableLieferanten.USTColumn] = global::System.Convert.DBNull;
            }
            #endregion IsUSTNull
            #region IsSteuernummerNull

            public bool IsSteuernummerNull() {
                return this.IsNull(this.tableLieferanten.SteuernummerColumn);
            }
            
            public void SetSteuernummerNull() {
                this[this.tableLieferanten.SteuernummerColumn] = global::System.Convert.DBNull;
            }
            #endregion IsSteuernummerNull
            #region IsKostenstelleNull

            public bool IsKostenstelleNull() {
                return this.IsNull(this.tableLieferanten.KostenstelleColumn);
            }
            
            public void SetKostenstelleNull() {
                this[this.tableLieferanten.KostenstelleColumn] = global::System.Convert.DBNull;
            }
            #endregion IsKostenstelleNull
            #region IsBankSwiftNull

            public bool IsBankSwiftNull() {
                return this.IsNull(this.tableLieferanten.BankSwiftColumn);
            }
            
            public void SetBankSwiftNull() {
                this[this.tableLieferanten.BankSwiftColumn] = global::System.Convert.DBNull;
            }
            #endregion IsBankSwiftNull
            #region IsBanknameNull

            public bool IsBanknameNull() {
                return this.IsNull(this.tableLieferanten.BanknameColumn);
            }
            
            public void SetBanknameNull() {
                this[this.tableLieferanten.BanknameColumn] = global::System.Convert.DBNull;
            }
            #endregion IsBanknameNull
            #region IsIBANNull

            public bool IsIBANNull() {
                return this.IsNull(this.tableLieferanten.IBANColumn);
            }
            
            public void SetIBANNull() {
                this[this.tableLieferanten.IBANColumn] = global::System.Convert.DBNull;
            }
            #endregion IsIBANNull
            #region IsBLZNull

            public bool IsBLZNull() {
                return this.IsNull(this.tableLieferanten.BLZColumn);
            }
            
            public void SetBLZNull() {
                this[this.tableLieferanten.BLZColumn] = global::System.Convert.DBNull;
            }
            #endregion IsBLZNull
            #region IsEigeneNummerNull

            public bool IsEigeneNummerNull() {
                return this.IsNull(this.tableLieferanten.EigeneNummerColumn);
            }
            
            public void SetEigeneNummerNull() {
                this[this.tableLieferanten.EigeneNummerColumn] = global::System.Convert.DBNull;
            }
            #endregion IsEigeneNummerNull
            #region IsFirmenbezeichnung1Null

            public bool IsFirmenbezeichnung1Null() {
                return this.IsNull(this.tableLieferanten.Firmenbezeichnung1Column);
            }
            
            public void SetFirmenbezeichnung1Null() {
                this[this.tableLieferanten.Firmenbezeichnung1Column] = global::System.Convert.DBNull;
            }
            #endregion IsFirmenbezeichnung1Null
            #region IsFirmenbezeichnung2Null

            public bool IsFirmenbezeichnung2Null() {
                return this.IsNull(this.tableLieferanten.Firmenbezeichnung2Column);
            }
            
            public void SetFirmenbezeichnung2Null() {
                this[this.tableLieferanten.Firmenbezeichnung2Column] = global::System.Convert.DBNull;
            }
            #endregion IsFirmenbezeichnung2Null

            #region IsTelefonMobilVorwahlNull
            public bool IsTelefonMobilVorwahlNull() {
                return this.IsNull(this.tableLieferanten.TelefonMobilVorwahlColumn);
            }
            
            public void SetTelefonMobilVorwahlNull() {
                this[this.tableLieferanten.TelefonMobilVorwahlColumn] = global::System.Convert.DBNull;
            }
            #endregion IsTelefonMobilVorwahlNull

            #region IsTelefonMobilNull
            public bool IsTelefonMobilNull() {
                return this.IsNull(this.tableLieferanten.TelefonMobilColumn);
            }
            
            public void SetTelefonMobilNull() {
                this[this.tableLieferanten.TelefonMobilColumn] = global::System.Convert.DBNull;
            }
            #endregion IsTelefonMobilNull

            #region IsGruppeNull

            public bool IsGruppeNull() {
                return this.IsNull(this.tableLieferanten.GruppeColumn);
            }
            
            public void SetGruppeNull() {
                this[this.tableLieferanten.GruppeColumn] = global::System.Convert.DBNull;
            }
            #endregion IsGruppeNull
            #region IsAnsprechpartnerIDNull

            public bool IsAnsprechpartnerIDNull() {
                return this.IsNull(this.tableLieferanten.AnsprechpartnerIDColumn);
            }
            
            public void SetAnsprechpartnerIDNull() {
                this[this.tableLieferanten.AnsprechpartnerIDColumn] = global::System.Convert.DBNull;
            }
            #endregion IsAnsprechpartnerIDNull
            #region IsKreditlimitNull
            public bool IsKreditlimitNull() {
                return this.IsNull(this.tableLieferanten.KreditlimitColumn);
            }
            
            public void SetKreditlimitNull() {
                this[this.tableLieferanten.KreditlimitColumn] = global::System.Convert.DBNull;
            }
            #endregion IsKreditlimitNull
            #region IsMindestbestellwertNull
            public bool IsMindestbestellwertNull() {
                return this.IsNull(this.tableLieferanten.MindestbestellwertColumn);
            }
            
            public void SetMindestbestellwertNull() {
                this[this.tableLieferanten.MindestbestellwertColumn] = global::System.Convert.DBNull;
            }
            #endregion IsMindestbestellwertNull
            #region IsWährungNull

            public bool IsWährungNull() {
                return this.IsNull(this.tableLieferanten.WährungColumn);
            }
            
            public void SetWährungNull() {
                this[this.tableLieferanten.WährungColumn] = global::System.Convert.DBNull;
            }
            #endregion IsWährungNull
            #region IsLieferantennummerIDNull           
            public bool IsLieferantennummerIDNull() {
                return this.IsNull(this.tableLieferanten.LieferantennummerColumn);
            }
            
            public void SetLieferantennummerIDNull() {
                this[this.tableLieferanten.LieferantennummerColumn] = global::System.Convert.DBNull;
            }
            #endregion IsLieferantennummerIDNull
        }

        public partial class AnsprechpartnerRow : global::System.Data.DataRow {
            private AnsprechpartnerDataTable tableAnsprechpartner;

            internal AnsprechpartnerRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableAnsprechpartner = ((AnsprechpartnerDataTable)(this.Table));
            }

            #region Name
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Name\' in Tabelle \'Ansprechpartner\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.NameColumn] = value;
                }
            }
            #endregion Name
            #region Vorname
            public string Vorname {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.VornameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \'Vorname\' in Tabelle \'Ansprechpartner\' ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.VornameColumn] = value;
                }
            }
            #endregion Vorname
        }
    }
}

#pragma warning restore 1591
