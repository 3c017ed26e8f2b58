using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>The user who holds the edit lock of a record, as a message names him.</summary>
	public class SperrenderBenutzer
	{
		private readonly int userID;

		public SperrenderBenutzer(int userID)
		{
			this.userID = userID;
		}

		public int ID
		{
			get { return userID; }
		}

		/// <summary>First name and name of the user (table User).</summary>
		public string VollName
		{
			get
			{
				string name = User.Current.Datenbankverbindung.gettext(
					"SELECT CONCAT(aVName,' ',aName) FROM User WHERE UserID=@id", new Parameter("id", userID));
				return (name ?? "").Trim();
			}
		}
	}
}
