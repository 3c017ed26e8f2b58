/*
 * Maintains cost centres, or whatever entry type the KstKtrTyp passed in selects, together with
 * their plan values and their assignments to ledger accounts. Choosing a row in the search panel's
 * cost-centre list loads a Kostenstelle into aktKostenstelle and fills that panel's account list.
 * Choosing an account then loads a SachKonto and the KstKontoZuordnung that links it to the cost
 * centre. The two MaskeLaden overloads fill the two tab pages from these objects and show balances
 * as credit minus debit. Speichern writes the fields back, saving the assignment before the cost
 * centre. Editiermodus and UpdateButtons derive field protection and toolbar state from the
 * current objects and their Modified and IsNew flags.
 */
namespace FiBuModul {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Fenvito.Globalization;
    using WindowsControlLibrary;
	using Benutzerverwaltung;
	using CallaTia;

	public class KstKtrBaseForm:WindowsControlLibrary.FenvitoBaseForm {
		/// <summary>
		/// Assignment of aktKostenstelle to aktSachKonto. It supplies the plan, opening and
		/// turnover figures on the account page. KontoAusgewählt sets it, and it is cleared
		/// whenever the cost centre or the account selection changes.
		/// </summary>
		private KstKontoZuordnung     aktKostenstelleKonto;
		/// <summary>
		/// Ledger account selected in the account list. This form reads only its KontoNr for the
		/// group titles and passes it to MaskeLaden and to the assignment constructor.
		/// </summary>
		private SachKonto             aktSachKonto;
		/// <summary>
		/// Entry being shown and edited. The base form sees it through Datensatz, and callers see
		/// it through GewählteKstKtr. It is null when no cost centre is selected.
		/// </summary>
		private Kostenstelle          aktKostenstelle;
		/// <summary>
		/// Entry type of this form instance. The constructor hands it to the search panel and uses
		/// its name for titles, and Neu creates new entries of this type.
		/// </summary>
		public  KstKtrTyp             typ;
		/// <summary>
		/// True only while Neu or Kopieren add a row to the cost-centre list, so the selection
		/// handler skips that row.
		/// </summary>
		private bool                  inserting;
		/// <summary>
		/// Whether the selected cost centre has rows in its account list. KostenstelleAusgewählt
		/// sets it and Löschen reads it.
		/// </summary>
		private bool                  kstBebucht;
		/// <summary>
		/// Search-mode flag taken from the constructor. UpdateButtons passes it on to
		/// PrepareButtons.
		/// </summary>
		private bool                  suche;

        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.IContainer components;
        private TabPage tabPageKST;
        private FenvitoLabel label7;
        private FenvitoLabel label8;
        private FenvitoLabel label6;
        private FenvitoLabel label10;
        private FenvitoLabel label11;
        private FenvitoLabel label12;
        private FenvitoLabel label4;
        private FenvitoLabel label3;
        private FenvitoLabel label2;
        private FenvitoLabel label1;
        private IntegerTextBox tbNummer;
        private FenvitoRichTextBox riText;
        private FenvitoTextBox tbBezeichnung;
        private FenvitoComboBox cobStatus;
        private FenvitoTabControl tcFormular;
        private GroupBox gbKST;
        private  KostenstellenSuchPanel ucSuchPanel;
        private GroupBox gbPlanKst;
        private DecimalTextBox tbPlanAktJahrKst;
        private GroupBox gbSaldoKst;
        private BetragAnzeigePicker ucBetragAktJahrKst;
        private BetragAnzeigePicker ucBetragLtzMonKst;
        private BetragAnzeigePicker ucBetragFolgeKst;
        private DecimalTextBox tbPlanVorJahrKst;
        private BetragAnzeigePicker ucBetragAktMonKst;
        private DecimalTextBox tbPlanGesamtKst;
        private FenvitoLabel label24;
        private BetragAnzeigePicker ucBetragGesamtKst;
        private FenvitoLabel label25;
        private DecimalTextBox tbEröffnungKst;
        private FenvitoLabel label26;
        private BetragAnzeigePicker ucBetragVorMonKst;
        private FenvitoLabel label27;
        private BetragAnzeigePicker ucBetragVJahrKst;
        private FenvitoLabel label9;
        private BetragAnzeigePicker ucBetragVVJahrKst;
        private TabPage tabPageKonto;
        private GroupBox gbPlanKonto;
        private DecimalTextBox tbPlanGesamtKonto;
        private FenvitoLabel label21;
        private DecimalTextBox tbPlanAktJahrKonto;
        private DecimalTextBox tbPlanVorJahrKonto;
        private FenvitoLabel label13;
        private FenvitoLabel label14;
        private GroupBox gbSaldoKonto;
        private BetragAnzeigePicker ucBetragVorMon;
        private FenvitoLabel label28;
        private BetragAnzeigePicker ucBetragGesamt;
        private FenvitoLabel label23;
        private DecimalTextBox tbEröffnung;
        private FenvitoLabel label22;
        private BetragAnzeigePicker ucBetragVVJahr;
        private BetragAnzeigePicker ucBetragVJahr;
        private BetragAnzeigePicker ucBetragAktJahr;
        private BetragAnzeigePicker ucBetragLtzMon;
        private BetragAnzeigePicker ucBetragFolge;
        private FenvitoLabel label15;
        private FenvitoLabel label17;
        private FenvitoLabel label19;
        private FenvitoLabel label16;
        private FenvitoLabel label18;
        private FenvitoLabel label20;
        private BetragAnzeigePicker ucBetragAktMon;
        private GroupBox groupBox1;
        private DecimalTextBox tbLohnkostenZuschlagsSatz;
        private FenvitoLabel label29;
        private FenvitoLabel label30;
        private KostenbereichPicker ucKostenbereich;
        private FenvitoLabel label5;


	

	/// <summary>
	/// Opens the form outside search mode with no preselected number.
	/// </summary>
	public KstKtrBaseForm(Benutzerverwaltung.User user, KstKtrTyp typ) : this(user,typ,false,null){
		}
		public KstKtrBaseForm(Benutzerverwaltung.User user, KstKtrTyp typ, bool suche, string nummer)
			: base(user, (CallaTia.LizenzTyp)0x10001, "29") {

			this.typ=typ;

			//Komponenten Intialisierenn
			InitializeComponent();
			// InitFenvitoBaseClass receives ucSuchPanel and tcFormular, which exist only after
			// InitializeComponent has run, so this call has to come after it.
			InitFenvitoBaseClass(ucSuchPanel, tcFormular, suche);
            this.suche= suche;

            HandBuchTyp = WindowsControlLibrary.HandBuchTyp.Kostenstellenrechnung;

			//Suchpanel initialisieren
			ucSuchPanel.User = user;
			ucSuchPanel.Typ   = typ;

            // Receives the nummer argument unchanged. Through the short constructor this is null.
            ucSuchPanel.VorauswahlSetzen(nummer);

			//Titel vergeben
			this.Text    = typ.ToString();
			// The form title, the first tab and the two cost-centre group titles all show the type
			// name, so the same layout serves every KstKtrTyp.
			this.Text    = typ.ToString();
			this.tabPageKST.Text	 = typ.ToString();

			this.gbSaldoKst.Text = Sprachtools.Translate("Saldo - {0}", typ.ToString());
			this.gbPlanKst.Text = Sprachtools.Translate("Planvorgabe - {0}", typ.ToString());

			// Change handlers cover every control on every tab page; controls added to a page
			// later also need this.
			foreach(TabPage tp in this.tcFormular.TabPages)
				base.ChangedHandlerInstallieren(tp);

			// The "all accounts" switch stays hidden until a cost centre is selected;
			// KostenstelleAusgewählt shows it.
			ucSuchPanel.AlleKonten.Visible = false;

			//EventHandler

			ucSuchPanel.KostenstelleListView.SelectedIndexChanged += new System.EventHandler(this.KostenstelleListView_SelectedIndexChanged);
			// Each list gets two routes: a selection change loads the picked entry, and item
			// activation starts editing through Bearbeiten.
			ucSuchPanel.KontenListView.SelectedIndexChanged += new System.EventHandler(this.KontenListView_SelectedIndexChanged);

			ucSuchPanel.KostenstelleListView.ItemActivate += new System.EventHandler(this.KostenstelleListView_ItemActivate);
			ucSuchPanel.KontenListView.ItemActivate += new System.EventHandler(this.KontenListView_ItemActivate);

			ucSuchPanel.AlleKonten.CheckedChanged += new System.EventHandler(this.AlleKonten_CheckedChanged);

			// Each of the three editable group boxes gets a got-focus handler that locks the
			// search panel while a record is being edited.
			this.GotFocusHandlerInstallieren(this.gbKST, new System.EventHandler(this.gbKST_GotFocus));
			this.LostFocusHandlerInstallieren(this.gbKST, new System.EventHandler(this.gbKST_LostFocus));

			this.GotFocusHandlerInstallieren(this.gbPlanKonto, new System.EventHandler(this.gbPlanKonto_GotFocus));
			this.LostFocusHandlerInstallieren(this.gbPlanKonto, new System.EventHandler(this.gbPlanKonto_LostFocus));

			this.GotFocusHandlerInstallieren(this.gbPlanKst, new System.EventHandler(this.gbPlanKst_GotFocus));
			this.LostFocusHandlerInstallieren(this.gbPlanKst, new System.EventHandler(this.gbPlanKst_LostFocus));

			// Start state: no entry, empty pages, and only Neu usable. Neu is then switched off
			// again when the permission set forbids creating entries.
			KeineKostenstelleAusgewählt();
			ButtonsStart();

			if(!this.PermSet.New) {
				this.buNeu.Enabled = false;
			}

			// Safe to call while nothing is selected, because the false branch of Editiermodus
			// never reads aktKostenstelle.
			this.Editiermodus(false);

			// With search mode and view permission the expand button is disabled and the tab pages
			// hidden; update permission below turns the button back on, so the order of these two
			// checks matters.
			if(suche == true && Benutzerverwaltung.User.Current.RolePermission("29",(CallaTia.RoleAccess.View))) {
				this.buErweitern.Enabled = false;
				this.SetTabControlAnzeigen(false);
			}

			if(Benutzerverwaltung.User.Current.RolePermission("29",(CallaTia.RoleAccess.Update))) {
				this.buErweitern.Enabled = true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Only managed components created by the designer are disposed here; the base form
			// handles the rest.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KstKtrBaseForm));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ucSuchPanel = new WindowsControlLibrary.KostenstellenSuchPanel();
            this.tabPageKST = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label30 = new WindowsControlLibrary.FenvitoLabel();
            this.ucKostenbereich = new KostenbereichPicker();
            this.tbLohnkostenZuschlagsSatz = new WindowsControlLibrary.DecimalTextBox();
            this.label29 = new WindowsControlLibrary.FenvitoLabel();
            this.gbPlanKst = new System.Windows.Forms.GroupBox();
            this.tbPlanGesamtKst = new WindowsControlLibrary.DecimalTextBox();
            this.label24 = new WindowsControlLibrary.FenvitoLabel();
            this.tbPlanVorJahrKst = new WindowsControlLibrary.DecimalTextBox();
            this.tbPlanAktJahrKst = new WindowsControlLibrary.DecimalTextBox();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.label8 = new WindowsControlLibrary.FenvitoLabel();
            this.gbSaldoKst = new System.Windows.Forms.GroupBox();
            this.ucBetragVVJahrKst = new BetragAnzeigePicker();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBetragVJahrKst = new BetragAnzeigePicker();
            this.label9 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBetragVorMonKst = new BetragAnzeigePicker();
            this.label27 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBetragGesamtKst = new BetragAnzeigePicker();
            this.label25 = new WindowsControlLibrary.FenvitoLabel();
            this.tbEröffnungKst = new WindowsControlLibrary.DecimalTextBox();
            this.label26 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBetragAktJahrKst = new BetragAnzeigePicker();
            this.ucBetragLtzMonKst = new BetragAnzeigePicker();
            this.ucBetragFolgeKst = new BetragAnzeigePicker();
            this.ucBetragAktMonKst = new BetragAnzeigePicker();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.label10 = new WindowsControlLibrary.FenvitoLabel();
            this.label11 = new WindowsControlLibrary.FenvitoLabel();
            this.label12 = new WindowsControlLibrary.FenvitoLabel();
            this.gbKST = new System.Windows.Forms.GroupBox();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.tbNummer = new WindowsControlLibrary.IntegerTextBox();
            this.riText = new WindowsControlLibrary.FenvitoRichTextBox();
            this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
            this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
            this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
            this.tabPageKonto = new System.Windows.Forms.TabPage();
            this.gbPlanKonto = new System.Windows.Forms.GroupBox();
            this.tbPlanGesamtKonto = new WindowsControlLibrary.DecimalTextBox();
            this.label21 = new WindowsControlLibrary.FenvitoLabel();
            this.tbPlanAktJahrKonto = new WindowsControlLibrary.DecimalTextBox();
            this.tbPlanVorJahrKonto = new WindowsControlLibrary.DecimalTextBox();
            this.label13 = new WindowsControlLibrary.FenvitoLabel();
            this.label14 = new WindowsControlLibrary.FenvitoLabel();
            this.gbSaldoKonto = new System.Windows.Forms.GroupBox();
            this.ucBetragVorMon = new BetragAnzeigePicker();
            this.label28 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBetragGesamt = new BetragAnzeigePicker();
            this.label23 = new WindowsControlLibrary.FenvitoLabel();
            this.tbEröffnung = new WindowsControlLibrary.DecimalTextBox();
            this.label22 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBetragVVJahr = new BetragAnzeigePicker();
            this.ucBetragVJahr = new BetragAnzeigePicker();
            this.ucBetragAktJahr = new BetragAnzeigePicker();
            this.ucBetragLtzMon = new BetragAnzeigePicker();
            this.ucBetragFolge = new BetragAnzeigePicker();
            this.label15 = new WindowsControlLibrary.FenvitoLabel();
            this.label17 = new WindowsControlLibrary.FenvitoLabel();
            this.label19 = new WindowsControlLibrary.FenvitoLabel();
            this.label16 = new WindowsControlLibrary.FenvitoLabel();
            this.label18 = new WindowsControlLibrary.FenvitoLabel();
            this.label20 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBetragAktMon = new BetragAnzeigePicker();
            this.tabPageKST.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbPlanKst.SuspendLayout();
            this.gbSaldoKst.SuspendLayout();
            this.gbKST.SuspendLayout();
            this.tcFormular.SuspendLayout();
            this.tabPageKonto.SuspendLayout();
            this.gbPlanKonto.SuspendLayout();
            this.gbSaldoKonto.SuspendLayout();
            this.SuspendLayout();
            // 
            // buKopieren
            // 
            this.buKopieren.Visible = true;
            // 
            // toolBar
            // 
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(984, 42);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(216, 672);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(112, 672);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(96, 24);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(328, 672);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(38, 24);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.DisplayMax = 1000;
            this.ucSuchPanel.Extended = true;
            this.ucSuchPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.Size = new System.Drawing.Size(376, 616);
            this.ucSuchPanel.TabIndex = 0;
            this.ucSuchPanel.Typ = null;
            // 
            // tabPageKST
            // 
            this.tabPageKST.Controls.Add(this.groupBox1);
            this.tabPageKST.Controls.Add(this.gbPlanKst);
            this.tabPageKST.Controls.Add(this.gbSaldoKst);
            this.tabPageKST.Controls.Add(this.gbKST);
            this.tabPageKST.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.tabPageKST.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tabPageKST.Location = new System.Drawing.Point(4, 22);
            this.tabPageKST.Name = "tabPageKST";
            this.tabPageKST.Size = new System.Drawing.Size(596, 586);
            this.tabPageKST.TabIndex = 0;
            this.tabPageKST.Text = "Kostenstelle";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label30);
            this.groupBox1.Controls.Add(this.ucKostenbereich);
            this.groupBox1.Controls.Add(this.tbLohnkostenZuschlagsSatz);
            this.groupBox1.Controls.Add(this.label29);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Location = new System.Drawing.Point(2, 496);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(592, 88);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Kostenrechnung";
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(8, 24);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(128, 21);
            this.label30.TabIndex = 58;
            this.label30.Text = "Kostenbereich";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucKostenbereich
            // 
            this.ucKostenbereich.AllowEmpty = true;
            this.ucKostenbereich.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucKostenbereich.Kennzahl = "";
            this.ucKostenbereich.KostenbereichValidieren = true;
            this.ucKostenbereich.Location = new System.Drawing.Point(144, 24);
            this.ucKostenbereich.Name = "ucKostenbereich";
            this.ucKostenbereich.Nummer = "";
            this.ucKostenbereich.Protected = false;
            this.ucKostenbereich.Size = new System.Drawing.Size(416, 21);
            this.ucKostenbereich.TabIndex = 57;
            // 
            // tbLohnkostenZuschlagsSatz
            // 
            this.tbLohnkostenZuschlagsSatz.BackColor = System.Drawing.SystemColors.Window;
            this.tbLohnkostenZuschlagsSatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbLohnkostenZuschlagsSatz.Format = "n2";
            this.tbLohnkostenZuschlagsSatz.Location = new System.Drawing.Point(144, 56);
            this.tbLohnkostenZuschlagsSatz.MaxLength = 19;
            this.tbLohnkostenZuschlagsSatz.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbLohnkostenZuschlagsSatz.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbLohnkostenZuschlagsSatz.Name = "tbLohnkostenZuschlagsSatz";
            this.tbLohnkostenZuschlagsSatz.Size = new System.Drawing.Size(72, 21);
            this.tbLohnkostenZuschlagsSatz.TabIndex = 0;
            this.tbLohnkostenZuschlagsSatz.Text = "0,00";
            this.tbLohnkostenZuschlagsSatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(8, 48);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(136, 32);
            this.label29.TabIndex = 56;
            this.label29.Text = "Lohnfertigungsgemein-kostenzuschlagssatz";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbPlanKst
            // 
            this.gbPlanKst.Controls.Add(this.tbPlanGesamtKst);
            this.gbPlanKst.Controls.Add(this.label24);
            this.gbPlanKst.Controls.Add(this.tbPlanVorJahrKst);
            this.gbPlanKst.Controls.Add(this.tbPlanAktJahrKst);
            this.gbPlanKst.Controls.Add(this.label7);
            this.gbPlanKst.Controls.Add(this.label8);
            this.gbPlanKst.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gbPlanKst.Location = new System.Drawing.Point(0, 408);
            this.gbPlanKst.Name = "gbPlanKst";
            this.gbPlanKst.Size = new System.Drawing.Size(592, 88);
            this.gbPlanKst.TabIndex = 2;
            this.gbPlanKst.TabStop = false;
            this.gbPlanKst.Text = "Planvorgabe - Kostenstelle";
            // 
            // tbPlanGesamtKst
            // 
            this.tbPlanGesamtKst.BackColor = System.Drawing.SystemColors.Window;
            this.tbPlanGesamtKst.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPlanGesamtKst.Format = "n2";
            this.tbPlanGesamtKst.Location = new System.Drawing.Point(144, 24);
            this.tbPlanGesamtKst.MaxLength = 19;
            this.tbPlanGesamtKst.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbPlanGesamtKst.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbPlanGesamtKst.Name = "tbPlanGesamtKst";
            this.tbPlanGesamtKst.Size = new System.Drawing.Size(135, 21);
            this.tbPlanGesamtKst.TabIndex = 0;
            this.tbPlanGesamtKst.Text = "0,00";
            this.tbPlanGesamtKst.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(8, 24);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(144, 21);
            this.label24.TabIndex = 56;
            this.label24.Text = "Plan gesamt";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPlanVorJahrKst
            // 
            this.tbPlanVorJahrKst.BackColor = System.Drawing.SystemColors.Window;
            this.tbPlanVorJahrKst.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPlanVorJahrKst.Format = "n2";
            this.tbPlanVorJahrKst.Location = new System.Drawing.Point(424, 56);
            this.tbPlanVorJahrKst.MaxLength = 19;
            this.tbPlanVorJahrKst.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbPlanVorJahrKst.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbPlanVorJahrKst.Name = "tbPlanVorJahrKst";
            this.tbPlanVorJahrKst.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tbPlanVorJahrKst.Size = new System.Drawing.Size(135, 21);
            this.tbPlanVorJahrKst.TabIndex = 2;
            this.tbPlanVorJahrKst.Text = "0,00";
            this.tbPlanVorJahrKst.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // tbPlanAktJahrKst
            // 
            this.tbPlanAktJahrKst.BackColor = System.Drawing.SystemColors.Window;
            this.tbPlanAktJahrKst.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPlanAktJahrKst.Format = "n2";
            this.tbPlanAktJahrKst.Location = new System.Drawing.Point(424, 24);
            this.tbPlanAktJahrKst.MaxLength = 19;
            this.tbPlanAktJahrKst.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbPlanAktJahrKst.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbPlanAktJahrKst.Name = "tbPlanAktJahrKst";
            this.tbPlanAktJahrKst.Size = new System.Drawing.Size(135, 21);
            this.tbPlanAktJahrKst.TabIndex = 1;
            this.tbPlanAktJahrKst.Text = "0,00";
            this.tbPlanAktJahrKst.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(312, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(144, 21);
            this.label7.TabIndex = 52;
            this.label7.Text = "Plan aktuelles Jahr";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(312, 56);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(144, 21);
            this.label8.TabIndex = 50;
            this.label8.Text = "Plan Vorjahr";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbSaldoKst
            // 
            this.gbSaldoKst.Controls.Add(this.ucBetragVVJahrKst);
            this.gbSaldoKst.Controls.Add(this.label5);
            this.gbSaldoKst.Controls.Add(this.ucBetragVJahrKst);
            this.gbSaldoKst.Controls.Add(this.label9);
            this.gbSaldoKst.Controls.Add(this.ucBetragVorMonKst);
            this.gbSaldoKst.Controls.Add(this.label27);
            this.gbSaldoKst.Controls.Add(this.ucBetragGesamtKst);
            this.gbSaldoKst.Controls.Add(this.label25);
            this.gbSaldoKst.Controls.Add(this.tbEröffnungKst);
            this.gbSaldoKst.Controls.Add(this.label26);
            this.gbSaldoKst.Controls.Add(this.ucBetragAktJahrKst);
            this.gbSaldoKst.Controls.Add(this.ucBetragLtzMonKst);
            this.gbSaldoKst.Controls.Add(this.ucBetragFolgeKst);
            this.gbSaldoKst.Controls.Add(this.ucBetragAktMonKst);
            this.gbSaldoKst.Controls.Add(this.label6);
            this.gbSaldoKst.Controls.Add(this.label10);
            this.gbSaldoKst.Controls.Add(this.label11);
            this.gbSaldoKst.Controls.Add(this.label12);
            this.gbSaldoKst.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gbSaldoKst.Location = new System.Drawing.Point(0, 216);
            this.gbSaldoKst.Name = "gbSaldoKst";
            this.gbSaldoKst.Size = new System.Drawing.Size(592, 184);
            this.gbSaldoKst.TabIndex = 1;
            this.gbSaldoKst.TabStop = false;
            this.gbSaldoKst.Text = "Saldo - Kostenstelle";
            // 
            // ucBetragVVJahrKst
            // 
            this.ucBetragVVJahrKst.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetragVVJahrKst.Location = new System.Drawing.Point(424, 152);
            this.ucBetragVVJahrKst.Name = "ucBetragVVJahrKst";
            this.ucBetragVVJahrKst.Protected = false;
            this.ucBetragVVJahrKst.Size = new System.Drawing.Size(153, 24);
            this.ucBetragVVJahrKst.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(312, 152);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(144, 22);
            this.label5.TabIndex = 81;
            this.label5.Text = "Vor Vorjahr";
            // 
            // ucBetragVJahrKst
            // 
            this.ucBetragVJahrKst.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetragVJahrKst.Location = new System.Drawing.Point(424, 120);
            this.ucBetragVJahrKst.Name = "ucBetragVJahrKst";
            this.ucBetragVJahrKst.Protected = false;
            this.ucBetragVJahrKst.Size = new System.Drawing.Size(153, 24);
            this.ucBetragVJahrKst.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(312, 120);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(144, 21);
            this.label9.TabIndex = 79;
            this.label9.Text = "Vorjahr";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBetragVorMonKst
            // 
            this.ucBetragVorMonKst.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetragVorMonKst.Location = new System.Drawing.Point(144, 56);
            this.ucBetragVorMonKst.Name = "ucBetragVorMonKst";
            this.ucBetragVorMonKst.Protected = false;
            this.ucBetragVorMonKst.Size = new System.Drawing.Size(153, 24);
            this.ucBetragVorMonKst.TabIndex = 1;
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(8, 56);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(121, 22);
            this.label27.TabIndex = 77;
            this.label27.Text = "Vorperiode";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBetragGesamtKst
            // 
            this.ucBetragGesamtKst.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetragGesamtKst.Location = new System.Drawing.Point(424, 24);
            this.ucBetragGesamtKst.Name = "ucBetragGesamtKst";
            this.ucBetragGesamtKst.Protected = false;
            this.ucBetragGesamtKst.Size = new System.Drawing.Size(153, 24);
            this.ucBetragGesamtKst.TabIndex = 5;
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(312, 24);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(144, 22);
            this.label25.TabIndex = 75;
            this.label25.Text = "Gesamt";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbEröffnungKst
            // 
            this.tbEröffnungKst.BackColor = System.Drawing.SystemColors.Window;
            this.tbEröffnungKst.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEröffnungKst.Format = "n2";
            this.tbEröffnungKst.Location = new System.Drawing.Point(144, 24);
            this.tbEröffnungKst.MaxLength = 19;
            this.tbEröffnungKst.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbEröffnungKst.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbEröffnungKst.Name = "tbEröffnungKst";
            this.tbEröffnungKst.Size = new System.Drawing.Size(135, 21);
            this.tbEröffnungKst.TabIndex = 0;
            this.tbEröffnungKst.Text = "0,00";
            this.tbEröffnungKst.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(8, 24);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(144, 21);
            this.label26.TabIndex = 73;
            this.label26.Text = "Eröffnungswert";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBetragAktJahrKst
            // 
            this.ucBetragAktJahrKst.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetragAktJahrKst.Location = new System.Drawing.Point(424, 88);
            this.ucBetragAktJahrKst.Name = "ucBetragAktJahrKst";
            this.ucBetragAktJahrKst.Protected = false;
            this.ucBetragAktJahrKst.Size = new System.Drawing.Size(153, 24);
            this.ucBetragAktJahrKst.TabIndex = 6;
            // 
            // ucBetragLtzMonKst
            // 
            this.ucBetragLtzMonKst.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetragLtzMonKst.Location = new System.Drawing.Point(144, 152);
            this.ucBetragLtzMonKst.Name = "ucBetragLtzMonKst";
            this.ucBetragLtzMonKst.Protected = false;
            this.ucBetragLtzMonKst.Size = new System.Drawing.Size(153, 24);
            this.ucBetragLtzMonKst.TabIndex = 4;
            // 
            // ucBetragFolgeKst
            // 
            this.ucBetragFolgeKst.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetragFolgeKst.Location = new System.Drawing.Point(144, 120);
            this.ucBetragFolgeKst.Name = "ucBetragFolgeKst";
            this.ucBetragFolgeKst.Protected = false;
            this.ucBetragFolgeKst.Size = new System.Drawing.Size(153, 24);
            this.ucBetragFolgeKst.TabIndex = 3;
            // 
            // ucBetragAktMonKst
            // 
            this.ucBetragAktMonKst.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetragAktMonKst.Location = new System.Drawing.Point(144, 88);
            this.ucBetragAktMonKst.Name = "ucBetragAktMonKst";
            this.ucBetragAktMonKst.Protected = false;
            this.ucBetragAktMonKst.Size = new System.Drawing.Size(153, 24);
            this.ucBetragAktMonKst.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 152);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(144, 22);
            this.label6.TabIndex = 50;
            this.label6.Text = "Letz. Periode Vorjahr";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 120);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(144, 21);
            this.label10.TabIndex = 42;
            this.label10.Text = "Folgeperiode";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(312, 88);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(144, 22);
            this.label11.TabIndex = 40;
            this.label11.Text = "Aktuelles Jahr";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 88);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(121, 22);
            this.label12.TabIndex = 38;
            this.label12.Text = "Aktuelle Periode";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbKST
            // 
            this.gbKST.Controls.Add(this.label4);
            this.gbKST.Controls.Add(this.label3);
            this.gbKST.Controls.Add(this.label2);
            this.gbKST.Controls.Add(this.label1);
            this.gbKST.Controls.Add(this.tbNummer);
            this.gbKST.Controls.Add(this.riText);
            this.gbKST.Controls.Add(this.tbBezeichnung);
            this.gbKST.Controls.Add(this.cobStatus);
            this.gbKST.Location = new System.Drawing.Point(0, 0);
            this.gbKST.Name = "gbKST";
            this.gbKST.Size = new System.Drawing.Size(592, 216);
            this.gbKST.TabIndex = 0;
            this.gbKST.TabStop = false;
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(312, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 22);
            this.label4.TabIndex = 1;
            this.label4.Text = "Status";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(8, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 22);
            this.label3.TabIndex = 26;
            this.label3.Text = "Bemerkung";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 21);
            this.label2.TabIndex = 25;
            this.label2.Text = "Bezeichnung";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 22);
            this.label1.TabIndex = 24;
            this.label1.Text = "Nummer";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNummer
            // 
            this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummer.Format = null;
            this.tbNummer.Location = new System.Drawing.Point(144, 24);
            this.tbNummer.MaxLength = 10;
            this.tbNummer.MaxValue = 2147483647;
            this.tbNummer.MinValue = 0;
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(120, 21);
            this.tbNummer.TabIndex = 0;
            this.tbNummer.Text = "0";
            // 
            // riText
            // 
            this.riText.AcceptsTab = true;
            this.riText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.riText.HideSelection = false;
            this.riText.Location = new System.Drawing.Point(144, 88);
            this.riText.Name = "riText";
            this.riText.Protected = false;
            this.riText.Size = new System.Drawing.Size(432, 120);
            this.riText.TabIndex = 3;
            this.riText.Text = "";
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(144, 56);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(432, 21);
            this.tbBezeichnung.TabIndex = 2;
            this.tbBezeichnung.Text = "";
            // 
            // cobStatus
            // 
            this.cobStatus.BackColor = System.Drawing.SystemColors.Window;
            this.cobStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobStatus.ItemHeight = 15;
            this.cobStatus.Items.AddRange(new object[] {
            "Aktiv",
            "Passiv"});
            this.cobStatus.Location = new System.Drawing.Point(424, 24);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cobStatus.Size = new System.Drawing.Size(153, 23);
            this.cobStatus.TabIndex = 1;
            // 
            // tcFormular
            // 
            this.tcFormular.Controls.Add(this.tabPageKST);
            this.tcFormular.Controls.Add(this.tabPageKonto);
            this.tcFormular.ItemSize = new System.Drawing.Size(69, 18);
            this.tcFormular.Location = new System.Drawing.Point(384, 52);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(604, 612);
            this.tcFormular.TabIndex = 1;
            // 
            // tabPageKonto
            // 
            this.tabPageKonto.Controls.Add(this.gbPlanKonto);
            this.tabPageKonto.Controls.Add(this.gbSaldoKonto);
            this.tabPageKonto.Location = new System.Drawing.Point(4, 22);
            this.tabPageKonto.Name = "tabPageKonto";
            this.tabPageKonto.Size = new System.Drawing.Size(596, 586);
            this.tabPageKonto.TabIndex = 1;
            this.tabPageKonto.Text = "Sachkonto";
            // 
            // gbPlanKonto
            // 
            this.gbPlanKonto.Controls.Add(this.tbPlanGesamtKonto);
            this.gbPlanKonto.Controls.Add(this.label21);
            this.gbPlanKonto.Controls.Add(this.tbPlanAktJahrKonto);
            this.gbPlanKonto.Controls.Add(this.tbPlanVorJahrKonto);
            this.gbPlanKonto.Controls.Add(this.label13);
            this.gbPlanKonto.Controls.Add(this.label14);
            this.gbPlanKonto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gbPlanKonto.Location = new System.Drawing.Point(0, 192);
            this.gbPlanKonto.Name = "gbPlanKonto";
            this.gbPlanKonto.Size = new System.Drawing.Size(592, 88);
            this.gbPlanKonto.TabIndex = 6;
            this.gbPlanKonto.TabStop = false;
            this.gbPlanKonto.Text = "Planvorgabe - Sachkonto";
            // 
            // tbPlanGesamtKonto
            // 
            this.tbPlanGesamtKonto.BackColor = System.Drawing.SystemColors.Window;
            this.tbPlanGesamtKonto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPlanGesamtKonto.Format = "n2";
            this.tbPlanGesamtKonto.Location = new System.Drawing.Point(144, 24);
            this.tbPlanGesamtKonto.MaxLength = 19;
            this.tbPlanGesamtKonto.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbPlanGesamtKonto.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbPlanGesamtKonto.Name = "tbPlanGesamtKonto";
            this.tbPlanGesamtKonto.Size = new System.Drawing.Size(135, 21);
            this.tbPlanGesamtKonto.TabIndex = 0;
            this.tbPlanGesamtKonto.Text = "0,00";
            this.tbPlanGesamtKonto.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(16, 24);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(144, 21);
            this.label21.TabIndex = 54;
            this.label21.Text = "Plan gesamt";
            // 
            // tbPlanAktJahrKonto
            // 
            this.tbPlanAktJahrKonto.BackColor = System.Drawing.SystemColors.Window;
            this.tbPlanAktJahrKonto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPlanAktJahrKonto.Format = "n2";
            this.tbPlanAktJahrKonto.Location = new System.Drawing.Point(424, 24);
            this.tbPlanAktJahrKonto.MaxLength = 19;
            this.tbPlanAktJahrKonto.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbPlanAktJahrKonto.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbPlanAktJahrKonto.Name = "tbPlanAktJahrKonto";
            this.tbPlanAktJahrKonto.Size = new System.Drawing.Size(135, 21);
            this.tbPlanAktJahrKonto.TabIndex = 1;
            this.tbPlanAktJahrKonto.Text = "0,00";
            this.tbPlanAktJahrKonto.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // tbPlanVorJahrKonto
            // 
            this.tbPlanVorJahrKonto.BackColor = System.Drawing.SystemColors.Window;
            this.tbPlanVorJahrKonto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPlanVorJahrKonto.Format = "n2";
            this.tbPlanVorJahrKonto.Location = new System.Drawing.Point(424, 56);
            this.tbPlanVorJahrKonto.MaxLength = 19;
            this.tbPlanVorJahrKonto.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbPlanVorJahrKonto.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbPlanVorJahrKonto.Name = "tbPlanVorJahrKonto";
            this.tbPlanVorJahrKonto.Size = new System.Drawing.Size(135, 21);
            this.tbPlanVorJahrKonto.TabIndex = 2;
            this.tbPlanVorJahrKonto.Text = "0,00";
            this.tbPlanVorJahrKonto.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(312, 26);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(144, 21);
            this.label13.TabIndex = 52;
            this.label13.Text = "Plan aktuelles Jahr";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(312, 56);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(144, 21);
            this.label14.TabIndex = 50;
            this.label14.Text = "Plan Vorjahr";
            // 
            // gbSaldoKonto
            // 
            this.gbSaldoKonto.Controls.Add(this.ucBetragVorMon);
            this.gbSaldoKonto.Controls.Add(this.label28);
            this.gbSaldoKonto.Controls.Add(this.ucBetragGesamt);
            this.gbSaldoKonto.Controls.Add(this.label23);
            this.gbSaldoKonto.Controls.Add(this.tbEröffnung);
            this.gbSaldoKonto.Controls.Add(this.label22);
            this.gbSaldoKonto.Controls.Add(this.ucBetragVVJahr);
            this.gbSaldoKonto.Controls.Add(this.ucBetragVJahr);
            this.gbSaldoKonto.Controls.Add(this.ucBetragAktJahr);
            this.gbSaldoKonto.Controls.Add(this.ucBetragLtzMon);
            this.gbSaldoKonto.Controls.Add(this.ucBetragFolge);
            this.gbSaldoKonto.Controls.Add(this.label15);
            this.gbSaldoKonto.Controls.Add(this.label17);
            this.gbSaldoKonto.Controls.Add(this.label19);
            this.gbSaldoKonto.Controls.Add(this.label16);
            this.gbSaldoKonto.Controls.Add(this.label18);
            this.gbSaldoKonto.Controls.Add(this.label20);
            this.gbSaldoKonto.Controls.Add(this.ucBetragAktMon);
            this.gbSaldoKonto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gbSaldoKonto.Location = new System.Drawing.Point(0, 8);
            this.gbSaldoKonto.Name = "gbSaldoKonto";
            this.gbSaldoKonto.Size = new System.Drawing.Size(592, 184);
            this.gbSaldoKonto.TabIndex = 5;
            this.gbSaldoKonto.TabStop = false;
            this.gbSaldoKonto.Text = "Saldo - Sachkonto";
            // 
            // ucBetragVorMon
            // 
            this.ucBetragVorMon.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetragVorMon.Location = new System.Drawing.Point(144, 56);
            this.ucBetragVorMon.Name = "ucBetragVorMon";
            this.ucBetragVorMon.Protected = false;
            this.ucBetragVorMon.Size = new System.Drawing.Size(153, 24);
            this.ucBetragVorMon.TabIndex = 1;
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(16, 56);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(121, 22);
            this.label28.TabIndex = 79;
            this.label28.Text = "Vorperiode";
            // 
            // ucBetragGesamt
            // 
            this.ucBetragGesamt.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetragGesamt.Location = new System.Drawing.Point(424, 24);
            this.ucBetragGesamt.Name = "ucBetragGesamt";
            this.ucBetragGesamt.Protected = false;
            this.ucBetragGesamt.Size = new System.Drawing.Size(153, 24);
            this.ucBetragGesamt.TabIndex = 5;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(312, 24);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(144, 22);
            this.label23.TabIndex = 71;
            this.label23.Text = "Gesamt";
            // 
            // tbEröffnung
            // 
            this.tbEröffnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbEröffnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEröffnung.Format = "n2";
            this.tbEröffnung.Location = new System.Drawing.Point(144, 24);
            this.tbEröffnung.MaxLength = 19;
            this.tbEröffnung.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbEröffnung.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbEröffnung.Name = "tbEröffnung";
            this.tbEröffnung.Size = new System.Drawing.Size(135, 21);
            this.tbEröffnung.TabIndex = 0;
            this.tbEröffnung.Text = "0,00";
            this.tbEröffnung.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(16, 24);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(144, 21);
            this.label22.TabIndex = 69;
            this.label22.Text = "Eröffnungswert";
            // 
            // ucBetragVVJahr
            // 
            this.ucBetragVVJahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetragVVJahr.Location = new System.Drawing.Point(424, 152);
            this.ucBetragVVJahr.Name = "ucBetragVVJahr";
            this.ucBetragVVJahr.Protected = false;
            this.ucBetragVVJahr.Size = new System.Drawing.Size(153, 24);
            this.ucBetragVVJahr.TabIndex = 8;
            // 
            // ucBetragVJahr
            // 
            this.ucBetragVJahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetragVJahr.Location = new System.Drawing.Point(424, 120);
            this.ucBetragVJahr.Name = "ucBetragVJahr";
            this.ucBetragVJahr.Protected = false;
            this.ucBetragVJahr.Size = new System.Drawing.Size(153, 24);
            this.ucBetragVJahr.TabIndex = 7;
            // 
            // ucBetragAktJahr
            // 
            this.ucBetragAktJahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetragAktJahr.Location = new System.Drawing.Point(424, 88);
            this.ucBetragAktJahr.Name = "ucBetragAktJahr";
            this.ucBetragAktJahr.Protected = false;
            this.ucBetragAktJahr.Size = new System.Drawing.Size(153, 24);
            this.ucBetragAktJahr.TabIndex = 6;
            // 
            // ucBetragLtzMon
            // 
            this.ucBetragLtzMon.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetragLtzMon.Location = new System.Drawing.Point(144, 152);
            this.ucBetragLtzMon.Name = "ucBetragLtzMon";
            this.ucBetragLtzMon.Protected = false;
            this.ucBetragLtzMon.Size = new System.Drawing.Size(153, 24);
            this.ucBetragLtzMon.TabIndex = 4;
            // 
            // ucBetragFolge
            // 
            this.ucBetragFolge.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetragFolge.Location = new System.Drawing.Point(144, 120);
            this.ucBetragFolge.Name = "ucBetragFolge";
            this.ucBetragFolge.Protected = false;
            this.ucBetragFolge.Size = new System.Drawing.Size(153, 24);
            this.ucBetragFolge.TabIndex = 3;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(312, 152);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(144, 22);
            this.label15.TabIndex = 67;
            this.label15.Text = "Vor Vorjahr";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(312, 120);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(144, 21);
            this.label17.TabIndex = 66;
            this.label17.Text = "Vorjahr";
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(312, 88);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(144, 22);
            this.label19.TabIndex = 65;
            this.label19.Text = "Aktuelles Jahr";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(16, 152);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(144, 22);
            this.label16.TabIndex = 50;
            this.label16.Text = "Letz. Periode Vorjahr";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(16, 120);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(144, 21);
            this.label18.TabIndex = 42;
            this.label18.Text = "Folgeperiode";
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(16, 88);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(121, 22);
            this.label20.TabIndex = 38;
            this.label20.Text = "Aktuelle Periode";
            // 
            // ucBetragAktMon
            // 
            this.ucBetragAktMon.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetragAktMon.Location = new System.Drawing.Point(144, 88);
            this.ucBetragAktMon.Name = "ucBetragAktMon";
            this.ucBetragAktMon.Protected = false;
            this.ucBetragAktMon.Size = new System.Drawing.Size(153, 24);
            this.ucBetragAktMon.TabIndex = 2;
            // 
            // KstKtrBaseForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(984, 701);
            this.Controls.Add(this.tcFormular);
            this.Controls.Add(this.ucSuchPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "KstKtrBaseForm";
            this.Text = "Kostenstelle";
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tabPageKST.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.gbPlanKst.ResumeLayout(false);
            this.gbSaldoKst.ResumeLayout(false);
            this.gbKST.ResumeLayout(false);
            this.tcFormular.ResumeLayout(false);
            this.tabPageKonto.ResumeLayout(false);
            this.gbPlanKonto.ResumeLayout(false);
            this.gbSaldoKonto.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The base form's current record is always the cost centre, never the account assignment.
		/// </summary>
		protected override IDatensatz Datensatz {
			get {
				return aktKostenstelle;
			}
		}

		/// <summary>
		/// The cost-centre page is loaded first. The account page follows only when an account is
		/// selected, since its overload also needs aktKostenstelleKonto.
		/// </summary>
		protected override void MaskenLaden() {
			if(aktKostenstelle != null) {
				MaskeLaden(aktKostenstelle);
			}

			if(aktSachKonto != null) {
				MaskeLaden(aktSachKonto);
			}
		}

		/// <summary>
		/// Fills the cost-centre page and its balance group from the given entry while isLoading is
		/// set.
		/// </summary>
		public void MaskeLaden(Kostenstelle aktKostenstelle) {
			// isLoading stays true while fields are filled so that the change handlers installed
			// on the tab pages do not mark the record as modified by loading alone.
			isLoading = true;

			// The number goes in as text, so the integer box parses it back when the value is read
			// in Speichern.
			this.tbNummer.Text          = aktKostenstelle.Nummer.ToString();
			this.tbBezeichnung.Text     = aktKostenstelle.Bezeichnung;
            this.riText.Text            = aktKostenstelle.Beschreibung;
            this.ucKostenbereich.DatensatzID = this.aktKostenstelle.KostenbereichID;

            // The three plan values and the surcharge rate are copied one to one. The form never
            // derives the overall plan from the yearly plans.
            this.tbPlanAktJahrKst.Value = aktKostenstelle.PlanAktJahr;
			this.tbPlanVorJahrKst.Value = aktKostenstelle.PlanVorjahr;
			this.tbPlanGesamtKst.Value  = aktKostenstelle.PlanGesamt;
            this.tbLohnkostenZuschlagsSatz.Value = aktKostenstelle.LohnkostenZuschlagsSatz;

			// Only "Aktiv" and "Passiv" exist in the status list; any other state leaves the text
			// set to the translated empty string.
			if(aktKostenstelle.Aktiv == true) {
				this.cobStatus.Text = Sprachtools.Translate("Aktiv");
			} else if(aktKostenstelle.Aktiv == false) {
				this.cobStatus.Text = Sprachtools.Translate("Passiv");
			} else {
				this.cobStatus.Text = Sprachtools.Translate("");
			}

			// Balances are computed inside the isLoading window, so filling them does not flag a
			// change either.
			UmsätzeKostenstelle();

			isLoading = false;
		}

		/// <summary>
		/// Fills the account page for the given account while isLoading is set. The account number
		/// is put into both group titles.
		/// </summary>
		public void MaskeLaden(SachKonto aktSachKonto) {
			isLoading = true;

			this.gbSaldoKonto.Text = Sprachtools.Translate("Saldo - Sachkonto {0}", aktSachKonto.KontoNr);
			this.gbPlanKonto.Text  = Sprachtools.Translate("Planvorgabe - Sachkonto {0}", aktSachKonto.KontoNr);

			// Plan figures come from the cost-centre/account assignment, not from the ledger
			// account itself, so aktKostenstelleKonto must be set before this overload is called;
			// KontoAusgewählt creates it first.
			this.tbPlanAktJahrKonto.Value = aktKostenstelleKonto.PlanAktJahr;
			this.tbPlanVorJahrKonto.Value = aktKostenstelleKonto.PlanVorjahr;
			this.tbPlanGesamtKonto.Value  = aktKostenstelleKonto.PlanGesamt;

			UmsätzeKostenstelleSachKonto();

			isLoading = false;
		}

		/// <summary>
		/// Computes the cost-centre balance fields from aktKostenstelle's turnover properties. Only
		/// ApplicationException is caught and reported; any other exception goes to the caller.
		/// </summary>
		public void UmsätzeKostenstelle() {
			try {
				// Total balance = opening value + credit turnover − debit turnover over all
				// periods, e.g. 100 + 500 − 200 = 400. Every other field in this group is credit
				// minus debit for one period only, without the opening value.
				this.ucBetragGesamtKst.Betrag = aktKostenstelle.Eröffnungswert + aktKostenstelle.UmsatzHabenGesamt - aktKostenstelle.UmsatzSollGesamt;
				this.tbEröffnungKst.Value     = aktKostenstelle.Eröffnungswert;

				// Each period field is credit minus debit. For example, a credit of 300 and a
				// debit of 120 in the previous period show 180, and a debit larger than the credit
				// shows a negative value.
				this.ucBetragVorMonKst.Betrag = ((aktKostenstelle.UmsatzHabenVorPeriode) - (aktKostenstelle.UmsatzSollVorPeriode));
				this.ucBetragAktMonKst.Betrag = ((aktKostenstelle.UmsatzHabenAktPeriode) - (aktKostenstelle.UmsatzSollAktPeriode));
				this.ucBetragAktJahrKst.Betrag = ((aktKostenstelle.UmsatzHabenJahr)   - (aktKostenstelle.UmsatzSollJahr));

				this.ucBetragFolgeKst.Betrag = ((aktKostenstelle.UmsatzHabenFolgePeriode) - (aktKostenstelle.UmsatzSollFolgePeriode));
				this.ucBetragLtzMonKst.Betrag    = ((aktKostenstelle.UmsatzHabenLMVorJahr)  - (aktKostenstelle.UmsatzSollLMVorJahr));
				this.ucBetragVJahrKst.Betrag    = ((aktKostenstelle.UmsatzHabenVorJahr)     - (aktKostenstelle.UmsatzSollVorJahr));
				// The year before the previous year is shown as a stored balance, not as credit
				// minus debit, so it has no turnover pair to subtract.
				this.ucBetragVVJahrKst.Betrag   = ((aktKostenstelle.Saldo2VorJahr));

			} catch(System.ApplicationException ex) {
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Same computation for the account assignment. Unlike the cost-centre version, it catches
		/// every exception type.
		/// </summary>
		public void UmsätzeKostenstelleSachKonto() {
			try {

				// Same rule as the cost-centre total, but for the assignment of the current cost
				// centre to the selected ledger account: opening + credit − debit.
				this.ucBetragGesamt.Betrag = (aktKostenstelleKonto.Eröffnungswert + aktKostenstelleKonto.UmsatzHabenGesamt - aktKostenstelleKonto.UmsatzSollGesamt);
				this.tbEröffnung.Value     = aktKostenstelleKonto.Eröffnungswert;

				this.ucBetragVorMon.Betrag = ((aktKostenstelleKonto.UmsatzHabenVorPeriode) - (aktKostenstelleKonto.UmsatzSollVorPeriode));
				this.ucBetragAktMon.Betrag = ((aktKostenstelleKonto.UmsatzHabenAktPeriode) - (aktKostenstelleKonto.UmsatzSollAktPeriode));
				this.ucBetragAktJahr.Betrag = ((aktKostenstelleKonto.UmsatzHabenJahr)   - (aktKostenstelleKonto.UmsatzSollJahr));

				this.ucBetragFolge.Betrag = ((aktKostenstelleKonto.UmsatzHabenFolgePeriode) - (aktKostenstelleKonto.UmsatzSollFolgePeriode));
				this.ucBetragLtzMon.Betrag    = ((aktKostenstelleKonto.UmsatzHabenLMVorJahr)  - (aktKostenstelleKonto.UmsatzSollLMVorJahr));
				this.ucBetragVJahr.Betrag    = ((aktKostenstelleKonto.UmsatzHabenVorJahr)     - (aktKostenstelleKonto.UmsatzSollVorJahr));
				// Any exception here, including a null assignment, clears the account balance
				// fields and is reported.
				this.ucBetragVVJahr.Betrag   = ((aktKostenstelleKonto.Saldo2VorJahr));
			} catch(Exception ex) {
				LeereMaskeLaden(this.gbSaldoKonto);
				FenvitoEvents.Notification(ex.Message);
			}
		}

		/// <summary>
		/// Stores the mode in editiermodus, which UpdateButtons, ControlA and the focus handlers
		/// read. With editable set to true, aktKostenstelle must not be null, because its IsNew
		/// flag is read.
		/// </summary>
		protected override void Editiermodus(bool editable) {
			editiermodus = editable;

			// Every control on both pages is switched first. The lines below then override this
			// for the number, the balance groups and the opening values.
			foreach(TabPage tp in this.tcFormular.TabPages) {
				this.SetEditable(tp, editable);
			}
			if(editable == true) {
				this.buBearbeiten.Enabled = false;
				// The number is editable only while the entry is new; once saved it stays
				// protected.
				this.tbNummer.Protected = !aktKostenstelle.IsNew;
			} else if(this.ActiveListView != null) {
				// Leaving edit mode returns focus to whichever list the base form reports as
				// active, if there is one.
				this.ActiveListView.Focus();
			}

			// Balance groups are always read-only, whatever the edit mode; only the opening values
			// below follow the mode.
			this.SetEditable(this.gbSaldoKonto, false);
			this.SetEditable(this.gbSaldoKst, false);

			this.tbEröffnungKst.Protected = !editable;
			this.tbEröffnung.Protected = !editable;
		}

		/// <summary>
		/// Toolbar for the empty form: only Neu is enabled, and the constructor may switch even
		/// that off.
		/// </summary>
		public void ButtonsStart() {
			this.buNeu.Enabled        = true;
			this.buBearbeiten.Enabled     = false;
			this.buSpeichern.Enabled      = false;
			this.buVerwerfen.Enabled      = false;
			this.buLöschen.Enabled        = false;
			this.buKopieren.Enabled       = false;
		}

		/// <summary>
		/// Derives the toolbar from the current cost centre, its flags and the assignment's
		/// Modified flag.
		/// </summary>
		protected override void UpdateButtons() {

			if(aktKostenstelle != null) {

				this.buBearbeiten.Enabled        = !editiermodus;
				// Saving and discarding are offered when either the cost centre or the selected
				// account assignment has pending changes.
				this.buVerwerfen.Enabled         = (aktKostenstelle.Modified || aktKostenstelle.IsNew || ((aktKostenstelleKonto != null) && (aktKostenstelleKonto.Modified)));
				this.buSpeichern.Enabled         = (aktKostenstelle.Modified || aktKostenstelle.IsNew || ((aktKostenstelleKonto != null) && (aktKostenstelleKonto.Modified)));
				// Deleting and copying need an entry that has already been stored. For a new one,
				// both stay off.
				this.buLöschen.Enabled           = !aktKostenstelle.IsNew;
				this.buKopieren.Enabled          = !aktKostenstelle.IsNew;

			} else {
				this.buNeu.Enabled        = true;
				this.buBearbeiten.Enabled     = false;
				this.buVerwerfen.Enabled      = false;
				this.buSpeichern.Enabled      = false;
				this.buLöschen.Enabled        = false;
				this.buKopieren.Enabled       = false;
			}

			// Runs in both branches so the search-mode button rules from the base form apply after
			// the state above.
			this.PrepareButtons(suche);
		}

		/// <summary>
		/// Clears both pages and the account list and drops every current object, returning the
		/// form to its no-selection state.
		/// </summary>
		private void KeineKostenstelleAusgewählt() {
			// While pageflag is set the edit mode is left unchanged, so switching pages does not
			// drop an ongoing edit.
			if(!pageflag) {
				Editiermodus(false);
			}
			LeereMaskeLaden(this.tcFormular);
			this.ucSuchPanel.KontenListView.Items.Clear();

			// All three references are cleared together; MaskeLaden(SachKonto) depends on
			// aktKostenstelleKonto, so none may outlive the cost centre.
			aktKostenstelle      = null;
			aktKostenstelleKonto = null;
			aktSachKonto         = null;
		}

		/// <summary>
		/// Loads the cost centre with the given ID. If its constructor throws an
		/// ApplicationException, the field keeps its previous value and none of the steps below
		/// run.
		/// </summary>
		private void KostenstelleAusgewählt(int kostenstelleID) {
			try {
				aktKostenstelle = new Kostenstelle(user, kostenstelleID);

				// The account list is filled before kstBebucht is read from its item count. For
				// example, three listed accounts set it to true and an empty list sets it to
				// false.
				ucSuchPanel.KontenListeLaden(kostenstelleID);
				// kstBebucht means the cost centre has at least one assigned account; Löschen
				// refuses to delete such entries.
				if(ucSuchPanel.KontenListView.Items.Count == 0) {
					kstBebucht = false;
				} else {
					kstBebucht = true;
				}

				// Every newly picked cost centre starts with the "all accounts" filter unchecked,
				// and the checkbox becomes visible.
				ucSuchPanel.AlleKonten.Checked = false;
				ucSuchPanel.AlleKonten.Visible = true;

				// Any previously selected account belongs to the old cost centre and is dropped
				// before loading the new one.
				KeinKontoAusgewählt();

				MaskeLaden(aktKostenstelle);
			} catch(System.ApplicationException ex) {
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Builds the assignment from aktKostenstelle and the new account, so a cost centre has to
		/// be current already. The account list is only filled after one has been picked.
		/// </summary>
		private void KontoAusgewählt(int kontoID) {
			try {
				aktSachKonto = new SachKonto(user, kontoID);
				aktKostenstelleKonto = new KstKontoZuordnung(user, aktKostenstelle, aktSachKonto);

				MaskeLaden(aktSachKonto);
			} catch(System.ApplicationException ex) {
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Account plan fields are protected so that no plan value can be typed while no assignment
		/// exists. With pageflag set, the displayed values are kept.
		/// </summary>
		private void KeinKontoAusgewählt() {
			if(!pageflag) {
				LeereMaskeLaden(this.gbSaldoKonto);
				LeereMaskeLaden(this.gbPlanKonto);
			}

			this.tbPlanVorJahrKonto.Protected = true;
			this.tbPlanAktJahrKonto.Protected = true;

			aktKostenstelleKonto = null;
			aktSachKonto         = null;
		}

		/// <summary>
		/// Returns the current cost centre for the caller, for example after a search. It is null
		/// when nothing is selected.
		/// </summary>
		public Kostenstelle GewählteKstKtr {
			get { return aktKostenstelle; }
		}

		#region Buttonroutinen

		/// <summary>
		/// Requires both the New permission and an enabled Neu button. Speicherabfrage must also
		/// agree before the current entry is replaced.
		/// </summary>
		protected override void Neu() {
			if(!PermSet.New || !buNeu.Enabled) {
				return;
			}

			if(Speicherabfrage()) {
				// A new entry of the form's type; its generated number is shown at once.
				aktKostenstelle = new Kostenstelle(user, typ);
				this.tbNummer.Text = aktKostenstelle.Nummer.ToString();
				// inserting suppresses KostenstelleListView_SelectedIndexChanged while the new row
				// is added, so the selection change does not trigger a save prompt or reload the
				// entry.
				this.inserting = true;
				this.ucSuchPanel.KostenstelleListView.InsertNewItem(aktKostenstelle.ID);
				this.ucSuchPanel.KontenListView.Items.Clear();
				aktKostenstelleKonto = null;
				aktSachKonto         = null;
				this.inserting = false;

				// Must follow the assignment above, because Editiermodus(true) reads
				// aktKostenstelle.IsNew to unlock the number.
				Editiermodus(true);

				//sonst kann man Controls bearbeiten, wenn Felder aus KST leer sind

				this.tbPlanVorJahrKonto.Protected = true;
				this.tbPlanAktJahrKonto.Protected = true;
				this.tbEröffnung.Protected = true;
				this.tbPlanGesamtKonto.Protected = true;

				// Fills the remaining fields from the new entry, then updates its list row with
				// number and texts.
				MaskeLaden(aktKostenstelle);
				UpdateListView();
				this.tbNummer.Focus();

				// Marked modified and new after MaskeLaden, so the loading itself cannot reset
				// these flags and Speichern/Verwerfen are enabled.
				aktKostenstelle.Modified = true;
				aktKostenstelle.IsNew = true;

				UpdateButtons();

			}
		}

		/// <summary>
		/// Editiermodus(true) unlocks everything first. One of the two branches then locks the side
		/// that is not being edited.
		/// </summary>
		protected override void Bearbeiten() {
			if(!buBearbeiten.Enabled) {
				return;
			}

			Editiermodus(true);
			this.buBearbeiten.Enabled = false;

			// Editing from the account list with an assignment selected locks all cost-centre
			// fields, so only the account opening and plan values can change.
			if(ucSuchPanel.KontenListView.Focused && aktKostenstelleKonto != null) {
					//Sachkonto Bebucht  -->> reine Plansachkonto Änderung
				this.tbNummer.Protected = true;
				// Each cost-centre field, including plan values, surcharge rate and cost area, is
				// locked in this branch.
				this.cobStatus.Protected = true;
				this.tbBezeichnung.Protected = true;
				this.riText.Protected = true;
				this.tbPlanVorJahrKst.Protected = true;
				this.tbPlanAktJahrKst.Protected = true;
				this.tbPlanGesamtKst.Protected = true;
				this.tbEröffnungKst.Protected = true;
				this.tbLohnkostenZuschlagsSatz.Protected = true;
				this.ucKostenbereich.Protected = true;

				tbEröffnung.Focus();

			} else {
				//Kostenstelle ausgewählt oder Sachkonto unbebucht
				this.tbEröffnung.Protected = true;
				this.tbPlanVorJahrKonto.Protected = true;
				this.tbPlanAktJahrKonto.Protected = true;
				this.tbPlanGesamtKonto.Protected = true;
				tbBezeichnung.Focus();
			}
		}

		/// <summary>
		/// Copies the current entry after a confirmed save prompt. The new row is selected and
		/// editing begins, with Speichern and Verwerfen enabled directly instead of through
		/// UpdateButtons.
		/// </summary>
		protected override void Kopieren() {
			if(!buKopieren.Enabled) {
				return;
			}
			if(!Speicherabfrage()) {
				return;
			}
			try {
				// The copy gets its own ID; the list row uses it as Tag so FindByTag in
				// UpdateListView finds it.
				aktKostenstelle = new Kostenstelle(aktKostenstelle);

				// The row text starts as the ID; UpdateListView then replaces it with number,
				// description and remark.
				ListViewItem neu       = new ListViewItem(aktKostenstelle.ID.ToString());
				neu.Tag                = aktKostenstelle.ID;
				// Prevents the selection change below from reloading or prompting while the copy
				// is being inserted.
				this.inserting         = true;

				this.ucSuchPanel.KostenstelleListView.Items.Add(neu);

				neu.Focused  = true;
				neu.Selected = true;

				inserting    = false;

				MaskeLaden(aktKostenstelle);
				Editiermodus(true);
				UpdateListView();

				buSpeichern.Enabled = true;
				buVerwerfen.Enabled = true;
			} catch(System.ApplicationException ex) {
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Returns true only when the cost centre itself was saved. If any field on either page
		/// fails validation, nothing is written.
		/// </summary>
		protected override bool Speichern() {
			if(!buSpeichern.Enabled) {
				return false;
			}


			foreach(TabPage tp in this.tcFormular.TabPages) {
				if(ValidateAllControls(tp) == false) {
					FenvitoEvents.Notification(Sprachtools.Translate("Eingabe hat das falsche Format!"));
					return false;
				}
			}

			// Without a cost centre there is nothing to save, even though the pages validated.
			if(aktKostenstelle == null) {
				return false;
			}

			try {
				// The account assignment is saved before the cost centre. If the cost centre save
				// then fails, the assignment changes are already stored.
				if(this.aktKostenstelleKonto != null) {
					// The account values are read from the account page fields at save time, not
					// from the assignment's own state.
					aktKostenstelleKonto.PlanAktJahr  = tbPlanAktJahrKonto.Value;
					aktKostenstelleKonto.PlanVorjahr  = tbPlanVorJahrKonto.Value;
					aktKostenstelleKonto.PlanGesamt   = tbPlanGesamtKonto.Value;
					aktKostenstelleKonto.Eröffnungswert = tbEröffnung.Value;
					aktKostenstelleKonto.Save();
					aktKostenstelleKonto.Modified    = false;

					//damit Plan-Werte der KSt und des SachKontos aktualisiert werden
					MaskeLaden(aktSachKonto);
				}

				//Andere Nummer

				if(aktKostenstelle.IsNew && aktKostenstelle.Nummer != this.tbNummer.Value) {

					//Datev-Speicherung mit mehr als 8 nicht möglich
					if(tbNummer.Text.Length > 8) {
						// Only the length of the typed text is checked. For example, "123456789"
						// (nine characters) asks for confirmation, while "12345678" does not.
						// Answering No stops the save.
						if(MessageBox.Show(Sprachtools.Translate("Die von Ihnen eingegebeneNummer ist zu lang für die Datev - Auslagerung!\nFortfahren und trotzdem speichern?"),Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.No) {
							this.tbNummer.Focus();
							return false;
						}
					}

					// On a duplicate the typed number is reverted to the generated one and saving
					// stops before anything of the cost centre is written.
					if(aktKostenstelle.NummerExist(tbNummer.Value) == true) {
						FenvitoEvents.Notification(Sprachtools.Translate("Ihre gewählte Nummer existier bereits."));
						tbNummer.Text = aktKostenstelle.Nummer.ToString();
						tbNummer.Focus();
						return false;
					}
					// The typed number is taken over only after both checks have passed.
					aktKostenstelle.Nummer = tbNummer.Value;
				}

				// Anything other than exactly "Passiv" counts as active, including an empty status
				// text.
				aktKostenstelle.Aktiv = ((cobStatus.Text.Equals("Passiv")) ? false : true);
				aktKostenstelle.Beschreibung = riText.Text;
				aktKostenstelle.Bezeichnung  = tbBezeichnung.Text;

				// Plan values, opening value, surcharge rate and cost area are copied back from
				// the page before the single Save call.
				aktKostenstelle.PlanAktJahr   = tbPlanAktJahrKst.Value;
				aktKostenstelle.PlanVorjahr   = tbPlanVorJahrKst.Value;
				aktKostenstelle.PlanGesamt    = tbPlanGesamtKst.Value;
				aktKostenstelle.Eröffnungswert = tbEröffnungKst.Value;
                aktKostenstelle.LohnkostenZuschlagsSatz = this.tbLohnkostenZuschlagsSatz.Value;
                aktKostenstelle.KostenbereichID = this.ucKostenbereich.DatensatzID;
				aktKostenstelle.Save();


				// Flags are reset only after Save returned; any exception leaves them set so the
				// entry still counts as unsaved.
				aktKostenstelle.Modified = false;
				aktKostenstelle.IsNew = false;

				// Reloads the page from the saved entry, so the fields show exactly what the
				// object now holds.
				MaskeLaden(aktKostenstelle);

				UpdateListView();
				UpdateButtons();

				return true;
			} catch(Exception) {
				FenvitoEvents.Notification(Sprachtools.Translate("Fehler beim Speichern"));
				return false;
			}
		}

		/// <summary>
		/// Discards pending changes of the cost centre and of the account assignment, then leaves
		/// edit mode.
		/// </summary>
		protected override void Verwerfen() {
			if(!buVerwerfen.Enabled) {
				return;
			}

			if((aktKostenstelle != null) && (aktKostenstelle.Modified)) {
				// Reject is followed by a reload, so the fields show the restored values.
				aktKostenstelle.Reject();
				MaskeLaden(aktKostenstelle);
				// A new entry that is discarded has never been saved, so its placeholder row is
				// removed from the list.
				if(aktKostenstelle.IsNew) {
					this.ucSuchPanel.KostenstelleListView.DeleteItem(aktKostenstelle.ID);
				}
			}

			// Account changes are discarded by reloading the account view; both modified flags are
			// then cleared.
			if((aktKostenstelleKonto != null) && (aktKostenstelleKonto.Modified)) {
				MaskeLaden(aktSachKonto);
				aktKostenstelle.Modified      = false;
				aktKostenstelleKonto.Modified = false;

			}

			// Edit mode ends whether or not anything was modified.
			Editiermodus(false);

			UpdateButtons();
		}

		/// <summary>
		/// Asks before deleting, with No as the default button. An ApplicationException from Delete
		/// is shown as a message, and nothing below the call runs.
		/// </summary>
		protected override void Löschen() {
			if(!buLöschen.Enabled) {
				return;
			}

			// Only cost centres without assigned accounts can be deleted.
			if(!kstBebucht) {
				try {

					if(MessageBox.Show(this, Sprachtools.Translate("{0} wirklich löschen?",this.Text),Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
						aktKostenstelle.Delete();
					} else {
						return;
					}

					this.ucSuchPanel.KostenstelleListView.Focus();

					// The row is removed only while still selected; if no selection remains
					// afterwards the form is cleared and focus returns to the search field.
					if(ucSuchPanel.KostenstelleListView.SelectedIndices.Count > 0 ) {
						//Selektierte Zeile löschen

						this.ucSuchPanel.KostenstelleListView.DeleteItem(aktKostenstelle.ID);
					}

					// Keine Zeile mehr vorhanden
					if(ucSuchPanel.KostenstelleListView.SelectedIndices.Count == 0 ) {
						// Maske clearen

						LeereMaskeLaden(tcFormular);
						aktKostenstelle = null;

						this.ucSuchPanel.SuchfeldFokussieren();
					}

				} catch(System.ApplicationException ex) {

					MessageBox.Show(Sprachtools.Translate("{0} kann nicht gelöscht werden!\n{1}",this.Text,ex.Message));
				}
			} else {
					MessageBox.Show(Sprachtools.Translate("{0} kann nicht gelöscht werden!\n{1} wurde bebucht.",this.Text,this.Text));
			}

			// Runs in every path. After a cleared form, aktKostenstelle is null, so UpdateButtons
			// falls into its no-selection branch.
			UpdateButtons();
		}

		protected override void Drucken() {}

		protected override void Schnelldrucken() {}

		#endregion

		/// <summary>
		/// Flips the "all accounts" checkbox, which in turn raises AlleKonten_CheckedChanged, then
		/// puts focus back on the cost-centre list.
		/// </summary>
		public void ControlA() {
			// Toggling "all accounts" is ignored without a cost centre or while editing.
			if(aktKostenstelle == null || editiermodus == true) {
				return;
			}
			if(ucSuchPanel.AlleKonten.Checked) {
				ucSuchPanel.AlleKonten.Checked = false;
			} else {
				ucSuchPanel.AlleKonten.Checked = true;
			}
			ucSuchPanel.KostenstelleListView.Focus();
		}

		/// <summary>
		/// Every other key goes to the base form's handling unchanged.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg,Keys keyData) {
			switch(keyData) {
				// Ctrl+A is taken here so it toggles the account filter instead of reaching the
				// focused control.
				case Keys.Control | Keys.A :
					ControlA();
					return true;
				default:
					return base.ProcessCmdKey(ref msg, keyData);
			}
		}

		/// <summary>
		/// Looks up the current cost centre's row by its ID in Tag and writes number, description
		/// and remark into the first three columns. aktKostenstelle must not be null. If no row
		/// carries that ID, nothing changes.
		/// </summary>
		public void UpdateListView() {
			ListViewItem lvi = this.ucSuchPanel.KostenstelleListView.FindByTag(aktKostenstelle.ID);

			if(lvi != null) {
				// Pads the row with empty sub-items up to the column count so the three indexed
				// assignments below cannot go out of range on a freshly inserted row.
				while(lvi.SubItems.Count < this.ucSuchPanel.KostenstelleListView.Columns.Count) {
					lvi.SubItems.Add("");
				}
				lvi.SubItems[0].Text = aktKostenstelle.Nummer.ToString();
				lvi.SubItems[1].Text = aktKostenstelle.Bezeichnung;
				lvi.SubItems[2].Text = aktKostenstelle.Beschreibung;
			}

		}

		#region EventHandler

		/// <summary>
		/// A row selection loads the cost centre whose ID is stored in the row's Tag. An empty
		/// selection clears the form.
		/// </summary>
		public void KostenstelleListView_SelectedIndexChanged(object sender, System.EventArgs e) {

			// Skipped while a row is being inserted by Neu or Kopieren.
			if(inserting == true)
				return;

			// Speicherabfrage returning false keeps the current entry and ignores the new
			// selection.
			if(Speicherabfrage()) {
				if(ucSuchPanel.KostenstelleListView.SelectedItems.Count != 0) {
					if(!pageflag) {
						Editiermodus(false);
					}
					// Row Tags hold the cost-centre ID as a boxed int, so the cast fails for rows
					// tagged otherwise.
					KostenstelleAusgewählt((int) this.ucSuchPanel.KostenstelleListView.SelectedItems[0].Tag);
				} else {
					KeineKostenstelleAusgewählt();
				}

				UpdateButtons();
			}
		}

		/// <summary>
		/// Loads the selected account's assignment to the current cost centre, or clears the
		/// account page when the selection is empty.
		/// </summary>
		public void KontenListView_SelectedIndexChanged(object sender, System.EventArgs e) {
			if(Speicherabfrage()) {
				if(ucSuchPanel.KontenListView.SelectedItems.Count != 0) {
					if(!pageflag) {
						Editiermodus(false);
					}
					KontoAusgewählt((int)ucSuchPanel.KontenListView.SelectedItems[0].Tag);
					// Marks the account group of the search panel as active after an account has
					// been loaded.
					ucSuchPanel.KontoGroupBox.Activated = true;
				} else {
					KeinKontoAusgewählt();
				}

				UpdateButtons();
				// Deleting is never offered while an account is the current selection, even after
				// UpdateButtons enabled it.
				buLöschen.Enabled = false;
			}
		}

		/// <summary>
		/// Activating a row only starts editing when Bearbeiten finds its button enabled.
		/// </summary>
		public void KostenstelleListView_ItemActivate(object sender, System.EventArgs e) {
			Bearbeiten();
		}

		/// <summary>
		/// Same route for the account list. Bearbeiten then sees the focused account list and locks
		/// the cost-centre fields.
		/// </summary>
		public void KontenListView_ItemActivate(object sender, System.EventArgs e) {
			Bearbeiten();
		}

		/// <summary>
		/// Only the case of turning the filter off with an empty list is handled here.
		/// </summary>
		public void AlleKonten_CheckedChanged(object sender, System.EventArgs e) {
			// When the filter is turned off and no assigned accounts remain, the account selection
			// is dropped so no stale assignment stays current.
			if(!ucSuchPanel.AlleKonten.Checked && ucSuchPanel.KontenListView.Items.Count == 0) {
				aktSachKonto = null;
				aktKostenstelleKonto = null;
				ucSuchPanel.KostenstelleListView.Focus();
			}
		}

		/// <summary>
		/// Got-focus handler for the cost-centre detail group.
		/// </summary>
		private void gbKST_GotFocus(object sender, System.EventArgs e) {
			// While editing, focus in the form deactivates both search groups so the list
			// selection cannot be changed mid-edit.
			if(aktKostenstelle != null && editiermodus == true) {
				this.ucSuchPanel.KontoGroupBox.Activated = false;
				this.ucSuchPanel.KostenstelleGroupBox.Activated = false;
			}
		}

		private void gbKST_LostFocus(object sender, System.EventArgs e) {
			if(aktKostenstelle == null) {
				return;
			}
		}

		/// <summary>
		/// Unlike the cost-centre groups, this handler checks the account, so it only locks the
		/// panel while an account is selected.
		/// </summary>
		private void gbPlanKonto_GotFocus(object sender, System.EventArgs e) {
			if(aktSachKonto != null && editiermodus == true) {
				this.ucSuchPanel.KontoGroupBox.Activated = false;
				this.ucSuchPanel.KostenstelleGroupBox.Activated = false;
			}
		}

		private void gbPlanKonto_LostFocus(object sender, System.EventArgs e) {
			if(aktSachKonto == null) {
				return;
			}
		}

		/// <summary>
		/// Same locking rule as gbKST_GotFocus, for the cost-centre plan group.
		/// </summary>
		private void gbPlanKst_GotFocus(object sender, System.EventArgs e) {
			if(aktKostenstelle != null && editiermodus == true) {
				this.ucSuchPanel.KontoGroupBox.Activated = false;
				this.ucSuchPanel.KostenstelleGroupBox.Activated = false;
			}
		}

		private void gbPlanKst_LostFocus(object sender, System.EventArgs e) {
			if(aktKostenstelle == null) {
				return;
			}
		}
		#endregion
	}
}
