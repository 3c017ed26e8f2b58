/*
 * Models one fixed asset as an in-memory record of the Anlagegut table, with its depreciation
 * settings, its image and its related parts and write-downs. The constructors create an empty
 * asset, load one row by ID, or copy another asset under a newly generated inventory number.
 * Depreciation helpers work out the rate and method for a year, and the start and end of
 * depreciation, from the method, switch year, useful life and dates. Parts, changes and
 * write-downs are each queried once on first access and then cached. Save checks the data and
 * inserts or updates inside a transaction, with isnew choosing between insert and update. Delete
 * removes the dependent rows before the record.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using Fenvito.Globalization;

using AnlagenBuchhaltung.Kategorien;
using Kategorie = AnlagenBuchhaltung.Kategorien.Kategorie;
using LieferantenModul;

namespace AnlagenBuchhaltung.AnlagenGüter
{
    /// <summary>
    /// Anlagegut
    /// </summary>
    public class Anlagengut : ILockableDatensatz
    {
        // Variablendefinitionen
        private int anlagegutID;
        /// <summary>
        /// Loaded only on demand: Bestandteile, Veränderungen and AbZuschreibung fill these three
        /// lists on first read and keep them until the object is discarded.
        /// </summary>
        private Kategorie kategorie;
        private IList bestandteile;
        private IList veränderungenAkListe;
        private IList abZuschreibung;
        private string aInventarNr = "";
        private string belegNr = "";
        private string seriennummer = "";
        private string aBezeichnung = "";
        private string aBemerkung = "";
        private string aStandort = "";
        private int standortID;
        private string raum = "";
        private int arbeitsplatzID;
        private string notizen = "";
        private string aNutzer = "";
        private int nutzerID;
        private NutzerTyp nutzerTyp;

        private decimal einkaufspreis;
        /// <summary>
        /// Anschaffungsnebenkosten; it is added to the purchase price when acquisition cost is
        /// computed.
        /// </summary>
        private decimal ank;
        private decimal preisnachlass;
        /// <summary>
        /// Holds the value last computed by AnschaffungskostenBerechnen; Save writes this field as
        /// it stands and does not recompute it.
        /// </summary>
        private decimal anschaffungskosten;
        private decimal verkaufspreis;

        private FenvitoDate dateKaufdatum;
        private FenvitoDate dateVerkaufsdatum;

        private int nutzungsdauer;
        private FenvitoDate dateBaubeginn;
        private FenvitoDate dateBauende;
        /// <summary>
        /// Stored and copied but not used in any calculation in this class.
        /// </summary>
        private bool bErinnerungswert;
        /// <summary>
        /// Loaded and saved with the row; this class never changes it itself.
        /// </summary>
        private int versionHash;

        private FenvitoDate dateAbschreibung;
        /// <summary>
        /// Percentage form of the declining-balance rate, kept in step with afaSatzF by both rate
        /// properties (30 here means 0.30 there).
        /// </summary>
        private decimal afaSatz = 0;
        private decimal afaSatzF = 0;
        private decimal abschreibungsbetrag;
        private bool direkteAbschr = false;
        private AbschreibungsMethode abschreibungsMethode;

        private decimal gesamtleistung;
        private decimal leistungImJahr;
        private decimal restwert;
        private decimal buchwert;
        /// <summary>
        /// Zero means no switch; a positive value makes GetAbschreibungsMethode pick declining
        /// balance before that year and straight-line from it on.
        /// </summary>
        private int wechselJahrDegNachLin;
        private bool deleted;
        /// <summary>
        /// Decides between insert and update in Save; only the parameterless and copy constructors
        /// and Load set it, and a successful Save clears it.
        /// </summary>
        private bool isnew;

        private bool modified;
        /// <summary>
        /// Last image known to be in the database. SaveAnlagegutBild compares it with imageData by
        /// reference to decide whether to write the blob.
        /// </summary>
        private byte[] oldImageData;
        private byte[] imageData;

        private Lieferant lieferant;
        private int lieferantID;

        private User user;
        private DB_Connection dbConn;

        /// <summary>
        /// The Faktor constants are multiples of the straight-line rate and the Max constants are
        /// percentage caps. Save uses the three Max constants directly but writes the multipliers
        /// inline with the same values.
        /// </summary>
        public const int DegressivAfaFaktorBis2005 = 2;
        public const int DegressivAfaFaktorAb2006 = 3;
        public const decimal DegressivAfaFaktorAb2009 = 2.5M;
        public const int MaxDegressivAfaBis2005 = 20;
        public const int MaxDegressivAfaAb2006 = 30;
        public const int MaxDegressivAfaAb2009 = 25;

        private bool kalkulatorisch;
        private decimal wiederbeschaffungswert;
        private decimal schrottwert;
        private decimal vollabgangWert;
        private FenvitoDate vollabgangDatum;
        private int nutzungsdauerKalkulatorisch;

        /// <summary>
        /// Backing field for EndeAbschreibung; the getter overwrites it on every read, so a value
        /// put here by the setter lasts only until the next get.
        /// </summary>
        private DateTime endeAbschreibung;

        /// <summary>
        /// Used twice: as the running-number suffix that InventarNr_Bestimmen starts from, and as
        /// the day-of-year multiplier in the SortByDate key.
        /// </summary>
        private const int fortlfd = 10000;

        /// <summary>
        /// Leeres Anlagegut erstellen.
        /// </summary>
        public Anlagengut()
        {
            // The parameterless constructor does not fill the user field; only the ID constructor
            // sets it.
            dbConn = User.Current.Datenbankverbindung;
            anlagegutID = 0;
            isnew = true;
            // A new asset starts with today's date as returned by the database connection, and its
            // depreciation date starts equal to that purchase date.
            dateKaufdatum = new FenvitoDate(User.Current.Datenbankverbindung.GetDate());
            dateAbschreibung = dateKaufdatum;
            AbschreibungsMethode = AbschreibungsMethode.linear;
        }

        /// <summary>
        /// Lädt ein Anlagegut anhand seiner AnlagegutID. Bei der ID 0 wird nichts geladen.
        /// </summary>
        /// <param name="id">die zu ladende AnlagegutID</param>
        public Anlagengut(int id)
        {
            user = User.Current;
            dbConn = User.Current.Datenbankverbindung;
            // With ID 0 nothing is read, so every field keeps its default and isnew stays false.
            if (id != 0)
            {
                Load(id);
            }
        }

        /// <summary>
        /// Erstellt ein neues Anlagegut aus einem anderen Anlagegut. Allerdings werden
        /// keine Bestandteile und Leistungen übernommen.
        /// </summary>
        public Anlagengut(Anlagengut original)
        {
            dbConn = User.Current.Datenbankverbindung;
            anlagegutID = 0;
            // Daten des Anlagegutes werden in das neue Anlagegut übertragen
            kategorie = original.Kategorie;
            // The inventory number is generated again for the copied category rather than copied,
            // so the copy does not take the original's number; the original must have a category,
            // because InventarNr_Bestimmen reads its number.
            InventarNr = InventarNr_Bestimmen(original.Kategorie);
            aBezeichnung = original.Bezeichnung;
            standortID = original.StandortID;
            arbeitsplatzID = original.ArbeitsplatzID;
            aNutzer = original.Nutzer;
            nutzerID = original.NutzerID;
            nutzerTyp = original.nutzerTyp;
            aBemerkung = original.Bemerkung;
            einkaufspreis = original.Einkaufspreis;
            ank = original.Anschaffungsnebenkosten;
            preisnachlass = original.Preisnachlass;
            verkaufspreis = original.Verkaufspreis;
            dateKaufdatum = original.dateKaufdatum;
            dateVerkaufsdatum = original.dateVerkaufsdatum;
            nutzungsdauer = original.Nutzungsdauer;
            dateBaubeginn = original.dateBaubeginn;
            dateBauende = original.dateBauende;
            bErinnerungswert = original.bErinnerungswert;
            BelegNr = original.BelegNr;
            versionHash = original.VersionHash;
            dateAbschreibung = original.dateAbschreibung;
            // Set through the property so that afaSatzF is derived from the copied percentage.
            AfaSatzDegressiv = original.afaSatz;
            abschreibungsbetrag = original.abschreibungsbetrag;
            buchwert = original.buchwert;
            abschreibungsMethode = original.abschreibungsMethode;
            restwert = original.restwert;
            gesamtleistung = original.gesamtleistung;
            leistungImJahr = original.LeistungImJahr;
            direkteAbschr = original.direkteAbschr;
            // Neither image field has been assigned in this constructor, so both are null, compare
            // equal, and no blob is written.
            SaveAnlagegutBild();
            // Marked new so that the next Save inserts a row and assigns a fresh ID.
            isnew = true;
        }

        public string Seriennummer
        {
            get
            {
                return seriennummer;
            }
            set
            {
                seriennummer = value;
            }
        }

        /// <summary>
        /// Der Lieferant dieses Anlagegutes. Es wird immer der erste (wahrscheinlich einzige) 
        /// Lieferant geliefert.
        /// </summary>
        public Lieferant Lieferant
        {
            get
            {
                // Lazy load: a supplier object is built from the stored ID only when none is
                // cached and the ID is valid by DatensatzToolkit's rule; otherwise the cached
                // value, possibly null, is returned.
                if (lieferant == null && DatensatzToolkit.IsValidID(lieferantID))
                {
                    lieferant = new Lieferant(lieferantID);
                }

                return lieferant;
            }
            set
            {
                lieferant = value;
                // Keeps the stored ID in step with the object, so Save writes the supplier of
                // whatever was last assigned here.
                lieferantID = DatensatzToolkit.GetNullSafeID(value);
            }
        }
        #region Methoden

        public AbschreibungsMethode AbschreibungsMethode
        {
            get
            {
                return abschreibungsMethode;
            }
            set
            {
                abschreibungsMethode = value;
            }
        }

        /// <summary>
        /// Die effektive Abschreibungsmethode wird in Abhängikeit vom
        /// Wechseljahr bestimmt.
        /// </summary>
        public AbschreibungsMethode GetAbschreibungsMethode(int Jahr)
        {
            // The two low-value-asset methods are returned as they are, whatever the switch year
            // says.
            if (this.AbschreibungsMethode == AbschreibungsMethode.SofortabschreibungGWG)
            {
                return AbschreibungsMethode.SofortabschreibungGWG;
            }

            if (this.AbschreibungsMethode == AbschreibungsMethode.AbschreibungGWGseit2008)
            {
                return AbschreibungsMethode.AbschreibungGWGseit2008;
            }
            
            // A switch year overrides the stored method for all other methods. With
            // WechseljahrDegNachLin 4, Jahr 3 gives degressiv and Jahr 4 or later gives linear.
            if (WechseljahrDegNachLin > 0)
            {
                if (Jahr < WechseljahrDegNachLin)
                {
                    return AbschreibungsMethode.degressiv;
                }
                return AbschreibungsMethode.linear;
            }
            return AbschreibungsMethode;

        }

        /// <summary>
        /// Returns the yearly rate in percent for the method in effect in the given year, as chosen
        /// by GetAbschreibungsMethode.
        /// </summary>
        public decimal GetAfaSatz(int Jahr)
        {
            AbschreibungsMethode abschreibungsMethode = GetAbschreibungsMethode(Jahr);
            if (abschreibungsMethode == AbschreibungsMethode.degressiv)
            {
                return AfaSatzDegressiv;
            }
            if (abschreibungsMethode == AbschreibungsMethode.linear || abschreibungsMethode == AbschreibungsMethode.AbschreibungGWGseit2008)
            {
                // Straight-line rate from the useful life in years, for example 100 / 8 = 12.5; a
                // useful life of 0 makes this decimal division throw DivideByZeroException.
                return 100M / Nutzungsdauer;
            }
            if (abschreibungsMethode == AbschreibungsMethode.SofortabschreibungGWG)
            {
                return 100;
            }
            else
            {
                // Every other method, performance-based depreciation included, gets rate 0 here.
                return 0;
            }
        }

        /// <summary>
        /// Legt den anzuwendenden degressiven AFA-Satz fest. Der AfaSatz wird in
        /// Prozent angegeben. d.h. für dreißigprozentige degresive Abschreibung
        /// muss 30 übergeben werden.
        /// </summary>
        public decimal AfaSatzDegressiv
        {
            get
            {
                return afaSatz;
            }
            set
            {
                afaSatz = value;
                // Keeps the factor form in step: setting 30 stores 0.30 in afaSatzF.
                afaSatzF = value / 100;
            }
        }

        /// <summary>
        /// Legt den anzuwendenden degressiven AFA-Satz als Faktor fest.
        /// d.h. für dreißigprozentige degresive Abschreibung
        /// muss  0.30 übergeben werden.
        /// </summary>
        public decimal AfaSatzFaktorDegressiv
        {
            get
            {
                return afaSatzF;
            }
            set
            {
                afaSatzF = value;
                // The reverse of AfaSatzDegressiv: setting 0.25 stores 25 as the percentage.
                afaSatz = value * 100;
            }
        }

        #endregion

        #region propertys

        public NutzerTyp NutzerTyp
        {
            get
            {
                return nutzerTyp;
            }
            set
            {
                nutzerTyp = value;
            }
        }

        public Kategorie Kategorie
        {
            get
            {
                return kategorie;
            }
            set
            {
                kategorie = value;
            }
        }

        /// <summary>
        /// Das Bild von diesem Anlagegut.
        /// </summary>
        public byte[] ImageData
        {
            get
            {
                return imageData;
            }
            set
            {
                imageData = value;
            }
        }

        /// <summary>
        /// Das Wechseljahr sagt, wann von degressiver auf lineare
        /// Abschreibung umgestellt wird.
        /// </summary>
        public int WechseljahrDegNachLin
        {
            get
            {
                return wechselJahrDegNachLin;
            }
            set
            {
                wechselJahrDegNachLin = value;
            }
        }

        /// <summary>
        /// Freitextliches Feld für Notizen.
        /// </summary>
        public string Notizen
        {
            get
            {
                return notizen;
            }
            set
            {
                notizen = value;
            }
        }

        public string Bezeichnung
        {
            get
            {
                return aBezeichnung;
            }
            set
            {
                aBezeichnung = value;
            }
        }

        public string InventarNr
        {
            get
            {
                return aInventarNr;
            }
            set
            {
                aInventarNr = value;
            }
        }

        /// <summary>
        /// Der Standort dieses Anlagegutes.
        /// </summary>
        public string Standort
        {
            get
            {
                return aStandort;
            }
            set
            {
                aStandort = value;
            }
        }

        /// <summary>
        /// Die ID vom Standort dieses Anlagegutes.
        /// </summary>
        public int StandortID
        {
            get
            {
                return standortID;
            }
            set
            {
                standortID = value;
            }
        }

        /// <summary>
        /// Der Nutzer (Name des Admi) des Anlagengutes.
        /// </summary>
        public string Nutzer
        {
            get
            {
                return aNutzer;
            }
            set
            {
                aNutzer = value;
            }
        }

        /// <summary>
        /// Die ID des Arbeitsplatzes, an dem sich das Anlagegu befindet.
        /// </summary>
        public int ArbeitsplatzID
        {
            get
            {
                return arbeitsplatzID;
            }
            set
            {
                arbeitsplatzID = value;
            }
        }

        /// <summary>
        /// Die ID des Admin, dem dieses Anlagegut zugeordnet ist.
        /// </summary>
        public int NutzerID
        {
            get
            {
                return nutzerID;
            }
            set
            {
                nutzerID = value;
            }
        }

        public string Bemerkung
        {
            get
            {
                return aBemerkung;
            }
            set
            {
                aBemerkung = value;
            }
        }

        public int Nutzungsdauer
        {
            get
            {
                return nutzungsdauer;
            }
            set
            {
                nutzungsdauer = value;
            }
        }

        public int NutzungsdauerMonate
        {
            get
            {
                // Useful life converted to months, for example 5 years gives 60.
                return nutzungsdauer * 12;
            }
        }

        public decimal Einkaufspreis
        {
            get
            {
                return einkaufspreis;
            }
            set
            {
                einkaufspreis = value;
            }
        }

        public decimal Anschaffungsnebenkosten
        {
            get
            {
                return ank;
            }
            set
            {
                ank = value;
            }
        }

        public decimal Anschaffungskosten
        {
            get
            {
                // Read-only; its value comes from AnschaffungskostenBerechnen, which Load calls
                // and which the caller must call again after changing price, side costs or
                // discount.
                return anschaffungskosten;
            }
        }

        public decimal Preisnachlass
        {
            get
            {
                return preisnachlass;
            }
            set
            {
                preisnachlass = value;
            }
        }

        public decimal Verkaufspreis
        {
            get
            {
                return verkaufspreis;
            }
            set
            {
                verkaufspreis = value;
            }
        }

        public int VersionHash
        {
            get
            {
                return versionHash;
            }
            set
            {
                versionHash = value;
            }
        }

        public bool DirekteAbschreibung
        {
            get
            {
                return direkteAbschr;
            }
            set
            {
                direkteAbschr = value;
            }
        }

        public decimal Gesamtleistung
        {
            get
            {
                return gesamtleistung;
            }
            set
            {
                gesamtleistung = value;
            }
        }

        public decimal LeistungImJahr
        {
            get
            {
                return leistungImJahr;
            }
            set
            {
                leistungImJahr = value;
            }
        }

        public decimal Restwert
        {
            get
            {
                return restwert;
            }
            set
            {
                restwert = value;
            }
        }

        public decimal Buchwert
        {
            get
            {
                return buchwert;
            }
            set
            {
                buchwert = value;
            }
        }

        /// <summary>
        /// Die Nummer des Beleges, der der Anlageguteingang bestätigt
        /// </summary>
        public string BelegNr
        {
            get
            {
                return belegNr;
            }
            set
            {
                belegNr = value;
            }
        }

        public bool Erinnerungswert
        {
            get
            {
                return bErinnerungswert;
            }
            set
            {
                bErinnerungswert = value;
            }
        }

        public DateTime BeginnAbschreibung
        {
            get
            {
                DateTime date;
                // Assets with a construction end date start depreciating from that date; all
                // others start from the purchase date.
                if (DateBauende != null)
                {
                    date = DateBauende.Date;
                }
                else
                {
                    date = DateKaufdatum.Date;
                }

                return date.Date;
            }
        }

        public DateTime KaufDatum
        {
            get
            {
                return dateKaufdatum.Date;
            }
        }

        public DateTime EndeAbschreibung
        {
            get
            {
                // The end is the start plus the useful life in months minus one, counting the
                // start month as the first. For 5 years this is 59 months after the start, the
                // 60th month inclusive. The branches below pick the same start date as
                // BeginnAbschreibung.
                DateTime ende = BeginnAbschreibung.AddMonths(nutzungsdauer * 12 - 1);
                if (DateBauende != null)
                {
                    ende = DateBauende.Date.AddMonths(nutzungsdauer * 12 - 1);
                }
                else
                {
                    ende = DateKaufdatum.Date.AddMonths(nutzungsdauer * 12 - 1);
                }

                // The computed end replaces any value set before, including the one Load read from
                // dateEndeAbschreibung.
                endeAbschreibung = ende;
                return endeAbschreibung;
            }
            set
            {
                endeAbschreibung = value;
            }
        }

        public FenvitoDate DateKaufdatum
        {
            get
            {
                return dateKaufdatum;
            }
            set
            {
                dateKaufdatum = value;
            }
        }

        public FenvitoDate DateVerkaufsdatum
        {
            get
            {
                return dateVerkaufsdatum;
            }
            set
            {
                dateVerkaufsdatum = value;
            }
        }

        public FenvitoDate DateBaubeginn
        {
            get
            {
                return dateBaubeginn;
            }
            set
            {
                dateBaubeginn = value;
            }
        }

        public FenvitoDate DateBauende
        {
            get
            {
                return dateBauende;
            }
            set
            {
                dateBauende = value;
            }
        }

        public string Raum
        {
            get
            {
                return raum;
            }
            set
            {
                raum = value;
            }
        }

        public bool Kalkulatorisch
        {
            get
            {
                return kalkulatorisch;
            }
            set
            {
                kalkulatorisch = value;
            }
        }

        public decimal Wiederbeschaffungswert
        {
            get
            {
                return wiederbeschaffungswert;
            }
            set
            {
                wiederbeschaffungswert = value;
            }
        }

        public decimal Schrottwert
        {
            get
            {
                return schrottwert;
            }
            set
            {
                schrottwert = value;
            }
        }

        public decimal Vollabgangwert
        {
            get
            {
                return vollabgangWert;
            }
            set
            {
                vollabgangWert = value;
            }
        }

        public FenvitoDate VollabgangDatum
        {
            get
            {
                return vollabgangDatum;
            }
            set
            {
                vollabgangDatum = value;
            }
        }

        public int NutzungsdauerKalkulatorisch
        {
            get
            {
                return nutzungsdauerKalkulatorisch;
            }
            set
            {
                nutzungsdauerKalkulatorisch = value;
            }
        }

        #endregion

        /// <summary>
        /// Lädt ein Anlagegut anhand seiner AnlagegutID
        /// </summary>
        /// <param name="id">die zu ladende AnlagegutID</param>
        private void Load(int id)
        {
            if (dbConn != null)
            {
                // reader
                string query = "Select * from Anlagegut where AnlagegutID =" + id;
                using (IDataReaderEx reader = dbConn.getResultReaderEx(query))
                {

                    if (!reader.Read())
                    {
                        throw new ApplicationException(Sprachtools.Translate("Anlagegut wurde nicht gefunden!"));
                    }
                    // programmvariablensetzen
                    anlagegutID = id;

                    // Each load builds a new category object from the stored category ID.
                    kategorie = new Kategorie(Benutzerverwaltung.User.Current, reader.GetNullsafeInt("kategorieID"));
                    aInventarNr = reader.GetString("aInventarNr");
                    aBezeichnung = reader.GetString("aBezeichnung");
                    arbeitsplatzID = reader.GetNullsafeInt("ArbeitsplatzID");
                    standortID = reader.GetNullsafeInt("StandortID");
                    aNutzer = reader.GetString("aNutzer");
                    nutzerID = reader.GetNullsafeInt("NutzerID");
                    nutzerTyp = NutzerTyp.GetByID(reader.GetInt32("NutzerTypID"));
                    aBemerkung = reader.GetString("aBemerkung");
                    raum = reader.GetString("aRaum");
                    einkaufspreis = reader.GetDecimal("fpEinkaufspreis");
                    ank = reader.GetDecimal("fpANK");
                    preisnachlass = reader.GetDecimal("fpPreisnachlass");
                    verkaufspreis = reader.GetDecimal("fpVerkaufspreis");
                    dateKaufdatum = reader.GetFenvitoDate("dateKaufdatum");
                    dateVerkaufsdatum = reader.GetFenvitoDate("dateVerkaufsdatum");
                    nutzungsdauer = reader.GetInt32("Nutzungsdauer");
                    dateBaubeginn = reader.GetFenvitoDate("dateBaubeginn");
                    dateBauende = reader.GetFenvitoDate("dateBauende");
                    bErinnerungswert = reader.GetBoolean("bErinnerungswert");
                    BelegNr = reader.GetString("BelegNr");
                    versionHash = reader.GetInt32("VersionHash");
                    dateAbschreibung = reader.GetFenvitoDate("dateAbschreibung");
                    // Set through the property so that afaSatzF is derived from the stored
                    // percentage as well.
                    AfaSatzDegressiv = reader.GetDecimal("fpAfaSatz");
                    abschreibungsMethode = AbschreibungsMethode.GetByID(reader.GetInt32("AbschreibungsMethodeID"));
                    restwert = reader.GetDecimal("fpRestwert");
                    gesamtleistung = reader.GetDecimal("fpGesamtleistung");
                    leistungImJahr = reader.GetDecimal("fpLeistungImJahr");
                    direkteAbschr = reader.GetBoolean("bDirekteAbschr");
                    wechselJahrDegNachLin = reader.GetInt32("wechseljahrDegNachLin");
                    kalkulatorisch = reader.GetBoolean("bKalkulatorisch");
                    wiederbeschaffungswert = reader.GetDecimal("fpWiederbeschaffungswert");
                    schrottwert = reader.GetDecimal("fpSchrottwert");
                    nutzungsdauerKalkulatorisch = reader.GetInt32("NutzungsdauerKalkulatorisch");
                    lieferantID = reader.GetNullsafeInt("lieferantID");
                    
                    seriennummer = reader.GetString("aSeriennummer");
                    // Goes through the setter, but the getter recomputes from dates and useful
                    // life, so this stored value is replaced when the property is read.
                    EndeAbschreibung = reader.GetDateTime("dateEndeAbschreibung");

                    Notizen = reader.GetString("aNotizen");
                    // The book value starts at the acquisition cost computed from the just-read
                    // price, side costs and discount.
                    buchwert = AnschaffungskostenBerechnen();
                    // Needs anlagegutID, which is set above, because the blob is looked up by ID.
                    LoadAnlagegutBild();
                }
            }
            // Kalkulation
            anschaffungskosten = AnschaffungskostenBerechnen();

            // Set even when no row was read because dbConn was null.
            isnew = false;
        }

        /// <summary>
        /// Lädt die ImageData vom Anlagegut
        /// </summary>
        private void LoadAnlagegutBild()
        {
            // Reads the image blob of this asset's ID; a null result leaves both image fields
            // without a picture.
            byte[] content = dbConn.ReadBlob("AnlagegutBild", "blobAnlagegutBild", "AnlagegutID", ID);
            if (content == null)
            {
                imageData = null;
            }
            else
            {
                imageData = content;
                // Remembering the loaded array means that SaveAnlagegutBild writes again only
                // after a different array is assigned to ImageData; changing bytes inside the same
                // array does not count as a change.
                oldImageData = content;
            }
        }

        /// <summary>
        /// Alle Bestandteile dieses Anlagegutes. Erstmals gelesene Bestandteile bleiben 
        /// bis auf weiteres im Speicher. Nutzen Sie aus diesem Grund die Garbage Collection 
        /// für dieses Objekt mit Bedacht.
        /// </summary>
        public IList Bestandteile
        {
            get
            {
                // The query runs only on the first read; later reads return the same list, so
                // parts added in the database after that are not seen on this object.
                if (bestandteile == null)
                {
                    bestandteile = new ArrayList();
                    DB_Connection db = User.Current.Datenbankverbindung;

                    // Only rows whose change kind is Bestandteil or Zugang count as parts. They
                    // are sorted by construction end, or by purchase date where that is null, and
                    // each ID comes back as a string and is parsed before the part is loaded.
                    IList bestandteilList = db.getSingleColumn("SELECT AnlageTeileID FROM anlageTeile WHERE AnlagegutID = " +
                        anlagegutID + " AND ArtAkVeraenderungID IN (" +
                        AnlageTeile.AkVeränderung.Bestandteil.ID + "," + AnlageTeile.AkVeränderung.Zugang.ID +
                        ") ORDER BY COALESCE(dateBauende, dateKaufdatum)");

                    AnlageTeile.AnlageTeil at;
                    foreach (string str in bestandteilList)
                    {
                        at = new AnlagenBuchhaltung.AnlageTeile.AnlageTeil(int.Parse(str));
                        bestandteile.Add(at);
                    }
                }
                return bestandteile;
            }
        }

        public IList Veränderungen
        {
            get
            {
                // Unlike Bestandteile, this list takes every change row of the asset, whatever its
                // kind, in the same date order, and is likewise cached after the first read.
                if (veränderungenAkListe == null)
                {
                    veränderungenAkListe = new ArrayList();
                    
                    string sql =
                        "SELECT AnlageTeileID FROM anlageTeile WHERE AnlagegutID =" + anlagegutID
                        + " ORDER BY COALESCE(dateBauende, dateKaufdatum)";

                    using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(sql))
                    {
                        while (r.Read())
                        {
                            AnlageTeile.AnlageTeil at = new AnlagenBuchhaltung.AnlageTeile.AnlageTeil(r.GetInt32("AnlageTeileID"));
                            veränderungenAkListe.Add(at);
                        }
                    }
                }

                return veränderungenAkListe;
            }
        }

        /// <summary>
        /// Alle Abzuschreibungen, die an diesem Anlagegut vorgenommen wurden. Erstmals gelesene
        /// Abzuschreibungen bleiben bis auf weiteres im Speicher. Nutzen Sie aus diesem Grund die
        /// Garbage Collection für dieses Objekt mit Bedacht.
        /// </summary>
        public IList AbZuschreibung
        {
            get
            {
                if (abZuschreibung == null)
                {
                    abZuschreibung = new ArrayList();

                    DB_Connection conn = User.Current.Datenbankverbindung;
                    // Write-downs are returned in the order of their date, and the list is built
                    // once and then reused, also by Delete and by the insert branch of Save.
                    IList abZuschreibungList = conn.getSingleColumn("SELECT abZuschreibungID FROM abZuschreibung WHERE anlagegutID = "
                        + anlagegutID + " ORDER BY dateAbZuschreibung");

                    AbZuschreibungen.AbZuschreibung at;
                    foreach (string str in abZuschreibungList)
                    {
                        at = new AnlagenBuchhaltung.AbZuschreibungen.AbZuschreibung(int.Parse(str));
                        abZuschreibung.Add(at);
                    }
                }

                return abZuschreibung;
            }
        }

        #region ILockableDatensatz Member Sets the ID to the given value

        /// <summary>
        /// gibt die AnlagegutID zurück
        /// </summary>
        public int ID
        {
            get
            {
                return anlagegutID;
            }
            set
            {
                anlagegutID = value;
            }
        }        

        #endregion

        // Implementation of IDatenSatz Interface
        #region IDatensatz Member

        public bool IsNew
        {
            get
            {
                return isnew;
            }
        }

        public bool Modified
        {
            get
            {
                return modified;
            }
        }

        public void SetModified()
        {
            modified = true;
        }

        public void Reject()
        {
            modified = false;
        }

        public bool Deleted
        {
            get
            {
                return deleted;
            }
        }

        /// <summary>
        /// Speichert dieses Anlagegut in der Datenbank.
        /// </summary>
        public void Save()
        {
            // The straight-line rate is needed to check the declining-balance limits; a useful
            // life of 0 makes this division throw before any other check runs.
            decimal satz = 100M / Nutzungsdauer;
            DateTime beginn = BeginnAbschreibung;
            // The start of depreciation chooses the set of limits. In each period except the one
            // that forbids declining balance, the multiple of the straight-line rate is tested
            // first and the percentage cap only when that test passes.
            if (beginn < new System.DateTime(2006, 1, 1))
            {
                // The rule checks only report through FenvitoEvents.Notification; they do not
                // throw here, and the save goes on. Example: with a useful life of 10 the
                // straight-line rate is 10, so a rate of 25 exceeds the doubled limit of 20 and
                // the first message is reported.
                if (AfaSatzDegressiv > satz * 2)
                {
                    FenvitoEvents.Notification(
                        Sprachtools.Translate(
                            "Bei degressiver Abschreibung für vor dem 01.01.2006 angeschafften Anlagegüter darf die Afa höchstens das doppelte der linearen Afa betragen."));
                }
                else if (AfaSatzDegressiv > MaxDegressivAfaBis2005)
                {
                    FenvitoEvents.Notification(
                        Sprachtools.Translate(
                            "Bei degressiver Abschreibung für vor dem 01.01.2006 angeschafften Anlagegüter darf die Afa 20% nicht übersteigen."));
                }
            }
            else if (beginn <= new DateTime(2007, 12, 31))
            {
                if (AfaSatzDegressiv > satz * 3)
                {
                    FenvitoEvents.Notification(
                        Sprachtools.Translate(
                            "Bei degressiver Abschreibung für ab dem 01.01.2006 angeschafften Anlagegüter darf die Afa höchstens das dreifache der linearen Afa betragen."));
                }
                else if (AfaSatzDegressiv > MaxDegressivAfaAb2006)
                {
                    FenvitoEvents.Notification(
                        Sprachtools.Translate(
                            "Bei degressiver Abschreibung für ab dem 01.01.2006 angeschafften Anlagegüter darf die Afa 30% nicht übersteigen."));
                }
            }
            else if (beginn <= new DateTime(2008, 12, 31))
            {
                // In this period any nonzero declining-balance rate is reported, whatever its
                // size.
                if (AfaSatzDegressiv != 0)
                {
                    FenvitoEvents.Notification(
                        Sprachtools.Translate(
                            "Die degressiver Abschreibung für im Jahr 2008 angeschafften Anlagegüter nicht zulässig."));
                }

            }
            else
            {
                // Example: with a useful life of 5 the straight-line rate is 20 and the multiple
                // limit is 50, so a rate of 30 passes this test but goes over the cap of 25
                // checked next.
                if (AfaSatzDegressiv > satz * 2.5M)
                {
                    FenvitoEvents.Notification(
                        Sprachtools.Translate(
                            "Bei degressiver Abschreibung für ab dem 01.01.2009 angeschafften Anlagegüter darf die Afa höchstens das zweieinhalbfache der linearen Afa betragen."));
                }
                else if (AfaSatzDegressiv > MaxDegressivAfaAb2009)
                {
                    FenvitoEvents.Notification(
                        Sprachtools.Translate(
                            "Bei degressiver Abschreibung für ab dem 01.01.2009 angeschafften Anlagegüter darf die Afa 25% nicht übersteigen."));
                }
            }

            // From here on a failed check throws FenvitoIllegalOperationException before the
            // transaction starts, so nothing is written and no rollback is needed.
            if (Kategorie == null)
            {
                throw new FenvitoIllegalOperationException(Sprachtools.Translate("Bitte wählen Sie eine Kategorie aus."));
            }

            if (DateBaubeginn > DateBauende)
            {
                throw new FenvitoIllegalOperationException(Sprachtools.Translate("Bauende darf nicht vor Baubeginn liegen."));
            }

            if (DateKaufdatum > DateVerkaufsdatum)
            {
                throw new FenvitoIllegalOperationException(Sprachtools.Translate("Verkaufsdatum darf nicht vor Kaufdatum liegen.")); 
            }

            // Performance-based depreciation needs both a nonzero total capacity and a nonzero
            // yearly output; the two checks throw separate messages.
            if (abschreibungsMethode == AbschreibungsMethode.nachLeistung && gesamtleistung == 0)
            {
                throw new FenvitoIllegalOperationException(Sprachtools.Translate("Gesamtleistungvorrat darf nicht Null sein."));
            }

            if (abschreibungsMethode == AbschreibungsMethode.nachLeistung && leistungImJahr == 0)
            {
                throw new FenvitoIllegalOperationException(Sprachtools.Translate("Gesamtleistung im Jahr darf nicht Null sein."));
            }

            // Works out the depreciation date. Both branches leave date at the purchase date, or
            // at DateTime.MinValue when there is none. A stored depreciation date that differs is
            // then replaced, while a null one stays null.
            DateTime date = DateTime.MinValue;
            if (dateKaufdatum != null)
            {
                date = dateKaufdatum.Date;
            }

            if (dateBauende != null && date > dateBauende.Date)
            {
                date = dateKaufdatum.Date;
            }

            if (dateAbschreibung != null && date != dateAbschreibung.Date)
            {
                dateAbschreibung = (FenvitoDate)date;
            }

            // The connection is taken again from the current user before writing; the parameter
            // names below must match the column names of the Anlagegut table.
            dbConn = User.Current.Datenbankverbindung;
            Parameter[] param = new Parameter[]
					{
						new Parameter("KategorieID", DatensatzToolkit.GetNullSafeID(Kategorie)),
						new Parameter("aInventarNr", aInventarNr),
						new Parameter("aBezeichnung", aBezeichnung),
                        new Parameter("aSeriennummer", Seriennummer),
                        new Parameter("aRaum", Raum),
						new Parameter("StandortID", DB_Connection.NullsafeInt(standortID)),
						new Parameter("ArbeitsplatzID", DB_Connection.NullsafeInt(arbeitsplatzID)),
						new Parameter("aNutzer", aNutzer),
						new Parameter("NutzerID", DB_Connection.NullsafeInt(nutzerID)),
						new Parameter("NutzerTypID", nutzerTyp),
						new Parameter("aBemerkung", aBemerkung),
						new Parameter("fpEinkaufspreis", einkaufspreis),
						new Parameter("fpANK", ank),
						new Parameter("fpPreisnachlass", preisnachlass),
						new Parameter("fpAnschaffungskosten", anschaffungskosten),
						new Parameter("fpVerkaufspreis", verkaufspreis),
						new Parameter("lieferantID",DB_Connection.NullsafeInt(lieferantID)),
						new Parameter("dateKaufdatum", dateKaufdatum),
						new Parameter("dateVerkaufsdatum", dateVerkaufsdatum),
						new Parameter("Nutzungsdauer", nutzungsdauer),
						new Parameter("dateBaubeginn", dateBaubeginn),
						new Parameter("dateBauende", dateBauende),
						new Parameter("bErinnerungswert", bErinnerungswert),
						new Parameter("BelegNr", belegNr),
						new Parameter("dateAbschreibung", dateAbschreibung),
						new Parameter("fpAfaSatz", afaSatz),
						new Parameter("AbschreibungsMethodeID", abschreibungsMethode),
						new Parameter("fpRestwert", restwert),
						new Parameter("fpGesamtleistung", gesamtleistung),
						new Parameter("fpLeistungImJahr", leistungImJahr),
						new Parameter("bDirekteAbschr", direkteAbschr),
						new Parameter("wechseljahrDegNachLin", wechselJahrDegNachLin),
						new Parameter("bKalkulatorisch", kalkulatorisch),
						new Parameter("fpWiederbeschaffungswert", wiederbeschaffungswert),
						new Parameter("fpSchrottwert", schrottwert),
						new Parameter("NutzungsdauerKalkulatorisch", nutzungsdauerKalkulatorisch),
                        new Parameter("dateEndeAbschreibung", EndeAbschreibung),
                        new Parameter("aNotizen", Notizen)};

            // Records whether commit was reached, so that the finally block rolls back on any
            // earlier exit, including the two rethrowing catch blocks below.
            bool success = false;
            try
            {
                dbConn.BeginTransaction();
                if (IsNew)
                {
                    // The insert returns the new ID, which replaces 0 before the pending
                    // write-downs and the image are saved under it.
                    anlagegutID = dbConn.InsertValues_ID("Anlagegut", param);
                    // Write-downs entered before the first save are stored with the ID it now has.
                    if (abZuschreibung != null)
                        foreach (AbZuschreibungen.AbZuschreibung azs in abZuschreibung)
                            azs.Save();
                }
                else
                {
                    dbConn.UpdateValues("Anlagegut", "AnlagegutID =" + ID, param);
                }

                // Runs inside the same transaction as the row write, so a failed image write also
                // rolls back the asset row.
                SaveAnlagegutBild();

                dbConn.Commit();
                // The flags are reset only after a successful commit; on failure the object stays
                // new or modified and can be saved again.
                isnew = false;
                modified = false;
                success = true;
            }
            catch (FenvitoDuplicateEntryException exe)
            {
                // A duplicate key is reported as an inventory number that is already taken, with
                // the original exception kept as the inner one.
                throw new FenvitoDuplicateEntryException(Sprachtools.Translate("Es existiert bereits ein Anlagegut mit dieser Nummer"), exe);

            }
            catch (Exception e)
            {

                // All other errors come out as ApplicationException carrying only the message
                // text.
                throw new ApplicationException(e.Message);
            }
            finally
            {
                if (!success)
                {
                    dbConn.Rollback();
                }
            }
        }

        /// <summary>
        /// Speichert die ImageData vom Anlagegut
        /// </summary>
        private void SaveAnlagegutBild()
        {
            // Reference comparison: a write happens only when ImageData was given a different
            // array, or null, since the last load or save; assigning null writes null.
            if (oldImageData != imageData)
            {
                // Änderungen abspeichern falls bild verändert wurde
                oldImageData = imageData;
                dbConn.WriteBlob("AnlagegutBild", "blobAnlagegutBild", "AnlagegutID", ID, imageData);
            }
        }

        public void Delete()
        {
            // The transaction starts before the edit-mode query; that query's result is not used.
            dbConn.BeginTransaction();
            QueryEditmode();
            // abZuschreibungen löschen
            try
            {
                // Reading the property loads the write-downs if they are not cached yet, and each
                // one deletes itself in turn.
                foreach (AbZuschreibungen.AbZuschreibung azs in AbZuschreibung)
                {
                    azs.Delete();
                }

                // Anlagegutsteile löschen
                dbConn.DeleteMultipleRows("AnlageTeile", "AnlagegutID = " + ID);

                // blob löschen
                dbConn.DeleteRow("AnlagegutBild", "AnlagegutID = " + ID);
                
                // Anlagegut löschen
                dbConn.DeleteRow("Anlagegut", "AnlagegutID = " + ID);

                dbConn.Commit();
                // The Deleted flag is set only after commit. Only an ApplicationException leads to
                // a rollback here, and it is swallowed, so the caller has to look at Deleted to
                // learn the outcome.
                deleted = true;
            }
            catch (ApplicationException)
            {
                dbConn.Rollback();
                deleted = false;
            }
        }

        #endregion

        #region ILockableDatensatz Member

        public bool QueryEditmode()
        {
            // No locking happens for this record: edit mode is never entered, Editiermodus always
            // reports false and LeaveEditmode does nothing.
            return false;
        }

        public bool Editiermodus
        {
            get
            {
                return false;
            }
        }

        public void LeaveEditmode()
        {
        }

        #endregion

        /// <summary>
        /// Sortiert die Liste der Abzuschreibungen AbZuschreibung nach deren Datum.
        /// </summary>
        public void SortByDate()
        {
            int vergleichsValue;
            // Dieser Zähler schaut, als wievieltes Element der Liste die AbZuschreibung eingefügt wird
            // und sorgt somit, wenn sonst alles gleich ist, dafür, dass das Element nicht aus der Liste
            // fliegt.
            int counter = 0;
            DateTime dt;
            // Works on the field directly, so the write-downs must already be loaded, for example
            // by reading AbZuschreibung; with a null field the Count access throws. SortedList
            // keeps its entries ordered by key.
            SortedList tempList = new SortedList(abZuschreibung.Count);
            foreach (AbZuschreibungen.AbZuschreibung azs in abZuschreibung)
            {
                counter++;
                dt = azs.dateAbZuschr.Date;
                vergleichsValue = (dt.Year * 10000000) + (dt.DayOfYear * fortlfd) + (((int)azs.AbZuschrArt) * 1000) + counter;
                tempList.Add(vergleichsValue, azs);
            }

            // Values come back in ascending key order. Removing each element and appending it
            // again moves every element to the end once, so afterwards the list holds them in key
            // order.
            foreach (AbZuschreibungen.AbZuschreibung temp in tempList.Values)
            {
                abZuschreibung.Remove(temp);
                abZuschreibung.Add(temp);
            }
        }

        /// <summary>
        /// Die Inventarnummer erzeugen. Die Anlagegutnummer setzt sich aus
        /// Kategorienr plus gleichgeordneter laufenden Nummer im Jahr der
        /// Anschaffung zusammen. z.B.
        /// 3255.3056 -> Kategorie 3255, 3056 Anlagegüter der Kategorie
        /// im Anschaffungsjahr.
        /// </summary>
        public string InventarNr_Bestimmen(Kategorie kategorie)
        {
            // Kategorienr bestimmen und mit Punkt an Link übergeben
            string str = kategorie.KategorieNr + ".";

            // Funktion zum Bestimmen, wie viele Anlagegüterbereits auf der Kategorie
            // mit selbigem Anschaffungsjahr liegen
            string[] temp = { str, fortlfd.ToString() };
            // The first candidate is the category number, a dot and the fortlfd suffix; for
            // category number 3255 that is 3255.10000.
            string s = string.Concat(temp);

            // Only numbers within the same category are compared; kategorie must not be null,
            // since its number and ID are read above.
            IList list = User.Current.Datenbankverbindung
                .getSingleColumn("SELECT aInventarNr FROM anlagegut WHERE KategorieID =" + kategorie.ID);
            for (int i = 0; i < list.Count; i++)
            {
                // When the candidate already exists it is raised by 0.00001 and the scan starts
                // over from the first entry, so the result matches no existing number. Example:
                // 3255.10000 is taken, becomes 3255,10000, is parsed with German number format as
                // 3255.1, becomes 3255.10001 and is written back with a dot.
                if (list[i].ToString() == s)
                {
                    // Um die Nummer eins erhöhen, wenn existiert
                    s = s.Replace(".", ",");
                    double t = Double.Parse(s, System.Globalization.CultureInfo.GetCultureInfo("de-DE")) + 0.00001;
                    s = t.ToString(System.Globalization.CultureInfo.GetCultureInfo("de-DE"));
                    s = s.Replace(",", ".");
                    // Setting i to -1 makes the loop's increment restart the scan at index 0, so
                    // the new candidate is checked against every number again.
                    i = -1;
                }
            }

            return s;
        }

        /// <summary>
        /// Berechnet die Anschaffungskoten aus einem Einkaufspreis, aus dessen 
        /// Anschaffungsnebenkosten und einem eventuell angegebenen Preisnachlass 
        /// und definiert sie als diese.
        /// </summary>
        public decimal AnschaffungskostenBerechnen()
        {
            // The field gets the unrounded sum, for example 100 + 10 - 5 = 105, while only the
            // returned value goes through FMath.Round; Load stores that rounded value in buchwert.
            anschaffungskosten = Einkaufspreis + Anschaffungsnebenkosten - Preisnachlass;
            return WindowsControlLibrary.FMath.Round(anschaffungskosten);
        }

        /// <summary>
        /// Berechnet die Zusatzkosten bzw. die Abgangskosten der Anlagegutteile.
        /// </summary>
        public decimal ZusatzkostenBerechnen()
        {
            decimal kosten = 0;
            // Reading Veränderungen loads and caches all change rows on first use; with no rows
            // the total is 0.
            if (Veränderungen.Count != 0)
            {
                foreach (AnlageTeile.AnlageTeil at in this.Veränderungen)
                {
                    // The first three IDs add the net cost (Einkaufspreis +
                    // Anschaffungsnebenkosten - Preisnachlass) and the next three subtract it. For
                    // example, 100 + 10 - 5 adds 105 or subtracts 105. Any other ID adds nothing.
                    switch (at.AkVeränderung.ID)
                    {
                        case 0:
                        case 1:
                        case 2:
                            kosten += at.Einkaufspreis + at.Anschaffungsnebenkosten - at.Preisnachlass;
                            break;
                        case 3:
                        case 4:
                            kosten -= at.Einkaufspreis + at.Anschaffungsnebenkosten - at.Preisnachlass;
                            break;
                        case 5:
                            kosten -= at.Einkaufspreis + at.Anschaffungsnebenkosten - at.Preisnachlass;
                            break;
                    }
                }
            }
            return kosten;
        }

        /// <summary>
        /// Läd ein Anlagegut anhand der Inventarnummer
        /// </summary>
        /// <param name="nummer">InventarNummer</param>
        /// <returns>Anlagegut; bei unbekannter Nummer ein leeres Anlagegut</returns>
        public static Anlagengut Load(string nummer)
        {
            DB_Connection conn = User.Current.Datenbankverbindung;
            // A parameterized lookup of the ID for the given inventory number.
            string idString = conn.gettext("select AnlagegutID from Anlagegut where aInventarNr=?", new Parameter("aInventarNr", nummer));

            int id;

            // An unknown number gives ID 0, which the constructor does not load, so the caller
            // gets an object whose fields are all at their defaults; a non-numeric result would
            // make int.Parse throw FormatException.
            if (idString == null)
            {
                id = 0;
            }
            else
            {
                id = int.Parse(idString);
            }

            return new Anlagengut(id);
        }
    }
}
