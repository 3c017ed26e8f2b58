#pragma warning disable 1591

namespace Import.DataSetKlassen.WaWi {
    
    
    /// <summary>
    ///Stellt stark typisierte Datasets bereit.
    ///</summary>
    public partial class WaWiDataSet : global::System.Data.DataSet {
        
        /// <summary>
        ///Stellt stark typisierte DataRow-Auflistung bereit.
        ///</summary>
        public partial class AnsprechpartnerRow : global::System.Data.DataRow {
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Straße" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Straße {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.StraßeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Straße in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.StraßeColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Postleitzahl" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Postleitzahl {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.PostleitzahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Postleitzahl in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.PostleitzahlColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Ort" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Ort {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.OrtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Ort in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.OrtColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Land" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Land {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.LandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Land in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.LandColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Bundesland" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Bundesland {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.BundeslandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bundesland in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.BundeslandColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Telefon" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Telefon {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.TelefonColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Telefon in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.TelefonColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Handy" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Handy {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.HandyColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Handy in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.HandyColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Fax" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Fax {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.FaxColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Fax in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.FaxColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Geschäftspartnernummer" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Geschäftspartnernummer {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.GeschäftspartnernummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Geschäftspartnernummer in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.GeschäftspartnernummerColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Firmenbezeichnung1" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Firmenbezeichnung1 {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.Firmenbezeichnung1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Firmenbezeichnung1 in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.Firmenbezeichnung1Column] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Firmenbezeichnung2" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Firmenbezeichnung2 {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.Firmenbezeichnung2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Firmenbezeichnung2 in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.Firmenbezeichnung2Column] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Firmenbezeichnung3" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Firmenbezeichnung3 {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.Firmenbezeichnung3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Firmenbezeichnung3 in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.Firmenbezeichnung3Column] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "EMail" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string EMail {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.EMailColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte EMail in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.EMailColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Funktion" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Funktion {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.FunktionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Funktion in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.FunktionColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Notizen" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Notizen {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.NotizenColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Notizen in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.NotizenColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "MailingListe" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string MailingListe {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.MailingListeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte MailingListe in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.MailingListeColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "AnsprechpartnerID" vom Typ int bzw. legt diesen fest.
            ///</summary>
            public int AnsprechpartnerID {
                get {
                    try {
                        return ((int)(this[this.tableAnsprechpartner.AnsprechpartnerIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte AnsprechpartnerID in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.AnsprechpartnerIDColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Anrede" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Anrede {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.AnredeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Anrede in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.AnredeColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Handyvorwahl" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Handyvorwahl {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.HandyvorwahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Handyvorwahl in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.HandyvorwahlColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Telefonvorwahl" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Telefonvorwahl {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.TelefonvorwahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Telefonvorwahl in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.TelefonvorwahlColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Sprache" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Sprache {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.SpracheColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Sprache in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.SpracheColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Titel" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Titel {
                get {
                    try {
                        return ((string)(this[this.tableAnsprechpartner.TitelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Titel in Tabelle Ansprechpartner ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableAnsprechpartner.TitelColumn] = value;
                }
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Titel" in der DataRow NULL ist.
            ///</summary>
            public bool IsTitelNull() {
                return this.IsNull(this.tableAnsprechpartner.TitelColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Sprache" in der DataRow NULL ist.
            ///</summary>
            public bool IsSpracheNull() {
                return this.IsNull(this.tableAnsprechpartner.SpracheColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Telefonvorwahl" in der DataRow NULL ist.
            ///</summary>
            public bool IsTelefonvorwahlNull() {
                return this.IsNull(this.tableAnsprechpartner.TelefonvorwahlColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Handyvorwahl" in der DataRow NULL ist.
            ///</summary>
            public bool IsHandyvorwahlNull() {
                return this.IsNull(this.tableAnsprechpartner.HandyvorwahlColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Anrede" in der DataRow NULL ist.
            ///</summary>
            public bool IsAnredeNull() {
                return this.IsNull(this.tableAnsprechpartner.AnredeColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Notizen" in der DataRow NULL ist.
            ///</summary>
            public bool IsNotizenNull() {
                return this.IsNull(this.tableAnsprechpartner.NotizenColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "MailingListe" in der DataRow NULL ist.
            ///</summary>
            public bool IsMailingListeNull() {
                return this.IsNull(this.tableAnsprechpartner.MailingListeColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "AnsprechpartnerID" in der DataRow NULL ist.
            ///</summary>
            public bool IsAnsprechpartnerIDNull() {
                return this.IsNull(this.tableAnsprechpartner.AnsprechpartnerIDColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Funktion" in der DataRow NULL ist.
            ///</summary>
            public bool IsFunktionNull() {
                return this.IsNull(this.tableAnsprechpartner.FunktionColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "EMail" in der DataRow NULL ist.
            ///</summary>
            public bool IsEMailNull() {
                return this.IsNull(this.tableAnsprechpartner.EMailColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Firmenbezeichnung3" in der DataRow NULL ist.
            ///</summary>
            public bool IsFirmenbezeichnung3Null() {
                return this.IsNull(this.tableAnsprechpartner.Firmenbezeichnung3Column);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Firmenbezeichnung2" in der DataRow NULL ist.
            ///</summary>
            public bool IsFirmenbezeichnung2Null() {
                return this.IsNull(this.tableAnsprechpartner.Firmenbezeichnung2Column);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Firmenbezeichnung1" in der DataRow NULL ist.
            ///</summary>
            public bool IsFirmenbezeichnung1Null() {
                return this.IsNull(this.tableAnsprechpartner.Firmenbezeichnung1Column);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Geschäftspartnernummer" in der DataRow NULL ist.
            ///</summary>
            public bool IsGeschäftspartnernummerNull() {
                return this.IsNull(this.tableAnsprechpartner.GeschäftspartnernummerColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Fax" in der DataRow NULL ist.
            ///</summary>
            public bool IsFaxNull() {
                return this.IsNull(this.tableAnsprechpartner.FaxColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Handy" in der DataRow NULL ist.
            ///</summary>
            public bool IsHandyNull() {
                return this.IsNull(this.tableAnsprechpartner.HandyColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Telefon" in der DataRow NULL ist.
            ///</summary>
            public bool IsTelefonNull() {
                return this.IsNull(this.tableAnsprechpartner.TelefonColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Bundesland" in der DataRow NULL ist.
            ///</summary>
            public bool IsBundeslandNull() {
                return this.IsNull(this.tableAnsprechpartner.BundeslandColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Land" in der DataRow NULL ist.
            ///</summary>
            public bool IsLandNull() {
                return this.IsNull(this.tableAnsprechpartner.LandColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Ort" in der DataRow NULL ist.
            ///</summary>
            public bool IsOrtNull() {
                return this.IsNull(this.tableAnsprechpartner.OrtColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Postleitzahl" in der DataRow NULL ist.
            ///</summary>
            public bool IsPostleitzahlNull() {
                return this.IsNull(this.tableAnsprechpartner.PostleitzahlColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Straße" in der DataRow NULL ist.
            ///</summary>
            public bool IsStraßeNull() {
                return this.IsNull(this.tableAnsprechpartner.StraßeColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Vorname" in der DataRow NULL ist.
            ///</summary>
            public bool IsVornameNull() {
                return this.IsNull(this.tableAnsprechpartner.VornameColumn);
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Name" in der DataRow NULL ist.
            ///</summary>
            public bool IsNameNull() {
                return this.IsNull(this.tableAnsprechpartner.NameColumn);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Name" in der DataRow als NULL.
            ///</summary>
            public void SetNameNull() {
                this[this.tableAnsprechpartner.NameColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Vorname" in der DataRow als NULL.
            ///</summary>
            public void SetVornameNull() {
                this[this.tableAnsprechpartner.VornameColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Straße" in der DataRow als NULL.
            ///</summary>
            public void SetStraßeNull() {
                this[this.tableAnsprechpartner.StraßeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Postleitzahl" in der DataRow als NULL.
            ///</summary>
            public void SetPostleitzahlNull() {
                this[this.tableAnsprechpartner.PostleitzahlColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Ort" in der DataRow als NULL.
            ///</summary>
            public void SetOrtNull() {
                this[this.tableAnsprechpartner.OrtColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Land" in der DataRow als NULL.
            ///</summary>
            public void SetLandNull() {
                this[this.tableAnsprechpartner.LandColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Bundesland" in der DataRow als NULL.
            ///</summary>
            public void SetBundeslandNull() {
                this[this.tableAnsprechpartner.BundeslandColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Telefon" in der DataRow als NULL.
            ///</summary>
            public void SetTelefonNull() {
                this[this.tableAnsprechpartner.TelefonColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Handy" in der DataRow als NULL.
            ///</summary>
            public void SetHandyNull() {
                this[this.tableAnsprechpartner.HandyColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Fax" in der DataRow als NULL.
            ///</summary>
            public void SetFaxNull() {
                this[this.tableAnsprechpartner.FaxColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Geschäftspartnernummer" in der DataRow als NULL.
            ///</summary>
            public void SetGeschäftspartnernummerNull() {
                this[this.tableAnsprechpartner.GeschäftspartnernummerColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Firmenbezeichnung1" in der DataRow als NULL.
            ///</summary>
            public void SetFirmenbezeichnung1Null() {
                this[this.tableAnsprechpartner.Firmenbezeichnung1Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Firmenbezeichnung2" in der DataRow als NULL.
            ///</summary>
            public void SetFirmenbezeichnung2Null() {
                this[this.tableAnsprechpartner.Firmenbezeichnung2Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Firmenbezeichnung3" in der DataRow als NULL.
            ///</summary>
            public void SetFirmenbezeichnung3Null() {
                this[this.tableAnsprechpartner.Firmenbezeichnung3Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "EMail" in der DataRow als NULL.
            ///</summary>
            public void SetEMailNull() {
                this[this.tableAnsprechpartner.EMailColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Notizen" in der DataRow als NULL.
            ///</summary>
            public void SetNotizenNull() {
                this[this.tableAnsprechpartner.NotizenColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "MailingListe" in der DataRow als NULL.
            ///</summary>
            public void SetMailingListeNull() {
                this[this.tableAnsprechpartner.MailingListeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "AnsprechpartnerID" in der DataRow als NULL.
            ///</summary>
            public void SetAnsprechpartnerIDNull() {
                this[this.tableAnsprechpartner.AnsprechpartnerIDColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Anrede" in der DataRow als NULL.
            ///</summary>
            public void SetAnredeNull() {
                this[this.tableAnsprechpartner.AnredeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Titel" in der DataRow als NULL.
            ///</summary>
            public void SetTitelNull() {
                this[this.tableAnsprechpartner.TitelColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Sprache" in der DataRow als NULL.
            ///</summary>
            public void SetSpracheNull() {
                this[this.tableAnsprechpartner.SpracheColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Handyvorwahl" in der DataRow als NULL.
            ///</summary>
            public void SetHandyvorwahlNull() {
                this[this.tableAnsprechpartner.HandyvorwahlColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Telefonvorwahl" in der DataRow als NULL.
            ///</summary>
            public void SetTelefonvorwahlNull() {
                this[this.tableAnsprechpartner.TelefonvorwahlColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Stellt stark typisierte DataRow-Auflistung bereit.
        ///</summary>
        public partial class LieferantenkatalogRow : global::System.Data.DataRow {
            
            private LieferantenkatalogDataTable tableLieferantenkatalog;
            
            internal LieferantenkatalogRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableLieferantenkatalog = ((LieferantenkatalogDataTable)(this.Table));
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Lieferantennummer" vom Typ int bzw. legt diesen fest.
            ///</summary>
            public int Lieferantennummer {
                get {
                    try {
                        return ((int)(this[this.tableLieferantenkatalog.LieferantennummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Lieferantennummer in Tabelle Lieferantenkatalog ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.LieferantennummerColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Bestellnummer" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Bestellnummer {
                get {
                    try {
                        return ((string)(this[this.tableLieferantenkatalog.BestellnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bestellnummer in Tabelle Lieferantenkatalog ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.BestellnummerColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Matchcode" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Matchcode {
                get {
                    try {
                        return ((string)(this[this.tableLieferantenkatalog.MatchcodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Matchcode in Tabelle Lieferantenkatalog ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.MatchcodeColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Bezeichnung1" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Bezeichnung1 {
                get {
                    try {
                        return ((string)(this[this.tableLieferantenkatalog.Bezeichnung1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bezeichnung1 in Tabelle Lieferantenkatalog ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.Bezeichnung1Column] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Bezeichnung2" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Bezeichnung2 {
                get {
                    try {
                        return ((string)(this[this.tableLieferantenkatalog.Bezeichnung2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Bezeichnung2 in Tabelle Lieferantenkatalog ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.Bezeichnung2Column] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Rabatt" vom Typ decimal bzw. legt diesen fest.
            ///</summary>
            public decimal Rabatt {
                get {
                    try {
                        return ((decimal)(this[this.tableLieferantenkatalog.RabattColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Rabatt in Tabelle Lieferantenkatalog ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.RabattColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Einkaufspreis" vom Typ decimal bzw. legt diesen fest.
            ///</summary>
            public decimal Einkaufspreis {
                get {
                    try {
                        return ((decimal)(this[this.tableLieferantenkatalog.EinkaufspreisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Einkaufspreis in Tabelle Lieferantenkatalog ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.EinkaufspreisColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Einkaufspreis pro" vom Typ decimal bzw. legt diesen fest.
            ///</summary>
            public decimal Einkaufspreis_pro {
                get {
                    try {
                        return ((decimal)(this[this.tableLieferantenkatalog.Einkaufspreis_proColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Einkaufspreis pro in Tabelle Lieferantenkatalog ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.Einkaufspreis_proColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Einkaufspreis Einheit" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Einkaufspreis_Einheit {
                get {
                    try {
                        return ((string)(this[this.tableLieferantenkatalog.Einkaufspreis_EinheitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Einkaufspreis Einheit in Tabelle Lieferantenkatalog ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.Einkaufspreis_EinheitColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Einkaufspreis vom" vom Typ DateTime bzw. legt diesen fest.
            ///</summary>
            public System.DateTime Einkaufspreis_vom {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableLieferantenkatalog.Einkaufspreis_vomColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Einkaufspreis vom in Tabelle Lieferantenkatalog ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.Einkaufspreis_vomColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Einkaufspreis bis" vom Typ DateTime bzw. legt diesen fest.
            ///</summary>
            public System.DateTime Einkaufspreis_bis {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableLieferantenkatalog.Einkaufspreis_bisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Einkaufspreis bis in Tabelle Lieferantenkatalog ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.Einkaufspreis_bisColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Empfohlener Verkaufspreis" vom Typ decimal bzw. legt diesen fest.
            ///</summary>
            public decimal Empfohlener_Verkaufspreis {
                get {
                    try {
                        return ((decimal)(this[this.tableLieferantenkatalog.Empfohlener_VerkaufspreisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Empfohlener Verkaufspreis in Tabelle Lieferantenkatalog ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.Empfohlener_VerkaufspreisColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Garantie für Einkauf in Tagen" vom Typ int bzw. legt diesen fest.
            ///</summary>
            public int Garantie_für_Einkauf_in_Tagen {
                get {
                    try {
                        return ((int)(this[this.tableLieferantenkatalog.Garantie_für_Einkauf_in_TagenColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Garantie für Einkauf in Tagen in Tabelle Lieferantenkatalog " +
                                "ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.Garantie_für_Einkauf_in_TagenColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Lieferfrist" vom Typ int bzw. legt diesen fest.
            ///</summary>
            public int Lieferfrist {
                get {
                    try {
                        return ((int)(this[this.tableLieferantenkatalog.LieferfristColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Lieferfrist in Tabelle Lieferantenkatalog ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.LieferfristColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Barcode" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Barcode {
                get {
                    try {
                        return ((string)(this[this.tableLieferantenkatalog.BarcodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Barcode in Tabelle Lieferantenkatalog ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.BarcodeColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Herstellerartikelnummer" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Herstellerartikelnummer {
                get {
                    try {
                        return ((string)(this[this.tableLieferantenkatalog.HerstellerartikelnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Herstellerartikelnummer in Tabelle Lieferantenkatalog ist D" +
                                "BNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.HerstellerartikelnummerColumn] = value;
                }
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "Hersteller" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Hersteller {
                get {
                    try {
                        return ((string)(this[this.tableLieferantenkatalog.HerstellerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Hersteller in Tabelle Lieferantenkatalog ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableLieferantenkatalog.HerstellerColumn] = value;
                }
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Lieferantennummer" in der DataRow NULL ist.
            ///</summary>
            public bool IsLieferantennummerNull() {
                return this.IsNull(this.tableLieferantenkatalog.LieferantennummerColumn);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Lieferantennummer" in der DataRow als NULL.
            ///</summary>
            public void SetLieferantennummerNull() {
                this[this.tableLieferantenkatalog.LieferantennummerColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Bestellnummer" in der DataRow NULL ist.
            ///</summary>
            public bool IsBestellnummerNull() {
                return this.IsNull(this.tableLieferantenkatalog.BestellnummerColumn);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Bestellnummer" in der DataRow als NULL.
            ///</summary>
            public void SetBestellnummerNull() {
                this[this.tableLieferantenkatalog.BestellnummerColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Matchcode" in der DataRow NULL ist.
            ///</summary>
            public bool IsMatchcodeNull() {
                return this.IsNull(this.tableLieferantenkatalog.MatchcodeColumn);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Matchcode" in der DataRow als NULL.
            ///</summary>
            public void SetMatchcodeNull() {
                this[this.tableLieferantenkatalog.MatchcodeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Bezeichnung1" in der DataRow NULL ist.
            ///</summary>
            public bool IsBezeichnung1Null() {
                return this.IsNull(this.tableLieferantenkatalog.Bezeichnung1Column);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Bezeichnung1" in der DataRow als NULL.
            ///</summary>
            public void SetBezeichnung1Null() {
                this[this.tableLieferantenkatalog.Bezeichnung1Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Bezeichnung2" in der DataRow NULL ist.
            ///</summary>
            public bool IsBezeichnung2Null() {
                return this.IsNull(this.tableLieferantenkatalog.Bezeichnung2Column);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Bezeichnung2" in der DataRow als NULL.
            ///</summary>
            public void SetBezeichnung2Null() {
                this[this.tableLieferantenkatalog.Bezeichnung2Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Rabatt" in der DataRow NULL ist.
            ///</summary>
            public bool IsRabattNull() {
                return this.IsNull(this.tableLieferantenkatalog.RabattColumn);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Rabatt" in der DataRow als NULL.
            ///</summary>
            public void SetRabattNull() {
                this[this.tableLieferantenkatalog.RabattColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Einkaufspreis" in der DataRow NULL ist.
            ///</summary>
            public bool IsEinkaufspreisNull() {
                return this.IsNull(this.tableLieferantenkatalog.EinkaufspreisColumn);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Einkaufspreis" in der DataRow als NULL.
            ///</summary>
            public void SetEinkaufspreisNull() {
                this[this.tableLieferantenkatalog.EinkaufspreisColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Einkaufspreis pro" in der DataRow NULL ist.
            ///</summary>
            public bool IsEinkaufspreis_proNull() {
                return this.IsNull(this.tableLieferantenkatalog.Einkaufspreis_proColumn);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Einkaufspreis pro" in der DataRow als NULL.
            ///</summary>
            public void SetEinkaufspreis_proNull() {
                this[this.tableLieferantenkatalog.Einkaufspreis_proColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Einkaufspreis Einheit" in der DataRow NULL ist.
            ///</summary>
            public bool IsEinkaufspreis_EinheitNull() {
                return this.IsNull(this.tableLieferantenkatalog.Einkaufspreis_EinheitColumn);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Einkaufspreis Einheit" in der DataRow als NULL.
            ///</summary>
            public void SetEinkaufspreis_EinheitNull() {
                this[this.tableLieferantenkatalog.Einkaufspreis_EinheitColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Einkaufspreis vom" in der DataRow NULL ist.
            ///</summary>
            public bool IsEinkaufspreis_vomNull() {
                return this.IsNull(this.tableLieferantenkatalog.Einkaufspreis_vomColumn);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Einkaufspreis vom" in der DataRow als NULL.
            ///</summary>
            public void SetEinkaufspreis_vomNull() {
                this[this.tableLieferantenkatalog.Einkaufspreis_vomColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Einkaufspreis bis" in der DataRow NULL ist.
            ///</summary>
            public bool IsEinkaufspreis_bisNull() {
                return this.IsNull(this.tableLieferantenkatalog.Einkaufspreis_bisColumn);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Einkaufspreis bis" in der DataRow als NULL.
            ///</summary>
            public void SetEinkaufspreis_bisNull() {
                this[this.tableLieferantenkatalog.Einkaufspreis_bisColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Empfohlener Verkaufspreis" in der DataRow NULL ist.
            ///</summary>
            public bool IsEmpfohlener_VerkaufspreisNull() {
                return this.IsNull(this.tableLieferantenkatalog.Empfohlener_VerkaufspreisColumn);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Empfohlener Verkaufspreis" in der DataRow als NULL.
            ///</summary>
            public void SetEmpfohlener_VerkaufspreisNull() {
                this[this.tableLieferantenkatalog.Empfohlener_VerkaufspreisColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Garantie für Einkauf in Tagen" in der DataRow NULL ist.
            ///</summary>
            public bool IsGarantie_für_Einkauf_in_TagenNull() {
                return this.IsNull(this.tableLieferantenkatalog.Garantie_für_Einkauf_in_TagenColumn);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Garantie für Einkauf in Tagen" in der DataRow als NULL.
            ///</summary>
            public void SetGarantie_für_Einkauf_in_TagenNull() {
                this[this.tableLieferantenkatalog.Garantie_für_Einkauf_in_TagenColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Lieferfrist" in der DataRow NULL ist.
            ///</summary>
            public bool IsLieferfristNull() {
                return this.IsNull(this.tableLieferantenkatalog.LieferfristColumn);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Lieferfrist" in der DataRow als NULL.
            ///</summary>
            public void SetLieferfristNull() {
                this[this.tableLieferantenkatalog.LieferfristColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Barcode" in der DataRow NULL ist.
            ///</summary>
            public bool IsBarcodeNull() {
                return this.IsNull(this.tableLieferantenkatalog.BarcodeColumn);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Barcode" in der DataRow als NULL.
            ///</summary>
            public void SetBarcodeNull() {
                this[this.tableLieferantenkatalog.BarcodeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Herstellerartikelnummer" in der DataRow NULL ist.
            ///</summary>
            public bool IsHerstellerartikelnummerNull() {
                return this.IsNull(this.tableLieferantenkatalog.HerstellerartikelnummerColumn);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Herstellerartikelnummer" in der DataRow als NULL.
            ///</summary>
            public void SetHerstellerartikelnummerNull() {
                this[this.tableLieferantenkatalog.HerstellerartikelnummerColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            ///Indiziert, ob der Wert von Spalte "Hersteller" in der DataRow NULL ist.
            ///</summary>
            public bool IsHerstellerNull() {
                return this.IsNull(this.tableLieferantenkatalog.HerstellerColumn);
            }
            
            /// <summary>
            ///Definiert den Wert von Spalte "Hersteller" in der DataRow als NULL.
            ///</summary>
            public void SetHerstellerNull() {
                this[this.tableLieferantenkatalog.HerstellerColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Stellt stark typisierte DataRow-Auflistung bereit.
        ///</summary>
        public partial class BankverbindungenGPRow : global::System.Data.DataRow {
            
            private BankverbindungenGPDataTable tableBankverbindungenGP;
            
            internal BankverbindungenGPRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableBankverbindungenGP = ((BankverbindungenGPDataTable)(this.Table));
            }
            
            /// <summary>
            ///Empfängt den Wert der Spalte "GeschäftspartnerNr" vom Typ int bzw. legt diesen fest.
            ///</summary>
            public int GeschäftspartnerNr {
                get {
                    try {
                        return ((int)(this[this.tableBankverbindungenGP.GeschäftspartnerNrColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte GeschäftspartnerNr in Tabelle Belege ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableBankverbindungenGP.GeschäftspartnerNrColumn] = value;
                }
            }

            /// <summary>
            ///Empfängt den Wert der Spalte "Kontonummer" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string Kontonummer
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableBankverbindungenGP.KontonummerColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Kontonummer in Tabelle Belege ist DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableBankverbindungenGP.KontonummerColumn] = value;
                }
            }

            /// <summary>
            ///Empfängt den Wert der Spalte "BLZ" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string BLZ
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableBankverbindungenGP.BLZColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte BLZ in Tabelle Belege ist DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableBankverbindungenGP.BLZColumn] = value;
                }
            }

            /// <summary>
            ///Empfängt den Wert der Spalte "IBAN" vom Typ string bzw. legt diesen fest.
            ///</summary>
            public string IBAN
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableBankverbindungenGP.IBANColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte IBAN in Tabelle Belege ist DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableBankverbindungenGP.IBANColumn] = value;
                }
            }

            /// <summary>
            ///Indiziert, ob der Wert von Spalte "GeschäftspartnerNr" in der DataRow NULL ist.
            ///</summary>
            public bool IsGeschäftspartnerNrNull()
            {
                return this.IsNull(this.tableBankverbindungenGP.GeschäftspartnerNrColumn);
            }

            /// <summary>
            ///Definiert den Wert von Spalte "GeschäftspartnerNr" in der DataRow als NULL.
            ///</summary>
            public void SetGeschäftspartnerNrNull()
            {
                this[this.tableBankverbindungenGP.GeschäftspartnerNrColumn] = global::System.Convert.DBNull;
            }
        }
    }
}

#pragma warning restore 1591
