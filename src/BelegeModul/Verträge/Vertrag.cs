using System.Collections.Generic;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BelegeModul.Verträge
{
	/// <summary>
	/// A contract that issues a document again and again (table vertrag): purchase or sales side,
	/// its name and the date the next document is due.
	/// </summary>
	public class Vertrag
	{
		public int ID;
		public string Bezeichnung = "";
		public System.DateTime NächsteAusführung;

		/// <summary>
		/// The active contracts of the side whose next document is due by today (with
		/// auchKünftige, all of them).
		/// </summary>
		public static Vertrag[] GetOffeneWiederkehrendeBelege(WaWiBereich bereich, User user, bool auchKünftige)
		{
			List<Vertrag> liste = new List<Vertrag>();
			string sql = "SELECT VertragID, aBezeichnung, dateNaechsteAusfuehrung FROM vertrag WHERE eWaWiBereich=@bereich AND bAktiv=1";
			if (!auchKünftige)
				sql += " AND dateNaechsteAusfuehrung <= CURDATE()";
			using (IDataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(sql + " ORDER BY dateNaechsteAusfuehrung", new Parameter("bereich", (int)bereich)))
			{
				while (rd.Read())
					liste.Add(new Vertrag { ID = rd.GetInt32("VertragID"), Bezeichnung = rd.GetNullsafeString("aBezeichnung"), NächsteAusführung = rd.GetDateTime("dateNaechsteAusfuehrung") });
			}
			return liste.ToArray();
		}
	}
}
