namespace Import.DataSetKlassen.WaWi {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class WaWiDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class KatalogartikelpreiseRow : global::System.Data.DataRow {
            public string KostenProHalbePalette1 {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.KostenProHalbePalette1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenProHalbePalette1 in Tabelle Katalogartikelpreise" +
                                " ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.KostenProHalbePalette1Column] = value;
                }
            }
            
            public string KostenProHalbePalette1Bis {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.KostenProHalbePalette1BisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenProHalbePalette1Bis in Tabelle Katalogartikelpreise" +
                                " ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.KostenProHalbePalette1BisColumn] = value;
                }
            }
            
            public string KostenProEinzelplatte1 {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.KostenProEinzelplatte1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenProEinzelplatte1 in Tabelle Katalogartikelpreise" +
                                " ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.KostenProEinzelplatte1Column] = value;
                }
            }
            
            public string KostenProPalette2 {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.KostenProPalette2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenProPalette2 in Tabelle Katalogartikelpreise ist D" +
                                "BNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.KostenProPalette2Column] = value;
                }
            }
            
            public string KostenProPalette2Bis {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.KostenProPalette2BisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenProPalette2Bis in Tabelle Katalogartikelpreise " +
                                "ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.KostenProPalette2BisColumn] = value;
                }
            }
            
            public string KostenProHalbePalette2 {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.KostenProHalbePalette2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenProHalbePalette2 in Tabelle Katalogartikelpreise" +
                                " ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.KostenProHalbePalette2Column] = value;
                }
            }
            
            public string KostenProHalbePalette2Bis {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.KostenProHalbePalette2BisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenProHalbePalette2Bis in Tabelle Katalogartikelpreise" +
                                " ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.KostenProHalbePalette2BisColumn] = value;
                }
            }
            
            public string KostenProEinzelplatte2 {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.KostenProEinzelplatte2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenProEinzelplatte2 in Tabelle Katalogartikelpreise" +
                                " ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.KostenProEinzelplatte2Column] = value;
                }
            }
            
            public string KostenProPalette3 {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.KostenProPalette3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenProPalette3 in Tabelle Katalogartikelpreise ist D" +
                                "BNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.KostenProPalette3Column] = value;
                }
            }
            
            public string KostenProPalette3Bis {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.KostenProPalette3BisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenProPalette3Bis in Tabelle Katalogartikelpreise " +
                                "ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.KostenProPalette3BisColumn] = value;
                }
            }
            
            public string KostenProHalbePalette3 {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.KostenProHalbePalette3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenProHalbePalette3 in Tabelle Katalogartikelpreise" +
                                " ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.KostenProHalbePalette3Column] = value;
                }
            }
            
            public string KostenProHalbePalette3Bis {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.KostenProHalbePalette3BisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenProHalbePalette3Bis in Tabelle Katalogartikelpreise" +
                                " ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.KostenProHalbePalette3BisColumn] = value;
                }
            }
            
            public string KostenProEinzelplatte3 {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.KostenProEinzelplatte3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte KostenProEinzelplatte3 in Tabelle Katalogartikelpreise" +
                                " ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.KostenProEinzelplatte3Column] = value;
                }
            }
            
            public string LieferantenNummer {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.LieferantenNummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte LieferantenNummer in Tabelle Katalogartikelpreise ist" +
                                " DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.LieferantenNummerColumn] = value;
                }
            }
            
            public string Kategorie1 {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.Kategorie1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Kategorie1 in Tabelle Katalogartikelpreise ist DBNull" +
                                ".", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.Kategorie1Column] = value;
                }
            }
            
            public string Kategorie2 {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.Kategorie2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Kategorie2 in Tabelle Katalogartikelpreise ist DBNull" +
                                ".", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.Kategorie2Column] = value;
                }
            }
            
            public string Kategorie3 {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelpreise.Kategorie3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte Kategorie3 in Tabelle Katalogartikelpreise ist DBNull" +
                                ".", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelpreise.Kategorie3Column] = value;
                }
            }
            
            public bool IsStärkeNull() {
                return this.IsNull(this.tableKatalogartikelpreise.StärkeColumn);
            }
            
            public void SetStärkeNull() {
                this[this.tableKatalogartikelpreise.StärkeColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsPlattenProPaletteNull() {
                return this.IsNull(this.tableKatalogartikelpreise.PlattenProPaletteColumn);
            }
            
            public void SetPlattenProPaletteNull() {
                this[this.tableKatalogartikelpreise.PlattenProPaletteColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenProPalette1Null() {
                return this.IsNull(this.tableKatalogartikelpreise.KostenProPalette1Column);
            }
            
            public void SetKostenProPalette1Null() {
                this[this.tableKatalogartikelpreise.KostenProPalette1Column] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenProPalette1BisNull() {
                return this.IsNull(this.tableKatalogartikelpreise.KostenProPalette1BisColumn);
            }
            
            public void SetKostenProPalette1BisNull() {
                this[this.tableKatalogartikelpreise.KostenProPalette1BisColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenProHalbePalette1Null() {
                return this.IsNull(this.tableKatalogartikelpreise.KostenProHalbePalette1Column);
            }
            
            public void SetKostenProHalbePalette1Null() {
                this[this.tableKatalogartikelpreise.KostenProHalbePalette1Column] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenProHalbePalette1BisNull() {
                return this.IsNull(this.tableKatalogartikelpreise.KostenProHalbePalette1BisColumn);
            }
            
            public void SetKostenProHalbePalette1BisNull() {
                this[this.tableKatalogartikelpreise.KostenProHalbePalette1BisColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenProEinzelplatte1Null() {
                return this.IsNull(this.tableKatalogartikelpreise.KostenProEinzelplatte1Column);
            }
            
            public void SetKostenProEinzelplatte1Null() {
                this[this.tableKatalogartikelpreise.KostenProEinzelplatte1Column] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenProPalette2Null() {
                return this.IsNull(this.tableKatalogartikelpreise.KostenProPalette2Column);
            }
            
            public void SetKostenProPalette2Null() {
                this[this.tableKatalogartikelpreise.KostenProPalette2Column] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenProPalette2BisNull() {
                return this.IsNull(this.tableKatalogartikelpreise.KostenProPalette2BisColumn);
            }
            
            public void SetKostenProPalette2BisNull() {
                this[this.tableKatalogartikelpreise.KostenProPalette2BisColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenProHalbePalette2Null() {
                return this.IsNull(this.tableKatalogartikelpreise.KostenProHalbePalette2Column);
            }
            
            public void SetKostenProHalbePalette2Null() {
                this[this.tableKatalogartikelpreise.KostenProHalbePalette2Column] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenProHalbePalette2BisNull() {
                return this.IsNull(this.tableKatalogartikelpreise.KostenProHalbePalette2BisColumn);
            }
            
            public void SetKostenProHalbePalette2BisNull() {
                this[this.tableKatalogartikelpreise.KostenProHalbePalette2BisColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenProEinzelplatte2Null() {
                return this.IsNull(this.tableKatalogartikelpreise.KostenProEinzelplatte2Column);
            }
            
            public void SetKostenProEinzelplatte2Null() {
                this[this.tableKatalogartikelpreise.KostenProEinzelplatte2Column] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenProPalette3Null() {
                return this.IsNull(this.tableKatalogartikelpreise.KostenProPalette3Column);
            }
            
            public void SetKostenProPalette3Null() {
                this[this.tableKatalogartikelpreise.KostenProPalette3Column] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenProPalette3BisNull() {
                return this.IsNull(this.tableKatalogartikelpreise.KostenProPalette3BisColumn);
            }
            
            public void SetKostenProPalette3BisNull() {
                this[this.tableKatalogartikelpreise.KostenProPalette3BisColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenProHalbePalette3Null() {
                return this.IsNull(this.tableKatalogartikelpreise.KostenProHalbePalette3Column);
            }
            
            public void SetKostenProHalbePalette3Null() {
                this[this.tableKatalogartikelpreise.KostenProHalbePalette3Column] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenProHalbePalette3BisNull() {
                return this.IsNull(this.tableKatalogartikelpreise.KostenProHalbePalette3BisColumn);
            }
            
            public void SetKostenProHalbePalette3BisNull() {
                this[this.tableKatalogartikelpreise.KostenProHalbePalette3BisColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenProEinzelplatte3Null() {
                return this.IsNull(this.tableKatalogartikelpreise.KostenProEinzelplatte3Column);
            }
            
            public void SetKostenProEinzelplatte3Null() {
                this[this.tableKatalogartikelpreise.KostenProEinzelplatte3Column] = global::System.Convert.DBNull;
            }
            
            public bool IsLieferantenNummerNull() {
                return this.IsNull(this.tableKatalogartikelpreise.LieferantenNummerColumn);
            }
            
            public void SetLieferantenNummerNull() {
                this[this.tableKatalogartikelpreise.LieferantenNummerColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsKategorie1Null() {
                return this.IsNull(this.tableKatalogartikelpreise.Kategorie1Column);
            }
            
            public void SetKategorie1Null() {
                this[this.tableKatalogartikelpreise.Kategorie1Column] = global::System.Convert.DBNull;
            }
            
            public bool IsKategorie2Null() {
                return this.IsNull(this.tableKatalogartikelpreise.Kategorie2Column);
            }
            
            public void SetKategorie2Null() {
                this[this.tableKatalogartikelpreise.Kategorie2Column] = global::System.Convert.DBNull;
            }
            
            public bool IsKategorie3Null() {
                return this.IsNull(this.tableKatalogartikelpreise.Kategorie3Column);
            }
            
            public void SetKategorie3Null() {
                this[this.tableKatalogartikelpreise.Kategorie3Column] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class KundenRowChangeEvent : global::System.EventArgs {
            
            private KundenRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public KundenRowChangeEvent(KundenRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public KundenRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class ArtikelRowChangeEvent : global::System.EventArgs {
            
            private ArtikelRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public ArtikelRowChangeEvent(ArtikelRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public ArtikelRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class ArtikeltextRowChangeEvent : global::System.EventArgs {
            
            private ArtikeltextRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public ArtikeltextRowChangeEvent(ArtikeltextRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public ArtikeltextRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class LagerRowChangeEvent : global::System.EventArgs {
            
            private LagerRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public LagerRowChangeEvent(LagerRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public LagerRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class LieferantenRowChangeEvent : global::System.EventArgs {
            
            private LieferantenRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public LieferantenRowChangeEvent(LieferantenRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public LieferantenRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class FolgeartikelRowChangeEvent : global::System.EventArgs {
            
            private FolgeartikelRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public FolgeartikelRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
            
            public FolgeartikelRowChangeEvent(FolgeartikelRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class AnsprechpartnerRowChangeEvent : global::System.EventArgs {
            
            private AnsprechpartnerRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public AnsprechpartnerRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
            
            public AnsprechpartnerRowChangeEvent(AnsprechpartnerRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class LieferantenkatalogRowChangeEvent : global::System.EventArgs {
            
            private LieferantenkatalogRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public LieferantenkatalogRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
            
            public LieferantenkatalogRowChangeEvent(LieferantenkatalogRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class BankverbindungenGPRowChangeEvent : global::System.EventArgs {
            
            private BankverbindungenGPRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public BankverbindungenGPRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
            
            public BankverbindungenGPRowChangeEvent(BankverbindungenGPRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class BelegeRowChangeEvent : global::System.EventArgs {
            
            private BelegeRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public BelegeRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
            
            public BelegeRowChangeEvent(BelegeRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class BelegpositionenRowChangeEvent : global::System.EventArgs {
            
            private BelegpositionenRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public BelegpositionenRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
            
            public BelegpositionenRowChangeEvent(BelegpositionenRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class ProjekteRowChangeEvent : global::System.EventArgs {
            
            private ProjekteRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public ProjekteRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
            
            public ProjekteRowChangeEvent(ProjekteRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class StücklistenRowChangeEvent : global::System.EventArgs {
            
            private StücklistenRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public StücklistenRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
            
            public StücklistenRowChangeEvent(StücklistenRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class StücklistenPositionenRowChangeEvent : global::System.EventArgs {
            
            private StücklistenPositionenRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public StücklistenPositionenRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
            
            public StücklistenPositionenRowChangeEvent(StücklistenPositionenRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class KatalogartikelStücklistenPositionenRowChangeEvent : global::System.EventArgs {
            
            private KatalogartikelStücklistenPositionenRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public KatalogartikelStücklistenPositionenRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
            
            public KatalogartikelStücklistenPositionenRowChangeEvent(KatalogartikelStücklistenPositionenRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class ArtikelpreiseRowChangeEvent : global::System.EventArgs {
            
            private ArtikelpreiseRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public ArtikelpreiseRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
            
            public ArtikelpreiseRowChangeEvent(ArtikelpreiseRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class KatalogartikelpreiseRowChangeEvent : global::System.EventArgs {
            
            private KatalogartikelpreiseRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public KatalogartikelpreiseRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
            
            public KatalogartikelpreiseRowChangeEvent(KatalogartikelpreiseRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class KatalogartikelRowChangeEvent : global::System.EventArgs {
            
            private KatalogartikelRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            
            public KatalogartikelRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
            
            public KatalogartikelRowChangeEvent(KatalogartikelRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
        /// <summary>
        ///Represents the method that will handle the <see cref="AnsprechpartnerRowChanged"/> event.
        ///</summary>
        public delegate void AnsprechpartnerRowChangeEventHandler(object sender, AnsprechpartnerRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="ArtikelRowChanged"/> event.
        ///</summary>
        public delegate void ArtikelRowChangeEventHandler(object sender, ArtikelRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="ArtikelpreiseRowChanged"/> event.
        ///</summary>
        public delegate void ArtikelpreiseRowChangeEventHandler(object sender, ArtikelpreiseRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="ArtikeltextRowChanged"/> event.
        ///</summary>
        public delegate void ArtikeltextRowChangeEventHandler(object sender, ArtikeltextRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="BankverbindungenGPRowChanged"/> event.
        ///</summary>
        public delegate void BankverbindungenGPRowChangeEventHandler(object sender, BankverbindungenGPRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="BelegeRowChanged"/> event.
        ///</summary>
        public delegate void BelegeRowChangeEventHandler(object sender, BelegeRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="BelegpositionenRowChanged"/> event.
        ///</summary>
        public delegate void BelegpositionenRowChangeEventHandler(object sender, BelegpositionenRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="FolgeartikelRowChanged"/> event.
        ///</summary>
        public delegate void FolgeartikelRowChangeEventHandler(object sender, FolgeartikelRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="KatalogartikelRowChanged"/> event.
        ///</summary>
        public delegate void KatalogartikelRowChangeEventHandler(object sender, KatalogartikelRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="KatalogartikelStücklistenPositionenRowChanged"/> event.
        ///</summary>
        public delegate void KatalogartikelStücklistenPositionenRowChangeEventHandler(object sender, KatalogartikelStücklistenPositionenRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="KatalogartikelpreiseRowChanged"/> event.
        ///</summary>
        public delegate void KatalogartikelpreiseRowChangeEventHandler(object sender, KatalogartikelpreiseRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="KundenRowChanged"/> event.
        ///</summary>
        public delegate void KundenRowChangeEventHandler(object sender, KundenRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="LagerRowChanged"/> event.
        ///</summary>
        public delegate void LagerRowChangeEventHandler(object sender, LagerRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="LieferantenRowChanged"/> event.
        ///</summary>
        public delegate void LieferantenRowChangeEventHandler(object sender, LieferantenRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="LieferantenkatalogRowChanged"/> event.
        ///</summary>
        public delegate void LieferantenkatalogRowChangeEventHandler(object sender, LieferantenkatalogRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="ProjekteRowChanged"/> event.
        ///</summary>
        public delegate void ProjekteRowChangeEventHandler(object sender, ProjekteRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="StücklistenPositionenRowChanged"/> event.
        ///</summary>
        public delegate void StücklistenPositionenRowChangeEventHandler(object sender, StücklistenPositionenRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that will handle the <see cref="StücklistenRowChanged"/> event.
        ///</summary>
        public delegate void StücklistenRowChangeEventHandler(object sender, StücklistenRowChangeEvent e);
    }
}
#pragma warning restore 1591
