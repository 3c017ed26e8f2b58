/*
 * Base class for order proposals. It holds the current user and that user's database connection,
 * the default storage location, stock figures and the article identity. Construction reads the
 * current user and the storage setup. The article is loaded lazily from ArtikelID and cached, and
 * setting it keeps ArtikelID and Artikelnummer in step.
 */
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// BasisKlasse für Fertigungsvorschläge der 
	/// ProduktionsProduktionsvorschlag und BestellProduktionsvorschlag
	/// </summary>
	public class VorschlagBase : IDatabaseRow
	{
		protected Benutzerverwaltung.User User;
		protected DB_Connection dbConn;
		protected int id = 0;
		public int ID { get { return this.id; } }

		public decimal Produziert = 0;
		public decimal Verfügt = 0;
		public decimal NormBestand = 0;
		public decimal Bestand = 0;
		public decimal MinBestand = 0;
		public decimal MaxBestand = 0;

		public string Bemerkungen = "";

		protected bool isnew = true;

		public decimal Menge = 1;

		public LagerModul.LagerPlatz Lager;

		public string Artikelnummer = "";
		public string Bez1 = "", Bez2 = "";

		public int ArtikelID = 0;


		private ArtikelModul.Artikel artikel = null;
		public ArtikelModul.Artikel Artikel
		{
			get
			{
				// The article is loaded only while nothing is cached, so changing ArtikelID
				// directly after a load does not reload it.
				if (DatensatzToolkit.IsValidID(ArtikelID) && this.artikel == null)
				{
					// Artikel laden
					this.artikel = ArtikelModul.Artikel.Load(this.ArtikelID);
				}

				return this.artikel;
			}

			set
			{
				// A null value gives a null-safe ID but leaves the previous Artikelnummer
				// unchanged.
				ArtikelID = DatensatzToolkit.GetNullSafeID(value);
				this.artikel = value;

				if (value != null)
				{
					this.Artikelnummer = value.Artikelnummer;
				}
			}
		}
		public VorschlagBase()
		{
			User = Benutzerverwaltung.User.Current;
			dbConn = User.Datenbankverbindung;

			LagerModul.LagerEinrichtung einrichtung = LagerModul.LagerEinrichtung.GetEinrichtung();
			Lager = einrichtung.Standardlager;
		}
	}
}
