/*
 * Shows the samples of one inspection instruction and lets the user create, edit, delete and print
 * them. The search panel on the left lists the instruction's samples. Picking one loads its
 * inspector, date and measured values into the Allgemein tab and its figures into the Statistik
 * tab. Two flags record whether a sample or a measured value was picked last, and that choice
 * decides what the shared delete action removes. The Allgemein tab stays locked until Neu or
 * Bearbeiten unlocks it. Those two actions also put a blue "Neu" row at the top of the value list;
 * activating that row opens the entry dialog for new values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using WindowsControlLibrary;

using NPlot;

using PersonalModul;

using CallaTia;

namespace QMModul.QDE.GUI
{
	public partial class StichprobenFormular : FenvitoBaseForm
	{
        /// <summary>
        /// The sample whose data fills the mask; null when nothing is selected. UpdateButtons,
        /// MaskenLaden, DatenAusDialog and Drucken all check for null before using it.
        /// </summary>
        private Stichprobe aktStichprobe;
        /// <summary>
        /// The measured value picked in lvMesswerte. It is null when the "Neu" row or no row is
        /// selected.
        /// </summary>
        private Messwert aktMesswert;
        private QMModul.OBRAVO.Prüfanweisung anweisung;

        private WindowsControlLibrary.Misc.IPrüfling prüfling;
        private PersonalModul.Personal stdPrüfer;
        /// <summary>
        /// This flag and messwertGewählt are set against each other by the two selection handlers.
        /// Löschen checks this one first.
        /// </summary>
        private bool stichprobeGewählt;
        private bool messwertGewählt;

        private MenuItem miContextNeu;
        private MenuItem miContextLöschen;

        /// <summary>
        /// Builds the base form only. InitializeComponent and Init are not called, so an instance
        /// made this way has none of the form's controls.
        /// </summary>
        private StichprobenFormular()
            : base(LizenzTyp.Professional, "") { }

        public StichprobenFormular(WindowsControlLibrary.Misc.IPrüfling prüfling,
            QMModul.OBRAVO.Prüfanweisung anweisung, PersonalModul.Personal stdPrüfer)
            : base(LizenzTyp.Professional, "")
        {
            // The controls must exist before Init runs, because Init reads and wires them.
            InitializeComponent();
            this.prüfling = prüfling;
            this.anweisung = anweisung;
            this.stdPrüfer = stdPrüfer;

            // The fields set above must be in place first, since Init reads anweisung for the
            // title and the sample list.
            Init();
        }

        private void Init()
        {
            InitFenvitoBaseClass(
                ucStichprobe,
                tcStichprobe,
                false);

            //Titel setzen
            this.Text = "Stichproben - " + anweisung.Merkmal;

            //Sperren, da erst über Funktion entsperrt wird
            SetEditable(tpAllgemein, false);

            // Buttons
            buOK.Visible         = false;
            buAbbrechen.Visible  = false;

            buErweitern.Visible  = false;
            buSpeichern.Visible  = false;
            buVerwerfen.Visible  = false;
            buDrucken.Visible    = true;

            aktStichprobe = null;
            // The sample list is handed to the panel before the search starts, so the first search
            // already lists this instruction's samples.
            ucStichprobe.Stichproben = anweisung.Stichproben;
            ucStichprobe.SucheBeginnen();

            // The handlers are attached to the panel's active list view after the first search.
            ucStichprobe.ActiveListView.SelectedIndexChanged +=
                new EventHandler(StichprobenListView_SelectedIndexChanged);
            ucStichprobe.ActiveListView.ItemActivate +=
                new EventHandler(StichprobenListView_ItemActivate);
            // No sample is chosen yet, so the Statistik tab starts with the instruction-wide
            // totals.
            GesamtStatistikLaden();

            miContextNeu       = new MenuItem(Fenvito.Globalization.Sprachtools.Translate("Neu\tF7"));
            miContextLöschen   = new MenuItem(Fenvito.Globalization.Sprachtools.Translate("Löschen\tEntf"));
            miContextLöschen.Click += new EventHandler(miLöschen_Click);

            lvMesswerte.ContextMenu.MenuItems.Add(miContextNeu);
            lvMesswerte.ContextMenu.MenuItems.Add(miContextLöschen);

            UpdateButtons();
        }

        /// <summary>
        /// Adds a placeholder row at index 0 and tags it with the string "neuesItem".
        /// lvMesswerte_ItemActivate looks for that tag to start a new entry.
        /// lvMesswerte_SelectedIndexChanged treats the row as "no value", because its tag is not a
        /// Messwert.
        /// </summary>
        private void AddLviNeu()
        {
            ListViewItem neu = new ListViewItem(new string[lvMesswerte.Columns.Count]);
            neu.SubItems[ this.chNummer.Index ].Text = Fenvito.Globalization.Sprachtools.Translate("Neu");
            neu.Tag = "neuesItem";
            lvMesswerte.Items.Insert(0, neu);
            neu.ForeColor = Color.Blue; 
        }

        protected override void Neu()
        {
            // Saving first writes the inspector of the sample shown so far back to that sample,
            // before the mask is cleared.
            Speichern();

            LeereMaskeLaden(tcStichprobe);
            lvMesswerte.Items.Clear();
            aktStichprobe = new Stichprobe(prüfling, anweisung);
            aktStichprobe.Prüfer = stdPrüfer;
            // The new sample is added to the instruction's list and saved straight away, so the
            // search panel refresh in Speichern already shows it; its mask is loaded first, as
            // Speichern takes the inspector from the mask.
            anweisung.Stichproben.Add(aktStichprobe);
            anweisung.SetModified();
            MaskenLaden();
            Speichern();

            SetEditable(tpAllgemein, true);
            AddLviNeu();
        }

        protected override void Bearbeiten()
        {
            if (aktStichprobe == null)
                return;

            // Both the sample and its instruction are flagged as modified.
            aktStichprobe.SetModified();
            anweisung.SetModified();

            tcStichprobe.SelectedTab = tpAllgemein;

            SetEditable(tpAllgemein, true);

            AddLviNeu();
        }

        /// <summary>
        /// Speichern always returns true, so this save prompt never reports a failure.
        /// </summary>
        protected override bool Speicherabfrage()
        {
            return Speichern();
        }

        protected override bool Speichern()
        {
            // Only the inspector is copied back from the mask. Number and date are shown but not
            // written back here.
            DatenAusDialog();
            ucStichprobe.SucheBeginnen();

            return true;
        }

        protected override void Löschen()
        {
            // Whichever of a sample or a measured value was selected last is the one deleted.
            if (stichprobeGewählt)
            {
                if (MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Wollen Sie die Stichprobe " +
                    aktStichprobe.Nummer + " wirklich löschen?"),
                    Fenvito.Globalization.Sprachtools.Translate("Achtung!"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // After removal the mask is emptied and the search reruns, so the deleted
                    // sample disappears from the panel. UpdateButtons then disables the sample
                    // buttons because aktStichprobe is null.
                    anweisung.RemoveStichprobe(aktStichprobe);
                    anweisung.SetModified();
                    aktStichprobe = null;

                    LeereMaskeLaden(tcStichprobe);
                    ucStichprobe.SucheBeginnen();
                    UpdateButtons();
                }
            }
            else if (messwertGewählt)
            {
                MesswertLöschen();
            }
        }

        private void MesswertLöschen()
        {
            if (aktMesswert == null)
                return;

            if (MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Wollen Sie den Messwert Nr. " +
                aktMesswert.Nummer + " wirklich löschen?"),
                Fenvito.Globalization.Sprachtools.Translate("Achtung!"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Rebuilding the list also drops the "Neu" placeholder row, and it is not added
                // again here.
                aktStichprobe.RemoveMesswert(aktMesswert);
                FillMesswerteInListView();
            }         
        }

        private void miLöschen_Click(object sender, System.EventArgs e)
        {
            MesswertLöschen();
        }

        protected override void Drucken()
        {
            if (aktStichprobe == null)
                return;

            try
            {
                QMModul.Drucken.StichprobeDruck stiprobeDruck = new QMModul.Drucken.StichprobeDruck(aktStichprobe);

                // The report gets the sample rows and, as the "Messwerte" subreport, its measured
                // values. Errors while building or showing it are passed to FenvitoEvents instead
                // of being thrown.
                FormularModul.PreviewForm pfrm = new FormularModul.PreviewForm(Benutzerverwaltung.User.Current, 17, 2, 1, 0, null, stiprobeDruck.Stichproben, null, true,
                    new FormularModul.SubreportDataSource[] { new FormularModul.SubreportDataSource("Messwerte", stiprobeDruck.Messwerte) });
                // When the preview reports quick printing it is not opened as an MDI child.
                if (!pfrm.Schnelldruck)
                    MdiHelper.AddChild(pfrm);
            }
            catch (Exception ex)
            {
                FenvitoEvents.Notification(ex);
            }

        }
        /// <summary>
        /// The current sample is what the base form sees as the current record; it is null when
        /// nothing is selected.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return aktStichprobe; }
        }

        protected override void UpdateButtons()
        {
            if (aktStichprobe == null)
            {
                buBearbeiten.Enabled = false;
                buLöschen.Enabled = false;
                buDrucken.Enabled = false;
            }
            else
            {
                buBearbeiten.Enabled = true;
                buLöschen.Enabled = true;
                buDrucken.Enabled = true;
            }
            // The "Neu" placeholder row counts as an item too, so deleting stays enabled while
            // only that row is present.
            if (lvMesswerte.Items.Count > 0)
                miContextLöschen.Enabled = true;
            else
                miContextLöschen.Enabled = false;
        }
        
        protected override void MaskenLaden()
        {
            if (aktStichprobe == null)
            {
                return;
            }

            tbNummer.Text = aktStichprobe.Nummer.ToString();
            zdpDatum.Value = aktStichprobe.Datum;
            ucPrüfer.Mitarbeiter = aktStichprobe.Prüfer;

            // Rebuilding the list leaves no "Neu" row. Neu and Bearbeiten add one afterwards.
            FillMesswerteInListView();
        }

        
        private void DatenAusDialog()
        {
            if (aktStichprobe == null)
                return;

            aktStichprobe.Prüfer = ucPrüfer.Mitarbeiter;
        }

        private void FillMesswerteInListView()
        {
            if (aktStichprobe == null)
                return;

            // Each row's Tag holds its Messwert, which MesswertBearbeiten and the selection
            // handler read back.
            lvMesswerte.Items.Clear();
            ListViewItem lviMw;
            foreach (Messwert mw in aktStichprobe.Messwerte)
            {
                lviMw = new ListViewItem(new string[lvMesswerte.Columns.Count]);
                lviMw.SubItems[chNummer.Index].Text = mw.Nummer.ToString();
                    
                // For an attributive instruction the text result is shown. Otherwise the numeric
                // value is shown, passed through Fenvito.Format.NKSMinAnzeige.
                if (anweisung.Attributiv)
                    lviMw.SubItems[chIstwert.Index].Text = mw.IstWertAttributiv;
                else
                    lviMw.SubItems[chIstwert.Index].Text = Fenvito.Format.NKSMinAnzeige( mw.IstWertVariabel );
                lviMw.SubItems[chErgebnis.Index].Text = Enum.GetName(typeof(StichprobenErgebnis), mw.Ergebnis);
                lviMw.Tag = mw;
                lvMesswerte.Items.Add(lviMw);
            }
        }

        private void StatistikLaden()
        {
            if (aktStichprobe == null)
                return;

            // A sample without measured values keeps whatever the Stichprobe group last showed.
            if( aktStichprobe.Messwerte.Count == 0)
                return;
            try
            {
                Statistik statistik = aktStichprobe.Statistik;
                tbSPMwGesamt.Text = statistik.AnzahlWerte.ToString();
                // The i.O. count is the total minus the errors. For example, 10 values with 2
                // errors show 2 n.i.O. and 8 i.O.
                int iStatistik = statistik.AnzahlWerte - statistik.Fehler;
                tbSPMwIO.Text = iStatistik.ToString();
                tbSpMwNIO.Text = statistik.Fehler.ToString();
                dtbMittelwert.Value = statistik.Mittelwert;
                dtbStdAbweichung.Value = statistik.StdAbweichung;
                dtbSpannweite.Value = statistik.Spannweite;
                dtbMinimum.Value = statistik.Minimum;
                dtbMaximum.Value = statistik.Maximum;
            }
            catch {  }
        }

        /// <summary>
        /// The "Anzahl Stichproben" box gets AnzahlWerte, while the three measured-value counts use
        /// MesswerteGesamt. For example, 30 values in total with 3 errors show 27 i.O. This method
        /// has no try/catch, unlike StatistikLaden.
        /// </summary>
        private void GesamtStatistikLaden()
        {
            Statistik statistik = anweisung.Statistik;
            tbAnzSp.Text = statistik.AnzahlWerte.ToString();
            tbMwGesamt.Text = statistik.MesswerteGesamt.ToString();
            int iStatistik = statistik.MesswerteGesamt - statistik.Fehler;
            tbMwIO.Text = iStatistik.ToString();
            tbMwNIO.Text = statistik.Fehler.ToString();
            dtbMittelwertGesamt.Value = statistik.Mittelwert;
            dtbMinGesamt.Value = statistik.Minimum;
            dtbMaxGesamt.Value = statistik.Maximum;
            dtbSpannGesamt.Value = statistik.Spannweite;
            dtbStdAbwGesamt.Value = statistik.StdAbweichung;
        }

        private void GesamtStatistikAktualisieren()
        {
            // The instruction's figures are recomputed before both groups are read, so entering
            // the tab shows values added or removed since the last visit.
            anweisung.RefreshStatistik();
            StatistikLaden();
            GesamtStatistikLaden();
        }

        private void NeuerMesswert()
        {
            Messwert mw = new Messwert();
            // The number is set one below the sample's NextMesswertNummer. For example, 5 gives
            // the value number 4.
            mw.Nummer = aktStichprobe.NextMesswertNummer - 1;

            MesswertErfassungDlg messwertErfassungDlg = new MesswertErfassungDlg(mw, anweisung, true);
            DialogResult dr = DialogResult.Ignore;
            // The same dialog instance is shown again after each OK, so several values can be
            // entered in a row until the user cancels. Each accepted value is added to the sample
            // and the list is rebuilt with a fresh "Neu" row.
            while( dr != DialogResult.Cancel )
            {
                dr = messwertErfassungDlg.ShowNeuDialog();
                if (dr == DialogResult.OK)
                {
                    aktStichprobe.AddMesswert(messwertErfassungDlg.Messwert);
                    FillMesswerteInListView();
                    AddLviNeu();
                }
            }
            messwertErfassungDlg.Dispose();
        }

        private void MesswertBearbeiten()
        {
            if (lvMesswerte.SelectedItems.Count < 1)
                return;

            Messwert mw = (Messwert)lvMesswerte.SelectedItems[0].Tag;

            MesswertErfassungDlg messwertErfassungDlg = new MesswertErfassungDlg(mw, anweisung, false);
            // On OK nothing is added to the sample. The list is simply rebuilt from the sample's
            // values, and the "Neu" row is put back.
            if ( messwertErfassungDlg.ShowDialog() == DialogResult.OK )
            {
                FillMesswerteInListView();
                AddLviNeu();
            }
            messwertErfassungDlg.Dispose();
        }

        private void dtbErwartungswert_Validating(object sender, System.EventArgs e)
        {
        }

        private void dtbStdAbw_Validating(object sender, System.EventArgs e)
        {
        }

        private void StichprobenListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ucStichprobe.ActiveListView.SelectedItems.Count > 0)
            {
                // Selecting the sample that is already current returns early, which skips
                // reloading the statistics, the mask and the buttons.
                if (ucStichprobe.ActiveListView.SelectedItems[0].Tag as Stichprobe == aktStichprobe)
                    return;
                aktStichprobe = (Stichprobe)ucStichprobe.ActiveListView.SelectedItems[0].Tag;
                stichprobeGewählt = true;
                messwertGewählt = false;

                StatistikLaden();
            }
            else
            {
                // With no selection the form falls back to a locked, empty mask and to the
                // instruction-wide totals.
                aktStichprobe = null;
                stichprobeGewählt = false;
                SetEditable(tpAllgemein, false);

                LeereMaskeLaden(tcStichprobe);
                GesamtStatistikLaden();
            }
            // Runs for both branches. In the empty case MaskenLaden returns at once, because
            // aktStichprobe is null.
            MaskenLaden();
            UpdateButtons();
        }

        private void StichprobenListView_ItemActivate(object sender, System.EventArgs e)
        {
            // Activating a sample works like Bearbeiten: the Allgemein tab is unlocked and a "Neu"
            // row is added.
            if (aktStichprobe == null)
                return;
            Bearbeiten();
        }

        private void tpStatistik_Enter(object sender, System.EventArgs e)
        {
            GesamtStatistikAktualisieren();
        }

        private void lvMesswerte_ItemActivate(object sender, System.EventArgs e)
        {
            // A protected list ignores activation, so values can only be added or edited once Neu
            // or Bearbeiten has unlocked the tab.
            if (lvMesswerte.Protected)
                return;

            // Rows that hold a Messwert tag give null here and go to MesswertBearbeiten. Only the
            // placeholder row starts a new entry.
            string tag = lvMesswerte.SelectedItems[0].Tag as string;
            if (tag == "neuesItem")
            {
                NeuerMesswert();
            }
            else
            {
                MesswertBearbeiten();
            }
        }

        private void lvMesswerte_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lvMesswerte.SelectedItems.Count > 0)
            {
                Messwert  mw = lvMesswerte.SelectedItems[0].Tag as Messwert ;
                if (mw == null)
                {
                    // The placeholder row leaves stichprobeGewählt untouched, so a later delete
                    // may still target the sample.
                    aktMesswert = null;
                    messwertGewählt = false;
                    return;
                }
                else
                {
                    aktMesswert = (Messwert)lvMesswerte.SelectedItems[0].Tag;
                    // Picking a measured value switches Löschen from the sample to that value.
                    stichprobeGewählt = false;
                    messwertGewählt = true;
                }
            }
            else
            {
                aktMesswert = null;
                messwertGewählt = false;
            }
        }
    }
}
