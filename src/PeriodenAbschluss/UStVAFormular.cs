using System;
using System.Data;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using FiBuModul;
using FormularModul;
using PeriodenAbschluss.Umsatzsteuer;
using WindowsControlLibrary;
using Fenvito.Mailing;

namespace PeriodenAbschluss
{
	/// <summary>
	/// The VAT advance returns: the first-commit UStVASuchPanel lists the stored returns; New
	/// switches it to the open months or quarters of the filing rhythm (FiBuParameter), and the
	/// chosen one is worked out by UStVa (its form fields and payable amount shown in the mask)
	/// and stored with the flags of the mask. Printing hands UStVa's data set to the report 10/1/11.
	/// </summary>
	public class UStVAFormular : FenvitoBaseForm
	{
		private UStVASuchPanel ucSuchPanel;
		private FenvitoTabControl tcUStVA;
		private TabPage tabUStVA;
		private FenvitoTextBox tbZeitraum;
		private FenvitoDatePicker dpDatum;
		private FenvitoCheckBox cbBerichtigt;
		private FenvitoCheckBox cbBelegeEingereicht;
		private FenvitoCheckBox cbVerrechnung;
		private FenvitoCheckBox cbWiderruf;
		private DecimalTextBox tbAnrechnung;
		private DecimalTextBox tbZahllast;
		private FenvitoListView lvWerte;
		private MailMessage emh = new MailMessage();

		private readonly UStVoranmeldungArt art;
		/// <summary>The return shown: worked out for a new one, or the stored one as a report.</summary>
		private UStVa ustva;
		/// <summary>The stored return shown (null while a new one is worked out).</summary>
		private UStVoranmeldung gespeichert;
		/// <summary>The booking period of a new return (with quarterly returns: one of its quarter).</summary>
		private BuchungPeriode periode;
		private bool neu;

		public UStVAFormular(User user) : base(user, LizenzTyp.RW)
		{
			InitializeComponent();
			art = FiBuParameter.GetFibuParameter(user).UStVoranmeldung;
			InitFenvitoBaseClass(ucSuchPanel, tcUStVA, false);
			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(new ToolBarButton[] { buNeu, buSpeichern, buVerwerfen, buLöschen, buTrenner, buDrucken, buHilfe, buBeenden });
			ucSuchPanel.UStVoranmeldung = art;
			ucSuchPanel.UStVAListView.SelectedIndexChanged += new EventHandler(UStVAListView_SelectedIndexChanged);
			ucSuchPanel.PeriodeListView.SelectedIndexChanged += new EventHandler(Zeitraum_SelectedIndexChanged);
			ucSuchPanel.QuartalListView.SelectedIndexChanged += new EventHandler(Zeitraum_SelectedIndexChanged);
			tbAnrechnung.Validated += delegate { Übernehmen(); };
			ucSuchPanel.tbSuchText.Text = "*";
			Liste(false);
			Editiermodus(false);
		}

		/// <summary>
		/// Works the return of the chosen booking period out (UStVa): with monthly returns that
		/// period's month, with quarterly ones its quarter of the year.
		/// </summary>
		public static UStVa Berechnen(BuchungPeriode periode, UStVoranmeldungArt art, FenvitoDate datum,
			bool berichtigt, bool belegeEingereicht, bool verrechnung, bool widerruf)
		{
			if (art == UStVoranmeldungArt.Vierteljährliche)
				return new UStVa(datum, periode.Jahr, periode.Quartal, berichtigt, belegeEingereicht, verrechnung, widerruf);
			return new UStVa(datum, periode, berichtigt, belegeEingereicht, verrechnung, widerruf);
		}

		/// <summary>
		/// Stores a worked-out return: its row in ustva (payable amount, date, month or quarter,
		/// year, kind, the flags and the amount of line 39), then its positions (UStVa.Save). A return
		/// already stored for that month or quarter is replaced, as the annual return's is
		/// (UStErklärung.Save). Returns the new return's ID.
		/// </summary>
		public static int Speichern(User user, UStVa ustva, BuchungPeriode periode, UStVoranmeldungArt art, FenvitoDate datum)
		{
			DB_Connection db = user.Datenbankverbindung;
			try
			{
				db.BeginTransaction();
				string alt = db.gettext("SELECT UStVAID FROM ustva WHERE Jahr=@jahr AND Periode=@periode AND eTyp=@typ", new Parameter("jahr", periode.Jahr),
					new Parameter("periode", art == UStVoranmeldungArt.Vierteljährliche ? periode.Quartal : periode.Monat), new Parameter("typ", art));
				if (alt != null)
					new UStVoranmeldung(user, int.Parse(alt)).Delete();
				int id = db.InsertValues_ID("ustva",
					new Parameter("fpUStZahllast", ustva.TotalAmount),
					new Parameter("dateDatum", datum),
					new Parameter("Periode", art == UStVoranmeldungArt.Vierteljährliche ? periode.Quartal : periode.Monat),
					new Parameter("Jahr", periode.Jahr),
					new Parameter("eTyp", art),
					new Parameter("bBerichtigt", ustva.Correction),
					new Parameter("bBelegeEingereicht", ustva.DocumentsAttached),
					new Parameter("bVerrechngErstattgsbetrag", ustva.Charging),
					new Parameter("fpAnrechnung", ustva.Charges),
					new Parameter("bWiderrufEinzugerm", ustva.Revocation));
				ustva.Save(id);
				db.Commit();
				return id;
			}
			catch
			{
				db.Rollback();
				throw;
			}
		}

		/// <summary>The stored return as the report gets it: its stored amounts and flags (UStVa).</summary>
		public static UStVa Laden(UStVoranmeldung gespeichert)
		{
			return new UStVa(gespeichert.Datum, gespeichert);
		}

		/// <summary>
		/// The panel lists the stored returns, or (new) the open months or quarters: it shows only
		/// the tab of its list, so the others are put back first. Mono's tab control hides a page put
		/// back, and shows none of them as the pages before it are removed: they are shown.
		/// </summary>
		private void Liste(bool neu)
		{
			this.neu = neu;
			ucSuchPanel.IsNew = neu;
			foreach (TabPage seite in new TabPage[] { ucSuchPanel.tabUStVa, ucSuchPanel.tabQuartal, ucSuchPanel.tabPeriode })
			{
				if (!ucSuchPanel.tabControl1.TabPages.Contains(seite))
				{
					ucSuchPanel.tabControl1.TabPages.Add(seite);
					seite.Show();
				}
			}
			ucSuchPanel.SucheBeginnen();
		}

		private void UStVAListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.UStVAListView;
			if (neu || lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int))
				return;
			try
			{
				gespeichert = new UStVoranmeldung(user, (int)lv.SelectedItems[0].Tag);
				ustva = Laden(gespeichert);
			}
			catch (ApplicationException ex)
			{
				gespeichert = null;
				ustva = null;
				FenvitoEvents.Notification(ex);
			}
			MaskenLaden();
			UpdateButtons();
		}

		private void Zeitraum_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = (ListView)sender;
			if (!neu || lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int))
				return;
			periode = new BuchungPeriode(user, (int)lv.SelectedItems[0].Tag);
			try
			{
				ustva = Berechnen(periode, art, dpDatum.FenvitoValue, cbBerichtigt.Checked, cbBelegeEingereicht.Checked, cbVerrechnung.Checked, cbWiderruf.Checked);
				ustva.Charges = tbAnrechnung.Value;
			}
			catch (ApplicationException ex)
			{
				ustva = null;
				FenvitoEvents.Notification(ex);
			}
			MaskenLaden();
			UpdateButtons();
		}

		/// <summary>Takes the mask's flags and the amount of line 39 into the new return.</summary>
		private void Übernehmen()
		{
			if (!neu || ustva == null)
				return;
			ustva.Correction = cbBerichtigt.Checked;
			ustva.DocumentsAttached = cbBelegeEingereicht.Checked;
			ustva.Charging = cbVerrechnung.Checked;
			ustva.Revocation = cbWiderruf.Checked;
			if (ustva.Charges != tbAnrechnung.Value)
				ustva.Charges = tbAnrechnung.Value;
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			IsLoading = true;
			if (gespeichert != null && !neu)
			{
				tbZeitraum.Text = gespeichert.Periode + " / " + gespeichert.Jahr + " (" + gespeichert.Typ.Bezeichnung + ")";
				dpDatum.FenvitoValue = gespeichert.Datum;
				cbBerichtigt.Checked = gespeichert.Berichtigt;
				cbBelegeEingereicht.Checked = gespeichert.BelegeEingereicht;
				cbVerrechnung.Checked = gespeichert.Verrechnung;
				cbWiderruf.Checked = gespeichert.Widerruf;
				tbAnrechnung.Value = gespeichert.Anrechnung;
			}
			else if (periode != null)
				tbZeitraum.Text = (art == UStVoranmeldungArt.Vierteljährliche ? periode.Quartal : periode.Monat) + " / " + periode.Jahr + " (" + art.Bezeichnung + ")";
			else
				tbZeitraum.Text = "";
			tbZahllast.Value = ustva == null ? 0 : ustva.TotalAmount;
			// the form's fields as the report gets them (v<line>x, v<line>y1/y2, carry), with a value
			lvWerte.Items.Clear();
			if (ustva != null)
			{
				DataRow zeile = ustva.GetDataSet().Tables[0].Rows[0];
				foreach (DataColumn spalte in zeile.Table.Columns)
				{
					if ((spalte.ColumnName.StartsWith("v") || spalte.ColumnName.StartsWith("carry")) && zeile[spalte] is string && (string)zeile[spalte] != "")
						lvWerte.Items.Add(new ListViewItem(new string[] { spalte.ColumnName, (string)zeile[spalte] }));
				}
			}
			IsLoading = false;
		}

		protected override void UpdateButtons()
		{
			buNeu.Enabled = !neu;
			buSpeichern.Enabled = neu && ustva != null;
			buVerwerfen.Enabled = neu;
			buLöschen.Enabled = !neu && gespeichert != null;
			buDrucken.Enabled = ustva != null;
		}

		protected override void Neu()
		{
			gespeichert = null;
			ustva = null;
			periode = null;
			IsLoading = true;
			dpDatum.Value = dbConn.GetDate();
			foreach (FenvitoCheckBox cb in new FenvitoCheckBox[] { cbBerichtigt, cbBelegeEingereicht, cbVerrechnung, cbWiderruf })
				cb.Checked = false;
			tbAnrechnung.Value = 0;
			IsLoading = false;
			Liste(true);
			MaskenLaden();
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			if (!neu || ustva == null)
				return true;
			if (!ValidateAllControls(tcUStVA))
				return false;
			try
			{
				Übernehmen();
				Speichern(user, ustva, periode, art, dpDatum.FenvitoValue);
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			Verwerfen();
			return true;
		}

		protected override void Verwerfen()
		{
			ustva = null;
			periode = null;
			gespeichert = null;
			Liste(false);
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Löschen()
		{
			if (neu || gespeichert == null)
				return;
			try
			{
				gespeichert.Delete();
				gespeichert = null;
				ustva = null;
				Liste(false);
				MaskenLaden();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			UpdateButtons();
		}

		protected override void Drucken()
		{
			if (ustva == null)
				return;
			try
			{
				Übernehmen();
				emh.Betreff = Text;
				emh.Anhang = Text + " " + tbZeitraum.Text;
				PreviewForm pf = new PreviewForm(user, 10, 1, 11, 0, ustva.GetParameters(), ustva.GetDataSet(), emh, null);
				pf.Caption = Text;
				MdiHelper.AddChild(pf, this);
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			SetEditable(tabUStVA, an);
			tbZeitraum.Protected = true;
			tbZahllast.Protected = true;
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new UStVASuchPanel();
			tcUStVA = new FenvitoTabControl();
			tabUStVA = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Voranmeldung"));
			tbZeitraum = new FenvitoTextBox();
			dpDatum = new FenvitoDatePicker();
			cbBerichtigt = new FenvitoCheckBox();
			cbBelegeEingereicht = new FenvitoCheckBox();
			cbVerrechnung = new FenvitoCheckBox();
			cbWiderruf = new FenvitoCheckBox();
			tbAnrechnung = new DecimalTextBox();
			tbZahllast = new DecimalTextBox();
			lvWerte = new FenvitoListView();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 48, 432, 544);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcUStVA.SetBounds(432, 48, 400, 544);
			tcUStVA.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcUStVA.Controls.Add(tabUStVA);
			string[] beschriftungen = { "Zeitraum", "Datum", "Anrechnung (Kz. 39)", "Zahllast" };
			Control[] felder = { tbZeitraum, dpDatum, tbAnrechnung, tbZahllast };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 130, 21);
				felder[i].SetBounds(140, 16 + i * 32, 200, 21);
				tabUStVA.Controls.Add(label);
				tabUStVA.Controls.Add(felder[i]);
			}
			string[] schalter = { "Berichtigte Anmeldung", "Belege werden gesondert eingereicht",
				"Verrechnung des Erstattungsbetrags erwünscht", "Einzugsermächtigung widerrufen" };
			FenvitoCheckBox[] boxen = { cbBerichtigt, cbBelegeEingereicht, cbVerrechnung, cbWiderruf };
			for (int i = 0; i < boxen.Length; i++)
			{
				boxen[i].Text = Fenvito.Globalization.Sprachtools.Translate(schalter[i]);
				boxen[i].SetBounds(8, 144 + i * 26, 360, 22);
				tabUStVA.Controls.Add(boxen[i]);
			}
			lvWerte.View = View.Details;
			lvWerte.FullRowSelect = true;
			lvWerte.Columns.Add(Fenvito.Globalization.Sprachtools.Translate("Feld"), 120);
			lvWerte.Columns.Add(Fenvito.Globalization.Sprachtools.Translate("Wert"), 120, HorizontalAlignment.Right);
			lvWerte.SetBounds(8, 256, 376, 250);
			lvWerte.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// The page's size in the tab control, from which the anchors take their distances (not its first 200 x 100).
			tabUStVA.Size = new System.Drawing.Size(393, 519);
			tabUStVA.Controls.Add(lvWerte);
			ClientSize = new System.Drawing.Size(832, 592);
			Controls.Add(tcUStVA);
			Controls.Add(ucSuchPanel);
			Name = "UStVAFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("USt-Voranmeldung");
			ResumeLayout(false);
		}
	}
}
