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

		/// <summary>Background colour (ARGB) of fields that can't be changed.</summary>
		public int ProtectedColor
		{
			get { return System.Drawing.SystemColors.Control.ToArgb(); }
		}
	}
}
