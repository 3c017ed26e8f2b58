using System;
using System.Collections.Generic;

namespace Zahlungsverkehr
{
	public partial class ZahlParameter
	{
		/// <summary>
		/// Packs the purpose entries, separated by blanks, into four lines of at most länge
		/// characters; an entry does not break across lines unless it is longer than a line.
		/// Umlauts and ß are written out (ä → ae), as payment files allow no other letters. Unused
		/// lines are empty; what does not fit in four lines is dropped.
		/// </summary>
		public static string[] Formatiere_Verwendungszweck(List<string> arInfo, int länge)
		{
			string[] zeilen = new string[] { "", "", "", "" };
			int z = 0;
			foreach (string eintrag in arInfo)
			{
				string text = eintrag.Replace("ä", "ae").Replace("ö", "oe").Replace("ü", "ue")
					.Replace("Ä", "Ae").Replace("Ö", "Oe").Replace("Ü", "Ue").Replace("ß", "ss");
				if (text == "")
					continue;
				while (text != "" && z < zeilen.Length)
				{
					string trenner = zeilen[z] == "" ? "" : " ";
					if (zeilen[z].Length + trenner.Length + text.Length <= länge)
					{
						zeilen[z] += trenner + text;
						text = "";
					}
					else if (zeilen[z] != "")
						z++;
					else
					{
						zeilen[z] = text.Substring(0, länge);
						text = text.Substring(länge);
						z++;
					}
				}
			}
			return zeilen;
		}
	}
}
