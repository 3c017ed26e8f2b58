/*
 * Imports projects and suppliers from a WaWi dataset, one row at a time, each in its own database
 * transaction on the current user's connection. Both methods share the same pattern: show
 * progress, open a transaction, fill a fresh entity from the typed row, save and commit, or else
 * roll back and write the row's number and the error message to a log file. The finally block
 * removes the processed row from its dataset table and steps the index back, so the loop always
 * works on index 0 and consumes the table as it goes. The import loop is bracketed by
 * FenvitoEvents.BeginCacheEvents and EndCacheEvents. Each method returns the name of its log file
 * once that file has been closed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using BankenModul;
using GeschäftspartnerModul;
using Import.DataSetKlassen.WaWi;
using LieferantenModul;
using LieferbedingungsModul;
using PPS;
using PersonalModul;
using ProjektModul;
using Stammdaten.Länder;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;

using Fenvito.DatensatzKopieren;
using Fenvito.Globalization;

namespace Import.ImportFactorys.WaWi
{
    /// <summary>
    /// Klasse zum Importieren der Daten einer WaWi.
    /// </summary>
    public partial class WaWiImport
    {
        #region Methoden

        /// <summary>
        /// Importiert die Projekte in den Fenvito.
        /// </summary>
        /// <param name="wawiDS">Das Dataset der Wawi.</param>
        public static string ImportProjekte(WaWiDataSet wawiDS)
        {
            // The total is read before any rows are removed, because the row count shrinks by one
            // on every pass.
            int alleRows = wawiDS.Projekte.Rows.Count;
            int akt = 0;
            Fehlerdatei f = new Fehlerdatei("Projekte.log");
            FenvitoEvents.BeginCacheEvents();
            ProgressDialog3 pD = new ProgressDialog3();
            pD.SetMaximum(alleRows);
            pD.Show();

            // Since the finally block removes row i and decrements i, every pass reads index 0
            // until the table is empty; for three rows the loop runs with i = 0 three times.
            for (int i = 0; i < wawiDS.Projekte.Rows.Count; i++)
            {
                
                WaWiDataSet.ProjekteRow row = (WaWiDataSet.ProjekteRow)(wawiDS.Projekte.Rows[i]);
                // akt is shown before it is incremented, so the first row displays "0 von N" and
                // the last "N-1 von N".
                pD.Text = Sprachtools.Translate("Projekte erstellen: {0} von {1}", akt, alleRows);
                pD.Increment(1);
                pD.Select();
                pD.Refresh();
                akt++;
                Projekt p = null;

                try
                {
                    // One transaction per row means a failing project rolls back only its own
                    // changes, and the import carries on with the next row.
                    Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

                    p = new Projekt();
                    p.QueryEditmode();
                    
                    // Both checks come before any field is assigned, so a row missing either value
                    // fails without being saved and appears in the log.
                    if (row.IsProjektnummerNull() || row.IsBezeichnungNull())
                        throw new ApplicationException(Sprachtools.Translate("Sie müssen eine Projektnummer und eine Projektbezeichnung angeben"));

                    p.Nummer = row.Projektnummer;
                    p.Bezeichnung = row.Bezeichnung;

                    if(!row.IsEnde_des_ProjektesNull())
                        p.Abschluss = row.Ende_des_Projektes;
                    if (!row.IsStart_des_ProjektesNull())
                        p.Start = row.Start_des_Projektes;

                    // The personnel number is resolved to an ID by PersonalIDFinden, and that ID
                    // is used to load the Personal record assigned as Bearbeiter.
                    if (!row.Is_Bearbeiter__Personalnummer_Null())
                        p.Bearbeiter = new global::PersonalModul.Personal(Benutzerverwaltung.User.Current, PersonalIDFinden(row._Bearbeiter__Personalnummer_));
                    if (!row.IsBeschreibungNull())
                        p.Beschreibung = row.Beschreibung;
                    if (!row.IsSollstundenNull())
                        p.Sollstunden = row.Sollstunden;
                    // The status text is compared without regard to case: a match with offen's
                    // Bezeichnung gives offen, a match with aktiv's ToString gives aktiv, and any
                    // other text, for example "erledigt", gives abgeschlossen. A null status
                    // leaves the project's default.
                    if (!row.IsStatusNull())
                        if (row.Status.ToUpper() == StatusTyp.offen.Bezeichnung.ToUpper())
                            p.status = StatusTyp.offen;
                        else if (row.Status.ToUpper() == ProjektModul.StatusTyp.aktiv.ToString().ToUpper())
                            p.status = StatusTyp.aktiv;
                        else
                            p.status = StatusTyp.abgeschlossen;
                    if (!row.IsTextNull())
                        p.Text = row.Text;
                    // Save and Commit happen only after every field is set; any exception above
                    // jumps to the catch and the transaction is rolled back.
                    p.Save();
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception e)
                {
                    // The typed property throws if Projektnummer is DBNull, so this inner try
                    // falls back to a log line without the number.
                    try
                    {
                        f.Hinzufügen("Projektnummer: " + row.Projektnummer + "|" + e.Message);
                    }
                    catch (Exception)
                    {
                        f.Hinzufügen("Projektnummer nicht bekannt|" + e.Message);
                    }
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                }
                finally 
                {
                    // p is null only when the Projekt constructor threw; otherwise edit mode is
                    // left whether or not the save succeeded.
                    if (p != null)
                        p.LeaveEditmode();

                    // Removal happens in finally, so failed rows are also dropped; after the loop
                    // the Projekte table is empty.
                    wawiDS.Projekte.Rows.RemoveAt(i);
                    i--;
                }
            }
        
            FenvitoEvents.EndCacheEvents();

            if (pD != null)
                pD.CloseDialog(false);

            // The log is closed before its name is returned, so the caller can open the finished
            // file.
            f.DateiAbschließen();

            return "Projekte.log";
        }

        /// <summary>
        /// Importiert die Lieferanten einer WaWi.
        /// </summary>
        /// <param name="wawiDS">Das Dataset der WaWi.</param>
        public static string ImportLieferanten(WaWiDataSet wawiDS)
        {

            int AlleRows = wawiDS.Lieferanten.Rows.Count;
            int akt = 0;
            Fehlerdatei f = new Fehlerdatei("Lieferanten.log");
            // Caches Land objects by landid across all rows, so each country is loaded at most
            // once per import.
            SortedList<int, Land> laender = new SortedList<int, Land>();
            FenvitoEvents.BeginCacheEvents();
            // The TimeProgress window also gives the user a way to cancel, which is checked
            // through IsAborting at the end of each pass.
            TimeProgress timeProgress = new TimeProgress(true, true, false);
            timeProgress.SetDescription(Sprachtools.Translate("Bitte warten..."));
            timeProgress.SetDetailDescription("");
            timeProgress.SetRange(0, wawiDS.Lieferanten.Rows.Count);
            timeProgress.TopMost = true;
            timeProgress.Text = Sprachtools.Translate("Import");
            timeProgress.Show();
            for (int i = 0; i < wawiDS.Lieferanten.Rows.Count; i++)
            {
                timeProgress.SetDetailDescription(Sprachtools.Translate("Lieferanten erstellen: {0} von {1}", akt, AlleRows));
                // A failure while moving the progress bar is swallowed so that it cannot stop the
                // import.
                try
                {
                    timeProgress.Increment(1);
                }
                catch
                {
                }
                akt++;
                WaWiDataSet.LieferantenRow row = (WaWiDataSet.LieferantenRow)(wawiDS.Lieferanten.Rows[i]);
                Lieferant l = null;
                Anschrift a = null;

                try
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                    

                    l = new Lieferant();
              
                    // History is switched off here and the supplier is saved later with
                    // SpeichernOhneHistorie, so imported suppliers get no history entries.
                    l.History.Enabled = false;
                    l.QueryEditmode();

                    if (!row.IsLieferantennummerNull())
                    {
                        // The parsed number must lie within the FiBu parameters' MinLiNr..MaxLiNr,
                        // bounds included; with a range of 70000 to 79999, "70001" passes and
                        // "80000" throws the out-of-range error.
                        int num = ParseInt(row.Lieferantennummer);
                        if (num <= FiBuModul.FiBuParameter.GetFibuParameter().Kontonummern.MaxLiNr &&
                            num >= FiBuModul.FiBuParameter.GetFibuParameter().Kontonummern.MinLiNr)
                        {
                            l.Nummer = num;
                            // Looks for another record in the kunden table with the same number,
                            // excluding this supplier's own ID; any hit aborts the row as a
                            // duplicate.
                            IDataReader checkVorhanden = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader("SELECT kundenid FROM kunden WHERE nummer=" + num + " AND NOT kundenid=" + l.ID, null);

                            if (checkVorhanden != null && checkVorhanden.Read())
                            {
                                throw new ApplicationException(Sprachtools.Translate("Lieferantennummer {0} bereits vergeben.", num));
                            }                                
                        }
                        else
                        {
                            throw new ApplicationException(Sprachtools.Translate("Lieferantennummer {0} außerhalb des gültigen Bereichs.", row.Lieferantennummer));
                        }
                    }
                    if (!row.IsMatchCodeNull())
                        l.MatchCode = row.MatchCode;
                    if (!row.IsFirmenbezeichnung1Null())
                        l.FirmBez1 = row.Firmenbezeichnung1;
                    if (!row.IsFirmenbezeichnung2Null())
                        l.FirmBez2 = row.Firmenbezeichnung2;

                    a = new Anschrift(Benutzerverwaltung.User.Current);
                    if (!row.IsBundeslandNull())
                        a.Bundesland = row.Bundesland;
                    if (!row.IsLandNull())
                    {
                        // The raw text is assigned first and is kept when no matching country is
                        // found; a match replaces it with the stored country name.
                        a.Land = row.Land;
                        // The value is matched against either the country name or the country code
                        // column, and only the first row returned is used.
                        string sqlLand = "SELECT landid FROM land WHERE alandname='" + DbTools.Escape(row.Land) + "' OR akrzzeichen='" + DbTools.Escape(row.Land) + "'";
                        IDataReader RLand = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader(sqlLand, null);
                        if (RLand != null && RLand.Read())
                        {
                            Land land;
                            if (laender.ContainsKey(RLand.GetInt32(0)))
                            {
                                land = laender[RLand.GetInt32(0)];
                            }
                            else
                            {
                                land = new Land(RLand.GetInt32(0));
                                laender.Add(RLand.GetInt32(0), land);
                            }

                            a.Land = land.Ländername;
                        }
                    }

                    if (!row.IsOrtNull())
                        a.Ort = row.Ort;
                    if (!row.IsPostleitzahlNull())
                        a.Plz = row.Postleitzahl;
                    if (!row.IsPostfachNull())
                        a.Postfach = row.Postfach;
                    if (!row.IsStraßeNull())
                        a.Straße = row.Straße;
                    // The house number is added only together with a street, so a row with a house
                    // number but no street drops the number.
                    if (!row.IsStraßeNull() && !row.IsHausnummerNull())
                        a.addHausNummer(row.Hausnummer);
                    // A failed address save is logged but does not fail the supplier; the country
                    // is cleared and the import of the row continues.
                    try
                    {
                        a.Save();
                    }
                    catch (Exception e)
                    {
                        f.Hinzufügen("Lieferantennummer: " + (row.IsLieferantennummerNull() ? "" : row.Lieferantennummer.ToString()) + "|" + e.Message + " Adresse nicht gespeichert.");
                        a.Land = "";
                    }
                    // Three lookups for the supervising employee run in order, each only while
                    // BetreuerID is still 0: by personnel number, by first and last name, then by
                    // full name. Personnel numbers of 0 and 1 are skipped.
                    if (!row.IsBetreuerPersonalnummerNull() && row.BetreuerPersonalnummer > 1)
                    {
                        string sqlPersonalnummer = "SELECT PersID FROM personal WHERE Nummer=" + row.BetreuerPersonalnummer;
                        IDataReader personalLesen = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader(sqlPersonalnummer, null);

                        if (personalLesen != null && personalLesen.Read())
                        {
                            l.BetreuerID = personalLesen.GetInt32(0);
                        }
                    }
                    if (l.BetreuerID == 0 && !row.IsBetreuerNachnameNull() && !row.IsBetreuerVornameNull())
                    {
                        if ((row.BetreuerNachname != "") || (row.BetreuerVorname != ""))
                        {
                            // The name is built as "Vorname Nachname" to match CONCAT(avname, ' ',
                            // aname); with only the last name "Meier" the search text becomes "
                            // Meier".
                            string Nachname = row.BetreuerVorname + " " + row.BetreuerNachname;
                            string sqlPersonalname = "SELECT PersID FROM personal WHERE CONCAT(avname, CONCAT(' ',aname)) ='" + DbTools.Escape(Nachname) + "'";
                            IDataReader personalLesen = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader(sqlPersonalname, null);
                            if (personalLesen != null && personalLesen.Read())
                            {
                                l.BetreuerID = personalLesen.GetInt32(0);
                            }
                        }
                    }
                    if (l.BetreuerID == 0 && !row.IsBetreuerVollnameNull() && row.BetreuerVollname != "")
                    {
                        string sqlPersonalname = "SELECT PersID FROM personal WHERE CONCAT(avname, CONCAT(' ',aname)) ='" + DbTools.Escape(row.BetreuerVollname) + "'";
                        IDataReader personalLesen = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader(sqlPersonalname, null);
                        if (personalLesen != null && personalLesen.Read())
                        {
                            l.BetreuerID = personalLesen.GetInt32(0);
                        }
                    }
                    // The filled address is copied onto the supplier, so a failed save above still
                    // hands over the remaining address fields.
                    l.Anschrift.Übernehmen(a);
                    // Notizen is set to an empty string rather than left null, so the Gruppe and
                    // contact-ID appends below can test for "".
                    if (!row.IsNotizenNull())
                        l.Notizen = row.Notizen;
                    else
                        l.Notizen = "";
                    // Additional lines are joined with CRLF; with no notes, group "A" and contact
                    // ID 5, Notizen becomes "Gruppe: A", then "Gruppe: A\r\nAnsprechpartner-ID:
                    // 5".
                    if (!row.IsGruppeNull() && row.Gruppe != "")
                    {
                        if (l.Notizen == "")    l.Notizen = l.Notizen + "Gruppe: " + row.Gruppe;
                        else l.Notizen = l.Notizen + "\r\n" + "Gruppe: " + row.Gruppe;
                    }
                    if (!row.IsAnsprechpartnerIDNull() && row.AnsprechpartnerID > 0)
                    {
                        if (l.Notizen == "") l.Notizen = l.Notizen + "Ansprechpartner-ID: " + row.AnsprechpartnerID;
                        else l.Notizen = l.Notizen + "\r\n" + "Ansprechpartner-ID: " + row.AnsprechpartnerID;
                    }
                    if (!row.IsKreditlimitNull())
                        l.Bonitaet.Kreditlimit = row.Kreditlimit;
                    // The minimum order value is formatted with two decimals under the current
                    // culture and stored as translated text in the billing notes, not as a number.
                    if (!row.IsMindestbestellwertNull())
                        l.FakturaNotizen = Sprachtools.Translate("Mindestbestellwert: {0} EUR", row.Mindestbestellwert.ToString("n2"));
                    if (!row.IsEmailNull())
                        l.Email = row.Email;
                    if (!row.IsWebNull())
                        l.Web = row.Web;
                    if (!row.IsLieferbedingungNull() && row.Lieferbedingung != "")
                        l.Lieferbedingung = Lieferbedingung.LadenOderErstellen(Benutzerverwaltung.User.Current, row.Lieferbedingung);

                    if (!row.IsZahlungsbedingungNull() && row.Zahlungsbedingung != "")
                    {
                        FiBuModul.Zahlungsbedingung z = null;

                        // Looks up a payment term whose match code equals the text or the text
                        // with a leading zero, so "5" finds either "5" or "05".
                        string sqlZahlung = "select zbedid from Zahlungsbedingungen where amatchcode='" + DbTools.Escape(row.Zahlungsbedingung) + "' OR amatchcode='0" + DbTools.Escape(row.Zahlungsbedingung) + "'";
                        IDataReader rZahlungsbedingung = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReader(sqlZahlung, null);

                        if (rZahlungsbedingung != null && rZahlungsbedingung.Read())
                        {
                            try
                            {
                                // A failure loading the found term is swallowed, which leaves z
                                // null and falls through to LadenOderErstellen below.
                                z = new FiBuModul.Zahlungsbedingung(Benutzerverwaltung.User.Current, rZahlungsbedingung.GetInt32(0));
                            }
                            catch
                            {
                            }
                        }

                        if (z == null)
                        {
                            // Null detail fields are written back to the dataset row as empty
                            // strings, because the typed properties would throw when read for the
                            // call below.
                            if (row.IsZBedNettoNull())
                                row.ZBedNetto = "";
                            if (row.IsZBedSSatz1Null())
                                row.ZBedSSatz1 = "";
                            if (row.IsZBedSTage1Null())
                                row.ZBedSTage1 = "";
                            if (row.IsZBedSSatz2Null())
                                row.ZBedSSatz2 = "";
                            if (row.IsZBedSTage2Null())
                                row.ZBedSTage2 = "";

                            z = FiBuModul.Zahlungsbedingung.LadenOderErstellen(Benutzerverwaltung.User.Current, row.Zahlungsbedingung, row.ZBedNetto, row.ZBedSSatz1, row.ZBedSTage1, row.ZBedSSatz2, row.ZBedSTage2);
                        }
                        l.Zahlungsbedingung = z;
                    }
                    if (!row.IsFaxvorwahlNull())
                        l.FaxVorw = row.Faxvorwahl;
                    if (!row.IsFaxNull())
                        l.Fax = row.Fax;
                    if (!row.IsTelefonvorwahlNull())
                        l.TelefonVorw = row.Telefonvorwahl;
                    if (!row.IsTelefonNull())
                        l.Telefon = row.Telefon;
                    if (!row.IsTelefonMobilVorwahlNull())
                        l.MobilVorw = row.TelefonMobilVorwahl;
                    if (!row.IsTelefonMobilNull())
                        l.Mobil = row.TelefonMobil;
                    if (!row.IsFracht_HausnummerNull())
                        l.FrachtHausNR = row.Fracht_Hausnummer;
                    if (!row.IsFracht_PostleitzahlNull())
                        l.FrachtPLZ = row.Fracht_Postleitzahl;
                    if (!row.IsFrach_StraßeNull())
                        l.FrachtStraße = row.Frach_Straße;
                    if (!row.IsLieferzeitNull())
                        l.Lieferzeit = row.Lieferzeit;
                    if (!row.IsEigeneNummerNull())
                        l.EigeneNummer = row.EigeneNummer;
                    // Rows in EUR or without a currency keep the supplier's default; an unknown
                    // tag, for which GetByTag returns null, also leaves the default.
                    if (!row.IsWährungNull() && row.Währung != "EUR")
                    {
                        WährungsModul.Währung w = WährungsModul.Währung.GetByTag(row.Währung);
                        if (w != null)
                        {
                            l.WaehrungID = w.ID;
                        }
                    }
                    if (!row.IsUSTNull())
                    {
                        string ustID = "";
                        // Only spaces are removed from the VAT ID, so "DE 123 456 789" becomes
                        // "DE123456789"; other separators stay.
                        for (int u = 0; u < row.UST.Length; u++)
                        {
                            if (row.UST[u] != ' ')
                            {
                                ustID = ustID + row.UST[u];
                            }
                        }
                        l.UST = ustID;
                    }
                    if (!row.IsSteuernummerNull())
                        l.Steuernummer = row.Steuernummer;

                    // A bank connection is created only when both BLZ and account number hold more
                    // than blanks; IBAN, SWIFT and bank name fall back to empty strings.
                    if (!row.IsBLZNull() && !row.IsKontonummerNull() && row.BLZ.Trim() != "" && row.Kontonummer.Trim() != "")
                    {
                        // The new Bankverbindung is built from the supplier's own Bankverbindungen
                        // collection.
                        BankenModul.Bankverbindungen bVs = l.Bankverbindungen;
                        BankenModul.Bankverbindung bV = new Bankverbindung(bVs);
                        
                        bV.Kontonummer = row.Kontonummer;
                        string swift = "";
                        string bankName = "";
                        string iban = "";

                        if (!row.IsIBANNull())
                        {
                            iban = row.IBAN;
                        }
                        if (!row.IsBankSwiftNull())
                        {
                            swift = row.BankSwift;
                        }
                        if (!row.IsBanknameNull())
                        {
                            bankName = row.Bankname;
                        }
                        // The bank is found or created from the BLZ, bank name and SWIFT code,
                        // with the other parameters passed as null.
                        bV.Bank = Bank.LadenOderErstellen(Benutzerverwaltung.User.Current, row.BLZ, bankName, null, null, null, null, null, null, swift);
                        bV.IBAN = iban;
                        bV.SWIFT = swift;
                    }
                    if (!row.IsKostenstelleNull() && row.Kostenstelle != "")
                    {
                        l.KostenStelleID = FiBuModul.Kostenstelle.LadenOderErstellen(Benutzerverwaltung.User.Current, row.Kostenstelle);
                    }

                    if (!row.IsAnsprechpartnerNull() && row.Ansprechpartner != "")
                    {
                        // The contact is derived from the supplier's current data, so it is
                        // created after the supplier fields above are set.
                        Ansprechpartner ap = DatensatzKopierer.Geschäftspartner2Ansprechpartner(l, l, false, false);
                        ap.Nachname = row.Ansprechpartner;
                        ap.Save();
                    }

                    if (!row.IsLieferStraßeNull() && row.LieferStraße != "")
                    {
                        // A second contact derived from the supplier carries the delivery address;
                        // it is marked with the function "Lieferadresse" and its first name is
                        // cleared.
                        Ansprechpartner ap = DatensatzKopierer.Geschäftspartner2Ansprechpartner(l, l, false, false);
                        
                        ap.Anschrift.Straße = row.LieferStraße;
                        ap.Vorname = "";
                        ap.Funktion = "Lieferadresse";
                        // Each delivery field overrides the copied value only when it is
                        // non-empty; otherwise the value taken from the supplier stays.
                        if (!row.IsLieferAnsprechpartnerNull() && row.LieferAnsprechpartner != "")
                        {
                            ap.Nachname = row.LieferAnsprechpartner;
                        }
                        if (!row.IsLieferHausnummerNull() && row.LieferHausnummer != "")
                        {
                           ap.Anschrift.addHausNummer(row.LieferHausnummer);
                        }
                        if (!row.IsLieferPLZNull() && row.LieferPLZ != "")
                        {
                            ap.Anschrift.Plz = row.LieferPLZ;
                        }
                        if (!row.IsLieferOrtNull() && row.LieferOrt != "")
                        {
                            ap.Anschrift.Ort = row.LieferOrt;
                        }
                        if (!row.IsLieferLandNull() && row.LieferLand != "")
                        {
                            ap.Anschrift.Land = row.LieferLand;
                        }
                        if (!row.IsLieferEmailNull() && row.LieferEmail != "")
                        {
                            ap.EMail = row.LieferEmail;
                        }
                       
                        // A supplier without an email takes the delivery email.
                        if ((l.Email == null || l.Email == "") && !row.IsLieferEmailNull())
                        {
                            l.Email = row.LieferEmail;
                        }
                        // As with the main address, a failed save is logged and the country
                        // cleared, and the contact itself is still saved below.
                        try
                        {
                            ap.Anschrift.Save();
                        }
                        catch (Exception e)
                        {
                            f.Hinzufügen("Lieferantennummer: " + (row.IsLieferantennummerNull() ? "" : row.Lieferantennummer.ToString()) + "|" + e.Message + " Adresse nicht gespeichert.");
                            ap.Anschrift.Land = "";
                        }
                        
                        ap.Save();
                    }

                    // All saves of this row, including contacts and addresses, run inside the open
                    // transaction, so the commit or the rollback in the catch covers them
                    // together.
                    l.SpeichernOhneHistorie();

                    Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception e)
                {
                    // A missing row.Lieferantennummer is written as an empty number.
                    f.Hinzufügen("Lieferantennummer: " + (row.IsLieferantennummerNull() ? "" : row.Lieferantennummer.ToString()) + "|" + e.Message);
                    // Rollback discards everything this row saved, including contacts and bank
                    // data created before the failure.
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                    // The continue still runs the finally block below, so the row is removed and
                    // edit mode left; after a cancel request the cancel check after the try runs.
                    if (!timeProgress.IsAborting)
                        continue;
                }
                finally
                {
                    // l is null only if the Lieferant constructor threw; the row is removed in
                    // every case, whether it succeeded, failed or was cancelled.
                    if (l != null) l.LeaveEditmode();
                    wawiDS.Lieferanten.Rows.RemoveAt(i);
                    i--;
                }
                
                // The cancel check is reached after successful rows, and after failed rows only
                // when cancellation was requested; it runs after finally, so the current row is
                // already removed and the remaining rows stay in the table.
                if (timeProgress.IsAborting)
                {
                    timeProgress.Close();
                    f.Hinzufügen("Import durch Nutzer abgebrochen");
                    break;
                }
            }
            // The event cache is ended after a normal finish as well as after a break caused by
            // cancellation.
            FenvitoEvents.EndCacheEvents();

            if (timeProgress != null)
            {
                timeProgress.Close();
            }
            // Cancellation adds its own line to the log before the file is closed, and the log
            // name is returned either way.
            f.DateiAbschließen();
            return "Lieferanten.log";
            
        }
        #endregion
    }
}
