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
			return args == null || args.Length == 0 ? text : String.Format(text, args);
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
