/*
 * Shows the result of a consumption-based demand forecast for one article and lets the user copy
 * it into the demand list as a purchase proposal. The constructor that takes a
 * Berechnungsgrundlage and an ArtikelObjekte stores both. MaskenLaden then puts the forecast into
 * tbErgebnis and the list row, and InitGraphics plots the period quantities against a flat line at
 * the forecast. Throughout the form, bg.progVerfahren chooses which of four demand values from bg
 * is shown, plotted and saved. The Übernehmen toolbar button runs Uebernehmen, which checks the
 * order date, asks for confirmation and saves the proposal through Uebernehmen_Bedarf inside a
 * progress dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using NPlot;
using NPlot.Windows;
using Fenvito.Globalization;
using WaWi;
using WaWi.Bedarfsliste;


namespace Disposition.Verbrauchsgesteuert
{
	/// <summary>
	/// Summary description for BedarfErgebnisFormular.
	/// </summary>
	public class BedarfErgebnisFormular : WindowsControlLibrary.FenvitoBaseForm
	{
		/// <summary>
		/// Holds the Übernehmen button icon. Both constructors read Images[0], so the resource
		/// stream must contain at least one image.
		/// </summary>
		private System.Windows.Forms.ImageList ilErgebnis;
		private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.DecimalTextBox tbErgebnis;
        private System.Windows.Forms.ToolBarButton buUebernehmen;
        private WindowsControlLibrary.FenvitoLabel laErgebnis;
        private WindowsControlLibrary.FenvitoListView lvErgebnis;
        private System.Windows.Forms.ColumnHeader chBez;
        private System.Windows.Forms.ColumnHeader chArtnr;
        private System.Windows.Forms.ColumnHeader chEinheit;
        private System.Windows.Forms.GroupBox gbErgebnisuebersicht;
        private System.Windows.Forms.GroupBox gbGrafikuebersicht;
        private WindowsControlLibrary.FenvitoLabel laStartzeitpunkt;
        private WindowsControlLibrary.FenvitoLabel laEndezeitpunkt;
        private WindowsControlLibrary.FenvitoDatePicker dateEndezeitpunkt;
        private WindowsControlLibrary.FenvitoDatePicker dateStartzeitpunkt;
        private NPlot.Windows.PlotSurface2D plotSurface2D;
        private WindowsControlLibrary.FenvitoDatePicker dateBestelldatum;
        private WindowsControlLibrary.FenvitoLabel laBestelldatum;
        /// <summary>
        /// Holds the chosen forecast method, the number of periods and one demand value per method.
        /// MaskenLaden, InsertListViewItem, InitGraphics and Uebernehmen_Bedarf all read it.
        /// </summary>
        private Berechnungsgrundlage bg;
        /// <summary>
        /// The selected article: number, name, unit, ID and the per-period quantities in
        /// PeriodenMengenObjekt, which feed the list row and the green chart line.
        /// </summary>
        private ArtikelObjekte selekArtikelObj;
        /// <summary>
        /// Read once in the second constructor. Its MengenangabenNKS sets the decimal places of
        /// every quantity shown in the text box and the list.
        /// </summary>
        private WindowsControlLibrary.FenvitoEinrichtung meine_fenvitoEinrichtung;
        private System.Windows.Forms.GroupBox gbAnzeigenuebersicht;
        /// <summary>
        /// Set only by DatenAusDialog after the date check passes, then written as Lieferfrist into
        /// the saved proposal.
        /// </summary>
        private WindowsControlLibrary.FenvitoDate datumBestellung;
		

		#region Konstruktor, Destruktor

		/// <summary>
		/// Builds the form without a forecast basis, so the Übernehmen button is added but left
		/// disabled.
		/// </summary>
		public BedarfErgebnisFormular() : base(CallaTia.LizenzTyp.Gold, "06")
		{
			InitializeComponent();

            #region Toolbar einrichten
            this.buUebernehmen = new System.Windows.Forms.ToolBarButton("Übernehmen");
            this.buUebernehmen.ToolTipText = "Übernahme des Bedarfes";
            // The return value of AddImageToImageList becomes the button's ImageIndex, so the icon
            // is taken from the toolbar's own image list rather than from ilErgebnis.
            this.buUebernehmen.ImageIndex = this.AddImageToImageList(this.ilErgebnis.Images[0]);
            // The button is inserted at toolbar position 4 here, and at position 2 in the other
            // constructor.
            this.toolBar.Buttons.Insert(4, this.buUebernehmen);
            this.buUebernehmen.Enabled = false;

            // Hides the base form's record buttons, because this form has no record of its own;
            // Datensatz returns null.
            this.buDrucken.Visible = false;
            this.buNeu.Visible = false;
            this.buBearbeiten.Visible = false;
            this.buSpeichern.Visible = false;
            this.buVerwerfen.Visible = false;
            this.buLöschen.Visible = false;
            #endregion
			
            if (this.bg != null)
            {
                MaskenLaden();
            }
		}

        /// <summary>
        /// Main constructor. It stores the forecast basis and the article, enables Übernehmen,
        /// applies the quantity format, and then fills the list and the chart.
        /// </summary>
        public BedarfErgebnisFormular(Berechnungsgrundlage bg, ArtikelObjekte selekArtikelObj) : base(CallaTia.LizenzTyp.Gold, "06")
        {
            InitializeComponent();

            // bg and selekArtikelObj must be set before MaskenLaden and InitGraphics, since both
            // read them.
            this.bg = bg;
            this.selekArtikelObj = selekArtikelObj;            

            #region Toolbar einrichten
            this.buUebernehmen = new System.Windows.Forms.ToolBarButton("Übernehmen");
            this.buUebernehmen.ToolTipText = "Übernahme des Bedarfes";
            this.buUebernehmen.ImageIndex = this.AddImageToImageList(this.ilErgebnis.Images[0]);
            this.toolBar.Buttons.Insert(2, this.buUebernehmen);
            // Enabled here, unlike in the parameterless constructor, because a forecast basis is
            // available to save from.
            this.buUebernehmen.Enabled = true;

            this.buDrucken.Visible = false;
            this.buNeu.Visible = false;
            this.buBearbeiten.Visible = false;
            this.buSpeichern.Visible = false;
            this.buVerwerfen.Visible = false;
            this.buLöschen.Visible = false;
            #endregion

            // This must be set before MaskenLaden, because InsertListViewItem builds its number
            // format from MengenangabenNKS.
            this.meine_fenvitoEinrichtung = FenvitoEinrichtung.GetEinrichtung();

            // The format shows the configured number of decimal places for quantities. For
            // example, MengenangabenNKS = 3 gives "n3", so 1234.5 shows as 1,234.500.
            this.tbErgebnis.Format = "n" + meine_fenvitoEinrichtung.MengenangabenNKS;

            // dbConn must be set before MaskenLaden, which reads the database time for the period
            // range.
            this.user = User.Current;
            this.dbConn = user.Datenbankverbindung;
            // Puts the cursor in the order date, which is the only input the user can edit
            // (Protected is false only for this field) and which Übernehmen requires.
            this.dateBestelldatum.Focus();
            this.dateBestelldatum.Select();

            // Both steps read bg and selekArtikelObj. MaskenLaden fills the text box, the date
            // range and the list row, and InitGraphics builds the chart.
            MaskenLaden();
            InitGraphics();
        }
		#endregion

		#region Datensatz
		/// <summary>
		/// Interface für den gerade in der Maske abgefragten Datensatz 
		/// (der hier nicht implementiert werden muß)
		/// </summary>
		protected override WindowsControlLibrary.IDatensatz Datensatz
		{
			get
			{
				// This form edits no record of its own, so there is no data record to return.
				return null;
			}
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns ilErgebnis, because the image list was created with this.components,
			// so disposing the container releases it as well.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Lays out three group boxes: the date and result fields at the top, the result list, and
		/// the chart below it. tbErgebnis and the two period dates are read-only; the "n2" format
		/// here is replaced in the second constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BedarfErgebnisFormular));
            this.ilErgebnis = new System.Windows.Forms.ImageList(this.components);
            this.plotSurface2D = new NPlot.Windows.PlotSurface2D();
            this.tbErgebnis = new WindowsControlLibrary.DecimalTextBox();
            this.laErgebnis = new WindowsControlLibrary.FenvitoLabel();
            this.lvErgebnis = new WindowsControlLibrary.FenvitoListView();
            this.chArtnr = new System.Windows.Forms.ColumnHeader();
            this.chBez = new System.Windows.Forms.ColumnHeader();
            this.chEinheit = new System.Windows.Forms.ColumnHeader();
            this.gbGrafikuebersicht = new System.Windows.Forms.GroupBox();
            this.gbErgebnisuebersicht = new System.Windows.Forms.GroupBox();
            this.laStartzeitpunkt = new WindowsControlLibrary.FenvitoLabel();
            this.laEndezeitpunkt = new WindowsControlLibrary.FenvitoLabel();
            this.dateEndezeitpunkt = new WindowsControlLibrary.FenvitoDatePicker();
            this.dateStartzeitpunkt = new WindowsControlLibrary.FenvitoDatePicker();
            this.gbAnzeigenuebersicht = new System.Windows.Forms.GroupBox();
            this.laBestelldatum = new WindowsControlLibrary.FenvitoLabel();
            this.dateBestelldatum = new WindowsControlLibrary.FenvitoDatePicker();
            this.gbGrafikuebersicht.SuspendLayout();
            this.gbErgebnisuebersicht.SuspendLayout();
            this.gbAnzeigenuebersicht.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(806, 44);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(221, 379);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(125, 379);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(86, 25);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(317, 379);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(38, 25);
            // 
            // ilErgebnis
            // 
            this.ilErgebnis.ImageSize = new System.Drawing.Size(16, 16);
            this.ilErgebnis.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilErgebnis.ImageStream")));
            this.ilErgebnis.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // plotSurface2D
            // 
            this.plotSurface2D.AllowSelection = true;
            this.plotSurface2D.AutoScaleAutoGeneratedAxes = false;
            this.plotSurface2D.AutoScaleTitle = false;
            this.plotSurface2D.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.plotSurface2D.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plotSurface2D.Legend = null;
            this.plotSurface2D.Location = new System.Drawing.Point(3, 17);
            this.plotSurface2D.Name = "plotSurface2D";
            this.plotSurface2D.Padding = 10;
            this.plotSurface2D.RightMenu = null;
            this.plotSurface2D.ShowCoordinates = true;
            this.plotSurface2D.Size = new System.Drawing.Size(786, 204);
            this.plotSurface2D.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.plotSurface2D.TabIndex = 0;
            this.plotSurface2D.Title = "";
            this.plotSurface2D.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.plotSurface2D.XAxis1 = null;
            this.plotSurface2D.XAxis2 = null;
            this.plotSurface2D.YAxis1 = null;
            this.plotSurface2D.YAxis2 = null;
            // 
            // tbErgebnis
            // 
            this.tbErgebnis.BackColor = System.Drawing.Color.Beige;
            this.tbErgebnis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbErgebnis.Format = "n2";
            this.tbErgebnis.Location = new System.Drawing.Point(496, 24);
            this.tbErgebnis.MaxLength = 19;
            this.tbErgebnis.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbErgebnis.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbErgebnis.Name = "tbErgebnis";
            this.tbErgebnis.Protected = true;
            this.tbErgebnis.ReadOnly = true;
            this.tbErgebnis.TabForwardHandling = true;
            this.tbErgebnis.TabIndex = 48;
            this.tbErgebnis.TabStop = false;
            this.tbErgebnis.Text = "0,00";
            this.tbErgebnis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbErgebnis.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // laErgebnis
            // 
            this.laErgebnis.Location = new System.Drawing.Point(392, 24);
            this.laErgebnis.Name = "laErgebnis";
            this.laErgebnis.TabIndex = 49;
            this.laErgebnis.Text = "ermittelter Bedarf";
            // 
            // lvErgebnis
            // 
            this.lvErgebnis.AllowColumnReorder = true;
            this.lvErgebnis.AllowSorting = true;
            this.lvErgebnis.BackColor = System.Drawing.SystemColors.Window;
            this.lvErgebnis.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtnr,
            this.chBez,
            this.chEinheit});
            this.lvErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvErgebnis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvErgebnis.FullRowSelect = true;
            this.lvErgebnis.GridLines = true;
            this.lvErgebnis.HideSelection = false;
            this.lvErgebnis.Location = new System.Drawing.Point(3, 17);
            this.lvErgebnis.MultiSelect = false;
            this.lvErgebnis.Name = "lvErgebnis";
            this.lvErgebnis.Protected = false;
            this.lvErgebnis.Scrolled = false;
            this.lvErgebnis.Size = new System.Drawing.Size(786, 60);
            this.lvErgebnis.TabIndex = 50;
            this.lvErgebnis.View = System.Windows.Forms.View.Details;
            // 
            // chArtnr
            // 
            this.chArtnr.Text = "Art. Nr.";
            this.chArtnr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chBez
            // 
            this.chBez.Text = "Bezeichnung";
            this.chBez.Width = 90;
            // 
            // chEinheit
            // 
            this.chEinheit.Text = "Einheit";
            this.chEinheit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // gbGrafikuebersicht
            // 
            this.gbGrafikuebersicht.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbGrafikuebersicht.Controls.Add(this.plotSurface2D);
            this.gbGrafikuebersicht.Location = new System.Drawing.Point(8, 184);
            this.gbGrafikuebersicht.Name = "gbGrafikuebersicht";
            this.gbGrafikuebersicht.Size = new System.Drawing.Size(792, 224);
            this.gbGrafikuebersicht.TabIndex = 51;
            this.gbGrafikuebersicht.TabStop = false;
            this.gbGrafikuebersicht.Text = "Grafikübersicht";
            // 
            // gbErgebnisuebersicht
            // 
            this.gbErgebnisuebersicht.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbErgebnisuebersicht.Controls.Add(this.lvErgebnis);
            this.gbErgebnisuebersicht.Location = new System.Drawing.Point(8, 96);
            this.gbErgebnisuebersicht.Name = "gbErgebnisuebersicht";
            this.gbErgebnisuebersicht.Size = new System.Drawing.Size(792, 80);
            this.gbErgebnisuebersicht.TabIndex = 52;
            this.gbErgebnisuebersicht.TabStop = false;
            this.gbErgebnisuebersicht.Text = "Ergebnisübersicht";
            // 
            // laStartzeitpunkt
            // 
            this.laStartzeitpunkt.Location = new System.Drawing.Point(8, 24);
            this.laStartzeitpunkt.Name = "laStartzeitpunkt";
            this.laStartzeitpunkt.Size = new System.Drawing.Size(80, 23);
            this.laStartzeitpunkt.TabIndex = 53;
            this.laStartzeitpunkt.Text = "Startzeitpunkt";
            // 
            // laEndezeitpunkt
            // 
            this.laEndezeitpunkt.Location = new System.Drawing.Point(192, 24);
            this.laEndezeitpunkt.Name = "laEndezeitpunkt";
            this.laEndezeitpunkt.Size = new System.Drawing.Size(88, 23);
            this.laEndezeitpunkt.TabIndex = 54;
            this.laEndezeitpunkt.Text = "Endezeitpunkt";
            // 
            // dateEndezeitpunkt
            // 
            this.dateEndezeitpunkt.AllowEmpty = true;
            this.dateEndezeitpunkt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateEndezeitpunkt.LeftAllign = false;
            this.dateEndezeitpunkt.Location = new System.Drawing.Point(280, 24);
            this.dateEndezeitpunkt.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateEndezeitpunkt.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateEndezeitpunkt.Name = "dateEndezeitpunkt";
            this.dateEndezeitpunkt.Protected = true;
            this.dateEndezeitpunkt.Size = new System.Drawing.Size(86, 20);
            this.dateEndezeitpunkt.TabIndex = 55;
            this.dateEndezeitpunkt.TabStop = false;
            this.dateEndezeitpunkt.TopAllign = false;
            // 
            // dateStartzeitpunkt
            // 
            this.dateStartzeitpunkt.AllowEmpty = true;
            this.dateStartzeitpunkt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateStartzeitpunkt.LeftAllign = false;
            this.dateStartzeitpunkt.Location = new System.Drawing.Point(88, 24);
            this.dateStartzeitpunkt.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateStartzeitpunkt.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateStartzeitpunkt.Name = "dateStartzeitpunkt";
            this.dateStartzeitpunkt.Protected = true;
            this.dateStartzeitpunkt.Size = new System.Drawing.Size(86, 20);
            this.dateStartzeitpunkt.TabIndex = 56;
            this.dateStartzeitpunkt.TabStop = false;
            this.dateStartzeitpunkt.TopAllign = false;
            // 
            // gbAnzeigenuebersicht
            // 
            this.gbAnzeigenuebersicht.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAnzeigenuebersicht.Controls.Add(this.laBestelldatum);
            this.gbAnzeigenuebersicht.Controls.Add(this.dateBestelldatum);
            this.gbAnzeigenuebersicht.Controls.Add(this.laStartzeitpunkt);
            this.gbAnzeigenuebersicht.Controls.Add(this.dateStartzeitpunkt);
            this.gbAnzeigenuebersicht.Controls.Add(this.laEndezeitpunkt);
            this.gbAnzeigenuebersicht.Controls.Add(this.dateEndezeitpunkt);
            this.gbAnzeigenuebersicht.Controls.Add(this.laErgebnis);
            this.gbAnzeigenuebersicht.Controls.Add(this.tbErgebnis);
            this.gbAnzeigenuebersicht.Location = new System.Drawing.Point(8, 40);
            this.gbAnzeigenuebersicht.Name = "gbAnzeigenuebersicht";
            this.gbAnzeigenuebersicht.Size = new System.Drawing.Size(792, 56);
            this.gbAnzeigenuebersicht.TabIndex = 57;
            this.gbAnzeigenuebersicht.TabStop = false;
            this.gbAnzeigenuebersicht.Text = "Anzeigenübersicht";
            // 
            // laBestelldatum
            // 
            this.laBestelldatum.Location = new System.Drawing.Point(624, 24);
            this.laBestelldatum.Name = "laBestelldatum";
            this.laBestelldatum.Size = new System.Drawing.Size(80, 23);
            this.laBestelldatum.TabIndex = 58;
            this.laBestelldatum.Text = "Bestelldatum";
            // 
            // dateBestelldatum
            // 
            this.dateBestelldatum.AllowEmpty = true;
            this.dateBestelldatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBestelldatum.LeftAllign = false;
            this.dateBestelldatum.Location = new System.Drawing.Point(704, 24);
            this.dateBestelldatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBestelldatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBestelldatum.Name = "dateBestelldatum";
            this.dateBestelldatum.Protected = false;
            this.dateBestelldatum.Size = new System.Drawing.Size(86, 20);
            this.dateBestelldatum.TabIndex = 57;
            this.dateBestelldatum.TopAllign = false;
            // 
            // BedarfErgebnisFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(806, 410);
            this.Controls.Add(this.gbAnzeigenuebersicht);
            this.Controls.Add(this.gbErgebnisuebersicht);
            this.Controls.Add(this.gbGrafikuebersicht);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BedarfErgebnisFormular";
            this.Text = "Bedarfergebnis";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.gbGrafikuebersicht, 0);
            this.Controls.SetChildIndex(this.gbErgebnisuebersicht, 0);
            this.Controls.SetChildIndex(this.gbAnzeigenuebersicht, 0);
            this.gbGrafikuebersicht.ResumeLayout(false);
            this.gbErgebnisuebersicht.ResumeLayout(false);
            this.gbAnzeigenuebersicht.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		#region Buttons

		/// <summary>
		/// Empty on purpose, so the toolbar button states set in the constructor stay as they are.
		/// </summary>
		protected override void UpdateButtons()
		{
		}
		/// <summary>
		/// Sends Übernehmen to Uebernehmen and passes every other toolbar button to the base form.
		/// </summary>
		protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Übernehmen is handled here and not by the base form.
			if (e.Button == this.buUebernehmen)
			{
				Uebernehmen();
			}
			else
			{
				base.OnToolbarButtonClick (e);
			}
		}

		#endregion

		#region Masken laden

		/// <summary>
		/// Fills the form from bg. It sets the forecast in tbErgebnis, appends one column per
		/// period and then the result column, sets the shown date range from server time, and
		/// finally adds the single list row. Each call appends further columns, so it is meant to
		/// run once per form.
		/// </summary>
		protected override void MaskenLaden()
		{
            // If progVerfahren matches none of the four methods, tbErgebnis keeps its designer
            // value of 0.
            if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.GleitMittelwert)
            {
                this.tbErgebnis.Value = this.bg.BedarfGleitMittelwert;
            }
            else if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.GewogGleitMittelwert)
            {
                this.tbErgebnis.Value = this.bg.BedarfGewogMittelwert;
            }
            else if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung)
            {
                this.tbErgebnis.Value = this.bg.BedarfExpGlaetErstOrd;
            }
            else if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung)
            {
                this.tbErgebnis.Value = this.bg.BedarfExpGlaetZweitOrd;
            }

            // Period columns are appended after Art. Nr., Bezeichnung and Einheit. If
            // AnzahlPerioden is 0, no period columns are added and the row holds only the article
            // data and the result.
            for (int i = 0; i < this.bg.AnzahlPerioden; i++)            
            {
                ColumnHeader columnHeader = new ColumnHeader();
                // There is one column per period, labelled "Per. 1" to "Per. n" in the user's
                // language.
                columnHeader.Text = Sprachtools.Translate("Per. {0}", i + 1);
                columnHeader.Width = 80;
                this.lvErgebnis.Columns.Add(columnHeader);                
            }

            ColumnHeader columnHeaderErgebnis = new ColumnHeader();
            columnHeaderErgebnis.Text = Sprachtools.Translate("Ergebnis");
            columnHeaderErgebnis.Width = 80;
            this.lvErgebnis.Columns.Add(columnHeaderErgebnis);

            // The shown range goes back AnzahlPerioden months from the database server time, not
            // the local clock. For example, 6 periods starting 15 June show 15 December to 15
            // June.
            this.dateStartzeitpunkt.Value = dbConn.GetDateTime().AddMonths(-this.bg.AnzahlPerioden);
            // The end date comes from a second server time read, taken just after the one used for
            // the start date.
            this.dateEndezeitpunkt.Value = dbConn.GetDateTime();

            this.InsertListViewItem();
		}

        /// <summary>
        /// Builds the single row of lvErgebnis. It holds the article number, name and unit, then
        /// the period quantities read from PeriodenMengenObjekt at an offset that depends on the
        /// method, then the forecast value in the last cell. All numbers use the configured
        /// quantity format.
        /// </summary>
        private void InsertListViewItem()
        {
            // This uses the same quantity format as tbErgebnis so the list and the text box agree.
            string mwst = "n" + meine_fenvitoEinrichtung.MengenangabenNKS;

            // The row gets one sub item per column, so MaskenLaden must add the period and result
            // columns before this runs. With 6 periods there are 10 columns: article data at 0 to
            // 2, periods at 3 to 8, and the result at 9.
            ListViewItem lvI = new ListViewItem(new string[this.lvErgebnis.Columns.Count]);

            // Article fields are placed by each column's Index. Reordering columns in the view
            // changes only the display order, not Index, so the values stay in the right cells.
            lvI.SubItems[this.chArtnr.Index].Text = this.selekArtikelObj.NummerObjekt;
            lvI.SubItems[this.chBez.Index].Text = this.selekArtikelObj.BezObjekt;
            lvI.SubItems[this.chEinheit.Index].Text = this.selekArtikelObj.EinheitObjekt;
            // If progVerfahren matches none of the four methods, the period cells and the result
            // cell are never written.
            if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.GleitMittelwert || this.bg.progVerfahren == PrognoseVerfahrenAuswahl.GewogGleitMittelwert)
            {
                for (int i = 0; i < this.bg.AnzahlPerioden; i++)            
                {                
                    // The moving average methods read indices 0 to AnzahlPerioden - 1, so
                    // PeriodenMengenObjekt needs at least AnzahlPerioden entries here.
                    lvI.SubItems[i + this.chEinheit.Index + 1].Text = this.selekArtikelObj.PeriodenMengenObjekt[i].ToString(mwst);
                } 
            }
            else if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung || this.bg.progVerfahren == PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung)
            {
                for (int i = 0; i < this.bg.AnzahlPerioden; i++)            
                {                
                    // Exponential smoothing skips index 0 of PeriodenMengenObjekt because period 0
                    // is always 0, so the array needs at least AnzahlPerioden + 1 entries. For
                    // example, 6 periods read indices 1 to 6.
                    lvI.SubItems[i + this.chEinheit.Index + 1].Text = this.selekArtikelObj.PeriodenMengenObjekt[i + 1].ToString(mwst);
                } 
            }
            
            if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.GleitMittelwert)
            {
                // The result always goes in the last sub item, which is the "Ergebnis" column
                // added last in MaskenLaden.
                lvI.SubItems[lvI.SubItems.Count - 1].Text = this.bg.BedarfGleitMittelwert.ToString(mwst);                
            }
            else if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.GewogGleitMittelwert)
            {
                lvI.SubItems[lvI.SubItems.Count - 1].Text = this.bg.BedarfGewogMittelwert.ToString(mwst);
            }
            else if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung)
            {
                lvI.SubItems[lvI.SubItems.Count - 1].Text = this.bg.BedarfExpGlaetErstOrd.ToString(mwst);
            }
            else if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung)
            {
                lvI.SubItems[lvI.SubItems.Count - 1].Text = this.bg.BedarfExpGlaetZweitOrd.ToString(mwst);
            }

            // The list ends up with exactly one row, for the selected article.
            this.lvErgebnis.Items.Add(lvI);
        }

        /// <summary>
        /// Draws the chart: a fine grid, a green line of the article's period quantities, a red
        /// flat line at the forecast, and an x axis fixed to the period range. The title names the
        /// chosen method.
        /// </summary>
        private void InitGraphics()
        {
            // linePlot_1 carries the actual quantities per period, and linePlot_2 carries the
            // constant forecast line.
            NPlot.LinePlot linePlot_1 = new NPlot.LinePlot();
            NPlot.LinePlot linePlot_2 = new NPlot.LinePlot();

            // The surface uses the control colour and the plot area uses Beige, the same as
            // tbErgebnis.
            this.plotSurface2D.BackColor = Color.FromKnownColor(KnownColor.Control);

            NPlot.Grid thePlotGrid = new NPlot.Grid();
            thePlotGrid.VerticalGridType = NPlot.Grid.GridType.Fine;
            thePlotGrid.HorizontalGridType = NPlot.Grid.GridType.Fine;

            plotSurface2D.Add(thePlotGrid);

            // Replaces the designer's null context menu with NPlot's standard right-click menu,
            // and turns coordinate display off even though the designer turned it on.
            this.plotSurface2D.RightMenu = new NPlot.Windows.PlotSurface2D.PlotContextMenu();
            this.plotSurface2D.ShowCoordinates = false;
            this.plotSurface2D.AllowSelection = true;
            this.plotSurface2D.PlotBackColor = Color.Beige;

            #region Fenster-Titel einstellen
            // If progVerfahren matches none of the four methods, the designer's empty title is
            // kept.
            if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.GleitMittelwert)
            {
                this.plotSurface2D.Title = "Verbrauchsanalyse - gleitender Mittelwert";
            }
            else if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.GewogGleitMittelwert)
            {
                this.plotSurface2D.Title = "Verbrauchsanalyse - gewogener gleitender Mittelwert";
            }
            else if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung)
            {
                this.plotSurface2D.Title = "Verbrauchsanalyse - exponentielle Glättung erster Ordnung"; 
            }
            else if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung)
            {
                this.plotSurface2D.Title = "Verbrauchsanalyse - exponentielle Glättung zweiter Ordnung";
            }
            #endregion

            // The x values run from 1 to AnzahlPerioden, so 4 periods give { 1, 2, 3, 4 }.
            int[] abscissaobj = new int[bg.AnzahlPerioden];

            for (int i = 1; i <= bg.AnzahlPerioden; i++)
            {
                abscissaobj[i - 1] = i;
            }

            decimal[] ordinateObj;

            //Bei Ek greift die 0. Periode nicht, diese ist immer 0!!!
            if (bg.progVerfahren == PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung ||
                bg.progVerfahren == PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung)
            {
                // The exponential methods plot only the entries after index 0. NPlot pairs these
                // values with abscissaobj by position, so the count here should equal
                // AnzahlPerioden.
                ordinateObj = new decimal[this.selekArtikelObj.PeriodenMengenObjekt.Length - 1];

                // Shifts each entry down by one. With 7 entries, indices 1 to 6 become positions 0
                // to 5, which matches 6 periods.
                for (int i = 1; i < this.selekArtikelObj.PeriodenMengenObjekt.Length; i++)
                {
                    ordinateObj[i-1] = this.selekArtikelObj.PeriodenMengenObjekt[i];
                }

                linePlot_1.DataSource = ordinateObj;
            }
            else
            {
                // The full array is plotted, so its length should equal AnzahlPerioden to match
                // abscissaobj.
                linePlot_1.DataSource = this.selekArtikelObj.PeriodenMengenObjekt;
            }

            linePlot_1.Color = Color.Green;
            // Both lines share abscissaobj, so the value at position i is drawn at period i + 1.
            linePlot_1.AbscissaData = abscissaobj;           
            

            #region Bedarfslinie
            // The demand line is a flat red line at the forecast value across all periods. If
            // progVerfahren matches none of the four methods, linePlot_2 gets no data.
            if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.GleitMittelwert)
            {
                // Every entry holds the same forecast value. For example, 3 periods with a
                // forecast of 12.5 give {12.5, 12.5, 12.5}, which draws as a horizontal line.
                decimal[] ordinateObj2 = new decimal[bg.AnzahlPerioden];
                for (int i = 0; i < bg.AnzahlPerioden; i++)
                {
                    ordinateObj2[i] = this.bg.BedarfGleitMittelwert;

                }
                                                
                linePlot_2.DataSource = ordinateObj2;
                linePlot_2.AbscissaData = abscissaobj;
                linePlot_2.Color = Color.Red;
            }

            // At most one of these blocks runs, because each compares progVerfahren with a
            // different method.
            if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.GewogGleitMittelwert)
            {
                decimal[] ordinateObj2 = new decimal[bg.AnzahlPerioden];
                for (int i = 0; i < bg.AnzahlPerioden; i++)
                {
                    ordinateObj2[i] = this.bg.BedarfGewogMittelwert;

                }

                linePlot_2.DataSource = ordinateObj2;
                linePlot_2.AbscissaData = abscissaobj;
                linePlot_2.Color = Color.Red;
            }

            if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung)
            {
                decimal[] ordinateObj2 = new decimal[bg.AnzahlPerioden];
                for (int i = 0; i < bg.AnzahlPerioden; i++)
                {
                    ordinateObj2[i] = this.bg.BedarfExpGlaetErstOrd;

                }

                linePlot_2.DataSource = ordinateObj2;
                linePlot_2.AbscissaData = abscissaobj;
                linePlot_2.Color = Color.Red;
            }

            if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung)
            {
                decimal[] ordinateObj2 = new decimal[bg.AnzahlPerioden];
                for (int i = 0; i < bg.AnzahlPerioden; i++)
                {
                    ordinateObj2[i] = this.bg.BedarfExpGlaetZweitOrd;

                }

                linePlot_2.DataSource = ordinateObj2;
                linePlot_2.AbscissaData = abscissaobj;
                linePlot_2.Color = Color.Red;
            }

            #endregion

            this.plotSurface2D.Add(linePlot_1);
            this.plotSurface2D.Add(linePlot_2);

            // Pins the visible x range to the first and last period instead of an automatic range.
            // For example, 6 periods give an axis from 1 to 6.
            NPlot.LinearAxis la1 = new NPlot.LinearAxis(plotSurface2D.XAxis1);
            // AnzahlPerioden must be at least 1, otherwise abscissaobj[0] is out of range.
            la1.WorldMin = abscissaobj[0];
            la1.WorldMax = abscissaobj[abscissaobj.Length -1];            
            // Puts one tick on each period, because the x values are whole numbers from 1 to
            // AnzahlPerioden.
            la1.LargeTickStep = 1;
            // A tick size of 0 keeps minor ticks from showing between the whole-number periods.
            la1.SmallTickSize = 0;
            la1.Label = "Perioden";
            this.plotSurface2D.XAxis1 = la1;
            
            // Only a label is set on the y axis; no fixed range is given, unlike on the x axis.
            NPlot.LinearAxis la2 = new NPlot.LinearAxis(plotSurface2D.YAxis1);                        
            la2.Label = "Bedarfe";
            this.plotSurface2D.YAxis1 = la2;
            
            // Redraws now that the grid, both lines and the axes are in place.
            this.plotSurface2D.Refresh();
        }

        /// <summary>
        /// Checks the order date before anything is saved: the date must be set and must not be
        /// earlier than the database server time. On failure it shows a warning, focuses the date
        /// field and returns false. On success it stores the date and returns true.
        /// </summary>
        private bool DatenAusDialog()
        {
            // An empty date field is possible because AllowEmpty is true, and it shows up here as
            // a null FenvitoValue.
            if (this.dateBestelldatum.FenvitoValue == null)
            {
                MessageBox.Show(Sprachtools.Translate("Bitte ein Wunschdatum für die Bestellung festlegen!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.dateBestelldatum.Focus();
                return false;
            }
            // The chosen date is compared with the database server time, so a date earlier than
            // that moment is rejected.
            if (this.dateBestelldatum.FenvitoValue < dbConn.GetDateTime())
            {
                MessageBox.Show(Sprachtools.Translate("Das Wunschdatum darf nicht heute oder in der Vergangenheit liegen!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.dateBestelldatum.Focus();
                return false;
            }

            // The date is kept in a field because Uebernehmen_Bedarf reads it later from the
            // progress dialog's thread, not from the control.
            this.datumBestellung = this.dateBestelldatum.FenvitoValue;
            return true;
        }

        /// <summary>
        /// Runs the save flow in order: the date check, a Yes/No confirmation, then a modal
        /// progress dialog whose start event performs the save in Uebernehmen_Bedarf.
        /// </summary>
        private void Uebernehmen()
        {
            if (DatenAusDialog())
            {
                // Nothing is saved unless the date check passes and the user answers Yes.
                if (MessageBox.Show(Sprachtools.Translate("Soll der ermittelte Bedarf in Bedarfsliste übernommen werden?"), Sprachtools.Translate("Übernehmen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    //Dialog aufrufen
                    ProgressDialog pd = new ProgressDialog();
                    pd.Text = Sprachtools.Translate("Übernahme des Ergebnisses");
                    pd.StartThread += new ProgressDialog.OnStartThread(Uebernehmen_Bedarf);
                    // No cancel button, so the single save cannot be cut off halfway.
                    pd.ShowChancelButton = false;
                    // ShowDialog blocks until Uebernehmen_Bedarf closes the dialog in its finally
                    // block.
                    pd.ShowDialog();
                }
            }
        }

        /// <summary>
        /// This runs as the progress dialog's start handler and creates one purchase proposal for
        /// the selected article. It always closes the dialog and turns the timer back on in
        /// finally, even when the save fails.
        /// </summary>
        private void Uebernehmen_Bedarf(object sender, ProgressDialogStartEvent pdse)
        {
            // One proposal object is filled whichever method is chosen. The four branches below
            // differ only in which bg demand value goes into Menge.
            Einkaufsvorschlag e_Vorschlag = new Einkaufsvorschlag(this.user, true);
            try
            {
                // Timers are paused while the proposal is saved, and finally turns them back on.
                TimerThreadManager.DisableTimer();

                // If progVerfahren matches none of the four methods, nothing is saved and no step
                // is counted, but the dialog still closes.
                if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.GleitMittelwert)
                {
                    e_Vorschlag.ArtikelID = this.selekArtikelObj.ArtID;
                    e_Vorschlag.Bez1 = this.selekArtikelObj.BezObjekt;
                    e_Vorschlag.Menge = this.bg.BedarfGleitMittelwert;
                    e_Vorschlag.Lieferfrist = this.datumBestellung;
                    // Lieferfrist takes the order date checked in DatenAusDialog, and Menge takes
                    // the forecast value of the chosen method.
                    e_Vorschlag.Save();

                    // There is one step for the one saved proposal.
                    pdse.IProgressDialog.Increment(1);
                }
                else if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.GewogGleitMittelwert)
                {
                    e_Vorschlag.ArtikelID = this.selekArtikelObj.ArtID;
                    e_Vorschlag.Bez1 = this.selekArtikelObj.BezObjekt;
                    e_Vorschlag.Menge = this.bg.BedarfGewogMittelwert;
                    e_Vorschlag.Lieferfrist = this.datumBestellung;
                    e_Vorschlag.Save();                    

                    pdse.IProgressDialog.Increment(1);
                }
                else if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung)
                {
                    e_Vorschlag.ArtikelID = this.selekArtikelObj.ArtID;
                    e_Vorschlag.Bez1 = this.selekArtikelObj.BezObjekt;
                    e_Vorschlag.Menge = this.bg.BedarfExpGlaetErstOrd;
                    e_Vorschlag.Lieferfrist = this.datumBestellung;
                    e_Vorschlag.Save();

                    pdse.IProgressDialog.Increment(1);
                }
                else if (this.bg.progVerfahren == PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung)
                {
                    e_Vorschlag.ArtikelID = this.selekArtikelObj.ArtID;
                    e_Vorschlag.Bez1 = this.selekArtikelObj.BezObjekt;
                    e_Vorschlag.Menge = this.bg.BedarfExpGlaetZweitOrd;
                    e_Vorschlag.Lieferfrist = this.datumBestellung;
                    e_Vorschlag.Save();

                    pdse.IProgressDialog.Increment(1);
                }
            }
            catch (Exception)
            {
                // The error is only reported, so the form stays open and the user can try again.
                FenvitoEvents.Notification(Sprachtools.Translate("Fehler beim Übernehmen!"));
            }
            finally
            {
                // Closing here ends the modal ShowDialog call in Uebernehmen and returns control
                // to the form.
                pdse.IProgressDialog.CloseDialog(false);
                // Pairs with DisableTimer at the start of the try, so the timers restart after a
                // successful save, a failed save or a method that matched nothing.
                TimerThreadManager.EnableTimer();
            }
        }
        #endregion
    }
}
