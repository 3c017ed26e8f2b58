using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using CallaTia;
using Fenvito.Globalization;
using WindowsControlLibrary;
using PersonalModul.Arbeitszeiterfassung;
using ProjektModul.Ressourcen;

namespace PersonalModul
{
	/// <summary>
	/// The working-time window's main part (not in the checkout, written here): its constructor,
	/// its fields and controls (the search of own and temporary staff on the left; tabs for
	/// attendance, holidays, absences, the time account, carried-over values and project hours), the
	/// loading of the chosen person, the lists of its tabs with their entries opening the dialogs,
	/// and the print entry. The other parts hold the time account and the printouts.
	/// </summary>
	public partial class ArbeitszeitFormular : FenvitoBaseForm
	{
		private const int Zeilenhöhe = 26;

		private System.ComponentModel.IContainer components;
		private Personal personal;
		private Leiharbeiter leiharbeiter;
		private StatusDialog statdialog;
		private bool zeitkontogeladen;
		private readonly string[] monatsNamen = { "Januar", "Februar", "März", "April", "Mai", "Juni", "Juli", "August", "September", "Oktober", "November", "Dezember" };
		private ArbeitszeitSuchPanel ucSuchPanel;
		private FenvitoTabControl tcFormular;
		private TabPage tpAnwesenheiten;
		private TabPage tpUrlaub;
		private TabPage tpFehlzeiten;
		private TabPage tpZeitkonto;
		private TabPage tpVortrag;
		private TabPage tpProjektstunden;
		private FenvitoTextBox tbStatus;
		private FenvitoTextBox tbBis;
		private FenvitoRadioButton raAktDatum;
		private FenvitoRadioButton raAuswahlDatum;
		private FenvitoDatePicker ucDateAnzeige;
		private FenvitoRadioButton raLfdMonat;
		private FenvitoRadioButton raFolgemonat;
		private FenvitoRadioButton raAuswahlMonat;
		private FenvitoComboBox cobMonat;
		private FenvitoRadioButton raLfdJahr;
		private FenvitoRadioButton raFolgejahr;
		private FenvitoRadioButton raAuswahlJahr;
		private FenvitoComboBox cobJahr;
		private EditableListView lvAnwesenheiten;
		private EditableListView lvUrlaub;
		private EditableListView lvUrlaubsarten;
		private DecimalTextBox tbUrlaubstage;
		private DecimalTextBox tbZusatzurlaub;
		private DecimalTextBox tbRestVJ;
		private FenvitoTextBox tbVerfallen;
		private FenvitoTextBox tbGesamt;
		private FenvitoTextBox tbGenommen;
		private FenvitoTextBox tbGenVJ;
		private FenvitoTextBox tbResttage;
		private FenvitoTextBox tbUrlaubFolgejahr;
		private FenvitoTextBox tbBeanspruchtFolgejahr;
		private FenvitoTextBox tbRestFolgejahr;
		private FenvitoCheckBox cbGebucht;
		private FenvitoTextBox tbKrankAkt;
		private FenvitoTextBox tbKrankFolgejahr;
		private FenvitoTextBox tbKrankVJ;
		private FenvitoTextBox tbKrankGes;
		private FenvitoCheckBox cbGebuchtKrank;
		private EditableListView lvKrankmeldung;
		private FenvitoCheckBox cbGebuchtFehlzeit;
		private EditableListView lvFehlzeiten;
		private FenvitoTextBox tbSoll;
		private FenvitoTextBox tbSollFM;
		private FenvitoTextBox tbSollJahr;
		private FenvitoTextBox tbIst;
		private FenvitoTextBox tbIstFM;
		private FenvitoTextBox tbIstJahr;
		private FenvitoTextBox tbFehl;
		private FenvitoTextBox tbFehlFM;
		private FenvitoTextBox tbFehlJahr;
		private FenvitoTextBox tbDiff;
		private FenvitoTextBox tbDiffFM;
		private FenvitoTextBox tbDiffJahr;
		private FenvitoTextBox tbÜberstdVortrag;
		private FenvitoTextBox tbÜberstdGenommen;
		private FenvitoTextBox tbÜberstdDiff;
		private FenvitoTextBox tbStundenSaldoVortrag;
		private FenvitoTextBox tbStundeSaldoLfdMon;
		private FenvitoTextBox tbStundenSaldoFolgeMon;
		private FenvitoTextBox tbSSaldoDif;
		private FenvitoComboBox cobÜbersichtJahr;
		private FenvitoComboBox cobÜbersichtMonat;
		private FenvitoTextBox tbÜbersichtSollstunden;
		private FenvitoTextBox tbÜbsersichtIststunden;
		private FenvitoTextBox tbÜbsersichtFehlstunden;
		private FenvitoTextBox tbÜbersichtDiffernzstunden;
		private FenvitoTextBox tbÜbersichtüberstunden;
		private FenvitoTextBox tbUrlaubsvotrag;
		private FenvitoTextBox tbStundenvortrag;
		private FenvitoTextBox tbKrankentageVortrag;
		private ProjektModul.Ressourcen.RessourcenListView ucMitarbeiterRessourcen;
		private ContextMenu cmdrucken;
		/// <summary>Opens the window under the personnel licence and the time-recording right (33).</summary>
		public ArbeitszeitFormular()
			: base(LizenzTyp.WaWi_Personal, "33")
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcFormular, false);
			this.ucSuchPanel.User = user;
			this.ucSuchPanel.lvPrimary.SelectedIndexChanged += new EventHandler(this.lvPrimary_SelectedIndexChanged);
			this.ucSuchPanel.SucheBeginnen();
		}

		/// <summary>
		/// Loads the chosen person: the list's Tag holds a PersID for own staff ("P") and a LeihArbID
		/// for temporary staff ("FP"), told apart by the kind column. The person shown before is left
		/// (his changed entitlement saved or discarded as the user answers, his edit lock left).
		/// </summary>
		private void lvPrimary_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ucSuchPanel.lvPrimary.SelectedItems.Count == 0 || !Speicherabfrage())
				return;
			BearbeitenVerlassen(true);
			personal = null;
			leiharbeiter = null;
			zeitkontogeladen = false;
			ListViewItem item = ucSuchPanel.lvPrimary.SelectedItems[0];
			bool fremd = false;
			foreach (ListViewItem.ListViewSubItem spalte in item.SubItems)
				if (spalte.Text == "FP".Translate())
					fremd = true;
			if (fremd)
				leiharbeiter = new Leiharbeiter((int)item.Tag);
			else
				personal = new Personal((int)item.Tag);
			MaskenLaden();
			UpdateButtons();
		}

		protected override void MaskenLaden()
		{
			if (personal != null || leiharbeiter != null)
				ZeitkontoLaden();
			ListenLaden();
		}

		/// <summary>
		/// Edit mode takes the employee's edit lock (loading him anew) and opens his holiday
		/// entitlement; a temporary worker has none.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (personal == null)
				return;
			try
			{
				personal.QueryEditmode();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Bearbeiten"));
				return;
			}
			personal.SetModified();
			MaskenLaden();
			Editiermodus(true);
		}

		/// <summary>
		/// Edit mode opens the holiday entitlement alone: the lists take their entries through their
		/// dialogs at any time, and the other fields show what the program computes.
		/// </summary>
		protected override void Editiermodus(bool an)
		{
			editiermodus = an;
			foreach (DecimalTextBox feld in new DecimalTextBox[] { tbUrlaubstage, tbZusatzurlaub, tbRestVJ })
				feld.Protected = !an;
			UpdateButtons();
		}

		/// <summary>
		/// Stores the entitlement typed in edit mode on the employee (a field that holds no number is
		/// refused beside it). Save writes the employee's notes and cost centres too, which only the
		/// employee window loads: they are taken from his stored row.
		/// </summary>
		protected override bool Speichern()
		{
			if (personal == null)
				return true;
			if (!ValidateAllControls(tpUrlaub))
				return false;
			personal.AnzUtage = tbUrlaubstage.Value;
			personal.Zusatzurlaub = tbZusatzurlaub.Value;
			personal.RestVJ = tbRestVJ.Value;
			personal.Text = personal.Text;
			personal.AktKostenstelle = personal.AktKostenstelle;
			personal.AktKostenträger = personal.AktKostenträger;
			try
			{
				personal.Save();
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Speichern"));
				return false;
			}
			return true;
		}

		/// <summary>Discards the typed entitlement: edit mode and the edit lock are left, the stored values shown again.</summary>
		protected override void Verwerfen()
		{
			if (personal != null)
				personal.Reject();
			BearbeitenVerlassen(true);
			MaskenLaden();
		}

		protected override void Drucken()
		{
			Druck();
		}

		private void miPerson_Click(object sender, EventArgs e)
		{
			Druck();
		}

		private TabPage Seite(string text, EventHandler enter)
		{
			TabPage seite = new TabPage(Sprachtools.Translate(text));
			seite.Enter += enter;
			this.tcFormular.TabPages.Add(seite);
			return seite;
		}

		private static GroupBox Gruppe(Control parent, string text, DockStyle dock, int höhe = 200)
		{
			GroupBox gruppe = new GroupBox();
			gruppe.Text = Sprachtools.Translate(text);
			gruppe.Dock = dock;
			gruppe.Height = höhe;
			parent.Controls.Add(gruppe);
			gruppe.BringToFront();
			return gruppe;
		}

		private static void Beschriftung(Control parent, string text, int spalte, int zeile)
		{
			FenvitoLabel label = new FenvitoLabel();
			label.Text = Sprachtools.Translate(text);
			label.Location = new Point(8 + spalte * 240, 20 + zeile * Zeilenhöhe);
			label.Width = 110;
			parent.Controls.Add(label);
		}

		private static T Feld<T>(Control parent, T feld, int spalte, int zeile) where T : Control
		{
			feld.Location = new Point(120 + spalte * 240, 18 + zeile * Zeilenhöhe);
			feld.Width = 110;
			// A text field shows what the program puts there (edit mode opens the entitlement fields).
			if (feld is FenvitoTextBox)
				(feld as FenvitoTextBox).Protected = true;
			parent.Controls.Add(feld);
			return feld;
		}

		private static EditableListView Liste(Control parent, params string[] spalten)
		{
			EditableListView liste = new EditableListView();
			liste.Dock = DockStyle.Fill;
			liste.View = View.Details;
			liste.FullRowSelect = true;
			foreach (string spalte in spalten)
				liste.Columns.Add(Sprachtools.Translate(spalte), 100);
			parent.Controls.Add(liste);
			liste.BringToFront();
			return liste;
		}

		/// <summary>
		/// Fills the tabs' lists for the chosen person: attendance of the period chosen on the
		/// attendance tab, the project hours, the carried-over hours, the holiday types and, for own
		/// staff only (the classes know no temporary workers there), holidays with the entitlement,
		/// sick notes with the sick days and absences, each booked or open as its check box says.
		/// </summary>
		private void ListenLaden()
		{
			foreach (EditableListView liste in new EditableListView[] { lvUrlaub, lvUrlaubsarten, lvKrankmeldung, lvFehlzeiten })
				liste.Items.Clear();
			AnwesenheitenLaden();
			if (personal == null && leiharbeiter == null)
				return;
			DateTime bis;
			tbStatus.Text = Sprachtools.Translate((personal != null ? Personal.GetStatus(personal.ID, out bis) : Leiharbeiter.GetStatus(leiharbeiter.ID, out bis)).ToString());
			tbBis.Text = bis > DateTime.MinValue ? bis.ToShortDateString() : "";
			if (cobJahr.Items.Count == 0)
				foreach (object jahr in cobÜbersichtJahr.Items)
					cobJahr.Items.Add(jahr.ToString());
			foreach (Urlaubsart art in Urlaubsart.AlleLaden())
				Zeile(lvUrlaubsarten, art, art.uArt, art.uArtBeschreibung);
			tbStundenvortrag.Text = Zeitkonto.StundenToString(personal != null ? Vortragsdaten.VortragStunden(personal) : Vortragsdaten.VortragStunden(leiharbeiter));
			int persID = personal != null ? personal.ID : 0;
			int leihArbID = leiharbeiter != null ? leiharbeiter.ID : 0;
			ucMitarbeiterRessourcen.Laden(0, 0, RessourcenListen.GetPersonalRessourcenListe(persID, leihArbID), ProjektStundenListen.GetPersonalStundenListe(persID, leihArbID));
			if (personal == null)
				return;
			tbUrlaubsvotrag.Text = Vortragsdaten.VortragUrlaub(personal).ToString();
			Urlaubsliste offen = new Urlaubsliste(personal, false);
			decimal[] genommen = offen.Genommen;
			tbUrlaubstage.Text = personal.AnzUtage.ToString();
			tbZusatzurlaub.Text = personal.Zusatzurlaub.ToString();
			tbRestVJ.Text = personal.RestVJ.ToString();
			tbVerfallen.Text = personal.verfallenerUrl.ToString();
			tbGesamt.Text = offen.Gesamt.ToString();
			tbGenommen.Text = genommen[0].ToString();
			tbGenVJ.Text = genommen[1].ToString();
			tbResttage.Text = offen.Resttage.ToString();
			tbUrlaubFolgejahr.Text = offen.GesamtFolgeJahr.ToString();
			tbBeanspruchtFolgejahr.Text = genommen[2].ToString();
			tbRestFolgejahr.Text = offen.ResttageFolgejahr.ToString();
			foreach (Urlaub urlaub in new Urlaubsliste(personal, cbGebucht.Checked).UListe)
				Zeile(lvUrlaub, urlaub, Datum(urlaub.DateVon), Datum(urlaub.DateBis), urlaub.urlaubsart, urlaub.Urlaubslänge.ToString(), urlaub.Bemerkungen);
			KrankListe krank = new KrankListe(personal, false);
			int[] krankTage = krank.TageAkt();
			tbKrankAkt.Text = krankTage[0].ToString();
			tbKrankFolgejahr.Text = krankTage[1].ToString();
			tbKrankVJ.Text = krank.TageVJ().ToString();
			tbKrankGes.Text = (krankTage[0] + krankTage[1] + krank.TageVJ()).ToString();
			foreach (Krankmeldung k in new KrankListe(personal, cbGebuchtKrank.Checked).KListe)
				Zeile(lvKrankmeldung, k, Datum(k.KrankVon), Datum(k.KrankBis), k.Krankmeldungsart, k.KrankenTage(k.KrankVon.Date, k.KrankBis.Date).ToString(), k.Bemerkungen);
			foreach (Fehlzeit fz in new Fehlzeiten(personal, cbGebuchtFehlzeit.Checked).Fehlzeitenliste)
				Zeile(lvFehlzeiten, fz, Datum(fz.DateVon), Datum(fz.DateBis), fz.Fehlzeitart, fz.UhrzeitVon == null || fz.UhrzeitBis == null ? "" : fz.FehlzeitDauerStunden.ToString(@"hh\:mm"), fz.Bemerkungen);
		}

		/// <summary>
		/// The attendance of the period chosen on the tab: today, a day, the booking month (the
		/// one after the closing month), the month after it or a chosen month of the booking year,
		/// the open year (the one after the closed year), the year after it or a chosen year.
		/// </summary>
		private void AnwesenheitenLaden()
		{
			lvAnwesenheiten.Items.Clear();
			if (personal == null && leiharbeiter == null)
				return;
			DateTime monat = (personal != null ? personal.dtAbschlussmonat : leiharbeiter.dtAbschlussmonat).AddMonths(raFolgemonat.Checked ? 2 : 1);
			int jahr = (personal != null ? personal.jabJahr : leiharbeiter.JabJahr) + (raFolgejahr.Checked ? 2 : 1);
			if (raAuswahlMonat.Checked && cobMonat.SelectedIndex >= 0)
				monat = new DateTime(monat.Year, cobMonat.SelectedIndex + 1, 1);
			if (raAuswahlJahr.Checked && cobJahr.Text.Length > 0)
				jahr = int.Parse(cobJahr.Text);
			DateTime von = raAuswahlDatum.Checked && ucDateAnzeige.FenvitoValue != null ? ucDateAnzeige.FenvitoValue.Date : dbConn.GetDate().Date;
			DateTime bis = von;
			if (raLfdMonat.Checked || raFolgemonat.Checked || raAuswahlMonat.Checked)
			{
				von = new DateTime(monat.Year, monat.Month, 1);
				bis = von.AddMonths(1).AddDays(-1);
			}
			else if (raLfdJahr.Checked || raFolgejahr.Checked || raAuswahlJahr.Checked)
			{
				von = new DateTime(jahr, 1, 1);
				bis = new DateTime(jahr, 12, 31);
			}
			ArrayList anwesenheiten = Anwesenheit.GetAnwesenheiten(personal, von, bis);
			for (DateTime m = new DateTime(von.Year, von.Month, 1); leiharbeiter != null && m <= bis; m = m.AddMonths(1))
				foreach (Anwesenheit a in new AnwesenheitListe(leiharbeiter, m.Month, m.Year).AnwListe)
					if (a.Datum.Date >= von && a.Datum.Date <= bis)
						anwesenheiten.Add(a);
			foreach (Anwesenheit a in anwesenheiten)
				Zeile(lvAnwesenheiten, a, Datum(a.Datum), a.UhrzeitVon.ToShortTimeString(), a.UhrzeitBis.ToShortTimeString(), a.Dauer.ToString(@"hh\:mm"), a.Bemerkungen);
		}

		private static void Zeile(EditableListView liste, object eintrag, params string[] spalten)
		{
			ListViewItem item = new ListViewItem(spalten);
			item.Tag = eintrag;
			liste.Items.Add(item);
		}

		private static string Datum(FenvitoDate datum)
		{
			return datum == null ? "" : datum.Date.ToShortDateString();
		}

		private void Anzeige_Changed(object sender, EventArgs e)
		{
			AnwesenheitenLaden();
		}

		private void Gebucht_CheckedChanged(object sender, EventArgs e)
		{
			ListenLaden();
		}

		/// <summary>
		/// A new attendance row is made before the dialog (the class inserts it at once) and
		/// deleted again when the dialog is cancelled; after OK the account and the lists are
		/// reloaded.
		/// </summary>
		private void AnwesenheitÖffnen(Anwesenheit anwesenheit)
		{
			bool neu = anwesenheit == null;
			if (neu)
				anwesenheit = personal != null ? new Anwesenheit(personal) : new Anwesenheit(leiharbeiter);
			AnwesenheitDialog dialog = personal != null ? new AnwesenheitDialog(anwesenheit, personal) : new AnwesenheitDialog(anwesenheit, leiharbeiter);
			if (dialog.ShowDialog() == DialogResult.OK)
				MaskenLaden();
			else if (neu)
				anwesenheit.Delete();
		}

		/// <summary>Holiday types: as with attendance, a new one is inserted at once and deleted on cancel.</summary>
		private void UrlaubsartÖffnen(Urlaubsart art)
		{
			bool neu = art == null;
			art = neu ? new Urlaubsart(user) : new Urlaubsart(user, art.UArtID);
			if (new UrlaubsartDialog(art).ShowDialog() == DialogResult.OK)
				ListenLaden();
			else if (neu)
				art.Delete();
		}

		/// <summary>
		/// Holidays, sick notes and absences of own staff, as attendance: a new entry is made before
		/// its dialog (its class inserts it at once) and deleted again when the dialog is cancelled;
		/// after OK the lists and totals are reloaded.
		/// </summary>
		private void AbwesenheitÖffnen(object eintrag, Action löschen)
		{
			if (new AbwesenheitsDialog(eintrag, personal).ShowDialog() == DialogResult.OK)
				MaskenLaden();
			else if (löschen != null)
				löschen();
		}

		private void lvUrlaub_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (personal == null)
				return;
			Urlaub urlaub = new Urlaub(personal);
			AbwesenheitÖffnen(urlaub, urlaub.Delete);
		}

		private void lvKrankmeldung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (personal == null)
				return;
			Krankmeldung krank = new Krankmeldung(personal);
			AbwesenheitÖffnen(krank, krank.Delete);
		}

		private void lvFehlzeiten_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (personal == null)
				return;
			Fehlzeit fehlzeit = new Fehlzeit(personal);
			AbwesenheitÖffnen(fehlzeit, fehlzeit.Delete);
		}

		private void Abwesenheit_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			AbwesenheitÖffnen(e.Item.Tag, null);
		}

		private void lvAnwesenheiten_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (personal != null || leiharbeiter != null)
				AnwesenheitÖffnen(null);
		}

		private void lvAnwesenheiten_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			AnwesenheitÖffnen((Anwesenheit)e.Item.Tag);
		}

		private void lvUrlaubsarten_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			UrlaubsartÖffnen(null);
		}

		private void lvUrlaubsarten_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			UrlaubsartÖffnen((Urlaubsart)e.Item.Tag);
		}

		/// <summary>Deletes the chosen entry of any of the lists after a confirmation, then reloads.</summary>
		private void Eintrag_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			object eintrag = e.Item.Tag;
			if (MessageBox.Show(Sprachtools.Translate("Möchten Sie diesen Eintrag wirklich löschen?"), Sprachtools.Translate("Achtung"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
				return;
			if (eintrag is Anwesenheit)
				((Anwesenheit)eintrag).Delete();
			else if (eintrag is Urlaub)
				((Urlaub)eintrag).Delete();
			else if (eintrag is Krankmeldung)
				((Krankmeldung)eintrag).Delete();
			else if (eintrag is Fehlzeit)
				((Fehlzeit)eintrag).Delete();
			else if (eintrag is Urlaubsart)
				new Urlaubsart(user, ((Urlaubsart)eintrag).UArtID).Delete();
			MaskenLaden();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ucSuchPanel = new ArbeitszeitSuchPanel();
			this.tcFormular = new FenvitoTabControl();
			this.SuspendLayout();
			this.ucSuchPanel.Dock = DockStyle.Left;
			this.ucSuchPanel.Width = 380;
			this.tcFormular.Dock = DockStyle.Fill;
			this.tpAnwesenheiten = Seite("Anwesenheiten", new System.EventHandler(this.tpAnwesenheiten_Enter));
			this.tpUrlaub = Seite("Urlaub", new System.EventHandler(this.tpUrlaub_Enter));
			this.tpFehlzeiten = Seite("Fehlzeiten", new System.EventHandler(this.tpFehlzeiten_Enter));
			this.tpZeitkonto = Seite("Zeitkonto", new System.EventHandler(this.tpZeitkonto_Enter));
			this.tpVortrag = Seite("Vortrag", new System.EventHandler(this.tpVortrag_Enter));
			this.tpProjektstunden = Seite("Projektstunden", new System.EventHandler(this.tpProjektstunden_Enter));
			GroupBox gruppe1 = Gruppe(this.tpAnwesenheiten, "Anzeige", DockStyle.Top, 150);
			Beschriftung(gruppe1, "Status", 0, 0);
			this.tbStatus = Feld(gruppe1, new FenvitoTextBox(), 0, 0);
			Beschriftung(gruppe1, "bis", 0, 1);
			this.tbBis = Feld(gruppe1, new FenvitoTextBox(), 0, 1);
			this.raAktDatum = Feld(gruppe1, new FenvitoRadioButton(), 1, 0);
			this.raAktDatum.Text = Sprachtools.Translate("Aktuelles Datum");
			this.raAuswahlDatum = Feld(gruppe1, new FenvitoRadioButton(), 1, 1);
			this.raAuswahlDatum.Text = Sprachtools.Translate("Datum");
			this.ucDateAnzeige = Feld(gruppe1, new FenvitoDatePicker(), 2, 1);
			this.raLfdMonat = Feld(gruppe1, new FenvitoRadioButton(), 1, 2);
			this.raLfdMonat.Text = Sprachtools.Translate("Laufender Monat");
			this.raFolgemonat = Feld(gruppe1, new FenvitoRadioButton(), 1, 3);
			this.raFolgemonat.Text = Sprachtools.Translate("Folgemonat");
			this.raAuswahlMonat = Feld(gruppe1, new FenvitoRadioButton(), 1, 4);
			this.raAuswahlMonat.Text = Sprachtools.Translate("Monat");
			this.cobMonat = Feld(gruppe1, new FenvitoComboBox(), 2, 4);
			this.raLfdJahr = Feld(gruppe1, new FenvitoRadioButton(), 3, 2);
			this.raLfdJahr.Text = Sprachtools.Translate("Laufendes Jahr");
			this.raFolgejahr = Feld(gruppe1, new FenvitoRadioButton(), 3, 3);
			this.raFolgejahr.Text = Sprachtools.Translate("Folgejahr");
			this.raAuswahlJahr = Feld(gruppe1, new FenvitoRadioButton(), 3, 4);
			this.raAuswahlJahr.Text = Sprachtools.Translate("Jahr");
			this.cobJahr = Feld(gruppe1, new FenvitoComboBox(), 4, 4);
			this.cobMonat.Items.AddRange(monatsNamen);
			this.raLfdMonat.Checked = true;
			foreach (RadioButton ra in new RadioButton[] { raAktDatum, raAuswahlDatum, raLfdMonat, raFolgemonat, raAuswahlMonat, raLfdJahr, raFolgejahr, raAuswahlJahr })
				ra.CheckedChanged += new System.EventHandler(this.Anzeige_Changed);
			this.ucDateAnzeige.ContentChanged += new System.EventHandler(this.Anzeige_Changed);
			this.cobMonat.ContentChanged += new System.EventHandler(this.Anzeige_Changed);
			this.cobJahr.ContentChanged += new System.EventHandler(this.Anzeige_Changed);
			this.lvAnwesenheiten = Liste(this.tpAnwesenheiten, "Datum", "Von", "Bis", "Stunden", "Bemerkung");
			this.lvAnwesenheiten.ItemHinzufügen += new ListViewEditEventHandler(this.lvAnwesenheiten_ItemHinzufügen);
			this.lvAnwesenheiten.ItemBearbeiten += new ListViewEditEventHandler(this.lvAnwesenheiten_ItemBearbeiten);
			GroupBox gruppe2 = Gruppe(this.tpUrlaub, "Urlaubsanspruch", DockStyle.Top, 190);
			Beschriftung(gruppe2, "Urlaubstage", 0, 0);
			this.tbUrlaubstage = Feld(gruppe2, new DecimalTextBox(), 0, 0);
			Beschriftung(gruppe2, "Zusatzurlaub", 0, 1);
			this.tbZusatzurlaub = Feld(gruppe2, new DecimalTextBox(), 0, 1);
			Beschriftung(gruppe2, "Rest Vorjahr", 0, 2);
			this.tbRestVJ = Feld(gruppe2, new DecimalTextBox(), 0, 2);
			Beschriftung(gruppe2, "Verfallen", 0, 3);
			this.tbVerfallen = Feld(gruppe2, new FenvitoTextBox(), 0, 3);
			Beschriftung(gruppe2, "Gesamt", 0, 4);
			this.tbGesamt = Feld(gruppe2, new FenvitoTextBox(), 0, 4);
			Beschriftung(gruppe2, "Genommen", 1, 0);
			this.tbGenommen = Feld(gruppe2, new FenvitoTextBox(), 1, 0);
			Beschriftung(gruppe2, "Genommen Vorjahr", 1, 1);
			this.tbGenVJ = Feld(gruppe2, new FenvitoTextBox(), 1, 1);
			Beschriftung(gruppe2, "Resttage", 1, 2);
			this.tbResttage = Feld(gruppe2, new FenvitoTextBox(), 1, 2);
			Beschriftung(gruppe2, "Urlaub Folgejahr", 2, 0);
			this.tbUrlaubFolgejahr = Feld(gruppe2, new FenvitoTextBox(), 2, 0);
			Beschriftung(gruppe2, "Beansprucht Folgejahr", 2, 1);
			this.tbBeanspruchtFolgejahr = Feld(gruppe2, new FenvitoTextBox(), 2, 1);
			Beschriftung(gruppe2, "Rest Folgejahr", 2, 2);
			this.tbRestFolgejahr = Feld(gruppe2, new FenvitoTextBox(), 2, 2);
			this.cbGebucht = Feld(gruppe2, new FenvitoCheckBox(), 1, 4);
			this.cbGebucht.Text = Sprachtools.Translate("Gebucht");
			this.lvUrlaubsarten = Liste(Gruppe(this.tpUrlaub, "Urlaubsarten", DockStyle.Bottom, 150), "Urlaubsart", "Beschreibung");
			this.lvUrlaubsarten.ItemHinzufügen += new ListViewEditEventHandler(this.lvUrlaubsarten_ItemHinzufügen);
			this.lvUrlaubsarten.ItemBearbeiten += new ListViewEditEventHandler(this.lvUrlaubsarten_ItemBearbeiten);
			this.lvUrlaub = Liste(this.tpUrlaub, "Von", "Bis", "Art", "Tage", "Bemerkung");
			this.lvUrlaub.ItemHinzufügen += new ListViewEditEventHandler(this.lvUrlaub_ItemHinzufügen);
			GroupBox gruppe3 = Gruppe(this.tpFehlzeiten, "Krankentage", DockStyle.Top, 120);
			Beschriftung(gruppe3, "Aktuelles Jahr", 0, 0);
			this.tbKrankAkt = Feld(gruppe3, new FenvitoTextBox(), 0, 0);
			Beschriftung(gruppe3, "Folgejahr", 0, 1);
			this.tbKrankFolgejahr = Feld(gruppe3, new FenvitoTextBox(), 0, 1);
			Beschriftung(gruppe3, "Vorjahr", 1, 0);
			this.tbKrankVJ = Feld(gruppe3, new FenvitoTextBox(), 1, 0);
			Beschriftung(gruppe3, "Gesamt", 1, 1);
			this.tbKrankGes = Feld(gruppe3, new FenvitoTextBox(), 1, 1);
			this.cbGebuchtKrank = Feld(gruppe3, new FenvitoCheckBox(), 0, 2);
			this.cbGebuchtKrank.Text = Sprachtools.Translate("Gebucht");
			this.lvKrankmeldung = Liste(Gruppe(this.tpFehlzeiten, "Krankmeldungen", DockStyle.Top, 200), "Von", "Bis", "Art", "Tage", "Bemerkung");
			this.lvKrankmeldung.ItemHinzufügen += new ListViewEditEventHandler(this.lvKrankmeldung_ItemHinzufügen);
			GroupBox gruppe4 = Gruppe(this.tpFehlzeiten, "Fehlzeiten", DockStyle.Fill);
			this.cbGebuchtFehlzeit = Feld(gruppe4, new FenvitoCheckBox(), 0, 0);
			this.cbGebuchtFehlzeit.Dock = DockStyle.Top;
			this.cbGebuchtFehlzeit.Text = Sprachtools.Translate("Gebucht");
			this.lvFehlzeiten = Liste(gruppe4, "Von", "Bis", "Art", "Stunden", "Bemerkung");
			this.lvFehlzeiten.BringToFront();
			this.lvFehlzeiten.ItemHinzufügen += new ListViewEditEventHandler(this.lvFehlzeiten_ItemHinzufügen);
			foreach (EditableListView liste in new EditableListView[] { lvUrlaub, lvKrankmeldung, lvFehlzeiten })
				liste.ItemBearbeiten += new ListViewEditEventHandler(this.Abwesenheit_ItemBearbeiten);
			GroupBox gruppe5 = Gruppe(this.tpZeitkonto, "Stunden", DockStyle.Top, 150);
			Beschriftung(gruppe5, "Monat", 1, 0);
			Beschriftung(gruppe5, "Folgemonat", 2, 0);
			Beschriftung(gruppe5, "Jahr", 3, 0);
			Beschriftung(gruppe5, "Soll", 1, 1);
			this.tbSoll = Feld(gruppe5, new FenvitoTextBox(), 1, 1);
			this.tbSollFM = Feld(gruppe5, new FenvitoTextBox(), 2, 1);
			this.tbSollJahr = Feld(gruppe5, new FenvitoTextBox(), 3, 1);
			Beschriftung(gruppe5, "Ist", 1, 2);
			this.tbIst = Feld(gruppe5, new FenvitoTextBox(), 1, 2);
			this.tbIstFM = Feld(gruppe5, new FenvitoTextBox(), 2, 2);
			this.tbIstJahr = Feld(gruppe5, new FenvitoTextBox(), 3, 2);
			Beschriftung(gruppe5, "Fehlzeiten", 1, 3);
			this.tbFehl = Feld(gruppe5, new FenvitoTextBox(), 1, 3);
			this.tbFehlFM = Feld(gruppe5, new FenvitoTextBox(), 2, 3);
			this.tbFehlJahr = Feld(gruppe5, new FenvitoTextBox(), 3, 3);
			Beschriftung(gruppe5, "Differenz", 1, 4);
			this.tbDiff = Feld(gruppe5, new FenvitoTextBox(), 1, 4);
			this.tbDiffFM = Feld(gruppe5, new FenvitoTextBox(), 2, 4);
			this.tbDiffJahr = Feld(gruppe5, new FenvitoTextBox(), 3, 4);
			GroupBox gruppe6 = Gruppe(this.tpZeitkonto, "Überstunden", DockStyle.Top, 130);
			Beschriftung(gruppe6, "Vortrag", 0, 0);
			this.tbÜberstdVortrag = Feld(gruppe6, new FenvitoTextBox(), 0, 0);
			Beschriftung(gruppe6, "Genommen", 0, 1);
			this.tbÜberstdGenommen = Feld(gruppe6, new FenvitoTextBox(), 0, 1);
			Beschriftung(gruppe6, "Differenz", 0, 2);
			this.tbÜberstdDiff = Feld(gruppe6, new FenvitoTextBox(), 0, 2);
			Beschriftung(gruppe6, "Saldo Vortrag", 1, 0);
			this.tbStundenSaldoVortrag = Feld(gruppe6, new FenvitoTextBox(), 1, 0);
			Beschriftung(gruppe6, "Saldo lfd. Monat", 1, 1);
			this.tbStundeSaldoLfdMon = Feld(gruppe6, new FenvitoTextBox(), 1, 1);
			Beschriftung(gruppe6, "Saldo Folgemonat", 1, 2);
			this.tbStundenSaldoFolgeMon = Feld(gruppe6, new FenvitoTextBox(), 1, 2);
			Beschriftung(gruppe6, "Saldo", 1, 3);
			this.tbSSaldoDif = Feld(gruppe6, new FenvitoTextBox(), 1, 3);
			GroupBox gruppe7 = Gruppe(this.tpZeitkonto, "Übersicht", DockStyle.Fill);
			Beschriftung(gruppe7, "Jahr", 0, 0);
			this.cobÜbersichtJahr = Feld(gruppe7, new FenvitoComboBox(), 0, 0);
			Beschriftung(gruppe7, "Monat", 0, 1);
			this.cobÜbersichtMonat = Feld(gruppe7, new FenvitoComboBox(), 0, 1);
			this.cobÜbersichtJahr.ContentChanged += new System.EventHandler(this.cobÜbersichtJahr_ContentChanged);
			this.cobÜbersichtMonat.ContentChanged += new System.EventHandler(this.cobÜbersichtMonat_ContentChanged);
			Beschriftung(gruppe7, "Sollstunden", 1, 0);
			this.tbÜbersichtSollstunden = Feld(gruppe7, new FenvitoTextBox(), 1, 0);
			Beschriftung(gruppe7, "Iststunden", 1, 1);
			this.tbÜbsersichtIststunden = Feld(gruppe7, new FenvitoTextBox(), 1, 1);
			Beschriftung(gruppe7, "Fehlstunden", 1, 2);
			this.tbÜbsersichtFehlstunden = Feld(gruppe7, new FenvitoTextBox(), 1, 2);
			Beschriftung(gruppe7, "Differenz", 1, 3);
			this.tbÜbersichtDiffernzstunden = Feld(gruppe7, new FenvitoTextBox(), 1, 3);
			Beschriftung(gruppe7, "Überstunden", 1, 4);
			this.tbÜbersichtüberstunden = Feld(gruppe7, new FenvitoTextBox(), 1, 4);
			GroupBox gruppe8 = Gruppe(this.tpVortrag, "Vortrag", DockStyle.Top, 110);
			Beschriftung(gruppe8, "Urlaub", 0, 0);
			this.tbUrlaubsvotrag = Feld(gruppe8, new FenvitoTextBox(), 0, 0);
			Beschriftung(gruppe8, "Stunden", 0, 1);
			this.tbStundenvortrag = Feld(gruppe8, new FenvitoTextBox(), 0, 1);
			Beschriftung(gruppe8, "Krankentage", 0, 2);
			this.tbKrankentageVortrag = Feld(gruppe8, new FenvitoTextBox(), 0, 2);
			foreach (EditableListView liste in new EditableListView[] { lvAnwesenheiten, lvUrlaub, lvUrlaubsarten, lvKrankmeldung, lvFehlzeiten })
				liste.ItemLöschen += new ListViewEditEventHandler(this.Eintrag_ItemLöschen);
			foreach (CheckBox cb in new CheckBox[] { cbGebucht, cbGebuchtKrank, cbGebuchtFehlzeit })
				cb.CheckedChanged += new System.EventHandler(this.Gebucht_CheckedChanged);
			this.ucMitarbeiterRessourcen = new ProjektModul.Ressourcen.RessourcenListView();
			this.ucMitarbeiterRessourcen.Dock = DockStyle.Fill;
			this.tpProjektstunden.Controls.Add(this.ucMitarbeiterRessourcen);
			this.cmdrucken = new ContextMenu(new MenuItem[] {
				new MenuItem(Sprachtools.Translate("Ausgewählte Person"), new System.EventHandler(this.miPerson_Click)),
				new MenuItem(Sprachtools.Translate("Alle Mitarbeiter"), new System.EventHandler(this.allepers_Click)),
				new MenuItem(Sprachtools.Translate("Alles Fremdpersonal"), new System.EventHandler(this.allefremd_Click)),
				new MenuItem(Sprachtools.Translate("Berufsgenossenschaft"), new System.EventHandler(this.Berufsgenossenschafft_Click)) });
			this.ClientSize = new Size(1180, 760);
			this.Controls.Add(this.tcFormular);
			this.Controls.Add(this.ucSuchPanel);
			this.Name = "ArbeitszeitFormular";
			this.Text = Sprachtools.Translate("Arbeitszeit");
			this.ResumeLayout(false);		}
		#endregion
	}
}
