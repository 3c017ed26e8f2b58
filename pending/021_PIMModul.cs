// Scaffold: classes of 021_PIMModul that joined code names, declared until 021_PIMModul joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace PIMModul
{
	public class TermineFormular : FenvitoBaseForm
	{
		public TermineFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}

namespace PIMModul.Erinnerung
{
	public class DialogManager
	{
		public PIMModul.Nachrichten.NachrichtenWindow NachrichtenWindow
		{
			get { throw new NotImplementedException(); }
		}

		public DialogManager(User user, System.Windows.Forms.Timer timer)
		{
			throw new NotImplementedException();
		}
	}

	public class FenvitoEinrichtungDialog : FenvitoBaseForm
	{
		public FenvitoEinrichtungDialog() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace PIMModul.Nachrichten
{
	public class NachrichtenWindow : FenvitoBaseForm
	{
		public event EventHandler Änderung;

		public int AnzahlTermine
		{
			get { throw new NotImplementedException(); }
		}

		public void Anzeigen()
		{
			throw new NotImplementedException();
		}

		public NachrichtenWindow() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}
