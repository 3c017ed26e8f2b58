/*
 * Holds one fixed net actual time in seconds for an operation, machine, processing type and month,
 * and persists it in the lefistnettozeiten table. New instances start modified. Rows read by Load
 * start unmodified and carry their key. The internal setters raise the modified flag only when a
 * value really changes. Save writes only when the flag is set. The static loaders return lists
 * that AufMaschinenObjekteAufteilen can group by LEF machine id.
 */
using System;
using System.Collections.Generic;
using Benutzerverwaltung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    // ist-Zeiten die von der Bearbeitungszeit (Plan) abgezogen werden können, soll die normale Ist-Zeit
    // auch der Plan-Menge entsprechen
    public class LEFnettoIstZeit : IDatabaseRow
    {
        // Instanzdaten
        DateTime monat;
        /// <summary>
        /// Database key. 0 means not stored yet, which makes Save insert; Delete sets it back to 0.
        /// </summary>
        int id;
        int fapAgID;
        int maschID;
        /// <summary>
        /// Not written by Save; loaded rows take it from the join with lefmaschine.
        /// </summary>
        int lefMaschID;
        uint istNettoZeitSekunden;
        bool gelöscht;
        Bearbeitungstyp bearbTyp;
        /// <summary>
        /// Save writes the row only while this is true.
        /// </summary>
        bool modified = false;
        public LEFnettoIstZeit(DateTime monat, uint istNettoZeitSekunden, 
            int fapAgID, int maschID, int lefMaschID, Bearbeitungstyp bearbeitungstyp)
        {
            // Normalised to the first day of the month, e.g. 17 March 14:30 becomes 1 March 00:00,
            // so all rows of one month share one value.
            this.monat = new DateTime(monat.Year, monat.Month, 1);
            this.istNettoZeitSekunden = istNettoZeitSekunden;
            this.fapAgID = fapAgID;
            this.maschID = maschID;
            this.lefMaschID = lefMaschID;
            this.modified = true;
            this.bearbTyp = bearbeitungstyp;
        }

        #region Eigenschaften

        public int ID { get { return id; } }
        public bool Gelöscht { get { return gelöscht; } internal set { modified |= (gelöscht != value); gelöscht = value; } }
        /// <summary>
        /// Compares against the normalised month, so setting another day of the same month leaves
        /// the flag unchanged.
        /// </summary>
        public DateTime Monat { get { return monat; } internal set { modified |= monat != new DateTime(value.Year, value.Month, 1); monat = new DateTime(value.Year, value.Month, 1);  } }
        public Bearbeitungstyp Bearbeitungstyp { get { return bearbTyp; } }
        public uint IstNettoZeitSekunden { get { return istNettoZeitSekunden; } internal set { modified |= (istNettoZeitSekunden != value); istNettoZeitSekunden = value;  } }
        public long TechPosIndex { get { return fapAgID; } }
        public int MaschID { get { return maschID; } }
        public int LefMaschineID { get { return lefMaschID; } }
        
        public int FapAgID 
        { 
            get { return fapAgID; }
            internal set { modified |= (fapAgID != value); fapAgID = value; }
        }
        #endregion

        #region Funktionen

        internal bool Save()
        {

            if (modified)
            {
                try
                {
                    // The enum's integer value is written and reused in the delete filter below.
                    int db = (int)bearbTyp;
                    Parameter[] parameter = {
                                                new Parameter("FAPagID",fapAgID),
                                                new Parameter("MaschineID",maschID), 
                                                new Parameter("bBearbTyp",db),
                                                new Parameter("dateMonat",monat), 
                                                new Parameter("istzeitSekunden",istNettoZeitSekunden)
		                                    };
                    if (this.id == 0)
                    {
                        // The returned key is kept, so later saves update this row instead of
                        // inserting again.
                        id = Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("lefistnettozeiten", parameter);
                    }
                    else
                    {
                        Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("lefistnettozeiten", "lefistnettozeitenID=" + id, parameter);
                    }
                    // After the write, every other row with the same type, operation, machine and
                    // month is removed, so only one fixed net time remains per combination and month.
                    User.Current.Datenbankverbindung.nonquery("DELETE FROM lefistnettozeiten WHERE bbearbtyp=" +db +
                        " AND fapAgID=" + fapAgID + " AND maschineid=" + maschID + " AND dateMonat=@dateMonat AND NOT lefistnettozeitenID=" + id, new Parameter("dateMonat", monat));
                    // Cleared only after insert or update and cleanup all succeed. On an exception
                    // the flag stays set and false is returned, so a retry writes again.
                    modified = false;
                }
                catch
                {
                    return false;
                }
            }

            // Also true when nothing was modified.
            return true;
        }

        public void Delete()
        {
            Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM lefistnettozeiten WHERE lefistnettozeitenID=" + this.id);
            // With the key at 0, a later Save with pending changes inserts a new row.
            id = 0;
        }
        #endregion


        #region Static Functions

        /// <summary>
        /// Removes rows of every month and processing type for this operation and machine.
        /// </summary>
        public static void Delete(int agFapID, int maschineID)
        {
            Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM lefistnettozeiten WHERE fapAgID=" + agFapID + " AND maschineid=" + maschineID);
        }

        #region LADEN

        /// <summary>
        /// Only machines joined to the given LEF machine are returned, for the month of monatLokal
        /// normalised to its first day.
        /// </summary>
        public static List<LEFnettoIstZeit> LadeEinträgeLefMaschinenMonat(DateTime monatLokal, int lefMaschid)
        {
            return Load("SELECT z.*, m.lefmaschineid FROM lefistnettozeiten z "
                + " JOIN lefmaschine m ON m.maschineid = z.maschineid AND m.lefmaschineid=" + lefMaschid
                + " WHERE z.dateMonat= " + DbTools.DateToDBValue(new DateTime(monatLokal.Year, monatLokal.Month, 1)));
         }

        public static List<LEFnettoIstZeit> LadeEinträgeSortiert(int agFapID, int lefMaschID)
        {
            return Load("SELECT z.*, m.lefmaschineid FROM lefistnettozeiten z "
                + " JOIN lefmaschine m ON m.maschineid = z.maschineid AND m.lefmaschineid=" + lefMaschID
                + " WHERE z.fapAgID=" + agFapID
                + " ORDER BY z.dateMonat");
        }

        /// <summary>
        /// AddDays(1 - Day) moves to the first of the month, e.g. the 17th becomes AddDays(-16).
        /// The month test sits in the inner join condition, which filters like a WHERE.
        /// </summary>
        public static List<LEFnettoIstZeit> LadeEinträgeSortiertNachFapID(DateTime monat, int lefMaschID)
        {
            return Load("SELECT z.*, m.lefmaschineid FROM lefistnettozeiten z "
                + " JOIN lefmaschine m ON m.maschineid = z.maschineid AND m.lefmaschineid=" + lefMaschID
                + " AND dateMonat= " + DbTools.DateToDBValue(monat.Date.AddDays(1 - monat.Date.Day)) 
                + " ORDER BY z.fapAgID");
        }

        static List<LEFnettoIstZeit> Load(string query)
        {
            List<LEFnettoIstZeit> eintrgs = new List<LEFnettoIstZeit>();
            using (IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                while (reader.Read())
                {
                    // The Int32 column is reinterpreted unchecked, so a negative stored value
                    // becomes a large uint instead of throwing.
                    LEFnettoIstZeit mzElement = new LEFnettoIstZeit(reader.GetDateTime("dateMonat"),
                            unchecked((uint)reader.GetInt32("istzeitSekunden")),reader.GetInt32("fapAgID"), reader.GetInt32("maschineID"),
                            reader.GetInt32("lefmaschineid"), (Bearbeitungstyp) reader.GetInt16("bbearbtyp"));
                    // The constructor marks instances modified. Clearing the flag here keeps Save
                    // from writing unchanged loaded rows back.
                    mzElement.modified = false;
                    mzElement.id = reader.GetInt32("lefistnettozeitenID");
                    eintrgs.Add(mzElement);
                }
            }
            return eintrgs;
        }

        /// <summary>
        /// Keys are LEF machine ids in ascending order, and each list keeps input order. Empty
        /// input gives an empty result.
        /// </summary>
        public static System.Collections.Generic.SortedList<int, List<LEFnettoIstZeit>> AufMaschinenObjekteAufteilen(IList<LEFnettoIstZeit> inputList)
        {
            System.Collections.Generic.SortedList<int, List<LEFnettoIstZeit>> maschObjekte = new System.Collections.Generic.SortedList<int, List<LEFnettoIstZeit>>();
            List<LEFnettoIstZeit> lefiList;
            foreach (LEFnettoIstZeit lefi in inputList)
            {
                if (!maschObjekte.TryGetValue(lefi.lefMaschID,out lefiList))
                {
                    lefiList = new List<LEFnettoIstZeit>();
                    maschObjekte.Add(lefi.lefMaschID, lefiList);
                }
                lefiList.Add(lefi);
            }
            return maschObjekte;
        }
        #endregion
        #endregion
    }
}
