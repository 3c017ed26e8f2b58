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
		/// <summary>The federal state's key (table Bundesland).</summary>
		public int BundID;
		private int id;

		public Anschrift()
		{
		}

		/// <summary>A new, unsaved copy of an address.</summary>
		public Anschrift(Anschrift quelle)
		{
			Übernehmen(quelle);
		}

		/// <summary>A new, empty address of the user's tenant, stored at once.</summary>
		public Anschrift(User user)
		{
			id = user.Datenbankverbindung.InsertValues_ID("anschrift", new Parameter("aStrasse", ""));
		}

		/// <summary>The stored address with this ID.</summary>
		public Anschrift(int id)
		{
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

		public int ID { get { return id; } }

		public string Plz
		{
			get { return PLZ; }
			set { PLZ = value; }
		}

		/// <summary>Takes over the fields of another address.</summary>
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
