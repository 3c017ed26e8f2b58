/*
 * The dialog edits one Prüfanweisung through ten text fields placed by Feld, an attributive
 * checkbox, a documentation combo and a PrüfmittelPicker. The plan constructor leaves anweisung
 * empty until ShowNeuDialog creates a fresh instruction and clears every control. The constructors
 * for an existing instruction fill the controls through Laden. Closing with OK runs Übernehmen
 * from OnFormClosing, and a failed check cancels the close so the user can correct the marked
 * fields. The caller reads the result through Anweisung.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using Fenvito;
using Fenvito.Globalization;

namespace QMModul.OBRAVO
{
	/// <summary>
	/// Enters a new inspection instruction of a plan (ShowNeuDialog, as often as the user goes on
	/// with OK) or changes one. OK takes the fields into the instruction; a feature is required,
	/// numbers must be numbers, and an attributive instruction needs its target text.
	/// </summary>
	public class PrüfanweisungAddDlg : FenvitoDialog
	{
		private readonly Prüfplan prüfplan;
		private Prüfanweisung anweisung;
		/// <summary>
		/// Set to true only by the plan constructor; Übernehmen uses it to skip SetModified for
		/// instructions created by ShowNeuDialog.
		/// </summary>
		private readonly bool neu;
		private readonly ErrorProvider error = new ErrorProvider();
		private FenvitoTextBox tbMerkmal, tbEinheit, tbSollwert, tbSollwertAttr, tbToleranzMin, tbToleranzMax, tbUGW, tbOGW, tbUmfang, tbFrequenz;
		private FenvitoCheckBox cbAttributiv;
		private FenvitoComboBox cobDokuArt;
		private PrüfmittelPicker ucPrüfmittel;

		/// <summary>New instructions of the plan.</summary>
		public PrüfanweisungAddDlg(Prüfplan prüfplan)
		{
			this.prüfplan = prüfplan;
			neu = true;
			InitializeComponent();
		}

		/// <summary>Changes an instruction.</summary>
		public PrüfanweisungAddDlg(Prüfanweisung anweisung)
		{
			this.anweisung = anweisung;
			prüfplan = anweisung.Prüfplan;
			InitializeComponent();
			Laden();
		}

		/// <summary>Changes an instruction of the inspection order's plan.</summary>
		public PrüfanweisungAddDlg(Prüfauftrag auftrag, Prüfanweisung anweisung) : this(anweisung)
		{
		}

		/// <summary>The instruction entered or changed.</summary>
		public Prüfanweisung Anweisung
		{
			get { return anweisung; }
		}

		/// <summary>Shows the dialog empty for the next new instruction.</summary>
		public DialogResult ShowNeuDialog()
		{
			anweisung = new Prüfanweisung(prüfplan);
			// Every entry control is reset, so one dialog instance can be shown again and again,
			// one new instruction per call.
			foreach (Control c in new Control[] { tbMerkmal, tbEinheit, tbSollwert, tbSollwertAttr, tbToleranzMin, tbToleranzMax, tbUGW, tbOGW, tbUmfang, tbFrequenz })
				c.Text = "";
			cbAttributiv.Checked = false;
			cobDokuArt.SelectedItem = PrüfDokuArt.Keine;
			ucPrüfmittel.Prüfmittel = null;
			Text = Sprachtools.Translate("Neue Prüfanweisung {0}", anweisung.Nummer);
			tbMerkmal.Focus();
			return ShowDialog();
		}

		private void Laden()
		{
			Text = Sprachtools.Translate("Prüfanweisung {0}", anweisung.Nummer);
			tbMerkmal.Text = anweisung.Merkmal;
			tbEinheit.Text = anweisung.Einheit;
			tbSollwert.Text = Format.NKSMinAnzeige(anweisung.Sollwert);
			tbSollwertAttr.Text = anweisung.SollwertAttr;
			tbToleranzMin.Text = Format.NKSMinAnzeige(anweisung.ToleranzMin);
			tbToleranzMax.Text = Format.NKSMinAnzeige(anweisung.ToleranzMax);
			tbUGW.Text = Format.NKSMinAnzeige(anweisung.UGW);
			tbOGW.Text = Format.NKSMinAnzeige(anweisung.OGW);
			tbUmfang.Text = Format.NKSMinAnzeige(anweisung.SpUmfang);
			tbFrequenz.Text = anweisung.Frequenz;
			cbAttributiv.Checked = anweisung.Attributiv;
			cobDokuArt.SelectedItem = anweisung.DokuArt;
			ucPrüfmittel.Prüfmittel = anweisung.Prüfmittel;
		}

		/// <summary>A number field: empty is 0; null when it holds no number.</summary>
		private decimal? Zahl(FenvitoTextBox tb)
		{
			decimal d;
			if (tb.Text.Trim() == "")
				return 0m;
			// TryParse without a format provider follows the current culture, so the decimal
			// separator is the one from the user's settings.
			if (decimal.TryParse(tb.Text, out d))
				return d;
			error.SetError(tb, Sprachtools.Translate("Bitte geben Sie eine Zahl ein."));
			return null;
		}

		/// <summary>Takes the fields into the instruction; false (with the fields marked) when one is wrong.</summary>
		private bool Übernehmen()
		{
			error.Clear();
			bool ok = true;
			if (tbMerkmal.Text.Trim() == "")
			{
				error.SetError(tbMerkmal, Sprachtools.Translate("Bitte geben Sie ein Prüfmerkmal ein."));
				ok = false;
			}
			if (cbAttributiv.Checked && tbSollwertAttr.Text.Trim() == "")
			{
				error.SetError(tbSollwertAttr, Sprachtools.Translate("Bitte geben Sie den Sollwert ein."));
				ok = false;
			}
			// All six fields are parsed even after a failure, so every wrong number gets its own
			// error mark in a single pass.
			decimal? soll = Zahl(tbSollwert), tolMin = Zahl(tbToleranzMin), tolMax = Zahl(tbToleranzMax),
				ugw = Zahl(tbUGW), ogw = Zahl(tbOGW), umfang = Zahl(tbUmfang);
			if (!ok || soll == null || tolMin == null || tolMax == null || ugw == null || ogw == null || umfang == null)
				return false;

			anweisung.Merkmal = tbMerkmal.Text.Trim();
			anweisung.Einheit = tbEinheit.Text.Trim();
			anweisung.Attributiv = cbAttributiv.Checked;
			anweisung.SollwertAttr = tbSollwertAttr.Text.Trim();
			anweisung.Sollwert = soll.Value;
			anweisung.ToleranzMin = tolMin.Value;
			anweisung.ToleranzMax = tolMax.Value;
			anweisung.UGW = ugw.Value;
			anweisung.OGW = ogw.Value;
			anweisung.SpUmfang = umfang.Value;
			// An empty frequency is stored as null rather than as an empty string.
			anweisung.Frequenz = tbFrequenz.Text.Trim() == "" ? null : tbFrequenz.Text.Trim();
			anweisung.DokuArt = cobDokuArt.SelectedItem == null ? PrüfDokuArt.Keine : (PrüfDokuArt)cobDokuArt.SelectedItem;
			anweisung.Prüfmittel = ucPrüfmittel.Prüfmittel;
			// Only an existing instruction is flagged as modified; a new one from ShowNeuDialog is
			// not.
			if (!neu)
				anweisung.SetModified();
			return true;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Setting e.Cancel keeps the dialog open with its error marks. Any result other than
			// OK closes without copying the fields.
			if (DialogResult == DialogResult.OK && !Übernehmen())
				e.Cancel = true;
			base.OnFormClosing(e);
		}

		private FenvitoTextBox Feld(string name, string beschriftung, int zeile, int spalte)
		{
			Label l = new Label();
			l.Text = Sprachtools.Translate(beschriftung);
			// Rows are 28 pixels apart and columns 260 wide. Row 2, column 1 puts the label at
			// (272, 71) and the text box at (370, 68).
			l.Location = new Point(12 + spalte * 260, 15 + zeile * 28);
			l.Size = new Size(95, 20);
			FenvitoTextBox tb = new FenvitoTextBox();
			tb.Name = name;
			tb.Location = new Point(110 + spalte * 260, 12 + zeile * 28);
			tb.Size = new Size(140, 21);
			Controls.Add(l);
			Controls.Add(tb);
			return tb;
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			tbMerkmal = Feld("tbMerkmal", "Prüfmerkmal", 0, 0);
			tbMerkmal.Width = 400;
			tbEinheit = Feld("tbEinheit", "Einheit", 1, 0);
			tbUmfang = Feld("tbUmfang", "Prüfumfang %", 1, 1);
			tbSollwert = Feld("tbSollwert", "Sollwert", 2, 0);
			tbSollwertAttr = Feld("tbSollwertAttr", "Sollwert (attr.)", 2, 1);
			tbToleranzMin = Feld("tbToleranzMin", "Toleranz min.", 3, 0);
			tbToleranzMax = Feld("tbToleranzMax", "Toleranz max.", 3, 1);
			tbUGW = Feld("tbUGW", "UGW", 4, 0);
			tbOGW = Feld("tbOGW", "OGW", 4, 1);
			tbFrequenz = Feld("tbFrequenz", "Frequenz", 5, 0);
			cbAttributiv = new FenvitoCheckBox();
			cbAttributiv.Name = "cbAttributiv";
			cbAttributiv.Text = Sprachtools.Translate("attributiv");
			cbAttributiv.Location = new Point(370, 12 + 5 * 28);
			cobDokuArt = new FenvitoComboBox();
			cobDokuArt.Name = "cobDokuArt";
			cobDokuArt.DropDownStyle = ComboBoxStyle.DropDownList;
			cobDokuArt.Items.AddRange(new object[] { PrüfDokuArt.Keine, PrüfDokuArt.Fehlersammelkarte, PrüfDokuArt.XquerS, PrüfDokuArt.XquerR });
			cobDokuArt.SelectedIndex = 0;
			cobDokuArt.Location = new Point(110, 12 + 6 * 28);
			cobDokuArt.Size = new Size(140, 21);
			ucPrüfmittel = new PrüfmittelPicker();
			ucPrüfmittel.Name = "ucPrüfmittel";
			ucPrüfmittel.Location = new Point(110, 12 + 7 * 28);
			ucPrüfmittel.Size = new Size(400, 21);
			Label lDoku = new Label();
			lDoku.Text = Sprachtools.Translate("Dokumentation");
			lDoku.Location = new Point(12, 15 + 6 * 28);
			Label lPm = new Label();
			lPm.Text = Sprachtools.Translate("Prüfmittel");
			lPm.Location = new Point(12, 15 + 7 * 28);
			Controls.Add(cbAttributiv);
			Controls.Add(cobDokuArt);
			Controls.Add(ucPrüfmittel);
			Controls.Add(lDoku);
			Controls.Add(lPm);
			ClientSize = new Size(530, 290);
			Name = "PrüfanweisungAddDlg";
			ResumeLayout(false);
		}
	}
}
