/*
 * Shows delivery call-off lines from an IVDAreader and lets the user pick the customer they belong
 * to, link each customer material number to an article (or create one), choose which record groups
 * are imported, and link plant and unloading-point codes to contacts. Initialize must run before
 * the dialog is shown: it stores the reader, loads the lines in reader order, tries the customer
 * the reader found and fills the three lists. Choosing a customer loads article data through the
 * reader, shows the article and address tabs and rebuilds every list. After each change the
 * reader's Meldungen is called again; its text fills the message box and its boolean result
 * enables or disables OK. The handlers share kundenID, seite, abrufdaten and the isLoading guard.
 * The assignment rows carry their record groups in the first subitem's Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Base;
using Fenvito.Data;
using ArtikelModul;
using GeschäftspartnerModul;
using LieferantenModul;
using WindowsControlLibrary;

using Fenvito.Globalization;
 
namespace VDA
{
    /// <summary>
    /// Implements IVDA4905dialog. The interface's ShowDialog is passed straight to the base form.
    /// </summary>
    public class VDA4905dialog : FenvitoDialog, IVDA4905dialog
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private KundenModul.KundenPicker ucKunde;
        private WindowsControlLibrary.FenvitoListView lvDaten;
        private System.Windows.Forms.ImageList imageList123;
        private System.Windows.Forms.Label labelSeitenzahl;
        private WindowsControlLibrary.FenvitoButton buVor;
        private WindowsControlLibrary.FenvitoButton buZurück;
        private WindowsControlLibrary.FenvitoTextBox tbMeldungen;
        private System.Windows.Forms.Label label4;
        private WindowsControlLibrary.FenvitoTextBox tbÜnummer;
        private WindowsControlLibrary.FenvitoTabControl tabControl;
        private System.Windows.Forms.TabPage tabAbruf;
        private System.Windows.Forms.TabPage tabArtikel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ColumnHeader chMatNr;
        private System.Windows.Forms.ColumnHeader chAuftrNr;
        private System.Windows.Forms.ColumnHeader chArtNr;
        private System.Windows.Forms.ColumnHeader chArtBez;
        private System.Windows.Forms.ColumnHeader chCode;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chTermin;
        private WindowsControlLibrary.FenvitoListView lvZuordnungen;
        private System.Windows.Forms.ColumnHeader ch2MatNr;
        private System.Windows.Forms.ColumnHeader ch2ArtNr;
        private System.Windows.Forms.ColumnHeader ch2ArtBez;
        private System.Windows.Forms.ColumnHeader ch2Text;
        private System.Windows.Forms.Label label5;
        private WindowsControlLibrary.FenvitoTextBox tbMatNr;
        private WindowsControlLibrary.FenvitoTextBox tbText;
        private ArtikelModul.ArtikelPicker ucArtikel;
        private WindowsControlLibrary.FenvitoCheckBox cbInclude;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Designer container that owns components such as the image list; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Sets the state the dialog has before it gets a reader. InitializeComponent must come
        /// first, because the lines after it remove tabs and set properties on controls it creates.
        /// </summary>
        public VDA4905dialog()
        {
            InitializeComponent();            
            // The article and address tabs stay hidden until a valid customer is chosen.
            tabControl.Controls.Remove(tabArtikel);
            tabControl.Controls.Remove(tabAnsprechpartner);
            // Sorting is done through HeaderClicked and the reader, not by the list itself.
            lvDaten.SortierreihenfolgeAusDB = false;
            // Until a customer is accepted, the message box shows the selection prompt instead of
            // reader messages, and OK stays disabled.
            tbMeldungen.Text = KundeAuswählenText;
            base.OkButton.Enabled = false;
            // The wider text box gives the article picker room for long article numbers on the
            // article tab.
            ucArtikel.TextBoxWidth = 255;
            base.MaximizeBox = true;
            ucAnsprechpartner.GeschäftspartnerFormularButtonEnabled = true;
        }
        /// <summary>
        /// Translated again on every read. The same prompt is set in the constructor, in Initialize
        /// when no customer loads, and in ucKunde_AuswahlGeändert when the customer is cleared.
        /// </summary>
        string KundeAuswählenText
        {
            get { return Sprachtools.Translate("Bitte wählen Sie einen Kunden aus, dem die Lieferabrufe zugeordnet werden."); }
        }

        private System.Windows.Forms.Label labelPositionen;
        /// <summary>
        /// Sets vdaReader, which lvDaten_HeaderClicked checks for null. isLoading stays true
        /// through the whole load, so check and header events raised while the lists fill are
        /// ignored.
        /// </summary>
        public void Initialize(IVDAreader vdaReader)
        {
            // Together with SortierreihenfolgeAusDB in the constructor, this leaves the order of
            // lvDaten to abrufdaten, which lvDaten_HeaderClicked reorders.
            lvDaten.SortOnHeaderClick = false;
            isLoading = true;
            this.vdaReader = vdaReader;
            // Lines start in reader order. Later sorts reorder this list in place of the old one.
            abrufdaten = vdaReader.Unsortiert();            
            // The label counts all lines from the reader, not only the 100 or fewer on the current
            // page.
            labelPositionen.Text = Sprachtools.Translate("{0} Positionen", abrufdaten.Count.ToString());
            
            kundenID = vdaReader.FindeGPbyNummer();
            // Only numbers above 1 are tried as an existing customer.
            if (kundenID > 1)
            {
                try
                {
                    // kundenID is cleared before the customer is set so that
                    // ucKunde_AuswahlGeändert, if the picker raises it, sees a change and loads
                    // the article data instead of returning early. If the constructor throws,
                    // kundenID stays 0.
                    int gpID = kundenID;
                    kundenID = 0;
                    ucKunde.Kunde = new KundenModul.Kunden(gpID);                    
                }
                catch
                {
                    kundenID = 0;
                    ucKunde.Kunde = null;
                    base.OkButton.Enabled = false;
                    tbMeldungen.Text = KundeAuswählenText;
                }
            }
            // No customer was found or it could not be loaded, so the dialog starts without a
            // customer and the OK button stays off.
            if (ucKunde.Kunde == null)
            {
                kundenID = 0;
            }

            // The transmission number and date come from the reader and are shown only in
            // read-only boxes.
            tbÜnummer.Text = vdaReader.ÜbertragungsnummerNeu.ToString();
            tbÜdatum.Text = vdaReader.ÜbertragungsdatumNeu.ToShortDateString();
            
            // InitLvZuordnungen and InitLvAnsp clear their list and return when kundenID is 0, so
            // without a customer only the call-off list has rows.
            InitLvDaten();
            InitLvZuordnungen();
            InitLvAnsp();

            // Cleared only after every list is built. From here on, row checks, the include box
            // and header clicks take effect.
            isLoading = false;
            // The file name is appended only for VDA4905 readers.
            if (vdaReader is VDA4905)
            {
                // The cast is safe because of the type test above. Other reader types keep the
                // plain title.
                this.Text = this.Text + " - " + ((VDA4905)vdaReader).filename;
            }
        }

        /// <summary>
        /// Rebuilds lvDaten from abrufdaten for the current seite and sets the four paging buttons
        /// and the page label. Paging, sorting, import switches, article assignment and customer
        /// changes all call it again, so it must show the current flags and articles of the
        /// records.
        /// </summary>
        private void InitLvDaten()
        {
            // Pages hold 100 lines each, rounded up, with at least one page even when there are no
            // lines: 250 lines give (250 + 99) / 100 = 3 pages, and 0 lines give 1.
            int Seitenanzahl = Math.Max(1, (abrufdaten.Count + 99) / 100);
            // Clamps the page after paging, sorting or reloading, so a page number past the end
            // lands on the last page and anything below 1 lands on page 1.
            seite = Math.Max(1, Math.Min(Seitenanzahl, seite));
            buZurück.Enabled = seite > 1;
            // Remembers whether forward was enabled before this rebuild, so the focus move below
            // happens only when the button is switched off now.
            bool VORbutton = buVor.Enabled;
            buVor.Enabled = seite < Seitenanzahl;
            // The forward button may have had focus and has just become disabled, so focus moves
            // to the back button.
            if (VORbutton && (!buVor.Enabled)) buZurück.Focus();
            lvDaten.Items.Clear();
            labelSeitenzahl.Text = Sprachtools.Translate("Seite {0} von {1}", seite, Seitenanzahl);
            // The jump buttons follow the step buttons: first page is available when back is, last
            // page when forward is.
            buGanzVor.Enabled = buVor.Enabled;
            buGanzZurück.Enabled = buZurück.Enabled;
            ListViewItem lvi;
            IVDA4905Ordnungssatz vda4905 = null;
            string einheitOrt = "";
            // Fills only the current page, e.g. page 3 of 250 lines shows positions 200 to 249.
            for (int pos = (seite - 1) * 100; pos < abrufdaten.Count && pos < seite * 100; pos++)
            {
                // One empty string per column, so every SubItems slot exists. Each slot is then
                // addressed by its header's Index, which follows the order the columns were added
                // to the list, not their on-screen order.
                lvi = new ListViewItem(new string[this.lvDaten.Columns.Count]);
                vda4905 = abrufdaten[pos].Satz;
                // The unit text comes from the base article's sales unit with a leading space, so
                // quantity 120 with a unit name shows as "120" followed by that name. Lines
                // without an article show the bare quantity.
                einheitOrt = vda4905.Artikel == null ? "" : (" " + vda4905.Artikel.BasisArtikel.VKEinheit);
                lvi.SubItems[chMatNr.Index].Text = vda4905.MatNr;
                lvi.SubItems[chAuftrNr.Index].Text = vda4905.AuftrNr.ToString();
                lvi.SubItems[chArtNr.Index].Text = vda4905.Artikel == null ? "" : vda4905.Artikel.Artikelnummer;
                lvi.SubItems[chArtBez.Index].Text = vda4905.Artikel == null ? "" : vda4905.Artikel.Bezeichnung;
                // Plant and unloading point share one column, joined by " - ", the same order
                // lvDaten_HeaderClicked sorts by as WerkAbSt.
                lvi.SubItems[chCode.Index].Text = vda4905.WerkKunde + " - " + vda4905.Abladestelle;
                lvi.SubItems[chMenge.Index].Text = abrufdaten[pos].Menge.ToString() + einheitOrt;
                // Records left out of the import show "kein Import" in grey instead of their
                // delivery date, so the date column shows the current import choice.
                if (vda4905.Importieren)
                {
                    lvi.SubItems[chTermin.Index].Text = abrufdaten[pos].LieferBis.ToShortDateString();                    
                    lvi.ForeColor = Color.Black;
                }
                else
                {
                    lvi.SubItems[chTermin.Index].Text = Sprachtools.Translate("kein Import");                    
                    lvi.ForeColor = Color.FromArgb(144, 144, 144);
                }
                // Rows are collected with AddOptimiert and made visible by the
                // ShowAddedListViewItems call after the loop. Each list fill in this dialog pairs
                // the two calls in this way.
                lvDaten.Items.AddOptimiert(lvi);
            }
            lvDaten.Items.ShowAddedListViewItems();
        }

        /// <summary>
        /// Write-only switch for the article and contact controls. ucKunde_AuswahlGeändert sets it
        /// false when the customer is cleared and true when one is accepted.
        /// </summary>
        private bool GUIenabled
        {
            set
            {
                lvZuordnungen.Enabled = value;
                tbMatNr.Enabled = value;
                cbInclude.Enabled = value;
                ucArtikel.Enabled = value;
                tbText.Enabled = value;
                lvAnsp.Enabled = value;
                ucAnsprechpartner.Enabled = value;
                // The new-article button also needs a selected row without an article.
                buNeuArt.Enabled = value && lvZuordnungen.SelectedItems.Count > 0 && ucArtikel.Artikel == null;  
            }           
        }

        /// <summary>
        /// Builds one row per record group from DatenOriginalReihenfolge. The group's first record
        /// supplies the material number, text, import flag and article, and rows without an article
        /// are marked yellow. Returns with an empty list when there is no customer.
        /// </summary>
        private void InitLvZuordnungen()
        {
            lvZuordnungen.Items.Clear();
            if (kundenID == 0) return;
            // ItemChecked is detached while rows are built, because setting Checked would
            // otherwise write Importieren back and recompute the messages for every row.
            this.lvZuordnungen.ItemChecked -= new System.Windows.Forms.ItemCheckedEventHandler(this.lvZuordnungen_ItemChecked);
            ListViewItem lvi;
            foreach (List<IVDA4905Ordnungssatz> zuordnungen in vdaReader.DatenOriginalReihenfolge.Values)
            {
                // Empty strings for every column so each SubItems index below exists before it is
                // written.
                lvi = new ListViewItem(new string[this.lvZuordnungen.Columns.Count]);
                lvi.SubItems[ch2MatNr.Index].Text = zuordnungen[0].MatNr;
                lvi.SubItems[ch2Text.Index].Text = zuordnungen[0].Text;
                lvi.Checked = zuordnungen[0].Importieren;
                // The first subitem's Tag holds the whole group of records shown in this row.
                // Checking a row or assigning an article applies to every record in that list.
                lvi.SubItems[ch2MatNr.Index].Tag = zuordnungen;
                if (zuordnungen[0].Artikel == null)
                {
                    lvi.SubItems[ch2ArtNr.Index].Text = "";
                    lvi.SubItems[ch2ArtBez.Index].Text = "";
                    lvi.BackColor = Color.Yellow;                    
                }
                else
                {
                    lvi.SubItems[ch2ArtNr.Index].Text = zuordnungen[0].Artikel.Artikelnummer;
                    lvi.SubItems[ch2ArtBez.Index].Text = zuordnungen[0].Artikel.Bezeichnung;
                    lvi.Tag = zuordnungen[0].Artikel.ID;
                }
                lvZuordnungen.Items.AddOptimiert(lvi);
            }
            lvZuordnungen.Items.ShowAddedListViewItems();
            // Reattached only after the loop, so the rows' initial Checked values never reach
            // SetImportieren.
            this.lvZuordnungen.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvZuordnungen_ItemChecked);
        }

        /// <summary>
        /// Builds one row per entry of the reader's contact list. The key is the plant /
        /// unloading-point code shown in the first column, and the row Tag holds the container that
        /// the contact handlers read and replace.
        /// </summary>
        private void InitLvAnsp()
        {
            lvAnsp.Items.Clear();
            if (kundenID == 0) return;
            ListViewItem lvi;
            Anschrift ansch;
            foreach (KeyValuePair<string, AnsprechpartnerContainer> asp in vdaReader.AnsprechpartnerListe)
            {
                lvi = new ListViewItem(new string[this.lvAnsp.Columns.Count]);
                lvi.Tag = asp.Value;
                lvi.SubItems[ch3WkAb.Index].Text = asp.Key;
                lvi.SubItems[ch3Ansp.Index].Text = asp.Value.VollName;
                ansch = asp.Value.Anschrift;
                // Without an address, the four address cells are blanked explicitly, since the row
                // was created with empty strings but stays readable this way for the maintainer.
                if (ansch != null)
                {
                    lvi.SubItems[ch3Straße.Index].Text = ansch.Straße;
                    lvi.SubItems[ch3PLZ.Index].Text = ansch.Plz;
                    lvi.SubItems[ch3Ort.Index].Text = ansch.Ort;
                    lvi.SubItems[ch3Land.Index].Text = ansch.Land;
                }
                else
                {
                    lvi.SubItems[ch3Straße.Index].Text = "";
                    lvi.SubItems[ch3PLZ.Index].Text = "";
                    lvi.SubItems[ch3Ort.Index].Text = "";
                    lvi.SubItems[ch3Land.Index].Text = "";
                }
                lvAnsp.Items.AddOptimiert(lvi);
            }
            lvAnsp.Items.ShowAddedListViewItems();
        }

        /// <summary>
        /// Applies one import choice to every record of the row's group, then redraws the call-off
        /// page, whose date column depends on Importieren, and asks the reader again whether the
        /// data can be imported.
        /// </summary>
        private void SetImportieren(bool importieren, ListViewItem lvi)
        {
            foreach (IVDA4905Ordnungssatz vda in (List<IVDA4905Ordnungssatz>)lvi.SubItems[ch2MatNr.Index].Tag)
            {
                vda.Importieren = importieren;
            }
            InitLvDaten();
            string meldungen = "";
            // OK is enabled only when Meldungen returns true. The returned text is shown in either
            // case.
            base.OkButton.Enabled = vdaReader.Meldungen(ref meldungen);
            tbMeldungen.Text = meldungen;
        }

        /// <summary>
        /// Runs when the user ticks or unticks a row directly. isLoading is raised around the work
        /// so the include box it updates does not echo the change back.
        /// </summary>
        private void lvZuordnungen_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // isLoading blocks re-entry. Setting cbInclude.Checked raises
            // cbInclude_CheckedChanged, which would otherwise set the row's check mark again.
            if (isLoading || e.Item == null) return;                        
            isLoading = true;
            cbInclude.Checked = e.Item.Checked;
            SetImportieren(e.Item.Checked, e.Item);            
            isLoading = false;
        }

        /// <summary>
        /// Runs when the include box below the list changes. It applies the new state to the first
        /// selected row and its group.
        /// </summary>
        private void cbInclude_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while a row is being loaded, while the box is protected, or when no row is
            // selected.
            if (isLoading || cbInclude.Protected || lvZuordnungen.SelectedItems.Count == 0) return;
            isLoading = true;            
            // Setting Checked raises lvZuordnungen_ItemChecked, which returns at once because
            // isLoading is already true. SetImportieren is therefore called here directly.
            lvZuordnungen.SelectedItems[0].Checked = cbInclude.Checked;
            SetImportieren(cbInclude.Checked, lvZuordnungen.SelectedItems[0]);
            isLoading = false;
        }

        /// <summary>
        /// Double-click selects the whole text and puts it on the clipboard, like the copy button.
        /// </summary>
        private void tbText_DoubleClick(object sender, EventArgs e)
        {
            tbText.SelectAll();
            Clipboard.SetText(tbText.Text);
        }

        private void buTextKopieren_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(tbText.Text);
        }

        /// <summary>
        /// Runs when the article picker changes and after a new article is saved. It stores the
        /// material number mapping, gives the picked article to every record of the target row,
        /// recolours the row, then recomputes the messages and OK state and redraws the call-off
        /// page.
        /// </summary>
        private void ucArtikel_AuswahlGeändert(object sender, EventArgs e)
        {
            // When a ListViewItem is the sender, as in the call from buSpeichern_Click, the
            // loading and protection guard is skipped so the new article is still assigned.
            if (isLoading || ucArtikel.Protected) if (!(sender is ListViewItem)) return;
            // Stores the customer's material number mapping for this customer. ID 0 is passed when
            // the article is cleared.
            Artikel.SetVDAsachnummer(ucArtikel.Artikel == null ? 0 : ucArtikel.Artikel.ID, kundenID, tbMatNr.Text);
            // The description box follows the picker and is empty when no article is picked.
            tbArtBez.Text = ucArtikel.Artikel == null ? "" : ucArtikel.Artikel.Bezeichnung;
            ListViewItem lvi = null;
            
            // A call from buSpeichern_Click passes the row that was selected when creation began,
            // because the selection may have moved since then.
            if (sender is ListViewItem && e == null)
            {
                lvi = (ListViewItem)sender;                
            }
            else if (lvZuordnungen.SelectedItems.Count > 0) 
            {
                lvi = lvZuordnungen.SelectedItems[0];
            }
            if (lvi != null)
            {
                // The group list in the Tag is shared with the reader's data, so the article goes
                // to every record with this material number, not only to the first one.
                foreach (IVDA4905Ordnungssatz vda in (List<IVDA4905Ordnungssatz>)lvi.SubItems[ch2MatNr.Index].Tag)
                {
                    vda.Artikel = ucArtikel.Artikel;
                }

                if (ucArtikel.Artikel == null)
                {
                    lvi.SubItems[ch2ArtNr.Index].Text = "";
                    lvi.SubItems[ch2ArtBez.Index].Text = "";
                    lvi.BackColor = Color.Yellow;
                }
                else
                {
                    lvi.SubItems[ch2ArtNr.Index].Text = ucArtikel.Artikel.Artikelnummer;
                    lvi.SubItems[ch2ArtBez.Index].Text = ucArtikel.Artikel.Bezeichnung;
                    // The window background replaces the yellow mark for a row that has no
                    // article.
                    lvi.BackColor = SystemColors.Window;
                }
            }

            // The messages and the OK state are recomputed after every change to an assignment.
            string meldungen = "";
            base.OkButton.Enabled = vdaReader.Meldungen(ref meldungen);
            tbMeldungen.Text = meldungen;
            // The page is redrawn so article numbers, names and unit suffixes appear on every line
            // of the changed group.
            InitLvDaten();
        }

        /// <summary>
        /// Current page of lvDaten, counted from 1. Buttons may push it out of range; InitLvDaten
        /// clamps it before use.
        /// </summary>
        int seite = 1;

        /// <summary>
        /// Needs no lower check here: from page 1 the value becomes 0 and InitLvDaten clamps it
        /// back to 1.
        /// </summary>
        private void buZurück_Click(object sender, EventArgs e)
        {
            seite--;
            InitLvDaten();
        }

        /// <summary>
        /// Needs no upper check here: InitLvDaten clamps a value past the last page back to it.
        /// </summary>
        private void buVor_Click(object sender, EventArgs e)
        {
            seite++;
            InitLvDaten();
        }
        private void buGanzZurück_Click(object sender, EventArgs e)
        {
            seite = 1;
            InitLvDaten();
        }

        private void buGanzVor_Click(object sender, EventArgs e)
        {
            // Jumps to the last page by asking for a very high page number; InitLvDaten clamps it
            // to the real page count, e.g. 250 lines give page 3.
            seite = 999999;
            InitLvDaten();
        }

        /// <summary>
        /// Cleared while this handler restores the previous customer itself, so that assignment
        /// does not run the handler again.
        /// </summary>
        private bool ucKunde_AuswahlGeändert_Enabled = true;
        /// <summary>
        /// Drives the customer state. It refuses reserved customers, handles clearing, and on a
        /// real change reloads article data through the reader and rebuilds all three lists.
        /// kundenID holds the last accepted customer; comparing against it tells a reselection
        /// apart from a change.
        /// </summary>
        private void ucKunde_AuswahlGeändert(object sender, EventArgs e)
        {
            if (!ucKunde_AuswahlGeändert_Enabled) return;
            // Customer IDs below 3 are refused. The flag stops this handler from re-entering while
            // the previous customer, or none, is restored.
            if (ucKunde.Kunde != null && ucKunde.Kunde.ID < 3)
            {
                MessageBox.Show(Sprachtools.Translate("Die Kundenvoreinstellung darf nicht verwendet werden."), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                ucKunde_AuswahlGeändert_Enabled = false;
                // With no earlier customer the picker is cleared. Otherwise the previous customer
                // is loaded again from kundenID.
                if (kundenID == 0)
                {
                    ucKunde.Kunde = null;
                    
                }
                else
                {
                    try
                    {
                        ucKunde.Kunde = new KundenModul.Kunden(kundenID);
                        
                    }
                    catch { ucKunde_AuswahlGeändert_Enabled = true; ucKunde.Kunde = null; }
                }
                ucKunde_AuswahlGeändert_Enabled = true;
                return;
            }
            else
            {
                
                if (ucKunde.Kunde == null)
                {
                    // With no customer, the view returns to the call-off tab and the article and
                    // contact controls are disabled, but the hidden-again tabs stay in the
                    // control.
                    tabControl.SelectedTab = tabAbruf;
                    GUIenabled = false;
                    // Nothing was selected before, so there is nothing to clear or reload.
                    if (kundenID == 0) return;
                    // Falls through to the shared reload below, so the reader reloads article data
                    // with 0 and every list is rebuilt empty.
                    kundenID = 0;
                }
                else
                {
                    // The article and address tabs are added only once, on the first valid
                    // customer.
                    if (!tabControl.Controls.Contains(tabArtikel))
                    {
                        tabControl.SelectedTab = tabAbruf;
                        tabControl.Controls.Add(tabArtikel);
                        tabControl.Controls.Add(tabAnsprechpartner);
                    }
                    GUIenabled = true;
                    // The same customer was chosen again, so the article data is not reloaded.
                    if (kundenID == ucKunde.Kunde.ID) return;
                    kundenID = ucKunde.Kunde.ID;
                    // Binds the contact picker to the new customer, cast to its business partner
                    // type, before the lists are rebuilt.
                    ucAnsprechpartner.Firma = (Geschäftspartner)ucKunde.Kunde;
                }
                // Caching with prices is forced on only for this load. The finally block restores
                // the previous setting even if loading throws.
                bool cacheDB = Artikel.CacheDataFromDBmitPreisen;
                try
                {
                    Artikel.CacheDataFromDBmitPreisen = true;
                    // Also called with kundenID 0 after a customer is cleared.
                    vdaReader.ArtikelDatenLaden(kundenID);
                }
                finally
                {
                    Artikel.CacheDataFromDBmitPreisen = cacheDB;
                }
                // Without a customer, OK stays disabled and the selection prompt is shown instead
                // of the messages.
                if (kundenID == 0)
                {
                    base.OkButton.Enabled = false;
                    tbMeldungen.Text = KundeAuswählenText;
                }
                else
                {                    
                    string meldungen = "";
                    base.OkButton.Enabled = vdaReader.Meldungen(ref meldungen);
                    tbMeldungen.Text = meldungen;                    
                }
                // Rebuilt after the reader has reloaded, so the rows show the articles and
                // contacts found for the new customer.
                InitLvDaten();
                InitLvZuordnungen();
                InitLvAnsp();
            }
        }

        /// <summary>
        /// Rebinds the contact picker to the picker's customer whenever focus leaves the customer
        /// field, even when the selection did not change.
        /// </summary>
        private void ucKunde_Leave(object sender, EventArgs e)
        {
            if (ucKunde.Kunde != null)
            {
                ucAnsprechpartner.Firma = (Geschäftspartner)ucKunde.Kunde;
            }
        }

        /// <summary>
        /// Cleared by lvAnsp_SelectedIndexChanged while it loads the picker from the list, so that
        /// sync is not treated as a user choice.
        /// </summary>
        private bool ucAnsprechpartner_AuswahlGeändert_Enabled = true;

        private void lvAnsp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Suppresses the picker's change handler while the picker is synced to the list
            // selection, so a contact is not saved again just by browsing.
            ucAnsprechpartner_AuswahlGeändert_Enabled = false;
            if (lvAnsp.SelectedItems.Count > 0)
            {
                ucAnsprechpartner.Ansprechpartner = ((AnsprechpartnerContainer)lvAnsp.SelectedItems[0].Tag).Ansprechpartner;
                // The picker can be edited only while a contact row is selected. With no selection
                // it is emptied and locked.
                ucAnsprechpartner.Protected = false;
            }
            else
            {
                ucAnsprechpartner.Ansprechpartner = null;
                ucAnsprechpartner.Protected = true;
            }
            ucAnsprechpartner_AuswahlGeändert_Enabled = true;
        }

        /// <summary>
        /// Runs when the user picks another contact for the selected code row. It puts the contact
        /// into the row's container, saves the code on the old or new contact, recomputes messages
        /// and OK, rebuilds the list, selects the row again and reloads the customer's contacts.
        /// </summary>
        private void ucAnsprechpartner_AuswahlGeändert(object sender, EventArgs e)
        {
            if (ucAnsprechpartner_AuswahlGeändert_Enabled && lvAnsp.SelectedItems.Count > 0)
            {
                // The list is rebuilt below, so the selected index is remembered and restored
                // afterwards.
                int lviIndex = lvAnsp.SelectedIndices.Count > 0 ? lvAnsp.SelectedIndices[0] : -1;
                // The earlier contact is kept so its code can be cleared when the assignment is
                // removed.
                Ansprechpartner alterAnsp = ((AnsprechpartnerContainer)lvAnsp.SelectedItems[0].Tag).Ansprechpartner;
                ((AnsprechpartnerContainer)lvAnsp.SelectedItems[0].Tag).Ansprechpartner = ucAnsprechpartner.Ansprechpartner;
                // Clearing the assignment writes an empty code to the old contact. Otherwise the
                // new contact gets this row's Werk / Abl. key.
                if (ucAnsprechpartner.Ansprechpartner == null && alterAnsp != null)
                    alterAnsp.SaveCode("");
                else if (ucAnsprechpartner.Ansprechpartner != null)
                    ucAnsprechpartner.Ansprechpartner.SaveCode(lvAnsp.SelectedItems[0].SubItems[ch3WkAb.Index].Text);
                string meldungen = "";
                base.OkButton.Enabled = vdaReader.Meldungen(ref meldungen);
                tbMeldungen.Text = meldungen;
                // Example for the reselection below: with row 4 selected and only 3 rows after the
                // rebuild, Math.Min(4, 2) selects row 2.
                InitLvAnsp();
                // Clamped in case the rebuilt list is shorter. It becomes -1 if the list is empty,
                // and then nothing is selected.
                lviIndex = Math.Min(lviIndex, lvAnsp.Items.Count - 1);
                if (lviIndex >= 0)
                {
                    lvAnsp.Items[lviIndex].Selected = true;
                    lvAnsp.Items[lviIndex].EnsureVisible();
                }

                // All contacts of the customer are reloaded so that the codes just saved show up.
                foreach (Ansprechpartner ansprechpartnerzumreloaden in ((Geschäftspartner)ucKunde.Kunde).Ansprechpartner)
                {
                    ansprechpartnerzumreloaden.Reload();
                }

            }
        }


        /// <summary>
        /// Shared re-entry guard. Set while lists are loaded or a handler updates controls whose
        /// own change events would otherwise act again.
        /// </summary>
        bool isLoading = false;
        /// <summary>
        /// Assignment row that was selected when article creation began. buSpeichern_Click reads
        /// its group and passes it on as the target row.
        /// </summary>
        ListViewItem letzteAuswahl = null;
        /// <summary>
        /// Set to the picker's article after a successful save and reset to null at the start of
        /// each save.
        /// </summary>
        Artikel letzterGespeicherterArtikel = null;

        /// <summary>
        /// Runs when the assignment selection changes. It ends any article creation, then loads the
        /// selected row into the detail controls. isLoading is held true so setting the include box
        /// and the article picker does not write back into the data.
        /// </summary>
        private void lvZuordnungen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing rows ends article creation. The article is saved if a number is entered,
            // otherwise it is discarded. The null sender makes a failed save discard quietly.
            isLoading = true;
            if (ArtikelErstellenModus)
            {                
                if (buSpeichern.Enabled)
                {
                    // The null sender marks this as a selection-change save, which
                    // buSpeichern_Click uses to discard quietly on failure. Its internal call to
                    // ucArtikel_AuswahlGeändert passes the row as sender, so that call gets past
                    // the isLoading guard.
                    buSpeichern_Click(null, null);
                }
                else
                {
                    buVerwerfen_Click(null, null);
                }
            }
            if (lvZuordnungen.SelectedItems.Count == 0)
            {
                // With no selection the detail controls are locked and cleared, which also sets
                // the include box to false while the guard blocks its handler.
                cbInclude.Protected = true;
                ucArtikel.Protected = true;
                tbArtBez.Text = "";
                cbInclude.Checked = false;
                ucArtikel.Artikel = null;
                tbMatNr.Text = "";
                tbText.Text = "";
            }
            else
            {
                cbInclude.Protected = false;
                ucArtikel.Protected = false;
                cbInclude.Checked = lvZuordnungen.SelectedItems[0].Checked;
                // The picker shows the article of the first record in the group. All records of a
                // row share one article.
                ucArtikel.Artikel = ((List<IVDA4905Ordnungssatz>)lvZuordnungen.SelectedItems[0].SubItems[ch2MatNr.Index].Tag)[0].Artikel;
                tbArtBez.Text = ucArtikel.Artikel == null ? "" : ucArtikel.Artikel.Bezeichnung;
                tbMatNr.Text = lvZuordnungen.SelectedItems[0].SubItems[ch2MatNr.Index].Text;
                tbText.Text = lvZuordnungen.SelectedItems[0].SubItems[ch2Text.Index].Text;
            }
            // A new article can be created only for a selected row that has no article yet.
            buNeuArt.Enabled = (tbMatNr.Enabled && lvZuordnungen.SelectedItems.Count > 0 && ucArtikel.Artikel == null);
            isLoading = false;
        }

        /// <summary>
        /// Re-sorts abrufdaten by the clicked column in the direction the list reports, then
        /// redraws from the current page. The reader receives the current list and returns the new
        /// order.
        /// </summary>
        private void lvDaten_HeaderClicked(object sender, EventArgs e)
        {
            // Header clicks are ignored while loading or before Initialize. Other columns keep the
            // current order but redraw the page.
            if (isLoading || vdaReader == null || sender == null || sender != this.lvDaten) return;
            // Columns are matched by their fixed Index, so moving a column on screen does not
            // change which sort key it uses.
            if (lvDaten.AusgewählteSpalte == chMatNr.Index)
            {
                abrufdaten = vdaReader.SortiertNach(VDAsortierung.Materialnummer, lvDaten.SortierungAufsteigend, abrufdaten);
            }
            else if (lvDaten.AusgewählteSpalte == chAuftrNr.Index)
            {
                abrufdaten = vdaReader.SortiertNach(VDAsortierung.Auftragsnummer, lvDaten.SortierungAufsteigend, abrufdaten);
            }
            else if (lvDaten.AusgewählteSpalte == chArtNr.Index)
            {
                abrufdaten = vdaReader.SortiertNach(VDAsortierung.Artikelnummer, lvDaten.SortierungAufsteigend, abrufdaten);
            }
            else if (lvDaten.AusgewählteSpalte == chArtBez.Index)
            {
                abrufdaten = vdaReader.SortiertNach(VDAsortierung.Artikelbezeichnung, lvDaten.SortierungAufsteigend, abrufdaten);
            }
            else if (lvDaten.AusgewählteSpalte == chCode.Index)
            {
                abrufdaten = vdaReader.SortiertNach(VDAsortierung.WerkAbSt, lvDaten.SortierungAufsteigend, abrufdaten);
            }
            else if (lvDaten.AusgewählteSpalte == chMenge.Index)
            {
                abrufdaten = vdaReader.SortiertNach(VDAsortierung.Menge, lvDaten.SortierungAufsteigend, abrufdaten);
            }
            else if (lvDaten.AusgewählteSpalte == chTermin.Index)
            {
                abrufdaten = vdaReader.SortiertNach(VDAsortierung.Liefertermin, lvDaten.SortierungAufsteigend, abrufdaten);
            }
            InitLvDaten();
        }
                    
        /// <summary>
        /// Creation mode has no separate field; it is read from whether the save button is visible.
        /// </summary>
        private bool ArtikelErstellenModus
        {
            get
            {
                return buSpeichern.Visible;
            }
            set
            {
                if (value)
                {
                    buNeuArt.Visible = false;
                    buSpeichern.Enabled = false;
                    buSpeichern.Visible = true;
                    buVerwerfen.Visible = true;
                    tbArtNum.Visible = true;
                    ucArtikel.Artikel = null;
                    tbArtNum.Text = "";
                    // If the proposed number is alphanumeric, the field stays editable and empty
                    // for the user to type. Otherwise it is filled with the proposal and locked.
                    LaufnummerAlpha nP = Artikel.ArtikelNummerVorschlagen();
                    tbArtNum.Protected = !nP.IsAlpha;
                    if (!nP.IsAlpha)
                    {
                        tbArtNum.Text = nP.Nummer;                        
                    }
                    // The description box gets an editable default text that is saved as the new
                    // article's description.
                    tbArtBez.Text = Sprachtools.Translate("Neuer Artikel");
                    tbArtBez.Protected = false;
                    // Recomputes the save button for the number that may have just been filled in.
                    tbArtNum_ContentChanged(null, null);
                    
                }
                else
                {
                    buVerwerfen.Visible = false;
                    buSpeichern.Visible = false;
                    buNeuArt.Visible = true;
                    tbArtNum.Visible = false;
                    tbArtBez.Protected = true;
                }
            }
        }

        /// <summary>
        /// Remembers the selected row before creation starts, because a later selection change ends
        /// creation and moves the selection.
        /// </summary>
        private void buNeuArt_Click(object sender, EventArgs e)
        {
            if (lvZuordnungen.SelectedItems.Count > 0)
            {
                letzteAuswahl = lvZuordnungen.SelectedItems[0];
                ArtikelErstellenModus = true;
            }                       
        }

        /// <summary>
        /// Example: a number of only spaces trims to "" and leaves saving disabled, while " A1 "
        /// enables it and is saved as "A1".
        /// </summary>
        private void tbArtNum_ContentChanged(object sender, EventArgs e)
        {
            // Saving needs a non-blank article number.
            buSpeichern.Enabled = tbArtNum.Text.Trim() != "";
        }

        /// <summary>
        /// Only leaves creation mode; nothing has been written yet, so nothing is undone.
        /// </summary>
        private void buVerwerfen_Click(object sender, EventArgs e)
        {            
            ArtikelErstellenModus = false;
        }

        /// <summary>
        /// Creates a base article from the number and description boxes, takes its unit and text
        /// from the remembered row's group, saves it and assigns it to that row. Called by the save
        /// button with a sender, or by lvZuordnungen_SelectedIndexChanged with a null sender.
        /// </summary>
        private void buSpeichern_Click(object sender, EventArgs e)
        {            
            try
            {
                // One transaction covers saving the article and writing the material number
                // mapping. Any exception rolls back both.
                Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                letzterGespeicherterArtikel = null;
                // The article is created for the current user, and both number and description are
                // trimmed before saving.
                BasisArtikel artikel = new BasisArtikel(Benutzerverwaltung.User.Current);
                artikel.DefaultVariante.Artikelnummer = tbArtNum.Text.Trim();
                artikel.DefaultVariante.Bezeichnung = tbArtBez.Text.Trim();
                
                // The group of the row remembered at buNeuArt_Click is used, not the current
                // selection.
                foreach (IVDA4905Ordnungssatz vda in (List<IVDA4905Ordnungssatz>)letzteAuswahl.SubItems[ch2MatNr.Index].Tag)
                {
                    // Only the first VDA4905Ordnungssatz of the group sets the unit and texts,
                    // then the loop stops.
                    if (vda is VDA4905Ordnungssatz)
                    {
                        Einheit einheit = ((VDA4905Ordnungssatz)vda).Einheit;
                        // For any unit other than ID 32, serial, batch and drawing number tracking
                        // are switched off.
                        if (einheit != Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Stück))
                        {
                            artikel.SerienNrVerw = SerienNrVerw.Keine;
                            artikel.ChargenNrVerw = ChargenNrVerw.Keine;
                            artikel.ZeichnungsNrVerw = ZeichnungsNrVerw.Keine;
                        }
                        // The unit object becomes the production unit, and its name becomes the
                        // sales and purchase unit.
                        artikel.PPSEinheit = einheit;
                        artikel.VKEinheit = einheit.Bezeichnung;
                        artikel.EKEinheit = einheit.Bezeichnung;
                        // The short description is set only if a text entry already exists.
                        if (artikel.KurzBeschreibung.Texte.Count > 0)
                        {
                            ((SprachText)artikel.KurzBeschreibung.Texte[0]).Text = tbText.Text;
                        }
                        break;
                    }
                }                
                // Save and LeaveEditmode run before the mode switch and picker update, so an
                // exception in either leaves creation mode open for another try after a click.
                artikel.Save();
                artikel.LeaveEditmode();
                ArtikelErstellenModus = false;
                ucArtikel.Artikel = artikel.DefaultVariante;
                letzterGespeicherterArtikel = ucArtikel.Artikel;
                // The row is passed as sender with null event arguments, which
                // ucArtikel_AuswahlGeändert treats as the row to update. Because this is before
                // Commit, a failure while storing the mapping also rolls back the new article.
                ucArtikel_AuswahlGeändert(letzteAuswahl, null);            
                
                Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();

            
            }
            catch (Exception ex)
            {
                // Any exception before Commit, from saving or from assigning, undoes all writes of
                // this transaction.
                Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                // A null sender means the call came from a selection change: creation is discarded
                // silently. A click shows the error and stays in creation mode.
                if (sender == null)
                {                    
                    ArtikelErstellenModus = false;      //verwerfen                 
                }
                else
                {
                    //speichern
                    MessageBox.Show(ex.Message, Sprachtools.Translate("Fehler beim Erstellen des Artikels"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    
                }
            }
            
        }
                      
                
        private System.Windows.Forms.ColumnHeader ch3WkAb;
        private System.Windows.Forms.ColumnHeader ch3Ansp;
        private System.Windows.Forms.ColumnHeader ch3Straße;
        private System.Windows.Forms.ColumnHeader ch3PLZ;
        private WindowsControlLibrary.FenvitoListView lvAnsp;
        private System.Windows.Forms.TabPage tabAnsprechpartner;
        private WindowsControlLibrary.AnsprechpartnerPicker ucAnsprechpartner;
        private System.Windows.Forms.Label labelAnsp;
        private System.Windows.Forms.ColumnHeader ch3Ort;
        private System.Windows.Forms.ColumnHeader ch3Land;
        private System.Windows.Forms.Panel panelUnten;
        private System.Windows.Forms.Label label3;
        private WindowsControlLibrary.FenvitoTextBox tbÜdatum;
        private WindowsControlLibrary.FenvitoButton buTextKopieren;
        private WindowsControlLibrary.FenvitoButton buGanzZurück;
        private WindowsControlLibrary.FenvitoButton buGanzVor;


        /// <summary>
        /// Set once by Initialize and used by every handler that reloads, sorts or asks for
        /// messages.
        /// </summary>
        private IVDAreader vdaReader;
        /// <summary>
        /// Accepted customer ID. 0 means none, and the assignment and contact lists stay empty.
        /// </summary>
        private int kundenID = 0;
        private WindowsControlLibrary.FenvitoButton buNeuArt;
        /// <summary>
        /// Call-off lines in display order. InitLvDaten shows slices of 100, and
        /// lvDaten_HeaderClicked replaces the list with a sorted one.
        /// </summary>
        private System.Collections.Generic.List<IVDAabrufdatum> abrufdaten = new List<IVDAabrufdatum>();

        /// <summary>
        /// Example with the designer sizes: a panel 356 high and a 12-pixel splitter give the lower
        /// panel 356 − 12 − 142 = 202 pixels, with the splitter placed at 142.
        /// </summary>
        private void tabControl_Resize(object sender, EventArgs e)
        {            
            // Keeps the tab control at least 142 pixels high once the dialog is taller than 200,
            // by moving the splitter and shrinking the lower panel.
            if (this.Height > 200 && tabControl.Height < 142) //wird vom Anwender zu klein gezogen.
            {
                panelUnten.Height = panel.Height - fenvitoSplitter.Height - 142;
                fenvitoSplitter.Location = new Point(0, 142);
                panelUnten.Location = new Point(0, 142 + fenvitoSplitter.Height);
                tabControl.Height = 142;
                tabControl.Location = new Point(0, 0);
            }
        }

        private WindowsControlLibrary.FenvitoSplitter fenvitoSplitter;
        private System.Windows.Forms.Panel panel;
        private WindowsControlLibrary.FenvitoTextBox tbArtBez;
        private System.Windows.Forms.Label label7;
        private WindowsControlLibrary.FenvitoTextBox tbArtNum;
        private WindowsControlLibrary.FenvitoButton buSpeichern;
        private WindowsControlLibrary.FenvitoButton buVerwerfen;

        /// <summary>
        /// Releases the designer container and its components, then lets the base form dispose the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the event handlers. All three tabs are added here and the
        /// constructor removes two of them. The number box sits on top of the article picker, and
        /// the save button on top of the new-article button, so ArtikelErstellenModus only swaps
        /// their visibility. The splitter's MinExtra of 142 matches the height tabControl_Resize
        /// keeps.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VDA4905dialog));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel = new System.Windows.Forms.Panel();
            this.tabControl = new WindowsControlLibrary.FenvitoTabControl();
            this.tabAbruf = new System.Windows.Forms.TabPage();
            this.buGanzZurück = new WindowsControlLibrary.FenvitoButton();
            this.imageList123 = new System.Windows.Forms.ImageList(this.components);
            this.buGanzVor = new WindowsControlLibrary.FenvitoButton();
            this.labelPositionen = new System.Windows.Forms.Label();
            this.lvDaten = new WindowsControlLibrary.FenvitoListView();
            this.chMatNr = new System.Windows.Forms.ColumnHeader();
            this.chAuftrNr = new System.Windows.Forms.ColumnHeader();
            this.chArtNr = new System.Windows.Forms.ColumnHeader();
            this.chArtBez = new System.Windows.Forms.ColumnHeader();
            this.chCode = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chTermin = new System.Windows.Forms.ColumnHeader();
            this.buZurück = new WindowsControlLibrary.FenvitoButton();
            this.buVor = new WindowsControlLibrary.FenvitoButton();
            this.labelSeitenzahl = new System.Windows.Forms.Label();
            this.tabArtikel = new System.Windows.Forms.TabPage();
            this.tbArtNum = new WindowsControlLibrary.FenvitoTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbArtBez = new WindowsControlLibrary.FenvitoTextBox();
            this.buNeuArt = new WindowsControlLibrary.FenvitoButton();
            this.buTextKopieren = new WindowsControlLibrary.FenvitoButton();
            this.cbInclude = new WindowsControlLibrary.FenvitoCheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbMatNr = new WindowsControlLibrary.FenvitoTextBox();
            this.tbText = new WindowsControlLibrary.FenvitoTextBox();
            this.ucArtikel = new ArtikelModul.ArtikelPicker();
            this.lvZuordnungen = new WindowsControlLibrary.FenvitoListView();
            this.ch2MatNr = new System.Windows.Forms.ColumnHeader();
            this.ch2ArtNr = new System.Windows.Forms.ColumnHeader();
            this.ch2ArtBez = new System.Windows.Forms.ColumnHeader();
            this.ch2Text = new System.Windows.Forms.ColumnHeader();
            this.buVerwerfen = new WindowsControlLibrary.FenvitoButton();
            this.buSpeichern = new WindowsControlLibrary.FenvitoButton();
            this.tabAnsprechpartner = new System.Windows.Forms.TabPage();
            this.labelAnsp = new System.Windows.Forms.Label();
            this.ucAnsprechpartner = new WindowsControlLibrary.AnsprechpartnerPicker();
            this.lvAnsp = new WindowsControlLibrary.FenvitoListView();
            this.ch3WkAb = new System.Windows.Forms.ColumnHeader();
            this.ch3Ansp = new System.Windows.Forms.ColumnHeader();
            this.ch3Straße = new System.Windows.Forms.ColumnHeader();
            this.ch3PLZ = new System.Windows.Forms.ColumnHeader();
            this.ch3Ort = new System.Windows.Forms.ColumnHeader();
            this.ch3Land = new System.Windows.Forms.ColumnHeader();
            this.fenvitoSplitter = new WindowsControlLibrary.FenvitoSplitter();
            this.panelUnten = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.tbMeldungen = new WindowsControlLibrary.FenvitoTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbÜdatum = new WindowsControlLibrary.FenvitoTextBox();
            this.ucKunde = new KundenModul.KundenPicker();
            this.tbÜnummer = new WindowsControlLibrary.FenvitoTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.panel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabAbruf.SuspendLayout();
            this.tabArtikel.SuspendLayout();
            this.tabAnsprechpartner.SuspendLayout();
            this.panelUnten.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.panel);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbÜdatum);
            this.groupBox1.Controls.Add(this.ucKunde);
            this.groupBox1.Controls.Add(this.tbÜnummer);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(2, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(869, 401);
            this.groupBox1.TabIndex = 1001;
            this.groupBox1.TabStop = false;
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.Controls.Add(this.tabControl);
            this.panel.Controls.Add(this.fenvitoSplitter);
            this.panel.Controls.Add(this.panelUnten);
            this.panel.Location = new System.Drawing.Point(4, 40);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(861, 356);
            this.panel.TabIndex = 16;
            // 
            // tabControl
            // 
            this.tabControl.ControlGuid = new System.Guid("43910eba-8c7c-4c3a-bff0-396929b3f918");
            this.tabControl.Controls.Add(this.tabAbruf);
            this.tabControl.Controls.Add(this.tabArtikel);
            this.tabControl.Controls.Add(this.tabAnsprechpartner);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(861, 244);
            this.tabControl.TabIndex = 11;
            this.tabControl.Resize += new System.EventHandler(this.tabControl_Resize);
            // 
            // tabAbruf
            // 
            this.tabAbruf.Controls.Add(this.buGanzZurück);
            this.tabAbruf.Controls.Add(this.buGanzVor);
            this.tabAbruf.Controls.Add(this.labelPositionen);
            this.tabAbruf.Controls.Add(this.lvDaten);
            this.tabAbruf.Controls.Add(this.buZurück);
            this.tabAbruf.Controls.Add(this.buVor);
            this.tabAbruf.Controls.Add(this.labelSeitenzahl);
            this.tabAbruf.Location = new System.Drawing.Point(4, 24);
            this.tabAbruf.Name = "tabAbruf";
            this.tabAbruf.Padding = new System.Windows.Forms.Padding(3);
            this.tabAbruf.Size = new System.Drawing.Size(853, 216);
            this.tabAbruf.TabIndex = 0;
            this.tabAbruf.Text = "Lieferabrufdaten";
            this.tabAbruf.UseVisualStyleBackColor = true;
            // 
            // buGanzZurück
            // 
            this.buGanzZurück.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buGanzZurück.Enabled = false;
            this.buGanzZurück.ImageIndex = 3;
            this.buGanzZurück.ImageList = this.imageList123;
            this.buGanzZurück.Location = new System.Drawing.Point(0, 189);
            this.buGanzZurück.Name = "buGanzZurück";
            this.buGanzZurück.Size = new System.Drawing.Size(32, 22);
            this.buGanzZurück.TabIndex = 4;
            this.toolTip.SetToolTip(this.buGanzZurück, "zur ersten Seite wechseln");
            this.buGanzZurück.UseVisualStyleBackColor = true;
            this.buGanzZurück.Click += new System.EventHandler(this.buGanzZurück_Click);
            // 
            // imageList123
            // 
            this.imageList123.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList123.ImageStream")));
            this.imageList123.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList123.Images.SetKeyName(0, "");
            this.imageList123.Images.SetKeyName(1, "");
            this.imageList123.Images.SetKeyName(2, "text.gif");
            this.imageList123.Images.SetKeyName(3, "");
            this.imageList123.Images.SetKeyName(4, "");
            this.imageList123.Images.SetKeyName(5, "Neu.gif");
            this.imageList123.Images.SetKeyName(6, "Diskette grau.gif");
            this.imageList123.Images.SetKeyName(7, "verw.gif");
            // 
            // buGanzVor
            // 
            this.buGanzVor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buGanzVor.Enabled = false;
            this.buGanzVor.ImageIndex = 4;
            this.buGanzVor.ImageList = this.imageList123;
            this.buGanzVor.Location = new System.Drawing.Point(244, 189);
            this.buGanzVor.Name = "buGanzVor";
            this.buGanzVor.Size = new System.Drawing.Size(32, 22);
            this.buGanzVor.TabIndex = 7;
            this.toolTip.SetToolTip(this.buGanzVor, "zur letzten Seite");
            this.buGanzVor.UseVisualStyleBackColor = true;
            this.buGanzVor.Click += new System.EventHandler(this.buGanzVor_Click);
            // 
            // labelPositionen
            // 
            this.labelPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPositionen.Location = new System.Drawing.Point(708, 193);
            this.labelPositionen.Name = "labelPositionen";
            this.labelPositionen.Size = new System.Drawing.Size(140, 15);
            this.labelPositionen.TabIndex = 7;
            this.labelPositionen.Text = "0 Position(en)";
            this.labelPositionen.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lvDaten
            // 
            this.lvDaten.AllowColumnReorder = true;
            this.lvDaten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvDaten.BackColor = System.Drawing.SystemColors.Window;
            this.lvDaten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMatNr,
            this.chAuftrNr,
            this.chArtNr,
            this.chArtBez,
            this.chCode,
            this.chMenge,
            this.chTermin});
            this.lvDaten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvDaten.FullRowSelect = true;
            this.lvDaten.GridLines = true;
            this.lvDaten.HideSelection = false;
            this.lvDaten.Location = new System.Drawing.Point(0, 3);
            this.lvDaten.Name = "lvDaten";
            this.lvDaten.Protected = false;
            this.lvDaten.Size = new System.Drawing.Size(852, 182);
            this.lvDaten.TabIndex = 3;
            this.lvDaten.UseCompatibleStateImageBehavior = false;
            this.lvDaten.View = System.Windows.Forms.View.Details;
            this.lvDaten.HeaderClicked += new System.EventHandler(this.lvDaten_HeaderClicked);
            // 
            // chMatNr
            // 
            this.chMatNr.Text = "Mat. Nr.";
            this.chMatNr.Width = 100;
            // 
            // chAuftrNr
            // 
            this.chAuftrNr.Text = "Auftr. Nr.";
            this.chAuftrNr.Width = 100;
            // 
            // chArtNr
            // 
            this.chArtNr.Text = "Artikelnummer";
            this.chArtNr.Width = 150;
            // 
            // chArtBez
            // 
            this.chArtBez.Text = "Artikel-Bezeichnung";
            this.chArtBez.Width = 150;
            // 
            // chCode
            // 
            this.chCode.Text = "Werk / Abl.";
            this.chCode.Width = 100;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 100;
            // 
            // chTermin
            // 
            this.chTermin.Text = "Liefertermin";
            this.chTermin.Width = 100;
            // 
            // buZurück
            // 
            this.buZurück.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buZurück.Enabled = false;
            this.buZurück.ImageIndex = 0;
            this.buZurück.ImageList = this.imageList123;
            this.buZurück.Location = new System.Drawing.Point(32, 189);
            this.buZurück.Name = "buZurück";
            this.buZurück.Size = new System.Drawing.Size(32, 22);
            this.buZurück.TabIndex = 5;
            this.toolTip.SetToolTip(this.buZurück, "eine Seite zurück");
            this.buZurück.UseVisualStyleBackColor = true;
            this.buZurück.Click += new System.EventHandler(this.buZurück_Click);
            // 
            // buVor
            // 
            this.buVor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buVor.Enabled = false;
            this.buVor.ImageIndex = 1;
            this.buVor.ImageList = this.imageList123;
            this.buVor.Location = new System.Drawing.Point(212, 189);
            this.buVor.Name = "buVor";
            this.buVor.Size = new System.Drawing.Size(32, 22);
            this.buVor.TabIndex = 6;
            this.toolTip.SetToolTip(this.buVor, "eine Seite vor");
            this.buVor.UseVisualStyleBackColor = true;
            this.buVor.Click += new System.EventHandler(this.buVor_Click);
            // 
            // labelSeitenzahl
            // 
            this.labelSeitenzahl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelSeitenzahl.Location = new System.Drawing.Point(68, 193);
            this.labelSeitenzahl.Name = "labelSeitenzahl";
            this.labelSeitenzahl.Size = new System.Drawing.Size(140, 15);
            this.labelSeitenzahl.TabIndex = 6;
            this.labelSeitenzahl.Text = "Seite 1 von 1";
            this.labelSeitenzahl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tabArtikel
            // 
            this.tabArtikel.Controls.Add(this.buVerwerfen);
            this.tabArtikel.Controls.Add(this.tbArtNum);
            this.tabArtikel.Controls.Add(this.label7);
            this.tabArtikel.Controls.Add(this.tbArtBez);
            this.tabArtikel.Controls.Add(this.buNeuArt);
            this.tabArtikel.Controls.Add(this.buTextKopieren);
            this.tabArtikel.Controls.Add(this.cbInclude);
            this.tabArtikel.Controls.Add(this.label6);
            this.tabArtikel.Controls.Add(this.label5);
            this.tabArtikel.Controls.Add(this.tbMatNr);
            this.tabArtikel.Controls.Add(this.tbText);
            this.tabArtikel.Controls.Add(this.ucArtikel);
            this.tabArtikel.Controls.Add(this.lvZuordnungen);
            this.tabArtikel.Controls.Add(this.buSpeichern);
            this.tabArtikel.Location = new System.Drawing.Point(4, 24);
            this.tabArtikel.Name = "tabArtikel";
            this.tabArtikel.Padding = new System.Windows.Forms.Padding(3);
            this.tabArtikel.Size = new System.Drawing.Size(853, 216);
            this.tabArtikel.TabIndex = 1;
            this.tabArtikel.Text = "Artikelzuordnung";
            this.tabArtikel.UseVisualStyleBackColor = true;
            // 
            // tbArtNum
            // 
            this.tbArtNum.AcceptsReturn = true;
            this.tbArtNum.AcceptsTab = true;
            this.tbArtNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbArtNum.BackColor = System.Drawing.Color.Beige;
            this.tbArtNum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtNum.Location = new System.Drawing.Point(92, 148);
            this.tbArtNum.Name = "tbArtNum";
            this.tbArtNum.Protected = true;
            this.tbArtNum.ReadOnly = true;
            this.tbArtNum.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbArtNum.Size = new System.Drawing.Size(254, 21);
            this.tbArtNum.TabForwardHandling = false;
            this.tbArtNum.TabIndex = 12;
            this.tbArtNum.TabStop = false;
            this.tbArtNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbArtNum.Visible = false;
            this.tbArtNum.ContentChanged += new System.EventHandler(this.tbArtNum_ContentChanged);
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(0, 175);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(78, 15);
            this.label7.TabIndex = 23;
            this.label7.Text = "Bezeichnung";
            // 
            // tbArtBez
            // 
            this.tbArtBez.AcceptsReturn = true;
            this.tbArtBez.AcceptsTab = true;
            this.tbArtBez.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbArtBez.BackColor = System.Drawing.Color.Beige;
            this.tbArtBez.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtBez.Location = new System.Drawing.Point(92, 172);
            this.tbArtBez.Name = "tbArtBez";
            this.tbArtBez.Protected = true;
            this.tbArtBez.ReadOnly = true;
            this.tbArtBez.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbArtBez.Size = new System.Drawing.Size(272, 21);
            this.tbArtBez.TabForwardHandling = false;
            this.tbArtBez.TabIndex = 13;
            this.tbArtBez.TabStop = false;
            this.tbArtBez.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // buNeuArt
            // 
            this.buNeuArt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buNeuArt.Enabled = false;
            this.buNeuArt.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buNeuArt.ImageIndex = 5;
            this.buNeuArt.ImageList = this.imageList123;
            this.buNeuArt.Location = new System.Drawing.Point(368, 124);
            this.buNeuArt.Name = "buNeuArt";
            this.buNeuArt.Size = new System.Drawing.Size(72, 45);
            this.buNeuArt.TabIndex = 11;
            this.buNeuArt.Text = "Neu: Art.";
            this.buNeuArt.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip.SetToolTip(this.buNeuArt, "legt einen neuen Artikel für die ausgewählte Position an");
            this.buNeuArt.UseVisualStyleBackColor = true;
            this.buNeuArt.Click += new System.EventHandler(this.buNeuArt_Click);
            // 
            // buTextKopieren
            // 
            this.buTextKopieren.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buTextKopieren.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buTextKopieren.ImageIndex = 2;
            this.buTextKopieren.ImageList = this.imageList123;
            this.buTextKopieren.Location = new System.Drawing.Point(440, 124);
            this.buTextKopieren.Name = "buTextKopieren";
            this.buTextKopieren.Size = new System.Drawing.Size(72, 45);
            this.buTextKopieren.TabIndex = 15;
            this.buTextKopieren.Text = "Kopieren";
            this.buTextKopieren.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip.SetToolTip(this.buTextKopieren, "kopiert den Inhalt des Textfeldes in die Zwischenablage");
            this.buTextKopieren.UseVisualStyleBackColor = true;
            this.buTextKopieren.Click += new System.EventHandler(this.buTextKopieren_Click);
            // 
            // cbInclude
            // 
            this.cbInclude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbInclude.Location = new System.Drawing.Point(92, 196);
            this.cbInclude.Name = "cbInclude";
            this.cbInclude.Protected = true;
            this.cbInclude.Size = new System.Drawing.Size(149, 20);
            this.cbInclude.TabIndex = 20;
            this.cbInclude.TabStop = false;
            this.cbInclude.Text = "in Import einschließen";
            this.cbInclude.UseVisualStyleBackColor = true;
            this.cbInclude.CheckedChanged += new System.EventHandler(this.cbInclude_CheckedChanged);
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(0, 151);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(87, 15);
            this.label6.TabIndex = 13;
            this.label6.Text = "Artikelnummer";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(0, 127);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(49, 15);
            this.label5.TabIndex = 12;
            this.label5.Text = "Mat.-Nr.";
            // 
            // tbMatNr
            // 
            this.tbMatNr.AcceptsReturn = true;
            this.tbMatNr.AcceptsTab = true;
            this.tbMatNr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbMatNr.BackColor = System.Drawing.Color.Beige;
            this.tbMatNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMatNr.Location = new System.Drawing.Point(92, 124);
            this.tbMatNr.Name = "tbMatNr";
            this.tbMatNr.Protected = true;
            this.tbMatNr.ReadOnly = true;
            this.tbMatNr.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbMatNr.Size = new System.Drawing.Size(272, 21);
            this.tbMatNr.TabForwardHandling = false;
            this.tbMatNr.TabIndex = 11;
            this.tbMatNr.TabStop = false;
            this.tbMatNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbText
            // 
            this.tbText.AcceptsReturn = true;
            this.tbText.AcceptsTab = true;
            this.tbText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbText.BackColor = System.Drawing.Color.Beige;
            this.tbText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbText.Location = new System.Drawing.Point(516, 124);
            this.tbText.MaxLength = 65000;
            this.tbText.Multiline = true;
            this.tbText.Name = "tbText";
            this.tbText.Protected = true;
            this.tbText.ReadOnly = true;
            this.tbText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbText.Size = new System.Drawing.Size(336, 92);
            this.tbText.TabForwardHandling = false;
            this.tbText.TabIndex = 16;
            this.tbText.TabStop = false;
            this.tbText.DoubleClick += new System.EventHandler(this.tbText_DoubleClick);
            // 
            // ucArtikel
            // 
            this.ucArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucArtikel.Artikel = null;
            this.ucArtikel.ArtikelNummer = "";
            this.ucArtikel.ArtikelValidieren = true;
            this.ucArtikel.Location = new System.Drawing.Point(92, 148);
            this.ucArtikel.Name = "ucArtikel";
            this.ucArtikel.Protected = true;
            this.ucArtikel.Size = new System.Drawing.Size(272, 21);
            this.ucArtikel.TabIndex = 12;
            this.ucArtikel.TabStop = false;
            this.ucArtikel.AuswahlGeändert += new System.EventHandler(this.ucArtikel_AuswahlGeändert);
            // 
            // lvZuordnungen
            // 
            this.lvZuordnungen.AllowColumnReorder = true;
            this.lvZuordnungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvZuordnungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvZuordnungen.CheckBoxes = true;
            this.lvZuordnungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ch2MatNr,
            this.ch2ArtNr,
            this.ch2ArtBez,
            this.ch2Text});
            this.lvZuordnungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvZuordnungen.FullRowSelect = true;
            this.lvZuordnungen.GridLines = true;
            this.lvZuordnungen.HideSelection = false;
            this.lvZuordnungen.Location = new System.Drawing.Point(0, 3);
            this.lvZuordnungen.Name = "lvZuordnungen";
            this.lvZuordnungen.Protected = false;
            this.lvZuordnungen.Size = new System.Drawing.Size(852, 117);
            this.lvZuordnungen.TabIndex = 4;
            this.lvZuordnungen.UseCompatibleStateImageBehavior = false;
            this.lvZuordnungen.View = System.Windows.Forms.View.Details;
            this.lvZuordnungen.SelectedIndexChanged += new System.EventHandler(this.lvZuordnungen_SelectedIndexChanged);
            this.lvZuordnungen.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvZuordnungen_ItemChecked);
            // 
            // ch2MatNr
            // 
            this.ch2MatNr.Text = "Mat. Nr.";
            this.ch2MatNr.Width = 100;
            // 
            // ch2ArtNr
            // 
            this.ch2ArtNr.Text = "Artikelnummer";
            this.ch2ArtNr.Width = 150;
            // 
            // ch2ArtBez
            // 
            this.ch2ArtBez.Text = "Artikel-Bezeichnung";
            this.ch2ArtBez.Width = 150;
            // 
            // ch2Text
            // 
            this.ch2Text.Text = "Textfeld";
            this.ch2Text.Width = 400;
            // 
            // buVerwerfen
            // 
            this.buVerwerfen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buVerwerfen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buVerwerfen.ImageIndex = 7;
            this.buVerwerfen.ImageList = this.imageList123;
            this.buVerwerfen.Location = new System.Drawing.Point(368, 169);
            this.buVerwerfen.Name = "buVerwerfen";
            this.buVerwerfen.Size = new System.Drawing.Size(72, 45);
            this.buVerwerfen.TabIndex = 24;
            this.buVerwerfen.Text = "Verwerfen";
            this.buVerwerfen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip.SetToolTip(this.buVerwerfen, "verwirft den neuen Artikel");
            this.buVerwerfen.UseVisualStyleBackColor = true;
            this.buVerwerfen.Visible = false;
            this.buVerwerfen.Click += new System.EventHandler(this.buVerwerfen_Click);
            // 
            // buSpeichern
            // 
            this.buSpeichern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buSpeichern.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buSpeichern.ImageIndex = 6;
            this.buSpeichern.ImageList = this.imageList123;
            this.buSpeichern.Location = new System.Drawing.Point(368, 124);
            this.buSpeichern.Name = "buSpeichern";
            this.buSpeichern.Size = new System.Drawing.Size(72, 45);
            this.buSpeichern.TabIndex = 14;
            this.buSpeichern.Text = "Speichern";
            this.buSpeichern.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip.SetToolTip(this.buSpeichern, "speichert den neuen Artikel");
            this.buSpeichern.UseVisualStyleBackColor = true;
            this.buSpeichern.Visible = false;
            this.buSpeichern.Click += new System.EventHandler(this.buSpeichern_Click);
            // 
            // tabAnsprechpartner
            // 
            this.tabAnsprechpartner.Controls.Add(this.labelAnsp);
            this.tabAnsprechpartner.Controls.Add(this.ucAnsprechpartner);
            this.tabAnsprechpartner.Controls.Add(this.lvAnsp);
            this.tabAnsprechpartner.Location = new System.Drawing.Point(4, 24);
            this.tabAnsprechpartner.Name = "tabAnsprechpartner";
            this.tabAnsprechpartner.Size = new System.Drawing.Size(853, 216);
            this.tabAnsprechpartner.TabIndex = 2;
            this.tabAnsprechpartner.Text = "Lieferadressen";
            this.tabAnsprechpartner.UseVisualStyleBackColor = true;
            // 
            // labelAnsp
            // 
            this.labelAnsp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelAnsp.AutoSize = true;
            this.labelAnsp.Location = new System.Drawing.Point(4, 194);
            this.labelAnsp.Name = "labelAnsp";
            this.labelAnsp.Size = new System.Drawing.Size(207, 15);
            this.labelAnsp.TabIndex = 14;
            this.labelAnsp.Text = "Ansprechpartner / Adresse festlegen";
            // 
            // ucAnsprechpartner
            // 
            this.ucAnsprechpartner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucAnsprechpartner.AnspID = 0;
            this.ucAnsprechpartner.Ansprechpartner = null;
            this.ucAnsprechpartner.BelegArt = GeschäftspartnerModul.BelegArt.Anfrage;
            this.ucAnsprechpartner.Firma = null;
            this.ucAnsprechpartner.Location = new System.Drawing.Point(240, 192);
            this.ucAnsprechpartner.Name = "ucAnsprechpartner";
            this.ucAnsprechpartner.Protected = true;
            this.ucAnsprechpartner.Size = new System.Drawing.Size(328, 21);
            this.ucAnsprechpartner.TabIndex = 6;
            this.ucAnsprechpartner.AuswahlGeändert += new System.EventHandler(this.ucAnsprechpartner_AuswahlGeändert);
            // 
            // lvAnsp
            // 
            this.lvAnsp.AllowColumnReorder = true;
            this.lvAnsp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvAnsp.BackColor = System.Drawing.SystemColors.Window;
            this.lvAnsp.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ch3WkAb,
            this.ch3Ansp,
            this.ch3Straße,
            this.ch3PLZ,
            this.ch3Ort,
            this.ch3Land});
            this.lvAnsp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAnsp.FullRowSelect = true;
            this.lvAnsp.GridLines = true;
            this.lvAnsp.HideSelection = false;
            this.lvAnsp.Location = new System.Drawing.Point(0, 3);
            this.lvAnsp.Name = "lvAnsp";
            this.lvAnsp.Protected = false;
            this.lvAnsp.Size = new System.Drawing.Size(852, 185);
            this.lvAnsp.TabIndex = 5;
            this.lvAnsp.UseCompatibleStateImageBehavior = false;
            this.lvAnsp.View = System.Windows.Forms.View.Details;
            this.lvAnsp.SelectedIndexChanged += new System.EventHandler(this.lvAnsp_SelectedIndexChanged);
            // 
            // ch3WkAb
            // 
            this.ch3WkAb.Text = "Werk / Abl.";
            this.ch3WkAb.Width = 100;
            // 
            // ch3Ansp
            // 
            this.ch3Ansp.Text = "Ansprechpartner";
            this.ch3Ansp.Width = 200;
            // 
            // ch3Straße
            // 
            this.ch3Straße.Text = "Adresse";
            this.ch3Straße.Width = 200;
            // 
            // ch3PLZ
            // 
            this.ch3PLZ.Text = "PLZ";
            this.ch3PLZ.Width = 100;
            // 
            // ch3Ort
            // 
            this.ch3Ort.Text = "Ort";
            this.ch3Ort.Width = 200;
            // 
            // ch3Land
            // 
            this.ch3Land.Text = "Land";
            this.ch3Land.Width = 200;
            // 
            // fenvitoSplitter
            // 
            this.fenvitoSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fenvitoSplitter.Location = new System.Drawing.Point(0, 244);
            this.fenvitoSplitter.MinExtra = 142;
            this.fenvitoSplitter.MinSize = 80;
            this.fenvitoSplitter.Name = "fenvitoSplitter";
            this.fenvitoSplitter.Size = new System.Drawing.Size(861, 12);
            this.fenvitoSplitter.TabIndex = 12;
            this.fenvitoSplitter.TabStop = false;
            // 
            // panelUnten
            // 
            this.panelUnten.Controls.Add(this.label2);
            this.panelUnten.Controls.Add(this.tbMeldungen);
            this.panelUnten.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelUnten.Location = new System.Drawing.Point(0, 256);
            this.panelUnten.Name = "panelUnten";
            this.panelUnten.Size = new System.Drawing.Size(861, 100);
            this.panelUnten.TabIndex = 13;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 15);
            this.label2.TabIndex = 12;
            this.label2.Text = "Meldungen";
            // 
            // tbMeldungen
            // 
            this.tbMeldungen.AcceptsReturn = true;
            this.tbMeldungen.AcceptsTab = true;
            this.tbMeldungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMeldungen.BackColor = System.Drawing.Color.Beige;
            this.tbMeldungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMeldungen.Location = new System.Drawing.Point(0, 25);
            this.tbMeldungen.MaxLength = 65000;
            this.tbMeldungen.Multiline = true;
            this.tbMeldungen.Name = "tbMeldungen";
            this.tbMeldungen.Protected = true;
            this.tbMeldungen.ReadOnly = true;
            this.tbMeldungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbMeldungen.Size = new System.Drawing.Size(859, 75);
            this.tbMeldungen.TabForwardHandling = false;
            this.tbMeldungen.TabIndex = 9;
            this.tbMeldungen.TabStop = false;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(709, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 15);
            this.label3.TabIndex = 15;
            this.label3.Text = "DFÜ-Datum";
            // 
            // tbÜdatum
            // 
            this.tbÜdatum.AcceptsReturn = true;
            this.tbÜdatum.AcceptsTab = true;
            this.tbÜdatum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbÜdatum.BackColor = System.Drawing.Color.Beige;
            this.tbÜdatum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbÜdatum.Location = new System.Drawing.Point(787, 16);
            this.tbÜdatum.Name = "tbÜdatum";
            this.tbÜdatum.Protected = true;
            this.tbÜdatum.ReadOnly = true;
            this.tbÜdatum.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbÜdatum.Size = new System.Drawing.Size(74, 21);
            this.tbÜdatum.TabForwardHandling = false;
            this.tbÜdatum.TabIndex = 14;
            this.tbÜdatum.TabStop = false;
            this.tbÜdatum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ucKunde
            // 
            this.ucKunde.KundenNummer = "";
            this.ucKunde.KundeValidieren = true;
            this.ucKunde.Location = new System.Drawing.Point(68, 16);
            this.ucKunde.Name = "ucKunde";
            this.ucKunde.Size = new System.Drawing.Size(280, 21);
            this.ucKunde.TabIndex = 1;
            this.ucKunde.AuswahlGeändert += new System.EventHandler(this.ucKunde_AuswahlGeändert);
            this.ucKunde.Leave += new System.EventHandler(this.ucKunde_Leave);
            // 
            // tbÜnummer
            // 
            this.tbÜnummer.AcceptsReturn = true;
            this.tbÜnummer.AcceptsTab = true;
            this.tbÜnummer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbÜnummer.BackColor = System.Drawing.Color.Beige;
            this.tbÜnummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbÜnummer.Location = new System.Drawing.Point(605, 16);
            this.tbÜnummer.Name = "tbÜnummer";
            this.tbÜnummer.Protected = true;
            this.tbÜnummer.ReadOnly = true;
            this.tbÜnummer.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbÜnummer.Size = new System.Drawing.Size(74, 21);
            this.tbÜnummer.TabForwardHandling = false;
            this.tbÜnummer.TabIndex = 10;
            this.tbÜnummer.TabStop = false;
            this.tbÜnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(509, 19);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(85, 15);
            this.label4.TabIndex = 7;
            this.label4.Text = "DFÜ-Nummer";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Kunde";
            // 
            // VDA4905dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(872, 444);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(750, 400);
            this.Name = "VDA4905dialog";
            this.Text = "Import Lieferabrufe";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabAbruf.ResumeLayout(false);
            this.tabArtikel.ResumeLayout(false);
            this.tabArtikel.PerformLayout();
            this.tabAnsprechpartner.ResumeLayout(false);
            this.tabAnsprechpartner.PerformLayout();
            this.panelUnten.ResumeLayout(false);
            this.panelUnten.PerformLayout();
            this.ResumeLayout(false);

        }

        #region IVDA4905dialog Members

        /// <summary>
        /// Explicit interface member, so callers holding an IVDA4905dialog open the dialog modally
        /// over the owner and get the base form's result.
        /// </summary>
        DialogResult IVDA4905dialog.ShowDialog(IWin32Window owner)
        {
            return base.ShowDialog(owner);
        }
        #endregion
    }
}
