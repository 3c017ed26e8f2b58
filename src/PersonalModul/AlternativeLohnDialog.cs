/*
 * Dialog for creating or editing one alternative wage-cost row in a Personal's
 * AlternativeLohnkostenTabelle. Each constructor fills the type combo with the same two entries,
 * because the selected index is what gets stored as eTyp. The constructor that takes an ID copies
 * the matching row into the fields. Afterwards the caller runs DatenZuweisen to append a new row,
 * or DatenUpdate to overwrite the remembered row. Both methods save through zdt.Update. Both need
 * a constructor that took a Personal, since the parameterless one leaves zdt and aktPersonal
 * unset.
 */
using System.Windows.Forms;
using WindowsControlLibrary.Data;
using WindowsControlLibrary;
using System.Drawing;
using Fenvito.Personen;

namespace PersonalModul
{
    public class AlternativeLohnDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoLabel label2;
        private WindowsControlLibrary.FenvitoLabel label3;
        private WindowsControlLibrary.FenvitoLabel label4;
        private WindowsControlLibrary.FenvitoLabel label5;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private WindowsControlLibrary.DecimalTextBox tbLohnkosten;
        private WindowsControlLibrary.DecimalTextBox tbVerechnung;
        private WindowsControlLibrary.DecimalTextBox tbFaktor;
        private WindowsControlLibrary.FenvitoComboBox cobTyp;
        private WindowsControlLibrary.FenvitoTextBox tbBemerkung;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The order in which these are added to cobTyp fixes the stored eTyp value: 0 means
        /// Mehrarbeit and 1 means Unterauslastung.
        /// </summary>
        private const string Mehrarbeit = "Mehrarbeit";
        private const string Unterbelastung = "Unterauslastung";
        FenvitoDataTable zdt;
        Personal aktPersonal;

        /// <summary>
        /// ID of the row being edited. It stays 0 when no ID was given or no row matched, so
        /// DatenUpdate then only touches rows whose aLohnkostenID is 0.
        /// </summary>
        int aLKID;


        public AlternativeLohnDialog()
        {
            InitializeComponent();


            this.cobTyp.Items.Add(AlternativeLohnDialog.Mehrarbeit);
            this.cobTyp.Items.Add(AlternativeLohnDialog.Unterbelastung);
            this.cobTyp.SelectedIndex = 0;

            this.tbLohnkosten.Focus();


        }


        public AlternativeLohnDialog(Personal personal, int ID)
        {
            InitializeComponent();
            aktPersonal = personal;

            this.cobTyp.Items.Add(AlternativeLohnDialog.Mehrarbeit);
            this.cobTyp.Items.Add(AlternativeLohnDialog.Unterbelastung);
            this.cobTyp.SelectedIndex = 0;
            zdt = aktPersonal.AlternativeLohnkostenTabelle;
            // Every row is checked. If several rows share the ID, the last one's values end up in
            // the fields.
            foreach (FenvitoDataRow zr in zdt)
            {
                if (zr.GetInt32("aLohnkostenID") == ID)
                {
                    aLKID = ID;
                    // The stored type is used directly as the combo index. Any value other than 0
                    // or 1 makes the ComboBox throw.
                    this.cobTyp.SelectedIndex = zr.GetInt32("etyp");
                    this.tbLohnkosten.Text = zr.GetDecimal("fpLohnkosten").ToString();
                    this.tbFaktor.Text = zr.GetDecimal("fpVKFaktor").ToString();
                    this.tbVerechnung.Text = zr.GetDecimal("fpVKPreis").ToString();
                    this.tbBemerkung.Text = zr.GetString("aBezeichnung").ToString();
                }
            }
            this.tbLohnkosten.Focus();

        }
        public AlternativeLohnDialog(Personal personal)
        {
            InitializeComponent();
            aktPersonal = personal;

            this.cobTyp.Items.Add(AlternativeLohnDialog.Mehrarbeit);
            this.cobTyp.Items.Add(AlternativeLohnDialog.Unterbelastung);
            this.cobTyp.SelectedIndex = 0;
            zdt = aktPersonal.AlternativeLohnkostenTabelle;

            this.tbLohnkosten.Focus();

        }



        /// <summary>
        /// Adds a new row from the current field values and saves the whole table. aLohnkostenID is
        /// not set here.
        /// </summary>
        public void DatenZuweisen()
        {
            FenvitoDataRow zdr = zdt.AddDataRow();

            zdr["fpLohnkosten"] = tbLohnkosten.Value;
            zdr["fpVKFaktor"] = tbFaktor.Value;
            zdr["fpVKPreis"] = tbVerechnung.Value;
            // Stores the combo index, the same mapping the ID constructor reads back.
            zdr["eTyp"] = cobTyp.SelectedIndex;
            zdr["aBezeichnung"] = tbBemerkung.Text;
            zdr["PersID"] = aktPersonal.ID;
            zdt.Update();
        }
        /// <summary>
        /// Writes the field values into every row whose aLohnkostenID equals aLKID, then saves. If
        /// nothing matched, Update still runs without changes from this dialog.
        /// </summary>
        public void DatenUpdate()
        {
            foreach (FenvitoDataRow zr in zdt)
            {
                if (zr.GetInt32("aLohnkostenID") == aLKID)
                {
                    zr["fpLohnkosten"] = tbLohnkosten.Value;
                    zr["fpVKFaktor"] = tbFaktor.Value;
                    zr["fpVKPreis"] = tbVerechnung.Value;
                    zr["eTyp"] = cobTyp.SelectedIndex;
                    zr["aBezeichnung"] = tbBemerkung.Text;
                    zr["PersID"] = aktPersonal.ID;
                }
            }
            zdt.Update();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer automatisch generierter Code
        private void InitializeComponent()
        {
            this.tbLohnkosten = new WindowsControlLibrary.DecimalTextBox();
            this.tbVerechnung = new WindowsControlLibrary.DecimalTextBox();
            this.tbFaktor = new WindowsControlLibrary.DecimalTextBox();
            this.cobTyp = new WindowsControlLibrary.FenvitoComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.tbBemerkung = new WindowsControlLibrary.FenvitoTextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbLohnkosten
            // 
            this.tbLohnkosten.BackColor = System.Drawing.SystemColors.Window;
            this.tbLohnkosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbLohnkosten.Format = "n2";
            this.tbLohnkosten.Location = new System.Drawing.Point(96, 16);
            this.tbLohnkosten.MaxLength = 19;
            this.tbLohnkosten.MaxValue = new decimal(new int[4] { 1316134902, 2328, 0, 65536 });
            this.tbLohnkosten.MinValue = new decimal(new int[4] { 1316134902, 2328, 0, -2147418112 });
            this.tbLohnkosten.Name = "tbLohnkosten";
            this.tbLohnkosten.Protected = false;
            this.tbLohnkosten.Size = new System.Drawing.Size(112, 20);
            this.tbLohnkosten.TabForwardHandling = true;
            this.tbLohnkosten.TabIndex = 0;
            this.tbLohnkosten.Text = "0,00";
            this.tbLohnkosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbLohnkosten.Value = new decimal(new int[4] { 0, 0, 0, 0 });
            // 
            // tbVerechnung
            // 
            this.tbVerechnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbVerechnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVerechnung.Format = "n2";
            this.tbVerechnung.Location = new System.Drawing.Point(96, 80);
            this.tbVerechnung.MaxLength = 19;
            this.tbVerechnung.MaxValue = new decimal(new int[4] { 1316134902, 2328, 0, 65536 });
            this.tbVerechnung.MinValue = new decimal(new int[4] { 1316134902, 2328, 0, -2147418112 });
            this.tbVerechnung.Name = "tbVerechnung";
            this.tbVerechnung.Protected = false;
            this.tbVerechnung.Size = new System.Drawing.Size(112, 20);
            this.tbVerechnung.TabForwardHandling = true;
            this.tbVerechnung.TabIndex = 2;
            this.tbVerechnung.Text = "0,00";
            this.tbVerechnung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbVerechnung.Value = new decimal(new int[4] { 0, 0, 0, 0 });
            // 
            // tbFaktor
            // 
            this.tbFaktor.BackColor = System.Drawing.SystemColors.Window;
            this.tbFaktor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFaktor.Format = "n2";
            this.tbFaktor.Location = new System.Drawing.Point(96, 48);
            this.tbFaktor.MaxLength = 19;
            this.tbFaktor.MaxValue = new decimal(new int[4] { 1316134902, 2328, 0, 65536 });
            this.tbFaktor.MinValue = new decimal(new int[4] { 1316134902, 2328, 0, -2147418112 });
            this.tbFaktor.Name = "tbFaktor";
            this.tbFaktor.Protected = false;
            this.tbFaktor.Size = new System.Drawing.Size(112, 20);
            this.tbFaktor.TabForwardHandling = true;
            this.tbFaktor.TabIndex = 1;
            this.tbFaktor.Text = "0,00";
            this.tbFaktor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbFaktor.Value = new decimal(new int[4] { 0, 0, 0, 0 });
            // 
            // cobTyp
            // 
            this.cobTyp.Location = new System.Drawing.Point(296, 16);
            this.cobTyp.Name = "cobTyp";
            this.cobTyp.Protected = false;
            this.cobTyp.Size = new System.Drawing.Size(296, 21);
            this.cobTyp.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbBemerkung);
            this.groupBox1.Controls.Add(this.tbLohnkosten);
            this.groupBox1.Controls.Add(this.tbVerechnung);
            this.groupBox1.Controls.Add(this.tbFaktor);
            this.groupBox1.Controls.Add(this.cobTyp);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(600, 112);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(224, 45);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(68, 23);
            this.label5.TabIndex = 9;
            this.label5.Text = "Bemerkung";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(224, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 23);
            this.label4.TabIndex = 8;
            this.label4.Text = "Typ";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 23);
            this.label3.TabIndex = 7;
            this.label3.Text = "Verrechnung";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 23);
            this.label2.TabIndex = 6;
            this.label2.Text = "Faktor";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 23);
            this.label1.TabIndex = 5;
            this.label1.Text = "Lohnkosten";
            // 
            // tbBemerkung
            // 
            this.tbBemerkung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBemerkung.Location = new System.Drawing.Point(296, 48);
            this.tbBemerkung.Name = "tbBemerkung";
            this.tbBemerkung.Protected = false;
            this.tbBemerkung.Size = new System.Drawing.Size(296, 20);
            this.tbBemerkung.TabForwardHandling = true;
            this.tbBemerkung.TabIndex = 4;
            this.tbBemerkung.Text = "";
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(424, 120);
            this.button1.Name = "button1";
            this.button1.TabIndex = 0;
            this.button1.Text = "Hinzufügen";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(512, 120);
            this.button2.Name = "button2";
            this.button2.TabIndex = 1;
            this.button2.Text = "Abbrechen";
            // 
            // AlternativeLohnDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(608, 149);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox1);
            this.Name = "AlternativeLohnDialog";
            this.Text = "Alternativer Lohnsatz";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }

}
