using System.Collections;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The categories of one tree (KategorienTyp) assigned to a record: the rows of the assignment
	/// table whose key column holds the record's ID.
	/// </summary>
	public class KategorienListe
	{
		private readonly ArrayList kategorienIDs = new ArrayList();

		public KategorienListe(User user, int id, string zuordnungsTabelle, string schlüssel, KategorienTyp typ)
		{
			foreach (string kategorie in user.Datenbankverbindung.getSingleColumn(
				"SELECT KategorienID FROM " + zuordnungsTabelle + " WHERE " + schlüssel + "=" + id))
				kategorienIDs.Add(DB_Connection.DBToInt(kategorie));
		}

		/// <summary>The IDs of the assigned categories.</summary>
		public ArrayList KategorienIDs
		{
			get { return kategorienIDs; }
		}
	}
}
