using System;
using System.Windows.Forms;
using Fenvito.Globalization;
using PersonalModul;
using WindowsControlLibrary;

namespace Fenvito.DatensatzKopieren
{
	/// <summary>
	/// Copies an employee (the employee mask's Kopieren, on the stored record): OK makes a new
	/// employee as Neu makes one (the next number, an address and shift set of its own) with the
	/// name entered here, and gives it the data a new employee otherwise takes from the template
	/// record 1 (function, department, person group, wage and salary group, health insurance, wage,
	/// capital-forming payments, child allowance, holidays, maximum overtime) from the copied one;
	/// an applicant's copy is an applicant.
	/// </summary>
	public class KopierenDialog : FenvitoDialog
	{
		private readonly Personal quelle;
		private readonly FenvitoTextBox tbNachname = new FenvitoTextBox();
		private readonly FenvitoTextBox tbVorname = new FenvitoTextBox();

		public KopierenDialog(Form owner, IDatensatz datensatz)
		{
			Owner = owner;
			quelle = (Personal)datensatz;
			Text = Sprachtools.Translate("{0} kopieren", quelle.VollName);
			ClientSize = new System.Drawing.Size(320, 110);
			tbNachname.SetBounds(100, 12, 200, 20);
			tbVorname.SetBounds(100, 38, 200, 20);
			Controls.AddRange(new Control[] { Beschriftung("Nachname", 12), tbNachname, Beschriftung("Vorname", 38), tbVorname });
			buOK.Click += buOK_Click;
		}

		private static Label Beschriftung(string text, int y)
		{
			Label l = new Label();
			l.Text = Sprachtools.Translate(text);
			l.SetBounds(12, y + 3, 85, 16);
			return l;
		}

		/// <summary>Saves the copy; a copy that can't be made is reported and the dialog stays open.</summary>
		private void buOK_Click(object sender, EventArgs e)
		{
			try
			{
				Personal kopie = new Personal();
				kopie.Name = tbNachname.Text;
				kopie.Vorname = tbVorname.Text;
				kopie.Bewerber = quelle.Bewerber;
				kopie.Funktion = quelle.Funktion;
				kopie.Abteilung = quelle.Abteilung;
				kopie.Personengruppe = quelle.Personengruppe;
				kopie.GehaltsGruppe = quelle.GehaltsGruppe;
				kopie.LohnGruppe = quelle.LohnGruppe;
				kopie.Krankenkasse = quelle.Krankenkasse;
				kopie.StundenLohn = quelle.StundenLohn;
				kopie.Vwl_monat = quelle.Vwl_monat;
				kopie.Vwl_monat2 = quelle.Vwl_monat2;
				kopie.Kinderfreibetrag = quelle.Kinderfreibetrag;
				kopie.KinderVorhanden = quelle.KinderVorhanden;
				kopie.AnzUtage = quelle.AnzUtage;
				kopie.MaxÜberstunden = quelle.MaxÜberstunden;
				kopie.Save();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex, Text);
				DialogResult = DialogResult.None;
			}
		}
	}
}
