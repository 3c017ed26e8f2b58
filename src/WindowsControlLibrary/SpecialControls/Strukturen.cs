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
			return string.IsNullOrEmpty(bez) ? Sprachtools.Translate(GetStrukturTypName(typ)) : bez;
		}

		/// <summary>
		/// The type's name: a resource's as its class returns it (a team's is Ressource), else the
		/// enum's. ToString gives any of a number's aliases (Mono names a machine pool TerminalBuchung, a
		/// workplace TypWerkstaette).
		/// </summary>
		public static string GetStrukturTypName(StrukturTyp typ)
		{
			switch (typ)
			{
				case StrukturTyp.Werkzeug: return "Werkzeug";
				case StrukturTyp.Maschine: return "Maschine";
				case StrukturTyp.Arbeitskraft: return "Arbeitskraft";
				case StrukturTyp.LohnPool: return "LohnPool";
				case StrukturTyp.MaschinenPool: return "MaschinenPool";
				case StrukturTyp.Ressource: return "Ressource";
				case StrukturTyp.Arbeitsplatz: return "Arbeitsplatz";
			}
			return typ.ToString();
		}

		/// <summary>A drop-down holding types shows each by its name (GetStrukturTypName).</summary>
		public static void TypNamenAnzeigen(System.Windows.Forms.ComboBox box)
		{
			box.FormattingEnabled = true;
			box.Format += (s, e) => e.Value = GetStrukturTypName((StrukturTyp)e.ListItem);
		}
	}
}
