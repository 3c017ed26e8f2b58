/*
 * Works with rows of the EntnahmeVorschlag table, each linking a variant ID, a storage place ID, a
 * position ID (FAPID), a quantity with unit, a material position and an optional lagerplanung
 * reservation. Instances come from three paths: the five-argument constructor inserts a row at
 * once, the ID constructor loads one through Load, and GetEntnahmevorschläge fills instances
 * directly from a WHERE clause. InArchiviertenEintragUmwandeln moves all proposals of a position
 * and their entnahmeeinlagerungzuo records into archive tables. EintragAusArchivWiederherstellen
 * rebuilds them as new Entnahmevorschlag and EntnahmeEinlagerungZuo objects; each of these two
 * methods runs in one transaction on the current user's connection.
 */
using System;
using System.Collections;
using Fenvito.Globalization;
using LagerModul;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using PPS.Planung.Technologien;
using PPS.Fertigungsaufträge.Lagerverwaltung;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert
{
	public class Entnahmevorschlag : IDatensatz, IDatabaseRow
	{
        /// <summary>
        /// These two quantities live only in memory: Load, GetEntnahmevorschläge and Save neither
        /// read nor write them.
        /// </summary>
        public WindowsControlLibrary.WertEinheit ZuEntnehmendeMenge { get { return zuEntnehmendeMenge; } set { zuEntnehmendeMenge = value; } }
        public WindowsControlLibrary.WertEinheit BereitsEntnommeneMenge { get { return bereitsEntnommeneMenge; } set { bereitsEntnommeneMenge = value; } }

		private DB_Connection dbConn;
		private bool isNew, isModified;
		/// <summary>
		/// reservID is used as a lagerplanungid by BenötigtBis and DeleteMitLagerplanung, and
		/// counts as set only when greater than 0.
		/// </summary>
		private int entnahmeID, varID, lagerPlatzID, matPosID, reservID, fapID;
		private WertEinheit menge, zuEntnehmendeMenge, bereitsEntnommeneMenge;
        /// <summary>
        /// DateTime.MinValue means the date has not been fetched yet; BenötigtBis fills it on
        /// demand.
        /// </summary>
        private DateTime benötigtBis = DateTime.MinValue;

		/// <summary>
		/// Unlike the ID constructor, this writes the row immediately, without a reservID, and
		/// keeps the generated key. isNew stays true, so a later Reject deletes that row rather
		/// than reloading it.
		/// </summary>
		public Entnahmevorschlag(int varID, int lagerPlatzID, int fapID, WertEinheit menge, int matPosID)
		{
			dbConn = User.Current.Datenbankverbindung;
			isNew = true;
			isModified = true;
			this.varID = varID;			
			this.lagerPlatzID = lagerPlatzID;			
			this.fapID = fapID;			
			this.matPosID = matPosID;			
			this.menge = menge;
			// The same WertEinheit is passed to both fpMenge and fpMengeWE, once as a
			// WertParameter and once as an EinheitParameter.
			this.entnahmeID = dbConn.InsertValues_ID("Entnahmevorschlag", 
				new Parameter("VARID", this.varID),
				new Parameter("lagerPlatzID", this.lagerPlatzID),
				new Parameter("FAPID", this.fapID),
				new WertParameter("fpMenge", this.menge),
				new EinheitParameter("fpMengeWE", this.menge),
				new Parameter("matPosID", this.matPosID));
		}
		
		/// <summary>
		/// Load throws FenvitoRecordNotFoundException when no row has this ID; isNew and isModified
		/// stay false.
		/// </summary>
		public Entnahmevorschlag(int entnahmeID){
			dbConn = User.Current.Datenbankverbindung;
			this.entnahmeID = entnahmeID;
			this.Load();
		}

        public int MatPosID { get { return matPosID; } }
        /// <summary>
        /// Searches MaterialCollection first and BaugruppenCollection second for the entry whose
        /// MatZuOrdnungID equals matPosID, returning the first match or null. If both lists held
        /// the same ID, the material entry would win.
        /// </summary>
        public MatZuordnungBase GetMatBgPos(TechnologiePosition techPos)
        {
            foreach (MaterialPosition mPos in techPos.MaterialCollection)
                if (mPos.MatZuOrdnungID == this.MatPosID)
                    return mPos;
            foreach (BaugruppenPosition bgPos in techPos.BaugruppenCollection)
                if (bgPos.MatZuOrdnungID == this.MatPosID)
                    return bgPos;

            return null;
        }

		#region properties
		public int EntnahmeID{get{return entnahmeID;}}
		public int VarID{get{return varID;}}
		/// <summary>
		/// The LagerPlatzID, Menge and ReservID setters do not set isModified. Save writes Menge
		/// and reservID but not LagerPlatzID.
		/// </summary>
		public int LagerPlatzID{get{return lagerPlatzID; } set { lagerPlatzID = value; } }
        public int FapID { get { return fapID; } }
		public WertEinheit Menge{get{return menge;} set { menge = value; }}
        public int ReservID 
        { 
            get { return reservID; } 
            set 
            { 
                reservID = value; 

            }
        }
        /// <summary>
        /// Gives direct access to the cached date without any query; setting any value other than
        /// MinValue stops BenötigtBis from querying.
        /// </summary>
        public DateTime BenötigtBis_NONDB { get { return benötigtBis; } set { this.benötigtBis = value; } }
        /// <summary>
        /// Queries lagerplanung only while the cache is MinValue and reservID &gt; 0. Any exception
        /// is swallowed and leaves MinValue, so the next read tries again. Example: with reservID
        /// 42 and no cached date, the first read selects dateTermin for lagerplanungid 42 and later
        /// reads return the stored value.
        /// </summary>
        public DateTime BenötigtBis { 
            get 
            { 
                if (benötigtBis == DateTime.MinValue && reservID > 0) 
                {
                    try
                    {
                        using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT dateTermin FROM lagerplanung WHERE lagerplanungid=" + reservID))
                            if (reader.Read())
                                benötigtBis = reader.GetDateTime("dateTermin");
                    }
                    catch{}
                }
                return benötigtBis; 
            } 
        }
		#endregion

		#region load,delete,save,...

		/// <summary>
		/// Refreshes every database-backed field of an existing row but leaves isNew and isModified
		/// untouched; Reject clears isModified itself before calling this.
		/// </summary>
		private void Load(){			
			string query = "SELECT VARID, lagerPlatzID, FAPID, fpMenge, fpMengeWE, matPosID, reservID FROM EntnahmeVorschlag WHERE " +
				"EntnahmeVorschlagID = " + entnahmeID;
			using (IDataReaderEx r = dbConn.getResultReaderEx(query, null))
			{
				if (r.Read()){
					varID		= r.GetInt32("VARID");
					lagerPlatzID= r.GetInt32("lagerPlatzID");
					fapID		= r.GetInt32("FAPID");
					menge		= WE.GetWertEinheit(r, "fpMenge");
                    reservID = r.GetNullsafeInt("reservID");
                    matPosID = r.GetNullsafeInt("matPosID");
				}
				else
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Der Materialentnahmevorschlag konnte nicht gefunden werden!")); 
			}
		}

        /// <summary>
        /// Lets GetEntnahmevorschläge build instances field by field, without the insert of the
        /// public constructor or the per-row query of the ID constructor.
        /// </summary>
        private Entnahmevorschlag() { }
        /// <summary>
        /// whereCondition is appended verbatim after WHERE, so the caller must pass a complete
        /// condition. Each matching row becomes one instance with isNew and isModified false, and
        /// no match gives an empty list.
        /// </summary>
        internal static ArrayList GetEntnahmevorschläge(string whereCondition)
        {
            ArrayList entnahmeVorschläge = new ArrayList();
            string query = "SELECT EntnahmeVorschlagID, VARID, lagerPlatzID, FAPID, fpMenge, fpMengeWE, matPosID, reservID FROM EntnahmeVorschlag WHERE " +
                whereCondition;
            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(query, null))
            {
                while (r.Read())
                {
                    Entnahmevorschlag entn = new Entnahmevorschlag();
                    entn.dbConn = User.Current.Datenbankverbindung;
                    entn.entnahmeID = r.GetInt32("EntnahmeVorschlagID");
                    entn.varID = r.GetInt32("VARID");
                    entn.lagerPlatzID = r.GetInt32("lagerPlatzID");
                    entn.fapID = r.GetInt32("FAPID");
                    entn.menge = WE.GetWertEinheit(r, "fpMenge");
                    entn.reservID = r.GetNullsafeInt("reservID");
                    entn.matPosID = r.GetNullsafeInt("matPosID");
                    entnahmeVorschläge.Add(entn);
                }
                r.Close();
            }
            return entnahmeVorschläge;
        }

        /// <summary>
        /// Copies the position's proposals into entnahmevorschlagarchiv together with their article
        /// description. It then copies the position's entnahmeeinlagerungzuo rows into
        /// entnahmeeinlagerungzuoarchiv and deletes the originals. Any exception rolls everything
        /// back and returns false. The order is required because the second query joins
        /// entnahmeVorschlagArchiv to find each record's new archive ID, so those archive rows must
        /// already exist.
        /// </summary>
        public static bool InArchiviertenEintragUmwandeln(int FapID)
        {
            bool hatDaten = false;
            bool hatArchivZuo = false;

            User.Current.Datenbankverbindung.BeginTransaction();
            try
            {
                // ins Archiv kopieren
                using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(@"SELECT t.aArtikelbezeichnung, e.* FROM techposmatzuordnung t 
                                                                                                    JOIN entnahmevorschlag e ON e.MatPosID = t.techposmatzuordnungid AND e.fapid = " + FapID))
                {
                    // Only proposals whose MatPosID matches a techposmatzuordnung row are returned
                    // by the join above and copied here.
                    while (r.Read())
                    {
                        User.Current.Datenbankverbindung.InsertValues_ID("entnahmevorschlagarchiv",
                                    new Parameter("EntnahmeVorschlagID",r.GetInt32("EntnahmeVorschlagID")),
                                    new Parameter("VARID", r.GetInt32("VARID")),
                                    new Parameter("lagerPlatzID", r.GetInt32("lagerPlatzID")),
                                    new Parameter("FAPID", FapID),
                                    new Parameter("fpMenge", r.GetDecimal("fpMenge")),
                                    new Parameter("fpMengeWE", DB_Connection.NullsafeInt(r.GetNullsafeInt("fpMengeWE"))),
                                    new Parameter("aBezeichnung", r.GetString("aArtikelbezeichnung")));
                        hatDaten = true;
                    }
                }
                // archivieren der Erfassungen
                using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(@"SELECT e.*, eva.entnahmevorschlagarchivID AS evaArchivID FROM entnahmeeinlagerungzuo e 
                                                         JOIN entnahmeVorschlagArchiv eva ON eva.EntnahmeVorschlagID = e.EntnahmeVorschlagID WHERE e.positionid = " + FapID +
                                                         @" UNION SELECT e.*, NULL AS evaArchivID FROM entnahmeeinlagerungzuo e WHERE e.positionid = " + FapID +
                                                         @" AND e.EntnahmeVorschlagID IS NULL"))
                {
                    while (r.Read())
                    {
                        // GetDateTime is only called on non-NULL columns; a NULL date is passed on
                        // as a null parameter.
                        Parameter evaDate = r.IsDBNull("dateEintrag") ? new Parameter("dateEintrag", null) : new Parameter("dateEintrag", r.GetDateTime("dateEintrag"));
                        Parameter dhlDate = r.IsDBNull("dateHerstellung") ? new Parameter("dateHerstellung", null) : new Parameter("dateHerstellung", r.GetDateTime("dateHerstellung"));

                        User.Current.Datenbankverbindung.InsertValues_ID("entnahmeeinlagerungzuoarchiv",
                                    new Parameter("PositionID", FapID),
                                    new Parameter("MaterialentnahmescheinID", DB_Connection.NullsafeInt(r.GetNullsafeInt("MaterialentnahmescheinID"))),
                                    new Parameter("bEntnahme", r.GetInt16("bEntnahme")),
                                    new Parameter("bDurchgefuehrt", r.GetInt16("bDurchgefuehrt")),
                                    new Parameter("aSeriennummer", r.GetString("aSeriennummer")),
                                    new Parameter("aChargennummer", r.GetString("aChargennummer")),
                                    new Parameter("fpMenge", r.GetDecimal("fpMenge")),
                                    new Parameter("fpMengeWE", DB_Connection.NullsafeInt(r.GetNullsafeInt("fpMengeWE"))),
                                    evaDate,
                                    new Parameter("EntnahmeVorschlagArchivID", DB_Connection.NullsafeInt(r.GetNullsafeInt("evaArchivID"))),
                                    new Parameter("LagerplatzID", r.GetInt32("LagerplatzID")),
                                    dhlDate,
                                    new Parameter("aBearbeiter", r.GetString("aBearbeiter")),
                                    new Parameter("LagerEinzelobjektID", DB_Connection.NullsafeInt(r.GetNullsafeInt("LagerEinzelobjektID"))),
                                    new Parameter("aReststuecknummer", r.GetString("aReststuecknummer")));
                        hatArchivZuo = true;
                    }
                }

                // aus alten Tabellen löschen
                if (hatDaten)
                    User.Current.Datenbankverbindung.DeleteMultipleRows("entnahmevorschlag", "fapid =" + FapID);
                // Both deletes run only if something was copied. A position without any rows still
                // commits and returns true.
                if (hatArchivZuo)
                    User.Current.Datenbankverbindung.DeleteMultipleRows("entnahmeeinlagerungzuo", "positionid =" + FapID);

                User.Current.Datenbankverbindung.Commit();
                
            }
            catch (Exception)
            {
                User.Current.Datenbankverbindung.Rollback();
                return false;
            }
            return true;

        }

        /// <summary>
        /// Restores the archived proposals of Fap that match the techposmatzuordnung tmpzID as new
        /// rows with new IDs, and records each archive ID with its new proposal ID. It then
        /// restores the position's archived records, relinks them to the new proposals, and deletes
        /// the archive rows that were used. Any exception rolls back and returns false.
        /// isTechnologie decides how a proposal's variant is matched to tmpzID: through the
        /// technology whose number equals the variant's article number, or directly through
        /// tpmz.variantenid.
        /// </summary>
        public static bool EintragAusArchivWiederherstellen(FertigungsauftragPosition Fap, int tmpzID, bool isTechnologie, Einheit einheit)
        {
            User.Current.Datenbankverbindung.BeginTransaction();
            try
            {
                string query;
                if (isTechnologie)
                    query = @"SELECT * FROM entnahmevorschlagarchiv e 
                                JOIN techposmatzuordnung tpmz ON tpmz.techposmatzuordnungID = " + tmpzID + " AND e.fapid = " + Fap.ID + " JOIN varianten v ON v.variantenid = e.varid " +
                                "JOIN technologie t ON t.atechnologienummer = v.aartikelnummer " +
                                "AND t.technologieID = tpmz.technologieID";
                else
                    query = @"SELECT * FROM entnahmevorschlagarchiv e 
                                JOIN techposmatzuordnung tpmz ON tpmz.techposmatzuordnungID = " + tmpzID + " AND tpmz.variantenid = e.varid AND e.fapid = " + Fap.ID;

                Hashtable abgehakteVorschlaege = new Hashtable();
                ArrayList abgehakteZuo = new ArrayList();
                using (IDataReaderEx readerEV = User.Current.Datenbankverbindung.getResultReaderEx(query))
                {
                    while (readerEV.Read())
                    {
                        // If the stored quantity cannot be built or its unit category differs from
                        // einheit, the raw number is reused with einheit and no conversion.
                        // Example: an archived 5 in another category becomes 5 of einheit.
                        WertEinheit menge = WE.GetWertEinheit(readerEV, "fpMenge");
                        if (menge == null || menge.AktEinheit.Kategorie != einheit.Kategorie)
                            menge = new WertEinheit(readerEV.GetDecimal("fpMenge"), einheit);

                        // tmpzID becomes the new proposal's matPosID, and the constructor inserts
                        // the row inside the open transaction.
                        Entnahmevorschlag entn =
                            new Entnahmevorschlag(readerEV.GetInt32("VARID"),
                                                  readerEV.GetInt32("lagerPlatzID"),
                                                  Fap.ID,
                                                  menge,
                                                  tmpzID);
                        // Hashtable.Add throws on a duplicate archive ID, and the catch then rolls
                        // back the whole restore.
                        abgehakteVorschlaege.Add(readerEV.GetInt32("entnahmevorschlagarchivid"), entn.ID);
                    }
                }

                // Every archived record of the position is read, whatever its tmpzID.
                using (IDataReaderEx readerEZ = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM entnahmeeinlagerungzuoarchiv e WHERE e.positionid = " + Fap.ID))
                {
                    while (readerEZ.Read())
                    {
                        WertEinheit menge = WE.GetWertEinheit(readerEZ, "fpMenge");
                        if (menge == null || menge.AktEinheit.Kategorie != einheit.Kategorie)
                            menge = new WertEinheit(readerEZ.GetDecimal("fpMenge"), einheit);

                        EntnahmeEinlagerungZuo entn =
                            new EntnahmeEinlagerungZuo(Fap,
                                                        Fap.AuftragID,
                                                        readerEZ.GetInt32("lagerPlatzID"),
                                                        menge,
                                                        readerEZ.GetNullsafeInt("MaterialentnahmescheinID"));
                        // A record tied to an archived proposal that was not restored in this call
                        // is skipped and stays in the archive. A record without a proposal is
                        // restored with no link.
                        if (!readerEZ.IsDBNull("entnahmevorschlagarchivID"))
                            if (abgehakteVorschlaege.ContainsKey(readerEZ.GetInt32("entnahmevorschlagarchivID")))
                                entn.EntnahmeVorschlagID = (int)abgehakteVorschlaege[readerEZ.GetInt32("entnahmevorschlagarchivID")];
                            else
                                continue;
                        entn.WurdeDurchgeführt = readerEZ.GetInt16("bDurchgefuehrt") == 1;
                        entn.IstEntnahme = readerEZ.GetInt16("bEntnahme") == 1;
                        entn.Serial = readerEZ.GetString("aSeriennummer");
                        entn.Charge = readerEZ.GetString("aChargennummer");
                        entn.Reststücknummer = readerEZ.GetString("aReststuecknummer");
                        entn.Bearbeiter = readerEZ.GetString("aBearbeiter");
                        if (!readerEZ.IsDBNull("LagerEinzelobjektID"))
                            entn.LagerEinzelobjektID = readerEZ.GetInt32("LagerEinzelobjektID");
                        if (!readerEZ.IsDBNull("dateHerstellung"))
                            entn.HerstellungsDatum = new FenvitoDate(readerEZ.GetDateTime("dateHerstellung"));
                        if (!readerEZ.IsDBNull("dateEintrag"))
                            entn.Eintrag = new FenvitoDate(readerEZ.GetDateTime("dateEintrag"));
                        entn.Save();
                        // Only saved records are collected, so skipped ones are not deleted from
                        // the archive.
                        abgehakteZuo.Add(readerEZ.GetInt32("zuoarchivid"));
                    }
                }

                // aus Archivtabellen löschen
                if (abgehakteZuo.Count > 0)
                {
                    // The count check guarantees at least one ID. For example, IDs 7, 9 and 12
                    // give IN (7,9,12).
                    string deleteZuo = "DELETE FROM entnahmeeinlagerungzuoarchiv WHERE zuoarchivid IN (" + (int)abgehakteZuo[0];
                    for (int i = 1; i < abgehakteZuo.Count; i++)
                        deleteZuo += "," + (int)abgehakteZuo[i];
                    User.Current.Datenbankverbindung.nonquery(deleteZuo + ")", new Parameter[0]);
                }
                if (abgehakteVorschlaege.Count > 0)
                {
                    // The leading 0 lets every key be prefixed with a comma; keys 3 and 8 give IN
                    // (0,3,8) or IN (0,8,3), depending on the Hashtable's order.
                    string deleteVorschlaege = "DELETE FROM entnahmevorschlagarchiv WHERE entnahmevorschlagarchivid IN (0";
                    foreach (DictionaryEntry entry in abgehakteVorschlaege)
                        deleteVorschlaege += "," + (int)entry.Key;
                    User.Current.Datenbankverbindung.nonquery(deleteVorschlaege + ")", new Parameter[0]);
                }

                User.Current.Datenbankverbindung.Commit();

            }
            catch
            {
                User.Current.Datenbankverbindung.Rollback();
                return false;
            }
            return true;
        }

		#endregion

		#region current impl of IDatensatz
		public bool IsNew{get{ return isNew;	}}
		public bool Modified{get{return isModified;}}
		public void SetModified(){isModified = true;}
		/// <summary>
		/// A stored instance reloads its fields from the database. An instance still marked new has
		/// its row deleted, because the insert constructor has already written it.
		/// </summary>
		public void Reject(){
			isModified = false;
			if (!isNew)	this.Load();
			else		this.Delete();
		}
		#endregion

		#region public methods
				
		/// <summary>
		/// Deletes the linked lagerplanung row first when reservID &gt; 0 and calls
		/// Lagerplanung.UpdateLagervariante for the variant, then deletes the proposal row, all in
		/// one transaction. Any failure rolls back and is rethrown as ApplicationException carrying
		/// the original message.
		/// </summary>
		public void DeleteMitLagerplanung(){
			try{
				dbConn.BeginTransaction();
				
				//vorhandene Lagerplanung auch löschen
				if (reservID > 0)
				{
					dbConn.DeleteRow("Lagerplanung", "lagerplanungid = " + reservID);
                    LagerModul.Lagerplanung.UpdateLagervariante(this.varID);
				}

				dbConn.DeleteRow("EntnahmeVorschlag", "EntnahmeVorschlagID = " + entnahmeID);
				dbConn.Commit();
			}
			catch(Exception ex){
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen eines Materialentnahmevorschlages: {0}", ex.Message));
			}			
		}
	
		/// <summary>
		/// Removes only the proposal row; a lagerplanung row referenced by reservID is kept.
		/// </summary>
		public void Delete(){
			try{
				dbConn.BeginTransaction();

				dbConn.DeleteRow("EntnahmeVorschlag", "EntnahmeVorschlagID = " + entnahmeID);
				dbConn.Commit();
			}
			catch(Exception ex){
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen eines Materialentnahmevorschlages: {0}", ex.Message));
			}
		}
	
		/// <summary>
		/// A reservation is required: with reservID 0 an exception is raised before any transaction
		/// starts and reaches the caller as ApplicationException. After a successful update both
		/// flags are cleared, so a later Reject reloads instead of deleting.
		/// </summary>
		public void Save(){
			try{
				if (reservID == 0) throw new Exception("");

				dbConn.BeginTransaction();
				
				//Aktualisierung
				dbConn.UpdateValues("EntnahmeVorschlag", "EntnahmeVorschlagID = " + entnahmeID,
					new WertParameter("fpMenge", this.Menge),
					new EinheitParameter("fpMengeWE", this.Menge),
					new Parameter("reservID", this.reservID));
				
				dbConn.Commit();
				isModified = false;
				isNew = false;
			}
			catch(Exception ex){
				dbConn.Rollback();
				throw new ApplicationException("Fehler beim Speichern eines Materialentnahmevorschlages: " + ex.Message);	
			}
		}
		/// <summary>
		/// Same value as EntnahmeID; the restore code uses it as the new proposal ID stored against
		/// each archive ID.
		/// </summary>
		public int ID { get { return this.entnahmeID; } }
		#endregion

	}
}
