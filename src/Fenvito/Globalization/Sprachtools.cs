using System;

namespace Fenvito.Globalization
{
	/// <summary>
	/// Texts shown to the user. The German text is its own key.
	/// </summary>
	public static class Sprachtools
	{
		/// <summary>The message of a job the user cancelled.</summary>
		public static readonly string ABBRUCH_DURCH_BENUTZER = "Abbruch durch Benutzer";

		/// <summary>The text for the user's language, formatted with the arguments.</summary>
		/// <remarks>A plain static method, so that callers with <c>using static</c> reach it; the
		/// extension form <c>"…".Translate()</c> is in <see cref="SprachtoolsErweiterung"/>.</remarks>
		public static string Translate(string text, params object[] args)
		{
			string übersetzt = Übersetzung(text);
			return args == null || args.Length == 0 ? übersetzt : String.Format(übersetzt, args);
		}

		/// <summary>
		/// The text stored for the key in the tenant's language, as Mehrsprachigkeit keeps it:
		/// StringKey.aKey is the German text, SprachString.aText its text in a MandantenSprache, whose
		/// SprachID is a Sprache like the tenant's own (Mandant.SprachID). The key itself where no
		/// text is stored, no one is logged in or the database can't be read.
		/// </summary>
		private static string Übersetzung(string text)
		{
			Benutzerverwaltung.User u = Benutzerverwaltung.User.Current;
			if (text == null || u == null || u.Mandant == null || u.Datenbankverbindung == null
				|| u.Datenbankverbindung.State != System.Data.ConnectionState.Open)
				return text;
			try
			{
				return u.Datenbankverbindung.gettext("SELECT s.aText FROM StringKey k JOIN SprachString s ON s.StringKeyID=k.StringKeyID"
					+ " JOIN MandantenSprache m ON m.MandantenspracheID=s.MandantenspracheID"
					+ " WHERE k.aKey=@key AND m.SprachID=@sprache AND s.aText<>'' ORDER BY m.MandantenspracheID LIMIT 1",
					new WindowsControlLibrary.Parameter("key", text), new WindowsControlLibrary.Parameter("sprache", u.Mandant.SprachID)) ?? text;
			}
			catch (System.Data.Common.DbException)
			{
				return text;
			}
		}

		/// <summary>Translates the texts of the menu and all its entries.</summary>
		public static void MenuÜbersetzen(System.Windows.Forms.Menu menu)
		{
			foreach (System.Windows.Forms.MenuItem mi in menu.MenuItems)
			{
				mi.Text = Translate(mi.Text);
				MenuÜbersetzen(mi);
			}
		}
	}
}
