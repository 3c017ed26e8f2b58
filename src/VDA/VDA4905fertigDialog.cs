/*
 * Pages a reader's delivery call-off rows through a list view, 100 rows at a time, and shows the
 * reader's import messages below them. Initialize must run before the dialog is shown: it stores
 * the reader and its starting list, then draws the first page. Header clicks have the reader sort
 * the whole list, and the page buttons change the current page. Each of these then calls
 * InitLvDaten, which clamps the page and rebuilds the visible rows, the buttons and the labels.
 * Activating a row that is linked to a sales document opens that document in a sales editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary;
using BelegeModul;


namespace VDA
{
	/// <summary>
	/// Shows the imported delivery call-offs and the import messages.
	/// </summary>
	public class VDA4905fertigDialog : WindowsControlLibrary.FenvitoDialog, VDA.IVDA4905dialog
	{
		private System.Windows.Forms.GroupBox groupBox;
		private System.Windows.Forms.Label labelPositionen;
		private WindowsControlLibrary.FenvitoListView lvDaten;
		private System.Windows.Forms.ColumnHeader chMatNr;
		private System.Windows.Forms.ColumnHeader chAuftrNr;
		private System.Windows.Forms.ColumnHeader chArtNr;
		private System.Windows.Forms.ColumnHeader chArtBez;
		private System.Windows.Forms.ColumnHeader chCode;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chTermin;
		private System.Windows.Forms.ColumnHeader chBeleg;
		private System.Windows.Forms.ColumnHeader chPosition;
		private WindowsControlLibrary.FenvitoButton buVor;
		private WindowsControlLibrary.FenvitoButton buZurück;
		private System.Windows.Forms.Label labelSeitenzahl;
		private WindowsControlLibrary.FenvitoTextBox tbMeldungen;
		private System.Windows.Forms.ImageList imageList123;
		private System.Windows.Forms.Panel panelTop;
		private WindowsControlLibrary.FenvitoButton buGanzZurück;
		private WindowsControlLibrary.FenvitoButton buGanzVor;
		private System.Windows.Forms.ColumnHeader chMeldung;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Label label1;
        private WindowsControlLibrary.FenvitoSplitter fenvitoSplitter;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;


		/// <summary>
		/// Current page, counted from 1. The page buttons change it without bounds checks, and
		/// InitLvDaten clamps it into range before drawing.
		/// </summary>
		private int seite = 1;

		/// <summary>
		/// Null until Initialize runs, which the header click handler checks before sorting.
		/// </summary>
		private IVDAreader vdaReader;
		/// <summary>
		/// All rows in display order. Each sort replaces the whole list; this class never edits it
		/// in place.
		/// </summary>
		private List<IVDAabrufdatum>    abrufdaten;

		public VDA4905fertigDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            fenvitoSplitter.Offset = -1;
            // Together with the sizable border set in InitializeComponent, this lets the dialog be
            // maximized to show wider columns.
            this.MaximizeBox = true;
		}

		/// <summary>
		/// Must be called before ShowDialog, because InitLvDaten and the handlers rely on vdaReader
		/// and abrufdaten being set here.
		/// </summary>
		public void Initialize(IVDAreader vdaReader)
		{
			// The list view must not sort its own items, because it only holds the current page;
			// sorting goes through the reader over all rows.
			lvDaten.SortOnHeaderClick = false;
			this.vdaReader = vdaReader;
			// The unsorted list is the starting order; every later sort replaces this list and
			// redraws the page.
			abrufdaten = vdaReader.Unsortiert();
            // Counts the whole list, not the current page. It is set only here and stays the same
            // when paging or sorting.
            this.labelPositionen.Text = Sprachtools.Translate("{0} Positionen", abrufdaten.Count.ToString());
			InitLvDaten();
			// Only a close button is wanted, so the cancel button takes the OK caption and OK is
			// hidden.
			this.AbbrechenButton.Text = this.OkButton.Text;
			this.OkButton.Visible = false;
            // The file name is appended to the title only when the reader is a VDA4905.
            if (this.vdaReader is VDA.VDA4905)
                this.Text += " - " + ((VDA.VDA4905)this.vdaReader).filename;
		}

		/// <summary>
		/// Redraws from abrufdaten and seite alone: it computes the page count, clamps the page,
		/// updates buttons and labels, rebuilds the rows and refreshes the messages. Every sort and
		/// page change ends here.
		/// </summary>
		void InitLvDaten()
		{
            // Ceiling division to 100-row pages, at least one page even when the list is empty: 0
            // rows give 1 page, 100 give 1, 101 give 2.
            int newSeiten = Math.Max(1, (abrufdaten.Count + 99) / 100);
            // Clamps the page into 1..newSeiten, so the far-forward button can set a huge value
            // and a page past the end after a re-sort still lands on the last page.
            seite = Math.Max(1, Math.Min(newSeiten, seite));

            // Button states follow the clamped page. For example, 250 rows on page 3 of 3 leave
            // back enabled and forward disabled.
            this.buZurück.Enabled = seite > 1;
            bool vorEnabledVorher = this.buVor.Enabled;
            this.buVor.Enabled = seite < newSeiten;

            // If the forward button was focused and just became disabled, focus would be lost, so
            // it moves to the back button.
            if (vorEnabledVorher && !this.buVor.Enabled)
                this.buZurück.Focus();

            lvDaten.Items.Clear();

            labelSeitenzahl.Text = Sprachtools.Translate("Seite {0} von {1}", seite, newSeiten);

            // The jump buttons share the single-step states, so both are disabled when there is
            // only one page.
            this.buGanzVor.Enabled = this.buVor.Enabled;
            this.buGanzZurück.Enabled = this.buZurück.Enabled;

            // Shows only the rows of the current page: page 2 covers indices 100 to 199, capped at
            // the list length.
            for (int i = (seite - 1) * 100; i < abrufdaten.Count && i < seite * 100; i++)
			{
				// Creating the item with one empty string per column gives it a subitem for every
				// column, so the SubItems lookups by column Index below are in range.
				ListViewItem lv = new ListViewItem( new string[lvDaten.Columns.Count] );
				// The cast assumes every record comes from a VDA 4905 reader; another record type
				// would throw here.
				IVDA4905Ordnungssatz abrufdatum = abrufdaten[i].Satz;
				// The unit suffix is added to the quantity only when an article is matched;
				// unmatched rows show the bare number.
				string einheit = abrufdatum.Artikel == null ? "" : " " + abrufdatum.Artikel.BasisArtikel.VKEinheit;
				lv.SubItems[this.chMatNr.Index].Text = abrufdatum.MatNr;
				lv.SubItems[this.chAuftrNr.Index].Text = abrufdatum.AuftrNr.ToString();
				lv.SubItems[this.chArtNr.Index].Text = abrufdatum.Artikel == null ? "" : abrufdatum.Artikel.Artikelnummer;
				lv.SubItems[this.chArtBez.Index].Text = abrufdatum.Artikel == null ? "" : abrufdatum.Artikel.Bezeichnung;
				// Plant and unloading point share one column, joined by a dash.
				lv.SubItems[this.chCode.Index].Text = abrufdatum.WerkKunde +  " - " + abrufdatum.Abladestelle;
				lv.SubItems[this.chMenge.Index].Text = abrufdaten[i].Menge.ToString() + einheit;
				lv.SubItems[this.chTermin.Index].Text = abrufdaten[i].LieferBis.ToShortDateString();
				// The record's own message takes precedence; the call-off message is shown only
				// when the record has none.
				lv.SubItems[this.chMeldung.Index].Text = string.IsNullOrEmpty(abrufdaten[i].Satz.Meldung) ? abrufdaten[i].Meldung : abrufdaten[i].Satz.Meldung;
                // Tag stays null for unmatched rows, so activating them opens nothing.
                lv.Tag = null;
				if(abrufdaten[i].BelegPos != null)
				{
					lv.SubItems[this.chPosition.Index].Text = abrufdaten[i].BelegPos.BelegPositionsNummer;
					if(abrufdaten[i].BelegPos.Beleg != null)
					{
						// The document number is shown with an "AU" prefix; the position number is
						// set whether or not a document exists.
						lv.SubItems[this.chBeleg.Index].Text = "AU" + abrufdaten[i].BelegPos.Beleg.BelegNummer;
					}
					// The Tag holds the sales document for opening on activation; it may be null
					// if the position has no document, and the row is still drawn as matched.
					lv.Tag = abrufdaten[i].BelegPos.Beleg;
					lv.BackColor = SystemColors.Window;
				}
				else
				{
					lv.SubItems[this.chTermin.Index].Text = abrufdaten[i].LieferBis.ToShortDateString();
					// Rows with no linked sales order position are highlighted yellow as
					// unmatched.
					lv.BackColor = Color.Yellow;
				}
				this.lvDaten.Items.AddOptimiert( lv );
			}
			this.lvDaten.Items.ShowAddedListViewItems();
			// The messages are read from the reader on every redraw, so paging and sorting also
			// refresh them.
			this.tbMeldungen.Text = vdaReader.Importmeldungen;
		}

		/// <summary>
		/// Sorting covers all rows, not just the visible page. The reader gets a sort key for the
		/// clicked column, the direction from the list view and the current list, and its result
		/// becomes abrufdaten. The page number is kept, so after a sort the same page shows
		/// different rows.
		/// </summary>
		private void lvDaten_HeaderClicked(object sender, System.EventArgs e)
		{
			// Ignores clicks before Initialize has set the reader.
			if(vdaReader == null || sender == null || sender != this.lvDaten)
				return;
			// Clicks on a column not listed here keep the order but still redraw the page.
			if(lvDaten.AusgewählteSpalte == chMatNr.Index) 
				abrufdaten = vdaReader.SortiertNach(VDAsortierung.Materialnummer, lvDaten.SortierungAufsteigend, abrufdaten);
			else if(lvDaten.AusgewählteSpalte == this.chAuftrNr.Index) 
				abrufdaten = vdaReader.SortiertNach(VDAsortierung.Auftragsnummer, lvDaten.SortierungAufsteigend, abrufdaten);
			else if(lvDaten.AusgewählteSpalte == this.chArtNr.Index) 
				abrufdaten = vdaReader.SortiertNach(VDAsortierung.Artikelnummer, lvDaten.SortierungAufsteigend, abrufdaten);
			else if(lvDaten.AusgewählteSpalte == this.chArtBez.Index) 
				abrufdaten = vdaReader.SortiertNach(VDAsortierung.Artikelbezeichnung, lvDaten.SortierungAufsteigend, abrufdaten);
			else if(lvDaten.AusgewählteSpalte == this.chCode.Index) 
				abrufdaten = vdaReader.SortiertNach(VDAsortierung.WerkAbSt, lvDaten.SortierungAufsteigend, abrufdaten);
			else if(lvDaten.AusgewählteSpalte == this.chMenge.Index) 
				abrufdaten = vdaReader.SortiertNach(VDAsortierung.Menge, lvDaten.SortierungAufsteigend, abrufdaten);
			else if(lvDaten.AusgewählteSpalte == this.chTermin.Index) 
				abrufdaten = vdaReader.SortiertNach(VDAsortierung.Liefertermin, lvDaten.SortierungAufsteigend, abrufdaten);
			else if(lvDaten.AusgewählteSpalte == this.chBeleg.Index) 
				abrufdaten = vdaReader.SortiertNach(VDAsortierung.Belegnummer, lvDaten.SortierungAufsteigend, abrufdaten);
			else if(lvDaten.AusgewählteSpalte == this.chPosition.Index) 
				abrufdaten = vdaReader.SortiertNach(VDAsortierung.Positionsnummer, lvDaten.SortierungAufsteigend, abrufdaten);
			else if(lvDaten.AusgewählteSpalte == this.chMeldung.Index) 
				abrufdaten = vdaReader.SortiertNach(VDAsortierung.Meldung, lvDaten.SortierungAufsteigend, abrufdaten);

			// Redraws the page unconditionally, including when no sort key matched.
			InitLvDaten();
		}

        private void panelTop_Resize(object sender, EventArgs e)
        {
            // When the form is large enough, resets the top area to 80 pixels and lays the
            // splitter and bottom panel out below it, keeping the message box in the remaining
            // height.
            if (Height > 200 && panelTop.Height < 80)
            {
                // The bottom panel gets what remains of panel after the 80-pixel top and the
                // splitter. With the designer sizes that is 380 - 12 - 80 = 288.
                panelBottom.Height = panel.Height - fenvitoSplitter.Height - 80;
                fenvitoSplitter.Location = new Point(0, 80);
                panelBottom.Location = new Point(0, 80 + fenvitoSplitter.Height);
                panelTop.Height = 80;
                panelTop.Location = new Point(0, 0);
            }
        }

        /// <summary>
        /// The button is disabled on page 1, and InitLvDaten clamps anyway, so no bound check is
        /// needed here.
        /// </summary>
        private void buZurück_Click(object sender, EventArgs e)
        {
            seite--;
            InitLvDaten();
        }

        /// <summary>
        /// At the last page the button is disabled; any overshoot is clamped by InitLvDaten.
        /// </summary>
        private void buVor_Click(object sender, EventArgs e)
        {
            seite++;
            InitLvDaten();
        }

        private void buGanzZurück_Click(object sender, EventArgs e)
        {
            seite = 1;
            InitLvDaten();
        }

        private void buGanzVor_Click(object sender, EventArgs e)
        {
            // Any value beyond the page count works; InitLvDaten clamps it to the last page.
            seite = 999999;
            InitLvDaten();
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// The container also holds the image list, which was created with it in
					// InitializeComponent, so this disposes the button images too.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VDA4905fertigDialog));
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.panel = new System.Windows.Forms.Panel();
			this.panelTop = new System.Windows.Forms.Panel();
			this.buGanzZurück = new WindowsControlLibrary.FenvitoButton();
			this.imageList123 = new System.Windows.Forms.ImageList(this.components);
			this.buGanzVor = new WindowsControlLibrary.FenvitoButton();
			this.lvDaten = new WindowsControlLibrary.FenvitoListView();
			this.chMatNr = new System.Windows.Forms.ColumnHeader();
			this.chAuftrNr = new System.Windows.Forms.ColumnHeader();
			this.chArtNr = new System.Windows.Forms.ColumnHeader();
			this.chArtBez = new System.Windows.Forms.ColumnHeader();
			this.chCode = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chTermin = new System.Windows.Forms.ColumnHeader();
			this.chBeleg = new System.Windows.Forms.ColumnHeader();
			this.chPosition = new System.Windows.Forms.ColumnHeader();
			this.chMeldung = new System.Windows.Forms.ColumnHeader();
			this.labelSeitenzahl = new System.Windows.Forms.Label();
			this.labelPositionen = new System.Windows.Forms.Label();
			this.buZurück = new WindowsControlLibrary.FenvitoButton();
			this.buVor = new WindowsControlLibrary.FenvitoButton();
			this.fenvitoSplitter = new WindowsControlLibrary.FenvitoSplitter();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.tbMeldungen = new WindowsControlLibrary.FenvitoTextBox();
			this.groupBox.SuspendLayout();
			this.panel.SuspendLayout();
			this.panelTop.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.groupBox.Controls.Add(this.panel);
			this.groupBox.Location = new System.Drawing.Point(2, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(958, 398);
			this.groupBox.TabIndex = 1001;
			this.groupBox.TabStop = false;
			// 
			// panel
			// 
			this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel.Controls.Add(this.panelTop);
			this.panel.Controls.Add(this.fenvitoSplitter);
			this.panel.Controls.Add(this.panelBottom);
			this.panel.Location = new System.Drawing.Point(5, 12);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(949, 380);
			this.panel.TabIndex = 16;
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.buGanzZurück);
			this.panelTop.Controls.Add(this.buGanzVor);
			this.panelTop.Controls.Add(this.lvDaten);
			this.panelTop.Controls.Add(this.labelSeitenzahl);
			this.panelTop.Controls.Add(this.labelPositionen);
			this.panelTop.Controls.Add(this.buZurück);
			this.panelTop.Controls.Add(this.buVor);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(949, 264);
			this.panelTop.TabIndex = 14;
			this.panelTop.Resize += new System.EventHandler(this.panelTop_Resize);
			// 
			// buGanzZurück
			// 
			this.buGanzZurück.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.buGanzZurück.Enabled = false;
			this.buGanzZurück.ImageIndex = 2;
			this.buGanzZurück.ImageList = this.imageList123;
			this.buGanzZurück.Location = new System.Drawing.Point(0, 240);
			this.buGanzZurück.Name = "buGanzZurück";
			this.buGanzZurück.Size = new System.Drawing.Size(32, 22);
			this.buGanzZurück.TabIndex = 9;
			this.toolTip.SetToolTip(this.buGanzZurück, "zur ersten Seite wechseln");
			this.buGanzZurück.UseVisualStyleBackColor = true;
			this.buGanzZurück.Click += new System.EventHandler(this.buGanzZurück_Click);
			// 
			// imageList123
			// 
			this.imageList123.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList123.ImageStream")));
			this.imageList123.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList123.Images.SetKeyName(0, "");
			this.imageList123.Images.SetKeyName(1, "");
			this.imageList123.Images.SetKeyName(2, "");
			this.imageList123.Images.SetKeyName(3, "");
			// 
			// buGanzVor
			// 
			this.buGanzVor.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.buGanzVor.Enabled = false;
			this.buGanzVor.ImageIndex = 3;
			this.buGanzVor.ImageList = this.imageList123;
			this.buGanzVor.Location = new System.Drawing.Point(244, 240);
			this.buGanzVor.Name = "buGanzVor";
			this.buGanzVor.Size = new System.Drawing.Size(32, 22);
			this.buGanzVor.TabIndex = 12;
			this.toolTip.SetToolTip(this.buGanzVor, "zur letzten Seite wechseln");
			this.buGanzVor.UseVisualStyleBackColor = true;
			this.buGanzVor.Click += new System.EventHandler(this.buGanzVor_Click);
			// 
			// lvDaten
			// 
			this.lvDaten.AllowColumnReorder = true;
			this.lvDaten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvDaten.BackColor = System.Drawing.SystemColors.Window;
			this.lvDaten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.chMatNr,
																					  this.chAuftrNr,
																					  this.chArtNr,
																					  this.chArtBez,
																					  this.chCode,
																					  this.chMenge,
																					  this.chTermin,
																					  this.chBeleg,
																					  this.chPosition,
																					  this.chMeldung});
			this.lvDaten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvDaten.FullRowSelect = true;
			this.lvDaten.GridLines = true;
			this.lvDaten.HideSelection = false;
			this.lvDaten.Location = new System.Drawing.Point(0, 0);
			this.lvDaten.Name = "lvDaten";
			this.lvDaten.Protected = false;
			this.lvDaten.Size = new System.Drawing.Size(948, 236);
			this.lvDaten.TabIndex = 8;
			this.lvDaten.UseCompatibleStateImageBehavior = false;
			this.lvDaten.View = System.Windows.Forms.View.Details;
			this.lvDaten.ItemActivate += new System.EventHandler(this.lvDaten_ItemActivate);
			this.lvDaten.HeaderClicked += new System.EventHandler(this.lvDaten_HeaderClicked);
			// 
			// chMatNr
			// 
			this.chMatNr.Text = "Mat. Nr.";
			this.chMatNr.Width = 100;
			// 
			// chAuftrNr
			// 
			this.chAuftrNr.Text = "Auftr. Nr.";
			this.chAuftrNr.Width = 100;
			// 
			// chArtNr
			// 
			this.chArtNr.Text = "Artikelnummer";
			this.chArtNr.Width = 150;
			// 
			// chArtBez
			// 
			this.chArtBez.Text = "Artikel-Bezeichnung";
			this.chArtBez.Width = 150;
			// 
			// chCode
			// 
			this.chCode.Text = "Werk / Abl.";
			this.chCode.Width = 100;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Menge";
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMenge.Width = 100;
			// 
			// chTermin
			// 
			this.chTermin.Text = "Liefertermin";
			this.chTermin.Width = 100;
			// 
			// chBeleg
			// 
			this.chBeleg.Text = "Auftrag";
			this.chBeleg.Width = 100;
			// 
			// chPosition
			// 
			this.chPosition.Text = "Pos.-Nr.";
			this.chPosition.Width = 100;
			// 
			// chMeldung
			// 
			this.chMeldung.Text = "Änderungen";
			this.chMeldung.Width = 200;
			// 
			// labelSeitenzahl
			// 
			this.labelSeitenzahl.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.labelSeitenzahl.Location = new System.Drawing.Point(68, 243);
			this.labelSeitenzahl.Name = "labelSeitenzahl";
			this.labelSeitenzahl.Size = new System.Drawing.Size(140, 15);
			this.labelSeitenzahl.TabIndex = 11;
			this.labelSeitenzahl.Text = "Seite 1 von 1";
			this.labelSeitenzahl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelPositionen
			// 
			this.labelPositionen.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.labelPositionen.Location = new System.Drawing.Point(805, 243);
			this.labelPositionen.Name = "labelPositionen";
			this.labelPositionen.Size = new System.Drawing.Size(140, 15);
			this.labelPositionen.TabIndex = 12;
			this.labelPositionen.Text = "0 Position(en)";
			this.labelPositionen.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// buZurück
			// 
			this.buZurück.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.buZurück.Enabled = false;
			this.buZurück.ImageIndex = 0;
			this.buZurück.ImageList = this.imageList123;
			this.buZurück.Location = new System.Drawing.Point(32, 240);
			this.buZurück.Name = "buZurück";
			this.buZurück.Size = new System.Drawing.Size(32, 22);
			this.buZurück.TabIndex = 10;
			this.toolTip.SetToolTip(this.buZurück, "eine Seite zurück");
			this.buZurück.UseVisualStyleBackColor = true;
			this.buZurück.Click += new System.EventHandler(this.buZurück_Click);
			// 
			// buVor
			// 
			this.buVor.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.buVor.Enabled = false;
			this.buVor.ImageIndex = 1;
			this.buVor.ImageList = this.imageList123;
			this.buVor.Location = new System.Drawing.Point(212, 240);
			this.buVor.Name = "buVor";
			this.buVor.Size = new System.Drawing.Size(32, 22);
			this.buVor.TabIndex = 11;
			this.toolTip.SetToolTip(this.buVor, "eine Seite vor");
			this.buVor.UseVisualStyleBackColor = true;
			this.buVor.Click += new System.EventHandler(this.buVor_Click);
			// 
			// fenvitoSplitter
			// 
			this.fenvitoSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fenvitoSplitter.Location = new System.Drawing.Point(0, 264);
			this.fenvitoSplitter.MinExtra = 80;
			this.fenvitoSplitter.MinSize = 80;
			this.fenvitoSplitter.Name = "fenvitoSplitter";
			this.fenvitoSplitter.Size = new System.Drawing.Size(949, 12);
			this.fenvitoSplitter.TabIndex = 15;
			this.fenvitoSplitter.TabStop = false;
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.label1);
			this.panelBottom.Controls.Add(this.tbMeldungen);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 276);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(949, 104);
			this.panelBottom.TabIndex = 15;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(140, 15);
			this.label1.TabIndex = 14;
			this.label1.Text = "Meldungen";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMeldungen
			// 
			this.tbMeldungen.AcceptsReturn = true;
			this.tbMeldungen.AcceptsTab = true;
			this.tbMeldungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbMeldungen.BackColor = System.Drawing.Color.Beige;
			this.tbMeldungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMeldungen.Location = new System.Drawing.Point(-1, 16);
			this.tbMeldungen.MaxLength = 65000;
			this.tbMeldungen.Multiline = true;
			this.tbMeldungen.Name = "tbMeldungen";
			this.tbMeldungen.Protected = true;
			this.tbMeldungen.ReadOnly = true;
			this.tbMeldungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbMeldungen.Size = new System.Drawing.Size(949, 88);
			this.tbMeldungen.TabForwardHandling = false;
			this.tbMeldungen.TabIndex = 13;
			this.tbMeldungen.TabStop = false;
			// 
			// VDA4905fertigDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(961, 438);
			this.Controls.Add(this.groupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MinimumSize = new System.Drawing.Size(600, 300);
			this.Name = "VDA4905fertigDialog";
			this.Text = "Import Lieferabrufe";
			this.Controls.SetChildIndex(this.groupBox, 0);
			this.groupBox.ResumeLayout(false);
			this.panel.ResumeLayout(false);
			this.panelTop.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.panelBottom.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// Explicit interface implementation: callers holding an IVDA4905dialog get the base form's
        /// modal ShowDialog over the given owner.
        /// </summary>
        DialogResult IVDA4905dialog.ShowDialog(System.Windows.Forms.IWin32Window owner) { return base.ShowDialog(owner); }

        private void lvDaten_ItemActivate(object sender, EventArgs e)
        {
            // Only rows whose Tag is a sales document open an editor; a fresh document is loaded
            // by ID for the current user rather than reusing the tagged object.
            if (this.lvDaten.SelectedItems.Count > 0 && this.lvDaten.SelectedItems[0].Tag is BelegeModul.IBeleg)
            {
                // Daheraussuchen und anzeigen...
                VerkaufsModul.VerkaufsBelegEditFormular f = new VerkaufsModul.VerkaufsBelegEditFormular(new VerkaufsModul.VerkaufsBeleg(Benutzerverwaltung.User.Current, (this.lvDaten.SelectedItems[0].Tag as BelegeModul.IBeleg).ID));
                // The editor opens modally over this dialog's owner, and this call returns only
                // after it closes.
                f.ShowDialog(this.Owner);
            }
        }
	}
}
