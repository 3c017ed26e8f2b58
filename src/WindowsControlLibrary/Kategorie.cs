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

		/// <summary>The depth in its tree (the tree's root node is 1), as GetListe gives it.</summary>
		public int Level { get; private set; }

		/// <summary>
		/// The categories of the tree of this type (root = the type's ID) in tree order, each
		/// with its level; tiefe limits the levels (-1: all).
		/// </summary>
		public static System.Collections.IList GetListe(Benutzerverwaltung.User user, KategorienTyp typ, int tiefe)
		{
			System.Collections.ArrayList liste = new System.Collections.ArrayList();
			using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT k.KategorienID, k.aBezeichnung, k.lft, k.rgt, k.root, COUNT(e.KategorienID) AS Level FROM kategorien k"
				+ " JOIN kategorien e ON e.root=k.root AND k.lft BETWEEN e.lft AND e.rgt WHERE k.root=@root"
				+ " GROUP BY k.KategorienID, k.aBezeichnung, k.lft, k.rgt, k.root ORDER BY k.lft", new Parameter("root", typ.ID)))
			{
				while (rd.Read())
				{
					Kategorie k = new Kategorie(rd.GetInt32("KategorienID"), rd.GetString("aBezeichnung"), rd.GetInt32("lft"), rd.GetInt32("rgt"), rd.GetInt32("root"));
					k.Level = rd.GetInt32("Level");
					if (tiefe < 0 || k.Level <= tiefe)
						liste.Add(k);
				}
			}
			return liste;
		}

		/// <summary>
		/// The category a path of names names ("Einkauf\Holz\Platten": a tree's top category, then
		/// a child of it, ...) and all categories below it; empty when the path names none.
		/// </summary>
		public static System.Collections.Generic.List<int> GetListeIDs(string pfad)
		{
			System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>();
			DB_Connection db = Benutzerverwaltung.User.Current.Datenbankverbindung;
			int root = 0, links = 0, rechts = 0;
			bool gefunden = false;
			foreach (string name in pfad.Split('\\'))
			{
				string sql = gefunden
					? "SELECT lft, rgt, root FROM kategorien k WHERE root=@root AND lft>@l AND rgt<@r AND aBezeichnung=@b AND NOT EXISTS (SELECT 1 FROM kategorien e WHERE e.root=k.root AND e.lft>@l AND e.rgt<@r AND e.lft<k.lft AND e.rgt>k.rgt)"
					: "SELECT lft, rgt, root FROM kategorien k WHERE aBezeichnung=@b AND NOT EXISTS (SELECT 1 FROM kategorien e WHERE e.root=k.root AND e.lft<k.lft AND e.rgt>k.rgt)";
				using (IDataReaderEx rd = db.getResultReaderEx(sql, new Parameter("root", root), new Parameter("l", links), new Parameter("r", rechts), new Parameter("b", name.Trim())))
				{
					if (!rd.Read())
						return ids;
					links = rd.GetInt32("lft");
					rechts = rd.GetInt32("rgt");
					root = rd.GetInt32("root");
					gefunden = true;
				}
			}
			using (IDataReaderEx rd = db.getResultReaderEx("SELECT KategorienID FROM kategorien WHERE root=@root AND lft BETWEEN @l AND @r ORDER BY lft",
				new Parameter("root", root), new Parameter("l", links), new Parameter("r", rechts)))
				while (rd.Read())
					ids.Add(rd.GetInt32("KategorienID"));
			return ids;
		}

		/// <summary>Adds a new category below this one, after its last child (position -1: at the end).</summary>
		public int AddChild(string bezeichnung, int position)
		{
			DB_Connection db = Benutzerverwaltung.User.Current.Datenbankverbindung;
			int rechts = System.Convert.ToInt32(db.gettext("SELECT rgt FROM kategorien WHERE KategorienID=@id", new Parameter("id", ID)));
			db.nonquery("UPDATE kategorien SET rgt=rgt+2 WHERE root=@root AND rgt>=@r", new Parameter("root", Root), new Parameter("r", rechts));
			db.nonquery("UPDATE kategorien SET lft=lft+2 WHERE root=@root AND lft>@r", new Parameter("root", Root), new Parameter("r", rechts));
			return db.InsertValues_ID("kategorien", new Parameter("root", Root), new Parameter("lft", rechts), new Parameter("rgt", rechts + 1),
				new Parameter("aBezeichnung", bezeichnung));
		}

		public override string ToString()
		{
			return Bezeichnung;
		}
	}
}
