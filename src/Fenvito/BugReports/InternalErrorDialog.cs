/*
 * Error dialog built from an exception and handle information; its constructor sets only the
 * caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito.BugReports
{
	public class InternalErrorDialog : Form
	{
		public InternalErrorDialog(Exception exception, string handleInfo)
		{
			Text = "InternalErrorDialog";
		}
	}
}
