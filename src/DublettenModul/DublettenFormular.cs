/*
 * Runs a duplicate search over one of four record sets (customers, suppliers, articles or supplier
 * catalogues) and shows its progress. Choosing a table in the combo box creates a matching
 * duplicate object, subscribes to its three events, and fills the left list with that object's
 * field names, keeping each column name in the item's Tag. The user moves fields to the right list
 * and sets a match threshold on the track bar. Start copies the chosen Tags into suchfelder and
 * calls the object's Testen method by reflection. Progress events update the labels, and the exit
 * event opens the object's result form and clears the running flag that guards Start and Cancel.
 */
namespace DublettenModul
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using DublettenModul.ArtikelDubl;
    using DublettenModul.Base;
    using DublettenModul.Kunden;
    using DublettenModul.LieferantenDubl;
    using DublettenModul.LieferantenKatalogDubl;
    using LieferantenModul;
    using Fenvito.Dal.Schema;
    using Fenvito.Globalization;
    using CallaTia;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.BaseControls.ListViewControl;

    /// <summary>
    /// The form keeps the current duplicate object in obj as a plain object. Because the four
    /// duplicate classes are only known by reflection or by explicit casts, any new table type
    /// needs the same public members: textColumns or TextColumns, the events fortgeschritten,
    /// objerstellt and thexit, and the methods Testen, ShowForm and SetExit.
    /// </summary>
    public class DublettenFormular : FenvitoFormular
    {
        #region Fields

        /// <summary>
        /// Defines the las
        /// </summary>
        private LieferantenartikelstammTable las = Fenvito.Dal.Schema.Tables.Lieferantenartikelstamm;

        /// <summary>
        /// Defines the ktab
        /// </summary>
        private KundenTable ktab = Fenvito.Dal.Schema.Tables.Kunden;

        /// <summary>
        /// Defines the batab
        /// </summary>
        private BasisartikelTable batab = Fenvito.Dal.Schema.Tables.Basisartikel;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DublettenFormular"/> class.
        /// </summary>
        public DublettenFormular()
            : base(LizenzTyp.Duplikate, "1E")
        {
            // Lizenz muss auf alle fälle abgefragt werden, wenn keine vorhanden, kein laden   
            InitializeComponent();
            // Without a logged-in user the constructor stops after InitializeComponent. The combo
            // box then stays empty, suchfelder stays null, dsPermSet is never created, and buStart
            // and buCancel stay in the positions set by the designer.
            if (Benutzerverwaltung.User.Current == null)
            {
                return;
            }

            // The parameters are ignored by the override below, so null and false only satisfy the
            // signature.
            this.InitFenvitoBaseClass(null, null, false);
            this.suchfelder = new ArrayList();
            // Setting 90 differs from the designer value of 60, so ValueChanged fires and
            // lbÜberWert shows "90 %" instead of its designer text.
            this.trackBar1.Value = 90;
            // These four strings must match the case labels in cobTabelle_SelectedIndexChanged
            // exactly; any other text falls into the default branch and creates no duplicate
            // object.
            this.cobTabelle.Items.Add("Kunden");
            this.cobTabelle.Items.Add("Lieferanten");
            this.cobTabelle.Items.Add("Artikel");
            this.cobTabelle.Items.Add("Lieferanten Kataloge");
            // The picker is limited to suppliers because its selection filters the supplier
            // catalogue table by LieferantID.
            this.picklieferant.Typ = WindowsControlLibrary.LieferantenTyp.Lieferant;
            // InitializeComponent appends buStart and buCancel after the base toolbar buttons.
            // Removing and reinserting them moves Start to index 0 and Cancel to index 1.
            this.toolBar.Buttons.Remove(this.buStart);
            this.toolBar.Buttons.Insert(0, this.buStart);
            this.toolBar.Buttons.Remove(this.buCancel);
            this.toolBar.Buttons.Insert(1, this.buCancel);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The InitFenvitoBaseClass
        /// </summary>
        /// <param name="suchPanel">The suchPanel<see cref="WindowsControlLibrary.SuchPanel"/></param>
        /// <param name="tabControl">The tabControl<see cref="TabControl"/></param>
        /// <param name="suche">The suche<see cref="bool"/></param>
        protected override void InitFenvitoBaseClass(WindowsControlLibrary.SuchPanel suchPanel,
            TabControl tabControl, bool suche)
        {
            // The permission set is built from the role and licence type already held by the base
            // class. Dispose releases it.
            dsPermSet = new DatensatzPermSet(base.Rolle, base.LizenzTyp, false);
            // The base role is also copied into aktRolle.
            this.aktRolle = base.Rolle;
        }

        /// <summary>
        /// The Dispose
        /// </summary>
        /// <param name="disposing">The disposing<see cref="bool"/></param>
        protected override void Dispose(bool disposing)
        {
            // dsPermSet is disposed whether or not disposing is true. It stays null if the
            // constructor returned early, and the check covers that case.
            if (this.dsPermSet != null)
            {
                this.dsPermSet.Dispose();
            }

            // Designer components, which include imageList1, are released only on an explicit
            // dispose and not during finalization.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
                this.components = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The ClearProgress
        /// </summary>
        private void ClearProgress()
        {
            // Resets the duplicate count, the elapsed time, the record counter and the progress
            // bar before a new table is loaded. Callers overwrite lbfortschritt with the record
            // count straight afterwards.
            this.lbDubletten.Text = Sprachtools.Translate("");
            this.lbsuchzeit.Text = Sprachtools.Translate("");
            this.lbfortschritt.Text = Sprachtools.Translate("Datensatz :");
            this.progressBar1.Value = 0;
        }

        /// <summary>
        /// The btnAlle_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void btnAlle_Click(object sender, EventArgs e)
        {
            int i;

            ListViewItem ite;
            // Moving every field needs exactly one selected item in the source list. If the
            // available list has none or several selected, the chosen list is checked next, and if
            // neither list has exactly one selected item nothing happens.
            if (this.lvVerfügbareFelder.SelectedItems.Count == 1)
            {
                for (i = 0; i < this.lvVerfügbareFelder.Items.Count; i++)
                {
                    ite = new ListViewItem(new string[this.lvGewählteFelder.Columns.Count]);
                    // A ListViewItem cannot belong to two ListViews at once, so each item is
                    // cloned before it is added to the other list.
                    ite = (ListViewItem)this.lvVerfügbareFelder.Items[i].Clone();

                    this.lvGewählteFelder.Items.Add(ite);
                }

                // The source list is emptied only after every clone has been added, because
                // clearing first would leave nothing to copy.
                this.lvVerfügbareFelder.Items.Clear();
            }
            else if (this.lvGewählteFelder.SelectedItems.Count == 1)
            {
                // This is the reverse direction: every chosen field goes back to the available
                // list.
                for (i = 0; i < this.lvGewählteFelder.Items.Count; i++)
                {
                    ite = new ListViewItem(new string[this.lvVerfügbareFelder.Columns.Count]);
                    ite = (ListViewItem)this.lvGewählteFelder.Items[i].Clone();

                    this.lvVerfügbareFelder.Items.Add(ite);
                }

                this.lvGewählteFelder.Items.Clear();
            }
        }

        /// <summary>
        /// The btneinzeln_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void btneinzeln_Click(object sender, EventArgs e)
        {
            int i;
            ListViewItem ite;
            // The available list is checked first, so the selection handlers below must clear the
            // other list's selection, or a click would always move items from left to right.
            if (this.lvVerfügbareFelder.SelectedItems.Count > 0)
            {
                // Remove shrinks SelectedItems, so the loop runs from the last selected item
                // down to the first.
                for (i = this.lvVerfügbareFelder.SelectedItems.Count - 1; i >= 0; i--)
                {
                    ite = new ListViewItem(new string[this.lvGewählteFelder.Columns.Count]);
                    ite = (ListViewItem)this.lvVerfügbareFelder.SelectedItems[i].Clone();
                    this.lvGewählteFelder.Items.Add(ite);
                    this.lvVerfügbareFelder.SelectedItems[i].Remove();
                }

                // Both lists are re-sorted by column 0 after the move, so returned fields fall
                // back into their sorted place.
                this.lvVerfügbareFelder.SortBy(0, true);
                this.lvGewählteFelder.SortBy(0, true);
            }
            else if (this.lvGewählteFelder.SelectedItems.Count > 0)
            {
                // This loop also runs from the last selected item down to the first, because each
                // Remove shrinks SelectedItems.
                for (i = this.lvGewählteFelder.SelectedItems.Count - 1; i >= 0; i--)
                {
                    ite = new ListViewItem(new string[this.lvVerfügbareFelder.Columns.Count]);
                    ite = (ListViewItem)this.lvGewählteFelder.SelectedItems[i].Clone();
                    this.lvVerfügbareFelder.Items.Add(ite);

                    this.lvGewählteFelder.SelectedItems[i].Remove();
                }

                this.lvVerfügbareFelder.SortBy(0, true);
                this.lvGewählteFelder.SortBy(0, true);
            }
        }

        /// <summary>
        /// The lvVerfügbareFelder_SelectedIndexChanged
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void lvVerfügbareFelder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler is also wired to the list's Enter event. The Focused check keeps a
            // selection change caused by code in the other handler from swapping the images again.
            if (this.lvVerfügbareFelder.Focused)
            {
                // Images 0 and 2 are used while the available list is active, and images 1 and 3
                // while the chosen list is active (see the other handler).
                this.btneinzeln.Image = this.imageList1.Images[0];
                this.btnAlle.Image = this.imageList1.Images[2];
                if (this.lvGewählteFelder.SelectedItems.Count > 0)
                {
                    // Only the first selected item in the other list is deselected. A
                    // multi-selection there keeps its remaining items.
                    this.lvGewählteFelder.SelectedItems[0].Selected = false;
                }
            }
        }

        /// <summary>
        /// The lvGewählteFelder_SelectedIndexChanged
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void lvGewählteFelder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lvGewählteFelder.Focused)
            {
                this.btneinzeln.Image = this.imageList1.Images[1];
                this.btnAlle.Image = this.imageList1.Images[3];
                if (this.lvVerfügbareFelder.SelectedItems.Count > 0)
                {
                    this.lvVerfügbareFelder.SelectedItems[0].Selected = false;
                }
            }
        }

        /// <summary>
        /// The lvVerfügbareFelder_ItemActivate
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void lvVerfügbareFelder_ItemActivate(object sender, EventArgs e)
        {
            // A double-click or Enter on an item moves the current selection through the
            // single-move handler, which decides the direction from which list has a selection.
            this.btneinzeln_Click(sender, e);
        }

        /// <summary>
        /// The lvGewählteFelder_ItemActivate
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void lvGewählteFelder_ItemActivate(object sender, EventArgs e)
        {
            this.btneinzeln_Click(sender, e);
        }

        /// <summary>
        /// The getTestMethod
        /// </summary>
        /// <param name="o">The o<see cref="object"/></param>
        private void getTestMethod(object o)
        {
            // Testen is found by name on the runtime type of the duplicate object. If no public
            // method has that name, m is null and Invoke throws; toolBar_ButtonClick catches this
            // and resets running.
            var m = o.GetType().GetMethod("Testen");
            // Arguments are the threshold from 60 to 100 and the list of column names built from
            // the chosen items' Tags.
            m.Invoke(o, new object[] { this.trackBar1.Value, this.suchfelder });
        }

        /// <summary>
        /// The ShowDialogMethod
        /// Ruft Methode Dubletten Dialog für alle (Artikel,Kunden,Lieferanten, LieferantenArtikel) auf
        /// </summary>
        /// <param name="o">The o<see cref="object"/></param>
        private void ShowDialogMethod(object o)
        {
            // ShowForm is called with no arguments; it is reached only through the thexit event.
            var m = o.GetType().GetMethod("ShowForm");
            m.Invoke(o, null);
        }

        /// <summary>
        /// The cobTabelle_SelectedIndexChanged
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void cobTabelle_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i;
            ListViewItem item;
            // Each branch replaces obj with a new duplicate object, clears both field lists and
            // the progress display, shows the record count for the table, and attaches the three
            // progress and exit handlers.
            switch (this.cobTabelle.Text)
            {
                case "Kunden": // Kunden erstellen und feldnamen  in Verfügbare einfügen
                    this.obj = new DubletteKunden();
                    this.lblieferant.Visible = false;
                    this.picklieferant.Visible = false;
                    this.ClearProgress();
                    // The count uses the customer table filtered by type value 1; the Lieferanten
                    // branch queries the same table with value 2.
                    this.lbfortschritt.Text = "Datensätze : " + this.dbConn.gettext(
                        "select count(*) from " + this.ktab.TableName + " where " + this.ktab.eTyp.ColumnName + " = 1");
                    this.lvVerfügbareFelder.Items.Clear();
                    this.lvGewählteFelder.Items.Clear();

                    ((DubletteKunden)this.obj).fortgeschritten += this.fortgeschritten;
                    ((DubletteKunden)this.obj).objerstellt += this.DublettenFormular_objerstellt;
                    ((DubletteKunden)this.obj).thexit += this.DublettenFormular_thexit;

                    // textColumns[1] holds the display names and textColumns[0] the column names
                    // at the same index, so the two lists must have at least equal length.
                    for (i = 0; i < ((DubletteKunden)this.obj).textColumns[1].Count; i++)
                    {
                        item = new ListViewItem(new string[this.lvVerfügbareFelder.Columns.Count]);
                        item.SubItems[this.chAlleFeldname.Index].Text = ((DubletteKunden)this.obj).textColumns[1][i].ToString();
                        // The Tag carries the column name that later goes into suchfelder; the
                        // visible text only shows the display name.
                        item.Tag = ((DubletteKunden)this.obj).textColumns[0][i].ToString();
                        this.lvVerfügbareFelder.Items.Add(item);
                    }

                    this.lvVerfügbareFelder.SortBy(0, true);
                    break;

                case "Lieferanten":// Lieferanten erstellen und feldnamen  in Verfügbare einfügen
                    this.obj = new DubletteLieferanten();
                    this.lblieferant.Visible = false;
                    this.picklieferant.Visible = false;
                    this.ClearProgress();
                    this.lbfortschritt.Text = "Datensätze : " + this.dbConn.gettext(
                        "select count(*) from " + this.ktab.TableName + " where " + this.ktab.eTyp.ColumnName + " = 2");
                    this.lvVerfügbareFelder.Items.Clear();
                    this.lvGewählteFelder.Items.Clear();

                    ((DubletteLieferanten)this.obj).fortgeschritten += this.fortgeschritten;
                    ((DubletteLieferanten)this.obj).objerstellt += this.DublettenFormular_objerstellt;
                    ((DubletteLieferanten)this.obj).thexit += this.DublettenFormular_thexit;

                    for (i = 0; i < ((DubletteLieferanten)this.obj).textColumns[1].Count; i++)
                    {
                        item = new ListViewItem(new string[this.lvVerfügbareFelder.Columns.Count]);
                        item.SubItems[this.chAlleFeldname.Index].Text = ((DubletteLieferanten)this.obj).textColumns[1][i].ToString();
                        item.Tag = ((DubletteLieferanten)this.obj).textColumns[0][i].ToString();
                        this.lvVerfügbareFelder.Items.Add(item);
                    }

                    this.lvVerfügbareFelder.SortBy(0, true);
                    break;

                case "Artikel": // artikel erstellen und feldnamen  in Verfügbare einfügen
                    this.obj = new DubletteArtikel();
                    this.lblieferant.Visible = false;
                    this.picklieferant.Visible = false;
                    this.ClearProgress();
                    // Articles are counted from the base article table with no filter.
                    this.lbfortschritt.Text = "Datensätze : " + this.dbConn.gettext(
                        "select count(*) from " + this.batab.TableName);
                    this.lvVerfügbareFelder.Items.Clear();
                    this.lvGewählteFelder.Items.Clear();

                    ((DubletteArtikel)this.obj).fortgeschritten += this.fortgeschritten;
                    ((DubletteArtikel)this.obj).objerstellt += this.DublettenFormular_objerstellt;
                    ((DubletteArtikel)this.obj).thexit += this.DublettenFormular_thexit;

                    for (i = 0; i < ((DubletteArtikel)this.obj).textColumns[1].Count; i++)
                    {
                        item = new ListViewItem(new string[this.lvVerfügbareFelder.Columns.Count]);
                        item.SubItems[this.chAlleFeldname.Index].Text = ((DubletteArtikel)this.obj).textColumns[1][i].ToString();
                        item.Tag = ((DubletteArtikel)this.obj).textColumns[0][i].ToString();
                        this.lvVerfügbareFelder.Items.Add(item);
                    }

                    this.lvVerfügbareFelder.SortBy(0, true);
                    break;

                case "Lieferanten Kataloge": // Lieferantenkatalog erstellen und feldnamen  in Verfügbare einfügen
                    this.obj = new DubletteLieferantenKatalog();
                    // The supplier picker is visible only in this branch, and toolBar_ButtonClick
                    // uses that visibility to decide whether obj is a DubletteLieferantenKatalog.
                    this.lblieferant.Visible = true;
                    this.picklieferant.Visible = true;
                    this.ClearProgress();
                    // This count covers all suppliers. picklieferant_ContentChanged narrows it
                    // once a supplier is picked.
                    this.lbfortschritt.Text = "Datensätze : " + this.dbConn.gettext(
                        "select count(*) from " + this.las.TableName);
                    this.lvVerfügbareFelder.Items.Clear();
                    this.lvGewählteFelder.Items.Clear();

                    ((DubletteLieferantenKatalog)this.obj).fortgeschritten += this.fortgeschritten;
                    ((DubletteLieferantenKatalog)this.obj).objerstellt += this.DublettenFormular_objerstellt;
                    ((DubletteLieferantenKatalog)this.obj).thexit += this.DublettenFormular_thexit;

                    // This class exposes its field names through TextColumns rather than
                    // textColumns, with the same layout: index 1 holds names for display, index 0
                    // holds column names.
                    for (i = 0; i < ((DubletteLieferantenKatalog)this.obj).TextColumns[1].Count; i++)
                    {
                        item = new ListViewItem(new string[this.lvVerfügbareFelder.Columns.Count]);
                        item.SubItems[this.chAlleFeldname.Index].Text = ((DubletteLieferantenKatalog)this.obj).TextColumns[1][i].ToString();
                        item.Tag = ((DubletteLieferantenKatalog)this.obj).TextColumns[0][i].ToString();
                        this.lvVerfügbareFelder.Items.Add(item);
                    }

                    this.lvVerfügbareFelder.SortBy(0, true);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Der Event wird aufgerufen wenn der Dubletten Dialog einen Fortschritt erfassen soll
        /// Damit kann der Dialog seinen eigenen Fortschritt steuern
        /// vom aktuell geschriebenen Datensatz
        /// </summary>
        /// <param name="Fortschritt">fortschritt</param>
        /// <param name="AnzahlTests">DS das noch geschrieben wird</param>
        public void fortgeschritten(int Fortschritt, int AnzahlTests, int anzahlDubletten)
        {
            // Integer arithmetic gives a whole percentage that is truncated. For example 25 of 200
            // gives 2500 / 200 = 12, and 1 of 3 gives 33. AnzahlTests must not be zero, because
            // integer division by zero throws.
            progressBar1.Value = System.Convert.ToInt32(Fortschritt * 100 / AnzahlTests);
            lbfortschritt.Text = Sprachtools.Translate("Datensatz : {0} / {1}", Fortschritt.ToString(), AnzahlTests.ToString());
            // The elapsed time is the gap from the start time set in toolBar_ButtonClick, shown as
            // a TimeSpan string such as 00:01:23.4567890.
            lbsuchzeit.Text = System.Convert.ToString(DateTime.Now - zeit);
            lbDubletten.Text = anzahlDubletten.ToString();
            // Update repaints each label at once, so the values are shown even while the message
            // loop is not processing paint messages.
            this.lbDubletten.Update();
            this.lbfortschritt.Update();
            this.lbsuchzeit.Update();
        }

        /// <summary>
        /// Der Event erfasst den Dialog wegen der Zeit die das Aufschreiben
        /// der Dubletten braucht
        /// </summary>
        /// <param name="aktuell">aktueller Datensatz</param>
        /// <param name="gesamt">gesamtl Datensätze</param>
        public void DublettenFormular_objerstellt(int aktuell, int gesamt)
        {
            // This second phase replaces the record counter with the progress of building the
            // result list.
            this.lbfortschritt.Text = Sprachtools.Translate("Liste erstellen : {0} / {1}",
                aktuell.ToString(), gesamt.ToString());
            this.lbfortschritt.Update();
        }

        /// <summary>
        /// Ode Trackbar für die Übereinstimmungswerte
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            // The track bar runs from 60 to 100, so the label shows a value such as "75 %".
            this.lbÜberWert.Text = Sprachtools.Translate("{0} %", this.trackBar1.Value.ToString());
        }

        /// <summary>
        /// The picklieferant_ContentChanged
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void picklieferant_ContentChanged(object sender, EventArgs e)
        {
            // A LieferantID of -1 means no supplier is picked, and the count then covers the whole
            // catalogue table.
            if (this.picklieferant.LieferantID != -1)
            {
                this.lbfortschritt.Text = "Datensätze : " + this.dbConn.gettext(
                    "select count(*) from " + this.las.TableName + " where " + this.las.LieferantID.ColumnName +
                    " = " + this.picklieferant.LieferantID.ToString());
            }
            else
            {
                this.lbfortschritt.Text = "Datensätze : " + this.dbConn.gettext(
                    "select count(*) from " + this.las.TableName);
            }
        }

        /// <summary>
        /// The toolBar_ButtonClick
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="ToolBarButtonClickEventArgs"/></param>
        private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Both sides are cast to Object so the toolbar button is compared by reference. Start
            // is ignored while a search is running.
            if ((Object)e.Button == (Object)this.buStart && !this.running)
            {
                try
                {
                    // The exception goes straight to the catch below, which resets running and
                    // shows the message through FenvitoEvents.Notification.
                    if (this.obj == null || this.lvGewählteFelder.Items.Count == 0)
                    {
                        throw new ArgumentException(Sprachtools.Translate("Keine Tabelle oder kein Feld zur Überprüfung gewählt."));
                    }

                    // suchfelder is rebuilt on every start, so it matches the right-hand list at
                    // the moment Start is pressed.
                    this.suchfelder.Clear();
                    for (int i = 0; i < this.lvGewählteFelder.Items.Count; i++)
                    {
                        // Each Tag was set to the column name when the list was filled.
                        this.suchfelder.Add(this.lvGewählteFelder.Items[i].Tag.ToString());
                    }

                    // The start time is set before Testen runs, and fortgeschritten measures
                    // elapsed time from it.
                    this.zeit = new DateTime();
                    this.zeit = DateTime.Now;

                    // anzuhängenden string erstellen (bei Lieferantenkatalog)
                    if (this.picklieferant.Visible)
                    {
                        // For one supplier, Append becomes a clause such as " where <LieferantID
                        // column> = 42". Without a supplier, both Append and LieferantenName are
                        // set empty, so settings from an earlier run do not carry over.
                        if (this.picklieferant.LieferantID != -1)
                        {
                            ((DubletteLieferantenKatalog)this.obj).Append = " where " + this.las.LieferantID.ColumnName +
                                " = " + this.picklieferant.LieferantID.ToString();
                            ((DubletteLieferantenKatalog)this.obj).LieferantenName = this.picklieferant.Bezeichnung;
                        }
                        else
                        {
                            ((DubletteLieferantenKatalog)this.obj).Append = "";
                            ((DubletteLieferantenKatalog)this.obj).LieferantenName = "";
                        }
                    }

                    // running is set before Testen is called, so Cancel and the closing handler
                    // can reach SetExit while the search is active.
                    this.running = true;
                    // Testen receives the threshold and the field list. The run ends through the
                    // thexit event, which clears running.
                    this.getTestMethod(this.obj);
                }
                catch (Exception ex)
                {
                    this.running = false;
                    FenvitoEvents.Notification(ex);
                }
            }
            else if ((Object)e.Button == (Object)this.buCancel && this.running)
            {
                // Prozess abbrechen. Methode holen von dublettenobjekt und entgegennahme des objects
                var m = this.obj.GetType().GetMethod("SetExit");
                // SetExit is looked up and called by reflection with no arguments, the same way as
                // in DublettenFormular_Closing.
                m.Invoke(this.obj, null);
            }
        }

        /// <summary>
        /// / wenn dubletten dialog über thead aufgerufen wird nach beenden in form aufruf wegen
        ///  thread und form sind 2 unterschiedliche stapelspeicher
        /// </summary>
        private void DublettenFormular_thexit()
        {
            // The result form is shown first. Because progress and running are reset only after
            // ShowForm returns, Start stays blocked while that form is open.
            this.ShowDialogMethod(this.obj);
            this.progressBar1.Value = 0;
            this.running = false;
        }

        /// <summary>
        /// The DublettenFormular_KeyDown
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="KeyEventArgs"/></param>
        private void DublettenFormular_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.F5)
            {
                // KeyPreview is on, so the form gets F5 and F8 before the focused control. Built
                // button arguments send the keys through the same guards as a toolbar click.
                // KeyData must match exactly, so Shift+F5 does nothing.
                this.toolBar_ButtonClick(this, new ToolBarButtonClickEventArgs(this.buStart));
            }
            else if (e.KeyData == Keys.F8)
            {
                this.toolBar_ButtonClick(this, new ToolBarButtonClickEventArgs(this.buCancel));
            }
        }

        /// <summary>
        /// The DublettenFormular_Closing
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="CancelEventArgs"/></param>
        private void DublettenFormular_Closing(object sender, CancelEventArgs e)
        {
            // A running search is told to exit before the form closes. The close itself is not
            // cancelled.
            if (this.running)
            {
                // falls prozess läuft  wird er vorher abgebrochen
                var m = this.obj.GetType().GetMethod("SetExit");
                m.Invoke(this.obj, null);
            }
        }
        #endregion

        #region Initialization

        /// <summary>
        /// The InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DublettenFormular));
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lbÜberWert = new WindowsControlLibrary.FenvitoLabel();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.label8 = new WindowsControlLibrary.FenvitoLabel();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblieferant = new WindowsControlLibrary.FenvitoLabel();
            this.picklieferant = new LieferantenPicker();
            this.btnAlle = new WindowsControlLibrary.FenvitoButton();
            this.btneinzeln = new WindowsControlLibrary.FenvitoButton();
            this.lvGewählteFelder = new WindowsControlLibrary.FenvitoListView();
            this.chGewähltFeldname = new System.Windows.Forms.ColumnHeader();
            this.lvVerfügbareFelder = new WindowsControlLibrary.FenvitoListView();
            this.chAlleFeldname = new System.Windows.Forms.ColumnHeader();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.cobTabelle = new WindowsControlLibrary.FenvitoComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbDubletten = new WindowsControlLibrary.FenvitoLabel();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.lbsuchzeit = new WindowsControlLibrary.FenvitoLabel();
            this.lbfortschritt = new WindowsControlLibrary.FenvitoLabel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.buStart = new System.Windows.Forms.ToolBarButton();
            this.buCancel = new System.Windows.Forms.ToolBarButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "Info2.gif");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "Historie.gif");
            this.imageList.Images.SetKeyName(19, "reload.gif");
            this.imageList.Images.SetKeyName(20, "lkw2.gif");
            // 
            // buNeu
            // 
            this.buNeu.Visible = false;
            // 
            // buBearbeiten
            // 
            this.buBearbeiten.Visible = false;
            // 
            // buSpeichern
            // 
            this.buSpeichern.Visible = false;
            // 
            // buVerwerfen
            // 
            this.buVerwerfen.Visible = false;
            // 
            // buLöschen
            // 
            this.buLöschen.Visible = false;
            // 
            // buBeenden
            // 
            this.buBeenden.ToolTipText = "Beendet dieses Modul - Escape";
            // 
            // buHilfe
            // 
            this.buHilfe.ToolTipText = "Ruft die Hilfe zu diesem Modul auf - F1";
            // 
            // toolBar
            // 
            this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.buStart,
            this.buCancel});
            this.toolBar.Size = new System.Drawing.Size(552, 42);
            this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(120, 512);
            this.buAbbrechen.Visible = false;
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(40, 512);
            this.buOK.Visible = false;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(200, 512);
            this.buErweitern.Visible = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.lbÜberWert);
            this.groupBox3.Controls.Add(this.trackBar1);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Location = new System.Drawing.Point(0, 312);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(552, 96);
            this.groupBox3.TabIndex = 12;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = " Übereinstimmung ";
            // 
            // lbÜberWert
            // 
            this.lbÜberWert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbÜberWert.Location = new System.Drawing.Point(472, 61);
            this.lbÜberWert.Name = "lbÜberWert";
            this.lbÜberWert.Size = new System.Drawing.Size(43, 21);
            this.lbÜberWert.TabIndex = 1;
            this.lbÜberWert.Text = "label3";
            this.lbÜberWert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // trackBar1
            // 
            this.trackBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBar1.Location = new System.Drawing.Point(16, 51);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Minimum = 60;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(448, 42);
            this.trackBar1.TabIndex = 0;
            this.trackBar1.Value = 60;
            this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.Location = new System.Drawing.Point(296, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 21);
            this.label8.TabIndex = 5;
            this.label8.Text = "Hoch";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.Location = new System.Drawing.Point(160, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(39, 21);
            this.label7.TabIndex = 4;
            this.label7.Text = "Mittel";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.Location = new System.Drawing.Point(416, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(69, 21);
            this.label5.TabIndex = 3;
            this.label5.Text = "Sehr Hoch";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Location = new System.Drawing.Point(8, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 21);
            this.label4.TabIndex = 2;
            this.label4.Text = "Gering";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.lblieferant);
            this.groupBox2.Controls.Add(this.picklieferant);
            this.groupBox2.Controls.Add(this.btnAlle);
            this.groupBox2.Controls.Add(this.btneinzeln);
            this.groupBox2.Controls.Add(this.lvGewählteFelder);
            this.groupBox2.Controls.Add(this.lvVerfügbareFelder);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.cobTabelle);
            this.groupBox2.Location = new System.Drawing.Point(0, 48);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(552, 264);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Vergleichsfelder ";
            // 
            // lblieferant
            // 
            this.lblieferant.Location = new System.Drawing.Point(278, 37);
            this.lblieferant.Name = "lblieferant";
            this.lblieferant.Size = new System.Drawing.Size(57, 21);
            this.lblieferant.TabIndex = 10;
            this.lblieferant.Text = "Lieferant";
            this.lblieferant.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblieferant.Visible = false;
            // 
            // picklieferant
            // 
            this.picklieferant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picklieferant.InStaffelpreiseRabatte = false;
            this.picklieferant.Location = new System.Drawing.Point(336, 37);
            this.picklieferant.Name = "picklieferant";
            this.picklieferant.Size = new System.Drawing.Size(208, 21);
            this.picklieferant.TabIndex = 9;
            this.picklieferant.Visible = false;
            this.picklieferant.ContentChanged += new System.EventHandler(this.picklieferant_ContentChanged);
            // 
            // btnAlle
            // 
            this.btnAlle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAlle.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAlle.Image = ((System.Drawing.Image)(resources.GetObject("btnAlle.Image")));
            this.btnAlle.Location = new System.Drawing.Point(256, 181);
            this.btnAlle.Name = "btnAlle";
            this.btnAlle.Size = new System.Drawing.Size(40, 56);
            this.btnAlle.TabIndex = 3;
            this.toolTip.SetToolTip(this.btnAlle, "Leertaste drücken, um den Button zu aktivieren");
            this.btnAlle.Click += new System.EventHandler(this.btnAlle_Click);
            // 
            // btneinzeln
            // 
            this.btneinzeln.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btneinzeln.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btneinzeln.Image = ((System.Drawing.Image)(resources.GetObject("btneinzeln.Image")));
            this.btneinzeln.Location = new System.Drawing.Point(256, 125);
            this.btneinzeln.Name = "btneinzeln";
            this.btneinzeln.Size = new System.Drawing.Size(40, 56);
            this.btneinzeln.TabIndex = 2;
            this.toolTip.SetToolTip(this.btneinzeln, "Leertaste drücken, um den Button zu aktivieren");
            this.btneinzeln.Click += new System.EventHandler(this.btneinzeln_Click);
            // 
            // lvGewählteFelder
            // 
            this.lvGewählteFelder.AllowColumnReorder = true;
            this.lvGewählteFelder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvGewählteFelder.BackColor = System.Drawing.SystemColors.Window;
            this.lvGewählteFelder.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chGewähltFeldname});
            this.lvGewählteFelder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvGewählteFelder.FullRowSelect = true;
            this.lvGewählteFelder.GridLines = true;
            this.lvGewählteFelder.HideSelection = false;
            this.lvGewählteFelder.Location = new System.Drawing.Point(336, 100);
            this.lvGewählteFelder.Name = "lvGewählteFelder";
            this.lvGewählteFelder.Protected = false;
            this.lvGewählteFelder.Size = new System.Drawing.Size(208, 156);
            this.lvGewählteFelder.TabIndex = 1;
            this.lvGewählteFelder.UseCompatibleStateImageBehavior = false;
            this.lvGewählteFelder.View = System.Windows.Forms.View.Details;
            this.lvGewählteFelder.Enter += new System.EventHandler(this.lvGewählteFelder_SelectedIndexChanged);
            this.lvGewählteFelder.SelectedIndexChanged += new System.EventHandler(this.lvGewählteFelder_SelectedIndexChanged);
            this.lvGewählteFelder.ItemActivate += new System.EventHandler(this.lvGewählteFelder_ItemActivate);
            // 
            // chGewähltFeldname
            // 
            this.chGewähltFeldname.Text = "Gewählte Felder";
            this.chGewähltFeldname.Width = 204;
            // 
            // lvVerfügbareFelder
            // 
            this.lvVerfügbareFelder.AllowColumnReorder = true;
            this.lvVerfügbareFelder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvVerfügbareFelder.BackColor = System.Drawing.SystemColors.Window;
            this.lvVerfügbareFelder.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAlleFeldname});
            this.lvVerfügbareFelder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvVerfügbareFelder.FullRowSelect = true;
            this.lvVerfügbareFelder.GridLines = true;
            this.lvVerfügbareFelder.HideSelection = false;
            this.lvVerfügbareFelder.Location = new System.Drawing.Point(8, 100);
            this.lvVerfügbareFelder.Name = "lvVerfügbareFelder";
            this.lvVerfügbareFelder.Protected = false;
            this.lvVerfügbareFelder.Size = new System.Drawing.Size(208, 156);
            this.lvVerfügbareFelder.TabIndex = 0;
            this.lvVerfügbareFelder.UseCompatibleStateImageBehavior = false;
            this.lvVerfügbareFelder.View = System.Windows.Forms.View.Details;
            this.lvVerfügbareFelder.Enter += new System.EventHandler(this.lvVerfügbareFelder_SelectedIndexChanged);
            this.lvVerfügbareFelder.SelectedIndexChanged += new System.EventHandler(this.lvVerfügbareFelder_SelectedIndexChanged);
            this.lvVerfügbareFelder.ItemActivate += new System.EventHandler(this.lvVerfügbareFelder_ItemActivate);
            // 
            // chAlleFeldname
            // 
            this.chAlleFeldname.Text = "Verfügbare Felder";
            this.chAlleFeldname.Width = 204;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 21);
            this.label1.TabIndex = 5;
            this.label1.Text = "Tabelle";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobTabelle
            // 
            this.cobTabelle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobTabelle.Location = new System.Drawing.Point(64, 37);
            this.cobTabelle.Name = "cobTabelle";
            this.cobTabelle.Size = new System.Drawing.Size(152, 23);
            this.cobTabelle.TabIndex = 4;
            this.cobTabelle.SelectedIndexChanged += new System.EventHandler(this.cobTabelle_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lbDubletten);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.lbsuchzeit);
            this.groupBox1.Controls.Add(this.lbfortschritt);
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(0, 408);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(552, 80);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Fortschritt ";
            // 
            // lbDubletten
            // 
            this.lbDubletten.Location = new System.Drawing.Point(480, 24);
            this.lbDubletten.Name = "lbDubletten";
            this.lbDubletten.Size = new System.Drawing.Size(64, 16);
            this.lbDubletten.TabIndex = 14;
            this.lbDubletten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(352, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(130, 16);
            this.label6.TabIndex = 13;
            this.label6.Text = "Gefundene Duplikate:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbsuchzeit
            // 
            this.lbsuchzeit.Location = new System.Drawing.Point(232, 24);
            this.lbsuchzeit.Name = "lbsuchzeit";
            this.lbsuchzeit.Size = new System.Drawing.Size(64, 16);
            this.lbsuchzeit.TabIndex = 12;
            this.lbsuchzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbfortschritt
            // 
            this.lbfortschritt.Location = new System.Drawing.Point(8, 24);
            this.lbfortschritt.Name = "lbfortschritt";
            this.lbfortschritt.Size = new System.Drawing.Size(12, 16);
            this.lbfortschritt.TabIndex = 11;
            this.lbfortschritt.Text = "0";
            this.lbfortschritt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(8, 50);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(536, 24);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(176, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 16);
            this.label3.TabIndex = 9;
            this.label3.Text = "Suchzeit:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buStart
            // 
            this.buStart.ImageIndex = 5;
            this.buStart.Name = "buStart";
            this.buStart.Text = "Start";
            this.buStart.ToolTipText = "Startet die Duplikatsprüfung - F5";
            // 
            // buCancel
            // 
            this.buCancel.ImageIndex = 6;
            this.buCancel.Name = "buCancel";
            this.buCancel.Text = "Abbrechen";
            this.buCancel.ToolTipText = "Bricht den Suchvorgang ab - F8";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            // 
            // DublettenFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(552, 493);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(560, 520);
            this.Name = "DublettenFormular";
            this.Text = "Duplikatsprüfung";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.DublettenFormular_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DublettenFormular_KeyDown);
            this.Controls.SetChildIndex(this.groupBox3, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Left list of fields that can still be chosen, filled from index 1 of the duplicate
        /// object's field names, with column names in the Tags.
        /// </summary>
        private FenvitoListView lvVerfügbareFelder;
        /// <summary>
        /// Right list of chosen fields; only its Tags are sent to Testen.
        /// </summary>
        private FenvitoListView lvGewählteFelder;
        private FenvitoButton btneinzeln;
        private FenvitoButton btnAlle;
        private FenvitoComboBox cobTabelle;
        private ColumnHeader chAlleFeldname;
        private ColumnHeader chGewähltFeldname;
        private ProgressBar progressBar1;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        /// <summary>
        /// Shows the record count, the per-record progress or the list-building progress, depending
        /// on which handler wrote last.
        /// </summary>
        private FenvitoLabel lbfortschritt;
        private GroupBox groupBox3;
        /// <summary>
        /// Match threshold from 60 to 100, set to 90 by the constructor and passed as the first
        /// argument of Testen.
        /// </summary>
        private TrackBar trackBar1;
        private FenvitoLabel label4;
        private FenvitoLabel label5;
        private FenvitoLabel lbÜberWert;
        private FenvitoLabel label3;
        private FenvitoLabel lbsuchzeit;
        private FenvitoLabel label6;
        private FenvitoLabel lbDubletten;
        private FenvitoLabel label7;
        private FenvitoLabel label8;
        /// <summary>
        /// Narrows the supplier catalogue search and count to one supplier; it is visible only for
        /// that table.
        /// </summary>
        private LieferantenPicker picklieferant;
        private FenvitoLabel lblieferant;
        private ToolBarButton buStart;
        private ToolBarButton buCancel;
        /// <summary>
        /// Holds the four arrow images swapped by the two selection handlers; index 0 and 2 versus
        /// 1 and 3 mark the direction.
        /// </summary>
        private ImageList imageList1;
        /// <summary>
        /// Container created in InitializeComponent that owns imageList1 and is disposed in
        /// Dispose.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Defines the label1
        /// </summary>
        private FenvitoLabel label1;

        /// <summary>
        /// Defines the obj
        /// </summary>
        private object obj;

        /// <summary>
        /// Defines the suchfelder
        /// </summary>
        private ArrayList suchfelder;

        /// <summary>
        /// Defines the zeit
        /// </summary>
        private DateTime zeit;

        /// <summary>
        /// Defines the running
        /// </summary>
        private bool running;
        #endregion
    }
}
