/*
 * Models one scheduled booking of resources: a row in ressourcenbelegung for one order position
 * (FeAuID, PosID) and one Bearbeitungstyp, with a time window, colour, bar and label texts, and
 * the resource header IDs linked through ressourcenzuordnung. The constructors that take order
 * data insert a row at once and keep the returned ID, while Save later writes the dates, texts,
 * colour and, for new or explicitly renewed bookings, the resource links. Every static loader and
 * collision check funnels into the protected LoadRessourcenbelegung(string, string). That method
 * builds one shared SELECT and then fills InvolvedRessourcen in a second merge pass over the same
 * filter. Reject either reloads an existing booking through Load or deletes a new one, and the
 * isnew and ismodified flags drive both Save and Reject.
 */
using System;
using System.Collections;
using System.Drawing;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using WindowsControlLibrary;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Technologien;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
using Benutzerverwaltung;


namespace PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	/// <summary>
	/// Zusammenfassung für Ressourcenbelegung.
	/// </summary>
	public class Ressourcenbelegung : RessourcenBelegungBase, IDatensatz, IDatabaseRow
	{
        #region Eigenschaften
        /// <summary>
        /// Stays Belegung unless a constructor, the loaders or the setter replaces it; Save does
        /// not write it, only the inserting constructors do.
        /// </summary>
        private FertigungsauftragTyp fertigungsauftragtyp = FertigungsauftragTyp.Belegung;
        public FertigungsauftragTyp Fertigungsauftragtyp
        {
            get
            {
                return this.fertigungsauftragtyp;
            }
            set
            {
                this.fertigungsauftragtyp = value;
            }
        }

        /// <summary>
        /// Read-only here; filled from the constructor argument or from the order's eStatus column
        /// through FertigungsauftragStatus.GetByID.
        /// </summary>
        public FertigungsauftragStatus FAStatus
        {
            get
            {
                return this.faStatus;
            }
        }

        /// <summary>
        /// Returns the same auftragID field as the internal AuftragID property below.
        /// </summary>
        public int FeAuID
        {
            get
            {
                return this.auftragID;
            }
        }

        /// <summary>
        /// Holds the PosID column; BezeichnungBauen and the delete and save keys use it together
        /// with the order ID.
        /// </summary>
        public int TechPosID
        {
            get
            {
                return this.posID;
            }
        }

        /// <summary>
        /// Changing this in memory also changes the key that Save and Delete use to find the row,
        /// since both match on FeAuID, PosID and eBearbeitungstyp.
        /// </summary>
        public Bearbeitungstyp BearbeitungsTyp
        {
            get
            {
                return this.bearbeitungstyp;
            }
            set
            {
                this.bearbeitungstyp = value;
            }
        }

        /// <summary>
        /// Start of the booked window; only Save writes it, and Kollidiert compares it against
        /// other bookings.
        /// </summary>
        public DateTime DateVon
        {
            get
            {
                return this.dateVon;
            }
            set
            {
                this.dateVon = value;
            }
        }

        /// <summary>
        /// End of the booked window; the loaders filter and sort on the stored dateBis.
        /// </summary>
        public DateTime DateBis
        {
            get
            {
                return this.dateBis;
            }
            set
            {
                this.dateBis = value;
            }
        }

        /// <summary>
        /// Holds int resource header IDs, and callers cast every element to int. The setter swaps
        /// the list reference, but Save writes the links only for new bookings or when called with
        /// neueRessourcenBelegung true.
        /// </summary>
        public ArrayList InvolvedRessourcen
        {
            get
            {
                return this.involvedRessourcen;
            }
            set
            {
                this.involvedRessourcen = value;
            }
        }

        /// <summary>
        /// Save stores this as the ARGB integer from Color.ToArgb, and the loaders rebuild it with
        /// Color.FromArgb.
        /// </summary>
        public Color Farbe
        {
            get
            {
                return this.color;
            }
            set
            {
                this.color = value;
            }
        }

        /// <summary>
        /// Short bar text stored in aBezeichnung; BezeichnungBauen sets it to the order text, an
        /// optional "Rüst: " and the step name.
        /// </summary>
        public string Balkenbezeichnung
        {
            get
            {
                return this.balkenbezeichnung;
            }
            set
            {
                this.balkenbezeichnung = value;
            }
        }

        /// <summary>
        /// Multi-line text stored in aLabelBezeichnung and built by BezeichnungBauen.
        /// </summary>
        public string Labelbezeichnung
        {
            get
            {
                return this.labelbezeichnung;
            }
            set
            {
                this.labelbezeichnung = value;
            }
        }

        /// <summary>
        /// Earliest dateVon over all bookings of the same order, taken from the MIN over the rbmin
        /// self-join; the setter does not persist it.
        /// </summary>
        public DateTime Fa_dateVon
        {
            get
            {
                return this.fa_dateVon;
            }
            set
            {
                this.fa_dateVon = value;
            }
        }

        /// <summary>
        /// Latest dateBis over all bookings of the same order, taken from the MAX over the rbmax
        /// self-join.
        /// </summary>
        public DateTime Fa_dateBis
        {
            get
            {
                return this.fa_dateBis;
            }
            set
            {
                this.fa_dateBis = value;
            }
        }

        /// <summary>
        /// For bFertigungsauftragTyp 0 it comes from the earliest dateFaellig2 of the linked items,
        /// otherwise from the earliest dateLieferfrist. It holds the default DateTime when the
        /// column is NULL.
        /// </summary>
        public DateTime Liefertermin
        {
            get
            {
                return this.fa_liefertermin;
            }
            set
            {
                this.fa_liefertermin = value;
            }
        }
        /// <summary>
        /// Filled from the earliest dateLieferfrist only when bFertigungsauftragTyp is 0; in every
        /// other case it stays the default DateTime.
        /// </summary>
        public DateTime AngebotBis
        {
            get
            {
                return this.fa_angebotBis;
            }
            set
            {
                this.fa_angebotBis = value;
            }
        }

        internal int AuftragID
        {
            get
            {
                return this.auftragID;
            }
        }
        #endregion

        #region Konstruktoren

        /// <summary>
        /// Creates an empty instance without a connection or database row.
        /// </summary>
        protected Ressourcenbelegung()
        {
        }

        /// <summary>
        /// Inserts the row straight away with only FeAuID, PosID and the two type columns, so the
        /// dates, colour, texts and resource links exist in the database only after Save. The isnew
        /// flag makes that first Save write the links.
        /// </summary>
        public Ressourcenbelegung(int auftragID, int posID, Color color,
            Bearbeitungstyp bearbeitungstyp, FertigungsauftragTyp fat, FertigungsauftragStatus faStatus)
        {
            this.dbConn = User.Current.Datenbankverbindung;
            this.isnew = true;
            this.ismodified = true;
            this.auftragID = auftragID;
            this.posID = posID;
            this.color = color;
            this.fertigungsauftragtyp = fat;
            this.bearbeitungstyp = bearbeitungstyp;
            this.faStatus = faStatus;


            // The value InsertValues_ID returns becomes the ID, which Save later uses for the
            // ressourcenzuordnung rows.
            this.ressourcenbelegungID = this.dbConn.InsertValues_ID("ressourcenbelegung",
                new Parameter("FeAuID", this.auftragID),
                new Parameter("PosID", this.posID),
                new Parameter("eBearbeitungstyp", this.bearbeitungstyp),
                new Parameter("efertigungsauftragtyp", this.fertigungsauftragtyp));
        }

        /// <summary>
        /// Copies a booking into a new instance and inserts a separate row with the same order,
        /// position and type columns, so the two share the key that Save and Delete match on but
        /// have different IDs.
        /// </summary>
        public Ressourcenbelegung(Ressourcenbelegung from)
        {
            this.dbConn = User.Current.Datenbankverbindung;
            this.isnew = true;
            this.ismodified = true;
            this.auftragID = from.AuftragID;
            this.posID = from.TechPosID;
            this.color = from.Farbe;
            this.fertigungsauftragtyp = from.Fertigungsauftragtyp;
            this.bearbeitungstyp = from.BearbeitungsTyp;
            this.faStatus = from.FAStatus;


            // A fresh list is filled so that later changes to either booking's resources do not
            // affect the other; each element must be an int or the foreach cast throws.
            this.involvedRessourcen = new ArrayList();
            foreach (int id in from.InvolvedRessourcen)
            {
                this.involvedRessourcen.Add(id);
            }
            this.DateVon = from.DateVon;
            this.DateBis = from.DateBis;
            this.labelbezeichnung = from.Labelbezeichnung;
            this.balkenbezeichnung = from.Balkenbezeichnung;
            this.ressourcenbelegungID = this.dbConn.InsertValues_ID("ressourcenbelegung",
                new Parameter("FeAuID", this.auftragID),
                new Parameter("PosID", this.posID),
                new Parameter("eBearbeitungstyp", this.bearbeitungstyp),
                new Parameter("efertigungsauftragtyp", this.fertigungsauftragtyp));
        }
        #endregion

        #region Öffentliche Methoden
        /// <summary>
        /// Builds both display texts in memory from the order and technology position; nothing is
        /// written until Save.
        /// </summary>
        public void BezeichnungBauen(Fertigungsauftrag auftrag, TechnologiePosition techPos)
        {
            string text = "";
            text += "Auftrag: " + auftrag.ToString() + "\n";
            // The position number comes from FertigungsauftragPosition.GetAGFAPNummer, called with
            // the technology position ID and this booking's order ID.
            text += "Auftragsposition: " + FertigungsauftragPosition.GetAGFAPNummer(techPos.ID, auftragID) + "\n";
            text += "Arbeitsgang: ";
            // For a setup booking the step line reads "Arbeitsgang: Rüsten für " followed by the
            // step name.
            if (this.bearbeitungstyp == Bearbeitungstyp.Rüst)
            {
                text += "Rüsten für ";
            }
            text += techPos.Arbeitsgang.Bezeichnung + "\n";
            text += "Auftragsmenge: " + auftrag.MengeGesamt + " " + auftrag.Technologie.Bezeichnung + "\n";
            // Only customer orders get a customer block: a blank line, then one line per
            // BelegZuordnung, and nothing is added when the collection is null.
            if (auftrag.Art == FertigungsauftragArt.Kundenauftrag)
            {
                text += "\n";
                if (auftrag.BelegZuordnungCollection != null)
                {
                    foreach (BelegZuordnung beleg in auftrag.BelegZuordnungCollection)
                    {
                        string MengenString = ", Menge: ";
                        // A missing quantity prints as 0, and the extra quantity appears only when
                        // it exists and its Wert is non-zero.
                        if (beleg.Menge != null)
                        {
                            MengenString += beleg.Menge;
                        }
                        else
                        {
                            MengenString += "0";
                        }
                        if (beleg.ZusatzMenge != null && beleg.ZusatzMenge.Wert != 0)
                        {
                            MengenString += ", Zusatzmenge: " + beleg.ZusatzMenge;
                        }
                        // The delivery date is printed with the dd.MM.yyyy pattern and ignores any
                        // time of day.
                        text += "Kunde: " + beleg.KundenBez + ", Beleg: " + beleg.BelegNummer + MengenString + ", Liefertermin: " + beleg.AngebotLieferFrist.Date.ToString("dd.MM.yyyy") + "\n";
                    }
                }
            }
            text += "\n";
            // The step quantity comes from Einplaner.MengeBestimmen with the position's PosID and
            // the order.
            text += "Menge AG: " + Einplaner.MengeBestimmen(techPos.PosID, auftrag);
            this.labelbezeichnung = text;
            // With an order text of "FA1" and a setup step named "Fräsen", the bar reads "FA1
            // Rüst: Fräsen"; for other types it reads "FA1 Fräsen".
            this.balkenbezeichnung = auftrag.ToString() + " ";
            if (this.bearbeitungstyp == Bearbeitungstyp.Rüst)
                this.balkenbezeichnung += "Rüst: ";
            this.balkenbezeichnung += techPos.Arbeitsgang.Bezeichnung;
        }

        /// <summary>
        /// Passes empty filter strings, so every booking in the table is loaded with its resources.
        /// </summary>
        public static ArrayList LoadRessourcenbelegung()
        {
            return Ressourcenbelegung.LoadRessourcenbelegung("", "");
        }

        /// <summary>
        /// Removes every booking row of the given orders in one statement and returns without a
        /// query for a null or empty array.
        /// </summary>
        public static void DeleteTerminierung(int[] faIDs)
        {
            if (faIDs == null || faIDs.Length == 0)
                return;
            // The ID list is joined by commas, so {3, 8} yields "DELETE FROM ressourcenbelegung
            // WHERE feauid IN(3,8)".
            string stmt = "DELETE FROM ressourcenbelegung WHERE feauid IN(" + faIDs[0];
            for (int i = 1; i < faIDs.Length; i++)
            {
                stmt += "," + faIDs[i];
            }
            User.Current.Datenbankverbindung.nonquery(stmt + ")");
        }

        /// <summary>
        /// Removes every booking row of one order, whatever its position or type.
        /// </summary>
        public static void DeleteTerminierung(int faID)
        {
            User.Current.Datenbankverbindung.nonquery(
                "DELETE FROM ressourcenbelegung WHERE feauid = " + faID);
        }

        /// <summary>
        /// Loads bookings ending at or after von, optionally limited by resource type and work
        /// area. The returned text goes into the shared loader as its whereClause, with the extra
        /// JOIN placed ahead of the WHERE.
        /// </summary>
        public static ArrayList LoadRessourcenbelegung(DateTime von, bool Arbeitskraft, bool Maschine, bool Werkzeug, int WerkbereichID)
        {
            string WhereClause = "WHERE rb.dateBis >=" + DbTools.DateTimeToDBValueApostr(von);
            string Join = "";

            // When no resource type is selected, an empty list is returned without any query.
            if (Arbeitskraft == false && Maschine == false && Werkzeug == false)
            {
                return new ArrayList();
            }

            // With all three types selected and no work area, no join is added and only the date
            // filter applies.
            if (Arbeitskraft != true || Maschine != true || Werkzeug != true || WerkbereichID > 0)
            {

                // This is an inner join on the resource link, so bookings without a matching
                // header are dropped. The merge pass reuses the same clause, so InvolvedRessourcen
                // then lists only headers that pass the filter.
                Join = "JOIN ressourcenheader rh ON rh.ressourcenheaderid = rz.ressourcenheaderid ";
                //Ressourcenheader Typid = Arbeitskraft:4, Maschine:3, Werkzeug:2


                if (WerkbereichID > 0)
                {
                    Join += "AND rh.werkbereichid = " + WerkbereichID + " ";
                }

                // Each branch tests one type combination. For example, Arbeitskraft and Maschine
                // without Werkzeug gives "typid != 2". All three together with a work area match
                // no branch, so only the work-area condition is added.
                if (Arbeitskraft == false && Maschine == false && Werkzeug == true)
                {
                    Join += "AND rh.typid = 2 ";
                }
                else if (Arbeitskraft == false && Maschine == true && Werkzeug == false)
                {
                    Join += "AND rh.typid = 3 ";
                }
                else if (Arbeitskraft == true && Maschine == false && Werkzeug == false)
                {
                    Join += "AND rh.typid = 4 ";
                }
                else if (Arbeitskraft == true && Maschine == true && Werkzeug == false)
                {
                    Join += "AND rh.typid != 2 ";
                }
                else if (Arbeitskraft == true && Maschine == false && Werkzeug == true)
                {
                    Join += "AND rh.typid != 3 ";
                }
                else if (Arbeitskraft == false && Maschine == true && Werkzeug == true)
                {
                    Join += "AND rh.typid != 4 ";
                }
            }
            return Ressourcenbelegung.LoadRessourcenbelegung(Join + WhereClause, "");
        }


        /// <summary>
        /// Loads every booking of one order, ordered by booking ID.
        /// </summary>
        public static ArrayList LoadRessourcenbelegung(int auftragID)
        {
            return Ressourcenbelegung.LoadRessourcenbelegung("WHERE rb.feauid = " + auftragID, "");
        }

        /// <summary>
        /// Removes a single link between one resource header and one booking; the booking row
        /// itself stays.
        /// </summary>
        public static void RessourcenzuordnungLöschen(int headerID, int belegungsID)
        {
            User.Current.Datenbankverbindung.nonquery(
                "DELETE FROM ressourcenzuordnung WHERE ressourcenheaderid=" + headerID + " AND ressourcenbelegungsid=" + belegungsID);
        }

        /// <summary>
        /// Looks up by type and position only, and returns the first ID the reader delivers or 0
        /// when nothing matches.
        /// </summary>
        public static int GetRessourcenbelegungsID(Bearbeitungstyp bearbeitungstyp, int techPosID)
        {
            using (DataReaderEx dre = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT ressourcenbelegungsid FROM ressourcenbelegung WHERE eBearbeitungstyp = "
                + (int)bearbeitungstyp + " AND posid = " + techPosID))
            {
                if (dre.Read())
                    return dre.GetInt32("ressourcenbelegungsid");
            }
            return 0;
        }

        /// <summary>
        /// Returns the colour of an arbitrary booking of the order, limited to one row, or white
        /// when the order has none.
        /// </summary>
        public static Color GetFarbe(int faid)
        {
            using (DataReaderEx dre = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT color FROM ressourcenbelegung WHERE FeAuID = " + faid + " LIMIT 1"))
            {
                if (dre.Read())
                {
                    return Color.FromArgb(dre.GetInt32("color"));
                }
            }
            return Color.White;
        }

        /// <summary>
        /// Returns the booking with the lowest ID among those matching, because the shared query
        /// sorts by ID, or null when none match.
        /// </summary>
        public static Ressourcenbelegung LoadRessourcenbelegung(Bearbeitungstyp bearbeitungstyp, int techPosID)
        {
            ArrayList list = Ressourcenbelegung.LoadRessourcenbelegung(
                "WHERE rb.eBearbeitungstyp = " + (int)bearbeitungstyp + " AND rb.posid = " + techPosID, "");
            if (list.Count == 0)
                return null;
            else
                return (Ressourcenbelegung)list[0];
        }

        /// <summary>
        /// Returns bookings that end at or after von and use any of the given resources, sorted by
        /// dateBis ascending. An empty resource list returns an empty list without touching the
        /// database.
        /// </summary>
        public static ArrayList LoadRessourcenBelegungFürZeitraumVWT(ArrayList involvedRessourcen, DateTime von)
        {
            if (involvedRessourcen.Count == 0)
                return new ArrayList();
            string ressourcen = "";
            for (int i = 0; i < involvedRessourcen.Count; i++)
            {
                int id = (int)involvedRessourcen[i];
                ressourcen += id;
                // A comma goes after every ID except the last, e.g. 5,7,9.
                if ((involvedRessourcen.Count - i) != 1)
                {
                    ressourcen += ",";
                }
            }

            // Both reads run in one transaction, which is committed on success; any exception
            // rolls it back and is rethrown unchanged.
            User.Current.Datenbankverbindung.BeginTransaction();
            try
            {
            // The IN condition goes into the ON clause of the left join, and the WHERE requires
            // the link IDs to match, so only bookings linked to a given header survive. The merge
            // pass does not get the IN condition, so each booking still lists all its headers.
            ArrayList list = Ressourcenbelegung.LoadRessourcenbelegung("WHERE rb.dateBis >=" + DbTools.DateTimeToDBValueApostr(von) + " " + "AND rb.ressourcenbelegungsid = rz.ressourcenbelegungsid ", "AND rz.RessourcenHeaderID IN (" + ressourcen + ")");
            ArrayList returnList = new ArrayList();

            // Indexes the loaded bookings by ID. The shared query groups by booking ID, so Add
            // never meets a duplicate key.
            Hashtable nl = new Hashtable();
            foreach (Ressourcenbelegung rb in list)
            {
                nl.Add(rb.ID, rb);
            }
            // This second query only supplies the dateBis order; IDs not found in the table give
            // null from the Hashtable indexer and are skipped.
            using (DataReaderEx dre = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT DISTINCT rb.ressourcenbelegungsid FROM ressourcenbelegung rb, ressourcenzuordnung rz "
                + "WHERE rb.dateBis >=" + DbTools.DateTimeToDBValueApostr(von) + " "
                + "AND rb.ressourcenbelegungsid = rz.ressourcenbelegungsid "
                + "AND rz.RessourcenHeaderID IN (" + ressourcen + ") ORDER BY rb.dateBis ASC"))
            {
                while (dre.Read())
                {
                    Ressourcenbelegung rb = (Ressourcenbelegung)nl[dre.GetInt32("ressourcenbelegungsid")];
                    if (rb != null)
                        returnList.Add(rb);
                }
            }
            User.Current.Datenbankverbindung.Commit();
            return returnList;
            }
            catch
            {
                User.Current.Datenbankverbindung.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Returns bookings that start at or before bis and use any of the given resources, newest
        /// start first. If auchVergangenheit is false, bookings must also start at or after the
        /// database's current time.
        /// </summary>
        public static ArrayList LoadRessourcenBelegungFürZeitraumRWT(ArrayList involvedRessourcen, DateTime bis, bool auchVergangenheit)
        {
            if (involvedRessourcen.Count == 0)
                return new ArrayList();
            // The time comes from the database connection, not the local clock; with
            // auchVergangenheit true the extra condition is empty.
            string abVon = auchVergangenheit ? "" : "AND rb.dateVon >=" + DbTools.DateTimeToDBValueApostr(User.Current.Datenbankverbindung.GetDateTime()) + " ";
            string ressourcen = "";
            for (int i = 0; i < involvedRessourcen.Count; i++)
            {
                int id = (int)involvedRessourcen[i];
                ressourcen += id;
                if ((involvedRessourcen.Count - i) != 1)
                {
                    ressourcen += ",";
                }
            }

            User.Current.Datenbankverbindung.BeginTransaction();
            try
            {
            // Same two-step pattern as the VWT loader, but it filters on dateVon and orders by
            // datevon descending in the second query.
            ArrayList list = Ressourcenbelegung.LoadRessourcenbelegung("WHERE rb.dateVon <=" + DbTools.DateTimeToDBValueApostr(bis) + " " + abVon + "AND rb.ressourcenbelegungsid = rz.ressourcenbelegungsid ", "AND rz.RessourcenHeaderID IN (" + ressourcen + ")");
            ArrayList returnList = new ArrayList();

            Hashtable nl = new Hashtable();
            foreach (Ressourcenbelegung rb in list)
            {
                nl.Add(rb.ID, rb);
            }
            using (DataReaderEx dre = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT DISTINCT rb.ressourcenbelegungsid FROM ressourcenbelegung rb, ressourcenzuordnung rz "
                + "WHERE rb.dateVon <=" + DbTools.DateTimeToDBValueApostr(bis) + " " + abVon
                + "AND rb.ressourcenbelegungsid = rz.ressourcenbelegungsid "
                + "AND rz.RessourcenHeaderID IN (" + ressourcen + ") ORDER BY rb.datevon DESC"))
            {
                while (dre.Read())
                {
                    Ressourcenbelegung rb = (Ressourcenbelegung)nl[dre.GetInt32("ressourcenbelegungsid")];
                    if (rb != null)
                        returnList.Add(rb);
                }
            }
            User.Current.Datenbankverbindung.Commit();
            return returnList;
            }
            catch
            {
                User.Current.Datenbankverbindung.Rollback();
                throw;
            }
        }
        #endregion

        #region Interne Methoden
        /// <summary>
        /// Shared query behind every loader: whereClause follows all the joins and must contain the
        /// WHERE, while inCondition is appended to the ON clause of the resource-link join. The
        /// result is sorted by booking ID, which the merge pass depends on.
        /// </summary>
        protected static ArrayList LoadRessourcenbelegung (string whereClause, string inCondition)
        {
            ArrayList list = new ArrayList();
            // The rbmax and rbmin self-joins over the same FeAuID supply the order-wide end and
            // start, and the delivery-date columns are minima over the order's linked items. GROUP
            // BY returns one row per booking.
            string stmt = "SELECT rb.ressourcenbelegungsID, rb.FeAuID, rb.PosID, rb.dateVon, rb.dateBis, rb.color, "
                        + "rb.aBezeichnung, rb.eBearbeitungstyp, MIN(bap.dateLieferfrist) AS dateLieferfrist1 , MIN(bap.dateFaellig2) AS dateLieferfrist2, fa.bFertigungsauftragTyp, "
                        + " rb.efertigungsauftragtyp, rb.aLabelBezeichnung, fa.eStatus, MAX(rbmax.dateBis) AS mdateBis, MIN(rbmin.dateVon) AS mdateVon "
                        + "FROM ressourcenbelegung rb LEFT JOIN ressourcenzuordnung rz ON "
                        + "rz.ressourcenbelegungsID = rb.ressourcenbelegungsID " + inCondition + " JOIN fertigungsauftrag fa ON rb.feauid = fa.auftragID LEFT JOIN FeAuftragBelegzuordnung fabz ON fabz.FeAuftragID = fa.AuftragID LEFT JOIN BestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = fabz.BestellungArtikelPositionenID "
                        + "JOIN ressourcenbelegung rbmax ON rb.feauid = rbmax.feauid "
                        + "JOIN ressourcenbelegung rbmin ON rb.feauid = rbmin.feauid "
                        + whereClause + " GROUP BY rb.ressourcenbelegungsID "
                        + "ORDER BY rb.ressourcenbelegungsID";
            using (DataReaderEx dre = User.Current.Datenbankverbindung.getResultReaderEx(stmt))
            {
                while (dre.Read())
                {
                    // The protected constructor sets only ID, colour and connection, and every
                    // other field is then assigned from the row.
                    Ressourcenbelegung belegung = new Ressourcenbelegung(dre.GetInt32("ressourcenbelegungsID"),
                        Color.FromArgb(dre.GetInt32("color")));
                    belegung.auftragID = dre.GetInt32("FeAuID");
                    belegung.posID = dre.GetInt32("PosID");
                    belegung.dateVon = dre.GetDateTime("dateVon");
                    belegung.dateBis = dre.GetDateTime("dateBis");
                    belegung.balkenbezeichnung = dre.GetString("aBezeichnung");
                    belegung.labelbezeichnung = dre.GetString("aLabelBezeichnung");
                    belegung.bearbeitungstyp = (Bearbeitungstyp)dre.GetInt32("eBearbeitungstyp");
                    belegung.fertigungsauftragtyp = (FertigungsauftragTyp)dre.GetInt32("efertigungsauftragtyp");
                    belegung.faStatus = FertigungsauftragStatus.GetByID(dre.GetInt32("eStatus"));
                    belegung.fa_dateVon = dre.GetDateTime("mdateVon");
                    belegung.fa_dateBis = dre.GetDateTime("mdateBis");
                    // When bFertigungsauftragTyp is 0, AngebotBis comes from dateLieferfrist1 and
                    // Liefertermin from dateLieferfrist2. Otherwise AngebotBis stays empty and
                    // Liefertermin takes dateLieferfrist1. NULL columns give the default DateTime.
                    if (dre.GetInt32("bFertigungsauftragTyp") == 0)
                    {
                        if (dre.IsDBNull("dateLieferfrist1"))
                        {
                            belegung.fa_angebotBis = new DateTime();
                        }
                        else
                        {
                            belegung.fa_angebotBis = dre.GetDateTime("dateLieferfrist1");
                        }
                        if (dre.IsDBNull("dateLieferfrist2"))
                        {
                            belegung.fa_liefertermin = new DateTime();
                        }
                        else
                        {
                            belegung.fa_liefertermin = dre.GetDateTime("dateLieferfrist2");
                        }
                    }
                    else
                    {
                        belegung.fa_angebotBis = new DateTime();
                        if (dre.IsDBNull("dateLieferfrist1"))
                        {
                            belegung.fa_liefertermin = new DateTime();
                        }
                        else
                        {
                            belegung.fa_liefertermin = dre.GetDateTime("dateLieferfrist1");
                        }
                    }
                    list.Add(belegung);

                }
            }
            // InvolvedRessourcen holen
            if (list.Count > 0)
            {
                // Reads the resource links for the same whereClause, sorted by booking ID, and
                // merges them into the ID-sorted list with one forward cursor instead of a lookup
                // per row.
                using (DataReaderEx iDre = User.Current.Datenbankverbindung.getResultReaderEx(
                    "SELECT rz.ressourcenheaderID, rz.ressourcenbelegungsID "
                    + "FROM ressourcenzuordnung rz JOIN ressourcenbelegung rb ON "
                    + "rz.ressourcenbelegungsID = rb.ressourcenbelegungsID " + whereClause + " ORDER BY rz.ressourcenbelegungsID"))
                {
                    int fromList = 0;
                    Ressourcenbelegung rb = (Ressourcenbelegung)list[fromList];
                    while (iDre.Read())
                    {
                        int currID = iDre.GetInt32("ressourcenbelegungsID");
                        // The cursor only moves forward. With bookings [4, 7, 9] and link rows 4,
                        // 4, 6, 7, 12: both 4s go to booking 4, 6 moves the cursor to 7 and is
                        // skipped, 7 is added, and 12 runs past 9, so the list is returned early.
                        while (rb.ID < currID)
                        {
                            if ((++fromList) >= list.Count)
                            {
                                return list;
                            }
                            rb = (Ressourcenbelegung)list[fromList];
                        }
                        // A link row whose booking is not in the list is skipped without moving
                        // the cursor.
                        if (rb.ID == currID)
                        {
                            rb.involvedRessourcen.Add(iDre.GetInt32("ressourcenheaderID"));
                        }
                    }
                }
            }
            return list;
        }
        #endregion

        #region Sonstiges
        /// <summary>
        /// Used by the shared loader to create instances without a database round trip; it leaves
        /// all fields other than ID, colour and connection at their defaults.
        /// </summary>
        protected Ressourcenbelegung(int ressourcenbelegungID, Color color)
        {
            this.color = color;
            this.dbConn = User.Current.Datenbankverbindung;
            this.ressourcenbelegungID = ressourcenbelegungID;
        }

        /// <summary>
        /// Loads an existing booking by ID and throws FenvitoRecordNotFoundException if no row
        /// exists. Load overwrites the FarbFactory colour with the stored one.
        /// </summary>
        public Ressourcenbelegung(int ressourcenbelegungID)
        {
            this.color = FarbFactory.CreateFarbe();
            this.dbConn = User.Current.Datenbankverbindung;
            this.ressourcenbelegungID = ressourcenbelegungID;
            this.Load();
        }

        /// <summary>
        /// Uses the same column mapping as the shared loader but for a single ID, then reloads the
        /// resource header IDs through a FenvitoDataTable.
        /// </summary>
        protected void Load()
        {
            string sql = "SELECT rb.FeAuID, rb.PosID, rb.dateVon, rb.dateBis, rb.color, " +
                         "rb.aBezeichnung, rb.eBearbeitungstyp, fa.bFertigungsauftragTyp, rb.efertigungsauftragtyp," +
                         "rb.aLabelBezeichnung, fa.eStatus, MAX(rbmax.dateBis) AS mdateBis, MIN(rbmin.dateVon) AS mdateVon , MIN(bap.dateLieferfrist) AS dateLieferfrist1, MIN(bap.dateFaellig2) AS dateLieferfrist2"
                         + " FROM ressourcenbelegung rb JOIN fertigungsauftrag fa ON rb.feauid = fa.auftragID LEFT JOIN FeAuftragBelegzuordnung fabz ON fabz.FeAuftragID = fa.AuftragID LEFT JOIN BestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = fabz.BestellungArtikelPositionenID "
                        + "JOIN ressourcenbelegung rbmax ON rb.feauid = rbmax.feauid "
                        + "JOIN ressourcenbelegung rbmin ON rb.feauid = rbmin.feauid "
                        + "WHERE rb.ressourcenbelegungsID = " + ressourcenbelegungID + " GROUP BY rb.ressourcenbelegungsID";
                   
            using (DataReaderEx dre = dbConn.getResultReaderEx(sql))
            {
                // When no row is found, the fields keep their previous values and the translated
                // exception is thrown.
                if (dre.Read() == false)
                    throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Die Ressourcenbelegung konnte nicht gefunden werden!"));

                this.auftragID = dre.GetInt32("FeAuID");
                this.posID = dre.GetInt32("PosID");
                this.dateVon = dre.GetDateTime("dateVon");
                this.dateBis = dre.GetDateTime("dateBis");
                this.color = Color.FromArgb(dre.GetInt32("color"));
                this.balkenbezeichnung = dre.GetString("aBezeichnung");
                this.labelbezeichnung = dre.GetString("aLabelBezeichnung");
                this.bearbeitungstyp = (Bearbeitungstyp)dre.GetInt32("eBearbeitungstyp");
                this.fertigungsauftragtyp = (FertigungsauftragTyp)dre.GetInt32("efertigungsauftragtyp");
                this.faStatus = FertigungsauftragStatus.GetByID(dre.GetInt32("eStatus"));
                this.fa_dateVon = dre.GetDateTime("mdateVon");
                this.fa_dateBis = dre.GetDateTime("mdateBis");
                // Same delivery-date rule as in the shared loader: type 0 fills both dates, and
                // other types fill only Liefertermin from dateLieferfrist1.
                if (dre.GetInt32("bFertigungsauftragTyp") == 0)
                {
                    if (dre.IsDBNull("dateLieferfrist1"))
                    {
                        this.fa_angebotBis = new DateTime();
                    }
                    else
                    {
                        this.fa_angebotBis = dre.GetDateTime("dateLieferfrist1");
                    }
                    if (dre.IsDBNull("dateLieferfrist2"))
                    {
                        this.fa_liefertermin = new DateTime();
                    }
                    else
                    {
                        this.fa_liefertermin = dre.GetDateTime("dateLieferfrist2");
                    }
                }
                else
                {
                    this.fa_angebotBis = new DateTime();
                    if (dre.IsDBNull("dateLieferfrist1"))
                    {
                        this.fa_liefertermin = new DateTime();
                    }
                    else
                    {
                        this.fa_liefertermin = dre.GetDateTime("dateLieferfrist1");
                    }
                }
            }
            sql = "SELECT ressourcenheaderID FROM ressourcenzuordnung WHERE ressourcenbelegungsID = " + this.ressourcenbelegungID;
            // The list is cleared first, so calling Load again, as Reject does, does not list IDs
            // twice.
            this.involvedRessourcen.Clear();
            FenvitoDataTable table = new FenvitoDataTable(this.dbConn, sql);
            while (table.EOF == false)
            {
                this.involvedRessourcen.Add(table.GetInt32("ressourcenheaderID"));
                table.Next();
            }
        }
        #endregion

        #region IDatensatz-Schnittstelle

        /// <summary>
        /// True only for bookings created by the inserting constructors, until a Save succeeds.
        /// </summary>
        public bool IsNew
        {
            get
            {
                return this.isnew;
            }
        }

        public bool Modified
        {
            get
            {
                return this.ismodified;
            }
        }

        /// <summary>
        /// Sets only the flag; nothing is written to the database.
        /// </summary>
        public void SetModified()
        {
            this.ismodified = true;
        }

        /// <summary>
        /// Clears the modified flag first. An existing booking is reloaded from the database, while
        /// a new one is deleted again, which undoes the insert made by its constructor.
        /// </summary>
        public void Reject()
        {
            this.ismodified = false;
            if (this.isnew == false)
                this.Load();
            else
                this.Delete();
        }

        /// <summary>
        /// Deletes every row with this order, position and type, not only one ID. On failure the
        /// transaction is rolled back and an ApplicationException carries the translated message
        /// with the original text.
        /// </summary>
        internal static void DeleteRB(int auftragID, int posID, Bearbeitungstyp bearbeitungstyp)
        {
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();

                User.Current.Datenbankverbindung.DeleteRow("ressourcenBelegung", "FeAUID = " + auftragID +
                    " AND PosID = " + posID + " AND eBearbeitungstyp = " + (int)bearbeitungstyp);

                User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen einer Ressourcenbelegung: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Removes by the same order, position and type key, so every row sharing that key is
        /// deleted.
        /// </summary>
        public void Delete()
        {
            DeleteRB(this.auftragID, this.posID, this.bearbeitungstyp);
        }

        /// <summary>
        /// Saves without forcing the resource links to be rewritten.
        /// </summary>
        public void Save()
        {
            this.Save(false);
        }

        /// <summary>
        /// Updates the row found by order, position and type, and then, for new bookings or when
        /// neueRessourcenBelegung is true, replaces the resource links, all in one transaction.
        /// </summary>
        public void Save(bool neueRessourcenBelegung)
        {
            try
            {
                this.dbConn.BeginTransaction();

                this.dbConn.UpdateValues("ressourcenBelegung", "FeAUID = " + this.auftragID + " AND PosID = "
                    + this.posID + " AND eBearbeitungstyp = " + (int)this.bearbeitungstyp,
                    new Parameter("dateVon", this.dateVon), new Parameter("dateBis", this.dateBis),
                    new Parameter("aBezeichnung", this.balkenbezeichnung), new Parameter("color", this.color.ToArgb()),
                    new Parameter("aLabelbezeichnung", this.labelbezeichnung));

                // For an existing booking forced to renew with resources [2, 5], all its links are
                // deleted and (ID, 2) and (ID, 5) are inserted; a new booking only gets the
                // inserts.
                if (this.isnew || neueRessourcenBelegung)
                {
                    if (isnew == false)
                        this.dbConn.nonquery("DELETE FROM ressourcenzuordnung WHERE ressourcenbelegungsID = " + this.ID);

                    foreach (int id in this.involvedRessourcen)
                        this.dbConn.InsertValues("ressourcenzuordnung"
                            , new Parameter("ressourcenbelegungsID", this.ressourcenbelegungID), new Parameter("ressourcenheaderID", id));
                }
                // The flags are cleared only after the commit, so a failed save leaves IsNew and
                // Modified unchanged and rolls back all writes.
                this.dbConn.Commit();
                this.ismodified = false;
                this.isnew = false;
            }
            catch (Exception ex)
            {
                this.dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern einer Ressourcenbelegung: {0}", ex.Message));
            }
        }
        #endregion

        #region Neu 08.09.2005
        /// <summary>
        /// Prüft, ob die übergebenen Ressourcenheader-Ids (ohne Doppelte) genau den Ressourcen
        /// dieser Ressourcenbelegung entsprechen.
        /// </summary>
        /// <param name="ids">Array mit Ressourcenheader-Ids.</param>
        /// <returns>True falls beide Mengen übereinstimmen, sonst False.</returns>
        public bool RessourcenHeaderIDsIdentisch(int[] ids)
        {
            if (ids == null)
                return false;

            ArrayList andere = new ArrayList();
            ArrayList meine = new ArrayList();

            foreach (int id in ids)
            {
                if (!andere.Contains(id))
                    andere.Add(id);
            }

            foreach (int id in this.InvolvedRessourcen)
            {
                if (!meine.Contains(id))
                    meine.Add(id);
            }

            // Duplicates are removed before this count check. For example, ids {5, 3, 5} against
            // resources [3, 5] both become [3, 5] after sorting, and the result is true.
            if (andere.Count != meine.Count)
                return false;

            andere.Sort();
            meine.Sort();

            for (int i = 0; i < andere.Count; i++)
            {
                if ((int)andere[i] != (int)meine[i])
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Reports whether another booking that shares at least one resource overlaps this window.
        /// A booking without resources never collides.
        /// </summary>
        public bool Kollidiert()
        {
            if (this.involvedRessourcen.Count == 0)
            {
                return false;
            }

            // Excludes this booking's own ID, so a saved booking never collides with itself.
            string Condition = "WHERE rb.ressourcenbelegungsid != " + this.ID + " AND rz.ressourcenheaderID IN ("
                                + (int)this.involvedRessourcen[0];

            for (int i = 1; i < this.involvedRessourcen.Count; ++i)
            {
                Condition += "," + (int)this.involvedRessourcen[i];
            }

            // The three cases are: the other booking covers the whole window, ends inside it, or
            // starts inside it. With this booking at 8:00–10:00, one at 10:00–12:00 matches none
            // of them, but one at 9:00–11:00 matches the third.
            Condition += ") AND ((rb.dateBis >= " + DbTools.DateTimeToDBValueApostr(this.DateBis) + " AND rb.dateVon <= " + DbTools.DateTimeToDBValueApostr(this.DateVon) + ") OR " +
                          "(rb.dateBis <= " + DbTools.DateTimeToDBValueApostr(this.DateBis) + " AND rb.dateBis > " + DbTools.DateTimeToDBValueApostr(this.DateVon) + ") OR " +
                          "(rb.dateVon < " + DbTools.DateTimeToDBValueApostr(this.DateBis) + " AND rb.dateVon >= " + DbTools.DateTimeToDBValueApostr(this.DateVon) + "))";

            // The condition is passed as the shared loader's whereClause, and a single returned
            // row is enough to report a collision.
            ArrayList list = Ressourcenbelegung.LoadRessourcenbelegung(Condition, "");

            if (list.Count == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Same overlap test for a window and resources given directly, but without excluding any
        /// booking ID, so a stored booking matches its own window.
        /// </summary>
        public static bool Kollidiert(DateTime DateVon, DateTime DateBis, ArrayList involvedRessourcen)
        {
            if (involvedRessourcen.Count == 0)
            {
                return false;
            }

            string Condition = "WHERE rz.ressourcenheaderID IN ("
                                + (int)involvedRessourcen[0];

            for (int i = 1; i < involvedRessourcen.Count; ++i)
            {
                Condition += "," + (int)involvedRessourcen[i];
            }

            Condition += ") AND ((rb.dateBis >= " + DbTools.DateTimeToDBValueApostr(DateBis) + " AND rb.dateVon <= " + DbTools.DateTimeToDBValueApostr(DateVon) + ") OR " +
                          "(rb.dateBis <= " + DbTools.DateTimeToDBValueApostr(DateBis) + " AND rb.dateBis > " + DbTools.DateTimeToDBValueApostr(DateVon) + ") OR " +
                          "(rb.dateVon < " + DbTools.DateTimeToDBValueApostr(DateBis) + " AND rb.dateVon >= " + DbTools.DateTimeToDBValueApostr(DateVon) + "))";

            ArrayList list = Ressourcenbelegung.LoadRessourcenbelegung(Condition, "");

            if (list.Count == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Wraps a single resource header ID in a list and runs the list-based check.
        /// </summary>
        public static bool Kollidiert(DateTime DateVon, DateTime DateBis, int ressourcenheaderID)
        {
            ArrayList involvedRessourcen = new ArrayList();
            involvedRessourcen.Add(ressourcenheaderID);
            return Kollidiert(DateVon, DateBis, involvedRessourcen);
        }
        #endregion

        /// <summary>
        /// Database key of the row, set from the insert or from the load; Save uses it for the
        /// resource links.
        /// </summary>
        public int ID
        {
            get
            {
                return this.ressourcenbelegungID;
            }
        }
    }
}
