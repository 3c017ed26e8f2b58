// Scaffold: classes of 022_PPS that joined code names, declared until 022_PPS joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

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
	public class Arbeitsgang
	{
		public Arbeitsgang(int id)
		{
			throw new NotImplementedException();
		}

		public bool QueryEditmode()
		{
			throw new NotImplementedException();
		}

		public void LeaveEditmode()
		{
			throw new NotImplementedException();
		}
	}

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
	public class Plantafel : FenvitoBaseForm
	{
		public Plantafel() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	public class LeitstandEinzelfertigungFormular : FenvitoBaseForm
	{
		public LeitstandEinzelfertigungFormular() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
	}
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

	public class Maschine
	{
		public bool QueryEditmode()
		{
			throw new NotImplementedException();
		}

		public void LeaveEditmode()
		{
			throw new NotImplementedException();
		}

		public Maschine(int id)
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
