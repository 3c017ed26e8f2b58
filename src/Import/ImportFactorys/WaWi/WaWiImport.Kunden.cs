/*
 * Imports customer rows from a WaWi data set into the customer master data, one database
 * transaction per row, and returns the name of the log file that collects per-row problems. Each
 * row becomes a new customer: its number is validated, then an address, a contact person, notes,
 * price list, bank data, payment and delivery terms and an optional delivery contact are built
 * from the row's non-null fields. Per-row failures are logged and rolled back, and the loop moves
 * on to the next row. Each processed row is removed from the data set, so after a user abort only
 * rows never attempted remain. Event caching is switched on before the loop and released after it.
 */
using System;
using System.Collections.Generic;
using PPS;
using Stammdaten;
using Benutzerverwaltung;
using WindowsControlLibrary;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Import.DataSetKlassen.WaWi;
using PersonalModul;
using KundenModul;
using GeschäftspartnerModul;
using Fenvito.DatensatzKopieren;
using Fenvito.Globalization;
using WindowsControlLibrary.Data;

namespace Import.ImportFactorys.WaWi
{
    public partial class WaWiImport
    {
        #region Kunden importieren

        /// <summary>
        /// Works through wawiDS.Kunden until the table is empty or the user aborts, and returns the
        /// log file name "Kunden.log" for the caller to open.
        /// </summary>
        public static string ImportKunden(WaWiDataSet wawiDS)
        {
            // Total is taken once up front because the loop removes rows from the table, so
            // Rows.Count shrinks while this stays fixed for the progress text.
            int gesamt = wawiDS.Kunden.Rows.Count;
            int akt = 0;
            // Cache of country objects keyed by their database id, shared across all rows so each
            // country is only constructed once per import.
            SortedList<int, global::Stammdaten.Länder.Land> Länder = new SortedList<int, global::Stammdaten.Länder.Land>();
            Fehlerdatei logdatei = new Fehlerdatei("Kunden.log");
            // Paired with EndCacheEvents after the loop; it runs on a normal end and on an abort,
            // but an exception outside the per-row try would skip it.
            FenvitoEvents.BeginCacheEvents();
            TimeProgress progressBar = new TimeProgress(true,true,false);
            progressBar.SetDescription(Sprachtools.Translate("Bitte warten..."));
            progressBar.SetDetailDescription("");
            progressBar.SetRange(0, wawiDS.Kunden.Rows.Count);
            progressBar.TopMost = true;
            progressBar.Text = Sprachtools.Translate("Import");
            progressBar.Show();


            // The index rarely moves past 0: the finally block removes the current row and
            // decrements i, so the next pass reads the new first row, and the loop ends once the
            // table is empty.
            for (int i = 0; i < wawiDS.Kunden.Rows.Count;i++)
            {
                WaWiDataSet.KundenRow Kunde = (WaWiDataSet.KundenRow)wawiDS.Kunden.Rows[i];
                // The counter is shown before it is incremented, so with 3 rows the text reads "0
                // von 3", "1 von 3", "2 von 3".
                progressBar.SetDetailDescription(Sprachtools.Translate("Kunden erstellen: {0} von {1}",akt,gesamt));
                try
                {
                    // Any error from the progress bar is swallowed so a display problem cannot
                    // stop the import.
                    progressBar.Increment(1);
                }
                catch { }
                akt++;
                
                Kunden kunde = null;
                Anschrift adr = null;
                try
                {
                    // Everything for one customer, including its address and contact persons, is
                    // written inside this transaction, so a failure anywhere below rolls back the
                    // whole row.
                    User.Current.Datenbankverbindung.BeginTransaction();
                    //Standardwerte eintragen
                    kunde = new Kunden();
                    kunde.QueryEditmode();

                    //Kundennummer prüfen
                    if (!Kunde.IsKundennummerNull())
                    {
                        // Source numbers below the configured minimum are shifted up and the
                        // customer is marked as a prospect, e.g. MinKuNr 10000 and source 57 give
                        // 57 + 10000 + 2000 = 12057.
                        int nr = ParseInt(Kunde.Kundennummer);
                        if (nr < FiBuModul.FiBuParameter.GetFibuParameter().Kontonummern.MinKuNr)
                        {
                            nr = nr + FiBuModul.FiBuParameter.GetFibuParameter().Kontonummern.MinKuNr + 2000;
                            kunde.Status = GeschäftspartnerStatus.Interessent;
                        }
                        // The range check runs after the shift, so a shifted number can still
                        // exceed MaxKuNr and the row is rejected.
                        if (nr <= FiBuModul.FiBuParameter.GetFibuParameter().Kontonummern.MaxKuNr)
                        {
                            kunde.Nummer = nr;
                            //Kundennummer auf Doppelung prüfen
                            IDataReader kunr = User.Current.Datenbankverbindung.getResultReader("SELECT kundenid FROM kunden WHERE nummer=" + nr + " AND NOT kundenid=" + kunde.ID);
                            // Any other customer already holding this number aborts the row via
                            // the exception, which the outer catch logs and rolls back.
                            if (kunr != null && kunr.Read())
                            {
                                throw new ApplicationException(Sprachtools.Translate("Kundennummer {0} bereits vergeben.", nr));
                            }
                        }
                        else
                        {
                            throw new ApplicationException(Sprachtools.Translate("Kundennummer {0} außerhalb des gültigen Bereichs.", Kunde.Kundennummer));
                        }
                    }

                    //Adresse ausfüllen:
                    adr = new Anschrift(User.Current);

                    if (!Kunde.IsStraßeNull())
                    {
                        adr.Straße = Kunde.Straße;
                    }
                    // A house number is only added when a street is present as well.
                    if (!Kunde.IsStraßeNull() && !Kunde.IsHausnummerNull())
                    {
                        adr.addHausNummer(Kunde.Hausnummer);
                    }
                    if (!Kunde.IsPostleitzahlNull())
                    {
                        adr.Plz = Kunde.Postleitzahl;
                    }
                    if (!Kunde.IsOrtNull())
                    {
                        adr.Ort = Kunde.Ort;
                    }
                    if (!Kunde.IsBundeslandNull())
                    {
                        adr.Bundesland = Kunde.Bundesland;
                    }
                    if (!Kunde.IsLandNull())
                    {
                        // The raw country text is kept unless the lookup below finds a matching
                        // country by name or code, in which case the stored country name replaces
                        // it.
                        adr.Land = Kunde.Land;

                        //Land in DB suchen
                        string sql = "SELECT landid FROM land WHERE alandname='" + DbTools.Escape(Kunde.Land) +
                            "' OR akrzzeichen='" + DbTools.Escape(Kunde.Land) + "'";
                        IDataReader reader = User.Current.Datenbankverbindung.getResultReader(sql);
                        if(reader != null && reader.Read())
                        {
                            global::Stammdaten.Länder.Land land;
                            if(Länder.ContainsKey(reader.GetInt32(0)))
                            {
                                land = Länder[reader.GetInt32(0)];
                            }
                            else
                            {
                                land = new global::Stammdaten.Länder.Land(reader.GetInt32(0));
                                Länder.Add(reader.GetInt32(0), land);
                            }
                            adr.Land = land.Ländername;
                        }
                    }
                    // An address that fails to save is logged with its country cleared, and the
                    // customer is still created with it instead of the row being rolled back.
                    try
                    {
                        adr.Save();
                    }
                    catch (Exception ex)
                    {
                        logdatei.Hinzufügen("Lieferantennummer: " + (Kunde.IsKundennummerNull() ? "" : Kunde.Kundennummer.ToString()) + "|" + ex.Message + " Adresse nicht gespeichert.");
                        adr.Land = "";
                    }
                    kunde.Anschrift.Übernehmen(adr);
                    //Standardadresse fertig

                    if (!Kunde.IsEmailNull())
                    {
                        kunde.Email = Kunde.Email;
                    }
                    if(!Kunde.IsFirmenbezeichnung1Null())
                    {
                        kunde.FirmBez1 = Kunde.Firmenbezeichnung1;
                    }
                    if(!Kunde.IsFirmenbezeichnung2Null())
                    {
                        kunde.FirmBez2 = Kunde.Firmenbezeichnung2;
                    }
                    // Account manager lookup tries three sources in order, each only while
                    // BetreuerID is still 0: personnel number (only values above 1), then first
                    // plus last name, then the full-name field.
                    if (!Kunde.IsBetreuerPersonalnummerNull() && Kunde.BetreuerPersonalnummer > 1)
                    {
                        string sql = "SELECT PersID FROM personal WHERE Nummer=" + Kunde.BetreuerPersonalnummer;
                        IDataReader reader = User.Current.Datenbankverbindung.getResultReader(sql);
                        if (reader != null && reader.Read())
                        {
                            kunde.BetreuerID = reader.GetInt32(0);
                        }
                    }
                    if (kunde.BetreuerID == 0 && !Kunde.IsBetreuerNachnameNull() && !Kunde.IsBetreuerVornameNull())
                    {
                        if (Kunde.BetreuerNachname != "" || Kunde.BetreuerVorname != "")
                        {
                            // The name is joined with a single space to match the query's avname +
                            // ' ' + aname, so a blank first name yields a leading space and must
                            // match the stored form exactly.
                            string name = Kunde.BetreuerVorname + ' ' + Kunde.BetreuerNachname;
                            string sql = "SELECT PersID FROM personal WHERE CONCAT(avname, CONCAT(' ',aname)) ='" + DbTools.Escape(name) + "'";
                            IDataReader reader = User.Current.Datenbankverbindung.getResultReader(sql);
                            if (reader != null && reader.Read())
                            {
                                kunde.BetreuerID = reader.GetInt32(0);
                            }
                        }
                    }
                    if (kunde.BetreuerID == 0 && !Kunde.IsBetreuerVollnameNull() && Kunde.BetreuerVollname != "")
                    {
                        string sql = "SELECT PersID FROM personal WHERE CONCAT(avname, CONCAT(' ',aname)) ='" + DbTools.Escape(Kunde.BetreuerVollname) + "'";
                        IDataReader reader = User.Current.Datenbankverbindung.getResultReader(sql);
                        if (reader != null && reader.Read())
                        {
                            kunde.BetreuerID = reader.GetInt32(0);
                        }
                    }
                    // Notes are rebuilt from the row's notes, discount group, group and contact
                    // id, joined by CRLF only after the first entry, e.g. discount group "A" and
                    // group "B" with no notes give "Rabattgruppe: A\r\nGruppe: B".
                    kunde.Notizen = "";
                    if (!Kunde.IsNotizenNull() && Kunde.Notizen != "")
                    { kunde.Notizen = Kunde.Notizen; }
                    if (!Kunde.IsRabattgruppeNull() && Kunde.Rabattgruppe != "")
                    {
                        if (kunde.Notizen == "")
                        {
                            kunde.Notizen = kunde.Notizen + "Rabattgruppe: " + Kunde.Rabattgruppe;
                        }
                        else
                        {
                            kunde.Notizen = kunde.Notizen + "\r\nRabattgruppe: " + Kunde.Rabattgruppe;
                        }
                    }
                    if (!Kunde.IsGruppeNull() && Kunde.Gruppe != "")
                    {
                        if (kunde.Notizen == "")
                        {
                            kunde.Notizen = kunde.Notizen + "Gruppe: " + Kunde.Gruppe;
                        }
                        else
                        {
                            kunde.Notizen = kunde.Notizen + "\r\nGruppe: " + Kunde.Gruppe;
                        }
                    }
                    if (!Kunde.IsAnsprechpartnerIDNull() && Kunde.AnsprechpartnerID > 0)
                    {
                        if (kunde.Notizen == "")
                        {
                            kunde.Notizen = kunde.Notizen + "Ansprechpartner-ID: " + Kunde.AnsprechpartnerID;
                        }
                        else
                        {
                            kunde.Notizen = kunde.Notizen + "\r\nAnsprechpartner-ID: " + Kunde.AnsprechpartnerID;
                        }
                    }
                    // The price list id is only assigned if it exists in the database; otherwise
                    // the row continues without it and the missing list is logged.
                    if (!Kunde.IsPreislisteNull())
                    {
                        string sql = "SELECT PreisListeID FROM Preisliste where PreisListeID=" + Kunde.Preisliste + ";";
                        IDataReader reader = User.Current.Datenbankverbindung.getResultReader(sql);
                        if (reader != null && reader.Read())
                        {
                            kunde.Preisliste = Kunde.Preisliste;
                        }
                        else
                        {
                            logdatei.Hinzufügen("Kundennummer: " + (Kunde.IsKundennummerNull() ? "" : Kunde.Kundennummer.ToString()) + "|Preisliste existiert nicht");
                        }
                    }
                    if (!Kunde.IsFaxvorwahlNull())
                    {
                        kunde.FaxVorw = Kunde.Faxvorwahl;
                    }
                    if (!Kunde.IsFaxNull())
                    {
                        kunde.Fax = Kunde.Fax;
                    }
                    if (!Kunde.IsTelefonvorwahlNull())
                    {
                        kunde.TelefonVorw = Kunde.Telefonvorwahl;
                    }
                    if (!Kunde.IsTelefonNull())
                    {
                        kunde.Telefon = Kunde.Telefon;
                    }
                    if (!Kunde.IsTelefonMobilVorwahlNull())
                    {
                        kunde.MobilVorw = Kunde.TelefonMobilVorwahl;
                    }
                    if (!Kunde.IsTelefonMobilNull())
                    {
                        kunde.Mobil = Kunde.TelefonMobil;
                    }
                    if (!Kunde.IsMatchcodeNull())
                    {
                        kunde.MatchCode = Kunde.Matchcode;
                    }
                    if (!Kunde.IsAnsprechpartnerNull() && Kunde.Ansprechpartner != "")
                    {
                        // A contact person is derived from the customer's own data and saved right
                        // away, inside the same transaction, with the source text as last name.
                        Ansprechpartner ap = DatensatzKopierer.Geschäftspartner2Ansprechpartner(kunde, kunde, false, false);
                        ap.Nachname = Kunde.Ansprechpartner;
                        ap.Save();
                    }
                    if (!Kunde.IsWebNull())
                    {
                        kunde.Web = Kunde.Web;
                    }
                    if (!Kunde.IsEigeneNummerNull())
                    {
                        kunde.EigeneNummer = Kunde.EigeneNummer;
                    }
                    if (!Kunde.IsKostenstelleNull() && Kunde.Kostenstelle != "")
                    {
                        kunde.KostenStelleID = FiBuModul.Kostenstelle.LadenOderErstellen(User.Current, Kunde.Kostenstelle);
                    }
                    // All spaces are stripped from the VAT id, e.g. "DE 123 456" becomes
                    // "DE123456"; other characters are kept.
                    if (!Kunde.IsUSTNull())
                    {
                        string ust = "";
                        for (int y = 0; y < Kunde.UST.Length; y++)
                        {
                            if (Kunde.UST[y] != ' ')
                            {
                                ust = ust + Kunde.UST[y];
                            }
                        }
                        kunde.UST = ust;
                    }
                    if(!Kunde.IsSteuernummerNull())
                    {
                        kunde.Steuernummer = Kunde.Steuernummer;
                    }
                    if(!Kunde.IsFakturahinweisNull())
                    {
                        kunde.FakturaNotizen = Kunde.Fakturahinweis;
                    }

                    // Bank data is only handled when both bank code and account number are
                    // non-blank; IBAN, SWIFT and bank name fall back to empty strings.
                    if (!Kunde.IsBLZNull() && !Kunde.IsKontonummerNull() && Kunde.BLZ.Trim() != "" && Kunde.Kontonummer.Trim() != "")
                    {
                        BankenModul.Bankverbindungen v = kunde.Bankverbindungen;
                        BankenModul.Bankverbindung v2 = new  BankenModul.Bankverbindung(v);
                        v2.Kontonummer = Kunde.Kontonummer;
                        string swift = "";
                        string bank = "";
                        string iban = "";
                        if (!Kunde.IsIBANNull())
                        { iban = Kunde.IBAN; }
                        if (!Kunde.IsBankSwiftNull())
                        { swift = Kunde.BankSwift; }
                        if (!Kunde.IsBanknameNull())
                        { bank = Kunde.Bankname; }
                        // The bank is loaded or created by bank code, passing the name and SWIFT
                        // along.
                        v2.Bank = BankenModul.Bank.LadenOderErstellen(User.Current, Kunde.BLZ, bank, null, null, null, null, null, null, swift);
                        v2.IBAN = iban;
                        v2.SWIFT = swift;
                    }

                    //Zahlungsbedingung prüfen
                    if (!Kunde.IsZahlungsbedingungNull() && Kunde.Zahlungsbedingung != "")
                    {
                        FiBuModul.Zahlungsbedingung zb = null;
                        // The payment term is matched by matchcode as given or with a leading
                        // zero, and ORDER BY zbedid DESC makes the highest id win when several
                        // match.
                        string sql = "select zbedid from Zahlungsbedingungen where amatchcode='" + DbTools.Escape(Kunde.Zahlungsbedingung) +
                            "' OR amatchcode='0" + DbTools.Escape(Kunde.Zahlungsbedingung) + "' ORDER BY zbedid DESC";
                        IDataReader reader = User.Current.Datenbankverbindung.getResultReader(sql);
                        if (reader != null && reader.Read())
                        {
                            try
                            {
                                // A failure to load the found term is ignored, leaving zb null so
                                // the fallback below creates or loads it from the row's term
                                // fields.
                                zb = new FiBuModul.Zahlungsbedingung(User.Current, reader.GetInt32(0));
                            }
                            catch { }
                        }
                        if(zb == null)
                        {
                            // Null term fields are replaced by empty strings on the source row
                            // before being passed on; the row is removed afterwards anyway.
                            if (Kunde.IsZBedNettoNull())
                            {
                                Kunde.ZBedNetto = "";
                            }
                            if (Kunde.IsZBedSSatz1Null())
                            {
                                Kunde.ZBedSSatz1 = "";
                            }
                            if (Kunde.IsZBedSTage1Null())
                            {
                                Kunde.ZBedSTage1 = "";
                            }
                            if (Kunde.IsZBedSSatz2Null())
                            {
                                Kunde.ZBedSSatz2 = "";
                            }
                            if (Kunde.IsZBedSTage2Null())
                            {
                                Kunde.ZBedSTage2 = "";
                            }
                            zb = FiBuModul.Zahlungsbedingung.LadenOderErstellen(User.Current, Kunde.Zahlungsbedingung, Kunde.ZBedNetto, Kunde.ZBedSSatz1, Kunde.ZBedSTage1, Kunde.ZBedSSatz2, Kunde.ZBedSTage2);
                        }
                        kunde.Zahlungsbedingung = zb;
                    }

                    //Lieferbedingung:
                    if (!Kunde.IsLieferbedingungNull() && Kunde.Lieferbedingung != "")
                    {
                        kunde.Lieferbedingung = LieferbedingungsModul.Lieferbedingung.LadenOderErstellen(User.Current, Kunde.Lieferbedingung);
                    }
                    // A separate delivery contact with function "Lieferadresse" is only created
                    // when a delivery postcode is present; the other delivery fields are optional.
                    if (!Kunde.IsLieferPLZNull() && Kunde.LieferPLZ != "")
                    {
                        Ansprechpartner a = DatensatzKopierer.Geschäftspartner2Ansprechpartner(kunde, kunde, false, false);
                        a.Anschrift.Plz = Kunde.LieferPLZ;
                        a.Vorname = "";
                        a.Funktion = "Lieferadresse";
                        if (!Kunde.IsLieferZusatzNull() && Kunde.LieferZusatz != "")
                        {
                            a.FirmBez3 = Kunde.LieferZusatz;
                        }
                        if (!Kunde.IsLieferTelefonNull() && Kunde.LieferTelefon != "")
                        {
                            a.Telefon = Kunde.LieferTelefon;
                        }
                        if (!Kunde.IsLieferAnsprechpartnerNull() && Kunde.LieferAnsprechpartner != "")
                        {
                            a.Nachname = Kunde.LieferAnsprechpartner;
                        }
                        if (!Kunde.IsLieferHausnummerNull() && Kunde.LieferHausnummer != "")
                        {
                            a.Anschrift.addHausNummer(Kunde.LieferHausnummer);
                        }
                        if (!Kunde.IsLieferStraßeNull() && Kunde.LieferStraße != "")
                        {
                            a.Anschrift.Straße = Kunde.LieferStraße;
                        }
                        if (!Kunde.IsLieferOrtNull() && Kunde.LieferOrt != "")
                        {
                            a.Anschrift.Ort = Kunde.LieferOrt;
                        }
                        if (!Kunde.IsLieferLandNull() && Kunde.LieferLand != "")
                        {
                            a.Anschrift.Land = Kunde.LieferLand;
                        }
                        if (!Kunde.IsLieferEmailNull() && Kunde.LieferEmail != "")
                        {
                            a.EMail = Kunde.LieferEmail;
                        }
                        // The customer's e-mail falls back to the delivery e-mail when it is still
                        // empty.
                        if ((kunde.Email == null || kunde.Email == "") && !Kunde.IsLieferEmailNull())
                        {
                            kunde.Email = Kunde.LieferEmail;
                        }
                        // As with the main address, a failed save is logged, the country cleared
                        // and the contact still saved.
                        try
                        {
                            a.Anschrift.Save();
                        }
                        catch (Exception ex)
                        {
                            logdatei.Hinzufügen("Lieferantennummer: " + (Kunde.IsKundennummerNull() ? "" : Kunde.Kundennummer.ToString()) + "|" + ex.Message + " Adresse nicht gespeichert.");
                            a.Anschrift.Land = "";
                        }
                        a.Save();
                    }
                    // The customer is saved last, after its address and contacts, and only then is
                    // the row's transaction committed.
                    kunde.SpeichernOhneHistorie();
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception ex)
                {
                    // The log line carries the source customer number, or nothing if it is null,
                    // followed by the error text.
                    logdatei.Hinzufügen("Kundennummer: " + (Kunde.IsKundennummerNull() ? "" : Kunde.Kundennummer.ToString()) + "|" + ex.Message);
                    User.Current.Datenbankverbindung.Rollback();
                    // Without an abort the loop moves to the next row; the finally block still
                    // runs first and removes this row.
                    if (!progressBar.IsAborting)
                        continue;
                }
                finally
                {
                    if (kunde != null)
                    {
                        // Edit mode is left whether the row succeeded or failed, as long as the
                        // customer object was created.
                        kunde.LeaveEditmode();
                    }
                    // Removing the processed row and stepping i back keeps the next row at the
                    // same index, which is what lets the loop drain the table.
                    wawiDS.Kunden.Rows.RemoveAt(i);
                    i--;
                }
                // An abort is checked after each row, so the current row is finished or rolled
                // back before the loop stops.
                if (progressBar.IsAborting)
                {
                    progressBar.Close();
                    logdatei.Hinzufügen("Import durch Nutzer abgebrochen");
                    break;
                }
            }
            // Releases the events cached since BeginCacheEvents, on both normal completion and
            // abort.
            FenvitoEvents.EndCacheEvents(null);
            if (progressBar != null)
            {
                progressBar.Close();
            }
            // The log is finalised before its name is returned, so the caller can read the
            // complete file.
            logdatei.DateiAbschließen();
            return "Kunden.log";
        }
        #endregion
    }
}
