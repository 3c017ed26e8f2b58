// Scaffold: classes of 015_Import that joined code names, declared until 015_Import joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Import.FenvitoProjektTechnologieImport
{
	public class TechnologieImportFormular : FenvitoBaseForm
	{
		public TechnologieImportFormular() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}
