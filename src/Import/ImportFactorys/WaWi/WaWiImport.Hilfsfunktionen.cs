/*
 * Helpers for the WaWi import, all working through the current user's database connection. The ID
 * lookups take a business number (customer, purchase document, article, cost centre, tax key).
 * Each returns the first matching ID or throws a translated ApplicationException. Two parsers pull
 * a decimal out of free text under different separator rules. ArtikelAusKategorien collects
 * supplier catalogue articles for a set of categories and, if none exist, creates them per article
 * in separate transactions. ImportLagerobjekt carries imported stock-item values, and
 * SprachtextImporter appends or inserts per-language RTF texts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;

using FiBuModul;

using Fenvito;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace Import.ImportFactorys.WaWi
{
    public partial class WaWiImport
    {
        /// <summary>
        /// Matches kunden.Nummer exactly and returns KundenID from the first returned row; further
        /// rows are ignored. No row throws a translated ApplicationException, and a value whose
        /// text is not an integer makes Int32.Parse throw FormatException.
        /// </summary>
        public static Int32 KundenIDFinden(String Kundennummer)
        {
            Int32 kundenID = 0;
            IList l = null;

            DB_Connection c = Benutzerverwaltung.User.Current.Datenbankverbindung;
            // The number is passed through DbTools.Escape and placed inside single quotes, so it
            // is compared as text.
            l = c.getSingleColumn_Raw("Select KundenID from kunden where Nummer='" + DbTools.Escape(Kundennummer) + "'");
            if (l.Count > 0)
            {
                kundenID = Int32.Parse(l[0].ToString());
                return kundenID;
            }
            else
            {
                  throw new ApplicationException(Sprachtools.Translate("Die angegebene Kundennummer konnte nicht gefunden werden"));
            }

          
        }

        /// <summary>
        /// Same pattern as KundenIDFinden, resolving einkaufbeleg.BelegNummer to BelegID.
        /// </summary>
        private static Int32 BelegIDFinden(String belegNummer)
        {
            Int32 belegID = 0; 
            IList l = null;

            DB_Connection c = Benutzerverwaltung.User.Current.Datenbankverbindung;
            l = c.getSingleColumn_Raw("Select BelegID from einkaufbeleg where BelegNummer='" + DbTools.Escape(belegNummer) + "'");
            if (l.Count > 0)
            {
               belegID = Int32.Parse(l[0].ToString());
               return belegID;
            }
            else
            {
                throw new ApplicationException(Sprachtools.Translate("Die angegebene Belegnummer konnte nicht gefunden werden"));
            }
         }

        /// <summary>
        /// Searches the varianten table by the variant's aArtikelNummer but returns its
        /// BasisArtikelID, so any variant's number leads to the shared base article.
        /// </summary>
        private   static Int32 BasisartikelIDFinden(String artikelNummer)
        {
            Int32 artikelID = 0;
            IList l = null;

            DB_Connection c = Benutzerverwaltung.User.Current.Datenbankverbindung;
          
            l = c.getSingleColumn_Raw("Select BasisArtikelID from varianten where aArtikelNummer='" + DbTools.Escape(artikelNummer) + "'");
            if (l.Count > 0)
            {
                artikelID = Int32.Parse(l[0].ToString());
                return artikelID;
            }
            else
            {
                throw new System.ApplicationException(Sprachtools.Translate("Die angegebene Artikelnummer konnte nicht gefunden werden"));
            }

            
        }

        /// <summary>
        /// Reads only the first matching cost centre or cost unit, as typ says, and throws a
        /// translated ApplicationException when none matches.
        /// </summary>
        private static Int32 KostenstelleIDFinden(String kostenstellenNummer, KstKtrTyp typ)
        {
            Int32 kostenstellenID = 0;
            IList l = null;

            DB_Connection c = Benutzerverwaltung.User.Current.Datenbankverbindung;

            // The number is escaped into the text while the type goes in as the @typ parameter
            // with typ.ID. The same number can therefore exist once as a cost centre and once as a
            // cost unit.
            l = c.getSingleColumn_Raw("Select KostenstelleID from kostenstelle where Nummer='" + DbTools.Escape(kostenstellenNummer) + "' and eTyp=@typ", new Parameter("typ", typ.ID));
            if (l.Count > 0)
            {
               kostenstellenID = Int32.Parse(l[0].ToString());
               return  kostenstellenID;
            }
            else
            {
                throw new ApplicationException(Sprachtools.Translate("Die angegebene Kostenstellennummer konnte nicht gefunden werden"));
            }

        }

        /// <summary>
        /// Same pattern, resolving steuerschluessel.Nummer to SteuerschluesselID.
        /// </summary>
        private static Int32 SteuerschlüsselIDFinden(String steuerschlüsselNummer)
        {
            Int32 steuerschlüsselID = 0;
            IList l = null;

            DB_Connection c = Benutzerverwaltung.User.Current.Datenbankverbindung;

            l = c.getSingleColumn_Raw("Select SteuerschluesselID from steuerschluessel where Nummer='" + DbTools.Escape(steuerschlüsselNummer) + "'");
            if (l.Count > 0)
            {
                steuerschlüsselID = Int32.Parse(l[0].ToString());
                return steuerschlüsselID;
            }
            else
            {
                  throw new ApplicationException(Sprachtools.Translate("Die angegebene Steuerschlüsselnummer konnte nicht gefunden werden"));
            }
        }

        /// <summary>
        /// Copies every digit in order and drops all other characters, including every comma and
        /// dot. For example "12,50 EUR" becomes "1250" and returns 1250, and "a1b2" returns 12. A
        /// null str throws on Trim, and text without digits returns 0.
        /// </summary>
        private static decimal ParseAusText(string str)
        {//sucht irgendeine Zahl im gegeben Text
            string newStr = str.Trim();
            string strTemp = "";
            bool darfKommaSetzen = true;
            decimal nummer = 0;
            for (int i = 0; i < newStr.Length; i++)
            {
                // Character codes 48 to 57 are '0' to '9'.
                if (!(newStr[i]>= 48 && newStr[i]<=57))//Zahlen die erlaubt sind
                {
                    if (newStr[i] == ',') //wenn Komma gefunden wird das erste mal dann darfKommaSetzen auf false, das Komma selbst wird nicht übernommen
                    {
                        if (darfKommaSetzen)
                        {
                            darfKommaSetzen = false;
                        }
                    }
                    else if(newStr[i]=='-' && strTemp.Length==0)//Negative Zahlen zulässig am Anfang einer Zahl
                    {
                        // A minus is kept only before the first digit. Text whose only kept
                        // character is "-" fails TryParse and returns 0.
                        strTemp="-";
                    }
                }
                else
                {
                    strTemp = strTemp + newStr[i];
                }
            }


            if(Decimal.TryParse(strTemp, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out nummer))
            {

                return nummer;
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Keeps digits, dots and commas, then decides which separator is the decimal one from how
        /// often each occurs. A sign counts only as the first character after trimming. Empty or
        /// unparseable text returns 0.
        /// </summary>
        private static decimal Parse(string str)
        {//sucht irgendeine Zahl im gegeben Text
            string newStr = str.Trim();
            string strTemp = "";
            bool negativ = false;
            int komma = 0;
            int punkt=0;
            decimal nummer = 0;

            if (newStr.Length==0)
            {
                return 0;
            }

            // Only a leading '-' makes the result negative. A minus anywhere else is dropped with
            // the other non-separator characters.
            if (newStr[0]== '-')
            {
                negativ=true;
                newStr=newStr.Substring(1);
            }
            for (int i = 0; i < newStr.Length; i++)
            {
           
                    // The condition is true exactly for '0' to '9'.
                    if( !((int) newStr[i] < 48 || (int) newStr[i] > 57))//Zahlen die erlaubt sind
                    {
                        strTemp=strTemp+newStr[i];
                    }
                    else if(newStr[i]=='.')
                        {
                            punkt = punkt + 1;
                            strTemp = strTemp + newStr[i];
                        }
                        else if( newStr[i]==',')
                        {
                            komma = komma + 1;
                            strTemp = strTemp + newStr[i];
                        }
                }

            // More than one of both separators leaves no way to tell them apart, so the result is
            // 0.
            if(punkt>1 && komma>1) //ungültiger string, weil die Zahl mehrere punkte und kommas hat
            {
                return 0;
            }

            // Several dots can only be group separators. For example "1.234.567" becomes
            // "1234567".
            if(punkt>1) //nur punkte entfernen
            {
                strTemp = strTemp.Replace(".", ""); punkt = 0;
            }
            // Several commas are treated the same way. For example "1,234,567.89" becomes
            // "1234567.89", and its single dot then parses as the decimal point.
            if(komma>1)
            {
                strTemp = strTemp.Replace(",", ""); komma = 0;
            }
           // Here a single comma is taken as the decimal separator, so dots are removed and the
           // comma becomes a dot. For example "1.234.567,89" gives "1234567,89" and then
           // "1234567.89".
           if(komma==1) //hat Formatierung mit Punkten , danach Komma
            {
                strTemp = strTemp.Replace(".", "");
                strTemp = strTemp.Replace(',', '.');
            }


            // Parsing uses the invariant culture, so a lone dot is always the decimal point: "1.5"
            // gives 1.5. The sign removed earlier is applied afterwards.
            if(Decimal.TryParse(strTemp, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out nummer))
            {
                if(!negativ)
                    return nummer;
                else
                    return -nummer;
            }
            else
            {
                return 0;
            }
        }

        #region ArtikelAusKategorienKorrigieren
        /// <summary>
        /// The constructor does all the work. It fills KatalogArtikelListe and, for the uncreated
        /// case, writes catalogue articles and their category links.
        /// </summary>
        private class ArtikelAusKategorien
        {
            /// <summary>
            /// Holds the existing catalogue articles found for the categories, or those newly
            /// created when none existed. It stays empty for an empty category list.
            /// </summary>
            public List<LieferantenkatalogModul.Lieferantenkatalog> KatalogArtikelListe = new List<LieferantenkatalogModul.Lieferantenkatalog>();

            /// <summary>
            /// Erstellt aus einer Menge von Kategorien neue lieferantenartikel falls noch nicht vorhanden
            /// </summary>
            public ArtikelAusKategorien(List<int> kategorieIDs,LieferantenModul.Lieferant defaultLieferant,Fehlerdatei fehlerdatei)
            {
                // Returning here also keeps the query below from reading kategorieIDs[0] on an
                // empty list.
                if (kategorieIDs.Count == 0) return;

                //vorhandene Artikel finden
                string query = "SELECT DISTINCT lieferantenartikelstammid FROM lieferantenartikelkategorienzuordnung WHERE Kategorienid IN (" + kategorieIDs[0];
                // The IDs are ints and are joined straight into the IN list.
                for (int i = 1; i < kategorieIDs.Count; i++)
                    query = query + "," + kategorieIDs[i];
                query = query + ")";

                // Each distinct lieferantenartikelstammid linked to any of the categories becomes
                // one Lieferantenkatalog.
                using (var reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
                {
                    while (reader.Read())
                        this.KatalogArtikelListe.Add(new LieferantenkatalogModul.Lieferantenkatalog(reader.GetInt32("lieferantenartikelstammid")));
                }

                //Wenn es solche Artikel noch nicht gibt dann erstellen der Artikelstämme
                if (kategorieIDs.Count > 0 && KatalogArtikelListe.Count == 0 && defaultLieferant != null)
                {//solange mind eine zugeordnete Kategorie da ist
                    
                    // Creation runs only when none of the given categories has a single catalogue
                    // article and a default supplier was given. If even one exists, nothing is
                    // created.
                    query = "SELECT DISTINCT basisartikelid FROM artikelkategorienzuordnung WHERE Kategorienid IN (" + kategorieIDs[0];
                    for (int i = 1; i < kategorieIDs.Count; i++)
                        query = query + "," + kategorieIDs[i];
                    query = query + ")";

                    List<ArtikelModul.Artikel> gefundeneArtikel= new List<ArtikelModul.Artikel>();
                    using (var reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
                    {
                        while (reader.Read())
                        {              
                            try
                            {
                                // Each base article linked to the categories contributes its
                                // DefaultVariante. An article that fails to load is skipped
                                // silently.
                                gefundeneArtikel.Add(new ArtikelModul.BasisArtikel(Benutzerverwaltung.User.Current, reader.GetInt32("basisartikelid")).DefaultVariante);
                               
                            }
                            catch { }//falls mal ein artikel nicht auffindbar ist,dann ignorieren

                        }  
                    }
                    
                    LieferantenkatalogModul.Lieferantenkatalog lal ;
                    //im jeden artikel welcher noch keinen Katalogartikel besitzt diesen erstellen
                    foreach (ArtikelModul.Artikel artikel in gefundeneArtikel)
                    {
                        // Every article gets its own transaction. A failure rolls back only that
                        // article, logs a generic message and moves on to the next one.
                        try
                        {
                            Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

                            lal = new LieferantenkatalogModul.Lieferantenkatalog();
                            //Wenn der artikel für diesen Lant bereits erstellt wurde der Bestellnummer ein ! hinzufügen
                            string datum = DateTime.Now.ToString();
                            // The pattern starts with "!IMPORT_", where '_' is the SQL LIKE
                            // single-character wildcard, so it also matches the "!IMPORT " numbers
                            // written below. If a number for the same timestamp text exists, the
                            // newest one gets a "!" appended. For example, a second article in the
                            // same second gets "!IMPORT <time>!".
                            string checkQuery = "SELECT aBestellnummer FROM lieferantenartikelstamm WHERE aBestellnummer LIKE '!IMPORT_" + DbTools.Escape(datum) + "%' ORDER BY lieferantenartikelstammid DESC LIMIT 1";
                            using (var reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(checkQuery))
                            {
                                if (reader.Read())
                                    lal.Bestellnummer = reader.GetString("aBestellnummer") + "!";
                                else
                                    lal.Bestellnummer = "!IMPORT " + datum;
                            }

                            // Names, purchase unit and EK-to-VK factor are copied from the article
                            // and its base article. The default supplier is set on every created
                            // entry.
                            lal.Lieferant = defaultLieferant;
                            lal.Artikel = artikel;
                            lal.Bezeichnung1 = artikel.Bezeichnung;
                            lal.Bezeichnung2 = artikel.Beschreibung;
                            lal.Einheit = artikel.BasisArtikel.EKEinheit;
                            lal.FaktorEkZuVK = artikel.BasisArtikel.FaktorEkZuVK;
                            lal.Preisvorschlagen = true;

                            // Save runs before the category links below, which use lal.ID. The
                            // entry is added to the list before the links are written, so it stays
                            // in the list even if a later step fails and the transaction is rolled
                            // back.
                            lal.Save();
                            lal.LeaveEditmode();
                            KatalogArtikelListe.Add(lal);

                            //für diesen katalogartikel zur vorhandenen Artikelkategorie eine dazu gehörende Lieferantenartikelkategorie finden
                            using (var reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT Kategorienid FROM artikelkategorienzuordnung WHERE basisartikelid=" + artikel.BasisArtikel.ID))
                            {
                                // Links the new catalogue article to every category of its base
                                // article, not just to those in kategorieIDs.
                                while (reader.Read())
                                {
                                    Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("INSERT INTO lieferantenartikelkategorienzuordnung (kategorienid,lieferantenartikelstammid) VALUES (" + reader.GetInt32("Kategorienid") + "," + lal.ID + ")");
                                    
                                }
                            }

                            // The commit makes the article and all its links permanent together;
                            // only after that is success logged.
                            Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                            fehlerdatei.Hinzufügen("Preisliste Meldung: Katalogartikel " + lal.Bestellnummer + " erstellt");
                        }
                        catch
                        {
                            // Any exception from the transaction reverts this article's writes;
                            // the log message does not name the article.
                            Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                            fehlerdatei.Hinzufügen("Preisliste Meldung: Katalogartikel konnte nicht erstellt werden");
                        }

                    }
                }
            }
        }
        #endregion ArtikelAusKategorienKorrigieren
   }

    /// <summary>
    /// Holds values for import as an ILagerObjekt. Serial, charge, drawing number, version, name,
    /// remarks, EKP, VKP and quantity are stored. The date, supplier and manufacturer properties
    /// always read null and discard any value set.
    /// </summary>
    class ImportLagerobjekt:LagerModul.ILagerObjekt
    {
        /// <summary>
        /// String fields start empty, so their getters return "" rather than null until set.
        /// </summary>
        string serial = "";
        string charge = "";
        string zeichnungsnummer = "";
        string version="";
        string bezeichnung="";
        string bemerkungen="";
        decimal ekp;
        decimal vkp; 
        /// <summary>
        /// Gibt die Seriennummer zurück
        /// </summary>
        public String Serial
        {
            get { return serial; }
            set { serial = value; }
        }

        /// <summary>
        /// Gibt die Chargennummer zurück
        /// </summary>
        public String Charge
        {
            get { return charge; }
            set { charge = value; }
        }

        /// <summary>
        /// Zeichnungsnummer
        /// </summary>
        public String Zeichnungsnummer
        {
            get { return zeichnungsnummer; }
            set { zeichnungsnummer = value; }
        }

        /// <summary>
        /// Version
        /// </summary>
        public String Version
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// Bezeichnung
        /// </summary>
        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        /// <summary>
        /// Bemerkungen
        /// </summary>
        public string Bemerkungen
        {
            get { return bemerkungen; }
            set { bemerkungen = value; }
        }

        /// <summary>
        /// Dati  der Herstellung
        /// </summary>
        public FenvitoDate HerstellungsDatum
        {
            // Always null; the setter below keeps nothing.
            get
            {
                return null;
            }
            set
            {
                
            }
        }

        /// <summary>
        /// Datum der gültigkeit
        /// </summary>
        public FenvitoDate VerfallsDatum
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Datum des Wareneingangs
        /// </summary>
        public FenvitoDate EinkaufsDatum
        {
            get
            {
                return null;
            }
            set
            {

            }
        }

        public decimal EKP
        {
            get
            {
                return ekp;
            }
            set
            {
                ekp = value;
            }
        }

        public decimal VKP
        {
            get
            {
                return vkp;
            }
            set
            {
                vkp = value;
            }
        }

        /// <summary>
        /// Lieferant von dem der Artikel bezogen wurde
        /// </summary>
        public LieferantenModul.Lieferant Lieferant
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Hersteller des Artikels
        /// </summary>
        public LieferantenModul.Lieferant Hersteller
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Backing field for Menge, which has no counterpart among the other stored values and
        /// defaults to 0.
        /// </summary>
        private decimal menge;

        /// <summary>
        /// Mengenangabe für Import.
        /// </summary>
        public decimal Menge
        {
            get { return menge; }
            set { menge = value; }
        }
    }



    class SprachtextImporter
    {
        /// <summary>
        /// Fügt einer Texteid einen neue Sprache hinzu bzw bearbeitet sie
        /// </summary>
        public  static void Hinzufügen(int textZuoID, int sprachid, string text)
        {
            // A zero text assignment ID or language ID makes the call do nothing.
            if (textZuoID == 0 || sprachid == 0) return;
         
            // The text is stored as RTF, converted first unless it already is.
            string atext = Converter.ConvertToRtfIfNot(text);

            using (var reader =Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT atext FROM sprachtext WHERE texteid=" + textZuoID + " AND sprachid=" + sprachid))
            {
         
                if (reader.Read())
                {
                    // An existing text for this assignment and language is not replaced. The new
                    // RTF is appended to it with ConcatRtf, so importing the same text twice
                    // stores it twice.
                    Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE sprachtext SET atext='" + DbTools.Escape(Converter.ConcatRtf(reader.GetString("atext"), atext))
                        + "' WHERE texteid=" + textZuoID + " AND sprachid=" + sprachid);
                    
                }
                else
                {
                    //wenn noch kein atext zur textzuordnung besteht, dann erstellen
                    using (var idreader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT textzuordnungid FROM textzuordnung WHERE textzuordnungid=" + textZuoID))
                    {
                        // Creates the textzuordnung row with this exact ID if it is missing, so
                        // the sprachtext row inserted next has an assignment to belong to.
                        if (!idreader.Read())
                        {
                            Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("INSERT INTO textzuordnung (textzuordnungid) VALUES (" + textZuoID + ")");
                           
                        }
                    }
                    //atext zur Zuordnung erstellen/einfügen
                    Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("INSERT INTO sprachtext (texteid,sprachid,atext)VALUES (" + textZuoID + "," + sprachid + ",'" + DbTools.Escape(atext) + "')");

                }
            }
          
        }

  
    }
}
