/*
 * Window that lists raw material and precious metal prices in an editable list view, loading every
 * price when it is built. Each row keeps its Rohstoffpreis in Tag. Adding and editing go through
 * an input dialog and save only on OK, and deleting asks for confirmation first. Escape closes the
 * window.
 */
using System;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using Fenvito.Base;
using Fenvito.Globalization;

namespace Stammdaten.Rohstoffpreise {
    public class RohstoffpreiseForm : FenvitoBaseWindow {
        private System.Windows.Forms.ColumnHeader chPreisVom;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chPreis;
        private System.Windows.Forms.ColumnHeader chPreisPro;
        private WindowsControlLibrary.EditableListView lvRohstoffe;

        private System.ComponentModel.IContainer components = null;

        public RohstoffpreiseForm()
            : base(HandBuchTyp.WinSTL_RohstoffpreiseVerwalten) {
            InitializeComponent();
            ListeLaden();
        }

        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        ///<summary>
        /// Designer Methode
        ///</summary>
        private void InitializeComponent() {
            this.lvRohstoffe = new WindowsControlLibrary.EditableListView();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chPreis = new System.Windows.Forms.ColumnHeader();
            this.chPreisVom = new System.Windows.Forms.ColumnHeader();
            this.chPreisPro = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lvRohstoffe
            // 
            this.lvRohstoffe.AllowColumnReorder = true;
            this.lvRohstoffe.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right;
            this.lvRohstoffe.BackColor = System.Drawing.SystemColors.Window;
            this.lvRohstoffe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                          this.chBezeichnung,
                                                                                          this.chPreis,
                                                                                          this.chPreisPro,
                                                                                          this.chPreisVom});
            this.lvRohstoffe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvRohstoffe.FullRowSelect = true;
            this.lvRohstoffe.GridLines = true;
            this.lvRohstoffe.HideSelection = false;
            this.lvRohstoffe.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.BearbeiteListViewItem;
            this.lvRohstoffe.Location = new System.Drawing.Point(0, 8);
            this.lvRohstoffe.Name = "lvRohstoffe";
            this.lvRohstoffe.Protected = false;
            this.lvRohstoffe.Scrolled = false;
            this.lvRohstoffe.Size = new System.Drawing.Size(512, 312);
            this.lvRohstoffe.TabIndex = 1;
            this.lvRohstoffe.View = System.Windows.Forms.View.Details;
            this.lvRohstoffe.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvRohstoffe_ItemLöschen);
            this.lvRohstoffe.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvRohstoffe_ItemBearbeiten);
            this.lvRohstoffe.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvRohstoffe_ItemHinzufügen);
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 251;
            // 
            // chPreis
            // 
            this.chPreis.Text = "Wert / €  ";
            this.chPreis.Width = 78;
            // 
            // chPreisVom
            // 
            this.chPreisVom.Text = "Preis vom";
            this.chPreisVom.Width = 92;
            // 
            // chPreisPro
            // 
            this.chPreisPro.Text = "je Kilogramm";
            this.chPreisPro.Width = 87;
            // 
            // RohstoffpreiseForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(514, 327);
            this.Controls.Add(this.lvRohstoffe);
            this.Name = "RohstoffpreiseForm";
            this.Text = "Rohstoffpreise / Edelmetallpreise";
            this.ResumeLayout(false);
        }

        #region Events

        #region ListeLaden

        /// <summary>
        /// Empties the list and rebuilds it from every price GetAll returns.
        /// </summary>
        private void ListeLaden() {
               lvRohstoffe.Empty();
                foreach (Rohstoffpreis rs in Rohstoffpreis.GetAll()) {
                    CreateItem(rs);
                }
        }

        #endregion

        #region ListViewItem
        /// <summary>
        /// Sub-items are looked up by each column's Index, which is its position in Columns.
        /// Dragging columns (AllowColumnReorder) changes only the display order, so the lookup
        /// stays valid. Wert and ProKilogramm use "n2", so 1234.5 shows as 1.234,50 under a German
        /// culture.
        /// </summary>
        private void UpdateItem(ListViewItem lvi, Rohstoffpreis preis) {
            lvi.SubItems[chBezeichnung.Index].Text = preis.Bezeichnung;
            lvi.SubItems[chPreis.Index].Text = preis.Wert.ToString("n2");
            lvi.SubItems[chPreisPro.Index].Text = preis.ProKilogramm.ToString("n2");
            lvi.SubItems[chPreisVom.Index].Text = (preis.LetzteÄnderung == null) ?
                               "<Kein Datum>" :
                                preis.LetzteÄnderung.Date.ToShortDateString();
        }

        private void CreateItem(Rohstoffpreis preis) {
            // Sized to the column count so that every sub-item UpdateItem indexes already exists.
            ListViewItem lvi = new ListViewItem(new string[lvRohstoffe.Columns.Count]);
            lvi.Tag = preis;
            UpdateItem(lvi, preis);
            lvRohstoffe.Items.Add(lvi);
        }

        #endregion

        #region ListViewEvents
        /// <summary>
        /// The dialog edits the row's own object, which is saved and redrawn only when the dialog
        /// returns OK.
        /// </summary>
        private void lvRohstoffe_ItemBearbeiten(object sender, ListViewEditEventArgs e) {
            Rohstoffpreis preis = (Rohstoffpreis)e.Item.Tag;

            RohstoffpreiseEingabeDlg dlg = new RohstoffpreiseEingabeDlg(preis);
            if (dlg.ShowDialog() == DialogResult.OK) {
                preis.Save();
                UpdateItem(e.Item, preis);
            }
        }

        /// <summary>
        /// A new price is saved and added as a row only when the dialog returns OK.
        /// </summary>
        private void lvRohstoffe_ItemHinzufügen(object sender, WindowsControlLibrary.ListViewEditEventArgs e) {
            Rohstoffpreis preis = new Rohstoffpreis();
            RohstoffpreiseEingabeDlg dlg = new RohstoffpreiseEingabeDlg( preis );
            if( dlg.ShowDialog() == DialogResult.OK ) {
                preis.Save();
                CreateItem(preis);
            }
        }

        /// <summary>
        /// After confirmation the price is deleted from storage and then from the list. If Delete
        /// throws an ApplicationException, the error is reported and the row stays, because
        /// DeleteItem is never reached.
        /// </summary>
        private void lvRohstoffe_ItemLöschen(object sender, ListViewEditEventArgs e) {
            Rohstoffpreis preis = (Rohstoffpreis)e.Item.Tag;

            if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diesen Rohstoffpreis wirklichen löschen wollen?"),
                Sprachtools.Translate("Löschen"),
                MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) {
                try {
                    preis.Delete();
                    lvRohstoffe.DeleteItem(preis);
                }
                catch (ApplicationException ex) {
                    FenvitoEvents.Notification(ex);
                }
            }
        }

        #endregion

        #region KeyPress

        protected override void OnKeyPress(KeyPressEventArgs e) {
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Escape closes the window before base handling sees it; returning true marks the key as
        /// handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            if (keyData == Keys.Escape ) {
                this.Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
        #endregion

    }
}
