using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The record is locked by another user, so it cannot be edited now.
	/// </summary>
	public class EditmodeFailedException : ApplicationException
	{
		public readonly int UserID;

		public EditmodeFailedException(string tabelle, int id, int userID)
			: base(Fenvito.Globalization.Sprachtools.Translate("Der Datensatz {0} in {1} wird von einem anderen Benutzer bearbeitet.", id, tabelle))
		{
			UserID = userID;
		}

		/// <summary>The user who holds the lock.</summary>
		public Benutzerverwaltung.User User
		{
			get { return new Benutzerverwaltung.User(Benutzerverwaltung.User.Current.Datenbankverbindung, UserID); }
		}
	}
}
