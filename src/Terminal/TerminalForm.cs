using System;
using System.Drawing;
using System.Windows.Forms;
using CallaTia;
using Fenvito.Globalization;
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;
using PPS.Ressourcen;
using Terminal.BaseForm;
using Terminal.Steuerelemente;
using WindowsControlLibrary;

namespace Terminal
{
	/// <summary>
	/// The terminal's operating-data capture (BDE) screen, opened from the start menu, under the
	/// terminal's licence. The order is loaded by its number, one of its in-house operations
	/// chosen (TerminalArbeitsgangPicker), and the reported quantity and scrap, and a time of the
	/// chosen kind (Zeitart) for the worker and/or machine given by their resource numbers, are
	/// booked on the operation through the position's own BDE methods (MengenMelden, ZeitErfassen,
	/// SaveMengen) in one transaction. The on-screen keyboard types into the field that has the
	/// focus; "Melden" books, "Nächster" empties the screen for the next report.
	/// </summary>
	public class TerminalForm : TerminalBaseForm
	{
		private Lizenz lizenz;
		private TerminalDialog dialog;
		private TextBox tbAuftrag;
		private FenvitoButton buLaden;
		private TerminalArbeitsgangPicker ucArbeitsgang;
		private TextBox tbMitarbeiter;
		private TextBox tbMaschine;
		private ErfassenEinheitenControl ucMenge;
		private ErfassenEinheitenControl ucAusschuss;
		private FenvitoComboBox cobZeitart;
		private ErfassenEinheitenControl ucZeit;
		private TastaturPanel ucTastatur;
		/// <summary>The chosen operation of the loaded order.</summary>
		private FertigungsauftragPosition aktPosition;

		public TerminalForm() : base(LizenzTyp.Terminal, "80")
		{
			lizenz = Lizenzen.OpenLicense(LizenzTyp);
			if (lizenz == null)
				throw new LicenseException(LizenzTyp);
			InitializeComponent();
			ucArbeitsgang.AuswahlGeändert += new EventHandler(ucArbeitsgang_AuswahlGeändert);
			ucArbeitsgang.AGFehler += delegate(string text) { dialog.Notification = text; };
			dialog.OnOKClick = new EventHandler(Melden);
			dialog.OnAbbrechenClick = new EventHandler(Nächster);
			cobZeitart.Items.AddRange(Zeitart.GetValues());
			cobZeitart.SelectedItem = Zeitart.TSLohn;
			GotFocusHandlerInstallieren(dialog, delegate(object sender, EventArgs e)
			{
				if (sender is TextBox)
					ucTastatur.TextBox = (TextBox)sender;
			});
			ucTastatur.TextBox = tbAuftrag;
		}

		protected override IDatensatz Datensatz
		{
			get { return null; }
		}

		protected override void MaskenLaden()
		{
		}

		/// <summary>Loads the order with the entered number and lists its in-house operations.</summary>
		private void buLaden_Click(object sender, EventArgs e)
		{
			ucArbeitsgang.FertAuftr = null;
			try
			{
				ucArbeitsgang.FertAuftr = new Fertigungsauftrag(int.Parse(tbAuftrag.Text.Trim()), false);
				dialog.Notification = "";
			}
			catch (Exception ex)
			{
				dialog.Notification = ex.Message;
			}
		}

		/// <summary>Takes the chosen operation and empties the inputs, in its units.</summary>
		private void ucArbeitsgang_AuswahlGeändert(object sender, EventArgs e)
		{
			aktPosition = null;
			if (ucArbeitsgang.FertAuftr != null)
			{
				foreach (FertigungsauftragPosition fap in ucArbeitsgang.FertAuftr.GetAllePositionen())
				{
					if (fap.Typ == PositionsTyp.Arbeitsgang && fap.PositionsNummer == ucArbeitsgang.Nummer)
						aktPosition = fap;
				}
			}
			ucMenge.WertEinheit = aktPosition == null ? null : new WertEinheit(0m, aktPosition.IstMenge.AktEinheit);
			ucAusschuss.WertEinheit = aktPosition == null ? null : new WertEinheit(0m, aktPosition.IstMenge.AktEinheit);
			ucZeit.WertEinheit = aktPosition == null ? null : new WertEinheit(0m, aktPosition.IstZeit.AktEinheit);
		}

		/// <summary>
		/// Books the entries on the chosen operation: the quantities (the reported quantity is
		/// gross, scrap included), then the time (setup time for worker and machine; processing
		/// time for the worker, the machine or both), then saves the quantities. A failed report
		/// is rolled back and the order loaded again.
		/// </summary>
		private void Melden(object sender, EventArgs e)
		{
			FertigungsauftragPosition fap = aktPosition;
			if (fap == null)
			{
				dialog.Notification = Sprachtools.Translate("Bitte wählen Sie einen Arbeitsgang aus!");
				return;
			}
			Zeitart zeitart = (Zeitart)cobZeitart.SelectedItem;
			dbConn.BeginTransaction();
			try
			{
				Arbeitskraft arbeitskraft = tbMitarbeiter.Text.Trim() == "" ? null : new Arbeitskraft(tbMitarbeiter.Text.Trim());
				Maschine maschine = tbMaschine.Text.Trim() == "" ? null : new Maschine(tbMaschine.Text.Trim());
				WertEinheit null0 = new WertEinheit(0m, ucAusschuss.WertEinheit.AktEinheit);
				fap.MengenMelden(ucMenge.WertEinheit, ucAusschuss.WertEinheit, null0, null0, arbeitskraft, maschine, true);
				if (ucZeit.Wert != 0m)
				{
					bool lohn = zeitart != Zeitart.TSMaschine;
					bool masch = zeitart == Zeitart.TSMaschine || zeitart == Zeitart.TSLohnMaschine;
					if (lohn && arbeitskraft == null)
						throw new ApplicationException(Sprachtools.Translate("Bitte einen Mitarbeiter für die BDE - Meldung auswählen!"));
					if (masch && maschine == null)
						throw new ApplicationException(Sprachtools.Translate("Bitte eine Maschine für die BDE - Meldung auswählen!"));
					if (zeitart == Zeitart.TA)
						fap.ZeitErfassen(ucZeit.WertEinheit, arbeitskraft, maschine, true);
					else
					{
						if (lohn)
							fap.ZeitErfassen(ucZeit.WertEinheit, arbeitskraft, null, false);
						if (masch)
							fap.ZeitErfassen(ucZeit.WertEinheit, null, maschine, false);
					}
				}
				fap.SaveMengen();
				dbConn.Commit();
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				string nummer = ucArbeitsgang.Nummer;
				buLaden_Click(this, EventArgs.Empty);
				ucArbeitsgang.SelectPosition(nummer);
				dialog.Notification = ex.Message;
				return;
			}
			ucArbeitsgang_AuswahlGeändert(this, EventArgs.Empty);
			dialog.Notification = Sprachtools.Translate("Die Betriebsdaten wurden gemeldet.");
		}

		/// <summary>Empties the screen for the next report.</summary>
		private void Nächster(object sender, EventArgs e)
		{
			ucArbeitsgang.FertAuftr = null;
			LeereMaskeLaden(dialog);
			cobZeitart.SelectedItem = Zeitart.TSLohn;
			dialog.Notification = "";
			tbAuftrag.Focus();
		}

		protected override void Dispose(bool disposing)
		{
			if (lizenz != null)
			{
				Lizenzen.CloseLicense(lizenz);
				lizenz = null;
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			dialog = new TerminalDialog();
			tbAuftrag = new TextBox();
			buLaden = new FenvitoButton();
			ucArbeitsgang = new TerminalArbeitsgangPicker();
			tbMitarbeiter = new TextBox();
			tbMaschine = new TextBox();
			ucMenge = new ErfassenEinheitenControl();
			ucAusschuss = new ErfassenEinheitenControl();
			cobZeitart = new FenvitoComboBox();
			ucZeit = new ErfassenEinheitenControl();
			ucTastatur = new TastaturPanel();
			SuspendLayout();
			dialog.Dock = DockStyle.Fill;
			buLaden.Text = Sprachtools.Translate("Laden");
			buLaden.SetBounds(312, 4, 120, 40);
			buLaden.Click += new EventHandler(buLaden_Click);
			ucMenge.Name = "ucMenge";
			ucAusschuss.Name = "ucAusschuss";
			ucZeit.Name = "ucZeit";
			cobZeitart.DropDownStyle = ComboBoxStyle.DropDownList;
			string[] beschriftungen = { "Auftrag", "Arbeitsgang", "Mitarbeiter", "Maschine", "Zurückgemeldet", "Ausschuss", "Zeitart", "Zeit" };
			Control[] felder = { tbAuftrag, ucArbeitsgang, tbMitarbeiter, tbMaschine, ucMenge, ucAusschuss, cobZeitart, ucZeit };
			int[] zeilen = { 8, 56, 144, 192, 8, 56, 104, 152 };
			for (int i = 0; i < felder.Length; i++)
			{
				int x = i < 4 ? 8 : 448;
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(x, zeilen[i] + 4, 128, 28);
				felder[i].Location = new Point(x + 136, zeilen[i]);
				if (felder[i] is TextBox || felder[i] is ComboBox)
					felder[i].Width = i == 0 ? 160 : 296;
				else if (felder[i] is ErfassenEinheitenControl)
					felder[i].Size = new Size(360, 36);
				dialog.Controls.Add(label);
				dialog.Controls.Add(felder[i]);
			}
			dialog.Controls.Add(buLaden);
			ucTastatur.Location = new Point(0, 248);
			dialog.Controls.Add(ucTastatur);
			Controls.Add(dialog);
			Name = "TerminalForm";
			Text = Sprachtools.Translate("Betriebsdatenerfassung");
			ResumeLayout(false);
		}
	}
}
