/*
 * Schedules a production order onto resources, either forwards from a start date or backwards from
 * a required end date, inside one database transaction. It can also schedule the order's in-house
 * sub-orders. EinplanungStarten opens a progress dialog and hands over to Einplanen. Einplanen
 * collects the order IDs, indexes the existing bookings, deletes the old scheduling and then runs
 * VorwärtsEinplanen or RückwärtsEinplanen. Those passes walk the technology positions, choose
 * resources through GetRessourcen and fit setup and run minutes into shifts around existing
 * bookings with EndeBestimmen or StartBestimmen. They save Ressourcenbelegung and
 * TerminierterArbeitsgang rows, pass time conditions between positions and adjust dates through
 * material planning, whose lookups are cached in hashtables that child planners share with their
 * parent.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;

using PPS.Ressourcen;
using PPS.Ressourcen.Pool;
using PPS.Planung.Arbeitsgänge;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Fertigungsaufträge.Enum;
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using ArtikelModul;
using ArtikelModul.Rabatte;
using LagerModul;
using System.Drawing;
using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	/// <summary>
	/// Summary description for Einplaner.
	/// </summary>
	public class Einplaner
	{
		private const bool NUR_TEST = true;
		private const bool TERMINIEREN = false;

		private Fertigungsauftrag auftrag;
		private Technologie tech;
		/// <summary>
		/// Scratch builder reassigned before each placement from the resources chosen for that
		/// step; no value is carried from one position to the next.
		/// </summary>
		private SchichtKapazitätBuilder skb;
		private Planungstyp planTyp;
		private Materialplanungstyp matTyp;
		/// <summary>
		/// Start date for forward planning or required end date for backward planning, depending on
		/// planTyp. The backward pass restarts from it for the first position and after every
		/// position that has conditions.
		/// </summary>
		private DateTime startOrEnd;
		/// <summary>
		/// When false, each planning pass clears the undo/redo log before it schedules anything.
		/// </summary>
		private bool suppressUndoRedoReset;
		/// <summary>
		/// Becomes true only after a forward or backward pass returns without throwing.
		/// </summary>
		private bool exaktdurchlaufen = false;
		private bool unteraufträgeTerminieren;
		private bool dispositionAktualisieren;
		/// <summary>
		/// Index of the bookings that existed before this run, built in Einplanen before they are
		/// deleted and handed down to sub-order planners. It supplies the reused colour, the reused
		/// resources and, when planning forwards, the bookings that have already begun.
		/// </summary>
		private TechPosRessourcenBelegungZuordnung alteTechPosRBZ;
		/// <summary>
		/// Set when a freshly planned booking is saved.
		/// </summary>
		private bool bRBneu = false;
		/// <summary>
		/// Set when a booking that has already begun is copied unchanged into the new plan.
		/// Einplanen reads both flags after commit: old and new together give a partial-scheduling
		/// note, old alone raises an error.
		/// </summary>
		private bool bRBalt = false;

		public bool ExaktDurchlaufen
		{
			get { return this.exaktdurchlaufen; }
		}

		/// <summary>
		/// Backward planning inserts at the front and forward planning appends, so within one
		/// position the setup booking precedes the run booking. Sub-order planners receive this
		/// same list object and add their bookings to it.
		/// </summary>
		public ArrayList RessourcenBelegungen
		{
			get { return this.ressourcenBelegungen; }
		}

		// die Liste der in diesem Lauf neu erzeugten Ressourcenbelegungen
		private ArrayList ressourcenBelegungen = new ArrayList();
		//die bestehenden Ressourcenbelegungen als Grundlage nutzen ja/nein
		private bool alteRessourcenBelegungNutzen = true;

		/// <summary>
		/// TechPosID to order position, filled in the constructor from operation and technology
		/// positions only.
		/// </summary>
		private Hashtable ht_Positionen = new Hashtable();
		private Hashtable ht_AGGrundlagenIDs = new Hashtable(); // TechPosID - AGGrundlagenID
		private Hashtable ht_BGGrundlagenIDs = new Hashtable(); // TechnologieID - BGGrundlagenID
		/// <summary>
		/// Each value is itself a hashtable keyed by store ID, with 0 used when there is no store;
		/// GetLagerInfo fills both levels.
		/// </summary>
		private Hashtable ht_Lagerinfo = new Hashtable(); // ArtikelID - Lagerinfo
		private Hashtable ht_FLDauerInMin = new Hashtable(); // TechPosID - FLDauerInMin
		private Hashtable ht_LieferInMin = new Hashtable(); // MatZuordnungID - LieferInMin

		//wurde eine Technologieposition aktuell an der reihe ist bereits terminiert ist und deswegen nicht mehr neu terminiert werden darf
		private ArrayList techPosStartzeiten = new ArrayList();
		/// <summary>
		/// Used only by backward planning: start times recorded for positions that carry
		/// conditions, read later when the positions they depend on are scheduled.
		/// </summary>
		private ArrayList zeitBedingungen = new ArrayList();

		/// <summary>
		/// Throws when the order is null; otherwise it only indexes positions and stores settings.
		/// Nothing is loaded or planned until EinplanungStarten or UnterauftragEinplanen is called.
		/// </summary>
		public Einplaner(ref Fertigungsauftrag auftrag, Planungstyp planTyp, Materialplanungstyp matTyp, DateTime startORend, bool suppressUndoRedoReset, bool unteraufträgeTerminieren, bool dispositionAktualisieren, bool alteRessourcenBelegungNutzen)
		{
			if(auftrag==null)
				throw new NullReferenceException(Sprachtools.Translate("Der einzuplanende Fertigungsauftrag muss initialisiert sein!"));
			this.auftrag = auftrag;
			ArrayList types = new ArrayList();
			types.Add(PositionsTyp.Arbeitsgang);
			types.Add(PositionsTyp.Technologie);
			// Only the first position seen for a TechPosID is kept, so FindFapbyTechPosID returns
			// that one.
			foreach(FertigungsauftragPosition fap in auftrag.GetAllePositionen(types))
				if(!ht_Positionen.ContainsKey(fap.TechPosID))
					ht_Positionen.Add(fap.TechPosID, fap);
			this.planTyp = planTyp;
			this.matTyp = matTyp;
			this.startOrEnd = startORend;
			this.suppressUndoRedoReset = suppressUndoRedoReset;
			this.unteraufträgeTerminieren = unteraufträgeTerminieren;
			this.dispositionAktualisieren = dispositionAktualisieren;
			this.alteRessourcenBelegungNutzen = alteRessourcenBelegungNutzen;
		}

		/// <summary>
		/// Returns false when any step threw; by then the error has been shown and the transaction
		/// rolled back. The dialog is closed by Einplanen in every case.
		/// </summary>
		public bool EinplanungStarten()
		{
			ProgressDialog3 pd = new ProgressDialog3();
			pd.Text = Sprachtools.Translate("{0} wird eingeplant!", this.auftrag.ToString());
			pd.ShowCancelButton = false;
			pd.Show();
			return Einplanen(pd);
		}

		/// <summary>
		/// Runs the whole scheduling for the main order (and sub-orders when requested) in one
		/// transaction. The order of steps is fixed: cache on, transaction, status check, collect
		/// IDs, load old bookings, delete old scheduling, plan, change status, commit, report.
		/// </summary>
		private bool Einplanen(ProgressDialog3 pd)
		{
			bool ret = true;
			try
			{
				// Caching is switched on before the transaction and switched off again in finally,
				// whatever the outcome.
				DBCache(true);
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				// Disponiert and Terminiert orders may be rescheduled as well. The check runs
				// inside the try block, so a wrong status is reported through the catch and the
				// transaction is rolled back.
				if(auftrag.Status != FertigungsauftragStatus.Erstellt
					&& auftrag.Status != FertigungsauftragStatus.Ausgesteuert
					&& auftrag.Status != FertigungsauftragStatus.Disponiert
					&& auftrag.Status != FertigungsauftragStatus.Terminiert)
					throw new ApplicationException(Sprachtools.Translate("Der Status des Fertigungsauftrages muss erstellt sein um ihn terminieren zu können!"));
				DateTime startOrEnd;
				DateTime möglStartOrEnde;
				string messages = "";

				ArrayList ids = new ArrayList();
				// Sub-orders are collected depth-first up to 50 levels; the main order comes last.
				if(this.unteraufträgeTerminieren)
					GetTerminierbareUnteraufträge(this.auftrag.ID, ids, 0);
				ids.Add(this.auftrag.ID);
				// The same ID array drives both loading the old bookings and deleting the old
				// scheduling, so sub-orders are cleared together with the main order.
				int[] ids2 = (int[])ids.ToArray(typeof(int));

				//alte Ressourcenbelegungen der Ressourcen der alten RBs holen
				ArrayList alteRBs = new ArrayList();
				foreach(int id in ids2)
					alteRBs.AddRange(Ressourcenbelegung.LoadRessourcenbelegung(id));

				alteTechPosRBZ = new TechPosRessourcenBelegungZuordnung(alteRBs);
				// Old bookings are read before deletion so their resources and colour can be
				// reused.
				Ressourcenbelegung.DeleteTerminierung(ids2);
				TerminierterArbeitsgang.DeleteTerminierteAGbyAuftrag(ids2);

				// Forwards, the given date is the start and the computed finish becomes the
				// earliest and wished end. Backwards, the given date is the end and the computed
				// start becomes the latest and wished start.
				if(this.planTyp == Planungstyp.vorwärts)
				{
					// Start und muss Fertig, sind zwei verschiedene Kriterien
					startOrEnd = this.startOrEnd;
					möglStartOrEnde = VorwärtsEinplanen(pd, ref messages);
					auftrag.FruehestensFertigAm = möglStartOrEnde;
					auftrag.WunschFertig = möglStartOrEnde;
					auftrag.WunschStart = startOrEnd;
				}
				else
				{
					startOrEnd = RückwärtsEinplanen(pd, ref messages);
					auftrag.SpaetestensBeginnAm = startOrEnd;
					auftrag.WunschStart = startOrEnd;
					auftrag.WunschFertig = this.startOrEnd;
					möglStartOrEnde = this.startOrEnd;
				}
				// Reached only when the planning pass did not throw.
				this.exaktdurchlaufen = true;

				// Statuswechsel 
				if(this.auftrag.Status == FertigungsauftragStatus.Ausgesteuert)
					FAStatiChanger.Ausgesteuert2Terminiert(this.auftrag);
				else if(this.auftrag.Status == FertigungsauftragStatus.Erstellt)
					FAStatiChanger.Erstellt2Terminiert(this.auftrag);

				// Without any booking the user can decline, then the order is unplanned again.
				if(ressourcenBelegungen.Count == 0 && MessageBox.Show(Sprachtools.Translate("Der Terminierung stehen keine Werte bereit (Rüst-/Durchlaufzeiten)!\nSoll trotzdem terminiert werden?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
					Ausplaner.Ausplanen(false, this.auftrag);

				// korrigieren der FA-Daten der Datenobjekte
				foreach(Ressourcenbelegung rb in ressourcenBelegungen)
				{
					if(rb.FeAuID == auftrag.ID)
					{
						rb.Fa_dateVon = startOrEnd.Date;
						rb.Fa_dateBis = möglStartOrEnde.Date;
					}
				}

				// Commit happens before the past check, so a purely past plan is stored even
				// though an error is then shown.
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				// bRBalt is set only by forward planning when bookings that had already begun were
				// kept.
				if(bRBalt)
				{
					if(bRBneu)
						messages = Sprachtools.Translate("Partielle Terminierung: Einige Arbeitsgänge liegen in der Vergangenheit und können nicht neu terminiert werden.\r\n") + messages;
					else
						throw new ApplicationException(Sprachtools.Translate("Kann nicht in die Vergangenheit einplanen."));
				}
				// All collected notes (material lead times, unconfirmed orders, sub-order
				// problems) are shown together in one log window after the commit.
				if(messages != string.Empty)
				{
					EventLogWindow elw = new EventLogWindow(messages, Sprachtools.Translate("Terminierung - Meldungen"));
					elw.ShowDialog(FenvitoBaseForm.MainWindow);
				}
			}
			catch(Exception e)
			{
				// Any failure in the steps above, including the wrong-status and past-planning
				// exceptions, ends up here and makes the method return false.
				FenvitoEvents.Notification(e);
				// On failure the bookings list is emptied and the transaction rolled back.
				ressourcenBelegungen.Clear();
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				ret = false;
			}
			finally
			{
				DBCache(false);
				if(pd != null)
					pd.CloseDialog(false);
			}
			return ret;
		}

		/// <summary>
		/// Finds orders whose technology is an in-house component (beigenfertigung = 1) of the
		/// parent order's technology and whose status allows scheduling. All direct children of one
		/// parent are appended before the method descends into the first of them.
		/// </summary>
		private void GetTerminierbareUnteraufträge(int parentfaid, ArrayList ids, int reccount)
		{
			ArrayList unteraufträge = new ArrayList();
			// The allowed statuses are written into the SQL as their integer enum values, matching
			// the status check in Einplanen.
			string sql = @"SELECT f.auftragid FROM fertigungsauftrag faparent JOIN techposmatzuordnung tpmz 
ON tpmz.obertechnologieid = faparent.technologieid AND tpmz.beigenfertigung = 1 JOIN fertigungsauftrag f 
ON f.technologieid = tpmz.technologieid AND f.estatus in (" + (int)FertigungsauftragStatus.Erstellt + "," + (int)FertigungsauftragStatus.Ausgesteuert + "," + (int)FertigungsauftragStatus.Disponiert + "," + (int)FertigungsauftragStatus.Terminiert + ") AND faparent.auftragid = " + parentfaid;

			using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
				while(dr.Read())
					unteraufträge.Add(dr.GetInt32("auftragid"));

			// A parent without matching children ends its branch here, before any recursion.
			if(unteraufträge.Count == 0)
				return;

			ids.AddRange(unteraufträge);

			// Recursion stops at 50 levels so cyclic structures cannot loop forever.
			if(reccount < 50)
				foreach(int auftragid in unteraufträge)
					GetTerminierbareUnteraufträge(auftragid, ids, reccount + 1);
		}

		/// <summary>
		/// Plans one sub-order inside the parent's transaction and never commits itself. It returns
		/// early with a message on a wrong status or when edit mode is refused. It returns the
		/// finish when planning forwards and the start when backwards, which the parent uses to
		/// shift its own operation.
		/// </summary>
		private DateTime UnterauftragEinplanen(ProgressDialog3 pd, ref string messages, TechPosRessourcenBelegungZuordnung alteTechPosRBZ, bool alteRessourcenBelegungNutzen)
		{
			DateTime startOrEnd;
			DateTime möglStartOrEnde;

			if(this.auftrag.Status != FertigungsauftragStatus.Erstellt
				&& this.auftrag.Status != FertigungsauftragStatus.Ausgesteuert
				&& this.auftrag.Status != FertigungsauftragStatus.Disponiert
				&& this.auftrag.Status != FertigungsauftragStatus.Terminiert)
			{
				messages += Sprachtools.Translate("{0} konnte nicht terminiert werden (falscher Status).\r\n", auftrag.VolleNummer);
				return this.startOrEnd;
			}

			try
			{
				// Only an ApplicationException from QueryEditmode is turned into a message; the
				// finally block with LeaveEditmode is reached only once edit mode was granted.
				this.auftrag.QueryEditmode();
			}
			catch(ApplicationException ex)
			{
				messages = messages + ex.Message;
				return this.startOrEnd;
			}

			try
			{
				TerminierterArbeitsgang.DeleteTerminierteAGbyAuftrag(auftrag.ID);
				Ressourcenbelegung.DeleteTerminierung(auftrag.ID);
				// The constructor was given false for this flag, so the parent's setting replaces
				// it here before any resources are chosen.
				this.alteTechPosRBZ = alteTechPosRBZ;
				this.alteRessourcenBelegungNutzen = alteRessourcenBelegungNutzen;

				// Unlike the main order, a forward sub-order also gets SpaetestensBeginnAm set to
				// its start, and its WunschFertig is left unchanged.
				if(this.planTyp == Planungstyp.vorwärts)
				{
					// Start und muss Fertig, sind zwei verschiedene Kriterien
					startOrEnd = this.startOrEnd;
					möglStartOrEnde = VorwärtsEinplanen(pd, ref messages);
					auftrag.FruehestensFertigAm = möglStartOrEnde;
					auftrag.WunschStart = startOrEnd;
					auftrag.SpaetestensBeginnAm = startOrEnd;
				}
				else
				{
					startOrEnd = RückwärtsEinplanen(pd, ref messages);
					auftrag.SpaetestensBeginnAm = startOrEnd;
					auftrag.WunschFertig = this.startOrEnd;
					auftrag.FruehestensFertigAm = this.startOrEnd;
					möglStartOrEnde = this.startOrEnd;
				}
				this.exaktdurchlaufen = true;

				// Statuswechsel 
				if(this.auftrag.Status == FertigungsauftragStatus.Ausgesteuert)
					FAStatiChanger.Ausgesteuert2Terminiert(this.auftrag);
				else if(this.auftrag.Status == FertigungsauftragStatus.Erstellt)
					FAStatiChanger.Erstellt2Terminiert(this.auftrag);

				// korrigieren der FA-Daten der Datenobjekte
				foreach(Ressourcenbelegung rb in ressourcenBelegungen)
				{
					if(rb.FeAuID == auftrag.ID)
					{
						rb.Fa_dateVon = startOrEnd.Date;
						rb.Fa_dateBis = möglStartOrEnde.Date;
					}
				}
				// Forwards the parent needs the sub-order's finish to push its own start;
				// backwards it passes the end date and reads only the start.
				return this.planTyp == Planungstyp.vorwärts ? möglStartOrEnde : startOrEnd;
			}
			finally
			{
				auftrag.LeaveEditmode();
			}
		}

		/// <summary>
		/// Toggles static caching flags on the time-model, shift-calendar and personnel classes.
		/// Being public and static, the setting affects every user of those classes until it is
		/// switched back.
		/// </summary>
		public static void DBCache(bool useCache)
		{
			ZeitPlanungObjekt.CacheDataFromDB_ZeitmodellCollection = useCache;
			Zeitmodell.CacheDataFromDB_EinsatzplanungCollection = useCache;
			Betriebskalender.Betriebskalender.Betriebskalendar.CacheDataFromDB_GetBetriebskalender = useCache;
			Betriebskalender.Betriebskalender.Abweichung.CacheDataFromDB_Abweichungen = useCache;
			PersonalModul.Personal.CacheDataFromDB = useCache;
			PersonalModul.Leiharbeiter.CacheDataFromDB = useCache;
		}

		/// <summary>
		/// Called once per planning pass; the colour is stamped on every booking that pass creates.
		/// </summary>
		private Color GetFarbe()
		{
			// A colour from earlier bookings of this order is kept so rescheduled bars look the
			// same.
			if(alteTechPosRBZ != null && alteTechPosRBZ.Farbe != Color.White)
				return alteTechPosRBZ.Farbe;
			Color c = FarbFactory.CreateHelleFarbe();
			// Random colours are redrawn until bright enough: a sum of at least 384 and not all of
			// R, G, B below 144, 128, 176.
			while(c.R < 144 && c.G < 128 && c.B < 176 || c.R + c.G + c.B < 384)
				c = FarbFactory.CreateHelleFarbe();
			return c;
		}

		/// <summary>
		/// Walks positions from last to first, starting at the required end. The run is placed so
		/// it ends at the current time, setup so it ends where the run begins, and the next earlier
		/// position ends before this one's wait time. Returns the earliest date reached. Throws
		/// when a booking would start before the database's current time. Material is planned only
		/// after all positions are placed, from the recorded operation starts.
		/// </summary>
		private DateTime RückwärtsEinplanen(ProgressDialog3 pd, ref string messages)
		{
			DateTime ret = this.startOrEnd;

			if(!this.suppressUndoRedoReset)
				UndoRedoLog.ResetAll();
			this.tech = auftrag.Technologie;
			Color farbe = this.GetFarbe();
			int planningProgress = 0;
			if(pd != null)
				pd.SetMaximum(tech.Positioncollection.Count);
			// TechPos ID to the saved operation record; only the first record per ID is kept, and
			// material planning reads its start after the loop.
			Hashtable startTimes = new Hashtable();

			try
			{
				TechnologiePosition tp = null;
				DateTime möglichesStartdatum = new DateTime(0);
				bool neueRunde = false;
				DateTime nächsteRunde = new DateTime(0);
				int minAtta = 0; // Atta enthaelt die Wartezeit eines AG
				// i runs backwards; a repeat round increments i before continue so the loop's
				// decrement lands on the same position again.
				for(int i = tech.Positioncollection.Count - 1; i >= 0; i--)
				{

					tp = tech.Positioncollection[i];
					Arbeitsgang ag = tp.Arbeitsgang;

					bool techPosGebunden = false;

					//Durlauf Zeiten/Rüst Zeiten u.ä. bestimmen
					if(neueRunde)
					{
						möglichesStartdatum = nächsteRunde;
					}
						/// alte Zeitstempel ignorieren, wenn das Konstrukt keine Bedingungen enthaelt
						/// desweiteren entfällt hier der Transport/Wartezeitstempel, da dieser bereits beim durchlauf terminiert wurde, bzw. mit 0 initialisiert ist
					else if(planningProgress == 0)
					{
						möglichesStartdatum = this.startOrEnd;
					}
					else
					{
						// Collects each recorded start time of a later position that has a
						// condition on this one, paired with that condition.
						ArrayList bedingungen = new ArrayList();
						// Backwards, positions after i are already scheduled; their recorded times
						// bound positions they depend on.
						for(int j = tech.Positioncollection.Count - 1; j > i; j--)
						{
							TechnologiePosition tp2 = tech.Positioncollection[j];
							foreach(BedingungPosition bp in tp2.BedingungCollection)
							{
								if(bp.PositionID == tp.PosID)
								{
									foreach(ZeitBedingung bedi in zeitBedingungen)
									{
										if(bedi.TechPosID == tp2.PosID)
										{
											bedingungen.Add(new DictionaryEntry(bedi, bp));
										}
									}
								}
							}
						}
						if(bedingungen.Count > 0)
						{
							techPosGebunden = true;

							int guard = 0;
							int transportzeit = 0;
							// guard is this position's own duration: run minutes times quantity
							// for in-house work, or the outsourcing lead time.
							if(tp.CanEigenleistung)
							{
								if(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null 
									&& tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Wert != 0)
									transportzeit = (int)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN), true).Wert;
								if(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax != null 
									&& tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax.Wert != 0)
									guard = (int)(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN), true).Wert * MengeBestimmen(tp.PosID, auftrag));
							}
							else if(tp.CanFremdleistung && tp.FLTechPos != null)
							{
								guard = GetFLDauerInMin(tp, auftrag, false);
							}

							ArrayList times = new ArrayList();
							foreach(DictionaryEntry de in bedingungen)
							{
								DateTime pdtime = ((ZeitBedingung)de.Key).Zeit;
								BedingungPosition bp = (BedingungPosition)de.Value;
								int subtract = 0;
								// Gleichzeitig measures the full duration forward from the
								// dependent position's recorded time, so this position may end up
								// to that much after it.
								if(bp.BedTyp == BedingungsTyp.Gleichzeitig)
								{
									subtract = guard;
								}
								else if(bp.BedTyp == BedingungsTyp.ProzentFertig)
								{
									// ProzentFertig lets the earlier step run that share past the
									// later one's start; e.g. 100 minutes at 30 % shifts by 70.
									subtract = (int)(guard * (new decimal(100) - bp.BedWertProzent) / new decimal(100));
								}

								// Each bound is measured in shift minutes of the resources this
								// position would use. Without any resources the bound is simply
								// the recorded time minus transport, with no duration added.
								ArrayList ransBaugruppenEinplanung = GetRessourcen(tp, pdtime, subtract, Planungstyp.rückwärts, Bearbeitungstyp.Durchlauf);
								if(ransBaugruppenEinplanung.Count == 0)
									times.Add(pdtime.AddMinutes(-transportzeit));
								else
								{
									skb = new SchichtKapazitätBuilder(ransBaugruppenEinplanung);
									times.Add(EndeBestimmen(subtract, pdtime, skb).AddMinutes(-transportzeit));
								}
							}
							// The normal predecessor time is added as well, so the earliest of all
							// bounds is used.
							times.Add(möglichesStartdatum.AddMinutes(-transportzeit));//fürs abbrechen

							// Sortieren, um den frühesten zu finden
							times.Sort(new DateComparer());
							// The earliest bound wins because every condition and the normal
							// successor limit must all hold.
							möglichesStartdatum = (DateTime)times[0];
						}
					}

					Ressourcenbelegung rb_rüsten = null;
					Ressourcenbelegung rb_durch = null;
					// Transport is subtracted here only on the normal path; condition bounds
					// already include it, and a repeat round resumes from an already adjusted
					// time.
					if(tp.CanEigenleistung && !neueRunde && !techPosGebunden && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Wert != 0)
					{
						int tspause = (int)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN), true).Wert;
						möglichesStartdatum = möglichesStartdatum.AddMinutes(-tspause); // transportzeit abziehen
					}

					// Hand-over point saved as the operation's end, taken after transport but
					// before any outsourcing lead time.
					DateTime rüstübergabe = möglichesStartdatum;

					// Outsourced positions get no booking; only their lead time moves the date
					// back.
					if(!tp.CanEigenleistung && tp.CanFremdleistung && tp.FLTechPos != null)
					{
						int ts = GetFLDauerInMin(tp, auftrag, false);
						möglichesStartdatum = möglichesStartdatum.AddMinutes(-ts);
					}
						
					neueRunde = false;
					/// Durchlauf ///
					if(tp.CanEigenleistung && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax != null && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax.Wert != 0)
					{
						// Example: 2 minutes per piece and a quantity of 50 give 100 minutes; the
						// cast drops any fraction of a minute.
						int tsmax = (int)(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN), true).Wert * MengeBestimmen(tp.PosID, auftrag));
						ArrayList ransDurchlauf = GetRessourcen(tp, möglichesStartdatum, tsmax, Planungstyp.rückwärts, Bearbeitungstyp.Durchlauf);
						if(ransDurchlauf.Count > 0)
						{
							rb_durch = new Ressourcenbelegung(auftrag.ID, tp.PosID, farbe, Bearbeitungstyp.Durchlauf, auftrag.Fertigungsauftragtyp, auftrag.Status);
							rb_durch.InvolvedRessourcen = new ArrayList();
							foreach(IRessourcenInterface ri in ransDurchlauf)
								rb_durch.InvolvedRessourcen.Add(ri.RessourcenHeaderID);
							rb_durch.Balkenbezeichnung = BalkenBezeichnungBauen(tp, false);
							rb_durch.Labelbezeichnung = LabelBezeichnungBauen(tp, false);
							skb = new SchichtKapazitätBuilder(ransDurchlauf);

							// Collision-aware placement: on a clash the ref date moves to the
							// start of the blocking booking and the full duration is placed again
							// before it, so possibleStartdatum becomes this booking's end.
							rb_durch.DateVon = StartBestimmen(auftrag, tsmax, ref möglichesStartdatum, skb, tp, Bearbeitungstyp.Durchlauf, rb_durch.InvolvedRessourcen, false);
							if(rb_durch.DateVon < Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime())
								throw new ApplicationException(Sprachtools.Translate("Die Terminierung würde zu einer Belegung der Ressourcen in der Vergangenheit führen und wird deswegen abgebrochen!"));
							// Uses the date as possibly moved by StartBestimmen, not the date the
							// step began with.
							rb_durch.DateBis = möglichesStartdatum;
							rb_durch.Save();

							bRBneu = true;

							planningProgress = planningProgress + 1;
							möglichesStartdatum = rb_durch.DateVon;
						}
						else
							möglichesStartdatum = möglichesStartdatum.AddMinutes(-tsmax);
					}

					/// Rüsten ///
					DateTime rueckwaertsDurchlaufStart = möglichesStartdatum;
					if(tp.CanEigenleistung && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.Wert != 0)
					{
						int rustdauer = (int)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN), true).Wert;
						ArrayList ransRüsten = GetRessourcen(tp, möglichesStartdatum, rustdauer, Planungstyp.rückwärts, Bearbeitungstyp.Rüst);
						if(ransRüsten.Count > 0)
						{
							rb_rüsten = new Ressourcenbelegung(auftrag.ID, tp.PosID, farbe, Bearbeitungstyp.Rüst, auftrag.Fertigungsauftragtyp, auftrag.Status);
							rb_rüsten.InvolvedRessourcen = new ArrayList();
							foreach(IRessourcenInterface ri in ransRüsten)
								rb_rüsten.InvolvedRessourcen.Add(ri.RessourcenHeaderID);
							rb_rüsten.Balkenbezeichnung = BalkenBezeichnungBauen(tp, true);
							rb_rüsten.Labelbezeichnung = LabelBezeichnungBauen(tp, true);
							skb = new SchichtKapazitätBuilder(ransRüsten);
							// Saved to detect whether StartBestimmen moved the setup end away from
							// the run start.
							DateTime start = möglichesStartdatum;
							rb_rüsten.DateVon = StartBestimmen(auftrag, rustdauer, ref möglichesStartdatum, skb, tp, Bearbeitungstyp.Rüst, rb_rüsten.InvolvedRessourcen, false);
							// If setup had to move around a collision, the run booking no longer
							// adjoins it; both are deleted and the position redone with i++ from
							// the moved time.
							if(tp.CanEigenleistung && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax != null && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax.Wert != 0 && start != möglichesStartdatum)
							{
								i++;
								neueRunde = true;
								nächsteRunde = möglichesStartdatum; // gemerkten Termin holen (möglicher Termin nach Durchlaufterminierung)
								rb_rüsten.Delete();
								rb_durch.Delete();
								continue;
							}
							else
							{
								if(rb_rüsten.DateVon < Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime())
									throw new ApplicationException(Sprachtools.Translate("Die Terminierung würde zu einer Belegung der Ressourcen in der Vergangenheit führen und wird deswegen abgebrochen!"));
								rb_rüsten.DateBis = möglichesStartdatum;
								rb_rüsten.Save();

								bRBneu = true;

								planningProgress = planningProgress + 1;
							}
						}
						else
							möglichesStartdatum = möglichesStartdatum.AddMinutes(-rustdauer);
					}

					// Sub-orders and wait time are counted from the start of the run phase, before
					// setup.
					möglichesStartdatum = rueckwaertsDurchlaufStart;
					// Backwards, the date passed in becomes the sub-order's required end;
					// UnteraufträgeTerminieren changes it only when planning forwards.
					if(unteraufträgeTerminieren)
						UnteraufträgeTerminieren(pd, tp, ref möglichesStartdatum, ref messages);
					// jetzt noch die Wartezeit abziehen
					if(tp.CanEigenleistung && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.Wert != 0)
						minAtta = (int)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN), true).Wert;
					else
						minAtta = 0;
					// Operation start recorded before the wait time, so the wait only affects
					// earlier positions.
					DateTime agStart = möglichesStartdatum;

					möglichesStartdatum = möglichesStartdatum.AddMinutes(-minAtta);
						
					if(rb_durch != null)
						this.ressourcenBelegungen.Insert(0, rb_durch);
					if(rb_rüsten != null)
						this.ressourcenBelegungen.Insert(0, rb_rüsten);

					// The operation record spans from the start of its run phase to the hand-over
					// point.
					TerminierterArbeitsgang fa = new TerminierterArbeitsgang(this.auftrag.ID, FindFapbyTechPosID(tp.ID).ID, agStart, rüstübergabe);
					fa.Save();
					if(!startTimes.ContainsKey(tp.ID))
						startTimes.Add(tp.ID, fa);
					if(this.dispositionAktualisieren)
						AutoDispo.UpdateDisposition(tp, this.auftrag.ID, agStart);

                    // Bedingungen in die Tabelle schreiben
                    if (tp.BedingungCollection.Count > 0)
                    {
                        // The recorded time already includes this position's wait time, and
                        // earlier positions with conditions on it bound themselves by it.
                        ZeitBedingung bed = new ZeitBedingung();
                        bed.TechPosID = tp.ID;
                        bed.Zeit = möglichesStartdatum;
                        zeitBedingungen.Add(bed);

                        // Startdatum von AG, die Bedingungen haben, immer auf den Planungstermin zurücksetzen
                        möglichesStartdatum = this.startOrEnd;
                    }

                    // Pool-Cache wieder löschen
                    RessourcenAuflöser.maschinen_aus_pools.Clear();

                    // Keeps the earliest date of all positions as the order's start.
                    if (ret > möglichesStartdatum)
                        ret = möglichesStartdatum;

                    if (pd != null)
                        pd.Increment(1);
				}
			}
			catch(WindowsControlLibrary.FenvitoDuplicateEntryException dee)
			{
				// Other exceptions are rethrown as a plain Exception carrying only the message
				// text, which Einplanen then shows.
				throw new WindowsControlLibrary.FenvitoDuplicateEntryException(Sprachtools.Translate("Der einzuplanende Auftrag ist bereits eingeplant!"), dee);
			}
			catch(Exception e)
			{
				throw new Exception(e.Message);
			}

			// Materialplanung ohne Rekursion für diesen Auftrag (sonst wird die Materialplanung für die Unteraufträge doppelt ausgeführt)
			if(this.matTyp != Materialplanungstyp.aus)
			{
				for(int i = 0; i < tech.Positioncollection.Count; i++)
				{
					TechnologiePosition tp = tech.Positioncollection[i];
					// Only in-house positions that received an operation record take part; their
					// material is needed by that operation's start.
					if(tp.CanEigenleistung && startTimes.ContainsKey(tp.ID))
					{
						TerminierterArbeitsgang ta = (TerminierterArbeitsgang)startTimes[tp.ID];
						MaterialplanungRückwärts(tp, ta.Start, ref messages);
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Walks positions in collection order from the start date. For each position it adds wait
		/// time, shifts for outsourcing, sub-orders and material, places setup and then run, and
		/// adds transport for the next position. Already started setup and run bookings are kept
		/// from the old plan. Returns the latest date reached, which the caller stores as the
		/// earliest finish.
		/// </summary>
		private DateTime VorwärtsEinplanen(ProgressDialog3 pd, ref string messages)
		{
			DateTime ret = this.startOrEnd;

			if(!suppressUndoRedoReset)
				UndoRedoLog.ResetAll();
			// Database time taken once, so every past check in this pass compares with the same
			// moment.
			DateTime now = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();

			this.tech = auftrag.Technologie;
			Color farbe = this.GetFarbe();
			int planningProgress = 0;
			if(pd != null)
				pd.SetMaximum(tech.Positioncollection.Count);
			string techPosDescription = "";
			try
			{
				if(this.startOrEnd < now)
				{
					// A start in the past is allowed only for an already scheduled order whose
					// earliest booking has begun.
					if(auftrag.Status != FertigungsauftragStatus.Terminiert || alteTechPosRBZ.GetStartFrühesteRessourcenBelegung() > now)
						throw new ApplicationException(Sprachtools.Translate("Kann nicht in die Vergangenheit einplanen."));
				}

				// Annahme: Hier folgen unten die AG in der richtigen Reihenfolge
				bool neueRunde = false;
				DateTime nächsteRunde = new DateTime(0);
				DateTime möglichesStartdatum = this.startOrEnd;
				int minAtta = 0; // Atta enthaelt die Transportzeit eines AG
				for(int i = 0; i < this.tech.Positioncollection.Count; i++)
				{
					// TechnologiePosition OHNE Rekursion!
					// Arbeitsgangposition
					TechnologiePosition tp = this.tech.Positioncollection[i];
					BedingungenAnalysierenVWT(this.tech, tp.PosID);
					// Arbeitsgang
					Arbeitsgang ag = tp.Arbeitsgang;

					// Prefix prepended to any exception message, so an error names the order and
					// the position being planned.
					techPosDescription = Sprachtools.Translate("Terminierung abgebrochen, Fehler in {0}, Position {1} ({2} - {3}):\r\n", auftrag.VolleNummer, tp.PositionsNummer, ag.Nummer, ag.Bezeichnung);

					if(neueRunde)
						möglichesStartdatum = nächsteRunde;
					else if(planningProgress != 0 && this.techPosStartzeiten.Count != 0)
					{
						foreach(TechPosStartzeit tpstzeit in this.techPosStartzeiten)
						{
							if(tpstzeit.TechPosID == tp.PosID)
							{
								tpstzeit.Zeiten.Sort(new ZeitBedingungComparer());
								// The latest start reported by conditions wins, since all must be
								// met.
								möglichesStartdatum = ((ZeitBedingung)tpstzeit.Zeiten[tpstzeit.Zeiten.Count-1]).Zeit; // den spätesten Startzeitpunkt holen
								break;
							}
						}
					}

					Ressourcenbelegung rb_rüsten = null;
					Ressourcenbelegung rb_durch = null;
					// Wait time comes before setup when planning forwards and is skipped on a
					// repeat round, whose remembered time already includes it.
					if(tp.CanEigenleistung && !neueRunde && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.Wert != 0)
						möglichesStartdatum = möglichesStartdatum.AddMinutes((int)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN), true).Wert);

					// Operation start saved in the operation record and used for disposition; it
					// moves with the setup end only when that is later.
					DateTime rusDateVon = möglichesStartdatum;

					if(!tp.CanEigenleistung && tp.CanFremdleistung && tp.FLTechPos != null)
						möglichesStartdatum = möglichesStartdatum.AddMinutes(GetFLDauerInMin(tp, auftrag, false));
					// Running end of the operation: advanced by setup and run, and used as the
					// hand-over point.
					DateTime rueckDateVon = möglichesStartdatum;

					// Each sub-order's finish can only push this position's start later.
					if(unteraufträgeTerminieren)
						UnteraufträgeTerminieren(pd, tp, ref möglichesStartdatum, ref messages);

					//Material Planung
					if(this.matTyp != Materialplanungstyp.aus)
						if(tp.CanEigenleistung && !neueRunde)
							MaterialplanungVorwärts(tp, ref möglichesStartdatum, ref messages);

					neueRunde = false;
					
					if(tp.CanEigenleistung && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.Wert != 0)
					{
						// Rüstzeiten
						bool neueRueRunde = true;
						
						// Steps already begun keep their old booking; a copy is saved and flagged
						// as old.
						if(möglichesStartdatum <= now)
						{
							neueRueRunde = false;
							// When no old setup booking exists, nothing is booked for this setup
							// and the end stays where it was.
							Ressourcenbelegung realRb_rüsten = this.alteTechPosRBZ.RessourcenbelegungRüsten(tp.ID);
							if(realRb_rüsten != null)
							{
								if(realRb_rüsten.DateVon <= now)
								{
									rb_rüsten = new Ressourcenbelegung(realRb_rüsten);
									if(möglichesStartdatum < rb_rüsten.DateBis)
									{
										möglichesStartdatum = rb_rüsten.DateBis;
										rusDateVon = möglichesStartdatum;
									}
									planningProgress++;
									rb_rüsten.Save();

									bRBalt = true;
									rueckDateVon = rb_rüsten.DateBis;
								}
								else
								{
									// An old setup not yet begun is replanned from the next
									// minute.
									möglichesStartdatum = now.AddMinutes(1);
									neueRueRunde = true;
								}
							}
						}
							
						if(neueRueRunde)
						{
							int rustdauer = (int)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN), true).Wert;

							ArrayList ransRüsten = this.GetRessourcen(tp, möglichesStartdatum, rustdauer, Planungstyp.vorwärts, Bearbeitungstyp.Rüst);

							if(ransRüsten.Count > 0)
							{
								rb_rüsten = new Ressourcenbelegung(auftrag.ID, tp.PosID, farbe, Bearbeitungstyp.Rüst, auftrag.Fertigungsauftragtyp, auftrag.Status);
								rb_rüsten.InvolvedRessourcen = new ArrayList();
								foreach(IRessourcenInterface ri in ransRüsten)
									rb_rüsten.InvolvedRessourcen.Add(ri.RessourcenHeaderID);
								rb_rüsten.Balkenbezeichnung = BalkenBezeichnungBauen(tp, true);
								rb_rüsten.Labelbezeichnung = LabelBezeichnungBauen(tp, true);
								skb = new SchichtKapazitätBuilder(ransRüsten);

								//vorständig die Maschinen bestimmen an denen gearbeitet werden soll und den Start bestimmen
								DateTime rüstBeginn;
								// Otherwise setup is placed so it ends at the possible start,
								// counting its minutes backwards through the shifts. Example:
								// possible start 10:00 and 30 minutes of setup in an unbroken
								// shift give 09:30, raised to 09:45 if planning started at 09:45.
								if(möglichesStartdatum == this.startOrEnd)
									rüstBeginn = möglichesStartdatum;
								else
									rüstBeginn = StartBestimmen(rustdauer, möglichesStartdatum, skb);
					
								// No setup booking may start before the planning start.
								if(rüstBeginn < this.startOrEnd) // keine Ressourcenbelegung vor Planungsstart
									rüstBeginn = this.startOrEnd;
								// Collision-aware forward placement; rüstBeginn moves past any
								// blocking booking and the returned end becomes the setup's end.
								rb_rüsten.DateBis = EndeBestimmen(auftrag, rustdauer, ref rüstBeginn, skb, tp, Bearbeitungstyp.Rüst, rb_rüsten.InvolvedRessourcen, this.techPosStartzeiten, false);

								rb_rüsten.DateVon = rüstBeginn;
								// The start only moves later; a setup ending before the current
								// possible start leaves it unchanged.
								if(möglichesStartdatum < rb_rüsten.DateBis)
								{
									möglichesStartdatum = rb_rüsten.DateBis;
									rusDateVon = möglichesStartdatum;
								}
								planningProgress++;
								rb_rüsten.Save();

								bRBneu = true;
								rueckDateVon = rb_rüsten.DateBis;
							}
							else
								rueckDateVon = rueckDateVon.AddMinutes(rustdauer);
						}
					}
					if(tp.CanEigenleistung && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax != null && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax.Wert != 0)
					{
						// Run start before collision handling, compared with now to decide whether
						// the run is replanned.
						DateTime beginn = möglichesStartdatum;
						int tsmax = (int)(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN), true).Wert * MengeBestimmen(tp.PosID, auftrag));
						ArrayList ransDurchlauf = this.GetRessourcen(tp, möglichesStartdatum, tsmax, Planungstyp.vorwärts, Bearbeitungstyp.Durchlauf);
						if(ransDurchlauf.Count > 0)
						{
							rb_durch = new Ressourcenbelegung(this.auftrag.ID, tp.PosID, farbe, Bearbeitungstyp.Durchlauf, this.auftrag.Fertigungsauftragtyp, this.auftrag.Status);
							rb_durch.InvolvedRessourcen = new ArrayList();
							foreach(IRessourcenInterface ri in ransDurchlauf)
								rb_durch.InvolvedRessourcen.Add(ri.RessourcenHeaderID);
							rb_durch.Balkenbezeichnung = BalkenBezeichnungBauen(tp, false);
							rb_durch.Labelbezeichnung = LabelBezeichnungBauen(tp, false);
							skb = new SchichtKapazitätBuilder(ransDurchlauf);

							//Zeitpunkt bestimmen an dem die Termine an der Maschine vorüber sind!
							DateTime start = möglichesStartdatum;
							// EndeBestimmen moves possibleStartdatum past every blocking booking
							// to the real run start and reports condition progress to later
							// positions.
							rb_durch.DateBis = EndeBestimmen(auftrag, tsmax, ref möglichesStartdatum, skb, tp, Bearbeitungstyp.Durchlauf, rb_durch.InvolvedRessourcen, this.techPosStartzeiten, false);

							// A run starting in the future is planned anew; otherwise the old run
							// booking is kept.
							if(beginn > now)
							{
								// Starzeitkollision, Durchlaufzeiten eines AGs, dessen Anfang und Ende nicht neu terminiert wurden verhindern!
								if(tp.CanEigenleistung && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.Wert != 0 && start != möglichesStartdatum)
								{
									// Run moved by collisions no longer follows setup; both are
									// deleted and the position repeated with i-- from the new
									// time.
									i--;
									neueRunde = true;
									nächsteRunde = möglichesStartdatum; // gemerkten Termin holen (möglicher Termin nach Durchlaufterminierung)
									rb_rüsten.Delete();
									rb_durch.Delete();
									continue;
								}
								else
									this.bRBneu = true;
							}
							else
							{
								// A run that had already begun is not replanned: the new booking
								// is discarded and a copy of the old one is used, or none at all
								// when no old run exists.
								rb_durch.Reject();
								Ressourcenbelegung realRb_durch = this.alteTechPosRBZ.RessourcenbelegungDurchlauf(tp.ID);
								if(realRb_durch != null)
								{
									rb_durch = new Ressourcenbelegung(realRb_durch);
									bRBalt = true;
								}
								else
									rb_durch = null;
							}

							if(rb_durch != null)
							{
								// Both paths take the run start found by EndeBestimmen.
								rb_durch.DateVon = möglichesStartdatum;
								rb_durch.Save();

								// The operation end becomes the run booking's end.
								rueckDateVon = rb_durch.DateBis;
								planningProgress++;
							}	
							else
								rueckDateVon = rueckDateVon.AddMinutes(tsmax);
						}
						else
								rueckDateVon = rueckDateVon.AddMinutes(tsmax);
					}

					if(tp.CanEigenleistung && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null && tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Wert != 0)
						minAtta = (int)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN), true).Wert;
					else
						minAtta = 0;
					// The hand-over time excludes transport, which only delays the next position.
					DateTime uebergabe = rueckDateVon;
					// Transport is added only to the next position's start, not to this
					// operation's end.
					möglichesStartdatum = rueckDateVon.AddMinutes(minAtta);

					if(rb_rüsten != null)
						this.ressourcenBelegungen.Add(rb_rüsten);
					if(rb_durch != null)
						this.ressourcenBelegungen.Add(rb_durch);

					// The operation record spans from its start to the hand-over point.
					TerminierterArbeitsgang fa = new TerminierterArbeitsgang(this.auftrag.ID, FindFapbyTechPosID(tp.ID).ID, rusDateVon, uebergabe);
					fa.Save();
					if(this.dispositionAktualisieren)
						AutoDispo.UpdateDisposition(tp, this.auftrag.ID, rusDateVon);


					RessourcenAuflöser.maschinen_aus_pools.Clear();

					// Keeps the latest date reached as the forward finish.
					if(möglichesStartdatum > ret)
						ret = möglichesStartdatum;

					if(pd != null)
						pd.Increment(1);
				}
			}
			catch(WindowsControlLibrary.FenvitoDuplicateEntryException e)
			{
				// Other exceptions are rethrown as plain Exception with the position prefix added
				// to the message.
				throw new WindowsControlLibrary.FenvitoDuplicateEntryException(Sprachtools.Translate("Der einzuplanende Fertigungsauftrag ist bereits eingeplant!"), e);
			}
			catch(Exception e)
			{
				string exceptionMessage = techPosDescription + e.Message;
				throw new Exception(exceptionMessage);
			}

			return ret;
		}
		
		/// <summary>
		/// Schedules the sub-order of each in-house assembly position through a child planner that
		/// shares this planner's booking list and caches. A forward child starts at this planner's
		/// start date; a backward child must end at the given date. The progress dialog is reused
		/// for the child and restored afterwards.
		/// </summary>
		private void UnteraufträgeTerminieren(ProgressDialog3 pd, TechnologiePosition techPos, ref DateTime möglStartOrEnde, ref string messages)
		{
			int max = pd.ProgressBar.Maximum;
			int val = pd.ProgressBar.Value;
			foreach(BaugruppenPosition bp in techPos.BaugruppenCollection)
				if(bp.CanEigenleistung)
				{
					Fertigungsauftrag unterauftrag = this.auftrag.GetUnterAuftrag(bp.MatZuOrdnungID);
					if(unterauftrag != null)
					{
						// Sub-orders share the booking list and caches so stock, orders and lead
						// times are consumed once for the whole run.
						Einplaner unterauftragEinplaner = new Einplaner(ref unterauftrag, this.planTyp, this.matTyp, this.planTyp == Planungstyp.vorwärts ? this.startOrEnd : möglStartOrEnde, this.suppressUndoRedoReset, true, this.dispositionAktualisieren, false);
						unterauftragEinplaner.ressourcenBelegungen = this.ressourcenBelegungen;
						// Called only for its side effect of caching the assembly's calculation ID
						// for the child technology, so the child's lookups start from the parent's
						// calculation.
						this.GetBGGrundlagenID(this.GetKalkAGGrundlagenID(techPos, false), bp.TechnologieID);
						unterauftragEinplaner.ht_BGGrundlagenIDs = this.ht_BGGrundlagenIDs;
						unterauftragEinplaner.ht_AGGrundlagenIDs = this.ht_AGGrundlagenIDs;
						unterauftragEinplaner.ht_Lagerinfo = this.ht_Lagerinfo;
						unterauftragEinplaner.ht_FLDauerInMin = this.ht_FLDauerInMin;
						unterauftragEinplaner.ht_LieferInMin = this.ht_LieferInMin;
						pd.ProgressBar.Value = 0;
						pd.Text = Sprachtools.Translate("{0} wird eingeplant!", unterauftrag.ToString());
						DateTime möglEnde = unterauftragEinplaner.UnterauftragEinplanen(pd, ref messages, alteTechPosRBZ, alteRessourcenBelegungNutzen);
						// Forwards, the operation cannot start before its sub-order finishes.
						if(this.planTyp == Planungstyp.vorwärts && möglEnde > möglStartOrEnde)
							möglStartOrEnde = möglEnde;
						// Old and new booking flags from the child are merged, so Einplanen judges
						// partial or past scheduling over the whole tree.
						this.bRBneu = bRBneu || unterauftragEinplaner.bRBneu;
						this.bRBalt = bRBalt || unterauftragEinplaner.bRBalt;
					}
				}
			pd.Text = Sprachtools.Translate("{0} wird eingeplant!", auftrag.ToString());
			pd.ProgressBar.Value = 0;
			// The progress bar is restored after the sub-orders reset it.
			pd.ProgressBar.Maximum = max;
			pd.ProgressBar.Value = val;
		}

		/// <summary>
		/// Looks up the assembly calculation basis below a given operation basis. Returns -1 when
		/// either ID is not positive or no row exists, and caches that result too, so each
		/// technology is queried at most once.
		/// </summary>
		private int GetBGGrundlagenID(int kalkAGGrundlagenID, int technologieID)
		{
			if(this.ht_BGGrundlagenIDs.ContainsKey(technologieID))
				return (int)this.ht_BGGrundlagenIDs[technologieID];
			int bggid = -1;
			if(kalkAGGrundlagenID > 0 && technologieID > 0)
				using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT g.kalkbggrundlagenid FROM kalkbggrundlagen g JOIN techposmatzuordnung tpmz ON tpmz.techposmatzuordnungid = g.techposmatzuordnungid WHERE tpmz.technologieid = " + technologieID + " AND kalkaggrundlagenid = " + kalkAGGrundlagenID))
					if(dr.Read())
						bggid = dr.GetInt32("kalkbggrundlagenid");
			this.ht_BGGrundlagenIDs.Add(technologieID, bggid);
			return bggid;
		}

		/// <summary>
		/// Finds the operation calculation basis ID for a position and caches it, including -1 when
		/// none is found. A known assembly basis for the technology is tried first. Otherwise all
		/// bases of the position are read; one belonging to a current calculation (baktuell = 1)
		/// counts as a hit. Without hauptAuftragZuerst the first hit is returned; with it, parents
		/// are followed upwards and the last hit found is kept.
		/// </summary>
		private static int GetKalkAGGrundlagenIDStatic(TechnologiePosition techPos, bool hauptAuftragZuerst, Hashtable ht_AGGrundlagenIDs, Hashtable ht_BGGrundlagenIDs)
		{
			if(ht_AGGrundlagenIDs.ContainsKey(techPos.ID))
				return (int)ht_AGGrundlagenIDs[techPos.ID];
			ArrayList ids = new ArrayList();
			if(ht_BGGrundlagenIDs.ContainsKey(techPos.Technologie.ID))
				using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT kalkaggrundlagenid FROM kalkaggrundlagen WHERE kalkbggrundlagenid = " + (int)ht_BGGrundlagenIDs[techPos.Technologie.ID] + " AND techposid = " + techPos.ID))
					if(dr.Read())
					{
						int kalkaggrundlageid = dr.GetInt32("kalkaggrundlagenid");
						ht_AGGrundlagenIDs.Add(techPos.ID, kalkaggrundlageid);
						return kalkaggrundlageid;
					}
			// Each entry starts as [parent basis ID, own basis ID]; parent IDs found later are
			// inserted at the front.
			ArrayList tree = new ArrayList();
			using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT a.kalkaggrundlagenid, k.kalkulationsid, ap.kalkaggrundlagenid AS parentid FROM kalkaggrundlagen a LEFT JOIN kalkulation k ON k.kalkulationsid = a.kalkulationid AND k.baktuell = 1 LEFT JOIN kalkbggrundlagen b ON b.kalkbggrundlagenid = a.kalkbggrundlagenid LEFT JOIN kalkaggrundlagen ap ON b.kalkaggrundlagenid = ap.kalkaggrundlagenid WHERE a.techposid = " + techPos.ID))
			{
				while(dr.Read())
				{
					//wenn der AGgrId ein Hauptauftrag angehängt ist
					if(!dr.IsDBNull("kalkulationsid"))
					{
						int gefundeneid = dr.GetInt32("kalkaggrundlagenid");
						ids.Add(gefundeneid);
						if(!hauptAuftragZuerst)
						{
							ht_AGGrundlagenIDs.Add(techPos.ID, gefundeneid);
							return gefundeneid;
						}
					}
					if(!dr.IsDBNull("parentid"))
					{
						ArrayList l = new ArrayList();
						l.Add(dr.GetInt32("parentid"));
						l.Add(dr.GetInt32("kalkaggrundlagenid"));
						tree.Add(l);
					}
				}
				tree.Sort(new ArrayListComparerFirstElementAsc());
			}
			// Each entry of tree is a path from a parent upwards, first element being the next
			// ancestor to look up; at most 50 levels are walked.
			for(int lvl = 0; lvl < 50 && tree.Count > 0; lvl++)
			{
				ArrayList l = (ArrayList)tree[0];
				// Comma list of the first element of each path, used in the IN clause of the next
				// query.
				string sids = "" + (int)l[0];
				for(int i = 1; i < tree.Count; i++)
				{
					l = (ArrayList)tree[i];
					sids += "," + (int)l[0];
				}
				// Cursor into tree, advanced together with the ordered query rows.
				int found = 0;
				using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT a.kalkaggrundlagenid, k.kalkulationsid, ap.kalkaggrundlagenid AS parentid FROM kalkaggrundlagen a LEFT JOIN kalkulation k ON k.kalkulationsid = a.kalkulationid AND k.baktuell = 1 LEFT JOIN kalkbggrundlagen b ON b.kalkbggrundlagenid = a.kalkbggrundlagenid LEFT JOIN kalkaggrundlagen ap ON b.kalkaggrundlagenid = ap.kalkaggrundlagenid WHERE a.kalkaggrundlagenid IN(" + sids + ") ORDER BY a.kalkaggrundlagenid"))
				{
					while(dr.Read())
					{
						int id = dr.GetInt32("kalkaggrundlagenid");
						// tree is sorted ascending by first element and the query is ordered by
						// ID, so a single forward cursor matches rows to paths.
						while((int)((ArrayList)tree[found])[0] < id && found < tree.Count - 1)
							found++;
						if((int)((ArrayList)tree[found])[0] == id)
						{
							l = (ArrayList)tree[found];
							if(!dr.IsDBNull("kalkulationsid"))
							{
								// The last element of the path is the original starting
								// kalkaggrundlagenid, so the hit is reported for the position
								// itself, not for the ancestor.
								int gefundeneid = (int)l[l.Count - 1];
								ids.Add(gefundeneid);
								if(!hauptAuftragZuerst)
								{
									ht_AGGrundlagenIDs.Add(techPos.ID, gefundeneid);
									return gefundeneid;
								}
							}
							if(!dr.IsDBNull("parentid"))
								l.Insert(0, dr.GetInt32("parentid"));
						}
					}
				}
				// Paths that gained no new ancestor this round are shorter than lvl + 3 and drop
				// out; the walk ends when none grow.
				for(int i = tree.Count - 1; i >= 0; i--)
					if(((ArrayList)tree[i]).Count < lvl + 3)
						tree.RemoveAt(i);
				tree.Sort(new ArrayListComparerFirstElementAsc());
			}
			// -1 means no calculation basis was found; callers only query further when the ID is
			// greater than zero.
			int ret = ids.Count > 0 ? (int)ids[ids.Count - 1] : -1;
			ht_AGGrundlagenIDs.Add(techPos.ID, ret);
			return ret;
		}

		private int GetKalkAGGrundlagenID(TechnologiePosition techPos, bool hauptAuftragZuerst)
		{
			return GetKalkAGGrundlagenIDStatic(techPos, hauptAuftragZuerst, ht_AGGrundlagenIDs, ht_BGGrundlagenIDs);
		}

		/// <summary>
		/// Returns the assumed delivery lead time in minutes for a material or bought assembly.
		/// Zero need gives 0 without caching. Otherwise the sources are tried in turn: the lead
		/// time in the calculation, supplier price scales, general price scales, then the article's
		/// order lead time. The result is cached per material assignment, so the first quantity
		/// asked decides it.
		/// </summary>
		private int GetMatBGLieferzeitInMin(MatZuordnungBase mp, TechnologiePosition techPos, Fertigungsauftrag auftrag, bool hauptauftragZuerst, decimal benötigtVKE)
		{
			if(benötigtVKE <= 0)
				return 0;

			if(this.ht_LieferInMin.ContainsKey(mp.MatZuOrdnungID))
				return (int)this.ht_LieferInMin[mp.MatZuOrdnungID];

			int ret = 0;

			int kalkAGGrundlagenID = this.GetKalkAGGrundlagenID(techPos, hauptauftragZuerst);
			if(kalkAGGrundlagenID > 0)
			{
				// Material positions read the purchase price row of their material basis;
				// assemblies read the row of their assembly basis.
				string sql = mp is MaterialPosition ? "SELECT e.lieferzeit, e.lieferzeitwe FROM kalkmatgrundlagen m JOIN kalkekp e ON e.kalkmatgrundlagenid = m.kalkmatgrundlagenid WHERE m.kalkaggrundlagenid = " + kalkAGGrundlagenID : "SELECT e.lieferzeit, e.lieferzeitwe FROM kalkbggrundlagen b JOIN kalkekp e ON e.kalkbggundlagenid = b.kalkbggrundlagenid WHERE b.kalkaggrundlagenid = " + kalkAGGrundlagenID;
				using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
					if(dr.Read())
					{
						WertEinheit lz = WE.GetWertEinheit(dr, "lieferzeit");
						// A missing or zero calculation lead time is not cached and falls through
						// to the price scales.
						if(lz != null && lz.Wert > 0)
						{
							ret = (int)lz.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN), true).Wert;
							this.ht_LieferInMin.Add(mp.MatZuOrdnungID, ret);
							return ret;
						}
					}
			}

			ArtikelModul.Rabatte.RabattCollection rcol;
			ArtikelModul.Artikel matArt;
			if(mp is MaterialPosition)
			{
				MaterialPosition matpos = (MaterialPosition)mp;
				matArt = matpos.Artikel;
				// Material positions first try the price scales of their own supplier.
				rcol = RabattCollection.EinkaufArtikelStaffelpreise(matArt, benötigtVKE, false, matpos.LieferantID);
				ret = this.GetKürzesteLieferzeit(rcol);
				if(ret > 0)
				{
					this.ht_LieferInMin.Add(mp.MatZuOrdnungID, ret);
					return ret;
				}
				// A direct article without a supplier lead time is taken as available at once, and
				// 0 is cached.
				if(matpos.IsDirektArtikel)
				{
					this.ht_LieferInMin.Add(mp.MatZuOrdnungID, 0);
					return 0;
				}
			}
			else
			{
				BaugruppenPosition bgpos = (BaugruppenPosition)mp;
				// Assemblies use the default variant of their base article for all further
				// lookups.
				matArt = bgpos.Technologie.BasisArtikel.DefaultVariante;
			}
			rcol = RabattCollection.EinkaufArtikelStaffelpreise(matArt, benötigtVKE, false);
			ret = this.GetKürzesteLieferzeit(rcol);
			if(ret > 0)
			{
				this.ht_LieferInMin.Add(mp.MatZuOrdnungID, ret);
				return ret;
			}

			{
				// Last fallback; a missing order lead time leaves 0, which is cached like any
				// other result.
				WertEinheit lz = matArt.VorlaufBestellung;
				if(lz != null)
				{
					// The copy is discarded, so ConvertTo below changes the article's own
					// VorlaufBestellung value.
					new WertEinheit(lz);
					lz.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN));
					ret = (int)lz.Wert;
				}
				this.ht_LieferInMin.Add(mp.MatZuOrdnungID, ret);
				return ret;
			}
		}

		/// <summary>
		/// Returns the shortest positive lead time in minutes over all price scales, or 0 when no
		/// scale has one.
		/// </summary>
		private int GetKürzesteLieferzeit(ArtikelModul.Rabatte.RabattCollection rcol)
		{
			int ret = 0;

			foreach(ArtikelModul.Rabatte.Rabatt r in rcol.Rabatte)
				if(r.Lieferzeit != null && r.Lieferzeit.Wert > 0)
				{
					// Tage in Minuten umwandeln
					r.Lieferzeit.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN));
					// ret == 0 means none found yet, so the first positive lead time is always
					// taken and then only shorter ones.
					if(r.Lieferzeit.Wert < ret || ret == 0)
						ret = (int)r.Lieferzeit.Wert;
				}
			return ret;
		}

		/// <summary>
		/// Convenience wrapper over the static version that drops the price, supplier and found
		/// outputs.
		/// </summary>
		private int GetFLDauerInMin(TechnologiePosition techPos, Fertigungsauftrag auftrag, bool hauptauftragZuerst)
		{
			decimal preis;
			string lieferantName;
			bool found;
			return GetFLDauerInMinStatic(techPos, auftrag, hauptauftragZuerst, this.ht_AGGrundlagenIDs, this.ht_BGGrundlagenIDs, this.ht_FLDauerInMin, out preis, out lieferantName, out found);
		}

		/// <summary>
		/// Public so that callers outside the planner can also read the outsourcing price and
		/// supplier. found becomes true as soon as a calculation row exists, even when its lead
		/// time is zero. A cache hit returns at once, leaving found false and price 0.
		/// </summary>
		public static int GetFLDauerInMinStatic(TechnologiePosition techPos, Fertigungsauftrag auftrag, bool hauptauftragZuerst, Hashtable ht_AGGrundlagenIDs, Hashtable ht_BGGrundlagenIDs, Hashtable ht_FLDauerInMin, out decimal preis, out string lieferantName, out bool found)
		{
			int ret = 0;
			preis = 0;
			lieferantName = "";
			found = false;
			// Cached per position; when the calculation gives no lead time the outsourcing lead
			// time is used and cached.
			if(ht_FLDauerInMin.ContainsKey(techPos.ID))
				return (int)ht_FLDauerInMin[techPos.ID];
			int kalkAGGrundlagenID = GetKalkAGGrundlagenIDStatic(techPos, hauptauftragZuerst, ht_AGGrundlagenIDs, ht_BGGrundlagenIDs);
			if(kalkAGGrundlagenID > 0)
				using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT e.lieferzeit, e.lieferzeitwe, e.fpek, e.alieferant FROM kalkflgrundlagen f JOIN kalkekp e ON e.kalkflgrundlagenid = f.kalkflgrundlagenid WHERE f.kalkaggrundlagenid = " + kalkAGGrundlagenID))
					if(dr.Read())
					{
						found = true;
						WertEinheit lz = WE.GetWertEinheit(dr, "lieferzeit");
						ret = (int)lz.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN), true).Wert;

						preis = dr.GetNullsafeDecimal("fpek");
						lieferantName = dr.GetNullsafeString("alieferant");

						// A lead time of zero from the calculation falls through to the
						// outsourcing lead time of the position.
						if(ret != 0)
						{
							ht_FLDauerInMin.Add(techPos.ID, ret);
							return ret;
						}
					}
			// Fremdleistungsvorlaufzeit holen
			ret = (int)techPos.FLTechPos.Vorlaufzeit.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN), true).Wert;

			ht_FLDauerInMin.Add(techPos.ID, ret);
			return ret;
		}

		/// <summary>
		/// Two-level cache of stock info per article and store. The same LagerInfo object is
		/// returned to every caller, and sub-orders share the table, so stock reductions and order
		/// lists stored on it last for the whole run.
		/// </summary>
		private LagerInfo GetLagerInfo(int artikelID, Lager lager)
		{
			Hashtable lagerBereichen;
			int zweiterKey = lager == null ? 0 : lager.ID;
			if(this.ht_Lagerinfo.Contains(artikelID))
				lagerBereichen = (Hashtable)this.ht_Lagerinfo[artikelID];
			else
			{
				lagerBereichen = new Hashtable();
				this.ht_Lagerinfo.Add(artikelID, lagerBereichen);
			}
			if(lagerBereichen.Contains(zweiterKey))
				return (LagerInfo)lagerBereichen[zweiterKey];
			LagerInfo ret = Lagerverwaltung.GetLagerInfo(artikelID, lager);
			lagerBereichen.Add(zweiterKey, ret);
			return ret;
		}

		/// <summary>
		/// For each material position and each bought-in assembly of an operation, it computes the
		/// open quantity in sales units. It takes FIFO stock off, then open purchase orders when
		/// the mode allows. Any remaining quantity assumes a lead time from now and may push the
		/// possible start later. Every assumption is reported in messages.
		/// </summary>
		private void MaterialplanungVorwärts(TechnologiePosition techPos, ref DateTime möglicherStart, ref string messages)
		{
			FertigungsauftragPosition fap = this.FindFapbyTechPosID(techPos.ID);

			foreach(MaterialPosition matpos in techPos.MaterialCollection)
			{
				FertigungsauftragPosition matpospos = null;
				foreach(FertigungsauftragPosition fap_matpospos in fap.UnterPositionen)
					if(matpos.MatZuOrdnungID == fap_matpospos.TechPosMatZuordnungID)
					{
						matpospos = fap_matpospos;
						break;
					}
				if(matpospos != null)
				{
					// Open quantity is target minus good quantity, converted to the article's
					// production unit before turning it into sales units.
					WertEinheit menge = matpospos.SollMenge - matpospos.Gutmenge;
					menge.ConvertTo(matpos.Artikel.BasisArtikel.PPSEinheit);

					LagerBereich lb = null;
					LagerInfo info = null;
					string description = Sprachtools.Translate("{0}, Pos. {1}, Material '{2}': ", auftrag.VolleNummer, matpospos.PositionsNummer, matpos.Bezeichnung);
					decimal benötigtVKE = matpos.Artikel.BasisArtikel.PpsEinheitZuVkEinheit(menge.Wert);
					// Direct articles skip stock entirely and go straight to purchase orders or
					// lead time.
					if(!matpos.IsDirektArtikel)
					{
						lb = matpos.GetLagerBereich();
						info = this.GetLagerInfo(matpos.Artikel.ID, lb.Lager);
						decimal fifoVKE = 0;
						// The FIFO share is subtracted from the cached stock so later positions of
						// the same article in this run do not count the same stock twice.
						benötigtVKE = benötigtVKE - PPS.Planung.Technologien.MengenAuswertControl.BerechneMaterialverfügbarkeitFIFO(matpos.MatZuOrdnungID, this.auftrag, matpos.Artikel, benötigtVKE, info.Bestand, PPSEinrichtung.GetEinrichtung().FifoStartDate, lb.Lager, out fifoVKE);
						info.Bestand -= fifoVKE;
						benötigtVKE = decimal.Round(benötigtVKE, FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS);
					}

					// Purchase orders are considered only in the two order modes; in other modes
					// any remainder goes straight to lead time.
					if(benötigtVKE > 0)
						if(this.matTyp == Materialplanungstyp.bestellungen || this.matTyp == Materialplanungstyp.bestellungenBestätigt)
						{
							if(lb == null)
								lb = matpos.GetLagerBereich();
							MatBGausBestellungen(ref benötigtVKE, ref möglicherStart, matpos, lb, info, true, ref messages, description);
						}

					if(benötigtVKE > 0)
					{
						string sMenge = benötigtVKE.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS) + " " + matpos.Artikel.BasisArtikel.VKEinheit;
						
						int vlz = this.GetMatBGLieferzeitInMin(matpos, techPos, auftrag, true, benötigtVKE);
						DateTime möglicherTag;
						// Whole-day lead times are counted from today's date and placed at the
						// planning start's time of day; e.g. 2880 minutes from today at 07:30 of
						// the start gives the day after tomorrow at 07:30. Other lead times run
						// from the current timestamp.
						if(vlz > 0 && vlz % 1440 == 0)
						{
							möglicherTag = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
							möglicherTag = möglicherTag.AddMinutes(vlz);
							möglicherTag = möglicherTag.AddMinutes(this.startOrEnd.Minute);
							möglicherTag = möglicherTag.AddHours(this.startOrEnd.Hour);
						}
						else
						{
							möglicherTag = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
							möglicherTag = möglicherTag.AddMinutes(vlz);
						}
						// Material can only push the start later, never earlier.
						if(möglicherTag > möglicherStart)
							möglicherStart = möglicherTag;

						messages += Sprachtools.Translate(this.string_vlzVerwenden, new object[]{description, sMenge, möglicherStart.ToString(), WertEinheit.MinimierteZeitEinheit(vlz * 60)}) + "\r\n";
					}
				}
			}
            int svz;
			foreach(BaugruppenPosition bgpos in techPos.BaugruppenCollection)
				if(!bgpos.CanEigenleistung)
				{
					FertigungsauftragPosition bgpospos = null;
					foreach(FertigungsauftragPosition fap_matpospos in fap.UnterPositionen)
						if(bgpos.MatZuOrdnungID == fap_matpospos.TechPosMatZuordnungID)
						{
							bgpospos = fap_matpospos;
							break;
						}
					if(bgpospos != null)
					{
						string description = Sprachtools.Translate("{0}, Pos. {1}, Baugruppe '{2}': ", auftrag.VolleNummer, bgpospos.PositionsNummer, bgpos.Bezeichnung);
						WertEinheit menge = bgpospos.SollMenge - bgpospos.Gutmenge;
						menge.ConvertTo(bgpos.Technologie.BasisArtikel.PPSEinheit);
						LagerBereich lb = null;
						LagerInfo info = null;
						ArtikelModul.Artikel matArt = bgpos.Technologie.BasisArtikel.DefaultVariante;
						decimal benötigtVKE = bgpos.Technologie.BasisArtikel.PpsEinheitZuVkEinheit(menge.Wert);
						// Unlike material positions, assemblies always take stock into account.
						lb = bgpos.GetLagerBereich();
						info = this.GetLagerInfo(matArt.ID, lb.Lager);
						decimal fifoVKE = 0;
						benötigtVKE = benötigtVKE - PPS.Planung.Technologien.MengenAuswertControl.BerechneMaterialverfügbarkeitFIFO(bgpos.MatZuOrdnungID, this.auftrag, matArt, benötigtVKE, info.Bestand, PPSEinrichtung.GetEinrichtung().FifoStartDate, lb.Lager, out fifoVKE);
						info.Bestand -= fifoVKE;
						benötigtVKE = decimal.Round(benötigtVKE, FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS);
						
						if(benötigtVKE > 0)
							if(this.matTyp == Materialplanungstyp.bestellungen || this.matTyp == Materialplanungstyp.bestellungenBestätigt)
								MatBGausBestellungen(ref benötigtVKE, ref möglicherStart, bgpos, lb, info, true, ref messages, description);

						if(benötigtVKE > 0)
						{
							string sMenge = benötigtVKE.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS) + " " + bgpos.Technologie.BasisArtikel.VKEinheit;

							svz = this.GetMatBGLieferzeitInMin(bgpos, techPos, auftrag, true, benötigtVKE);
							DateTime möglicherTag;
							if(svz > 0 && svz % 1440 == 0)
							{
								möglicherTag = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
								möglicherTag = möglicherTag.AddMinutes(svz);
								möglicherTag = möglicherTag.AddMinutes(this.startOrEnd.Minute);
								möglicherTag = möglicherTag.AddHours(this.startOrEnd.Hour);
							}
							else
							{
								möglicherTag = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
								möglicherTag = möglicherTag.AddMinutes(svz);
							}
							if(möglicherTag > möglicherStart)
								möglicherStart = möglicherTag;

							messages += Sprachtools.Translate(this.string_vlzVerwenden, new object[]{description, sMenge, möglicherStart.ToString(), WertEinheit.MinimierteZeitEinheit(svz * 60)}) + "\r\n";
						}
					}
				}
		}

		/// <summary>
		/// Performs the same stock and order deductions as forward planning but never moves the
		/// schedule. Purchase orders count only if they arrive by the needed date; any remainder is
		/// reported with its assumed lead time. For material positions that report appears only in
		/// the order modes, for bought-in assemblies always.
		/// </summary>
		private void MaterialplanungRückwärts(TechnologiePosition techPos, DateTime benötigtBis, ref string messages)
		{
			FertigungsauftragPosition fap = this.FindFapbyTechPosID(techPos.ID);

			foreach(MaterialPosition matpos in techPos.MaterialCollection)
			{
				FertigungsauftragPosition matpospos = null;
				foreach(FertigungsauftragPosition fap_matpospos in fap.UnterPositionen)
					if(matpos.MatZuOrdnungID == fap_matpospos.TechPosMatZuordnungID)
					{
						matpospos = fap_matpospos;
						break;
					}
				if(matpospos != null)
				{
					WertEinheit menge = matpospos.SollMenge - matpospos.Gutmenge;
					menge.ConvertTo(matpos.Artikel.BasisArtikel.PPSEinheit);

					LagerBereich lb = null;
					LagerInfo info = null;
					string description = Sprachtools.Translate("{0}, Pos. {1}, Material '{2}': ", auftrag.VolleNummer, matpospos.PositionsNummer, matpos.Bezeichnung);
					decimal benötigtVKE = matpos.Artikel.BasisArtikel.PpsEinheitZuVkEinheit(menge.Wert);
					if(!matpos.IsDirektArtikel)
					{
						lb = matpos.GetLagerBereich();
						info = this.GetLagerInfo(matpos.Artikel.ID, lb.Lager);
						decimal fifoVKE = 0;
						benötigtVKE = benötigtVKE - PPS.Planung.Technologien.MengenAuswertControl.BerechneMaterialverfügbarkeitFIFO(matpos.MatZuOrdnungID, this.auftrag, matpos.Artikel, benötigtVKE, info.Bestand, PPSEinrichtung.GetEinrichtung().FifoStartDate, lb.Lager, out fifoVKE);
						info.Bestand -= fifoVKE;
						benötigtVKE = decimal.Round(benötigtVKE, FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS);
					}
					if(benötigtVKE > 0)
						if(this.matTyp == Materialplanungstyp.bestellungen || this.matTyp == Materialplanungstyp.bestellungenBestätigt)
						{
							if(lb == null)
								lb = matpos.GetLagerBereich();
							// With vorwärts false only orders arriving by benötigtBis are
							// consumed, so the date passed by reference stays unchanged.
							MatBGausBestellungen(ref benötigtVKE, ref benötigtBis, matpos, lb, info, false, ref messages, description);
						}

					if(benötigtVKE > 0)
					{
						string sMenge = benötigtVKE.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS) + " " + matpos.Artikel.BasisArtikel.VKEinheit;
						
						int vlz = this.GetMatBGLieferzeitInMin(matpos, techPos, auftrag, true, benötigtVKE);
						
						if(this.matTyp == Materialplanungstyp.bestellungen || this.matTyp == Materialplanungstyp.bestellungenBestätigt)
							messages += Sprachtools.Translate(this.string_vlzVerwenden, new object[]{description, sMenge, benötigtBis.ToString(), WertEinheit.MinimierteZeitEinheit(vlz * 60)}) + "\r\n";
					}
				}
			}
			foreach(BaugruppenPosition bgpos in techPos.BaugruppenCollection)
				if(!bgpos.CanEigenleistung)
				{
					FertigungsauftragPosition bgpospos = null;
					foreach(FertigungsauftragPosition fap_matpospos in fap.UnterPositionen)
						if(bgpos.MatZuOrdnungID == fap_matpospos.TechPosMatZuordnungID)
						{
							bgpospos = fap_matpospos;
							break;
						}
					if(bgpospos != null)
					{
						string description = Sprachtools.Translate("{0}, Pos. {1}, Baugruppe '{2}': ", auftrag.VolleNummer, bgpospos.PositionsNummer, bgpos.Bezeichnung);
						WertEinheit menge = bgpospos.SollMenge - bgpospos.Gutmenge;
						menge.ConvertTo(bgpos.Technologie.BasisArtikel.PPSEinheit);
						LagerBereich lb = null;
						LagerInfo info = null;
						ArtikelModul.Artikel matArt = bgpos.Technologie.BasisArtikel.DefaultVariante;
						decimal benötigtVKE = bgpos.Technologie.BasisArtikel.PpsEinheitZuVkEinheit(menge.Wert);
						lb = bgpos.GetLagerBereich();
						info = this.GetLagerInfo(matArt.ID, lb.Lager);
						decimal fifoVKE = 0;
						benötigtVKE = benötigtVKE - PPS.Planung.Technologien.MengenAuswertControl.BerechneMaterialverfügbarkeitFIFO(bgpos.MatZuOrdnungID, this.auftrag, matArt, benötigtVKE, info.Bestand, PPSEinrichtung.GetEinrichtung().FifoStartDate, lb.Lager, out fifoVKE);
						info.Bestand -= fifoVKE;
						benötigtVKE = decimal.Round(benötigtVKE, FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS);
						
						if(benötigtVKE > 0)
							if(this.matTyp == Materialplanungstyp.bestellungen || this.matTyp == Materialplanungstyp.bestellungenBestätigt)
								MatBGausBestellungen(ref benötigtVKE, ref benötigtBis, bgpos, lb, info, false, ref messages, description);

						if(benötigtVKE > 0)
						{
							string sMenge = benötigtVKE.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS) + " " + bgpos.Technologie.BasisArtikel.VKEinheit;

							int vlz = this.GetMatBGLieferzeitInMin(bgpos, techPos, auftrag, true, benötigtVKE);

							messages += Sprachtools.Translate(this.string_vlzVerwenden, new object[]{description, sMenge, benötigtBis.ToString(), WertEinheit.MinimierteZeitEinheit(vlz * 60)}) + "\r\n";
						}
					}
				}
		}

		/// <summary>
		/// Message template; {0} is the position text, {1} the quantity, {2} the date and {3} the
		/// lead time. The order modes say that no purchase orders covered the need.
		/// </summary>
		private string string_vlzVerwenden
		{
			get { return this.matTyp == Materialplanungstyp.bestellungen || this.matTyp == Materialplanungstyp.bestellungenBestätigt ? "{0}, {1} benötigt bis {2}. Keine Bestellungen gefunden, angenommene Lieferzeit: {3}" : "{0}, {1} benötigt bis {2}. Angenommene Lieferzeit: {3}"; }
		}

		/// <summary>
		/// Covers the remaining need from open purchase orders of the article and store. The orders
		/// are loaded once and kept on the LagerInfo, so quantities taken here are gone for later
		/// positions. Forwards, orders arriving after the needed date may be used too, which pushes
		/// the date to their delivery. Unconfirmed orders add a message.
		/// </summary>
		private void MatBGausBestellungen(ref decimal nochBenötigtVKE, ref DateTime möglStartOrEnd, MatZuordnungBase mp, LagerBereich lagerbereich, LagerInfo info, bool vorwärts, ref string messages, string errorMessage)
		{
			BaugruppenPosition bgpos = mp as BaugruppenPosition;
			MaterialPosition matpos = mp as MaterialPosition;

			ArtikelModul.Artikel matArt;
			string positionsTyp = "";
			if(matpos != null)
			{
				matArt = matpos.Artikel;
				positionsTyp = "Material";
			}
			else if(bgpos != null)
			{
				matArt = bgpos.Technologie.BasisArtikel.DefaultVariante;
				positionsTyp = "Position";
			}
			else
				throw new WindowsControlLibrary.FenvitoException(Sprachtools.Translate("{0}Position ist nicht vom Typ {1}", errorMessage, positionsTyp));

			ArrayList bestellungen;
			// Order infos are cached on the LagerInfo, so remaining quantities consumed here stay
			// consumed for later positions of the same article and store.
			if(info != null && info.Tag != null)
				bestellungen = (ArrayList)info.Tag;
			else
			{
				// Forwards, DateTime's default value is passed as the date argument; backwards,
				// the planned end is passed.
				bestellungen = Lagerverwaltung.GetBestellungenInfos(matArt.ID, mp.Bezeichnung, lagerbereich.Lager.ID, vorwärts ? new DateTime() : this.startOrEnd);
				if(info != null)
					info.Tag = bestellungen;
			}

			// falls nur bestätigte Termine genutzt werden sollen, dies hier veranlassen
			if(this.matTyp == Materialplanungstyp.bestellungenBestätigt)
				for(int i = bestellungen.Count - 1; i >= 0; i--)
					if(((LagerModul.BestellungenInfo)bestellungen[i]).DateBestätigt == new DateTime())
						bestellungen.RemoveAt(i);

			// Bestellungen, die bis zum Termin eingehen, zuerst betrachten, danach alle anderen
			ArrayList gueltigeBestellungen = new ArrayList();
			ArrayList ungueltigeBestellungen = new ArrayList();
			foreach(LagerModul.BestellungenInfo bestellung in bestellungen)
			{
				// Orders arriving by the needed date are used first; later ones are only used when
				// planning forwards and then push the start to their delivery date.
				if(bestellung.DateLieferOderBestätigt <= möglStartOrEnd)
					gueltigeBestellungen.Add(bestellung);
				else
					ungueltigeBestellungen.Add(bestellung);
			}

			// erst die gueltigen Wareneingaenge versuchen abzuziehen
			for(int i = gueltigeBestellungen.Count - 1;i >= 0  && nochBenötigtVKE > 0; i--)
			{
				LagerModul.BestellungenInfo bestellung = (LagerModul.BestellungenInfo)gueltigeBestellungen[i];
				decimal abzug = System.Math.Min(bestellung.WarenrestVKE, nochBenötigtVKE);
				nochBenötigtVKE = nochBenötigtVKE - abzug;
				bestellung.WarenrestVKE -= abzug;
				if(bestellung.DateBestätigt == new DateTime())
					messages += Sprachtools.Translate("{0} Liefertermin für BE/{1} ist nicht bestätigt. Angenommener Liefertermin: {2}", errorMessage, bestellung.Belegnummer, bestellung.DateLieferdatum) + "\r\n";
			}
			// Late orders are used in list order, and the date moves to each used order's delivery
			// when that is later.
			for(int i = 0; i < ungueltigeBestellungen.Count && nochBenötigtVKE > 0 && vorwärts; i++)
			{
				LagerModul.BestellungenInfo bestellung = (LagerModul.BestellungenInfo)ungueltigeBestellungen[i];
				decimal abzug = System.Math.Min(bestellung.WarenrestVKE, nochBenötigtVKE);
				nochBenötigtVKE = nochBenötigtVKE - abzug;
				bestellung.WarenrestVKE -= abzug;
				if(bestellung.DateBestätigt == new DateTime())
					messages += Sprachtools.Translate("{0} Liefertermin für BE/{1} ist nicht bestätigt. Angenommener Liefertermin: {2}", errorMessage, bestellung.Belegnummer, bestellung.DateLieferdatum) + "\r\n";
				if(bestellung.DateLieferOderBestätigt > möglStartOrEnd)
					möglStartOrEnd = bestellung.DateLieferOderBestätigt;
			}
			// Fully consumed orders are dropped from the shared cache; the loop stops once demand
			// is met.
			for(int i = bestellungen.Count - 1;i >= 0  && nochBenötigtVKE > 0; i--)
				if(((LagerModul.BestellungenInfo)bestellungen[i]).WarenrestVKE <= 0)
					bestellungen.RemoveAt(i);
		}

		private FertigungsauftragPosition FindFapbyTechPosID(int TechPosID)
		{
			// Positions are indexed by TechPosID in the constructor; a missing ID throws.
			if(this.ht_Positionen.ContainsKey(TechPosID))
				return (FertigungsauftragPosition)this.ht_Positionen[TechPosID];
			else
				throw new ApplicationException(Sprachtools.Translate("Es herscht eine ID - Missmatch!"));
		}

		/// <summary>
		/// Findet Bedingungen heraus, die zu der übergebenen TechPos hinführen.
		/// Diese Bedingungen müssen dann ausgewertet werden, um den Endzeitpunkt 
		/// des neuen, einzuplanenden AGs zu ermitteln.
		/// </summary>
		private ArrayList BedingungenAnalysierenVWT(Technologie tech, int techPosID)
		{
			ArrayList zugehörigeBedingungen = new ArrayList();

			// alle techPos durchgehen (immer von aelteren Technologien zu neueren)
			foreach(TechnologiePosition tp in tech.Positioncollection)
			{
				// alle BedingungPositionen der aktuellen TechPos durchschauen
				foreach(BedingungPosition bp in tp.BedingungCollection)
				{
					if(bp.PositionID == techPosID)
					{
						zugehörigeBedingungen.Add(bp);
					}
				}
			}
			return zugehörigeBedingungen;
		}
		/// <summary>
		/// Returns the conditions of the given position whose target position belongs to this
		/// planner's technology.
		/// </summary>
		private ArrayList BedingungenAnalysierenRWT(Technologie tech, TechnologiePosition techPos)
		{
			ArrayList zugehörigeBedingungen = new ArrayList();

			foreach(BedingungPosition bp in techPos.BedingungCollection)
			{
				foreach(TechnologiePosition tp in this.tech.Positioncollection)
				{
					if(bp.PositionID == tp.PosID)
					{
						zugehörigeBedingungen.Add(bp);
					}
				}
			}
			return zugehörigeBedingungen;
		}

		/// <summary>
		/// Short bar text: the order, an optional setup marker and the operation name.
		/// </summary>
		private string BalkenBezeichnungBauen(TechnologiePosition techPos, bool rüsten)
		{
			string bs = "";
			bs += auftrag.ToString() + " ";
			if(rüsten)
				bs += "Rüst: ";
			bs += techPos.Arbeitsgang.Bezeichnung;
			return bs;
		}
		/// <summary>
		/// Multi-line label text with the order, the position, the operation, the quantities and,
		/// for customer orders, one line per document allocation.
		/// </summary>
		private string LabelBezeichnungBauen(TechnologiePosition techPos, bool rüsten)
		{
 			string bs = "";
			bs += "Auftrag: " + auftrag.ToString() + "\n";
			bs += "Auftragsposition: " + FindFapbyTechPosID(techPos.PosID).PositionsNummerText + "\n";
			bs += "Arbeitsgang: ";
			if(rüsten)
				bs += "Rüsten für ";
			bs += techPos.Arbeitsgang.Bezeichnung + "\n";
			bs += "Auftragsmenge: " + auftrag.MengeGesamt.ToString() + " " + auftrag.Technologie.Bezeichnung + "\n";

			if(auftrag.Art == FertigungsauftragArt.Kundenauftrag)
			{
				bs += "\n";
				if(auftrag.BelegZuordnungCollection != null)
					foreach(BelegZuordnung bz in auftrag.BelegZuordnungCollection)
					{
						string menge = ", Menge: ";
						if(bz.Menge != null)
							menge += bz.Menge.ToString();
						else
							menge += "0";
						if(bz.ZusatzMenge != null && bz.ZusatzMenge.Wert != 0)
							menge += ", Zusatzmenge: " + bz.ZusatzMenge.ToString();
						bs += "Kunde: " + bz.KundenBez + ", Beleg: " + bz.BelegNummer + menge + ", Liefertermin: " + bz.AngebotLieferFrist.Date.ToString("dd.MM.yyyy") + "\n";
					}
			}

			bs += "\n";
			bs += "Menge AG: " + MengeBestimmen(techPos.PosID, auftrag);
			return bs;
		}

		/// <summary>
		/// Gives the target operation quantity that scales per-piece run time; it is used by both
		/// planning passes and by condition extraction.
		/// </summary>
		public static decimal MengeBestimmen(int techPosID, Fertigungsauftrag fa)
		{
			try
			{
				// Only direct sub-positions of the main position are searched; any error or miss
				// means an inconsistent order.
				foreach(FertigungsauftragPosition fap in fa.HauptPosition.UnterPositionen)
				{
					if(fap.TechPosID == techPosID)
						return fap.MengeAGSoll;
				}
			}
			catch { }
			throw new ApplicationException(Sprachtools.Translate("Der Fertigungsauftrag ist inkonsistent! Es wird empfohlen den Fertigungsauftrag zu löschen und anschliessend neu anzulegen!"));
		}

		/// <summary>
		/// Counts the given working minutes backwards from ende through the shifts of skb, skipping
		/// breaks and gaps between shifts, and returns the start. Existing bookings are ignored;
		/// the private overload with the order handles collisions.
		/// </summary>
		public static DateTime StartBestimmen(int minuten, DateTime ende, SchichtKapazitätBuilder skb)
		{
			DateTime laufdatum = ende;
			RessourcenVerfügbarkeit ressVerf = null;
			// zum Schichtanfang gehen, bei Ressource wo Mathematik
			while(ressVerf == null)
			{
				// One minute back is checked so an end exactly at a shift boundary belongs to the
				// shift before it.
				ressVerf = skb.Build(laufdatum.AddMinutes(-1), true);
				if(ressVerf == null)
				{
					// Without a shift, step to midnight of the same day first, then a day back
					// each round.
					if(laufdatum.Hour > 0 || laufdatum.Minute > 0)
						laufdatum = new DateTime(laufdatum.Year, laufdatum.Month, laufdatum.Day, 0, 0, 0, 0);
					else
						laufdatum = laufdatum.AddDays(-1);
				}
			}

			while(minuten > 0)
			{
				int timeLeft = minuten;
				// ZeitpunktInSchicht tells where laufdatum lies relative to the current shift and
				// sets timeLeft to the span that can be used in one step.
				int zeitpunktInSchicht = ressVerf.ZeitpunktInSchicht(laufdatum, RessourcenVerfügbarkeit.RÜCKWÄRTS, ref timeLeft);

				// vor der aktuellen Schicht ist immer eine Unterbrechung
				if(zeitpunktInSchicht == RessourcenVerfügbarkeit.VOR_SCHICHT)
				{
					// Before the current shift the search moves to the previous day that has a
					// shift.
					DateTime tempTage = ressVerf.datum;
					ressVerf = null;
					while(ressVerf == null)
					{
						if(tempTage.Hour > 0 || tempTage.Minute > 0)
							tempTage = new DateTime(tempTage.Year, tempTage.Month, tempTage.Day, 0, 0, 0, 0);
						else
							tempTage = tempTage.AddDays(-1);
						ressVerf = skb.Build(tempTage.AddMinutes(-1), true);
					}
				}
				// nach der aktuellen Schicht besteht kein Bedarf an weiteren Berrechnungen, das gewünschte Ende ist exakt findbar
				else if(zeitpunktInSchicht == RessourcenVerfügbarkeit.NACH_SCHICHT)
					laufdatum = ressVerf.bis;
				else
				{
					if(ressVerf.IsUnterbrechung(laufdatum, RessourcenVerfügbarkeit.RÜCKWÄRTS, ref timeLeft))
						laufdatum = laufdatum.AddMinutes(-timeLeft);
					else
					{
						// minuten only shrinks outside breaks, so breaks lengthen the span without
						// consuming work time.
						laufdatum = laufdatum.AddMinutes(-timeLeft);
						minuten -= timeLeft;
					}
				}
			}
			return laufdatum;
		}

		/// <summary>
		/// Forward mirror of StartBestimmen: counts minutes from start through shifts and breaks,
		/// with no collision checks, and returns the end.
		/// </summary>
		public static DateTime EndeBestimmen(int minuten, DateTime start, SchichtKapazitätBuilder skb)
		{
			DateTime laufdatum = start;
			RessourcenVerfügbarkeit ressVerf = null;
			// zur aktuellen Schicht gehen, bei Ressource wo Mathematik
			bool heute = true;
			// A missing shift today moves the search to midnight of the following day; only the
			// first try counts as today.
			while(ressVerf == null)
			{
				ressVerf = skb.Build(laufdatum, heute);
				if(ressVerf == null)
				{
					heute = false;
					laufdatum = laufdatum.AddDays(1);
					laufdatum = new DateTime(laufdatum.Year, laufdatum.Month, laufdatum.Day, 0, 0, 0, 0);
				}
			}

			while(minuten > 0)
			{
				int timeLeft = minuten;
				int zeitpunktInSchicht = ressVerf.ZeitpunktInSchicht(laufdatum, RessourcenVerfügbarkeit.VORWÄRTS, ref timeLeft);

				// vor der aktuellen Schicht ist immer eine Unterbrechung
				if(zeitpunktInSchicht == RessourcenVerfügbarkeit.VOR_SCHICHT)
					laufdatum = ressVerf.von;
					// nach der aktuellen Schicht besteht kein Bedarf an weiteren Berrechnungen, das gewünschte Ende ist exakt findbar
				else if(zeitpunktInSchicht == RessourcenVerfügbarkeit.NACH_SCHICHT)
				{
					DateTime tempTag = ressVerf.datum;
					ressVerf = null;
					while(ressVerf == null)
					{
						tempTag = tempTag.AddDays(1);
						// Later days are built with the today flag false, just as in the initial
						// search.
						ressVerf = skb.Build(tempTag, false);
					}
				}
				else
				{
					if(ressVerf.IsUnterbrechung(laufdatum, RessourcenVerfügbarkeit.VORWÄRTS, ref timeLeft))
						laufdatum = laufdatum.AddMinutes(timeLeft);
					else
					{
						laufdatum = laufdatum.AddMinutes(timeLeft);
						minuten -= timeLeft;
					}
				}
			}
			return laufdatum;
		}

        /// <summary>
        /// Ranks pool members and returns them best first. Cheapest ranking adds the fixed cost to
        /// a per-minute rate times the duration: the setup rate for setup, otherwise the wage rate
        /// for people and the machine rate for machines. Example: fixed 10, setup rate 0.5 and 60
        /// minutes give 40. Fastest or latest ranking places each member alone with collision
        /// checks in test mode and sorts by the resulting time.
        /// </summary>
        public static ArrayList PoolAuflösen(Fertigungsauftrag auftrag, PoolBase pool, int dauer_in_minuten, DateTime startOrEnd, TechnologiePosition techPos, Bearbeitungstyp bearbeitungstyp, Planungstyp richtung)
        {
			ArrayList pooltimestamps = new ArrayList();

			if(pool.PlanungMethode == Planungsmethode.billigst)
			{
				foreach(IRessourcenInterface iri in pool.MemberList)
				{
					decimal kosten = iri.Kostenobjekt.KostenFix;
					if(bearbeitungstyp == Bearbeitungstyp.Rüst)
						kosten += iri.Kostenobjekt.KostenTA * dauer_in_minuten;
					else
					{
						if (iri.IsHumanRessource)
							kosten += iri.Kostenobjekt.KostenTSLohn * dauer_in_minuten;
						else
							kosten += iri.Kostenobjekt.KostenTSMasch * dauer_in_minuten;
					}
					pooltimestamps.Add(new RessourcenWrapper(iri, kosten));
				}
				// Cost ranking always sorts as forwards, cheapest first.
				pooltimestamps.Sort(new RessourcenWrapperComparer(Planungstyp.vorwärts));
			}
			else // schnellst oder spätest
			{
				foreach(IRessourcenInterface iri in pool.MemberList)
				{
					ArrayList ransBaugruppenEinplanung = new ArrayList();
					ransBaugruppenEinplanung.Add(iri);
					ArrayList involvedRessourcen = new ArrayList();
					involvedRessourcen.Add(iri.RessourcenHeaderID);
					SchichtKapazitätBuilder skb = new SchichtKapazitätBuilder(ransBaugruppenEinplanung);
					if(richtung == Planungstyp.rückwärts)
					{
						// Each member is tried on its own copy of the time, so the reference
						// argument does not move the shared date.
						DateTime tempStartOrEnd1 = new DateTime(startOrEnd.Ticks);
						DateTime tstmp = StartBestimmen(auftrag, dauer_in_minuten, ref tempStartOrEnd1, skb, techPos, bearbeitungstyp, involvedRessourcen, true);
						pooltimestamps.Add(new RessourcenWrapper(iri, tstmp));
					}
					else
					{
						DateTime tempStartOrEnd1 = new DateTime(startOrEnd.Ticks);
						// Test mode with no start-time list, so condition progress from other
						// positions is neither added nor removed.
						EndeBestimmen(auftrag, dauer_in_minuten, ref tempStartOrEnd1, skb, techPos, bearbeitungstyp, involvedRessourcen, null, true);
						pooltimestamps.Add(new RessourcenWrapper(iri, tempStartOrEnd1));
					}
				}
				pooltimestamps.Sort(new RessourcenWrapperComparer(richtung));
			}

			ArrayList xrück = new ArrayList();
			foreach(RessourcenWrapper rw in pooltimestamps)
				xrück.Add(rw.Iri);
			return xrück;
        }

		/// <summary>
		/// Collision-aware backward placement. Bookings of the involved resources are loaded once.
		/// Whenever the walk enters one, the wanted end (ref ende) moves to that booking's start
		/// and the full duration starts again. The returned start and the updated end form the new
		/// booking.
		/// </summary>
		private static DateTime StartBestimmen(Fertigungsauftrag auftrag, int dauer_in_minuten, ref DateTime ende, SchichtKapazitätBuilder skb, TechnologiePosition techPos, Bearbeitungstyp bearbeitungstyp, ArrayList involvedRessourcen, bool nurTest)
		{
			ArrayList rbListe = Ressourcenbelegung.LoadRessourcenBelegungFürZeitraumRWT(involvedRessourcen, ende, false);

			DateTime laufdatum = ende;
			RessourcenVerfügbarkeit ressVerf = null;

			while(ressVerf == null)
			{
				ressVerf = skb.Build(laufdatum.AddMinutes(-1), true);
				if(ressVerf == null)
				{
					if(laufdatum.Hour > 0 || laufdatum.Minute > 0)
						laufdatum = new DateTime(laufdatum.Year, laufdatum.Month, laufdatum.Day, 0, 0, 0, 0);
					else
						laufdatum = laufdatum.AddDays(-1);
				}
			}

			int aktuelleLäufezeit = dauer_in_minuten;
			while(aktuelleLäufezeit > 0)
			{
				DateTime collidedStart = new DateTime(0);
				int freieMinuten = 0;
				// Checked before each step; without a collision freieMinuten is the gap back to
				// the nearest earlier booking, which limits the next step.
				if(CollidedWithOtherRessourcenbelegungenRWT(rbListe, laufdatum, out collidedStart, out freieMinuten))
				{
					laufdatum = collidedStart;
					// A collision moves the wanted end to the booking's start and restarts the
					// full duration from there.
					ende = collidedStart;
					ZugehörigeBedingungenExtrahierenRWT(techPos, auftrag);
					aktuelleLäufezeit = dauer_in_minuten;

					ressVerf = null;
					while(ressVerf == null)
					{
						ressVerf = skb.Build(laufdatum.AddMinutes(-1), true);
						if(ressVerf == null)
						{
							if(laufdatum.Hour > 0 || laufdatum.Minute > 0)
								laufdatum = new DateTime(laufdatum.Year, laufdatum.Month, laufdatum.Day, 0, 0, 0, 0);
							else
								laufdatum = laufdatum.AddDays(-1);
						}
					}
				}
				else
				{
					// freieMinuten, already capped by the gap to the nearest earlier booking, is
					// passed on and may be narrowed further by the shift.
					int zeitpunktInSchicht = ressVerf.ZeitpunktInSchicht(laufdatum, RessourcenVerfügbarkeit.RÜCKWÄRTS, ref freieMinuten);
					// nach der aktuellen Schicht besteht kein Bedarf an weiteren Berrechnungen, das gewünschte Ende ist exakt findbar
					if(zeitpunktInSchicht == RessourcenVerfügbarkeit.NACH_SCHICHT)
						laufdatum = ressVerf.bis;

						// vor der aktuellen Schicht ist immer eine Unterbrechung
					else if(zeitpunktInSchicht == RessourcenVerfügbarkeit.VOR_SCHICHT)
					{
						DateTime tempTage = ressVerf.datum;
						ressVerf = null;
						while(ressVerf == null)
						{
							if(tempTage.Hour > 0 || tempTage.Minute > 0)
								tempTage = new DateTime(tempTage.Year, tempTage.Month, tempTage.Day, 0, 0, 0, 0);
							else
								tempTage = tempTage.AddDays(-1);
							ressVerf = skb.Build(tempTage.AddMinutes(-1), false);
						}
					}
					else // innerhalb von Schichten kann es Unterbrechungen geben
					{
						if(ressVerf.IsUnterbrechung(laufdatum, RessourcenVerfügbarkeit.RÜCKWÄRTS, ref freieMinuten))
							laufdatum = laufdatum.AddMinutes(-freieMinuten);
						else
						{
							int freieMinuten2 = System.Math.Min(freieMinuten, aktuelleLäufezeit);
							laufdatum = laufdatum.AddMinutes(-freieMinuten2);
							aktuelleLäufezeit -= freieMinuten2;
						}
					}
				}
			}
			return laufdatum;
		}


        /// <summary>
        /// Shallow copy: the copy can shrink independently of the source while its element objects
        /// stay shared; null gives null.
        /// </summary>
        private static ArrayList copyArrayList(ArrayList source)
        {
            if (source == null)
                return null;
            ArrayList retval = new ArrayList();
            retval.AddRange(source);
            return retval;
        }
        /// <summary>
        /// Collision-aware forward placement. Bookings from start onwards are loaded once. Each
        /// clash moves start (by ref) to that booking's end and restarts the full duration. For run
        /// phases, conditions of later positions are tracked so they receive start times as this
        /// run progresses. Returns the end.
        /// </summary>
        private static DateTime EndeBestimmen(Fertigungsauftrag auftrag, int dauer_in_minuten, ref DateTime start, SchichtKapazitätBuilder skb, TechnologiePosition techPos, Bearbeitungstyp bearbeitungstyp, ArrayList involvedRessourcen, ArrayList techPosStartzeiten, bool nurTest)
        {
            // Bookings are loaded once from the initial start; bookings saved later in this run
            // reach the list only in a later call.
            ArrayList rbListe = Ressourcenbelegung.LoadRessourcenBelegungFürZeitraumVWT(involvedRessourcen, start);
			ArrayList bedingungen = null;
			ArrayList alleBedingungen = null;
			if(bearbeitungstyp == Bearbeitungstyp.Durchlauf)
			{
				alleBedingungen = ZugehörigeBedingungenExtrahierenVWT(techPos, techPos.Technologie, auftrag, dauer_in_minuten);
				bedingungen = copyArrayList(alleBedingungen);
			}

            DateTime laufdatum = start;
            RessourcenVerfügbarkeit ressVerf = null;
            // zur aktuellen Schicht gehen, bei Ressource wo Mathematik
            bool heute = true;
            while (ressVerf == null)
            {
                ressVerf = skb.Build(laufdatum, heute);
                if (ressVerf == null)
                {
                    heute = false;
                    laufdatum = laufdatum.AddDays(1);
                    laufdatum = new DateTime(laufdatum.Year, laufdatum.Month, laufdatum.Day, 0, 0, 0, 0);
                }
            }

            int aktuelleLäufezeit = dauer_in_minuten;
            while (aktuelleLäufezeit > 0)
            {
                DateTime kollidierteEnde = new DateTime(0);
                int freieMinuten = 0;
                if (CollidedWithOtherRessourcenbelegungenVWT(rbListe, laufdatum, out kollidierteEnde, out freieMinuten))
                {
                    laufdatum = kollidierteEnde;
                    start = kollidierteEnde;
					// After a collision the operation restarts after the blocking booking, so
					// condition progress and already reported start times are reset.
					bedingungen = copyArrayList(alleBedingungen);

					if(!nurTest && techPosStartzeiten != null)
						RemoveTechPosStartzeiten(techPosStartzeiten, techPos);

					aktuelleLäufezeit = dauer_in_minuten;

					ressVerf = null;
                    while (ressVerf == null)
                    {
                        // After a collision the shift is searched without the today flag, moving
                        // day by day to midnight.
                        ressVerf = skb.Build(laufdatum, false);
                        if (ressVerf == null)
                        {
                            laufdatum = laufdatum.AddDays(1);
                            laufdatum = new DateTime(laufdatum.Year, laufdatum.Month, laufdatum.Day, 0, 0, 0, 0);
                        }
                    }
                }
                else
                {
                    // freieMinuten holds the gap to the next booking (int.MaxValue when none) and
                    // is narrowed by the shift.
                    int zeitpunktInSchicht = ressVerf.ZeitpunktInSchicht(laufdatum, RessourcenVerfügbarkeit.VORWÄRTS, ref freieMinuten);
                    // vor der aktuellen Schicht ist immer eine Unterbrechung
                    if (zeitpunktInSchicht == RessourcenVerfügbarkeit.VOR_SCHICHT)
                        laufdatum = ressVerf.von;
                    else if (zeitpunktInSchicht == RessourcenVerfügbarkeit.NACH_SCHICHT)
                    {
                        DateTime tempTage = ressVerf.datum;
                        ressVerf = null;
                        while (ressVerf == null)
                        {
                            tempTage = tempTage.AddDays(1);
                            ressVerf = skb.Build(tempTage, false);
                        }
                    }
                    else // innerhalb von Schichten kann es Unterbrechungen geben
                    {
						// Capping to the remaining run time keeps a long free gap from stepping
						// past the end of the operation.
						freieMinuten = System.Math.Min(freieMinuten, aktuelleLäufezeit);
                        if (ressVerf.IsUnterbrechung(laufdatum, RessourcenVerfügbarkeit.VORWÄRTS, ref freieMinuten))
                            laufdatum = laufdatum.AddMinutes(freieMinuten);
                        else
                        {
							int freieMinuten2 = System.Math.Min(freieMinuten, aktuelleLäufezeit);
                            // Progress is reported only for real run bookings, so dependent
                            // positions learn when their percent-done condition is reached.
                            if (!nurTest && techPosStartzeiten != null && bearbeitungstyp == Bearbeitungstyp.Durchlauf && bedingungen.Count > 0)
								AddTechPosStartzeit(techPosStartzeiten, bedingungen, laufdatum, techPos, freieMinuten2);
							laufdatum = laufdatum.AddMinutes(freieMinuten2);
							aktuelleLäufezeit -= freieMinuten2;
                        }
                    }
                }
            }
            return laufdatum;
        }

        private static void AddTechPosStartzeit(ArrayList techPosStartzeiten, ArrayList zugehörigeBedingungen, DateTime laufdatum, TechnologiePosition techPos, int laufzeit)
        {
            // Each condition counts down its remaining minutes; once reached, the dependent
            // position gets a start time at that moment plus this position's transport time, and
            // the condition is removed.
            for (int i = 0; i < zugehörigeBedingungen.Count; i++)
                if (((Bedingungszuordnung)zugehörigeBedingungen[i]).dauer_minuten >= 0)
                {
                    int dauerRest = ((Bedingungszuordnung)zugehörigeBedingungen[i]).dauer_minuten;
                    // Example: 30 minutes remaining and a 20-minute slice leave 10; a following
                    // slice starting at 10:00 reaches the condition, giving 10:10 plus transport.
                    if (laufzeit < dauerRest)
                        ((Bedingungszuordnung)zugehörigeBedingungen[i]).dauer_minuten -= laufzeit;
                    else
                    {
						// Transportpause bestimmen
						int minAtta;
						if(techPos.CanEigenleistung && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Wert != 0)
							minAtta = (int)techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN), true).Wert;
						else
							minAtta = 0;
                        ZeitBedingung zb = new ZeitBedingung();
                        zb.Zeit = laufdatum.AddMinutes(dauerRest + minAtta);
                        zb.TechPosID = techPos.ID;
                        bool ergänzt = false;
                        foreach (TechPosStartzeit tpstzeit in techPosStartzeiten)
						{
							if(((Bedingungszuordnung)zugehörigeBedingungen[i]).techPosID == tpstzeit.TechPosID)
							{
                                tpstzeit.Zeiten.Add(zb);
								ergänzt = true;
								break;
							}
						}
						if(!ergänzt)
						{
                            TechPosStartzeit tpstzeit = new TechPosStartzeit();
                            tpstzeit.TechPosID = ((Bedingungszuordnung)zugehörigeBedingungen[i]).techPosID;
                            tpstzeit.Zeiten.Add(zb);
							techPosStartzeiten.Add(tpstzeit);
						}
                        zugehörigeBedingungen.RemoveAt(i);
						i--;
                    }
                }
        }
        /// <summary>
        /// Removes every start time this position reported from all lists and drops lists left
        /// empty; used when a collision restarts the position.
        /// </summary>
        private static void RemoveTechPosStartzeiten(ArrayList techPosStartzeiten, TechnologiePosition techPos)
		{
			for(int i=techPosStartzeiten.Count-1; i>=0; i--)
			{
				TechPosStartzeit psz = (TechPosStartzeit)techPosStartzeiten[i];
				for(int j=psz.Zeiten.Count-1; j>=0; j--)
				{
					if(((ZeitBedingung)psz.Zeiten[j]).TechPosID == techPos.ID)
						psz.Zeiten.RemoveAt(j);
				}
				if(psz.Zeiten.Count == 0)
					techPosStartzeiten.RemoveAt(i);

			}
		}
		/// <summary>
		/// Returns true when datum lies inside a booking, with that booking's end as the next try;
		/// otherwise freieMinuten is the gap to the nearest later booking, int.MaxValue if none.
		/// </summary>
		private static bool CollidedWithOtherRessourcenbelegungenVWT(ArrayList ressourcenbelegungen, DateTime datum, out DateTime collidedEnde, out int freieMinuten)
		{
			freieMinuten = int.MaxValue;
			foreach(Ressourcenbelegung rb in ressourcenbelegungen)
			{
                if (rb.DateBis > datum)
                {
                    if (rb.DateVon <= datum)
                    {
                        collidedEnde = rb.DateBis;
                        freieMinuten = 0;
                        return true;
                    }
                    else
                    {
                        // Whole minutes to the next booking, fraction dropped; a booking 90
                        // seconds ahead gives 1.
                        long vergleich = (rb.DateVon.Ticks - datum.Ticks) / TimeSpan.TicksPerMinute;
                        if (vergleich < freieMinuten)
                            freieMinuten = (int)vergleich;
                    }
                }
			}
            collidedEnde = new DateTime(0);
			return false;
		}
		/// <summary>
		/// Backward mirror: true when a booking covers datum, giving its start; otherwise
		/// freieMinuten is the gap back to the nearest earlier booking end.
		/// </summary>
		private static bool CollidedWithOtherRessourcenbelegungenRWT(ArrayList ressourcenbelegungen, DateTime datum, out DateTime collidedStart, out int freieMinuten)
		{
			freieMinuten = int.MaxValue;
			foreach(Ressourcenbelegung rb in ressourcenbelegungen)
			{
                if (rb.DateVon < datum)
                {
                    if (rb.DateBis >= datum)
                    {
                        collidedStart = rb.DateVon;
                        freieMinuten = 0;
                        return true;
                    }
                    else
                    {
                        long vergleich = (datum.Ticks - rb.DateBis.Ticks) / TimeSpan.TicksPerMinute;
                        if (vergleich < freieMinuten)
                            freieMinuten = (int)vergleich;
                    }
                }
			}
            collidedStart = new DateTime(0);
			return false;
		}

		/// <summary>
		/// For each position that has a condition on techPos, only its first matching condition is
		/// taken. It records how many of techPos's run minutes must pass before that position may
		/// start: 0 for Gleichzeitig, the percentage for ProzentFertig. Example: 200 minutes at 25
		/// % give 50.
		/// </summary>
		private static ArrayList ZugehörigeBedingungenExtrahierenVWT(TechnologiePosition techPos, Technologie tech, Fertigungsauftrag auftrag, int dauerInMin)
		{
			ArrayList zugehörigeBedingungen = new ArrayList();
			if(auftrag == null)
				return zugehörigeBedingungen;

			foreach(TechnologiePosition tp in tech.Positioncollection)
			{
				foreach(BedingungPosition bp in tp.BedingungCollection)
				{
					if(bp.PositionID == techPos.PosID)
					{
						int dauer = 0;
						if(bp.BedTyp == BedingungsTyp.Gleichzeitig)
							dauer = 0;
						else if(bp.BedTyp == BedingungsTyp.ProzentFertig)
							dauer = (int)(dauerInMin * bp.BedWertProzent / new decimal(100));
						zugehörigeBedingungen.Add(new Bedingungszuordnung(bp, tp.PosID, dauer));
						break;
					}
				}
			}
			return zugehörigeBedingungen;
		}

		/// <summary>
		/// Backward counterpart: for each condition of techPos, the remaining run minutes of the
		/// target position, its full duration for Gleichzeitig or the duration minus the percentage
		/// for ProzentFertig. Example: 200 minutes at 25 % give 150.
		/// </summary>
		private static ArrayList ZugehörigeBedingungenExtrahierenRWT(TechnologiePosition techPos, Fertigungsauftrag auftrag)
		{
			ArrayList zugehörigeBedingungen = new ArrayList();
			if(auftrag == null)
				return zugehörigeBedingungen;

			foreach(BedingungPosition bp in techPos.BedingungCollection)
			{
				foreach(TechnologiePosition tp in techPos.Technologie.Positioncollection)
				{
					if(bp.PositionID == tp.PosID)
					{
						decimal menge = MengeBestimmen(tp.PosID, auftrag);
						int tsmax = (int)(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN), true).Wert * menge);
						int dauer = 0;
						if(bp.BedTyp == BedingungsTyp.Gleichzeitig)
							dauer = tsmax;
						else if(bp.BedTyp == BedingungsTyp.ProzentFertig)
							dauer = tsmax - (int)(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax.ConvertTo(Einheiten.GetEinheitByID((int)Grundeinheiten.MINUTEN), true).Wert * menge * bp.BedWertProzent / new decimal(100));
						zugehörigeBedingungen.Add(new Bedingungszuordnung(bp, tp.PosID, dauer));
						break;
					}
				}
			}
			return zugehörigeBedingungen;
		}

		/// <summary>
		/// The index of old bookings is used for resource reuse only when the flag allows it.
		/// </summary>
		private ArrayList GetRessourcen(TechnologiePosition techPos, DateTime zeitpunkt, int dauerInMinuten, Planungstyp richtung, Bearbeitungstyp typ)
		{
			return GetRessourcen(this.auftrag, this.alteRessourcenBelegungNutzen ? this.alteTechPosRBZ : null, techPos, zeitpunkt, dauerInMinuten, richtung, typ);
		}

		/// <summary>
		/// Public variant without an order; the collision helpers then get a null order and extract
		/// no conditions.
		/// </summary>
		public static ArrayList GetRessourcen(TechPosRessourcenBelegungZuordnung techPosRBZ, TechnologiePosition techPos, DateTime zeitpunkt, int dauerInMinuten, Planungstyp richtung, Bearbeitungstyp typ)
		{
			return GetRessourcen(null, techPosRBZ, techPos, zeitpunkt, dauerInMinuten, richtung, typ);
		}

		private static ArrayList GetRessourcen(Fertigungsauftrag auftrag, TechPosRessourcenBelegungZuordnung techPosRBZ, TechnologiePosition techPos, DateTime zeitpunkt, int dauerInMinuten, Planungstyp richtung, Bearbeitungstyp typ)
		{
			ArrayList ret = new ArrayList();
			ArrayList ressourcenHeaderIDs = null;
			// Previous bookings of this position reuse their resources; otherwise resources come
			// from the operation's criteria.
			if(techPosRBZ != null)
				ressourcenHeaderIDs = typ == Bearbeitungstyp.Rüst ? techPosRBZ.RessourcenHeaderIDsRüsten(techPos.ID) : techPosRBZ.RessourcenHeaderIDsDurchlauf(techPos.ID);

			if(ressourcenHeaderIDs != null)
			{
				foreach(int ressourcenHeaderID in ressourcenHeaderIDs)
					ret.Add(RessourcenFactory.CreateRessource(ressourcenHeaderID));
			}
			else
			{
				ArrayList kriterien = RessourcenAuflöser.RessourcenAnhandKriterienExtrahieren(techPos.Arbeitsgang.Eigenleistung.Ressourcen, typ);
				ArrayList poolRessourcen = new ArrayList();
				for(int i = 0; i < kriterien.Count; i++)
				{
					EigenleistungRessourcen elr = (EigenleistungRessourcen)kriterien[i];
					// Pools are resolved here member by member; every other criterion goes to
					// RessourcenAuflöser below.
					if(elr.Ressource.StrukturTyp == StrukturTyp.PersonalPool || elr.Ressource.StrukturTyp == StrukturTyp.MaschinenPool)
					{
						// Pool criteria not marked for scheduling add no members.
						if(elr.BeimTerminierenBerücksichtigen)
						{
							int anzahl = elr.AnzahlRessourcen;
							PoolBase pool = (PoolBase)elr.Ressource;
							// Members already chosen by other criteria are removed so one resource
							// is not booked twice for the same step.
							pool.KickKollisionen(poolRessourcen);
							pool.KickKollisionen(kriterien);
							pool.KickEntlassene(zeitpunkt);
							ArrayList mitglieder = pool.MemberList;
							// Only when the pool has more members than needed are they ranked, by
							// cost or by finishing time, and the best ones taken.
							if(mitglieder.Count > anzahl)
							{
								mitglieder = new ArrayList();
								ArrayList sortiert = PoolAuflösen(auftrag, pool, dauerInMinuten, zeitpunkt, techPos, typ, richtung);
								for(int j = 0; j < anzahl; j++)
									mitglieder.Add(sortiert[j]);
							}
							poolRessourcen.AddRange(mitglieder);
						}
					}
				}
				// The criteria are resolved first and the chosen pool members are appended after
				// them.
				if(kriterien.Count > 0)
					ret = RessourcenAuflöser.RessourcenAuflösen(kriterien, zeitpunkt, dauerInMinuten, richtung, true);
				ret.AddRange(poolRessourcen);
			}
			return ret;
		}

		/// <summary>
		/// Condition being tracked during a forward run: techPosID is the dependent position and
		/// dauer_minuten the run minutes still to pass before it may start.
		/// </summary>
		private class Bedingungszuordnung
		{
			public BedingungPosition bp;
			public int techPosID;
			public int dauer_minuten;
			public Bedingungszuordnung(BedingungPosition bp, int techPosID, int dauer_minuten)
			{
				this.bp = bp;
				this.techPosID = techPosID;
				this.dauer_minuten = dauer_minuten;
			}
		}

        /// <summary>
        /// Start times reported for one position by the conditions it depends on; forward planning
        /// takes the latest.
        /// </summary>
        private class TechPosStartzeit
        {
            public int TechPosID;
            public ArrayList Zeiten = new ArrayList();
        }
		/// <summary>
		/// A time tied to a position: a reported start in forward planning, a recorded start in
		/// backward planning.
		/// </summary>
		public class ZeitBedingung
		{
			public DateTime Zeit;
			public int TechPosID;
		}
		/// <summary>
		/// Ascending by date, so the first element after sorting is the earliest.
		/// </summary>
		public class DateComparer : IComparer
		{
			#region IComparer Member

			public int Compare(object x, object y)
			{
				return DateTime.Compare((DateTime)x, (DateTime)y);
			}

			#endregion
		}
		public class ZeitBedingungComparer : IComparer
		{
			#region IComparer Member

			public int Compare(object x, object y)
			{
				return DateTime.Compare(((Einplaner.ZeitBedingung)x).Zeit, ((Einplaner.ZeitBedingung)y).Zeit);
			}

			#endregion
		}

		/// <summary>
		/// Sorts the ancestor paths ascending by their first ID, matching the ordered query in
		/// GetKalkAGGrundlagenIDStatic.
		/// </summary>
		private class ArrayListComparerFirstElementAsc : IComparer
		{
			public int Compare(object x, object y)
			{
				ArrayList aa = x as ArrayList;
				ArrayList bb = y as ArrayList;
				int a = (int)aa[0];
				int b = (int)bb[0];
				if(a < b)
					return -1;
				else if(a > b)
					return 1;
				return 0;
			}
		}
	}
}
