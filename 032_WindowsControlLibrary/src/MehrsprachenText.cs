using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A text kept in several languages (table Texte, one row per text; the records that have one
	/// keep its TexteID). Written as a parameter value it stands for its ID.
	/// </summary>
	public class MehrsprachenText
	{
		private readonly User user;
		private readonly int id;

		/// <summary>A new text: its row is inserted at once.</summary>
		public MehrsprachenText(User user)
		{
			this.user = user;
			id = user.Datenbankverbindung.InsertValues_ID("Texte", new Parameter("aText", ""));
		}

		/// <summary>The text with this ID.</summary>
		public MehrsprachenText(User user, int id)
		{
			this.user = user;
			this.id = id;
		}

		public int ID
		{
			get { return id; }
		}

		public void Delete()
		{
			user.Datenbankverbindung.DeleteRow("Texte", "TexteID=" + id);
		}
	}
}
