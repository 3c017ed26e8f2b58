using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace Benutzerimport.Base
{
	/// <summary>
	/// Base of the import classes: reads the transfer file of the profile's current script
	/// (encoding, start line, delimiter, text qualifier, trimming as the script says), hands each
	/// record's mapped fields to the subclass, which collects them in its DataSet, and then saves
	/// them all at once through the subclass's import routine. Delimiter and qualifier are stored
	/// in the script as character codes, -1 meaning none.
	/// </summary>
	public abstract class Basis
	{
		protected Profil profil;
		private bool protokollieren;
		/// <summary>The table the overload below fills (null where a subclass fills its own).</summary>
		private DataTable tabelle;

		protected Basis(Profil profil, bool protokollieren)
		{
			this.profil = profil;
			this.protokollieren = protokollieren;
		}

		/// <summary>The bill of materials catalogue BOM positions go into (null: the lists the records name).</summary>
		public StücklistenModul.Stückliste Stückliste { get; set; }

		/// <summary>Puts one record (a list of FeldinhaltUndIndex) into the subclass's DataSet.</summary>
		public abstract void DatensatzAnDataTableÜbergeben(ArrayList datensatz);

		/// <summary>Imports the collected records; returns the name of the import's error log.</summary>
		public abstract string Save();

		/// <summary>Discards the collected records.</summary>
		public abstract bool Delete();

		/// <summary>
		/// Fills the row from the record, each field into the column at its target index (fields
		/// beyond the table's columns and empty fields are skipped), and adds it to the table.
		/// </summary>
		public void DatensatzAnDataTableÜbergeben(ArrayList datensatz, DataRow row, DataTable table)
		{
			tabelle = table;
			foreach (FeldinhaltUndIndex feld in datensatz)
			{
				if (feld.ZielIndex < 0 || feld.ZielIndex >= table.Columns.Count || feld.FeldInhalt == null || feld.FeldInhalt.Trim() == "")
					continue;
				Type typ = table.Columns[feld.ZielIndex].DataType;
				if (typ == typeof(decimal))
					row[feld.ZielIndex] = Decimal.Parse(feld.FeldInhalt.Trim().Replace('.', ','), CultureInfo.GetCultureInfo("de-DE"));
				else if (typ == typeof(int))
					row[feld.ZielIndex] = Decimal.ToInt32(Math.Round(Decimal.Parse(feld.FeldInhalt.Trim().Replace('.', ','), CultureInfo.GetCultureInfo("de-DE")), MidpointRounding.AwayFromZero));
				else
					row[feld.ZielIndex] = feld.FeldInhalt;
			}
			table.Rows.Add(row);
		}

		/// <summary>
		/// Imports the transfer file of the profile's current script: every line from the start
		/// line on is one record; a record that can't be taken or that the import refuses counts as
		/// an error, the others as stored. Returns the name of the import's error log.
		/// </summary>
		public string Importieren()
		{
			ImportSkript skript = profil.AktuellesSkript;
			if (protokollieren)
				profil.LogEintragAnlegen();

			string[] zeilen = File.ReadAllLines(skript.TransferdateiPfad, Kodierung(skript.Codierung));
			for (int i = Math.Max(skript.Startindex, 0); i < zeilen.Length; i++)
			{
				if (zeilen[i].Trim() == "")
					continue;
				ArrayList felder = Zerlegen(zeilen[i], skript);
				ArrayList datensatz = new ArrayList();
				foreach (FeldZuordnung zuordnung in skript.Feldzuordnung)
				{
					if (!zuordnung.ZumLöschenMarkiert && zuordnung.Quellfeldindex >= 0 && zuordnung.Quellfeldindex < felder.Count)
						datensatz.Add(new FeldinhaltUndIndex((string)felder[zuordnung.Quellfeldindex], zuordnung.Zielfeldindex));
				}
				try
				{
					DatensatzAnDataTableÜbergeben(datensatz);
					profil.AnzahlErfolgreich++;
				}
				catch (Exception)
				{
					profil.AnzahlFehler++;
				}
			}

			// The imports remove a record's row once they have stored or refused it, and roll its
			// transaction back when they refuse it: a removed row whose turn rolled back was refused,
			// however many lines it wrote; lines about a stored one are notes. Lines written outside a
			// removal seen here (imports that keep their rows or fill a table of their own) are one
			// refused record each, except those written in a transaction that then committed: notes.
			WindowsControlLibrary.DB_Connection db = Benutzerverwaltung.User.Current.Datenbankverbindung;
			int geschrieben = Import.ImportFactorys.Fehlerdatei.Zeilen, begonnen = geschrieben, hinweise = 0, zurück = db.Rollbacks, abgelehnt = 0;
			DataRowChangeEventHandler erledigt = delegate { if (db.Rollbacks > zurück) abgelehnt++; begonnen = geschrieben = Import.ImportFactorys.Fehlerdatei.Zeilen; hinweise = 0; zurück = db.Rollbacks; };
			EventHandler grenze = delegate { if (db.InTransaction) begonnen = Import.ImportFactorys.Fehlerdatei.Zeilen; else hinweise += Import.ImportFactorys.Fehlerdatei.Zeilen - begonnen; };
			if (tabelle != null)
				tabelle.RowDeleted += erledigt;
			db.Transaktionsgrenze += grenze;
			string log = Save();
			db.Transaktionsgrenze -= grenze;
			if (tabelle != null)
				tabelle.RowDeleted -= erledigt;
			abgelehnt += Import.ImportFactorys.Fehlerdatei.Zeilen - geschrieben - hinweise;
			profil.AnzahlFehler += abgelehnt;
			profil.AnzahlErfolgreich -= abgelehnt;
			Delete();
			if (protokollieren)
			{
				profil.LogEintragHinzu();
				profil.LogSchreiben();
			}
			return log;
		}

		/// <summary>Splits a line at the script's delimiter; a field wrapped in the qualifier may contain it.</summary>
		public static ArrayList Zerlegen(string zeile, ImportSkript skript)
		{
			ArrayList felder = new ArrayList();
			char trenner = (char)skript.Trennzeichen;
			bool mitQualifier = skript.Zusatztrennzeichen >= 0;
			char qualifier = (char)skript.Zusatztrennzeichen;
			StringBuilder feld = new StringBuilder();
			bool inQualifier = false;
			foreach (char c in zeile)
			{
				if (mitQualifier && c == qualifier)
					inQualifier = !inQualifier;
				else if (c == trenner && !inQualifier)
				{
					felder.Add(skript.Trimmen ? feld.ToString().Trim() : feld.ToString());
					feld.Length = 0;
				}
				else
					feld.Append(c);
			}
			felder.Add(skript.Trimmen ? feld.ToString().Trim() : feld.ToString());
			return felder;
		}

		private static Encoding Kodierung(Codierung codierung)
		{
			switch (codierung)
			{
				case Codierung.ANSI: return Encoding.GetEncoding(1252);
				case Codierung.ASCII: return Encoding.GetEncoding(850);
				case Codierung.UNICODE: return Encoding.Unicode;
				default: return Encoding.UTF8;
			}
		}
	}
}
