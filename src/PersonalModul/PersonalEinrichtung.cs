using System;
using WindowsControlLibrary;
using Benutzerverwaltung;
using Fenvito.Globalization;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections;
using System.Data.OleDb;
using System.Data;

namespace PersonalModul 
{
	/// <summary>
	/// There is only one settings row, so the ILockableDatensatz members use the fixed ID 1 and
	/// refuse deletion.
	/// </summary>
	public class PersonalEinrichtung : ILockableDatensatz
	{
		/// <summary>
		/// Created at the end of every Load; Editiermodus, QueryEditmode and LeaveEditmode
		/// dereference it.
		/// </summary>
		private DataRowLocker rowLocker;

		/// <summary>
		/// Private, so instances come from GetPersonalEinrichtung or from Datenbanklöschen. Jahr
		/// comes from the database server's date, not the local clock.
		/// </summary>
		private PersonalEinrichtung()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			Jahr=dbConn.GetDate().Year;
			Load();
		}

		private void Load() {
			try {
				// Only the first row returned is read; any further rows are ignored.
				using (IDataReaderEx dr = dbConn.getResultReaderEx("select * from PersonalEinrichtung p", new Parameter[] { })) {
					if (!dr.Read()) {
						throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
					}
					
					RestansprücheVerfallen = dr.GetBoolean("bVerfallRest");
					dateVerfall = dr.GetFenvitoDate("dateVerfall");
					Restansprüche = dr.GetBoolean("bRest");
					// bautoloeschen packs two flags: bit 0 is automatischlöschen and a value below
					// 2 means automatischentlassen. Stored 0 gives (false, true), 1 gives (true,
					// true), 2 gives (false, false) and 3 gives (true, false); Save writes the
					// same encoding back.
					automatischlöschen = (dr.GetInt16("bautoloeschen")%2==1);
					automatischentlassen = (dr.GetInt16("bautoloeschen")/2==0);
					alter = dr.GetInt16("alterdaten");
				}
				// Rebuilt on each reload from QueryEditmode as well, so the lock object always
				// belongs to the latest load.
				rowLocker = CreateDataRowLocker();
			}
			catch (Exception) {
				// Every failure, including the missing-row case above, reaches the caller as this
				// one generic message; the inner exception is not attached.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Einrichtung aufgetreten."));
			}
		}

		#region IDatabaseRow Member

		/// <summary>
		/// Fixed at 1 to match the EinrichtungID=1 filter in Save and the key passed to the
		/// DataRowLocker.
		/// </summary>
		public int ID {
			get {
				return 1;
			}
		}

		public bool Editiermodus { get { return rowLocker.Editiermodus; } }

		public bool IsNew {
			get {
				return false;
			}
		}

		public bool Modified {
			get {
				return modified;
			}
		}

		/// <summary>
		/// Only clears the flag; the fields keep their edited values until the next Load.
		/// </summary>
		public void Reject() {
			modified = false;
		}

		public void Delete() {
			throw new InvalidOperationException();
		}

		public void Save() {
			// Inverse of the decoding in Load: löschen adds 1 and not-entlassen adds 2. For
			// example, löschen true and entlassen false give 1+2=3.
			short automl = (short)((automatischlöschen? 1: 0)+(automatischentlassen? 0: 2));
			dbConn.UpdateValues("PersonalEinrichtung", "EinrichtungID=1",
				new Parameter("dateVerfall", dateVerfall), 
				new Parameter("bVerfallRest", RestansprücheVerfallen),
				new Parameter("bRest", Restansprüche), 
				new Parameter("bautoloeschen", automl),
				new Parameter("alterdaten", alter));
			// Makes this object the shared instance, so later GetPersonalEinrichtung calls return
			// the saved values. The flag is cleared only if UpdateValues did not throw.
			PersonalEinrichtung.personaleinrichtung = this;
			modified = false;
		}

		#endregion
		#region Methods

		/// <summary>
		/// Created on the first call and reused afterwards; Save may replace it with the instance
		/// that was saved.
		/// </summary>
		public static PersonalEinrichtung GetPersonalEinrichtung() {
			if (personaleinrichtung == null) {
				personaleinrichtung = new PersonalEinrichtung();
			}
			return personaleinrichtung;
		}
		
		
		

		public IList HauptFeiertagsListe()
		{
			// Caches the holidays of the database's current year in hauptfeiertagsliste.
			// AlleFeiertageDiesesBundeslandes filters that cache, so this method must run first.
			return hauptfeiertagsliste=Betriebskalender.BenutzerdefinierterFeiertag.GetBenutzerdefinierterFeiertage(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().Year);
		}

		/// <summary>
		/// Holt die Feiertage des übergebenen BLandes
		/// </summary>
		public IList AlleFeiertageDiesesBundeslandes(int BundeslandID)
		{
			// The same list object is cleared and refilled on every call, so a list returned
			// earlier changes as well.
			BenutzerdefFeiertagsListe.Clear();
			foreach (Betriebskalender.BenutzerdefinierterFeiertag bFeiertag in hauptfeiertagsliste)
			{
				if (BundeslandID==bFeiertag.BLandID)
				{
					BenutzerdefFeiertagsListe.Add(bFeiertag);
				}	
			}

			return BenutzerdefFeiertagsListe;
		}
		
		public IList AbschlussAlleMA(int Jahr) {
			// The closing ID for the year is read as text and pasted into the next query. The
			// result is active, non-applicant staff (PersID>1) whose UJahresabschlussID is still
			// below that closing.
			string lastJAB = dbConn.gettext("select UJahresabschlussID from UJahresabschluss where Jahr=" + Jahr);
			return dbConn.getSingleColumn("select PersID from Personal where PersID>1 and bmitarbeiternochaktiv=1 and bBewerber = 0  and UJahresabschlussID<" + lastJAB);
		}
		
		public IList AbschlussAlleLA(int Jahr) {
			// Same selection as AbschlussAlleMA, but over Leiharbeiter rows.
			string lastJAB = dbConn.gettext("select UJahresabschlussID from UJahresabschluss where Jahr=" + Jahr);
			return dbConn.getSingleColumn("select LeihArbID from Leiharbeiter where LeihArbID>1 and bnochaktiv=1 and UJahresabschlussID<" + lastJAB);
		}

		public static void AbschlussDialog(User user) {
			personaleinrichtung = PersonalEinrichtung.GetPersonalEinrichtung();
			DB_Connection name = user.Datenbankverbindung;
			System.Collections.IList maijds = new System.Collections.ArrayList();
			System.Collections.IList lmajds = new System.Collections.ArrayList();
			// The year comes from the database date. LastJAB is the year of the last year-end
			// closing, and 0 means none exists yet.
			int Jahr = name.GetDate().Year;
			int LastJAB = Jahresabschluss.LetzterJahresabschluss();

			if (Jahr < LastJAB) 
			{
				if (LastJAB != 0) // ausser im ersten Jahr!
					MessageBox.Show(Sprachtools.Translate("Der Jahresabschluss für {0} liegt bereits zurück.", Jahr), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			// The current year is already closed, so the dialog reopens only for staff still
			// behind it.
			if (Jahr == LastJAB) {
				
				maijds = personaleinrichtung.AbschlussAlleMA(Jahr);
				lmajds = personaleinrichtung.AbschlussAlleLA(Jahr);
				if (maijds.Count == 0 && lmajds.Count == 0) {
					MessageBox.Show(Sprachtools.Translate("Für das Jahr {0} wurde bereits für alle Mitarbeiter und Fremdmitarbeiter ein Jahresabschluss durchgeführt.", Jahr), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				JahresabschlussDialog d = new JahresabschlussDialog(user, Jahr, maijds, lmajds);
				d.ShowDialog();
				return;
			}

			if (LastJAB == 0) // noch kein Jahresabschluss vorhanden
			{
				if (!Jahresabschluss.JahresabschlussMöglich(Jahr)) 
				{
					MessageBox.Show(Sprachtools.Translate("Der Jahresabschluss kann noch nicht durchgeführt werden.\nBitte schließen Sie zuerst alle Monate des Buchungsjahres ab."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				JahresabschlussDialog d = new JahresabschlussDialog(user, Jahr, null, null);
				d.ShowDialog();
				// When the dialog is cancelled, its jab record is deleted again.
				if (d.DialogResult == DialogResult.Cancel) d.jab.Delete();
				return;
			}
			else 
			{
				// Here the date lies after LastJAB. If nobody is behind LastJAB, the next year
				// LastJAB+1 is offered, not the current one: with LastJAB Y and a date in Y+2, the
				// dialog opens for Y+1.
				maijds = personaleinrichtung.AbschlussAlleMA(LastJAB);
				lmajds = personaleinrichtung.AbschlussAlleLA(LastJAB);
				if (maijds.Count == 0 && lmajds.Count == 0) {
					if (!Jahresabschluss.JahresabschlussMöglich(LastJAB+1)) 
					{
						MessageBox.Show(Sprachtools.Translate("Der Jahresabschluss kann noch nicht durchgeführt werden.\nBitte schließen Sie zuerst alle Monate des Buchungsjahres ab."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					JahresabschlussDialog d = new JahresabschlussDialog(user, LastJAB+1, null, null);
					d.ShowDialog();
					if (d.DialogResult == DialogResult.Cancel) d.jab.Delete();
					return;
				}

				// Some staff are still behind LastJAB, so the user is asked to finish that year
				// before a new one can start.
				DialogResult dr = MessageBox.Show(Sprachtools.Translate("Für das aktuelle Buchungsjahr wurde noch nicht für alle " +
					"Mitarbeiter ein Jahresabschluss durchgeführt.\nMöchten Sie das nun nachholen?"), Sprachtools.Translate("Achtung"), 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dr == DialogResult.No) return;
				JahresabschlussDialog dd = new JahresabschlussDialog(user, LastJAB, maijds, lmajds); 
				dd.ShowDialog();
			}
		}

		/* Monnatsabschluss Methoden */
		public IList MonatsabschlussAlleMA(int jahr, int monat) {
			// Returns null when no PMonatsabschluss row exists for jahr/monat; otherwise it lists
			// active, non-applicant staff whose PMonatsabschlussID is below that closing.
			string lastMAB = dbConn.gettext("select PMonatsabschlussID from PMonatsabschluss where Jahr=" + jahr + " and monat=" + monat);
			if (lastMAB == null)
				return null;
			IList l = dbConn.getSingleColumn("select PersID from Personal where PersID>1 and bmitarbeiternochaktiv=1 and bBewerber = 0 and " +
				"PMonatsabschlussID<" + lastMAB);
			return l;
		}
		
		public IList MonatsabschlussAlleLA(int jahr, int monat) {
			string lastMAB = dbConn.gettext("select PMonatsabschlussID from PMonatsabschluss where Jahr=" + jahr + " and monat=" + monat);
			if (lastMAB == null)
				return null;
			return dbConn.getSingleColumn("select LeihArbID from Leiharbeiter where LeihArbID>1 and bnochaktiv=1 and PMonatsabschlussID<" + lastMAB);
		}

		/// <summary>
		/// Monthly counterpart of AbschlussDialog. It uses the database date and the last month-end
		/// closing, and LastJAB limits how far the monthly closings may run ahead.
		/// </summary>
		public static void MonatsabschlussDialog(User user) {
			personaleinrichtung = PersonalEinrichtung.GetPersonalEinrichtung();
			DB_Connection name = user.Datenbankverbindung;
			System.Collections.IList maijds = new System.Collections.ArrayList();
			System.Collections.IList lmajds = new System.Collections.ArrayList();
			int Jahr = name.GetDate().Year, Monat = name.GetDate().Month;
			Monatsabschluss LastMAB = Monatsabschluss.LetzterMonatsabschluss();
			int LastJAB = Jahresabschluss.LetzterJahresabschluss();
			
			// Compares (year, month) pairs: an earlier year, or the same year with an earlier
			// month, counts as already past.
			if ((Jahr == LastMAB.Jahr && Monat < LastMAB.Monat) || 
				Jahr < LastMAB.Jahr) 
			{
				MessageBox.Show(Sprachtools.Translate("Der Monatsabschluss für {0}/{1} liegt bereits zurück.", Monat, Jahr), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			
			if (LastMAB.Monat == Monat && LastMAB.Jahr == Jahr) {
				maijds = personaleinrichtung.MonatsabschlussAlleMA(Jahr, Monat);
				lmajds = personaleinrichtung.MonatsabschlussAlleLA(Jahr, Monat);
				if (maijds.Count == 0 && lmajds.Count == 0) {
					MessageBox.Show(Sprachtools.Translate("Für den Monat {0}/{1} wurde bereits für alle Mitarbeiter und Fremdmitarbeiter ein" +
						" Monatsabschluss durchgeführt.", Monat, Jahr), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				MonatsabschlussDialog d = new MonatsabschlussDialog(user, Jahr, Monat, maijds, lmajds);
				d.ShowDialog();
				return;
			}
			
			// Monat 0 and Jahr 0 mean that no month-end closing exists yet.
			if (LastMAB.Monat == 0 && LastMAB.Jahr == 0) // noch kein Monatsabschluss vorhanden
			{
				MonatsabschlussDialog d = new MonatsabschlussDialog(user, Jahr, Monat, null, null);
				d.ShowDialog();
				if (d.DialogResult == DialogResult.Cancel) d.mon.Delete();
				return;
			}
			
			maijds = personaleinrichtung.MonatsabschlussAlleMA(LastMAB.Jahr, LastMAB.Monat);
			lmajds = personaleinrichtung.MonatsabschlussAlleLA(LastMAB.Jahr, LastMAB.Monat);
			if (maijds.Count == 0 && lmajds.Count == 0) {
				// Blocks the month after November or December of year LastJAB+2. With LastJAB Y
				// and the last closing at 11/(Y+2), month 12/(Y+2) is refused, while after
				// 10/(Y+2) month 11 is still allowed.
				if (LastMAB.Jahr == LastJAB+2 && LastMAB.Monat > 10) 
				{
					MessageBox.Show(Sprachtools.Translate("Sie können für den Monat {0}/{1} keinen Abschluss durchführen.\n" +
						"Bitte schließen sie zuerst das aktuelle Buchungsjahr ab.", LastMAB.Monat + 1, LastMAB.Jahr), 
						Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				// JM[0] is the year and JM[1] the month after the last closing; 12/Y rolls over to
				// 1/(Y+1).
				int[] JM = new int[2];
				if (LastMAB.Monat == 12) {
					JM[0] = LastMAB.Jahr + 1;
					JM[1] = 1;
					}
				else {
					JM[0] = LastMAB.Jahr;
					JM[1] = LastMAB.Monat + 1;
				}
				
				MonatsabschlussDialog d = new MonatsabschlussDialog(user, JM[0], JM[1], null, null);
				d.ShowDialog();
				if (d.DialogResult == DialogResult.Cancel) d.mon.Delete();
				return;
			}
			
			DialogResult dr = MessageBox.Show(Sprachtools.Translate("Für den aktuellen Buchungsmonat wurde noch nicht für alle Mitarbeiter ein Monatsabschluss durchgeführt.\nMöchten Sie das nun nachholen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (dr == DialogResult.No) return;
			
			// Reopens the last closed month only for the staff listed as still behind it.
			MonatsabschlussDialog dd = new MonatsabschlussDialog(user, LastMAB.Jahr, LastMAB.Monat, maijds, lmajds); 
			dd.ShowDialog();
		}
		/// <summary>
		/// Diese Funktion löscht bei einem Jahresabschluss die entsprechenden Einträge der Anwesenheit, Fehlzeiten, Urlaub und krankmeldungen
		/// </summary>
        /// <returns>Erfolgsmeldung</returns>
		public static bool Datenbanklöschen(DateTime datum,User user)
		{
			// A fresh instance reads the stored settings rather than the shared, possibly edited
			// one.
			PersonalEinrichtung p = new PersonalEinrichtung();
			int jahr = datum.Year;
			int minjahr = int.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select min(jahr) from UJahresabschluss"));
			int maxjahr = int.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select max(jahr) from UJahresabschluss"));
			// j is the year before datum. Deletion runs only when j lies in [minjahr, maxjahr),
			// that is, from the earliest closing year up to, but not including, the latest one.
			int j = jahr - 1;
            if ((j >= minjahr && j < maxjahr)  /*alle bis auf das aktuelle */ ||(j >= minjahr && j < maxjahr && p.automatischlöschen))
            {
				// The cutoff lies alter years before j: for datum in year Y and alter 2, j is Y-1
				// and rows dated on or before Dec 31 of Y-3 are deleted from all four tables.
				int löschJahr = j - p.alter;
				System.DateTime dt = new DateTime(löschJahr, 12, 31);
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("delete from anwesenheit where datedatum<='" + DB_Connection.DateTimeToDBString(dt) + "'");
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("delete from fehlzeit where datevon<='" + DB_Connection.DateTimeToDBString(dt) + "'");
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("delete from urlaub where datevon<='" + DB_Connection.DateTimeToDBString(dt) + "'");
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("delete from krankmeldungen where datekrankvon<='" + DB_Connection.DateTimeToDBString(dt) + "'");
                return true;
			}
            return false;
		}

		/// <summary>
		/// Callers set this after changing the public fields; Save and Reject clear it.
		/// </summary>
		public void SetModified() {
			modified = true;
			
		}

		#endregion
		private WindowsControlLibrary.DataRowLocker CreateDataRowLocker() {
			// The lock is keyed on table personaleinrichtung, column EinrichtungID and the fixed
			// ID 1.
			return new WindowsControlLibrary.DataRowLocker(user, "personaleinrichtung", "EinrichtungID", this.ID);
		}

		public bool QueryEditmode() {
			try {
				// Once the lock is granted, the row is reloaded so edits start from the stored
				// values. It returns false when the locker reports no edit mode, and a lock held
				// by another user becomes an ApplicationException naming that user.
				if (rowLocker.QueryEditmode()) {
					this.Load();
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException ex) {
				throw new ApplicationException(Sprachtools.Translate("Die Personal-Einrichtung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird.", ex.User.VollName));
			}
		}

		public void LeaveEditmode() {
			rowLocker.LeaveEditmode();
		}

		#region vars
		/// <summary>
		/// Shared instance behind GetPersonalEinrichtung, also replaced by Save and by both dialog
		/// methods.
		/// </summary>
		private static PersonalEinrichtung personaleinrichtung;
		private DB_Connection dbConn;
		public Benutzerverwaltung.User user;
		private bool modified;
		public bool Restansprüche;
		public WindowsControlLibrary.FenvitoDate dateVerfall, dateFeiertag;
		public bool RestansprücheVerfallen;
		public string Feiertage;
		public IList BenutzerdefFeiertagsListe = new System.Collections.ArrayList();
		public IList hauptfeiertagsliste = new System.Collections.ArrayList();
		public int Jahr;
		public bool automatischlöschen;
		public bool automatischentlassen;
		/// <summary>
		/// Number of years of history that Datenbanklöschen keeps before j; stored as alterdaten.
		/// </summary>
		public int alter;
		#endregion
	}
}
