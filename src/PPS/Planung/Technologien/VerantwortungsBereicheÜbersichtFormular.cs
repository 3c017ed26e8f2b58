/*
 * Shows a read-only list of responsibility areas, one row per entry returned by
 * VerantwortBereicheÜbersicht.getVerantwortungsbereichÜbersicht. Init loads that list, passing
 * either the current user or null depending on the checkbox, and then refills the list view and
 * updates the edit button. The refresh button, the checkbox and the end of every edit dialog all
 * reload through Init. Activating a row or pressing Bearbeiten opens the row's technology in
 * TechnologieEditForm as a modal dialog, after first requesting edit mode on it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using CallaTia;
using Benutzerverwaltung;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Übersicht der nicht abgeschlossenen Verantwortungsbereiche.
	/// </summary>
	public class VerantwortungsBereichÜbersichtFormular : WindowsControlLibrary.FenvitoBaseForm
	{
		private System.Windows.Forms.ColumnHeader chTechnologieNummer;
		private System.Windows.Forms.ColumnHeader chLetzterBearbeiter;
		/// <summary>
		/// Each item's Tag holds its technology ID, which BearbeitenTechnologie reads back.
		/// MultiSelect and column reordering are both enabled.
		/// </summary>
		private WindowsControlLibrary.FenvitoListView lvVerantwortBereiche;
		private System.Windows.Forms.ColumnHeader chTechnologieBezeichnung;
		private System.Windows.Forms.ColumnHeader chTätigkeit;
		private System.Windows.Forms.ColumnHeader chBearbeiterBereich;
		
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader chletzteAenderung;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Any toggle of this checkbox reloads the list through ucAuswahlAlle_CheckedChanged.
		/// </summary>
		private WindowsControlLibrary.FenvitoCheckBox ucAuswahlAlle;
		
		/// <summary>
		/// Holds the list from the last load and is replaced on each Init. FillListView iterates
		/// it, and a null list would throw there.
		/// </summary>
		private System.Collections.ArrayList verantBereiche;
		/// <summary>
		/// Created in Initialize rather than by the designer, and handled only in
		/// OnToolbarButtonClick.
		/// </summary>
		private System.Windows.Forms.ToolBarButton buAktualisieren;
		/// <summary>
		/// Captured once in the constructor, so the filter keeps using that user even if
		/// User.Current changes later.
		/// </summary>
		private Benutzerverwaltung.User user;

		#region Eigene Properties
		/// <summary>
		/// The overview edits no single record of its own, so there is no Datensatz.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get { return null; }
		}

		#endregion

		#region Overrides
		/// <summary>
		/// Intentionally empty; Initialize removes buNeu from the toolbar.
		/// </summary>
		protected override void Neu()
		{}

		protected override void Bearbeiten()
		{
			BearbeitenTechnologie();
		}

		/// <summary>
		/// Bearbeiten is enabled whenever at least one row is selected. This runs after each load
		/// and on every selection change.
		/// </summary>
		protected override void UpdateButtons()
		{
			if(lvVerantwortBereiche.SelectedItems.Count > 0)
			{
				buBearbeiten.Enabled = true;
			}
			else
			{
				buBearbeiten.Enabled = false;
			}
		}

		/// <summary>
		/// Only the refresh button is handled here; every other button goes to the base form.
		/// </summary>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if(e.Button == buAktualisieren)
			{
				Aktualisieren();
			}
			else
			{
				base.OnToolbarButtonClick(e);
			}
		}


		#endregion Overrides
		
		/// <summary>
		/// Order matters: the designer controls must exist before Initialize, and user must be set
		/// before Init, which reads it.
		/// </summary>
		public VerantwortungsBereichÜbersichtFormular(): base(User.Current, LizenzTyp.PPS, "53")
		{
			InitializeComponent();
			this.Initialize();
			this.user = User.Current;			
			
			this.Init();
		}
		

		private void Initialize()
		{	
			this.InitFenvitoBaseClass();
			// The overview is read-only, so the buttons for saving, deleting, creating and
			// discarding are removed.
			this.toolBar.Buttons.Remove(this.buSpeichern);
			this.toolBar.Buttons.Remove(this.buLöschen);
			this.toolBar.Buttons.Remove(this.buNeu);
			this.toolBar.Buttons.Remove(this.buVerwerfen); 
			
			//Aktualisieren-Button erzeugen
			buAktualisieren = new ToolBarButton(	"Aktualisieren");
			buAktualisieren.ToolTipText = Sprachtools.Translate("Aktualisiert die angezeigten Daten.");
			// The image is copied into the base form's image list, and the index that call returns
			// is used for the button.
			buAktualisieren.ImageIndex = this.AddImageToImageList(this.imageList1.Images[0]);
			
			// Placed at position 2 among the remaining toolbar buttons. It uses the only image in
			// imageList1.
			this.toolBar.Buttons.Insert(2, this.buAktualisieren);

			// The first load happens later in the constructor through Init, after user has been
			// assigned.
			this.ucAuswahlAlle.Checked = false;
		}

		/// <summary>
		/// Komplettes Initialisieren des Formulars
		/// </summary>
		private void Init()
		{
			//Tooltips etc. für Buttons setzen
			this.buBearbeiten.ToolTipText = Sprachtools.Translate("Öffnet die ausgewählte Technologie - F4");

			// The checkbox means "only the current user". Passing null loads all areas.
			if(this.ucAuswahlAlle.Checked)
				this.verantBereiche = VerantwortBereicheÜbersicht.getVerantwortungsbereichÜbersicht(user);
			else
				this.verantBereiche = VerantwortBereicheÜbersicht.getVerantwortungsbereichÜbersicht(null);

			this.FillListView();
			this.UpdateButtons();
		}

		private void FillListView()
		{
			// Rows are rebuilt from verantBereiche on every reload.
			this.lvVerantwortBereiche.Empty();

			foreach(VerantwortBereicheÜbersicht vb in verantBereiche)
			{
				this.AddListViewItem(vb);
			}
		}

		private void AddListViewItem(VerantwortBereicheÜbersicht vb)
		{
			// One empty subitem per column, so subitems can be set by each header's Index. Index
			// is unaffected by the user reordering columns.
			ListViewItem lvi = new ListViewItem(new string[this.lvVerantwortBereiche.Columns.Count]);
			
			lvi.SubItems[this.chTechnologieNummer.Index].Text = vb.TechnologieNummer;
			lvi.SubItems[this.chTechnologieBezeichnung.Index].Text = vb.TechnologieBezeichnung;
			// Joins first name and last name with a space through the translation formatter.
			lvi.SubItems[this.chLetzterBearbeiter.Index].Text = Sprachtools.Translate("{0} {1}", vb.VNameLetzterBearbeiter, vb.NameLetzterBearbeiter);
			// Fixed day.month.year format, independent of the culture setting.
			lvi.SubItems[this.chletzteAenderung.Index].Text =  vb.TechGeändertDatum.Date.ToString("dd.MM.yyyy");
			lvi.SubItems[this.chTätigkeit.Index].Text =  vb.VerantwortbereichTätigkeit;
			
			//Sobald ein Arbeiter und Bereich angegeben werden ist die Spalte um den entsprechenden Wert zu füllen.
			//Ansonsten gehts in alle Richtungen total unübersichtlich zu
			if(vb.BearbeiterVollname != null && vb.BearbeiterVollname != "" && vb.BereichBezeichnung != null && vb.BereichBezeichnung != "")
				lvi.SubItems[this.chBearbeiterBereich.Index].Text = Sprachtools.Translate("{0} / {1}", vb.BearbeiterVollname, vb.BereichBezeichnung);
			else if(vb.BearbeiterVollname != null && vb.BearbeiterVollname != "")
				lvi.SubItems[this.chBearbeiterBereich.Index].Text = vb.BearbeiterVollname;
			else if(vb.BereichBezeichnung != null && vb.BereichBezeichnung != "")
				lvi.SubItems[this.chBearbeiterBereich.Index].Text = vb.BereichBezeichnung;

			// BearbeitenTechnologie casts this back to int, so it must stay a boxed int.
			lvi.Tag = vb.TechnologieID;
				
			// The update pair wraps a single Add, so each item repaints on its own.
			lvVerantwortBereiche.BeginUpdate();
			this.lvVerantwortBereiche.Items.Add(lvi);
			lvVerantwortBereiche.EndUpdate();
		}

		/// <summary>
		/// die im ListView ausgewählte Technologie wird im Bearbeitungsfenster geöffnet
		/// </summary>
		private void BearbeitenTechnologie()
		{
			// With nothing selected, neither activation nor F4 does anything.
			if(this.lvVerantwortBereiche.SelectedItems.Count >0)
			{
				// Only the first selected item is opened, even though the list allows several.
				ListViewItem lvi = this.lvVerantwortBereiche.SelectedItems[0];
				
				// Unboxes the ID that AddListViewItem stored in Tag.
				Technologie edTech = new Technologie((int)lvi.Tag);

				try
				{
					// Edit mode is requested before the dialog opens. If opening fails, it is
					// released in the catch blocks.
					edTech.QueryEditmode();

					TechnologieEditForm techEF = new TechnologieEditForm(edTech);
					
					// Blocks until the dialog closes, so the reload below sees the state after
					// editing.
					techEF.ShowDialog(this);

					// Reloads after the dialog closes, whatever the user did, so the list reflects
					// saved changes.
					Aktualisieren();
				}
				catch(ApplicationException exc)
				{
					// Both catch blocks release edit mode. An ApplicationException is shown with
					// its own message, while any other exception gets a fixed translated message.
					// Exceptions thrown by the reload after the dialog also end up in these
					// blocks.
					edTech.LeaveEditmode();
					FenvitoEvents.Notification(exc);
				}
				catch(Exception)
				{
					edTech.LeaveEditmode();
					FenvitoEvents.Notification(Sprachtools.Translate("#PPS001 Es ist ein Fehler während des Öffnens der Technologie aufgetreten!"));
				}
			}
		}

		/// <summary>
		/// Lädt die angezeigten Daten neu.
		/// </summary>
		private void Aktualisieren()
		{
			// Rereads the checkbox state and queries the data again through Init.
			this.Init();
		}


		private void lvVerantwortBereiche_ItemActivate(object sender, System.EventArgs e)
		{
			BearbeitenTechnologie();
		}

		private void lvVerantwortBereiche_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UpdateButtons();
		}

		/// <summary>
		/// Unchecked loads with null; checked loads with the user captured in the constructor.
		/// </summary>
		private void ucAuswahlAlle_CheckedChanged(object sender, System.EventArgs e)
		{
			// Reloads the list from the database with the new filter.
			this.Init();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns imageList1, so disposing it here also releases the refresh button's
			// source image.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// The order of Columns.AddRange here sets each header's Index, which AddListViewItem uses
		/// to address subitems. The list view's event handlers are also connected here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerantwortungsBereichÜbersichtFormular));
			this.lvVerantwortBereiche = new WindowsControlLibrary.FenvitoListView();
			this.chTechnologieNummer = new System.Windows.Forms.ColumnHeader();
			this.chTechnologieBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chLetzterBearbeiter = new System.Windows.Forms.ColumnHeader();
			this.chletzteAenderung = new System.Windows.Forms.ColumnHeader();
			this.chTätigkeit = new System.Windows.Forms.ColumnHeader();
			this.chBearbeiterBereich = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ucAuswahlAlle = new WindowsControlLibrary.FenvitoCheckBox();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "Info2.gif");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "Historie.gif");
			this.imageList.Images.SetKeyName(19, "BINOCULR.ICO");
			this.imageList.Images.SetKeyName(20, "lkw2.gif");
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(992, 42);
			// 
			// lvVerantwortBereiche
			// 
			this.lvVerantwortBereiche.AllowColumnReorder = true;
			this.lvVerantwortBereiche.BackColor = System.Drawing.SystemColors.Window;
			this.lvVerantwortBereiche.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTechnologieNummer,
            this.chTechnologieBezeichnung,
            this.chLetzterBearbeiter,
            this.chletzteAenderung,
            this.chTätigkeit,
            this.chBearbeiterBereich});
			this.lvVerantwortBereiche.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvVerantwortBereiche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvVerantwortBereiche.FullRowSelect = true;
			this.lvVerantwortBereiche.GridLines = true;
			this.lvVerantwortBereiche.HideSelection = false;
			this.lvVerantwortBereiche.Location = new System.Drawing.Point(3, 17);
			this.lvVerantwortBereiche.MultiSelect = true;
			this.lvVerantwortBereiche.Name = "lvVerantwortBereiche";
			this.lvVerantwortBereiche.Protected = false;
			this.lvVerantwortBereiche.Size = new System.Drawing.Size(986, 444);
			this.lvVerantwortBereiche.TabIndex = 0;
			this.lvVerantwortBereiche.UseCompatibleStateImageBehavior = false;
			this.lvVerantwortBereiche.View = System.Windows.Forms.View.Details;
			this.lvVerantwortBereiche.FenvitoFontHeight = 14;
			this.lvVerantwortBereiche.SelectedIndexChanged += new System.EventHandler(this.lvVerantwortBereiche_SelectedIndexChanged);
			this.lvVerantwortBereiche.ItemActivate += new System.EventHandler(this.lvVerantwortBereiche_ItemActivate);
			// 
			// chTechnologieNummer
			// 
			this.chTechnologieNummer.Text = "Nummer";
			this.chTechnologieNummer.Width = 63;
			// 
			// chTechnologieBezeichnung
			// 
			this.chTechnologieBezeichnung.Text = "Bezeichnung";
			this.chTechnologieBezeichnung.Width = 113;
			// 
			// chLetzterBearbeiter
			// 
			this.chLetzterBearbeiter.Text = "letzter Bearbeiter";
			this.chLetzterBearbeiter.Width = 147;
			// 
			// chletzteAenderung
			// 
			this.chletzteAenderung.Text = "letzte Änderung";
			this.chletzteAenderung.Width = 115;
			// 
			// chTätigkeit
			// 
			this.chTätigkeit.Text = "Tätigkeit";
			this.chTätigkeit.Width = 192;
			// 
			// chBearbeiterBereich
			// 
			this.chBearbeiterBereich.Text = "Bearbeiter/Bereich";
			this.chBearbeiterBereich.Width = 279;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "aktu.gif");
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.lvVerantwortBereiche);
			this.groupBox2.Location = new System.Drawing.Point(0, 104);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(992, 464);
			this.groupBox2.TabIndex = 48;
			this.groupBox2.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.ucAuswahlAlle);
			this.groupBox1.Location = new System.Drawing.Point(0, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(992, 56);
			this.groupBox1.TabIndex = 49;
			this.groupBox1.TabStop = false;
			// 
			// ucAuswahlAlle
			// 
			this.ucAuswahlAlle.AutoSize = true;
			this.ucAuswahlAlle.Location = new System.Drawing.Point(16, 24);
			this.ucAuswahlAlle.Name = "ucAuswahlAlle";
			this.ucAuswahlAlle.Size = new System.Drawing.Size(390, 19);
			this.ucAuswahlAlle.TabIndex = 0;
			this.ucAuswahlAlle.Text = "nur dem aktuellen Nutzer zugeordnete Aufgabenbereiche anzeigen";
			this.ucAuswahlAlle.CheckedChanged += new System.EventHandler(this.ucAuswahlAlle_CheckedChanged);
			// 
			// VerantwortungsBereichÜbersichtFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(992, 573);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "VerantwortungsBereichÜbersichtFormular";
			this.Text = "Übersicht nicht abgeschlossene Verantwortungsbereiche";
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
