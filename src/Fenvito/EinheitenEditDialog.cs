/*
 * A plain form whose constructor sets only its caption; the units menu entry opens it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito
{
	public class EinheitenEditDialog : Form
	{
		public EinheitenEditDialog()
		{
			Text = "EinheitenEditDialog";
		}
	}
}
