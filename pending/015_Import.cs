// Scaffold: the classes of 015_Import's files still left out of the build that joined code names, until they join (issue 12).
using System;
using System.Windows.Forms;

namespace Import.FenvitoProjektTechnologieImport
{
	public class TechnologieImportFormular : WindowsControlLibrary.FenvitoBaseForm
	{
		public TechnologieImportFormular() : base(CallaTia.LizenzTyp.PPS, "") { throw new NotImplementedException(); }
	}
}
