using GeschäftspartnerModul;

namespace Fenvito.DatensatzKopieren
{
	/// <summary>
	/// Copies the data of one record into a new record of another kind.
	/// </summary>
	public static class DatensatzKopierer
	{
		/// <summary>
		/// A new contact person of the partner ziel, with the company names, address and
		/// communication data of the partner quelle; with standard it becomes the partner's
		/// standard contact. With speichern it is saved at once.
		/// </summary>
		public static Ansprechpartner Geschäftspartner2Ansprechpartner(KundenModul.Kunden quelle, KundenModul.Kunden ziel, bool standard, bool speichern)
		{
			Ansprechpartner a = new Ansprechpartner(ziel.ID);
			a.FirmBez1 = quelle.FirmBez1;
			a.FirmBez2 = quelle.FirmBez2;
			a.Anschrift.Übernehmen(quelle.Anschrift);
			a.Anschrift.Land = quelle.Anschrift.Land;
			a.Telefon = quelle.Telefon;
			a.EMail = quelle.Email;
			a.Standard = standard;
			if (speichern)
				a.Save();
			return a;
		}
	
		/// <summary>The same for a supplier: a new contact person of ziel with the data of quelle.</summary>
		public static Ansprechpartner Geschäftspartner2Ansprechpartner(Geschäftspartner quelle, Geschäftspartner ziel, bool standard, bool speichern)
		{
			Ansprechpartner a = new Ansprechpartner(ziel.ID);
			a.FirmBez1 = quelle.FirmBez1;
			a.FirmBez2 = quelle.FirmBez2;
			a.Anschrift.Übernehmen(quelle.Anschrift);
			a.Anschrift.Land = quelle.Anschrift.Land;
			a.Telefon = quelle.Telefon;
			a.EMail = quelle.Email;
			a.Standard = standard;
			if (speichern)
				a.Save();
			return a;
		}
	}
}
