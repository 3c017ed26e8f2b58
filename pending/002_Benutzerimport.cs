// Scaffold: classes of 002_Benutzerimport that joined code names, declared until 002_Benutzerimport joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Benutzerimport.Base
{
	public enum ImportModus
	{
		Optional
	}
}

namespace Benutzerimport.Dialoge
{
	public class ImportDialog : FenvitoBaseForm
	{
		public ImportDialog(User user, Benutzerimport.Base.ImportModus importModus) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}
