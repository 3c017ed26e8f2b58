/*
 * Represents an inspection order stored in the Pruefauftrag table, linking an inspection plan, an
 * item under test, a status and an inspector. A new order gets a running number and a fresh plan
 * when it is constructed. An existing order is read by id through Load, which also builds the item
 * and plan objects from the stored ids. Save needs edit mode and stores the plan first, then the
 * item, then the order row with a raised version. On failure it rolls back the connection. The
 * Prüfplan, Typ, Status and Prüfer setters set the modified flag, which decides whether Save
 * writes every column or only the version.
 */
using System;
using System.Data;
using System.Windows.Forms;

using static Fenvito.Globalization.Sprachtools;

using Benutzerverwaltung;
using PersonalModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Misc;

using ArtikelModul;

using QMModul;
using QMModul.OBRAVO;

namespace QMModul.OBRAVO {
	public class Prüfauftrag : PrüfBase {

		#region Attribute
		IPrüfling prüfling;
		Prüfplan prüfplan;
		PrüfauftragTyp typ;
		PrüfauftragStatus status;
		Personal prüfer;
		#endregion
		
		
		#region Konstruktoren
		/// <summary>
		/// A new order starts at version 0 with status Neu, takes its creation and change time from
		/// the database clock and records the current user as editor.
		/// </summary>
		public Prüfauftrag () {
			this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			isNew = true;
			modified = true;
			
			this.version = 0;
			this.status = PrüfauftragStatus.Neu;
			this.angelegtAm    = this.dbConn.GetDateTime();
			this.geändertAm    = this.angelegtAm;
			this.bearbeiter    = User.Current;
			prüfplan = new Prüfplan(true);
			GetLaufendeNummer();
		}
		
		/// <summary>
		/// Reads the row with this id at once, so a missing row makes the constructor throw
		/// FenvitoRecordNotFoundException from Load.
		/// </summary>
		public Prüfauftrag (int id) {
			this.dbConn=User.Current.Datenbankverbindung;
			this.id	= id;
			Load();
		}
		#endregion

		/// <summary>
		/// Takes the next number for column aPruefauftragNummer and saves it back right away, when
		/// the object is constructed and before the order itself is stored.
		/// </summary>
		private void GetLaufendeNummer (){
			LaufnummerAlpha laufNr = new LaufnummerAlpha("Pruefauftrag", "pruefauftrag", "aPruefauftragNummer");
			laufNr.SetAllowAlpha("Pruefauftrag", true);
			nummer = laufNr.Nummer;
			laufNr.Save(nummer);
		}
		
		/// <summary>
		/// Sets the order and the plan to the higher of their two versions, so an order at version
		/// 3 with a plan at version 5 ends with both at 5.
		/// </summary>
		private void GleicheVersionMitPlanAb () {
			version = prüfplan.Version = Math.Max(version, prüfplan.Version);
		}
		
		#region Manipulationsmethoden
		/// <summary>
		/// Only an order that is not deleted and is in edit mode can be saved, otherwise it throws
		/// before anything is written.
		/// </summary>
		public override void Save () {
			if (this.IsDeleted)
				throw new ApplicationException(Translate("Schwerer Fehler: Dieser Prüfauftrag wurde bereits gelöscht. Diese Aktion ist demzufolge nicht möglich."));
			
			if(! Editiermodus)
				throw new InvalidOperationException(Translate("Sie können den Prüfauftrag nicht speichern, da Sie sich nicht im Editiermodus befinden."));

			try {
				try{
					//Prüfplan speichern
					if (this.prüfplan.IsNew) {
						this.prüfplan.Save();
						prüfplan.QueryEditmode();
					} else {
						prüfplan.QueryEditmode();
						this.prüfplan.Save();
					}
				}catch(ApplicationException ex){
					MessageBox.Show(ex.Message);
				}finally {
					prüfplan.LeaveEditmode();
				}
				
				//Prüfling speichern (einer der beiden Typen in Prüfplan)
				Parameter prueflingIDParam;
				// The item is saved only if it reports changes, and an item that supports locking
				// is locked for the length of its save. With no item the order stores 0 as
				// prueflingID.
				if (prüfling != null) {
					if (prüfling.Modified) {
						if (prüfling is ILockablePrüfling) {
							((ILockablePrüfling) prüfling).QueryEditmode();
							try {
								prüfling.Save();
							} finally {
								((ILockablePrüfling) prüfling).LeaveEditMode();
							}
						} else {
							prüfling.Save(); //Achtung!!!!! Bei Artikeln wird die ID in den DataRow geschrieben. Diese DataRow ist je nach Artikeltyp der selbe Pointer oder eine Kopie. Bei Kopien wird die Kopie gespeichert und die ID Rückgeschrieben, aber nicht in die Prüfauftrags-DataRow
						}
					}
					prueflingIDParam = new Parameter("prueflingID", prüfling.ID);
				}
				else {
					prueflingIDParam = new Parameter("prueflingID", 0);
				}
				
				//Prüfauftrag speichern
				if (modified) {
					Parameter pruefplanIDParam;
					if (prüfplan != null) {
						pruefplanIDParam = new Parameter("pruefplanID", prüfplan.ID);
					} else {
						pruefplanIDParam = new Parameter("pruefplanID", null);
					}
					
					Parameter prüferIDParam;
					if (prüfer != null)
						prüferIDParam = new Parameter("prueferID", prüfer.ID);
					else
						prüferIDParam = new Parameter("prueferID", null);
					
					Parameter[] parameters = {
						new Parameter("aPruefauftragNummer", nummer),
						pruefplanIDParam,
						new Parameter("aBezeichnung", bezeichnung),
						new Parameter("dateAngelegtAm", angelegtAm),
						new Parameter("dateGeaendertAm", geändertAm),
						new Parameter("dateGueltigVon", gültigVon),
						new Parameter("dateGueltigBis", gültigBis),
						new Parameter("eStatus", (int) status),
						new Parameter("eTyp", (int) typ),
						prueflingIDParam,
						prüferIDParam,
						new Parameter("vers", ++version),
						new Parameter("bearbeiter", bearbeiter.ID)
					};
					
					// An insert returns the new ID, which later updates and the row lock use.
					// After the write the order is no longer new and edit mode is requested again.
					if(isNew)
						id = dbConn.InsertValues_ID("pruefauftrag", parameters);
					else
						dbConn.UpdateValues("Pruefauftrag", "pruefauftragID="+id, parameters);
					isNew = false;
					modified = false;
					QueryEditmode();
				} else {
					// With no changes only the raised version is written.
					Parameter[] parameters = {
						new Parameter("vers", ++version)
					};
					if(isNew)
						id = dbConn.InsertValues_ID("pruefauftrag", parameters);
					else
						dbConn.UpdateValues("Pruefauftrag", "pruefauftragID="+id, parameters);
					isNew = false;
					modified = false;
					QueryEditmode();
				}
			} catch (FenvitoDuplicateEntryException) {
				User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(Translate("Es existiert bereits ein Prüfauftrag mit der Nummer '{0}'.", Nummer));
			} catch (Exception e) {
				User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(Translate("Datensatz konnte nicht gespeichert werden ({0})", e.Message));
			}
		}
		
		/// <summary>
		/// Deletes the order row first and then the row of its plan, and wraps any failure with the
		/// full exception text.
		/// </summary>
		public override void Delete () {
			try {
				dbConn.DeleteRow("Pruefauftrag", "pruefauftragID="+id);
				dbConn.DeleteRow("Pruefplan", "pruefplanID="+prüfplan.ID);
			} catch (Exception e) {
				throw new ApplicationException(e.ToString());
			}
		}
		
		/// <summary>
		/// The row locker is created before the row is read, so edit mode can be requested once
		/// Load has finished.
		/// </summary>
		protected override void Load() {
			rowLocker = CreateDataRowLocker();
			
			string command = "SELECT * from Pruefauftrag WHERE pruefauftragID=" + id;
			using(IDataReaderEx reader = dbConn.getResultReaderEx(command)){
				if(! reader.Read())	
					throw new FenvitoRecordNotFoundException(Translate("Der Prüfauftrag wurde nicht gefunden!"));
				
				nummer     = reader.GetString  ("aPruefauftragNummer");
				bezeichnung= reader.GetString  ("aBezeichnung");
				bearbeiter = User.UserLaden(reader.GetInt32("bearbeiter").ToString());
				angelegtAm = reader.GetDateTime("dateAngelegtAm");
				geändertAm = reader.GetDateTime("dateGeaendertAm");
				gültigVon  = reader.GetFenvitoDate("dateGueltigVon");
				gültigBis  = reader.GetFenvitoDate("dateGueltigBis");
				if (!reader.IsDBNull("prueferID")) {
					prüfer = new Personal(reader.GetInt32("prueferID"));
				}
				
				//Überfällig?
				if (gültigBis != null)
					if (dbConn.GetDateTime().Date > gültigBis)
						status = PrüfauftragStatus.Überfällig;
					else
						status = (PrüfauftragStatus) reader.GetInt32("eStatus");
				else
					status = (PrüfauftragStatus) reader.GetInt32("eStatus");
				
				//Typ laden und prüfling instanziieren
				typ = (PrüfauftragTyp) reader.GetInt32("eTyp");
				// The type decides whether prueflingID refers to an article or a Prüfmittel. An ID
				// of 0 or less, or any other type, leaves the item null.
				switch(typ) {
					case PrüfauftragTyp.Wareneingang:
					case PrüfauftragTyp.Warenausgang:
						if(reader.GetInt32("prueflingID") > 0)
							prüfling = ArtikelModul.Artikel.Load(reader.GetInt32("prueflingID"));
						break;
					case PrüfauftragTyp.Prüfmittel:
						if(reader.GetInt32("prueflingID") > 0)
							prüfling = new Prüfmittel(reader.GetInt32("prueflingID"));
						break;
				}
				
				// The plan is built only when pruefplanID is set, and its version is then aligned
				// with the order's.
				if(!reader.IsDBNull("pruefplanID"))
					prüfplan = new Prüfplan(reader.GetInt32("pruefplanID"));
				version = reader.GetInt32("vers");
				if (prüfplan != null)
					GleicheVersionMitPlanAb();
			}
		}
		#endregion
		
		public override DataRowLocker CreateDataRowLocker() {
			return new DataRowLocker(User.Current, "Pruefauftrag", "pruefauftragID", id);
		}

		/// <summary>
		/// Turns a failed lock into an ApplicationException that names the order as "number -
		/// title" and gives the user who holds the lock.
		/// </summary>
		public override bool QueryEditmode() {
			try {
				return RowLocker.QueryEditmode();
			} catch(EditmodeFailedException e) {
				throw new ApplicationException(Translate("Der Prüfauftrag '{0}' kann nicht bearbeitet werden da er bereits von {1} bearbeitet wird.", nummer+" - "+bezeichnung, e.User.VollName));
			}
		}
		
		public override void Reject () {
			throw new Exception("The method or operation is not implemented.");
		}
		
		#region Properties
		public Prüfplan Prüfplan {
			get { return prüfplan; }
			set { prüfplan = value; modified = true; }
		}
		
		public PrüfauftragTyp Typ {
			get { return typ; }
			set { typ = value; modified = true; }
		}
		
		public IPrüfling Prüfling {
			get { return prüfling; }
			set { prüfling = value; }
		}
		
		public PrüfauftragStatus Status {
			get { return status; }
			set { status = value; modified = true; }
		}
		
		public Personal Prüfer {
			get { return prüfer; }
			set { prüfer = value; modified = true; }
		}
		#endregion
	}
}
