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
		private readonly string firma;
		private readonly string firma1;
		private readonly DB_Connection dbc;
		private int einrichtungsstatus;

		public Mandant(DB_Connection dbc)
		{
			this.dbc = dbc;
			datenbank = dbc.Database;
			IList row = dbc.getSingleRow("SELECT bOffline, aFirma, aFirma1, eEinrichtungsstatus FROM mandant");
			offline = row != null && Convert.ToBoolean(row[0]);
			firma = row == null ? "" : Convert.ToString(row[1]);
			firma1 = row == null ? "" : Convert.ToString(row[2]);
			einrichtungsstatus = row == null ? 0 : Convert.ToInt32(row[3]);
		}

		public string Datenbank { get { return datenbank; } }

		/// <summary>How far the first setup of the tenant has got; 0 when it is done.</summary>
		public int Einrichtungsstatus
		{
			get { return einrichtungsstatus; }
			set { einrichtungsstatus = value; }
		}

		/// <summary>Stores the setup status.</summary>
		public void Save()
		{
			dbc.nonquery("UPDATE mandant SET eEinrichtungsstatus=@s", new Parameter("s", einrichtungsstatus));
		}

		/// <summary>The company's name.</summary>
		public string Firma { get { return firma; } }

		/// <summary>The company's name, second line.</summary>
		public string Firma1 { get { return firma1; } }

		/// <summary>The tenant works on a local copy, without the licence server.</summary>
		public bool MandantOffline { get { return offline; } }
	}
}
