/*
 * Edits the staff settings record from PersonalEinrichtung and starts the month-end and year-end
 * closings and the purge of old time data. The window builds its controls, loads the record and
 * opens read-only. Bearbeiten takes edit mode and reloads the mask. Speichern copies the controls
 * back and saves, while Verwerfen rejects the changes and reloads. Both then leave the record's
 * edit mode and return to read-only. The first-closing fields are shown, and written on save, only
 * while a month-end or year-end first closing is still to be set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PersonalModul
{
	/// <summary>
	/// The personnel settings window (not in the checkout, written here; opened from the main
	/// window's settings menu under right 35): remaining leave and its expiry, automatic deleting and
	/// dismissing, the age of time data kept; until a first closing is set (the rows 0 of
	/// PMonatsabschluss and UJahresabschluss hold 0), the last month and year closed before the
	/// program, which the closings go on from; and the month-end and year-end closings and the purge of
	/// old time data.
	/// </summary>
	public class PersonalEinrichtungDialog : FenvitoBaseForm
	{
		/// <summary>
		/// Loaded once in DialogAufbauen; every fill and save of the mask goes through this one
		/// instance, which Datensatz also hands to the base form.
		/// </summary>
		private PersonalEinrichtung einrichtung;
		private FenvitoCheckBox cbRest;
		private FenvitoCheckBox cbVerfallRest;
		private FenvitoDatePicker dateVerfall;
		private FenvitoCheckBox cbAutoLöschen;
		private FenvitoCheckBox cbAutoEntlassen;
		private IntegerTextBox tbAlter;
		private GroupBox grpEinstellungen;
		/// <summary>
		/// Written with tbErstMonatJahr to the PMonatsabschluss row with ID 0, only while
		/// Monatsabschluss.ErstabschlussFestlegen holds.
		/// </summary>
		private IntegerTextBox tbErstMonat;
		private IntegerTextBox tbErstMonatJahr;
		private IntegerTextBox tbErstJahr;
		private GroupBox grpErstabschluss;

		public PersonalEinrichtungDialog(User user)
			: base(user, LizenzTyp.WaWi_Personal, "35")
		{
			DialogAufbauen();
		}

		/// <summary>The window after the licence check: its fields, which mark the settings changed in edit mode, filled from the settings.</summary>
		private void DialogAufbauen()
		{
			InitializeComponent();
			// Runs after InitializeComponent so the controls it is given already exist.
			ChangedHandlerInstallieren(this);
			einrichtung = PersonalEinrichtung.GetPersonalEinrichtung();
			MaskenLaden();
			// Starts read-only; editing begins only through Bearbeiten.
			Editiermodus(false);
		}

		protected override IDatensatz Datensatz
		{
			get { return einrichtung; }
		}

		protected override void MaskenLaden()
		{
			cbRest.Checked = einrichtung.Restansprüche;
			cbVerfallRest.Checked = einrichtung.RestansprücheVerfallen;
			dateVerfall.FenvitoValue = einrichtung.dateVerfall;
			cbAutoLöschen.Checked = einrichtung.automatischlöschen;
			cbAutoEntlassen.Checked = einrichtung.automatischentlassen;
			tbAlter.Value = einrichtung.alter;
			// Shown if either closing still needs its first value; Speichern checks the two flags
			// separately, so only the matching row is written.
			grpErstabschluss.Visible = Monatsabschluss.ErstabschlussFestlegen || Jahresabschluss.ErstabschlussFestlegen;
		}

		protected override void Bearbeiten()
		{
			// Does nothing while already editing or if the record refuses edit mode; otherwise the
			// mask is reloaded so editing starts from the stored values.
			if (editiermodus || !einrichtung.QueryEditmode())
				return;
			MaskenLaden();
			base.Bearbeiten();
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			editiermodus = an;
			SetEditable(grpEinstellungen, an);
			SetEditable(grpErstabschluss, an);
			UpdateButtons();
		}

		/// <summary>Saves the settings and the first closing; a month outside 1..12 is refused.</summary>
		protected override bool Speichern()
		{
			// Validation runs before any field is copied, so a failed check leaves einrichtung
			// unchanged and the window stays in edit mode.
			if (!ValidateAllControls(this))
				return false;
			einrichtung.Restansprüche = cbRest.Checked;
			einrichtung.RestansprücheVerfallen = cbVerfallRest.Checked;
			einrichtung.dateVerfall = dateVerfall.FenvitoValue;
			einrichtung.automatischlöschen = cbAutoLöschen.Checked;
			einrichtung.automatischentlassen = cbAutoEntlassen.Checked;
			einrichtung.alter = tbAlter.Value;
			einrichtung.Save();
			// The first-closing rows go straight through dbConn, after and apart from
			// einrichtung.Save.
			if (Monatsabschluss.ErstabschlussFestlegen)
				dbConn.UpdateValues("PMonatsabschluss", "PMonatsabschlussID=0", new Parameter("Jahr", tbErstMonatJahr.Value), new Parameter("Monat", tbErstMonat.Value));
			if (Jahresabschluss.ErstabschlussFestlegen)
				dbConn.UpdateValues("UJahresabschluss", "UJahresabschlussID=0", new Parameter("Jahr", tbErstJahr.Value));
			einrichtung.LeaveEditmode();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			// Rejects first, then reloads the mask from the restored values once edit mode is
			// left.
			einrichtung.Reject();
			einrichtung.LeaveEditmode();
			MaskenLaden();
			Editiermodus(false);
		}

		private void buJahresabschluss_Click(object sender, EventArgs e)
		{
			PersonalEinrichtung.AbschlussDialog(user);
		}

		private void buMonatsabschluss_Click(object sender, EventArgs e)
		{
			PersonalEinrichtung.MonatsabschlussDialog(user);
		}

		private void buDatenLöschen_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(Sprachtools.Translate("Sollen die Zeitdaten gelöscht werden, die älter als {0} Jahre sind?", einrichtung.alter), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			// The purge gets the database server's date; a false result means nothing was deleted.
			if (!PersonalEinrichtung.Datenbanklöschen(dbConn.GetDate(), user))
				MessageBox.Show(Sprachtools.Translate("Es wurden keine Daten gelöscht."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void InitializeComponent()
		{
			this.grpEinstellungen = new GroupBox();
			this.cbRest = new FenvitoCheckBox();
			this.cbVerfallRest = new FenvitoCheckBox();
			this.dateVerfall = new FenvitoDatePicker();
			this.cbAutoLöschen = new FenvitoCheckBox();
			this.cbAutoEntlassen = new FenvitoCheckBox();
			this.tbAlter = new IntegerTextBox();
			this.grpErstabschluss = new GroupBox();
			this.tbErstMonat = new IntegerTextBox();
			this.tbErstMonatJahr = new IntegerTextBox();
			this.tbErstJahr = new IntegerTextBox();
			this.SuspendLayout();

			this.grpEinstellungen.Text = Sprachtools.Translate("Einstellungen");
			this.grpEinstellungen.Dock = DockStyle.Top;
			this.grpEinstellungen.Height = 200;
			Zeile(this.cbRest, "Resturlaub ins Folgejahr übernehmen", 0);
			Zeile(this.cbVerfallRest, "Resturlaub verfällt am", 1);
			this.dateVerfall.Location = new Point(290, 18 + 26);
			this.grpEinstellungen.Controls.Add(this.dateVerfall);
			Zeile(this.cbAutoLöschen, "Alte Zeitdaten automatisch löschen", 2);
			Zeile(this.cbAutoEntlassen, "Ausgeschiedene Mitarbeiter automatisch entlassen", 3);
			FenvitoLabel laAlter = new FenvitoLabel();
			laAlter.Text = Sprachtools.Translate("Zeitdaten aufbewahren (Jahre)");
			laAlter.SetBounds(12, 20 + 4 * 26, 270, 20);
			this.grpEinstellungen.Controls.Add(laAlter);
			this.tbAlter.SetBounds(290, 18 + 4 * 26, 60, 20);
			this.grpEinstellungen.Controls.Add(this.tbAlter);

			this.grpErstabschluss.Text = Sprachtools.Translate("Letzter Abschluss vor Fenvito");
			this.grpErstabschluss.Dock = DockStyle.Top;
			this.grpErstabschluss.Height = 80;
			FenvitoLabel laErstMonat = new FenvitoLabel();
			laErstMonat.Text = Sprachtools.Translate("Monatsabschluss (Monat/Jahr)");
			laErstMonat.SetBounds(12, 20, 270, 20);
			this.tbErstMonat.SetBounds(290, 18, 40, 20);
			this.tbErstMonat.MinValue = 1;
			this.tbErstMonat.MaxValue = 12;
			this.tbErstMonatJahr.SetBounds(336, 18, 60, 20);
			FenvitoLabel laErstJahr = new FenvitoLabel();
			laErstJahr.Text = Sprachtools.Translate("Jahresabschluss (Jahr)");
			laErstJahr.SetBounds(12, 20 + 26, 270, 20);
			this.tbErstJahr.SetBounds(290, 18 + 26, 60, 20);
			this.grpErstabschluss.Controls.AddRange(new Control[] { laErstMonat, this.tbErstMonat, this.tbErstMonatJahr, laErstJahr, this.tbErstJahr });

			FlowLayoutPanel aktionen = new FlowLayoutPanel();
			aktionen.Dock = DockStyle.Fill;
			aktionen.Controls.Add(Schaltfläche("Monatsabschluss ...", new EventHandler(this.buMonatsabschluss_Click)));
			aktionen.Controls.Add(Schaltfläche("Jahresabschluss ...", new EventHandler(this.buJahresabschluss_Click)));
			aktionen.Controls.Add(Schaltfläche("Alte Zeitdaten löschen", new EventHandler(this.buDatenLöschen_Click)));

			this.ClientSize = new Size(560, 380);
			this.Controls.Add(aktionen);
			this.Controls.Add(this.grpErstabschluss);
			this.Controls.Add(this.grpEinstellungen);
			this.Text = Sprachtools.Translate("Personal-Einrichtung");
			this.ResumeLayout(false);
		}

		private void Zeile(FenvitoCheckBox feld, string text, int zeile)
		{
			feld.Text = Sprachtools.Translate(text);
			// Rows are 26 pixels apart from y=18; row 2 lands at 18 + 2 * 26 = 70.
			feld.SetBounds(12, 18 + zeile * 26, 270, 20);
			this.grpEinstellungen.Controls.Add(feld);
		}

		private static Button Schaltfläche(string text, EventHandler klick)
		{
			// Buttons size themselves to their translated text inside a flow panel, so no position
			// is set.
			Button bu = new Button();
			bu.Text = Sprachtools.Translate(text);
			bu.AutoSize = true;
			bu.Click += klick;
			return bu;
		}
	}
}
