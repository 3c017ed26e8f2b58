/*
 * Dialog for completing a production order: it shows the order's new actual quantity, the quantity
 * still to produce and the quantity to put into stock, and lets the user pick options for
 * equalizing, overwriting, storing and archiving. Checking the equalize box fills and locks the
 * quantity boxes from the order's target values. When it is unchecked, the actual and production
 * boxes can be edited, and their Leave handlers keep the two boxes and the stock quantity
 * consistent. Each box's Tag holds the unclamped WertEinheit that the handlers and OnClosing
 * compute with. On OK, OnClosing asks for confirmation of suspicious quantities and may compute
 * per-position quantities into MengenFürFAPs.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Fenvito.Globalization;
using WindowsControlLibrary;
using PPS.Fertigungsaufträge.Enum;


namespace PPS.Fertigungsaufträge
{	
	public class FertigstellenDialog : WindowsControlLibrary.FenvitoDialog
	{
        private WindowsControlLibrary.FenvitoCheckBox cbArchivieren;
        private FenvitoCheckBox cbEinlagern;
        private GroupBox groupBox1;
        private DecimalTextBox dtMenge;
        private FenvitoLabel laEinheit;
        private FenvitoCheckBox cbIstSoll;
        /// <summary>
        /// Order being completed; its last and main positions provide the target, actual,
        /// extra-work and stored quantities used throughout.
        /// </summary>
        private Fertigungsauftrag auftrag;
        private bool istsoll;        
        private bool überschreiben;
        private bool einlagern;
        private FenvitoCheckBox cbÜberschreiben;
        private FenvitoLabel fenvitoLabel5;
        private FenvitoLabel laEinheitIst;
        private DecimalTextBox dtMengeIst;
        private FenvitoLabel laEinheitProd;
        private DecimalTextBox dtMengeProd;
        private FenvitoLabel fenvitoLabel6;
        private bool archivieren;
        /// <summary>
        /// Guard flag: the two Leave handlers do nothing while it is false, so the boxes are only
        /// reconciled after cbIstSoll_CheckedChanged has filled them.
        /// </summary>
        private bool textBoxenAbgleichen;
        /// <summary>
        /// Per-position quantities computed in OnClosing; null unless the user entered a positive
        /// production quantity by hand.
        /// </summary>
        public Hashtable MengenFürFAPs;

        /// <summary>
        /// The option fields behind these properties are refreshed only in UpdateControls, so
        /// callers see the states from its last run.
        /// </summary>
        public bool IstSoll { get { return istsoll; } }
        /// <summary>
        /// True only when the quantities were set manually, i.e. OnClosing filled MengenFürFAPs
        /// while equalizing was off.
        /// </summary>
        public bool IstSollManuell { get { return MengenFürFAPs != null && !IstSoll; } }
        public bool Überschreiben { get { return überschreiben; } }
        public bool Einlagern { get { return einlagern; } }
        public bool Archivieren { get { return archivieren;} }

        #region Konstruktoren

        public FertigstellenDialog(Fertigungsauftrag auftrag)
        {
            InitializeComponent();
            textBoxenAbgleichen = false;
            // Numeric format string such as "n2" ("n" plus the configured number of decimals),
            // used for the quantities in OnClosing's messages.
            nks = "n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
            this.Text = auftrag.Art.Kürzel + auftrag.AuftragNummer + " Fertigstellen";
            dtMenge.Format = "n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
            dtMengeIst.Format = "n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
            dtMengeProd.Format = "n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
            this.auftrag = auftrag;

            // The stock quantity is never typed in; it only changes through the actual and
            // production boxes.
            this.dtMenge.Protected = true;

            // Fills the boxes, Tags, unit labels and lock states for the initial checkbox state,
            // then runs UpdateControls.
            cbIstSoll_CheckedChanged(null, null);

            // The handlers are attached after initialization; they reconcile the boxes when the
            // user leaves one of them.
            dtMengeIst.Leave += new EventHandler(dtMengeIst_Leave);
            dtMengeProd.Leave += new EventHandler(dtMengeProd_Leave);
        }

        #endregion


        // setzt/änder die Zustände der Controls abhängig voneinander
        public void UpdateControls()
        {
            // With automatic storing the checkbox is locked and simply follows whether a stock
            // quantity exists. Without it, the checkbox is locked off only when the quantity is
            // zero.
            if (PPSEinrichtung.GetEinrichtung().AutomatischEinlagern)
            {
                // automatisch einlagern: Einlagern einschalten, sobald eine Menge vorhanden ist, und sperren
                if (dtMenge.Value == 0) cbEinlagern.Checked = false; else this.cbEinlagern.Checked = true;
                this.cbEinlagern.Protected = true;
            }
            else if (dtMenge.Value == 0)
            {
                this.cbEinlagern.Checked = false;
                this.cbEinlagern.Protected = true;
            }
            else this.cbEinlagern.Protected = false;

            // prüfen, ob ich nur Unterpositioen angelegt habe, dann Istraten nicht bearbeitbar
            if (auftrag.UnterPositionenVollständig())
            {
                // Forced off and locked when the order's sub-positions are complete, so the actual
                // quantities cannot be equalized.
                cbIstSoll.Checked = false;
                cbIstSoll.Protected = true;
            }

            // Copies the checkbox states into the fields read by the public properties.
            istsoll = cbIstSoll.Checked;
            einlagern = cbEinlagern.Checked;
            archivieren = cbArchivieren.Checked;
            überschreiben = cbÜberschreiben.Checked;
        }

        // beim Schliessen
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Checks run only for OK. Setting DialogResult to None together with e.Cancel keeps
            // the dialog open after the user answers No.
            if (DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // Die Abfrage findet nur statt, wenn die Istmenge die Soll-Menge übersteigt
                if (!cbIstSoll.Checked && auftrag.Art != FertigungsauftragArt.Unterauftrag)
                {
                    // Upper bound is target plus extra work, e.g. 100 + 5 = 105. An entered actual
                    // quantity of 110 gives 105 - 110 = -5 < 0 and triggers the question.
                    decimal pmenge_soll = auftrag.LetztePosition.SollMenge.Wert + auftrag.LetztePosition.Mehrarbeit.Wert;
                    if (pmenge_soll - dtMengeIst.Value < 0)
                    {
                        if (MessageBox.Show(
                                Sprachtools.Translate(
                                "Sie haben angegeben, dass die Produktionsmenge die Sollmenge überschreitet.\r\nMöchten Sie fortfahren?"
                                ), Sprachtools.Translate("Fertigstellen"),
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            DialogResult = DialogResult.None;
                            e.Cancel = true;
                        }
                    }
                }

                // Prüfung in BDE-Daten für Unteraufträge
                if (auftrag.Art == FertigungsauftragArt.Unterauftrag)
                {
                    // Sub-orders are checked against recorded data for the parent material
                    // position and against the status of the root order.
                    ArrayList erreichterMengen = FertigungsauftragPosition.MengenAusDBperMatPos(auftrag.ParentMatPosID);
                    FertigungsauftragStatus status = Fertigungsauftrag.StatusAusDB(auftrag.rootID);
                    if (erreichterMengen != null)
                    {
                        try
                        {
                            // Element 0 is taken as the actual quantity, and elements 1 and 2
                            // together as the quantity already taken. Both are converted to the
                            // target unit so their Wert can be compared with the actual box.
                            WertEinheit istMenge = (WertEinheit)erreichterMengen[0];
                            WertEinheit produzierteMenge = (WertEinheit)erreichterMengen[1] + (WertEinheit)erreichterMengen[2];
                            istMenge.ConvertTo(auftrag.LetztePosition.SollMenge.AktEinheit);
                            produzierteMenge.ConvertTo(auftrag.LetztePosition.SollMenge.AktEinheit);
                            bool weiterPrüfen = true;
                            // A No here skips the second question, so the user is asked at most
                            // once.
                            if (status == FertigungsauftragStatus.Abgeschlossen && produzierteMenge.Wert != dtMengeIst.Value)
                            {
                                if (MessageBox.Show(
                                        Sprachtools.Translate(
                                        "Im abgeschlossenen Hauptauftrag wurde für diese Unterbaugruppe eine Menge von {0} entnommen.\r\nSind sie sicher, dass dieser Unterauftrag mit einer Menge von {1} abgeschlossen werden soll?",
                                        produzierteMenge.ToString(nks),
                                        ((WertEinheit)dtMengeIst.Tag).ToString(nks)),
                                        Sprachtools.Translate("Fertigstellen"),
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    DialogResult = DialogResult.None;
                                    e.Cancel = true;
                                    weiterPrüfen = false;
                                }
                            }
                            // Applies to any root status except Erstellt, and only when the
                            // entered actual quantity is below what was already taken.
                            if (weiterPrüfen && status != FertigungsauftragStatus.Erstellt && produzierteMenge.Wert > dtMengeIst.Value)
                            {
                               if (MessageBox.Show(
                                        Sprachtools.Translate("Im Hauptauftrag wurde für diese Unterbaugruppe bereits eine Menge von {0} entnommen.\r\nSind sie sicher, dass dieser Unterauftrag mit einer Menge von nur {1} abgeschlossen werden soll?"
                                        , produzierteMenge.ToString(nks), ((WertEinheit)dtMengeIst.Tag).ToString(nks)),
                                        Sprachtools.Translate("Fertigstellen"),
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    DialogResult = DialogResult.None;
                                    e.Cancel = true;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }


                // Reset on every OK close. The production box is unprotected only while equalizing
                // is off, so this computes per-position quantities only for manual entry.
                MengenFürFAPs = null;
                if (!dtMengeProd.Protected && dtMengeProd.Tag != null)
                {
                    WertEinheit producedQuantityManual = dtMengeProd.Tag as WertEinheit;
                    if (producedQuantityManual.Wert>0)
                    {
                        try
                        {
                            // IsLoading stays set during the backward calculation and is reset in
                            // finally, even if the calculation throws.
                            auftrag.IsLoading = true;
                            FertigungsauftragsMatrix matrix = new FertigungsauftragsMatrix(auftrag);
                            MengenFürFAPs = matrix.BerechneSollMengenRückwärtsOhneSpeichern(
                                                    (WertEinheit)dtMengeIst.Tag,
                                                    true,
                                                    auftrag.AusschussNachProduktionsmenge
                                                    );
                        }
                        finally
                        {
                            auftrag.IsLoading = false;
                        }
                    }
                }
            }
            base.OnClosing(e);
        }
		
        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbIstSoll = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbArchivieren = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbEinlagern = new WindowsControlLibrary.FenvitoCheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.fenvitoLabel6 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel5 = new WindowsControlLibrary.FenvitoLabel();
            this.laEinheitIst = new WindowsControlLibrary.FenvitoLabel();
            this.dtMengeIst = new WindowsControlLibrary.DecimalTextBox();
            this.laEinheitProd = new WindowsControlLibrary.FenvitoLabel();
            this.dtMengeProd = new WindowsControlLibrary.DecimalTextBox();
            this.cbÜberschreiben = new WindowsControlLibrary.FenvitoCheckBox();
            this.laEinheit = new WindowsControlLibrary.FenvitoLabel();
            this.dtMenge = new WindowsControlLibrary.DecimalTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbIstSoll
            // 
            this.cbIstSoll.AutoSize = true;
            this.cbIstSoll.Location = new System.Drawing.Point(12, 22);
            this.cbIstSoll.Name = "cbIstSoll";
            this.cbIstSoll.Size = new System.Drawing.Size(247, 19);
            this.cbIstSoll.TabIndex = 1001;
            this.cbIstSoll.Text = "Ist-Mengen den Soll-Mengen angleichen";
            this.cbIstSoll.UseVisualStyleBackColor = true;
            this.cbIstSoll.CheckedChanged += new System.EventHandler(this.cbIstSoll_CheckedChanged);
            // 
            // cbArchivieren
            // 
            this.cbArchivieren.AutoSize = true;
            this.cbArchivieren.Location = new System.Drawing.Point(12, 96);
            this.cbArchivieren.Name = "cbArchivieren";
            this.cbArchivieren.Size = new System.Drawing.Size(186, 19);
            this.cbArchivieren.TabIndex = 1022;
            this.cbArchivieren.Text = "Fertigungsauftrag archivieren";
            this.cbArchivieren.UseVisualStyleBackColor = true;
            this.cbArchivieren.CheckedChanged += new System.EventHandler(this.cbArchivieren_CheckedChanged);
            // 
            // cbEinlagern
            // 
            this.cbEinlagern.AutoSize = true;
            this.cbEinlagern.Location = new System.Drawing.Point(12, 71);
            this.cbEinlagern.Name = "cbEinlagern";
            this.cbEinlagern.Size = new System.Drawing.Size(256, 19);
            this.cbEinlagern.TabIndex = 1009;
            this.cbEinlagern.Text = "noch nicht eingelagerte Mengen einlagern";
            this.cbEinlagern.UseVisualStyleBackColor = true;
            this.cbEinlagern.CheckedChanged += new System.EventHandler(this.cbEinlagern_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.cbÜberschreiben);
            this.groupBox1.Controls.Add(this.laEinheit);
            this.groupBox1.Controls.Add(this.dtMenge);
            this.groupBox1.Controls.Add(this.cbIstSoll);
            this.groupBox1.Controls.Add(this.cbEinlagern);
            this.groupBox1.Controls.Add(this.cbArchivieren);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(457, 209);
            this.groupBox1.TabIndex = 1004;
            this.groupBox1.TabStop = false;
            // 
            // fenvitoLabel6
            // 
            this.fenvitoLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fenvitoLabel6.AutoSize = true;
            this.fenvitoLabel6.Location = new System.Drawing.Point(278, 20);
            this.fenvitoLabel6.Name = "fenvitoLabel6";
            this.fenvitoLabel6.Size = new System.Drawing.Size(117, 15);
            this.fenvitoLabel6.TabIndex = 1030;
            this.fenvitoLabel6.Text = "noch zu produzieren";
            this.fenvitoLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel5
            // 
            this.fenvitoLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fenvitoLabel5.AutoSize = true;
            this.fenvitoLabel5.Location = new System.Drawing.Point(56, 20);
            this.fenvitoLabel5.Name = "fenvitoLabel5";
            this.fenvitoLabel5.Size = new System.Drawing.Size(90, 15);
            this.fenvitoLabel5.TabIndex = 1029;
            this.fenvitoLabel5.Text = "neue Istmenge";
            this.fenvitoLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laEinheitIst
            // 
            this.laEinheitIst.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.laEinheitIst.AutoSize = true;
            this.laEinheitIst.Location = new System.Drawing.Point(138, 44);
            this.laEinheitIst.Name = "laEinheitIst";
            this.laEinheitIst.Size = new System.Drawing.Size(59, 15);
            this.laEinheitIst.TabIndex = 1027;
            this.laEinheitIst.Text = "<Einheit>";
            this.laEinheitIst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtMengeIst
            // 
            this.dtMengeIst.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dtMengeIst.Location = new System.Drawing.Point(58, 42);
            this.dtMengeIst.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtMengeIst.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtMengeIst.Name = "dtMengeIst";
            this.dtMengeIst.Size = new System.Drawing.Size(75, 21);
            this.dtMengeIst.TabIndex = 1028;
            this.dtMengeIst.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // laEinheitProd
            // 
            this.laEinheitProd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.laEinheitProd.AutoSize = true;
            this.laEinheitProd.Location = new System.Drawing.Point(360, 44);
            this.laEinheitProd.Name = "laEinheitProd";
            this.laEinheitProd.Size = new System.Drawing.Size(59, 15);
            this.laEinheitProd.TabIndex = 1024;
            this.laEinheitProd.Text = "<Einheit>";
            this.laEinheitProd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtMengeProd
            // 
            this.dtMengeProd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dtMengeProd.Location = new System.Drawing.Point(280, 42);
            this.dtMengeProd.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtMengeProd.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtMengeProd.Name = "dtMengeProd";
            this.dtMengeProd.Size = new System.Drawing.Size(75, 21);
            this.dtMengeProd.TabIndex = 1030;
            this.dtMengeProd.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // cbÜberschreiben
            // 
            this.cbÜberschreiben.AutoSize = true;
            this.cbÜberschreiben.Location = new System.Drawing.Point(12, 47);
            this.cbÜberschreiben.Name = "cbÜberschreiben";
            this.cbÜberschreiben.Protected = true;
            this.cbÜberschreiben.Size = new System.Drawing.Size(240, 19);
            this.cbÜberschreiben.TabIndex = 1007;
            this.cbÜberschreiben.TabStop = false;
            this.cbÜberschreiben.Text = "bestehende BDE-Daten überschreiben";
            this.cbÜberschreiben.UseVisualStyleBackColor = true;
            this.cbÜberschreiben.CheckedChanged += new System.EventHandler(this.cbÜberschreiben_CheckedChanged);
            // 
            // laEinheit
            // 
            this.laEinheit.AutoSize = true;
            this.laEinheit.Location = new System.Drawing.Point(368, 72);
            this.laEinheit.Name = "laEinheit";
            this.laEinheit.Size = new System.Drawing.Size(59, 15);
            this.laEinheit.TabIndex = 1006;
            this.laEinheit.Text = "<Einheit>";
            this.laEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtMenge
            // 
            this.dtMenge.Location = new System.Drawing.Point(288, 70);
            this.dtMenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtMenge.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtMenge.Name = "dtMenge";
            this.dtMenge.Size = new System.Drawing.Size(75, 21);
            this.dtMenge.TabIndex = 1020;
            this.dtMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.fenvitoLabel5);
            this.groupBox2.Controls.Add(this.fenvitoLabel6);
            this.groupBox2.Controls.Add(this.dtMengeProd);
            this.groupBox2.Controls.Add(this.laEinheitProd);
            this.groupBox2.Controls.Add(this.laEinheitIst);
            this.groupBox2.Controls.Add(this.dtMengeIst);
            this.groupBox2.Location = new System.Drawing.Point(8, 124);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(440, 76);
            this.groupBox2.TabIndex = 1031;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Produktionsmenge manuell festlegen";
            // 
            // FertigstellenDialog
            // 
            this.ClientSize = new System.Drawing.Size(457, 249);
            this.Controls.Add(this.groupBox1);
            this.MaximumSize = new System.Drawing.Size(462, 300);
            this.MinimumSize = new System.Drawing.Size(462, 150);
            this.Name = "FertigstellenDialog";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The boxes show values clamped at zero, while the Tags keep the unclamped results. The
        /// stock box is adjusted by the change passed as einlagern rather than being set outright.
        /// </summary>
        private void UpdateDecimalBoxes(WertEinheit neueIstmenge, WertEinheit neueProdmenge, WertEinheit einlagern)
        {
            dtMengeIst.Value = Math.Max(neueIstmenge.Wert, 0);
            dtMengeProd.Value = Math.Max(neueProdmenge.Wert, 0);
            dtMengeIst.Tag = neueIstmenge;
            dtMengeProd.Tag = neueProdmenge;
            dtMenge.Value += einlagern.Wert;
            laEinheitIst.Text = neueIstmenge.AktEinheit + "";
            laEinheitProd.Text = neueProdmenge.AktEinheit + "";
        }

        private void cbIstSoll_CheckedChanged(object sender, EventArgs e)
        {
            // The flag stays off while the boxes are rewritten and is turned back on just before
            // UpdateControls.
            textBoxenAbgleichen = false;

            // Überschreiben nur klickbar, wenn Ist-Mengen angeglichen werden
            cbÜberschreiben.Protected = !cbIstSoll.Checked;

            // ohne Angleichen der Ist-Mengen wird Überschreiben ausgeschaltet
            if (!cbIstSoll.Checked)
            {
                cbÜberschreiben.Checked = false;
            }

            WertEinheit neueIstmenge, neueEinlagermenge, neueProdmenge;
            if (cbIstSoll.Checked)
            {
                // Equalized example: target 100, extra work 5, already stored 30 gives actual 105
                // and stock quantity 75.
                neueIstmenge = auftrag.LetztePosition.SollMenge + auftrag.LetztePosition.Mehrarbeit;
                neueEinlagermenge = neueIstmenge - auftrag.HauptPosition.Eingelagert;
                // The open production amount is Soll minus Ist; it can be
                // negative, and the box then shows 0.
                neueProdmenge = auftrag.LetztePosition.SollMenge - auftrag.LetztePosition.IstMenge;
            }
            else
            {
                // Without equalizing, the recorded actual quantity plus extra work is used, and
                // the production quantity is a WertEinheit created from just the unit.
                neueIstmenge = auftrag.LetztePosition.IstMenge + auftrag.LetztePosition.Mehrarbeit;
                neueEinlagermenge = neueIstmenge - auftrag.HauptPosition.Eingelagert;
                neueProdmenge = new WertEinheit(neueIstmenge.AktEinheit);
            }
            dtMengeIst.Value = Math.Max(neueIstmenge.Wert, 0);
            dtMenge.Value = Math.Max(neueEinlagermenge.Wert, 0);
            dtMengeProd.Value = Math.Max(neueProdmenge.Wert, 0);
            dtMengeIst.Tag = neueIstmenge;
            dtMenge.Tag = neueEinlagermenge;
            dtMengeProd.Tag = neueProdmenge;
            laEinheitIst.Text = neueIstmenge.AktEinheit + "";
            laEinheit.Text = neueEinlagermenge.AktEinheit + "";
            laEinheitProd.Text = neueProdmenge.AktEinheit + "";
            // Both editable boxes are locked while equalizing, so their Leave handlers can only
            // act when equalizing is off.
            dtMengeIst.Protected = cbIstSoll.Checked;
            dtMengeProd.Protected = cbIstSoll.Checked;
            textBoxenAbgleichen = true;

            UpdateControls();
        }

        private void dtMengeIst_Leave(object sender, EventArgs e)
        {
            if (!textBoxenAbgleichen)
                return;
            // Leaving the box without changing the value does nothing.
            if (dtMengeIst.Value == ((WertEinheit)dtMengeIst.Tag).Wert)
                return;

            textBoxenAbgleichen = false;

            WertEinheit vorigeIstmenge = (WertEinheit)dtMengeIst.Tag;
            WertEinheit vorigeProdmenge = (WertEinheit)dtMengeProd.Tag;
            // The part of the actual quantity not still to be produced; the new actual quantity
            // cannot drop below it.
            WertEinheit vorigeEinlagermenge = vorigeIstmenge - vorigeProdmenge;

            // neue Ist-Menge
            WertEinheit neueIstmenge = new WertEinheit(dtMengeIst.Value,
                 vorigeIstmenge.AktEinheit);
            // die in die Fertigung übernommene Menge kann auf keinen Fall die Istmenge
            // überschreiten
            if (neueIstmenge < vorigeEinlagermenge)
                neueIstmenge = vorigeEinlagermenge;

            // Istmenge - eingelagerte Menge
            WertEinheit neueProdmenge = neueIstmenge - vorigeEinlagermenge;

            // Example: actual 105, production 20 gives a floor of 85. Entering 80 is raised to 85
            // with production 0 and stock -20. Entering 110 gives production 25 and stock +5.
            UpdateDecimalBoxes(neueIstmenge, neueProdmenge, neueIstmenge - vorigeIstmenge);
            UpdateControls();
            textBoxenAbgleichen = true;
        }

        private void dtMengeProd_Leave(object sender, EventArgs e)
        {
            if (!textBoxenAbgleichen)
                return;
            if (dtMengeProd.Value == ((WertEinheit)dtMengeProd.Tag).Wert)
                return;

            textBoxenAbgleichen = false;

            WertEinheit vorigeIstmenge = (WertEinheit)dtMengeIst.Tag;
            WertEinheit vorigeProdmenge = (WertEinheit)dtMengeProd.Tag;

            // neue Prod-Menge
            WertEinheit neueProdmenge = new WertEinheit(dtMengeProd.Value, vorigeIstmenge.AktEinheit);
            // Negative input is clamped to zero before the actual quantity is derived.
            if (neueProdmenge.Wert < 0)
                neueProdmenge.Wert = 0;

            // The actual quantity moves by the same amount as the production quantity. Example:
            // actual 105, production 20, new production 30 gives actual 115, and the stock box
            // grows by 10.
            WertEinheit neueIstmenge = neueProdmenge + vorigeIstmenge - vorigeProdmenge;

            UpdateDecimalBoxes(neueIstmenge, neueProdmenge, neueProdmenge - vorigeProdmenge);
            UpdateControls();
            textBoxenAbgleichen = true;
        }

        /// <summary>
        /// Each option checkbox re-runs UpdateControls so the dependent locks and the property
        /// fields stay current.
        /// </summary>
        private void cbEinlagern_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void cbArchivieren_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void cbÜberschreiben_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControls();
        }
        string nks;
        private GroupBox groupBox2;
    }
}
