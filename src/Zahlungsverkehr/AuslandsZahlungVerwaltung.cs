/*
 * The constructor fills both account lists and lays out four label and control rows plus the OK
 * and Cancel buttons at fixed pixel positions. Zeile places each row 30 pixels below the previous
 * one. After the dialog closes with OK, callers read the choices through the four properties.
 * OnClosing keeps the dialog open when OK is pressed without an order account. Each account
 * appears in both combo boxes as the same KontoEintrag wrapper.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BankenModul;
using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WährungsModul;

namespace Zahlungsverkehr
{
	/// <summary>
	/// Asks for the accounts of a DTAZV order before the file is written: the account to debit,
	/// optionally another account for the charges and its currency, and the execution date. The
	/// accounts offered are the tenant's own (bankverbindung rows of mandant.BankVerbindungenID).
	/// </summary>
	public class AuslandsZahlungVerwaltung : FenvitoBaseDialog
	{
		private readonly ComboBox cobKonto = new ComboBox();
		private readonly ComboBox cobKontoEntgelt = new ComboBox();
		private readonly FenvitoTextBox tbWährung_A = new FenvitoTextBox();
		private readonly DateTimePicker dateFällig = new DateTimePicker();
		private readonly Button buOK = new Button();
		private readonly Button buAbbrechen = new Button();

		public AuslandsZahlungVerwaltung(User user, ZahlungsArt zahlungsArt, int anzahl, decimal betrag, Währung auftragswährung)
		{
			// The amount is shown with two decimals and the current culture's group separators; a
			// null order currency leaves the currency name blank.
			Text = Sprachtools.Translate("{0}: {1} Aufträge über {2} {3}", zahlungsArt.Bezeichnung, anzahl, betrag.ToString("n2"),
				auftragswährung == null ? "" : auftragswährung.Kurzbez);
			cobKonto.DropDownStyle = cobKontoEntgelt.DropDownStyle = ComboBoxStyle.DropDownList;
			// The leading empty string is the "no separate charges account" choice; because it is
			// not a KontoEintrag, BankverbindungEntgelt returns null for it.
			cobKontoEntgelt.Items.Add("");
			// Sorting on bStandard descending lists the default account first, so the preselection
			// below picks it.
			foreach (object id in user.Datenbankverbindung.getSingleColumn_Raw("SELECT bv.BankverbindungID FROM bankverbindung bv"
				+ " JOIN mandant m ON m.BankVerbindungenID=bv.BankverbindungenID ORDER BY bv.bStandard DESC, bv.BankverbindungID"))
			{
				Bankverbindung bv = Bankverbindung.GetByID(Convert.ToInt32(id));
				// One wrapper object is shared by both lists, so both show the same text for an
				// account.
				KontoEintrag e = new KontoEintrag(bv);
				cobKonto.Items.Add(e);
				cobKontoEntgelt.Items.Add(e);
			}
			if (cobKonto.Items.Count > 0)
				cobKonto.SelectedIndex = 0;
			// Index 0 always exists here because of the empty entry added above, even when the
			// tenant has no accounts.
			cobKontoEntgelt.SelectedIndex = 0;
			tbWährung_A.MaxLength = 3;
			// The execution date starts at the date the database connection reports, not the local
			// clock.
			dateFällig.Value = user.Datenbankverbindung.GetDate();
			Zeile(Sprachtools.Translate("Auftraggeberkonto"), cobKonto, 0);
			Zeile(Sprachtools.Translate("Konto für Entgelte"), cobKontoEntgelt, 1);
			Zeile(Sprachtools.Translate("Währung des Entgeltkontos"), tbWährung_A, 2);
			Zeile(Sprachtools.Translate("Ausführungstermin"), dateFällig, 3);
			buOK.Text = "OK";
			buOK.DialogResult = DialogResult.OK;
			buOK.SetBounds(130, 130, 90, 25);
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.SetBounds(230, 130, 90, 25);
			Controls.Add(buOK);
			Controls.Add(buAbbrechen);
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
			ClientSize = new System.Drawing.Size(330, 165);
		}

		private void Zeile(string text, Control c, int zeile)
		{
			Label la = new Label();
			la.Text = text;
			// Rows 0 to 3 start at y = 10, 40, 70 and 100, so the last row ends at 121, just above
			// the buttons at y = 130.
			la.SetBounds(8, 10 + 30 * zeile, 150, 21);
			c.SetBounds(160, 10 + 30 * zeile, 160, 21);
			Controls.Add(la);
			Controls.Add(c);
		}

		/// <summary>The account the payments are debited to.</summary>
		public Bankverbindung Bankverbindung
		{
			// The direct cast holds because cobKonto only ever receives KontoEintrag items.
			get { return cobKonto.SelectedItem == null ? null : ((KontoEintrag)cobKonto.SelectedItem).Konto; }
		}

		/// <summary>The account for charges, or null for the order account.</summary>
		public Bankverbindung BankverbindungEntgelt
		{
			get { KontoEintrag e = cobKontoEntgelt.SelectedItem as KontoEintrag; return e == null ? null : e.Konto; }
		}

		/// <summary>ISO currency of the charges account, or "".</summary>
		public string Währung_A
		{
			// Input such as " usd " becomes "USD"; an empty box gives "".
			get { return tbWährung_A.Text.Trim().ToUpper(); }
		}

		public DateTime DatumFällig
		{
			// The time part of the picker is dropped.
			get { return dateFällig.Value.Date; }
		}

		/// <summary>OK needs an order account.</summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// This check runs only for OK; setting Cancel leaves the dialog open so the user can
			// pick an account.
			if (DialogResult == DialogResult.OK && Bankverbindung == null)
			{
				FenvitoEvents.Notification(new ApplicationException(Sprachtools.Translate("Wählen Sie bitte das Auftraggeberkonto.")));
				e.Cancel = true;
			}
			base.OnClosing(e);
		}

		private class KontoEintrag
		{
			public readonly Bankverbindung Konto;

			public KontoEintrag(Bankverbindung konto)
			{
				Konto = konto;
			}

			public override string ToString()
			{
				// The list text is the bank name followed by the account number.
				return Konto.Bank.Name + " " + Konto.Kontonummer;
			}
		}
	}
}
