using Benutzerverwaltung;
using GeschäftspartnerModul;
using LieferantenkatalogModul;
using WindowsControlLibrary;

namespace ArtikelModul.Rabatte
{
	/// <summary>A price break or discount of an article in purchasing or sales (table rabatte).</summary>
	public class Rabatt
	{
		private int id;
		private readonly decimal[] preisliste = new decimal[6];
		private Artikel artikel;
		private Lieferantenkatalog katalogartikel;
		private int katalogartikelID;

		/// <summary>A new discount of the collection; Save gives it its row.</summary>
		public Rabatt(RabattCollection rabatte)
		{
			rabatte.Hinzufügen(this);
			techPosID = rabatte.TechPosID;
			RabattTyp = RabattTyp.RabattAbMenge;
			WaWiBereich = rabatte.WaWiBereich;
			Lieferzeit = new WertEinheit(0, null);
		}

		/// <summary>A stored discount of the collection, read from its row.</summary>
		internal Rabatt(RabattCollection rabatte, IDataReaderEx rd)
		{
			rabatte.Hinzufügen(this);
			id = rd.GetInt32("RabatteID");
			techPosID = rd.GetNullsafeInt("techPosID");
			VariantenID = rd.GetNullsafeInt("VariantenID");
			LieferantID = rd.GetNullsafeInt("LieferantID");
			katalogartikelID = rd.GetNullsafeInt("LieferantenartikelID");
			RabattTyp = RabattTyp.GetByID(rd.GetInt32("eRabattTyp"));
			WaWiBereich = (WaWiBereich)EnumWrapper.GetByID(typeof(WaWiBereich), rd.GetInt32("eWaWiBereich"));
			Menge = rd.GetDecimal("fpAbMenge");
			Wert = rd.GetDecimal("fpWert");
			for (int i = 0; i < preisliste.Length; i++)
				preisliste[i] = rd.GetDecimal("fpPL" + (i + 1));
			DateVon = rd.IsDBNull("dateVon") ? null : rd.GetFenvitoDate("dateVon");
			DateBis = rd.IsDBNull("dateBis") ? null : rd.GetFenvitoDate("dateBis");
			Lieferzeit = WertEinheit.GetWertEinheit(rd.GetDecimal("lieferzeit"), rd.GetNullsafeInt("lieferzeitWE"));
		}

		public int ID { get { return id; } }

		/// <summary>The technology position the price belongs to (0: the article's own price).</summary>
		private int techPosID;

		/// <summary>Where the price came from (-1: proposed from the article's purchase price).</summary>
		public int PreisQuelle { get; set; }

		public RabattTyp RabattTyp { get; set; }

		public WaWiBereich WaWiBereich { get; set; }

		/// <summary>The article variant the discount is for.</summary>
		public Artikel Artikel
		{
			get { return artikel ?? (DatensatzToolkit.IsValidID(VariantenID) ? Artikel.Load(VariantenID) : null); }
			set { artikel = value; VariantenID = value == null ? 0 : value.ID; }
		}

		/// <summary>The variant's key (0: none).</summary>
		public int VariantenID { get; set; }

		/// <summary>The supplier (purchasing) the discount is given by, or null.</summary>
		public Geschäftspartner Lieferant
		{
			get { return DatensatzToolkit.IsValidID(LieferantID) ? LieferantenModul.Lieferant.GetLieferant(LieferantID) : null; }
			set { LieferantID = value == null ? 0 : value.ID; }
		}

		/// <summary>The supplier's key (kunden.KundenID, 0: none).</summary>
		public int LieferantID { get; set; }

		/// <summary>The supplier's catalogue article the discount belongs to, or null.</summary>
		public Lieferantenkatalog Katalogartikel
		{
			get { return katalogartikel ?? (DatensatzToolkit.IsValidID(katalogartikelID) ? new Lieferantenkatalog(katalogartikelID) : null); }
			set { katalogartikel = value; katalogartikelID = value == null ? 0 : value.ID; }
		}

		/// <summary>The unit of the quantity: the catalogue article's unit ("" without one).</summary>
		public string Einheit
		{
			get { return Katalogartikel == null ? "" : Katalogartikel.Einheit; }
		}

		/// <summary>The remark of the catalogue article ("" without one).</summary>
		public string Bemerkung
		{
			get { return Katalogartikel == null ? "" : Katalogartikel.Bemerkungen; }
		}

		/// <summary>The quantity from (or up to) which the discount holds.</summary>
		public decimal Menge { get; set; }

		/// <summary>The price or discount value.</summary>
		public decimal Wert { get; set; }

		/// <summary>The six prices of the price lists.</summary>
		public decimal[] Preisliste { get { return preisliste; } }

		/// <summary>The period the discount holds in (null: open).</summary>
		public FenvitoDate DateVon { get; set; }
		public FenvitoDate DateBis { get; set; }

		/// <summary>The catalogue article's key (as the calculation names it; 0: none).</summary>
		public int lieferantenartikelID { get { return katalogartikelID; } set { katalogartikelID = value; } }
		public int KatalogartikelID { get { return katalogartikelID; } }

		/// <summary>The variant's key (as ArtikelID).</summary>
		public int ArtikelID { get { return VariantenID; } }

		/// <summary>The catalogue article's price unit and purchase-to-sales factor (1 without catalogue article).</summary>
		public decimal PreisPro
		{
			get { Lieferantenkatalog k = Katalogartikel; return k == null || k.PreisPro == 0 ? 1 : k.PreisPro; }
		}

		public decimal KatalogartikelFaktorEkZuVK
		{
			get { Lieferantenkatalog k = Katalogartikel; return k == null || k.FaktorEkZuVK == 0 ? 1 : k.FaktorEkZuVK; }
		}

		/// <summary>The supplier's name ("" without supplier).</summary>
		public string Lieferantenbezeichnung
		{
			get { Geschäftspartner l = Lieferant; return l == null ? "" : l.FirmBez1; }
		}

		/// <summary>The break holds from its quantity on (else up to it).</summary>
		public bool RabattTypMengeAb
		{
			get { return RabattTyp == RabattTyp.FestpreisAbMenge || RabattTyp == RabattTyp.RabattAbMenge || RabattTyp == RabattTyp.NachlassFestAbMenge; }
		}

		/// <summary>Valid today (no dates: always).</summary>
		public bool IsGültig()
		{
			System.DateTime heute = System.DateTime.Today;
			return (DateVon == null || DateVon.Date.Date <= heute) && (DateBis == null || DateBis.Date.Date >= heute);
		}

		public WertEinheit Lieferzeit { get; set; }

		/// <summary>A break's quantity as it is shown: "ab 10" for the from-quantity kinds, "bis 10" for the up-to kinds.</summary>
		public static string MengeFormat(decimal menge, RabattTyp typ)
		{
			bool bis = typ == RabattTyp.FestpreisBisMenge || typ == RabattTyp.AufschlagFestBisMenge || typ == RabattTyp.AufschlagProzentBisMenge;
			return Fenvito.Globalization.Sprachtools.Translate(bis ? "bis" : "ab") + " " + menge.ToString("0.####");
		}

		/// <summary>A break's value as it is shown: a percentage for the percent kinds, else an amount.</summary>
		public static string WertFormat(decimal wert, RabattTyp typ)
		{
			bool prozent = typ == RabattTyp.RabattAbMenge || typ == RabattTyp.AufschlagProzentBisMenge;
			return wert.ToString("n2") + (prozent ? " %" : "");
		}

		/// <summary>The kind of document the price came from (0 or -1: none).</summary>
		public BelegeModul.BelegTyp QuellBelegTyp { get; set; }

		/// <summary>An article not stored yet is stored first, so the discount can name it.</summary>
		public void Save()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			if (artikel != null && artikel.ID == 0 && artikel.BasisArtikel != null)
				artikel.BasisArtikel.Save();
			if (artikel != null)
				VariantenID = artikel.ID;
			if (katalogartikel != null)
				katalogartikelID = katalogartikel.ID;
			Parameter[] werte = new Parameter[] {
				new Parameter("VariantenID", DB_Connection.NullsafeInt(VariantenID)),
				new Parameter("LieferantID", DB_Connection.NullsafeInt(LieferantID)),
				new Parameter("LieferantenartikelID", DB_Connection.NullsafeInt(katalogartikelID)),
				new Parameter("eRabattTyp", RabattTyp.ID), new Parameter("eWaWiBereich", WaWiBereich.ID),
				new Parameter("fpAbMenge", Menge), new Parameter("fpWert", Wert),
				new Parameter("fpPL1", preisliste[0]), new Parameter("fpPL2", preisliste[1]), new Parameter("fpPL3", preisliste[2]),
				new Parameter("fpPL4", preisliste[3]), new Parameter("fpPL5", preisliste[4]), new Parameter("fpPL6", preisliste[5]),
				new Parameter("dateVon", DateVon == null ? null : (object)DateVon.Date), new Parameter("dateBis", DateBis == null ? null : (object)DateBis.Date),
				new Parameter("lieferzeit", Lieferzeit == null ? 0 : Lieferzeit.Wert),
				new Parameter("lieferzeitWE", Lieferzeit == null ? null : DB_Connection.NullsafeInt(Lieferzeit.AktEinheit != null ? Lieferzeit.AktEinheit.ID : Lieferzeit.EinheitID)) };
			if (techPosID > 0)
			{
				Parameter[] mitPosition = new Parameter[werte.Length + 1];
				werte.CopyTo(mitPosition, 0);
				mitPosition[werte.Length] = new Parameter("techPosID", techPosID);
				werte = mitPosition;
			}
			if (id == 0)
				id = db.InsertValues_ID("rabatte", werte);
			else
				db.UpdateValues("rabatte", "RabatteID=" + id, werte);
		}

		/// <summary>Saves the discount without asking about other discounts of the same quantity.</summary>
		public void SaveNoMultiWarning()
		{
			Save();
		}

		/// <summary>Saves the discount as the import does: without questions.</summary>
		public void ImportSave()
		{
			Save();
		}
	}
}
