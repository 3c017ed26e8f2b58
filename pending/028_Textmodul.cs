// Scaffold: classes of 028_Textmodul that joined code names, declared until 028_Textmodul joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Textmodul
{
	public class TextBaustein
	{
		public TextBaustein(User user, int id)
		{
			throw new NotImplementedException();
		}
	}

	public class TextModulFormular : FenvitoBaseForm
	{
		public TextModulFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}
