/*
 * Builds a dialog in which the user assigns serial and batch numbers to the units of one
 * production order position. PositionenAnzeigen creates one list row per serial-numbered unit, or
 * a single row for the whole quantity. Selecting a row loads its values into the two text boxes.
 * Validating a box writes its value back, and for serial numbers Hochzählen then fills the
 * following rows by incrementing. Uniqueness is checked against the other rows and against serials
 * already in stock. OK is enabled only while every mandatory column is filled, and closing with OK
 * copies the rows into Nummernliste.
 */
namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
    using System.Windows.Forms;

    using ArtikelModul;

    using LagerModul;

    using WindowsControlLibrary;

	/// <summary>
	/// Zusammenfassung für NummernvergabeDialog.
	/// </summary>
	public class NummernvergabeDialog : FenvitoDialog
	{
        private System.Windows.Forms.GroupBox gbNummern;
        private WindowsControlLibrary.FenvitoLabel laSeriennr;
        private WindowsControlLibrary.FenvitoLabel laChargennr;
        private WindowsControlLibrary.FenvitoTextBox tbSeriennr;
        private WindowsControlLibrary.FenvitoTextBox tbChargennr;
        private System.Windows.Forms.GroupBox gbAuflistung;
        private WindowsControlLibrary.FenvitoListView lvAuflistung;
        private ColumnHeader chPosition;
        private ColumnHeader chSeriennummer;
        private ColumnHeader chChargennummer;
        private ColumnHeader chMenge;
        /// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components;
        private FenvitoLabel fenvitoLabel1;
        private FenvitoNumericUpDown tbSerialAddonStellen;
        private FenvitoComboBox cobSerialVorgabe;
        private FenvitoLabel fenvitoLabel2;

        /// <summary>
        /// Serial numbers already in stock, which count as taken in addition to the list rows. It
        /// is filled only when the base article uses LagerPlusVerkauf, and it stays empty if the
        /// lookup throws.
        /// </summary>
        private readonly List<string> ungültigeSN = new List<string>();
        /// <summary>
        /// Cleared and refilled only in OnClosing, so it holds results only after the dialog closed
        /// with OK.
        /// </summary>
        private readonly List<NummernvergabeMenge> nummernListe = new List<NummernvergabeMenge>();

        /// <summary>
        /// The position is read by nearly every method. It must be assigned before
        /// PositionenAnzeigen and UpdateButtons run in the constructor.
        /// </summary>
        FertigungsauftragPosition fap;

		///<summary>
		/// Konstruktor
		///</summary>
        public NummernvergabeDialog(FertigungsauftragPosition fap)
        {
            // Erforderlich für die Windows Form-Designerunterstützung
            this.InitializeComponent();
            // Fills the combo with the SerialVorgabe values and preselects the first, which also
            // raises cobSerialVorgabe_SelectedIndexChanged.
            this.cobSerialVorgabe.Items.AddRange(SerialVorgabe.GetValues());
            this.cobSerialVorgabe.SelectedIndex = 0;
            this.Text = Fenvito.Globalization.Sprachtools.Translate("Serien- und Chargennummernvergabe für {0}", fap.Bezeichnung);
            this.AbbrechenButton.Enabled = true;

            this.fap = fap;

            // Both text boxes share these handlers, so the Shift+cursor hint is shown only while
            // one of them has focus.
            this.tbSeriennr.GotFocus += new EventHandler(this.tb_GotFocus);
            this.tbSeriennr.LostFocus += new EventHandler(this.tb_LostFocus);
            this.tbChargennr.GotFocus += new EventHandler(this.tb_GotFocus);
            this.tbChargennr.LostFocus += new EventHandler(this.tb_LostFocus);

            // Any failure in the stock lookup is swallowed. The uniqueness check then compares
            // against the list rows only.
            try
            {
                if (this.fap.FEAuftrag.Technologie.BasisArtikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf)
                {
                    this.ungültigeSN = LagerEinzelobjekt.GetEingelagerteSeriennummern(this.fap.FEAuftrag.Technologie.BasisArtikel.DefaultVariante.ID);
                }
            }
            catch
            {
                //Fehler beim Überprüfen der Seriennummern einfach ignorieren, nicht den Benutzer damit nerven
            }

            // Rows must exist before a row can be selected and before UpdateButtons checks them.
            this.PositionenAnzeigen();
            this.lvAuflistung.SelectNextItem();
            this.UpdateButtons();
        }

        /// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
        {
            if(disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }
        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NummernvergabeDialog));
            this.gbNummern = new System.Windows.Forms.GroupBox();
            this.tbChargennr = new WindowsControlLibrary.FenvitoTextBox();
            this.tbSeriennr = new WindowsControlLibrary.FenvitoTextBox();
            this.laChargennr = new WindowsControlLibrary.FenvitoLabel();
            this.laSeriennr = new WindowsControlLibrary.FenvitoLabel();
            this.gbAuflistung = new System.Windows.Forms.GroupBox();
            this.lvAuflistung = new WindowsControlLibrary.FenvitoListView();
            this.chPosition = new System.Windows.Forms.ColumnHeader();
            this.chSeriennummer = new System.Windows.Forms.ColumnHeader();
            this.chChargennummer = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.tbSerialAddonStellen = new WindowsControlLibrary.FenvitoNumericUpDown();
            this.cobSerialVorgabe = new WindowsControlLibrary.FenvitoComboBox();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.gbNummern.SuspendLayout();
            this.gbAuflistung.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbSerialAddonStellen)).BeginInit();
            this.SuspendLayout();
            // 
            // gbNummern
            // 
            this.gbNummern.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right;
            this.gbNummern.Controls.Add(this.fenvitoLabel1);
            this.gbNummern.Controls.Add(this.tbSerialAddonStellen);
            this.gbNummern.Controls.Add(this.cobSerialVorgabe);
            this.gbNummern.Controls.Add(this.tbChargennr);
            this.gbNummern.Controls.Add(this.tbSeriennr);
            this.gbNummern.Controls.Add(this.laChargennr);
            this.gbNummern.Controls.Add(this.laSeriennr);
            this.gbNummern.Location = new System.Drawing.Point(0, 0);
            this.gbNummern.Name = "gbNummern";
            this.gbNummern.Size = new System.Drawing.Size(640, 72);
            this.gbNummern.TabIndex = 2;
            this.gbNummern.TabStop = false;
            this.gbNummern.Text = "Serien- und Chargennummer";
            // 
            // tbChargennr
            // 
            this.tbChargennr.BackColor = System.Drawing.SystemColors.Window;
            this.tbChargennr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbChargennr.Location = new System.Drawing.Point(88, 44);
            this.tbChargennr.Name = "tbChargennr";
            this.tbChargennr.Size = new System.Drawing.Size(176, 21);
            this.tbChargennr.TabIndex = 2;
            this.tbChargennr.Validated += new System.EventHandler(this.tbChargennr_Validated);
            // 
            // tbSeriennr
            // 
            this.tbSeriennr.BackColor = System.Drawing.SystemColors.Window;
            this.tbSeriennr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSeriennr.Location = new System.Drawing.Point(88, 20);
            this.tbSeriennr.Name = "tbSeriennr";
            this.tbSeriennr.Size = new System.Drawing.Size(176, 21);
            this.tbSeriennr.TabIndex = 1;
            this.tbSeriennr.Validated += new System.EventHandler(this.tbSeriennr_Validated);
            // 
            // laChargennr
            // 
            this.laChargennr.AutoSize = true;
            this.laChargennr.Location = new System.Drawing.Point(8, 45);
            this.laChargennr.Name = "laChargennr";
            this.laChargennr.Size = new System.Drawing.Size(69, 15);
            this.laChargennr.TabIndex = 1;
            this.laChargennr.Text = "Chargennr.";
            this.laChargennr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laSeriennr
            // 
            this.laSeriennr.AutoSize = true;
            this.laSeriennr.Location = new System.Drawing.Point(8, 21);
            this.laSeriennr.Name = "laSeriennr";
            this.laSeriennr.Size = new System.Drawing.Size(57, 15);
            this.laSeriennr.TabIndex = 0;
            this.laSeriennr.Text = "Seriennr.";
            this.laSeriennr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbAuflistung
            // 
            this.gbAuflistung.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right;
            this.gbAuflistung.Controls.Add(this.lvAuflistung);
            this.gbAuflistung.Location = new System.Drawing.Point(0, 72);
            this.gbAuflistung.Name = "gbAuflistung";
            this.gbAuflistung.Size = new System.Drawing.Size(640, 292);
            this.gbAuflistung.TabIndex = 3;
            this.gbAuflistung.TabStop = false;
            // 
            // lvAuflistung
            // 
            this.lvAuflistung.AllowColumnReorder = true;
            this.lvAuflistung.BackColor = System.Drawing.SystemColors.Window;
            this.lvAuflistung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosition,
            this.chSeriennummer,
            this.chChargennummer,
            this.chMenge});
            this.lvAuflistung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAuflistung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAuflistung.FullRowSelect = true;
            this.lvAuflistung.GridLines = true;
            this.lvAuflistung.HideSelection = false;
            this.lvAuflistung.Location = new System.Drawing.Point(3, 17);
            this.lvAuflistung.Name = "lvAuflistung";
            this.lvAuflistung.Protected = false;
            this.lvAuflistung.Size = new System.Drawing.Size(634, 272);
            this.lvAuflistung.TabIndex = 0;
            this.lvAuflistung.UseCompatibleStateImageBehavior = false;
            this.lvAuflistung.View = System.Windows.Forms.View.Details;
            this.lvAuflistung.SelectedIndexChanged += new System.EventHandler(this.lvAuflistung_SelectedIndexChanged);
            // 
            // chPosition
            // 
            this.chPosition.Text = "Position";
            this.chPosition.Width = 109;
            // 
            // chSeriennummer
            // 
            this.chSeriennummer.Text = "Seriennummer";
            this.chSeriennummer.Width = 154;
            // 
            // chChargennummer
            // 
            this.chChargennummer.Text = "Chargennummer";
            this.chChargennummer.Width = 146;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 114;
            // 
            // tbSerialAddonStellen
            // 
            this.tbSerialAddonStellen.Location = new System.Drawing.Point(492, 20);
            this.tbSerialAddonStellen.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.tbSerialAddonStellen.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tbSerialAddonStellen.Name = "tbSerialAddonStellen";
            this.tbSerialAddonStellen.Size = new System.Drawing.Size(40, 21);
            this.tbSerialAddonStellen.TabIndex = 13;
            this.tbSerialAddonStellen.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.tbSerialAddonStellen.Visible = false;
            // 
            // cobSerialVorgabe
            // 
            this.cobSerialVorgabe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSerialVorgabe.Location = new System.Drawing.Point(380, 19);
            this.cobSerialVorgabe.Name = "cobSerialVorgabe";
            this.cobSerialVorgabe.Size = new System.Drawing.Size(112, 23);
            this.cobSerialVorgabe.TabIndex = 12;
            this.cobSerialVorgabe.SelectedIndexChanged += new System.EventHandler(this.cobSerialVorgabe_SelectedIndexChanged);
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.AutoSize = true;
            this.fenvitoLabel1.Location = new System.Drawing.Point(312, 21);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(53, 15);
            this.fenvitoLabel1.TabIndex = 14;
            this.fenvitoLabel1.Text = "Vorgabe";
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fenvitoLabel2.AutoSize = true;
            this.fenvitoLabel2.Location = new System.Drawing.Point(4, 378);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(424, 15);
            this.fenvitoLabel2.TabIndex = 15;
            this.fenvitoLabel2.Text = "Drücken Sie Shift + Cursortasten, um zwischen Listeneinträgen zu wechseln";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fenvitoLabel2.Visible = false;
            // 
            // NummernvergabeDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(640, 406);
            this.Controls.Add(this.fenvitoLabel2);
            this.Controls.Add(this.gbNummern);
            this.Controls.Add(this.gbAuflistung);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NummernvergabeDialog";
            this.Controls.SetChildIndex(this.gbAuflistung, 0);
            this.Controls.SetChildIndex(this.gbNummern, 0);
            this.Controls.SetChildIndex(this.fenvitoLabel2, 0);
            this.gbNummern.ResumeLayout(false);
            this.gbNummern.PerformLayout();
            this.gbAuflistung.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbSerialAddonStellen)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Methoden

        /// <summary>
        /// Called at construction and after each validation, so OK follows the current state of the
        /// rows.
        /// </summary>
        private void UpdateButtons()
        {
            this.OkButton.Enabled = this.EinträgeÜberprüfen();
        }

        /// <summary>
        /// Returns false at the first row where a mandatory serial or batch column is empty. With
        /// no rows it returns true.
        /// </summary>
        private bool EinträgeÜberprüfen()
        {
            foreach (ListViewItem lviPos in this.lvAuflistung.Items)
            {
                if ((this.fap.IstChargennummerpflichtig && lviPos.SubItems[this.chChargennummer.Index].Text == "")
                    || (this.fap.IstSeriennummerpflichtig && lviPos.SubItems[this.chSeriennummer.Index].Text == ""))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps the first stellen characters fixed, clamped to the length, and increments only the
        /// remainder. For example, with "AB7" and stellen 2, "AB" stays and "7" is passed to
        /// Seriennummern.Increment. If the result equals the input, Increment("0") is appended.
        /// </summary>
        private string Addon(string lastSN, int stellen)
        {
            string addonSN;

            int x = stellen > lastSN.Length ? lastSN.Length : stellen;
            addonSN = lastSN.Substring(0, x) + Seriennummern.Increment(lastSN.Substring(x));

            if (addonSN == lastSN)
            {
                addonSN += Seriennummern.Increment("0");
            }

            return addonSN;
        }

        /// <summary>
        /// Runs only when a row is selected, the list has more than one row, a Vorgabe other than
        /// Keine is chosen, the serial box is editable and it holds a value.
        /// </summary>
        private void Hochzählen()
        {
            if (this.lvAuflistung.SelectedIndices.Count > 0
                && this.lvAuflistung.Items.Count > 1
                && this.cobSerialVorgabe.SelectedItem != SerialVorgabe.Keine
                && !this.tbSeriennr.Protected
                && this.tbSeriennr.Text.Trim() != "")
            {
                string currentSN = this.tbSeriennr.Text.Trim();
                string currentLN = this.tbChargennr.Text.Trim();
                // The counter ii is shared by all rows, so at most 65000 candidates are tried in
                // total. This bounds the loop when no unique number turns up.
                int safety = 65000;

                for (int i = this.lvAuflistung.SelectedIndices[0] + 1, ii = 0; i < this.lvAuflistung.Items.Count && ii < safety; i++)
                {
                    // The row is selected before testing so that SNistEindeutig skips this row
                    // itself. The serial is then reloaded from the row into the box.
                    this.lvAuflistung.Items[i].Selected = true;
                    this.tbSeriennr.Text = this.lvAuflistung.SelectedItems[0].SubItems[this.chSeriennummer.Index].Text.Trim();

                    // A row that already holds a unique serial is kept. Only empty or duplicate
                    // rows get a generated number, and generation continues from the last
                    // generated value rather than from kept rows.
                    if (!(this.tbSeriennr.Text.Trim() != "" && this.SNistEindeutig(this.tbSeriennr.Text.Trim())))
                    {
                        // Increments at least once, then repeats while the candidate is taken and
                        // the limit is not reached. On reaching the limit, the last candidate is
                        // written even if it is not unique.
                        do
                        {
                            if (this.cobSerialVorgabe.SelectedItem == SerialVorgabe.Addon)
                            {
                                currentSN = this.Addon(currentSN, (int)tbSerialAddonStellen.Value);
                            }
                            else
                            {
                                currentSN = Seriennummern.Increment(currentSN);
                            }
                        }
                        while (ii++ < safety && !this.SNistEindeutig(currentSN));

                        this.tbSeriennr.Text = currentSN;
                        this.lvAuflistung.SelectedItems[0].SubItems[this.chSeriennummer.Index].Text = this.tbSeriennr.Text;
                        // Generated rows also receive the batch number that was in the box when
                        // Hochzählen started.
                        this.lvAuflistung.SelectedItems[0].SubItems[this.chChargennummer.Index].Text = currentLN;
                    }
                }
            }
        }

        /// <summary>
        /// An empty serial always counts as unique. Otherwise the currently selected row is
        /// skipped, then every other row and the stock list are compared by exact string match.
        /// </summary>
        private bool SNistEindeutig(string sn)
        {
            if (sn == "")
            {
                return true;
            }

            // With nothing selected the index is -1, so all rows are compared.
            int index = this.lvAuflistung.SelectedIndices.Count == 0 ? -1 : this.lvAuflistung.SelectedIndices[0];
            for (int i = 0; i < this.lvAuflistung.Items.Count; i++)
            {
                if (i != index && this.lvAuflistung.Items[i].SubItems[this.chSeriennummer.Index].Text == sn)
                {
                    return false;
                }
            }

            foreach (string ungültigeSNString in this.ungültigeSN)
            {
                if (ungültigeSNString == sn)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// For serial-numbered positions the row count is the integer part of EinlagerVorschlag
        /// divided by SeriennrMenge. For example, 10 / 3 gives 3 rows, each showing the quantity 3.
        /// Otherwise a single row shows the whole EinlagerVorschlag.
        /// </summary>
        private void PositionenAnzeigen()
        {
            if (this.fap.IstSeriennummerpflichtig)
            {
                int anzMengenPosition = (int)(this.fap.EinlagerVorschlag / fap.SeriennrMenge).Wert;
                while (anzMengenPosition-- != 0)
                {
                    ListViewItem posLVI = new ListViewItem(new string[this.lvAuflistung.Columns.Count]);
                    posLVI.SubItems[this.chPosition.Index].Text = this.fap.Bezeichnung;
                    // The "n" format uses the configured number of decimal places for PPS
                    // quantities.
                    posLVI.SubItems[this.chMenge.Index].Text = this.fap.SeriennrMenge.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);

                    this.lvAuflistung.Items.Add(posLVI);
                }
            }
            else
            {
                ListViewItem posLVI = new ListViewItem(new string[this.lvAuflistung.Columns.Count]);
                posLVI.SubItems[this.chPosition.Index].Text = this.fap.Bezeichnung;
                posLVI.SubItems[this.chMenge.Index].Text = this.fap.EinlagerVorschlag.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                this.lvAuflistung.Items.Add(posLVI);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Shift+Up or Shift+Down inside a text box commits that box and moves the selection one
        /// row, clamped to the list bounds. If nothing is selected, newIndex stays 0 and the first
        /// row is chosen. The key is consumed by returning true, and all other keys go to the base
        /// class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (this.lvAuflistung.Items.Count > 0)
            {
                if (this.tbSeriennr.Focused)
                {
                    int newIndex = 0;
                    if (keyData == (Keys.Shift | Keys.Up) && this.lvAuflistung.SelectedIndices.Count > 0)
                    {
                        newIndex = Math.Max(0, this.lvAuflistung.SelectedIndices[0]-1);
                    }
                    if (keyData == (Keys.Shift | Keys.Down) && this.lvAuflistung.SelectedIndices.Count > 0)
                    {
                        newIndex = Math.Min(this.lvAuflistung.Items.Count - 1, this.lvAuflistung.SelectedIndices[0] + 1);
                    }
                    this.tbSeriennr.Focus();
                    if (keyData == (Keys.Shift | Keys.Up) || keyData == (Keys.Shift | Keys.Down))
                    {
                        // The handler is called directly so the value is written to the old row
                        // before the selection change reloads the boxes. newIndex was computed
                        // beforehand, so it refers to the neighbour of the edited row even if
                        // Hochzählen moved the selection.
                        this.tbSeriennr_Validated(null, null);
                        this.lvAuflistung.Items[newIndex].Selected = true;
                        return true;
                    }
                }
                else if (this.tbChargennr.Focused)
                {
                    int newIndex = 0;
                    if (keyData == (Keys.Shift | Keys.Up) && this.lvAuflistung.SelectedIndices.Count > 0)
                    {
                        newIndex = Math.Max(0, this.lvAuflistung.SelectedIndices[0] - 1);
                    }
                    if (keyData == (Keys.Shift | Keys.Down) && this.lvAuflistung.SelectedIndices.Count > 0)
                    {
                        newIndex = Math.Min(this.lvAuflistung.Items.Count - 1, this.lvAuflistung.SelectedIndices[0] + 1);
                    }
                    this.tbChargennr.Focus();
                    if (keyData == (Keys.Shift | Keys.Up) || keyData == (Keys.Shift | Keys.Down))
                    {
                        // Same commit-then-move order as for the serial box, but here the value
                        // goes to every row.
                        this.tbChargennr_Validated(null, null);
                        this.lvAuflistung.Items[newIndex].Selected = true;
                        return true;
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The digit count for Addon is shown only when Addon is chosen and the combo itself is
        /// visible.
        /// </summary>
        private void cobSerialVorgabe_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cobSerialVorgabe.SelectedItem == SerialVorgabe.Addon && this.cobSerialVorgabe.Visible)
            {
                tbSerialAddonStellen.Visible = true;
            }
            else
            {
                tbSerialAddonStellen.Visible = false;
            }
        }

        /// <summary>
        /// Without a selected row there is nowhere to write, so nothing happens.
        /// </summary>
        private void tbSeriennr_Validated(object sender, EventArgs e)
        {
            if (this.lvAuflistung.SelectedItems.Count == 0)
            {
                return;
            }

            // A duplicate only raises a warning. The value is still written to the row below and
            // keeps OK enabled if filled.
            if (this.tbSeriennr.Text.Trim() != "" && !this.SNistEindeutig(this.tbSeriennr.Text.Trim()))
            {
                MessageBox.Show(
                    Fenvito.Globalization.Sprachtools.Translate("Dis Seriennummer \"{0}\" ist schon in der Liste, bzw. im Lager vorhanden.", this.tbSeriennr.Text.Trim()),
                    Fenvito.Globalization.Sprachtools.Translate("Seriennummer nicht eindeutig"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            this.lvAuflistung.SelectedItems[0].SubItems[this.chSeriennummer.Index].Text = this.tbSeriennr.Text.Trim();

            // Auto-fill follows after the row is updated, so later rows are generated from the
            // entered value.
            this.Hochzählen();
            this.UpdateButtons();
        }

        /// <summary>
        /// The batch number applies to all rows at once, overwriting any per-row values.
        /// </summary>
        private void tbChargennr_Validated(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in this.lvAuflistung.Items)
            {
                lvi.SubItems[this.chChargennummer.Index].Text = this.tbChargennr.Text.Trim();
            }
            this.UpdateButtons();
        }

        private void tb_LostFocus(object sender, EventArgs e)
        {
            this.fenvitoLabel2.Visible = false;
        }

        private void tb_GotFocus(object sender, EventArgs e)
        {
            this.fenvitoLabel2.Visible = true;
        }

        /// <summary>
        /// Re-entry guard: while the handler runs, any nested SelectedIndexChanged call returns at
        /// once.
        /// </summary>
        private bool lvAuflistung_SelectedIndexChanged_Enabled = true;
        private void lvAuflistung_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.lvAuflistung_SelectedIndexChanged_Enabled)
            {
                return;
            }
            this.lvAuflistung_SelectedIndexChanged_Enabled = false;

            // With no row selected, the serial box and combo are locked and the serial is cleared.
            // The batch box keeps its text.
            if (this.lvAuflistung.SelectedItems.Count == 0)
            {
                this.tbSeriennr.Protected = true;
                this.tbSeriennr.Text = "";
                this.cobSerialVorgabe.Protected = true;

            }
            else
            {
                // The serial box and combo are editable only when serial numbers are mandatory.
                this.tbSeriennr.Protected = !this.fap.IstSeriennummerpflichtig;
                this.tbSeriennr.Text = this.lvAuflistung.SelectedItems[0].SubItems[this.chSeriennummer.Index].Text.Trim();
                this.tbChargennr.Text = this.lvAuflistung.SelectedItems[0].SubItems[this.chChargennummer.Index].Text.Trim();
                this.cobSerialVorgabe.Protected = this.tbSeriennr.Protected;
            }
            // The batch box is editable only when batch numbers are mandatory, whatever the
            // selection.
            this.tbChargennr.Protected = !this.fap.IstChargennummerpflichtig;

            this.lvAuflistung_SelectedIndexChanged_Enabled = true;
        }

        /// <summary>
        /// base.OnClosing runs first so that e.Cancel reflects other handlers before the list is
        /// built. Each row becomes one entry with quantity SeriennrMenge for serial-numbered
        /// positions, otherwise EinlagerVorschlag, and an empty drawing number.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            this.nummernListe.Clear();
            if (this.DialogResult == DialogResult.OK && !e.Cancel)
            {
                foreach (ListViewItem lvi in this.lvAuflistung.Items)
                {
                    this.nummernListe.Add(new NummernvergabeMenge(this.fap.IstSeriennummerpflichtig ? this.fap.SeriennrMenge : this.fap.EinlagerVorschlag,
                        lvi.SubItems[this.chSeriennummer.Index].Text,
                        lvi.SubItems[this.chChargennummer.Index].Text,
                        ""));
                }
            }
        }

        #endregion

        /// <summary>
        /// Meant to be read after the dialog closed. It is empty unless it closed with OK and was
        /// not cancelled.
        /// </summary>
        public List<NummernvergabeMenge> Nummernliste
        {
            get
            {
                return this.nummernListe;
            }
        }
	}

    /// <summary>
    /// Eine Liste enthält mehrere Elemente dieser Klasse
    /// </summary>
    public class NummernvergabeMenge
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public NummernvergabeMenge() { }
        /// <summary>
        /// Konstruktor mit Params
        /// </summary>
        public NummernvergabeMenge(WertEinheit menge, string serienNr, string chargenNr, string zeichnNr)
        {
            // Values are stored as given, with no checks on null or empty strings.
            Menge = menge;
            SerienNr = serienNr;
            ChargenNr = chargenNr;
            ZeichnNr = zeichnNr;
        }
        /// <summary>
        /// Serianummer
        /// </summary>
        public string SerienNr = "";
        /// <summary>
        /// Chargennummer
        /// </summary>
        public string ChargenNr = "";
        /// <summary>
        /// Zeichnungsnummer
        /// </summary>
        public string ZeichnNr = "";
        /// <summary>
        /// Menge
        /// </summary>
        public WertEinheit Menge;
    }
}
