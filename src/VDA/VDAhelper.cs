using Benutzerverwaltung;
using WindowsControlLibrary;

namespace VDA
{
	/// <summary>Look-ups of the VDA import: the customer of a file, the unit of a unit code.</summary>
	public static class VDAhelper
	{
		/// <summary>The customer stored for the customer and supplier number of a file, or 0.</summary>
		public static int FindeGeschäftspartnerIDnachNummer(string kundennummer, string lieferantennummer)
		{
			string id = User.Current.Datenbankverbindung.gettext("SELECT kundenID FROM VDA4905gpzuordnung WHERE aKundennummer=@kd AND aLieferantennummer=@lf",
				new Parameter("kd", kundennummer), new Parameter("lf", lieferantennummer));
			return id == null ? 0 : int.Parse(id);
		}

		/// <summary>Stores the customer for the customer and supplier number of a file.</summary>
		public static bool SpeichereGeschäftspartnerZuordnung(int kundenID, string kundennummer, string lieferantennummer)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			db.nonquery("DELETE FROM VDA4905gpzuordnung WHERE aKundennummer=@kd AND aLieferantennummer=@lf",
				new Parameter("kd", kundennummer), new Parameter("lf", lieferantennummer));
			db.nonquery("INSERT INTO VDA4905gpzuordnung (kundenID,aKundennummer,aLieferantennummer) VALUES(@id,@kd,@lf)",
				new Parameter("id", kundenID), new Parameter("kd", kundennummer), new Parameter("lf", lieferantennummer));
			return true;
		}

		/// <summary>
		/// The unit of a VDA unit code (its short sign); a blank code means pieces (unit 32).
		/// An unknown code gives pieces and ok false.
		/// </summary>
		public static Einheit Kurzzeichen2Einheit(string kurzzeichen, out bool ok)
		{
			ok = true;
			if (kurzzeichen == null || kurzzeichen.Trim() == "")
				return Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Stück);
			Einheit e = Einheiten.GetEinheitByKurzzeichen(kurzzeichen.Trim());
			if (e != null)
				return e;
			ok = false;
			return Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Stück);
		}
	}
}
