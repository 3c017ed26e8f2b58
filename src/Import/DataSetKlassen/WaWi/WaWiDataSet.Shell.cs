// The parts of the typed DataSet WaWiDataSet that none of its fragments holds: the DataSet itself
// (tables, constructor, InitClass), and per table the pieces its fragments lack (columns,
// constructors, typed row accessors, events), in the fragments' own pattern.
namespace Import.DataSetKlassen.WaWi {

    public partial class WaWiDataSet : global::System.Data.DataSet {

        private AnsprechpartnerDataTable tableAnsprechpartner;

        private ArtikelDataTable tableArtikel;

        private ArtikelpreiseDataTable tableArtikelpreise;

        private ArtikeltextDataTable tableArtikeltext;

        private BankverbindungenGPDataTable tableBankverbindungenGP;

        private BelegeDataTable tableBelege;

        private BelegpositionenDataTable tableBelegpositionen;

        private FolgeartikelDataTable tableFolgeartikel;

        private KatalogartikelDataTable tableKatalogartikel;

        private KatalogartikelStücklistenPositionenDataTable tableKatalogartikelStücklistenPositionen;

        private KatalogartikelpreiseDataTable tableKatalogartikelpreise;

        private KundenDataTable tableKunden;

        private LagerDataTable tableLager;

        private LieferantenDataTable tableLieferanten;

        private LieferantenkatalogDataTable tableLieferantenkatalog;

        private ProjekteDataTable tableProjekte;

        private StücklistenDataTable tableStücklisten;

        private StücklistenPositionenDataTable tableStücklistenPositionen;

        /// <summary>
        /// Browsable(false) keeps this property out of design-time property grids, so code reaches
        /// the table through the property or through base.Tables. The getter returns the cached
        /// field and does no lookup. It returns null only when InitVars has run on a set that holds
        /// no table named "Ansprechpartner".
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public AnsprechpartnerDataTable Ansprechpartner {
            get {
                return this.tableAnsprechpartner;
            }
        }

        /// <summary>
        /// After construction this is the same object as base.Tables["Artikel"], because InitClass
        /// stores one instance in the field and adds that instance to the collection. Either route
        /// reaches the table, but only this one gives the typed members without a cast.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public ArtikelDataTable Artikel {
            get {
                return this.tableArtikel;
            }
        }

        /// <summary>
        /// After a Clone, this returns the clone's own Artikelpreise table and not the source
        /// set's. Clone calls InitVars on the new set before returning it, and InitVars overwrites
        /// this field from the clone's Tables collection.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public ArtikelpreiseDataTable Artikelpreise {
            get {
                return this.tableArtikelpreise;
            }
        }

        /// <summary>
        /// Returns the typed table, so callers use its own members, such as NewArtikeltextRow,
        /// AddArtikeltextRow and the ArtikeltextRowChanged event, in place of the untyped DataTable
        /// API.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public ArtikeltextDataTable Artikeltext {
            get {
                return this.tableArtikeltext;
            }
        }

        /// <summary>
        /// The property is read-only. Swapping in another table means changing base.Tables and then
        /// calling InitVars, which rebinds this field by the name "BankverbindungenGP".
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public BankverbindungenGPDataTable BankverbindungenGP {
            get {
                return this.tableBankverbindungenGP;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public BelegeDataTable Belege {
            get {
                return this.tableBelege;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public BelegpositionenDataTable Belegpositionen {
            get {
                return this.tableBelegpositionen;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public FolgeartikelDataTable Folgeartikel {
            get {
                return this.tableFolgeartikel;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public KatalogartikelDataTable Katalogartikel {
            get {
                return this.tableKatalogartikel;
            }
        }

        /// <summary>
        /// The lookup key in InitVars must keep the ü exactly as the table's constructor spells it.
        /// If the two spellings differed, the lookup would return null and this property would then
        /// return null as well.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public KatalogartikelStücklistenPositionenDataTable KatalogartikelStücklistenPositionen {
            get {
                return this.tableKatalogartikelStücklistenPositionen;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public KatalogartikelpreiseDataTable Katalogartikelpreise {
            get {
                return this.tableKatalogartikelpreise;
            }
        }

        /// <summary>
        /// Gives typed access to the Kunden table, whose rows expose typed accessors such as
        /// Kundennummer or Preisliste, together with Is…Null and Set…Null helpers for many of their
        /// columns.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public KundenDataTable Kunden {
            get {
                return this.tableKunden;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public LagerDataTable Lager {
            get {
                return this.tableLager;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public LieferantenDataTable Lieferanten {
            get {
                return this.tableLieferanten;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public LieferantenkatalogDataTable Lieferantenkatalog {
            get {
                return this.tableLieferantenkatalog;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public ProjekteDataTable Projekte {
            get {
                return this.tableProjekte;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        public StücklistenDataTable Stücklisten {
            get {
                return this.tableStücklisten;
            }
        }

        /// <summary>
        /// This is the last table that InitClass builds and adds, so after construction it sits at
        /// index 17 of base.Tables.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public StücklistenPositionenDataTable StücklistenPositionen {
            get {
                return this.tableStücklistenPositionen;
            }
        }

        /// <summary>
        /// BeginInit puts the set into its initialization state while InitClass adds the tables,
        /// and EndInit then completes whatever the framework held back during that phase. EndInit
        /// has to follow InitClass. If it were called earlier, the tables would be added outside
        /// the init bracket.
        /// </summary>
        public WaWiDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        /// <summary>
        /// Runs once, from the constructor. It sets the set-level properties first and builds the
        /// tables afterwards. Because of that order, a table that does not set its own Locale
        /// already takes on the de-DE culture when it is added to the set.
        /// </summary>
        private void InitClass() {
            // DataSetName becomes the root element name when the set is written as XML, and it
            // also names the set in the schema that GetSchemaSerializable produces.
            this.DataSetName = "WaWiDataSet";
            this.Prefix = "";
            // The Locale drives culture-sensitive string comparison, for example in sorting, in
            // Select filters and in unique checks, for every table that keeps the set's culture.
            // The tables' copy constructors compare their own Locale with this one by culture
            // name, "de-DE" here, and copy the source table's Locale only when the two names
            // differ.
            this.Locale = new global::System.Globalization.CultureInfo("de-DE");
            // With EnforceConstraints set to true, a row change that violates a constraint defined
            // on these tables raises a ConstraintException when it happens and is not deferred. A
            // bulk load that turns this off has to turn it back on afterwards, and at that point
            // every existing row is checked.
            this.EnforceConstraints = true;
            // Each table's parameterless constructor sets its TableName and builds its columns, so
            // base.Tables receives complete tables. Tables.Add throws a DuplicateNameException if
            // two tables have the same name. Adding the table also sets its DataSet property to
            // this set.
            this.tableAnsprechpartner = new AnsprechpartnerDataTable();
            base.Tables.Add(this.tableAnsprechpartner);
            this.tableArtikel = new ArtikelDataTable();
            base.Tables.Add(this.tableArtikel);
            this.tableArtikelpreise = new ArtikelpreiseDataTable();
            base.Tables.Add(this.tableArtikelpreise);
            this.tableArtikeltext = new ArtikeltextDataTable();
            base.Tables.Add(this.tableArtikeltext);
            this.tableBankverbindungenGP = new BankverbindungenGPDataTable();
            base.Tables.Add(this.tableBankverbindungenGP);
            this.tableBelege = new BelegeDataTable();
            base.Tables.Add(this.tableBelege);
            this.tableBelegpositionen = new BelegpositionenDataTable();
            base.Tables.Add(this.tableBelegpositionen);
            this.tableFolgeartikel = new FolgeartikelDataTable();
            base.Tables.Add(this.tableFolgeartikel);
            this.tableKatalogartikel = new KatalogartikelDataTable();
            base.Tables.Add(this.tableKatalogartikel);
            // The Tables index follows the order of these Add calls. This table lands at index 9,
            // after Katalogartikel at index 8 and before Katalogartikelpreise at index 10. Any
            // code that walks base.Tables by index depends on this sequence.
            this.tableKatalogartikelStücklistenPositionen = new KatalogartikelStücklistenPositionenDataTable();
            base.Tables.Add(this.tableKatalogartikelStücklistenPositionen);
            this.tableKatalogartikelpreise = new KatalogartikelpreiseDataTable();
            base.Tables.Add(this.tableKatalogartikelpreise);
            this.tableKunden = new KundenDataTable();
            base.Tables.Add(this.tableKunden);
            this.tableLager = new LagerDataTable();
            base.Tables.Add(this.tableLager);
            this.tableLieferanten = new LieferantenDataTable();
            base.Tables.Add(this.tableLieferanten);
            this.tableLieferantenkatalog = new LieferantenkatalogDataTable();
            base.Tables.Add(this.tableLieferantenkatalog);
            this.tableProjekte = new ProjekteDataTable();
            base.Tables.Add(this.tableProjekte);
            this.tableStücklisten = new StücklistenDataTable();
            base.Tables.Add(this.tableStücklisten);
            // This is the eighteenth Add call. Since a new set starts empty, base.Tables.Count is
            // 18 when InitClass returns, and this table has index 17.
            this.tableStücklistenPositionen = new StücklistenPositionenDataTable();
            base.Tables.Add(this.tableStücklistenPositionen);
        }

        /// <summary>
        /// Rebinds every typed table field to the table that base.Tables holds under the same name,
        /// then has each of those tables rebind its own column fields. Clone depends on this step,
        /// because the tables inside a cloned set are new objects and the fields could otherwise
        /// still point at tables that are no longer in base.Tables.
        /// </summary>
        internal void InitVars() {
            // The cast lets a null lookup result through, so a missing table just leaves the field
            // null. If a table with this name exists but is of another class, for example a plain
            // DataTable, the cast throws an InvalidCastException.
            this.tableAnsprechpartner = ((AnsprechpartnerDataTable)(base.Tables["Ansprechpartner"]));
            // Calling InitVars on a table that is not there would throw a NullReferenceException,
            // so the table-level rebind runs only when the lookup found something. Every block
            // below follows the same guard.
            if ((this.tableAnsprechpartner != null)) {
                this.tableAnsprechpartner.InitVars();
            }
            this.tableArtikel = ((ArtikelDataTable)(base.Tables["Artikel"]));
            if ((this.tableArtikel != null)) {
                this.tableArtikel.InitVars();
            }
            this.tableArtikelpreise = ((ArtikelpreiseDataTable)(base.Tables["Artikelpreise"]));
            if ((this.tableArtikelpreise != null)) {
                this.tableArtikelpreise.InitVars();
            }
            this.tableArtikeltext = ((ArtikeltextDataTable)(base.Tables["Artikeltext"]));
            if ((this.tableArtikeltext != null)) {
                this.tableArtikeltext.InitVars();
            }
            this.tableBankverbindungenGP = ((BankverbindungenGPDataTable)(base.Tables["BankverbindungenGP"]));
            if ((this.tableBankverbindungenGP != null)) {
                this.tableBankverbindungenGP.InitVars();
            }
            this.tableBelege = ((BelegeDataTable)(base.Tables["Belege"]));
            if ((this.tableBelege != null)) {
                this.tableBelege.InitVars();
            }
            this.tableBelegpositionen = ((BelegpositionenDataTable)(base.Tables["Belegpositionen"]));
            if ((this.tableBelegpositionen != null)) {
                this.tableBelegpositionen.InitVars();
            }
            this.tableFolgeartikel = ((FolgeartikelDataTable)(base.Tables["Folgeartikel"]));
            if ((this.tableFolgeartikel != null)) {
                this.tableFolgeartikel.InitVars();
            }
            this.tableKatalogartikel = ((KatalogartikelDataTable)(base.Tables["Katalogartikel"]));
            if ((this.tableKatalogartikel != null)) {
                this.tableKatalogartikel.InitVars();
            }
            // The umlaut in this key has to match the TableName set by the table's constructor.
            // Otherwise the field ends up null even though the table is present under a
            // differently spelled name.
            this.tableKatalogartikelStücklistenPositionen = ((KatalogartikelStücklistenPositionenDataTable)(base.Tables["KatalogartikelStücklistenPositionen"]));
            if ((this.tableKatalogartikelStücklistenPositionen != null)) {
                this.tableKatalogartikelStücklistenPositionen.InitVars();
            }
            this.tableKatalogartikelpreise = ((KatalogartikelpreiseDataTable)(base.Tables["Katalogartikelpreise"]));
            if ((this.tableKatalogartikelpreise != null)) {
                this.tableKatalogartikelpreise.InitVars();
            }
            this.tableKunden = ((KundenDataTable)(base.Tables["Kunden"]));
            if ((this.tableKunden != null)) {
                this.tableKunden.InitVars();
            }
            this.tableLager = ((LagerDataTable)(base.Tables["Lager"]));
            if ((this.tableLager != null)) {
                this.tableLager.InitVars();
            }
            this.tableLieferanten = ((LieferantenDataTable)(base.Tables["Lieferanten"]));
            if ((this.tableLieferanten != null)) {
                this.tableLieferanten.InitVars();
            }
            this.tableLieferantenkatalog = ((LieferantenkatalogDataTable)(base.Tables["Lieferantenkatalog"]));
            if ((this.tableLieferantenkatalog != null)) {
                this.tableLieferantenkatalog.InitVars();
            }
            this.tableProjekte = ((ProjekteDataTable)(base.Tables["Projekte"]));
            if ((this.tableProjekte != null)) {
                this.tableProjekte.InitVars();
            }
            this.tableStücklisten = ((StücklistenDataTable)(base.Tables["Stücklisten"]));
            if ((this.tableStücklisten != null)) {
                this.tableStücklisten.InitVars();
            }
            // This is the final rebind. Once it has run, all typed table properties reflect the
            // current contents of base.Tables.
            this.tableStücklistenPositionen = ((StücklistenPositionenDataTable)(base.Tables["StücklistenPositionen"]));
            if ((this.tableStücklistenPositionen != null)) {
                this.tableStücklistenPositionen.InitVars();
            }
        }

        /// <summary>
        /// base.Clone copies the structure of the set, meaning tables, columns and constraints, but
        /// not its rows. It creates an instance of the runtime type, which is why the cast to
        /// WaWiDataSet succeeds.
        /// </summary>
        public override global::System.Data.DataSet Clone() {
            WaWiDataSet cln = ((WaWiDataSet)(base.Clone()));
            // InitVars has to run before the clone is returned. Without it, the clone's typed
            // properties could return tables that are not in the clone's own Tables collection.
            cln.InitVars();
            return cln;
        }

        /// <summary>
        /// Builds the XmlSchema object that represents the set during serialization. It writes the
        /// set's schema as XML into memory and parses it back. Every call repeats this round trip,
        /// so changes made to tables or columns at runtime show up in the result.
        /// </summary>
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            // The schema exists only in this in-memory stream, and nothing is written to a file.
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            // Passing null as the encoding lets XmlTextWriter fall back to its default encoding.
            // WriteXmlSchema emits the schema of every table in the set.
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            // After writing, the stream position is at the end of the data. Without rewinding, the
            // reader would start at the end, find nothing and fail to read a schema.
            stream.Position = 0;
            // Because the validation callback is null, schema errors are thrown as exceptions and
            // are not reported to a handler.
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }

        /// <summary>
        /// Returns a complex type whose content is a single xs:any wildcard in a sequence, bound to
        /// the namespace of a WaWiDataSet. A full WaWiDataSet, with all tables and columns, is
        /// constructed just to read its Namespace, so every call pays for building one complete
        /// set.
        /// </summary>
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
            WaWiDataSet ds = new WaWiDataSet();
            global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
            global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
            // The namespace comes from a freshly constructed instance, so it is whatever the
            // constructor leaves in place and not the namespace of any particular loaded set.
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            return type;
        }

        public partial class AnsprechpartnerDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Inside its own class, the event name gives the backing delegate. This getter returns
            /// the delegate currently subscribed to AnsprechpartnerRowChanged, or null when no
            /// handler is attached. Reading it invokes nothing.
            /// </summary>
            private AnsprechpartnerRowChangeEventHandler ab {
                get {
                    return this.AnsprechpartnerRowChanged;
                }
            }

            /// <summary>
            /// Returns the delegate list of AnsprechpartnerRowChanging, or null when nothing is
            /// subscribed. A null check on this value tells whether any changing handler is
            /// attached.
            /// </summary>
            private AnsprechpartnerRowChangeEventHandler aa {
                get {
                    return this.AnsprechpartnerRowChanging;
                }
            }

            /// <summary>
            /// Returns the delegate of AnsprechpartnerRowDeleted as it stands at the moment of the
            /// call. Handlers added later are not in the returned object, because delegates are
            /// immutable.
            /// </summary>
            private AnsprechpartnerRowChangeEventHandler ad {
                get {
                    return this.AnsprechpartnerRowDeleted;
                }
            }

            /// <summary>
            /// Returns the delegate of AnsprechpartnerRowDeleting, or null when no handler is
            /// attached.
            /// </summary>
            private AnsprechpartnerRowChangeEventHandler ac {
                get {
                    return this.AnsprechpartnerRowDeleting;
                }
            }
        }

        public partial class AnsprechpartnerRow : global::System.Data.DataRow {
            /// <summary>
            /// Stores DBNull.Value (Convert.DBNull is the same object) through the row indexer.
            /// That counts as a change: on a row attached to its table it raises RowChanging and
            /// RowChanged unless the row is inside an edit. Afterwards IsNull on FunktionColumn
            /// returns true.
            /// </summary>
            public void SetFunktionNull() {
                this[this.tableAnsprechpartner.FunktionColumn] = global::System.Convert.DBNull;
            }
        }

        public partial class ArtikelDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {

        }

        public partial class ArtikelRow : global::System.Data.DataRow {

        }

        public partial class ArtikelpreiseDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {

        }

        public partial class ArtikelpreiseRow : global::System.Data.DataRow {

        }

        public partial class ArtikeltextDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Appends a row that NewArtikeltextRow created. DataRowCollection.Add throws an
            /// ArgumentNullException for null and an ArgumentException when the row already belongs
            /// to this table or to another one. It also raises the change events with Action Add,
            /// and those reach the typed events through the overrides below.
            /// </summary>
            public void AddArtikeltextRow(ArtikeltextRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Implements IEnumerable by returning the Rows enumerator, so foreach over the table
            /// yields each row as object. Writing foreach (ArtikeltextRow r in table) casts every
            /// item, and that works because NewRowFromBuilder creates ArtikeltextRow instances.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// base.Clone produces an empty table with the same schema and no rows. It obtains the
            /// instance through CreateInstance, which is why the cast holds. InitVars then points
            /// the column fields at the columns the clone actually holds.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                ArtikeltextDataTable cln = ((ArtikeltextDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// base.Clone and other base routines call this to get a fresh table of the right type.
            /// If it returned a plain DataTable, the cast in Clone would throw an
            /// InvalidCastException.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new ArtikeltextDataTable();
            }

            /// <summary>
            /// Rebinds the five column fields by name from base.Columns. A column missing under its
            /// exact name leaves its field null, and the matching column property then returns
            /// null. This is called by Clone and by WaWiDataSet.InitVars.
            /// </summary>
            internal void InitVars() {
                this.columnArtikelnummer1 = base.Columns["Artikelnummer1"];
                this.columnSprache = base.Columns["Sprache"];
                this.columnKurztext1 = base.Columns["Kurztext1"];
                this.columnKurztext2 = base.Columns["Kurztext2"];
                this.columnLangtext = base.Columns["Langtext"];
            }

            /// <summary>
            /// Builds the table's five columns, all of type string, at ordinals 0 to 4 in the order
            /// added. For example, ItemArray reads {Artikelnummer1, Sprache, Kurztext1, Kurztext2,
            /// Langtext}. MappingType.Element writes each value as a child element in XML, and the
            /// null expression makes each one an ordinary stored column.
            /// </summary>
            private void InitClass() {
                this.columnArtikelnummer1 = new global::System.Data.DataColumn("Artikelnummer1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnArtikelnummer1);
                this.columnSprache = new global::System.Data.DataColumn("Sprache", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSprache);
                this.columnKurztext1 = new global::System.Data.DataColumn("Kurztext1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKurztext1);
                this.columnKurztext2 = new global::System.Data.DataColumn("Kurztext2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKurztext2);
                this.columnLangtext = new global::System.Data.DataColumn("Langtext", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLangtext);
            }

            /// <summary>
            /// NewRow builds a row with this table's schema through NewRowFromBuilder, so the cast
            /// always holds. The new row is Detached and does not appear in Rows until
            /// AddArtikeltextRow adds it.
            /// </summary>
            public ArtikeltextRow NewArtikeltextRow() {
                return ((ArtikeltextRow)(this.NewRow()));
            }

            /// <summary>
            /// The base table passes in a DataRowBuilder whenever it needs a new row object.
            /// Returning the typed row here is what makes every row of this table an
            /// ArtikeltextRow. DataRowBuilder has no public constructor, so rows can only come from
            /// this path.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ArtikeltextRow(builder);
            }

            /// <summary>
            /// Reports the row class to the base DataTable, which uses it wherever it needs the
            /// concrete row type, for example when it creates arrays of rows.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(ArtikeltextRow);
            }

            /// <summary>
            /// Base handling runs first, so handlers on the plain RowChanged event see the change
            /// before the typed ones do. The null check skips creating the typed event object when
            /// nothing is subscribed. e.Action tells handlers whether the row was added, changed,
            /// committed or rolled back.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ArtikeltextRowChanged != null)) {
                    this.ArtikeltextRowChanged(this, new ArtikeltextRowChangeEvent(((ArtikeltextRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Runs before the change takes effect. If a handler on ArtikeltextRowChanging throws,
            /// the exception stops the change, and the row keeps its previous values.
            /// </summary>
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ArtikeltextRowChanging != null)) {
                    this.ArtikeltextRowChanging(this, new ArtikeltextRowChangeEvent(((ArtikeltextRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// By the time this runs, the row's state is Deleted. Reading its current values throws
            /// a DeletedRowInaccessibleException, so handlers have to read them with
            /// DataRowVersion.Original.
            /// </summary>
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ArtikeltextRowDeleted != null)) {
                    this.ArtikeltextRowDeleted(this, new ArtikeltextRowChangeEvent(((ArtikeltextRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Runs before the delete is applied, so the row's current values can still be read
            /// here. Throwing from a handler prevents the delete.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ArtikeltextRowDeleting != null)) {
                    this.ArtikeltextRowDeleting(this, new ArtikeltextRowChangeEvent(((ArtikeltextRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Rows.Remove takes the row out of the collection at once, which is the same as Delete
            /// followed by AcceptChanges. Unlike row.Delete, it leaves no Deleted row behind for
            /// GetChanges to report.
            /// </summary>
            public void RemoveArtikeltextRow(ArtikeltextRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class ArtikeltextRow : global::System.Data.DataRow {

        }

        public partial class BankverbindungenGPDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Returns the delegate subscribed to BankverbindungenGPRowChanged, or null when no
            /// handler is attached. Reading it does not raise the event.
            /// </summary>
            private BankverbindungenGPRowChangeEventHandler aj {
                get {
                    return this.BankverbindungenGPRowChanged;
                }
            }

            /// <summary>
            /// Returns the delegate list of BankverbindungenGPRowChanging, or null if it is empty.
            /// </summary>
            private BankverbindungenGPRowChangeEventHandler ai {
                get {
                    return this.BankverbindungenGPRowChanging;
                }
            }

            /// <summary>
            /// Returns the delegate of BankverbindungenGPRowDeleted as it stands when called.
            /// Handlers added later are not part of the returned object.
            /// </summary>
            private BankverbindungenGPRowChangeEventHandler al {
                get {
                    return this.BankverbindungenGPRowDeleted;
                }
            }

            /// <summary>
            /// Returns the delegate of BankverbindungenGPRowDeleting, or null when nothing is
            /// subscribed.
            /// </summary>
            private BankverbindungenGPRowChangeEventHandler ak {
                get {
                    return this.BankverbindungenGPRowDeleting;
                }
            }
        }

        public partial class BankverbindungenGPRow : global::System.Data.DataRow {
            /// <summary>
            /// True exactly when the Kontonummer value is DBNull. DataRow.IsNull does not throw on
            /// DBNull, unlike a typed cast of that value, so this is the check to make before
            /// reading the column through a typed accessor.
            /// </summary>
            public bool IsKontonummerNull() {
                return this.IsNull(this.tableBankverbindungenGP.KontonummerColumn);
            }

            /// <summary>
            /// Writes DBNull into Kontonummer through the indexer. On an attached row this raises
            /// the change events, and IsKontonummerNull returns true afterwards.
            /// </summary>
            public void SetKontonummerNull() {
                this[this.tableBankverbindungenGP.KontonummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Checks BLZ for DBNull without reading or converting the stored value.
            /// </summary>
            public bool IsBLZNull() {
                return this.IsNull(this.tableBankverbindungenGP.BLZColumn);
            }

            /// <summary>
            /// Sets BLZ to DBNull. This value is not the same as an empty text, and only this call
            /// or an explicit DBNull assignment makes IsBLZNull return true.
            /// </summary>
            public void SetBLZNull() {
                this[this.tableBankverbindungenGP.BLZColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Checks IBAN for DBNull. Kontonummer, BLZ and IBAN are checked separately, so any
            /// combination of them can be null.
            /// </summary>
            public bool IsIBANNull() {
                return this.IsNull(this.tableBankverbindungenGP.IBANColumn);
            }

            /// <summary>
            /// Clears IBAN to DBNull on its own, leaving Kontonummer and BLZ as they are.
            /// </summary>
            public void SetIBANNull() {
                this[this.tableBankverbindungenGP.IBANColumn] = global::System.Convert.DBNull;
            }
        }

        public partial class BelegeDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {

        }

        public partial class BelegeRow : global::System.Data.DataRow {
            /// <summary>
            /// Caches the row's table as BelegeDataTable, so every accessor reaches its column
            /// objects through typed properties and never looks up column names.
            /// </summary>
            private BelegeDataTable tableBelege;

            /// <summary>
            /// The constructor is internal and takes a DataRowBuilder, which only the framework's
            /// row creation supplies, so a BelegeRow is created through its table and not by
            /// calling new. The cast of this.Table throws an InvalidCastException if the builder
            /// came from a table of another class.
            /// </summary>
            internal BelegeRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // A row keeps the table that created it for its whole life, even while it is
                // detached or after it has been removed, so this cached value stays valid.
                this.tableBelege = ((BelegeDataTable)(this.Table));
            }

            /// <summary>
            /// The unboxing cast requires the stored object to be a boxed long exactly. When the
            /// value is DBNull, the cast throws an InvalidCastException, and the getter turns it
            /// into a StrongTypingException that keeps the original as InnerException. Callers
            /// check IsBelegnummer1Null first.
            /// </summary>
            public long Belegnummer1 {
                get {
                    try {
                        return ((long)(this[this.tableBelege.Belegnummer1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // Only InvalidCastException is translated here. A
                        // DeletedRowInaccessibleException from reading a deleted row, or any other
                        // exception the indexer throws, passes through unchanged.
                        throw new global::System.Data.StrongTypingException("The value for column \'Belegnummer1\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    // Stores the value through the row indexer, which checks it against the
                    // column's DataType and raises the change events on an attached row. A long
                    // parameter cannot carry DBNull, so clearing the value goes through
                    // SetBelegnummer1Null.
                    this[this.tableBelege.Belegnummer1Column] = value;
                }
            }

            /// <summary>
            /// Returns true when Belegnummer1 holds DBNull, for example on a new row where nothing
            /// has been assigned yet.
            /// </summary>
            public bool IsBelegnummer1Null() {
                return this.IsNull(this.tableBelege.Belegnummer1Column);
            }

            /// <summary>
            /// After this call the Belegnummer1 getter throws a StrongTypingException until a
            /// number is assigned again.
            /// </summary>
            public void SetBelegnummer1Null() {
                this[this.tableBelege.Belegnummer1Column] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// A string cast of DBNull also fails with an InvalidCastException, so reading an unset
            /// Belegnummer2 throws a StrongTypingException just as the long-typed Belegnummer1
            /// does.
            /// </summary>
            public string Belegnummer2 {
                get {
                    try {
                        return ((string)(this[this.tableBelege.Belegnummer2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Belegnummer2\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelege.Belegnummer2Column] = value;
                }
            }

            public bool IsBelegnummer2Null() {
                return this.IsNull(this.tableBelege.Belegnummer2Column);
            }

            public void SetBelegnummer2Null() {
                this[this.tableBelege.Belegnummer2Column] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns the stored text unchanged. The accessor does not check it against any list
            /// of allowed values.
            /// </summary>
            public string Belegtyp {
                get {
                    try {
                        return ((string)(this[this.tableBelege.BelegtypColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Belegtyp\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelege.BelegtypColumn] = value;
                }
            }

            public bool IsBelegtypNull() {
                return this.IsNull(this.tableBelege.BelegtypColumn);
            }

            public void SetBelegtypNull() {
                this[this.tableBelege.BelegtypColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// An unset Belegdatum does not read back as default(DateTime). Reading it throws a
            /// StrongTypingException, so an absent date and an actual date are never confused.
            /// </summary>
            public global::System.DateTime Belegdatum {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableBelege.BelegdatumColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Belegdatum\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelege.BelegdatumColumn] = value;
                }
            }

            /// <summary>
            /// Checks for DBNull without casting, so it is safe to call on a row where the date has
            /// never been set.
            /// </summary>
            public bool IsBelegdatumNull() {
                return this.IsNull(this.tableBelege.BelegdatumColumn);
            }

            public void SetBelegdatumNull() {
                this[this.tableBelege.BelegdatumColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Fälligkeitsdatum and Fälligkeitsdatum2 are separate DateTime columns, and each can
            /// be DBNull independently of the other.
            /// </summary>
            public global::System.DateTime Fälligkeitsdatum {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableBelege.FälligkeitsdatumColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Fälligkeitsdatum\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelege.FälligkeitsdatumColumn] = value;
                }
            }

            public bool IsFälligkeitsdatumNull() {
                return this.IsNull(this.tableBelege.FälligkeitsdatumColumn);
            }

            public void SetFälligkeitsdatumNull() {
                this[this.tableBelege.FälligkeitsdatumColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Reading this date when it is DBNull throws a StrongTypingException whose message
            /// names 'Fälligkeitsdatum2', which tells it apart from the first date in logs.
            /// </summary>
            public global::System.DateTime Fälligkeitsdatum2 {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableBelege.Fälligkeitsdatum2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Fälligkeitsdatum2\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelege.Fälligkeitsdatum2Column] = value;
                }
            }

            public bool IsFälligkeitsdatum2Null() {
                return this.IsNull(this.tableBelege.Fälligkeitsdatum2Column);
            }

            public void SetFälligkeitsdatum2Null() {
                this[this.tableBelege.Fälligkeitsdatum2Column] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Kundennummer and Lieferantennummer are separate columns that can each be set or be
            /// DBNull. Nothing in this row class requires either of them.
            /// </summary>
            public string Kundennummer {
                get {
                    try {
                        return ((string)(this[this.tableBelege.KundennummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Kundennummer\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelege.KundennummerColumn] = value;
                }
            }

            public bool IsKundennummerNull() {
                return this.IsNull(this.tableBelege.KundennummerColumn);
            }

            public void SetKundennummerNull() {
                this[this.tableBelege.KundennummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Like Kundennummer, this getter throws a StrongTypingException when the value is
            /// DBNull, so IsLieferantennummerNull should come first.
            /// </summary>
            public string Lieferantennummer {
                get {
                    try {
                        return ((string)(this[this.tableBelege.LieferantennummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Lieferantennummer\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelege.LieferantennummerColumn] = value;
                }
            }

            public bool IsLieferantennummerNull() {
                return this.IsNull(this.tableBelege.LieferantennummerColumn);
            }

            public void SetLieferantennummerNull() {
                this[this.tableBelege.LieferantennummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The C# name uses underscores, while the exception message writes the name with
            /// spaces. The accessor gets its column object from the table property, so it does not
            /// depend on either spelling.
            /// </summary>
            public string Matchcode_der_Zahlungsbedingung {
                get {
                    try {
                        return ((string)(this[this.tableBelege.Matchcode_der_ZahlungsbedingungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Matchcode der Zahlungsbedingung\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelege.Matchcode_der_ZahlungsbedingungColumn] = value;
                }
            }

            public bool IsMatchcode_der_ZahlungsbedingungNull() {
                return this.IsNull(this.tableBelege.Matchcode_der_ZahlungsbedingungColumn);
            }

            public void SetMatchcode_der_ZahlungsbedingungNull() {
                this[this.tableBelege.Matchcode_der_ZahlungsbedingungColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Reads Zahlungsart as text. The getter checks only for DBNull, by way of the failed
            /// cast, and not for content.
            /// </summary>
            public string Zahlungsart {
                get {
                    try {
                        return ((string)(this[this.tableBelege.ZahlungsartColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Zahlungsart\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelege.ZahlungsartColumn] = value;
                }
            }

            public bool IsZahlungsartNull() {
                return this.IsNull(this.tableBelege.ZahlungsartColumn);
            }

            public void SetZahlungsartNull() {
                this[this.tableBelege.ZahlungsartColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Straße, Postleitzahl, Postfach, Ort, Bundesland and Land are independent nullable
            /// string columns on the Belege row, each with its own Is…Null and Set…Null pair.
            /// </summary>
            public string Straße {
                get {
                    try {
                        return ((string)(this[this.tableBelege.StraßeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Straße\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelege.StraßeColumn] = value;
                }
            }

            public bool IsStraßeNull() {
                return this.IsNull(this.tableBelege.StraßeColumn);
            }

            public void SetStraßeNull() {
                this[this.tableBelege.StraßeColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Postleitzahl is typed string, so leading zeros are kept: "01234" reads back as
            /// "01234" and not as a number.
            /// </summary>
            public string Postleitzahl {
                get {
                    try {
                        return ((string)(this[this.tableBelege.PostleitzahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Postleitzahl\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelege.PostleitzahlColumn] = value;
                }
            }

            public bool IsPostleitzahlNull() {
                return this.IsNull(this.tableBelege.PostleitzahlColumn);
            }

            public void SetPostleitzahlNull() {
                this[this.tableBelege.PostleitzahlColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns Postfach as text, and an unset value throws. Callers that accept a missing
            /// Postfach should test IsPostfachNull first.
            /// </summary>
            public string Postfach {
                get {
                    try {
                        return ((string)(this[this.tableBelege.PostfachColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Postfach\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelege.PostfachColumn] = value;
                }
            }

            public bool IsPostfachNull() {
                return this.IsNull(this.tableBelege.PostfachColumn);
            }

            public void SetPostfachNull() {
                this[this.tableBelege.PostfachColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns Ort. The setter accepts any string, and the column's own settings decide
            /// whether it is checked further.
            /// </summary>
            public string Ort {
                get {
                    try {
                        return ((string)(this[this.tableBelege.OrtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Ort\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelege.OrtColumn] = value;
                }
            }

            public bool IsOrtNull() {
                return this.IsNull(this.tableBelege.OrtColumn);
            }

            public void SetOrtNull() {
                this[this.tableBelege.OrtColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Reads Bundesland as text, and DBNull raises a StrongTypingException that names the
            /// column.
            /// </summary>
            public string Bundesland {
                get {
                    try {
                        return ((string)(this[this.tableBelege.BundeslandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bundesland\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelege.BundeslandColumn] = value;
                }
            }

            public bool IsBundeslandNull() {
                return this.IsNull(this.tableBelege.BundeslandColumn);
            }

            public void SetBundeslandNull() {
                this[this.tableBelege.BundeslandColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Reads Land. Note that Land on a KundenRow is a different column on a different
            /// table.
            /// </summary>
            public string Land {
                get {
                    try {
                        return ((string)(this[this.tableBelege.LandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Land\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelege.LandColumn] = value;
                }
            }

            public bool IsLandNull() {
                return this.IsNull(this.tableBelege.LandColumn);
            }

            public void SetLandNull() {
                this[this.tableBelege.LandColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns the stored text. The accessor does not limit the value to a fixed set of
            /// values.
            /// </summary>
            public string Brutto_oder_Netto {
                get {
                    try {
                        return ((string)(this[this.tableBelege.Brutto_oder_NettoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Brutto oder Netto\' in table \'Belege\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelege.Brutto_oder_NettoColumn] = value;
                }
            }

            public bool IsBrutto_oder_NettoNull() {
                return this.IsNull(this.tableBelege.Brutto_oder_NettoColumn);
            }

            /// <summary>
            /// Clears Brutto_oder_Netto to DBNull, and IsBrutto_oder_NettoNull returns true
            /// afterwards.
            /// </summary>
            public void SetBrutto_oder_NettoNull() {
                this[this.tableBelege.Brutto_oder_NettoColumn] = global::System.Convert.DBNull;
            }
        }

        public partial class BelegpositionenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Returns whatever delegate the field belegpositionenRowChangedEvent holds, or null
            /// when none is stored. Reading it invokes nothing.
            /// </summary>
            private BelegpositionenRowChangeEventHandler ar {
                get {
                    return this.belegpositionenRowChangedEvent;
                }
            }

            /// <summary>
            /// Returns the delegate stored in belegpositionenRowChangingEvent, or null.
            /// </summary>
            private BelegpositionenRowChangeEventHandler aq {
                get {
                    return this.belegpositionenRowChangingEvent;
                }
            }

            /// <summary>
            /// Returns the delegate stored in belegpositionenRowDeletedEvent, or null.
            /// </summary>
            private BelegpositionenRowChangeEventHandler au {
                get {
                    return this.belegpositionenRowDeletedEvent;
                }
            }

            /// <summary>
            /// Returns the delegate stored in belegpositionenRowDeletingEvent, or null.
            /// </summary>
            private BelegpositionenRowChangeEventHandler at {
                get {
                    return this.belegpositionenRowDeletingEvent;
                }
            }
        }

        public partial class BelegpositionenRow : global::System.Data.DataRow {
            /// <summary>
            /// Holds the row's table as BelegpositionenDataTable, so the typed accessors below
            /// reach their columns without looking up names.
            /// </summary>
            private BelegpositionenDataTable tableBelegpositionen;

            /// <summary>
            /// A BelegpositionenRow is only built from a DataRowBuilder, which the framework passes
            /// to its table during NewRow. The cast of this.Table fails with an
            /// InvalidCastException if that table is not a BelegpositionenDataTable.
            /// </summary>
            internal BelegpositionenRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableBelegpositionen = ((BelegpositionenDataTable)(this.Table));
            }

            /// <summary>
            /// Belegnummer is typed string on this row, while BelegeRow keeps Belegnummer1 as long
            /// and Belegnummer2 as string. Any comparison between them has to use values of the
            /// same type.
            /// </summary>
            public string Belegnummer {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.BelegnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Belegnummer\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.BelegnummerColumn] = value;
                }
            }

            public bool IsBelegnummerNull() {
                return this.IsNull(this.tableBelegpositionen.BelegnummerColumn);
            }

            public void SetBelegnummerNull() {
                this[this.tableBelegpositionen.BelegnummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns the stored Positionstyp text. The getter does not interpret it.
            /// </summary>
            public string Positionstyp {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.PositionstypColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Positionstyp\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.PositionstypColumn] = value;
                }
            }

            public bool IsPositionstypNull() {
                return this.IsNull(this.tableBelegpositionen.PositionstypColumn);
            }

            public void SetPositionstypNull() {
                this[this.tableBelegpositionen.PositionstypColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Positionsnummer is text here, so sorting by it is a string comparison: "10" comes
            /// before "9".
            /// </summary>
            public string Positionsnummer {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.PositionsnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Positionsnummer\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.PositionsnummerColumn] = value;
                }
            }

            public bool IsPositionsnummerNull() {
                return this.IsNull(this.tableBelegpositionen.PositionsnummerColumn);
            }

            public void SetPositionsnummerNull() {
                this[this.tableBelegpositionen.PositionsnummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns Artikelnummer. DBNull leads to a StrongTypingException naming
            /// 'Artikelnummer' in 'Belegpositionen'.
            /// </summary>
            public string Artikelnummer {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.ArtikelnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Artikelnummer\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.ArtikelnummerColumn] = value;
                }
            }

            public bool IsArtikelnummerNull() {
                return this.IsNull(this.tableBelegpositionen.ArtikelnummerColumn);
            }

            public void SetArtikelnummerNull() {
                this[this.tableBelegpositionen.ArtikelnummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The unboxing cast needs a boxed decimal. For example, a stored 2.5m reads back as
            /// 2.5, while DBNull throws a StrongTypingException. Check IsMengeNull before reading.
            /// </summary>
            public decimal Menge {
                get {
                    try {
                        return ((decimal)(this[this.tableBelegpositionen.MengeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Menge\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.MengeColumn] = value;
                }
            }

            public bool IsMengeNull() {
                return this.IsNull(this.tableBelegpositionen.MengeColumn);
            }

            public void SetMengeNull() {
                this[this.tableBelegpositionen.MengeColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Einzelpreis is a decimal, so amounts such as 19.99m keep their exact decimal digits
            /// without binary rounding.
            /// </summary>
            public decimal Einzelpreis {
                get {
                    try {
                        return ((decimal)(this[this.tableBelegpositionen.EinzelpreisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Einzelpreis\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.EinzelpreisColumn] = value;
                }
            }

            public bool IsEinzelpreisNull() {
                return this.IsNull(this.tableBelegpositionen.EinzelpreisColumn);
            }

            public void SetEinzelpreisNull() {
                this[this.tableBelegpositionen.EinzelpreisColumn] = global::System.Convert.DBNull;
            }

            public string Einheit {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.EinheitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Einheit\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.EinheitColumn] = value;
                }
            }

            public bool IsEinheitNull() {
                return this.IsNull(this.tableBelegpositionen.EinheitColumn);
            }

            public void SetEinheitNull() {
                this[this.tableBelegpositionen.EinheitColumn] = global::System.Convert.DBNull;
            }

            public string Bezeichnung1 {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.Bezeichnung1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bezeichnung1\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.Bezeichnung1Column] = value;
                }
            }

            public bool IsBezeichnung1Null() {
                return this.IsNull(this.tableBelegpositionen.Bezeichnung1Column);
            }

            public void SetBezeichnung1Null() {
                this[this.tableBelegpositionen.Bezeichnung1Column] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// A stored 0m is a value and not a null: IsRabattNull returns false for it. Only
            /// DBNull counts as unset.
            /// </summary>
            public decimal Rabatt {
                get {
                    try {
                        return ((decimal)(this[this.tableBelegpositionen.RabattColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Rabatt\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.RabattColumn] = value;
                }
            }

            public bool IsRabattNull() {
                return this.IsNull(this.tableBelegpositionen.RabattColumn);
            }

            public void SetRabattNull() {
                this[this.tableBelegpositionen.RabattColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Einkaufspreis is a separate decimal from Einzelpreis. The row does not derive one
            /// from the other.
            /// </summary>
            public decimal Einkaufspreis {
                get {
                    try {
                        return ((decimal)(this[this.tableBelegpositionen.EinkaufspreisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Einkaufspreis\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.EinkaufspreisColumn] = value;
                }
            }

            public bool IsEinkaufspreisNull() {
                return this.IsNull(this.tableBelegpositionen.EinkaufspreisColumn);
            }

            public void SetEinkaufspreisNull() {
                this[this.tableBelegpositionen.EinkaufspreisColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Steuerschlüsselnummer is text, so the stored value comes back exactly as written.
            /// </summary>
            public string Steuerschlüsselnummer {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.SteuerschlüsselnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Steuerschlüsselnummer\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.SteuerschlüsselnummerColumn] = value;
                }
            }

            public bool IsSteuerschlüsselnummerNull() {
                return this.IsNull(this.tableBelegpositionen.SteuerschlüsselnummerColumn);
            }

            public void SetSteuerschlüsselnummerNull() {
                this[this.tableBelegpositionen.SteuerschlüsselnummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Bezeichnung2 is independent of Bezeichnung1. Either one can be DBNull while the
            /// other holds text.
            /// </summary>
            public string Bezeichnung2 {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.Bezeichnung2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bezeichnung2\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.Bezeichnung2Column] = value;
                }
            }

            public bool IsBezeichnung2Null() {
                return this.IsNull(this.tableBelegpositionen.Bezeichnung2Column);
            }

            public void SetBezeichnung2Null() {
                this[this.tableBelegpositionen.Bezeichnung2Column] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Kostenstellennummer and Kostenträgernummer are separate nullable text columns, each
            /// with its own null helpers.
            /// </summary>
            public string Kostenstellennummer {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.KostenstellennummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Kostenstellennummer\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.KostenstellennummerColumn] = value;
                }
            }

            public bool IsKostenstellennummerNull() {
                return this.IsNull(this.tableBelegpositionen.KostenstellennummerColumn);
            }

            public void SetKostenstellennummerNull() {
                this[this.tableBelegpositionen.KostenstellennummerColumn] = global::System.Convert.DBNull;
            }

            public string Kostenträgernummer {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.KostenträgernummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Kostenträgernummer\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.KostenträgernummerColumn] = value;
                }
            }

            public bool IsKostenträgernummerNull() {
                return this.IsNull(this.tableBelegpositionen.KostenträgernummerColumn);
            }

            public void SetKostenträgernummerNull() {
                this[this.tableBelegpositionen.KostenträgernummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// A bool column with three possible states: true, false and DBNull. IsSkontierbarNull
            /// tells apart "not set" from false. The getter throws on DBNull instead of returning
            /// false.
            /// </summary>
            public bool Skontierbar {
                get {
                    try {
                        return ((bool)(this[this.tableBelegpositionen.SkontierbarColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Skontierbar\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.SkontierbarColumn] = value;
                }
            }

            public bool IsSkontierbarNull() {
                return this.IsNull(this.tableBelegpositionen.SkontierbarColumn);
            }

            public void SetSkontierbarNull() {
                this[this.tableBelegpositionen.SkontierbarColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns Bestellnummer as text and throws a StrongTypingException when it is DBNull.
            /// </summary>
            public string Bestellnummer {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.BestellnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bestellnummer\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.BestellnummerColumn] = value;
                }
            }

            public bool IsBestellnummerNull() {
                return this.IsNull(this.tableBelegpositionen.BestellnummerColumn);
            }

            public void SetBestellnummerNull() {
                this[this.tableBelegpositionen.BestellnummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// EKMenge is a decimal column separate from Menge, and the row keeps the two values
            /// independently.
            /// </summary>
            public decimal EKMenge {
                get {
                    try {
                        return ((decimal)(this[this.tableBelegpositionen.EKMengeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EKMenge\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.EKMengeColumn] = value;
                }
            }

            public bool IsEKMengeNull() {
                return this.IsNull(this.tableBelegpositionen.EKMengeColumn);
            }

            public void SetEKMengeNull() {
                this[this.tableBelegpositionen.EKMengeColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// This Fälligkeitsdatum belongs to the position row, and it is not linked to the date
            /// of the same name on BelegeRow.
            /// </summary>
            public global::System.DateTime Fälligkeitsdatum {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableBelegpositionen.FälligkeitsdatumColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Fälligkeitsdatum\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.FälligkeitsdatumColumn] = value;
                }
            }

            public bool IsFälligkeitsdatumNull() {
                return this.IsNull(this.tableBelegpositionen.FälligkeitsdatumColumn);
            }

            public void SetFälligkeitsdatumNull() {
                this[this.tableBelegpositionen.FälligkeitsdatumColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Kurztext and Langtext are separate nullable text columns, and either can be set
            /// without the other.
            /// </summary>
            public string Kurztext {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.KurztextColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Kurztext\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.KurztextColumn] = value;
                }
            }

            public bool IsKurztextNull() {
                return this.IsNull(this.tableBelegpositionen.KurztextColumn);
            }

            public void SetKurztextNull() {
                this[this.tableBelegpositionen.KurztextColumn] = global::System.Convert.DBNull;
            }

            public string Langtext {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.LangtextColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Langtext\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.LangtextColumn] = value;
                }
            }

            public bool IsLangtextNull() {
                return this.IsNull(this.tableBelegpositionen.LangtextColumn);
            }

            public void SetLangtextNull() {
                this[this.tableBelegpositionen.LangtextColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The C# name uses an underscore, while the exception message writes 'Maximale Menge'
            /// with a space. The column object comes from the table, so the accessor does not
            /// depend on either spelling.
            /// </summary>
            public decimal Maximale_Menge {
                get {
                    try {
                        return ((decimal)(this[this.tableBelegpositionen.Maximale_MengeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Maximale Menge\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.Maximale_MengeColumn] = value;
                }
            }

            public bool IsMaximale_MengeNull() {
                return this.IsNull(this.tableBelegpositionen.Maximale_MengeColumn);
            }

            public void SetMaximale_MengeNull() {
                this[this.tableBelegpositionen.Maximale_MengeColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Notizen is free text. Any string is stored as given.
            /// </summary>
            public string Notizen {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.NotizenColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Notizen\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.NotizenColumn] = value;
                }
            }

            public bool IsNotizenNull() {
                return this.IsNull(this.tableBelegpositionen.NotizenColumn);
            }

            public void SetNotizenNull() {
                this[this.tableBelegpositionen.NotizenColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns Lieferantenartikelnummer, and the usual rule applies: unset means DBNull,
            /// and reading it then throws.
            /// </summary>
            public string Lieferantenartikelnummer {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.LieferantenartikelnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Lieferantenartikelnummer\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.LieferantenartikelnummerColumn] = value;
                }
            }

            public bool IsLieferantenartikelnummerNull() {
                return this.IsNull(this.tableBelegpositionen.LieferantenartikelnummerColumn);
            }

            public void SetLieferantenartikelnummerNull() {
                this[this.tableBelegpositionen.LieferantenartikelnummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns Textpositionstext as stored, with DBNull raising a StrongTypingException.
            /// </summary>
            public string Textpositionstext {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.TextpositionstextColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Textpositionstext\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.TextpositionstextColumn] = value;
                }
            }

            public bool IsTextpositionstextNull() {
                return this.IsNull(this.tableBelegpositionen.TextpositionstextColumn);
            }

            public void SetTextpositionstextNull() {
                this[this.tableBelegpositionen.TextpositionstextColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// A decimal column. Reading it when it is DBNull throws, so callers that want a
            /// fallback factor have to test IsEinheitumrechungsfaktorNull and supply that fallback
            /// themselves.
            /// </summary>
            public decimal Einheitumrechungsfaktor {
                get {
                    try {
                        return ((decimal)(this[this.tableBelegpositionen.EinheitumrechungsfaktorColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Einheitumrechungsfaktor\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.EinheitumrechungsfaktorColumn] = value;
                }
            }

            public bool IsEinheitumrechungsfaktorNull() {
                return this.IsNull(this.tableBelegpositionen.EinheitumrechungsfaktorColumn);
            }

            public void SetEinheitumrechungsfaktorNull() {
                this[this.tableBelegpositionen.EinheitumrechungsfaktorColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Last accessor of the row. Projektnummer is text, and it is cleared to DBNull with
            /// SetProjektnummerNull.
            /// </summary>
            public string Projektnummer {
                get {
                    try {
                        return ((string)(this[this.tableBelegpositionen.ProjektnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Projektnummer\' in table \'Belegpositionen\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBelegpositionen.ProjektnummerColumn] = value;
                }
            }

            public bool IsProjektnummerNull() {
                return this.IsNull(this.tableBelegpositionen.ProjektnummerColumn);
            }

            public void SetProjektnummerNull() {
                this[this.tableBelegpositionen.ProjektnummerColumn] = global::System.Convert.DBNull;
            }
        }

        public partial class FolgeartikelDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Set by InitClass when the table is constructed, and again by InitVars after a Clone.
            /// ArtikelnummerColumn returns it, so row code reaches the column without a name
            /// lookup.
            /// </summary>
            private global::System.Data.DataColumn columnArtikelnummer;

            private global::System.Data.DataColumn columnFolgeartikelnummer;

            /// <summary>
            /// Holds the Menge column, which InitClass creates with type string. Quantities are
            /// therefore stored as text, for example "3", and callers convert them themselves.
            /// </summary>
            private global::System.Data.DataColumn columnMenge;

            private global::System.Data.DataColumn columnEinfügemodus;

            /// <summary>
            /// TableName is set before BeginInit, so the table already has its name while InitClass
            /// adds columns. BeginInit and EndInit bracket the column setup, and the framework
            /// completes anything it held back at EndInit.
            /// </summary>
            public FolgeartikelDataTable() {
                this.TableName = "Folgeartikel";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies table-level settings from an existing table and does not call InitClass, so
            /// no columns are created here. table.DataSet must not be null, because every
            /// comparison below reads it, and a table that belongs to no set would cause a
            /// NullReferenceException.
            /// </summary>
            internal FolgeartikelDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                // CaseSensitive is copied only when the source table differs from its set.
                // Otherwise this table keeps following the set's value once it is added to a set.
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by culture name. A source table at "de-DE" inside a de-DE
                // set is therefore not copied and keeps inheriting, while "en-US" would be copied
                // explicitly.
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                // The namespace is copied only when it differs from the set's namespace, so an
                // inherited namespace stays inherited.
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                // Prefix and MinimumCapacity are copied unconditionally, because they have no
                // set-level value to inherit from.
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            public global::System.Data.DataColumn ArtikelnummerColumn {
                get {
                    return this.columnArtikelnummer;
                }
            }

            public global::System.Data.DataColumn FolgeartikelnummerColumn {
                get {
                    return this.columnFolgeartikelnummer;
                }
            }

            public global::System.Data.DataColumn MengeColumn {
                get {
                    return this.columnMenge;
                }
            }

            public global::System.Data.DataColumn EinfügemodusColumn {
                get {
                    return this.columnEinfügemodus;
                }
            }

            /// <summary>
            /// Browsable(false) hides Count from property grids. It equals Rows.Count, which
            /// includes rows marked Deleted until AcceptChanges removes them.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Casts the row at a zero-based index. Valid indexes run from 0 to Count - 1, and
            /// anything else throws an IndexOutOfRangeException from the Rows indexer. Rows in the
            /// Deleted state are returned as well.
            /// </summary>
            public FolgeartikelRow this[int index] {
                get {
                    return ((FolgeartikelRow)(this.Rows[index]));
                }
            }

            /// <summary>
            /// Raised from OnRowChanging below after the base handling, with the row already cast
            /// to FolgeartikelRow.
            /// </summary>
            public event FolgeartikelRowChangeEventHandler FolgeartikelRowChanging;

            public event FolgeartikelRowChangeEventHandler FolgeartikelRowChanged;

            public event FolgeartikelRowChangeEventHandler FolgeartikelRowDeleting;

            public event FolgeartikelRowChangeEventHandler FolgeartikelRowDeleted;

            /// <summary>
            /// Adds a detached row made by NewFolgeartikelRow. A row that already belongs to a
            /// table makes Rows.Add throw an ArgumentException.
            /// </summary>
            public void AddFolgeartikelRow(FolgeartikelRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Gives foreach access to the rows, each one yielded as object. They are
            /// FolgeartikelRow instances because NewRowFromBuilder creates that class.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// The cast is valid because base.Clone gets its instance from CreateInstance. InitVars
            /// then repoints the four column fields at the clone's columns.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                FolgeartikelDataTable cln = ((FolgeartikelDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Supplies the typed instance that base.Clone and other base routines need. Without
            /// it, clones would be plain DataTables.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new FolgeartikelDataTable();
            }

            /// <summary>
            /// Rebinds by exact column name, including the ü in "Einfügemodus". If a name were
            /// renamed, its field would stay null.
            /// </summary>
            internal void InitVars() {
                this.columnArtikelnummer = base.Columns["Artikelnummer"];
                this.columnFolgeartikelnummer = base.Columns["Folgeartikelnummer"];
                this.columnMenge = base.Columns["Menge"];
                this.columnEinfügemodus = base.Columns["Einfügemodus"];
            }

            /// <summary>
            /// Creates four string columns at ordinals 0 to 3: Artikelnummer, Folgeartikelnummer,
            /// Menge and Einfügemodus. All four are typed string, so even Menge is stored as text.
            /// </summary>
            private void InitClass() {
                this.columnArtikelnummer = new global::System.Data.DataColumn("Artikelnummer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnArtikelnummer);
                this.columnFolgeartikelnummer = new global::System.Data.DataColumn("Folgeartikelnummer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFolgeartikelnummer);
                this.columnMenge = new global::System.Data.DataColumn("Menge", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMenge);
                this.columnEinfügemodus = new global::System.Data.DataColumn("Einfügemodus", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEinfügemodus);
            }

            /// <summary>
            /// Returns a detached FolgeartikelRow that carries this table's schema. It only becomes
            /// part of Rows through AddFolgeartikelRow.
            /// </summary>
            public FolgeartikelRow NewFolgeartikelRow() {
                return ((FolgeartikelRow)(this.NewRow()));
            }

            /// <summary>
            /// Called by the base table for every new row object, so every row of this table is a
            /// FolgeartikelRow.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new FolgeartikelRow(builder);
            }

            /// <summary>
            /// Tells the base DataTable that this table's rows are of type FolgeartikelRow.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(FolgeartikelRow);
            }

            /// <summary>
            /// Plain RowChanged handlers run first through base.OnRowChanged, then the typed event
            /// fires only if someone has subscribed.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.FolgeartikelRowChanged != null)) {
                    this.FolgeartikelRowChanged(this, new FolgeartikelRowChangeEvent(((FolgeartikelRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// A typed Changing handler that throws stops the change, and the row keeps its old
            /// values.
            /// </summary>
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.FolgeartikelRowChanging != null)) {
                    this.FolgeartikelRowChanging(this, new FolgeartikelRowChangeEvent(((FolgeartikelRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// When this fires, the row is already Deleted, so its current values are unreadable
            /// and handlers read DataRowVersion.Original instead.
            /// </summary>
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.FolgeartikelRowDeleted != null)) {
                    this.FolgeartikelRowDeleted(this, new FolgeartikelRowChangeEvent(((FolgeartikelRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// The row is still fully readable here, because the delete has not yet taken effect.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.FolgeartikelRowDeleting != null)) {
                    this.FolgeartikelRowDeleting(this, new FolgeartikelRowChangeEvent(((FolgeartikelRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Removes the row at once, which is the same as Delete plus AcceptChanges. No Deleted
            /// row is left for change tracking.
            /// </summary>
            public void RemoveFolgeartikelRow(FolgeartikelRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class FolgeartikelRow : global::System.Data.DataRow {

        }

        public partial class KatalogartikelDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Sets the name "Katalogartikel", which must match the key WaWiDataSet.InitVars looks
            /// up, and builds the columns inside the BeginInit/EndInit bracket.
            /// </summary>
            public KatalogartikelDataTable() {
                this.TableName = "Katalogartikel";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Takes only table-level settings from the source table and adds no columns. The
            /// source table must belong to a DataSet, because its DataSet is read for every
            /// comparison.
            /// </summary>
            internal KatalogartikelDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Compares culture names. For example, "de-DE" against the set's "de-DE" leaves
                // the Locale inherited.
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
            /// Returns the ArtikelNr column object cached by InitClass or InitVars. It is null only
            /// if InitVars found no column with that name.
            /// </summary>
            public global::System.Data.DataColumn ArtikelNrColumn {
                get {
                    return this.columnArtikelNr;
                }
            }

            public global::System.Data.DataColumn LieferantenNrColumn {
                get {
                    return this.columnLieferantenNr;
                }
            }

            public global::System.Data.DataColumn BestellNrColumn {
                get {
                    return this.columnBestellNr;
                }
            }

            public global::System.Data.DataColumn WährungColumn {
                get {
                    return this.columnWährung;
                }
            }

            /// <summary>
            /// PreisPro is a decimal column, separate from PreisEK. The table itself does not
            /// relate them.
            /// </summary>
            public global::System.Data.DataColumn PreisProColumn {
                get {
                    return this.columnPreisPro;
                }
            }

            public global::System.Data.DataColumn PreisEKColumn {
                get {
                    return this.columnPreisEK;
                }
            }

            public global::System.Data.DataColumn EinheitColumn {
                get {
                    return this.columnEinheit;
                }
            }

            public global::System.Data.DataColumn RabattProzentColumn {
                get {
                    return this.columnRabattProzent;
                }
            }

            /// <summary>
            /// Lieferfrist is stored as decimal, so fractional values such as 2.5 are kept exactly.
            /// </summary>
            public global::System.Data.DataColumn LieferfristColumn {
                get {
                    return this.columnLieferfrist;
                }
            }

            public global::System.Data.DataColumn MengePreislisteColumn {
                get {
                    return this.columnMengePreisliste;
                }
            }

            public global::System.Data.DataColumn MindestabnahmeColumn {
                get {
                    return this.columnMindestabnahme;
                }
            }

            public global::System.Data.DataColumn AktionspreisColumn {
                get {
                    return this.columnAktionspreis;
                }
            }

            public global::System.Data.DataColumn AktionspreisProColumn {
                get {
                    return this.columnAktionspreisPro;
                }
            }

            /// <summary>
            /// AktionspreisVon and AktionspreisBis are independent DateTime columns, and each may
            /// be DBNull on its own.
            /// </summary>
            public global::System.Data.DataColumn AktionspreisVonColumn {
                get {
                    return this.columnAktionspreisVon;
                }
            }

            public global::System.Data.DataColumn AktionspreisBisColumn {
                get {
                    return this.columnAktionspreisBis;
                }
            }

            /// <summary>
            /// The same as Rows.Count. Rows that are marked Deleted but not yet accepted still
            /// count.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Zero-based access to the rows, cast to KatalogartikelRow. An index outside 0 to
            /// Count - 1 throws an IndexOutOfRangeException.
            /// </summary>
            public KatalogartikelRow this[int index] {
                get {
                    return ((KatalogartikelRow)(this.Rows[index]));
                }
            }

            /// <summary>
            /// Typed counterpart of RowChanging, fired from OnRowChanging with a
            /// KatalogartikelRowChangeEvent that carries the typed row and the action.
            /// </summary>
            public event KatalogartikelRowChangeEventHandler KatalogartikelRowChanging;

            public event KatalogartikelRowChangeEventHandler KatalogartikelRowChanged;

            public event KatalogartikelRowChangeEventHandler KatalogartikelRowDeleting;

            public event KatalogartikelRowChangeEventHandler KatalogartikelRowDeleted;

            /// <summary>
            /// Adds a detached row created by NewKatalogartikelRow. Rows.Add raises the change
            /// events, which then reach the typed events.
            /// </summary>
            public void AddKatalogartikelRow(KatalogartikelRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// foreach over the table walks Rows and yields each KatalogartikelRow as object.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Cloning copies the schema without rows. InitVars rebinds all fifteen column fields
            /// to the clone's own column objects.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                KatalogartikelDataTable cln = ((KatalogartikelDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// base.Clone relies on this to create the right class. The cast in Clone depends on
            /// it.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new KatalogartikelDataTable();
            }

            /// <summary>
            /// Rebinds the fifteen column fields by exact name. A name that is not found leaves its
            /// field null, and the matching property then returns null.
            /// </summary>
            internal void InitVars() {
                this.columnArtikelNr = base.Columns["ArtikelNr"];
                this.columnLieferantenNr = base.Columns["LieferantenNr"];
                this.columnBestellNr = base.Columns["BestellNr"];
                this.columnWährung = base.Columns["Währung"];
                this.columnPreisPro = base.Columns["PreisPro"];
                this.columnPreisEK = base.Columns["PreisEK"];
                this.columnEinheit = base.Columns["Einheit"];
                this.columnRabattProzent = base.Columns["RabattProzent"];
                this.columnLieferfrist = base.Columns["Lieferfrist"];
                this.columnMengePreisliste = base.Columns["MengePreisliste"];
                this.columnMindestabnahme = base.Columns["Mindestabnahme"];
                this.columnAktionspreis = base.Columns["Aktionspreis"];
                this.columnAktionspreisPro = base.Columns["AktionspreisPro"];
                this.columnAktionspreisVon = base.Columns["AktionspreisVon"];
                this.columnAktionspreisBis = base.Columns["AktionspreisBis"];
            }

            /// <summary>
            /// Builds fifteen columns with ordinals 0 to 14 in this order. ArtikelNr through
            /// Währung and Einheit are strings, the price and quantity columns are decimal, and the
            /// last two are DateTime. For example, ItemArray[4] is PreisPro and ItemArray[14] is
            /// AktionspreisBis.
            /// </summary>
            private void InitClass() {
                this.columnArtikelNr = new global::System.Data.DataColumn("ArtikelNr", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnArtikelNr);
                this.columnLieferantenNr = new global::System.Data.DataColumn("LieferantenNr", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLieferantenNr);
                this.columnBestellNr = new global::System.Data.DataColumn("BestellNr", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBestellNr);
                this.columnWährung = new global::System.Data.DataColumn("Währung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWährung);
                this.columnPreisPro = new global::System.Data.DataColumn("PreisPro", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPreisPro);
                this.columnPreisEK = new global::System.Data.DataColumn("PreisEK", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPreisEK);
                this.columnEinheit = new global::System.Data.DataColumn("Einheit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEinheit);
                this.columnRabattProzent = new global::System.Data.DataColumn("RabattProzent", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRabattProzent);
                this.columnLieferfrist = new global::System.Data.DataColumn("Lieferfrist", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLieferfrist);
                this.columnMengePreisliste = new global::System.Data.DataColumn("MengePreisliste", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMengePreisliste);
                this.columnMindestabnahme = new global::System.Data.DataColumn("Mindestabnahme", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMindestabnahme);
                this.columnAktionspreis = new global::System.Data.DataColumn("Aktionspreis", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAktionspreis);
                this.columnAktionspreisPro = new global::System.Data.DataColumn("AktionspreisPro", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAktionspreisPro);
                // Two DateTime columns added side by side. Each accepts a date or DBNull
                // independently of the other.
                this.columnAktionspreisVon = new global::System.Data.DataColumn("AktionspreisVon", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAktionspreisVon);
                this.columnAktionspreisBis = new global::System.Data.DataColumn("AktionspreisBis", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAktionspreisBis);
            }

            /// <summary>
            /// Returns a detached KatalogartikelRow with this table's schema. It is not in Rows
            /// until it is added.
            /// </summary>
            public KatalogartikelRow NewKatalogartikelRow() {
                return ((KatalogartikelRow)(this.NewRow()));
            }

            /// <summary>
            /// Called by the base table each time it needs a row object, so every row of this table
            /// is a KatalogartikelRow.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new KatalogartikelRow(builder);
            }

            /// <summary>
            /// Tells the base table that its row class is KatalogartikelRow.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(KatalogartikelRow);
            }

            /// <summary>
            /// Runs the base handling first, then raises the typed event for subscribers only.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.KatalogartikelRowChanged != null)) {
                    this.KatalogartikelRowChanged(this, new KatalogartikelRowChangeEvent(((KatalogartikelRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// An exception from a typed Changing handler cancels the pending change.
            /// </summary>
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.KatalogartikelRowChanging != null)) {
                    this.KatalogartikelRowChanging(this, new KatalogartikelRowChangeEvent(((KatalogartikelRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// The row is already Deleted when this fires, so only its Original version can be
            /// read.
            /// </summary>
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.KatalogartikelRowDeleted != null)) {
                    this.KatalogartikelRowDeleted(this, new KatalogartikelRowChangeEvent(((KatalogartikelRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Fires before the delete applies, while the row can still be read. A handler that
            /// throws prevents the delete.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.KatalogartikelRowDeleting != null)) {
                    this.KatalogartikelRowDeleting(this, new KatalogartikelRowChangeEvent(((KatalogartikelRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Removes the row physically, equivalent to Delete followed by AcceptChanges, so the
            /// removal leaves no pending change.
            /// </summary>
            public void RemoveKatalogartikelRow(KatalogartikelRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class KatalogartikelRow : global::System.Data.DataRow {

        }

        public partial class KatalogartikelStücklistenPositionenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private KatalogartikelStücklistenPositionenRowChangeEventHandler bh;

            private KatalogartikelStücklistenPositionenRowChangeEventHandler bi;

            private KatalogartikelStücklistenPositionenRowChangeEventHandler bj;

            private KatalogartikelStücklistenPositionenRowChangeEventHandler bk;

            /// <summary>
            /// Column field for Stücklistennummer, returned by StücklistennummerColumn. The fields
            /// from here on each hold one column of this table.
            /// </summary>
            private global::System.Data.DataColumn columnStücklistennummer;

            private global::System.Data.DataColumn columnPositionsnummer;

            private global::System.Data.DataColumn columnPositionsart;

            private global::System.Data.DataColumn columnBezeichnung;

            private global::System.Data.DataColumn columnBeschreibung;

            private global::System.Data.DataColumn columnBeschreibung2;

            private global::System.Data.DataColumn columnEinzelpreis;

            private global::System.Data.DataColumn columnEinkaufspreis;

            private global::System.Data.DataColumn columnGesamtpreis;

            private global::System.Data.DataColumn columnMenge;

            private global::System.Data.DataColumn columnEinheit;

            private global::System.Data.DataColumn columnRabatt;

            private global::System.Data.DataColumn columnKostenstellennummer;

            private global::System.Data.DataColumn columnKostenträgernummer;

            private global::System.Data.DataColumn columnSteuerschlüssel_Verkauf;

            private global::System.Data.DataColumn columnArtikelnummer;

            private global::System.Data.DataColumn columnHerstellerartikelnummer;

            private global::System.Data.DataColumn columnKatalogbestellnummer;

            private global::System.Data.DataColumn columnHersteller;

            private global::System.Data.DataColumn columnLieferant;

            private global::System.Data.DataColumn columnLohnminuten;

            /// <summary>
            /// The name "KatalogartikelStücklistenPositionen" must match, umlaut included, the key
            /// that WaWiDataSet.InitVars looks up. Otherwise the set's typed property becomes null
            /// after a Clone.
            /// </summary>
            public KatalogartikelStücklistenPositionenDataTable() {
                this.TableName = "KatalogartikelStücklistenPositionen";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies the name and any settings that differ from the source table's set. It adds no
            /// columns and requires table.DataSet to be non-null.
            /// </summary>
            internal KatalogartikelStücklistenPositionenDataTable(global::System.Data.DataTable table) {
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
            /// Returns the cached Stücklistennummer column, which lets row code use it without a
            /// name lookup.
            /// </summary>
            public global::System.Data.DataColumn StücklistennummerColumn {
                get {
                    return this.columnStücklistennummer;
                }
            }

            /// <summary>
            /// Returns the cached Positionsnummer column of this table, which is a different object
            /// from StücklistenPositionenDataTable's column of the same name.
            /// </summary>
            public global::System.Data.DataColumn PositionsnummerColumn {
                get {
                    return this.columnPositionsnummer;
                }
            }

            /// <summary>
            /// Returns the cached Positionsart column.
            /// </summary>
            public global::System.Data.DataColumn PositionsartColumn {
                get {
                    return this.columnPositionsart;
                }
            }
        }

        public partial class KatalogartikelStücklistenPositionenRow : global::System.Data.DataRow {

        }

        public partial class KatalogartikelpreiseDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Holds the Stärke column, which InitClass creates with type string like every column
            /// of this table.
            /// </summary>
            private global::System.Data.DataColumn columnStärke;

            private global::System.Data.DataColumn columnPlattenProPalette;

            private global::System.Data.DataColumn columnKostenProPalette1;

            private global::System.Data.DataColumn columnKostenProPalette1Bis;

            private global::System.Data.DataColumn columnKostenProHalbePalette1;

            private global::System.Data.DataColumn columnKostenProHalbePalette1Bis;

            private global::System.Data.DataColumn columnKostenProEinzelplatte1;

            private global::System.Data.DataColumn columnKostenProPalette2;

            private global::System.Data.DataColumn columnKostenProPalette2Bis;

            private global::System.Data.DataColumn columnKostenProHalbePalette2;

            private global::System.Data.DataColumn columnKostenProHalbePalette2Bis;

            private global::System.Data.DataColumn columnKostenProEinzelplatte2;

            private global::System.Data.DataColumn columnKostenProPalette3;

            private global::System.Data.DataColumn columnKostenProPalette3Bis;

            private global::System.Data.DataColumn columnKostenProHalbePalette3;

            private global::System.Data.DataColumn columnKostenProHalbePalette3Bis;

            private global::System.Data.DataColumn columnKostenProEinzelplatte3;

            private global::System.Data.DataColumn columnLieferantenNummer;

            private global::System.Data.DataColumn columnKategorie1;

            private global::System.Data.DataColumn columnKategorie2;

            private global::System.Data.DataColumn columnKategorie3;

            /// <summary>
            /// Names the table "Katalogartikelpreise" and builds its twenty-one columns between
            /// BeginInit and EndInit.
            /// </summary>
            public KatalogartikelpreiseDataTable() {
                this.TableName = "Katalogartikelpreise";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies table-level settings only, and no columns. The source table must belong to a
            /// DataSet, whose CaseSensitive, Locale and Namespace serve as the comparison baseline.
            /// </summary>
            internal KatalogartikelpreiseDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Culture names are compared. A different culture on the source table, for example
                // "en-US" against the set's "de-DE", is copied here explicitly.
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
            /// Returns the Stärke column object cached by InitClass or InitVars.
            /// </summary>
            public global::System.Data.DataColumn StärkeColumn {
                get {
                    return this.columnStärke;
                }
            }

            public global::System.Data.DataColumn PlattenProPaletteColumn {
                get {
                    return this.columnPlattenProPalette;
                }
            }

            /// <summary>
            /// The KostenProPalette columns come in groups numbered 1 to 3. Each group has a …Bis
            /// partner column, and the property names show which column each one returns.
            /// </summary>
            public global::System.Data.DataColumn KostenProPalette1Column {
                get {
                    return this.columnKostenProPalette1;
                }
            }

            public global::System.Data.DataColumn KostenProPalette1BisColumn {
                get {
                    return this.columnKostenProPalette1Bis;
                }
            }

            public global::System.Data.DataColumn KostenProHalbePalette1Column {
                get {
                    return this.columnKostenProHalbePalette1;
                }
            }

            public global::System.Data.DataColumn KostenProHalbePalette1BisColumn {
                get {
                    return this.columnKostenProHalbePalette1Bis;
                }
            }

            /// <summary>
            /// KostenProEinzelplatte1 closes the first numbered group, and the same five-column
            /// pattern repeats for groups 2 and 3.
            /// </summary>
            public global::System.Data.DataColumn KostenProEinzelplatte1Column {
                get {
                    return this.columnKostenProEinzelplatte1;
                }
            }

            public global::System.Data.DataColumn KostenProPalette2Column {
                get {
                    return this.columnKostenProPalette2;
                }
            }

            public global::System.Data.DataColumn KostenProPalette2BisColumn {
                get {
                    return this.columnKostenProPalette2Bis;
                }
            }

            public global::System.Data.DataColumn KostenProHalbePalette2Column {
                get {
                    return this.columnKostenProHalbePalette2;
                }
            }

            public global::System.Data.DataColumn KostenProHalbePalette2BisColumn {
                get {
                    return this.columnKostenProHalbePalette2Bis;
                }
            }

            public global::System.Data.DataColumn KostenProEinzelplatte2Column {
                get {
                    return this.columnKostenProEinzelplatte2;
                }
            }

            public global::System.Data.DataColumn KostenProPalette3Column {
                get {
                    return this.columnKostenProPalette3;
                }
            }

            public global::System.Data.DataColumn KostenProPalette3BisColumn {
                get {
                    return this.columnKostenProPalette3Bis;
                }
            }

            public global::System.Data.DataColumn KostenProHalbePalette3Column {
                get {
                    return this.columnKostenProHalbePalette3;
                }
            }

            public global::System.Data.DataColumn KostenProHalbePalette3BisColumn {
                get {
                    return this.columnKostenProHalbePalette3Bis;
                }
            }

            public global::System.Data.DataColumn KostenProEinzelplatte3Column {
                get {
                    return this.columnKostenProEinzelplatte3;
                }
            }

            /// <summary>
            /// Returns the LieferantenNummer column, which is typed string like the rest of this
            /// table.
            /// </summary>
            public global::System.Data.DataColumn LieferantenNummerColumn {
                get {
                    return this.columnLieferantenNummer;
                }
            }

            /// <summary>
            /// Kategorie1, Kategorie2 and Kategorie3 are three separate string columns at the end
            /// of the column list.
            /// </summary>
            public global::System.Data.DataColumn Kategorie1Column {
                get {
                    return this.columnKategorie1;
                }
            }

            public global::System.Data.DataColumn Kategorie2Column {
                get {
                    return this.columnKategorie2;
                }
            }

            public global::System.Data.DataColumn Kategorie3Column {
                get {
                    return this.columnKategorie3;
                }
            }

            /// <summary>
            /// Equals Rows.Count, including rows marked Deleted that have not yet been accepted.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Typed, zero-based row access. An index outside the valid range throws an
            /// IndexOutOfRangeException.
            /// </summary>
            public KatalogartikelpreiseRow this[int index] {
                get {
                    return ((KatalogartikelpreiseRow)(this.Rows[index]));
                }
            }

            /// <summary>
            /// Raised from OnRowChanging once the base handling is done, with the row cast to
            /// KatalogartikelpreiseRow.
            /// </summary>
            public event KatalogartikelpreiseRowChangeEventHandler KatalogartikelpreiseRowChanging;

            public event KatalogartikelpreiseRowChangeEventHandler KatalogartikelpreiseRowChanged;

            public event KatalogartikelpreiseRowChangeEventHandler KatalogartikelpreiseRowDeleting;

            public event KatalogartikelpreiseRowChangeEventHandler KatalogartikelpreiseRowDeleted;

            /// <summary>
            /// Adds a row that this table created. Adding a row a second time throws an
            /// ArgumentException.
            /// </summary>
            public void AddKatalogartikelpreiseRow(KatalogartikelpreiseRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Enumerates Rows for foreach, yielding each KatalogartikelpreiseRow as object.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Copies the schema without rows through CreateInstance, then rebinds the twenty-one
            /// column fields with InitVars.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                KatalogartikelpreiseDataTable cln = ((KatalogartikelpreiseDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Returning the typed class here is what allows the cast in Clone.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new KatalogartikelpreiseDataTable();
            }

            /// <summary>
            /// Looks up each column by its exact name, "Stärke" with its umlaut included. A missing
            /// column leaves its field null.
            /// </summary>
            internal void InitVars() {
                this.columnStärke = base.Columns["Stärke"];
                this.columnPlattenProPalette = base.Columns["PlattenProPalette"];
                this.columnKostenProPalette1 = base.Columns["KostenProPalette1"];
                this.columnKostenProPalette1Bis = base.Columns["KostenProPalette1Bis"];
                this.columnKostenProHalbePalette1 = base.Columns["KostenProHalbePalette1"];
                this.columnKostenProHalbePalette1Bis = base.Columns["KostenProHalbePalette1Bis"];
                this.columnKostenProEinzelplatte1 = base.Columns["KostenProEinzelplatte1"];
                this.columnKostenProPalette2 = base.Columns["KostenProPalette2"];
                this.columnKostenProPalette2Bis = base.Columns["KostenProPalette2Bis"];
                this.columnKostenProHalbePalette2 = base.Columns["KostenProHalbePalette2"];
                this.columnKostenProHalbePalette2Bis = base.Columns["KostenProHalbePalette2Bis"];
                this.columnKostenProEinzelplatte2 = base.Columns["KostenProEinzelplatte2"];
                this.columnKostenProPalette3 = base.Columns["KostenProPalette3"];
                this.columnKostenProPalette3Bis = base.Columns["KostenProPalette3Bis"];
                this.columnKostenProHalbePalette3 = base.Columns["KostenProHalbePalette3"];
                this.columnKostenProHalbePalette3Bis = base.Columns["KostenProHalbePalette3Bis"];
                this.columnKostenProEinzelplatte3 = base.Columns["KostenProEinzelplatte3"];
                this.columnLieferantenNummer = base.Columns["LieferantenNummer"];
                this.columnKategorie1 = base.Columns["Kategorie1"];
                this.columnKategorie2 = base.Columns["Kategorie2"];
                this.columnKategorie3 = base.Columns["Kategorie3"];
            }

            /// <summary>
            /// Creates twenty-one string columns. Even the KostenPro… columns hold text, so sorting
            /// by them is a culture-aware string comparison: "10" sorts before "9". Numeric work
            /// needs parsing first. The ordinals run from Stärke at 0 to Kategorie3 at 20.
            /// </summary>
            private void InitClass() {
                this.columnStärke = new global::System.Data.DataColumn("Stärke", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStärke);
                this.columnPlattenProPalette = new global::System.Data.DataColumn("PlattenProPalette", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlattenProPalette);
                this.columnKostenProPalette1 = new global::System.Data.DataColumn("KostenProPalette1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenProPalette1);
                this.columnKostenProPalette1Bis = new global::System.Data.DataColumn("KostenProPalette1Bis", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenProPalette1Bis);
                this.columnKostenProHalbePalette1 = new global::System.Data.DataColumn("KostenProHalbePalette1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenProHalbePalette1);
                this.columnKostenProHalbePalette1Bis = new global::System.Data.DataColumn("KostenProHalbePalette1Bis", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenProHalbePalette1Bis);
                this.columnKostenProEinzelplatte1 = new global::System.Data.DataColumn("KostenProEinzelplatte1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenProEinzelplatte1);
                this.columnKostenProPalette2 = new global::System.Data.DataColumn("KostenProPalette2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenProPalette2);
                this.columnKostenProPalette2Bis = new global::System.Data.DataColumn("KostenProPalette2Bis", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenProPalette2Bis);
                this.columnKostenProHalbePalette2 = new global::System.Data.DataColumn("KostenProHalbePalette2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenProHalbePalette2);
                this.columnKostenProHalbePalette2Bis = new global::System.Data.DataColumn("KostenProHalbePalette2Bis", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenProHalbePalette2Bis);
                this.columnKostenProEinzelplatte2 = new global::System.Data.DataColumn("KostenProEinzelplatte2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenProEinzelplatte2);
                this.columnKostenProPalette3 = new global::System.Data.DataColumn("KostenProPalette3", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenProPalette3);
                this.columnKostenProPalette3Bis = new global::System.Data.DataColumn("KostenProPalette3Bis", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenProPalette3Bis);
                this.columnKostenProHalbePalette3 = new global::System.Data.DataColumn("KostenProHalbePalette3", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenProHalbePalette3);
                this.columnKostenProHalbePalette3Bis = new global::System.Data.DataColumn("KostenProHalbePalette3Bis", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenProHalbePalette3Bis);
                this.columnKostenProEinzelplatte3 = new global::System.Data.DataColumn("KostenProEinzelplatte3", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenProEinzelplatte3);
                this.columnLieferantenNummer = new global::System.Data.DataColumn("LieferantenNummer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLieferantenNummer);
                this.columnKategorie1 = new global::System.Data.DataColumn("Kategorie1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKategorie1);
                this.columnKategorie2 = new global::System.Data.DataColumn("Kategorie2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKategorie2);
                this.columnKategorie3 = new global::System.Data.DataColumn("Kategorie3", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKategorie3);
            }

            /// <summary>
            /// Returns a detached row with this table's schema, cast to KatalogartikelpreiseRow,
            /// which NewRowFromBuilder guarantees.
            /// </summary>
            public KatalogartikelpreiseRow NewKatalogartikelpreiseRow() {
                return ((KatalogartikelpreiseRow)(this.NewRow()));
            }

            /// <summary>
            /// The base table calls this for every new row object.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new KatalogartikelpreiseRow(builder);
            }

            /// <summary>
            /// Reports KatalogartikelpreiseRow as this table's row class to the base DataTable.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(KatalogartikelpreiseRow);
            }

            /// <summary>
            /// Plain handlers run first through the base call, then typed subscribers if any exist.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.KatalogartikelpreiseRowChanged != null)) {
                    this.KatalogartikelpreiseRowChanged(this, new KatalogartikelpreiseRowChangeEvent(((KatalogartikelpreiseRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// A typed Changing handler can veto a change by throwing.
            /// </summary>
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.KatalogartikelpreiseRowChanging != null)) {
                    this.KatalogartikelpreiseRowChanging(this, new KatalogartikelpreiseRowChangeEvent(((KatalogartikelpreiseRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// After a delete, handlers see the row as Deleted and can read only its Original
            /// values.
            /// </summary>
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.KatalogartikelpreiseRowDeleted != null)) {
                    this.KatalogartikelpreiseRowDeleted(this, new KatalogartikelpreiseRowChangeEvent(((KatalogartikelpreiseRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Fires while the row is still readable, before the delete takes effect.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.KatalogartikelpreiseRowDeleting != null)) {
                    this.KatalogartikelpreiseRowDeleting(this, new KatalogartikelpreiseRowChangeEvent(((KatalogartikelpreiseRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Takes the row out of Rows at once, with no pending Deleted state left for
            /// GetChanges.
            /// </summary>
            public void RemoveKatalogartikelpreiseRow(KatalogartikelpreiseRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class KatalogartikelpreiseRow : global::System.Data.DataRow {

        }

        public partial class KundenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Holds the Kundennummer column, which KundenRow.Kundennummer reads through
            /// KundennummerColumn.
            /// </summary>
            private global::System.Data.DataColumn columnKundennummer;

            private global::System.Data.DataColumn columnMatchcode;

            private global::System.Data.DataColumn columnStraße;

            private global::System.Data.DataColumn columnHausnummer;

            private global::System.Data.DataColumn columnPostleitzahl;

            private global::System.Data.DataColumn columnOrt;

            private global::System.Data.DataColumn columnBundesland;

            private global::System.Data.DataColumn columnLand;

            private global::System.Data.DataColumn columnEmail;

            private global::System.Data.DataColumn columnWeb;

            private global::System.Data.DataColumn columnFirmenname;

            private global::System.Data.DataColumn columnFirmenbezeichnung1;

            private global::System.Data.DataColumn columnFirmenbezeichnung2;

            private global::System.Data.DataColumn columnAnsprechpartner;

            private global::System.Data.DataColumn columnFaxvorwahl;

            private global::System.Data.DataColumn columnFax;

            private global::System.Data.DataColumn columnTelefonvorwahl;

            private global::System.Data.DataColumn columnTelefon;

            private global::System.Data.DataColumn columnEigeneNummer;

            private global::System.Data.DataColumn columnFakturahinweis;

            private global::System.Data.DataColumn columnKostenstelle;

            private global::System.Data.DataColumn columnUST;

            private global::System.Data.DataColumn columnKontonummer;

            private global::System.Data.DataColumn columnBLZ;

            private global::System.Data.DataColumn columnBankname;

            private global::System.Data.DataColumn columnBankSwift;

            private global::System.Data.DataColumn columnIBAN;

            private global::System.Data.DataColumn columnLieferAnsprechpartner;

            private global::System.Data.DataColumn columnLieferZusatz;

            private global::System.Data.DataColumn columnLieferStraße;

            private global::System.Data.DataColumn columnLieferHausnummer;

            private global::System.Data.DataColumn columnLieferPLZ;

            private global::System.Data.DataColumn columnLieferOrt;

            private global::System.Data.DataColumn columnLieferLand;

            private global::System.Data.DataColumn columnLieferTelefon;

            private global::System.Data.DataColumn columnLieferEmail;

            private global::System.Data.DataColumn columnLieferbedingung;

            private global::System.Data.DataColumn columnZahlungsbedingung;

            private global::System.Data.DataColumn columnZBedNetto;

            private global::System.Data.DataColumn columnZBedSSatz1;

            private global::System.Data.DataColumn columnZBedSSatz2;

            private global::System.Data.DataColumn columnZBedSTage1;

            private global::System.Data.DataColumn columnZBedSTage2;

            private global::System.Data.DataColumn columnNotizen;

            private global::System.Data.DataColumn columnBetreuerVollname;

            private global::System.Data.DataColumn columnBetreuerVorname;

            private global::System.Data.DataColumn columnBetreuerNachname;

            private global::System.Data.DataColumn columnBetreuerPersonalnummer;

            private global::System.Data.DataColumn columnSteuernummer;

            private global::System.Data.DataColumn columnTelefonMobilVorwahl;

            private global::System.Data.DataColumn columnTelefonMobil;

            private global::System.Data.DataColumn columnPreisliste;

            private global::System.Data.DataColumn columnRabattgruppe;

            private global::System.Data.DataColumn columnGruppe;

            private global::System.Data.DataColumn columnAnsprechpartnerID;

            /// <summary>
            /// Sets TableName to "Kunden", the key WaWiDataSet.InitVars uses, and builds the
            /// columns inside BeginInit and EndInit.
            /// </summary>
            public KundenDataTable() {
                this.TableName = "Kunden";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies the source table's name, its differing settings, Prefix and MinimumCapacity.
            /// No columns are created here, and table.DataSet must be non-null.
            /// </summary>
            internal KundenDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Culture names are compared, so a source table that shares the set's "de-DE"
                // keeps inheriting the set's Locale.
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
            /// Returns the cached Kundennummer column used by the row accessors.
            /// </summary>
            public global::System.Data.DataColumn KundennummerColumn {
                get {
                    return this.columnKundennummer;
                }
            }

            /// <summary>
            /// Returns the Straße column, which belongs to this table and is separate from the
            /// column of the same name on Belege.
            /// </summary>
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

            /// <summary>
            /// Returns the Email column used by KundenRow.Email.
            /// </summary>
            public global::System.Data.DataColumn EmailColumn {
                get {
                    return this.columnEmail;
                }
            }

            public global::System.Data.DataColumn FirmennameColumn {
                get {
                    return this.columnFirmenname;
                }
            }

            /// <summary>
            /// Returns the Firmenbezeichnung1 column. Its partner Firmenbezeichnung2 is reached by
            /// KundenRow through the table's own property.
            /// </summary>
            public global::System.Data.DataColumn Firmenbezeichnung1Column {
                get {
                    return this.columnFirmenbezeichnung1;
                }
            }
        }

        public partial class KundenRow : global::System.Data.DataRow {
            /// <summary>
            /// Caches the row's table as KundenDataTable, so the accessors below reach each column
            /// through a typed property.
            /// </summary>
            private KundenDataTable tableKunden;

            /// <summary>
            /// Only reachable with a DataRowBuilder that the framework passes during NewRow. The
            /// cast fails with an InvalidCastException if the owning table is not a
            /// KundenDataTable.
            /// </summary>
            internal KundenRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableKunden = ((KundenDataTable)(this.Table));
            }

            /// <summary>
            /// The string cast fails on DBNull, and that failure is rethrown as a
            /// StrongTypingException naming 'Kundennummer'. Test IsKundennummerNull first when the
            /// value may be missing.
            /// </summary>
            public string Kundennummer {
                get {
                    try {
                        return ((string)(this[this.tableKunden.KundennummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Kundennummer\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.KundennummerColumn] = value;
                }
            }

            public bool IsKundennummerNull() {
                return this.IsNull(this.tableKunden.KundennummerColumn);
            }

            public void SetKundennummerNull() {
                this[this.tableKunden.KundennummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns Matchcode as text. IsMatchcodeNull tells an unset value apart before
            /// reading.
            /// </summary>
            public string Matchcode {
                get {
                    try {
                        return ((string)(this[this.tableKunden.MatchcodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Matchcode\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.MatchcodeColumn] = value;
                }
            }

            public bool IsMatchcodeNull() {
                return this.IsNull(this.tableKunden.MatchcodeColumn);
            }

            public void SetMatchcodeNull() {
                this[this.tableKunden.MatchcodeColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Straße and Hausnummer are separate string columns, so the two parts are stored and
            /// cleared independently.
            /// </summary>
            public string Straße {
                get {
                    try {
                        return ((string)(this[this.tableKunden.StraßeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Straße\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.StraßeColumn] = value;
                }
            }

            public bool IsStraßeNull() {
                return this.IsNull(this.tableKunden.StraßeColumn);
            }

            public void SetStraßeNull() {
                this[this.tableKunden.StraßeColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Hausnummer is text, so values with letters, such as "12a", are kept as given.
            /// </summary>
            public string Hausnummer {
                get {
                    try {
                        return ((string)(this[this.tableKunden.HausnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Hausnummer\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.HausnummerColumn] = value;
                }
            }

            public bool IsHausnummerNull() {
                return this.IsNull(this.tableKunden.HausnummerColumn);
            }

            public void SetHausnummerNull() {
                this[this.tableKunden.HausnummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Postleitzahl is typed string, so a leading zero, as in "01234", is preserved.
            /// </summary>
            public string Postleitzahl {
                get {
                    try {
                        return ((string)(this[this.tableKunden.PostleitzahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Postleitzahl\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.PostleitzahlColumn] = value;
                }
            }

            /// <summary>
            /// Reading Ort when it is DBNull throws a StrongTypingException. The getter does not
            /// fall back to an empty value.
            /// </summary>
            public string Ort {
                get {
                    try {
                        return ((string)(this[this.tableKunden.OrtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Ort\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.OrtColumn] = value;
                }
            }

            /// <summary>
            /// Returns Bundesland, throwing a StrongTypingException that names the column when it
            /// is DBNull.
            /// </summary>
            public string Bundesland {
                get {
                    try {
                        return ((string)(this[this.tableKunden.BundeslandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bundesland\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.BundeslandColumn] = value;
                }
            }

            /// <summary>
            /// Returns Land. IsLandNull and SetLandNull below handle the DBNull case.
            /// </summary>
            public string Land {
                get {
                    try {
                        return ((string)(this[this.tableKunden.LandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Land\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.LandColumn] = value;
                }
            }

            public bool IsLandNull() {
                return this.IsNull(this.tableKunden.LandColumn);
            }

            public void SetLandNull() {
                this[this.tableKunden.LandColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns Email as stored. The accessor does not check its format.
            /// </summary>
            public string Email {
                get {
                    try {
                        return ((string)(this[this.tableKunden.EmailColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Email\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.EmailColumn] = value;
                }
            }

            /// <summary>
            /// Returns Web as text. SetWebNull clears it to DBNull.
            /// </summary>
            public string Web {
                get {
                    try {
                        return ((string)(this[this.tableKunden.WebColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Web\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.WebColumn] = value;
                }
            }

            public bool IsWebNull() {
                return this.IsNull(this.tableKunden.WebColumn);
            }

            public void SetWebNull() {
                this[this.tableKunden.WebColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns Firmenname and throws on DBNull, like the other typed getters.
            /// </summary>
            public string Firmenname {
                get {
                    try {
                        return ((string)(this[this.tableKunden.FirmennameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Firmenname\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.FirmennameColumn] = value;
                }
            }

            public string Firmenbezeichnung1 {
                get {
                    try {
                        return ((string)(this[this.tableKunden.Firmenbezeichnung1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Firmenbezeichnung1\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.Firmenbezeichnung1Column] = value;
                }
            }

            /// <summary>
            /// Firmenbezeichnung2 is stored independently of Firmenbezeichnung1.
            /// </summary>
            public string Firmenbezeichnung2 {
                get {
                    try {
                        return ((string)(this[this.tableKunden.Firmenbezeichnung2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Firmenbezeichnung2\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.Firmenbezeichnung2Column] = value;
                }
            }

            /// <summary>
            /// This is the text column Ansprechpartner. AnsprechpartnerID further down is a
            /// separate int column, and setting one does not change the other.
            /// </summary>
            public string Ansprechpartner {
                get {
                    try {
                        return ((string)(this[this.tableKunden.AnsprechpartnerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Ansprechpartner\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.AnsprechpartnerColumn] = value;
                }
            }

            public bool IsAnsprechpartnerNull() {
                return this.IsNull(this.tableKunden.AnsprechpartnerColumn);
            }

            public void SetAnsprechpartnerNull() {
                this[this.tableKunden.AnsprechpartnerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Faxvorwahl and Fax are separate columns, so a full number is composed by the caller.
            /// For example, "030" and "123456" are stored apart.
            /// </summary>
            public string Faxvorwahl {
                get {
                    try {
                        return ((string)(this[this.tableKunden.FaxvorwahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Faxvorwahl\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.FaxvorwahlColumn] = value;
                }
            }

            public string Fax {
                get {
                    try {
                        return ((string)(this[this.tableKunden.FaxColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Fax\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.FaxColumn] = value;
                }
            }

            /// <summary>
            /// Telefonvorwahl and Telefon follow the same split as the fax columns.
            /// </summary>
            public string Telefonvorwahl {
                get {
                    try {
                        return ((string)(this[this.tableKunden.TelefonvorwahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Telefonvorwahl\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.TelefonvorwahlColumn] = value;
                }
            }

            public string Telefon {
                get {
                    try {
                        return ((string)(this[this.tableKunden.TelefonColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Telefon\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.TelefonColumn] = value;
                }
            }

            /// <summary>
            /// Returns EigeneNummer, with IsEigeneNummerNull and SetEigeneNummerNull for the DBNull
            /// state.
            /// </summary>
            public string EigeneNummer {
                get {
                    try {
                        return ((string)(this[this.tableKunden.EigeneNummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EigeneNummer\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.EigeneNummerColumn] = value;
                }
            }

            public bool IsEigeneNummerNull() {
                return this.IsNull(this.tableKunden.EigeneNummerColumn);
            }

            public void SetEigeneNummerNull() {
                this[this.tableKunden.EigeneNummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns Fakturahinweis as free text, and DBNull throws.
            /// </summary>
            public string Fakturahinweis {
                get {
                    try {
                        return ((string)(this[this.tableKunden.FakturahinweisColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Fakturahinweis\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.FakturahinweisColumn] = value;
                }
            }

            /// <summary>
            /// Returns Kostenstelle as text. This is a column of Kunden, unrelated to the
            /// Kostenstellennummer columns of other tables.
            /// </summary>
            public string Kostenstelle {
                get {
                    try {
                        return ((string)(this[this.tableKunden.KostenstelleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Kostenstelle\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.KostenstelleColumn] = value;
                }
            }

            /// <summary>
            /// Returns UST as stored text. The accessor does not validate it.
            /// </summary>
            public string UST {
                get {
                    try {
                        return ((string)(this[this.tableKunden.USTColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'UST\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.USTColumn] = value;
                }
            }

            public bool IsUSTNull() {
                return this.IsNull(this.tableKunden.USTColumn);
            }

            public void SetUSTNull() {
                this[this.tableKunden.USTColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Kontonummer, BLZ, Bankname, BankSwift and IBAN are independent nullable string
            /// columns on the customer row.
            /// </summary>
            public string Kontonummer {
                get {
                    try {
                        return ((string)(this[this.tableKunden.KontonummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Kontonummer\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.KontonummerColumn] = value;
                }
            }

            public string BLZ {
                get {
                    try {
                        return ((string)(this[this.tableKunden.BLZColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BLZ\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.BLZColumn] = value;
                }
            }

            public bool IsBLZNull() {
                return this.IsNull(this.tableKunden.BLZColumn);
            }

            public void SetBLZNull() {
                this[this.tableKunden.BLZColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The cast and null handling are the same as in the other accessors. The exception
            /// message is fixed text in this getter and names the column as written there.
            /// </summary>
            public string Bankname {
                get {
                    try {
                        return ((string)(this[this.tableKunden.BanknameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Bankbezeichnung\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.BanknameColumn] = value;
                }
            }

            public bool IsBanknameNull() {
                return this.IsNull(this.tableKunden.BanknameColumn);
            }

            public void SetBanknameNull() {
                this[this.tableKunden.BanknameColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns the BankSwift column as text, throwing a StrongTypingException when it is
            /// DBNull.
            /// </summary>
            public string BankSwift {
                get {
                    try {
                        return ((string)(this[this.tableKunden.BankSwiftColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BIC/Swift\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.BankSwiftColumn] = value;
                }
            }

            public bool IsBankSwiftNull() {
                return this.IsNull(this.tableKunden.BankSwiftColumn);
            }

            public void SetBankSwiftNull() {
                this[this.tableKunden.BankSwiftColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns IBAN as stored. Spaces or letter case are not normalized.
            /// </summary>
            public string IBAN {
                get {
                    try {
                        return ((string)(this[this.tableKunden.IBANColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'IBAN\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.IBANColumn] = value;
                }
            }

            public bool IsIBANNull() {
                return this.IsNull(this.tableKunden.IBANColumn);
            }

            public void SetIBANNull() {
                this[this.tableKunden.IBANColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The Liefer… columns from here on form a second address block, separate from Straße,
            /// Ort and the other columns above. Each one is read and written independently.
            /// </summary>
            public string LieferAnsprechpartner {
                get {
                    try {
                        return ((string)(this[this.tableKunden.LieferAnsprechpartnerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Liefer-Ansprechpartner\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.LieferAnsprechpartnerColumn] = value;
                }
            }

            public string LieferZusatz {
                get {
                    try {
                        return ((string)(this[this.tableKunden.LieferZusatzColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Lieferzusatz\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.LieferZusatzColumn] = value;
                }
            }

            public string LieferStraße {
                get {
                    try {
                        return ((string)(this[this.tableKunden.LieferStraßeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Liefer-Straße\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.LieferStraßeColumn] = value;
                }
            }

            public string LieferHausnummer {
                get {
                    try {
                        return ((string)(this[this.tableKunden.LieferHausnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Liefer-Hausnummer\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.LieferHausnummerColumn] = value;
                }
            }

            /// <summary>
            /// LieferPLZ is text, so leading zeros are kept, just as in Postleitzahl.
            /// </summary>
            public string LieferPLZ {
                get {
                    try {
                        return ((string)(this[this.tableKunden.LieferPLZColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Liefer-PLZ\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.LieferPLZColumn] = value;
                }
            }

            public string LieferOrt {
                get {
                    try {
                        return ((string)(this[this.tableKunden.LieferOrtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Lieferort\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.LieferOrtColumn] = value;
                }
            }

            public string LieferLand {
                get {
                    try {
                        return ((string)(this[this.tableKunden.LieferLandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Lieferland\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.LieferLandColumn] = value;
                }
            }

            public string LieferTelefon {
                get {
                    try {
                        return ((string)(this[this.tableKunden.LieferTelefonColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Lieferung Telefon\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.LieferTelefonColumn] = value;
                }
            }

            public string LieferEmail {
                get {
                    try {
                        return ((string)(this[this.tableKunden.LieferEmailColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Liefer E-Mail\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.LieferEmailColumn] = value;
                }
            }

            /// <summary>
            /// Returns Lieferbedingung as text. DBNull throws a StrongTypingException.
            /// </summary>
            public string Lieferbedingung {
                get {
                    try {
                        return ((string)(this[this.tableKunden.LieferbedingungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Lieferbedingung\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.LieferbedingungColumn] = value;
                }
            }

            /// <summary>
            /// Returns Zahlungsbedingung as a string, read straight from the column without
            /// conversion.
            /// </summary>
            public string Zahlungsbedingung {
                get {
                    try {
                        return ((string)(this[this.tableKunden.ZahlungsbedingungColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Zahlungsbedingung-ID\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.ZahlungsbedingungColumn] = value;
                }
            }

            /// <summary>
            /// Typed string, so the getter returns the stored text unchanged. Any numeric use
            /// requires parsing by the caller.
            /// </summary>
            public string ZBedNetto {
                get {
                    try {
                        return ((string)(this[this.tableKunden.ZBedNettoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Netto Tage\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.ZBedNettoColumn] = value;
                }
            }

            /// <summary>
            /// ZBedSSatz1 and ZBedSSatz2 are two separate string columns, and each is read without
            /// conversion.
            /// </summary>
            public string ZBedSSatz1 {
                get {
                    try {
                        return ((string)(this[this.tableKunden.ZBedSSatz1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Skontosatz 1\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.ZBedSSatz1Column] = value;
                }
            }

            public string ZBedSSatz2 {
                get {
                    try {
                        return ((string)(this[this.tableKunden.ZBedSSatz2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Skontosatz 2\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.ZBedSSatz2Column] = value;
                }
            }

            /// <summary>
            /// ZBedSTage1 and ZBedSTage2 are likewise separate text columns.
            /// </summary>
            public string ZBedSTage1 {
                get {
                    try {
                        return ((string)(this[this.tableKunden.ZBedSTage1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Skonto Tage 1\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.ZBedSTage1Column] = value;
                }
            }

            public string ZBedSTage2 {
                get {
                    try {
                        return ((string)(this[this.tableKunden.ZBedSTage2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Skonto Tage 2\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.ZBedSTage2Column] = value;
                }
            }

            /// <summary>
            /// Returns Notizen as free text, and the getter throws on DBNull.
            /// </summary>
            public string Notizen {
                get {
                    try {
                        return ((string)(this[this.tableKunden.NotizenColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Notizen\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.NotizenColumn] = value;
                }
            }

            /// <summary>
            /// BetreuerVollname, BetreuerVorname and BetreuerNachname are three independent
            /// columns. None is derived from the others, so setting the first and last name leaves
            /// BetreuerVollname as it was.
            /// </summary>
            public string BetreuerVollname {
                get {
                    try {
                        return ((string)(this[this.tableKunden.BetreuerVollnameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BetreuerVollname\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.BetreuerVollnameColumn] = value;
                }
            }

            public bool IsBetreuerVollnameNull() {
                return this.IsNull(this.tableKunden.BetreuerVollnameColumn);
            }

            public void SetBetreuerVollnameNull() {
                this[this.tableKunden.BetreuerVollnameColumn] = global::System.Convert.DBNull;
            }

            public string BetreuerVorname {
                get {
                    try {
                        return ((string)(this[this.tableKunden.BetreuerVornameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BetreuerVorname\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.BetreuerVornameColumn] = value;
                }
            }

            public bool IsBetreuerVornameNull() {
                return this.IsNull(this.tableKunden.BetreuerVornameColumn);
            }

            public void SetBetreuerVornameNull() {
                this[this.tableKunden.BetreuerVornameColumn] = global::System.Convert.DBNull;
            }

            public string BetreuerNachname {
                get {
                    try {
                        return ((string)(this[this.tableKunden.BetreuerNachnameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BetreuerNachname\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.BetreuerNachnameColumn] = value;
                }
            }

            public bool IsBetreuerNachnameNull() {
                return this.IsNull(this.tableKunden.BetreuerNachnameColumn);
            }

            public void SetBetreuerNachnameNull() {
                this[this.tableKunden.BetreuerNachnameColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Unboxing to int requires a boxed int exactly. A stored value of another numeric
            /// type, or DBNull, throws an InvalidCastException, which becomes a
            /// StrongTypingException.
            /// </summary>
            public int BetreuerPersonalnummer {
                get {
                    try {
                        return ((int)(this[this.tableKunden.BetreuerPersonalnummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BetreuerPersonalnummer\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.BetreuerPersonalnummerColumn] = value;
                }
            }

            public bool IsBetreuerPersonalnummerNull() {
                return this.IsNull(this.tableKunden.BetreuerPersonalnummerColumn);
            }

            public void SetBetreuerPersonalnummerNull() {
                this[this.tableKunden.BetreuerPersonalnummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns Steuernummer as text. IsSteuernummerNull guards the read.
            /// </summary>
            public string Steuernummer {
                get {
                    try {
                        return ((string)(this[this.tableKunden.SteuernummerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Steuernummer\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.SteuernummerColumn] = value;
                }
            }

            public bool IsSteuernummerNull() {
                return this.IsNull(this.tableKunden.SteuernummerColumn);
            }

            public void SetSteuernummerNull() {
                this[this.tableKunden.SteuernummerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// TelefonMobilVorwahl and TelefonMobil are stored apart, like the other phone columns.
            /// </summary>
            public string TelefonMobilVorwahl {
                get {
                    try {
                        return ((string)(this[this.tableKunden.TelefonMobilVorwahlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Tel. mobil Vorwahl\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.TelefonMobilVorwahlColumn] = value;
                }
            }

            public bool IsTelefonMobilVorwahlNull() {
                return this.IsNull(this.tableKunden.TelefonMobilVorwahlColumn);
            }

            public void SetTelefonMobilVorwahlNull() {
                this[this.tableKunden.TelefonMobilVorwahlColumn] = global::System.Convert.DBNull;
            }

            public string TelefonMobil {
                get {
                    try {
                        return ((string)(this[this.tableKunden.TelefonMobilColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Tel. mobil \' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.TelefonMobilColumn] = value;
                }
            }

            public bool IsTelefonMobilNull() {
                return this.IsNull(this.tableKunden.TelefonMobilColumn);
            }

            public void SetTelefonMobilNull() {
                this[this.tableKunden.TelefonMobilColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Preisliste is an int. A new row holds DBNull here until a value is assigned, and the
            /// getter throws until then.
            /// </summary>
            public int Preisliste {
                get {
                    try {
                        return ((int)(this[this.tableKunden.PreislisteColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Preisliste\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.PreislisteColumn] = value;
                }
            }

            public bool IsPreislisteNull() {
                return this.IsNull(this.tableKunden.PreislisteColumn);
            }

            public void SetPreislisteNull() {
                this[this.tableKunden.PreislisteColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns Rabattgruppe as text, throwing on DBNull.
            /// </summary>
            public string Rabattgruppe {
                get {
                    try {
                        return ((string)(this[this.tableKunden.RabattgruppeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Rabattgruppe\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.RabattgruppeColumn] = value;
                }
            }

            public bool IsRabattgruppeNull() {
                return this.IsNull(this.tableKunden.RabattgruppeColumn);
            }

            public void SetRabattgruppeNull() {
                this[this.tableKunden.RabattgruppeColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns Gruppe as text, throwing on DBNull.
            /// </summary>
            public string Gruppe {
                get {
                    try {
                        return ((string)(this[this.tableKunden.GruppeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Gruppe\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.GruppeColumn] = value;
                }
            }

            /// <summary>
            /// The int column AnsprechpartnerID is independent of the Ansprechpartner text column.
            /// Reading it when it is unset throws a StrongTypingException.
            /// </summary>
            public int AnsprechpartnerID {
                get {
                    try {
                        return ((int)(this[this.tableKunden.AnsprechpartnerIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Standard-Anspr.-ID\' in table \'Kunden\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableKunden.AnsprechpartnerIDColumn] = value;
                }
            }
        }

        public partial class LagerDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Holds the Artikelnummer1 column, which InitClass creates as string at ordinal 0.
            /// </summary>
            private global::System.Data.DataColumn columnArtikelnummer1;

            private global::System.Data.DataColumn columnSerieCharge;

            /// <summary>
            /// Holds the EKP column, which InitClass types as decimal.
            /// </summary>
            private global::System.Data.DataColumn columnEKP;

            private global::System.Data.DataColumn columnLager;

            private global::System.Data.DataColumn columnMinBestand;

            private global::System.Data.DataColumn columnBestand;

            private global::System.Data.DataColumn columnNormBestand;

            /// <summary>
            /// Names the table "Lager", which is also the name of one of its own columns, and
            /// builds the columns inside BeginInit and EndInit.
            /// </summary>
            public LagerDataTable() {
                this.TableName = "Lager";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies table-level settings without creating columns. table.DataSet must be
            /// non-null, because it is the comparison baseline.
            /// </summary>
            internal LagerDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Culture names are compared, so a table that already matches the set keeps
                // inheriting its Locale.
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
            /// Returns the cached Artikelnummer1 column.
            /// </summary>
            public global::System.Data.DataColumn Artikelnummer1Column {
                get {
                    return this.columnArtikelnummer1;
                }
            }

            public global::System.Data.DataColumn SerieChargeColumn {
                get {
                    return this.columnSerieCharge;
                }
            }

            public global::System.Data.DataColumn EKPColumn {
                get {
                    return this.columnEKP;
                }
            }

            /// <summary>
            /// Returns the column named "Lager". Its name equals the table's name but it is a
            /// separate DataColumn object.
            /// </summary>
            public global::System.Data.DataColumn LagerColumn {
                get {
                    return this.columnLager;
                }
            }

            /// <summary>
            /// MinBestand, Bestand and NormBestand are decimal columns, so filters can compare them
            /// numerically. For example, Select("Bestand &lt; MinBestand") returns the rows where
            /// the first value is smaller.
            /// </summary>
            public global::System.Data.DataColumn MinBestandColumn {
                get {
                    return this.columnMinBestand;
                }
            }

            public global::System.Data.DataColumn BestandColumn {
                get {
                    return this.columnBestand;
                }
            }

            public global::System.Data.DataColumn NormBestandColumn {
                get {
                    return this.columnNormBestand;
                }
            }

            /// <summary>
            /// Equals Rows.Count, including Deleted rows that have not been accepted.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Zero-based typed access to the rows. An index outside 0 to Count - 1 throws an
            /// IndexOutOfRangeException.
            /// </summary>
            public LagerRow this[int index] {
                get {
                    return ((LagerRow)(this.Rows[index]));
                }
            }

            /// <summary>
            /// Raised from OnRowChanging after base handling, with the row cast to LagerRow.
            /// </summary>
            public event LagerRowChangeEventHandler LagerRowChanging;

            public event LagerRowChangeEventHandler LagerRowChanged;

            public event LagerRowChangeEventHandler LagerRowDeleting;

            public event LagerRowChangeEventHandler LagerRowDeleted;

            /// <summary>
            /// Adds a detached row made by NewLagerRow. Adding it twice throws an
            /// ArgumentException.
            /// </summary>
            public void AddLagerRow(LagerRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Lets foreach walk Rows, yielding each LagerRow as object.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Clones the schema without rows, then rebinds the seven column fields through
            /// InitVars.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                LagerDataTable cln = ((LagerDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Returning LagerDataTable is what makes the cast in Clone valid.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new LagerDataTable();
            }

            /// <summary>
            /// Rebinds the seven column fields by exact name, including "Lager". A missing name
            /// leaves its field null.
            /// </summary>
            internal void InitVars() {
                this.columnArtikelnummer1 = base.Columns["Artikelnummer1"];
                this.columnSerieCharge = base.Columns["SerieCharge"];
                this.columnEKP = base.Columns["EKP"];
                this.columnLager = base.Columns["Lager"];
                this.columnMinBestand = base.Columns["MinBestand"];
                this.columnBestand = base.Columns["Bestand"];
                this.columnNormBestand = base.Columns["NormBestand"];
            }

            /// <summary>
            /// Creates seven columns at ordinals 0 to 6. Artikelnummer1, SerieCharge and Lager are
            /// strings, and EKP, MinBestand, Bestand and NormBestand are decimals. For example,
            /// ItemArray[5] is Bestand.
            /// </summary>
            private void InitClass() {
                this.columnArtikelnummer1 = new global::System.Data.DataColumn("Artikelnummer1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnArtikelnummer1);
                this.columnSerieCharge = new global::System.Data.DataColumn("SerieCharge", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSerieCharge);
                this.columnEKP = new global::System.Data.DataColumn("EKP", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEKP);
                this.columnLager = new global::System.Data.DataColumn("Lager", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLager);
                this.columnMinBestand = new global::System.Data.DataColumn("MinBestand", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMinBestand);
                this.columnBestand = new global::System.Data.DataColumn("Bestand", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBestand);
                this.columnNormBestand = new global::System.Data.DataColumn("NormBestand", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNormBestand);
            }

            /// <summary>
            /// Returns a detached LagerRow with this table's schema, ready to fill and then add.
            /// </summary>
            public LagerRow NewLagerRow() {
                return ((LagerRow)(this.NewRow()));
            }

            /// <summary>
            /// The base table calls this for every new row object, so every row is a LagerRow.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new LagerRow(builder);
            }

            /// <summary>
            /// Reports LagerRow as this table's row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(LagerRow);
            }

            /// <summary>
            /// Runs the base handling first, then raises LagerRowChanged only when a handler is
            /// attached.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.LagerRowChanged != null)) {
                    this.LagerRowChanged(this, new LagerRowChangeEvent(((LagerRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// A typed Changing handler that throws prevents the change.
            /// </summary>
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.LagerRowChanging != null)) {
                    this.LagerRowChanging(this, new LagerRowChangeEvent(((LagerRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Handlers see a Deleted row here and can read only its Original version.
            /// </summary>
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.LagerRowDeleted != null)) {
                    this.LagerRowDeleted(this, new LagerRowChangeEvent(((LagerRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Fires before the delete, while the row is still readable.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.LagerRowDeleting != null)) {
                    this.LagerRowDeleting(this, new LagerRowChangeEvent(((LagerRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Removes the row at once, with no pending Deleted state left for change tracking.
            /// </summary>
            public void RemoveLagerRow(LagerRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class LagerRow : global::System.Data.DataRow {

        }

        public partial class LieferantenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {

        }

        public partial class LieferantenRow : global::System.Data.DataRow {

        }

        public partial class LieferantenkatalogDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {

        }

        public partial class LieferantenkatalogRow : global::System.Data.DataRow {

        }

        public partial class ProjekteDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {

        }

        public partial class ProjekteRow : global::System.Data.DataRow {
            /// <summary>
            /// Caches the owning table as ProjekteDataTable for typed column access.
            /// </summary>
            private ProjekteDataTable tableProjekte;

            /// <summary>
            /// Built only from the DataRowBuilder that the framework passes during NewRow. The cast
            /// throws an InvalidCastException if the table is another class.
            /// </summary>
            internal ProjekteRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableProjekte = ((ProjekteDataTable)(this.Table));
            }
        }

        public partial class StücklistenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Raised from OnRowChanging below, after base handling, with the row cast to
            /// StücklistenRow.
            /// </summary>
            public event StücklistenRowChangeEventHandler StücklistenRowChanging;

            public event StücklistenRowChangeEventHandler StücklistenRowChanged;

            public event StücklistenRowChangeEventHandler StücklistenRowDeleting;

            public event StücklistenRowChangeEventHandler StücklistenRowDeleted;

            /// <summary>
            /// Adds a row created by NewStücklistenRow. A row already in a table makes Rows.Add
            /// throw an ArgumentException.
            /// </summary>
            public void AddStücklistenRow(StücklistenRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// foreach over the table yields each StücklistenRow from Rows as object.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// The cast works because base.Clone obtains its instance from CreateInstance. InitVars
            /// then rebinds the nine column fields.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                StücklistenDataTable cln = ((StücklistenDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Supplies the typed instance that Clone depends on.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new StücklistenDataTable();
            }

            /// <summary>
            /// Rebinds the nine column fields by exact name, including "Angelegt_am" and
            /// "Steuerschlüssel_Verkauf" as spelled. A name that is not found leaves its field
            /// null.
            /// </summary>
            internal void InitVars() {
                this.columnNummer = base.Columns["Nummer"];
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                this.columnBemerkung = base.Columns["Bemerkung"];
                this.columnAngelegt_am = base.Columns["Angelegt_am"];
                this.columnSteuerschlüssel_Verkauf = base.Columns["Steuerschlüssel_Verkauf"];
                this.columnKostenstellennummer = base.Columns["Kostenstellennummer"];
                this.columnKostenträgernummer = base.Columns["Kostenträgernummer"];
                this.columnEinkaufspreis = base.Columns["Einkaufspreis"];
                this.columnNetto = base.Columns["Netto"];
            }

            /// <summary>
            /// Creates nine columns at ordinals 0 to 8. Nummer, Bezeichnung, Bemerkung,
            /// Kostenstellennummer and Kostenträgernummer are strings, Angelegt_am is DateTime,
            /// Steuerschlüssel_Verkauf is int, and Einkaufspreis and Netto are decimal. Column
            /// names keep their underscores, for example in XML element names.
            /// </summary>
            private void InitClass() {
                this.columnNummer = new global::System.Data.DataColumn("Nummer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNummer);
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBezeichnung);
                this.columnBemerkung = new global::System.Data.DataColumn("Bemerkung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBemerkung);
                this.columnAngelegt_am = new global::System.Data.DataColumn("Angelegt_am", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAngelegt_am);
                this.columnSteuerschlüssel_Verkauf = new global::System.Data.DataColumn("Steuerschlüssel_Verkauf", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSteuerschlüssel_Verkauf);
                this.columnKostenstellennummer = new global::System.Data.DataColumn("Kostenstellennummer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenstellennummer);
                this.columnKostenträgernummer = new global::System.Data.DataColumn("Kostenträgernummer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenträgernummer);
                this.columnEinkaufspreis = new global::System.Data.DataColumn("Einkaufspreis", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEinkaufspreis);
                this.columnNetto = new global::System.Data.DataColumn("Netto", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNetto);
            }

            /// <summary>
            /// Returns a detached StücklistenRow with this table's schema, which enters Rows
            /// through AddStücklistenRow.
            /// </summary>
            public StücklistenRow NewStücklistenRow() {
                return ((StücklistenRow)(this.NewRow()));
            }

            /// <summary>
            /// Called by the base table for every new row object.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new StücklistenRow(builder);
            }

            /// <summary>
            /// Reports StücklistenRow as the row class of this table.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(StücklistenRow);
            }

            /// <summary>
            /// Plain handlers run first, then StücklistenRowChanged fires if anyone has subscribed.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.StücklistenRowChanged != null)) {
                    this.StücklistenRowChanged(this, new StücklistenRowChangeEvent(((StücklistenRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// An exception from a typed Changing handler cancels the change.
            /// </summary>
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.StücklistenRowChanging != null)) {
                    this.StücklistenRowChanging(this, new StücklistenRowChangeEvent(((StücklistenRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// The row is already Deleted, so handlers have to read its Original values.
            /// </summary>
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.StücklistenRowDeleted != null)) {
                    this.StücklistenRowDeleted(this, new StücklistenRowChangeEvent(((StücklistenRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Fires while the row is still readable, before the delete takes effect.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.StücklistenRowDeleting != null)) {
                    this.StücklistenRowDeleting(this, new StücklistenRowChangeEvent(((StücklistenRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Removes the row immediately, equivalent to Delete plus AcceptChanges.
            /// </summary>
            public void RemoveStücklistenRow(StücklistenRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class StücklistenRow : global::System.Data.DataRow {

        }

        public partial class StücklistenPositionenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Holds the Stücklistennummer column, created as string.
            /// </summary>
            private global::System.Data.DataColumn columnStücklistennummer;

            /// <summary>
            /// Holds the Positionsnummer column, which InitClass types as int, unlike the string
            /// position numbers on Belegpositionen.
            /// </summary>
            private global::System.Data.DataColumn columnPositionsnummer;

            private global::System.Data.DataColumn columnPositionsart;

            private global::System.Data.DataColumn columnBezeichnung;

            private global::System.Data.DataColumn columnBeschreibung;

            private global::System.Data.DataColumn columnBeschreibung2;

            private global::System.Data.DataColumn columnEinzelpreis;

            private global::System.Data.DataColumn columnEinkaufspreis;

            /// <summary>
            /// Holds the Gesamtpreis column. InitClass gives it no expression, so it stores
            /// whatever is assigned and is not computed from other columns.
            /// </summary>
            private global::System.Data.DataColumn columnGesamtpreis;

            private global::System.Data.DataColumn columnMenge;

            private global::System.Data.DataColumn columnEinheit;

            private global::System.Data.DataColumn columnRabatt;

            private global::System.Data.DataColumn columnKostenstellennummer;

            private global::System.Data.DataColumn columnKostenträgernummer;

            private global::System.Data.DataColumn columnSteuerschlüssel_Verkauf;

            private global::System.Data.DataColumn columnArtikelnummer;

            private global::System.Data.DataColumn columnBezeichnung2;

            /// <summary>
            /// Sets the name "StücklistenPositionen", umlaut included, to match WaWiDataSet's
            /// lookup key, and builds the columns inside BeginInit and EndInit.
            /// </summary>
            public StücklistenPositionenDataTable() {
                this.TableName = "StücklistenPositionen";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies table-level settings only and creates no columns. table.DataSet must be
            /// non-null.
            /// </summary>
            internal StücklistenPositionenDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Culture names are compared, and a different culture on the source table is
                // copied explicitly.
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
            /// Returns the cached Stücklistennummer column.
            /// </summary>
            public global::System.Data.DataColumn StücklistennummerColumn {
                get {
                    return this.columnStücklistennummer;
                }
            }

            /// <summary>
            /// Returns the int Positionsnummer column. Sorting on it is numeric, so 2 comes before
            /// 10.
            /// </summary>
            public global::System.Data.DataColumn PositionsnummerColumn {
                get {
                    return this.columnPositionsnummer;
                }
            }

            public global::System.Data.DataColumn PositionsartColumn {
                get {
                    return this.columnPositionsart;
                }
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

            public global::System.Data.DataColumn Beschreibung2Column {
                get {
                    return this.columnBeschreibung2;
                }
            }

            public global::System.Data.DataColumn EinzelpreisColumn {
                get {
                    return this.columnEinzelpreis;
                }
            }

            public global::System.Data.DataColumn EinkaufspreisColumn {
                get {
                    return this.columnEinkaufspreis;
                }
            }

            /// <summary>
            /// Returns the Gesamtpreis column, a plain stored decimal. For example, setting Menge
            /// to 2 and Einzelpreis to 5 leaves Gesamtpreis as DBNull until a value is assigned to
            /// it.
            /// </summary>
            public global::System.Data.DataColumn GesamtpreisColumn {
                get {
                    return this.columnGesamtpreis;
                }
            }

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

            public global::System.Data.DataColumn RabattColumn {
                get {
                    return this.columnRabatt;
                }
            }

            public global::System.Data.DataColumn KostenstellennummerColumn {
                get {
                    return this.columnKostenstellennummer;
                }
            }

            public global::System.Data.DataColumn KostenträgernummerColumn {
                get {
                    return this.columnKostenträgernummer;
                }
            }

            /// <summary>
            /// Returns the Steuerschlüssel_Verkauf column, typed int in InitClass.
            /// </summary>
            public global::System.Data.DataColumn Steuerschlüssel_VerkaufColumn {
                get {
                    return this.columnSteuerschlüssel_Verkauf;
                }
            }

            public global::System.Data.DataColumn ArtikelnummerColumn {
                get {
                    return this.columnArtikelnummer;
                }
            }

            public global::System.Data.DataColumn Bezeichnung2Column {
                get {
                    return this.columnBezeichnung2;
                }
            }

            /// <summary>
            /// Equals Rows.Count, and rows marked Deleted but not yet accepted are included.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Typed, zero-based access to the rows. An index out of range throws an
            /// IndexOutOfRangeException.
            /// </summary>
            public StücklistenPositionenRow this[int index] {
                get {
                    return ((StücklistenPositionenRow)(this.Rows[index]));
                }
            }

            /// <summary>
            /// Raised from OnRowChanging once the base handling is done.
            /// </summary>
            public event StücklistenPositionenRowChangeEventHandler StücklistenPositionenRowChanging;

            public event StücklistenPositionenRowChangeEventHandler StücklistenPositionenRowChanged;

            public event StücklistenPositionenRowChangeEventHandler StücklistenPositionenRowDeleting;

            public event StücklistenPositionenRowChangeEventHandler StücklistenPositionenRowDeleted;

            /// <summary>
            /// Adds a detached row from NewStücklistenPositionenRow, raising the change events with
            /// Action Add.
            /// </summary>
            public void AddStücklistenPositionenRow(StücklistenPositionenRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Enumerates Rows for foreach, yielding each StücklistenPositionenRow as object.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Copies the schema without rows, then rebinds the seventeen column fields through
            /// InitVars.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                StücklistenPositionenDataTable cln = ((StücklistenPositionenDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Returning this class is what allows the cast in Clone.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new StücklistenPositionenDataTable();
            }

            /// <summary>
            /// Rebinds the seventeen column fields by exact name. A name that is not found leaves
            /// its field null.
            /// </summary>
            internal void InitVars() {
                this.columnStücklistennummer = base.Columns["Stücklistennummer"];
                this.columnPositionsnummer = base.Columns["Positionsnummer"];
                this.columnPositionsart = base.Columns["Positionsart"];
                this.columnBezeichnung = base.Columns["Bezeichnung"];
                this.columnBeschreibung = base.Columns["Beschreibung"];
                this.columnBeschreibung2 = base.Columns["Beschreibung2"];
                this.columnEinzelpreis = base.Columns["Einzelpreis"];
                this.columnEinkaufspreis = base.Columns["Einkaufspreis"];
                this.columnGesamtpreis = base.Columns["Gesamtpreis"];
                this.columnMenge = base.Columns["Menge"];
                this.columnEinheit = base.Columns["Einheit"];
                this.columnRabatt = base.Columns["Rabatt"];
                this.columnKostenstellennummer = base.Columns["Kostenstellennummer"];
                this.columnKostenträgernummer = base.Columns["Kostenträgernummer"];
                this.columnSteuerschlüssel_Verkauf = base.Columns["Steuerschlüssel_Verkauf"];
                this.columnArtikelnummer = base.Columns["Artikelnummer"];
                this.columnBezeichnung2 = base.Columns["Bezeichnung2"];
            }

            /// <summary>
            /// Creates seventeen columns at ordinals 0 to 16, from Stücklistennummer to
            /// Bezeichnung2. Positionsnummer and Steuerschlüssel_Verkauf are int, Einzelpreis,
            /// Einkaufspreis, Gesamtpreis, Menge and Rabatt are decimal, and the rest are strings.
            /// </summary>
            private void InitClass() {
                this.columnStücklistennummer = new global::System.Data.DataColumn("Stücklistennummer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStücklistennummer);
                this.columnPositionsnummer = new global::System.Data.DataColumn("Positionsnummer", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPositionsnummer);
                this.columnPositionsart = new global::System.Data.DataColumn("Positionsart", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPositionsart);
                this.columnBezeichnung = new global::System.Data.DataColumn("Bezeichnung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBezeichnung);
                this.columnBeschreibung = new global::System.Data.DataColumn("Beschreibung", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBeschreibung);
                this.columnBeschreibung2 = new global::System.Data.DataColumn("Beschreibung2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBeschreibung2);
                this.columnEinzelpreis = new global::System.Data.DataColumn("Einzelpreis", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEinzelpreis);
                this.columnEinkaufspreis = new global::System.Data.DataColumn("Einkaufspreis", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEinkaufspreis);
                this.columnGesamtpreis = new global::System.Data.DataColumn("Gesamtpreis", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGesamtpreis);
                this.columnMenge = new global::System.Data.DataColumn("Menge", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMenge);
                this.columnEinheit = new global::System.Data.DataColumn("Einheit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEinheit);
                this.columnRabatt = new global::System.Data.DataColumn("Rabatt", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRabatt);
                this.columnKostenstellennummer = new global::System.Data.DataColumn("Kostenstellennummer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenstellennummer);
                this.columnKostenträgernummer = new global::System.Data.DataColumn("Kostenträgernummer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKostenträgernummer);
                this.columnSteuerschlüssel_Verkauf = new global::System.Data.DataColumn("Steuerschlüssel_Verkauf", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSteuerschlüssel_Verkauf);
                this.columnArtikelnummer = new global::System.Data.DataColumn("Artikelnummer", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnArtikelnummer);
                this.columnBezeichnung2 = new global::System.Data.DataColumn("Bezeichnung2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBezeichnung2);
            }

            /// <summary>
            /// Returns a detached StücklistenPositionenRow with this table's schema.
            /// </summary>
            public StücklistenPositionenRow NewStücklistenPositionenRow() {
                return ((StücklistenPositionenRow)(this.NewRow()));
            }

            /// <summary>
            /// The base table calls this for every new row object, so every row is a
            /// StücklistenPositionenRow.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new StücklistenPositionenRow(builder);
            }

            /// <summary>
            /// Reports StücklistenPositionenRow as the row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(StücklistenPositionenRow);
            }

            /// <summary>
            /// Plain handlers run first, then the typed event fires only for subscribers.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.StücklistenPositionenRowChanged != null)) {
                    this.StücklistenPositionenRowChanged(this, new StücklistenPositionenRowChangeEvent(((StücklistenPositionenRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// A typed Changing handler can veto the change by throwing.
            /// </summary>
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.StücklistenPositionenRowChanging != null)) {
                    this.StücklistenPositionenRowChanging(this, new StücklistenPositionenRowChangeEvent(((StücklistenPositionenRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// The row is Deleted here, so only its Original version can be read.
            /// </summary>
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.StücklistenPositionenRowDeleted != null)) {
                    this.StücklistenPositionenRowDeleted(this, new StücklistenPositionenRowChangeEvent(((StücklistenPositionenRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Fires while the row can still be read, before the delete applies.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.StücklistenPositionenRowDeleting != null)) {
                    this.StücklistenPositionenRowDeleting(this, new StücklistenPositionenRowChangeEvent(((StücklistenPositionenRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Removes the row at once, leaving no Deleted row behind for GetChanges to report.
            /// </summary>
            public void RemoveStücklistenPositionenRow(StücklistenPositionenRow row) {
                this.Rows.Remove(row);
            }
        }

        public partial class StücklistenPositionenRow : global::System.Data.DataRow {

        }
    }
}
