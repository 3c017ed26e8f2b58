/*
 * Represents an outsourced-service article assigned to a technology position and stored through
 * the base class, which uses CreateEntityParameter for the table, GetSaveFields for writing and
 * LoadFields for reading. Two values are loaded lazily and cached in fields: the article's
 * variant, together with its order offset, looked up by article number, and a lead time taken from
 * supplier data for techPosID. Vorlaufzeit first loads the variant, then lets a positive supplier
 * lead time replace the variant offset. Setting ArtikelNummer clears the variant cache, so the
 * next read queries again.
 */
using System;
using System.Collections;
using ArtikelModul;
using ArtikelModul.Rabatte;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Base;
using WindowsControlLibrary.Data;
using Fenvito.Dal;
using Schema = Fenvito.Dal.Schema;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Summary description for FremdleistungTechPos.
	/// </summary>
    [Serializable]
	public class FremdleistungTechPos : FenvitoDatenklasse
	{

		#region inits
		private string	 artikelNummer;
		private string	 artikelBezeichnung;
		private string	 artikelBezeichnung2;
		private string	 artikelZeichnungsnummer;
		private string	 artikelBemerkung;
        /// <summary>
        /// -1 means "not loaded yet" and makes variantenIDLaden query the database; 0 means the
        /// query found no variant row.
        /// </summary>
        private int      variantenID = -1; //Da die Muster.Mengen anhand des Einkaufsartikel hinterlegt wurden,
                                           //wird neben der Muster.Artikelnummer noch die Variante des Artikels abgespeichert 
                                           //um den genauen Kandidaten zu finden.
        private int techPosID;
        /// <summary>
        /// Order offset of the first variant, filled by variantenIDLaden; a positive supplier lead
        /// time overwrites it in the Vorlaufzeit getter.
        /// </summary>
        private WertEinheit vorlaufzeit;
        /// <summary>
        /// Supplier lead time; null means not computed yet. It is computed only once per instance.
        /// </summary>
        private WertEinheit vorlaufzeitLieferantenkatalog;
        private decimal beistellwert;
        #endregion

        /// <summary>
        /// The getter triggers the lazy load, while the setter only stores the value, so assigning
        /// -1 forces a reload on the next read.
        /// </summary>
        public int VariantenID
        {
            get
            {
                variantenIDLaden();
                return variantenID;
            }
            set { variantenID = value; }
        }

        public WertEinheit Vorlaufzeit
        {
            get
            {
                // This must run first: loading the variant sets vorlaufzeit, and the supplier
                // value assigned below may then replace it without being overwritten afterwards.
                variantenIDLaden();
                //Neues Vorlaufzeitmodell - Liefrante im Rabatt hinterlegt und von dort abfragen.
                if (this.vorlaufzeitLieferantenkatalog == null)
                {
                    // Becoming non-null here marks the value as computed. It keeps a zero value
                    // unless a rule below finds a single lead time.
                    this.vorlaufzeitLieferantenkatalog = new WertEinheit(Einheiten.GetEinheitByID(14));
                    Hashtable lieferanten = new Hashtable();
                    Hashtable lieferantenartikel = new Hashtable();
                    // Staffel prices for this technology position; the rules below accept only an
                    // unambiguous lead time.
                    Rabatt[] rabatte = RabattCollection.TechnologiePositionStaffelpreise(this.techPosID).Rabatte;
                    // Only a single rabatt counts here. With two or more rabatte, even with equal
                    // lead times, the code falls through to the supplier lookup.
                    if (rabatte.Length == 1 && rabatte[0].Lieferzeit != null && rabatte[0].Lieferzeit.Wert > 0)
                    {
                        this.vorlaufzeitLieferantenkatalog = rabatte[0].Lieferzeit;
                    }
                    if (this.vorlaufzeitLieferantenkatalog.Wert == 0)
                    {
                        // Both Hashtables act as sets of distinct IDs, and IDs of 0 or less are
                        // ignored.
                        foreach (Rabatt cur in rabatte)
                        {
                            if (cur.lieferantenartikelID > 0 && !lieferantenartikel.ContainsKey(cur.lieferantenartikelID))
                            {
                                lieferantenartikel.Add(cur.lieferantenartikelID, cur.lieferantenartikelID);
                            }
                            if (cur.LieferantID > 0 && !lieferanten.ContainsKey(cur.LieferantID))
                            {
                                lieferanten.Add(cur.LieferantID, cur.LieferantID);
                            }
                        }
                        //Ist die Anzahl der verschiedenen Lieferanten 1 oder gibt es Lieferantenartikel
                        if (lieferanten.Count == 1 || lieferantenartikel.Count > 0)
                        {
                            // The leading 0 keeps the IN list valid when there are no supplier
                            // article IDs, which happens when only the supplier count is 1. For
                            // IDs 12 and 40 the list becomes "IN (0,12,40)".
                            string sql = "SELECT DISTINCT fpLieferzeit, fpLieferzeitWE FROM lieferantenartikelstamm WHERE " +
                                " lieferantenartikelstammid IN (0";
                            foreach (DictionaryEntry cur in lieferantenartikel)
                            {
                                sql += "," + cur.Key;
                            }

                            // The closing parenthesis of the IN list is appended here.
                            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sql + ")"))
                            {
                                // DISTINCT collapses supplier articles that share one lead time
                                // and unit. The value is taken only if no second, different row
                                // exists, so the suppliers must agree.
                                if (rd.Read())
                                {
                                    WertEinheit wert = WE.GetWertEinheit(rd, "fpLieferzeit");
                                    if (wert != null)
                                    {
                                        if (!rd.Read())
                                        {
                                            this.vorlaufzeitLieferantenkatalog = wert;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // A positive catalog lead time takes precedence over the variant's order offset.
                if (this.vorlaufzeitLieferantenkatalog.Wert > 0)
                {
                    this.vorlaufzeit = this.vorlaufzeitLieferantenkatalog;
                }
                // If no variant and no catalog time were found, a new zero value is returned on
                // each call and is not cached.
                if (this.vorlaufzeit == null)
                {
                    return new WertEinheit(Einheiten.GetEinheitByID(14));
                }
                return this.vorlaufzeit;
            }
        }

        /// <summary>
        /// Key for the Staffel price lookup in Vorlaufzeit.
        /// </summary>
        public int TechPosID
        {
            get { return this.techPosID; }
            set { this.techPosID = value; }
        }

        #region Public Properties
        /// <summary>
        /// ArtikelNummer
        /// </summary>
        public string ArtikelNummer
        {
            get { return this.artikelNummer; }
            // Clears the cached variant and offset so that they are loaded for the new article.
            // The supplier lead time is left unchanged because it depends on techPosID. LoadFields
            // also goes through this setter.
            set { this.artikelNummer = value; this.variantenID = -1; this.vorlaufzeit = null; }
        }

        /// <summary>
        /// Bezeichnung
        /// </summary>
        public string ArtikelBezeichnung
        {
            get { return this.artikelBezeichnung; }
            set { this.artikelBezeichnung = value; }
        }
        /// <summary>
        /// Bezeichnung2
        /// </summary>
        public string ArtikelBezeichnung2
        {
            get { return this.artikelBezeichnung2; }
            set { this.artikelBezeichnung2 = value; }
        }
        /// <summary>
        /// Zeichnungsnummer
        /// </summary>
        public string ArtikelZeichnungsnummer
        {
            get {return this.artikelZeichnungsnummer;}
            set { this.artikelZeichnungsnummer = value; }
        }
        /// <summary>
        /// Beistellwert: wieviel Material muss zur Verfügung gestellt werden.
        /// </summary>
        public decimal Beistellwert
        {
            get { return beistellwert; }
            set { beistellwert = value; }
        }
        /// <summary>
        /// Bemerkung
        /// </summary>
        public string ArtikelBemerkung
        {
            get {return this.artikelBemerkung;}
            set { this.artikelBemerkung = value; }
        }
        #endregion

        #region Constructors/Destructors
        /// <summary>
        /// Konstruktor
        /// </summary>
		public FremdleistungTechPos(Technologie parent) : base(parent) {}

        public FremdleistungTechPos(Technologie parent, int ID) : base(parent, ID) { }

        #endregion

        #region methods

        /// <summary>
        /// Maps the entity to its table and sets the display name and grammatical gender used by
        /// the base class.
        /// </summary>
        protected override void CreateEntityParameter(EntityParams parms)
        {
            parms.Tabelle = Schema.Tables.Fremdleistungtechposzuo;
            parms.EntityBezeichnung = "FremdleistungTechPosZuordnung";
            parms.EntityGeschlecht = Geschlecht.Feminin;
        }

        /// <summary>
        /// Only these columns are persisted. The variant, the lead times and the drawing number are
        /// derived again when needed.
        /// </summary>
        protected override Parameter[] GetSaveFields()
        {
            return new Parameter[]{
				                      new Parameter("aArtikelNummer", artikelNummer),
				                      new Parameter("aArtikelBezeichnung", ArtikelBezeichnung),
				                      new Parameter("aArtikelBezeichnung2", ArtikelBezeichnung2),
				                      new Parameter("aArtikelBemerkung", ArtikelBemerkung),
                                      new Parameter("techPosID", this.techPosID),
                                      new Parameter("Beistellwert", Beistellwert)
                                  };

        }

        protected override void LoadFields(IDataReaderEx rd)
        {
            //Daten der Tabelle laden
            ArtikelNummer = rd.GetNullsafeString("aArtikelNummer");
            ArtikelBezeichnung = rd.GetNullsafeString("aArtikelBezeichnung");
            ArtikelBezeichnung2 = rd.GetNullsafeString("aArtikelBezeichnung2");
            artikelBemerkung = rd.GetNullsafeString("aArtikelBemerkung");
            TechPosID = rd.GetInt32("techPosID");
            // The drawing number is not stored with this row; on each load it is fetched from the
            // article master by article number.
            this.artikelZeichnungsnummer = ArtikelModul.Artikel.GetZeichnungsnummer(this.ArtikelNummer);
            this.beistellwert = rd.GetDecimal("Beistellwert");
        }
        #endregion

        #region helper methods
        /// <summary>
        /// The query runs only while variantenID is -1. Because a miss stores 0, an article without
        /// variants is not queried again. vorlaufzeit is set only when a row exists.
        /// </summary>
        private void variantenIDLaden()
        {
            if (this.variantenID == -1)
            {
                // Ordering by VariantenID gives one row per variant, lowest first, and only the
                // first row read is used.
                using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT VariantenID AS VarID, fpOffsetBestell, fpOffsetBestellWE FROM varianten WHERE aArtikelNummer = '" + DbTools.Escape(artikelNummer) + "' ORDER BY VariantenID"))
                {
                    if (!rd.Read())
                    {
                        this.variantenID = 0;
                    }
                    else
                    {
                        this.variantenID = rd.GetNullsafeInt("VarID");
                        this.vorlaufzeit = WE.GetWertEinheit(rd, "fpOffsetBestell");
                    }
                }
            }
        }
        #endregion

    }
}
