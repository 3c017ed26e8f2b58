/*
 * Pairs the EDIFACT messages of one profile with documents found by a search panel. The
 * constructor fills the message list and header fields from its arguments, runs a first search and
 * clones the list into lvTemp as the snapshot that Verwerfen copies back. Selecting a message
 * reads its info through EdifactParser, may narrow the search to a document type and searches
 * again. The > button writes links from the selected documents into consecutive messages via
 * Übertragen, and < clears a link or removes the row via ZuordnungAufheben. Both recalculate the
 * message and group counts, and LvNachrichten hands the result back to the caller as clones.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Benutzerverwaltung;
using EDIFACT.Controls;
using BelegeModul;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using Fenvito.Globalization;
using CallaTia;

namespace EDIFACT.Dialoge
{
    /// <summary>
    /// Dialog linking the messages of one profile to documents found by the search panel; Verwerfen
    /// restores the message list as it stood when the dialog was constructed.
    /// </summary>
    public class BelegZuordnungDialog : WindowsControlLibrary.FenvitoBaseForm
    {
        private System.Windows.Forms.ColumnHeader colGruppe;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        /// <summary>
        /// Left pane; the rows selected in its BelegeListView are what Übertragen links to
        /// messages.
        /// </summary>
        private EDIFACT.Controls.BelegeSuchPanel belegeSuchPanel1;
        private System.Windows.Forms.ColumnHeader colProfil;
        private System.Windows.Forms.ColumnHeader colVersion;
        private System.Windows.Forms.ColumnHeader colNachrichtentyp;
        private System.Windows.Forms.ColumnHeader colNr;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.FenvitoTextBox fenvitoTextBox1;
        private WindowsControlLibrary.FenvitoLabel label3;
        private WindowsControlLibrary.FenvitoLabel label2;
        private WindowsControlLibrary.FenvitoLabel label1;
        private System.Windows.Forms.GroupBox groupRahmenProfil;
        private WindowsControlLibrary.FenvitoTabControl tabControlNachrichten;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private WindowsControlLibrary.FenvitoLabel label4;
        private WindowsControlLibrary.FenvitoLabel label5;
        private WindowsControlLibrary.FenvitoLabel label6;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        /// <summary>
        /// Right pane and the dialog's working data: each row's Tag is the message key, and the
        /// Zuordnung column holds the link text or is empty.
        /// </summary>
        private WindowsControlLibrary.FenvitoListView lvNachrichten;
        private System.Windows.Forms.ColumnHeader colZuordnung;
        private WindowsControlLibrary.FenvitoTextBox tbNachrichtenZahl;
        private WindowsControlLibrary.FenvitoTextBox tbProfilNr;
        private WindowsControlLibrary.FenvitoTextBox tbProfilName;
        private WindowsControlLibrary.FenvitoButton buÜbertragen;
        private WindowsControlLibrary.FenvitoButton buRückÜbertragen;
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.FenvitoTextBox tbGruppenAnzahl;
        private WindowsControlLibrary.FenvitoLabel label7;
        /// <summary>
        /// Never placed on the form; it only holds cloned rows for Verwerfen and is created here so
        /// it already exists when the constructor fills it.
        /// </summary>
        private FenvitoListView lvTemp = new FenvitoListView();
        private System.Windows.Forms.ColumnHeader colPosition;

        /// <summary>
        /// Returns clones, so a caller can keep the items after the dialog is disposed without
        /// sharing them with the list view.
        /// </summary>
        public ListViewItem[] LvNachrichten
        {
            get
            {
                // Sized from the current count, so an empty list gives an empty array, not null.
                var neueNachrichten = new ListViewItem[lvNachrichten.Items.Count];
                int i = 0;
                foreach (ListViewItem lvi in lvNachrichten.Items)
                {
                    neueNachrichten[i] = (ListViewItem)lvi.Clone();
                    i++;
                }
                return neueNachrichten;
            }
        }

		public BelegZuordnungDialog(User user, ListViewItem[] lvItems, string profilID, string profilName, string nachrichtenZahl) : base(user, LizenzTyp.Professional, "43")
		{

			//
			// Für die Unterstützung des Windows Form-Designer ist dieser
			// Aufruf erforderlich.
			//
            InitializeComponent();
            // Must follow InitializeComponent, because the panel and tab control are null until it
            // has run.
            InitFenvitoBaseClass(belegeSuchPanel1, tabControlNachrichten, true);
            // Several documents can be selected at once, and Übertragen links each of them to its
            // own message row.
            belegeSuchPanel1.ActiveListView.MultiSelect = true;
            // Set before the first search below is started.
            belegeSuchPanel1.User = user;
            // Clears any designer rows, so the list holds exactly the passed items.
            lvNachrichten.Items.Clear();
            // The passed items are added as they are, not cloned, so the caller's array items now
            // belong to this list view.
            lvNachrichten.Items.AddRange(lvItems);
            tbProfilName.Text = profilName;
            tbProfilNr.Text = profilID;
            tbNachrichtenZahl.Text = nachrichtenZahl;
            // The search panel is filled before the snapshot is taken, so its results are
            // available as soon as the dialog opens.
            belegeSuchPanel1.SucheBeginnen();
            // Snapshot for Verwerfen; it has to be taken after the items are loaded, otherwise
            // discarding would leave an empty list.
            TemporäresLvFüllen();
            // A freshly loaded list normally has no focused row, so both arrows usually start
            // disabled.
            this.UpdateButtons();

		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        #region Datensatz
        /// <summary>
        /// Null because the dialog edits no record of its own, only the message list.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get
            {
                return null; 
            }
        }

        /// <summary>
        /// Both arrows depend only on a focused message; whether a document is selected is checked
        /// later, in the click handler.
        /// </summary>
        protected override void UpdateButtons()
        {
            // Both are reset first, so losing the focus also disables them.
            buRückÜbertragen.Enabled = false;
            buÜbertragen.Enabled = false;
            if (this.lvNachrichten.FocusedItem != null)
            {
                buÜbertragen.Enabled = true;
                buRückÜbertragen.Enabled = true;
            }
        }

        #endregion
      
        /// <summary>
        /// Rebuilds from clones of the snapshot, so discarding twice still gives the original
        /// state.
        /// </summary>
        protected override void Verwerfen()
        {
            // Rows added or removed since construction go away too, because the whole list is
            // rebuilt from the snapshot.
            this.lvNachrichten.Items.Clear();
            foreach (ListViewItem lvi in lvTemp.Items)
            {
                this.lvNachrichten.Items.Add((ListViewItem)lvi.Clone());
            }
        }

        #region member

        /// <summary>
        /// Lays out the search panel on the left (x 0, width 368) and the tab control on the right
        /// (x 368, width 456), and wires the list's SelectedIndexChanged and the two arrow buttons'
        /// Click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.colGruppe = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.belegeSuchPanel1 = new EDIFACT.Controls.BelegeSuchPanel();
            this.colProfil = new System.Windows.Forms.ColumnHeader();
            this.colVersion = new System.Windows.Forms.ColumnHeader();
            this.colNachrichtentyp = new System.Windows.Forms.ColumnHeader();
            this.colNr = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.fenvitoTextBox1 = new WindowsControlLibrary.FenvitoTextBox();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.groupRahmenProfil = new System.Windows.Forms.GroupBox();
            this.tabControlNachrichten = new WindowsControlLibrary.FenvitoTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lvNachrichten = new WindowsControlLibrary.FenvitoListView();
            this.colPosition = new System.Windows.Forms.ColumnHeader();
            this.colZuordnung = new System.Windows.Forms.ColumnHeader();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tbGruppenAnzahl = new WindowsControlLibrary.FenvitoTextBox();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.tbNachrichtenZahl = new WindowsControlLibrary.FenvitoTextBox();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.tbProfilNr = new WindowsControlLibrary.FenvitoTextBox();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.tbProfilName = new WindowsControlLibrary.FenvitoTextBox();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.buÜbertragen = new WindowsControlLibrary.FenvitoButton();
            this.buRückÜbertragen = new WindowsControlLibrary.FenvitoButton();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.tabControlNachrichten.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(824, 44);
            this.toolBar.Visible = false;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.buAbbrechen.Location = new System.Drawing.Point(248, 472);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(96, 23);
            // 
            // buOK
            // 
            this.buOK.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.buOK.Location = new System.Drawing.Point(208, 472);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(56, 23);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(328, 472);
            this.buErweitern.Name = "buErweitern";
            // 
            // colGruppe
            // 
            this.colGruppe.Text = "Gruppe";
            this.colGruppe.Width = 166;
            // 
            // belegeSuchPanel1
            // 
            this.belegeSuchPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.belegeSuchPanel1.Location = new System.Drawing.Point(0, 0);
            this.belegeSuchPanel1.Name = "belegeSuchPanel1";
            this.belegeSuchPanel1.ProtectedSperre = true;
            this.belegeSuchPanel1.Size = new System.Drawing.Size(368, 464);
            this.belegeSuchPanel1.TabIndex = 1;
            // 
            // colProfil
            // 
            this.colProfil.Text = "Profil";
            this.colProfil.Width = 115;
            // 
            // colVersion
            // 
            this.colVersion.Text = "Version";
            this.colVersion.Width = 55;
            // 
            // colNachrichtentyp
            // 
            this.colNachrichtentyp.Text = "Typ";
            // 
            // colNr
            // 
            this.colNr.Text = "Nr";
            this.colNr.Width = 30;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(48, 128);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(280, 304);
            this.groupBox1.TabIndex = 56;
            this.groupBox1.TabStop = false;
            // 
            // fenvitoTextBox1
            // 
            this.fenvitoTextBox1.BackColor = System.Drawing.Color.Beige;
            this.fenvitoTextBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fenvitoTextBox1.Location = new System.Drawing.Point(104, 88);
            this.fenvitoTextBox1.Name = "fenvitoTextBox1";
            this.fenvitoTextBox1.Protected = true;
            this.fenvitoTextBox1.ReadOnly = true;
            this.fenvitoTextBox1.Size = new System.Drawing.Size(48, 20);
            this.fenvitoTextBox1.TabIndex = 12;
            this.fenvitoTextBox1.TabStop = false;
            this.fenvitoTextBox1.Text = "";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 32);
            this.label3.TabIndex = 13;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 23);
            this.label2.TabIndex = 11;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 23);
            this.label1.TabIndex = 9;
            // 
            // groupRahmenProfil
            // 
            this.groupRahmenProfil.Location = new System.Drawing.Point(0, 0);
            this.groupRahmenProfil.Name = "groupRahmenProfil";
            this.groupRahmenProfil.Size = new System.Drawing.Size(328, 128);
            this.groupRahmenProfil.TabIndex = 55;
            this.groupRahmenProfil.TabStop = false;
            // 
            // tabControlNachrichten
            // 
            this.tabControlNachrichten.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left)));
            this.tabControlNachrichten.Controls.Add(this.tabPage1);
            this.tabControlNachrichten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tabControlNachrichten.ItemSize = new System.Drawing.Size(67, 20);
            this.tabControlNachrichten.Location = new System.Drawing.Point(368, 0);
            this.tabControlNachrichten.Name = "tabControlNachrichten";
            this.tabControlNachrichten.SelectedIndex = 0;
            this.tabControlNachrichten.Size = new System.Drawing.Size(456, 504);
            this.tabControlNachrichten.TabIndex = 56;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.buÜbertragen);
            this.tabPage1.Controls.Add(this.buRückÜbertragen);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(448, 476);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Allgemein";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.lvNachrichten);
            this.groupBox2.Location = new System.Drawing.Point(48, 128);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(400, 344);
            this.groupBox2.TabIndex = 56;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Nachrichten";
            // 
            // lvNachrichten
            // 
            this.lvNachrichten.AllowColumnReorder = true;
            this.lvNachrichten.BackColor = System.Drawing.SystemColors.Window;
            this.lvNachrichten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                             this.colPosition,
                                                                                             this.colNr,
                                                                                             this.colNachrichtentyp,
                                                                                             this.colVersion,
                                                                                             this.colProfil,
                                                                                             this.colZuordnung});
            this.lvNachrichten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvNachrichten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvNachrichten.FullRowSelect = true;
            this.lvNachrichten.GridLines = true;
            this.lvNachrichten.HideSelection = false;
            this.lvNachrichten.Location = new System.Drawing.Point(3, 17);
            this.lvNachrichten.Name = "lvNachrichten";
            this.lvNachrichten.Protected = false;
            this.lvNachrichten.Size = new System.Drawing.Size(394, 324);
            this.lvNachrichten.TabIndex = 51;
            this.lvNachrichten.View = System.Windows.Forms.View.Details;
            this.lvNachrichten.SelectedIndexChanged += new System.EventHandler(this.lvNachrichten_SelectedIndexChanged);
            // 
            // colPosition
            // 
            this.colPosition.Text = "Pos";
            this.colPosition.Width = 35;
            // 
            // colZuordnung
            // 
            this.colZuordnung.Text = "Zuordnung";
            this.colZuordnung.Width = 95;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tbGruppenAnzahl);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.tbNachrichtenZahl);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.tbProfilNr);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.tbProfilName);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(448, 128);
            this.groupBox3.TabIndex = 55;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Rahmen-Profil";
            // 
            // tbGruppenAnzahl
            // 
            this.tbGruppenAnzahl.BackColor = System.Drawing.Color.Beige;
            this.tbGruppenAnzahl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbGruppenAnzahl.Location = new System.Drawing.Point(272, 88);
            this.tbGruppenAnzahl.Name = "tbGruppenAnzahl";
            this.tbGruppenAnzahl.Protected = true;
            this.tbGruppenAnzahl.ReadOnly = true;
            this.tbGruppenAnzahl.Size = new System.Drawing.Size(48, 21);
            this.tbGruppenAnzahl.TabIndex = 14;
            this.tbGruppenAnzahl.TabStop = false;
            this.tbGruppenAnzahl.Text = "";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(200, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 32);
            this.label7.TabIndex = 15;
            this.label7.Text = "Gruppen-Anzahl";
            // 
            // tbNachrichtenZahl
            // 
            this.tbNachrichtenZahl.BackColor = System.Drawing.Color.Beige;
            this.tbNachrichtenZahl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNachrichtenZahl.Location = new System.Drawing.Point(104, 88);
            this.tbNachrichtenZahl.Name = "tbNachrichtenZahl";
            this.tbNachrichtenZahl.Protected = true;
            this.tbNachrichtenZahl.ReadOnly = true;
            this.tbNachrichtenZahl.Size = new System.Drawing.Size(48, 21);
            this.tbNachrichtenZahl.TabIndex = 12;
            this.tbNachrichtenZahl.TabStop = false;
            this.tbNachrichtenZahl.Text = "";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 32);
            this.label4.TabIndex = 13;
            this.label4.Text = "Nachrichten-Anzahl";
            // 
            // tbProfilNr
            // 
            this.tbProfilNr.BackColor = System.Drawing.Color.Beige;
            this.tbProfilNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbProfilNr.Location = new System.Drawing.Point(104, 24);
            this.tbProfilNr.Name = "tbProfilNr";
            this.tbProfilNr.Protected = true;
            this.tbProfilNr.ReadOnly = true;
            this.tbProfilNr.Size = new System.Drawing.Size(48, 21);
            this.tbProfilNr.TabIndex = 8;
            this.tbProfilNr.TabStop = false;
            this.tbProfilNr.Text = "";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 23);
            this.label5.TabIndex = 11;
            this.label5.Text = "Name";
            // 
            // tbProfilName
            // 
            this.tbProfilName.BackColor = System.Drawing.Color.Beige;
            this.tbProfilName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbProfilName.Location = new System.Drawing.Point(104, 56);
            this.tbProfilName.Name = "tbProfilName";
            this.tbProfilName.Protected = true;
            this.tbProfilName.ReadOnly = true;
            this.tbProfilName.Size = new System.Drawing.Size(216, 21);
            this.tbProfilName.TabIndex = 10;
            this.tbProfilName.TabStop = false;
            this.tbProfilName.Text = "";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(40, 23);
            this.label6.TabIndex = 9;
            this.label6.Text = "Nr";
            // 
            // buÜbertragen
            // 
            this.buÜbertragen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.buÜbertragen.Location = new System.Drawing.Point(8, 192);
            this.buÜbertragen.Name = "buÜbertragen";
            this.buÜbertragen.Size = new System.Drawing.Size(32, 24);
            this.buÜbertragen.TabIndex = 51;
            this.buÜbertragen.Text = ">";
            this.toolTip.SetToolTip(this.buÜbertragen, "Leertaste drücken, um den Button zu aktivieren");
            this.buÜbertragen.Click += new System.EventHandler(this.buÜbertragen_Click);
            // 
            // buRückÜbertragen
            // 
            this.buRückÜbertragen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.buRückÜbertragen.Location = new System.Drawing.Point(8, 224);
            this.buRückÜbertragen.Name = "buRückÜbertragen";
            this.buRückÜbertragen.Size = new System.Drawing.Size(32, 24);
            this.buRückÜbertragen.TabIndex = 52;
            this.buRückÜbertragen.Text = "<";
            this.toolTip.SetToolTip(this.buRückÜbertragen, "Leertaste drücken, um den Button zu aktivieren");
            this.buRückÜbertragen.Click += new System.EventHandler(this.buRückÜbertragen_Click);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Nr";
            this.columnHeader2.Width = 30;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Typ";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Version";
            this.columnHeader4.Width = 55;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Profil";
            this.columnHeader5.Width = 115;
            // 
            // BelegZuordnungDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(824, 501);
            this.Controls.Add(this.belegeSuchPanel1);
            this.Controls.Add(this.tabControlNachrichten);
            this.Name = "BelegZuordnungDialog";
            this.Text = "Beleg-Zuordnung";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.tabControlNachrichten, 0);
            this.Controls.SetChildIndex(this.belegeSuchPanel1, 0);
            this.tabControlNachrichten.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Ereignisse

        private void buÜbertragen_Click(object sender, System.EventArgs e)
        {
            // SelectedItems[0] throws when nothing is selected rather than yielding null, so the
            // focused message must also be selected.
            if (this.belegeSuchPanel1.BelegeListView.FocusedItem != null && lvNachrichten.SelectedItems.Count > 0)
            {
                // Übertragen may add rows, so the counts are refreshed after it.
                Übertragen();
                UpdateNachrichtenAnzahl();
           }
        }

        /// <summary>
        /// Runs on every selection change, including those Übertragen makes itself, and then reruns
        /// the document search.
        /// </summary>
        private void lvNachrichten_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lvNachrichten.FocusedItem != null)
            {
                // The focused message's Tag is its key; field 4, when not empty, names a BelegTyp
                // and narrows the document search to that type.
                string[] belegDaten = EdifactParser.GetNachrichtenInfo(dbConn, lvNachrichten.FocusedItem.Tag.ToString());
                if (belegDaten[4].Length > 0)
                {
                    // The parse ignores case, and a name that is not a BelegTyp throws.
                    BelegTyp belegTyp = (BelegTyp)Enum.Parse(typeof(BelegTyp), belegDaten[4], true);
                    belegeSuchPanel1.SetBelegTyp(belegTyp);
                }
                // The search runs whether or not a type was found for this message.
                belegeSuchPanel1.SucheBeginnen();
            }
            this.UpdateButtons();
        }

        /// <summary>
        /// Removing or unlinking can clear the focus, so the buttons are refreshed before the
        /// counts.
        /// </summary>
        private void buRückÜbertragen_Click(object sender, System.EventArgs e)
        {
            ZuordnungAufheben();
            UpdateButtons();
            UpdateNachrichtenAnzahl();
        }
        #endregion

        #region Elementer Code
        private void TemporäresLvFüllen()
        {
            // Calling it again replaces the snapshot instead of adding to it.
            lvTemp.Items.Clear();
            foreach (ListViewItem lvi in lvNachrichten.Items)
            {
                // Clones are stored, so later edits to the visible rows leave the snapshot
                // unchanged.
                lvTemp.Items.Add((ListViewItem)lvi.Clone());
            }
        }

        /// <summary>
        /// Links every document selected on the left to consecutive messages, starting at the first
        /// selected message. The first document overwrites that message's link; later ones
        /// overwrite following rows of the same profile or add copies. Past the end of the list,
        /// copies of the start row are appended.
        /// </summary>
        private void Übertragen()
        {
            // Rows of this profile are overwritten in place; a row of any other profile causes a
            // copy to be inserted before it.
            string profilID = lvNachrichten.FocusedItem.SubItems[colProfil.Index].Text;

            // The start row is the first selected row, which need not be the focused one whose
            // profile was read above.
            int index = this.lvNachrichten.SelectedIndices[0];
            // The documents selected now: a message row selected below searches the documents anew.
            int[] belegIndizes = new int[belegeSuchPanel1.BelegeListView.SelectedIndices.Count];
            belegeSuchPanel1.BelegeListView.SelectedIndices.CopyTo(belegIndizes, 0);
            lvNachrichten.Focus();
            for (int i = 0; i < belegIndizes.Length; i++)
            {
                int index2 = belegIndizes[i];
                // Each assignment can raise SelectedIndexChanged and restart the search, which is
                // why the document indices were copied before the loop.
                lvNachrichten.Items[index].Selected = true;
                // The selected indices refer to the virtual list, so the row is read through
                // Items2 rather than Items.
                ListViewItem lviBeleg = ((FenvitoVirtualListView)belegeSuchPanel1.BelegeListView).Items2[index2];
                if (i == 0)
                {
                    // Link text is "beleg", followed by the document's first column, followed by
                    // its Tag.
                    lvNachrichten.Items[index].SubItems[colZuordnung.Index].Text = "beleg" + lviBeleg.SubItems[0].Text + lviBeleg.Tag.ToString();
                }
                else if (index+i-1 != lvNachrichten.Items.Count-1)
                {
                    int index3 = index + i;
                    lvNachrichten.Items[index3].Selected = true;
                    if (!lvNachrichten.Items[index3].SubItems[colProfil.Index].Text.Equals(profilID))
                    {
                        // The copy takes all columns of the start row, including profile and type;
                        // only the link is replaced, and Nr is fixed by the renumbering loop.
                        ListViewItem lvi = (ListViewItem)lvNachrichten.Items[index].Clone();
                        lvi.SubItems[colZuordnung.Index].Text = "beleg" + lviBeleg.SubItems[0].Text + lviBeleg.Tag.ToString();
                        // Inserting shifts the other-profile row down by one, so the next pass
                        // meets it again and inserts another copy before it.
                        lvNachrichten.Items.Insert(index3, lvi);
                    }
                    else
                    {
                        lvNachrichten.Items[index3].SubItems[colZuordnung.Index].Text = "beleg" + lviBeleg.SubItems[0].Text + lviBeleg.Tag.ToString();
                    }
                }
                else
                {
                    // Appending extends Count, so any further documents are also appended after
                    // this row.
                    ListViewItem lvi2 = (ListViewItem)lvNachrichten.Items[index].Clone();
                    lvi2.SubItems[colZuordnung.Index].Text = "beleg" + lviBeleg.SubItems[0].Text + lviBeleg.Tag.ToString();
                    lvNachrichten.Items.Add(lvi2);
                }
            }

            // Renumbers every row from 0 after inserts and appends, so Nr always matches the row
            // position.
            for (int i = 0; i < lvNachrichten.Items.Count; i++)
            {
                lvNachrichten.Items[i].SubItems[colNr.Index].Text = i.ToString();
            }
        }

        /// <summary>
        /// Counts changes of type between neighbouring rows. For example, types A, A, B, A give 2,
        /// and a list with only one type gives 0.
        /// </summary>
        private void UpdateNachrichtenAnzahl()
        {
            // Replaces the count that was passed to the constructor with the number of rows now in
            // the list.
            tbNachrichtenZahl.Text = lvNachrichten.Items.Count.ToString();
            int zahlGruppen = 0;
            if (lvNachrichten.Items.Count > 0)
            {
                for (int i = 1; i < lvNachrichten.Items.Count; i++)
                {
                    // Types are compared as exact, case-sensitive strings from the Typ column.
                    if (lvNachrichten.Items[i].SubItems[colNachrichtentyp.Index].Text != lvNachrichten.Items[i-1].SubItems[colNachrichtentyp.Index].Text)
                    {
                        zahlGruppen++;
                    }
                }
            }
            tbGruppenAnzahl.Text = zahlGruppen.ToString();
        }

        private bool BelegGewählt()
        {
            // Checks only for a focused document row, not for a selected one.
            if (this.belegeSuchPanel1.BelegeListView.FocusedItem != null)
                return true;

            return false;
        }

        /// <summary>
        /// An empty link text means the message has no document.
        /// </summary>
        private bool ZuordnungVorhanden()
        {
            // FocusedItem must not be null; the < button is enabled only while a message is
            // focused, so the click path satisfies this.
            if (this.lvNachrichten.FocusedItem.SubItems[colZuordnung.Index].Text.Equals(""))
                return false;
            return true;
        }

        /// <summary>
        /// Clicking once clears the link; clicking again on a message without a link removes the
        /// row.
        /// </summary>
        private void ZuordnungAufheben()
        {
            // After Remove the rows below move up but keep their old Nr values; only Übertragen
            // renumbers them.
            if (ZuordnungVorhanden())
                lvNachrichten.FocusedItem.SubItems[colZuordnung.Index].Text = Sprachtools.Translate("");
            else
                lvNachrichten.FocusedItem.Remove();
        }
        #endregion
    }
}
