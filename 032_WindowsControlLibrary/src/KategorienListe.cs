using System.Collections.Generic;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The categories (table kategorien) a record is assigned to through an assignment table
	/// (e.g. kundenkategorienzuordnung: KundenID, KategorienID).
	/// </summary>
	public class KategorienListe
	{
		public readonly List<Kategorie> Items = new List<Kategorie>();

		/// <summary>Loads the categories assigned to the record <paramref name="id"/>.</summary>
		public KategorienListe(string zuordnung, string schlüssel, int id)
		{
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT k.KategorienID, k.aBezeichnung, k.lft, k.rgt, k.root FROM " + zuordnung + " z JOIN kategorien k ON k.KategorienID = z.KategorienID WHERE z."
				+ schlüssel + " = @id ORDER BY k.lft", new Parameter("id", id)))
			{
				while (rd.Read())
					Items.Add(new Kategorie(rd.GetInt32("KategorienID"), rd.GetString("aBezeichnung"),
						rd.GetInt32("lft"), rd.GetInt32("rgt"), rd.GetInt32("root")));
			}
		}
	}
}
