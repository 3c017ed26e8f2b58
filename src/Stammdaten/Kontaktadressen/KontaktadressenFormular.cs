/*
 * A list-and-detail form for contact addresses built on FenvitoFormular. The search panel lists
 * the records and the tab control shows the current one, which the base class holds in Datensatz.
 * DatensatzLaden or DatensatzErstellen supplies a Kontaktadressen object. The loaders registered
 * in TabLoader copy its values into the controls, and DatenÜbernehmen copies the controls back
 * into the record. After DatenÜbernehmen and after Löschen, the search panel's result count is
 * shown again from the list's current items.
 */
namespace Stammdaten.Kontaktadressen
{
    using Benutzerverwaltung;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Base;
    using Fenvito;
    using Fenvito.Base;
    using CallaTia;

    public class KontaktadressenFormular : FenvitoFormular
    {
        #region Felder

        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.FenvitoLabel label2;
        private WindowsControlLibrary.FenvitoLabel label1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox gbKontakte;
        private WindowsControlLibrary.FenvitoLabel label44;
        private WindowsControlLibrary.FenvitoTextBox tbMobil;
        private WindowsControlLibrary.FenvitoTextBox tbTelefon;
        private WindowsControlLibrary.FenvitoLabel label42;
        private WindowsControlLibrary.FenvitoTextBox tbEmail;

        private WindowsControlLibrary.FenvitoLabel label6;
        private WindowsControlLibrary.FenvitoLabel label3;
        private WindowsControlLibrary.FenvitoLabel label4;
        private WindowsControlLibrary.FenvitoLabel label5;
        private WindowsControlLibrary.FenvitoTextBox tbWeb;
        private System.Windows.Forms.TabPage tabKontakte;
        private System.Windows.Forms.TabPage tabNotizen;

        private WindowsControlLibrary.FenvitoRadioButton raPrivat;
        private WindowsControlLibrary.FenvitoRadioButton raOeffentlich;
        private WindowsControlLibrary.FenvitoTabControl tcKontakt;
        private WindowsControlLibrary.AnschriftsFeld ucKontaktadressenAnschrift;

        private WindowsControlLibrary.PictureHolder Passbild;
        private WindowsControlLibrary.EditableComboBox cobTitel;
        private WindowsControlLibrary.FenvitoTextBox tbFirma;

        private WindowsControlLibrary.FenvitoTextBox tbName;
        private WindowsControlLibrary.FenvitoTextBox tbVorname;
        private WindowsControlLibrary.EditableComboBox cobAnrede;
        private WindowsControlLibrary.FenvitoDatePicker dateGeburtstag;
        private KontaktadressenSuchPanel kontaktadressenSuchPanel1;
        private WindowsControlLibrary.EditableComboBox cobMobilVorw;
        private WindowsControlLibrary.InputHelperCombo tbTelefonVorw;
        private WindowsControlLibrary.FenvitoRichTextBox riNotizen;
        private FenvitoLinkControl Emaillink;
        private FenvitoLinkControl Weblink;
        private FenvitoLabel label7;
        private InputHelperCombo tbFaxVorw;
        private FenvitoLabel label43;
        private FenvitoTextBox tbFax;
        #endregion Felder

        private System.ComponentModel.Container components = null;

        public KontaktadressenFormular() : base(LizenzTyp.Null, "00")
        {
            //
            // Windows Form-Designer Unterstützung
            //
            InitializeComponent();

            // The search panel and the tab control are passed to the base class, which uses them
            // as the list and the detail area.
            this.InitFenvitoBaseClass(this.kontaktadressenSuchPanel1, this.tcKontakt, false);

            this.kontaktadressenSuchPanel1.ActiveListView.SelectedIndexChanged += new System.EventHandler(this.ActiveListView_SelectedIndexChanged);
            // Both list events are attached to ActiveListView as the panel returns it at
            // construction time; activating an item opens that record for editing.
            this.kontaktadressenSuchPanel1.ActiveListView.ItemActivate += new System.EventHandler(this.ActiveListView_ItemActivate);

            // Each combo gets its entries from the database connection. The selection is later set
            // and read through DB keys, not through the display text.
            this.cobAnrede.SetContent("Anrede", dbConn, "Anrede", "AnredeID", "aAnrede");
            this.cobTitel.SetContent("Titel", dbConn, "Titel", "TitelID", "aTitel");
            this.cobMobilVorw.SetContent("MobilVorw", dbConn, "Handy", "HandyID", "aVorwahl");

            // The designer sets User to null, so the real user is assigned only after
            // InitializeComponent.
            this.ucKontaktadressenAnschrift.User = User.Current;
            // Both dial-code fields are registered with the address pop-up here. The same
            // registration is repeated in Vorwahl_ModifiedChanged.
            this.ucKontaktadressenAnschrift.PopUp.AddVorwahlField(this.tbTelefonVorw);
            this.ucKontaktadressenAnschrift.PopUp.AddVorwahlField(this.tbFaxVorw);

            // The designer leaves both link controls without a text box, and they are bound here.
            // Without this, the links have no address to act on.
            Emaillink.TextBox = tbEmail;
            // Each link control reads its address from the bound text box, the same boxes that
            // TabKontakteLaden fills and DatenÜbernehmen reads.
            Weblink.TextBox = tbWeb;

            // The fields on each tab are filled by their loader rather than on record load. A
            // field on a tab that has not been loaded yet keeps its previous contents.
            this.TabLoader.Add(this.tabKontakte, new MethodInvoker(this.TabKontakteLaden));
            this.TabLoader.Add(this.tabNotizen, new MethodInvoker(this.TabNotizenLaden));
        
        }

        /// <summary>
        /// This exposes the email link control to code outside the form.
        /// </summary>
        public FenvitoLinkControl EmailLink
        {
            get
            {
                return Emaillink;
            }
        }


        private void TabKontakteLaden()
        {
            // Anrede and Titel are chosen by stored ID rather than by display text. This matches
            // DatenÜbernehmen, which reads them back with GetSelectedValueDBKey.
            this.cobAnrede.SetSelectedValueDBKey(this.kontaktadressen.AnredeID);
            this.cobTitel.SetSelectedValueDBKey(this.kontaktadressen.TitelID);

            this.ucKontaktadressenAnschrift.Anschrift = this.kontaktadressen.Anschrift;

            this.tbName.Text = this.kontaktadressen.Name;
            this.tbVorname.Text = this.kontaktadressen.Vorname;
            this.tbFirma.Text = this.kontaktadressen.Firma;

            // Dial codes and numbers are kept as separate texts, both here and when
            // DatenÜbernehmen writes them back.
            this.tbTelefonVorw.Text = this.kontaktadressen.TelefonVorw;
            this.tbTelefon.Text = this.kontaktadressen.Telefon;

            this.tbFaxVorw.Text = this.kontaktadressen.FaxVorw;
            this.tbFax.Text = this.kontaktadressen.Fax;

            // The mobile dial code is set and read as plain text, unlike Anrede and Titel, even
            // though its combo was filled through SetContent.
            this.cobMobilVorw.Text = this.kontaktadressen.MobilVorw;
            this.tbMobil.Text = this.kontaktadressen.Mobil;

            this.tbEmail.Text = this.kontaktadressen.Email;
            // The email link receives the whole record, not only the address text.
            Emaillink.Datensatz = kontaktadressen;

            this.tbWeb.Text = this.kontaktadressen.Web;

            // The birthday goes through FenvitoValue in both directions. The picker limits input
            // to the range from 1800 to 9999 set in InitializeComponent.
            this.dateGeburtstag.FenvitoValue = this.kontaktadressen.Geburtstag;

            // The picture travels as raw image bytes, through ImageData here and through Image in
            // DatenÜbernehmen.
            this.Passbild.ImageData = this.kontaktadressen.Image;
            // Both buttons are set explicitly, so the pair always mirrors Privat, whatever state
            // the previous record left behind.
            this.raPrivat.Checked = this.kontaktadressen.Privat;
            this.raOeffentlich.Checked = !this.kontaktadressen.Privat;
        }

        /// <summary>
        /// The second tab holds only the notes text, so its loader sets a single control.
        /// </summary>
        private void TabNotizenLaden()
        {
            this.riNotizen.Text = this.kontaktadressen.Notizen;
        }

        #region Code des Windows Form-Designers
        /// <summary>
        /// Disponieren Sie nicht verwendete Ressourcen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Event Handling
        /// <summary>
        /// This runs when the dial code in the address pop-up changes. Only phone and fax dial-code
        /// fields that are still empty are registered again, so a dial code the user already typed
        /// is left as it is.
        /// </summary>
        private void Vorwahl_ModifiedChanged(object sender, EventArgs e)
        {
            if (tbTelefonVorw.Text == "")
            {
                ucKontaktadressenAnschrift.PopUp.AddVorwahlField(this.tbTelefonVorw);
            }

            if (tbFaxVorw.Text == "")
            {
                ucKontaktadressenAnschrift.PopUp.AddVorwahlField(this.tbFaxVorw);
            }
        }

        

        #endregion

        /// <summary>
        /// This method builds the tab control with the Allgemein and Notizen pages. On the first
        /// page it stacks three top-docked group boxes at y 0, 200 and 320, each holding part of
        /// the fields. It places the search panel 400 pixels wide to the left of the tabs. It also
        /// subscribes to ModifiedChanged on the pop-up's dial code while User is still null.
        /// </summary>
        private void InitializeComponent()
        {
            this.tcKontakt = new WindowsControlLibrary.FenvitoTabControl();
            this.tabKontakte = new System.Windows.Forms.TabPage();
            this.gbKontakte = new System.Windows.Forms.GroupBox();
            this.tbFaxVorw = new WindowsControlLibrary.InputHelperCombo();
            this.label43 = new WindowsControlLibrary.FenvitoLabel();
            this.tbFax = new WindowsControlLibrary.FenvitoTextBox();
            this.Weblink = new WindowsControlLibrary.FenvitoLinkControl();
            this.Emaillink = new WindowsControlLibrary.FenvitoLinkControl();
            this.tbTelefonVorw = new WindowsControlLibrary.InputHelperCombo();
            this.label44 = new WindowsControlLibrary.FenvitoLabel();
            this.tbMobil = new WindowsControlLibrary.FenvitoTextBox();
            this.tbTelefon = new WindowsControlLibrary.FenvitoTextBox();
            this.label42 = new WindowsControlLibrary.FenvitoLabel();
            this.tbWeb = new WindowsControlLibrary.FenvitoTextBox();
            this.tbEmail = new WindowsControlLibrary.FenvitoTextBox();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.dateGeburtstag = new WindowsControlLibrary.FenvitoDatePicker();
            this.cobMobilVorw = new WindowsControlLibrary.EditableComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ucKontaktadressenAnschrift = new WindowsControlLibrary.AnschriftsFeld();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Passbild = new WindowsControlLibrary.PictureHolder();
            this.cobTitel = new WindowsControlLibrary.EditableComboBox();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.tbFirma = new WindowsControlLibrary.FenvitoTextBox();
            this.tbName = new WindowsControlLibrary.FenvitoTextBox();
            this.tbVorname = new WindowsControlLibrary.FenvitoTextBox();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.cobAnrede = new WindowsControlLibrary.EditableComboBox();
            this.raPrivat = new WindowsControlLibrary.FenvitoRadioButton();
            this.raOeffentlich = new WindowsControlLibrary.FenvitoRadioButton();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.tabNotizen = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.riNotizen = new WindowsControlLibrary.FenvitoRichTextBox();
            this.kontaktadressenSuchPanel1 = new Stammdaten.Kontaktadressen.KontaktadressenSuchPanel();
            this.tcKontakt.SuspendLayout();
            this.tabKontakte.SuspendLayout();
            this.gbKontakte.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabNotizen.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(1008, 44);
            this.toolBar.TabIndex = 0;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(688, 16);
            this.buAbbrechen.Name = "buAbbrechen";
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(576, 16);
            this.buOK.Name = "buOK";
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(776, 8);
            this.buErweitern.Name = "buErweitern";
            // 
            // tcKontakt
            // 
            this.tcKontakt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcKontakt.Controls.Add(this.tabKontakte);
            this.tcKontakt.Controls.Add(this.tabNotizen);
            this.tcKontakt.Location = new System.Drawing.Point(408, 56);
            this.tcKontakt.Name = "tcKontakt";
            this.tcKontakt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tcKontakt.SelectedIndex = 0;
            this.tcKontakt.Size = new System.Drawing.Size(608, 472);
            this.tcKontakt.TabIndex = 1;
            // 
            // tabKontakte
            // 
            this.tabKontakte.Controls.Add(this.gbKontakte);
            this.tabKontakte.Controls.Add(this.groupBox2);
            this.tabKontakte.Controls.Add(this.groupBox1);
            this.tabKontakte.Location = new System.Drawing.Point(4, 24);
            this.tabKontakte.Name = "tabKontakte";
            this.tabKontakte.Size = new System.Drawing.Size(600, 444);
            this.tabKontakte.TabIndex = 0;
            this.tabKontakte.Text = "Allgemein";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Passbild);
            this.groupBox1.Controls.Add(this.cobTitel);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.tbFirma);
            this.groupBox1.Controls.Add(this.tbName);
            this.groupBox1.Controls.Add(this.tbVorname);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobAnrede);
            this.groupBox1.Controls.Add(this.raPrivat);
            this.groupBox1.Controls.Add(this.raOeffentlich);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.dateGeburtstag);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(600, 200);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "Anrede";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobAnrede
            // 
            this.cobAnrede.AllowEmpty = true;
            this.cobAnrede.FragenObHinzufügen = true;
            this.cobAnrede.HinzufügenOhneFrage = false;
            this.cobAnrede.Items.AddRange(new object[] {
                                                           "Frau",
                                                           "Herr"});
            this.cobAnrede.Location = new System.Drawing.Point(96, 24);
            this.cobAnrede.Name = "cobAnrede";
            this.cobAnrede.Size = new System.Drawing.Size(134, 23);
            this.cobAnrede.Sorted = true;
            this.cobAnrede.SortInteger = false;
            this.cobAnrede.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(248, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 21);
            this.label2.TabIndex = 2;
            this.label2.Text = "Titel";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobTitel
            // 
            this.cobTitel.AllowEmpty = true;
            this.cobTitel.FragenObHinzufügen = true;
            this.cobTitel.HinzufügenOhneFrage = false;
            this.cobTitel.Items.AddRange(new object[] {
                                                          "Dr"});
            this.cobTitel.Location = new System.Drawing.Point(312, 24);
            this.cobTitel.Name = "cobTitel";
            this.cobTitel.Size = new System.Drawing.Size(144, 23);
            this.cobTitel.Sorted = true;
            this.cobTitel.SortInteger = false;
            this.cobTitel.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 21);
            this.label3.TabIndex = 4;
            this.label3.Text = "Name";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(96, 56);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(136, 21);
            this.tbName.TabIndex = 5;
            this.tbName.Text = "";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(248, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 21);
            this.label4.TabIndex = 6;
            this.label4.Text = "Vorname";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbVorname
            // 
            this.tbVorname.Location = new System.Drawing.Point(312, 56);
            this.tbVorname.Name = "tbVorname";
            this.tbVorname.Size = new System.Drawing.Size(144, 21);
            this.tbVorname.TabIndex = 7;
            this.tbVorname.Text = "";
            // 
            // Passbild
            // 
            this.Passbild.BackColor = System.Drawing.SystemColors.Window;
            this.Passbild.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Passbild.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Passbild.ImageData = ((byte[])(null));
            this.Passbild.Location = new System.Drawing.Point(472, 24);
            this.Passbild.Name = "Passbild";
            this.Passbild.Protected = false;
            this.Passbild.Size = new System.Drawing.Size(120, 160);
            this.Passbild.TabIndex = 8;
            this.Passbild.TabStop = false;
            this.Passbild.Title = "Bild";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 88);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(57, 21);
            this.label6.TabIndex = 9;
            this.label6.Text = "Firma";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFirma
            // 
            this.tbFirma.BackColor = System.Drawing.SystemColors.Window;
            this.tbFirma.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFirma.Location = new System.Drawing.Point(96, 88);
            this.tbFirma.Name = "tbFirma";
            this.tbFirma.Size = new System.Drawing.Size(360, 21);
            this.tbFirma.TabIndex = 10;
            this.tbFirma.Text = "";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 120);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 21);
            this.label5.TabIndex = 11;
            this.label5.Text = "Geburtstag";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateGeburtstag
            // 
            this.dateGeburtstag.BackColor = System.Drawing.SystemColors.Control;
            this.dateGeburtstag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateGeburtstag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dateGeburtstag.Location = new System.Drawing.Point(96, 120);
            this.dateGeburtstag.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGeburtstag.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateGeburtstag.Name = "dateGeburtstag";
            this.dateGeburtstag.Size = new System.Drawing.Size(88, 21);
            this.dateGeburtstag.TabIndex = 12;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 152);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 21);
            this.label7.TabIndex = 13;
            this.label7.Text = "Sichtbarkeit";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // raPrivat
            // 
            this.raPrivat.Checked = true;
            this.raPrivat.Location = new System.Drawing.Point(96, 152);
            this.raPrivat.Name = "raPrivat";
            this.raPrivat.Protected = false;
            this.raPrivat.Size = new System.Drawing.Size(64, 24);
            this.raPrivat.TabIndex = 14;
            this.raPrivat.TabStop = true;
            this.raPrivat.Text = "Privat";
            // 
            // raOeffentlich
            // 
            this.raOeffentlich.Location = new System.Drawing.Point(168, 152);
            this.raOeffentlich.Name = "raOeffentlich";
            this.raOeffentlich.Protected = false;
            this.raOeffentlich.Size = new System.Drawing.Size(80, 24);
            this.raOeffentlich.TabIndex = 15;
            this.raOeffentlich.TabStop = true;
            this.raOeffentlich.Text = "Öffentlich";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ucKontaktadressenAnschrift);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 200);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(600, 120);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Anschrift";
            // 
            // ucKontaktadressenAnschrift
            // 
            this.ucKontaktadressenAnschrift.Anschrift = null;
            this.ucKontaktadressenAnschrift.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.ucKontaktadressenAnschrift.Location = new System.Drawing.Point(8, 24);
            this.ucKontaktadressenAnschrift.Name = "ucKontaktadressenAnschrift";
            this.ucKontaktadressenAnschrift.Protected = false;
            this.ucKontaktadressenAnschrift.Size = new System.Drawing.Size(576, 94);
            this.ucKontaktadressenAnschrift.TabIndex = 16;
            this.ucKontaktadressenAnschrift.PopUp.Vorwahl.ModifiedChanged += new System.EventHandler(this.Vorwahl_ModifiedChanged);
            this.ucKontaktadressenAnschrift.User = null;
            // 
            // gbKontakte
            // 
            this.gbKontakte.Controls.Add(this.tbFaxVorw);
            this.gbKontakte.Controls.Add(this.label43);
            this.gbKontakte.Controls.Add(this.tbFax);
            this.gbKontakte.Controls.Add(this.Weblink);
            this.gbKontakte.Controls.Add(this.Emaillink);
            this.gbKontakte.Controls.Add(this.tbTelefonVorw);
            this.gbKontakte.Controls.Add(this.label44);
            this.gbKontakte.Controls.Add(this.tbMobil);
            this.gbKontakte.Controls.Add(this.tbTelefon);
            this.gbKontakte.Controls.Add(this.label42);
            this.gbKontakte.Controls.Add(this.tbWeb);
            this.gbKontakte.Controls.Add(this.tbEmail);
            this.gbKontakte.Controls.Add(this.cobMobilVorw);
            this.gbKontakte.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbKontakte.Location = new System.Drawing.Point(0, 320);
            this.gbKontakte.Name = "gbKontakte";
            this.gbKontakte.Size = new System.Drawing.Size(600, 120);
            this.gbKontakte.TabIndex = 2;
            this.gbKontakte.TabStop = false;
            this.gbKontakte.Text = "Kontaktdaten";
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(8, 24);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(67, 21);
            this.label44.TabIndex = 17;
            this.label44.Text = "Telefon";
            this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTelefonVorw
            // 
            this.tbTelefonVorw.Location = new System.Drawing.Point(96, 24);
            this.tbTelefonVorw.Name = "tbTelefonVorw";
            this.tbTelefonVorw.Size = new System.Drawing.Size(86, 21);
            this.tbTelefonVorw.TabIndex = 18;
            this.tbTelefonVorw.Text = "";
            // 
            // tbTelefon
            // 
            this.tbTelefon.BackColor = System.Drawing.SystemColors.Window;
            this.tbTelefon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTelefon.Location = new System.Drawing.Point(184, 24);
            this.tbTelefon.Name = "tbTelefon";
            this.tbTelefon.Size = new System.Drawing.Size(144, 21);
            this.tbTelefon.TabIndex = 19;
            this.tbTelefon.Text = "";
            // 
            // label42
            // 
            this.label42.Location = new System.Drawing.Point(8, 56);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(40, 21);
            this.label42.TabIndex = 20;
            this.label42.Text = "Mobil";
            this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobMobilVorw
            // 
            this.cobMobilVorw.AllowEmpty = true;
            this.cobMobilVorw.FragenObHinzufügen = true;
            this.cobMobilVorw.HinzufügenOhneFrage = false;
            this.cobMobilVorw.Items.AddRange(new object[] {
                                                              "Frau",
                                                              "Herr"});
            this.cobMobilVorw.Location = new System.Drawing.Point(96, 56);
            this.cobMobilVorw.Name = "cobMobilVorw";
            this.cobMobilVorw.Size = new System.Drawing.Size(86, 23);
            this.cobMobilVorw.Sorted = true;
            this.cobMobilVorw.SortInteger = false;
            this.cobMobilVorw.TabIndex = 21;
            // 
            // tbMobil
            // 
            this.tbMobil.BackColor = System.Drawing.SystemColors.Window;
            this.tbMobil.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMobil.Location = new System.Drawing.Point(184, 56);
            this.tbMobil.Name = "tbMobil";
            this.tbMobil.Size = new System.Drawing.Size(144, 21);
            this.tbMobil.TabIndex = 22;
            this.tbMobil.Text = "";
            // 
            // label43
            // 
            this.label43.Location = new System.Drawing.Point(8, 88);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(29, 21);
            this.label43.TabIndex = 23;
            this.label43.Text = "Fax";
            this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFaxVorw
            // 
            this.tbFaxVorw.Location = new System.Drawing.Point(96, 88);
            this.tbFaxVorw.Name = "tbFaxVorw";
            this.tbFaxVorw.Size = new System.Drawing.Size(86, 21);
            this.tbFaxVorw.TabIndex = 24;
            this.tbFaxVorw.Text = "";
            // 
            // tbFax
            // 
            this.tbFax.BackColor = System.Drawing.SystemColors.Window;
            this.tbFax.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFax.Location = new System.Drawing.Point(184, 88);
            this.tbFax.Name = "tbFax";
            this.tbFax.Size = new System.Drawing.Size(144, 21);
            this.tbFax.TabIndex = 25;
            this.tbFax.Text = "";
            // 
            // Emaillink
            // 
            this.Emaillink.LabelText = "E-Mail";
            this.Emaillink.Location = new System.Drawing.Point(344, 24);
            this.Emaillink.Name = "Emaillink";
            this.Emaillink.Protected = false;
            this.Emaillink.Size = new System.Drawing.Size(40, 21);
            this.Emaillink.TabIndex = 26;
            this.Emaillink.TextBox = null;
            // 
            // tbEmail
            // 
            this.tbEmail.BackColor = System.Drawing.SystemColors.Window;
            this.tbEmail.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEmail.Location = new System.Drawing.Point(416, 24);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(176, 21);
            this.tbEmail.TabIndex = 27;
            this.tbEmail.Text = "";
            // 
            // Weblink
            // 
            this.Weblink.LabelText = "Web";
            this.Weblink.Location = new System.Drawing.Point(344, 56);
            this.Weblink.Name = "Weblink";
            this.Weblink.Protected = false;
            this.Weblink.Size = new System.Drawing.Size(32, 21);
            this.Weblink.TabIndex = 28;
            this.Weblink.TextBox = null;
            // 
            // tbWeb
            // 
            this.tbWeb.BackColor = System.Drawing.SystemColors.Window;
            this.tbWeb.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbWeb.Location = new System.Drawing.Point(416, 56);
            this.tbWeb.Name = "tbWeb";
            this.tbWeb.Size = new System.Drawing.Size(176, 21);
            this.tbWeb.TabIndex = 29;
            this.tbWeb.Text = "";
            // 
            // tabNotizen
            // 
            this.tabNotizen.Controls.Add(this.groupBox3);
            this.tabNotizen.Location = new System.Drawing.Point(4, 24);
            this.tabNotizen.Name = "tabNotizen";
            this.tabNotizen.Size = new System.Drawing.Size(600, 444);
            this.tabNotizen.TabIndex = 1;
            this.tabNotizen.Text = "Notizen";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.riNotizen);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(600, 444);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Text";
            // 
            // riNotizen
            // 
            this.riNotizen.AcceptsTab = true;
            this.riNotizen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.riNotizen.HideSelection = false;
            this.riNotizen.Location = new System.Drawing.Point(3, 17);
            this.riNotizen.Name = "riNotizen";
            this.riNotizen.Protected = false;
            this.riNotizen.Size = new System.Drawing.Size(594, 424);
            this.riNotizen.TabIndex = 1;
            this.riNotizen.Text = "";
            this.riNotizen.TabStop = false;
            // 
            // kontaktadressenSuchPanel1
            // 
            this.kontaktadressenSuchPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.kontaktadressenSuchPanel1.DisplayMax = 100;
            this.kontaktadressenSuchPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.kontaktadressenSuchPanel1.Location = new System.Drawing.Point(0, 56);
            this.kontaktadressenSuchPanel1.Name = "kontaktadressenSuchPanel1";
            this.kontaktadressenSuchPanel1.ProtectedSperre = true;
            this.kontaktadressenSuchPanel1.Size = new System.Drawing.Size(400, 472);
            this.kontaktadressenSuchPanel1.TabIndex = 0;
            // 
            // KontaktadressenFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1008, 533);
            this.Controls.Add(this.kontaktadressenSuchPanel1);
            this.Controls.Add(this.tcKontakt);
            this.MinimumSize = new System.Drawing.Size(1016, 560);
            this.Name = "KontaktadressenFormular";
            this.Text = "MyAdress";
            this.Controls.SetChildIndex(this.tcKontakt, 0);
            this.Controls.SetChildIndex(this.kontaktadressenSuchPanel1, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tcKontakt.ResumeLayout(false);
            this.tabKontakte.ResumeLayout(false);
            this.gbKontakte.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabNotizen.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The current record is cast to Kontaktadressen. A record of another type throws
        /// InvalidCastException, and a null record yields null.
        /// </summary>
        Kontaktadressen kontaktadressen
        {
            get
            {
                return (Kontaktadressen)this.Datensatz;
            }
        }

        protected override void UpdateListViewItem(ListViewItem item)
        {
            // The panel rewrites the given list row from the current record, so the row shows that
            // record's values.
            this.kontaktadressenSuchPanel1.UpdateListView(item, this.kontaktadressen);
        }

        /// <summary>
        /// This loads an existing record by id for the current user.
        /// </summary>
        protected override FenvitoLockableDatenklasse DatensatzLaden(int id)
        {
            return new Kontaktadressen(user, id);
        }

        /// <summary>
        /// This creates a new, empty record for the current user.
        /// </summary>
        protected override FenvitoLockableDatenklasse DatensatzErstellen()
        {
            return new Kontaktadressen(user);
        }

        protected override void AktionenBeiBearbeiten()
        {
            // Editing an existing record and starting a new one both move focus into the detail
            // area.
            this.tcKontakt.Focus();
        }

        protected override void AktionenBeiNeu()
        {
            this.tcKontakt.Focus();
        }

        protected override void DatenÜbernehmen()
        {
            // Only raPrivat is read. Any state other than "Privat checked" is stored as public.
            if (raPrivat.Checked)
            {
                this.kontaktadressen.Privat = true;
            }
            else
            {
                this.kontaktadressen.Privat = false;
            }

            // From here on, each record field is copied straight from its control, in the same
            // pairs that TabKontakteLaden fills.
            this.kontaktadressen.AnredeID = cobAnrede.GetSelectedValueDBKey();
            this.kontaktadressen.TitelID = cobTitel.GetSelectedValueDBKey();
            this.kontaktadressen.Name = tbName.Text;
            this.kontaktadressen.Vorname = tbVorname.Text;
            this.kontaktadressen.Firma = tbFirma.Text;
            this.kontaktadressen.Image = Passbild.ImageData;
            this.kontaktadressen.TelefonVorw = tbTelefonVorw.Text;
            this.kontaktadressen.Telefon = tbTelefon.Text;
            this.kontaktadressen.FaxVorw = tbFaxVorw.Text;
            this.kontaktadressen.Fax = tbFax.Text;
            this.kontaktadressen.MobilVorw = cobMobilVorw.Text;
            this.kontaktadressen.Mobil = tbMobil.Text;
            this.kontaktadressen.Email = tbEmail.Text;
            this.kontaktadressen.Web = tbWeb.Text;
            this.kontaktadressen.Geburtstag = dateGeburtstag.FenvitoValue;

            this.kontaktadressen.Notizen = this.riNotizen.Text;

            // The address is written back only if the address field validates. When validation
            // fails, all other fields above are still taken over.
            if ( this.ucKontaktadressenAnschrift.ValidateAndAcceptChanges() )
                this.ucKontaktadressenAnschrift.Anschrift.Übernehmen(this.ucKontaktadressenAnschrift.Anschrift);

            // The result count is shown again from the current list, so the status line matches
            // the list after saving.
            this.kontaktadressenSuchPanel1.DisplayResultStatus(this.kontaktadressenSuchPanel1.lvBenutzer.Items.Count);

        }

        /// <summary>
        /// Activating a list item (double-click or Enter) opens the selected record for editing.
        /// </summary>
        private void ActiveListView_ItemActivate(object sender, EventArgs e)
        {
            this.Bearbeiten();
        }

        protected override void Löschen()
        {
            // The base deletion runs first, so the count below is taken after the item has left
            // the list.
            base.Löschen();
            this.kontaktadressenSuchPanel1.DisplayResultStatus(this.kontaktadressenSuchPanel1.lvBenutzer.Items.Count);
        }
    }
}
