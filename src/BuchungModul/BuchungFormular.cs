/*
 * Provides the booking entry form. A booking is entered either on a standard tab (debit and credit
 * account, amount, tax) or on an OP tab, where a payment is set against one or more selected open
 * items (offene Posten) with their cash discount. UpdateButtons sets the buttons from the state of
 * aktBuchung. MaskenLaden and the MaskeLaden* helpers copy booking and account data into the
 * controls while isLoading is set. MaskenLaden(OffenePosten) rebuilds aktBuchung.OPs from the list
 * selection and works out and saves the discount per item. Neu opens a fresh mask for the active
 * tab, and Speichern goes through BuchenPrüfen, which validates and asks for confirmation before
 * Verbuchen or KostenstellenBuchen does the posting.
 */
#region Using Directives

using System;
using System.Data;
using System.Windows.Forms;

using Fenvito.Globalization;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;

using Benutzerverwaltung;
using Stammdaten;
using WaWi;
using FiBuModul;
using FormularModul;


#endregion

namespace BuchungModul
{
    public partial class BuchungFormular : FenvitoBaseForm
    {
        /// <summary>
        /// Sets every toolbar button from aktBuchung, editiermodus, aktSitzung and the OP list
        /// selection. Without a current booking, only buNeu stays enabled.
        /// </summary>
        protected override void UpdateButtons()
        {
            
            if (aktBuchung != null)
            {
                buNeu.Enabled = true;
                // Editing needs the form outside edit mode and a booking whose StapelKennzeichen
                // is None. A single selected OP below overrides this.
                buBearbeiten.Enabled = !editiermodus && aktBuchung.StapelKennzeichen == StapelKennzeichenTyp.None;
                buVerwerfen.Enabled = aktBuchung.Modified || aktBuchung.IsNew;
                // For a new booking this is false here. The OP-tab branch below can re-enable it
                // once a payment amount is entered.
                buSpeichern.Enabled = !aktBuchung.IsNew && aktBuchung.Modified;
                buLöschen.Enabled = !aktBuchung.IsNew && aktBuchung.StapelKennzeichen == StapelKennzeichenTyp.None;
                // Ending the session needs an active session and no edit in progress.
                buSitzungEnde.Enabled = (aktSitzung != null && aktSitzung.Aktiv && !editiermodus);
                buSpeichern.Text = aktBuchung.IsNew ? "Buchen-F2" : "Speichern-F2";

                // Exactly one selected open item always enables Bearbeiten, because Bearbeiten
                // then opens the edit dialog for that item.
                if (opSuchPanel.OPListView.SelectedItems.Count == 1)
                {
                    buBearbeiten.Enabled = true;
                }

                // On the standard tab, a non-zero amount makes every button update rerun the
                // amount's Validated handler directly, with null sender and arguments.
                if (aktBuchung.IsNew && tcFormular.SelectedTab == tabStandard && tbBetrag.Value != 0)
                {
                    tbBetrag_Validated(null, null);
                }

                // On the OP tab, a non-zero payment amount enables OP booking, saving and booking
                // without OP. Skonto needs exactly one selected item.
                if (aktBuchung.IsNew && tcFormular.SelectedTab == tabOP && tbZahlungsbetrag.Value != 0)
                {
                    buOPBuchen.Enabled = true;
                    buSpeichern.Enabled = true;
                    buOhneOP.Enabled = true;
                    buSkonto.Enabled = opSuchPanel.OPListView.SelectedItems.Count == 1;
                }

                // Returning here keeps the no-booking reset below from overwriting the states just
                // set.
                return;
            }

            buNeu.Enabled = true;
            buBearbeiten.Enabled = false;
            buVerwerfen.Enabled = false;
            buSpeichern.Enabled = false;
            buLöschen.Enabled = false;
            buSitzungEnde.Enabled = false;
        }

        /// <summary>
        /// Returns true on every path. When the record is modified, Verwerfen runs first; it acts
        /// only while buVerwerfen is enabled, and it rejects the booking and closes the form.
        /// </summary>
        protected override bool Speicherabfrage()
        {
            if (Datensatz != null)
            {
                if (Datensatz.Modified)
                {
                    Verwerfen();
                    return true;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Fills the standard tab from aktBuchung. isLoading is set for the duration and reset on
        /// both the normal and the exception path.
        /// </summary>
        protected override void MaskenLaden()
        {
            isLoading = true;

            try
            {
                // An empty string clears any error mark left on the tab control.
                errorProvider1.SetError(tcFormular, "".Translate());

                if (aktBuchung != null)
                {
                    ucSitzung1.SitzungID = aktBuchung.SitzungID;

                    ucKontoSoll.Konto = aktBuchung.KontoSoll;
                    ucKontoHaben.Konto = aktBuchung.KontoHaben;

                    // Buchungsinformationen laden
                    cbPeriodischbuchen.Checked = aktBuchung.PeriodischVerbuchen;
                    cobBuchText.Text = aktBuchung.BuchungText.ToString();
                    tbBetrag.Value = aktBuchung.Betrag;
                    tbBelegNr1.Text = aktBuchung.Belegnummer1.ToString();
                    tbBelegNr2.Text = aktBuchung.Belegnummer2.ToString();
                    // Only the first entry of SteuerBetrag is shown in the tax field.
                    tbSteuer.Value = aktBuchung.SteuerBetrag[0];
                    tbBelegdatum.Value = aktBuchung.Belegdatum;
                    ucStSchl1.StSchlID = aktBuchung.AktStSchl.ID;
                    tbBearbeiter.Text = aktBuchung.Bearbeiter;

                    // The account panels are filled after the account pickers are set, from the
                    // same aktBuchung accounts.
                    MaskeLadenKontoHaben();
                    MaskeLadenKontoSoll();

                    // Offene Posten leeren
                    LeereMaskeLaden(tabOP);
                }
                else
                {
                    // Without a current booking, every control on the tab control is emptied.
                    LeereMaskeLaden(tcFormular);
                }

                isLoading = false;
            }
            catch (Exception ex)
            {
                // Exceptions are reported through FenvitoEvents and not rethrown.
                FenvitoEvents.Notification(ex);
                isLoading = false;
            }
        }

        /// <summary>
        /// Resets skonto and opBetrag and rebuilds aktBuchung.OPs from the list selection. It then
        /// works out the cash discount per open item from dateBeleg and finishes with
        /// RestbetragAusrechnen. The single-selection branch reads both the parameter aktOP and the
        /// field this.aktOP.
        /// </summary>
        private void MaskenLaden(OffenePosten aktOP)
        {
            skonto = 0;
            opBetrag = 0;

            // Index 0 of cobZahlungsart gives the prefix "Zahlung "; any other index gives
            // "Gutschrift ". The prefix starts the booking text.
            string typ = cobZahlungsart.SelectedIndex == 0 ? "Zahlung " : "Gutschrift ";

            // Clearing first keeps repeated calls from adding the same IDs twice.
            aktBuchung.OPs.Clear();

            if (opSuchPanel.OPListView.SelectedItems.Count == 1)
            {
                aktBuchung.OPs.Add(this.aktOP.ID);

                tbBeleg1.Text = aktOP.BelegNr1;
                tbBeleg2.Text = aktOP.BelegNr2;
                // The placeholders take the type prefix, account number, invoice reference and the
                // payment amount without its sign. A payment of -250 appears as 250.
                cobBuText.Text = "{0}{1}/RNr. {2}/ZB {3}".Translate(typ, aktOP.KontoNr, aktOP.BelegnummerFürVerwendungszweck, Math.Abs(tbZahlungsbetrag.Value));
                
                dateFällig.FenvitoValue = aktOP.DatumOhneSkonto;


                // Items belonging to a payment proposal (ZVSammel or ZVEinzel) keep their stored
                // SkontoAbzug. All others get it recomputed and saved.
                if (!aktOP.ZVSammel && !aktOP.ZVEinzel)
                {
                    // The item is put into edit mode before SkontoAbzug is written, then saved,
                    // and then edit mode is left. This order is kept in both branches.
                    aktOP.QueryEditmode();

                    // The first deadline that dateBeleg does not pass decides. A date on or before
                    // DatumMitSkonto1 takes SkontoBetrag1; a later one up to DatumMitSkonto2 takes
                    // SkontoBetrag2; after both, the discount is 0.
                    if (dateBeleg.Value <= this.aktOP.DatumMitSkonto1)
                    { skonto = aktOP.SkontoBetrag1; }
                    else if (dateBeleg.Value <= this.aktOP.DatumMitSkonto2)
                    { skonto = aktOP.SkontoBetrag2; }
                    else { skonto = 0; }

                    aktOP.SkontoAbzug = skonto;
                    
                    aktOP.Save();

                    aktOP.LeaveEditmode();
                }
                else
                {
                    skonto = aktOP.SkontoAbzug;
                }


                opBetrag = aktOP.Restbetrag;
                // The single-item discount is shown without its sign.
                tbSkonto.Value = Math.Abs(skonto);
            }
            else
            {
                // This branch runs for zero or several selected items. With none selected, the
                // loop adds nothing and opBetrag and skonto stay 0.
                LeereMaskeLaden(gbOPInfo);
                cobBuText.Text = typ + aktOP.KontoNr;

                foreach (ListViewItem item in opSuchPanel.OPListView.SelectedItems)
                {
                    // Each list item's Tag holds the open item's ID. The item is loaded fresh for
                    // the current user.
                    tmpOP = new OffenePosten(user, (Int32)item.Tag);
                    aktBuchung.OPs.Add(tmpOP.ID);
                    // opBetrag is the sum of the remaining amounts of all selected items.
                    opBetrag += tmpOP.Restbetrag;


                    if (!tmpOP.ZVSammel && !tmpOP.ZVEinzel)
                    {
                        tmpOP.QueryEditmode();

                        if (dateBeleg.Value <= tmpOP.DatumMitSkonto1)
                        {
                            // Discounts of items with a negative remaining amount are subtracted,
                            // so opposite items offset. For example, discount 2 on a remaining 100
                            // and discount 1 on a remaining -50 give skonto 1.
                            skonto = tmpOP.Restbetrag < 0 ? skonto - tmpOP.SkontoBetrag1 : skonto + tmpOP.SkontoBetrag1;
                            // SkontoAbzug on the item itself is stored without the offsetting
                            // sign.
                            tmpOP.SkontoAbzug = tmpOP.SkontoBetrag1;
                        }
                        else if (dateBeleg.Value <= tmpOP.DatumMitSkonto2)
                        {
                            skonto = tmpOP.Restbetrag < 0 ? skonto - tmpOP.SkontoBetrag2 : skonto + tmpOP.SkontoBetrag2;
                            tmpOP.SkontoAbzug = tmpOP.SkontoBetrag2;
                        }
                        else { tmpOP.SkontoAbzug = 0; }

                        tmpOP.Save();

                        tmpOP.LeaveEditmode();
                    }
                    else
                    {
                        skonto = tmpOP.Restbetrag < 0 ? skonto - tmpOP.SkontoAbzug : skonto + tmpOP.SkontoAbzug;
                    }

                    // Each selected item appends its reference, giving text such as "Zahlung
                    // 10001/RNr.A/RNr.B".
                    cobBuText.Text = "{0}/RNr.{1}".Translate(cobBuText.Text, tmpOP.BelegnummerFürVerwendungszweck);
                }

                // With several items there is no single document number, so both fields are
                // emptied.
                tbBeleg1.Text = "".Translate();
                tbBeleg2.Text = "".Translate();
                cobBuText.Text = "{0}/ZB {1}".Translate(cobBuText.Text, Math.Abs(tbZahlungsbetrag.Value));
                // Unlike the single-item branch, the signed sum is shown here.
                tbSkonto.Value = skonto;
            }

            // Runs last because it needs the opBetrag and skonto values set above.
            RestbetragAusrechnen();
        }

        /// <summary>
        /// Copies number, name, type, and prior- and current-year turnover, balance and
        /// carry-forward of the debit account. isLoading ends false whatever its value on entry.
        /// </summary>
        private void MaskeLadenKontoSoll()
        {
            isLoading = true;

            if (aktBuchung.KontoSoll != null)
            {
                errorProvider1.SetError(ucKontoSoll, "".Translate());

                #region Sollkonten
                tbAnzeigeKontoSoll.Text = aktBuchung.KontoSoll.KontoNr.ToString();
                tbKontoSollBezeichnung.Text = aktBuchung.KontoSoll.Bezeichnung.ToString();
                tbSoKontoArt.Text = aktBuchung.KontoSoll.KontoArt.ToString();
                tbSoVorjHaben.Value = aktBuchung.KontoSoll.UmsatzHabenVorJahr;
                tbSoVorjSoll.Value = aktBuchung.KontoSoll.UmsatzSollVorJahr;
                tbSoVorjSald.Betrag = aktBuchung.KontoSoll.SaldoVorJahr;
                tbSoVorjVortrag.Betrag = aktBuchung.KontoSoll.VortragVorJahr;
                tbSoAktJHaben.Value = aktBuchung.KontoSoll.UmsatzHabenJahr;
                tbSoAktJSoll.Value = aktBuchung.KontoSoll.UmsatzSollJahr;
                tbSoAktJSaldo.Betrag = aktBuchung.KontoSoll.SaldoAktuell;
                tbSoAktJVortrag.Betrag = aktBuchung.KontoSoll.Vortrag;
                #endregion
            }

            isLoading = false;
        }

        /// <summary>
        /// Same as the debit version for the credit account, but isLoading is changed only when an
        /// account is set.
        /// </summary>
        private void MaskeLadenKontoHaben()
        {
            if (aktBuchung.KontoHaben != null)
            {
                isLoading = true;

                errorProvider1.SetError(ucKontoHaben, "".Translate());

                #region Habenkonten
                tbAnzeigeKontoHaben.Text = aktBuchung.KontoHaben.KontoNr.ToString();
                tbKontoHabenBezeichnung.Text = aktBuchung.KontoHaben.Bezeichnung;
                tbHaKontoArt.Text = aktBuchung.KontoHaben.KontoArt.ToString();
                tbHaVorjHaben.Value = aktBuchung.KontoHaben.UmsatzHabenVorJahr;
                tbHaVorjSoll.Value = aktBuchung.KontoHaben.UmsatzSollVorJahr;
                tbHaVorjSaldo.Betrag = aktBuchung.KontoHaben.SaldoVorJahr;
                tbHaVorjVortrag.Betrag = aktBuchung.KontoHaben.VortragVorJahr;
                tbHaAktJHaben.Value = aktBuchung.KontoHaben.UmsatzHabenJahr;
                tbHaAktJSoll.Value = aktBuchung.KontoHaben.UmsatzSollJahr;
                tbHaAktJSaldo.Betrag = aktBuchung.KontoHaben.SaldoAktuell;
                tbHaAktJVortrag.Betrag = aktBuchung.KontoHaben.Vortrag;
                #endregion

                isLoading = false;
            }
        }

        /// <summary>
        /// Ausgewähltes Personenkonto im Tab-OP laden
        /// </summary>
        private void MaskeLadenPersKonto()
        {
            // Unlike the standard-tab panels, the account type is shown through
            // KontoArt.Bezeichnung.
            if (ucPersKonto.Konto != null)
            {
                isLoading = true;

                errorProvider1.SetError(ucPersKonto, "".Translate());

                tbPersKontoArt.Text = ucPersKonto.Konto.KontoArt.Bezeichnung;
                tbAnzeigePersKonto.Text = ucPersKonto.Konto.KontoNr.ToString();
                tbPersKontoBezeichnung.Text = ucPersKonto.Konto.Bezeichnung;
                tbPHabenVorj.Value = ucPersKonto.Konto.UmsatzHabenVorJahr;
                tbPSollVorj.Value = ucPersKonto.Konto.UmsatzSollVorJahr;
                tbPSaldoVorj.Betrag = ucPersKonto.Konto.SaldoVorJahr;
                tbPVortragVorj.Betrag = ucPersKonto.Konto.VortragVorJahr;
                tbPHaben.Value = ucPersKonto.Konto.UmsatzHabenJahr;
                tbPSoll.Value = ucPersKonto.Konto.UmsatzSollJahr;
                tbPSaldo.Betrag = ucPersKonto.Konto.SaldoAktuell;
                tbPVortrag.Betrag = ucPersKonto.Konto.Vortrag;
            }

            // isLoading is set to false even when no person account is chosen.
            isLoading = false;
        }

        /// <summary>
        /// Ausgewähltes Sachkonto im Tab-OP laden
        /// </summary>
        private void MaskeLadenSachKonto()
        {
            if (ucSachkonto.Konto != null)
            {
                isLoading = true;

                errorProvider1.SetError(ucSachkonto, "".Translate());

                tbSachKontoArt.Text = ucSachkonto.Konto.KontoArt.Bezeichnung;
                tbAnzeigeSachKonto.Text = ucSachkonto.Konto.KontoNr.ToString();
                tbSachKontoBezeichnung.Text = ucSachkonto.Konto.Bezeichnung;
                tbSHabenVorj.Value = ucSachkonto.Konto.UmsatzHabenVorJahr;
                tbSSollVorj.Value = ucSachkonto.Konto.UmsatzSollVorJahr;
                tbSSaldoVorj.Betrag = ucSachkonto.Konto.SaldoVorJahr;
                tbSVortragVorj.Betrag = ucSachkonto.Konto.VortragVorJahr;
                tbSHaben.Value = ucSachkonto.Konto.UmsatzHabenJahr;
                tbSSoll.Value = ucSachkonto.Konto.UmsatzSollJahr;
                tbSSaldo.Betrag = ucSachkonto.Konto.SaldoAktuell;
                tbSVortrag.Betrag = ucSachkonto.Konto.Vortrag;
            }

            // isLoading is set to false even when no general-ledger account is chosen.
            isLoading = false;
        }

        /// <summary>
        /// Prepares a new booking. It resets the OP dialog result and the OP selection, sets the
        /// save button to "Buchen", and opens the mask that matches the active tab.
        /// </summary>
        protected override void Neu()
        {
            
            try
            {
                opBuchungDialogResult = RestbetragDialogResult.NichtBestätigt;

               
                KeinOPAusgewählt();
                buSpeichern.Text = "Buchen-F2".Translate();
                errorProvider1.Dispose();

                errorProvider1.SetError(tcFormular, "".Translate());

                // When the expand button shows image 1, its click handler is called directly to
                // toggle the OP panel before the new mask is built.
                if (buErweiternOP.ImageIndex == 1) { buErweiternOP_Click(null, null); }
                if (tcFormular.SelectedTab == tabStandard) { NeueMaskeStandard(); }
                else { NeueMaskeOP(); }

                UpdateButtons();

                // These two buttons are not covered by UpdateButtons, so they are disabled here
                // for the fresh booking. The cost-centre dialog flag is reset as well.
                buAufteilen.Enabled = false;
                buValuta.Enabled = false;
                kSTBuchenDialogAufgerufen = false;
            }
            catch (Exception ex)
            {
                FenvitoEvents.Notification(ex);
            }
        }

        private void NeueMaskeStandard()
        {
            try
            {
                FelderMarkieren(tcFormular, false);

                tbBearbeiter.Text = "{0} {1}".Translate(user.Vorname.ToString(),
                                                        user.Nachname.ToString());
                LeereMaskeLaden(tabOP);

                tabStandard.Focus();

                // The document date defaults to the database server's date only when empty, so an
                // entered date carries over to the next booking.
                if (tbBelegdatum.FenvitoValue == null)
                {
                    tbBelegdatum.Value = dbConn.GetDateTime();
                }

                // The mask is loaded before edit mode is switched on.
                MaskenLaden();
                Editiermodus(true);
            }
            catch (Exception ex)
            {
                FenvitoEvents.Notification(ex);
            }
        }

        private void NeueMaskeOP()
        {
            try
            {
                FelderMarkieren(tcFormular, false);
                // Entering on the OP tab empties the standard tab so it holds no values from an
                // earlier entry.
                LeereMaskeLaden(tabStandard);
                Editiermodus(true);

                ucSitzung2.SitzungID = aktBuchung.SitzungID;

                tbBearbeiterOP.Text = "{0} {1}".Translate(user.Vorname.ToString(),
                                                          user.Nachname.ToString());

                // KontoHaben must not be null here. A general-ledger credit account goes to the
                // Sachkonto picker and the debit account to the person picker; otherwise the sides
                // swap.
                if (aktBuchung.KontoHaben.KontoArt == KontoArt.Sachkonto)
                {
                    ucSachkonto.Konto = aktBuchung.KontoHaben;
                    ucPersKonto.Konto = aktBuchung.KontoSoll;
                }
                else
                {
                    ucSachkonto.Konto = aktBuchung.KontoSoll;
                    ucPersKonto.Konto = aktBuchung.KontoHaben;
                }

                MaskeLadenSachKonto();
                MaskeLadenPersKonto();

                // Payment type is reset to index 0, the payment prefix.
                cobZahlungsart.SelectedIndex = 0;
                tbBeleg1.Text = aktBuchung.Belegnummer1.ToString();
                tbBeleg2.Text = aktBuchung.Belegnummer2.ToString();
                dateBeleg.Value = aktBuchung.Belegdatum;

                tbZahlungsbetrag.Value = aktBuchung.Betrag;
                // The Validated handler is called directly so whatever depends on the payment
                // amount is set up as if the user had entered it.
                tbZahlungsbetrag_Validated(null, null);

                // Discount, proforma and due date are protected because they are derived from the
                // selected open items.
                tbSkonto.Protected = true;
                ucProforma.Protected = true;
                dateFällig.Protected = true;
            }
            catch (Exception ex)
            {
                FenvitoEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Only acts while buBearbeiten is enabled and an open item is current. It opens that item
        /// in OffenePostenEditFormular and reloads it afterwards.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (!buBearbeiten.Enabled) { return; }

            try
            {
                if (aktOP != null)
                {
                    //Abfrage vor dem Edit ob der OP einem Zahlungsvorschlag angehört.
                    if (aktOP != null && aktOP.ZVSammel)
                    {
                        FenvitoEvents.Notification("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden.".Translate());
                        return;
                    }

                    // The mask is loaded from the item only if it could enter edit mode. The edit
                    // dialog opens either way.
                    if (aktOP.QueryEditmode()) { MaskenLaden(aktOP); }

                    OffenePostenEditFormular frm = new OffenePostenEditFormular(user, aktOP);
                    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // After OK, discounts are recalculated for the person account at the
                        // document date. The item is then reloaded by ID so the list and mask show
                        // the stored values.
                        OffenePosten.Skontoabzug(dateBeleg.FenvitoValue, ucPersKonto.Konto);
                        aktOP = new OffenePosten(Benutzerverwaltung.User.Current, aktOP.ID);
                        opSuchPanel.UpdateListView(aktOP);
                        MaskenLaden(aktOP);
                    }
                    buBearbeiten.Enabled = true;
                }

            }
            catch (ApplicationException ex)
            {
                FenvitoEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Rejects the booking's changes and closes the form. It does nothing while buVerwerfen is
        /// disabled.
        /// </summary>
        protected override void Verwerfen()
        {
            if (!buVerwerfen.Enabled) { return; }

            aktBuchung.Reject();

            Close();
        }

        /// <summary>
        /// Outside edit mode, saving counts as success. Only new bookings are posted; for an
        /// existing booking this returns false.
        /// </summary>
        protected override bool Speichern()
        {
            if (!editiermodus) { return true; }

            try
            {
                if (aktBuchung.IsNew)
                {
                    // On the OP tab, a non-zero remaining amount stops the booking before any
                    // validation.
                    if (tcFormular.SelectedTab == tabOP)
                    {
                        if (tbRestbetrag.Betrag == 0) { opBuchungDialogResult = opBuchungDialogResult == RestbetragDialogResult.NichtBestätigt ? RestbetragDialogResult.NichtBestätigt : opBuchungDialogResult; }
                        else { return false; }
                    }

                    // Only a successful BuchenPrüfen sets DialogResult to OK and closes the form.
                    if (BuchenPrüfen())
                    {
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                        Close();
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                FenvitoEvents.Notification(ex);
                return false;
            }
        }

        /// <summary>
        /// Deleting, quick printing, copying and printing do nothing in this form.
        /// </summary>
        protected override void Löschen()
        { }

        protected override void Schnelldrucken()
        { }

        protected override void Kopieren()
        { }

        protected override void Drucken()
        { }

        /// <summary>
        /// Checks the entry and, when confirmed, posts it. It returns true only when posting
        /// through Verbuchen or KostenstellenBuchen succeeds.
        /// </summary>
        private bool BuchenPrüfen()
        {
            if (!buSpeichern.Enabled) { return false; }

            // Both accounts are required before any other check.
            if (aktBuchung.KontoHaben == null || aktBuchung.KontoSoll == null)
            {
                FenvitoEvents.Notification("Es sind nicht alle benötigten Felder richtig ausgefüllt!".Translate());
                return false;
            }

            // The user may book a disallowed account combination anyway. No is the default button,
            // and answering No moves focus back to the first account field of the active tab.
            if (!KontoKonstellationPrüfen())
            {
                DialogResult result = MessageBox.Show(this, "Konten-Konstellation nicht erlaubt! Trotzdem buchen?".Translate(), "Achtung".Translate(), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                // Error marks on both account pickers are cleared whatever the answer.
                errorProvider1.SetError(ucKontoSoll, "".Translate());
                errorProvider1.SetError(ucKontoHaben, "".Translate());

                if (result == System.Windows.Forms.DialogResult.No)
                {
                    if (tcFormular.SelectedTab == tabStandard) { ucKontoSoll.Focus(); }
                    else { ucPersKonto.Focus(); }
                    return false;
                }
            }

            try
            {
                IKontoInterface kontoHaben,
                                kontoSoll;
                // && binds tighter than ||, so this matches a non-general-ledger account on one
                // side against a money account (Geldkonto) on the other.
                if (aktBuchung.KontoHaben.KontoArt != KontoArt.Sachkonto &&
                    aktBuchung.KontoSoll.Funktion == KontoFunktion.Geldkonto ||
                    aktBuchung.KontoSoll.KontoArt != KontoArt.Sachkonto &&
                    aktBuchung.KontoHaben.Funktion == KontoFunktion.Geldkonto)
                {
                    //wenn standardtab aktiv dann wechsel in OP-TAB ansonsten bleibe im OP-Tab
                    if (tcFormular.SelectedTab == tabStandard)
                    {
                        kontoHaben = aktBuchung.KontoHaben;
                        kontoSoll = aktBuchung.KontoSoll;
                        tcFormular.SelectedTab = tabOP;
                        tbZahlungsbetrag.Value = tbBetrag.Value;

                        // The person account is whichever side is not a Sachkonto. The money
                        // account is whichever Sachkonto is a Geldkonto. If both sides qualify,
                        // the credit side wins because it is assigned second.
                        if (kontoSoll != null &&
                            kontoSoll.KontoArt != KontoArt.Sachkonto) { ucPersKonto.Konto = kontoSoll; }

                        if (kontoHaben != null &&
                            kontoHaben.KontoArt != KontoArt.Sachkonto) { ucPersKonto.Konto = kontoHaben; }

                        if (kontoSoll != null &&
                            kontoSoll.KontoArt == KontoArt.Sachkonto &&
                            kontoSoll.Funktion == KontoFunktion.Geldkonto) { ucSachkonto.Konto = kontoSoll; }

                        if (kontoHaben != null &&
                            kontoHaben.KontoArt == KontoArt.Sachkonto &&
                            kontoHaben.Funktion == KontoFunktion.Geldkonto) { ucSachkonto.Konto = kontoHaben; }

                        if (aktBuchung.KontoHaben != null &&
                            aktBuchung.KontoSoll != null)
                        {
                            // Debit Sachkonto against a supplier credit, or customer debit against
                            // a Sachkonto credit, switches the payment type to index 1
                            // (Gutschrift).
                            if (kontoSoll.KontoArt == KontoArt.Sachkonto && kontoHaben.KontoArt == KontoArt.Lieferant ||
                                kontoSoll.KontoArt == KontoArt.Kunde && kontoHaben.KontoArt == KontoArt.Sachkonto)
                            {
                                cobZahlungsart.SelectedIndex = 1;
                            }
                            tbZahlungsbetrag.Focus();
                        }
                        else { ucPersKonto.Focus(); }
                        return false;
                    }
                }


                // Every control on the active tab must validate before posting.
                if (!ValidateAllControlsError(tcFormular.SelectedTab)) { return false; }

                DialogResult result;
                if (tcFormular.SelectedTab == tabStandard)
                {
                    if (buStBuchen.Enabled || buSpeichern.Enabled)
                    {
                        // A zero amount, or both buttons disabled, marks tbBetrag with an error
                        // and returns false.
                        if (tbBetrag.Value != 0)
                        {
                            // A missing date stops the booking. A date later than the database
                            // date, or outside the month and year of the session's period, only
                            // raises a notification; FeldCheck still decides.
                            if (tbBelegdatum.FenvitoValue == null) { return false; }
                            else if (tbBelegdatum.Value > dbConn.GetDateTime())
                            {
                                FenvitoEvents.Notification("Das Belegdatum ist größer als das Buchungsdatum!".Translate());
                            }
                            else
                            {

                                if (aktSitzung != null)
                                {
                                    if (tbBelegdatum.Value.Month != aktSitzung.AktPeriode.Monat ||
                                        tbBelegdatum.Value.Year != aktSitzung.AktPeriode.Jahr)
                                    {
                                        FenvitoEvents.Notification("Das Belegdatum liegt außerhalb der ausgewählten Buchungsperiode!".Translate());
                                    }
                                    else
                                    {
                                        errorProvider1.SetError(tbBelegdatum, "".Translate());
                                    }
                                }
                                else { errorProvider1.SetError(tbBelegdatum, "".Translate()); }
                            }

                            if (FeldCheck())
                            {
                                // When cost-centre or cost-unit accounting is enabled and either
                                // account uses cost centres, KostenstellenBuchen is used in place
                                // of the confirmation question.
                                if ((fibuParameter.KSTRechnung || fibuParameter.KTRRechnung) &&
                                    (ucKontoSoll.Konto.KSTRechnung || ucKontoHaben.Konto.KSTRechnung))
                                {
                                    if (KostenstellenBuchen()) { DialogResult = System.Windows.Forms.DialogResult.OK; return true; }
                                    else return false;
                                }
                                else
                                {
                                    result = MessageBox.Show(this, "Buchung starten?".Translate(), "Achtung".Translate(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                                    if (result == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        if (Verbuchen()) { DialogResult = System.Windows.Forms.DialogResult.OK; return true; }
                                        else return false;
                                    }
                                    else { tbZahlungsbetrag.Focus(); return false; }
                                }
                            }
                            return false;
                        }
                    }
                    errorProvider1.SetError(tbBetrag, "Bitte geben Sie einen Wert ein.".Translate());
                    return false;
                }
                else //OP-Buchen
                {
                    if (buOPBuchen.Enabled || buSpeichern.Enabled)
                    {
                        // The payment amount is checked through its text, so only an empty field
                        // counts as missing.
                        if (tbZahlungsbetrag.Text != "")
                        {
                            if (dateBeleg.FenvitoValue == null)
                            {
                                FenvitoEvents.Notification("Bitte geben Sie das Belegdatum ein".Translate());
                                return false;
                            }
                            else if (dateBeleg.Value > dbConn.GetDateTime())
                            {
                                FenvitoEvents.Notification("Das Belegdatum ist größer als das Buchungsdatum!".Translate());
                            }
                            else
                            {
                                if (aktSitzung != null)
                                {
                                    if (dateBeleg.Value.Month != aktSitzung.AktPeriode.Monat ||
                                        dateBeleg.Value.Year != aktSitzung.AktPeriode.Jahr)
                                    {
                                        FenvitoEvents.Notification("Das Belegdatum liegt außerhalb der ausgewählten Buchungsperiode!".Translate());
                                    }
                                    else
                                    {
                                        errorProvider1.SetError(dateBeleg, "".Translate());
                                    }
                                }
                                else { errorProvider1.SetError(dateBeleg, "".Translate()); }
                            }

                            if (FeldCheck())
                            {
                                // Items in a payment proposal cannot be booked manually. This path
                                // shows the notice and returns without posting.
                                if (aktOP != null && aktOP.ZVSammel)
                                {
                                    FenvitoEvents.Notification("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden.".Translate());
                                    return true;
                                }

                                result = MessageBox.Show(this, "Buchung starten?".Translate(), "Achtung".Translate(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (result == System.Windows.Forms.DialogResult.Yes)
                                {
                                    // Verbuchen's result is returned as is. Speichern then sets
                                    // DialogResult and closes the form.
                                    return Verbuchen();
                                }
                                else
                                {
                                    // Declining the question returns false, as on the standard
                                    // tab, and keeps the form open.
                                    return false;
                                }
                            }
                            return false;
                        }
                    }

                    // An empty payment amount, or both OP buttons disabled, marks the field with
                    // an error.
                    errorProvider1.SetError(tbZahlungsbetrag, "Bitte geben Sie einen Wert ein.".Translate());
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception is reported and treated as a failed booking.
                FenvitoEvents.Notification(ex);
                return false;
            }
        }
        
    }
}
