using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Fenvito.Customizing.MenuConfig
{
	/// <summary>
	/// Adds the customer's own menu entries (table DynMenu) to the main menu. Each row names an
	/// existing entry by its path (texts without '&amp;', separated by '/'), whether the new entry
	/// goes below (bUnderneath=1) or above it, its text, and the DLL and class of the window it opens.
	/// </summary>
	public static class DynamicMenu
	{
		private const string menuSeparator = "/";

		public static void LoadMenu(MainMenu mainMenu)
		{
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aMenuPath, bUnderneath, aText, aDll, aClass FROM DynMenu"))
			{
				while (reader.Read())
				{
					MenuItem target = Find(mainMenu.MenuItems, reader.GetString("aMenuPath"));
					if (target == null)
						continue;
					string dll = reader.GetString("aDll");
					string cls = reader.GetString("aClass");
					MenuItem item = new MenuItem(reader.GetString("aText"), delegate { Open(dll, cls); });
					Menu parent = target.Parent;
					parent.MenuItems.Add(target.Index + (reader.GetString("bUnderneath") == "1" ? 1 : 0), item);
				}
			}
		}

		private static string Plain(string text)
		{
			return Regex.Replace(text, "&(?!&)", "");
		}

		private static MenuItem Find(Menu.MenuItemCollection items, string path)
		{
			string[] parts = path.Split(new string[] { menuSeparator }, StringSplitOptions.None);
			MenuItem found = null;
			foreach (string part in parts)
			{
				found = null;
				foreach (MenuItem mi in items)
					if (Plain(mi.Text) == part)
					{
						found = mi;
						break;
					}
				if (found == null)
					return null;
				items = found.MenuItems;
			}
			return found;
		}

		private static void Open(string dll, string cls)
		{
			Type t = Assembly.LoadFrom(dll).GetType(cls, true);
			Form f = (Form)Activator.CreateInstance(t);
			MdiHelper.AddChild(f);
		}
	}
}
