using System;
using System.IO;
using System.Windows.Forms;

namespace WindowsControlLibrary.Base
{
	/// <summary>Opens the online help: the manual's page for a form and a jump mark.</summary>
	public static class HilfeToolkit
	{
		private static string Datei(HandBuchTyp typ)
		{
			return Path.Combine(Application.StartupPath, "Hilfe", typ + ".chm");
		}

		public static void HilfeForm(Control parent, HandBuchTyp typ, string sprungmarke)
		{
			if (File.Exists(Datei(typ)))
				Help.ShowHelp(parent, Datei(typ), HelpNavigator.KeywordIndex, sprungmarke);
		}

		/// <summary>Shows which jump mark a form would open (help authoring aid).</summary>
		public static void SprungMarkenTest(HandBuchTyp typ, string formName, string sprungmarke)
		{
			MessageBox.Show(typ + ": " + formName + "#" + sprungmarke);
		}
	}
}
