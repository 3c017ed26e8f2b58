using System;
using System.Collections;
using System.IO;
using System.Text;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Import
{
	/// <summary>
	/// Base of the imports from the transfer files of the old FiBu program. The structure file
	/// (Struk) names the fields of a record, one name a line, in their order; the transfer file
	/// holds one record a line, its fields separated by ';' (a field may stand in double quotes),
	/// code page 850. list[i, n] is field n of record i. Importieren runs an import: ImportVorbereiten,
	/// then Datenbanktransaktion in one transaction, then AllesSchließen.
	/// </summary>
	public class BasisImport
	{
		protected User user;
		protected DB_Connection dbConn;
		protected string MDNr;
		protected string Transferdatei;
		protected string Struk;
		protected string Zuordnungsdatei;
		protected string[] Tabellennamen;
		protected string[,] list;
		protected int anzdatensaetze;
		protected Statusdialog stat;
		protected ErrorLog error;
		/// <summary>Field name → position, from the structure file.</summary>
		protected Hashtable felder = new Hashtable();
		private readonly Hashtable zuordnungen = new Hashtable();

		/// <summary>Mapping files by their short name (Zuordnung).</summary>
		private static readonly Hashtable zuordnungsdateien = new Hashtable
		{
			{ "SM", "Steuerschlüssel" },
			{ "HS", "HilfsSteuerschlüssel" },
			{ "S", "Sachkontenstamm" },
			{ "KU", "Kundenstamm" },
			{ "L", "Kreditorenstamm" }
		};

		public BasisImport(User user, string mdnr)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			MDNr = mdnr;
		}

		public BasisImport(User user, string mdnr, string transferdatei, string struk)
			: this(user, mdnr)
		{
			Transferdatei = transferdatei;
			Struk = struk;
			if (struk != null)
				Hashtabelleanlegen();
		}

		public BasisImport(User user, string transferdatei, string zuordnung, string struk, string mandant, string[] tabellennamen)
			: this(user, mandant, transferdatei, struk)
		{
			Zuordnungsdatei = zuordnung;
			Tabellennamen = tabellennamen;
		}

		/// <summary>Runs the import.</summary>
		public void Importieren()
		{
			ImportVorbereiten();
			dbConn.BeginTransaction();
			Datenbanktransaktion();
			dbConn.Commit();
			AllesSchließen();
		}

		protected virtual void ImportVorbereiten()
		{
			Transferdateilesen();
		}

		protected virtual void Datenbanktransaktion()
		{
		}

		public virtual void AllesSchließen()
		{
		}

		/// <summary>Reads the field names of the structure file.</summary>
		protected void Hashtabelleanlegen()
		{
			felder = new Hashtable();
			string[] namen = File.ReadAllLines(Struk, Encoding.GetEncoding(850));
			for (int i = 0; i < namen.Length; i++)
				if (namen[i].Trim() != "" && !felder.ContainsKey(namen[i].Trim()))
					felder.Add(namen[i].Trim(), i);
		}

		/// <summary>Reads the records of the transfer file into list.</summary>
		protected void Transferdateilesen()
		{
			ArrayList saetze = new ArrayList();
			int spalten = felder.Count;
			foreach (string zeile in File.ReadAllLines(Transferdatei, Encoding.GetEncoding(850)))
			{
				if (zeile.Trim() == "")
					continue;
				string[] f = zeile.Split(';');
				for (int i = 0; i < f.Length; i++)
				{
					f[i] = f[i].Trim();
					if (f[i].Length >= 2 && f[i][0] == '"' && f[i][f[i].Length - 1] == '"')
						f[i] = f[i].Substring(1, f[i].Length - 2);
				}
				spalten = Math.Max(spalten, f.Length);
				saetze.Add(f);
			}
			anzdatensaetze = saetze.Count;
			list = new string[anzdatensaetze, spalten];
			for (int i = 0; i < anzdatensaetze; i++)
			{
				string[] f = (string[])saetze[i];
				for (int j = 0; j < spalten; j++)
					list[i, j] = j < f.Length ? f[j] : "";
			}
		}

		/// <summary>
		/// The new ID of an old record from the mapping file of the short name art ("NULL" when the
		/// file does not hold the old key). Each file is read once.
		/// </summary>
		protected Info Zuordnung(string art, string altID)
		{
			SortedList ids = (SortedList)zuordnungen[art];
			if (ids == null)
			{
				string name = (string)zuordnungsdateien[art];
				if (name == null)
					throw new ArgumentException("Unbekannte Zuordnung " + art);
				ids = new SortedList();
				IdZuordnung z = new IdZuordnung(MDNr, name, false);
				if (File.Exists(IdZuordnung.Verzeichnis + name + "_" + MDNr + ".txt"))
				{
					z.Lesen_();
					z.LesenSchließen();
					ids = z.id;
				}
				zuordnungen[art] = ids;
			}
			object i = ids[altID.ToUpper()];
			if (i == null)
			{
				Info leer = new Info();
				leer.neuID = "NULL";
				leer.Text = "";
				return leer;
			}
			return (Info)i;
		}

		/// <summary>The highest value of a key column, 0 for an empty table.</summary>
		protected int GetMaxID(string tabelle, string spalte)
		{
			return Convert.ToInt32(dbConn.gettext("SELECT IFNULL(MAX(" + spalte + "),0) FROM " + tabelle));
		}

		/// <summary>Appends the fields of record zeile from field start on as quoted SQL values.</summary>
		protected StringBuilder FieldContentsAppend(StringBuilder sb, int start, int zeile)
		{
			for (int j = start; j < list.GetLength(1); j++)
			{
				if (j > start)
					sb.Append(',');
				sb.Append('\'').Append(list[zeile, j].Replace("\\", "\\\\").Replace("'", "''")).Append('\'');
			}
			return sb;
		}
	}
}
