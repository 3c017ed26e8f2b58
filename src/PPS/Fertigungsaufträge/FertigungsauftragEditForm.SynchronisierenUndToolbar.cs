/*
 * Handles the menu and toolbar actions of the production-order edit form. It can overwrite the
 * order's master technology with the order's own technology inside one database transaction, or
 * create a new technology from it through a numbering dialog. It can also take a production
 * proposal chosen from a list into the current order, archive completed orders and show the change
 * history. Syncing checks for assemblies being edited before it locks and rewrites the master.
 * Taking over a proposal checks that the technology matches, adds quantity and document
 * assignments, saves, and refreshes the form fields.
 */
using System;
using System.Windows.Forms;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Technologien;
using WindowsControlLibrary;
using WindowsControlLibrary.Logging;
using Fenvito.Globalization;
namespace PPS.Fertigungsaufträge
{
	public partial class FertigungsauftragEditForm : FenvitoBaseForm
	{
		private void miSynchTech_Click(object sender, EventArgs e)
		{
			// The handler checks the item's Enabled state itself, so a disabled item does nothing
			// even when the handler is reached another way.
			if (!this.miSynchTech.Enabled)
			{
				return;
			}
			// The target is the master technology loaded by the order's OriginalTechnologieID, not
			// the order's own technology, which is the source.
			PPS.Planung.Technologien.Technologie technologie = new PPS.Planung.Technologien.Technologie(this.aktAuftrag.OriginalTechnologieID);
			string text = "Soll die Stammtechnologie '{0}'\r\nwirklich mit den Daten aus dem Fertigungsauftrag {1} überschrieben werden?";
			if (MessageBox.Show(Sprachtools.Translate(text, new object[]
			{
				technologie.Nummer + " - " + technologie.Bezeichnung, 
				this.aktAuftrag.VolleNummer
			}), Sprachtools.Translate("Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}
			string meldung = null;
			// Each returned entry names something currently in edit mode. If there are any,
			// syncing stops before a transaction or edit lock is taken, and null or empty names
			// are left out of the message.
			string[] baugruppenInBearbeitung = technologie.BaugruppenInEditMode(true, new int[0]);
			if (baugruppenInBearbeitung.Length > 0)
			{
				meldung = Sprachtools.Translate("Die Technologie oder Baugruppen von ihr werden zur Zeit bearbeitet. Synchronisation abgebrochen.\r\n\r\n");
				for (int i = 0; i < baugruppenInBearbeitung.Length; i++)
				{
					string baugruppe = baugruppenInBearbeitung[i];
					if (baugruppe != null && baugruppe != "")
					{
						meldung = meldung + baugruppe + "\r\n";
					}
				}
				new EventLogWindow(meldung).ShowDialog(this);
				return;
			}
			// The transaction starts only after the edit-mode check. Every write below is
			// committed together, or rolled back together in the catch.
			this.dbConn.BeginTransaction();
			try
			{
				// Both the technology and its base article are put into edit mode here, and the
				// finally block releases both on success and on failure.
				technologie.QueryEditmode();
				technologie.BasisArtikel.QueryEditmode();
				ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("aktualisiere Stammtechnologie {0}...", new object[]
				{
					technologie.Nummer
				}));
				// Positions are removed from the last index down so that each removal does not
				// shift the ones still to be visited; with a count of 3, indices 2, 1 and 0 are
				// removed in that order.
				for (int i = technologie.Positioncollection.Count - 1; i >= 0; i--)
				{
					technologie.Positioncollection.Remove(technologie.Positioncollection[i]);
				}
				// The master's positions are now empty, so the order's technology is copied into
				// it without mixing in old entries.
				this.aktAuftrag.Technologie.TechnologieKopierenNach(technologie);
				technologie.SetModified();
				technologie.KopieNummer = 0;
				// The technology, its short and long descriptions and the history entry are all
				// written before Commit, so a failure in any of them rolls back the whole sync.
				technologie.Save();
				technologie.KurzBeschreibung.Save();
				technologie.LangBeschreibung.Save();
				History.SaveLogInfo("Synchronisation mit Stammtechnologie", technologie, HistoryTables.Technologie);
                this.dbConn.Commit();
				ProgressDialogAsync.DisposeProgressbar();
				MessageBox.Show(Sprachtools.Translate("Stammtechnologie synchronisiert."), Sprachtools.Translate("Synchronisation"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (Exception ex)
			{
                // On any exception the transaction is rolled back and the progress bar is closed
                // before the error text is shown.
                this.dbConn.Rollback();
				ProgressDialogAsync.DisposeProgressbar();
				MessageBox.Show(Sprachtools.Translate("Stammtechnologie konnte nicht synchronisiert werden.\r\n{0}", new object[]
				{
					ex.Message
				}), Sprachtools.Translate("Synchronisation"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			finally
			{
				technologie.LeaveEditmode();
				technologie.BasisArtikel.LeaveEditmode();
			}
		}
		private void miSynchNeueTech_Click(object sender, EventArgs e)
		{
			if (!this.miSynchNeueTech.Enabled)
			{
				return;
			}
			try
			{
				// The dialog receives the order's technology and does the creation itself; this
				// handler only reports the result.
				NummernVergabeDlg nummernVergabeDlg = new NummernVergabeDlg(this.aktAuftrag.Technologie);
				if (nummernVergabeDlg.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				// A target counts as created only if it is not null and has a positive ID; its
				// edit mode is released here before the confirmation.
				if (nummernVergabeDlg.ZielTechnologie != null && nummernVergabeDlg.ZielTechnologie.ID > 0)
				{
					nummernVergabeDlg.ZielTechnologie.LeaveEditmode();
					MessageBox.Show(Sprachtools.Translate("Technologie '{0}-{1}' wurde angelegt", new object[]
					{
						nummernVergabeDlg.ZielTechnologie.Nummer, 
						nummernVergabeDlg.ZielTechnologie.Bezeichnung
					}), Sprachtools.Translate("Synchronisieren"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (ApplicationException ex)
			{
				// ApplicationException messages are shown as they are, while any other exception
				// gets a generic text; the specific catch must stay first.
				FenvitoEvents.Notification(ex.Message);
			}
			catch (Exception)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Es ist ein Fehler beim kopieren der Technologie aufgetreten!"));
			}
		}
		/// <summary>
		/// Buttons are matched by reference, and any button not handled here is passed on to the
		/// base class.
		/// </summary>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if (e.Button == this.buFunktionen)
			{
				this.Funktionen();

				return;
			}
			if (e.Button == this.buPlanen)
			{
                using (PPS.Planung.Kapazitätsplanung.Einplanung.Plantafel einplanung = new PPS.Planung.Kapazitätsplanung.Einplanung.Plantafel())
                {
                    einplanung.ShowDialog();
                }
				// The status text is read again from the order after the planning board closes.
				this.tbStatus.Text = this.aktAuftrag.Status.Bezeichnung;

				return;
			}
			if (e.Button == this.buÜbernehmen)
			{
				try
				{
					using (ProduktionsListenForm produktionsListenForm = new ProduktionsListenForm())
					{
						// The master of the order's technology, or null if the order has none, is
						// passed as a preselection along with whether the order is an offer.
						PPS.Planung.Technologien.Technologie technologie = (this.aktAuftrag.Technologie == null) ? null : this.aktAuftrag.Technologie.GetStammtechnologie();
						produktionsListenForm.SetDialogModus(technologie, this.aktAuftrag.Fertigungsauftragtyp == FertigungsauftragTyp.Fertigungsangebot);
						if (produktionsListenForm.ShowDialog(this) == DialogResult.OK && produktionsListenForm.ProduktionsvorschlagPPS != null)
						{
							Produktionsvorschlag produktionsvorschlagPPS = produktionsListenForm.ProduktionsvorschlagPPS;
							if (produktionsvorschlagPPS.ProduzierteTechnologie == null)
							{
								throw new FenvitoException(Sprachtools.Translate("Keine Technologie ausgewählt."));
							}
							// When the order already has a technology, the proposal must produce
							// the same master by ID. Otherwise the exception is caught below and
							// shown in a message box.
							if (technologie != null && produktionsvorschlagPPS.ProduzierteTechnologie.ID != technologie.ID)
							{
								if (this.aktAuftrag.Fertigungsauftragtyp == FertigungsauftragTyp.Fertigungsangebot)
								{
									throw new FenvitoException(Sprachtools.Translate("Dem Fertigungsangebot kann keine neue Technologie zugewiesen werden."));
								}
								throw new FenvitoException(Sprachtools.Translate("Dem Fertigungsauftrag kann keine neue Technologie zugewiesen werden."));
							}
							else
							{
								if (this.ucTechnologie.Technologie == null)
								{
									this.ucTechnologie.Technologie = produktionsvorschlagPPS.ProduzierteTechnologie;
								}
								// If the order has no technology, the method returns here, after
								// possibly filling the control, without saving or adding
								// assignments.
								if (this.aktAuftrag.Technologie == null)
								{
									return;
								}
								// The proposal quantity is used only while the status is Erstellt.
								// It starts the target quantity if none is set, or is added to it
								// with WertEinheit's + operator, and validation is then run by
								// hand.
								if (this.aktAuftrag.Status == FertigungsauftragStatus.Erstellt)
								{
									if (this.ucSollmenge.WertEinheit == null)
									{
										this.ucSollmenge.WertEinheit = new WertEinheit(produktionsvorschlagPPS.ProduzierendeMenge);
									}
									else
									{
										this.ucSollmenge.WertEinheit += new WertEinheit(produktionsvorschlagPPS.ProduzierendeMenge);
									}
									this.ucSollmenge_Validating(null, null);
								}
								foreach (BelegZuordnung current in produktionsvorschlagPPS.BelegZuordnungCollection)
								{
									this.aktAuftrag.AddBelegZuordnung(current);
								}
								// A stock order becomes a customer order as soon as any assignment
								// has a nonzero KundenID. The window title is updated for offers
								// and orders, and the loop stops at the first such assignment.
								if (this.aktAuftrag.Art == FertigungsauftragArt.Lagerauftrag)
								{
									foreach (BelegZuordnung belegZuordnung in this.aktAuftrag.BelegZuordnungCollection)
									{
										if (belegZuordnung.KundenID != 0)
										{
											this.aktAuftrag.Art = FertigungsauftragArt.Kundenauftrag;
											if (this.aktAuftrag.Fertigungsauftragtyp == FertigungsauftragTyp.Fertigungsangebot)
											{
												this.Text = Sprachtools.Translate("Fertigungsangebot {0}", new object[]
												{
													this.aktAuftrag.VolleNummer
												});
												break;
											}
											if (this.aktAuftrag.Fertigungsauftragtyp != FertigungsauftragTyp.Fertigungsauftrag)
											{
												break;
											}
											this.Text = Sprachtools.Translate("Fertigungsauftrag {0}", new object[]
											{
												this.aktAuftrag.VolleNummer
											});
											break;
										}
									}
								}
								// The order is saved first, and only then are the assignment
								// control, number, kind and buttons refreshed from it.
								this.aktAuftrag.Save();
								this.ucBelegzuordnung.Init(this.aktAuftrag, this.aktAuftrag.BelegZuordnungCollection);
								this.tbAuftragsnummer.Text = this.aktAuftrag.VolleNummer;
								this.tbArt.Text = this.aktAuftrag.Art.Bezeichnung;
								this.UpdateButtons();
							}
						}
					}
				}
				catch (Exception e2)
				{
					// The error text is joined with the exception message before translation.
					MessageBox.Show(Sprachtools.Translate("Ein Fehler ist aufgetreten:\r\n" + e2.Message), Sprachtools.Translate("Übernahme von Belegposition"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				return;
			}
			if (e.Button == this.buÄnderungen)
			{
				this.ÄnderungsHistorie();
				return;
			}
			base.OnToolbarButtonClick(e);
		}
		protected void Archivieren()
		{
			if (this.aktAuftrag == null)
			{
				return;
			}
			// Only orders with status Abgeschlossen can be archived; any other status just shows a
			// notice.
			if (this.aktAuftrag.Status != FertigungsauftragStatus.Abgeschlossen)
			{
				MessageBox.Show(Sprachtools.Translate("Nur abgeschlossene Aufträge können archiviert werden."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The order is archived first and its documents are deleted after that.
            this.aktAuftrag.Archivieren();
            this.aktAuftrag.DeleteDoks();
		}
		protected override void ÄnderungsHistorie()
		{
			new PPSHistoryAnzeigeDialog(HistoryTables.Fertigungsauftrag, this.aktAuftrag.ID, this.aktAuftrag.VolleNummer).ShowDialog();
		}
	}
}
