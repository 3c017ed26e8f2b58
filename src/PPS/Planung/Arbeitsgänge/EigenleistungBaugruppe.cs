/*
 * Maps one row of table EigenLeistungBgZuO, which ties an Eigenleistung ID to a Baugruppe's
 * technology, onto an object that can be created, loaded, saved, copied and deleted. The
 * constructor taking a Baugruppe inserts a row at once and keeps the returned key. The ID
 * constructor and the static loader fill objects from rows through one shared Load routine.
 * Setters change fields in memory only; Save writes them back under zuordnungID, and Delete
 * removes that row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using PPS.Enumerations;
using PPS.Stammdaten;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace PPS.Planung.Arbeitsgänge
{
    [Serializable]
    public class EigenleistungBaugruppe
    {
        [NonSerialized]
        private const string tableName = "EigenLeistungBgZuO";
        private int zuordnungID;
        private int eigenleistungID;
        private Int32 lagerplatzID;

        /// <summary>
        /// Fields marked NonSerialized are dropped by binary serialization, so a deserialized
        /// instance keeps only the IDs, lagerplatzID, baugruppenBezug, isOptional and technid.
        /// </summary>
        [NonSerialized]
        private PPS.Stammdaten.Baugruppe baugruppe;
        [NonSerialized]
        private WertEinheit mengeVar;
        [NonSerialized]
        private WertEinheit mengeFix;
        [NonSerialized]
        private String bemerkung;
        [NonSerialized]
        private Boolean canEigen;
        [NonSerialized]
        private Boolean canLager;

        private MatBgBezug baugruppenBezug;
        private bool isOptional;
        private int technid;

        public EigenleistungBaugruppe(PPS.Stammdaten.Baugruppe baugruppe, int eigenleistungID)
        {
            this.baugruppe = baugruppe;
            this.eigenleistungID = eigenleistungID;
            // Only the two key columns are inserted here. The quantities, flags and remark reach
            // the database only when Save is called later.
            zuordnungID = Benutzerverwaltung.User.Current.Datenbankverbindung
                .InsertValues_ID(tableName,
                new WindowsControlLibrary.Parameter("eigenleistungID", this.eigenleistungID),
                new Parameter("technologieID", this.baugruppe.Technologie.ID));
            // Taken from the same technology that was inserted, so TechnologieID matches the new
            // row.
            technid = this.baugruppe.Technologie.ID;
        }

        public EigenleistungBaugruppe(int zuordnungID)
        {
            this.zuordnungID = zuordnungID;
            // Fills this instance from its row; throws ApplicationException when no row has this
            // ID.
            Load();
        }



        /// <summary>
        /// Lets the static Load create an empty instance per row without inserting anything.
        /// </summary>
        private EigenleistungBaugruppe() { }



        /// <summary>
        /// Passing null selects list mode, so each matching row gets its own object; with no
        /// matching rows the list is empty.
        /// </summary>
        public static List<EigenleistungBaugruppe> LadeNachEigenleistungID(int eigenleistungID)
        {
            return Load("SELECT * FROM EigenLeistungBgZuO WHERE eigenleistungID = " + eigenleistungID, null);
        }

        private void Load()
        {
            Load("SELECT * FROM EigenLeistungBgZuO WHERE BaugruppenZuOID = " + zuordnungID, this);
        }

        /// <summary>
        /// With ctor null, every row becomes a new object and all are returned. With ctor set, the
        /// given object is filled from the first row and returned at once, and an empty result
        /// throws.
        /// </summary>
        private static List<EigenleistungBaugruppe> Load(String query, EigenleistungBaugruppe ctor)
        {
            List<EigenleistungBaugruppe> stufen = new List<EigenleistungBaugruppe>();
            try
            {
                using (IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
                {
                    while (reader.Read())
                    {
                        EigenleistungBaugruppe td = ctor == null ? new EigenleistungBaugruppe() : ctor;

                        stufen.Add(td);

                        // The same object doubles as list element and return value, so fields set
                        // after Add still show in the list.
                        td.zuordnungID = reader.GetInt32("BaugruppenZuOID");
                        // The Baugruppe is rebuilt from the technology ID, which is also kept in
                        // technid.
                        td.baugruppe = new PPS.Stammdaten.Baugruppe(reader.GetInt32("technologieID"));
                        td.technid = reader.GetInt32("technologieID");
                        td.mengeVar = WindowsControlLibrary.WE.GetWertEinheit(reader, "fpMengeVar");
                        td.mengeFix = WindowsControlLibrary.WE.GetWertEinheit(reader, "fpMengeFix");
                        td.eigenleistungID = reader.GetInt32("eigenleistungID");
                        td.baugruppenBezug = MatBgBezug.GetByID(reader.GetInt32("eBezug"));
                        td.isOptional = reader.GetBoolean("bIsOptional");
                        td.bemerkung = reader.GetString("aBemerkung");
                        td.canEigen = reader.GetBoolean("bEigenfertigung");
                        td.canLager = reader.GetBoolean("bLagerentnahme");
                        // Save writes a lagerplatzID of 0 back as NULL.
                        td.lagerplatzID = reader.GetNullsafeInt("lagerplatzID");

                        // Single-object mode stops after the first row, so any further rows are
                        // ignored.
                        if (ctor != null)
                        {
                            return stufen;
                        }
                    }

                    if (ctor != null)
                    {
                        // This throw sits inside the try, so the catch below wraps it. The caller
                        // gets the general loading message with this text appended.
                        throw new ApplicationException(Sprachtools.Translate("Die Eigenleistung 'Baugruppe' konnte nicht gefunden werden!"));
                    }
                }
            }
            catch (Exception err)
            {
                // Any reader or conversion error is rethrown as ApplicationException, with the
                // cause's message added and the original exception not attached.
                throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler beim Laden der Eigenleistung 'Baugruppe' aufgetreten!\n{0}", err.Message));
            }
            return stufen;
        }

        public String Bemerkung
        {
            get { return bemerkung; }
            set { bemerkung = value; }
        }

        public MatBgBezug BaugruppenBezug
        {
            get { return baugruppenBezug; }
            set { baugruppenBezug = value; }
        }

        public bool IsOptional
        {
            get { return isOptional; }
            set { isOptional = value; }
        }

        /// <summary>
        /// Both read through baugruppe, so they need it set, which is not the case after
        /// deserialization.
        /// </summary>
        public String Nummer { get { return baugruppe.Nummer; } }
        public String Bezeichnung { get { return baugruppe.Bezeichnung; } }

        public PPS.Stammdaten.Baugruppe Baugruppe
        {
            get { return baugruppe; }
            set { baugruppe = value; }
        }
        public WertEinheit MengeVar
        {
            get { return mengeVar; }
            set { mengeVar = value; }
        }
        public WertEinheit MengeFix
        {
            get { return mengeFix; }
            set { mengeFix = value; }
        }
        public int EigenleistungID
        {
            get { return eigenleistungID; }
            set { eigenleistungID = value; }
        }
        public int LagerplatzID
        {
            get { return lagerplatzID; }
            set { lagerplatzID = value; }
        }

        public Boolean CanEigen
        {
            get { return canEigen; }
            set { canEigen = value; }
        }
        public Boolean CanLager
        {
            get { return canLager; }
            set { canLager = value; }
        }
        /// <summary>
        /// Read-only and set only by construction or Load. Assigning Baugruppe leaves it unchanged,
        /// while Save writes the technology of the current Baugruppe.
        /// </summary>
        public int TechnologieID
        {
            get { return technid; }
        }

        #region Speichern, etc.

        public void Save()
        {
            // A lagerplatzID of 0 means no storage place and is stored as NULL.
            Parameter lId =
                lagerplatzID == 0 ? new Parameter("lagerplatzid", null) : new Parameter("lagerplatzid", lagerplatzID);

            try
            {
                // Overwrites every column of the row with this zuordnungID. Each WertEinheit is
                // split into a value column and a unit column.
                Benutzerverwaltung.User.Current.Datenbankverbindung
                    .UpdateValues(tableName, "baugruppenZuOID = " + zuordnungID,
                    new Parameter("technologieID", baugruppe.Technologie.ID),
                    new Parameter("eigenleistungID", eigenleistungID),
                    new WertParameter("fpMengeVar", mengeVar),
                    new EinheitParameter("fpMengeVarWE", mengeVar),
                    new WertParameter("fpMengeFix", mengeFix),
                    new EinheitParameter("fpMengeFixWE", mengeFix),
                    new Parameter("bIsOptional", isOptional),
                    new Parameter("aBemerkung", bemerkung),
                    new Parameter("eBezug", baugruppenBezug),
                    new Parameter("bEigenfertigung", canEigen),
                    lId,
                    new Parameter("bLagerentnahme", canLager));
            }
            catch (Exception err)
            {
                throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler beim Speichern der Eigenleistung 'Baugruppe' aufgetreten! \n{0}", err.Message));
            }
        }
        #endregion

        /// <summary>
        /// Uses only elb, not this instance. It inserts a fresh row through the inserting
        /// constructor, with a new Baugruppe on elb's technology, copies the fields across and
        /// saves. For example, copying to eigenleistungID 7 yields a row with a new zuordnungID
        /// under 7.
        /// </summary>
        public EigenleistungBaugruppe Copy(EigenleistungBaugruppe elb, int eigenleistungID)
        {
            EigenleistungBaugruppe nelb = new EigenleistungBaugruppe(new Baugruppe(elb.Baugruppe.Technologie), eigenleistungID);
            nelb.MengeVar = elb.MengeVar;
            nelb.MengeFix = elb.MengeFix;
            nelb.BaugruppenBezug = elb.BaugruppenBezug;
            nelb.IsOptional = elb.IsOptional;
            nelb.Bemerkung = elb.Bemerkung;
            nelb.CanEigen = elb.CanEigen;
            nelb.CanLager = elb.CanLager;
            nelb.lagerplatzID = elb.lagerplatzID;
            // Required because the constructor inserted only the key columns.
            nelb.Save();
            return nelb;
        }

        #region Löschen
        /// <summary>
        /// Removes the database row only; this object keeps its fields and zuordnungID.
        /// </summary>
        public void Delete()
        {
            try
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung
                    .nonquery("DELETE FROM EigenLeistungBgZuO WHERE baugruppenZuOID = " + zuordnungID);
            }
            catch (Exception err)
            {
                throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler beim Löschen der Eigenleistung 'Baugruppe' aufgetreten! \n{0}", err.Message));
            }
        }
        #endregion
    }
}
