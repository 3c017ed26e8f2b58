using System;
using System.Text;
using BuchungModul;

namespace Zahlungsverkehr
{
	/// <summary>
	/// The DTAZV closing record Z (256 characters): the sum of the whole-currency amounts of the
	/// T records and their number.
	/// </summary>
	public class DatensatzZ
	{
		private readonly StringBuilder satz = new StringBuilder(256);

		public DatensatzZ(Zahlung zahlung)
		{
			satz.Append(DatensatzHelper.SATZ_LÄNGE_256);                                          // Z1
			satz.Append('Z');                                                                     // Z2
			DatensatzHelper.NummernFormatieren(satz, Decimal.Truncate(zahlung.GesamtBetragVorkommastellen).ToString(), 15, false); // Z3
			DatensatzHelper.NummernFormatieren(satz, zahlung.AnzahlDatensätze.ToString(), 15, false); // Z4
			DatensatzHelper.LeerString(satz, 221);                                                // Z5
		}

		public string Satz
		{
			get { return satz.ToString(); }
		}
	}
}
