using System.Text.RegularExpressions;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Fenvito.Customizing.MenuConfig
{
	/// <summary>
	/// Puts the entries of table DynMenu into the main window's menu: each beside the menu item
	/// its path names (texts without '&amp;', separated by '/'), below it (bUnderneath 1) or above it.
	/// </summary>
	public static class DynamicMenu
	{
		private const string menuSeparator = "/";

		public static void LoadMenu(MainMenu mainMenu)
		{
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT aMenuPath, bUnderneath, aText, aDll, aClass FROM DynMenu ORDER BY DynMenuID"))
			{
				while (reader.Read())
				{
					MenuItem ziel = Suchen(mainMenu, reader.GetString("aMenuPath").Split(menuSeparator[0]));
					if (ziel == null)
						continue;
					int index = ziel.Index + (reader.GetBoolean("bUnderneath") ? 1 : 0);
					ziel.Parent.MenuItems.Add(index, new DynamicMenuItem(reader.GetString("aText"), reader.GetString("aDll"), reader.GetString("aClass")));
				}
			}
		}

		/// <summary>The menu item the path names, or null.</summary>
		private static MenuItem Suchen(Menu menu, string[] pfad)
		{
			MenuItem gefunden = null;
			foreach (string teil in pfad)
			{
				gefunden = null;
				foreach (MenuItem mi in menu.MenuItems)
				{
					if (Regex.Replace(mi.Text, "&(?!&)", "") == teil)
					{
						gefunden = mi;
						break;
					}
				}
				if (gefunden == null)
					return null;
				menu = gefunden;
			}
			return gefunden;
		}
	}
}
