// Scaffold: classes of 010_EDIFACT that joined code names, declared until 010_EDIFACT joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace EDIFACT
{
	public class EdifactExportDialog : FenvitoBaseForm
	{
		public EdifactExportDialog(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}

		public EdifactExportDialog(User user, BelegeModul.IBeleg beleg) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}

	public class EdifactSchnittstellenDialog : FenvitoBaseForm
	{
		public EdifactSchnittstellenDialog() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}

	public class SchnittstellenEditor : FenvitoBaseForm
	{
		public SchnittstellenEditor(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}

namespace EDIFACT.Tools
{
	public class VerzeichnisseEintragenDialog : FenvitoBaseForm
	{
		public VerzeichnisseEintragenDialog(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}
