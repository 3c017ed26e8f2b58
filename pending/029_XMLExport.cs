// Scaffold: classes of 029_XMLExport that joined code names, declared until 029_XMLExport joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace XMLExport.Dialoge
{
	public class XMLImportDialog : FenvitoBaseForm
	{
		public XMLImportDialog(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}
