/*
 * Keeps a snapshot of a production-order position that is being deleted, so it can be stored in
 * table fapgeloescht and later rebuilt into a work step. ErzeugeGFAPausFAP fills the snapshot from
 * a live FertigungsauftragPosition, and which fields it fills depends on the position type. Save
 * inserts or updates the row, and GetGelöschteFAPDatenFürAuftrag reads all rows of one order back.
 * CopyTo writes work-step data into an Arbeitsgang and TechnologiePosition, then lets the snapshot
 * of each hidden child position re-add its resource, material or assembly. The flags
 * kalkulationssperre and kundenbeistellung travel through the database as bits of attrib, so Save
 * packs them and loading unpacks them.
 */
using System.Collections;
using System.Data;
using Benutzerverwaltung;
using LagerModul;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
	public class GelöschteFAPDaten
	{
		/// <summary>
		/// Database key PositionID. Zero means not yet saved: Save inserts the row and Delete does
		/// nothing.
		/// </summary>
		private int id;
		private int auftragID;
		private int stammArbeitsgangID;
		private string nummer = "";
		private string bezeichnung1 = "";
		private string bezeichnung2 = "";
		private decimal elTA_InSekunden;
		private decimal elTSBearb_InSekunden;
		private decimal elTSMasch_InSekunden;
		/// <summary>
		/// Net-time ratios of machine set-up time per day type. They default to 1 and are stored as
		/// integers scaled by 1,000,000, so 0.85 is saved as 850000.
		/// </summary>
		private decimal elTSMaschNettoRatioWerktag = 1.0000000m;
		private decimal elTSMaschNettoRatioSamstag = 1.0000000m;
		private decimal elTSMaschNettoRatioSonntag = 1.0000000m;
		private decimal elTSMaschNettoRatioFeiertag = 1.0000000m;
		private decimal elTW_InSekunden;
		private decimal elTT_InSekunden;
		private decimal res_PoolFaktor = 1.0m;
		private int ressourcenHeaderID;
		private bool res_IstPersonal;
		private bool res_IstEinrichter;
		private bool res_IstBearbeiter;
		private short attrib;
		/// <summary>
		/// Purchase price per PPS unit. It starts at 1.0, not 0, so in erzeugeGFAPausFAP the
		/// zero-price fallbacks run only when a price lookup actually returned 0.
		/// </summary>
		private decimal mat_EKPproPPSEinheit = 1.0m;
		private int variantenID;
		private bool mat_IstBaugruppe;
		private bool mat_TrotzdemAnzeigen;
		private bool ag_IstEL;
		private int technologieID;
		private int lieferantID;
		private decimal kostenFix;
		private decimal kostenVarBearb;
		private decimal kostenVarRüst;
		private string kurzText = "";
        /// <summary>
        /// Quantities default to 0 pieces. They are replaced when the database row or the source
        /// position supplies a value.
        /// </summary>
        private WertEinheit mengeVar = new WertEinheit(0, Einheiten.GetEinheitByID((int)EEinheitenID.Stück));
		private WertEinheit mengeFix_ = new WertEinheit(0, Einheiten.GetEinheitByID((int)EEinheitenID.Stück));
        private decimal ausschuss;
        private bool kalkulationssperre = false;
        private bool kundenbeistellung = false;
        private int lagerplatzid = 0;
        private decimal materialFaktor = 1.0m;
		private PPS.Enumerations.MatBgBezug matBgBezug = PPS.Enumerations.MatBgBezug.BezugAufDurchführungen;
        private WertEinheit ausbringmenge = new WertEinheit(0, Einheiten.GetEinheitByID((int)EEinheitenID.Stück));
		private WertEinheit ausschussFix = new WertEinheit(0, Einheiten.GetEinheitByID((int)EEinheitenID.Stück));
        /// <summary>
        /// Delivery time defaults to 0 days, in contrast to the piece unit of the other quantities.
        /// </summary>
        private WertEinheit lieferzeit = new WertEinheit(0, Einheiten.GetEinheitByID((int)EEinheitenID.Tage));
        
		/// <summary>
		/// Live position this snapshot was taken from. Only erzeugeGFAPausFAP sets it. CopyTo and
		/// the Anfügen methods read its type, IstMenge, order and hidden children.
		/// </summary>
		internal FertigungsauftragPosition Fap = null;

        /// <summary>
        /// Private wrapper over mengeFix_, used for reads and whole-object replacement throughout
        /// the class.
        /// </summary>
        private WertEinheit mengeFix { get { return mengeFix_; } set { mengeFix_ = value; }  }

	
	// Properties
		
		public int ID{ get{return this.id;} }
		public int AuftragID{ get{return this.auftragID;} }
		public int StammArbeitsgangID{ get{return this.stammArbeitsgangID;} }
		public int RessourcenHeaderID{ get{return this.ressourcenHeaderID;} }
		public int VariantenID{ get{return this.variantenID;} }
		public int TechnologieID{ get{return this.technologieID;} }
		public int LieferantID{ get{return this.lieferantID;} }
		public string Nummer{ get{return this.nummer;} }
		public string Bezeichnung1{ get{return this.bezeichnung1;} }
		public string Bezeichnung2{ get{return this.bezeichnung2;} }
		public decimal ELTA_InSekunden{ get{return this.elTA_InSekunden;} }
		public decimal ELTSBearb_InSekunden{ get{return this.elTSBearb_InSekunden;} }
		public decimal ELTSMasch_InSekunden{ get{return this.elTSMasch_InSekunden;} }
		public decimal ELTW_InSekunden{ get{return this.elTW_InSekunden;} }
		public decimal ELTT_InSekunden{ get{return this.elTT_InSekunden;} }
		public decimal Res_PoolFaktor{ get{return this.res_PoolFaktor;} }
		public bool Res_IstPersonal{ get{return this.res_IstPersonal;} }
		public bool Res_IstEinrichter{ get{return this.res_IstEinrichter;} }
		public bool Res_IstBearbeiter{ get{return this.res_IstBearbeiter;} }
		public short Attrib{ get{return this.attrib;} }
		public decimal Mat_EKPproPPSEinheit{ get{return this.mat_EKPproPPSEinheit;} }
		public bool Mat_IstBaugruppe{ get{return this.mat_IstBaugruppe;} }
		public bool Mat_TrotzdemAnzeigen{ get{return this.mat_TrotzdemAnzeigen;} }
		public bool AG_IstEL{ get{return this.ag_IstEL;} }
		public decimal KostenFix{ get{return this.kostenFix;} }
		public decimal KostenVarBearb{ get{return this.kostenVarBearb;} }
		public decimal KostenVarRüst{ get{return this.kostenVarRüst;} }
        public WertEinheit MengeVar { get { return this.mengeVar; } }
        public WertEinheit MengeFix { get { return this.mengeFix; } }
        public decimal Ausschuss { get { return this.ausschuss; } }
        public bool Kalkulationssperre { get { return this.kalkulationssperre; } }
        public string KurzText { get { return this.kurzText; } }
        public decimal MaterialFaktor { get { return this.materialFaktor; } }
		public PPS.Enumerations.MatBgBezug MatBgBezug { get { return this.matBgBezug; } }
		public WertEinheit AusschussFix { get { return this.ausschussFix; } }
		public WertEinheit Ausbringmenge { get { return this.ausbringmenge; } }
		public WertEinheit Lieferzeit { get { return this.lieferzeit; } }
		// Konstruktor
		
		private GelöschteFAPDaten()
		{
		}
		
		// Methoden / Funktionen

		internal static System.Collections.Hashtable GetGelöschteFAPDatenFürAuftrag(int fertigungsauftragsID)
		{
			// Result map from PositionID (int) to snapshot. Hashtable.Add throws on a repeated
			// key, so each PositionID may occur at most once.
			System.Collections.Hashtable ht = new Hashtable();
            
			// Loads every archived position of the order. Each row becomes one snapshot built with
			// the private constructor.
			IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM fapgeloescht WHERE auftragID = " + fertigungsauftragsID);
			while(reader.Read())
			{
				GelöschteFAPDaten gfd = new GelöschteFAPDaten();
				gfd.id					= reader.GetInt32("PositionID");
				gfd.auftragID			= reader.GetInt32("AuftragID");
				// Null-safe reads for optional foreign keys. These fields stay 0 when the column
				// is NULL, and Save writes them back through DB_Connection.NullsafeInt.
				gfd.stammArbeitsgangID	= reader.GetNullsafeInt("ArbeitsgangID");
				gfd.ressourcenHeaderID	= reader.GetNullsafeInt("ressourcenHeaderID");
				gfd.variantenID			= reader.GetNullsafeInt("variantenID");
				gfd.technologieID		= reader.GetNullsafeInt("technologieID");
				gfd.lieferantID			= reader.GetNullsafeInt("lieferantID");
				gfd.nummer				= reader.GetNullsafeString("aNummer");
				gfd.bezeichnung1		= reader.GetNullsafeString("aBezeichnung1");
				gfd.bezeichnung2		= reader.GetNullsafeString("aBezeichnung2");
				gfd.elTA_InSekunden		= reader.GetDecimal("EigenleistungTAinSekunden");
				gfd.elTSBearb_InSekunden=reader.GetDecimal("EigenleistungTSBearbinSekunden");
				gfd.elTSMasch_InSekunden=reader.GetDecimal("EigenleistungTSMaschinSekunden");
				// Turns the scaled integer back into a ratio, the inverse of the rounding in Save.
				// For example 850000 / 1000000 = 0.85.
				gfd.elTSMaschNettoRatioWerktag = ((decimal)reader.GetInt32("tsmaschNettoRatioWerktag")) / 1000000.0m;
				gfd.elTSMaschNettoRatioSamstag = ((decimal)reader.GetInt32("tsmaschNettoRatioSamstag")) / 1000000.0m;
				gfd.elTSMaschNettoRatioSonntag = ((decimal)reader.GetInt32("tsmaschNettoRatioSonntag")) / 1000000.0m;
				gfd.elTSMaschNettoRatioFeiertag = ((decimal)reader.GetInt32("tsmaschNettoRatioFeiertag")) / 1000000.0m;
				gfd.elTW_InSekunden		= reader.GetDecimal("EigenleistungTWinSekunden");
				gfd.elTT_InSekunden		= reader.GetDecimal("EigenleistungTTinSekunden");
				gfd.res_PoolFaktor		= reader.GetDecimal("ResPoolFaktor");
				// Boolean flags are stored as small integers, and only the value 1 counts as true.
				gfd.res_IstPersonal		= reader.GetInt16("ReseIstPersonal") == 1;
				gfd.res_IstEinrichter	= reader.GetInt16("ReseIstEinrichter") == 1;
				gfd.res_IstBearbeiter	= reader.GetInt16("ReseIstBearbeiter") == 1;
				gfd.attrib				= reader.GetInt16("eAttrib");
				gfd.mat_EKPproPPSEinheit= reader.GetInt32("MatEKPproPPSEinheit");
				// One column packs two flags, in the same encoding Save builds in mbg. Value 1
				// means only Baugruppe, 2 means only TrotzdemAnzeigen, 3 means both, and 0 means
				// neither.
				gfd.mat_IstBaugruppe	= reader.GetInt16("MateIstBaugruppe") == 1 || reader.GetInt16("MateIstBaugruppe") == 3;
				gfd.mat_TrotzdemAnzeigen= reader.GetInt16("MateIstBaugruppe") == 2 || reader.GetInt16("MateIstBaugruppe") == 3;
				gfd.ag_IstEL			= reader.GetInt16("ageIstEL") == 1;
				gfd.kostenFix			= reader.GetInt32("fpKostenFix");
				gfd.kostenVarBearb		= reader.GetInt32("fpKostenVarBearb");
				gfd.kostenVarRüst		= reader.GetInt32("fpKostenVarRuest");
				gfd.ausschuss			= reader.GetInt32("fpAusschuss");
				gfd.kurzText			= reader.GetNullsafeString("aKurzText");
                gfd.lagerplatzid        = reader.GetNullsafeInt("lagerplatzid");
				gfd.materialFaktor      = reader.GetDecimal("fpMaterialFaktor");
				gfd.matBgBezug          = PPS.Enumerations.MatBgBezug.GetByID(reader.GetInt32("MatBgBezug"));
				// A null WertEinheit from the reader leaves the field's default, 0 pieces or 0
				// days, in place.
				WertEinheit we = WE.GetWertEinheit(reader, "fpAG");
				if (we != null)
					gfd.ausbringmenge = we;
				we = WE.GetWertEinheit(reader, "fpAusschussFix");
				if (we != null)
					gfd.ausschussFix = we;
				we = WE.GetWertEinheit(reader, "fpLieferzeit");
				if (we != null)
					gfd.lieferzeit = we;
				we = WE.GetWertEinheit(reader, "fpMengeVar");
				if (we != null)
					gfd.mengeVar = we;
				we = WE.GetWertEinheit(reader, "fpMengeFix");
				if (we != null)
					gfd.mengeFix = we;
				
				// Must come after attrib is read at the eAttrib line, because kalkulationssperre
				// and kundenbeistellung are derived from its bits.
				gfd.Attrib2Bool();
				ht.Add(gfd.id, gfd);
			}
			return ht;
		}
		
		/// <summary>
		/// Factory. The constructor is private, so snapshots are built only here or by the database
		/// loader.
		/// </summary>
		internal static GelöschteFAPDaten ErzeugeGFAPausFAP(FertigungsauftragPosition zuLöschendeFAP)
		{
			GelöschteFAPDaten gfd = new GelöschteFAPDaten();
			gfd.erzeugeGFAPausFAP(zuLöschendeFAP);
			return gfd;
		}
		
		/// <summary>
		/// Copies the fields shared by all types first, then branches on the position type. Each
		/// branch fills only the fields that type uses and leaves the rest at their defaults.
		/// </summary>
		private void erzeugeGFAPausFAP(FertigungsauftragPosition zuLöschendeFAP)
		{
			this.Fap				= zuLöschendeFAP;
			this.auftragID			= zuLöschendeFAP.AuftragID;
			this.nummer				= zuLöschendeFAP.KomponentenNummer;
			this.bezeichnung1		= zuLöschendeFAP.Bezeichnung;
			this.bezeichnung2		= zuLöschendeFAP.Bezeichnung2;
			this.kurzText			= zuLöschendeFAP.KurzTextCache;

			// Work-step branch. It keeps the master step ID, quantities, output quantity, fixed
			// costs and, if own production is possible, the times and scrap data.
			if(zuLöschendeFAP.Typ == Planung.Technologien.PositionsTyp.Arbeitsgang)
			{
				this.stammArbeitsgangID		= Planung.Arbeitsgänge.Arbeitsgang.GetStammArbeitsgangID(zuLöschendeFAP.KomponentenID);

				PPS.Planung.Technologien.TechnologiePosition pos = zuLöschendeFAP.TechPosition;
				Planung.Arbeitsgänge.Arbeitsgang ag = pos.Arbeitsgang;
				Planung.Arbeitsgänge.Eigenleistung eigenL = ag.Eigenleistung;

				this.kalkulationssperre = pos.Kalkulationssperre;
				// Sets Wert on the existing default objects, so the piece unit from the field
				// initialiser is kept.
				this.mengeFix.Wert = pos.MengeFix;
				this.mengeVar.Wert = pos.MengeVar;
				this.ausbringmenge = ag.Bearbeitungsmenge;
				this.kostenFix = ag.FixeKosten;
				// Without own production, an Eigenleistung or a time object, the times stay 0 and
				// the four ratios stay 1.
				if(pos.CanEigenleistung && eigenL != null && eigenL.Zeitobjekt != null)
				{
					// Each time is taken in the seconds unit. CopyTo later rebuilds a readable
					// unit from these seconds with MinimierteZeitEinheit.
					this.elTA_InSekunden = WertEinheit.GetNullsafeWerteinheit(eigenL.Zeitobjekt.TA, (int)EEinheitenID.Sekunden).Wert;
					this.elTSBearb_InSekunden = WertEinheit.GetNullsafeWerteinheit(eigenL.Zeitobjekt.TSLohn, (int)EEinheitenID.Sekunden).Wert;
					this.elTSMasch_InSekunden = WertEinheit.GetNullsafeWerteinheit(eigenL.Zeitobjekt.TSMasch, (int)EEinheitenID.Sekunden).Wert;
					this.elTSMaschNettoRatioWerktag =  eigenL.Zeitobjekt.GetTSmaschNettoRating(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LEFzeitmodellTyp.WOCHENTAG);
					this.elTSMaschNettoRatioSamstag = eigenL.Zeitobjekt.GetTSmaschNettoRating(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LEFzeitmodellTyp.SAMSTAG);
					this.elTSMaschNettoRatioSonntag = eigenL.Zeitobjekt.GetTSmaschNettoRating(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LEFzeitmodellTyp.SONNTAG);
					this.elTSMaschNettoRatioFeiertag = eigenL.Zeitobjekt.GetTSmaschNettoRating(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LEFzeitmodellTyp.FEIERTAG);
					this.elTW_InSekunden = WertEinheit.GetNullsafeWerteinheit(eigenL.Zeitobjekt.Wartezeit, (int)EEinheitenID.Sekunden).Wert;
					this.elTT_InSekunden = WertEinheit.GetNullsafeWerteinheit(eigenL.Zeitobjekt.Transportzeit, (int) EEinheitenID.Sekunden).Wert;
					// The fixed scrap is replaced only when the source has one. The scrap rate is
					// always copied.
					if (eigenL.AusschussObjekt.AusschussFix != null)
						this.ausschussFix = eigenL.AusschussObjekt.AusschussFix;
					this.ausschuss = eigenL.AusschussObjekt.AusschussQuote;
				}
				// Own production is recorded as the opposite of the third-party flag, and CopyTo
				// restores both flags from this one value.
				this.ag_IstEL = !pos.CanFremdleistung;

				// Der archivierte FAP steht in Referenzen auf FLRabattCache.
				// Die müssen wir umbiegen, damit sie nach der Löschung nicht auf Leichen zeigen
				foreach(FLRabattCache flrc in zuLöschendeFAP.FlRabattCache)
				{
					// Runs for every cache entry of the position, before the position itself is
					// removed.
					flrc.InArchiviertenEintragUmwandeln();
				}
			}
			else if(zuLöschendeFAP.Typ == Planung.Technologien.PositionsTyp.Technologie)
			{
				// Assembly branch. The price comes from the order's pre-calculation for this
				// material assignment. If that price is 0, the position's cost cache is used
				// instead.
				this.technologieID	= zuLöschendeFAP.StammtechnologieID;
				this.mat_IstBaugruppe = true;
				Planung.Technologien.Kalkulation.Kalkulation kalk = zuLöschendeFAP.FEAuftrag.Vorkalkulation;
				if(kalk != null)
					this.mat_EKPproPPSEinheit = kalk.GetPreisBaugruppe(zuLöschendeFAP.TechPosMatZuordnungID);

				if(mat_EKPproPPSEinheit == 0m)
					this.mat_EKPproPPSEinheit = zuLöschendeFAP.KostenCacheEKP;

				TechPosDatenZuweisen(zuLöschendeFAP);
			}
			else if(zuLöschendeFAP.Typ == Planung.Technologien.PositionsTyp.Material)
			{
				// Material branch. The component ID is taken as the variant ID.
				this.variantenID	= zuLöschendeFAP.KomponentenID;
				this.mat_IstBaugruppe = false;

				// Variant 1 is the direct-article case, as EigenleistungMaterialAnfügen also
				// assumes. Its price comes only from the position's cost cache.
				if(variantenID == 1)
				{
					this.mat_EKPproPPSEinheit = zuLöschendeFAP.KostenCacheEKP;
				}
				else
				{
					Planung.Technologien.Kalkulation.Kalkulation kalk = zuLöschendeFAP.FEAuftrag.Vorkalkulation;
					if(kalk != null)
						this.mat_EKPproPPSEinheit = kalk.GetPreisMaterial(zuLöschendeFAP.OberPosition.TechPosID, variantenID);

					if(mat_EKPproPPSEinheit == 0m)
					{
						// Last fallback when the calculated price is 0: purchase price times the
						// base article's factor from sales unit to PPS unit. For example, EKP 2.50
						// with factor 4 gives 10.00.
						ArtikelModul.Artikel artikel = ArtikelModul.Artikel.Load(zuLöschendeFAP.KomponentenID);
						if (artikel != null && artikel.BasisArtikel != null)
						{
							this.mat_EKPproPPSEinheit = artikel.EKP * artikel.BasisArtikel.FaktorVkZuPPS;
						}
					}
				}
				TechPosDatenZuweisen(zuLöschendeFAP);
			}
			else if( zuLöschendeFAP.Typ == Planung.Technologien.PositionsTyp.Arbeitskraftgruppe
					|| zuLöschendeFAP.Typ == Planung.Technologien.PositionsTyp.LohnPool
					|| zuLöschendeFAP.Typ == Planung.Technologien.PositionsTyp.Mitarbeiter
					|| zuLöschendeFAP.Typ == Planung.Technologien.PositionsTyp.Maschine
					|| zuLöschendeFAP.Typ == Planung.Technologien.PositionsTyp.MaschPool)
			{
				// Resource branch, covering staff, labour pool, staff group, machine and machine
				// pool. Every type except Maschine and MaschPool counts as personnel.
				this.ressourcenHeaderID	= zuLöschendeFAP.GetRessourcenHeaderID();
				this.res_PoolFaktor	= zuLöschendeFAP.GetPoolFaktorRessource();
                this.res_IstPersonal = zuLöschendeFAP.Typ != Planung.Technologien.PositionsTyp.Maschine
                                        && zuLöschendeFAP.Typ != Planung.Technologien.PositionsTyp.MaschPool; ;

                // Personnel reads the labour set-up-time cost column and machines read the machine
                // column. Both come back under the alias fpKostenTS.
                string spTSSpalte = res_IstPersonal ? "fpKostenTSLohn" : "fpKostenTSMasch";

				// Reads the first resource-assignment row of the parent step's Eigenleistung. If
				// there is no row or any exception is swallowed, flags, attrib, costs and short
				// text keep their earlier values.
				try
				{
					string sql = "SELECT fpKostenFix, fpKostenTA, " + spTSSpalte + " AS fpKostenTS, eAttrib"
						+", beinrichter, bbearbeiter, akurztext"
						+" FROM eigenleistungresszuo"
						+" WHERE ressourcenHeaderID = " + this.ressourcenHeaderID	
						+" AND eigenleistungid = "
						+ zuLöschendeFAP.OberPosition.TechPosition.Arbeitsgang.Eigenleistung.EigenleistungID;

					using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
					{
						if (reader.Read())
						{
							this.res_IstEinrichter	= reader.GetInt16("beinrichter") == 1;
							this.res_IstBearbeiter	= reader.GetInt16("bbearbeiter") == 1;
							this.attrib				= reader.GetInt16("eAttrib");
							this.kostenFix			= reader.GetDecimal("fpKostenFix");
							this.kostenVarBearb		= reader.GetDecimal("fpKostenTS");
							this.kostenVarRüst		= reader.GetDecimal("fpKostenTA");
							this.kurzText			= reader.GetNullsafeString("akurztext");
						}
					}
				}
				catch{}
			}
		}
		
		/// <summary>
		/// Writes the snapshot to fapgeloescht. attrib is refreshed from the flags first, and a
		/// missing unit on any quantity is replaced before its unit ID is written.
		/// </summary>
		internal void Save()
		{
			this.Bool2Attrib();
			if (lieferzeit.AktEinheit == null)
				lieferzeit.AktEinheit = Einheiten.GetEinheitByID((int)EEinheitenID.Tage);
			if (ausschussFix.AktEinheit == null)
				ausschussFix.AktEinheit = Einheiten.GetEinheitByID((int)EEinheitenID.Stück);
			if (ausbringmenge.AktEinheit == null)
				ausbringmenge.AktEinheit = Einheiten.GetEinheitByID((int)EEinheitenID.Stück);
			if(mengeVar.AktEinheit == null)
				mengeVar.AktEinheit = Einheiten.GetEinheitByID((int)EEinheitenID.Stück);
			if(mengeFix.AktEinheit == null)
				mengeFix.AktEinheit = Einheiten.GetEinheitByID((int)EEinheitenID.Stück);

			// Packs the two material flags into one integer. Baugruppe plus TrotzdemAnzeigen gives
			// 1 + 2 = 3, which the loader decodes again.
			int mbg = this.mat_IstBaugruppe ? 1:0;
			if (this.mat_TrotzdemAnzeigen) mbg += 2;
			// Column names must match those the loader reads. Ratios are scaled and rounded to
			// integers, so 0.8500004 becomes 850000, and each WertEinheit is split into a value
			// column and a unit column ending in WE.
			Parameter[] pms = {
                                    new Parameter("AuftragID",				this.auftragID),
                                    new Parameter("ArbeitsgangID",			DB_Connection.NullsafeInt(this.stammArbeitsgangID)),
                                    new Parameter("ressourcenHeaderID",		DB_Connection.NullsafeInt(this.ressourcenHeaderID)),
                                    new Parameter("variantenID",			DB_Connection.NullsafeInt(this.variantenID)),
                                    new Parameter("technologieID",			DB_Connection.NullsafeInt(this.technologieID)),
                                    new Parameter("lieferantID",			DB_Connection.NullsafeInt(this.lieferantID)),
                                    new Parameter("aNummer",				this.nummer),
                                    new Parameter("aBezeichnung1",			this.bezeichnung1),
                                    new Parameter("aBezeichnung2",			this.bezeichnung2),
                                    new Parameter("EigenleistungTAinSekunden",			this.elTA_InSekunden),
                                    new Parameter("EigenleistungTSBearbinSekunden",		this.elTSBearb_InSekunden),
                                    new Parameter("EigenleistungTSMaschinSekunden",		this.elTSMasch_InSekunden),
									new Parameter("tsmaschNettoRatioWerktag",			(int)decimal.Round(this.elTSMaschNettoRatioWerktag * 1000000.0m)),
									new Parameter("tsmaschNettoRatioSamstag",			(int)decimal.Round(this.elTSMaschNettoRatioSamstag * 1000000.0m)),
									new Parameter("tsmaschNettoRatioSonntag",			(int)decimal.Round(this.elTSMaschNettoRatioSonntag * 1000000.0m)),
									new Parameter("tsmaschNettoRatioFeiertag",			(int)decimal.Round(this.elTSMaschNettoRatioFeiertag * 1000000.0m)),
                                    new Parameter("EigenleistungTWinSekunden",			this.elTW_InSekunden),
                                    new Parameter("EigenleistungTTinSekunden",			this.elTT_InSekunden),
                                    new Parameter("ResPoolFaktor",			this.res_PoolFaktor),
                                    new Parameter("ReseIstPersonal",		this.res_IstPersonal ? 1:0),
                                    new Parameter("ReseIstEinrichter",		this.res_IstEinrichter ? 1:0),
                                    new Parameter("ReseIstBearbeiter",		this.res_IstBearbeiter ? 1:0),
                                    new Parameter("eAttrib",				this.attrib),
                                    new Parameter("MatEKPproPPSEinheit",	this.mat_EKPproPPSEinheit),
                                    new Parameter("MateIstBaugruppe",		mbg),
                                    new Parameter("ageIstEL",				this.ag_IstEL ? 1:0),
                                    new Parameter("fpKostenFix",			this.kostenFix),
                                    new Parameter("fpKostenVarBearb",		this.kostenVarBearb),
                                    new Parameter("fpKostenVarRuest",		this.kostenVarRüst),
                                    new WertParameter("fpMengeVar",			this.mengeVar),
                                    new EinheitParameter("fpMengeVarWE",    this.mengeVar),
                                    new WertParameter("fpMengeFix",			this.mengeFix),
                                    new EinheitParameter("fpMengeFixWE",	this.mengeFix),
                                    new WertParameter("fpAusschussFix",		this.ausschussFix),
                                    new EinheitParameter("fpAusschussFixWE",this.ausschussFix),
                                    new Parameter("fpAusschuss", this.ausschuss),
									new Parameter("fpAG",					this.ausbringmenge.Wert),
									new Parameter("fpAGWE",					this.ausbringmenge.AktEinheit.ID),
									new Parameter("MatBgBezug",             (int)this.matBgBezug),
									new Parameter("fpMaterialfaktor",       this.materialFaktor),
									new WertParameter("fpLieferzeit",		this.lieferzeit),
									new EinheitParameter("fpLieferzeitWE",	this.lieferzeit),
                                    new Parameter("aKurztext",				this.kurzText),
                                    new Parameter("lagerplatzid",           this.lagerplatzid)
                                  };
			// The first save inserts the row and keeps the returned ID, so later saves update that
			// same row.
			if(this.id == 0)
				this.id = User.Current.Datenbankverbindung.InsertValues_ID("fapgeloescht", pms);
			else
				User.Current.Datenbankverbindung.UpdateValues("fapgeloescht", "PositionID = " + this.id, pms);
		}
		
		/// <summary>
		/// Only a snapshot that has been saved has a row to remove.
		/// </summary>
		internal void Delete()
		{
			if(this.id > 0)
				User.Current.Datenbankverbindung.nonquery("DELETE FROM fapgeloescht WHERE positionID = " + this.id);
		}

		/// <summary>
		/// Restores an archived work step. It writes times, ratios, own/third-party flags, output
		/// quantity and scrap into ag, then links ag into techPos with the archived quantities.
		/// Finally it re-adds the children of Fap.
		/// </summary>
		public void CopyTo(Planung.Arbeitsgänge.Arbeitsgang ag, Planung.Technologien.TechnologiePosition techPos)
		{
			// Seconds are turned back into a WertEinheit by MinimierteZeitEinheit, the counterpart
			// of the seconds values taken in erzeugeGFAPausFAP.
			ag.Eigenleistung.Zeitobjekt.TA = WertEinheit.MinimierteZeitEinheit(this.elTA_InSekunden);
			ag.Eigenleistung.Zeitobjekt.TSMasch = WertEinheit.MinimierteZeitEinheit(elTSMasch_InSekunden);
			ag.Eigenleistung.Zeitobjekt.TSLohn = WertEinheit.MinimierteZeitEinheit(this.elTSBearb_InSekunden);
			ag.Eigenleistung.Zeitobjekt.Transportzeit = WertEinheit.MinimierteZeitEinheit(this.elTT_InSekunden);
			ag.Eigenleistung.Zeitobjekt.Wartezeit = WertEinheit.MinimierteZeitEinheit(this.elTW_InSekunden);
			ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioWerktag = this.elTSMaschNettoRatioWerktag;
			ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioSonntag = this.elTSMaschNettoRatioSonntag;
			ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioSamstag = this.elTSMaschNettoRatioSamstag;
			ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioFeiertag = this.elTSMaschNettoRatioFeiertag;
			// Net calculation is switched on when the four ratios add up to less than 4. For
			// example, 1 + 1 + 1 + 0.8 = 3.8 turns it on, and four ratios of 1 turn it off.
			ag.Eigenleistung.Zeitobjekt.TSMaschNettoEnabled = this.elTSMaschNettoRatioWerktag
				+ this.elTSMaschNettoRatioSonntag + this.elTSMaschNettoRatioSamstag + this.elTSMaschNettoRatioFeiertag < 4;
			ag.CanEigen = this.ag_IstEL;
			ag.CanFremd = ! this.ag_IstEL;
			ag.Bearbeitungsmenge = this.Ausbringmenge;
			// Scrap values are copied back only when the step already has a scrap object.
			if (ag.Eigenleistung.AusschussObjekt != null)
			{
				ag.Eigenleistung.AusschussObjekt.AusschussFix = this.AusschussFix;
				ag.Eigenleistung.AusschussObjekt.AusschussQuote = this.Ausschuss;
			}

			techPos.Arbeitsgang = ag;
			techPos.KomponentID = ag.ID;
			techPos.Bemerkung = ag.Bemerkung;
			techPos.MengeFix = mengeFix.Wert;
			techPos.MengeVar = mengeVar.Wert;
			techPos.IsOptional = false;
			techPos.Kalkulationssperre = this.kalkulationssperre;
			// Required quantity is fixed at one piece.
			techPos.BenötigteMenge = new WertEinheit(1.0m, Einheiten.GetEinheitByID((int)EEinheitenID.Stück));
			techPos.CanEigenleistung = this.ag_IstEL;
			techPos.CanFremdleistung = ! this.ag_IstEL;

			// Runs before the loop below, which adds the archived resources, materials and
			// assemblies to techPos again.
			techPos.DeleteMaterialBaugruppenRessourcen();

			// Children without archived data are skipped. The rest are dispatched by type, and
			// types other than resource, material and assembly are ignored.
			foreach(FertigungsauftragPosition kind in this.Fap.VerdeckteUnterPositionen)
			{
				Fertigungsaufträge.GelöschteFAPDaten gfd = kind.GelöschteFAPDaten;
				if(gfd == null)
					continue;
				if(kind.Typ == Planung.Technologien.PositionsTyp.Mitarbeiter
					|| kind.Typ == Planung.Technologien.PositionsTyp.LohnPool
					|| kind.Typ == Planung.Technologien.PositionsTyp.Arbeitskraftgruppe
                    || kind.Typ == Planung.Technologien.PositionsTyp.Maschine
                    || kind.Typ == Planung.Technologien.PositionsTyp.MaschPool)
					gfd.EigenleistungRessourceAnfügen(techPos);
				else if(kind.Typ == Planung.Technologien.PositionsTyp.Material)	
					gfd.EigenleistungMaterialAnfügen(techPos);
				else if(kind.Typ == Planung.Technologien.PositionsTyp.Technologie)	
					gfd.EigenleistungBaugruppeAnfügen(techPos);
			}
		}

		/// <summary>
		/// Bit0 of attrib is kalkulationssperre and Bit1 is kundenbeistellung. For example, attrib
		/// 3 sets both and attrib 2 sets only kundenbeistellung.
		/// </summary>
		private void Attrib2Bool()
		{	// Siehe auch Eigenleistung.Attrib2Bool()
			this.kalkulationssperre = (this.attrib & Bit.Bit0) == Bit.Bit0;
			this.kundenbeistellung = (this.attrib & Bit.Bit1) == Bit.Bit1;
		}
	
		/// <summary>
		/// Sets or clears only Bit0 and Bit1, so other bits survive. For example, attrib 6 with
		/// kalkulationssperre true and kundenbeistellung false becomes 5.
		/// </summary>
		private void Bool2Attrib()
		{
			if(this.kalkulationssperre)
				this.attrib |= Bit.Bit0;
			else
				this.attrib &= ~Bit.Bit0;
			if(this.kundenbeistellung)
				this.attrib |= Bit.Bit1;
			else
				this.attrib &= ~Bit.Bit1;
		}
		/// <summary>
		/// Re-adds an archived resource to the work step of techPos. The resource ID comes from
		/// ressourcenheader, matched by header ID and the structure type of the position type. It
		/// returns false when no row matches, the type is not a resource type, or saving throws.
		/// </summary>
		private bool EigenleistungRessourceAnfügen(Planung.Technologien.TechnologiePosition techPos)
		{
			Planung.Arbeitsgänge.Arbeitsgang ag = techPos.Arbeitsgang;
			this.Fap.TechPosID = techPos.ID; // Sonst gibt es in Arbeitsgang.GetEigenleistungPersonal Probleme

			string sql = "SELECT ressourcenid FROM ressourcenheader WHERE ressourcenheaderid = " + this.ressourcenHeaderID
                                        + " AND typid = " + (int)FertigungsauftragPosition.PositionsTyp2RessourcenStrukturTyp(Fap.Typ);
			IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql);
			if(! reader.Read())
				return false;

            // Builds the resource object that matches the position type. ri stays null for any
            // other type.
            PPS.IRessourcenInterface ri = null;
			if(this.Fap.Typ == Planung.Technologien.PositionsTyp.Mitarbeiter)
				ri = new PPS.Ressourcen.Arbeitskraft(reader.GetInt32("ressourcenid"));
			if(this.Fap.Typ == Planung.Technologien.PositionsTyp.Maschine)
				ri = new PPS.Ressourcen.Maschine(reader.GetInt32("ressourcenid"));
            if (this.Fap.Typ == Planung.Technologien.PositionsTyp.LohnPool)
                ri = new PPS.Ressourcen.Pool.Lohnpool(reader.GetInt32("ressourcenid"));
			if(this.Fap.Typ == Planung.Technologien.PositionsTyp.MaschPool)
				ri = new PPS.Ressourcen.Pool.Maschinenpool(reader.GetInt32("ressourcenid"));
			if(this.Fap.Typ == Planung.Technologien.PositionsTyp.Arbeitskraftgruppe)
				ri = new PPS.Ressourcen.ArbeitskraftGruppe(reader.GetInt32("ressourcenid"));
			if(ri == null)
				return false;

			// Costs, role flags and attrib come from the snapshot. The fixed costs are taken as
			// stored.
			Planung.Arbeitsgänge.EigenleistungRessourcen pers = new Planung.Arbeitsgänge.EigenleistungRessourcen(ag, ag.Eigenleistung.EigenleistungID);
			pers.Ressource = ri;
			pers.KostenTAmin = this.kostenVarRüst;
			pers.KurzText = this.kurzText;
			pers.Bearbeiter = this.res_IstBearbeiter;
			pers.Einrichter = this.res_IstEinrichter;
			pers.eattrib = this.attrib;

			pers.KostenFix = this.kostenFix;
            // The stored set-up-time cost goes to the labour field for personnel types and to the
            // machine field otherwise, matching the column choice at snapshot time.
            if (this.Fap.Typ == Planung.Technologien.PositionsTyp.Mitarbeiter
                    || this.Fap.Typ == Planung.Technologien.PositionsTyp.LohnPool
                    || this.Fap.Typ == Planung.Technologien.PositionsTyp.Arbeitskraftgruppe)
            {
                pers.KostenTSminLohn = this.kostenVarBearb;
                pers.KostenTSminMasch = 0;
            }
            else
            {
                pers.KostenTSminLohn = 0;
                pers.KostenTSminMasch = this.kostenVarBearb;
            }
			try
			{
				// The resource is saved and added only after the work step accepts it.
				if (ag.ArbeitsgangValidateRessource(pers, true))
				{
					pers.Save();
					ag.AddEigenleistungRessource(pers);
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Re-adds an archived material to the Eigenleistung of techPos. It returns false when
		/// there is no variant, or when a matching material is already there.
		/// </summary>
		private bool EigenleistungMaterialAnfügen(Planung.Technologien.TechnologiePosition techPos)
		{
			if(this.variantenID == 0)
				return false;

			// The same variant counts as already present unless both are direct articles with
			// different names. In that case the loop continues, so two direct articles with
			// different descriptions can sit side by side.
			foreach(Planung.Technologien.MaterialPosition mp in techPos.MaterialCollection)
			{
				if(mp.Artikel != null && mp.VariantenID == this.variantenID)
				{ // Es gibt mindestens ein Material vom selben Artikel
					if(! mp.IsDirektArtikel || mp.DirektArtikelBezeichnung == this.bezeichnung1)
						return false;
				}
			}
			Planung.Arbeitsgänge.EigenleistungMaterial mat = new Planung.Arbeitsgänge.EigenleistungMaterial();
			mat.EigenleistungID = techPos.Arbeitsgang.Eigenleistung.EigenleistungID;
			mat.MengeVar = this.mengeVar;
			mat.MengeFix = this.mengeFix;
			mat.MaterialBezug = this.matBgBezug;
			mat.Bemerkung = this.kurzText;
			mat.IsOptional = false;
			mat.VariantenID = this.variantenID;
            mat.DirektArtikelBezeichnung = this.bezeichnung1;
            // Variant 1 marks a direct article, so the stored description becomes its name.
            mat.IsDirektArtikel = this.variantenID == 1;
			mat.Lieferzeit = this.lieferzeit;
            try 
            {
                // Supplier 0 means none, and a failed supplier lookup also leaves the supplier
                // empty.
                mat.Lieferant = (this.lieferantID == 0 ? null : LieferantenModul.Lieferant.GetLieferant(this.lieferantID));
            }
            catch
            {
                mat.Lieferant = null;
            }
			mat.EKP = this.mat_EKPproPPSEinheit;
			mat.MaterialFaktor = this.materialFaktor;
			if (this.kundenbeistellung)
			{
				mat.IsKundenbeistellung = true;
			}
            try
            {
                // The storage place is restored only if it is set and its storage type matches the
                // flag. A customer-supplied storage place is needed exactly when kundenbeistellung
                // is true. A failed lookup leaves LagerplatzID unset.
                if ((this.lagerplatzid != 0) && ((LagerManager.GetLagerPlatz(User.Current, this.lagerplatzid).LagerBereich.LagerTyp == LagerTyp.Kundenbeistelllager) == this.kundenbeistellung))
                {
                    mat.LagerplatzID = this.lagerplatzid;
                }
            }
            catch
            { }
			// Saves first, then adds the material to the Eigenleistung. After that a
			// MaterialPosition is created on techPos that carries the quantity already withdrawn
			// by the deleted position.
			mat.Save();
			techPos.Arbeitsgang.Eigenleistung.AddEigenleistungMaterial(mat);
			Planung.Technologien.MaterialPosition mpNeu = new PPS.Planung.Technologien.MaterialPosition(techPos,mat);
			mpNeu.EntnommeneMenge = this.Fap.IstMenge;
			return true;
		}

		/// <summary>
		/// Re-adds an archived assembly. It returns false without a technology ID, when an assembly
		/// with the same technology number is present, or when BaugruppenCheck.IsTechInBGTech
		/// reports the order's technology against this one.
		/// </summary>
		private bool EigenleistungBaugruppeAnfügen(PPS.Planung.Technologien.TechnologiePosition techPos)
		{
			if(this.technologieID == 0)
				return false;

			Planung.Technologien.Technologie tech = new PPS.Planung.Technologien.Technologie(this.technologieID);
			Planung.Arbeitsgänge.Eigenleistung eigenL = techPos.Arbeitsgang.Eigenleistung;
			foreach(Planung.Technologien.BaugruppenPosition bg in techPos.BaugruppenCollection)
			{
				if(bg.Technologie.Nummer == tech.Nummer)
					return false;
			}
			if(Planung.Arbeitsgänge.BaugruppenCheck.IsTechInBGTech(this.Fap.FEAuftrag.Technologie, tech))
				return false;
			Planung.Arbeitsgänge.EigenleistungBaugruppe sbg = new PPS.Planung.Arbeitsgänge.EigenleistungBaugruppe(new Stammdaten.Baugruppe(tech), eigenL.EigenleistungID);
			sbg.MengeVar = this.mengeVar;
			sbg.MengeFix = this.mengeFix;
			sbg.Bemerkung = this.kurzText;
			sbg.IsOptional = false;
			// The restored assembly is marked as taken from stock rather than made in-house.
			sbg.CanEigen = false;
			sbg.CanLager = true;
			sbg.BaugruppenBezug = this.matBgBezug;
			try
			{
				// Same storage-place rule as for materials: set and matching the kundenbeistellung
				// flag, with lookup failures ignored.
				if ((this.lagerplatzid != 0) && ((LagerManager.GetLagerPlatz(User.Current, this.lagerplatzid).LagerBereich.LagerTyp == LagerTyp.Kundenbeistelllager) == this.kundenbeistellung))
				{
					sbg.LagerplatzID = this.lagerplatzid;
				}
			}
			catch
			{ }
			// Save, add to the Eigenleistung, then create the position on techPos with the
			// withdrawn quantity of the deleted position.
			sbg.Save();
			eigenL.AddEigenleistungBaugruppe(sbg);

			PPS.Planung.Technologien.BaugruppenPosition bgpNeu = new PPS.Planung.Technologien.BaugruppenPosition(techPos,sbg);
			bgpNeu.EntnommeneMenge = this.Fap.IstMenge;
			return true;
		}
		/// <summary>
		/// Copies material-assignment data from the position's cache. Bezug, supplier, storage
		/// place and kundenbeistellung are always overwritten, while null quantities, remark or
		/// delivery time keep the current values. Without a cache nothing changes.
		/// </summary>
		private void TechPosDatenZuweisen(FertigungsauftragPosition zuLöschendeFAP)
		{
			Planung.Technologien.MatZuordnungBaseDaten matPos = zuLöschendeFAP.TechPosMatZuoCache;
			if (matPos != null)
			{
				matBgBezug = matPos.Bezug;
				lieferantID = matPos.LieferantenID;
				if (matPos.MengeFix != null)
					mengeFix = matPos.MengeFix;
				if (matPos.MengeVar != null)
					mengeVar = matPos.MengeVar;
				if (matPos.Bemerkung != null)
					kurzText = matPos.Bemerkung;
				if (matPos.Lieferzeit != null)
					lieferzeit = matPos.Lieferzeit;
				lagerplatzid = matPos.LagerplatzID;
                kundenbeistellung = matPos.IsKundenbeistellung;
			}
		}
	}
}
