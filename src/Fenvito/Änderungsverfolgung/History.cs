using System;
using System.Collections.Generic;
using Benutzerverwaltung;
using Fenvito.Base;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;

namespace Fenvito.Änderungsverfolgung
{
	/// <summary>
	/// The change history of one record: the changes a data class reports (field, old and new
	/// value) while it is edited. Saving the record writes them to table History, each linked to
	/// the record through the entity's mapping table (record key column, history key column).
	/// </summary>
	public class History
	{
		public class Eintrag
		{
			public string Feld;
			public object AlterWert;
			public object NeuerWert;
			public DateTime Zeit;
			public string Benutzer = "";
		}

		private readonly IDatensatz datensatz;
		private readonly EntityParams entityParams;
		private readonly Column datensatzSpalte;
		private readonly Column historySpalte;
		private readonly List<Eintrag> neue = new List<Eintrag>();

		public bool Enabled = true;

		public History(IDatensatz datensatz, EntityParams entityParams, Column datensatzSpalte, Column historySpalte)
		{
			this.datensatz = datensatz;
			this.entityParams = entityParams;
			this.datensatzSpalte = datensatzSpalte;
			this.historySpalte = historySpalte;
		}

		/// <summary>The mapping table, named by the columns (TableColumn) the entity passes.</summary>
		private string Zuordnung
		{
			get { TableColumn c = historySpalte as TableColumn; return (object)c == null ? null : c.Table.TableName; }
		}

		/// <summary>The saved changes of the record, oldest first, then those not saved yet.</summary>
		public IList<Eintrag> Einträge
		{
			get
			{
				List<Eintrag> liste = new List<Eintrag>();
				if (Zuordnung != null && datensatz != null && DatensatzToolkit.IsValidID(datensatz.ID))
					using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
						"SELECT h.aFeld, h.aAlterWert, h.aNeuerWert, h.dateZeit, h.aBenutzer FROM History h JOIN " + Zuordnung + " z ON z." + historySpalte.ColumnName
						+ "=h.HistoryID WHERE z." + datensatzSpalte.ColumnName + "=@id ORDER BY h.HistoryID", new Parameter("id", datensatz.ID)))
					{
						while (rd.Read())
							liste.Add(new Eintrag { Feld = rd.GetNullsafeString("aFeld"), AlterWert = rd.GetNullsafeString("aAlterWert"),
								NeuerWert = rd.GetNullsafeString("aNeuerWert"), Zeit = rd.GetDateTime("dateZeit"), Benutzer = rd.GetNullsafeString("aBenutzer") });
					}
				liste.AddRange(neue);
				return liste;
			}
		}

		private void Notieren(string feld, object alt, object neu)
		{
			neue.Add(new Eintrag { Feld = feld, AlterWert = alt, NeuerWert = neu, Zeit = DateTime.Now,
				Benutzer = User.Current == null ? "" : User.Current.Username });
		}

		/// <summary>Notes a changed value; equal values and a disabled history note nothing.</summary>
		public void OnUpdateValue(string feld, object alterWert, object neuerWert)
		{
			if (!Enabled || Equals(alterWert, neuerWert))
				return;
			Notieren(feld, alterWert, neuerWert);
		}

		public void LogUpdate(string feld, object wert)
		{
			if (Enabled)
				Notieren(feld, null, wert);
		}

		public void LogCreation()
		{
			if (Enabled)
				Notieren(Fenvito.Globalization.Sprachtools.Translate("{0} angelegt", entityParams.EntityBezeichnung), null, null);
		}

		/// <summary>Writes the noted changes with the record.</summary>
		public void Save()
		{
			if (Zuordnung == null || datensatz == null || !DatensatzToolkit.IsValidID(datensatz.ID))
				return;
			DB_Connection db = User.Current.Datenbankverbindung;
			foreach (Eintrag e in neue)
			{
				int id = db.InsertValues_ID("History",
					new Parameter("aEntity", entityParams.EntityBezeichnung),
					new Parameter("aFeld", e.Feld),
					new Parameter("aAlterWert", e.AlterWert == null ? null : e.AlterWert.ToString()),
					new Parameter("aNeuerWert", e.NeuerWert == null ? null : e.NeuerWert.ToString()),
					new Parameter("dateZeit", e.Zeit),
					new Parameter("aBenutzer", e.Benutzer));
				db.InsertValues(Zuordnung, new Parameter(datensatzSpalte.ColumnName, datensatz.ID), new Parameter(historySpalte.ColumnName, id));
			}
			neue.Clear();
		}

		/// <summary>The record is gone: its history goes with it.</summary>
		public void Delete()
		{
			neue.Clear();
			if (Zuordnung == null || datensatz == null)
				return;
			DB_Connection db = User.Current.Datenbankverbindung;
			db.nonquery("DELETE h FROM History h JOIN " + Zuordnung + " z ON z." + historySpalte.ColumnName + "=h.HistoryID WHERE z." + datensatzSpalte.ColumnName + "=@id", new Parameter("id", datensatz.ID));
			db.nonquery("DELETE FROM " + Zuordnung + " WHERE " + datensatzSpalte.ColumnName + "=@id", new Parameter("id", datensatz.ID));
		}

		/// <summary>The saved changes of an entity's records (by its name), newest first.</summary>
		public static IList<Eintrag> Übersicht(string entityBezeichnung)
		{
			List<Eintrag> liste = new List<Eintrag>();
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT aFeld, aAlterWert, aNeuerWert, dateZeit, aBenutzer FROM History WHERE aEntity=@e ORDER BY HistoryID DESC", new Parameter("e", entityBezeichnung)))
			{
				while (rd.Read())
					liste.Add(new Eintrag { Feld = rd.GetNullsafeString("aFeld"), AlterWert = rd.GetNullsafeString("aAlterWert"),
						NeuerWert = rd.GetNullsafeString("aNeuerWert"), Zeit = rd.GetDateTime("dateZeit"), Benutzer = rd.GetNullsafeString("aBenutzer") });
			}
			return liste;
		}
	}
}
