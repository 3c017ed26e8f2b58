/*
 * Menu, shortcut and list handlers of the production-order form. Selecting a row in the search
 * panel's active list loads that order into the form, and clearing the selection empties the form.
 * Single prints of material list, run sheet and wage slips record the clicked item in
 * miLetztesDruck so Schnelldrucken can replay it with isSchnellDruck set. The "SD" variants walk
 * the order's sub-order tree instead. Every print call gets three filter IDs (operation,
 * personnel, machine), each 0 when nothing is chosen. The planning, disposition and release
 * handlers share one sequence: reload the order for editing, enter edit mode, run the action,
 * refresh masks, buttons and search, and leave edit mode in finally.
 */
using System;
using System.Linq;
using System.Collections;
using System.Windows.Forms;

using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
	public partial class FertigungsauftragFormular : FenvitoBaseForm, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.IFertigungsauftragGetter
	{
		private void lvHistoryExpand_Click(object sender, EventArgs e)
		{
			// ExpandAll runs only when the history list exists and has at least one item.
			if (lvHistory != null && lvHistory.ItemsCount > 0)
			{
				lvHistory.ExpandAll();
			}
		}

		/// <summary>
		/// Keeps the form in step with the active list: it loads the selected order, or clears the
		/// form when the selection becomes empty.
		/// </summary>
		private void ActiveListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			FenvitoListView active = ucSuchPanel.ActiveListView;

			// With no selection, the masks and buttons are reset, the current order is dropped,
			// time recording is reinitialised without an order and the first entry of the changes
			// menu is disabled.
			if (active.SelectedItems.Count == 0)
			{
				this.LeereMaskeLaden(this.tcFormular);

				this.UpdateButtons();

				aktAuftrag = null;

				this.ucZeiterfassung.Init(null, aktAuftrag);

				buÄnderungen.DropDownMenu.MenuItems[0].Enabled = false;
			}
			else
			{
				// The row's Tag carries the order ID as a boxed int; the cast throws for any other
				// Tag content.
				int _id = (int)ucSuchPanel.ActiveListView.SelectedItems[0].Tag;
				Speicherabfrage();

				try
				{
					// Both text controls stop taking focus while the masks are filled; finally
					// turns this back on, also when loading fails.
					tabmsKurztext.StealFocusOnUpdate = false;
					tabmsBemerkungen.StealFocusOnUpdate = false;
					ProgressDialogAsync.StartProgressbar(this, Fenvito.Globalization.Sprachtools.Translate("Fertigungsauftrag wird geladen..."));
					
					// Layout is suspended for the whole load and resumed in finally, so the
					// controls are laid out once after filling.
					this.SuspendLayout();

					aktAuftrag = new Fertigungsauftrag(_id, true);
					// Time recording is bound to the new order before the time/cost and quantity
					// lists are re-sorted.
					this.ucZeiterfassung.Init(null, aktAuftrag);
					this.lvZeitenKosten.SortBy();
					this.lvMengen.SortBy();

					// IsLoading is set for the span of MaskenLaden and the tab refresh and cleared
					// before the buttons are updated.
					aktAuftrag.IsLoading = true;
					this.MaskenLaden();

					// Calls the tab-change handler directly with null arguments so its logic runs
					// for the tab that is already selected.
					this.OnTabPageSelchanged(null, null);

					aktAuftrag.IsLoading = false;
					UpdateButtons();
					buÄnderungen.DropDownMenu.MenuItems[0].Enabled = true;
					try
					{
						// Scrolls the selected row into view; any exception here is swallowed so
						// it cannot abort an otherwise finished load.
						ucSuchPanel.ActiveListView.EnsureVisible(ucSuchPanel.ActiveListView.SelectedItems[0].Index);
					}
					catch { }
				}
				catch (Exception ex)
				{
					throw ex;
				}
				finally
				{
					tabmsKurztext.StealFocusOnUpdate = true;
					tabmsBemerkungen.StealFocusOnUpdate = true;

					// The progress bar is disposed in finally, so it also closes when loading
					// throws.
					ProgressDialogAsync.DisposeProgressbar();
					this.ResumeLayout();
				}
			}
		}

		private void ActiveListView_GotFocus(object sender, System.EventArgs e)
		{
			// ActiveListView_GotFocus_Active guards against reentry: while this handler runs,
			// further focus events return at once, and the flag is set back at the end.
			if (!ActiveListView_GotFocus_Active) return;
			ActiveListView_GotFocus_Active = false;

			if (ucSuchPanel.ActiveListView.SelectedItems.Count > 0)
			{
				int id = (int)ucSuchPanel.ActiveListView.SelectedItems[0].Tag;

				// Reloads only when nothing is loaded or the IDs differ. Example: loaded ID 17,
				// selected ID 17 does nothing; selected ID 23 runs the full load.
				if (aktAuftrag == null || aktAuftrag.ID != id)
				{
					this.ActiveListView_SelectedIndexChanged(sender, e);
				}
			}
			ActiveListView_GotFocus_Active = true;
		}

		private void AufträgeListView_ItemActivate(object sender, System.EventArgs e)
		{
			Bearbeiten();
		}

		private void miMaterialliste_Click(object sender, System.EventArgs e)
		{
			// The item is recorded as the last print before the enabled check, so quick print
			// replays it even if this call returns early.
			miLetztesDruck = miMaterialliste;
			// UpdateButtons refreshes buDrucken, whose Enabled state gates every print below.
			UpdateButtons();

			if (!buDrucken.Enabled)
				return;

			// An already printed list needs a Yes to print again; No leaves the flags and checkbox
			// untouched.
			if (aktAuftrag.MaterialGedruckt &&
				MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Die Materialliste wurde bereits gedruckt! Sollen sie erneut gedruckt werden?"), Fenvito.Globalization.Sprachtools.Translate("Frage"), MessageBoxButtons.YesNo,
								MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}
			// Filters: combo index 0 gives 0, otherwise the selected position's ID; an empty
			// personnel or machine picker gives 0, otherwise the resource ID.
			FertigungsauftragDruck.MAListeDrucken(aktAuftrag, this, isSchnellDruck, (cobFilterArbeitsgang.SelectedIndex == 0) ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID, (ucFilterPersonal.Ressource == null) ? 0 : ucFilterPersonal.Ressource.ID, (ucHistoryMaschine.Ressource == null) ? 0 : ucHistoryMaschine.Ressource.ID);
			// After printing, the checkbox and the order flag are set and the status is persisted
			// via DruckstatusSichern.
			cbMaterial.Checked = true;
			aktAuftrag.MaterialGedruckt = true;

			DruckstatusSichern();
		}

		private void miMateriallisteSD_Click(object sender, System.EventArgs e)
		{
			// Collective prints do not change miLetztesDruck, so quick print never repeats them.
			if (!buDrucken.Enabled)
				return;

			MAListeSammeldruck(aktAuftrag);

			if (aktAuftrag.MaterialGedruckt) //Prüfung sonst wird muss der Punkt immer wieder auf grün gesetzt werden
				this.cbMaterial.Checked = true;
		}

		/// <summary>
		/// Depth-first over the sub-order tree: children print before their parent. Example: A has
		/// sub-order B, which has C; with none printed before, C, B, A print in that order.
		/// </summary>
		private void MAListeSammeldruck(Fertigungsauftrag auftrag)
		{
			// Declining the reprint skips only this order; its sub-orders are still visited and
			// each gets its own prompt. The prompt title is Art and AuftragNummer joined by a
			// space.
			if (auftrag.MaterialGedruckt && 
				MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Die Materialliste wurden bereits gedruckt! Sollen sie erneut gedruckt werden?"), Fenvito.Globalization.Sprachtools.Translate(auftrag.Art + " " + auftrag.AuftragNummer), MessageBoxButtons.YesNo,
								MessageBoxIcon.Question) == DialogResult.No)
			{
				foreach(Fertigungsauftrag a in auftrag.UnterAufträge)
					MAListeSammeldruck(a);
				return;
			}

			foreach (Fertigungsauftrag a in auftrag.UnterAufträge)
				MAListeSammeldruck(a);

			// Collective prints pass no owner form and always set the quick-print flag; each order
			// saves its own print status.
			FertigungsauftragDruck.MAListeDrucken(auftrag, null, true, (cobFilterArbeitsgang.SelectedIndex == 0) ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID, (ucFilterPersonal.Ressource == null) ? 0 : ucFilterPersonal.Ressource.ID, (ucHistoryMaschine.Ressource == null) ? 0 : ucHistoryMaschine.Ressource.ID);
			auftrag.MaterialGedruckt = true;
			auftrag.DruckstatusSichern();
		}

		private void miProdDLSchein_Click(object sender, System.EventArgs e)
		{
			// Same flow as the material list: record for quick print, check the print button,
			// confirm a reprint, print, then mark and persist.
			miLetztesDruck = miProdDLSchein;
			UpdateButtons();

			if (!buDrucken.Enabled)
				return;

			if (aktAuftrag.DurchlaufGedruckt &&
				MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Der Produktionsdurchlaufschein wurde bereits gedruckt! Sollen er erneut gedruckt werden?"), Fenvito.Globalization.Sprachtools.Translate("Frage"), MessageBoxButtons.YesNo,
								MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}
			// Same three filter IDs as the other prints; afterwards the run-sheet checkbox and
			// flag are set.
			FertigungsauftragDruck.ProdDLScheinDrucken(aktAuftrag, this, isSchnellDruck, (cobFilterArbeitsgang.SelectedIndex == 0) ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID, (ucFilterPersonal.Ressource == null) ? 0 : ucFilterPersonal.Ressource.ID, (ucHistoryMaschine.Ressource == null) ? 0 : ucHistoryMaschine.Ressource.ID);
			cbDurchlauf.Checked = true;
			aktAuftrag.DurchlaufGedruckt = true;

			DruckstatusSichern();
		}

		private void miProdDLScheinSD_Click(object sender, System.EventArgs e)
		{
			if (!buDrucken.Enabled)
				return;

			ProdDLScheinSammeldruck(aktAuftrag);

			// The run-sheet checkbox follows the root order's flag after the tree walk.
			if (aktAuftrag.DurchlaufGedruckt)
				this.cbDurchlauf.Checked = true;
		}

		/// <summary>
		/// Same post-order walk and per-order reprint prompt as the collective material list, for
		/// the run sheet flag.
		/// </summary>
		private void ProdDLScheinSammeldruck(Fertigungsauftrag auftrag)
		{
			if (auftrag.DurchlaufGedruckt && 
				MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Der Produktionsdurchlaufschein wurde bereits gedruckt! Soll er erneut gedruckt werden?"), Fenvito.Globalization.Sprachtools.Translate(auftrag.Art + " " + auftrag.AuftragNummer), MessageBoxButtons.YesNo,
								MessageBoxIcon.Question) == DialogResult.No)
			{
				foreach(Fertigungsauftrag a in auftrag.UnterAufträge)
					ProdDLScheinSammeldruck(a);
				return;
			}
			
			foreach (Fertigungsauftrag a in auftrag.UnterAufträge)
				ProdDLScheinSammeldruck(a);
			
			FertigungsauftragDruck.ProdDLScheinDrucken(auftrag, null, true, (cobFilterArbeitsgang.SelectedIndex == 0) ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID, (ucFilterPersonal.Ressource == null) ? 0 : ucFilterPersonal.Ressource.ID, (ucHistoryMaschine.Ressource == null) ? 0 : ucHistoryMaschine.Ressource.ID);
			auftrag.DurchlaufGedruckt = true;
			auftrag.DruckstatusSichern();
		}

		private void miBDEListe_Click(object sender, System.EventArgs e)
		{
			// BDE lists have no printed flag and no reprint prompt, and they are not recorded for
			// quick print.
			if (!buDrucken.Enabled)
				return;

			FertigungsauftragDruck.BDEListenDrucken(aktAuftrag, this, isSchnellDruck, (cobFilterArbeitsgang.SelectedIndex == 0) ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID, (ucFilterPersonal.Ressource == null) ? 0 : ucFilterPersonal.Ressource.ID, (ucHistoryMaschine.Ressource == null) ? 0 : ucHistoryMaschine.Ressource.ID);
		}

		private void miBDEListeSD_Click(object sender, System.EventArgs e)
		{
			if (!buDrucken.Enabled)
				return;

			BDEListeSammeldruck(aktAuftrag);
		}

		/// <summary>
		/// Prints the BDE list for every order in the tree without asking, sub-orders before their
		/// parent.
		/// </summary>
		private void BDEListeSammeldruck(Fertigungsauftrag auftrag)
		{
			foreach (Fertigungsauftrag a in auftrag.UnterAufträge)
				BDEListeSammeldruck(a);
			FertigungsauftragDruck.BDEListenDrucken(auftrag, null, true, (cobFilterArbeitsgang.SelectedIndex == 0) ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID, (ucFilterPersonal.Ressource == null) ? 0 : ucFilterPersonal.Ressource.ID, (ucHistoryMaschine.Ressource == null) ? 0 : ucHistoryMaschine.Ressource.ID);
		}

		private void miNeuLagerauftrag_Click(object sender, System.EventArgs e)
		{
			NeuLagerauftrag();
		}

		private void miNeuAngebot_Click(object sender, System.EventArgs e)
		{
			NeuAngebot();
		}

        private void miFADrucken_Click(object sender, EventArgs e)
        {
            // FADrucken runs only when the search panel is a FertigungsauftragSuchPanel; for any
            // other panel the click does nothing.
            if (SuchPanel is FertigungsauftragSuchPanel)
                (SuchPanel as FertigungsauftragSuchPanel).FADrucken();
        }

		protected override void Schnelldrucken()
		{
			// PerformClick raises the item's Click synchronously, so the replayed handler sees
			// isSchnellDruck true and passes it to the print call; the flag is reset right after.
			isSchnellDruck = true;
			miLetztesDruck.PerformClick();
			isSchnellDruck = false;
		}

		private void miLohnschein_Click(object sender, System.EventArgs e)
		{
			// Same flow as the material list, for the wage slips and LohnscheinGedruckt.
			miLetztesDruck = miLohnschein;
			UpdateButtons();

			if (!buDrucken.Enabled)
				return;

			if (aktAuftrag.LohnscheinGedruckt &&
				MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Die Lohnscheine wurden bereits gedruckt! Sollen sie erneut gedruckt werden?"), Fenvito.Globalization.Sprachtools.Translate("Frage"), MessageBoxButtons.YesNo,
								MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}
			FertigungsauftragDruck.DruckLohn(aktAuftrag, this, isSchnellDruck, (cobFilterArbeitsgang.SelectedIndex == 0) ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID, (ucFilterPersonal.Ressource == null) ? 0 : ucFilterPersonal.Ressource.ID, (ucHistoryMaschine.Ressource == null) ? 0 : ucHistoryMaschine.Ressource.ID);
			cbLohnschein.Checked = true;
			aktAuftrag.LohnscheinGedruckt = true;

			DruckstatusSichern();
		}

		private void miLohnscheinSD_Click(object sender, System.EventArgs e)
		{
			if (!buDrucken.Enabled)
				return;

			// The wage-slip checkbox follows the root order's flag after the tree walk.
			LohnscheinSammeldruck(aktAuftrag);

			if (aktAuftrag.LohnscheinGedruckt)
				this.cbLohnschein.Checked = true;
		}

		/// <summary>
		/// Same post-order walk and per-order reprint prompt as the other collective prints, for
		/// the wage-slip flag.
		/// </summary>
		private void LohnscheinSammeldruck(Fertigungsauftrag auftrag)
		{
			if (auftrag.LohnscheinGedruckt &&
				MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Die Lohnscheine wurden bereits gedruckt! Sollen sie erneut gedruckt werden?"), Fenvito.Globalization.Sprachtools.Translate(auftrag.Art + " " + auftrag.AuftragNummer), MessageBoxButtons.YesNo,
								MessageBoxIcon.Question) == DialogResult.No)
			{
				foreach(Fertigungsauftrag a in auftrag.UnterAufträge)
					LohnscheinSammeldruck(a);
				return;
			}

			foreach (Fertigungsauftrag a in auftrag.UnterAufträge)
				LohnscheinSammeldruck(a);

			FertigungsauftragDruck.DruckLohn(auftrag, null, true, (cobFilterArbeitsgang.SelectedIndex == 0) ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID, (ucFilterPersonal.Ressource == null) ? 0 : ucFilterPersonal.Ressource.ID, (ucHistoryMaschine.Ressource == null) ? 0 : ucHistoryMaschine.Ressource.ID);
			auftrag.LohnscheinGedruckt = true;
			auftrag.DruckstatusSichern();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// While the multilingual text tabs have focus, a tab-selection key switches their
			// page; -1 means the key is not one.
			if (tcMehrsprachentexte.Focused)
			{
				int iNewTab = 0;
				if ((iNewTab = FenvitoTastenBelegung.GetTabPageSelection(keyData)) != -1)
				{
					// The index is capped at 2, the third page. Example: a key mapped to page 4
					// selects index 2.
					tcMehrsprachentexte.SelectedIndex = Math.Min(iNewTab, 2);
					tcMehrsprachentexte.Focus();
					return true;
				}
			}

			// Configured shortcuts trigger the matching action and return true so the base class
			// does not process them too. The print handlers are called with null arguments, which
			// they do not read. The AufträgeArchivieren key goes through the buFunktionen check;
			// the Archivieren key calls AufträgeArchivieren directly.
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.AufträgeArchivieren)) { miAufträgeArchivieren_Click(null, null); return true; }
			else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.DruckenLM)) { miMaterialliste_Click(null, null); return true; }
			else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.DruckenDS)) { miProdDLSchein_Click(null, null); return true; }
			else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.DruckenLS)) { miLohnschein_Click(null, null); return true; }
			else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Archivieren)) { AufträgeArchivieren(); return true; }

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void miSollIstVergleich_Click(object sender, EventArgs e)
		{
			// Uses the orders list rather than the active list; the first selected row's ID opens
			// a modal comparison dialog.
			if (ucSuchPanel.AufträgeListView.SelectedItems.Count == 0) return;
			SollIstVergleichFormular form = new SollIstVergleichFormular((int)ucSuchPanel.AufträgeListView.SelectedItems[0].Tag);
			form.ShowDialog();
		}

		private void miArchivieren_Click(object sender, EventArgs e)
		{
			if (ucSuchPanel.AufträgeListView.SelectedItems.Count == 0 && ucSuchPanel.AufträgeListView.SelectedItems.Count == 0) return;
			Archivieren();
		}

		private void miGrobplanung_Click(object sender, EventArgs e)
		{
			Fertigungsauftrag ftA = null;
			// Only exactly one selected row opens planning; zero or several rows return without
			// action.
			if (SuchPanel.ActiveListView.SelectedItems.Count == 1)
			{
				ftA = new Fertigungsauftrag((int)SuchPanel.ActiveListView.SelectedItems[0].Tag);
			}
			else
				return;

			PPS.Planung.Kapazitätsplanung.GrobplanungFormular formular = new PPS.Planung.Kapazitätsplanung.GrobplanungFormular(ftA);
			formular.ShowDialog();
		}

		private void miMaterialentnahme_Click(object sender, EventArgs e)
		{
			Fertigungsauftrag ftA = null;
			// Same single-selection rule; the order is passed to a modal material-withdrawal
			// dialog.
			if (SuchPanel.ActiveListView.SelectedItems.Count == 1)
			{
				ftA = new Fertigungsauftrag((int)SuchPanel.ActiveListView.SelectedItems[0].Tag);
			}
			else
				return;

			PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular formular = new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular(ftA);
			formular.ShowDialog();
		}

		private void miFertigstellen_Click(object sender, EventArgs e)
		{
			Fertigungsauftrag ftA = null;
			if (SuchPanel.ActiveListView.SelectedItems.Count == 1)
			{
				ftA = new Fertigungsauftrag((int)SuchPanel.ActiveListView.SelectedItems[0].Tag);
			}
			else
				return;

			// Completion starts only if DatensatzSperren succeeds; otherwise nothing is changed.
			if (!DatensatzSperren())
				return;

			ArrayList meldungenPosStatis = new ArrayList();

			// With unfinished sub-positions, the user must accept that actual values are aligned
			// to targets; Cancel aborts, OK runs the alignment, which fills meldungenPosStatis.
			if (!ftA.UnterPositionenVollständig())
			{
				DialogResult drFertigstellen = MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Es sind noch nicht alle Auftragspositionen komplett bearbeitet.\n" + "Es werden alle Istwerte mit den Sollwerten abgeglichen."), Fenvito.Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

				if (drFertigstellen == DialogResult.Cancel)
					return;
				else if (drFertigstellen == DialogResult.OK)
					ftA.IstSollAbgleichUnterpositionen(meldungenPosStatis);
			}

			// Any collected message stops completion: the messages are cached, each followed by a
			// line break, and shown together when EndCacheEvents runs.
			if (meldungenPosStatis.Count != 0)
			{
				FenvitoEvents.BeginCacheEvents();
				FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Es sind einige Bedingungen noch nicht erfüllt um alle Positionen abzugleichen:"));
				FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("\n"));

				foreach (string msg in meldungenPosStatis)
				{
					FenvitoEvents.Notification(msg);
					FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("\n"));
				}

				FenvitoEvents.EndCacheEvents(this);
			}
			else
			{
				// The main position is aligned only when it is still incomplete.
				if (!ftA.HauptPositionVollständig())
					ftA.IstSollAbgleichHauptPosition();

				// With AutomatischEinlagern set, pending quantities are stored after an
				// information box. Without it, the user is asked, and Cancel aborts completion.
				if (PPS.PPSEinrichtung.GetEinrichtung().AutomatischEinlagern)
				{
					if (PPS.Fertigungsaufträge.Lagerverwaltung.AutoEinlagern.EinlagerungNotwendig(ftA))
					{
						MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Die noch nicht eingelagerten Mengen werden nun automatisch eingelagert!"), Fenvito.Globalization.Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						PPS.Fertigungsaufträge.Lagerverwaltung.AutoEinlagern.Einlagern(ftA);
					}
				}
				else
				{
					if (PPS.Fertigungsaufträge.Lagerverwaltung.AutoEinlagern.EinlagerungNotwendig(ftA))
					{
						DialogResult drFertigstellen = MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Es existieren noch nicht eingelagerte Mengen! \n Sollen diese automatisch eingelagert werden?"), Fenvito.Globalization.Sprachtools.Translate("Achtung!"),
																								MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

						if (drFertigstellen == DialogResult.Cancel)
							return;
						else if (drFertigstellen == DialogResult.OK)
							PPS.Fertigungsaufträge.Lagerverwaltung.AutoEinlagern.Einlagern(ftA);
					}
				}

				// The completion date is taken from the database connection, then the status
				// changes and the order is saved, released from edit mode and the search is rerun.
				ftA.FertiggestelltAm = new FenvitoDate(dbConn.GetDateTime());
				FAStatiChanger.Eingesteuert2Abgeschlossen(ftA);

				ftA.Save();
				ftA.LeaveEditmode();
				SuchPanel.SucheBeginnen();
			}
		}

		private void miAufträgeArchivieren_Click(object sender, EventArgs e)
		{
			if (!buFunktionen.Enabled)
				return;

			AufträgeArchivieren();
		}

		private void miTerminieren_Click(object sender, EventArgs e)
		{
			// Reloads the order for editing; the handler then works on Datensatz cast to an order
			// and does nothing when it is null.
			AktAuftragZumBearbeitenNeuLaden();

			Fertigungsauftrag aktAuftrag = (Fertigungsauftrag)Datensatz;
			if (aktAuftrag != null)
			{
				#region RBZ Archivieren Warnung

				// A non-empty text from RessourcenArchiviert lists archived resources; continuing
				// needs OK in the warning dialog.
				string archiviertWarnungMeldung = aktAuftrag.RessourcenArchiviert(Fertigungsauftrag.TERMINIEREN);
				if (archiviertWarnungMeldung != "")
				{
					TerminalEventLogWindow dlgTerminalEventLog = new TerminalEventLogWindow(archiviertWarnungMeldung, "Fertigungsauftrag einsteuern", "Einsteuern abbrechen");
					dlgTerminalEventLog.Text = "Ressourcen - Warnung";
					if (dlgTerminalEventLog.ShowDialog(MainWindow) != DialogResult.OK)
						return;
				}

				#endregion

				try
				{
					aktAuftrag.QueryEditmode();

					FenvitoDate Datum;
					PPS.Planung.Kapazitätsplanung.Planungstyp typ;
					PPS.Planung.Kapazitätsplanung.Materialplanungstyp matTyp;
					bool unteraufträgeTerminieren, dispositionAktualisieren;
					bool alteRBZverwenden = true;
					bool einstellungUnteraufträge, einstellungDisposition, einstellungAlteRBZ;

					// Stored scheduling settings for this order ID preset the dialog's sub-order,
					// disposition and old-RBZ options.
					Fertigungsauftrag.GetTerminierungsEinstellungenAusDB(this.aktAuftrag.ID, out einstellungUnteraufträge, out einstellungDisposition, out einstellungAlteRBZ);

					using (PPS.Planung.Kapazitätsplanung.Einplanung.Controls.EinplanungDialog einplanungDialog = new PPS.Planung.Kapazitätsplanung.Einplanung.Controls.EinplanungDialog(this.aktAuftrag.WunschStart, this.aktAuftrag.WunschFertig, einstellungUnteraufträge, einstellungDisposition, einstellungAlteRBZ))
					{
						// Cancel returns inside the try, so finally still leaves edit mode.
						if (einplanungDialog.ShowDialog() != DialogResult.OK)
						{
							return;
						}

						Datum = einplanungDialog.Datum;
						// A missing date aborts with a notification before anything is scheduled.
						if (Datum == null)
						{
							FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Bitte geben Sie ein Datum für die Terminierung an!"));
							return;
						}

						typ = einplanungDialog.Typ;
						matTyp = einplanungDialog.MatTyp;
						unteraufträgeTerminieren = einplanungDialog.UnteraufträgeTerminieren;
						dispositionAktualisieren = einplanungDialog.DispositionAktualisieren;
						alteRBZverwenden = einplanungDialog.AlteRBZverwenden;
					}

					// Scheduling runs with the dialog's choices and is then saved with SaveNoPos
					// before the form refreshes.
					FertigungsauftragAktionen.Terminierung(true, aktAuftrag, typ, matTyp, Datum, unteraufträgeTerminieren, dispositionAktualisieren, alteRBZverwenden);

                    aktAuftrag.SaveNoPos();
					
					MaskenLaden();
					UpdateButtons();
					SuchPanel.SucheBeginnen();

				}
				catch (ApplicationException ex) { FenvitoEvents.Notification(ex); }
				finally { this.aktAuftrag.LeaveEditmode(); }
			}
		}

		private void miTerminierungLöschen_Click(object sender, EventArgs e)
		{
			// Same reload, edit-mode and refresh sequence as scheduling.
			AktAuftragZumBearbeitenNeuLaden();

			Fertigungsauftrag aktAuftrag = (Fertigungsauftrag)Datensatz;
			if (aktAuftrag != null)
			{
				try
				{
					aktAuftrag.QueryEditmode();
					
					ArrayList auftragList;
					// The prompt returns false when the user cancels and hands back the sub-orders
					// to unplan.
					if (!aktAuftrag.TerminerungLöschenUnteraufträgeMsgBox(out auftragList))
						return;

					FertigungsauftragAktionen.TerminierungLöschen(aktAuftrag);

					string text = "";
					// Each sub-order is unplanned in its own edit mode; a failure is collected as
					// "VolleNummer: message" and the loop continues with the rest.
					foreach (Fertigungsauftrag Auftrag in auftragList)
					{
						try
						{
							Auftrag.QueryEditmode();
							PPS.Planung.Kapazitätsplanung.Einplanung.Ausplaner.Ausplanen(false, Auftrag);
						}
						catch (Exception ex)
						{
							text += Auftrag.VolleNummer + ": " + ex.Message + "\r\n";
						}
						finally { Auftrag.LeaveEditmode(); }
					}

					// All collected errors are shown together in one modal log window.
					if (text != "")
					{
						EventLogWindow elwTerminierungLöschen = new EventLogWindow(text, Fenvito.Globalization.Sprachtools.Translate("Terminierung löschen - Meldungen"));
						elwTerminierungLöschen.ShowDialog(MainWindow);
					}
	
					MaskenLaden();
					UpdateButtons();
					SuchPanel.SucheBeginnen();
				}
				catch (ApplicationException ex) { FenvitoEvents.Notification(ex); }
				finally { this.aktAuftrag.LeaveEditmode(); }
			}
		}

		private void miAutomatischeMaterialdisposition_Click(object sender, EventArgs e)
		{
            AktAuftragZumBearbeitenNeuLaden();

			Fertigungsauftrag aktAuftrag = (Fertigungsauftrag)Datensatz;
			if (aktAuftrag != null)
			{
				try
				{   
                    aktAuftrag.QueryEditmode();

                    // Disponieren with true runs the automatic disposition; masks, buttons and
                    // search refresh only when it returns true.
                    if(FertigungsauftragAktionen.Disponieren(aktAuftrag, true))
                    {
                        MaskenLaden();
                        UpdateButtons();
                        SuchPanel.SucheBeginnen();
                    }
				}
				catch (ApplicationException ex) { FenvitoEvents.Notification(ex); }
				finally { this.aktAuftrag.LeaveEditmode(); }
			}
		}

		private void miManuellMaterialdisposition_Click(object sender, EventArgs e)
		{
			AktAuftragZumBearbeitenNeuLaden();

			Fertigungsauftrag aktAuftrag = (Fertigungsauftrag)Datensatz;
			if (aktAuftrag != null)
			{
				try
				{
					aktAuftrag.QueryEditmode();

                    // Disponieren with false runs the manual disposition; the refresh again
                    // depends on its result.
                    if(FertigungsauftragAktionen.Disponieren(aktAuftrag, false))
                    {
                        MaskenLaden();
                        UpdateButtons();
                        SuchPanel.SucheBeginnen();
                    }
				}
				catch (ApplicationException ex) { FenvitoEvents.Notification(ex); }
				finally { this.aktAuftrag.LeaveEditmode(); }
			}
		}

		private void miDispositionLöschen(object sender, EventArgs e)
		{
            AktAuftragZumBearbeitenNeuLaden();

			Fertigungsauftrag aktAuftrag = (Fertigungsauftrag)Datensatz;
			if (aktAuftrag != null)
			{
				try
				{
					aktAuftrag.QueryEditmode();

                    // Removes the disposition, then refreshes masks, buttons and search; an
                    // ApplicationException becomes a notification.
                    FertigungsauftragAktionen.DispositionLöschen(aktAuftrag);

					this.MaskenLaden();
					UpdateButtons();
					SuchPanel.SucheBeginnen();
				}
				catch (ApplicationException ex) { FenvitoEvents.Notification(ex); }
				finally { this.aktAuftrag.LeaveEditmode(); }
			}
		}

		private void miEinsteuern(object sender, EventArgs e)
		{
			AktAuftragZumBearbeitenNeuLaden();

			Fertigungsauftrag aktAuftrag = (Fertigungsauftrag)Datensatz;
			if (aktAuftrag != null)
			{
				try
				{
					aktAuftrag.QueryEditmode();

                    // Releases the order through FertigungsauftragAktionen, then refreshes; edit
                    // mode is left in finally.
                    FertigungsauftragAktionen.Einsteuern(aktAuftrag);

                    MaskenLaden();
                    UpdateButtons();
                    SuchPanel.SucheBeginnen();
				}
				catch (ApplicationException ex) { FenvitoEvents.Notification(ex); }
				finally { this.aktAuftrag.LeaveEditmode(); }
			}
		}
	}
}
