using System;
using WindowsControlLibrary;

namespace Benutzerverwaltung
{
	/// <summary>A user's own settings, one row of table UserKonfig per user.</summary>
	public class UserKonfig
	{
		private readonly DB_Connection dbc;
		private readonly int userID;

		public UserKonfig(DB_Connection dbc, int userID)
		{
			this.dbc = dbc;
			this.userID = userID;
		}

		/// <summary>The user's custom colours of the colour dialog (ARGB values, kept comma-separated).</summary>
		public int[] Farbsatz
		{
			get
			{
				string s = dbc.gettext("SELECT aFarbsatz FROM UserKonfig WHERE UserID=@id", new Parameter("id", userID));
				if (String.IsNullOrEmpty(s)) return new int[0];
				return Array.ConvertAll(s.Split(','), Int32.Parse);
			}
			set
			{
				string s = String.Join(",", Array.ConvertAll(value ?? new int[0], i => i.ToString()));
				if (dbc.nonquery("UPDATE UserKonfig SET aFarbsatz=@f WHERE UserID=@id", new Parameter("f", s), new Parameter("id", userID)) == 0
					&& dbc.gettext("SELECT UserID FROM UserKonfig WHERE UserID=@id", new Parameter("id", userID)) == null)
					dbc.InsertValues("UserKonfig", new Parameter("UserID", userID), new Parameter("aFarbsatz", s));
			}
		}
	}
}
