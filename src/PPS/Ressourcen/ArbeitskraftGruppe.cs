/*
 * Manages a worker group stored as an ArbeitskraftGruppe row linked both ways to a
 * RessourcenHeader row, whose lock controls editing. The parameterless constructor creates both
 * rows in one transaction and enters edit mode at once; the ID and number constructors load an
 * existing group. Save and Delete run in transactions, and the history is written only after the
 * commit. Before a worker is added, CheckZuordnung compares the worker's shift model and today's
 * shift with those of the first member, working them out through a chain of date and structure
 * queries. Costs are summed over the members and, except for the Team specification, averaged.
 */
using System;
using System.Collections;
using WindowsControlLibrary;
using Fenvito.Globalization;
using System.Data;
using Benutzerverwaltung;

namespace PPS.Ressourcen
{
	/// <summary>
	/// Zusammenfassung für ArbeitskraftGruppe.
	/// </summary>
	public class ArbeitskraftGruppe : PPS.Stammdaten.AbstractDetaildatensatz, ILockableDatensatz, IRessourcenInterface, IExpandable, ITechnologiePositionInterface, IDatensatz, IDatabaseRow
	{
		private User user;
		private DB_Connection dbConn;

		/// <summary>
		/// Lock on this group's header row; Save, QueryEditmode, LeaveEditmode and Editiermodus all
		/// depend on it being set.
		/// </summary>
		private DataRowLocker rowLocker;

		/// <summary>
		/// When true, KostenBerechnung makes each member re-read its costs; GetNeueKostenAusStamm
		/// sets it only around one read of Kostenobjekt.
		/// </summary>
		private bool neueKostenLesen = false;

		/// <summary>
		/// True only for a record made by the parameterless constructor until Save or Delete
		/// succeeds; Reject deletes such a record instead of just leaving edit mode.
		/// </summary>
		private bool isnew;
		private bool modified;
		private bool deleted;

		private int headerID = 0;
		/// <summary>
		/// Zero until a row is inserted or loaded; the WHERE clauses of the load, save, delete and
		/// member queries are built from it.
		/// </summary>
		private int ArbeitskraftGruppenID = 0;

		/// <summary>
		/// Null until ArbeitskraftListe is first read, which loads the members from the database.
		/// </summary>
		ArrayList arbeitskraftListe;

		PPS.Ressourcen.SpezifikationStatus spstatus;

		/// <summary>
		/// Cached costs, rebuilt by the Kostenobjekt getter whenever this is null or the record is
		/// marked modified.
		/// </summary>
		PPS.Kalkulation.Kostenobjekt k;

		LaufnummerAlpha lfdnr;

		/// <summary>
		///  Liefert true, da alle Arbeitskräfte Menschen sind
		/// </summary>
		public bool IsHumanRessource
		{
			get { return true; }
		}

		public PPS.Stammdaten.Werkbereich Werkbereich
		{
			// Both accessors throw, so any caller using Werkbereich generically must not reach
			// this type.
			get
			{throw new System.NotImplementedException(Sprachtools.Translate("Arbeitskraftgruppen können keinem Werkbereich zugeordnet werden!"));}
			set
			{throw new System.NotImplementedException(Sprachtools.Translate("Arbeitskraftgruppen können keinem Werkbereich zugeordnet werden!"));}
		}

		private PPS.Planung.Technologien.Logging.HistoryLogHelper histLogHelper;

		public ArbeitskraftGruppe()
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			isnew = true;
			modified = true;
			try
			{
				// The header insert, the group insert and the back-link must succeed together; any
				// failure rolls all of them back.
				dbConn.BeginTransaction();
				this.angelegtAm  =dbConn.GetDateTime();
				typ = new WindowsControlLibrary.SpecialControls.Struktur(Benutzerverwaltung.User.Current, (int)WindowsControlLibrary.SpecialControls.StrukturTyp.Ressource);
				// The running number is drawn only among headers whose TypID is this structure
				// type's ID.
				lfdnr = new WindowsControlLibrary.LaufnummerAlpha(WindowsControlLibrary.NummerTyp.Arbeitskraftgruppe, "Ressourcenheader", "aNummer", "TypID = "+typ.StrukturID);
				this.nummer = lfdnr.Nummer;
				// The header is inserted first because the group row stores the header ID; the
				// group ID returned next is then written back into the header at the update below.
				this.headerID = dbConn.InsertValues_ID("RessourcenHeader",new WindowsControlLibrary.Parameter("dateAngelegtAm",this.AngelegtAm),new WindowsControlLibrary.Parameter("aNummer",this.nummer), new WindowsControlLibrary.Parameter("TypID", this.typ.StrukturID));
				this.ArbeitskraftGruppenID = dbConn.InsertValues_ID("Arbeitskraftgruppe",new WindowsControlLibrary.Parameter("ArbeitskraftGruppenID",this.ArbeitskraftGruppenID),new WindowsControlLibrary.Parameter("RessourcenHeaderID",this.headerID));
				dbConn.UpdateValues("RessourcenHeader","RessourcenHeaderID ="+this.headerID,new WindowsControlLibrary.Parameter("RessourcenID",this.ArbeitskraftGruppenID));
				// The locker needs the header ID, so it is created only after the insert, and the
				// new record is put into edit mode before the commit.
				rowLocker = CreateDataRowLocker();
				this.QueryEditmode();
				dbConn.Commit();
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				// Only the message of the original exception is kept; its type becomes
				// ApplicationException.
				throw new System.ApplicationException(ex.Message);
			}
		}
		
		public ArbeitskraftGruppe (int id)
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			ArbeitskraftGruppenID = id;
			// Load throws FenvitoRecordNotFoundException when no group with this ID exists; the
			// flags stay false, so the record counts as neither new nor modified.
			this.Load(id);
		}

		/// <summary>
		/// Looks the group up by its number; throws FenvitoRecordNotFoundException when no row
		/// matches, otherwise loads by the found ID.
		/// </summary>
		public ArbeitskraftGruppe(string gruppenNummer)
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			// The number is embedded as a quoted literal; a null number produces "aNummer=NULL",
			// which SQL matches to no row, so the constructor then throws not found.
			using(WindowsControlLibrary.IDataReaderEx dr = dbConn.getResultReaderEx("SELECT ArbeitskraftGruppenID from ArbeitskraftGruppe a left join Ressourcenheader h on h.RessourcenHeaderID = a.ressourcenheaderId where aNummer=" + SqlStringLiteral(gruppenNummer) ))
			{
				if (!dr.Read())
				{
					throw new WindowsControlLibrary.FenvitoRecordNotFoundException(Sprachtools.Translate("Der Arbeitsplatz wurde nicht gefunden!"));
				}
				// Only the first matching row is used if several groups share the number.
				this.ArbeitskraftGruppenID = dr.GetInt32("ArbeitskraftGruppenID");
			}
			this.Load(this.ArbeitskraftGruppenID);
		
		}

		private static string SqlStringLiteral(string wert)
		{
			if (wert == null)
			{
				return "NULL";
			}
			// Backslashes and single quotes are doubled, so O'Hara\1 becomes 'O''Hara\\1'.
			return "'" + wert.Replace("\\", "\\\\").Replace("'", "''") + "'";
		}

		

		public WindowsControlLibrary.SpecialControls.StrukturTyp StrukturTyp
		{
			get
			{
				return WindowsControlLibrary.SpecialControls.StrukturTyp.Ressource;
			}
		}

		public int RessourcenHeaderID
		{
			get { return headerID; }
		}

		public int SchichtModellSetID
		{
			get { return 0; }
		}

		private void Load(int id)
		{
			// Both tables carry eStatus and the header ID, so the aliases HStatus, AGStatus and
			// HeaderID keep them apart; the TypID filter ignores headers of other structure types.
			using(WindowsControlLibrary.IDataReaderEx dr = dbConn.getResultReaderEx ("Select a.*,h.*,h.RessourcenHeaderID as HeaderID, h.eStatus as HStatus, a.eStatus as AGStatus  from ArbeitskraftGruppe a,RessourcenHeader h where a.ArbeitskraftGruppenID=" + id + " and h.ressourcenHeaderID = a.RessourcenHeaderID and h.TypID =" + (int)WindowsControlLibrary.SpecialControls.StrukturTyp.Ressource))
			{
				if (!dr.Read())
				{
					throw new WindowsControlLibrary.FenvitoRecordNotFoundException(Sprachtools.Translate("Das Team wurde nicht gefunden!"));
				}

				// History is switched off while fields are filled, because the Nummer and
				// Bemerkung setters used below would otherwise log the loaded values as changes.
				this.History.Enabled = false;
				this.bezeichnung  = dr.GetString("aBezeichnung");
				this.matchCode = dr.GetString("aMatchCode");
				this.Nummer = dr.GetString("aNummer");
				this.angelegtAm   = dr.GetDateTime("dateAngelegtAm");
				this.letzteÄnderung = dr.GetFenvitoDate("dateletzteAenderung");
				this.headerID = dr.GetInt32("HeaderID");
				this.Bemerkung = dr.GetString("aBemerkung");
				this.ressourcenStatus = PPS.Enumerations.RessourcenStatus.GetByID(dr.GetInt32("HStatus"));
				this.spstatus = PPS.Ressourcen.SpezifikationStatus.GetByID(dr.GetInt32("AGStatus"));
				this.History.Enabled = true;
			}
			// A new locker bound to the loaded header ID replaces the previous one on every load.
			this.rowLocker = CreateRowVersionInfo();
		}

		private void ArbeitskraftListeLoad()
		{
			arbeitskraftListe = new ArrayList();
			// Members are the workers whose TeamID is this group's ID; each one is then loaded
			// again through its own constructor.
			using (WindowsControlLibrary.IDataReaderEx dr = dbConn.getResultReaderEx("Select * from Arbeitskraft a where TeamID=" + ArbeitskraftGruppenID))
			{
				while (dr.Read())
				{
					Arbeitskraft a = new Arbeitskraft(dr.GetInt32("Arbeitskraftid"));
					arbeitskraftListe.Add(a);
				}
			}

		}

		public static int GetAnzahlSubRessourcen(int ArbeitskraftGruppenID)
		{
			// Counts members straight from the database without loading them; returns 0 when the
			// query yields no row.
			using(WindowsControlLibrary.IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("Select count(Arbeitskraftid) as cnt from arbeitskraft where TeamID=" + ArbeitskraftGruppenID))
			{
				if (r.Read())
				{
					return r.GetInt32("cnt");
				}
			}
			
			return 0;
		}

		public int PoolID
		{
			get { return 0; }
		}

		/// <summary>
		/// Writes group and header in one transaction; any failure rolls back, a duplicate number
		/// becomes a readable ApplicationException. History is saved only after commit.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				// The group row receives remark, specification and remark history; the header
				// receives the name fields, the number, the status and the group ID.
				dbConn.UpdateValues("ArbeitskraftGruppe","ArbeitskraftGruppenID = "+ArbeitskraftGruppenID, new WindowsControlLibrary.Parameter ("aBemerkung",Bemerkung), new WindowsControlLibrary.Parameter ("eStatus",spstatus), new WindowsControlLibrary.Parameter ("aBemerkungHistory",BemerkungHistory));
				dbConn.UpdateValues("RessourcenHeader","RessourcenHeaderID = "+headerID, 
					new WindowsControlLibrary.Parameter("RessourcenID",this.ID),
					new WindowsControlLibrary.Parameter( "aBezeichnung", bezeichnung),
					new WindowsControlLibrary.Parameter( "amatchCode", matchCode),
					new WindowsControlLibrary.Parameter("aNummer",Nummer),
					new WindowsControlLibrary.Parameter("eStatus",ressourcenStatus.ID));

				// The locker's Modify runs before the commit, so a failure there also rolls back
				// both updates.
				rowLocker.Modify();
				dbConn.Commit();
				// The flags are reset only after the commit and the history save have both
				// succeeded.
				this.History.Save();
				this.isnew = false;
				this.modified = false;
			}
			catch (WindowsControlLibrary.FenvitoDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new System.ApplicationException(Sprachtools.Translate("Die Teamnummer ist bereits vergeben!\nBitte wählen Sie eine andere aus!"));
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw new System.ApplicationException (ex.Message);
			}
		}

		public void SaveArbeitskraftZuordnung(Arbeitskraft ak)
		{
			try
			{
				// The worker writes the assignment first; it is added to the list, which is loaded
				// first if still unread, only when that write succeeds.
				ak.SaveTeamZuordnung(this.ID);
				ArbeitskraftListe.Add(ak);
			}
			catch (WindowsControlLibrary.FenvitoIllegalOperationException ex)
			{
				throw new System.ApplicationException (ex.Message);
			}
		}

		private bool CheckContains (Arbeitskraft ak)
		{
			bool hat = false;
			// Members are matched by ID, not by reference, so a separately loaded instance of the
			// same worker counts as contained.
			foreach (Arbeitskraft a in ArbeitskraftListe)
			{
				if (ak.ID == a.ID)
				{
					return true;
				}
			}
			return hat;
		}

		// Prüfen, ob alle zugeordneten Arbeitskräfte die gleichen Schichtwerte haben
		public void CheckZuordnung(Arbeitskraft ak)
		{
			if (CheckContains (ak))
			{
				throw new System.ApplicationException(Sprachtools.Translate("Diese Arbeitkraft ist bereits zugeordnet!\nWählen Sie bitte eine andere."));
			}
			// With no members or the specification Keines any worker not yet assigned is accepted.
			if (arbeitskraftListe == null || arbeitskraftListe.Count == 0 || spstatus == PPS.Ressourcen.SpezifikationStatus.Keines)
			{ return; }

			// Only the first member serves as reference; each array holds the shift model ID and
			// today's shift ID.
			System.Int32[] aktSchichtWert = SchichtWerte((Arbeitskraft)arbeitskraftListe[0]);
			System.Int32[] neueSchichtWerte = SchichtWerte (ak);

			if (spstatus == PPS.Ressourcen.SpezifikationStatus.Team)
			{
				// Team needs both equal: with the first member at model 5 and shift 2, a worker at
				// 5 and 2 passes and one at 5 and 3 is refused.
				if (aktSchichtWert[0] == neueSchichtWerte[0] && aktSchichtWert[1] == neueSchichtWerte[1])
				{
					return;
				}
				throw new System.ApplicationException(Sprachtools.Translate("Für die Arbeitsgruppe mit der Spezifikation TEAM können nur Arbeitskräfte\nmit dem gleichen Schichtmodell und mit der gleichen aktuellen Schicht zugeordnet werden."));
			}

			// Any specification other than Team and Keines reaches this rule: same model,
			// different current shift, so 5 and 3 passes and 5 and 2 is refused.
			if (aktSchichtWert[0] == neueSchichtWerte[0] && aktSchichtWert[1] != neueSchichtWerte[1])
			{
				return;
			}

			throw new System.ApplicationException(Sprachtools.Translate("Für die Arbeitsgruppe mit der Spezifikation GESPANN können nur Arbeitskräfte\nmit dem gleichen Schichtmodell und mit der unterschiedlichen aktuellen Anfangsschicht zugeordnet werden."));
		}

		
		private Betriebskalender.EinsatzPlanung.EinsatzplanungObj SucheAktModell(Arbeitskraft ak)
		{
			// The worker's model history is read oldest first and the first period containing
			// today wins; null means no period covers today.
			string sql = "SELECT smh.SchichtmodellID, smh.Eintrittsdatum, smh.Austrittsdatum, smh.AnfangsSchichtID, smh.SchichtmodellSetID, sm.WoAnzahl FROM schichtmodellhistoryset as smh LEFT JOIN SchichtModell sm ON smh.SchichtmodellID = sm.SchichtmodellID WHERE smh.SchichtModellSetID = "+ak.SchichtModellSetID+" ORDER BY smh.Eintrittsdatum";
			System.DateTime aktDatum = dbConn.GetDate();
			using (WindowsControlLibrary.IDataReaderEx dr = dbConn.getResultReaderEx(sql))
			{
				while(dr.Read())
				{
					// A period contains today when it started on or before today and either has no
					// end date or ends on or after today.
					if ((aktDatum >= dr.GetFenvitoDate("Eintrittsdatum") && dr.GetFenvitoDate("Austrittsdatum") != null && aktDatum <= dr.GetFenvitoDate("Austrittsdatum"))
						|| (aktDatum >= dr.GetFenvitoDate("Eintrittsdatum")  && dr.GetFenvitoDate("Austrittsdatum") == null ))
					{
						Betriebskalender.EinsatzPlanung.EinsatzplanungObj zpObj = new Betriebskalender.EinsatzPlanung.EinsatzplanungObj();
						zpObj.SchichtModellID = dr.GetInt32("SchichtModellID");
						zpObj.RessEintrittsdatum = dr.GetFenvitoDate("Eintrittsdatum");
						zpObj.BeginWithSchichtID = dr.GetInt32("AnfangsSchichtID");
						zpObj.WoAnzahl = dr.GetInt32("WoAnzahl");
						return zpObj;
					}
				}
			}
			return null;
		}
		
		
		private int WocheNummerByAnfangsschicht(Betriebskalender.EinsatzPlanung.EinsatzplanungObj sm)
		{
			// Finds the first week, ordered by week then weekday, in which the start shift occurs;
			// 0 if the model never uses that shift.
			string sql = "SELECT wochennummer FROM modellaufbau where schichtmodellid = "+sm.SchichtModellID+" AND schichtid = "+sm.BeginWithSchichtID+" ORDER BY Wochennummer, wochentag LIMIT 1";
			using (WindowsControlLibrary.IDataReaderEx dr = dbConn.getResultReaderEx(sql))
			{
				if (dr.Read())
				{
					return dr.GetInt32("wochennummer");
				}
			}

			return 0;
		}

		private int AktuellewocheByDatum(Betriebskalender.EinsatzPlanung.EinsatzplanungObj sm, System.DateTime aktDatum, int woNrAnfangsschicht)
		{
			int abstandWochen = 0;
			int aktuelleWoche = 0;

			abstandWochen = AbstandWochen(sm.RessEintrittsdatum.Date, aktDatum);
			aktuelleWoche = abstandWochen + woNrAnfangsschicht;
			// The elapsed weeks plus the start week are reduced by the cycle length until the
			// value is at most WoAnzahl: start week 2, 7 weeks elapsed, WoAnzahl 3 gives 9, 6,
			// then 3.
			for (; aktuelleWoche - sm.WoAnzahl > 0; aktuelleWoche = aktuelleWoche - sm.WoAnzahl)
			{}

			return aktuelleWoche;
		}

		private int AbstandWochen(System.DateTime datum1, System.DateTime datum2)
		{
			int abstand = 0;
			System.DateTime montag1 = new DateTime();
			System.DateTime montag2 = new DateTime();

			// DayOfWeek numbers Sunday 0, so it is mapped to 7 and each date moves back to the
			// Monday of its own week.
			int wday = (int)datum1.DayOfWeek;
			if (wday == 0) wday = 7;
			montag1 = datum1.AddDays( -wday + 1);

			int wday2 = (int)datum2.DayOfWeek;
			if (wday2 == 0) wday2 = 7;
			montag2 = datum2.AddDays(-wday2 + 1);

			// Counts 7-day steps until the first Monday reaches the second: from a Sunday to the
			// next day gives 1; if the second date lies before the first, the result is 0.
			while (montag2.Date.CompareTo(montag1.Date) > 0)
			{
				montag1 = montag1.AddDays(7);
				abstand++;
			}

			return abstand;
		}

		private int SchichtByArbeitskraft(Betriebskalender.EinsatzPlanung.EinsatzplanungObj sm, System.DateTime aktDatum, int aktWoNr)
		{
			int schichtWert = 0;
			// Maps DayOfWeek to 1 for Monday through 7 for Sunday for the wochentag filter; with
			// no structure entry for that day the shift is 0.
			int wday = (int)aktDatum.DayOfWeek != 0 ? (int)aktDatum.DayOfWeek : 7;
			string sql = "SELECT SchichtID FROM modellaufbau WHERE schichtmodellid = " + sm.SchichtModellID + " AND wochennummer = " + aktWoNr + " AND wochentag = " + wday;
			using (WindowsControlLibrary.IDataReaderEx dr = dbConn.getResultReaderEx(sql))
			{
				if(dr.Read())
				{
					schichtWert = dr.GetInt32("SchichtID");
				}
			}
			return schichtWert;
		}


		/// <summary>
		/// Returns {shift model ID, today's shift ID}; a worker without a current shift model is
		/// refused.
		/// </summary>
		private Int32[] SchichtWerte(Arbeitskraft ak)
		{
			Betriebskalender.EinsatzPlanung.EinsatzplanungObj sm = SucheAktModell(ak);
			if (sm == null)
				throw new System.ApplicationException(Sprachtools.Translate("Die Arbeitskraft {0} hat kein aktuelles Schichtmodell!", ak.Nummer));
			int woNrAnfangsschicht = WocheNummerByAnfangsschicht(sm);
			// Week and shift are both derived from today's database date.
			int woNr = AktuellewocheByDatum(sm, dbConn.GetDate(), woNrAnfangsschicht);
			int schichtWert = SchichtByArbeitskraft(sm, dbConn.GetDate(), woNr);
			return (new int[] {sm.SchichtModellID, schichtWert});
		}

		// Delete

		public void Delete()
		{
			// Takes the edit lock first, so a group edited by another user is refused before
			// anything is changed.
			QueryEditmode();
			try
			{
				dbConn.BeginTransaction();
				// Members are released before the group and header rows are deleted, so no worker
				// keeps this group's ID.
				dbConn.UpdateValues("Arbeitskraft","TeamID = "+ArbeitskraftGruppenID, new WindowsControlLibrary.Parameter("TeamID",null));
				dbConn.DeleteRow("ArbeitskraftGruppe", "ArbeitskraftGruppenID="+this.ID);
				dbConn.DeleteRow("RessourcenHeader","RessourcenHeaderID="+this.headerID);
				dbConn.Commit();
				this.History.Delete();
				this.deleted = true;
				this.isnew = false;
				this.modified = false;
			}
			catch (WindowsControlLibrary.FenvitoConstraintException)
			{
				dbConn.Rollback();
				throw new System.ApplicationException(Sprachtools.Translate("Die Arbeitskraftgruppe kann nicht gelöscht werden da sie noch verwendet wird!"));
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw new System.ApplicationException(ex.Message);
			}
		}

		public System.Collections.ArrayList ArbeitskraftListe
		{
			get 
			{
				if (arbeitskraftListe == null)
				{
					ArbeitskraftListeLoad();
				}
				return arbeitskraftListe;
			}
			set 
			{
				// Replaces the cached list without writing anything to the database.
				this.arbeitskraftListe = value;
			}
		}
		
		public void LöscheArbeitskraftZuordnung(PPS.Ressourcen.Arbeitskraft a)
		{
			try
			{
				// The worker side is changed first; removing from the list uses Arbeitskraft's
				// equality, whereas CheckContains compares IDs.
				a.LöscheTeamZuordnung();
				arbeitskraftListe.Remove(a);
			}
			catch (System.ApplicationException)
			{ 
				// Any ApplicationException from the worker side is reported as the record being
				// edited by someone else.
				throw new System.ApplicationException(Sprachtools.Translate("Der Datensatz wird gerade bearbeitet und kann daher nicht entfernt werden!"));
			}
		}


		/// <summary>
		/// Errechnet die Kosten aus den zugeordneten Ressourcenkosten
		/// </summary>
		/// <returns>Ein Kostenobjekt</returns>
		public override PPS.Kalkulation.Kostenobjekt Kostenobjekt
		{
			get 
			{
				if (this.k == null || this.modified == true)
				{
					this.k = new PPS.Kalkulation.Kostenobjekt();
					KostenBerechnung();
				}
				return k;
			}
		}

		private void KostenBerechnung()
		{
			
			// The loop reads Kostenobjekt through its getter; with modified still true each read
			// would replace k and start the calculation again, so the flag is cleared and restored
			// afterwards.
			bool modif = this.modified;
			this.modified = false;
			if (ArbeitskraftListe != null && ArbeitskraftListe.Count > 0)
			{
				foreach (Arbeitskraft a in ArbeitskraftListe)
				{
					if (neueKostenLesen)
						a.GetNeueKostenAusStamm();
					Kostenobjekt.KostenTSLohn += a.Kostenobjekt.KostenTSLohn;
					Kostenobjekt.KostenTA += a.Kostenobjekt.KostenTA;
					Kostenobjekt.KostenFix += a.Kostenobjekt.KostenFix;
				}
				if (this.SpStatus == PPS.Ressourcen.SpezifikationStatus.Gespann || this.SpStatus == PPS.Ressourcen.SpezifikationStatus.Keines)
				{
					// For Gespann and Keines the sums become averages: members with TSLohn 20 and
					// 30 give 50 under Team and 25 otherwise; with no members nothing is added.
					Kostenobjekt.KostenTSLohn /= ArbeitskraftListe.Count;
					Kostenobjekt.KostenTA /= ArbeitskraftListe.Count;
					Kostenobjekt.KostenFix /= ArbeitskraftListe.Count;
				}
			}
			this.modified = modif;
		}

		/// <summary>
		/// Zwingt den Datensatz die Kosten der Arbeitskräfte neu aus dem Stammsatz zu lesen
		/// </summary>
		/// <returns></returns>
		public PPS.Kalkulation.Kostenobjekt GetNeueKostenAusStamm()
		{
			// The flag only has an effect if the getter recomputes, that is, when no costs are
			// cached or the record is marked modified.
			neueKostenLesen = true;
			PPS.Kalkulation.Kostenobjekt k = this.Kostenobjekt;
			neueKostenLesen = false;
			return k;
		}

		public int ID
		{
			get { return this.ArbeitskraftGruppenID; }
			set { this.ArbeitskraftGruppenID =  value;}
		}

		public bool IsNew
		{
			get{return this.isnew;}
		}

		public bool Deleted
		{
			get{return this.deleted;}
		}

		public bool Modified
		{
			get{return this.modified;}
		}

		public PPS.Ressourcen.SpezifikationStatus SpStatus
		{
			get {return this.spstatus;}
			set 
			{
				// The first assignment is logged with an empty old value and a second argument of
				// false; later ones log old and new value.
				if (spstatus == null)
				{
					History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry("",value.Bezeichnung, "Spezifikation"),false);
				}
				else
				{
					History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(this.SpStatus.Bezeichnung, value.Bezeichnung, "Spezifikation")); 
				}
				this.spstatus = value;
			}
		}

		public void SetModified()
		{
			// Marking the record modified also makes the next Kostenobjekt read recalculate.
			this.modified = true;
		}

		public void SetModified(bool val)
		{
			this.modified = val;
		}

		/// <summary>
		/// Gibt die Bezeichnung zurück, oder setzt die Bezeichnung im Stammsatz
		/// </summary>
		public override string Bezeichnung
		{
			get {return base.Bezeichnung;}
			set 
			{
				// The change is logged with old and new value before it is stored; MatchCode,
				// Bemerkung and StatusRessource follow the same pattern.
				History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.Bezeichnung,value,"Bezeichnung"));
				base.Bezeichnung = value;
			}
		}

		public override string MatchCode
		{
			get {return base.MatchCode;}
			set 
			{
				History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.MatchCode,value,"Matchcode"));
				base.MatchCode = value;
			}
		}

		public override string Bemerkung
		{
			get {return base.Bemerkung;}
			set 
			{
				History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.Bemerkung,value,"Bemerkungen"));
				base.Bemerkung = value;
			}
		}

		public override PPS.Enumerations.RessourcenStatus StatusRessource
		{
			get {return base.StatusRessource;}
			set 
			{
				if (StatusRessource == null)
				{
					History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry("",value.Bezeichnung,"Status"),false);
				}
				else
				{
					History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.StatusRessource.Bezeichnung,value.Bezeichnung,"Status"));
				}
				base.StatusRessource = value;
			}
		}

		/// <summary>
		/// Gibt die Nummer der Arbeitskraftgruppe zurück oder setzt die Nummer im Stammsatz
		/// </summary>
		public override string Nummer
		{
			get {return base.Nummer;}
			set 
			{
				// Number changes go through AendereNummer instead of a generic history entry.
				History.AendereNummer(base.Nummer, value);
				base.Nummer = value;
			}
		}

		public PPS.Planung.Technologien.Logging.HistoryLogHelper History
		{
			get
			{
				// Created on first use, so history is bound to this record even when no field
				// changed.
				if (histLogHelper == null)
				{
					histLogHelper = new PPS.Planung.Technologien.Logging.HistoryLogHelper(this,WindowsControlLibrary.Logging.HistoryTables.ArbeitskraftGruppe);
				}
				return histLogHelper;
			}
		}
		private DataRowLocker CreateRowVersionInfo()
		{
			// Used by Load; it and CreateDataRowLocker bind the same header row and so must run
			// once headerID is known.
			return new DataRowLocker(Benutzerverwaltung.User.Current, "RessourcenHeader", "RessourcenHeaderID", this.headerID);
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(Benutzerverwaltung.User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID);
		}
		
		/// <summary>
		/// Setzt den Datensatz in den Editiermodus
		/// </summary>
		/// <returns>true wenn der Datensatz neu geladen wurde; Kontrolle der Ressourcenzuordnung notwendig</returns>
		public bool QueryEditmode()
		{
			try
			{
				// When the locker reports true, the record is reloaded so its fields match the
				// database; a lock held by another user becomes an ApplicationException naming
				// that user.
				if(rowLocker.QueryEditmode())
				{
					this.Load(this.ArbeitskraftGruppenID);
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException ex)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Das Team kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird",ex.User.VollName));
			}
		}

		/// <summary>
		/// Beendet den Editiermodus des Datensatzes
		/// </summary>
		public void LeaveEditmode()
		{
			rowLocker.LeaveEditmode();
		}

		/// <summary>
		/// Liefert true wenn der Datensatz im Editiermodus ist
		/// </summary>
		public bool Editiermodus
		{
			get{return rowLocker.Editiermodus;}
		}

		/// <summary>
		/// Bricht die letzten Änderungen am Datensatz ab
		/// </summary>
		public void Reject()
		{
			// A new record is deleted outright; an existing one only leaves edit mode and drops
			// the modified flag, and its fields are not reloaded.
			if (this.isnew)
			{
				Delete();
			}
			else
			{
				LeaveEditmode();
				modified = false;
			}
			History.Reject();
		}

		public ArrayList ReferenzierteObjekteLaden()
		{
			// The referenced objects are the member workers, loaded on first access.
			return ArbeitskraftListe;
		}
		public ArrayList ReferenziertePositionen
		{
			get { return this.ReferenzierteObjekteLaden();}
		}
	}
}
