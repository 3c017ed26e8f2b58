namespace WindowsControlLibrary
{
	/// <summary>
	/// A category of a nested-set tree (table kategorien): its subcategories lie between its Left
	/// and Right bounds within the same Root.
	/// </summary>
	public class Kategorie : IDatabaseRow
	{
		public readonly int ID;
		public readonly string Bezeichnung;
		public readonly int Left;
		public readonly int Right;
		public readonly int Root;

		public Kategorie(int id, string bezeichnung, int left, int right, int root)
		{
			ID = id;
			Bezeichnung = bezeichnung;
			Left = left;
			Right = right;
			Root = root;
		}

		/// <summary>Loads the category with this ID (the root of a tree has its KategorienTyp as ID).</summary>
		public Kategorie(Benutzerverwaltung.User user, int kategorienID)
		{
			using (IDataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT KategorienID, aBezeichnung, lft, rgt, root FROM kategorien WHERE KategorienID = @id", new Parameter("id", kategorienID)))
			{
				if (!rd.Read())
					throw new FenvitoIllegalOperationException(Fenvito.Globalization.Sprachtools.Translate("Kategorie {0} nicht gefunden", kategorienID));
				ID = kategorienID;
				Bezeichnung = rd.GetNullsafeString("aBezeichnung");
				Left = rd.GetNullsafeInt("lft");
				Right = rd.GetNullsafeInt("rgt");
				Root = rd.GetNullsafeInt("root");
			}
		}

		public int KategorienID
		{
			get { return ID; }
		}

		int IDatabaseRow.ID
		{
			get { return ID; }
		}

		public override string ToString()
		{
			return Bezeichnung;
		}
	}
}
