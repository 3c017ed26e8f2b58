using System;
using System.Windows.Forms;
using Benutzerverwaltung;

namespace Fenvito
{
	public partial class MainWindow
	{
		/// <summary>
		/// The program's start: the crash, idle and thread-exit handlers are hooked, the login
		/// (Startseite) is shown, and after a login the main window is initialised with the user and
		/// run. When the initialisation fails (e.g. the licence is refused) the program ends.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
			User user;
			using (Startseite start = new Startseite(false))
			{
				if (start.ShowDialog() != DialogResult.OK)
					return;
				user = start.User;
			}
			MainWindow mw = new MainWindow();
			Application.Idle += new EventHandler(mw.Application_Idle);
			Application.ThreadExit += new EventHandler(mw.Application_ThreadExit);
			if (mw.MainWindow_Init(user))
				Application.Run(mw);
		}
	}
}
