/*
 * About dialog built from a customer, a licence number and a key server address; its constructor
 * sets only the caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito
{
	public class AboutDialog : Form
	{
		public AboutDialog(string kunde, string lizenzNr, string keyServerAdresse)
		{
			Text = "AboutDialog";
		}
	}
}
