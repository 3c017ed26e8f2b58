namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>A structure tree: its nodes hang below the root node.</summary>
	public class Struktur
	{
		private readonly int root;

		public Struktur(int root)
		{
			this.root = root;
		}

		/// <summary>The structure type IDs the code names (table StrukturTyp).</summary>
		public enum StrukturenIDs
		{
			/// <summary>The production workers' type (their resource headers carry TypID 4).</summary>
			RessourcenMitarbeiter = 4
		}

		private readonly int strukturID;
		private readonly string bezeichnung = "";

		/// <summary>The structure node with the given ID, its name and its tree's root read from table StrukturTyp.</summary>
		public Struktur(Benutzerverwaltung.User user, int strukturID)
		{
			this.strukturID = strukturID;
			string bez = user.Datenbankverbindung.gettext("SELECT aBezeichnung FROM StrukturTyp WHERE StrukturTypID = @id",
				new Parameter("id", strukturID));
			if (bez != null)
				bezeichnung = bez;
			root = System.Convert.ToInt32(user.Datenbankverbindung.getScalar("SELECT RootID FROM StrukturTyp WHERE StrukturTypID = @id",
				new Parameter("id", strukturID)));
		}

		public int StrukturID
		{
			get { return strukturID; }
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
		}

		public override string ToString()
		{
			return bezeichnung;
		}

		/// <summary>The ID of the tree's root node.</summary>
		public int Root
		{
			get { return root; }
		}
	}
}
