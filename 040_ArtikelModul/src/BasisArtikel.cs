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
		private decimal ekMenge;
		private string ekEinheit = "";
		private decimal faktorEkZuVK;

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
				Version = rd.GetString("aVersion");
				Zeichnungsnummer = rd.GetString("aZeichnungsnummer");
				VKEinheit = rd.GetString("aVKEinheit");
				SerienNrVerw = (SerienNrVerw)rd.GetInt32("eSerienNrVerw");
				ChargenNrVerw = (ChargenNrVerw)rd.GetInt32("eChargenNrVerw");
				ZeichnungsNrVerw = (ZeichnungsNrVerw)rd.GetInt32("eZeichnungsNrVerw");
				kurzBeschrID = rd.GetInt32("kurzbeschrid");
				ArtikelSperre = rd.GetBoolean("bArtikelSperre");
				Bestandführung = rd.GetBoolean("bBestandfuehrung");
				if (!rd.IsDBNull("dateVersionVon"))
					VersionVon = new FenvitoDate(rd.GetDateTime("dateVersionVon"));
				defaultLagerplatzID = rd.GetNullsafeInt("LagerplatzID");
			}
			using (DataReaderEx rd = db.getResultReaderEx("SELECT * FROM varianten WHERE BasisArtikelID=@id ORDER BY VariantenID LIMIT 1", new Parameter("id", id)))
				defaultVariante = rd.Read() ? new Artikel(this, rd) : new Artikel(this);
		}

		/// <summary>The unit the article is sold in.</summary>
		public string VKEinheit { get; set; } = "";

		/// <summary>Whether serial numbers, batch numbers and drawing numbers are kept for the article.</summary>
		public SerienNrVerw SerienNrVerw { get; set; }
		public ChargenNrVerw ChargenNrVerw { get; set; }
		public ZeichnungsNrVerw ZeichnungsNrVerw { get; set; }

		private int kurzBeschrID;
		private MehrsprachenText kurzBeschreibung;

		/// <summary>The short description in its languages (kurzbeschrid; a new article gets an empty one).</summary>
		public MehrsprachenText KurzBeschreibung
		{
			get
			{
				if (kurzBeschreibung == null)
					kurzBeschreibung = DatensatzToolkit.IsValidID(kurzBeschrID) ? new MehrsprachenText(user, kurzBeschrID) : new MehrsprachenText(user);
				return kurzBeschreibung;
			}
		}

		/// <summary>The article's version and drawing number.</summary>
		public string Version { get; set; } = "";
		public string Zeichnungsnummer { get; set; } = "";

		/// <summary>While true, the variants keep the purchase price read with them (they always do: EKP is read at load).</summary>
		public bool CacheEKP { get; set; }

		/// <summary>The quantity bought at once.</summary>
		public decimal EKMenge { get { return ekMenge; } }

		/// <summary>The unit it is bought in.</summary>
		public string EKEinheit { get { return ekEinheit; } set { ekEinheit = value ?? ""; } }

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

		/// <summary>Sales units per production unit (1 while the article has no PPS unit).</summary>
		public decimal FaktorVkZuPPS { get; set; } = 1;

		/// <summary>A quantity in the production unit as sales units.</summary>
		public decimal PpsEinheitZuVkEinheit(decimal menge)
		{
			return menge * FaktorVkZuPPS;
		}

		/// <summary>The article is blocked (no production, no sale).</summary>
		public bool ArtikelSperre { get; set; }

		/// <summary>Stock is kept for the article.</summary>
		public bool Bestandführung { get; set; }

		/// <summary>The date the article's version is valid from.</summary>
		public FenvitoDate VersionVon { get; set; }

		private int defaultLagerplatzID;

		/// <summary>The storage place the article is kept on by default (null: none).</summary>
		public LagerModul.LagerPlatz DefaultLager
		{
			get { return defaultLagerplatzID == 0 ? null : LagerModul.LagerManager.GetLagerPlatz(user, defaultLagerplatzID); }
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
		}

		public string Matchcode
		{
			get { return matchcode; }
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
			return new DataRowLocker(user, "basisartikel", "BasisArtikelID", id).QueryEditmode();
		}

		public void LeaveEditmode()
		{
			new DataRowLocker(user, "basisartikel", "BasisArtikelID", id).LeaveEditmode();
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
			if (id == 0)
				id = user.Datenbankverbindung.InsertValues_ID("basisartikel", new Parameter("UserID", user.UserID));
			if (kurzBeschreibung != null)
			{
				kurzBeschreibung.Save();
				kurzBeschrID = kurzBeschreibung.ID;
			}
			user.Datenbankverbindung.UpdateValues("basisartikel", "BasisArtikelID=" + id,
				new Parameter("aVKEinheit", VKEinheit ?? ""), new Parameter("aEKEinheit", ekEinheit),
				new Parameter("eSerienNrVerw", (int)SerienNrVerw), new Parameter("eChargenNrVerw", (int)ChargenNrVerw),
				new Parameter("eZeichnungsNrVerw", (int)ZeichnungsNrVerw),
				new Parameter("kurzbeschrid", DB_Connection.NullsafeInt(kurzBeschrID)));
			defaultVariante.Save();
		}
	}
}
