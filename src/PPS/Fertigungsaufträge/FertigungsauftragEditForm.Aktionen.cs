/*
 * Action handlers for the production order edit dialog, all working on the shared `aktAuftrag`
 * instance. Tab switches save the language texts and load the history and stock lists only once,
 * using the `lv…Geladen` flags. The button overrides change order positions and then rebuild the
 * list and reselect the edited row by ID. `Einsteuern` chains checks, pre-costing, scheduling,
 * disposition, the status transition, record locking and saving, and stops at the first failed
 * step. `Speichern` validates the input, copies control data into the order, saves it, locks the
 * record again and stores a snapshot so a later `Verwerfen` can undo changes.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using Microsoft.Win32;
using System.Windows.Forms;

using NPlot.Windows;

using Fenvito.Globalization;

using WindowsControlLibrary;

using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;




namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Dialog zur Bearbeitung von Fertigungsaufträgen.
	/// </summary>
	public partial class FertigungsauftragEditForm : FenvitoBaseForm
	{
		#region sonstige komponenten
		/// <summary>
		/// The click position is stored on every mouse-up, not just on right clicks. The context
		/// menu opens at the same point, relative to the list view.
		/// </summary>
		private void lvZeitenKosten_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			currentMousePosition = new Point(e.X, e.Y);
			if (e.Button == MouseButtons.Right)
			{
				contextMenu1.Show(lvZeitenKosten, new Point(e.X, e.Y));
			}
		}

		private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Both language texts are saved before any tab-specific work, so edits on the language
			// tabs are kept whichever tab is selected next.
			tabSprachenLangtextSpeichern();
			tabSprachenKurztextSpeichern();
			// The finally block calls DisposeProgressbar on every tab switch, even when no
			// progress bar was started and when loading throws.
			try
			{
				if (tcFormular.SelectedTab == tabFaktura)
				{
					// Time tracking is recalculated on every visit to the billing tab, so it
					// reflects edits made since the last visit.
					ucZeiterfassung.ZeiterfassungBerechnen();
				}
				// The time overview is shown only for orders with simulated data. The first visit
				// binds the order and loads it in week mode; later visits reload with the
				// parameterless overload.
				if (tcFormular.SelectedTab == tabZeitübersicht)
				{
					// Falls der Fertigungsauftrag nicht simulierten Daten besitzt, ist es nicht zugelässig
                    if (aktAuftrag.Simuliert)
					{
						if (this.ucZeitübersicht.Auftrag == null)
						{
                            this.ucZeitübersicht.Auftrag = aktAuftrag;
							this.ucZeitübersicht.ÜbersichtLaden(PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen.Anzeigemodus.Art.Woche);
						}
						else
						{
							this.ucZeitübersicht.ÜbersichtLaden();
						}
					}
					else
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Der Auftrag wurde nicht terminiert oder den Arbeitsgängen wurden keine Zeiten zugeordnet."));
					}
				}
				else if (tcFormular.SelectedTab == tabStammdaten)
				{
                    this.kurztextVorschau();
				}
				else if (tcFormular.SelectedTab == tabHistory && !lvHistoryGeladen ||
					tcFormular.SelectedTab == tabLager && (!lvBGLagerGeladen || !lvNummernGeladen))
				{
					// Reached only when the History tab has no history yet, or the Lager tab is
					// missing one of its two lists, because && binds tighter than ||. The progress
					// bar starts only when its status is still dialogCreate.
					if (ProgressDialogAsync.Status == ProgressDialogStatus.dialogCreate)
					{
						ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Fertigungsauftrag wird geladen..."));
					}
					if (tcFormular.SelectedTab == tabHistory && !lvHistoryGeladen)
					{
						// The flag is set before loading. If UpdateHistory throws, the flag stays
						// true and the list is not loaded again on later visits.
						lvHistoryGeladen = true;
						UpdateHistory();
					}
					if (tcFormular.SelectedTab == tabLager && !lvBGLagerGeladen)
					{
						// The Lager tab holds two lists with separate flags, so each one is loaded
						// at most once, independently of the other.
						lvBGLagerGeladen = true;
						UpdateLager();
					}
					if (tcFormular.SelectedTab == tabLager && !lvNummernGeladen)
					{
						lvNummernGeladen = true;
						UpdateNummern();
					}
				}
			}
			finally
			{
				ProgressDialogAsync.DisposeProgressbar();
			}
		}

		private void cbArchiviert_CheckedChanged(object sender, EventArgs e)
		{
            // This is a re-entrancy guard. Setting cbArchiviert.Checked below raises
            // CheckedChanged again, and the nested call returns here immediately.
            if (this.cbArchiviert_CheckedChanged_Ignore)
            {
                return;
            }
            this.cbArchiviert_CheckedChanged_Ignore = true;
			// Only completed orders can be archived. Archiving also deletes the order's documents
			// through DeleteDoks, while unchecking only clears the flag.
			if (aktAuftrag.Status == FertigungsauftragStatus.Abgeschlossen)
			{
				if (cbArchiviert.Checked)
				{
					aktAuftrag.IstArchiviert = true;
					aktAuftrag.DeleteDoks();
				}
				else
				{
					aktAuftrag.IstArchiviert = false;
				}
			}
			else
			{
				// For any other status, a new check is reverted and a warning names the current
				// status. Unchecking does nothing here.
				if (cbArchiviert.Checked)
				{
					cbArchiviert.Checked = false;
					MessageBox.Show(
						Sprachtools.Translate("Der Auftrag besitzt den Status {0} muss aber den Status Abgeschlossen haben.", aktAuftrag.Status.Bezeichnung),
						"Achtung", 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Warning
						);
				}
			}
            this.cbArchiviert_CheckedChanged_Ignore = false;
		}

		/// <summary>
		/// Markiert den Datensatz als geändert, sobald die Druckoption gesetzt wird
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ChangedEventWrapper_CheckedChanged(object sender, System.EventArgs e)
		{
			// Während des Ladens wird die Druckoption zurückgesetzt

			if (IsLoading)
			{
				// While the form is loading, the print option is forced off, so loading never
				// marks the record as modified.
				if (cbDruckoption.ChangedEventWrapper.Checked)
				{
					cbDruckoption.ChangedEventWrapper.Checked = false;
				}
			}

			// Only the checked state marks the order as modified and enables saving; unchecking
			// leaves the modified state unchanged.
			if (cbDruckoption.ChangedEventWrapper.Checked)
			{
				aktAuftrag.SetModified();
				buSpeichern.Enabled = true;
				UpdateButtons();
			}
		}
		#endregion 

		#region Buttons

		protected override void Neu()
		{
            // A new position needs the selected row as its parent. Without a selection, nothing
            // happens.
            if (this.lvPositionen.SelectedItems.Count == 0)
            {
                return;
            }
			FertigungsauftragPosition parentPosition = ((FertigungsauftragPosition)((System.Windows.Forms.ListViewItem)(this.lvPositionen.SelectedItems[0])).Tag);
			this.aktAuftrag.NeuePositionAnfügen(parentPosition);
			// MaskenLaden rebuilds the list and clears the selection. The loop below walks the
			// visible rows from the top and reselects the parent by ID, so rows inside collapsed
			// branches are never reached.
			MaskenLaden();
			if (this.lvPositionen.Items.Count > 0)
			{
                System.Windows.Forms.TreeListViewItem item = this.lvPositionen.Items[0];
				do
				{
                    // Rows whose Tag is not a position are skipped before the ID comparison.
                    if (((System.Windows.Forms.ListViewItem)(item)).Tag is FertigungsauftragPosition && parentPosition.ID == ((FertigungsauftragPosition)((System.Windows.Forms.ListViewItem)(item)).Tag).ID)
                    {
                        ((System.Windows.Forms.ListViewItem)(item)).Selected = true;
                        break;
                    }
					item = item.NextVisibleItem;
				} 
				while (item != null);
			}
		}

		protected override void Löschen()
		{
            if (this.lvPositionen.SelectedItems.Count == 0)
            {
                return;
            }

			FertigungsauftragPosition selectedPosition = ((FertigungsauftragPosition)((System.Windows.Forms.ListViewItem)(this.lvPositionen.SelectedItems[0])).Tag);
			// The row is removed and the sub-order list refreshed only when the order accepts the
			// deletion. Otherwise the list stays unchanged.
			if (this.aktAuftrag.PositionLöschen(selectedPosition))
			{
				this.lvPositionen.PositionLöschen(this.lvPositionen.SelectedItems[0]);

				// Listview mit Unteraufträgen aktualisieren
				UpdateUnteraufträgeListView();
			}
		}
		
		protected override void Bearbeiten()
		{
			// Sub-orders get a notice. Unsaved orders and an empty selection are ignored silently.
			if (this.aktAuftrag.Art == FertigungsauftragArt.Unterauftrag)
			{
				FenvitoEvents.Notification(
					Sprachtools.Translate("Unteraufträge können nicht editiert werden!")
					);
				return;
			}
			if (this.aktAuftrag.IsNew)
				return;

			if (this.lvPositionen.SelectedItems.Count == 0)
				return;

			System.Windows.Forms.TreeListViewItem EditItem = this.lvPositionen.SelectedItems[0];
			FertigungsauftragPosition SelectedPosition = ((FertigungsauftragPosition)((System.Windows.Forms.ListViewItem)(EditItem)).Tag);
			this.aktAuftrag.PositionBearbeiten(SelectedPosition);
			//Liste neu aufbauen
            this.lvPositionen.Empty();
            this.lvPositionen.FertigungsauftragAnzeigen(this.aktAuftrag);

			// Listview mit Unteraufträgen aktualisieren
			UpdateUnteraufträgeListView();

			if (this.lvPositionen.Items.Count > 0)
			{
				System.Windows.Forms.TreeListViewItem item = this.lvPositionen.Items[0];

				do
				{
					if (((System.Windows.Forms.ListViewItem)(item)).Tag is FertigungsauftragPosition && SelectedPosition.ID == ((FertigungsauftragPosition)((System.Windows.Forms.ListViewItem)(item)).Tag).ID)
					{
						((System.Windows.Forms.ListViewItem)(item)).Selected = true;
						return;
					}
					item = item.NextVisibleItem;
				} while (item != null);
			}
		}

		/// <summary>
		/// FA einsteuern
		/// </summary>
		protected void Einsteuern()
		{
			// Einsteuern is remembered as the last function, so Funktionen repeats it.
			miLetztesFunktionen = miEinsteuern;
			// A non-empty precheck message aborts the release and is shown to the user.
			string s = aktAuftrag.EinsteuernPreCheck();
			if (s.Length > 0)
			{
				FenvitoEvents.Notification(s);
				return;
			}
			// Target plus extra quantity gives the total. For example, 0 + 0 asks before
			// continuing, while 0 + 5 passes.
			if (aktAuftrag.Sollmenge.Wert + aktAuftrag.Zusatzmenge.Wert == 0)
			{
				if (MessageBox.Show(Sprachtools.Translate("Sollmenge ist 0.\nFortfahren?"), Sprachtools.Translate("Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					return;
				}
			}

			// Both checks signal problems by throwing ApplicationException. Their message is shown
			// and the release stops before any change is made.
			try
			{
				this.aktAuftrag.AbbruchBeiArtikelSperre();
				this.aktAuftrag.AbbruchBeiEinheitenkonflikt();
			}
			catch (ApplicationException e)
			{
				MessageBox.Show(e.Message + "\r\n" + Sprachtools.Translate("Das Einsteuern wurde abgebrochen!"), Sprachtools.Translate("Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

            // A unit mismatch between the last operation's output and the technology's lot size
            // also stops the release.
            if (this.aktAuftrag.Technologie.EinheitenkonfliktLosgrößeLetzterAG())
			{
				MessageBox.Show(Sprachtools.Translate("Technologie") + ": " + this.aktAuftrag.Technologie.Nummer +" - " + this.aktAuftrag.Technologie.Bezeichnung + "\"\r\n"
					+ Sprachtools.Translate("Einheiten von Ausbringmenge des letzten Arbeitsganges und der Losgröße der Technologie sind verschieden.") + "\r\n"
					+ Sprachtools.Translate("Das Einsteuern wurde abgebrochen!"), Sprachtools.Translate("Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// The dialog's Terminierung and Disposition choices control the scheduling and
			// disposition steps below. Cancel leaves the order unchanged.
			EinsteuernDialog dialog = new EinsteuernDialog(aktAuftrag);

			if (dialog.ShowDialog() == DialogResult.Cancel)
				return;

			// A non-empty string lists archived resources. The release continues only if the user
			// confirms the log window with OK.
			string ressources = aktAuftrag.RessourcenArchiviert(Fertigungsauftrag.EINSTEUERN);
			if (ressources != "")
			{
				TerminalEventLogWindow terminal = new TerminalEventLogWindow (ressources, "Fertigungsauftrag einsteuern", "Einsteuern abbrechen");
				terminal.Text = "Ressourcen - Warnung";
                if (terminal.ShowDialog(FenvitoBaseForm.MainWindow) != DialogResult.OK)
				{
					return;
				}
			}

			// hat eine Technologieänderung zu einem erneuten Berechen von aufbauend darauf
			// bestehenden Vorkalkulationsdaten vorgenommen?
			if (aktAuftrag.Vorkalkulation != null && aktAuftrag.TechnologieGeändertWarnung)
			{
				// When the technology has changed since pre-costing, the user may recalculate for
				// the total quantity. Yes also clears the warning flag.
				if (MessageBox.Show(Sprachtools.Translate("Seit dem Erstellen der Vorkalkulation wurde die Technologie dieses Fertigungsauftrags geändert.\r\n" +
					"Vor- und Nachkalkulation beziehen sich jedoch noch auf die alten Angaben.\r\n" +
					"Soll jetzt eine neue Vorkalkulation mit den aktuellen Werten erstellt werden?\r\n", aktAuftrag.MengeGesamt.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)), 
					Sprachtools.Translate("Vorkalkulation nicht aktuell"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					FertigungsauftragAktionen.VorKalkulieren(aktAuftrag, aktAuftrag.MengeGesamt);
					aktAuftrag.TechnologieGeändertWarnung = false;
				}

			}

            /*
             * Wenn der FA eine Vorkalkulation besitzt und dort ein Kalkulationsdatensatz
             * vorhanden ist welcher auf die Losgroeße passt
             * -> Nichts weiter machen
             * 
             * Wenn der FA keine Vorkalkulation besitzt oder dort kein Kalkulationsdatensatz
             * vorhanden ist welcher auf die Losgroeße passt
             * -> VorKalkulieren()
             */
			PPS.Planung.Technologien.Kalkulation.KalkMengenStaffel staffel = null;
			// This looks for a quantity tier whose MengeAb equals the total exactly. With tiers
			// 10, 50 and 100, a total of 50 matches, but 60 matches nothing and the user is asked.
			if (aktAuftrag.Vorkalkulation != null && aktAuftrag.Vorkalkulation.Status)
			{
				foreach (PPS.Planung.Technologien.Kalkulation.KalkMengenStaffel item in aktAuftrag.Vorkalkulation.KalkulationCollection)
				{
					// eine passende Staffel wurde gefunden
					if (item.MengeAb == aktAuftrag.MengeGesamt)
					{
						staffel = item;
						break;
					}
				}

                // Answering Yes leaves staffel null, so automatic pre-costing runs below; No
                // aborts.
                if (staffel == null)
				{
					if (MessageBox.Show(Sprachtools.Translate("Die manuelle Vorkalkulation enthält keine Staffel der Größe {0}.\r\n"
						+ "Soll stattdessen eine automatische Vorkalkulation angelegt werden?\r\n"
						+ "(Nein = Einsteuern abbrechen)",
						aktAuftrag.MengeGesamt.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)),
						Sprachtools.Translate("Falsche Staffelgröße"),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question
						) == DialogResult.No)
					{
						return;
					}
				}
			}

			// staffel is also null when there is no pre-costing or its Status is false. In that
			// case automatic pre-costing runs, and a false result aborts.
			if (staffel == null)
			{
				if (FertigungsauftragAktionen.VorKalkulieren(aktAuftrag, aktAuftrag.MengeGesamt) == false)
				{
					return;
				}
			}

			// Terminieren, falls gefordert
			if (dialog.Terminierung == EinsteuernVoreinstellung.automatisch)
			{
				// Automatic scheduling runs forward from the date part of WunschStart, using the
				// material planning type from the PPS settings.
				PPS.Planung.Kapazitätsplanung.Einplanung.Einplaner test = 
					new PPS.Planung.Kapazitätsplanung.Einplanung.Einplaner(
						ref aktAuftrag, 
						PPS.Planung.Kapazitätsplanung.Planungstyp.vorwärts, 
						aktPPSEinrichtung.Materialplanungstyp, 
						aktAuftrag.WunschStart.Date, 
						false,
						aktPPSEinrichtung.UnteraufträgeTerminieren,
						false, 
						true
						);
				test.EinplanungStarten();
			}
			else if (dialog.Terminierung == EinsteuernVoreinstellung.manuell)
			{
				// Manual scheduling opens the planning dialog. Its early returns do not stop the
				// release.
				Planen(false);
			}

			// Disponieren, falls gefordert
			if (dialog.Disposition == EinsteuernVoreinstellung.automatisch)
			{
				// Disposition runs automatically with true and manually with false. A false result
				// aborts after scheduling has already run.
				if (aktAuftrag.Disponieren(true) == false)
					return;
			}
			else if (dialog.Disposition == EinsteuernVoreinstellung.manuell)
			{
				if (aktAuftrag.Disponieren(false) == false)
					return;
			}

			// Every assembly needs a storage area, and serial-numbered assemblies need a serial
			// quantity. Either check failing stops the release.
			if (!aktAuftrag.LagerbereicheÜberprüfen())
			{
				MessageBox.Show(Sprachtools.Translate("Bitte geben Sie für alle Baugruppen einen Lagerbereich an."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// Seriennr eingabe prüfen
			if (!aktAuftrag.SeriennrMengenÜberprüfen())
			{
				MessageBox.Show(Sprachtools.Translate("Bitte geben Sie für alle seriennummerpflichtigen Baugruppen eine Seriennummermenge ein\nund überprüfen Sie dass die Seriennummermenge ein Teiler der Eigenfertigungsmenge ist."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// Unprinted order documents trigger a question, and No aborts.
			if (!aktAuftrag.AllesGedruckt)
			{
				if (MessageBox.Show(
					Sprachtools.Translate("Es wurden noch nicht alle Auftragsdokumente gedruckt.\nFortfahren?"),
					Sprachtools.Translate("Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) 
					== DialogResult.No)
				{
					return;
				}
			}

			//wechseln des status

			if (aktAuftrag.Status == FertigungsauftragStatus.Ausgesteuert)
			{
				// This transition's result is not checked, while the other three abort on false. A
				// status outside these four gets no transition here but is still saved below.
				FAStatiChanger.Ausgesteuert2Eingesteuert(aktAuftrag);
			}
			else if (aktAuftrag.Status == FertigungsauftragStatus.Erstellt)
			{
				if (FAStatiChanger.Erstellt2Eingesteuert(aktAuftrag) == false)
					return;	
			}
			else if (aktAuftrag.Status == FertigungsauftragStatus.Terminiert)
			{
				if (FAStatiChanger.Terminiert2Eingesteuert(aktAuftrag) == false)
					return;
			}
			else if (aktAuftrag.Status == FertigungsauftragStatus.Disponiert)
			{
				if (FAStatiChanger.Disponiert2Eingesteuert(aktAuftrag) == false)
					return;
			}

			// The record is locked before saving. If locking fails, the release stops with the
			// status already changed in memory.
			if (!DatensatzSperren())
			{
				return;
			}

			// The release timestamp comes from the database connection's clock rather than the
			// local clock.
			FenvitoDate now = new FenvitoDate(dbConn.GetDateTime());

			tbStatus.Text = aktAuftrag.Status.Bezeichnung;
			dtEingesteuert.FenvitoValue = now;
			aktAuftrag.EingesteuertAm = now;

			// Once released, quantities, dates and storage controls are protected against editing.
			ucSollmenge.Protected = true;
			ucZusatzmenge.Protected = true;

			aktAuftrag.Save();

			// The control is set again from the order after Save, so it shows the value the order
			// holds after saving.
			dtEingesteuert.FenvitoValue = aktAuftrag.EingesteuertAm;
			dtFrühester.Protected = true;
			dtFrühester.TabStop = false;
			dtSpätester.Protected = true;
			dtSpätester.TabStop = false;
			lvBGLager.Protected = true;
			ucBGLager.Protected = true;

			dtWunschstart.Protected = true;
			dtWunschstart.TabStop = false;
			dtWunschFertig.Protected = true;
			dtWunschFertig.TabStop = false;
			dtEinsteuernBis.Protected = true;
			dtEinsteuernBis.TabStop = false;
			MaskenLaden();
		}

		private void Fertigstellen(ref Fertigungsauftrag auftrag)
		{
            // The flag is cleared before completion. The caller's variable is then replaced by a
            // new instance loaded by ID, so it holds the state after completion.
            auftrag.InEditFormGeladen = false;
			FertigungsauftragAktionen.Abschliessen(auftrag, this);
			auftrag = new Fertigungsauftrag(auftrag.ID);
			MaskenLaden();
		}

		protected void Planen(bool nurPlantafelÖffnen)
		{
			// Scheduling needs a main position with sub-positions, which are the operations.
			// Without them, a warning is shown.
			if (aktAuftrag.HauptPosition == null || aktAuftrag.HauptPosition.UnterPositionen.Count == 0)
			{
				MessageBox.Show(Sprachtools.Translate("Die Terminierung kann nicht durchgeführt werden, weil keine Arbeitsgänge definiert sind."), Sprachtools.Translate("Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (aktAuftrag.Sollmenge.Wert + aktAuftrag.Zusatzmenge.Wert == 0)
			{
				if (MessageBox.Show(Sprachtools.Translate("Sollmenge ist 0.\nFortfahren?"),
					Sprachtools.Translate("Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
					== DialogResult.No)
				{
					return;
				}
			}

			try
			{
				// Unlike Einsteuern, only the article lock is checked here, not the unit conflict.
				this.aktAuftrag.AbbruchBeiArtikelSperre();
			}
			catch (ApplicationException e)
			{
				MessageBox.Show(e.Message + "\r\n" + Sprachtools.Translate("Die Terminierung kann nicht durchgeführt werden!"), Sprachtools.Translate("Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			string ressources = aktAuftrag.RessourcenArchiviert(Fertigungsauftrag.TERMINIEREN);
			if (ressources != "")
			{
				TerminalEventLogWindow terminal = new TerminalEventLogWindow (ressources, "Fertigungsauftrag einsteuern", "Einsteuern abbrechen");
				terminal.Text = "Ressourcen - Warnung";
                if (terminal.ShowDialog(FenvitoBaseForm.MainWindow) != DialogResult.OK)
				{
					return;
				}
			}

			try
			{
				// A false result from the save prompt aborts before any dialog is shown.
				if (Speicherabfrage() == false)
					return;

				PPS.Planung.Kapazitätsplanung.Einplanung.Controls.EinplanungDialog dialog = null;
				//ggf. Plantafel öffnen oder Warnung anzeigen für Benutzer damit er neu terminiert
				if (!nurPlantafelÖffnen)
				{
					// Dialog kommt nur falls keine Terminierung abgeschlossen ist 
					if (aktAuftrag.Status == FertigungsauftragStatus.Erstellt
						 || aktAuftrag.Status == FertigungsauftragStatus.Ausgesteuert
						 || aktAuftrag.Status == FertigungsauftragStatus.Disponiert
						 || aktAuftrag.Status == FertigungsauftragStatus.Terminiert)
					{
						// hole die Voreinstellung für Punkt Terminierung einstellen
						bool saveTerminierungsRichtung, saveUnteraufträgeTerminieren, saveDispositionAktualisieren;
						// Direction, sub-order scheduling and disposition update are prefilled
						// from the settings stored for this order.
						Fertigungsauftrag.GetTerminierungsEinstellungenAusDB(aktAuftrag.ID, out saveTerminierungsRichtung, out saveUnteraufträgeTerminieren, out saveDispositionAktualisieren);
						dialog = new 
							PPS.Planung.Kapazitätsplanung.Einplanung.Controls.EinplanungDialog(aktAuftrag.WunschStart, aktAuftrag.WunschFertig, saveTerminierungsRichtung, saveUnteraufträgeTerminieren, saveDispositionAktualisieren);
						if (dialog.ShowDialog() != DialogResult.OK)
							return;

						// The date is compared with DateTime.Now, including the time of day. At
						// 10:00, a backward end date of today at midnight is earlier and is
						// rejected.
						if (dialog.Typ == PPS.Planung.Kapazitätsplanung.Planungstyp.rückwärts &&
							dialog.Datum != null &&
							dialog.Datum.Date < System.DateTime.Now)
						{
							MessageBox.Show(Sprachtools.Translate("Das Enddatum des Fertigungsauftrags darf nicht in der Vergangenheit liegen!"),
								Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}

						// A year below 2, as in an unset default date, counts as no date entered.
						if (dialog.Datum == null || dialog.Datum.Date.Year < 2)
						{
							FenvitoEvents.Notification(Sprachtools.Translate("Bitte geben Sie ein Datum für die Terminierung an!"));
							return;
						}
					}
					else
					{
						// Warnung 
						FenvitoEvents.Notification(Sprachtools.Translate("Der Auftrag kann nicht terminiert werden!"));
						// Any other status, such as Eingesteuert or Abgeschlossen, only gets a
						// notice.
						return;
					}
				}
				else
				{
					// Opening only the planning board asks for confirmation when the order has no
					// simulated data.
					if (!aktAuftrag.Simuliert && MessageBox.Show(
						Sprachtools.Translate("Der Auftrag wurde nicht terminiert oder den Arbeitsgängen wurden keine Zeiten zugeordnet.\r\nSoll die Plantafel dennoch geöffnet werden?"),
						Sprachtools.Translate("Terminieren"),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question
						) == DialogResult.No)
					{
						return;
					}
				}

				PPS.Planung.Kapazitätsplanung.Einplanung.Plantafel dlg;
				// The board-only view uses fixed backward planning, material planning off and no
				// date. Otherwise the dialog's values are used; the dialog is always set on that
				// path, because every other route has already returned.
				if (nurPlantafelÖffnen)
					dlg = new PPS.Planung.Kapazitätsplanung.Einplanung.Plantafel(false, ref aktAuftrag, PPS.Planung.Kapazitätsplanung.Planungstyp.rückwärts, PPS.Planung.Kapazitätsplanung.Materialplanungstyp.aus, null, false, false, true);
				else
				{
					dlg = new PPS.Planung.Kapazitätsplanung.Einplanung.Plantafel(true, ref aktAuftrag, dialog.Typ, dialog.MatTyp, dialog.Datum, dialog.UnteraufträgeTerminieren, dialog.DispositionAktualisieren, dialog.AlteRBZverwenden);
					tbStatus.Text = aktAuftrag.Status.Bezeichnung;
				}

				// Without a frame, nothing is shown. Otherwise the status is read back from the
				// database unless the board closed with Retry.
				if (dlg.FrameAnzeigen && dlg.ShowDialog(FenvitoBaseForm.MainWindow) != DialogResult.Retry)
				{
					aktAuftrag.Status = Fertigungsauftrag.Status_DB(aktAuftrag.ID);
					tbStatus.Text = aktAuftrag.Status.Bezeichnung;
					UpdateButtons();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(Sprachtools.Translate("Es ist ein Fehler aufgetreten! {0}", e.Message));
			}
			// The menu caption is updated only when the method reaches this point; every early
			// return above skips it.
			if (aktAuftrag.Terminiert == true)
				miTerminieren.Text = Sprachtools.Translate("Erneut terminieren");
			else
				miTerminieren.Text = Sprachtools.Translate("Terminieren");
		}

        protected void Synchronisieren(bool mitUA)
        {
            // Synchronisation needs the enabled menu item and a successful record lock.
            if (!this.miSynchMain.Enabled || !this.DatensatzSperren())
            {
                return;
            }
            try
            {
                this.aktAuftrag.Synchronisieren(true, mitUA);
            }
            catch (System.Exception ex)
            {
                // A user cancellation matching ABBRUCH_DURCH_BENUTZER is shown as a notice with an
                // information icon. Any other exception is shown as an error.
                System.Windows.Forms.MessageBox.Show(ex.Message, ex.Message == Fenvito.Globalization.Sprachtools.ABBRUCH_DURCH_BENUTZER ? Fenvito.Globalization.Sprachtools.Translate("Hinweis") : Fenvito.Globalization.Sprachtools.Translate("Fehler"), System.Windows.Forms.MessageBoxButtons.OK, ex.Message == Fenvito.Globalization.Sprachtools.ABBRUCH_DURCH_BENUTZER ? System.Windows.Forms.MessageBoxIcon.Information : System.Windows.Forms.MessageBoxIcon.Hand);
            }
            // Positions are refreshed even after a failed synchronisation.
            this.UpdatePositionen();
        }

		protected override bool Speichern()
		{
			// When the save button is disabled, the method returns false, so callers can treat it
			// as "nothing saved".
			if (!buSpeichern.Enabled)
				return false;

			if (ucTechnologie.Technologie == null)
			{
				MessageBox.Show(Sprachtools.Translate("Bitte wählen Sie eine Technologie aus."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			if (ucSollmenge.Wert == 0.0M && ucZusatzmenge.Wert == 0.0M)
			{
				MessageBox.Show(Sprachtools.Translate("Bitte geben Sie eine Sollmenge für den Auftrag an."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			if (aktAuftrag.Status != FertigungsauftragStatus.Abgeschlossen)
			{
				// Completed orders skip control validation, so they can still be saved.
				if (!ValidateAllControls(tcFormular))
					return false;
			}

			try
			{
				// IsNew is captured before saving, so history is written only for records that
				// already existed.
				bool neuerDatensatz = aktAuftrag.IsNew;

				// Control values are copied into the order before the Synapse and customizing
				// hooks run, and either hook can cancel the save.
				DatenUebernehmen();

				if (InitializeSynapse("Speichern") == false)
					return false;

				if (Customizing.SaveRecord() == false)
					return false;

				// Orders flagged TechKopie reload the form after saving. Their
				// ApplicationException is rethrown and shown by the outer catch.
				if (aktAuftrag.TechKopie)
				{
					//ggf. Fehlerabfangen
					try
					{
						this.aktAuftrag.Save();
						MaskenLaden();
					}
					catch (ApplicationException)
					{
						throw;
					}
				}
				else
				{
					this.aktAuftrag.Save();
				}
				this.Customizing.UpdateRecord();

				//Nach dem erfolgreichen Speichern wird der Datensatz neu gesperrt.
				if (!DatensatzSperren())
				{
					return false;
				}
				
				ucTechnologie.Protected = true;
				lvPositionen.Protected = false;
				if (!neuerDatensatz)
					EintragHistory();

				// aktuellen FA in Dummy sichern, sodass bei einem späteren
				// Abbruch vorgenommene Änderungen aufgehoben werden können.
				AktuellenFASichernInDummy();

				return true;
			}
			catch (ApplicationException e)
			{
				FenvitoEvents.Notification(e);
				return false;
			}
		}

		protected override void Verwerfen()
		{
			if (!buVerwerfen.Enabled)
				return;
			//Sonderfall wenn neuer Auftrag
			if (aktAuftrag.IsNew)
			{
				aktAuftrag = null;
				aktAuftrag = new Fertigungsauftrag();
				aktAuftrag.Bearbeiter = this.ucBearbeiter.Mitarbeiter;
				MaskenLaden(true);

				// alle FenvitoValues auf null setzen
				ucZusatzmenge.Wert = 0;
				ucSollmenge.Wert = 0;
				ucMehrmenge.Wert = 0;
				ucZusatzmenge.Einheit = null;
				ucSollmenge.Einheit = null;
				ucMehrmenge.Einheit = null;
				return;
			}

			// An existing order and each of its sub-orders are reverted. Positions are refreshed
			// before the sub-orders are reverted, and the sub-order list after.
			aktAuftrag.Reject();
			MaskenLaden(true);

			UpdatePositionen();

			foreach (Fertigungsauftrag ua in aktAuftrag.UnterAufträge)
			{
				ua.Reject();
			}
			UpdateUnteraufträgeListView();
			UpdateButtons();
		}

		protected override void Drucken()
		{
			// The standard print menu item is used when set; otherwise the last print item is
			// clicked.
			if (miStandardDruck != null)
				miStandardDruck.PerformClick();
			else
				miLetztesDruck.PerformClick();
		}

		protected void Funktionen()
		{
			if (!buFunktionen.Enabled)
				return;
			// This repeats whichever function miLetztesFunktionen holds, for example Einsteuern
			// after a release.
			miLetztesFunktionen.PerformClick();
		}
        #endregion

        #region Untermenüpunkte des Menüpunktes Funktionen
        private void miSynchOhneUA_Click(object sender, System.EventArgs e)
        {
            // Synchronises only the order itself; the handler below includes its sub-orders.
            this.Synchronisieren(false);
        }

        private void miSynchMitUA_Click(object sender, System.EventArgs e)
        {
            this.Synchronisieren(true);
        }

        #endregion
    }
}
