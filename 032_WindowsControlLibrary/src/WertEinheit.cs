using System;

namespace WindowsControlLibrary
{
	/// <summary>A value with its unit (2 m, 150 min).</summary>
	public class WertEinheit
	{
		private readonly decimal wert;
		private readonly Einheit aktEinheit;
		private int einheitID;

		public WertEinheit(decimal wert, Einheit einheit)
		{
			this.wert = wert;
			aktEinheit = einheit;
		}

		/// <summary>A copy of the value with its unit.</summary>
		public WertEinheit(WertEinheit quelle)
		{
			wert = quelle.wert;
			aktEinheit = quelle.aktEinheit;
			einheitID = quelle.einheitID;
		}

		/// <summary>The value in the given number format, followed by its unit if it has one ("12,50 kg").</summary>
		public string ToString(string format)
		{
			return wert.ToString(format) + (aktEinheit == null ? "" : " " + aktEinheit);
		}

		public decimal Wert
		{
			get { return wert; }
		}

		public Einheit AktEinheit
		{
			get { return aktEinheit; }
		}

		/// <summary>A value in the unit with this number (as the records keep it).</summary>
		public static WertEinheit GetWertEinheit(decimal wert, int einheitID)
		{
			WertEinheit w = new WertEinheit(wert, null);
			w.einheitID = einheitID;
			return w;
		}

		public int EinheitID
		{
			get { return einheitID; }
		}

		/// <summary>The text a record keeps: value (with a point) and unit number, e.g. "2.5;19".</summary>
		public string DBText
		{
			get { return wert.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + einheitID; }
		}

		/// <summary>Reads the text DBText wrote; an empty text gives 0 without unit.</summary>
		public static WertEinheit Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return GetWertEinheit(0, 0);
			string[] teile = text.Split(';');
			return GetWertEinheit(decimal.Parse(teile[0], System.Globalization.CultureInfo.InvariantCulture),
				teile.Length > 1 ? int.Parse(teile[1]) : 0);
		}

		/// <summary>The same quantity in another unit of the same kind: 2 m in cm gives 200 cm.</summary>
		public WertEinheit GetConverted(Einheit ziel)
		{
			if (aktEinheit == null || ziel == null || aktEinheit.Kategorie != ziel.Kategorie)
				throw new ArgumentException("Die Einheiten lassen sich nicht umrechnen.");
			return new WertEinheit(wert * aktEinheit.Faktor / ziel.Faktor, ziel);
		}

		/// <summary>The second value in the unit of the first (as it is when either has no unit).</summary>
		private static decimal WertIn(WertEinheit a, WertEinheit b)
		{
			if (a.aktEinheit == null || b.aktEinheit == null || a.aktEinheit == b.aktEinheit)
				return b.wert;
			return b.GetConverted(a.aktEinheit).wert;
		}

		/// <summary>A result in the unit of a, or of b when a has none.</summary>
		private static WertEinheit Ergebnis(decimal wert, WertEinheit a, WertEinheit b)
		{
			WertEinheit w = new WertEinheit(wert, a.aktEinheit ?? b.aktEinheit);
			w.einheitID = a.einheitID != 0 ? a.einheitID : b.einheitID;
			return w;
		}

		/// <summary>The sum in the unit of the first: 1 m + 50 cm gives 1.5 m.</summary>
		public static WertEinheit operator +(WertEinheit a, WertEinheit b)
		{
			return Ergebnis(a.wert + WertIn(a, b), a, b);
		}

		public static WertEinheit operator -(WertEinheit a, WertEinheit b)
		{
			return Ergebnis(a.wert - WertIn(a, b), a, b);
		}

		public static bool operator >(WertEinheit a, WertEinheit b)
		{
			return a.wert > WertIn(a, b);
		}

		public static bool operator <(WertEinheit a, WertEinheit b)
		{
			return a.wert < WertIn(a, b);
		}
	}
}
