/*
 * Maintains tax keys in a list-and-detail window on the base form. The TabellenSuchPanel lists
 * rows of steuerschluessel; picking one loads it by ID into steuerschlüssel, and MaskenLaden fills
 * the tab from it. Neu, Bearbeiten, Speichern, Verwerfen and Löschen work on that one key and end
 * in Editiermodus, which locks or unlocks the tab. Setting Schlüsselart narrows the list through
 * the panel's condition and searches again, and the constructor puts nummer into the search text
 * before the first search.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using BuchungModul;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// The tax-key management window (licence RW): the search panel lists the keys, the tab shows
	/// the selected one (number, kind, name, rate, DATEV key and its accounts). A new key has its
	/// row at once with the next free number; discarding it removes the row. Opened in search mode
	/// by the tax-key picker, it lists the keys of the picker's kind and returns the chosen key.
	/// </summary>
	public class SteuerschlüsselDialog : FenvitoBaseForm
	{
		private TabellenSuchPanel ucSuchPanel;
		private FenvitoTabControl tcSteuerschlüssel;
		private TabPage tabSteuerschlüssel;
		private IntegerTextBox tbNummer;
		private FenvitoComboBox cobSchlüsselart;
		private FenvitoTextBox tbBezeichnung;
		private DecimalTextBox tbSteuersatz;
		private IntegerTextBox tbDatev;
		private SachKontoPicker ucErlöskonto;
		private SachKontoPicker ucMwStKonto;
		private SachKontoPicker ucMwStNFKonto;
		private SachKontoPicker ucKostenkonto;
		private SachKontoPicker ucVstKonto;
		private SachKontoPicker ucSkontoKonto;
		private Steuerschlüssel steuerschlüssel;
		/// <summary>
		/// The last kind set through Schlüsselart; it is only read back by the property's getter.
		/// </summary>
		private SchlüsselArt schlüsselart;

		/// <summary>The window opened from the menu, not as a search.</summary>
		public SteuerschlüsselDialog(User user) : this(user, false, "")
		{
		}

		/// <summary>
		/// With suche set, activating a row closes the window with OK, and the caller reads the key
		/// from the Steuerschlüssel property.
		/// </summary>
		public SteuerschlüsselDialog(User user, bool suche, string nummer)
			: base(user, CallaTia.LizenzTyp.RW)
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcSteuerschlüssel, false);
			ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
			ucSuchPanel.ActiveListView.ItemActivate += delegate
			{
				if (suche)
					DialogResult = DialogResult.OK;
				else
					Bearbeiten();
			};
			PrepareButtons(suche);
			UpdateButtonLocation();
			Editiermodus(false);
			// The preset text goes in before the search, so the first list already matches it.
			ucSuchPanel.VorauswahlSetzen(nummer);
			ucSuchPanel.SucheBeginnen();
		}

		/// <summary>The kind of key the search offers (with the zero key); none or the zero kind: all.</summary>
		public SchlüsselArt Schlüsselart
		{
			get { return schlüsselart; }
			set
			{
				schlüsselart = value;
				// For example, a kind with ID 2 lists rows with eSchluesselart 0 or 2, with @b
				// bound to 2; null or the zero kind drops the condition and lists every key.
				bool alle = value == null || value == SchlüsselArt.NullSchlüssel;
				ucSuchPanel.Bedingung = alle ? null : "eSchluesselart IN (0, @b)";
				ucSuchPanel.BedingungWert = alle ? 0 : value.ID;
				ucSuchPanel.SucheBeginnen();
			}
		}

		/// <summary>The chosen key (the one shown).</summary>
		public Steuerschlüssel Steuerschlüssel
		{
			get { return steuerschlüssel; }
		}

		protected override IDatensatz Datensatz { get { return steuerschlüssel; } }

		private void ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.ActiveListView;
			if (lv.SelectedItems.Count != 1)
				return;
			// Saving searches again, which empties the list: the row picked is taken first.
			int id = (int)lv.SelectedItems[0].Tag;
			if (!Speicherabfrage())
				return;
			steuerschlüssel = new Steuerschlüssel(user, id);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			Steuerschlüssel s = steuerschlüssel;
			tbNummer.Text = s == null ? "" : s.StSchlNr.ToString();
			cobSchlüsselart.SelectedItem = s == null ? null : s.Schlüsselart;
			tbBezeichnung.Text = s == null ? "" : s.Bezeichnung;
			// The rate is formatted with two decimals in the current culture, so 19 shows as 19.00
			// or 19,00.
			tbSteuersatz.Text = s == null ? "" : s.Steuersatz.ToString("n2");
			tbDatev.Text = s == null ? "" : s.Datev.ToString();
			ucErlöskonto.Konto = s == null ? null : s.Erlöskonto;
			ucMwStKonto.Konto = s == null ? null : s.MwStKonto;
			ucMwStNFKonto.Konto = s == null ? null : s.MwStNFKonto;
			ucKostenkonto.Konto = s == null ? null : s.Kostenkonto;
			ucVstKonto.Konto = s == null ? null : s.VstKonto;
			ucSkontoKonto.Konto = s == null ? null : s.SkontoKonto;
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			try
			{
				// Creating the key may throw ApplicationException; its message is shown, and the
				// field keeps the key it held before.
				steuerschlüssel = new Steuerschlüssel(user);
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			steuerschlüssel.SchlüsselCheck();
			MaskenLaden();
			Editiermodus(true);
			tbNummer.Focus();
		}

		protected override void Bearbeiten()
		{
			if (steuerschlüssel == null)
				return;
			// No edit lock is requested here; the key is only marked modified before the tab
			// unlocks.
			steuerschlüssel.SetModified();
			Editiermodus(true);
		}

		/// <summary>
		/// Takes the mask's values into the key and saves it; a number outside its kind's range
		/// (1-499 sales tax, 500-999 input tax) or one in use is refused with its message.
		/// </summary>
		protected override bool Speichern()
		{
			// With no key there is nothing to save, and true lets the caller go on.
			if (steuerschlüssel == null)
				return true;
			if (!ValidateAllControls(tcSteuerschlüssel))
				return false;
			steuerschlüssel.StSchlNr = tbNummer.Value;
			steuerschlüssel.Schlüsselart = cobSchlüsselart.SelectedItem as SchlüsselArt;
			steuerschlüssel.Bezeichnung = tbBezeichnung.Text;
			steuerschlüssel.Steuersatz = tbSteuersatz.Value;
			steuerschlüssel.Datev = tbDatev.Value;
			steuerschlüssel.Erlöskonto = ucErlöskonto.Konto;
			steuerschlüssel.MwStKonto = ucMwStKonto.Konto;
			steuerschlüssel.MwStNFKonto = ucMwStNFKonto.Konto;
			steuerschlüssel.Kostenkonto = ucKostenkonto.Konto;
			steuerschlüssel.VstKonto = ucVstKonto.Konto;
			steuerschlüssel.SkontoKonto = ucSkontoKonto.Konto;
			try
			{
				steuerschlüssel.Save();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			// Clearing IsNew after a successful Save makes a later Verwerfen treat the key as
			// stored and reload it by ID instead of dropping it.
			steuerschlüssel.IsNew = false;
			steuerschlüssel.Modified = false;
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (steuerschlüssel != null)
			{
				bool neu = steuerschlüssel.IsNew;
				steuerschlüssel.Reject();
				// A new key is dropped; an existing one is reloaded by ID so the mask shows its
				// stored values.
				steuerschlüssel = neu ? null : new Steuerschlüssel(user, steuerschlüssel.ID);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Löschen()
		{
			if (steuerschlüssel == null)
				return;
			try
			{
				// On success the mask empties and the list is searched again; if Delete throws,
				// the key stays shown and its message appears. Edit mode is left either way.
				steuerschlüssel.Delete();
				steuerschlüssel = null;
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
			SetEditable(tcSteuerschlüssel, an);
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new TabellenSuchPanel("steuerschluessel", "SteuerschluesselID",
				"Nummer", "Nummer", "aBezeichnung", "Bezeichnung", "fpSteuersatz", "Steuersatz");
			tcSteuerschlüssel = new FenvitoTabControl();
			tabSteuerschlüssel = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Steuerschlüssel"));
			tbNummer = new IntegerTextBox();
			cobSchlüsselart = new FenvitoComboBox();
			tbBezeichnung = new FenvitoTextBox();
			tbSteuersatz = new DecimalTextBox();
			tbDatev = new IntegerTextBox();
			ucErlöskonto = new SachKontoPicker();
			ucMwStKonto = new SachKontoPicker();
			ucMwStNFKonto = new SachKontoPicker();
			ucKostenkonto = new SachKontoPicker();
			ucVstKonto = new SachKontoPicker();
			ucSkontoKonto = new SachKontoPicker();
			SuspendLayout();
			cobSchlüsselart.DropDownStyle = ComboBoxStyle.DropDownList;
			cobSchlüsselart.Items.AddRange(SchlüsselArt.GetValues());
			ucSuchPanel.SetBounds(0, 56, 400, 420);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcSteuerschlüssel.SetBounds(400, 56, 392, 420);
			tcSteuerschlüssel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcSteuerschlüssel.Controls.Add(tabSteuerschlüssel);
			string[] beschriftungen = { "Nummer", "Schlüsselart", "Bezeichnung", "Steuersatz", "DATEV", "Erlöskonto",
				"MwSt.-Konto", "MwSt.-Konto nicht fällig", "Kostenkonto", "Vorsteuerkonto", "Skontokonto" };
			Control[] felder = { tbNummer, cobSchlüsselart, tbBezeichnung, tbSteuersatz, tbDatev, ucErlöskonto,
				ucMwStKonto, ucMwStNFKonto, ucKostenkonto, ucVstKonto, ucSkontoKonto };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 140, 21);
				felder[i].SetBounds(150, 16 + i * 32, 220, 21);
				tabSteuerschlüssel.Controls.Add(label);
				tabSteuerschlüssel.Controls.Add(felder[i]);
			}
			ClientSize = new System.Drawing.Size(792, 512);
			Controls.Add(tcSteuerschlüssel);
			Controls.Add(ucSuchPanel);
			Name = "SteuerschlüsselDialog";
			Text = Fenvito.Globalization.Sprachtools.Translate("Steuerschlüssel");
			ResumeLayout(false);
		}
	}
}
