/*
 * Searches contact addresses and their postal addresses, then lists the hits in a list view. The
 * search uses a term, a field picked in a combo box, and three check boxes for own, public and
 * private contacts. Changing any of these calls Suche, which builds a SQL SELECT over
 * kontaktadressen joined with anschrift, adds at most DisplayMax rows to the list and reports the
 * total through DisplayResultStatus. The check box states are loaded from and saved to the
 * logged-in user's settings, and Suche does nothing while no user is logged in. UpdateListView
 * refreshes a single row from a Kontaktadressen object using the same column positions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Fenvito.Base;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;
using Fenvito.Dal;
using Fenvito.Globalization;

namespace Stammdaten.Kontaktadressen
{
	/// <summary>
	/// Zusammenfassung für KontaktadressenSuchPanel.
	/// </summary>
	public class KontaktadressenSuchPanel : WindowsControlLibrary.SuchPanel
	{
		/// <summary>
		/// These labels serve both as the combo box items and as the case labels in Suche, so an
		/// item's text must match its constant exactly or the switch appends no search condition.
		/// </summary>
		private const string alle    = "Alle Felder";
		private const string nr		 = "Nr.";
		private const string name	 = "Name";
		private const string vorname = "Vorname";
		private const string firma = "Firma";
		private const string adresse = "Adresse";
		private const string ort = "Ort";
		private const string bundesland = "Bundesland";
		private const string telefon = "Telefonnummer";
		private const string mobil = "Mobilnummer";

		private System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.FenvitoLabel laSuche;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		private WindowsControlLibrary.FenvitoComboBox cobAuswahl;
		public  WindowsControlLibrary.FenvitoTextBox tbSuchbegriff;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckBox cbMKontakte;
		private System.Windows.Forms.GroupBox groupBox1;
		public WindowsControlLibrary.FenvitoListView lvBenutzer;
		private System.Windows.Forms.Button buErweitern;
		private System.Windows.Forms.ColumnHeader chNr;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chVorname;
		private System.Windows.Forms.ColumnHeader chFirma;
		private System.Windows.Forms.ColumnHeader chAdresse;
		private System.Windows.Forms.ColumnHeader chOrt;
		private System.Windows.Forms.ColumnHeader chBundesland;
		private System.Windows.Forms.CheckBox cbÖffentlicheAnzeigen;
		private System.Windows.Forms.CheckBox cbPrivateAnzeigen;
		private System.Windows.Forms.ColumnHeader chTelefon;
		private System.Windows.Forms.ColumnHeader chMobil;

		/// <summary>
		/// Die maximale Anzahl der auszugebenden Werte.<br/>
		/// Standardmäßig können 500 Einträge angezeigt werden.
		/// </summary>
		public int DisplayMax
		{
			// Changing the limit affects the next Suche and DisplayResultStatus call; rows already
			// in the list stay as they are.
			get
			{
				return displayMax;
			}
			set
			{
				displayMax = value;
			}
		}
		/// <summary>
		/// With the default of 500, a search with 620 hits adds only the first 500 rows but still
		/// counts all 620.
		/// </summary>
		private int displayMax = 500;

		/// <summary>
		/// Konstruktor des Suchpanels. Mit diesem können die Suchergebnisse und Spalten in der Listview angepasst werden.
		/// </summary>
		public KontaktadressenSuchPanel() : base()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			
			//Suchoptionen in die Combobox hinzufuegen
			cobAuswahl.Items.Add( alle );
			cobAuswahl.Items.Add( nr );
			cobAuswahl.Items.Add( name );
			cobAuswahl.Items.Add( vorname );
			cobAuswahl.Items.Add( firma );
			cobAuswahl.Items.Add( adresse );
			cobAuswahl.Items.Add( ort );
			cobAuswahl.Items.Add( bundesland );
			cobAuswahl.Items.Add( telefon );
			cobAuswahl.Items.Add( mobil );

			// The handler is attached only after this line, so selecting the initial entry does
			// not start a search during construction.
			cobAuswahl.Text = alle;
			cobAuswahl.SelectedIndexChanged += new System.EventHandler(this.cbAuswahl_SelectedIndexChanged);

			// There are nine column types, one per column from chNr to chMobil, in the order they
			// were added in InitializeComponent.
			lvBenutzer.SetColumnTypes(new FenvitoColumnTypes[] 
				{ 
					FenvitoColumnTypes.FenvitoMaxText, 
					FenvitoColumnTypes.FenvitoMaxText,
					FenvitoColumnTypes.FenvitoMaxText,
					FenvitoColumnTypes.FenvitoMaxText,
					FenvitoColumnTypes.FenvitoMaxText,
					FenvitoColumnTypes.FenvitoMaxText,
					FenvitoColumnTypes.FenvitoMaxText,
					FenvitoColumnTypes.FenvitoMaxText,
					FenvitoColumnTypes.FenvitoMaxText,
				});

			// Wenn noch nicht angemeldet wird abgebrochen.
			if(Benutzerverwaltung.User.Current == null)
				return;
			
			// The designer checks all three boxes. Loading a false value changes a box and raises
			// its CheckedChanged handler, which starts a search; a true value changes nothing and
			// raises no event.
			BenutzereinstellungenLaden();
			
		}

		/// <summary>
		/// Lädt die Einstellungen des Benutzers für diese Benutzeransicht.
		/// </summary>
		/// <remarks>Die Methode hat primär keine Benutzerliche Relevanz.</remarks>
		private void BenutzereinstellungenLaden()
		{
			// The default of true for each setting matches the designer's initial state, so a user
			// without stored settings sees all three boxes checked.
			cbMKontakte.Checked = Benutzerverwaltung.User.Current.GetBoolValue(typeof(KontaktadressenSuchPanel), "MeineKontakte", true);
			cbÖffentlicheAnzeigen.Checked = Benutzerverwaltung.User.Current.GetBoolValue(typeof(KontaktadressenSuchPanel), "ÖffentlicheKontakteAnzeigen", true);
			cbPrivateAnzeigen.Checked = Benutzerverwaltung.User.Current.GetBoolValue(typeof(KontaktadressenSuchPanel), "PrivateKontakteAnzeigen", true);
		}

		/// <summary>
		/// Überladung zum Speichern der aktuell angezeigten Einstellungen.
		/// </summary>
		/// <remarks>Die Methode hat primär keine Benutzerliche Relevanz.</remarks>
		protected override void BenutzereinstellungenSpeichern()
		{
			// The base settings are saved first, then the three check box states under the same
			// keys that BenutzereinstellungenLaden reads.
			base.BenutzereinstellungenSpeichern();
			Benutzerverwaltung.User.Current.SetBoolValue(typeof(KontaktadressenSuchPanel), "MeineKontakte", cbMKontakte.Checked);
			Benutzerverwaltung.User.Current.SetBoolValue(typeof(KontaktadressenSuchPanel), "ÖffentlicheKontakteAnzeigen", cbÖffentlicheAnzeigen.Checked);
			Benutzerverwaltung.User.Current.SetBoolValue(typeof(KontaktadressenSuchPanel), "PrivateKontakteAnzeigen", cbPrivateAnzeigen.Checked);
		}

		/// <summary>
		/// Aktualisiert einen Eintrag der Listview mit den Daten der übergebenen Kontaktadresse.
		/// </summary>
		/// <param name="lvi">Der zu aktualisierende Eintrag.</param>
		/// <param name="kontaktadressen">Die anzuzeigende Kontaktadresse.</param>
		public void UpdateListView(ListViewItem lvi, Kontaktadressen kontaktadressen)
		{
			// The row must already have a subitem for every column. Addressing by
			// ColumnHeader.Index keeps the values aligned even if the user reorders the columns on
			// screen.
			lvi.SubItems[chNr.Index].Text = 			kontaktadressen.ID.ToString();
			lvi.SubItems[chName.Index].Text = 			kontaktadressen.Name;
			lvi.SubItems[chVorname.Index].Text = 		kontaktadressen.Vorname;
			lvi.SubItems[chFirma.Index].Text = 			kontaktadressen.Firma;
			lvi.SubItems[chAdresse.Index].Text = 		kontaktadressen.Anschrift.Straße.ToString();
			lvi.SubItems[chOrt.Index].Text =			kontaktadressen.Anschrift.Ort.ToString();
			lvi.SubItems[chBundesland.Index].Text =		kontaktadressen.Anschrift.Bundesland.ToString();
			lvi.SubItems[chTelefon.Index].Text =		Fenvito.Format.Telefonnummer(kontaktadressen.TelefonVorw, kontaktadressen.Telefon);
			lvi.SubItems[chMobil.Index].Text =			Fenvito.Format.Telefonnummer(kontaktadressen.MobilVorw, kontaktadressen.Mobil);

			// This passes the number of rows now in the list, not the number of database hits, so
			// the status shows the list size after an update.
			DisplayResultStatus(this.lvBenutzer.Items.Count);
		}

		/// <summary>
		/// Überladung zum starten einer neuen Suche.
		/// </summary>
		public override void SucheBeginnen()
		{
			// Uses the combo box text as the field label, which Suche matches against the
			// constants.
			Suche(tbSuchbegriff.Text, cobAuswahl.Text); 
		}

		/// <summary>
		/// Überladung zum fokussieren des Suchfeldes.
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			tbSuchbegriff.Focus();
		}

		/// <summary>
		/// Überladung zum starten einer neuen Suche.
		/// </summary>
		/// <param name="begriff">Parameter nach dem gesucht werden soll.</param>
		/// <param name="auswahl">Feld in dem gesucht werden soll.</param>
		public void Suche(string begriff, string auswahl)
		{
			// Wenn noch nicht angemeldet wird abgebrochen.
			if(Benutzerverwaltung.User.Current == null)
				return;

			// The query is assembled in three parts: fixed columns and join, an ownership/privacy
			// filter ending in AND, and the search condition from SucheToolkit.
			string query = "";

			query += @"SELECT k.KontakteID, k.aName, k.aVorname, k.UserID, k.aFirma, k.aTelefonVorw, k.aTelefon, k.aMobilVorw, k.aMobil, a.aStrasse, a.aOrt, a.aBundesland " + 
					@"FROM kontaktadressen k " + 
					@"JOIN anschrift a ON k.AnschriftID = a.AnschriftID " + 
					@"WHERE ";

			// Je nachdem ob persönliche Adressen angezeigt werden sollen wird dies berücksichtigt
			if (cbMKontakte.Checked == true)
			{
				// With "Nur meine Adressen" checked, every branch restricts rows to the current
				// UserID. The other two boxes then select by bPrivat: both checked gives no
				// bPrivat limit, public only gives bPrivat = 0, private only gives bPrivat = 1,
				// and neither requires bPrivat to be neither 0 nor 1.
				if (cbÖffentlicheAnzeigen.Checked == true && cbPrivateAnzeigen.Checked == true)
				{
					query = query + @"k.UserID = " + Benutzerverwaltung.User.Current.UserID + " AND ";
				}

				if (cbÖffentlicheAnzeigen.Checked == true && cbPrivateAnzeigen.Checked == false)
				{
					query = query + @"k.UserID = " + Benutzerverwaltung.User.Current.UserID + @" AND k.bPrivat = 0 AND";
				}

				if (cbPrivateAnzeigen.Checked == true && cbÖffentlicheAnzeigen.Checked == false)
				{
					query = query + @"k.UserID = " + Benutzerverwaltung.User.Current.UserID + @" AND k.bPrivat = 1 AND";
				}

				if (cbÖffentlicheAnzeigen.Checked == false && cbPrivateAnzeigen.Checked == false)
				{
					query = query + @"k.UserID = " + Benutzerverwaltung.User.Current.UserID + @" AND k.bPrivat != 0 AND k.bPrivat != 1 AND";
				}
			}
			else
			{
				// Without the "mine" restriction, the filter depends on the other two boxes. Both
				// checked returns every public contact plus all of the user's own. Public only
				// returns bPrivat = 0 from any user. Private only returns the user's own contacts
				// with bPrivat other than 0.
				if (cbÖffentlicheAnzeigen.Checked == true && cbPrivateAnzeigen.Checked == true)
				{
					query = query + @"(k.bPrivat = 0 or k.UserID = " + Benutzerverwaltung.User.Current.UserID + ") AND ";
				}

				if (cbÖffentlicheAnzeigen.Checked == true && cbPrivateAnzeigen.Checked == false)
				{
					query = query + @"k.bPrivat = 0 AND ";
				}

				if (cbPrivateAnzeigen.Checked == true && cbÖffentlicheAnzeigen.Checked == false)
				{
					query = query + @"k.UserID = " + Benutzerverwaltung.User.Current.UserID + @" AND k.bPrivat != 0 AND";
				}

				if (cbÖffentlicheAnzeigen.Checked == false && cbPrivateAnzeigen.Checked == false)
				{
					query = query + @"k.UserID = " + Benutzerverwaltung.User.Current.UserID + @" AND k.bPrivat != 0 AND k.bPrivat != 1 AND";
				}
			}


			// A cleared search box still runs a query, passing "*" as the term instead of an empty
			// string.
			if (begriff == "")
				begriff = "*";

			// Each case passes its table columns to SucheToolkit.GetSuchString and sorts the list
			// by the matching column. "Alle Felder" searches eleven columns and sorts by number.
			switch (auswahl)
			{
				case alle:
					query = query + SucheToolkit.GetSuchString(new string[] {"k.aName", "k.aVorname", "k.KontakteID",  //Name & Vorname
						"k.aFirma",		//Firma
						"a.aStrasse", "a.aOrt",				//Adresse & Ort
						"a.aBundesland",	//Bundesland
						"k.aTelefonVorw", "k.aTelefon",	//Telefon
						"k.aMobilVorw", "k.aMobil" },		//Mobil
						begriff);
					lvBenutzer.SortBy(chNr, true);
					break;
				case nr:		//Nr.
					query = query + SucheToolkit.GetSuchString(new string[] { "k.KontakteID" }, begriff);
					lvBenutzer.SortBy(chNr, true);
					break;
				case name:		//Name
					query = query + SucheToolkit.GetSuchString(new string[] { "k.aName" }, begriff);
					lvBenutzer.SortBy(chName, true);
					break;									
				case vorname:	//Vorname
					query = query + SucheToolkit.GetSuchString(new string[] { "k.aVorname" }, begriff);
					lvBenutzer.SortBy(chVorname, true);
					break;				
				case firma:		//Firma
					query = query + SucheToolkit.GetSuchString(new string[] { "k.aFirma" }, begriff);
					lvBenutzer.SortBy(chFirma, true);
					break;
				case adresse:	//Adresse
					query = query + SucheToolkit.GetSuchString(new string[] { "a.aStrasse" }, begriff); 
					lvBenutzer.SortBy(chAdresse, true);
					break;
				case ort:	//Ort
					query = query + SucheToolkit.GetSuchString(new string[] { "a.aOrt" }, begriff); 
					lvBenutzer.SortBy(chOrt, true);
					break;
				case bundesland:	//Bundesland
					query = query + SucheToolkit.GetSuchString(new string[] { "a.aBundesland" }, begriff); 
					lvBenutzer.SortBy(chBundesland, true);
					break;
				case telefon:	//Telefon
					query = query + SucheToolkit.GetSuchString(new string[] { "k.aTelefonVorw", "k.aTelefon" }, begriff);
					lvBenutzer.SortBy(chTelefon, true);
					break;
				case mobil:	//Mobil
					query = query + SucheToolkit.GetSuchString(new string[] { "k.aMobilVorw", "k.aMobil" }, begriff);
					lvBenutzer.SortBy(chMobil, true);
					break;
			} 

			// Anzeige leeren
			lvBenutzer.Items.Clear();
			// The connection comes from the logged-in user, whose presence the check at the top of
			// the method ensures, and is kept in dbConn.
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			int count = 0;
			// The using block disposes the reader even if filling a row throws.
			using (WindowsControlLibrary.IDataReaderEx rd = dbConn.getResultReaderEx(query))
			{
				while(rd.Read())
				{
					// The array sized to the column count gives the item one subitem per column,
					// so the index-based assignments below stay in range.
					ListViewItem lvi = new ListViewItem(new String[lvBenutzer.Columns.Count]);
					lvi.SubItems[chNr.Index].Text = 			rd.GetString("KontakteID");
					lvi.SubItems[chName.Index].Text = 		rd.GetString("aName");
					lvi.SubItems[chVorname.Index].Text = 	rd.GetString("aVorname");
					lvi.SubItems[chFirma.Index].Text = 		rd.GetString("aFirma");
					lvi.SubItems[chAdresse.Index].Text = 	rd.GetString("aStrasse");
					lvi.SubItems[chOrt.Index].Text =			rd.GetString("aOrt");
					lvi.SubItems[chBundesland.Index].Text =		rd.GetString("aBundesland");
					lvi.SubItems[chTelefon.Index].Text =		Fenvito.Format.Telefonnummer(rd.GetString("aTelefonVorw"), rd.GetString("aTelefon"));
					lvi.SubItems[chMobil.Index].Text = Fenvito.Format.Telefonnummer(rd.GetString("aMobilVorw"), rd.GetString("aMobil"));

					// The numeric ID in Tag lets other code identify the contact without parsing
					// the Nr. column text.
					lvi.Tag = rd.GetInt32("KontakteID");
					// Rows beyond DisplayMax are still read so that count holds the full hit count
					// for the status text.
					if (count < DisplayMax) lvBenutzer.Items.Add( lvi );
					count++;
				}
			}
			// Here count is the total hit count, which may exceed the number of rows shown.
			DisplayResultStatus(count);
		}

		/// <summary>
		/// Hält das Resultat der Suche fest.
		/// </summary>
		/// <param name="count">Anzahl der gefundenen Datensätze</param>
		public void DisplayResultStatus(int count)
		{

			// For example, with 620 hits and DisplayMax 500 this reports 620 found and 500 shown.
			// Exactly 500 hits falls to the plain count message.
			if (count > DisplayMax)
				tbSearchResult.Text = Sprachtools.Translate("Zu viele Adressen gefunden({0}). Es werden nur die ersten {1} angezeigt.", count, DisplayMax);
			else
			{
				if (count == 0)
					tbSearchResult.Text = Sprachtools.Translate("Keine Adressen gefunden.");
				else
					tbSearchResult.Text = Sprachtools.Translate("Adressen: {0}", count);
			};
		}

		/// <summary>
		/// Funktion für das Textchanged bei der Suche .
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tbSuchbegriff_TextChanged(object sender, System.EventArgs e)
		{
			// Runs a full database search on every text change, including each keystroke and
			// clearing the box.
			Suche(tbSuchbegriff.Text, cobAuswahl.SelectedItem.ToString());
		}

		/// <summary>
		/// Funktion für das ändern der Selectedindex.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cbAuswahl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SucheBeginnen rereads the current term and field, so the new field choice takes
			// effect immediately.
			SucheBeginnen();
		}

		/// <summary>
		/// Gives the base panel access to the result list.
		/// </summary>
		public override FenvitoListView ActiveListView
		{
			get
			{
				return lvBenutzer;
			}
		}

		public override void Erweitern()
		{
			// Passes the "Erweitern" button to the base class, which handles the expansion.
			base.OnErweitern(this.buErweitern);
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}


		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a Dispose call from code releases the designer components; the base class is
			// disposed in either case.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf mit dem Code-Editor nicht geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.cbPrivateAnzeigen = new System.Windows.Forms.CheckBox();
			this.cbÖffentlicheAnzeigen = new System.Windows.Forms.CheckBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.cbMKontakte = new System.Windows.Forms.CheckBox();
			this.cobAuswahl = new WindowsControlLibrary.FenvitoComboBox();
			this.tbSuchbegriff = new WindowsControlLibrary.FenvitoTextBox();
			this.laSuche = new WindowsControlLibrary.FenvitoLabel();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvBenutzer = new WindowsControlLibrary.FenvitoListView();
			this.chNr = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chVorname = new System.Windows.Forms.ColumnHeader();
			this.chFirma = new System.Windows.Forms.ColumnHeader();
			this.chAdresse = new System.Windows.Forms.ColumnHeader();
			this.chOrt = new System.Windows.Forms.ColumnHeader();
			this.chBundesland = new System.Windows.Forms.ColumnHeader();
			this.chTelefon = new System.Windows.Forms.ColumnHeader();
			this.chMobil = new System.Windows.Forms.ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.cbPrivateAnzeigen);
			this.gbSuche.Controls.Add(this.cbÖffentlicheAnzeigen);
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.cbMKontakte);
			this.gbSuche.Controls.Add(this.cobAuswahl);
			this.gbSuche.Controls.Add(this.tbSuchbegriff);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Controls.Add(this.tbSearchResult);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(896, 112);
			this.gbSuche.TabIndex = 1;
			this.gbSuche.TabStop = true;
			this.gbSuche.Text = "Suche:";
			// 
			// cbPrivateAnzeigen
			// 
			this.cbPrivateAnzeigen.Checked = true;
			this.cbPrivateAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbPrivateAnzeigen.Location = new System.Drawing.Point(416, 56);
			this.cbPrivateAnzeigen.Name = "cbPrivateAnzeigen";
			this.cbPrivateAnzeigen.Size = new System.Drawing.Size(168, 24);
			this.cbPrivateAnzeigen.TabIndex = 6;
			this.cbPrivateAnzeigen.Text = "Auch private anzeigen";
			this.cbPrivateAnzeigen.CheckedChanged += new System.EventHandler(this.cbPrivateAnzeigen_CheckedChanged);
			// 
			// cbÖffentlicheAnzeigen
			// 
			this.cbÖffentlicheAnzeigen.Checked = true;
			this.cbÖffentlicheAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbÖffentlicheAnzeigen.Location = new System.Drawing.Point(416, 24);
			this.cbÖffentlicheAnzeigen.Name = "cbÖffentlicheAnzeigen";
			this.cbÖffentlicheAnzeigen.Size = new System.Drawing.Size(168, 24);
			this.cbÖffentlicheAnzeigen.TabIndex = 5;
			this.cbÖffentlicheAnzeigen.Text = "Auch öffentliche anzeigen";
			this.cbÖffentlicheAnzeigen.CheckedChanged += new System.EventHandler(this.cbÖffentlicheAnzeigen_CheckedChanged);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(264, 56);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(112, 23);
			this.buErweitern.TabIndex = 4;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// cbMKontakte
			// 
			this.cbMKontakte.Checked = true;
			this.cbMKontakte.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbMKontakte.Location = new System.Drawing.Point(80, 56);
			this.cbMKontakte.Name = "cbMKontakte";
			this.cbMKontakte.Size = new System.Drawing.Size(136, 21);
			this.cbMKontakte.TabIndex = 3;
			this.cbMKontakte.Text = "Nur meine Adressen";
			this.cbMKontakte.CheckedChanged += new System.EventHandler(this.cbMKontakte_CheckedChanged);
			// 
			// cobAuswahl
			// 
			this.cobAuswahl.BackColor = System.Drawing.SystemColors.Window;
			this.cobAuswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAuswahl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobAuswahl.Location = new System.Drawing.Point(264, 24);
			this.cobAuswahl.Name = "cobAuswahl";
			this.cobAuswahl.Size = new System.Drawing.Size(112, 23);
			this.cobAuswahl.TabIndex = 2;
			// 
			// tbSuchbegriff
			// 
			this.tbSuchbegriff.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchbegriff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchbegriff.Location = new System.Drawing.Point(80, 25);
			this.tbSuchbegriff.Name = "tbSuchbegriff";
			this.tbSuchbegriff.Size = new System.Drawing.Size(176, 21);
			this.tbSuchbegriff.TabIndex = 1;
			this.tbSuchbegriff.Text = "";
			this.tbSuchbegriff.TextChanged += new System.EventHandler(this.tbSuchbegriff_TextChanged);
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 25);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(72, 21);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriff";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbSearchResult.Location = new System.Drawing.Point(8, 88);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(360, 16);
			this.tbSearchResult.TabIndex = 3;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvBenutzer);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 112);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(896, 416);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			// 
			// lvBenutzer
			// 
			this.lvBenutzer.AllowColumnReorder = true;
			this.lvBenutzer.BackColor = System.Drawing.SystemColors.Window;
			this.lvBenutzer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.chNr,
																						 this.chName,
																						 this.chVorname,
																						 this.chFirma,
																						 this.chAdresse,
																						 this.chOrt,
																						 this.chBundesland,
																						 this.chTelefon,
																						 this.chMobil});
			this.lvBenutzer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvBenutzer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvBenutzer.FullRowSelect = true;
			this.lvBenutzer.GridLines = true;
			this.lvBenutzer.HideSelection = false;
			this.lvBenutzer.Location = new System.Drawing.Point(3, 17);
			this.lvBenutzer.Name = "lvBenutzer";
			this.lvBenutzer.Protected = false;
			this.lvBenutzer.Size = new System.Drawing.Size(890, 396);
			this.lvBenutzer.TabIndex = 5;
			this.lvBenutzer.View = System.Windows.Forms.View.Details;
			this.lvBenutzer.TabStop = false;
			// 
			// chNr
			// 
			this.chNr.Text = "Nr.";
			this.chNr.Width = 30;
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 100;
			// 
			// chVorname
			// 
			this.chVorname.Text = "Vorname";
			this.chVorname.Width = 100;
			// 
			// chFirma
			// 
			this.chFirma.Text = "Firma";
			this.chFirma.Width = 120;
			// 
			// chAdresse
			// 
			this.chAdresse.Text = "Anschrift";
			this.chAdresse.Width = 150;
			// 
			// chOrt
			// 
			this.chOrt.Text = "Ort";
			this.chOrt.Width = 80;
			// 
			// chBundesland
			// 
			this.chBundesland.Text = "Bundesland";
			this.chBundesland.Width = 100;
			// 
			// chTelefon
			// 
			this.chTelefon.Text = "Telefon";
			this.chTelefon.Width = 100;
			// 
			// chMobil
			// 
			this.chMobil.Text = "Mobil";
			this.chMobil.Width = 100;
			// 
			// KontaktadressenSuchPanel
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbSuche);
			this.Name = "KontaktadressenSuchPanel";
			this.Size = new System.Drawing.Size(896, 528);
			this.gbSuche.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Funktion für das ändern des cbMKontakte-CheckedChanged .
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cbMKontakte_CheckedChanged(object sender, System.EventArgs e)
		{
			// Each of the three check boxes reruns the search so the ownership/privacy filter
			// takes effect at once.
			SucheBeginnen();
		}

		/// <summary>
		/// Funktion für das ändern des cbÖffentlicheAnzeigen-CheckedChanged .
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cbÖffentlicheAnzeigen_CheckedChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		/// <summary>
		/// Funktion für das ändern des cbPrivateAnzeigen-CheckedChanged .
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cbPrivateAnzeigen_CheckedChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}
	}
}
