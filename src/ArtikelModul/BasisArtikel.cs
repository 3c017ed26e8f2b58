using System;
using System.Collections;
using Benutzerverwaltung;
using GeschäftspartnerModul;
using WindowsControlLibrary;

namespace ArtikelModul
{
	/// <summary>An article (table basisartikel) with its default variant (table varianten).</summary>
	public class BasisArtikel
	{
		private readonly User user;
		private readonly Artikel defaultVariante;
		private int id;
		private int herstellerID;
		private int lieferantID;
		private string matchcode = "";
		private DateTime? erstellungsDatum;
		private decimal ekMenge = 1;
		private string ekEinheit = "";
		private decimal faktorEkZuVK;
		private string vkEinheit = "";
		private int kurzBeschrID;
		private int langBeschrID;
		private MehrsprachenText langBeschreibung;
		private MehrsprachenText kurzBeschreibung;
		private KategorienListe kategorienListe;

		/// <summary>Set while the ASCII import builds and saves an article.</summary>
		public static bool ASCII_IMPORT;

		public BasisArtikel(User user)
		{
			this.user = user;
			defaultVariante = new Artikel(this);
		}

		/// <summary>The stored article with this ID and its default variant (its first variant).</summary>
		public BasisArtikel(User user, int id)
		{
			this.user = user;
			this.id = id;
			DB_Connection db = user.Datenbankverbindung;
			using (DataReaderEx rd = db.getResultReaderEx("SELECT * FROM basisartikel WHERE BasisArtikelID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new FenvitoRecordNotFoundException();
				herstellerID = rd.GetNullsafeInt("HerstellerID");
				lieferantID = rd.GetNullsafeInt("LieferantID");
				matchcode = rd.GetString("aMatchcode");
				ekMenge = rd.GetDecimal("fpEKMenge");
				ekEinheit = rd.GetString("aEKEinheit");
				faktorEkZuVK = rd.GetDecimal("fpFaktorEKzuVK");
				if (!rd.IsDBNull("dateErstellt"))
					erstellungsDatum = rd.GetDateTime("dateErstellt");
				vkEinheit = rd.GetString("aVKEinheit");
				kurzBeschrID = rd.GetNullsafeInt("kurzbeschrid");
				langBeschrID = rd.GetNullsafeInt("langbeschrid");
				ArtikelTyp = ArtikelTyp.GetByID(rd.GetInt32("eArtikelTyp"));
				ErlöskontoID = rd.GetNullsafeInt("ErloeskontoID");
				KostenkontoID = rd.GetNullsafeInt("KostenkontoID");
				SteuerschlüsselEKID = rd.GetNullsafeInt("SteuerschluesselEKID");
				SteuerschlüsselVKID = rd.GetNullsafeInt("SteuerschluesselVKID");
				SerienNrVerw = (SerienNrVerw)rd.GetInt32("eSerienNrVerw");
				ChargenNrVerw = (ChargenNrVerw)rd.GetInt32("eChargenNrVerw");
				ZeichnungsNrVerw = (ZeichnungsNrVerw)rd.GetInt32("eZeichnungsNrVerw");
				Reststückverwaltung = rd.GetBoolean("bReststueckverwaltung");
				ArtikelSperre = rd.GetBoolean("bArtikelSperre");
				Bestandführung = rd.GetBoolean("bBestandfuehrung");
				MLFührung = rd.GetBoolean("bMLFuehrung");
				Provision = rd.GetBoolean("bProvision");
				PositionsRabatt = rd.GetBoolean("bPositionsRabatt");
				Skonto = rd.GetBoolean("bSkonto");
				Negativbestandwarnung = rd.GetBoolean("bNegativbestandwarnung");
				NegativbestandZulassen = rd.GetBoolean("bNegativbestandZulassen");
				EkpSchema = (EkpSchema)rd.GetInt32("eEkpSchema");
				if (DatensatzToolkit.IsValidID(rd.GetNullsafeInt("PPSEinheitID")))
					PPSEinheit = Einheiten.GetEinheitByID(rd.GetNullsafeInt("PPSEinheitID"));
				FaktorVkZuPPS = rd.GetDecimal("fpFaktorVkZuPPS");
				Zeichnungsnummer = rd.GetString("aZeichnungsnummer");
				Bauform = rd.GetString("aBauform");
				Änderungssperre = rd.GetBoolean("bAenderungssperre");
				Version = rd.GetString("aVersion");
				VersionVon = rd.IsDBNull("dateVersionVon") ? null : rd.GetFenvitoDate("dateVersionVon");
				defaultLagerplatzID = rd.GetNullsafeInt("LagerplatzID");
				Lohnminuten = rd.GetDecimal("fpLohnminuten");
				UpdateTechnologie = rd.GetBoolean("bUpdateTechnologie");
				Kalkulationssperre = rd.GetBoolean("bKalkulationssperre");
				BruttoNetto = BruttoNetto.GetByID(rd.GetInt32("eBruttoNetto")) ?? BruttoNetto.Netto;
			}
			using (DataReaderEx rd = db.getResultReaderEx("SELECT * FROM varianten WHERE BasisArtikelID=@id ORDER BY VariantenID LIMIT 1", new Parameter("id", id)))
				defaultVariante = rd.Read() ? new Artikel(this, rd) : new Artikel(this);
		}

		/// <summary>The quantity bought at once.</summary>
		public decimal EKMenge { get { return ekMenge; } set { ekMenge = value; } }

		/// <summary>The unit it is bought in.</summary>
		public string EKEinheit { get { return ekEinheit; } set { ekEinheit = value ?? ""; } }

		/// <summary>The unit it is sold in.</summary>
		public string VKEinheit { get { return vkEinheit; } set { vkEinheit = value ?? ""; } }

		public ArtikelTyp ArtikelTyp { get; set; } = ArtikelTyp.Warenartikel;

		/// <summary>The revenue and expense accounts (sachkonto) and the purchase and sales tax keys (0: none).</summary>
		public int ErlöskontoID { get; set; }
		public int KostenkontoID { get; set; }
		public int SteuerschlüsselEKID { get; set; }
		public int SteuerschlüsselVKID { get; set; }

		/// <summary>Whether serial numbers, batch numbers and drawing numbers are kept for the article.</summary>
		public SerienNrVerw SerienNrVerw { get; set; }
		public ChargenNrVerw ChargenNrVerw { get; set; }
		public ZeichnungsNrVerw ZeichnungsNrVerw { get; set; }
		/// <summary>Remnants of the article are kept as stock objects of their own (bReststueckverwaltung).</summary>
		public bool Reststückverwaltung { get; set; }

		/// <summary>While true, the variants keep the purchase price read with them (they always do: EKP is read at load).</summary>
		public bool CacheEKP { get; set; }

		/// <summary>The article may not be sold or bought.</summary>
		public bool ArtikelSperre { get; set; }

		/// <summary>Stock is kept, and kept per storage place (ML).</summary>
		public bool Bestandführung { get; set; }
		public bool MLFührung { get; set; }

		/// <summary>Commission is paid on it, position discounts and cash discount may be given.</summary>
		public bool Provision { get; set; }
		public bool PositionsRabatt { get; set; }
		public bool Skonto { get; set; }

		/// <summary>Warn on, or allow, stock below zero.</summary>
		public bool Negativbestandwarnung { get; set; }
		public bool NegativbestandZulassen { get; set; }

		public EkpSchema EkpSchema { get; set; }

		/// <summary>The drawing of the article: number, version and the date it holds from.</summary>
		public string Zeichnungsnummer { get; set; } = "";

		/// <summary>The article and its technology may not be changed (basisartikel.bAenderungssperre).</summary>
		public bool Änderungssperre { get; set; }

		private Fenvito.Änderungsverfolgung.History history;

		/// <summary>The article's change history; no mapping table records articles' changes, so it lists none.</summary>
		public Fenvito.Änderungsverfolgung.History History
		{
			get { return history ?? (history = new Fenvito.Änderungsverfolgung.History(null, null, null, null)); }
		}

		/// <summary>The article's form of construction (shown in the technology lists).</summary>
		public string Bauform { get; set; } = "";
		public string Version { get; set; } = "";
		public FenvitoDate VersionVon { get; set; }

		/// <summary>Labour minutes of one unit.</summary>
		public decimal Lohnminuten { get; set; }

		/// <summary>The maker and the main supplier (kunden.KundenID, 0: none).</summary>
		public int HerstellerID { get { return herstellerID; } set { herstellerID = value; } }
		public int LieferantID { get { return lieferantID; } set { lieferantID = value; } }

		/// <summary>The short description in the tenant's languages (basisartikel.kurzbeschrid).</summary>
		public MehrsprachenText KurzBeschreibung
		{
			get
			{
				if (kurzBeschreibung == null)
					kurzBeschreibung = DatensatzToolkit.IsValidID(kurzBeschrID) ? new MehrsprachenText(user, kurzBeschrID) : new MehrsprachenText(user);
				return kurzBeschreibung;
			}
		}

		/// <summary>The long description in the tenant's languages (basisartikel.langbeschrid).</summary>
		public MehrsprachenText LangBeschreibung
		{
			get
			{
				if (langBeschreibung == null)
					langBeschreibung = DatensatzToolkit.IsValidID(langBeschrID) ? new MehrsprachenText(user, langBeschrID) : new MehrsprachenText(user);
				return langBeschreibung;
			}
		}

		/// <summary>The goods categories of the article (ArtikelKategorienZuordnung).</summary>
		public KategorienListe KategorienListe
		{
			get
			{
				if (kategorienListe == null)
					kategorienListe = new KategorienListe("ArtikelKategorienZuordnung", "BasisArtikelID", id);
				return kategorienListe;
			}
		}

		/// <summary>Sales units per purchase unit.</summary>
		public decimal FaktorEkZuVK { get { return faktorEkZuVK; } }

		public int ID
		{
			get { return id; }
		}

		public Artikel DefaultVariante
		{
			get { return defaultVariante; }
		}

		/// <summary>The unit production plans the article in (null: the sales unit).</summary>
		public Einheit PPSEinheit { get; set; }

		/// <summary>The article's key (as ID).</summary>
		public int ArtikelID
		{
			get { return id; }
		}

		public BruttoNetto BruttoNetto { get; set; } = BruttoNetto.Netto;

		/// <summary>Changes of the article are to be taken over into its technology.</summary>
		public bool UpdateTechnologie { get; set; }

		/// <summary>The article is left out of cost calculations.</summary>
		public bool Kalkulationssperre { get; set; }

		/// <summary>The edit lock is held (QueryEditmode succeeded and LeaveEditmode not yet called).</summary>
		public bool Editiermodus { get; private set; }

		/// <summary>A quantity in production units, in purchase units.</summary>
		public decimal PpsEinheitZuEkEinheit(decimal menge)
		{
			decimal vk = menge * FaktorVkZuPPS;
			return faktorEkZuVK == 0 ? vk : vk / faktorEkZuVK;
		}

		/// <summary>The production costs a calculation handed over, highest starting quantity first.</summary>
		public Fertigungskosten[] GetKostenHerstellung()
		{
			ArrayList liste = new ArrayList();
			using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM fertigungskosten WHERE VariantenID=@v ORDER BY fpMengeAb DESC", new Parameter("v", defaultVariante.ID)))
				while (rd.Read())
					liste.Add(new Fertigungskosten(rd.GetDecimal("fpMengeAb"), rd.GetDecimal("fpKostenHerstellungSt"), rd.GetDecimal("fpKostenMaterialSt"),
						rd.GetDecimal("fpKostenLohnSt"), rd.GetDecimal("fpKostenMaschineSt"), rd.GetDecimal("fpKostenFLSt")));
			return (Fertigungskosten[])liste.ToArray(typeof(Fertigungskosten));
		}

		/// <summary>Sales units per production unit (1 while the article has no PPS unit).</summary>
		public decimal FaktorVkZuPPS { get; set; } = 1;

		private int defaultLagerplatzID;

		/// <summary>The storage place the article is kept on by default (null: none).</summary>
		/// <summary>The ID of the purchase factor matching the article's purchase quantity, unit and factor, made where there is none.</summary>
		public int EKFaktorID
		{
			get { return EinkaufFaktor.GetEinkaufFaktorID(ekMenge, faktorEkZuVK, ekEinheit); }
		}

		public LagerModul.LagerPlatz DefaultLager
		{
			get { return defaultLagerplatzID == 0 ? null : LagerModul.LagerManager.GetLagerPlatz(user, defaultLagerplatzID); }
		}

		/// <summary>A quantity in the production unit as sales units.</summary>
		public decimal PpsEinheitZuVkEinheit(decimal menge)
		{
			return menge * FaktorVkZuPPS;
		}

		/// <summary>A quantity in sales units, in production units.</summary>
		public decimal VkEinheitZuPpsEinheit(decimal menge)
		{
			return FaktorVkZuPPS == 0 ? menge : menge / FaktorVkZuPPS;
		}

		public FiBuModul.Kostenstelle Kostenstelle { get; set; }

		public FiBuModul.Kostenstelle Kostenträger { get; set; }

		internal User User
		{
			get { return user; }
		}

		/// <summary>The maker and the main supplier of the article (business partners), or null.</summary>
		public object Hersteller
		{
			get { return DatensatzToolkit.IsValidID(herstellerID) ? Geschäftspartner.CreateGeschäftspartner(herstellerID) : null; }
		}

		public LieferantenModul.Lieferant Lieferant
		{
			get { return DatensatzToolkit.IsValidID(lieferantID) ? LieferantenModul.Lieferant.GetLieferant(lieferantID) : null; }
			set { lieferantID = value == null ? 0 : value.ID; }
		}

		public string Matchcode
		{
			get { return matchcode; }
			set { matchcode = value; }
		}

		public DateTime? ErstellungsDatum
		{
			get { return erstellungsDatum; }
		}

		/// <summary>The option rows of the article (table artikeloption).</summary>
		public IList Optionen
		{
			get { return user.Datenbankverbindung.getSingleColumn("SELECT ArtikeloptionID FROM artikeloption WHERE BasisartikelID=" + id); }
		}

		/// <summary>Takes and releases the edit lock of the article.</summary>
		public bool QueryEditmode()
		{
			Editiermodus = new DataRowLocker(user, "basisartikel", "BasisArtikelID", id).QueryEditmode();
			return Editiermodus;
		}

		public void LeaveEditmode()
		{
			new DataRowLocker(user, "basisartikel", "BasisArtikelID", id).LeaveEditmode();
			Editiermodus = false;
		}

		/// <summary>Deletes the article with its variants.</summary>
		public void Delete()
		{
			DB_Connection db = user.Datenbankverbindung;
			db.nonquery("DELETE FROM varianten WHERE BasisArtikelID=@id", new Parameter("id", id));
			db.nonquery("DELETE FROM basisartikel WHERE BasisArtikelID=@id", new Parameter("id", id));
		}

		/// <summary>A new article gets its row first, then its default variant is written.</summary>
		public void Save()
		{
			DB_Connection db = user.Datenbankverbindung;
			if (id == 0)
				id = db.InsertValues_ID("basisartikel", new Parameter("UserID", user.UserID));
			if (kurzBeschreibung != null)
			{
				kurzBeschreibung.Save();
				kurzBeschrID = kurzBeschreibung.ID;
			}
			if (langBeschreibung != null)
			{
				langBeschreibung.Save();
				langBeschrID = langBeschreibung.ID;
			}
			db.UpdateValues("basisartikel", "BasisArtikelID=" + id,
				new Parameter("HerstellerID", DB_Connection.NullsafeInt(herstellerID)), new Parameter("LieferantID", DB_Connection.NullsafeInt(lieferantID)),
				new Parameter("aMatchcode", matchcode), new Parameter("fpEKMenge", ekMenge), new Parameter("aEKEinheit", ekEinheit),
				new Parameter("aVKEinheit", vkEinheit), new Parameter("kurzbeschrid", DB_Connection.NullsafeInt(kurzBeschrID)), new Parameter("langbeschrid", DB_Connection.NullsafeInt(langBeschrID)),
				new Parameter("eArtikelTyp", ArtikelTyp.ID),
				new Parameter("ErloeskontoID", DB_Connection.NullsafeInt(ErlöskontoID)), new Parameter("KostenkontoID", DB_Connection.NullsafeInt(KostenkontoID)),
				new Parameter("SteuerschluesselEKID", DB_Connection.NullsafeInt(SteuerschlüsselEKID)), new Parameter("SteuerschluesselVKID", DB_Connection.NullsafeInt(SteuerschlüsselVKID)),
				new Parameter("eSerienNrVerw", (int)SerienNrVerw), new Parameter("eChargenNrVerw", (int)ChargenNrVerw),
				new Parameter("eZeichnungsNrVerw", (int)ZeichnungsNrVerw), new Parameter("bArtikelSperre", ArtikelSperre),
				new Parameter("bBestandfuehrung", Bestandführung), new Parameter("bMLFuehrung", MLFührung),
				new Parameter("bProvision", Provision), new Parameter("bPositionsRabatt", PositionsRabatt), new Parameter("bSkonto", Skonto),
				new Parameter("bNegativbestandwarnung", Negativbestandwarnung), new Parameter("bNegativbestandZulassen", NegativbestandZulassen),
				new Parameter("eEkpSchema", (int)EkpSchema),
				new Parameter("PPSEinheitID", PPSEinheit == null ? null : (object)PPSEinheit.ID), new Parameter("fpFaktorVkZuPPS", FaktorVkZuPPS),
				new Parameter("aZeichnungsnummer", Zeichnungsnummer), new Parameter("aVersion", Version),
				new Parameter("dateVersionVon", VersionVon == null ? null : (object)VersionVon.Date), new Parameter("fpLohnminuten", Lohnminuten));
			db.UpdateValues("basisartikel", "BasisArtikelID=" + id,
				new Parameter("bUpdateTechnologie", UpdateTechnologie), new Parameter("bKalkulationssperre", Kalkulationssperre),
				new Parameter("eBruttoNetto", BruttoNetto == null ? 0 : BruttoNetto.ID));
			if (kategorienListe != null)
				kategorienListe.Speichern(id);
			defaultVariante.Save();
		}
	}
}
