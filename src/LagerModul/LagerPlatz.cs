/*
 * Reads one lagerplatz row when constructed and throws FenvitoRecordNotFoundException if that ID
 * has no row. It keeps the user so that the place's area can be loaded lazily on first use.
 * IsDefault and FullName both go through that cached area.
 */
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>A storage place of an area (table lagerplatz).</summary>
	public class LagerPlatz : IDatabaseRow
	{
		private readonly User user;
		private int id;
		private int lagerBereichID;
		private string nummer = "";
		private string bezeichnung = "";
		private LagerBereich lagerBereich;

		internal LagerPlatz(User user, int id)
		{
			this.user = user;
			this.id = id;
			using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx("SELECT * FROM lagerplatz WHERE LagerplatzID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new FenvitoRecordNotFoundException();
				// An area ID of 0 leaves LagerBereich null.
				lagerBereichID = rd.GetNullsafeInt("LagerbereichID");
				nummer = rd.GetString("aNummer");
				bezeichnung = rd.GetString("aBez");
			}
		}

		public int ID { get { return id; } }

		public string Nummer { get { return nummer; } }

		public string Bezeichnung { get { return bezeichnung; } }

		/// <summary>The place is its area's default place.</summary>
		public bool IsDefault
		{
			// Compares IDs because the area's default place is a separate object.
			get { return LagerBereich != null && LagerBereich.DefaultLagerPlatz.ID == id; }
		}

		public LagerBereich LagerBereich
		{
			get
			{
				if (lagerBereich == null && lagerBereichID != 0)
					lagerBereich = new LagerBereich(user, lagerBereichID);
				return lagerBereich;
			}
		}

		/// <summary>Location, area and place, e.g. "Hauptlager / Halle 1 / A-01".</summary>
		public string FullName
		{
			get
			{
				// Without an area only the number is returned; with an area but no location, the
				// result is the area and then the number.
				string name = nummer;
				if (LagerBereich != null)
				{
					name = LagerBereich.Bezeichnung + " / " + name;
					if (LagerBereich.Lager != null)
						name = LagerBereich.Lager.Bezeichnung + " / " + name;
				}
				return name;
			}
		}
	}
}
