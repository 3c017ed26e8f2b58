using System.Globalization;

namespace Fenvito
{
	/// <summary>How numbers and texts are shown in the lists.</summary>
	public static class Format
	{
		/// <summary>A phone number with its dialling code: "030" and "123456" → "030/123456".</summary>
		/// <summary>A date as the lists show it (short date).</summary>
		public static string Date(System.DateTime datum)
		{
			return datum.ToShortDateString();
		}

		public static string Telefonnummer(string vorwahl, string nummer)
		{
			if (string.IsNullOrEmpty(vorwahl))
				return nummer;
			if (string.IsNullOrEmpty(nummer))
				return vorwahl;
			return vorwahl + "/" + nummer;
		}

		/// <summary>A date as the lists show it (short date); an empty date gives "".</summary>
		public static string Date(WindowsControlLibrary.FenvitoDate datum)
		{
			return (object)datum == null ? "" : datum.Date.ToShortDateString();
		}

		/// <summary>An amount of money with two decimal places: 1234.5 → "1,234.50" (culture's separators).</summary>
		public static string Währung(decimal wert)
		{
			return wert.ToString("N2", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// A quantity (Menge, NKSMinAnzeige) with the decimal places the settings give (FenvitoEinrichtung.MengenangabenNKS),
		/// fewer where the value has fewer: 2 places give 10 → "10", 2.5 → "2.5", 1.256 → "1.26".
		/// </summary>
		public static string Menge(decimal wert)
		{
			return NKSMinAnzeige(wert);
		}

		/// <summary>A quantity with its unit as NKSMinAnzeige shows it ("2.5 kg"); "" for none.</summary>
		public static string NKSMinAnzeigeWE(WindowsControlLibrary.WertEinheit wert)
		{
			if (wert == null)
				return "";
			return wert.AktEinheit == null ? NKSMinAnzeige(wert.Wert) : NKSMinAnzeige(wert.Wert) + " " + wert.AktEinheit;
		}

		public static string NKSMinAnzeige(decimal wert)
		{
			int nks = WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS;
			return decimal.Round(wert, nks).ToString("#,0." + new string('#', nks), CultureInfo.CurrentCulture);
		}
	}
}
