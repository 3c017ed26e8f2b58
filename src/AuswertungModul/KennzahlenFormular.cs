/*
 * Lets the user pick a key figure from a list, view its stored description and its computed values
 * over a range of booking periods, and print those values as a chart. Choosing an entry in the
 * main list checks account consistency and fills the detailed list. Choosing an entry in the
 * detailed list loads a Kennzahlen object, shows its rich text and recalculates through
 * Zeitraum_AuswahlGeändert. Changing either period recalculates the selected figure in
 * FormelSuchPanel, and Drucken hands that panel's DataSet to a PreviewForm along with header
 * parameters. The form edits no record, so the base class's new, edit, save and delete hooks do
 * nothing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using System.Drawing.Printing;
using Benutzerverwaltung;
using FiBuModul;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using FormularModul;
using Fenvito.Mailing;

namespace AuswertungModul
{
	public class KennzahlenFormular : FenvitoBaseForm
	{
		private FenvitoTabControl tcFormular;
        private TabPage tabÜberblick;
        private ToolBarButton buGrafik;

        private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;

		public BuchungPeriode aktBuchungsperiode = null;
	
		/// <summary>
		/// The key figure chosen in the detailed list, or null. Drucken, MaskenLaden, UpdateButtons
		/// and Zeitraum_AuswahlGeändert all branch on it.
		/// </summary>
		private Kennzahlen kennzahlen;
		
		/// <summary>
		/// The last ID taken from the Tag of the selected item in either list.
		/// </summary>
		private int KZID;
		
		private KennzahlenSuchPanel ucSuchPanel;
	
		private FormelSuchPanel ucFormelSuchPanel;
		private FenvitoRichTextBox ucRTF;
		private FenvitoSplitter splKennzahlWert;
		private System.Windows.Forms.GroupBox gbBeschreibung;
		/// <summary>
		/// One mail message reused for every print. Drucken overwrites its subject and attachment
		/// name each time.
		/// </summary>
		private Fenvito.Mailing.MailMessage emh;

		#region Konstruktor
		public KennzahlenFormular(User user): this(user, false)
		{}

		/// <summary>
		/// InitializeComponent must run first because InitFenvitoBaseClass receives the search
		/// panel and tab control it creates. If no current booking period can be determined, the
		/// ApplicationException is shown as a message and the form opens with the period pickers
		/// unset. The toolbar is then reduced to Grafik, help and exit before the initial search
		/// starts.
		/// </summary>
		public KennzahlenFormular(User user, bool suche)
			: base(user, CallaTia.LizenzTyp.Base,
				         "26")
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcFormular, suche);
			this.user = user;
            dbConn = user.Datenbankverbindung;

			ucSuchPanel.KennzahlenListView.SelectedIndexChanged += 
				new EventHandler(KennzahlenListView_SelectedIndexChanged);

			ucSuchPanel.KennzahlenDetailliertListView.SelectedIndexChanged +=
				new EventHandler(KennzahlenDetailliertListView_SelectedIndexChanged);

			ucFormelSuchPanel.User = user;

			emh = new MailMessage();

			this.WindowState = FormWindowState.Maximized;

			foreach (TabPage ct in tcFormular.TabPages)
			{
				ChangedHandlerInstallieren(ct);
			}

			Editiermodus(false);
			LeereMaskeLaden(tcFormular);

			ucSuchPanel.PeriodeVon.AuswahlGeändert +=
				new EventHandler(Zeitraum_AuswahlGeändert);
			ucSuchPanel.PeriodeBis.AuswahlGeändert +=
				new EventHandler(Zeitraum_AuswahlGeändert);
			
			try
			{
				BuchungPeriode aktPeriode = BuchungPeriode.GetAktBuchungsPeriode();
				ucSuchPanel.PeriodeVon.BuchPeriode = aktPeriode;
				ucSuchPanel.PeriodeBis.BuchPeriode = aktPeriode;

			}
			catch (ApplicationException ex)
			{
				MessageBox.Show(ex.Message, Fenvito.Globalization.Sprachtools.Translate("Achtung"), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Asterisk);
			}

			LoadDefaultButtons();
			UpdateButtons();
			
			ucSuchPanel.SucheBeginnen();
		}
		#endregion

		#region Dispose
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
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Places the search panel on the left and the tab control on the right. Inside the tab's
		/// group box, the description text is docked at the top, the splitter sits below it, and
		/// the formula panel fills the rest.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KennzahlenFormular));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
			this.tabÜberblick = new System.Windows.Forms.TabPage();
			this.gbBeschreibung = new System.Windows.Forms.GroupBox();
			this.ucFormelSuchPanel = new AuswertungModul.FormelSuchPanel();
			this.splKennzahlWert = new WindowsControlLibrary.FenvitoSplitter();
			this.ucRTF = new WindowsControlLibrary.FenvitoRichTextBox();
			this.buGrafik = new System.Windows.Forms.ToolBarButton();
			this.ucSuchPanel = new AuswertungModul.KennzahlenSuchPanel();
			this.tcFormular.SuspendLayout();
			this.tabÜberblick.SuspendLayout();
			this.gbBeschreibung.SuspendLayout();
			this.SuspendLayout();
			// 
			// buDrucken
			// 
			this.buDrucken.ToolTipText = "Die Grafik ausdrucken - F9";
			// 
			// toolBar
			// 
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.buGrafik});
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(920, 42);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(224, 632);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(120, 632);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(96, 24);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(328, 632);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(38, 24);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tcFormular.Controls.Add(this.tabÜberblick);
			this.tcFormular.Location = new System.Drawing.Point(448, 56);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(472, 552);
			this.tcFormular.TabIndex = 47;
			// 
			// tabÜberblick
			// 
			this.tabÜberblick.Controls.Add(this.gbBeschreibung);
			this.tabÜberblick.Location = new System.Drawing.Point(4, 24);
			this.tabÜberblick.Name = "tabÜberblick";
			this.tabÜberblick.Size = new System.Drawing.Size(464, 524);
			this.tabÜberblick.TabIndex = 1;
			this.tabÜberblick.Text = "Kennzahl";
			// 
			// gbBeschreibung
			// 
			this.gbBeschreibung.Controls.Add(this.ucFormelSuchPanel);
			this.gbBeschreibung.Controls.Add(this.splKennzahlWert);
			this.gbBeschreibung.Controls.Add(this.ucRTF);
			this.gbBeschreibung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbBeschreibung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.gbBeschreibung.Location = new System.Drawing.Point(0, 0);
			this.gbBeschreibung.Name = "gbBeschreibung";
			this.gbBeschreibung.Size = new System.Drawing.Size(464, 524);
			this.gbBeschreibung.TabIndex = 1;
			this.gbBeschreibung.TabStop = false;
			this.gbBeschreibung.Text = "Beschreibung";
			// 
			// ucFormelSuchPanel
			// 
			this.ucFormelSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucFormelSuchPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucFormelSuchPanel.Location = new System.Drawing.Point(3, 231);
			this.ucFormelSuchPanel.Name = "ucFormelSuchPanel";
			this.ucFormelSuchPanel.Size = new System.Drawing.Size(458, 290);
			this.ucFormelSuchPanel.TabIndex = 5;
			// 
			// splKennzahlWert
			// 
			this.splKennzahlWert.Dock = System.Windows.Forms.DockStyle.Top;
			this.splKennzahlWert.Location = new System.Drawing.Point(3, 208);
			this.splKennzahlWert.MinExtra = 50;
			this.splKennzahlWert.MinSize = 50;
			this.splKennzahlWert.Name = "splKennzahlWert";
			this.splKennzahlWert.Size = new System.Drawing.Size(458, 23);
			this.splKennzahlWert.TabIndex = 1;
			this.splKennzahlWert.TabStop = false;
			// 
			// ucRTF
			// 
			this.ucRTF.AcceptsTab = true;
			this.ucRTF.Dock = System.Windows.Forms.DockStyle.Top;
			this.ucRTF.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ucRTF.HideSelection = false;
			this.ucRTF.Location = new System.Drawing.Point(3, 17);
			this.ucRTF.Name = "ucRTF";
			this.ucRTF.Protected = false;
			this.ucRTF.Size = new System.Drawing.Size(458, 191);
			this.ucRTF.TabIndex = 0;
			this.ucRTF.Text = "";
			// 
			// buGrafik
			// 
			this.buGrafik.ImageIndex = 16;
			this.buGrafik.Text = "Grafik";
			this.buGrafik.ToolTipText = "F9 - Die Grafik ausdrucken";
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left));
			this.ucSuchPanel.DisplayMax = 5000;
			this.ucSuchPanel.Extended = true;
			this.ucSuchPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 56);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.Size = new System.Drawing.Size(440, 552);
			this.ucSuchPanel.TabIndex = 48;
			// 
			// KennzahlenFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(920, 653);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "KennzahlenFormular";
			this.Text = "Kennzahlen";
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabÜberblick.ResumeLayout(false);
			this.gbBeschreibung.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Datensatz
		/// <summary>
		/// Null because the form has no editable record of its own.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return null;
			}
		}
		#endregion

		#region MaskenLaden
		/// <summary>
		/// With no key figure loaded, the description is cleared and the form leaves edit mode.
		/// </summary>
		protected override void MaskenLaden()
		{
			if (kennzahlen != null)
			{
                this.ucRTF.Rtf = kennzahlen.Text;
			}
			else
			{
                this.ucRTF.Text = string.Empty;
				Editiermodus(false);
			}
		}
		#endregion

		#region UpdateButtons
		protected override void UpdateButtons()
		{
			// Grafik is usable only while a key figure is loaded.
			buGrafik.Enabled = kennzahlen != null;
		}
		#endregion

		#region LoadDefaultButtons
		/// <summary>
		/// Replaces whatever toolbar buttons the base class and InitializeComponent added with
		/// exactly these three.
		/// </summary>
		private void LoadDefaultButtons()
		{
			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(new ToolBarButton[] {
															 buGrafik,
															 buHilfe,
															 buBeenden
														 });
		}
		#endregion
	
		#region AbstracteKlassenMethoden
		protected override void Neu()
		{

		}

		protected override void Bearbeiten()
		{

		}

		/// <summary>
		/// Reports success so the base class can proceed, since nothing is saved.
		/// </summary>
		protected override bool Speichern()
		{
			return true;
		}

		protected override void Verwerfen()
		{

		}

		protected override void Löschen()
		{

		}
		#endregion

		#region Drucken
		/// <summary>
		/// Both periods must be set and must belong to the same fiscal year. Otherwise an
		/// ApplicationException is raised and shown as a notification. Only ApplicationException is
		/// caught here, so other exceptions leave the method.
		/// </summary>
		protected override void Drucken()
		{
			if (kennzahlen == null)
				return;
			try
			{
				if(ucSuchPanel.PeriodeVon.BuchPeriode == null ||
					ucSuchPanel.PeriodeBis.BuchPeriode == null ||
					ucSuchPanel.PeriodeVon.BuchPeriode.JahrID != ucSuchPanel.PeriodeBis.BuchPeriode.JahrID)
				{
					throw new ApplicationException(
						Fenvito.Globalization.Sprachtools.Translate(
							"Bitte wählen Sie einen gültigen Zeitraum aus!"));
				}
				// Recalculates first when either period control has focus, so the preview uses
				// values for the periods currently shown.
				if(ucSuchPanel.PeriodeVon.Focused || ucSuchPanel.PeriodeBis.Focused)
				{
					Zeitraum_AuswahlGeändert(null, null);
				}

        // The print date and time flags come from the shared report settings.
        AuswertungEinrichtung einrichtung = 
          AuswertungEinrichtung.GetEinrichtung(user);

        GeschaeftsJahr gJahr = 
          new GeschaeftsJahr(user, ucSuchPanel.PeriodeVon.BuchPeriode.JahrID);

        ArrayList param = new ArrayList();

				emh.Betreff = "Kennzahl_" + kennzahlen.KZBezeichnung;
				emh.Anhang = "Kennzahl_" + kennzahlen.KZBezeichnung;


        param.Add(
          new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2)
          );

        // Formatted as "Monat / Jahr - Monat / Jahr" from the two selected periods.
        param.Add(
          new FormParam(
			"Zeitraum", 
				ucSuchPanel.PeriodeVon.BuchPeriode.Monat + " / " 
				+ ucSuchPanel.PeriodeVon.BuchPeriode.Jahr + " - "
				+ ucSuchPanel.PeriodeBis.BuchPeriode.Monat + " / "
				+ ucSuchPanel.PeriodeBis.BuchPeriode.Jahr
				)
          );

        // The fiscal year's start and end dates in short date format, taken from the year of the
        // start period.
        param.Add(
          new FormParam(
			"Jahr", 
			gJahr.DateBeginn.ToShortDateString() + " - " + gJahr.DateEnde.ToShortDateString()
            )
          );

		param.Add(
			new FormParam("Druckdatum", einrichtung.Druckdatum)
			);
		param.Add(
			new FormParam("Druckzeit", einrichtung.Druckzeit)
			);

		param.Add(
			new FormParam("Name", kennzahlen.KZBezeichnung)
			);

		param.Add(
			new FormParam("NameX", "Buchungsperioden")
			);

		param.Add(
			new FormParam("NameY", kennzahlen.KZBezeichnung)
			);
		// The chart rows come from the DataSet last filled by ucFormelSuchPanel.SucheBeginnen.
		PreviewForm prev = new PreviewForm(user, 10, 18, 2, 0,
			param, ucFormelSuchPanel.DataSet, emh, null);

        prev.Caption = "Kennzahl: " + kennzahlen.KZBezeichnung;
		
		// Opened as an MDI child of this form.
		MdiHelper.AddChild(prev, this);
			}
			catch (ApplicationException exc)
			{
				FenvitoEvents.Notification(exc);
			}
		}

		protected override void Schnelldrucken()
		{

		}

		protected override void Kopieren()
		{
  
		}

		#endregion

		#region Events

		/// <summary>
		/// Does nothing when the selection becomes empty. The Tag of each item must hold a boxed
		/// int.
		/// </summary>
		public void KennzahlenListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ucSuchPanel.KennzahlenListView.SelectedItems.Count > 0)
			{
				KZID = (int) ucSuchPanel.KennzahlenListView.SelectedItems[0].Tag;
				
				KennzahlAusgewählt(KZID);	
			}
		}

		/// <summary>
		/// Each selection constructs a fresh Kennzahlen from the database. Clearing the selection
		/// drops the figure and empties the mask, and the buttons are refreshed in both cases.
		/// </summary>
		private void KennzahlenDetailliertListView_SelectedIndexChanged(
			object sender, System.EventArgs e)
		{
			if(ucSuchPanel.KennzahlenDetailliertListView.SelectedItems.Count > 0)
			{
				 KZID = (int)ucSuchPanel.KennzahlenDetailliertListView.SelectedItems[0].Tag;
				 kennzahlen = new Kennzahlen(user, KZID);
				 MaskenLaden();
				 Zeitraum_AuswahlGeändert(null, null);
			}
			else
			{
				kennzahlen = null;
				LeereMaskeLaden(tcFormular);
			}
			UpdateButtons();
		}

		/// <summary>
		/// A non-empty result from the consistency check is shown as a warning, but the detailed
		/// list is loaded anyway. The parameter hides the field of the same name.
		/// </summary>
		public void KennzahlAusgewählt(int KZID)
		{
			string fehlermeldung = FiBuModul.SachKonto.KennzahlenKonsistenzprüfung();
			if(fehlermeldung!="")
			{
				MessageBox.Show(this, fehlermeldung, Fenvito.Globalization.Sprachtools.Translate("Kontenzuordnung"));
			}
			ucSuchPanel.DetaillierteListeLaden(KZID);
		}

		/// <summary>
		/// Base handling runs first, then the Grafik button is routed to Drucken.
		/// </summary>
		protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			base.OnToolbarButtonClick(e);

			if(e.Button == buGrafik)
			{
				Drucken();
			}
		}

		/// <summary>
		/// Also called directly with null arguments. Exits silently while either period is unset,
		/// and exits with a message when the periods lie in different fiscal years, leaving the
		/// previous values on screen. Otherwise the fiscal year of the start period and both period
		/// IDs drive the recalculation, and any exception from it becomes a notification. With no
		/// key figure loaded, the mask is emptied.
		/// </summary>
		private void Zeitraum_AuswahlGeändert(object sender, EventArgs e)
		{
			if(ucSuchPanel.PeriodeVon.BuchPeriode == null ||
				ucSuchPanel.PeriodeBis.BuchPeriode == null)
				return;
			
			if(ucSuchPanel.PeriodeVon.BuchPeriode.JahrID != ucSuchPanel.PeriodeBis.BuchPeriode.JahrID)
			{
				MessageBox.Show(
					Fenvito.Globalization.Sprachtools.Translate(
						"Die Auswertung ist nur innerhalb eines Geschäftsjahres möglich"));
				return;
			}

			if(kennzahlen != null)
			{
				try
				{
					GeschaeftsJahr gJahr = 
						new GeschaeftsJahr(user, ucSuchPanel.PeriodeVon.BuchPeriode.JahrID);
					ucFormelSuchPanel.SucheBeginnen(kennzahlen,
						ucSuchPanel.PeriodeVon.PeriodeID,
						ucSuchPanel.PeriodeBis.PeriodeID,
						gJahr);
				}
				catch(Exception exc)
				{
					FenvitoEvents.Notification(exc);
				}
			}
			else
				LeereMaskeLaden(tcFormular);
		}
		#endregion
    }
}
