/*
 * Imports four kinds of accounting master data (cost centres, ledger accounts, tax keys and
 * payment terms) from the typed FiBuDataSet into business objects, one row at a time. Each
 * Importiere method opens its own Fehlerdatei, shows a ProgressDialog3 and brackets its loop with
 * FenvitoEvents.BeginCacheEvents and EndCacheEvents. Every row is saved in its own transaction on
 * the current user's database connection. Success commits; any exception writes a "key|message"
 * line to the log and rolls back, so one bad row does not stop the rest. Rows are removed from the
 * data set as they are handled, leaving the table empty afterwards, and each method returns its
 * log file name for Fehlerdatei.FehlerdateiAuslesen.
 */
using System;
using System.Collections.Generic;
using WindowsControlLibrary;
using FiBuModul;
using Import.DataSetKlassen.FiBu;
using Globalization = Fenvito.Globalization;

namespace Import.ImportFactorys.FiBu
{
    public class FiBuImport
    {
        /// <summary>
        /// Turns each Kostenstelle row into a Kostenstelle or Kostenträger object and saves it,
        /// then returns the name of the log that holds the refused rows.
        /// </summary>
        public static string ImportiereKostenstelle(FiBuDataSet fibuDS)
        {
            int anzahl = fibuDS.Kostenstelle.Rows.Count;
            int count = 0;
            // The log is opened in append mode, so lines from an earlier run that were not read
            // and deleted stay in front of the new ones.
            Fehlerdatei fehler = new Fehlerdatei("Kostenstelle.log");

            // Event caching starts before any object is saved and ends only after the last row,
            // whatever the outcome of single rows.
            FenvitoEvents.BeginCacheEvents();
            ProgressDialog3 f = new ProgressDialog3();

            f.SetMaximum(anzahl);
            f.Show();
            // The finally block removes row i and steps i back, so i is 0 at every pass and the
            // loop always handles the first remaining row until the table is empty. With 3 rows,
            // the passes run at i = 0, 0, 0 and then stop.
            for (int i = 0; i < fibuDS.Kostenstelle.Rows.Count; i++)
            {
                FiBuDataSet.KostenstelleRow row = (FiBuDataSet.KostenstelleRow)fibuDS.Kostenstelle.Rows[i];

                // count is raised after the text is set, so the first row shows "0 von N" and the
                // last shows "N-1 von N".
                f.Text = Globalization.Sprachtools.Translate("Kostenstellen erstellen: {0} von {1}", count, anzahl);
                f.Increment(1);
                count++;
                Kostenstelle k = null;
                try
                {
                    // One transaction per row: the Commit below or the Rollback in the catch
                    // closes it, so a later row never sees a half-saved earlier one.
                    Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

                    // The type column is compared case-insensitively with the enum name
                    // Kostenträger. Null or any other value yields a Kostenstelle: "KOSTENTRÄGER"
                    // gives a Kostenträger, while "Projekt" gives a Kostenstelle.
                    if (row.Is_Kostenträger__Typ_Null())
                    {
                        k = new Kostenstelle(Benutzerverwaltung.User.Current, KstKtrTyp.Kostenstelle);
                    }
                    else if (row._Kostenträger__Typ_.ToUpper() == (KstKtrTyp.Kostenträger).ToString().ToUpper())
                    {
                        k = new Kostenstelle(Benutzerverwaltung.User.Current, KstKtrTyp.Kostenträger);
                    }
                    else
                    {
                        k = new Kostenstelle(Benutzerverwaltung.User.Current, KstKtrTyp.Kostenstelle);
                    }

                    // The required fields are checked only after the object is created; the thrown
                    // exception goes to the catch, which logs it and rolls back.
                    if (row.IsNummerNull() || row.IsBezeichnungNull())
                    {
                        throw new ApplicationException(Globalization.Sprachtools.Translate("Sie müssen eine Nummer und eine Bezeichnung angeben"));
                    }
                    k.Nummer = row.Nummer;
                    k.Bezeichnung = row.Bezeichnung;

                    if (!row.IsBeschreibungNull())
                    {
                        k.Beschreibung = row.Beschreibung;
                    }
                    if (!row.IsPlan_gesamtNull())
                    {
                        k.PlanGesamt = row.Plan_gesamt;
                    }
                    if (!row.IsPlan_aktuelles_JahrNull())
                    {
                        k.PlanAktJahr = row.Plan_aktuelles_Jahr;
                    }
                    if (!row.IsPlan_VorjahrNull())
                    {
                        k.PlanVorjahr = row.Plan_Vorjahr;
                    }
                    if (!row.IsEröffnungswertNull())
                    {
                        k.Eröffnungswert = row.Eröffnungswert;
                    }
                    if (!row.IsLohnkostenzuschlagssatzNull())
                    {
                        k.LohnkostenZuschlagsSatz = row.Lohnkostenzuschlagssatz;
                    }
                    k.Save();
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception exce)
                {
                    try
                    {
                        // Reading row.Nummer on a null field throws from the typed row, which is
                        // why the inner catch writes the record as unknown instead.
                        fehler.Hinzufügen("Kostenstellennummer: " + row.Nummer.ToString() + "|" + exce.Message);
                    }
                    catch (Exception)
                    {
                        fehler.Hinzufügen("Kostenstellennummer nicht bekannt|" + exce.Message);
                    }
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                    // continue still runs the finally block, so a refused row is removed from the
                    // table just like an imported one.
                    continue;
                }
                finally
                {
                    fibuDS.Kostenstelle.Rows.RemoveAt(i);
                    i--;
                }
            }
            
            FenvitoEvents.EndCacheEvents(null);

            if(f != null)
                f.CloseDialog(false);
            // Closing the writer flushes the log so FehlerdateiAuslesen can read it under the
            // returned name.
            fehler.DateiAbschließen();
            return "Kostenstelle.log";
        }

        /// <summary>
        /// Ledger accounts follow the same per-row pattern as ImportiereKostenstelle. The account
        /// is put into edit mode before its fields are set and leaves it again in the finally
        /// block.
        /// </summary>
        public static string ImportiereSachkonto(FiBuDataSet fibuDS)
        {
            int anzahl = fibuDS.Sachkonto.Rows.Count;
            int count = 0;
            Fehlerdatei fehler = new Fehlerdatei("Sachkonto.log");

            FenvitoEvents.BeginCacheEvents();
            ProgressDialog3 f = new ProgressDialog3();
            f.SetMaximum(anzahl);
            f.Show();
            for (int i = 0; i < fibuDS.Sachkonto.Rows.Count; i++)
            {
                FiBuDataSet.SachkontoRow row = (FiBuDataSet.SachkontoRow)fibuDS.Sachkonto.Rows[i];

                f.Text = Globalization.Sprachtools.Translate("Sachkonto erstellen: {0} von {1}", count, anzahl);
                f.Increment(1);
                count++;
                SachKonto sk = null;
                try
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

                    sk = new SachKonto(Benutzerverwaltung.User.Current);
                    sk.QueryEditmode();

                    if (row.IsKontonummerNull() || row.IsBezeichnungNull())
                    {
                        throw new ApplicationException(Globalization.Sprachtools.Translate("Sie müssen eine Kontonummer und Bezeichnung angeben"));
                    }
                    sk.KontoNr = row.Kontonummer;
                    sk.Bezeichnung = row.Bezeichnung;
                    if (!row.IsBilanz1Null())
                    {
                        sk.Bilanz1 = row.Bilanz1;
                    }
                    if (!row.IsBilanz2Null())
                    {
                        sk.Bilanz2 = row.Bilanz2;
                    }
                    if (!row.IsBWANull())
                    {
                        sk.BWA = row.BWA;
                    }
                    if (!row.IsPlan_JahrNull())
                    {
                        sk.PlanJahr = row.Plan_Jahr;
                    }
                    if (!row.IsPlan_MonatNull())
                    {
                        sk.PlanMonat = row.Plan_Monat;
                    }
                    if (!row.IsGuVNull())
                    {
                        sk.GuV = row.GuV;
                    }
                    if (!row.IsBuchungstextNull())
                    {
                        sk.BuchungsText = row.Buchungstext;
                    }
                    if (!row.IsDatum_des_Letzten_UmsatzesNull())
                    {
                        sk.DatumLtzUmsatz = row.Datum_des_Letzten_Umsatzes;
                    }
                    if (!row.IsKontoklasseNull())
                    {
                        sk.KontoKlasse = row.Kontoklasse;
                    }
                    // A tax key that cannot be resolved is only logged here; the account is still
                    // saved and committed without it. So one record can produce a log line and
                    // also be imported, and a later failure of Save logs a second line for it.
                    try
                    {
                        if (!row.IsSteuerschlüsselnummerNull())
                        {
                            // SteuerschlüsselIDFinden maps the key number to its database id,
                            // which is passed to the Steuerschlüssel constructor.
                            sk.Steuerschlüssel = new Steuerschlüssel(Benutzerverwaltung.User.Current, SteuerschlüsselIDFinden(row.Steuerschlüsselnummer));
                        }
                    }
                    catch (Exception exce2)
                    {
                        fehler.Hinzufügen("Sachkontonummer: " + row.Kontonummer.ToString() + "|" + exce2.Message);
                    }
                    sk.Save();
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();

                }
                catch (Exception exce)
                {
                    try
                    {
                        fehler.Hinzufügen("Sachkontonummer: " + row.Kontonummer.ToString() + "|" + exce.Message);
                    }
                    catch (Exception)
                    {
                        fehler.Hinzufügen("Sachkontonummer nicht bekannt|" + exce.Message);
                    }
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                    continue;
                }
                finally
                {
                    // sk is null only when the SachKonto constructor itself failed, and then there
                    // is no edit mode to leave.
                    if (sk != null)
                    {
                        sk.LeaveEditmode();
                    }
                    fibuDS.Sachkonto.Rows.RemoveAt(i);
                    i--;
                }
            }
            FenvitoEvents.EndCacheEvents(null);
            if (f != null)
                f.CloseDialog(false);
            fehler.DateiAbschließen();
            return "Sachkonto.log";
        }

        /// <summary>
        /// Imports tax keys with the same per-row transaction and log pattern; number and
        /// description are required.
        /// </summary>
        public static string ImportiereSteuerschlüssel(FiBuDataSet fibuDS)
        {
            int anzahl = fibuDS.Steuerschlüssel.Rows.Count;
            int count = 0;
            Fehlerdatei fehler = new Fehlerdatei("Steuerschlüssel.log");

            FenvitoEvents.BeginCacheEvents();
            ProgressDialog3 f = new ProgressDialog3();
            f.SetMaximum(anzahl);
            f.Show();
            for (int i = 0; i < fibuDS.Steuerschlüssel.Rows.Count; i++)
            {
                FiBuDataSet.SteuerschlüsselRow row = (FiBuDataSet.SteuerschlüsselRow)fibuDS.Steuerschlüssel.Rows[i];

                f.Text = Globalization.Sprachtools.Translate("Steuerschlüssel erstellen: {0} von {1}", count, anzahl);
                f.Increment(1);
                count++;
                Steuerschlüssel s = null;
                try
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

                    s = new Steuerschlüssel(Benutzerverwaltung.User.Current);

                    if (row.IsSteuerschlüsselnummerNull() || row.IsBezeichnungNull())
                    {
                        throw new ApplicationException(Globalization.Sprachtools.Translate("Sie müssen eine Steuerschlüsselnummer und eine Bezeichnung angeben"));
                    }
                    s.StSchlNr = row.Steuerschlüsselnummer;
                    s.Bezeichnung = row.Bezeichnung;
                    if (!row.IsSteuerschlüsselartNull())
                    {
                        // The numeric kind maps 0 to Mehrwertsteuer and 1 to Vorsteuer. Any other
                        // value, such as 2 or -1, gives NullSchlüssel, and so does a missing
                        // value.
                        switch (row.Steuerschlüsselart)
                        {
                            case 0: s.Schlüsselart = SchlüsselArt.Mehrwertsteuer; break;
                            case 1: s.Schlüsselart = SchlüsselArt.Vorsteuer; break;
                            default: s.Schlüsselart = SchlüsselArt.NullSchlüssel; break;
                        }
                    }
                    else
                    {
                        s.Schlüsselart = SchlüsselArt.NullSchlüssel;
                    }
                    if (!row.IsDatevNull())
                    {
                        s.Datev = row.Datev;
                    }
                    if (!row.IsSteuersatzNull())
                    {
                        s.Steuersatz = row.Steuersatz;
                    }
                    s.Save();
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception exce)
                {
                    try
                    {
                        fehler.Hinzufügen("Steuerschlüsselnummer: " + row.Steuerschlüsselnummer.ToString() + "|" + exce.Message);
                    }
                    catch (Exception)
                    {
                        fehler.Hinzufügen("Steuerschlüsselnummer nicht bekannt|" + exce.Message);
                    }
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                    continue;
                }
                finally
                {
                    fibuDS.Steuerschlüssel.Rows.RemoveAt(i);
                    i--;
                }
            }
            FenvitoEvents.EndCacheEvents(null);
            if (f != null)
                f.CloseDialog(false);
            fehler.DateiAbschließen();
            return "Steuerschlüssel.log";
        }

        /// <summary>
        /// Imports payment terms; only the description is required, and it also identifies the
        /// record in the log lines.
        /// </summary>
        public static string ImportiereZahlungsbedingung(FiBuDataSet fibuDS)
        {
            int anzahl = fibuDS.Zahlungsbedingung.Rows.Count;
            int count = 0;
            Fehlerdatei fehler = new Fehlerdatei("Zahlungsbedingung.log");

            FenvitoEvents.BeginCacheEvents();
            ProgressDialog3 f = new ProgressDialog3();
            f.SetMaximum(anzahl);
            f.Show();
            for (int i = 0; i < fibuDS.Zahlungsbedingung.Rows.Count; i++)
            {
                FiBuDataSet.ZahlungsbedingungRow row = (FiBuDataSet.ZahlungsbedingungRow)fibuDS.Zahlungsbedingung.Rows[i];

                f.Text = Globalization.Sprachtools.Translate("Zahlungsbedingung erstellen: {0} von {1}", count, anzahl);
                f.Increment(1);
                count++;
                Zahlungsbedingung z = null;
                try
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

                    z = new Zahlungsbedingung(Benutzerverwaltung.User.Current);
                    z.QueryEditmode();

                    if (row.IsBezeichnungNull())
                    {
                        throw new ApplicationException(Globalization.Sprachtools.Translate("Sie müssen eine Bezeichnung angeben"));
                    }
                    z.Bezeichnung = row.Bezeichnung;
                    if (!row.IsBeschreibungNull())
                    {
                        z.Beschreibung = row.Beschreibung;
                    }
                    if (!row.IsMatchcodeNull())
                    {
                        z.Matchcode = row.Matchcode;
                    }
                    if (!row.IsNetto_TageNull())
                    {
                        z.NettoTage = row.Netto_Tage;
                    }
                    if (!row.IsSkonto_Satz1Null())
                    {
                        z.SkontoSatz = row.Skonto_Satz1;
                    }
                    if (!row.IsSkonto_Satz2Null())
                    {
                        z.SkontoSatz2 = row.Skonto_Satz2;
                    }
                    if (!row.IsSkonto_TageNull())
                    {
                        z.SkontoTage = row.Skonto_Tage;
                    }
                    if (!row.IsSkonto_Tage2Null())
                    {
                        z.SkontoTage2 = row.Skonto_Tage2;
                    }
                    z.Save();
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception exce)
                {
                    try
                    {
                        // If Bezeichnung is null, the typed accessor throws while the message is
                        // built, and the record is logged as unknown.
                        fehler.Hinzufügen("Zahlungsbedingungsbezeichnung: " + row.Bezeichnung + "|" + exce.Message);
                    }
                    catch (Exception)
                    {
                        fehler.Hinzufügen("Zahlungsbedingungsbezeichnung nicht bekannt|" + exce.Message);
                    }
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                    continue;
                }
                finally
                {
                    // As in ImportiereSachkonto, edit mode is left only when the object was
                    // created.
                    if (z != null)
                    {
                        z.LeaveEditmode();
                    }
                    fibuDS.Zahlungsbedingung.Rows.RemoveAt(i);
                    i--;
                }
            }
            FenvitoEvents.EndCacheEvents(null);
            if (f != null)
                f.CloseDialog(false);
            fehler.DateiAbschließen();
            return "Zahlungsbedingung.log";
        }

        /// <summary>
        /// Looks up the database id of the tax key whose Nummer equals the given number; a null
        /// number is searched as an empty string.
        /// </summary>
        private static int SteuerschlüsselIDFinden(string steuerSchlüsselNummer)
        {
            System.Collections.IList ergebnis = null;
            // Backslashes and double quotes inside the number are doubled so the value cannot end the quoted
            // literal; for example a"b is sent as "a""b".
            ergebnis = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn_Raw(
                "Select SteuerschluesselID from steuerschluessel where Nummer=\"" + (steuerSchlüsselNummer ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\"\"") + "\"");
            if (ergebnis.Count > 0)
            {
                // Only the first value returned is used, so if several tax keys share the number,
                // the first row wins; that value must parse as an int.
                return Int32.Parse(ergebnis[0].ToString());
            }
            // No match throws, which ImportiereSachkonto catches and logs without rejecting the
            // account.
            throw new ApplicationException(Globalization.Sprachtools.Translate("Die angegebene Steuerschlüssel konnte nicht gefunden werden"));
        }
    }
}
