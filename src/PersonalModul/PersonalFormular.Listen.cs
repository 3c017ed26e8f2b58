/*
 * Manages the list views on the employee form for the employee held in mitarbeiter. It refreshes
 * that employee's row in the search list and loads, adds, edits and deletes qualifications and
 * relatives. It also lists loaned equipment, checks entry, exit and birth dates against each
 * other, and assigns shift models. The GotFocus/LostFocus handlers keep track of which group box
 * is activated, and ActiveListView and UpdateButtons rely on that choice. The inserting flag stops
 * PersonalListView_SelectedIndexChanged from reacting while a row is being rewritten. The methods
 * that add qualifications and relatives put the form into edit mode before their dialog opens.
 */
namespace PersonalModul
{
    using AusstattungsModul;
    using Betriebskalender;
    using FormularModul;
    using System;
    using System.Collections;
    using System.Data;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;
    using WindowsControlLibrary;
    using Fenvito.Globalization;

    public partial class PersonalFormular : FenvitoBaseForm
    {
        /// <summary>
        /// Finds the search-list row whose Tag equals mitarbeiter.ID and rewrites its cells at
        /// fixed positions 0 to 11. inserting stays true for the whole rewrite, because
        /// PersonalListView_SelectedIndexChanged returns at once while it is set. If no row carries
        /// that ID, nothing is changed.
        /// </summary>
        private void UpdateListViewItem()
        {
            this.inserting = true;
            ListViewItem item = this.ucSuchPanel.PersonalListView.FindByTag(this.mitarbeiter.ID);
            if (item != null)
            {
                // Pads the row with empty cells up to the list's column count so that the fixed
                // indexes below can be reached; a row with 3 cells in a 12-column list gets 9
                // empty ones.
                while (item.SubItems.Count < this.ucSuchPanel.PersonalListView.Columns.Count)
                {
                    item.SubItems.Add("");
                }
                item.SubItems[0].Text = this.mitarbeiter.Nummer.ToString();
                item.SubItems[1].Text = this.mitarbeiter.Name;
                item.SubItems[2].Text = this.mitarbeiter.Vorname;
                // The status is fetched again through Personal.GetStatus with the employee's ID
                // rather than read from the mitarbeiter object.
                item.SubItems[3].Text = Personal.GetStatus(this.mitarbeiter.ID).ToString();
                // An employee without a Bereich gets an empty cell instead of a null dereference.
                item.SubItems[4].Text = (this.mitarbeiter.Bereich != null) ? this.mitarbeiter.Bereich.bezeichnung : "";
                item.SubItems[5].Text = this.mitarbeiter.Funktion;
                if (this.mitarbeiter.EintrittsDatum != null)
                {
                    item.SubItems[6].Text = (this.mitarbeiter.EintrittsDatum != null) ? this.mitarbeiter.EintrittsDatum.Date.ToShortDateString() : "";
                }
                else
                {
                    item.SubItems[6].Text = Sprachtools.Translate("");
                }
                item.SubItems[7].Text = this.mitarbeiter.Anschrift.Straße;
                item.SubItems[8].Text = this.mitarbeiter.Anschrift.Ort;
                // Area code and number go into the "{0} {1}" pattern, so the two values are shown
                // as one cell; the mobile number below follows the same pattern.
                item.SubItems[9].Text = Sprachtools.Translate("{0} {1}", new object[] { this.mitarbeiter.PrivVorw, this.mitarbeiter.PrivTel });
                item.SubItems[10].Text = Sprachtools.Translate("{0} {1}", new object[] { this.mitarbeiter.PrivHandyVorw, this.mitarbeiter.PrivHandy });
                item.SubItems[11].Text = this.mitarbeiter.PrivEmail;
            }
            this.inserting = false;
        }

        /// <summary>
        /// Lifts protection from docControl1 and locks the PPS checkbox only when it is checked; an
        /// unchecked cbPPS keeps whatever protection it already had. QualifikationNeu and
        /// AngehörigeNeu call it right after switching into edit mode.
        /// </summary>
        private void SetProtected()
        {
            docControl1.Protected = false;
            if (cbPPS.Checked)
            {
                cbPPS.Protected = true;
            }
        }

        /// <summary>
        /// Returns the list of the first activated group box in the fixed order Angehörige,
        /// Qualifikation, Planung, AlternativeLohn, Ausleihe, otherwise the employee search list.
        /// The focus handlers in this file each leave just one of these boxes activated, so the
        /// order only decides the result when several are set elsewhere.
        /// </summary>
        public override FenvitoListView ActiveListView
        {
            get
            {
                if (this.AngehörigeGroupBox.Activated)
                {
                    return this.lvAngehörige;
                }
                if (this.QualiGroupBox.Activated)
                {
                    return this.lvQualifikation;
                }
                if (this.PlanungGroupBox.Activated)
                {
                    return this.lvSchichtModell;
                }
                if (this.AlternativeLohnGroupBox.Activated)
                {
                    return this.lvAlternativeLohn;
                }
                if (this.AusleiheGroupBox.Activated)
                {
                    return this.lvAusleihe;
                }
                return this.ucSuchPanel.PersonalListView;
            }
        }

        /// <summary>
        /// Copies the address popup's area code into the private phone and fax prefix boxes, but
        /// only into those that are still empty, so a prefix the user typed is not overwritten.
        /// </summary>
        private void PopUp_ModifiedChanged(object sender, EventArgs e)
        {
            if (this.cobPrivVorw.Text == "")
            {
                this.cobPrivVorw.Text = this.ucAnschrift.PopUp.Vorwahl.Text;
            }
            if (this.cobPrivFaxVorw.Text == "")
            {
                this.cobPrivFaxVorw.Text = this.ucAnschrift.PopUp.Vorwahl.Text;
            }
        }

        /// <summary>
        /// Makes the employee search box the active one and deactivates all five detail boxes, so
        /// ActiveListView falls back to the employee list. Unlike the detail boxes' handlers, this
        /// one runs even when no employee is loaded.
        /// </summary>
        private void SuchPanel_GotFocus(object sender, EventArgs e)
        {
            this.ucSuchPanel.PersonalGroupBox.Activated = true;
            this.QualiGroupBox.Activated = false;
            this.AusleiheGroupBox.Activated = false;
            this.AngehörigeGroupBox.Activated = false;
            this.AlternativeLohnGroupBox.Activated = false;
            this.PlanungGroupBox.Activated = false;
            this.UpdateButtons();
        }

        /// <summary>
        /// Toggling the "only former employees" filter only re-evaluates the buttons here.
        /// </summary>
        private void NurAusgeschiedeneCheckedChanged(object sender, EventArgs e)
        {
            this.UpdateButtons();
        }

        /// <summary>
        /// Sets the area label to the type name of the chosen Bereich, or to the translated
        /// "Bereich" when none is chosen. In edit mode the record is then marked as changed. If
        /// anything throws, the label falls back to the default and the change mark is skipped.
        /// </summary>
        private void ucBereich_AuswahlGeändert(object sender, EventArgs e)
        {
            try
            {
                if (this.ucBereich.Bereich != null)
                {
                    // The type name is looked up twice by typID. Only the exact untranslated
                    // string "Geschäftsbereich" is replaced by the short form; any other type name
                    // is shown unchanged.
                    if (this.ucBereich.Bereich.GetBereichTypByID(this.ucBereich.Bereich.typID) != "Geschäftsbereich")
                    {
                        this.laBereich.Text = this.ucBereich.Bereich.GetBereichTypByID(this.ucBereich.Bereich.typID);
                    }
                    else
                    {
                        this.laBereich.Text = "Geschäftsber.";
                    }
                }
                else
                {
                    this.laBereich.Text = Sprachtools.Translate("Bereich");
                }
                if (this.editiermodus)
                {
                    this.DatensatzWurdeVerändert(null, null);
                }
            }
            catch (Exception)
            {
                this.laBereich.Text = Sprachtools.Translate("Bereich");
            }
        }

        /// <summary>
        /// Activating a row opens editing only when an employee is already loaded.
        /// </summary>
        private void PersonalListView_ItemActivate(object sender, EventArgs e)
        {
            if (this.mitarbeiter != null)
            {
                this.Bearbeiten();
            }
        }

        /// <summary>
        /// Handles a new selection in the employee list unless a row is being rewritten.
        /// Speicherabfrage is asked first; if it returns false, nothing is loaded and the buttons
        /// stay as they are. An ApplicationException raised while loading is shown as a
        /// notification, and any other exception propagates.
        /// </summary>
        private void PersonalListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this.inserting)
                {
                    if (this.Speicherabfrage())
                    {
                        if (this.ucSuchPanel.PersonalListView.SelectedItems.Count > 0)
                        {
                            // Edit mode is left in every case except when pageflag is set and no
                            // employee is loaded yet.
                            if (!this.pageflag || (this.mitarbeiter != null))
                            {
                                this.Editiermodus(false);
                            }
                            // The row Tag is cast to int, which matches UpdateListViewItem looking
                            // rows up by mitarbeiter.ID. Only the first selected index is used.
                            this.MitarbeiterAusgewählt((int)this.ucSuchPanel.PersonalListView.Items[this.ucSuchPanel.PersonalListView.SelectedIndices[0]].Tag);
                        }
                        else
                        {
                            this.KeinMitarbeiterAusgewählt();
                        }
                        this.UpdateButtons();
                    }
                }
            }
            catch (ApplicationException exception)
            {
                FenvitoEvents.Notification(exception, Sprachtools.Translate("Fehler beim Laden"));
            }
        }

        /// <summary>
        /// Switching tabs reloads the input masks only at run time and only with an employee
        /// loaded, so the designer and the empty form are left alone.
        /// </summary>
        private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!base.DesignMode && (this.mitarbeiter != null))
            {
                this.MaskenLaden();
            }
        }

        /// <summary>
        /// Clears the list and adds one row per entry of Quali(mitarbeiter).QualiListe. Each row
        /// starts with one empty cell per column so UpdateQualifikationItem can address cells by
        /// column index, and its Tag holds the Qualifikation object that edit and delete later cast
        /// back.
        /// </summary>
        private void QualifikationLaden()
        {
            this.lvQualifikation.Empty();
            Quali quali = new Quali(this.mitarbeiter);
            foreach (Qualifikation item in quali.QualiListe)
            {
                ListViewItem lvi = new ListViewItem(new string[this.lvQualifikation.Columns.Count]);
                lvi.Tag = item;
                this.lvQualifikation.Items.Add(lvi);
                this.UpdateQualifikationItem(lvi);
            }
        }

        /// <summary>
        /// Reloads the masks if the employee reports edit mode. If the form itself is not in edit
        /// mode, it enters edit mode, applies SetProtected and reloads the masks before the dialog
        /// opens. A new Qualifikation bound to the employee is then edited. OK adds it as a
        /// selected, focused row; any other result calls Delete on the new object.
        /// </summary>
        private void QualifikationNeu()
        {
            if (this.mitarbeiter.QueryEditmode())
            {
                this.MaskenLaden();
            }
            if (!this.editiermodus)
            {
                this.Editiermodus(true);
                this.SetProtected();
                this.MaskenLaden();
            }
            Qualifikation quali = new Qualifikation(this.mitarbeiter);
            QualifikationDialog dialog = new QualifikationDialog(quali);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ListViewItem lvi = new ListViewItem(new string[this.lvQualifikation.Columns.Count]);
                lvi.Tag = quali;
                this.lvQualifikation.Items.Add(lvi);
                lvi.Selected = true;
                lvi.Focused = true;
                this.UpdateQualifikationItem(lvi);
            }
            else
            {
                quali.Delete();
            }
        }

        /// <summary>
        /// Opens the dialog on the selected row's Qualifikation and refreshes that row from the
        /// object afterwards, whatever the dialog returned. Without a selection or with a null Tag,
        /// nothing happens.
        /// </summary>
        private void QualifikationBearbeiten()
        {
            if (this.lvQualifikation.SelectedItems.Count != 0)
            {
                if (this.lvQualifikation.SelectedItems[0].Tag != null)
                {
                    Qualifikation quali = (Qualifikation)this.lvQualifikation.SelectedItems[0].Tag;
                    new QualifikationDialog(quali).ShowDialog();
                    this.UpdateQualifikationItem(this.lvQualifikation.SelectedItems[0]);
                }
            }
        }

        /// <summary>
        /// Deletes only when a row with a Tag is selected and the user answers Yes; No is the
        /// default button. The object is deleted first and the row removed after that. If Delete
        /// throws an ApplicationException, the row stays and a notification is shown.
        /// </summary>
        public void QualifikationLöschen()
        {
            if (((this.lvQualifikation.SelectedItems.Count != 0) && (this.lvQualifikation.SelectedItems[0].Tag != null)) && (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diese Qualifikation löschen wollen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
            {
                try
                {
                    Qualifikation quali = (Qualifikation)this.lvQualifikation.SelectedItems[0].Tag;
                    quali.Delete();
                    this.lvQualifikation.DeleteItem(quali);
                }
                catch (ApplicationException exception)
                {
                    FenvitoEvents.Notification(exception, Sprachtools.Translate("Löschen"));
                }
            }
        }

        /// <summary>
        /// Writes the Qualifikation in the row's Tag into cells found through each column header's
        /// Index, so the column order can change without touching this code. A null row is ignored,
        /// and null dates become empty cells. The row must already have a cell for every column, as
        /// the rows built in this file do.
        /// </summary>
        public void UpdateQualifikationItem(ListViewItem lvi)
        {
            if (lvi != null)
            {
                Qualifikation tag = (Qualifikation)lvi.Tag;
                lvi.SubItems[this.chQualifikationsart.Index].Text = tag.Qualifikationsart;
                lvi.SubItems[this.chQualifikationstyp.Index].Text = tag.Qualifikationstyp;
                lvi.SubItems[this.chBez.Index].Text = tag.Bezeichnung;
                lvi.SubItems[this.chAbschluss.Index].Text = tag.Abschluss;
                lvi.SubItems[this.chVon.Index].Text = (tag.DateVon != null) ? tag.DateVon.Date.ToShortDateString() : "";
                lvi.SubItems[this.chBis.Index].Text = (tag.DateBis != null) ? tag.DateBis.Date.ToShortDateString() : "";
                lvi.SubItems[this.chDauer.Index].Text = tag.Dauer;
                lvi.SubItems[this.chBewertung.Index].Text = tag.Bewertung;
                lvi.SubItems[this.chBemerkung.Index].Text = tag.Bemerkung;
            }
        }

        /// <summary>
        /// With an employee loaded, makes the qualification box the only active one, so
        /// ActiveListView returns lvQualifikation and UpdateButtons acts on it.
        /// </summary>
        private void QualiGroupBox_GotFocus(object sender, EventArgs e)
        {
            if (this.mitarbeiter != null)
            {
                this.ucSuchPanel.PersonalGroupBox.Activated = false;
                this.AusleiheGroupBox.Activated = false;
                this.QualiGroupBox.Activated = true;
                this.AngehörigeGroupBox.Activated = false;
                this.PlanungGroupBox.Activated = false;
                this.AlternativeLohnGroupBox.Activated = false;
                this.UpdateButtons();
            }
        }

        /// <summary>
        /// Hands the activity back to the employee search box; this does nothing while no employee
        /// is loaded.
        /// </summary>
        private void QualiGroupBox_LostFocus(object sender, EventArgs e)
        {
            if (this.mitarbeiter != null)
            {
                this.ucSuchPanel.PersonalGroupBox.Activated = true;
                this.AusleiheGroupBox.Activated = false;
                this.QualiGroupBox.Activated = false;
                this.AngehörigeGroupBox.Activated = false;
                this.PlanungGroupBox.Activated = false;
                this.AlternativeLohnGroupBox.Activated = false;
                this.UpdateButtons();
            }
        }

        /// <summary>
        /// Selection changes only re-evaluate which buttons are enabled.
        /// </summary>
        public void QualifikationListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateButtons();
        }

        /// <summary>
        /// The list's add, edit and delete events go to the matching methods above; the event
        /// arguments are not used.
        /// </summary>
        private void lvQualifikation_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            this.QualifikationNeu();
        }

        private void lvQualifikation_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            this.QualifikationBearbeiten();
        }

        private void lvQualifikation_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            this.QualifikationLöschen();
        }

        /// <summary>
        /// Here the Tag is the int AusleiheID set by AusstattungsListeFüllen. It is passed together
        /// with user to the equipment form. After the form closes, the whole list is reloaded
        /// whatever the result was.
        /// </summary>
        private void AusleiheBearbeiten()
        {
            if (this.lvAusleihe.SelectedItems.Count != 0)
            {
                if (this.lvAusleihe.SelectedItems[0].Tag != null)
                {
                    new AusstattungsFormular(this.user, (int)this.lvAusleihe.SelectedItems[0].Tag).ShowDialog();
                    this.AusstattungsListeFüllen();
                }
            }
        }

        /// <summary>
        /// Opens the equipment form without an ID and without switching into edit mode, then
        /// reloads the list so any new loan appears.
        /// </summary>
        private void AusleiheNeu()
        {
            new AusstattungsFormular(this.user).ShowDialog();
            this.AusstattungsListeFüllen();
        }

        /// <summary>
        /// Refills the loan list for the current employee; mitarbeiter must not be null. Each
        /// reader row becomes a list row with one cell per column. Null dates become empty cells,
        /// and amounts are shown through decimal.ToString. The Tag gets the AusleiheID used by
        /// AusleiheBearbeiten. The using block disposes the reader after the last row.
        /// </summary>
        private void AusstattungsListeFüllen()
        {
            this.lvAusleihe.Empty();
            // Joins equipment and loans on the equipment ID and keeps only this employee's PersID
            // with fpRestmenge above zero, so a loan whose remaining amount is 0 is not listed.
            // The GMenge alias ties the total amount to table b.
            using (IDataReaderEx reader = base.dbConn.getResultReaderEx("select *,b.fpGesamtmenge as GMenge from Ausstattung a, Ausleihe b where a.AusstattungID=b.AusstattungsID and b.PersID=" + this.mitarbeiter.PersID + " and fpRestmenge>0", new Parameter[0]))
            {
                while (reader.Read())
                {
                    ListViewItem item1 = new ListViewItem(new string[this.lvAusleihe.Columns.Count]);
                    item1.SubItems[this.chBezeichnung.Index].Text = reader.GetString("aBezeichnung");
                    FenvitoDate dateAusleihe = reader.GetFenvitoDate("dateAusleihe");
                    FenvitoDate nullDateRückgabe = reader.GetFenvitoDate("dateRueckgabe");
                    FenvitoDate nullDateFrist = reader.GetFenvitoDate("dateRueckgabefrist");
                    item1.SubItems[this.chAusleihdatum.Index].Text = (dateAusleihe != null) ? dateAusleihe.Date.ToShortDateString() : "";
                    item1.SubItems[this.chRückgabedatum.Index].Text = (nullDateRückgabe != null) ? nullDateRückgabe.Date.ToShortDateString() : "";
                    item1.SubItems[this.chRückgabefrist.Index].Text = (nullDateFrist != null) ? nullDateFrist.Date.ToShortDateString() : "";
                    item1.SubItems[this.chGesamtmenge.Index].Text = reader.GetDecimal("GMenge").ToString();
                    item1.SubItems[this.chAusgebucht.Index].Text = reader.GetDecimal("fpAusgebucht").ToString();
                    item1.SubItems[this.chRestmenge.Index].Text = reader.GetDecimal("fpRestmenge").ToString();
                    item1.SubItems[this.chBemerkungen.Index].Text = reader.GetString("aBemerkungen");
                    item1.Tag = reader.GetInt32("AusleiheID");
                    this.lvAusleihe.Items.Add(item1);
                }
            }
        }

        /// <summary>
        /// With an employee loaded, makes the loan box the only active one, so ActiveListView
        /// returns lvAusleihe.
        /// </summary>
        private void AusleiheGroupBox_GotFocus(object sender, EventArgs e)
        {
            if (this.mitarbeiter != null)
            {
                this.ucSuchPanel.PersonalGroupBox.Activated = false;
                this.AusleiheGroupBox.Activated = true;
                this.QualiGroupBox.Activated = false;
                this.AngehörigeGroupBox.Activated = false;
                this.PlanungGroupBox.Activated = false;
                this.AlternativeLohnGroupBox.Activated = false;
                this.UpdateButtons();
            }
        }

        /// <summary>
        /// Returns the activity to the employee search box when the loan box loses focus.
        /// </summary>
        private void AusleiheGroupBox_LostFocus(object sender, EventArgs e)
        {
            if (this.mitarbeiter != null)
            {
                this.ucSuchPanel.PersonalGroupBox.Activated = true;
                this.AusleiheGroupBox.Activated = false;
                this.QualiGroupBox.Activated = false;
                this.AngehörigeGroupBox.Activated = false;
                this.PlanungGroupBox.Activated = false;
                this.AlternativeLohnGroupBox.Activated = false;
                this.UpdateButtons();
            }
        }

        /// <summary>
        /// Selection changes in the loan list only update the buttons.
        /// </summary>
        public void AusleiheListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateButtons();
        }

        /// <summary>
        /// Edit and add events of the loan list go to AusleiheBearbeiten and AusleiheNeu.
        /// </summary>
        private void lvAusleihe_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            this.AusleiheBearbeiten();
        }

        private void lvAusleihe_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            this.AusleiheNeu();
        }

        /// <summary>
        /// Rebuilds the relatives list from Angehörige(mitarbeiter). Each row is padded with one
        /// cell per column and keeps the Angehöriger object in its Tag for editing and deleting.
        /// </summary>
        private void AngehörigeLaden()
        {
            this.lvAngehörige.Empty();
            Angehörige angehörige = new Angehörige(this.mitarbeiter);
            foreach (Angehöriger angehöriger2 in angehörige.AngehörigeListe)
            {
                ListViewItem lvi = new ListViewItem(new string[this.lvAngehörige.Columns.Count]);
                lvi.Tag = angehöriger2;
                this.lvAngehörige.Items.Add(lvi);
                this.UpdateAngehörigeItem(lvi);
            }
        }

        /// <summary>
        /// Uses the same preparation as QualifikationNeu: masks are reloaded and edit mode is
        /// entered before a new Angehöriger is edited. OK adds a selected, focused row, created
        /// with one cell more than the list has columns. Any other result calls Delete on the new
        /// object.
        /// </summary>
        private void AngehörigeNeu()
        {
            if (this.mitarbeiter.QueryEditmode())
            {
                this.MaskenLaden();
            }
            if (!this.editiermodus)
            {
                this.Editiermodus(true);
                this.SetProtected();
                this.MaskenLaden();
            }
            Angehöriger angehöriger = new Angehöriger(this.mitarbeiter);
            AngehörigeDialog dialog = new AngehörigeDialog(angehöriger);
            IList list = new ArrayList();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                list.Add(angehöriger);
                ListViewItem lvi = new ListViewItem(new string[this.lvAngehörige.Columns.Count + 1]);
                lvi.Tag = angehöriger;
                this.lvAngehörige.Items.Add(lvi);
                lvi.Selected = true;
                lvi.Focused = true;
                this.UpdateAngehörigeItem(lvi);
            }
            else
            {
                angehöriger.Delete();
            }
        }

        /// <summary>
        /// Edits the selected relative in place and then refreshes its row, whatever the dialog
        /// returned.
        /// </summary>
        private void AngehörigeBearbeiten()
        {
            if (this.lvAngehörige.SelectedItems.Count != 0)
            {
                if (this.lvAngehörige.SelectedItems[0].Tag != null)
                {
                    Angehöriger angehörige = (Angehöriger)this.lvAngehörige.SelectedItems[0].Tag;
                    new AngehörigeDialog(angehörige).ShowDialog();
                    this.UpdateAngehörigeItem(this.lvAngehörige.SelectedItems[0]);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, with No as the default, and then deletes the object before
        /// removing its row. An ApplicationException keeps the row and is shown as a notification.
        /// </summary>
        public void AngehörigeLöschen()
        {
            if (((this.lvAngehörige.SelectedItems.Count != 0) && (this.lvAngehörige.SelectedItems[0].Tag != null)) && (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass sie die/den Angehörige/n löschen wollen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
            {
                try
                {
                    Angehöriger angehöriger = (Angehöriger)this.lvAngehörige.SelectedItems[0].Tag;
                    angehöriger.Delete();
                    this.lvAngehörige.DeleteItem(angehöriger);
                }
                catch (ApplicationException exception)
                {
                    FenvitoEvents.Notification(exception, Sprachtools.Translate("Löschen"));
                }
            }
        }

        /// <summary>
        /// Fills the row cells by column index from the Angehöriger in the Tag. Address parts come
        /// from its anschrift object, and a missing birthday gives an empty cell.
        /// </summary>
        private void UpdateAngehörigeItem(ListViewItem lvi)
        {
            if (lvi != null)
            {
                Angehöriger tag = (Angehöriger)lvi.Tag;
                lvi.SubItems[this.chStatus.Index].Text = tag.Status;
                lvi.SubItems[this.chNachname.Index].Text = tag.Nachname;
                lvi.SubItems[this.chVorname.Index].Text = tag.Vorname;
                lvi.SubItems[this.chStraße.Index].Text = tag.anschrift.Straße;
                lvi.SubItems[this.chPostfach.Index].Text = tag.anschrift.Postfach;
                lvi.SubItems[this.chPLZ.Index].Text = tag.anschrift.Plz;
                lvi.SubItems[this.chOrt.Index].Text = tag.anschrift.Ort;
                lvi.SubItems[this.chLand.Index].Text = tag.anschrift.Land;
                lvi.SubItems[this.chBundesland.Index].Text = tag.anschrift.Bundesland;
                lvi.SubItems[this.chTelefon.Index].Text = tag.Telefon;
                lvi.SubItems[this.chGeburtstag.Index].Text = (tag.Geburtstag != null) ? tag.Geburtstag.Date.ToShortDateString() : "";
                lvi.SubItems[this.chEmail.Index].Text = tag.Email;
                lvi.SubItems[this.chAnmerkungen.Index].Text = tag.Anmerkungen;
            }
        }

        /// <summary>
        /// With an employee loaded, makes the relatives box the only active one, so ActiveListView
        /// returns lvAngehörige.
        /// </summary>
        private void AngehörigeGroupBox_GotFocus(object sender, EventArgs e)
        {
            if (this.mitarbeiter != null)
            {
                this.ucSuchPanel.PersonalGroupBox.Activated = false;
                this.AusleiheGroupBox.Activated = false;
                this.QualiGroupBox.Activated = false;
                this.AngehörigeGroupBox.Activated = true;
                this.PlanungGroupBox.Activated = false;
                this.AlternativeLohnGroupBox.Activated = false;
                this.UpdateButtons();
            }
        }

        /// <summary>
        /// Gives the activity back to the employee search box.
        /// </summary>
        private void AngehörigeGroupBox_LostFocus(object sender, EventArgs e)
        {
            if (this.mitarbeiter != null)
            {
                this.ucSuchPanel.PersonalGroupBox.Activated = true;
                this.AusleiheGroupBox.Activated = false;
                this.QualiGroupBox.Activated = false;
                this.AngehörigeGroupBox.Activated = false;
                this.PlanungGroupBox.Activated = false;
                this.AlternativeLohnGroupBox.Activated = false;
                this.UpdateButtons();
            }
        }

        /// <summary>
        /// Selection changes in the relatives list only re-evaluate the buttons.
        /// </summary>
        public void AngehörigeListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateButtons();
        }

        /// <summary>
        /// Edit, add and delete events of the relatives list go to the methods above.
        /// </summary>
        private void lvAngehörige_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            this.AngehörigeBearbeiten();
        }

        private void lvAngehörige_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            this.AngehörigeNeu();
        }

        private void lvAngehörige_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            this.AngehörigeLöschen();
        }

        /// <summary>
        /// Checks a filled exit date against the entry date and the birth date. A violation clears
        /// the exit field and throws an ApplicationException. The catch below turns it into a
        /// notification at once, so the throw only serves to carry the message.
        /// </summary>
        private void dateAustritt_Validated(object sender, EventArgs e)
        {
            try
            {
                if (this.dateAustritt.FenvitoValue != null)
                {
                    // The exit date may fall on the entry day. With entry on the 10th and exit on
                    // the 9th of the same month, the field is cleared.
                    if ((this.dateEintritt.FenvitoValue != null) && (this.dateEintritt.FenvitoValue.Date > this.dateAustritt.FenvitoValue.Date))
                    {
                        this.dateAustritt.FenvitoValue = null;
                        throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Austrittsdatum liegt vor dem Eintrittsdatum."));
                    }
                    // Unlike the entry check above, an exit on the birth day itself is rejected.
                    if ((this.dateGeburtstag.FenvitoValue != null) && (this.dateGeburtstag.FenvitoValue.Date >= this.dateAustritt.FenvitoValue.Date))
                    {
                        this.dateAustritt.FenvitoValue = null;
                        throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Austrittsdatum darf nicht vor oder auf dem Geburtsdatum liegen."));
                    }
                }
            }
            catch (ApplicationException exception)
            {
                FenvitoEvents.Notification(exception, Sprachtools.Translate("Eingabefehler"));
            }
        }

        /// <summary>
        /// Runs only with an employee loaded. It clears the entry date when it lies after a filled
        /// exit date or on or before a filled birth date; an entry on the exit day passes.
        /// </summary>
        private void dateEintritt_Validated(object sender, EventArgs e)
        {
            try
            {
                if ((this.dateEintritt.FenvitoValue != null) && (this.mitarbeiter != null))
                {
                    if ((this.dateAustritt.FenvitoValue != null) && (this.dateEintritt.FenvitoValue.Date > this.dateAustritt.FenvitoValue.Date))
                    {
                        this.dateEintritt.FenvitoValue = null;
                        throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Austrittsdatum liegt vor dem Eintrittsdatum."));
                    }
                    if ((this.dateGeburtstag.FenvitoValue != null) && (this.dateGeburtstag.FenvitoValue.Date >= this.dateEintritt.FenvitoValue.Date))
                    {
                        this.dateEintritt.FenvitoValue = null;
                        throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Eintrittsdatum liegt vor dem Geburtsdatum."));
                    }
                }
            }
            catch (ApplicationException exception)
            {
                FenvitoEvents.Notification(exception, Sprachtools.Translate("Eingabefehler"));
            }
        }

        /// <summary>
        /// Clears the birth date when it lies on or after the entry date. It compares the
        /// FenvitoValue objects themselves with &gt;= rather than their Date parts. The birth date
        /// is not checked against the exit date.
        /// </summary>
        private void dateGeburtstag_Validated(object sender, EventArgs e)
        {
            try
            {
                if (((this.dateGeburtstag.FenvitoValue != null) && (this.dateEintritt.FenvitoValue != null)) && (this.dateGeburtstag.FenvitoValue >= this.dateEintritt.FenvitoValue))
                {
                    this.dateGeburtstag.FenvitoValue = null;
                    throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Geburtsdatum darf nicht auf oder nach dem Eintrittsdatum liegen."));
                }
            }
            catch (ApplicationException exception)
            {
                FenvitoEvents.Notification(exception, Sprachtools.Translate("Eingabefehler"));
            }
        }

        /// <summary>
        /// Opens the shift-model assignment only if the base class validates every control on the
        /// form. Only OK together with a chosen history set saves that set under the employee's
        /// SchichtmodellsetID and reloads the shift-model list. Cancelling, or OK without a set,
        /// saves nothing.
        /// </summary>
        private void SchichtmodellNeu()
        {
            if (base.ValidateAllControls(this))
            {
                SchichtModellZuordnungDialog dialog = new SchichtModellZuordnungDialog(this.mitarbeiter);
                if ((dialog.ShowDialog() == DialogResult.OK) && (dialog.GewaehlteSchichtModellHistorySet != null))
                {
                    global::Betriebskalender.SchichtModell.SchichtModellHistorySet gewaehlteSchichtModellHistorySet = dialog.GewaehlteSchichtModellHistorySet;
                    gewaehlteSchichtModellHistorySet.SchichtModellHistorySetSave(this.mitarbeiter.SchichtmodellsetID);
                    this.LadenSchichtModell();
                }
            }
        }
    }
}
