/*
 * Shows the holidays of a federal state and year and edits the stored ones. ListeLaden rebuilds
 * the list and the base combo from the movable holidays and the stored ones, then reselects a
 * stored holiday by ID; MaskenLaden fills the tab from aktFeiertag or, when that is null, from a
 * selected movable holiday. Neu inserts a row at once and sets neu, so Verwerfen and OnClosed
 * reject that row again. Speichern writes the fields, saves, empties Betriebskalendar's holiday
 * cache and reloads. While editing, the list, state and year are disabled, so aktFeiertag cannot
 * change underneath the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace Betriebskalender.Betriebskalender
{
	/// <summary>
	/// The company calendar's holidays. The list shows, for the chosen federal state and year, the
	/// movable holidays (from Easter, not editable) and the state's stored holidays at their date
	/// in that year; the tab shows the selected stored holiday: its name, date, whether it is
	/// yearly, and the holiday it is based on with the distance in days. A new holiday has its row
	/// at once (BenutzerdefinierterFeiertag.InsertNew); discarding it removes the row.
	/// </summary>
	public class Betriebskalendarformular : FenvitoBaseForm
	{
		private EditableComboBox cobBundesland;
		private FenvitoNumericUpDown numJahr;
		private FenvitoListView lvFeiertage;
		private FenvitoTabControl tcFeiertag;
		private TabPage tabFeiertag;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoDatePicker dpDatum;
		private FenvitoCheckBox cbJährlich;
		private FenvitoCheckBox cbBasiertAuf;
		private FenvitoComboBox cobBasis;
		private FenvitoNumericUpDown numTage;
		/// <summary>
		/// The stored holiday the tab shows and the buttons act on; it is null when nothing or a
		/// movable holiday is selected, so movable holidays can never be edited or deleted.
		/// </summary>
		private BenutzerdefinierterFeiertag aktFeiertag;
		/// <summary>The holiday shown was added in this window and is not saved yet.</summary>
		private bool neu;

		public Betriebskalendarformular(User user) : base(user, LizenzTyp.WaWi, "B8")
		{
			InitializeComponent();
			InitFenvitoBaseClass(null, tcFeiertag, false);
			cobBundesland.SetContent(Sprachtools.Translate("Bundesland"), dbConn, "Bundesland", "BundID", "aBundName");
			// State and year are set before their handlers are attached, so setup loads the list
			// only once, in the explicit ListeLaden(0) below.
			cobBundesland.SetSelectedValueDBKey(user.Mandant.DefaultBundID);
			numJahr.Value = dbConn.GetDate().Year;
			// A change of state or year reloads with ID 0, so no stored holiday stays selected.
			cobBundesland.SelectedIndexChanged += delegate { ListeLaden(0); };
			numJahr.ValueChanged += delegate { ListeLaden(0); };
			lvFeiertage.SelectedIndexChanged += new EventHandler(lvFeiertage_SelectedIndexChanged);
			lvFeiertage.ItemActivate += delegate { Bearbeiten(); };
			ListeLaden(0);
			Editiermodus(false);
		}

		private int Jahr
		{
			get { return (int)numJahr.Value; }
		}

		/// <summary>
		/// Lists the movable holidays of the year and the state's stored ones at their date in it,
		/// earliest first; both can be the base of a holiday. The stored holiday with the ID is
		/// selected again.
		/// </summary>
		private void ListeLaden(int feiertagID)
		{
			int bland = cobBundesland.GetSelectedValueDBKey();
			List<KeyValuePair<DateTime, object>> einträge = new List<KeyValuePair<DateTime, object>>();
			// The base combo is refilled with the same objects as the list, so Basis can find a
			// holiday's base among them by ID.
			cobBasis.Items.Clear();
			foreach (BeweglicherFeiertag bt in BeweglicherFeiertag.GetBeweglicheFeiertage(bland, new DateTime(Jahr, 1, 1)))
			{
				einträge.Add(new KeyValuePair<DateTime, object>(bt.Feiertagsdatum, bt));
				cobBasis.Items.Add(bt);
			}
			foreach (BenutzerdefinierterFeiertag ft in BenutzerdefinierterFeiertag.GetBenutzerdefinierterFeiertage(Jahr, bland))
			{
				// GetDatum(Jahr) places a stored holiday in the shown year; the list is sorted by
				// these dates alone.
				einträge.Add(new KeyValuePair<DateTime, object>(ft.GetDatum(Jahr), ft));
				cobBasis.Items.Add(ft);
			}
			einträge.Sort(delegate(KeyValuePair<DateTime, object> a, KeyValuePair<DateTime, object> b) { return a.Key.CompareTo(b.Key); });
			lvFeiertage.BeginUpdate();
			lvFeiertage.Items.Clear();
			ListViewItem auswahl = null;
			foreach (KeyValuePair<DateTime, object> e in einträge)
			{
				BenutzerdefinierterFeiertag ft = e.Value as BenutzerdefinierterFeiertag;
				ListViewItem item = lvFeiertage.CreateNewItem(e.Value);
				item.SubItems[0].Text = e.Key.ToShortDateString();
				item.SubItems[1].Text = e.Value.ToString();
				// The Art column reads "beweglich" for a movable holiday; for a stored one it
				// depends on Benutzerdef.
				item.SubItems[2].Text = Sprachtools.Translate(ft == null ? "beweglich" : ft.Benutzerdef ? "benutzerdefiniert" : "gesetzlich");
				if (ft != null && ft.FeiertagID == feiertagID)
					auswahl = item;
			}
			lvFeiertage.EndUpdate();
			// aktFeiertag is set before the item is selected; selecting it raises
			// SelectedIndexChanged, which sets aktFeiertag again from the same Tag.
			aktFeiertag = auswahl == null ? null : (BenutzerdefinierterFeiertag)auswahl.Tag;
			if (auswahl != null)
				auswahl.Selected = true;
			MaskenLaden();
			UpdateButtons();
		}

		private void lvFeiertage_SelectedIndexChanged(object sender, EventArgs e)
		{
			// While editing, selection changes are ignored, so the holiday being edited stays
			// aktFeiertag.
			if (editiermodus)
				return;
			aktFeiertag = lvFeiertage.SelectedItems.Count == 1 ? lvFeiertage.SelectedItems[0].Tag as BenutzerdefinierterFeiertag : null;
			MaskenLaden();
			UpdateButtons();
		}

		protected override void MaskenLaden()
		{
			isLoading = true;
			// With no stored holiday, a selected movable one still shows its name and date, and
			// marks the holiday as yearly.
			BeweglicherFeiertag bt = lvFeiertage.SelectedItems.Count == 1 ? lvFeiertage.SelectedItems[0].Tag as BeweglicherFeiertag : null;
			if (aktFeiertag != null)
			{
				tbBezeichnung.Text = aktFeiertag.Bezeichnung;
				dpDatum.Value = aktFeiertag.Datum;
				cbJährlich.Checked = aktFeiertag.Jährlich;
				cbBasiertAuf.Checked = aktFeiertag.Basiertauf;
				cobBasis.SelectedItem = Basis(aktFeiertag);
				numTage.Value = aktFeiertag.Basiertauf ? aktFeiertag.Tage : 0;
			}
			else
			{
				tbBezeichnung.Text = bt == null ? "" : bt.Bezeichnung;
				dpDatum.Value = bt == null ? DateTime.Today : bt.Feiertagsdatum;
				cbJährlich.Checked = bt != null;
				cbBasiertAuf.Checked = false;
				cobBasis.SelectedItem = null;
				numTage.Value = 0;
			}
			isLoading = false;
		}

		/// <summary>The holiday of the list the holiday is based on, or null.</summary>
		private object Basis(BenutzerdefinierterFeiertag ft)
		{
			if (!ft.Basiertauf)
				return null;
			foreach (object o in cobBasis.Items)
			{
				// A movable base is matched when BasiertBeweglFeiertagID is above 0, otherwise a
				// stored base by BasiertFeiertagID; the list's own object is returned so that
				// SelectedItem can match it.
				if (ft.BasiertBeweglFeiertagID > 0 ? (o is BeweglicherFeiertag && ((BeweglicherFeiertag)o).ID == ft.BasiertBeweglFeiertagID)
					: (o is BenutzerdefinierterFeiertag && ((BenutzerdefinierterFeiertag)o).FeiertagID == ft.BasiertFeiertagID))
					return o;
			}
			return null;
		}

		protected override void Neu()
		{
			if (editiermodus)
				return;
			// The row exists from here on; neu makes Verwerfen and OnClosed call Reject on it.
			aktFeiertag = new BenutzerdefinierterFeiertag(user, cobBundesland.Text);
			aktFeiertag.InsertNew();
			neu = true;
			MaskenLaden();
			Editiermodus(true);
			tbBezeichnung.Focus();
		}

		protected override void Bearbeiten()
		{
			if (aktFeiertag == null || editiermodus)
				return;
			aktFeiertag.SetModified();
			Editiermodus(true);
			tbBezeichnung.Focus();
		}

		/// <summary>
		/// Saves the holiday; one based on another takes its date from that one in the year shown
		/// (SetzeBezug), which refuses a base it cannot load with this holiday in its chain.
		/// </summary>
		protected override bool Speichern()
		{
			if (aktFeiertag == null)
				return true;
			aktFeiertag.Bezeichnung = tbBezeichnung.Text;
			aktFeiertag.Jährlich = cbJährlich.Checked;
			// The holiday counts as based only when the box is ticked and a base is chosen;
			// otherwise the base IDs and days are cleared and the date comes from the picker.
			aktFeiertag.Basiertauf = cbBasiertAuf.Checked && cobBasis.SelectedItem != null;
			if (!aktFeiertag.Basiertauf)
			{
				aktFeiertag.BasiertFeiertagID = 0;
				aktFeiertag.BasiertBeweglFeiertagID = 0;
				aktFeiertag.Tage = 0;
				aktFeiertag.Datum = dpDatum.Value.Date;
			}
			else if (cobBasis.SelectedItem is BeweglicherFeiertag)
				aktFeiertag.SetzeBezug((BeweglicherFeiertag)cobBasis.SelectedItem, (int)numTage.Value);
			else if (!aktFeiertag.SetzeBezug((BenutzerdefinierterFeiertag)cobBasis.SelectedItem, (int)numTage.Value))
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Der Feiertag kann nicht auf {0} beruhen.", cobBasis.SelectedItem));
				return false;
			}
			aktFeiertag.Save();
			neu = false;
			// FeiertageList keeps one answer per state and day, so the cache is emptied after
			// every change to a holiday.
			Betriebskalendar.ResetFeiertagsCache();
			Editiermodus(false);
			ListeLaden(aktFeiertag.FeiertagID);
			return true;
		}

		protected override void Verwerfen()
		{
			// A holiday added here is removed again; a stored one is shown as stored.
			if (aktFeiertag != null && neu)
				aktFeiertag.Reject();
			// A discarded new holiday has no row left, so the list reloads with ID 0; a stored one
			// is selected again.
			int id = aktFeiertag == null || neu ? 0 : aktFeiertag.FeiertagID;
			neu = false;
			Editiermodus(false);
			ListeLaden(id);
		}

		protected override void Löschen()
		{
			if (aktFeiertag == null || editiermodus)
				return;
			if (MessageBox.Show(this, Sprachtools.Translate("Diesen Feiertag wirklich löschen?"), Sprachtools.Translate("Achtung"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			aktFeiertag.Delete();
			Betriebskalendar.ResetFeiertagsCache();
			ListeLaden(0);
		}

		/// <summary>A holiday added and left unsaved goes with the window.</summary>
		protected override void OnClosed(EventArgs e)
		{
			// neu is true only between Neu and a Speichern or Verwerfen, so only an unsaved new
			// row is rejected.
			if (neu)
				aktFeiertag.Reject();
			base.OnClosed(e);
		}

		protected override void UpdateButtons()
		{
			buNeu.Enabled = !editiermodus;
			buBearbeiten.Enabled = aktFeiertag != null && !editiermodus;
			// Deleting, like editing, needs a stored holiday and is blocked while editing.
			buLöschen.Enabled = aktFeiertag != null && !editiermodus;
			buSpeichern.Enabled = editiermodus;
			buVerwerfen.Enabled = editiermodus;
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			SetEditable(tcFeiertag, an);
			// Locking the list, state and year keeps ListeLaden and the selection handler from
			// replacing the holiday being edited.
			lvFeiertage.Enabled = !an;
			cobBundesland.Enabled = !an;
			numJahr.Enabled = !an;
		}

		private void InitializeComponent()
		{
			cobBundesland = new EditableComboBox();
			numJahr = new FenvitoNumericUpDown();
			lvFeiertage = new FenvitoListView();
			tcFeiertag = new FenvitoTabControl();
			tabFeiertag = new TabPage(Sprachtools.Translate("Feiertag"));
			tbBezeichnung = new FenvitoTextBox();
			dpDatum = new FenvitoDatePicker();
			cbJährlich = new FenvitoCheckBox();
			cbBasiertAuf = new FenvitoCheckBox();
			cobBasis = new FenvitoComboBox();
			numTage = new FenvitoNumericUpDown();
			SuspendLayout();
			cobBundesland.IsReadOnly = true;
			cobBundesland.SetBounds(8, 56, 260, 21);
			numJahr.Minimum = 1900;
			numJahr.Maximum = 2100;
			numJahr.SetBounds(276, 56, 116, 21);
			lvFeiertage.View = View.Details;
			lvFeiertage.FullRowSelect = true;
			lvFeiertage.HideSelection = false;
			lvFeiertage.MultiSelect = false;
			lvFeiertage.Columns.Add(Sprachtools.Translate("Datum"), 90);
			lvFeiertage.Columns.Add(Sprachtools.Translate("Bezeichnung"), 180);
			lvFeiertage.Columns.Add(Sprachtools.Translate("Art"), 110);
			lvFeiertage.SetBounds(0, 84, 400, 332);
			lvFeiertage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcFeiertag.SetBounds(400, 56, 392, 360);
			tcFeiertag.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcFeiertag.Controls.Add(tabFeiertag);
			cbJährlich.Text = Sprachtools.Translate("jährlich");
			cbBasiertAuf.Text = Sprachtools.Translate("basiert auf");
			cobBasis.DropDownStyle = ComboBoxStyle.DropDownList;
			numTage.Minimum = -9999;
			numTage.Maximum = 9999;
			string[] beschriftungen = { "Bezeichnung", "Datum", "", "", "Feiertag", "Tage danach" };
			Control[] felder = { tbBezeichnung, dpDatum, cbJährlich, cbBasiertAuf, cobBasis, numTage };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 110, 21);
				felder[i].SetBounds(120, 16 + i * 32, 250, 21);
				tabFeiertag.Controls.Add(label);
				tabFeiertag.Controls.Add(felder[i]);
			}
			ClientSize = new System.Drawing.Size(792, 420);
			Controls.Add(tcFeiertag);
			Controls.Add(lvFeiertage);
			Controls.Add(numJahr);
			Controls.Add(cobBundesland);
			Name = "Betriebskalendarformular";
			Text = Sprachtools.Translate("Betriebskalender");
			ResumeLayout(false);
		}
	}
}
