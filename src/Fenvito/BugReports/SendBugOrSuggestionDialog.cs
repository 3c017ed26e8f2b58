using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito.BugReports
{
	/// <summary>Lets the user describe a fault or a wish and send it to the dealer. Only one is open at a time.</summary>
	public class SendBugOrSuggestionDialog : Form
	{
		private static SendBugOrSuggestionDialog instanz;

		public SendBugOrSuggestionDialog()
		{
			Text = "Fehlerbericht / Verbesserungsvorschlag";
			instanz = this;
			FormClosed += delegate { instanz = null; };
		}

		/// <summary>A dialog of this kind is open.</summary>
		public static bool InstanzExistiert { get { return instanz != null; } }
	}
}
