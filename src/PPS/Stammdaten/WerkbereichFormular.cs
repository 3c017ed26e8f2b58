/*
 * Maintains the work-area master data in one window: a list on the left filled from the
 * WerkBereich table, and a tab control on the right with the selected area's fields and the
 * resource headers whose werkbereichID points at it. The field werkbereich is the shared state:
 * list selection, New, Discard and Delete replace it, the Datensatz property and the OK handler
 * read it, and MaskenLaden must run after every replacement so the mask and the resource list
 * match it. Editing first takes the record's edit mode through QueryEditmode, and saving writes
 * the fields back, releases it and refills the list.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CallaTia;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Organisationseinheiten;

namespace PPS.Stammdaten
{
	/// <summary>
	/// Mask of the work areas, opened by the main menu and, to pick one, by the
	/// OrganisationseinheitPicker. The list shows the work areas, the tabs the selected one (number,
	/// name, match code, description, area costs) and the resources in it; resources are put into
	/// it (RessourcenZuordnungDialog) or moved to another area (Werkbereichsverschiebung). A new
	/// work area has its row at once; discarding it removes the row.
	/// </summary>
	public class WerkbereichFormular : FenvitoBaseForm
	{
		private readonly bool auswahl;
		private readonly string startNummer;
		private FenvitoListView lvWerkbereiche;
		private FenvitoTabControl tcWerkbereich;
		private TabPage tabWerkbereich;
		private TabPage tabRessourcen;
		private FenvitoTextBox tbNummer;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoTextBox tbMatchCode;
		private FenvitoTextBox tbBeschreibung;
		private DecimalTextBox tbFlächenkosten;
		private FenvitoListView lvRessourcen;
		private Button buZuordnen;
		private Button buVerschieben;
		private Werkbereich werkbereich;

		public WerkbereichFormular() : this(false, "")
		{
		}

		/// <param name="auswahl">Opened to pick a work area (OK hands it back).</param>
		/// <param name="startNummer">The number of the work area shown first.</param>
		public WerkbereichFormular(bool auswahl, string startNummer) : base(LizenzTyp.PPS, "51")
		{
			this.auswahl = auswahl;
			this.startNummer = startNummer;
			InitializeComponent();
			// No search panel is passed here; the work-area list is filled and handled by this
			// form itself.
			InitFenvitoBaseClass(null, tcWerkbereich, auswahl);
			PrepareButtons(auswahl);
			UpdateButtonLocation();
			// The work area's fields mark it changed in edit mode.
			ChangedHandlerInstallieren(tabWerkbereich);
			// The record is read when OK is clicked, so the caller gets whatever area is loaded at
			// that moment, or null if none is.
			buOK.Click += delegate { GewaehlterWerkbereich = werkbereich; };
			lvWerkbereiche.SelectedIndexChanged += new EventHandler(lvWerkbereiche_SelectedIndexChanged);
			// ItemActivate confirms the pick in pick mode and otherwise starts editing the
			// activated area.
			lvWerkbereiche.ItemActivate += delegate
			{
				if (auswahl)
					buOK.PerformClick();
				else
					Bearbeiten();
			};
			buZuordnen.Click += new EventHandler(buZuordnen_Click);
			buVerschieben.Click += new EventHandler(buVerschieben_Click);
			// The list must be filled before the start number is matched against the first column.
			// The record is set before the row is selected, so the SelectedIndexChanged that the
			// selection raises finds the same ID and returns. For example a row with Tag 7 loads
			// Werkbereich 7, then the handler sees 7 == 7 and does nothing.
			ListeFüllen();
			foreach (ListViewItem item in lvWerkbereiche.Items)
				if (item.Text == startNummer)
				{
					werkbereich = new Werkbereich((int)item.Tag);
					item.Selected = true;
				}
			MaskenLaden();
			Editiermodus(false);
		}

		/// <summary>The work area the user picked; null until one is confirmed.</summary>
		public Werkbereich GewaehlterWerkbereich { get; set; }

		protected override IDatensatz Datensatz { get { return werkbereich; } }

		private void ListeFüllen()
		{
			lvWerkbereiche.Items.Clear();
			using (IDataReaderEx r = dbConn.getResultReaderEx("SELECT WerkBereichID, aWerkBereichNummer, aBezeichnung FROM WerkBereich ORDER BY aWerkBereichNummer"))
				while (r.Read())
				{
					ListViewItem item = new ListViewItem(new string[] { r.GetString("aWerkBereichNummer"), r.GetString("aBezeichnung") });
					item.Tag = r.GetInt32("WerkBereichID");
					lvWerkbereiche.Items.Add(item);
				}
		}

		private void lvWerkbereiche_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Returns while no single row is selected, as during a change of selection, and when
			// the row's area is already loaded, so selections made by code do not reload it.
			if (lvWerkbereiche.SelectedItems.Count != 1 || (werkbereich != null && werkbereich.ID == (int)lvWerkbereiche.SelectedItems[0].Tag))
				return;
			// Saving fills the list again, which loses its selection: the row picked is taken first.
			int id = (int)lvWerkbereiche.SelectedItems[0].Tag;
			// If the user cancels the save prompt, the current record stays loaded and edited.
			if (!Speicherabfrage())
				return;
			BearbeitenVerlassen(false);
			werkbereich = new Werkbereich(id);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			// Each field falls back to an empty text or 0 when no area is loaded, which clears the
			// mask.
			tbNummer.Text = werkbereich == null ? "" : werkbereich.Nummer;
			tbBezeichnung.Text = werkbereich == null ? "" : werkbereich.Bezeichnung;
			tbMatchCode.Text = werkbereich == null ? "" : werkbereich.MatchCode;
			tbBeschreibung.Text = werkbereich == null ? "" : werkbereich.Beschreibung;
			tbFlächenkosten.Value = werkbereich == null ? 0 : werkbereich.FlächenKostenProQm;
			RessourcenLaden();
		}

		/// <summary>The resources whose header names the work area.</summary>
		private void RessourcenLaden()
		{
			lvRessourcen.Items.Clear();
			if (werkbereich == null)
				return;
			using (IDataReaderEx r = dbConn.getResultReaderEx("SELECT RessourcenHeaderID, aNummer, aBezeichnung FROM RessourcenHeader WHERE werkbereichID=@w ORDER BY aNummer",
				new Parameter("w", werkbereich.ID)))
				while (r.Read())
				{
					ListViewItem item = new ListViewItem(new string[] { r.GetString("aNummer"), r.GetString("aBezeichnung") });
					item.Tag = r.GetInt32("RessourcenHeaderID");
					lvRessourcen.Items.Add(item);
				}
		}

		private void buZuordnen_Click(object sender, EventArgs e)
		{
			// Resources are only assigned to an area already stored; after OK the resource list is
			// read again.
			if (werkbereich == null || werkbereich.IsNew)
				return;
			using (RessourcenZuordnungDialog dlg = new RessourcenZuordnungDialog(werkbereich))
				if (dlg.ShowDialog(this) == DialogResult.OK)
					RessourcenLaden();
		}

		private void buVerschieben_Click(object sender, EventArgs e)
		{
			if (werkbereich == null || lvRessourcen.SelectedItems.Count == 0)
				return;
			// The selected rows' Tags, the header IDs, are collected in selection order and passed
			// with the rows themselves and the current area's ID.
			ArrayList ids = new ArrayList();
			ListViewItem[] liste = new ListViewItem[lvRessourcen.SelectedItems.Count];
			lvRessourcen.SelectedItems.CopyTo(liste, 0);
			foreach (ListViewItem item in liste)
				ids.Add(item.Tag);
			using (Werkbereichsverschiebung dlg = new Werkbereichsverschiebung(ids, liste, werkbereich.ID))
				dlg.ShowDialog(this);
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			BearbeitenVerlassen(true);
			try
			{
				// If creating the record throws, the previous record stays in the field and the
				// mask is not reloaded.
				werkbereich = new Werkbereich();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			MaskenLaden();
			Editiermodus(true);
			tbBezeichnung.Focus();
		}

		protected override void Bearbeiten()
		{
			if (werkbereich == null)
				return;
			try
			{
				// Throws when the record cannot be taken into edit mode; the message is shown and
				// the mask stays read-only.
				werkbereich.QueryEditmode();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			if (werkbereich == null)
				return true;
			if (!ValidateAllControls(tcWerkbereich))
				return false;
			try
			{
				// A failing setter or Save leaves edit mode on and returns false, so the calling
				// action does not go on.
				werkbereich.Nummer = tbNummer.Text;
				werkbereich.Bezeichnung = tbBezeichnung.Text;
				werkbereich.MatchCode = tbMatchCode.Text;
				werkbereich.Beschreibung = tbBeschreibung.Text;
				werkbereich.FlächenKostenProQm = tbFlächenkosten.Value;
				werkbereich.Save();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			werkbereich.LeaveEditmode();
			// Refilling the list clears its selection, while the saved area stays loaded in the
			// mask.
			ListeFüllen();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (werkbereich != null)
			{
				// IsNew is read before Reject, so the choice below rests on the state before
				// discarding.
				bool neu = werkbereich.IsNew;
				werkbereich.Reject();
				// A new area is dropped; a stored one is read again by its ID so the mask loses
				// the unsaved values.
				werkbereich = neu ? null : new Werkbereich(werkbereich.ID);
			}
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void Löschen()
		{
			if (werkbereich == null)
				return;
			try
			{
				// If Delete throws, the area stays loaded and only edit mode is switched off
				// below.
				werkbereich.Delete();
				werkbereich = null;
				MaskenLaden();
				ListeFüllen();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			Editiermodus(false);
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			// Only the work-area page is passed, so the resources page is not switched by edit
			// mode.
			SetEditable(tabWerkbereich, an);
		}

		private void InitializeComponent()
		{
			lvWerkbereiche = new FenvitoListView();
			tcWerkbereich = new FenvitoTabControl();
			tabWerkbereich = new TabPage(Sprachtools.Translate("Werkbereich"));
			tabRessourcen = new TabPage(Sprachtools.Translate("Ressourcen"));
			tbNummer = new FenvitoTextBox();
			tbBezeichnung = new FenvitoTextBox();
			tbMatchCode = new FenvitoTextBox();
			tbBeschreibung = new FenvitoTextBox();
			tbFlächenkosten = new DecimalTextBox();
			lvRessourcen = new FenvitoListView();
			buZuordnen = new Button();
			buVerschieben = new Button();
			SuspendLayout();
			foreach (FenvitoListView lv in new FenvitoListView[] { lvWerkbereiche, lvRessourcen })
			{
				lv.View = View.Details;
				lv.FullRowSelect = true;
				lv.HideSelection = false;
				lv.Columns.Add(Sprachtools.Translate("Nummer"), 100);
				lv.Columns.Add(Sprachtools.Translate("Bezeichnung"), 240);
			}
			lvWerkbereiche.MultiSelect = false;
			lvWerkbereiche.SetBounds(0, 56, 360, 360);
			lvWerkbereiche.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcWerkbereich.SetBounds(364, 56, 428, 360);
			tcWerkbereich.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcWerkbereich.Controls.Add(tabWerkbereich);
			tcWerkbereich.Controls.Add(tabRessourcen);
			string[] beschriftungen = { "Nummer", "Bezeichnung", "Matchcode", "Beschreibung", "Flächenkosten pro m²" };
			Control[] felder = { tbNummer, tbBezeichnung, tbMatchCode, tbBeschreibung, tbFlächenkosten };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 140, 21);
				felder[i].SetBounds(150, 16 + i * 32, 250, 21);
				tabWerkbereich.Controls.Add(label);
				tabWerkbereich.Controls.Add(felder[i]);
			}
			lvRessourcen.SetBounds(8, 8, 404, 270);
			lvRessourcen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			buZuordnen.Text = Sprachtools.Translate("Zuordnen...");
			buZuordnen.SetBounds(8, 286, 120, 25);
			buVerschieben.Text = Sprachtools.Translate("Verschieben...");
			buVerschieben.SetBounds(136, 286, 120, 25);
			foreach (Button b in new Button[] { buZuordnen, buVerschieben })
				b.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			// The page's size in the tab control, from which the anchors take their distances (not its first 200 x 100).
			tabRessourcen.Size = new System.Drawing.Size(421, 335);
			tabRessourcen.Controls.Add(lvRessourcen);
			tabRessourcen.Controls.Add(buZuordnen);
			tabRessourcen.Controls.Add(buVerschieben);
			ClientSize = new System.Drawing.Size(792, 460);
			Controls.Add(tcWerkbereich);
			Controls.Add(lvWerkbereiche);
			Name = "WerkbereichFormular";
			Text = Sprachtools.Translate("Werkbereiche");
			ResumeLayout(false);
		}
	}
}
