/*
 * Imports master data from a StammdatenDataSet into business objects: appointments, places,
 * contact addresses and raw material prices. Each public method walks one table with a
 * ProgressDialog3 open and events cached between FenvitoEvents.BeginCacheEvents and
 * EndCacheEvents. Every row gets its own transaction on User.Current.Datenbankverbindung. A row
 * that throws is rolled back and written to that table's Fehlerdatei, and the remaining rows still
 * run. Every row the loop reaches is removed from the dataset table, whether it was saved or not,
 * and each method returns the name of its log file. LandIDFinden turns a country name into the
 * LandID used by the place import.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Import.DataSetKlassen.Stammdaten;
using Benutzerverwaltung;
using PIMModul;
using WindowsControlLibrary;
using Stammdaten.Orte;
using Stammdaten.Kontaktadressen;
using Stammdaten.Rohstoffpreise;


namespace Import.ImportFactorys.Stammdaten
{
    public class StammdatenImport
    {
        #region Termine

        /// <returns>gibt den Namen der Fehlerdatei zurück</returns>
        public static string ImportiereTermine(StammdatenDataSet stammDS)
        {
            // Each failed row adds one line here as "identifier|message". The same name is
            // returned at the end, so the caller can open the log.
            Fehlerdatei fDatei= new Fehlerdatei("Termine.log");
            
            // The total is read before rows are removed; the loop condition below re-reads Count
            // because the table shrinks.
            int gesamt = stammDS.Termine.Rows.Count;

            int akt = 0;

            ProgressDialog3 Fortschritt = new ProgressDialog3();
            Fortschritt.SetMaximum(gesamt);
            Fortschritt.Show();

            // Events raised while the objects are saved are held back until EndCacheEvents after
            // the loop.
            FenvitoEvents.BeginCacheEvents();
 

            // The finally block removes row i and decrements i, so the loop handles row 0 every
            // time. With 3 rows: i=0 is handled and removed, i becomes -1 and then 0 again, and
            // Count is now 2. The loop ends once the table is empty.
            for (int i = 0; i < stammDS.Termine.Rows.Count; i++)
            {
                // akt is increased after the text is built, so the first row shows "0 von N" and
                // the last shows "N-1 von N".
                Fortschritt.Text = Fenvito.Globalization.Sprachtools.Translate("Termine erstellen: {0} von {1}", akt, gesamt);
                Fortschritt.Increment(1);
                akt++;

                StammdatenDataSet.TermineRow aktZeile=(StammdatenDataSet.TermineRow)stammDS.Termine.Rows[i];

				// Declared outside the try blocks so that the outer finally can call LeaveEditmode
				// on it even when the save failed.
				PIMModul.Termin termin = null;
				try
				{
					try
					{
						// Each row has its own transaction, so a failure rolls back only this
						// appointment.
						User.Current.Datenbankverbindung.BeginTransaction();
						termin = new PIMModul.Termin(User.Current);
						termin.QueryEditmode();
						//</init>
						if(aktZeile.IsBetreffNull())
							throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Sie müssen einen Betreff angeben"));
						// Betreff is the only field that must be present. A row without it throws
						// above and is logged and rolled back.
						termin.Betreff = aktZeile.Betreff;
						//</pflicht>
						if(!aktZeile.IsBemerkungNull())
							termin.Bemerkungen = aktZeile.Bemerkung;
						// With no reminder date, DateTime.MaxValue is stored in place of an empty
						// value.
						if(!aktZeile.IsDatum_der_ErinnerungNull())
							termin.TerminErinnerung = aktZeile.Datum_der_Erinnerung;
						else
							termin.TerminErinnerung= DateTime.MaxValue;
						if(!aktZeile.IsDringlichkeitNull())
							termin.Dringlichkeit = aktZeile.Dringlichkeit;
						if(!aktZeile.IsErinnerungNull())
							termin.Erinnerung = aktZeile.Erinnerung;
						if(!aktZeile.IsErledigtNull())
							termin.Erledigt = aktZeile.Erledigt;
						if(!aktZeile.IsPeriodischNull())
							termin.Periodisch = aktZeile.Periodisch;
						if(!aktZeile.IsPrioritätNull())
						{
							// The comparison ignores case through ToUpper. Any text other than the
							// Hoch or Mittel labels, including a typo, becomes Niedrig.
							if(aktZeile.Priorität.ToUpper()== Priorität.Hoch.Bezeichnung.ToUpper())
								termin.Priorität=Priorität.Hoch;
							else if(aktZeile.Priorität.ToUpper()==Priorität.Mittel.Bezeichnung.ToUpper())
								termin.Priorität=Priorität.Mittel;
							else
								termin.Priorität=Priorität.Niedrig;
						}
						if(!aktZeile.IsWarnsignal_der_ErinnerungNull())
							termin.Sound=aktZeile.Warnsignal_der_Erinnerung;
						if(!aktZeile.IsTeilnehmertypNull())
						{
							// Matched against each TeilnehmerTyp label without regard to case.
							// Unknown text becomes TeilnehmerTyp.Kein.
							if(aktZeile.Teilnehmertyp.ToUpper()==TeilnehmerTyp.PersonalBewerber.Bezeichnung.ToUpper())
								termin.TeilnehmerTyp=TeilnehmerTyp.PersonalBewerber;
							else if(aktZeile.Teilnehmertyp.ToUpper()==TeilnehmerTyp.LieferantHersteller.Bezeichnung.ToUpper())
								termin.TeilnehmerTyp=TeilnehmerTyp.LieferantHersteller;
							else if(aktZeile.Teilnehmertyp.ToUpper()==TeilnehmerTyp.Leiharbeiter.Bezeichnung.ToUpper())
								termin.TeilnehmerTyp=TeilnehmerTyp.Leiharbeiter;
							else if(aktZeile.Teilnehmertyp.ToUpper()==TeilnehmerTyp.KundeInteressent.Bezeichnung.ToUpper())
								termin.TeilnehmerTyp=TeilnehmerTyp.KundeInteressent;
							else
								termin.TeilnehmerTyp=TeilnehmerTyp.Kein;
						}
						// Takes the calendar day from Datum and the time of day from Uhrzeit. A
						// Datum at 00:00 with an Uhrzeit at 14:30 gives that day at 14:30. Datum,
						// Uhrzeit and Uhrzeit_Ende are not checked for null. If one is empty, the
						// typed row accessor throws and the row is logged.
						termin.TerminBeginn =aktZeile.Datum.Date.Add(aktZeile.Uhrzeit.TimeOfDay);
						// The end time uses the same day as Datum, so an end time before the start
						// time is not moved to the next day.
						termin.TerminEnde=aktZeile.Datum.Date.Add(aktZeile.Uhrzeit_Ende.TimeOfDay);
		
						termin.Save();
						User.Current.Datenbankverbindung.Commit();
					}
					catch(Exception ex)
					{
						// Reading Betreff throws when the column is null, which is itself a reason
						// a row fails. The inner try catches this so that the error is still
						// logged under a fallback label.
						try
						{
							fDatei.Hinzufügen("Betreff: "+aktZeile.Betreff+"|"+ex.Message);
						}
						catch (Exception)
						{
							fDatei.Hinzufügen("Betreff ist nicht bekannt|"+ex.Message);
						}
						User.Current.Datenbankverbindung.Rollback();
						// Even with continue, the outer finally still runs and removes the row.
						continue; 
					}

				}
				finally
				{
					if (termin!=null)
						termin.LeaveEditmode();
					// The row is removed whether it was saved or not, so the caller's table ends
					// up empty.
					stammDS.Termine.Rows.RemoveAt(i);
					i--;
				}
		
			}
            if (Fortschritt != null) 
                Fortschritt.CloseDialog(false);
            FenvitoEvents.EndCacheEvents(null);
            fDatei.DateiAbschließen();

            return "Termine.log";
        }
        #endregion

        #region Orte
        
        /// <returns>gibt den Namen der Fehlerdatei zurück</returns>
        public static string ImportiereOrte(StammdatenDataSet stammdatenDS)
        {
            int gesamt=stammdatenDS.Ort.Rows.Count;
            int akt=0;
			Fehlerdatei fDatei= new Fehlerdatei("Orte.log");

            ProgressDialog3 Fortschritt= new ProgressDialog3();
            Fortschritt.SetMaximum(gesamt);
            Fortschritt.Show();

            FenvitoEvents.BeginCacheEvents();

            // This uses the same remove-and-decrement pattern as the appointment import, so row 0
            // is handled on each pass.
            for (int i = 0; i < stammdatenDS.Ort.Rows.Count; i++)
            {
                Fortschritt.Text = Fenvito.Globalization.Sprachtools.Translate("Orte erstellen: {0} von {1}", akt, gesamt);
                Fortschritt.Increment(1);
                akt++;
               
                StammdatenDataSet.OrtRow aktZeile = (StammdatenDataSet.OrtRow)stammdatenDS.Ort.Rows[i];
                Ort ort=null;
                try
                {
                    User.Current.Datenbankverbindung.BeginTransaction();
                    ort = new Ort();
                    ort.QueryEditmode();
                    //</init>
                    if(aktZeile.IsOrtsnameNull())
                        throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Sie müssen wenigstens ein Ortsname angeben"));
                    // A place must have at least a name. The optional fields after it are copied
                    // only when they are not null.
                    ort.Ortsname= aktZeile.Ortsname;
                    //</pflicht>
                    if(!aktZeile.IsPostleitzahlNull())
                        ort.PLZ= aktZeile.Postleitzahl;
                    if(!aktZeile.IsVorwahlNull())
                        ort.Vorwahl= aktZeile.Vorwahl;
                    if(!aktZeile.IsBundeslandNull())
                        ort.Bundesland= aktZeile.Bundesland;
                    if(!aktZeile.IsStaatNull())
                        ort.Staat= aktZeile.Staat;
                    // A Land name with no matching row in the land table throws from LandIDFinden,
                    // and the whole place is rolled back.
                    if(!aktZeile.IsLandNull())
                        ort.LandID= LandIDFinden(aktZeile.Land);
                
                    ort.Save();
                    User.Current.Datenbankverbindung.Commit();

                }
                catch(Exception ex)
                {
                    try
                    {
						// When Ortsname is null, reading it throws here as well, so the inner
						// catch logs a fallback text.
						fDatei.Hinzufügen("Ortsname: "+aktZeile.Ortsname+"|"+ex.Message);
					}
                    catch (Exception)
                    {
						fDatei.Hinzufügen("Ortsname nicht bekannt|"+ex.Message);
					}
                    User.Current.Datenbankverbindung.Rollback();
                    continue; 
                }
                finally
                {
                    if (ort!=null)
						ort.LeaveEditmode();
					// Removing the row in finally means a place that failed also leaves the
					// dataset.
					stammdatenDS.Ort.Rows.RemoveAt(i);
					i--;
				}
            }
            if (Fortschritt != null) 
                Fortschritt.CloseDialog(false);
            FenvitoEvents.EndCacheEvents(null);
            fDatei.DateiAbschließen();
            return "Orte.log";
        }
        #endregion

        #region Kontaktadressen


        /// <returns>gibt den Namen der Fehlerdatei zurück</returns>
        public static string ImportiereKontaktadressen(StammdatenDataSet stammdatenDS)
        {
            int gesamt=stammdatenDS.Kontaktadressen.Rows.Count;
            int akt=0;
			Fehlerdatei fDatei= new Fehlerdatei("Kontaktadressen.log");

            ProgressDialog3 Fortschritt= new ProgressDialog3();
            Fortschritt.SetMaximum(gesamt);
            Fortschritt.Show();

            FenvitoEvents.BeginCacheEvents();

 
            // This uses the same loop pattern, with removal in finally.
            for (int i = 0; i < stammdatenDS.Kontaktadressen.Rows.Count; i++)
            {
                Fortschritt.Text = Fenvito.Globalization.Sprachtools.Translate("Kontaktadressen erstellen: {0} von {1}", akt, gesamt);
                Fortschritt.Increment(1);
                akt++;

                StammdatenDataSet.KontaktadressenRow aktzeile = (StammdatenDataSet.KontaktadressenRow)stammdatenDS.Kontaktadressen.Rows[i];
				Kontaktadressen ka=null;
				Anschrift anschrift= null;
				try
				{
					User.Current.Datenbankverbindung.BeginTransaction();
					ka = new Kontaktadressen(User.Current);
					ka.QueryEditmode();
					//</init>
					string[] split=null;
					if(!aktzeile.IsNameNull())
					{
						// A Name containing a comma or a dot is read as "surname, first name".
						// "Meier, Hans" gives Name "Meier" and Vorname " Hans", with the space
						// kept.
						if (aktzeile.Name.IndexOf(',')>=0)
						{
							split= aktzeile.Name.Split(',');
							ka.Name=split[0];
							ka.Vorname=split[1];
						}
						else if(aktzeile.Name.IndexOf('.')>=0)
						{
							split= aktzeile.Name.Split('.');
							ka.Name=split[0];
							ka.Vorname=split[1];
						}
						else ka.Name=aktzeile.Name;
					}
					// A Vorname containing a separator is read the other way round, as "first
					// name, surname". Because this runs after the Name block, it overwrites any
					// Name or Vorname set there.
					if(!aktzeile.IsVornameNull())
					{
						if (aktzeile.Vorname.IndexOf(',')>=0)
						{
							split= aktzeile.Vorname.Split(',');
							ka.Name=split[1];
							ka.Vorname=split[0];
						}
						else if(aktzeile.Vorname.IndexOf('.')>=0)
						{
							split= aktzeile.Vorname.Split('.');
							ka.Name=split[1];
							ka.Vorname=split[0];
						}
						else ka.Vorname=aktzeile.Vorname;
					}
					if(!aktzeile.IsGeburtstagNull())
						ka.Geburtstag = aktzeile.Geburtstag;

					// The address is built from its own columns and saved before the contact, then
					// handed to ka.Anschrift through Übernehmen.
					anschrift = new Anschrift(User.Current);
                
					if(!aktzeile.IsStraßeNull())
						anschrift.Straße=aktzeile.Straße;
					if(!aktzeile.IsPostleitzahlNull())
						anschrift.Plz= aktzeile.Postleitzahl;
					if(!aktzeile.IsOrtNull())
						anschrift.Ort= aktzeile.Ort;
					if(!aktzeile.IsBundeslandNull())
						anschrift.Bundesland=aktzeile.Bundesland;
					if(!aktzeile.IsLandNull())
						anschrift.Land=aktzeile.Land;
					if(!aktzeile.IsPostfachNull())
						anschrift.Postfach = aktzeile.Postfach;
					anschrift.Save();
					ka.Anschrift.Übernehmen(anschrift);
                
					if(!aktzeile.IsEmailNull())
						ka.Email= aktzeile.Email;
					if(!aktzeile.IsTelefonvorwahlNull())
						ka.TelefonVorw= aktzeile.Telefonvorwahl;
					if(!aktzeile.IsTelefonNull())
						ka.Telefon= aktzeile.Telefon;
					if(!aktzeile.IsMobilVorwahlNull())
						ka.MobilVorw= aktzeile.MobilVorwahl;
					if(!aktzeile.IsMobilNull())
						ka.Mobil= aktzeile.Mobil;
					if(!aktzeile.IsFaxvorwahlNull())
						ka.FaxVorw=aktzeile.Faxvorwahl;
						
					if(!aktzeile.IsFaxNull())
						ka.Fax =aktzeile.Fax;
					if(!aktzeile.IsNotizenNull())
						ka.Notizen = aktzeile.Notizen;
                
					ka.Save();
					User.Current.Datenbankverbindung.Commit();

				}
				catch(Exception ex)
				{
					// The log line does not say which contact failed, only the exception message.
					fDatei.Hinzufügen("Kontaktadresse|"+ex.Message);
					User.Current.Datenbankverbindung.Rollback();
					continue; 
				}
				finally
				{
					if (ka!=null)
						ka.LeaveEditmode();
					stammdatenDS.Kontaktadressen.Rows.RemoveAt(i);
					i--;
				}
            }
            if (Fortschritt != null) 
                Fortschritt.CloseDialog(false);
            FenvitoEvents.EndCacheEvents(null);
            fDatei.DateiAbschließen();

            return "Kontaktadressen.log";
        }


        #endregion

        #region Rohstoffpreise
        
  
        public static string ImportiereRohstoffpreise(StammdatenDataSet stammdatenDS)
        {
            int gesamt=stammdatenDS.Rohstoffpreis.Rows.Count;
            int akt=0;
			Fehlerdatei fDatei= new Fehlerdatei("Rohstoffpreise.log");

            ProgressDialog3 Fortschritt= new ProgressDialog3();
            Fortschritt.SetMaximum(gesamt);
            Fortschritt.Show();

            FenvitoEvents.BeginCacheEvents();

            // This uses the same loop pattern. Here no edit mode is entered, so the finally block
            // only removes the row.
            for(int i=0; i< stammdatenDS.Rohstoffpreis.Rows.Count; i++)
            {
                Fortschritt.Text = Fenvito.Globalization.Sprachtools.Translate("Rohstoffpreise erstellen: {0} von {1}", akt, gesamt);
                Fortschritt.Increment(1);
                akt++;
 
                StammdatenDataSet.RohstoffpreisRow aktzeile = (StammdatenDataSet.RohstoffpreisRow)stammdatenDS.Rohstoffpreis.Rows[i];
                Rohstoffpreis rp=null;
                try
                {
                    User.Current.Datenbankverbindung.BeginTransaction();
                    rp= new Rohstoffpreis();
                    // These fields are not checked for null. An empty cell makes the typed
                    // accessor throw, and the row is logged and rolled back.
                    rp.Bezeichnung=aktzeile.Bezeichnung;
                    rp.ProKilogramm = aktzeile.ProKilogramm;
                    rp.Wert= aktzeile.Wert;
                    rp.Save();
                    User.Current.Datenbankverbindung.Commit();
                }

                catch(Exception ex)
                {
                    fDatei.Hinzufügen("Rohstoffpreis|"+ex.Message);
                    User.Current.Datenbankverbindung.Rollback();
                    continue; 
                }
                finally
                {  
                    stammdatenDS.Rohstoffpreis.Rows.RemoveAt(i);
                    i--;
                }
            }
		    if (Fortschritt != null) 
                Fortschritt.CloseDialog(false);
            FenvitoEvents.EndCacheEvents(null);
            fDatei.DateiAbschließen();

            return "Rohstoffpreise.log";
        }


        #endregion

        #region Hilfsmethoden

        /// <summary>
        /// Gibt die ID des gewünschten landes zurück
        /// </summary>
        private static int LandIDFinden(string landname)
        {

            // Looks up a country by its aLandname and returns the first LandID found. It throws
            // when no row matches.
            IList result = null;
            DB_Connection connection =User.Current.Datenbankverbindung;

            // A null name is treated as empty. Backslashes are doubled and double quotes get a
            // backslash in front, so the name stays inside the double-quoted literal below. For
            // example, a"b becomes a\"b.
            string maskierterName = (landname ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"");
            result = connection.getSingleColumn_Raw("Select LandID from land where aLandname=\""+maskierterName+"\"");

            if (result.Count>0)
            {
                // The first column value is parsed through its text form. If several countries
                // share the name, the first result wins.
                return int.Parse(result[0].ToString());
            }
            else
            {
                // This exception reaches ImportiereOrte's catch, which logs the place and rolls it
                // back.
                throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Das angegebene Land konnte nicht gefunden werden"));
            }
        }
                             
        #endregion    
    }
}
