// The typed DataSet of the personnel import (PersonalImport.ImportPersonal): one table Personal,
// its columns named and typed as the import reads them, in the pattern of the other import DataSets.
namespace Import.DataSetKlassen.Personal {

    public partial class PersonalDataSet : global::System.Data.DataSet {

        /// <summary>
        /// The only table of this DataSet, set in the constructor and returned unchanged by the
        /// Personal property.
        /// </summary>
        private PersonalDataTable tablePersonal;

        /// <summary>
        /// Unlike the Werkzeug and Stammdaten DataSets, this one sets no Locale. It therefore keeps
        /// the DataSet default, the current culture, for string comparison and sorting.
        /// </summary>
        public PersonalDataSet() {
            this.DataSetName = "PersonalDataSet";
            this.tablePersonal = new PersonalDataTable();
            // Adding the table to Tables makes it inherit the DataSet's locale and case
            // sensitivity. The table is then reachable under the name Personal.
            base.Tables.Add(this.tablePersonal);
        }

        public PersonalDataTable Personal {
            get {
                return this.tablePersonal;
            }
        }

        public partial class PersonalDataTable : global::System.Data.DataTable {

            /// <summary>
            /// The 23 columns get ordinals 0 to 22 in the order they are added here, so any code
            /// reading by position or through ItemArray depends on this order. The row accessors
            /// look columns up by these exact strings, so a rename must change both places.
            /// </summary>
            public PersonalDataTable() {
                this.TableName = "Personal";
                // Each column is typed, so an assigned value is converted to the column type. A
                // value that cannot be converted, such as letters for Personalnummer, makes the
                // assignment throw instead of storing text.
                this.Columns.Add("Personalnummer", typeof(int));
                this.Columns.Add("Nachname", typeof(string));
                this.Columns.Add("Vorname", typeof(string));
                this.Columns.Add("Männlich", typeof(bool));
                this.Columns.Add("Titel", typeof(string));
                this.Columns.Add("Straße", typeof(string));
                this.Columns.Add("Postleitzahl", typeof(string));
                this.Columns.Add("Ort", typeof(string));
                this.Columns.Add("Vorwahl", typeof(string));
                this.Columns.Add("Telefonnummer", typeof(string));
                // Geburtstag, Eintritt and Austritt are DateTime value columns. Their row getters
                // can never return null; an empty date is DBNull and has to be detected with the
                // matching Is...Null method.
                this.Columns.Add("Geburtstag", typeof(global::System.DateTime));
                this.Columns.Add("Eintritt", typeof(global::System.DateTime));
                this.Columns.Add("Austritt", typeof(global::System.DateTime));
                this.Columns.Add("RVNummer", typeof(string));
                this.Columns.Add("StKl", typeof(string));
                // LohnProMin and Stundenlohn are independent decimal columns. Nothing here
                // computes one from the other, so an import has to fill each one it needs.
                this.Columns.Add("LohnProMin", typeof(decimal));
                this.Columns.Add("Stundenlohn", typeof(decimal));
                this.Columns.Add("Matchcode", typeof(string));
                this.Columns.Add("EMail", typeof(string));
                this.Columns.Add("HandyvorwahlPrivat", typeof(string));
                this.Columns.Add("HandyPrivat", typeof(string));
                this.Columns.Add("TelefonvorwahlPrivat", typeof(string));
                this.Columns.Add("TelefonPrivat", typeof(string));
            }

            /// <summary>
            /// NewRow creates the row through NewRowFromBuilder, which returns a PersonalRow, so
            /// this cast holds. The row starts with every column DBNull, since no defaults are set.
            /// It is detached until AddPersonalRow.
            /// </summary>
            public PersonalRow NewPersonalRow() {
                return ((PersonalRow)(this.NewRow()));
            }

            /// <summary>
            /// Rows.Add checks the table's constraints and raises the row-changing and row-changed
            /// events. It throws if the row already belongs to a table.
            /// </summary>
            public void AddPersonalRow(PersonalRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// DataTable calls this for every row it creates, including rows made while loading or
            /// merging, so every row in this table is a PersonalRow.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new PersonalRow(builder);
            }

            /// <summary>
            /// Tells DataTable which class its rows have, so arrays of rows it builds are typed as
            /// PersonalRow.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(PersonalRow);
            }
        }

        public partial class PersonalRow : global::System.Data.DataRow {

            /// <summary>
            /// A DataRowBuilder is only handed out by a DataTable, so rows come from NewPersonalRow
            /// or the table's own row creation.
            /// </summary>
            internal PersonalRow(global::System.Data.DataRowBuilder rb) : base(rb) {
            }

            /// <summary>
            /// The getter unboxes whatever the row holds. On a row where no number was set the
            /// value is DBNull, and reading it throws InvalidCastException instead of returning 0.
            /// </summary>
            public int Personalnummer {
                get {
                    return ((int)(this["Personalnummer"]));
                }
                set {
                    this["Personalnummer"] = value;
                }
            }

            /// <summary>
            /// Answers true for a column still holding DBNull. For example, a fresh row from
            /// NewPersonalRow answers true here until Personalnummer is assigned.
            /// </summary>
            public bool IsPersonalnummerNull() {
                return this.IsNull("Personalnummer");
            }

            public string Nachname {
                get {
                    return ((string)(this["Nachname"]));
                }
                set {
                    this["Nachname"] = value;
                }
            }

            public bool IsNachnameNull() {
                return this.IsNull("Nachname");
            }

            public string Vorname {
                get {
                    return ((string)(this["Vorname"]));
                }
                set {
                    this["Vorname"] = value;
                }
            }

            public bool IsVornameNull() {
                return this.IsNull("Vorname");
            }

            /// <summary>
            /// A bool column has no built-in default here. Reading Männlich on a row where it was
            /// never set throws rather than giving false.
            /// </summary>
            public bool Männlich {
                get {
                    return ((bool)(this["Männlich"]));
                }
                set {
                    this["Männlich"] = value;
                }
            }

            public bool IsMännlichNull() {
                return this.IsNull("Männlich");
            }

            public string Titel {
                get {
                    return ((string)(this["Titel"]));
                }
                set {
                    this["Titel"] = value;
                }
            }

            public bool IsTitelNull() {
                return this.IsNull("Titel");
            }

            /// <summary>
            /// Column and property names keep ß and ä. Lookups use the exact string, so spelling
            /// variants such as Strasse address no column.
            /// </summary>
            public string Straße {
                get {
                    return ((string)(this["Straße"]));
                }
                set {
                    this["Straße"] = value;
                }
            }

            public bool IsStraßeNull() {
                return this.IsNull("Straße");
            }

            /// <summary>
            /// The postal code is stored as a string, so leading zeros survive. A value such as
            /// "01234" keeps its five characters, where an int column would drop the zero.
            /// </summary>
            public string Postleitzahl {
                get {
                    return ((string)(this["Postleitzahl"]));
                }
                set {
                    this["Postleitzahl"] = value;
                }
            }

            public bool IsPostleitzahlNull() {
                return this.IsNull("Postleitzahl");
            }

            public string Ort {
                get {
                    return ((string)(this["Ort"]));
                }
                set {
                    this["Ort"] = value;
                }
            }

            public bool IsOrtNull() {
                return this.IsNull("Ort");
            }

            /// <summary>
            /// Area code and number are held in separate columns, Vorwahl and Telefonnummer.
            /// Joining them for display is up to the caller.
            /// </summary>
            public string Vorwahl {
                get {
                    return ((string)(this["Vorwahl"]));
                }
                set {
                    this["Vorwahl"] = value;
                }
            }

            public bool IsVorwahlNull() {
                return this.IsNull("Vorwahl");
            }

            public string Telefonnummer {
                get {
                    return ((string)(this["Telefonnummer"]));
                }
                set {
                    this["Telefonnummer"] = value;
                }
            }

            public bool IsTelefonnummerNull() {
                return this.IsNull("Telefonnummer");
            }

            /// <summary>
            /// The getter unboxes a DateTime. An empty birthday surfaces only through
            /// IsGeburtstagNull, never as a null or DateTime.MinValue.
            /// </summary>
            public global::System.DateTime Geburtstag {
                get {
                    return ((global::System.DateTime)(this["Geburtstag"]));
                }
                set {
                    this["Geburtstag"] = value;
                }
            }

            public bool IsGeburtstagNull() {
                return this.IsNull("Geburtstag");
            }

            public global::System.DateTime Eintritt {
                get {
                    return ((global::System.DateTime)(this["Eintritt"]));
                }
                set {
                    this["Eintritt"] = value;
                }
            }

            public bool IsEintrittNull() {
                return this.IsNull("Eintritt");
            }

            /// <summary>
            /// Austritt is cast like the other dates. A row with no Austritt stored throws here, so
            /// callers test IsAustrittNull before reading it.
            /// </summary>
            public global::System.DateTime Austritt {
                get {
                    return ((global::System.DateTime)(this["Austritt"]));
                }
                set {
                    this["Austritt"] = value;
                }
            }

            public bool IsAustrittNull() {
                return this.IsNull("Austritt");
            }

            /// <summary>
            /// RVNummer and StKl are stored as strings exactly as assigned. No format or length is
            /// enforced by this table.
            /// </summary>
            public string RVNummer {
                get {
                    return ((string)(this["RVNummer"]));
                }
                set {
                    this["RVNummer"] = value;
                }
            }

            public bool IsRVNummerNull() {
                return this.IsNull("RVNummer");
            }

            public string StKl {
                get {
                    return ((string)(this["StKl"]));
                }
                set {
                    this["StKl"] = value;
                }
            }

            public bool IsStKlNull() {
                return this.IsNull("StKl");
            }

            /// <summary>
            /// Decimal columns keep the assigned value without binary rounding. Reading one that
            /// was never set throws InvalidCastException like the other value-type getters.
            /// </summary>
            public decimal LohnProMin {
                get {
                    return ((decimal)(this["LohnProMin"]));
                }
                set {
                    this["LohnProMin"] = value;
                }
            }

            public bool IsLohnProMinNull() {
                return this.IsNull("LohnProMin");
            }

            public decimal Stundenlohn {
                get {
                    return ((decimal)(this["Stundenlohn"]));
                }
                set {
                    this["Stundenlohn"] = value;
                }
            }

            public bool IsStundenlohnNull() {
                return this.IsNull("Stundenlohn");
            }

            /// <summary>
            /// Matchcode is a plain string column. This table does not enforce uniqueness on it or
            /// on Personalnummer, so duplicate rows are accepted.
            /// </summary>
            public string Matchcode {
                get {
                    return ((string)(this["Matchcode"]));
                }
                set {
                    this["Matchcode"] = value;
                }
            }

            public bool IsMatchcodeNull() {
                return this.IsNull("Matchcode");
            }

            public string EMail {
                get {
                    return ((string)(this["EMail"]));
                }
                set {
                    this["EMail"] = value;
                }
            }

            public bool IsEMailNull() {
                return this.IsNull("EMail");
            }

            /// <summary>
            /// The private mobile and private phone numbers also split area code and number into
            /// two columns each. They follow the same pattern as Vorwahl and Telefonnummer.
            /// </summary>
            public string HandyvorwahlPrivat {
                get {
                    return ((string)(this["HandyvorwahlPrivat"]));
                }
                set {
                    this["HandyvorwahlPrivat"] = value;
                }
            }

            public bool IsHandyvorwahlPrivatNull() {
                return this.IsNull("HandyvorwahlPrivat");
            }

            public string HandyPrivat {
                get {
                    return ((string)(this["HandyPrivat"]));
                }
                set {
                    this["HandyPrivat"] = value;
                }
            }

            public bool IsHandyPrivatNull() {
                return this.IsNull("HandyPrivat");
            }

            public string TelefonvorwahlPrivat {
                get {
                    return ((string)(this["TelefonvorwahlPrivat"]));
                }
                set {
                    this["TelefonvorwahlPrivat"] = value;
                }
            }

            public bool IsTelefonvorwahlPrivatNull() {
                return this.IsNull("TelefonvorwahlPrivat");
            }

            /// <summary>
            /// The last column in the table's order. It is read and written by name like the
            /// others, and a DBNull value throws on get.
            /// </summary>
            public string TelefonPrivat {
                get {
                    return ((string)(this["TelefonPrivat"]));
                }
                set {
                    this["TelefonPrivat"] = value;
                }
            }

            public bool IsTelefonPrivatNull() {
                return this.IsNull("TelefonPrivat");
            }

        }
    }
}
