/*
 * Drives a booking entry form with two tabs: one for standard bookings between a debit and a
 * credit account, and one for open-item payments. MaskenLaden copies the current booking
 * aktBuchung into the standard tab, and the MaskeLaden helpers fill the account detail panels. The
 * overload that takes an OffenePosten builds the payment text, the open-item total and the
 * discount from the list selection. Neu runs the save prompt, NeuBuchung creates a fresh booking
 * and list row, then NeueMaskeStandard or NeueMaskeOP resets the active tab. UpdateButtons
 * rebuilds the toolbar state from aktBuchung, editiermodus, the session, the active tab and
 * fibuParameter.
 */
using System;
using System.Windows.Forms;

namespace BuchungModul
{
	public partial class StandardbuchungDialog1 : WindowsControlLibrary.FenvitoBaseForm
	{

		/// <summary>
		/// Benutzte Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose; the base class is called
			// in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void LoadDefaultButtons()
		{
			// Clearing first lets this run more than once without adding the same buttons twice to
			// the toolbar.
			toolBar.Buttons.Clear();

			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
				this.buNeu,
				this.buBearbeiten,
				this.buSpeichern,
				this.buVerwerfen,
				this.buLöschen,
				this.buOhneOP,
				this.buSkonto,
                this.buAufteilen,
                this.buValuta,
				this.buHilfe,
				this.buBeenden});

            // The start state allows only Neu and Beenden; buttons that are not placed on the
            // toolbar here are still reset.
            buNeu.Enabled = true;
            buBearbeiten.Enabled = false;
            buBeenden.Enabled = true;
            buOhneOP.Enabled = false;
            buSkonto.Enabled = false;
            buVerwerfen.Enabled = false;
            buStBuchen.Enabled = false;
            buOPBuchen.Enabled = false;
            buSitzungEnde.Enabled = false;
            buSpeichern.Enabled = false;
            buAufteilen.Enabled = false;
            buValuta.Enabled = false;
            buLöschen.Enabled = false;
		}

		protected override void UpdateButtons()
		{
            // With a current booking, each button follows the booking's flags; the later blocks
            // can only turn buttons on again, until the final parameter check.
            if (aktBuchung != null)
            {
                buNeu.Enabled = true;
                buBearbeiten.Enabled = !editiermodus;
                buVerwerfen.Enabled = aktBuchung.Modified || aktBuchung.IsNew;
                buSpeichern.Enabled = !aktBuchung.IsNew && aktBuchung.Modified;
                // Only saved bookings that carry no batch marker (StapelKennzeichen Keiner) can be
                // deleted.
                buLöschen.Enabled = !aktBuchung.IsNew && aktBuchung.StapelKennzeichen == WindowsControlLibrary.StapelKennzeichenTyp.Keiner;
                buSitzungEnde.Enabled = aktSitzung != null && aktSitzung.Aktiv && !editiermodus;

                buSpeichern.Text = aktBuchung.IsNew ? "Buchen-F2" : "Speichern-F2";
                if (opSuchPanel.OPListView.SelectedItems.Count == 1)
                {
                    buBearbeiten.Enabled = true;
                }
                
                // Calls the amount's Validated handler directly with null sender and arguments, so
                // that handler must not use them.
                if (aktBuchung.IsNew && tcFormular.SelectedTab == tabStandard && tbBetrag.Value != 0)
                {
                    tbBetrag_Validated(null, null);                    
                }
                
                // A new OP booking with a non-zero payment can be posted; discount needs exactly
                // one selected open item.
                if (aktBuchung.IsNew && tcFormular.SelectedTab == tabOP && tbZahlungsbetrag.Value != 0)
                {
                    buOPBuchen.Enabled = true;
                    buSpeichern.Enabled = true;
                    buOhneOP.Enabled = true;
                    buSkonto.Enabled = opSuchPanel.OPListView.SelectedItems.Count == 1;                    
                }                
            }
            else
            {
                buNeu.Enabled = true;
                buBearbeiten.Enabled = false;
                buVerwerfen.Enabled = false;
                buSpeichern.Enabled = false;
                buLöschen.Enabled = false;
                buSitzungEnde.Enabled = false;
            }

			// Runs last, so when the FiBu parameters exist but are not set up, the editing buttons
			// end up disabled whatever was decided above. A null fibuParameter skips this step,
			// and Beenden is never touched.
			if (fibuParameter != null && !fibuParameter.Eingerichtet)
			{
				buNeu.Enabled = false;
				buBearbeiten.Enabled = false;
				buVerwerfen.Enabled = false;
				buSpeichern.Enabled = false;
				buLöschen.Enabled = false;
				buSitzungEnde.Enabled = false;
			}
		}

		/// <summary>
		/// Beim Beenden und bestimmten Ereignissen abfragen, ob gespeichert wird.
		/// </summary>
		protected override bool Speicherabfrage()
		{
            // Returns true when the caller may go on. A changed new record is discarded without
            // asking. For a changed existing record, Yes returns Speichern's result, so a failed
            // save stops the caller, and Cancel returns false.
            if(Datensatz != null && Datensatz.Modified)
            {
                if(! Datensatz.IsNew)
                {
                    DialogResult mdr = MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Wollen Sie die vorgenommenen Änderungen speichern?"),
                        Fenvito.Globalization.Sprachtools.Translate("Speichern"), MessageBoxButtons.YesNoCancel);
                    switch (mdr)
                    {
                        case DialogResult.Yes:
                            return Speichern();
                        case DialogResult.No:
                            Verwerfen();
                            return true;
                        case DialogResult.Cancel:
                            return false;
                    }
                }
                else
                {
                    Verwerfen();
                    return true;
                }
            }
            return true;
            
		}
        
		protected override void MaskenLaden()
		{
			// isLoading marks the filling of fields by code; it is reset on both the normal path
			// and the exception path.
			isLoading = true;
			try
			{
				this.errorProvider1.SetError(tcFormular, "");
				
				if(aktBuchung != null)
				{
                    ucSitzung1.SitzungID = aktBuchung.SitzungID;
					ucKontoSoll.Konto = aktBuchung.KontoSoll;
                    ucKontoHaben.Konto = aktBuchung.KontoHaben;

                    cbPeriodischbuchen.Checked = aktBuchung.PeriodischVerbuchen;
                    cobBuchText.Text = aktBuchung.BuchungText.ToString();
                    tbBetrag.Value = aktBuchung.WertAnzeigen(aktBuchung.Betrag);
                    // The displayed tax is the sum of the three tax slots, for example 19 + 0 + 0
                    // shows 19.
                    tbSteuer.Value = aktBuchung.WertAnzeigen(aktBuchung.SteuerBetrag[0] + aktBuchung.SteuerBetrag[1] + aktBuchung.SteuerBetrag[2]);
                    tbBelegNr1.Text = aktBuchung.Belegnummer1.ToString();
                    tbBelegNr2.Text = aktBuchung.Belegnummer2.ToString();                   
                    tbBelegdatum.Value = aktBuchung.Belegdatum;
                    ucStSchl1.StSchlID = aktBuchung.AktStSchl.ID;
                    cobDatevSchlüssel.SetSelectedValueDBKey(aktBuchung.DatevSchl);
					tbBearbeiter.Text = aktBuchung.Bearbeiter;

					// The currency values are always written, but the controls are shown only for
					// foreign-currency bookings.
					cobWährung.Visible = aktBuchung.IsFremdwährung; 
					cobWährung.SetSelectedValueDBKey(aktBuchung.Währung.ID); 
					
					laWährung.Visible = aktBuchung.IsFremdwährung; 
					laWährungBez1.Text = aktBuchung.Währung.WKZ; 
					
					tbKurs.Visible = aktBuchung.IsFremdwährung; 
					tbKurs.Value = aktBuchung.Kurs;
					
					// After the fields, the account panels are filled and the OP tab is emptied,
					// because a standard booking uses only the standard tab.
					MaskeLadenKontoHaben();
					MaskeLadenKontoSoll();
					LeereMaskeLaden(tabOP);
				}
				else
				{
					// Without a booking, every tab is emptied.
					LeereMaskeLaden(tcFormular);
				}
				isLoading = false;
			}
			catch(Exception ex)
			{
				// Errors are reported through the notification mechanism and not rethrown.
				WindowsControlLibrary.FenvitoEvents.Notification(ex);
				isLoading = false;
			}
		}		

		#region Panels lokale Funktionen

		private void MaskenLaden(OffenePosten aktOP)
		{
            // Both totals start at zero because the loop below adds to them.
            skonto = 0;
            opBetrag = 0;

			// Index 0 of the payment kind gives the "Zahlung" text; any other index gives
			// "Gutschrift".
			String buchungFormat = cobZahlungsart.SelectedIndex == 0 ? "Zahlung " : "Gutschrift ";

			// The booking's open-item list is rebuilt from the current selection on every call.
			aktBuchung.OPs.Clear();
			if(opSuchPanel.OPListView.SelectedItems.Count == 1)
			{
				aktBuchung.OPs.Add(this.aktOP.ID);
				tbBeleg1.Text = aktOP.BelegNr1;
				tbBeleg2.Text = aktOP.BelegNr2;
				// If Translate returns the format unchanged, account 10000, an invoice number 4711
				// and a payment of 1250 give "Zahlung  10000/RNr.4711/ZB 1,250.00" (the culture
				// sets the separators). There are two spaces because buchungFormat already ends in
				// a space.
				cobBuText.Text = Fenvito.Globalization.Sprachtools.Translate("{0} {1}/{2}Nr.{3}/ZB {4:N2}", 
								 buchungFormat, aktOP.KontoNr, 
								 aktOP.OffenerPostenTyp == WindowsControlLibrary.OPTyp.Gutschrift ? "G" : "R",
								 aktOP.BelegnummerFürVerwendungszweck, tbZahlungsbetrag.Value);
				dateFällig.FenvitoValue = aktOP.DatumOhneSkonto;

				// If the open item has the selected currency, its amounts are used as shown;
				// otherwise they are multiplied by the booking rate and rounded. For example, 100
				// at rate 1.1 gives 110.
				if(cobWährungOP.GetSelectedValueDBKey() == aktOP.Währung.ID)
				{
					opBetrag = aktOP.WertAnzeigen(aktOP.Restbetrag);
					skonto = aktOP.WertAnzeigen(aktOP.SkontoAbzug);
				}
				else
				{
					opBetrag = WindowsControlLibrary.FMath.Round(aktOP.WertAnzeigen(aktOP.Restbetrag) * aktBuchung.Kurs);
					skonto = WindowsControlLibrary.FMath.Round(aktOP.WertAnzeigen(aktOP.SkontoAbzug) * aktBuchung.Kurs);
				}

				tbSkonto.Value = skonto;
			}
			else
			{
				// With zero or several items selected, the single-item info is cleared and the
				// text lists each item's voucher number.
				LeereMaskeLaden(gbOPInfo);
				cobBuText.Text = buchungFormat + aktOP.KontoNr;

				foreach(System.Windows.Forms.ListViewItem lvi in opSuchPanel.OPListView.SelectedItems)
				{
					// Each selected row is loaded again by the int ID stored in its Tag, so every
					// Tag must hold an int.
					tmpOP = new OffenePosten(user, (int)lvi.Tag);
					aktBuchung.OPs.Add(tmpOP.ID);

					decimal betrag, skontoBetrag;

					if(cobWährungOP.GetSelectedValueDBKey() == tmpOP.Währung.ID)
					{
						betrag = tmpOP.WertAnzeigen(tmpOP.Restbetrag);
						skontoBetrag = tmpOP.WertAnzeigen(tmpOP.SkontoAbzug);
					}
					else
					{
						betrag = WindowsControlLibrary.FMath.Round(tmpOP.WertAnzeigen(tmpOP.Restbetrag) * aktBuchung.Kurs);
						skontoBetrag = WindowsControlLibrary.FMath.Round(tmpOP.WertAnzeigen(tmpOP.SkontoAbzug) * aktBuchung.Kurs);
					}

					opBetrag += betrag;

					// The discount's sign depends on the sign of the raw remainder and on the
					// account type. For a customer with remainders of 200 and -50 and discounts of
					// 4 and 1, the loop gives -4 + 1 = -3.
					if(ucPersKonto.Konto.KontoArt == WindowsControlLibrary.KontoArt.Lieferant)
						skonto = tmpOP.Restbetrag < 0 ? skonto - skontoBetrag : skonto + skontoBetrag;
					else
						skonto = tmpOP.Restbetrag > 0 ? skonto - skontoBetrag : skonto + skontoBetrag;

					// Items without a voucher number add nothing to the text.
					if(!string.IsNullOrEmpty(tmpOP.BelegnummerFürVerwendungszweck))
						cobBuText.Text = Fenvito.Globalization.Sprachtools.Translate("{0}/{1}Nr.{2}", cobBuText.Text,
										 tmpOP.OffenerPostenTyp == WindowsControlLibrary.OPTyp.Gutschrift ? "G" : "R",
										 tmpOP.BelegnummerFürVerwendungszweck);

				}
				
				tbBeleg1.Text = "";
				tbBeleg2.Text = "";
				// The payment amount is added once, after all the voucher numbers.
				cobBuText.Text = Fenvito.Globalization.Sprachtools.Translate("{0}/ZB {1:N2}", cobBuText.Text, tbZahlungsbetrag.Value);
				tbSkonto.Value = skonto;
			}

			// Runs after the OP fields and totals have been written.
			RestbetragAusrechnen();
		}
		
		/// <summary>
		/// The debit panel is filled only when there is a debit account, but isLoading is set to
		/// false on exit in every case, which also ends a caller's loading phase.
		/// </summary>
		private void MaskeLadenKontoSoll()
		{
			isLoading = true;
			if(aktBuchung.KontoSoll != null)
			{
				this.errorProvider1.SetError(ucKontoSoll, "");

				tbAnzeigeKontoSoll.Text = aktBuchung.KontoSoll.KontoNr.ToString();
				tbKontoSollBezeichnung.Text = aktBuchung.KontoSoll.Bezeichnung.ToString();
				tbSoKontoArt.Text = aktBuchung.KontoSoll.KontoArt.ToString();

				// Turnover fields are set through Value, and balance and carry-forward fields
				// through Betrag.
				tbSoVorjHaben.Value = aktBuchung.KontoSoll.UmsatzHabenVorJahr;
				tbSoVorjSoll.Value = aktBuchung.KontoSoll.UmsatzSollVorJahr;
				tbSoVorjSald.Betrag = aktBuchung.KontoSoll.SaldoVorJahr;
				tbSoVorjVortrag.Betrag = aktBuchung.KontoSoll.VortragVorJahr;
				tbSoAktJHaben.Value = aktBuchung.KontoSoll.UmsatzHabenJahr;
				tbSoAktJSoll.Value = aktBuchung.KontoSoll.UmsatzSollJahr;
				tbSoAktJSaldo.Betrag = aktBuchung.KontoSoll.SaldoAktuell;
				tbSoAktJVortrag.Betrag = aktBuchung.KontoSoll.Vortrag;
			}
			isLoading = false;
		}

		/// <summary>
		/// Unlike the debit panel, isLoading is changed only when a credit account is present.
		/// </summary>
		private void MaskeLadenKontoHaben()
		{
			if(aktBuchung.KontoHaben != null)
			{
				isLoading = true;
				this.errorProvider1.SetError(ucKontoHaben, "");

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
				isLoading = false;
			}
		}

		/// <summary>
		/// Fills the personal-account panel from the picker's account; isLoading is cleared at the
		/// end even when no account is set.
		/// </summary>
		private void MaskeLadenPersKonto()
		{
			if(ucPersKonto.Konto != null)
			{
				isLoading = true;
				this.errorProvider1.SetError(ucPersKonto, "");

				tbPersKontoArt.Text = ucPersKonto.Konto.KontoArt.Bezeichnung;
				tbAnzeigePersKonto.Text = ucPersKonto.Konto.KontoNr.ToString();
				tbPersKontoBezeichnung.Text = ucPersKonto.Konto.Bezeichnung;
				tbPSollVorj.Value = ucPersKonto.Konto.UmsatzSollVorJahr;
				tbPHabenVorj.Value = ucPersKonto.Konto.UmsatzHabenVorJahr;
				tbPSaldoVorj.Betrag = ucPersKonto.Konto.SaldoVorJahr;
				tbPVortragVorj.Betrag = ucPersKonto.Konto.VortragVorJahr;
				tbPSoll.Value = ucPersKonto.Konto.UmsatzSollJahr;
				tbPHaben.Value = ucPersKonto.Konto.UmsatzHabenJahr;
				tbPSaldo.Betrag = ucPersKonto.Konto.SaldoAktuell;
				tbPVortrag.Betrag = ucPersKonto.Konto.Vortrag;
			}
			isLoading = false;
		}

		/// <summary>
		/// Same pattern as the personal account, applied to the general-ledger picker.
		/// </summary>
		private void MaskeLadenSachKonto()
		{
			if(ucSachkonto.Konto != null)
			{
				isLoading = true;
				this.errorProvider1.SetError(ucSachkonto, "");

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
			isLoading = false;
		}
		#endregion
        
		#region Button Funktionen
		
		/// <summary>
		/// Finds the list row tagged 0 that stands for the unsaved booking and gives it the
		/// booking's real ID and values. Sub-items are padded to the column count so that indexes 0
		/// to 11 exist, which needs at least 12 columns. Both accounts and aktSitzung must be
		/// non-null.
		/// </summary>
		private void UpdateListViewNeu()
		{
			System.Windows.Forms.ListViewItem item = ucSuchPanel.BuchungListView.FindByTag(0);
			if(item != null)
			{
                while (item.SubItems.Count < ucSuchPanel.BuchungListView.Columns.Count)
				{
					item.SubItems.Add("");
				}
				item.Tag = aktBuchung.ID;
				item.SubItems[0].Text = aktBuchung.Nummer.ToString();
                // The period is shown as month, a slash, then year.
                item.SubItems[1].Text = Fenvito.Globalization.Sprachtools.Translate("{0} / {1}", aktBuchung.AktPeriode.Monat, aktBuchung.AktPeriode.Jahr);
				item.SubItems[2].Text = aktBuchung.Belegdatum.ToShortDateString();
				item.SubItems[3].Text = aktBuchung.Belegnummer1;
				item.SubItems[4].Text = aktBuchung.KontoSoll.KontoArt.ToString() + aktBuchung.KontoSoll.KontoNr.ToString();
				item.SubItems[5].Text = aktBuchung.KontoHaben.KontoArt.ToString() + aktBuchung.KontoHaben.KontoNr.ToString();
				item.SubItems[6].Text = aktBuchung.Betrag.ToString("n2");
				// Only the first tax slot is listed, while the form shows the sum of all three.
				item.SubItems[7].Text = aktBuchung.SteuerBetrag[0].ToString("n2");
				item.SubItems[8].Text = aktBuchung.BuchungText;
                item.SubItems[9].Text = aktBuchung.AktStSchl.ID.ToString();
                item.SubItems[10].Text = aktSitzung.Nummer.ToString();
				item.SubItems[11].Text = aktBuchung.Belegnummer2;
			}
		}

		/// <summary>
		/// Same columns as UpdateListViewNeu, but the row is found by the booking's current ID and
		/// its Tag is kept.
		/// </summary>
		private void UpdateListView()
		{
			System.Windows.Forms.ListViewItem item = ucSuchPanel.BuchungListView.FindByTag(aktBuchung.ID);
			if(item != null)
			{
                while (item.SubItems.Count < ucSuchPanel.BuchungListView.Columns.Count)
				{
					item.SubItems.Add("");
				}
				item.SubItems[0].Text = aktBuchung.Nummer.ToString();
                item.SubItems[1].Text = Fenvito.Globalization.Sprachtools.Translate("{0} / {1}", aktBuchung.AktPeriode.Monat, aktBuchung.AktPeriode.Jahr);
				item.SubItems[2].Text = aktBuchung.Belegdatum.ToShortDateString();
				item.SubItems[3].Text = aktBuchung.Belegnummer1;
				item.SubItems[4].Text = aktBuchung.KontoSoll.KontoArt.ToString() + aktBuchung.KontoSoll.KontoNr.ToString();
				item.SubItems[5].Text = aktBuchung.KontoHaben.KontoArt.ToString() + aktBuchung.KontoHaben.KontoNr.ToString();
				item.SubItems[6].Text = aktBuchung.Betrag.ToString("n2");
				item.SubItems[7].Text = aktBuchung.SteuerBetrag[0].ToString("n2");
				item.SubItems[8].Text = aktBuchung.BuchungText;
                item.SubItems[9].Text = aktBuchung.AktStSchl.ID.ToString();
                item.SubItems[10].Text = aktSitzung.Nummer.ToString();
				item.SubItems[11].Text = aktBuchung.Belegnummer2;
			}
		}

		/// <summary>
		/// A valid ID loads that currency; any other value falls back to the client's currency. The
		/// settings go to whichever tab is active, and the combo box is set to the passed ID even
		/// when the fallback was used.
		/// </summary>
		private WährungsModul.Währung InitWährung(bool visible, int währungID)
		{
			WährungsModul.Währung waehrung = null;
			
			if(WindowsControlLibrary.DatensatzToolkit.IsValidID(währungID))
				waehrung = WährungsModul.Währung.GetByID(währungID);
			else
				waehrung = Benutzerverwaltung.User.Current.Mandant.Währung;

			if(tcFormular.SelectedTab == tabStandard)
			{
				cobWährung.Visible = visible; 
				tbKurs.Visible = visible; 
				laWährung.Visible = visible; 
				cobWährung.SetSelectedValueDBKey(währungID);
				tbKurs.Value = waehrung.Kurs;
				laWährungBez1.Text = waehrung.WKZ;
			}
			else
			{
				cobWährungOP.Visible = visible; 
				tbKursOP.Visible = visible; 
				laWährungOP.Visible = visible; 
				cobWährungOP.SetSelectedValueDBKey(währungID);
				tbKursOP.Value = waehrung.Kurs;
				laWährungBez2.Text = waehrung.WKZ;
			}

			return waehrung;
		}

		protected override void Neu()
		{
			try
			{
                // Checks run in order: the button must be enabled, then any pending changes are
                // settled, and only then is the state reset.
                if (!buNeu.Enabled) return;
                if (!Speicherabfrage()) return;
                opBuchungDialogResult = WindowsControlLibrary.RestbetragDialogResult.Keine;
                KeinOPAusgewählt();
				NeuBuchung();
				
				buSpeichern.Text = Fenvito.Globalization.Sprachtools.Translate("Buchen-F2");
				// The error provider's markings are cleared, including the tab's error text.
				errorProvider1.Clear();
				errorProvider1.SetError(tcFormular, "");
				InitWährung(false, user.Mandant.WährungID);

				// An ImageIndex of 1 makes the code call the OP expand handler with null
				// arguments.
				if(buErweiternOP.ImageIndex == 1)
					buErweiternOP_Click(null, null);

				if(tcFormular.SelectedTab == tabStandard)
				{
					NeueMaskeStandard();
				}
				else
				{
					NeueMaskeOP();
				}
				// UpdateButtons does not touch Aufteilen or Valuta, so they are turned off
				// afterwards for a new booking.
				UpdateButtons();
                buAufteilen.Enabled = false;
                buValuta.Enabled = false;
                kSTBuchenDialogAufgerufen = false;

                
			}
			catch(Exception ex)
			{
				WindowsControlLibrary.FenvitoEvents.Notification(ex);
			}
        }

		/// <summary>
		/// Leaves edit mode on the previous booking before replacing it. statBuchung then points to
		/// the same new object. With no open session, only a notice is shown and the booking is
		/// still created.
		/// </summary>
		private void NeuBuchung()
		{
			if(aktBuchung != null)
				aktBuchung.LeaveEditmode();

			aktBuchung = new Standardbuchung(user);
			statBuchung = aktBuchung;
			
			if (Sitzung.AlleOffenenSitzungenIDs(user).Count == 0)
			{
                WindowsControlLibrary.FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Es muss zuerst eine neue Sitzung generiert werden!"));
	        }
			// inserting is raised only around InsertNewItem, so code that checks it can tell this
			// insert from a user selection.
			inserting =  true;
			System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();
			item.Tag = aktBuchung.ID;
			ucSuchPanel.BuchungListView.InsertNewItem(aktBuchung.ID);
			inserting =  false;
		}

		/// <summary>
		/// In the XPertis mask or outside edit mode, the whole standard tab is cleared. Otherwise
		/// the accounts are kept and only the amounts and second voucher number are emptied, so a
		/// series of bookings can go on with the same accounts. Editiermodus(true) is always set at
		/// the end.
		/// </summary>
		private void NeueMaskeStandard()
		{
			try
			{
				FelderMarkieren(tcFormular, false);
				
				tbBearbeiter.Text = Fenvito.Globalization.Sprachtools.Translate("{0} {1}", user.Vorname.ToString(), user.Nachname.ToString());
				LeereMaskeLaden(tabOP);
				
				tabStandard.Focus();

				// The voucher date gets the database time only when it is empty; the full-clear
				// branch overwrites it in any case.
				if(tbBelegdatum.FenvitoValue == null)
					tbBelegdatum.Value = dbConn.GetDateTime();

				cobWährung.Visible = false;
				tbKurs.Visible = false;
				laWährung.Visible = false;
				
				if((fibuParameter != null && fibuParameter.Maske == FiBuModul.Maske.XPertisMaske) || !editiermodus)
				{
					LeereMaskeLaden(gbBuchung);
					LeereMaskeLaden(gbKontoHaben);
					LeereMaskeLaden(gbKontoSoll);

					ucKontoHaben.Konto = null;
					ucKontoSoll.Konto = null;
					ucSitzung1.Sitzung = aktSitzung;

					tbBearbeiter.Text = Fenvito.Globalization.Sprachtools.Translate("{0} {1}", user.Vorname.ToString(), user.Nachname.ToString());
					tbBelegdatum.Value = dbConn.GetDateTime();
					tbBelegNr1.Text = Fenvito.Globalization.Sprachtools.Translate("0");
					tbBeleg1.Text = Fenvito.Globalization.Sprachtools.Translate("0");
					ucSitzung1.setFocus();
				}
				else
				{
					// Each kept account is recreated from its number and type through the factory.
					ucKontoSoll.Konto = ucKontoSoll.Konto != null ? FiBuModul.KontoFactory.CreateKonto(user, ucKontoSoll.Konto.KontoNr, ucKontoSoll.Konto.KontoArt) : null;
					ucKontoHaben.Konto = ucKontoHaben.Konto != null ? FiBuModul.KontoFactory.CreateKonto(user, ucKontoHaben.Konto.KontoNr, ucKontoHaben.Konto.KontoArt) : null;
					tbBetrag.Text = "";
					tbSteuer.Text = "";
					tbBeleg2.Text = "";
					// With a session present, focus goes to the date; otherwise the session picker
					// is focused first.
					if (aktSitzung != null)
					{
						tbBelegdatum.Focus();
					}
					else
					{
						ucSitzung1.setFocus();
					}
				}

				// In the Blue_Control mask while editing, the booking text is cleared too and the
				// focus rule is applied again.
				if(fibuParameter != null && fibuParameter.Maske == FiBuModul.Maske.Blue_Control && editiermodus)
				{
					cobBuchText.Text = "";
					if (aktSitzung != null)
					{
						tbBelegdatum.Focus();
					}
					else
					{
						ucSitzung1.setFocus();
					}
				}
				
				Editiermodus(true);
			}
			catch(Exception ex)
			{
				WindowsControlLibrary.FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Mirrors NeueMaskeStandard for the OP tab: currency controls are hidden, the standard tab
		/// is emptied, then the OP fields are fully cleared or only the amounts are reset,
		/// depending on the mask and edit mode.
		/// </summary>
		private void NeueMaskeOP()
		{
			try
			{
				this.cobWährungOP.Visible = false;
				this.tbKursOP.Visible = false;
				this.laWährungOP.Visible = false;

				FelderMarkieren(tcFormular, false);
				LeereMaskeLaden(tabStandard);

				KeinOPAusgewählt();
				// The session handler is called directly with null arguments, so it must not use
				// them.
				SitzungAusgewählt2(null, null);

				tabOP.Focus();

				if (dateBeleg.FenvitoValue == null)
					dateBeleg.Value = dbConn.GetDateTime();

				if((fibuParameter != null && fibuParameter.Maske == FiBuModul.Maske.XPertisMaske) || !editiermodus)
				{
					LeereMaskeLaden(gbEingabe);
					LeereMaskeLaden(gbOPInfo);
					LeereMaskeLaden(gbPersKonto);
					LeereMaskeLaden(gbSachkonto);

					ucPersKonto.Konto = null;
					ucSachkonto.Konto = null;

					dateBeleg.Value = dbConn.GetDateTime();
					tbBeleg1.Text = Fenvito.Globalization.Sprachtools.Translate("0");
					tbBelegNr1.Text = Fenvito.Globalization.Sprachtools.Translate("0");

					ucSitzung2.setFocus();
				}
				else
				{
					ucPersKonto.Konto = ucPersKonto.Konto != null ? FiBuModul.KontoFactory.CreateKonto(user, ucPersKonto.Konto.KontoNr, ucPersKonto.Konto.KontoArt) : null;
					ucSachkonto.Konto = ucSachkonto.Konto != null ? FiBuModul.KontoFactory.CreateKonto(user, ucSachkonto.Konto.KontoNr, ucSachkonto.Konto.KontoArt) : null;
					tbZahlungsbetrag.Text = "";
					// The remainder is reset to zero along with the payment amount, so no old
					// total remains shown.
					tbRestbetrag.Betrag = 0;

					if (ucSitzung2.Sitzung != null)
					{
						ucPersKonto.Focus();
					}
					else
					{
						ucSitzung2.setFocus();
					}

				}

				if(fibuParameter != null && fibuParameter.Maske == FiBuModul.Maske.Blue_Control && editiermodus)
				{
					cobBuText.Text = "";

					if (ucSitzung2.Sitzung != null)
					{
						ucPersKonto.Focus();
					}
					else
					{
						ucSitzung2.setFocus();
					}
				}
				Editiermodus(true);

				tbBearbeiterOP.Text = Fenvito.Globalization.Sprachtools.Translate("{0} {1}", user.Vorname.ToString(), user.Nachname.ToString());
				
				// Every new OP booking starts as the "Zahlung" payment kind.
				cobZahlungsart.SelectedIndex = 0;

				// Discount, pro forma and due date start protected for a new OP booking.
				tbSkonto.Protected = true;
				ucProforma.Protected = true;
				dateFällig.Protected = true;
			}
			catch(Exception ex)
			{
				WindowsControlLibrary.FenvitoEvents.Notification(ex);
			}
		}
		#endregion
	}
}
