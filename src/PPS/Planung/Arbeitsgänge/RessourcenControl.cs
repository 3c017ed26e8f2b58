/*
 * Shows the resources of an Arbeitsgang's Eigenleistung in an editable tree list, next to a combo
 * that chooses where cost values come from and a read-only short-text box. Init stores the
 * Arbeitsgang, syncs the combo and calls FillRessourcenView, which rebuilds the top-level rows.
 * Child rows are loaded only when a row is expanded. The add, edit, delete and cost-source
 * handlers return early unless editMode is set, and they change the Arbeitsgang through
 * AGRessourcenDialog or its Eigenleistung before refilling the view. Those handlers dereference
 * the arbeitsgang field, so Init must have run with a non-null Arbeitsgang before editing is
 * switched on.
 */
namespace PPS.Planung.Arbeitsgänge
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary;
    using WindowsControlLibrary.SpecialControls;
    using PPS.Enumerations;
    using PPS.Ressourcen.Hilfsklassen;
    using Fenvito;
    using Fenvito.Globalization;

    /// <summary>
    /// Zusammenfassende Beschreibung für RessourcenControl.
    /// </summary>		  	
    public class RessourcenControl : System.Windows.Forms.UserControl
    {
        #region Felder
        /// <summary>
        /// The Index of each header picks the SubItems cell that a value is written to, so the
        /// column order set in InitializeComponent decides which cell each value lands in.
        /// </summary>
        private System.Windows.Forms.ColumnHeader chDummy;
        private System.Windows.Forms.ColumnHeader chPosition;
        private System.Windows.Forms.ColumnHeader chTyp;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chKostenTA;
        private System.Windows.Forms.ColumnHeader chKostenTS;
        private System.Windows.Forms.ColumnHeader chKostenFix;
        /// <summary>
        /// Top-level rows carry an EigenleistungRessourcen in Tag, while expanded child rows carry
        /// an IRessourcenInterface. The handlers use this Tag type to tell the two levels apart.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.EditablePPSComponentTreeView tlvRessourcen;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Der aktuelle Arbeitsgang.
        /// </summary>
        private Arbeitsgang arbeitsgang = null;

        private FenvitoEinrichtung aktEinrichtung = null;
        private Panel panel1;
        private FenvitoLabel label6;
        private FenvitoComboBox cobKostenHerkunft;
        private Panel panel2;
        private GroupBox groupBox3;
        private FenvitoRichTextBox rtbResKurztext;
        /// <summary>
        /// Gate for the editing handlers. It is set by the EditMode setter and derived again in
        /// Init from the tree's Protected flag.
        /// </summary>
        private bool editMode;
        private ColumnHeader chTerminieren;
        /// <summary>
        /// Set to true by each round of the add loop and by an edit confirmed with OK. Nothing in
        /// this control sets it back to false.
        /// </summary>
        public bool isModified = false;

        #endregion
        #region Init

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public RessourcenControl()
        {
            // Erforderlich für die Designerunterstützung
            InitializeComponent();
            // Setting SelectedItem below raises SelectedIndexChanged. editMode is still false at
            // that point, so the handler returns before it touches the arbeitsgang field, which is
            // still null.
            aktEinrichtung = FenvitoEinrichtung.GetEinrichtung();
            cobKostenHerkunft.Items.AddRange(AgWerteAus.GetValues());
            cobKostenHerkunft.SelectedItem = AgWerteAus.AusStamm;
        }

        /// <summary>
        /// EditMode ein/ausschalten.
        /// </summary>
        public bool EditMode
        {
            // Write-only property. It protects the tree and the combo but leaves the short-text
            // box as it is.
            set
            {
                editMode = value;
                tlvRessourcen.Protected = !editMode;
                this.cobKostenHerkunft.Protected = !editMode;
            }
        }

        /// <summary>
        /// Kostenherkunft.
        /// </summary>
        public ComboBox KostenHerkunft
        {
            // Returns the combo itself, so callers can read its selection or attach their own
            // handlers.
            get { return this.cobKostenHerkunft; }
        }

        /// <summary>
        /// Die Ressourcen sind rein lesend.
        /// </summary>
        public void SetReadOnly()
        {
            // Unlike EditMode, this also protects the short-text box. The editMode field is not
            // changed here, but the next Init derives it from the tree's new Protected state.
            this.cobKostenHerkunft.Protected = true;
            this.tlvRessourcen.Protected = true;
            this.rtbResKurztext.Protected = true;
        }

        /// <summary>
        /// Gibt an, ob die Ressourcenliste vom Benutzer geändert wurde.
        /// </summary>
        public bool IsChangedByUser()
        {
            // Passes the call on to the tree list's own change tracking.
            return tlvRessourcen.IsChangedByUser();
        }
        #endregion
        #region Laden und Zeichnen

        /// <summary>
        /// Initialisiert das control anhand eines Arbeitsgangs.
        /// </summary>
        /// <param name="arbeitsgang">Das anzuzeigende Kapazitätsobjekt.</param>
        public void Init(Arbeitsgang arbeitsgang)
        {
            // The list is cleared before the null check, so a null Arbeitsgang leaves an empty
            // view. In that case the earlier value of the arbeitsgang field is kept.
            tlvRessourcen.Empty();
            if (arbeitsgang == null)
            { // Kommt ggf. in Vorgangsverwaltung vor!
                return;
            }
            this.arbeitsgang = arbeitsgang;
            // Keeps cobKostenHerkunft_SelectedIndexChanged inert while the combo is synced below.
            // Without it, the handler would write WerteAusStamm back and could ask the user to
            // reconcile costs.
            editMode = false;

            this.cobKostenHerkunft.FireDirtyOn = false;
            // WerteAusStamm true selects AusStamm, and false selects Fix.
            this.cobKostenHerkunft.SelectedItem = this.arbeitsgang.WerteAusStamm ? AgWerteAus.AusStamm : AgWerteAus.Fix;
            this.cobKostenHerkunft.FireDirtyOn = true;
            

            // Afterwards editMode follows the tree's protection, so an earlier EditMode setting is
            // kept. Protection of the tree and combo is left as it was.
            editMode = !tlvRessourcen.Protected;
            FillRessourcenView();

            // The short text is always read-only after Init, whatever EditMode was set to.
            this.rtbResKurztext.Protected = true;
        }
        /// <summary>
        /// Füllt die Ressourcenliste mit den Ressourcentemplate-Items.
        /// </summary>
        private void FillRessourcenView()
        {
            // Each call rebuilds every row from arbeitsgang.Eigenleistung.Ressourcen. Any expanded
            // child rows are dropped and have to be loaded again.
            tlvRessourcen.Empty();
            // Positions start at 10 and step by 10, so three resources get "10", "20" and "30".
            int pos = 10;
            foreach (EigenleistungRessourcen elr in arbeitsgang.Eigenleistung.Ressourcen)
            {
                // The string array is sized to the column count, so a sub-item exists for every
                // column index assigned below.
                System.Windows.Forms.TreeListViewItem tlvi = new System.Windows.Forms.TreeListViewItem(new string[this.tlvRessourcen.Columns.Count]);
                if (elr.Ressource is IExpandable)
                {
                    // An empty child only gives the row an expand glyph. UnterRessourcenEinfügen
                    // clears it out when the row is expanded.
                    tlvi.Items.Add("");
                }
                tlvi.SubItems[chDummy.Index].Text = Sprachtools.Translate("Struktur");
                tlvi.SubItems[chPosition.Index].Text = pos.ToString();
                tlvi.SubItems[chNummer.Index].Text = elr.Ressource.Nummer;
                tlvi.SubItems[chBezeichnung.Index].Text = elr.Ressource.Bezeichnung;
                tlvi.SubItems[chTyp.Index].Text = Strukturen.GetStrukturTypName(elr.Ressource.StrukturTyp);
                tlvi.SubItems[chKostenFix.Index].Text = Format.NKSMinAnzeige(elr.KostenFix);
                tlvi.SubItems[chTerminieren.Index].Text = elr.BeimTerminierenBerücksichtigen ? Sprachtools.Translate("Ja") : Sprachtools.Translate("Nein");
                // The TA cost is shown only for set-up resources (Einrichter); any other resource
                // shows "-".
                if (elr.Einrichter)
                {
                    tlvi.SubItems[chKostenTA.Index].Text = Format.NKSMinAnzeige(elr.KostenTAmin);
                }
                else
                {
                    tlvi.SubItems[chKostenTA.Index].Text = Sprachtools.Translate("-");
                }
                // The TS cost is shown only for processing resources (Bearbeiter). A human
                // resource shows the wage rate and any other type shows the machine rate.
                // Resources that are not Bearbeiter show "-".
                if (elr.Bearbeiter && RessourcenHilfsklasse.IsHumanRessource(elr.Ressource.StrukturTyp))
                {
                    tlvi.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(elr.KostenTSminLohn);
                }
                else if (elr.Bearbeiter && !RessourcenHilfsklasse.IsHumanRessource(elr.Ressource.StrukturTyp))
                {
                    tlvi.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(elr.KostenTSminMasch);
                }
                else
                {
                    tlvi.SubItems[chKostenTS.Index].Text = Sprachtools.Translate("-");
                }
                // This Tag lets the edit, delete and selection handlers work with the underlying
                // EigenleistungRessourcen.
                tlvi.Tag = elr;
                tlvRessourcen.Items.Add(tlvi);
                pos += 10;
            }
            tlvRessourcen.SortBy(chPosition.Index, true);
        }
        /// <summary>
        /// Fügt einem TreeListViewItem untergeordnete Items hinzu.
        /// </summary>
        /// <param name="tlviParent">Der übergeordnete TreeListViewItem.</param>
        /// <param name="elr">Die Parent-Ressource die die untergeordneten Ressourcen enthält.</param>
        private void UnterRessourcenEinfügen(TreeListViewItem tlviParent, EigenleistungRessourcen elr)
        {
            // Clearing removes the placeholder or any earlier load, so each expansion fetches the
            // children again through ReferenzierteObjekteLaden. Sortable is switched off so the
            // children stay in load order.
            tlviParent.Items.Clear();
            tlviParent.Items.Sortable = false;
            int pos = 10;
            foreach (IRessourcenInterface childRessource in ((IExpandable)elr.Ressource).ReferenzierteObjekteLaden())
            {
                System.Windows.Forms.TreeListViewItem tlvi = new System.Windows.Forms.TreeListViewItem(new string[this.tlvRessourcen.Columns.Count]);
                tlvi.SubItems[chDummy.Index].Text = Sprachtools.Translate("Struktur");
                // A child position joins the parent's position and its own step. For example, the
                // second child under parent "20" becomes "20-20".
                tlvi.SubItems[chPosition.Index].Text = Sprachtools.Translate("{0}-{1}", tlviParent.SubItems[chPosition.Index].Text, pos.ToString());
                tlvi.SubItems[chNummer.Index].Text = childRessource.Nummer;
                tlvi.SubItems[chBezeichnung.Index].Text = childRessource.Bezeichnung;
                tlvi.SubItems[chTyp.Index].Text = Strukturen.GetStrukturTypName(childRessource.StrukturTyp);
                // Costs come from the child's Kostenobjekt. The Einrichter, Bearbeiter and
                // human-resource checks use the parent elr, not the child.
                tlvi.SubItems[chKostenFix.Index].Text = Format.NKSMinAnzeige(childRessource.Kostenobjekt.KostenFix);
                if (elr.Einrichter)
                {
                    tlvi.SubItems[chKostenTA.Index].Text = Format.NKSMinAnzeige(childRessource.Kostenobjekt.KostenTA);
                }
                else
                {
                    tlvi.SubItems[chKostenTA.Index].Text = Sprachtools.Translate("-");
                }
                if (elr.Bearbeiter && RessourcenHilfsklasse.IsHumanRessource(elr.Ressource.StrukturTyp))
                {
                    tlvi.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(childRessource.Kostenobjekt.KostenTSLohn);
                }
                else if (elr.Bearbeiter && !RessourcenHilfsklasse.IsHumanRessource(elr.Ressource.StrukturTyp))
                {
                    tlvi.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(childRessource.Kostenobjekt.KostenTSMasch);
                }
                else
                {
                    tlvi.SubItems[chKostenTS.Index].Text = Sprachtools.Translate("-");
                }
                // A child Tag is not an EigenleistungRessourcen, so editing ignores the row,
                // deleting refuses it and the short text is cleared.
                tlvi.Tag = childRessource;
                tlviParent.Items.Add(tlvi);
                pos += 10;
            }
        }

        /// <summary>
        /// Sortierung der Ressourcenliste aus Datenbank laden.
        /// </summary>
        /// <returns>True wenn alles geklappt hat, sonst false.</returns>
        public bool Load_CustomSortColumn(DB_Connection DBConn)
        {
            return tlvRessourcen.Load_CustomSortColumn(DBConn);
        }
        /// <summary>
        /// Sortierung der Ressourcenliste sichern.
        /// </summary>
        public void SaveListViewColumns()
        {
            tlvRessourcen.SaveListViewColumns();
        }
        #endregion
        #region Event-Handler

        private void tlvRessourcen_ItemActivate(object sender, System.EventArgs e)
        {
            // With several rows selected, only the first one is edited.
            if (tlvRessourcen.SelectedItems.Count != 0)
            {
                this.tlvRessourcen_ItemBearbeiten(sender, new ListViewEditEventArgs(tlvRessourcen.SelectedItems[0]));
            }
        }
        /// <summary>
        /// Fügt eine neue Komponente in den Ressourcenbaum ein.
        /// </summary>
        /// <param name="sender">Der Auslöser des Ereignisses.</param>
        /// <param name="e">Die Eventargs.</param>
        private void tlvRessourcen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (!editMode) { return; }

            // The tree is collapsed before the dialog opens, which drops any loaded child rows.
            tlvRessourcen.CollapseAll();
            DialogResult res = DialogResult.OK;
            // After each OK the dialog opens again with a fresh EigenleistungRessourcen, so
            // several resources can be added in a row. The first non-OK result ends the loop.
            // isModified is set and the view is refilled in every round, including the cancelled
            // last one.
            while (res == DialogResult.OK)
            {
                isModified = true;
                EigenleistungRessourcen elr = new EigenleistungRessourcen(this.arbeitsgang, arbeitsgang.Eigenleistung.EigenleistungID);
                AGRessourcenDialog dlg = new AGRessourcenDialog(elr, arbeitsgang, true);
                res = dlg.ShowDialog();
                dlg.Dispose();
                FillRessourcenView();
            }
        }
        /// <summary>
        /// Bearbeitet die aktuelle Komponente im Ressourcenbaum.
        /// </summary>
        /// <param name="sender">Der Auslöser des Ereignisses.</param>
        /// <param name="e">Die Eventargs.</param>
        private void tlvRessourcen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (!editMode) { return; }
            // Child rows are not edited; the handler returns without opening the dialog.
            if (!(e.Item.Tag is EigenleistungRessourcen))
            {
                return;
            }
            EigenleistungRessourcen elr = (EigenleistungRessourcen)e.Item.Tag;
            if (elr != null)
            {
                tlvRessourcen.CollapseAll();
                AGRessourcenDialog dlg = new AGRessourcenDialog(elr, arbeitsgang, false);
                DialogResult res = dlg.ShowDialog();
                dlg.Dispose();
                // The view is refreshed and the control marked modified only when the dialog
                // returns OK.
                if (res == DialogResult.OK)
                {
                    isModified = true;
                    FillRessourcenView();
                }
            }
        }
        /// <summary>
        /// Löscht die aktuelle Komponente aus dem Ressourcenbaum.
        /// </summary>
        /// <param name="sender">Der Auslöser des Ereignisses.</param>
        /// <param name="e">Die Eventargs.</param>
        private void tlvRessourcen_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (!editMode) { return; }

            // Only top-level rows are collected, because only their Tag is an
            // EigenleistungRessourcen.
            List<EigenleistungRessourcen> selObjects = new List<EigenleistungRessourcen>();
            foreach (TreeListViewItem itm in tlvRessourcen.SelectedItems)
            {
                if (itm.Tag is EigenleistungRessourcen)
                {
                    selObjects.Add((EigenleistungRessourcen)itm.Tag);
                }
            }
            // When the selection holds only child rows, the user is told that only first-level
            // resources can be removed, and nothing is deleted.
            if (selObjects.Count == 0 && tlvRessourcen.SelectedItems.Count > 0)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Es können nur die Ressourcen aus der ersten Ebene entfernt werden!\n Löschen Sie diese bitte in der zugehörigen Ressource!"));
                return;
            }
            if (selObjects.Count > 0)
            {
                // The confirmation text is singular for one resource and plural for more than one.
                // Answering No cancels the whole deletion.
                if (DialogResult.No == MessageBox.Show(Sprachtools.Translate(selObjects.Count > 1 ? "Sollen diese Ressourcen wirklich entfernt werden?" : "Soll diese Ressource wirklich entfernt werden?"), Sprachtools.Translate("Achtung"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
                {
                    return;
                }
                foreach (EigenleistungRessourcen elr in selObjects)
                {
                    if (elr != null)
                    {
                        // Removes the entry from the Eigenleistung. The view is rebuilt once after
                        // all selected entries are gone.
                        arbeitsgang.Eigenleistung.RemoveEigenleistungRessource(elr);
                    }
                }
                FillRessourcenView();
            }
            else if (tlvRessourcen.SelectedItems.Count > 0)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Es können nur die Ressourcen aus der ersten Ebene entfernt werden.\r\n Löschen Sie diese bitte in der zugehörigen Ressource."));
            }
        }
        /// <summary>
        /// Zeigt den Kurztext der gewählte Ressource.
        /// </summary>
        /// <param name="sender">Der Auslöser des Ereignisses.</param>
        /// <param name="e">Die Eventargs.</param>
        private void tlvRessourcen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a top-level row shows its short text. A child row, or an empty selection,
            // clears the box.
            if (tlvRessourcen.SelectedItems.Count > 0 && tlvRessourcen.SelectedItems[0].Tag is EigenleistungRessourcen)
            {
                EigenleistungRessourcen elr = tlvRessourcen.SelectedItems[0].Tag as EigenleistungRessourcen;
                if (elr != null)
                {
                    this.rtbResKurztext.Text = elr.KurzText;
                }
                else
                {
                    this.rtbResKurztext.Text = Sprachtools.Translate("");
                }
            }
            else
            {
                this.rtbResKurztext.Text = Sprachtools.Translate("");
            }
        }
        /// <summary>
        /// Behandelt das Expandieren von Treelistview-Items.
        /// </summary>
        /// <param name="sender">Der Auslöser des Ereignisses.</param>
        /// <param name="e">Die Eventargs.</param>
        private void tlvRessourcen_BeforeExpand(object sender, TreeListViewCancelEventArgs e)
        {
            TreeListViewItem tlvi = e.Item;
            if (tlvi.Tag != null && tlvi.Tag is EigenleistungRessourcen)
            {
                EigenleistungRessourcen elr = tlvi.Tag as EigenleistungRessourcen;
                if (elr.Ressource is IExpandable)
                {
                    // Runs each time a row is expanded, so children are loaded anew every time.
                    UnterRessourcenEinfügen(tlvi, elr);
                }
            }
        }
        /// <summary>
        /// Behandelt die Auswahl des Kostenherkunft.
        /// </summary>
        /// <param name="sender">Der Auslöser des Ereignisses.</param>
        /// <param name="e">Die Eventargs.</param>
        private void cobKostenHerkunft_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Programmatic selections made in the constructor and in Init arrive while editMode is
            // false, so they are ignored here.
            if (!editMode) { return; }
            // Fix sets WerteAusStamm to false with no prompt.
            if (this.cobKostenHerkunft.SelectedItem == AgWerteAus.Fix)
            {
                this.arbeitsgang.WerteAusStamm = false;
            }
            else if (this.cobKostenHerkunft.SelectedItem == AgWerteAus.AusStamm)
            {
                // The flag is set to true before the question is asked. If the user answers No,
                // the flag stays true but the cost values are not updated.
                this.arbeitsgang.WerteAusStamm = true;
                if (DialogResult.Yes == MessageBox.Show(Sprachtools.Translate("Wollen Sie wirklich einen Abgleich der Kosten mit den Stammdaten durchführen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    // Takes the costs from the master data and then refills the view so the new
                    // values appear.
                    arbeitsgang.UpdateKostenEigenleistungRessourcen();
                    FillRessourcenView();
                }
            }
        }

        #endregion
        #region Allg. Methoden
        /// <summary>
        /// Bereinigt alle verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components. It is disposed only on an explicit
            // Dispose call, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.tlvRessourcen = new WindowsControlLibrary.SpecialControls.EditablePPSComponentTreeView();
            this.chDummy = new System.Windows.Forms.ColumnHeader();
            this.chPosition = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chKostenTA = new System.Windows.Forms.ColumnHeader();
            this.chKostenTS = new System.Windows.Forms.ColumnHeader();
            this.chKostenFix = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.cobKostenHerkunft = new WindowsControlLibrary.FenvitoComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rtbResKurztext = new WindowsControlLibrary.FenvitoRichTextBox();
            this.chTerminieren = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            this.tlvRessourcen.AllowColumnReorder = true;
            this.tlvRessourcen.BackColor = System.Drawing.SystemColors.Window;
            this.tlvRessourcen.CollapseOnDblClick = true;
            this.tlvRessourcen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDummy,
            this.chPosition,
            this.chTyp,
            this.chNummer,
            this.chBezeichnung,
            this.chKostenTA,
            this.chKostenTS,
            this.chKostenFix,
            this.chTerminieren});
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.tlvRessourcen.Comparer = treeListViewItemCollectionComparer1;
            this.tlvRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvRessourcen.GridLines = true;
            this.tlvRessourcen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvRessourcen.HideSelection = false;
            this.tlvRessourcen.IsSortable = false;
            this.tlvRessourcen.Location = new System.Drawing.Point(0, 0);
            this.tlvRessourcen.MultiSelect = true;
            this.tlvRessourcen.Name = "tlvRessourcen";
            this.tlvRessourcen.NeuItemActivated = true;
            this.tlvRessourcen.Protected = false;
            this.tlvRessourcen.Size = new System.Drawing.Size(616, 120);
            this.tlvRessourcen.SucheErmöglichen = false;
            this.tlvRessourcen.TabIndex = 3;
            this.tlvRessourcen.UseCompatibleStateImageBehavior = false;
            this.tlvRessourcen.ItemActivate += new System.EventHandler(this.tlvRessourcen_ItemActivate);
            this.tlvRessourcen.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.tlvRessourcen_ItemHinzufügen);
            this.tlvRessourcen.SelectedIndexChanged += new System.EventHandler(this.tlvRessourcen_SelectedIndexChanged);
            this.tlvRessourcen.BeforeExpand += new System.Windows.Forms.TreeListViewCancelEventHandler(this.tlvRessourcen_BeforeExpand);
            this.tlvRessourcen.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.tlvRessourcen_ItemLöschen);
            this.tlvRessourcen.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.tlvRessourcen_ItemBearbeiten);
            // 
            // chDummy
            // 
            this.chDummy.Tag = "Struktur";
            this.chDummy.Text = "";
            this.chDummy.Width = 45;
            // 
            // chPosition
            // 
            this.chPosition.Text = "Position";
            this.chPosition.Width = 75;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 65;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 91;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 94;
            // 
            // chKostenTA
            // 
            this.chKostenTA.Text = "Kosten TA/min";
            this.chKostenTA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenTA.Width = 92;
            // 
            // chKostenTS
            // 
            this.chKostenTS.Text = "Kosten TS/min";
            this.chKostenTS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenTS.Width = 93;
            // 
            // chKostenFix
            // 
            this.chKostenFix.Text = "fixe Kosten";
            this.chKostenFix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenFix.Width = 69;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.cobKostenHerkunft);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(616, 32);
            this.panel1.TabIndex = 24;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(0, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(96, 24);
            this.label6.TabIndex = 22;
            this.label6.Text = "Werte benutzen ";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobKostenHerkunft
            // 
            this.cobKostenHerkunft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobKostenHerkunft.Location = new System.Drawing.Point(104, 0);
            this.cobKostenHerkunft.Name = "cobKostenHerkunft";
            this.cobKostenHerkunft.Size = new System.Drawing.Size(304, 21);
            this.cobKostenHerkunft.TabIndex = 21;
            this.cobKostenHerkunft.SelectedIndexChanged += new System.EventHandler(this.cobKostenHerkunft_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tlvRessourcen);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 32);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(616, 120);
            this.panel2.TabIndex = 25;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rtbResKurztext);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 152);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(616, 208);
            this.groupBox3.TabIndex = 27;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Kurztext";
            // 
            // rtbResKurztext
            // 
            this.rtbResKurztext.AcceptsTab = true;
            this.rtbResKurztext.BackColor = System.Drawing.Color.Beige;
            this.rtbResKurztext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbResKurztext.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rtbResKurztext.HideSelection = false;
            this.rtbResKurztext.Location = new System.Drawing.Point(3, 16);
            this.rtbResKurztext.Name = "rtbResKurztext";
            this.rtbResKurztext.Protected = true;
            this.rtbResKurztext.ReadOnly = true;
            this.rtbResKurztext.Size = new System.Drawing.Size(610, 189);
            this.rtbResKurztext.TabIndex = 0;
            this.rtbResKurztext.TabStop = false;
            this.rtbResKurztext.Text = "";
            // 
            // chTerminieren
            // 
            this.chTerminieren.Text = "Term.";
            this.chTerminieren.Width = 50;
            // 
            // RessourcenControl
            // 
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "RessourcenControl";
            this.Size = new System.Drawing.Size(616, 360);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
