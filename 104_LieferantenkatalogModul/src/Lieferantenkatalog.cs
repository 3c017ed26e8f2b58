using ArtikelModul;
using Benutzerverwaltung;
using GeschäftspartnerModul;
using WindowsControlLibrary;

namespace LieferantenkatalogModul
{
	/// <summary>An article of a supplier's catalogue (table lieferantenartikelstamm).</summary>
	public class Lieferantenkatalog
	{
		private int id;
		private int lieferantID;
		private int variantenID;
		private DataRowLocker locker;

		/// <summary>A new catalogue item; Save gives it its row.</summary>
		public Lieferantenkatalog()
		{
			Bestellnummer = Bezeichnung1 = Bezeichnung2 = Hersteller = Einheit = "";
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
				Rabattgruppe = rd.GetDecimal("fpRabattgruppe");
				Lieferzeit = WE.GetWertEinheit((IDataReaderEx)rd, "Lieferzeit");
			}
			locker = new DataRowLocker(User.Current, "lieferantenartikelstamm", "LieferantenArtikelstammID", id);
		}

		public int ID { get { return id; } }

		public int LieferantenID { get { return lieferantID; } }

		/// <summary>The quantity the price is for (1: per piece).</summary>
		public decimal PreisPro { get; set; } = 1;

		/// <summary>The discount (%) of the item's discount group.</summary>
		public decimal Rabattgruppe { get; set; }

		/// <summary>The supplier's delivery time; null/0: the article's own lead time counts.</summary>
		public WertEinheit Lieferzeit { get; set; }

		/// <summary>The purchase price (the catalogue price).</summary>
		public decimal Einkaufspreis
		{
			get { return Preis; }
		}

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

		public decimal FaktorEkZuVK { get; set; }

		public bool Preisvorschlagen { get; set; }

		/// <summary>The article variant the item stands for, or null.</summary>
		public Artikel Artikel
		{
			get { return DatensatzToolkit.IsValidID(variantenID) ? Artikel.Load(variantenID) : null; }
			set { variantenID = value == null ? 0 : value.ID; }
		}

		/// <summary>The supplier whose catalogue holds the item.</summary>
		public LieferantenModul.Lieferant Lieferant
		{
			get { return LieferantenModul.Lieferant.GetLieferant(lieferantID); }
			set { lieferantID = value == null ? 0 : value.ID; }
		}

		public bool QueryEditmode()
		{
			return locker.QueryEditmode();
		}

		public void LeaveEditmode()
		{
			locker.LeaveEditmode();
		}

		public void Save()
		{
			if (id == 0)
			{
				id = User.Current.Datenbankverbindung.InsertValues_ID("lieferantenartikelstamm", new Parameter("LieferantID", lieferantID));
				locker = new DataRowLocker(User.Current, "lieferantenartikelstamm", "LieferantenArtikelstammID", id);
			}
			User.Current.Datenbankverbindung.UpdateValues("lieferantenartikelstamm", "LieferantenArtikelstammID=" + id,
				new Parameter("aBestellnummer", Bestellnummer), new Parameter("aBezeichnung1", Bezeichnung1),
				new Parameter("aBezeichnung2", Bezeichnung2), new Parameter("aHersteller", Hersteller),
				new Parameter("fpPreis", Preis), new Parameter("LieferantID", lieferantID),
				new Parameter("VariantenID", variantenID), new Parameter("aEinheit", Einheit),
				new Parameter("fpFaktorEkZuVK", FaktorEkZuVK), new Parameter("bPreisvorschlagen", Preisvorschlagen));
		}

		public void Delete()
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM lieferantenartikelstamm WHERE LieferantenArtikelstammID=@id", new Parameter("id", id));
		}
	}
}
