/*
 * Sets up the capacity planning form once, after the designer layout has been built. It labels the
 * currency columns and checks the licences, then picks either full editing or a reduced terminal
 * mode. It adds toolbar buttons and context menus, works out the first date window and copies the
 * saved user settings into the check boxes. Finally it loads either the machine assignment list or
 * the whole plan. isLoading stays true while controls are filled and is cleared just before
 * UpdateButtons. editiermodus is read only after the call to Editiermodus and decides which
 * settings, menus, buttons and tabs remain.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using WindowsControlLibrary;
using Fenvito;
using Fenvito.Globalization;
using CallaTia;
using BelegeModul;

using Benutzerverwaltung;
using PPS.Planung.Arbeitsgänge;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

#endregion

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	public partial class LeitstandEinzelfertigungFormular : FenvitoBaseForm, IFertigungsauftragGetter
	{
		/// <summary>
		/// Runs the whole setup. Passing nurTerminal as true forces the reduced mode even when the
		/// user has write permission.
		/// </summary>
		private void InitAlles(bool nurTerminal)
		{
			InitializeComponent();
			// In the designer only the layout is built, so no user, database or licence access
			// happens there.
			if (DesignMode) return;

			// Currency code of the current client's currency. It prefixes the hourly-rate column
			// headers and fills four labels; a code EUR gives "EUR/h Soll".
			string wkz = User.Current.Mandant.Währung.WKZ;
			var chSTsollks = this.chSTsollks;
			chSTsollks.Text = wkz + "/h Soll";
			var chSTplanks = this.chSTplanks;
			chSTplanks.Text = wkz + "/h Plan";
			var chSTprogks = this.chSTprogks;
			chSTprogks.Text = wkz + "/h progn.";
			var otherHostcode = this.chSTprogks;
			otherHostcode.Text = wkz + "/h progn.";

			var fenvitoLabel30 = this.fenvitoLabel30;
			fenvitoLabel30.Text = wkz;
			var fenvitoLabel26 = this.fenvitoLabel26;
			fenvitoLabel26.Text = wkz;
			var fenvitoLabel24 = this.fenvitoLabel24;
			fenvitoLabel24.Text = wkz;
			var fenvitoLabel20 = this.fenvitoLabel20;
			fenvitoLabel20.Text = wkz;

			// The customer picker is read-only unless role permission "53" grants Create.
			ucKunde.Protected = !User.Current.RolePermission("53", RoleAccess.Create);
			// Builds numeric format strings from the configured maximum decimal places; with 2
			// price decimals NKSpreis becomes "n2", which later formats the cost fields in edit
			// mode.
			NKSpreis = "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS;
			NKSmenge = "n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenMaxNKS;
			HandBuchTyp = HandBuchTyp.PPS;

			LeitstandEFGlobaleEinstellungen.Reset();
			LeitstandEFNutzereinstellungen.Reset();
			isLoading = true;

			// Throws if either licence count is zero. The exception always names the capacity
			// planning licence, even when only the PPS licence is missing.
			if (Lizenzen.GetLicenseCount(LizenzTyp.PPS_KpzPlanung) == 0 || Lizenzen.GetLicenseCount(LizenzTyp.PPS) == 0) throw new LicenseException(LizenzTyp.PPS_KpzPlanung);
			this.InitFenvitoBaseClass(null, this.tabControl, false);

			// Editing is enabled only outside terminal mode and with Write permission for role
			// "53".
			Editiermodus(!nurTerminal && User.Current.RolePermission("53", RoleAccess.Write));
			InitListViewSort();

			panelZeichenbereich.ParentForm = this;

			ucKunde.TextBoxWidth = 69;
			ucArbeitsgang.TextBoxWidth = 69;
			ucTechnologie.TextBoxWidth = 69;
			uc_Arbeitsgang.TextBoxWidth = 69;
			uc_FA.TextBoxWidth = 69;
			uc_Maschine.TextBoxWidth = 69;
			uc_Technologie.TextBoxWidth = 69;
			uc_Kunde.TextBoxWidth = 69;

			ucAufträge.BelegEditFormMDI = false;
			ucAngebote.BelegEditFormMDI = false;
			uc_Auftrag.BelegEditFormMDI = false;

			buDrucken.Visible = false;
			buVerwerfen.Visible = false;
			buSpeichern.Visible = false;
			buNeu.Visible = false;

			// DropDown auf bei "Laden"
			ContextMenu cmB = new ContextMenu();
			cmB.MenuItems.Add(new MenuItem(Sprachtools.Translate("Stundenansicht"), miStundenansicht_Click));
			cmB.MenuItems.Add(new MenuItem(Sprachtools.Translate("Tagesansicht"), miTagesansicht_Click));
			cmB.MenuItems.Add(new MenuItem(Sprachtools.Translate("Wochenansicht"), miWochenansicht_Click));

			//Context Menu "Bearbeiten" in der Meldungsleiste
			lvLefZuordnungen.ContextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Bearbeiten"), miBearbeiten_Click));
			// This Bearbeiten item is a separate instance kept in a field for the list view menu.
			// It starts disabled, unlike the item just added to lvLefZuordnungen.
			miBearbeiten = new MenuItem(Sprachtools.Translate("Bearbeiten"), miBearbeiten_Click);
			miBearbeiten.Enabled = false;
			miLöschen = new MenuItem(Sprachtools.Translate("Löschen"), miLöschen_Click);
			miLöschen.Enabled = false;
			miAuftragLöschen = new MenuItem(Sprachtools.Translate("Auftrag löschen"), miAuftragLöschen_Click);
			miAuftragLöschen.Visible = false;

			//Context Menu "Bearbeiten" in der Listenansicht
			lvZuordnungen.ContextMenu.MenuItems.Add("-");
			// These items are appended after a separator on the existing context menu of
			// lvZuordnungen.
			lvZuordnungen.ContextMenu.MenuItems.Add(miBearbeiten);
			lvZuordnungen.ContextMenu.MenuItems.Add(miLöschen);
			lvZuordnungen.ContextMenu.MenuItems.Add(miAuftragLöschen);

			// für die Panels bei den Zuordnungen
			regularFont = new Font(lvLefZuordnungen.Font, FontStyle.Regular);
			// boldFont is derived from regularFont, which copies the font of lvLefZuordnungen.
			boldFont = new Font(regularFont, FontStyle.Bold);

			// Laden goes in at index 0 so it is the first button; its drop-down offers the hour,
			// day and week views from cmB.
			buLaden = new ToolBarButton("Laden");
			buLaden.ToolTipText = Sprachtools.Translate("lädt die Ressorucenplanung");
			buLaden.ImageIndex = AddImageToImageList(imageList1.Images[0]);
			buLaden.Style = ToolBarButtonStyle.DropDownButton;
			buLaden.DropDownMenu = cmB;
			this.toolBar.Buttons.Insert(0, buLaden);

			buAuftragEinplanen = new ToolBarButton("FA laden");
			buAuftragEinplanen.ToolTipText = Sprachtools.Translate("plant einen Fertigungsauftrag in den Leitstand ein");
			buAuftragEinplanen.ImageIndex = AddImageToImageList(imageList1.Images[9]);
			// Each further button is inserted at Count - 2, so it lands after the previously
			// inserted one and before the last two buttons. The buttons thus appear in creation
			// order; with 4 buttons present this one goes to index 2 and the next to index 3.
			this.toolBar.Buttons.Insert(toolBar.Buttons.Count - 2, buAuftragEinplanen);

			buAngebotEinplanen = new ToolBarButton("Angebot");
			buAngebotEinplanen.ToolTipText = Sprachtools.Translate("plant ein Angebot in den Leitstand ein");
			buAngebotEinplanen.ImageIndex = AddImageToImageList(imageList1.Images[8]);
			this.toolBar.Buttons.Insert(toolBar.Buttons.Count - 2, buAngebotEinplanen);

			buGrößerZeit = new ToolBarButton("Zeitskala +");
			buGrößerZeit.ToolTipText = Sprachtools.Translate("zoomt in den Anzeigebereich hinein");
			buGrößerZeit.ImageIndex = AddImageToImageList(imageList1.Images[1]);
			this.toolBar.Buttons.Insert(toolBar.Buttons.Count - 2, buGrößerZeit);

			buKleinerZeit = new ToolBarButton("Zeitskala -");
			buKleinerZeit.ToolTipText = Sprachtools.Translate("zoomt aus dem Anzeigebereich heraus");
			buKleinerZeit.ImageIndex = AddImageToImageList(imageList1.Images[2]);
			this.toolBar.Buttons.Insert(toolBar.Buttons.Count - 2, buKleinerZeit);

			buGrößerRes = new ToolBarButton("Res.-Skala");
			buGrößerRes.ToolTipText = Sprachtools.Translate("zeigt die Ressourcen in breiten Balken an");
			buGrößerRes.ImageIndex = AddImageToImageList(imageList1.Images[5]);
			this.toolBar.Buttons.Insert(toolBar.Buttons.Count - 2, buGrößerRes);
			// Only one of the two Res.-Skala buttons is visible: the one that switches to the
			// other bar width.
			if (this.panelZeichenbereich.BreiteBalken) { this.buGrößerRes.Visible = false; }

			buKleinerRes = new ToolBarButton("Res.-Skala");
			buKleinerRes.ToolTipText = Sprachtools.Translate("zeigt die Ressourcen in schmalen Balken an");
			buKleinerRes.ImageIndex = AddImageToImageList(imageList1.Images[6]);
			this.toolBar.Buttons.Insert(toolBar.Buttons.Count - 2, buKleinerRes);
			if (!this.panelZeichenbereich.BreiteBalken) { this.buKleinerRes.Visible = false; }

			buEinstellungen = new ToolBarButton("Einstellungen");
			buEinstellungen.ImageIndex = AddImageToImageList(imageList1.Images[7]);
			this.toolBar.Buttons.Insert(toolBar.Buttons.Count - 2, buEinstellungen);
			// The settings button appears only in edit mode.
			buEinstellungen.Visible = this.editiermodus;

			// tabController
			splitterTop.Offset = -2;
			this.ucAufträge.LefSuchmodus = LEFsuchmodus.Planung;
			this.ucAngebote.LefSuchmodus = LEFsuchmodus.Planung;

			// In reduced mode ID 0 is passed, so the settings stored under ID 0 are used instead
			// of the current user's.
			userSettings = LeitstandEFNutzereinstellungen.GetNutzereinstellungen((editiermodus ? User.Current.ID : 0));

			geladen = false;
			// Month names are added in calendar order, so SelectedIndex = month - 1 below selects
			// the current month in both boxes.
			this.cobMonat.Items.Add(Sprachtools.Translate("Januar"));
			this.cobMonat.Items.Add(Sprachtools.Translate("Februar"));
			this.cobMonat.Items.Add(Sprachtools.Translate("März"));
			this.cobMonat.Items.Add(Sprachtools.Translate("April"));
			this.cobMonat.Items.Add(Sprachtools.Translate("Mai"));
			this.cobMonat.Items.Add(Sprachtools.Translate("Juni"));
			this.cobMonat.Items.Add(Sprachtools.Translate("Juli"));
			this.cobMonat.Items.Add(Sprachtools.Translate("August"));
			this.cobMonat.Items.Add(Sprachtools.Translate("September"));
			this.cobMonat.Items.Add(Sprachtools.Translate("Oktober"));
			this.cobMonat.Items.Add(Sprachtools.Translate("November"));
			this.cobMonat.Items.Add(Sprachtools.Translate("Dezember"));
			this.cobMonat2.Items.Add(Sprachtools.Translate("Januar"));
			this.cobMonat2.Items.Add(Sprachtools.Translate("Februar"));
			this.cobMonat2.Items.Add(Sprachtools.Translate("März"));
			this.cobMonat2.Items.Add(Sprachtools.Translate("April"));
			this.cobMonat2.Items.Add(Sprachtools.Translate("Mai"));
			this.cobMonat2.Items.Add(Sprachtools.Translate("Juni"));
			this.cobMonat2.Items.Add(Sprachtools.Translate("Juli"));
			this.cobMonat2.Items.Add(Sprachtools.Translate("August"));
			this.cobMonat2.Items.Add(Sprachtools.Translate("September"));
			this.cobMonat2.Items.Add(Sprachtools.Translate("Oktober"));
			this.cobMonat2.Items.Add(Sprachtools.Translate("November"));
			this.cobMonat2.Items.Add(Sprachtools.Translate("Dezember"));

			DateTime heute = User.Current.Datenbankverbindung.GetDate();
			DateTime dVon = new DateTime(heute.Year, heute.Month, 1);
			DateTime dBis = new DateTime(heute.Year, heute.Month, DateTime.DaysInMonth(heute.Year, heute.Month));
			// The default window runs from the first of the month to its last day. In the first
			// six days of a month it starts a month earlier; on 3 March it starts on 1 February.
			if (heute.Day < 7) dVon = dVon.AddMonths(-1);
			// With fewer than 7 days left the window end moves to the next month's end. On 27
			// March, 31 - 27 = 4, so 31 March + 20 days = 20 April, which becomes 30 April.
			if (dBis.Day - heute.Day < 7)
			{
				dBis = dBis.AddDays(20);
				// Snaps to the last day of the month reached. Every month has at least 28 days, so
				// 20 days past a month end always lands in the following month.
				dBis = new DateTime(dBis.Year, dBis.Month, DateTime.DaysInMonth(dBis.Year, dBis.Month));
			}
			this.jahr = heute.Year;
			this.monat = heute.Month;
			this.tbJahr.Text = heute.Year.ToString();
			this.tbJahr2.Text = heute.Year.ToString();
			this.cobMonat.SelectedIndex = heute.Month - 1;
			this.cobMonat2.SelectedIndex = heute.Month - 1;

			// A preset range is used only when voreinstVon is set. Both ends are first moved one
			// day inside MINDATE..MAXDATE, then the length is forced to at least 14 days and at
			// most MAXYEARS years. A preset of 1 to 5 January becomes 1 to 15 January.
			if (voreinstVon != DateTime.MinValue)
			{
				if (voreinstVon < LeitstandEF.MINDATE) voreinstVon = LeitstandEF.MINDATE.AddDays(1);
				else if (voreinstVon > LeitstandEF.MAXDATE) voreinstVon = LeitstandEF.MAXDATE.AddDays(-1);

				if (voreinstBis < LeitstandEF.MINDATE) voreinstBis = LeitstandEF.MINDATE.AddDays(1);
				else if (voreinstBis > LeitstandEF.MAXDATE) voreinstBis = LeitstandEF.MAXDATE.AddDays(-1);

				if (voreinstBis < voreinstVon.AddDays(14)) voreinstBis = voreinstVon.AddDays(14);
				else if (voreinstBis > voreinstVon.AddYears((int)LeitstandEF.MAXYEARS)) voreinstBis = voreinstVon.AddYears((int)LeitstandEF.MAXYEARS);

				dVon = voreinstVon;
				dBis = voreinstBis;
			}
			// Both date picker pairs start with the same range.
			this.dtZeitVon.Value = dVon;
			this.dtZeitBis.Value = dBis;
			this.dt_Von.Value = dVon;
			this.dt_Bis.Value = dBis;

			// The jump target starts at the database's current date and time, not at the day-based
			// value used above.
			this.dtGoto.Value = User.Current.Datenbankverbindung.GetDateTime();

			// The message and collision filters are taken from the loaded user settings while
			// isLoading is still true.
			this.cbMInfo.Checked = userSettings.MeldungInformation;
			this.cbMWarnung.Checked = userSettings.MeldungWarnung;
			this.cbMKritisch.Checked = userSettings.MeldungKritisch;
			this.cbMKostenAuftrag1.Checked = userSettings.MeldungKostenZuTeuer;
			this.cbMKostenAuslastung1.Checked = userSettings.MeldungKostenMaschinenauslastung;
			this.cbMPlanungAK1.Checked = userSettings.MeldungPlanungAK;
			this.cbMPlanungMasch1.Checked = userSettings.MeldungPlanungMasch;
			this.cbMPlanungELFL1.Checked = userSettings.MeldungPlanungELFL;
			this.cbMPlanungReihenfolge1.Checked = userSettings.MeldungPlanungReihenfolge;
			this.cbMTermineLieferdatum1.Checked = userSettings.MeldungTerminDeadline;
			this.cbMTermineVerspätet1.Checked = userSettings.MeldungTerminVerspätet;
			this.cbKollisionAufträge.Checked = userSettings.KollisionInFertigungsauftrag;
			this.cbKollisionAG.Checked = userSettings.KollisionInArbeitsgang;

			// isLoading is cleared before UpdateButtons and before the focus handlers are
			// attached.
			this.isLoading = false;
			UpdateButtons();
			GotFocus += LeitstandEinzelfertigungFormular_GotFocus;
			LostFocus += LeitstandEinzelfertigungFormular_LostFocus;
			this.ucAufträge.BelegTyp = BelegeModul.BelegTyp.Auftrag;
			this.ucAngebote.BelegTyp = BelegeModul.BelegTyp.Angebot;
			this.uc_Auftrag.BelegTyp = BelegeModul.BelegTyp.Auftrag;
			this.uc_Maschine.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Ressource;

			// Full mode: message hiding menus, severity icons, expand and collapse menus for the
			// order tree, and price formats.
			if (editiermodus)	// volle Funktionalität
			{
				//Context Menu "Ausblenden" für Meldungen
				miMeldungAusblenden = new MenuItem(
					Sprachtools.Translate("Ausblenden"), miMeldungAusblenden_Click);
				miMeldungEinblenden = new MenuItem(
					Sprachtools.Translate("Einblenden"), miMeldungEinblenden_Click);
				lvMeldungen.ContextMenu.MenuItems.Add(miMeldungAusblenden);
				lvMeldungen.ContextMenu.MenuItems.Add(miMeldungEinblenden);

				this.panelMKritisch.BackgroundImage = imageList2.Images[0];
				this.panelMWarnung.BackgroundImage = imageList2.Images[1];
				this.panelMInfo.BackgroundImage = imageList2.Images[2];

				//Context Menu "Aufklappen/Zuklappen" für Fertigungsaufträge
				tlvFA.ContextMenu.MenuItems.Add(new MenuItem(
					Sprachtools.Translate("alle aufklappen"), miAufklappen_Click));
				tlvFA.ContextMenu.MenuItems.Add(new MenuItem(
					Sprachtools.Translate("alle zuklappen"), miZuklappen_Click));

				// Cost and value boxes use the price decimal places, e.g. "n2".
				tbSollKosten.Format = NKSpreis;
				dbSollkosten.Format = NKSpreis;
				dbAuftragswert.Format = NKSpreis;
				dbKostenFL.Format = NKSpreis;
				dbGewinn.Format = NKSpreis;
			}
			else	// Schmalspur
			{
				//Filter
				if (!userSettings.AngeboteAnzeigen)
				{
					// Without AngeboteAnzeigen the offer filter is forced off, and both filters
					// are locked so the user cannot change them.
					this.cbFilterAN.Checked = false;
					this.cbFilterAN.Protected = true;
					this.cbFilterFA.Protected = true;
				}

				// Meldungen nicht benötigt wegen automatischer Korrigierung
				this.panelMeldungenScroll.Visible = false;
				// The message list moves to (4,16) and widens by 224 to fill the space of the
				// hidden panel. Its context menu is removed, and the hide and show items are never
				// created in this mode.
				this.lvMeldungen.Location = new Point(4, 16);
				this.lvMeldungen.Width += 224;
				lvMeldungen.ContextMenu = null;

				// Input is fixed to entering a production order by number. Switching to customer
				// orders or offers is locked, and the order-loading buttons are disabled and
				// hidden below.
				this.rbFaEingabe.Checked = true;
				this.rbFaEingabe.Protected = true;
				this.rbAuftragEingabe.Protected = true;
				this.rbAngebotEingabe.Protected = true;
				this.buFaEingabe.Enabled = false;
				this.buBearbeiten.Enabled = false;
				this.buLöschen.Enabled = false;
				this.buAngebotEinplanen.Enabled = false;
				this.buAuftragEinplanen.Enabled = false;
				this.tbFaEingabe.Protected = false;
				this.ucAufträge.Protected = true;

				//Buttons
				this.buBearbeiten.Visible = false;
				this.buLöschen.Visible = false;
				this.buAuftragEinplanen.Visible = false;
				this.buAngebotEinplanen.Visible = false;
				// The assignment, evaluation and status tabs are dropped in reduced mode.
				this.tabControl.TabPages.Remove(this.tabZuordnungen);
				this.tabControl.TabPages.Remove(this.tabAuswertung);
				this.tabControl.TabPages.Remove(this.tabStatus);
			}

			// New machines are entered and position numbers checked, and new workers entered,
			// before the worker collection is built and loads its entries.
			LEFmaschineCollection.NeueMaschinenEintragen();
			LEFmaschineCollection.PositionsnummernÜberprüfen();
			LEFarbeitskraftCollection.NeueArbeitskräfteEintragen();
			lefac = new LEFarbeitskraftCollection();
			lefac.LadeEinträge(false);

			this.lvLefZuordnungen.GotFocus += new System.EventHandler(this.lvLefZuordnungen_GotFocus);
			this.lvZuordnungen.GotFocus += new System.EventHandler(this.lvZuordnungen_GotFocus);

			// Edit mode only fills the machine assignment list. Reduced mode reloads the plan at
			// once and checks the timer box.
			if (editiermodus)
			{
				LadeLEFmaschZuordnungenListView();
			}
			else
			{
				this.Neuladen();
				this.cbTimer.Checked = true;
			}
			// Cleared at the end of setup.
			LeitstandGlobal = null;
		}
	}
}
