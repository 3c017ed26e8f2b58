/*
 * Represents one inspection instruction of a Prüfplan and keeps it in step with the pruefanweisung
 * table through the current user's DB_Connection. An instance is either created new, getting the
 * next position number from its plan, or created by id, in which case Load runs at once. Samples
 * (Stichprobe) are read lazily on first access to Stichproben, and the picture only when LoadBild
 * is called. Save writes the row first, then saves the samples, deletes the samples queued for
 * removal, and finally inserts, updates or deletes the picture in pruefanw_bild. Statistik is
 * derived from the loaded samples and cached until RefreshStatistik rebuilds it.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

using WindowsControlLibrary;

using QMModul.QDE;
using Unternehmensstruktur;

namespace QMModul.OBRAVO
{
    /// <summary>
    /// Save clears both isNew and modified, and SetModified passes the change on to the owning
    /// plan.
    /// </summary>
    public class Prüfanweisung : IDatensatz, IDatabaseRow
    {
        #region Felder

        /// <summary>
        /// Stays 0 for a new instruction until Save takes the key returned by InsertValues_ID;
        /// every query and WHERE clause in this class is built from it.
        /// </summary>
        private int id;                         // DB-ID
        private Prüfplan prüfplan;              // Referenz auf Prüfplan
        private int posnummer;                  // Anzeigenummer
        private string prüfMerkmal;             // Beschreibung des Pr. Merkmal
        private decimal sollwert;               // Sollwert der Prüfung
        private string sollwertAttr;            // Sollwert für Attributive Prüfmerkmale
        private decimal toleranzMin;            // Min. Toleranz des Sollwertes
        private decimal toleranzMax;            // Max. Toleranz des Sollwertes
        private string einheit;                 // Einheit
        private decimal ugw;                    // Untere Grenze
        private decimal ogw;                    // Obere Grenze
        private decimal spUmfang;               // Umfang je Stichprobe
        private bool bAttributiv;               // Wird die Prüfung attributiv (true) oder variabel (false) durchgeführt
        private PrüfDokuArt dokuArt;            // Art der Dokumentation 
        private Prüfmittel prüfmittel;          // Eingesetztes Prüfmittel
        private string frequenz;                // Frequenz der Prüfung (Taktung)
        private byte[] bild;                    // Bild zur genauen Beschreibung des Prüfpunktes (z.B.: Position am Blech)
        /// <summary>
        /// Holds the same array reference as bild after LoadBild and SaveBild, so SaveBild can detect
        /// a replaced or cleared picture by reference comparison.
        /// </summary>
        private byte[] oldBild;                 // Backup des alten Bildes
        private decimal prüfmenge;              // gesamte Prüfmenge ... Anzahl der zugehörigen Stichproben
        private Arbeitsplatz prüfort;           // Ort der Prüfung (z.B.: Arbeitsplatz 'Arbplatz' )


        /// <summary>
        /// Null means the samples were never read; the Stichproben getter creates and fills the
        /// list on first use, and SaveStichproben skips saving while it is still null.
        /// </summary>
        private List<Stichprobe> stichproben;   // Stichproben der Prüfung
        /// <summary>
        /// Filled by RemoveStichprobe and handed to DeleteTrash during Save, after the remaining
        /// samples have been saved.
        /// </summary>
        private List<Stichprobe> trashStichproben; // Stichproben die gelöscht werden sollen

        /// <summary>
        /// Cached result built either lazily by the Statistik getter or explicitly by
        /// RefreshStatistik.
        /// </summary>
        private Statistik statistik;            // Statistik der Prüfung
        
        // Infofelder
        private bool isNew;
        /// <summary>
        /// Set by SetModified and by the private copy constructor, cleared only at the end of Save.
        /// </summary>
        private bool modified;

        /// <summary>
        /// Taken from the current user at construction and used for all loading, saving and
        /// deleting.
        /// </summary>
        private DB_Connection dbConn;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Calls GetNextNummer, which reads prüfplan.Anweisungen, so the plan must not be null; id
        /// stays 0 and the samples are not loaded.
        /// </summary>
        public Prüfanweisung( Prüfplan prüfplan )
        {
            // Anlegen
            isNew = true;
            dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            this.prüfplan = prüfplan;
            stichproben = null;
            trashStichproben = new List<Stichprobe>();            
            posnummer = GetNextNummer();            
        }

        /// <summary>
        /// Load runs immediately with the given id, while samples and picture stay unread until
        /// Stichproben or LoadBild is used.
        /// </summary>
        public Prüfanweisung( int id, Prüfplan prüfplan )
        {
            // Laden
            this.id = id;
            dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            this.prüfplan = prüfplan;
            stichproben = null;
            trashStichproben = new List<Stichprobe>();
            Load();
        }

        /// <summary>
        /// Builds an unsaved duplicate (isNew and modified true, id 0) so that a later Save inserts
        /// a new row; DokuArt, Frequenz, Attributiv, Prüfort and Bild are not taken over.
        /// </summary>
        private Prüfanweisung(Prüfanweisung orig)
        {
            isNew = true;
            modified = true;
            dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            this.prüfplan = orig.Prüfplan;
            this.ugw = orig.UGW;
            this.ogw = orig.OGW;
            this.prüfMerkmal = orig.Merkmal;
            this.prüfmittel = orig.Prüfmittel;
            this.einheit = orig.Einheit;
            this.sollwert = orig.Sollwert;
            this.sollwertAttr = orig.SollwertAttr;
            this.toleranzMin = orig.ToleranzMin;
            this.ToleranzMax = orig.ToleranzMax;
            this.spUmfang = orig.SpUmfang;
            this.posnummer = orig.Nummer;
            // Assigns the same list object, so adding or removing samples through either instance
            // changes both.
            this.stichproben = orig.stichproben;
        }

        #endregion

        #region Funktionen

        /// <summary>
        /// Returns the highest Nummer among the plan's instructions plus one, or 1 when the plan
        /// has none; for numbers 2, 5 and 3 it returns 6, and gaps are not reused (1 and 5 give 6).
        /// </summary>
        public int GetNextNummer()
        {
            if (prüfplan.Anweisungen.Count < 1) return 1;
            int[] numbers = new int[prüfplan.Anweisungen.Count];
            int i = 0;
            foreach (Prüfanweisung f in prüfplan.Anweisungen)
            {
                numbers[i] = f.Nummer;
                i++;
            }

            int ret = numbers[0];
            for (int j = 1; j < numbers.Length; j++)
            {
                if (numbers[j] > ret) ret = numbers[j];
            }

            return ret = ret + 1;
        }

        /// <summary>
        /// Löscht die zugewiesene Stichprobe von der aktuellen Prüfanweisung (wird erst nach dem Speicherung gelöscht )
        /// </summary>
        /// <param name="sp">Stichprobe danach der Datensatz gesucht wird</param>
        public void RemoveStichprobe(QDE.Stichprobe sp)
        {
            // Requires the sample list to be present, i.e. the Stichproben getter has run or a
            // list was assigned; the sample is queued for deletion even if Remove did not find it.
            stichproben.Remove(sp);
            trashStichproben.Add(sp);
        }

        #endregion

        #region Datenbankfunktionen

        /// <summary>
        /// Reads the row with this id; if no row exists the fields keep their previous values, and
        /// with several rows the last one read wins.
        /// </summary>
        public void Load()
        {
            using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM pruefanweisung WHERE pruefAnwID=" + id))
            {
                while (reader.Read())
                {
                    posnummer = reader.GetInt32("posnummer");
                    prüfMerkmal = reader.GetString("aPruefMerkmal");
                    sollwert = reader.GetDecimal("fpSollwert");
                    toleranzMin = reader.GetDecimal("fpToleranzMin");
                    toleranzMax = reader.GetDecimal("fpToleranzMax");
                    einheit = reader.GetString("einheit");
                    ugw = reader.GetDecimal("fpUGW");
                    ogw = reader.GetDecimal("fpOGW");
                    spUmfang = reader.GetDecimal("fpPruefUmfang");
                    dokuArt = (PrüfDokuArt)reader.GetInt32("dokuArtID");
                    frequenz = reader.GetString("frequenz");
                    bAttributiv = reader.GetBoolean("bAttributiv");
                    sollwertAttr = reader.GetString("aSollwertAttr");
                    // A null pruefortID leaves prüfort unchanged, whereas a null pruefmittelID
                    // explicitly resets prüfmittel to null.
                    if(!reader.IsDBNull("pruefortID"))
                        prüfort = new Arbeitsplatz(reader.GetInt32("pruefortID"));

                    if (!reader.IsDBNull("pruefmittelID"))
                        prüfmittel = new Prüfmittel(reader.GetInt32("pruefmittelID"));
                    else
                        prüfmittel = null;
                }
            }
        }

        /// <summary>
        /// Each value of the single column is parsed as an integer; values that fail to parse or
        /// are not above 0 are skipped, and the rest become Stichprobe objects appended to the list
        /// with this instruction as their owner.
        /// </summary>
        private void LoadStichproben()
        {
            
            IList ids = dbConn.getSingleColumn("SELECT stichprobenID FROM stichprobe WHERE anweisungID=" + id);

            int stichprobenID;
            bool gültig;
            foreach (string s in ids)
            {
                gültig = int.TryParse(s, out stichprobenID);
                if (gültig && stichprobenID > 0)
                {
                    Stichprobe sp = new Stichprobe(stichprobenID, this);
                    stichproben.Add(sp);
                }
            }
        }

        /// <summary>
        /// Without a matching row it returns and leaves bild and oldBild as they were; otherwise
        /// the blob is copied into a new array and both fields get that same reference, so the next
        /// SaveBild sees no change.
        /// </summary>
        public void LoadBild()
        {
            byte[] tempBild;
            using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT blobBild FROM pruefanw_bild WHERE pruefAnwID=" + id))
            {
                if (reader.Read())
                {
                    System.IO.MemoryStream stream = reader.GetStream("blobBild");

                    tempBild = new byte[stream.Length];
                    stream.Read(tempBild, 0, (int)stream.Length);
                }
                else return;

                if (tempBild == null)
                {
                    bild = null;
                    return;
                }
                bild = tempBild;
                oldBild = bild;
            }

        }


        /// <summary>
        /// A missing Prüfmittel or Prüfort is written as a null parameter, and a null frequency is
        /// stored as "einmalig".
        /// </summary>
        public void Save()
        {
            object prue = null;
            if (prüfmittel != null) prue = prüfmittel.ID;

            Parameter pruefort;
            if (prüfort == null)
                pruefort = new Parameter("pruefOrtID", null);
            else
                pruefort = new Parameter("pruefOrtID", prüfort.ID);

            Parameter[] paras = new Parameter[] {
                                                     new Parameter("pruefplanID", prüfplan.ID ), 
                                                     new Parameter("posnummer", posnummer ),
                                                     new Parameter( "aPruefmerkmal", prüfMerkmal ),
                                                     new Parameter( "fpPruefUmfang", spUmfang ),
                                                     new Parameter( "fpSollwert", sollwert ),
                                                     new Parameter( "fpToleranzMin", toleranzMin ),
                                                     new Parameter( "fpToleranzMax", toleranzMax ),
                                                     new Parameter( "einheit", einheit ),
                                                     new Parameter( "fpUGW", ugw ), 
                                                     new Parameter( "fpOGW", ogw ) , 
                                                     new Parameter("dokuArtID", (int)dokuArt),
                                                     new Parameter("frequenz", (frequenz==null?"einmalig":frequenz)),
                                                     new Parameter( "pruefmittelID", prue),
                                                     new Parameter( "bAttributiv", bAttributiv),
                                                     new Parameter( "aSollwertAttr", sollwertAttr),
                                                     pruefort
                                                 };
            // isNew chooses between insert and update; after an insert the returned key replaces
            // id before the samples and the picture are saved.
            if (isNew)
                id = dbConn.InsertValues_ID("Pruefanweisung", paras);
            else // isEdited
                dbConn.UpdateValues("Pruefanweisung", "pruefAnwID=" + id, paras);

            // SaveBild uses id in its WHERE clause and insert, so it only runs after the row has
            // been written and id is known.
            SaveStichproben();
            DeleteTrash();
            SaveBild();

            isNew = false;
            modified = false;
        }

        private void SaveStichproben()
        {
            if (stichproben == null) return;
            foreach (Stichprobe sp in stichproben)
            {
                sp.Save();
            }
        }

        private void DeleteTrash()
        {
            foreach (Stichprobe sp in trashStichproben)
            {
                sp.Delete();
            }
        }

        /// <summary>
        /// Compares bild with oldBild by reference, giving three cases: picture cleared (bild null,
        /// oldBild set) deletes the picture row; a different array updates the existing picture row
        /// or inserts one when the bildID lookup finds none; the same reference, or both null,
        /// writes nothing. Assigning Bild a new array with identical bytes still counts as a
        /// change.
        /// </summary>
        private void SaveBild()
        {
            if (bild == null && oldBild != null) // altes Bild gelöscht
            {
                dbConn.DeleteRow("pruefanw_bild", "pruefanwid=" + id);
                oldBild = null;
                return;
            }

            if (bild != oldBild)  //Wurde das Bild geändert
            {
                if (dbConn.gettext("SELECT bildID FROM pruefanw_bild WHERE pruefanwid=" + id) != null)
                {
                    dbConn.UpdateValues("pruefanw_bild", "pruefanwid=" + id, new Parameter("blobBild", bild), new Parameter("pruefAnwID", id));
                }
                else
                {
                    dbConn.InsertValues("pruefanw_bild", new Parameter("blobBild", bild), new Parameter("pruefAnwID", id));
                }
                oldBild = bild;
            }
        }

        /// <summary>
        /// Removes only the pruefanweisung row; samples and picture rows are not touched here.
        /// </summary>
        public void Delete()
        {
            dbConn.DeleteRow("pruefanweisung", "pruefAnwID=" + id);
        }
        #endregion

        #region IDatabaseRow Member

        public void Reject()
        {

        }
        #endregion

        #region Methoden

        /// <summary>
        /// Also marks the owning plan, so the plan knows that one of its instructions changed.
        /// </summary>
        public void SetModified()
        {
            modified = true;
            prüfplan.SetModified();
        }

        /// <summary>
        /// Copies the values through the target's properties but leaves the target's id, isNew,
        /// DokuArt, Prüfort, Bild, Prüfmenge and samples unchanged, and does not mark the target as
        /// modified.
        /// </summary>
        public void Copy(Prüfanweisung target)
        {
            target.UGW = this.ugw;
            target.OGW = this.ogw;
            target.Merkmal = this.prüfMerkmal;
            target.Prüfmittel = this.prüfmittel;
            target.Einheit = this.einheit;
            target.Sollwert = this.sollwert;
            target.SollwertAttr = this.sollwertAttr;
            target.ToleranzMin = this.toleranzMin;
            target.ToleranzMax = this.toleranzMax;
            target.SpUmfang = this.spUmfang;
            target.Nummer = this.posnummer;
            target.Attributiv = this.bAttributiv;
            target.Frequenz = this.Frequenz;
        }

        /// <summary>
        /// Requires the sample list to be present; with no samples the result is an empty
        /// Statistik, otherwise each sample refreshes its own statistics before the combined
        /// Statistik is built from the list.
        /// </summary>
        public void RefreshStatistik()
        {
            // Stichproben existieren nicht
            if (stichproben.Count == 0)
            {
                statistik = new Statistik();
                return;
            }

            foreach (Stichprobe sp in stichproben)
            {
                sp.RefreshStatistik();
            }
            statistik = new Statistik(stichproben);            
        }
        #endregion

        #region Bindings

        /// <summary>
        /// 0 for an instruction that has not been saved yet.
        /// </summary>
        public int ID
        {
            get { return id; }
        }

        public bool IsNew
        {
            get { return isNew; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public int Nummer
        {
            get { return posnummer; }
            set { posnummer = value; }
        }

        public string Merkmal
        {
            get { return prüfMerkmal; }
            set { prüfMerkmal = value; }
        }

        public decimal Sollwert
        {
            get { return sollwert; }
            set { sollwert = value; }
        }

        public string SollwertAttr
        {
            get { return sollwertAttr; }
            set { sollwertAttr = value; }
        }

        public decimal ToleranzMin
        {
            get { return toleranzMin; }
            set { toleranzMin = value; }
        }

        public decimal ToleranzMax
        {
            get { return toleranzMax; }
            set { toleranzMax = value; }
        }

        public decimal UGW
        {
            get { return ugw; }
            set { ugw = value; }
        }
        public decimal OGW
        {
            get { return ogw; }
            set { ogw = value; }
        }

        public Prüfplan Prüfplan
        {
            get { return prüfplan; }
            set { prüfplan = value; }
        }

        public decimal SpUmfang
        {
            get { return spUmfang; }
            set { spUmfang = value; }
        }

        public string Einheit
        {
            get { return einheit; }
            set { einheit = value; }
        }

        public bool Attributiv
        {
            get { return bAttributiv; }
            set { bAttributiv = value; }
        }

        public PrüfDokuArt DokuArt
        {
            get { return dokuArt; }
            set { dokuArt = value; }
        }

        public Prüfmittel Prüfmittel
        {
            get { return prüfmittel; }
            set { prüfmittel = value; }
        }

        public string Frequenz
        {
            get { return frequenz; }
            set { frequenz = value; }
        }

        /// <summary>
        /// Assigning a different array makes SaveBild write it; assigning null after LoadBild found
        /// a picture makes SaveBild delete it.
        /// </summary>
        public byte[] Bild
        {
            get { return bild; }
            set { bild = value; }
        }

        public decimal Prüfmenge
        {
            get { return prüfmenge; }
            set { prüfmenge = value; }
        }

        public Arbeitsplatz Prüfort
        {
            get { return prüfort; }
            set { prüfort = value; }
        }
        /// <summary>
        /// Built once on first access from the current samples and then cached; later changes to
        /// the samples are only reflected after RefreshStatistik.
        /// </summary>
        public Statistik Statistik
        {
            get
            {
                if (statistik == null)
                {
                    if (stichproben.Count > 0)
                        statistik = new Statistik(stichproben);
                    else
                        statistik = new Statistik();
                }
                return statistik;
            }
        }

        /// <summary>
        /// The first get creates the list and loads the samples from the database; assigning null
        /// through the setter makes the next get load them again.
        /// </summary>
        public List<Stichprobe> Stichproben
        {
            get {
                if (stichproben == null)
                {
                    stichproben = new List<QDE.Stichprobe>();
                    LoadStichproben();
                }
                return stichproben; 
            }
            set { stichproben = value; }
        }

        #endregion

    }
}
