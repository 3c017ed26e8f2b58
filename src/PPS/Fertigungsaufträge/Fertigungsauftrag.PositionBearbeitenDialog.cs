/*
 * Lets the user edit one work-step position of a production order in a modal dialog, saves the
 * result inside one database transaction and then writes history entries that describe what
 * changed. Before the dialog opens, the work step's resources, material and assembly sub-positions
 * are copied into snapshot lists. When the dialog is accepted, the code archives stock withdrawals
 * for deleted material, writes the edited technology position back and handles in-house
 * assemblies. It then takes over the positions, recomputes quantities, rebuilds sub-orders and
 * commits. Afterwards, fresh snapshots are compared with the old ones, and each addition or
 * removal is logged, or one generic "changed" entry is written. The shared unterpos field is
 * reused as scratch storage for every snapshot entry, and the cache flags are always switched off
 * in the finally block.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Fenvito.Globalization;
using NPlot;

using ArtikelModul;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Logging;
using ProjektModul;

using PPS.Ressourcen;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Kalkulation2.Controls;
using Fenvito.Customizing;

namespace PPS.Fertigungsaufträge
{
	public partial class Fertigungsauftrag : ILockableDatensatz, ICustomizedRecord
	{
        #region Methods

        /// <summary>
        /// Returns the edit dialog's result. mainTab and subTab preselect the dialog's tabs and are
        /// written back after it closes, so the caller can reopen it on the same tabs.
        /// Non-work-step positions are rejected before the try block, so the finally cleanup does
        /// not run for them.
        /// </summary>
        private DialogResult PositionBearbeitenDlgResult(FertigungsauftragPosition fap
                                                        , ref int mainTab
                                                        , ref int subTab)
        {
            System.Windows.Forms.DialogResult retVal = System.Windows.Forms.DialogResult.None;

            // The guard covers material and technology positions, whose editing this dialog does
            // not handle.
            if (fap.Typ != PositionsTyp.Arbeitsgang)
            {
                throw new ApplicationException(Sprachtools.Translate("Es können nur Arbeitsgangpositionen bearbeitet werden!"));
            }

            try
            {
                // These snapshots hold the state before the edit. They are later matched against
                // post-edit lists by Bezeichnung and Nummer only.
                ArrayList listeInitialMaterial = new ArrayList();
                ArrayList listeInitialTechnologie = new ArrayList();
                ArrayList listeInitialRessource = new ArrayList();

                // Captures the work step's name, number and position number before the dialog can
                // change them. The fallback history entry therefore names the work step as it was
                // before the edit.
                Unterpositionen uP = new Unterpositionen();
                bool bChanged = false;

                uP.Bezeichnung = fap.Bezeichnung;
                uP.Nummer = fap.KomponentenNummer;
                uP.PosNr = fap.PositionsNummer;
                uP.Typ = PosTyp.Arbeitsgang;

                // Only in-house positions get snapshots. For bought-in positions all three lists
                // stay empty, and the diff further down is skipped.
                if (fap.IstEigenfertigung)
                {
                    Arbeitsgang ag = fap.TechPosition.Arbeitsgang;

                    // Resources come from the work step's Eigenleistung, not from the order
                    // sub-positions. They have no position number of their own, so they take the
                    // parent's PositionsNummer.
                    for (int lauf = 0; lauf < ag.Eigenleistung.Ressourcen.Count; lauf++)
                    {
                        EigenleistungRessourcen er = ag.Eigenleistung.Ressourcen[lauf] as EigenleistungRessourcen;
                        // A new instance is assigned to the shared unterpos field on each pass, so
                        // every list entry is a separate object even though the field is
                        // overwritten.
                        unterpos = new Unterpositionen();
                        unterpos.Bezeichnung = er.Ressource.Bezeichnung;
                        unterpos.Nummer = er.Ressource.Nummer;
                        unterpos.PosNr = fap.PositionsNummer;
                        unterpos.Typ = Fertigungsaufträge.PosTyp.Ressourcen;
                        listeInitialRessource.Add(unterpos);
                    }

                    // Only Material and Technologie sub-positions are captured. Any other
                    // sub-position type is ignored by both checks.
                    for (int lauf = 0; lauf < fap.UnterPositionen.Count; lauf++)
                    {
                        FertigungsauftragPosition fpr = fap.UnterPositionen[lauf] as FertigungsauftragPosition;

                        if (fpr.Typ == PPS.Planung.Technologien.PositionsTyp.Material)
                        {
                            unterpos = new Unterpositionen();
                            unterpos.Bezeichnung = fpr.Bezeichnung;
                            unterpos.Nummer = fpr.KomponentenNummer;
                            unterpos.PosNr = fpr.PositionsNummer;
                            unterpos.Typ = Fertigungsaufträge.PosTyp.Material;
                            listeInitialMaterial.Add(unterpos);
                        }

                        if (fpr.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie)
                        {
                            unterpos = new Unterpositionen();
                            unterpos.Bezeichnung = fpr.Bezeichnung;
                            unterpos.Nummer = fpr.KomponentenNummer;
                            unterpos.PosNr = fpr.PositionsNummer;
                            unterpos.Typ = Fertigungsaufträge.PosTyp.Technologie;
                            listeInitialTechnologie.Add(unterpos);
                        }
                    }
                }

                fap.StammtechnnologieIDauslesen();

                // Empties the unterAufträge list without replacing it, so other references to the
                // same list see it emptied. A null list is left as null.
                if (unterAufträge != null)
                    unterAufträge.RemoveRange(0, unterAufträge.Count);

                // The using block disposes the dialog. The tab indices are read back at the end of
                // the block, while the dialog still exists.
                using (TechArbeitsgangAddDlg tpd = new TechArbeitsgangAddDlg(technologie, fap.TechPosition))
                {
                    tpd.StartPosition = FormStartPosition.Manual;
                    tpd.Location = new System.Drawing.Point(200, 10);
                    tpd.SelectedMainTab = mainTab;
                    tpd.SelectedSubTab = subTab;
                    tpd.Closing += new System.ComponentModel.CancelEventHandler(tpd_Closing);
                    // Shown modally with the main window as owner. The Closing handler registered
                    // above runs while the dialog is still open, before this call returns.
                    retVal = tpd.ShowDialog(FenvitoBaseForm.MainWindow);

                    // Resource caching is on from here until the finally block. The finally block
                    // also switches off the Artikel and Arbeitsgang caches, whatever state they
                    // were in.
                    Ressourcen.RessourcenFactory.CacheDataFromDB = true;

                    // OK, Yes and No are all treated as accepting the edit. Any other result, such
                    // as Cancel, skips saving and leaves bChanged false, so no history entry is
                    // written.
                    switch (retVal)
                    {
                        case DialogResult.OK:
                        case DialogResult.Yes:
                        case DialogResult.No:

                            {
                                //Wichtig!
                                //TPD_Closing kann hier nich gecallt werden, da wir uns im Post-Dialog
                                //befinden, Werte an TechPos. also bezüglich Kalk. oder auch Order-Methoden
                                //somit schon verlohren wären --> tpd_Closing hat keinerlei Auswirkungen auf die Werte im gezeigten Dialog

                                ProgressDialogAsync.StartProgressbar(null, Sprachtools.Translate("Bitte warten..."));
                                // bChanged is set before the transaction starts. If the
                                // transaction fails, the exception is rethrown and leaves this
                                // method, so the logging block never runs with a rolled-back
                                // state.
                                bChanged = true;
                                User.Current.Datenbankverbindung.BeginTransaction();

                                try
                                {
                                    // The warning flag is cleared whenever no vorkalkulation
                                    // exists. Otherwise it is sticky: with vorkalkulation present
                                    // and the flag false, IsModified=true sets it true, and a
                                    // later call with IsModified=false keeps it true.
                                    TechnologieGeändertWarnung = (vorkalkulation != null) && (TechnologieGeändertWarnung || tpd.IsModified);

                                    // Archiving happens before UpdateSinglePosition and
                                    // PositionÜbernehmen, while the order positions for the
                                    // deleted assignments still exist.
                                    foreach (FertigungsauftragPosition fapIt in fap.UnterPositionen)
                                    {
                                        if ((fapIt.Typ == PPS.Planung.Technologien.PositionsTyp.Material) ||
                                            (fapIt.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie))
                                        {
                                            // Test, ob die gelöschten Positionen bereits im FAuftrag verbucht wurden
                                            // (LENA-Einträge vorhanden) --> Archivierung
                                            if (tpd.ZuLöschendeTPMZ.ContainsKey(fapIt.TechPosMatZuordnungID))
                                            {
                                                fapIt.LagerentnahmeArchivieren();
                                            }
                                        }
                                    }

                                    // Baugruppen-KopieNummern auslesen, bevor die Baugruppen in der Datenbank
                                    // durch UpdateSinglePosition umgesetzt werden
                                    foreach (BaugruppenPosition bg in tpd.TechPos.BaugruppenCollection)
                                    {
                                        if (bg.IsNew)
                                        {
                                            continue;
                                        }

                                        int kopieNr = bg.Technologie.KopieNummer;
                                    }

                                    // Writes the edited technology position from the dialog into
                                    // the order's technology collection inside the open
                                    // transaction.
                                    technologie.Positioncollection.UpdateSinglePosition(tpd.TechPos, true);

                                    BaugruppenPosition.ÜberschriebeneBGTechnologienLöschen();

                                    // Errors for single assemblies are collected here instead of
                                    // aborting. The transaction can then still commit, and the
                                    // list is shown once at the end through the sub-order message
                                    // box.
                                    string sFehlerListeBG = "";
                                    foreach (BaugruppenPosition bg in tpd.TechPos.BaugruppenCollection)
                                    {
                                        //Hat das Bauteil schon einen FA? Dann FA-BauteilID ermitteln, bzw. 0
                                        int iBauteilID = 0;
                                        // Finds the first Technologie sub-position whose
                                        // KomponentenNummer equals the assembly number. If none
                                        // matches, iBauteilID stays 0, which is passed on as "no
                                        // order component yet".
                                        foreach (FertigungsauftragPosition fap_bau in fap.UnterPositionen)
                                        {
                                            if (fap_bau.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie)
                                            {
                                                if (fap_bau.KomponentenNummer == bg.Nummer)
                                                {
                                                    iBauteilID = fap_bau.ID;
                                                    break;
                                                }
                                            }
                                        }

                                        int bauFAID = 0;
                                        // Only assemblies made in-house are checked. A non-zero
                                        // UnterAuftragID result makes the technology chooser run
                                        // for that assembly.
                                        if (bg.CanEigenleistung)
                                        {
                                            if (this.UnterAuftragID(this.ID, bg.MatZuOrdnungID, iBauteilID, out bauFAID) != 0)
                                            {
                                                try
                                                {
                                                    // NEUE TechDialog Methode
                                                    using (TechnologieChoozerDialog td = new TechnologieChoozerDialog(bg.Technologie, false))
                                                    if (td.MustShow || td.MustShowMessages())
                                                    {
                                                        // The progress bar is suspended before any messages
                                                        // or the chooser dialog appear.
                                                        ProgressDialogAsync.SuspendProgressbar();
                                                        td.ShowMessages();
                                                        if (td.MustShow)
                                                        {
                                                            td.ShowDialog(FenvitoBaseForm.MainWindow);
                                                        }
                                                    }
                                                }
                                                catch (Exception Ex)
                                                {
                                                    // Each failure adds one line such as "\r\nBaupgruppe
                                                    // '<Nummer> - <Bezeichnung>': <message>". The
                                                    // assembly is then switched from in-house to
                                                    // purchase, and the technology position is saved
                                                    // again with that change.
                                                    sFehlerListeBG += Sprachtools.Translate("\r\nBaupgruppe '{0} - {1}': {2}", new object[] { bg.Nummer, bg.Bezeichnung, Ex.Message });
                                                    bg.CanEigenleistung = false;
                                                    bg.CanEinkauf = true;

                                                    technologie.Positioncollection.UpdateSinglePosition(tpd.TechPos, true);
                                                }
                                            }
                                        }
                                    }

                                    // Copies the edited name and fixed costs from the dialog's
                                    // work step back onto the order position. The uP snapshot
                                    // keeps the old name.
                                    fap.Bezeichnung = tpd.TechPos.Arbeitsgang.Bezeichnung;
                                    fap.FixeKosten = tpd.TechPos.Arbeitsgang.FixeKosten;

                                    // Custom fields from the dialog are stored within the same
                                    // transaction, so a rollback discards them too.
                                    tpd.Customizing.UpdateRecord();

                                    // The dialog's deletion map is passed on, so positions whose
                                    // material assignments were removed in the dialog are treated
                                    // as deleted.
                                    PositionÜbernehmen(fap, tpd.ZuLöschendeTPMZ);

                                    try
                                    {
                                        // If the quantity calculation fails, the order is reloaded
                                        // and the error is reported. The transaction is not
                                        // aborted and still commits below.
                                        MengenVerrechnen(NUR_POSITIONEN_SPEICHERN, Sollmenge, Zusatzmenge, AusschussNachProduktionsmenge);
                                    }
                                    catch (Exception ex)
                                    {
                                        Load(true);
                                        FenvitoEvents.Notification(ex);
                                    }

                                    // A non-empty assembly error list is thrown on purpose. It
                                    // lands in the same catch as a sub-order failure and appears
                                    // in one warning box together with that text.
                                    try
                                    {
                                        //Aufträge neu erstellen
                                        fap.FEAuftrag.CreateUnteraufträge(false, false);

                                        //Nach Techpos.PositionenÜbernehmen noch die Fehlerliste anzeigen
                                        if (sFehlerListeBG != "")
                                        {
                                            throw new Exception(sFehlerListeBG);
                                        }
                                    }
                                    catch (Exception exept)
                                    {
                                        MessageBox.Show(Sprachtools.Translate("Kann Unterauftrag nicht erstellen.\r\n") + exept.Message, Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }

                                    // The commit is reached even after a failed quantity
                                    // calculation or sub-order creation, because both failures are
                                    // caught above.
                                    User.Current.Datenbankverbindung.Commit();
                                }
                                catch
                                {
                                    // Any other exception rolls back everything done since
                                    // BeginTransaction and is rethrown. The finally block still
                                    // clears the progress bar and caches.
                                    User.Current.Datenbankverbindung.Rollback();
                                    throw;
                                }
                            }
                            break;
                    }
                    // The tab positions are written back for every dialog result, including
                    // Cancel.
                    mainTab = tpd.SelectedMainTab;
                    subTab = tpd.SelectedSubTab;
                }

                // History is written only after an accepted dialog whose transaction committed.
                if (bChanged)
                {
                    bool bLoged = false;
                    ArrayList listMaterialNew = new ArrayList();
                    ArrayList listTechnologieNew = new ArrayList();
                    ArrayList listRessourceNew = new ArrayList();

                    //Änderungen in das Fertigungsprotokol schreiben
                    if (fap.IstEigenfertigung)
                    {
                        // The same snapshot is rebuilt from fap after the edit, so it reflects the
                        // saved resources, material and assemblies.
                        Arbeitsgang ag = fap.TechPosition.Arbeitsgang;
                        
                        for (int lauf = 0; lauf < ag.Eigenleistung.Ressourcen.Count; lauf++)
                        {
                            EigenleistungRessourcen er = ag.Eigenleistung.Ressourcen[lauf] as EigenleistungRessourcen;
                            unterpos = new Unterpositionen();
                            unterpos.Bezeichnung = er.Ressource.Bezeichnung;
                            unterpos.Nummer = er.Ressource.Nummer;
                            unterpos.PosNr = fap.PositionsNummer;
                            unterpos.Typ = PosTyp.Ressourcen;
                            listRessourceNew.Add(unterpos);
                        }

                        for (int lauf = 0; lauf < fap.UnterPositionen.Count; lauf++)
                        {
                            FertigungsauftragPosition fpr = fap.UnterPositionen[lauf] as FertigungsauftragPosition;

                            if (fpr.Typ == PPS.Planung.Technologien.PositionsTyp.Material)
                            {
                                unterpos = new Unterpositionen();
                                unterpos.Bezeichnung = fpr.Bezeichnung;
                                unterpos.Nummer = fpr.KomponentenNummer;
                                unterpos.PosNr = fpr.PositionsNummer;
                                unterpos.Typ = PosTyp.Material;
                                listMaterialNew.Add(unterpos);
                            }

                            if (fpr.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie)
                            {
                                unterpos = new Unterpositionen();
                                unterpos.Bezeichnung = fpr.Bezeichnung;
                                unterpos.Nummer = fpr.KomponentenNummer;
                                unterpos.PosNr = fpr.PositionsNummer;
                                unterpos.Typ = PosTyp.Technologie;
                                listTechnologieNew.Add(unterpos);
                            }
                        }
                    }
                    // Loggen welche Eigenleistung-P. gelöscht wurden.
                    if (fap.IstEigenfertigung)
                    {
                        // Ressource
                        for (int lauf = 0; lauf < listeInitialRessource.Count; lauf++)
                        {
                            Unterpositionen upos = listeInitialRessource[lauf] as Unterpositionen;

                            // Each matching pair is removed from both lists and the scan restarts.
                            // break leaves the inner loop, and lauf=-1 becomes 0 after the outer
                            // increment. For example, initial [A,B] and new [B,C]: B matches,
                            // leaving [A] and [C], and the restarted scan finds no pair, so A is
                            // logged as deleted and C as added.
                            for (int ind = 0; ind < listRessourceNew.Count; ind++)
                            {
                                Unterpositionen upNew = listRessourceNew[ind] as Unterpositionen;

                                // Matching is one-to-one. Two equal initial entries against one
                                // equal new entry leave one initial entry, which is logged as
                                // deleted.
                                if (upos.Bezeichnung == upNew.Bezeichnung && upos.Nummer == upNew.Nummer)
                                {
                                    listeInitialRessource.RemoveAt(lauf);
                                    listRessourceNew.RemoveAt(ind);
                                    ind = -1;
                                    lauf = -1;
                                    break;
                                }
                            }
                        }

                        // Whatever is left in the initial list had no counterpart after the edit
                        // and is logged as a deletion.
                        for (int lauf = 0; lauf < listeInitialRessource.Count; lauf++)
                        {
                            Unterpositionen upos = listeInitialRessource[lauf] as Unterpositionen;

                            string loginfo = this.VolleNummer + "   Eigenleistung Ressource wurde gelöscht. Res.Nr.: " + upos.Nummer + " Bezeichnung: \"" + upos.Bezeichnung + "\"";
                            WindowsControlLibrary.Logging.History.SaveLogInfo(loginfo, this, WindowsControlLibrary.Logging.HistoryTables.Fertigungsauftrag);
                            bLoged = true;
                        }

                        // Whatever is left in the new list had no counterpart before the edit and
                        // is logged as an addition.
                        for (int lauf = 0; lauf < listRessourceNew.Count; lauf++)
                        {
                            Unterpositionen upos = listRessourceNew[lauf] as Unterpositionen;

                            if (upos != null)
                            {
                                string loginfo = this.VolleNummer + "   Eigenleistung Ressource wurde hinzugefügt. Res.Nr.: " + upos.Nummer + " Bezeichnung: \"" + upos.Bezeichnung + "\"";
                                WindowsControlLibrary.Logging.History.SaveLogInfo(loginfo, this, WindowsControlLibrary.Logging.HistoryTables.Fertigungsauftrag);
                                bLoged = true;
                            }
                        }

                        //Material
                        for (int lauf = 0; lauf < listeInitialMaterial.Count; lauf++)
                        {
                            Unterpositionen upos = listeInitialMaterial[lauf] as Unterpositionen;

                            for (int ind = 0; ind < listMaterialNew.Count; ind++)
                            {
                                Unterpositionen upNew = listMaterialNew[ind] as Unterpositionen;

                                // PosNr is not part of the match. A material whose name and number
                                // stay the same but whose position number changes produces no
                                // entry here.
                                if (upos.Bezeichnung == upNew.Bezeichnung && upos.Nummer == upNew.Nummer)
                                {
                                    listeInitialMaterial.RemoveAt(lauf);
                                    listMaterialNew.RemoveAt(ind);
                                    ind = -1;
                                    lauf = -1;
                                    break;
                                }
                            }
                        }

                        for (int lauf = 0; lauf < listeInitialMaterial.Count; lauf++)
                        {
                            Unterpositionen upos = listeInitialMaterial[lauf] as Unterpositionen;

                            string loginfo = this.VolleNummer + "   Eigenleistung Material wurde gelöscht. Mat.Nr.: " + upos.Nummer + " Pos.Nr.: " + upos.PosNr + " Bezeichnung: \"" + upos.Bezeichnung + "\"";
                            WindowsControlLibrary.Logging.History.SaveLogInfo(loginfo, this, WindowsControlLibrary.Logging.HistoryTables.Fertigungsauftrag);
                            bLoged = true;
                        }

                        for (int lauf = 0; lauf < listMaterialNew.Count; lauf++)
                        {
                            Unterpositionen upos = listMaterialNew[lauf] as Unterpositionen;

                            if (upos != null)
                            {
                                string loginfo = this.VolleNummer + "   Eigenleistung Material wurde hinzugefügt. Mat.Nr.: " + upos.Nummer + " Pos.Nr.: " + upos.PosNr + " Bezeichnung: \"" + upos.Bezeichnung + "\"";
                                WindowsControlLibrary.Logging.History.SaveLogInfo(loginfo, this, WindowsControlLibrary.Logging.HistoryTables.Fertigungsauftrag);
                                bLoged = true;
                            }
                        }

                        //Baugruppen
                        for (int lauf = 0; lauf < listeInitialTechnologie.Count; lauf++)
                        {
                            Unterpositionen upos = listeInitialTechnologie[lauf] as Unterpositionen;

                            for (int ind = 0; ind < listTechnologieNew.Count; ind++)
                            {
                                Unterpositionen upNew = listTechnologieNew[ind] as Unterpositionen;

                                // This check skips null entries in the new assembly list. Only
                                // this comparison loop has such a check.
                                if (upNew != null)
                                {
                                    if (upos.Nummer == upNew.Nummer && upos.Bezeichnung == upNew.Bezeichnung)
                                    {
                                        listeInitialTechnologie.RemoveAt(lauf);
                                        listTechnologieNew.RemoveAt(ind);
                                        ind = -1;
                                        lauf = -1;
                                        break;
                                    }
                                }
                            }
                        }

                        for (int lauf = 0; lauf < listeInitialTechnologie.Count; lauf++)
                        {
                            Unterpositionen upos = listeInitialTechnologie[lauf] as Unterpositionen;

                            string loginfo = this.VolleNummer + "   Eigenleistung Baugruppe wurde gelöscht. Bau.Nr.: " + upos.Nummer + " Pos.Nr.: " + upos.PosNr + " Bezeichnung: \"" + upos.Bezeichnung + "\"";
                            WindowsControlLibrary.Logging.History.SaveLogInfo(loginfo, this, WindowsControlLibrary.Logging.HistoryTables.Fertigungsauftrag);
                            bLoged = true;
                        }

                        for (int lauf = 0; lauf < listTechnologieNew.Count; lauf++)
                        {
                            Unterpositionen upos = listTechnologieNew[lauf] as Unterpositionen;
                            if (upos != null)
                            {
                                string loginfo = this.VolleNummer + "   Eigenleistung Baugruppe wurde hinzugefügt. Bau.Nr.: " + upos.Nummer + " Pos.Nr.: " + upos.PosNr + " Bezeichnung: \"" + upos.Bezeichnung + "\"";
                                WindowsControlLibrary.Logging.History.SaveLogInfo(loginfo, this, WindowsControlLibrary.Logging.HistoryTables.Fertigungsauftrag);
                                bLoged = true;
                            }
                        }
                    }
                    else
                        bLoged = false;

                    // Wenn keine Änderung an den Positionen vorgenommen wurde,
                    // dann den AG loggen
                    if (!bLoged)
                    {
                        // Written when no individual change was logged. It uses the values
                        // captured in uP before the dialog opened.
                        string loginfo = this.VolleNummer + "   Arbeitsgang wurde geändert. AG-Nr.: " + uP.Nummer + " Pos.Nr.: " + uP.PosNr + " Bezeichnung: \"" + uP.Bezeichnung + "\"";
                        WindowsControlLibrary.Logging.History.SaveLogInfo(loginfo, this, WindowsControlLibrary.Logging.HistoryTables.Fertigungsauftrag);
                    }
                }
            }
            finally
            {
                // The finally block also runs on Cancel and on rollback, so the progress bar is
                // cleared and the caches are switched off on every path inside the try.
                ProgressDialogAsync.DisposeProgressbar();
                Ressourcen.RessourcenFactory.CacheDataFromDB = false;
                Artikel.CacheDataFromDB = false;
                Arbeitsgang.CacheDataFromDB_Arbeitsgänge = false;
            }
            // The return value is the raw dialog result. It is None only if ShowDialog was never
            // reached, which here means an exception left the method.
            return retVal;
        }

        /// <summary>
        /// Skript - PositionLöschen
        /// </summary>
        public bool PositionLöschen(FertigungsauftragPosition fap)
        {
            // Forwards to the two-argument overload with its flag set to true, so script callers
            // always get that overload's behaviour for true.
            return PositionLöschen(fap, true);
        }

        #endregion
	}
}
