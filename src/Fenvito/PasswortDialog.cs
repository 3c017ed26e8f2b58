/*
 * A bare Windows Forms dialog whose constructor only sets its window caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito
{
	public class PasswortDialog : Form
	{
		public PasswortDialog(string text)
		{
			Text = "PasswortDialog";
		}
	}
}
