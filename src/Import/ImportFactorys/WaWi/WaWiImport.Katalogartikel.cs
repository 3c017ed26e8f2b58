/*
 * Three static import routines copy the rows of a WaWiDataSet table into the current user's
 * database, one row at a time: catalog articles, follow-up articles and article prices. Each
 * routine opens a Fehlerdatei log, buffers events between BeginCacheEvents and EndCacheEvents, and
 * shows a progress window that the user can abort. Rows with missing or unresolvable keys are
 * logged and skipped, so the import does not stop. Catalog articles are saved through
 * Lieferantenkatalog and Rabatt objects inside one transaction per row, while follow-up articles
 * and prices are written with direct SQL. Each routine returns the name of the log file it wrote.
 */
using System;
using System.Globalization;
using ProjektModul;

namespace Import.ImportFactorys.WaWi
{
    using ArtikelModul.Rabatte;
    using Benutzerverwaltung;
    using LieferantenkatalogModul;
    using WährungsModul;
    using WindowsControlLibrary;
    using DataSetKlassen.WaWi;
    public partial class WaWiImport
    {

        /// <summary>
        /// Resolves each row's supplier by number and any existing catalog entry by order number.
        /// It then loads or creates a Lieferantenkatalog entry, fills it from the row and saves it.
        /// When the row has a positive Aktionspreis, it also updates or adds a FestpreisAbMenge
        /// price record. Returns the log file name.
        /// </summary>
        public static string ImportKatalogartikel(WaWiDataSet wawiDS)
        {
            // Used only in the progress text; the loop condition reads Rows.Count again on every
            // pass.
            int imax = wawiDS.Katalogartikel.Rows.Count;
            // Each skipped or failed row adds a line here. DateiAbschließen after the loop closes
            // the file, and that also happens after an abort.
            Fehlerdatei liste = new Fehlerdatei("Katalogartikel.log");
            // Paired with EndCacheEvents after the loop. An abort only breaks out of the loop, so
            // the pairing still holds.
            FenvitoEvents.BeginCacheEvents();

            global::PPS.TimeProgress pb = new global::PPS.TimeProgress(true, true, false);
            pb.SetDescription(Fenvito.Globalization.Sprachtools.Translate("Bitte warten..."));
            pb.SetDetailDescription("");
            // The range equals the row count, so each Increment(1) below advances the bar by one
            // row.
            pb.SetRange(0, wawiDS.Katalogartikel.Rows.Count);
            pb.TopMost = true;
            pb.Text = Fenvito.Globalization.Sprachtools.Translate("Import");
            pb.Show();

            for (int i = 0; i != wawiDS.Katalogartikel.Rows.Count; i++)
            {
                // Reset for every row so no value carries over from the previous one. Here
                // katartikelid 0 means "create a new catalog entry", and artvarid 0 with an empty
                // bezeichnung is what is saved when no variant matches.
                int lieferantnr = 0;
                int lieferid = 0;
                int katartikelid = 0;
                int artvarid = 0;
                string bezeichnung = "";

                DataSetKlassen.WaWi.WaWiDataSet.KatalogartikelRow elem = wawiDS.Katalogartikel[i];

                pb.SetDetailDescription(Fenvito.Globalization.Sprachtools.Translate("Katalogartikel erstellen: {0} von {1}", i + 1, imax));
                // Any exception from the progress display is swallowed so that it cannot stop the
                // import.
                try { pb.Increment(1); }
                catch { }
                // Cancellation is checked before each row, also after one that failed or was skipped.
                if (pb.IsAborting)
                {
                    // After the break, the normal end steps still run: EndCacheEvents, a second
                    // Close call and closing the log.
                    pb.Close();
                    liste.Hinzufügen("Import durch Nutzer abgebrochen");
                    break;
                }

                // A null BestellNr skips the row. The log names the row by ArtikelNr when one
                // exists, otherwise by its 1-based position, so index 4 is logged as "Zeile 5".
                if (elem.IsBestellNrNull())
                {
                    if (!elem.IsArtikelNrNull())
                    {
                        liste.Hinzufügen("Artikel-Nr.: " + elem.ArtikelNr + ", Keine Bestellnummer angegeben");
                    }
                    else
                    {
                        liste.Hinzufügen("Zeile " + (i + 1) + ": Keine Bestellnummer angegeben");
                    }
                    continue;
                }
                else
                {
                    // The supplier number must parse as an int; for example "12a" fails and the
                    // row is skipped. The parsed value is pasted into the supplier query below.
                    if (elem.IsLieferantenNrNull() || !int.TryParse(elem.LieferantenNr, out lieferantnr))
                    {
                        if (!elem.IsArtikelNrNull())
                        {
                            liste.Hinzufügen("Artikel-Nr.: " + elem.ArtikelNr + ", Keine oder ungültige Lieferantennummer angegeben");
                        }
                        else
                        {
                            liste.Hinzufügen("Zeile " + (i + 1) + ": Keine oder ungültige Lieferantennummer angegeben");
                        }
                        continue;
                    }

                    string bestell = elem.BestellNr;
                    // An empty (not null) BestellNr falls back to ArtikelNr. For example,
                    // BestellNr "" with ArtikelNr "A-100" gives bestell "A-100". If both are
                    // empty, the row is skipped.
                    if (bestell == "")
                    {
                        if (elem.IsArtikelNrNull() || elem.ArtikelNr == "")
                        {
                            liste.Hinzufügen("Zeile " + (i + 1) + ": Keine Bestellnummer angegeben");
                            continue;
                        }
                        bestell = elem.ArtikelNr;
                    }

                    // Declared outside the try so that the finally block can leave edit mode on
                    // it.
                    LieferantenkatalogModul.Lieferantenkatalog neu = null;

                    // Finds the kunden row with etyp=2 and the given number, LEFT JOINed to a
                    // catalog entry of that supplier with the same order number. Because of the
                    // left join, a supplier without such an entry still returns a row, and the
                    // entry id comes back null.
                    using (IDataReaderEx reader =
                               User.Current.Datenbankverbindung.getResultReaderEx(
                                   "SELECT k.kundenid, l.lieferantenartikelstammid FROM kunden k LEFT JOIN lieferantenartikelstamm l ON k.kundenid=l.lieferantid AND l.abestellnummer='" +
                                   WindowsControlLibrary.DbTools.Escape(bestell) +
                                   "' WHERE k.etyp=2 AND k.nummer=" + lieferantnr))
                    {
                        // No row means no supplier with that number. When several rows come back,
                        // only the first is used.
                        if (!reader.Read())
                        {
                            liste.Hinzufügen("Bestell-Nr.: " + bestell + ", Lieferant " + lieferantnr + " nicht gefunden");
                            // Leaving through continue still disposes the reader, because the
                            // using block ends.
                            continue;
                        }

                        lieferid = reader.GetInt32("kundenid");
                        // The constructor choice below depends on this value: 0 means a new entry,
                        // anything else loads the existing one.
                        katartikelid = reader.GetNullsafeInt("lieferantenartikelstammid");
                    }

                    // The variant lookup is optional. When no variant matches, nothing is logged,
                    // and the entry is saved with VariantenID 0 and an empty Bezeichnung1.
                    if (!elem.IsArtikelNrNull())
                    {
                        using (IDataReaderEx reader =
                           User.Current.Datenbankverbindung.getResultReaderEx(
                               "SELECT variantenid,abez FROM varianten WHERE aartikelnummer='" +
                               WindowsControlLibrary.DbTools.Escape(elem.ArtikelNr) + "'"))
                        {
                            if (reader.Read())
                            {
                                artvarid = reader.GetInt32("variantenid");
                                bezeichnung = reader.GetString("abez");
                            }
                        }

                    }

                    // The catalog save and all price records share one transaction, so a failure
                    // anywhere in them rolls back the whole row.
                    try
                    {
                        User.Current.Datenbankverbindung.BeginTransaction();

                        // The entry is put into edit mode before any property is set; the finally
                        // block leaves edit mode again.
                        neu = katartikelid == 0 ? new Lieferantenkatalog() : new Lieferantenkatalog(katartikelid);
                        neu.QueryEditmode();
                        neu.VariantenID = artvarid;
                        neu.LieferantenID = lieferid;
                        neu.Bestellnummer = bestell;
                        // Set on every import, so an existing entry's Bezeichnung1 is overwritten,
                        // with "" when no variant was found.
                        neu.Bezeichnung1 = bezeichnung;
                        if (!elem.IsArtikelNrNull())
                        {
                            neu.Matchcode = elem.ArtikelNr;
                        }
                        if (!elem.IsWährungNull())
                        {
                            // An unknown currency tag leaves the entry's currency unchanged.
                            Währung währung = Währung.GetByTag(elem.Währung);
                            if (währung != null) neu.Währung = währung;
                        }
                        if (!elem.IsPreisEKNull())
                        {
                            neu.Einkaufspreis = elem.PreisEK;
                        }
                        if (!elem.IsPreisProNull())
                        {
                            neu.PreisPro = elem.PreisPro;
                        }
                        if (!elem.IsEinheitNull())
                        {
                            neu.Einheit = elem.Einheit;
                        }
                        if (!elem.IsRabattProzentNull())
                        {
                            neu.Rabattgruppe = elem.RabattProzent;
                        }
                        if (!elem.IsLieferfristNull())
                        {
                            neu.Lieferzeit = new WertEinheit(elem.Lieferfrist, Einheiten.GetEinheitByID(14));
                        }
                        if (!elem.IsMindestabnahmeNull())
                        {
                            neu.MinBestellmenge = elem.Mindestabnahme;
                        }
                        // Values 0 and 1 are not recorded. Any other value replaces Bemerkungen,
                        // for example 50 gives "Losgröße: 50".
                        if (!elem.IsMengePreislisteNull() && elem.MengePreisliste != 0 && elem.MengePreisliste != 1)
                        {
                            neu.Bemerkungen = "Losgröße: " + elem.MengePreisliste.ToString();
                        }
                        // Saved before the price handling, which loads the existing price records
                        // of neu and links new ones to it.
                        neu.Save();

                        // Only a positive promotional price leads to any price record work.
                        if (!elem.IsAktionspreisNull() && elem.Aktionspreis > 0)
                        {
                            // Existiert bereits ein Aktionspreis?
                            RabattCollection rabattcollection = RabattCollection.EinkaufKatalogartikelStaffelpreiseQuickLoad(neu);

                            // The quantity defaults to 1 and any value of zero or below becomes 1.
                            // For example, AktionspreisPro -5 is stored as quantity 1.
                            decimal menge = elem.IsAktionspreisProNull() ? 1 : elem.AktionspreisPro;
                            if (menge <= 0) menge = 1;

                            decimal preis = Math.Max(0, elem.Aktionspreis);

                            bool preisVorhanden = false;
                            // Every existing FestpreisAbMenge record with the same quantity is
                            // overwritten. All six price list slots get the same price, and each
                            // date is replaced, becoming null when the row has none.
                            foreach (Rabatt r in rabattcollection.Rabatte)
                            {
                                if (r.RabattTyp == RabattTyp.FestpreisAbMenge && r.Menge == menge)
                                {
                                    for (int p = 0; p < 6; p++)
                                    {
                                        r.Preisliste[p] = preis;
                                    }
                                    r.DateBis = elem.IsAktionspreisBisNull() ? null : new FenvitoDate(elem.AktionspreisBis);
                                    r.DateVon = elem.IsAktionspreisVonNull() ? null : new FenvitoDate(elem.AktionspreisVon);
                                    r.LieferantID = neu.LieferantenID;
                                    r.Katalogartikel = neu;
                                    r.VariantenID = artvarid;
                                    r.ImportSave();

                                    preisVorhanden = true;
                                }
                            }
                            // A new record is created only when no record with this quantity was
                            // updated above.
                            if (!preisVorhanden && preis > 0)
                            {
                                Rabatt r = new Rabatt(rabattcollection);
                                r.LieferantID = neu.LieferantenID;
                                r.Katalogartikel = neu;
                                r.VariantenID = artvarid;
                                r.Menge = menge;
                                for (int p = 0; p < 6; p++)
                                    r.Preisliste[p] = preis;
                                r.DateBis = elem.IsAktionspreisBisNull() ? null : new FenvitoDate(elem.AktionspreisBis);
                                r.DateVon = elem.IsAktionspreisVonNull() ? null : new FenvitoDate(elem.AktionspreisVon);
                                r.RabattTyp = RabattTyp.FestpreisAbMenge;
                                r.ImportSave();
                            }

                        }


                        // Reached only when the entry and every price record have saved without an
                        // exception.
                        User.Current.Datenbankverbindung.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Logs the raw BestellNr, which is "" when the ArtikelNr fallback was
                        // used.
                        if (!elem.IsBestellNrNull())
                        {
                            liste.Hinzufügen("Bestell-Nr.: " + elem.BestellNr + ", " + ex.Message);
                        }
                        else if (!elem.IsArtikelNrNull())
                        {
                            liste.Hinzufügen("Artikel-Nr.: " + elem.ArtikelNr + ", " + ex.Message);
                        }
                        else
                        {
                            liste.Hinzufügen("Zeile " + (i + 1) + ex.Message);
                        }
                        // Rolls back everything written for this row, after the error has been
                        // logged.
                        User.Current.Datenbankverbindung.Rollback();
                        continue;
                    }
                    finally
                    {
                        // Runs on success, on failure and on continue. When the constructor
                        // throws, neu stays null and nothing is left.
                        if (neu != null && neu.Editiermodus) neu.LeaveEditmode();
                    }
                }

                

            }


            // Ends event buffering only after the last row, including after an abort.
            FenvitoEvents.EndCacheEvents();
            if (pb != null) pb.Close();

            liste.DateiAbschließen();

            return "Katalogartikel.log";
        }


        /// <summary>
        /// Resolves both article numbers of each row to variant ids and inserts one folgeartikel
        /// row that links them. Nothing is deleted first and there is no transaction. Returns the
        /// log file name.
        /// </summary>
        public static string ImportFolgeartikel(WaWiDataSet wawiDS)
        {
            int imax = wawiDS.Folgeartikel.Rows.Count;
            Fehlerdatei liste = new Fehlerdatei("Folgeartikel.log");
            WindowsControlLibrary.FenvitoEvents.BeginCacheEvents();

            global::PPS.TimeProgress pb = new global::PPS.TimeProgress(true, true, false);
            pb.SetDescription(Fenvito.Globalization.Sprachtools.Translate("Bitte warten..."));
            pb.SetDetailDescription("");
            pb.SetRange(0, wawiDS.Folgeartikel.Rows.Count);
            pb.TopMost = true;
            pb.Text = Fenvito.Globalization.Sprachtools.Translate("Import");
            pb.Show();

            for (int i = 0; i != wawiDS.Folgeartikel.Rows.Count; i++)
            {
                int artid = 0;
                int folgeartid = 0;
                // These defaults are inserted when the row leaves Menge or Einfügemodus null.
                decimal menge = 1;
                int vorschlagmodus = 0;

                DataSetKlassen.WaWi.WaWiDataSet.FolgeartikelRow elem = wawiDS.Folgeartikel[i];

                pb.SetDetailDescription(Fenvito.Globalization.Sprachtools.Translate("Folgeartikel erstellen: {0} von {1}", i + 1, imax));
                try { pb.Increment(1); }
                catch { }
                // Cancellation is checked before each row, also after one that failed or was skipped.
                if (pb.IsAborting)
                {
                    pb.Close();
                    liste.Hinzufügen("Import durch Nutzer abgebrochen");
                    break;
                }

                // Both article numbers are required; a row missing either one is logged with the
                // same message.
                if (elem.IsArtikelnummerNull() || elem.IsFolgeartikelnummerNull())
                {
                    liste.Hinzufügen("Zeile " + (i + 1) + ": Keine Artikelnummer angegeben");
                    continue;
                }
                // Only the first matching variant is used; no match skips the row with a log
                // entry.
                using (IDataReaderEx reader =
                           User.Current.Datenbankverbindung.getResultReaderEx(
                               "SELECT variantenid FROM varianten WHERE aartikelnummer='" +
                               WindowsControlLibrary.DbTools.Escape(elem.Artikelnummer) + "'"))
                {
                    if (reader.Read())
                    {
                        artid = reader.GetInt32("variantenid");
                    }
                    else
                    {
                        liste.Hinzufügen("Zeile " + (i + 1) + ": Artikel " + elem.Artikelnummer + " nicht gefunden");
                        continue;
                    }
                }
                using (IDataReaderEx reader =
                           User.Current.Datenbankverbindung.getResultReaderEx(
                               "SELECT variantenid FROM varianten WHERE aartikelnummer='" +
                               WindowsControlLibrary.DbTools.Escape(elem.Folgeartikelnummer) + "'"))
                {
                    if (reader.Read())
                    {
                        folgeartid = reader.GetInt32("variantenid");
                    }
                    else
                    {
                        liste.Hinzufügen("Zeile " + (i + 1) + ": Artikel " + elem.Folgeartikelnummer + " nicht gefunden");
                        continue;
                    }
                }
                if (!elem.IsMengeNull())
                {
                    // A parsed result of 0 is stored as 1.
                    menge = ParseAusText(elem.Menge);
                    if (menge == 0) menge = 1;
                }

                // Only the exact strings "1" and "2" change the mode. Any other text, such as "3",
                // keeps 0.
                if (!elem.IsEinfügemodusNull())
                {
                    if (elem.Einfügemodus == "2")
                    {
                        vorschlagmodus = 2;
                    }
                        
                    else if (elem.Einfügemodus == "1")
                    {
                        vorschlagmodus = 1;
                    }
                }

                try
                {
                    // menge is formatted with the invariant culture, so the decimal separator is
                    // always a point: 2,5 is written as '2.5'. The remaining columns get fixed
                    // values.
                    User.Current.Datenbankverbindung.nonquery(
                        "INSERT INTO folgeartikel (artikelid,folgeartikelid,fpmenge,fpeinzelpreis,etyp,evorschlagen,ewawibereich,bskontierbar,bmengefixiert,blistenpreis) VALUES (" +
                        artid + "," + folgeartid + ",'" + menge.ToString(CultureInfo.InvariantCulture) + "','0.0',1," + vorschlagmodus + ",3,0,0,0)");
                }
                catch (Exception ex)
                {
                    // A failed insert is logged and the loop moves on; rows already inserted stay
                    // in place.
                    liste.Hinzufügen("Zeile " + (i + 1) + ex.Message);
                    continue;
                }

            }


            FenvitoEvents.EndCacheEvents();
            if (pb != null) pb.Close();

            liste.DateiAbschließen();

            return "Folgeartikel.log";
        }


        /// <summary>
        /// For each row, resolves the article and builds a DELETE and an INSERT on rabatte. Rows
        /// without a supplier become a general or customer price, and rows with a supplier become a
        /// price on that supplier's catalog entry. The delete runs first, so a price with the same
        /// key is replaced. Returns the log file name.
        /// </summary>
        public static string ImportArtikelpreise(WaWiDataSet wawiDS)
        {
            int imax = wawiDS.Artikelpreise.Rows.Count;
            Fehlerdatei liste = new Fehlerdatei("Artikelpreise.log");
            WindowsControlLibrary.FenvitoEvents.BeginCacheEvents();

            global::PPS.TimeProgress pb = new global::PPS.TimeProgress(true, true, false);
            pb.SetDescription(Fenvito.Globalization.Sprachtools.Translate("Bitte warten..."));
            pb.SetDetailDescription("");
            pb.SetRange(0, wawiDS.Artikelpreise.Rows.Count);
            pb.TopMost = true;
            pb.Text = Fenvito.Globalization.Sprachtools.Translate("Import");
            pb.Show();

            for (int i = 0; i != wawiDS.Artikelpreise.Rows.Count; i++)
            {
                int artid = 0;
                // These strings are SQL fragments pasted unchanged into the statements, so "NULL"
                // is written unquoted and projektid keeps its own quotes.
                string kundid = "NULL";
                decimal menge = 1;
                decimal einzelpreis = 0;
                string von = "NULL";
                string bis = "NULL";
                string projektid = "'0'";
                string bemerkung = "NULL";
                // Stays 0 unless the customer price branch sets it.
                int waehrung = 0;

                DataSetKlassen.WaWi.WaWiDataSet.ArtikelpreiseRow elem = wawiDS.Artikelpreise[i];

                pb.SetDetailDescription(Fenvito.Globalization.Sprachtools.Translate("Artikelpreise erstellen: {0} von {1}", i + 1, imax));
                try { pb.Increment(1); }
                catch { }
                // Cancellation is checked before each row, also after one that failed or was skipped.
                if (pb.IsAborting)
                {
                    pb.Close();
                    liste.Hinzufügen("Import durch Nutzer abgebrochen");
                    break;
                }

                if (elem.IsArtikelnummerNull())
                {
                    liste.Hinzufügen("Zeile " + (i + 1) + ": Keine Artikelnummer angegeben");
                    continue;
                }
                using (IDataReaderEx reader =
                           User.Current.Datenbankverbindung.getResultReaderEx(
                               "SELECT variantenid FROM varianten WHERE aartikelnummer='" +
                               WindowsControlLibrary.DbTools.Escape(elem.Artikelnummer) + "'"))
                {
                    if (reader.Read())
                    {
                        artid = reader.GetInt32("variantenid");
                    }
                    else
                    {
                        liste.Hinzufügen("Zeile " + (i + 1) + ": Artikel " + elem.Artikelnummer + " nicht gefunden");
                        continue;
                    }
                }

                if (!elem.IsGültigVonNull())
                {
                    // Converted to a literal that appears in both the INSERT and the DELETE built
                    // below.
                    von = WindowsControlLibrary.DbTools.DateTimeToDBValueApostr(elem.GültigVon);
                }

                if (!elem.IsGültigBisNull())
                {
                    bis = WindowsControlLibrary.DbTools.DateTimeToDBValueApostr(elem.GültigBis);
                }

                if (!elem.IsEinzelpreisNull())
                {
                    einzelpreis = elem.Einzelpreis;
                }

                if (!elem.IsPreisProNull())
                {
                    // PreisPro becomes the fpAbMenge quantity of the price record.
                    menge = elem.PreisPro;
                }

                string preissql = "";
                string rabattsql = "";

                // Without a supplier, the row is a general price. When Preistyp is "K", it becomes
                // a customer price.
                if (elem.IsLieferantenNrNull())
                {
                    if (!elem.IsPreistypNull() && elem.Preistyp == "K")
                    {
                        // A customer price row without KundenNr, or with a KundenNr below 3, is
                        // skipped without any log entry; for example, KundenNr 2 is skipped
                        // silently.
                        if (elem.IsKundenNrNull() || elem.KundenNr < 3)
                            continue;

                        // kundenid is read as a string because it is pasted straight into both
                        // statements.
                        using (IDataReaderEx reader =
                            User.Current.Datenbankverbindung.getResultReaderEx(
                                "SELECT kundenid FROM kunden WHERE nummer=" + elem.KundenNr + " AND etyp=1"))
                        {
                            if (reader.Read())
                            {
                                kundid = reader.GetString("kundenid");
                            }
                            else
                            {
                                liste.Hinzufügen("Zeile " + (i + 1) + ": Artikel " + elem.Artikelnummer + " nicht gefunden");
                                continue;
                            }
                        }

                        // A customer price writes '-1' instead of '0' and an empty string instead
                        // of NULL. Both go into the positions shown in the INSERT below.
                        projektid = "'-1'";
                        if (!elem.IsWährungNull())
                        {
                            Währung währung = Währung.GetByTag(elem.Währung);
                            // An unknown currency tag leaves waehrung at 0.
                            if (währung != null) waehrung = währung.ID;
                        }
                        else
                        {
                            waehrung = 8; // Euro
                        }
                        bemerkung = "''";
                    }

                    // The values are positional: projektid fills BelegNr, bemerkung fills
                    // aKundenArtikelnummer, and ProjektID and LieferantID stay NULL. For a general
                    // price, this gives KundenID NULL, BelegNr '0' and WaehrungID 0.
                    rabattsql = "INSERT INTO rabatte(techPosID,variantenID,ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,LieferantenartikelID,HerstellerID,ProjektID,fpAbMenge,dateVon,dateBis,BelegNr,BelegTyp,eWaWiBereich,eRabattTyp,aKundenArtikelnummer,kalkulationsschemaID,WaehrungID,aBemerkung,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,lieferzeit,lieferzeitWE) VALUES(NULL," +
                                artid + ",NULL," + kundid + ",NULL,NULL,NULL,NULL,NULL,'" + menge.ToString(CultureInfo.InvariantCulture) + "'," + von + "," + bis + "," + projektid + ",0,2,4," + bemerkung + ",0," + waehrung + ",''";
                    // All six price list columns fpPL1 to fpPL6 receive the same unit price.
                    for (int preisstaffel = 0; preisstaffel < 6; preisstaffel++)
                    {
                        rabattsql += "," + einzelpreis.ToString(CultureInfo.InvariantCulture);
                    }
                    // Supplies the last two columns, lieferzeit and lieferzeitWE.
                    rabattsql += ",0.0000,14)";

                    // Matches the key the INSERT writes: the same variant, the same customer or
                    // NULL, the same dates or NULL, the same quantity and type 4, with no
                    // supplier. So importing the same price again replaces it instead of
                    // duplicating it. For example, kundid "NULL" becomes "KundenID IS NULL".
                    preissql = "DELETE FROM rabatte WHERE techposid IS NULL AND variantenID=" +
                                artid + " AND ArtikelKategorieID IS NULL AND KundenID" + (kundid == "NULL" ? " IS NULL" : ("=" + kundid)) +
                                " AND dateVon" + (von == "NULL" ? " IS NULL" : ("=" + von)) + " AND dateBis" + (bis == "NULL" ? " IS NULL" : ("=" + bis)) +
                                " AND LieferantenartikelID IS NULL AND ProjektID IS NULL AND fpAbMenge='" + menge.ToString(CultureInfo.InvariantCulture) + "' AND eRabattTyp=4 AND LieferantID IS NULL";
                }
                else
                {
                    int lieferantnr;
                    // The number goes through ToString and TryParse, so text that is not an
                    // integer is logged and skipped.
                    if (!int.TryParse(elem.LieferantenNr.ToString(), out lieferantnr))
                    {
                        liste.Hinzufügen("Zeile " + (i + 1) + ": Keine oder ungültige Lieferantennummer angegeben");
                        continue;
                    }

                    // Joins the catalog entries of this variant to the kunden row with the
                    // supplier's number. Only the first match is used, and the currency comes from
                    // the catalog entry.
                    using (IDataReaderEx reader =
                       User.Current.Datenbankverbindung.getResultReaderEx(
                               "SELECT k.LieferantenArtikelstammID,k.waehrungid,l.kundenid FROM lieferantenartikelstamm k " +
                               " JOIN kunden l ON l.kundenid=k.lieferantid AND l.nummer=" + lieferantnr +
                               " AND k.VariantenID=" + artid))
                    {
                        if (reader.Read())
                        {
                            int kat = reader.GetInt32("LieferantenArtikelstammID");
                            int lieferant = reader.GetInt32("kundenid");
                            int währung = reader.GetNullsafeInt("waehrungid");

                            // For a supplier price, BelegNr is -1, eWaWiBereich is 1, KundenID is
                            // NULL, and LieferantID and LieferantenartikelID are filled.
                            rabattsql = "INSERT INTO rabatte(techPosID,variantenID,ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,LieferantenartikelID,HerstellerID,ProjektID,fpAbMenge,dateVon,dateBis,BelegNr,BelegTyp,eWaWiBereich,eRabattTyp,aKundenArtikelnummer,kalkulationsschemaID,WaehrungID,aBemerkung,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,lieferzeit,lieferzeitWE) VALUES(NULL,"+
                                         artid + ",NULL,NULL,NULL," + lieferant + "," + kat +
                                        ",NULL,NULL,'" + menge.ToString(CultureInfo.InvariantCulture) + "'," + von + "," + bis + ",-1,0,1,4,'',0," + währung + ",''";
                            for (int preisstaffel = 0; preisstaffel < 6; preisstaffel++)
                            {
                                rabattsql += "," + einzelpreis.ToString(CultureInfo.InvariantCulture);
                            }
                            rabattsql += ",0.0000,14)";

                            // This delete ignores dates: any type-4 price of this catalog entry
                            // with the same quantity is removed. Two imports with different
                            // GültigVon for quantity 1 therefore leave only the second.
                            preissql = "DELETE FROM rabatte WHERE techposid IS NULL AND variantenID=" +
                                        artid + " AND ArtikelKategorieID IS NULL AND KundenID IS NULL AND LieferantenartikelID=" + kat +
                                        " AND ProjektID IS NULL AND fpAbMenge='" + menge.ToString(CultureInfo.InvariantCulture) + "' AND eRabattTyp=4";
                        }
                        else
                        {
                            liste.Hinzufügen("Zeile " + (i + 1) + ": Lieferantenartikel nicht gefunden.");
                            continue;
                        }
                    }
                }

                // The delete always runs before the insert. Each statement runs on its own, so if
                // the insert throws, the delete has already been executed; the row is then logged.
                try
                {
                    //erst Löschen
                    User.Current.Datenbankverbindung.nonquery(preissql);
                    User.Current.Datenbankverbindung.nonquery(rabattsql);
                }
                catch (Exception ex)
                {
                    liste.Hinzufügen("Zeile " + (i + 1) + ex.Message);
                    continue;
                }

            }


            // Reached after the last row or an abort; ends event buffering, then the progress
            // window and log are closed.
            FenvitoEvents.EndCacheEvents();
            if (pb != null) pb.Close();

            liste.DateiAbschließen();

            return "Artikelpreise.log";
        }

    }
}
