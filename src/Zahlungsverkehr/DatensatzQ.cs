using System;
using System.Text;
using BuchungModul;

namespace Zahlungsverkehr
{
	/// <summary>
	/// The DTAZV lead record Q (256 characters): the ordering party's bank code, account, name and
	/// address, creation and execution date, and the AWV reporting data from the payment
	/// parameters.
	/// </summary>
	public class DatensatzQ
	{
		private readonly StringBuilder satz = new StringBuilder(256);

		public DatensatzQ(Zahlung zahlung, ZahlParameter parameter)
		{
			satz.Append(DatensatzHelper.SATZ_LÄNGE_256);                                   // Q1
			satz.Append('Q');                                                              // Q2
			DatensatzHelper.NummernFormatieren(satz, zahlung.BLZ.ToString(), 8, false);    // Q3
			DatensatzHelper.NummernFormatieren(satz, zahlung.KontoNr.ToString(), 10, false); // Q4
			DatensatzHelper.StringFormatieren(satz, zahlung.Firmenname, 35);               // Q5
			DatensatzHelper.StringFormatieren(satz, zahlung.Firmenname2, 35);
			DatensatzHelper.StringFormatieren(satz, zahlung.Strasse, 35);
			DatensatzHelper.StringFormatieren(satz, zahlung.Ort, 35);
			satz.Append(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().ToString("yyMMdd")); // Q6
			satz.Append("01");                                                             // Q7
			satz.Append(zahlung.DatumFällig.Date.ToString("yyMMdd"));                     // Q8
			satz.Append(zahlung.AWVMeldung ? 'J' : 'N');                                   // Q9
			DatensatzHelper.NummernFormatieren(satz, parameter.Bundeslandnummer.ToString(), 2, false); // Q10
			DatensatzHelper.NummernFormatieren(satz, parameter.Firmennummer.ToString(), 8, false);     // Q11
			DatensatzHelper.LeerString(satz, 68);                                          // Q12
		}

		public string Satz
		{
			get { return satz.ToString(); }
		}
	}
}
