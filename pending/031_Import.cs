// Scaffold: classes of 031_Import that joined code names, declared until 031_Import joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Import
{
	public class ImportFormular : FenvitoBaseForm
	{
		public ImportFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}
