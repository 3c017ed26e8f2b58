/*
 * Holds one position of a Grobplanung record and keeps it in step with the GrobplanungPositionen
 * table and its dependency table GrobplanungAbhaengigePositionen. A new position comes from the
 * constructor taking a TechnologiePosition, which inserts a placeholder row at once and keeps the
 * generated PosID. An existing position is read back by PosID through Load. Callers then set dates
 * and dependencies through the properties and persist them with Save, which updates that row and
 * rewrites the dependency rows in one transaction. Reject and the IsNew/Modified flags serve the
 * ILockableDatensatz contract, while the edit-mode members always report that no edit mode is
 * active.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using PPS.Planung.Technologien;
using Fenvito.Globalization;

namespace PPS.Planung.Kapazitätsplanung
{
	/// <summary>
	/// Summary description for GrobplanungPosition.
	/// </summary>
    public class GrobplanungPosition : ILockableDatensatz
	{
		#region Klassen-Variablen
        // Referenzen
        private User user;
        private DB_Connection dbConn;

        // Flags
        private bool isnew;
        private bool ismodified;

		private int posID;
        private int posNr;
		private int grplID;
        private int techPosID;
        private DateTime dateStart;
        private DateTime dateEnde;
        private DateTime dateRZEnde;
        private DateTime dateDZStart;       // Der Start der DZ

        // hier ist die Liste der für diese Position geplanten Unterbrechungen
        private ArrayList unterbrechungen = new ArrayList();

        /// <summary>
        /// Only the constructor that takes a TechnologiePosition sets this; Load fills techPosID
        /// and the component texts but leaves this reference null.
        /// </summary>
        private TechnologiePosition techPos;

        /// <summary>
        /// Holds the TechPosIDs this position depends on, as boxed ints; Save casts each element to
        /// int while writing one GrobplanungAbhaengigePositionen row per entry, so the list must
        /// contain ints only.
        /// </summary>
        private ArrayList bedingungspositionen = new ArrayList();

        private int techPosKomponentenID;
        private string techPosKomponentenBez = "";
        private string techPosKomponentenNr = "";

        /// <summary>
        /// The draw object, resources, shift capacity builders and interruptions are kept in memory
        /// only: neither Load nor Save reads or writes them.
        /// </summary>
        private DrawObject drawObject;

		private ArrayList ressourcen = new ArrayList();

        private SchichtKapazitätBuilder skb_einrichten;
        private SchichtKapazitätBuilder skb_bearbeiten;

        #endregion

        #region Eigenschaften
        public int TechPosKomponentenID
        {
            get { return techPosKomponentenID; }
            set { techPosKomponentenID = value; }
        } // public int TechPosKomponentenID

        public System.Collections.ArrayList Ressourcen
        {
            get { return ressourcen; }
            set { ressourcen = value; }
        } // public System.Collections.ArrayList Ressourcen

        public SchichtKapazitätBuilder SKB_Einrichten
        {
            get { return skb_einrichten; }
            set { skb_einrichten = value; }
        } // public SchichtKapazitätBuilder SKB_Einrichten lesen/schreiben

        public SchichtKapazitätBuilder SKB_Bearbeiten
        {
            get { return skb_bearbeiten; }
            set { skb_bearbeiten = value; }
        } // public SchichtKapazitätBuilder SKB_Bearbeiten lesen/schreiben

        public ArrayList Unterbrechungen
        {
            get { return unterbrechungen; }
        } // public ArrayList Unterbrechungen

        public string TechPosKomponentenNr
        {
            get { return techPosKomponentenNr; }
            set { techPosKomponentenNr = value; }
        } // public string TechPosKomponentenNr

        public string TechPosKomponentenBez
        {
            get { return techPosKomponentenBez; }
            set { techPosKomponentenBez = value; }
        } // public string TechPosKomponentenBez

        /// <summary>
        /// Write-only; Save stores the value and Load fills the field from the stored row.
        /// </summary>
        public int PosNr
        {
            set { posNr = value; }
        } // public int PosNr

        public DrawObject DrawObject
        {
            get { return drawObject; }
            set { drawObject = value; }
        } // public DrawObject DrawObject

        public ArrayList Bedingungspositionen
        {
            get { return bedingungspositionen; }
            set { bedingungspositionen = value; }
        } // public ArrayList Bedingungspositionen

        // für das Tooltip"Hovern" im FABlock
        public string ToolTipText
        {
            get
            {
                // The three dates use DateTime.ToString, so a position that has not been given
                // dates shows DateTime.MinValue, the default of an unset DateTime field.
                return techPosKomponentenBez +
                        "\nStart: " + Start + "\nEnde: " + Ende +
                        "\nDZStart: " + DZStart;
            } // get
        } // public string ToolTipText

        public TechnologiePosition TechPos
        {
            get { return techPos; }
            set { techPos = value; }
        } // public TechnologiePosition TechPos

        public int TechPosID
        {
            get { return techPosID; }
            set { techPosID = value; }
        } // public int TechPosID

        public DateTime Start
        {
            get { return dateStart; }
            set { dateStart = value; }
        } // public DateTime Start

        public DateTime Ende
        {
            get { return dateEnde; }
            set { dateEnde = value; }
        } // public DateTime Ende

        public DateTime RZEnde
        {
            get { return dateRZEnde; }
            set { dateRZEnde = value; }
        } // public DateTime RZEnde

        public DateTime DZStart
        {
            get { return dateDZStart; }
            set { dateDZStart = value; }
        } // public DateTime DZStart
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Creates a new position and inserts its row immediately, with PosNr 0 and
        /// DateTime.MinValue for every date, so the object has a real PosID before Save and Save
        /// only has to update. tp and its Arbeitsgang must not be null. Both flags start true.
        /// </summary>
        public GrobplanungPosition(int GrPlID, TechnologiePosition tp)
		{
            user = Benutzerverwaltung.User.Current;
            dbConn = user.Datenbankverbindung;

			isnew = true;
			ismodified = true;
			grplID = GrPlID;
            TechPosID = tp.PosID;
            this.TechPosKomponentenBez = tp.Arbeitsgang.Bezeichnung;
            this.TechPosKomponentenNr = tp.Arbeitsgang.Nummer;
            this.TechPosKomponentenID = tp.KomponentID;
            this.TechPos = tp;

			// InsertValues_ID returns the generated key; this insert runs outside any transaction,
			// and if it throws, the constructor throws as well.
			posID = dbConn.InsertValues_ID("GrobplanungPositionen", 
                                                new Parameter("PosNr", 0), 
                                                new Parameter("GrPlID", grplID), 
                                                new Parameter("techPosID", techPosID), 
                                                new Parameter("dateStart", DateTime.MinValue), 
                                                new Parameter("dateEnde", DateTime.MinValue), 
                                                new Parameter("dateRZEnde", DateTime.MinValue), 
                                                new Parameter("dateDZStart", DateTime.MinValue), 
                                                new Parameter("techPosKomponentenID", this.TechPosKomponentenID));

		}

		/// <summary>
		/// Opens an existing position by its PosID and loads it at once; IsNew and Modified keep
		/// their default false.
		/// </summary>
		public GrobplanungPosition(int posID, bool temp)
		{
            user = Benutzerverwaltung.User.Current;
            dbConn = user.Datenbankverbindung;
			this.posID = posID;
            Load();
		}
        #endregion

        #region private Methoden
        /// <summary>
        /// Reads in three steps: the position row, then the work-step number and name through
        /// techPosition joined to arbeitsgang, then the dependency list.
        /// </summary>
        private void Load()
		{
            string sql = "SELECT PosNr, GrPlID, techPosID, dateStart, dateEnde, dateRZEnde, dateDZStart, techPosKomponentenID " +
							" FROM GrobplanungPositionen WHERE PosID = " + posID;

            using (DataReaderEx reader = dbConn.getResultReaderEx(sql, null))
            {
                // An unknown PosID throws FenvitoRecordNotFoundException instead of leaving the
                // fields at their defaults.
                if (!reader.Read())
                    throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Die Grobplanungposition konnte nicht gefunden werden!"));

                posNr = reader.GetInt32("PosNr");
                grplID = reader.GetInt32("GrPlID");
                techPosID = reader.GetInt32("techPosID");
                dateStart = reader.GetDateTime("dateStart");
                dateEnde = reader.GetDateTime("dateEnde");
                dateRZEnde = reader.GetDateTime("dateRZEnde");
                dateDZStart = reader.GetDateTime("dateDZStart");
                this.techPosKomponentenID = reader.GetInt32("techPosKomponentenID");
            }

			sql = "SELECT ag.aBezeichnung, ag.aArbeitsgangNummer FROM techPosition tp, arbeitsgang ag " +
					" WHERE tp.komponentID = ag.arbeitsgangID AND tp.positionID = " + techPosID;
			FenvitoDataTable dtA = new FenvitoDataTable(dbConn, sql);
			// With no matching work step, number and name keep their current values, which are
			// empty strings on a freshly loaded object.
			if (!dtA.EOF) 
			{
				techPosKomponentenNr = dtA.GetString("aArbeitsgangNummer");
				techPosKomponentenBez = dtA.GetString("aBezeichnung");	
			}

            sql = "SELECT TechPosID FROM GrobplanungAbhaengigePositionen WHERE PosID = " + posID;
            FenvitoDataTable dtBedingung = new FenvitoDataTable(dbConn, sql);
            // Dependencies are replaced, not appended. A second Load on the same object, for
            // example through Reject, clears the list before reading the entries again.
            bedingungspositionen.Clear();
            while (!dtBedingung.EOF)
            {
                bedingungspositionen.Add(dtBedingung.GetInt32("TechPosID"));
                dtBedingung.Next();
            }

        } //private void Load()
        #endregion

        #region Editiermodus
		/// <summary>
		/// Always refuses edit mode; together with Editiermodus and the empty LeaveEditmode, the
		/// lock workflow does nothing for positions.
		/// </summary>
		public bool QueryEditmode()
		{
			return false;
		} // public bool QueryEditmode()

		public bool Editiermodus
		{
			get { return false; } // Dieses Feature ist vorrangig deaktiviert --> Auto-Editiermodus und Speichern
		} // public bool Editiermodus

		public void LeaveEditmode()
		{
		} // public void LeaveEditmode()
		#endregion

        #region ILockableDatensatz Member
        public bool IsNew
        {
            get
            {
                return isnew;
            }
        } // public bool IsNew

        public bool Modified
        {
            get
            {
                return ismodified;
            }
        } // public bool Modified

        public void SetModified()
        {
            ismodified = true;
        }

        /// <summary>
        /// A saved position is reloaded, which discards unsaved changes to the stored fields and
        /// the dependency list. A new one keeps its in-memory values, because its row still holds
        /// only the constructor's placeholder data.
        /// </summary>
        public void Reject()
        {
            ismodified = false;
            if (!isnew)
            {
                Load();
                LeaveEditmode();
            }
        } // public void Reject()

        /// <summary>
        /// Deletes the row for this PosID in a transaction; on failure it rolls back and rethrows
        /// as ApplicationException with the original message. The flags are not changed.
        /// </summary>
        public void Delete()
        {
            try
            {
                dbConn.BeginTransaction();

                // Datensatz löschen:
                dbConn.DeleteRow("GrobplanungPositionen", "PosID = " + posID);
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Grobplanungposition: {0}", ex.Message));
            }
        } // public void Delete()

        /// <summary>
        /// Updates the existing row, so it relies on the row that the first constructor created or
        /// the second one loaded. The dependency rows are deleted and inserted again in the same
        /// transaction; for example, a list of {12, 15} leaves exactly two rows for this PosID. The
        /// flags are reset only after Commit, so a failed Save leaves IsNew and Modified as they
        /// were.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();

                dbConn.UpdateValues("GrobplanungPositionen", "PosID = " + posID, new Parameter("PosNr", posNr), new Parameter("GrPlID", grplID), 
                    new Parameter("techPosID", techPosID), new Parameter("dateStart", dateStart), 
                    new Parameter("dateEnde", dateEnde), new Parameter("dateRZEnde", dateRZEnde), 
                    new Parameter("techPosKomponentenID", techPosKomponentenID), new Parameter("dateDZStart", dateDZStart));

                //zuerst die vorhandenen löschen
                dbConn.DeleteRow("GrobplanungAbhaengigePositionen", "PosID = " + posID);

                //dann wieder neu aufbauen
                foreach (int aBediungungsPos in bedingungspositionen)
                {
                    dbConn.InsertValues("GrobplanungAbhaengigePositionen", new Parameter("techPosID", aBediungungsPos), new Parameter("posID", posID));
                }

                dbConn.Commit();
                ismodified = false;
                isnew = false;
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Grobplanungposition: {0}", ex.Message));
            }
        } // public void Save()
        #endregion

        #region PPS2 - Member
        /// <summary>
        /// The database key, either assigned by the insert in the first constructor or passed in to
        /// the second one.
        /// </summary>
        public int ID
        {
            get { return posID; }
        } // public int ID
        #endregion
    }
}
