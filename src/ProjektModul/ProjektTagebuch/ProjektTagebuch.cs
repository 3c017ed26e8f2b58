using WindowsControlLibrary;
using System;
using System.Collections.Generic;

namespace ProjektModul.ProjektTagebuch
{
	/// <summary>
	/// Zusammenfassung für ProjektTagebuch.
	/// </summary>
	public class ProjektTagebuch : IDatensatz, IDatabaseRow
	{
		/// <summary>
		/// Stays null until Load or AddEintragToTagebuch creates it. Save, GetTagebuchEintragByID
		/// and the update and delete methods rely on it not being null.
		/// </summary>
		List<ProjektTagebuchEintrag> projektTagebuchInhalt;
		private Projekt zugehörigesProjekt;
		private DB_Connection dbConn;
		
		private bool isModified;
		private bool isNew;
		
		/// <summary>
		/// Benötigt das zugehörige Projekt und die Datenbankverbindung
		/// </summary>
		public ProjektTagebuch(Projekt projekt, DB_Connection dbConn)
		{
			this.zugehörigesProjekt = projekt;
			this.dbConn = dbConn;

			// A fresh diary starts with isModified false. Only adding an entry, SetModified or the
			// Modified setter marks it as changed.
			this.isNew = true;
		}
		/// <summary>
		/// Benötigt das zugehörige Projekt, die Datenbankverbindung und ein ProjektTagebuch-Objekt als Kopiervorlage
		/// </summary>
		public ProjektTagebuch(Projekt projekt, DB_Connection dbConn, ProjektTagebuch original)
		{
			try
			{
				this.zugehörigesProjekt = projekt;
				this.dbConn = dbConn;

				this.isNew = true;
				this.isModified = true;

				if (original.projektTagebuchInhalt != null)
				{
					// The entries are copied into a list of its own, so the changes below do not
					// touch the template.
					projektTagebuchInhalt = new List<ProjektTagebuchEintrag>();
					foreach (ProjektTagebuchEintrag ptbeOriginal in original.projektTagebuchInhalt)
					{
						projektTagebuchInhalt.Add(new ProjektTagebuchEintrag(ptbeOriginal.Name, ptbeOriginal.Beschreibung, ptbeOriginal.DateEintrag, ptbeOriginal.TagebuchEintragTypID, ptbeOriginal.UserID));
					}
					
					foreach (ProjektTagebuchEintrag ptbeTeil in projektTagebuchInhalt)
					{
						// User aktualisieren - wichtig, solange Tagebucheinträge inkl Erfasser direkt aus der ptbeDaten-Tabelle gezogen werden
						ptbeTeil.UserID = Benutzerverwaltung.User.Current.UserID;
						ptbeTeil.IsModified = true;
						ptbeTeil.IsNew = true; // wichtig, da ansonsten Datensätze als geändert aber nicht vorhanden deklariert, die zu UPDATEs und somit Fehlern führen würden
					}
				}
			}
			catch
			{
				// Every failure while copying ends up here with one translated message, including
				// a null template.
				throw new Exception(Fenvito.Globalization.Sprachtools.Translate("Es ist ein Fehler beim Kopieren des Tagebuchs aufgetreten"));
			}
		}

		/// <summary>
		/// Speichert das Tagebuch in die Datenbank.
		/// </summary>
		public void Save()
		{
			if(projektTagebuchInhalt == null)
			{
				throw new Exception(Fenvito.Globalization.Sprachtools.Translate("Fehler beim Zugriff auf das Tagebuch."));
			}

			// The lock check runs before a transaction is opened, so a locked project never starts
			// one.
			if(this.zugehörigesProjekt.Sperre == true)
			{
				throw new Exception(Fenvito.Globalization.Sprachtools.Translate("Der Inhalt des Tagebuchs kann nicht verändert werden, da das zugehörige Projekt gesperrt ist."));
			}

			try
			{
				// All inserts and updates run in one transaction. If any entry fails, the rows
				// already written for this save are rolled back.
				dbConn.BeginTransaction();
				string condition = "";
				// Die ProjektTagebuchEinträge
				foreach (ProjektTagebuchEintrag ptbeTeil in projektTagebuchInhalt)
				{
					// Loaded entries that were not changed are skipped. A save with no pending
					// changes writes no rows but still commits.
					if (ptbeTeil.IsNew || ptbeTeil.IsModified)
					{
						if(ptbeTeil.IsNew)
						{
							this.dbConn.InsertValues("ProjektTagebuchEintrag",
							                         new Parameter("ProjektID", zugehörigesProjekt.ID),
							                         new Parameter("aName", ptbeTeil.Name),
							                         new Parameter("aBeschreibung", ptbeTeil.Beschreibung),
							                         new Parameter("dateDatum", ptbeTeil.DateEintrag),
							                         new Parameter("ProjektTagebuchEintragTypID", ptbeTeil.TagebuchEintragTypID),
							                         new Parameter("UserID", ptbeTeil.UserID));
						}
						else
						{
							// The condition holds both the project and the entry ID, so an update
							// can only hit a row of this project.
							condition = "ProjektID = " + zugehörigesProjekt.ID + " and ProjektTagebuchEintragID = " + ptbeTeil.ProjektTagebuchEintragID;
							
							this.dbConn.UpdateValues("ProjektTagebuchEintrag",
							                         condition,
							                         new Parameter("aName", ptbeTeil.Name),
							                         new Parameter("aBeschreibung", ptbeTeil.Beschreibung),
							                         new Parameter("dateDatum", ptbeTeil.DateEintrag),
							                         new Parameter("ProjektTagebuchEintragTypID", ptbeTeil.TagebuchEintragTypID),
							                         new Parameter("UserID", ptbeTeil.UserID));
						}
					}
				}

				dbConn.Commit();
				// The flags are cleared only after the commit: a failed save leaves every entry
				// pending for the next Save, and a saved entry is not inserted a second time.
				foreach (ProjektTagebuchEintrag ptbeTeil in projektTagebuchInhalt)
				{
					ptbeTeil.IsNew = false;
					ptbeTeil.IsModified = false;
				}
				this.isNew = false;
				this.isModified = false;
			}
			catch
			{
				dbConn.Rollback();
				throw new Exception(Fenvito.Globalization.Sprachtools.Translate("Es ist ein Fehler beim Speichervorgang aufgetreten"));
			}
		}

		/// <summary>
		/// Lädt die Daten des Tagebuchs.
		/// </summary>
		public void Load()
		{
			// Zuerst die Einträge laden
			if (this.projektTagebuchInhalt == null)
			{
				this.projektTagebuchInhalt = new List<ProjektTagebuchEintrag>();
			}
			// Load replaces the whole content. Unsaved added or changed entries are dropped here.
			projektTagebuchInhalt.Clear();
			// Entries built from rows carry their database ID and start with IsNew and IsModified
			// false.
			using (IDataReaderEx ptbeReader = this.dbConn.getResultReaderEx("Select * from ProjektTagebuchEintrag where ProjektID=" + this.zugehörigesProjekt.ID))
			{
				while (ptbeReader.Read())
				{
					projektTagebuchInhalt.Add(new ProjektTagebuchEintrag(ptbeReader.GetNullsafeInt("ProjektTagebuchEintragID"),
					ptbeReader.GetNullsafeString("aName"),
					ptbeReader.GetNullsafeString("aBeschreibung"),
					(WindowsControlLibrary.FenvitoDate) ptbeReader.GetDateTime("dateDatum"),
					ptbeReader.GetNullsafeInt("ProjektTagebuchEintragTypID"),
					ptbeReader.GetNullsafeInt("UserID")));
				}
			}
			
			isNew = false;
			isModified = false;
		}

		/// <summary>
		/// Hinzufügen eines neuen Eintrags zum Tagebuch
		/// </summary>
		/// <param name="Name">Der Name des Eintrags</param>
		/// <param name="Beschreibung">Genauere Beschreibung des Eintrags</param>
		/// <param name="Zeit">Der Zeitpunkt, an dem der Eintrag vorgenommen wird</param>
		/// <param name="TagebuchEintragTypID">Typ des Tagebucheintrags</param>
		public void AddEintragToTagebuch(string Name, string Beschreibung, WindowsControlLibrary.FenvitoDate Zeit, int TagebuchEintragTypID)
		{
			// The lock check comes before the list is created, so on a locked project the list is
			// left untouched.
			if(this.zugehörigesProjekt.Sperre)
			{
				throw new Exception(Fenvito.Globalization.Sprachtools.Translate("Der Inhalt des Tagebuchs kann nicht verändert werden, da das zugehörige Projekt gesperrt ist."));
			}
			// Lazy load
			if (this.projektTagebuchInhalt == null) {
				this.projektTagebuchInhalt = new List<ProjektTagebuchEintrag> ();
			}
			
			// The new entry gets the current user as author and keeps ID 0 until the diary is
			// loaded again after saving.
			projektTagebuchInhalt.Add(new ProjektTagebuchEintrag(Name, Beschreibung, Zeit, TagebuchEintragTypID, Benutzerverwaltung.User.Current.UserID));

			this.isModified = true;
		}
		
		/// <summary>
		/// Modifiziert den Datensatz mit der übergebene ID
		/// </summary>
		void UpdateTagebuchEintragByID(int id, ProjektTagebuchEintrag update)
		{
			if (this.zugehörigesProjekt.Sperre == true)
			{
				throw new Exception(Fenvito.Globalization.Sprachtools.Translate("Das dem Tagebuch zugeordnete Projekt ist gesperrt."));
			}
			
			// Entsprechenden TagebuchEinstrag finden
			ProjektTagebuchEintrag ptbeEintrag = this.GetTagebuchEintragByID(id);
			if (ptbeEintrag == null)
			{
				throw new Exception(Fenvito.Globalization.Sprachtools.Translate("Der zu modifizierende Datensatz konnte nicht gefunden werden."));
			}
			
			// In the update object, UserID 0, empty Name or Beschreibung, a null date and type -1
			// all mean "keep the stored value". For example, Name "" with type 3 changes only the
			// type.
			if (update.UserID != 0)
			{
				ptbeEintrag.UserID = update.UserID;
			}
			
			if (update.Name != string.Empty)
			{
				ptbeEintrag.Name = update.Name;
			}
			
			if (update.Beschreibung != string.Empty)
			{
				ptbeEintrag.Beschreibung = update.Beschreibung;
			}
			
			if (update.DateEintrag != null)
			{
				ptbeEintrag.DateEintrag = update.DateEintrag;
			}
			
			if (update.TagebuchEintragTypID != -1)
			{
				ptbeEintrag.TagebuchEintragTypID = update.TagebuchEintragTypID;
			}

			ptbeEintrag.IsModified = true;
			this.isModified = true;
		}

		/// <summary>
		/// Updaten des Tagebucheintrags mit der übergebenen ID
		/// </summary>
		/// <param name="id">ID des zu modifizierenden Tagebucheintrags</param>
		/// <param name="Name">Der Name des modifizierten Eintrags</param>
		/// <param name="Beschreibung">Genauere Beschreibung des modifizierten Eintrags</param>
		/// <param name="Zeit">Der Zeitpunkt, an dem der modifizierte Eintrag vorgenommen wird</param>
		/// <param name="TagebuchEintragTypID">Typ des modifizierten Tagebucheintrags</param>
		public void UpdateTagebuchEintragByID(int id, string Name, string Beschreibung, FenvitoDate Zeit, int TagebuchEintragTypID)
		{
			// The current UserID is passed and is not 0, so this overload always sets the author
			// to the current user.
			this.UpdateTagebuchEintragByID(id, new ProjektTagebuchEintrag (Name, Beschreibung, Zeit, TagebuchEintragTypID, Benutzerverwaltung.User.Current.UserID));
		}

		/// <summary>
		/// Einen Eintrag im Tagebuch löschen, sucht anhand seiner ID nach dem zu löschenden Eintrag
		/// </summary>
		/// <param name="EintragID">ID des zu löschenden Eintrags
		/// </param>
		public bool DeleteTagebuchEintragByID(int EintragID)
		{
			if(zugehörigesProjekt.Sperre == true)
			{
				throw new Exception(Fenvito.Globalization.Sprachtools.Translate("Der Datensatz kann nicht gelöscht werden, da das zugehörige Projekt gesperrt ist."));
			}

			try
			{
				// IDs below 1 are rejected. New entries that are not saved yet have ID 0, so they
				// cannot be deleted through this method.
				if(EintragID < 1)
				{
					throw new Exception(Fenvito.Globalization.Sprachtools.Translate("Der Datensatz kann nicht gelöscht werden, da die ID des Datensatzes ungültig ist."));
				}

				ProjektTagebuchEintrag ptbeEintrag = this.GetTagebuchEintragByID(EintragID);
				if (ptbeEintrag == null)
				{
					throw new Exception(Fenvito.Globalization.Sprachtools.Translate("Der zu löschende Datensatz wurde nicht gefunden."));
				}

				// A FenvitoConstraintException is rolled back and rewrapped, any other failure
				// rolled back and passed on. The checks above throw before any transaction exists.
				// The entry leaves the list only once the row delete is committed.
				this.dbConn.BeginTransaction();

				this.dbConn.DeleteRow("ProjektTagebuchEintrag", "ProjektTagebuchEintragID=" + EintragID);

				this.dbConn.Commit();
				this.projektTagebuchInhalt.Remove(ptbeEintrag);
				return true;
			}
			catch(FenvitoConstraintException)
			{
				this.dbConn.Rollback();
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Beim Löschen des Datensatzes ist ein Fehler aufgetreten"));
			}
			catch(Exception)
			{
				this.dbConn.Rollback();
				throw;
			}
		}
		
		/// <summary>
		/// Liefert den Tagebucheintrag mit der übergebenen ID.
		/// </summary>
		/// <param name="ID">ID des Tagebuch-Teils</param>
		/// <returns>ProjektTagebuchEintrags-Objekt</returns>
		public ProjektTagebuchEintrag GetTagebuchEintragByID(int ID)
		{
			// The list must exist, by Load or an added entry. A foreach over null throws
			// NullReferenceException.
			foreach (ProjektTagebuchEintrag teil in projektTagebuchInhalt)
			{
				if (teil.ProjektTagebuchEintragID == ID)
				{
					return teil;
				}
			}
			return null;
		}

		/// <summary>
		/// Löscht das Tagebuch und alle Tagebucheinträge vollständig - Vorsicht!
		/// </summary>
		public void Delete()
		{
			// An empty project number marks a project that is already deleted. Nothing is removed
			// then, not even the in-memory list.
			if (zugehörigesProjekt.Nummer == "") return; // Gelöschtes Projekt

			try
			{
				this.dbConn.BeginTransaction();

				// Removes every row of the project, whether or not the entries were loaded.
				this.dbConn.DeleteMultipleRows("ProjektTagebuchEintrag", "ProjektID = " + this.zugehörigesProjekt.ID);

				this.dbConn.Commit();

				// The in-memory state is discarded only once the rows are deleted.
				this.isModified = false;
				this.isNew = false;
				if (this.projektTagebuchInhalt != null)
				{
					this.projektTagebuchInhalt.Clear();
					this.projektTagebuchInhalt = null;
				}

			}
			catch
			{
				this.dbConn.Rollback();
				throw new Exception(Fenvito.Globalization.Sprachtools.Translate("Beim Löschen des Tagebuchs ist ein Fehler aufgetreten."));
			}
		}

		/// <summary>
		/// Liefert die Einträge des Tagebuchs.
		/// </summary>
		/// <returns>null, wenn das Tagebuch nicht geladen ist.</returns>
		public List<ProjektTagebuchEintrag> TagebuchEinträge{
			// Returns the live list. Changes made through it skip the lock check and the modified
			// flags.
			get{
				return this.projektTagebuchInhalt;
			}
		}

		/// <summary>
		/// Liefert die Anzahl der Einträge im Tagebuch. Ist die Liste null, wird 0 geliefert.
		/// </summary>
		/// <returns>Anzahl der Einträge im Tagebuch.</returns>
			public int AnzahlEinträgeNullsafe()
		{
			if (this.projektTagebuchInhalt != null)
			{
				return this.projektTagebuchInhalt.Count;
			}
			return 0;
		}

		public void SetModified(){
			this.isModified = true;
		}
		/// <summary>
		/// Liefert True, wenn der Datensatz geändert und noch nicht gespeichert ist.
		/// </summary>
		/// <value>True, wenn der Datensatz geändert und noch nicht gespeichert ist.</value>
		public bool Modified{
			get{
				return this.isModified;
			}
			set{
				this.isModified = value;
			}
		}

		/// <summary>
		/// Liefert True, wenn der Datensatz neu erstellt und noch nicht gespeichert ist.
		/// </summary>
		/// <value>True, wenn der Datensatz neu erstellt und noch nicht gespeichert ist.</value>
		public bool IsNew{
			get{
				return this.isNew;
			}
			set{
				this.isNew = value;
			}
		}

		public void SetNew()
		{
			this.isNew = true;
		}

		/// <summary>
		/// Eine Änderung am Datensatz annullieren
		/// </summary>
		public void Reject()
		{
			// Tagebuch ist unbearbeitet/nicht gespeichert - endet hier
			if (!this.isModified && !this.isNew)
			{
				return;
			}

			// Without a list there is nothing to discard, and the diary flags stay as they are.
			if (this.projektTagebuchInhalt == null)
			{
				return;
			}

			// Einzelnen Tagebucheinträgen verwerfen
			for(int i = 0; i < this.projektTagebuchInhalt.Count; i++)
			{
				ProjektTagebuchEintrag eintrag = this.projektTagebuchInhalt[i];
				if (eintrag.IsNew == true || eintrag.IsModified == true)
				{
					// Changed loaded entries are removed here, not reverted. They come back only
					// with Load.
					projektTagebuchInhalt.Remove(eintrag); // Löschen
					// Removing shifts the later items down by one, so the index is stepped back to
					// avoid skipping one.
					i--;
				}
			}
		}

		/// <summary>
		/// Always 0. The diary has no ID of its own; its rows are keyed by the project ID.
		/// </summary>
		public int ID { get { return 0; } }
	}
}
