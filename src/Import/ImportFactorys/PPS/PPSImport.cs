/*
 * Imports the rows of a PPS data set into planning objects: work steps, machines, tools and
 * technologies, one public method per table. Each method shows a progress dialog, caches events
 * for the whole run, and handles each row in its own transaction on the current user's connection,
 * committing on success and rolling back on failure. Each processed row is removed from its table,
 * whether it succeeded or failed. The first three methods log failures to a file and return its
 * name; the technology import collects failures and throws them at the end. Technology positions
 * copy work steps already stored in the database, so those must be imported first.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace Import.ImportFactorys.PPS
{
	/// <summary>
	/// Stateless holder of the import routines; every member is static and works only on the data
	/// set passed in and the current user's database connection.
	/// </summary>
	public class PPSImport
	{
		/// <summary>
		/// Builds one work step per Arbeitsgang row, including its own-work times and any machine
		/// or worker resources, and returns the name of the log file that holds the rows that
		/// failed.
		/// </summary>
		public static string ImportiereArbeitsgänge(Import.DataSetKlassen.PPS.PPSDataSet ppsDS)
		{
			// Captured once for the progress text, because the table shrinks as rows are removed;
			// the loop always ends up reading index 0.
			int agc = ppsDS.Arbeitsgang.Rows.Count;
			int agcc = 0;
			Fehlerdatei log = new Fehlerdatei("Arbeitsgang.log");
			
			ProgressDialog3 pd = new ProgressDialog3();
			pd.SetMaximum(agc);
			pd.Show();
			FenvitoEvents.BeginCacheEvents();
			for(int i=0;i<ppsDS.Arbeitsgang.Rows.Count;i++)
			{
				DataSetKlassen.PPS.PPSDataSet.ArbeitsgangRow agr = (DataSetKlassen.PPS.PPSDataSet.ArbeitsgangRow)ppsDS.Arbeitsgang.Rows[i];

				//Anzeigen
				pd.Text = Sprachtools.Translate("Arbeitsgänge erstellen: {0} von {1}", agcc,agc);
				pd.Increment(1);
				agcc++;

				global::PPS.Planung.Arbeitsgänge.Arbeitsgang ag=null;
				//Die Funktionalität befindet sich innerhalb eines Transaktionsblocks
				try
				{
					Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
					ag = new global::PPS.Planung.Arbeitsgänge.Arbeitsgang();
					ag.QueryEditmode();
					// A missing number aborts only this row: the catch below logs it and rolls
					// back.
					if(agr.IsNummerNull()) throw(new ApplicationException(Sprachtools.Translate("Sie müssen eine Arbeitsgangnummer angeben!")));
					ag.Nummer = agr.Nummer;
					ag.Status = true;
					// The unit code is first looked up by match code. If that fails, only "X"
					// (piece) and "m²" (square metre) are accepted, compared case-sensitively;
					// anything else throws and skips the row.
					Einheit einheit = Einheiten.GetEinheitByMatchCode(agr.AusbringEinheit);
					if(einheit==null) 
					{
						if(agr.AusbringEinheit=="X") 
						{
							einheit = Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Stück);
						}
						else if(agr.AusbringEinheit=="m²")
						{
							einheit = Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Quadratmeter);
						}
						else throw(new ApplicationException(Sprachtools.Translate("Unbekannte Einheit! {0}",agr.AusbringEinheit)));
					}
					// The processing quantity is always 1 of the resolved unit, e.g. 1 m² for
					// "m²".
					ag.Bearbeitungsmenge = new WertEinheit(1.0M, einheit);
					if(!agr.IsBezeichnungNull()) ag.Bezeichnung = agr.Bezeichnung;

					ag.Eigenleistung.Zeitobjekt = new global::PPS.Planung.Zeitobjekt();
					if(!agr.IsTANull()) 
						ag.Eigenleistung.Zeitobjekt.TA = new WertEinheit(agr.TA, Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Minuten));
					if(!agr.IsTSLohnNull() && !agr.IsTSMaschineNull())
					{
						// Machine setup time is raised to at least the labour setup time, and the
						// data row itself is changed.
						if(agr.TSMaschine<agr.TSLohn) agr.TSMaschine=agr.TSLohn;
						ag.Eigenleistung.Zeitobjekt.TSLohn = new WertEinheit(agr.TSLohn, Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Minuten));
						ag.Eigenleistung.Zeitobjekt.TSMasch = new WertEinheit(agr.TSMaschine, Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Minuten));
						// The factor is labour over machine setup time in percent, truncated to
						// int: TSLohn 3 and TSMaschine 4 give 75. After the clamp above it cannot
						// exceed 100 for non-negative times, and the zero check avoids dividing by
						// zero.
						if(agr.TSMaschine!=0)
							ag.Eigenleistung.Zeitobjekt.FaktorLohnTS = (int)(ag.Eigenleistung.Zeitobjekt.TSLohn.Wert/ag.Eigenleistung.Zeitobjekt.TSMasch.Wert*100);
					}

					// The own-work part is saved here, before the resources that are created with
					// its EigenleistungID.
					ag.Eigenleistung.Modified = true;
					ag.Eigenleistung.Save();

					//Maschine
					global::PPS.Ressourcen.Maschine ma = null;
					try
					{
						// If the machine cannot be loaded, this is logged and the work step is
						// saved without a machine resource.
						if(!agr.IsMaschinennummerNull()) ma=new global::PPS.Ressourcen.Maschine(agr.Maschinennummer);
					}
					catch(Exception ex)
					{
						// An empty machine number is not reported as an error; it simply yields no
						// machine resource.
						if(agr.Maschinennummer!="") log.Hinzufügen("Arbeitsgangnummer: "+agr.Nummer+"|"+ex.Message);
					}
					if(ma!=null)
					{
						// Machine resource with its per-minute and fixed costs, marked as both
						// operator and setter.
						global::PPS.Planung.Arbeitsgänge.EigenleistungRessourcen er = new global::PPS.Planung.Arbeitsgänge.EigenleistungRessourcen(ag, ag.Eigenleistung.EigenleistungID);
						er.Ressource = ma;
						if(!agr.IsMaschinenkosten_TA_pro_MinuteNull()) er.KostenTAmin = agr.Maschinenkosten_TA_pro_Minute;
						if(!agr.IsMaschinenkosten_TS_pro_MinuteNull()) er.KostenTSminMasch = agr.Maschinenkosten_TS_pro_Minute;
						if(!agr.IsMaschinenkosten_FixNull()) er.KostenFix = agr.Maschinenkosten_Fix;
						er.Bearbeiter = true;
						er.Einrichter = true;
						er.Save();
						ag.Eigenleistung.AddEigenleistungRessource(er);
					}

					global::PPS.Ressourcen.Arbeitskraft ak = null;
					try
					{
						// Workers are looked up by the personnel number with a "p" prefix. A
						// failed lookup is logged and leaves the work step without a labour resource.
						if(!agr.IsPersonalnummerNull()) ak=new global::PPS.Ressourcen.Arbeitskraft("p"+agr.Personalnummer);
					}
					catch(Exception ex)
					{
						if(agr.Personalnummer!="") log.Hinzufügen("Arbeitsgangnummer: "+agr.Nummer+"|"+ex.Message);
					}
					if(ak!=null)
					{
						global::PPS.Planung.Arbeitsgänge.EigenleistungRessourcen er = new global::PPS.Planung.Arbeitsgänge.EigenleistungRessourcen(ag, ag.Eigenleistung.EigenleistungID);
						er.Ressource = ak;
						// The same wage per minute is used for both run time and labour setup
						// time.
						if(!agr.IsLohnkosten_pro_MinuteNull()) er.KostenTAmin = agr.Lohnkosten_pro_Minute;
						if(!agr.IsLohnkosten_pro_MinuteNull()) er.KostenTSminLohn = agr.Lohnkosten_pro_Minute;
						er.Bearbeiter = true;
						er.Einrichter = true;
						er.Save();
						ag.Eigenleistung.AddEigenleistungRessource(er);
					}
					// Saved again so the resources just added are stored with the own-work part.
					ag.Eigenleistung.Modified = true;
					ag.Eigenleistung.Save();

					// The hash is computed only after all fields and resources are set, and before
					// the final save.
					ag.AGHash = global::PPS.Planung.Arbeitsgänge.Arbeitsgang.GetHashCodeAG(ag);
					ag.Save();
					Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				}
				catch(Exception ex)
				{
					// Reading Nummer from a typed row whose value is null throws, so a fallback
					// line without the number is logged.
					try
					{
						log.Hinzufügen("Arbeitsgangnummer: "+agr.Nummer+"|"+ex.Message);
					}
					catch (Exception)
					{
						log.Hinzufügen("Arbeitsgangnummer nicht bekannt|"+ex.Message);
					}
					Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
					// The finally block still runs after continue, so the failed row is also
					// removed.
					continue;
				}
				finally
				{
					if(ag!=null) ag.LeaveEditmode();
					// Removing row i and then decrementing i means the next pass reads the same
					// index again, which now holds the next row.
					ppsDS.Arbeitsgang.Rows.RemoveAt(i);
					i--;
				}
			}
			if(pd!=null)
				pd.CloseDialog(false);
			FenvitoEvents.EndCacheEvents(null);
			// Closes the log file; the returned name lets the caller find it.
			log.DateiAbschließen();
			return "Arbeitsgang.log";
		}

		/// <summary>
		/// Creates one machine per Maschine row with its number, name and cost rates, logging
		/// failed rows to a file whose name is returned.
		/// </summary>
		public static string ImportiereMaschinen(Import.DataSetKlassen.PPS.PPSDataSet ppsDS)
		{
			int mac = ppsDS.Maschine.Rows.Count;
			int macc = 0;
			Fehlerdatei log = new Fehlerdatei("Maschine.log");
			
			ProgressDialog3 pd = new ProgressDialog3();
			pd.SetMaximum(mac);
			pd.Show();
			FenvitoEvents.BeginCacheEvents();
			for(int i=0;i<ppsDS.Maschine.Rows.Count;i++)
			{

				//Anzeigen
				pd.Text = Sprachtools.Translate("Maschine erstellen: {0} von {1}", macc,mac);
				pd.Increment(1);
				macc++;
				DataSetKlassen.PPS.PPSDataSet.MaschineRow ar = (DataSetKlassen.PPS.PPSDataSet.MaschineRow)ppsDS.Maschine.Rows[i];
				

				global::PPS.Ressourcen.Maschine ma=null;
				//Die Funktionalität befindet sich innerhalb eines Transaktionsblocks
				try
				{
					Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

					ma = new global::PPS.Ressourcen.Maschine();
					ma.QueryEditmode();
					if(ar.IsMaschinennummerNull()) throw(new ApplicationException(Sprachtools.Translate("Sie müssen eine Maschinennummer angeben")));
					ma.Nummer = ar.Maschinennummer;
					if(!ar.IsBezeichnungNull()) ma.Bezeichnung = ar.Bezeichnung;
					if(!ar.IsKosten_TA_pro_MinuteNull()) ma.Kostenobjekt.KostenTA =ar.Kosten_TA_pro_Minute;
					if(!ar.IsKosten_TS_pro_MinuteNull()) ma.Kostenobjekt.KostenTSMasch =ar.Kosten_TS_pro_Minute;
					if(!ar.IsKosten_FixNull()) ma.Kostenobjekt.KostenFix =ar.Kosten_Fix;
					// The sub-type is set equal to the machine's own type.
					ma.UnterTyp = ma.Typ;
					ma.Save();
					Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				}
				catch(Exception ex)
				{
					try
					{
						log.Hinzufügen("Maschinennummer: "+ar.Maschinennummer+"|"+ex.Message);
					}
					catch (Exception)
					{
						log.Hinzufügen("Maschinennummer nicht bekannt|"+ex.Message);
					}
					Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
					continue;
				}
				finally
				{
					if(ma!=null) ma.LeaveEditmode();
					ppsDS.Maschine.Rows.RemoveAt(i);
					i--;
				}
			}
			if(pd!=null)
				pd.CloseDialog(false);
			FenvitoEvents.EndCacheEvents(null);
			log.DateiAbschließen();
			return "Maschine.log";
		}

		/// <summary>
		/// Creates one tool per Werkzeug row, logging failed rows to a file whose name is returned.
		/// </summary>
		public static string ImportiereWerkzeuge(Import.DataSetKlassen.PPS.PPSDataSet ppsDS)
		{
			int erc = ppsDS.Werkzeug.Rows.Count;
			int ercc = 0;
			Fehlerdatei log = new Fehlerdatei("Werkzeug.log");
			
			ProgressDialog3 pd = new ProgressDialog3();
			pd.SetMaximum(erc);
			pd.Show();
			FenvitoEvents.BeginCacheEvents();
			for(int i=0;i<ppsDS.Werkzeug.Rows.Count;i++)
			{

				//Anzeigen
				pd.Text = Sprachtools.Translate("Werkzeug erstellen: {0} von {1}", ercc,erc);
				pd.Increment(1);
				ercc++;

				DataSetKlassen.PPS.PPSDataSet.WerkzeugRow ar = (DataSetKlassen.PPS.PPSDataSet.WerkzeugRow)ppsDS.Werkzeug.Rows[i];
				

				global::PPS.Ressourcen.Werkzeug wmaske=null;
				//Die Funktionalität befindet sich innerhalb eines Transaktionsblocks
				try
				{
					Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
					wmaske = new global::PPS.Ressourcen.Werkzeug();
					wmaske.QueryEditmode();
					if(ar.IsWerkzeugnummerNull()) throw(new ApplicationException(Sprachtools.Translate("Sie müssen eine Werkzeugnummer angeben!")));
					wmaske.Nummer = ar.Werkzeugnummer;
					if(!ar.IsBezeichnungNull()) wmaske.Bezeichnung = ar.Bezeichnung;
					if(!ar.IsKostenNull())
					{
						// The tool's single cost value is used for both run-time and machine
						// setup-time cost.
						wmaske.Kostenobjekt.KostenTA = ar.Kosten;
						wmaske.Kostenobjekt.KostenTSMasch= ar.Kosten;
					}
					if(!ar.IsNotizNull()) wmaske.Bemerkung = ar.Notiz;
					wmaske.Save();
					Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				}
				catch(Exception ex)
				{
					try
					{
						log.Hinzufügen("Werkzeugnummer: "+ar.Werkzeugnummer+"|"+ex.Message);
					}
					catch (Exception)
					{
						log.Hinzufügen("Werkzeugnummer nicht bekannt|"+ex.Message);
					}
					Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
					continue;
				}
				finally
				{
					if(wmaske!=null) wmaske.LeaveEditmode();
					ppsDS.Werkzeug.Rows.RemoveAt(i);
					i--;
				}
			}
			if(pd!=null)
				pd.CloseDialog(false);
			FenvitoEvents.EndCacheEvents(null);
			log.DateiAbschließen();
			return "Werkzeug.log";
		}

		/// <summary>
		/// Creates one certified technology per Technologie row, adds its positions, and throws one
		/// ApplicationException listing every failed row after the loop, rather than writing a log
		/// file.
		/// </summary>
		public static void ImportiereTechnologien(Import.DataSetKlassen.PPS.PPSDataSet ppsDS)
		{
			// Stays null while no row has failed; the check at the end relies on this.
			string msg=null;
			int techct = ppsDS.Technologie.Rows.Count;
			int techctt = 0;
			
			ProgressDialog3 pd = new ProgressDialog3();
			pd.SetMaximum(techct);
			pd.Show();
			FenvitoEvents.BeginCacheEvents();
			for(int i=0;i<ppsDS.Technologie.Rows.Count;i++)
			{
				DataSetKlassen.PPS.PPSDataSet.TechnologieRow techr = (DataSetKlassen.PPS.PPSDataSet.TechnologieRow)ppsDS.Technologie.Rows[i];

				//Anzeigen
				pd.Text = Sprachtools.Translate("Technologien erstellen: {0} von {1}", techctt,techct);
				pd.Increment(1);
				techctt++;
				
				global::PPS.Planung.Technologien.Technologie tech=null;
				try
				{
					Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

					tech = new global::PPS.Planung.Technologien.Technologie(true);
					tech.QueryEditmode();
					// A null number throws here and is caught below, where the fallback message
					// without a number is used.
					tech.Nummer = techr.Technologienummer;
					if(!techr.IsBezeichnungNull()) tech.Bezeichnung = techr.Bezeichnung;
					// Lot size: a unit found by match code keeps the given value, or 1 if none.
					// "X" maps to piece, "PAAR" to 2 pieces even if a value is given, "m²" to
					// square metre, and "SATZ" fails the row. Any other unknown code becomes
					// piece. The X, PAAR and SATZ checks ignore case; "m²" does not.
					if(!techr.IsLosgröße_EinheitNull())
					{
						WindowsControlLibrary.Einheit einheit = WindowsControlLibrary.Einheiten.GetEinheitByMatchCode(techr.Losgröße_Einheit);
						decimal wert;
						if(!techr.IsLosgröße_WertNull()) wert=techr.Losgröße_Wert;
						else wert=1.0M;
						if(einheit==null) 
						{
							if(techr.Losgröße_Einheit.ToUpper()=="X") 
							{
								einheit = Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Stück);
							}
							else if(techr.Losgröße_Einheit.ToUpper()=="PAAR") 
							{
								einheit = Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Stück);
								wert = 2.0M;
							}
							else if(techr.Losgröße_Einheit=="m²")
							{
								einheit = Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Quadratmeter);
							}
							else if(techr.Losgröße_Einheit.ToUpper()=="SATZ")
							{
								throw(new ApplicationException(Sprachtools.Translate("Unbekannte Einheit! {0} --> {1}",techr.Technologienummer,techr.Losgröße_Einheit)));
							}
							else einheit = Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Stück);
						}
						tech.Losgröße = new WertEinheit(wert, einheit);
					}
					else
					{
						// Without a unit the lot size is in pieces: the given value, or 1.
						if(!techr.IsLosgröße_WertNull()) tech.Losgröße = new WertEinheit(techr.Losgröße_Wert, Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Stück));
						else tech.Losgröße = new WertEinheit(1.0M, Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Stück));
					}
					tech.Bearbeiter = Benutzerverwaltung.User.Current;
					tech.Status = global::PPS.Enumerations.TechnologieStatus.Zertifiziert;
					
					if(!techr.IsBemerkungNull()) tech.Beschreibung = techr.Bemerkung;
					// The technology is saved before its positions are built, since each position
					// is created from it.
					tech.Save();
					// A position whose work step cannot be found throws, which fails the whole
					// technology.
					ImportTechPos(tech, ppsDS);
					Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				}
				catch(Exception ex)
				{
					try
					{
						msg+="Technologienummer: "+techr.Technologienummer+"|"+ex.Message+"\n";
					}
					catch (Exception)
					{
						msg+="Technologienummer nicht bekannt|"+ex.Message+"\n";
					}
					try
					{
						// If the constructor failed, tech is null and Delete throws; that case is
						// caught and reported as a notification using the original error text.
						tech.Delete();
					}
					catch(Exception)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Fehler beím Löschen einer TEchnologie: {0}", ex.Message));
					}
					Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
					continue;
				}
				finally
				{
					if(tech!=null) tech.LeaveEditmode();
					ppsDS.Technologie.Rows.RemoveAt(i);
					i--;
				}
			}
			if(pd!=null)
				pd.CloseDialog(false);
			FenvitoEvents.EndCacheEvents(null);
			// Thrown only after the dialog is closed and event caching has ended, with one line
			// per failed technology.
			if(msg!=null) throw new ApplicationException(msg);
			
		}


		/// <summary>
		/// Scans the whole position table for each technology and appends, in table order, every
		/// row whose Technologienummer equals the technology's number; position rows are not
		/// removed.
		/// </summary>
		private static void ImportTechPos(global::PPS.Planung.Technologien.Technologie tech, DataSetKlassen.PPS.PPSDataSet ppsDS)
		{
			foreach(DataSetKlassen.PPS.PPSDataSet.TechnologiePositionRow techPosRow in ppsDS.TechnologiePosition.Rows)
			{
				if(!techPosRow.IsTechnologienummerNull() && techPosRow.Technologienummer==tech.Nummer)
				{
					AppendTechPos(tech, techPosRow);
				}
			}
		}

		/// <summary>
		/// Turns one position row into a position that holds a copy of the stored work step with
		/// that number; the copy may get the row's own name.
		/// </summary>
		private static void AppendTechPos(global::PPS.Planung.Technologien.Technologie tech, DataSetKlassen.PPS.PPSDataSet.TechnologiePositionRow techPosRow)
		{
			global::PPS.Planung.Technologien.TechnologiePosition techPos = new global::PPS.Planung.Technologien.TechnologiePosition(tech.Positioncollection, tech);
			
			// The row's Nummer is read here without a null check, so a null number throws before
			// the lookup.
			global::PPS.Planung.Arbeitsgänge.Arbeitsgang origAg = FindOriginalAG(techPosRow.Nummer);
			if(origAg==null)
			{
				throw new ApplicationException(Sprachtools.Translate("Gibt keinen AG mit der Nummer: {0}", techPosRow.Nummer));
			}

			// The position gets a copy, so changing number or name below leaves the stored work
			// step unchanged.
			techPos.Arbeitsgang = origAg.CopyForAuftrag();
			techPos.Arbeitsgang.QueryEditmode();
				if(!techPosRow.IsNummerNull())
					techPos.Arbeitsgang.Nummer = techPosRow.Nummer;
				if(!techPosRow.IsBezeichnungNull())
					techPos.Arbeitsgang.Bezeichnung = techPosRow.Bezeichnung;

				techPos.Arbeitsgang.Save();
				techPos.Arbeitsgang.LeaveEditmode();
			// The position number is ten times the collection's current count, e.g. a count of 2
			// gives 20.
			techPos.PositionsNummer = tech.Positioncollection.Count*10;
			// Taken after the copy's Save, so the stored copy's ID is used.
			techPos.KomponentID = techPos.Arbeitsgang.ID;

			if(!techPosRow.IsMengeNull())
				techPos.MengeVar = techPosRow.Menge;
			// Needed quantity is the position quantity times the work step's processing quantity;
			// if Menge is null, MengeVar keeps whatever value the position already holds.
			techPos.BenötigteMenge = techPos.MengeVar*techPos.Arbeitsgang.Bearbeitungsmenge;
			
			techPos.CanEigenleistung = true;
			tech.Positioncollection.UpdateSinglePosition(techPos, true);
		}

		/// <summary>
		/// Returns the work step whose number matches and whose kopieNummer is 0, or null when the
		/// query returns nothing; the caller turns null into an error.
		/// </summary>
		private static global::PPS.Planung.Arbeitsgänge.Arbeitsgang FindOriginalAG(string nummer)
		{
			string sql="";
			sql+="SELECT arbeitsGangID ";
			sql+="FROM arbeitsgang ";
			// Backslashes and single quotes are doubled so the number stays inside the SQL literal, and a null
			// number becomes an empty string.
			sql+="WHERE aArbeitsGangNummer = '"+(nummer ?? "").Replace("\\", "\\\\").Replace("'", "''")+"' ";
			sql+="AND kopieNummer = 0";
			string agID = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(sql);
			if (agID == null)
			{
				return null;
			}
			// The text result is converted to an int ID and the work step is loaded by it.
			return new global::PPS.Planung.Arbeitsgänge.Arbeitsgang(Convert.ToInt32(agID));
		}
	}

}
