/*
 * Edits workplace records in a list-and-detail window. Picking a row in the search panel builds an
 * Arbeitsplatz from the row's int tag, and MaskenLaden copies that record and its assignment lists
 * into the controls; Speichern copies the controls back and saves. The base form calls Neu,
 * Bearbeiten, Speichern, Verwerfen and Löschen, and they all read and replace the one shared
 * gewaehlterArbeitsplatz. Editiermodus locks the search panel while the tab is editable. Changing
 * rows and starting a new record both pass Speicherabfrage first and stop when it returns false.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace Unternehmensstruktur
{
	/// <summary>
	/// The workplaces window: the search panel lists them, the first tab shows the selected one
	/// (number, name, matchcode, room, area, status, whether several may hold it, remark), the
	/// second who is assigned to it (employees and temporary workers from their shift-model
	/// history) and the fixed assets standing there. A new workplace has its row (and next
	/// number) at once; discarding it removes the row. Opened to pick (suche) it hands back the
	/// chosen workplace on OK.
	/// </summary>
	public class ArbeitsplatzFormular : FenvitoBaseForm
	{
		/// <summary>
		/// The record shown in the tab. It is null when nothing is selected, after a delete, and
		/// after a new record is discarded; Datensatz and GewaehlterArbeitsplatz hand out this same
		/// object.
		/// </summary>
		private Arbeitsplatz gewaehlterArbeitsplatz;

		private ArbeitsplatzSuchPanel ucSuchPanel;
		private FenvitoTabControl tcArbeitsplatz;
		private TabPage tabArbeitsplatz;
		private TabPage tabZuordnung;
		private IntegerTextBox tbNummer;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoTextBox tbMatchCode;
		private FenvitoTextBox tbRaum;
		private BereichePicker ucBereich;
		private FenvitoComboBox cobStatus;
		private FenvitoCheckBox cbMehrfachBelegbar;
		private FenvitoTextBox tbBemerkung;
		private FenvitoListView lvPersonal;
		private FenvitoListView lvAnlagegüter;

		public ArbeitsplatzFormular(User user) : base(user, LizenzTyp.WaWi_Personal)
		{
			Init(false, "");
		}

		public ArbeitsplatzFormular(bool suche, string nummer) : base(User.Current, LizenzTyp.WaWi_Personal)
		{
			Init(suche, nummer);
		}

		private void Init(bool suche, string nummer)
		{
			InitializeComponent();
			// Set before InitFenvitoBaseClass, so a picker's number becomes the search text.
			ucSuchPanel.Suchbegriff = nummer;
			InitFenvitoBaseClass(ucSuchPanel, tcArbeitsplatz, suche);
			if (!suche)
				ucSuchPanel.SucheBeginnen();
			PrepareButtons(suche);
			UpdateButtonLocation();
			ucBereich.User = user;
			cobStatus.Items.AddRange(ArbeitsplatzStatus.GetValues());
			ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
			// In pick mode, activating a row closes the dialog with OK, and the caller then reads
			// GewaehlterArbeitsplatz; otherwise the row is opened for editing.
			ucSuchPanel.ActiveListView.ItemActivate += delegate
			{
				if (suche)
					DialogResult = DialogResult.OK;
				else
					Bearbeiten();
			};
			Editiermodus(false);
			// The first row found (the one a picker's number names) is shown and picked at once.
			ucSuchPanel.ActiveListView.EnsureSelected();
			// The first row is loaded here only if the selection handler has not loaded one
			// already; its Tag is the boxed int ArbeitsplatzID.
			if (gewaehlterArbeitsplatz == null && ucSuchPanel.ActiveListView.Items.Count > 0)
			{
				gewaehlterArbeitsplatz = new Arbeitsplatz((int)ucSuchPanel.ActiveListView.Items[0].Tag);
				MaskenLaden();
			}
		}

		/// <summary>The workplace picked in the search mode.</summary>
		public Arbeitsplatz GewaehlterArbeitsplatz
		{
			get { return gewaehlterArbeitsplatz; }
		}

		protected override IDatensatz Datensatz { get { return gewaehlterArbeitsplatz; } }

		private void ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.ActiveListView;
			// The handler returns on an empty or multiple selection, on a tag that is not an int,
			// or when Speicherabfrage returns false, and the current record then stays loaded.
			if (lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int) || !Speicherabfrage())
				return;
			gewaehlterArbeitsplatz = new Arbeitsplatz((int)lv.SelectedItems[0].Tag);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			Arbeitsplatz a = gewaehlterArbeitsplatz;
			// isLoading is true only while the controls are being filled from the record.
			isLoading = true;
			tbNummer.Text = a == null ? "" : a.Nummer.ToString();
			tbBezeichnung.Text = a == null ? "" : a.Bezeichnung;
			tbMatchCode.Text = a == null ? "" : a.MatchCode;
			tbRaum.Text = a == null ? "" : a.Raum;
			ucBereich.Bereich = a == null ? null : a.Bereich;
			cobStatus.SelectedItem = a == null ? null : a.Status;
			cbMehrfachBelegbar.Checked = a != null && a.MehrfachBelegbar;
			tbBemerkung.Text = a == null ? "" : a.Bemerkung;
			lvPersonal.Empty();
			lvAnlagegüter.Empty();
			if (a != null)
			{
				// Employees and temporary workers share one list; each result row becomes one
				// item, tagged with its SchichtModellHistorySetID.
				foreach (FenvitoDataTable t in new FenvitoDataTable[] { a.GetPersonalZuordnung(), a.GetLeiharbeiterZuordnung() })
					foreach (FenvitoDataRow r in t)
					{
						ListViewItem item = lvPersonal.CreateNewItem(r.GetInt32("SchichtModellHistorySetID"));
						item.SubItems[0].Text = r.GetString("aName");
						item.SubItems[1].Text = r.GetString("aVName");
						item.SubItems[2].Text = r.GetString("Nummer");
						item.SubItems[3].Text = Datum(r.GetFenvitoDate("Eintrittsdatum"));
						item.SubItems[4].Text = Datum(r.GetFenvitoDate("Austrittsdatum"));
					}
				// Asset rows come back by position: columns 0 to 2 fill Inventarnummer,
				// Bezeichnung and Kategorie, and column 10 becomes the item tag.
				foreach (System.Collections.IList zeile in dbConn.getmore(a.GetAnlagegüterZuordnung()))
				{
					ListViewItem item = lvAnlagegüter.CreateNewItem(zeile[10]);
					for (int i = 0; i < 3; i++)
						item.SubItems[i].Text = zeile[i].ToString();
				}
			}
			isLoading = false;
		}

		private static string Datum(FenvitoDate datum)
		{
			// A null date gives an empty cell; any other date shows without its time, in the
			// current culture's short format.
			return datum == null ? "" : datum.Date.ToShortDateString();
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			try
			{
				gewaehlterArbeitsplatz = new Arbeitsplatz();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			// A new workplace starts with the status Frei.
			gewaehlterArbeitsplatz.Status = ArbeitsplatzStatus.Frei;
			// The handler is detached while the new row is inserted and filled, so a selection
			// change from the insert does not reach ListView_SelectedIndexChanged and rebuild
			// gewaehlterArbeitsplatz from the ID.
			ucSuchPanel.ActiveListView.SelectedIndexChanged -= new EventHandler(ListView_SelectedIndexChanged);
			ucSuchPanel.UpdateListView(ucSuchPanel.ActiveListView.InsertNewItem(gewaehlterArbeitsplatz.ID), gewaehlterArbeitsplatz);
			ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
			MaskenLaden();
			Editiermodus(true);
			tbBezeichnung.Focus();
		}

		protected override void Bearbeiten()
		{
			if (gewaehlterArbeitsplatz == null)
				return;
			try
			{
				// If QueryEditmode returns false, the record stays read-only.
				if (!gewaehlterArbeitsplatz.QueryEditmode())
					return;
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			gewaehlterArbeitsplatz.SetModified();
			MaskenLaden();
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			Arbeitsplatz a = gewaehlterArbeitsplatz;
			if (a == null)
				return true;
			// If validation fails, the method returns false before any field of the record is
			// changed.
			if (!ValidateAllControls(tcArbeitsplatz))
				return false;
			a.Nummer = tbNummer.Value;
			a.Bezeichnung = tbBezeichnung.Text;
			a.MatchCode = tbMatchCode.Text;
			a.Raum = tbRaum.Text;
			a.Bereich = ucBereich.Bereich;
			a.Status = (ArbeitsplatzStatus)cobStatus.SelectedItem;
			a.MehrfachBelegbar = cbMehrfachBelegbar.Checked;
			a.Bemerkung = tbBemerkung.Text;
			try
			{
				a.Save();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			// Edit mode ends only after a successful save; a failed save returns false and leaves
			// the tab editable.
			a.LeaveEditmode();
			// The row is found by ID; if the current result list does not contain it, the list is
			// left as it is.
			ListViewItem item = ucSuchPanel.ActiveListView.FindByTag(a.ID);
			if (item != null)
				ucSuchPanel.UpdateListView(item, a);
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			Arbeitsplatz a = gewaehlterArbeitsplatz;
			if (a != null)
			{
				// IsNew is read before Reject. A new record then loses its list row and leaves
				// nothing selected; an existing one is rebuilt from its ID, so the tab shows the
				// stored values.
				bool neu = a.IsNew;
				a.Reject();
				if (neu)
					ucSuchPanel.ActiveListView.DeleteItem(a.ID);
				gewaehlterArbeitsplatz = neu ? null : new Arbeitsplatz(a.ID);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Löschen()
		{
			Arbeitsplatz a = gewaehlterArbeitsplatz;
			// The default button is No, and any answer other than Yes cancels.
			if (a == null || MessageBox.Show(this, Sprachtools.Translate("Diesen Arbeitsplatz wirklich löschen?"), Sprachtools.Translate("Achtung"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			try
			{
				a.Delete();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			// The row is removed only after Delete has succeeded.
			ucSuchPanel.ActiveListView.DeleteItem(a.ID);
			gewaehlterArbeitsplatz = null;
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			SetEditable(tabArbeitsplatz, an);
			// The search panel stays disabled during editing, so the selection cannot change in
			// the middle of an edit.
			ucSuchPanel.Enabled = !an;
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new ArbeitsplatzSuchPanel();
			tcArbeitsplatz = new FenvitoTabControl();
			tabArbeitsplatz = new TabPage(Sprachtools.Translate("Arbeitsplatz"));
			tabZuordnung = new TabPage(Sprachtools.Translate("Zuordnung"));
			tbNummer = new IntegerTextBox();
			tbBezeichnung = new FenvitoTextBox();
			tbMatchCode = new FenvitoTextBox();
			tbRaum = new FenvitoTextBox();
			ucBereich = new BereichePicker();
			cobStatus = new FenvitoComboBox();
			cbMehrfachBelegbar = new FenvitoCheckBox();
			tbBemerkung = new FenvitoTextBox();
			lvPersonal = new FenvitoListView();
			lvAnlagegüter = new FenvitoListView();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 360, 360);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcArbeitsplatz.SetBounds(360, 56, 432, 360);
			tcArbeitsplatz.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcArbeitsplatz.Controls.Add(tabArbeitsplatz);
			tcArbeitsplatz.Controls.Add(tabZuordnung);
			cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			cbMehrfachBelegbar.Text = Sprachtools.Translate("mehrfach belegbar");
			tbBemerkung.Multiline = true;
			string[] beschriftungen = { "Nummer", "Bezeichnung", "Matchcode", "Raum", "Bereich", "Status", "", "Bemerkung" };
			Control[] felder = { tbNummer, tbBezeichnung, tbMatchCode, tbRaum, ucBereich, cobStatus, cbMehrfachBelegbar, tbBemerkung };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 100, 21);
				felder[i].SetBounds(110, 16 + i * 32, 300, i == felder.Length - 1 ? 60 : 21);
				tabArbeitsplatz.Controls.Add(label);
				tabArbeitsplatz.Controls.Add(felder[i]);
			}
			string[][] spalten = { new[] { "Name", "Vorname", "Nummer", "Eintritt", "Austritt" }, new[] { "Inventarnummer", "Bezeichnung", "Kategorie" } };
			FenvitoListView[] listen = { lvPersonal, lvAnlagegüter };
			for (int i = 0; i < listen.Length; i++)
			{
				foreach (string spalte in spalten[i])
					listen[i].Columns.Add(Sprachtools.Translate(spalte), 80);
				listen[i].View = View.Details;
				listen[i].FullRowSelect = true;
				listen[i].SetBounds(8, 8 + i * 164, 408, 156);
				listen[i].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				tabZuordnung.Controls.Add(listen[i]);
			}
			ClientSize = new System.Drawing.Size(792, 456);
			Controls.Add(tcArbeitsplatz);
			Controls.Add(ucSuchPanel);
			Name = "ArbeitsplatzFormular";
			Text = Sprachtools.Translate("Arbeitsplätze");
			ResumeLayout(false);
		}
	}
}
