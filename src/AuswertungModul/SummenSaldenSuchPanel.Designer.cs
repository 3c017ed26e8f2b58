namespace AuswertungModul
{
    using FiBuModul;
    using WindowsControlLibrary;
    
    
    public partial class SummenSaldenSuchPanel : WindowsControlLibrary.SuchPanel
    {
        private WindowsControlLibrary.FenvitoLabel laStatus;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabPage tabJahre;
        private WindowsControlLibrary.FenvitoLabel label7;
        private FiBuModul.BuchPeriodePicker ucZeitraumBis;
        private FiBuModul.BuchPeriodePicker ucZeitraumVon;
        private WindowsControlLibrary.FenvitoLabel label3;
        private WindowsControlLibrary.FenvitoLabel label2;
        public System.Windows.Forms.GroupBox gbSuche;
        private System.Windows.Forms.Button buErweitern;
        private WindowsControlLibrary.FocusableGroupBox fgbListe;
        private WindowsControlLibrary.FenvitoListView lvSummenSaldenListView;
        private System.Windows.Forms.ColumnHeader chKontoNr;
        private System.Windows.Forms.ColumnHeader chKontoBez;
        private System.Windows.Forms.ColumnHeader chltzBuchung;
        private System.Windows.Forms.ColumnHeader chSaldovortragSoll;
        private System.Windows.Forms.ColumnHeader chSaldovortragHaben;
        private System.Windows.Forms.ColumnHeader chSumSoll;
        private System.Windows.Forms.ColumnHeader chSumHaben;
        private System.Windows.Forms.ColumnHeader chSumSollJahr;
        private System.Windows.Forms.ColumnHeader chSumHabenJahr;
        private System.Windows.Forms.ColumnHeader chSaldoSoll;
        private System.Windows.Forms.ColumnHeader chSaldoHaben;
        private System.Windows.Forms.GroupBox gbGeschäftsjahre;
        private WindowsControlLibrary.FenvitoRadioButton raSachkonten;
        private WindowsControlLibrary.FenvitoRadioButton raKunden;
        private WindowsControlLibrary.FenvitoRadioButton raLieferanten;
        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        private Mandanten.warteWin wawi;
        
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.raLieferanten = new WindowsControlLibrary.FenvitoRadioButton();
            this.raKunden = new WindowsControlLibrary.FenvitoRadioButton();
            this.raSachkonten = new WindowsControlLibrary.FenvitoRadioButton();
            this.laStatus = new WindowsControlLibrary.FenvitoLabel();
            this.fgbListe = new WindowsControlLibrary.FocusableGroupBox();
            this.lvSummenSaldenListView = new WindowsControlLibrary.FenvitoListView();
            this.chKontoNr = new System.Windows.Forms.ColumnHeader();
            this.chKontoBez = new System.Windows.Forms.ColumnHeader();
            this.chltzBuchung = new System.Windows.Forms.ColumnHeader();
            this.chSaldovortragSoll = new System.Windows.Forms.ColumnHeader();
            this.chSaldovortragHaben = new System.Windows.Forms.ColumnHeader();
            this.chSumSoll = new System.Windows.Forms.ColumnHeader();
            this.chSumHaben = new System.Windows.Forms.ColumnHeader();
            this.chSumSollJahr = new System.Windows.Forms.ColumnHeader();
            this.chSumHabenJahr = new System.Windows.Forms.ColumnHeader();
            this.chSaldoSoll = new System.Windows.Forms.ColumnHeader();
            this.chSaldoHaben = new System.Windows.Forms.ColumnHeader();
            this.buErweitern = new System.Windows.Forms.Button();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.ucZeitraumBis = new FiBuModul.BuchPeriodePicker();
            this.ucZeitraumVon = new FiBuModul.BuchPeriodePicker();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.tabJahre = new System.Windows.Forms.TabPage();
            this.gbGeschäftsjahre = new System.Windows.Forms.GroupBox();
            this.panel1.SuspendLayout();
            this.gbSuche.SuspendLayout();
            this.fgbListe.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbSuche);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(360, 578);
            this.panel1.TabIndex = 18;
            // 
            // gbSuche
            // 
            this.gbSuche.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSuche.Controls.Add(this.tbSearchResult);
            this.gbSuche.Controls.Add(this.raLieferanten);
            this.gbSuche.Controls.Add(this.raKunden);
            this.gbSuche.Controls.Add(this.raSachkonten);
            this.gbSuche.Controls.Add(this.laStatus);
            this.gbSuche.Controls.Add(this.fgbListe);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.label7);
            this.gbSuche.Controls.Add(this.ucZeitraumBis);
            this.gbSuche.Controls.Add(this.ucZeitraumVon);
            this.gbSuche.Controls.Add(this.label3);
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(360, 672);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 112);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(224, 16);
            this.tbSearchResult.TabIndex = 61;
            // 
            // raLieferanten
            // 
            this.raLieferanten.Location = new System.Drawing.Point(232, 24);
            this.raLieferanten.Name = "raLieferanten";
            this.raLieferanten.Size = new System.Drawing.Size(104, 24);
            this.raLieferanten.TabIndex = 60;
            this.raLieferanten.Text = "Lieferanten";
            this.raLieferanten.CheckedChanged += new System.EventHandler(this.raSachkonten_CheckedChanged);
            // 
            // raKunden
            // 
            this.raKunden.Location = new System.Drawing.Point(120, 24);
            this.raKunden.Name = "raKunden";
            this.raKunden.Size = new System.Drawing.Size(104, 24);
            this.raKunden.TabIndex = 59;
            this.raKunden.Text = "Kunden";
            this.raKunden.CheckedChanged += new System.EventHandler(this.raSachkonten_CheckedChanged);
            // 
            // raSachkonten
            // 
            this.raSachkonten.Location = new System.Drawing.Point(16, 24);
            this.raSachkonten.Name = "raSachkonten";
            this.raSachkonten.Size = new System.Drawing.Size(99, 24);
            this.raSachkonten.TabIndex = 58;
            this.raSachkonten.Text = "Sachkonten";
            this.raSachkonten.CheckedChanged += new System.EventHandler(this.raSachkonten_CheckedChanged);
            // 
            // laStatus
            // 
            this.laStatus.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.laStatus.Location = new System.Drawing.Point(8, 88);
            this.laStatus.Name = "laStatus";
            this.laStatus.Size = new System.Drawing.Size(328, 16);
            this.laStatus.TabIndex = 57;
            this.laStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fgbListe
            // 
            this.fgbListe.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fgbListe.Controls.Add(this.lvSummenSaldenListView);
            this.fgbListe.ForeColor = System.Drawing.Color.Black;
            this.fgbListe.Location = new System.Drawing.Point(0, 144);
            this.fgbListe.Name = "fgbListe";
            this.fgbListe.Size = new System.Drawing.Size(358, 432);
            this.fgbListe.TabIndex = 56;
            this.fgbListe.TabStop = false;
            this.fgbListe.Text = " Summen - und Saldenliste";
            // 
            // lvSummenSaldenListView
            // 
            this.lvSummenSaldenListView.AllowColumnReorder = true;
            this.lvSummenSaldenListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSummenSaldenListView.BackColor = System.Drawing.Color.Beige;
            this.lvSummenSaldenListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.chKontoNr,
                        this.chKontoBez,
                        this.chltzBuchung,
                        this.chSaldovortragSoll,
                        this.chSaldovortragHaben,
                        this.chSumSoll,
                        this.chSumHaben,
                        this.chSumSollJahr,
                        this.chSumHabenJahr,
                        this.chSaldoSoll,
                        this.chSaldoHaben});
            this.lvSummenSaldenListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSummenSaldenListView.FullRowSelect = true;
            this.lvSummenSaldenListView.GridLines = true;
            this.lvSummenSaldenListView.HideSelection = false;
            this.lvSummenSaldenListView.Location = new System.Drawing.Point(3, 25);
            this.lvSummenSaldenListView.Name = "lvSummenSaldenListView";
            this.lvSummenSaldenListView.Protected = true;
            this.lvSummenSaldenListView.Size = new System.Drawing.Size(352, 404);
            this.lvSummenSaldenListView.TabIndex = 15;
            this.lvSummenSaldenListView.UseCompatibleStateImageBehavior = false;
            this.lvSummenSaldenListView.View = System.Windows.Forms.View.Details;
            // 
            // chKontoNr
            // 
            this.chKontoNr.Text = "Konto";
            // 
            // chKontoBez
            // 
            this.chKontoBez.Text = "Bezeichnung";
            this.chKontoBez.Width = 190;
            // 
            // chltzBuchung
            // 
            this.chltzBuchung.Text = "Ltz.Buchung";
            this.chltzBuchung.Width = 97;
            // 
            // chSaldovortragSoll
            // 
            this.chSaldovortragSoll.Text = "SV Soll";
            this.chSaldovortragSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSaldovortragSoll.Width = 109;
            // 
            // chSaldovortragHaben
            // 
            this.chSaldovortragHaben.Text = "SV Haben";
            this.chSaldovortragHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSaldovortragHaben.Width = 50;
            // 
            // chSumSoll
            // 
            this.chSumSoll.Text = "Summe Soll ";
            this.chSumSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSumSoll.Width = 104;
            // 
            // chSumHaben
            // 
            this.chSumHaben.Text = "Summe Haben ";
            this.chSumHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSumHaben.Width = 65;
            // 
            // chSumSollJahr
            // 
            this.chSumSollJahr.Text = "Summe Soll Jahr";
            this.chSumSollJahr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSumSollJahr.Width = 65;
            // 
            // chSumHabenJahr
            // 
            this.chSumHabenJahr.Text = "Summe Haben Jahr";
            this.chSumHabenJahr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSumHabenJahr.Width = 65;
            // 
            // chSaldoSoll
            // 
            this.chSaldoSoll.Text = "Saldo Soll";
            this.chSaldoSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSaldoSoll.Width = 65;
            // 
            // chSaldoHaben
            // 
            this.chSaldoHaben.Text = "Saldo Haben";
            this.chSaldoHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSaldoHaben.Width = 65;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(240, 112);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(96, 23);
            this.buErweitern.TabIndex = 55;
            this.buErweitern.Text = "<>";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(64, 56);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(37, 21);
            this.label7.TabIndex = 51;
            this.label7.Text = "von";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucZeitraumBis
            // 
            this.ucZeitraumBis.BuchPeriode = null;
            this.ucZeitraumBis.Location = new System.Drawing.Point(232, 56);
            this.ucZeitraumBis.Name = "ucZeitraumBis";
            this.ucZeitraumBis.PeriodeID = 0;
            this.ucZeitraumBis.Protected = false;
            this.ucZeitraumBis.Size = new System.Drawing.Size(81, 21);
            this.ucZeitraumBis.TabIndex = 49;
            // 
            // ucZeitraumVon
            // 
            this.ucZeitraumVon.BuchPeriode = null;
            this.ucZeitraumVon.Location = new System.Drawing.Point(120, 56);
            this.ucZeitraumVon.Name = "ucZeitraumVon";
            this.ucZeitraumVon.PeriodeID = 0;
            this.ucZeitraumVon.Protected = false;
            this.ucZeitraumVon.Size = new System.Drawing.Size(81, 21);
            this.ucZeitraumVon.TabIndex = 48;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(208, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 21);
            this.label3.TabIndex = 43;
            this.label3.Text = "bis";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 21);
            this.label2.TabIndex = 42;
            this.label2.Text = "Zeitraum";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabJahre
            // 
            this.tabJahre.Location = new System.Drawing.Point(0, 0);
            this.tabJahre.Name = "tabJahre";
            this.tabJahre.Size = new System.Drawing.Size(200, 100);
            this.tabJahre.TabIndex = 0;
            // 
            // gbGeschäftsjahre
            // 
            this.gbGeschäftsjahre.Location = new System.Drawing.Point(0, 0);
            this.gbGeschäftsjahre.Name = "gbGeschäftsjahre";
            this.gbGeschäftsjahre.Size = new System.Drawing.Size(200, 100);
            this.gbGeschäftsjahre.TabIndex = 0;
            this.gbGeschäftsjahre.TabStop = false;
            // 
            // SummenSaldenSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "SummenSaldenSuchPanel";
            this.Size = new System.Drawing.Size(360, 578);
            this.panel1.ResumeLayout(false);
            this.gbSuche.ResumeLayout(false);
            this.fgbListe.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
