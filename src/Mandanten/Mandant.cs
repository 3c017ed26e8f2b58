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
		private readonly int id;
		private readonly string firma1 = "";
		private readonly string firma2 = "";
		private readonly Anschrift anschrift = new Anschrift();
		private readonly int sprachID;
		private readonly DB_Connection dbc;
		private string fenvitoVersion;
		private readonly int defaultLandID;

		private int einrichtungsstatus;

		/// <summary>How far the first setup of the tenant has got; 0 when it is done (mandant.eEinrichtungsstatus).</summary>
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

		public Mandant(DB_Connection dbc)
		{
			this.dbc = dbc;
			datenbank = dbc.Database;
			IList row = dbc.getSingleRow("SELECT bOffline, SprachID FROM mandant");
			offline = row != null && Convert.ToBoolean(row[0]);
			währungID = DB_Connection.DBToInt(dbc.gettext("SELECT WaehrungID FROM mandant"));
			IList firma = dbc.getSingleRow("SELECT MandantID,aFirma,aFirma2,aStrasse,aPostfach,aPLZ,aOrt FROM mandant");
			if (firma != null)
			{
				id = Convert.ToInt32(firma[0]);
				firma1 = Convert.ToString(firma[1]);
				firma2 = Convert.ToString(firma[2]);
				anschrift.Straße = Convert.ToString(firma[3]);
				anschrift.Postfach = Convert.ToString(firma[4]);
				anschrift.PLZ = Convert.ToString(firma[5]);
				anschrift.Ort = Convert.ToString(firma[6]);
			}
			sprachID = row == null ? 0 : Convert.ToInt32(row[1]);
			anschrift.BundID = DB_Connection.DBToInt(dbc.gettext("SELECT BundID FROM mandant"));
			defaultLandID = DB_Connection.DBToInt(dbc.gettext("SELECT LandID FROM mandant"));
			einrichtungsstatus = DB_Connection.DBToInt(dbc.gettext("SELECT eEinrichtungsstatus FROM mandant"));
		}

		public string Datenbank { get { return datenbank; } }

		/// <summary>The tenant's number (its MandantID).</summary>
		public int MandantNr { get { return id; } }

		/// <summary>The program version the tenant is kept at (tenant list mandanten.mandant); "" where it can't be read.</summary>
		public string FenvitoVersion
		{
			get
			{
				if (fenvitoVersion == null)
				{
					try { fenvitoVersion = dbc.gettext("SELECT aFenvitoVersion FROM mandanten.mandant WHERE aDbName=@db", new Parameter("db", datenbank)) ?? ""; }
					catch (Exception) { fenvitoVersion = ""; }
				}
				return fenvitoVersion;
			}
		}
		/// <summary>The tenant's home country (key of land).</summary>
		public int DefaultLandID { get { return defaultLandID; } }

		public int ID { get { return id; } }

		/// <summary>The tenant's electricity price per kWh (column fpEnergieTarif of its mandant row).</summary>
		public decimal EnergieTarif
		{
			get
			{
				string tarif = dbc.gettext("SELECT fpEnergieTarif FROM mandant LIMIT 1");
				return string.IsNullOrEmpty(tarif) ? 0m : decimal.Parse(tarif);
			}
		}

		/// <summary>The two lines of the company name.</summary>
		public string Firma1 { get { return firma1; } }

		public string Firma2 { get { return firma2; } }

		/// <summary>The company name in one line.</summary>
		public string Firma { get { return (firma1 + " " + firma2).Trim(); } }

		/// <summary>A copy of the tenant's address, for reading: a mask that shows it edits the copy (the fleet window's holder of a new vehicle).</summary>
		public Anschrift Anschrift { get { Anschrift kopie = new Anschrift(); kopie.Übernehmen(anschrift); return kopie; } }

		/// <summary>The federal state of the tenant's address, whose holidays apply.</summary>
		public int DefaultBundID { get { return anschrift.BundID; } }

		/// <summary>The tenant's own currency (key of waehrung).</summary>
		public int WährungID { get { return währungID; } }

		public WährungsModul.Währung Währung { get { return WährungsModul.Währung.GetByID(währungID); } }

		/// <summary>The tenant works on a local copy, without the licence server.</summary>
		public bool MandantOffline { get { return offline; } }

		/// <summary>The tenant's language (Sprache.glSprachID) for texts kept in several languages.</summary>
		public int SprachID { get { return sprachID; } }

		/// <summary>The company's own VAT id (e.g. "DE123456789").</summary>
		public string UST_ID { get { return Feld("aUST_ID"); } }

		/// <summary>The company's tax number at its tax office.</summary>
		public string SteuerNr { get { return Feld("aSteuerNr"); } }

		/// <summary>The number of the company's tax office (Finanzaemter.BUFA_Nr).</summary>
		public int BUFA_Nr { get { return DB_Connection.DBToInt(Feld("BUFA_Nr")); } }

		public string Telefon { get { return Feld("aTelefon"); } }

		/// <summary>The company's short name (printed on the order papers).</summary>
		public string Firmenkurzbez { get { return Feld("aFirmenkurzbez"); } }

		public string Email { get { return Feld("aEmail"); } }

		private string Feld(string spalte)
		{
			return dbc.gettext("SELECT " + spalte + " FROM mandant") ?? "";
		}
	}
}
