/*
 * Provides a project search panel in which a text box, a search-field combo box, three status
 * check boxes, an employee picker and a from/to date range filter a list of projects. Each filter
 * change calls AbfrageBeginnen, which gets the SQL from ProjektSuche.Suchen and runs it on the
 * connection stored by the User setter. It then fills lvProjekt with rows whose status, derived
 * from start and end date against the database's current date, matches a checked box. Typing is
 * batched through a 500 ms timer, while the other controls query at once. Every handler queries
 * only after the user field is set, and the constructor stops early when no user is logged in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PersonalModul;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;

namespace ProjektModul
{
	/// <summary>
	/// Zusammenfassung für SuchPanel.
	/// </summary>
	public class ProjektSuchPanel : SuchPanel
	{
		#region private private Komponenten
		/// <summary>
		/// Target of DisplayResultStatus, which writes the result count or the over-limit message
		/// here.
		/// </summary>
		private FenvitoLabel laText;
		private PersonalModul.PersonalPicker ucBearbeiter;
		private FenvitoCheckBox cbnuroffene;
		private FenvitoCheckBox cbnurabgeschlossene;
		private System.Windows.Forms.GroupBox groupBox1;
		private FenvitoLabel label1;
		private FenvitoTextBox tbSuche;
		private FenvitoComboBox cobSuchArt;
		private FenvitoCheckBox cbnuraktive;
		private FenvitoButton buErweitert;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chBeginn;
		private System.Windows.Forms.ColumnHeader chAbschluss;
		private System.Windows.Forms.ColumnHeader chBearbeiter;
		/// <summary>
		/// Owned by components, so Dispose also disposes this timer.
		/// </summary>
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The same instance is returned by ProjektListView and ActiveListView.
		/// </summary>
		public FenvitoListView lvProjekt;
		private FenvitoDatePicker datevon;
		private FenvitoLabel label2;
		private FenvitoLabel label3;
		private FenvitoLabel label4;
		private FenvitoDatePicker datebis;
		#endregion


		#region Properties
		public Personal Betreuer
		{ 
			get 
			{
				// Returns null when no employee is selected, meaning no employee filter.
				return this.ucBearbeiter.Mitarbeiter; 
			}
		}
		/// <summary>
		/// Null when the picker holds no date; AbfrageBeginnen passes it unchanged into the query.
		/// </summary>
		public FenvitoDate DateVon
		{ 
			get 
			{
				return this.datevon.FenvitoValue; 
			}
		}
		public FenvitoDate DateBis
		{ 
			get 
			{
				return this.datebis.FenvitoValue; 
			}
		}
		public bool Aktive
		{
			get{return this.cbnuraktive.Checked;}
		}
		public bool Abgeschlossene
		{
			get{return this.cbnurabgeschlossene.Checked;}
		}
		public bool Offene
		{
			get{return this.cbnuroffene.Checked;}
		}
		public string SuchBegriffe
		{
			get{return this.tbSuche.Text;}
		}
		/// <summary>
		/// The text of the selected combo entry, one of the six labels added in the constructor.
		/// </summary>
		public string SuchArt
		{
			get{return this.cobSuchArt.Text;}
		}
		#endregion



		/// <summary>
		/// InitializeComponent wires all handlers, so the preset check boxes and the combo can fire
		/// them during construction; the user guard in each handler keeps those early events from
		/// querying.
		/// </summary>
		public ProjektSuchPanel()
		{
			InitializeComponent();

			//Wenn kein Benutzer eingeloggt ist (im Designer): nicht weiter machen
			if(Benutzerverwaltung.User.Current == null) 
				return;

			// Hands the logged-in user to the employee picker only; the panel's own user field is
			// set through the User property.
			this.ucBearbeiter.User = Benutzerverwaltung.User.Current;

			// Combobox
			//
			this.cobSuchArt.Items.Clear();

			// Gleich die Rechtsbuendige Spalten
			//
			FenvitoColumnTypes[] spaltenTypen = new FenvitoColumnTypes[this.lvProjekt.Columns.Count];
			// Entries are indexed by each header's position in the Columns collection, so the
			// array length must match Columns.Count.
			spaltenTypen[chNummer.Index] = FenvitoColumnTypes.Number;
			spaltenTypen[chBezeichnung.Index] = FenvitoColumnTypes.Text;
			spaltenTypen[chStatus.Index] = FenvitoColumnTypes.AlphaNumeric;
			spaltenTypen[chBeginn.Index] = FenvitoColumnTypes.Date;
			spaltenTypen[chAbschluss.Index] = FenvitoColumnTypes.Date;
			spaltenTypen[chBearbeiter.Index] = FenvitoColumnTypes.Text;
			this.lvProjekt.SetColumnTypes(spaltenTypen);

			// Combo

			this.cobSuchArt.Items.Add("Alle Felder");
			// These labels are passed verbatim as art to ProjektSuche.Suchen, so renaming one
			// changes the value the search receives.
			this.cobSuchArt.Items.Add("Nummer");
			this.cobSuchArt.Items.Add("Bezeichnung");
			this.cobSuchArt.Items.Add("Start");
			this.cobSuchArt.Items.Add("Abschluss");
			this.cobSuchArt.Items.Add("Volltext");
			// Setting the index raises SelectedIndexChanged, which queries only if user is already
			// set.
			this.cobSuchArt.SelectedIndex=0;

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is non-null after InitializeComponent, but the check keeps Dispose from
			// failing if construction threw earlier.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.laText = new WindowsControlLibrary.FenvitoLabel();
			this.datebis = new WindowsControlLibrary.FenvitoDatePicker();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.datevon = new WindowsControlLibrary.FenvitoDatePicker();
			this.cbnurabgeschlossene = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbnuroffene = new WindowsControlLibrary.FenvitoCheckBox();
			this.buErweitert = new WindowsControlLibrary.FenvitoButton();
			this.cbnuraktive = new WindowsControlLibrary.FenvitoCheckBox();
			this.cobSuchArt = new WindowsControlLibrary.FenvitoComboBox();
			this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.ucBearbeiter = new PersonalModul.PersonalPicker();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lvProjekt = new WindowsControlLibrary.FenvitoListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chBeginn = new System.Windows.Forms.ColumnHeader();
			this.chAbschluss = new System.Windows.Forms.ColumnHeader();
			this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.laText);
			this.groupBox1.Controls.Add(this.datebis);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.datevon);
			this.groupBox1.Controls.Add(this.cbnurabgeschlossene);
			this.groupBox1.Controls.Add(this.cbnuroffene);
			this.groupBox1.Controls.Add(this.buErweitert);
			this.groupBox1.Controls.Add(this.cbnuraktive);
			this.groupBox1.Controls.Add(this.cobSuchArt);
			this.groupBox1.Controls.Add(this.tbSuche);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.ucBearbeiter);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(968, 120);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// laText
			// 
			this.laText.Location = new System.Drawing.Point(64, 56);
			this.laText.Name = "laText";
			this.laText.Size = new System.Drawing.Size(208, 16);
			this.laText.TabIndex = 13;
			this.laText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// datebis
			// 
			this.datebis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.datebis.Location = new System.Drawing.Point(656, 56);
			this.datebis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.datebis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.datebis.Name = "datebis";
			this.datebis.Size = new System.Drawing.Size(88, 21);
			this.datebis.TabIndex = 12;
			this.datebis.ContentChanged += new System.EventHandler(this.ContentChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(624, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(24, 23);
			this.label4.TabIndex = 11;
			this.label4.Text = "bis";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(480, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 23);
			this.label3.TabIndex = 10;
			this.label3.Text = "von";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(440, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 9;
			this.label2.Text = "Bearbeiter";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// datevon
			// 
			this.datevon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.datevon.Location = new System.Drawing.Point(520, 56);
			this.datevon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.datevon.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.datevon.Name = "datevon";
			this.datevon.Size = new System.Drawing.Size(88, 21);
			this.datevon.TabIndex = 8;
			this.datevon.ContentChanged += new System.EventHandler(this.ContentChanged);
			// 
			// cbnurabgeschlossene
			// 
			this.cbnurabgeschlossene.Checked = true;
			this.cbnurabgeschlossene.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbnurabgeschlossene.Location = new System.Drawing.Point(192, 88);
			this.cbnurabgeschlossene.Name = "cbnurabgeschlossene";
			this.cbnurabgeschlossene.Size = new System.Drawing.Size(120, 24);
			this.cbnurabgeschlossene.TabIndex = 6;
			this.cbnurabgeschlossene.Text = "abgeschlossene";
			this.cbnurabgeschlossene.CheckedChanged += new System.EventHandler(this.cbnurabgeschlossene_CheckedChanged);
			// 
			// cbnuroffene
			// 
			this.cbnuroffene.Checked = true;
			this.cbnuroffene.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbnuroffene.Location = new System.Drawing.Point(104, 88);
			this.cbnuroffene.Name = "cbnuroffene";
			this.cbnuroffene.Size = new System.Drawing.Size(72, 24);
			this.cbnuroffene.TabIndex = 5;
			this.cbnuroffene.Text = "offene";
			this.cbnuroffene.CheckedChanged += new System.EventHandler(this.cbnuroffene_CheckedChanged);
			// 
			// buErweitert
			// 
			this.buErweitert.Location = new System.Drawing.Point(280, 56);
			this.buErweitert.Name = "buErweitert";
			this.buErweitert.Size = new System.Drawing.Size(96, 23);
			this.buErweitert.TabIndex = 4;
			this.buErweitert.Text = "Erweitern";
			this.buErweitert.Click += new System.EventHandler(this.buErweitert_Click);
			// 
			// cbnuraktive
			// 
			this.cbnuraktive.Checked = true;
			this.cbnuraktive.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbnuraktive.Location = new System.Drawing.Point(16, 88);
			this.cbnuraktive.Name = "cbnuraktive";
			this.cbnuraktive.Size = new System.Drawing.Size(72, 24);
			this.cbnuraktive.TabIndex = 3;
			this.cbnuraktive.Text = "aktive";
			this.cbnuraktive.CheckedChanged += new System.EventHandler(this.cbnuraktive_CheckedChanged);
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(280, 24);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
			this.cobSuchArt.TabIndex = 2;
			this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 24);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(184, 21);
			this.tbSuche.TabIndex = 1;
			this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucBearbeiter
			// 
			this.ucBearbeiter.Location = new System.Drawing.Point(520, 24);
			this.ucBearbeiter.Mitarbeiter = null;
			this.ucBearbeiter.Name = "ucBearbeiter";
			this.ucBearbeiter.Size = new System.Drawing.Size(360, 21);
			this.ucBearbeiter.TabIndex = 13;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.lvProjekt);
			this.groupBox2.Location = new System.Drawing.Point(0, 120);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(968, 480);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Projekte";
			// 
			// lvProjekt
			// 
			this.lvProjekt.AllowColumnReorder = true;
			this.lvProjekt.BackColor = System.Drawing.SystemColors.Window;
			this.lvProjekt.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.chNummer,
																						this.chBezeichnung,
																						this.chStatus,
																						this.chBeginn,
																						this.chAbschluss,
																						this.chBearbeiter});
			this.lvProjekt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvProjekt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvProjekt.FullRowSelect = true;
			this.lvProjekt.GridLines = true;
			this.lvProjekt.HideSelection = false;
			this.lvProjekt.Location = new System.Drawing.Point(3, 17);
			this.lvProjekt.Name = "lvProjekt";
			this.lvProjekt.Protected = false;
			this.lvProjekt.Size = new System.Drawing.Size(962, 460);
			this.lvProjekt.TabIndex = 0;
			this.lvProjekt.UseCompatibleStateImageBehavior = false;
			this.lvProjekt.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nr.";
			this.chNummer.Width = 55;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Projektbezeichnung";
			this.chBezeichnung.Width = 268;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			this.chStatus.Width = 138;
			// 
			// chBeginn
			// 
			this.chBeginn.Text = "Beginn";
			this.chBeginn.Width = 102;
			// 
			// chAbschluss
			// 
			this.chAbschluss.Text = "Abschluss";
			this.chAbschluss.Width = 110;
			// 
			// chBearbeiter
			// 
			this.chBearbeiter.Text = "Bearbeiter";
			this.chBearbeiter.Width = 253;
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// ProjektSuchPanel
			// 
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "ProjektSuchPanel";
			this.Size = new System.Drawing.Size(968, 600);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Ereignisbehandlungsroutinen
		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// Stop before querying so each start produces exactly one tick; the next keystroke can
			// then start the timer again.
			suchVerzögerungsTimer.Stop();
			// Neue Suche starten:
			this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
		}
		private void tbSuche_TextChanged(object sender, System.EventArgs e)
		{
			if(user != null)
			{
				// Typing while the timer runs does not restart it, so the query fires 500 ms after
				// the first keystroke of a burst and reads whatever text is in the box at that
				// moment.
				if (!suchVerzögerungsTimer.Enabled)
				{
					// The interval is set before every start, so the delay stays 500 ms even if
					// other code changes it.
					suchVerzögerungsTimer.Interval = 500;
					suchVerzögerungsTimer.Start();
				}
			}
		}

		/// <summary>
		/// Unlike the text box, a change of search field queries immediately without the timer.
		/// </summary>
		private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(user != null)
			{
				this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
			}
		}
		#endregion

		/// <summary>
		/// Every caller in this class passes the current text box and combo text. The list is
		/// cleared first, so a query that returns no rows leaves it empty. For example, with only
		/// 'aktive' checked, a returned row whose computed status is offen is skipped.
		/// </summary>
		public void AbfrageBeginnen(string search, string art)
		{
			// The status flags go into the query and are checked again for each row below.
			string zSQL = ProjektSuche.Suchen(search, art, this.cbnuraktive.Checked, this.cbnuroffene.Checked, this.cbnurabgeschlossene.Checked, this.ucBearbeiter.Mitarbeiter, this.DateVon, this.DateBis);

			// Liste löschem
			//
			this.lvProjekt.Items.Clear();

			// Projekt 
			//
			ListViewItem lvitem;

			// Suppresses repainting while rows are added; EndUpdate must follow even when no row
			// matches.
			this.lvProjekt.BeginUpdate();
			// aktuelles Datum holen
			DateTime datum = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();

			// dbConn is only assigned in the User setter; every caller in this class checks user
			// before calling.
			using (IDataReaderEx Reader = dbConn.getResultReaderEx(zSQL))
			{
				// Lese alle Projekte im Result
				//
				StatusTyp status;
				// addRecords gibt manchmal falsch abfragen, deshalb manuell abfragen.
				while (Reader.Read())
				{
					// Either date may be null; GetStatus receives it as is, and the cells below
					// show an empty string for it.
					FenvitoDate dateStart = Reader.GetFenvitoDate("dateStart");
					FenvitoDate dateAbschluss = Reader.GetFenvitoDate("dateAbschluss");
				
					// um den Status zu unterscheiden
					status = Projekt.GetStatus(dateStart, dateAbschluss, datum);
					// wird nur ausgegeben wenn ein auswertbarer Status ist
					if ((status == StatusTyp.offen && this.cbnuroffene.Checked) || (status == StatusTyp.aktiv && this.cbnuraktive.Checked)
						||(status == StatusTyp.abgeschlossen && this.cbnurabgeschlossene.Checked))
					{
						// One empty string per column creates every subitem, so they can be filled
						// by header index in any order.
						lvitem = new ListViewItem(new string [this.lvProjekt.Columns.Count]);
						// Liste mit Projekten füllen
						//
						lvitem.SubItems[chStatus.Index].Text = status.ToString();
						lvitem.SubItems[chNummer.Index].Text = Reader.GetString("Nummer");
						lvitem.SubItems[chBezeichnung.Index].Text = Reader.GetString("aBezeichnung");
						// ToShortDateString formats with the current culture, so the shown text
						// depends on the machine's settings.
						lvitem.SubItems[chBeginn.Index].Text = dateStart == null ? "" : dateStart.Date.ToShortDateString();
						lvitem.SubItems[chAbschluss.Index].Text = dateAbschluss == null ? "" : dateAbschluss.Date.ToShortDateString();
						// Builds the processor cell as first name, a space, then last name through
						// the translation format.
						lvitem.SubItems[chBearbeiter.Index].Text = Sprachtools.Translate("{0} {1}", Reader.GetString("aVName"),Reader.GetString("aName"));
						// Tag holds the project id, so users of ProjektListView can find the
						// project for a selected row.
						lvitem.Tag = Reader.GetInt32("ProjektID");

						this.lvProjekt.Items.Add(lvitem);
					}
				}
			}
			// Paired with the BeginUpdate above; the list repaints only from here on.
			this.lvProjekt.EndUpdate();
		}

		/// <summary>
		/// setzt den Focus in das Suchfeld, damit der Benutzer sofort die Suchbegriffe eingeben kann.
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			// Called through the base class so the user can type search terms right away.
			this.tbSuche.Focus();
		}

		public FenvitoListView ProjektListView 
		{
			get { return lvProjekt; }
		}
		public override FenvitoListView ActiveListView
		{
			get{return this.lvProjekt;}
		}

		/// <summary>
		/// The three status boxes all start checked, so at first every status is shown; unchecking
		/// one queries again at once.
		/// </summary>
		private void cbnuraktive_CheckedChanged(object sender, System.EventArgs e)
		{
			if(user != null)
				this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
		}

		private void cbnuroffene_CheckedChanged(object sender, System.EventArgs e)
		{
			if(user != null)
				this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
		}

		private void cbnurabgeschlossene_CheckedChanged(object sender, System.EventArgs e)
		{
			if(user != null)
				this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
		}

		/// <summary>
		/// The button only delegates, so the expansion can also be started from outside through
		/// Erweitern.
		/// </summary>
		private void buErweitert_Click(object sender, System.EventArgs e)
		{
			this.Erweitern();
		}

		/// <summary>
		/// Passes the button to the base class, which handles the expansion.
		/// </summary>
		public override void Erweitern()
		{
			base.OnErweitern(this.buErweitert);
		}

		private void ppBearbeiter_AuswahlGeändert(object sender, System.EventArgs e)
		{
			this.SucheBeginnen();
		}

		/// <summary>
		/// Public entry point with the same user guard as the handlers; it reads the current filter
		/// controls.
		/// </summary>
		public override void SucheBeginnen()
		{
			if(user!=null)
				this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
		}

		/// <summary>
		/// Upper limit on result count shown before the overflow message is displayed; 500 by
		/// default.
		/// </summary>
		private int displayMax=500;
		/// <summary>
		/// Read only by DisplayResultStatus; changing it has no effect on how many rows
		/// AbfrageBeginnen adds.
		/// </summary>
		public int DisplayMax
		{
			get{return displayMax;}
			set{displayMax = value;}
		}

		/// <summary>
		/// There is no getter here, and setting it does not start a query; a later filter change or
		/// SucheBeginnen does.
		/// </summary>
		public override Benutzerverwaltung.User User
		{
			set 
			{
				// Assigning null keeps the connection of the previous user in dbConn.
				this.user = value;
				if(value!= null)
					this.dbConn = user.Datenbankverbindung;

			}
		}

		/// <summary>
		/// Queries only when a date is present and a user is set.
		/// </summary>
		private void datevon_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A cleared date field does not trigger a new query.
			if(this.datevon.FenvitoValue != null)
				if(user != null)
					this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
		}

		/// <summary>
		/// Same rule as for the from date: a cleared field starts no query.
		/// </summary>
		private void datebis_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.datebis.FenvitoValue != null)
				if(user != null)
					this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
		}


		/// <summary>
		/// Above DisplayMax the label gives the total found and the limit, for example 812 found
		/// with 500 shown.
		/// </summary>
		private void DisplayResultStatus(int count)
		{
			// The limit itself is not exceeded: 500 results with DisplayMax 500 take the base
			// message path.
			if(count>DisplayMax)
			{
				// The count is joined into the format text before translation, and only {0} is
				// filled, with DisplayMax.
				this.laText.Text = Sprachtools.Translate("Zu viele Datensätze gefunden(" + count + "). Es werden nur die ersten {0} angezeigt.", DisplayMax);
			}
			else
				base.DisplayResultStatus(this.laText, count);
		}

		/// <summary>
		/// Wired to ContentChanged of both date pickers, so editing either date starts a query
		/// without the timer.
		/// </summary>
		private void ContentChanged(object sender, System.EventArgs e)
		{
			if(user != null)
				this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);

			if(user != null)
				this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);

		}
	}
}
