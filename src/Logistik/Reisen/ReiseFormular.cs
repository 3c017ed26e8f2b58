/*
 * Edits trip templates in a search panel plus detail tab: the base form supplies the Reise through
 * DatensatzLaden or DatensatzErstellen, tpReiseLaden copies its number, name, extra time and legs
 * into the controls, and DatenÜbernehmen copies the edited fields back. Legs are read from the
 * Fahrtenbuchreisezuordnung table ordered by Sequence, with one row each in lvFahrten and the leg
 * ID in the row's Tag. Each add, edit, move or delete goes through a ReiseFahrt or FBToolkit call,
 * after which the list and the total driving time are rebuilt. Deleting legs or a whole trip also
 * deletes the Anschrift rows they used once no matching leg of the trip is left.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using Fenvito;
using Fenvito.Globalization;

namespace Logistik.Reisen
{
	#region Version 1.0.2.0 (Originalversion)
	/// <summary>
	/// Formular zur Bearbeitung von Reisen und ihren Fahrten
	/// </summary>
	public class ReiseFormular : WindowsControlLibrary.Base.FenvitoFormular
	{
		#region Members
		private WindowsControlLibrary.FenvitoTabControl TabControl;
		private System.Windows.Forms.TabPage tpReise;
		private ReiseSuchPanel ucSuchPanel;
		private WindowsControlLibrary.FenvitoTextBox tbNummer;
		private WindowsControlLibrary.FenvitoTextBox tbName;
		private WindowsControlLibrary.FenvitoLabel laNummer;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel laAufschlag;
		private WindowsControlLibrary.FenvitoTimePicker pickAufschlag;
		/// <summary>
		/// Leg list; while not Protected, FahrtenAuslesen puts the new-item row at index 0, so real
		/// legs start at index 1 and every index check below counts from there.
		/// </summary>
		private WindowsControlLibrary.EditableListView lvFahrten;
		private System.Windows.Forms.ColumnHeader chVonOrt;
		private System.Windows.Forms.ColumnHeader chNachOrt;
		private System.Windows.Forms.ColumnHeader chNutzung;
		private System.Windows.Forms.ColumnHeader chEntfernung;
		private System.Windows.Forms.ColumnHeader chFahrtzeit;
		private System.Windows.Forms.ColumnHeader chRoute;
		private System.Windows.Forms.GroupBox gbFahrten;
		private WindowsControlLibrary.FenvitoTextBox tbFahrtzeit;
		private WindowsControlLibrary.FenvitoLabel laFahrtzeit;
		/// <summary>
		/// miHoch and miRunter are created in InitializeComponent but are added to the list's
		/// context menu only by the parameterless constructor.
		/// </summary>
		private System.Windows.Forms.MenuItem miHoch;
		private System.Windows.Forms.MenuItem miRunter;
		
		
		private System.ComponentModel.Container components = null;
		private Fenvito.Dal.Schema.FahrtenbuchreiseTable reitab;
		/// <summary>
		/// Schema of the leg table; its column names build the query in FahrtenAuslesen.
		/// </summary>
		private Fenvito.Dal.Schema.FahrtenbuchreisezuordnungTable reizutab;
		#endregion

		#region Constructor
		public ReiseFormular() : base(CallaTia.LizenzTyp.Standard, "A0")
		{
            reitab = Fenvito.Dal.Schema.Tables.Fahrtenbuchreise;
            reizutab = Fenvito.Dal.Schema.Tables.Fahrtenbuchreisezuordnung;

			InitializeComponent();
			// Only this constructor wires the move menu items. The bool constructor leaves them
			// out of the menu, though the shortcut keys in ProcessCmdKey still call their
			// handlers.
			miHoch.Click +=new EventHandler(miHoch_Click);
			miRunter.Click +=new EventHandler(miRunter_Click);
			lvFahrten.ContextMenu.MenuItems.Add(miHoch);
			lvFahrten.ContextMenu.MenuItems.Add(miRunter);
			// Sets the same locations again for the tab page's controls that InitializeComponent
			// already assigned.
			MicrosoftDesignerBugFix();

			// Without a current user the constructor stops here, so the base class, the tab loader
			// and the search panel events are never set up.
			if (Benutzerverwaltung.User.Current == null)
				return;

			InitFenvitoBaseClass(ucSuchPanel, TabControl, false);

			// tpReiseLaden is registered as the loader for the only tab page; it fills the
			// controls from the current Reise.
			TabLoader.Add(tpReise, new MethodInvoker(tpReiseLaden));

			ucSuchPanel.ActiveListView.SelectedIndexChanged += new System.EventHandler(this.ActiveListView_SelectedIndexChanged);
			ucSuchPanel.ActiveListView.ItemActivate += new EventHandler(ActiveListView_ItemActivate);

		}

        /// <summary>
        /// Same set-up as the parameterless constructor, except that the search flag is passed on
        /// to InitFenvitoBaseClass and the move menu items are not wired.
        /// </summary>
        public ReiseFormular(bool suche) : base(CallaTia.LizenzTyp.Standard, "A0")
		{
            reitab=Fenvito.Dal.Schema.Tables.Fahrtenbuchreise;
            reizutab =Fenvito.Dal.Schema.Tables.Fahrtenbuchreisezuordnung;

			InitializeComponent();
			MicrosoftDesignerBugFix();

			if (Benutzerverwaltung.User.Current == null)
				return;

            InitFenvitoBaseClass(ucSuchPanel, TabControl, suche);

			TabLoader.Add(tpReise, new MethodInvoker(tpReiseLaden));

			ucSuchPanel.ActiveListView.SelectedIndexChanged += new System.EventHandler(this.ActiveListView_SelectedIndexChanged);
			ucSuchPanel.ActiveListView.ItemActivate += new EventHandler(ActiveListView_ItemActivate);
		}
		#endregion

		#region Methods
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReiseFormular));
            this.TabControl = new WindowsControlLibrary.FenvitoTabControl();
            this.tpReise = new System.Windows.Forms.TabPage();
            this.laFahrtzeit = new WindowsControlLibrary.FenvitoLabel();
            this.tbFahrtzeit = new WindowsControlLibrary.FenvitoTextBox();
            this.gbFahrten = new System.Windows.Forms.GroupBox();
            this.lvFahrten = new WindowsControlLibrary.EditableListView();
            this.chVonOrt = new System.Windows.Forms.ColumnHeader();
            this.chRoute = new System.Windows.Forms.ColumnHeader();
            this.chNachOrt = new System.Windows.Forms.ColumnHeader();
            this.chNutzung = new System.Windows.Forms.ColumnHeader();
            this.chEntfernung = new System.Windows.Forms.ColumnHeader();
            this.chFahrtzeit = new System.Windows.Forms.ColumnHeader();
            this.miHoch = new System.Windows.Forms.MenuItem();
            this.miRunter = new System.Windows.Forms.MenuItem();
            this.pickAufschlag = new WindowsControlLibrary.FenvitoTimePicker();
            this.laAufschlag = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.laNummer = new WindowsControlLibrary.FenvitoLabel();
            this.tbName = new WindowsControlLibrary.FenvitoTextBox();
            this.tbNummer = new WindowsControlLibrary.FenvitoTextBox();
            this.ucSuchPanel = new Logistik.Reisen.ReiseSuchPanel();
            this.TabControl.SuspendLayout();
            this.tpReise.SuspendLayout();
            this.gbFahrten.SuspendLayout();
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
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(892, 42);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(304, 544);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(224, 544);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(384, 544);
            // 
            // TabControl
            // 
            this.TabControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.TabControl.ControlGuid = new System.Guid("869408ec-d9b6-4e4e-9503-4df0e089c22f");
            this.TabControl.Controls.Add(this.tpReise);
            this.TabControl.Location = new System.Drawing.Point(424, 48);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedIndex = 0;
            this.TabControl.Size = new System.Drawing.Size(472, 528);
            this.TabControl.TabIndex = 48;
            // 
            // tpReise
            // 
            this.tpReise.Controls.Add(this.laFahrtzeit);
            this.tpReise.Controls.Add(this.tbFahrtzeit);
            this.tpReise.Controls.Add(this.gbFahrten);
            this.tpReise.Controls.Add(this.pickAufschlag);
            this.tpReise.Controls.Add(this.laAufschlag);
            this.tpReise.Controls.Add(this.label1);
            this.tpReise.Controls.Add(this.laNummer);
            this.tpReise.Controls.Add(this.tbName);
            this.tpReise.Controls.Add(this.tbNummer);
            this.tpReise.Location = new System.Drawing.Point(4, 24);
            this.tpReise.Name = "tpReise";
            this.tpReise.Size = new System.Drawing.Size(464, 500);
            this.tpReise.TabIndex = 0;
            this.tpReise.Text = "Reise";
            // 
            // laFahrtzeit
            // 
            this.laFahrtzeit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.laFahrtzeit.Location = new System.Drawing.Point(168, 80);
            this.laFahrtzeit.Name = "laFahrtzeit";
            this.laFahrtzeit.Size = new System.Drawing.Size(56, 16);
            this.laFahrtzeit.TabIndex = 8;
            this.laFahrtzeit.Text = "Fahrtzeit";
            this.laFahrtzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.laFahrtzeit, "Fahrtzeit ohne Aufschlag");
            // 
            // tbFahrtzeit
            // 
            this.tbFahrtzeit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFahrtzeit.BackColor = System.Drawing.Color.Beige;
            this.tbFahrtzeit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFahrtzeit.Location = new System.Drawing.Point(224, 80);
            this.tbFahrtzeit.Name = "tbFahrtzeit";
            this.tbFahrtzeit.Protected = true;
            this.tbFahrtzeit.ReadOnly = true;
            this.tbFahrtzeit.Size = new System.Drawing.Size(80, 21);
            this.tbFahrtzeit.TabIndex = 7;
            this.tbFahrtzeit.TabStop = false;
            this.tbFahrtzeit.Text = "00:00:00";
            this.toolTip.SetToolTip(this.tbFahrtzeit, "Fahrtzeit ohne Aufschlag");
            // 
            // gbFahrten
            // 
            this.gbFahrten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbFahrten.Controls.Add(this.lvFahrten);
            this.gbFahrten.Location = new System.Drawing.Point(0, 120);
            this.gbFahrten.Name = "gbFahrten";
            this.gbFahrten.Size = new System.Drawing.Size(464, 380);
            this.gbFahrten.TabIndex = 6;
            this.gbFahrten.TabStop = false;
            this.gbFahrten.Text = "Fahrten";
            // 
            // lvFahrten
            // 
            this.lvFahrten.AllowColumnReorder = true;
            this.lvFahrten.BackColor = System.Drawing.SystemColors.Window;
            this.lvFahrten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chVonOrt,
            this.chRoute,
            this.chNachOrt,
            this.chNutzung,
            this.chEntfernung,
            this.chFahrtzeit});
            this.lvFahrten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFahrten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvFahrten.FullRowSelect = true;
            this.lvFahrten.GridLines = true;
            this.lvFahrten.HideSelection = false;
            this.lvFahrten.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Neu;
            this.lvFahrten.Location = new System.Drawing.Point(3, 17);
            this.lvFahrten.Name = "lvFahrten";
            this.lvFahrten.Protected = false;
            this.lvFahrten.Size = new System.Drawing.Size(458, 360);
            this.lvFahrten.TabIndex = 4;
            this.lvFahrten.UseCompatibleStateImageBehavior = false;
            this.lvFahrten.View = System.Windows.Forms.View.Details;
            this.lvFahrten.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvFahrten_ItemHinzufügen);
            this.lvFahrten.SelectedIndexChanged += new System.EventHandler(this.lvFahrten_SelectedIndexChanged);
            this.lvFahrten.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvFahrten_ItemLöschen);
            this.lvFahrten.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvFahrten_ItemBearbeiten);
            // 
            // chVonOrt
            // 
            this.chVonOrt.Text = "Startort";
            this.chVonOrt.Width = 110;
            // 
            // chRoute
            // 
            this.chRoute.Text = "Route";
            this.chRoute.Width = 141;
            // 
            // chNachOrt
            // 
            this.chNachOrt.Text = "Zielort";
            this.chNachOrt.Width = 91;
            // 
            // chNutzung
            // 
            this.chNutzung.Text = "Nutzung";
            this.chNutzung.Width = 109;
            // 
            // chEntfernung
            // 
            this.chEntfernung.Text = "Entfernung";
            this.chEntfernung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEntfernung.Width = 73;
            // 
            // chFahrtzeit
            // 
            this.chFahrtzeit.Text = "Fahrtzeit";
            this.chFahrtzeit.Width = 89;
            // 
            // miHoch
            // 
            this.miHoch.Index = 5;
            this.miHoch.Text = "Hoch            Strg+Plus";
            // 
            // miRunter
            // 
            this.miRunter.Index = 6;
            this.miRunter.Text = "Runter        Strg+Minus";
            // 
            // pickAufschlag
            // 
            this.pickAufschlag.Location = new System.Drawing.Point(96, 80);
            this.pickAufschlag.MinuteStepping = 10;
            this.pickAufschlag.Name = "pickAufschlag";
            this.pickAufschlag.Size = new System.Drawing.Size(64, 21);
            this.pickAufschlag.TabIndex = 3;
            this.pickAufschlag.Text = "00:00";
            this.toolTip.SetToolTip(this.pickAufschlag, "Der Aufschlag wird gleichmäßig zwischen den Fahrten aufgeteilt");
            // 
            // laAufschlag
            // 
            this.laAufschlag.Location = new System.Drawing.Point(8, 80);
            this.laAufschlag.Name = "laAufschlag";
            this.laAufschlag.Size = new System.Drawing.Size(80, 32);
            this.laAufschlag.TabIndex = 4;
            this.laAufschlag.Text = "Aufschlag für Aufenthalte";
            this.laAufschlag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.laAufschlag, "Der Aufschlag wird gleichmäßig zwischen den Fahrten aufgeteilt");
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 23);
            this.label1.TabIndex = 3;
            this.label1.Text = "Name";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laNummer
            // 
            this.laNummer.Location = new System.Drawing.Point(8, 16);
            this.laNummer.Name = "laNummer";
            this.laNummer.Size = new System.Drawing.Size(64, 23);
            this.laNummer.TabIndex = 2;
            this.laNummer.Text = "Nummer";
            this.laNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbName
            // 
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.Location = new System.Drawing.Point(96, 48);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(328, 21);
            this.tbName.TabIndex = 2;
            // 
            // tbNummer
            // 
            this.tbNummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNummer.Location = new System.Drawing.Point(96, 16);
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(136, 21);
            this.tbNummer.TabIndex = 1;
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(416, 488);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 47;
            // 
            // ReiseFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(892, 573);
            this.Controls.Add(this.TabControl);
            this.Controls.Add(this.ucSuchPanel);
            this.Name = "ReiseFormular";
            this.Text = "Reise";
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.Controls.SetChildIndex(this.TabControl, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.TabControl.ResumeLayout(false);
            this.tpReise.ResumeLayout(false);
            this.tpReise.PerformLayout();
            this.gbFahrten.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        private void MicrosoftDesignerBugFix()
        {
            this.gbFahrten.Location = new System.Drawing.Point(0, 120);
            this.pickAufschlag.Location = new System.Drawing.Point(96, 80);
            this.laAufschlag.Location = new System.Drawing.Point(8, 80);
            this.label1.Location = new System.Drawing.Point(8, 48);
            this.laNummer.Location = new System.Drawing.Point(8, 16);
            this.tbNummer.Location = new System.Drawing.Point(96, 16);
            this.tbName.Location = new System.Drawing.Point(96, 48);
            this.laFahrtzeit.Location = new System.Drawing.Point(168, 80);
            this.tbFahrtzeit.Location = new System.Drawing.Point(224, 80);

        }
		
		/// <summary>
		/// Alle benutzen Ressourcen freigeben.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen freigegeben werden sollen; andernfalls False.</param>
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

		/// <summary>
		/// retrieves the Reise object stored in FenvitoFormular.Datensatz
		/// for easier access
		/// </summary>
		private Reise rei
		{
			// Throws an InvalidCastException if the base form holds a record that is not a Reise.
			get { return (Reise)this.Datensatz; }
		}

		public Logistik.Reisen.Reise Reise
		{
			get { return rei; }
		}

		/// <summary>
		/// returns the current amount of Fahrten in the lvFahrten
		/// </summary>
		public int FahrtCount
		{
			// Counts every row, including the new-item row when the list is not protected, so it
			// can be one more than the number of legs.
			get { return lvFahrten.Items.Count; }
		}

		/// <summary>
		/// Wird beim TabpageLoad aufgerufen.
		/// Hier werden alle Werte aus dem Objekt in die Controls geschrieben
		/// </summary>
		private void tpReiseLaden()
		{
			tbName.Text = rei.ReiseName;
			tbNummer.Text = rei.Nummer;
			// Only the Date part of Aufschlag goes to the picker. DatenÜbernehmen writes the
			// picker value back as a FenvitoDate.
			pickAufschlag.DateTime = rei.Aufschlag.Date;
			FahrtenAuslesen();
			// A trip that has not been saved has ID 0 and no legs in the database, so the zero
			// time is shown without a query.
			tbFahrtzeit.Text = ((rei.ID != 0) ? Tools.FBToolkit.GetFahrtzeit(rei.ID).ToString() : "00:00:00");
		}

		
		
		/// <summary>
		/// Hier werden alle Werte aus den Control in das Objekt geschrieben
		/// </summary>
		protected override void DatenÜbernehmen()
		{
			rei.ReiseName = tbName.Text;
			rei.Nummer = tbNummer.Text;
			// The picker value is stored whole; only its time of day carries the extra time.
			rei.Aufschlag = (WindowsControlLibrary.FenvitoDate)pickAufschlag.DateTime;
		}

		/// <summary>
		/// Asks the SuchPanel to show the current Reise definition to
		/// the specified ListViewItem
		/// if this method is not called the ListViewItem stays unchanged
		/// </summary>
		/// <param name="item">the ListViewItem to change</param>
		protected override void UpdateListViewItem(ListViewItem item)
		{
			ucSuchPanel.UpdateListView(item, rei);
		}

		/// <summary>
		/// liefert die zum Formular gehörende Datenklasse
		/// </summary>
		/// <param name="id">Datensatzbezogene ID oder 0, 
		/// wenn der Datensatz erstellt werden soll</param>
		/// <returns></returns>
		protected override Fenvito.Base.FenvitoLockableDatenklasse DatensatzLaden(int id)
		{
			// The base form passes 0 here when a record is to be created.
			return new Reise(user, id);
		}

		/// <summary>
		/// erstellt eine neue eindeutige Datenklasse
		/// </summary>
		/// <returns></returns>
		protected override Fenvito.Base.FenvitoLockableDatenklasse DatensatzErstellen()
		{
			// A new Reise starts with Aufschlag at today's date, time of day 00:00, so the picker
			// shows no extra time.
			return new Reise(user);
		}

		/// <summary>
		/// Überschreibt AktionenBeiNeu
		/// nach dem Formular.AktionenBeiNeu-Aufruf wird hier der Focus gesetzt
		/// Und die Fahrtenliste wird geleert
		/// </summary>
		protected override void AktionenBeiNeu()
		{
			tbNummer.Focus();
			// The list is cleared without adding the new-item row; Protected is set to false so
			// the next FahrtenAuslesen adds that row again.
			lvFahrten.Items.Clear();
			lvFahrten.Protected = false;
			tbFahrtzeit.Protected = true;
		}

		/// <summary>
		/// Überschreibt AktionenBeiBearbeiten
		/// tbFahrtzeit wird readonly gesetzt
		/// </summary>
		protected override void AktionenBeiBearbeiten()
		{
			tbFahrtzeit.Protected = true;
		}
		
		/// <summary>
		/// Überschreibt Speichern
		/// </summary>
		/// <returns>true für Erfolg</returns>
		protected override bool Speichern()
		{
			// Called by lvFahrten_ItemHinzufügen to store an unsaved trip before legs can be
			// attached to its ID.
			return base.Speichern();
		}

		/// <summary>
		/// shows all the ReiseFahrten from the current Database object
		/// </summary>
		private void FahrtenAuslesen()
		{
			// Rebuilds the list from scratch, so any selection is lost; callers that need one,
			// such as ProcessCmdKey, reselect afterwards.
			lvFahrten.Items.Clear();
			if (!lvFahrten.Protected)
				lvFahrten.Items.Add(lvFahrten.NeuItem);
			// The query returns only leg IDs in Sequence order, and each ReiseFahrt then loads its
			// own data. With trip ID 0 the query finds no rows and only the new-item row is left.
			using (IDataReaderEx ReaderReiseFahrt = dbConn.getResultReaderEx("Select " + reizutab.FahrtenbuchReiseZuordnungID.ColumnName+ " from "
				+reizutab.TableName+" where "+reizutab.ReiseID.ColumnName+" = "+rei.ID+" order by "+reizutab.Sequence.ColumnName+" asc"	))
			{
				while (ReaderReiseFahrt.Read())
				{
					ReiseFahrt rf = new ReiseFahrt(rei, ReaderReiseFahrt.GetInt32(reizutab.FahrtenbuchReiseZuordnungID.ColumnName));
					// LVIErstellen puts the leg ID into the row's Tag, which the move, edit and
					// delete handlers read back.
					lvFahrten.Items.Add(LVIErstellen(rf));
				}
			}
		}

		/// <summary>
		/// liest die angegebenen Fahrten aus und lädt sie in lvFahrten
		/// </summary>
		/// <param name="FahrtenbuchIDs">die FahrtenbuchIDs</param>
		private void FahrtenLaden(params int[] FahrtenbuchIDs)
		{
            // Each chosen logbook entry becomes a new leg of this trip. Rows are appended at the
            // end without reloading the list, and their texts use plain ToString rather than the
            // km and "T" formats of LVIErstellen.
            foreach (int i in FahrtenbuchIDs)
            {
                Logistik.Fahrtenbücher.Fahrtenbuch fb = new Logistik.Fahrtenbücher.Fahrtenbuch(user, i);
                ReiseFahrt rf = new ReiseFahrt(rei);
                rf.Übernehmen(fb);
                ListViewItem lvi = new ListViewItem(new String[lvFahrten.Columns.Count]);
                lvi.SubItems[chVonOrt.Index].Text = rf.AnschriftVon.Ort;
                lvi.SubItems[chFahrtzeit.Index].Text = rf.Fahrtzeit.ToString();
                lvi.SubItems[chEntfernung.Index].Text = rf.Entfernung.ToString();
                lvi.SubItems[chNachOrt.Index].Text = rf.AnschriftNach.Ort;
                lvi.SubItems[chRoute.Index].Text = rf.Route;
                lvi.SubItems[chNutzung.Index].Text = Tools.NutzungsArt.GetByID(rf.Nutzungsid).Bezeichnung;
                lvFahrten.Items.Add(lvi);
                // The trip ID is set just before Save so the stored leg is attached to this trip.
                rf.ReiseID = rei.ID;
                rf.Save();
                // The Tag is read from rf.ID only after Save, and it is set after the row was
                // already added.
                lvi.Tag = rf.ID;
            }
		}
		/// <summary>
		/// creates a ListViewItem to represent the specified ReiseFahrt
		/// </summary>
		/// <param name="rf">the ReiseFahrt</param>
		/// <returns>a ListViewItem containing all informations about the ReiseFahrt</returns>
		private ListViewItem LVIErstellen(ReiseFahrt rf)
		{
			ListViewItem LVI = new ListViewItem(new String[lvFahrten.Columns.Count]);			
			// Distance is shown through the translated "{0} km" pattern and driving time in the
			// long time format "T", e.g. 01:30:00.
			LVI.SubItems[chEntfernung.Index].Text = Sprachtools.Translate("{0} km",rf.Entfernung.ToString());
			LVI.SubItems[chFahrtzeit.Index].Text = rf.Fahrtzeit.Date.ToString("T");
			LVI.SubItems[chNachOrt.Index].Text = rf.AnschriftNach.Ort;
			LVI.SubItems[chNutzung.Index].Text = Tools.NutzungsArt.GetByID(rf.Nutzungsid).Bezeichnung;
			LVI.SubItems[chRoute.Index].Text = rf.Route;
			LVI.SubItems[chVonOrt.Index].Text = rf.AnschriftVon.Ort;
			LVI.Tag = rf.ID;
			return LVI;
		}

		/// <summary>
		/// kommt von ucSuchPanel durch ItemActivate Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ActiveListView_ItemActivate(object sender, EventArgs e)
		{
			// Opening a trip in the search panel puts the form into edit mode for it.
			Bearbeiten();
		}
		#endregion

		#region Eventhandlers
		/// <summary>
		/// Der Sequence-Hochsetzen-Punkt im ContextMenu von lvFahrten wurde angeklickt
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void miHoch_Click(object sender, EventArgs e)
		{
			// Rows without an ID in their Tag, such as the new-item row, are ignored.
			if (lvFahrten.SelectedItems.Count > 0 && lvFahrten.SelectedItems[0].Tag != null)
			{
				Tools.FBToolkit.MoveSequenceUp(rei, (int)lvFahrten.SelectedItems[0].Tag);
				// MoveSequenceUp changes the order by leg ID, so the list is rebuilt from the
				// database to show the new Sequence order.
				FahrtenAuslesen();
				lvFahrten.Focus();
			}
		}
		/// <summary>
		/// Der Sequence-Runter-Punkt im ContextMenu von lvFahrten wurde angeklickt
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void miRunter_Click(object sender, EventArgs e)
		{
			if (lvFahrten.SelectedItems.Count > 0 && lvFahrten.SelectedItems[0].Tag != null)
			{
				// Mirrors miHoch_Click with MoveSequenceDown; the last leg is guarded only by the
				// menu being disabled in lvFahrten_SelectedIndexChanged.
				Tools.FBToolkit.MoveSequenceDown(rei, (int)lvFahrten.SelectedItems[0].Tag);
				FahrtenAuslesen();
				lvFahrten.Focus();
			}
		}

		/// <summary>
		/// verschiebt die gewählte Fahrt in lvFahrten per Tastenkürzel
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="keyData"></param>
		/// <returns> true if handled, false otherwise</returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Both key bindings for SequenceListBoxHochsetzen are checked; they are handled only
			// while the leg list has focus.
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.SequenceListBoxHochsetzen) || keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.SequenceListBoxHochsetzen2))
			{
				if (lvFahrten.Focused)
				{
					// A row below the selection must exist. Example: row 2 selected in 5 rows
					// gives Index 3; miRunter_Click runs, the list is rebuilt and row 3 is
					// selected again.
					if (lvFahrten.SelectedIndices.Count > 0)
						if (lvFahrten.Items.Count > lvFahrten.SelectedIndices[0] + 1)
						{
							int Index = lvFahrten.SelectedIndices[0] + 1;									
							miRunter_Click(null, null);
							if (lvFahrten.Items.Count > Index)
								lvFahrten.Items[Index].Selected = true;
						}
					// Returns true whenever the list has focus, even when nothing moved, so the
					// key never reaches the base form.
					return true;
				}
			}
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.SequenceListBoxRunterSetzen) || keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.SequenceListBoxRunterSetzen2))
			{
				if (lvFahrten.Focused)
				{
					// Index must be above 1 so neither the new-item row nor the first leg is
					// moved. Example: row 3 selected gives Index 2; miHoch_Click runs and row 2 is
					// selected after the rebuild.
					if (lvFahrten.SelectedIndices.Count > 0)
						if (lvFahrten.SelectedIndices[0] > 1)
						{
							int Index = lvFahrten.SelectedIndices[0] - 1;	
							miHoch_Click(null, null);
							if (Index > 0)
								lvFahrten.Items[Index].Selected = true;
						}
					return true;
				}
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
		private void lvFahrten_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// x becomes -1 only when row 0, the new-item row, is selected; with no selection,
			// SelectedIndices[0] throws and x falls back to 0.
			int x = 0;
			try
			{
				x = lvFahrten.SelectedIndices[0]-1;
			}
			catch(Exception  )
			{
				x = 0;
			}

			if (lvFahrten.SelectedIndices.Count > 0 &&  x != -1)
			{
				// Up needs a leg above that is not the new-item row, so index above 1; down needs
				// a row below. Example with 4 rows: index 1 disables up and enables down, index 3
				// enables up and disables down.
				miHoch.Enabled = lvFahrten.SelectedIndices[0] > 1;
				miRunter.Enabled = lvFahrten.SelectedIndices[0] < lvFahrten.Items.Count - 1;
			}
			else
			{
				miHoch.Enabled = false;
				miRunter.Enabled = false;
			}
		}
		private void lvFahrten_ItemBearbeiten(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
		{
			// The dialog is opened for the leg ID from the row's Tag; on OK the edited leg is
			// saved and the list and total time are rebuilt.
			NeueFahrtBearbeitenDlg NFB = new NeueFahrtBearbeitenDlg(rei,(int)e.Item.Tag);
			if (NFB.ShowDialog() == DialogResult.OK)
			{
				NFB.ErstellteFahrt.Save();
				FahrtenAuslesen();
				tbFahrtzeit.Text = Tools.FBToolkit.GetFahrtzeit(rei.ID).ToString();
			}
		}

		private void lvFahrten_ItemHinzufügen(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
		{
			// Legs refer to the trip by its ID, so a trip with ID 0 must be saved before anything
			// can be added.
			if (Reise.ID == 0)
			{
				if (MessageBox.Show("Die Reise wurde noch nicht gespeichert. Bevor Sie eine Fahrt hinzufügen können, müssen Sie die Reise speichern.\nMöchten Sie die Reise jetzt speichern?","Speichern",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
				{
					// If saving fails the trip keeps ID 0, so no journey is added.
					if (!this.Speichern())
						return;
                    // After the trip has been saved, the same choice as the saved-trip branch
                    // below follows: copy existing logbook entries or create a new leg.
                    AltOderNeuDlg AudAlt = new AltOderNeuDlg();
					if (AudAlt.ShowDialog() == DialogResult.OK)
					{
                        if (AudAlt.IsOld)
                        {
                            Logistik.Reisen.FahrtenBearbeitenDlg FBD = new Logistik.Reisen.FahrtenBearbeitenDlg(rei.ID);
                            if (FBD.ShowDialog() == DialogResult.OK)
                            {
                                if (FBD.GewählteFahrten.Length > 0)
                                    FahrtenLaden(FBD.GewählteFahrten);
                            }
                            else
                                return;
                        }
                        else								//Falls eine neue FBFahrt angelegt werden soll
                        {
                            Logistik.Reisen.NeueFahrtBearbeitenDlg NFB = new NeueFahrtBearbeitenDlg(rei);
                            if (NFB.ShowDialog() == DialogResult.OK)
                            {
                                NFB.ErstellteFahrt.Save();
                                FahrtenAuslesen();
                            }
                            else
                                return;
                        }
						// Cancelling either inner dialog returns before this line, so the total
						// time is refreshed only after a leg may have been added.
						tbFahrtzeit.Text = Tools.FBToolkit.GetFahrtzeit(rei.ID).ToString();
					}					
				}				
			}
			else	//ReiseID != 0, also ist die Reise schon gespeichert
			{
                // IsOld picks existing logbook entries that FahrtenLaden copies into new legs;
                // otherwise a new leg is created and saved and the list is reloaded.
                AltOderNeuDlg AudAlt = new AltOderNeuDlg();
				if (AudAlt.ShowDialog() == DialogResult.OK)
				{
                    if (AudAlt.IsOld)
                    {
                        Logistik.Reisen.FahrtenBearbeitenDlg FBD = new Logistik.Reisen.FahrtenBearbeitenDlg(rei.ID);
                        if (FBD.ShowDialog() == DialogResult.OK)
                        {
                            if (FBD.GewählteFahrten.Length > 0)
                                FahrtenLaden(FBD.GewählteFahrten);
                        }
                        else
                            return;
                    }

                    else								//Falls eine neue FBFahrt angelegt werden soll
                    {
                        Logistik.Reisen.NeueFahrtBearbeitenDlg NFB = new NeueFahrtBearbeitenDlg(rei);
                        if (NFB.ShowDialog() == DialogResult.OK)
                        {
                            NFB.ErstellteFahrt.Save();
                            FahrtenAuslesen();
                        }
                        else
                            return;
                    }
					tbFahrtzeit.Text = Tools.FBToolkit.GetFahrtzeit(rei.ID).ToString();
				}
			}
		}

		private void lvFahrten_ItemLöschen(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
		{
			// The row's Tag holds the leg ID; the leg is loaded first so its place names can
			// appear in the question.
			ReiseFahrt rf = new ReiseFahrt(rei,(int)e.Item.Tag);
			if (MessageBox.Show(Sprachtools.Translate("Soll die Fahrt {0} - {1} wirklich gelöscht werden?",rf.AnschriftVon.Ort,rf.AnschriftNach.Ort),Sprachtools.Translate("Löschen"),MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// The trip and address IDs are kept before Delete so they can still be checked
				// once the leg row is gone.
				ZuLöschen zl = new ZuLöschen(rei.ID,rf.AnschriftVon.ID,rf.AnschriftNach.ID);

				rf.Delete();
				e.Item.Remove();
				tbFahrtzeit.Text = Tools.FBToolkit.GetFahrtzeit(rei.ID).ToString();
				// The address rows are deleted only if no other leg of this trip still has the
				// same from/to pair. Example: with two legs A to B, deleting one keeps both
				// addresses.
				using(IDataReaderEx ruk = dbConn.getResultReaderEx("select * from fahrtenbuchreisezuordnung where reiseid="+zl.ReiseID+" and anschriftvonid="+zl.AnschriftVonID+" and anschriftnachid="+zl.AnschriftNachID))
				{
					if (!ruk.Read())
					{
						dbConn.DeleteRow("Anschrift", "AnschriftID=" + zl.AnschriftVonID);
						dbConn.DeleteRow("Anschrift", "AnschriftID=" + zl.AnschriftNachID);
					}
				}
			}
		}
		/// <summary>
		/// Same deletion as lvFahrten_ItemLöschen, for the row chosen through Löschen; any
		/// exception during it ends in an error box instead.
		/// </summary>
		private void lvFahrtenItemLöschen(System.Windows.Forms.ListViewItem lvi)
		{
			try
			{
				ReiseFahrt rf = new ReiseFahrt(rei,(int)lvi.Tag);
				if (MessageBox.Show(Sprachtools.Translate("Soll die Fahrt {0} - {1} wirklich gelöscht werden?",rf.AnschriftVon.Ort,rf.AnschriftNach.Ort),Sprachtools.Translate("Löschen"),MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					ZuLöschen zl = new ZuLöschen(rei.ID,rf.AnschriftVon.ID,rf.AnschriftNach.ID);

					rf.Delete();
					lvi.Remove();
					tbFahrtzeit.Text = Tools.FBToolkit.GetFahrtzeit(rei.ID).ToString();
					using(IDataReaderEx ruk = dbConn.getResultReaderEx("select * from fahrtenbuchreisezuordnung where reiseid="+zl.ReiseID+" and anschriftvonid="+zl.AnschriftVonID+" and anschriftnachid="+zl.AnschriftNachID))
					{
						if (!ruk.Read())
						{
							dbConn.DeleteRow("Anschrift", "AnschriftID=" + zl.AnschriftVonID);
							dbConn.DeleteRow("Anschrift", "AnschriftID=" + zl.AnschriftNachID);
						}
					}
				}
			}
			catch (Exception)
			{
				MessageBox.Show("Ein Fehler ist aufgetreten.Eventuell haben sie versucht das 'Neu' Item zu löschen.","Fehler",MessageBoxButtons.OK ,MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// überschreibt die löschen Funktion vom FenvitoFormular
		/// </summary>
		protected override void  Löschen()
		{
			// When the leg list has focus in edit mode, the delete command removes only the
			// selected leg and never the trip.
			if (lvFahrten.Focused && editiermodus)
			{
				// Only a selected row can be deleted.
				if (lvFahrten.SelectedItems.Count > 0)
					lvFahrtenItemLöschen(lvFahrten.SelectedItems[0]);
				return;
			}
			ZuLöschen[] zl = null;
			// The address IDs of all legs are read before base.Löschen, because the leg rows may
			// be gone afterwards; ruk.Rows sizes the array to the number of rows found.
			using(IDataReaderEx ruk = dbConn.getResultReaderEx("select AnschriftVonID, AnschriftNachID from fahrtenbuchreisezuordnung where ReiseID=" + rei.ID))
			{
				zl = new ZuLöschen[ruk.Rows];
				int cur = 0;
				while (ruk.Read())
				{
					zl[cur] = new ZuLöschen(rei.ID, ruk.GetInt32(0), ruk.GetInt32(1));
					cur++;
				}
			}
			base.Löschen ();
			if (zl != null && zl.Length > 0)
			{
				// Addresses are deleted only if no leg of the trip remains after base.Löschen; if
				// the legs are still there, the addresses are kept.
				using(IDataReaderEx ruk = dbConn.getResultReaderEx("select * from fahrtenbuchreisezuordnung where ReiseID=" + zl[0].ReiseID))
				{					
					if (!ruk.Read())
					{
						for (int i=0; i < zl.Length; i++)				
						{
							dbConn.DeleteRow("Anschrift", "AnschriftID=" + zl[i].AnschriftVonID);
							dbConn.DeleteRow("Anschrift", "AnschriftID=" + zl[i].AnschriftNachID);										
						}
					}
				}
			}
			zl = null;
		}
		/// <summary>
		/// Holds the trip and address IDs of a leg that is about to be deleted, so its addresses
		/// can still be looked up after the leg row is gone.
		/// </summary>
		private class ZuLöschen
		{
			private int reiseID, anschriftVonID, anschriftNachID;

			public ZuLöschen(int reiseid, int anschriftvonid, int anschriftnachid)
			{
				reiseID = reiseid;
				anschriftVonID = anschriftvonid;
				anschriftNachID = anschriftnachid;
			}
			public int ReiseID
			{
				get { return reiseID; }
			}
			public int AnschriftVonID
			{
				get { return anschriftVonID; }
			}
			public int AnschriftNachID
			{
				get { return anschriftNachID; }
			}
			/// <summary>
			/// Only the trip ID appears in the text; the address IDs are left out.
			/// </summary>
			public override string ToString()
			{
				return "ReiseID: " + reiseID;
			}
		}
		#endregion
	}
	#endregion
}
