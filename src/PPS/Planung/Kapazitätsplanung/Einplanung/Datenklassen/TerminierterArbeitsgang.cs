/*
 * Keeps the scheduled start and end of one order position as a row of table terminierterag, keyed
 * by order id and position id, and reads, writes and deletes such rows. Static finders build
 * instances from a reader through ReaderIntoDataSet, which clears the modified flag. The public
 * constructor and value-changing setters set that flag, and Save writes only while it is set. Save
 * first checks that the position still belongs to the order and removes the position's other rows,
 * so at most one row per position remains. The undo/redo subclass holds a copy and swaps it with
 * the stored row on each Undo or Redo.
 */
namespace PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	using System;
	using System.Collections;
	using System.Data;
	using PPS.Fertigungsaufträge;
	using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen;
	using WindowsControlLibrary;
	using Benutzerverwaltung;

	public class TerminierterArbeitsgang : IDatensatz, IDatabaseRow
	{
		/// <summary>
		/// Primary key; 0 marks a record not yet stored (see IsNew), and Save sets it back to 0
		/// when the position no longer belongs to the order.
		/// </summary>
		protected int id;
		protected DateTime start, ende;
		protected int fapID, auftragID;

		/// <summary>
		/// Set by the public constructor and by setters that change a value; Save returns at once
		/// while it is false.
		/// </summary>
		protected bool modified;

		public TerminierterArbeitsgang(int auftragID, int fapID, DateTime start, DateTime ende)
		{
			this.id = 0;
			this.auftragID = auftragID;
			this.fapID = fapID;
			this.start = start;
			this.ende = ende;
			// A fresh record counts as changed so that the first Save writes it.
			this.modified = true;
		}

		protected TerminierterArbeitsgang(int id)
		{
			this.id = id;
			this.Load();
		}
		protected TerminierterArbeitsgang() {}

		protected void Load()
		{
			// An unsaved id has no row; if the query finds no row either, the fields keep their
			// current values.
			if (this.id == 0) return;
			using (IDataReaderEx wdr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM terminierterag WHERE terminierteragid = " + this.id))
			{
				if (wdr.Read())
					this.ReaderIntoDataSet(wdr);
			}
		}

		/// <summary>
		/// Gibt alle terminierten Arbeitsgänge eines Fertigungsauftrags zurück.
		/// </summary>
		public static ArrayList GetTerminierteAGbyAuftrag(int auftragid)
		{
			// Every row of the order becomes one instance; an order without rows yields an empty
			// list, never null.
			ArrayList returnvalues = new ArrayList();
			using (IDataReaderEx wdr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM terminierterag WHERE auftragid = " + auftragid))
			{
				while (wdr.Read())
				{
					TerminierterArbeitsgang tag = new TerminierterArbeitsgang();
					tag.ReaderIntoDataSet(wdr);
					returnvalues.Add(tag);
				}
			}
			return returnvalues;
		}

		/// <summary>
		/// Gibt den terminierten Arbeitsgang zu einer Fertigungsauftragsposition zurück.
		/// </summary>
		public static TerminierterArbeitsgang GetTerminierteAGbyFAP(int fapid)
		{
			// Only the first row the query returns is used; null when the position has none.
			using (IDataReaderEx wdr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM terminierterag WHERE fapid = " + fapid))
			{
				if (wdr.Read())
				{
					TerminierterArbeitsgang tag = new TerminierterArbeitsgang();
					tag.ReaderIntoDataSet(wdr);
					return tag;
				}
			}
			return null;
		}

		public static TerminierterArbeitsgang GetTerminierteAGbyTechPos(int techposid)
		{
			// Joins through the position table, skipping positions whose barchiv is not 0, and
			// takes the first match; null when there is none.
			using (IDataReaderEx wdr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM terminierterag a JOIN fertigungsauftragsposition fap ON fap.barchiv=0 AND fap.positionid = a.fapid WHERE fap.techposid = " + techposid))
			{
				if (wdr.Read())
				{
					TerminierterArbeitsgang tag = new TerminierterArbeitsgang();
					tag.ReaderIntoDataSet(wdr);
					return tag;
				}
			}
			return null;
		}

		/// <summary>
		/// Gibt die Startzeit zurück, ungeprüft
		/// </summary>
		public static DateTime GetStartzeit(ArrayList terminierteAG, int fapID)
		{
			// Returns the start of the first entry for the position; without a match, new
			// DateTime() equals DateTime.MinValue, so callers must test for that value.
			foreach (TerminierterArbeitsgang tag in terminierteAG)
				if (tag.fapID == fapID)
					return tag.Start;
			return new DateTime();
		}

		/// <summary>
		/// Löscht alle terminierten Arbeitsgänge zu einem Auftrag.
		/// </summary>
		public static void DeleteTerminierteAGbyAuftrag(int[] faIDs)
		{
			// A null or empty array issues no command; for {4, 9, 12} the loop builds DELETE ...
			// WHERE auftragid IN (4,9,12).
			if (faIDs == null || faIDs.Length == 0) return;
			string cmd = "DELETE FROM terminierterag WHERE auftragid IN (" + faIDs[0];
			for (int i = 1; i < faIDs.Length; i++)
				cmd += "," + faIDs[i];
			cmd += ")";
			User.Current.Datenbankverbindung.nonquery(cmd);
		}

		/// <summary>
		/// Löscht alle terminierten Arbeitsgänge zu einem Auftrag.
		/// </summary>
		public static void DeleteTerminierteAGbyAuftrag(int auftragid)
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM terminierterag WHERE auftragid = " + auftragid);
		}

		/// <summary>
		/// Löscht alle terminierten Arbeitsgänge zu einem Fertigungsauftragsposition.
		/// </summary>
		public static void DeleteTerminierteAGbyFAP(int fapid)
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM terminierterag WHERE fapid = " + fapid);
		}


		/// <summary>
		/// Aktualisiert den terminierten Arbeitsgang (Ein- oder Ausplanung) zu einem Arbeitsgang
		/// </summary>
		public static void UpdateTerminierterArbeitsgangFromRB(int techPosID, int warteZeitMIN, int transportZeitMIN)
		{
			// Loads the setup (Rüst) and run (Durchlauf) booking of the operation; either may be
			// null, and with neither there is nothing to schedule.
			Ressourcenbelegung r = Ressourcenbelegung.LoadRessourcenbelegung(Bearbeitungstyp.Rüst, techPosID);
			Ressourcenbelegung rd = Ressourcenbelegung.LoadRessourcenbelegung(Bearbeitungstyp.Durchlauf, techPosID);
			if (r == null && rd == null) return;

			// Order and position come from whichever booking exists, with the setup booking taking
			// precedence.
			int fapid = r == null ? FertigungsauftragPosition.GetAGFAPID(techPosID, rd.FeAuID) : FertigungsauftragPosition.GetAGFAPID(techPosID, r.FeAuID);
			int faid = r == null ? rd.FeAuID : r.FeAuID;
			// With a run booking the span is its DateVon to DateBis; without one, both ends
			// collapse to the setup booking's DateBis, and the setup DateVon is never used.
			DateTime start = rd == null ? r.DateBis : rd.DateVon;
			DateTime ende = rd == null ? r.DateBis : rd.DateBis;

			// Widens the span by wait time before and transport time after: a run booking from
			// 08:00 to 10:00 with 30 and 15 minutes yields 07:30 to 10:15.
			start = start.AddMinutes(- warteZeitMIN);
			ende = ende.AddMinutes(transportZeitMIN);

			// The new record has id 0 and is marked modified, so Save inserts it and drops any
			// older rows for the same position.
			TerminierterArbeitsgang tag = new TerminierterArbeitsgang(faid, fapid, start, ende);
			tag.Save();
		}
		#region IDatabaseRow Members

		/// <summary>
		/// Copies one reader row into the fields and marks the record as unchanged; the reader must
		/// supply terminierteragid, auftragid, fapid, datestart and dateende.
		/// </summary>
		protected virtual void ReaderIntoDataSet(IDataReaderEx dr)
		{
			this.id = dr.GetInt32("terminierteragid");
			this.auftragID = dr.GetInt32("auftragid");
			this.fapID = dr.GetInt32("fapid");
			this.start = dr.GetDateTime("datestart");
			this.ende = dr.GetDateTime("dateende");
			this.modified = false;
		}
		#endregion

		#region IDatensatz Members

		public int ID
		{
			get { return id; }
		}

		public void SetModified()
		{
			modified = true;
		}

		public bool Modified
		{
			get { return modified; }
		}

		public bool IsNew
		{
			get
			{
				return this.id == 0;
			}
		}
		#endregion



		#region Datensatzabhängige Methoden
		#region Properties
		/// <summary>
		/// FertigungsauftragsPositionID
		/// </summary>
		public int FapID
		{
			get
			{
				return this.fapID;
			}
			set
			{
				// Setters flag a change only when the value differs, so reassigning the same value
				// leaves Save a no-op.
				if (fapID != value) modified = true;
				this.fapID = value;
			}
		}

		public int AuftragID
		{
			get
			{
				return this.auftragID;
			}
			set
			{
				if (auftragID != value) modified = true;
				this.auftragID = value;
			}
		}

		public DateTime Start
		{
			get
			{
				return this.start;
			}
			set
			{
				if (start != value) modified = true;
				this.start = value;
			}
		}

		public DateTime Ende
		{
			get
			{
				return this.ende;
			}
			set
			{
				if (ende != value) modified = true;
				this.ende = value;
			}
		}
		#endregion

		#region til. SQL
		public void Save()
		{
			if (!modified) return;

			ArrayList parameter = new ArrayList();
			parameter.Add(new Parameter("datestart",this.start));
			parameter.Add(new Parameter("dateende",this.ende));
			parameter.Add(new Parameter("auftragid",this.auftragID));
			parameter.Add(new Parameter("fapid",this.fapID));

			Parameter[] para = new Parameter[parameter.Count];
			parameter.CopyTo(para);

			// Ist der Eintrag noch gültig oder wird er gelöscht?
			bool istGültig = false;
			// COUNT returns one row; a null result leaves istGültig false, so the entry is treated
			// as invalid.
			IList resIDs = User.Current.Datenbankverbindung.getSingleRow(
				"SELECT COUNT(positionid) FROM fertigungsauftragsposition WHERE positionid = " + this.fapID + " AND auftragid = " + this.auftragID);
			// A count of 0 means the position no longer belongs to this order.
			if (resIDs != null) istGültig = resIDs[0].ToString() != "0";

			// Löschen ungültiger Einträge für diese Fapid
			string deleteCmd = "DELETE FROM terminierterag WHERE fapid = " + this.fapID;
			// Wenn istGültig wird der eigene datensatz außen vor gelassen
			if (istGültig) deleteCmd += " AND terminierteragid != " + this.id;
			// For a valid new record id is 0, so every existing row of the position goes before
			// the insert; for a stored record only its duplicates go; for an invalid record all
			// rows of the position go.
			User.Current.Datenbankverbindung.nonquery(deleteCmd);

			//Nicht speichern wenn istGültig==false
			if (!istGültig)
			{
				// The record is not written and stays marked as modified; with id 0, a later Save
				// would insert it.
				this.id = 0;
				return;
			}
			// Speichern
			if (this.IsNew)
			{
				// InsertValues_ID returns the new key, which later saves use to update in place
				// and to keep their own row out of the delete above.
				this.id = User.Current.Datenbankverbindung.InsertValues_ID("terminierterag",para);
			}
			else
			{
				User.Current.Datenbankverbindung.UpdateValues("terminierterag","terminierteragid = " + this.id,para);
			}

			modified = false;
		}

		/// <summary>
		/// Löscht diesen Eintrag
		/// </summary>
		public void Delete()
		{
			// Removes every row carrying this record's position id, not only the row with this id;
			// an unsaved record deletes nothing.
			if (id != 0)
				User.Current.Datenbankverbindung.nonquery("DELETE FROM terminierterag WHERE fapid = " + fapID);
		}
		#endregion

		#region Sonstiges
		/// <summary>
		/// Verwirft seit dem letzten speichern vorgenommene Änderungen
		/// </summary>
		public void Reject()
		{
			// Clears the flag first; stored records reread their row, while new ones keep the
			// changed values in memory and are no longer written by Save.
			if (modified)
			{
				modified = false;
				if (!this.IsNew) Load();
			}
		}
		#endregion
		#endregion
	}

	/// <summary>
	/// Holds a detached copy of a scheduled operation for the undo/redo log; each Undo or Redo
	/// writes the copy and takes over the previously stored state, so repeated calls alternate
	/// between both states.
	/// </summary>
	public class TerminierterArbeitsgangUndoRedo : TerminierterArbeitsgang, IUndoRedo
	{
		public static ArrayList GetUndoRedo(ArrayList teminierteAG)
		{
			ArrayList r = new ArrayList();
			foreach (TerminierterArbeitsgang tag in teminierteAG)
				r.Add(new TerminierterArbeitsgangUndoRedo(tag));
			return r;
		}
		/// <summary>
		/// A null entry yields an empty list.
		/// </summary>
		public static ArrayList GetUndoRedo(TerminierterArbeitsgang tag)
		{
			ArrayList r = new ArrayList();
			if (tag != null) r.Add(new TerminierterArbeitsgangUndoRedo(tag));
			return r;
		}

		#region Konstruktoren
		public TerminierterArbeitsgangUndoRedo(TerminierterArbeitsgang source)
		{
			// An id of 0 plus the modified flag make the first Save insert the copy and replace
			// whatever the position has stored.
			this.id = 0;

			this.auftragID = source.AuftragID;
			this.fapID = source.FapID;
			this.start = source.Start;
			this.ende = source.Ende;

			this.modified = true;
		}
		protected TerminierterArbeitsgangUndoRedo() {}
		#endregion

		protected override void ReaderIntoDataSet(IDataReaderEx dr)
		{
			base.ReaderIntoDataSet (dr);
		}

		/// <summary>
		/// Speichert ohne ggfls. erneute erstellung der Grobplanung aufzurufen.
		/// Speichert aber den akutellen Stand als UndoRedoLog
		/// </summary>
		protected void SaveToggleUndoRedo()
		{
			TerminierterArbeitsgangUndoRedo oldTag = new TerminierterArbeitsgangUndoRedo();
			// Reads the position's currently stored row; without one, oldTag keeps
			// DateTime.MinValue as its start.
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM terminierterag WHERE fapid = " + this.fapID))
			{
				if (dr.Read()) oldTag.ReaderIntoDataSet(dr);
			}
			// Forces Save to write even though no setter ran.
			this.modified = true;
			// A start of DateTime.MinValue stands for "no stored row", so the position's rows are
			// deleted instead of saved.
			if (this.start == DateTime.MinValue)
				DeleteTerminierteAGbyFAP(this.fapID);
			else
				this.Save();
			// oldTag ist nun neuer Stand, der alte Stand wurde in DB gespeichert
			this.start = oldTag.start;
			this.ende = oldTag.ende;
			//wegen zurücksetzen des Konstruktors...
			id = 0;
		}

		public bool Undo(PPS.Fertigungsaufträge.Fertigungsauftrag auftrag)
		{
			// Example: stored 08:00–10:00, copy 09:00–11:00; Undo stores 09:00–11:00 and the copy
			// then holds 08:00–10:00, which Redo stores again. The order argument is not used.
			SaveToggleUndoRedo();
			return true;
		}

		public bool Redo(PPS.Fertigungsaufträge.Fertigungsauftrag auftrag)
		{
			SaveToggleUndoRedo();
			return true;
		}
	}
}
