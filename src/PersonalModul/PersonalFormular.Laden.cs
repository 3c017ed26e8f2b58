/*
 * Runs the personnel and applicant form: it sets up the form, loads the selected record into its
 * tabs, and handles hiring an applicant or letting a person go. The main constructor wires the
 * controls and event handlers and sets which tabs each role may see. It ends by starting the
 * search panel's search. Picking a list entry creates a Personal into the shared mitarbeiter
 * field, and MaskenLaden then fills only the tab in view. When no record is selected, mitarbeiter
 * is null and the mask is empty. Hiring an applicant and letting a person go both work on that
 * record and need edit mode before they change or delete it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Betriebskalender;
using Fenvito.Globalization;
using FiBuModul;
using FormularModul;
using CallaTia;
using WindowsControlLibrary.Interface;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;


namespace PersonalModul
{
	public partial class PersonalFormular : FenvitoBaseForm
	{
        /// <summary>
        /// Word used as {0} in the confirmation messages; OnInitBewerber changes it to "Bewerber",
        /// so the same prompts serve applicants.
        /// </summary>
        private string MitarbeiterText = "Mitarbeiter";

        /// <summary>
        /// Keeps the two cost fields in step: a per-minute cost of 0.50 becomes an hourly wage of
        /// 30.00. The field validated last sets the other one.
        /// </summary>
        private void tbLohnkosten_min_Validated(object sender, EventArgs e)
        {
            tbStundenlohn.Value = tbLohnkosten_min.Value * 60;
        }

        /// <summary>
        /// Reverse of the per-minute handler: an hourly wage of 30.00 becomes 0.50 per minute.
        /// </summary>
        private void tbStundenlohn_Validated(object sender, EventArgs e)
        {
            tbLohnkosten_min.Value = tbStundenlohn.Value / 60;
        }



		/// <summary>
		/// With a logged-in user (User.Current not null) this constructor throws, so running code
		/// must use one of the constructors that take a User.
		/// </summary>
		public PersonalFormular()
            : base(default(LizenzTyp), "00")
		{
			//
			// Erforderlich für die Unterstützung des Windows Form-Designers
			//
			InitializeComponent();
            if (User.Current != null)
            {
                throw new NotSupportedException();
            }
		}

        /// <summary>
        /// Opens the form not in search mode and with an empty search text.
        /// </summary>
        public PersonalFormular(User user, LizenzTyp lizenz, string rolle)
            : this(user, false, "", lizenz, rolle)
        {            
        }

        /// <summary>
        /// Fills in LizenzTyp.Flex and role "31", the role code the main constructor checks for
        /// permissions.
        /// </summary>
        public PersonalFormular(User user, bool suche, string searchstring)
            : this(user, suche, searchstring, LizenzTyp.Flex, "31")
        {
        }

        public PersonalFormular(User user)
            : this(user, false, "", LizenzTyp.Flex, "31")
        {
        }
		
        /// <summary>
        /// The order matters: dbConn is set from user before the SetContent calls use it. All
        /// handlers are wired before the search at the end can select an entry.
        /// </summary>
        public PersonalFormular(User user, bool suche, string searchstring, LizenzTyp lizenz, string Rolle)
            : base(user, lizenz, Rolle)
		{
			//
			// Erforderlich für die Unterstützung des Windows Form-Designers
			//
			InitializeComponent();
            FenvitoEinrichtung aktuelleEinrichtung = FenvitoEinrichtung.GetEinrichtung();

            // Builds .NET numeric format strings, e.g. 2 decimals gives "n2". The per-minute cost
            // uses the single-price precision, not the currency precision.
            tbStundenlohn.Format = "n" + aktuelleEinrichtung.WährungsangabenNKS;
            tbLohnkosten_min.Format = "n" + aktuelleEinrichtung.EinzelpreiseNKS_PPS;
            tbVWL_Monat.Format = "n" + aktuelleEinrichtung.WährungsangabenNKS;
            tbVWL_Monat2.Format = "n" + aktuelleEinrichtung.WährungsangabenNKS;
            tbKinderfreibetrag.Format = "n" + aktuelleEinrichtung.WährungsangabenNKS;

			InitFenvitoBaseClass(ucSuchPanel, tcFormular, suche);
			this.ucAnschrift.PopUp.Vorwahl.ModifiedChanged += new EventHandler(this.PopUp_ModifiedChanged);

            // The codes A2 to A7 are the same ones that TabPagesAnzeigeAnpassen maps to the six
            // tabs and that MaskenLaden checks for Read permission.
            base.RolleBeimStartFestlegen(Rolle, "A2", "A3", "A4", "A5", "A6", "A7");

            this.lvAlternativeLohn.NeuItem.Text = Sprachtools.Translate("Hinzufügen");
            lvAlternativeLohn.MultiSelect = true;
            this.lvAusleihe.NeuItem.Text = Sprachtools.Translate("Neu");
            this.lvQualifikation.NeuItem.Text = Sprachtools.Translate("Neu");
            this.lvAngehörige.NeuItem.Text = Sprachtools.Translate("Neu");
            this.linkEmail.TextBox = this.tbEmail;
            this.linkEmailPriv.TextBox = this.tbPrivEmail;
            this.linkWeb.TextBox = this.tbWeb;
            this.dbConn = user.Datenbankverbindung;
            this.user = user;
			this.ucSuchPanel.tbSuchText.Text = searchstring;
			this.suche = suche;
			this.ucSuchPanel.User = user;
			this.ucBankverbindungen.user = user;
			this.ucAnschrift.User = user;
            this.ucBereich.User = user;

			// Registers the four landline and fax area-code combos with the address popup; changes
			// to its area code reach PopUp_ModifiedChanged.
			this.ucAnschrift.PopUp.AddVorwahlField(this.cobVorw);
			this.ucAnschrift.PopUp.AddVorwahlField(this.cobPrivVorw);
			this.ucAnschrift.PopUp.AddVorwahlField(this.cobFaxVorw);
			this.ucAnschrift.PopUp.AddVorwahlField(this.cobPrivFaxVorw);

            ucKstPicker.TextBoxVisible = true;
            ucKtrPicker.TextBoxVisible = true;
            ucKstPicker.User = user;
            ucKtrPicker.User = user;
            ucKstPicker.Typ = KstKtrTyp.Kostenstelle;
            ucKtrPicker.Typ = KstKtrTyp.Kostenträger;
                      

            // Created hidden at toolbar position 3; only OnInitBewerber shows it and its menu
            // entry.
            buVerschieben = new ToolBarButton("Übernehmen");
            buVerschieben.ToolTipText = Sprachtools.Translate("Übernimmt den markierten Bewerber in den Personalstamm - F12");
            this.toolBar.Buttons.Insert(3, buVerschieben);
            buVerschieben.Visible = false;

            miVerschieben = new MenuItem(Sprachtools.Translate("Übernehmen"), new EventHandler(this.Bewerber_Einstellen));
            miVerschieben.Visible = false;

            // The contact control is loaded by type name from the WaWi library and put in place of
            // the placeholder. It is then used through IKontaktControl, so the loaded type must
            // derive from FenvitoUserControl and implement that interface, or the casts throw.
            this.objKontakte = WindowsControlLibrary.Interface.ObjectSupport.ObjectLoader(Dlls.WaWi, "MarketingModul.ucKontaktControl");
            this.ucKontakte = (FenvitoUserControl)(this.objKontakte);
            WindowsControlLibrary.Interface.ObjectSupport.SwapControls(this.ucKontakteDummy, this.ucKontakte);
            this.kontakte = (IKontaktControl)(this.ucKontakte);

            //eigenen Kontakte
            this.kontakte.TeilnehmerTyp = WindowsControlLibrary.TeilnehmerTyp.PersonalBewerber;

            // Same load-and-swap as the contacts control, here for appointments through
            // ITermineControl.
            this.ucTermine = (FenvitoUserControl)WindowsControlLibrary.Interface.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interface.Dlls.WaWi, "PIMModul.TermineControl");
            WindowsControlLibrary.Interface.ObjectSupport.SwapControls(this.ucTermineDummy, this.ucTermine);
            this.termine = (ITermineControl)(this.ucTermine);

            this.termine.TeilnehmerTyp = WindowsControlLibrary.TeilnehmerTyp.PersonalBewerber;

			// Each combo gets its list through SetContent on dbConn. The business and private
			// handset and pager combos use the same arguments, so both offer the same entries.
			this.cobAnrede.SetContent("Anrede",dbConn,"Anrede","AnredeID","aAnrede");
			this.cobTitel.SetContent("Titel",dbConn,"Titel","TitelID","aTitel");
			this.cobFamilienstand.SetContent("Familienstand",dbConn,"Familienstand","FamID","aFamilienstand");
            this.cobAustrittsGrund.SetContent("Austrittsgrund", dbConn, "austrittsgrund", "AusGrundID", "aAustrittsGrund");
			this.cobFunktion.SetContent("Funktionen",dbConn,"Funktion","FunkID","aFunktion");
			this.cobPersonenGruppe.SetContent("Personengruppen",dbConn,"Personengruppe","PersGrupID","aPersGrup");
			this.cobHandyVorw.SetContent("Handyvorwahlen",dbConn,"Handy","HandyID","aVorwahl");
            this.cobPrivHandyVorw.SetContent("Handyvorwahlen", dbConn, "Handy", "HandyID", "aVorwahl");
            this.cobPagerVorw.SetContent("Pagervorwahlen",dbConn,"Pager","PagerID","aVorwahl");
            this.cobPrivPagerVorw.SetContent("Pagervorwahlen", dbConn, "Pager", "PagerID", "aVorwahl");
			this.cobKrankenkasse.SetContent("Krankenkassen",dbConn,"Krankenkasse","KrankenkasseID","aKrankenkasse");
			this.cobSteuerklasse.SetContent("Steuerklassen",dbConn,"steuerklasse","SteuerklasseID","aSteuerklasse");
			this.cobGehaltsgruppe.SetContent("Gehaltsgruppen",dbConn,"gehaltsgruppe","GehaltsgruppeID","aGehaltsgruppe");
            this.cobLohngruppe.SetContent("Lohngruppen", dbConn, "lohngruppe", "LohngruppeID", "aLohngruppe");

            // Setting -1 before 0 makes the move to 0 a real change, so a SelectedIndexChanged
            // handler runs even if the index was already 0. Index 0 ("Lohngruppe") matches the
            // visible Lohngruppe combo.
            this.cobLohnGehalt.Items.Clear();
            this.cobLohnGehalt.Items.Add("Lohngruppe");
            this.cobLohnGehalt.Items.Add("Gehaltsgruppe");
            this.cobLohnGehalt.SelectedIndex = -1;
            this.cobLohnGehalt.SelectedIndex = 0;
            this.cobGehaltsgruppe.Visible = false;
            this.cobLohngruppe.Visible = true;
			
			this.ucSuchPanel.PersonalListView.SelectedIndexChanged+=new EventHandler(this.PersonalListView_SelectedIndexChanged);

            this.ucSuchPanel.PersonalListView.ItemActivate += new EventHandler(this.PersonalListView_ItemActivate);
            this.lvAngehörige.SelectedIndexChanged += new EventHandler(this.AngehörigeListView_SelectedIndexChanged);
            this.lvQualifikation.SelectedIndexChanged += new EventHandler(this.QualifikationListView_SelectedIndexChanged);
            this.lvAusleihe.SelectedIndexChanged += new EventHandler(this.AusleiheListView_SelectedIndexChanged);
            this.lvSchichtModell.SelectedIndexChanged += new EventHandler(this.lvSchichtModell_SelectedIndexChanged);

            
            // Change handlers go on the whole tab control first and are then removed from the two
            // loaded controls. In the reverse order they would stay on those controls.
            this.ChangedHandlerInstallieren(this.tcFormular);
            this.ChangedHandlerDeinstallieren(this.ucTermine);
            this.ChangedHandlerDeinstallieren(this.ucKontakte);

            this.LostFocusHandlerInstallieren(this.AngehörigeGroupBox, new EventHandler(this.AngehörigeGroupBox_LostFocus));
            this.LostFocusHandlerInstallieren(this.QualiGroupBox, new EventHandler(this.QualiGroupBox_LostFocus));
            this.LostFocusHandlerInstallieren(this.AusleiheGroupBox, new EventHandler(this.AusleiheGroupBox_LostFocus));
            this.LostFocusHandlerInstallieren(this.AlternativeLohnGroupBox, new EventHandler(this.AlternativeLohnGroupBox_LostFocus));
            this.LostFocusHandlerInstallieren(this.PlanungGroupBox, new EventHandler(this.PlanungGroupBox_LostFocus));

            this.GotFocusHandlerInstallieren(this.QualiGroupBox, new EventHandler(this.QualiGroupBox_GotFocus));
            this.GotFocusHandlerInstallieren(this.AusleiheGroupBox, new EventHandler(this.AusleiheGroupBox_GotFocus));
            this.GotFocusHandlerInstallieren(this.AngehörigeGroupBox, new EventHandler(this.AngehörigeGroupBox_GotFocus));
            this.GotFocusHandlerInstallieren(this.AlternativeLohnGroupBox, new EventHandler(this.AlternativeLohnGroupBox_GotFocus));
            this.GotFocusHandlerInstallieren(this.PlanungGroupBox, new EventHandler(this.PlanungGroupBox_GotFocus));
            this.GotFocusHandlerInstallieren(this.ucSuchPanel, new EventHandler(this.SuchPanel_GotFocus));
            this.ucSuchPanel.cbNurAusgeschiedeneAnzeigen.CheckedChanged += new EventHandler(this.NurAusgeschiedeneCheckedChanged);

            this.ucBereich.AuswahlGeändert += new EventHandler(ucBereich_AuswahlGeändert);
           
            this.tabPagePersonal.Enter += new EventHandler(tabPagePersonal_Enter);
            this.tabPageZeiterfassung.Enter += new EventHandler(tabPageZeiterfassung_Enter);
            this.tabPageKontakte.Enter += new EventHandler(tabPageKontakte_Enter);
            this.tabPageFakturadaten.Enter += new EventHandler(tabPageFakturadaten_Enter);
            this.tabPageVertrauliches.Enter += new EventHandler(tabPageVertrauliches_Enter);
            this.tabPageDokumente.Enter += new EventHandler(tabPageDokumente_Enter);

            // Starts with no record: editing is left, documents are protected, mitarbeiter is null
            // and the buttons are updated to match.
            this.KeinMitarbeiterAusgewählt();

            DocPfad docPfad = new DocPfad(user);
            this.docControl1.Initialize("personaldokumente", 1, docPfad.Personal);

            // Applies only in search mode: with role 31 at NoAccess, the extend buttons and the
            // tab control are turned off and the list columns hidden.
            if (suche && Benutzerverwaltung.User.Current.RolePermission("31", RoleAccess.NoAccess))
            {
                this.buErweitern.Enabled = false;
                this.ucSuchPanel.buErweitern.Enabled = false;
                this.SetTabControlAnzeigen(false);
                this.ucSuchPanel.SpaltenAusblenden();
            }

            // Checked whatever suche is. When true it turns the extend buttons and columns back
            // on, but not the tab control that the first check hid.
            if (Benutzerverwaltung.User.Current.RolePermission("31", RoleAccess.Read))
            {
                this.buErweitern.Enabled = true;
                this.ucSuchPanel.buErweitern.Enabled = true;
                this.ucSuchPanel.SpaltenEinblenden();
            }
             
            
            // Pairs the codes A2 to A7 with the six tab pages in the same order.
            base.TabPagesAnzeigeAnpassen(tcFormular, "A2", "A3", "A4", "A5", "A6", "A7", tabPagePersonal, tabPageZeiterfassung,  tabPageKontakte, tabPageFakturadaten, tabPageVertrauliches, tabPageDokumente);
            
            // Runs last, after the list view's SelectedIndexChanged handler is wired, so a result
            // selected by the search loads its record.
            this.ucSuchPanel.SpaltenOhneRechtAusblenden();
			this.ucSuchPanel.Suche = suche;
			this.ucSuchPanel.SuchfeldFokussieren();
			this.ucSuchPanel.SucheBeginnen();

		}

		/// <summary>
		/// Null while no record is selected.
		/// </summary>
		public Personal Mitarbeiter
		{
			get
			{
				return this.mitarbeiter;
			}
		}

		/// <summary>
		/// Gives the base form the same object as Mitarbeiter, so both always refer to one record.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return this.mitarbeiter;
			}
		}

		/// <summary>
		/// Turns the form into the applicant form. Tabs are removed by role (E1 Vertrauliches, E3
		/// Zeiterfassung, E4 Kontakte, E5 Dokumente), and Fakturadaten is removed in every case.
		/// The Übernehmen button and menu entry are shown, the time-account box is hidden and the
		/// search is limited to applicants.
		/// </summary>
		protected void OnInitBewerber()
		{
           
            if (!user.IsInRole("E1"))
            {
                this.tcFormular.TabPages.Remove(tabPageVertrauliches);
            }
            if (!user.IsInRole("E3"))
            {
                this.tcFormular.TabPages.Remove(tabPageZeiterfassung);
            }
            if (!user.IsInRole("E4"))
            {
                this.tcFormular.TabPages.Remove(tabPageKontakte);
            }
            if (!user.IsInRole("E5"))
            {
                this.tcFormular.TabPages.Remove(tabPageDokumente);
            }
            
            this.bewerberFormular = true;
			this.tabPagePersonal.Text  =Sprachtools.Translate("Bewerber");
			this.MitarbeiterText = "Bewerber";

			this.tcFormular.TabPages.Remove(tabPageFakturadaten);
			this.cbPPS.Visible = false;

			// The button's image is the third image of imageList1, added to the base image list.
			this.buVerschieben.ImageIndex=base.AddImageToImageList(this.imageList1.Images[2]);
			this.buVerschieben.Visible = true;
			this.miVerschieben.Visible = true;

			this.laNummer.Text=Sprachtools.Translate("Bewerber-Nr.");

			this.gbZeitkonto.Visible=false;
			
			//Im Fall Bewerber auch die Tabseite PErsonal öffnen, weil dort die Pers.-Nr steht.
			this.tcFormular.SelectedTab = this.tabPagePersonal;

			this.ucSuchPanel.NurBewerber = true;
		}

		/// <summary>
		/// Hires the selected applicant. It does nothing without a record or when Speicherabfrage
		/// returns false. After the form leaves editing, the record is put in edit mode and the
		/// user must confirm; the dialog defaults to No. On Yes the Bewerber flag is cleared and
		/// saved, and the entry leaves the applicant list. Errors are reported through
		/// FenvitoEvents.Notification, not thrown on.
		/// </summary>
		public void Verschieben()
		{
			if (this.mitarbeiter == null) return;

			if (!Speicherabfrage()) return;
            
			BearbeitenVerlassen(true);

			try
			{
				this.mitarbeiter.QueryEditmode();
				if(MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diesen Bewerber einstellen wollen?"),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.Yes)
				{
					this.mitarbeiter.Bewerber = false;
					this.mitarbeiter.Save();
					this.mitarbeiter.LeaveEditmode();
					ucSuchPanel.PersonalListView.DeleteItem(this.Mitarbeiter.ID);

				}
			}
			catch (Exception e)
			{
				FenvitoEvents.Notification(e);
			}
		}

		/// <summary>
		/// Only the Übernehmen button is handled here; every other button goes to the base form.
		/// </summary>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if(e.Button==this.buVerschieben)
			{
				this.Verschieben();
			}
			else
			{
				base.OnToolbarButtonClick (e);
			}
		}

		/// <summary>
		/// F12 calls Verschieben in every mode. Returning true marks the key as handled, so the
		/// base form does not see it.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Bei F12 Mitarbeiter verschieben
			if(keyData==Keys.F12)
			{
				this.Verschieben();
				return true;
			}

			return base.ProcessCmdKey (ref msg, keyData);			
		}		

		/// <summary>
		/// Ladet die Daten in die Maske.
		/// Beim Initialisieren ist Mitarbeiter == null deswegen 
		/// die Abfrage, ob ein Satz geladen ist.
		/// Gewünscht wird ein leeres Formulat, wenn kein Personalsatz gefunden wird.
		/// </summary>
		protected override void MaskenLaden()
		{
			// No record: the mask is emptied and both e-mail links lose their record.
			if(this.mitarbeiter == null)
			{
				LeereMaskeLaden(this.tcFormular);
                this.linkEmailPriv.Datensatz = null;
                this.linkEmail.Datensatz = null;

				return;
			}
            // Edit mode is switched off while the tabs load and then restored to its earlier
            // value.
            bool editmodus = this.editiermodus;
            this.editiermodus = false;

            #region Tabpage-Laden
            // Only the selected tab is loaded, and only if its flag shows it is not loaded yet and
            // the user has Read on its code. For example, with Kontakte in view, tabKontakteLoaded
            // false and A4 readable, InitTabKontakte runs. MitarbeiterAusgewählt resets the flags,
            // so each new record loads its tab again.
            if (this.tcFormular.SelectedTab == this.tabPageZeiterfassung && !tabZeiterfassungLoaded && Benutzerverwaltung.User.Current.RolePermission("A3", RoleAccess.Read))
            {
                InitTabZeiterfassung();
            }

            if (this.tcFormular.SelectedTab == this.tabPageFakturadaten && !tabFakturadatenLoaded && Benutzerverwaltung.User.Current.RolePermission("A5", RoleAccess.Read))
            {
                InitTabFakturadaten();
            }
            if (this.tcFormular.SelectedTab == this.tabPageKontakte && !tabKontakteLoaded && Benutzerverwaltung.User.Current.RolePermission("A4", RoleAccess.Read))
            {
                InitTabKontakte();
            }
            if (this.tcFormular.SelectedTab == this.tabPageVertrauliches && !tabVertraulichesLoaded && Benutzerverwaltung.User.Current.RolePermission("A6", RoleAccess.Read))
            {
                InitTabVertrauliches();
            }


            if (this.tcFormular.SelectedTab == this.tabPagePersonal && !tabPersonalLoaded && Benutzerverwaltung.User.Current.RolePermission("A2", RoleAccess.Read))
            {
                InitTabPersonal();
            }

            if (this.tcFormular.SelectedTab == this.tabPageDokumente && !tabDokumenteLoaded && Benutzerverwaltung.User.Current.RolePermission("A7", RoleAccess.Read))
            {
                InitTabDokumente();
            }
            #endregion

            this.editiermodus = editmodus;
		}

        

         
		/// <summary>
		/// Rebuilds the list of alternative rates from the record's table, one item per row.
		/// </summary>
		private void MaskeLadenAlternativeLohnsätze()
		{
            lvAlternativeLohn.Empty();
			ListViewItem item;
            foreach (FenvitoDataRow row in mitarbeiter.AlternativeLohnkostenTabelle)
			{
                // The string array is as long as the column count, so each column's Index can be
                // used to reach a subitem.
                item = new ListViewItem(new string[lvAlternativeLohn.Columns.Count]); 
                          
                AlternativeLohnkosten alternativeLohnkosten = new AlternativeLohnkosten();

				item.SubItems[chKostensatz.Index].Text = row.GetDecimal("fpLohnkosten").ToString("n" + FenvitoEinrichtung.GetEinrichtung().WährungsangabenNKS);
				item.SubItems[chFaktor.Index].Text = row.GetDecimal("fpVKFaktor").ToString();
				item.SubItems[chVerrechnung.Index].Text = row.GetDecimal("fpVKPreis").ToString("n" + FenvitoEinrichtung.GetEinrichtung().WährungsangabenNKS);
                item.SubItems[chALBemerkung.Index].Text = row.GetString("aBezeichnung").ToString();

                // etyp 0 is shown as Mehrarbeit and 1 as Unterauslastung; any other value leaves
                // the column empty.
                if (row.GetInt32("etyp") == 0)
                { item.SubItems[chArt.Index].Text = Sprachtools.Translate("Mehrarbeit"); }
                else if (row.GetInt32("etyp") == 1)
                { item.SubItems[chArt.Index].Text = Sprachtools.Translate("Unterauslastung"); }

				// The row is kept in Tag so later code can get it back from the selected item.
				item.Tag=row;
				lvAlternativeLohn.Items.Add(item);
			}
            
		}

        /// <summary>
        /// Fills the shift-type combo for a shift model on a date. The query runs before the
        /// checks. With no shift model number the current shift model is cleared. With no rows the
        /// "no structure" label is shown. Otherwise each row becomes a Betriebskalendar shown by
        /// Bezeichnung, and the first one is selected.
        /// </summary>
        private void cobSchichtArtAusfuellung(int schichtModellID, DateTime datum)
        {
            FenvitoDataTable listeSchichten = mitarbeiter.CobSchichtArtLaden(schichtModellID, datum);
            cobSchichtArt.Items.Clear();

            if (ucSM.SchichtmodellNummer == "")
            {
                cobSchichtArt.Text = Sprachtools.Translate("");
                mitarbeiter.AktSchichtModell = null;
                return;
            }

            if (listeSchichten.RowCount == 0)
            {                
                this.laKeinAufbau.Visible = true;
                cobSchichtArt.Text = Sprachtools.Translate("");
                return;
            }

            foreach (FenvitoDataRow row in listeSchichten)
            {
                Betriebskalender.Betriebskalender.Betriebskalendar objektBetrieb = new Betriebskalender.Betriebskalender.Betriebskalendar(true);

                objektBetrieb.BetriebskalenderID = row.GetInt32("BetriebskalendarID");
                objektBetrieb.Bezeichnung = row.GetString("aBezeichnung");

                cobSchichtArt.Items.Add(objektBetrieb);
                cobSchichtArt.DisplayMember = "Bezeichnung";
            }

            cobSchichtArt.SelectedIndex = 0;
        }


		#region Gui Events
		/// <summary>
		/// Editing is left and the mask emptied (as KeinMitarbeiterAusgewählt empties it; the tabs
		/// set a date only where the record has one) before the record is replaced, then the tab
		/// flags are reset so the new record's tabs load again. Edit mode is requested right away
		/// only when pageflag is set.
		/// </summary>
		private void MitarbeiterAusgewählt(int PersID)
		{
			try
			{
				BearbeitenVerlassen(true);
				if (!this.pageflag) LeereMaskeLaden(this);

				this.mitarbeiter = new Personal(PersID);

                ResetTabPageFlags();
				MaskenLaden();
				if (this.pageflag)
				{
					this.mitarbeiter.QueryEditmode();
				}
			}
			catch (ApplicationException rethrow)
			{
                // Only ApplicationException is reported here; other exceptions go to the caller.
                FenvitoEvents.Notification(rethrow, Sprachtools.Translate("Fehler beim Laden"));
			}
		}

		/// <summary>
		/// mitarbeiter is set to null before UpdateButtons, so the buttons show the state with no
		/// record.
		/// </summary>
		private void KeinMitarbeiterAusgewählt()
		{
			BearbeitenVerlassen(true);
            this.docControl1.Protected = true;
			if (!this.pageflag) LeereMaskeLaden(this);
			this.mitarbeiter=null;
			this.UpdateButtons();
		}

		/// <summary>
		/// Asks about each person in the list of those who have left. Each Yes makes that person
		/// the current record and runs the release prompts. An exception ends the loop, so the rest
		/// are not asked.
		/// </summary>
		private void AusgeschiedeneMitarbeiter()
		{
			try
			{
				foreach (Personal CurrMitarbeiter in Personal.AusgeschiedenenListe(dbConn, user))
				{
					if(MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass folgender {0} ausscheidet: {1}?", this.MitarbeiterText, CurrMitarbeiter.VollName),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.Yes)
					{
						this.mitarbeiter= CurrMitarbeiter;
						// Resetting the flags clears tabVertraulichesLoaded, so MitarbeiterLöschen
						// takes this person's stored exit date, not the field filled for another
						// record.
						this.ResetTabPageFlags();
						this.MitarbeiterLöschen();
						// A person declined at a later warning leaves his lock and the form.
						this.BearbeitenVerlassen(true);
						this.mitarbeiter=null;
					}
				}

			}
			catch (Exception e)
			{
				FenvitoEvents.Notification(e);
			}
		}

		/// <summary>
		/// Releases the current person after a set of warnings, each defaulting to No; any No
		/// returns at once. The status is read once, so at most one of the holiday, sick and
		/// absence warnings appears. Then come warnings for remaining holiday, holiday advance and
		/// open loans, and a final confirmation.
		/// </summary>
		private void MitarbeiterLöschen()
		{
			try
			{
				this.mitarbeiter.QueryEditmode();

				//Wenn der Mitarbeiter im Urlaub ist, muss davor gewarnt werden
				PersonalStatus akt = Personal.GetStatus(this.mitarbeiter.PersID);
				if (akt==PersonalStatus.Urlaub)
				{
					if(MessageBox.Show(Sprachtools.Translate("Der {0} ist zur Zeit im Urlaub.\nWollen Sie wirklich entlassen?", MitarbeiterText),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.No)
					{
						return;
					}
				}

			    //Wenn der Mitarbeiter krank ist, muss davor gewarnt werden
			    if (akt==PersonalStatus.Krank)
			    {
			        if(MessageBox.Show(Sprachtools.Translate("Der {0} ist zur Zeit krank.\nWollen Sie wirklich entlassen?", MitarbeiterText),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.No)
			        {
			            return;
			        }
			    }

                //Wenn dem Mitarbeiter eine Fehlzeit eingetragen ist, muss davor gewarnt werden
                if (akt == PersonalStatus.Fehlzeit)
                {
                    if (MessageBox.Show(Sprachtools.Translate("Dem {0} ist zur Zeit eine Fehlzeit eingetragen.\nWollen Sie wirklich entlassen?", MitarbeiterText), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        return;
                    }
                }


				// Resttage over 0, e.g. 3.5, appears in the warning as "3.5 Urlaubstage".
				// Genommen[2] is the advance value whose warning follows.
				Urlaubsliste ul = new Urlaubsliste(this.mitarbeiter,false);
				decimal resttage = ul.Resttage;
				decimal vorschuss = ul.Genommen[2];

                if (resttage>0)
				{
					if(MessageBox.Show(Sprachtools.Translate("Der {0} hat noch {1} Urlaubstage zur Verfügung.\nWollen Sie wirklich entlassen?", MitarbeiterText, resttage),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.No)
					{
						return;
					}
				}

				if (vorschuss>0)
				{
					if(MessageBox.Show(Sprachtools.Translate("Dem {0} wurden bereits {1} Tage Urlaubsvorschuss gewährt.\nWollen Sie wirklich entlassen?", MitarbeiterText, vorschuss),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.No)
					{
						return;
					}
				}

				// Any loan with a remaining quantity above 0 brings up the open-loans warning.
				IList dr=this.mitarbeiter.dbConn.getSingleColumn("select AusleiheID from Ausleihe where PersID="+this.mitarbeiter.PersID+" and fpRestmenge>0");

				if(dr.Count!=0)
				{
					if(MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass sie diesen {0} entlassen wollen?\nEs sind noch Ausleihen offen.", MitarbeiterText),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.No)
					{
						return;
					}
				}
                if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass sie diesen {0} entlassen wollen?", MitarbeiterText), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					try
					{
						// Setting the exit date, deleting and removing the list entry happen
						// inside one transaction on User.Current's connection. Any exception rolls
						// it back and is thrown again, so the outer handler reports only
						// ApplicationException.
						Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                        // The exit date is the field's (as typed in edit mode) where its tab shows
                        // this record, else the stored one; without either, the database server's
                        // current date is set before Delete.
                        if ((this.tabVertraulichesLoaded ? this.dateAustritt.FenvitoValue : this.mitarbeiter.AustrittsDatum) == null)
                        {
                            this.mitarbeiter.AustrittsDatum = new FenvitoDate(dbConn.GetDate());
                        }
                        else if (this.tabVertraulichesLoaded)
                            this.mitarbeiter.AustrittsDatum = this.dateAustritt.FenvitoValue;
						// The ID is saved before mitarbeiter is set to null, so the list entry can
						// still be removed afterwards.
						int idGeloescht = this.mitarbeiter.ID;
						this.BearbeitenVerlassen(true);
						this.mitarbeiter.Delete();
						this.mitarbeiter=null;
						this.ucSuchPanel.PersonalListView.DeleteItem(idGeloescht);
						Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
					}
					catch 
					{
						Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
						throw;
					}
				}

			}
			catch(ApplicationException e)
			{
                FenvitoEvents.Notification(e, Sprachtools.Translate("Löschen"));
			}
		}

        #endregion

	}
}
