/*
 * Record form for places: a search panel lists places on the left, and a tab page on the right
 * shows the current place's name, PLZ, Vorwahl, Staat and Land. The base form drives loading,
 * creating, listing and saving through the overridden hooks, and the current record is always the
 * base's Datensatz cast to Ort. Choosing a Staat reloads the Land combo box with only the
 * Bundesland entries for that Staat.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using WindowsControlLibrary.Base;
using WindowsControlLibrary;
using Fenvito.Base;
using Fenvito.Globalization;

namespace Stammdaten.Orte {
    public class OrteFormular : FenvitoFormular {
        #region Control
        private WindowsControlLibrary.FenvitoTextBox tbVorwahl;
        private WindowsControlLibrary.FenvitoTextBox tbPLZ;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoLabel label4;
        private WindowsControlLibrary.FenvitoLabel label5;
        private WindowsControlLibrary.FenvitoTextBox tbOrt;
        private WindowsControlLibrary.FenvitoLabel label3;
        private WindowsControlLibrary.FenvitoLabel label2;
        private WindowsControlLibrary.FenvitoTabControl tcOrt;
        private WindowsControlLibrary.EditableComboBox cbLand;
        private WindowsControlLibrary.EditableComboBox cbStaat;
        private OrteSuchPanel ucSuchPanel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TabPage tabOrt;
        private System.ComponentModel.Container components = null;
        #endregion
        
        public OrteFormular()
            : base(CallaTia.LizenzTyp.Test, "00") {
            InitializeComponent();
            // Must run after InitializeComponent, because it is handed the panel and tab control
            // that InitializeComponent creates.
            InitFenvitoBaseClass(ucSuchPanel, tcOrt, false);
            ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ActiveListView_SelectedIndexChanged);
            // Activating a list item opens the record for editing through Bearbeiten.
            ucSuchPanel.ActiveListView.ItemActivate += new EventHandler(ActiveListView_ItemActivate);
            cbStaat.SetContent("Staaten", dbConn, "Land", "Landid", "aLandname");
            // Until a Staat is chosen, the Land list is filtered to Landid=0.
            cbLand.SetContent("Land", dbConn, "Bundesland", "Bundid", "aBundname", "where Landid=0");

            //Die Funktion die ausgrüft wird wenn man auf den Tab Ort klickt
            TabLoader.Add(tabOrt, new MethodInvoker(TabAllgemeinLaden));
        }

        /// <summary>
        /// Copies the current record into the controls; it is registered in TabLoader for tabOrt,
        /// so it runs when that tab is loaded.
        /// </summary>
        private void TabAllgemeinLaden() {
                tbOrt.Text = ort.Ortsname;
                tbPLZ.Text = ort.PLZ;
                tbVorwahl.Text = ort.Vorwahl;
                cbStaat.SetSelectedValueDBKey(ort.LandID);
                cbLand.SetSelectedValueDBKey(ort.BundeslandID);
        } 

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        ///<summary>
        /// Designer Methode
        ///</summary>
        private void InitializeComponent() {
            this.tcOrt = new WindowsControlLibrary.FenvitoTabControl();
            this.tabOrt = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbVorwahl = new WindowsControlLibrary.FenvitoTextBox();
            this.tbPLZ = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.tbOrt = new WindowsControlLibrary.FenvitoTextBox();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.cbLand = new WindowsControlLibrary.EditableComboBox();
            this.cbStaat = new WindowsControlLibrary.EditableComboBox();
            this.ucSuchPanel = new OrteSuchPanel();
            this.tcOrt.SuspendLayout();
            this.tabOrt.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(792, 44);
            this.toolBar.TabIndex = 0;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Name = "buAbbrechen";
            // 
            // buOK
            // 
            this.buOK.Name = "buOK";
            // 
            // buErweitern
            // 
            this.buErweitern.Name = "buErweitern";
            // 
            // tcOrt
            // 
            this.tcOrt.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Right;
            this.tcOrt.ControlGuid = new System.Guid("e56decc4-025a-4240-8142-1fbb4c5a3c87");
            this.tcOrt.Controls.Add(this.tabOrt);
            this.tcOrt.Location = new System.Drawing.Point(400, 56);
            this.tcOrt.Name = "tcOrt";
            this.tcOrt.SelectedIndex = 0;
            this.tcOrt.Size = new System.Drawing.Size(392, 352);
            this.tcOrt.TabIndex = 1;
            // 
            // tabOrt
            // 
            this.tabOrt.Controls.Add(this.groupBox1);
            this.tabOrt.Location = new System.Drawing.Point(4, 24);
            this.tabOrt.Name = "tabOrt";
            this.tabOrt.Size = new System.Drawing.Size(384, 324);
            this.tabOrt.TabIndex = 0;
            this.tabOrt.Text = "Ort";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbVorwahl);
            this.groupBox1.Controls.Add(this.tbPLZ);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.tbOrt);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cbLand);
            this.groupBox1.Controls.Add(this.cbStaat);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(384, 324);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            // 
            // tbVorwahl
            // 
            this.tbVorwahl.BackColor = System.Drawing.Color.Beige;
            this.tbVorwahl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVorwahl.Location = new System.Drawing.Point(88, 192);
            this.tbVorwahl.Name = "tbVorwahl";
            this.tbVorwahl.Protected = true;
            this.tbVorwahl.ReadOnly = true;
            this.tbVorwahl.Size = new System.Drawing.Size(80, 21);
            this.tbVorwahl.TabIndex = 9;
            this.tbVorwahl.TabStop = false;
            this.tbVorwahl.Text = "";
            // 
            // tbPLZ
            // 
            this.tbPLZ.BackColor = System.Drawing.Color.Beige;
            this.tbPLZ.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPLZ.Location = new System.Drawing.Point(88, 152);
            this.tbPLZ.Name = "tbPLZ";
            this.tbPLZ.Protected = true;
            this.tbPLZ.ReadOnly = true;
            this.tbPLZ.Size = new System.Drawing.Size(80, 21);
            this.tbPLZ.TabIndex = 8;
            this.tbPLZ.TabStop = false;
            this.tbPLZ.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "Ort";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 192);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(50, 21);
            this.label4.TabIndex = 3;
            this.label4.Text = "Vorwahl";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 152);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(28, 21);
            this.label5.TabIndex = 4;
            this.label5.Text = "PLZ";
            // 
            // tbOrt
            // 
            this.tbOrt.BackColor = System.Drawing.Color.Beige;
            this.tbOrt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbOrt.Location = new System.Drawing.Point(88, 32);
            this.tbOrt.Name = "tbOrt";
            this.tbOrt.Protected = true;
            this.tbOrt.ReadOnly = true;
            this.tbOrt.Size = new System.Drawing.Size(264, 21);
            this.tbOrt.TabIndex = 7;
            this.tbOrt.TabStop = false;
            this.tbOrt.Text = "";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 21);
            this.label3.TabIndex = 2;
            this.label3.Text = "Land";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 21);
            this.label2.TabIndex = 1;
            this.label2.Text = "Staat";
            // 
            // cbLand
            // 
            this.cbLand.AllowEmpty = true;
            this.cbLand.BackColor = System.Drawing.Color.Beige;
            this.cbLand.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbLand.FragenObHinzufügen = false;
            this.cbLand.HinzufügenOhneFrage = false;
            this.cbLand.Location = new System.Drawing.Point(88, 112);
            this.cbLand.Name = "cbLand";
            this.cbLand.Protected = true;
            this.cbLand.Size = new System.Drawing.Size(264, 23);
            this.cbLand.Sorted = true;
            this.cbLand.SortInteger = false;
            this.cbLand.TabIndex = 11;
            this.cbLand.TabStop = false;
            // 
            // cbStaat
            // 
            this.cbStaat.AllowEmpty = true;
            this.cbStaat.BackColor = System.Drawing.Color.Beige;
            this.cbStaat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbStaat.FragenObHinzufügen = false;
            this.cbStaat.HinzufügenOhneFrage = false;
            this.cbStaat.Location = new System.Drawing.Point(88, 72);
            this.cbStaat.Name = "cbStaat";
            this.cbStaat.Protected = true;
            this.cbStaat.Size = new System.Drawing.Size(264, 23);
            this.cbStaat.Sorted = true;
            this.cbStaat.SortInteger = false;
            this.cbStaat.TabIndex = 10;
            this.cbStaat.TabStop = false;
            this.cbStaat.SelectedIndexChanged += new System.EventHandler(this.cbStaat_SelectedIndexChanged);
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right;
            this.ucSuchPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 56);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(392, 352);
            this.ucSuchPanel.TabIndex = 0;
            // 
            // OrteFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(792, 413);
            this.Controls.Add(this.tcOrt);
            this.Controls.Add(this.ucSuchPanel);
            this.Name = "OrteFormular";
            this.Text = "Orte";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.Controls.SetChildIndex(this.tcOrt, 0);
            this.tcOrt.ResumeLayout(false);
            this.tabOrt.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
       
        #region Implementierung abstrakter Methoden
 
        #region Member

        /// <summary>
        /// Not cached: each access casts the base's current Datensatz again.
        /// </summary>
        private Ort ort {
            get { return (Ort)Datensatz; }
        }
        #endregion

        #region Ansicht

        /// <summary>
        /// Refreshes a list row from the current record through the search panel.
        /// </summary>
        protected override void UpdateListViewItem(ListViewItem item) {
            ucSuchPanel.UpdateListView(item, ort);
        }
        #endregion

        #region Reload

        /// <summary>
        /// Called by the base to load an existing record by its ID.
        /// </summary>
        protected override FenvitoLockableDatenklasse DatensatzLaden(int id) {
            return new Ort(id);
        }

        /// <summary>
        /// Called by the base to get a blank record for a new place.
        /// </summary>
        protected override Fenvito.Base.FenvitoLockableDatenklasse DatensatzErstellen() {
            return new Ort();
        }
        #endregion

        #region Members

        protected override void AktionenBeiBearbeiten() {
            tbOrt.Focus();
        }

        protected override void AktionenBeiNeu() {
            tbOrt.Focus();
        }
        /// <summary>
        /// Writes the controls back into the record, storing both the database keys and the display
        /// texts of Staat and Land. A BundeslandID of -1 is stored as 0 instead.
        /// </summary>
        protected override void DatenÜbernehmen() {
            ort.Ortsname = tbOrt.Text;
            ort.Vorwahl = tbVorwahl.Text;
            ort.PLZ = tbPLZ.Text;
            ort.LandID = cbStaat.GetSelectedValueDBKey();
            ort.BundeslandID = cbLand.GetSelectedValueDBKey();
            ort.Staat = cbStaat.Text;
            ort.Bundesland = cbLand.Text;

            if (ort.BundeslandID == -1) { 
                ort.BundeslandID = 0; 
            }
        }

        #endregion

        #endregion

        private void cbStaat_SelectedIndexChanged(object sender, EventArgs e) {
            // An empty Staat text leaves the Land list untouched. Otherwise the list is cleared,
            // the Staat's landid is looked up by name with single quotes doubled (d'Ivoire becomes
            // d''Ivoire), and the list is refilled for that ID. If the lookup returns null, the
            // list stays empty.
            if (cbStaat.Text != "") {
                cbLand.Items.Clear();
                cbLand.Text = Sprachtools.Translate("");
                string land = dbConn.gettext("select landid from land where aLandname='" + cbStaat.Text.Replace("'", "''") + "'", new Parameter[0]);
                if (land != null) {
                    cbLand.SetContent("Land", dbConn, "Bundesland", "Bundid", "aBundname", "where Landid=" + land);
                }
            }

            }

        #region Implementation Interfaces

        void ActiveListView_ItemActivate(object sender, EventArgs e) {
            Bearbeiten();
        }

        #endregion
    }
}
