/*
 * Imports contact persons from the WaWi data set, one database transaction per row, and attaches
 * each to a business partner found by partner number, by a fixed fallback number or by company
 * name. Partners and countries are cached in tables keyed by their database ID, so rows for the
 * same partner or country reuse one object. Salutation, title, mobile prefix and language are
 * resolved through lookup tables. Missing titles, prefixes and languages are inserted with the
 * highest ID plus one. Failed rows are written to a log file and rolled back, and the user can
 * abort between rows through the progress window.
 */
using System;
using System.Collections.Generic;
using Import.DataSetKlassen.WaWi;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using PPS;
using Fenvito.Globalization;
using System.Collections;
using System.Data;
using Stammdaten.Länder;
using PIMModul;
using System.Windows.Forms;
using Import.ImportFactorys;

namespace Import.ImportFactorys.WaWi
{
	public partial class WaWiImport
	{
	
		/// <summary>
		/// Returns the ID of the category named bezeichner, or 0. In the first pass it uses the
		/// given list, or loads one when the list is null. If the name is not found, a child with
		/// that name is added under the level-1 root, and the second pass reloads the list to find
		/// the new entry. The root itself is never matched by name. Without a root, both passes
		/// miss and the method returns 0.
		/// </summary>
		private static int LadeOderErstelleKategorie(IList katList, string bezeichner, KategorienTyp typ)
		{
			bool ersterDurchlauf = true;
			for (int i = 0; i < 2; i++)
			{
				if (katList == null || !ersterDurchlauf)
					katList = Kategorie.GetListe(Benutzerverwaltung.User.Current, typ, -1);
				Kategorie root = null;
				for(int f=0; f<katList.Count; f++)
				{
					Kategorie k = (Kategorie)katList[f];
					if (k.Level == 1)
						root = k;
					else if (k.Bezeichnung == bezeichner)
						return k.ID;
				}
				ersterDurchlauf = false;
				if (root != null)
					root.AddChild(bezeichner, -1);
			}
			return 0;
		}


		/// <summary>
		/// Splits str at every separator, trims each token if asked, and drops empty tokens.
		/// Example: "a, ,b," with trim gives ["a","b"].
		/// </summary>
		private static string[] stringTokenizer(string str, char separator, bool trim)
		{
			System.Collections.ArrayList list = new ArrayList();	
			string token = "";

			for(int i=0; i < str.Length; i++)
			{
				if(str[i] != separator)
					token+=str[i];
				else
				{
					if(trim)
						token = token.Trim();
					if(token != "")
					list.Add(token);
					token="";
				}
			}
			if(trim)
				token = token.Trim();
			if(token != "")
				list.Add(token);


			string[] erg = new string[list.Count];
			for(int i=0; i<list.Count; i++)
				erg[i] = (string)list[i]; 

			return erg;
		}

		/// <summary>
		/// Returns the name of the log file that has been written.
		/// </summary>
		public static string ImportAnsprechpartner(WaWiDataSet wawiDS)
		{
			int maxProgress = wawiDS.Ansprechpartner.Rows.Count;
			int progress = 0;

			Hashtable Kunden = new Hashtable();
			SortedList<int, Land> Länder = new SortedList<int, Land>();

			IList KatLieferanten = null;
			IList KatInteressenten = null;
			IList KatKunden = null;

			Fehlerdatei fd = new Fehlerdatei("Anprechpartnerlog");

			FenvitoEvents.BeginCacheEvents();

			TimeProgress tp = new TimeProgress(true, true, false);
			tp.SetDescription(Sprachtools.Translate("Bitte warten..."));
			tp.SetDetailDescription("");
			tp.SetRange(0, maxProgress);
			tp.TopMost = true;
			tp.Text = Sprachtools.Translate("Import");
			tp.Show();
	
			foreach(WaWiDataSet.AnsprechpartnerRow row in wawiDS.Ansprechpartner.Rows)
			{
				// progress is shown before it is incremented, so the first row reads "0 of N".
				tp.SetDetailDescription(Sprachtools.Translate("Ansprechpartner erstellen: {0} von {1}",progress,maxProgress));

				try
				{
					tp.Increment(1);
				}
				catch{}
				progress++;
                GeschäftspartnerModul.Geschäftspartner gp = null;
				int kundenID = 0;
				try
				{
					Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
					if(!row.IsGeschäftspartnernummerNull())
					{
						int gesnr = ParseInt(row.Geschäftspartnernummer);

						// Partner numbers below the minimum customer number are shifted by that
						// minimum plus 2000. Example: with a minimum of 10000, the number 5
						// becomes 12005.
						if (gesnr < FiBuModul.FiBuParameter.GetFibuParameter().Kontonummern.MinKuNr)
							gesnr += FiBuModul.FiBuParameter.GetFibuParameter().Kontonummern.MinKuNr + 2000;

						// Numbers 1 and 2 are excluded by the Nummer > 2 condition.
						string query = "SELECT KundenID FROM kunden WHERE Nummer > 2 AND Nummer="+gesnr;
						using(IDataReader reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader(query))
						{
							if(reader != null && reader.Read())
							{
								kundenID = reader.GetInt32(0);
								if (Kunden.Contains(reader.GetInt32(0)))
								{
									gp = Kunden[reader.GetInt32(0)] as GeschäftspartnerModul.Geschäftspartner;
								}
								else
								{
									gp = GeschäftspartnerModul.Geschäftspartner.CreateGeschäftspartner(reader.GetInt32(0));
									Kunden.Add(reader.GetInt32(0), gp);
								}
							}
							else
							{

								// An unknown partner number falls back to the customer with number
								// 12099.
								query = "SELECT KundenID FROM kunden WHERE Nummer = 12099";
								using(IDataReader reader2 = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader(query))
								{
									if(reader2 != null && reader2.Read())
									{
										kundenID = reader2.GetInt32(0);
										if (Kunden.Contains(reader2.GetInt32(0)))
										{
											gp = Kunden[reader2.GetInt32(0)] as GeschäftspartnerModul.Geschäftspartner; 
										}
										else
										{
											gp = GeschäftspartnerModul.Geschäftspartner.CreateGeschäftspartner(reader2.GetInt32(0));
											Kunden.Add(reader2.GetInt32(0), gp);
										}
									}
								}

							}
						}
					}
					// Company-name matching is only tried when no partner was found by number. The
					// second name narrows the match only when it is filled.
					if(gp == null && !row.IsFirmenbezeichnung1Null() && row.Firmenbezeichnung1 != "")
					{
						string query = "SELECT KundenID FROM kunden WHERE Nummer > 2 AND aFirm1='"+DbTools.EscapeFullText(row.Firmenbezeichnung1)+"'";
						if(!row.IsFirmenbezeichnung2Null() && row.Firmenbezeichnung2 != "")
							query += " AND aFirm2='"+DbTools.EscapeFullText(row.Firmenbezeichnung2)+"'";

						using(IDataReader reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader(query))
						{
							if(reader != null && reader.Read())
							{
								kundenID = reader.GetInt32(0);
								if (Kunden.Contains(reader.GetInt32(0)))
								{
									gp = Kunden[reader.GetInt32(0)] as GeschäftspartnerModul.Geschäftspartner;
								}
								else
								{
									gp = GeschäftspartnerModul.Geschäftspartner.CreateGeschäftspartner(reader.GetInt32(0));
									Kunden.Add(reader.GetInt32(0), gp);
								}
							}
						}
					}

					// An unresolved partner throws, so the row is logged and rolled back.
					if(gp == null)
						throw new ApplicationException(Sprachtools.Translate("Geschäftspartner nicht gefunden, AP: {0} {1}",row.IsVornameNull()?"":row.Vorname,row.IsNameNull()?"":row.Name));

					int anrede = 0;
					if(!row.IsAnredeNull())
					{
						string ar = DbTools.EscapeFullText(row.Anrede);
						// Bare English salutations get a trailing dot so that they match the
						// stored spellings.
						if(ar == "Ms") ar = "Ms.";
						if(ar == "Mrs") ar = "Mrs.";
						if(ar == "Mr") ar = "Mr.";
						string query = "SELECT AnredeID FROM Anrede WHERE aAnrede='"+ar+"'";

						using(IDataReader reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader(query))
						{
							if(reader != null && reader.Read())
							{
								anrede = reader.GetInt32(0);
							}
						}
					}

					int titel = 0;
					if(!row.IsTitelNull())
					{
						string query = "SELECT TitelID FROM Titel WHERE UPPER(aTitel)='"+DbTools.EscapeFullText(row.Titel).ToUpper()+"'";

						using(IDataReader reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader(query))
						{
							if(reader != null && reader.Read())
							{
								titel = reader.GetInt32(0);
							}
							else
							{
								using(IDataReader reader2 = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader("SELECT MAX(TitelID) FROM Titel"))
								{
									if(reader2 != null && reader2.Read())
									{
										// The new ID is the current maximum plus one, or 1 for an
										// empty table. Example: a highest TitelID of 7 gives 8.
										int id = (reader2.IsDBNull(0) ? 0 : reader2.GetInt32(0))+1;
										Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("INSERT INTO Titel(TitelID,aTitel) VALUES ("+id+", '"+DbTools.EscapeFullText(row.Titel)+"')");
										titel = id;
									}
								}
							}
						}
					}
                    GeschäftspartnerModul.Ansprechpartner ansp = null; ;
					if (!row.IsNameNull())
					{
						// An existing contact is looked up only when a last name is present.
						// Otherwise a new contact is always created.
						ansp = GeschäftspartnerModul.Ansprechpartner.Finde(row.IsVornameNull() ? "" : row.Vorname, row.Name, gp, anrede, titel);
					}
					if (ansp == null)
					{
						ansp = new GeschäftspartnerModul.Ansprechpartner(gp);
						ansp.Vorname = row.IsVornameNull() ? "" : row.Vorname;
						ansp.Nachname = row.IsNameNull() ? "" : row.Name;
						ansp.AnredeID = anrede;
						ansp.TitelID = titel;
					}

					if(!row.IsStraßeNull())
						ansp.Anschrift.Straße = row.Straße;

					if(!row.IsPostleitzahlNull())
						ansp.Anschrift.Plz = row.Postleitzahl;

					if(!row.IsOrtNull())
						ansp.Anschrift.Ort = row.Ort;

					if(!row.IsBundeslandNull())
						ansp.Anschrift.Bundesland = row.Bundesland;

					if(!row.IsLandNull())
					{
						ansp.Anschrift.Land = row.Land;
						// The Land value is matched against both the country name and the country
						// code. On a match, the stored country name replaces the raw text and the
						// address is saved right away. Without a match, the raw text stays.
						string query = "SELECT landid FROM land WHERE alandname='"+DbTools.Escape(row.Land)+"' OR akrzzeichen='"+DbTools.Escape(row.Land)+"'"; 
						using(IDataReader reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader(query))
						{
							if(reader != null && reader.Read())
							{
								Land land;
								if (Länder.ContainsKey(reader.GetInt32(0)))
								{
									land = Länder[reader.GetInt32(0)];
								}
								else
								{
									land = new Land(reader.GetInt32(0));
									Länder.Add(reader.GetInt32(0), land);
								}
								ansp.Anschrift.Land = land.Ländername;
								ansp.Anschrift.Save();
							}
						}
					}
					// These are set again so that a contact found by Finde also takes the row's
					// names.
					if(!row.IsNameNull())
						ansp.Nachname = row.Name;
					if(!row.IsVornameNull())
						ansp.Vorname = row.Vorname;
					if(!row.IsTelefonvorwahlNull())
						ansp.Vorw = row.Telefonvorwahl;
					if(!row.IsTelefonNull())
						ansp.Telefon = row.Telefon;
					if(!row.IsHandyvorwahlNull())
					{
						string query = "SELECT handyid FROM handy WHERE avorwahl='"+DbTools.EscapeFullText(row.Handyvorwahl)+"'";
						using(IDataReader reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader(query))
						{
							// An unknown mobile prefix is added to the handy table. The contact
							// stores the prefix text, not the ID.
							if(reader == null || !reader.Read())
							{
								using(IDataReader reader2 = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader("SELECT MAX(handyid) FROM handy"))
								{
									if(reader2 != null && reader2.Read())
									{
										int id = (reader2.IsDBNull(0) ? 0 : reader2.GetInt32(0))+1;
										Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("INSERT INTO handy(handyid,avorwahl) VALUES ("+id+", '"+DbTools.EscapeFullText(row.Handyvorwahl)+"')");
									}
								}
							}
						}
						ansp.HandyVorw = row.Handyvorwahl;
					}
					if(!row.IsHandyNull())
						ansp.Handy = row.Handy;
					if(!row.IsFaxNull())
						ansp.Fax = row.Fax;

					if(!row.IsFirmenbezeichnung1Null())
						ansp.FirmBez1 = row.Firmenbezeichnung1;
					if(!row.IsFirmenbezeichnung2Null())
						ansp.FirmBez2 = row.Firmenbezeichnung2;
					if(!row.IsFirmenbezeichnung3Null())
						ansp.FirmBez3 = row.Firmenbezeichnung3;

					if (!row.IsEMailNull())
						ansp.EMail = row.EMail;

					if(!row.IsFunktionNull())
						ansp.Funktion = row.Funktion;
					if(!row.IsNotizenNull())
						ansp.Notizen = row.Notizen;
					
					if(!row.IsMailingListeNull() && row.MailingListe == "1")
					{
						// The category type depends on the partner: interested customers, other
						// customers, and any other partner type as suppliers.
						if(gp.Typ == GeschäftspartnerTyp.Kunde && gp.Status == GeschäftspartnerStatus.Interessent)
							ansp.KategorienListe.Add(LadeOderErstelleKategorie(KatInteressenten,"Mailingliste",KategorienTyp.InteressentenKategorien),"Mailingliste");
						else if(gp.Typ == GeschäftspartnerTyp.Kunde)
							ansp.KategorienListe.Add(LadeOderErstelleKategorie(KatKunden,"Mailingliste",KategorienTyp.KundenKategorien),"Mailingliste");
						else
							ansp.KategorienListe.Add(LadeOderErstelleKategorie(KatLieferanten,"Mailingliste",KategorienTyp.LieferantenKategorien),"Mailingliste");
					}

					if(!row.IsSpracheNull())
					{
						string query = "SELECT glSprachID FROM Sprache WHERE UPPER(aSprache)='"+DbTools.EscapeFullText(row.Sprache).ToUpper()+"'";
						using(IDataReader reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader(query))
						{
							if(reader != null && reader.Read())
							{
								ansp.SprachID = reader.GetInt32(0);
							}
							else
							{
								using(IDataReader reader2 = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader("SELECT MAX(glSprachID) FROM Sprache"))
								{
									if(reader2 != null && reader2.Read())
									{
										int id = (reader2.IsDBNull(0) ? 0 : reader2.GetInt32(0))+1;
										Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("INSERT INTO Sprache(glSprachID,aSprache) VALUES ("+id+", '"+DbTools.EscapeFullText(row.Sprache)+"')");
										ansp.SprachID = id;
									}
								}
							}
						}
					}

					ansp.SprachID = 17; 

					try
					{
						// Any country ID other than 0 and the four listed IDs switches the
						// language ID to 20.
						if (ansp.Anschrift.LandID != 0 && ansp.Anschrift.LandID != 38 && ansp.Anschrift.LandID != 37 && ansp.Anschrift.LandID != 39 && ansp.Anschrift.LandID != 4)
							ansp.SprachID = 20;

						// The partner's notes may hold a marker of 20 characters followed by
						// digits. The digits are collected after a leading "0", so a marker
						// without digits parses as 0. Example: "Ansprechpartner-ID: 57;" gives
						// "057", which is 57.
						int apIndex = gp.Notizen.IndexOf("Ansprechpartner-ID: ");
						if (apIndex >= 0 && !row.IsAnsprechpartnerIDNull())
						{
							string id = "0";
							for (int i = apIndex + 20; i < gp.Notizen.Length; i++)
							{
								if (gp.Notizen[i] > '9' || gp.Notizen[i] < '0')
									break;
								id += gp.Notizen[i];
							}
							// When the row's ID matches, the contact is enabled for every document
							// type. The notes are then cut off in the database before the marker,
							// using kundenID from the partner lookup.
							if (row.AnsprechpartnerID == int.Parse(id))
							{
								ansp.Auftrag = ansp.Angebot = ansp.Rechnung = ansp.Rueckgabe = ansp.Lieferschein = ansp.Gutschrift = ansp.VersandInfo = ansp.Mahnung = ansp.Post = true;
								Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE kunden SET aNotizen='" + DbTools.Escape(gp.Notizen.Substring(0, apIndex)) + "' WHERE KundenID=" + kundenID);
							}
						}
					}
					catch { }

					ansp.Save();
					Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				}
				catch(Exception ex)
				{
					fd.Hinzufügen("Ansprechpartner Fehler: "+ex.Message);
					Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
					// After a failed row, the loop only goes on to the abort check when the user
					// is aborting. Otherwise it continues with the next row.
					if(!tp.IsAborting)
						continue;
				}

				// The abort check runs after each row, and on abort it records the abort in the
				// log.
				if(tp.IsAborting)
				{
					tp.Close();
					fd.Hinzufügen("Import durch Nutzer abgebrochen");
					break;
				}
			}
			// The window is closed here even if the abort branch has already closed it.
			if(tp != null)
				tp.Close();

			// The cached events are released and the log is finished, whether the loop ended
			// normally or was aborted.
			FenvitoEvents.EndCacheEvents(null);
			fd.DateiAbschließen();
			return "Anprechpartnerlog";
		}
	}
}
