using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Misc;

namespace ArtikelModul
{
	/// <summary>A variant of an article (table varianten).</summary>
	public class Artikel : IPrüfling, WindowsControlLibrary.IDatensatz
	{
		private BasisArtikel basisArtikel;
		private int basisArtikelID;
		private int id;
		private string artikelnummer = "";
		private string bezeichnung;
		private int prüfplanID;
		private string zeichnungsnummer;
		private bool modified;
		private string artikelnummer2 = "";
		private string beschreibung = "";
		private decimal[] preisListe = new decimal[6];

		internal Artikel(BasisArtikel basisArtikel)
		{
			this.basisArtikel = basisArtikel;
		}

		/// <summary>The stored variant of the article, read from its row.</summary>
		internal Artikel(BasisArtikel basisArtikel, DataReaderEx rd)
		{
			this.basisArtikel = basisArtikel;
			Lesen(rd);
		}

		private void Lesen(DataReaderEx rd)
		{
			id = rd.GetInt32("VariantenID");
			artikelnummer = rd.GetString("aArtikelNummer");
			bezeichnung = rd.GetString("aBez");
			artikelnummer2 = rd.GetString("aArtikelNummer2");
			beschreibung = rd.GetString("aBeschr") ?? "";
			for (int i = 0; i < preisListe.Length; i++)
				preisListe[i] = rd.GetDecimal("fpPreis" + (i + 1));
			TechnologieID = rd.GetNullsafeInt("TechnologieID");
			Barcode = rd.GetString("aBarcode");
			EKPmanuell = rd.GetDecimal("fpEKPmanuell");
			Herstellernummer = rd.GetString("aHerstellernummer");
		}

		/// <summary>The stored variant with this key of the article.</summary>
		public Artikel(BasisArtikel basisArtikel, int variantenID)
		{
			this.basisArtikel = basisArtikel;
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM varianten WHERE VariantenID=@id", new Parameter("id", variantenID)))
			{
				if (!rd.Read())
					throw new FenvitoRecordNotFoundException(Fenvito.Globalization.Sprachtools.Translate("Variante {0} nicht gefunden", variantenID));
				Lesen(rd);
			}
		}

		/// <summary>The technology (PPS) the variant is made by (0: none).</summary>
		public int TechnologieID { get; set; }

		/// <summary>The bar code (EAN) of the variant.</summary>
		public string Barcode { get; set; } = "";

		/// <summary>The purchase price entered by hand (EkpSchema.EkpManuell).</summary>
		public decimal EKPmanuell { get; set; }

		/// <summary>The maker's number of the article.</summary>
		public string Herstellernummer { get; set; } = "";

		/// <summary>A variant with its key and number (Load reads the rest of its row).</summary>
		internal Artikel(int id, string artikelnummer)
		{
			this.id = id;
			this.artikelnummer = artikelnummer;
		}

		/// <summary>The variant with this ID, with its inspection plan (inspection orders).</summary>
		public static Artikel Load(int id)
		{
			Artikel c;
			if (cacheDataFromDB && cache.TryGetValue(id, out c))
				return c;
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM varianten WHERE VariantenID=" + id))
			{
				if (!rd.Read())
					throw new FenvitoRecordNotFoundException();
				Artikel a = new Artikel(id, rd.GetString("aArtikelNummer"));
				a.bezeichnung = rd.GetString("aBez");
				a.prüfplanID = rd.GetNullsafeInt("pruefplanID");
				a.zeichnungsnummer = rd.GetString("aZeichnungsnummer");
				a.basisArtikelID = rd.GetNullsafeInt("BasisArtikelID");
				a.TechnologieID = rd.GetNullsafeInt("TechnologieID");
				a.EKP = rd.GetDecimal("fpEKP");
				for (int i = 0; i < a.preisListe.Length; i++)
					a.preisListe[i] = rd.GetDecimal("fpPreis" + (i + 1));
				if (cacheDataFromDB)
					cache[id] = a;
				return a;
			}
		}

		/// <summary>The variant with this article number.</summary>
		public static Artikel Load(string artikelnummer)
		{
			string id = User.Current.Datenbankverbindung.gettext("SELECT VariantenID FROM varianten WHERE aArtikelNummer=@n", new Parameter("n", artikelnummer));
			if (string.IsNullOrEmpty(id))
				throw new FenvitoRecordNotFoundException();
			return Load(int.Parse(id));
		}

		private static bool cacheDataFromDB;
		private static readonly System.Collections.Generic.Dictionary<int, Artikel> cache = new System.Collections.Generic.Dictionary<int, Artikel>();

		/// <summary>While true, Load hands out variants already read instead of reading them again (bulk loads); switching it off empties the cache.</summary>
		public static bool CacheDataFromDB
		{
			get { return cacheDataFromDB; }
			set
			{
				cacheDataFromDB = value;
				if (!value)
					cache.Clear();
			}
		}

		/// <summary>Caching of Load (CacheDataFromDB), whose variants come with their prices.</summary>
		public static bool CacheDataFromDBmitPreisen
		{
			get { return CacheDataFromDB; }
			set { CacheDataFromDB = value; }
		}

		/// <summary>The article number proposed for a new article: the next running number of the variants.</summary>
		public static LaufnummerAlpha ArtikelNummerVorschlagen()
		{
			return new LaufnummerAlpha("Artikelnummer", "varianten", "aArtikelNummer");
		}

		/// <summary>Stores the customer's material number (VDA 4905) for a variant of this customer.</summary>
		public static void SetVDAsachnummer(int variantenID, int kundenID, string sachnummer)
		{
			User.Current.Datenbankverbindung.nonquery("INSERT INTO VDA4905artikelzuordnung (variantenID,kundenID,aSachnummerKunde) VALUES(@v,@k,@s)",
				new Parameter("v", variantenID), new Parameter("k", kundenID), new Parameter("s", sachnummer));
		}

		/// <summary>Stock of the variant at a storage location (sum over its storage places).</summary>
		public static decimal GetMengeInLagerAusDB(int artikelID, int lagerOrtID)
		{
			return System.Convert.ToDecimal(User.Current.Datenbankverbindung.gettext(
				"SELECT IFNULL(SUM(fpMenge),0) FROM lagerplatz WHERE ArtikelID=@a AND LagerOrtID=@l",
				new Parameter("a", artikelID), new Parameter("l", lagerOrtID)));
		}

		public decimal GetMengeInLager(int lagerOrtID)
		{
			return GetMengeInLagerAusDB(id, lagerOrtID);
		}

		/// <summary>Stock items of the variant carry serial or batch numbers.</summary>
		public bool NummernverwaltungInLager
		{
			get
			{
				return BasisArtikel != null && (BasisArtikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf || BasisArtikel.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf);
			}
		}

		/// <summary>Remnants of the article are kept as stock objects of their own.</summary>
		public bool Reststückverwaltung
		{
			get { return BasisArtikel != null && BasisArtikel.Reststückverwaltung; }
		}

		/// <summary>The stored remnants of this variant, ordered by their ID.</summary>
		public System.Collections.ArrayList Reststücke
		{
			get
			{
				System.Collections.ArrayList ids = new System.Collections.ArrayList();
				using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
					"SELECT ReststueckID FROM reststuecke WHERE VariantenID=@v ORDER BY ReststueckID", new Parameter("v", VariantenID)))
				{
					while (rd.Read())
						ids.Add(rd.GetNullsafeInt("ReststueckID"));
				}
				System.Collections.ArrayList al = new System.Collections.ArrayList();
				foreach (int id in ids)
					al.Add(ArtikelModul.Reststückverwaltung.Reststück.Load(id));
				return al;
			}
		}

		/// <summary>The default storage place of its article.</summary>
		public LagerModul.LagerPlatz DefaultLager
		{
			get { return BasisArtikel == null ? null : BasisArtikel.DefaultLager; }
		}

		/// <summary>The variant's key (table varianten).</summary>
		public int VariantenID
		{
			get { return id; }
		}

		/// <summary>The article the variant belongs to (null for a variant read without it).</summary>
		public BasisArtikel BasisArtikel
		{
			get
			{
				// Load reads the variant alone; its article is read when it is first asked for.
				if (basisArtikel == null && basisArtikelID != 0)
					basisArtikel = new BasisArtikel(User.Current, basisArtikelID);
				return basisArtikel;
			}
		}

		/// <summary>The purchase price and the date it was last paid.</summary>
		public decimal EKP { get; set; }
		public FenvitoDate DateLetzterEKP { get; set; }

		/// <summary>The time the article must be ordered ahead (table varianten keeps none: 0 days, the unit of the article's price-break lead times).</summary>
		public WertEinheit VorlaufBestellung { get; set; } = WertEinheit.GetWertEinheit(0, (int)EEinheitenID.Tage);

		/// <summary>The period the variant is valid in (null: open).</summary>
		public FenvitoDate GültigAb { get; set; }
		public FenvitoDate GültigBis { get; set; }

		public WertEinheit Länge { get; set; } = new WertEinheit(0, null);
		public WertEinheit Breite { get; set; } = new WertEinheit(0, null);
		public WertEinheit Höhe { get; set; } = new WertEinheit(0, null);
		public WertEinheit Gewicht { get; set; } = new WertEinheit(0, null);

		/// <summary>The variant's stock figures, one LagerVariante a store.</summary>
		public System.Collections.ArrayList LagerVarianten { get; } = new System.Collections.ArrayList();

		/// <summary>The inspection plan of the variant (0: none).</summary>
		public int PrüfplanID
		{
			get { return prüfplanID; }
			set { prüfplanID = value; modified = true; }
		}

		public string Zeichnungsnummer
		{
			get { return zeichnungsnummer; }
		}

		public bool Modified
		{
			get { return modified; }
		}

		/// <summary>A variant without a row yet; SetModified marks it changed (the test order window marks its inspected article so).</summary>
		public bool IsNew { get { return id == 0; } }
		public void SetModified() { modified = true; }

		public int ID
		{
			get { return id; }
		}

		public string Artikelnummer
		{
			get { return artikelnummer; }
			set { artikelnummer = value; }
		}

		/// <summary>The article's running number (its article number, kept with the variant's row).</summary>
		public LaufendeNummer LaufendeNummer
		{
			get { return new LaufendeNummer(artikelnummer); }
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}

		/// <summary>The second article number and the description of the variant.</summary>
		public string Artikelnummer2
		{
			get { return artikelnummer2; }
			set { artikelnummer2 = value; }
		}

		public string Beschreibung
		{
			get { return beschreibung; }
			set { beschreibung = value; }
		}

		/// <summary>The unit sales price (the first of the price list).</summary>
		public decimal EP
		{
			get { return preisListe[0]; }
		}

		/// <summary>The six sales prices of the variant.</summary>
		public decimal[] PreisListe
		{
			get { return preisListe; }
		}

		/// <summary>Until its article has a row, the variant waits: the article's Save writes it.</summary>
		public void Save()
		{
			if (basisArtikel == null)
			{
				// A variant read on its own (Load): only its inspection plan is written.
				User.Current.Datenbankverbindung.UpdateValues("varianten", "VariantenID=" + id,
					new Parameter("pruefplanID", DB_Connection.NullsafeInt(prüfplanID)));
				modified = false;
				return;
			}
			if (basisArtikel.ID == 0)
				return;
			DB_Connection db = basisArtikel.User.Datenbankverbindung;
			Parameter[] werte = new Parameter[] {
				new Parameter("BasisArtikelID", basisArtikel.ID),
				new Parameter("aArtikelNummer", artikelnummer),
				new Parameter("aBez", bezeichnung),
				new Parameter("aArtikelNummer2", artikelnummer2),
				new Parameter("aBeschr", beschreibung),
				new Parameter("fpPreis1", preisListe[0]), new Parameter("fpPreis2", preisListe[1]), new Parameter("fpPreis3", preisListe[2]),
				new Parameter("fpPreis4", preisListe[3]), new Parameter("fpPreis5", preisListe[4]), new Parameter("fpPreis6", preisListe[5]),
				new Parameter("TechnologieID", DB_Connection.NullsafeInt(TechnologieID)), new Parameter("aBarcode", Barcode),
				new Parameter("fpEKPmanuell", EKPmanuell), new Parameter("aHerstellernummer", Herstellernummer) };
			if (id == 0)
				id = db.InsertValues_ID("varianten", werte);
			else
				db.UpdateValues("varianten", "VariantenID=" + id, werte);
		}
	
		/// <summary>A number column of the variant's row (0 for a variant without row or value).</summary>
		private decimal Zahl(string spalte)
		{
			if (id == 0)
				return 0;
			string wert = User.Current.Datenbankverbindung.gettext("SELECT " + spalte + " FROM varianten WHERE VariantenID=" + id);
			decimal d;
			return decimal.TryParse(wert, out d) ? d : 0;
		}

		/// <summary>Links the variant to its technology (a variant not stored yet gets the link when it is saved).</summary>
		public void SaveTechnologieID(int technologieID)
		{
			TechnologieID = technologieID;
			if (id != 0)
				User.Current.Datenbankverbindung.UpdateValues("varianten", "VariantenID=" + id,
					new Parameter("TechnologieID", DB_Connection.NullsafeInt(technologieID)));
		}

		/// <summary>The purchase prices the calculation can start from: manual, average, average of all, last, last of the main supplier.</summary>
		public decimal DurchschnittEKP { get { return Zahl("fpDurchschnittEKP"); } }
		public decimal DurchschnittAllerEKP { get { return Zahl("fpDurchschnittAllerEKP"); } }
		public decimal LetzterEKP { get { return Zahl("fpLetzterEKP"); } }
		public decimal LetzterEKPHauptlief { get { return Zahl("fpLetzterEKPHauptlief"); } }

		/// <summary>Surcharge (%) on the purchase price.</summary>
		public decimal EkZuschlag { get { return Zahl("fpEkZuschlag"); } }


		/// <summary>The purchase price break of the article that holds for the quantity (the cheapest); null: none.</summary>
		public Rabatte.Rabatt GetEinkaufspreisFürMenge(decimal menge)
		{
			Rabatte.Rabatt best = null;
			foreach (Rabatte.Rabatt r in Rabatte.RabattCollection.EinkaufArtikelStaffelpreise(this, menge, true).Rabatte)
				if (best == null || r.Wert < best.Wert)
					best = r;
			return best;
		}

		/// <summary>The drawing number of the variant with this article number ("" if none).</summary>
		public static string GetZeichnungsnummer(string artikelnummer)
		{
			return User.Current.Datenbankverbindung.gettext("SELECT aZeichnungsnummer FROM varianten WHERE aArtikelNummer=@n", new Parameter("n", artikelnummer)) ?? "";
		}
}
}
