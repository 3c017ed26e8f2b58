// The parts of the typed DataSet FiBuDataSet that none of its fragments holds: the DataSet itself
// (tables, constructor, InitClass), and per table the pieces its fragments lack (columns,
// constructors, typed row accessors, events), in the fragments' own pattern.
namespace Import.DataSetKlassen.FiBu {

    public partial class FiBuDataSet : global::System.Data.DataSet {

        /// <summary>
        /// Bound to the table named Kostenstelle, once by InitClass and again by InitVars after a
        /// clone; the Kostenstelle property returns this field, so it stays null if InitVars finds
        /// no table of that name.
        /// </summary>
        private KostenstelleDataTable tableKostenstelle;

        /// <summary>
        /// Refers to the Sachkonto table, set in the same two places as the other table fields;
        /// code that reaches tables through the typed properties depends on these fields, not on
        /// Tables by name.
        /// </summary>
        private SachkontoDataTable tableSachkonto;

        private SteuerschlüsselDataTable tableSteuerschlüssel;

        /// <summary>
        /// Refers to the Zahlungsbedingung table, the last of the four tables InitClass adds; its
        /// index in Tables follows that order.
        /// </summary>
        private ZahlungsbedingungDataTable tableZahlungsbedingung;

        /// <summary>
        /// Browsable(false) keeps the table out of a PropertyGrid. The getter hands out the field
        /// as it stands, so after a Clone it is the clone's own table only because Clone calls
        /// InitVars.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public KostenstelleDataTable Kostenstelle {
            get {
                return this.tableKostenstelle;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public SachkontoDataTable Sachkonto {
            get {
                return this.tableSachkonto;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public SteuerschlüsselDataTable Steuerschlüssel {
            get {
                return this.tableSteuerschlüssel;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public ZahlungsbedingungDataTable Zahlungsbedingung {
            get {
                return this.tableZahlungsbedingung;
            }
        }

        /// <summary>
        /// BeginInit and EndInit bracket InitClass so that the DataSet treats the set-up as one
        /// initialization, with its checks applied at EndInit rather than while tables are still
        /// being added one by one.
        /// </summary>
        public FiBuDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        /// <summary>
        /// Sets the DataSet's own properties and builds the tables. It runs only from the
        /// constructor, and only once for each instance; calling it a second time would try to add
        /// a second table of each name, which a DataTableCollection refuses.
        /// </summary>
        private void InitClass() {
            this.DataSetName = "FiBuDataSet";
            this.Prefix = "";
            // The de-DE locale governs culture-aware string comparison and sorting in the tables,
            // which take it over unless a table sets its own. For example, a sort on Bezeichnung
            // puts "Äpfel" beside "Apfel" instead of after "Zins", as an ordinal comparison would.
            this.Locale = new global::System.Globalization.CultureInfo("de-DE");
            // With constraints enforced, every key or unique constraint on these tables is checked
            // each time a row is added or changed, and a failing row throws right away instead of
            // being accepted and reported later.
            this.EnforceConstraints = true;
            // Each table is created and added right after the one before it, in the order
            // Kostenstelle, Sachkonto, Steuerschlüssel, Zahlungsbedingung. A table's DataSet, and
            // so the locale it inherits, is set only once it has been added.
            this.tableKostenstelle = new KostenstelleDataTable();
            base.Tables.Add(this.tableKostenstelle);
            this.tableSachkonto = new SachkontoDataTable();
            base.Tables.Add(this.tableSachkonto);
            this.tableSteuerschlüssel = new SteuerschlüsselDataTable();
            base.Tables.Add(this.tableSteuerschlüssel);
            this.tableZahlungsbedingung = new ZahlungsbedingungDataTable();
            base.Tables.Add(this.tableZahlungsbedingung);
        }

        /// <summary>
        /// Re-reads each typed table field from Tables by its exact name, then lets that table
        /// re-read its own column fields. Clone calls it so that the typed properties point at the
        /// tables the clone really holds; otherwise they would still refer to tables built by the
        /// clone's constructor.
        /// </summary>
        internal void InitVars() {
            // The cast fails with InvalidCastException if a table named Kostenstelle exists but is
            // of another type. If there is no such table, the indexer yields null and the check
            // below skips it, so the field is left null.
            this.tableKostenstelle = ((KostenstelleDataTable)(base.Tables["Kostenstelle"]));
            // Only a table that was found has its column fields bound. A null table would
            // otherwise throw here and stop InitVars before it reached the later tables.
            if ((this.tableKostenstelle != null)) {
                this.tableKostenstelle.InitVars();
            }
            this.tableSachkonto = ((SachkontoDataTable)(base.Tables["Sachkonto"]));
            if ((this.tableSachkonto != null)) {
                this.tableSachkonto.InitVars();
            }
            this.tableSteuerschlüssel = ((SteuerschlüsselDataTable)(base.Tables["Steuerschlüssel"]));
            if ((this.tableSteuerschlüssel != null)) {
                this.tableSteuerschlüssel.InitVars();
            }
            this.tableZahlungsbedingung = ((ZahlungsbedingungDataTable)(base.Tables["Zahlungsbedingung"]));
            if ((this.tableZahlungsbedingung != null)) {
                this.tableZahlungsbedingung.InitVars();
            }
        }

        /// <summary>
        /// base.Clone copies the schema (tables, columns, constraints and relations) but no rows.
        /// The typed fields are then bound again through InitVars. Without that step, Kostenstelle
        /// and the other properties of the clone would not return the tables the clone holds.
        /// </summary>
        public override global::System.Data.DataSet Clone() {
            // The cast holds because DataSet.Clone creates the new instance from the runtime type,
            // which is FiBuDataSet here.
            FiBuDataSet cln = ((FiBuDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        /// <summary>
        /// Builds the XmlSchema that XML serialization reports for this DataSet. It writes the
        /// schema of the current tables and columns to memory, rewinds the stream and parses it
        /// back, so the result always matches the schema as it stands at the moment of the call.
        /// </summary>
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            // The null encoding passed to XmlTextWriter makes it write UTF-8, which the reader
            // below then detects when it parses the stream.
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            // The stream must be rewound before reading. Without this the reader would start at
            // the end of the written schema, find nothing and fail.
            stream.Position = 0;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }

        public partial class KostenstelleDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Each column field here is null until InitVars has bound it by name. The matching
            /// ...Column properties return it as it is, so they return null before then.
            /// </summary>
            private global::System.Data.DataColumn columnNummer;

            private global::System.Data.DataColumn columnBezeichnung;

            /// <summary>
            /// This field is bound to the column literally named "(Kostenträger)Typ)", parentheses
            /// included. The property name replaces each parenthesis with an underscore, so a
            /// search for the column name will not find the property.
            /// </summary>
            private global::System.Data.DataColumn column_Kostenträger__Typ_;

            private global::System.Data.DataColumn columnBeschreibung;

            private global::System.Data.DataColumn columnPlan_gesamt;

            private global::System.Data.DataColumn columnPlan_aktuelles_Jahr;

            private global::System.Data.DataColumn columnPlan_Vorjahr;

            private global::System.Data.DataColumn columnEröffnungswert;

            private global::System.Data.DataColumn columnLohnkostenzuschlagssatz;

            /// <summary>
            /// The table name is set before InitClass, so every step of the set-up already sees the
            /// table as Kostenstelle. This constructor is also the one CreateInstance uses when the
            /// base Clone or Copy needs a new table of this type.
            /// </summary>
            public KostenstelleDataTable() {
                this.TableName = "Kostenstelle";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Takes over the settings of an existing table. It reads table.DataSet, so the table
            /// passed in must belong to a DataSet, or the first comparison throws
            /// NullReferenceException. It copies no columns and no rows.
            /// </summary>
            internal KostenstelleDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                // A setting is copied only when the source table overrides its DataSet's. For
                // example, with CaseSensitive false on the DataSet and true on the table, true is
                // copied; if both are false, the new table keeps inheriting from whatever DataSet
                // it joins.
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by their names, such as "de-DE". Two CultureInfo objects of
                // the same name count as equal, so the locale is copied only when the name
                // differs.
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                // Prefix and MinimumCapacity are copied without a check, because a table does not
                // inherit them from its DataSet.
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            /// <summary>
            /// Column accessors return the fields bound in InitVars. Passing one to the row indexer
            /// avoids a lookup by name, and these accessors are how the typed row properties below
            /// find their column.
            /// </summary>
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

            public global::System.Data.DataColumn _Kostenträger__Typ_Column {
                get {
                    return this.column_Kostenträger__Typ_;
                }
            }

            public global::System.Data.DataColumn BeschreibungColumn {
                get {
                    return this.columnBeschreibung;
                }
            }

            public global::System.Data.DataColumn Plan_gesamtColumn {
                get {
                    return this.columnPlan_gesamt;
                }
            }

            public global::System.Data.DataColumn Plan_aktuelles_JahrColumn {
                get {
                    return this.columnPlan_aktuelles_Jahr;
                }
            }

            public global::System.Data.DataColumn Plan_VorjahrColumn {
                get {
                    return this.columnPlan_Vorjahr;
                }
            }

            public global::System.Data.DataColumn EröffnungswertColumn {
                get {
                    return this.columnEröffnungswert;
                }
            }

            public global::System.Data.DataColumn LohnkostenzuschlagssatzColumn {
                get {
                    return this.columnLohnkostenzuschlagssatz;
                }
            }

            /// <summary>
            /// Rows.Count counts every row in the collection, including rows marked Deleted that
            /// are not yet accepted. For example, with three rows of which one has had Delete()
            /// called, Count is 3 until AcceptChanges, and 2 after it.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// A plain cast of Rows[index]. An index outside 0 to Count−1 throws
            /// IndexOutOfRangeException, and a row marked Deleted is still returned, though reading
            /// its current values then throws.
            /// </summary>
            public KostenstelleRow this[int index] {
                get {
                    return ((KostenstelleRow)(this.Rows[index]));
                }
            }

            /// <summary>
            /// These four events carry the row as a KostenstelleRow. They fire from the On...
            /// overrides below, after the table's own untyped handlers have run, and only when at
            /// least one handler is attached.
            /// </summary>
            public event KostenstelleRowChangeEventHandler KostenstelleRowChanging;

            public event KostenstelleRowChangeEventHandler KostenstelleRowChanged;

            public event KostenstelleRowChangeEventHandler KostenstelleRowDeleting;

            public event KostenstelleRowChangeEventHandler KostenstelleRowDeleted;

            /// <summary>
            /// Adding goes through Rows.Add, so the row must come from NewKostenstelleRow of this
            /// same table and must not already belong to a table. Constraint checks run at this
            /// point because the DataSet enforces them.
            /// </summary>
            public void AddKostenstelleRow(KostenstelleRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Lets foreach walk the rows of this table directly. The items are DataRow objects,
            /// deleted ones included, and each one has to be cast to KostenstelleRow.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Like the DataSet's Clone, it copies only the schema and then binds the column fields
            /// to the clone's own columns. Without InitVars, the ...Column properties of the clone
            /// would still return the source table's columns.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                KostenstelleDataTable cln = ((KostenstelleDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// The base Clone and Copy call this to get an instance of the right type. Returning a
            /// plain DataTable here would make the cast in Clone fail.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new KostenstelleDataTable();
            }

            /// <summary>
            /// Binds each column field to the column of that exact name. A column that is absent
            /// leaves its field null, and the typed row properties that use it then throw
            /// ArgumentNullException on any access.
            /// </summary>
            internal void InitVars() {
                this.columnNummer = base.Columns["Nummer"];
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                // The name must match the column's name character for character, including the
                // unpaired closing parenthesis; any other spelling leaves
                // column_Kostenträger__Typ_ null.
                this.column_Kostenträger__Typ_ = base.Columns["(Kostenträger)Typ)"];
                this.columnBeschreibung = base.Columns["Beschreibung"];
                this.columnPlan_gesamt = base.Columns["Plan_gesamt"];
                this.columnPlan_aktuelles_Jahr = base.Columns["Plan_aktuelles_Jahr"];
                this.columnPlan_Vorjahr = base.Columns["Plan_Vorjahr"];
                this.columnEröffnungswert = base.Columns["Eröffnungswert"];
                this.columnLohnkostenzuschlagssatz = base.Columns["Lohnkostenzuschlagssatz"];
            }

            /// <summary>
            /// NewRow builds the row through NewRowFromBuilder, which is why this cast holds. The
            /// row it returns is detached, with RowState Detached, until AddKostenstelleRow or
            /// Rows.Add attaches it.
            /// </summary>
            public KostenstelleRow NewKostenstelleRow() {
                return ((KostenstelleRow)(this.NewRow()));
            }

            /// <summary>
            /// Every row of this table, including those made by loading or merging data, is created
            /// here, so each one is a KostenstelleRow and the casts in the indexer and events
            /// cannot fail.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new KostenstelleRow(builder);
            }

            /// <summary>
            /// Tells DataTable which row type it holds. It must agree with NewRowFromBuilder so
            /// that the DataTable machinery creates the same type as the typed accessors expect.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(KostenstelleRow);
            }

            /// <summary>
            /// The base method runs first, so handlers on the untyped RowChanged event are called
            /// before handlers on the typed event. A handler that throws on the untyped event stops
            /// the typed one from firing.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                // The event's Action tells what happened to the row, for example Add after a new
                // row is attached or Change after a value is set.
                if ((this.KostenstelleRowChanged != null)) {
                    this.KostenstelleRowChanged(this, new KostenstelleRowChangeEvent(((KostenstelleRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.KostenstelleRowChanging != null)) {
                    this.KostenstelleRowChanging(this, new KostenstelleRowChangeEvent(((KostenstelleRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.KostenstelleRowDeleted != null)) {
                    this.KostenstelleRowDeleted(this, new KostenstelleRowChangeEvent(((KostenstelleRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.KostenstelleRowDeleting != null)) {
                    this.KostenstelleRowDeleting(this, new KostenstelleRowChangeEvent(((KostenstelleRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Rows.Remove takes the row out at once, without leaving it marked Deleted. A data
            /// adapter therefore never sees it, unlike a row removed with Delete(). It throws
            /// ArgumentException if the row is not in this table.
            /// </summary>
            public void RemoveKostenstelleRow(KostenstelleRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class KostenstelleRow : global::System.Data.DataRow {
            /// <summary>
            /// Caches the row's table as its typed class, so that each property reaches its column
            /// through the column fields instead of looking the column up by name.
            /// </summary>
            private KostenstelleDataTable tableKostenstelle;

            /// <summary>
            /// Only NewRowFromBuilder calls this. A DataRowBuilder cannot be made from outside
            /// DataTable, so a row of this type always belongs to a KostenstelleDataTable.
            /// </summary>
            internal KostenstelleRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableKostenstelle = ((KostenstelleDataTable)(this.Table));
            }

            /// <summary>
            /// Reading a column that holds DBNull makes the unboxing cast throw
            /// InvalidCastException, which is rethrown as StrongTypingException. Callers should
            /// check IsNummerNull first when the column may be empty.
            /// </summary>
            public int Nummer {
                get {
                    // A value of some other type than int in this column also lands in this catch,
                    // though the message below always names DBNull.
                    try {
                        return ((int)(this[this.tableKostenstelle.NummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // The original InvalidCastException is kept as the InnerException, so the
                        // actual cast failure can still be seen.
                        throw new global::System.Data.StrongTypingException("The value for column \'Nummer\' in table \'Kostenstelle\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKostenstelle.NummerColumn] = value;
                }
            }

            /// <summary>
            /// IsNull checks the current version of the value. On a row marked Deleted it throws,
            /// because a deleted row has no current version.
            /// </summary>
            public bool IsNummerNull() {
                return this.IsNull(this.tableKostenstelle.NummerColumn);
            }

            /// <summary>
            /// Writing DBNull is the only way to empty the column; setting the property to a value
            /// of another type is converted by the column or throws.
            /// </summary>
            public void SetNummerNull() {
                this[this.tableKostenstelle.NummerColumn] = global::System.Convert.DBNull;
            }

            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableKostenstelle.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bezeichnung\' in table \'Kostenstelle\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKostenstelle.BezeichnungColumn] = value;
                }
            }

            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableKostenstelle.BezeichnungColumn);
            }

            public void SetBezeichnungNull() {
                this[this.tableKostenstelle.BezeichnungColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// A string column; DBNull cannot be cast to string, so an empty value throws
            /// StrongTypingException here in the same way as in the int properties.
            /// </summary>
            public string _Kostenträger__Typ_ {
                get {
                    try {
                        return ((string)(this[this.tableKostenstelle._Kostenträger__Typ_Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'(Kostenträger)Typ)\' in table \'Kostenstelle\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKostenstelle._Kostenträger__Typ_Column] = value;
                }
            }

            public bool Is_Kostenträger__Typ_Null() {
                return this.IsNull(this.tableKostenstelle._Kostenträger__Typ_Column);
            }

            public void Set_Kostenträger__Typ_Null() {
                this[this.tableKostenstelle._Kostenträger__Typ_Column] = global::System.Convert.DBNull;
            }

            public string Beschreibung {
                get {
                    try {
                        return ((string)(this[this.tableKostenstelle.BeschreibungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Beschreibung\' in table \'Kostenstelle\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKostenstelle.BeschreibungColumn] = value;
                }
            }

            public bool IsBeschreibungNull() {
                return this.IsNull(this.tableKostenstelle.BeschreibungColumn);
            }

            public void SetBeschreibungNull() {
                this[this.tableKostenstelle.BeschreibungColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Plan_gesamt, Plan_aktuelles_Jahr and Plan_Vorjahr hold decimal values. An empty cell
            /// is DBNull, not 0, so sums over these columns need IsPlan_...Null checks first.
            /// </summary>
            public decimal Plan_gesamt {
                get {
                    try {
                        return ((decimal)(this[this.tableKostenstelle.Plan_gesamtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Plan_gesamt\' in table \'Kostenstelle\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKostenstelle.Plan_gesamtColumn] = value;
                }
            }

            public bool IsPlan_gesamtNull() {
                return this.IsNull(this.tableKostenstelle.Plan_gesamtColumn);
            }

            public void SetPlan_gesamtNull() {
                this[this.tableKostenstelle.Plan_gesamtColumn] = global::System.Convert.DBNull;
            }

            public decimal Plan_aktuelles_Jahr {
                get {
                    try {
                        return ((decimal)(this[this.tableKostenstelle.Plan_aktuelles_JahrColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Plan_aktuelles_Jahr\' in table \'Kostenstelle\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKostenstelle.Plan_aktuelles_JahrColumn] = value;
                }
            }

            public bool IsPlan_aktuelles_JahrNull() {
                return this.IsNull(this.tableKostenstelle.Plan_aktuelles_JahrColumn);
            }

            public void SetPlan_aktuelles_JahrNull() {
                this[this.tableKostenstelle.Plan_aktuelles_JahrColumn] = global::System.Convert.DBNull;
            }

            public decimal Plan_Vorjahr {
                get {
                    try {
                        return ((decimal)(this[this.tableKostenstelle.Plan_VorjahrColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Plan_Vorjahr\' in table \'Kostenstelle\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKostenstelle.Plan_VorjahrColumn] = value;
                }
            }

            public bool IsPlan_VorjahrNull() {
                return this.IsNull(this.tableKostenstelle.Plan_VorjahrColumn);
            }

            public void SetPlan_VorjahrNull() {
                this[this.tableKostenstelle.Plan_VorjahrColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The opening value is a decimal like the plan values, and is empty (DBNull) rather
            /// than zero when not given.
            /// </summary>
            public decimal Eröffnungswert {
                get {
                    try {
                        return ((decimal)(this[this.tableKostenstelle.EröffnungswertColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Eröffnungswert\' in table \'Kostenstelle\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKostenstelle.EröffnungswertColumn] = value;
                }
            }

            public bool IsEröffnungswertNull() {
                return this.IsNull(this.tableKostenstelle.EröffnungswertColumn);
            }

            public void SetEröffnungswertNull() {
                this[this.tableKostenstelle.EröffnungswertColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The rate is a decimal, stored as it is; nothing in this class scales it or checks
            /// its range.
            /// </summary>
            public decimal Lohnkostenzuschlagssatz {
                get {
                    try {
                        return ((decimal)(this[this.tableKostenstelle.LohnkostenzuschlagssatzColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Lohnkostenzuschlagssatz\' in table \'Kostenstelle\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKostenstelle.LohnkostenzuschlagssatzColumn] = value;
                }
            }

            public bool IsLohnkostenzuschlagssatzNull() {
                return this.IsNull(this.tableKostenstelle.LohnkostenzuschlagssatzColumn);
            }

            public void SetLohnkostenzuschlagssatzNull() {
                this[this.tableKostenstelle.LohnkostenzuschlagssatzColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        /// Carries the row and the action of a typed row event. Both are read-only after
        /// construction, so a handler cannot swap the row that other handlers see.
        /// </summary>
        public class KostenstelleRowChangeEvent : global::System.EventArgs {
            private KostenstelleRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public KostenstelleRowChangeEvent(KostenstelleRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public KostenstelleRow Row {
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
        /// The handler type for the four Kostenstelle row events; sender is the
        /// KostenstelleDataTable that raised the event.
        /// </summary>
        public delegate void KostenstelleRowChangeEventHandler(object sender, KostenstelleRowChangeEvent e);

        public partial class SachkontoDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Like the Kostenstelle fields, these column fields are null until InitVars has bound
            /// them by name.
            /// </summary>
            private global::System.Data.DataColumn columnKontonummer;

            private global::System.Data.DataColumn columnBezeichnung;

            private global::System.Data.DataColumn columnBilanz1;

            private global::System.Data.DataColumn columnBilanz2;

            private global::System.Data.DataColumn columnBWA;

            private global::System.Data.DataColumn columnPlan_Jahr;

            private global::System.Data.DataColumn columnPlan_Monat;

            private global::System.Data.DataColumn columnGuV;

            private global::System.Data.DataColumn columnBuchungstext;

            /// <summary>
            /// Bound to the column Datum_des_Letzten_Umsatzes, whose typed property below reads a
            /// DateTime.
            /// </summary>
            private global::System.Data.DataColumn columnDatum_des_Letzten_Umsatzes;

            private global::System.Data.DataColumn columnKontoklasse;

            /// <summary>
            /// In Sachkonto the tax key number is a string column, while in Steuerschlüssel the
            /// column of the same name is an int. Matching a ledger account to its tax key
            /// therefore needs a conversion; a direct comparison of the two values never matches.
            /// </summary>
            private global::System.Data.DataColumn columnSteuerschlüsselnummer;

            /// <summary>
            /// The same set-up as Kostenstelle: the table name is set first, and BeginInit and
            /// EndInit bracket InitClass.
            /// </summary>
            public SachkontoDataTable() {
                this.TableName = "Sachkonto";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies Sachkonto settings from an existing table on the same terms as the
            /// Kostenstelle copy constructor: table.DataSet must not be null, and CaseSensitive,
            /// Locale and Namespace are copied only when they differ from the DataSet's.
            /// </summary>
            internal SachkontoDataTable(global::System.Data.DataTable table) {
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

            public global::System.Data.DataColumn KontonummerColumn {
                get {
                    return this.columnKontonummer;
                }
            }

            public global::System.Data.DataColumn BezeichnungColumn {
                get {
                    return this.columnBezeichnung;
                }
            }

            public global::System.Data.DataColumn Bilanz1Column {
                get {
                    return this.columnBilanz1;
                }
            }

            public global::System.Data.DataColumn Bilanz2Column {
                get {
                    return this.columnBilanz2;
                }
            }

            public global::System.Data.DataColumn BWAColumn {
                get {
                    return this.columnBWA;
                }
            }

            public global::System.Data.DataColumn Plan_JahrColumn {
                get {
                    return this.columnPlan_Jahr;
                }
            }

            public global::System.Data.DataColumn Plan_MonatColumn {
                get {
                    return this.columnPlan_Monat;
                }
            }

            public global::System.Data.DataColumn GuVColumn {
                get {
                    return this.columnGuV;
                }
            }

            public global::System.Data.DataColumn BuchungstextColumn {
                get {
                    return this.columnBuchungstext;
                }
            }

            public global::System.Data.DataColumn Datum_des_Letzten_UmsatzesColumn {
                get {
                    return this.columnDatum_des_Letzten_Umsatzes;
                }
            }

            public global::System.Data.DataColumn KontoklasseColumn {
                get {
                    return this.columnKontoklasse;
                }
            }

            public global::System.Data.DataColumn SteuerschlüsselnummerColumn {
                get {
                    return this.columnSteuerschlüsselnummer;
                }
            }

            /// <summary>
            /// Counts deleted rows that are not yet accepted as well. A loop over 0 to Count−1 can
            /// therefore meet rows whose current values cannot be read.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            public SachkontoRow this[int index] {
                get {
                    return ((SachkontoRow)(this.Rows[index]));
                }
            }

            public event SachkontoRowChangeEventHandler SachkontoRowChanging;

            public event SachkontoRowChangeEventHandler SachkontoRowChanged;

            public event SachkontoRowChangeEventHandler SachkontoRowDeleting;

            public event SachkontoRowChangeEventHandler SachkontoRowDeleted;

            /// <summary>
            /// The row must come from NewSachkontoRow of this table. With constraints enforced, a
            /// row that breaks a key constraint throws here and is not added.
            /// </summary>
            public void AddSachkontoRow(SachkontoRow row) {
                this.Rows.Add(row);
            }

            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Copies the schema only, then binds the twelve column fields to the clone's columns.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                SachkontoDataTable cln = ((SachkontoDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new SachkontoDataTable();
            }

            /// <summary>
            /// Binds the twelve column fields by exact name; a renamed column leaves its field
            /// null, and its typed property then fails on every row.
            /// </summary>
            internal void InitVars() {
                this.columnKontonummer = base.Columns["Kontonummer"];
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                this.columnBilanz1 = base.Columns["Bilanz1"];
                this.columnBilanz2 = base.Columns["Bilanz2"];
                this.columnBWA = base.Columns["BWA"];
                this.columnPlan_Jahr = base.Columns["Plan_Jahr"];
                this.columnPlan_Monat = base.Columns["Plan_Monat"];
                this.columnGuV = base.Columns["GuV"];
                this.columnBuchungstext = base.Columns["Buchungstext"];
                // The field name keeps the column's spelling with an upper-case "Letzten"; the
                // lookup is by that exact name.
                this.columnDatum_des_Letzten_Umsatzes = base.Columns["Datum_des_Letzten_Umsatzes"];
                this.columnKontoklasse = base.Columns["Kontoklasse"];
                this.columnSteuerschlüsselnummer = base.Columns["Steuerschlüsselnummer"];
            }

            public SachkontoRow NewSachkontoRow() {
                return ((SachkontoRow)(this.NewRow()));
            }

            /// <summary>
            /// Guarantees that every row of Sachkonto is a SachkontoRow, which the indexer and
            /// event casts depend on.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new SachkontoRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(SachkontoRow);
            }

            /// <summary>
            /// Untyped handlers run first and typed handlers after them, as in Kostenstelle.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.SachkontoRowChanged != null)) {
                    this.SachkontoRowChanged(this, new SachkontoRowChangeEvent(((SachkontoRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.SachkontoRowChanging != null)) {
                    this.SachkontoRowChanging(this, new SachkontoRowChangeEvent(((SachkontoRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.SachkontoRowDeleted != null)) {
                    this.SachkontoRowDeleted(this, new SachkontoRowChangeEvent(((SachkontoRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.SachkontoRowDeleting != null)) {
                    this.SachkontoRowDeleting(this, new SachkontoRowChangeEvent(((SachkontoRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Removes at once, without marking the row Deleted. It throws ArgumentException for a
            /// row that is not in this table.
            /// </summary>
            public void RemoveSachkontoRow(SachkontoRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class SachkontoRow : global::System.Data.DataRow {
            /// <summary>
            /// The typed table, cached once, so that every property reaches its column through the
            /// column fields.
            /// </summary>
            private SachkontoDataTable tableSachkonto;

            internal SachkontoRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSachkonto = ((SachkontoDataTable)(this.Table));
            }

            /// <summary>
            /// The account number is read as an int; an empty cell throws StrongTypingException, so
            /// call IsKontonummerNull first.
            /// </summary>
            public int Kontonummer {
                get {
                    try {
                        return ((int)(this[this.tableSachkonto.KontonummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Kontonummer\' in table \'Sachkonto\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSachkonto.KontonummerColumn] = value;
                }
            }

            public bool IsKontonummerNull() {
                return this.IsNull(this.tableSachkonto.KontonummerColumn);
            }

            public void SetKontonummerNull() {
                this[this.tableSachkonto.KontonummerColumn] = global::System.Convert.DBNull;
            }

            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableSachkonto.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bezeichnung\' in table \'Sachkonto\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSachkonto.BezeichnungColumn] = value;
                }
            }

            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableSachkonto.BezeichnungColumn);
            }

            public void SetBezeichnungNull() {
                this[this.tableSachkonto.BezeichnungColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Bilanz1, Bilanz2, BWA and GuV are int columns. Each throws StrongTypingException
            /// when empty, so zero and empty have to be told apart with their Is...Null methods.
            /// </summary>
            public int Bilanz1 {
                get {
                    try {
                        return ((int)(this[this.tableSachkonto.Bilanz1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bilanz1\' in table \'Sachkonto\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSachkonto.Bilanz1Column] = value;
                }
            }

            public bool IsBilanz1Null() {
                return this.IsNull(this.tableSachkonto.Bilanz1Column);
            }

            public void SetBilanz1Null() {
                this[this.tableSachkonto.Bilanz1Column] = global::System.Convert.DBNull;
            }

            public int Bilanz2 {
                get {
                    try {
                        return ((int)(this[this.tableSachkonto.Bilanz2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bilanz2\' in table \'Sachkonto\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSachkonto.Bilanz2Column] = value;
                }
            }

            public bool IsBilanz2Null() {
                return this.IsNull(this.tableSachkonto.Bilanz2Column);
            }

            public void SetBilanz2Null() {
                this[this.tableSachkonto.Bilanz2Column] = global::System.Convert.DBNull;
            }

            public int BWA {
                get {
                    try {
                        return ((int)(this[this.tableSachkonto.BWAColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BWA\' in table \'Sachkonto\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSachkonto.BWAColumn] = value;
                }
            }

            public bool IsBWANull() {
                return this.IsNull(this.tableSachkonto.BWAColumn);
            }

            public void SetBWANull() {
                this[this.tableSachkonto.BWAColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Plan_Jahr and Plan_Monat are decimals, and nothing here derives one from the other.
            /// For example, a yearly plan of 12000 does not make Plan_Monat 1000 unless that value
            /// is written as well.
            /// </summary>
            public decimal Plan_Jahr {
                get {
                    try {
                        return ((decimal)(this[this.tableSachkonto.Plan_JahrColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Plan_Jahr\' in table \'Sachkonto\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSachkonto.Plan_JahrColumn] = value;
                }
            }

            public bool IsPlan_JahrNull() {
                return this.IsNull(this.tableSachkonto.Plan_JahrColumn);
            }

            public void SetPlan_JahrNull() {
                this[this.tableSachkonto.Plan_JahrColumn] = global::System.Convert.DBNull;
            }

            public decimal Plan_Monat {
                get {
                    try {
                        return ((decimal)(this[this.tableSachkonto.Plan_MonatColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Plan_Monat\' in table \'Sachkonto\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSachkonto.Plan_MonatColumn] = value;
                }
            }

            public bool IsPlan_MonatNull() {
                return this.IsNull(this.tableSachkonto.Plan_MonatColumn);
            }

            public void SetPlan_MonatNull() {
                this[this.tableSachkonto.Plan_MonatColumn] = global::System.Convert.DBNull;
            }

            public int GuV {
                get {
                    try {
                        return ((int)(this[this.tableSachkonto.GuVColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GuV\' in table \'Sachkonto\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSachkonto.GuVColumn] = value;
                }
            }

            public bool IsGuVNull() {
                return this.IsNull(this.tableSachkonto.GuVColumn);
            }

            public void SetGuVNull() {
                this[this.tableSachkonto.GuVColumn] = global::System.Convert.DBNull;
            }

            public string Buchungstext {
                get {
                    try {
                        return ((string)(this[this.tableSachkonto.BuchungstextColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Buchungstext\' in table \'Sachkonto\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSachkonto.BuchungstextColumn] = value;
                }
            }

            public bool IsBuchungstextNull() {
                return this.IsNull(this.tableSachkonto.BuchungstextColumn);
            }

            public void SetBuchungstextNull() {
                this[this.tableSachkonto.BuchungstextColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns a DateTime. An empty date throws StrongTypingException rather than giving
            /// DateTime.MinValue, so check IsDatum_des_Letzten_UmsatzesNull before reading.
            /// </summary>
            public global::System.DateTime Datum_des_Letzten_Umsatzes {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableSachkonto.Datum_des_Letzten_UmsatzesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Datum_des_Letzten_Umsatzes\' in table \'Sachkonto\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSachkonto.Datum_des_Letzten_UmsatzesColumn] = value;
                }
            }

            public bool IsDatum_des_Letzten_UmsatzesNull() {
                return this.IsNull(this.tableSachkonto.Datum_des_Letzten_UmsatzesColumn);
            }

            public void SetDatum_des_Letzten_UmsatzesNull() {
                this[this.tableSachkonto.Datum_des_Letzten_UmsatzesColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The account class is an int column in its own right; nothing here derives it from
            /// Kontonummer.
            /// </summary>
            public int Kontoklasse {
                get {
                    try {
                        return ((int)(this[this.tableSachkonto.KontoklasseColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Kontoklasse\' in table \'Sachkonto\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSachkonto.KontoklasseColumn] = value;
                }
            }

            public bool IsKontoklasseNull() {
                return this.IsNull(this.tableSachkonto.KontoklasseColumn);
            }

            public void SetKontoklasseNull() {
                this[this.tableSachkonto.KontoklasseColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The tax key number is read as a string here; it is text, not the int of the
            /// Steuerschlüssel table, so convert it before matching the two.
            /// </summary>
            public string Steuerschlüsselnummer {
                get {
                    try {
                        return ((string)(this[this.tableSachkonto.SteuerschlüsselnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Steuerschlüsselnummer\' in table \'Sachkonto\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSachkonto.SteuerschlüsselnummerColumn] = value;
                }
            }

            public bool IsSteuerschlüsselnummerNull() {
                return this.IsNull(this.tableSachkonto.SteuerschlüsselnummerColumn);
            }

            public void SetSteuerschlüsselnummerNull() {
                this[this.tableSachkonto.SteuerschlüsselnummerColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        /// Event data for Sachkonto row events, holding the typed row and the DataRowAction that
        /// was taken.
        /// </summary>
        public class SachkontoRowChangeEvent : global::System.EventArgs {
            private SachkontoRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public SachkontoRowChangeEvent(SachkontoRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public SachkontoRow Row {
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
        /// The handler type for the Sachkonto row events; sender is the SachkontoDataTable.
        /// </summary>
        public delegate void SachkontoRowChangeEventHandler(object sender, SachkontoRowChangeEvent e);

        public partial class SteuerschlüsselDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Bound to the int column Steuerschlüsselnummer, which holds the same key that
            /// Sachkonto stores as text.
            /// </summary>
            private global::System.Data.DataColumn columnSteuerschlüsselnummer;

            private global::System.Data.DataColumn columnBezeichnung;

            /// <summary>
            /// Steuerschlüsselart and Datev are bound like the other fields; their typed properties
            /// read them as int.
            /// </summary>
            private global::System.Data.DataColumn columnSteuerschlüsselart;

            private global::System.Data.DataColumn columnDatev;

            /// <summary>
            /// The tax rate column, read as a decimal by SteuerschlüsselRow.Steuersatz.
            /// </summary>
            private global::System.Data.DataColumn columnSteuersatz;

            public SteuerschlüsselDataTable() {
                this.TableName = "Steuerschlüssel";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies settings from an existing table on the same terms as the other tables: only
            /// settings that differ from the DataSet's are taken over, and the table must belong to
            /// a DataSet.
            /// </summary>
            internal SteuerschlüsselDataTable(global::System.Data.DataTable table) {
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

            public global::System.Data.DataColumn SteuerschlüsselnummerColumn {
                get {
                    return this.columnSteuerschlüsselnummer;
                }
            }

            public global::System.Data.DataColumn BezeichnungColumn {
                get {
                    return this.columnBezeichnung;
                }
            }

            public global::System.Data.DataColumn SteuerschlüsselartColumn {
                get {
                    return this.columnSteuerschlüsselart;
                }
            }

            public global::System.Data.DataColumn DatevColumn {
                get {
                    return this.columnDatev;
                }
            }

            public global::System.Data.DataColumn SteuersatzColumn {
                get {
                    return this.columnSteuersatz;
                }
            }

            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Returns a typed row by position; an index outside 0 to Count−1 throws
            /// IndexOutOfRangeException.
            /// </summary>
            public SteuerschlüsselRow this[int index] {
                get {
                    return ((SteuerschlüsselRow)(this.Rows[index]));
                }
            }

            public event SteuerschlüsselRowChangeEventHandler SteuerschlüsselRowChanging;

            public event SteuerschlüsselRowChangeEventHandler SteuerschlüsselRowChanged;

            public event SteuerschlüsselRowChangeEventHandler SteuerschlüsselRowDeleting;

            public event SteuerschlüsselRowChangeEventHandler SteuerschlüsselRowDeleted;

            /// <summary>
            /// The row must be new from NewSteuerschlüsselRow of this table. With constraints
            /// enforced, a row that breaks a key constraint throws here.
            /// </summary>
            public void AddSteuerschlüsselRow(SteuerschlüsselRow row) {
                this.Rows.Add(row);
            }

            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            public override global::System.Data.DataTable Clone() {
                SteuerschlüsselDataTable cln = ((SteuerschlüsselDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new SteuerschlüsselDataTable();
            }

            /// <summary>
            /// Binds the five column fields by exact name, umlauts included; a name spelt without
            /// "ü" does not match and leaves its field null.
            /// </summary>
            internal void InitVars() {
                this.columnSteuerschlüsselnummer = base.Columns["Steuerschlüsselnummer"];
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                this.columnSteuerschlüsselart = base.Columns["Steuerschlüsselart"];
                this.columnDatev = base.Columns["Datev"];
                this.columnSteuersatz = base.Columns["Steuersatz"];
            }

            /// <summary>
            /// Returns a detached SteuerschlüsselRow; it is not in the table until it has been
            /// added.
            /// </summary>
            public SteuerschlüsselRow NewSteuerschlüsselRow() {
                return ((SteuerschlüsselRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new SteuerschlüsselRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(SteuerschlüsselRow);
            }

            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.SteuerschlüsselRowChanged != null)) {
                    this.SteuerschlüsselRowChanged(this, new SteuerschlüsselRowChangeEvent(((SteuerschlüsselRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.SteuerschlüsselRowChanging != null)) {
                    this.SteuerschlüsselRowChanging(this, new SteuerschlüsselRowChangeEvent(((SteuerschlüsselRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.SteuerschlüsselRowDeleted != null)) {
                    this.SteuerschlüsselRowDeleted(this, new SteuerschlüsselRowChangeEvent(((SteuerschlüsselRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.SteuerschlüsselRowDeleting != null)) {
                    this.SteuerschlüsselRowDeleting(this, new SteuerschlüsselRowChangeEvent(((SteuerschlüsselRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Removes the row at once, without marking it Deleted. It throws ArgumentException if
            /// the row is not in this table.
            /// </summary>
            public void RemoveSteuerschlüsselRow(SteuerschlüsselRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class SteuerschlüsselRow : global::System.Data.DataRow {
            private SteuerschlüsselDataTable tableSteuerschlüssel;

            internal SteuerschlüsselRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSteuerschlüssel = ((SteuerschlüsselDataTable)(this.Table));
            }

            /// <summary>
            /// The tax key number as an int. Matching it with Sachkonto.Steuerschlüsselnummer,
            /// which is a string, needs a conversion, for example int.Parse of the Sachkonto text.
            /// </summary>
            public int Steuerschlüsselnummer {
                get {
                    try {
                        return ((int)(this[this.tableSteuerschlüssel.SteuerschlüsselnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Steuerschlüsselnummer\' in table \'Steuerschlüssel\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSteuerschlüssel.SteuerschlüsselnummerColumn] = value;
                }
            }

            public bool IsSteuerschlüsselnummerNull() {
                return this.IsNull(this.tableSteuerschlüssel.SteuerschlüsselnummerColumn);
            }

            public void SetSteuerschlüsselnummerNull() {
                this[this.tableSteuerschlüssel.SteuerschlüsselnummerColumn] = global::System.Convert.DBNull;
            }

            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableSteuerschlüssel.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bezeichnung\' in table \'Steuerschlüssel\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSteuerschlüssel.BezeichnungColumn] = value;
                }
            }

            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableSteuerschlüssel.BezeichnungColumn);
            }

            public void SetBezeichnungNull() {
                this[this.tableSteuerschlüssel.BezeichnungColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The kind of tax key is an int; an empty cell throws StrongTypingException, so check
            /// IsSteuerschlüsselartNull first.
            /// </summary>
            public int Steuerschlüsselart {
                get {
                    try {
                        return ((int)(this[this.tableSteuerschlüssel.SteuerschlüsselartColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Steuerschlüsselart\' in table \'Steuerschlüssel\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSteuerschlüssel.SteuerschlüsselartColumn] = value;
                }
            }

            public bool IsSteuerschlüsselartNull() {
                return this.IsNull(this.tableSteuerschlüssel.SteuerschlüsselartColumn);
            }

            public void SetSteuerschlüsselartNull() {
                this[this.tableSteuerschlüssel.SteuerschlüsselartColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Datev is read as an int like Steuerschlüsselart, and throws StrongTypingException
            /// when the cell is empty.
            /// </summary>
            public int Datev {
                get {
                    try {
                        return ((int)(this[this.tableSteuerschlüssel.DatevColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Datev\' in table \'Steuerschlüssel\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSteuerschlüssel.DatevColumn] = value;
                }
            }

            public bool IsDatevNull() {
                return this.IsNull(this.tableSteuerschlüssel.DatevColumn);
            }

            public void SetDatevNull() {
                this[this.tableSteuerschlüssel.DatevColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The rate is a decimal, stored as it is; nothing here decides whether 19 or 0.19
            /// stands for nineteen percent, so readers must agree with whatever fills the table.
            /// </summary>
            public decimal Steuersatz {
                get {
                    try {
                        return ((decimal)(this[this.tableSteuerschlüssel.SteuersatzColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Steuersatz\' in table \'Steuerschlüssel\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSteuerschlüssel.SteuersatzColumn] = value;
                }
            }

            public bool IsSteuersatzNull() {
                return this.IsNull(this.tableSteuerschlüssel.SteuersatzColumn);
            }

            public void SetSteuersatzNull() {
                this[this.tableSteuerschlüssel.SteuersatzColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        /// Event data for Steuerschlüssel row events, holding the typed row and its action.
        /// </summary>
        public class SteuerschlüsselRowChangeEvent : global::System.EventArgs {
            private SteuerschlüsselRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public SteuerschlüsselRowChangeEvent(SteuerschlüsselRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public SteuerschlüsselRow Row {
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
        /// The handler type for the Steuerschlüssel row events; sender is the
        /// SteuerschlüsselDataTable.
        /// </summary>
        public delegate void SteuerschlüsselRowChangeEventHandler(object sender, SteuerschlüsselRowChangeEvent e);

        public partial class ZahlungsbedingungDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Of the eight Zahlungsbedingung columns, none is a numeric key. Bezeichnung and
            /// Matchcode are the only text values by which a row can be told apart.
            /// </summary>
            private global::System.Data.DataColumn columnBezeichnung;

            private global::System.Data.DataColumn columnBeschreibung;

            private global::System.Data.DataColumn columnMatchcode;

            /// <summary>
            /// Netto_Tage is an int column; its typed property throws StrongTypingException when
            /// the cell is empty.
            /// </summary>
            private global::System.Data.DataColumn columnNetto_Tage;

            /// <summary>
            /// The first discount rate. Its days are in Skonto_Tage, which has no "1", while the
            /// second pair is Skonto_Satz2 and Skonto_Tage2, so take care when pairing rates with
            /// days.
            /// </summary>
            private global::System.Data.DataColumn columnSkonto_Satz1;

            private global::System.Data.DataColumn columnSkonto_Tage;

            private global::System.Data.DataColumn columnSkonto_Satz2;

            private global::System.Data.DataColumn columnSkonto_Tage2;

            public ZahlungsbedingungDataTable() {
                this.TableName = "Zahlungsbedingung";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies settings from an existing table on the same terms as the other copy
            /// constructors; table.DataSet must not be null.
            /// </summary>
            internal ZahlungsbedingungDataTable(global::System.Data.DataTable table) {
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

            public global::System.Data.DataColumn BezeichnungColumn {
                get {
                    return this.columnBezeichnung;
                }
            }

            public global::System.Data.DataColumn BeschreibungColumn {
                get {
                    return this.columnBeschreibung;
                }
            }

            public global::System.Data.DataColumn MatchcodeColumn {
                get {
                    return this.columnMatchcode;
                }
            }

            public global::System.Data.DataColumn Netto_TageColumn {
                get {
                    return this.columnNetto_Tage;
                }
            }

            public global::System.Data.DataColumn Skonto_Satz1Column {
                get {
                    return this.columnSkonto_Satz1;
                }
            }

            public global::System.Data.DataColumn Skonto_TageColumn {
                get {
                    return this.columnSkonto_Tage;
                }
            }

            public global::System.Data.DataColumn Skonto_Satz2Column {
                get {
                    return this.columnSkonto_Satz2;
                }
            }

            public global::System.Data.DataColumn Skonto_Tage2Column {
                get {
                    return this.columnSkonto_Tage2;
                }
            }

            /// <summary>
            /// Counts rows marked Deleted as well, until AcceptChanges.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            public ZahlungsbedingungRow this[int index] {
                get {
                    return ((ZahlungsbedingungRow)(this.Rows[index]));
                }
            }

            /// <summary>
            /// The four typed events of Zahlungsbedingung; each fires after the matching untyped
            /// event, and only when at least one handler is attached.
            /// </summary>
            public event ZahlungsbedingungRowChangeEventHandler ZahlungsbedingungRowChanging;

            public event ZahlungsbedingungRowChangeEventHandler ZahlungsbedingungRowChanged;

            public event ZahlungsbedingungRowChangeEventHandler ZahlungsbedingungRowDeleting;

            public event ZahlungsbedingungRowChangeEventHandler ZahlungsbedingungRowDeleted;

            public void AddZahlungsbedingungRow(ZahlungsbedingungRow row) {
                this.Rows.Add(row);
            }

            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            public override global::System.Data.DataTable Clone() {
                ZahlungsbedingungDataTable cln = ((ZahlungsbedingungDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new ZahlungsbedingungDataTable();
            }

            /// <summary>
            /// Binds the eight column fields by exact name; the second discount days column is
            /// named Skonto_Tage2, while the first is plain Skonto_Tage.
            /// </summary>
            internal void InitVars() {
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                this.columnBeschreibung = base.Columns["Beschreibung"];
                this.columnMatchcode = base.Columns["Matchcode"];
                this.columnNetto_Tage = base.Columns["Netto_Tage"];
                this.columnSkonto_Satz1 = base.Columns["Skonto_Satz1"];
                this.columnSkonto_Tage = base.Columns["Skonto_Tage"];
                this.columnSkonto_Satz2 = base.Columns["Skonto_Satz2"];
                this.columnSkonto_Tage2 = base.Columns["Skonto_Tage2"];
            }

            /// <summary>
            /// Returns a detached row; AddZahlungsbedingungRow attaches it.
            /// </summary>
            public ZahlungsbedingungRow NewZahlungsbedingungRow() {
                return ((ZahlungsbedingungRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ZahlungsbedingungRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(ZahlungsbedingungRow);
            }

            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ZahlungsbedingungRowChanged != null)) {
                    this.ZahlungsbedingungRowChanged(this, new ZahlungsbedingungRowChangeEvent(((ZahlungsbedingungRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ZahlungsbedingungRowChanging != null)) {
                    this.ZahlungsbedingungRowChanging(this, new ZahlungsbedingungRowChangeEvent(((ZahlungsbedingungRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ZahlungsbedingungRowDeleted != null)) {
                    this.ZahlungsbedingungRowDeleted(this, new ZahlungsbedingungRowChangeEvent(((ZahlungsbedingungRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ZahlungsbedingungRowDeleting != null)) {
                    this.ZahlungsbedingungRowDeleting(this, new ZahlungsbedingungRowChangeEvent(((ZahlungsbedingungRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Removes the row at once, without marking it Deleted, so it does not show up among
            /// the row changes of the table.
            /// </summary>
            public void RemoveZahlungsbedingungRow(ZahlungsbedingungRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class ZahlungsbedingungRow : global::System.Data.DataRow {
            private ZahlungsbedingungDataTable tableZahlungsbedingung;

            internal ZahlungsbedingungRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableZahlungsbedingung = ((ZahlungsbedingungDataTable)(this.Table));
            }

            /// <summary>
            /// Read as a string; an empty cell throws StrongTypingException, so check
            /// IsBezeichnungNull first.
            /// </summary>
            public string Bezeichnung {
                get {
                    try {
                        return ((string)(this[this.tableZahlungsbedingung.BezeichnungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bezeichnung\' in table \'Zahlungsbedingung\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZahlungsbedingung.BezeichnungColumn] = value;
                }
            }

            public bool IsBezeichnungNull() {
                return this.IsNull(this.tableZahlungsbedingung.BezeichnungColumn);
            }

            public void SetBezeichnungNull() {
                this[this.tableZahlungsbedingung.BezeichnungColumn] = global::System.Convert.DBNull;
            }

            public string Beschreibung {
                get {
                    try {
                        return ((string)(this[this.tableZahlungsbedingung.BeschreibungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Beschreibung\' in table \'Zahlungsbedingung\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZahlungsbedingung.BeschreibungColumn] = value;
                }
            }

            public bool IsBeschreibungNull() {
                return this.IsNull(this.tableZahlungsbedingung.BeschreibungColumn);
            }

            public void SetBeschreibungNull() {
                this[this.tableZahlungsbedingung.BeschreibungColumn] = global::System.Convert.DBNull;
            }

            public string Matchcode {
                get {
                    try {
                        return ((string)(this[this.tableZahlungsbedingung.MatchcodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Matchcode\' in table \'Zahlungsbedingung\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZahlungsbedingung.MatchcodeColumn] = value;
                }
            }

            public bool IsMatchcodeNull() {
                return this.IsNull(this.tableZahlungsbedingung.MatchcodeColumn);
            }

            public void SetMatchcodeNull() {
                this[this.tableZahlungsbedingung.MatchcodeColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The net payment days as an int. An empty value throws StrongTypingException instead
            /// of reading as zero days.
            /// </summary>
            public int Netto_Tage {
                get {
                    try {
                        return ((int)(this[this.tableZahlungsbedingung.Netto_TageColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Netto_Tage\' in table \'Zahlungsbedingung\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZahlungsbedingung.Netto_TageColumn] = value;
                }
            }

            public bool IsNetto_TageNull() {
                return this.IsNull(this.tableZahlungsbedingung.Netto_TageColumn);
            }

            public void SetNetto_TageNull() {
                this[this.tableZahlungsbedingung.Netto_TageColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The first discount rate, a decimal. For example, a row with Skonto_Satz1 2 and
            /// Skonto_Tage 10 pairs that rate with those days, and Skonto_Satz2 goes with
            /// Skonto_Tage2. How the rate is scaled is not set here.
            /// </summary>
            public decimal Skonto_Satz1 {
                get {
                    try {
                        return ((decimal)(this[this.tableZahlungsbedingung.Skonto_Satz1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Skonto_Satz1\' in table \'Zahlungsbedingung\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZahlungsbedingung.Skonto_Satz1Column] = value;
                }
            }

            public bool IsSkonto_Satz1Null() {
                return this.IsNull(this.tableZahlungsbedingung.Skonto_Satz1Column);
            }

            public void SetSkonto_Satz1Null() {
                this[this.tableZahlungsbedingung.Skonto_Satz1Column] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The days for the first discount rate, though the name has no "1". Empty throws
            /// StrongTypingException like the other int columns.
            /// </summary>
            public int Skonto_Tage {
                get {
                    try {
                        return ((int)(this[this.tableZahlungsbedingung.Skonto_TageColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Skonto_Tage\' in table \'Zahlungsbedingung\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZahlungsbedingung.Skonto_TageColumn] = value;
                }
            }

            public bool IsSkonto_TageNull() {
                return this.IsNull(this.tableZahlungsbedingung.Skonto_TageColumn);
            }

            public void SetSkonto_TageNull() {
                this[this.tableZahlungsbedingung.Skonto_TageColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The second discount rate, a decimal; it pairs with Skonto_Tage2 and may be empty
            /// when the terms offer only one discount.
            /// </summary>
            public decimal Skonto_Satz2 {
                get {
                    try {
                        return ((decimal)(this[this.tableZahlungsbedingung.Skonto_Satz2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Skonto_Satz2\' in table \'Zahlungsbedingung\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZahlungsbedingung.Skonto_Satz2Column] = value;
                }
            }

            public bool IsSkonto_Satz2Null() {
                return this.IsNull(this.tableZahlungsbedingung.Skonto_Satz2Column);
            }

            public void SetSkonto_Satz2Null() {
                this[this.tableZahlungsbedingung.Skonto_Satz2Column] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The days for the second discount rate. An empty value throws StrongTypingException,
            /// so test IsSkonto_Tage2Null when the terms give only one discount.
            /// </summary>
            public int Skonto_Tage2 {
                get {
                    try {
                        return ((int)(this[this.tableZahlungsbedingung.Skonto_Tage2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Skonto_Tage2\' in table \'Zahlungsbedingung\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableZahlungsbedingung.Skonto_Tage2Column] = value;
                }
            }

            public bool IsSkonto_Tage2Null() {
                return this.IsNull(this.tableZahlungsbedingung.Skonto_Tage2Column);
            }

            public void SetSkonto_Tage2Null() {
                this[this.tableZahlungsbedingung.Skonto_Tage2Column] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        /// Event data for Zahlungsbedingung row events, holding the typed row and the DataRowAction
        /// that was taken.
        /// </summary>
        public class ZahlungsbedingungRowChangeEvent : global::System.EventArgs {
            private ZahlungsbedingungRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public ZahlungsbedingungRowChangeEvent(ZahlungsbedingungRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public ZahlungsbedingungRow Row {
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
        /// The handler type for the Zahlungsbedingung row events; sender is the
        /// ZahlungsbedingungDataTable that raised the event.
        /// </summary>
        public delegate void ZahlungsbedingungRowChangeEventHandler(object sender, ZahlungsbedingungRowChangeEvent e);
    }
}
