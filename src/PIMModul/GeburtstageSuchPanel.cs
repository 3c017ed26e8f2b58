/*
 * A user control that lists birthdays falling inside a chosen reminder window. It draws them from
 * three sources: contact persons of business partners, the Kontaktadressen table and staff, and
 * fills one list view. The constructor loads the saved filter settings while isLoad is set, then
 * runs a single search. After that, every checkbox or combo change goes through SucheBeginnen into
 * GeburtstageSuchen, which rebuilds the list from scratch. All three queries share one date
 * condition built from zeitBedingung and GeburtstagImJahr. Settings are read and written under the
 * TermineSuchDialog type with matching keys.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Fenvito;
using Fenvito.Data;
using Fenvito.Globalization;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
 
namespace PIMModul
{
	public class GeburtstageSuchPanel : WindowsControlLibrary.FenvitoUserControl
	{
		#region Designervariablen
		/// <summary>
		/// Zustand des Dialogs
		/// </summary>
		private	bool	isLoad;
		/// <summary>
		/// Holds the SQL text of the latest query; GeburtstageSuchen overwrites it for each of its
		/// queries in turn.
		/// </summary>
		private string select;
		/// <summary>
		/// The position of each entry is the index that the switch in GeburtstageSuchen maps to a
		/// window size, and it is the value stored as GeburtstageCobErinnern. Reordering these
		/// entries changes what saved settings mean.
		/// </summary>
		private string[] erinnernarray = new string[]{"am Tag", "1 Tag vorher", "3 Tage vorher", "1 Woche vorher","2 Wochen vorher", "1 Monat vorher", "3 Monat vorher"};

		private System.Windows.Forms.GroupBox		gbSuche;
		private WindowsControlLibrary.FenvitoCheckBox	cbErinnerung;
		private WindowsControlLibrary.FenvitoComboBox		cobErinnern;
		private WindowsControlLibrary.FenvitoCheckBox	cbAusgeschiedeneMitarbeiter;
		private WindowsControlLibrary.FenvitoCheckBox	cbMitarbeiterTermine;
		private WindowsControlLibrary.FenvitoCheckBox	cbLieferantenTermine;
		private System.Windows.Forms.GroupBox		gbGeburtstage;
		private WindowsControlLibrary.FenvitoCheckBox cbKontakteTermine;
		private System.Windows.Forms.CheckBox cbErinnerungDanach;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ColumnHeader	chGTDatum;
		private System.Windows.Forms.ColumnHeader	chGTName;
		private System.Windows.Forms.ColumnHeader	chGTFirma;
		private System.Windows.Forms.ColumnHeader chGTTyp;
		private WindowsControlLibrary.FenvitoListView lvGeburtstage;
		private System.Windows.Forms.ColumnHeader chGTTelefon;
		private WindowsControlLibrary.FenvitoCheckBox cbKundenTermine;
		#endregion

		#region Initialisierung		

		public GeburtstageSuchPanel()
		{
			InitializeComponent();

			// Without a current user, nothing is loaded or searched, and the list keeps its
			// untyped columns.
			if(User.Current != null)
			{		   
				// Setting Checked and SelectedIndex in BenutzereinstellungenLaden fires the change
				// handlers. With isLoad true, SucheBeginnen returns at once, so one search runs
				// afterwards instead of one per control.
				isLoad = true;
				// The items must exist before BenutzereinstellungenLaden assigns SelectedIndex,
				// because the index must fall within the item count.
				cobErinnern.Items.AddRange(erinnernarray); 
				BenutzereinstellungenLaden();
				isLoad = false;
				SucheBeginnen();
				// Only the date column gets a type; the other entries keep the enum's default
				// value.
				FenvitoColumnTypes[] columnTypes = new FenvitoColumnTypes[lvGeburtstage.Columns.Count];
				columnTypes[chGTDatum.Index] = FenvitoColumnTypes.Date;
				lvGeburtstage.SetColumnTypes(columnTypes);
			}
		}
		#endregion

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbErinnerungDanach = new System.Windows.Forms.CheckBox();
			this.cbKontakteTermine = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbErinnerung = new WindowsControlLibrary.FenvitoCheckBox();
			this.cobErinnern = new WindowsControlLibrary.FenvitoComboBox();
			this.cbAusgeschiedeneMitarbeiter = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbMitarbeiterTermine = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbLieferantenTermine = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbKundenTermine = new WindowsControlLibrary.FenvitoCheckBox();
			this.gbGeburtstage = new System.Windows.Forms.GroupBox();
			this.lvGeburtstage = new WindowsControlLibrary.FenvitoListView();
			this.chGTDatum = new System.Windows.Forms.ColumnHeader();
			this.chGTName = new System.Windows.Forms.ColumnHeader();
			this.chGTFirma = new System.Windows.Forms.ColumnHeader();
			this.chGTTelefon = new System.Windows.Forms.ColumnHeader();
			this.chGTTyp = new System.Windows.Forms.ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.gbGeburtstage.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.groupBox1);
			this.gbSuche.Controls.Add(this.cbErinnerungDanach);
			this.gbSuche.Controls.Add(this.cbKontakteTermine);
			this.gbSuche.Controls.Add(this.cbErinnerung);
			this.gbSuche.Controls.Add(this.cobErinnern);
			this.gbSuche.Controls.Add(this.cbAusgeschiedeneMitarbeiter);
			this.gbSuche.Controls.Add(this.cbMitarbeiterTermine);
			this.gbSuche.Controls.Add(this.cbLieferantenTermine);
			this.gbSuche.Controls.Add(this.cbKundenTermine);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(568, 152);
			this.gbSuche.TabIndex = 1;
			this.gbSuche.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(8, 104);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(550, 8);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			// 
			// cbErinnerungDanach
			// 
			this.cbErinnerungDanach.Location = new System.Drawing.Point(280, 120);
			this.cbErinnerungDanach.Name = "cbErinnerungDanach";
			this.cbErinnerungDanach.Size = new System.Drawing.Size(144, 24);
			this.cbErinnerungDanach.TabIndex = 7;
			this.cbErinnerungDanach.Text = "1 Woche nachträglich";
			this.cbErinnerungDanach.CheckedChanged += new System.EventHandler(this.cbGeburtstageKonfiguration_CheckedChanged);
			// 
			// cbKontakteTermine
			// 
			this.cbKontakteTermine.Location = new System.Drawing.Point(8, 80);
			this.cbKontakteTermine.Name = "cbKontakteTermine";
			this.cbKontakteTermine.Size = new System.Drawing.Size(88, 24);
			this.cbKontakteTermine.TabIndex = 6;
			this.cbKontakteTermine.Text = "Kontakte";
			this.cbKontakteTermine.CheckedChanged += new System.EventHandler(this.cbGeburtstageKonfiguration_CheckedChanged);
			// 
			// cbErinnerung
			// 
			this.cbErinnerung.Location = new System.Drawing.Point(8, 120);
			this.cbErinnerung.Name = "cbErinnerung";
			this.cbErinnerung.Size = new System.Drawing.Size(88, 24);
			this.cbErinnerung.TabIndex = 4;
			this.cbErinnerung.Text = "Erinnerung: ";
			this.cbErinnerung.CheckedChanged += new System.EventHandler(this.cbGeburtstageKonfiguration_CheckedChanged);
			// 
			// cobErinnern
			// 
			this.cobErinnern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobErinnern.Location = new System.Drawing.Point(112, 120);
			this.cobErinnern.Name = "cobErinnern";
			this.cobErinnern.Size = new System.Drawing.Size(136, 23);
			this.cobErinnern.TabIndex = 6;
			this.cobErinnern.SelectedIndexChanged += new System.EventHandler(this.cobErinnern_SelectedIndexChanged);
			// 
			// cbAusgeschiedeneMitarbeiter
			// 
			this.cbAusgeschiedeneMitarbeiter.Location = new System.Drawing.Point(280, 48);
			this.cbAusgeschiedeneMitarbeiter.Name = "cbAusgeschiedeneMitarbeiter";
			this.cbAusgeschiedeneMitarbeiter.Size = new System.Drawing.Size(208, 24);
			this.cbAusgeschiedeneMitarbeiter.TabIndex = 3;
			this.cbAusgeschiedeneMitarbeiter.Text = "auch ausgeschiedene Mitarbeiter";
			this.cbAusgeschiedeneMitarbeiter.CheckedChanged += new System.EventHandler(this.cbGeburtstageKonfiguration_CheckedChanged);
			// 
			// cbMitarbeiterTermine
			// 
			this.cbMitarbeiterTermine.Location = new System.Drawing.Point(280, 16);
			this.cbMitarbeiterTermine.Name = "cbMitarbeiterTermine";
			this.cbMitarbeiterTermine.TabIndex = 1;
			this.cbMitarbeiterTermine.Text = "Mitarbeiter";
			this.cbMitarbeiterTermine.CheckedChanged += new System.EventHandler(this.cbGeburtstageKonfiguration_CheckedChanged);
			// 
			// cbLieferantenTermine
			// 
			this.cbLieferantenTermine.Location = new System.Drawing.Point(8, 48);
			this.cbLieferantenTermine.Name = "cbLieferantenTermine";
			this.cbLieferantenTermine.Size = new System.Drawing.Size(152, 24);
			this.cbLieferantenTermine.TabIndex = 2;
			this.cbLieferantenTermine.Text = "Lieferanten / Hersteller";
			this.cbLieferantenTermine.CheckedChanged += new System.EventHandler(this.cbGeburtstageKonfiguration_CheckedChanged);
			// 
			// cbKundenTermine
			// 
			this.cbKundenTermine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(208)), ((System.Byte)(200)));
			this.cbKundenTermine.Location = new System.Drawing.Point(8, 16);
			this.cbKundenTermine.Name = "cbKundenTermine";
			this.cbKundenTermine.Size = new System.Drawing.Size(160, 24);
			this.cbKundenTermine.TabIndex = 0;
			this.cbKundenTermine.Text = "Kunden / Interessenten";
			this.cbKundenTermine.CheckedChanged += new System.EventHandler(this.cbGeburtstageKonfiguration_CheckedChanged);
			// 
			// gbGeburtstage
			// 
			this.gbGeburtstage.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
			this.gbGeburtstage.Controls.Add(this.lvGeburtstage);
			this.gbGeburtstage.Location = new System.Drawing.Point(0, 160);
			this.gbGeburtstage.Name = "gbGeburtstage";
			this.gbGeburtstage.Size = new System.Drawing.Size(570, 408);
			this.gbGeburtstage.TabIndex = 2;
			this.gbGeburtstage.TabStop = false;
			this.gbGeburtstage.Text = "Geburtstage";
			// 
			// lvGeburtstage
			// 
			this.lvGeburtstage.AllowColumnReorder = true;
			this.lvGeburtstage.BackColor = System.Drawing.SystemColors.Window;
			this.lvGeburtstage.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.chGTDatum,
																							this.chGTName,
																							this.chGTFirma,
																							this.chGTTelefon,
																							this.chGTTyp});
			this.lvGeburtstage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvGeburtstage.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.lvGeburtstage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvGeburtstage.FullRowSelect = true;
			this.lvGeburtstage.GridLines = true;
			this.lvGeburtstage.HideSelection = false;
			this.lvGeburtstage.Location = new System.Drawing.Point(3, 17);
			this.lvGeburtstage.MultiSelect = true;
			this.lvGeburtstage.Name = "lvGeburtstage";
			this.lvGeburtstage.Protected = false;
			this.lvGeburtstage.Size = new System.Drawing.Size(564, 388);
			this.lvGeburtstage.TabIndex = 0;
			this.lvGeburtstage.View = System.Windows.Forms.View.Details;
			// 
			// chGTDatum
			// 
			this.chGTDatum.Text = "Datum";
			this.chGTDatum.Width = 74;
			// 
			// chGTName
			// 
			this.chGTName.Text = "Name";
			this.chGTName.Width = 135;
			// 
			// chGTFirma
			// 
			this.chGTFirma.Text = "Firma";
			this.chGTFirma.Width = 138;
			// 
			// chGTTelefon
			// 
			this.chGTTelefon.Text = "Telefon";
			this.chGTTelefon.Width = 103;
			// 
			// chGTTyp
			// 
			this.chGTTyp.Text = "Typ";
			this.chGTTyp.Width = 106;
			// 
			// GeburtstageSuchPanel
			// 
			this.Controls.Add(this.gbGeburtstage);
			this.Controls.Add(this.gbSuche);
			this.Name = "GeburtstageSuchPanel";
			this.Size = new System.Drawing.Size(568, 576);
			this.gbSuche.ResumeLayout(false);
			this.gbGeburtstage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Missing values default to 1, so every checkbox starts checked. The combo defaults to
		/// index 3, "1 Woche vorher". A stored combo index must lie within the seven entries.
		/// </summary>
		protected void BenutzereinstellungenLaden()
		{
			cbKundenTermine.Checked			   	 	= 	User.Current.GetIntValue(typeof(TermineSuchDialog), "KundenTermine", 1) > 0;
			cbLieferantenTermine.Checked	   	 	=	User.Current.GetIntValue(typeof(TermineSuchDialog), "LieferantenTermine", 1) > 0;
			cbKontakteTermine.Checked			  	=   User.Current.GetIntValue(typeof(TermineSuchDialog), "KontakteTermine", 1) > 0;
			cbMitarbeiterTermine.Checked			   = 	User.Current.GetIntValue(typeof(TermineSuchDialog), "MitarbeiterTermine", 1) > 0;
			cbAusgeschiedeneMitarbeiter.Checked		   =   User.Current.GetIntValue(typeof(TermineSuchDialog), "AusgeschiedeneMitarbeiterTermine", 1) > 0;
			cobErinnern.SelectedIndex		  		=	User.Current.GetIntValue(typeof(TermineSuchDialog), "GeburtstageCobErinnern", 3);
			cbErinnerung.Checked				  	=	User.Current.GetIntValue(typeof(TermineSuchDialog), "GeburtstageCbErinnern", 1) > 0;
			cbErinnerungDanach.Checked			=	User.Current.GetIntValue(typeof(TermineSuchDialog), "GeburtstageCbErinnernDanach", 1) > 0;
		}

        /// <summary>
        /// Writes checkboxes as 1 or 0 and the combo as its raw index, using the same keys that
        /// BenutzereinstellungenLaden reads.
        /// </summary>
        protected override void BenutzereinstellungenSpeichern()
        {
            User.Current.SetIntValue(typeof(TermineSuchDialog), "KundenTermine",
                                     cbKundenTermine.Checked ? 1 : 0);
            User.Current.SetIntValue(typeof(TermineSuchDialog), "LieferantenTermine",
                                     cbLieferantenTermine.Checked ? 1 : 0);
            User.Current.SetIntValue(typeof(TermineSuchDialog), "KontakteTermine",
                                     cbKontakteTermine.Checked ? 1 : 0);
            User.Current.SetIntValue(typeof(TermineSuchDialog), "MitarbeiterTermine",
                                     cbMitarbeiterTermine.Checked ? 1 : 0);
            User.Current.SetIntValue(typeof(TermineSuchDialog), "AusgeschiedeneMitarbeiterTermine",
                                     cbAusgeschiedeneMitarbeiter.Checked ? 1 : 0);
            User.Current.SetIntValue(typeof(TermineSuchDialog), "GeburtstageCobErinnern",
                                     cobErinnern.SelectedIndex);
            User.Current.SetIntValue(typeof(TermineSuchDialog), "GeburtstageCbErinnern",
                                                                 cbErinnerung.Checked ? 1 : 0);
            User.Current.SetIntValue(typeof(TermineSuchDialog), "GeburtstageCbErinnernDanach",
                                                                 cbErinnerungDanach.Checked ? 1 : 0);
        }

		/// <summary>
		/// Builds a SQL fragment that keeps birthdays whose day of the year lies between now+von
		/// and now+bis. Dates not after the minimum DateTime are left out. When the start day is
		/// not below the end day, the window wraps past year end, and a birthday matches if it is
		/// at or before the end or at or after the start. Example: today is day 362, von 0 and bis
		/// 7 days give end day 4, so a birthday on day 2 matches. With today at day 60 and bis 7,
		/// the window is 60 to 67.
		/// </summary>
		private string zeitBedingung(string von, string bis, string now)
		{
			return " AND dateGeburtstag > " + DbTools.DateToDBValue(new DateTime(1,1,1)) +
				" AND ((DAYOFYEAR(DATE_ADD(" + now + ",INTERVAL " + von + ")) >= DAYOFYEAR(DATE_ADD(" + now + ",INTERVAL " + bis + ")) AND (" + GeburtstagImJahr(now) + " <= DAYOFYEAR(DATE_ADD(" + now + ",INTERVAL " + bis + "))" +
				" OR " + GeburtstagImJahr(now) + " >= DAYOFYEAR(DATE_ADD(" + now + ",INTERVAL " + von + ")))) OR (DAYOFYEAR(DATE_ADD(" + now + ",INTERVAL " + von + ")) < DAYOFYEAR(DATE_ADD(" + now + ",INTERVAL " + bis + "))" +
				" AND " + GeburtstagImJahr(now) + " <= DAYOFYEAR(DATE_ADD(" + now + ",INTERVAL " + bis + "))" +
				" AND " + GeburtstagImJahr(now) + " >= DAYOFYEAR(DATE_ADD(" + now + ",INTERVAL " + von + "))))";
		}

		/// <summary>
		/// A birthday's day of the year taken in now's year, so a leap year of birth does not shift it.
		/// Erinnerung's start-up count uses it as well.
		/// </summary>
		internal static string GeburtstagImJahr(string now)
		{
			// Adding the year difference moves the birth date into now's year before DAYOFYEAR is
			// taken.
			return "DAYOFYEAR(DATE_ADD(dateGeburtstag,INTERVAL YEAR(" + now + ")-YEAR(dateGeburtstag) YEAR))";
		}

		/// <summary>
		/// Clears the list and builds the date condition once. It then appends rows from up to
		/// three queries in a fixed order: contact persons, Kontakte, then staff. Each group is
		/// sorted only within itself.
		/// </summary>
		private void GeburtstageSuchen()
		{
			lvGeburtstage.Empty();
			FenvitoDataTable dt;
			string	bedingung;
            DB_Connection database = User.Current.Datenbankverbindung;
            string	datum	= database.Functions.DateAndTime.ExpressionString;
			string  von;
			// The day is taken from the database, not the local clock. With "nachträglich"
			// checked, the window starts seven days back. Otherwise a Monday reaches back two days
			// to cover the weekend.
			if(cbErinnerungDanach.Checked)
			{
				von	= "-7 DAY";
			}
			else
			{
				von = database.GetDate().DayOfWeek == DayOfWeek.Monday ?
					"-2 DAY" : "0 DAY";
			}
			// Index 0 matches only today and ignores von. Any other index, such as -1 with no
			// selection, leaves the date unfiltered.
			switch(cobErinnern.SelectedIndex)
			{
				case 0:
					bedingung = " AND " + GeburtstagImJahr(datum) + " = DAYOFYEAR(" + datum + ")";
					break;
				case 1:
					bedingung = zeitBedingung(von, "1 DAY", datum);
					break;
				case 2:
					bedingung = zeitBedingung(von, "3 DAY", datum);
					break;
				case 3:
					bedingung = zeitBedingung(von, "7 DAY", datum);
					break;
				case 4:
					bedingung = zeitBedingung(von, "14 DAY", datum);
					break;
				case 5:
					bedingung = zeitBedingung(von, "1 MONTH", datum);
					break;
				case 6:
					bedingung = zeitBedingung(von, "3 MONTH", datum);
					break;
				default:
					bedingung = "";
					break;
			}


			select = "SELECT * FROM ansprechpartner a JOIN kunden kk ON kk.KundenID=a.KundenID ";
			select += " WHERE kk.KundenID>2 " + bedingung;

			// Only the Kunde and Lieferant types can be excluded; partners of any other type
			// always appear.
			if(!cbKundenTermine.Checked)
			{
				select += " AND kk.eTyp <>" + GeschäftspartnerTyp.Kunde.ID;
			}
			if(!cbLieferantenTermine.Checked)
			{
				select += " AND kk.eTyp <>" + GeschäftspartnerTyp.Lieferant.ID;
			}
			select += " AND a.bArchiviert=0";

			// Sorting by month and day is calendar order. In a window that wraps past year end,
			// January birthdays are therefore listed before December ones.
			select += " ORDER BY MONTH(dateGeburtstag),DAY(dateGeburtstag),aName";

			dt = new FenvitoDataTable(database, select);

			while(!dt.EOF)
			{
				// The array is sized to the column count so that every SubItems index used below
				// exists.
				ListViewItem	lvi = new ListViewItem(new string[lvGeburtstage.Columns.Count]);

				// Tag holds the row's ID from its own table, so the Typ column is what tells the
				// groups apart.
				lvi.Tag									=		dt.GetInt32("AnspID");
				lvi.SubItems[chGTDatum.Index].Text		=		dt.GetDateTime("dateGeburtstag").ToShortDateString();
				lvi.SubItems[chGTName.Index].Text		=		Sprachtools.Translate("{0}, {1}", dt.GetString("aName"),dt.GetString("aVName"));
				lvi.SubItems[chGTFirma.Index].Text		=		Sprachtools.Translate("{0} {1}", dt.GetString("aFirmBez1"), dt.GetString("aFirmBez2"));
				lvi.SubItems[chGTTelefon.Index].Text	=		Format.Telefonnummer(dt.GetString("aVorw"), dt.GetString("aTelefon"));
				// Here the mobile number replaces an empty landline even when the mobile number is
				// also empty.
				if(dt.GetString("aTelefon") == "")
				{
					lvi.SubItems[chGTTelefon.Index].Text = Format.Telefonnummer(dt.GetString("aHandyVorw"),dt.GetString("aHandy"));
				}
				lvi.SubItems[chGTTyp.Index].Text		=		Sprachtools.Translate("Ansprechpartner");

                lvGeburtstage.Items.Add(lvi);
				dt.Next();
			} 
			lvGeburtstage.EndUpdate();

			// Kontakte laden
			if(cbKontakteTermine.Checked)
			{
				// Shows shared entries and private entries that belong to the current user.
				select = "SELECT * from Kontaktadressen where KontakteID > 0 " + bedingung;
				select += "and (UserID = " + User.Current.UserID + " or bPrivat = 0)";
				select += " order by MONTH(dateGeburtstag), DAY(dateGeburtstag), aName";
				dt = new FenvitoDataTable(database, select);
				while(!dt.EOF)
				{
					ListViewItem	lvi = new ListViewItem(new string[lvGeburtstage.Columns.Count]);
					
					lvi.Tag									=		dt.GetInt32("KontakteID");
					lvi.SubItems[chGTDatum.Index].Text		=		dt.GetDateTime("dateGeburtstag").ToShortDateString();
					lvi.SubItems[chGTName.Index].Text		=		Sprachtools.Translate("{0}, {1}", dt.GetString("aName"), dt.GetString("aVorname"));
					lvi.SubItems[chGTFirma.Index].Text		=		Sprachtools.Translate("");
					lvi.SubItems[chGTTelefon.Index].Text	=		Format.Telefonnummer(dt.GetString("aTelefonVorw"), dt.GetString("aTelefon"));
					// The mobile number is used only when the landline is empty and a mobile
					// number exists.
					if(dt.GetString("aTelefon") == "" && dt.GetString("aMobil") != "")
					{
						lvi.SubItems[chGTTelefon.Index].Text = Format.Telefonnummer(dt.GetString("aMobilVorw"),dt.GetString("aMobil"));
					}
					lvi.SubItems[chGTTyp.Index].Text		=		Sprachtools.Translate("Kontakte");

					lvGeburtstage.Items.Add(lvi);
					dt.Next();
				}
				lvGeburtstage.EndUpdate();
			}
			if(cbMitarbeiterTermine.Checked)
			{
				// Rows with PersID up to 1 are left out. Unless former staff are requested, only
				// active employees remain.
				select = "SELECT * from Personal where PersID > 1 ";
				if(!cbAusgeschiedeneMitarbeiter.Checked)
				{
					select +=	" and bMitarbeiterNochAktiv = 1 ";
				}
				select += bedingung;
				select += " order by MONTH(dateGeburtstag), DAY(dateGeburtstag), aName";
				dt = new FenvitoDataTable(database, select);
				while(!dt.EOF)
				{
					ListViewItem	lvi = new ListViewItem(new string[lvGeburtstage.Columns.Count]);

					lvi.Tag									=		dt.GetInt32("PersID");
					lvi.SubItems[chGTDatum.Index].Text		=		dt.GetDateTime("dateGeburtstag").ToShortDateString();
					lvi.SubItems[chGTName.Index].Text		=		Sprachtools.Translate("{0}, {1}", dt.GetString("aName"),dt.GetString("aVName"));
					lvi.SubItems[chGTFirma.Index].Text		=		Sprachtools.Translate("");
					lvi.SubItems[chGTTelefon.Index].Text	=		Format.Telefonnummer(dt.GetString("aVorw"), dt.GetString("aTel"));
					if(dt.GetString("aTel") == "" && dt.GetString("aHandy") != "")
					{
						lvi.SubItems[chGTTelefon.Index].Text = Format.Telefonnummer(dt.GetString("aHandyVorw"),dt.GetString("aHandy"));
					}
					lvi.SubItems[chGTTyp.Index].Text		=		Sprachtools.Translate("Mitarbeiter");

					lvGeburtstage.Items.Add(lvi);
					dt.Next();		
				}
				lvGeburtstage.EndUpdate();
			}
		}

		/// <summary>
		/// Returns while settings are loading or when no user is logged in, so handlers fired at
		/// those times do not query.
		/// </summary>
		public void SucheBeginnen()
		{
			if(User.Current == null || isLoad)
			{
				return;
			}
			GeburtstageSuchen();
		}

		#region Events
		private void cbKundenTermine_CheckedChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();	
		}

		private void cobErinnern_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();	
		}

		/// <summary>
		/// Shared by all the filter checkboxes, so any toggle reruns every query.
		/// </summary>
		private void cbGeburtstageKonfiguration_CheckedChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();	
		}
		#endregion
	}
}
