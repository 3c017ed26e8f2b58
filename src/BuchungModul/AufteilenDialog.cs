/*
 * Lines are collected in aufteilen.Konten, the list the dialog shows and sums. Each click on
 * Hinzufügen builds a Hilfskonto from the entry fields, checks its amount and tax key through
 * AufteilenBuchen, and only then adds it. Each change refills the list and the totals line.
 * Closing with OK hands the collected lines to Verbuchen, and a refusal there keeps the dialog
 * open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using FiBuModul;
using WindowsControlLibrary;

namespace BuchungModul
{
	/// <summary>
	/// The split posting's lines (F8 in the posting dialog): each line is an account on the Soll or
	/// Haben side with its tax key, amount (net or gross), cost centre and unit and text, kept as a
	/// Hilfskonto of the AufteilenBuchen. A line that fits on neither side is refused
	/// (AufteilenBuchen.AufteilBetragPrüfen); at most three tax keys
	/// (AufteilenBuchen.SteuerschlüsselTest). OK posts the split
	/// (AufteilenBuchen.Verbuchen: each side must come to the booking's amount).
	/// </summary>
	public class AufteilenDialog : FenvitoBaseDialog
	{
		private readonly AufteilenBuchen aufteilen;
		private readonly User user;
		private FenvitoComboBox cobSeite;
		private FiBuModul.KontoPicker ucKonto;
		private SteuerschlüsselPicker ucStSchl;
		private FenvitoComboBox cobBruttoNetto;
		private DecimalTextBox tbBetrag;
		private KostenstellePicker ucKostenstelle;
		private KostenstellePicker ucKostenträger;
		private FenvitoTextBox tbText;
		private Button buHinzufügen;
		private Button buEntfernen;
		private FenvitoListView lvKonten;
		private FenvitoLabel laSummen;
		private Button buOK;
		private Button buAbbrechen;

		public AufteilenDialog(User user, AufteilenBuchen aufteilen)
		{
			this.user = user;
			this.aufteilen = aufteilen;
			InitializeComponent();
			ucKonto.user = user;
			ucKonto.SetKontoArt();
			ucStSchl.User = user;
			ucStSchl.NullZulässig = true;
			ucKostenstelle.User = user;
			ucKostenstelle.Typ = KstKtrTyp.Kostenstelle;
			ucKostenträger.User = user;
			ucKostenträger.Typ = KstKtrTyp.Kostenträger;
			cobSeite.Items.AddRange(new object[] { KontoSeite.Soll, KontoSeite.Haben });
			// Soll and Brutto, the first entries, are preselected, so a new dialog starts on the
			// Soll side with gross amounts.
			cobSeite.SelectedIndex = 0;
			cobBruttoNetto.Items.AddRange(new object[] { BruttoNetto.Brutto, BruttoNetto.Netto });
			cobBruttoNetto.SelectedIndex = 0;
			// Every line's text starts as the booking's own text until the user changes it.
			tbText.Text = aufteilen.aktBuchung.BuchungText;
			ListeFüllen();
		}

		/// <summary>The line entered is added to its side (false: refused).</summary>
		private bool Hinzufügen()
		{
			// A line without an account or with a zero amount is refused without any notification.
			if (ucKonto.Konto == null || tbBetrag.Value == 0)
				return false;
			// With NullZulässig set the key may be left empty, which gives ID 0; that 0 is passed
			// to the constructor below and to SteuerschlüsselTest.
			int stSchlID = ucStSchl.Steuerschlüssel == null ? 0 : ucStSchl.Steuerschlüssel.ID;
			Hilfskonto hk = new Hilfskonto();
			hk.Konto = ucKonto.Konto;
			hk.KontoSeite = (KontoSeite)cobSeite.SelectedItem;
			hk.Steuerschlüssel = new Steuerschlüssel(user, stSchlID);
			hk.BruttoNetto = (BruttoNetto)cobBruttoNetto.SelectedItem;
			hk.Betrag = tbBetrag.Value;
			hk.Kostenstelle = ucKostenstelle.Kostenstelle;
			hk.Kostenträger = ucKostenträger.Kostenstelle;
			hk.BuchungText = tbText.Text;
			try
			{
				// The check takes hk.BruttoBetrag whatever Brutto/Netto choice was made.
				if (!aufteilen.AufteilBetragPrüfen(hk.BruttoBetrag, aufteilen.aktBuchung.Betrag))
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Betrag übersteigt den aufzuteilenden Betrag!"));
				// The key SteuerschlüsselTest returns replaces the one set above; an
				// ApplicationException from either check leaves the line out of Konten.
				hk.Steuerschlüssel = aufteilen.SteuerschlüsselTest(stSchlID);
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			aufteilen.Konten.Add(hk);
			ListeFüllen();
			// Clearing the account makes a second click refuse at the null check instead of adding
			// the same line again.
			ucKonto.Konto = null;
			return true;
		}

		/// <summary>The chosen line is taken off; its tax key's slot is freed once no line uses it.</summary>
		private void Entfernen()
		{
			if (lvKonten.SelectedItems.Count != 1)
				return;
			aufteilen.Löschen((Hilfskonto)lvKonten.SelectedItems[0].Tag, aufteilen.Konten);
			ListeFüllen();
		}

		/// <summary>The gross amounts of the lines on the side.</summary>
		private decimal Summe(KontoSeite seite)
		{
			// Example: Soll lines of 100 and 50 gross and a Haben line of 150 give 150 for each
			// side.
			decimal summe = 0m;
			foreach (Hilfskonto hk in aufteilen.Konten)
				if (hk.KontoSeite == seite)
					summe += hk.BruttoBetrag;
			return summe;
		}

		private void ListeFüllen()
		{
			lvKonten.BeginUpdate();
			lvKonten.Items.Clear();
			foreach (Hilfskonto hk in aufteilen.Konten)
			{
				// The account column joins the account kind and number with no separator.
				ListViewItem item = new ListViewItem(new string[] { hk.KontoSeite.ToString(), hk.Konto.KontoArt.ToString() + hk.Konto.KontoNr,
					hk.Steuerschlüssel == null ? "" : hk.Steuerschlüssel.StSchlNr.ToString(), hk.NettoBetrag.ToString("n2"), hk.BruttoBetrag.ToString("n2"),
					hk.Kostenstelle == null ? "" : hk.Kostenstelle.Nummer.ToString(), hk.BuchungText });
				item.Tag = hk;
				lvKonten.Items.Add(item);
			}
			lvKonten.EndUpdate();
			// The totals are recomputed on every refill, so they follow each add and remove.
			laSummen.Text = Fenvito.Globalization.Sprachtools.Translate("Betrag {0:n2}   Soll {1:n2}   Haben {2:n2}", aufteilen.aktBuchung.Betrag, Summe(KontoSeite.Soll), Summe(KontoSeite.Haben));
		}

		/// <summary>OK posts the split; a side that does not come to the amount keeps the dialog open.</summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// Any result other than OK closes without posting.
			if (DialogResult != DialogResult.OK)
				return;
			try
			{
				aufteilen.Verbuchen();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				// Cancelling the close keeps the lines, so the user can correct a side and press
				// OK again.
				e.Cancel = true;
			}
		}

		private void InitializeComponent()
		{
			cobSeite = new FenvitoComboBox();
			ucKonto = new FiBuModul.KontoPicker();
			ucStSchl = new SteuerschlüsselPicker();
			cobBruttoNetto = new FenvitoComboBox();
			tbBetrag = new DecimalTextBox();
			ucKostenstelle = new KostenstellePicker();
			ucKostenträger = new KostenstellePicker();
			tbText = new FenvitoTextBox();
			buHinzufügen = new Button();
			buEntfernen = new Button();
			lvKonten = new FenvitoListView();
			laSummen = new FenvitoLabel();
			buOK = new Button();
			buAbbrechen = new Button();
			SuspendLayout();
			cobSeite.DropDownStyle = ComboBoxStyle.DropDownList;
			cobBruttoNetto.DropDownStyle = ComboBoxStyle.DropDownList;
			tbBetrag.Format = "n2";
			tbBetrag.TextAlign = HorizontalAlignment.Right;
			string[] beschriftungen = { "Seite", "Konto", "Steuerschlüssel", "Brutto/Netto", "Betrag", "Kostenstelle", "Kostenträger", "Buchungstext" };
			Control[] felder = { cobSeite, ucKonto, ucStSchl, cobBruttoNetto, tbBetrag, ucKostenstelle, ucKostenträger, tbText };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 12 + i * 28, 100, 21);
				felder[i].SetBounds(110, 12 + i * 28, felder[i] is BasePicker ? 400 : 200, felder[i] is BasePicker ? 24 : 21);
				Controls.Add(label);
				Controls.Add(felder[i]);
			}
			buHinzufügen.SetBounds(520, 12, 100, 24);
			buHinzufügen.Text = Fenvito.Globalization.Sprachtools.Translate("Hinzufügen");
			buHinzufügen.Click += delegate { Hinzufügen(); };
			buEntfernen.SetBounds(520, 40, 100, 24);
			buEntfernen.Text = Fenvito.Globalization.Sprachtools.Translate("Entfernen");
			buEntfernen.Click += delegate { Entfernen(); };
			lvKonten.SetBounds(8, 240, 612, 180);
			lvKonten.View = View.Details;
			lvKonten.FullRowSelect = true;
			lvKonten.MultiSelect = false;
			foreach (string spalte in new[] { "Seite", "Konto", "SL", "Netto", "Brutto", "Kst.", "Buchungstext" })
				lvKonten.Columns.Add(Fenvito.Globalization.Sprachtools.Translate(spalte), 84);
			laSummen.SetBounds(8, 428, 400, 21);
			buOK.SetBounds(420, 428, 96, 24);
			buOK.Text = "OK";
			buOK.DialogResult = DialogResult.OK;
			buAbbrechen.SetBounds(524, 428, 96, 24);
			buAbbrechen.Text = Fenvito.Globalization.Sprachtools.Translate("Abbrechen");
			buAbbrechen.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { buHinzufügen, buEntfernen, lvKonten, laSummen, buOK, buAbbrechen });
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
			ClientSize = new System.Drawing.Size(628, 460);
			Name = "AufteilenDialog";
			Text = Fenvito.Globalization.Sprachtools.Translate("Buchung aufteilen");
			ResumeLayout(false);
		}
	}
}
