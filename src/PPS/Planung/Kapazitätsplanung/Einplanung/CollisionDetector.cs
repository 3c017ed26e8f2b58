/*
 * Moves one resource booking of a production order to a new start and re-plans it inside a
 * database transaction. StartCollisionDetection resolves the order, checks its status and records
 * undo and redo entries around CheckForCollision. CheckForCollision gets the end from
 * CheckForCollisionOnEnd, writes both dates back and rejects the move if the booking still
 * collides. CheckForCollisionOnEnd derives the duration from the work step's time data, picks
 * resources, and keeps the setup and run bookings of the same position in order. It moves the
 * other booking through a nested detector that shares the order and writes into this detector's
 * undo and redo lists. Any failure rolls the whole transaction back.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Fertigungsaufträge;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Fertigungsaufträge.Enum; 
using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen; 
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	public class CollisionDetector
	{
		private Ressourcenbelegung rb;
		private ArrayList collisionen = new ArrayList();
		/// <summary>
		/// Requested start of the booking. CheckForCollisionOnEnd can push it to the end of the
		/// setup booking, and CheckForCollision writes whatever value it then holds into DateVon.
		/// </summary>
		private DateTime globalStart;
		private DateTime globalEnde;
		private UmplanungDataSet dataSet;
		private System.Data.DataTable dt_umplanung;
		private Plantafel plantafel;
		/// <summary>
		/// Cached order of the booking. StartCollisionDetection reuses it while its ID matches
		/// rb.FeAuID, and nested detectors get the parent's instance assigned directly.
		/// </summary>
		private Fertigungsauftrag aktAuftrag;
		
		/// <summary>
		/// Undo entries collected during one move, including those of a nested setup or run
		/// booking. They are appended to the redo list before logging.
		/// </summary>
		private ArrayList undoObjekte;
		private ArrayList redoObjekte;

		/// <summary>
		/// Link between the technology position and the booking, passed to Einplaner.GetRessourcen.
		/// When it is null it is built from rb on first use, which is how nested detectors get
		/// their own.
		/// </summary>
		private TechPosRessourcenBelegungZuordnung zuordnung;

		/// <summary>
		/// Wait and transport times in the unit with ID 12. CheckForCollisionOnEnd sets them and
		/// CheckForCollision reads them afterwards, so they are only valid after that call.
		/// </summary>
		private int warteZeit;
		private int transportZeit; 

		/// <summary>
		/// Stores the booking and the requested start without touching the database.
		/// </summary>
		public CollisionDetector(Ressourcenbelegung rb, DateTime start, Plantafel plantafel, TechPosRessourcenBelegungZuordnung zuordnung)
		{
			undoObjekte= new ArrayList();
			redoObjekte= new ArrayList();
			this.rb = rb;
			
			this.globalStart = start;
			this.plantafel = plantafel;
			this.zuordnung = zuordnung;
			this.InitDataSet();
		}

		/// <summary>
		/// Returns true when the move was saved and committed. It returns false when any exception
		/// other than FileNotFoundException rolled it back; a FileNotFoundException is shown,
		/// rolled back and rethrown.
		/// </summary>
		public bool StartCollisionDetection(ProgressDialog3 pd, bool queryEditMode)
		{
			try
			{
				User.Current.Datenbankverbindung.BeginTransaction();

				// The order is looked up only when none is cached or the cached one belongs to
				// another order. The planning board's order is preferred so the same instance is
				// shared; otherwise it is loaded by ID. Edit mode is requested only for a freshly
				// resolved order.
				if(this.aktAuftrag == null || this.aktAuftrag.ID != this.rb.FeAuID)
				{
					if(this.plantafel != null && this.plantafel.EinplanAuftrag != null && this.plantafel.EinplanAuftrag.ID == rb.FeAuID)
						this.aktAuftrag = plantafel.EinplanAuftrag;
					else
						this.aktAuftrag = new Fertigungsauftrag(rb.FeAuID);	

					if(queryEditMode)
						aktAuftrag.QueryEditmode();
				}
	
				// Only orders in status Terminiert, Disponiert or Ausgesteuert pass here; any
				// other status aborts before anything is written.
				if(aktAuftrag.Status != FertigungsauftragStatus.Terminiert &&
					aktAuftrag.Status != FertigungsauftragStatus.Disponiert &&
					aktAuftrag.Status != FertigungsauftragStatus.Ausgesteuert
					)
					throw new ApplicationException(Sprachtools.Translate("Der Fertigungsauftrag ist bereits eingesteuert und kann somit nicht mehr verschoben werden!"));

				// Für Undo...
				undoObjekte.AddRange(TerminierterArbeitsgangUndoRedo.GetUndoRedo(TerminierterArbeitsgang.GetTerminierteAGbyTechPos((int)rb.TechPosID)));

				// The scheduled operations of this position are snapshotted before the move,
				// followed by the undo entry for the booking itself. Both must be captured before
				// CheckForCollision saves new dates.
				this.undoObjekte.Add(new RessourcenBelegungLöschenUndoRedo(rb, this.aktAuftrag.Status, this.aktAuftrag.Status, true));
				this.CheckForCollision(pd);
				// After the move, the redo entry for the booking and a fresh snapshot of the
				// operations are added. The undo entries are then appended, so the logged list
				// holds redo entries first and undo entries after them.
				this.redoObjekte.Add(new RessourcenBelegungLöschenUndoRedo(rb, this.aktAuftrag.Status, this.aktAuftrag.Status, false));
				// Für Redo...
				redoObjekte.AddRange(TerminierterArbeitsgangUndoRedo.GetUndoRedo(TerminierterArbeitsgang.GetTerminierteAGbyTechPos((int)rb.TechPosID)))	;
				redoObjekte.AddRange(undoObjekte);							

				UndoRedoLog.Log(redoObjekte,
					this.aktAuftrag.ID);

				User.Current.Datenbankverbindung.Commit();
			}
			catch(System.IO.FileNotFoundException fnfe)
			{
				MessageBox.Show(Sprachtools.Translate("Zur Einrichtung des Planungspfades kontaktieren sie bitte ihren Systemadministrator! {0}", fnfe.Message));
				
				User.Current.Datenbankverbindung.Rollback();

				throw fnfe;
			}
			catch(Exception e)
			{
				// Rolls back the transaction opened at the start, reports the error and returns
				// false, so callers see a failed move without an exception.
				User.Current.Datenbankverbindung.Rollback();
				FenvitoEvents.Notification(e);
				return false;
			}
			finally
			{
				// Runs on success and failure alike: the progress dialog is closed, and the order
				// leaves edit mode unless an edit form holds it.
				if(pd != null)
				{
					pd.CloseDialog(false);
				}

				if(queryEditMode && aktAuftrag != null && !aktAuftrag.InEditFormGeladen)
					aktAuftrag.LeaveEditmode();
			}

			return true;
		}


		/// <summary>
		/// The order of steps matters. The end must be computed first, because
		/// CheckForCollisionOnEnd can move globalStart and sets the wait and transport times that
		/// UpdateTerminierterArbeitsgangFromRB uses. If the saved booking still collides, the
		/// exception makes StartCollisionDetection roll the save back.
		/// </summary>
		private void CheckForCollision(ProgressDialog3 pd)
		{
			// Anfang des Balkens am Ende überprüfen
			
			if(pd != null)
				pd.SetValue(0);

			this.globalEnde = CheckForCollisionOnEnd();
			
			// Datum zurückschreiben
			rb.DateVon = globalStart;
			rb.DateBis = globalEnde;
			rb.Save();

			TerminierterArbeitsgang.UpdateTerminierterArbeitsgangFromRB(rb.TechPosID, warteZeit, transportZeit);

			if(rb.Kollidiert())
				throw new ApplicationException(Sprachtools.Translate("Verschieben des Arbeitsganges aufgrund von Kollision nicht möglich."));
		
		}

		

		/// <summary>
		/// Computes the booking's end for globalStart, records the chosen resources on the booking
		/// and can move the partner setup or run booking. It returns globalStart unchanged when no
		/// resource is found, which gives a booking of zero length.
		/// </summary>
		private DateTime CheckForCollisionOnEnd()
		{
			string sql = "SELECT komponentID FROM techPosition WHERE positionID = " + rb.TechPosID;
			string sKomId = User.Current.Datenbankverbindung.gettext(sql);

			sql = "SELECT technologieID FROM techposition WHERE positionID = " + rb.TechPosID;
			string sTechĺod = User.Current.Datenbankverbindung.gettext(sql);

			Fertigungsauftrag fa = this.aktAuftrag;
			TechnologiePosition tp = null;
			Arbeitsgang ag = new Arbeitsgang(Convert.ToInt32(sKomId));
			Technologie tech = new Technologie(Convert.ToInt32(sTechĺod));
			
			// The technology is loaded only to find the position whose PosID equals the booking's
			// TechPosID; if none matches, the move is rejected.
			foreach(TechnologiePosition techpos in tech.Positioncollection)
			{
				if(this.rb.TechPosID == techpos.PosID)
				{
					tp = techpos;
					break;
				}
			}
			
			if(tp == null)
				throw new ApplicationException(Sprachtools.Translate("Die zugehörige Technologieposition konnte nicht gefunden werden!"));
			
			if(fa.Status == FertigungsauftragStatus.Eingesteuert
				||
				fa.Status == FertigungsauftragStatus.Ausgesteuert
				||
				fa.Status == FertigungsauftragStatus.Abgeschlossen
				)
				throw new ApplicationException(Sprachtools.Translate("Der Fertigungsauftrag ist bereits eingesteuert und kann somit nicht mehr verschoben werden!"));

			
			int dauer = 0;

			
			// Run bookings use TSMax times the quantity from Einplaner.MengeBestimmen; all other
			// types use the single time TA. Both are converted to unit 12 and truncated to int, so
			// 1.5 per piece at quantity 10 gives 15. A missing time leaves the duration at 0.
			if(rb.BearbeitungsTyp == Bearbeitungstyp.Durchlauf)
			{
				if(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax != null)
					dauer = (int)(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax.ConvertTo(Einheiten.GetEinheitByID(12), true).Wert * Einplaner.MengeBestimmen(rb.TechPosID, fa));
			}
			else
			{
				if(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
					dauer = (int)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ConvertTo(Einheiten.GetEinheitByID(12), true).Wert;
			}
			
			if(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
				warteZeit = (int)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ConvertTo(Einheiten.GetEinheitByID(12), true).Wert;
			else
				warteZeit = 0;


			if(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
				transportZeit = (int)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ConvertTo(Einheiten.GetEinheitByID(12), true).Wert;
			else
				transportZeit = 0;
			

			if(this.zuordnung == null)
				this.zuordnung = new TechPosRessourcenBelegungZuordnung(this.rb);

			ArrayList ressourcen = Einplaner.GetRessourcen(this.zuordnung,
				tp, 
				this.globalStart,
				dauer, 
				Planungstyp.vorwärts, 
				rb.BearbeitungsTyp);

			// The involved resource header IDs are rebuilt from scratch for the chosen resources
			// and saved before the end is computed.
			this.rb.InvolvedRessourcen = new ArrayList();

			foreach(IRessourcenInterface iri in ressourcen)
				this.rb.InvolvedRessourcen.Add(iri.RessourcenHeaderID);

			this.rb.Save(true);


			if(ressourcen.Count == 0)
				return globalStart;

			SchichtKapazitätBuilder kapBuilder = new SchichtKapazitätBuilder(ressourcen); 
			// The end is the duration laid over the shift capacities of the chosen resources,
			// starting at globalStart.
			DateTime ende = Einplaner.EndeBestimmen(
				dauer, 
				globalStart, 
				kapBuilder);

			DateTime DatumOld = globalStart;
		
			// A setup must finish before its run. If the stored run of the same order and position
			// starts before the new setup end, a nested detector moves it to start exactly at that
			// end, and its undo and redo entries land in this detector's lists.
			if(rb.BearbeitungsTyp == Bearbeitungstyp.Rüst)
			{
				sql = "SELECT datebis, datevon, ressourcenbelegungsid FROM ressourcenbelegung WHERE feauid = " + this.rb.FeAuID + " AND posid = " + tp.PosID + " AND eBearbeitungstyp = " + (int)Bearbeitungstyp.Durchlauf;
				
				IList rd1 = User.Current.Datenbankverbindung.getSingleRow(sql);
				
				if(rd1 != null)
				{
					// Columns are read by position: 0 is datebis, 1 is datevon and 2 is the
					// booking ID.
					DateTime tempvon = Convert.ToDateTime(rd1[1]);
					DateTime tempbis = Convert.ToDateTime(rd1[0]);


					if(tempvon < ende)
					{
						Ressourcenbelegung rbTemp;
						CollisionDetector cdTemp;

						rbTemp = new Ressourcenbelegung(Int32.Parse(rd1[2].ToString()));
						cdTemp = new CollisionDetector(rbTemp, ende, this.plantafel, null);
						cdTemp.aktAuftrag = this.aktAuftrag;
						try
						{
							this.undoObjekte.Add(new RessourcenBelegungLöschenUndoRedo(rbTemp, this.aktAuftrag.Status, this.aktAuftrag.Status, true));
							cdTemp.CheckForCollision(null);
							this.redoObjekte.Add(new RessourcenBelegungLöschenUndoRedo(rbTemp, this.aktAuftrag.Status, this.aktAuftrag.Status, false));
						}
						finally
						{
							if(cdTemp.aktAuftrag != this.aktAuftrag && cdTemp.aktAuftrag != null && !cdTemp.aktAuftrag.InEditFormGeladen)
								cdTemp.aktAuftrag.LeaveEditmode();
						}
					}
				}
			}
			else
			{
				// For a run, the stored setup of the same position is checked, and a setup ending
				// at or before globalStart needs nothing. A setup that straddles globalStart is
				// moved to start there, and the run is shifted to the setup's new end. For
				// example, with a setup from 8:00 to 9:00 and the run dropped at 8:30, the setup
				// moves to 8:30 and the run to wherever the setup now ends.
				sql = "SELECT datebis, datevon, ressourcenbelegungsid FROM ressourcenbelegung WHERE feauid = " + this.rb.FeAuID + " AND posid = " + tp.PosID + " AND eBearbeitungstyp = " + (int)Bearbeitungstyp.Rüst;

				IList rd1 = User.Current.Datenbankverbindung.getSingleRow(sql);

				if(rd1 != null)
				{	
					DateTime tempbis = Convert.ToDateTime(rd1[0]);
					DateTime tempvon = Convert.ToDateTime(rd1[1]);


					if(tempbis > globalStart)
					{					
						// A setup that starts at or after globalStart but ends after it would put
						// the run ahead of its setup, so that case is rejected.
						if(tempvon < globalStart)
						{
							Ressourcenbelegung rbTemp;
							CollisionDetector cdTemp;

							
							rbTemp = new Ressourcenbelegung(Int32.Parse(rd1[2].ToString()));
							cdTemp = new CollisionDetector(rbTemp, globalStart, this.plantafel, null);
							cdTemp.aktAuftrag = this.aktAuftrag;
							try
							{
								this.undoObjekte.Add(new RessourcenBelegungLöschenUndoRedo(rbTemp, this.aktAuftrag.Status, this.aktAuftrag.Status, true));
								cdTemp.CheckForCollision(null);
								this.redoObjekte.Add(new RessourcenBelegungLöschenUndoRedo(rbTemp, this.aktAuftrag.Status, this.aktAuftrag.Status, false));
							
								// Da Hauptteil ist nach dem Rüsten, deshalb neu Datum holen!
								rd1 = User.Current.Datenbankverbindung.getSingleRow(sql); 

								if(rd1 != null)
								{
									// Hier wird das Datum kurzerhand verschoben! Der AG wird an das Ende des Rüstens verschoben
									this.globalStart = Convert.ToDateTime(rd1[0]);
									// The end is recomputed from the shifted start with the same
									// capacities, and CheckForCollision then writes that shifted
									// start as DateVon.
									ende = Einplaner.EndeBestimmen(
										dauer, 
										globalStart, 
										kapBuilder);
									DatumOld = globalStart;
								}	
							}
							finally
							{
								if(cdTemp.aktAuftrag != this.aktAuftrag && cdTemp.aktAuftrag != null && !cdTemp.aktAuftrag.InEditFormGeladen)
									cdTemp.aktAuftrag.LeaveEditmode();
							}
						}
						else
							throw new ApplicationException(Sprachtools.Translate("Der Durchlauf kann nicht vor dem Rüsten gestartet werden"));
					
					}
				}
			}

			if(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
				dauer = (int)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ConvertTo(Einheiten.GetEinheitByID(12), true).Wert;

			return ende;
		}

		private void InitDataSet()
		{
			// einzigartiges DS
			dataSet = new UmplanungDataSet();
			dt_umplanung = dataSet.umplanung;
		}
	}
}
