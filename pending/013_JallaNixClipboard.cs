// Scaffold: classes of 013_JallaNixClipboard that joined code names, declared until 013_JallaNixClipboard joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace JallaNix.Clipboard
{
	public class ClipboardFormular : FenvitoBaseForm
	{
		public ClipboardFormular() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}
