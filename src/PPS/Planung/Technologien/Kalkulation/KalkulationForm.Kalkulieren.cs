/*
 * Assigns suppliers and runs the cost calculation for each quantity tier of a calculation inside
 * one database transaction, and builds new calculations from a technology. Kalkulieren and
 * CreateKalkulation clear the supplier catalogue cache and create a KalkulationMatrix. For each
 * KalkMengenStaffel they call ErmittleMaterialLieferant, which fills supplier fields on materials,
 * assemblies and outsourced work, and then call Kalkulator.KalkulierenOptionalMitCache. Three
 * Hashtables shared across all tiers remember fixed supplier choices and filtered price lists, so
 * a dialog reappears only when a remembered choice does not fit the quantity. Cancelling a
 * supplier dialog throws an exception carrying the abort text, and the callers catch it and roll
 * back.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using ArtikelModul;
using GeschäftspartnerModul;
using Benutzerverwaltung;
using Fenvito.Globalization;
using static Fenvito.Globalization.Sprachtools;

using PPS.Enumerations;
using PPS.Planung.Technologien.Kalkulation2;
using PPS.Planung.Technologien.Kalkulation2.Controls;
using PPS.Planung.Technologien.Kalkulation2.Datenklassen;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Zusammenfassung für KalkulationForm.
	/// </summary>
	public partial class KalkulationForm : WindowsControlLibrary.FenvitoBaseForm
	{
        /// <summary>
        /// Expects a TimeProgressDialog whose Tag holds the Kalkulation when
        /// PROGRESS_DLG_HAS_OWN_THREAD is set, and the Kalkulation itself otherwise. Any other
        /// argument returns before the cache is used further or a transaction starts. Sets
        /// neuKalkuliert after each tier that calculates successfully, and sets Kalkulationsfehler
        /// when any exception is caught.
        /// </summary>
        private void Kalkulieren(object obj)
        {
            // Liefer-Caches leeren.
            KalkulationLieferantenCache.ClearCache();

            TimeProgressDialog dlg = null;
            Kalkulation kalk = null;

            if (PROGRESS_DLG_HAS_OWN_THREAD)//Muss nicht sein, aber aus Borlandzeiten:Bei TRUE->eigener Fortschrittsdialog, false-> wir dürfen direkt mit dem MainWindow reden
            {
                dlg = obj as TimeProgressDialog;
                if (dlg == null) return;
                kalk = dlg.Tag as Kalkulation;
                if (kalk == null) return;
            }
            else
            {
                kalk = obj as Kalkulation;
                if (kalk == null) return;
            }

            if (PROGRESS_DLG_HAS_OWN_THREAD)//Muss nicht sein, aber aus Borlandzeiten:Bei TRUE->eigener Fortschrittsdialog, false-> wir dürfen direkt mit dem MainWindow reden
                dlg.SetDescription(Translate("Kalkulationsmengenstaffeln werden berechnet!"));

            // These tables live for the whole run and are passed to every tier. A supplier marked
            // as fixed in one tier's dialog is therefore reused by later tiers. flRabatte holds
            // each technology position's price list with blocked suppliers removed.
            Hashtable lieferantenListe = new Hashtable();

            Hashtable flAnbieterListe = new Hashtable();
            Hashtable flRabatte = new Hashtable();

            // Supplier assignments and calculation results of all tiers are saved inside this one
            // transaction. An abort or failure in any tier therefore undoes every tier, not only
            // the current one.
            dbConn.BeginTransaction();
            try
            {
                int TotalCount = kalk.KalkulationCollection.Count;

                if (PROGRESS_DLG_HAS_OWN_THREAD)//Muss nicht sein, aber aus Borlandzeiten:Bei TRUE->eigener Fortschrittsdialog, false-> wir dürfen direkt mit dem MainWindow reden
                    dlg.SetRange(0, TotalCount);

                // Collects the messages Kalkulator writes for every tier. After a commit they are
                // shown as one notification. On failure they are appended to the exception text.
                StringBuilder buffer = new StringBuilder();

                var kalkMatr = new KalkulationMatrix(kalk);

                // Turns on Artikel price caching for the run. The finally block turns it off
                // again, so an exception cannot leave it switched on.
                Artikel.CacheDataFromDBmitPreisen = true;

                foreach (KalkMengenStaffel kms in kalk.KalkulationCollection)
                {
                    // Abort is checked before each tier. The remaining tiers are skipped, and the
                    // check after the loop rolls back instead of committing.
                    if (PROGRESS_DLG_HAS_OWN_THREAD && dlg.IsAborting)
                        break;

                    ErmittleMaterialLieferant(kms, kalk, kalkMatr, lieferantenListe, flAnbieterListe, flRabatte);

                    if (PROGRESS_DLG_HAS_OWN_THREAD)//Muss nicht sein, aber aus Borlandzeiten:Bei TRUE->eigener Fortschrittsdialog, false-> wir dürfen direkt mit dem MainWindow reden
                        dlg.SetDetailDescription(Translate("Kalkulation der Staffel {0}", kms.MengeAb.ToString()));

                    // A false result becomes an exception, so the catch block rolls back all tiers
                    // and shows the text together with the collected messages.
                    if (!Kalkulator.KalkulierenOptionalMitCache(kms, kalk, true, kalkMatr, buffer, false))
                        throw new Exception(Translate("Fehler bei der Kalkulation!") + "\r\n\r\n" + buffer);

                    neuKalkuliert = true;

                    if (PROGRESS_DLG_HAS_OWN_THREAD)//Muss nicht sein, aber aus Borlandzeiten:Bei TRUE->eigener Fortschrittsdialog, false-> wir dürfen direkt mit dem MainWindow reden
                        dlg.Increment(1);
                }

                if (PROGRESS_DLG_HAS_OWN_THREAD && dlg.IsAborting)
                {
                    dbConn.Rollback();
                }
                else
                {
                    dbConn.Commit();
                    if (buffer.Length > 0)
                        FenvitoEvents.Notification(buffer.ToString());
                }
            }
            catch (Exception ex)
            {
                dbConn.Rollback();

                if (PROGRESS_DLG_HAS_OWN_THREAD)//Muss nicht sein, aber aus Borlandzeiten:Bei TRUE->eigener Fortschrittsdialog, false-> wir dürfen direkt mit dem MainWindow reden
                    dlg.IsAborting = true;
                // A cancelled supplier dialog throws an ApplicationException whose message is
                // abbruchDerKalkulation. Matching that text shows no warning box for a user
                // cancel, but Kalkulationsfehler is still set.
                if (ex.Message != abbruchDerKalkulation)
                    MessageBox.Show(ex.Message, Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Kalkulationsfehler = true;
            }
            finally
            {
                Artikel.CacheDataFromDBmitPreisen = false;
                if (PROGRESS_DLG_HAS_OWN_THREAD)//Muss nicht sein, aber aus Borlandzeiten:Bei TRUE->eigener Fortschrittsdialog, false-> wir dürfen direkt mit dem MainWindow reden
                    dlg.CloseProgressDialog();
            }
        }
        /// <summary>
        /// Translated on every access, so the thrown message and the comparison in the catch block
        /// use the same language.
        /// </summary>
        private static string abbruchDerKalkulation { get { return Translate("Abbruch der Kalkulation"); } }


        /// <summary>
        /// Fetches the staggered prices for the work step's TechPosID, drops suppliers with
        /// Auftragssperre, and caches the result in flRabatte. More than one remaining price opens
        /// a selection dialog. Exactly one price is taken without asking. With none, the returned
        /// LieferantenZuordnung is left as constructed.
        /// </summary>
        internal static LieferantenZuordnung ErmittleFremdleistungLieferant(WertEinheit MengeAb, decimal menge, KalkAGGrundlagen kalkAGGrundl, Hashtable flAnbieterListe, Hashtable flRabatte)
        {
            LieferantenZuordnung lieferantenZuordnung = new LieferantenZuordnung();

            ArrayList rabatte = (ArrayList)flRabatte[kalkAGGrundl.KalkFremdleistung.TechPosID];

            if (rabatte == null)
            {
                // sonst ermitteln
                var rabcol = ArtikelModul.Rabatte.RabattCollection.TechnologiePositionStaffelpreise(kalkAGGrundl.KalkFremdleistung.TechPosID);

                rabatte = new ArrayList();

                for (int i = 0; i < rabcol.Rabatte.Length; i++)
                {
                    var ausgeschlossen = rabcol.Rabatte[i].Lieferant.Auftragssperre;
                    if (!ausgeschlossen)
                        rabatte.Add(rabcol.Rabatte[i]);
                }

                // This line runs only when the lookup returned null, and the stored list is never
                // null, so Add never meets a key that is already present.
                flRabatte.Add(kalkAGGrundl.KalkFremdleistung.TechPosID, rabatte);
            }

            if (rabatte.Count > 1)	// also erst zuordnen wenn mehr als 1 vorhanden ist
            {
                // Stays 0 when neither a default row nor a user row exists, so the dialog gets no
                // preselected supplier.
                int lieferantenID = 0;

                // beim Kalkulieren die User- und die Artikelbasierte Lieferantenzuordnung verwenden
                var user = User.Current;
                var dbConn = user.Datenbankverbindung;

                IDataReaderEx rr = dbConn.getResultReaderEx("SELECT LieferantID FROM fremdleistercache" +
                    " WHERE (UserID = '" + user.UserID + "' OR UserID = '-1')" +
                    " AND aFremdleistungID = '" + DbTools.Escape(kalkAGGrundl.KalkFremdleistung.ArtikelNummer) + "'" +
                    " ORDER BY UserID");	// so kommt der Eintrag des Benutzers nach dem eines eventuell vorhandenen Standardbenutzers!
                // Each row read overwrites lieferantenID, so the last row in the ORDER BY sequence
                // becomes the preselection.
                while (rr.Read())
                {
                    lieferantenID = rr.GetInt32("LieferantID");
                }
                rr.Close();

                string fremdleistung = kalkAGGrundl.KalkFremdleistung.ArtikelBezeichnung;
                // Prefixes the article number to the name unless the number is "*" or blank,
                // giving text of the form "number - name".
                if (kalkAGGrundl.KalkFremdleistung.ArtikelNummer.Trim() != "*" && kalkAGGrundl.KalkFremdleistung.ArtikelNummer.Trim() != "")
                    fremdleistung = kalkAGGrundl.KalkFremdleistung.ArtikelNummer.Trim() + " - " + fremdleistung;

                // Formats MengeAb with anzahlNachkomma decimals for both dialog titles.
                string fix = Translate("Staffel") + ":" + MengeAb.ToString(anzahlNachkomma);

                var dlgFLA = new FremdleisterAuswahlDialog(rabatte,
                    fix + ", " + Translate("FL") + " - " + Translate("Anbieterwahl für AG") + ": '" + kalkAGGrundl.Nummer + " - " + kalkAGGrundl.Bezeichnung + "'",
                    fix + ", " + Translate("FL") + " - " + Translate("Anbieterwahl für Artikel") + ": '" + fremdleistung + "'",
                    lieferantenID, kalkAGGrundl.MengeAGSoll);

                // The progress bar is suspended while the modal dialog is open and resumed
                // afterwards, whether the user pressed OK or cancelled.
                ProgressDialogAsync.SuspendProgressbar();
                DialogResult res = dlgFLA.ShowDialog(MainWindow);
                ProgressDialogAsync.ResumeProgressbar(null);

                if (res == DialogResult.OK)
                {
                    lieferantenZuordnung = dlgFLA.LieferantenZuordnung;

                    // An OK without a supplier ID throws. The callers catch it like any other
                    // failure and roll back.
                    if (dlgFLA.LieferantenZuordnung.LieferantID != 0)
                        kalkAGGrundl.KalkFremdleistung.LieferantenID = dlgFLA.LieferantenZuordnung.LieferantID;
                    else
                        throw new ApplicationException(Translate("Lieferant konnte nicht gefunden werden."));

                    // The first fixed choice for a TechPosID is stored. If an entry already
                    // exists, which the caller reaches only when that entry's GetStaffelPasst
                    // failed for this quantity, SetStaffelPasst is called on the stored entry
                    // instead of replacing it.
                    if (dlgFLA.FixerLieferant)
                    {
                        if (flAnbieterListe[kalkAGGrundl.KalkFremdleistung.TechPosID] == null)
                            flAnbieterListe[kalkAGGrundl.KalkFremdleistung.TechPosID] = dlgFLA.LieferantenZuordnung;
                        else
                            ((LieferantenZuordnung)flAnbieterListe[kalkAGGrundl.KalkFremdleistung.TechPosID]).SetStaffelPasst();
                    }

                    // Replaces both the default row (UserID -1) and the user's row with the chosen
                    // supplier. The choice therefore becomes the preselection for this user and
                    // the default for users without their own row.
                    dbConn.BeginTransaction();
                    dbConn.nonquery("DELETE FROM fremdleistercache WHERE (UserID = '" + user.UserID + "' OR UserID = '-1') AND aFremdleistungID = '" + DbTools.Escape(kalkAGGrundl.KalkFremdleistung.ArtikelNummer) + "'");
                    dbConn.nonquery("INSERT fremdleistercache (UserID, LieferantID, aFremdleistungID) VALUES ('-1', '" + kalkAGGrundl.KalkFremdleistung.LieferantenID + "', '" + DbTools.Escape(kalkAGGrundl.KalkFremdleistung.ArtikelNummer) + "')");
                    dbConn.nonquery("INSERT fremdleistercache (UserID, LieferantID, aFremdleistungID) VALUES ('" + User.Current.UserID + "', '" + kalkAGGrundl.KalkFremdleistung.LieferantenID + "', '" + DbTools.Escape(kalkAGGrundl.KalkFremdleistung.ArtikelNummer) + "')");
                    dbConn.Commit();
                }
                else
                {
                    // Any result other than OK aborts the whole calculation through this
                    // exception.
                    throw new ApplicationException(abbruchDerKalkulation);
                }
            }
            else if (rabatte.Count == 1)
            {
                lieferantenZuordnung.LieferantID = ((ArtikelModul.Rabatte.Rabatt)rabatte[0]).LieferantID;
            }

            return lieferantenZuordnung;
        }


        /// <summary>
        /// Loads the variant and its supplier catalogue. It returns an empty assignment if the
        /// variant is missing or every catalogue supplier has Auftragssperre. A dialog opens when
        /// the catalogue has more than one entry, or has one entry while PreiseEinzelnChecked is
        /// set and that catalogue article has more than one purchase price tier. Otherwise the
        /// single entry's supplier is used.
        /// </summary>
        internal static LieferantenZuordnung ErmittleMaterialLieferant(WertEinheit MengeAb, WertEinheit Menge, KalkAGGrundlagen kalkAGGrundl, Hashtable lieferantenListe, int VariantenID, bool baugruppe)
        {
            LieferantenZuordnung lieferantenZuordnung = new LieferantenZuordnung();

            Artikel va = Artikel.Load(VariantenID);
            if (va == null) return lieferantenZuordnung;

            var ka = KalkulationLieferantenCache.GetLieferantenkatalog(va.ID);

            var nichtGesperrteKalkartikel = new ArrayList();
            for (int i = 0; i < ka.Length; i++)
            {
                if (!ka[i].Lieferant.Auftragssperre)
                    nichtGesperrteKalkartikel.Add(ka[i]);
            }

            if (nichtGesperrteKalkartikel.Count == 0)
                return lieferantenZuordnung;

            // The entry count and the dialog use the full catalogue ka, not the filtered list. For
            // example, two entries with one of them blocked still give a count of 2, so the dialog
            // opens.
            if (ka != null && (ka.Length > 1 || (ka.Length == 1 && LieferantenAuswahlDialog.PreiseEinzelnChecked && ArtikelModul.Rabatte.RabattCollection.EinkaufArtikelStaffelpreiseByKatalogartikel(va, 0, false, ka[0].ID).Rabatte.Length > 1)))
            {
                string fix = Translate("Staffel") + ":" + MengeAb.ToString(anzahlNachkomma) + "  " + Translate("Menge") + ":" + Menge.ToString(anzahlNachkomma) + "  " + Translate("Arbeitsgang") + ":" + kalkAGGrundl.Nummer + " - " + kalkAGGrundl.Bezeichnung;

                DB_Connection dbConn = User.Current.Datenbankverbindung;

                int variantenID = va.VariantenID;
                int lieferantenID = 0;

                // beim Kalkulieren die User- und die Artikelbasierte Lieferantenzuordnung verwenden
                IDataReaderEx rr = dbConn.getResultReaderEx("SELECT LieferantID FROM materialcache" +
                    " WHERE (UserID = '" + User.Current.UserID + "' OR UserID = '-1')" +
                    " AND VariantenID = '" + variantenID + "'" +
                    " ORDER BY UserID");	// so kommt der Eintrag des Benutzers nach dem eines eventuell vorhandenen Standardbenutzers!
                while (rr.Read())
                {
                    lieferantenID = rr.GetInt32("LieferantID");
                }
                rr.Close();

                using (LieferantenAuswahlDialog dlgLA = new LieferantenAuswahlDialog(ka, va, fix, lieferantenID, baugruppe, Menge))
                {
                    ProgressDialogAsync.SuspendProgressbar();
                    DialogResult res = dlgLA.ShowDialog(MainWindow);
                    ProgressDialogAsync.ResumeProgressbar(null);

                    if (res == DialogResult.OK)
                    {
                        lieferantenZuordnung = dlgLA.LieferantenZuordnung;

                        // Fixed choices are stored under the VariantenID parameter, while the
                        // cache rows below use va.VariantenID.
                        if (dlgLA.FixerLieferant)
                        {
                            if (lieferantenListe[VariantenID] == null)
                                lieferantenListe[VariantenID] = lieferantenZuordnung;
                            else
                                ((LieferantenZuordnung)lieferantenListe[VariantenID]).SetStaffelPasst();
                        }

                        // Writes the chosen supplier as both the default row and the user's row
                        // for this variant, so later runs preselect it.
                        dbConn.BeginTransaction();
                        dbConn.nonquery("DELETE FROM materialcache WHERE (UserID = '" + User.Current.UserID + "' OR UserID = '-1') AND VariantenID = '" + variantenID + "'");
                        dbConn.nonquery("INSERT materialcache (UserID, LieferantID, VariantenID) VALUES ('-1', '" + dlgLA.LieferantenZuordnung.LieferantID + "', '" + variantenID + "')");
                        dbConn.nonquery("INSERT materialcache (UserID, LieferantID, VariantenID) VALUES ('" + User.Current.UserID + "', '" + dlgLA.LieferantenZuordnung.LieferantID + "', '" + variantenID + "')");
                        dbConn.Commit();
                    }
                    else
                    {
                        throw new ApplicationException(abbruchDerKalkulation);
                    }
                }

                return lieferantenZuordnung;
            }

            // Only a catalogue with exactly one entry gets here, and the earlier empty check
            // proves that entry is not blocked.
            if (ka != null && ka.Length > 0)
                lieferantenZuordnung.LieferantID = ka[0].LieferantenID;

            return lieferantenZuordnung;
        }


        /// <summary>
        /// Recomputes the matrix quantities for this tier before walking the work steps. If
        /// BerechneMengen throws, no suppliers are assigned for this tier, but the caller still
        /// calculates it.
        /// </summary>
        private static void ErmittleMaterialLieferant(KalkMengenStaffel kms, Kalkulation kalk, KalkulationMatrix km, Hashtable lieferantenListe, Hashtable flAnbieterListe, Hashtable flRabatte)
        {
            try
            {
                km.BerechneMengen(kalk, kms.MengeAb, kalk.AusschussNachProduktionsmenge);
            }
            catch { return; /* Hauptsache Lieferantenzuordnung ist gleich Null.. */ }

            ErmittleMaterialLieferant(kms, kalk.Losgröße, km, kalk.KalkulationsGrundlagen, lieferantenListe, flAnbieterListe, flRabatte, kalk.GetPPSKalkulationsSchema());
        }

        /// <summary>
        /// Walks the given work steps. Calculated assemblies recurse into their own work steps with
        /// the same tables and schema, so fixed choices are shared across the whole structure.
        /// </summary>
        private static void ErmittleMaterialLieferant(KalkMengenStaffel kms,
            WertEinheit losgroesse, KalkulationMatrix km,
            ArrayList kalkGL, Hashtable lieferantenListe, Hashtable flAnbieterListe, Hashtable flRabatte, PPSEinrichtungKalkSchema kalkulationsSchema)
        {
            foreach (KalkAGGrundlagen kalkAGGrundl in kalkGL)
            {
                // A locked work step is skipped completely, including its materials, assemblies
                // and outsourced work.
                if (kalkAGGrundl.Kalkulationssperre)
                    continue;

                // Takes the step quantity from the matrix node filled by BerechneMengen. If no
                // node is found, MengeAGSoll keeps its earlier value.
                KalkNode kn = km.GetKalkNode(kalkAGGrundl.ID);
                if (kn != null)
                    kalkAGGrundl.MengeAGSoll = kn.Arbeitsgänge;

                // Zuordnungsschema beachten
                if (kalkulationsSchema == PPSEinrichtungKalkSchema.FesterAnbieter)
                {
                    // damit jeder Artikel seinen ideale Lieferanten zugeordnet bekommt
                    foreach (KalkMatGrundlagen kmg in kalkAGGrundl.KalkMaterialien)
                    {
                        var artID = kmg.VariantenID;
                        if (artID <= 1)	// es ist (meisten) ein Dummy-eintrag; wir wollen für diese keinen Lieferanten ermitteln
                            continue;

                        // kostenrelevante Menge ermitteln
                        WertEinheit weMaterial = new WertEinheit(0, kmg.MengeVar.AktEinheit);
                        // When the variant has a PPS unit (not -1), the material factor with that
                        // unit replaces the zero default passed to BerechneMaterialMenge.
                        int aktEinheit = KalkulationMatrix.GetPPSEinheitID(kmg.VariantenID);
                        if (aktEinheit != -1)
                            weMaterial = new WertEinheit(kmg.MaterialFaktor, Einheiten.GetEinheitByID(aktEinheit));
                        var kbezug = kmg.MaterialBezug;
                        // MaterialBezug decides whether the quantity is based on the step's output
                        // quantity or on its target quantity MengeAGSoll.
                        WertEinheit menge = kbezug == MatBgBezug.BezugAufAusbringgröße
                            ? KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.Ausbringmenge, kmg.MengeVar, kmg.MengeFix, weMaterial)
                            : KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.MengeAGSoll, kmg.MengeVar, kmg.MengeFix, weMaterial);

                        LieferantenZuordnung lievar = new LieferantenZuordnung();
                        // A remembered fixed supplier is reused when GetStaffelPasst accepts the
                        // quantity. Otherwise the selection path runs again for this quantity.
                        if (lieferantenListe.ContainsKey(artID))
                        {
                            lievar = (LieferantenZuordnung)lieferantenListe[artID];
                            if (!lievar.GetStaffelPasst(menge.Wert))
                            {
                                lievar = ErmittleMaterialLieferant(kms.MengeAb, menge, kalkAGGrundl, lieferantenListe, artID, false);
                            }
                        }
                        else
                        {
                            lievar = ErmittleMaterialLieferant(kms.MengeAb, menge, kalkAGGrundl, lieferantenListe, artID, false);
                        }

                        // Save runs inside the caller's open transaction, so a later failure also
                        // undoes these assignments.
                        kmg.LieferantID = lievar.LieferantID;
                        kmg.RabattID = lievar.RabattID;
                        kmg.Save();
                    }
                }

                foreach (KalkBgGrundlagen kbg in kalkAGGrundl.KalkBaugruppen)
                {
                    // kostenrelevante Menge ermitteln
                    WertEinheit weMaterial = new WertEinheit(0, kbg.MengeVar.AktEinheit);
                    var kbezug = kbg.BaugruppenBezug;
                    WertEinheit menge = kbezug == MatBgBezug.BezugAufAusbringgröße
                        ? KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.Ausbringmenge, kbg.MengeVar, kbg.MengeFix, weMaterial)
                        : KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.MengeAGSoll, kbg.MengeVar, kbg.MengeFix, weMaterial);

                    // A calculated assembly recurses into its own work steps. The quantity
                    // computed above is not passed into that recursion.
                    if (kbg.Baugruppenbezugsart == BaugruppenBezugsArt.KalkulierteBaugruppe)
                    {
                        ErmittleMaterialLieferant(kms, kbg.Losgroesse, km, kbg.KalkArbeitsgänge, lieferantenListe, flAnbieterListe, flRabatte, kalkulationsSchema);
                    }
                    else
                    {
                        // Bought-in assemblies get a supplier only under FesterAnbieter and only
                        // while the setting KalkBGkalkuliert is off.
                        if (kalkulationsSchema == PPSEinrichtungKalkSchema.FesterAnbieter && !PPSEinrichtung.GetEinrichtung().KalkBGkalkuliert)
                        {
                            // damit jeder Artikel seinen ideale Lieferanten zugeordnet bekommt, außer wenn die Baugruppe später selbst noch kalkuliert wird, dann kalkulieren wir nur die Bgm-Struktur durch, nicht aber Materialien, AGs enthalten..
                            var artID = kbg.VariantenID;
                            // This continue moves on to the next assembly of the same work step,
                            // not to the next work step.
                            if (artID <= 1)	// es ist (meisten) ein Dummy-eintrag; wir wollen für diese keinen Lieferanten ermitteln
                                continue;

                            LieferantenZuordnung lievar = new LieferantenZuordnung();
                            if (lieferantenListe.ContainsKey(artID))
                            {
                                lievar = (LieferantenZuordnung)lieferantenListe[artID];
                                if (!lievar.GetStaffelPasst(menge.Wert))
                                {
                                    lievar = ErmittleMaterialLieferant(kms.MengeAb, menge, kalkAGGrundl, lieferantenListe, artID, true);
                                }
                            }
                            else
                            {
                                lievar = ErmittleMaterialLieferant(kms.MengeAb, menge, kalkAGGrundl, lieferantenListe, artID, true);
                            }

                            kbg.LieferantID = lievar.LieferantID;
                            kbg.RabattID = lievar.RabattID;
                            // Unlike materials, assemblies also store the catalogue article of the
                            // chosen supplier.
                            kbg.KatalogartikelID = lievar.KatalogartikelID;
                            kbg.Save();
                        }
                    }
                }

                if (kalkAGGrundl.KalkFremdleistung != null)
                {
                    // damit jede Fremdleistung seinen ideale Lieferanten zugeordnet bekommt
                    LieferantenZuordnung lievar = new LieferantenZuordnung();

                    // Outsourced work is keyed by TechPosID, and the fit check uses the step
                    // quantity MengeAGSoll directly.
                    if (flAnbieterListe.ContainsKey(kalkAGGrundl.KalkFremdleistung.TechPosID))
                    {
                        lievar = (LieferantenZuordnung)flAnbieterListe[kalkAGGrundl.KalkFremdleistung.TechPosID];
                        if (!lievar.GetStaffelPasst(kalkAGGrundl.MengeAGSoll))
                        {
                            lievar = ErmittleFremdleistungLieferant(kms.MengeAb, kalkAGGrundl.MengeAGSoll, kalkAGGrundl, flAnbieterListe, flRabatte);
                        }
                    }
                    else
                    {
                        lievar = ErmittleFremdleistungLieferant(kms.MengeAb, kalkAGGrundl.MengeAGSoll, kalkAGGrundl, flAnbieterListe, flRabatte);
                    }

                    kalkAGGrundl.KalkFremdleistung.LieferantenID = lievar.LieferantID;
                    kalkAGGrundl.KalkFremdleistung.RabattID = lievar.RabattID;
                    kalkAGGrundl.KalkFremdleistung.Save();
                }
            }
        }

        /// <summary>
        /// Creates a Kalkulation from the technology in a transaction, optionally lets the user
        /// choose its parts, sets surcharges, adds one tier at mengeGesamt, then assigns suppliers
        /// and calculates every tier. On failure it rolls back, appends the message and returns
        /// null. If the choice dialog is not confirmed, the transaction still commits and the
        /// Kalkulation is returned without a tier.
        /// </summary>
        public static Kalkulation CreateKalkulation(WertEinheit mengeGesamt, Technologie technologie, bool bAusschussNachProduktionsmenge, StringBuilder error_messages, bool progressBar)
        {
            // Liefer-Caches leeren.
            KalkulationLieferantenCache.ClearCache();

            if (progressBar)
                ProgressDialogAsync.StartProgressbar(null, Translate("Fertigungsauftrag wird kalkuliert..."));

            var einrichtung = PPSEinrichtung.GetEinrichtung();

            // A null technology returns before any transaction starts. A progress bar that was
            // already started is closed at this point.
            if (technologie == null)
            {
                ProgressDialogAsync.DisposeProgressbar();
                return null;
            }

            // A null buffer is replaced so the catch block can append to it, but the caller never
            // sees that local buffer.
            if (error_messages == null)
                error_messages = new StringBuilder();

            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();

                Kalkulation kalk = new Kalkulation(technologie, true);

                using (TechnologieChoozerDialog dlg = new TechnologieChoozerDialog(kalk))
                {
                    DialogResult result = System.Windows.Forms.DialogResult.OK;
                    // When MustShow is false, the calculation basis is built from the tree view
                    // without user input, and result stays OK.
                    if (dlg.MustShow)
                    {
                        ProgressDialogAsync.SuspendProgressbar();
                        result = dlg.ShowDialog(MainWindow);
                        ProgressDialogAsync.ResumeProgressbar(null);
                    }
                    else
                    {
                        dlg.CreateKalkulationGrundlagenFromKalkulationTreeView();
                    }
                    if (result == DialogResult.OK)
                    {
                        ZuschlagsfaktorenSetzen(kalk);

                        var kms = new KalkMengenStaffel(kalk.KalkulationCollection, kalk);
                        kms.MengeAb = mengeGesamt;
                        kms.Save();

                        kalk.AusschussNachProduktionsmenge = bAusschussNachProduktionsmenge;
                        kalk.Save();

                        var kalkMatr = new KalkulationMatrix(kalk);

                        Hashtable lieferantenListe = new Hashtable();
                        Hashtable flAnbieterListe = new Hashtable();
                        Hashtable flRabatte = new Hashtable();

                        // Turns on Artikel data caching, not the price caching used by
                        // Kalkulieren. It is reset after the loop and in the catch block.
                        Artikel.CacheDataFromDB = true;

                        foreach (KalkMengenStaffel staffel in kalk.KalkulationCollection)
                        {
                            ErmittleMaterialLieferant(staffel, kalk, kalkMatr, lieferantenListe, flAnbieterListe, flRabatte);

                            // Calculator messages gather in error_messages. On failure, the
                            // exception text is appended after them in the catch block.
                            if (!Kalkulator.KalkulierenOptionalMitCache(staffel, kalk, true, kalkMatr, error_messages, false))
                                throw new Exception("Fehler bei der Kalkulation!");
                        }

                        Artikel.CacheDataFromDB = false;
                    }
                }

                User.Current.Datenbankverbindung.Commit();
                ProgressDialogAsync.DisposeProgressbar();

                return kalk;
            }
            catch (Exception e)
            {
                Artikel.CacheDataFromDB = false;

                User.Current.Datenbankverbindung.Rollback();
                ProgressDialogAsync.DisposeProgressbar();

                error_messages.Append(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Most fields are always read-only. Only cbAktuell, the description and the comment stay
        /// editable, and only when a calculation is loaded and edit mode is on. Called after
        /// Editiermodus, so these settings take effect last.
        /// </summary>
        private void SetProtected()
		{
            ucTechnologie.Protected = true;
            ucDateKalkAm.Protected = true;
            ucDateLetzteWaWiÜbernahme.Protected = true;
            ucBearbKalk.Protected = true;
			cbAktuell.Protected = aktKalkulation == null || !editiermodus;

            tbZuschlagMaterial.Protected = true;
            tbZuschlagFL.Protected = true;
            tbZuschlagLohn.Protected = true;
            tbZuschlagMaschine.Protected = true;

            cbFremdleistungkosten.Protected = true;
            cbLohnkosten.Protected = true;
            cbMaschinenkosten.Protected = true;
            cbMaterialkosten.Protected = true;

            tbBeschreibung.Protected = aktKalkulation == null || !editiermodus;
            rtbKommentar.Protected = aktKalkulation == null || !editiermodus;

            ucKalkStaffelErgebnis.ActiveListView.Protected = true;

            ucKalkulationErgebnis.TreeListView.Protected = true;
		}

		protected override void Bearbeiten()
		{
			editiermodus = true;
			Editiermodus(true);
			SetProtected();
		}
        /// <summary>
        /// Returns false without saving when no calculation is loaded. Any exception during
        /// transfer, status save or Save is shown as a notification and returns false, leaving the
        /// form in edit mode because Editiermodus(false) is not reached.
        /// </summary>
        protected override bool Speichern()
        {
            if (aktKalkulation == null) return false;

            try
            {
                DatenAusDialog();

                TechStatusSpeichern();

                aktKalkulation.Bearbeiter = User.Current;

                aktKalkulation.Save();

                Editiermodus(false);
                SetProtected();

                kalkulationSuchPanel1.UpdateListView(aktKalkulation);
                UpdateButtons();
                return true;
            }
            catch (Exception ex)
            {
                FenvitoEvents.Notification(ex);
                return false;
            }
        }
		/// <summary>
		/// Resets the status selection first. A new calculation is then rejected, and an existing
		/// one is reloaded through MaskenLaden.
		/// </summary>
		protected override void Verwerfen()
		{
            TechStatusVerwerfen();

			if (aktKalkulation.IsNew)
				aktKalkulation.Reject();
			else
				MaskenLaden();
		}

        /// <summary>
        /// Only in the mode that allows status changes, and only when a technology is loaded, is
        /// the combo box set back to the technology's stored status if the user changed it.
        /// </summary>
        private void TechStatusVerwerfen()
        {
            if (optionen == KalkFormModus.KalkulierenUndStatusänderungErlauben && aktTechnologie != null)
            {
                var status = (TechnologieStatus)cobTechStatus.SelectedItem;
                if (aktTechnologie.Status != status)
                    cobTechStatus.SelectedItem = aktTechnologie.Status;
            }
        }
    }
}
