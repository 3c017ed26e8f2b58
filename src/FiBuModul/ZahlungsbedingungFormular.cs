/*
 * Couples a search list with one edit tab. Selecting a row calls Speicherabfrage, loads that
 * payment term by the row's ID and fills the mask through MaskenLaden. Neu, Bearbeiten, Speichern,
 * Verwerfen and Löschen all work on the one shared zahlungsbedingung field and move it in and out
 * of edit mode. Editiermodus is the single switch that hands the state to the base form and locks
 * or unlocks the tab. After a save or a delete the search runs again, so the list shows the
 * current table.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// The payment-terms window (licence RW): the search panel lists the terms that are not
	/// hidden, the tab shows the selected one (matchcode, name, description, net days and the two
	/// discounts). A new term has its row at once with the next matchcode; discarding it removes
	/// the row. In search mode it returns the chosen terms.
	/// </summary>
	public class ZahlungsbedingungFormular : FenvitoBaseForm
	{
		private TabellenSuchPanel ucSuchPanel;
		private FenvitoTabControl tcZahlungsbedingung;
		private TabPage tabZahlungsbedingung;
		private FenvitoTextBox tbMatchcode;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoTextBox tbBeschreibung;
		private IntegerTextBox tbNettoTage;
		private IntegerTextBox tbSkontoTage;
		private DecimalTextBox tbSkontoSatz;
		private IntegerTextBox tbSkontoTage2;
		private DecimalTextBox tbSkontoSatz2;
		private Zahlungsbedingung zahlungsbedingung;

		/// <summary>The window opened from the menu, not as a search.</summary>
		public ZahlungsbedingungFormular(User user) : this(user, false, "")
		{
		}

		public ZahlungsbedingungFormular(User user, bool suche, string nummer)
			: base(user, CallaTia.LizenzTyp.RW)
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcZahlungsbedingung, false);
			ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
			// Activating a row in search mode closes the window with OK, and the caller then reads
			// Zahlungsbedingung. Otherwise it starts editing the record that the selection already
			// loaded.
			ucSuchPanel.ActiveListView.ItemActivate += delegate
			{
				if (suche)
					DialogResult = DialogResult.OK;
				else
					Bearbeiten();
			};
			PrepareButtons(suche);
			UpdateButtonLocation();
			// The window starts read-only before the first search fills the list, with nummer
			// passed on as the preselection.
			Editiermodus(false);
			ucSuchPanel.VorauswahlSetzen(nummer);
			ucSuchPanel.SucheBeginnen();
		}

		/// <summary>The chosen terms (the ones shown).</summary>
		public Zahlungsbedingung Zahlungsbedingung
		{
			get { return zahlungsbedingung; }
		}

		protected override IDatensatz Datensatz { get { return zahlungsbedingung; } }

		private void ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.ActiveListView;
			// Only a single selected row loads a record; with no selection the handler leaves the
			// shown record in place.
			if (lv.SelectedItems.Count != 1)
				return;
			// Saving searches again, which empties the list: the row picked is taken first.
			int id = (int)lv.SelectedItems[0].Tag;
			// If Speicherabfrage returns false, the selected row is not loaded and the previous
			// record stays in the mask.
			if (!Speicherabfrage())
				return;
			zahlungsbedingung = new Zahlungsbedingung(user, id);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			// Each box reads from the same local reference and is emptied when there is no record.
			// Rates are formatted with two decimals, so 2.5 shows as 2.50 with the culture's
			// separator.
			Zahlungsbedingung z = zahlungsbedingung;
			tbMatchcode.Text = z == null ? "" : z.Matchcode;
			tbBezeichnung.Text = z == null ? "" : z.Bezeichnung;
			tbBeschreibung.Text = z == null ? "" : z.Beschreibung;
			tbNettoTage.Text = z == null ? "" : z.NettoTage.ToString();
			tbSkontoTage.Text = z == null ? "" : z.SkontoTage.ToString();
			tbSkontoSatz.Text = z == null ? "" : z.SkontoSatz.ToString("n2");
			tbSkontoTage2.Text = z == null ? "" : z.SkontoTage2.ToString();
			tbSkontoSatz2.Text = z == null ? "" : z.SkontoSatz2.ToString("n2");
		}

		protected override void Neu()
		{
			// The current record's pending changes are handled first, and a false result cancels
			// creating the new one.
			if (!Speicherabfrage())
				return;
			// Built with only the user, the record has no ID yet. MaskenLaden shows its initial
			// values before editing is switched on.
			zahlungsbedingung = new Zahlungsbedingung(user);
			MaskenLaden();
			Editiermodus(true);
			tbBezeichnung.Focus();
		}

		protected override void Bearbeiten()
		{
			if (zahlungsbedingung == null)
				return;
			try
			{
				// QueryEditmode can refuse with an ApplicationException. The message is shown and
				// the mask stays read-only.
				zahlungsbedingung.QueryEditmode();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			zahlungsbedingung.SetModified();
			MaskenLaden();
			Editiermodus(true);
		}

		/// <summary>Takes the mask's values into the terms and saves them (an empty name is made from the days and rates).</summary>
		protected override bool Speichern()
		{
			// With no record there is nothing to save, and this counts as success so the caller
			// can continue.
			if (zahlungsbedingung == null)
				return true;
			// Validation runs before any value is copied, so a failed check leaves the record
			// untouched.
			if (!ValidateAllControls(tcZahlungsbedingung))
				return false;
			zahlungsbedingung.Matchcode = tbMatchcode.Text;
			zahlungsbedingung.Bezeichnung = tbBezeichnung.Text;
			zahlungsbedingung.Beschreibung = tbBeschreibung.Text;
			zahlungsbedingung.NettoTage = tbNettoTage.Value;
			zahlungsbedingung.SkontoTage = tbSkontoTage.Value;
			zahlungsbedingung.SkontoSatz = tbSkontoSatz.Value;
			zahlungsbedingung.SkontoTage2 = tbSkontoTage2.Value;
			zahlungsbedingung.SkontoSatz2 = tbSkontoSatz2.Value;
			try
			{
				zahlungsbedingung.Save();
			}
			catch (ApplicationException ex)
			{
				// A failed save returns false and keeps edit mode, so the user's input stays in
				// the mask.
				FenvitoEvents.Notification(ex);
				return false;
			}
			// The record leaves edit mode, the search runs again and the mask is reloaded from the
			// saved record, in that order.
			zahlungsbedingung.LeaveEditmode();
			ucSuchPanel.SucheBeginnen();
			MaskenLaden();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (zahlungsbedingung != null)
			{
				// IsNew is read before Reject. A discarded new record has nothing to reload and
				// becomes null, while an existing one is read again by its ID to drop the mask's
				// edits.
				bool neu = zahlungsbedingung.IsNew;
				zahlungsbedingung.Reject();
				zahlungsbedingung.LeaveEditmode();
				zahlungsbedingung = neu ? null : new Zahlungsbedingung(user, zahlungsbedingung.ID);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		/// <summary>Deletes the terms; the standard terms (1) are refused with their message.</summary>
		protected override void Löschen()
		{
			if (zahlungsbedingung == null)
				return;
			try
			{
				// If Delete throws, the record and the list stay as they were and only the message
				// appears. Edit mode is turned off in both cases.
				zahlungsbedingung.Delete();
				zahlungsbedingung = null;
				MaskenLaden();
				ucSuchPanel.SucheBeginnen();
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
			// After the base form's switch, every control on the tab becomes editable or read-only
			// together.
			SetEditable(tcZahlungsbedingung, an);
		}

		/// <summary>
		/// The search panel reads table zahlungsbedingungen by ZBedID, shows matchcode and name,
		/// and filters on bHidden equal to 0. Labels and fields are paired by index in two arrays
		/// of eight, each row 32 pixels below the last: the fourth, Tage netto, sits at y = 16 + 3
		/// * 32 = 112.
		/// </summary>
		private void InitializeComponent()
		{
			ucSuchPanel = new TabellenSuchPanel("zahlungsbedingungen", "ZBedID", "aMatchcode", "Nummer", "aBezeichnung", "Bezeichnung");
			ucSuchPanel.Bedingung = "bHidden=@b";
			ucSuchPanel.BedingungWert = 0;
			tcZahlungsbedingung = new FenvitoTabControl();
			tabZahlungsbedingung = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Zahlungsbedingung"));
			tbMatchcode = new FenvitoTextBox();
			tbBezeichnung = new FenvitoTextBox();
			tbBeschreibung = new FenvitoTextBox();
			tbNettoTage = new IntegerTextBox();
			tbSkontoTage = new IntegerTextBox();
			tbSkontoSatz = new DecimalTextBox();
			tbSkontoTage2 = new IntegerTextBox();
			tbSkontoSatz2 = new DecimalTextBox();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 400, 360);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcZahlungsbedingung.SetBounds(400, 56, 392, 360);
			tcZahlungsbedingung.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcZahlungsbedingung.Controls.Add(tabZahlungsbedingung);
			string[] beschriftungen = { "Nummer", "Bezeichnung", "Beschreibung", "Tage netto", "Skontotage", "Skonto %",
				"Skontotage 2", "Skonto 2 %" };
			Control[] felder = { tbMatchcode, tbBezeichnung, tbBeschreibung, tbNettoTage, tbSkontoTage, tbSkontoSatz,
				tbSkontoTage2, tbSkontoSatz2 };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 110, 21);
				felder[i].SetBounds(120, 16 + i * 32, 250, 21);
				tabZahlungsbedingung.Controls.Add(label);
				tabZahlungsbedingung.Controls.Add(felder[i]);
			}
			ClientSize = new System.Drawing.Size(792, 452);
			Controls.Add(tcZahlungsbedingung);
			Controls.Add(ucSuchPanel);
			Name = "ZahlungsbedingungFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("Zahlungsbedingungen");
			ResumeLayout(false);
		}
	}
}
