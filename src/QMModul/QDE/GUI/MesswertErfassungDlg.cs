using System;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using Fenvito;
using Fenvito.Globalization;
using QMModul.OBRAVO;

namespace QMModul.QDE.GUI
{
	/// <summary>
	/// Enters one measured value of a sample (ShowNeuDialog, value after value with the next number)
	/// or changes one. A variable value is judged against the instruction's limits (UGW ≤ value ≤
	/// OGW is OK, else an error); an attributive value is text and the user judges it.
	/// </summary>
	public class MesswertErfassungDlg : FenvitoDialog
	{
		private readonly Prüfanweisung anweisung;
		private Messwert messwert;
		private readonly ErrorProvider error = new ErrorProvider();
		private Label lblNummer;
		private FenvitoTextBox tbWert;
		private FenvitoComboBox cobErgebnis;

		/// <param name="neu">The value is new: ShowNeuDialog numbers the next one after it.</param>
		public MesswertErfassungDlg(Messwert messwert, Prüfanweisung anweisung, bool neu)
		{
			this.messwert = messwert;
			this.anweisung = anweisung;
			InitializeComponent();
			if (!neu)
				Laden();
		}

		/// <summary>The value entered or changed.</summary>
		public Messwert Messwert
		{
			get { return messwert; }
		}

		/// <summary>Shows the dialog empty for the next value, numbered one above the last.</summary>
		public DialogResult ShowNeuDialog()
		{
			int nummer = messwert.Nummer + 1;
			messwert = anweisung.Attributiv ? new Messwert(nummer, "") : new Messwert(nummer, 0m);
			lblNummer.Text = Sprachtools.Translate("Messwert {0}", nummer);
			tbWert.Text = "";
			cobErgebnis.SelectedItem = StichprobenErgebnis.OK;
			tbWert.Focus();
			return ShowDialog();
		}

		private void Laden()
		{
			lblNummer.Text = Sprachtools.Translate("Messwert {0}", messwert.Nummer);
			tbWert.Text = anweisung.Attributiv ? messwert.IstWertAttributiv : Format.NKSMinAnzeige(messwert.IstWertVariabel);
			cobErgebnis.SelectedItem = messwert.Ergebnis;
		}

		/// <summary>Takes the field into the value; false (with the field marked) when it is no number.</summary>
		private bool Übernehmen()
		{
			error.Clear();
			if (anweisung.Attributiv)
			{
				messwert.IstWertAttributiv = tbWert.Text.Trim();
				messwert.Ergebnis = cobErgebnis.SelectedItem == null ? StichprobenErgebnis.Keins : (StichprobenErgebnis)cobErgebnis.SelectedItem;
				return true;
			}
			decimal wert;
			if (!decimal.TryParse(tbWert.Text, out wert))
			{
				error.SetError(tbWert, Sprachtools.Translate("Bitte geben Sie eine Zahl ein."));
				return false;
			}
			messwert.IstWertVariabel = wert;
			messwert.Ergebnis = wert < anweisung.UGW || wert > anweisung.OGW ? StichprobenErgebnis.Fehler : StichprobenErgebnis.OK;
			return true;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK && !Übernehmen())
				e.Cancel = true;
			base.OnFormClosing(e);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			lblNummer = new Label();
			lblNummer.Location = new Point(12, 12);
			lblNummer.Size = new Size(300, 20);
			Label lWert = new Label();
			lWert.Text = Sprachtools.Translate(anweisung.Attributiv ? "Istwert (Text)" : "Istwert") + (string.IsNullOrEmpty(anweisung.Einheit) ? "" : " [" + anweisung.Einheit + "]");
			lWert.Location = new Point(12, 43);
			lWert.Size = new Size(120, 20);
			tbWert = new FenvitoTextBox();
			tbWert.Name = "tbWert";
			tbWert.Location = new Point(140, 40);
			tbWert.Size = new Size(160, 21);
			cobErgebnis = new FenvitoComboBox();
			cobErgebnis.Name = "cobErgebnis";
			cobErgebnis.DropDownStyle = ComboBoxStyle.DropDownList;
			cobErgebnis.Items.AddRange(new object[] { StichprobenErgebnis.OK, StichprobenErgebnis.Fehler });
			cobErgebnis.SelectedIndex = 0;
			cobErgebnis.Location = new Point(140, 70);
			cobErgebnis.Size = new Size(160, 21);
			// Only an attributive value is judged by the user.
			cobErgebnis.Visible = anweisung.Attributiv;
			Controls.Add(lblNummer);
			Controls.Add(lWert);
			Controls.Add(tbWert);
			Controls.Add(cobErgebnis);
			ClientSize = new Size(330, 140);
			Name = "MesswertErfassungDlg";
			ResumeLayout(false);
		}
	}
}
