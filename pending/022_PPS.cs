// Classes of 022_PPS that joined parts name, until 022_PPS joins (issues 14-17).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
	public partial class Fertigungsauftrag
	{
		public int ID { get { throw new NotImplementedException(); } }

		public ArrayList GetAllePositionen(ArrayList typen) { throw new NotImplementedException(); }
	}

	public partial class FertigungsauftragPosition
	{
		public string PositionsNummer { get { throw new NotImplementedException(); } }

		public bool IstEigenfertigung { get { throw new NotImplementedException(); } }

		public string Bezeichnung { get { throw new NotImplementedException(); } }
	}
}

namespace PPS.Planung.Technologien
{
	public class PositionsTyp : WindowsControlLibrary.EnumWrapper
	{
		private PositionsTyp(int val, string bez) : base(val, bez) { }

		public static PositionsTyp Arbeitsgang = new PositionsTyp(1, "Arbeitsgang");
		public static PositionsTyp Material = new PositionsTyp(6, "Material");
	}
}

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	public partial class LeitstandEinzelfertigungFormular : Form
	{
		public LeitstandEinzelfertigungFormular() { throw new NotImplementedException(); }
		public LeitstandEinzelfertigungFormular(bool nurTerminal) { throw new NotImplementedException(); }
	}
}

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	public class Plantafel : Form
	{
		public Plantafel() { throw new NotImplementedException(); }
		public Plantafel(bool OnlyRead) { throw new NotImplementedException(); }
	}
}

namespace PPS.Planung.Arbeitsgänge
{
	public class Arbeitsgang
	{
		public Arbeitsgang(int id) { throw new NotImplementedException(); }
		public bool QueryEditmode() { throw new NotImplementedException(); }
		public void LeaveEditmode() { throw new NotImplementedException(); }
	}

	public class ArbeitsgangPicker : WindowsControlLibrary.BasePicker
	{
		public Arbeitsgang Arbeitsgang { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string ArbeitsgangNummer { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PPS
{
	public interface IRessourcenInterface : WindowsControlLibrary.IDatensatz, WindowsControlLibrary.IDatabaseRow
	{
	}

	public class RessourcenPicker : WindowsControlLibrary.BasePicker
	{
		public IRessourcenInterface Ressource { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string RessourcenNummer { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public WindowsControlLibrary.SpecialControls.StrukturTyp Typ { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PPS.Ressourcen
{
	public class Maschine : PPS.IRessourcenInterface
	{
		public Maschine(int id) { throw new NotImplementedException(); }
		public bool QueryEditmode() { throw new NotImplementedException(); }
		public void LeaveEditmode() { throw new NotImplementedException(); }
		public int ID { get { throw new NotImplementedException(); } }
		public bool IsNew { get { throw new NotImplementedException(); } }
		public bool Modified { get { throw new NotImplementedException(); } }
		public void Save() { throw new NotImplementedException(); }
		public void Reject() { throw new NotImplementedException(); }
		public void SetModified() { throw new NotImplementedException(); }
	}

	// No part of the first commit holds Werkzeug; it belongs to 022's namespace PPS.Ressourcen.
	public class Werkzeug : PPS.IRessourcenInterface
	{
		public Werkzeug(int id) { throw new NotImplementedException(); }
		public int ID { get { throw new NotImplementedException(); } }
		public bool IsNew { get { throw new NotImplementedException(); } }
		public bool Modified { get { throw new NotImplementedException(); } }
		public void Save() { throw new NotImplementedException(); }
		public void Reject() { throw new NotImplementedException(); }
		public void SetModified() { throw new NotImplementedException(); }
	}
}

namespace PPS
{
	public class BaugruppenReferenzKorrekturForm : FenvitoBaseForm
	{
		public BaugruppenReferenzKorrekturForm() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}

	public class Mehrfachkalk : FenvitoBaseForm
	{
		public Mehrfachkalk() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}

	public class PPSEinrichtungForm : FenvitoBaseForm
	{
		public PPSEinrichtungForm() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}

	public class PPSKorrektur : FenvitoBaseForm
	{
		public PPSKorrektur() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}

	public class PPS_MigrationForm : FenvitoBaseForm
	{
		public PPS_MigrationForm() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace PPS.Fertigungsaufträge
{
	public class FertigungsauftragFormular : FenvitoBaseForm
	{
		public FertigungsauftragFormular() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}

	public class FertigungsaufträgeLöschenDlg : FenvitoBaseForm
	{
		public FertigungsaufträgeLöschenDlg() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}

	public class ProduktionsListenForm : FenvitoBaseForm
	{
		public ProduktionsListenForm() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}

	public class SollIstVergleichFormular : FenvitoBaseForm
	{
		public SollIstVergleichFormular() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace PPS.Fertigungsaufträge.BDE
{
	public class BDEKorrekturDialog : FenvitoBaseForm
	{
		public BDEKorrekturDialog() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}

	public class Schnellerfassung : FenvitoBaseForm
	{
		public Schnellerfassung() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	public class EinlagerungsverwaltungFormular : FenvitoBaseForm
	{
		public EinlagerungsverwaltungFormular() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}

	public class MaterialentnahmeFormular : FenvitoBaseForm
	{
		public MaterialentnahmeFormular() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}

	public class MaterialentnahmeKorrekturFormular : FenvitoBaseForm
	{
		public MaterialentnahmeKorrekturFormular() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	public class Materialentnahmeschein
	{
		public static void KorrigiereReservierungen()
		{
			throw new NotImplementedException();
		}
	}
}

namespace PPS.Planung.Arbeitsgänge
{

	public class ArbeitsgangFormular : FenvitoBaseForm
	{
		public ArbeitsgangFormular() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace PPS.Planung.Kapazitätsplanung
{
	public class GrobplanungFormular : FenvitoBaseForm
	{
		public GrobplanungFormular() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
}

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
}

namespace PPS.Planung.Technologien
{
	public class FremdleistungenkorrekturDialog : FenvitoBaseForm
	{
		public FremdleistungenkorrekturDialog() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}

	public class TechnologieFormular : FenvitoBaseForm
	{
		public TechnologieFormular() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}

	public class VerantwortungsBereichÜbersichtFormular : FenvitoBaseForm
	{
		public VerantwortungsBereichÜbersichtFormular() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace PPS.Planung.Technologien.Kalkulation
{
	public class KalkSchemaForm : FenvitoBaseForm
	{
		public KalkSchemaForm() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace PPS.Ressourcen
{
	public class ArbeitskraftFormular : FenvitoBaseForm
	{
		public ArbeitskraftFormular() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}

	public class ArbeitskraftGruppeFormular : FenvitoBaseForm
	{
		public ArbeitskraftGruppeFormular() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}


	public class MaschinenFormular : FenvitoBaseForm
	{
		public MaschinenFormular() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}

	public class WerkbereichFormular : FenvitoBaseForm
	{
		public WerkbereichFormular() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}

	public class WerkzeugeFormular : FenvitoBaseForm
	{
		public WerkzeugeFormular() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace PPS.Ressourcen.Pool
{
	// The first commit's PoolTyp has MaschinenPool and LohnPool; 012 names Maschinenpool and Arbeitsplatzpool.
	public enum PoolTyp
	{
		MaschinenPool = 0,
		LohnPool = 1,
		Maschinenpool,
		Arbeitsplatzpool
	}

	public class ResPoolFormular : FenvitoBaseForm
	{
		public static readonly string TextArbeitskraftpools = null;
		public static readonly string TextMaschinenpools = null;

		public ResPoolFormular(PoolTyp poolTyp) : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace PPS.Ressourcen.RessLaufkarten
{
	public class RessLaufkartenDialog : FenvitoBaseForm
	{
		public RessLaufkartenDialog() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace PPS.Stammdaten
{
	public class MaterialFormular : FenvitoBaseForm
	{
		public MaterialFormular(ArtikelModul.Suche.SuchePPSinWaWi suchePPSinWaWi, string text, bool flag) : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}
}
