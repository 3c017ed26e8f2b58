/*
 * Shows one day of worker availability in three list views: the shift-model periods, the planned
 * periods and the operations assigned that day. The constructor fills all three lists and gives an
 * editable copy of the shift-model entries to the panel, keeping a second copy as the loaded
 * state. Modified compares the two copies, and OnClosing saves the edited copy when the dialog
 * closes with OK and something changed. The settings button first settles unsaved changes and
 * opens the options dialog. It then sets a flag and closes this dialog through its OK button, so
 * OnClosing skips its own save and result logic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Data;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Data;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>Formular für Tagesübersicht</summary>
    public class LeitstandEFTagesÜbersichtDialog : FenvitoDialog
    {
        private FenvitoListView lvZeitmodell;
        private ColumnHeader chZMvon;
        private ColumnHeader chZMbis;
        private ColumnHeader chZManzahl;
        private GroupBox gbPlan;
        /// <summary>
        /// Lists the planned availability for the day. It is filled only when a shift model is
        /// passed to the constructor.
        /// </summary>
        private FenvitoListView lvPlan;
        private ColumnHeader chPlanVon;
        private ColumnHeader chPlanBis;
        private ColumnHeader chPlanAnzahl;
        private ColumnHeader chZMdauer;
        private ColumnHeader chPlanDauer;
        private GroupBox gbZuordnungen;
        /// <summary>
        /// Lists the operations for the day. Rows are added with AddOptimiert and appear only after
        /// ShowAddedListViewItems.
        /// </summary>
        private FenvitoListView lvZuordnungen;
        private ColumnHeader chZRAuftrag;
        private ColumnHeader chZRArtNr;
        private ColumnHeader chZRArtBez;
        private ColumnHeader chZRFA;
        private ColumnHeader chZRPos;
        private ColumnHeader chZRAGBez;
        private ColumnHeader chZRRüst;
        private ColumnHeader chZRvon;
        private ColumnHeader chZRbis;
        private ColumnHeader chZRDauerBrutto;
        private ColumnHeader chZRDauerNetto;
        private ColumnHeader chZRAnz;
        private ColumnHeader chZRKunden;
        /// <summary>
        /// Shows and edits the entries in tagEdit. Its Protected flag decides whether Modified can
        /// ever report a change.
        /// </summary>
        private LeitstandEFZeitmodellPanel ucZeitmodell;
        private GroupBox gbZeitmodell;
        private LEFzeitmodellTag tagEdit;
        private FenvitoButton buEinstellungen;
        private LEFzeitmodellTag tagCancel;
        /// <summary>
        /// Set only by buEinstellungen_Click, right before it closes the dialog. OnClosing reads it
        /// to skip its save and result handling.
        /// </summary>
        private bool optionenDialogGezeigt = false;
        private System.ComponentModel.IContainer components;

        /// <summary>Konstruktor</summary>
        /// <param name="datum">Datum</param>
        /// <param name="zm">Arbeitskräfteverfügbarkeit nach Zeitmodell</param>
        /// <param name="plan">evtl. manuell geplante Arbeitskräfteverfügbarkeit (auf Basis des Zeitmodells)</param>
        /// <param name="liste">Arbeitsgangzuordnungen</param>
        public LeitstandEFTagesÜbersichtDialog(DateTime datum, List<ArbeitskraftVerfügbarkeit> zm, List<ArbeitskraftVerfügbarkeit> plan, IList<LEFzuordnung> liste)
        {
            // The column indices used below exist only after InitializeComponent has run.
            InitializeComponent();

            // tagEdit is handed to the panel for editing, while tagCancel keeps the loaded state
            // so Modified can compare the two.
            tagEdit = new LEFzeitmodellTag();
            tagCancel = new LEFzeitmodellTag();

            // The date of both tags comes from the first shift-model entry only.
            bool erstesZeitmodellGesetzt = false;

            // The help-book type of the base dialog is assigned only if it differs from
            // Arbeitskräftezuordnung.
            if (base.HandBuchTyp != HandBuchTyp.Arbeitskräftezuordnung)
                base.HandBuchTyp = HandBuchTyp.Arbeitskräftezuordnung;
            // The designer title gets the translated weekday name and the short date of the given
            // day appended.
            Text = this.Text + " " + Sprachtools.Translate(FenvitoDate.WochenTagName(datum)) + ", " + datum.ToShortDateString();

            // Without a shift model neither the shift-model list nor the plan list is filled, and
            // the panel becomes read-only (see the end of the constructor).
            if (zm != null)
            {
                foreach (ArbeitskraftVerfügbarkeit av in zm)
                {
                    // The item starts with one empty string per column, so each subitem can be
                    // addressed by its column header's Index in any order.
                    ListViewItem item = new ListViewItem(new string[lvZeitmodell.Columns.Count]);
                    item.SubItems[chZMvon.Index].Text = av.von.ToShortTimeString();
                    item.SubItems[chZMbis.Index].Text = av.bis.ToShortTimeString();
                    item.SubItems[chZManzahl.Index].Text = av.Anzahl.ToString();
                    item.SubItems[chZManzahl.Index].Text = av.Anzahl.ToString();
                    // The duration is taken from the UTC difference, so a day with a clock change
                    // yields the real span. For example, 06:00 to 14:00 gives 28800 seconds.
                    item.SubItems[chZMdauer.Index].Text = WertEinheit.Time2String((uint)(av.bis.ToUniversalTime() - av.von.ToUniversalTime()).TotalSeconds, 13);
                    lvZeitmodell.Items.Add(item);

                    // Both tags receive the same entries in the same order, which is what the
                    // position-by-position comparison in Modified relies on.
                    tagEdit.Add(av);
                    tagCancel.Add(av);

                    if (!erstesZeitmodellGesetzt)
                    {
                        erstesZeitmodellGesetzt = true;
                        // The date is the local calendar date of the first entry's start time.
                        tagEdit.Datum = av.von.Date;
                        tagCancel.Datum = av.von.Date;
                    }
                }

                // Plan entries are only displayed. They are not added to either tag and play no
                // part in Modified.
                foreach (ArbeitskraftVerfügbarkeit av in plan)
                {
                    ListViewItem item = new ListViewItem(new string[lvZeitmodell.Columns.Count]);
                    item.SubItems[chPlanVon.Index].Text = av.von.ToShortTimeString();
                    item.SubItems[chPlanBis.Index].Text = av.bis.ToShortTimeString();
                    item.SubItems[chPlanAnzahl.Index].Text = av.Anzahl.ToString();
                    item.SubItems[chPlanDauer.Index].Text = WertEinheit.Time2String((uint)(av.bis.ToUniversalTime() - av.von.ToUniversalTime()).TotalSeconds, 13);
                    lvPlan.Items.Add(item);
                }
            }

            // These are the local midnight boundaries of the day, converted to UTC. The durations
            // and the von/bis columns of each operation are clipped to this window.
            DateTime von = datum.Date.ToUniversalTime();
            // For example, a day with a clock change gives a window of 23 or 25 hours instead of
            // 24.
            DateTime bis = datum.Date.AddDays(1).ToUniversalTime();

            if (liste != null)
            {
                foreach (LEFzuordnung l in liste)
                {
                    ListViewItem item = new ListViewItem(new string[lvZuordnungen.Columns.Count]);
                    item.SubItems[chZRAGBez.Index].Text = l.Bezeichnung;
                    item.SubItems[chZRArtBez.Index].Text = l.ArtikelBezeichnung;
                    item.SubItems[chZRArtNr.Index].Text = l.ArtikelNummer;
                    // An operation without a production order gets an empty cell.
                    item.SubItems[chZRFA.Index].Text = l.Fertigungsauftrag != null ? l.Fertigungsauftrag.VolleNummer : "";
                    item.SubItems[chZRAuftrag.Index].Text = l.BelegeString;
                    // A translated "FL" suffix is appended to the position when the operation is
                    // not IsEigenleistung.
                    item.SubItems[chZRPos.Index].Text = l.PositionAGinFA + (l.IsEigenleistung ? "" : " " + Sprachtools.Translate("FL"));
                    item.SubItems[chZRRüst.Index].Text = l.BearbTypToString;
                    // The minutes within the day window are converted to seconds, for example 90
                    // minutes become 5400 seconds. The time unit comes from the shared
                    // PPSEinrichtung settings.
                    item.SubItems[chZRDauerBrutto.Index].Text = WertEinheit.Time2String((uint)(l.BruttoMinutenVonBis(von, bis) * 60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                    item.SubItems[chZRDauerNetto.Index].Text = WertEinheit.Time2String((uint)(l.NettoMinutenVonBis(von, bis) * 60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                    item.SubItems[chZRKunden.Index].Text = l.KundenString;
                    // An operation that started before this day is shown as starting at 00:00.
                    item.SubItems[chZRvon.Index].Text = von > l.StartZeitUTC ? "00:00" : l.StartZeitUTC.ToLocalTime().ToShortTimeString();
                    // An operation that runs past this day is shown as ending at 24:00.
                    item.SubItems[chZRbis.Index].Text = bis < l.EndeZeitUTC ? "24:00" : l.EndeZeitUTC.ToLocalTime().ToShortTimeString();
                    item.SubItems[chZRAnz.Index].Text = l.AnzahlMitarbeiter.ToString();
                    lvZuordnungen.Items.AddOptimiert(item);
                }
            }

            // Rows added with AddOptimiert are shown by this call, so it must follow the loop.
            lvZuordnungen.Items.ShowAddedListViewItems();
            ucZeitmodell.LefZeitmodellTag = tagEdit;
            // This runs after the tag has been assigned, so the panel works with tagEdit and never
            // with tagCancel.
            ucZeitmodell.SetAnzeigeZeitmodellTag();
            // A missing shift model makes the panel read-only, and Modified then always returns
            // false.
            ucZeitmodell.Protected = (zm == null);
        }

        /// <summary>
        /// Wired to the settings button's Click event in InitializeComponent.
        /// </summary>
        private void buEinstellungen_Click(object sender, EventArgs e)
        {
            // Unsaved shift-model changes must be saved or discarded before the options dialog
            // opens. Cancel aborts and keeps this dialog open.
            if (Modified)
            {
                DialogResult res = MessageBox.Show(Sprachtools.Translate("Das Zeitmodell für den {0} wurde geändert. Möchten Sie die Änderungen speichern?", tagEdit.Datum.ToShortDateString()), Sprachtools.Translate("Zeitmodell"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Cancel)
                    return;

                // With No, the edits stay only in tagEdit. Because the flag later makes OnClosing
                // skip saving, they are discarded.
                if (res == DialogResult.Yes)
                    tagEdit.Save(true);
            }

            using (LeitstandEFOptionenDialog dlg = new LeitstandEFOptionenDialog())
            {
                // Moving the options dialog raises this dialog's Move event. The handler is
                // detached again after the modal call.
                dlg.Move += new EventHandler(dlg_Move);
                dlg.SetTabArbeitskräfte();
                // The options dialog is shown modally, with this dialog's parent as its owner.
                dlg.ShowDialog(this.Parent);
                dlg.Move -= new EventHandler(dlg_Move);
                // The flag is set before the OK click so that OnClosing neither saves again nor
                // resets the result. The changes were already saved or discarded at the prompt.
                optionenDialogGezeigt = true;
                // The click closes this dialog, so OnClosing runs with the flag already set.
                this.OkButton.PerformClick();
            }
        }

        private void dlg_Move(object sender, EventArgs e)
        {
            // Raises this dialog's own Move event, so subscribers see the options dialog's
            // movement as if this dialog had moved.
            OnMove(e);
        }

        /// <summary>Beim Schließen mit OK ein geändertes Zeitmodell speichern</summary>
        /// <param name="e">EventArgument</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The base handling runs before the result is inspected or changed.
            base.OnClosing(e);
            // Once the options dialog has been shown, the DialogResult stays as the OK click set
            // it.
            if (!optionenDialogGezeigt)
            {
                // With OK and changes present, the edited shift model is saved and the OK result
                // is kept.
                if (DialogResult == DialogResult.OK && Modified)
                {
                    // With OK and changes present, the edited shift model is saved on close.
                    tagEdit.Save(true);
                    // Returning here keeps DialogResult as OK, so the caller can tell that a save
                    // happened.
                    return;
                }
                // Closing without OK, or with OK but no changes, is reported to the caller as
                // Cancel.
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>Prüft, ob das Zeitmodell geändert wurde</summary>
        private bool Modified
        {
            get
            {
                // A read-only shift model never counts as changed.
                if (ucZeitmodell.Protected)
                    return false;
                // A differing count means entries were added or removed in the panel.
                if (tagEdit.Count != tagCancel.Count)
                    return true;

                // Entries are compared by position, and only the start hour, start minute and
                // count are checked. A different end time or date alone is not detected.
                for (int i = 0; i < tagEdit.Count; i++)
                {
                    // Indexing is safe because both tags have the same count at this point.
                    if (tagEdit[i].von.Hour != tagCancel[i].von.Hour ||
                        tagEdit[i].von.Minute != tagCancel[i].von.Minute ||
                        tagEdit[i].Anzahl != tagCancel[i].Anzahl)
                        return true;
                }
                return false;
            }
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null when the designer created no components that need disposing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LeitstandEFTagesÜbersichtDialog));
            this.lvZeitmodell = new WindowsControlLibrary.FenvitoListView();
            this.chZMvon = new System.Windows.Forms.ColumnHeader();
            this.chZMbis = new System.Windows.Forms.ColumnHeader();
            this.chZMdauer = new System.Windows.Forms.ColumnHeader();
            this.chZManzahl = new System.Windows.Forms.ColumnHeader();
            this.gbZeitmodell = new System.Windows.Forms.GroupBox();
            this.gbPlan = new System.Windows.Forms.GroupBox();
            this.lvPlan = new WindowsControlLibrary.FenvitoListView();
            this.chPlanVon = new System.Windows.Forms.ColumnHeader();
            this.chPlanBis = new System.Windows.Forms.ColumnHeader();
            this.chPlanDauer = new System.Windows.Forms.ColumnHeader();
            this.chPlanAnzahl = new System.Windows.Forms.ColumnHeader();
            this.gbZuordnungen = new System.Windows.Forms.GroupBox();
            this.lvZuordnungen = new WindowsControlLibrary.FenvitoListView();
            this.chZRAuftrag = new System.Windows.Forms.ColumnHeader();
            this.chZRArtNr = new System.Windows.Forms.ColumnHeader();
            this.chZRArtBez = new System.Windows.Forms.ColumnHeader();
            this.chZRFA = new System.Windows.Forms.ColumnHeader();
            this.chZRPos = new System.Windows.Forms.ColumnHeader();
            this.chZRAGBez = new System.Windows.Forms.ColumnHeader();
            this.chZRRüst = new System.Windows.Forms.ColumnHeader();
            this.chZRAnz = new System.Windows.Forms.ColumnHeader();
            this.chZRvon = new System.Windows.Forms.ColumnHeader();
            this.chZRbis = new System.Windows.Forms.ColumnHeader();
            this.chZRDauerBrutto = new System.Windows.Forms.ColumnHeader();
            this.chZRDauerNetto = new System.Windows.Forms.ColumnHeader();
            this.chZRKunden = new System.Windows.Forms.ColumnHeader();
            this.ucZeitmodell = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEFZeitmodellPanel();
            this.buEinstellungen = new WindowsControlLibrary.FenvitoButton();
            this.gbZeitmodell.SuspendLayout();
            this.gbPlan.SuspendLayout();
            this.gbZuordnungen.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvZeitmodell
            // 
            this.lvZeitmodell.AllowColumnReorder = true;
            this.lvZeitmodell.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvZeitmodell.BackColor = System.Drawing.SystemColors.Window;
            this.lvZeitmodell.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chZMvon,
            this.chZMbis,
            this.chZMdauer,
            this.chZManzahl});
            this.lvZeitmodell.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvZeitmodell.FullRowSelect = true;
            this.lvZeitmodell.GridLines = true;
            this.lvZeitmodell.HideSelection = false;
            this.lvZeitmodell.Location = new System.Drawing.Point(8, 20);
            this.lvZeitmodell.Name = "lvZeitmodell";
            this.lvZeitmodell.Protected = false;
            this.lvZeitmodell.Size = new System.Drawing.Size(112, 76);
            this.lvZeitmodell.TabIndex = 1001;
            this.lvZeitmodell.UseCompatibleStateImageBehavior = false;
            this.lvZeitmodell.View = System.Windows.Forms.View.Details;
            // 
            // chZMvon
            // 
            this.chZMvon.Text = "von";
            this.chZMvon.Width = 80;
            // 
            // chZMbis
            // 
            this.chZMbis.Text = "bis";
            this.chZMbis.Width = 80;
            // 
            // chZMdauer
            // 
            this.chZMdauer.Text = "Dauer";
            this.chZMdauer.Width = 100;
            // 
            // chZManzahl
            // 
            this.chZManzahl.Text = "Anzahl";
            // 
            // gbZeitmodell
            // 
            this.gbZeitmodell.Controls.Add(this.lvZeitmodell);
            this.gbZeitmodell.Location = new System.Drawing.Point(28, 24);
            this.gbZeitmodell.Name = "gbZeitmodell";
            this.gbZeitmodell.Size = new System.Drawing.Size(128, 104);
            this.gbZeitmodell.TabIndex = 1002;
            this.gbZeitmodell.TabStop = false;
            this.gbZeitmodell.Text = "Anwesende Arbeitskräfte nach Zeitmodell";
            // 
            // gbPlan
            // 
            this.gbPlan.Controls.Add(this.lvPlan);
            this.gbPlan.Location = new System.Drawing.Point(372, 4);
            this.gbPlan.Name = "gbPlan";
            this.gbPlan.Size = new System.Drawing.Size(364, 168);
            this.gbPlan.TabIndex = 1003;
            this.gbPlan.TabStop = false;
            this.gbPlan.Text = "Anwesende Arbeitskräfte nach Planung";
            // 
            // lvPlan
            // 
            this.lvPlan.AllowColumnReorder = true;
            this.lvPlan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvPlan.BackColor = System.Drawing.SystemColors.Window;
            this.lvPlan.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPlanVon,
            this.chPlanBis,
            this.chPlanDauer,
            this.chPlanAnzahl});
            this.lvPlan.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPlan.FullRowSelect = true;
            this.lvPlan.GridLines = true;
            this.lvPlan.HideSelection = false;
            this.lvPlan.Location = new System.Drawing.Point(8, 20);
            this.lvPlan.Name = "lvPlan";
            this.lvPlan.Protected = false;
            this.lvPlan.Size = new System.Drawing.Size(348, 140);
            this.lvPlan.TabIndex = 1006;
            this.lvPlan.UseCompatibleStateImageBehavior = false;
            this.lvPlan.View = System.Windows.Forms.View.Details;
            // 
            // chPlanVon
            // 
            this.chPlanVon.Text = "von";
            this.chPlanVon.Width = 80;
            // 
            // chPlanBis
            // 
            this.chPlanBis.Text = "bis";
            this.chPlanBis.Width = 80;
            // 
            // chPlanDauer
            // 
            this.chPlanDauer.Text = "Dauer";
            this.chPlanDauer.Width = 100;
            // 
            // chPlanAnzahl
            // 
            this.chPlanAnzahl.Text = "Anzahl";
            // 
            // gbZuordnungen
            // 
            this.gbZuordnungen.Controls.Add(this.lvZuordnungen);
            this.gbZuordnungen.Location = new System.Drawing.Point(4, 176);
            this.gbZuordnungen.Name = "gbZuordnungen";
            this.gbZuordnungen.Size = new System.Drawing.Size(732, 176);
            this.gbZuordnungen.TabIndex = 1004;
            this.gbZuordnungen.TabStop = false;
            this.gbZuordnungen.Text = "Arbeitsgänge nach Planung";
            // 
            // lvZuordnungen
            // 
            this.lvZuordnungen.AllowColumnReorder = true;
            this.lvZuordnungen.AllowDrop = true;
            this.lvZuordnungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvZuordnungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvZuordnungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chZRAuftrag,
            this.chZRArtNr,
            this.chZRArtBez,
            this.chZRFA,
            this.chZRPos,
            this.chZRAGBez,
            this.chZRRüst,
            this.chZRAnz,
            this.chZRvon,
            this.chZRbis,
            this.chZRDauerBrutto,
            this.chZRDauerNetto,
            this.chZRKunden});
            this.lvZuordnungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvZuordnungen.FullRowSelect = true;
            this.lvZuordnungen.GridLines = true;
            this.lvZuordnungen.HideSelection = false;
            this.lvZuordnungen.Location = new System.Drawing.Point(8, 16);
            this.lvZuordnungen.Name = "lvZuordnungen";
            this.lvZuordnungen.Protected = false;
            this.lvZuordnungen.Size = new System.Drawing.Size(716, 152);
            this.lvZuordnungen.TabIndex = 1007;
            this.lvZuordnungen.UseCompatibleStateImageBehavior = false;
            this.lvZuordnungen.View = System.Windows.Forms.View.Details;
            // 
            // chZRAuftrag
            // 
            this.chZRAuftrag.Text = "Auftrag";
            this.chZRAuftrag.Width = 113;
            // 
            // chZRArtNr
            // 
            this.chZRArtNr.Text = "Artikel-Nr.";
            this.chZRArtNr.Width = 120;
            // 
            // chZRArtBez
            // 
            this.chZRArtBez.Text = "Artikel";
            this.chZRArtBez.Width = 140;
            // 
            // chZRFA
            // 
            this.chZRFA.Text = "Fertigungsauftrag";
            this.chZRFA.Width = 129;
            // 
            // chZRPos
            // 
            this.chZRPos.Text = "FA-Pos.";
            this.chZRPos.Width = 90;
            // 
            // chZRAGBez
            // 
            this.chZRAGBez.Text = "Arbeitsgang";
            this.chZRAGBez.Width = 157;
            // 
            // chZRRüst
            // 
            this.chZRRüst.Text = "Typ";
            this.chZRRüst.Width = 102;
            // 
            // chZRAnz
            // 
            this.chZRAnz.Text = "Anz. AK";
            // 
            // chZRvon
            // 
            this.chZRvon.Text = "von";
            this.chZRvon.Width = 113;
            // 
            // chZRbis
            // 
            this.chZRbis.Text = "bis";
            this.chZRbis.Width = 200;
            // 
            // chZRDauerBrutto
            // 
            this.chZRDauerBrutto.Text = "Dauer Brutto";
            this.chZRDauerBrutto.Width = 120;
            // 
            // chZRDauerNetto
            // 
            this.chZRDauerNetto.Text = "Dauer Netto";
            this.chZRDauerNetto.Width = 120;
            // 
            // chZRKunden
            // 
            this.chZRKunden.Text = "Kunde";
            this.chZRKunden.Width = 200;
            // 
            // ucZeitmodell
            // 
            this.ucZeitmodell.Caption = "Anwesende Arbeitskräfte nach Zeitmodell";
            this.ucZeitmodell.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucZeitmodell.Location = new System.Drawing.Point(4, 4);
            this.ucZeitmodell.Name = "ucZeitmodell";
            this.ucZeitmodell.Protected = false;
            this.ucZeitmodell.Size = new System.Drawing.Size(364, 168);
            this.ucZeitmodell.TabIndex = 1005;
            // 
            // buEinstellungen
            // 
            this.buEinstellungen.Location = new System.Drawing.Point(8, 363);
            this.buEinstellungen.Name = "buEinstellungen";
            this.buEinstellungen.Size = new System.Drawing.Size(100, 23);
            this.buEinstellungen.TabIndex = 1008;
            this.buEinstellungen.Text = "Einstellungen";
            this.buEinstellungen.UseVisualStyleBackColor = true;
            this.buEinstellungen.Click += new System.EventHandler(this.buEinstellungen_Click);
            // 
            // LeitstandEFTagesÜbersichtDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(739, 395);
            this.Controls.Add(this.buEinstellungen);
            this.Controls.Add(this.ucZeitmodell);
            this.Controls.Add(this.gbZuordnungen);
            this.Controls.Add(this.gbPlan);
            this.Controls.Add(this.gbZeitmodell);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LeitstandEFTagesÜbersichtDialog";
            this.Text = "Verfügbarkeit Arbeitskräfte";
            this.Controls.SetChildIndex(this.gbZeitmodell, 0);
            this.Controls.SetChildIndex(this.gbPlan, 0);
            this.Controls.SetChildIndex(this.gbZuordnungen, 0);
            this.Controls.SetChildIndex(this.ucZeitmodell, 0);
            this.Controls.SetChildIndex(this.buEinstellungen, 0);
            this.gbZeitmodell.ResumeLayout(false);
            this.gbPlan.ResumeLayout(false);
            this.gbZuordnungen.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
