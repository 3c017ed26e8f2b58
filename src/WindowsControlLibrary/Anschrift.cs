using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A postal address. A stored one is a row of the table anschrift; one made for a user gets its
	/// row at once, so a record can name it before it is filled in.
	/// </summary>
	public class Anschrift : IDatabaseRow
	{
		public string Straße = "";
		public string Postfach = "";
		public string PLZ = "";
		public string Ort = "";
		public string Bundesland = "";
		public int LandID;
		/// <summary>The federal state (key of Bundesland), whose holidays apply.</summary>
		public int BundID;
		/// <summary>Name and code of the country, as a mask shows them (not stored with the address).</summary>
		public string Land = "";
		public string Ländercode = "";
		private int id;

		public Anschrift()
		{
		}

		/// <summary>A new, empty address of the user's tenant, stored at once.</summary>
		public Anschrift(User user)
		{
			id = user.Datenbankverbindung.InsertValues_ID("anschrift", new Parameter("aStrasse", ""));
		}

		/// <summary>A new, empty address of the user's tenant; stored at once only when sofortSpeichern.</summary>
		public Anschrift(User user, bool sofortSpeichern)
		{
			if (sofortSpeichern)
				id = user.Datenbankverbindung.InsertValues_ID("anschrift", new Parameter("aStrasse", ""));
		}

		/// <summary>The stored address with this ID (none, 0: a new, empty address).</summary>
		public Anschrift(int id)
		{
			if (!DatensatzToolkit.IsValidID(id))
				return;
			this.id = id;
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM anschrift WHERE AnschriftID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new FenvitoIllegalOperationException(Fenvito.Globalization.Sprachtools.Translate("Anschrift {0} nicht gefunden", id));
				Straße = rd.GetString("aStrasse");
				Postfach = rd.GetString("aPostfach");
				PLZ = rd.GetString("aPLZ");
				Ort = rd.GetString("aOrt");
				Bundesland = rd.GetString("aBundesland");
				LandID = rd.GetNullsafeInt("LandID");
				BundID = rd.GetNullsafeInt("BundID");
			}
		}

		/// <summary>A stored copy of the address (a row of its own).</summary>
		public Anschrift(Anschrift quelle)
		{
			Übernehmen(quelle);
			Save();
		}

		/// <summary>Deletes the stored address.</summary>
		public void Delete()
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM anschrift WHERE AnschriftID=@id", new Parameter("id", id));
		}

		public int ID { get { return id; } }

		public int AnschriftID { get { return id; } }

		public string Plz
		{
			get { return PLZ; }
			set { PLZ = value; }
		}

		/// <summary>The stored addresses with exactly these fields.</summary>
		public static Anschrift[] GetAnschriftenFromDB(string postfach, string straße, string plz, string ort, string bundesland)
		{
			System.Collections.Generic.List<Anschrift> liste = new System.Collections.Generic.List<Anschrift>();
			foreach (object id in User.Current.Datenbankverbindung.getSingleColumn_Raw(
				"SELECT AnschriftID FROM anschrift WHERE aPostfach='" + DbTools.Escape(postfach) + "' AND aStrasse='" + DbTools.Escape(straße)
				+ "' AND aPLZ='" + DbTools.Escape(plz) + "' AND aOrt='" + DbTools.Escape(ort) + "' AND aBundesland='" + DbTools.Escape(bundesland) + "'"))
				liste.Add(new Anschrift(System.Convert.ToInt32(id)));
			return liste.ToArray();
		}

		/// <summary>Appends the house number to the street, separated by a blank.</summary>
		public void addHausNummer(string hausnummer)
		{
			Straße = (Straße + " " + hausnummer).Trim();
		}

		/// <summary>Takes over the fields of another address (this one keeps its own ID).</summary>
		public void Übernehmen(Anschrift quelle)
		{
			Straße = quelle.Straße;
			Postfach = quelle.Postfach;
			PLZ = quelle.PLZ;
			Ort = quelle.Ort;
			Bundesland = quelle.Bundesland;
			LandID = quelle.LandID;
			BundID = quelle.BundID;
		}

		/// <summary>Writes the address; a new one gets its row and ID.</summary>
		public void Save()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			Parameter[] p = new Parameter[]
			{
				new Parameter("aStrasse", Straße), new Parameter("aPostfach", Postfach), new Parameter("aPLZ", PLZ),
				new Parameter("aOrt", Ort), new Parameter("aBundesland", Bundesland), new Parameter("LandID", DB_Connection.NullsafeInt(LandID)), new Parameter("BundID", DB_Connection.NullsafeInt(BundID))
			};
			if (DatensatzToolkit.IsValidID(id))
				db.UpdateValues("anschrift", "AnschriftID=" + id, p);
			else
				id = db.InsertValues_ID("anschrift", p);
		}
	}
}
