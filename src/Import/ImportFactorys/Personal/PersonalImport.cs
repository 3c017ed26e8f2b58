/*
 * Imports staff records from a personnel dataset, creating one person per row with name,
 * salutation, address, contact, date, tax and wage fields and a title. Each row runs in its own
 * database transaction, and a failure writes a line to the Personal.log error file and rolls the
 * row back. Every processed row, whether it succeeded or failed, is removed from the dataset, so
 * the caller's table is empty afterwards. Events are cached across the whole loop while a progress
 * dialog counts the rows, and the method returns the log file name.
 */
using System;
using System.Data;
using Benutzerverwaltung;
using Import.DataSetKlassen.Personal;
using PersonalModul;
using Stammdaten;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace Import.ImportFactorys.Personal {
	public class PersonalImport {
		/// <returns>Dateiname des Error-Logs</returns>
		public static string ImportPersonal(PersonalDataSet personalDS) {
			int anzahl = personalDS.Personal.Rows.Count;
			int number = 0;
			Fehlerdatei log = new Fehlerdatei("Personal.log");
			ProgressDialog3 importProgress = new ProgressDialog3();
			importProgress.SetMaximum(anzahl);
			importProgress.Show();
			FenvitoEvents.BeginCacheEvents();
			// Daten im Fenvito-Format einlesen
			for(int i = 0; i < personalDS.Personal.Rows.Count; i++) {
				// The counter is read before it is raised, so the first row shows 0 von N.
				importProgress.Text = Sprachtools.Translate("Personal erstellen: {0} von {1}", number, anzahl);
				importProgress.Increment(1);
				number++;
				PersonalDataSet.PersonalRow row = (PersonalDataSet.PersonalRow)personalDS.Personal.Rows[i];

				PersonalModul.Personal pers = null;
				Anschrift adr = null;
				try {
					User.Current.Datenbankverbindung.BeginTransaction();
                    pers = new PersonalModul.Personal();

					pers.QueryEditmode();

					if(row.IsPersonalnummerNull()) {
						throw new ApplicationException(Sprachtools.Translate("Sie müssen mindestens eine Personalnummer angeben"));
					}
					pers.Nummer = row.Personalnummer;

					string[] ar = null;
					if(!row.IsNachnameNull()) {
						// eventuell ist Vorname und Nachname getauscht
						if(row.Nachname.IndexOf(',') >= 0) {
							ar = row.Nachname.Split(',');
							pers.Name = ar[0];
							pers.Vorname = ar[1];
						}
						else if(row.Nachname.IndexOf('.') >= 0) {
							ar = row.Nachname.Split('.');
							pers.Name = ar[0];
							pers.Vorname = ar[1];
						}
						else {
							pers.Name = row.Nachname;
						}
					}
					// Vorname is handled after Nachname, so its values overwrite any set from
					// Nachname, and "Anna,Meier" gives Vorname "Anna" and Name "Meier".
					if(!row.IsVornameNull()) {
						// eventuell ist Vorname und Nachname getauscht
						if(row.Vorname.IndexOf(',') >= 0) {
							ar = row.Vorname.Split(',');
							pers.Name = ar[1];
							pers.Vorname = ar[0];
						}
						else if(row.Vorname.IndexOf('.') >= 0) {
							ar = row.Vorname.Split('.');
							pers.Name = ar[1];
							pers.Vorname = ar[0];
						}
						else {
							pers.Vorname = row.Vorname;
						}
					}

					if(!row.IsMännlichNull()) {
                        // A null Männlich leaves Anrede unset.
                        pers.Anrede = row.Männlich ? "Herr" : "Frau";
					}

					// An address record is created and saved for every row, even when street,
					// place and postcode are all null, and is then handed to the person's
					// Anschrift through Übernehmen.
					adr = new Anschrift(User.Current);
					if(!row.IsStraßeNull()) {
						adr.Straße = row.Straße;
					}
					if(!row.IsOrtNull()) {
						adr.Ort = row.Ort;
					}
					if(!row.IsPostleitzahlNull()) {
						adr.Plz = row.Postleitzahl;
					}
					adr.Save();
					pers.Anschrift.Übernehmen(adr);

					if(!row.IsVorwahlNull()) {
                        pers.Vorw = row.Vorwahl;
					}
					if(!row.IsTelefonnummerNull()) {
                        pers.Tel = row.Telefonnummer;
					}
					if(!row.IsGeburtstagNull()) {
                        pers.Geburtstag = (FenvitoDate)row.Geburtstag;
					}
					if(!row.IsEintrittNull()) {
						pers.EintrittsDatum = (FenvitoDate)row.Eintritt;
					}
                    if(!row.IsAustrittNull()) {
                        pers.AustrittsDatum = (FenvitoDate)row.Austritt;
                    }
                    if (!row.IsRVNummerNull()) {
                        pers.RentenversNr = row.RVNummer;
                    }
                    if (!row.IsStKlNull()) {
                        pers.SteuerKlasse = row.StKl;
                    }
                    if(!row.IsLohnProMinNull()) {
                        pers.Lohnkosten_min = row.LohnProMin;
                    }
                    if(!row.IsStundenlohnNull()) {
                        pers.StundenLohn = row.Stundenlohn;
                    }
                    if(!row.IsMatchcodeNull()) {
                        pers.Matchcode = row.Matchcode;
                    }
                    if(!row.IsEMailNull()) {
                        pers.Email = row.EMail;
                    }
                    if(!row.IsHandyvorwahlPrivatNull()) {
                        pers.PrivHandyVorw = row.HandyvorwahlPrivat;
                    }
                    if(!row.IsHandyPrivatNull()) {
                        pers.PrivHandy = row.HandyPrivat;
                    }
                    if(!row.IsTelefonvorwahlPrivatNull()) {
                        pers.PrivVorw = row.TelefonvorwahlPrivat;
                    }
                    if(!row.IsTelefonPrivatNull()) {
                        pers.PrivTel = row.TelefonPrivat;
                    }
                    if (!row.IsTitelNull()) {
                        // The title is matched case-insensitively by comparing both sides in upper
                        // case, and the first matching row supplies the ID and the stored
                        // spelling.
                        string sql = "SELECT TitelID, aTitel FROM Titel WHERE UPPER(aTitel)='" + DbTools.EscapeFullText(row.Titel).ToUpper() + "'";
                        IDataReader reader = User.Current.Datenbankverbindung.getResultReader(sql, (Parameter[])null);
                        bool titelGefunden = false;
                        try {
                            if (reader != null && reader.Read()) {
                                pers.TitelID = reader.GetInt32(0);
                                pers.Titel = reader.GetString(1);
                                titelGefunden = true;
                            }
                        }
                        finally {
                            // Readers are disposed in finally blocks, so they are closed even when
                            // reading or inserting throws, before the row's catch block runs.
                            if (reader != null) {
                                reader.Dispose();
                            }
                        }
                        if (!titelGefunden) {
                            IDataReader reader0 = User.Current.Datenbankverbindung.getResultReader("SELECT MAX(TitelID) FROM Titel", (Parameter[])null);
                            try {
                                if (reader0 != null && reader0.Read()) {
                                    // A missing title gets the next ID after the current maximum,
                                    // or 1 when the table is empty, so a maximum of 7 gives 8. The
                                    // insert runs while the row's transaction is open.
                                    int neueTitelID = (reader0.IsDBNull(0) ? 0 : reader0.GetInt32(0)) + 1;
                                    User.Current.Datenbankverbindung.nonquery("INSERT INTO Titel(TitelID,aTitel) VALUES (" + neueTitelID + ", '" + DbTools.EscapeFullText(row.Titel) + "')", new Parameter[0]);
                                    pers.TitelID = neueTitelID;
                                    // The new title keeps the spelling from the row, not the
                                    // upper-cased form.
                                    pers.Titel = row.Titel;
                                }
                            }
                            finally {
                                if (reader0 != null) {
                                    reader0.Dispose();
                                }
                            }
                        }
                    }

                    pers.PPSArbeitskraftAnlegen = true;

                    pers.Save();

                    User.Current.Datenbankverbindung.Commit();
				}
				catch(Exception e) {
					try {
						// Reading Personalnummer throws when the column is null, so a second entry
						// without the number is written instead.
						log.Hinzufügen("Personalnummer: " + row.Personalnummer.ToString() + "|" + e.Message);
					}
					catch(Exception) {
						log.Hinzufügen("Personalnummer nicht bekannt" + "|" + e.Message);
					}
					User.Current.Datenbankverbindung.Rollback();
					// The continue still runs the finally block, so failed rows are also removed
					// from the table, and the log line is their only record.
					continue;
				}
				finally {
                    if (pers != null) pers.LeaveEditmode();
					personalDS.Personal.Rows.RemoveAt(i);
					i--;
				}
			}
			// Here events are released before the progress dialog is closed.
			FenvitoEvents.EndCacheEvents((System.Windows.Forms.Form)null);
			if(importProgress != null) {
				importProgress.CloseDialog(false);
			}
			log.DateiAbschließen();
			return "Personal.log";
		}
	}
}
