using ArtikelModul;
using Benutzerverwaltung;
using GeschäftspartnerModul;
using WindowsControlLibrary;

namespace LieferantenkatalogModul
{
	/// <summary>An article of a supplier's catalogue (table lieferantenartikelstamm).</summary>
	public class Lieferantenkatalog
	{
		private readonly int id;
		private readonly int lieferantID;
		private readonly int variantenID;
		private readonly DataRowLocker locker;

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
			}
			locker = new DataRowLocker(User.Current, "lieferantenartikelstamm", "LieferantenArtikelstammID", id);
		}

		public int ID { get { return id; } }

		public string Bestellnummer { get; set; }

		public string Bezeichnung1 { get; set; }

		public string Bezeichnung2 { get; set; }

		public string Hersteller { get; set; }

		public decimal Preis { get; set; }

		/// <summary>The article variant the item stands for, or null.</summary>
		public Artikel Artikel
		{
			get { return DatensatzToolkit.IsValidID(variantenID) ? Artikel.Load(variantenID) : null; }
		}

		/// <summary>The supplier whose catalogue holds the item.</summary>
		public Geschäftspartner Lieferant
		{
			get { return Geschäftspartner.CreateGeschäftspartner(lieferantID); }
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
			User.Current.Datenbankverbindung.UpdateValues("lieferantenartikelstamm", "LieferantenArtikelstammID=" + id,
				new Parameter("aBestellnummer", Bestellnummer), new Parameter("aBezeichnung1", Bezeichnung1),
				new Parameter("aBezeichnung2", Bezeichnung2), new Parameter("aHersteller", Hersteller),
				new Parameter("fpPreis", Preis));
		}

		public void Delete()
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM lieferantenartikelstamm WHERE LieferantenArtikelstammID=@id", new Parameter("id", id));
		}
	}
}
