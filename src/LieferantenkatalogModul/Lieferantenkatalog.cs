using ArtikelModul;
using Benutzerverwaltung;
using GeschäftspartnerModul;
using WindowsControlLibrary;

namespace LieferantenkatalogModul
{
	/// <summary>An article of a supplier's catalogue (table lieferantenartikelstamm).</summary>
	public class Lieferantenkatalog : WindowsControlLibrary.IDatabaseRow
	{
		private int id;
		private int lieferantID;
		private int variantenID;
		private DataRowLocker locker;
		private Artikel neuerArtikel;

		/// <summary>A new catalogue item, bought in the article's purchase units (factor 1); Save gives it its row.</summary>
		public Lieferantenkatalog()
		{
			Bestellnummer = Bezeichnung1 = Bezeichnung2 = Hersteller = Einheit = "";
			FaktorEkZuVK = 1;
		}

		/// <summary>Loads the catalogue item with this key.</summary>
		public Lieferantenkatalog(int id)
		{
			this.id = id;
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM lieferantenartikelstamm WHERE LieferantenArtikelstammID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new FenvitoRecordNotFoundException();
				lieferantID = rd.GetNullsafeInt("LieferantID");
				variantenID = rd.GetNullsafeInt("VariantenID");
				Bestellnummer = rd.GetString("aBestellnummer");
				Bezeichnung1 = rd.GetString("aBezeichnung1");
				Bezeichnung2 = rd.GetString("aBezeichnung2");
				Hersteller = rd.GetString("aHersteller");
				Preis = rd.GetDecimal("fpPreis");
				Einheit = rd.GetString("aEinheit");
				FaktorEkZuVK = rd.GetDecimal("fpFaktorEkZuVK");
				Preisvorschlagen = rd.GetBoolean("bPreisvorschlagen");
				PreisPro = rd.GetDecimal("fpPreisPro");
				Matchcode = rd.GetString("aMatchcode");
				Lohnminuten = rd.GetDecimal("fpLohnminuten");
				Herstellernummer = rd.GetString("aHerstellernummer");
				if (DatensatzToolkit.IsValidID(rd.GetNullsafeInt("WaehrungID")))
					Währung = WährungsModul.Währung.GetByID(rd.GetNullsafeInt("WaehrungID"));
				Rabattgruppe = rd.GetDecimal("fpRabattgruppe");
				MinBestellmenge = rd.GetDecimal("fpMinBestellmenge");
				Bemerkungen = rd.GetString("aBemerkungen") ?? "";
				EVP = rd.GetDecimal("fpEVP");
				Lieferzeit = WertEinheit.GetWertEinheit(rd.GetDecimal("fpLieferzeit"), rd.GetNullsafeInt("fpLieferzeitWE"));
			}
			locker = new DataRowLocker(User.Current, "lieferantenartikelstamm", "LieferantenArtikelstammID", id);
		}

		public int ID { get { return id; } }

		/// <summary>The catalogue items of the article variant (all suppliers).</summary>
		public static Lieferantenkatalog[] KatalogartikelFürArtikelLaden(int variantenID)
		{
			System.Collections.ArrayList liste = new System.Collections.ArrayList();
			foreach (object id in User.Current.Datenbankverbindung.getSingleColumn(
				"SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE VariantenID=" + variantenID))
				liste.Add(new Lieferantenkatalog(System.Convert.ToInt32(id)));
			return (Lieferantenkatalog[])liste.ToArray(typeof(Lieferantenkatalog));
		}

		/// <summary>The catalogue items of the article variant from this supplier.</summary>
		public static Lieferantenkatalog[] KatalogartikelFürArtikelLaden(int variantenID, int lieferantID)
		{
			System.Collections.ArrayList liste = new System.Collections.ArrayList();
			foreach (Lieferantenkatalog k in KatalogartikelFürArtikelLaden(variantenID))
				if (k.lieferantID == lieferantID)
					liste.Add(k);
			return (Lieferantenkatalog[])liste.ToArray(typeof(Lieferantenkatalog));
		}

		/// <summary>The catalogue items of this supplier for the article variant.</summary>
		public static Lieferantenkatalog[] KatalogartikelLaden(int lieferantID, int variantenID)
		{
			return KatalogartikelFürArtikelLaden(variantenID, lieferantID);
		}

		/// <summary>The delivery time of the catalogue item; null if it has none (with inMinuten: converted to minutes).</summary>
		public static WertEinheit GetLieferzeit(int katalogartikelID, bool inMinuten)
		{
			WertEinheit lz = new Lieferantenkatalog(katalogartikelID).Lieferzeit;
			if (lz == null || lz.Wert == 0)
				return null;
			return inMinuten ? lz.ConvertTo(Einheiten.GetEinheitByID(12), true) : lz;
		}

		public string Bestellnummer { get; set; }

		public string Bezeichnung1 { get; set; }

		public string Bezeichnung2 { get; set; }

		public string Hersteller { get; set; }

		public decimal Preis { get; set; }

		public string Einheit { get; set; }

		/// <summary>The drawing number the supplier's item is made to.</summary>
		public string Zeichnungsnummer { get; set; } = "";

		/// <summary>The purchase price (the item's price) and the quantity it is for.</summary>
		public decimal Einkaufspreis { get { return Preis; } set { Preis = value; } }
		public decimal PreisPro { get; set; } = 1;

		/// <summary>The variant and the supplier (kunden.KundenID) by key.</summary>
		public int VariantenID { get { return variantenID; } set { variantenID = value; neuerArtikel = null; } }
		public int LieferantenID { get { return lieferantID; } set { lieferantID = value; } }

		public string Matchcode { get; set; } = "";

		/// <summary>The name of the article the item stands for (its first description when it has none).</summary>
		public string ArtikelBezeichnung
		{
			get { Artikel a = Artikel; return a != null ? a.Bezeichnung ?? "" : Bezeichnung1 ?? ""; }
		}

		/// <summary>The maker's number of the article.</summary>
		public string Herstellernummer { get; set; } = "";

		/// <summary>Labour minutes of one unit (bills of materials).</summary>
		public decimal Lohnminuten { get; set; }

		/// <summary>The currency of the prices (null: the tenant's).</summary>
		public WährungsModul.Währung Währung { get; set; }

		/// <summary>The supplier's discount (percent), the minimum order quantity and remarks.</summary>
		public decimal Rabattgruppe { get; set; }
		public decimal MinBestellmenge { get; set; }
		public string Bemerkungen { get; set; } = "";

		/// <summary>The item is in edit mode (QueryEditmode was granted and not left).</summary>
		public bool Editiermodus { get; private set; }

		/// <summary>The recommended retail price.</summary>
		public decimal EVP { get; set; }

		/// <summary>The day from which the price holds (null: not set).</summary>
		public FenvitoDate PreisVom { get; set; }

		/// <summary>The last day the price holds (null: not set).</summary>
		public FenvitoDate PreisGültigBis { get; set; }

		/// <summary>The supplier's lead time.</summary>
		public WertEinheit Lieferzeit { get; set; } = new WertEinheit(0, null);

		public decimal FaktorEkZuVK { get; set; }

		public bool Preisvorschlagen { get; set; }

		/// <summary>The article variant the item stands for, or null.</summary>
		public Artikel Artikel
		{
			get { return neuerArtikel ?? (DatensatzToolkit.IsValidID(variantenID) ? Artikel.Load(variantenID) : null); }
			set { variantenID = value == null ? 0 : value.ID; neuerArtikel = value != null && value.ID == 0 ? value : null; }
		}

		/// <summary>The supplier whose catalogue holds the item.</summary>
		public LieferantenModul.Lieferant Lieferant
		{
			get { return LieferantenModul.Lieferant.GetLieferant(lieferantID); }
			set { lieferantID = value == null ? 0 : value.ID; }
		}

		public bool QueryEditmode()
		{
			Editiermodus = locker == null || locker.QueryEditmode();
			return Editiermodus;
		}

		public void LeaveEditmode()
		{
			if (locker != null)
				locker.LeaveEditmode();
			Editiermodus = false;
		}

		/// <summary>An article not stored yet is stored first, so the item can name it.</summary>
		public void Save()
		{
			if (neuerArtikel != null)
			{
				if (neuerArtikel.ID == 0 && neuerArtikel.BasisArtikel != null)
					neuerArtikel.BasisArtikel.Save();
				variantenID = neuerArtikel.ID;
			}
			if (id == 0)
			{
				id = User.Current.Datenbankverbindung.InsertValues_ID("lieferantenartikelstamm", new Parameter("LieferantID", lieferantID));
				locker = new DataRowLocker(User.Current, "lieferantenartikelstamm", "LieferantenArtikelstammID", id);
			}
			// The purchase factor of the item's price quantity, unit and factor, made where there is none like it.
			int faktor = EinkaufFaktor.GetEinkaufFaktorID(PreisPro, FaktorEkZuVK, Einheit);
			User.Current.Datenbankverbindung.UpdateValues("lieferantenartikelstamm", "LieferantenArtikelstammID=" + id,
				new Parameter("aBestellnummer", Bestellnummer), new Parameter("aBezeichnung1", Bezeichnung1),
				new Parameter("aBezeichnung2", Bezeichnung2), new Parameter("aHersteller", Hersteller),
				new Parameter("fpPreis", Preis), new Parameter("LieferantID", lieferantID),
				new Parameter("VariantenID", variantenID), new Parameter("aEinheit", Einheit),
				new Parameter("fpFaktorEkZuVK", FaktorEkZuVK), new Parameter("EKFaktorID", faktor), new Parameter("bPreisvorschlagen", Preisvorschlagen),
				new Parameter("fpPreisPro", PreisPro), new Parameter("aMatchcode", Matchcode), new Parameter("fpLohnminuten", Lohnminuten), new Parameter("aHerstellernummer", Herstellernummer),
				new Parameter("WaehrungID", Währung == null ? null : (object)Währung.ID), new Parameter("fpRabattgruppe", Rabattgruppe),
				new Parameter("fpMinBestellmenge", MinBestellmenge), new Parameter("aBemerkungen", Bemerkungen), new Parameter("fpEVP", EVP), new Parameter("fpLieferzeit", Lieferzeit == null ? 0 : Lieferzeit.Wert),
				new Parameter("fpLieferzeitWE", Lieferzeit == null ? null : DB_Connection.NullsafeInt(Lieferzeit.AktEinheit != null ? Lieferzeit.AktEinheit.ID : Lieferzeit.EinheitID)));
		}

		public void Delete()
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM lieferantenartikelstamm WHERE LieferantenArtikelstammID=@id", new Parameter("id", id));
		}
	}
}
