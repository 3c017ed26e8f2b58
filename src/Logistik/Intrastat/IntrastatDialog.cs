/*
 * Shows and edits one Intrastat report position. The constructor fills the country, region and
 * transaction-type lists from database tables, then copies the values of the given IntraMeldPos
 * into the controls; stored short codes are looked up to names so they can be matched in the
 * lists. buOK_Click writes the control values back to the matching IntrastatMeldungsPositionen row
 * inside a transaction and closes with OK; buAbbrechen_Click closes with Cancel and writes
 * nothing. The caller reads DialogResult to learn whether the row was saved.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary;
using Benutzerverwaltung;

#pragma warning disable 1591

namespace Logistik.Intrastat
{
    public class IntrastatDialog : FenvitoBaseDialog
    {
        private int intraMeldPosID;
        private IntraMeldPos meldpos;
        private FenvitoLabel label1;
        private FenvitoLabel label3;
        private FenvitoLabel label4;
        private FenvitoLabel label5;
        private FenvitoLabel label6;
        private FenvitoLabel label7;
        private FenvitoLabel label8;
        private FenvitoLabel label9;
        private FenvitoLabel label10;
        private ImageList ilIntrastatDialog;
        private GroupBox groupBox1;
        private EditableComboBox cobIntraBestVersLand;
        private EditableComboBox cobIntraUrsprBestReg;
        private EditableComboBox cobIntraGeschaeftsArt;
        private EditableComboBox cobUrsprLand;
        private Button buOK;
        private IContainer components;

        private TextBox tbMenge;
        private Button buAbbrechen;
        private FenvitoLabel labelUrsprLand;
        private FenvitoRichTextBox tbIntraWarenBez;
        private IntegerTextBox tbEigenmasse;
        private IntegerTextBox tbRechnungsBetrag;
        private IntegerTextBox tbStatistischerWert;
        private WarennummerPicker ucWarennummer;
        private GroupBox groupBox2;

        /// <summary>
        /// Builds only the controls. No list is filled, meldpos stays null and intraMeldPosID stays
        /// 0, which is the ID buOK_Click would then write to.
        /// </summary>
        public IntrastatDialog()
        {
            InitializeComponent();

        }

        /// <summary>
        /// meldpos must not be null, since its members are read without a check, and User.Current
        /// must supply a connection and a client address. The lists are filled before any value is
        /// selected, because FindStringExact searches only items already loaded.
        /// </summary>
        public IntrastatDialog(IntraMeldPos meldpos, int art)
        {
            InitializeComponent();

            // This one connection serves every list and every code lookup below.
            DB_Connection c = User.Current.Datenbankverbindung;

            // The dispatch/arrival country list takes every row of land. Only the origin list
            // further down is limited to countries with an Intrastat code.
            cobIntraBestVersLand.SetContent("Länder", c, "land", "LandID", "aLandName");
            cobIntraBestVersLand.SelectionLength = 0;
            // art == 1 shows the dispatch labels and hides the origin country, whose list is then
            // never filled. Any other value shows the arrival labels and fills the origin list,
            // restricted to countries that have an Intrastat code.
            if (art == 1)
            {
                label3.Text = "Bestimmungsland";
                label4.Text = "Ursprungsregion";

                cobUrsprLand.Visible = false;
                labelUrsprLand.Visible = false;
            }
            else
            {
                label3.Text = "Versendungsland";
                label4.Text = "Bestimmungsregion";

                cobUrsprLand.SetContent("Länder",
                    c,
                    "land",
                    "LandID",
                    "aLandName",
                    " WHERE aIntrastatKrzZeichen IS NOT NULL");
            }

            // The region list holds only regions of the client's own country, sorted by their
            // Intrastat code, with BundID 0 left out.
            cobIntraUrsprBestReg.SetContent("Bundesländer",
                c,
                "bundesland",
                "BundID",
                "aBundName",
                "where BundID != 0 and LandID = " + User.Current.Mandant.Anschrift.LandID +
                " order by aIntrastatKuerzel");

            // Items show GeschArtNr as text, while the key later written is IntraGeschArtID.
            cobIntraGeschaeftsArt.SetContent("IntrastatGeschaftsArt",
                c,
                "IntrastatGeschaftsArt",
                "IntraGeschArtID",
                "GeschArtNr",
                "where GeschArtNr != 0");

            this.meldpos = meldpos;

            tbIntraWarenBez.Text = meldpos.WarenBezeichnung;

            // The transaction type is set by text, so it only selects an entry when the number
            // matches a GeschArtNr in the list exactly. Entries numbered 0 are left out of that
            // list.
            cobIntraGeschaeftsArt.Text = meldpos.GeschaeftsArt.ToString();

            // Reused for the three lookups that follow. Each one resets it to -1 before starting.
            int index = -1;
            // Country and region are stored as short codes but the combo boxes list names, so each
            // code is looked up to its name and the name is then matched exactly in the list. An
            // empty or null code, or a code with no matching row, leaves index at -1, which clears
            // the selection.
            if (meldpos.VersendungsBestimmungsLand != null &&
                meldpos.VersendungsBestimmungsLand != "")
            {
                // The code is placed in the SQL text with each single quote doubled, so a quote
                // inside the code cannot end the literal early.
                using (
                    IDataReaderEx r =
                        c.getResultReaderEx(
                            "SELECT aLandname FROM land WHERE aIntrastatKrzZeichen = '" +
                            meldpos.VersendungsBestimmungsLand.Replace("'", "''") + "'"
                        )
                    )
                {
                    // Only the first returned row is used. If several countries share the code,
                    // the one the reader returns first is taken.
                    if (r.Read())
                    {
                        index = cobIntraBestVersLand.FindStringExact(r.GetString(0));
                    }
                }
            }
            // SelectedIndex is set even when the lookup found nothing, so a stale or default
            // selection left by SetContent does not survive.
            cobIntraBestVersLand.SelectedIndex = index;

            index = -1;
            // For a dispatch (art == 1) the origin list was never filled, so FindStringExact finds
            // nothing and the selection stays empty even when a code is stored.
            if (meldpos.UrsprungsLand != null &&
                meldpos.UrsprungsLand != "")
            {
                using (
                    IDataReaderEx r =
                        c.getResultReaderEx("SELECT aLandname FROM land WHERE aIntrastatKrzZeichen = '" +
                            meldpos.UrsprungsLand.Replace("'", "''") + "'"))
                {

                    if (r.Read())
                    {
                        index = cobUrsprLand.FindStringExact(r.GetString(0));
                    }
                }
            }
            cobUrsprLand.SelectedIndex = index;

            index = -1;
            if (meldpos.BestimmungsUrsprungsRegion != null &&
                meldpos.BestimmungsUrsprungsRegion != "")
            {
                using (
                    IDataReaderEx r =
                        c.getResultReaderEx("SELECT aBundName FROM Bundesland WHERE aIntrastatKuerzel = '" +
                            meldpos.BestimmungsUrsprungsRegion.Replace("'", "''") +
                            "'"))
                {

                    if (r.Read())
                    {
                        index = cobIntraUrsprBestReg.FindStringExact(r.GetString(0));
                    }
                }
            }
            cobIntraUrsprBestReg.SelectedIndex = index;


            // The numbers are shown with ToString in the current culture. tbMenge is a plain
            // TextBox, whereas the other three value fields are IntegerTextBox controls.
            ucWarennummer.Warennummer = meldpos.WarenNummer;
            tbEigenmasse.Text = meldpos.EigenMasse.ToString();
            tbMenge.Text = meldpos.Menge.ToString();
            tbRechnungsBetrag.Text = meldpos.RechnungsBetrag.ToString();
            tbStatistischerWert.Text = meldpos.StatistischerWarenwert.ToString();

            // The ID is kept apart from meldpos because buOK_Click writes by this ID alone. The
            // other values written come from the controls, not from meldpos.
            intraMeldPosID = meldpos.MeldungsPositionenID;
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Sets the layout and tab order and wires the OK and Cancel click handlers. The label3 and
        /// label4 texts set here are placeholders that only the second constructor replaces.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntrastatDialog));
            this.label1 = new FenvitoLabel();
            this.label3 = new FenvitoLabel();
            this.label4 = new FenvitoLabel();
            this.label5 = new FenvitoLabel();
            this.label6 = new FenvitoLabel();
            this.label7 = new FenvitoLabel();
            this.label8 = new FenvitoLabel();
            this.label9 = new FenvitoLabel();
            this.label10 = new FenvitoLabel();
            this.ilIntrastatDialog = new ImageList(this.components);
            this.groupBox1 = new GroupBox();
            this.labelUrsprLand = new FenvitoLabel();
            this.tbMenge = new TextBox();
            this.cobIntraBestVersLand = new EditableComboBox();
            this.cobIntraUrsprBestReg = new EditableComboBox();
            this.cobIntraGeschaeftsArt = new EditableComboBox();
            this.cobUrsprLand = new EditableComboBox();
            this.buOK = new Button();
            this.buAbbrechen = new Button();
            this.groupBox2 = new GroupBox();
            this.tbStatistischerWert = new IntegerTextBox();
            this.tbRechnungsBetrag = new IntegerTextBox();
            this.tbEigenmasse = new IntegerTextBox();
            this.tbIntraWarenBez = new FenvitoRichTextBox();
            this.ucWarennummer = new WarennummerPicker();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label1.Location = new Point(7, 56);
            this.label1.Name = "label1";
            this.label1.Size = new Size(123, 21);
            this.label1.TabIndex = 14;
            this.label1.Text = "Warenbezeichnung";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label3.Location = new Point(349, 159);
            this.label3.Name = "label3";
            this.label3.Size = new Size(123, 21);
            this.label3.TabIndex = 16;
            this.label3.Text = "<Best/Vers-Land>";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label4.Location = new Point(349, 223);
            this.label4.Name = "label4";
            this.label4.Size = new Size(123, 21);
            this.label4.TabIndex = 17;
            this.label4.Text = "<Urspr/Best-Reg>";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label5.Location = new Point(349, 255);
            this.label5.Name = "label5";
            this.label5.Size = new Size(110, 21);
            this.label5.TabIndex = 10;
            this.label5.Text = "Art des Geschäfts";
            this.label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label6.Location = new Point(7, 24);
            this.label6.Name = "label6";
            this.label6.Size = new Size(96, 21);
            this.label6.TabIndex = 19;
            this.label6.Text = "Warennummer";
            this.label6.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label7.Location = new Point(7, 159);
            this.label7.Name = "label7";
            this.label7.Size = new Size(154, 21);
            this.label7.TabIndex = 21;
            this.label7.Text = "Eigenmasse in vollen kg";
            this.label7.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label8.Location = new Point(7, 191);
            this.label8.Name = "label8";
            this.label8.Size = new Size(182, 21);
            this.label8.TabIndex = 22;
            this.label8.Text = "Menge in der bes. Maßeinheit";
            this.label8.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label9.Location = new Point(7, 223);
            this.label9.Name = "label9";
            this.label9.Size = new Size(189, 21);
            this.label9.TabIndex = 23;
            this.label9.Text = "Rechnungsbetrag in vollen Euro";
            this.label9.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label10.Location = new Point(7, 255);
            this.label10.Name = "label10";
            this.label10.Size = new Size(154, 21);
            this.label10.TabIndex = 24;
            this.label10.Text = "Stat. Wert in vollen Euro";
            this.label10.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ilIntrastatDialog
            // 
            this.ilIntrastatDialog.ImageStream = ((ImageListStreamer)(resources.GetObject("ilIntrastatDialog.ImageStream")));
            this.ilIntrastatDialog.TransparentColor = Color.Transparent;
            this.ilIntrastatDialog.Images.SetKeyName(0, "");
            this.ilIntrastatDialog.Images.SetKeyName(1, "");
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = SystemColors.Control;
            this.groupBox1.Dock = DockStyle.Top;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(780, 2);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            // 
            // labelUrsprLand
            // 
            this.labelUrsprLand.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelUrsprLand.Location = new Point(349, 191);
            this.labelUrsprLand.Name = "labelUrsprLand";
            this.labelUrsprLand.Size = new Size(96, 21);
            this.labelUrsprLand.TabIndex = 20;
            this.labelUrsprLand.Text = "Urspr. Land";
            this.labelUrsprLand.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbMenge
            // 
            this.tbMenge.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.tbMenge.Location = new Point(199, 191);
            this.tbMenge.Name = "tbMenge";
            this.tbMenge.Size = new Size(112, 21);
            this.tbMenge.TabIndex = 4;
            this.tbMenge.TextAlign = HorizontalAlignment.Right;
            // 
            // cobIntraBestVersLand
            // 
            this.cobIntraBestVersLand.IsReadOnly = false;
            this.cobIntraBestVersLand.Location = new Point(478, 159);
            this.cobIntraBestVersLand.Name = "cobIntraBestVersLand";
            this.cobIntraBestVersLand.Size = new Size(282, 23);
            this.cobIntraBestVersLand.Sorted = true;
            this.cobIntraBestVersLand.TabIndex = 6;
            // 
            // cobIntraUrsprBestReg
            // 
            this.cobIntraUrsprBestReg.IsReadOnly = false;
            this.cobIntraUrsprBestReg.Location = new Point(478, 223);
            this.cobIntraUrsprBestReg.Name = "cobIntraUrsprBestReg";
            this.cobIntraUrsprBestReg.Size = new Size(282, 23);
            this.cobIntraUrsprBestReg.Sorted = true;
            this.cobIntraUrsprBestReg.TabIndex = 9;
            // 
            // cobIntraGeschaeftsArt
            // 
            this.cobIntraGeschaeftsArt.IsReadOnly = false;
            this.cobIntraGeschaeftsArt.Location = new Point(478, 255);
            this.cobIntraGeschaeftsArt.Name = "cobIntraGeschaeftsArt";
            this.cobIntraGeschaeftsArt.Size = new Size(48, 23);
            this.cobIntraGeschaeftsArt.Sorted = true;
            this.cobIntraGeschaeftsArt.TabIndex = 8;
            // 
            // cobUrsprLand
            // 
            this.cobUrsprLand.IsReadOnly = false;
            this.cobUrsprLand.Location = new Point(478, 191);
            this.cobUrsprLand.Name = "cobUrsprLand";
            this.cobUrsprLand.Size = new Size(282, 23);
            this.cobUrsprLand.Sorted = true;
            this.cobUrsprLand.TabIndex = 7;
            // 
            // buOK
            // 
            this.buOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buOK.Location = new Point(302, 306);
            this.buOK.Name = "buOK";
            this.buOK.Size = new Size(80, 25);
            this.buOK.TabIndex = 0;
            this.buOK.Text = "OK";
            this.buOK.Click += new EventHandler(this.buOK_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buAbbrechen.Location = new Point(398, 306);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new Size(80, 25);
            this.buAbbrechen.TabIndex = 1;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new EventHandler(this.buAbbrechen_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ucWarennummer);
            this.groupBox2.Controls.Add(this.tbStatistischerWert);
            this.groupBox2.Controls.Add(this.tbRechnungsBetrag);
            this.groupBox2.Controls.Add(this.tbEigenmasse);
            this.groupBox2.Controls.Add(this.tbIntraWarenBez);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.labelUrsprLand);
            this.groupBox2.Controls.Add(this.cobUrsprLand);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.cobIntraBestVersLand);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.tbMenge);
            this.groupBox2.Controls.Add(this.cobIntraUrsprBestReg);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.cobIntraGeschaeftsArt);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new Point(3, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(773, 289);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            // 
            // tbStatistischerWert
            // 
            this.tbStatistischerWert.BackColor = SystemColors.Window;
            this.tbStatistischerWert.ForeColor = SystemColors.ControlText;
            this.tbStatistischerWert.Location = new Point(199, 255);
            this.tbStatistischerWert.MaxLength = 11;
            this.tbStatistischerWert.Name = "tbStatistischerWert";
            this.tbStatistischerWert.Size = new Size(112, 21);
            this.tbStatistischerWert.TabIndex = 5;
            // 
            // tbRechnungsBetrag
            // 
            this.tbRechnungsBetrag.BackColor = SystemColors.Window;
            this.tbRechnungsBetrag.ForeColor = SystemColors.ControlText;
            this.tbRechnungsBetrag.Location = new Point(199, 223);
            this.tbRechnungsBetrag.MaxLength = 11;
            this.tbRechnungsBetrag.Name = "tbRechnungsBetrag";
            this.tbRechnungsBetrag.Size = new Size(112, 21);
            this.tbRechnungsBetrag.TabIndex = 3;
            // 
            // tbEigenmasse
            // 
            this.tbEigenmasse.BackColor = SystemColors.Window;
            this.tbEigenmasse.ForeColor = SystemColors.ControlText;
            this.tbEigenmasse.Location = new Point(199, 159);
            this.tbEigenmasse.MaxLength = 11;
            this.tbEigenmasse.Name = "tbEigenmasse";
            this.tbEigenmasse.Size = new Size(112, 21);
            this.tbEigenmasse.TabIndex = 2;
            // 
            // tbIntraWarenBez
            // 
            this.tbIntraWarenBez.AcceptsTab = true;
            this.tbIntraWarenBez.ForeColor = SystemColors.ControlText;
            this.tbIntraWarenBez.HideSelection = false;
            this.tbIntraWarenBez.Location = new Point(200, 56);
            this.tbIntraWarenBez.Name = "tbIntraWarenBez";
            this.tbIntraWarenBez.Protected = false;
            this.tbIntraWarenBez.Size = new Size(560, 97);
            this.tbIntraWarenBez.TabIndex = 1;
            this.tbIntraWarenBez.TabStop = false;
            this.tbIntraWarenBez.Text = "";
            // 
            // ucWarennummer
            // 
            this.ucWarennummer.BezeichnungVisible = false;
            this.ucWarennummer.Location = new Point(201, 24);
            this.ucWarennummer.Name = "ucWarennummer";
            this.ucWarennummer.Size = new Size(556, 21);
            this.ucWarennummer.TabIndex = 0;
            // 
            // IntrastatDialog
            // 
            this.AutoScaleBaseSize = new Size(6, 14);
            this.ClientSize = new Size(780, 343);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.groupBox1);
            this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.Name = "IntrastatDialog";
            this.Text = "Meldungspositionen";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Both branches write the same columns from the controls, except that UrsprungsLandID is
        /// included only in the first.
        /// </summary>
        private void buOK_Click(object sender, EventArgs e)
        {
            // The update runs inside a transaction. If UpdateValues throws, the transaction is
            // rolled back and the dialog stays open.
            Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
            try
            {
            // The origin country column is written only when an origin is selected. With none
            // selected, as after a dispatch where the box is hidden, the stored UrsprungsLandID is
            // left as it was rather than cleared.
            if (cobUrsprLand.SelectedItem != null)
            {
                // Line breaks are removed from the description. "\r\n" is replaced first so both
                // characters go together, then any lone "\n" is removed. For example, "A\r\nB\nC"
                // becomes "ABC". A lone "\r" is kept.
                Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("IntrastatMeldungsPositionen",
                    "MeldungsPositionenID= " + intraMeldPosID,
                    new Parameter("aWarenBezeichnung", tbIntraWarenBez.Text.Replace("\r\n", "").Replace("\n", "")),
                    new Parameter("VersendungsBestimmungsLandID",
                        DB_Connection.NullsafeInt(cobIntraBestVersLand.GetSelectedValueDBKey())),
                    new Parameter("BestimmungsUrsprungsRegionID",
                        DB_Connection.NullsafeInt(cobIntraUrsprBestReg.GetSelectedValueDBKey())),
                    new Parameter("UrsprungsLandID",
                        DB_Connection.NullsafeInt(cobUrsprLand.GetSelectedValueDBKey())),
                    new Parameter("GeschaeftsArtID",
                        DB_Connection.NullsafeInt(cobIntraGeschaeftsArt.GetSelectedValueDBKey())),
                    new Parameter("aWarenNummer", ucWarennummer.Warennummer),
                    new Parameter("Eigenmasse", tbEigenmasse.Text),
                    new Parameter("Menge", tbMenge.Text),
                    new Parameter("RechnungsBetrag", tbRechnungsBetrag.Text),
                    new Parameter("StatistischerWarenwert", tbStatistischerWert.Value)
                );
            }
            else
            {
                // Eigenmasse, Menge and RechnungsBetrag are passed as the raw text of their boxes,
                // while StatistischerWarenwert is passed through the Value property of its
                // IntegerTextBox.
                Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("IntrastatMeldungsPositionen",
                    "MeldungsPositionenID= " + intraMeldPosID,
                    new Parameter("aWarenBezeichnung", tbIntraWarenBez.Text.Replace("\r\n", "").Replace("\n", "")),
                    new Parameter("VersendungsBestimmungsLandID",
                        DB_Connection.NullsafeInt(cobIntraBestVersLand.GetSelectedValueDBKey())),
                    new Parameter("BestimmungsUrsprungsRegionID",
                        DB_Connection.NullsafeInt(cobIntraUrsprBestReg.GetSelectedValueDBKey())),
                    new Parameter("GeschaeftsArtID",
                        DB_Connection.NullsafeInt(cobIntraGeschaeftsArt.GetSelectedValueDBKey())),
                    new Parameter("aWarenNummer", ucWarennummer.Warennummer),
                    new Parameter("Eigenmasse", tbEigenmasse.Text),
                    new Parameter("Menge", tbMenge.Text),
                    new Parameter("RechnungsBetrag", tbRechnungsBetrag.Text),
                    new Parameter("StatistischerWarenwert", tbStatistischerWert.Value)
                );
            }
            // Reached only when the update call returned without throwing.
            User.Current.Datenbankverbindung.Commit();
            }
            catch
            {
                User.Current.Datenbankverbindung.Rollback();
                // Rethrows after the rollback so the caller sees the original exception. The lines
                // that set DialogResult and close the dialog are skipped.
                throw;
            }
            // OK is set only after the commit, so a caller that receives OK knows the row was
            // written.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Returns the object passed to the constructor. Saving does not change it, so the edited
        /// values are only in the database.
        /// </summary>
        public IntraMeldPos GewähltePosition
        {
            get { return meldpos; }
        }

        private void buAbbrechen_Click(object sender, EventArgs e)
        {
            // Nothing is written and no transaction is opened. The database row keeps its stored
            // values.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// components owns the ImageList created with it. The form's child controls are disposed
        /// through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
