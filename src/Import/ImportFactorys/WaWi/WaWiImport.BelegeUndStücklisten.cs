/*
 * Imports documents, their line items and bills of materials from the rows of a WaWiDataSet into
 * the application's business objects, with one import method per table. Each method walks its
 * table row by row and opens a database transaction on the current user's connection for each row.
 * It builds and saves the objects, then commits, or writes the row's key and the error to its own
 * log file and rolls back. Every processed row is removed from the dataset whether it succeeded or
 * not, so a run that reaches the end leaves its table empty. ImportBelegpositionen attaches items
 * to documents it looks up by number, so those documents have to be in place before their items
 * are imported.
 */
using System;
using System.Windows.Forms;
using Fenvito.Globalization;
using Import.DataSetKlassen.WaWi;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Import.ImportFactorys.WaWi
{
	public partial class WaWiImport
	{

        #region Belege Importieren

        /// <summary>
        /// Creates one document per Belege row and returns the log file's name, Belege.log. Rows
        /// with no type or no first number fail and are logged. Type, numbers, dates, business
        /// partner, payment terms, payment method, gross/net mode and a delivery address are copied
        /// from the row, and the partner and payment-terms lookups may fail without failing the
        /// row. A failing row rolls back only its own transaction, so rows committed earlier stay
        /// in the database.
        /// </summary>
        public static string ImportBelege(WaWiDataSet wawiDS)
        {
            int anzahlGesamt, i;

            // Declared outside the loop, but beleg and anschrift are reset to null at the top of
            // each pass.
            BelegeModul.IBeleg  beleg;
            WindowsControlLibrary.Anschrift anschrift;
            BelegeModul.Lieferanschrift belegAnschrift;

            // Collects one line per failed row, written as key|message. DateiAbschließen finishes
            // it at the end, and its file name is what the method returns.
            Fehlerdatei log = new Fehlerdatei("Belege.log");

            // Captured once because rows are removed while the loop runs, and the progress text
            // needs the original total.
            anzahlGesamt = wawiDS.Belege.Rows.Count;
            i = 0;

            // Started before the loop and ended with EndCacheEvents after it, so the whole import
            // runs inside one caching span.
            FenvitoEvents.BeginCacheEvents();

            ProgressDialog3 pgd = new ProgressDialog3();
            pgd.SetMaximum(anzahlGesamt);
            pgd.Show();

            // The index is stepped back after each row is removed in finally, so every pass reads
            // row 0 and the loop ends when Rows.Count reaches zero. With three rows: row 0 is
            // processed and removed, tabelle goes to -1 and back to 0 with two rows left, and so
            // on until none remain.
            for (int tabelle = 0; tabelle < wawiDS.Belege.Rows.Count; tabelle++)
            {
                WaWiDataSet.BelegeRow datenzeile = (WaWiDataSet.BelegeRow) wawiDS.Belege.Rows[tabelle];

                // i still counts the rows already done, so the first row shows "0 von N" and the
                // last shows "N-1 von N".
                pgd.Text = "Belege erstellen: {0} von {1}".Translate(i, anzahlGesamt);
                pgd.Increment(1);
                // Select and Refresh force the dialog to repaint between rows, since this loop
                // keeps the UI thread busy.
                pgd.Select();
                pgd.Refresh();
                
                i++;
                beleg = null;
                anschrift = null;

                try
                {
                    // The transaction opens before validation, so every failure path, including
                    // the missing-key check, goes through the same Rollback in catch.
                    User.Current.Datenbankverbindung.BeginTransaction();
                    if (datenzeile.IsBelegtypNull() || datenzeile.IsBelegnummer1Null())
                    {
                        throw new ApplicationException("Sie müssen einen Belegtyp und eine Belegnummer angeben".Translate());
                    }

                    // A new address is created for every row even when the row has no address
                    // fields; it is saved and linked as the delivery address below.
                    anschrift = new WindowsControlLibrary.Anschrift(User.Current);

                    // Belegtyp holds an enum member's integer value as text: a row whose Belegtyp
                    // equals the decimal string of a member's value creates a document of that
                    // type. The comparison is on exact text, so leading zeros or spaces do not
                    // match, and a value that matches no branch falls through to
                    // Auftragsbestätigung.
                    if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Angebot).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Angebot);
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Auftragsbestätigung).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Auftragsbestätigung);
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Bestellung).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Bestellung);
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Bestellvorschlag).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Bestellvorschlag);
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Bestellvorschlag_mit_Bestellung).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Bestellvorschlag_mit_Bestellung);
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Bestellvorschlag_ohne_Bestellung).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Bestellvorschlag_ohne_Bestellung);
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Einkaufsrechnung).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Einkaufsrechnung);
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Einkaufsrechnung_mit_Bestellbezug).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Einkaufsrechnung_mit_Bestellbezug);
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Einkaufsrechnung_ohne_Bestellbezug).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Einkaufsrechnung_ohne_Bestellbezug);
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Kundenauftrag).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Kundenauftrag);
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Lieferung).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Lieferung);
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Lieferung_ohne_Rechnungsbezug).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Lieferung_ohne_Rechnungsbezug);   
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Lieferung_mit_Rechnungsbezug).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Lieferung_mit_Rechnungsbezug);
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Proforma_Rechnung).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Proforma_Rechnung);
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Rechnung).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Rechnung);
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Rechnung_mit_Auftragsbezug).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Rechnung_mit_Auftragsbezug);
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Rechnung_ohne_Auftragsbezug).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Rechnung_ohne_Auftragsbezug);
                    }
                    else if (datenzeile.Belegtyp.ToUpper() == ((int) BelegeModul.BelegTyp.Gutschrift).ToString().ToUpper())
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Gutschrift);
                    }
                    else
                    {
                        beleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegeModul.BelegTyp.Auftragsbestätigung);
                    }

                    // Edit mode is entered before any property is set, and the finally block
                    // leaves it again whether the row was saved or rolled back.
                    beleg.QueryEditmode();
                    beleg.BelegNummer = datenzeile.Belegnummer1.ToString();
                    if (!datenzeile.IsBelegnummer2Null())
                    {
                        beleg.BelegNummer2 = datenzeile.Belegnummer2;
                    }
                    // DateTime.MinValue is treated like null here and in the two due dates below,
                    // so the property is left as the document was created.
                    if (!datenzeile.IsBelegdatumNull() && datenzeile.Belegdatum != DateTime.MinValue)
                    {
                        beleg.BelegDatum = (WindowsControlLibrary.FenvitoDate) datenzeile.Belegdatum;
                    }
                    if (!datenzeile.IsFälligkeitsdatumNull() && datenzeile.Fälligkeitsdatum != DateTime.MinValue)
                    {
                        beleg.FälligkeitsDatum = (FenvitoDate) datenzeile.Fälligkeitsdatum;
                    }
                    if (!datenzeile.IsFälligkeitsdatum2Null() && datenzeile.Fälligkeitsdatum2 != DateTime.MinValue)
                    {
                        beleg.FälligkeitsDatum2 = (FenvitoDate) datenzeile.Fälligkeitsdatum2;
                    }
                    if (!datenzeile.IsKundennummerNull())
                    {
                        try
                        {
                            // The customer is loaded into the document's existing partner object
                            // and saved. If the number cannot be resolved or the save throws, the
                            // exception is dropped and the document is imported without that
                            // partner change.
                            beleg.Geschäftspartner.Load(KundenIDFinden(datenzeile.Kundennummer));
                            beleg.Geschäftspartner.QueryEditmode();
                            beleg.Geschäftspartner.Save();
                        }
                        catch (Exception)
                        {
                            
                        }
                        finally
                        {
                            // Leaves edit mode on whatever partner object is present, also after a
                            // failed lookup.
                            if (beleg.Geschäftspartner != null)
                            {
                                beleg.Geschäftspartner.LeaveEditmode();
                            }
                        }
                    }
                    if (!datenzeile.IsLieferantennummerNull())
                    {
                        try
                        {
                            // Unlike the customer branch, this assigns a new supplier object as
                            // the partner. When a row has both numbers, the supplier set here is
                            // the one the document keeps.
                            beleg.Geschäftspartner = new LieferantenModul.Lieferant( LieferantenIDFinden(datenzeile.Lieferantennummer));
                            beleg.Geschäftspartner.QueryEditmode();
                            beleg.Geschäftspartner.Save();
                        }
                        catch (Exception)
                        {
                            
                        }
                        finally
                        {
                            if (beleg.Geschäftspartner != null)
                            {
                                beleg.Geschäftspartner.LeaveEditmode();
                            }
                        }
                    }
                    if (!datenzeile.IsMatchcode_der_ZahlungsbedingungNull())
                    {
                        try
                        {
                            // Payment terms are looked up by matchcode. If construction throws,
                            // the assignment never happens and the document keeps its previous
                            // terms.
                            beleg.Zahlungsbedingung = new FiBuModul.Zahlungsbedingung(User.Current, datenzeile.Matchcode_der_Zahlungsbedingung);
                            beleg.Zahlungsbedingung.QueryEditmode();
                            beleg.Zahlungsbedingung.Save();
                        }
                        catch (Exception)
                        {
                            
                        }
                        finally
                        {
                            if (beleg.Zahlungsbedingung != null)
                            {
                                beleg.Zahlungsbedingung.LeaveEditmode();
                            }
                        }
                    }
                    if (!datenzeile.IsZahlungsartNull())
                    {
                        // Matched case-insensitively against each payment method's Bezeichnung.
                        // Text that matches none sets ZahlungsArt.Kein, while a null column leaves
                        // the document's value untouched.
                        if (datenzeile.Zahlungsart.ToUpper() == WindowsControlLibrary.ZahlungsArt.Auslandsüberweisung.Bezeichnung.ToUpper())
                        {
                            beleg.Zahlungsart = WindowsControlLibrary.ZahlungsArt.Auslandsüberweisung;
                        }
                        else if (datenzeile.Zahlungsart.ToUpper() == WindowsControlLibrary.ZahlungsArt.Lastschrift.Bezeichnung.ToUpper())
                        {
                            beleg.Zahlungsart = WindowsControlLibrary.ZahlungsArt.Lastschrift;
                        }
                        else if (datenzeile.Zahlungsart.ToUpper() == WindowsControlLibrary.ZahlungsArt.Scheck.Bezeichnung.ToUpper())
                        {   
                            beleg.Zahlungsart = WindowsControlLibrary.ZahlungsArt.Scheck;
                        }
                        else if (datenzeile.Zahlungsart.ToUpper() == WindowsControlLibrary.ZahlungsArt.Überweisung.Bezeichnung.ToUpper())
                        {
                            beleg.Zahlungsart = WindowsControlLibrary.ZahlungsArt.Überweisung;
                        }
                        else
                        {
                            beleg.Zahlungsart = ZahlungsArt.Kein;
                        }
                    }
                    if (!datenzeile.IsBrutto_oder_NettoNull())
                    {
                        // Unlike the payment method, unrecognised gross/net text leaves
                        // BruttoNetto unchanged.
                        if (datenzeile.Brutto_oder_Netto.ToUpper() == WindowsControlLibrary.BruttoNetto.Brutto.Bezeichnung.ToUpper())
                        {
                            beleg.BruttoNetto = WindowsControlLibrary.BruttoNetto.Brutto;
                        }
                        else if (datenzeile.Brutto_oder_Netto.ToUpper() == WindowsControlLibrary.BruttoNetto.Netto.Bezeichnung.ToUpper())
                        {
                            beleg.BruttoNetto = WindowsControlLibrary.BruttoNetto.Netto;
                        }
                    }
                    if (!datenzeile.IsStraßeNull())
                    {
                        anschrift.Straße = datenzeile.Straße;
                    }
                    if (!datenzeile.IsPostleitzahlNull())
                    {
                        anschrift.Plz = datenzeile.Postleitzahl;
                    }
                    if (!datenzeile.IsPostfachNull())
                    {
                        anschrift.Postfach = datenzeile.Postfach;
                    }
                    if (!datenzeile.IsOrtNull())
                    {
                        anschrift.Ort = datenzeile.Ort;
                    }
                    if (!datenzeile.IsBundeslandNull())
                    {
                        anschrift.Bundesland = datenzeile.Bundesland;
                    }
                    if (!datenzeile.IsLandNull())
                    {
                        anschrift.Land = datenzeile.Land;
                    }

                    // The address is saved first, then wrapped as the document's delivery address
                    // and saved, and only then is the document saved. All three happen inside the
                    // row's transaction, so a failure at any step rolls them all back.
                    anschrift.Save();

                    belegAnschrift = new BelegeModul.Lieferanschrift(beleg, anschrift);

                    belegAnschrift.Save();

                    beleg.Save();

                    // Reached only after every save succeeded, so a commit means the row is fully
                    // imported.
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception e)
                {
                    try
                    {
                        // Reading Belegnummer1 throws when the column is null, which is the
                        // missing-key case above, so the inner catch writes the fallback line
                        // instead.
                        log.Hinzufügen("Belegnummer: " + datenzeile.Belegnummer1.ToString() + "|" + e.Message);
                    }
                    catch (Exception)
                    {
                        log.Hinzufügen("Belegnummer nicht bekannt|" + e.Message);
                    }
                    User.Current.Datenbankverbindung.Rollback();
                    // continue still runs the finally block, so the failed row is removed from the
                    // table too.
                    continue;
                }
                finally
                {
                    if (beleg != null)
                    {
                        beleg.LeaveEditmode();
                    }

                    // Removing the handled row and stepping the index back keeps the loop at index
                    // 0, as described at the loop header.
                    wawiDS.Belege.Rows.RemoveAt(tabelle);
                    tabelle--;
                }
            }

            FenvitoEvents.EndCacheEvents(null);

            if (pgd != null)
            {                
                pgd.CloseDialog(false);
            }
			
            // Finishes the log file before its name is returned to the caller.
            log.DateiAbschließen();

            return "Belege.log";
        }
    
        #endregion

        #region Belegpositionen Importieren

        /// <summary>
        /// Adds one line item per row to an existing document found by Belegnummer, and books the
        /// stock for article items. Each row gets its own transaction; failed rows are logged to
        /// Belegposition.log and rolled back.
        /// </summary>
        public static string ImportBelegpositionen(WaWiDataSet wawiDS)
        {
            // Initialised here because the setup block below may be cut short by an
            // OutOfMemoryException.
            int anzahlGesamt = 0;
            int i = 0;
            ProgressDialog3 pgd = null;
            Fehlerdatei log = new Fehlerdatei("Belegposition.log");

            // An OutOfMemoryException while counting rows or opening the dialog is logged,
            // followed by a garbage collection and a message-pump pass, and the import then goes
            // on.
            try
            {
                anzahlGesamt = wawiDS.Belegpositionen.Rows.Count;

                FenvitoEvents.BeginCacheEvents();

                pgd = new ProgressDialog3();
                pgd.SetMaximum(anzahlGesamt);
                pgd.Show();

            }
            catch (OutOfMemoryException)
            {
                log.Hinzufügen("Am Anfang der ImportFactory|System OutofMemoryException");
                GC.Collect();
                Application.DoEvents();
            }


            // Same remove-and-step-back pattern as in ImportBelege: every pass handles row 0 until
            // the table is empty.
            for (int tabelle = 0; tabelle < wawiDS.Belegpositionen.Rows.Count; tabelle++)
            {
                // Declared inside the loop and set to null, so the catch and finally blocks see
                // only this row's objects.
                WaWiDataSet.BelegpositionenRow datenzeile = null;
                BelegeModul.IBeleg beleg = null;
                BelegeModul.IArtikelPosition artikelPos = null;
                BelegeModul.ITextPosition textPos = null;

                // Progress updates have their own OutOfMemoryException handler, so a failure here
                // is logged without skipping the row.
                try
                {
                    pgd.Text = "Belegposition erstellen: {0} von {1}".Translate(i, anzahlGesamt);
                    pgd.Increment(1);
                    pgd.Select();
                    (pgd).Refresh();
                    i++;
                }
                catch (OutOfMemoryException)
                {
                    log.Hinzufügen("Am Schleifenanfang in der ImportFactory|System OutofMemoryException");
                    GC.Collect();
                    Application.DoEvents();
                }

                try
                {
                    User.Current.Datenbankverbindung.BeginTransaction();
                    // The row is read inside the transaction's try, so a failing cast is logged
                    // and rolled back. datenzeile then stays null, and the log falls back to the
                    // unknown-number line.
                    datenzeile = (WaWiDataSet.BelegpositionenRow) wawiDS.Belegpositionen.Rows[tabelle];

                    if (datenzeile.IsBelegnummerNull())
                    {
                        throw new ApplicationException("Sie müssen eine Belegnummer angeben".Translate());
                    }

                    // BelegIDFinden resolves the row's document number, and the loaded document is
                    // put into edit mode before any item is added to it.
                    beleg = BelegeModul.Belege.BelegLaden(User.Current, BelegIDFinden(datenzeile.Belegnummer));
                    beleg.QueryEditmode();

                    // Uses the same numeric-text encoding as the document types. Textposition
                    // creates a text item, the other listed codes create an article item of that
                    // type, and anything else creates an Artikel item. Exactly one of artikelPos
                    // and textPos is set after this block, which the null checks below rely on.
                    if (datenzeile.Positionstyp.ToUpper() == ((int) BelegeModul.PositionsTyp.Artikel).ToString().ToUpper())
                    {
                        artikelPos = new BelegeModul.BasisArtikelPosition(beleg, BelegeModul.PositionsTyp.Artikel);
                    }
                    else if (datenzeile.Positionstyp.ToUpper() == ((int) BelegeModul.PositionsTyp.Artikelvariante).ToString().ToUpper())
                    {
                        artikelPos = new BelegeModul.BasisArtikelPosition(beleg, BelegeModul.PositionsTyp.Artikelvariante);
                    }
                    else if (datenzeile.Positionstyp.ToUpper() == ((int) BelegeModul.PositionsTyp.Leistung).ToString().ToUpper())
                    {
                        artikelPos = new BelegeModul.BasisArtikelPosition(beleg, BelegeModul.PositionsTyp.Leistung);
                    }
                    else if (datenzeile.Positionstyp.ToUpper() == ((int) BelegeModul.PositionsTyp.Textposition).ToString().ToUpper())
                    {
                        textPos = new BelegeModul.BestellungTextPosition(beleg);
                    }
                    else
                    {
                        artikelPos = new BelegeModul.BasisArtikelPosition(beleg, BelegeModul.PositionsTyp.Artikel);
                    }

                    if (!datenzeile.IsPositionsnummerNull())
                    {
                        if (artikelPos != null)
                        {
                            artikelPos.BelegPositionsNummer = datenzeile.Positionsnummer;
                        }
                        else if (textPos != null)
                        {
                            // Text items take the number as an int, so a non-numeric
                            // Positionsnummer throws FormatException and fails the whole row.
                            textPos.BelegPosition = Int32.Parse(datenzeile.Positionsnummer);
                        }
                    }
                    if (artikelPos != null && !datenzeile.IsArtikelnummerNull())
                    {
                        try
                        {
                            // The article is resolved by number, and its default variant is used.
                            // Only ApplicationException is caught, so a missing article is logged
                            // with a hint and the item is still saved without it; other exception
                            // types fail the row.
                            ArtikelModul.BasisArtikel basisArtikel = new ArtikelModul.BasisArtikel(User.Current, BasisartikelIDFinden(datenzeile.Artikelnummer));
                            artikelPos.Artikel = new ArtikelModul.Artikel(basisArtikel, basisArtikel.DefaultVariante.ID);
                        }
                        catch (ApplicationException exc)
                        {
                            log.Hinzufügen("Belegnummer: " + datenzeile.Belegnummer + "|" + exc.Message + "Bitte fügen Sie später den gewünschten Artikel manuell hinzu");
                        }
                    }
                    if (artikelPos != null && !datenzeile.IsMengeNull())
                    {
                        artikelPos.Menge = datenzeile.Menge;
                    }
                    if (artikelPos != null && !datenzeile.IsEinzelpreisNull())
                    {
                        artikelPos.EinzelPreis = datenzeile.Einzelpreis;
                    }
                    if (artikelPos != null && !datenzeile.IsEinheitNull())
                    {
                        artikelPos.Einheit = datenzeile.Einheit;
                    }
                    // Bezeichnung1 is the only column that goes to both kinds of item: the first
                    // description for articles and the description for text items.
                    if (!datenzeile.IsBezeichnung1Null())
                    {
                        if (artikelPos != null)
                        {
                            artikelPos.Bezeichnung1 = datenzeile.Bezeichnung1;
                        }
                        else if (textPos != null)
                        {
                            textPos.Bezeichnung = datenzeile.Bezeichnung1;
                        }
                    }
                    if (artikelPos != null && !datenzeile.IsBezeichnung2Null())
                    {
                        artikelPos.Bezeichnung2 = datenzeile.Bezeichnung2;
                    }
                    if (artikelPos != null && !datenzeile.IsRabattNull())
                    {
                        artikelPos.Rabatt = datenzeile.Rabatt;
                    }
                    if (artikelPos != null && !datenzeile.IsEinkaufspreisNull())
                    {
                        artikelPos.EKP = datenzeile.Einkaufspreis;
                    }
                    if (artikelPos != null && !datenzeile.IsSteuerschlüsselnummerNull())
                    {
                        // Not wrapped in its own try, so an unresolved tax key fails and rolls
                        // back the whole row, unlike the cost centre and cost unit below.
                        artikelPos.Steuerschlüssel = new FiBuModul.Steuerschlüssel(User.Current, SteuerschlüsselIDFinden(datenzeile.Steuerschlüsselnummer));
                    }
                    if (artikelPos != null && !datenzeile.IsKostenstellennummerNull())
                    {
                        try
                        {
                            // A cost-centre lookup that throws is ignored, and the item is saved
                            // without a cost centre.
                            artikelPos.Kostenstelle = new FiBuModul.Kostenstelle(User.Current, KostenstelleIDFinden(datenzeile.Kostenstellennummer, FiBuModul.KstKtrTyp.Kostenstelle));
                        }
                        catch (Exception)
                        {
                        
                        }
                    }
                    if (artikelPos != null && !datenzeile.IsKostenträgernummerNull())
                    {
                        try
                        {
                            // The cost unit is looked up among the cost units and held in the
                            // same type as a cost centre.
                            artikelPos.Kostenträger = new FiBuModul.Kostenstelle(User.Current, KostenstelleIDFinden(datenzeile.Kostenträgernummer, FiBuModul.KstKtrTyp.Kostenträger));
                        }
                        catch (Exception)
                        {
                        
                        }
                    }
                    if (artikelPos != null && !datenzeile.IsSkontierbarNull())
                    {
                        artikelPos.Skontierbar = datenzeile.Skontierbar;
                    }                    
                    if (textPos != null && !datenzeile.IsTextpositionstextNull())
                    {
                        textPos.Rtf = datenzeile.Textpositionstext;
                    }
                    if (artikelPos != null && !datenzeile.IsBestellnummerNull())
                    {
                        artikelPos.Bestellnummer = datenzeile.Bestellnummer;
                    }
                    if (artikelPos != null && !datenzeile.IsEKMengeNull())
                    {
                        artikelPos.PreisProMenge = datenzeile.EKMenge;
                    }
                    if (artikelPos != null && !datenzeile.IsFälligkeitsdatumNull() && artikelPos.FälligkeitsDatum != DateTime.MinValue)
                    {
                        artikelPos.FälligkeitsDatum = (FenvitoDate) datenzeile.Fälligkeitsdatum;
                    }
                    if (artikelPos != null && !datenzeile.IsKurztextNull())
                    {
                        artikelPos.KurzText = datenzeile.Kurztext;
                    }
                    if (artikelPos != null && !datenzeile.IsLangtextNull())
                    {
                        artikelPos.LangText = datenzeile.Langtext;
                    }
                    if (artikelPos != null && !datenzeile.IsMaximale_MengeNull())
                    {
                        artikelPos.MaxMenge = datenzeile.Maximale_Menge;
                    }
                    if (artikelPos != null && !datenzeile.IsNotizenNull())
                    {
                        artikelPos.Notizen = datenzeile.Notizen;
                    }
                    if (artikelPos != null && !datenzeile.IsEinheitumrechungsfaktorNull())
                    {
                        artikelPos.EinheitUmrechnungsFaktor = datenzeile.Einheitumrechungsfaktor;
                    }
                    if (artikelPos != null && !datenzeile.IsProjektnummerNull())
                    {
                        // The project lookup is not guarded, so an unknown project number fails
                        // the row.
                        artikelPos.Projekt = new ProjektModul.Projekt(ProjektIDFinden(datenzeile.Projektnummer));
                    }

                    // An article item is saved, books its stock with LagerBebuchen and then joins
                    // the document; a text item is saved and added without a stock booking. The
                    // document is saved last so it is persisted together with its new item.
                    if (artikelPos != null)
                    {
                        artikelPos.Save();
                        artikelPos.LagerBebuchen();
                        beleg.Positionen.Add(artikelPos);
                    }
                    else if (textPos != null)
                    {
                        textPos.Save();
                        beleg.Positionen.Add(textPos);
                    }

                    beleg.Save();
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception e)
                {
                    try
                    {
                        log.Hinzufügen("Belegnummer: " + datenzeile.Belegnummer + "|" + e.Message);
                    }
                    catch (Exception)
                    {
                        log.Hinzufügen("Belegnummer nicht bekannt|" + e.Message);
                    }
                    // Rolls back the row's transaction, and the finally block still removes the
                    // row and leaves edit mode on the document.
                    User.Current.Datenbankverbindung.Rollback();
                    continue;
                }
                finally
                {
                    if (beleg != null)
                    {
                        beleg.LeaveEditmode();
                    }
                    // Failed and successful rows alike are removed here.
                    wawiDS.Belegpositionen.Rows.RemoveAt(tabelle);
                    tabelle--;		
                }
            }

            FenvitoEvents.EndCacheEvents(null);

            if (pgd != null)
            {
                pgd.CloseDialog(false);
            }

            log.DateiAbschließen();
            return "Belegposition.log";
        }
        
        #endregion 
		
        #region Importiert Stücklisten


        /// <summary>
        /// Creates one bill of materials per Stücklisten row and returns the log file name,
        /// Stücklisten.log. Nummer is required; description, remark, creation date, sales tax key,
        /// cost centre, cost unit, purchase price and net value are copied when present. Unlike the
        /// document import, the cost-centre and cost-unit lookups are not guarded, so a failed
        /// lookup fails and rolls back the whole row.
        /// </summary>
        public static string ImportStücklisten(WaWiDataSet wawiDS)
        {
            Fehlerdatei log = new Fehlerdatei("Stücklisten.log");

            int anzahlGesamt = wawiDS.Stücklisten.Rows.Count;
            int i = 0;

            FenvitoEvents.BeginCacheEvents();

            ProgressDialog3 pgd = new ProgressDialog3();
            pgd.SetMaximum(anzahlGesamt);
            pgd.Show();
            

            for (int tabelle = 0; tabelle < wawiDS.Stücklisten.Rows.Count; tabelle++)
            {
                WaWiDataSet.StücklistenRow datenzeile = (WaWiDataSet.StücklistenRow) wawiDS.Stücklisten.Rows[tabelle];

                pgd.Text = "Stücklisten erstellen: {0} von {1}".Translate(i, anzahlGesamt);
                pgd.Increment(1);
                pgd.Select();
                pgd.Refresh();
                
                i++;

                StücklistenModul.Stückliste stückliste = null;

                try
                {
                    User.Current.Datenbankverbindung.BeginTransaction();
                    // The object is created on the current connection before the number check, so
                    // the finally block calls LeaveEditmode on it even for a row rejected for a
                    // missing number.
                    stückliste = new StücklistenModul.Stückliste(User.Current.Datenbankverbindung);
                    if (datenzeile.IsNummerNull())
                    {
                        throw new ApplicationException("Sie müssen eine Stücklistennummer angeben".Translate());
                    }

                    stückliste.SL_Nummer = datenzeile.Nummer;

                    if (!datenzeile.IsBezeichnungNull())
                    {
                        stückliste.SL_Bezeichnung = datenzeile.Bezeichnung;
                    }
                    if (!datenzeile.IsBemerkungNull())
                    {
                        stückliste.SL_Bemerkung = datenzeile.Bemerkung;
                    }
                    // This tests the new object's own date (today), not the imported one.
                    if (!datenzeile.IsAngelegt_amNull() && stückliste.SL_Datum != DateTime.MinValue)
                    {
                        stückliste.SL_Datum = datenzeile.Angelegt_am;
                    }
                    if (!datenzeile.IsSteuerschlüssel_VerkaufNull())
                    {
                        stückliste.SL_StSchl_VK = datenzeile.Steuerschlüssel_Verkauf;
                    }
                    if (!datenzeile.IsKostenstellennummerNull())
                    {
                        // KstKtrTyp selects whether the number is searched among cost centres or
                        // cost units, and both results are stored as plain IDs.
                        stückliste.SL_KostenstelleID = KostenstelleIDFinden(datenzeile.Kostenstellennummer, FiBuModul.KstKtrTyp.Kostenstelle);
                    }
                    if (!datenzeile.IsKostenträgernummerNull())
                    {
                        stückliste.SL_KostenträgerID = KostenstelleIDFinden(datenzeile.Kostenträgernummer, FiBuModul.KstKtrTyp.Kostenträger);
                    }
                    if (!datenzeile.IsEinkaufspreisNull())
                    {
                        stückliste.SL_EkPreis = datenzeile.Einkaufspreis;
                    }
                    if (!datenzeile.IsNettoNull())
                    {
                        stückliste.SL_Netto = datenzeile.Netto;
                    }

                    // Every imported bill of materials gets LangtextID 0; no long text is taken
                    // from the row.
                    stückliste.SL_LangtextID = 0;

                    stückliste.Save();
                    User.Current.Datenbankverbindung.Commit();

                }
                catch (Exception e)
                {
                    try
                    {
                        log.Hinzufügen("Stücklistennummer: " + datenzeile.Nummer + "|" + e.Message);
                    }
                    catch (Exception)
                    {
                        log.Hinzufügen("Stücklistennummer nicht bekannt|" + e.Message);
                    }
                    // Undoes this row's changes, then continue passes through finally, which
                    // removes the row.
                    User.Current.Datenbankverbindung.Rollback();

                    continue;
                }
                finally
                {
                    if (stückliste != null)
                    {
                        stückliste.LeaveEditmode();
                    }
                    // Removes the row whether it was committed or rolled back.
                    wawiDS.Stücklisten.Rows.RemoveAt(tabelle);
                    tabelle--;		
                }


            }


            // Ends the caching span begun before the loop, then the dialog is closed and the log
            // is finished.
            FenvitoEvents.EndCacheEvents(null);

            if (pgd != null)
            {
                pgd.CloseDialog(false);
            }

            log.DateiAbschließen();

            return "Stücklisten.log";
        }

        #endregion
    }
}
