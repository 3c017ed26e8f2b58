// The parts of the typed DataSet StammdatenDataSet that none of its fragments holds: the DataSet itself
// (tables, constructor, InitClass), and per table the pieces its fragments lack (columns,
// constructors, typed row accessors, events), in the fragments' own pattern.
namespace Import.DataSetKlassen.Stammdaten {

    public partial class StammdatenDataSet : global::System.Data.DataSet {

        /// <summary>
        /// Cached reference to the Kontaktadressen table. It is set when InitClass builds the
        /// DataSet and set again by name in InitVars after cloning. The typed property returns this
        /// field, so it must match the table actually held in Tables.
        /// </summary>
        private KontaktadressenDataTable tableKontaktadressen;

        /// <summary>
        /// Cached Ort table. It follows the same rules as the other table fields: assigned in
        /// InitClass and rebound in InitVars.
        /// </summary>
        private OrtDataTable tableOrt;

        /// <summary>
        /// Cached Rohstoffpreis table. It is rebound by name in InitVars, so the name
        /// "Rohstoffpreis" there must match the table's name.
        /// </summary>
        private RohstoffpreisDataTable tableRohstoffpreis;

        /// <summary>
        /// Cached Termine table, last of the four. It is created in InitClass after the other
        /// three.
        /// </summary>
        private TermineDataTable tableTermine;

        /// <summary>
        /// Browsable(false) hides the table properties from designer property grids. The getter
        /// returns only the cached field, with no lookup in Tables.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public KontaktadressenDataTable Kontaktadressen {
            get {
                return this.tableKontaktadressen;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public OrtDataTable Ort {
            get {
                return this.tableOrt;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public RohstoffpreisDataTable Rohstoffpreis {
            get {
                return this.tableRohstoffpreis;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public TermineDataTable Termine {
            get {
                return this.tableTermine;
            }
        }

        /// <summary>
        /// InitClass runs between BeginInit and EndInit, the ISupportInitialize bracket, so the
        /// DataSet treats building its tables as one initialization step. Calling InitClass outside
        /// that bracket could change when the DataSet processes the new tables.
        /// </summary>
        public StammdatenDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        private void InitClass() {
            // The DataSet name is also the root element name when the DataSet is written as XML or
            // XML schema.
            this.DataSetName = "StammdatenDataSet";
            // An empty prefix writes the DataSet's XML elements without a namespace prefix.
            this.Prefix = "";
            // German culture governs string comparison, sorting and filtering. Each table added
            // below inherits it unless the table sets its own Locale.
            this.Locale = new global::System.Globalization.CultureInfo("de-DE");
            // With EnforceConstraints on, each table constraint is checked as rows change. A
            // violation throws immediately instead of leaving the row in error.
            this.EnforceConstraints = true;
            // The four tables are created and added in a fixed order. They therefore sit at Tables
            // positions 0 to 3 as Kontaktadressen, Ort, Rohstoffpreis and Termine, and code using
            // positions depends on that.
            this.tableKontaktadressen = new KontaktadressenDataTable();
            base.Tables.Add(this.tableKontaktadressen);
            this.tableOrt = new OrtDataTable();
            base.Tables.Add(this.tableOrt);
            this.tableRohstoffpreis = new RohstoffpreisDataTable();
            base.Tables.Add(this.tableRohstoffpreis);
            this.tableTermine = new TermineDataTable();
            base.Tables.Add(this.tableTermine);
        }

        /// <summary>
        /// Rebinds each cached table field by name from Tables, then lets that table rebind its own
        /// column fields. The Tables indexer gives null for an absent name, and the null checks
        /// then skip that table instead of throwing. A table of that name that is not of the typed
        /// class makes the cast throw.
        /// </summary>
        internal void InitVars() {
            this.tableKontaktadressen = ((KontaktadressenDataTable)(base.Tables["Kontaktadressen"]));
            if ((this.tableKontaktadressen != null)) {
                this.tableKontaktadressen.InitVars();
            }
            this.tableOrt = ((OrtDataTable)(base.Tables["Ort"]));
            if ((this.tableOrt != null)) {
                this.tableOrt.InitVars();
            }
            this.tableRohstoffpreis = ((RohstoffpreisDataTable)(base.Tables["Rohstoffpreis"]));
            if ((this.tableRohstoffpreis != null)) {
                this.tableRohstoffpreis.InitVars();
            }
            this.tableTermine = ((TermineDataTable)(base.Tables["Termine"]));
            if ((this.tableTermine != null)) {
                this.tableTermine.InitVars();
            }
        }

        /// <summary>
        /// base.Clone gives the copy the schema of every table but none of the rows. InitVars then
        /// re-reads the copy's table fields and column fields from its own Tables, so its typed
        /// properties address the copy and not this DataSet.
        /// </summary>
        public override global::System.Data.DataSet Clone() {
            StammdatenDataSet cln = ((StammdatenDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        /// <summary>
        /// Produces the schema as an XmlSchema object. It writes the schema with WriteXmlSchema
        /// into a memory stream and parses that stream back.
        /// </summary>
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            // A null encoding lets XmlTextWriter write with its default UTF-8 encoding.
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            // Rewinds the stream after writing. Without this the reader would start at the end and
            // find no schema to read.
            stream.Position = 0;
            // With a null validation handler, XmlSchema.Read throws on an invalid schema instead
            // of reporting it through an event.
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }

        public partial class KontaktadressenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Cached column objects used by every KontaktadressenRow accessor in place of a name
            /// lookup. InitVars fills them by name and sets a field to null when its name is absent
            /// from Columns.
            /// </summary>
            private global::System.Data.DataColumn columnName;

            private global::System.Data.DataColumn columnVorname;

            private global::System.Data.DataColumn columnGeburtstag;

            private global::System.Data.DataColumn columnStraße;

            private global::System.Data.DataColumn columnPostleitzahl;

            private global::System.Data.DataColumn columnOrt;

            private global::System.Data.DataColumn columnBundesland;

            private global::System.Data.DataColumn columnLand;

            private global::System.Data.DataColumn columnPostfach;

            private global::System.Data.DataColumn columnEmail;

            private global::System.Data.DataColumn columnTelefonvorwahl;

            private global::System.Data.DataColumn columnTelefon;

            private global::System.Data.DataColumn columnMobilVorwahl;

            private global::System.Data.DataColumn columnMobil;

            private global::System.Data.DataColumn columnFaxvorwahl;

            private global::System.Data.DataColumn columnFax;

            private global::System.Data.DataColumn columnNotizen;

            /// <summary>
            /// The table name is set before InitClass, so the table is known as Kontaktadressen.
            /// The DataSet's InitVars finds it by that name.
            /// </summary>
            public KontaktadressenDataTable() {
                this.TableName = "Kontaktadressen";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies the settings of an existing table, not its columns or rows. The table passed
            /// in must belong to a DataSet, because that DataSet's settings are read in the
            /// comparisons below.
            /// </summary>
            internal KontaktadressenDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                // CaseSensitive, Locale and Namespace are copied only when they differ from the
                // DataSet's. A table that follows its DataSet therefore keeps inheriting instead
                // of being fixed to a copy of the value.
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Cultures are compared by their name strings. For example, "de-DE" against
                // "de-DE" is equal and leaves Locale inherited, while "en-US" against "de-DE"
                // copies "en-US".
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                // Prefix and MinimumCapacity are copied as they are, with no comparison against
                // the DataSet.
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            /// <summary>
            /// Column getters return the cached field. They are as current as the last InitClass or
            /// InitVars, and null if InitVars found no column of that name.
            /// </summary>
            public global::System.Data.DataColumn NameColumn {
                get {
                    return this.columnName;
                }
            }

            public global::System.Data.DataColumn VornameColumn {
                get {
                    return this.columnVorname;
                }
            }

            public global::System.Data.DataColumn GeburtstagColumn {
                get {
                    return this.columnGeburtstag;
                }
            }

            public global::System.Data.DataColumn StraßeColumn {
                get {
                    return this.columnStraße;
                }
            }

            public global::System.Data.DataColumn PostleitzahlColumn {
                get {
                    return this.columnPostleitzahl;
                }
            }

            public global::System.Data.DataColumn OrtColumn {
                get {
                    return this.columnOrt;
                }
            }

            public global::System.Data.DataColumn BundeslandColumn {
                get {
                    return this.columnBundesland;
                }
            }

            public global::System.Data.DataColumn LandColumn {
                get {
                    return this.columnLand;
                }
            }

            public global::System.Data.DataColumn PostfachColumn {
                get {
                    return this.columnPostfach;
                }
            }

            public global::System.Data.DataColumn EmailColumn {
                get {
                    return this.columnEmail;
                }
            }

            public global::System.Data.DataColumn TelefonvorwahlColumn {
                get {
                    return this.columnTelefonvorwahl;
                }
            }

            public global::System.Data.DataColumn TelefonColumn {
                get {
                    return this.columnTelefon;
                }
            }

            public global::System.Data.DataColumn MobilVorwahlColumn {
                get {
                    return this.columnMobilVorwahl;
                }
            }

            public global::System.Data.DataColumn MobilColumn {
                get {
                    return this.columnMobil;
                }
            }

            public global::System.Data.DataColumn FaxvorwahlColumn {
                get {
                    return this.columnFaxvorwahl;
                }
            }

            public global::System.Data.DataColumn FaxColumn {
                get {
                    return this.columnFax;
                }
            }

            public global::System.Data.DataColumn NotizenColumn {
                get {
                    return this.columnNotizen;
                }
            }

            /// <summary>
            /// Count equals Rows.Count. Browsable(false) keeps it out of designer property grids.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// The indexer reads Rows directly, so an index outside 0 to Count-1 throws from the
            /// row collection. The cast holds because every row of this table is made by
            /// NewRowFromBuilder as a KontaktadressenRow.
            /// </summary>
            public KontaktadressenRow this[int index] {
                get {
                    return ((KontaktadressenRow)(this.Rows[index]));
                }
            }

            /// <summary>
            /// The four typed events mirror the DataTable's own row events. They are raised from
            /// the On... overrides below, each after the untyped event of the same kind.
            /// </summary>
            public event KontaktadressenRowChangeEventHandler KontaktadressenRowChanging;

            public event KontaktadressenRowChangeEventHandler KontaktadressenRowChanged;

            public event KontaktadressenRowChangeEventHandler KontaktadressenRowDeleting;

            public event KontaktadressenRowChangeEventHandler KontaktadressenRowDeleted;

            /// <summary>
            /// Attaches a row made by NewKontaktadressenRow. Rows.Add checks constraints, raises
            /// the changing and changed events, and throws if the row already belongs to a table.
            /// </summary>
            public void AddKontaktadressenRow(KontaktadressenRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Enumerates the rows untyped, which lets foreach run over the table itself. Each item
            /// can be cast to KontaktadressenRow.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// The cached column fields of the clone are re-read from the clone's own Columns. The
            /// returned table has the columns but no rows.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                KontaktadressenDataTable cln = ((KontaktadressenDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// DataTable calls this when it needs a new instance of the same kind, as when cloning
            /// or copying, so those copies keep the typed class.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new KontaktadressenDataTable();
            }

            /// <summary>
            /// Looks each column up by its exact name. A name here that differs from the column's
            /// actual name leaves the field null, and the row property using it then fails.
            /// </summary>
            internal void InitVars() {
                this.columnName = base.Columns["Name"];
                this.columnVorname = base.Columns["Vorname"];
                this.columnGeburtstag = base.Columns["Geburtstag"];
                this.columnStraße = base.Columns["Straße"];
                this.columnPostleitzahl = base.Columns["Postleitzahl"];
                this.columnOrt = base.Columns["Ort"];
                this.columnBundesland = base.Columns["Bundesland"];
                this.columnLand = base.Columns["Land"];
                this.columnPostfach = base.Columns["Postfach"];
                this.columnEmail = base.Columns["Email"];
                this.columnTelefonvorwahl = base.Columns["Telefonvorwahl"];
                this.columnTelefon = base.Columns["Telefon"];
                this.columnMobilVorwahl = base.Columns["MobilVorwahl"];
                this.columnMobil = base.Columns["Mobil"];
                this.columnFaxvorwahl = base.Columns["Faxvorwahl"];
                this.columnFax = base.Columns["Fax"];
                this.columnNotizen = base.Columns["Notizen"];
            }

            /// <summary>
            /// The new row carries the table's schema but is not in Rows, and so not part of the
            /// DataSet's data, until AddKontaktadressenRow.
            /// </summary>
            public KontaktadressenRow NewKontaktadressenRow() {
                return ((KontaktadressenRow)(this.NewRow()));
            }

            /// <summary>
            /// Every row the table creates, whether by NewRow, loading or merging, comes through
            /// here as a KontaktadressenRow.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new KontaktadressenRow(builder);
            }

            /// <summary>
            /// Reported to DataTable as the row class, so arrays of rows it builds are typed.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(KontaktadressenRow);
            }

            /// <summary>
            /// The base call runs first, so handlers of the untyped RowChanged event see the change
            /// before the typed handlers. With no typed subscriber nothing more happens.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.KontaktadressenRowChanged != null)) {
                    this.KontaktadressenRowChanged(this, new KontaktadressenRowChangeEvent(((KontaktadressenRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Raised before a change is applied, after base.OnRowChanging has run its handlers. An
            /// exception thrown by a typed handler stops the change from proceeding.
            /// </summary>
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.KontaktadressenRowChanging != null)) {
                    this.KontaktadressenRowChanging(this, new KontaktadressenRowChangeEvent(((KontaktadressenRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Passes the deleted row on as a typed KontaktadressenRow together with its action.
            /// </summary>
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.KontaktadressenRowDeleted != null)) {
                    this.KontaktadressenRowDeleted(this, new KontaktadressenRowChangeEvent(((KontaktadressenRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Raised before deletion. The row still holds its values here, which a handler can
            /// read.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.KontaktadressenRowDeleting != null)) {
                    this.KontaktadressenRowDeleting(this, new KontaktadressenRowChangeEvent(((KontaktadressenRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Rows.Remove takes the row out of the collection at once instead of marking it
            /// Deleted. It leaves no deleted version behind for change tracking.
            /// </summary>
            public void RemoveKontaktadressenRow(KontaktadressenRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class KontaktadressenRow : global::System.Data.DataRow {
            /// <summary>
            /// The owning table is cached once, so each accessor reaches its column objects
            /// directly.
            /// </summary>
            private KontaktadressenDataTable tableKontaktadressen;

            internal KontaktadressenRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // The base constructor attaches the row to the table that created it through the
                // builder, so this cast reads that typed table.
                this.tableKontaktadressen = ((KontaktadressenDataTable)(this.Table));
            }

            /// <summary>
            /// A DBNull value makes the cast throw InvalidCastException. The getter turns that into
            /// a StrongTypingException naming the column and table, with the original as inner
            /// exception. Callers check IsNameNull first.
            /// </summary>
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableKontaktadressen.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.NameColumn] = value;
                }
            }

            /// <summary>
            /// True while the column holds DBNull, as on a new row before Name is assigned.
            /// </summary>
            public bool IsNameNull() {
                return this.IsNull(this.tableKontaktadressen.NameColumn);
            }

            /// <summary>
            /// Writes Convert.DBNull, which is DBNull.Value, so IsNameNull answers true afterwards.
            /// This is the way to clear a column, as the setter only takes a string.
            /// </summary>
            public void SetNameNull() {
                this[this.tableKontaktadressen.NameColumn] = global::System.Convert.DBNull;
            }

            public string Vorname {
                get {
                    try {
                        return ((string)(this[this.tableKontaktadressen.VornameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Vorname\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.VornameColumn] = value;
                }
            }

            public bool IsVornameNull() {
                return this.IsNull(this.tableKontaktadressen.VornameColumn);
            }

            public void SetVornameNull() {
                this[this.tableKontaktadressen.VornameColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// A DateTime value type. A missing birthday cannot come back as null, only as the
            /// StrongTypingException below, so IsGeburtstagNull is the way to detect it.
            /// </summary>
            public global::System.DateTime Geburtstag {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableKontaktadressen.GeburtstagColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Geburtstag\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.GeburtstagColumn] = value;
                }
            }

            public bool IsGeburtstagNull() {
                return this.IsNull(this.tableKontaktadressen.GeburtstagColumn);
            }

            /// <summary>
            /// Clears the birthday to DBNull. The Geburtstag getter throws for this row until a
            /// date is set again.
            /// </summary>
            public void SetGeburtstagNull() {
                this[this.tableKontaktadressen.GeburtstagColumn] = global::System.Convert.DBNull;
            }

            public string Straße {
                get {
                    try {
                        return ((string)(this[this.tableKontaktadressen.StraßeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Straße\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.StraßeColumn] = value;
                }
            }

            public bool IsStraßeNull() {
                return this.IsNull(this.tableKontaktadressen.StraßeColumn);
            }

            public void SetStraßeNull() {
                this[this.tableKontaktadressen.StraßeColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Postleitzahl is kept as a string, so a value such as "01234" keeps its leading zero.
            /// </summary>
            public string Postleitzahl {
                get {
                    try {
                        return ((string)(this[this.tableKontaktadressen.PostleitzahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Postleitzahl\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.PostleitzahlColumn] = value;
                }
            }

            public bool IsPostleitzahlNull() {
                return this.IsNull(this.tableKontaktadressen.PostleitzahlColumn);
            }

            public void SetPostleitzahlNull() {
                this[this.tableKontaktadressen.PostleitzahlColumn] = global::System.Convert.DBNull;
            }

            public string Ort {
                get {
                    try {
                        return ((string)(this[this.tableKontaktadressen.OrtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Ort\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.OrtColumn] = value;
                }
            }

            public bool IsOrtNull() {
                return this.IsNull(this.tableKontaktadressen.OrtColumn);
            }

            public void SetOrtNull() {
                this[this.tableKontaktadressen.OrtColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Bundesland and Land are independent string columns. Nothing here checks that they
            /// agree with each other or with Ort.
            /// </summary>
            public string Bundesland {
                get {
                    try {
                        return ((string)(this[this.tableKontaktadressen.BundeslandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bundesland\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.BundeslandColumn] = value;
                }
            }

            public bool IsBundeslandNull() {
                return this.IsNull(this.tableKontaktadressen.BundeslandColumn);
            }

            public void SetBundeslandNull() {
                this[this.tableKontaktadressen.BundeslandColumn] = global::System.Convert.DBNull;
            }

            public string Land {
                get {
                    try {
                        return ((string)(this[this.tableKontaktadressen.LandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Land\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.LandColumn] = value;
                }
            }

            public bool IsLandNull() {
                return this.IsNull(this.tableKontaktadressen.LandColumn);
            }

            public void SetLandNull() {
                this[this.tableKontaktadressen.LandColumn] = global::System.Convert.DBNull;
            }

            public string Postfach {
                get {
                    try {
                        return ((string)(this[this.tableKontaktadressen.PostfachColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Postfach\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.PostfachColumn] = value;
                }
            }

            public bool IsPostfachNull() {
                return this.IsNull(this.tableKontaktadressen.PostfachColumn);
            }

            public void SetPostfachNull() {
                this[this.tableKontaktadressen.PostfachColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The address is stored as given; no format check is done here.
            /// </summary>
            public string Email {
                get {
                    try {
                        return ((string)(this[this.tableKontaktadressen.EmailColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Email\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.EmailColumn] = value;
                }
            }

            public bool IsEmailNull() {
                return this.IsNull(this.tableKontaktadressen.EmailColumn);
            }

            public void SetEmailNull() {
                this[this.tableKontaktadressen.EmailColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Area code and number for phone, mobile and fax each sit in two separate columns. A
            /// caller joins them when needed.
            /// </summary>
            public string Telefonvorwahl {
                get {
                    try {
                        return ((string)(this[this.tableKontaktadressen.TelefonvorwahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Telefonvorwahl\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.TelefonvorwahlColumn] = value;
                }
            }

            public bool IsTelefonvorwahlNull() {
                return this.IsNull(this.tableKontaktadressen.TelefonvorwahlColumn);
            }

            public void SetTelefonvorwahlNull() {
                this[this.tableKontaktadressen.TelefonvorwahlColumn] = global::System.Convert.DBNull;
            }

            public string Telefon {
                get {
                    try {
                        return ((string)(this[this.tableKontaktadressen.TelefonColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Telefon\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.TelefonColumn] = value;
                }
            }

            public bool IsTelefonNull() {
                return this.IsNull(this.tableKontaktadressen.TelefonColumn);
            }

            public void SetTelefonNull() {
                this[this.tableKontaktadressen.TelefonColumn] = global::System.Convert.DBNull;
            }

            public string MobilVorwahl {
                get {
                    try {
                        return ((string)(this[this.tableKontaktadressen.MobilVorwahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MobilVorwahl\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.MobilVorwahlColumn] = value;
                }
            }

            public bool IsMobilVorwahlNull() {
                return this.IsNull(this.tableKontaktadressen.MobilVorwahlColumn);
            }

            public void SetMobilVorwahlNull() {
                this[this.tableKontaktadressen.MobilVorwahlColumn] = global::System.Convert.DBNull;
            }

            public string Mobil {
                get {
                    try {
                        return ((string)(this[this.tableKontaktadressen.MobilColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Mobil\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.MobilColumn] = value;
                }
            }

            public bool IsMobilNull() {
                return this.IsNull(this.tableKontaktadressen.MobilColumn);
            }

            public void SetMobilNull() {
                this[this.tableKontaktadressen.MobilColumn] = global::System.Convert.DBNull;
            }

            public string Faxvorwahl {
                get {
                    try {
                        return ((string)(this[this.tableKontaktadressen.FaxvorwahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Faxvorwahl\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.FaxvorwahlColumn] = value;
                }
            }

            public bool IsFaxvorwahlNull() {
                return this.IsNull(this.tableKontaktadressen.FaxvorwahlColumn);
            }

            public void SetFaxvorwahlNull() {
                this[this.tableKontaktadressen.FaxvorwahlColumn] = global::System.Convert.DBNull;
            }

            public string Fax {
                get {
                    try {
                        return ((string)(this[this.tableKontaktadressen.FaxColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Fax\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.FaxColumn] = value;
                }
            }

            public bool IsFaxNull() {
                return this.IsNull(this.tableKontaktadressen.FaxColumn);
            }

            public void SetFaxNull() {
                this[this.tableKontaktadressen.FaxColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Notizen follows the same get, set, test and clear pattern as every other column of
            /// this row.
            /// </summary>
            public string Notizen {
                get {
                    try {
                        return ((string)(this[this.tableKontaktadressen.NotizenColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Notizen\' in table \'Kontaktadressen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKontaktadressen.NotizenColumn] = value;
                }
            }

            public bool IsNotizenNull() {
                return this.IsNull(this.tableKontaktadressen.NotizenColumn);
            }

            public void SetNotizenNull() {
                this[this.tableKontaktadressen.NotizenColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        /// Event data for the typed row events. It holds the row as KontaktadressenRow and the
        /// DataRowAction, for example Add when a row enters the table, Change on a value update, or
        /// Delete on deletion.
        /// </summary>
        public class KontaktadressenRowChangeEvent : global::System.EventArgs {
            private KontaktadressenRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public KontaktadressenRowChangeEvent(KontaktadressenRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public KontaktadressenRow Row {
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
        /// Signature shared by the four Kontaktadressen row events. The sender is the table that
        /// raised it.
        /// </summary>
        public delegate void KontaktadressenRowChangeEventHandler(object sender, KontaktadressenRowChangeEvent e);

        public partial class OrtDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Six cached columns for the Ort rows. Staat and Land are separate string columns, and
            /// nothing in this table relates one to the other.
            /// </summary>
            private global::System.Data.DataColumn columnOrtsname;

            private global::System.Data.DataColumn columnPostleitzahl;

            private global::System.Data.DataColumn columnVorwahl;

            private global::System.Data.DataColumn columnBundesland;

            private global::System.Data.DataColumn columnStaat;

            private global::System.Data.DataColumn columnLand;

            /// <summary>
            /// Names the table Ort before InitClass. This is the name under which the DataSet's
            /// InitVars finds it.
            /// </summary>
            public OrtDataTable() {
                this.TableName = "Ort";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Takes over only the settings of a table that belongs to a DataSet. It reads that
            /// DataSet's values to decide what to copy.
            /// </summary>
            internal OrtDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                // Inherited settings are left inherited. Only a case sensitivity, culture or
                // namespace that differs from the DataSet's is set on this table.
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                // Copied without comparison, like in the other tables.
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            /// <summary>
            /// Returns the field filled by InitClass or InitVars. It is null if no column named
            /// Ortsname was found.
            /// </summary>
            public global::System.Data.DataColumn OrtsnameColumn {
                get {
                    return this.columnOrtsname;
                }
            }

            public global::System.Data.DataColumn PostleitzahlColumn {
                get {
                    return this.columnPostleitzahl;
                }
            }

            public global::System.Data.DataColumn VorwahlColumn {
                get {
                    return this.columnVorwahl;
                }
            }

            public global::System.Data.DataColumn BundeslandColumn {
                get {
                    return this.columnBundesland;
                }
            }

            public global::System.Data.DataColumn StaatColumn {
                get {
                    return this.columnStaat;
                }
            }

            public global::System.Data.DataColumn LandColumn {
                get {
                    return this.columnLand;
                }
            }

            /// <summary>
            /// Same as Rows.Count, for example 0 on a fresh table.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Typed view of Rows[index]. The index must lie from 0 to Count-1, or the row
            /// collection throws.
            /// </summary>
            public OrtRow this[int index] {
                get {
                    return ((OrtRow)(this.Rows[index]));
                }
            }

            /// <summary>
            /// Typed counterparts of the table's row events, raised by the overrides further down.
            /// </summary>
            public event OrtRowChangeEventHandler OrtRowChanging;

            public event OrtRowChangeEventHandler OrtRowChanged;

            public event OrtRowChangeEventHandler OrtRowDeleting;

            public event OrtRowChangeEventHandler OrtRowDeleted;

            /// <summary>
            /// Attaching raises the changing and changed events and checks constraints. A row that
            /// already belongs to a table is refused with an exception.
            /// </summary>
            public void AddOrtRow(OrtRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Untyped enumeration over Rows. Each item is an OrtRow.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// The clone gets the columns without the rows. InitVars points its cached column
            /// fields at those columns.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                OrtDataTable cln = ((OrtDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Keeps clones and copies of this table typed as OrtDataTable.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new OrtDataTable();
            }

            /// <summary>
            /// Name lookups must match the column names exactly, including case where the table is
            /// case-sensitive. A mismatch leaves that field null.
            /// </summary>
            internal void InitVars() {
                this.columnOrtsname = base.Columns["Ortsname"];
                this.columnPostleitzahl = base.Columns["Postleitzahl"];
                this.columnVorwahl = base.Columns["Vorwahl"];
                this.columnBundesland = base.Columns["Bundesland"];
                this.columnStaat = base.Columns["Staat"];
                this.columnLand = base.Columns["Land"];
            }

            /// <summary>
            /// Detached until AddOrtRow. Every column is DBNull unless the columns set defaults.
            /// </summary>
            public OrtRow NewOrtRow() {
                return ((OrtRow)(this.NewRow()));
            }

            /// <summary>
            /// All rows of this table are created here, so casts to OrtRow elsewhere hold.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new OrtRow(builder);
            }

            /// <summary>
            /// The row class reported to DataTable for building typed row arrays.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(OrtRow);
            }

            /// <summary>
            /// The base handler runs first, then the typed OrtRowChanged event with the same row
            /// and action.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.OrtRowChanged != null)) {
                    this.OrtRowChanged(this, new OrtRowChangeEvent(((OrtRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Runs before the change takes effect. An exception from a handler prevents it.
            /// </summary>
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.OrtRowChanging != null)) {
                    this.OrtRowChanging(this, new OrtRowChangeEvent(((OrtRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Typed notice after an Ort row has been deleted.
            /// </summary>
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.OrtRowDeleted != null)) {
                    this.OrtRowDeleted(this, new OrtRowChangeEvent(((OrtRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Typed notice before deletion, while the row's values can still be read.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.OrtRowDeleting != null)) {
                    this.OrtRowDeleting(this, new OrtRowChangeEvent(((OrtRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Removal is immediate and leaves no Deleted row behind, unlike marking the row with
            /// Delete.
            /// </summary>
            public void RemoveOrtRow(OrtRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class OrtRow : global::System.Data.DataRow {
            /// <summary>
            /// The typed table, cached at construction, supplies the column objects every accessor
            /// uses.
            /// </summary>
            private OrtDataTable tableOrt;

            internal OrtRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // The row knows its table from the builder, so the cast yields the creating
                // OrtDataTable.
                this.tableOrt = ((OrtDataTable)(this.Table));
            }

            /// <summary>
            /// A DBNull Ortsname becomes a StrongTypingException naming column and table. Test
            /// IsOrtsnameNull before reading.
            /// </summary>
            public string Ortsname {
                get {
                    try {
                        return ((string)(this[this.tableOrt.OrtsnameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Ortsname\' in table \'Ort\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOrt.OrtsnameColumn] = value;
                }
            }

            /// <summary>
            /// True while Ortsname is DBNull, as on a row fresh from NewOrtRow.
            /// </summary>
            public bool IsOrtsnameNull() {
                return this.IsNull(this.tableOrt.OrtsnameColumn);
            }

            /// <summary>
            /// Clears the column to DBNull. After that IsOrtsnameNull answers true and the getter
            /// throws.
            /// </summary>
            public void SetOrtsnameNull() {
                this[this.tableOrt.OrtsnameColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Stored as a string, so leading zeros of a postal code are kept.
            /// </summary>
            public string Postleitzahl {
                get {
                    try {
                        return ((string)(this[this.tableOrt.PostleitzahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Postleitzahl\' in table \'Ort\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOrt.PostleitzahlColumn] = value;
                }
            }

            public bool IsPostleitzahlNull() {
                return this.IsNull(this.tableOrt.PostleitzahlColumn);
            }

            public void SetPostleitzahlNull() {
                this[this.tableOrt.PostleitzahlColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The area code sits in its own column, separate from any postal code or place name.
            /// </summary>
            public string Vorwahl {
                get {
                    try {
                        return ((string)(this[this.tableOrt.VorwahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Vorwahl\' in table \'Ort\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOrt.VorwahlColumn] = value;
                }
            }

            public bool IsVorwahlNull() {
                return this.IsNull(this.tableOrt.VorwahlColumn);
            }

            public void SetVorwahlNull() {
                this[this.tableOrt.VorwahlColumn] = global::System.Convert.DBNull;
            }

            public string Bundesland {
                get {
                    try {
                        return ((string)(this[this.tableOrt.BundeslandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bundesland\' in table \'Ort\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOrt.BundeslandColumn] = value;
                }
            }

            public bool IsBundeslandNull() {
                return this.IsNull(this.tableOrt.BundeslandColumn);
            }

            public void SetBundeslandNull() {
                this[this.tableOrt.BundeslandColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Staat is a string read, tested and cleared like the other Ort columns.
            /// </summary>
            public string Staat {
                get {
                    try {
                        return ((string)(this[this.tableOrt.StaatColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Staat\' in table \'Ort\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOrt.StaatColumn] = value;
                }
            }

            public bool IsStaatNull() {
                return this.IsNull(this.tableOrt.StaatColumn);
            }

            public void SetStaatNull() {
                this[this.tableOrt.StaatColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Land is independent of Staat and Bundesland here. No check ties their values
            /// together.
            /// </summary>
            public string Land {
                get {
                    try {
                        return ((string)(this[this.tableOrt.LandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Land\' in table \'Ort\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOrt.LandColumn] = value;
                }
            }

            public bool IsLandNull() {
                return this.IsNull(this.tableOrt.LandColumn);
            }

            public void SetLandNull() {
                this[this.tableOrt.LandColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        /// Event data carrying the OrtRow and the DataRowAction, such as Add, Change or Delete, for
        /// the typed Ort events.
        /// </summary>
        public class OrtRowChangeEvent : global::System.EventArgs {
            private OrtRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public OrtRowChangeEvent(OrtRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public OrtRow Row {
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
        /// Handler signature for the four Ort row events. The sender is the OrtDataTable.
        /// </summary>
        public delegate void OrtRowChangeEventHandler(object sender, OrtRowChangeEvent e);

        public partial class RohstoffpreisDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Three cached columns: Bezeichnung as a string, Wert and ProKilogramm as decimals,
            /// judging by the row accessors.
            /// </summary>
            private global::System.Data.DataColumn columnBezeichnung;

            private global::System.Data.DataColumn columnWert;

            private global::System.Data.DataColumn columnProKilogramm;

            /// <summary>
            /// Named Rohstoffpreis before InitClass, the name the DataSet's InitVars looks up.
            /// </summary>
            public RohstoffpreisDataTable() {
                this.TableName = "Rohstoffpreis";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies the settings of a table in a DataSet, not its data. The table must have a
            /// DataSet for the comparisons to work.
            /// </summary>
            internal RohstoffpreisDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                // Case sensitivity, culture and namespace are copied only when they differ from
                // the DataSet's, so equal settings stay inherited.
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

            /// <summary>
            /// Each column getter returns its cached field unchanged.
            /// </summary>
            public global::System.Data.DataColumn BezeichnungColumn {
                get {
                    return this.columnBezeichnung;
                }
            }

            public global::System.Data.DataColumn WertColumn {
                get {
                    return this.columnWert;
                }
            }

            public global::System.Data.DataColumn ProKilogrammColumn {
                get {
                    return this.columnProKilogramm;
                }
            }

            /// <summary>
            /// Row count of the table, taken from Rows.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Typed access by position. An index outside 0 to Count-1 throws.
            /// </summary>
            public RohstoffpreisRow this[int index] {
                get {
                    return ((RohstoffpreisRow)(this.Rows[index]));
                }
            }

            /// <summary>
            /// Typed row events for Rohstoffpreis, fed by the On... overrides.
            /// </summary>
            public event RohstoffpreisRowChangeEventHandler RohstoffpreisRowChanging;

            public event RohstoffpreisRowChangeEventHandler RohstoffpreisRowChanged;

            public event RohstoffpreisRowChangeEventHandler RohstoffpreisRowDeleting;

            public event RohstoffpreisRowChangeEventHandler RohstoffpreisRowDeleted;

            /// <summary>
            /// Attaches a detached row, with constraint checks and change events. A row already in
            /// a table is rejected.
            /// </summary>
            public void AddRohstoffpreisRow(RohstoffpreisRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Lets foreach run over the table. Items are RohstoffpreisRow objects typed as object.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// The clone has the schema but no rows. InitVars rebinds its column fields to the
            /// clone's own columns.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                RohstoffpreisDataTable cln = ((RohstoffpreisDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Ensures clones and copies are RohstoffpreisDataTable instances.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new RohstoffpreisDataTable();
            }

            /// <summary>
            /// Name lookups for the three columns. An absent name leaves its field null.
            /// </summary>
            internal void InitVars() {
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                this.columnWert = base.Columns["Wert"];
                this.columnProKilogramm = base.Columns["ProKilogramm"];
            }

            /// <summary>
            /// The new row is detached, with every column DBNull unless defaults are set.
            /// </summary>
            public RohstoffpreisRow NewRohstoffpreisRow() {
                return ((RohstoffpreisRow)(this.NewRow()));
            }

            /// <summary>
            /// All rows of the table are created here as RohstoffpreisRow.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new RohstoffpreisRow(builder);
            }

            /// <summary>
            /// Row class reported to DataTable for typed row arrays.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(RohstoffpreisRow);
            }

            /// <summary>
            /// After the base event, subscribers of the typed changed event get the same row and
            /// action.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.RohstoffpreisRowChanged != null)) {
                    this.RohstoffpreisRowChanged(this, new RohstoffpreisRowChangeEvent(((RohstoffpreisRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Before a change is applied. An exception from a handler stops it.
            /// </summary>
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.RohstoffpreisRowChanging != null)) {
                    this.RohstoffpreisRowChanging(this, new RohstoffpreisRowChangeEvent(((RohstoffpreisRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// After deletion, typed.
            /// </summary>
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.RohstoffpreisRowDeleted != null)) {
                    this.RohstoffpreisRowDeleted(this, new RohstoffpreisRowChangeEvent(((RohstoffpreisRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Before deletion, while the row's values are still readable.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.RohstoffpreisRowDeleting != null)) {
                    this.RohstoffpreisRowDeleting(this, new RohstoffpreisRowChangeEvent(((RohstoffpreisRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Removes the row from Rows outright, leaving no deleted version for change tracking.
            /// </summary>
            public void RemoveRohstoffpreisRow(RohstoffpreisRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class RohstoffpreisRow : global::System.Data.DataRow {
            /// <summary>
            /// The typed table, cached so accessors use its column objects directly.
            /// </summary>
            private RohstoffpreisDataTable tableRohstoffpreis;

            internal RohstoffpreisRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // The cast yields the RohstoffpreisDataTable that created this row through the
                // builder.
                this.tableRohstoffpreis = ((RohstoffpreisDataTable)(this.Table));
            }

            /// <summary>
            /// A DBNull Bezeichnung becomes a StrongTypingException naming column and table.
            /// </summary>
            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableRohstoffpreis.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bezeichnung\' in table \'Rohstoffpreis\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRohstoffpreis.BezeichnungColumn] = value;
                }
            }

            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableRohstoffpreis.BezeichnungColumn);
            }

            public void SetBezeichnungNull() {
                this[this.tableRohstoffpreis.BezeichnungColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Wert is unboxed as decimal. A missing value throws StrongTypingException rather than
            /// giving 0, so check IsWertNull before arithmetic on it.
            /// </summary>
            public decimal Wert {
                get {
                    try {
                        return ((decimal)(this[this.tableRohstoffpreis.WertColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Wert\' in table \'Rohstoffpreis\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRohstoffpreis.WertColumn] = value;
                }
            }

            public bool IsWertNull() {
                return this.IsNull(this.tableRohstoffpreis.WertColumn);
            }

            /// <summary>
            /// Resets Wert to DBNull. A later read throws until a number is set again.
            /// </summary>
            public void SetWertNull() {
                this[this.tableRohstoffpreis.WertColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// ProKilogramm is another decimal read the same way. Nothing here combines it with
            /// Wert; any calculation with both happens in the caller.
            /// </summary>
            public decimal ProKilogramm {
                get {
                    try {
                        return ((decimal)(this[this.tableRohstoffpreis.ProKilogrammColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ProKilogramm\' in table \'Rohstoffpreis\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRohstoffpreis.ProKilogrammColumn] = value;
                }
            }

            /// <summary>
            /// True when ProKilogramm holds DBNull. This is the test to use before reading the
            /// decimal.
            /// </summary>
            public bool IsProKilogrammNull() {
                return this.IsNull(this.tableRohstoffpreis.ProKilogrammColumn);
            }

            public void SetProKilogrammNull() {
                this[this.tableRohstoffpreis.ProKilogrammColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        /// Event data for the typed Rohstoffpreis events: the row and its DataRowAction, such as
        /// Add, Change or Delete.
        /// </summary>
        public class RohstoffpreisRowChangeEvent : global::System.EventArgs {
            private RohstoffpreisRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public RohstoffpreisRowChangeEvent(RohstoffpreisRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public RohstoffpreisRow Row {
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
        /// Handler signature for the Rohstoffpreis row events. The sender is the table.
        /// </summary>
        public delegate void RohstoffpreisRowChangeEventHandler(object sender, RohstoffpreisRowChangeEvent e);

        public partial class TermineDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Thirteen cached columns for the Termine rows. The row accessors use these instead of
            /// name lookups, so each must be bound by InitClass or InitVars.
            /// </summary>
            private global::System.Data.DataColumn columnBetreff;

            private global::System.Data.DataColumn columnBemerkung;

            private global::System.Data.DataColumn columnDatum;

            /// <summary>
            /// Uhrzeit and Uhrzeit_Ende are DateTime columns, separate from the Datum column.
            /// Nothing here merges a date with a time.
            /// </summary>
            private global::System.Data.DataColumn columnUhrzeit;

            private global::System.Data.DataColumn columnUhrzeit_Ende;

            private global::System.Data.DataColumn columnErinnerung;

            private global::System.Data.DataColumn columnDatum_der_Erinnerung;

            private global::System.Data.DataColumn columnWarnsignal_der_Erinnerung;

            /// <summary>
            /// Dringlichkeit is read as int, while Priorität is read as string, so the two are not
            /// interchangeable.
            /// </summary>
            private global::System.Data.DataColumn columnDringlichkeit;

            private global::System.Data.DataColumn columnPriorität;

            private global::System.Data.DataColumn columnErledigt;

            private global::System.Data.DataColumn columnPeriodisch;

            private global::System.Data.DataColumn columnTeilnehmertyp;

            /// <summary>
            /// Named Termine before InitClass, the name the DataSet's InitVars looks up.
            /// </summary>
            public TermineDataTable() {
                this.TableName = "Termine";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies the settings of a table that belongs to a DataSet, not its columns or rows.
            /// </summary>
            internal TermineDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                // Only values differing from the DataSet's are set, so inherited case sensitivity,
                // culture and namespace stay inherited.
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

            /// <summary>
            /// Column getters return the cached fields as InitClass or InitVars left them.
            /// </summary>
            public global::System.Data.DataColumn BetreffColumn {
                get {
                    return this.columnBetreff;
                }
            }

            public global::System.Data.DataColumn BemerkungColumn {
                get {
                    return this.columnBemerkung;
                }
            }

            public global::System.Data.DataColumn DatumColumn {
                get {
                    return this.columnDatum;
                }
            }

            public global::System.Data.DataColumn UhrzeitColumn {
                get {
                    return this.columnUhrzeit;
                }
            }

            public global::System.Data.DataColumn Uhrzeit_EndeColumn {
                get {
                    return this.columnUhrzeit_Ende;
                }
            }

            public global::System.Data.DataColumn ErinnerungColumn {
                get {
                    return this.columnErinnerung;
                }
            }

            public global::System.Data.DataColumn Datum_der_ErinnerungColumn {
                get {
                    return this.columnDatum_der_Erinnerung;
                }
            }

            public global::System.Data.DataColumn Warnsignal_der_ErinnerungColumn {
                get {
                    return this.columnWarnsignal_der_Erinnerung;
                }
            }

            public global::System.Data.DataColumn DringlichkeitColumn {
                get {
                    return this.columnDringlichkeit;
                }
            }

            public global::System.Data.DataColumn PrioritätColumn {
                get {
                    return this.columnPriorität;
                }
            }

            public global::System.Data.DataColumn ErledigtColumn {
                get {
                    return this.columnErledigt;
                }
            }

            public global::System.Data.DataColumn PeriodischColumn {
                get {
                    return this.columnPeriodisch;
                }
            }

            public global::System.Data.DataColumn TeilnehmertypColumn {
                get {
                    return this.columnTeilnehmertyp;
                }
            }

            /// <summary>
            /// Number of rows, straight from Rows.Count.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Typed indexer over Rows. An out-of-range index throws.
            /// </summary>
            public TermineRow this[int index] {
                get {
                    return ((TermineRow)(this.Rows[index]));
                }
            }

            /// <summary>
            /// Typed row events for Termine, raised from the overrides below after the untyped
            /// events.
            /// </summary>
            public event TermineRowChangeEventHandler TermineRowChanging;

            public event TermineRowChangeEventHandler TermineRowChanged;

            public event TermineRowChangeEventHandler TermineRowDeleting;

            public event TermineRowChangeEventHandler TermineRowDeleted;

            /// <summary>
            /// Attaches a new row, checking constraints and raising the change events. A row
            /// already in a table is refused.
            /// </summary>
            public void AddTermineRow(TermineRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Untyped enumeration of the rows for foreach over the table.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// The clone has columns without rows, and InitVars rebinds the thirteen column fields
            /// to them.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                TermineDataTable cln = ((TermineDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Makes clones and copies of the table TermineDataTable instances.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new TermineDataTable();
            }

            /// <summary>
            /// Each column is found by exact name, including underscores such as
            /// Datum_der_Erinnerung. A mismatch leaves that field null.
            /// </summary>
            internal void InitVars() {
                this.columnBetreff = base.Columns["Betreff"];
                this.columnBemerkung = base.Columns["Bemerkung"];
                this.columnDatum = base.Columns["Datum"];
                this.columnUhrzeit = base.Columns["Uhrzeit"];
                this.columnUhrzeit_Ende = base.Columns["Uhrzeit_Ende"];
                this.columnErinnerung = base.Columns["Erinnerung"];
                this.columnDatum_der_Erinnerung = base.Columns["Datum_der_Erinnerung"];
                this.columnWarnsignal_der_Erinnerung = base.Columns["Warnsignal_der_Erinnerung"];
                this.columnDringlichkeit = base.Columns["Dringlichkeit"];
                this.columnPriorität = base.Columns["Priorität"];
                this.columnErledigt = base.Columns["Erledigt"];
                this.columnPeriodisch = base.Columns["Periodisch"];
                this.columnTeilnehmertyp = base.Columns["Teilnehmertyp"];
            }

            /// <summary>
            /// Detached until AddTermineRow. Every column starts as DBNull unless the columns set
            /// defaults.
            /// </summary>
            public TermineRow NewTermineRow() {
                return ((TermineRow)(this.NewRow()));
            }

            /// <summary>
            /// Every Termine row is created here, so it is a TermineRow.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new TermineRow(builder);
            }

            /// <summary>
            /// Row class reported to DataTable for building typed row arrays.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(TermineRow);
            }

            /// <summary>
            /// Base handlers run first, then the typed TermineRowChanged event with the same row
            /// and action.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.TermineRowChanged != null)) {
                    this.TermineRowChanged(this, new TermineRowChangeEvent(((TermineRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Before a change applies. A throwing handler stops the change.
            /// </summary>
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.TermineRowChanging != null)) {
                    this.TermineRowChanging(this, new TermineRowChangeEvent(((TermineRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Typed notice after a Termine row is deleted.
            /// </summary>
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.TermineRowDeleted != null)) {
                    this.TermineRowDeleted(this, new TermineRowChangeEvent(((TermineRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Typed notice before deletion, while values are still readable.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.TermineRowDeleting != null)) {
                    this.TermineRowDeleting(this, new TermineRowChangeEvent(((TermineRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Removes outright, so no Deleted row version is kept.
            /// </summary>
            public void RemoveTermineRow(TermineRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class TermineRow : global::System.Data.DataRow {
            /// <summary>
            /// The typed table, cached so every accessor reaches its column objects directly.
            /// </summary>
            private TermineDataTable tableTermine;

            internal TermineRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // The cast yields the TermineDataTable that created this row.
                this.tableTermine = ((TermineDataTable)(this.Table));
            }

            /// <summary>
            /// A DBNull Betreff becomes a StrongTypingException naming the column and table.
            /// </summary>
            public string Betreff {
                get {
                    try {
                        return ((string)(this[this.tableTermine.BetreffColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Betreff\' in table \'Termine\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTermine.BetreffColumn] = value;
                }
            }

            public bool IsBetreffNull() {
                return this.IsNull(this.tableTermine.BetreffColumn);
            }

            public void SetBetreffNull() {
                this[this.tableTermine.BetreffColumn] = global::System.Convert.DBNull;
            }

            public string Bemerkung {
                get {
                    try {
                        return ((string)(this[this.tableTermine.BemerkungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bemerkung\' in table \'Termine\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTermine.BemerkungColumn] = value;
                }
            }

            public bool IsBemerkungNull() {
                return this.IsNull(this.tableTermine.BemerkungColumn);
            }

            public void SetBemerkungNull() {
                this[this.tableTermine.BemerkungColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Datum is a DateTime value. A missing date surfaces only as the exception below, so
            /// IsDatumNull is the test to use.
            /// </summary>
            public global::System.DateTime Datum {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableTermine.DatumColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Datum\' in table \'Termine\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTermine.DatumColumn] = value;
                }
            }

            public bool IsDatumNull() {
                return this.IsNull(this.tableTermine.DatumColumn);
            }

            public void SetDatumNull() {
                this[this.tableTermine.DatumColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Uhrzeit is held as a full DateTime apart from Datum. A caller combining them takes
            /// the date from one and the time from the other.
            /// </summary>
            public global::System.DateTime Uhrzeit {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableTermine.UhrzeitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Uhrzeit\' in table \'Termine\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTermine.UhrzeitColumn] = value;
                }
            }

            public bool IsUhrzeitNull() {
                return this.IsNull(this.tableTermine.UhrzeitColumn);
            }

            public void SetUhrzeitNull() {
                this[this.tableTermine.UhrzeitColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Uhrzeit_Ende has its own DBNull state. A row can have a start time but no end time,
            /// so check IsUhrzeit_EndeNull separately.
            /// </summary>
            public global::System.DateTime Uhrzeit_Ende {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableTermine.Uhrzeit_EndeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Uhrzeit_Ende\' in table \'Termine\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTermine.Uhrzeit_EndeColumn] = value;
                }
            }

            public bool IsUhrzeit_EndeNull() {
                return this.IsNull(this.tableTermine.Uhrzeit_EndeColumn);
            }

            public void SetUhrzeit_EndeNull() {
                this[this.tableTermine.Uhrzeit_EndeColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Erinnerung is a bool with no default. A row where it was never set throws here
            /// rather than returning false.
            /// </summary>
            public bool Erinnerung {
                get {
                    try {
                        return ((bool)(this[this.tableTermine.ErinnerungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Erinnerung\' in table \'Termine\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTermine.ErinnerungColumn] = value;
                }
            }

            public bool IsErinnerungNull() {
                return this.IsNull(this.tableTermine.ErinnerungColumn);
            }

            public void SetErinnerungNull() {
                this[this.tableTermine.ErinnerungColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Datum_der_Erinnerung is independent of the Erinnerung flag. Nothing here requires
            /// one when the other is set.
            /// </summary>
            public global::System.DateTime Datum_der_Erinnerung {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableTermine.Datum_der_ErinnerungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Datum_der_Erinnerung\' in table \'Termine\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTermine.Datum_der_ErinnerungColumn] = value;
                }
            }

            public bool IsDatum_der_ErinnerungNull() {
                return this.IsNull(this.tableTermine.Datum_der_ErinnerungColumn);
            }

            public void SetDatum_der_ErinnerungNull() {
                this[this.tableTermine.Datum_der_ErinnerungColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// A second bool column, read and cleared like Erinnerung. It is tested with its own
            /// IsWarnsignal_der_ErinnerungNull.
            /// </summary>
            public bool Warnsignal_der_Erinnerung {
                get {
                    try {
                        return ((bool)(this[this.tableTermine.Warnsignal_der_ErinnerungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Warnsignal_der_Erinnerung\' in table \'Termine\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTermine.Warnsignal_der_ErinnerungColumn] = value;
                }
            }

            public bool IsWarnsignal_der_ErinnerungNull() {
                return this.IsNull(this.tableTermine.Warnsignal_der_ErinnerungColumn);
            }

            public void SetWarnsignal_der_ErinnerungNull() {
                this[this.tableTermine.Warnsignal_der_ErinnerungColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Dringlichkeit unboxes as int. A DBNull value throws StrongTypingException rather
            /// than yielding 0.
            /// </summary>
            public int Dringlichkeit {
                get {
                    try {
                        return ((int)(this[this.tableTermine.DringlichkeitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Dringlichkeit\' in table \'Termine\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTermine.DringlichkeitColumn] = value;
                }
            }

            public bool IsDringlichkeitNull() {
                return this.IsNull(this.tableTermine.DringlichkeitColumn);
            }

            public void SetDringlichkeitNull() {
                this[this.tableTermine.DringlichkeitColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Priorität is stored as text, unlike the int Dringlichkeit. No ordering between
            /// values is defined here.
            /// </summary>
            public string Priorität {
                get {
                    try {
                        return ((string)(this[this.tableTermine.PrioritätColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Priorität\' in table \'Termine\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTermine.PrioritätColumn] = value;
                }
            }

            public bool IsPrioritätNull() {
                return this.IsNull(this.tableTermine.PrioritätColumn);
            }

            public void SetPrioritätNull() {
                this[this.tableTermine.PrioritätColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Erledigt is a bool. A missing value throws on read, so IsErledigtNull distinguishes
            /// "not set" from false.
            /// </summary>
            public bool Erledigt {
                get {
                    try {
                        return ((bool)(this[this.tableTermine.ErledigtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Erledigt\' in table \'Termine\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTermine.ErledigtColumn] = value;
                }
            }

            public bool IsErledigtNull() {
                return this.IsNull(this.tableTermine.ErledigtColumn);
            }

            public void SetErledigtNull() {
                this[this.tableTermine.ErledigtColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Periodisch is a bool read and cleared like the other flag columns.
            /// </summary>
            public bool Periodisch {
                get {
                    try {
                        return ((bool)(this[this.tableTermine.PeriodischColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Periodisch\' in table \'Termine\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTermine.PeriodischColumn] = value;
                }
            }

            public bool IsPeriodischNull() {
                return this.IsNull(this.tableTermine.PeriodischColumn);
            }

            public void SetPeriodischNull() {
                this[this.tableTermine.PeriodischColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Teilnehmertyp is a free string column, with no list of allowed values checked here.
            /// </summary>
            public string Teilnehmertyp {
                get {
                    try {
                        return ((string)(this[this.tableTermine.TeilnehmertypColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Teilnehmertyp\' in table \'Termine\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTermine.TeilnehmertypColumn] = value;
                }
            }

            public bool IsTeilnehmertypNull() {
                return this.IsNull(this.tableTermine.TeilnehmertypColumn);
            }

            /// <summary>
            /// Clears the last Termine column to DBNull, like every other Set...Null method.
            /// </summary>
            public void SetTeilnehmertypNull() {
                this[this.tableTermine.TeilnehmertypColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        /// Event data for the typed Termine events: the TermineRow and its DataRowAction, such as
        /// Add, Change or Delete.
        /// </summary>
        public class TermineRowChangeEvent : global::System.EventArgs {
            private TermineRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public TermineRowChangeEvent(TermineRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public TermineRow Row {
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
        /// Handler signature for the four Termine row events. The sender is the TermineDataTable.
        /// </summary>
        public delegate void TermineRowChangeEventHandler(object sender, TermineRowChangeEvent e);
    }
}
