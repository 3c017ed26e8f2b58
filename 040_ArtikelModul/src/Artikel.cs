using WindowsControlLibrary;

namespace ArtikelModul
{
	/// <summary>A variant of an article (table varianten).</summary>
	public class Artikel
	{
		private readonly BasisArtikel basisArtikel;
		private int id;
		private string artikelnummer;
		private string bezeichnung;

		internal Artikel(BasisArtikel basisArtikel)
		{
			this.basisArtikel = basisArtikel;
		}

		/// <summary>A variant read from its row (ArtikelPicker), without its article.</summary>
		internal Artikel(int id, string artikelnummer)
		{
			this.id = id;
			this.artikelnummer = artikelnummer;
		}

		public int ID
		{
			get { return id; }
		}

		public string Artikelnummer
		{
			get { return artikelnummer; }
			set { artikelnummer = value; }
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}

		/// <summary>Until its article has a row, the variant waits: the article's Save writes it.</summary>
		public void Save()
		{
			if (basisArtikel.ID == 0)
				return;
			DB_Connection db = basisArtikel.User.Datenbankverbindung;
			Parameter[] werte = new Parameter[] {
				new Parameter("BasisArtikelID", basisArtikel.ID),
				new Parameter("aArtikelNummer", artikelnummer),
				new Parameter("aBez", bezeichnung) };
			if (id == 0)
				id = db.InsertValues_ID("varianten", werte);
			else
				db.UpdateValues("varianten", "VariantenID=" + id, werte);
		}
	}
}
