/*
 * Keeps ledger accounts assigned to account categories, with a category tree in the search panel
 * on the left and the selected category's accounts in a list on the right. Selecting a tree node
 * loads that category into aktPosition, and MaskenLaden then refills the list from the sachkonto
 * rows for the current SKR and that category. In edit mode the list's add and delete actions
 * change one account's KategorieID and save it at once. When Extended is false, Bearbeiten closes
 * the form with OK so a caller can read the chosen category. UpdateButtons recomputes button
 * states from aktPosition, editiermodus and the list selection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// Zusammenfassung für KategorienFormular.
	/// </summary>
	public class KategorienFormular : FenvitoBaseForm
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Opens the form in normal mode, not as a picker.
		/// </summary>
		public KategorienFormular (User user):this (user, false)
		{
		}

		public KategorienFormular (User user, bool suche):
			base (user, CallaTia.LizenzTyp.RW, "20")
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;

			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// This must follow InitializeComponent, because ucSuchPanel and tcFormular are only
			// created there.
			InitFenvitoBaseClass (ucSuchPanel, tcFormular, suche);
			// In search mode the form only picks a category, so the editing tab and the edit and
			// delete buttons are hidden.
			if (suche)
			{
				tcFormular.Visible = false;
				buBearbeiten.Visible = false;
				buLöschen.Visible = false;
			}
			else
			{
				this.WindowState = FormWindowState.Maximized;
			}
			// Assignments are saved per account as soon as they are made, so save, discard, copy
			// and print have nothing to act on.
			toolBar.Buttons.Remove(buSpeichern);
			toolBar.Buttons.Remove(buVerwerfen);
			toolBar.Buttons.Remove(buKopieren);
			toolBar.Buttons.Remove(buDrucken);
			buErweitern.Visible = false;

			// The handlers are attached after SucheBeginnen, so a selection raised while the
			// search runs does not reach KategorienTreeView_AfterSelect.
			ucSuchPanel.SucheBeginnen ();
			ucSuchPanel.TreeViewKategorie.AfterSelect += new TreeViewEventHandler (KategorienTreeView_AfterSelect);
			ucSuchPanel.TreeViewKategorie.DoubleClick += new EventHandler (KategorienTreeView_DoubleClick);
			ChangedHandlerInstallieren (tcFormular);
			// The form starts in view mode; edit mode is entered only through Bearbeiten.
			Editiermodus (false);
		}

		protected override WindowsControlLibrary.IDatensatz Datensatz
		{
			// The form has no single record of its own; changes go directly to SachKonto.
			get	{return null;}
		}

		/// <summary>
		/// Holds the category last taken from the tree. It is null for the root node or when no
		/// node is selected.
		/// </summary>
		public KontenKategorie AusgewähltePosition
		{
			get
			{
				return aktPosition;
			}
		}

		private KontenKategorie aktPosition = null;

		/// <summary>
		/// With no category, only the tab is cleared and UpdateButtons is not called. Otherwise the
		/// buttons are refreshed before the list is reloaded.
		/// </summary>
		protected override void MaskenLaden()
		{
			if (aktPosition == null)
			{
				LeereMaskeLaden (tcFormular);
			}
			else
			{
				UpdateButtons ();
				UpdateKontenListView ();
			}
		}

		/// <summary>
		/// buNeu is disabled here, so Neu returns at its first check after this runs. Example: with
		/// a category, edit mode on and a tagged row selected, Bearbeiten is off and Löschen is on.
		/// </summary>
		protected override void UpdateButtons()
		{
			buNeu.Enabled = false;
			buBearbeiten.Enabled = aktPosition != null;
			buLöschen.Enabled = false;

			if (aktPosition != null)
			{
				// Outside edit mode, Bearbeiten is the way to enter edit mode or to pick the
				// category.
				buBearbeiten.Enabled = !editiermodus;

				if (editiermodus && lvKonten.SelectedItems.Count > 0)
				{
					// The delete button is enabled only for a row whose Tag holds an account ID,
					// which KontoEntfernen casts to int.
					buLöschen.Enabled = lvKonten.SelectedItems[0].Tag != null;
					buBearbeiten.Enabled = false;
				}
			}
		}

		protected override void Neu()
		{
			if (!buNeu.Enabled)
				return;

			try
			{
				// An account is added only in edit mode when a list row is selected.
				if (lvKonten.SelectedItems.Count > 0 && editiermodus)
				{
					KontoHinzufügen ();
					return;
				}
			}
			catch (ApplicationException ax)
			{
				FenvitoEvents.Notification (ax);
			}
		}


		/// <summary>
		/// This is also reached by double-clicking a tree node.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (aktPosition == null)
				return;

			// When not Extended, the form acts as a picker and closes with OK so the caller can
			// read AusgewähltePosition.
			if (!Extended)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
			else
			{
				Editiermodus (true);
			}
		}

		protected override void Löschen()
		{
			// The button is enabled only in edit mode with a tagged row selected, so this check
			// covers both conditions.
			if (!buLöschen.Enabled)
				return;
			if (aktPosition == null)
			{
				return;
			}

			try
			{
				if (lvKonten.SelectedItems.Count > 0)
				{
					KontoEntfernen ();
					return;
				}
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification (ex);
			}
		}

		/// <summary>
		/// Reports success, since there is no pending change to write.
		/// </summary>
		protected override bool Speichern()
		{
			return true;
		}

		protected override void Verwerfen()
		{

		}		

		protected override void Drucken()
		{
			MessageBox.Show (Sprachtools.Translate ("Es wurde leider kein passendes Formular gefunden.\nBitte wenden Sie sich an Ihren Fachhändler."), 
				Sprachtools.Translate ("Hilfe"), MessageBoxButtons.OK);
		}

		protected override void Kopieren()
		{

		}

		/// <summary>
		/// No list view is offered to the base class as the active one.
		/// </summary>
		public override FenvitoListView ActiveListView
		{
			get
			{
				return null;
			}
		}

		#region Konten
		/// <summary>
		/// Example: with SKR ID 3 and category 12, accounts with SKRNummer 3 and KategorieID 12 are
		/// listed in order of number. The list is emptied first, so rows never accumulate across
		/// reloads.
		/// </summary>
		private void UpdateKontenListView ()
		{
			try
			{
				lvKonten.Empty ();

				// aktPosition is dereferenced here, which is safe because MaskenLaden calls this
				// only when it is set.
				WindowsControlLibrary.Data.FenvitoDataTable kontenTable = new WindowsControlLibrary.Data.FenvitoDataTable
					(user.Datenbankverbindung, "select sachkontoid, nummer, " +
					"abezeichnung from sachkonto where SKRNummer = " + 
					FiBuParameter.GetFibuParameter().SKR.ID + " and KategorieID =" + aktPosition.ID + 
					" order by nummer");
				

				kontenTable.First ();
				while (!kontenTable.EOF)
				{
					// One empty string per column makes SubItems long enough for the chNummer and
					// chBezeichnung indices assigned below.
					ListViewItem item = new ListViewItem 
						(new string [lvKonten.Columns.Count]);
					// The Tag holds the account ID that KontoEntfernen uses.
					item.Tag = kontenTable.GetInt32 ("sachkontoID");
					lvKonten.Items.Add (item);
					item.SubItems [chNummer.Index].Text = kontenTable.GetString ("nummer");
					item.SubItems [chBezeichnung.Index].Text = kontenTable.GetString ("aBezeichnung");
					kontenTable.Next();
				}
			}
			catch (ApplicationException ax)
			{
				FenvitoEvents.Notification (ax);
			}
		}
		private void KontoHinzufügen ()
		{
			try
			{
				// Formular zur Selektion eines Sachkontos
				using (SachKontoFormular frmKonten = new SachKontoFormular
					(User.Current, true, ""))
				{
				// Sachkonto vergeben
				if(frmKonten.ShowDialog() == DialogResult.OK)
				{
					SachKonto tmpKto = frmKonten.AusgewähltesSachKonto;
					// KategorieID 0 means the account is unassigned. Moving an account out of
					// another category needs confirmation, and answering No leaves it unchanged.
					// Picking an account already in this category simply saves it again.
					if (tmpKto.KategorieID > 0 && 
						tmpKto.KategorieID != aktPosition.ID)
					{
						// The prompt names the account's current category by its full name, using
						// GetByID.
						if (MessageBox.Show (Sprachtools.Translate ("Das Konto ist bereits der Kategorie \"{0}\" zugeordnet.\n" +
							"Möchten Sie diese Zuordnung ändern?", 
							KontenKategorie.GetByID (tmpKto.KategorieID).VollBezeichnung), 
							Sprachtools.Translate ("Zuordnung vorhanden"), MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							tmpKto.KategorieID = aktPosition.ID;
							tmpKto.Save();
						}
					}
					else
					{
						tmpKto.KategorieID = aktPosition.ID;
						tmpKto.Save();
					}
				}
				}

				// The list is reloaded even when the selection dialog was cancelled.
				MaskenLaden();
			}
			catch(Exception ex)
			{
				FenvitoEvents.Notification (ex);
			}
		}
		void KontoEntfernen ()
		{
			// The confirmation comes before the try block. On No, only the buttons are refreshed.
			DialogResult ergebnis = MessageBox.Show 
				(Sprachtools.Translate ("Möchten Sie dieses Konto wirklich aus der Kontenkategorie löschen?"), 
				Sprachtools.Translate ("Löschen"), 
				MessageBoxButtons.YesNo);
					
			try
			{
				if (ergebnis == DialogResult.Yes)
				{
					// The cast relies on the int account ID that UpdateKontenListView stores in
					// each Tag.
					SachKonto sk = new SachKonto (User.Current, 
						(int)lvKonten.SelectedItems[0].Tag);
					
					// Setting KategorieID to 0 only removes the assignment; the account itself is
					// kept.
					sk.KategorieID = 0;
					sk.Save ();

					// Only the removed row is taken out of the list, which is not reloaded.
					lvKonten.DeleteItem (sk.ID);
				}

				UpdateButtons();
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification (ex);
			}
		}
		#endregion
		/// <summary>
		/// Each node's Tag holds a category ID, and 0 marks the root.
		/// </summary>
		private void KategorienTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// If Speicherabfrage returns false, the previous category stays selected, but the mask
			// is still reloaded.
			if (Speicherabfrage())
			{
				// Position des aktuellen Nodes übernehmen
				if (ucSuchPanel.AktiveTreeView.SelectedNode == null || 
					(int)ucSuchPanel.AktiveTreeView.SelectedNode.Tag == 0)
					// Im Falle der Wurzel wird ein Null-Objekt erzeugt
					aktPosition = null;
				else
					aktPosition = KontenKategorie.GetByID 
						((int)ucSuchPanel.AktiveTreeView.SelectedNode.Tag);
				// Changing category always leaves edit mode.
				Editiermodus (false);
			}

			// Runs on every selection, so the list shows aktPosition as it now stands.
			MaskenLaden();
		}

		void KategorienTreeView_DoubleClick (object sender, System.EventArgs e)
		{
			Bearbeiten ();
		}

		/// <summary>
		/// The list's own add event calls KontoHinzufügen directly, bypassing the button check in
		/// Neu.
		/// </summary>
		private void lvKonten_ItemHinzufügen(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
		{
			KontoHinzufügen();
		}

		/// <summary>
		/// Like the add event, this skips the button check in Löschen. The confirmation in
		/// KontoEntfernen still applies.
		/// </summary>
		private void lvKonten_ItemLöschen(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
		{
			KontoEntfernen();
		}

		/// <summary>
		/// A new row selection can change whether Löschen is enabled.
		/// </summary>
		private void lvKonten_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on an explicit Dispose, not during
			// finalization.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Places the search panel at the left (x 0, width 392) and the tab control beside it at x
		/// 400. It also wires the list's add, delete and selection events to this form.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KategorienFormular));
			this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
			this.tabKonten = new System.Windows.Forms.TabPage();
			this.fgbKonten = new WindowsControlLibrary.FocusableGroupBox();
			this.lvKonten = new WindowsControlLibrary.EditableListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.ucSuchPanel = new FiBuModul.KategorienSuchPanel();
			this.tcFormular.SuspendLayout();
			this.tabKonten.SuspendLayout();
			this.fgbKonten.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.toolBar.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(776, 44);
			this.toolBar.TabIndex = 2;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(128, 488);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(88, 24);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(72, 488);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(40, 24);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(232, 488);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(32, 24);
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.tcFormular.Controls.Add(this.tabKonten);
			this.tcFormular.Location = new System.Drawing.Point(400, 56);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(370, 520);
			this.tcFormular.TabIndex = 1;
			// 
			// tabKonten
			// 
			this.tabKonten.Controls.Add(this.fgbKonten);
			this.tabKonten.Location = new System.Drawing.Point(4, 24);
			this.tabKonten.Name = "tabKonten";
			this.tabKonten.Size = new System.Drawing.Size(362, 492);
			this.tabKonten.TabIndex = 1;
			this.tabKonten.Text = "Konten";
			this.tabKonten.Visible = false;
			// 
			// fgbKonten
			// 
			this.fgbKonten.Activated = false;
			this.fgbKonten.Controls.Add(this.lvKonten);
			this.fgbKonten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgbKonten.ForeColor = System.Drawing.Color.Black;
			this.fgbKonten.Location = new System.Drawing.Point(0, 0);
			this.fgbKonten.Name = "fgbKonten";
			this.fgbKonten.Size = new System.Drawing.Size(362, 492);
			this.fgbKonten.TabIndex = 0;
			this.fgbKonten.TabStop = false;
			// 
			// lvKonten
			// 
			this.lvKonten.AllowColumnReorder = true;
			this.lvKonten.AllowSorting = true;
			this.lvKonten.BackColor = System.Drawing.SystemColors.Window;
			this.lvKonten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.chNummer,
																					   this.chBezeichnung});
			this.lvKonten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvKonten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKonten.FullRowSelect = true;
			this.lvKonten.GridLines = true;
			this.lvKonten.HideSelection = false;
			this.lvKonten.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeiten;
			this.lvKonten.Location = new System.Drawing.Point(3, 17);
			this.lvKonten.Name = "lvKonten";
			this.lvKonten.Protected = false;
			this.lvKonten.Size = new System.Drawing.Size(356, 472);
			this.lvKonten.TabIndex = 0;
			this.lvKonten.View = System.Windows.Forms.View.Details;
			this.lvKonten.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvKonten_ItemLöschen);
			this.lvKonten.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvKonten_ItemHinzufügen);
			this.lvKonten.SelectedIndexChanged += new System.EventHandler(this.lvKonten_SelectedIndexChanged);
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			this.chNummer.Width = 61;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 280;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.ucSuchPanel.Extended = true;
			this.ucSuchPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 56);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.Size = new System.Drawing.Size(392, 520);
			this.ucSuchPanel.TabIndex = 0;
			// 
			// KategorienFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(776, 613);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcFormular);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "KategorienFormular";
			this.Text = "Kontenkategorien";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabKonten.ResumeLayout(false);
			this.fgbKonten.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Variablendeklaration
		/// <summary>
		/// These controls are created in InitializeComponent. ucSuchPanel and tcFormular are also
		/// handed to the base class in the constructor.
		/// </summary>
		private WindowsControlLibrary.FenvitoTabControl tcFormular;
		private System.Windows.Forms.TabPage tabKonten;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private WindowsControlLibrary.FocusableGroupBox fgbKonten;
		private WindowsControlLibrary.EditableListView lvKonten;
		private FiBuModul.KategorienSuchPanel ucSuchPanel;

		#endregion

	}
}
