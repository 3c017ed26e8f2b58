/*
 * Imports supplier catalog price lists and builds parts-list positions from imported rows.
 * GetStücklistenPosition turns one imported parts-list row plus a catalog article into a
 * StücklistenPosition, optionally caching it per catalog article in a Hashtable.
 * ImportKatalogartikelpreise walks the price-list rows, resolves up to three category columns and
 * an optional supplier to catalog articles, and for rows with a positive Stärke writes
 * single-sheet, half-pallet and pallet fixed prices as Rabatt records, one database transaction
 * per row. At the end, catalog articles that were seen but never priced have their current
 * discounts ended yesterday. The lookup helpers at the end map entered numbers to database IDs or
 * throw when nothing matches.
 */
using ArtikelModul;
using ArtikelModul.Rabatte;
using BelegeModul;
using GeschäftspartnerModul;
using Import.DataSetKlassen;
using Import.DataSetKlassen.WaWi;
using KundenModul;
using LieferantenkatalogModul;
using LieferantenModul;
using Logistik;
using ProjektModul;
using PersonalModul;
using StücklistenModul;
using Stammdaten;
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace Import.ImportFactorys.WaWi
{
    public partial class WaWiImport
    {
        /// <summary>
        /// Returns the cached position when ht already holds one for katalogartikel.ID, and does
        /// not apply this row's values to it. Otherwise it fills a new position from the linked
        /// Artikel or, without one, from the catalog entry itself, then overlays the row's unit,
        /// discount, cost objects and tax key. It stores the result in ht. A null ht turns caching
        /// off, so every call builds a new position.
        /// </summary>
        private static StücklistenPosition GetStücklistenPosition(WaWiDataSet.KatalogartikelStücklistenPositionenRow stückPosRow, Stückliste stückliste, Hashtable ht, Lieferantenkatalog katalogartikel)
        {
            StücklistenPosition vorhandenePosition;

            if (ht != null)
            {
                // The Hashtable indexer yields null for a missing key, so a miss falls through to
                // building a new position.
                vorhandenePosition = (StücklistenPosition)ht[katalogartikel.ID];
                if (vorhandenePosition != null) return vorhandenePosition;
            }

            StücklistenPosition pos = new StücklistenPosition(stückliste);
            pos.SetInitValues(false);
            // n ends as the highest Position already in the list and is only used when the row has
            // no Positionsnummer. For example, positions 10, 20 and 15 give n = 20 and a new
            // position of 21; an empty list gives 1.
            int n = 0;
            foreach (StücklistenPosition p in stückliste)
                if (p.Position > n)
                    n = p.Position;

            // Menge stays 0; the row's Menge is only read as a divisor for Gesamtpreis.
            pos.Menge = 0;
            if (!stückPosRow.IsPositionsnummerNull())
            {
                pos.Position = stückPosRow.Positionsnummer;
            }
            else
            {
                n++;
                pos.Position = n;
            }

            // Positionsart - Artikel/Dienstleistung
            if (katalogartikel.Artikel == null)
            {

                // Without a linked Artikel the position is free text, and ArtikelID holds the
                // catalog entry's ID rather than an article ID.
                pos.Art = PositionsTyp.Freitext;
                pos.ArtikelID = katalogartikel.ID;
                pos.Einheit = katalogartikel.Einheit;

                // Starts from the raw purchase price; row prices further down may replace it.
                pos.Einzelpreis = katalogartikel.Einkaufspreis;

                pos.Artikelnummer = katalogartikel.Bestellnummer;

                pos.EkPreis = katalogartikel.Einkaufspreis;
                pos.PreisProMenge = katalogartikel.PreisPro;
                pos.SerialChargenType = SerialChargenTypes.none;
                pos.ZeichnungsNummer = "";
                pos.ZeichnungsVersion = "";
                pos.ZeichnungsDatum = null;

                // The catalog name wins, and the row Bezeichnung is used only when Bezeichnung1 is
                // empty. If both are missing, Bezeichnung keeps its initial value.
                if (katalogartikel.Bezeichnung1 != "")
                    pos.Bezeichnung = katalogartikel.Bezeichnung1;
                else if (!stückPosRow.IsBezeichnungNull())
                    pos.Bezeichnung = stückPosRow.Bezeichnung;

                // The precedence here is the reverse of Bezeichnung: a non-null row Beschreibung
                // always overrides the catalog's Bezeichnung2.
                if (katalogartikel.Bezeichnung2 != "")
                    pos.Beschreibung = katalogartikel.Bezeichnung2;
                if (!stückPosRow.IsBeschreibungNull())
                    pos.Beschreibung = stückPosRow.Beschreibung;

                // Row labour minutes are used only when the catalog value is 0. Otherwise the
                // catalog value is taken, including 0 when the row has none.
                if (!stückPosRow.IsLohnminutenNull() && katalogartikel.Lohnminuten == 0)
                    pos.EzLohnminuten = stückPosRow.Lohnminuten;
                else
                    pos.EzLohnminuten = katalogartikel.Lohnminuten;

                // EkPreis is normalised by the factor and by the price unit, each only when
                // positive, which avoids dividing by zero. For example, Einkaufspreis 50 with
                // FaktorEkZuVK 2 and PreisPro 100 gives 50 / 2 / 100 = 0.25.
                pos.EkPreis = katalogartikel.Einkaufspreis;
                if (katalogartikel.FaktorEkZuVK > 0) pos.EkPreis /= katalogartikel.FaktorEkZuVK;
                if (katalogartikel.PreisPro > 0) pos.EkPreis /= katalogartikel.PreisPro;

                // The row's purchase price only fills in when the normalised catalog price came
                // out as 0.
                if (pos.EkPreis == 0 && !stückPosRow.IsEinkaufspreisNull() && stückPosRow.Einkaufspreis != 0)
                    pos.EkPreis = stückPosRow.Einkaufspreis;

                // In this branch a non-zero row Einzelpreis always wins. Failing that, a non-zero
                // Gesamtpreis is divided by Menge, falling back to 1 when Menge is null or not
                // positive. For example, Gesamtpreis 120 with Menge 4 gives 30, and with Menge 0
                // it gives 120.
                if (!stückPosRow.IsEinzelpreisNull() && stückPosRow.Einzelpreis != 0)
                    pos.Einzelpreis = stückPosRow.Einzelpreis;
                else if (!stückPosRow.IsGesamtpreisNull() && stückPosRow.Gesamtpreis != 0)
                {
                    pos.Einzelpreis = stückPosRow.Gesamtpreis / (!stückPosRow.IsMengeNull() && stückPosRow.Menge > 0 ? stückPosRow.Menge : 1);
                }

                // A non-zero row unit price is finally applied.
                if (!stückPosRow.IsEinzelpreisNull() && stückPosRow.Einzelpreis != 0)
                {
                    pos.Einzelpreis = stückPosRow.Einzelpreis;

                }
            }
            else
            {
                // With a linked Artikel the position references the article, and its unit comes
                // from the base article's sales unit.
                pos.Art = PositionsTyp.Artikel;
                pos.ArtikelID = katalogartikel.Artikel.ID;

                pos.Einheit = katalogartikel.Artikel.BasisArtikel.VKEinheit;

                // The unit price is read from the article's price list selected by the parts
                // list's SL_PreislisteID; the row's prices only fill in when this yields 0.
                pos.Einzelpreis = katalogartikel.Artikel.PreisListe[stückliste.SL_PreislisteID];

                pos.Artikelnummer = katalogartikel.Artikel.Artikelnummer;

                pos.EkPreis = katalogartikel.Artikel.EKP;
                // Unlike the catalog branch, PreisProMenge is fixed to 1 here, and the drawing
                // data comes from the base article instead of being blanked.
                pos.PreisProMenge = 1;
                pos.SerialChargenType = SerialChargenTypes.none;
                pos.ZeichnungsNummer = katalogartikel.Artikel.BasisArtikel.Zeichnungsnummer;
                pos.ZeichnungsVersion = katalogartikel.Artikel.BasisArtikel.Version;
                pos.ZeichnungsDatum = katalogartikel.Artikel.BasisArtikel.VersionVon;

                // Same precedence as the catalog branch: the article's name first, and the row
                // name only when the article's name is empty.
                if (katalogartikel.Artikel.Bezeichnung != "")
                    pos.Bezeichnung = katalogartikel.Artikel.Bezeichnung;
                else if (!stückPosRow.IsBezeichnungNull())
                    pos.Bezeichnung = stückPosRow.Bezeichnung;

                if (katalogartikel.Artikel.Beschreibung != "")
                    pos.Beschreibung = katalogartikel.Artikel.Beschreibung;
                if (!stückPosRow.IsBeschreibungNull())
                    pos.Beschreibung = stückPosRow.Beschreibung;

                // The row's labour minutes apply only when the base article has 0.
                if (!stückPosRow.IsLohnminutenNull() && katalogartikel.Artikel.BasisArtikel.Lohnminuten == 0)
                    pos.EzLohnminuten = stückPosRow.Lohnminuten;
                else
                    pos.EzLohnminuten = katalogartikel.Artikel.BasisArtikel.Lohnminuten;

                if (pos.EkPreis == 0 && !stückPosRow.IsEinkaufspreisNull() && stückPosRow.Einkaufspreis != 0)
                    pos.EkPreis = stückPosRow.Einkaufspreis;
                // Unlike the catalog branch, row prices here only replace a zero price-list value
                // and never override a non-zero one.
                if (pos.Einzelpreis == 0)
                {
                    if (!stückPosRow.IsEinzelpreisNull() && stückPosRow.Einzelpreis != 0)
                        pos.Einzelpreis = stückPosRow.Einzelpreis;
                    else if (!stückPosRow.IsGesamtpreisNull() && stückPosRow.Gesamtpreis != 0)
                    {
                        pos.Einzelpreis = stückPosRow.Gesamtpreis / (!stückPosRow.IsMengeNull() && stückPosRow.Menge > 0 ? stückPosRow.Menge : 1);
                    }
                }
            }


            pos.DSZ = 0;
            // Beschreibung2 from the row goes into the rich-text field, separate from
            // Beschreibung.
            if (!stückPosRow.IsBeschreibung2Null())
                pos.RichText = stückPosRow.Beschreibung2;

            // This is the last fallback, so a position with only a purchase price still gets a
            // unit price. For example, catalog Einkaufspreis 0 and row Einkaufspreis 12 with no
            // row unit or total price give EkPreis 12 and Einzelpreis 12.
            if (pos.Einzelpreis == 0)
                pos.Einzelpreis = pos.EkPreis;

            // Einheit in Stückliste übernehmen
            if (!stückPosRow.IsEinheitNull())
                pos.Einheit = stückPosRow.Einheit;
            // Rabatt in Stückliste übernehmen
            if (!stückPosRow.IsRabattNull())
                pos.Rabatt = stückPosRow.Rabatt;

            // Any exception from the cost-centre lookup is discarded. KostenstelleID then keeps
            // its prior value, and the position is still returned.
            try
            {
                // KostenstellenID ermitteln
                if (!stückPosRow.IsKostenstellennummerNull())
                    pos.KostenstelleID = KostenstelleIDFinden(stückPosRow.Kostenstellennummer, FiBuModul.KstKtrTyp.Kostenstelle);
            }
            catch (Exception)
            {
            }
            // Same lookup method, with the cost-unit type; failures are discarded in the same way.
            try
            {
                // KostenträgerID ermitteln
                if (!stückPosRow.IsKostenträgernummerNull())
                    pos.KostentraegerID = KostenstelleIDFinden(stückPosRow.Kostenträgernummer, FiBuModul.KstKtrTyp.Kostenträger);
            }
            catch (Exception)
            {
            }

            // A tax key present in the row overrides whatever the position was initialised with.
            if (!stückPosRow.IsSteuerschlüssel_VerkaufNull())
                pos.StSchl_VK = stückPosRow.Steuerschlüssel_Verkauf;

            // The position is cached under the catalog ID, so later rows for the same catalog
            // article get this same instance back.
            if (ht != null)
                ht.Add(katalogartikel.ID, pos);

            return pos;
        }

        /// <summary>
        /// Processes all Katalogartikelpreise rows and returns the log name, which is also the name
        /// passed to the Fehlerdatei. Per-row database failures are logged and rolled back, and the
        /// loop continues with the next row. Exceptions outside those catches propagate after the
        /// finally block has closed the dialog, ended cache events, finished the log and reset the
        /// article cache flag.
        /// </summary>
        public static string ImportKatalogartikelpreise(WaWiDataSet wawiDS)
        {
            // Article data caching is on for the whole import and is switched off again in
            // finally.
            ArtikelModul.Artikel.CacheDataFromDB = true;

            // katalogArtikelDaten collects every catalog article reached through a category slot
            // in a priced row. katalogArtikelImportiert holds those that received at least one
            // tier price. Their difference is what gets closed out after the loop.
            SortedList<int, Lieferantenkatalog> katalogArtikelDaten = new SortedList<int, Lieferantenkatalog>();
            SortedList<int, int> katalogArtikelImportiert = new SortedList<int, int>();
            // These are declared before the try so that finally only cleans up what was actually
            // created or started.
            Fehlerdatei ErrorFile = null;
            ProgressDialog3 progressDialog = null;
            bool cacheEventsBegonnen = false;

            try
            {

                ErrorFile = new Fehlerdatei("Katalogartikelpreiselog");

                // The flag is set right after BeginCacheEvents, so EndCacheEvents runs only when
                // the begin call succeeded.
                WindowsControlLibrary.FenvitoEvents.BeginCacheEvents();
                cacheEventsBegonnen = true;

                progressDialog = new ProgressDialog3();

                // The maximum equals the row count, and each row increments the dialog by one.
                progressDialog.SetMaximum(wawiDS.Katalogartikelpreise.Rows.Count);
                progressDialog.Show();

                int iZeile = 0;

                // Taken once from the database connection, so every date stamp in this run uses
                // the same day.
                DateTime now = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
                // The three slots start with empty category lists and no supplier. They persist
                // across rows, so a row without a category in a slot reuses the catalog articles
                // from the last row that set it.
                List<int> Row1 = new List<int>();
                ArtikelAusKategorien artkat1 = new ArtikelAusKategorien(Row1, null,ErrorFile);
                List<int> Row2 = new List<int>();
                ArtikelAusKategorien artkat2 = new ArtikelAusKategorien(Row2, null, ErrorFile);
                List<int> Row3 = new List<int>();
                ArtikelAusKategorien artkat3 = new ArtikelAusKategorien(Row3, null, ErrorFile);
                Lieferant lf = null;
                // After the per-row update, anyKategorieDefinedLastRow holds whether the current
                // row has a positive Stärke, and the previous row's value is kept in
                // lastrowHadStaerke. anyKategorieDefinedCurrentRow stays true once any row had
                // categories, until a reset.
                bool anyKategorieDefinedLastRow = false;
                bool anyKategorieDefinedCurrentRow = false;

                for (int i = 0; i < wawiDS.Katalogartikelpreise.Rows.Count; i++)
                {
                    // iZeile is the 1-based row number used in progress text and log messages.
                    iZeile++;
                    WaWiDataSet.KatalogartikelpreiseRow row = (WaWiDataSet.KatalogartikelpreiseRow)(wawiDS.Katalogartikelpreise.Rows[i]);

                    // The placeholders are filled with the current row number and the total row
                    // count.
                    progressDialog.Text = Fenvito.Globalization.Sprachtools.Translate("Katalogartikelpreisliste Zeile {0} von {1}", iZeile, wawiDS.Katalogartikelpreise.Rows.Count);
                    progressDialog.Increment(1);
                    // Select and Refresh make the dialog redraw on every row.
                    progressDialog.Select();
                    progressDialog.Refresh();

                    #region -- Lieferanten und Katalogartikel --

                    // This is filled by TryParse in the supplier check and stays 0 when parsing
                    // fails.
                    int lieferantenNummer = 0;

                    // This becomes true when any category column is a purchase category or
                    // resolves to at least one ID; only then is a supplier looked up.
                    bool countThis = false;


                    // These are fresh empty lists per row. An empty list means the matching slot
                    // is not rebuilt for this row.
                    List<int> kategorie1 = new List<int>();

                    List<int> kategorie2 = new List<int>();

                    List<int> kategorie3 = new List<int>();

                    bool lastrowHadStaerke = anyKategorieDefinedLastRow;
                    anyKategorieDefinedLastRow = !row.IsStärkeNull() && Parse(row.Stärke) > 0;

                    // When a row without a positive Stärke follows one with it, all slots are
                    // cleared and the sticky category flag is reset. For example, in the rows A
                    // (categories), B (Stärke 18), C (Stärke 25), D (no Stärke), rows B and C are
                    // priced with A's articles, and at D the slots start empty before D's
                    // categories are read.
                    if(lastrowHadStaerke && !anyKategorieDefinedLastRow)
                    {
                        artkat1 = new ArtikelAusKategorien(kategorie1, null, ErrorFile);
                        artkat2 = new ArtikelAusKategorien(kategorie2, null, ErrorFile);
                        artkat3 = new ArtikelAusKategorien(kategorie3, null, ErrorFile);
                        anyKategorieDefinedCurrentRow = false;
                    }

                    if (!row.IsKategorie1Null())
                    {

                        // A column starting with "Einkauf\" counts as a category import even when
                        // the lookup finds nothing, and that case is logged as not found. A column
                        // that resolves to IDs counts without the prefix.
                        bool catImport1 = row.Kategorie1.StartsWith("Einkauf\\");
                        // Resolves the category text to a list of IDs; an empty list means no
                        // match.
                        kategorie1 = Kategorie.GetListeIDs(row.Kategorie1);
                        catImport1 = catImport1 || kategorie1.Count > 0;
                        if (catImport1 && kategorie1.Count == 0)
                        {
                            ErrorFile.Hinzufügen(
                                "Preisliste Meldung: Kategorie " + row.Kategorie1 + " nicht gefunden.");
                        }
                        countThis = countThis || catImport1;
                    }

                    if (!row.IsKategorie2Null())
                    {
                        // Same handling for the second category column.
                        bool catImport2 = row.Kategorie2.StartsWith("Einkauf\\");
                        kategorie2 = Kategorie.GetListeIDs(row.Kategorie2);
                        catImport2 = catImport2 || kategorie2.Count > 0;
                        if (catImport2 && kategorie2.Count == 0)
                        {
                            ErrorFile.Hinzufügen(
                                "Preisliste Meldung: Kategorie " + row.Kategorie2 + " nicht gefunden.");
                        }
                        countThis = countThis || catImport2;
                    }

                    if (!row.IsKategorie3Null())
                    {
                        // Same handling for the third category column.
                        bool catImport3 = row.Kategorie3.StartsWith("Einkauf\\");
                        kategorie3 = Kategorie.GetListeIDs(row.Kategorie3);
                        catImport3 = catImport3 || kategorie3.Count > 0;
                        if (catImport3 && kategorie3.Count == 0)
                        {
                            ErrorFile.Hinzufügen(
                                "Preisliste Meldung: Kategorie " + row.Kategorie3 + " nicht gefunden.");
                        }
                        countThis = countThis || catImport3;
                    }

                    if (kategorie1.Count + kategorie2.Count + kategorie3.Count > 0)
                    {
                        countThis = true;
                    }


                    // The flag stays true once any row since the last reset named a category, so
                    // later thickness-only rows are still priced.
                    anyKategorieDefinedCurrentRow = anyKategorieDefinedCurrentRow || countThis;

                    // A supplier is looked up only when the row counts and its trimmed number
                    // parses to a positive integer. For example, " 123 " gives 123, while "0" or
                    // non-numeric text leaves lf null.
                    if (!row.IsLieferantenNummerNull() && countThis != false
                        && int.TryParse(row.LieferantenNummer.Trim(), out lieferantenNummer) && lieferantenNummer > 0)
                    {
                        // Lieferant der Zeile bestimmen

                        // anderen Lieferanten - neue Katalogartikel
                        if (lf == null || lieferantenNummer != lf.Nummer)
                        {
                            // Any exception during the query or the Lieferant construction leaves
                            // lf null, so the slots are then built with a null supplier, as for
                            // rows without a supplier number.
                            try
                            {
                                // kundenid 1 and 2 are excluded from the supplier lookup; if no
                                // row matches, lf becomes null.
                                using (IDataReaderEx rf = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
                                    "SELECT kundenid FROM kunden WHERE kundenid > 2 AND nummer = " + lieferantenNummer))
                                {
                                    // Only the first matching row of the result is used.
                                    if (rf.Read())
                                        lf = new Lieferant(rf.GetInt32("kundenid"));
                                    else
                                        lf = null;
                                }
                            }
                            catch
                            {
                                lf = null;
                            }
                        }
                    }
                    else
                    {
                        // Rows without categories or without a valid number clear lf, so the next
                        // supplier row queries again even for the same number.
                        lf = null;
                    }

                    // A slot is rebuilt only when this row resolved IDs for it, using the current
                    // lf. An empty result is logged but still replaces the slot.
                    if (kategorie1.Count > 0)
                    {
                        artkat1 = new ArtikelAusKategorien(kategorie1, lf, ErrorFile);
                        if (kategorie1.Count > 0 && artkat1.KatalogArtikelListe.Count == 0)
                        {
                            ErrorFile.Hinzufügen(
                                "Preisliste Meldung: Keine Katalogartikel zu Kategorie " + row.Kategorie1 + " gefunden.");
                        }
                    }

                    if (kategorie2.Count > 0)
                    {
                        artkat2 = new ArtikelAusKategorien(kategorie2, lf, ErrorFile);
                        if (kategorie2.Count > 0 && artkat2.KatalogArtikelListe.Count == 0)
                        {
                            ErrorFile.Hinzufügen(
                                "Preisliste Meldung: Keine Katalogartikel zu Kategorie " + row.Kategorie2 + " gefunden.");
                        }
                    }

                    if (kategorie3.Count > 0)
                    {
                        artkat3 = new ArtikelAusKategorien(kategorie3, lf, ErrorFile);
                        if (kategorie3.Count > 0 && artkat3.KatalogArtikelListe.Count == 0)
                        {
                            ErrorFile.Hinzufügen(
                                "Preisliste Meldung: Keine Katalogartikel zu Kategorie " + row.Kategorie3 + " gefunden.");
                        }
                    }

                    #endregion

                    // Only rows with a positive Stärke write prices. Such a row is skipped with a
                    // log entry when no category has been seen since the last reset.
                    if (anyKategorieDefinedLastRow)
                    {
                        if (!anyKategorieDefinedCurrentRow)
                        {
                            ErrorFile.Hinzufügen(
                                "Preisliste Meldung: Preise ohne Kategorie wurden nicht importiert, Zeile " +
                                iZeile);
                            continue;
                        }

                        // All writes for one row share a transaction. Any exception logs its
                        // message and rolls back the whole row, so none of its three slots keeps
                        // partial prices.
                        try
                        {
                            Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

                            // p selects the price column set and the catalog list of slot 1, 2 or
                            // 3.
                            for (int p = 1; p <= 3; p++)
                            {

                                // Missing columns become 0 via these checks, and a zero tier price
                                // means that tier is neither updated nor created.
                                decimal eineinzeln = 0;
                                decimal halbePalette = 0; decimal halbePaletteBis = 0;
                                decimal palette = 0; decimal paletteBis = 0;
                                List<Lieferantenkatalog> artkatListe = null;

                                switch (p)
                                {
                                    case 1:
                                        eineinzeln = row.IsKostenProEinzelplatte1Null() ? 0 : Parse(row.KostenProEinzelplatte1);
                                        halbePalette = row.IsKostenProHalbePalette1Null() ? 0 : Parse(row.KostenProHalbePalette1);
                                        halbePaletteBis = row.IsKostenProHalbePalette1BisNull() ? 0 : Parse(row.KostenProHalbePalette1Bis);
                                        palette = row.IsKostenProPalette1Null() ? 0 : Parse(row.KostenProPalette1);
                                        paletteBis = row.IsKostenProPalette1BisNull() ? 0 : Parse(row.KostenProPalette1Bis);
                                        artkatListe = artkat1.KatalogArtikelListe;
                                        break;
                                    case 2:
                                        eineinzeln = row.IsKostenProEinzelplatte2Null() ? 0 : Parse(row.KostenProEinzelplatte2);
                                        halbePalette = row.IsKostenProHalbePalette2Null() ? 0 : Parse(row.KostenProHalbePalette2);
                                        halbePaletteBis = row.IsKostenProHalbePalette2BisNull() ? 0 : Parse(row.KostenProHalbePalette2Bis);
                                        palette = row.IsKostenProPalette2Null() ? 0 : Parse(row.KostenProPalette2);
                                        paletteBis = row.IsKostenProPalette2BisNull() ? 0 : Parse(row.KostenProPalette2Bis);
                                        artkatListe = artkat2.KatalogArtikelListe;
                                        break;
                                    case 3:
                                        eineinzeln = row.IsKostenProEinzelplatte3Null() ? 0 : Parse(row.KostenProEinzelplatte3);
                                        halbePalette = row.IsKostenProHalbePalette3Null() ? 0 : Parse(row.KostenProHalbePalette3);
                                        halbePaletteBis = row.IsKostenProHalbePalette3BisNull() ? 0 : Parse(row.KostenProHalbePalette3Bis);
                                        palette = row.IsKostenProPalette3Null() ? 0 : Parse(row.KostenProPalette3);
                                        paletteBis = row.IsKostenProPalette3BisNull() ? 0 : Parse(row.KostenProPalette3Bis);
                                        artkatListe = artkat3.KatalogArtikelListe;
                                        break;
                                }

                                // Every article in the slot is recorded before filtering. Articles
                                // that fail the thickness match or get no price therefore end up
                                // in the close-out pass.
                                foreach (Lieferantenkatalog article in artkatListe)
                                {
                                    if (!katalogArtikelDaten.ContainsKey(article.ID))
                                    {
                                        katalogArtikelDaten.Add(article.ID, article);
                                    }
                                }

                                foreach (Lieferantenkatalog article in artkatListe)
                                {


                                    // Requires a linked Artikel with ID above 1, at least one
                                    // positive tier price, and a thickness match. For Stärke "18",
                                    // the name must contain " 18mm" or " 18 mm", or Höhe must be a
                                    // length identical to 18 millimetres. The name test uses the
                                    // raw Stärke text, while the Höhe test uses the parsed number.
                                    if (
                                        article.Artikel != null && article.Artikel.ID > 1 &&
                                        (eineinzeln > 0 || palette > 0 || halbePalette > 0)
                                        &&
                                        (
                                            (article.ArtikelBezeichnung.Contains(" " + row.Stärke + "mm")) ||
                                            (article.ArtikelBezeichnung.Contains(" " + row.Stärke + " mm")) ||
                                            (article.Artikel.Höhe != null && article.Artikel.Höhe.AktEinheit != null &&
                                             article.Artikel.Höhe.AktEinheit.Kategorie == EinheitKategorie.Weg
                                             && article.Artikel.Höhe.IsIdentical(
                                                 new WertEinheit(Parse(row.Stärke),
                                                                 Einheiten.GetEinheitByID(
                                                                     (int) EinheitenKonstanten.Millimeter))))
                                        ))
                                    {
                                        // Loads the article's existing purchase tier prices, which
                                        // are then matched against the three tiers.
                                        RabattCollection discounts = RabattCollection.EinkaufKatalogartikelStaffelpreiseQuickLoad(article);

                                        // bestePreis is the highest of the three tier prices and
                                        // is written to the catalog master. For example, 12.50,
                                        // 11.00 and 10.00 store 12.50.
                                        decimal bestePreis = Math.Max(eineinzeln, Math.Max(halbePalette, palette));
                                        if (bestePreis > 0)
                                        {
                                            Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(
                                                "UPDATE lieferantenartikelstamm SET fpPreis='" +
                                                DbTools.ValueToDBValue(bestePreis) +
                                                "' WHERE LieferantenArtikelstammID=" + article.ID);
                                        }

                                        // These flags record which tiers matched an existing
                                        // record; any positive tier left unmatched gets a new
                                        // record after the loop.
                                        bool setEineinzeln = false;
                                        bool setHalbePalette = false;
                                        bool setPalette = false;
                                        foreach (Rabatt d in discounts.Rabatte)
                                        {
                                            // The tiers are checked in order. The single price
                                            // matches an AbMenge record at quantity 0 or a
                                            // BisMenge record at halbePaletteBis, and is stored as
                                            // BisMenge. The half pallet matches AbMenge at
                                            // halbePaletteBis, and the pallet matches AbMenge at
                                            // paletteBis. A record fitting several tiers is taken
                                            // by the first branch.
                                            if (eineinzeln > 0 &&
                                                ((d.RabattTyp == RabattTyp.FestpreisAbMenge && d.Menge == 0) ||
                                                 (d.RabattTyp == RabattTyp.FestpreisBisMenge && d.Menge == halbePaletteBis)))
                                            {
                                                // All six price-list slots receive the same tier
                                                // price.
                                                for (int l = 0; l < 6; l++)
                                                {
                                                    d.Preisliste[l] = eineinzeln;
                                                }
                                                // A matched record becomes valid from today with no
                                                // end date.
                                                d.DateBis = null;
                                                d.DateVon = new FenvitoDate(now);
                                                d.RabattTyp = RabattTyp.FestpreisBisMenge; // neu 4.07
                                                setEineinzeln = true;
                                            }
                                            else if (halbePalette > 0 && d.RabattTyp == RabattTyp.FestpreisAbMenge && d.Menge == halbePaletteBis)
                                            {
                                                for (int l = 0; l < 6; l++)
                                                {
                                                    d.Preisliste[l] = halbePalette;
                                                }
                                                d.DateBis = null;
                                                d.DateVon = new FenvitoDate(now);
                                                setHalbePalette = true;
                                            }
                                            else if (palette > 0 && d.RabattTyp == RabattTyp.FestpreisAbMenge && d.Menge == paletteBis)
                                            {
                                                for (int l = 0; l < 6; l++)
                                                {
                                                    d.Preisliste[l] = palette;
                                                }
                                                d.DateBis = null;
                                                d.DateVon = new FenvitoDate(now);
                                                setPalette = true;
                                            }
                                            else
                                            {
                                                // Records matching no tier are ended yesterday, and
                                                // a start date of today or later is moved to
                                                // yesterday as well. For example, with today the
                                                // 10th, a start of the 12th becomes the 9th, and the
                                                // end becomes the 9th.
                                                if (d.DateVon != null && d.DateVon.Date >= now.Date)
                                                {
                                                    // daten von muss vor bis sein
                                                    d.DateVon = new FenvitoDate(now.AddDays(-1));
                                                }
                                                d.DateBis = new FenvitoDate(now.AddDays(-1));
                                            }

                                            // Every record, matched or ended, is re-linked to the
                                            // article's supplier, catalog entry and Artikel before
                                            // it is saved.
                                            d.LieferantID = article.LieferantenID;
                                            d.Katalogartikel = article;
                                            d.Artikel = article.Artikel;
                                            d.ImportSave();
                                        }


                                        // A new single-sheet record is created as AbMenge from
                                        // quantity 0, which the first matching branch recognises
                                        // on a later import.
                                        if (eineinzeln > 0 && !setEineinzeln)
                                        {

                                            Rabatt rs = new Rabatt(discounts);
                                            rs.Katalogartikel = article;
                                            rs.Artikel = article.Artikel;
                                            rs.LieferantID = article.LieferantenID;
                                            rs.Menge = 0;
                                            for (int l = 0; l < 6; l++)
                                            {
                                                rs.Preisliste[l] = eineinzeln;
                                            }
                                            rs.DateBis = null;
                                            rs.DateVon = new FenvitoDate(now);
                                            rs.RabattTyp = RabattTyp.FestpreisAbMenge;
                                            rs.Katalogartikel = article;
                                            rs.ImportSave();
                                            setEineinzeln = true;
                                        }

                                        // A new half-pallet record starts at halbePaletteBis; for
                                        // example, halbePaletteBis 20 gives a fixed price from
                                        // quantity 20.
                                        if (halbePalette > 0 && !setHalbePalette)
                                        {
                                            Rabatt rsp = new Rabatt(discounts);
                                            rsp.Katalogartikel = article;
                                            rsp.Artikel = article.Artikel;
                                            rsp.LieferantID = article.LieferantenID;
                                            rsp.Menge = halbePaletteBis;
                                            for (int l = 0; l < 6; l++)
                                            {
                                                rsp.Preisliste[l] = halbePalette;
                                            }
                                            rsp.DateBis = null;
                                            rsp.DateVon = new FenvitoDate(now);
                                            rsp.RabattTyp = RabattTyp.FestpreisAbMenge;
                                            rsp.ImportSave();
                                            setHalbePalette = true;
                                        }

                                        // A new pallet record starts at paletteBis with the pallet
                                        // price.
                                        if (palette > 0 && !setPalette)
                                        {

                                            Rabatt rp = new Rabatt(discounts);
                                            rp.Katalogartikel = article;
                                            rp.Artikel = article.Artikel;
                                            rp.LieferantID = article.LieferantenID;
                                            rp.Menge = paletteBis;
                                            for (int l = 0; l < 6; l++)
                                            {
                                                rp.Preisliste[l] = palette;
                                            }
                                            rp.DateBis = null;
                                            rp.DateVon = new FenvitoDate(now);
                                            rp.RabattTyp = RabattTyp.FestpreisAbMenge;
                                            rp.ImportSave();
                                            setPalette = true;
                                        }

                                        // Marks the article as priced, so the close-out pass
                                        // leaves its discounts alone.
                                        if (setEineinzeln || setHalbePalette || setPalette)
                                        {
                                            if (!katalogArtikelImportiert.ContainsKey(article.ID))
                                            {
                                                katalogArtikelImportiert.Add(article.ID, article.ID);
                                            }
                                        }

                                        // ID dieser Variante steht nun mit Höhe in mm eindeutig fest, bei Geweben eventuell restliche Merkmale angeben
                                        Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(
                                            "UPDATE varianten SET fpHoehe='" + DbTools.ValueToDBValue(Parse(row.Stärke)) + "',fpHoeheWE=" + ((int)(EinheitenKonstanten.Millimeter)) + " WHERE variantenID=" + (article.VariantenID) + " AND fpHoeheWE IS NULL");

                                    }

                                }
                            }

                            // Commits after all three slots of the row have been written.
                            Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                        }
                        catch (Exception ex)
                        {
                            ErrorFile.Hinzufügen("Preisliste Meldung: " + ex.Message);
                            Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                        }

                    }
                }

                // ggf neue Importe der vorhandenen Katalogartikel schließen
                foreach (KeyValuePair<int, Lieferantenkatalog> art in katalogArtikelDaten)
                {
                    // Catalog articles reached in this run but never priced have every discount
                    // still open today ended yesterday. Exceptions are logged per article, and the
                    // loop moves on to the next one.
                    if (!katalogArtikelImportiert.ContainsKey(art.Key))
                    {
                        // Rabatt für heute sperren
                        try
                        {
                            RabattCollection discounts = RabattCollection.EinkaufKatalogartikelStaffelpreiseQuickLoad(art.Value);
                            foreach (Rabatt d in discounts.Rabatte)
                            {
                                // Records already ended before today are left unchanged. A null
                                // end date counts as open.
                                if(d.DateBis == null || d.DateBis.Date >= now.Date)
                                {
                                    d.DateBis = new FenvitoDate(now.AddDays(-1));
                                    // Keeps the start date no later than the new end date. For
                                    // example, with today the 10th, a start of the 11th becomes
                                    // the 9th.
                                    if (d.DateVon != null && d.DateVon.Date > d.DateBis.Date)
                                    {
                                        // daten von muss vor bis sein
                                        d.DateVon = new FenvitoDate(now.AddDays(-1));
                                    }
                                    d.LieferantID = art.Value.LieferantenID;
                                    d.Katalogartikel = art.Value;
                                    d.Artikel = art.Value.Artikel;
                                    d.ImportSave();
                                }
                                
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorFile.Hinzufügen("Preisliste Meldung: " + ex.Message);
                            Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                        }
                    }
                }

                // Returned only when the whole run completes; the caller receives the name of the
                // log file that was written.
                return "Katalogartikelpreiselog";
            }
            finally
            {
                // Runs on success and on exceptions alike, each step guarded by whether its
                // resource was created or started.
                if (progressDialog != null) progressDialog.CloseDialog(false);
                if (cacheEventsBegonnen) WindowsControlLibrary.FenvitoEvents.EndCacheEvents(null);
                if (ErrorFile != null) ErrorFile.DateiAbschließen();
                ArtikelModul.Artikel.CacheDataFromDB = false;
            }
        }


        #region -- Funktionen --

        private static int ArtikelIDFinden(string artikelNummer)
        {
            return 0;
        }

        /// <summary>
        /// Returns "" for null. Backslashes are doubled first so that the backslashes added before
        /// quotes are not doubled again. For example, a"b becomes a\"b.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            if (value == null)
                return "";
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "\\'");
        }

        /// <summary>
        /// Looks up the ID by aNummer inside a double-quoted literal and parses the first result
        /// when several match. No match throws an ApplicationException with a translated message.
        /// </summary>
        private static int StücklistenIDFinden(string stücklistenNummer)
        {
            IList oIDs = null;
            DB_Connection oConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            oIDs = oConn.getSingleColumn_Raw("Select StuecklistenID from stuecklisten where aNummer=\"" +
                                             EscapeSqlText(stücklistenNummer) + "\"");
            if (oIDs.Count > 0)
                return int.Parse(oIDs[0].ToString());
            else
                throw new System.ApplicationException(
                    Fenvito.Globalization.Sprachtools.Translate(
                        "Die angegebene Stücklistennummer konnte nicht gefunden werden"));
        }

        /// <summary>
        /// Same pattern for kunden by Nummer. No kundenid range is applied, unlike the supplier
        /// lookup in the price import.
        /// </summary>
        private static int LieferantenIDFinden(string Lieferantennummer)
        {
            IList oIDs = null;
            DB_Connection oConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            oIDs = oConn.getSingleColumn_Raw("Select KundenID from kunden where Nummer=\"" + EscapeSqlText(Lieferantennummer) + "\"");
            if (oIDs.Count > 0)
                return int.Parse(oIDs[0].ToString());
            else
                throw new System.ApplicationException(
                    Fenvito.Globalization.Sprachtools.Translate(
                        "Die angegebene Lieferantennummer konnte nicht gefunden werden"));
        }

        /// <summary>
        /// Same pattern for personal by Nummer, returning the first PersID.
        /// </summary>
        private static int PersonalIDFinden(string Personalnummer)
        {
            IList oIDs = null;
            DB_Connection oConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            oIDs = oConn.getSingleColumn_Raw("Select PersID from personal where Nummer=\"" + EscapeSqlText(Personalnummer) + "\"");
            if (oIDs.Count > 0)
                return int.Parse(oIDs[0].ToString());
            else
                throw new System.ApplicationException(
                    Fenvito.Globalization.Sprachtools.Translate(
                        "Die angegebene Personalnummer konnte nicht gefunden werden"));
        }

        /// <summary>
        /// Same pattern for projekte by Nummer; this lookup is public while the others are private.
        /// </summary>
        public static int ProjektIDFinden(string Projektnummer)
        {
            IList oIDs = null;
            DB_Connection oConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            oIDs = oConn.getSingleColumn_Raw("Select ProjektID from projekte where Nummer=\"" + EscapeSqlText(Projektnummer) + "\"");
            if (oIDs.Count > 0)
                return int.Parse(oIDs[0].ToString());
            else
                throw new System.ApplicationException(
                    Fenvito.Globalization.Sprachtools.Translate(
                        "Die angegebene Projektnummer konnte nicht gefunden werden"));
        }

        #endregion -- Funktionen --
    }
}
