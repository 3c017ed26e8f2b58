// Scaffold: the classes of 021_PIMModul that joined code names, until that part joins (issue 8).
using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

using System.Collections;
using System.Windows.Forms;
using CallaTia;
namespace PIMModul
{
	public class Termin
	{
		public Termin(User user) { throw new NotImplementedException(); }
		public TeilnehmerTyp TeilnehmerTyp { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Priorität Priorität { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int Dringlichkeit { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public DateTime TerminBeginn { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public DateTime TerminEnde { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public FenvitoDate TerminErinnerung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Bemerkungen { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool Erledigt { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool Erinnerung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool Sound { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool Periodisch { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public void Save() { throw new NotImplementedException(); }
		public bool QueryEditmode() { throw new NotImplementedException(); }
		public void LeaveEditmode() { throw new NotImplementedException(); }
	}
}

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
