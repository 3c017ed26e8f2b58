#pragma warning disable 1591

namespace Import.DataSetKlassen.WaWi {
    
    
    public partial class WaWiDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class ProjekteRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Returns the cell as a string. If the cell holds DBNull, IsProjektnummerNull returns
            /// true and this getter throws a StrongTypingException instead of returning null.
            /// Callers that may meet empty numbers must test first.
            /// </summary>
            public string Projektnummer {
                get {
                    try {
                        // This is a reference cast on the boxed cell value: a stored string
                        // passes, but DBNull.Value is not a string, so the cast raises
                        // InvalidCastException.
                        return ((string)(this[this.tableProjekte.ProjektnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // The original InvalidCastException is passed on as the inner exception,
                        // so callers who unwrap the StrongTypingException still see the failed
                        // cast.
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Projektnummer\" in Tabelle \"Projekte\" ist DBNull.", e);
                    }
                }
                set {
                    // Writing through the DataRow indexer runs the table's own column checks and
                    // raises its ColumnChanging and ColumnChanged events. It throws if the column
                    // is read-only or if a constraint on the table rejects the value.
                    this[this.tableProjekte.ProjektnummerColumn] = value;
                }
            }
            
            /// <summary>
            /// DateTime is a value type, so the getter has no null to return. A DBNull cell can
            /// only be reported by throwing, and code that treats the start date as optional must
            /// call IsStart_des_ProjektesNull first.
            /// </summary>
            public System.DateTime Start_des_Projektes {
                get {
                    try {
                        // Unboxing to DateTime succeeds only when the stored object is a boxed
                        // DateTime. DBNull.Value fails here and ends in the catch below.
                        return ((global::System.DateTime)(this[this.tableProjekte.Start_des_ProjektesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Start des Projektes\" in Tabelle \"Projekte\" ist DBNull.", e);
                    }
                }
                // The value is boxed into the cell as given. Its Kind and time-of-day part are
                // kept and are not normalised here.
                set {
                    this[this.tableProjekte.Start_des_ProjektesColumn] = value;
                }
            }
            
            /// <summary>
            /// The start and end cells are separate. Nothing in this row checks that the end lies
            /// after the start, so a row can hold an end without a start, or an end that lies
            /// before its start.
            /// </summary>
            public System.DateTime Ende_des_Projektes {
                get {
                    try {
                        // Same unboxing as the start date: only a boxed DateTime is read, and
                        // DBNull ends in the catch.
                        return ((global::System.DateTime)(this[this.tableProjekte.Ende_des_ProjektesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Ende des Projektes\" in Tabelle \"Projekte\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableProjekte.Ende_des_ProjektesColumn] = value;
                }
            }
            
            /// <summary>
            /// The odd property name stands for the column the exception message calls "Bearbeiter
            /// (Personalnummer)". The value is a string, so the number is returned exactly as it is
            /// stored, with no conversion.
            /// </summary>
            public string _Bearbeiter__Personalnummer_ {
                get {
                    try {
                        return ((string)(this[this.tableProjekte._Bearbeiter__Personalnummer_Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // The message is built from two literals joined with an empty string. The
                        // join leaves the text unchanged and the message stays one sentence.
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Bearbeiter (Personalnummer)\" in Tabelle \"Projekte\" ist DBNull." +
                                "", e);
                    }
                }
                set {
                    // Writing a personnel number here does not check it against any other table in
                    // this code. Any string the column accepts is stored.
                    this[this.tableProjekte._Bearbeiter__Personalnummer_Column] = value;
                }
            }
            
            /// <summary>
            /// Bezeichnung appears in all four row types. Each version reads its own table's
            /// column, so the same property name yields values from different tables depending on
            /// the row type.
            /// </summary>
            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableProjekte.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Bezeichnung\" in Tabelle \"Projekte\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableProjekte.BezeichnungColumn] = value;
                }
            }
            
            /// <summary>
            /// Beschreibung follows the same read, cast and rethrow steps as Bezeichnung, but on
            /// its own column. Test IsBeschreibungNull before reading when the description may be
            /// absent.
            /// </summary>
            public string Beschreibung {
                get {
                    try {
                        return ((string)(this[this.tableProjekte.BeschreibungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Beschreibung\" in Tabelle \"Projekte\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableProjekte.BeschreibungColumn] = value;
                }
            }
            
            /// <summary>
            /// Returned as decimal, so fractional targets such as 7.5 hours keep their exact value.
            /// A DBNull cell throws rather than reading as 0, so a missing target and a target of
            /// zero stay distinguishable through IsSollstundenNull.
            /// </summary>
            public decimal Sollstunden {
                get {
                    try {
                        // The unboxing requires a boxed decimal in the cell. A DBNull cell makes
                        // the cast fail here.
                        return ((decimal)(this[this.tableProjekte.SollstundenColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Sollstunden\" in Tabelle \"Projekte\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableProjekte.SollstundenColumn] = value;
                }
            }
            
            /// <summary>
            /// Status is a free string. This property enforces no list of allowed values, so any
            /// text the column accepts can be read back and written.
            /// </summary>
            public string Status {
                get {
                    try {
                        return ((string)(this[this.tableProjekte.StatusColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Status\" in Tabelle \"Projekte\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableProjekte.StatusColumn] = value;
                }
            }
            
            /// <summary>
            /// Text is read and written like the other string columns of this row. An empty cell
            /// throws on read, so pair it with IsTextNull.
            /// </summary>
            public string Text {
                get {
                    try {
                        return ((string)(this[this.tableProjekte.TextColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Text\" in Tabelle \"Projekte\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableProjekte.TextColumn] = value;
                }
            }
            
            /// <summary>
            /// DataRow.IsNull reads the current version of the cell and returns true only for
            /// DBNull. This is the check to run before the getter, which would throw on the same
            /// cell.
            /// </summary>
            public bool IsProjektnummerNull() {
                return this.IsNull(this.tableProjekte.ProjektnummerColumn);
            }
            
            /// <summary>
            /// Convert.DBNull is the same object as DBNull.Value. Storing it is how these rows mark
            /// a cell as empty. If the column disallows DBNull, the assignment throws through the
            /// indexer's usual checks.
            /// </summary>
            public void SetProjektnummerNull() {
                this[this.tableProjekte.ProjektnummerColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Call this before reading Start_des_Projektes. The getter has no null result to fall
            /// back on, so this test is the only way to read an optional start date without an
            /// exception.
            /// </summary>
            public bool IsStart_des_ProjektesNull() {
                return this.IsNull(this.tableProjekte.Start_des_ProjektesColumn);
            }
            
            /// <summary>
            /// Clearing the start leaves Ende_des_Projektes unchanged. The two dates are cleared
            /// one at a time.
            /// </summary>
            public void SetStart_des_ProjektesNull() {
                this[this.tableProjekte.Start_des_ProjektesColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Returns true for a project whose end date cell holds DBNull, whatever the start date
            /// holds.
            /// </summary>
            public bool IsEnde_des_ProjektesNull() {
                return this.IsNull(this.tableProjekte.Ende_des_ProjektesColumn);
            }
            
            public void SetEnde_des_ProjektesNull() {
                this[this.tableProjekte.Ende_des_ProjektesColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// The method keeps the property's leading underscore in its name. It tests the
            /// personnel-number column for DBNull like the other Is…Null checks.
            /// </summary>
            public bool Is_Bearbeiter__Personalnummer_Null() {
                return this.IsNull(this.tableProjekte._Bearbeiter__Personalnummer_Column);
            }
            
            /// <summary>
            /// After this call, reading _Bearbeiter__Personalnummer_ throws until a new string is
            /// assigned.
            /// </summary>
            public void Set_Bearbeiter__Personalnummer_Null() {
                this[this.tableProjekte._Bearbeiter__Personalnummer_Column] = global::System.Convert.DBNull;
            }
            
            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableProjekte.BezeichnungColumn);
            }
            
            public void SetBezeichnungNull() {
                this[this.tableProjekte.BezeichnungColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsBeschreibungNull() {
                return this.IsNull(this.tableProjekte.BeschreibungColumn);
            }
            
            public void SetBeschreibungNull() {
                this[this.tableProjekte.BeschreibungColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// A cleared target reads as true here, while a target stored as 0 reads as false. Only
            /// the second can be read through Sollstunden.
            /// </summary>
            public bool IsSollstundenNull() {
                return this.IsNull(this.tableProjekte.SollstundenColumn);
            }
            
            /// <summary>
            /// After this call, Sollstunden throws on read instead of returning a number, until a
            /// new value is set.
            /// </summary>
            public void SetSollstundenNull() {
                this[this.tableProjekte.SollstundenColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// True only when the Status cell holds DBNull. A stored status of any text counts as a
            /// value.
            /// </summary>
            public bool IsStatusNull() {
                return this.IsNull(this.tableProjekte.StatusColumn);
            }
            
            /// <summary>
            /// Clears the status to DBNull. Unlike assigning a new status, this leaves nothing the
            /// getter can return.
            /// </summary>
            public void SetStatusNull() {
                this[this.tableProjekte.StatusColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsTextNull() {
                return this.IsNull(this.tableProjekte.TextColumn);
            }
            
            public void SetTextNull() {
                this[this.tableProjekte.TextColumn] = global::System.Convert.DBNull;
            }
        }
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class StücklistenRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Holds the owning table cast once to its typed form, so each property reaches its
            /// column objects without casting Table again. Only the constructor assigns it.
            /// </summary>
            private StücklistenDataTable tableStücklisten;

            /// <summary>
            /// The constructor is internal and takes a DataRowBuilder, so rows are created through
            /// the table's row factory, such as NewRow, not by callers directly. The call to
            /// base(rb) attaches the row to its table first, which is why this.Table is already set
            /// on the next line.
            /// </summary>
            internal StücklistenRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // The cast holds because the builder comes from a StücklistenDataTable. A builder
                // from any other table type would make construction throw InvalidCastException.
                this.tableStücklisten = ((StücklistenDataTable)(this.Table));
            }
            
            /// <summary>
            /// Returns the parts-list number as a string. The positions rows carry a
            /// Stücklistennummer of their own, but this getter does not look at them.
            /// </summary>
            public string Nummer {
                get {
                    try {
                        // Reference cast to string. DBNull fails here and becomes the
                        // StrongTypingException below.
                        return ((string)(this[this.tableStücklisten.NummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Nummer\" in Tabelle \"Stücklisten\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklisten.NummerColumn] = value;
                }
            }
            
            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableStücklisten.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Bezeichnung\" in Tabelle \"Stücklisten\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklisten.BezeichnungColumn] = value;
                }
            }
            
            /// <summary>
            /// Bemerkung is read and written like Bezeichnung, and it throws on a DBNull cell in
            /// the same way.
            /// </summary>
            public string Bemerkung {
                get {
                    try {
                        return ((string)(this[this.tableStücklisten.BemerkungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Bemerkung\" in Tabelle \"Stücklisten\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklisten.BemerkungColumn] = value;
                }
            }
            
            /// <summary>
            /// Creation date of the header as DateTime. A DBNull cell throws, so test
            /// IsAngelegt_amNull when a header may lack a date.
            /// </summary>
            public System.DateTime Angelegt_am {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableStücklisten.Angelegt_amColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Angelegt am\" in Tabelle \"Stücklisten\" ist DBNull.", e);
                    }
                }
                set {
                    // The date is stored as given. This row does not fill it in on creation.
                    this[this.tableStücklisten.Angelegt_amColumn] = value;
                }
            }
            
            /// <summary>
            /// The tax key is read as int. The cell must hold a boxed int for the unboxing to
            /// succeed; a DBNull cell ends in the catch.
            /// </summary>
            public int Steuerschlüssel_Verkauf {
                get {
                    try {
                        return ((int)(this[this.tableStücklisten.Steuerschlüssel_VerkaufColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Steuerschlüssel Verkauf\" in Tabelle \"Stücklisten\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklisten.Steuerschlüssel_VerkaufColumn] = value;
                }
            }
            
            /// <summary>
            /// Cost centre and cost object numbers are strings, so values such as 0042 keep their
            /// leading zeros as stored.
            /// </summary>
            public string Kostenstellennummer {
                get {
                    try {
                        return ((string)(this[this.tableStücklisten.KostenstellennummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Kostenstellennummer\" in Tabelle \"Stücklisten\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklisten.KostenstellennummerColumn] = value;
                }
            }
            
            public string Kostenträgernummer {
                get {
                    try {
                        return ((string)(this[this.tableStücklisten.KostenträgernummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Kostenträgernummer\" in Tabelle \"Stücklisten\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklisten.KostenträgernummerColumn] = value;
                }
            }
            
            /// <summary>
            /// Purchase price as decimal. Nothing here sums the positions' Einkaufspreis values
            /// into it; the header keeps whatever was written.
            /// </summary>
            public decimal Einkaufspreis {
                get {
                    try {
                        return ((decimal)(this[this.tableStücklisten.EinkaufspreisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Einkaufspreis\" in Tabelle \"Stücklisten\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklisten.EinkaufspreisColumn] = value;
                }
            }
            
            /// <summary>
            /// Netto is stored, not derived. Changing prices or quantities on positions leaves it
            /// unchanged unless a caller also sets this property.
            /// </summary>
            public decimal Netto {
                get {
                    try {
                        return ((decimal)(this[this.tableStücklisten.NettoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Netto\" in Tabelle \"Stücklisten\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklisten.NettoColumn] = value;
                }
            }
            
            /// <summary>
            /// True when the header's number cell holds DBNull. Such a header cannot be matched by
            /// number to positions through Nummer.
            /// </summary>
            public bool IsNummerNull() {
                return this.IsNull(this.tableStücklisten.NummerColumn);
            }
            
            /// <summary>
            /// Clears the number to DBNull. Reading Nummer afterwards throws until a new number is
            /// set.
            /// </summary>
            public void SetNummerNull() {
                this[this.tableStücklisten.NummerColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableStücklisten.BezeichnungColumn);
            }
            
            public void SetBezeichnungNull() {
                this[this.tableStücklisten.BezeichnungColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsBemerkungNull() {
                return this.IsNull(this.tableStücklisten.BemerkungColumn);
            }
            
            public void SetBemerkungNull() {
                this[this.tableStücklisten.BemerkungColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Test this before reading Angelegt_am, whose DateTime result cannot show a missing
            /// date.
            /// </summary>
            public bool IsAngelegt_amNull() {
                return this.IsNull(this.tableStücklisten.Angelegt_amColumn);
            }
            
            public void SetAngelegt_amNull() {
                this[this.tableStücklisten.Angelegt_amColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// For the int tax key, this is the only way to tell a missing key from a stored 0.
            /// </summary>
            public bool IsSteuerschlüssel_VerkaufNull() {
                return this.IsNull(this.tableStücklisten.Steuerschlüssel_VerkaufColumn);
            }
            
            /// <summary>
            /// Clears the tax key. The positions' own tax keys are separate cells and are not
            /// touched.
            /// </summary>
            public void SetSteuerschlüssel_VerkaufNull() {
                this[this.tableStücklisten.Steuerschlüssel_VerkaufColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenstellennummerNull() {
                return this.IsNull(this.tableStücklisten.KostenstellennummerColumn);
            }
            
            public void SetKostenstellennummerNull() {
                this[this.tableStücklisten.KostenstellennummerColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenträgernummerNull() {
                return this.IsNull(this.tableStücklisten.KostenträgernummerColumn);
            }
            
            public void SetKostenträgernummerNull() {
                this[this.tableStücklisten.KostenträgernummerColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// True when the purchase price cell holds DBNull, as opposed to a stored price of 0.
            /// </summary>
            public bool IsEinkaufspreisNull() {
                return this.IsNull(this.tableStücklisten.EinkaufspreisColumn);
            }
            
            public void SetEinkaufspreisNull() {
                this[this.tableStücklisten.EinkaufspreisColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// True only for a DBNull net value. A stored 0 reads as false.
            /// </summary>
            public bool IsNettoNull() {
                return this.IsNull(this.tableStücklisten.NettoColumn);
            }
            
            /// <summary>
            /// After this call, Netto throws on read until a new decimal is assigned.
            /// </summary>
            public void SetNettoNull() {
                this[this.tableStücklisten.NettoColumn] = global::System.Convert.DBNull;
            }
        }
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class StücklistenPositionenRow : global::System.Data.DataRow {
            
            /// <summary>
            /// The owning table in typed form, set once by the constructor and used by every
            /// property and null helper of this row.
            /// </summary>
            private StücklistenPositionenDataTable tableStücklistenPositionen;
            
            /// <summary>
            /// Rows of this type are built only through the table's row factory, which supplies the
            /// builder. base(rb) sets Table before the typed cast below runs.
            /// </summary>
            internal StücklistenPositionenRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // The cast succeeds because the builder belongs to a
                // StücklistenPositionenDataTable. Any other table type would make it throw during
                // construction.
                this.tableStücklistenPositionen = ((StücklistenPositionenDataTable)(this.Table));
            }
            
            /// <summary>
            /// The number of the parts list this position belongs to. A DBNull cell throws, so test
            /// IsStücklistennummerNull for positions without a header.
            /// </summary>
            public string Stücklistennummer {
                get {
                    try {
                        return ((string)(this[this.tableStücklistenPositionen.StücklistennummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Stücklistennummer\" in Tabelle \"StücklistenPositionen\" is" +
                                "t DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklistenPositionen.StücklistennummerColumn] = value;
                }
            }
            
            /// <summary>
            /// Position number as int. The getter throws on DBNull rather than returning 0; this
            /// row does not check that numbers are unique within a list.
            /// </summary>
            public int Positionsnummer {
                get {
                    try {
                        return ((int)(this[this.tableStücklistenPositionen.PositionsnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // The message literal is split mid-word; the concatenation produces the
                        // complete word.
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Positionsnummer\" in Tabelle \"StücklistenPositionen\" ist" +
                                " DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklistenPositionen.PositionsnummerColumn] = value;
                }
            }
            
            /// <summary>
            /// Positionsart is a free string. This row does not restrict it to fixed kinds or
            /// change behaviour by its value.
            /// </summary>
            public string Positionsart {
                get {
                    try {
                        return ((string)(this[this.tableStücklistenPositionen.PositionsartColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Positionsart\" in Tabelle \"StücklistenPositionen\" ist D" +
                                "BNull.", e);
                    }
                }
                set {
                    this[this.tableStücklistenPositionen.PositionsartColumn] = value;
                }
            }
            
            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableStücklistenPositionen.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Bezeichnung\" in Tabelle \"StücklistenPositionen\" ist D" +
                                "BNull.", e);
                    }
                }
                set {
                    this[this.tableStücklistenPositionen.BezeichnungColumn] = value;
                }
            }
            
            public string Beschreibung {
                get {
                    try {
                        return ((string)(this[this.tableStücklistenPositionen.BeschreibungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Beschreibung\" in Tabelle \"StücklistenPositionen\" ist " +
                                "DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklistenPositionen.BeschreibungColumn] = value;
                }
            }

            /// <summary>
            /// A second description column read like Beschreibung. The two are independent cells,
            /// and clearing one leaves the other set.
            /// </summary>
            public string Beschreibung2 {
                get {
                    try {
                        return ((string)(this[this.tableStücklistenPositionen.Beschreibung2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Beschreibung2\" in Tabelle \"StücklistenPositionen\" ist " +
                                "DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklistenPositionen.Beschreibung2Column] = value;
                }
            }

            /// <summary>
            /// Unit price as decimal. It is stored as given and is not derived from the purchase
            /// price.
            /// </summary>
            public decimal Einzelpreis {
                get {
                    try {
                        return ((decimal)(this[this.tableStücklistenPositionen.EinzelpreisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Einzelpreis\" in Tabelle \"StücklistenPositionen\" ist D" +
                                "BNull.", e);
                    }
                }
                set {
                    this[this.tableStücklistenPositionen.EinzelpreisColumn] = value;
                }
            }
            
            /// <summary>
            /// Purchase price per position. It shares its name with the header's Einkaufspreis, but
            /// it reads this table's column.
            /// </summary>
            public decimal Einkaufspreis {
                get {
                    try {
                        return ((decimal)(this[this.tableStücklistenPositionen.EinkaufspreisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Einkaufspreis\" in Tabelle \"StücklistenPositionen\" ist" +
                                " DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklistenPositionen.EinkaufspreisColumn] = value;
                }
            }
            
            /// <summary>
            /// Gesamtpreis is stored, not computed. Nothing here multiplies Menge by Einzelpreis or
            /// applies Rabatt. With Menge 3 and Einzelpreis 10, Gesamtpreis still returns whatever
            /// was last written, so a caller who changes quantity or price must set it too if the
            /// values are meant to agree.
            /// </summary>
            public decimal Gesamtpreis {
                get {
                    try {
                        return ((decimal)(this[this.tableStücklistenPositionen.GesamtpreisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Gesamtpreis\" in Tabelle \"StücklistenPositionen\" ist D" +
                                "BNull.", e);
                    }
                }
                set {
                    this[this.tableStücklistenPositionen.GesamtpreisColumn] = value;
                }
            }
            
            /// <summary>
            /// Quantity as decimal, so fractional amounts such as 2.5 of a unit stay exact. A
            /// DBNull cell throws instead of reading as 0.
            /// </summary>
            public decimal Menge {
                get {
                    try {
                        return ((decimal)(this[this.tableStücklistenPositionen.MengeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Menge\" in Tabelle \"StücklistenPositionen\" ist DBNull." +
                                "", e);
                    }
                }
                set {
                    this[this.tableStücklistenPositionen.MengeColumn] = value;
                }
            }
            
            /// <summary>
            /// The unit of Menge as a string. This row does not convert quantities between units.
            /// </summary>
            public string Einheit {
                get {
                    try {
                        return ((string)(this[this.tableStücklistenPositionen.EinheitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Einheit\" in Tabelle \"StücklistenPositionen\" ist DBNu" +
                                "ll.", e);
                    }
                }
                set {
                    this[this.tableStücklistenPositionen.EinheitColumn] = value;
                }
            }
            
            /// <summary>
            /// Rabatt is returned exactly as stored. This code does not decide whether it is a
            /// percentage or an amount, and it is not applied to any price here.
            /// </summary>
            public decimal Rabatt {
                get {
                    try {
                        return ((decimal)(this[this.tableStücklistenPositionen.RabattColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Rabatt\" in Tabelle \"StücklistenPositionen\" ist DBNu" +
                                "ll.", e);
                    }
                }
                set {
                    this[this.tableStücklistenPositionen.RabattColumn] = value;
                }
            }
            
            /// <summary>
            /// Cost centre of the position, kept apart from the header's cost centre. Neither value
            /// is copied to the other here.
            /// </summary>
            public string Kostenstellennummer {
                get {
                    try {
                        return ((string)(this[this.tableStücklistenPositionen.KostenstellennummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Kostenstellennummer\" in Tabelle \"StücklistenPositionen" +
                                "\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklistenPositionen.KostenstellennummerColumn] = value;
                }
            }
            
            public string Kostenträgernummer {
                get {
                    try {
                        return ((string)(this[this.tableStücklistenPositionen.KostenträgernummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Kostenträgernummer\" in Tabelle \"StücklistenPositionen" +
                                "\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklistenPositionen.KostenträgernummerColumn] = value;
                }
            }
            
            /// <summary>
            /// The position's tax key as int, separate from the header's. The cell must hold a
            /// boxed int; DBNull throws.
            /// </summary>
            public int Steuerschlüssel_Verkauf {
                get {
                    try {
                        return ((int)(this[this.tableStücklistenPositionen.Steuerschlüssel_VerkaufColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Steuerschlüssel Verkauf\" in Tabelle \"StücklistenPosi" +
                                "tionen\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklistenPositionen.Steuerschlüssel_VerkaufColumn] = value;
                }
            }
            
            /// <summary>
            /// Article number as a string. This row does not look the article up, so a number with
            /// no matching article is still stored and read back.
            /// </summary>
            public string Artikelnummer {
                get {
                    try {
                        return ((string)(this[this.tableStücklistenPositionen.ArtikelnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Artikelnummer\" in Tabelle \"StücklistenPositionen\" is" +
                                "t DBNull.", e);
                    }
                }
                set {
                    this[this.tableStücklistenPositionen.ArtikelnummerColumn] = value;
                }
            }

            /// <summary>
            /// True when the position has no parts-list number. Check it before reading
            /// Stücklistennummer.
            /// </summary>
            public bool IsStücklistennummerNull() {
                return this.IsNull(this.tableStücklistenPositionen.StücklistennummerColumn);
            }
            
            public void SetStücklistennummerNull() {
                this[this.tableStücklistenPositionen.StücklistennummerColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// This test is the only way to tell a missing position number from a stored 0, since
            /// the int getter cannot return null.
            /// </summary>
            public bool IsPositionsnummerNull() {
                return this.IsNull(this.tableStücklistenPositionen.PositionsnummerColumn);
            }
            
            public void SetPositionsnummerNull() {
                this[this.tableStücklistenPositionen.PositionsnummerColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsPositionsartNull() {
                return this.IsNull(this.tableStücklistenPositionen.PositionsartColumn);
            }
            
            public void SetPositionsartNull() {
                this[this.tableStücklistenPositionen.PositionsartColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests the Bezeichnung cell of this positions table, not the header's.
            /// </summary>
            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableStücklistenPositionen.BezeichnungColumn);
            }
            
            public void SetBezeichnungNull() {
                this[this.tableStücklistenPositionen.BezeichnungColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsBeschreibungNull() {
                return this.IsNull(this.tableStücklistenPositionen.BeschreibungColumn);
            }
            
            public void SetBeschreibungNull() {
                this[this.tableStücklistenPositionen.BeschreibungColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests the second description cell. The result is independent of IsBeschreibungNull.
            /// </summary>
            public bool IsBeschreibung2Null()
            {
                return this.IsNull(this.tableStücklistenPositionen.Beschreibung2Column);
            }
            
            public void SetBeschreibung2Null() {
                this[this.tableStücklistenPositionen.Beschreibung2Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// True for a DBNull unit price. A price of 0 is a value and reads as false.
            /// </summary>
            public bool IsEinzelpreisNull() {
                return this.IsNull(this.tableStücklistenPositionen.EinzelpreisColumn);
            }
            
            public void SetEinzelpreisNull() {
                this[this.tableStücklistenPositionen.EinzelpreisColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsEinkaufspreisNull() {
                return this.IsNull(this.tableStücklistenPositionen.EinkaufspreisColumn);
            }
            
            public void SetEinkaufspreisNull() {
                this[this.tableStücklistenPositionen.EinkaufspreisColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// True when no total is stored. Because Gesamtpreis is never derived here, a position
            /// can have a quantity and a unit price and still be DBNull here.
            /// </summary>
            public bool IsGesamtpreisNull() {
                return this.IsNull(this.tableStücklistenPositionen.GesamtpreisColumn);
            }
            
            /// <summary>
            /// Clearing the total leaves Menge, Einzelpreis and Rabatt as they were.
            /// </summary>
            public void SetGesamtpreisNull() {
                this[this.tableStücklistenPositionen.GesamtpreisColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Test before reading Menge. A DBNull quantity throws in the getter.
            /// </summary>
            public bool IsMengeNull() {
                return this.IsNull(this.tableStücklistenPositionen.MengeColumn);
            }
            
            public void SetMengeNull() {
                this[this.tableStücklistenPositionen.MengeColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsEinheitNull() {
                return this.IsNull(this.tableStücklistenPositionen.EinheitColumn);
            }
            
            public void SetEinheitNull() {
                this[this.tableStücklistenPositionen.EinheitColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// True when no discount is stored. A stored 0 discount reads as false.
            /// </summary>
            public bool IsRabattNull() {
                return this.IsNull(this.tableStücklistenPositionen.RabattColumn);
            }
            
            public void SetRabattNull() {
                this[this.tableStücklistenPositionen.RabattColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenstellennummerNull() {
                return this.IsNull(this.tableStücklistenPositionen.KostenstellennummerColumn);
            }
            
            public void SetKostenstellennummerNull() {
                this[this.tableStücklistenPositionen.KostenstellennummerColumn] = global::System.Convert.DBNull;
            }
            
            public bool IsKostenträgernummerNull() {
                return this.IsNull(this.tableStücklistenPositionen.KostenträgernummerColumn);
            }
            
            public void SetKostenträgernummerNull() {
                this[this.tableStücklistenPositionen.KostenträgernummerColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Check this before reading Steuerschlüssel_Verkauf, whose int result cannot show a
            /// missing key.
            /// </summary>
            public bool IsSteuerschlüssel_VerkaufNull() {
                return this.IsNull(this.tableStücklistenPositionen.Steuerschlüssel_VerkaufColumn);
            }
            
            public void SetSteuerschlüssel_VerkaufNull() {
                this[this.tableStücklistenPositionen.Steuerschlüssel_VerkaufColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// True for positions without an article number.
            /// </summary>
            public bool IsArtikelnummerNull() {
                return this.IsNull(this.tableStücklistenPositionen.ArtikelnummerColumn);
            }
            
            public void SetArtikelnummerNull() {
                this[this.tableStücklistenPositionen.ArtikelnummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// A second name column, read through Bezeichnung2Column with the same cast and rethrow
            /// steps as the other string properties.
            /// </summary>
            public string Bezeichnung2
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableStücklistenPositionen.Bezeichnung2Column]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        // Unlike the other messages in this row, this one is a single literal. The
                        // text pattern is the same.
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Bezeichnung2\" in Tabelle \"StücklistenPositionen\" ist DBNull.", e);
                    }
                }
                set
                {
                    // The value goes through the indexer's column checks and change events like
                    // every other setter here.
                    this[this.tableStücklistenPositionen.Bezeichnung2Column] = value;
                }
            }

            /// <summary>
            /// Stores DBNull in the second name cell. Reading Bezeichnung2 afterwards throws until
            /// a new string is assigned.
            /// </summary>
            public void SetBezeichnung2Null()
            {
                this[this.tableStücklistenPositionen.Bezeichnung2Column] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// True only when the second name cell holds DBNull, independent of the first
            /// Bezeichnung.
            /// </summary>
            public bool IsBezeichnung2Null()
            {
                return this.IsNull(this.tableStücklistenPositionen.Bezeichnung2Column);
            }
        }
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class KatalogartikelStücklistenPositionenRow : global::System.Data.DataRow {
            
            
            /// <summary>
            /// Like the other row constructors, it is internal and fed by the table's row factory.
            /// base(rb) attaches the row to its table so Table is set before the cast.
            /// </summary>
            internal KatalogartikelStücklistenPositionenRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // Fills the typed table reference that every property below reads. The cast holds
                // only for a builder from a KatalogartikelStücklistenPositionenDataTable.
                this.tableKatalogartikelStücklistenPositionen = ((KatalogartikelStücklistenPositionenDataTable)(this.Table));
            }
            
            /// <summary>
            /// Parts-list number of the catalogue position, read as a string. A DBNull cell throws
            /// through the catch below.
            /// </summary>
            public string Stücklistennummer {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelStücklistenPositionen.StücklistennummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Stücklistennummer\" in Tabelle \"KatalogartikelStücklisten" +
                                "Positionen\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.StücklistennummerColumn] = value;
                }
            }
            
            /// <summary>
            /// Position number as int. It throws on DBNull instead of returning 0.
            /// </summary>
            public int Positionsnummer {
                get {
                    try {
                        return ((int)(this[this.tableKatalogartikelStücklistenPositionen.PositionsnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Positionsnummer\" in Tabelle \"KatalogartikelStücklisten" +
                                "Positionen\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.PositionsnummerColumn] = value;
                }
            }
            
            /// <summary>
            /// Free-text kind of the catalogue position, with no fixed set of values enforced here.
            /// </summary>
            public string Positionsart {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelStücklistenPositionen.PositionsartColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Positionsart\" in Tabelle \"KatalogartikelStücklistenPosi" +
                                "tionen\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.PositionsartColumn] = value;
                }
            }
            
            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelStücklistenPositionen.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Bezeichnung\" in Tabelle \"KatalogartikelStücklistenPosi" +
                                "tionen\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.BezeichnungColumn] = value;
                }
            }
            
            public string Beschreibung {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelStücklistenPositionen.BeschreibungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Beschreibung\" in Tabelle \"KatalogartikelStücklistenPosi" +
                                "tionen\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.BeschreibungColumn] = value;
                }
            }
            
            /// <summary>
            /// Second description cell of the catalogue position, separate from Beschreibung.
            /// </summary>
            public string Beschreibung2 {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelStücklistenPositionen.Beschreibung2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Beschreibung2\" in Tabelle \"KatalogartikelStücklistenPo" +
                                "sitionen\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.Beschreibung2Column] = value;
                }
            }
            
            /// <summary>
            /// Unit price as decimal, stored as given and not recomputed from other cells.
            /// </summary>
            public decimal Einzelpreis {
                get {
                    try {
                        return ((decimal)(this[this.tableKatalogartikelStücklistenPositionen.EinzelpreisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Einzelpreis\" in Tabelle \"KatalogartikelStücklistenPosi" +
                                "tionen\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.EinzelpreisColumn] = value;
                }
            }
            
            public decimal Einkaufspreis {
                get {
                    try {
                        return ((decimal)(this[this.tableKatalogartikelStücklistenPositionen.EinkaufspreisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Einkaufspreis\" in Tabelle \"KatalogartikelStücklistenPo" +
                                "sitionen\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.EinkaufspreisColumn] = value;
                }
            }
            
            /// <summary>
            /// Total price is stored, not derived. Changing Menge or Einzelpreis here leaves it as
            /// last written.
            /// </summary>
            public decimal Gesamtpreis {
                get {
                    try {
                        return ((decimal)(this[this.tableKatalogartikelStücklistenPositionen.GesamtpreisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Gesamtpreis\" in Tabelle \"KatalogartikelStücklistenPosi" +
                                "tionen\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.GesamtpreisColumn] = value;
                }
            }
            
            /// <summary>
            /// Quantity as decimal, so fractional amounts stay exact. DBNull throws.
            /// </summary>
            public decimal Menge {
                get {
                    try {
                        return ((decimal)(this[this.tableKatalogartikelStücklistenPositionen.MengeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Menge\" in Tabelle \"KatalogartikelStücklistenPositione" +
                                "n\" ist DBNull.", e);
                    }
                }
                set {
                    this[this.tableKatalogartikelStücklistenPositionen.MengeColumn] = value;
                }
            }
            
            /// <summary>
            /// Unit of the catalogue position's quantity as a string, with no unit conversion in
            /// this row.
            /// </summary>
            public string Einheit {
                get {
                    try {
                        return ((string)(this[this.tableKatalogartikelStücklistenPositionen.EinheitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Der Wert für Spalte \"Einheit\" in Tabelle \"KatalogartikelStücklistenPositi" +
                                "onen\" ist DBNull.", e);
                    }
                }
                set {
                    // Writes the unit through the row indexer, with the same column checks and
                    // change events as the other setters.
                    this[this.tableKatalogartikelStücklistenPositionen.EinheitColumn] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
