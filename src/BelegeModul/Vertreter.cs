using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>
	/// A representative (sales agent) a document is assigned to (table vertreter).
	/// </summary>
	public class Vertreter
	{
		private int id;
		private string nummer = "";

		private Vertreter()
		{
		}

		/// <summary>The representative with this key, or null.</summary>
		public static Vertreter Laden(User user, int vertreterID)
		{
			if (!DatensatzToolkit.IsValidID(vertreterID))
				return null;
			using (IDataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM vertreter WHERE VertreterID=@id", new Parameter("id", vertreterID)))
			{
				if (!rd.Read())
					return null;
				Vertreter v = new Vertreter();
				v.id = vertreterID;
				v.nummer = rd.GetString("Nummer");
				return v;
			}
		}

		public int ID { get { return id; } }

		/// <summary>The representative's number.</summary>
		public string Nummer { get { return nummer; } }
	}
}
