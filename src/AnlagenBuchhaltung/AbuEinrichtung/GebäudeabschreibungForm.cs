/*
 * Shows a modal dialog for editing one building depreciation scheme (SonderGebäudeAfa) and the
 * stages listed under it. The constructor builds the controls, copies the scheme into them with
 * MaskenLaden, then calls Bearbeiten to query edit mode. Adding, editing or deleting a row in the
 * stage list raises an event on the EditableListView; the handlers open GebäudeAfaStufeForm or
 * delete the stage, then re-fetch or adjust the list. When the dialog closes with OK, OnClosing
 * calls Speichern to write the fields back and save. If that save fails, the close is cancelled;
 * otherwise an existing scheme leaves edit mode.
 */
using Benutzerverwaltung;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;


namespace AnlagenBuchhaltung.AbuEinrichtung
{
    public class GebäudeabschreibungForm : WindowsControlLibrary.FenvitoBaseDialog
    {
        private FocusableGroupBox gbStufen;
        private EditableListView lvStufenGebaeudeAfa;
        private FenvitoButton buOk;
        private FenvitoButton buAbbrechen;
        private ColumnHeader chStufe;
        private ColumnHeader chAfaProzent;
        private ColumnHeader chDauer;
        private GroupBox gbGebäudeabschreibung;
        private FenvitoLabel laAfaArt;
        private FenvitoDatePicker dateGueltigBis;
        private FenvitoDatePicker dateGueltigVon;
        private FenvitoLabel laGueltigBis1;
        private FenvitoLabel laGueltigVon1;
        private FenvitoLabel laZusatzangaben1;
        private FenvitoRichTextBox riZusatzangaben1;
        private FenvitoTextBox tbAfaArt;
        private Container components = null;
        /// <summary>
        /// The scheme being edited. It may be null, so MaskenLaden, Bearbeiten, Speichern and
        /// OnClosing each check it before use.
        /// </summary>
        private SonderGebäudeAfa aktSonderGebäudeAfa;
        /// <summary>
        /// The stage last opened by the add or edit handler. After OK it is replaced with the
        /// form's AktGebäudeAfaStufe.
        /// </summary>
        private GebäudeAfaStufe aktGebäudeAfaStufe;

        private DB_Connection dbConn;
        private User user;

                

        public GebäudeabschreibungForm(SonderGebäudeAfa sonderGebäudeAfa)
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();
            // These assignments must follow InitializeComponent, because MaskenLaden writes into
            // the controls it creates and UpdateLvStufenGebaeudeAfA reads the user field set here.
            this.aktSonderGebäudeAfa = sonderGebäudeAfa;
            this.dbConn = User.Current.Datenbankverbindung;
            this.user = User.Current;
            MaskenLaden();
            Bearbeiten();
        }

        protected override void Dispose( bool disposing )
        {
            if (disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form-Designer generierter Code


        public void MaskenLaden()
        {             
            // A null scheme leaves every field empty. Bearbeiten, which the constructor calls
            // next, then skips the edit-mode query.
            if (aktSonderGebäudeAfa != null)
            {            
            this.tbAfaArt.Text = aktSonderGebäudeAfa.AfaArt;
            this.riZusatzangaben1.Text = aktSonderGebäudeAfa.Zusatzangaben;

            // A stored date of 1 January 0001 is shown as an empty picker, because both pickers
            // only accept 1900 to 9999 and AllowEmpty is set. Any other value is passed through
            // unchanged, e.g. 2010-03-01 appears as is.
            if (aktSonderGebäudeAfa.DateGültigVon != null && aktSonderGebäudeAfa.DateGültigVon.Date == new DateTime(1, 1, 1))
            {
                this.dateGueltigVon.FenvitoValue = null;
                                
            }
            else
            {
                this.dateGueltigVon.FenvitoValue = aktSonderGebäudeAfa.DateGültigVon;
            }

            // Same rule as for the start date: a 0001-01-01 end date becomes an empty picker.
            if (aktSonderGebäudeAfa.DateGültigBis != null && aktSonderGebäudeAfa.DateGültigBis.Date == new DateTime(1, 1, 1))
            {
                this.dateGueltigBis.FenvitoValue = null;
                                
            }
            else
            {
                this.dateGueltigBis.FenvitoValue = aktSonderGebäudeAfa.DateGültigBis;
            }            
           
            // The stage rows are rebuilt every time the fields are loaded, so a second MaskenLaden
            // call from Bearbeiten refreshes both.
            UpdateLvStufenGebaeudeAfA();
            tbAfaArt.Focus();
            }
        }

        /// <summary>
        /// Die GebäudeAfa wird zum Editieren gesperrt
        /// </summary>
        public void Bearbeiten()
        {            
            tbAfaArt.Focus();            
            // When QueryEditmode returns true, MaskenLaden runs a second time, so the fields and
            // stage list are loaded again from the scheme after the query.
            Editiermodus(true);
            if (aktSonderGebäudeAfa != null && aktSonderGebäudeAfa.QueryEditmode())
                MaskenLaden();                        
        }
        

        /// <summary>
        /// Returns false without saving when there is no scheme, when a control in the scheme group
        /// fails validation, or when Save throws an ApplicationException, which is shown to the
        /// user. The stage list group is not validated here. OnClosing uses the result to decide
        /// whether the dialog may close.
        /// </summary>
        protected bool Speichern()
        {
            if (aktSonderGebäudeAfa == null)
                return false;
            if (!FenvitoDialogHelper.ValidateAllControls(gbGebäudeabschreibung))
                return false;
            try
            {                   
                
                aktSonderGebäudeAfa.AfaArt = this.tbAfaArt.Text;
                aktSonderGebäudeAfa.DateGültigVon = this.dateGueltigVon.FenvitoValue;
                aktSonderGebäudeAfa.DateGültigBis = this.dateGueltigBis.FenvitoValue;
                aktSonderGebäudeAfa.Zusatzangaben = this.riZusatzangaben1.Text;                
                // Every save through this dialog stores SonderAfa as false, whatever value the
                // scheme had before.
                aktSonderGebäudeAfa.SonderAfa = false;                
                aktSonderGebäudeAfa.Save();            
            }
            catch (ApplicationException ex)
            {
                FenvitoEvents.Notification(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Eine Liste, welche alle Gebaeude AfA Stufen in dem LvStufenGeabeudeAfA, so wie die StufenInformationen anzeigt.
        /// </summary>
        private void UpdateLvStufenGebaeudeAfA()
        {          
            // The list is cleared and rebuilt from the stages fetched for the scheme's ID. Each
            // row's Tag holds the stage ID, which the delete and edit handlers cast back to int.
            lvStufenGebaeudeAfa.Empty();
            foreach (GebäudeAfaStufe aktGebäudeAfaStufe in GebäudeAfaStufe.GetGebäudeAfaStufeListe(user,this.aktSonderGebäudeAfa.ID))
            {
                // The array is sized to the column count, three here, so the item has a subitem
                // for each column index used below (0 to 2).
                ListViewItem tempItem = new ListViewItem(new string[this.lvStufenGebaeudeAfa.Columns.Count]);
                tempItem.Tag = aktGebäudeAfaStufe.ID;
                tempItem.SubItems[chStufe.Index].Text = aktGebäudeAfaStufe.Nr.ToString();
                tempItem.SubItems[chAfaProzent.Index].Text = aktGebäudeAfaStufe.AfaProzent.ToString();
                tempItem.SubItems[chDauer.Index].Text = aktGebäudeAfaStufe.Dauer.ToString();
                lvStufenGebaeudeAfa.Items.Add(tempItem);
            }
        }

        /// <summary>
        /// Diese Methode erstellt den Inhalt der Form GebäudeAfA. Hierbei ist
        /// die Maske zu sehen, in denen die Eigenschaften einer Gebäude AfA
        /// eingetragen werden können.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbStufen = new WindowsControlLibrary.FocusableGroupBox();
            this.lvStufenGebaeudeAfa = new WindowsControlLibrary.EditableListView();
            this.chStufe = new System.Windows.Forms.ColumnHeader();
            this.chAfaProzent = new System.Windows.Forms.ColumnHeader();
            this.chDauer = new System.Windows.Forms.ColumnHeader();
            this.buOk = new WindowsControlLibrary.FenvitoButton();
            this.buAbbrechen = new WindowsControlLibrary.FenvitoButton();
            this.gbGebäudeabschreibung = new System.Windows.Forms.GroupBox();
            this.riZusatzangaben1 = new WindowsControlLibrary.FenvitoRichTextBox();
            this.laZusatzangaben1 = new WindowsControlLibrary.FenvitoLabel();
            this.laGueltigVon1 = new WindowsControlLibrary.FenvitoLabel();
            this.laGueltigBis1 = new WindowsControlLibrary.FenvitoLabel();
            this.tbAfaArt = new WindowsControlLibrary.FenvitoTextBox();
            this.laAfaArt = new WindowsControlLibrary.FenvitoLabel();
            this.dateGueltigBis = new WindowsControlLibrary.FenvitoDatePicker();
            this.dateGueltigVon = new WindowsControlLibrary.FenvitoDatePicker();
            this.gbStufen.SuspendLayout();
            this.gbGebäudeabschreibung.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbStufen
            // 
            this.gbStufen.Activated = false;
            this.gbStufen.Controls.Add(this.lvStufenGebaeudeAfa);
            this.gbStufen.ForeColor = System.Drawing.Color.Black;
            this.gbStufen.Location = new System.Drawing.Point(0, 168);
            this.gbStufen.Name = "gbStufen";
            this.gbStufen.Size = new System.Drawing.Size(556, 176);
            this.gbStufen.TabIndex = 1;
            this.gbStufen.TabStop = false;
            this.gbStufen.Text = "Stufen";
            // 
            // lvStufenGebaeudeAfa
            // 
            this.lvStufenGebaeudeAfa.AllowColumnReorder = true;
            this.lvStufenGebaeudeAfa.BackColor = System.Drawing.SystemColors.Window;
            this.lvStufenGebaeudeAfa.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chStufe,
            this.chAfaProzent,
            this.chDauer});
            this.lvStufenGebaeudeAfa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvStufenGebaeudeAfa.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvStufenGebaeudeAfa.FullRowSelect = true;
            this.lvStufenGebaeudeAfa.GridLines = true;
            this.lvStufenGebaeudeAfa.HideSelection = false;
            this.lvStufenGebaeudeAfa.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.BearbeiteListViewItem;
            this.lvStufenGebaeudeAfa.Location = new System.Drawing.Point(3, 17);
            this.lvStufenGebaeudeAfa.Name = "lvStufenGebaeudeAfa";
            this.lvStufenGebaeudeAfa.Protected = false;
            this.lvStufenGebaeudeAfa.Scrolled = false;
            this.lvStufenGebaeudeAfa.Size = new System.Drawing.Size(550, 156);
            this.lvStufenGebaeudeAfa.TabIndex = 0;
            this.lvStufenGebaeudeAfa.View = System.Windows.Forms.View.Details;
            this.lvStufenGebaeudeAfa.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvStufenGebaeudeAfa_ItemLöschen);
            this.lvStufenGebaeudeAfa.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvStufenGebaeudeAfa_ItemBearbeiten);
            this.lvStufenGebaeudeAfa.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvStufenGebaeudeAfa_ItemHinzufügen);
            // 
            // chStufe
            // 
            this.chStufe.Text = "Stufe";
            // 
            // chAfaProzent
            // 
            this.chAfaProzent.Text = "AfA in %";
            this.chAfaProzent.Width = 86;
            // 
            // chDauer
            // 
            this.chDauer.Text = "Dauer(Jahre)";
            this.chDauer.Width = 108;
            // 
            // buOk
            // 
            this.buOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOk.Location = new System.Drawing.Point(307, 353);
            this.buOk.Name = "buOk";
            this.buOk.Protected = false;
            this.buOk.Size = new System.Drawing.Size(108, 27);
            this.buOk.TabIndex = 8;
            this.buOk.Text = "Ok";
            this.buOk.Click += new System.EventHandler(this.buOk_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(442, 353);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Protected = false;
            this.buAbbrechen.Size = new System.Drawing.Size(108, 27);
            this.buAbbrechen.TabIndex = 7;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // gbGebäudeabschreibung
            // 
            this.gbGebäudeabschreibung.Controls.Add(this.riZusatzangaben1);
            this.gbGebäudeabschreibung.Controls.Add(this.laZusatzangaben1);
            this.gbGebäudeabschreibung.Controls.Add(this.laGueltigVon1);
            this.gbGebäudeabschreibung.Controls.Add(this.laGueltigBis1);
            this.gbGebäudeabschreibung.Controls.Add(this.tbAfaArt);
            this.gbGebäudeabschreibung.Controls.Add(this.laAfaArt);
            this.gbGebäudeabschreibung.Controls.Add(this.dateGueltigBis);
            this.gbGebäudeabschreibung.Controls.Add(this.dateGueltigVon);
            this.gbGebäudeabschreibung.Location = new System.Drawing.Point(0, 0);
            this.gbGebäudeabschreibung.Name = "gbGebäudeabschreibung";
            this.gbGebäudeabschreibung.Size = new System.Drawing.Size(556, 168);
            this.gbGebäudeabschreibung.TabIndex = 9;
            this.gbGebäudeabschreibung.TabStop = false;
            this.gbGebäudeabschreibung.Text = "Gebäudeabschreibung";
            // 
            // riZusatzangaben1
            // 
            this.riZusatzangaben1.AcceptsTab = true;
            this.riZusatzangaben1.HideSelection = false;
            this.riZusatzangaben1.Location = new System.Drawing.Point(136, 80);
            this.riZusatzangaben1.Name = "riZusatzangaben1";
            this.riZusatzangaben1.Protected = false;
            this.riZusatzangaben1.Size = new System.Drawing.Size(416, 80);
            this.riZusatzangaben1.TabIndex = 27;
            this.riZusatzangaben1.Text = "";
            // 
            // laZusatzangaben1
            // 
            this.laZusatzangaben1.Location = new System.Drawing.Point(8, 80);
            this.laZusatzangaben1.Name = "laZusatzangaben1";
            this.laZusatzangaben1.Size = new System.Drawing.Size(100, 16);
            this.laZusatzangaben1.TabIndex = 26;
            this.laZusatzangaben1.Text = "Zusatzangaben";
            // 
            // laGueltigVon1
            // 
            this.laGueltigVon1.Location = new System.Drawing.Point(8, 56);
            this.laGueltigVon1.Name = "laGueltigVon1";
            this.laGueltigVon1.Size = new System.Drawing.Size(72, 16);
            this.laGueltigVon1.TabIndex = 25;
            this.laGueltigVon1.Text = "Gültig von";
            // 
            // laGueltigBis1
            // 
            this.laGueltigBis1.Location = new System.Drawing.Point(384, 56);
            this.laGueltigBis1.Name = "laGueltigBis1";
            this.laGueltigBis1.Size = new System.Drawing.Size(64, 16);
            this.laGueltigBis1.TabIndex = 24;
            this.laGueltigBis1.Text = "Gültig bis";
            // 
            // tbAfaArt
            // 
            this.tbAfaArt.BackColor = System.Drawing.SystemColors.Window;
            this.tbAfaArt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAfaArt.Location = new System.Drawing.Point(136, 24);
            this.tbAfaArt.Name = "tbAfaArt";
            this.tbAfaArt.Protected = false;
            this.tbAfaArt.Size = new System.Drawing.Size(416, 21);
            this.tbAfaArt.TabForwardHandling = true;
            this.tbAfaArt.TabIndex = 23;
            this.tbAfaArt.Text = "";
            // 
            // laAfaArt
            // 
            this.laAfaArt.Location = new System.Drawing.Point(8, 24);
            this.laAfaArt.Name = "laAfaArt";
            this.laAfaArt.Size = new System.Drawing.Size(67, 17);
            this.laAfaArt.TabIndex = 16;
            this.laAfaArt.Text = "AfA-Art";
            // 
            // dateGueltigBis
            // 
            this.dateGueltigBis.AllowEmpty = true;
            this.dateGueltigBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateGueltigBis.Location = new System.Drawing.Point(464, 52);
            this.dateGueltigBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGueltigBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateGueltigBis.Name = "dateGueltigBis";
            this.dateGueltigBis.Protected = false;
            this.dateGueltigBis.Size = new System.Drawing.Size(88, 21);
            this.dateGueltigBis.TabIndex = 15;
            // 
            // dateGueltigVon
            // 
            this.dateGueltigVon.AllowEmpty = true;
            this.dateGueltigVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateGueltigVon.Location = new System.Drawing.Point(136, 52);
            this.dateGueltigVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGueltigVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateGueltigVon.Name = "dateGueltigVon";
            this.dateGueltigVon.Protected = false;
            this.dateGueltigVon.Size = new System.Drawing.Size(106, 21);
            this.dateGueltigVon.TabIndex = 14;
            // 
            // GebäudeabschreibungForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(556, 383);
            this.Controls.Add(this.gbStufen);
            this.Controls.Add(this.gbGebäudeabschreibung);
            this.Controls.Add(this.buOk);
            this.Controls.Add(this.buAbbrechen);
            this.Name = "GebäudeabschreibungForm";
            this.Text = "Gebäudeabschreibung";
            this.gbStufen.ResumeLayout(false);
            this.gbGebäudeabschreibung.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Ereignishandler
        
        /// <summary>
        /// Hier wird eine neue GebäudeAfaStufe erstellt. Die Informationen werden über den GebäudeAfA-Stufe in die Datenbank
        /// geschickt und im GebäudeAfA-Stufen Form angezeigt.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvStufenGebaeudeAfa_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {            
            // A new stage is created for this scheme, and a row for its ID is inserted before the
            // stage form opens.
            aktGebäudeAfaStufe = new GebäudeAfaStufe(this.aktSonderGebäudeAfa);            
            this.lvStufenGebaeudeAfa.InsertNewItem(aktGebäudeAfaStufe.ID);            
            GebäudeAfaStufeForm frmGebäudeAfaStufe = new GebäudeAfaStufeForm(aktGebäudeAfaStufe);
            // With OK the whole list is re-fetched, which also brings in the saved stage.
            // Otherwise the row inserted above is removed by ID.
            if (frmGebäudeAfaStufe.ShowDialog() == DialogResult.OK)
            {
                aktGebäudeAfaStufe = frmGebäudeAfaStufe.AktGebäudeAfaStufe;
                UpdateLvStufenGebaeudeAfA();
            }
            else
            {
                this.lvStufenGebaeudeAfa.DeleteItem(aktGebäudeAfaStufe.ID);                
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // after the result has been read.
            frmGebäudeAfaStufe.Dispose();
        }

        /// <summary>
        /// Hier wird eine bestehende GebäudeAfaStufe gelöscht. Wenn eine Stufe gelöscht werden soll,
        /// ist  eine Meldung dafür da, die Löschung  bestätigen zu lassen.
        /// </summary>
        /// <param name="sender"></param>  
        /// <param name="e"></param>
        private void lvStufenGebaeudeAfa_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            // The confirmation comes before the selection check, so answering Yes with no row
            // selected does nothing.
            DialogResult dResult = MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Möchten Sie diese Stufe wirklich löschen?"),
                Fenvito.Globalization.Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo);             
            if (dResult == DialogResult.Yes) 
            {
          
                if (this.lvStufenGebaeudeAfa.SelectedItems.Count == 0)
                    return;
                // The stage is rebuilt from the first selected row's Tag; only that one row is
                // deleted, even if several are selected.
                GebäudeAfaStufe gS = new GebäudeAfaStufe(   (int)lvStufenGebaeudeAfa.SelectedItems[0].Tag  );
                 
                try
                {
                       
                    // The stage is deleted in the database first. The row is removed from the
                    // list only when that succeeds, so a failed delete leaves the row visible.
                    gS.Delete();
                    lvStufenGebaeudeAfa.DeleteItem(gS.ID);
                } 
                               
                catch (ApplicationException ex)
                {
                    // The row stays in the list and the error is shown with a translated title.
                    FenvitoEvents.Notification(ex, Fenvito.Globalization.Sprachtools.Translate("Fehler beim Löschen"));      
                }               
            }          
        }
        
        /// <summary>
        /// Die GebäudeAfaStufen können über einen Klick auf die Zeile mit der Maus, im Reiter Stufen, bearbeitet werden. Die bereits 
        /// existierenden Informationen zu der Zeile, werden an das GebäudeAfa-Form weitergegeben und können dort bearbeitet werden.
        /// </summary>
        /// <param name="sender"></param>  
        /// <param name="e"></param>
        private void lvStufenGebaeudeAfa_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {

            // Rows without a Tag are ignored, so the cast to int below only runs on rows that
            // carry a stage ID.
            if (this.lvStufenGebaeudeAfa.SelectedItems.Count > 0 && this.lvStufenGebaeudeAfa.SelectedItems[0].Tag != null)
            {               
                int currentId = (int)this.lvStufenGebaeudeAfa.SelectedItems[0].Tag;                
                aktGebäudeAfaStufe = new GebäudeAfaStufe(currentId);
                GebäudeAfaStufeForm frm = new GebäudeAfaStufeForm(aktGebäudeAfaStufe);                      
               // Only on OK is the list re-fetched; a cancelled edit leaves the rows as they were.
               if (frm.ShowDialog() == DialogResult.OK)
                {
                   aktGebäudeAfaStufe = frm.AktGebäudeAfaStufe;
                   UpdateLvStufenGebaeudeAfA();
                }
              
            }

           
        }

        /// <summary>
        /// Die Informationen der bearbeiteten Felder werden über clicken auf  Ok gespeichert.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buOk_Click(object sender, EventArgs e)
        {
            // On a modal dialog, setting DialogResult starts closing, which runs OnClosing and
            // with it the save.
            DialogResult = DialogResult.OK;          
        }
        
        /// <summary>
        /// Wer das GebäudeAfa Form verlassen will, kann dies über drücken des Buttons Abbrechen tun.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buAbbrechen_Click(object sender, EventArgs e)
        {
            // Cancel is set before Close, so OnClosing skips Speichern and only leaves edit mode.
            DialogResult = DialogResult.Cancel;
            Close();

        }

        /// <summary>
        /// Die Daten müssen erfolgreich gespeichert worden sein, um die Form verlassen zu können.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {          
            base.OnClosing(e);
            // A failed save keeps the dialog open: the close is cancelled and DialogResult no
            // longer reads OK, so the user can correct the fields and press Ok again.
            if (DialogResult == DialogResult.OK && !Speichern())
            {
                DialogResult = DialogResult.Cancel;
                e.Cancel = true;
                return;
            }
            // Edit mode is left only for a scheme that is not new, and only once the close goes
            // ahead, because the failed-save path returns before this.
            if (aktSonderGebäudeAfa != null && !aktSonderGebäudeAfa.IsNew)
                aktSonderGebäudeAfa.LeaveEditmode();
        }
        #endregion
    }
}
