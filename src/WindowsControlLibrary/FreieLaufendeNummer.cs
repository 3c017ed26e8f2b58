using System;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The next free running number of a numbered table: one above the highest number stored in
	/// the column (within the rows the condition names).
	/// </summary>
	public class FreieLaufendeNummer
	{
		private readonly string bezeichnung;
		private readonly long nummer;

		public FreieLaufendeNummer(string bezeichnung, string tabelle, string spalte)
			: this(bezeichnung, tabelle, spalte, null)
		{
		}

		public FreieLaufendeNummer(string bezeichnung, string tabelle, string spalte, string bedingung)
		{
			this.bezeichnung = bezeichnung;
			string max = User.Current.Datenbankverbindung.gettext("SELECT MAX(" + spalte + ") FROM " + tabelle
				+ (string.IsNullOrEmpty(bedingung) ? "" : " WHERE " + bedingung));
			nummer = max == null ? 1 : Convert.ToInt64(max) + 1;
		}

		public long Nummer { get { return nummer; } }

		/// <summary>The number is taken once the row holding it is written; nothing else is kept.</summary>
		public void Save()
		{
		}
	}
}
