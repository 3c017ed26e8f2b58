/*
 * Searches equipment records and shows them in an upper list, with loans in a lower list. Typing
 * in the search box starts a 500 ms timer, and its tick runs the search unless Nichtsuchen is set.
 * Changing the field combo or the overdue checkbox searches at once. SucheBeginnen builds one SQL
 * query that joins equipment with loans that still have a remaining quantity. It then fills the
 * equipment list with one row per equipment, tagged with its integer ID. Loan rows carry an
 * Ausleihe in their Tag, which both UpdateAusleiheItem and the mouse-move handler read.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using WindowsControlLibrary;
using System.Data.SqlClient;
using Fenvito.Globalization;

namespace AusstattungsModul
{
	/// <summary>
	/// Zusammenfassung für AusstattungsSuchPanel.
	/// </summary>
	public class AusstattungsSuchPanel : SuchPanel
	{
		/// <summary>
		/// These strings are the combo items, some column header texts and the case labels in
		/// SucheBeginnen, so the combo text must equal one of them exactly to select a field
		/// filter.
		/// </summary>
		private const string AlleFelder="Alle Felder";
		private const string Inventarnummer="Inventarnummer";
		private const string Seriennummer="Seriennummer";
		private const string Bezeichnung="Bezeichnung";
		private const string Beschreibung="Beschreibung";
		private const string Personalnummer="Personalnummer";
		private const string Personalname="Name";
		private const string Bemerkungen="Bemerkungen";
		/// <summary>
		/// Index into ImageList of the icon that UpdateAusleiheItem puts on overdue loan rows.
		/// </summary>
		public const int Rückgabefristüberschritten=0;

		/// <summary>
		/// True makes the timer tick skip the search, and the flag is exposed through Nichtsuchen;
		/// the combo and checkbox handlers still search regardless.
		/// </summary>
		private bool suchen=false; // unterdrückt die Suche, wenn gerade mehr als 1 Element gelöscht wird - löst Exception aus!

		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoLabel label1;
		public WindowsControlLibrary.FenvitoTextBox tbSuchText;
		private WindowsControlLibrary.FenvitoComboBox cobSuchFelder;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private WindowsControlLibrary.FenvitoListView lvAusstattung;
		public System.Windows.Forms.ColumnHeader chInventarNr;
		public System.Windows.Forms.ColumnHeader chBezeichnung;
		public System.Windows.Forms.ColumnHeader chSerienNr;
		public System.Windows.Forms.ColumnHeader chNachname;
		public System.Windows.Forms.ColumnHeader chVorname;
		public System.Windows.Forms.ColumnHeader chAusleihdatum;
		public System.Windows.Forms.ColumnHeader chRueckgabe;
		public System.Windows.Forms.ColumnHeader chBemerkungen;
		private WindowsControlLibrary.FenvitoListView lvAusleihe;
        public WindowsControlLibrary.FocusableGroupBox AusstattungGroupBox;
        public WindowsControlLibrary.FocusableGroupBox AusleiheGroupBox;
		public System.Windows.Forms.ColumnHeader chGesamtmenge;
		public System.Windows.Forms.ColumnHeader chLagermenge;
		public System.Windows.Forms.ColumnHeader chRückgabefrist;
		public System.Windows.Forms.ColumnHeader chRestmenge;
		public System.Windows.Forms.ColumnHeader chAusgebucht;
		public System.Windows.Forms.ColumnHeader chGesamt;
		public System.Windows.Forms.ColumnHeader chBeschreibung;
		public WindowsControlLibrary.FenvitoCheckBox cbRückgabefrist;
		public System.Windows.Forms.ColumnHeader chRückgabe;
        private ColumnHeader chPNr;
        private ColumnHeader chKaufdatum;
		private Button buErweitern;
		private ColumnHeader chArt;
        private System.Windows.Forms.ImageList ImageList;
		private WindowsControlLibrary.FenvitoSplitter splAusstattungUndAusleihe;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The order of each Columns.AddRange here fixes the SubItems order that SucheBeginnen
		/// writes positionally, and each ColumnHeader.Index that the Update methods use.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AusstattungsSuchPanel));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.cbRückgabefrist = new WindowsControlLibrary.FenvitoCheckBox();
			this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
			this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.AusstattungGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.lvAusstattung = new WindowsControlLibrary.FenvitoListView();
			this.chInventarNr = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chBeschreibung = new System.Windows.Forms.ColumnHeader();
			this.chSerienNr = new System.Windows.Forms.ColumnHeader();
			this.chGesamtmenge = new System.Windows.Forms.ColumnHeader();
			this.chLagermenge = new System.Windows.Forms.ColumnHeader();
			this.chKaufdatum = new System.Windows.Forms.ColumnHeader();
			this.splAusstattungUndAusleihe = new WindowsControlLibrary.FenvitoSplitter();
			this.AusleiheGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.lvAusleihe = new WindowsControlLibrary.FenvitoListView();
			this.chArt = new System.Windows.Forms.ColumnHeader();
			this.chPNr = new System.Windows.Forms.ColumnHeader();
			this.chNachname = new System.Windows.Forms.ColumnHeader();
			this.chVorname = new System.Windows.Forms.ColumnHeader();
			this.chGesamt = new System.Windows.Forms.ColumnHeader();
			this.chRückgabe = new System.Windows.Forms.ColumnHeader();
			this.chAusgebucht = new System.Windows.Forms.ColumnHeader();
			this.chRestmenge = new System.Windows.Forms.ColumnHeader();
			this.chAusleihdatum = new System.Windows.Forms.ColumnHeader();
			this.chRueckgabe = new System.Windows.Forms.ColumnHeader();
			this.chRückgabefrist = new System.Windows.Forms.ColumnHeader();
			this.chBemerkungen = new System.Windows.Forms.ColumnHeader();
			this.ImageList = new System.Windows.Forms.ImageList(this.components);
			this.groupBox1.SuspendLayout();
			this.AusstattungGroupBox.SuspendLayout();
			this.AusleiheGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buErweitern);
			this.groupBox1.Controls.Add(this.cbRückgabefrist);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.cobSuchFelder);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(472, 88);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(344, 56);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(104, 24);
			this.buErweitern.TabIndex = 4;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// cbRückgabefrist
			// 
			this.cbRückgabefrist.Location = new System.Drawing.Point(80, 48);
			this.cbRückgabefrist.Name = "cbRückgabefrist";
			this.cbRückgabefrist.Size = new System.Drawing.Size(240, 24);
			this.cbRückgabefrist.TabIndex = 3;
			this.cbRückgabefrist.Text = "nur überfällige Gegenstände anzeigen";
			this.cbRückgabefrist.CheckedChanged += new System.EventHandler(this.cbRückgabefrist_CheckedChanged);
			// 
			// tbSuchText
			// 
			this.tbSuchText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(80, 23);
			this.tbSuchText.MaxLength = 100;
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(256, 21);
			this.tbSuchText.TabIndex = 1;
			this.tbSuchText.Text = "";
			this.tbSuchText.ContentChanged += new System.EventHandler(this.tbSuche_ContentChanged);
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cobSuchFelder.BackColor = System.Drawing.SystemColors.Window;
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobSuchFelder.Location = new System.Drawing.Point(344, 24);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 2;
			this.cobSuchFelder.ContentChanged += new System.EventHandler(this.cobSuche_ContentChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// AusstattungGroupBox
			// 
			this.AusstattungGroupBox.Controls.Add(this.lvAusstattung);
			this.AusstattungGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.AusstattungGroupBox.ForeColor = System.Drawing.Color.Black;
			this.AusstattungGroupBox.Location = new System.Drawing.Point(0, 88);
			this.AusstattungGroupBox.Name = "AusstattungGroupBox";
			this.AusstattungGroupBox.Size = new System.Drawing.Size(472, 136);
			this.AusstattungGroupBox.TabIndex = 1;
			this.AusstattungGroupBox.TabStop = false;
			this.AusstattungGroupBox.Text = "Ausstattung";
			// 
			// lvAusstattung
			// 
			this.lvAusstattung.AllowColumnReorder = true;
			this.lvAusstattung.BackColor = System.Drawing.SystemColors.Window;
			this.lvAusstattung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.chInventarNr,
																							 this.chBezeichnung,
																							 this.chBeschreibung,
																							 this.chSerienNr,
																							 this.chGesamtmenge,
																							 this.chLagermenge,
																							 this.chKaufdatum});
			this.lvAusstattung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvAusstattung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvAusstattung.FullRowSelect = true;
			this.lvAusstattung.GridLines = true;
			this.lvAusstattung.HideSelection = false;
			this.lvAusstattung.Location = new System.Drawing.Point(3, 17);
			this.lvAusstattung.Name = "lvAusstattung";
			this.lvAusstattung.Protected = false;
			this.lvAusstattung.Size = new System.Drawing.Size(466, 116);
			this.lvAusstattung.TabIndex = 0;
			this.lvAusstattung.View = System.Windows.Forms.View.Details;
			// 
			// chInventarNr
			// 
			this.chInventarNr.Text = Inventarnummer;
			this.chInventarNr.Width = 100;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = Bezeichnung;
			this.chBezeichnung.Width = 100;
			// 
			// chBeschreibung
			// 
			this.chBeschreibung.Text = Beschreibung;
			this.chBeschreibung.Width = 100;
			// 
			// chSerienNr
			// 
			this.chSerienNr.Text = Seriennummer;
			this.chSerienNr.Width = 100;
			// 
			// chGesamtmenge
			// 
			this.chGesamtmenge.Text = "Gesamtmenge";
			this.chGesamtmenge.Width = 100;
			// 
			// chLagermenge
			// 
			this.chLagermenge.Text = "Lagermenge";
			this.chLagermenge.Width = 100;
			// 
			// chKaufdatum
			// 
			this.chKaufdatum.Text = "Kaufdatum";
			this.chKaufdatum.Width = 100;
			// 
			// splAusstattungUndAusleihe
			// 
			this.splAusstattungUndAusleihe.Dock = System.Windows.Forms.DockStyle.Top;
			this.splAusstattungUndAusleihe.Location = new System.Drawing.Point(0, 224);
			this.splAusstattungUndAusleihe.MinExtra = 50;
			this.splAusstattungUndAusleihe.MinSize = 50;
			this.splAusstattungUndAusleihe.Name = "splAusstattungUndAusleihe";
			this.splAusstattungUndAusleihe.Size = new System.Drawing.Size(472, 24);
			this.splAusstattungUndAusleihe.TabIndex = 2;
			this.splAusstattungUndAusleihe.TabStop = false;
			// 
			// AusleiheGroupBox
			// 
			this.AusleiheGroupBox.Controls.Add(this.lvAusleihe);
			this.AusleiheGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AusleiheGroupBox.ForeColor = System.Drawing.Color.Black;
			this.AusleiheGroupBox.Location = new System.Drawing.Point(0, 248);
			this.AusleiheGroupBox.Name = "AusleiheGroupBox";
			this.AusleiheGroupBox.Size = new System.Drawing.Size(472, 136);
			this.AusleiheGroupBox.TabIndex = 3;
			this.AusleiheGroupBox.TabStop = false;
			this.AusleiheGroupBox.Text = "Ausleihe";
			// 
			// lvAusleihe
			// 
			this.lvAusleihe.AllowColumnReorder = true;
			this.lvAusleihe.BackColor = System.Drawing.SystemColors.Window;
			this.lvAusleihe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.chArt,
																						  this.chPNr,
																						  this.chNachname,
																						  this.chVorname,
																						  this.chGesamt,
																						  this.chRückgabe,
																						  this.chAusgebucht,
																						  this.chRestmenge,
																						  this.chAusleihdatum,
																						  this.chRueckgabe,
																						  this.chRückgabefrist,
																						  this.chBemerkungen});
			this.lvAusleihe.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvAusleihe.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvAusleihe.FullRowSelect = true;
			this.lvAusleihe.GridLines = true;
			this.lvAusleihe.HideSelection = false;
			this.lvAusleihe.Location = new System.Drawing.Point(3, 17);
			this.lvAusleihe.Name = "lvAusleihe";
			this.lvAusleihe.Protected = false;
			this.lvAusleihe.Size = new System.Drawing.Size(466, 116);
			this.lvAusleihe.SmallImageList = this.ImageList;
			this.lvAusleihe.TabIndex = 0;
			this.lvAusleihe.View = System.Windows.Forms.View.Details;
			// 
			// chArt
			// 
			this.chArt.Text = "Art";
			this.chArt.Width = 30;
			// 
			// chPNr
			// 
			this.chPNr.Text = "Nr";
			// 
			// chNachname
			// 
			this.chNachname.Text = "Nachname";
			this.chNachname.Width = 100;
			// 
			// chVorname
			// 
			this.chVorname.Text = "Vorname";
			this.chVorname.Width = 100;
			// 
			// chGesamt
			// 
			this.chGesamt.Text = "Gesamtmenge";
			this.chGesamt.Width = 100;
			// 
			// chRückgabe
			// 
			this.chRückgabe.Text = "Rückgabe";
			this.chRückgabe.Width = 100;
			// 
			// chAusgebucht
			// 
			this.chAusgebucht.Text = "Ausgebucht";
			this.chAusgebucht.Width = 100;
			// 
			// chRestmenge
			// 
			this.chRestmenge.Text = "Restmenge";
			this.chRestmenge.Width = 100;
			// 
			// chAusleihdatum
			// 
			this.chAusleihdatum.Text = "Ausleihdatum";
			this.chAusleihdatum.Width = 100;
			// 
			// chRueckgabe
			// 
			this.chRueckgabe.Text = "Rückgabedatum";
			this.chRueckgabe.Width = 100;
			// 
			// chRückgabefrist
			// 
			this.chRückgabefrist.Text = "Rückgabetermin";
			this.chRückgabefrist.Width = 100;
			// 
			// chBemerkungen
			// 
			this.chBemerkungen.Text = Bemerkungen;
			this.chBemerkungen.Width = 100;
			// 
			// ImageList
			// 
			this.ImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
			this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// AusstattungsSuchPanel
			// 
			this.Controls.Add(this.AusleiheGroupBox);
			this.Controls.Add(this.splAusstattungUndAusleihe);
			this.Controls.Add(this.AusstattungGroupBox);
			this.Controls.Add(this.groupBox1);
			this.Extended = true;
			this.Name = "AusstattungsSuchPanel";
			this.Size = new System.Drawing.Size(472, 384);
			this.groupBox1.ResumeLayout(false);
			this.AusstattungGroupBox.ResumeLayout(false);
			this.AusleiheGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Tooltip text the mouse-move handler set last; it is passed as Oldtext on the next move
		/// and reset to empty when the hovered row is not overdue.
		/// </summary>
		string strOldText="";
		public AusstattungsSuchPanel() : base()
		{
			//
			// Erforderlich für Windows Form-Designer-Unterstützung
			//
			InitializeComponent();

			// The items are added in the order of the search field constants, and the preselected
			// text makes a fresh panel search every field.
			this.cobSuchFelder.Items.Add(AlleFelder);
			this.cobSuchFelder.Items.Add(Inventarnummer);
			this.cobSuchFelder.Items.Add(Seriennummer);
			this.cobSuchFelder.Items.Add(Bezeichnung);
			this.cobSuchFelder.Items.Add(Beschreibung);
			this.cobSuchFelder.Items.Add(Personalnummer);
			this.cobSuchFelder.Items.Add(Personalname);
			this.cobSuchFelder.Items.Add(Bemerkungen);
			this.cobSuchFelder.Text=AlleFelder;
			this.lvAusleihe.MouseMove+=new MouseEventHandler(lvAusleihe_MouseMove);
		}

		/// <summary>
		/// Looks up the loan row under the pointer and prepares tooltip arguments for it. The
		/// overdue text is chosen only for an open loan (no return date) whose due date is today or
		/// earlier, and null is chosen in every other case. Over empty list space nothing changes
		/// and strOldText keeps its value.
		/// </summary>
		private void lvAusleihe_MouseMove(object sender, MouseEventArgs e)
		{
			string strToolTip;
			strToolTip="Rückgabetermin überschritten"; // Wenn nichts angezeigt werden soll, string leer lassen

			ListViewItem lvi=this.lvAusleihe.GetItemAt(e.X,e.Y);
			RequestToolTipEventArgs rttArgs=new RequestToolTipEventArgs(lvi);
			if(lvi!=null)
			{
				if(lvi.Tag!=null)
				{
					Ausleihe aus=(Ausleihe)lvi.Tag;
					if(aus!=null&&aus.dateRueckgabe==null)
					{
						// A loan due today already counts as overdue here, because the check is
						// Today >= due date.
						if(aus.dateRückgabefrist!=null && DateTime.Today>=aus.dateRückgabefrist)
						{
							rttArgs.Oldtext=this.strOldText;
							rttArgs.SetToolTip(strToolTip);
							this.strOldText=strToolTip;
						}
						else
						{
							rttArgs.Oldtext=this.strOldText;
							rttArgs.SetToolTip(null);
							this.strOldText="";
						}
					}
					else
					{
						rttArgs.Oldtext=this.strOldText;
						rttArgs.SetToolTip(null);
						this.strOldText="";
					}
				}
				else
				{
					rttArgs.Oldtext=this.strOldText;
					rttArgs.SetToolTip(null);
					this.strOldText="";
				}
			}
		}

		public FenvitoListView AusstattungListView
		{
			get{return this.lvAusstattung;}
		}
		public FenvitoListView AusleiheListView
		{
			get{return this.lvAusleihe;}
		}

		public bool Nichtsuchen
		{
			get{return this.suchen;}
			set{this.suchen=value;}
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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


		/// <summary>
		/// The loan list counts as active only while its group box reports Activated; otherwise the
		/// equipment list is returned.
		/// </summary>
		public override FenvitoListView ActiveListView
		{
			get
			{
                if (this.AusleiheGroupBox.Activated)
				{
					return this.lvAusleihe;
				}
				else
				{
					return this.lvAusstattung;
				}
			}
		}

		public override void SuchfeldFokussieren()
		{
			this.tbSuchText.Focus();
			// If the translated text is "*", SucheBeginnen turns it into %, so the next search
			// matches every non-null value.
			this.tbSuchText.Text=Sprachtools.Translate("*");
		}

        private void SucheBeginnen(string search, string searchLocation)
        {
            SucheBeginnen(search, searchLocation, 0);
        }

        /// <summary>
        /// Passing a null search skips the text filter and the overdue filter and restricts the
        /// query to this one equipment ID.
        /// </summary>
        public void SucheBeginnen(int AusstattungsID)
        {
            SucheBeginnen(null, null, AusstattungsID);
        }

		private void SucheBeginnen(string search,string searchLocation, int AusstattungsID)
		{
			// Without a connection it returns before clearing, so the lists keep their old rows.
			if (dbConn==null) return;
			lvAusstattung.Items.Clear();
			lvAusleihe.Items.Clear();
			// The left join keeps equipment that has no open loan, and the join condition admits
			// only loans with remaining quantity. "where 1 = 1" lets every later condition start
			// with "and".
			string SelectFrom=" from Ausstattung a left join	Ausleihe b on a.AusstattungID = b.AusstattungsID and b.fpRestmenge>0 where 1 = 1 ";

			if(search!=null)
			{
				// Backslash is escaped first so the backslashes added for _, %, and quotes are not
				// doubled again; * and ? are turned into SQL wildcards only afterwards. Example:
				// "Bo*r_1" becomes "Bo%r\_1".
				search=search.Replace("\\","\\\\");
				search=search.Replace("_","\\_");
				search=search.Replace("%","\\%");
				search=search.Replace("'","\\'");
				search=search.Replace("\"","\\\"");
				search=search.Replace('*','%');
				search=search.Replace('?','_');
				// Each term adds its own parenthesized group joined by "and", so every term must
				// match. Adjacent separators give empty terms: "Laptop, 12" yields "Laptop", ""
				// and "12", and the empty term becomes like '%'.
				string[] strings=search.Split(new char[]{' ',','});
				foreach(string s in strings)
				{
					// A trailing % makes every pattern a prefix match, so "Lap" finds "Laptop".
					string invNr="a.aInventarnummer like '"+s+"%'";
					string serialNumber="a.aSeriennummer like '"+s+"%'";
					string nameOfCommodity="a.aBezeichnung like '"+s+"%'";
					string description="a.aBeschreibung like '"+s+"%'";
					string persNr="b.PersID like '"+s+"%'";
					string PersName="b.aNachname and b.aVorname like '"+s+"%' or b.aVorname or b.aNachname like '"+s+"%' or b.aVorname like '"+s+"%' or b.aNachname like '"+s+"%'";
					string remark="b.aBemerkungen like '"+s+"%'";
					SelectFrom=SelectFrom+" and (";
					switch(searchLocation)
					{
						case AlleFelder:
						SelectFrom=SelectFrom+invNr+" or "+serialNumber+" or "+nameOfCommodity+" or "+description+" or "+persNr+" or "+PersName+" or "+remark;
						break;
						case Inventarnummer:
						SelectFrom=SelectFrom+invNr;
						break;
						case Seriennummer:
						SelectFrom=SelectFrom+serialNumber;
						break;
						case Bezeichnung:
						SelectFrom=SelectFrom+nameOfCommodity;
						break;
						case Beschreibung:
						SelectFrom=SelectFrom+description;
						break;
						case Personalnummer:
						SelectFrom=SelectFrom+persNr;
						break;
						case Personalname:
						SelectFrom=SelectFrom+PersName;
						break;
						case Bemerkungen:
						SelectFrom=SelectFrom+remark;
						break;
					}
					SelectFrom=SelectFrom+")";
				}

                // The overdue filter is applied only to text searches and compares the due date
                // with the time from dbConn.GetDateTime.
                if (cbRückgabefrist.Checked)
                {
						SelectFrom=SelectFrom+"and b.dateRueckgabefrist<'"+DB_Connection.DateToDBString(dbConn.GetDateTime())+"'";
                }
			}
			else
			{
				SelectFrom+="and a.AusstattungID="+AusstattungsID;
			}
			// Column 6 is the stock on hand: total minus the summed remaining quantities of the
			// joined loans, with COALESCE giving 0 when none joined. Example: total 10 with open
			// loans of 3 and 2 shows 5.
			string sql="select a.AusstattungID,a.aInventarnummer,a.aSeriennummer,a.aBezeichnung,a.aBeschreibung,a.fpGesamtmenge,a.fpGesamtmenge-COALESCE(Sum(b.fpRestmenge),0),a.dateKauf"+SelectFrom+" group by a.AusstattungID";
			IList result=dbConn.getmore(sql);
			foreach(IList subList in result)
			{
				// The SubItems follow the list's column order, not the SELECT order, which is why
				// the indexes jump.
				ListViewItem lvi=new System.Windows.Forms.ListViewItem(""+subList[1]);// InvNr
				lvi.SubItems.Add(""+subList[3]);// Name
				lvi.SubItems.Add(""+subList[4]);// Beschreibung
				lvi.SubItems.Add(""+subList[2]);// Serien Nummer
				lvi.SubItems.Add(""+subList[5]);// gesamtmenge
				lvi.SubItems.Add(""+subList[6]);// auf Lager
                lvi.SubItems.Add(subList[7] == null ? "" : DB_Connection.DBStringToDate(subList[7].ToString()).ToShortDateString());// Kaufdatum
				// The tag is an int, and UpdateListViewItem finds rows by passing the integer
				// AusstattungsID to FindByTag.
				lvi.Tag=int.Parse(subList[0].ToString());//AusstattungsID
				this.lvAusstattung.Items.Add(lvi);
			}
		}

		private void cobSuche_ContentChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void tbSuche_ContentChanged(object sender, System.EventArgs e)
		{
			// The timer is started only if it is not already running, so a burst of typing
			// searches 500 ms after the first change, not after the last.
			if(!this.suchVerzögerungsTimer.Enabled)
			{
				this.suchVerzögerungsTimer.Interval=500;
				this.suchVerzögerungsTimer.Start();
			}
		}

		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopping first makes each start produce a single search.
			this.suchVerzögerungsTimer.Stop();
			if(!this.Nichtsuchen)
			{
				SucheBeginnen();
			}
		}

		public override void SucheBeginnen()
		{
			// Die Anwender-Sucheingabe wird entgegengenommen, und die Suche beginnt.
			SucheBeginnen(this.tbSuchText.Text,this.cobSuchFelder.Text);
		}

		public override void Listenwechsel()
		{
			// Toggles focus: the equipment list gets it unless it already has it, in which case
			// the loan list gets it.
			if (!this.AusstattungListView.Focused) 
			{
				this.AusstattungListView.Focus();
			} 
			else 
			{
				this.AusleiheListView.Focus();
			}
		}

        public void UpdateListViewItem(Ausstattung aktAusstattung)
        {
            ListViewItem lvi = this.AusstattungListView.FindByTag(aktAusstattung.AusstattungsID);
            if (lvi != null)
            {
                // Rows can have fewer subitems than columns, so they are padded before any subitem
                // is written by column index.
                while (lvi.SubItems.Count < this.AusstattungListView.Columns.Count)
                {
                    lvi.SubItems.Add("");
                }
                lvi.SubItems[this.chInventarNr.Index].Text = Sprachtools.Translate("{0}", aktAusstattung.Inventarnummer);
                lvi.SubItems[this.chSerienNr.Index].Text = Sprachtools.Translate("{0}", aktAusstattung.Seriennummer);
                lvi.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("{0}", aktAusstattung.Bezeichnung);
                lvi.SubItems[this.chBeschreibung.Index].Text = Sprachtools.Translate("{0}", aktAusstattung.Beschreibung);
                lvi.SubItems[this.chGesamtmenge.Index].Text = Sprachtools.Translate("{0}", aktAusstattung.Gesamtmenge);
                // Stock is formatted with two decimals here, unlike the raw value the search
                // writes, so 5 shows as 5.00 or 5,00 by culture.
                lvi.SubItems[this.chLagermenge.Index].Text = Sprachtools.Translate("{0}", aktAusstattung.Lagermenge.ToString("n2"));
                ListViewItem.ListViewSubItem lvsKaufdatum = lvi.SubItems[chKaufdatum.Index];
                lvsKaufdatum.Text = "" + (aktAusstattung.dateKauf!=null?aktAusstattung.dateKauf.Date.ToShortDateString():"");
            }
        }

        public void UpdateAusleiheItem(Ausleihe ausleihe)
        {
            // When no row holds this loan, null is passed on and the overload does nothing.
            ListViewItem lvi=this.AusleiheListView.FindByTag(ausleihe);
            UpdateAusleiheItem(lvi);
        }

        public void UpdateAusleiheItem(ListViewItem lvi)
        {
            if (lvi != null)
            {
                Ausleihe ausleihe = (Ausleihe)lvi.Tag;
                while (lvi.SubItems.Count < this.AusleiheListView.Columns.Count)
                {
                    lvi.SubItems.Add("");
                }
                // The kind is "FP" when only LeiharbID is set and "P" when only PersID is set; the
                // number column follows the same choice. Both or neither set leaves both cells
                // empty.
                if (ausleihe.PersID == 0 && ausleihe.LeiharbID != 0)
                {
                    lvi.SubItems[chArt.Index].Text = Sprachtools.Translate("FP");
                    lvi.SubItems[chPNr.Index].Text = Sprachtools.Translate("{0}",ausleihe.LeiharbNummer);
                }
                else if (ausleihe.PersID != 0 && ausleihe.LeiharbID == 0)
                {
                    lvi.SubItems[chArt.Index].Text = Sprachtools.Translate("P");
                    lvi.SubItems[chPNr.Index].Text = Sprachtools.Translate("{0}",ausleihe.PersNummer);
                }
                else
                {
                    lvi.SubItems[chArt.Index].Text = Sprachtools.Translate("");
                    lvi.SubItems[chPNr.Index].Text = Sprachtools.Translate("");
                }
                lvi.SubItems[this.chNachname.Index].Text = Sprachtools.Translate("{0}",ausleihe. Nachname);
                lvi.SubItems[this.chVorname.Index].Text = Sprachtools.Translate("{0}",ausleihe.Vorname);
                lvi.SubItems[this.chGesamt.Index].Text = Sprachtools.Translate("{0}",ausleihe.Gesamtmenge);
                lvi.SubItems[this.chRückgabe.Index].Text = Sprachtools.Translate("{0}",ausleihe.Zurück);
                lvi.SubItems[this.chAusgebucht.Index].Text = Sprachtools.Translate("{0}",ausleihe.Ausgebucht);
                lvi.SubItems[this.chRestmenge.Index].Text = Sprachtools.Translate("{0}",ausleihe.Restmenge);
                ListViewItem.ListViewSubItem lvsAusleihdatum = lvi.SubItems[chAusleihdatum.Index];
                lvsAusleihdatum.Text = "" + (ausleihe.dateAusleihe!=null?ausleihe.dateAusleihe.Date.ToShortDateString():"");
                ListViewItem.ListViewSubItem lvsRueckgabedatum = lvi.SubItems[chRueckgabe.Index];
                lvsRueckgabedatum.Text = "" + (ausleihe.dateRueckgabe!=null?ausleihe.dateRueckgabe.Date.ToShortDateString():"");
                ListViewItem.ListViewSubItem lvsRückgabefrist = lvi.SubItems[chRückgabefrist.Index];
                lvsRückgabefrist.Text = "" + (ausleihe.dateRückgabefrist!=null?ausleihe.dateRückgabefrist.Date.ToShortDateString():"");
                lvi.SubItems[this.chBemerkungen.Index].Text = Sprachtools.Translate("{0}",ausleihe.Bemerkungen);
                // The icon is cleared first so a row that is no longer overdue loses it. The
                // colour is then silver for a remaining quantity of 0, otherwise red with the icon
                // when the server time is after midnight of the due date, otherwise blue. Example:
                // due on the 10th and checked at 09:00 that day gives red.
                lvi.ImageIndex = -1;
                if (ausleihe.Restmenge == 0)
                {
                    lvi.ForeColor = System.Drawing.Color.Silver;
                }
                else if(ausleihe.dateRückgabefrist!=null && dbConn.GetDateTime() > ausleihe.dateRückgabefrist.Date)
                {
                    lvi.ForeColor = System.Drawing.Color.Red;
                    lvi.ImageIndex = Rückgabefristüberschritten;
                }
                else
                {
                    lvi.ForeColor = System.Drawing.Color.Blue;
                }
            }
        }

		private void cbRückgabefrist_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SucheBeginnen();
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}

		public override void Erweitern()
		{
			// The base class receives the button that was clicked.
			base.OnErweitern(buErweitern);
		}

		public void AusleiheListviewAusblenden()
		{
			// Changes whether the base class's ListViews collection includes the loan list.
			this.ListViews.Remove(this.lvAusleihe);
        }
        public void AusleiheListviewEinblenden()
        {
            this.ListViews.Add(this.lvAusleihe);
        }
	}
}
