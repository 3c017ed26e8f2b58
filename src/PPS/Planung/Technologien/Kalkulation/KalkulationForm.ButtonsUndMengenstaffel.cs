/*
 * Handles the calculation form's toolbar buttons, keyboard shortcuts and list selection events,
 * and fills the two quantity-tier lists on the second tab. Selecting an entry in the search panel
 * loads aktKalkulation from the entry's Tag ID and reloads the mask. Selecting a tier in the
 * result list sets kms and reinitialises the result tree. Deleting, toggling cbAktuell or
 * transferring costs to the merchandise management (WaWi) ends by refreshing the search panel,
 * emptying the mask or closing the form. Adding, removing or editing tiers changes
 * kalkMengStaffelCollection and then rebuilds both tier lists through UpdateLvMengStaffel, while
 * UpdateButtons derives each button's enabled state from aktKalkulation, editiermodus and
 * optionen.
 */
using System;
using System.Windows.Forms;
using System.Data;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using PPS.Data;
using PPS.Enumerations;


using PPS.Planung;


using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation2;
using PPS.Planung.Technologien.Kalkulation2.Collections;
using PPS.Planung.Technologien.Kalkulation2.Dialogsteuerung;
using PPS.Planung.Technologien.Kalkulation2.Controls;
using PPS.Planung.Technologien.Kalkulation2.Anwendungsfallsteuerung;
using Fenvito.Globalization;
using WindowsControlLibrary.Logging;

using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;

namespace PPS.Planung.Technologien.Kalkulation
{
	///<summary>
	///Kalkulation
	///</summary>
	public partial class KalkulationForm : FenvitoBaseForm
	{
		private void TechStatusSpeichern()
		{
			// Saves only when the form mode allows status changes and the combo box differs from
			// the stored status; otherwise nothing is written or logged.
			if(optionen == KalkFormModus.KalkulierenUndStatusänderungErlauben && aktTechnologie != null && aktTechnologie.Status != (TechnologieStatus)cobTechStatus.SelectedItem)
			{
				try
				{
					// The old status is captured before it is overwritten so the history entry can
					// name both the previous and the new status.
					TechnologieStatus alterStatus = aktTechnologie.Status;

					aktTechnologie.Status = (TechnologieStatus)cobTechStatus.SelectedItem;
					aktTechnologie.Save();
					History.SaveLogInfo("Technologiestatus von \"" + alterStatus.Bezeichnung + "\" in \"" + cobTechStatus.SelectedItem.ToString() + "\" geändert", aktTechnologie, HistoryTables.Technologie);
				}
				catch
				{
				}
			}
		}


		/// <summary>
		/// Aktualisiert Suchpanel nach Löschung oder einer anderen Änderung
		/// der Kalkulation, die im Suchpanel angezeigt wird.
		/// </summary>
		private void UpdateKalkulationsSuchPanel()
		{
			// Without a current calculation there is no ID to look up.
			if (aktKalkulation == null)
			{
				return;
			}
			ListViewItem eintragInSuchPanel = kalkulationSuchPanel1.KalkulationListView.FindByTag(aktKalkulation.ID);
			// If the entry is not in the list, the search is rerun once so that a stale list gets
			// a chance to contain the ID before the lookup gives up.
			if (eintragInSuchPanel == null)
			{
				kalkulationSuchPanel1.SucheBeginnen();
				eintragInSuchPanel = kalkulationSuchPanel1.KalkulationListView.FindByTag(aktKalkulation.ID);
			}
			// Only a found entry is removed; aktKalkulation and editiermodus are cleared before
			// LeereMaskeLaden so the emptied mask belongs to no calculation.
			if (eintragInSuchPanel != null)
			{
				kalkulationSuchPanel1.KalkulationListView.Items.Remove(eintragInSuchPanel);
				aktKalkulation = null;
				editiermodus = false;
				LeereMaskeLaden(tabControl1);
				kalkulationSuchPanel1.UpdateListView();
			}
		}

		protected override void Löschen()
		{
			if (aktKalkulation != null)
			{
				try
				{
					string msg;
					// Status true marks the current calculation, so its prompt adds that another
					// calculation must then be marked current.
					if (aktKalkulation.Status)
					{
						msg = Sprachtools.Translate("Soll die aktuelle Kalkulation wirklich gelöscht werden?\r\nEine andere muss als aktuell markiert werden!");
					}
					else
					{
						msg = Sprachtools.Translate("Soll die aktuelle Kalkulation wirklich gelöscht werden?");
					}
					if (MessageBox.Show(
						msg,
						Sprachtools.Translate("Wirklich löschen?"),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button1) == DialogResult.Yes)
					{
						aktKalkulation.Delete();
						// Deleted is checked after Delete so the list is only updated when the
						// deletion actually took effect.
						if (aktKalkulation.Deleted)
						{
							// The selected position is remembered before the entry is removed,
							// with 0 when nothing is selected, so the item that moves up into that
							// position is selected afterwards. Example: deleting index 2 of 5
							// items leaves 4, and the former index 3 becomes selected; deleting
							// index 4 of 5 leaves 4, which is not greater than 4, so nothing is
							// selected.
							int kalkulationSuchPanelIndex = (kalkulationSuchPanel1.KalkulationListView.SelectedIndices.Count > 0) ? kalkulationSuchPanel1.KalkulationListView.SelectedIndices[0] : 0;
							UpdateKalkulationsSuchPanel();
							if (kalkulationSuchPanel1.KalkulationListView.Items.Count > kalkulationSuchPanelIndex)
							{
								kalkulationSuchPanel1.KalkulationListView.Items[kalkulationSuchPanelIndex].Selected = true;
								kalkulationSuchPanel1.KalkulationListView.Items[kalkulationSuchPanelIndex].Focused = true;
							}
						}
					}
					// The main window is reselected whether or not the user confirmed the
					// deletion.
					MainWindow.Select();
				}
				catch (ApplicationException ex)
				{
					// Only ApplicationException is reported here; other exception types propagate
					// to the caller.
					FenvitoEvents.Notification(ex);
				}
			}
		}
		#region Buttons-Handling

		protected override void UpdateButtons()
		{
			// Save and discard are enabled only for a calculation with unsaved changes or one that
			// has never been stored.
			bool ok = aktKalkulation != null && (aktKalkulation.Modified || aktKalkulation.IsNew);

			buVerwerfen.Enabled = ok;
			buSpeichern.Enabled = ok;
			buBearbeiten.Enabled = aktKalkulation != null && !editiermodus;
			// Actions tied to one calculation need a selected entry in the search list; without
			// one they are all disabled, whatever aktKalkulation holds.
			if (kalkulationSuchPanel1.KalkulationListView.SelectedItems.Count > 0)
			{
				buLöschen.Enabled = aktKalkulation != null && !aktKalkulation.IsNew && !editiermodus;
				buBearbeiten.Enabled = aktKalkulation != null && !editiermodus;
				if (buWaWiÜberführen != null)
				{
					// buWaWiÜberführen is null-checked before use, so this method also works when
					// the button is absent.
					buWaWiÜberführen.Enabled = !(aktKalkulation == null);
				}
				buGrafik.Enabled = !(aktKalkulation == null);
				buGrossAnsicht.Enabled = !(aktKalkulation == null);
				// Archive and print additionally require a selected row in ucKalkStaffelErgebnis.
				buArchivieren.Enabled = aktKalkulation != null && ucKalkStaffelErgebnis.ActiveListView.SelectedItems.Count > 0;
				buDrucken.Enabled = aktKalkulation != null && ucKalkStaffelErgebnis.ActiveListView.SelectedItems.Count > 0;
			}
			else
			{
				buBearbeiten.Enabled = false;
				buLöschen.Enabled = false;
				if (buWaWiÜberführen != null)
				{
					buWaWiÜberführen.Enabled = false;
				}
				buGrafik.Enabled = false;
				buGrossAnsicht.Enabled = false;
				buArchivieren.Enabled = false;
				buDrucken.Enabled = false;
			}
			buNeu.Enabled = true;

			// Display-only mode overrides the earlier assignments for edit and new.
			if (optionen == KalkFormModus.NurAnzeigen) {
				buBearbeiten.Enabled = false;
                buNeu.Enabled = false;
            }
			// This last assignment sets buLöschen from the mode alone and replaces every value set
			// above, so in the two calculating modes it is enabled even without a selection.
			buLöschen.Enabled = (optionen == KalkFormModus.KalkulierenErlauben || optionen == KalkFormModus.KalkulierenUndStatusänderungErlauben);
		}

		#endregion

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// The supplier cache is cleared on every close, and DialogResult is set to OK before
			// the base class handles the closing.
			KalkulationLieferantenCache.ClearCache();
			DialogResult = DialogResult.OK;
			MainWindow.Select();
			base.OnClosing(e);
		}

		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{

			if (e.Button == buWaWiÜberführen)
			{
				// A pending status change from the combo box is saved first, so the certification
				// check below sees the status the user selected.
				TechStatusSpeichern();

				// The transfer is refused unless the technology is certified; the form stays open.
				if (aktTechnologie.Status != TechnologieStatus.Zertifiziert)
				{
					MessageBox.Show(Sprachtools.Translate("Die Technologie besitzt nicht den Status \"Zertifiziert\""), Sprachtools.Translate("Achtung"),
						MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					Select();
					return;
				}

				// On success the transfer is logged and the form closes; on failure only a message
				// is shown. MaskenLaden runs afterwards in both cases.
				if (aktKalkulation.KalkulationInWaWi())
				{
					MessageBox.Show(Sprachtools.Translate("Produktionskosten wurden für Produktionsartikel: '{0}' in die Warenwirtschaft übernommen.", aktTechnologie.BasisArtikel.DefaultVariante.Bezeichnung),
						Sprachtools.Translate("Übernehmen"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					History.SaveLogInfo("Kosten für Produktionsartikel: '" + aktTechnologie.BasisArtikel.DefaultVariante.Bezeichnung + "' in Warenwirtschaft übernommen!", aktTechnologie, HistoryTables.Technologie);
					Close();
				}
				else
				{
					MessageBox.Show(Sprachtools.Translate("Fehler beim Überführen der Produktionskosten für Produktionsartikel: '{0}' in die Warenwirtschaft!", aktTechnologie.BasisArtikel.DefaultVariante.Bezeichnung));
				}
				MaskenLaden();
			}


			else if (e.Button == buGrafik)
			{
				if (aktKalkulation != null)
				{
					// The evaluation dialog is offered on the basis and print-options tabs; the
					// surcharge tab only gets a notice, and on any other tab the click does
					// nothing.
					if (tabControl1.SelectedTab == tabGrundl || tabControl1.SelectedTab == tabKalkPrintOptions)
					{
						GrafikAuswertungDialog graf = new GrafikAuswertungDialog(aktKalkulation);
						graf.ShowDialog();
						return;
					}
					else if (tabControl1.SelectedTab == tabZuschlag)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Es steht noch keine grafische Auswertung für die Zuschlagskalkulation zur Verfügung!"));
						return;
					}
				}
			}

			else if (e.Button == buArchivieren)
			{
				Archivieren();
			}

			else if (e.Button == buGrossAnsicht)
			{
				if (aktKalkulation != null)
				{
					if (tabControl1.SelectedTab == tabGrundl || tabControl1.SelectedTab == tabKalkPrintOptions)
					{
						KalkulationGrossAnsichtDialog graf = new KalkulationGrossAnsichtDialog(aktKalkulation);
						graf.ShowDialog();
						return;
					}
					else if (tabControl1.SelectedTab == tabZuschlag)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Es steht noch keine grafische Auswertung für die Zuschlagskalkulation zur Verfügung!"));
						return;
					}
				}
			}
			else
			{
				// Only buttons other than the four handled above reach the base implementation.
				base.OnToolbarButtonClick(e);
			}
		}

		#region Eigenschaften
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			//Kosten in die Warenwirtschaft übernehmen
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.ÜbertragWaWi))
			{
				// Unlike the toolbar path, this key path saves no pending status change and
				// signals a non-certified technology by throwing ApplicationException rather than
				// showing a message.
				if (aktTechnologie != null && aktKalkulation != null)
				{
					if (aktTechnologie.Status != TechnologieStatus.Zertifiziert)
					{
						throw new ApplicationException(Sprachtools.Translate("Die Technologie besitzt nicht den Status \"Zertifiziert\""));
					}

					if (aktKalkulation.KalkulationInWaWi())
					{
						MessageBox.Show(Sprachtools.Translate("Produktionskosten wurden für Produktionsartikel: '{0}' in die Warenwirtschaft übernommen!", aktTechnologie.BasisArtikel.DefaultVariante.Bezeichnung));
						History.SaveLogInfo("Kosten für Produktionsartikel: '" + aktTechnologie.BasisArtikel.DefaultVariante.Bezeichnung + "' in Warenwirtschaft übernommen!", aktTechnologie, HistoryTables.Technologie);
						Close();
					}
					else
					{
						MessageBox.Show(Sprachtools.Translate("Fehler beim Überführen der Produktionskosten für Produktionsartikel: '{0}' in die Warenwirtschaft!", aktTechnologie.BasisArtikel.DefaultVariante.Bezeichnung));
						// Returning false on failure leaves the key unhandled; on success
						// MaskenLaden runs and true marks the key as handled.
						return false;
					}
					MaskenLaden();
					return true;
				}
				else
				{
					return false;
				}
			}
			//SchnellKalkulieren
			else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.SchnellKalkulieren))
			{
				// SchnellKalkulation runs regardless of the current selection, and the key is
				// always reported as handled.
				SchnellKalkulation();
				return true;
			}
			//grafische Auswertung
			else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Grafik))
			{
				if (aktKalkulation != null)
				{
					// The Grafik key opens the large view on the basis tab and the Control variant
					// opens the evaluation dialog, the reverse of the toolbar buttons; neither key
					// reacts on the print-options tab.
					if (tabControl1.SelectedTab == tabGrundl)
					{
						KalkulationGrossAnsichtDialog graf = new KalkulationGrossAnsichtDialog(aktKalkulation);
						graf.ShowDialog();
						return true;
					}
					else if (tabControl1.SelectedTab == tabZuschlag)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Es steht noch keine grafische Auswertung für die Zuschlagskalkulation zur Verfügung!"));
						return false;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			//Grosse grafische Auswertung
			else if (keyData == (Keys.Control | FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Grafik)))
			{
				if (aktKalkulation != null)
				{
					if (tabControl1.SelectedTab == tabGrundl)
					{
						GrafikAuswertungDialog graf = new GrafikAuswertungDialog(aktKalkulation);
						graf.ShowDialog();
						return true;
					}
					else if (tabControl1.SelectedTab == tabZuschlag)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Es steht noch keine grafische Auswertung für die Zuschlagskalkulation zur Verfügung!"));
						return false;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			//archivieren
			else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Archivieren))
			{
				Archivieren();
				return true;
			}
			// Keys without an assigned action go to the base form.
			return base.ProcessCmdKey(ref msg, keyData);
		}

		public Kalkulation GewählteKalkulation
		{
			// Returns aktKalkulation as it currently stands, which is null when no calculation is
			// selected.
			get { return aktKalkulation; }
		}

		/// <summary>
		/// Gibt an, ob eine neue Kalkulation durchgeführt wurde.
		/// </summary>
		public bool NeuKalkuliert
		{
			get
			{
				return neuKalkuliert;
			}
		}
		protected override IDatensatz Datensatz
		{
			// The base form works on the current calculation through this property.
			get { return aktKalkulation; }
		}

		#endregion

		#region private Methoden

		private void KeineKalkulationAusgewählt()
		{
			// Editing is left first, and the whole form is emptied unless pageflag is set; the
			// state is cleared before UpdateButtons so the buttons reflect having no selection.
			BearbeitenVerlassen(true);
			if (!pageflag)
			{
				LeereMaskeLaden(this);
			}
			aktKalkulation = null;
			UpdateButtons();
		}

		#endregion

		private void KalkulationListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// While editing, the user may save before the selection switches; with Cancel the
			// selection still changes without saving.
			if (editiermodus)
			{
				if (MessageBox.Show(Sprachtools.Translate("Soll der aktuelle Inhalt gespeichert werden?"), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
				{
					Speichern();
				}
			}

			if (kalkulationSuchPanel1.KalkulationListView.SelectedItems.Count != 0)
			{
				// The list item's Tag holds the calculation ID, from which a new Kalkulation
				// object for aktTechnologie is created.
				aktKalkulation = new Kalkulation(aktTechnologie, (int)kalkulationSuchPanel1.KalkulationListView.SelectedItems[0].Tag);
				MaskenLaden();
			}
			else
			{
				BearbeitenVerlassen(true);
				aktKalkulation = null;
				LeereMaskeLaden(tabControl1);
			}
			Editiermodus(false);
			// kms is reset so the tier result tree is reinitialised on the next tier selection,
			// even for a tier with the same ID.
			kms = null;
			UpdateButtons();
		}
	
		private void ActiveListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ucKalkStaffelErgebnis.ActiveListView.SelectedItems.Count == 0)
			{
				kms = null;
				ucKalkulationErgebnis.TreeListView.Empty();
			}
			else
			{
				// Rows whose Tag is null leave kms and the result tree unchanged.
				KalkMengenStaffel ms = (KalkMengenStaffel)ucKalkStaffelErgebnis.ActiveListView.SelectedItems[0].Tag;
				if (ms != null)
				{
					// Init runs only when the selected tier differs by ID from kms, so reselecting
					// the same tier keeps the tree as it is.
					if (kms == null || kms.ID != ms.ID)
					{
						kms = ms;
						ucKalkulationErgebnis.Init(kms, aktKalkulation);
					}
				}
			}
			UpdateButtons();
		}

		private void KalkulationListView_ItemActivate(object sender, System.EventArgs e)
		{
			// Activating an entry, by double-click or Enter, switches the form into editing.
			if (kalkulationSuchPanel1.KalkulationListView.SelectedItems.Count > 0)
			{
				Bearbeiten();
			}
		}

		private void cbAktuell_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ignored while isLoading is set or the box is protected, so setting the check box
			// from code does not call ChangeActually.
			if (isLoading || cbAktuell.Protected)
			{
				return;
			}

			try
			{
				aktKalkulation.ChangeActually(cbAktuell.Checked);
			}
			catch (ApplicationException ex)
			{
				// A refused change only shows the message; the finally block still refreshes the
				// form.
				MessageBox.Show(ex.Message, Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				// Whatever the outcome, the search is rerun so the list shows which calculation is
				// current, then the mask is emptied and editing ends.
				kalkulationSuchPanel1.SucheBeginnen();


				LeereMaskeLaden(tabControl1);
				Editiermodus(false);
			}
		}


		#region Listview für Mengen-Staffel - zweiter Tab

		private void UpdateLvMengStaffel()
		{
			// Both lists are rebuilt from scratch from kalkMengStaffelCollection on every call.
			lvMengStaffel.Empty();
			lvMengStaffelProStück.Empty();
			ListViewItem eintrag;
			ListViewItem eintrag2;
			decimal multiplikator;

			foreach (KalkulationK tmpKalkMengStaffel in kalkMengStaffelCollection)
			{
				//Staffeldefinition
				eintrag = new ListViewItem(new string[lvMengStaffel.Columns.Count]);
				eintrag.SubItems[chMengeAb.Index].Text = tmpKalkMengStaffel.MengeAb.ToString(anzahlNachkomma);
				// Each element is cast to MehrstufigeZuschlagskalkulationVK, so an element of any
				// other type raises InvalidCastException.
				eintrag.SubItems[chMaterial.Index].Text = ((MehrstufigeZuschlagskalkulationVK)tmpKalkMengStaffel).Materialkosten.ToString(anzahlNachkommaGeld);
				eintrag.SubItems[chFertigung.Index].Text = ((MehrstufigeZuschlagskalkulationVK)tmpKalkMengStaffel).Fertigungskosten.ToString(anzahlNachkommaGeld);
				eintrag.SubItems[chHerstellkosten.Index].Text = ((MehrstufigeZuschlagskalkulationVK)tmpKalkMengStaffel).Herstellkosten.ToString(anzahlNachkommaGeld);
				eintrag.SubItems[chVerwaltung.Index].Text = ((MehrstufigeZuschlagskalkulationVK)tmpKalkMengStaffel).Verwaltungskosten.ToString(anzahlNachkommaGeld);
				eintrag.SubItems[chVertrieb.Index].Text = ((MehrstufigeZuschlagskalkulationVK)tmpKalkMengStaffel).Vertriebskosten.ToString(anzahlNachkommaGeld);
				eintrag.SubItems[chSelbstkosten.Index].Text = ((MehrstufigeZuschlagskalkulationVK)tmpKalkMengStaffel).Selbstkosten.ToString(anzahlNachkommaGeld);

				// The Tag holds the tier object itself, which lets the delete and edit handlers
				// find it by reference.
				eintrag.Tag = tmpKalkMengStaffel;
				lvMengStaffel.Items.Add(eintrag);

				//StaffelDef zu Stück
				eintrag2 = new ListViewItem(new string[lvMengStaffelProStück.Columns.Count]);
				// Per-unit values divide each total by the tier's starting quantity. Example:
				// Herstellkosten 500 at MengeAb 100 gives 5 per unit. A MengeAb of 0 makes the
				// decimal division throw DivideByZeroException.
				multiplikator = tmpKalkMengStaffel.MengeAb.Wert;

				eintrag2.SubItems[chMengeAb.Index].Text = tmpKalkMengStaffel.MengeAb.ToString(anzahlNachkomma);
				// The per-unit list is filled through the column indices of lvMengStaffel, so both
				// lists need the same column order.
				eintrag2.SubItems[chMaterial.Index].Text = (((MehrstufigeZuschlagskalkulationVK)tmpKalkMengStaffel).Materialkosten / multiplikator).ToString(anzahlNachkommaGeld);
				eintrag2.SubItems[chFertigung.Index].Text = (((MehrstufigeZuschlagskalkulationVK)tmpKalkMengStaffel).Fertigungskosten / multiplikator).ToString(anzahlNachkommaGeld);
				eintrag2.SubItems[chHerstellkosten.Index].Text = (((MehrstufigeZuschlagskalkulationVK)tmpKalkMengStaffel).Herstellkosten / multiplikator).ToString(anzahlNachkommaGeld);
				eintrag2.SubItems[chVerwaltung.Index].Text = (((MehrstufigeZuschlagskalkulationVK)tmpKalkMengStaffel).Verwaltungskosten / multiplikator).ToString(anzahlNachkommaGeld);
				eintrag2.SubItems[chVertrieb.Index].Text = (((MehrstufigeZuschlagskalkulationVK)tmpKalkMengStaffel).Vertriebskosten / multiplikator).ToString(anzahlNachkommaGeld);
				eintrag2.SubItems[chSelbstkosten.Index].Text = (((MehrstufigeZuschlagskalkulationVK)tmpKalkMengStaffel).Selbstkosten / multiplikator).ToString(anzahlNachkommaGeld);
				eintrag2.Tag = tmpKalkMengStaffel;
				lvMengStaffelProStück.Items.Add(eintrag2);
			}
			// Sorting by the quantity column happens once, after all rows are added.
			lvMengStaffel.SortBy(chMengeAb.Index, true);
			lvMengStaffelProStück.SortBy(chMengeAb.Index, true);

			// The detail lists are cleared on every rebuild, so no rows from a previously shown
			// tier stay visible.
			lvKalkulation.Items.Clear();
			lvArbeitsgänge.Items.Clear();
			lvMaterialienRessourcen.Items.Clear();
		}

		private void lvMengStaffel_ZuKalk_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			// The dialog is built from the selected procedure, basis and technology; its tiers are
			// merged into the existing collection only on OK.
			MengStaffelZuoDlgZK mKVk = new MengStaffelZuoDlgZK((Kalkulationsverfahren)cobKalkVerfahren.SelectedItem, (KalkBasis)cobKalkBasis.SelectedItem, aktTechnologie);
			DialogResult result = mKVk.ShowDialog();
			if (result == DialogResult.OK)
			{
				kalkMengStaffelCollection.AddWeitereCollection(mKVk.KalkMengStaffelCollection);

				if (kalkMengStaffelCollection == null)
				{
					throw new ApplicationException(Sprachtools.Translate("Das Kalkulationsobjekt ist nicht korrekt instanziert"));
				}

				if (kalkMengStaffelCollection.Count > 0)
				{
					// zs supplies the four overhead rates by position: 0 material, 1 production, 2
					// administration, 3 sales. These rates are written into every tier in the
					// collection, including tiers that were already there.
					foreach (KalkulationK kalkMengStaffel in kalkMengStaffelCollection)
					{
						((MehrstufigeZuschlagskalkulationVK)kalkMengStaffel).Materialgemeinkostenzuschlagssatz = zs[0].Satz;
						((MehrstufigeZuschlagskalkulationVK)kalkMengStaffel).Fertigungsgemeinkostenzuschlagssatz = zs[1].Satz;
						((MehrstufigeZuschlagskalkulationVK)kalkMengStaffel).Verwaltungsgemeinkostenzuschlagssatz = zs[2].Satz;
						((MehrstufigeZuschlagskalkulationVK)kalkMengStaffel).Vertriebsgemeinkostenzuschlagssatz = zs[3].Satz;
					}
				}

				if (kalkMengStaffelCollection.Count > 0)
				{
					// The special direct costs from the two input fields are likewise applied to
					// every tier before the recalculation.
					foreach (KalkulationK kalkMengStaffel in kalkMengStaffelCollection)
					{
						((KalkulationKomplex)kalkMengStaffel).Fertigungssondereinzelkosten = dtbFertigungsSEK.Value;
						((KalkulationKomplex)kalkMengStaffel).Vertriebssondereinzelkosten = dtbVertriebsSEK.Value;
					}
				}

				// The whole collection is recalculated, and then both lists are rebuilt from the
				// results.
				Kalkulationssteuerung.KalkulationDurchführen(kalkMengStaffelCollection);
				UpdateLvMengStaffel();
			}
		}

		//zum Löschen einer ausgewählten Mengenstaffel
		private void lvMengStaffel_ZuKalk_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			// The quantity list's selection is used first; the per-unit list is used only when
			// nothing is selected there.
			if (lvMengStaffel.SelectedItems.Count > 0)
			{
				try
				{
					if (MessageBox.Show(Sprachtools.Translate("Wollen Sie diesen Eintrag wirklich löschen?"), Sprachtools.Translate("Wirklich löschen?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
					{
						if (kalkMengStaffelCollection != null)
						{
							// The loop runs backwards so removing an element does not shift the
							// indices still to be visited; the comparison is by reference against
							// the selected row's Tag, so every occurrence of that object is
							// removed.
							for (int i = kalkMengStaffelCollection.Count - 1; i >= 0; i--)
							{
								if (kalkMengStaffelCollection[i] == (KalkulationK)lvMengStaffel.SelectedItems[0].Tag)
								{
									kalkMengStaffelCollection.Remove(kalkMengStaffelCollection[i]);
								}
							}

							UpdateLvMengStaffel();
						}
					}
				}


				catch (ApplicationException axe)
				{
					FenvitoEvents.Notification(axe.Message);
				}
			}
			else if (lvMengStaffelProStück.SelectedItems.Count > 0)
			{
				try
				{
					if (MessageBox.Show(Sprachtools.Translate("Wollen Sie diesen Eintrag wirklich löschen?"), Sprachtools.Translate("Wirklich löschen?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
					{
						if (kalkMengStaffelCollection != null)
						{
							// Same backward, by-reference removal as above, driven by the per-unit
							// list's selected row.
							for (int i = kalkMengStaffelCollection.Count - 1; i >= 0; i--)
							{
								if (kalkMengStaffelCollection[i] == (KalkulationK)lvMengStaffelProStück.SelectedItems[0].Tag)
								{
									kalkMengStaffelCollection.Remove(kalkMengStaffelCollection[i]);
								}
							}

							UpdateLvMengStaffel();
						}
					}
				}


				catch (ApplicationException axe)
				{
					FenvitoEvents.Notification(axe.Message);
				}
			}
		}
		/// <summary>
		/// Bearbeiten der Inhalte der Listview
		/// </summary>
		private void lvMengStaffel_ZuKalk_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			// Only lvMengStaffel's selection can be edited; a selection in the per-unit list alone
			// does nothing.
			if (lvMengStaffel.SelectedItems.Count > 0)
			{
                KalkulationK kalkTmpStaffel = (KalkulationK)lvMengStaffel.SelectedItems[0].Tag;

                // The tier object from the row's Tag is passed to the dialog; on OK the lists are
                // rebuilt from the collection, and no recalculation is started here.
                MengenÄnderungsformular mK = new MengenÄnderungsformular(aktTechnologie, kalkTmpStaffel);

                DialogResult result = mK.ShowDialog();
                if (result == DialogResult.OK)
                {
                    if (kalkTmpStaffel == null)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Das Kalkulationsobjekt ist nicht korrekt instanziert"));
                    }

                    UpdateLvMengStaffel();
                }
            }
		}	
		#endregion
	}
}
