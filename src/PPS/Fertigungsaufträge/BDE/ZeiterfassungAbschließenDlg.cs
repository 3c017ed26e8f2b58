/*
 * Shows the time recordings of one production-order position in a checkable list, lets the user
 * start and stop the setup, wage and machine timers of the selected recording, and turns checked
 * recordings into BDE reports. The constructor decides from the edit flag and the order status
 * whether closing is allowed, seeds the worker and machine caches and fills the list through
 * ListViewLaden. Selecting a row sets the shared field zeit, syncs the three toggle buttons to it
 * and takes a snapshot of the remaining target times. Before a toggle starts a timer, its handler
 * checks for other running recordings of the same worker or machine, and then reloads the list
 * through ListViewItemsUpdate. A half-second timer refreshes the elapsed times and colours them
 * against the remaining targets, and OnClosing intercepts OK to open one BDE dialog per checked
 * recording instead of closing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using WindowsControlLibrary;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Technologien;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge.BDE {
    /// <summary>
    /// The fields zeit, taSoll, tslSoll and tsmSoll hold the state of the current selection, and
    /// the selection, toggle and tick handlers share it.
    /// </summary>
    public class ZeiterfassungAbschließenDlg : FenvitoDialog {

        private ColumnHeader chMitarbeiter;
        private ColumnHeader chZeitMaschine;
        private ColumnHeader chZeitTA;
        private FenvitoLabel label;
        private CheckBox cbTSM;
        private CheckBox cbTSL;
        private CheckBox cbTA;
        private FenvitoLabel laZeitTSM;
        private FenvitoLabel laZeitTSL;
        private FenvitoLabel laZeitTA;
        /// <summary>
        /// Maps worker ID to worker and is filled by the constructor and GetArbeitskraft. Nothing
        /// removes entries, so each ID is resolved once for the lifetime of the dialog.
        /// </summary>
        private Hashtable htMitarbeiter;
        /// <summary>
        /// Maps machine ID to machine and is filled the same way as the worker cache.
        /// </summary>
        private Hashtable htMaschinen;
        private ColumnHeader chZeitLohn;
        private ColumnHeader chZeitMasch;
        /// <summary>
        /// Recording of the selected row, or null while no row is selected; the toggle handlers and
        /// the tick act only on it.
        /// </summary>
        private Zeiterfassung zeit;
        
        /// <summary>
        /// Remaining setup target of the selected position. It stays null until the first
        /// selection, and the tick does nothing while any of the three remaining targets is null.
        /// </summary>
        private WindowsControlLibrary.WertEinheit taSoll;
        private WindowsControlLibrary.WertEinheit tslSoll;
        private WindowsControlLibrary.WertEinheit tsmSoll;
        /// <summary>
        /// Position whose recordings are listed; ListViewLaden reads its ID, and the BDE dialogs
        /// receive it.
        /// </summary>
        private FertigungsauftragPosition fap;
        private ColumnHeader chHead;
        /// <summary>
        /// Single timer shared by all three times of the selected recording; it runs while a row is
        /// selected or any of its times runs.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        /// <summary>
        /// Translated text shown in a time column while that timer of the recording is not running.
        /// </summary>
        private string gestoppt;
        /// <summary>
        /// Optional list filter; null turns into 0 in ListViewLaden, which loads recordings of
        /// every worker.
        /// </summary>
        private PPS.Ressourcen.Arbeitskraft arbeitskraft;
        /// <summary>
        /// Optional list filter by machine, handled like the worker filter.
        /// </summary>
        private PPS.Ressourcen.Maschine maschine;
        /// <summary>
        /// Each row's Tag holds its Zeiterfassung, and ImageIndex 0 or 1 is kept in step with
        /// Checked.
        /// </summary>
        private CheckedListView lvZeiterfassung;
        /// <summary> Erforderliche Designervariable. </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructor for the designer; it loads no data and leaves fap and the caches null.
        /// </summary>
        public ZeiterfassungAbschließenDlg() {
            //
            // Erforderlich für die Unterstützung des Windows Forms-Designers.
            //
            InitializeComponent();
        }

        /// <summary>
        /// faBez appears only in the caption and the label text. editMode together with the order
        /// status decides whether recordings can be closed.
        /// </summary>
        public ZeiterfassungAbschließenDlg(FertigungsauftragPosition fap, PPS.Ressourcen.Arbeitskraft arbeitskraft, PPS.Ressourcen.Maschine maschine, string faBez, bool editMode) {
            InitializeComponent();

            // Positions the bottom controls for the initial size before the form is shown; the
            // handler ignores its arguments.
            ZeiterfassungAbschließenDlg_Resize(null, null);

            // Must be set before ListViewLaden, which filters the recordings by fap.ID.
            this.fap = fap;

            // Creating the timer with the components container makes Dispose release it.
            timer = new Timer(components);
            // Refreshes every 500 ms, so the seconds shown in the time labels never lag by more
            // than about half a second.
            timer.Interval = 500;
            timer.Stop();
            timer.Tick += new EventHandler(timer_Tick);

            // Translated once here and reused for every stopped cell in the list and in the toggle
            // handlers.
            gestoppt = Sprachtools.Translate("gestoppt");
            // The OK button opens BDE dialogs rather than confirming, see OnClosing.
            OkButton.Text = Sprachtools.Translate("zur BDE");
            AbbrechenButton.Text = Sprachtools.Translate("Beenden");

            // Recordings can only be closed in edit mode while the order is released for
            // production; otherwise the OK button is hidden, which also blocks checking rows.
            if (editMode && fap.FEAuftrag.Status == FertigungsauftragStatus.Eingesteuert) {
                Text = Sprachtools.Translate("{0} Pos. {1}, {2} - Zeiterfassung abschließen", faBez, fap.PositionsNummer, fap.Bezeichnung);
            }
            else {
                Text = Sprachtools.Translate("{0} Pos. {1}, {2} - Zeiterfassung", faBez, fap.PositionsNummer, fap.Bezeichnung);
                // Two reasons are shown: the order is released but the dialog is not in edit mode,
                // or the order is not released at all.
                if (fap.FEAuftrag.Status == FertigungsauftragStatus.Eingesteuert) {
                    label.Text = Sprachtools.Translate("Zeiterfassungen können nicht abgeschlossen werden, weil {0} derzeit bearbeitet wird.", faBez);
                }
                else {
                    label.Text = Sprachtools.Translate("Zeiterfassungen können nicht abgeschlossen werden, weil {0} nicht eingesteuert ist ", faBez);
                }
                // OkButton.Visible then serves as the flag that ItemChecked and ItemActivate read
                // to block closing.
                OkButton.Visible = false;
            }
            // The dialog's own worker and machine pre-seed the caches so they are not loaded
            // again.
            htMaschinen = new Hashtable();
            // The tables are new at this point, so Add cannot meet a duplicate key.
            if (maschine != null)
                htMaschinen.Add(maschine.ID, maschine);
            htMitarbeiter = new Hashtable();
            if (arbeitskraft != null)
                htMitarbeiter.Add(arbeitskraft.ID, arbeitskraft);
            // The filters must be assigned before ListViewLaden runs, because it passes their IDs
            // to the query.
            this.arbeitskraft = arbeitskraft;
            this.maschine = maschine;
            // Stays null until the user selects a row, so the toggles and the tick do nothing at
            // first.
            zeit = null;

            // Runs after fap, the caches and the filters are set, since it reads all of them.
            ListViewLaden();

            // The select-all and deselect-all menu is only offered when closing is allowed.
            if (editMode && fap.FEAuftrag.Status == FertigungsauftragStatus.Eingesteuert) {
                // If the list already carries a context menu, the two entries are appended to it
                // instead of replacing it.
                if (lvZeiterfassung.ContextMenu == null) {
                    lvZeiterfassung.ContextMenu = new ContextMenu();
                }
                lvZeiterfassung.ContextMenu.MenuItems.Add(Sprachtools.Translate("alle auswählen"), new EventHandler(miAuswählen_Click));
                lvZeiterfassung.ContextMenu.MenuItems.Add(Sprachtools.Translate("alle abwählen"), new EventHandler(miAbwählen_Click));
            }
        }

        /// <summary>
        /// Reloads the rows from storage while restoring checked entries and the selection by
        /// recording ID, since the reload creates new ListViewItems.
        /// </summary>
        void ListViewItemsUpdate() {
            // 0 stands for no selected recording.
            int selectedID = 0;
            // IDs are kept instead of items, because ListViewLaden clears the list and creates
            // every item anew.
            ArrayList checkedZ = new ArrayList();
            foreach (ListViewItem lvi in lvZeiterfassung.GetCheckedItems()) {
                Zeiterfassung z = lvi.Tag as Zeiterfassung;
                if (z != null)
                    checkedZ.Add(z.ID);
            }
            if (lvZeiterfassung.SelectedItems.Count > 0) {
                Zeiterfassung selZeit = lvZeiterfassung.SelectedItems[0].Tag as Zeiterfassung;
                if (selZeit != null)
                    selectedID = selZeit.ID;
            }
            // Every new row starts unchecked, so the restore loop below is what brings the checks
            // back.
            ListViewLaden();
            foreach (ListViewItem lvi in lvZeiterfassung.Items) {
                Zeiterfassung z = lvi.Tag as Zeiterfassung;
                if (z != null) {
                    // ImageIndex 1 is set together with Checked, just as the select-all menu does.
                    if (checkedZ.Contains(z.ID)) {
                        lvi.Checked = true;
                        lvi.ImageIndex = 1;
                    }
                    // Setting Selected raises SelectedIndexChanged, which points zeit at the
                    // reloaded recording and resyncs the buttons.
                    if (selectedID == z.ID) {
                        lvi.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Loads recordings for this position, filtered by worker and machine when given; 0 means
        /// no filter. Every row starts unchecked with image 0.
        /// </summary>
        void ListViewLaden() {
            lvZeiterfassung.Items.Clear();
            // The position ID always filters; worker and machine narrow the result only when
            // given.
            ArrayList ar = Zeiterfassung.GetZeiterfassungen(fap.ID, (arbeitskraft == null ? 0 : arbeitskraft.ID), (maschine == null ? 0 :maschine.ID));
            foreach (Zeiterfassung z in ar) {
                // The item is created with one empty sub-item per column so the columns can be set
                // by their header index, which stays valid even if the user reorders columns.
                ListViewItem lvi = new ListViewItem(new string[lvZeiterfassung.Columns.Count]);
                // Both lookups return null for IDs below 1, and the matching cell then stays
                // empty.
                PPS.Ressourcen.Maschine masch = GetMaschine(z.MaschinenID);
                PPS.Ressourcen.Arbeitskraft ak = GetArbeitskraft(z.MitarbeiterID);
                if (ak != null) {
                    // The sub-item Tag carries the ID next to the shown name.
                    lvi.SubItems[chMitarbeiter.Index].Text = ak.Bezeichnung;
                    lvi.SubItems[chMitarbeiter.Index].Tag = ak.ID;
                }
                if (masch != null) {
                    lvi.SubItems[chZeitMaschine.Index].Text = masch.Bezeichnung;
                    lvi.SubItems[chZeitMaschine.Index].Tag = masch.ID;
                }
                // A running time shows its start time, a stopped one shows the translated stopped
                // text; the same rule is repeated in the toggle handlers.
                lvi.SubItems[chZeitTA.Index].Text = (z.TARunning ? z.StartTA.ToString() : gestoppt);
                lvi.SubItems[chZeitLohn.Index].Text = (z.TSLohnRunning ? z.StartTSLohn.ToString() : gestoppt);
                lvi.SubItems[chZeitMasch.Index].Text = (z.TSMaschineRunning ? z.StartTSMasch.ToString() : gestoppt);
                // The recording is read back from this Tag by the selection handler,
                // ListViewItemsUpdate, OnClosing and ItemActivate.
                lvi.Tag = z;
                lvi.Checked = false;
                lvi.ImageIndex = 0;
                lvZeiterfassung.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Caches workers by ID so each is loaded at most once per dialog; IDs below 1 mean no
        /// worker and yield null.
        /// </summary>
        private PPS.Ressourcen.Arbeitskraft GetArbeitskraft(int akID) {
            if (akID < 1) return null;
            if (htMitarbeiter.ContainsKey(akID))
                return (PPS.Ressourcen.Arbeitskraft)htMitarbeiter[akID];
            // The entry is cached only after the constructor returns. If it throws, nothing is
            // stored and the exception reaches the caller.
            PPS.Ressourcen.Arbeitskraft ak = new PPS.Ressourcen.Arbeitskraft(akID);
            htMitarbeiter.Add(akID, ak);
            return ak;
        }

        /// <summary>
        /// Same caching as for workers; IDs below 1 mean no machine.
        /// </summary>
        private PPS.Ressourcen.Maschine GetMaschine(int maschID) {
            // Example: a recording without a machine has MaschinenID 0 and gets null, so its
            // machine cell stays blank.
            if (maschID < 1) return null;
            if (htMaschinen.ContainsKey(maschID))
                return (PPS.Ressourcen.Maschine)htMaschinen[maschID];
            PPS.Ressourcen.Maschine masch = new PPS.Ressourcen.Maschine(maschID);
            htMaschinen.Add(maschID, masch);
            return masch;
        }



        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            // The base dialog releases its own resources after the designer container has been
            // disposed.
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.label = new WindowsControlLibrary.FenvitoLabel();
            this.cbTSM = new System.Windows.Forms.CheckBox();
            this.cbTSL = new System.Windows.Forms.CheckBox();
            this.cbTA = new System.Windows.Forms.CheckBox();
            this.laZeitTSM = new WindowsControlLibrary.FenvitoLabel();
            this.laZeitTSL = new WindowsControlLibrary.FenvitoLabel();
            this.laZeitTA = new WindowsControlLibrary.FenvitoLabel();
            this.lvZeiterfassung = new PPS.Planung.Technologien.CheckedListView();
            this.chHead = new System.Windows.Forms.ColumnHeader();
            this.chMitarbeiter = new System.Windows.Forms.ColumnHeader();
            this.chZeitMaschine = new System.Windows.Forms.ColumnHeader();
            this.chZeitTA = new System.Windows.Forms.ColumnHeader();
            this.chZeitLohn = new System.Windows.Forms.ColumnHeader();
            this.chZeitMasch = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(8, 8);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(617, 15);
            this.label.TabIndex = 1002;
            this.label.Text = "Wählen Sie die Einträge der Zeiterfassung, die abgeschlossen und in BDE-Meldungen " +
                "überführt werden sollen.";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTSM
            // 
            this.cbTSM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTSM.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbTSM.Enabled = false;
            this.cbTSM.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbTSM.Location = new System.Drawing.Point(588, 232);
            this.cbTSM.Name = "cbTSM";
            this.cbTSM.Size = new System.Drawing.Size(96, 24);
            this.cbTSM.TabIndex = 1003;
            this.cbTSM.Text = "TS Maschine";
            this.cbTSM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbTSM.CheckedChanged += new System.EventHandler(this.cbTSM_CheckedChanged);
            // 
            // cbTSL
            // 
            this.cbTSL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbTSL.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbTSL.Enabled = false;
            this.cbTSL.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbTSL.Location = new System.Drawing.Point(298, 232);
            this.cbTSL.Name = "cbTSL";
            this.cbTSL.Size = new System.Drawing.Size(96, 24);
            this.cbTSL.TabIndex = 1004;
            this.cbTSL.Text = "TS Lohn";
            this.cbTSL.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbTSL.CheckedChanged += new System.EventHandler(this.cbTSL_CheckedChanged);
            // 
            // cbTA
            // 
            this.cbTA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbTA.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbTA.Enabled = false;
            this.cbTA.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbTA.Location = new System.Drawing.Point(8, 232);
            this.cbTA.Name = "cbTA";
            this.cbTA.Size = new System.Drawing.Size(96, 24);
            this.cbTA.TabIndex = 1005;
            this.cbTA.Text = "TA";
            this.cbTA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbTA.CheckedChanged += new System.EventHandler(this.cbTA_CheckedChanged);
            // 
            // laZeitTSM
            // 
            this.laZeitTSM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.laZeitTSM.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.laZeitTSM.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.laZeitTSM.ForeColor = System.Drawing.Color.Green;
            this.laZeitTSM.Location = new System.Drawing.Point(692, 232);
            this.laZeitTSM.Name = "laZeitTSM";
            this.laZeitTSM.Size = new System.Drawing.Size(76, 24);
            this.laZeitTSM.TabIndex = 1008;
            this.laZeitTSM.Text = "00:00:00";
            this.laZeitTSM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // laZeitTSL
            // 
            this.laZeitTSL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.laZeitTSL.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.laZeitTSL.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.laZeitTSL.ForeColor = System.Drawing.Color.Green;
            this.laZeitTSL.Location = new System.Drawing.Point(402, 232);
            this.laZeitTSL.Name = "laZeitTSL";
            this.laZeitTSL.Size = new System.Drawing.Size(76, 24);
            this.laZeitTSL.TabIndex = 1007;
            this.laZeitTSL.Text = "00:00:00";
            this.laZeitTSL.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // laZeitTA
            // 
            this.laZeitTA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.laZeitTA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.laZeitTA.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.laZeitTA.ForeColor = System.Drawing.Color.Green;
            this.laZeitTA.Location = new System.Drawing.Point(112, 232);
            this.laZeitTA.Name = "laZeitTA";
            this.laZeitTA.Size = new System.Drawing.Size(76, 24);
            this.laZeitTA.TabIndex = 1006;
            this.laZeitTA.Text = "00:00:00";
            this.laZeitTA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lvZeiterfassung
            // 
            this.lvZeiterfassung.AllowColumnReorder = true;
            this.lvZeiterfassung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvZeiterfassung.BackColor = System.Drawing.SystemColors.Window;
            this.lvZeiterfassung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                               this.chHead,
                                                                                               this.chMitarbeiter,
                                                                                               this.chZeitMaschine,
                                                                                               this.chZeitTA,
                                                                                               this.chZeitLohn,
                                                                                               this.chZeitMasch});
            this.lvZeiterfassung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvZeiterfassung.FullRowSelect = true;
            this.lvZeiterfassung.GridLines = true;
            this.lvZeiterfassung.HideSelection = false;
            this.lvZeiterfassung.Location = new System.Drawing.Point(8, 32);
            this.lvZeiterfassung.Name = "lvZeiterfassung";
            this.lvZeiterfassung.Protected = false;
            this.lvZeiterfassung.Size = new System.Drawing.Size(761, 192);
            this.lvZeiterfassung.TabIndex = 1001;
            this.lvZeiterfassung.UseCompatibleStateImageBehavior = false;
            this.lvZeiterfassung.View = System.Windows.Forms.View.Details;
            this.lvZeiterfassung.SelectedIndexChanged += new System.EventHandler(this.lvZeiterfassung_SelectedIndexChanged);
            this.lvZeiterfassung.ItemActivate += new System.EventHandler(this.lvZeiterfassung_ItemActivate);
            this.lvZeiterfassung.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvZeiterfassung_ItemChecked);
            // 
            // chHead
            // 
            this.chHead.Text = " ";
            this.chHead.Width = 37;
            // 
            // chMitarbeiter
            // 
            this.chMitarbeiter.Text = "Mitarbeiter";
            this.chMitarbeiter.Width = 147;
            // 
            // chZeitMaschine
            // 
            this.chZeitMaschine.Text = "Maschine";
            this.chZeitMaschine.Width = 153;
            // 
            // chZeitTA
            // 
            this.chZeitTA.Text = "Rüsten seit";
            this.chZeitTA.Width = 140;
            // 
            // chZeitLohn
            // 
            this.chZeitLohn.Text = "TS Lohn seit";
            this.chZeitLohn.Width = 140;
            // 
            // chZeitMasch
            // 
            this.chZeitMasch.Text = "TS Maschine seit";
            this.chZeitMasch.Width = 140;
            // 
            // ZeiterfassungAbschließenDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(777, 319);
            this.ControlBox = false;
            this.Controls.Add(this.laZeitTSM);
            this.Controls.Add(this.laZeitTSL);
            this.Controls.Add(this.laZeitTA);
            this.Controls.Add(this.cbTA);
            this.Controls.Add(this.cbTSL);
            this.Controls.Add(this.cbTSM);
            this.Controls.Add(this.label);
            this.Controls.Add(this.lvZeiterfassung);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximumSize = new System.Drawing.Size(1055, 800);
            this.MinimumSize = new System.Drawing.Size(655, 327);
            this.Name = "ZeiterfassungAbschließenDlg";
            this.Text = "Zeiterfassung abschließen";
            this.Resize += new System.EventHandler(this.ZeiterfassungAbschließenDlg_Resize);
            this.Controls.SetChildIndex(this.lvZeiterfassung, 0);
            this.Controls.SetChildIndex(this.label, 0);
            this.Controls.SetChildIndex(this.cbTSM, 0);
            this.Controls.SetChildIndex(this.cbTSL, 0);
            this.Controls.SetChildIndex(this.cbTA, 0);
            this.Controls.SetChildIndex(this.laZeitTA, 0);
            this.Controls.SetChildIndex(this.laZeitTSL, 0);
            this.Controls.SetChildIndex(this.laZeitTSM, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Example at the minimum height of 327 and width of 655: the list becomes 192 high, the
        /// bottom row sits at y 232, cbTSL at x 234 and laZeitTSL at x 338, which leaves an 8-pixel
        /// gap after the 96-wide button. These are the designer values.
        /// </summary>
        private void ZeiterfassungAbschließenDlg_Resize(object sender, EventArgs e) {
            // Keeps the list and the bottom row of buttons and time labels at a fixed distance
            // from the bottom edge; the wage-time pair is centred horizontally.
            lvZeiterfassung.Height = Height - 135;
            cbTSL.Location = new Point(Width / 2 - 93, Height - 95);
            laZeitTSL.Location = new Point(Width / 2 + 11, Height - 95);
            // The setup and machine-time pairs keep their X position and only follow the bottom
            // edge.
            cbTA.Location = new Point(cbTA.Location.X, Height - 95);
            laZeitTA.Location = new Point(laZeitTA.Location.X, Height - 95);
            cbTSM.Location = new Point(cbTSM.Location.X, Height - 95);
            laZeitTSM.Location = new Point(laZeitTSM.Location.X, Height - 95);
        }

        /// <summary>
        /// Checks other running recordings of the same worker (arbeitskraft true) or the same
        /// machine (false) before a timer is started. Returns true only when the user cancels; the
        /// triggering button is then unchecked. Choosing No stops all three timers of the other
        /// recording.
        /// </summary>
        private bool ZeiterfassungKollisionAbbruch(bool rüsten, bool arbeitskraft) {

            // Kollisionsprüfung:
            PPS.Ressourcen.Arbeitskraft ak = GetArbeitskraft(zeit.MitarbeiterID);
            // Both are resolved from the recording being started, not from the list filter, and
            // either may be null when the recording has no worker or machine.
            PPS.Ressourcen.Maschine maschine = GetMaschine(zeit.MaschinenID);
            // Without a known worker or machine there is nothing that could collide.
            if (maschine == null && ak == null)
                return false;
            // 0 disables the other two filters, so recordings of every position for this worker or
            // this machine are checked, across all orders.
            ArrayList ar = arbeitskraft ? Zeiterfassung.GetZeiterfassungen(0, zeit.MitarbeiterID, 0) : Zeiterfassung.GetZeiterfassungen(0, 0, zeit.MaschinenID);
            for (int i = 0; i < ar.Count; i++) {
                Zeiterfassung z = (Zeiterfassung)ar[i];
                bool running;
                bool istTS = true;
                CheckBox cb;
                if (arbeitskraft) {
                    // For a worker, setup or wage time counts as running, and machine time is not
                    // considered.
                    running = (z.TSLohnRunning || z.TARunning);
                    // istTS false means only setup runs; it selects the wording of the message and
                    // which start time is shown.
                    istTS = z.TSLohnRunning;
                    // cb is the button that gets unchecked on cancel: the setup button for a setup
                    // start, otherwise the wage or machine-time button.
                    cb = rüsten ? cbTA : cbTSL;
                }
                else {
                    // For a machine, setup or machine time counts as running, and wage time is not
                    // considered.
                    running = (z.TSMaschineRunning || z.TARunning);
                    istTS = z.TSMaschineRunning;
                    cb = rüsten ? cbTA : cbTSM;
                }
                // The recording being started is itself in the result list and must not warn about
                // itself.
                if (z.ID != zeit.ID) {
                    if (running) {
                        // A recording whose work step cannot be resolved is skipped without a
                        // prompt.
                        LightweightArbeitsgang lag = LightweightArbeitsgang.GetByFAP(z.FertigungsAuftragPosition);
                        if (lag != null) {
                            string msg;
                            PPS.Ressourcen.Maschine masch;
                            string maschinText = "";
                            PPS.Ressourcen.Arbeitskraft mitarbeiter;
                            // The worker message needs a known worker, while the machine line in
                            // it is optional.
                            if (arbeitskraft && ak != null) {
                                masch = null;
                                if (z.MaschinenID != 0) {
                                    // An unresolvable machine only drops the machine line from the
                                    // message.
                                    try {
                                        masch = GetMaschine(z.MaschinenID);
                                    }
                                    catch {
                                        // unbekannte Maschinen-ID
                                    }
                                }
                                if (masch != null) {
                                    maschinText = Sprachtools.Translate("Maschine: {0} {1}\r\n", masch.Nummer, masch.Bezeichnung);
                                }
                                msg = Sprachtools.Translate("Durch {0} wurde bereits eine " + (istTS ? "Zeiterfassung" : "Rüstzeiterfassung") + " angemeldet.\r\nSoll diese weiterlaufen?\r\n\r\n{1}, Arbeitsgang {2}\r\n{3}Beginn: \t{4}\r\n\r\nWählen Sie 'Nein', um die laufende Zeiterfassung zu stoppen,\r\n'Abbrechen', wenn keine neue Zeiterfassung gestartet werden soll.",
                                    ak.Bezeichnung, lag.FAArt.Kürzel + lag.FANummer, lag.FAPNummer + " '" + lag.AGNummer + " " + lag.AGBezeichung + "'", maschinText, (istTS ? z.StartTSLohn.ToString() : z.StartTA.ToString()));
                            }
                            else if (arbeitskraft || maschine == null) {
                                // This covers a worker check without a known worker, or a machine
                                // check without a known machine: no prompt is shown for this
                                // recording.
                                continue;
                            }
                            else {
                                // In the machine check, the worker who reported the other
                                // recording must be resolvable, otherwise that recording is
                                // skipped.
                                mitarbeiter = null;
                                try {
                                    mitarbeiter = GetArbeitskraft(z.MitarbeiterID);
                                }
                                catch {
                                    // unbekannte Mitarbeiter-ID
                                    continue;
                                }
                                if (mitarbeiter == null) {
                                    continue;
                                }
                                msg = Sprachtools.Translate("Für Maschine {0} {1} läuft bereits eine " + (istTS ? "Zeiterfassung" : "Rüstzeiterfassung") + ".\r\nSoll diese weiterlaufen?\r\n\r\n{2}, Arbeitsgang {3}\r\ngemeldet von {4}.\r\nBeginn: \t{5}\r\n\r\nWählen Sie 'Nein', um die laufende Zeiterfassung zu stoppen,\r\n'Abbrechen', wenn keine neue Zeiterfassung gestartet werden soll.", maschine.Nummer, maschine.Bezeichnung, lag.FAArt.Kürzel + lag.FANummer, lag.FAPNummer + " '" + lag.AGNummer + " " + lag.AGBezeichung + "'", mitarbeiter.Bezeichnung, (istTS ? z.StartTSMasch.ToString() : z.StartTA.ToString()));
                            }
                            WindowsControlLibrary.FenvitoNichtMehrAnzeigenDialog msgBox;
                            msgBox = new FenvitoNichtMehrAnzeigenDialog(false, msg, Sprachtools.Translate(rüsten ? "Rüstzeiterfassung" : "Zeiterfassung"), MessageBoxButtons.YesNoCancel);
                            // The don't-show-again checkbox is hidden, so the question comes up
                            // for every colliding recording.
                            msgBox.CheckBoxVisible = false;
                            // Yes leaves the other recording running, and the loop goes on with
                            // the next one.
                            DialogResult dlgResult = msgBox.ShowDialog();
                            if (dlgResult == DialogResult.Cancel) {
                                // Unchecking re-enters the CheckedChanged handler; the recording
                                // is not running yet there, so only the list cell is refreshed.
                                cb.Checked = false;
                                return (true);
                            }
                            else if (dlgResult == DialogResult.No) {
                                z.StoppeTA();
                                z.StoppeTSLohn();
                                z.StoppeTSMaschine();
                            }
                        }
                    }
                }
            }
            // Reached whenever no prompt was cancelled, whether the other recordings were kept or
            // stopped.
            return (false);
        }

        /// <summary>
        /// Runs both on clicks and when code sets Checked during selection sync, cancel or reset.
        /// The running checks make those programmatic calls start or stop nothing.
        /// </summary>
        private void cbTA_CheckedChanged(object sender, EventArgs e) {
            if (cbTA.Checked) {
                if (zeit != null) {
                    if (!zeit.TARunning) {
                        // Setup is checked against both the worker and the machine; the
                        // short-circuit skips the machine check once the worker check was
                        // cancelled.
                        if (ZeiterfassungKollisionAbbruch(true, true) || ZeiterfassungKollisionAbbruch(true, false))
                            return;
                        // The recording is started only after both collision checks have passed.
                        zeit.StarteTA();
                        // The shared timer starts so the setup label begins counting.
                        timer.Start();
                        // Reloading the list picks up recordings that the collision dialog may
                        // have stopped, while keeping the checks and selection.
                        ListViewItemsUpdate();
                    }
                }
            }
            else {
                if (zeit != null) {
                    if (zeit.TARunning) {
                        zeit.StoppeTA();
                        // The shared timer stops only once none of the three times of the
                        // recording runs.
                        if (!zeit.TSLohnRunning && !zeit.TSMaschineRunning)
                            timer.Stop();
                    }
                }
            }
            // The cell text is updated in place so the list shows the new start time without a
            // reload; zeit is non-null whenever a row is selected.
            if (lvZeiterfassung.SelectedItems.Count > 0)
                lvZeiterfassung.SelectedItems[0].SubItems[chZeitTA.Index].Text = (zeit.TARunning ? zeit.StartTA.ToString() : gestoppt);
        }

        /// <summary>
        /// Wage time is checked only against the worker's other recordings.
        /// </summary>
        private void cbTSL_CheckedChanged(object sender, EventArgs e) {
            if (cbTSL.Checked) {
                if (zeit != null) {
                    if (!zeit.TSLohnRunning) {
                        if (ZeiterfassungKollisionAbbruch(false, true))
                            return;
                        zeit.StarteTSLohn();
                        timer.Start();
                        ListViewItemsUpdate();
                    }
                }
            }
            else {
                if (zeit != null) {
                    if (zeit.TSLohnRunning) {
                        zeit.StoppeTSLohn();
                        // The same rule as for setup applies: the timer keeps running while setup
                        // or machine time runs.
                        if (!zeit.TARunning && !zeit.TSMaschineRunning)
                            timer.Stop();
                    }
                }
            }
            if (lvZeiterfassung.SelectedItems.Count > 0)
                lvZeiterfassung.SelectedItems[0].SubItems[chZeitLohn.Index].Text = (zeit.TSLohnRunning ? zeit.StartTSLohn.ToString() : gestoppt);
        }

        /// <summary>
        /// Machine time is checked only against the machine's other recordings.
        /// </summary>
        private void cbTSM_CheckedChanged(object sender, EventArgs e) {
            if (cbTSM.Checked) {
                if (zeit != null) {
                    if (!zeit.TSMaschineRunning) {
                        if (ZeiterfassungKollisionAbbruch(false, false))
                            return;
                        zeit.StarteTSMaschine();
                        timer.Start();
                        ListViewItemsUpdate();
                    }
                }
            }
            else {
                if (zeit != null) {
                    if (zeit.TSMaschineRunning) {
                        zeit.StoppeTSMaschine();
                        // The timer keeps running while setup or wage time runs.
                        if (!zeit.TARunning && !zeit.TSLohnRunning)
                            timer.Stop();
                    }
                }
            }
            if (lvZeiterfassung.SelectedItems.Count > 0)
                lvZeiterfassung.SelectedItems[0].SubItems[chZeitMasch.Index].Text = (zeit.TSMaschineRunning ? zeit.StartTSMasch.ToString() : gestoppt);
        }

        private void lvZeiterfassung_SelectedIndexChanged(object sender, EventArgs e) {
            // Without a selection all timer buttons are reset and disabled. Unchecking them runs
            // their handlers with zeit already null, so no recording is stopped.
            if (lvZeiterfassung.SelectedItems.Count == 0) {
                // Stopping the timer freezes the tick, and zeit is cleared next so the unchecks
                // below affect no recording.
                timer.Stop();
                zeit = null;
                cbTA.Checked = false;
                cbTSL.Checked = false;
                cbTSM.Checked = false;
                cbTA.Enabled = false;
                cbTSL.Enabled = false;
                cbTSM.Enabled = false;
                laZeitTA.ForeColor = Color.Green;
                laZeitTSL.ForeColor = Color.Green;
                laZeitTSM.ForeColor = Color.Green;
                laZeitTA.Text = Sprachtools.Translate("00:00:00");
                laZeitTSL.Text = Sprachtools.Translate("00:00:00");
                laZeitTSM.Text = Sprachtools.Translate("00:00:00");
                return;
            }

            // Setting Checked fires the handlers; they find the state already matching and start
            // or stop nothing.
            zeit = (Zeiterfassung)lvZeiterfassung.SelectedItems[0].Tag;
            cbTA.Checked = zeit.TARunning;
            cbTSL.Checked = zeit.TSLohnRunning;
            cbTSM.Checked = zeit.TSMaschineRunning;
            // The buttons are enabled only after Checked is set, so the sync above cannot be
            // mistaken for a user click.
            cbTA.Enabled = true;
            cbTSL.Enabled = true;
            cbTSM.Enabled = true;
            laZeitTA.ForeColor = Color.Green;
            laZeitTSL.ForeColor = Color.Green;
            laZeitTSM.ForeColor = Color.Green;
            laZeitTA.Text = Sprachtools.Translate("00:00:00");
            laZeitTSL.Text = Sprachtools.Translate("00:00:00");
            // The labels restart from zero here; the next timer tick overwrites them with the
            // elapsed times of the selected recording.
            laZeitTSM.Text = Sprachtools.Translate("00:00:00");

            // Remaining targets are snapshotted once per selection as target minus actual, so
            // bookings made meanwhile only show after reselecting. Example: setup target 60 min
            // with 20 min already booked leaves 40 min.
            taSoll = fap.RüstzeitSoll - fap.RüstzeitIst;
            // Example for wage time: a target of 120 min with 90 min booked leaves 30 min.
            tslSoll = fap.SollZeit - fap.IstZeit;
            tsmSoll = fap.SollZeitMaschine - fap.IstZeitMaschine;
            // Starts even when none of the times runs, so the labels are refreshed for the new
            // selection.
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e) {
            // Ticks are ignored until a recording is selected and the remaining targets exist, and
            // after the recording has been deleted, so the labels keep their last values.
            if (zeit == null || zeit.Deleted || taSoll == null || tslSoll == null || tsmSoll == null)
                return;
            // Each tick rewrites all three labels with the current elapsed times of the selected
            // recording, formatted with the standard long time pattern "T".
            laZeitTA.Text = zeit.TAAktuell.ToString("T");
            laZeitTSL.Text = zeit.TSLohnAktuell.ToString("T");
            laZeitTSM.Text = zeit.TSMaschineAktuell.ToString("T");

            // Red means the running setup time exceeds the remaining target. Both sides are
            // compared as whole numbers after converting the target to the unit with ID 11; the
            // elapsed-time integer must be in that same unit for the comparison to hold.
            if (Convert.ToInt32(taSoll.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11), true).Wert) < zeit.TAAktuellint) {
                laZeitTA.ForeColor = Color.Red;
            }
            else {
                laZeitTA.ForeColor = Color.Green;
            }
            // The same comparison for wage time against its own remaining target.
            if (Convert.ToInt32(tslSoll.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11), true).Wert) < zeit.TSLohnAktuellint) {
                laZeitTSL.ForeColor = Color.Red;
            }
            else {
                laZeitTSL.ForeColor = Color.Green;
            }
            // The same comparison for machine time.
            if (Convert.ToInt32(tsmSoll.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11), true).Wert) < zeit.TSMaschineAktuellint) {
                laZeitTSM.ForeColor = Color.Red;
            }
            else {
                laZeitTSM.ForeColor = Color.Green;
            }
        }

        private void lvZeiterfassung_ItemChecked(object sender, ItemCheckedEventArgs e) {
            // While closing is not allowed, any check is undone immediately.
            if (!OkButton.Visible) {
                e.Item.Checked = false;
                // Image 0 is the unchecked image, kept in step with Checked as everywhere else in
                // the dialog.
                e.Item.ImageIndex = 0;
            }
        }

        /// <summary>
        /// The menu exists only when OK is visible, so the ItemChecked handler keeps these checks.
        /// </summary>
        private void miAuswählen_Click(object sender, EventArgs e) {
            foreach (ListViewItem lvi in lvZeiterfassung.Items) {
                lvi.Checked = true;
                lvi.ImageIndex = 1;
            }
        }

        /// <summary>
        /// Clears every check and resets the image to match.
        /// </summary>
        private void miAbwählen_Click(object sender, EventArgs e) {
            foreach (ListViewItem lvi in lvZeiterfassung.Items) {
                lvi.Checked = false;
                lvi.ImageIndex = 0;
            }
        }

        /// <summary>
        /// OK never closes the dialog: each checked recording gets its own BDE dialog, then the
        /// list is reloaded. With OK disabled the result is forced to Cancel so the dialog can
        /// close.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            if (!OkButton.Enabled) {
                DialogResult = DialogResult.Cancel;
            }
            // From here on, only a press of OK reaches the BDE handling.
            if (DialogResult == DialogResult.OK) {
                // Cancelling the close keeps the dialog open after the BDE dialogs.
                e.Cancel = true;
                // The BDE dialogs open one after another, each modal to this dialog, in list
                // order.
                foreach (ListViewItem lvi in lvZeiterfassung.GetCheckedItems()) {
                    // Quantities are reloaded before every BDE dialog because the previous one may
                    // have booked quantities.
                    fap.LoadMengen();
                    // The recording object from the row's Tag is passed as is, together with the
                    // position.
                    BDEDialog bde = new BDEDialog((IFertigungsauftragPosition)fap, (Zeiterfassung)lvi.Tag);
                    bde.ShowDialog(this);
                }
                // Shows the state after the BDE dialogs and leaves every row unchecked, since each
                // new item starts unchecked.
                ListViewLaden();
            }
        }

        private void lvZeiterfassung_ItemActivate(object sender, EventArgs e) {
            // Double-click opens the BDE dialog for one recording, only when closing is allowed.
            if (lvZeiterfassung.SelectedItems.Count > 0 && OkButton.Visible) {
                // Quantities are reloaded first for the same reason as in OnClosing.
                fap.LoadMengen();
                BDEDialog bde = new BDEDialog((IFertigungsauftragPosition)fap, (Zeiterfassung)lvZeiterfassung.SelectedItems[0].Tag);
                bde.ShowDialog(this);
                // Reloads the list afterwards so the rows reflect what the BDE dialog changed.
                ListViewLaden();
            }
        }
    }
}
