using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito.Berichtsgenerator
{
	/// <summary>The report generator for one kind of data (Modul), under the licence given.</summary>
	public class BerichtsgeneratorForm : FenvitoBaseForm
	{
		public BerichtsgeneratorForm(Modul modul, LizenzTyp lizenz, string recht) : base(lizenz, recht)
		{
			Text = "BerichtsgeneratorForm";
		}
	}
}
