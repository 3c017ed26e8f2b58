/*
 * Manages the diary entries of one project: a search panel lists the entries on the left, and a
 * group box on the right shows and edits the selected one. The constructor loads the diary and two
 * lookup tables (type ID to type text, user ID to full name), fills the list and locks the edit
 * group. Selecting a row loads that entry into the fields, and the toolbar overrides add, edit,
 * save, discard, delete and print. The shared flags isLoading, editiermodus, isSave and
 * projektTagebuch.Modified decide which handlers react and which buttons UpdateButtons enables. A
 * new entry is written to the database at once and flagged IsNew, so discarding it deletes that
 * row again.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using FormularModul;
using PersonalModul;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using Fenvito.Globalization;
using CallaTia;

namespace ProjektModul.ProjektTagebuch
{
    /// <summary>
    /// Formular zur Verwaltung der Tagebucheinträge zu einem bestimmten Projekt.
    /// </summary>
    public class ProjektTagebuchFormular : FenvitoBaseForm
    {
        #region Members

        /// <summary>
        /// Supplies the active list, the search text box, the type combo and the date bounds;
        /// createDataSet reads these to repeat the panel's filtering when printing.
        /// </summary>
        private ProjektTagebuchSuchPanel ucProjektTagebuchSuchPanel;

        private FocusableGroupBox fgbFocusableGroupBoxDaten;
        private FenvitoRichTextBox riBeschreibung;
        private FenvitoLabel laName;
        private FenvitoTextBox tbName;
        private EditableComboBox cobEintragTyp;
        private FenvitoLabel lbEintragTyp;
        private FenvitoLabel lbDate;
        private FenvitoDateTimePicker zdtPicker1;
        private GroupBox gbInhalt;

        private ContextMenu menuDrucken;
        private MenuItem miDatensatzDrucken;
        private MenuItem miTagebuchDrucken;

        /// <summary>
        /// Project given to the constructor; its Bezeichnung titles the window and fills the
        /// project column of printed rows.
        /// </summary>
        private Projekt projekt;
        /// <summary>
        /// Diary record set for the project; the base class reaches it through the Datensatz
        /// property, and its Modified and IsNew flags drive the buttons and the discard logic.
        /// </summary>
        private ProjektTagebuch projektTagebuch;
        /// <summary>
        /// Entry currently shown in the edit group, or null when the fields are empty; edit,
        /// delete, single-record print and the save path (add versus update) all branch on it.
        /// </summary>
        private ProjektTagebuchEintrag aktEintrag;

        /// <summary>
        /// Maps type ID (int) to type text; set to null when the type table has no rows.
        /// </summary>
        private Hashtable typenListe;
        /// <summary>
        /// Maps user ID (int) to "first name last name"; set to null when the user table has no
        /// rows.
        /// </summary>
        private Hashtable userNames;

        /// <summary>
        /// While true, every event handler returns at once, so fields filled from code are not
        /// taken as user edits and list selections made while loading do not trigger prompts.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// True while the search panel is widened over the hidden edit group.
        /// </summary>
        private bool suchpanelErweitert;
        /// <summary>
        /// Set by Speichern so that the selection change caused by reselecting the saved row is
        /// consumed instead of prompting and reloading.
        /// </summary>
        private bool isSave;

        #endregion Members

        /// <summary>
        /// Erstellt ein neues Formular zur Verwaltung des Projekttagebuchs. 
        /// </summary>
        /// <param name="user">Der Benutzer, der das Modul aufgerufen hat.</param>
        /// <param name="aktProjekt">Das Projekt zu welchem das Tagebuch geöffnet werden soll.</param>
        public ProjektTagebuchFormular(User user, Projekt aktProjekt)
            : this(user, aktProjekt, false)
        {
        }

        /// <summary>
        /// Erstellt ein neues Formular zur Verwaltung des Projekttagebuchs. 
        /// </summary>
        /// <param name="user">Der Benutzer, der das Modul aufgerufen hat.</param>
        /// <param name="aktProjekt">Das Projekt zu welchem das Tagebuch geöffnet werden soll.</param>
        /// <param name="suche">Gibt an, ob vom Programm gesucht wird.</param>
        public ProjektTagebuchFormular(User user, Projekt aktProjekt, bool suche)
            : base(LizenzTyp.WaWi_Management, "60")
        {
            // With no current user the form only builds its controls and loads no data.
            if (User.Current == null)
                InitializeComponent();
            else
            {
                // Raised for the whole setup, so selection and content events fired while the list
                // is filled do nothing.
                this.isLoading = true;

                // Close() does not leave the constructor, so the constructor returns right after
                // it and the lines below never run with a null aktProjekt.
                if (aktProjekt == null) { Close(); return; }
                projekt = aktProjekt;
                
                // dbConn comes from the base class and is shared with the diary, the lookups and
                // the type combo.
                projektTagebuch = new ProjektTagebuch(projekt, dbConn);

                Text = "Tagebuch - \"" + aktProjekt.Bezeichnung + "\"";
                // init must run first: it creates the controls, the combo content and the print
                // menu items that ListViewAktualisieren and UpdateButtons use.
                init();

                ListViewAktualisieren();
                // The edit group starts read-only; only Bearbeiten and Neu unlock it.
                this.SetEditable(fgbFocusableGroupBoxDaten, false);
                ucProjektTagebuchSuchPanel.SuchfeldFokussieren();
                this.isLoading = false;
            }
        }

        #region Events / Handler

        /// <summary>
        /// Gibt das Suchpanel hierher frei oder lässt es mit dem Formular verschmelzen.
        /// </summary>
        /// <param name="sender">Das Objekt, das das Ereignis aufgerufen hat.</param>
        /// <param name="e">Die generischen Ereignisdaten.</param>
        private void ErweiternSwitch(object sender, EventArgs e)
        {
            // Blocked during loading so the layout is not toggled before the controls are ready.
            if (IsLoading)
                return;

            // Both sizes are read before any change; widened, the panel takes the width of both,
            // for example 389 + 535 = 924.
            Size FormularSize = fgbFocusableGroupBoxDaten.Size;
            Size SearcherSize = ucProjektTagebuchSuchPanel.Size;

            if (!suchpanelErweitert)
            {
                // Anchoring to the right as well lets the widened panel follow the form when it is
                // resized.
                ucProjektTagebuchSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom |
                    AnchorStyles.Left | AnchorStyles.Right;

                fgbFocusableGroupBoxDaten.Visible = false;
                ucProjektTagebuchSuchPanel.Size = new Size(SearcherSize.Width + FormularSize.Width, SearcherSize.Height);
            }
            else
            {
                ucProjektTagebuchSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;

                // Collapsing restores the panel's layout width of 389, which leaves room for the
                // edit group placed at x = 390.
                ucProjektTagebuchSuchPanel.Size = new System.Drawing.Size(389, SearcherSize.Height);
                fgbFocusableGroupBoxDaten.Visible = true;              
            }

            // The flag is flipped only after the layout change, and the panel is told to switch
            // its own view to match.
            suchpanelErweitert = !suchpanelErweitert;
            ucProjektTagebuchSuchPanel.SwitchErweitert();
        }

        /// <summary>
        /// Lädt beim Wechsel der Auswahl in der ListView den gewählten Eintrag.
        /// </summary>
        /// <param name="sender">Das Objekt, das das Ereignis aufgerufen hat.</param>
        /// <param name="e">Die generischen Ereignisdaten.</param>
        private void ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selections made from code while loading are ignored.
            if (isLoading) return;

            // Only one selection change is swallowed: the flag is cleared and focus moves to the
            // description field.
            if (isSave)
            {
                riBeschreibung.Focus();
                isSave = false;
                return;
            }

            // editiermodus is cleared first so that Speicherabfrage takes the base prompt path; if
            // the prompt returns false, the previous mode is restored and the fields stay as they
            // are.
            bool warEditiermodus = editiermodus;
            editiermodus = false;
            if (Speicherabfrage())
            {
                // sender is null only when the handler is called directly rather than by the list.
                if (sender == null) return;

                ListView lv = (ListView)sender;
                // An empty selection, such as the deselection done in Neu, clears the fields
                // instead of loading an entry.
                if (lv.SelectedItems.Count != 0)
                    AktuellenEintragLaden();
                else
                    AktuellenEintragEntladen();

                // After a row change the fields are always read-only again until Bearbeiten is
                // used.
                this.SetEditable(fgbFocusableGroupBoxDaten, false);
            }
            else
                editiermodus = warEditiermodus;

            // Focus returns to the list whether or not the change was accepted.
            ucProjektTagebuchSuchPanel.ActiveListView.Focus();
            UpdateButtons();
        }

        /// <summary>
        /// Wird aufgerufen, wenn im Suchpanel eine Suche erfolgt ist.
        /// </summary>
        /// <param name="sender">Das Objekt, das das Ereignis aufgerufen hat.</param>
        /// <param name="e">Die Ereignisdaten.</param>
        private void ucProjektTagebuchSuchPanel_selektierteSucheErfolgt(object sender, SimpleContentEventArgs e)
        {
            if (isLoading) return;

            // When EventType is true the shown entry may no longer be in the result, so the fields
            // are cleared.
            if (e.EventType)
                AktuellenEintragEntladen();

            UpdateButtons();
        }

        /// <summary>
        /// Zeigt bei einem Rechtsklick das Kontextmenü der ListView an.
        /// </summary>
        /// <param name="sender">Das Objekt, das das Ereignis aufgerufen hat.</param>
        /// <param name="e">Die Mausereignisdaten.</param>
        private void ActiveListView_MouseUp(object sender, MouseEventArgs e)
        {
            if (isLoading) return;

            // sender is cast to FenvitoListView; RegisterListView attaches this handler only to
            // the panel's active list.
            FenvitoListView lv = (FenvitoListView)sender;
            if (e.Button == MouseButtons.Right)
                BeforeShowContextMenu(lv);
        }

        /// <summary>
        /// Zeigt bei Betätigung der Kontextmenütaste das Kontextmenü der ListView an.
        /// </summary>
        /// <param name="sender">Das Objekt, das das Ereignis aufgerufen hat.</param>
        /// <param name="e">Die Tastaturereignisdaten.</param>
        private void ActiveListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (isLoading) return;

            FenvitoListView lv = (FenvitoListView)sender;
            // Keys.Apps is the keyboard's context-menu key, so it opens the same menu as a right
            // click.
            if (e.KeyData == Keys.Apps)
                BeforeShowContextMenu(lv);
        }

        /// <summary>
        /// Öffnet bei einem Doppelklick den gewählten Eintrag zum Bearbeiten oder zeigt das Kontextmenü an.
        /// </summary>
        /// <param name="sender">Das Objekt, das das Ereignis aufgerufen hat.</param>
        /// <param name="e">Die generischen Ereignisdaten.</param>
        private void ActiveListView_DoubleClick(object sender, EventArgs e)
        {
            if (isLoading) return;

            FenvitoListView lv = (FenvitoListView)sender;
            // A double click on empty space opens the context menu; on a row it tries to edit, and
            // Bearbeiten itself checks whether editing is allowed.
            if (lv.SelectedItems.Count == 0)
            {
                BeforeShowContextMenu(lv);
                return;
            }

            Bearbeiten();
        }

        private void miDatensatzDrucken_Click(object sender, EventArgs e)
        {
            if (isLoading) return;
            // The Enabled check also stops clicks while a preview is open, because the print
            // methods disable the items for that time.
            if (!miDatensatzDrucken.Enabled) return;

            DatensatzDrucken();
        }

        private void miTagebuchDrucken_Click(object sender, EventArgs e)
        {
            if (isLoading) return;
            if (!miTagebuchDrucken.Enabled) return;

            TagebuchKomplettDrucken();
        }

        /// <summary>
        /// Markiert das Tagebuch als geändert, sobald im Editiermodus ein Eingabefeld geändert wird.
        /// </summary>
        /// <param name="sender">Das Objekt, das das Ereignis aufgerufen hat.</param>
        /// <param name="e">Die generischen Ereignisdaten.</param>
        private void ContentChanged(object sender, EventArgs e)
        {
            if (isLoading) return;
            // Only edits made in editing mode mark the diary as changed.
            if (!editiermodus) return;

            // UpdateButtons runs only on the first change, so later keystrokes do not re-evaluate
            // the buttons.
            if (!projektTagebuch.Modified)
            {
                projektTagebuch.Modified = true;
                UpdateButtons();
            }
        }

        #endregion Events / Handler

        #region Funktions

        /// <summary>
        /// Aktualisiert die Anzeige der ListView und die Anzeige der Eingabemaske.
        /// </summary>
        private void ListViewAktualisieren()
        {
            // The diary is reloaded from the database first, then both lookups are rebuilt so new
            // types and users appear; the panel needs all three to fill its list.
            projektTagebuch.Load();
            typenListe = ProjektTagebuchEintragTypen();
            userNames = UserNamenAusDB();
            ucProjektTagebuchSuchPanel.ListViewAktualisieren(projektTagebuch, userNames, typenListe);
            UpdateButtons();
        }

        #region DB - Anbindung

        /// <summary>
        /// Holt die Typen, die in der DB angelegt sind für den Tagebucheintrag.
        /// </summary>
        /// <returns>System.Collections.Hashtable</returns>
        private Hashtable ProjektTagebuchEintragTypen()
        {
            // The old table is emptied and dropped before reading, so an empty result leaves the
            // field null.
            if (typenListe != null) typenListe.Clear();
            typenListe = null;

            using (IDataReaderEx Reader = dbConn.getResultReaderEx("Select * from ProjektTagebuchEintragTyp"))
            {
                // Reader.Rows also sizes the Hashtable; with zero rows the method returns null
                // without reading.
                if (Reader.Rows == 0) return null;
                typenListe = new Hashtable(Reader.Rows);

                while (Reader.Read())
                {
                    // Hashtable.Add throws ArgumentException on a repeated key, so each type ID
                    // must occur once in the table.
                    typenListe.Add(Reader.GetNullsafeInt("ProjektTagebuchEintragTypID"), Reader.GetNullsafeString("aTyp"));
                }
            }
            return typenListe;
        }

        /// <summary>
        /// Holt aus allen angelegten Usern die Namen aus der DB und gibt sie in einer Hashtable an den Aufrufer zurück.
        /// </summary>
        /// <returns>Namen der in der DB angelegten User.</returns>
        private Hashtable UserNamenAusDB()
        {
            // Same pattern as the type lookup: clear, drop, refill, or null when the table is
            // empty.
            if (userNames != null) userNames.Clear();
            userNames = null;

            using (IDataReaderEx Reader = dbConn.getResultReaderEx("Select * from User"))
            {
                if (Reader.Rows == 0) return null;
                userNames = new Hashtable(Reader.Rows);

                // The value joins aVName and aName with one space, so "X" and "Y" give "X Y".
                while (Reader.Read())
                    userNames.Add(Reader.GetNullsafeInt("UserID"), Reader.GetNullsafeString("aVName") + ' ' +
                        Reader.GetNullsafeString("aName"));
            }
            return userNames;
        }

        #endregion DB - Anbindung

        /// <summary>
        /// Entfernt die Werte, der Controls im Eingabebereich.
        /// </summary>
        private void AktuellenEintragEntladen()
        {
            // isLoading guards the Clear calls, which raise ContentChanged on the fields.
            isLoading = true;

            aktEintrag = null;

            tbName.Clear();
            riBeschreibung.Clear();
            // A null date empties the picker; EingabePrüfen then refuses to save until a date is
            // set.
            zdtPicker1.FenvitoValue = null;

            isLoading = false;
        }

        /// <summary>
        /// Läd den aktuellen Eintrag und gibt ihn in der Eingabemaske aus.
        /// </summary>
        private void AktuellenEintragLaden()
        {
            // The flag stays raised while the fields are filled, so ContentChanged does not mark
            // the diary as modified.
            isLoading = true;

            if (ucProjektTagebuchSuchPanel.ActiveListView.SelectedItems == null) return;
            // Each list row's Tag holds the entry ID; the first selected row is the one loaded.
            aktEintrag = projektTagebuch.GetTagebuchEintragByID((int)ucProjektTagebuchSuchPanel.ActiveListView.SelectedItems[0].Tag);
            if (aktEintrag == null) return;

            tbName.Text = aktEintrag.Name;
            // The description is stored and restored as RTF, so formatting survives.
            riBeschreibung.Rtf = aktEintrag.Beschreibung;
            // The type text is looked up in typenListe; when the table is null or lacks the ID, a
            // fixed placeholder text is shown instead.
            if (typenListe != null && typenListe.ContainsKey(aktEintrag.TagebuchEintragTypID))
                cobEintragTyp.Text = (string)typenListe[aktEintrag.TagebuchEintragTypID];
            else
                cobEintragTyp.Text = "EintragTyp nicht gefunden";

            zdtPicker1.FenvitoValue = aktEintrag.DateEintrag;

            isLoading = false;
        }

        /// <summary>
        /// Prüft die Eingaben auf Gültigkeit.
        /// </summary>
        /// <returns>True, wenn alles gültig ist.</returns>
        private bool EingabePrüfen()
        {
            // The type is checked by its displayed text only; the name and the description may be
            // empty.
            if (cobEintragTyp.Text == "")
            {
                MessageBox.Show(Sprachtools.Translate("Bitte wählen Sie einen Typ aus."), Sprachtools.Translate("Achtung"));
                cobEintragTyp.Focus();
                return false;
            }
            // The date is required; each failed check shows a message, focuses the field and
            // returns false at once.
            if (zdtPicker1.FenvitoValue == null)
            {
                MessageBox.Show(Sprachtools.Translate("Bitte wählen Sie ein Datum aus."), Sprachtools.Translate("Achtung"));
                zdtPicker1.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Holt einen Hashtable Eintrag anhand seines Wertes.
        /// </summary>
        /// <param name="table">Die Hashtable, die durchsucht werden soll.</param>
        /// <param name="value">Der Wert, der gesucht wird.</param>
        /// <returns>Der Key des gesuchten Wertes.</returns>
        private int getKeyFromHashtable(Hashtable table, string value)
        {
            try
            {
                // The ContainsValue check runs first, so a missing value returns -1 without the
                // loop; the loop then returns the key of the first matching value, for example
                // {1:"A", 2:"B"} and "B" give 2.
                if (table == null || !table.ContainsValue(value))
                    return -1;

                foreach (DictionaryEntry kvp in table)
                    if ((string)kvp.Value == value)
                        return (int)kvp.Key;

                return -1;
            }
            catch
            {
                // Any exception, such as a key that is not an int, also gives -1.
                return -1;
            }
        }

        /// <summary>
        /// Erstellt das Dataset zum Drucken. Ist der Parameter true, so wird ein Komplettdruck abgewickelt, ist er false, so wird die gewählte Zeile gedruckt.
        /// </summary>
        /// <returns>Das erstelle Dataset.</returns>
        private DataSet createDataSet(bool gesamteListe)
        {
            // The diary must hold at least one entry for either kind of print.
            if (projektTagebuch.AnzahlEinträgeNullsafe() == 0)
            {
                MessageBox.Show(Sprachtools.Translate("Keine Tagebucheinträge vorhanden"), Sprachtools.Translate("Achtung"));
                return null;
            }
            // Printing one record needs a loaded entry; the complete print does not.
            if (aktEintrag == null && !gesamteListe)
            {
                MessageBox.Show(Sprachtools.Translate("Kein Tagebucheintrag ausgewählt"), Sprachtools.Translate("Achtung"));
                return null;
            }

            // The table and column names are what the preview form receives in the DataSet.
            DataSet ds = new DataSet("Tagebucheintraege");

            DataTable dt = new DataTable("Eintrag");
            DataColumn dc = dt.Columns.Add("Projekt", typeof(string));
            DataColumn dcIndex = dt.Columns.Add("Index", typeof(string));
            DataColumn dcName = dt.Columns.Add("Name", typeof(string));
            DataColumn dcTyp = dt.Columns.Add("Typ", typeof(string));
            DataColumn dcZeit = dt.Columns.Add("Zeit", typeof(string));
            DataColumn dcUser = dt.Columns.Add("User", typeof(string));
            DataColumn dcInhalt = dt.Columns.Add("Inhalt", typeof(string));

            ds.Tables.Add(dt);

            DataRow row;

            if (gesamteListe)
            {
                // Index counts only rows that pass the filters, so printed numbering runs 1, 2, 3
                // without gaps.
                int Index = 0;
                // The search text is read once and compared case-insensitively through ToLower on
                // both sides.
                string Suchtext = ucProjektTagebuchSuchPanel.tbSuche.Text;
                string Typ;

                foreach (ProjektTagebuchEintrag Eintrag in projektTagebuch.TagebuchEinträge)
                {
                    Typ = "";
                    
                    // The date bounds compare only the day of the entry, so an entry on the "to"
                    // day is kept whatever its time of day; the "from" bound is compared by its
                    // day as well, as in the search panel's list.
                    if (ucProjektTagebuchSuchPanel.zdtpVon.FenvitoValue != null)
                        if (Eintrag.DateEintrag.Date.Date < ucProjektTagebuchSuchPanel.zdtpVon.Value.Date) continue;
                        
                    // The "to" bound compares the entry day with the picker's full value, not its
                    // day.
                    if (ucProjektTagebuchSuchPanel.zdtpBis.FenvitoValue != null)
                        if (Eintrag.DateEintrag.Date.Date > ucProjektTagebuchSuchPanel.zdtpBis.Value) continue;

                    // Four cases follow: no text and "Alle Typen" keeps every entry within the
                    // dates; a specific type requires the entry's type text, read from the
                    // database, to equal the panel's typ; search text requires the entry name to
                    // contain it; both apply when text and a type are set.
                    if (ucProjektTagebuchSuchPanel.tbSuche.Text == "" && ucProjektTagebuchSuchPanel.cobSuchPanelEintragTyp.SelectedItem.ToString() != "Alle Typen")
                    {
                        Typ = dbConn.gettext("SELECT aTyp FROM projekttagebucheintragtyp WHERE ProjektTagebuchEintragTypID=" + Eintrag.TagebuchEintragTypID);
                        if (Typ != ucProjektTagebuchSuchPanel.typ) continue;
                    }
                    else if (ucProjektTagebuchSuchPanel.tbSuche.Text != "" && ucProjektTagebuchSuchPanel.cobSuchPanelEintragTyp.SelectedItem.ToString() != "Alle Typen")
                    {
                        Typ = dbConn.gettext("SELECT aTyp FROM projekttagebucheintragtyp WHERE ProjektTagebuchEintragTypID=" + Eintrag.TagebuchEintragTypID);
                        if (Typ != ucProjektTagebuchSuchPanel.typ) continue;
                        if (!Eintrag.Name.ToLower().Contains(Suchtext.ToLower())) continue;
                    }
                    else if (ucProjektTagebuchSuchPanel.tbSuche.Text != "" && ucProjektTagebuchSuchPanel.cobSuchPanelEintragTyp.SelectedItem.ToString() == "Alle Typen")
                    {
                        if (!Eintrag.Name.ToLower().Contains(Suchtext.ToLower())) continue;
                    }

                    row = dt.NewRow();

                    Index++;
                    // Every printed row repeats the project name in its first column.
                    row[dc] = projekt.Bezeichnung;
                    row[dcIndex] = Index.ToString();
                    row[dcName] = Eintrag.Name;
                    row[dcTyp] = typenListe[Eintrag.TagebuchEintragTypID];
                    // Date and time are joined by one space, both formatted with the current
                    // culture's short patterns.
                    row[dcZeit] = Eintrag.DateEintrag.Date.ToShortDateString() + ' ' + Eintrag.DateEintrag.Date.ToShortTimeString();
                    // userNames is keyed by the boxed int user ID, so the same ID value finds the
                    // stored name.
                    row[dcUser] = userNames[(object)Eintrag.UserID];
                    row[dcInhalt] = Eintrag.Beschreibung;

                    dt.Rows.Add(row);
                }
            }
            else
            {
                // The single-record print makes exactly one row with index "1".
                row = dt.NewRow();
                row[dc] = projekt.Bezeichnung;
                row[dcIndex] = "1";
                row[dcName] = aktEintrag.Name;
                row[dcTyp] = typenListe[aktEintrag.TagebuchEintragTypID];
                row[dcZeit] = aktEintrag.DateEintrag.Date.ToShortDateString() + ' ' + aktEintrag.DateEintrag.Date.ToShortTimeString();
                row[dcUser] = userNames[(object)aktEintrag.UserID];
                row[dcInhalt] = aktEintrag.Beschreibung;

                dt.Rows.Add(row);
            }

            return ds;
        }

        /// <summary>
        /// Registriert die Ereignisbehandler.
        /// </summary>
        private void HandlerRegistrieren()
        {
            // Handlers go only to the list that is active at init.
            RegisterListView(ucProjektTagebuchSuchPanel.ActiveListView);
            ucProjektTagebuchSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
            ucProjektTagebuchSuchPanel.selektierteSucheErfolgt += new EventHandler<SimpleContentEventArgs>(ucProjektTagebuchSuchPanel_selektierteSucheErfolgt);

            miDatensatzDrucken.Click += new EventHandler(miDatensatzDrucken_Click);
            miTagebuchDrucken.Click += new EventHandler(miTagebuchDrucken_Click);

            // The expand button is found by control names inside the panel; if either name is not
            // found, the indexer returns null and the following access throws.
            ucProjektTagebuchSuchPanel.Controls["fgbSuche"].Controls["zbErweitern"].Click += new EventHandler(ErweiternSwitch);
        }

        /// <summary>
        /// Registriert die ContentChanged Ereignisbehandler.
        /// </summary>
        private void HandlerContentChangedRegistrieren()
        {
            // Attached when editing starts (Neu, Bearbeiten) and removed by Speicherabfrage when
            // leaving an unmodified entry.
            tbName.ContentChanged += new EventHandler(ContentChanged);
            ((FenvitoComboBox)cobEintragTyp).ContentChanged += new EventHandler(ContentChanged);
            zdtPicker1.ContentChanged += new EventHandler(ContentChanged);
            riBeschreibung.ContentChanged += new EventHandler(ContentChanged);
        }

        /// <summary>
        /// Entfernt die ContentChanged Ereignisbehandler.
        /// </summary>
        private void HandlerContentChangedEntfernen()
        {
            // Removing with a new delegate removes an equal one; calling this before registering
            // keeps the handler from being attached twice.
            tbName.ContentChanged -= new EventHandler(ContentChanged);
            ((FenvitoComboBox)cobEintragTyp).ContentChanged -= new EventHandler(ContentChanged);
            zdtPicker1.ContentChanged -= new EventHandler(ContentChanged);
            riBeschreibung.ContentChanged -= new EventHandler(ContentChanged);
        }

        #endregion Funktions

        #region Überschriebene Funktionen

        protected override void MaskenLaden()
        {
            // Die Elemente der Masken werden in der Funktion ListViewAktualisieren()
            // geladen.
        }

        /// <summary>
        /// Edit needs a loaded entry, no editing mode and no pending change; Save needs a change
        /// while editing; Discard also allows a new, unchanged entry; Delete and single-record
        /// print need only a loaded entry.
        /// </summary>
        protected override void UpdateButtons()
        {
            buNeu.Enabled = true;
            buBearbeiten.Enabled = !editiermodus && !projektTagebuch.Modified && aktEintrag != null;
            buSpeichern.Enabled = projektTagebuch.Modified && editiermodus;
            buVerwerfen.Enabled = (projektTagebuch.Modified || projektTagebuch.IsNew) && editiermodus;
            buLöschen.Enabled = aktEintrag != null;
            buDrucken.Enabled = true;
            miTagebuchDrucken.Enabled = true;
            miDatensatzDrucken.Enabled = aktEintrag != null;
        }

        protected override void Neu()
        {
            // The check also covers the key shortcut, which calls Neu directly.
            if (!buNeu.Enabled) return;

            if (Speicherabfrage())
            {
                if (editiermodus)
                    this.SetEditable(fgbFocusableGroupBoxDaten, false);

                AktuellenEintragEntladen();
                // Deselecting fires SelectedIndexChanged, which with an empty selection clears the
                // fields.
                if (ucProjektTagebuchSuchPanel.ActiveListView.FocusedItem != null)
                    ucProjektTagebuchSuchPanel.ActiveListView.FocusedItem.Selected = false;

                // The date defaults to the database's current time.
                zdtPicker1.FenvitoValue = (FenvitoDate)dbConn.GetDateTime();

                HandlerContentChangedEntfernen();
                HandlerContentChangedRegistrieren();

                // If the combo has types but none is selected, the first in sorted order is used.
                if (cobEintragTyp.Items.Count != 0)
                {
                    if (cobEintragTyp.SelectedIndex == -1)
                        cobEintragTyp.SelectedIndex = 0;
                }
                else
                {
                    // With no types in the database, a default type is inserted with ID 1. The
                    // combo is then reloaded so that index 0 holds the new type.
                    this.dbConn.InsertValues("projekttagebucheintragtyp", new Parameter("ProjektTagebuchEintragTypID", 1), new Parameter("aTyp", "Standardeintrag"));
                    InitCombo();
                    cobEintragTyp.SelectedIndex = 0;
                }

                // The new entry is saved at once with the current field values, so it gets an ID
                // and a list row before the user types anything.
                projektTagebuch.AddEintragToTagebuch(tbName.Text, riBeschreibung.Rtf, zdtPicker1.FenvitoValue, cobEintragTyp.GetSelectedValueDBKey());
                projektTagebuch.Save();
                ListViewAktualisieren();

                // A pending isSave from an earlier save is dropped so it cannot swallow the next
                // selection.
                if (isSave) { isSave = false; }

                // The last row of the refreshed list is selected and loaded as the new entry.
                ucProjektTagebuchSuchPanel.ActiveListView.Items[ucProjektTagebuchSuchPanel.ActiveListView.Items.Count - 1].Selected = true;

                // IsNew marks the entry as saved only as a placeholder, so Verwerfen deletes it
                // and the Discard button is enabled.
                projektTagebuch.IsNew = true;
                AktuellenEintragLaden();
                
                Editiermodus(true);
                ((TextBox)tbName).Focus();
            }
            UpdateButtons();
        }

        protected override void Neuladen()
        {
            // Raised so the refresh does not fire selection handlers.
            isLoading = true;

            if (ucProjektTagebuchSuchPanel.ActiveListView == null) return;
            // The list is reloaded only if the save prompt allows leaving the current state.
            if (Speicherabfrage())
            {
                ListViewAktualisieren();
            }

            isLoading = false;
        }

        protected override void Bearbeiten()
        {
            // Both the button state and a loaded entry are required, also when called by a key or
            // a double click.
            if (!buBearbeiten.Enabled || aktEintrag == null) return;

            if (Speicherabfrage())
            {
                // The fields are unlocked and the content handlers attached only if the prompt
                // lets the current state go.
                this.SetEditable(fgbFocusableGroupBoxDaten, true);
                editiermodus = true;

                HandlerContentChangedEntfernen();
                HandlerContentChangedRegistrieren();
            }
            // Editing needs the edit group visible, so a widened search panel is collapsed first.
            if (suchpanelErweitert)
                ErweiternSwitch(this, new EventArgs());

            ((TextBox)tbName).Focus();
            UpdateButtons();
        }

        protected override void Verwerfen()
        {
            // Raised so the fields can be reset without marking the diary as modified.
            isLoading = true;
            
            // A new entry already exists in the database, so discarding deletes it; afterwards the
            // last remaining row, if any, is selected and loaded.
            if (projektTagebuch.IsNew)
            {
                try
                {
                    if (projektTagebuch.DeleteTagebuchEintragByID(aktEintrag.ProjektTagebuchEintragID))
                    {
                        ListViewAktualisieren();

                        this.SetEditable(fgbFocusableGroupBoxDaten, false);

                        AktuellenEintragEntladen();

                        if (ucProjektTagebuchSuchPanel.ActiveListView.Items.Count > 0)
                        {
                            ucProjektTagebuchSuchPanel.ActiveListView.Items[ucProjektTagebuchSuchPanel.ActiveListView.Items.Count - 1].Selected = true;
                            AktuellenEintragLaden();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                // For an existing entry the fields are refilled from the reloaded database state,
                // and its row is found again by the ID held in its Tag.
                this.SetEditable(fgbFocusableGroupBoxDaten, false);

                ListViewAktualisieren();
                ucProjektTagebuchSuchPanel.ActiveListView.FindByTag(aktEintrag.ProjektTagebuchEintragID).Selected = true;
                AktuellenEintragLaden();
            }
            
            // Both flags are cleared in either branch, so the form leaves editing mode with no
            // pending change.
            projektTagebuch.Modified = false;
            editiermodus = false;

            isLoading = false;
        }

        protected override bool Speicherabfrage()
        {
            // Outside editing mode the base class decides whether to prompt.
            if (!editiermodus)
                return base.Speicherabfrage();
            // An unmodified entry needs no prompt; its content handlers are removed so later
            // changes made from code do not mark it as modified.
            if (!projektTagebuch.Modified)
            {
                HandlerContentChangedEntfernen();
                return true;
            }
            
            return base.Speicherabfrage();
        }

        protected override bool Speichern()
        {
            // The button state also gates the save key.
            if (!buSpeichern.Enabled) return false;
            if (EingabePrüfen())
            {
                try
                {
                    // With no loaded entry the values are added as a new entry; otherwise the
                    // loaded entry is updated by its ID.
                    if (aktEintrag == null)
                        projektTagebuch.AddEintragToTagebuch(tbName.Text, riBeschreibung.Rtf, zdtPicker1.FenvitoValue, cobEintragTyp.GetSelectedValueDBKey());

                    else
                        projektTagebuch.UpdateTagebuchEintragByID(aktEintrag.ProjektTagebuchEintragID, tbName.Text, riBeschreibung.Rtf, zdtPicker1.FenvitoValue, cobEintragTyp.GetSelectedValueDBKey());

                    projektTagebuch.Save();
                    // Set before the refresh so the reselection below is swallowed by
                    // ListView_SelectedIndexChanged.
                    isSave = true;
                    ListViewAktualisieren();

                    // After the refresh the saved entry's row is found by its ID and selected
                    // again.
                    if (aktEintrag != null)
                        ucProjektTagebuchSuchPanel.ActiveListView.FindByTag(aktEintrag.ProjektTagebuchEintragID).Selected = true;

                    this.SetEditable(gbInhalt, true);

                    // A freshly added entry is taken as the last row of the list and loaded.
                    if (aktEintrag == null)
                    {
                        ucProjektTagebuchSuchPanel.ActiveListView.Items[ucProjektTagebuchSuchPanel.ActiveListView.Items.Count - 1].Selected = true;
                        AktuellenEintragLaden();
                    }

                    // Clearing IsNew makes the entry a normal one, so a later discard no longer
                    // deletes it.
                    projektTagebuch.IsNew = false;
                    projektTagebuch.Modified = false;

                    return true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return false;
                }
            }
            // Reached only when validation fails; the form stays in editing mode with the entered
            // values.
            UpdateButtons();
            return false;
        }

        protected override void Löschen()
        {
            if (aktEintrag == null || !buLöschen.Enabled) return;

            // The row index is taken before the list is rebuilt; deleting row 3 selects row 2
            // afterwards, and deleting row 0 selects the new row 0.
            int selectedIndex = ucProjektTagebuchSuchPanel.ActiveListView.SelectedItems[0].Index;

            DialogResult res = MessageBox.Show(Sprachtools.Translate("Möchten sie den gewählten Eintrag wirklich löschen?"),
                Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Any answer other than No goes on to the delete.
            if (res == DialogResult.No) return;

            try
            {
                // The ID comes from the selected row's Tag; the fields and the list are refreshed
                // only when the diary reports success.
                if (projektTagebuch.DeleteTagebuchEintragByID((int)ucProjektTagebuchSuchPanel.ActiveListView.SelectedItems[0].Tag))
                {
                    AktuellenEintragEntladen();
                    ListViewAktualisieren();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // The neighbouring row is selected only if the list still has rows; otherwise the
            // fields stay empty.
            if (ucProjektTagebuchSuchPanel.ActiveListView.Items.Count > 0)
            {
                if (selectedIndex > 0)
                    ucProjektTagebuchSuchPanel.ActiveListView.Items[selectedIndex - 1].Selected = true;
                else
                    ucProjektTagebuchSuchPanel.ActiveListView.Items[0].Selected = true;

                AktuellenEintragLaden();
            }

            UpdateButtons();
        }

        protected override void Drucken()
        {
            // With a loaded entry only that record is printed; otherwise the whole filtered diary
            // is.
            if (aktEintrag != null)
                DatensatzDrucken();
            else
                TagebuchKomplettDrucken();
        }

        private void TagebuchKomplettDrucken()
        {
            if (!miTagebuchDrucken.Enabled) return;

            try
            {
                // All print entries are disabled while the preview is open; the finally block
                // restores them through UpdateButtons, also on an early return or an exception.
                buDrucken.Enabled = miTagebuchDrucken.Enabled = miDatensatzDrucken.Enabled = false;

                DataSet ds = createDataSet(true);
                // createDataSet has already shown a message when it returns null.
                if (ds == null) return;

                using (PreviewForm frmPreview = new PreviewForm(User.Current, 14, 2, 1, 0, true, ds))
                    frmPreview.ShowDialog(this);
            }
            finally
            {
                UpdateButtons();
            }
        }

        private void DatensatzDrucken()
        {
            if (!miDatensatzDrucken.Enabled) return;

            try
            {
                buDrucken.Enabled = miTagebuchDrucken.Enabled = miDatensatzDrucken.Enabled = false;

                DataSet ds = createDataSet(false);
                // Same guard as the complete print: a null set means a message was shown and
                // nothing is printed.
                if (ds == null) return;

                using (PreviewForm frmPreview = new PreviewForm(User.Current, 14, 2, 1, 0, true, ds))
                    frmPreview.ShowDialog(this);
            }
            finally
            {
                UpdateButtons();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // No shortcut is handled while loading.
            if (isLoading)
                return false;

            // These shortcuts apply in both modes and are checked first.
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.AppNew))
            {
                Neu();
                return true;
            }
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.AppClose))
            {
                // A pending change while editing goes to the discard prompt instead of closing.
                if (editiermodus && aktEintrag != null && projektTagebuch.Modified)
                {
                    Verwerfenabfrage();
                    return true;
                }
                Close();
                return false;
            }
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.ListviewChange))
            {
                ucProjektTagebuchSuchPanel.Listenwechsel();
                return true;
            }
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.AppRefresh))
            {
                Neuladen();
                return true;
            }
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.AppPrint))
            {
                Drucken();
                return true;
            }

            // In editing mode only the save key is handled here; every other key goes to the base
            // class.
            if (editiermodus)
            {
                // Editiermodus
                if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.AppSave))
                {
                    Speichern();
                    return true;
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }

            if (!editiermodus)
            {
                //kein Editiermodus
                if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.AppEdit) || keyData == Keys.Enter)
                {
                    Bearbeiten();
                    return true;
                }
                if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.AppDelete))
                {
                    // Delete removes an entry only while the diary list has focus; otherwise false
                    // lets the key go on to the focused control.
                    if (ucProjektTagebuchSuchPanel.TagebuchListView != null && ucProjektTagebuchSuchPanel.TagebuchListView.Focused)
                    {
                        Löschen();
                        return true;
                    }
                    return false;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Registriert die Behandler für die ListView.
        /// </summary>
        /// <param name="lv">ListView, deren Ereignisbehandler registriert werden sollen.</param>
        private void RegisterListView(ListView lv)
        {
            lv.MouseUp += new MouseEventHandler(ActiveListView_MouseUp);
            lv.DoubleClick += new EventHandler(ActiveListView_DoubleClick);
            lv.KeyDown += new KeyEventHandler(ActiveListView_KeyDown);
        }

        #endregion Überschriebene Funktionen

        #region Eigenschaften

        private bool IsLoading
        {
            get { return isLoading; }
            set { isLoading = value; }
        }

        /// <summary>
        /// Gives the base class the diary object as its record.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return projektTagebuch; }
        }

        #endregion Eigenschaften

        #region Designer

        /// <summary>
        /// Initialisiert die ProjektTagebuchFormularklasse.
        /// </summary>
        private void init()
        {
            // Order matters: the controls exist first, InitButtons creates the print menu items
            // that HandlerRegistrieren attaches to, and handlers are registered last.
            InitializeComponent();
            InitFenvitoBaseClass(ucProjektTagebuchSuchPanel, null, false);
            InitCombo();
            InitButtons();
            HandlerRegistrieren();
            riBeschreibung.TabStop = true;
        }

        /// <summary>
        /// Initialisiert die ProjektTagebucheintragComboBox.
        /// </summary>
        private void InitCombo()
        {
            // The combo is filled from the type table with ID as key and aTyp as text, so
            // GetSelectedValueDBKey returns the type ID for saving.
            cobEintragTyp.SetContent("Typ des TagebuchEintrags", dbConn, "ProjektTagebuchEintragTyp", "ProjektTagebuchEintragTypID", "aTyp");
            cobEintragTyp.Sorted = true;
        }

        /// <summary>
        /// Initialisiert die ProjektTagebucheintragbuttons.
        /// </summary>
        private void InitButtons()
        {
            buHilfe.Visible = true;
            buKopieren.Visible = false;

            buRefresh.Visible = true;
            buRefresh.Visible = false;

            // The print button gets a drop-down menu built here, with one item for the current
            // record and one for the whole diary.
            this.menuDrucken = new ContextMenu();
            this.miDatensatzDrucken = new MenuItem("akuellen Datensatz drucken");
            this.miTagebuchDrucken = new MenuItem("gesamtes Tagebuch drucken");
            this.menuDrucken.MenuItems.Add(miDatensatzDrucken);
            this.menuDrucken.MenuItems.Add(miTagebuchDrucken);

            buDrucken.DropDownMenu = this.menuDrucken;
            buDrucken.Style = ToolBarButtonStyle.DropDownButton;

            // Both items end up enabled at the end of this method; UpdateButtons then sets them by
            // state.
            miDatensatzDrucken.Enabled = false;
            miTagebuchDrucken.Enabled = false;

            miTagebuchDrucken.Visible = true;
            miDatensatzDrucken.Visible = true;
            buDrucken.Visible = true;

            buDrucken.Enabled = true;
            miTagebuchDrucken.Enabled = true;
            miDatensatzDrucken.Enabled = true;
        }

        /// <summary>
        /// Builds the controls and places the edit group at x = 390, next to the 389-wide search
        /// panel; both fill the area under the toolbar.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProjektTagebuchFormular));
            fgbFocusableGroupBoxDaten = new FocusableGroupBox();
            lbDate = new FenvitoLabel();
            zdtPicker1 = new FenvitoDateTimePicker();
            lbEintragTyp = new FenvitoLabel();
            cobEintragTyp = new EditableComboBox();
            laName = new FenvitoLabel();
            tbName = new FenvitoTextBox();
            riBeschreibung = new FenvitoRichTextBox();
            gbInhalt = new GroupBox();
            ucProjektTagebuchSuchPanel = new ProjektTagebuchSuchPanel();
            fgbFocusableGroupBoxDaten.SuspendLayout();
            SuspendLayout();
            // 
            // imageList
            // 
            imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.Images.SetKeyName(0, "");
            imageList.Images.SetKeyName(1, "");
            imageList.Images.SetKeyName(2, "");
            imageList.Images.SetKeyName(3, "");
            imageList.Images.SetKeyName(4, "");
            imageList.Images.SetKeyName(5, "");
            imageList.Images.SetKeyName(6, "");
            imageList.Images.SetKeyName(7, "");
            imageList.Images.SetKeyName(8, "");
            imageList.Images.SetKeyName(9, "");
            imageList.Images.SetKeyName(10, "");
            imageList.Images.SetKeyName(11, "");
            imageList.Images.SetKeyName(12, "");
            imageList.Images.SetKeyName(13, "");
            imageList.Images.SetKeyName(14, "");
            imageList.Images.SetKeyName(15, "");
            imageList.Images.SetKeyName(16, "");
            imageList.Images.SetKeyName(17, "");
            imageList.Images.SetKeyName(18, "");
            imageList.Images.SetKeyName(19, "");
            imageList.Images.SetKeyName(20, "");
            // 
            // toolBar
            // 
            toolBar.Size = new System.Drawing.Size(928, 42);
            toolBar.TabIndex = 45;
            toolBar.TabStop = true;
            // 
            // buAbbrechen
            // 
            buAbbrechen.Location = new System.Drawing.Point(195, 385);
            buAbbrechen.Visible = false;
            // 
            // buOK
            // 
            buOK.Location = new System.Drawing.Point(120, 385);
            buOK.Visible = false;
            // 
            // buErweitern
            // 
            buErweitern.Location = new System.Drawing.Point(270, 385);
            buErweitern.Visible = false;
            // 
            // fgbFocusableGroupBoxDaten
            // 
            fgbFocusableGroupBoxDaten.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            fgbFocusableGroupBoxDaten.Controls.Add(lbDate);
            fgbFocusableGroupBoxDaten.Controls.Add(zdtPicker1);
            fgbFocusableGroupBoxDaten.Controls.Add(lbEintragTyp);
            fgbFocusableGroupBoxDaten.Controls.Add(cobEintragTyp);
            fgbFocusableGroupBoxDaten.Controls.Add(laName);
            fgbFocusableGroupBoxDaten.Controls.Add(tbName);
            fgbFocusableGroupBoxDaten.Controls.Add(riBeschreibung);
            fgbFocusableGroupBoxDaten.Controls.Add(gbInhalt);
            fgbFocusableGroupBoxDaten.Location = new System.Drawing.Point(390, 45);
            fgbFocusableGroupBoxDaten.Name = "fgbFocusableGroupBoxDaten";
            fgbFocusableGroupBoxDaten.Size = new System.Drawing.Size(535, 503);
            fgbFocusableGroupBoxDaten.TabIndex = 47;
            fgbFocusableGroupBoxDaten.TabStop = false;
            fgbFocusableGroupBoxDaten.Text = "Daten des Eintrags";
            // 
            // lbDate
            // 
            lbDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lbDate.AutoSize = true;
            lbDate.Location = new System.Drawing.Point(320, 53);
            lbDate.Name = "lbDate";
            lbDate.Size = new System.Drawing.Size(67, 15);
            lbDate.TabIndex = 6;
            lbDate.Text = "Datum/Zeit";
            lbDate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zdtPicker1
            // 
            zdtPicker1.Algorithmus = 1;
            zdtPicker1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            zdtPicker1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            zdtPicker1.LeftAllign = false;
            zdtPicker1.Location = new System.Drawing.Point(390, 50);
            zdtPicker1.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
            zdtPicker1.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            zdtPicker1.Name = "zdtPicker1";
            zdtPicker1.Protected = false;
            zdtPicker1.Size = new System.Drawing.Size(135, 20);
            zdtPicker1.TabIndex = 3;
            zdtPicker1.TopAllign = false;
            // 
            // lbEintragTyp
            // 
            lbEintragTyp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lbEintragTyp.AutoSize = true;
            lbEintragTyp.Location = new System.Drawing.Point(320, 25);
            lbEintragTyp.Name = "lbEintragTyp";
            lbEintragTyp.Size = new System.Drawing.Size(26, 15);
            lbEintragTyp.TabIndex = 4;
            lbEintragTyp.Text = "Typ";
            lbEintragTyp.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cobEintragTyp
            // 
            cobEintragTyp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cobEintragTyp.FormattingEnabled = true;
            cobEintragTyp.IsReadOnly = false;
            cobEintragTyp.Location = new System.Drawing.Point(355, 20);
            cobEintragTyp.Name = "cobEintragTyp";
            cobEintragTyp.Size = new System.Drawing.Size(171, 23);
            cobEintragTyp.Sorted = true;
            cobEintragTyp.TabIndex = 2;
            // 
            // laName
            // 
            laName.AutoSize = true;
            laName.Location = new System.Drawing.Point(10, 25);
            laName.Name = "laName";
            laName.Size = new System.Drawing.Size(42, 15);
            laName.TabIndex = 2;
            laName.Text = "Betreff";
            laName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbName
            // 
            tbName.Location = new System.Drawing.Point(55, 20);
            tbName.Name = "tbName";
            tbName.Size = new System.Drawing.Size(260, 21);
            tbName.TabIndex = 1;
            // 
            // riBeschreibung
            // 
            riBeschreibung.AcceptsTab = true;
            riBeschreibung.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            riBeschreibung.HideSelection = false;
            riBeschreibung.Location = new System.Drawing.Point(10, 85);
            riBeschreibung.Name = "riBeschreibung";
            riBeschreibung.Protected = false;
            riBeschreibung.Size = new System.Drawing.Size(515, 408);
            riBeschreibung.TabIndex = 4;
            riBeschreibung.Text = "";
            // 
            // gbInhalt
            // 
            gbInhalt.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gbInhalt.Location = new System.Drawing.Point(5, 70);
            gbInhalt.Name = "gbInhalt";
            gbInhalt.Size = new System.Drawing.Size(525, 428);
            gbInhalt.TabIndex = 48;
            gbInhalt.TabStop = false;
            gbInhalt.Text = "Inhalt des Eintrags";
            // 
            // ucProjektTagebuchSuchPanel
            // 
            ucProjektTagebuchSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            ucProjektTagebuchSuchPanel.AutomatischeSuche = false;
            ucProjektTagebuchSuchPanel.Location = new System.Drawing.Point(0, 45);
            ucProjektTagebuchSuchPanel.Name = "ucProjektTagebuchSuchPanel";
            ucProjektTagebuchSuchPanel.ProtectedSperre = true;
            ucProjektTagebuchSuchPanel.Size = new System.Drawing.Size(389, 503);
            ucProjektTagebuchSuchPanel.SucheBeimStart = true;
            ucProjektTagebuchSuchPanel.TabIndex = 46;
            // 
            // ProjektTagebuchFormular
            // 
            ClientSize = new System.Drawing.Size(928, 549);
            Controls.Add(fgbFocusableGroupBoxDaten);
            Controls.Add(ucProjektTagebuchSuchPanel);
            Name = "ProjektTagebuchFormular";
            Controls.SetChildIndex(buErweitern, 0);
            Controls.SetChildIndex(buAbbrechen, 0);
            Controls.SetChildIndex(buOK, 0);
            Controls.SetChildIndex(ucProjektTagebuchSuchPanel, 0);
            Controls.SetChildIndex(fgbFocusableGroupBoxDaten, 0);
            Controls.SetChildIndex(toolBar, 0);
            fgbFocusableGroupBoxDaten.ResumeLayout(false);
            fgbFocusableGroupBoxDaten.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Designer
    }
}
