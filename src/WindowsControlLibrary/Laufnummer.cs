using System;
using System.Collections.Generic;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>A running number of the tenant (table laufendenummern): its name and current value.</summary>
	public class Laufnummer
	{
		private readonly string bez;
		private readonly int kategorie;
		private readonly int nummernindex;
		private string wert;

		private Laufnummer(string bez, string wert, int kategorie, int nummernindex)
		{
			this.bez = bez;
			this.wert = wert;
			this.kategorie = kategorie;
			this.nummernindex = nummernindex;
		}

		public string Bezeichnung { get { return bez; } }

		public string Wert
		{
			get { return wert; }
			set { wert = value; }
		}

		/// <summary>All running numbers of the logged-in user's tenant.</summary>
		public static Laufnummer[] GetAll()
		{
			List<Laufnummer> list = new List<Laufnummer>();
			using (DataReaderEx rs = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aBez, aWert, eKategorie, Nummernindex FROM laufendenummern ORDER BY eKategorie, Nummernindex"))
				while (rs.Read())
					list.Add(new Laufnummer(rs.GetString(0), rs.GetString(1), rs.GetInt32(2), rs.GetInt32(3)));
			return list.ToArray();
		}

		public void Save()
		{
			User.Current.Datenbankverbindung.nonquery("UPDATE laufendenummern SET aWert=@wert WHERE eKategorie=@kat AND Nummernindex=@idx",
				new Parameter("wert", wert), new Parameter("kat", kategorie), new Parameter("idx", nummernindex));
		}

		/// <summary>
		/// The next running number of records: one above the highest number already in the
		/// table's number column ("1" in an empty table).
		/// </summary>
		public static string GetLaufendeNummer(string name, Fenvito.Dal.Schema.Table tabelle, Fenvito.Dal.Schema.Column spalte)
		{
			long max = 0;
			foreach (object w in User.Current.Datenbankverbindung.getSingleColumn("SELECT " + spalte.ColumnName + " FROM " + tabelle.TableName))
			{
				long n;
				if (w != null && long.TryParse(w.ToString().Trim(), out n) && n > max)
					max = n;
			}
			return (max + 1).ToString();
		}

		/// <summary>The number is taken by the record saved with it (numbers are counted from the rows).</summary>
		public static void SetNummer(string nummer, string name)
		{
		}

		/// <summary>The number is free again once its record's row is gone.</summary>
		public static void LöscheNummer(string name, int nummer)
		{
		}
	}
}
