/*
 * Gathers display rows for the scheduled work steps of a document (GetInfoBeleg) or of a
 * production order (GetInfo), copying times, minute values, worker count and assignment type from
 * each loaded LEFzuordnung. Both loaders also resolve a name for the place each entry is assigned
 * to. Storage names are found by a linear search in a fully loaded LEFablageCollection. Machine
 * names are filled in a second pass, after one batched load of all collected machine IDs. GetInfo
 * can also append order positions that have no assignment, and these keep the default values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WindowsControlLibrary;
using Fenvito.Globalization;
using Benutzerverwaltung;

using PPS.Planung.Arbeitsgänge;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
    /// <summary>
    /// Klasse, die alle nötigen Informationen zu einem LEF Eintrag/Arbeitsgang enthält.
    /// Diese Klasse soll Hilfsmittel sein, um LEFzuordnungsListen zu filtern, sortieren, etc...
    /// </summary>
    public class LEFfertigungsauftragInfo
    {
        #region publics properties

        public string FapNummer
        {
            get { return this.fapNummer; }
        }

        public string AgBezeichnung
        {
            get { return this.agBezeichnung; }
        }

        public string AgTyp
        {
            get { return this.agTyp; }
        }

        public string ZuordnungBezeichnung
        {
            get { return this.zuordnungBezeichnung; }
        }

        public string ZuordnungsTyp
        {
            get { return this.zuordnungsTyp; }
        }


        public DateTime Start
        {
            get { return this.start; }
        }

        public DateTime Ende
        {
            get { return this.ende; }
        }

        public int BruttoMinuten
        {
            get { return this.bruttoMinuten; }
        }

        public int NettoMinuten
        {
            get { return this.nettoMinuten; }
        }
        public int AnzahlAK
        {
            get { return this.anzahlAK; }
        }
        public string LefzBezeichnung
        {
            get { return this.lefzBezeichnung; }
        }

        public LEFzuordnung LefZuordnung
        {
            get { return this.lefZuordnung; }
        }
        #endregion



        #region private members
        private string fapNummer = "0";
        private string agBezeichnung = "";
        private string agTyp = "";
        private string zuordnungBezeichnung = "";
        /// <summary>
        /// Fields the loaders don't set keep these defaults: type "keine", times DateTime.MinValue,
        /// and -1 for minutes and worker count. Consumers therefore must treat MinValue and -1 as
        /// "no data".
        /// </summary>
        private string zuordnungsTyp = Sprachtools.Translate("keine");

        private DateTime start  = DateTime.MinValue;
        private DateTime ende = DateTime.MinValue;
        private int bruttoMinuten = -1;
        private int nettoMinuten = -1;
        private int anzahlAK = -1;
        private string lefzBezeichnung = "";

        /// <summary>
        /// Machine ID remembered from the first pass so the machine name can be filled in once all
        /// machines are loaded; 0 means the entry is not on a machine.
        /// </summary>
        private int lefMaschID;

        //hier Instanz merken, das SchnellspeichernList von ListE.. spart ne menge Datenbankverkehr
        private LEFzuordnung lefZuordnung;
        #endregion
        
        


        #region constructors

        /// <summary>
        /// The constructor is private, so instances only come from GetInfoBeleg and GetInfo.
        /// </summary>
        private LEFfertigungsauftragInfo() 
        { 

        }
        #endregion

        #region public von vertex laden
        /// <summary>
        /// holt alle Details (sofern es schon eingeplant ist) zu allen Arbeitsgängen eines Belees
        /// </summary>
        public static List<LEFfertigungsauftragInfo> GetInfoBeleg(int belegID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            List<LEFfertigungsauftragInfo> l = new List<LEFfertigungsauftragInfo>();
            List<int> maschIDs = new List<int>();

            // All storage entries are loaded once up front and then searched for each entry
            // assigned to storage.
            LEFablageCollection ablList = new LEFablageCollection();
            ablList.LadeEinträge();

            foreach (LEFzuordnung zuo in LEFzuordnung.LadeEinträgeBeleg(belegID, null, faGetter, nutzerEinstellungen, false))
            {
                LEFfertigungsauftragInfo ifa = new LEFfertigungsauftragInfo();

                // Only entries placed on a machine or in storage become rows here; unscheduled
                // entries are skipped entirely, unlike GetInfo with nurEingeplant false.
                if ((zuo.LefMaschineID > 0) || (zuo.LefAblageID > 0))
                {
              
                    //Zeiten im Leitstand sind immer UTC 
                    ifa.start = zuo.StartZeitUTC.ToLocalTime();
                    ifa.ende = zuo.EndeZeitUTC.ToLocalTime();
                    l.Add(ifa);

                    ifa.fapNummer = zuo.PositionAGinFA;
                    ifa.agBezeichnung = zuo.BezeichnungArbeitsgang;
                    ifa.agTyp = zuo.BearbTypToString;

                    if (zuo.LefMaschineID > 0)
                    {
                        // Machine IDs are collected without removing duplicates and are resolved
                        // together after the loop.
                        maschIDs.Add(zuo.LefMaschineID);
                        ifa.lefMaschID = zuo.LefMaschineID;
                    }
                    else if (zuo.LefAblageID != 0)
                    {
                        // If no storage entry has that ID, zuordnungBezeichnung stays empty.
                        foreach (LEFablage abl in ablList)
                        {
                            if (abl.ID == zuo.LefAblageID)
                            {
                                ifa.zuordnungBezeichnung = abl.Bezeichnung;
                                break;
                            }
                        }
                    }

                    ifa.zuordnungsTyp = ZuordnungTyp2String(zuo.LEFzuordnungTyp);

                    ifa.bruttoMinuten = zuo.BruttoMinuten;
                    ifa.nettoMinuten = zuo.NettoMinuten;
                    ifa.anzahlAK = zuo.AnzahlMitarbeiter;
                    ifa.lefzBezeichnung = zuo.Bezeichnung;
                    ifa.lefZuordnung = zuo;
                }
            }

            // Second pass: all collected machines are loaded once, then each row with a machine ID
            // gets the matching MaschBez; rows whose machine is not in the collection keep an
            // empty name.
            if (maschIDs.Count > 0)
            {
                LEFmaschineCollection maschColles = new LEFmaschineCollection();
                maschColles.LadeEinträge(maschIDs);
                foreach (LEFfertigungsauftragInfo ifa in l)
                {
                    if (ifa.lefMaschID != 0)
                    {
                        foreach (LEFmaschine mach in maschColles)
                        {
                            if (mach.ID == ifa.lefMaschID)
                            {
                                ifa.zuordnungBezeichnung = mach.MaschBez;
                                break;
                            }
                        }
                    }
                }
            }

            return l;
        }


        /// <summary>
        /// holt alle Details (sofern es schon eingeplant ist) zu allen Arbeitsgängen eines aFA
        /// </summary>
        public static List<LEFfertigungsauftragInfo> GetInfo(int faid, IFertigungsauftragGetter faGetter, bool nurEingeplant, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            List<LEFfertigungsauftragInfo> l = new List<LEFfertigungsauftragInfo>();
            List<int> maschIDs = new List<int>();

            LEFablageCollection ablList = new LEFablageCollection();
            ablList.LadeEinträge();

            foreach (LEFzuordnung zuo in LEFzuordnung.LadeEinträgeFA(faid,null, faGetter, nutzerEinstellungen, false))
            {
                LEFfertigungsauftragInfo ifa = new LEFfertigungsauftragInfo();

                //das kann man mit einer Zeile machen - ist aber so zu kompliziert zu verstehen
                if ((zuo.LefMaschineID > 0) || (zuo.LefAblageID > 0))
                {
                    //Zeiten im Leitstand sind immer UTC
                    ifa.start = zuo.StartZeitUTC.ToLocalTime();
                    ifa.ende = zuo.EndeZeitUTC.ToLocalTime();
                }
                else
                {
                    // With nurEingeplant the unscheduled entry is dropped; without it the entry is
                    // still added but keeps Start and Ende at DateTime.MinValue.
                    if (nurEingeplant)
                        continue;
                }

                l.Add(ifa);

                ifa.fapNummer = zuo.PositionAGinFA;
                ifa.agBezeichnung = zuo.BezeichnungArbeitsgang;
                ifa.agTyp = zuo.BearbTypToString;

                if (zuo.LefMaschineID > 0)
                {
                    maschIDs.Add(zuo.LefMaschineID);
                    ifa.lefMaschID = zuo.LefMaschineID;
                }
                else if (zuo.LefAblageID != 0)
                {
                    foreach (LEFablage abl in ablList)
                    {
                        if (abl.ID == zuo.LefAblageID)
                        {
                            ifa.zuordnungBezeichnung = abl.Bezeichnung;
                            break;
                        }
                    }
                }

                ifa.zuordnungsTyp = ZuordnungTyp2String(zuo.LEFzuordnungTyp);

                ifa.bruttoMinuten = zuo.BruttoMinuten;
                ifa.nettoMinuten = zuo.NettoMinuten;
                ifa.anzahlAK = zuo.AnzahlMitarbeiter;
                ifa.lefzBezeichnung = zuo.Bezeichnung;
                ifa.lefZuordnung = zuo;
            }

            LEFfertigungsauftragInfo ifa2;

            if (maschIDs.Count > 0)
            {
                LEFmaschineCollection maschColles = new LEFmaschineCollection();
                maschColles.LadeEinträge(maschIDs);
                foreach (LEFfertigungsauftragInfo ifa in l)
                {
                    if (ifa.lefMaschID != 0)
                    {
                        foreach (LEFmaschine mach in maschColles)
                        {
                            if (mach.ID == ifa.lefMaschID)
                            {
                                ifa.zuordnungBezeichnung = mach.MaschBez;
                                break;
                            }
                        }
                    }
                }
            }

            //falls nicht nur eingeplante Arbeitsgänge gewünscht sind, auch die nicht eingeplanten Arbeitsgänge anhängen
            if (!nurEingeplant)
            {
                // Reads the order's non-deleted positions with etyp 1 together with their own-work
                // flag; a position is added only when no row with the same position number exists
                // yet.
                string sql = "SELECT fap.apositionsnummer, ag.abezeichnung, tp.bcaneigen FROM fertigungsauftragsposition fap" +
                    " JOIN arbeitsgang ag ON fap.auftragid=" + faid + " AND fap.etyp=1" +
                    " AND fap.komponentenid=ag.arbeitsgangid AND fap.fapgeloeschtid IS NULL" +
                    " JOIN techposition tp ON fap.techposid = tp.positionid";

                using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(sql))
                {
                    while (r.Read())
                    {
                        bool found = false;
                        foreach (LEFfertigungsauftragInfo ifa in l)
                        {

                            // Matches on position number only; because appended rows join l
                            // immediately, a position number returned twice by the query is added
                            // only once.
                            if (ifa.fapNummer == r.GetString("apositionsnummer"))
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            ifa2 = new LEFfertigungsauftragInfo();
                            l.Add(ifa2);

                            ifa2.fapNummer = r.GetString("apositionsnummer");
                            ifa2.agBezeichnung = r.GetString("abezeichnung");
                            // Appended rows carry only the position, the work step name and the
                            // own/external label; all scheduling values stay at their defaults.
                            ifa2.agTyp = (r.GetInt16("bcaneigen") == 1 ? Sprachtools.Translate("Eingenleistung") : Sprachtools.Translate("Fremdleistung"));
                        }
                    }
                }
            }



            return l;
        }
        #endregion

        /// <summary>
        /// hilsfunktion 
        /// </summary>
        private static string ZuordnungTyp2String(LEFzuordnungTyp typ)
        {
            // Maps the four listed assignment types to translated labels; any other value is shown
            // as "Liste".
            switch (typ)
            {
                case LEFzuordnungTyp.MASCHINE:
                    return Sprachtools.Translate("Maschine");
                case LEFzuordnungTyp.ABLAGE:
                    return Sprachtools.Translate("Ablage");
                case LEFzuordnungTyp.FREMDLEISTER:
                    return Sprachtools.Translate("Fremdleister");
                case LEFzuordnungTyp.SPEDITION:
                    return Sprachtools.Translate("Spedition");
                default:
                    return Sprachtools.Translate("Liste");
            }
        }

    }
}
