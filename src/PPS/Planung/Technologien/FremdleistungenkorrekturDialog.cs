/*
 * Lists technology positions whose external-service article number equals the technology's own
 * number, so they can be corrected. ListViewZeichnen sorts the query rows into plain technologies,
 * production orders, and embedded technology copies. For each copy it walks up the embedding chain
 * until it reaches a top-level technology, building the assembly path on the way. Activating a row
 * opens the matching order or technology editor. Afterwards the row is checked again, and it is
 * removed once it no longer qualifies. NeuLaden is the single entry point for a reload; the
 * constructor, the refresh button and the F5 mapping all use it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using PPS.Planung.Kapazitätsplanung;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using Fenvito.Globalization;
using Benutzerverwaltung;
using WindowsControlLibrary;
using IDataReaderEx = WindowsControlLibrary.IDataReaderEx;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Zusammenfassung für FremdleistungenkorrekturDialog.
	/// </summary>
	public class FremdleistungenkorrekturDialog : WindowsControlLibrary.FenvitoBaseForm
	{
		private WindowsControlLibrary.FenvitoListView lvPositionen;
		private WindowsControlLibrary.FenvitoLabel label;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.ColumnHeader chTecNr;
		private System.Windows.Forms.ColumnHeader chBez;
		private System.Windows.Forms.ColumnHeader chArbeitsgang;
		private System.Windows.Forms.ColumnHeader chPfad;
        private MenuItem miBearbeiten2;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// The dialog edits no record of its own, so the base form gets null.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return null; }
        }

        public FremdleistungenkorrekturDialog()
            : base(CallaTia.LizenzTyp.PPS, "50")
		{
            //
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

            // Without a logged-in user, such as in the designer, the form stays uninitialised and
            // loads no data.
            if (User.Current == null)
                return;

            InitFenvitoBaseClass(null, null, false);

            //Toolbar
            foreach (ToolBarButton button in this.toolBar.Buttons)
            {
                // Every toolbar button is disabled first, so only refresh, close and help are
                // usable on start. Edit is switched on later by the selection handler.
                button.Enabled = false;
            }

            this.buRefresh.Enabled = true;
            this.buRefresh.Visible = true;
            this.buBeenden.Enabled = true;
            this.buBeenden.Visible = true;
            this.buHilfe.Enabled = true;
            this.buHilfe.Visible = true;

            miBearbeiten2 = new MenuItem(Sprachtools.Translate("Technologie öffnen"));
            // The context-menu entry shares the activation handler, so it opens the same editor as
            // a double-click.
            miBearbeiten2.Click += new EventHandler(this.lvPositionen_ItemActivate);
            miBearbeiten2.Visible = false;
            lvPositionen.ContextMenu.MenuItems.Add(miBearbeiten2);

            HandBuchTyp = HandBuchTyp.PPS_Planung_Technologien;

            // The list is filled during construction, before the form is shown.
            NeuLaden();
        }

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only designer components are disposed here; the base form disposes its own
			// resources.
			if (disposing && components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FremdleistungenkorrekturDialog));
			this.lvPositionen = new WindowsControlLibrary.FenvitoListView();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chTecNr = new System.Windows.Forms.ColumnHeader();
			this.chBez = new System.Windows.Forms.ColumnHeader();
			this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
			this.chPfad = new System.Windows.Forms.ColumnHeader();
			this.label = new WindowsControlLibrary.FenvitoLabel();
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
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(642, 42);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(8, 352);
			this.buAbbrechen.Size = new System.Drawing.Size(504, 23);
			this.buAbbrechen.Text = "Beenden";
			this.buAbbrechen.Visible = false;
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.None;
			this.buOK.Location = new System.Drawing.Point(8, 352);
			this.buOK.Size = new System.Drawing.Size(248, 23);
			this.buOK.Text = "Korrigieren";
			this.buOK.Visible = false;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(448, 352);
			this.buErweitern.Visible = false;
			// 
			// lvPositionen
			// 
			this.lvPositionen.AllowColumnReorder = true;
			this.lvPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvPositionen.BackColor = System.Drawing.SystemColors.Window;
			this.lvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.chTyp,
				this.chTecNr,
				this.chBez,
				this.chArbeitsgang,
				this.chPfad});
			this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPositionen.FullRowSelect = true;
			this.lvPositionen.GridLines = true;
			this.lvPositionen.HideSelection = false;
			this.lvPositionen.Location = new System.Drawing.Point(8, 120);
			this.lvPositionen.Name = "lvPositionen";
			this.lvPositionen.Protected = false;
			this.lvPositionen.Size = new System.Drawing.Size(626, 270);
			this.lvPositionen.TabIndex = 47;
			this.lvPositionen.UseCompatibleStateImageBehavior = false;
			this.lvPositionen.View = System.Windows.Forms.View.Details;
			this.lvPositionen.SelectedIndexChanged += new System.EventHandler(this.lvPositionen_SelectedIndexChanged);
			this.lvPositionen.ItemActivate += new System.EventHandler(this.lvPositionen_ItemActivate);
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ / FA-Nummer";
			this.chTyp.Width = 120;
			// 
			// chTecNr
			// 
			this.chTecNr.Text = "Tech.-Nr.";
			this.chTecNr.Width = 120;
			// 
			// chBez
			// 
			this.chBez.Text = "Bezeichnung";
			this.chBez.Width = 150;
			// 
			// chArbeitsgang
			// 
			this.chArbeitsgang.Text = "Arbeitsgang";
			this.chArbeitsgang.Width = 200;
			// 
			// chPfad
			// 
			this.chPfad.Text = "Baugruppenpfad";
			this.chPfad.Width = 200;
			// 
			// label
			// 
			this.label.Location = new System.Drawing.Point(8, 56);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(608, 56);
			this.label.TabIndex = 49;
			this.label.Text = resources.GetString("label.Text");
			this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FremdleistungenkorrekturDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(642, 401);
			this.Controls.Add(this.lvPositionen);
			this.Controls.Add(this.label);
			this.MaximumSize = new System.Drawing.Size(2000, 1600);
			this.MinimumSize = new System.Drawing.Size(650, 428);
			this.Name = "FremdleistungenkorrekturDialog";
			this.Text = "Korrektur Fremdleistungen";
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.label, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.lvPositionen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

        #region toolbar events
        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
        {
            // The edit button reuses the activation handler, which ignores its sender and event
            // arguments.
            if (e.Button == this.buRefresh)
                NeuLaden();
            else if (e.Button == this.buBearbeiten)
                lvPositionen_ItemActivate(null, null);
            else if (e.Button == this.buHilfe)
                base.OnToolbarButtonClick(e);
            else if (e.Button == this.buBeenden)
                this.Close();
        }
        #endregion

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The configurable refresh key reloads the list. Ctrl+Q is passed to the base form.
            // All other keys return false, so the base form's other shortcuts do not apply here.
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.F5))
            {
                NeuLaden();
                return true;
            }
            else if (keyData == (Keys.Q | Keys.Control))
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            else
                return false;
        }
        #region Überschriebene Methoden
        /// <summary>
        /// Left empty because button state is driven by the list selection, not by a record.
        /// </summary>
        override protected void UpdateButtons()
        { }
        #endregion

        private void buAbbrechen_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        #region lvPositionen - Events
        private void lvPositionen_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // For an order row, the type column's sub-item Tag holds the order id. For a
            // technology row it is null, and the menu text is chosen from this.
            if (lvPositionen.SelectedItems.Count > 0)
            {
                buBearbeiten.Enabled = true;
                miBearbeiten2.Visible = true;

                if (lvPositionen.SelectedItems[0].SubItems[chTyp.Index].Tag != null)
                {
                    miBearbeiten2.Text = Sprachtools.Translate("Fertigungsaufrag öffnen");
                }
                else
                {
                    miBearbeiten2.Text = Sprachtools.Translate("Technologie öffnen");
                }
            }
            else
            {
                buBearbeiten.Enabled = false;
                miBearbeiten2.Visible = false;
            }
        }

        /// <summary>
        /// Opens the editor for the selected row in edit mode, then checks whether the row still
        /// qualifies.
        /// </summary>
        private void lvPositionen_ItemActivate(object sender, System.EventArgs e)
        {
            if (lvPositionen.SelectedItems.Count > 0)
            {
                // The index is captured before any dialog opens, so the row can still be removed
                // and a neighbour selected afterwards.
                int selectedIndex = lvPositionen.SelectedIndices[0];
                ListViewItem item = lvPositionen.SelectedItems[0];

                if (item.SubItems[chTyp.Index].Tag != null)
                {
                    PPS.Fertigungsaufträge.Fertigungsauftrag fertigungsauftrag = null;

                    try
                    {
                        ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Fertigungsauftrag wird geladen..."));

                        int auftragId = (int)item.SubItems[chTyp.Index].Tag;
                        // Ids that fail the validity check open nothing, but the re-check below
                        // still runs.
                        if (DatensatzToolkit.IsValidID(auftragId))
                        {
                            fertigungsauftrag = new PPS.Fertigungsaufträge.Fertigungsauftrag(auftragId);
                            fertigungsauftrag.QueryEditmode();

                            using (FertigungsauftragEditForm dialog = new FertigungsauftragEditForm(fertigungsauftrag))
                            {
                                // The progress bar is closed before ShowDialog so it does not stay
                                // up behind the modal editor.
                                ProgressDialogAsync.DisposeProgressbar();

                                dialog.ShowDialog();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ProgressDialogAsync.DisposeProgressbar();

                        MessageBox.Show(Sprachtools.Translate("Fehler beim Öffnen des Fertigungsauftrages. {0}", ex.Message));
                    }
                    finally
                    {
                        // The finally block closes the progress bar on every path and always
                        // releases edit mode once the object exists. An exception is therefore
                        // shown without leaving a lock behind.
                        ProgressDialogAsync.DisposeProgressbar();

                        if (fertigungsauftrag != null)
                            fertigungsauftrag.LeaveEditmode();
                    }
                }
                else
                {
                    Technologie technologie = null;

                    try
                    {
                        ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Technologie wird geladen..."));

                        // The row's own Tag is the technology id, set in ListViewZeichnen.
                        technologie = new Technologie((int)lvPositionen.SelectedItems[0].Tag);
                        technologie.QueryEditmode();

                        if (technologie != null)
                        {
                            using (TechnologieEditForm dialog = new TechnologieEditForm(technologie))
                            {
                                ProgressDialogAsync.DisposeProgressbar();

                                dialog.ShowDialog();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ProgressDialogAsync.DisposeProgressbar();

                        FenvitoEvents.Notification(ex.Message);
                    }
                    finally
                    {
                        ProgressDialogAsync.DisposeProgressbar();

                        if (technologie != null)
                            technologie.LeaveEditmode();
                    }
                }

                // The row is queried again by its technology id, also for order rows. If no
                // qualifying position remains, the row is removed. Example: with five rows and
                // index 4 removed, Min(4, 3) selects the new last row. If the list becomes empty,
                // the result is -1 and nothing is selected.
                using (WindowsControlLibrary.IDataReaderEx reader = Query((int)item.Tag))
                {
                    if (!reader.Read())
                    {
                        lvPositionen.Items.RemoveAt(selectedIndex);
                        selectedIndex = System.Math.Min(selectedIndex, lvPositionen.Items.Count - 1);
                        if (selectedIndex >= 0)
                            lvPositionen.Items[selectedIndex].Selected = true;
                    }
                }
            }
        }
        #endregion lvPositionen - Events

        #region ListView zeichnen
        private void NeuLaden()
        {
            try
            {
                // The try/finally closes the progress bar even when the query throws.
                ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Suche nach Technologien..."));

                ListViewZeichnen();
            }
            finally
            {
                ProgressDialogAsync.DisposeProgressbar();
            }
        }

        private void ListViewZeichnen()
        {
            // Embedded copies wait here until their path is resolved. Finished technologies and
            // orders are collected separately and only added at the end, technologies first.
            ArrayList baugruppenQueue = new ArrayList();
            ArrayList technologien = new ArrayList();
            ArrayList fertigungsauftraege = new ArrayList();

            lvPositionen.Items.Clear();

            #region with reader
            using (IDataReaderEx reader = Query(0))
            {
                while (reader.Read())
                {
                    // The item is created with one empty sub-item per column, so every column
                    // index can be written directly.
                    ListViewItem i = new ListViewItem(new string[this.lvPositionen.Columns.Count]);
 					i.SubItems[this.chTecNr.Index].Text = reader.GetNullsafeString("aartikelnummer");
 					i.SubItems[this.chArbeitsgang.Index].Text = reader.GetNullsafeString("abezeichnung") + " (Position " + reader.GetNullsafeInt("posnummer") + ")";
 					i.SubItems[this.chBez.Index].Text = reader.GetNullsafeString("tbezeichnung");
                    // The item Tag is always the technology id; order rows additionally keep the
                    // order id on the type sub-item.
                    i.Tag = reader.GetInt32("technologieid");

                    //0 = nicht technologieneu
                    if (reader.GetInt32("kopienummer") > 0 && reader.IsDBNull("auftragid"))
                    {
                        // A copy (copy number above 0) without an order is embedded in another
                        // technology. It goes into the queue without a type text, and it appears
                        // in the list only once a top-level parent is found. Rows with a negative
                        // copy number and no order fall through every branch and are not shown.
                        BaugruppenTechnologieEntry bgte = new BaugruppenTechnologieEntry(reader.GetInt32("technologieid"), reader.GetDateTime("dateVeraendertAm"));
                        bgte.Tag = i;
                        baugruppenQueue.Add(bgte);
                    }
                    else if (reader.GetInt32("kopienummer") == 0 && reader.IsDBNull("auftragid"))
                    {
                        i.SubItems[this.chTyp.Index].Text = "Technologie";
                        technologien.Add(i);
                    }
                    else if (!reader.IsDBNull("auftragid"))
                    {
                        // Any row with an order becomes an order row, whatever its copy number.
                        // The LEFT JOIN in Query gives one row per order.
                        i.SubItems[this.chTyp.Index].Text = PPS.Fertigungsaufträge.Enum.FertigungsauftragArt.GetAuftragArtKürzel(reader.GetNullsafeInt("eArt")) + reader.GetNullsafeString("aAuftragnummer");
                        i.SubItems[this.chTyp.Index].Tag = reader.GetInt32("auftragid");
                        fertigungsauftraege.Add(i);
                    }
                }
            }
            #endregion with reader

            bool foundNew = true;
            #region Bis auf letzte Technologieebene finden
            //Alle übergeordneten Technologien rausfinden
            for (int counter = 0; counter < 50 && baugruppenQueue.Count > 0; counter++)
            {
                foundNew = false;

                // The parent query is ordered by technology id. The walk below treats it and the
                // queue as two ascending lists and merges them, so the queue must be sorted by
                // LetzteEinbettendeTechnologie before each round.
                using (WindowsControlLibrary.IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
                    "SELECT tpmz.obertechnologieid, tp.posnummer, t.aTechnologienummer, t.kopienummer, tpmz.technologieid " +
                    "FROM techposmatzuordnung tpmz " +
                    "JOIN technologie t on t.technologieid = tpmz.obertechnologieid AND t.barchiv = 0 AND tpmz.technologieid IN " + LetzteEinbettendeTechnologien(baugruppenQueue) +
                    " JOIN techposition tp on tpmz.techposid = tp.positionId " +
                    "ORDER BY tpmz.technologieid"))
                {
                    int j = 0;
                    while (reader.Read() && j < baugruppenQueue.Count)
                    {
                        int technologieId = reader.GetInt32("technologieid");
                        BaugruppenTechnologieEntry bgte = (BaugruppenTechnologieEntry)baugruppenQueue[j];
                        // Queue entries whose key lies below the current row's id found no parent
                        // in this round, so they are dropped.
                        while (technologieId > bgte.LetzteEinbettendeTechnologie)
                        {
                            //nicht alle Zeilen durchgehen, da diese bereits abgearbeitet wurden
                            baugruppenQueue.RemoveAt(j);

                            if (j >= baugruppenQueue.Count)
                                break;

                            bgte = (BaugruppenTechnologieEntry)baugruppenQueue[j];
                        }

                        if (j >= baugruppenQueue.Count)
                            break;

                        // Every queued entry with the same key takes this row's parent. If a
                        // technology has several parent rows, only the first is followed, because
                        // the matching entries have already moved past it.
                        while (j < baugruppenQueue.Count && technologieId == ((BaugruppenTechnologieEntry)baugruppenQueue[j]).LetzteEinbettendeTechnologie)
                        {
                            bgte = (BaugruppenTechnologieEntry)baugruppenQueue[j];
                            // Path segments are prepended, so the top-level technology comes
                            // first. Example: copy C sits at position 2 of copy B, and B sits at
                            // position 5 of top-level A. The result is "Tech. A, Pos. 5 / Tech. B,
                            // Pos. 2".
                            string komma = "Tech. " + reader.GetString("aTechnologienummer") + ", Pos. " + reader.GetString("posnummer");
                            if (bgte.Pfad == "")
                                bgte.Pfad = komma;
                            else
                                bgte.Pfad = komma + " / " + bgte.Pfad;

                            bgte.LetzteEinbettendeTechnologie = reader.GetInt32("obertechnologieid");
                            // Copy number 0 marks a top-level technology, so the entry is
                            // finished. RemoveAt keeps j on the next entry; otherwise j advances
                            // and the entry waits for the next round with the parent as its new
                            // key.
                            if (reader.GetInt32("kopienummer") == 0)
                            {
                                ListViewItem item = (ListViewItem)bgte.Tag;

                                item.SubItems[this.chTyp.Index].Text = "Technologie";
                                item.SubItems[this.chPfad.Index].Text = bgte.Pfad;

                                technologien.Add(item);
                                baugruppenQueue.RemoveAt(j);
                            }
                            else
                            {
                                j++;
                            }

                            foundNew = true;
                        }
                    }
                }

                // A round that advanced nothing cannot advance anything later either, so the
                // search stops.
                if (!foundNew || baugruppenQueue.Count == 0)
                    break;

                //Liste mit einbettenden Baugruppen wieder sortieren
                baugruppenQueue.Sort(BaugruppenTechnologieEntry.ComparerEinbettendeTechnologie);
            }
            #endregion Bis auf letzte Technologieebene finden

            lvPositionen.Items.AddRange((ListViewItem[])technologien.ToArray(typeof(ListViewItem)));
            lvPositionen.Items.AddRange((ListViewItem[])fertigungsauftraege.ToArray(typeof(ListViewItem)));
        }

        /// <summary>
        /// Erstellt einen SQL-Ausdruck, der Baugruppen zu einem IN-Ausdruck zusammenfasst.
        /// Wenn kein BaugruppenMaterial übergeben wurde wird eine 0 zurückgegeben.
        /// </summary>
        /// <param name="bgtes">Enthält die IDs der BaugruppenMaterial, die benutzt werden sollen</param>
        private string LetzteEinbettendeTechnologien(ArrayList bgtes)
        {
            // An empty queue yields "(0)" so the IN clause stays valid SQL.
            if (bgtes == null || bgtes.Count == 0)
                return "(0)";

            // Keys are joined with commas. Example: keys 7, 12 and 12 give "(7,12,12)", and the
            // duplicate does not change the IN result.
            string theIn = "(" + ((BaugruppenTechnologieEntry)bgtes[0]).LetzteEinbettendeTechnologie;
            for (int i = 1; i < bgtes.Count; i++)
            {
                theIn = theIn + "," + ((BaugruppenTechnologieEntry)bgtes[i]).LetzteEinbettendeTechnologie;
            }

            theIn = theIn + ")";
            return theIn;
        }

        /// <summary>
        /// Fragt ab, ob eine Fertigung ein Material fremdlaufen lässt bzw, oder eine Technologie Fremdleistung braucht.
        /// </summary>
        /// <param name="id">Enthält die TechnologieID, oder 0 für alle Technologien</param>
        private WindowsControlLibrary.IDataReaderEx Query(int id)
        {
            // With id 0 every technology is read; otherwise only that technology is read. Only
            // positions whose external-service article number equals the non-archived technology's
            // number qualify. The LEFT JOIN keeps technologies with no order, leaving their order
            // id null. The ordering by technology id is what the path merge in ListViewZeichnen
            // relies on, and the caller disposes the reader.
            return Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT DISTINCT tp.posnummer, tp.positionid, tp.komponentid, tp.technologieid, fltp.aartikelnummer, t.kopienummer, t.dateVeraendertAm, fa.auftragid, t.abezeichnung AS tbezeichnung, a.abezeichnung, fa.eart, fa.aauftragnummer " +
                "FROM techposition tp " +
                "JOIN arbeitsgang a ON a.arbeitsgangid = tp.komponentid " + (id == 0 ? "" : " AND tp.technologieid = " + id + " ") +
                "JOIN fremdleistungtechposzuo fltp ON fltp.techposid = tp.positionid " +
                "JOIN technologie t ON t.technologieid = tp.technologieid AND t.barchiv = 0 AND t.atechnologienummer = fltp.aartikelnummer " +
                "LEFT JOIN fertigungsauftrag fa ON fa.technologieid = t.technologieid " +
                "ORDER BY tp.technologieid");
        }
        #endregion ListView zeichnen
    }
}
