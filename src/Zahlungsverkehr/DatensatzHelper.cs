/*
 * Helpers that build fixed-width text records in a caller-supplied StringBuilder. Text fields are
 * validated, uppercased, transliterated and then padded or cut with spaces. Numbers are
 * zero-padded on the left or the right. Decimal amounts become digit strings without separators
 * and then get the same zero-padding. Each helper only appends, so the field order in the record
 * follows the call order.
 */
using System;
using System.Windows.Forms;
using Fenvito.Globalization;

namespace Zahlungsverkehr
{
    public class DatensatzHelper
    {

        public const string ISO_EURO = "EUR";
        public const string WÄHRUNG_EURO = "1";

        /// <summary>
        /// Record length values, each written as four digits.
        /// </summary>
        public const string SATZ_LÄNGE_128 = "0128";
        public const string SATZ_LÄNGE_256 = "0256";
        public const string SATZ_LÄNGE_768 = "0768";

        public const string ABSENDER_NAME = "01";
        public const string VERWENDUNGSZWECK = "02";
        public const string PARTNER_NAME = "03";

        public const string Allgemein = "allgemeine Zahlungen";
        public const string EU_Standardüberweisung = "EU-Standardüberweisung";
        public const string EUE_Überweisung = "EUE-Überweisung";

        public const int MaxMeldeteile = 8;
        public const int MaxWeisungsschlüssel = 4;

        public const string ZahlungsartAllgemein = "00";
        public const string ZahlungsartEU_Standardüberweisung = "15";
        public const string ZahlungsartEUE_Überweisung = "11";

        /// <summary>
        /// StringFormatieren checks for these characters before anything else; a text containing
        /// any of them throws an ApplicationException that shows the text and the whole set.
        /// </summary>
        public static readonly char[] Separators = new char[]
          {
          '!', '\"', '$',	'@','€', '`'
          };

        public static void LeerString(System.Text.StringBuilder zielString, int anzahlZeichen)
        {
            zielString.Append(' ',anzahlZeichen);
        }

        public static void LeerNullString(System.Text.StringBuilder zielString, int anzahlZeichen)
        {
            zielString.Append('0',anzahlZeichen);
        }

        /// <summary>
        /// Appends exactly länge characters. Example: "Müller" with länge 8 becomes "MÜLLER", then
        /// "MUELLER" (7 characters), then "MUELLER " with one trailing space. Longer text is cut
        /// off at the end.
        /// </summary>
        static public void StringFormatieren(System.Text.StringBuilder zielString, string übergabestring,
          int länge)
        {
        if(übergabestring != null && übergabestring.IndexOfAny(Separators) != -1)
          throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate(
            "Die Zeichenfolge\n{0}\ndarf keines der folgenden Zeichen enthalten:\n{1}", übergabestring, new string(Separators)));
		
		    // Null is treated as empty and yields länge spaces. Uppercasing comes first so that
		    // lowercase umlauts are also caught by the replacements below.
		    übergabestring = übergabestring==null ? "" : übergabestring.ToUpper();
		    übergabestring = übergabestring.Replace("Ä", "AE");
		    übergabestring = übergabestring.Replace("Ö", "OE");
		    übergabestring = übergabestring.Replace("Ü", "UE");
		    übergabestring = übergabestring.Replace("ß", "SS");
		
		    // After transliteration only A–Z, 0–9 and the characters in zulässig may remain. The
		    // first other character, for example an accented letter, throws and aborts the whole
		    // field before anything is appended.
		    foreach (char zeichen in übergabestring)
		      {
          string zulässig = " .,-/+&*$%";
			
			    if (!((zeichen >= 'A' && zeichen <= 'Z') || (zeichen >= '0' && zeichen <= '9') || zulässig.IndexOf(zeichen) != -1))
				    throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Das Zeichen '{0}' ist nicht zulässig.", zeichen));
			
        }

        int löLänge = übergabestring.Length;

	      if(löLänge > länge)
		      zielString.Append(übergabestring.Substring(0, länge));
	      else if(löLänge < länge)
		      zielString.Append(übergabestring.PadRight(länge, ' '));
	      else
		      zielString.Append(übergabestring);

        }

        /// <summary>
        /// Appends zahl padded with '0' to anzahlZeichen: "42" with 5 gives "00042", or "42000"
        /// when linksbündig. A longer value throws and appends nothing.
        /// </summary>
        static public void NummernFormatieren(System.Text.StringBuilder zielString, string zahl, int anzahlZeichen, bool linksbündig)
        {
          // wenn keine Formatierung nötig, gleich Ausgabe aufs Zielformat
          if (zahl.Length == anzahlZeichen)
            {
            zielString.Append ( zahl );
            return;
            }

          // bei kurzen Nummern mit Nullen auffüllen
          if(zahl.Length < anzahlZeichen)
            {
              if (linksbündig)
                zielString.Append(zahl.PadRight(anzahlZeichen, '0'));
              else
                zielString.Append(zahl.PadLeft(anzahlZeichen, '0'));
            }
          else
            throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Nummer '{0}' ist zu groß!", zahl));
            
        }

        static public void BetragToString(System.Text.StringBuilder zielString, int anzahlZeichen,
          bool linksbündig, decimal betrag)
          {
          // "n2" gives two decimals with group separators. Removing ',' and '.' leaves the amount
          // in cents, e.g. 1234.5 becomes "123450".
          string bString = betrag.ToString("n2");
          bString = bString.Replace(",","");
          bString = bString.Replace(".","");
          // For a negative amount the sign stays in front and only the digits are padded: -12.3
          // with 8 characters gives "-" followed by "0001230". If the sign leaves no room, the
          // full string, including '-', goes to NummernFormatieren.
          if (bString.StartsWith("-") && bString.Length < anzahlZeichen)
            {
            zielString.Append('-');
            NummernFormatieren ( zielString, bString.Substring(1), anzahlZeichen - 1, linksbündig);
            return;
            }
          NummernFormatieren ( zielString, bString, anzahlZeichen, linksbündig);
          }
    }
}
