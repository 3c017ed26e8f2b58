/*
 * Two fields hold the window's state: the loaded item and the loan shown in the loan tab. Picking
 * a row loads the item, after a save prompt, or picks the loan. MaskenLaden copies both into the
 * controls, and MaskeÜbernehmen copies them back before Speichern validates the inventory number
 * and saves. The isLoading flag, set while the mask is filled, stops the two person pickers'
 * handlers from overwriting the names or clearing each other. Editing mode disables the search
 * panel, and the loan tab becomes editable only while a loan is shown.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using Fenvito.Globalization;
using PersonalModul;
using WindowsControlLibrary;

namespace AusstattungsModul
{
	/// <summary>
	/// The equipment window (rights code "34", under the personnel add-on): the search panel lists
	/// the equipment and, for the selected item, its loans; the tabs show the item (numbers, name,
	/// description, quantity, purchase date) and the selected loan (employee or temporary worker,
	/// quantities lent, written off and still out, dates, remarks). New lends the item (when the
	/// loan list is active) or records a new item; saving the item saves its loans. Print shows
	/// the loan slip of the selected loan.
	/// </summary>
	public class AusstattungsFormular : FenvitoBaseForm
	{
		/// <summary>
		/// The item whose fields fill the first tab; null before any selection and after deleting
		/// the item or discarding a new one.
		/// </summary>
		private Ausstattung ausstattung;
		/// <summary>
		/// The loan shown in the loan tab; null when none is picked, and then MaskeÜbernehmen takes
		/// over only the item fields.
		/// </summary>
		private Ausleihe ausleihe;

		private AusstattungsSuchPanel ucSuchPanel;
		private FenvitoTabControl tcAusstattung;
		private TabPage tabAusstattung;
		private TabPage tabAusleihe;
		private FenvitoTextBox tbInventarnummer;
		private FenvitoTextBox tbSeriennummer;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoTextBox tbBeschreibung;
		private DecimalTextBox tbGesamtmenge;
		private FenvitoDatePicker dpKauf;
		private PersonalPicker ucPersonal;
		private LeiharbeiterPicker ucLeiharbeiter;
		private FenvitoTextBox tbNachname;
		private FenvitoTextBox tbVorname;
		private DecimalTextBox tbMenge;
		private DecimalTextBox tbAusgebucht;
		private DecimalTextBox tbRestmenge;
		private FenvitoDatePicker dpAusleihe;
		private FenvitoDatePicker dpRückgabefrist;
		private FenvitoDatePicker dpRückgabe;
		private FenvitoTextBox tbBemerkungen;

		public AusstattungsFormular(User user) : base(user, LizenzTyp.WaWi_Personal, "34")
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcAusstattung, false);
			ucPersonal.User = user;
			ucLeiharbeiter.User = user;
			// Selecting a row loads the item or shows the loan, and activating a row switches
			// straight to editing.
			ucSuchPanel.AusstattungListView.SelectedIndexChanged += new EventHandler(lvAusstattung_SelectedIndexChanged);
			ucSuchPanel.AusleiheListView.SelectedIndexChanged += new EventHandler(lvAusleihe_SelectedIndexChanged);
			ucSuchPanel.AusstattungListView.ItemActivate += delegate { Bearbeiten(); };
			ucSuchPanel.AusleiheListView.ItemActivate += delegate { Bearbeiten(); };
			ucPersonal.AuswahlGeändert += delegate
			{
				// The isLoading check ignores changes that MaskenLaden makes, and a cleared picker
				// (0) leaves the other choice as it is.
				if (isLoading || ucPersonal.PersID == 0)
					return;
				// Picking an employee clears the temporary worker, so a loan names one kind of
				// person; the names are copied into the text fields, which stay editable.
				ucLeiharbeiter.LeihArbID = 0;
				tbNachname.Text = ucPersonal.Nachname;
				tbVorname.Text = ucPersonal.Vorname;
			};
			ucLeiharbeiter.AuswahlGeändert += delegate
			{
				if (isLoading || ucLeiharbeiter.LeihArbID == 0)
					return;
				// Mirror of the employee handler: a temporary worker clears the employee.
				ucPersonal.PersID = 0;
				tbNachname.Text = ucLeiharbeiter.Nachname;
				tbVorname.Text = ucLeiharbeiter.Vorname;
			};
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
		}

		/// <summary>Opens the window on the loan with this AusleiheID (its item and loan selected).</summary>
		public AusstattungsFormular(User user, int ausleiheID) : this(user)
		{
			// The loan is loaded only to learn its item; the shown loan is then taken from the Tag
			// of the freshly listed rows, so the mask edits the same object the list shows.
			Ausleihe geladen = new Ausleihe(user, ausleiheID);
			ucSuchPanel.SucheBeginnen(geladen.AusstattungsID);
			AusstattungLaden(geladen.AusstattungsID);
			// If no row matches, ausleihe stays null from AusstattungLaden and the loan tab shows
			// empty.
			foreach (ListViewItem lvi in ucSuchPanel.AusleiheListView.Items)
				if (((Ausleihe)lvi.Tag).AusleiheID == ausleiheID)
					ausleihe = (Ausleihe)lvi.Tag;
			MaskenLaden();
			UpdateButtons();
			tcAusstattung.SelectedTab = tabAusleihe;
		}

		protected override IDatensatz Datensatz { get { return ausstattung; } }

		private void lvAusstattung_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.AusstattungListView;
			// Only a single row whose Tag is an int ID loads. Speicherabfrage is checked last, so
			// the save prompt appears only for a real single-row pick, and it can cancel the load.
			if (lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int) || !Speicherabfrage())
				return;
			AusstattungLaden((int)lv.SelectedItems[0].Tag);
		}

		private void lvAusleihe_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.AusleiheListView;
			// The search panel is disabled while editing, so a loan is only picked in view mode
			// and needs no save prompt.
			if (lv.SelectedItems.Count != 1)
				return;
			ausleihe = (Ausleihe)lv.SelectedItems[0].Tag;
			MaskenLaden();
			UpdateButtons();
			tcAusstattung.SelectedTab = tabAusleihe;
		}

		/// <summary>Loads the item and lists its loans.</summary>
		private void AusstattungLaden(int id)
		{
			// A new object is loaded from the database, so unsaved in-memory changes to the old
			// item and its loans are dropped; the loan list is rebuilt from its Ausleihen and no
			// loan is selected.
			ausstattung = new Ausstattung(user, id);
			ausleihe = null;
			ucSuchPanel.AusleiheListView.Empty();
			foreach (Ausleihe a in ausstattung.Ausleihen)
				ucSuchPanel.UpdateAusleiheItem(ucSuchPanel.AusleiheListView.CreateNewItem(a));
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			Ausstattung s = ausstattung;
			Ausleihe a = ausleihe;
			// While isLoading is true the picker handlers ignore these assignments; with no item
			// or no loan, each control is cleared to empty text, zero or no date.
			isLoading = true;
			tbInventarnummer.Text = s == null ? "" : s.Inventarnummer;
			tbSeriennummer.Text = s == null ? "" : s.Seriennummer;
			tbBezeichnung.Text = s == null ? "" : s.Bezeichnung;
			tbBeschreibung.Text = s == null ? "" : s.Beschreibung;
			tbGesamtmenge.Value = s == null ? 0 : s.Gesamtmenge;
			dpKauf.FenvitoValue = s == null ? null : s.dateKauf;
			ucPersonal.PersID = a == null ? 0 : a.PersID;
			ucLeiharbeiter.LeihArbID = a == null ? 0 : a.LeiharbID;
			tbNachname.Text = a == null ? "" : a.Nachname;
			tbVorname.Text = a == null ? "" : a.Vorname;
			tbMenge.Value = a == null ? 0 : a.Gesamtmenge;
			tbAusgebucht.Value = a == null ? 0 : a.Ausgebucht;
			tbRestmenge.Value = a == null ? 0 : a.Restmenge;
			dpAusleihe.FenvitoValue = a == null ? null : a.dateAusleihe;
			dpRückgabefrist.FenvitoValue = a == null ? null : a.dateRückgabefrist;
			dpRückgabe.FenvitoValue = a == null ? null : a.dateRueckgabe;
			tbBemerkungen.Text = a == null ? "" : a.Bemerkungen;
			isLoading = false;
		}

		/// <summary>Takes the mask's entries into the item and the shown loan.</summary>
		private void MaskeÜbernehmen()
		{
			ausstattung.Inventarnummer = tbInventarnummer.Text;
			ausstattung.Seriennummer = tbSeriennummer.Text;
			ausstattung.Bezeichnung = tbBezeichnung.Text;
			ausstattung.Beschreibung = tbBeschreibung.Text;
			ausstattung.Gesamtmenge = tbGesamtmenge.Value;
			ausstattung.dateKauf = dpKauf.FenvitoValue;
			// Without a shown loan, the loan tab's controls are not taken over.
			if (ausleihe == null)
				return;
			ausleihe.PersID = ucPersonal.PersID;
			ausleihe.LeiharbID = ucLeiharbeiter.LeihArbID;
			// The numbers the loan list shows and its slip prints, as loading a loan reads them.
			ausleihe.PersNummer = ucPersonal.Mitarbeiter == null ? 0 : ucPersonal.Mitarbeiter.Nummer;
			ausleihe.LeiharbNummer = ucLeiharbeiter.Leiharbeiter == null ? 0 : ucLeiharbeiter.Leiharbeiter.Nummer;
			ausleihe.Nachname = tbNachname.Text;
			ausleihe.Vorname = tbVorname.Text;
			// The quantities lent, written off and still out are copied as entered; Restmenge is
			// not computed from the other two here.
			ausleihe.Gesamtmenge = tbMenge.Value;
			ausleihe.Ausgebucht = tbAusgebucht.Value;
			ausleihe.Restmenge = tbRestmenge.Value;
			ausleihe.dateAusleihe = dpAusleihe.FenvitoValue;
			ausleihe.dateRückgabefrist = dpRückgabefrist.FenvitoValue;
			ausleihe.dateRueckgabe = dpRückgabe.FenvitoValue;
			ausleihe.Bemerkungen = tbBemerkungen.Text;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			// With the loan list active and an item loaded, New adds a loan to that item and lists
			// it; otherwise it starts a new item.
			if (ucSuchPanel.ActiveListView == ucSuchPanel.AusleiheListView && ausstattung != null)
			{
				ausleihe = new Ausleihe(ausstattung);
				ListViewItem item = ucSuchPanel.AusleiheListView.CreateNewItem(ausleihe);
				ucSuchPanel.UpdateAusleiheItem(item);
				tcAusstattung.SelectedTab = tabAusleihe;
			}
			else
			{
				ausstattung = new Ausstattung(user);
				ausleihe = null;
				ucSuchPanel.AusleiheListView.Empty();
				// The handler is detached around InsertNewItem, so a selection change from
				// inserting the row cannot run the load handler on the unsaved item.
				ucSuchPanel.AusstattungListView.SelectedIndexChanged -= new EventHandler(lvAusstattung_SelectedIndexChanged);
				ucSuchPanel.AusstattungListView.InsertNewItem(ausstattung.AusstattungsID);
				ucSuchPanel.AusstattungListView.SelectedIndexChanged += new EventHandler(lvAusstattung_SelectedIndexChanged);
				tcAusstattung.SelectedTab = tabAusstattung;
			}
			// Runs in both branches, so a new loan counts as a pending change of its item.
			ausstattung.SetModified();
			MaskenLaden();
			Editiermodus(true);
		}

		protected override void Bearbeiten()
		{
			if (ausstattung == null)
				return;
			ausstattung.SetModified();
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			if (ausstattung == null)
				return true;
			// Control validation runs before anything is copied, so a failing field leaves the
			// objects unchanged.
			if (!ValidateAllControls(tcAusstattung))
				return false;
			MaskeÜbernehmen();
			// Checked after MaskeÜbernehmen, so it tests the entered number; on failure the
			// entries stay in the objects and edit mode stays on.
			if (!ausstattung.CheckInventarnummer(ausstattung.Inventarnummer))
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Die Inventarnummer {0} ist bereits vergeben.", ausstattung.Inventarnummer),
					Sprachtools.Translate("Speichern"));
				return false;
			}
			try
			{
				// A save error is reported and keeps edit mode on; list rows are redrawn only
				// after a successful save.
				ausstattung.Save();
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Speichern"));
				return false;
			}
			ucSuchPanel.UpdateListViewItem(ausstattung);
			// Every loan row is redrawn from its Tag object to show the saved entries.
			foreach (ListViewItem item in ucSuchPanel.AusleiheListView.Items)
				ucSuchPanel.UpdateAusleiheItem(item);
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (ausstattung != null)
			{
				// A copy of the list is iterated, so the loop is unaffected if Reject changes the
				// item's loan list.
				foreach (Ausleihe a in new ArrayList(ausstattung.Ausleihen))
					a.Reject();
				// IsNew is read before Reject is called: a new item's row is removed, and an
				// existing item is reloaded from the database.
				bool neu = ausstattung.IsNew;
				ausstattung.Reject();
				if (neu)
				{
					ucSuchPanel.AusstattungListView.DeleteItem(ausstattung.AusstattungsID);
					ucSuchPanel.AusleiheListView.Empty();
					ausstattung = null;
					ausleihe = null;
				}
				else
					AusstattungLaden(ausstattung.AusstattungsID);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		/// <summary>Deletes the selected loan when the loan list is active, else the item with its loans.</summary>
		protected override void Löschen()
		{
			if (ausstattung == null)
				return;
			// Only the loan is deleted when the loan list is active and a loan is shown; otherwise
			// the item and every loan of it go.
			bool nurAusleihe = ucSuchPanel.ActiveListView == ucSuchPanel.AusleiheListView && ausleihe != null;
			string frage = nurAusleihe ? "Diese Ausleihe wirklich löschen?" : "Diese Ausstattung mit ihren Ausleihen wirklich löschen?";
			// Button2 (No) is the default, so pressing Enter does not confirm the delete.
			if (MessageBox.Show(this, Sprachtools.Translate(frage), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo,
				MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			if (nurAusleihe)
			{
				ausleihe.Delete();
				ucSuchPanel.AusleiheListView.DeleteItem(ausleihe);
				ausleihe = null;
				ucSuchPanel.UpdateListViewItem(ausstattung);
			}
			else
			{
				// The loans are deleted first, over a copy of the list, and then the item itself.
				foreach (Ausleihe a in new ArrayList(ausstattung.Ausleihen))
					a.Delete();
				ausstattung.Delete();
				ucSuchPanel.AusstattungListView.DeleteItem(ausstattung.AusstattungsID);
				ucSuchPanel.AusleiheListView.Empty();
				ausstattung = null;
				ausleihe = null;
			}
			MaskenLaden();
			Editiermodus(false);
		}

		/// <summary>Shows the loan slip of the selected loan.</summary>
		protected override void Drucken()
		{
			if (ausleihe != null)
				new AusleiheDruck().Drucken(ausleihe);
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			SetEditable(tabAusstattung, an);
			// The loan tab is editable only while a loan is shown, and disabling the search panel
			// keeps another item or loan from being picked during editing.
			SetEditable(tabAusleihe, an && ausleihe != null);
			ucSuchPanel.Enabled = !an;
		}

		/// <summary>Print is offered while a loan is shown.</summary>
		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			// Print follows the shown loan, matching Drucken, which does nothing without one.
			buDrucken.Enabled = ausleihe != null;
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new AusstattungsSuchPanel();
			tcAusstattung = new FenvitoTabControl();
			tabAusstattung = new TabPage(Sprachtools.Translate("Ausstattung"));
			tabAusleihe = new TabPage(Sprachtools.Translate("Ausleihe"));
			tbInventarnummer = new FenvitoTextBox();
			tbSeriennummer = new FenvitoTextBox();
			tbBezeichnung = new FenvitoTextBox();
			tbBeschreibung = new FenvitoTextBox();
			tbGesamtmenge = new DecimalTextBox();
			dpKauf = new FenvitoDatePicker();
			ucPersonal = new PersonalPicker();
			ucLeiharbeiter = new LeiharbeiterPicker();
			tbNachname = new FenvitoTextBox();
			tbVorname = new FenvitoTextBox();
			tbMenge = new DecimalTextBox();
			tbAusgebucht = new DecimalTextBox();
			tbRestmenge = new DecimalTextBox();
			dpAusleihe = new FenvitoDatePicker();
			dpRückgabefrist = new FenvitoDatePicker();
			dpRückgabe = new FenvitoDatePicker();
			tbBemerkungen = new FenvitoTextBox();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 472, 440);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcAusstattung.SetBounds(472, 56, 420, 440);
			tcAusstattung.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcAusstattung.Controls.Add(tabAusstattung);
			tcAusstattung.Controls.Add(tabAusleihe);
			foreach (FenvitoDatePicker dp in new FenvitoDatePicker[] { dpKauf, dpAusleihe, dpRückgabefrist, dpRückgabe })
				dp.AllowEmpty = true;
			tbBeschreibung.Multiline = true;
			tbBemerkungen.Multiline = true;
			Felder(tabAusstattung, new string[] { "Inventarnummer", "Seriennummer", "Bezeichnung", "Gesamtmenge", "Kaufdatum", "Beschreibung" },
				new Control[] { tbInventarnummer, tbSeriennummer, tbBezeichnung, tbGesamtmenge, dpKauf, tbBeschreibung });
			Felder(tabAusleihe, new string[] { "Mitarbeiter", "Fremdpersonal", "Nachname", "Vorname", "Menge", "Ausgebucht", "Restmenge",
				"Ausgeliehen am", "Zurückgeben bis", "Zurückgegeben am", "Bemerkungen" },
				new Control[] { ucPersonal, ucLeiharbeiter, tbNachname, tbVorname, tbMenge, tbAusgebucht, tbRestmenge,
					dpAusleihe, dpRückgabefrist, dpRückgabe, tbBemerkungen });
			ClientSize = new System.Drawing.Size(892, 500);
			Controls.Add(tcAusstattung);
			Controls.Add(ucSuchPanel);
			Name = "AusstattungsFormular";
			Text = Sprachtools.Translate("Ausstattung");
			ResumeLayout(false);
		}

		/// <summary>Puts the fields one below the other on the page, each with its label; the last one is taller.</summary>
		private static void Felder(TabPage seite, string[] beschriftungen, Control[] felder)
		{
			// Rows are 30 pixels apart from y 12, so the fourth field sits at 12 + 3 * 30 = 102.
			// Each field is 280 wide at x 120 and 21 high, except the last, which is 60 high.
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 12 + i * 30, 110, 21);
				felder[i].SetBounds(120, 12 + i * 30, 280, i == felder.Length - 1 ? 60 : 21);
				seite.Controls.Add(label);
				seite.Controls.Add(felder[i]);
			}
		}
	}
}
