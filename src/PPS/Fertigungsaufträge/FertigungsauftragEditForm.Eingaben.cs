/*
 * Handles the input events of the production order edit form: picking a technology, changing
 * quantities and dates, keyboard shortcuts, deleting sub-orders, and list filter changes. Most
 * handlers follow the same path. They copy the controls into aktAuftrag with DatenUebernehmen,
 * mark it modified, recompute quantities with MengenVerrechnen where needed, then refresh the view
 * through MaskenLaden, UpdateUnteraufträgeListView or UpdatePositionen, and UpdateButtons. The
 * handlers share the form fields aktAuftrag, rootAuftrag, dbConn, isLoading, currentMousePosition
 * and the loaded flags of the history and number lists. The quantity handlers do nothing until the
 * technology handler has given the order a technology, because they return early while it has
 * none.
 */
namespace PPS.Fertigungsaufträge
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Printing;
	using WindowsControlLibrary;
	using Benutzerverwaltung;
	using Fenvito;
	using Fenvito.Data;
	using PPS.Enumerations;
	using PPS.Fertigungsaufträge.Enum;
	using Fenvito.Globalization;
	using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;

	public partial class FertigungsauftragEditForm : WindowsControlLibrary.FenvitoBaseForm
	{
		#region Tastenfunktionen

		/// <summary>
		/// Recomputes one cell of the quantities list or the times/costs list, the cell under
		/// currentMousePosition. Focus picks the list: lvMengen when it has focus, otherwise
		/// lvZeitenKosten. Nothing happens unless a row and a column both lie under the position
		/// and the row's Tag holds a position.
		/// </summary>
		private void miUmrechnenEinzeln_Click(object sender, System.EventArgs e)
		{
            // Stays null when no column lies under the position, and then the update below is
            // skipped.
            ColumnHeader aktuellerSpaltenHeader = null;
            

            FenvitoListView lvListe;

            if (lvMengen.Focused) lvListe = lvMengen;
            else lvListe = lvZeitenKosten;
            // Without a stored click position, the current screen cursor position is used,
            // converted to coordinates of that list.
            if (currentMousePosition.IsEmpty) currentMousePosition = lvListe.PointToClient(Control.MousePosition);
            

            

            // The range check accepts only an index that Columns holds, so a negative or too-large
            // result leaves the header null instead of throwing.
            int selectedHeaderIndex = lvListe.GetColumnHeaderIndexAt(currentMousePosition);
            if (selectedHeaderIndex >= 0 && selectedHeaderIndex < lvListe.Columns.Count)
                aktuellerSpaltenHeader = lvListe.Columns[selectedHeaderIndex];

            // get the item that was right-clicked
            ListViewItem selectedItem = lvListe.GetItemAt(currentMousePosition.X, currentMousePosition.Y);
            if (selectedItem != null && aktuellerSpaltenHeader != null)
            {
                // The cast requires the Tag to be a FertigungsauftragPosition or null; a Tag of
                // any other type throws InvalidCastException.
                FertigungsauftragPosition aktPos = (FertigungsauftragPosition)selectedItem.Tag;
                if (aktPos != null)
                {
                    // Focus is tested again here so that the list chosen above gets its matching
                    // update method, together with that list's own column count.
                    if (lvMengen.Focused)
                    {
                        // This needs a column under the position, which is checked above.
                        UpdateColumnListviewMengeText(selectedItem, aktPos, aktuellerSpaltenHeader.Index, lvMengen.Columns.Count);
                    }
                    else
                    {
                        UpdateColumnListviewZeitenText(selectedItem, aktPos, aktuellerSpaltenHeader.Index, lvZeitenKosten.Columns.Count);
                    }
                }
            }
        }

       


        /// <summary>
        /// Builds a new order from the technology picked in ucTechnologie. Each rejection clears
        /// the selection and returns: no base article, a customer-supplied part the user declines,
        /// a validity question answered No, or a technology that is not certified. On acceptance it
        /// sets units, dates and drawing data, calls DatenUebernehmen, computes quantities without
        /// saving, rebuilds the sub-orders and documents, and reloads the mask. Any exception
        /// deletes and resets the order and disables saving.
        /// </summary>
        private void ucTechnologie_AuswahlGeändert(object sender, System.EventArgs e)
        {
            try
            {
                // A cleared selection, which is what every rejection below leaves, and an order
                // that is not new both end here without changes.
                if ((ucTechnologie.Technologie == null) || (!aktAuftrag.IsNew))
                    return;

                if (ucTechnologie.Technologie.BasisArtikel == null)
                {
                    FenvitoEvents.Notification(Sprachtools.Translate("Die Technologie wird nicht von einem Basisartikel referenziert und kann deshalb nicht verwendet werden!"));
                    ucTechnologie.Technologie = null;
                    return;
                }

                // The user must confirm, because, as the message says, the technology holds a
                // customer-supplied part directly or in a sub-assembly; answering No clears the
                // selection.
                if (ucTechnologie.Technologie.CheckTechaufKBS())
                {
                    if (MessageBox.Show(Sprachtools.Translate("Diese Technologie enthält entweder direkt oder " + 
                        "in einer Unterbaugruppe eine Kundenbeistellung.\r\nWollen Sie wirklich einen Lagerauftrag " +
                        "erstellen?\r\nKundenbeistellungen können darin nicht verwendet werden, da diese immer einem " +
                        "speziellen Kunden zugeordnet sind."),
                        Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        ucTechnologie.Technologie = null;
                        return;
                    }
                }

                if (ucTechnologie.Technologie.BasisArtikel != null)
                    ucBGLager.Lagerplatz = ucTechnologie.Technologie.BasisArtikel.DefaultLager;

                // All three quantity fields get the lot size's current unit and its category, so
                // target, extra and additional quantities are entered in the same unit.
                ucZusatzmenge.EinheitKategorie = ucTechnologie.Technologie.Losgröße.AktEinheit.Kategorie;
                ucZusatzmenge.Einheit = ucTechnologie.Technologie.Losgröße.AktEinheit;
                ucSollmenge.EinheitKategorie = ucTechnologie.Technologie.Losgröße.AktEinheit.Kategorie;
                ucSollmenge.Einheit = ucTechnologie.Technologie.Losgröße.AktEinheit;
                ucMehrmenge.EinheitKategorie = ucTechnologie.Technologie.Losgröße.AktEinheit.Kategorie;
                ucMehrmenge.Einheit = ucTechnologie.Technologie.Losgröße.AktEinheit;

                // Re-picking the technology the order already has stops after the units are set,
                // so its quantities, positions and documents are not rebuilt.
                if ((aktAuftrag.Technologie != null) && (ucTechnologie.TechnologieID == aktAuftrag.Technologie.ID))
                    return;

                // An empty quantity field starts at 0 in the standard unit of the lot size
                // category, so MengenVerrechnen below always receives a value for target and extra
                // quantity.
                if (ucSollmenge.WertEinheit == null)
                {
                    ucSollmenge.WertEinheit = new WertEinheit(0.0m, Einheiten.GetStandardEinheit(ucTechnologie.Technologie.Losgröße.AktEinheit.Kategorie));
                }
                if (ucZusatzmenge.WertEinheit == null)
                {
                    ucZusatzmenge.WertEinheit = new WertEinheit(0.0m, Einheiten.GetStandardEinheit(ucTechnologie.Technologie.Losgröße.AktEinheit.Kategorie));
                }
                if (ucMehrmenge.WertEinheit == null)
                {
                    ucMehrmenge.WertEinheit = new WertEinheit(0.0m, Einheiten.GetStandardEinheit(ucTechnologie.Technologie.Losgröße.AktEinheit.Kategorie));
                }

                // Validity is judged against the order's creation date. For an order with no
                // creation date, the database server's current time is used instead of the local
                // clock.
                FenvitoDate obsadex_geändertAm = aktAuftrag.AngelegtAm != null ? aktAuftrag.AngelegtAm : new FenvitoDate(dbConn.GetDateTime());
                string zusatzmeldung = "";

                // Only one warning is shown. "Not yet valid" is tested first, so the expiry
                // question is not asked when the start date already fails. With both dates in
                // range the message stays empty and no question appears.
                if (ucTechnologie.Technologie.GültigAb != null && ucTechnologie.Technologie.GültigAb > obsadex_geändertAm)
                {
                    zusatzmeldung = "Die angelegte Technologie ist erst gültig ab: " + ucTechnologie.Technologie.GültigAb + "\nTrotzdem verwenden?";
                }
                else if (ucTechnologie.Technologie.GültigBis != null && ucTechnologie.Technologie.GültigBis.Date < obsadex_geändertAm)
                {
                    zusatzmeldung = "Die angelegte Technologie nicht mehr gültig seit: " + ucTechnologie.Technologie.GültigBis + "\nTrotzdem verwenden?";
                }

                if (zusatzmeldung != "" && MessageBox.Show(zusatzmeldung, Sprachtools.Translate("Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    ucTechnologie.Technologie = null;
                    return;
                }

                // Certification is checked after the validity question, so a technology that is
                // not certified is rejected even after a Yes. Unlike the earlier rejections, this
                // one also empties the three quantity fields.
                if (ucTechnologie.Technologie.Status != TechnologieStatus.Zertifiziert)
                {
                    MessageBox.Show(Sprachtools.Translate("Die gewünschte Technologie ist nicht zertifiziert und kann deshalb nicht verwendet werden!"), Sprachtools.Translate("Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ucTechnologie.Technologie = null;
                    ucSollmenge.WertEinheit = null;
                    ucZusatzmenge.WertEinheit = null;
                    ucMehrmenge.WertEinheit = null;
                    return;
                }

                // The creation date is filled only when empty, using the local clock. The wish
                // start, one hour from now, and the wish finish, ten years ahead, are overwritten
                // each time a technology is taken.
                if (dtAngelegt.FenvitoValue == null)
                    dtAngelegt.FenvitoValue = new FenvitoDate(DateTime.Now);
                
                dtWunschstart.FenvitoValue = new FenvitoDate(DateTime.Now.AddHours(1.0));
                dtWunschFertig.FenvitoValue = new FenvitoDate(DateTime.Now.AddYears(10));

                // Drawing number and versions are copied from the base article into the order
                // first, and the fields then show the order's values.
                aktAuftrag.ZeichnungsNummer = ucTechnologie.Technologie.BasisArtikel.Zeichnungsnummer;
                aktAuftrag.Version = ucTechnologie.Technologie.BasisArtikel.Version;
                aktAuftrag.VersionVon = ucTechnologie.Technologie.BasisArtikel.VersionVon;

                tbZeichnungsNummer.Text = aktAuftrag.ZeichnungsNummer;
                tbVersion.Text = aktAuftrag.Version;
                zdtVersionVon.FenvitoValue = aktAuftrag.VersionVon;

                //// Übernommen vom Ableger.
                if ((aktAuftrag.Sollmenge == null) || aktAuftrag.Sollmenge.Wert == 0)
                    aktAuftrag.Sollmenge = new WertEinheit(0.0m, Einheiten.GetStandardEinheit(ucTechnologie.Technologie.Losgröße.AktEinheit.Kategorie));

                DatenUebernehmen();
                // Without a Bearbeiter DatenUebernehmen stops after its note and leaves the order
                // unbuilt; the user picks one and goes on, and Speichern builds it.
                if (aktAuftrag.Technologie == null)
                    return;
                // NICHT_SPEICHERN computes the quantities of the order and its positions without
                // the save flag. The sub-order list is then rebuilt from the result.
                aktAuftrag.MengenVerrechnen(Fertigungsauftrag.NICHT_SPEICHERN,
                ucSollmenge.WertEinheit, ucZusatzmenge.WertEinheit, aktAuftrag.Technologie.AusschussNachProduktionsmenge);
                UpdateUnteraufträgeListView();		// neu rechnen
                aktAuftrag.CopyDoks(aktAuftrag);

                // Without a main position, only the order's own documents are shown. With one,
                // Initialize selects an area before each Activate: first the production documents
                // of the order, then the article documents of the main position's base article,
                // keyed by its default variant's article number.
                if (aktAuftrag.HauptPosition == null)
                    docControl.Activate(aktAuftrag.ID, aktAuftrag.VolleNummer);
                else
                {
                    docControl.Initialize("Fertigungsdokumente");
                    docControl.Activate(aktAuftrag.ID, aktAuftrag.VolleNummer,
                        new DocPfad(User.Current).PPS_Fertigung, 1, false);
                    docControl.Initialize("Artikeldokumente");	// Bereich ändern!
                    docControl.Activate(aktAuftrag.HauptPosition.WaWiArtikel.BasisArtikel.ArtikelID,
                        aktAuftrag.HauptPosition.WaWiArtikel.BasisArtikel.DefaultVariante.Artikelnummer.ToString(),
                        new DocPfad(User.Current).Artikel, 1, true);
                }
                // Sperre auflösen um Benutzer neues Material, Mehrmenge und FA-Start erfassen zu lassen
                lvPositionen.Protected = false;

                // The mask is filled from the rebuilt order first; the filter and the buttons then
                // follow the new state.
                MaskenLaden();
                UpdateFilter();
                UpdateButtons();
            }
            catch (Exception ex)
            {
                // TechKopie is set before Delete. Afterwards technology and main position are
                // cleared and SetNew marks the order as new again, which leaves a new order
                // without a technology and with the save button disabled.
                FenvitoEvents.Notification(ex);
                if (aktAuftrag != null)
                {
                    aktAuftrag.TechKopie = true;
                    aktAuftrag.Delete();
                    aktAuftrag.Technologie = null;
                    aktAuftrag.HauptPosition = null;
                    aktAuftrag.SetNew();
                }
                buSpeichern.Enabled = false;
            }
            finally
            {
                // Wenn die Technologie keine Mengenposition aufweist, wird ein Plan-Übernahme Dialog angezeigt
                // Dies würde die Form in einen modalen Zustand bringen. => teilweise kein Schließen bzw. Bestätigen möglich
                BringToFront();
                // The finally block also runs on every early return above, so the form comes to
                // the front after each rejection dialog too.
                Activate();
            }
        }

       		

        /// <summary>
        /// Takes a changed target quantity into the order and recomputes. Unlike the extra-quantity
        /// handler, it passes the flag POSITIONEN_UND_UA_SPEICHERN instead of NICHT_SPEICHERN.
        /// </summary>
        private void ucSollmenge_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Returns while there is no order or no technology, and while the form is being
            // disposed, so closing the form starts no recalculation.
            if ((aktAuftrag == null) || (aktAuftrag.Technologie == null) || (this.Disposing))
                return;

            if (aktAuftrag.Sollmenge != ucSollmenge.WertEinheit)
            {
                aktAuftrag.Sollmenge = ucSollmenge.WertEinheit;
                aktAuftrag.SetModified();
                // What was typed in the other fields is taken first, as the date fields' handlers
                // take it: MaskenLaden below fills every field from the order.
                DatenUebernehmen();
                // The main position's target quantity and EF quantity are both set to the order's
                // MengeGesamt before the recalculation runs.
                aktAuftrag.HauptPosition.SollMenge = aktAuftrag.MengeGesamt;
                aktAuftrag.HauptPosition.MengeEF = aktAuftrag.MengeGesamt;
                try
                {
                    // The progress bar is disposed on both paths. On failure the user is notified
                    // and Reject is called on the order, while the target quantity field keeps the
                    // new value.
                    ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Sollmenge wird geändert..."));
                    aktAuftrag.MengenVerrechnen(Fertigungsauftrag.POSITIONEN_UND_UA_SPEICHERN,
                        ucSollmenge.WertEinheit, ucZusatzmenge.WertEinheit, aktAuftrag.Technologie.AusschussNachProduktionsmenge);
                    MaskenLaden();
                    UpdateUnteraufträgeListView();
                    ProgressDialogAsync.DisposeProgressbar();
                }
                catch (Exception ex)
                {
                    ProgressDialogAsync.DisposeProgressbar();
                    FenvitoEvents.Notification(ex);
                    aktAuftrag.Reject();
                }
            }

        }

        /// <summary>
        /// Same steps as the target quantity handler, but for the extra quantity and with
        /// NICHT_SPEICHERN, so positions and sub-orders are recomputed without the save flag.
        /// </summary>
        private void ucZusatzmenge_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ((aktAuftrag == null) || (aktAuftrag.Technologie == null) || (this.Disposing))
                return;

            if (aktAuftrag.Zusatzmenge != ucZusatzmenge.WertEinheit)
            {
                aktAuftrag.Zusatzmenge = ucZusatzmenge.WertEinheit;
                aktAuftrag.SetModified();
                // What was typed in the other fields is taken first, as the date fields' handlers
                // take it: MaskenLaden below fills every field from the order.
                DatenUebernehmen();
                aktAuftrag.HauptPosition.SollMenge = aktAuftrag.MengeGesamt;
                aktAuftrag.HauptPosition.MengeEF = aktAuftrag.MengeGesamt;
                try
                {
                    ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Zusatzmenge wird geändert..."));
                    aktAuftrag.MengenVerrechnen(Fertigungsauftrag.NICHT_SPEICHERN,
                        ucSollmenge.WertEinheit, ucZusatzmenge.WertEinheit, aktAuftrag.Technologie.AusschussNachProduktionsmenge);
                    MaskenLaden();
                    UpdateUnteraufträgeListView();
                    ProgressDialogAsync.DisposeProgressbar();
                }
                catch (Exception ex)
                {
                    ProgressDialogAsync.DisposeProgressbar();
                    FenvitoEvents.Notification(ex);
                    aktAuftrag.Reject();
                }
            }

        }

        /// <summary>
        /// Recomputes quantities when the additional quantity field is validated. It copies no
        /// field into the order, shows no progress bar, and refreshes only the positions and the
        /// sub-order list, not the whole mask.
        /// </summary>
        private void ucMehrmenge_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ((aktAuftrag == null) || (aktAuftrag.Technologie == null) || (this.Disposing))
                return;

            if (aktAuftrag.Zusatzmenge != ucZusatzmenge.WertEinheit)
            {

                aktAuftrag.HauptPosition.SollMenge = aktAuftrag.MengeGesamt;
                aktAuftrag.HauptPosition.MengeEF = aktAuftrag.MengeGesamt;
                try
                {
                    aktAuftrag.MengenVerrechnen(Fertigungsauftrag.NICHT_SPEICHERN,
                        ucSollmenge.WertEinheit, ucZusatzmenge.WertEinheit, aktAuftrag.Technologie.AusschussNachProduktionsmenge);
                    UpdatePositionen();
                    UpdateUnteraufträgeListView();
                }
                catch (Exception ex)
                {
                    FenvitoEvents.Notification(ex);
                    aktAuftrag.Reject();
                }
            }
        }

        /// <summary>
        /// Maps the keys configured in FenvitoTastenBelegung to the menu handlers. Handlers are
        /// called with null sender and arguments, so each must check its own enabled state, as
        /// miAussteuern_Click does. Every matched key returns true and goes no further.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // The save key returns true here and runs nothing else in this method.
            if (keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.Speichern))
            {
                {
                    return true;
                }
            }
            else if (keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.Einsteuern))
            {
                {
                    miEinsteuern_Click(null, null);
                    return true;
                }
            }
            else if (keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.Fertigstellen))
            {
                {
                    miFertigstellen_Click(null, null);
                    return true;
                }
            }
            else if (keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.Aussteuern))
            {
                {
                    miAussteuern_Click(null, null);
                    return true;
                }
            }
            else if (keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.Materialliste))
            {
                {
                    miMaterialliste_Click(null, null);
                    return true;
                }
            }
            else if (keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.Fertigmeldeschein))
            {
                {
                    miProdDLSchein_Click(null, null);
                    return true;
                }
            }
            else if (keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.Lohnschein))
            {
                {
                    miLohnschein_Click(null, null);
                    return true;
                }
            }
            else if (keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.Dokumente))
            {
                {
                    Funktionen();
                    return true;
                }
            }
            else if (keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.Aktualisieren))
            {
                // Refresh is handled only for an order that has a technology; otherwise the key
                // falls through to the base class.
                if ((aktAuftrag != null) && (aktAuftrag.Technologie != null))
                {
                    miNeuLaden_Click(null, null);
                    return true;
                }
            }
            else if ((keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.Loeschen))
                && (this.lvListeUnteraufträge.Focused)
                && (this.lvListeUnteraufträge.SelectedItems.Count > 0)
                && (!lvListeUnteraufträge.Protected)
                && (PermSet.Delete))
            {

                // Reached only when the sub-order list has focus and a selection, is not
                // protected, and delete permission is set. Otherwise the delete key falls through
                // to the Escape test and then the base class.
                TreeListViewItem lviUnterauftrag = (lvListeUnteraufträge.SelectedItems[0]);
                // The Tag holds the order ID as an int, so the order open in this form cannot be
                // deleted from its own sub-order list.
                if ((lviUnterauftrag.Tag != null) && ((int)(lviUnterauftrag.Tag) == aktAuftrag.ID))
                {
                    MessageBox.Show(Sprachtools.Translate("Ein Fertigungsauftrag kann nicht gelöscht werden, solange er geöffnet ist."),
                        Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return true;
                }

                // Deletion is also refused when the selected item has the open order anywhere in
                // its subtree.
                if (InBranch(lviUnterauftrag))
                {
                    MessageBox.Show(Sprachtools.Translate("Der Fertigungsauftrag kann nicht gelöscht werden, weil er den aktuellen Auftrag als Unterauftrag enth\u00e4lt."),
                        Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return true;
                }

                // Sequence: load the order, take edit mode with QueryEditmode, then ask. A No
                // leaves edit mode. gesperrterAuftrag is set only after QueryEditmode returns, so
                // the catch releases edit mode only when it was taken.
                int id;
                Fertigungsauftrag gesperrterAuftrag = null;
                try
                {
                    id = (int)(this.lvListeUnteraufträge.SelectedItems[0].Tag);
                    // An ID that IsValidID rejects skips the deletion without any message, but the
                    // list below is still rebuilt.
                    if (DatensatzToolkit.IsValidID(id))
                    {
                        Fertigungsauftrag auftrag = new Fertigungsauftrag(id);
                        auftrag.QueryEditmode();
                        gesperrterAuftrag = auftrag;
                        if (MessageBox.Show(Sprachtools.Translate("Soll der Unterauftrag {0} wirklich unwiderruflich gelöscht werden?", auftrag.VolleNummer),
                            Sprachtools.Translate("Auftrag löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            auftrag.Delete();
                        }
                        else
                        {
                            auftrag.LeaveEditmode();
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (gesperrterAuftrag != null)
                        gesperrterAuftrag.LeaveEditmode();
                    MessageBox.Show(Sprachtools.Translate("Fehler beim L\u00f6schen des L\u00f6schen des Fertigungsauftrags. {0}", ex.Message),
                        Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return true;
                }
                // The cached sub-orders of rootAuftrag are cleared before the list is rebuilt.
                // This happens after a deletion and also after a No.
                rootAuftrag.UnterAufträge.Clear();
                UpdateUnteraufträgeListView();	// neu rechnen

                return true;
            }
            else if (keyData == Keys.Escape)
            {
                {
                    // Escape closes the form. The Closing handler then sets DialogResult to OK.
                    Close();
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        // Prüft, ob ein Lageraufrag in einem ListviewTreeItem geöffnet ist
        private bool InBranch(TreeListViewItem lviUnterauftrag)
        {
            // Depth-first search: the item itself, then each child in turn, returning true at the
            // first Tag equal to aktAuftrag.ID. An item whose Tag is null is not a match, but its
            // children are still searched. Example: root A with child B, whose child is the open
            // order, gives true through B's recursion.
            if ((lviUnterauftrag.Tag != null) && ((int)(lviUnterauftrag.Tag) == aktAuftrag.ID))
                return true;
            foreach (TreeListViewItem unterAuftrag in lviUnterauftrag.Items)
            {
                if (InBranch(unterAuftrag))
                    return true;
            }
            return false;
        }

        private void dtEinsteuernBis_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The date checks only warn. e.Cancel is never set, so focus moves on and the past
            // date is kept. "Past" means before the database server's date.
            if ((dtEinsteuernBis.FenvitoValue != null) && (dtEinsteuernBis.FenvitoValue.Date < dbConn.GetDate()))
            {
                MessageBox.Show(Sprachtools.Translate("Das Datum darf nicht in der Vergangenheit liegen."),
                    Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            if (aktAuftrag != null)
            {
                // Only a changed date is copied into the order through DatenUebernehmen and marked
                // modified; the buttons are updated in either case.
                if (aktAuftrag.EinzusteuernBis != dtEinsteuernBis.FenvitoValue)
                {
                    DatenUebernehmen();
                    aktAuftrag.SetModified();
                }
                UpdateButtons();
            }
        }

        private void dtWunschstart_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (dtWunschstart.FenvitoValue != null)
            {
                // The past-date warning appears only while the order has no stored wish start, so
                // an already saved start may lie in the past without a warning. The check against
                // the finish date runs only when the past warning was not shown.
                if ((dtWunschstart.FenvitoValue.Date < dbConn.GetDate()) && (aktAuftrag.WunschStart == null))
                {
                    MessageBox.Show(Sprachtools.Translate("Das Datum darf nicht in der Vergangenheit liegen."),
                        Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if ((dtWunschFertig.FenvitoValue != null) && (dtWunschstart.FenvitoValue.Date > dtWunschFertig.FenvitoValue.Date))
                {
                    MessageBox.Show(Sprachtools.Translate("Das Datum darf nicht nach dem Fertigstellungsdatum liegen."),
                        Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

            if (aktAuftrag != null)
            {
                if (aktAuftrag.WunschStart != dtWunschstart.FenvitoValue)
                {
                    DatenUebernehmen();
                    aktAuftrag.SetModified();
                }
                UpdateButtons();
            }
        }

        private void dtWunschFertig_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (dtWunschFertig.FenvitoValue != null)
            {
                // Same rule as for the wish start: the past-date warning applies only while the
                // order has no stored wish finish, and otherwise the order against the start date
                // is checked.
                if ((dtWunschFertig.FenvitoValue.Date < dbConn.GetDate()) && (aktAuftrag.WunschFertig == null))
                {
                    MessageBox.Show(Sprachtools.Translate("Das Datum 'FA-Start' darf nicht in der Vergangenheit liegen."),
                        Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if ((dtWunschstart.FenvitoValue != null) && (dtWunschFertig.FenvitoValue.Date < dtWunschstart.FenvitoValue.Date))
                {
                    MessageBox.Show(Sprachtools.Translate("Das Datum 'FA-Start' darf nicht vor dem Startdatum liegen."),
                        Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

            if (aktAuftrag != null)
            {
                if (aktAuftrag.WunschFertig != dtWunschFertig.FenvitoValue)
                {
                    DatenUebernehmen();
                    aktAuftrag.SetModified();
                }
                UpdateButtons();
            }
        }

        /// <summary>
        /// Fills the storage and serial-number controls from the selected position. isLoading is
        /// set while they are filled, so ucUnterBGLager_AuswahlGeändert ignores these programmatic
        /// changes.
        /// </summary>
        private void lvUnterBGLager_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // With no selection or a protected list, both controls are emptied and locked.
            if (lvBGLager.SelectedItems.Count == 0 || lvBGLager.Protected)
            {
                isLoading = true;
                ucBGLager.LagerBereich = null;
                ucBGLager.Protected = true;
                ucBGSeriennr.WertEinheit = null;
                ucBGSeriennr.Protected = true;
                isLoading = false;
            }

            // Storage and serial number stay editable only while the order is Erstellt, Terminiert
            // or Disponiert.
            bool beschaffbar = (aktAuftrag.Status == FertigungsauftragStatus.Erstellt ||
                aktAuftrag.Status == FertigungsauftragStatus.Terminiert ||
                aktAuftrag.Status == FertigungsauftragStatus.Disponiert);

            // With a selection, this block runs after the one above even for a protected list, and
            // sets protection from the status alone.
            if (lvBGLager.SelectedItems.Count != 0)
            {
                FertigungsauftragPosition auftragPos = (FertigungsauftragPosition)lvBGLager.SelectedItems[0].Tag;

                isLoading = true;
                ucBGLager.Lagerplatz = auftragPos.Lagerplatz;
                ucBGLager.Protected = !beschaffbar;
                ucBGSeriennr.WertEinheit = auftragPos.SeriennrMenge;
                // The serial-number field also needs a position that requires serial numbers;
                // either condition alone locks it.
                ucBGSeriennr.Protected = (!beschaffbar || (!auftragPos.IstSeriennummerpflichtig));
                isLoading = false;
            }
        }

        /// <summary>
        /// Writes the storage place chosen by the user into the selected position and updates its
        /// cell. Changes made while isLoading is set are skipped.
        /// </summary>
        private void ucUnterBGLager_AuswahlGeändert(object sender, System.EventArgs e)
        {
            if (lvBGLager.SelectedItems.Count == 0)
                return;

            if (isLoading) return;

            FertigungsauftragPosition auftragPos = (FertigungsauftragPosition)lvBGLager.SelectedItems[0].Tag;

            // Lage ändern je nach Zustand min/benötigt
            auftragPos.Lagerplatz = ucBGLager.Lagerplatz;

            // Anzeige anpassen.
            lvBGLager.SelectedItems[0].SubItems[chBGLager.Index].Text = auftragPos.Lagerbezeichnung;
            auftragPos.SetModified();
        }

        /// <summary>
        /// Copies the serial-number quantity into the selected position once the field has been
        /// validated, and marks that position modified.
        /// </summary>
        private void ucBGSeriennr_Validated(object sender, System.EventArgs e)
        {

            if (lvBGLager.SelectedItems.Count == 0)
                return;

            FertigungsauftragPosition auftragPos = (FertigungsauftragPosition)lvBGLager.SelectedItems[0].Tag;
            auftragPos.SeriennrMenge = ucBGSeriennr.WertEinheit;
            auftragPos.SetModified();
        }

        /// <summary>
        /// This filter is ignored while IsLoading is set. Clearing lvHistoryGeladen marks the
        /// history list as not loaded before the tab handler is called directly.
        /// </summary>
        private void cobFilterArbeitsgang_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            if (!IsLoading)
            {
                lvHistoryGeladen = false;
                tcFormular_SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// Same as the work step filter, but without the IsLoading check.
        /// </summary>
        private void ucFilterPersonal_AuswahlGeändert(object sender, System.EventArgs e)
        {
            lvHistoryGeladen = false;
            tcFormular_SelectedIndexChanged(null, null);
        }

        private void ucHistoryMaschine_AuswahlGeändert(object sender, System.EventArgs e)
        {
            lvHistoryGeladen = false;
            tcFormular_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// The number filter and the serial and batch text boxes clear lvNummernGeladen in the same
        /// way and call the tab handler; the text boxes do this on every keystroke.
        /// </summary>
        private void cobNummernFilter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            lvNummernGeladen = false;
            tcFormular_SelectedIndexChanged(null, null);
        }

        private void tbSeriennummer_TextChanged(object sender, System.EventArgs e)
        {
            lvNummernGeladen = false;
            tcFormular_SelectedIndexChanged(null, null);
        }

        private void tbChargennummer_TextChanged(object sender, System.EventArgs e)
        {
            lvNummernGeladen = false;
            tcFormular_SelectedIndexChanged(null, null);
        }

        private void miArchivieren_Click(object sender, System.EventArgs e)
        {
            Archivieren();
        }

        /// <summary>
        /// Because ProcessCmdKey calls this with null arguments, the enabled states are checked
        /// here. DatensatzSperren must succeed before anything changes, and buttons and mask are
        /// refreshed only when Aussteuern reports success.
        /// </summary>
        private void miAussteuern_Click(object sender, System.EventArgs e)
        {
            if (!buFunktionen.Enabled || !miAussteuern.Enabled)
                return;

            if (!DatensatzSperren())
                return;

            // Auftrag in aller Regel nach einer der Fertigstell-/Aussteuer-Aktionen zuletzt ausgeführt
            miLetztesFunktionen = miAussteuern;

            if (FertigungsauftragAktionen.Aussteuern(aktAuftrag))
            {
                UpdateButtons();
                MaskenLaden();
            }
        }

        /// <summary>
        /// Same pattern as the other date fields: warn about a past date, copy a changed value into
        /// the order, then update the buttons.
        /// </summary>
        private void dtFrühester_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ((dtFrühester.FenvitoValue != null) && (dtFrühester.FenvitoValue.Date < dbConn.GetDate()))
            {
                MessageBox.Show(Sprachtools.Translate("Das Datum 'Fr\u00fchestes Ende' darf nicht in der Vergangenheit liegen."),
                    Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            if (aktAuftrag != null)
            {
                if (aktAuftrag.FruehestensFertigAm != dtFrühester.FenvitoValue)
                {
                    DatenUebernehmen();
                    aktAuftrag.SetModified();
                }
                UpdateButtons();
            }
        }
        /// <summary>
        /// Same pattern for the latest start date.
        /// </summary>
        private void dtSpätester_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ((dtSpätester.FenvitoValue != null) && (dtSpätester.FenvitoValue.Date < dbConn.GetDate()))
            {
                MessageBox.Show(Sprachtools.Translate("Das Datum 'Spätester Start' darf nicht in der Vergangenheit liegen."),
                    Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            if (aktAuftrag != null)
            {
                if (aktAuftrag.SpaetestensBeginnAm != dtSpätester.FenvitoValue)
                {
                    DatenUebernehmen();
                    aktAuftrag.SetModified();
                }
                UpdateButtons();
            }
        }

        /// <summary>
        /// Every way of closing the form, Escape included, sets the dialog result to OK.
        /// </summary>
        private void FertigungsauftragEditForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        #endregion
        /// <summary>
        /// The position is stored in the list's client coordinates for any mouse button, and
        /// miUmrechnenEinzeln_Click reads it later. Only the right button opens the context menu,
        /// at that same point.
        /// </summary>
        private void lvMengen_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            currentMousePosition = new System.Drawing.Point(e.X, e.Y);

            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                contextMenu1.Show((Control)lvMengen, new System.Drawing.Point(e.X, e.Y));
            }
        }
    }
}
