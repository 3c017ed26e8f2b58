using Fenvito.Globalization;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>The structure types' names.</summary>
	public class Strukturen
	{
		/// <summary>The type's name from table StrukturTyp; the enum's name where the table has none.</summary>
		public static string GetStrukturTypBezeichnung(StrukturTyp typ)
		{
			string bez = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
				"SELECT aBezeichnung FROM StrukturTyp WHERE StrukturTypID = @id", new Parameter("id", (int)typ));
			return string.IsNullOrEmpty(bez) ? Sprachtools.Translate(typ.ToString()) : bez;
		}
	}
}
