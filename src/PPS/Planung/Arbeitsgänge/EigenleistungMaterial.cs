/*
 * Holds one material line of a work step and persists it as a row of the EigenLeistungBmZuO table.
 * Values come from InitArtikel, which seeds it from an article, or from AddiereArtikelMenge, which
 * adds bill-of-materials quantities. Save inserts a row and keeps the generated key in
 * zuordnungsID, which Update and Delete then use to find that row. The article is loaded lazily
 * from VariantenID and cached until VariantenID changes. Each write runs in its own transaction;
 * on error it is rolled back and the error is rethrown as ApplicationException.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;
using ProjektModul;
using StücklistenModul;
using ArtikelModul;
using LieferantenModul;
using PPS.Enumerations;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Fields marked NonSerialized are lost on deserialization. Artikel then reloads from
	/// variantenID, but lieferant stays null while lieferantID keeps its value, and dbConn stays
	/// null because the constructor does not run.
	/// </summary>
	[Serializable]
	public class EigenleistungMaterial
	{
		#region db-koppelung
		/// <summary>
		/// Save and Update use this constant, but Delete writes the table name literally in its
		/// SQL, so a rename must change both places.
		/// </summary>
		public const	string	TableName	= "EigenLeistungBmZuO";
		#endregion
		[NonSerialized] private	DB_Connection	dbConn;
		[NonSerialized] private	User			user;
		/// <summary>
		/// User.Current must be set here, since its Datenbankverbindung is read immediately.
		/// </summary>
		public EigenleistungMaterial()
		{
			typ		= StrukturTyp.Material;
			user	= User.Current;
			dbConn	= user.Datenbankverbindung;
		}
		[NonSerialized]
		private string		bemerkung;
		[NonSerialized]
		private Artikel		artikel;
		/// <summary>
		/// The default 1 means "no article": Save rejects it unless a direct-article description is
		/// set, and InitArtikel marks ID 1 as a direct article.
		/// </summary>
		private int			variantenID			= 1;
		private int			eigenleistungID;
		private StrukturTyp typ;
		private int			zuordnungsID;
		/// <summary>
		/// Both quantities stay null until InitArtikel or a setter assigns them, and
		/// AddiereArtikelMenge adds onto them with +=.
		/// </summary>
		private	WertEinheit	mengeFix;
		private WertEinheit	mengeVar;
		private MatBgBezug	materialBezug = PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße;
		private int			position;
		private bool		isOptional;
		private bool		isDirektArtikel;
		private string		artikelBezeichnung;
		/// <summary>
		/// This ID, not the Lieferant object, is what Save and Update write, and the Lieferant
		/// setter keeps the two in step.
		/// </summary>
		private int			lieferantID;
		[NonSerialized]
		private Lieferant	lieferant;
		private WertEinheit	lieferzeit;
		private decimal		eKP;
		private decimal		materialfaktor;
		private int         lagerplatzID;
		private bool        isKundenbeistellung;
		#region Accessors

		public Artikel Artikel
		{
			// Returns the cached article, or else loads it by VariantenID. A VariantenID of 0
			// falls back to Artikel.Load(1).
			get
			{
				if(artikel	!= null)
					return	artikel;
				if(variantenID	!= 0)
					return artikel	= Artikel.Load(VariantenID);
				else
					return artikel	= Artikel.Load(1);
			}
		}

		public string Bemerkung
		{
			get { return bemerkung; }
			set { bemerkung = value; }
		}

		public string DirektArtikelBezeichnung
		{
			// Null reads as "", so PrintBezeichnung's Length test and the database parameter never
			// receive null.
			get {return artikelBezeichnung == null ? "" : artikelBezeichnung ;}
			set {artikelBezeichnung = value;}
		}

		public bool IsDirektArtikel
		{
			get { return isDirektArtikel; }
			set { isDirektArtikel = value; }
		}

		public bool IsKundenbeistellung
		{
			get { return isKundenbeistellung; }
			set { isKundenbeistellung = value; }
		}

		public bool IsOptional
		{
			get { return isOptional; }
			set { isOptional = value; }
		}

		public MatBgBezug MaterialBezug
		{
			get { return materialBezug; }
			set { materialBezug = value; }
		}

		public WertEinheit MengeFix
		{
			get { return mengeFix; }
			set { mengeFix = value; }
		}

		public WertEinheit MengeVar
		{
			get { return mengeVar; }
			set { mengeVar = value; }
		}

		public int EigenleistungID
		{
			get { return eigenleistungID; }
			set { eigenleistungID = value; }
		}

		public int Position
		{
			get { return position; }
			set { position = value; }
		}

		public int VariantenID
		{
			get { return variantenID; }
			// Clearing the cache makes the next Artikel access load the article for the new ID.
			set
			{
				artikel = null;
				variantenID = value;
			}
		}

		public int ZuordnungsID
		{
			get { return zuordnungsID; }
			set { zuordnungsID = value; }
		}

		public string PrintNummer
		{
			// Direct articles print "*" as their number; every other case goes through the lazy
			// Artikel load.
			get { return ( IsDirektArtikel ? "*" : Artikel.Artikelnummer); }				
		}

		public string PrintBezeichnung{
			// A non-empty direct description wins over the article's own name.
			get { return DirektArtikelBezeichnung.Length > 0 ? DirektArtikelBezeichnung : Artikel.Bezeichnung;}
		}

		public Lieferant Lieferant{
			get { return lieferant; }
			// A null supplier stores lieferantID 0.
			set
			{
				lieferant	= value;
				if(value != null)
					lieferantID = value.ID;
				else
					lieferantID = 0;
			}
		}

		public decimal EKP
		{
			get { return eKP; }
			set { eKP = value; }
		}

		public WertEinheit Lieferzeit
		{
			get 
			{
				// With no value or no unit, this returns a new zero in the standard time unit,
				// without changing the field, so Save then writes 0 in that unit.
				if (lieferzeit != null && lieferzeit.AktEinheit != null) return lieferzeit; else return new WertEinheit(0.0M,Einheiten.GetStandardEinheit(EinheitKategorie.Zeit));
			}
			set { lieferzeit = value; }
		}

		public decimal MaterialFaktor
		{
			get { return materialfaktor; }
			set { materialfaktor = value; }
		}

		public int LagerplatzID
		{
			get { return lagerplatzID; }
			set { lagerplatzID = value; }
		}

		#endregion

		#region Validate
        /// <summary>
        /// prüft Lieferant auf gültigkeit (nicht "Kein Lieferant", Selbstbeschaffer, belibige Firma)
        /// </summary>
        /// <param name="lieferant">Lieferant zum Prüfen</param>
        /// <returns>ob Lieferant gültig ist</returns>
		public static bool ValidLieferant(Lieferant lieferant)
		{
			// A null supplier is invalid, and only IDs above 2 count as valid.
			return ( (lieferant != null && lieferant.ID > 2) ? true : false
			);
		}

        /// <summary>
        /// prüft Artikel auf gültigkeit (nicht Undefiniert, Ungültig,beliebiger Artikel)
        /// </summary>
        /// <param name="artikel">Artikel zum Prüfen</param>
        /// <returns>ob Artikel gültig ist</returns>
		public static bool ValidArtikel(Artikel artikel)
		{
			// Same rule as for suppliers: the article must be non-null and have an ID above 2.
			return ( (artikel != null && artikel.ID > 2) ? true : false
			);
		}
		#endregion
		#region Save/Update/Delete

        /// <summary>
        /// schreibt Material in Datenbank
        /// </summary>
		public void Save()
		{
			// With no direct description, an article is required: variantenID 1 or a null Artikel
			// (which may trigger a load) throws.
			if(artikelBezeichnung == null || artikelBezeichnung == "" )
				if(variantenID == 1 || Artikel == null)
					throw new ApplicationException(Sprachtools.Translate("Kein Artikel gewählt!"));
            // The connection is fetched again from the current user, so Save also works on a
            // deserialized instance.
            dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

            // lagerplatzID 0 means no storage place and is written as a database null.
            Parameter lagerplatz = (lagerplatzID == 0 ? new Parameter("lagerplatzid", null) : new Parameter("lagerplatzid", lagerplatzID));
            try
            {
                dbConn.BeginTransaction();
                // The returned key becomes zuordnungsID, which Update and Delete rely on. Calling
                // Save twice inserts two rows.
                zuordnungsID = dbConn.InsertValues_ID(TableName,
                    new Parameter("EigenleistungID", eigenleistungID),
                    new WertParameter("fpMengeVar", MengeVar),
                    new EinheitParameter("fpMengeVarWE", MengeVar),
                    new WertParameter("fpMengeFix", MengeFix),
                    new EinheitParameter("fpMengeFixWE", MengeFix),
                    new Parameter("VariantenID", VariantenID),
                    new Parameter("aBemerkung", Bemerkung),
                    new Parameter("bIsOptional", IsOptional),
                    new Parameter("eBezug", MaterialBezug),
                    new Parameter("bDirektArtikel", IsDirektArtikel),
                    new Parameter("aArtikelbezeichnung", DirektArtikelBezeichnung),
                    new Parameter("LieferantID", lieferantID),
                    new WertParameter("fpLieferzeit", Lieferzeit),
                    new EinheitParameter("fpLieferzeitWE", Lieferzeit),
                    new Parameter("fpEKP", EKP),
                    new Parameter("bKundenbeistellung", (isKundenbeistellung ? 1 : 0)),
                    lagerplatz,
                    new Parameter("fpMaterialfaktor", MaterialFaktor)

                    );
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                // Callers receive only an ApplicationException carrying the original message.
                throw new ApplicationException(ex.Message);
            }
		}

        /// <summary>
        /// kopiert Material
        /// </summary>
        /// <param name="elbm">Kopiervorlage</param>
        /// <param name="eigenleistungID">EigenleistungID für die neue Eigenleistung</param>
        /// <returns>gespeichertes, kopiertes Material</returns>
		public EigenleistungMaterial Copy(EigenleistungMaterial elbm, int eigenleistungID)
		{
			// Copies from elbm, not from this; the instance it is called on is only the call
			// target.
			EigenleistungMaterial neu	= new EigenleistungMaterial();

			neu.user					= Benutzerverwaltung.User.Current;
			neu.eigenleistungID         = eigenleistungID;
			neu.bemerkung				= elbm.bemerkung;
			// The cached article object is shared with the source, not reloaded.
			neu.artikel					= elbm.artikel;
			neu.variantenID				= elbm.VariantenID;
			neu.dbConn					= elbm.dbConn;
			neu.mengeFix				= elbm.mengeFix;
			neu.mengeVar				= elbm.mengeVar;
			neu.position				= elbm.position;
			neu.typ						= elbm.typ;
			neu.isOptional				= elbm.isOptional;
			neu.materialBezug			= elbm.materialBezug;
			neu.artikelBezeichnung		= elbm.artikelBezeichnung;
			neu.lieferant				= elbm.lieferant;
			// Taken from the Lieferant object, so a source whose lieferant is null (for example
			// after deserialization) gives 0.
			neu.lieferantID				= elbm.Lieferant != null ? elbm.Lieferant.ID : 0;
			// Reads the getter, so a missing lead time arrives as the zero fallback.
			neu.lieferzeit				= elbm.Lieferzeit;
			neu.eKP						= elbm.eKP;
			neu.isDirektArtikel			= elbm.isDirektArtikel;
			neu.materialfaktor			= elbm.materialfaktor;
			neu.isKundenbeistellung     = elbm.isKundenbeistellung;
			neu.lagerplatzID			= elbm.lagerplatzID;
			// The copy is inserted at once and gets its own zuordnungsID; errors from Save
			// propagate to the caller.
			neu.Save();
			return neu;
		}

        /// <summary>
        /// addiert einen Arikel in das Material
        /// </summary>
        /// <param name="am">ArtikelMenge, die hinzugefügt werden soll</param>
        /// <param name="bezug">Stücklistenbezug</param>
        /// <param name="ausbringAG">Ausbringungsmenge Stückliste (wenn bezug=Ausbringmenge)</param>
        /// <param name="optional">ob von einer optionalem Stückliste hinzugefügt wird</param>
        /// <param name="meldung">"" wenn alles ok ist, sonst Meldung des Fehlers</param>
        /// <returns>ob ein Artikel aus $am hinzugefügt wurde</returns>
		public bool AddiereArtikelMenge(ArtikelMenge am, PPS.Enumerations.MatBgBezug bezug, decimal ausbringAG, bool optional, out string meldung)
		{
			meldung		= "";
			// The customer-supplied flag must match in both directions, otherwise nothing is
			// added.
			if (!this.isKundenbeistellung && am.IstKundenbeistellung)
			{
                meldung = am.Meldungspräfix + Sprachtools.Translate("Fehler beim Ändern einer Position: Artikel ist in Stückliste Kundenbeistellung") + "\r\n";
				return false;
			}
			if (this.isKundenbeistellung && !am.IstKundenbeistellung)
			{
                meldung = am.Meldungspräfix + Sprachtools.Translate("Fehler beim Ändern einer Position: Artikel ist in Stückliste keine Kundenbeistellung") + "\r\n";
				return false;
			}
			try
			{
				//unterscheidung nach Arbeitsgangsbezüge
				decimal faktor = 1;
				// Converts between reference bases when they differ and ausbringAG is positive.
				// Example: this line refers to Ausbringgröße and the source does not, with
				// ausbringAG 50, so faktor is 1/50 and 100 units add 2. In the opposite case
				// faktor becomes 50. With ausbringAG at most 0, faktor stays 1.
				if(bezug != materialBezug && ausbringAG > 0)
				{
					if( materialBezug == PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße)
						faktor /= ausbringAG;
					else
						faktor = ausbringAG;
				}
                try
                {
                    // Any exception from the addition is reported as a unit error. MengeVar is
                    // changed before MengeFix, so a failure on MengeFix leaves MengeVar already
                    // increased.
                    this.MengeVar += am.MengeVarPPS * faktor;
                }
                catch
                {
                    meldung = am.Meldungspräfix + Sprachtools.Translate("Fehler beim Ändern einer Position: falsche Einheit") + "\r\n";
                    return false;
                }
                try
                {
                    this.MengeFix += am.MengeFixPPS * faktor;
                }
                catch
                {
                    meldung = am.Meldungspräfix + Sprachtools.Translate("Fehler beim Ändern einer Position: falsche Einheit") + "\r\n";
                    return false;
                }		
            }
			catch
			{
				// Catches anything else in the block and reports it with the same unit message.
				meldung =	am.Meldungspräfix +  Sprachtools.Translate("Fehler beim Ändern einer Position: falsche Einheit") + "\r\n";
				return false;
			}
			// Even on success meldung may carry a note: an optional source added to a non-optional
			// line, or a change to an optional line. The result is still true.
			if (!this.isOptional && optional != false)
				meldung = am.Meldungspräfix + Sprachtools.Translate("Geänderte Materialposition is nicht optional") + "\r\n";
			else
				if (this.isOptional)
					meldung = am.Meldungspräfix + Sprachtools.Translate("Optionale Materialposition geändert") + "\r\n";
			return true;
		}

        /// <summary>
        /// initialisiert das Material mit einem Artikel
        /// </summary>
        /// <param name="artikel">Artikel</param>
        /// <param name="bezug">Materialbezug</param>
        /// <param name="optional">ob optional</param>
		public void InitArtikel(Artikel artikel, MatBgBezug bezug, bool optional)
		{
			// Going through the setter clears any cached article.
			this.VariantenID	= artikel.ID;
			// The description is always set from the article name, so PrintBezeichnung uses it and
			// Save skips its article check whenever the name is non-empty.
			this.DirektArtikelBezeichnung = artikel.Bezeichnung;
			// Only article ID 1 becomes a direct article.
			this.IsDirektArtikel = (VariantenID == 1);
			this.Lieferzeit		= artikel.VorlaufBestellung;
			// artikel.BasisArtikel must not be null.
			this.Lieferant		= artikel.BasisArtikel.Lieferant;
			this.EKP			= artikel.EKP;
			this.MaterialFaktor	= 0;
			this.isOptional		= optional;
			this.MaterialBezug	= bezug;
			// The zero quantities carry the article's PPS unit, so later additions in
			// AddiereArtikelMenge have a unit to match.
			this.MengeVar		= new WertEinheit(0,artikel.BasisArtikel.PPSEinheit);
			this.MengeFix		= new WertEinheit(0,artikel.BasisArtikel.PPSEinheit);
			this.LagerplatzID	= 0;
		}

        /// <summary>
        /// aktualisiert das Material
        /// </summary>
		public void Update()
		{
			// Returns silently without writing when a non-direct line has no loadable article.
			if (!isDirektArtikel && Artikel == null)
				return;
            
            // update on db
            dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            // The transaction starts outside the try, so an error from BeginTransaction propagates
            // without rollback or wrapping.
            dbConn.BeginTransaction();
            Parameter lagerplatz = (lagerplatzID == 0 ? new Parameter("lagerplatzid", null) : new Parameter("lagerplatzid", lagerplatzID));
            try
            {
                // The row is matched by zuordnungsID, so Save must have run first or the ID must
                // have been set.
                dbConn.UpdateValues(TableName, "betriebsmittelZuOID = " + zuordnungsID,
                    new Parameter("EigenleistungID", eigenleistungID),
                    new WertParameter("fpMengeVar", MengeVar),
                    new EinheitParameter("fpMengeVarWE", MengeVar),
                    new WertParameter("fpMengeFix", MengeFix),
                    new EinheitParameter("fpMengeFixWE", MengeFix),
                    new Parameter("VariantenID", VariantenID),
                    new Parameter("aBemerkung", Bemerkung),
                    new Parameter("bIsOptional", IsOptional),
                    new Parameter("eBezug", MaterialBezug),
                    new Parameter("bDirektArtikel", IsDirektArtikel),
                    new Parameter("aArtikelbezeichnung", DirektArtikelBezeichnung),
                    new Parameter("LieferantID", lieferantID),
                    new WertParameter("fpLieferzeit", Lieferzeit),
                    new EinheitParameter("fpLieferzeitWE", Lieferzeit),
                    new Parameter("fpEKP", EKP),
                    new Parameter("bKundenbeistellung", (isKundenbeistellung ? 1 : 0)),
                    lagerplatz,
                    new Parameter("fpMaterialfaktor", MaterialFaktor)
                    );
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw new ApplicationException(ex.Message);
            }
		}

        /// <summary>
        /// löscht das Material
        /// </summary>
		public void Delete()
		{
			// Unlike Save and Update, Delete uses the stored connection, so it throws on an
			// instance whose dbConn was lost in serialization.
			if(dbConn == null)
				throw new ApplicationException(Sprachtools.Translate("Keine DB_Verbindung!"));
            try
            {
                dbConn.BeginTransaction();
                dbConn.nonquery("DELETE FROM EigenLeistungBmZuO WHERE betriebsmittelZuOID = " + zuordnungsID);
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Die Zuordnung konnte nicht gelöscht werden! {0}", ex.Message));
            }
		}
		#endregion
	}
}
