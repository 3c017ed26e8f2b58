// The parts of the typed DataSet TechnologieDataSet that none of its fragments holds: the DataSet itself
// (tables, constructor, InitClass), and per table the pieces its fragments lack (columns,
// constructors, typed row accessors, events), in the fragments' own pattern.
namespace Import.DataSetKlassen.PPS {

    public partial class TechnologieDataSet : global::System.Data.DataSet {

        /// <summary>
        /// Cached typed reference to the Technologie table. InitClass sets it on construction and
        /// InitVars re-reads it after cloning, so the Technologie property needs no lookup in
        /// Tables.
        /// </summary>
        private TechnologieDataTable tableTechnologie;

        /// <summary>
        /// Same role for TechnologiePosition. If InitVars finds no table with that name, the field
        /// becomes null and the property returns null.
        /// </summary>
        private TechnologiePositionDataTable tableTechnologiePosition;

        /// <summary>
        /// Browsable(false) only hides the property from designer property grids; access from code
        /// is unaffected.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public TechnologieDataTable Technologie {
            get {
                return this.tableTechnologie;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public TechnologiePositionDataTable TechnologiePosition {
            get {
                return this.tableTechnologiePosition;
            }
        }

        /// <summary>
        /// BeginInit and EndInit bracket InitClass so the setup counts as one initialization. The
        /// caller receives a DataSet that already holds both empty tables, with every column field
        /// set.
        /// </summary>
        public TechnologieDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        private void InitClass() {
            // DataSetName becomes the root element name in WriteXml and WriteXmlSchema output,
            // including the schema produced by GetSchemaSerializable.
            this.DataSetName = "TechnologieDataSet";
            this.Prefix = "";
            // The culture is fixed regardless of the machine's culture. Tables inherit it unless
            // they set their own Locale, and it governs string comparison and sorting inside them.
            this.Locale = new global::System.Globalization.CultureInfo("de-DE");
            // With EnforceConstraints on, any constraint on these tables is checked as rows
            // change, and a violating change throws instead of being stored.
            this.EnforceConstraints = true;
            // Tables are added in this order, so Tables[0] is Technologie and Tables[1] is
            // TechnologiePosition. InitVars finds them by name, not by index.
            this.tableTechnologie = new TechnologieDataTable();
            base.Tables.Add(this.tableTechnologie);
            this.tableTechnologiePosition = new TechnologiePositionDataTable();
            base.Tables.Add(this.tableTechnologiePosition);
        }

        /// <summary>
        /// Re-links the cached table fields by name to the tables this DataSet now holds, then lets
        /// each table re-link its columns. After base.Clone the clone's tables are new objects, and
        /// the fields would otherwise not refer to them. A missing table leaves its field null and
        /// is skipped. A same-named table that is not of the typed class makes the cast throw
        /// InvalidCastException.
        /// </summary>
        internal void InitVars() {
            this.tableTechnologie = ((TechnologieDataTable)(base.Tables["Technologie"]));
            if ((this.tableTechnologie != null)) {
                this.tableTechnologie.InitVars();
            }
            this.tableTechnologiePosition = ((TechnologiePositionDataTable)(base.Tables["TechnologiePosition"]));
            if ((this.tableTechnologiePosition != null)) {
                this.tableTechnologiePosition.InitVars();
            }
        }

        public override global::System.Data.DataSet Clone() {
            // base.Clone copies the structure (tables and columns) but no rows. InitVars must run
            // before the clone is handed out, or its typed properties would not refer to its own
            // tables.
            TechnologieDataSet cln = ((TechnologieDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            // Round-trips the schema through memory: WriteXmlSchema writes it as XSD into the
            // stream, and XmlSchema.Read parses it back into an object. A null encoding makes
            // XmlTextWriter write UTF-8.
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            // Rewinding lets the reader start at the first byte written. Left at the end of the
            // stream, the read would find no schema document.
            stream.Position = 0;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }

        public partial class TechnologieDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Column fields. InitClass creates them for a new table, and InitVars re-reads them by
            /// name after Clone. Row properties read them on every access, so they must be set
            /// before any row value is touched.
            /// </summary>
            private global::System.Data.DataColumn columnNummer;

            private global::System.Data.DataColumn columnMatchcode;

            private global::System.Data.DataColumn columnBezeichnung;

            private global::System.Data.DataColumn columnLosgroesseEinheit;

            private global::System.Data.DataColumn columnBearbeiterNummer;

            private global::System.Data.DataColumn columnBemerkung;

            /// <summary>
            /// The name is set before InitClass, so the columns are added to a table already called
            /// Technologie, the name the DataSet's InitVars looks up.
            /// </summary>
            public TechnologieDataTable() {
                this.TableName = "Technologie";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Takes the settings of an existing table. CaseSensitive, Locale and Namespace are
            /// copied only where they differ from the source's DataSet, so values the source merely
            /// inherited stay inherited here. It neither calls InitClass nor adds columns, so the
            /// column fields stay null until InitVars runs. The comparisons read table.DataSet, so
            /// the source must belong to a DataSet.
            /// </summary>
            internal TechnologieDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by their name strings, so two distinct CultureInfo objects
                // for de-DE count as equal and nothing is copied.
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
            /// The column accessors return the cached fields. Callers can index rows with these
            /// DataColumn objects instead of column names.
            /// </summary>
            public global::System.Data.DataColumn NummerColumn {
                get {
                    return this.columnNummer;
                }
            }

            public global::System.Data.DataColumn MatchcodeColumn {
                get {
                    return this.columnMatchcode;
                }
            }

            public global::System.Data.DataColumn BezeichnungColumn {
                get {
                    return this.columnBezeichnung;
                }
            }

            public global::System.Data.DataColumn LosgroesseEinheitColumn {
                get {
                    return this.columnLosgroesseEinheit;
                }
            }

            public global::System.Data.DataColumn BearbeiterNummerColumn {
                get {
                    return this.columnBearbeiterNummer;
                }
            }

            public global::System.Data.DataColumn BemerkungColumn {
                get {
                    return this.columnBemerkung;
                }
            }

            /// <summary>
            /// Rows.Count also counts rows marked Deleted that have not yet been accepted.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// An index outside 0 to Count-1 makes the row collection throw
            /// IndexOutOfRangeException. The cast holds because every row this table creates comes
            /// from NewRowFromBuilder.
            /// </summary>
            public TechnologieRow this[int index] {
                get {
                    return ((TechnologieRow)(this.Rows[index]));
                }
            }

            /// <summary>
            /// The On... overrides below raise these typed events after the base DataTable events
            /// of the same kind, passing the row already cast to TechnologieRow.
            /// </summary>
            public event TechnologieRowChangeEventHandler TechnologieRowChanging;

            public event TechnologieRowChangeEventHandler TechnologieRowChanged;

            public event TechnologieRowChangeEventHandler TechnologieRowDeleting;

            public event TechnologieRowChangeEventHandler TechnologieRowDeleted;

            /// <summary>
            /// The row should come from NewTechnologieRow of this table and be detached. Adding a
            /// row that already belongs to this or another table makes Rows.Add throw
            /// ArgumentException.
            /// </summary>
            public void AddTechnologieRow(TechnologieRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Enumerates Rows as untyped objects. A foreach loop declaring TechnologieRow as its
            /// variable casts each element.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// The base creates the copy through CreateInstance and copies the columns but not the
            /// rows. InitVars then re-reads the column fields by name, so they refer to the columns
            /// the copy actually holds.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                TechnologieDataTable cln = ((TechnologieDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Lets the base create copies as TechnologieDataTable rather than as a plain
            /// DataTable, which is what keeps the cast in Clone valid.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new TechnologieDataTable();
            }

            /// <summary>
            /// Re-links each column field by name. A name the table does not hold leaves that field
            /// null, and any row property reading that column would then fail.
            /// </summary>
            internal void InitVars() {
                this.columnNummer = base.Columns["Nummer"];
                this.columnMatchcode = base.Columns["Matchcode"];
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                this.columnLosgroesseEinheit = base.Columns["LosgroesseEinheit"];
                this.columnBearbeiterNummer = base.Columns["BearbeiterNummer"];
                this.columnBemerkung = base.Columns["Bemerkung"];
            }

            /// <summary>
            /// NewRow builds a detached row through NewRowFromBuilder, so the cast holds. The row
            /// is not part of the table until AddTechnologieRow or Rows.Add is called.
            /// </summary>
            public TechnologieRow NewTechnologieRow() {
                return ((TechnologieRow)(this.NewRow()));
            }

            /// <summary>
            /// The base calls this factory for each row it creates, so the rows of this table are
            /// TechnologieRow instances.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new TechnologieRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(TechnologieRow);
            }

            /// <summary>
            /// The untyped RowChanged handlers run first, then the typed ones. The null check skips
            /// creating event args when nobody has subscribed.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.TechnologieRowChanged != null)) {
                    this.TechnologieRowChanged(this, new TechnologieRowChangeEvent(((TechnologieRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Changing fires before the change is committed, so a handler that throws here, typed
            /// or untyped, prevents the change. Typed handlers run after the untyped ones.
            /// </summary>
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.TechnologieRowChanging != null)) {
                    this.TechnologieRowChanging(this, new TechnologieRowChangeEvent(((TechnologieRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.TechnologieRowDeleted != null)) {
                    this.TechnologieRowDeleted(this, new TechnologieRowChangeEvent(((TechnologieRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// During Deleting the row's values are still readable. Once the delete is done,
            /// reading the row's current values throws DeletedRowInaccessibleException.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.TechnologieRowDeleting != null)) {
                    this.TechnologieRowDeleting(this, new TechnologieRowChangeEvent(((TechnologieRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Rows.Remove takes the row out of the collection entirely instead of marking it
            /// Deleted, so no pending delete remains for a later update.
            /// </summary>
            public void RemoveTechnologieRow(TechnologieRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class TechnologieRow : global::System.Data.DataRow {
            /// <summary>
            /// The owning table, cached once when the row is created. Each property reaches its
            /// column field through it, so a row always uses the columns of the table that built
            /// it.
            /// </summary>
            private TechnologieDataTable tableTechnologie;

            /// <summary>
            /// Only the table's NewRowFromBuilder calls this constructor. Casting this.Table works
            /// because the builder binds the row to that table before this line runs.
            /// </summary>
            internal TechnologieRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableTechnologie = ((TechnologieDataTable)(this.Table));
            }

            /// <summary>
            /// A DBNull value fails the string cast with InvalidCastException, which is rethrown as
            /// StrongTypingException with the original as inner exception. Call IsNummerNull first
            /// when the column may be empty.
            /// </summary>
            public string Nummer {
                get {
                    try {
                        return ((string)(this[this.tableTechnologie.NummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Nummer\' in table \'Technologie\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologie.NummerColumn] = value;
                }
            }

            /// <summary>
            /// Checks the current value for DBNull. An empty string is not null here.
            /// </summary>
            public bool IsNummerNull() {
                return this.IsNull(this.tableTechnologie.NummerColumn);
            }

            /// <summary>
            /// Convert.DBNull is DBNull.Value, which afterwards makes IsNummerNull return true and
            /// the getter throw.
            /// </summary>
            public void SetNummerNull() {
                this[this.tableTechnologie.NummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Same pattern as Nummer: reading Matchcode when it holds DBNull throws
            /// StrongTypingException, so check IsMatchcodeNull first.
            /// </summary>
            public string Matchcode {
                get {
                    try {
                        return ((string)(this[this.tableTechnologie.MatchcodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Matchcode\' in table \'Technologie\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologie.MatchcodeColumn] = value;
                }
            }

            public bool IsMatchcodeNull() {
                return this.IsNull(this.tableTechnologie.MatchcodeColumn);
            }

            public void SetMatchcodeNull() {
                this[this.tableTechnologie.MatchcodeColumn] = global::System.Convert.DBNull;
            }

            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableTechnologie.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bezeichnung\' in table \'Technologie\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologie.BezeichnungColumn] = value;
                }
            }

            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableTechnologie.BezeichnungColumn);
            }

            public void SetBezeichnungNull() {
                this[this.tableTechnologie.BezeichnungColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Follows the same read pattern, with IsLosgroesseEinheitNull as the guard before
            /// reading.
            /// </summary>
            public string LosgroesseEinheit {
                get {
                    try {
                        return ((string)(this[this.tableTechnologie.LosgroesseEinheitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LosgroesseEinheit\' in table \'Technologie\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologie.LosgroesseEinheitColumn] = value;
                }
            }

            public bool IsLosgroesseEinheitNull() {
                return this.IsNull(this.tableTechnologie.LosgroesseEinheitColumn);
            }

            public void SetLosgroesseEinheitNull() {
                this[this.tableTechnologie.LosgroesseEinheitColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Stored as a string like the other Technologie columns. A DBNull value throws on
            /// read.
            /// </summary>
            public string BearbeiterNummer {
                get {
                    try {
                        return ((string)(this[this.tableTechnologie.BearbeiterNummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BearbeiterNummer\' in table \'Technologie\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologie.BearbeiterNummerColumn] = value;
                }
            }

            public bool IsBearbeiterNummerNull() {
                return this.IsNull(this.tableTechnologie.BearbeiterNummerColumn);
            }

            public void SetBearbeiterNummerNull() {
                this[this.tableTechnologie.BearbeiterNummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Bemerkung is the last column. Check it with IsBemerkungNull before reading it when
            /// the value may be missing.
            /// </summary>
            public string Bemerkung {
                get {
                    try {
                        return ((string)(this[this.tableTechnologie.BemerkungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bemerkung\' in table \'Technologie\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologie.BemerkungColumn] = value;
                }
            }

            public bool IsBemerkungNull() {
                return this.IsNull(this.tableTechnologie.BemerkungColumn);
            }

            public void SetBemerkungNull() {
                this[this.tableTechnologie.BemerkungColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        /// Event arguments that are set only in the constructor. Action tells handlers which change
        /// raised the event, for example Add, Change, Delete or Commit.
        /// </summary>
        public class TechnologieRowChangeEvent : global::System.EventArgs {
            private TechnologieRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public TechnologieRowChangeEvent(TechnologieRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public TechnologieRow Row {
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
        /// The delegate type for the four typed Technologie row events. The sender is the table
        /// raising the event.
        /// </summary>
        public delegate void TechnologieRowChangeEventHandler(object sender, TechnologieRowChangeEvent e);

        public partial class TechnologiePositionDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Column fields for the position table, set by InitClass for a new table and by
            /// InitVars after Clone, exactly as in the Technologie table.
            /// </summary>
            private global::System.Data.DataColumn columnTechnologieNummer;

            private global::System.Data.DataColumn columnNummer;

            private global::System.Data.DataColumn columnBezeichnung;

            private global::System.Data.DataColumn columnMenge;

            private global::System.Data.DataColumn columnEinheit;

            private global::System.Data.DataColumn columnBemerkung;

            /// <summary>
            /// The name must match the "TechnologiePosition" lookup in the DataSet's InitVars, or
            /// cloning would leave tableTechnologiePosition null.
            /// </summary>
            public TechnologiePositionDataTable() {
                this.TableName = "TechnologiePosition";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Same copy rules as the Technologie table: inherited settings stay inherited, no
            /// columns are added, and the source must belong to a DataSet.
            /// </summary>
            internal TechnologiePositionDataTable(global::System.Data.DataTable table) {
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

            /// <summary>
            /// Holds the Nummer of the head row a position belongs to. Nothing here checks that
            /// such a head row exists.
            /// </summary>
            public global::System.Data.DataColumn TechnologieNummerColumn {
                get {
                    return this.columnTechnologieNummer;
                }
            }

            public global::System.Data.DataColumn NummerColumn {
                get {
                    return this.columnNummer;
                }
            }

            public global::System.Data.DataColumn BezeichnungColumn {
                get {
                    return this.columnBezeichnung;
                }
            }

            /// <summary>
            /// Returns the decimal column, the only column whose row property is not a string.
            /// </summary>
            public global::System.Data.DataColumn MengeColumn {
                get {
                    return this.columnMenge;
                }
            }

            public global::System.Data.DataColumn EinheitColumn {
                get {
                    return this.columnEinheit;
                }
            }

            public global::System.Data.DataColumn BemerkungColumn {
                get {
                    return this.columnBemerkung;
                }
            }

            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// The cast holds for every row because NewRowFromBuilder creates only
            /// TechnologiePositionRow instances. Indexes out of range throw
            /// IndexOutOfRangeException.
            /// </summary>
            public TechnologiePositionRow this[int index] {
                get {
                    return ((TechnologiePositionRow)(this.Rows[index]));
                }
            }

            public event TechnologiePositionRowChangeEventHandler TechnologiePositionRowChanging;

            public event TechnologiePositionRowChangeEventHandler TechnologiePositionRowChanged;

            public event TechnologiePositionRowChangeEventHandler TechnologiePositionRowDeleting;

            public event TechnologiePositionRowChangeEventHandler TechnologiePositionRowDeleted;

            /// <summary>
            /// Adding a row twice, or a row of another table, makes Rows.Add throw
            /// ArgumentException.
            /// </summary>
            public void AddTechnologiePositionRow(TechnologiePositionRow row) {
                this.Rows.Add(row);
            }

            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// The rows are not copied. InitVars points the column fields at the copy's own
            /// columns.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                TechnologiePositionDataTable cln = ((TechnologiePositionDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new TechnologiePositionDataTable();
            }

            /// <summary>
            /// The names must match those used in InitClass. A mismatch leaves a field null.
            /// </summary>
            internal void InitVars() {
                this.columnTechnologieNummer = base.Columns["TechnologieNummer"];
                this.columnNummer = base.Columns["Nummer"];
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                this.columnMenge = base.Columns["Menge"];
                this.columnEinheit = base.Columns["Einheit"];
                this.columnBemerkung = base.Columns["Bemerkung"];
            }

            /// <summary>
            /// Returns a detached row. It joins the table only through AddTechnologiePositionRow or
            /// Rows.Add.
            /// </summary>
            public TechnologiePositionRow NewTechnologiePositionRow() {
                return ((TechnologiePositionRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new TechnologiePositionRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(TechnologiePositionRow);
            }

            /// <summary>
            /// The base handlers run first, then the typed handlers, if any have subscribed.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.TechnologiePositionRowChanged != null)) {
                    this.TechnologiePositionRowChanged(this, new TechnologiePositionRowChangeEvent(((TechnologiePositionRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.TechnologiePositionRowChanging != null)) {
                    this.TechnologiePositionRowChanging(this, new TechnologiePositionRowChangeEvent(((TechnologiePositionRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.TechnologiePositionRowDeleted != null)) {
                    this.TechnologiePositionRowDeleted(this, new TechnologiePositionRowChangeEvent(((TechnologiePositionRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.TechnologiePositionRowDeleting != null)) {
                    this.TechnologiePositionRowDeleting(this, new TechnologiePositionRowChangeEvent(((TechnologiePositionRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Removes the row outright rather than marking it Deleted.
            /// </summary>
            public void RemoveTechnologiePositionRow(TechnologiePositionRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class TechnologiePositionRow : global::System.Data.DataRow {
            /// <summary>
            /// The owning table, cached when the row is built by NewRowFromBuilder.
            /// </summary>
            private TechnologiePositionDataTable tableTechnologiePosition;

            internal TechnologiePositionRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableTechnologiePosition = ((TechnologiePositionDataTable)(this.Table));
            }

            /// <summary>
            /// A DBNull value throws StrongTypingException. Check IsTechnologieNummerNull before
            /// reading an optional reference to the head row.
            /// </summary>
            public string TechnologieNummer {
                get {
                    try {
                        return ((string)(this[this.tableTechnologiePosition.TechnologieNummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TechnologieNummer\' in table \'TechnologiePosition\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologiePosition.TechnologieNummerColumn] = value;
                }
            }

            public bool IsTechnologieNummerNull() {
                return this.IsNull(this.tableTechnologiePosition.TechnologieNummerColumn);
            }

            public void SetTechnologieNummerNull() {
                this[this.tableTechnologiePosition.TechnologieNummerColumn] = global::System.Convert.DBNull;
            }

            public string Nummer {
                get {
                    try {
                        return ((string)(this[this.tableTechnologiePosition.NummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Nummer\' in table \'TechnologiePosition\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologiePosition.NummerColumn] = value;
                }
            }

            public bool IsNummerNull() {
                return this.IsNull(this.tableTechnologiePosition.NummerColumn);
            }

            public void SetNummerNull() {
                this[this.tableTechnologiePosition.NummerColumn] = global::System.Convert.DBNull;
            }

            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableTechnologiePosition.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bezeichnung\' in table \'TechnologiePosition\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologiePosition.BezeichnungColumn] = value;
                }
            }

            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableTechnologiePosition.BezeichnungColumn);
            }

            public void SetBezeichnungNull() {
                this[this.tableTechnologiePosition.BezeichnungColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Unboxing requires a stored decimal, so DBNull throws InvalidCastException, which is
            /// rethrown as StrongTypingException. On set, the column converts the assigned value to
            /// decimal, so an int 3 is stored as 3m.
            /// </summary>
            public decimal Menge {
                get {
                    try {
                        return ((decimal)(this[this.tableTechnologiePosition.MengeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Menge\' in table \'TechnologiePosition\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologiePosition.MengeColumn] = value;
                }
            }

            /// <summary>
            /// True when Menge holds DBNull. A stored 0m is not null.
            /// </summary>
            public bool IsMengeNull() {
                return this.IsNull(this.tableTechnologiePosition.MengeColumn);
            }

            /// <summary>
            /// Stores DBNull, after which the Menge getter throws until a decimal is assigned.
            /// </summary>
            public void SetMengeNull() {
                this[this.tableTechnologiePosition.MengeColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Same read pattern as the other string columns of this table.
            /// </summary>
            public string Einheit {
                get {
                    try {
                        return ((string)(this[this.tableTechnologiePosition.EinheitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Einheit\' in table \'TechnologiePosition\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologiePosition.EinheitColumn] = value;
                }
            }

            public bool IsEinheitNull() {
                return this.IsNull(this.tableTechnologiePosition.EinheitColumn);
            }

            public void SetEinheitNull() {
                this[this.tableTechnologiePosition.EinheitColumn] = global::System.Convert.DBNull;
            }

            public string Bemerkung {
                get {
                    try {
                        return ((string)(this[this.tableTechnologiePosition.BemerkungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bemerkung\' in table \'TechnologiePosition\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTechnologiePosition.BemerkungColumn] = value;
                }
            }

            public bool IsBemerkungNull() {
                return this.IsNull(this.tableTechnologiePosition.BemerkungColumn);
            }

            public void SetBemerkungNull() {
                this[this.tableTechnologiePosition.BemerkungColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        /// Carries the row and action of a TechnologiePosition change, set once in the constructor.
        /// </summary>
        public class TechnologiePositionRowChangeEvent : global::System.EventArgs {
            private TechnologiePositionRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public TechnologiePositionRowChangeEvent(TechnologiePositionRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public TechnologiePositionRow Row {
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
        /// The delegate type for the four typed TechnologiePosition row events.
        /// </summary>
        public delegate void TechnologiePositionRowChangeEventHandler(object sender, TechnologiePositionRowChangeEvent e);
    }
}
