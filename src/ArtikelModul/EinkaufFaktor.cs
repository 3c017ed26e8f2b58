using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace ArtikelModul
{
	/// <summary>A purchase factor (table einkauffaktor): quantity, unit and purchase-to-sales factor.</summary>
	public static class EinkaufFaktor
	{
		/// <summary>The ID of the factor with these values, made where there is none like it.</summary>
		public static int GetEinkaufFaktorID(decimal ekMenge, decimal faktorEkZuVK, string ekEinheit)
		{
			string id = User.Current.Datenbankverbindung.gettext(
				"SELECT EKFaktorID FROM einkauffaktor WHERE fpEKMenge=@m AND fpFaktorEKzuVK=@f AND aEKEinheit=@e ORDER BY EKFaktorID LIMIT 1",
				new Parameter("m", ekMenge), new Parameter("f", faktorEkZuVK), new Parameter("e", ekEinheit));
			return id != null ? Convert.ToInt32(id) : User.Current.Datenbankverbindung.InsertValues_ID("einkauffaktor",
				new Parameter("fpEKMenge", ekMenge), new Parameter("aEKEinheit", ekEinheit), new Parameter("fpFaktorEKzuVK", faktorEkZuVK));
		}
	}
}
