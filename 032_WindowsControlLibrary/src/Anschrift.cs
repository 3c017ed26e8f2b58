using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A postal address, one row of the table anschrift; the records that have an address keep its
	/// AnschriftID. Save writes a new address as a new row (it gets its ID), an existing one in place.
	/// </summary>
	public class Anschrift
	{
		public string Straße = "";
		public string Postfach = "";
		public string PLZ = "";
		public string Ort = "";
		public string Bundesland = "";
		public int LandID;
		private int anschriftID;

		public Anschrift()
		{
		}

		public Anschrift(User user) : this()
		{
		}

		public Anschrift(User user, bool laden) : this()
		{
		}

		/// <summary>Loads the address with this ID (0 gives an empty new address).</summary>
		public Anschrift(int anschriftID)
		{
			if (anschriftID <= 0)
				return;
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM anschrift WHERE AnschriftID=@id", new Parameter("id", anschriftID)))
			{
				if (!rd.Read())
					return;
				this.anschriftID = anschriftID;
				Straße = rd.GetString("aStrasse");
				Postfach = rd.GetString("aPostfach");
				PLZ = rd.GetString("aPLZ");
				Ort = rd.GetString("aOrt");
				Bundesland = rd.GetString("aBundesland");
				LandID = rd.GetNullsafeInt("LandID");
			}
		}

		public int AnschriftID
		{
			get { return anschriftID; }
		}

		public string Plz
		{
			get { return PLZ; }
			set { PLZ = value; }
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
		}

		public void Save()
		{
			Parameter[] p = {
				new Parameter("aStrasse", Straße),
				new Parameter("aPostfach", Postfach),
				new Parameter("aPLZ", PLZ),
				new Parameter("aOrt", Ort),
				new Parameter("aBundesland", Bundesland),
				new Parameter("LandID", LandID > 0 ? (object)LandID : null)
			};
			DB_Connection db = User.Current.Datenbankverbindung;
			if (anschriftID <= 0)
				anschriftID = db.InsertValues_ID("anschrift", p);
			else
				db.UpdateValues("anschrift", "AnschriftID=" + anschriftID, p);
		}
	}
}
