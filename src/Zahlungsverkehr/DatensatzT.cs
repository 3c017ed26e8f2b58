/*
 * Builds one 768-character T record by appending fields in fixed order to a StringBuilder, so the
 * order of the calls is the record layout. The trailing comments name each field, and any change
 * to a width or to the order moves every later field. The amount comes from the open item, in the
 * order currency or the tenant currency. Callers read the finished text through Satz.
 */
using System;
using System.Text;
using BuchungModul;
using WährungsModul;

namespace Zahlungsverkehr
{
	/// <summary>
	/// The DTAZV payment record T (768 characters) of one open item: ordering and fee accounts,
	/// the beneficiary's bank (BIC) and name, account, currency and amount, purpose, instruction
	/// keys, charges, payment type and contact.
	/// </summary>
	public class DatensatzT
	{
		private readonly StringBuilder satz = new StringBuilder(768);

		public DatensatzT(Zahlung zahlung, OffenePosten op, string überweisungsArt, Währung auftragswährung)
		{
			AuslandsZV azv = op.AuslandsZV;
			// A missing BIC becomes "", so T8, T9a and T10a stay blank instead of failing on null.
			string bic = op.Bankverbindung.SWIFT ?? "";
			// The country of bank and beneficiary is the one of the BIC (its 5th and 6th letter).
			string land = bic.Length >= 6 ? bic.Substring(4, 2) : "";
			// The order counts as foreign currency when its currency key differs from the
			// tenant's; auftragswährung must not be null.
			bool fremdwährung = auftragswährung.ID != Benutzerverwaltung.User.Current.Mandant.WährungID;
			// The third argument is true only for a foreign-currency order that is not marked as a
			// euro counter value; Math.Abs turns a negative payment amount positive.
			decimal betrag = Math.Abs(op.WertAnzeigen(op.ZahlungsBetrag, 2, fremdwährung && !azv.EURO_Gegenwert));

			satz.Append(DatensatzHelper.SATZ_LÄNGE_768);                                      // T1
			satz.Append('T');                                                                 // T2
			DatensatzHelper.NummernFormatieren(satz, zahlung.BLZ.ToString(), 8, false);       // T3
			satz.Append(DatensatzHelper.ISO_EURO);                                            // T4a
			DatensatzHelper.NummernFormatieren(satz, zahlung.KontoNr.ToString(), 10, false);  // T4b
			DatensatzHelper.LeerNullString(satz, 6);                                          // T5
			DatensatzHelper.NummernFormatieren(satz, zahlung.BLZ_A.ToString(), 8, false);     // T6
			DatensatzHelper.StringFormatieren(satz, zahlung.Währung_A, 3);                   // T7a
			DatensatzHelper.NummernFormatieren(satz, zahlung.KontoNr_A.ToString(), 10, false); // T7b
			DatensatzHelper.StringFormatieren(satz, bic, 11);                                 // T8
			DatensatzHelper.StringFormatieren(satz, land, 3);                                 // T9a
			DatensatzHelper.StringFormatieren(satz, op.Bankverbindung.Bank.Name, 35);         // T9b
			DatensatzHelper.LeerString(satz, 3 * 35);
			DatensatzHelper.StringFormatieren(satz, land, 3);                                 // T10a
			DatensatzHelper.StringFormatieren(satz, op.Geschäftspartner.FirmBez1, 35);        // T10b
			DatensatzHelper.StringFormatieren(satz, op.Geschäftspartner.FirmBez2, 35);
			DatensatzHelper.StringFormatieren(satz, op.Geschäftspartner.Anschrift.Straße, 35);
			DatensatzHelper.StringFormatieren(satz, op.Geschäftspartner.Anschrift.Ort, 35);
			DatensatzHelper.LeerString(satz, 2 * 35);                                         // T11
			// The beneficiary's account number is written with a leading slash.
			DatensatzHelper.StringFormatieren(satz, "/" + op.Bankverbindung.Kontonummer, 35); // T12
			DatensatzHelper.StringFormatieren(satz, auftragswährung.WKZ, 3);                  // T13
			// The whole-currency part fills 14 digits; for 1234.567 it is "1234".
			DatensatzHelper.NummernFormatieren(satz, Decimal.Truncate(betrag).ToString(), 14, false); // T14a
			// The fraction is cut, not rounded: 0.567 * 100 = 56.7, cast to 56, written as "56" in
			// a three-character field.
			DatensatzHelper.NummernFormatieren(satz, ((int)((betrag - Decimal.Truncate(betrag)) * 100)).ToString("00"), 3, true); // T14b
			DatensatzHelper.StringFormatieren(satz, op.VerwZweck1, 35);                       // T15
			DatensatzHelper.StringFormatieren(satz, op.VerwZweck2, 35);
			DatensatzHelper.StringFormatieren(satz, op.VerwZweck3, 35);
			DatensatzHelper.StringFormatieren(satz, op.VerwZweck4, 35);
			// Each Weisungsschlüssel ID is tested as a bit of azv.Weisungsschlüssel. When more
			// keys are set than MaxWeisungsschlüssel allows, the order of GetValues decides which
			// ones are written.
			int schlüssel = 0;                                                                // T16-T19
			foreach (Weisungsschlüssel ws in Weisungsschlüssel.GetValues())
				if ((azv.Weisungsschlüssel & ws.ID) != 0 && schlüssel < DatensatzHelper.MaxWeisungsschlüssel)
				{
					satz.Append(ws.Nummer);
					schlüssel++;
				}
			// Every unused key slot takes two filler characters, so the T16–T19 block keeps the
			// same width however many keys were written.
			DatensatzHelper.LeerNullString(satz, 2 * (DatensatzHelper.MaxWeisungsschlüssel - schlüssel));
			DatensatzHelper.StringFormatieren(satz, azv.ZusatzInfo, 25);                      // T20
			satz.Append(azv.Kostenverrechnung.Nummer);                                        // T21
			string zahlungsart = azv.Zahlungsartschlüssel;                                    // T22
			// Without an explicit payment type key, the key is chosen from the transfer type: EUE
			// transfer, EU standard transfer, or the general key for anything else.
			if (zahlungsart == null || zahlungsart == "")
				zahlungsart = überweisungsArt == DatensatzHelper.EUE_Überweisung ? DatensatzHelper.ZahlungsartEUE_Überweisung
					: überweisungsArt == DatensatzHelper.EU_Standardüberweisung ? DatensatzHelper.ZahlungsartEU_Standardüberweisung
					: DatensatzHelper.ZahlungsartAllgemein;
			DatensatzHelper.NummernFormatieren(satz, zahlungsart, 2, false);
			DatensatzHelper.LeerString(satz, 27);                                             // T23
			DatensatzHelper.StringFormatieren(satz, azv.Ansprechpartner, 35);                 // T24
			// The flag is '1' only when the file carries AWV reporting and this item is liable to
			// it.
			satz.Append(zahlung.AWVMeldung && azv.IstZahlungspflichtig ? '1' : '0');          // T25
			DatensatzHelper.LeerString(satz, 51);                                             // T26
			// The fixed "00" ends the record.
			satz.Append("00");                                                                // T27
		}

		public string Satz
		{
			get { return satz.ToString(); }
		}
	}
}
