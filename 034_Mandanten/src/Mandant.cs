using System;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Mandanten
{
	/// <summary>
	/// The tenant a user is logged in to: its database and its company record (table mandant).
	/// </summary>
	public class Mandant : I_Mandant
	{
		private readonly string datenbank;
		private readonly bool offline;
		private readonly int währungID;
		private readonly int sprachID;
		private readonly Anschrift anschrift = new Anschrift();

		public Mandant(DB_Connection dbc)
		{
			datenbank = dbc.Database;
			IList row = dbc.getSingleRow("SELECT bOffline, SprachID FROM mandant");
			offline = row != null && Convert.ToBoolean(row[0]);
			währungID = DB_Connection.DBToInt(dbc.gettext("SELECT WaehrungID FROM mandant"));
			sprachID = row == null ? 0 : Convert.ToInt32(row[1]);
			anschrift.BundID = DB_Connection.DBToInt(dbc.gettext("SELECT BundID FROM mandant"));
		}

		public string Datenbank { get { return datenbank; } }

		/// <summary>The tenant's own currency (key of waehrung).</summary>
		public int WährungID { get { return währungID; } }

		/// <summary>The tenant works on a local copy, without the licence server.</summary>
		public bool MandantOffline { get { return offline; } }

		/// <summary>The tenant's language (Sprache.glSprachID) for texts kept in several languages.</summary>
		public int SprachID { get { return sprachID; } }

		/// <summary>The tenant's company address.</summary>
		public Anschrift Anschrift { get { return anschrift; } }
	}
}
