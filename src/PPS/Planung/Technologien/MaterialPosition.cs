/*
 * Keeps one material line of a technology position as a wrapper over a data row, zdr, which nearly
 * every property reads and writes directly. Three constructors append a new row to the technology
 * position's material table and link it back to the object. A fourth wraps an existing row and
 * fills missing quantity units from the article's base data in the database. The referenced
 * article is loaded lazily and cached until VariantenID changes. Values come from an
 * EigenleistungMaterial, a parts-list ArtikelMenge or a fresh article, and
 * MaterialPositionDatenobjekt copies the editable values out and back in.
 */
using System;
using System.Data;
using WindowsControlLibrary;
using Benutzerverwaltung;
using GeschäftspartnerModul;
using Fenvito.Globalization;
using ArtikelModul;
using StücklistenModul;
using LieferantenModul;
using WindowsControlLibrary.Data;
using PPS.Data;
using PPS.Planung.Arbeitsgänge;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Properties such as MengeFix, MengeVar, Bemerkung and OptionalSelected are not declared here
	/// and come from MatZuordnungBase; the constructors set them through those inherited
	/// properties.
	/// </summary>
	public class MaterialPosition : MatZuordnungBase
	{

		/// <summary>
		/// Cache for the Artikel getter. It is cleared whenever VariantenID is set, so the next
		/// read loads the article matching the new ID.
		/// </summary>
		private Artikel artikel = null;

		/// <summary>
		/// gibt an, ob die Materialposition (aus IPS) von der AG (als Ersatzteil nachbestellt) kommt
		/// </summary>
		public bool VonAG
		{
			get {return zdr.GetBoolean("vonAG");}
			set {zdr["vonAG"] = value;}
		}

		#region ITechnologieMaterialZuordnung Members

		public override string Nummer 
		{
			get{return this.Artikel.Artikelnummer;}
		}

		public string PrintNummer 
		{
			// Direct articles print "*" instead of an article number.
			get{return (this.IsDirektArtikel)?"*":this.Nummer;}
		}

		public override string Bezeichnung
		{
			get{return this.Artikel.Bezeichnung;}
		}

		public string PrintBezeichnung
		{
			// Uses the direct description whenever it is non-empty, without checking
			// IsDirektArtikel. GetMatZuordnungBaseDaten checks the flag instead.
			get{return (this.DirektArtikelBezeichnung.Length>0)? DirektArtikelBezeichnung: this.Bezeichnung;}
		}

		public override int VariantenID // ArtikelID
		{
			get{return zdr.GetInt32("VariantenID");}
			set
			{
				this.zdr["VariantenID"] = value;
				this.artikel = null;
			}
		}

		protected override Artikel thisArtikel
		{
			get { return this.Artikel; }
		}

		public WertEinheit OffsetBestellung
		{
			get
			{
				// Falls back to zero in the standard time unit when no article could be loaded.
				if(this.Artikel != null)
                    return this.Artikel.VorlaufBestellung;
				else
					return new WertEinheit(0.0M, Einheiten.GetStandardEinheit(EinheitKategorie.Zeit));
			}
		}
		#endregion

		public Artikel Artikel 
		{
			get
			{
				// Loads once per VariantenID. VariantenID 0 falls back to article ID 1, the same
				// ID that InitArtikel treats as marking a direct article.
				if(artikel == null)
				{
					if(this.VariantenID != 0)
						artikel = Artikel.Load(this.VariantenID);
					else
						artikel = Artikel.Load(1); // Defaultartikel
				}
				return artikel;
			}
		}

		public decimal MaterialFaktor
		{
			get{return (decimal)this.zdr["fpMaterialFaktor"];}
			set
			{
				// Zero is allowed; only negative factors throw, and the row then keeps its old
				// value.
				if(value >= 0)
					zdr["fpMaterialFaktor"] = value;
				else
					throw new ArgumentException(Sprachtools.Translate("Negative Werte beim MaterialFaktor sind nicht zulässig."));
			}
		}

		#region EigenleistungMaterial

			public override bool IsDirektArtikel
			{
				get{return zdr.GetBoolean("bDirektArtikel");}
				set{zdr["bDirektArtikel"] = (value?1:0);}
			}

			/// <summary>
			/// trimmt, prüft auf leerstring
			/// </summary>
			public string DirektArtikelBezeichnung
			{
				get {return zdr.GetString("aArtikelBezeichnung").Trim();}
				set
				{
					// The check runs before trimming, so a whitespace-only value passes and is
					// stored as an empty string; only an exact empty string throws.
					if(value != string.Empty)
						zdr["aArtikelBezeichnung"] = value.Trim();
					else
						throw new ArgumentException(Sprachtools.Translate("Leerstring als Direktartikelbezeichnung nicht zulässig."));
				}
			}

			/// <summary>
			/// für Planung verfügbare Eigenschaft 
			/// </summary>
			internal int LieferantID
			{
				get{return zdr.GetInt32("LieferantID");}
				set {zdr["LieferantID"] = value;}
			}

			/// <summary>
			/// für die Fertigung verfügbare Eigenschaft
			/// </summary>
			public Lieferant Lieferant
			{
				get 
				{
					// IDs 0 to 2 are reported as no supplier, the same rule as ValidLieferant. The
					// setter stores 0 for null.
					int id = zdr.GetInt32("LieferantID");
					if(id > 2)
						return Lieferant.GetLieferant(id);
					else
						return null;
				}
                set 
                {
                    if (value != null)
                        zdr["LieferantID"] = value.ID;
                    else
                        zdr["LieferantID"] = 0;
                }
			}

			public decimal EKP
			{
				get {return zdr.GetDecimal("fpEKP");}
				set {zdr["fpEKP"] = value;}
			}

			public WertEinheit Lieferzeit
			{
				get
				{
					decimal zeit = zdr.GetDecimal("fpLieferzeit");
					int we = zdr.GetInt32("fpLieferzeitWE");
					// A missing unit (0), an ID that cannot be resolved and a unit outside the
					// time category all fall back to unit ID 14, keeping the stored number. For
					// example, a row holding a non-time unit ID returns its number with unit 14.
					if(we == 0)
						we = 14;
					else
					{
						try
						{
							Einheit einheit = Einheiten.GetEinheitByID(we);
							if(einheit.Kategorie != EinheitKategorie.Zeit)
								we = 14;
						}
						catch
						{
							we = 14;
						}
					}
					return WertEinheit.GetWertEinheit(zeit, we);
				}
				set
				{
					if(value != null)
					{
						zdr["fpLieferzeit"] = value.Wert;
						zdr["fpLieferzeitWE"] = value.AktEinheit.ID;
					}
					else
					{
						// Clearing stores unit 0, which the getter reads back as unit ID 14.
						zdr["fpLieferzeit"] = 0;
						zdr["fpLieferzeitWE"] = 0;
					}
				}
			}

			/// <summary>
			/// Creates a position for the given article in a new row of techPos's material table,
			/// with zero quantities, no supplier, no direct article and no storage place.
			/// </summary>
			public MaterialPosition(TechnologiePosition techPos, int variantenID):base(null)
			{
				zdr = techPos.MaterialCollection.Table.AddDataRow();
				zdr[zdr.ObjektIndex] = this;
				VariantenID = variantenID;
				TechPosID = techPos.PosID;
				ObertechnologieID = techPos.ParentTechnologieID;
				zdr["fpMengeFix"] = 0;
				zdr["fpMengeFixWE"] = 32;
				zdr["fpMengeVar"] = 0;
				zdr["fpMengeVarWE"] = 32;
				zdr["bEigenfertigung"] = 0;
				zdr["bLagerentnahme"] = 0;
				zdr["fpMaterialFaktor"]=(double)0;
				OptionalSelected = Technologien.OptionalSelected.NonOptional;
				MaterialBaugruppenBezug = Enumerations.MatBgBezug.BezugAufAusbringgröße;
				Bemerkung = "";
				zdr["bDirektArtikel"] = 0;
				zdr["aArtikelbezeichnung"] = "";
				zdr["LieferantID"] = 0;
				zdr["fpLieferzeit"] = 0;
				zdr["fpLieferzeitWE"] = Einheiten.GetStandardEinheit(EinheitKategorie.Zeit).ID;
				zdr["fpEKP"] = 0;
				zdr["fpEntnommen"] = 0;
                // Reads back the variable-quantity unit written just above, so the taken quantity
                // starts in the same unit.
                zdr["fpEntnommenWE"] = zdr.GetNullsafeInt("fpMengeVarWE");
				zdr["bKundenbeistellung"] = 0; // immer false !!!
				zdr["LagerPlatzID"] = DBNull.Value;
			}

			/// <summary>
			/// legt eine MaterialPosition an, die ihre Information aus einer
			/// EigenleistungMaterial filtert
			/// </summary>
			/// <param name="techPos"></param>
			/// <param name="elm"></param>
			public MaterialPosition(TechnologiePosition techPos, EigenleistungMaterial elm):base(null)
			{
				zdr = techPos.MaterialCollection.Table.AddDataRow();
				zdr[zdr.ObjektIndex] = this;
				VariantenID = elm.VariantenID;
				TechPosID = techPos.PosID;
				ObertechnologieID = techPos.ParentTechnologieID;
				zdr["fpMengeFix"] = elm.MengeFix.Wert;
				zdr["fpMengeFixWE"] = elm.MengeFix.AktEinheit.ID;
				zdr["fpMengeVar"] = elm.MengeVar.Wert;
				zdr["fpMengeVarWE"] = elm.MengeVar.AktEinheit.ID;
				zdr["bEigenfertigung"] = 0; // dieser Kram ist auslaufende Modelle
				zdr["bLagerentnahme"] = 0;
				zdr["fpMaterialFaktor"] = elm.MaterialFaktor;
				OptionalSelected = (elm.IsOptional)? OptionalSelected.OptionalAndSelected : OptionalSelected.NonOptional;
				MaterialBaugruppenBezug = elm.MaterialBezug;
				Bemerkung = (elm.Bemerkung == null)? "" : elm.Bemerkung;
				zdr["bDirektArtikel"] = (elm.IsDirektArtikel)?1:0;
				zdr["aArtikelbezeichnung"] = elm.DirektArtikelBezeichnung;
				zdr["LieferantID"] = (elm.Lieferant != null)? elm.Lieferant.ID : 0;
				zdr["fpLieferzeit"] = elm.Lieferzeit.Wert;
				zdr["fpLieferzeitWE"] = elm.Lieferzeit.AktEinheit.ID;
				zdr["fpEKP"] = elm.EKP;
				// Nothing has been taken yet, so the taken quantity starts at 0 in elm's
				// variable-quantity unit.
				zdr["fpEntnommen"] = 0;
                zdr["fpEntnommenWE"] = elm.MengeVar.AktEinheit.ID;
				zdr["bKundenbeistellung"] = (elm.IsKundenbeistellung?1:0);
				// LagerplatzID 0 means no storage place and is stored as DBNull.
				if(elm.LagerplatzID == 0)
					zdr["LagerPlatzID"] = DBNull.Value;
				else
					zdr["LagerPlatzID"] = elm.LagerplatzID;
			}

			/// <summary>
			/// Overwrites this position with elm's values but keeps its row, TechPosID and
			/// ObertechnologieID. Unlike the constructor, it keeps the already taken quantity
			/// instead of resetting it.
			/// </summary>
			public void UpdateMaterialPosition(EigenleistungMaterial elm)
			{
				VariantenID = elm.VariantenID;
				zdr["fpMengeFix"] = elm.MengeFix.Wert;
				zdr["fpMengeFixWE"] = elm.MengeFix.AktEinheit.ID;
				zdr["fpMengeVar"] = elm.MengeVar.Wert;
				zdr["fpMengeVarWE"] = elm.MengeVar.AktEinheit.ID;
				zdr["bEigenfertigung"] = 0; // dieser Kram ist auslaufende Modelle
				zdr["bLagerentnahme"] = 0;
				zdr["fpMaterialFaktor"] = elm.MaterialFaktor;
				OptionalSelected = (elm.IsOptional)?OptionalSelected.OptionalAndSelected:OptionalSelected.NonOptional;
				MaterialBaugruppenBezug = elm.MaterialBezug;
				Bemerkung = elm.Bemerkung;
				zdr["bDirektArtikel"] = (elm.IsDirektArtikel)?1:0;
				zdr["aArtikelbezeichnung"] = elm.DirektArtikelBezeichnung;
				zdr["LieferantID"] = (elm.Lieferant != null)? elm.Lieferant.ID : 0;
				zdr["fpLieferzeit"] = elm.Lieferzeit.Wert;
				zdr["fpLieferzeitWE"] = elm.Lieferzeit.AktEinheit.ID;
				zdr["fpEKP"] = elm.EKP;
				try
				{
					// Converts the taken quantity into elm's variable-quantity unit and writes it
					// back, so it matches the new MengeVar. If reading or converting throws, for
					// example for units that cannot be converted, the taken quantity restarts at 0
					// in that unit.
					WertEinheit entn = EntnommeneMenge;
					entn.ConvertTo(elm.MengeVar.AktEinheit);
					EntnommeneMenge = entn;
				}
				catch
				{
					zdr["fpEntnommen"] = 0;
					zdr["fpEntnommenWE"] = elm.MengeVar.AktEinheit.ID;
				}
				zdr["bKundenbeistellung"] = (elm.IsKundenbeistellung?1:0);
				if(elm.LagerplatzID == 0)
					zdr["LagerPlatzID"] = DBNull.Value;
				else
					zdr["LagerPlatzID"] = elm.LagerplatzID;
			}
		#endregion

        /// <summary>
        /// Each read builds a new snapshot. Assigning null is ignored.
        /// </summary>
        public MaterialPositionDatenobjekt DatenObjekt
        {
            get
            {
                return MaterialPositionDatenobjekt.GetMatPosDatenobjekt(this);
            }
            set
            {
                if (value != null)
                    value.SetValuesTo(this);
            }
        }

		/// <summary>
		/// Wraps a row loaded from storage. When an article is set and a quantity is missing, that
		/// quantity's unit is taken from the PPS unit of the variant's base article. The same query
		/// is opened separately for each missing quantity, each reader disposed by its using block.
		/// </summary>
		public MaterialPosition(FenvitoDataRow zdr) : base(zdr)
		{
			if(this.VariantenID != 0)
			{

				string sql = "SELECT ba.ppseinheitID FROM varianten v "
					+ "JOIN basisartikel ba ON v.BasisartikelID = ba.BasisartikelID "
					+ "WHERE v.variantenid = " + this.VariantenID;
				if(this.MengeFix == null)
				{
					using(IDataReaderEx gl = User.Current.Datenbankverbindung.getResultReaderEx(sql))
					{
						if(gl.Read())
						{
							this.MengeFix = new WertEinheit(Einheiten.GetEinheitByID(gl.GetInt32("ppseinheitID")));
						}
					}
				}
				if(this.GetMengeVar() == null)
				{	// MaterialPosition ist nicht zwingend ein Einkaufsartikel, 
					// weil auch EigenleistungMaterial,
					// aber hier ist MengeVar == null --> höchstwahrscheinlich Einkaufsartikel
					using(IDataReaderEx gl = User.Current.Datenbankverbindung.getResultReaderEx(sql))
					{
						if(gl.Read())
						{
							// The variable quantity is 1 only when there is no fixed quantity. For
							// example, fixed 0 gives variable 1 in the article's PPS unit, and
							// fixed 5 gives variable 0.
							this.zdr["fpMengeVar"] = (MengeFix.Wert != 0)? 0 : 1;
							this.zdr["fpMengeVarWE"] = gl.GetInt32("ppseinheitID");
						}
					}
				}
			}
		}

		/// <summary>
		/// Konstruktor legt neues Objekt an
		/// </summary>
		public MaterialPosition(TechnologiePosition techPos, int technologieID, MaterialPosition oldPos):base(null)
		{
			// Copies oldPos into a new row of techPos's table but assigns it to technologieID
			// rather than oldPos's parent technology. The taken quantity is carried over, and the
			// storage place is copied as the raw column value, so DBNull stays DBNull.
			zdr = techPos.MaterialCollection.Table.AddDataRow();
			zdr[zdr.ObjektIndex] = this;
			TechPosID = techPos.PosID;
			VariantenID = oldPos.VariantenID;
			ObertechnologieID = technologieID;
			MengeFix = oldPos.MengeFix;
			MengeVar = oldPos.GetMengeVar();
			OptionalSelected = oldPos.OptionalSelected;
			MaterialBaugruppenBezug = oldPos.MaterialBaugruppenBezug;
			Bemerkung = oldPos.Bemerkung;
			zdr["bEigenfertigung"] = 0;
			zdr["bLagerentnahme"] = 0;
			zdr["fpMaterialFaktor"]=oldPos.MaterialFaktor;
			zdr["bDirektArtikel"] = oldPos.IsDirektArtikel;
			zdr["aArtikelbezeichnung"] = oldPos.DirektArtikelBezeichnung;
			zdr["LieferantID"] = (oldPos.Lieferant != null)? oldPos.Lieferant.ID : 0;
			zdr["fpLieferzeit"] = oldPos.Lieferzeit.Wert;
			zdr["fpLieferzeitWE"] = oldPos.Lieferzeit.AktEinheit.ID;
			zdr["fpEKP"] = oldPos.EKP;
			zdr["fpEntnommen"] = oldPos.EntnommeneMenge.Wert;
			zdr["fpEntnommenWE"] = oldPos.EntnommeneMenge.AktEinheit.ID;
			zdr["bKundenbeistellung"] = (oldPos.IsKundenbeistellung?1:0);
			zdr["LagerPlatzID"] = oldPos.zdr["LagerPlatzID"];
		}

		public void Delete()
		{
			this.zdr.Delete();
		}

        public override MatZuordnungBaseDaten GetMatZuordnungBaseDaten()
        {
            MatZuordnungBaseDaten mzba = new MatZuordnungBaseDaten();
            mzba.TechPosMatZuordungID = this.MatZuOrdnungID;
            mzba.EKP = this.EKP;
            mzba.Lieferzeit = this.Lieferzeit;
			mzba.TechnologieID = 0;
            mzba.VariantenID = this.VariantenID;
            mzba.IstTechPosition = false;

            // The description follows the IsDirektArtikel flag, so a leftover direct description
            // on a normal article is not used here, unlike in PrintBezeichnung.
            mzba.Bezeichnung = this.IsDirektArtikel ? this.DirektArtikelBezeichnung : this.Bezeichnung;

            mzba.Bemerkung = this.Bemerkung;
            mzba.MengeFix = this.MengeFix;
            mzba.MengeVar = this.MengeVar;
            mzba.Bezug = this.MaterialBaugruppenBezug;
            mzba.OberTechnologieID = this.ObertechnologieID;
            mzba.IsKundenbeistellung = this.IsKundenbeistellung;
            mzba.LagerplatzID = this.LagerplatzID;
            return mzba;
        }

		/// <summary>
		/// gibt die Materialposition als string zurück, 
		/// ausführliche Information
		/// </summary>
		public override string ToString()
		{
			string s = "";
			// Both optional states, selected or not, add the OPTIONAL prefix.
			if(this.OptionalSelected == Technologien.OptionalSelected.OptionalAndNonSelected || this.OptionalSelected == Technologien.OptionalSelected.OptionalAndSelected)
				s +="OPTIONAL, ";
			// Quantities use the number of decimals set up for PPS quantities; a setting of 3
			// gives the format "n3".
			s += "variable Menge: " + this.GetMengeVar().ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + "; "
				+ "fixe Menge: " + this.MengeFix.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
			return s;
		}

		/// <summary>
		/// prüft auf Inhalt Lieferant (keine Defaultlieferanten)
		/// </summary>
		public static bool ValidLieferant(Lieferant lieferant)
		{
            // IDs 0 to 2 count as invalid, matching the Lieferant getter.
            return lieferant != null && lieferant.ID > 2;
		}

		/// <summary>
		/// prüft auf Inhalt Artikel (keine Defaultartikel)
		/// </summary>
		public static bool ValidArtikel(Artikel artikel)
		{
			// IDs 0 to 2 count as invalid, including ID 1, which the Artikel getter loads for
			// VariantenID 0.
			return (artikel != null && artikel.ID > 2);
		}

		/// <summary>
		/// addiert die Mengen aus einem Artikelmengenobjekt (aus einer Stückliste)
		/// </summary>
		/// <param name="am">das ArtikelMengen</param>
		/// <param name="bezug">der Bezug über das gemacht wird: </param>
		/// <param name="ausbringAG">die Anzahl der produzierbaren TechnologieEntitäten (AG) (die Ausbringanzahl)</param>
		/// <param name="optional">Defaultwert beim Hinzufügen von Material ist non-optional. Wird optional übergeben, wird dies</param>
		/// <param name="meldung">Fehlermeldung, Ergebnismeldung (wenn erfolgreich: leerer string)</param>
		public bool AddiereArtikelMenge(ArtikelMenge am, Enumerations.MatBgBezug bezug, 
			decimal ausbringAG, bool optional, out string meldung)
		{
			meldung = "";
			// The position and the parts-list entry must agree on customer-supplied material in
			// both directions. A mismatch returns false before any quantity changes.
			if(!this.IsKundenbeistellung && am.IstKundenbeistellung)
			{
				meldung = am.Meldungspräfix + Sprachtools.Translate("Fehler beim Ändern einer Position: Artikel ist in Stückliste Kundenbeistellung") + "\r\n";
				return false;
			}
			if(this.IsKundenbeistellung && !am.IstKundenbeistellung)
			{
				meldung = am.Meldungspräfix + Sprachtools.Translate("Fehler beim Ändern einer Position: Artikel ist in Stückliste keine Kundenbeistellung") + "\r\n";
				return false;
			}
			try
			{
				// Scales the added quantities when the parts list and this position use different
				// bases. With ausbringAG 4, a position based on output size adds a quarter of the
				// parts-list quantity, while any other basis adds four times it. Equal bases, or
				// an ausbringAG of zero or less, add the quantities unchanged.
				decimal auspraegung = 1;
				if(!bezug.Equals(this.MaterialBaugruppenBezug) && ausbringAG > 0)
				{
					if(this.MaterialBaugruppenBezug.Equals(Enumerations.MatBgBezug.BezugAufAusbringgröße))
						auspraegung /= ausbringAG;
					else
						auspraegung = ausbringAG;
				}
				this.MengeVar += (am.MengeVarPPS * auspraegung);
				this.MengeFix += (am.MengeFixPPS * auspraegung);
			}
			catch
			{
				// Any exception in scaling or adding, such as incompatible units, is reported as a
				// unit error and returns false.
				meldung = am.Meldungspräfix + Sprachtools.Translate("Fehler beim Ändern einer Position: falsche Einheit") + "\r\n";
				return false;
			}
			// On success the message only informs. A non-optional position stays non-optional even
			// when optional is requested, and the call still returns true.
			if(this.OptionalSelected == Technologien.OptionalSelected.OptionalAndNonSelected)
				meldung = am.Meldungspräfix + Sprachtools.Translate("Optionale Materialposition (nicht ausgewählt) geändert") + "\r\n";
			else if(this.OptionalSelected == Technologien.OptionalSelected.OptionalAndSelected)
				meldung = am.Meldungspräfix + Sprachtools.Translate("Optionale Materialposition (ausgewählt) geändert") + "\r\n";
			else if(optional)
				meldung = am.Meldungspräfix + Sprachtools.Translate("Geänderte Materialposition is nicht optional") + "\r\n";
			return true;
		}

		public void InitArtikel(Artikel artikel, Enumerations.MatBgBezug bezug, bool optional)
		{
			// Resets the position for a new article. Setting VariantenID first drops the cached
			// article. The DirektArtikelBezeichnung setter throws if the article's name is empty.
			this.VariantenID = artikel.ID;
			this.DirektArtikelBezeichnung = artikel.Bezeichnung;
			// Only article ID 1 makes the position a direct article.
			this.IsDirektArtikel = ( this.VariantenID == 1 );
			this.Lieferzeit = artikel.VorlaufBestellung;
			this.Lieferant = artikel.BasisArtikel.Lieferant;
			this.EKP = artikel.EKP;
			this.MaterialFaktor = 0;
			// Passing false for optional leaves the current optional state unchanged.
			if(optional)
				OptionalSelected = Technologien.OptionalSelected.OptionalAndSelected;
			this.MaterialBaugruppenBezug = bezug;
			// Both quantities restart at zero in the base article's PPS unit.
			this.MengeVar = new WertEinheit(0, artikel.BasisArtikel.PPSEinheit);
			this.MengeFix = new WertEinheit(0, artikel.BasisArtikel.PPSEinheit);
		}

	}

    /// <summary>
    /// Plain snapshot of a MaterialPosition's editable values. The constructor is private, so
    /// instances come only from GetMatPosDatenobjekt, and SetValuesTo writes them back.
    /// </summary>
    public class MaterialPositionDatenobjekt
    {
        public int VariantenID;
        public WindowsControlLibrary.WertEinheit MengeFix;
        public WindowsControlLibrary.WertEinheit MengeVar;
        public WindowsControlLibrary.WertEinheit EntnommeneMenge;
        public decimal MaterialFaktor;
        public OptionalSelected OptionalSelected;
        public PPS.Enumerations.MatBgBezug MaterialBaugruppenBezug;
        public string DirektArtikelBezeichnung;
        public string Bemerkung;
        public bool IsDirektArtikel;
        public int LieferantID;
        public WindowsControlLibrary.WertEinheit Lieferzeit;
        public decimal EKP;
        public bool IsKundenbeistellung;
        public int LagerplatzID;

        MaterialPositionDatenobjekt() { }
        internal static MaterialPositionDatenobjekt GetMatPosDatenobjekt(MaterialPosition tpmz)
        {
            MaterialPositionDatenobjekt mpd = new MaterialPositionDatenobjekt();
            mpd.VariantenID = tpmz.VariantenID;
            mpd.MengeFix = tpmz.MengeFix;
            mpd.MengeVar = tpmz.MengeVar;
            mpd.EntnommeneMenge = tpmz.EntnommeneMenge;
            mpd.MaterialFaktor = tpmz.MaterialFaktor;
            mpd.OptionalSelected = tpmz.OptionalSelected;
            mpd.MaterialBaugruppenBezug = tpmz.MaterialBaugruppenBezug;
            // An empty description is replaced by a blank so that SetValuesTo does not hit the
            // empty-string exception in the setter, which trims the blank back to empty.
            mpd.DirektArtikelBezeichnung = tpmz.DirektArtikelBezeichnung != string.Empty ? tpmz.DirektArtikelBezeichnung : " ";
            mpd.Bemerkung = tpmz.Bemerkung;
            mpd.IsDirektArtikel = tpmz.IsDirektArtikel;
            // Uses the internal raw LieferantID, so IDs 0 to 2 survive the round trip; the
            // Lieferant property would turn them into null.
            mpd.LieferantID = tpmz.LieferantID;
            mpd.Lieferzeit = tpmz.Lieferzeit;
            mpd.EKP = tpmz.EKP;
            mpd.IsKundenbeistellung = tpmz.IsKundenbeistellung;
            mpd.LagerplatzID = tpmz.LagerplatzID;
            return mpd;
        }
        /// <summary>
        /// Writes the snapshot back. VariantenID goes first, which also clears the position's
        /// cached article before the other values are set.
        /// </summary>
        internal void SetValuesTo(MaterialPosition tpmz)
        {
            tpmz.VariantenID = this.VariantenID;
            tpmz.MengeFix = this.MengeFix;
            tpmz.MengeVar = this.MengeVar;
            tpmz.EntnommeneMenge = this.EntnommeneMenge;
            tpmz.MaterialFaktor = this.MaterialFaktor;
            tpmz.OptionalSelected = this.OptionalSelected;
            tpmz.MaterialBaugruppenBezug = this.MaterialBaugruppenBezug;
            // Empty descriptions become a blank here as well, because the fields are public and
            // may have been changed after the snapshot was taken.
            tpmz.DirektArtikelBezeichnung = this.DirektArtikelBezeichnung != string.Empty ? this.DirektArtikelBezeichnung : " ";
            tpmz.Bemerkung = this.Bemerkung;
            tpmz.IsDirektArtikel = this.IsDirektArtikel;
            // Restores the raw supplier ID directly, bypassing the Lieferant setter, which turns
            // null into 0.
            tpmz.LieferantID = this.LieferantID;
            tpmz.Lieferzeit = this.Lieferzeit;
            tpmz.IsKundenbeistellung = this.IsKundenbeistellung;
            tpmz.LagerplatzID = this.LagerplatzID;
            tpmz.EKP = this.EKP;
        }
    }
}
