/*
 * Reads archived removal and storage assignments from the EntnahmeEinlagerungZuoArchiv table
 * joined with FertigungsauftragsPosition. Each assignment ties serial, batch or remnant numbers, a
 * quantity and a storage location to a production order position. Both static Load overloads build
 * a SQL string, run it on the current user's database connection and copy each row into a new
 * read-only instance, so the private constructor leaves creation to them. The storage location
 * object is fetched by its ID on first access and then cached, and the full location label is
 * built from it. Only the position overload attaches the position object to the loaded items.
 */
using System;
using System.Collections;
using System.Data;
using Benutzerverwaltung;
using LagerModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Error;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
    /// <summary>
    /// Klasse zur Zuordnung von Auftrags-/Material-/Serien-/Chargennummer zu einem Auftrag (+Position, wenn gesucht)
    /// </summary>
    public class EntnahmeEinlagerungZuoArchiviert
    {
        private int auftragID;
        private int zuoArchivID;
        private bool bDurchgeführt;
        private int materialentnahmescheinID;
        private int positionID;
        private int lagerPlatzID;
        private bool istEntnahme;
        private string serial;
        private string charge;
        private string reststücknummer;
        private WertEinheit menge;
        private FenvitoDate eintrag;
        private FenvitoDate dateHerstellung;
        private int entnahmeVorschlagArchivID;
        private string bearbeiter;
        private int lagerEinzelobjektID;
        /// <summary>
        /// Cache for Lagerplatz, null until a lookup returns a location.
        /// </summary>
        private LagerPlatz lagerPlatz;
        /// <summary>
        /// Set only by the position-based Load or the Auftragsposition setter, so items from the
        /// order-based Load return null here.
        /// </summary>
        private FertigungsauftragPosition fap;

        public int AuftragID
        {
            get { return auftragID; }
        }

        public int ZuoArchivID
        {
            get { return zuoArchivID; }
        }

        public bool WurdeDurchgeführt
        {
            get { return bDurchgeführt; }
        }

        public int MaterialentnahmescheinID
        {
            get { return materialentnahmescheinID; }
        }

        public int PositionID
        {
            get { return positionID; }
        }

        public int LagerPlatzID
        {
            get { return lagerPlatzID; }
        }

        public bool IstEntnahme
        {
            get { return istEntnahme; }
        }

        public string Serial
        {
            get { return serial; }
        }

        public string Charge
        {
            get { return charge; }
        }

        public string Reststücknummer
        {
            get { return reststücknummer; }
        }

        public WertEinheit Menge
        {
            get { return menge; }
        }

        public FenvitoDate Eintrag
        {
            get { return eintrag; }
        }

        public FenvitoDate DateHerstellung
        {
            get { return dateHerstellung; }
        }

        public int EntnahmeVorschlagArchivID
        {
            get { return entnahmeVorschlagArchivID; }
        }

        public string Bearbeiter
        {
            get { return bearbeiter; }
        }

        public int LagerEinzelobjektID
        {
            get { return lagerEinzelobjektID; }
        }


        public FertigungsauftragPosition Auftragsposition
        {
            get { return fap; }
            // Keeps positionID in step with the attached position, overwriting the ID read from
            // the database row; value must be non-null because value.ID is read.
            set
            {
                fap = value;
                positionID = value.ID;
            }
        }

        public string LagerPlatzBezeichnungKomplett
        {
            get
            {
                // Reading Lagerplatz here may trigger the database lookup, and with no location
                // found the label is an empty string.
                if (Lagerplatz != null)
                {
                    // Joins warehouse, area and place names with slashes, e.g. "Hauptlager / Halle
                    // 2 / R12".
                    return Lagerplatz.LagerBereich.Lager.Bezeichnung + " / " + Lagerplatz.LagerBereich.Bezeichnung + " / " +
                           Lagerplatz.Bezeichnung;
                }
                return "";
            }
        }

        public LagerPlatz Lagerplatz
        {
            get
            {
                // Only a null cache triggers a lookup, so a lookup that returns null is repeated
                // on every access.
                if (lagerPlatz == null)
                {
                    lagerPlatz = LagerManager.GetLagerPlatz(User.Current, lagerPlatzID);
                }
                return lagerPlatz;
            }
        }


        /// <summary>
        /// Cstr
        /// </summary>
        private EntnahmeEinlagerungZuoArchiviert()
        { }

        /// <summary>
        /// Laden einer Liste von FrnZuweisungen per Auftrag
        /// </summary>
        /// <param name="auftragID">ID des Auftrages</param>
        /// <param name="materialentnahmescheinID">Materialentnahmeschein</param>
        /// <param name="nurNichtDurchgeführt">Nur nicht durchgeführte Zuordnungen werden geladen</param>
        /// <returns>Liste mit FRNZuweisungs-Objekten als ArrayList</returns>
        public static ArrayList Load(int auftragID, int materialentnahmescheinID, bool nurNichtDurchgeführt)
        {
            ArrayList alResult = new ArrayList();
            string sSql;

            // The join keeps only assignments whose PositionID exists in the position table.
            sSql = "SELECT num.*, fap.aPositionsNummer, fap.auftragid FROM (EntnahmeEinlagerungZuoArchiv num, " +
                   "FertigungsauftragsPosition fap) WHERE num.PositionID = fap.PositionID";

            // The order ID takes precedence: when it is non-zero the Materialentnahmeschein ID is
            // ignored. When both are zero, no further filter is added and every archived
            // assignment with a matching position is returned.
            if (auftragID != 0)
            {
                sSql += " AND fap.AuftragID=" + auftragID;
            }
            else if (materialentnahmescheinID != 0)
            {
                sSql += " AND num.MaterialentnahmescheinID=" + materialentnahmescheinID;
            }

            if (nurNichtDurchgeführt)
            {
                // DbTools turns false into the database's boolean value before it is appended to
                // the query text.
                sSql += " AND bDurchgefuehrt=" + DbTools.ValueToDBValue(false);
            }

            try
            {
                // The using block disposes the reader even if reading a row throws.
                using (IDataReaderEx idr = User.Current.Datenbankverbindung.getResultReaderEx(sSql, null))
                {
                    while (idr.Read())
                    {
                        EntnahmeEinlagerungZuoArchiviert ez = new EntnahmeEinlagerungZuoArchiviert();

                        // AuftragID is read by column name; the query selects fap.auftragid from
                        // the joined position row.
                        ez.auftragID = idr.GetInt32("AuftragID");
                        ez.zuoArchivID = idr.GetInt32("ZuoArchivID");
                        ez.bDurchgeführt = idr.GetBoolean("bDurchgefuehrt");
                        // Columns that may be empty in the database are read with GetNullsafeInt,
                        // while the others use GetInt32.
                        ez.materialentnahmescheinID = idr.GetNullsafeInt("MaterialentnahmescheinID");
                        ez.positionID = idr.GetInt32("PositionID");
                        ez.lagerPlatzID = idr.GetInt32("LagerplatzID");
                        ez.istEntnahme = idr.GetBoolean("bEntnahme");
                        ez.serial = idr.GetString("aSeriennummer");
                        ez.charge = idr.GetString("aChargennummer");
                        ez.reststücknummer = idr.GetString("aReststuecknummer");
                        // The quantity and its unit are built from the fpMenge column through
                        // WE.GetWertEinheit.
                        ez.menge = WE.GetWertEinheit(idr, "fpMenge");
                        ez.eintrag = idr.GetFenvitoDate("dateEintrag");
                        ez.dateHerstellung = idr.GetFenvitoDate("dateHerstellung");
                        ez.entnahmeVorschlagArchivID = idr.GetNullsafeInt("entnahmeVorschlagArchivID");
                        ez.bearbeiter = idr.GetString("aBearbeiter");
                        ez.lagerEinzelobjektID = idr.GetNullsafeInt("LagerEinzelobjektID");
                        alResult.Add(ez);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while querying or reading is rethrown as an ApplicationException
                // with a translated message. Only the original message text is carried over, and
                // items read before the failure are discarded.
                throw new ApplicationException(
                    Sprachtools.Translate("Fehler beim Laden der Nummernzuordnung:\n{0}",
                                          ex.Message));
            }
            // Returns an empty list when no row matches the filters.
            return alResult;
        }

        /// <summary>
        /// Laden einer Liste von FRNZuweisungen per Auftragsposition
        /// </summary>
        /// <param name="fap">FertigungsauftragsPosition</param>
        /// <returns>Liste mit FRNZuweisungsobjekten</returns>
        public static ArrayList Load(FertigungsauftragPosition fap)
        {
            ArrayList alResult = new ArrayList();

            // Filters on the given position's ID alone, so every returned item belongs to that
            // position; fap must be non-null because fap.ID is read here.
            string sSql =
                "SELECT num.*, fap.aPositionsNummer, fap.auftragid FROM (EntnahmeEinlagerungZuoArchiv num, " +
                "FertigungsauftragsPosition fap) WHERE num.PositionID = fap.PositionID AND fap.PositionID = " + fap.ID;

            try
            {
                using (IDataReaderEx idr = User.Current.Datenbankverbindung.getResultReaderEx(sSql, null))
                {
                    while (idr.Read())
                    {
                        EntnahmeEinlagerungZuoArchiviert ez = new EntnahmeEinlagerungZuoArchiviert();

                        ez.auftragID = idr.GetInt32("AuftragID");
                        ez.zuoArchivID = idr.GetInt32("ZuoArchivID");
                        ez.bDurchgeführt = idr.GetBoolean("bDurchgefuehrt");
                        ez.materialentnahmescheinID = idr.GetNullsafeInt("MaterialentnahmescheinID");
                        ez.positionID = idr.GetInt32("PositionID");
                        ez.lagerPlatzID = idr.GetInt32("LagerplatzID");
                        ez.istEntnahme = idr.GetBoolean("bEntnahme");
                        ez.serial = idr.GetString("aSeriennummer");
                        ez.charge = idr.GetString("aChargennummer");
                        ez.reststücknummer = idr.GetString("aReststuecknummer");
                        ez.menge = WE.GetWertEinheit(idr, "fpMenge");
                        ez.eintrag = idr.GetFenvitoDate("dateEintrag");
                        ez.dateHerstellung = idr.GetFenvitoDate("dateHerstellung");
                        ez.entnahmeVorschlagArchivID = idr.GetNullsafeInt("entnahmeVorschlagArchivID");
                        ez.bearbeiter = idr.GetString("aBearbeiter");
                        ez.lagerEinzelobjektID = idr.GetNullsafeInt("LagerEinzelobjektID");
                        // Attaches the passed position directly rather than through the setter;
                        // positionID already equals fap.ID because of the WHERE clause.
                        ez.fap = fap;
                        alResult.Add(ez);
                    }
                }
            }
            catch (Exception ex)
            {
                // Same wrapping as the order-based Load: a translated ApplicationException
                // carrying only the original message, with partial results dropped.
                throw new ApplicationException(
                    Sprachtools.Translate("Fehler beim Laden der Nummernzuordnung:\n{0}",
                                          ex.Message));
            }
            // Empty when the position has no archived assignments.
            return alResult;
        }
    }
}
