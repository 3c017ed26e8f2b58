/*
 * Handles the form's command actions (edit, delete, discard, print) for the loaded leiharbeiter
 * and the sub-lists for qualifications, equipment loans and shift models shown with him. The
 * current record lives in the field leiharbeiter, and the flags editiermodus and inserting are
 * read across all handlers. Focus handlers set exactly one group box's Activated flag, and
 * Bearbeiten, Löschen, UpdateButtons and ActiveListView read those flags to decide which list a
 * command acts on. After most state changes UpdateButtons is called again so the toolbar matches
 * the selection and mode.
 */
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data;

using Fenvito;
using Fenvito.Globalization;
using CallaTia;


using WindowsControlLibrary;
using Unternehmensstruktur;
using CallaTia;
using System.Text;
using Betriebskalender;
using Betriebskalender.SchichtModell;

namespace PersonalModul
{
	public partial class LeiharbeiterFormular : FenvitoBaseForm
	{
		#region Hilfsmethoden

		/// <summary>
		/// Runs only for an extended form with a loaded worker, edit permission and role
		/// permission. In edit mode a selected loan or qualification is edited first and the method
		/// then goes on, while a selected shift model is edited and the method returns. Otherwise
		/// the worker is switched into edit mode unless he already is.
		/// </summary>
		protected override void Bearbeiten()
		{
            if (!Extended || leiharbeiter == null) return;
            if (!base.PermSet.Edit) return;
            if (!Benutzerverwaltung.User.Current.RolePermission(aktRolle, RoleAccess.Edit)) return;

            try
            {
                if (editiermodus && AusleiheGroupBox.Activated && lvAusleihe.SelectedItems.Count != 0)
                {
                    AusleiheBearbeiten();
                }
                if (editiermodus && QualiGroupBox.Activated && lvQualifikation.SelectedItems.Count != 0)
                {
                    QualifikationBearbeiten();
                }
                if (editiermodus && PlanungGroupBox.Activated && lvSchichtModell.SelectedItems.Count != 0)
                {
                    SchichtmodellBearbeiten();
                    return;
                }

                // A worker already in edit mode needs no second switch, so the rest is skipped.
                if (leiharbeiter.Editiermodus) return;

                // When QueryEditmode returns true, the masks are reloaded before edit mode is set.
                if (leiharbeiter.QueryEditmode()) MaskenLaden();

                Editiermodus(true);
                docControl1.Protected = false;
                // A checked PPS box stays protected even in edit mode.
                if (cbPPS.Checked)
                {
                    cbPPS.Protected = true;
                }
                // For a worker no longer active, the user is warned and taken to the exit date on
                // the confidential tab instead of the surname field.
                if (!leiharbeiter.NochAktiv)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Bitte beachten Sie, dass der Leiharbeiter bereits entlassen wurde."), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    tcFormular.SelectedTab = tabPageVertrauliches;
                    dateAustritt.Focus();
                }
                else
                    tbNachname.Focus();
                // For the record with LeihArbID 1 the whole form is first made read-only, and only
                // the controls listed below are unprotected again; the document control stays half
                // protected.
                if (leiharbeiter.LeihArbID == 1)
                {
                    SetEditable(this, false);
                    cobFunktion.Protected = false;
                    cobPersonenGruppe.Protected = false;
                    ucKategorienListe.Protected = false;
                    ucSM.Protected = false;
                    cobSchichtArt.Protected = false;
                    lvSchichtModell.Protected = false;
                    cobAnrede.Protected = false;
                    cobTitel.Protected = false;
                    tbKostensatz.Protected = false;
                    tbÜberstunden.Protected = false;
                    ucLieferantenPicker.Protected = false;
                    docControl1.HalfProtected = true;
                }
                cobKostenPro.Protected = false;
                UpdateButtons();
            }
            catch (ApplicationException ae)
            {
                FenvitoEvents.Notification(ae, Sprachtools.Translate("Bearbeiten"));
            }
            
        }

		/// <summary>
		/// The order of checks decides what is deleted: a selected qualification, then a selected
		/// shift model, then an active worker via LeiharbeiterLöschen. Only when none applies is
		/// the worker deleted permanently after a confirmation.
		/// </summary>
		protected override void Löschen()
		{
            if (!this.buLöschen.Enabled || (!base.PermSet.Delete)) return;

            if (QualiGroupBox.Activated && lvQualifikation.SelectedItems.Count != 0)
            {
                QualifikationLöschen();
                return;
            }

            if (PlanungGroupBox.Activated && lvSchichtModell.SelectedItems.Count != 0)
            {
                SchichtmodellLöschen();
                return;
            }

            if (leiharbeiter.NochAktiv && !lvSchichtModell.Focused)
            {
                LeiharbeiterLöschen();
                return;
            }

            try
            {
                String frage = "Wollen Sie den Leiharbeiter \"" + leiharbeiter.VollName + "\" wirklich unwiderruflich löschen?";
                Int32 anzAusleihen = leiharbeiter.GetAnzahlAusleihen();
                // Open loans block deletion: the exception thrown here is caught below and shown
                // as a notification, so nothing is deleted.
                if (anzAusleihen > 0)
                    throw new ApplicationException(Sprachtools.Translate("Dieser Leiharbeiter kann nicht gelöscht werden es sind noch Ausleihen offen.\nBitte buchen Sie diese ggfs. aus."));
                Int32 anzTerm = leiharbeiter.GetAnzahlTermine();
                Int32 anzKont = leiharbeiter.GetAnzahlKontakte();
                // Appointments and contacts do not block deletion; their counts only extend the
                // question, e.g. 2 appointments add "Es sind 2 Termin(e) vorhanden!".
                if (anzTerm > 0)
                    frage += "\nEs sind " + anzTerm + " Termin(e) vorhanden!";
                if (anzKont > 0)
                    frage += "\nEs sind " + anzKont + " Kontakte(e) vorhanden!";

                // Button2 makes "No" the default answer.
                if (MessageBox.Show(frage, Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    leiharbeiter.QueryEditmode();
                    BearbeitenVerlassen(true);
                    // The ID is kept in a local because leiharbeiter is set to null before the
                    // list row is removed by that ID. The document column is dropped before the
                    // worker's row is deleted from the database.
                    Int32 leihArbID = leiharbeiter.ID;
                    docControl1.Activate(leihArbID, "");
                    docControl1.KillColumn(leihArbID);
                    leiharbeiter.DeleteFromDB();
                    leiharbeiter = null;
                    ucSuchPanel.LeiharbeiterListView.DeleteItem(leihArbID);
                }
            }
            catch (Exception ex)
            {
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Löschen"));
            }
		}

		/// <summary>
		/// Runs only while the discard button is enabled, which UpdateButtons allows only for a
		/// modified or new worker.
		/// </summary>
		protected override void Verwerfen()
		{
            if (!buVerwerfen.Enabled) return;

            leiharbeiter.Reject();
            // After Reject a worker flagged as deleted has no stored state to show, so only his
            // list row is removed.
            if (leiharbeiter.Deleted)
            {
                ucSuchPanel.LeiharbeiterListView.DeleteItem(leiharbeiter.LeihArbID); 
            }
            else
            {
                // A stored worker stays as the mask (or a refused Speichern) changed him: he leaves
                // edit mode and his lock and is read again, as picking him in the list shows him.
                LeiharbeiterAusgewählt(leiharbeiter.LeihArbID);
            }


            // Buttons and masks are refreshed in both cases after the reload above.
            UpdateButtons();
            MaskenLaden();
		}

		protected override void Drucken()
		{
            // No print form is looked up; the user only gets a message.
            MessageBox.Show(Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden.\nBitte wenden Sie sich an Ihren Fachhändler."), Sprachtools.Translate("Hilfe"), MessageBoxButtons.OK); 
		}

		/// <summary>
		/// Left empty, so quick print does nothing.
		/// </summary>
		protected override void Schnelldrucken()
		{
		}

        /// <summary>
        /// Starts from defaults (save and discard only when modified or new, edit only outside edit
        /// mode, delete only for a worker whose LeihArbID is not -1), then the branches override
        /// them in priority order.
        /// </summary>
        protected override void UpdateButtons()
        {
            bool modified = (leiharbeiter != null) && (leiharbeiter.Modified || leiharbeiter.IsNew);
            buVerwerfen.Enabled = modified;
            buSpeichern.Enabled = modified;
            buNeu.Enabled = true;
            buBearbeiten.Enabled = (leiharbeiter != null) && !editiermodus;
            buLöschen.Enabled = (leiharbeiter != null) && !(leiharbeiter.LeihArbID == -1);
            if (leiharbeiter != null)
            {
                // Showing only departed workers disables "new" before any group box case is
                // checked.
                if (ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked)
                {
                    buNeu.Enabled = false;
                }
                else if ((editiermodus) && (QualiGroupBox.Activated))
                {
                    buNeu.Enabled = true;
                    buLöschen.Enabled = false;
                    if (lvQualifikation.SelectedItems.Count > 0)
                    {
                        buLöschen.Enabled = (lvQualifikation.SelectedItems[0].Tag != null);
                        buBearbeiten.Enabled = (lvQualifikation.SelectedItems[0].Tag != null);
                    }
                }
                else if ((editiermodus) && (AusleiheGroupBox.Activated))
                {
                    buNeu.Enabled = true;
                    buLöschen.Enabled = false;
                    if (lvAusleihe.SelectedItems.Count > 0)
                    {
                        buBearbeiten.Enabled = (lvAusleihe.SelectedItems[0].Tag != null);
                    }
                }
                else if ((editiermodus) && (PlanungGroupBox.Activated))
                {
                    buNeu.Enabled = true;
                    buLöschen.Enabled = false;
                    if (lvSchichtModell.SelectedItems.Count > 0)
                    {
                        buLöschen.Enabled = (lvSchichtModell.SelectedItems[0].Tag != null);
                        buBearbeiten.Enabled = (lvSchichtModell.SelectedItems[0].Tag != null);
                    }
                }

            }
            // The base class adjusts the buttons last, so its settings win over those made here.
            base.PrepareButtons(suche);
            base.ButtonsAnpassen(ucSuchPanel.ActiveListView, buBearbeiten);
        }

        /// <summary>
        /// The inserting flag makes LeiharbeiterListView_SelectedIndexChanged return at once while
        /// the row is rewritten.
        /// </summary>
        private void UpdateListViewItem()
        {
            inserting = true;

            ListViewItem lvi = ucSuchPanel.LeiharbeiterListView.FindByTag(leiharbeiter.LeihArbID);
            if (lvi != null)
            {
                while (lvi.SubItems.Count < ucSuchPanel.LeiharbeiterListView.Columns.Count) lvi.SubItems.Add("");
                lvi.SubItems[0].Text = leiharbeiter.Nummer.ToString();
                lvi.SubItems[1].Text = leiharbeiter.Name;
                lvi.SubItems[2].Text = leiharbeiter.Vorname;
                // The status is fetched through Leiharbeiter.GetStatus by ID rather than read from
                // the loaded object.
                lvi.SubItems[3].Text = Leiharbeiter.GetStatus(leiharbeiter.ID).ToString();
                lvi.SubItems[4].Text = leiharbeiter.LieferantName;
                lvi.SubItems[5].Text = (leiharbeiter.Bereich == null ? "" : leiharbeiter.Bereich.bezeichnung);
                lvi.SubItems[6].Text = leiharbeiter.Funktion;
                if (leiharbeiter.EintrittsDatum != null) lvi.SubItems[7].Text = (leiharbeiter.EintrittsDatum == null ? "" : leiharbeiter.EintrittsDatum.Date.ToShortDateString());
                else lvi.SubItems[7].Text = Sprachtools.Translate("");

                if (leiharbeiter.AustrittsDatum != null) lvi.SubItems[8].Text = (leiharbeiter.AustrittsDatum == null ? "" : leiharbeiter.AustrittsDatum.Date.ToShortDateString());
                else lvi.SubItems[8].Text = Sprachtools.Translate("");

                lvi.SubItems[9].Text = leiharbeiter.Anschrift.Straße;
                lvi.SubItems[10].Text = leiharbeiter.Anschrift.Ort;
                lvi.SubItems[11].Text = Sprachtools.Translate("{0} {1}", leiharbeiter.PrivVorw, leiharbeiter.PrivTel);
                lvi.SubItems[12].Text = Sprachtools.Translate("{0} {1}", leiharbeiter.PrivHandyVorw, leiharbeiter.PrivHandy);
                lvi.SubItems[13].Text = leiharbeiter.PrivEmail;
            }

            inserting = false;
        }
		#endregion

		/// <summary>
		/// Only an active qualification box selects the qualification list; with any other box
		/// active the search list is returned.
		/// </summary>
		public override FenvitoListView ActiveListView
		{
			get
			{
				if (QualiGroupBox.Activated)  return lvQualifikation;

                return ucSuchPanel.LeiharbeiterListView;
			}
		}
		#region SuchPanel

		private void SuchPanel_GotFocus(object sender, System.EventArgs e)
		{
            // Focus on the search panel makes its group box the active one and deactivates the
            // qualification and loan boxes.
            ucSuchPanel.PersonalGroupBox.Activated = true;
            QualiGroupBox.Activated = false;
            AusleiheGroupBox.Activated = false;
            this.UpdateButtons();
		}

		private void NurAusgeschiedeneCheckedChanged(object sender, System.EventArgs e)
		{
			this.UpdateButtons();
		}

		private void LeiharbeiterListView_ItemActivate(object sender, System.EventArgs e)
		{		
			this.Bearbeiten();	
		}

		/// <summary>
		/// A change caused while a row is being rewritten is ignored, and when Speicherabfrage
		/// returns false the selection change is not processed.
		/// </summary>
		private void LeiharbeiterListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            try
            {
                if (inserting) return;

                if (!Speicherabfrage()) return;
             
                
                if (ucSuchPanel.LeiharbeiterListView.SelectedItems.Count > 0)
                {
                    // Edit mode is left unless pageflag is set and no worker is loaded yet.
                    if (!pageflag || leiharbeiter != null)
                        Editiermodus(false);
                    // The row's Tag holds the worker's ID as an int, which is cast before the
                    // worker is loaded.
                    LeiharbeiterAusgewählt((int)ucSuchPanel.LeiharbeiterListView.Items[ucSuchPanel.LeiharbeiterListView.SelectedIndices[0]].Tag);
                }
                else
                    KeinLeiharbeiterAusgewählt();
                UpdateButtons();
            }
            catch (ApplicationException ex)
            {
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Laden"));
            }
		}

		#endregion

		#region Add 22.12.2005

		/// <summary>
		/// In the designer the handler does nothing; at run time a tab change reloads the masks
		/// only when a worker is loaded.
		/// </summary>
		private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
		{
            if (DesignMode) return;
            if (leiharbeiter != null)
                MaskenLaden();
		}

		#endregion Add 22.12.2005

        /// <summary>
        /// The label shows the type of the chosen area, or the default text when none is chosen or
        /// the lookup throws.
        /// </summary>
        private void ucBereich_AuswahlGeändert(object sender, EventArgs e)
        {
            try
            {
                if (ucBereich.Bereich != null)
                {
                    laBereich.Text = ucBereich.Bereich.GetBereichTypByID(ucBereich.Bereich.typID);
                }
                else
                {
                    laBereich.Text = Sprachtools.Translate("Bereich");
                }
                // A changed area counts as a change to the record only in edit mode.
                if (editiermodus)
                {
                    DatensatzWurdeVerändert(null, null);
                }
            }
            catch (Exception )
            {
                laBereich.Text = Sprachtools.Translate("Bereich");
            }
        }

        /// <summary>
        /// Each row is created with one empty string per column so sub-items can be addressed by
        /// column index; the Tag holds the Qualifikation object that UpdateQualifikationItem reads.
        /// </summary>
        private void QualifikationLaden()
        {
            lvQualifikation.Empty();
            Quali q = new Quali(leiharbeiter);
            ListViewItem lvi;

            foreach (Qualifikation qualifikation in q.QualiListe)
            {
                lvi = new ListViewItem(new String[lvQualifikation.Columns.Count]);
                lvi.Tag = qualifikation;
                lvQualifikation.Items.Add(lvi);
                UpdateQualifikationItem(lvi);
            }
        }

        /// <summary>
        /// Adding a qualification first switches into edit mode if needed, reloading the masks when
        /// QueryEditmode reports a change.
        /// </summary>
        private void QualifikationNeu()
        {
            if (leiharbeiter.QueryEditmode()) MaskenLaden();

            if (!editiermodus)
            {
                Editiermodus(true);
                docControl1.Protected = false;
                MaskenLaden();
            }


            Qualifikation q = new Qualifikation(leiharbeiter);
            QualifikationDialog qd = new QualifikationDialog(q);

            IList quList = leiharbeiter.QualifikationList;

            // Only a confirmed dialog adds the object to the worker's list and to the view,
            // selected and focused; on cancel the new object is deleted again.
            if (qd.ShowDialog() == DialogResult.OK)
            {
                quList.Add(q);
                ListViewItem lvi = new ListViewItem(new String[lvQualifikation.Columns.Count]);
                lvi.Tag = q;
                lvQualifikation.Items.Add(lvi);
                lvi.Selected = true;
                lvi.Focused = true;
                UpdateQualifikationItem(lvi);
            }
            else
                q.Delete();
        }

        /// <summary>
        /// The dialog result is not checked, so the row is redrawn from the object whether the
        /// dialog was confirmed or cancelled.
        /// </summary>
        private void QualifikationBearbeiten()
        {
            if (lvQualifikation.SelectedItems.Count == 0) return;
            if (lvQualifikation.SelectedItems[0].Tag == null) return;

            Qualifikation q = (Qualifikation)lvQualifikation.SelectedItems[0].Tag;
            QualifikationDialog qd = new QualifikationDialog(q);
            qd.ShowDialog();
            UpdateQualifikationItem(lvQualifikation.SelectedItems[0]);
        }

        /// <summary>
        /// Needs a selected row with a Tag; Button2 makes "No" the default answer.
        /// </summary>
        public void QualifikationLöschen()
        {
            if (lvQualifikation.SelectedItems.Count == 0 || lvQualifikation.SelectedItems[0].Tag == null) return;

            Qualifikation q = (Qualifikation)lvQualifikation.SelectedItems[0].Tag;

            if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diese Qualifikation löschen wollen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                try
                {
                    // The row is removed only after Delete succeeds; an ApplicationException
                    // leaves the row in place and is shown as a notification.
                    q.Delete();
                    lvQualifikation.DeleteItem(q);
                }
                catch (ApplicationException ex)
                {
                    FenvitoEvents.Notification(ex, Sprachtools.Translate("Löschen"));
                }
            }
        }

        /// <summary>
        /// Sub-items are addressed through the column headers' Index, so the order of columns does
        /// not matter; an empty date gives an empty cell.
        /// </summary>
        public void UpdateQualifikationItem(ListViewItem lvi)
        {
            if (lvi == null) return;

            Qualifikation q = (Qualifikation)lvi.Tag;
            lvi.SubItems[chQualifikationsart.Index].Text = q.Qualifikationsart;
            lvi.SubItems[chQualifikationstyp.Index].Text = q.Qualifikationstyp;
            lvi.SubItems[chBez.Index].Text = q.Bezeichnung;
            lvi.SubItems[chAbschluss.Index].Text = q.Abschluss;
            lvi.SubItems[chVon.Index].Text = (q.DateVon == null ? "" : q.DateVon.Date.ToShortDateString());
            lvi.SubItems[chBis.Index].Text = (q.DateBis == null ? "" : q.DateBis.Date.ToShortDateString());
            lvi.SubItems[chDauer.Index].Text = q.Dauer;
            lvi.SubItems[chBewertung.Index].Text = q.Bewertung;
            lvi.SubItems[chBemerkung.Index].Text = q.Bemerkung;
        }

        #region QuailifikationsListView Events

        /// <summary>
        /// Focus makes the qualification box the only active one; without a loaded worker the flags
        /// stay unchanged.
        /// </summary>
        private void QualiGroupBox_GotFocus(object sender, EventArgs e)
        {
            if (leiharbeiter == null) return;

            ucSuchPanel.PersonalGroupBox.Activated = false;
            AusleiheGroupBox.Activated = false;
            QualiGroupBox.Activated = true;
            PlanungGroupBox.Activated = false;
            UpdateButtons();
        }

        /// <summary>
        /// Losing focus hands activation back to the search panel's group box.
        /// </summary>
        private void QualiGroupBox_LostFocus(object sender, EventArgs e)
        {
            if (leiharbeiter == null) return;

            ucSuchPanel.PersonalGroupBox.Activated = true;
            AusleiheGroupBox.Activated = false;
            QualiGroupBox.Activated = false;
            PlanungGroupBox.Activated = false;
            UpdateButtons();
        }

        /// <summary>
        /// Listview SelectedItemsChanged Event für die Qualifikationen
        /// </summary>
        public void QualifikationListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void lvQualifikation_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            QualifikationBearbeiten();
        }

        private void lvQualifikation_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            QualifikationNeu();
        }

        private void lvQualifikation_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            QualifikationLöschen();
        }

        #endregion

        // Ausstattung

        private void AusleiheBearbeiten()
        {
            if (lvAusleihe.SelectedItems.Count == 0) return;
            if (lvAusleihe.SelectedItems[0].Tag == null) return;

            AusstattungsModul.AusstattungsFormular af = new AusstattungsModul.AusstattungsFormular(user, (int)lvAusleihe.SelectedItems[0].Tag);
            af.ShowDialog();
        }

        /// <summary>
        /// Opens the equipment form without a loan ID.
        /// </summary>
        private void AusleiheNeu()
        {
            AusstattungsModul.AusstattungsFormular af = new AusstattungsModul.AusstattungsFormular(user);
            af.ShowDialog();
        }

        /// <summary>
        /// Rebuilds the loan list from a join of equipment and loans for the worker's LeihArbID,
        /// keeping only loans with a remaining quantity above 0; the reader is closed by the using
        /// block.
        /// </summary>
        private void AusstattungsListeFüllen()
        {
            lvAusleihe.Empty();

            using (IDataReaderEx myReader = dbConn.getResultReaderEx(
                            "select *," +
                            "b.fpGesamtmenge as GMenge" +
                            " from Ausstattung a, Ausleihe b" +
                            " where a.AusstattungID=b.AusstattungsID" +
                            " and b.LeihArbID=" + leiharbeiter.LeihArbID + 
                            " and fpRestmenge>0"))
            {

                while (myReader.Read())
                {
                    ListViewItem lvi = new ListViewItem(new String[lvAusleihe.Columns.Count]);

                    lvi.SubItems[chBezeichnung.Index].Text		= myReader.GetString("aBezeichnung");
                    FenvitoDate dateAusleihe		= myReader.GetFenvitoDate("dateAusleihe");
                    FenvitoDate dateRueckgabe	= myReader.GetFenvitoDate("dateRueckgabe");
                    FenvitoDate dateRueckgabefrist	= myReader.GetFenvitoDate("dateRueckgabefrist");
                    lvi.SubItems[chAusleihdatum.Index].Text        = (dateAusleihe == null ? "" : dateAusleihe.Date.ToShortDateString());
                    lvi.SubItems[chRückgabedatum.Index].Text       = (dateRueckgabe == null ? "" : dateRueckgabe.Date.ToShortDateString());
                    lvi.SubItems[chRückgabefrist.Index].Text       = (dateRueckgabefrist == null ? "" : dateRueckgabefrist.Date.ToShortDateString());
                    // GMenge is the alias the query gives to b.fpGesamtmenge.
                    lvi.SubItems[chGesamtmenge.Index].Text		= myReader.GetDecimal("GMenge").ToString();
                    lvi.SubItems[chAusgebucht.Index].Text		= myReader.GetDecimal("fpAusgebucht").ToString();
                    lvi.SubItems[chRestmenge.Index].Text		= myReader.GetDecimal("fpRestmenge").ToString();
                    lvi.SubItems[chBemerkungen.Index].Text		= myReader.GetString("aBemerkungen");

                    lvi.Tag = myReader.GetInt32("AusleiheID");
                    lvAusleihe.Items.Add(lvi);
                }
            }
        }



        #region AusleiheListView Events

        /// <summary>
        /// Focus makes the loan box the only active one; without a loaded worker the flags stay
        /// unchanged.
        /// </summary>
        private void AusleiheGroupBox_GotFocus(object sender, EventArgs e)
        {
            if (leiharbeiter == null) return;

            ucSuchPanel.PersonalGroupBox.Activated = false;
            AusleiheGroupBox.Activated = true;
            QualiGroupBox.Activated = false;
            PlanungGroupBox.Activated = false;
            UpdateButtons();
        }

        /// <summary>
        /// Losing focus hands activation back to the search panel's group box.
        /// </summary>
        private void AusleiheGroupBox_LostFocus(object sender, EventArgs e)
        {
            if (leiharbeiter == null) return;

            ucSuchPanel.PersonalGroupBox.Activated = true;
            AusleiheGroupBox.Activated = false;
            QualiGroupBox.Activated = false;
            PlanungGroupBox.Activated = false;
            UpdateButtons();
        }

        /// <summary>
        /// Listview SelectedItemsChanged Event für die Ausleihen
        /// </summary>
        private void AusleiheListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void lvAusleihe_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            AusleiheBearbeiten();
        }

        private void lvAusleihe_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            AusleiheNeu();
        }

        #endregion

        /// <summary>
        /// The form's controls must validate before the assignment dialog opens. A confirmed set is
        /// saved under the worker's SchichtmodellsetID and the list is reloaded.
        /// </summary>
        private void SchichtmodellNeu()
        {
            if (!ValidateAllControls(this)) return;
            
            SchichtModellZuordnungDialog smzd = new SchichtModellZuordnungDialog(leiharbeiter);

            if (smzd.ShowDialog() == DialogResult.OK)
            {
                SchichtModellHistorySet shms = smzd.GewaehlteSchichtModellHistorySet;
                shms.SchichtModellHistorySetSave(leiharbeiter.SchichtmodellsetID);
                LadenSchichtModell();
            }
        }

        /// <summary>
        /// The dialog returns a new set object, so the selected set's ID is copied onto it before
        /// the update. E.g. selected ID 42 makes the returned set update record 42, and the list is
        /// reloaded afterwards.
        /// </summary>
        private void SchichtmodellBearbeiten()
        {
            if (lvSchichtModell.SelectedItems.Count == 0) return;
            if (lvSchichtModell.SelectedItems[0].Tag == null) return;

            Int32 id = 0;
            SchichtModellHistorySet shms = (SchichtModellHistorySet)lvSchichtModell.SelectedItems[0].Tag;
            id = shms.SchichtModellHistorySetID;

            SchichtModellZuordnungDialog smzd = new SchichtModellZuordnungDialog(shms, leiharbeiter.LeihArbID, false);
            if (smzd.ShowDialog() == DialogResult.OK)
            {
                SchichtModellHistorySet shmsU = smzd.GewaehlteSchichtModellHistorySet;
                shmsU.SchichtModellHistorySetID = id;
                shmsU.SchichtModellHistorySetUpdate();
                LadenSchichtModell();
            }
        }
    }
}
