/*
 * A plain form whose constructor takes a user and sets only the caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito
{
	public class KategorienEditDialog : Form
	{
		public KategorienEditDialog(User user)
		{
			Text = "KategorienEditDialog";
		}
	}
}
