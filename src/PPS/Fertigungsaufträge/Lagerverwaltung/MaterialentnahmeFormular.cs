/*
 * Manages material withdrawal slips for production orders. A search panel lists either slips or
 * correction rows; selecting a row loads the slip into aktSchein, and MaskenLaden fills the header
 * fields, the disposition tree and the positions list. Bearbeiten locks the slip. While editing,
 * every UpdateButtons call that finds an unbooked position runs Entnahme, which books it, saves
 * and reloads. Withdrawals and returns go through MaterialEntnahmeDialog, reached from the
 * toolbar, context menu, double-click or Ctrl+F5/Ctrl+F6. In correction mode, checked rows are
 * sorted into three date-ordered lists and booked in bulk by MaterialentnahmeKorrektur under a
 * progress dialog.
 */
namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	#region Using-Direktiven
	using System;

	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
	using PPS.Planung.Technologien;
	using WindowsControlLibrary;
	using Globalization = Fenvito.Globalization;
	using Format = Fenvito.Format;
	#endregion

	/// <summary>
	/// Zusammenfassung für MaterialentnahmeFormular.
	/// </summary>
	public class MaterialentnahmeFormular : WindowsControlLibrary.FenvitoBaseForm
	{
		#region Attribute
		private Container components;
		private MaterialentnahmeSuchPanel ucSuchPanel;
		private FenvitoTabControl tcFormular;
		private TabPage tabMaterialentnahme;
		private GroupBox gbAuswahl;
		private FenvitoLabel laAuftrag;
		private FertigungsauftragPicker ucAuftrag;
		private FenvitoLabel laNummer;
		private FenvitoTextBox tbNummer;
		private FenvitoLabel laErstelltAm;
		private FenvitoDatePicker ucErstelltAm;
		/// <summary>
		/// Slip currently shown. It is null when no row is selected; most methods that touch its
		/// members run only after a slip was loaded or created.
		/// </summary>
		private Materialentnahmeschein aktSchein;
		private FenvitoLabel laBearbeiter;
		private GroupBox gbLagerplanung;
		private ToolBarButton buAktualisieren;
		private ToolBarButton buKorrigieren;
		private MaterialentnahmeTreeListView tlvLagerplanung;
		private FenvitoSplitter fenvitoSplitter1;
		private GroupBox gbPositionen;
		private FenvitoListView lvPositionen;
		private ColumnHeader chEntnohmen;
		private ColumnHeader chNummer;
		private ColumnHeader chArbeitsgang;
		private ColumnHeader chMaterialbezeichnung;
		private ColumnHeader chEntnehmen;
		private ColumnHeader chLager;
		private ColumnHeader chEntnohmenAm;
		private ColumnHeader chBearbeiter;
		private ColumnHeader chSeriennr;
		private ColumnHeader chChargennr;
		private ColumnHeader chReststücknr;
		private FenvitoLabel laFAstatus;
		private Benutzerverwaltung.UserPicker ucBearbeiter;
		private ImageList ilEntnahme;
		/// <summary>
		/// Number format for quantities. The default "n4" gives four decimals; Initialisieren
		/// replaces it with "n" plus the configured digit count.
		/// </summary>
		private string MengenNKS = "n4";
		/// <summary>
		/// Closed and set to null in Dispose when it is not null.
		/// </summary>
		private CallaTia.Lizenz lizenz;
		/// <summary>
		/// Set when the progress dialog is aborted, so MaterialentnahmeKorrektur returns at once
		/// for every list still to come. The correction run resets it afterwards.
		/// </summary>
		private bool KorrekturAbgebrochen;
		/// <summary>
		/// Guards LvMaterialkorrektur_SelectedIndexChanged against re-entry; see that handler.
		/// </summary>
		private bool LvMaterialkorrektur_SelectedIndexChanged_Active = true;

		#region Kontextmenü
		/// <summary>
		/// Created with the field so it exists before Initialisieren adds it to the tree's context
		/// menu; a MenuItem with the text "-" is drawn as a separator.
		/// </summary>
		private System.Windows.Forms.MenuItem miSep = new System.Windows.Forms.MenuItem("-");
		private System.Windows.Forms.MenuItem miMaterialrückgabe = 
			new System.Windows.Forms.MenuItem("Rückgabe");

		private System.Windows.Forms.MenuItem miMaterialentnahme = 
			new System.Windows.Forms.MenuItem("Entnahme");
        
		/// <summary>
		/// Created here so Initialisieren can configure it and insert it into the toolbar; the
		/// Material method keeps its Enabled state up to date.
		/// </summary>
		private ToolBarButton buMaterialentnahme = new ToolBarButton();
		private ToolBarButton buMaterialrückgabe = new ToolBarButton();
		#endregion
		#endregion Attribute

		#region Konstruktoren
		/// <summary>
		/// Loads the slip list on start, not in search mode.
		/// </summary>
		public MaterialentnahmeFormular() : base((CallaTia.LizenzTyp)196649, "50")
		{
			Initialisieren(false, "", true);
		}

		/// <summary>
		/// With korrektur true, the list is not loaded at construction. The search panel switches
		/// to the correction list and expands, and printing is hidden. The form title is set
		/// whenever there is a current user, whatever korrektur is.
		/// </summary>
		public MaterialentnahmeFormular(bool korrektur) : base((CallaTia.LizenzTyp)196649, "56")
		{
			Initialisieren(false, "", !korrektur);
			// Initialisieren also stops early without a user, so nothing below may rely on the
			// wiring it skips.
			if (Benutzerverwaltung.User.Current == null) return;

			this.Text = Globalization.Sprachtools.Translate("Materialentnahme-Korrektur");
			if (korrektur == true)
			{
				ucSuchPanel.RbMatkorrektur.Checked = true;
				ucSuchPanel.buErweitern_Click(null, null);
				buDrucken.Visible = false;
			}
		}

		/// <summary>
		/// suche is handed to the base initialisation; begriff becomes the search preselection.
		/// </summary>
		public MaterialentnahmeFormular(bool suche, string begriff) : base((CallaTia.LizenzTyp)196649, "50")
		{
			Initialisieren(suche, begriff, true);
		}
		/// <summary>
		/// Opens the slip belonging to fa and starts editing it, or creates, saves and selects a
		/// new slip when none exists yet.
		/// </summary>
		public MaterialentnahmeFormular(Fertigungsauftrag fa) : base((CallaTia.LizenzTyp)196649, "50")
		{
			Initialisieren(false, "", true);
			if (Benutzerverwaltung.User.Current == null) return;

			aktSchein = null;
            // FANummern and LvMaterialschein.Items are read with the same index i, so both must
            // list the orders in the same order.
            for (int i=0; i<ucSuchPanel.FANummern.Length; i++)
			{
				if (ucSuchPanel.FANummern[i] == fa.AuftragNummer.ToString())
				{
					aktSchein = new Materialentnahmeschein((int)ucSuchPanel.LvMaterialschein.Items[i].Tag);
					UpdateButtons();
					MaskenLaden();
					Bearbeiten();
					break;
				}
			}
			// No slip found for fa: a new one is created for it.
			if (aktSchein == null)
			{
				Neu();
				UpdateButtons();
				ucAuftrag.Fertigungsauftrag = fa;
				// Speichern reruns the search for a new slip, which rebuilds the list with the
				// saved slip and its ID tag.
				Speichern();
				UpdateButtons();
				// An Materialentnahmeschein aus Liste aktiv. machen
				for (int i = 0; i < ucSuchPanel.LvMaterialschein.Items.Count; i++)
				{
					// Selecting the row whose Tag equals the new ID also raises
					// LvMaterialschein_SelectedIndexChanged, which reloads the slip.
					if ((int)ucSuchPanel.LvMaterialschein.Items[i].Tag == aktSchein.ID)
					{
						ucSuchPanel.LvMaterialschein.Items[i].Selected = true;
						Bearbeiten();
					}
				}
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Lets the base form reach the current record; null when nothing is loaded.
		/// </summary>
		protected override WindowsControlLibrary.IDatensatz Datensatz
		{
			get {return aktSchein;}
		}

		protected Materialentnahmeschein Materialentnahmeschein
		{
			get {return this.aktSchein;}
		}
		#endregion Properties

		#region Initialisierungen
		/// <summary>
		/// Order matters. The controls must exist before anything else touches them; the buttons
		/// and menu are set up before the search and base initialisation run; and the list handlers
		/// are attached only after the first search and button update.
		/// </summary>
		private void Initialisieren(bool suche, 
			string suchbegriff, bool listeladen)
		{
			InitializeComponent();
			if (Benutzerverwaltung.User.Current == null) return;

			// Example: a configured digit count of 2 gives "n2".
			MengenNKS = "n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;

			#region Toolbar
			buAktualisieren = new ToolBarButton();
			// AddImageToImageList returns the index that the button then uses; images 21 to 24 of
			// the inherited imageList are reused.
			buAktualisieren.ImageIndex = AddImageToImageList(imageList.Images[24]);
			buAktualisieren.Text = "Aktualisieren";
			buAktualisieren.ToolTipText = "Lädt die angezeigten Daten neu - F5";
			buAktualisieren.Visible = true;
			buAktualisieren.Enabled = true;

			buKorrigieren = new ToolBarButton();
			buKorrigieren.ImageIndex = AddImageToImageList(imageList.Images[23]);
			buKorrigieren.Text = "Korrigieren";
			buKorrigieren.ToolTipText = "Entnimmt die Restmenge für die ausgewählten Materialpositionen";
			buKorrigieren.Visible = true;
			buKorrigieren.Enabled = true;

			buMaterialentnahme.Text = "Entnahme";
			buMaterialentnahme.ImageIndex = AddImageToImageList(imageList.Images[22]);
			buMaterialentnahme.ToolTipText = "Entnimmt Material - Strg+F5";
			buMaterialentnahme.Visible = true;
			buMaterialentnahme.Enabled = false;
			// Positions 5 and 6 depend on the buttons the base form already placed;
			// RbLV_CheckedChanged uses the same positions for refresh and correct.
			toolBar.Buttons.Insert(5, buMaterialentnahme);

			buMaterialrückgabe.Text = "Rückgabe";
			buMaterialrückgabe.ImageIndex = AddImageToImageList(imageList.Images[21]);
			buMaterialrückgabe.ToolTipText = "Gibt Material zurück - Strg+F6";
			buMaterialrückgabe.Visible = true;
			buMaterialrückgabe.Enabled = false; 
			toolBar.Buttons.Insert(6, buMaterialrückgabe);
			#endregion Toolbar

			#region Kontextmenü
			tlvLagerplanung.ContextMenu.MenuItems.Add(miSep);
			tlvLagerplanung.ContextMenu.MenuItems.Add(miMaterialentnahme);
			tlvLagerplanung.ContextMenu.MenuItems.Add(miMaterialrückgabe);
			tlvLagerplanung.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
			miMaterialrückgabe.Click += new EventHandler(miMaterialrückgabe_Click);
			miMaterialentnahme.Click +=	new EventHandler(miMaterialentnahme_Click);
			miMaterialrückgabe.Enabled = false;
			miMaterialentnahme.Enabled = false;
			#endregion Kontextmenü

			// The picker only offers orders with these three statuses. ucAuftrag_AuswahlGeändert
			// also accepts Disponiert.
			ucAuftrag.SuchStatus = new int[] {Fertigungsaufträge.Enum.FertigungsauftragStatus.Abgeschlossen.ID,
				Fertigungsaufträge.Enum.FertigungsauftragStatus.Ausgesteuert.ID,
				Fertigungsaufträge.Enum.FertigungsauftragStatus.Eingesteuert.ID};

			if (Benutzerverwaltung.User.Current == null) return;

			// user and dbConn are inherited fields; dbConn is used by PositionenAnzeigen to read
			// direct-item names.
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;


			if (listeladen == true)
			{
				ucSuchPanel.VorauswahlSetzen(suchbegriff);
				ucSuchPanel.SucheBeginnen();
			}
			ucSuchPanel.SuchfeldFokussieren();
			InitFenvitoBaseClass(this.ucSuchPanel, this.tcFormular, suche);
				
			// Delete and discard are removed from the toolbar. Verwerfen still checks
			// buVerwerfen.Enabled, and Löschen has no body.
			toolBar.Buttons.Remove(buLöschen);
			toolBar.Buttons.Remove(buVerwerfen);
			
			UpdateButtons();

			// Ereignissen zuordnen
			this.ucSuchPanel.LvMaterialschein.SelectedIndexChanged += new EventHandler(LvMaterialschein_SelectedIndexChanged);
			this.ucSuchPanel.LvMaterialschein.ItemActivate +=new EventHandler(ActiveListView_ItemActivate);
			this.ucSuchPanel.LvMaterialkorrektur.SelectedIndexChanged += new EventHandler(LvMaterialkorrektur_SelectedIndexChanged);
			this.ucSuchPanel.LvMaterialkorrektur.ItemActivate +=new EventHandler(ActiveListView_ItemActivate);
			this.ucSuchPanel.RbMatkorrektur.CheckedChanged +=new EventHandler(RbLV_CheckedChanged);

			lvPositionen.SmallImageList = ilEntnahme;

			
			// The form starts read-only until Bearbeiten switches editing on.
			Editiermodus(false);
		}
		#endregion Initialisierungen

		#region dispose
		/// <summary>
		/// Releases the license before the components and the base form are disposed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (lizenz != null)
			{
				CallaTia.Lizenzen.CloseLicense(lizenz);
				lizenz = null;
			}

			if( disposing && components != null ) components.Dispose();
			
			base.Dispose(disposing);
		}
		#endregion dispose


		#region Methoden - Buttons, Masken, Daten
		/// <summary>
		/// Returns at once while a withdrawal or return is being booked. Entnahme and
		/// Materialrückgabe call Speichern and UpdateButtons themselves, and this guard stops the
		/// calls from looping.
		/// </summary>
		protected override void UpdateButtons()
		{
			if (EntNahmeWirdGeradeDurchgeführt == true) return;

			// New slips can only be created while the slip-number list is the active one.
			this.buNeu.Enabled = ucSuchPanel.MaterialscheinNummernListViewAktiv;
			if (aktSchein == null)
			{
				this.buBearbeiten.Enabled = false;
				this.buDrucken.Enabled = false;
				this.buSpeichern.Enabled = false;
				this.buVerwerfen.Enabled = false;
			}
			else 
			{
				this.buBearbeiten.Enabled = !editiermodus;
				this.buDrucken.Enabled = true;
				// Saving is possible only with unsaved changes, and printing only when there are
				// none.
				this.buSpeichern.Enabled = aktSchein.Modified;
				this.buDrucken.Enabled = !buSpeichern.Enabled;
				// In edit mode, any position not yet carried out is booked at once by Entnahme,
				// which also saves and reloads; after that this method carries on with the
				// remaining buttons.
				if (editiermodus && EntnahmeEnabled())
                    Entnahme();		// muß aufgerufen werden, da mit
				// If a position is still open after Entnahme, for example because booking failed,
				// saving stays disabled.
				if (editiermodus && EntnahmeEnabled()) buSpeichern.Enabled = false;			// Eingabebeginn die Entnahme erfolgt
			}
			Material();
            PrepareButtons(SuchDialogModus);
		}

		/// <summary>
		/// Enables withdrawal and return only when the selected tree row's first column reads
		/// "Material" and the tree is not protected. ContextMenu_Popup applies the same test to the
		/// menu entries.
		/// </summary>
		private void Material()
		{
			if (this.tlvLagerplanung.SelectedItems.Count > 0 &&
				this.tlvLagerplanung.SelectedItems[0].SubItems[0].Text == "Material" &&
				this.tlvLagerplanung.Protected == false)
			{
				this.buMaterialentnahme.Enabled = true;
				this.buMaterialrückgabe.Enabled = true;
			}
			else
			{
				this.buMaterialentnahme.Enabled = false;
				this.buMaterialrückgabe.Enabled = false;
			}
		}

		/// <summary>
		/// Inserts lvi before the first entry whose DateTime tag in column index is later, which
		/// keeps al in ascending date order. Example: entries dated 1, 3 and 5 plus a new 3 give 1,
		/// 3, new 3, 5, because equal dates do not trigger the insert. A tag that is not a DateTime
		/// throws.
		/// </summary>
		private void LviInArrayList(ListViewItem lvi, ArrayList al, int index)
		{
			DateTime lviDate = (DateTime)lvi.SubItems[index].Tag;
			for (int i = 0; i < al.Count; i++)
			{
				ListViewItem lc = (ListViewItem)al[i];
				if ((DateTime)lc.SubItems[index].Tag > lviDate)
				{
					al.Insert(i, lvi);
					return;
				}
			}
			al.Add(lvi);
		}

		/// <summary>
		/// Books the remaining material for each row. The loaded order is reused while consecutive
		/// rows name the same order ID and reloaded when the ID changes. Orders without disposition
		/// get it first and are saved. Returns the error texts collected.
		/// </summary>
		private ArrayList MaterialentnahmeKorrektur(ArrayList lvis, TimeProgress progressDlg)
		{
			ArrayList errorStrings = new ArrayList();
			if (KorrekturAbgebrochen == true) return errorStrings;
			Fertigungsauftrag fa = null;
			int faID, faPositionID, faPID;
			foreach (ListViewItem lvi in lvis)
			{
				try
				{
					try
					{
						// Row data sits in subitem tags: order ID, position ID and FAP ID, at
						// column indices supplied by the search panel.
						faID = (int) lvi.SubItems[ucSuchPanel.ChFAIndex].Tag;
						faPositionID = (int) lvi.SubItems[ucSuchPanel.ChPositionIndex].Tag;
						faPID = (int) lvi.SubItems[ucSuchPanel.ChFAPIndex].Tag;
						if (fa == null || fa.ID != faID) fa = new Fertigungsauftrag(faID);
						if (fa.Disponiert == false) {
							fa.DispositionNachholen();
							fa.Save();
						}
					}
					catch
					{
						// Rows whose tags or order cannot be read are skipped without an error
						// entry; continue also bypasses the progress increment below.
						continue;
					}
					// The order stays in edit mode only around MaterialentnahmeNachholen; the
					// quantity is worked out by the search panel from the position ID.
					fa.QueryEditmode();
					String ErrorString = fa.MaterialentnahmeNachholen(faPID, faPositionID, ucSuchPanel.BerechneEntnahmeMenge(faPositionID));
					fa.LeaveEditmode();
					if (ErrorString != null && ErrorString != "") errorStrings.Add(ErrorString);

					progressDlg.SetDetailDescription(fa.VolleNummer + ": " + lvi.SubItems[ucSuchPanel.ChFAPMatIndex].Text);
				}
				catch (Exception ex)
				{
					// Other failures are recorded with the order number as prefix. Leaving edit
					// mode is attempted, and any error it raises is ignored.
					errorStrings.Add(fa.VolleNummer + ": " + ex.Message);
					try {fa.LeaveEditmode();} catch {}
				}

				try {progressDlg.Increment(1);} catch {}
				// Cancelling in the progress dialog stops after the current item and skips the
				// lists still to come. Items already booked stay booked.
				if (progressDlg.IsAborting)
				{
					KorrekturAbgebrochen = true;
					return errorStrings;
				}
			}
			return errorStrings;
		}

		/// <summary>
		/// The withdrawal and return branches are not part of the else-chain below, so after them
		/// the click also reaches base.OnToolbarButtonClick through the final else.
		/// </summary>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if (e.Button == buMaterialentnahme)
			{
				if (this.tlvLagerplanung.SelectedItems.Count == 0) return;
				this.OnlagerPlanungKopie();
				this.UpdateButtons();
			}
			if (e.Button == buMaterialrückgabe)
			{
				if (this.tlvLagerplanung.SelectedItems.Count == 0) return;
				this.Materialrückgabe();
				this.UpdateButtons();
			}
			if (e.Button == buAktualisieren)
			{
				// Refresh reruns the search in the panel.
				this.ucSuchPanel.SucheBeginnen();
			}
			else if (e.Button == buKorrigieren)
			{
				// Correction: checked rows go into three lists, closed orders, released orders,
				// and all others. The first two are sorted by date through LviInArrayList.
				ArrayList lviAbgeschlossen = new ArrayList();
				ArrayList lviEingesteuert = new ArrayList();
				ArrayList lvi = new ArrayList();
				ArrayList errors = new ArrayList();

				int countEingesteuert = 0;
				int countAusgewählte = 0;

				// Listen bilden
				foreach (ListViewItem lviFAAuswahlItem in ucSuchPanel.LvMaterialkorrektur.Items)
				{
					try
					{
						if (lviFAAuswahlItem.Checked == true)
						{
							// A row with a closing date goes into the closed list, even if it also
							// has a release date.
							if (lviFAAuswahlItem.SubItems[ucSuchPanel.ChAbgeschlossenIndex].Tag == null)
							{
								if (lviFAAuswahlItem.SubItems[ucSuchPanel.ChEingesteuertIndex].Tag == null)
									lvi.Add(lviFAAuswahlItem);
								else
									LviInArrayList(lviFAAuswahlItem, lviEingesteuert, ucSuchPanel.ChEingesteuertIndex);
							}
							else
								LviInArrayList(lviFAAuswahlItem, lviAbgeschlossen, ucSuchPanel.ChAbgeschlossenIndex);
							// Rows that throw before this line, such as rows with an unexpected
							// tag type, are left out of both the lists and the counts.
							countAusgewählte++;
							// The count of released orders only changes the wording of the
							// confirmation question.
							if ((PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus)lviFAAuswahlItem.SubItems[ucSuchPanel.ChStatusIndex].Tag
								== PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Eingesteuert)
								countEingesteuert++;
						}
					}
						// Fehler bei ungültigen Fertigungsaufträgen ignorieren.
					catch
					{
					}
				}

				if (countAusgewählte == 0)
				{
					MessageBox.Show(Globalization.Sprachtools.Translate("Es wurden keine Materialpositionen für die Korrektur ausgewählt."),
						Globalization.Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				if (countEingesteuert == 0)
				{
					if (MessageBox.Show(
						Globalization.Sprachtools.Translate("Automatische Materialentnahme für {0} ausgewählte Position(en) durchführen?", "" + countAusgewählte),
						Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						return;
				}
				if (countEingesteuert > 0)
				{
					if (MessageBox.Show(
						Globalization.Sprachtools.Translate("Es wurde(n) {0} Position(en), davon {1} aus eingesteuerten Fertigungsaufträgen, ausgewählt.\r\nMöchten Sie die automatische Materialentnahme durchführen?", "" + countAusgewählte, "" + countEingesteuert),
						Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						return;
				}

				// The progress range is the total number of rows in the three lists.
				TimeProgress tp = new TimeProgress(true, true, false);
				tp.SetDescription("Entnehme Material...");
				tp.SetDetailDescription("");
				tp.SetRange(0,  lviAbgeschlossen.Count + lviEingesteuert.Count + lvi.Count);
				tp.Show();

				// Leaves editing of the current slip before orders are booked directly.
				BearbeitenVerlassen(true);

				try
				{
					// Article caching is switched on for the batch and switched off again in
					// finally, even when an exception escapes.
					ArtikelModul.Artikel.CacheDataFromDB = true;

					// Closed orders are booked first, then released ones, then the rest. After an
					// abort, the later calls return empty lists.
					errors.AddRange(MaterialentnahmeKorrektur(lviAbgeschlossen, tp));
					errors.AddRange(MaterialentnahmeKorrektur(lviEingesteuert, tp));
					errors.AddRange(MaterialentnahmeKorrektur(lvi, tp));
				}
				finally
				{
					ArtikelModul.Artikel.CacheDataFromDB = false;
				}

				tp.Close();
				// Reset so the next correction run is not stopped at once.
				KorrekturAbgebrochen = false;

				// Non-empty error texts are joined with CRLF and shown in an EventLogWindow owned
				// by this form.
				if (errors.Count > 0)
				{
					String fehlerStr = "";
					foreach (String str in errors)
					{
						if (str != null && str != "")
							fehlerStr += str + "\r\n";
					}
					EventLogWindow ewl = new EventLogWindow(fehlerStr);
					ewl.ShowDialog(this);
				}
			}
			else
				base.OnToolbarButtonClick(e);
		}

		/// <summary>
		/// Walks three tree levels, from top rows through material positions to proposals, and
		/// returns true as soon as a proposal has a quantity set.
		/// </summary>
		private bool BuÜbernahmeEnabled()
		{
			foreach (TreeListViewItem tlviOA in tlvLagerplanung.Items)
				foreach (TreeListViewItem tlvi in tlviOA.Items)
					foreach (TreeListViewItem tlvi2 in tlvi.Items)
						if (tlvi2.Tag is Entnahmevorschlag && (tlvi2.Tag as Entnahmevorschlag).ZuEntnehmendeMenge != null)
							return true;
			return false;
		}

		/// <summary>
		/// True while any position of the current slip is not yet carried out; an empty position
		/// list gives false. aktSchein must not be null.
		/// </summary>
		private bool EntnahmeEnabled()
		{
			foreach (EntnahmeEinlagerungZuo eez in aktSchein.Positionen)
				if (eez.WurdeDurchgeführt == false) return true;
			return false;
		}

		/// <summary>
		/// Clears the positions list and then fills the mask from aktSchein. With null, the mask is
		/// emptied. For a new slip only the number is shown, because it has no order data yet.
		/// </summary>
		protected override void MaskenLaden()
		{
			lvPositionen.Empty();
			if (aktSchein == null)
			{
				LeereMaskeLaden(tcFormular);
				return;
			}
			if (aktSchein.IsNew == false)
			{
				ucAuftrag.Fertigungsauftrag = aktSchein.Fertigungsauftrag;
				ucErstelltAm.FenvitoValue = aktSchein.AngelegtAm;
                try
				{
                    // Caching is on only while the tree and positions load, and is always switched
                    // off again.
                    ArtikelModul.Artikel.CacheDataFromDB = true;
					tlvLagerplanung.PositionenAnzeigen(aktSchein.Fertigungsauftrag, aktSchein);
					PositionenAnzeigen();
				} 
				finally 
				{
					ArtikelModul.Artikel.CacheDataFromDB = false;
				}
			}			
			tbNummer.Text = aktSchein.Materialentnahmescheinnummer;
		}


		/// <summary>
		/// Copies number, order and clerk from the controls into the slip; runs before every save
		/// and before booking.
		/// </summary>
		private void DatenÜbernehmen()
		{
			aktSchein.Materialentnahmescheinnummer = tbNummer.Text;
			aktSchein.Fertigungsauftrag = ucAuftrag.Fertigungsauftrag;
			aktSchein.Bearbeiter = ucBearbeiter.Mitarbeiter;
		}

		/// <summary>
		/// True while Entnahme or Materialrückgabe runs; UpdateButtons and both methods return at
		/// once while it is set.
		/// </summary>
		private Boolean EntNahmeWirdGeradeDurchgeführt = false;
		private void Entnahme()
		{
			if (!EntnahmeEnabled() || EntNahmeWirdGeradeDurchgeführt) return;
            EntNahmeWirdGeradeDurchgeführt = true;
			DatenÜbernehmen();
			// On failure the flag is cleared and the error is shown; nothing is saved or reloaded.
			try { aktSchein.Entnahme(false); }
			catch (Exception ex)
			{
				EntNahmeWirdGeradeDurchgeführt = false;
				MessageBox.Show(Globalization.Sprachtools.Translate("Fehler bei der Materialentnahme: {0}", ex.Message),
					Globalization.Sprachtools.Translate("Fehler!"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Speichern saves only if the save button is enabled and the fields pass the check.
			// Its own UpdateButtons call, like the one below, returns at once because the flag is
			// still set.
			Speichern();
			MaskenLaden();
			UpdateButtons();
			EntNahmeWirdGeradeDurchgeführt = false;
		}

		/// <summary>
		/// Opens the dialog for the selected position and proposal. On OK the return is recorded on
		/// the slip and the tree row is refreshed. Saving and reloading follow whether or not OK
		/// was pressed.
		/// </summary>
		private void Materialrückgabe()
		{
			if (EntNahmeWirdGeradeDurchgeführt) return;
			EntNahmeWirdGeradeDurchgeführt = true;
			using (MaterialEntnahmeDialog ued = 
					   new MaterialEntnahmeDialog(
					   this.tlvLagerplanung.SelectedFertigungsauftragPosition,
					   this.tlvLagerplanung.SelectedEntnahmevorschlag))
			{
				if (ued.ShowDialog() == DialogResult.OK)
				{
					aktSchein.Rückgabe(ued.EntnahmeZuordnung);
					tlvLagerplanung.UpdateTreeListViewItem(this.tlvLagerplanung.SelectedItems[0]);
				}
			}

			Speichern();
			MaskenLaden();
			UpdateButtons();
			EntNahmeWirdGeradeDurchgeführt = false;
		}

		/// <summary>
		/// Opens the withdrawal dialog for the selected tree row. A resulting entry is added both
		/// to the order position's Nummern and to the slip's positions. It is not saved here: in
		/// edit mode the following UpdateButtons finds it unbooked and runs Entnahme, which saves.
		/// </summary>
		private void OnlagerPlanungKopie()
		{
			if (this.tlvLagerplanung.Protected) return;
			if (this.tlvLagerplanung.SelectedItems.Count == 0) return;

			TreeListViewItem tlvi = this.tlvLagerplanung.SelectedItems[0];
			Entnahmevorschlag ev = tlvLagerplanung.SelectedEntnahmevorschlag;
			MatZuordnungBase mzb = tlvLagerplanung.SelectedMatZuordnungBase;
			FertigungsauftragPosition fap = tlvLagerplanung.SelectedFertigungsauftragPosition;
			if (mzb == null) return;
			if (fap == null) return;

			using (MaterialEntnahmeDialog ued = new MaterialEntnahmeDialog(aktSchein.Fertigungsauftrag, fap, mzb, ev))
				if (ued.ShowDialog() == DialogResult.OK)
				{
					EntnahmeEinlagerungZuo eez = ued.EntnahmeZuordnung;
					if (eez != null)
					{
						fap.Nummern.Add(eez);
						aktSchein.Positionen.Add(eez);
					}

					UpdateButtons();
					tlvLagerplanung.UpdateTreeListViewItem(tlvi);
				}
		}

		/// <summary>
		/// Turns every proposal with a non-zero quantity into a slip position for the matching
		/// order position. The sign of the quantity decides the direction: 3 books a withdrawal, -3
		/// a return (IstEntnahme false), and 0 is skipped.
		/// </summary>
		private void ÜbernahmeDialogAnzeigen()
		{
			if (!FelderÜberprüfen()) return;

			foreach (TreeListViewItem tlviOA in tlvLagerplanung.Items)
				foreach (TreeListViewItem tlvi in tlviOA.Items) 
					// Materialposition
			
						foreach (TreeListViewItem tlvi2 in tlvi.Items) 
							// Materialpartie
							if (((Entnahmevorschlag)tlvi2.Tag).ZuEntnehmendeMenge != null &&
								((Entnahmevorschlag)tlvi2.Tag).ZuEntnehmendeMenge.Wert != 0.0M)
							{
								// Finds the order position that belongs to the material assignment
								// stored on the second-level tree row.
								FertigungsauftragPosition fap = 
									Fertigungsauftrag.FindMatBgFapByMatPos(((MatZuordnungBase)tlvi.Tag), aktSchein.Fertigungsauftrag.GetAllePositionen());
								EntnahmeEinlagerungZuo eez = new EntnahmeEinlagerungZuo(fap, 
									aktSchein.Fertigungsauftrag.ID,
									LagerModul.LagerManager.GetLagerPlatz(Benutzerverwaltung.User.Current, ((Entnahmevorschlag)tlvi2.Tag).LagerPlatzID).ID,
									((Entnahmevorschlag)tlvi2.Tag).ZuEntnehmendeMenge);

								eez.Materialschein = aktSchein;
								eez.Bezeichnung = fap.Bezeichnung;
								eez.Positionsnummer = fap.PositionsNummerText;
								eez.Auftragsposition = fap;
								eez.EntnahmeVorschlagID = ((Entnahmevorschlag)tlvi2.Tag).ID;
								eez.Bearbeiter = aktSchein.Bearbeiter.Vorname + " " + aktSchein.Bearbeiter.Nachname;
								if (((Entnahmevorschlag)tlvi2.Tag).ZuEntnehmendeMenge.Wert > 0) 
									eez.IstEntnahme = true;
								else 
									eez.IstEntnahme = false;
								fap.Nummern.Add(eez);
								aktSchein.Positionen.Add(eez);
							}

			PositionenAnzeigen();
			tlvLagerplanung.PositionenAnzeigen(aktSchein.Fertigungsauftrag, aktSchein);
			// Marking the slip modified enables saving; in edit mode UpdateButtons may book the
			// new positions right away.
			aktSchein.SetModified();
			UpdateButtons();
		}

		/// <summary>
		/// Linear search over all order positions; throws ApplicationException when no position has
		/// the ID.
		/// </summary>
		private FertigungsauftragPosition FindFapByID(int fapID)
		{
			foreach (FertigungsauftragPosition fap in aktSchein.Fertigungsauftrag.GetAllePositionen())
				if (fap.ID == fapID) return fap;
			throw new ApplicationException(
				Globalization.Sprachtools.Translate("Es herscht eine Inkonsitenz hinsichtlich der IDs"));
		}

		/// <summary>
		/// Offers to save, leaves editing, and starts a new slip. The list row it adds has no Tag,
		/// so selecting it later makes LvMaterialschein_SelectedIndexChanged rerun the search.
		/// </summary>
		protected override void Neu()
		{
			if (buNeu.Enabled == false) return;
			Speicherabfrage();
			BearbeitenVerlassen(true);
			aktSchein = new Materialentnahmeschein();
			
			// NEUER Materialschein wird in Liste aufgenommen
			ucSuchPanel.LvMaterialschein.Items.Add(
				aktSchein.Materialentnahmescheinnummer);
			LeereMaskeLaden(tcFormular);
			ucAuftrag.Fertigungsauftrag = null;
			MaskenLaden();
			UpdateButtons();
			Bearbeiten();
		}

		/// <summary>
		/// Existing slips must first be locked by DatensatzSperren, otherwise nothing happens;
		/// after locking the mask is reloaded from the slip. The clerk is set to the current user.
		/// Number, date and clerk are read-only, and the order stays selectable only for a new
		/// slip.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (aktSchein == null || (!aktSchein.IsNew && !DatensatzSperren())) return;
			if (!aktSchein.IsNew) MaskenLaden();
			Editiermodus(true);
			ucBearbeiter.Mitarbeiter = Benutzerverwaltung.User.Current;
			ucErstelltAm.Protected = true;
			ucBearbeiter.Protected = true;
			tbNummer.Protected = true;
			if (!aktSchein.IsNew) ucAuftrag.Protected = true;
			ActiveControl = tbNummer;
		}

		/// <summary>
		/// Returns false, without saving, when saving is disabled or a required field is missing.
		/// </summary>
		protected override bool Speichern()
		{
			if (buSpeichern.Enabled == false) return false;
			if (!FelderÜberprüfen()) return false;
			ValidateAllControls(tcFormular);
			DatenÜbernehmen();

			bool neuSchein = aktSchein.IsNew;
			aktSchein.Save();
			// A newly saved slip needs the search rerun so its list row receives the ID tag.
			if (neuSchein) ucSuchPanel.SucheBeginnen();
			UpdateButtons();
			return true;
		}

		/// <summary>
		/// A new slip is dropped entirely and the list refreshed; an existing one is reverted with
		/// Reject and reloaded.
		/// </summary>
		protected override void Verwerfen()
		{
			if (buVerwerfen.Enabled == false) return;
			if (aktSchein.IsNew)
			{
				aktSchein = null;
				LeereMaskeLaden(tcFormular);
				Editiermodus(false);
				UpdateButtons();
				ucSuchPanel.SucheBeginnen();
			}
			else
			{
				aktSchein.Reject();
				MaskenLaden();
			}
			BearbeitenVerlassen(true);
		}

		protected override void Löschen()
		{
		}

		protected override void Drucken()
		{
			// Prints the current slip with this form as owner.
			FertigungsauftragDruck.MAEntnahmescheinDrucken(aktSchein, this, false);
		}


		/// <summary>
		/// Rebuilds the positions list in two passes. First come live positions that are not
		/// deleted and carry a proposal ID above 0. Then come archived entries of hidden, non-main
		/// technology or material positions, including deleted ones. Rows are collected with
		/// AddOptimiert and shown together at the end.
		/// </summary>
		private void PositionenAnzeigen()
		{
			lvPositionen.Empty();
			if (aktSchein == null) return;
			foreach (EntnahmeEinlagerungZuo eez in aktSchein.Positionen)
				if (eez.IstDeleted == false && eez.EntnahmeVorschlagID > 0)
				{
					ListViewItem lvi = new ListViewItem(new string[lvPositionen.Columns.Count]);

					// Arbeitsgang
					if (eez.Auftragsposition != null
						&& eez.Auftragsposition.OberPosition != null
						&& eez.Auftragsposition.OberPosition.TechPosition != null
						&& eez.Auftragsposition.OberPosition.TechPosition.Arbeitsgang != null)
					{
						lvi.SubItems[chArbeitsgang.Index].Text = eez.Auftragsposition.OberPosition.TechPosition.Arbeitsgang.Bezeichnung;
					}
					// The proposal is loaded anew for every position row.
					Entnahmevorschlag ev = new Entnahmevorschlag(eez.EntnahmeVorschlagID);

					//Artikelbezeichnung & Lagerplatz
					if (ev.VarID > 1)
					{
						lvi.SubItems[chMaterialbezeichnung.Index].Text = ArtikelModul.Artikel.Load(ev.VarID).Bezeichnung;
						lvi.SubItems[chLager.Index].Text = eez.LagerPlatzBezeichnungKomplett;
					}
					else
					{
						String str = "SELECT aArtikelBezeichnung FROM techposmatzuordnung WHERE TechPosMatZuordnungID = " + ev.MatPosID;
						using (DataReaderEx reader = dbConn.getResultReaderEx(str, null))
						{
							// A missing direct-item row throws, which aborts the rest of the list
							// build.
							if (!reader.Read())
								throw new FenvitoRecordNotFoundException(
									Globalization.Sprachtools.Translate("Der zugeordnete Direktartikel konnte nicht gefunden werden!"));
							lvi.SubItems[chMaterialbezeichnung.Index].Text = reader.GetString("aArtikelBezeichnung");
						}
						lvi.SubItems[chLager.Index].Text = Fenvito.Globalization.Sprachtools.Translate("Materialverwaltung");
					}

					lvi.SubItems[chEntnehmen.Index].Text = Format.NKSMinAnzeige(eez.Menge);
					lvi.SubItems[chNummer.Index].Text = eez.Positionsnummer;
					lvi.SubItems[chEntnohmenAm.Index].Text = eez.Eintrag == null ? "" : eez.Eintrag.Date.ToShortDateString();
					lvi.SubItems[chBearbeiter.Index].Text = eez.Bearbeiter;
					lvi.SubItems[chSeriennr.Index].Text = eez.Serial;
					lvi.SubItems[chChargennr.Index].Text = eez.Charge;
					lvi.SubItems[chReststücknr.Index].Text = eez.Reststücknummer;
					// Image 0 of ilEntnahme marks a carried-out position; -1 shows none.
					if (eez.WurdeDurchgeführt) lvi.ImageIndex = 0;
					else lvi.ImageIndex = -1;
					// Only live rows carry their position in Tag; archived rows have no Tag.
					lvi.Tag = eez;
					lvPositionen.Items.AddOptimiert(lvi);
				}
			foreach (FertigungsauftragPosition fap in aktSchein.Fertigungsauftrag.GetAllePositionenInclGelöschte())
			{
				if (fap.IstHauptPosition == false && fap.IsHidden == true)
				{
					if (fap.Typ == PositionsTyp.Technologie || fap.Typ == PositionsTyp.Material)
					{
						foreach (EntnahmeEinlagerungZuoArchiviert eezArchiv in fap.NummernArchiv)
						{
							ListViewItem lvi = new ListViewItem(new string[lvPositionen.Columns.Count]);

							// Arbeitsgang
							lvi.SubItems[chArbeitsgang.Index].Text = fap.OberPosition.Bezeichnung;
							// Materialbezeichnung & Lagerplatz
							lvi.SubItems[chMaterialbezeichnung.Index].Text = fap.Bezeichnung;
							lvi.SubItems[chLager.Index].Text = eezArchiv.LagerPlatzBezeichnungKomplett;
							lvi.SubItems[chNummer.Index].Text = fap.PositionsNummerText;
							lvi.SubItems[chBearbeiter.Index].Text = eezArchiv.Bearbeiter;
							lvi.SubItems[chSeriennr.Index].Text = eezArchiv.Serial;
							lvi.SubItems[chChargennr.Index].Text = eezArchiv.Charge;
							lvi.SubItems[chReststücknr.Index].Text = eezArchiv.Reststücknummer;
							if (eezArchiv.Menge != null)
								lvi.SubItems[chEntnehmen.Index].Text = Format.NKSMinAnzeige(eezArchiv.Menge);
							if (eezArchiv.Eintrag != null)
								if (eezArchiv.Eintrag.Date != DateTime.MinValue)
									lvi.SubItems[chEntnohmenAm.Index].Text = eezArchiv.Eintrag.Date.ToString();
							if (eezArchiv.WurdeDurchgeführt) lvi.ImageIndex = 0;
							else lvi.ImageIndex = -1;
							lvPositionen.Items.AddOptimiert(lvi);
						}
					}
				}
			}
			lvPositionen.Items.ShowAddedListViewItems();
		}

		private bool EntnahmeMöglich()
		{
			foreach (ListViewItem lvi in lvPositionen.Items)
			{
				FertigungsauftragPosition p = (FertigungsauftragPosition)lvi.Tag;
				if (p.EntnahmeVorschlag.Wert != 0) return true;
			}
			return false;
		}

		/// <summary>
		/// Shows a hint and returns false at the first missing value: slip number first, then
		/// order.
		/// </summary>
		private bool FelderÜberprüfen()
		{
			if (tbNummer.Text == null || tbNummer.Text.Length == 0)
			{
				MessageBox.Show(Globalization.Sprachtools.Translate("Bitte geben Sie eine Materialentnahmescheinnummer ein."),
					Globalization.Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			if (this.ucAuftrag.Fertigungsauftrag == null)
			{
				MessageBox.Show(Globalization.Sprachtools.Translate("Bitte wählen Sie einen Fertigungsauftrag aus."),
					Globalization.Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			return true;
		}


		/// <summary>
		/// Locks the slip for editing. An ApplicationException is shown as a notification and gives
		/// false; other exceptions propagate.
		/// </summary>
		private bool DatensatzSperren()
		{
			if (aktSchein == null) return false;
			try 
			{
				aktSchein.QueryEditmode();
				return true;
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
		}
		#endregion Methoden - Buttons, Masken

		#region Vom Designer generierter Quellcode
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaterialentnahmeFormular));
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer2 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
            this.tabMaterialentnahme = new System.Windows.Forms.TabPage();
            this.gbLagerplanung = new System.Windows.Forms.GroupBox();
            this.tlvLagerplanung = new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeTreeListView(this.components);
            this.fenvitoSplitter1 = new WindowsControlLibrary.FenvitoSplitter();
            this.gbPositionen = new System.Windows.Forms.GroupBox();
            this.lvPositionen = new WindowsControlLibrary.FenvitoListView();
            this.chEntnohmen = new System.Windows.Forms.ColumnHeader();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
            this.chMaterialbezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chEntnehmen = new System.Windows.Forms.ColumnHeader();
            this.chLager = new System.Windows.Forms.ColumnHeader();
            this.chEntnohmenAm = new System.Windows.Forms.ColumnHeader();
            this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
            this.chSeriennr = new System.Windows.Forms.ColumnHeader();
            this.chChargennr = new System.Windows.Forms.ColumnHeader();
            this.chReststücknr = new System.Windows.Forms.ColumnHeader();
            this.gbAuswahl = new System.Windows.Forms.GroupBox();
            this.laFAstatus = new WindowsControlLibrary.FenvitoLabel();
            this.laBearbeiter = new WindowsControlLibrary.FenvitoLabel();
            this.ucErstelltAm = new WindowsControlLibrary.FenvitoDatePicker();
            this.laErstelltAm = new WindowsControlLibrary.FenvitoLabel();
            this.tbNummer = new WindowsControlLibrary.FenvitoTextBox();
            this.laNummer = new WindowsControlLibrary.FenvitoLabel();
            this.laAuftrag = new WindowsControlLibrary.FenvitoLabel();
            this.ucAuftrag = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
            this.ucBearbeiter = new Benutzerverwaltung.UserPicker();
            this.ucSuchPanel = new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeSuchPanel(this.components);
            this.ilEntnahme = new System.Windows.Forms.ImageList(this.components);
            this.tcFormular.SuspendLayout();
            this.tabMaterialentnahme.SuspendLayout();
            this.gbLagerplanung.SuspendLayout();
            this.gbPositionen.SuspendLayout();
            this.gbAuswahl.SuspendLayout();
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
            this.imageList.Images.SetKeyName(21, "");
            this.imageList.Images.SetKeyName(22, "");
            this.imageList.Images.SetKeyName(23, "");
            this.imageList.Images.SetKeyName(24, "");
            // 
            // buKopieren
            // 
            this.buKopieren.Enabled = false;
            // 
            // buDrucken
            // 
            this.buDrucken.Visible = true;
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(944, 42);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(240, 592);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(160, 592);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(320, 592);
            // 
            // tcFormular
            // 
            this.tcFormular.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tcFormular.ControlGuid = new System.Guid("dda26aa3-bdab-45a9-9894-4ef23b5087aa");
            this.tcFormular.Controls.Add(this.tabMaterialentnahme);
            this.tcFormular.Location = new System.Drawing.Point(368, 56);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(576, 568);
            this.tcFormular.TabIndex = 48;
            // 
            // tabMaterialentnahme
            // 
            this.tabMaterialentnahme.Controls.Add(this.gbLagerplanung);
            this.tabMaterialentnahme.Controls.Add(this.fenvitoSplitter1);
            this.tabMaterialentnahme.Controls.Add(this.gbPositionen);
            this.tabMaterialentnahme.Controls.Add(this.gbAuswahl);
            this.tabMaterialentnahme.Location = new System.Drawing.Point(4, 24);
            this.tabMaterialentnahme.Name = "tabMaterialentnahme";
            this.tabMaterialentnahme.Size = new System.Drawing.Size(568, 540);
            this.tabMaterialentnahme.TabIndex = 0;
            this.tabMaterialentnahme.Text = "Material";
            // 
            // gbLagerplanung
            // 
            this.gbLagerplanung.Controls.Add(this.tlvLagerplanung);
            this.gbLagerplanung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbLagerplanung.Location = new System.Drawing.Point(0, 72);
            this.gbLagerplanung.Name = "gbLagerplanung";
            this.gbLagerplanung.Size = new System.Drawing.Size(568, 236);
            this.gbLagerplanung.TabIndex = 8;
            this.gbLagerplanung.TabStop = false;
            this.gbLagerplanung.Text = "Dispositionsdaten";
            // 
            // tlvLagerplanung
            // 
            this.tlvLagerplanung.AllowColumnReorder = true;
            this.tlvLagerplanung.BackColor = System.Drawing.SystemColors.Window;
            this.tlvLagerplanung.CollapseOnDblClick = true;
            treeListViewItemCollectionComparer2.Column = 0;
            treeListViewItemCollectionComparer2.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tlvLagerplanung.Comparer = treeListViewItemCollectionComparer2;
            this.tlvLagerplanung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlvLagerplanung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tlvLagerplanung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvLagerplanung.GridLines = true;
            this.tlvLagerplanung.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvLagerplanung.HideSelection = false;
            this.tlvLagerplanung.Location = new System.Drawing.Point(3, 17);
            this.tlvLagerplanung.Name = "tlvLagerplanung";
            this.tlvLagerplanung.NeuItemActivated = false;
            this.tlvLagerplanung.Protected = false;
            this.tlvLagerplanung.Size = new System.Drawing.Size(562, 216);
            this.tlvLagerplanung.TabIndex = 0;
            this.tlvLagerplanung.UseCompatibleStateImageBehavior = false;
            this.tlvLagerplanung.SelectedIndexChanged += new System.EventHandler(this.OnLagerplanung_SelectedIndexChanged);
            this.tlvLagerplanung.DoubleClick += new System.EventHandler(this.OnLagerplanungDoubleClick);
            // 
            // fenvitoSplitter1
            // 
            this.fenvitoSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fenvitoSplitter1.Location = new System.Drawing.Point(0, 308);
            this.fenvitoSplitter1.MinExtra = 50;
            this.fenvitoSplitter1.MinSize = 50;
            this.fenvitoSplitter1.Name = "fenvitoSplitter1";
            this.fenvitoSplitter1.Size = new System.Drawing.Size(568, 16);
            this.fenvitoSplitter1.TabIndex = 6;
            this.fenvitoSplitter1.TabStop = false;
            // 
            // gbPositionen
            // 
            this.gbPositionen.Controls.Add(this.lvPositionen);
            this.gbPositionen.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbPositionen.Location = new System.Drawing.Point(0, 324);
            this.gbPositionen.Name = "gbPositionen";
            this.gbPositionen.Size = new System.Drawing.Size(568, 216);
            this.gbPositionen.TabIndex = 5;
            this.gbPositionen.TabStop = false;
            this.gbPositionen.Text = "Positionen";
            // 
            // lvPositionen
            // 
            this.lvPositionen.AllowColumnReorder = true;
            this.lvPositionen.BackColor = System.Drawing.SystemColors.Window;
            this.lvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chEntnohmen,
            this.chNummer,
            this.chArbeitsgang,
            this.chMaterialbezeichnung,
            this.chEntnehmen,
            this.chLager,
            this.chEntnohmenAm,
            this.chBearbeiter,
            this.chSeriennr,
            this.chChargennr,
            this.chReststücknr});
            this.lvPositionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPositionen.FullRowSelect = true;
            this.lvPositionen.GridLines = true;
            this.lvPositionen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvPositionen.HideSelection = false;
            this.lvPositionen.Location = new System.Drawing.Point(3, 17);
            this.lvPositionen.Name = "lvPositionen";
            this.lvPositionen.Protected = false;
            this.lvPositionen.Size = new System.Drawing.Size(562, 196);
            this.lvPositionen.TabIndex = 3;
            this.lvPositionen.UseCompatibleStateImageBehavior = false;
            this.lvPositionen.View = System.Windows.Forms.View.Details;
            // 
            // chEntnohmen
            // 
            this.chEntnohmen.Text = "Durchgeführt";
            // 
            // chNummer
            // 
            this.chNummer.Text = "Positionsnr.";
            this.chNummer.Width = 86;
            // 
            // chArbeitsgang
            // 
            this.chArbeitsgang.Text = "Arbeitsgang";
            this.chArbeitsgang.Width = 108;
            // 
            // chMaterialbezeichnung
            // 
            this.chMaterialbezeichnung.Text = "Materialbezeichnung";
            // 
            // chEntnehmen
            // 
            this.chEntnehmen.Text = "Menge";
            this.chEntnehmen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEntnehmen.Width = 100;
            // 
            // chLager
            // 
            this.chLager.Text = "Lager";
            // 
            // chEntnohmenAm
            // 
            this.chEntnohmenAm.Text = "Durchführungsdatum";
            // 
            // chBearbeiter
            // 
            this.chBearbeiter.Text = "Bearbeiter";
            // 
            // chSeriennr
            // 
            this.chSeriennr.Text = "Seriennr.";
            // 
            // chChargennr
            // 
            this.chChargennr.Text = "Chargennr.";
            // 
            // chReststücknr
            // 
            this.chReststücknr.Text = "Reststücknr.";
            // 
            // gbAuswahl
            // 
            this.gbAuswahl.Controls.Add(this.laFAstatus);
            this.gbAuswahl.Controls.Add(this.laBearbeiter);
            this.gbAuswahl.Controls.Add(this.ucErstelltAm);
            this.gbAuswahl.Controls.Add(this.laErstelltAm);
            this.gbAuswahl.Controls.Add(this.tbNummer);
            this.gbAuswahl.Controls.Add(this.laNummer);
            this.gbAuswahl.Controls.Add(this.laAuftrag);
            this.gbAuswahl.Controls.Add(this.ucAuftrag);
            this.gbAuswahl.Controls.Add(this.ucBearbeiter);
            this.gbAuswahl.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbAuswahl.Location = new System.Drawing.Point(0, 0);
            this.gbAuswahl.Name = "gbAuswahl";
            this.gbAuswahl.Size = new System.Drawing.Size(568, 72);
            this.gbAuswahl.TabIndex = 4;
            this.gbAuswahl.TabStop = false;
            // 
            // laFAstatus
            // 
            this.laFAstatus.Location = new System.Drawing.Point(460, 16);
            this.laFAstatus.Name = "laFAstatus";
            this.laFAstatus.Size = new System.Drawing.Size(100, 21);
            this.laFAstatus.TabIndex = 13;
            this.laFAstatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laBearbeiter
            // 
            this.laBearbeiter.Location = new System.Drawing.Point(216, 40);
            this.laBearbeiter.Name = "laBearbeiter";
            this.laBearbeiter.Size = new System.Drawing.Size(72, 21);
            this.laBearbeiter.TabIndex = 12;
            this.laBearbeiter.Text = "Bearbeiter";
            this.laBearbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucErstelltAm
            // 
            this.ucErstelltAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucErstelltAm.Location = new System.Drawing.Point(104, 40);
            this.ucErstelltAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucErstelltAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucErstelltAm.Name = "ucErstelltAm";
            this.ucErstelltAm.Size = new System.Drawing.Size(88, 20);
            this.ucErstelltAm.TabIndex = 2;
            // 
            // laErstelltAm
            // 
            this.laErstelltAm.Location = new System.Drawing.Point(8, 40);
            this.laErstelltAm.Name = "laErstelltAm";
            this.laErstelltAm.Size = new System.Drawing.Size(96, 21);
            this.laErstelltAm.TabIndex = 9;
            this.laErstelltAm.Text = "Erstellt am";
            this.laErstelltAm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNummer
            // 
            this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummer.Location = new System.Drawing.Point(104, 16);
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(88, 21);
            this.tbNummer.TabIndex = 1;
            // 
            // laNummer
            // 
            this.laNummer.Location = new System.Drawing.Point(8, 16);
            this.laNummer.Name = "laNummer";
            this.laNummer.Size = new System.Drawing.Size(96, 21);
            this.laNummer.TabIndex = 7;
            this.laNummer.Text = "Materialschein";
            this.laNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laAuftrag
            // 
            this.laAuftrag.Location = new System.Drawing.Point(216, 16);
            this.laAuftrag.Name = "laAuftrag";
            this.laAuftrag.Size = new System.Drawing.Size(72, 21);
            this.laAuftrag.TabIndex = 0;
            this.laAuftrag.Text = "Auftrag";
            this.laAuftrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucAuftrag
            // 
            this.ucAuftrag.Fertigungsauftrag = null;
            this.ucAuftrag.Location = new System.Drawing.Point(288, 16);
            this.ucAuftrag.Name = "ucAuftrag";
            this.ucAuftrag.Size = new System.Drawing.Size(168, 21);
            this.ucAuftrag.TabIndex = 3;
            this.ucAuftrag.AuswahlGeändert += new System.EventHandler(this.ucAuftrag_AuswahlGeändert);
            // 
            // ucBearbeiter
            // 
            this.ucBearbeiter.Location = new System.Drawing.Point(288, 40);
            this.ucBearbeiter.Name = "ucBearbeiter";
            this.ucBearbeiter.Size = new System.Drawing.Size(272, 20);
            this.ucBearbeiter.TabIndex = 6;
            this.ucBearbeiter.Visible = false;
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(360, 536);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 47;
            // 
            // ilEntnahme
            // 
            this.ilEntnahme.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilEntnahme.ImageStream")));
            this.ilEntnahme.TransparentColor = System.Drawing.Color.Transparent;
            this.ilEntnahme.Images.SetKeyName(0, "ok.gif");
            this.ilEntnahme.Images.SetKeyName(1, "löschen.ico");
            // 
            // MaterialentnahmeFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(944, 621);
            this.Controls.Add(this.tcFormular);
            this.Controls.Add(this.ucSuchPanel);
            this.Name = "MaterialentnahmeFormular";
            this.Text = "Materialscheine";
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.tcFormular.ResumeLayout(false);
            this.tabMaterialentnahme.ResumeLayout(false);
            this.gbLagerplanung.ResumeLayout(false);
            this.gbPositionen.ResumeLayout(false);
            this.gbAuswahl.ResumeLayout(false);
            this.gbAuswahl.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion Vom Designer generierter Quellcode

		#region Ereignisbehandlung
		
		/// <summary>
		/// Shows the order status. It rejects orders outside the four accepted statuses, and for a
		/// new slip it rejects orders that already have a slip; in both cases the picker is cleared
		/// and refocused.
		/// </summary>
		private void ucAuftrag_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if (this.ucAuftrag.Fertigungsauftrag == null)
				laFAstatus.Text = "";
			else this.laFAstatus.Text = ucAuftrag.Fertigungsauftrag.Status.ToString();

			if (ucAuftrag.Fertigungsauftrag != null && 
				ucAuftrag.Fertigungsauftrag.Status != Fertigungsaufträge.Enum.FertigungsauftragStatus.Disponiert &&
				ucAuftrag.Fertigungsauftrag.Status != Fertigungsaufträge.Enum.FertigungsauftragStatus.Eingesteuert &&
				ucAuftrag.Fertigungsauftrag.Status != Fertigungsaufträge.Enum.FertigungsauftragStatus.Ausgesteuert &&
				ucAuftrag.Fertigungsauftrag.Status != Fertigungsaufträge.Enum.FertigungsauftragStatus.Abgeschlossen)
			{
				MessageBox.Show(Globalization.Sprachtools.Translate("Der Auftrag ist nicht eingesteuert, ausgesteuert oder abgeschlossen."), 
					Globalization.Sprachtools.Translate("Lagerentnahme nicht möglich"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				ucAuftrag.Fertigungsauftrag = null;
				ucAuftrag.Focus();
				return;
			}

			// The duplicate check applies only to new slips, because an existing slip already
			// belongs to its order.
			if (aktSchein.IsNew == true && ucAuftrag.Fertigungsauftrag != null)
			{
				if (ucAuftrag.Fertigungsauftrag.MaterialEntnahmeSchein != null)
				{
					FenvitoEvents.Notification(Globalization.Sprachtools.Translate(
						"Für diesen Fertigungsauftrag besteht bereits ein Materialentnahmeschein!"));
					ucAuftrag.Fertigungsauftrag = null;
					ucAuftrag.Focus();
				}
			}
		}

		/// <summary>
		/// The menu entry reuses the double-click handler.
		/// </summary>
		private void miMaterialentnahme_Click(object sender, System.EventArgs e)
		{
			if (this.tlvLagerplanung.SelectedItems.Count == 0) return;
			this.OnLagerplanungDoubleClick(sender, e);
		}

		private void miMaterialrückgabe_Click(object sender, System.EventArgs e)
		{
			if (this.tlvLagerplanung.SelectedItems.Count == 0) return;
			this.Materialrückgabe();
		}

		/// <summary>
		/// Same test as Material, applied to the context menu entries each time the menu opens.
		/// </summary>
		private void ContextMenu_Popup(object sender, System.EventArgs e)
		{
			if (this.tlvLagerplanung.SelectedItems.Count > 0 &&
				this.tlvLagerplanung.SelectedItems[0].SubItems[0].Text == "Material" &&
				this.tlvLagerplanung.Protected == false)
			{
				this.miMaterialrückgabe.Enabled = true;
				this.miMaterialentnahme.Enabled = true;
			}
			else
			{
				this.miMaterialrückgabe.Enabled = false;
				this.miMaterialentnahme.Enabled = false;
			}
		}

		/// <summary>
		/// If the user cancels the save prompt, the current slip stays. No selection empties the
		/// mask. A row without a Tag, as added by Neu, reruns the search instead of loading.
		/// </summary>
		private void LvMaterialschein_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!Speicherabfrage()) return;
			BearbeitenVerlassen(true);
			if (this.ucSuchPanel.LvMaterialschein.SelectedItems.Count == 0)
			{
				LeereMaskeLaden(this.tcFormular);
				aktSchein = null;
				UpdateButtons();
				return;
			}
			if (this.ucSuchPanel.LvMaterialschein.SelectedItems[0].Tag != null)
			{
				aktSchein = new Materialentnahmeschein(
					(int)this.ucSuchPanel.LvMaterialschein.SelectedItems[0].Tag);
				MaskenLaden();
				UpdateButtons();
			}
			else 
			{
				this.ucSuchPanel.SucheBeginnen();
				// Anzeige-ListView neu erstellen!
			}
		}


		/// <summary>
		/// While the flag is false, events raised during this handler are ignored. The finally block
		/// sets it back to true however the handler ends, by an exception too, so the list keeps reacting.
		/// </summary>
		private void LvMaterialkorrektur_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!LvMaterialkorrektur_SelectedIndexChanged_Active) return;
			LvMaterialkorrektur_SelectedIndexChanged_Active = false;
			try
			{
				// The prompt's result is not checked here, so the switch goes ahead either way.
				Speicherabfrage();
				BearbeitenVerlassen(true);

				if (this.ucSuchPanel.LvMaterialkorrektur.SelectedItems.Count == 0)
				{
					LeereMaskeLaden(this.tcFormular);
					aktSchein = null;
					UpdateButtons();
					return;
				}

				// A row without a slip ID first asks the panel to refresh the slip tags for its
				// order.
				if (this.ucSuchPanel.LvMaterialkorrektur.SelectedItems[0].Tag == null)
				{
					ucSuchPanel.MaterialscheinTagsAktualisieren((int)this.ucSuchPanel.LvMaterialkorrektur.SelectedItems[0].SubItems[ucSuchPanel.ChFAIndex].Tag);
				}
				if (this.ucSuchPanel.LvMaterialkorrektur.SelectedItems[0].Tag != null)
				{
					// Materialschein und Fertigungsauftrag gehören zusammen
					if (aktSchein != null &&
						aktSchein.ID == ((int)this.ucSuchPanel.LvMaterialkorrektur.SelectedItems[0].Tag))
					{
						return;
					}

					aktSchein = new Materialentnahmeschein(
						(int)this.ucSuchPanel.LvMaterialkorrektur.SelectedItems[0].Tag);
					MaskenLaden();
					UpdateButtons();
				}
				else 
				{
					// Materialschein und Fertigungsauftrag gehören nicht zusammen
					try
					{
						// Still no slip: one is created and saved for the order, with disposition
						// run first if needed. The panel then records the slip-to-order link. Any
						// failure leaves an empty mask.
						aktSchein = new Materialentnahmeschein();
						Fertigungsauftrag fa = 
							new Fertigungsauftrag((int)this.ucSuchPanel.LvMaterialkorrektur.SelectedItems[0].SubItems[ucSuchPanel.ChFAIndex].Tag);
						if (fa.Disponiert == false) 
						{
							fa.DispositionNachholen();
							fa.Save();
						}
						aktSchein.Fertigungsauftrag = fa;
						aktSchein.Save();
						ucSuchPanel.SetzeMaterialscheinID(aktSchein.ID, aktSchein.Fertigungsauftrag.ID);
						MaskenLaden();
						UpdateButtons();
					}
					catch
					{
						LeereMaskeLaden(this.tcFormular);
						aktSchein = null;
						UpdateButtons();
					}
				}
			}
			finally
			{
				LvMaterialkorrektur_SelectedIndexChanged_Active = true;
			}
		}

		/// <summary>
		/// Activating a list row starts editing, but only when editing is currently allowed.
		/// </summary>
		private void ActiveListView_ItemActivate(object sender, EventArgs e)
		{
			if (this.buBearbeiten.Enabled == false || this.aktSchein == null) return;
			this.Bearbeiten();
		}

		/// <summary>
		/// After a quantity is validated, buttons are refreshed and proposals with quantities
		/// become slip positions.
		/// </summary>
		private void EntnahmeMenge_Validated(object sender, System.EventArgs e)
		{
			this.UpdateButtons();
			ÜbernahmeDialogAnzeigen();
		}

		/// <summary>
		/// With the slip list active, refresh and correct are removed and print goes before the
		/// last two buttons. With the correction list, refresh and correct return at positions 5
		/// and 6 and print is removed.
		/// </summary>
		private void RbLV_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ucSuchPanel.MaterialscheinNummernListViewAktiv)
			{
				toolBar.Buttons.Remove(buAktualisieren);
				toolBar.Buttons.Remove(buKorrigieren);
				toolBar.Buttons.Insert(toolBar.Buttons.Count - 2, buDrucken);
			}
			else
			{
				toolBar.Buttons.Insert(5, buAktualisieren);
				toolBar.Buttons.Insert(6, buKorrigieren);
				toolBar.Buttons.Remove(buDrucken);
			}
			UpdateButtons();
		}

		/// <summary>
		/// Removes the delete entry from the list context menu, matching the removed delete button.
		/// </summary>
		protected override void OnContextMenuAnpassen(FenvitoListView lv)
		{
			itemMenu.MenuItems.Remove(miLöschen);
		}

		private void OnLagerplanung_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.Material();
		}

		/// <summary>
		/// Needs an unprotected tree, a selected row, and both a material assignment and an order
		/// position behind it; otherwise nothing happens.
		/// </summary>
		private void OnLagerplanungDoubleClick(object sender, System.EventArgs e)
		{
			if (this.tlvLagerplanung.Protected) return;
			if (this.tlvLagerplanung.SelectedItems.Count == 0) return;

			TreeListViewItem tlvi = this.tlvLagerplanung.SelectedItems[0];
			Entnahmevorschlag ev = tlvLagerplanung.SelectedEntnahmevorschlag;
			MatZuordnungBase mzb = tlvLagerplanung.SelectedMatZuordnungBase;
			FertigungsauftragPosition fap = tlvLagerplanung.SelectedFertigungsauftragPosition;
			if (mzb == null) return;
			if (fap == null) return;

			using (MaterialEntnahmeDialog ued = new MaterialEntnahmeDialog(aktSchein.Fertigungsauftrag, fap, mzb, ev))
			if (ued.ShowDialog() == DialogResult.OK)
			{
				EntnahmeEinlagerungZuo eez = ued.EntnahmeZuordnung;
				if (eez != null)
				{
					fap.Nummern.Add(eez);
					aktSchein.Positionen.Add(eez);
				}

				UpdateButtons();
				tlvLagerplanung.UpdateTreeListViewItem(tlvi);
			}
		}

		/// <summary>
		/// Ctrl+F5 withdraws and Ctrl+F6 returns, each only while its toolbar button is enabled.
		/// Every other key, or a disabled action, goes to the base handler.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keydata)
		{
			if (keydata == (Keys.F5 | Keys.Control))
			{
				if (buMaterialentnahme.Enabled)
				{
					this.OnlagerPlanungKopie();
					this.UpdateButtons();
					return true;
				}
			}
			if (keydata == (Keys.F6 | Keys.Control))
			{
				if (buMaterialrückgabe.Enabled)
				{
					this.Materialrückgabe();
					this.UpdateButtons();
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keydata);
		}
		#endregion Ereignisbehandlung
	}
}
