using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace ArtikelModul
{
	/// <summary>A purchase factor (table einkauffaktor): quantity, unit and purchase-to-sales factor.</summary>
	public static class EinkaufFaktor
	{
		/// <summary>The ID of the factor with these values; 0 when there is none.</summary>
		public static int GetEinkaufFaktorID(decimal ekMenge, decimal faktorEkZuVK, string ekEinheit)
		{
			string id = User.Current.Datenbankverbindung.gettext(
				"SELECT EKFaktorID FROM einkauffaktor WHERE fpEKMenge=@m AND fpFaktorEKzuVK=@f AND aEKEinheit=@e ORDER BY EKFaktorID LIMIT 1",
				new Parameter("m", ekMenge), new Parameter("f", faktorEkZuVK), new Parameter("e", ekEinheit));
			return id == null ? 0 : Convert.ToInt32(id);
		}

		/// <summary>The ID of the factor with these values, made where there is none like it.</summary>
		public static int EinkaufFaktorIDAnlegen(decimal ekMenge, decimal faktorEkZuVK, string ekEinheit)
		{
			int id = GetEinkaufFaktorID(ekMenge, faktorEkZuVK, ekEinheit);
			return id != 0 ? id : User.Current.Datenbankverbindung.InsertValues_ID("einkauffaktor",
				new Parameter("fpEKMenge", ekMenge), new Parameter("aEKEinheit", ekEinheit), new Parameter("fpFaktorEKzuVK", faktorEkZuVK));
		}
	}
}
