using System;
using WindowsControlLibrary;

namespace Benutzerverwaltung
{
	/// <summary>A user's own settings.</summary>
	public class UserKonfig
	{
		private readonly DB_Connection dbc;
		private readonly int userID;

		public UserKonfig(DB_Connection dbc, int userID)
		{
			this.dbc = dbc;
			this.userID = userID;
		}

		/// <summary>The language the user works in: the tenant's language (table Mandant).</summary>
		public int SpracheID
		{
			get { return User.Current != null && User.Current.Mandant != null ? User.Current.Mandant.SprachID : 0; }
		}

		/// <summary>Background colour (ARGB) of fields that can't be changed.</summary>
		public int ProtectedColor
		{
			get { return System.Drawing.SystemColors.Control.ToArgb(); }
		}

		/// <summary>The user's custom colours of the colour dialog (ARGB values; table Benutzereinstellung).</summary>
		public int[] Farbsatz
		{
			get
			{
				string s = dbc.gettext("SELECT aWert FROM Benutzereinstellung WHERE UserID=@id AND aKlasse=@klasse AND aName='Farbsatz'",
					new Parameter("id", userID), new Parameter("klasse", typeof(UserKonfig).FullName));
				if (String.IsNullOrEmpty(s)) return new int[0];
				return Array.ConvertAll(s.Split(','), Int32.Parse);
			}
			set
			{
				dbc.nonquery("REPLACE INTO Benutzereinstellung (UserID,aKlasse,aName,aWert) VALUES (@id,@klasse,'Farbsatz',@wert)",
					new Parameter("id", userID), new Parameter("klasse", typeof(UserKonfig).FullName),
					new Parameter("wert", String.Join(",", Array.ConvertAll(value ?? new int[0], i => i.ToString()))));
			}
		}
	}
}
