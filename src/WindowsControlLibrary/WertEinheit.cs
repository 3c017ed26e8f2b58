using System;

namespace WindowsControlLibrary
{
	/// <summary>A value with its unit (2 m, 150 min).</summary>
	[System.Serializable]
	public class WertEinheit
	{
		private decimal wert;
		private Einheit aktEinheit;
		private int einheitID;

		/// <summary>0 without unit.</summary>
		public WertEinheit()
		{
		}

		public WertEinheit(decimal wert, Einheit einheit)
		{
			this.wert = wert;
			aktEinheit = einheit;
		}

		/// <summary>Nothing (0) in the given unit.</summary>
		public WertEinheit(Einheit einheit) : this(0, einheit)
		{
		}

		/// <summary>
		/// A duration in seconds as text: the parts flag which pieces are shown (8 hours, 4 minutes,
		/// 1 seconds; 13 gives "h:mm:ss", the hours not wrapped at a day), the seconds with the
		/// given decimal places. 3725 s with (0, 13) gives "1:02:05".
		/// </summary>
		public static string Time2String(uint sekunden, int nachkommastellen, int teile)
		{
			string text = "";
			uint rest = sekunden;
			if ((teile & 8) != 0)
			{
				text = (rest / 3600).ToString();
				rest %= 3600;
			}
			if ((teile & 4) != 0)
			{
				text += (text == "" ? (rest / 60).ToString() : ":" + (rest / 60).ToString("00"));
				rest %= 60;
			}
			if ((teile & 1) != 0)
				text += (text == "" ? rest.ToString("F" + nachkommastellen) : ":" + rest.ToString(nachkommastellen > 0 ? "00." + new string('0', nachkommastellen) : "00"));
			return text;
		}

		/// <summary>A duration in seconds as "h:mm:ss".</summary>
		public static string Time2String(uint sekunden)
		{
			return Time2String(sekunden, 0, 13);
		}

		/// <summary>A time value as "h:mm:ss" like Time2String(WertEinheit, bool, int) without decimal places.</summary>
		public static string Time2String(WertEinheit zeit, int maxZeitEinheit)
		{
			return Time2String(zeit, false, maxZeitEinheit);
		}

		/// <summary>A duration in seconds as "h:mm:ss" (as the decimal overload below; maxZeitEinheit names a unit of at most hours).</summary>
		public static string Time2String(uint sekunden, int maxZeitEinheit)
		{
			return Time2String(sekunden, 0, 13);
		}

		/// <summary>A time value as "h:mm:ss" (maxZeitEinheit as above), with two decimal places of the seconds if asked; a value without a time unit counts as seconds.</summary>
		public static string Time2String(WertEinheit zeit, bool nachkommastellen, int maxZeitEinheit)
		{
			decimal sekunden = zeit == null ? 0 : zeit.ConvertTo(Einheiten.GetEinheitByID((int)EEinheitenID.Sekunden), true).Wert;
			return Time2String((uint)System.Math.Max(0, System.Math.Round(sekunden)), nachkommastellen ? 2 : 0, 13);
		}

		/// <summary>
		/// A duration in seconds as "h:mm:ss" (hours the largest part, the time unit maxZeitEinheit
		/// names being at most hours), rounded to whole seconds; 3725 gives "1:02:05".
		/// </summary>
		public static string Time2String(decimal sekunden, int maxZeitEinheit)
		{
			return Time2String((uint)Math.Round(Math.Max(0, sekunden)), 0, 13);
		}

		/// <summary>
		/// A duration in seconds as text in the largest unit it fills: whole days as "n Tage", else
		/// whole hours as "n h", else minutes as "n min", else seconds as "n s".
		/// </summary>
		public static string MinimierteZeitEinheit(int sekunden)
		{
			if (sekunden != 0 && sekunden % 86400 == 0)
				return (sekunden / 86400) + " Tage";
			if (sekunden != 0 && sekunden % 3600 == 0)
				return (sekunden / 3600) + " h";
			if (sekunden % 60 == 0)
				return (sekunden / 60) + " min";
			return sekunden + " s";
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

		/// <summary>The value followed by its unit, as the callers show it in their texts ("12,50 kg").</summary>
		public override string ToString()
		{
			return ToString(null);
		}

		public decimal Wert
		{
			get { return wert; }
			set { wert = value; }
		}

		/// <summary>The unit; a value read with its unit's number (GetWertEinheit) gets the unit of that number when first asked.</summary>
		public Einheit AktEinheit
		{
			get
			{
				// A value read with its unit number only (GetWertEinheit) gets its unit when first asked.
				if (aktEinheit == null && einheitID != 0 && Benutzerverwaltung.User.Current != null)
					aktEinheit = Einheiten.GetEinheitByID(einheitID);
				return aktEinheit;
			}
			set { aktEinheit = value; }
		}

		/// <summary>Whether both have the same value and the same unit.</summary>
		public bool IsIdentical(WertEinheit other)
		{
			return other != null && wert == other.wert && aktEinheit == other.aktEinheit && einheitID == other.einheitID;
		}

		/// <summary>The value times a number, in the same unit.</summary>
		public static WertEinheit operator *(decimal faktor, WertEinheit a)
		{
			return a * faktor;
		}

		public static WertEinheit operator *(WertEinheit a, decimal faktor)
		{
			WertEinheit w = new WertEinheit(a.wert * faktor, a.aktEinheit);
			w.einheitID = a.einheitID;
			return w;
		}

		/// <summary>The bare value (a quotient of two quantities is a plain number); no value is 0.
		/// Records that keep a value or null (an operation's times, Eigenleistung.GetObjectData) pass
		/// through here.</summary>
		public static implicit operator decimal(WertEinheit w)
		{
			return w == null ? 0 : w.Wert;
		}

		/// <summary>A value in the unit with this number (as the records keep it).</summary>
		public static WertEinheit GetWertEinheit(decimal wert, int einheitID)
		{
			WertEinheit w = new WertEinheit(wert, null);
			w.einheitID = einheitID;
			return w;
		}

		/// <summary>The unit's number (that of its unit where the value was built with one).</summary>
		public int EinheitID
		{
			get { return einheitID != 0 || aktEinheit == null ? einheitID : aktEinheit.ID; }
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
			Einheit von = AktEinheit;
			if (von == null || ziel == null || von.Kategorie != ziel.Kategorie)
				throw new ArgumentException("Die Einheiten lassen sich nicht umrechnen.");
			return new WertEinheit(wert * von.Faktor / ziel.Faktor, ziel);
		}

		/// <summary>
		/// The value in the target unit (GetConverted); with fehlerIgnorieren a value that cannot be
		/// converted (no unit, another kind) comes back unchanged as a copy instead of throwing.
		/// </summary>
		public WertEinheit ConvertTo(Einheit ziel, bool fehlerIgnorieren)
		{
			if (AktEinheit == null || ziel == null || aktEinheit == ziel
				|| (fehlerIgnorieren && aktEinheit.Kategorie != ziel.Kategorie))
				return new WertEinheit(this);
			return GetConverted(ziel);
		}

		/// <summary>Converts this value into the target unit in place (GetConverted) and returns a copy of the result.</summary>
		public WertEinheit ConvertTo(Einheit ziel)
		{
			WertEinheit w = ConvertTo(ziel, false);
			wert = w.wert;
			aktEinheit = w.aktEinheit;
			einheitID = w.aktEinheit == null ? einheitID : w.aktEinheit.ID;
			return new WertEinheit(this);
		}

		/// <summary>a divided by b (b in a's unit); with runden the quotient is rounded to whole numbers.
		/// With fehlerIgnorieren a zero divisor gives 0 instead of throwing.</summary>
		/// <summary>The value, or 0 in the unit with this number when there is none.</summary>
		public static WertEinheit GetNullsafeWerteinheit(WertEinheit wert, int einheitID)
		{
			Einheit einheit = Einheiten.GetEinheitByID(einheitID);
			if (wert == null)
				return new WertEinheit(0, einheit);
			return wert.ConvertTo(einheit, true);
		}

		/// <summary>A time given in seconds in the largest unit it fills whole (s, min, h).</summary>
		public static WertEinheit MinimierteZeitEinheit(decimal sekunden)
		{
			int id = (int)EEinheitenID.Sekunden;
			if (sekunden != 0 && sekunden % 3600 == 0)
				id = (int)EEinheitenID.Stunden;
			else if (sekunden != 0 && sekunden % 60 == 0)
				id = (int)EEinheitenID.Minuten;
			WertEinheit s = new WertEinheit(sekunden, Einheiten.GetEinheitByID((int)EEinheitenID.Sekunden));
			return s.ConvertTo(Einheiten.GetEinheitByID(id), true);
		}

		/// <summary>
		/// The value in the next larger unit of its kind (the unit with the smallest factor above
		/// its own); unchanged when its unit is the largest.
		/// </summary>
		public static WertEinheit UmrechnenGrößereEinheit(WertEinheit wert)
		{
			Einheit nächste = null;
			if (wert.AktEinheit != null)
				foreach (Einheit e in Einheiten.GetEinheiten())
					if (e.Kategorie == wert.AktEinheit.Kategorie && e.Faktor > wert.AktEinheit.Faktor
						&& (nächste == null || e.Faktor < nächste.Faktor))
						nächste = e;
			return nächste == null ? wert : wert.GetConverted(nächste);
		}

		/// <summary>The value divided by a number, in the same unit.</summary>
		public static WertEinheit operator /(WertEinheit a, decimal teiler)
		{
			WertEinheit w = new WertEinheit(a.wert / teiler, a.aktEinheit);
			w.einheitID = a.einheitID;
			return w;
		}

		public static bool operator >=(WertEinheit a, WertEinheit b)
		{
			return a.wert >= WertIn(a, b);
		}

		public static bool operator <=(WertEinheit a, WertEinheit b)
		{
			return a.wert <= WertIn(a, b);
		}

		public static decimal Dividieren(WertEinheit a, WertEinheit b, bool fehlerIgnorieren, bool runden)
		{
			decimal divisor = WertIn(a, b);
			if (divisor == 0 && fehlerIgnorieren)
				return 0;
			decimal q = a.wert / divisor;
			return runden ? Math.Round(q) : q;
		}

		/// <summary>The quotient of the values (b in a's unit), without unit: 200 Stk / 100 Stk gives 2.</summary>
		public static WertEinheit operator /(WertEinheit a, WertEinheit b)
		{
			return new WertEinheit(a.wert / WertIn(a, b), null);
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

		/// <summary>Same value, b taken in the unit of a (as the callers compare quantities: a
		/// changed actual quantity of an outsourced operation is saved only when its value differs).</summary>
		public static bool operator ==(WertEinheit a, WertEinheit b)
		{
			return ReferenceEquals(a, b) || !ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.wert == WertIn(a, b);
		}

		public static bool operator !=(WertEinheit a, WertEinheit b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj as WertEinheit;
		}

		/// <summary>Equal values may stand in different units (1 h, 60 min), so the hash can't go by the value.</summary>
		public override int GetHashCode()
		{
			return 0;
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
