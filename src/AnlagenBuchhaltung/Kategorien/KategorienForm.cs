/*
 * Maintains asset categories in a tree of up to three levels. The tree in the search panel selects
 * a category, and the tab beside it shows the category's number, name and two ledger accounts
 * together with the assets assigned to it. Selecting a node builds a Kategorie from the node's
 * Tag. MaskenLaden copies that record into the controls, and Speichern copies the controls back
 * and saves. The handlers share aktKategorie, selectedNode and inserting, and BeforeSelect blocks
 * leaving a record that is modified or new. In search mode the editing tab and the edit and delete
 * buttons are hidden, and a double-click hands the chosen category back through the OK button.
 */
using System;

using WindowsControlLibrary;
using Fenvito.Globalization;

namespace AnlagenBuchhaltung.Kategorien {

	public class KategorienForm : FenvitoBaseForm {
		/// <summary>
		/// The category currently shown; null means an empty mask, and UpdateButtons then disables
		/// save, discard, edit and delete.
		/// </summary>
		private Kategorie aktKategorie			= null;
		/// <summary>
		/// Node remembered as the parent for Neu; it is updated by AfterSelect, Click and the Enter
		/// key, and cleared when a click hits empty space or Ctrl+F7 is pressed.
		/// </summary>
		private System.Windows.Forms.TreeNode selectedNode = null;
		private bool suche						= false;
		/// <summary>
		/// True while AnlagegüterFüllen refills the asset list; AfterSelect, Click and Neu return
		/// at once while it is set.
		/// </summary>
		private bool inserting					= false;

		private WindowsControlLibrary.FenvitoTabControl tcKategorien;
		private System.Windows.Forms.TabPage	tabAllgemein;
		private System.Windows.Forms.GroupBox	gbÜbersicht;
		private WindowsControlLibrary.EditableListView lvAnlagegut;
		private System.Windows.Forms.ColumnHeader chAnlagegutID;
		private System.Windows.Forms.ColumnHeader chInventarNr;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chHersteller;
		private System.Windows.Forms.ColumnHeader chStandort;
		private System.Windows.Forms.ColumnHeader chNutzungsdauer;
		private System.Windows.Forms.ColumnHeader chKaufdatum;
		private System.Windows.Forms.ColumnHeader chKaufpreis;
		private System.Windows.Forms.ColumnHeader chAK;
		private System.Windows.Forms.GroupBox	gbKategorieDaten;
		private System.Windows.Forms.Panel		panel1;

		public WindowsControlLibrary.FenvitoTextBox		tbKategorieBez;
		private WindowsControlLibrary.FenvitoLabel		laAbschrKonto;
		private WindowsControlLibrary.FenvitoLabel	laAnlagekonto;
		private WindowsControlLibrary.FenvitoLabel	laKategorieBez;
		private WindowsControlLibrary.FenvitoSplitter splPanelAllgemein;
		private BuchungModul.SachKontoPicker ucAbschreibungskonto;
		private BuchungModul.SachKontoPicker ucAnlagekonto;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.IntegerTextBox tbNummer;
		private KategorieSuchPanel kategorieSuchPanel1;

		// Suche kann durch jedes Modul aufgerufen werden
		public KategorienForm(Benutzerverwaltung.User user)
			: this(user, false) {}
		/// <summary>
		/// InitializeComponent has to run first because InitFenvitoBaseClass and Init work on the
		/// controls it creates. The search panel receives the user before Init and SucheBeginnen,
		/// and the tree handlers are attached only after the panel is filled.
		/// </summary>
		public KategorienForm(Benutzerverwaltung.User user, bool suche)
			: base(user, CallaTia.LizenzTyp.RW|CallaTia.LizenzTyp.Puls, "2B") {

			this.user = user;
			dbConn = user.Datenbankverbindung;

			InitializeComponent();
			InitFenvitoBaseClass(kategorieSuchPanel1,tcKategorien, suche);

			Init(suche);

			lvAnlagegut.Empty();

			this.suche = suche;

			// In search mode only the tree is used for picking, so the detail tab and the edit and
			// delete buttons are hidden.
			if (suche) {
				tcKategorien.Visible = false;
				buBearbeiten.Visible = false;
				buLöschen.Visible = false;
			}
			else
				WindowState = System.Windows.Forms.FormWindowState.Maximized;

			kategorieSuchPanel1.User = this.user;
			kategorieSuchPanel1.Init();
			kategorieSuchPanel1.SucheBeginnen();

			kategorieSuchPanel1.treeKategorien.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeKategorien_AfterSelect);
			kategorieSuchPanel1.treeKategorien.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeKategorien_BeforeSelect);
			kategorieSuchPanel1.treeKategorien.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeKategorien_AfterLabelEdit);
			kategorieSuchPanel1.treeKategorien.Click += new System.EventHandler(this.treeKategorien_Click);
			kategorieSuchPanel1.treeKategorien.DoubleClick += new System.EventHandler(this.treeKategorien_DoubleClick);
			// The form opens in view mode; editing starts only through Bearbeiten.
			this.Editiermodus(false);
		}
		private void Init(bool suche) {
			base.LeereMaskeLaden(tcKategorien);
			ChangedHandlerInstallieren(tcKategorien);

			if (aktKategorie != null)
				aktKategorie.lfdid = new WindowsControlLibrary.LaufnummerAlpha("KategorieNr","AnlagenKategorien","KategorieNr");

			// The connection is taken from the current user here, replacing the one the
			// constructor read from the passed user.
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			ButtonStart();
		}
		/// <summary>
		/// Rebuilds the toolbar with its seven buttons. Until a category is loaded, only new, help
		/// and close are enabled; UpdateButtons adjusts the rest later.
		/// </summary>
		private void ButtonStart() {
			toolBar.Buttons.Clear();

			toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[]
				{
					buNeu,
					buBearbeiten,
					buSpeichern,
					buVerwerfen,
					buLöschen,
					buHilfe,
					buBeenden
				});


			buNeu.Enabled = true;
			buBearbeiten.Enabled = false;
			buSpeichern.Enabled = false;
			buVerwerfen.Enabled = false;
			buLöschen.Enabled = false;
			buHilfe.Enabled = true;

			buBeenden.Enabled = true;
		}

		/// <summary>
		/// Each row starts with one empty string per column, so sub-items can be addressed by each
		/// header's Index even after columns are reordered. The location and acquisition-cost
		/// columns stay empty, and the row Tag holds the asset ID.
		/// </summary>
		private void AnlagegüterFüllen() {
			inserting = true;
			lvAnlagegut.Empty();
			System.Windows.Forms.ListViewItem listItem;
			foreach(AnlagenBuchhaltung.AnlagenGüter.Anlagengut a in aktKategorie.Anlagegüter) {
				listItem = new System.Windows.Forms.ListViewItem(new string[lvAnlagegut.Columns.Count]);
				listItem.SubItems[chAnlagegutID.Index].Text = a.ID.ToString();
				listItem.SubItems[chInventarNr.Index].Text	= a.InventarNr;
				listItem.SubItems[chBezeichnung.Index].Text	= a.Bezeichnung;
				listItem.SubItems[chKaufpreis.Index].Text = a.Einkaufspreis.ToString();
				listItem.SubItems[chHersteller.Index].Text = (a.Lieferant==null) ? "" : a.Lieferant.Firmenname;
				// The purchase date is shown as a short date. Without one, the construction end
				// date goes into the same column using full ToString formatting.
				if (a.DateKaufdatum!=null) {
					listItem.SubItems[chKaufdatum.Index].Text		= a.DateKaufdatum.Date.ToShortDateString();
				} else if(a.DateKaufdatum==null && a.DateBauende!=null) {// Bemerkung zu BauEnde: Hier steht zwar Kaufdatum, aber sicherlich auch als Anlagengut Gebäude gedacht ist
					listItem.SubItems[chKaufdatum.Index].Text		= a.DateBauende.Date.ToString();
				}
				listItem.SubItems[chNutzungsdauer.Index].Text = a.Nutzungsdauer.ToString();
				listItem.Tag = a.ID;
				lvAnlagegut.Items.Add(listItem);
			}
			inserting = false;
		}
		/// <summary>
		/// isLoading is raised while the controls are filled. It is also reset in the catch, along
		/// with inserting, so an ApplicationException from the asset list does not leave either
		/// flag stuck at true.
		/// </summary>
		protected override void MaskenLaden() {
			if (aktKategorie == null) {
				LeereMaskeLaden(tcKategorien);
				return;
			}
			if (aktKategorie != null) {
				try {
					isLoading						= true;
					this.tbNummer.Value				= aktKategorie.KategorieNr;
					this.tbKategorieBez.Text		= aktKategorie.Bezeichnung;
					this.ucAnlagekonto.DatensatzID	= aktKategorie.AnlagenkontoID;
					this.ucAbschreibungskonto.DatensatzID = aktKategorie.AbschreibKontoID;
					AnlagegüterFüllen();
					isLoading						= false;
				} catch (System.ApplicationException ex) {
					isLoading						= false;
					inserting						= false;
					FenvitoEvents.Notification(ex);
				}
			}
		}



		/// <summary>
		/// Save and discard are enabled only while the record is modified or new. Delete is
		/// disabled for a standard category, and edit is turned off while editing with assets
		/// selected in the list.
		/// </summary>
		protected override void UpdateButtons() {
			this.buNeu.Enabled			= true;
			if (aktKategorie != null) {
				this.buVerwerfen.Enabled	= aktKategorie.Modified || aktKategorie.IsNew;
				this.buSpeichern.Enabled	= aktKategorie.Modified || aktKategorie.IsNew;
				this.buBearbeiten.Enabled	= !editiermodus;
				this.buLöschen.Enabled		= (!aktKategorie.StandardKategorie);
				if (editiermodus && lvAnlagegut.SelectedItems.Count > 0)
				{
					buLöschen.Enabled			= aktKategorie!=null && !aktKategorie.StandardKategorie;
					buBearbeiten.Enabled		= false;
				}
			} else {
				this.buVerwerfen.Enabled	= false;
				this.buSpeichern.Enabled	= false;
				this.buBearbeiten.Enabled	= false;
				this.buLöschen.Enabled		= false;
			}
		}
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData) {
			if (keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.ClientSearch)) {
				kategorieSuchPanel1.treeKategorien.Focus();
				kategorieSuchPanel1.treeKategorien.Select();
				return true;
			}
			// During editing on the general tab, or while a node label is being edited, the Delete
			// key goes to the base so it deletes text; otherwise it deletes the category.
			if (keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.Löschen)) {
				if ((tcKategorien.SelectedTab == this.tabAllgemein && editiermodus)
					|| (kategorieSuchPanel1.treeKategorien.SelectedNode!=null && kategorieSuchPanel1.treeKategorien.SelectedNode.IsEditing))
					return base.ProcessCmdKey(ref msg, keyData);
				Löschen();
				return true;
			}
			if (keyData == (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F7)) {
				buSpeichern.Enabled = true;	// so wird erzwungen das eine Abfrage zur Speicherung erfolgt
				// If the query succeeds but Speichern fails while a category is loaded, the
				// new-category step is skipped. Otherwise the tree selection is cleared so Neu
				// creates a top-level category.
				if (this.Speicherabfrage() && !Speichern() && aktKategorie!=null)
					return true;
				kategorieSuchPanel1.treeKategorien.SelectedNode = null;
				selectedNode = null;
				Neu();
				return true;
			}
			// Remembers the node confirmed with Enter as the parent for a later Neu.
			if (keyData == System.Windows.Forms.Keys.Enter && kategorieSuchPanel1.treeKategorien.Focused)
				selectedNode = kategorieSuchPanel1.treeKategorien.SelectedNode;

			return base.ProcessCmdKey (ref msg, keyData);
		}
		/// <summary>
		/// Depth check: the loop counts ancestors of the remembered node. For root → child →
		/// grandchild selected, cnt is 2 and the insert is rejected, because the new node would sit
		/// on a fourth level. Without a selection, a "Neue Kategorie" node is inserted with the
		/// fixed value 1. Otherwise a "Neue Gruppe" node is inserted with the selected node's Tag.
		/// </summary>
		protected override void Neu() {
			if (buNeu.Enabled == false || this.Speicherabfrage() == false)
				return;
			if (inserting)
				return;
			try {
				if (selectedNode != null) kategorieSuchPanel1.treeKategorien.SelectedNode = selectedNode;

				if (selectedNode != null) {
					System.Windows.Forms.TreeNode t = selectedNode;
					int cnt = 0;
					while (t.Parent != null) {
						t = t.Parent;
						cnt++;
					}
					if (cnt >= 2) {
						throw new System.ApplicationException(Sprachtools.Translate("Kategorien dürfen nicht mehr als 3 Ebenen tief geschachtelt werden."));
					}
				}

				if (aktKategorie!=null) Bearbeiten();
				if (kategorieSuchPanel1.treeKategorien.SelectedNode == null) {
					kategorieSuchPanel1.treeKategorien.InsertNode("Neue Kategorie",1);
				} else {
					selectedNode = kategorieSuchPanel1.treeKategorien.SelectedNode;
					kategorieSuchPanel1.treeKategorien.InsertNode("Neue Gruppe",(int)kategorieSuchPanel1.treeKategorien.SelectedNode.Tag);
				}
				Bearbeiten();

				DatensatzWurdeVerändert();

			} catch (System.ApplicationException ex) {
				// Validation errors thrown as ApplicationException are shown as input errors;
				// anything else is reported as it is.
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Eingabefehler"));
			} catch (System.Exception ex) {
				FenvitoEvents.Notification(ex);
			}
		}
		/// <summary>
		/// Works only when edit is enabled, a category is loaded and the form is Extended. A
		/// standard category only protects its name box. Any other category starts label editing on
		/// the selected tree node.
		/// </summary>
		protected override void Bearbeiten() {
			if (buBearbeiten.Enabled == false || aktKategorie == null)
				return;

			if (this.Extended == false)
				return;
			try {
				Editiermodus(true);
				if (aktKategorie.StandardKategorie) {
					tbKategorieBez.Protected = true;
				} else {
					kategorieSuchPanel1.treeKategorien.SelectedNode.BeginEdit();
				}
				tbKategorieBez.Focus();

			} catch (System.ApplicationException ex) {
				FenvitoEvents.Notification(ex);
			}
		}
		/// <summary>
		/// Returns false without saving when save is disabled, validation fails or no category is
		/// loaded. Both accounts are required only for a new category. The controls are then
		/// written to the record, the record is saved, and the tree node is renamed to match. Only
		/// a completed save returns true, which Ctrl+F7 relies on.
		/// </summary>
		protected override bool Speichern() {
			if (buSpeichern.Enabled ==false || !ValidateAllControls(this) || aktKategorie == null)
				return false;

			try {
				if (this.ucAbschreibungskonto.Konto == null || this.ucAnlagekonto.Konto == null) {
					if (aktKategorie != null && aktKategorie.IsNew) {
						ucAnlagekonto.Focus();
						throw new System.ApplicationException(Sprachtools.Translate("Es fehlen Angaben zur aktuellen Kategorie\nBitte geben Sie die Konten an"));
					}
				}
				aktKategorie.KategorieNr = this.tbNummer.Value;
				aktKategorie.KategorieName = this.tbKategorieBez.Text;
				aktKategorie.AnlagenkontoID	= this.ucAnlagekonto.DatensatzID;
				aktKategorie.AbschreibKontoID = this.ucAbschreibungskonto.DatensatzID;
				aktKategorie.Save();
				kategorieSuchPanel1.treeKategorien.SelectedNode.Text = this.tbKategorieBez.Text;

				UpdateButtons();
			} catch (System.ApplicationException ex) {
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Eingabefehler"));
					return false;
			} catch (System.Exception ex) {
				FenvitoEvents.Notification(ex);
				return false;
			}

			return true;
		}
		/// <summary>
		/// Reject runs first. If the record is still new afterwards, its unsaved tree node is
		/// removed.
		/// </summary>
		protected override void Verwerfen() {
			if (!buVerwerfen.Enabled) return;
			try {
				aktKategorie.Reject();
				if (aktKategorie.IsNew) kategorieSuchPanel1.treeKategorien.SelectedNode.Remove();
				Editiermodus(false);
			} catch(System.ApplicationException ex) {
				FenvitoEvents.Notification(ex);
			}
		}
		/// <summary>
		/// Standard categories are refused with a message; the actual deletion is done by the
		/// tree's DeleteSelected on the selected node.
		/// </summary>
		protected override void Löschen() {
			if (aktKategorie == null || !buLöschen.Enabled) return;

			try {
				if (aktKategorie.StandardKategorie) throw new System.ApplicationException(Sprachtools.Translate("Eine Standardkategorie kann nicht gelöscht werden"));
				if (kategorieSuchPanel1.treeKategorien.SelectedNode != null) {
					kategorieSuchPanel1.treeKategorien.DeleteSelected();
				}
			} catch(System.ApplicationException ex) {
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Fehler beim Löschen"));
			}
		}
		/// <summary>
		/// Quick print, copy and print have no effect on this form.
		/// </summary>
		protected override void Schnelldrucken() {}
		protected override void Kopieren() {}
		protected override void Drucken()  {}


		private void DatenAusDialog() {
			if (aktKategorie != null) {
				aktKategorie.KategorieName  = tbKategorieBez.Text;
			}
		}
		// Die Datensatzklasse des zu verwendenden Steuerelements
		protected override WindowsControlLibrary.IDatensatz Datensatz {
			// Gives the base class and BeforeSelect access to the current record; null when
			// nothing is loaded.
			get {
				return aktKategorie;
			}
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KategorienForm));
			this.tcKategorien = new WindowsControlLibrary.FenvitoTabControl();
			this.tabAllgemein = new System.Windows.Forms.TabPage();
			this.gbÜbersicht = new System.Windows.Forms.GroupBox();
			this.lvAnlagegut = new WindowsControlLibrary.EditableListView();
			this.chAnlagegutID = new System.Windows.Forms.ColumnHeader();
			this.chInventarNr = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chStandort = new System.Windows.Forms.ColumnHeader();
			this.chNutzungsdauer = new System.Windows.Forms.ColumnHeader();
			this.chKaufdatum = new System.Windows.Forms.ColumnHeader();
			this.chKaufpreis = new System.Windows.Forms.ColumnHeader();
			this.chAK = new System.Windows.Forms.ColumnHeader();
			this.chHersteller = new System.Windows.Forms.ColumnHeader();
			this.gbKategorieDaten = new System.Windows.Forms.GroupBox();
			this.ucAbschreibungskonto = new BuchungModul.SachKontoPicker();
			this.ucAnlagekonto = new BuchungModul.SachKontoPicker();
			this.tbKategorieBez = new WindowsControlLibrary.FenvitoTextBox();
			this.laAbschrKonto = new WindowsControlLibrary.FenvitoLabel();
			this.laAnlagekonto = new WindowsControlLibrary.FenvitoLabel();
			this.laKategorieBez = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.splPanelAllgemein = new WindowsControlLibrary.FenvitoSplitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.kategorieSuchPanel1 = new KategorieSuchPanel();
			this.tbNummer = new WindowsControlLibrary.IntegerTextBox();
			this.tcKategorien.SuspendLayout();
			this.tabAllgemein.SuspendLayout();
			this.gbÜbersicht.SuspendLayout();
			this.gbKategorieDaten.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(832, 44);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(128, 440);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
			this.buAbbrechen.Visible = false;
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(32, 440);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(86, 25);
			this.buOK.Visible = false;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(224, 440);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			this.buErweitern.Visible = false;
			// 
			// tcKategorien
			// 
			this.tcKategorien.Controls.Add(this.tabAllgemein);
			this.tcKategorien.Dock = System.Windows.Forms.DockStyle.Right;
			this.tcKategorien.Location = new System.Drawing.Point(394, 44);
			this.tcKategorien.Name = "tcKategorien";
			this.tcKategorien.SelectedIndex = 0;
			this.tcKategorien.Size = new System.Drawing.Size(438, 429);
			this.tcKategorien.TabIndex = 52;
			// 
			// tabAllgemein
			// 
			this.tabAllgemein.Controls.Add(this.gbÜbersicht);
			this.tabAllgemein.Controls.Add(this.gbKategorieDaten);
			this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
			this.tabAllgemein.Name = "tabAllgemein";
			this.tabAllgemein.Size = new System.Drawing.Size(430, 401);
			this.tabAllgemein.TabIndex = 0;
			this.tabAllgemein.Text = "Allgemein";
			// 
			// gbÜbersicht
			// 
			this.gbÜbersicht.Controls.Add(this.lvAnlagegut);
			this.gbÜbersicht.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbÜbersicht.Location = new System.Drawing.Point(0, 168);
			this.gbÜbersicht.Name = "gbÜbersicht";
			this.gbÜbersicht.Size = new System.Drawing.Size(430, 233);
			this.gbÜbersicht.TabIndex = 1;
			this.gbÜbersicht.TabStop = false;
			this.gbÜbersicht.Text = "Anlagengüter";
			// 
			// lvAnlagegut
			// 
			this.lvAnlagegut.AllowColumnReorder = true;
			this.lvAnlagegut.BackColor = System.Drawing.SystemColors.Window;
			this.lvAnlagegut.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.chAnlagegutID,
																						   this.chInventarNr,
																						   this.chBezeichnung,
																						   this.chStandort,
																						   this.chNutzungsdauer,
																						   this.chKaufdatum,
																						   this.chKaufpreis,
																						   this.chAK,
																						   this.chHersteller});
			this.lvAnlagegut.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvAnlagegut.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvAnlagegut.FullRowSelect = true;
			this.lvAnlagegut.GridLines = true;
			this.lvAnlagegut.HideSelection = false;
			this.lvAnlagegut.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.ItemAuswählen;
			this.lvAnlagegut.Location = new System.Drawing.Point(3, 17);
			this.lvAnlagegut.MultiSelect = true;
			this.lvAnlagegut.Name = "lvAnlagegut";
			this.lvAnlagegut.Protected = false;
			this.lvAnlagegut.Size = new System.Drawing.Size(424, 213);
			this.lvAnlagegut.TabIndex = 1;
			this.lvAnlagegut.View = System.Windows.Forms.View.Details;
			this.lvAnlagegut.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvAnlagegut_ItemHinzufügen);
			this.lvAnlagegut.SelectedIndexChanged += new System.EventHandler(this.lvAnlagegut_SelectedIndexChanged);
			// 
			// chAnlagegutID
			// 
			this.chAnlagegutID.Text = "Nummer";
			// 
			// chInventarNr
			// 
			this.chInventarNr.Text = "InventarNr";
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			// 
			// chStandort
			// 
			this.chStandort.Text = "Standort";
			// 
			// chNutzungsdauer
			// 
			this.chNutzungsdauer.Text = "Nutzungsdauer";
			// 
			// chKaufdatum
			// 
			this.chKaufdatum.Text = "Kaufdatum";
			// 
			// chKaufpreis
			// 
			this.chKaufpreis.Text = "Kaufpreis";
			// 
			// chAK
			// 
			this.chAK.Text = "Anschaffungskosten";
			// 
			// chHersteller
			// 
			this.chHersteller.Text = "Hersteller";
			// 
			// gbKategorieDaten
			// 
			this.gbKategorieDaten.Controls.Add(this.tbNummer);
			this.gbKategorieDaten.Controls.Add(this.ucAbschreibungskonto);
			this.gbKategorieDaten.Controls.Add(this.ucAnlagekonto);
			this.gbKategorieDaten.Controls.Add(this.tbKategorieBez);
			this.gbKategorieDaten.Controls.Add(this.laAbschrKonto);
			this.gbKategorieDaten.Controls.Add(this.laAnlagekonto);
			this.gbKategorieDaten.Controls.Add(this.laKategorieBez);
			this.gbKategorieDaten.Controls.Add(this.label1);
			this.gbKategorieDaten.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbKategorieDaten.Location = new System.Drawing.Point(0, 0);
			this.gbKategorieDaten.Name = "gbKategorieDaten";
			this.gbKategorieDaten.Size = new System.Drawing.Size(430, 168);
			this.gbKategorieDaten.TabIndex = 0;
			this.gbKategorieDaten.TabStop = false;
			this.gbKategorieDaten.Text = "Kategoriedaten";
			// 
			// ucAbschreibungskonto
			// 
			this.ucAbschreibungskonto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucAbschreibungskonto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucAbschreibungskonto.Funktion = null;
			this.ucAbschreibungskonto.Konto = null;
			this.ucAbschreibungskonto.KontoID = -1;
			this.ucAbschreibungskonto.Location = new System.Drawing.Point(144, 129);
			this.ucAbschreibungskonto.Name = "ucAbschreibungskonto";
			this.ucAbschreibungskonto.Nummer = "";
			this.ucAbschreibungskonto.Protected = false;
			this.ucAbschreibungskonto.Size = new System.Drawing.Size(280, 20);
			this.ucAbschreibungskonto.TabIndex = 6;
			this.ucAbschreibungskonto.TextBoxVisible = false;
			// 
			// ucAnlagekonto
			// 
			this.ucAnlagekonto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucAnlagekonto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucAnlagekonto.Funktion = null;
			this.ucAnlagekonto.Konto = null;
			this.ucAnlagekonto.KontoID = -1;
			this.ucAnlagekonto.Location = new System.Drawing.Point(144, 97);
			this.ucAnlagekonto.Name = "ucAnlagekonto";
			this.ucAnlagekonto.Nummer = "";
			this.ucAnlagekonto.Protected = false;
			this.ucAnlagekonto.Size = new System.Drawing.Size(280, 20);
			this.ucAnlagekonto.TabIndex = 5;
			this.ucAnlagekonto.TextBoxVisible = false;
			// 
			// tbKategorieBez
			// 
			this.tbKategorieBez.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbKategorieBez.BackColor = System.Drawing.SystemColors.Window;
			this.tbKategorieBez.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKategorieBez.Location = new System.Drawing.Point(144, 64);
			this.tbKategorieBez.Name = "tbKategorieBez";
			this.tbKategorieBez.Size = new System.Drawing.Size(280, 21);
			this.tbKategorieBez.TabIndex = 4;
			this.tbKategorieBez.Text = "";
			// 
			// laAbschrKonto
			// 
			this.laAbschrKonto.Location = new System.Drawing.Point(8, 128);
			this.laAbschrKonto.Name = "laAbschrKonto";
			this.laAbschrKonto.Size = new System.Drawing.Size(120, 16);
			this.laAbschrKonto.TabIndex = 3;
			this.laAbschrKonto.Text = "Abschreibungskonto";
			// 
			// laAnlagekonto
			// 
			this.laAnlagekonto.Location = new System.Drawing.Point(8, 96);
			this.laAnlagekonto.Name = "laAnlagekonto";
			this.laAnlagekonto.Size = new System.Drawing.Size(100, 16);
			this.laAnlagekonto.TabIndex = 2;
			this.laAnlagekonto.Text = "Anlagekonto";
			// 
			// laKategorieBez
			// 
			this.laKategorieBez.Location = new System.Drawing.Point(8, 64);
			this.laKategorieBez.Name = "laKategorieBez";
			this.laKategorieBez.Size = new System.Drawing.Size(128, 16);
			this.laKategorieBez.TabIndex = 0;
			this.laKategorieBez.Text = "Kategoriebezeichnung";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Nummer";
			// 
			// splPanelAllgemein
			// 
			this.splPanelAllgemein.Dock = System.Windows.Forms.DockStyle.Right;
			this.splPanelAllgemein.Location = new System.Drawing.Point(378, 44);
			this.splPanelAllgemein.MinExtra = ((int)(50));
			this.splPanelAllgemein.MinSize = 50;
			this.splPanelAllgemein.Name = "splPanelAllgemein";
			this.splPanelAllgemein.Size = new System.Drawing.Size(16, 429);
			this.splPanelAllgemein.TabIndex = 56;
			this.splPanelAllgemein.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.kategorieSuchPanel1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 44);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(378, 429);
			this.panel1.TabIndex = 57;
			// 
			// kategorieSuchPanel1
			// 
			this.kategorieSuchPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.kategorieSuchPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.kategorieSuchPanel1.Location = new System.Drawing.Point(0, 0);
			this.kategorieSuchPanel1.Name = "kategorieSuchPanel1";
			this.kategorieSuchPanel1.ProtectedSperre = true;
			this.kategorieSuchPanel1.SelectedNode = null;
			this.kategorieSuchPanel1.Size = new System.Drawing.Size(378, 429);
			this.kategorieSuchPanel1.TabIndex = 0;
			// 
			// tbNummer
			// 
			this.tbNummer.Location = new System.Drawing.Point(144, 32);
			this.tbNummer.MaxLength = 11;
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.TabIndex = 7;
			// 
			// KategorienForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(832, 473);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.splPanelAllgemein);
			this.Controls.Add(this.tcKategorien);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "KategorienForm";
			this.Text = "Kategorien";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.tcKategorien, 0);
			this.Controls.SetChildIndex(this.splPanelAllgemein, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.tcKategorien.ResumeLayout(false);
			this.tabAllgemein.ResumeLayout(false);
			this.gbÜbersicht.ResumeLayout(false);
			this.gbKategorieDaten.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Loads the category with this id, fills the mask and, if pageflag is set, puts the record
		/// into edit mode. A failure returns the form to view mode and shows the message.
		/// </summary>
		private void KategorieLaden(int id) {
			try {
				aktKategorie = new Kategorie(user, id);
				MaskenLaden();
				if (this.pageflag)
					aktKategorie.QueryEditmode();
			} catch(System.ApplicationException ex) {
				Editiermodus(false);
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Picks an asset through AnlagenGutForm in search mode. If the asset belongs to another
		/// category, the user confirms the move first. On Cancel the assignment stays, but the edit
		/// mode is still left and the list refreshed.
		/// </summary>
		private void lvAnlagegut_ItemHinzufügen(object sender, WindowsControlLibrary.ListViewEditEventArgs e) {
			AnlagenGutForm f = new AnlagenGutForm(user, true);
			if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				AnlagenBuchhaltung.AnlagenGüter.Anlagengut insert = f.AktAnlagengut;
				insert.QueryEditmode();
				if (insert.Kategorie != null && insert.Kategorie != aktKategorie) {
					if (System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Das Anlagegut ist bereits der Kategorie \"{0}\" zugeordnet.\nMöchten Sie diese Zuordnung ändern?", Kategorie.FullPath(Benutzerverwaltung.User.Current, insert.Kategorie.ID)),
						Sprachtools.Translate("Zuordnung vorhanden"),
						System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK) {
						insert.Kategorie = aktKategorie;
						insert.Save();
					}
				} else {
					insert.Kategorie = aktKategorie;
					insert.Save();
				}
				insert.LeaveEditmode();
				AnlagegüterFüllen();
			}
		}
		#region TreeView
		/// <summary>
		/// Ignored while the list is being filled or if the save query declines. Otherwise the
		/// category is rebuilt from the node's Tag, shown, remembered as selectedNode, and the form
		/// returns to view mode.
		/// </summary>
		private void treeKategorien_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) {
			if (inserting)
				return;
			if (!Speicherabfrage())
				return;
			aktKategorie = new Kategorie(user, (int)kategorieSuchPanel1.treeKategorien.SelectedNode.Tag);
			MaskenLaden();
			selectedNode  = kategorieSuchPanel1.treeKategorien.SelectedNode;
			Editiermodus(false);
		}

		/// <summary>
		/// Cancels any selection change while the current record is modified or new, so the user
		/// stays on it until it is saved or discarded.
		/// </summary>
		private void treeKategorien_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e) {
			if (Datensatz != null) {
				if (Datensatz.Modified || Datensatz.IsNew) {
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// After a label edit the category is reloaded from the node's Tag when the save query
		/// allows it. Editing then restarts and the mask is refilled.
		/// </summary>
		private void treeKategorien_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e) {
			if (Speicherabfrage()) {
				if (kategorieSuchPanel1.treeKategorien.SelectedNode != null)
					KategorieLaden((int)kategorieSuchPanel1.treeKategorien.SelectedNode.Tag);
			}
			Bearbeiten();
			MaskenLaden();
		}

		/// <summary>
		/// For mouse clicks the node under the pointer is selected explicitly. Clicking empty space
		/// yields null, which clears the current category, the remembered node and the mask.
		/// </summary>
		private void treeKategorien_Click(object sender, System.EventArgs e) {
			if (inserting) return;
			if (!Speicherabfrage()) return;
			if (e.GetType() == typeof(System.Windows.Forms.MouseEventArgs)) {
				System.Windows.Forms.MouseEventArgs me = ((System.Windows.Forms.MouseEventArgs)e);
				kategorieSuchPanel1.treeKategorien.SelectedNode = kategorieSuchPanel1.treeKategorien.GetNodeAt(me.X,me.Y);
				kategorieSuchPanel1.treeKategorien.Select();
			}
			if (kategorieSuchPanel1.treeKategorien.SelectedNode == null) {
				aktKategorie  = null;
				selectedNode  = null;
				Editiermodus(false);
				LeereMaskeLaden(tcKategorien);
				return;
			}

			kategorieSuchPanel1.treeKategorien.Select();
			selectedNode  = kategorieSuchPanel1.treeKategorien.SelectedNode;
		}
		/// <summary>
		/// In search mode without Extended, the node's category becomes the result and the OK
		/// button closes the form. Otherwise a double-click starts editing.
		/// </summary>
		private void treeKategorien_DoubleClick(object sender, System.EventArgs e) {
			if (suche == true && !Extended) {
				if (kategorieSuchPanel1.treeKategorien.SelectedNode == null)
					return;
				aktKategorie = new Kategorie(user, (int)kategorieSuchPanel1.treeKategorien.SelectedNode.Tag);
				this.buOK.PerformClick();
			}
			else
				Bearbeiten();
		}
		#endregion

		/// <summary>
		/// Delete and edit depend on the list selection, so the buttons are recalculated on every
		/// change.
		/// </summary>
		private void lvAnlagegut_SelectedIndexChanged(object sender, System.EventArgs e) {
			this.UpdateButtons();
		}
	}
}
