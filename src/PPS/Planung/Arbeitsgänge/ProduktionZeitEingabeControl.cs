/*
 * A Windows Forms control for editing the production times held in a Zeitobjekt: setup, machine,
 * labour, waiting and transition time, each a value with a time unit, plus a whole labour
 * percentage and a brutto/netto flag. Init fills the fields while loading is set, so no handler
 * writes back during that fill. Once EditMode is on, the Validating handlers copy changed values
 * into the Zeitobjekt and raise MyValidating. Machine time, percentage and labour time are linked:
 * changing machine time or the percentage recomputes labour time, and changing labour time
 * recomputes the percentage. The shared textChanged flag keeps these handlers from setting one
 * another off in a loop. The brutto/netto button opens a dialog for machine time and day ratios,
 * and its results are applied only on OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Construction only loads designer defaults. Callers must call Init with a Zeitobjekt and then
	/// set EditMode true before any input reaches the Zeitobjekt.
	/// </summary>
	public class ProduktionZeitEingabeControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Whole labour percentage from 0 to 999, limited to three digits and starting at 100; it
		/// links labour time to machine time.
		/// </summary>
		private WindowsControlLibrary.IntegerTextBox tbFaktorLohn;
		private WindowsControlLibrary.FenvitoLabel label17;
		private System.Windows.Forms.PictureBox pictureBox1;
		private WindowsControlLibrary.FenvitoLabel label16;
		private WindowsControlLibrary.FenvitoLabel label15;
		private WindowsControlLibrary.FenvitoLabel label14;
		private WindowsControlLibrary.FenvitoLabel label13;
		private WindowsControlLibrary.FenvitoLabel label9;
		/// <summary>
		/// Machine time field; both its ContentChanged and its Leave events recompute the labour
		/// time.
		/// </summary>
		private WindowsControlLibrary.EinheitenControl ucTSMasch;
		private WindowsControlLibrary.FenvitoLabel label7;
        private WindowsControlLibrary.EinheitenControl ucTA;
		private WindowsControlLibrary.FenvitoLabel labelRüstzeit;
		private WindowsControlLibrary.FenvitoLabel label10;
		private WindowsControlLibrary.EinheitenControl ucÜZ;
        private WindowsControlLibrary.EinheitenControl ucWZ;
		private WindowsControlLibrary.FenvitoLabel labelWartezeit;
        /// <summary>
        /// Labour time field; each content change recomputes the percentage in tbFaktorLohn.
        /// </summary>
        private WindowsControlLibrary.EinheitenControl ucTSLohn;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		public ProduktionZeitEingabeControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			#region Abbruch Config nicht laden
			// Without a logged-on user, for example in the designer, units and configuration are
			// not loaded and min may stay null.
			if(User.Current == null)
				return;
			#endregion
			// min is static, so unit 12 is looked up once and shared by all instances.
			if (min == null) 
			{
				min = Einheiten.GetEinheitByID(12);
			}
            // Supplies the number of decimal places that every time field allows.
            FenvitoEinrichtung einr = FenvitoEinrichtung.GetEinrichtung();
			// Blocks the change handlers while the default units are assigned.
			loading = true;
			ucWZ.EinheitKategorie = EinheitKategorie.Zeit;
			ucTA.EinheitKategorie = EinheitKategorie.Zeit;
			ucTSLohn.EinheitKategorie = EinheitKategorie.Zeit;
			ucÜZ.EinheitKategorie = EinheitKategorie.Zeit;
			ucTSMasch.EinheitKategorie = EinheitKategorie.Zeit;
            // Each field gets its own new WertEinheit instance rather than one shared object.
            ucWZ.WertEinheit = new WertEinheit(min);
            ucTA.WertEinheit = new WertEinheit(min);
            ucTSLohn.WertEinheit = new WertEinheit(min);
            ucÜZ.WertEinheit = new WertEinheit(min);
            ucTSMasch.WertEinheit = new WertEinheit(min);
			loading = false;

			ucTA.MaxLength = 14;
			ucTSLohn.MaxLength = 14;
			ucTSMasch.MaxLength = 14;
			ucWZ.MaxLength = 14;
			ucÜZ.MaxLength = 14;
			ucTA.MaxNachkommaStellen = einr.ZeitangabenNKS;
			ucTSLohn.MaxNachkommaStellen = einr.ZeitangabenNKS;
			ucTSMasch.MaxNachkommaStellen = einr.ZeitangabenNKS;
			ucWZ.MaxNachkommaStellen = einr.ZeitangabenNKS;
			ucÜZ.MaxNachkommaStellen = einr.ZeitangabenNKS;

			ucTA.MaxValue = 999999999999M;
			ucTSLohn.MaxValue = 999999999999M;
			ucTSMasch.MaxValue = 999999999999M;
			ucWZ.MaxValue = 999999999999M;
			ucÜZ.MaxValue = 999999999999M;
			ucTA.MinValue = 0;
			ucTSLohn.MinValue = 0;
            ucTSMasch.MinValue = 0;
			ucWZ.MinValue = 0;
			ucÜZ.MinValue = 0;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private WindowsControlLibrary.FenvitoCheckBox cbTSMaschBruttoNetto;
        private WindowsControlLibrary.FenvitoLabel laAuswertungImLEF;
        private FenvitoButton buBruttoNetto;

		/// <summary>
		/// Besides layout, the wiring here sets up the links: ucTSMasch recomputes labour time on
		/// ContentChanged and Leave, ucTSLohn recomputes the percentage on ContentChanged, and
		/// tbFaktorLohn recomputes labour time on TextChanged.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProduktionZeitEingabeControl));
			this.tbFaktorLohn = new WindowsControlLibrary.IntegerTextBox();
			this.label17 = new WindowsControlLibrary.FenvitoLabel();
			this.label16 = new WindowsControlLibrary.FenvitoLabel();
			this.label15 = new WindowsControlLibrary.FenvitoLabel();
			this.label14 = new WindowsControlLibrary.FenvitoLabel();
			this.label13 = new WindowsControlLibrary.FenvitoLabel();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.ucTSMasch = new WindowsControlLibrary.EinheitenControl();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.ucTA = new WindowsControlLibrary.EinheitenControl();
			this.labelRüstzeit = new WindowsControlLibrary.FenvitoLabel();
			this.label10 = new WindowsControlLibrary.FenvitoLabel();
			this.ucÜZ = new WindowsControlLibrary.EinheitenControl();
			this.ucWZ = new WindowsControlLibrary.EinheitenControl();
			this.labelWartezeit = new WindowsControlLibrary.FenvitoLabel();
			this.ucTSLohn = new WindowsControlLibrary.EinheitenControl();
			this.cbTSMaschBruttoNetto = new WindowsControlLibrary.FenvitoCheckBox();
            this.laAuswertungImLEF = new WindowsControlLibrary.FenvitoLabel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.buBruttoNetto = new WindowsControlLibrary.FenvitoButton();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// tbFaktorLohn
			// 
			this.tbFaktorLohn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbFaktorLohn.Location = new System.Drawing.Point(248, 162);
			this.tbFaktorLohn.MaxLength = 3;
			this.tbFaktorLohn.MaxValue = 999;
			this.tbFaktorLohn.MinValue = 0;
			this.tbFaktorLohn.Name = "tbFaktorLohn";
			this.tbFaktorLohn.Size = new System.Drawing.Size(56, 21);
			this.tbFaktorLohn.TabIndex = 4;
			this.tbFaktorLohn.Value = 100;
			this.tbFaktorLohn.Validating += new System.ComponentModel.CancelEventHandler(this.tbFaktorLohn_Validating);
			this.tbFaktorLohn.TextChanged += new System.EventHandler(this.tbFaktorLohn_TextChanged);
			// 
			// label17
			// 
			this.label17.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label17.Location = new System.Drawing.Point(312, 76);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(264, 32);
			this.label17.TabIndex = 28;
			this.label17.Text = "bezogen auf die einzurichtende Maschine bzw. Arbeitsplatz und den/die Einrichter";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label16.Location = new System.Drawing.Point(312, 164);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(263, 15);
			this.label16.TabIndex = 26;
			this.label16.Text = "% zur TS der Maschine bzw. des Arbeitsplatzes";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label15.Location = new System.Drawing.Point(0, 164);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(191, 15);
			this.label15.TabIndex = 25;
			this.label15.Text = "Anteil der Lohn- bzw. Arbeitskräfte";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label14.Location = new System.Drawing.Point(312, 192);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(247, 15);
			this.label14.TabIndex = 23;
			this.label14.Text = "bezogen auf die Lohn- bzw. die Arbeitskräfte";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label13.Location = new System.Drawing.Point(0, 192);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(157, 15);
			this.label13.TabIndex = 22;
			this.label13.Text = "Bearbeitungszeit (TS-Lohn)";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label9.Location = new System.Drawing.Point(0, 112);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(165, 15);
			this.label9.TabIndex = 21;
			this.label9.Text = "Bearbeitungszeit (TS-Masch)";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucTSMasch
			// 
			this.ucTSMasch.ComboboxProtected= false;
			this.ucTSMasch.EinheitenListe = null;
			this.ucTSMasch.Location = new System.Drawing.Point(168, 108);
			this.ucTSMasch.Name = "ucTSMasch";
			this.ucTSMasch.Protected = false;
			this.ucTSMasch.Size = new System.Drawing.Size(136, 24);
			this.ucTSMasch.TabIndex = 1;
			this.ucTSMasch.TbWertForeColor= System.Drawing.SystemColors.ControlText;
			this.ucTSMasch.TextboxProtected= false;
			this.ucTSMasch.TextboxProtectedSperre= false;
			this.ucTSMasch.Validating += new System.ComponentModel.CancelEventHandler(this.ucTSMasch_Validating);
			this.ucTSMasch.ContentChanged += new System.EventHandler(this.ucTSMasch_ContentChanged);
			this.ucTSMasch.Leave += new System.EventHandler(this.ucTSMasch_ContentChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(312, 112);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(267, 15);
			this.label7.TabIndex = 20;
			this.label7.Text = "bezogen auf die Maschine bzw. den Arbeitsplatz";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucTA
			// 
			this.ucTA.ComboboxProtected= false;
			this.ucTA.EinheitenListe = null;
			this.ucTA.Location = new System.Drawing.Point(168, 80);
			this.ucTA.Name = "ucTA";
			this.ucTA.Protected = false;
			this.ucTA.Size = new System.Drawing.Size(136, 24);
			this.ucTA.TabIndex = 0;
			this.ucTA.TbWertForeColor= System.Drawing.SystemColors.ControlText;
			this.ucTA.TextboxProtected= false;
			this.ucTA.TextboxProtectedSperre= false;
			this.ucTA.Validating += new System.ComponentModel.CancelEventHandler(this.ucTA_Validating);
			// 
			// labelRüstzeit
			// 
			this.labelRüstzeit.AutoSize = true;
			this.labelRüstzeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.labelRüstzeit.Location = new System.Drawing.Point(0, 84);
			this.labelRüstzeit.Name = "labelRüstzeit";
			this.labelRüstzeit.Size = new System.Drawing.Size(76, 15);
			this.labelRüstzeit.TabIndex = 13;
			this.labelRüstzeit.Text = "Rüstzeit (TA)";
			this.labelRüstzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label10.Location = new System.Drawing.Point(312, 220);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(114, 15);
			this.label10.TabIndex = 18;
			this.label10.Text = "Übergangszeit (ÜZ)";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucÜZ
			// 
			this.ucÜZ.ComboboxProtected= false;
			this.ucÜZ.EinheitenListe = null;
			this.ucÜZ.Location = new System.Drawing.Point(448, 216);
			this.ucÜZ.Name = "ucÜZ";
			this.ucÜZ.Protected = false;
			this.ucÜZ.Size = new System.Drawing.Size(136, 24);
			this.ucÜZ.TabIndex = 9;
			this.ucÜZ.TbWertForeColor= System.Drawing.SystemColors.ControlText;
			this.ucÜZ.TextboxProtected= false;
			this.ucÜZ.TextboxProtectedSperre= false;
			this.ucÜZ.Validating += new System.ComponentModel.CancelEventHandler(this.ucÜZ_Validating);
			// 
			// ucWZ
			// 
			this.ucWZ.ComboboxProtected= false;
			this.ucWZ.EinheitenListe = null;
			this.ucWZ.Location = new System.Drawing.Point(168, 216);
			this.ucWZ.Name = "ucWZ";
			this.ucWZ.Protected = false;
			this.ucWZ.Size = new System.Drawing.Size(136, 24);
			this.ucWZ.TabIndex = 7;
			this.ucWZ.TbWertForeColor= System.Drawing.SystemColors.ControlText;
			this.ucWZ.TextboxProtected= false;
			this.ucWZ.TextboxProtectedSperre= false;
			this.ucWZ.Validating += new System.ComponentModel.CancelEventHandler(this.ucWZ_Validating);
			// 
			// labelWartezeit
			// 
			this.labelWartezeit.AutoSize = true;
			this.labelWartezeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.labelWartezeit.Location = new System.Drawing.Point(0, 220);
			this.labelWartezeit.Name = "labelWartezeit";
			this.labelWartezeit.Size = new System.Drawing.Size(86, 15);
			this.labelWartezeit.TabIndex = 17;
			this.labelWartezeit.Text = "Wartezeit (WZ)";
			this.labelWartezeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucTSLohn
			// 
			this.ucTSLohn.ComboboxProtected= false;
			this.ucTSLohn.EinheitenListe = null;
			this.ucTSLohn.Location = new System.Drawing.Point(168, 188);
			this.ucTSLohn.Name = "ucTSLohn";
			this.ucTSLohn.Protected = false;
			this.ucTSLohn.Size = new System.Drawing.Size(136, 24);
			this.ucTSLohn.TabIndex = 6;
			this.ucTSLohn.TbWertForeColor= System.Drawing.SystemColors.ControlText;
			this.ucTSLohn.TextboxProtected= false;
			this.ucTSLohn.TextboxProtectedSperre= false;
			this.ucTSLohn.Validating += new System.ComponentModel.CancelEventHandler(this.ucTSLohn_Validating);
			this.ucTSLohn.ContentChanged += new System.EventHandler(this.ucTSLohn_ContentChanged);
			// 
			// cbTSMaschBruttoNetto
			// 
			this.cbTSMaschBruttoNetto.AutoSize = true;
			this.cbTSMaschBruttoNetto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cbTSMaschBruttoNetto.Location = new System.Drawing.Point(2, 138);
			this.cbTSMaschBruttoNetto.Name = "cbTSMaschBruttoNetto";
			this.cbTSMaschBruttoNetto.Size = new System.Drawing.Size(149, 19);
			this.cbTSMaschBruttoNetto.TabIndex = 2;
			this.cbTSMaschBruttoNetto.Text = "Brutto/Netto-Verhältnis";
			this.cbTSMaschBruttoNetto.UseVisualStyleBackColor = true;
			this.cbTSMaschBruttoNetto.CheckedChanged += new System.EventHandler(this.cbTSMaschBruttoNetto_CheckedChanged);
			// 
			// laAuswertungImLEF
			// 
			this.laAuswertungImLEF.AutoSize = true;
			this.laAuswertungImLEF.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.laAuswertungImLEF.Location = new System.Drawing.Point(312, 138);
			this.laAuswertungImLEF.Name = "laAuswertungImLEF";
			this.laAuswertungImLEF.Size = new System.Drawing.Size(231, 15);
			this.laAuswertungImLEF.TabIndex = 31;
			this.laAuswertungImLEF.Text = "Auswertung im Modul \'Leitstand manuell\'";
			this.laAuswertungImLEF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(584, 76);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 3;
			this.pictureBox1.TabStop = false;
			// 
			// buBruttoNetto
			// 
			this.buBruttoNetto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.buBruttoNetto.Location = new System.Drawing.Point(168, 134);
            this.buBruttoNetto.Name = "buBruttoNetto";
            this.buBruttoNetto.Size = new System.Drawing.Size(136, 23);
            this.buBruttoNetto.TabIndex = 32;
            this.buBruttoNetto.Text = "bearbeiten";
            this.buBruttoNetto.UseVisualStyleBackColor = true;
            this.buBruttoNetto.Click += new System.EventHandler(this.buBruttoNetto_Click);
			// 
			// ProduktionZeitEingabeControl
			// 
			this.Controls.Add(this.buBruttoNetto);
			this.Controls.Add(this.laAuswertungImLEF);
			this.Controls.Add(this.cbTSMaschBruttoNetto);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.ucÜZ);
			this.Controls.Add(this.ucWZ);
			this.Controls.Add(this.labelWartezeit);
			this.Controls.Add(this.ucTSLohn);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.ucTSMasch);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.tbFaktorLohn);
			this.Controls.Add(this.ucTA);
			this.Controls.Add(this.labelRüstzeit);
			this.Name = "ProduktionZeitEingabeControl";
			this.Size = new System.Drawing.Size(584, 240);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Backing delegate for MyValidating; every raise first checks it for null, so without
		/// subscribers nothing is called.
		/// </summary>
		event CancelEventHandler myValidating;
		/// <summary>
		/// Raised with null args after a value has actually changed in the Zeitobjekt; handlers
		/// must not use the args.
		/// </summary>
		public event CancelEventHandler MyValidating 
		{
			add
			{
				myValidating += value;
			}
			remove
			{
				myValidating -= value;
			}
		}


		/// <summary>
		/// Assigned only in Init. While it is null, every handler in the class returns without
		/// doing anything.
		/// </summary>
		private Zeitobjekt zeitObjekt;
		public Zeitobjekt ZeitObjekt {get {return zeitObjekt;}}
		/// <summary>
		/// True while the constructor assigns default units and while Init fills the fields.
		/// </summary>
		private bool loading;
		/// <summary>
		/// Starts false, so a new control ignores input until EditMode is set.
		/// </summary>
		private bool editMode = false;
		/// <summary>
		/// Write-only. Protects all inputs while false, and every handler ignores changes then.
		/// </summary>
		public bool EditMode
		{
			// The button is disabled rather than protected; buBruttoNetto_Click checks editMode
			// again on its own.
			set
			{
				this.editMode = value;

                this.ucTA.Protected = !editMode;
				this.ucTSLohn.Protected = !editMode;
				this.ucTSMasch.Protected = !editMode;
				this.ucWZ.Protected = !editMode;
				this.ucÜZ.Protected = !editMode;
				this.cbTSMaschBruttoNetto.Protected = !editMode;
				this.tbFaktorLohn.Protected = !editMode;
				this.buBruttoNetto.Enabled = editMode;
			}
		}

		/// <summary>
		/// Fills the fields from the Zeitobjekt. A missing time shows as an empty value in min. It
		/// throws if zeitObjekt is null.
		/// </summary>
		public void Init(Zeitobjekt zeitObjekt)
		{
			if(zeitObjekt == null)
				throw new System.ApplicationException(Sprachtools.Translate("Zeitobjekt muss referenziert sein damit das Zeitcontrol initialisiert werden kann!"));

			// loading suppresses the Validating and ContentChanged handlers, so filling the fields
			// does not write back or raise MyValidating.
			this.loading = true;

			this.zeitObjekt = zeitObjekt;

            this.ucTA.WertEinheit = this.zeitObjekt.TA == null ? new WertEinheit(min) : this.zeitObjekt.TA;
            this.ucTSMasch.WertEinheit = this.zeitObjekt.TSMasch == null ? new WertEinheit(min) : this.zeitObjekt.TSMasch;
            this.ucTSLohn.WertEinheit = this.zeitObjekt.TSLohn == null ? new WertEinheit(min) : this.zeitObjekt.TSLohn;
            this.ucWZ.WertEinheit = this.zeitObjekt.Wartezeit == null ? new WertEinheit(min) : this.zeitObjekt.Wartezeit ;
            this.ucÜZ.WertEinheit = this.zeitObjekt.Transportzeit == null ? new WertEinheit(min) : this.zeitObjekt.Transportzeit;
			// tbFaktorLohn_TextChanged returns here because loading is true, so labour time is not
			// recomputed from the stored percentage.
			this.tbFaktorLohn.Value = this.zeitObjekt.FaktorLohnTS;
			// Setting Checked raises cbTSMaschBruttoNetto_CheckedChanged, which returns early
			// because loading is true.
			this.cbTSMaschBruttoNetto.Checked = this.zeitObjekt.TSMaschNettoEnabled;

			this.loading = false;
		}

		/// <summary>
		/// Writes the setup time back. The three guards make it do nothing before Init, outside
		/// edit mode and while loading; the other validators follow the same pattern.
		/// </summary>
		private void ucTA_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.zeitObjekt == null || !editMode || loading)
				return;

			try
			{
				// The comparison uses the WertEinheit != operator; only a difference writes the
				// value and notifies.
				if(this.zeitObjekt.TA != this.ucTA.WertEinheit)
				{
					this.zeitObjekt.TA = this.ucTA.WertEinheit;

					if(this.myValidating != null)
						myValidating.Invoke(this, null);
				}
			}
			catch(Exception ex) 
			{
				FenvitoEvents.Notification(ex);
				// A rejected value keeps focus in the field after the notification.
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Besides the machine time, this copies the brutto/netto checkbox state and then chains
		/// into the labour time validation.
		/// </summary>
		private void ucTSMasch_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.zeitObjekt == null || !editMode || loading)
				return;

			try 
			{
				// The brutto/netto flag is taken over on every validation, even when the machine
				// time itself has not changed.
				this.zeitObjekt.TSMaschNettoEnabled = this.cbTSMaschBruttoNetto.Checked;

				if(this.zeitObjekt.TSMasch != this.ucTSMasch.WertEinheit)
				{
					this.zeitObjekt.TSMasch = this.ucTSMasch.WertEinheit;
					if(this.myValidating != null)
						myValidating.Invoke(this, null);

                    // A changed machine time also shifts the labour time, so the labour value is
                    // written back as well. e is passed on, so an error there cancels this validation.
                    this.ucTSLohn_Validating(this, e);
				}
			}
			catch(Exception ex) 
			{
				FenvitoEvents.Notification(ex);
				e.Cancel = true;
			}
		}	

		/// <summary>
		/// Also reached from ucTSMasch_Validating. In that case it stores the labour time that
		/// ucTSMasch_ContentChanged recomputed, so a single edit can raise MyValidating twice.
		/// </summary>
		private void ucTSLohn_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.zeitObjekt == null || !editMode || loading)
				return;

			try 
			{
				if(this.zeitObjekt.TSLohn != this.ucTSLohn.WertEinheit)
				{
					this.zeitObjekt.TSLohn = this.ucTSLohn.WertEinheit;
					if(this.myValidating != null)
						myValidating.Invoke(this, null);
				}
			}
			catch(Exception ex) 
			{
				FenvitoEvents.Notification(ex);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Stores the flag as soon as it is toggled, in addition to the copy that
		/// ucTSMasch_Validating takes.
		/// </summary>
		private void cbTSMaschBruttoNetto_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.loading)
				return;

			// Protected, disabled or loading states must not change the Zeitobjekt, because
			// Checked is also set from code.
			if(this.cbTSMaschBruttoNetto.Protected)
				return;

			if(!cbTSMaschBruttoNetto.Enabled)
				return;

			if(this.zeitObjekt == null)
				return;

			this.zeitObjekt.TSMaschNettoEnabled = this.cbTSMaschBruttoNetto.Checked;
		}

		/// <summary>
		/// Same pattern as ucTA_Validating, applied to the waiting time.
		/// </summary>
		private void ucWZ_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.zeitObjekt == null || !editMode || loading)
				return;

			try
			{
				if(this.zeitObjekt.Wartezeit != this.ucWZ.WertEinheit)
				{
					this.zeitObjekt.Wartezeit = this.ucWZ.WertEinheit;

					if(this.myValidating != null)
						myValidating.Invoke(this, null);
				}
			}
			catch(Exception ex) 
			{
				FenvitoEvents.Notification(ex);
				e.Cancel = true;
			}
		}

        /// <summary>
        /// Same pattern again, for the transition time, which the Zeitobjekt stores as
        /// Transportzeit.
        /// </summary>
        private void ucÜZ_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.zeitObjekt == null || !editMode || loading)
                return;

            try
            {
                if (this.zeitObjekt.Transportzeit != this.ucÜZ.WertEinheit)
                {
                    this.zeitObjekt.Transportzeit = this.ucÜZ.WertEinheit;

                    if (this.myValidating != null)
                        myValidating.Invoke(this, null);
                }
            }
            catch (Exception ex) 
            {
                FenvitoEvents.Notification(ex);
                e.Cancel = true;
            }
        }

		private void tbFaktorLohn_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // Unlike the other validators this one has no loading check, so setting Value in Init
            // can reach the Zeitobjekt only if editMode is already on.
            if (this.zeitObjekt == null || !editMode)
                return;

			// An OverflowException is swallowed without cancelling, so focus may leave the field.
			// Any other error is shown and cancels.
			try 
			{
				if(this.zeitObjekt.FaktorLohnTS != this.tbFaktorLohn.Value) 
				{
					this.zeitObjekt.FaktorLohnTS = this.tbFaktorLohn.Value;
					if(this.myValidating != null)
						myValidating.Invoke(this, null);
				}
            }
			catch(OverflowException)
			{
			}
			catch(Exception ex) 
			{
				FenvitoEvents.Notification(ex);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Recomputes the percentage from labour and machine time whenever the labour field
		/// changes, then stores the three times.
		/// </summary>
		private void ucTSLohn_ContentChanged(object sender, System.EventArgs e)
		{
			if(this.loading)
				return;

			if(this.zeitObjekt == null || !editMode)
				return;

			// Without a machine time there is no base for the percentage.
			if(ucTSMasch.WertEinheit == null)
				return;

            // Set before tbFaktorLohn.Value is written so tbFaktorLohn_TextChanged returns early;
            // otherwise it would recompute labour time from the truncated percent and overwrite
            // what the user is typing.
            this.textChanged = true;

			// Any error in the calculation is swallowed and the fields stay as they are. The
			// finally block always clears textChanged, so later edits are not blocked.
			try 
			{
                WertEinheit tsm = this.ucTSMasch.WertEinheit;
                WertEinheit tsl = new WertEinheit(this.ucTSLohn.ValueWithoutValidating, this.ucTSLohn.EinheitWithoutValidating).ConvertTo(tsm.AktEinheit, true);
                                
                // Labour share as a whole percent of machine time, with labour time first
                // converted to the machine time's unit. Example: machine 2 h, labour 90 min
                // converts to 1.5 h, 100 * 1.5 / 2 = 75. The cast to int truncates, so 33.9
                // becomes 33.
                decimal result = 100 * WertEinheit.Dividieren(tsl, tsm, false, false);
                result = (int) result;

                // A share above the three-digit range of tbFaktorLohn falls back to 100 instead of
                // being clamped to 999.
                if (result > 999)
                    result = 100;

				// Only a different whole percentage is written, and it goes to both the Zeitobjekt
				// and the box.
				if(this.tbFaktorLohn.Value != result)
				{
                    this.zeitObjekt.FaktorLohnTS = (int)result;
                    this.tbFaktorLohn.Value = (int)result;
				}

                // Writes all three times straight to the Zeitobjekt without the change check or
                // MyValidating, so listeners are not told about this update.
                this.zeitObjekt.TA = this.ucTA.WertEinheit;
                this.zeitObjekt.TSMasch = this.ucTSMasch.WertEinheit;
                this.zeitObjekt.TSLohn = this.ucTSLohn.WertEinheit;
			}
			catch 
			{
			}
            finally
            {
                this.textChanged = false;
            }
		}

		/// <summary>
		/// Recomputes labour time as machine time multiplied by the current percentage.
		/// </summary>
		private void ucTSMasch_ContentChanged(object sender, System.EventArgs e)
		{
            // ucTSMasch_ContentChanged_Enabled is initialised to true and is not changed anywhere
            // in this class.
            if (this.zeitObjekt == null || !editMode || !this.ucTSMasch_ContentChanged_Enabled)
                return;

			if(this.loading)
				return;

            // Same guard as in ucTSLohn_ContentChanged: setting ucTSLohn below must not feed back
            // into the percent through tbFaktorLohn_TextChanged.
            this.textChanged = true;

			try 
			{
				// Uses the box's Value, whereas tbFaktorLohn_TextChanged parses its Text.
				decimal faktor = (decimal)this.tbFaktorLohn.Value;
				
                // Reads the raw text and unit without validating, because this also runs on every
                // keystroke and on Leave. Example: 120 min at 50 % gives 60 min labour time.
                WertEinheit tsm = new WertEinheit(this.ucTSMasch.ValueWithoutValidating, this.ucTSMasch.EinheitWithoutValidating);
                WertEinheit prod = tsm * (faktor / 100.0M);

				// The result is only shown in the labour field here. It reaches the Zeitobjekt
				// later, for example through ucTSLohn_Validating called from ucTSMasch_Validating.
				this.ucTSLohn.WertEinheit = prod;
			}
			catch 
			{
			}
            finally
            {
                this.textChanged = false;
            }
		}

		/// <summary>
		/// Recomputes labour time from machine time and the percentage as the user types.
		/// </summary>
		private void tbFaktorLohn_TextChanged(object sender, System.EventArgs e)
		{
			if(this.zeitObjekt == null || !editMode || loading)
				return;

			if(ucTSMasch.WertEinheit == null)
				return;

			// Skips the update while one of the ContentChanged handlers is writing the percent,
			// which breaks the loop between percent and labour time.
			if(this.textChanged)
				return;

            // Held while labour time is written, so that a nested call of this handler does not
            // start another recalculation.
            this.textChanged = true;

			try 
			{
				WertEinheit tsm = this.ucTSMasch.WertEinheit;
                // Uses the text rather than Value so that the labour time follows each keystroke.
                // An empty or partial entry throws and is ignored.
                decimal faktor =  System.Convert.ToDecimal(this.tbFaktorLohn.Text);

				// Example: a machine time of 80 at 150 % gives 120 in the same unit, because the
				// percentage may exceed 100.
				WertEinheit prod = tsm * (faktor / 100M);

				this.ucTSLohn.WertEinheit = prod;
			}
			catch 
			{
			}
            finally
            {
                this.textChanged = false;
            }
		}

		/// <summary>
		/// Re-entry guard shared by the three linked handlers. Each sets it and clears it in
		/// finally, and only tbFaktorLohn_TextChanged reads it.
		/// </summary>
		bool textChanged;


        /// <summary>
        /// Opens the machine time dialog with the current machine time, the four day ratios and the
        /// checkbox state.
        /// </summary>
        private void buBruttoNetto_Click(object sender, EventArgs e)
        {
            if (!this.editMode || this.zeitObjekt == null)
                return;

            MaschinenZeitDialog tsDlg = new MaschinenZeitDialog();
            // The dialog needs a value with a unit; if none is set, it starts from zero in unit
            // 13, and the labour time is recalculated to match.
            if (this.ucTSMasch.WertEinheit == null || this.ucTSMasch.WertEinheit.AktEinheit == null)
            {
                this.ucTSMasch.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID(13));
                // Passing null sender and args is harmless, because the handler uses neither.
                ucTSMasch_ContentChanged(null, null);
            }

            tsDlg.TSMasch = this.ucTSMasch.WertEinheit;
            tsDlg.RatioFeiertag = this.zeitObjekt.TSmaschNettoRatioFeiertag;
            tsDlg.RatioSonntag = this.zeitObjekt.TSmaschNettoRatioSonntag;
            tsDlg.RatioSamstag = this.zeitObjekt.TSmaschNettoRatioSamstag;
            tsDlg.RatioWerktag = this.zeitObjekt.TSmaschNettoRatioWerktag;
            tsDlg.TSnettoEnabled = this.cbTSMaschBruttoNetto.Checked;

            // The dialog is modal, with the parent control as its owner.
            if (tsDlg.ShowDialog(this.Parent) == DialogResult.OK)
            {
                // Changes are applied only on OK. The recalculation runs before the checkbox and
                // ratios are written.
                this.ucTSMasch.WertEinheit = tsDlg.TSMasch;
                this.ucTSMasch_ContentChanged(null, null);
                // Setting Checked raises cbTSMaschBruttoNetto_CheckedChanged, which stores the
                // flag in the Zeitobjekt because the box is not protected in edit mode, provided
                // it is enabled.
                this.cbTSMaschBruttoNetto.Checked = tsDlg.TSnettoEnabled;
                this.zeitObjekt.TSmaschNettoRatioFeiertag = tsDlg.RatioFeiertag;
                this.zeitObjekt.TSmaschNettoRatioSonntag = tsDlg.RatioSonntag;
                this.zeitObjekt.TSmaschNettoRatioSamstag = tsDlg.RatioSamstag;
                this.zeitObjekt.TSmaschNettoRatioWerktag = tsDlg.RatioWerktag;
            }
            // Disposed after OK and after cancel alike.
            tsDlg.Dispose();
        }

        private void cbTSMaschNetto_CheckedChanged(object sender, EventArgs e)
        {
            if (this.zeitObjekt == null)
                return;

            this.zeitObjekt.TSMaschNettoEnabled = this.cbTSMaschBruttoNetto.Checked;
        }

        private bool ucTSMasch_ContentChanged_Enabled = true;

        /// <summary>
        /// The unit placed in every empty time field, loaded in the constructor only when a user is
        /// logged on.
        /// </summary>
        private static Einheit min;
	}


}
