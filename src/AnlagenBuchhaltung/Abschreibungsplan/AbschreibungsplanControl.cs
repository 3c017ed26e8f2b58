/*
 * Shows the depreciation schedule of one asset as a table, one row per period, with the period
 * granularity chosen in a combo box. Laden stores the asset and builds an AbschreibungsplanListe
 * for it and the selected PeriodenTyp. It then sets the special-depreciation label and fills the
 * list view. Changing the combo selection reloads the stored asset. Empty drops the asset, so
 * later combo changes do nothing, while Reset only hides the warning label.
 */
namespace AnlagenBuchhaltung.Abschreibungsplan
{
    #region Imports

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;

    using AnlagenBuchhaltung.AnlagenGüter;
    using WindowsControlLibrary;
    

    #endregion


    public class AbschreibungsplanControl : WindowsControlLibrary.FenvitoUserControl, IEmptyableControl
    {
        #region Variable Declarations

        /// <summary>
        /// Asset shown last; null before the first Laden and after Empty, which stops
        /// cobPeriode_SelectedIndexChanged from reloading.
        /// </summary>
        private Anlagengut anlagegut;

        private System.Windows.Forms.ColumnHeader chPeriode;
        private System.Windows.Forms.ColumnHeader chAnschaffungskosten;
        private System.Windows.Forms.ColumnHeader chAbschreibung;
        private System.Windows.Forms.ColumnHeader chZuAbgang;
        private System.Windows.Forms.ColumnHeader chAußerplanmAfa;
        private System.Windows.Forms.ColumnHeader chSonderAfa;
        private System.Windows.Forms.ColumnHeader chZuschreibung;
        private System.Windows.Forms.ColumnHeader chBilanzwert;

        private WindowsControlLibrary.FenvitoListView lvAbschrPlan;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ColumnHeader chMethode;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoComboBox cobPeriode;
        private System.Windows.Forms.Label lbSonderAfAWarnung;

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion


        public AbschreibungsplanControl()
        {
            this.InitializeComponent();

            // The SelectedIndexChanged handler is already wired by InitializeComponent, so
            // selecting index 0 raises it, but anlagegut is still null and nothing loads.
            foreach (PeriodenTyp pt in Enum.GetValues(typeof(PeriodenTyp)))
            {
                this.cobPeriode.Items.Add(pt);
            }
            this.cobPeriode.SelectedIndex = 0;
        }
        

        /// <summary>
        /// Hides only the warning label; the list rows and the stored asset stay as they are.
        /// </summary>
        public void Reset()
        {
            this.lbSonderAfAWarnung.Visible = false;
        }

        public void Laden(Anlagengut anlagegut)
        {
            this.anlagegut = anlagegut;

            this.lvAbschrPlan.Items.Clear();
                        
            // The cast relies on a selection existing, which the constructor sets to index 0.
            PeriodenTyp pTyp = (PeriodenTyp)cobPeriode.SelectedItem;

            AbschreibungsplanListe abschrPlan = new AbschreibungsplanListe(anlagegut, pTyp);

            // Three label states: a positive overflow shows the text in red, empty text hides the
            // label, and any other text shows in black. For example, an overflow of 0 with
            // non-empty text gives a visible black label.
            if (abschrPlan.SonderAfAÜberschuss > 0)
            {
                lbSonderAfAWarnung.Visible = true;
                lbSonderAfAWarnung.ForeColor = Color.Red;
                lbSonderAfAWarnung.Text = abschrPlan.SonderAfAFormatiert;
            }
            else if (abschrPlan.SonderAfAFormatiert == "")
            {
                lbSonderAfAWarnung.Visible = false;
            }
            else
            {
                lbSonderAfAWarnung.Visible = true;
                lbSonderAfAWarnung.ForeColor = Color.Black;
                lbSonderAfAWarnung.Text = abschrPlan.SonderAfAFormatiert;
            }

            DateTime aKDatum = anlagegut.BeginnAbschreibung;
            foreach (AbschreibungsPeriode aP in abschrPlan.AbschreibungsPerioden)
            {
                // One empty string per column lets each cell be set through its column header's
                // Index, and any cell not filled below stays blank.
                ListViewItem lvi = new ListViewItem(new string[this.lvAbschrPlan.Columns.Count]);

                string periode = aP.Jahr.ToString();
                // Month 0 marks a yearly row, so Jahr 5 with Monat 3 reads "5 / 03" and with Monat
                // 0 reads "5".
                if (aP.Monat != 0)
                {
                    periode += " / " + aP.Monat.ToString("00");
                }

                // && binds tighter than ||, so rows are shaded for December in the monthly view or
                // for even years in the yearly view.
                if (pTyp == PeriodenTyp.Monatlich && aP.Monat == 12 || pTyp == PeriodenTyp.Jährlich && (aP.Jahr % 2 == 0) )
                {
                    lvi.BackColor = Color.FromArgb(240, 240, 240);
                }

                lvi.SubItems[this.chPeriode.Index].Text              = periode;
                // "n2" uses the current culture with group separators and two decimals.
                lvi.SubItems[this.chAnschaffungskosten.Index].Text   = aP.Anschaffungskosten.ToString("n2");

                // The method name appears only in periods with a non-zero depreciation amount.
                if (aP.Abschreibungsbetrag != 0)
                {
                    lvi.SubItems[this.chMethode.Index].Text = aP.Methode.Bezeichnung;
                }
                else
                {
                    lvi.SubItems[this.chMethode.Index].Text = "";
                }

                lvi.SubItems[this.chAbschreibung.Index].Text         = aP.Abschreibungsbetrag.ToString("n2");
                
                // Zero amounts in the optional columns are left blank rather than shown as 0.00.
                if (aP.AußerplanmäßgigeAbschreibungen != 0)
                {
                    lvi.SubItems[this.chAußerplanmAfa.Index].Text = aP.AußerplanmäßgigeAbschreibungen.ToString("n2");
                }
                if (aP.Sonderabschreibungen != 0)
                {
                    lvi.SubItems[this.chSonderAfa.Index].Text = aP.Sonderabschreibungen.ToString("n2");
                }
                if (aP.Zuschreibungen != 0)
                {
                    lvi.SubItems[this.chZuschreibung.Index].Text = aP.Zuschreibungen.ToString("n2");
                }
                
                // All these amounts share one column, with priority scrapping, then sale, then net
                // additions. For example, Zugänge 1000 and Abgänge 300 show 700, unless
                // Verschrottung or Verkauf is non-zero.
                if (aP.Verschrottung != 0)
                {
                    lvi.SubItems[this.chZuAbgang.Index].Text = aP.Verschrottung.ToString("n2");
                }
                else if (aP.Verkauf != 0)
                {
                    lvi.SubItems[this.chZuAbgang.Index].Text = aP.Verkauf.ToString("n2");
                }
                else
                {
                    decimal zugangAbgang = aP.Zugänge - aP.Abgänge;
                    if (zugangAbgang != 0)
                    {
                        lvi.SubItems[this.chZuAbgang.Index].Text = zugangAbgang.ToString("n2");
                    }
                }
                
                lvi.SubItems[this.chBilanzwert.Index].Text           = aP.Buchwert.ToString("n2");
                // Rows are appended in the order AbschreibungsPerioden yields them.
                this.lvAbschrPlan.Items.Add(lvi);
            }
        }


        #region Vom Windows Form Designer generierter Code

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvAbschrPlan = new WindowsControlLibrary.FenvitoListView();
            this.chPeriode = new System.Windows.Forms.ColumnHeader();
            this.chAnschaffungskosten = new System.Windows.Forms.ColumnHeader();
            this.chMethode = new System.Windows.Forms.ColumnHeader();
            this.chAbschreibung = new System.Windows.Forms.ColumnHeader();
            this.chZuAbgang = new System.Windows.Forms.ColumnHeader();
            this.chAußerplanmAfa = new System.Windows.Forms.ColumnHeader();
            this.chSonderAfa = new System.Windows.Forms.ColumnHeader();
            this.chZuschreibung = new System.Windows.Forms.ColumnHeader();
            this.chBilanzwert = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cobPeriode = new WindowsControlLibrary.FenvitoComboBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.lbSonderAfAWarnung = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvAbschrPlan
            // 
            this.lvAbschrPlan.AllowColumnReorder = true;
            this.lvAbschrPlan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvAbschrPlan.BackColor = System.Drawing.SystemColors.Window;
            this.lvAbschrPlan.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                            this.chPeriode,
                                                                                            this.chAnschaffungskosten,
                                                                                            this.chMethode,
                                                                                            this.chAbschreibung,
                                                                                            this.chZuAbgang,
                                                                                            this.chAußerplanmAfa,
                                                                                            this.chSonderAfa,
                                                                                            this.chZuschreibung,
                                                                                            this.chBilanzwert});
            this.lvAbschrPlan.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAbschrPlan.FullRowSelect = true;
            this.lvAbschrPlan.GridLines = true;
            this.lvAbschrPlan.HideSelection = false;
            this.lvAbschrPlan.Location = new System.Drawing.Point(6, 56);
            this.lvAbschrPlan.MultiSelect = true;
            this.lvAbschrPlan.Name = "lvAbschrPlan";
            this.lvAbschrPlan.Protected = false;
            this.lvAbschrPlan.Size = new System.Drawing.Size(747, 401);
            this.lvAbschrPlan.TabIndex = 46;
            this.lvAbschrPlan.UseCompatibleStateImageBehavior = false;
            this.lvAbschrPlan.View = System.Windows.Forms.View.Details;
            // 
            // chPeriode
            // 
            this.chPeriode.Text = "Periode";
            this.chPeriode.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chPeriode.Width = 64;
            // 
            // chAnschaffungskosten
            // 
            this.chAnschaffungskosten.Text = "AHK";
            this.chAnschaffungskosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAnschaffungskosten.Width = 64;
            // 
            // chMethode
            // 
            this.chMethode.Text = "Methode";
            this.chMethode.Width = 65;
            // 
            // chAbschreibung
            // 
            this.chAbschreibung.Text = "Abschreibung";
            this.chAbschreibung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAbschreibung.Width = 92;
            // 
            // chZuAbgang
            // 
            this.chZuAbgang.Text = "Zu-/Abgänge";
            this.chZuAbgang.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chZuAbgang.Width = 88;
            // 
            // chAußerplanmAfa
            // 
            this.chAußerplanmAfa.Text = "Außerplanm. Afa";
            this.chAußerplanmAfa.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAußerplanmAfa.Width = 104;
            // 
            // chSonderAfa
            // 
            this.chSonderAfa.Text = "Sonder-Afa";
            this.chSonderAfa.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSonderAfa.Width = 77;
            // 
            // chZuschreibung
            // 
            this.chZuschreibung.Text = "Zuschreibung";
            this.chZuschreibung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chZuschreibung.Width = 93;
            // 
            // chBilanzwert
            // 
            this.chBilanzwert.Text = "Bilanzwert";
            this.chBilanzwert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBilanzwert.Width = 106;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cobPeriode);
            this.groupBox1.Controls.Add(this.lvAbschrPlan);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.lbSonderAfAWarnung);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(760, 464);
            this.groupBox1.TabIndex = 47;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Abschreibungsplan";
            // 
            // cobPeriode
            // 
            this.cobPeriode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobPeriode.Location = new System.Drawing.Point(61, 24);
            this.cobPeriode.Name = "cobPeriode";
            this.cobPeriode.Size = new System.Drawing.Size(104, 23);
            this.cobPeriode.TabIndex = 47;
            this.cobPeriode.SelectedIndexChanged += new System.EventHandler(this.cobPeriode_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 21);
            this.label1.TabIndex = 48;
            this.label1.Text = "Periode";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbSonderAfAWarnung
            // 
            this.lbSonderAfAWarnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbSonderAfAWarnung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.lbSonderAfAWarnung.ForeColor = System.Drawing.Color.Red;
            this.lbSonderAfAWarnung.Location = new System.Drawing.Point(186, 20);
            this.lbSonderAfAWarnung.Name = "lbSonderAfAWarnung";
            this.lbSonderAfAWarnung.Size = new System.Drawing.Size(566, 30);
            this.lbSonderAfAWarnung.TabIndex = 51;
            this.lbSonderAfAWarnung.Text = "<Sonder-AfA zu groß>";
            this.lbSonderAfAWarnung.Visible = false;
            // 
            // AbschreibungsplanControl
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "AbschreibungsplanControl";
            this.Size = new System.Drawing.Size(760, 464);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// Rebuilds the table for the current asset with the new period type, because Laden clears
        /// the list first.
        /// </summary>
        private void cobPeriode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (anlagegut != null)
            {
                Laden(anlagegut);
            }
        }

        #region IEmptyableControl Members

        /// <summary>
        /// The warning label is not changed here; Reset hides it.
        /// </summary>
        public void Empty()
        {
            anlagegut = null;

            this.lvAbschrPlan.Empty();
        }

        #endregion
    }
}
