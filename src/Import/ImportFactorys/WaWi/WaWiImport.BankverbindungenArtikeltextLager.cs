/*
 * Imports three tables of a WaWi data set into the database: bank accounts of business partners,
 * article texts and warehouse stock. Each method opens its own log file, starts event caching and
 * shows a progress window, then handles the rows one at a time, each in its own transaction that
 * is committed on success or rolled back with the exception message written to the log. The bank
 * account and article text imports remove each row they attempt from the data set. Rows left
 * behind are the ones skipped by the entry checks, or text rows whose article was not found. The
 * stock import never removes rows. The methods depend on one another only through the database:
 * bank accounts need the customer to exist, and stock and texts need the article variant to exist.
 * Each method returns the name of the log file it closed.
 */
using FiBuModul;
using System;
using System.Collections.Generic;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using WindowsControlLibrary;
using Benutzerverwaltung;
using Bin = Import.DataSetKlassen.WaWi.WaWiDataSet;
using PPS;

namespace Import.ImportFactorys.WaWi
{
    public partial class WaWiImport
    {
        /// <summary>
        /// Adds a bank account to the bank account set of each matching customer, creating the set
        /// and the bank record when they are missing, and returns the log file name.
        /// </summary>
        public static string ImportBankverbindungenGP(Import.DataSetKlassen.WaWi.WaWiDataSet wawiDS)
        {
            // Captured once before the loop, so the progress total keeps the original row count
            // even though rows are removed as they are handled.
            int count = wawiDS.BankverbindungenGP.Rows.Count;
            int processed = 0;
            Fehlerdatei fehlerdatei = new Fehlerdatei("BankverbindungenGP.log");
            // Paired with EndCacheEvents(null) after the loop. Nothing between them catches
            // exceptions outside the per-row try, so an error there would skip the pairing.
            FenvitoEvents.BeginCacheEvents();
            ProgressDialog3 progressDialog = new ProgressDialog3();
            progressDialog.SetMaximum(count);
            progressDialog.Show();
            // The condition reads Rows.Count again on every pass because handled rows are removed
            // in the finally block below.
            for (int k = 0; k < wawiDS.BankverbindungenGP.Rows.Count; k++)
            {
                Bin.BankverbindungenGPRow bankverbindungenGPRow = (Bin.BankverbindungenGPRow)wawiDS.BankverbindungenGP.Rows[k];
                // && binds tighter than ||, so a row needs a partner number and either both a
                // non-empty account number and a non-empty BLZ, or an IBAN whose trimmed length is
                // at least 8. Rows failing this are neither imported nor removed.
                if (!bankverbindungenGPRow.IsGeschäftspartnerNrNull() && (!bankverbindungenGPRow.IsKontonummerNull() && !(bankverbindungenGPRow.Kontonummer == "") && !bankverbindungenGPRow.IsBLZNull() && !(bankverbindungenGPRow.BLZ == "") || !bankverbindungenGPRow.IsIBANNull() && bankverbindungenGPRow.IBAN.Trim().Length >= 8))
                {
                    // Partner numbers below 1 become 1, and numbers below MinKuNr are shifted up
                    // by MinKuNr + 2000. For example, with MinKuNr 10000, partner 5 becomes 5 +
                    // 12000 = 12005.
                    int kundenNummer = Math.Max(1, bankverbindungenGPRow.GeschäftspartnerNr);
                    if (kundenNummer < FiBuParameter.GetFibuParameter().Kontonummern.MinKuNr)
                        kundenNummer += FiBuParameter.GetFibuParameter().Kontonummern.MinKuNr + 2000;

                    // All writes for one row share this transaction, so a failure at any step
                    // leaves no partial set, bank or account behind for that row.
                    try
                    {
                        User.Current.Datenbankverbindung.BeginTransaction();
                        int kundenId = 0;
                        int bankverbindungenId = 0;
                        int standardBankverbindungId = 0;
                        string swift = "";
                        // An unknown customer number throws here. The catch below logs the message
                        // and rolls back, and the finally still removes the row.
                        using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT kundenid,bankverbindungenid FROM kunden WHERE nummer=" + kundenNummer, new Parameter[0]))
                        {
                            if (!dr.Read())
                                throw new ApplicationException(Sprachtools.Translate("Geschäftspartner {0} nicht gefunden", kundenNummer));

                            kundenId = ((WindowsControlLibrary.Data.IDataRecordEx)dr).GetInt32("kundenid");
                            bankverbindungenId = ((WindowsControlLibrary.Data.IDataRecordEx)dr).GetNullsafeInt("bankverbindungenid");
                        }
                        // A customer without a set gets a new, empty bankverbindungen record,
                        // whose new ID is assigned inside the UPDATE expression and then used for
                        // the account insert below.
                        if (bankverbindungenId == 0)
                        {
                            User.Current.Datenbankverbindung.nonquery("UPDATE kunden SET bankverbindungenid=" + (bankverbindungenId = User.Current.Datenbankverbindung.InsertValues_ID("bankverbindungen", new Parameter[0])) + " WHERE kundenid=" + kundenId, new Parameter[0]);
                        }
                        else
                        {
                            // Looks for an account already flagged as standard in the set. For a
                            // newly created set this stays 0, so the first imported account
                            // becomes the standard one.
                            using (IDataReaderEx dr2 = User.Current.Datenbankverbindung.getResultReaderEx("SELECT bankverbindungid FROM bankverbindung WHERE bstandard=1 AND bankverbindungenid=" + bankverbindungenId, new Parameter[0]))
                            {
                                if (dr2.Read())
                                    standardBankverbindungId = ((WindowsControlLibrary.Data.IDataRecordEx)dr2).GetInt32("bankverbindungid");
                            }
                        }
                        string kontonummerZiffern = "";
                        string blz = "";
                        int bankId = 0;
                        if (bankverbindungenGPRow.IsKontonummerNull() || bankverbindungenGPRow.Kontonummer == "")
                        {
                            kontonummerZiffern = "1";
                        }
                        else
                        {
                            string kontonummer = bankverbindungenGPRow.Kontonummer;
                            // Keeps only the ASCII digits, so "12-345 6" becomes "123456".
                            for (int i = 0; i < kontonummer.Length; i++)
                            {
                                char c = kontonummer[i];
                                if (c >= '0' && c <= '9')
                                    kontonummerZiffern += c;
                            }
                            // Cuts the digit string to its first 19 characters.
                            if (kontonummerZiffern.Length > 19)
                                kontonummerZiffern = kontonummerZiffern.Substring(0, 19);

                            // An account number with no digits at all is stored as "1", the same
                            // value used when the account number is missing.
                            if (kontonummerZiffern.Length == 0)
                                kontonummerZiffern = "1";
                        }
                        // This branch can only be reached when the row entry check passed through
                        // its IBAN part. That guarantees at least 8 characters after Trim, so
                        // Substring(4, 4) cannot run past the end. Trim removes only outer spaces,
                        // so "XX0012345678" gives "1234", while inner spaces would count as
                        // characters.
                        if (bankverbindungenGPRow.IsBLZNull() || bankverbindungenGPRow.BLZ == "")
                        {
                            blz = bankverbindungenGPRow.IBAN.Trim().Substring(4, 4);
                        }
                        else
                        {
                            blz = bankverbindungenGPRow.BLZ;
                            // Cuts the BLZ to its first 20 characters before it is used for the
                            // lookup and stored on a new bank.
                            if (blz.Length > 20)
                                blz = blz.Substring(0, 20);
                        }
                        if (blz != "")
                        {
                            // Finds the bank by its code and takes its SWIFT value, which the new
                            // account copies. When several banks share a code, only the first row
                            // read is used.
                            using (IDataReaderEx dr3 = User.Current.Datenbankverbindung.getResultReaderEx("SELECT bankid,aswift FROM bank WHERE ablz='" + DbTools.Escape(blz) + "'", new Parameter[0]))
                            {
                                if (dr3.Read())
                                {
                                    bankId = ((WindowsControlLibrary.Data.IDataRecordEx)dr3).GetInt32("bankid");
                                    swift = ((WindowsControlLibrary.Data.IDataRecordEx)dr3).GetNullsafeString("aswift");
                                }
                            }
                            // No bank with this code exists yet, so one is created. Its name is
                            // picked from a fixed table of codes, and its SWIFT is empty, so the
                            // account inserted below also gets an empty SWIFT.
                            if (bankId == 0)
                            {
                                BankenModul.Bank bank = new BankenModul.Bank();
                                if (blz == "LOYDGB2LXXX")
                                {
                                    bank.Name = "Lloyds TSB Bank PLC";
                                }
                                else if (blz == "10070848")
                                {
                                    bank.Name = "Berliner Bank Niederlassung der Deutsche Bank PGK (Berlin)";
                                }
                                else if (blz == "30070024")
                                {
                                    bank.Name = "Deutsche Bank Privat- und Geschäftskunden";
                                }
                                else if (blz == "87070024")
                                {
                                    bank.Name = "Deutsche Bank Privat- und Geschäftskunden";
                                }
                                else if (blz == "61370024")
                                {
                                    bank.Name = "Deutsche Bank Privat- und Geschäftskunden";
                                }
                                else if (blz == "86070024")
                                {
                                    bank.Name = "Deutsche Bank Privat- und Geschäftskunden";
                                }
                                else if (blz == "82070024")
                                {
                                    bank.Name = "Deutsche Bank Privat- und Geschäftskunden";
                                }
                                else if (blz == "50021000")
                                {
                                    bank.Name = "ING Bank Frankfurt am Main";
                                }
                                else if (blz == "BARC")
                                {
                                    bank.Name = "Barclays Bank PLC";
                                }
                                else if (blz == "ABN0")
                                {
                                    bank.Name = "ABN Amro NL";
                                }
                                else if (blz == "15000")
                                {
                                    bank.Name = "Oberbank";
                                }
                                else if (blz == "20320")
                                {
                                    bank.Name = "Allgemeine Sparkasse Oberösterreich";
                                }
                                else if (blz == "32000")
                                {
                                    bank.Name = "Raiffeisenlandesbank Niederösterreich";
                                }
                                else
                                {
                                    // The name is built from bank.ID as it stands before Save, not
                                    // from the ID assigned by saving.
                                    bank.Name = "IMPORT" + bank.ID;
                                }
                                bank.Swift = "";
                                bank.BLZ = blz;
                                bank.Save();
                                // The ID is read only after Save, so the account refers to the
                                // stored bank.
                                bankId = bank.ID;
                            }
                            // At most one account per bank is kept in a set. A second row for the
                            // same customer and bank is skipped, even with a different account
                            // number.
                            using (IDataReaderEx dr4 = User.Current.Datenbankverbindung.getResultReaderEx("SELECT bankid FROM bankverbindung WHERE bankid=" + bankId + " AND bankverbindungenid=" + bankverbindungenId, new Parameter[0]))
                            {
                                // Inserts the digit-only account number, the standard flag (1 only
                                // when the set had no standard account), the bank SWIFT, and the
                                // IBAN or an empty string.
                                if (!dr4.Read())
                                    User.Current.Datenbankverbindung.nonquery("INSERT INTO bankverbindung (bankid,bankverbindungenid,akontonummer,bstandard,aswift,aiban) VALUES (" + bankId + "," + bankverbindungenId + ",'" + kontonummerZiffern + ((standardBankverbindungId == 0) ? "',1,'" : "',0,'") + DbTools.Escape(swift) + (bankverbindungenGPRow.IsIBANNull() ? "','')" : ("','" + DbTools.Escape(bankverbindungenGPRow.IBAN) + "')")), new Parameter[0]);
                            }

                            // The text is set before processed is increased, so the first imported
                            // row shows "0 of count".
                            progressDialog.Text = Sprachtools.Translate("Bankverbindungen zu GP erstellen: {0} von {1}", processed, count);
                            progressDialog.Increment(1);
                            progressDialog.Select();
                            progressDialog.Refresh();
                            processed++;
                            // Commit happens only after the progress update, so an exception
                            // thrown by the dialog also rolls back the row.
                            User.Current.Datenbankverbindung.Commit();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the exception message is logged, not the partner number, so log
                        // entries cannot be traced to a row.
                        fehlerdatei.Hinzufügen(ex.Message);
                        User.Current.Datenbankverbindung.Rollback();
                    }
                    finally
                    {
                        // Every attempted row is removed whether it succeeded or failed.
                        // Decreasing k makes the next row, which moved into index k, get read on
                        // the next pass.
                        wawiDS.BankverbindungenGP.Rows.RemoveAt(k);
                        k--;
                    }
                }
            }
            // Closes the event caching begun before the loop.
            FenvitoEvents.EndCacheEvents(null);
            if (progressDialog != null)
                progressDialog.CloseDialog(false);

            // Closes the log, whose name is returned so the caller can open it.
            fehlerdatei.DateiAbschließen();
            return "BankverbindungenGP.log";
        }

        /// <summary>
        /// Writes the short and long description texts of an article in German-default or English
        /// language, looking the article up by its variant article number, and returns the log file
        /// name.
        /// </summary>
        public static string ImportArtikeltext(Import.DataSetKlassen.WaWi.WaWiDataSet wawiDS)
        {
            int count = wawiDS.Artikeltext.Rows.Count;
            int processed = 0;
            Fehlerdatei fehlerdatei = new Fehlerdatei("Artikeltext.log");
            FenvitoEvents.BeginCacheEvents();
            ProgressDialog3 progressDialog = new ProgressDialog3();
            progressDialog.SetMaximum(count);
            progressDialog.Show();
            // Declared outside the loop, but both IDs are overwritten by the article query before
            // each use.
            int kurzBeschrId = 0;
            int langBeschrId = 0;
            for (int k = 0; k < wawiDS.Artikeltext.Rows.Count; k++)
            {
                Bin.ArtikeltextRow artikeltextRow = (Bin.ArtikeltextRow)wawiDS.Artikeltext.Rows[k];
                // The language ID is 17 unless the language code matches one of the English forms
                // below, which select 20.
                int spracheId = 17;
                // Rows without an article number or language code are skipped and stay in the
                // table.
                if (!artikeltextRow.IsArtikelnummer1Null() && !artikeltextRow.IsSpracheNull())
                {
                    // The comparison ignores case, so "E", "En" and "ENG" also select 20.
                    if (artikeltextRow.Sprache.ToLower() == "e" || artikeltextRow.Sprache.ToLower() == "en" || artikeltextRow.Sprache.ToLower() == "eng")
                        spracheId = 20;

                    string kurztext = "";
                    string langtext = "";
                    // Each non-empty part gets a CRLF appended. Kurztext1 "A" and Kurztext2 "B"
                    // give "A\r\nB\r\n", and so does the long text for its single part.
                    if (!artikeltextRow.IsKurztext1Null() && artikeltextRow.Kurztext1 != "")
                        kurztext = kurztext + artikeltextRow.Kurztext1 + "\r\n";

                    if (!artikeltextRow.IsKurztext2Null() && artikeltextRow.Kurztext2 != "")
                        kurztext = kurztext + artikeltextRow.Kurztext2 + "\r\n";

                    if (!artikeltextRow.IsLangtextNull() && artikeltextRow.Langtext != "")
                        langtext = langtext + artikeltextRow.Langtext + "\r\n";

                    // Rows with no text at all are skipped and kept in the table.
                    if (!(langtext == "") || !(kurztext == ""))
                    {
                        // Links the variant with the given article number to its base article and
                        // reads the IDs of that article's two description texts. Only the first
                        // result row is used.
                        using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT ba.kurzBeschrID,ba.langBeschrID FROM basisartikel ba JOIN varianten v ON v.basisartikelid=ba.basisartikelid AND aartikelnummer='" + DbTools.Escape(artikeltextRow.Artikelnummer1) + "'", new Parameter[0]))
                        {
                            // With no matching article, continue leaves the row in the table
                            // without touching k or the progress, and the reader is still disposed
                            // by the using block.
                            if (!dr.Read())
                                continue;

                            kurzBeschrId = ((WindowsControlLibrary.Data.IDataRecordEx)dr).GetNullsafeInt("kurzBeschrID");
                            langBeschrId = ((WindowsControlLibrary.Data.IDataRecordEx)dr).GetNullsafeInt("langBeschrID");
                        }
                        try
                        {
                            User.Current.Datenbankverbindung.BeginTransaction();
                            // Both texts are passed on even when one of them is empty, each under
                            // the ID read for that description.
                            SprachtextImporter.Hinzufügen(kurzBeschrId, spracheId, kurztext);
                            SprachtextImporter.Hinzufügen(langBeschrId, spracheId, langtext);
                            progressDialog.Text = Sprachtools.Translate("Artikeltext erstellen: {0} von {1}", processed, count);
                            progressDialog.Increment(1);
                            progressDialog.Select();
                            progressDialog.Refresh();
                            processed++;
                            User.Current.Datenbankverbindung.Commit();
                        }
                        catch (Exception ex)
                        {
                            fehlerdatei.Hinzufügen(ex.Message);
                            User.Current.Datenbankverbindung.Rollback();
                        }
                        finally
                        {
                            // As in the bank import, the attempted row is removed and k is stepped
                            // back so the shifted next row is not skipped.
                            wawiDS.Artikeltext.Rows.RemoveAt(k);
                            k--;
                        }
                    }
                }
            }
            FenvitoEvents.EndCacheEvents(null);
            if (progressDialog != null)
                progressDialog.CloseDialog(false);

            fehlerdatei.DateiAbschließen();
            return "Artikeltext.log";
        }

        /// <summary>
        /// Creates missing warehouses and stock entries for article variants, sets their minimum
        /// and target stock, books positive stock into the warehouse, and returns the log file
        /// name.
        /// </summary>
        public static string ImportLager(Import.DataSetKlassen.WaWi.WaWiDataSet wawiDS)
        {
            // The total for the progress text. Rows are not removed here, so this stays equal to
            // Rows.Count.
            int count = wawiDS.Lager.Rows.Count;
            int processed = 0;
            Fehlerdatei fehlerdatei = new Fehlerdatei("Lager.log");
            FenvitoEvents.BeginCacheEvents();
            // Unlike the other imports, this progress window offers cancelling, which the loop
            // checks through IsAborting.
            TimeProgress timeProgress = new TimeProgress(true, true, false);
            timeProgress.SetDescription(Sprachtools.Translate("Bitte warten..."));
            timeProgress.SetDetailDescription("");
            timeProgress.SetRange(0, wawiDS.Lager.Rows.Count);
            timeProgress.TopMost = true;
            timeProgress.Text = Sprachtools.Translate("Import");
            timeProgress.Show();
            // The table is only read here, so the index simply advances and all rows stay in the
            // data set.
            for (int i = 0; i < wawiDS.Lager.Rows.Count; i++)
            {
                Bin.LagerRow lagerRow = (Bin.LagerRow)wawiDS.Lager.Rows[i];
                // Cancelling is checked before each row, so the row before is committed or rolled
                // back, also one that failed or was skipped, before the loop stops.
                if (timeProgress.IsAborting)
                {
                    // Closed here on cancel. The loop then ends and the final steps after it still
                    // run.
                    timeProgress.Close();
                    fehlerdatei.Hinzufügen("Import durch Nutzer abgebrochen");
                    break;
                }
                // Rows need a non-empty article number and warehouse name; other rows are skipped
                // without a log entry.
                if (!lagerRow.IsArtikelnummer1Null() && !lagerRow.IsLagerNull() && !(lagerRow.Artikelnummer1 == "") && !(lagerRow.Lager == ""))
                {
                    int plid;
                    // Finds the warehouse by its name. This lookup and any new warehouse are saved
                    // outside the row transaction, so a created warehouse stays even when the row
                    // is later rolled back.
                    using (IDataReaderEx lagerReader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT lagerortid FROM lagerort where abez='" + DbTools.Escape(lagerRow.Lager) + "'", new Parameter[0]))
                    {
                        LagerModul.Lager lager;
                        if (lagerReader.Read())
                        {
                            lager = new LagerModul.Lager(User.Current, ((WindowsControlLibrary.Data.IDataRecordEx)lagerReader).GetInt32("lagerortid"));
                        }
                        else
                        {
                            // A missing warehouse is created under the row's name. It is marked as
                            // blocked only when the trimmed name equals "sperrlager" in any case,
                            // for example " Sperrlager ".
                            lager = new LagerModul.Lager(User.Current);
                            lager.Bezeichnung = lagerRow.Lager;
                            lager.QueryEditmode();
                            lager.Lagersperre = (lagerRow.Lager.Trim().ToLower() == "sperrlager");
                            lager.Save();
                        }
                        // Stock is always booked into the default storage place of the warehouse's
                        // first area. This throws if the warehouse has no area, and because this
                        // line is outside the per-row try, that exception is not caught by this
                        // method.
                        plid = ((LagerModul.LagerBereich)lager.LagerBereiche[0]).DefaultLagerPlatz.ID;
                    }

                    // The outer finally restores the warehouse block flag however the row ends,
                    // including the continue statements below.
                    try
                    {
                        try
                        {
                            User.Current.Datenbankverbindung.BeginTransaction();
                            // The block check is switched off while the row is written, so stock
                            // can also be booked into a blocked warehouse such as a new
                            // "sperrlager".
                            LagerModul.Lagerverwaltung.LagersperreAktiv = false;
                            WindowsControlLibrary.DB_Connection datenbankverbindung = User.Current.Datenbankverbindung;
                            IDataReaderEx variantenReader;
                            // The LEFT JOIN returns the variant even without a stock entry at this
                            // storage place. In that case lagervarianteid is NULL, which selects
                            // insert instead of update.
                            using (variantenReader = datenbankverbindung.getResultReaderEx("SELECT v.variantenid, l.lagervarianteid FROM varianten v LEFT JOIN lagervariante l ON l.variantenid=v.variantenid AND lagerplatzid=" + plid + " WHERE aartikelnummer='" + DbTools.Escape(lagerRow.Artikelnummer1) + "'", new Parameter[0]))
                            {
                                if (variantenReader.Read())
                                {
                                    int variantenId = ((WindowsControlLibrary.Data.IDataRecordEx)variantenReader).GetInt32("variantenid");
                                    if (((WindowsControlLibrary.Data.IDataRecordEx)variantenReader).IsDBNull("lagervarianteid"))
                                    {
                                        // For a new stock entry, missing minimum and target values
                                        // become 0, and the maximum and the stock itself start at
                                        // 0. The actual stock is booked separately below.
                                        decimal minBestand = lagerRow.IsMinBestandNull() ? 0m : lagerRow.MinBestand;
                                        decimal normBestand = lagerRow.IsNormBestandNull() ? 0m : lagerRow.NormBestand;
                                        Parameter[] insertParameters = new Parameter[8]
                                        {
                                    new Parameter("fpMaxbestand", 0m),
                                    new Parameter("fpMinbestand", minBestand),
                                    new Parameter("fpNormbestand", normBestand),
                                    new Parameter("fpBestand", 0m),
                                    new Parameter("aBemerkung", ""),
                                    new Parameter("LagerplatzID", plid),
                                    new Parameter("VariantenID", variantenId),
                                    new Parameter("bGesperrt", 0)
                                        };
                                        User.Current.Datenbankverbindung.InsertValues_ID("lagervariante", insertParameters);
                                        // The storage place of the newly created stock entry also
                                        // becomes the variant's default storage place.
                                        User.Current.Datenbankverbindung.nonquery("UPDATE varianten SET DefaultLagerplatzID=" + plid + " WHERE variantenid=" + variantenId, new Parameter[0]);
                                    }
                                    else
                                    {
                                        // An existing stock entry only gets the values the row
                                        // provides. With neither minimum nor target given, no
                                        // update runs.
                                        List<Parameter> updateParameters = new List<Parameter>();
                                        if (!lagerRow.IsMinBestandNull())
                                            updateParameters.Add(new Parameter("fpMinbestand", lagerRow.MinBestand));

                                        if (!lagerRow.IsNormBestandNull())
                                            updateParameters.Add(new Parameter("fpNormbestand", lagerRow.NormBestand));

                                        if (updateParameters.Count > 0)
                                            User.Current.Datenbankverbindung.UpdateValues("lagervariante", "lagervarianteid=" + ((WindowsControlLibrary.Data.IDataRecordEx)variantenReader).GetInt32("lagervarianteid"), updateParameters.ToArray());
                                    }
                                    // A missing stock value counts as 0, and nothing is booked for
                                    // 0.
                                    decimal bestand = lagerRow.IsBestandNull() ? 0m : lagerRow.Bestand;
                                    if (bestand != 0m)
                                    {
                                        if (bestand > 0m)
                                        {
                                            ArtikelModul.Artikel artikel = null;
                                            // All bookings of this import use a movement object in
                                            // the import area.
                                            LagerModul.Bewegungsobjekt bewegungsobjekt = new LagerModul.Bewegungsobjekt("Import", "", 0, 0, LagerModul.Bewegungsbereich.Import);
                                            try
                                            {
                                                // A variant that cannot be loaded as an article is
                                                // logged and rolled back. The continue skips the
                                                // progress step, while the outer finally still
                                                // restores the block flag.
                                                artikel = ArtikelModul.Artikel.Load(variantenId);
                                            }
                                            catch
                                            {
                                                fehlerdatei.Hinzufügen(Sprachtools.Translate("Artikel nicht gefunden: Artikel {0}", lagerRow.Artikelnummer1) + "\r\n");
                                                User.Current.Datenbankverbindung.Rollback();
                                                continue;
                                            }
                                            LagerModul.LagerPlatz lagerPlatz = LagerModul.LagerManager.GetLagerPlatz(User.Current, plid);
                                            // A missing purchase price is booked as 0.
                                            decimal ekp = lagerRow.IsEKPNull() ? 0m : lagerRow.EKP;
                                            // For articles without serial or batch tracking, the
                                            // quantity is booked as a plain amount.
                                            if (artikel.BasisArtikel.SerienNrVerw == ArtikelModul.SerienNrVerw.Keine && artikel.BasisArtikel.ChargenNrVerw == ArtikelModul.ChargenNrVerw.Keine)
                                            {
                                                // A given serial or batch value cannot be stored for
                                                // such an article, so it is logged, but the quantity
                                                // is still booked.
                                                if (!lagerRow.IsSerieChargeNull() && lagerRow.SerieCharge != "")
                                                    fehlerdatei.Hinzufügen(Sprachtools.Translate("Seriennummer nicht eingefügt: Artikel {0}, {1}, Menge {2}", lagerRow.Artikelnummer1, lagerRow.SerieCharge, bestand.ToString("n2")) + "\r\n");

                                                LagerModul.Lagerverwaltung.Einlagern(artikel, lagerPlatz, bestand, ekp, artikel.BasisArtikel.EKFaktorID, bewegungsobjekt, null);
                                            }
                                            else
                                            {
                                                // A leading "$" marks a batch: "$A17" gives batch
                                                // "A17" and no serial, while "SN5" gives serial
                                                // "SN5" and no batch.
                                                string serieCharge = lagerRow.IsSerieChargeNull() ? "" : lagerRow.SerieCharge;
                                                ImportLagerobjekt lagerObjekt = new ImportLagerobjekt
                                                {
                                                    Serial = (serieCharge.StartsWith("$") ? "" : serieCharge),
                                                    Charge = (serieCharge.StartsWith("$") ? serieCharge.Substring(1) : ""),
                                                    Zeichnungsnummer = "",
                                                    Version = "",
                                                    Bezeichnung = artikel.Bezeichnung,
                                                    Bemerkungen = artikel.Beschreibung,
                                                    EKP = ekp,
                                                    VKP = 0m,
                                                    Menge = bestand
                                                };
                                                LagerModul.ArtikelObjekt artikelObjekt = new LagerModul.ArtikelObjekt();
                                                artikelObjekt.Artikel = artikel;
                                                artikelObjekt.LagerPlatz = lagerPlatz;
                                                artikelObjekt.LagerObjekt = lagerObjekt;
                                                artikelObjekt.EKFaktorID = artikel.BasisArtikel.EKFaktorID;
                                                // The whole quantity is booked as a single stock
                                                // object carrying that serial or batch.
                                                LagerModul.Lagerverwaltung.Einlagern(artikelObjekt, bewegungsobjekt, null);
                                            }
                                        }
                                        else if (bestand < 0m)
                                        {
                                            // Negative stock is only logged. The row is still
                                            // committed with its stock entry and minimum and
                                            // target values.
                                            fehlerdatei.Hinzufügen(Sprachtools.Translate("Negativbestand nicht eingefügt: Artikel {0}, Lager {1}, Menge {2}", lagerRow.Artikelnummer1, lagerRow.Lager, bestand.ToString("n2")) + "\r\n");
                                        }
                                    }
                                }
                                else
                                {
                                    // An unknown article number is logged and the row is rolled
                                    // back. The continue skips the progress step and the commit.
                                    fehlerdatei.Hinzufügen(Sprachtools.Translate("Artikel nicht gefunden: Artikel {0}", lagerRow.Artikelnummer1) + "\r\n");
                                    User.Current.Datenbankverbindung.Rollback();
                                    continue;
                                }
                            }
                            timeProgress.SetDetailDescription(Sprachtools.Translate("Lagerbestand erstellen: {0} von {1}", processed, count));
                            // Errors from the progress window are swallowed here, so they cannot
                            // roll back an already written row.
                            try
                            {
                                timeProgress.Increment(1);
                            }
                            catch
                            {
                            }
                            processed++;
                            User.Current.Datenbankverbindung.Commit();
                        }
                        catch (Exception ex)
                        {
                            // Line breaks are removed from the message (CR dropped, LF turned into
                            // a space) so each error stays on a single log line after the article
                            // number.
                            fehlerdatei.Hinzufügen(Sprachtools.Translate("Artikel {0}: ", lagerRow.Artikelnummer1) + ex.Message.Replace("\r", "").Replace("\n", " "));
                            User.Current.Datenbankverbindung.Rollback();
                        }
                    }
                    finally
                    {
                        // Switches the block check back on after each row, whatever the outcome,
                        // so the rest of the program runs with it active.
                        LagerModul.Lagerverwaltung.LagersperreAktiv = true;
                    }
                }
            }
            // Closes the event caching begun before the loop. It is also reached after a cancel.
            FenvitoEvents.EndCacheEvents(null);
            if (timeProgress != null)
                timeProgress.Close();

            // Closes the log, whose name is returned so the caller can open it.
            fehlerdatei.DateiAbschließen();
            return "Lager.log";
        }
    }
}
