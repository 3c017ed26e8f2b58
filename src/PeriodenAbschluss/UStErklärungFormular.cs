/*
 * Shows annual VAT returns: selecting a stored one in the search panel loads and computes its year
 * through UStErklärung, and New clears the mask so the year combo, filled with the booking
 * periods' years, decides which year is computed. The flag neu separates the two modes; while it
 * is set, list selections are ignored and the combo drives loading. Save stores the computed
 * return and runs the search again, and IsLoading keeps MaskenLaden's own combo change from
 * loading again.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using FiBuModul;
using WindowsControlLibrary;

namespace PeriodenAbschluss
{
	/// <summary>
	/// The annual VAT return: the first-commit UStVASuchPanel lists the stored yearly returns; the
	/// mask shows the return of a year as UStErklärung loads and computes it (its form lines with
	/// their values). New takes the year chosen in the mask; saving stores the year's return.
	/// </summary>
	public class UStErklärungFormular : FenvitoBaseForm
	{
		private UStVASuchPanel ucSuchPanel;
		private FenvitoTabControl tcUStErklärung;
		private TabPage tabUStErklärung;
		private FenvitoComboBox cobJahr;
		private FenvitoListView lvZeilen;

		private UStErklärung erklärung;
		/// <summary>The stored return shown (null while a new one is worked out).</summary>
		private UStVoranmeldung gespeichert;
		private bool neu;

		public UStErklärungFormular(User user) : base(user, LizenzTyp.RW)
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcUStErklärung, false);
			toolBar.Buttons.Clear();
			// The toolbar is rebuilt with only these buttons; returns are computed, not edited.
			toolBar.Buttons.AddRange(new ToolBarButton[] { buNeu, buSpeichern, buVerwerfen, buLöschen, buTrenner, buHilfe, buBeenden });
			// The years arrive as strings in ascending order and are parsed again when one is
			// chosen.
			foreach (string jahr in user.Datenbankverbindung.getSingleColumn("SELECT DISTINCT(Jahr) FROM buchungsperiode ORDER BY 1"))
				cobJahr.Items.Add(jahr);
			cobJahr.SelectedIndexChanged += new EventHandler(cobJahr_SelectedIndexChanged);
			ucSuchPanel.UStVoranmeldung = UStVoranmeldungArt.Jährliche;
			ucSuchPanel.IsNew = false;
			ucSuchPanel.UStVAListView.SelectedIndexChanged += new EventHandler(UStVAListView_SelectedIndexChanged);
			ucSuchPanel.tbSuchText.Text = "*";
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
		}

		/// <summary>The return of the chosen year: its form lines loaded and computed (UStErklärung).</summary>
		private void Laden(int jahr)
		{
			try
			{
				erklärung = new UStErklärung(user, jahr);
			}
			catch (ApplicationException ex)
			{
				// On failure nothing is shown and saving stays disabled.
				erklärung = null;
				FenvitoEvents.Notification(ex);
			}
			MaskenLaden();
			UpdateButtons();
		}

		private void UStVAListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.UStVAListView;
			// Ignored while a new return is worked out and for rows whose Tag holds no ID.
			if (neu || lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int))
				return;
			gespeichert = new UStVoranmeldung(user, (int)lv.SelectedItems[0].Tag);
			Laden(gespeichert.Jahr);
		}

		private void cobJahr_SelectedIndexChanged(object sender, EventArgs e)
		{
			// MaskenLaden sets the combo's selection and so raises this event; IsLoading stops
			// that from computing the year again.
			if (neu && !IsLoading && cobJahr.SelectedItem != null)
				Laden(int.Parse((string)cobJahr.SelectedItem));
		}

		protected override void MaskenLaden()
		{
			IsLoading = true;
			cobJahr.SelectedItem = erklärung == null ? null : erklärung.Jahr.ToString();
			lvZeilen.Items.Clear();
			if (erklärung != null)
			{
				foreach (ElsterPosition zeile in erklärung.UStEListPos)
					lvZeilen.Items.Add(new ListViewItem(new string[] { zeile.Zeile.ToString(), zeile.Spalte.ToString(), zeile.KZ, zeile.Bezeichnung, zeile.Umsatz }));
			}
			IsLoading = false;
		}

		protected override void UpdateButtons()
		{
			buNeu.Enabled = !neu;
			// Save needs a computed return in new mode; Delete needs a stored one outside it.
			buSpeichern.Enabled = neu && erklärung != null;
			buVerwerfen.Enabled = neu;
			buLöschen.Enabled = !neu && gespeichert != null;
		}

		protected override void Neu()
		{
			neu = true;
			gespeichert = null;
			erklärung = null;
			MaskenLaden();
			Editiermodus(true);
			cobJahr.Focus();
		}

		protected override bool Speichern()
		{
			// With nothing new to store, true lets the calling action go on.
			if (!neu || erklärung == null)
				return true;
			try
			{
				erklärung.Save();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			// gespeichert stays null after saving, so Delete stays off until a row is picked in
			// the list.
			neu = false;
			ucSuchPanel.SucheBeginnen();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			neu = false;
			erklärung = null;
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Löschen()
		{
			// Only a stored return outside new mode is deleted.
			if (neu || gespeichert == null)
				return;
			try
			{
				gespeichert.Delete();
				gespeichert = null;
				erklärung = null;
				MaskenLaden();
				ucSuchPanel.SucheBeginnen();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			// Runs on success and failure alike, so the buttons follow the state left.
			UpdateButtons();
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			// The year can only be chosen in edit mode, that is while a new return is made.
			cobJahr.Protected = !an;
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new UStVASuchPanel();
			tcUStErklärung = new FenvitoTabControl();
			tabUStErklärung = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Umsatzsteuererklärung"));
			cobJahr = new FenvitoComboBox();
			lvZeilen = new FenvitoListView();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 48, 432, 544);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcUStErklärung.SetBounds(432, 48, 500, 544);
			tcUStErklärung.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcUStErklärung.Controls.Add(tabUStErklärung);
			FenvitoLabel laJahr = new FenvitoLabel();
			laJahr.Text = Fenvito.Globalization.Sprachtools.Translate("Jahr");
			laJahr.SetBounds(8, 16, 110, 21);
			cobJahr.DropDownStyle = ComboBoxStyle.DropDownList;
			cobJahr.SetBounds(120, 16, 100, 21);
			lvZeilen.View = View.Details;
			lvZeilen.FullRowSelect = true;
			string[] spalten = { "Zeile", "Feld", "Kz.", "Bezeichnung", "Wert" };
			int[] breiten = { 50, 40, 40, 240, 90 };
			for (int i = 0; i < spalten.Length; i++)
				lvZeilen.Columns.Add(Fenvito.Globalization.Sprachtools.Translate(spalten[i]), breiten[i], i == 4 ? HorizontalAlignment.Right : HorizontalAlignment.Left);
			lvZeilen.SetBounds(8, 48, 476, 460);
			lvZeilen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// The page's size in the tab control, from which the anchors take their distances (not its first 200 x 100).
			tabUStErklärung.Size = new System.Drawing.Size(493, 519);
			tabUStErklärung.Controls.Add(laJahr);
			tabUStErklärung.Controls.Add(cobJahr);
			tabUStErklärung.Controls.Add(lvZeilen);
			ClientSize = new System.Drawing.Size(932, 592);
			Controls.Add(tcUStErklärung);
			Controls.Add(ucSuchPanel);
			Name = "UStErklärungFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("USt-Erklärung");
			ResumeLayout(false);
		}
	}
}
