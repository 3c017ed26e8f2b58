using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace Fenvito.Customizing.MenuConfig
{
	/// <summary>
	/// A menu entry of table DynMenu in the main window's menu: clicked, it creates the class
	/// aClass from the plugin file aDll and shows it in the main window.
	/// </summary>
	public class DynamicMenuItem : MenuItem
	{
		public readonly string Dll;
		public readonly string Klasse;

		public DynamicMenuItem(string text, string dll, string klasse) : base(text)
		{
			Dll = dll;
			Klasse = klasse;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			try
			{
				string pfad = Path.IsPathRooted(Dll) ? Dll : Path.Combine(Application.StartupPath, Dll);
				object o = Assembly.LoadFrom(pfad).CreateInstance(Klasse);
				if (o == null)
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Klasse {0} wurde in {1} nicht gefunden.", Klasse, Dll));
				Form f = o as Form;
				if (f != null)
				{
					if (FenvitoBaseForm.MainWindow != null && FenvitoBaseForm.MainWindow.IsMdiContainer)
						f.MdiParent = FenvitoBaseForm.MainWindow;
					f.Show();
				}
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}
	}
}
