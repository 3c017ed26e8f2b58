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

		public int AuftragNummer { get { throw new NotImplementedException(); } }
		public PPS.Fertigungsaufträge.Enum.FertigungsauftragArt Art { get { throw new NotImplementedException(); } }
		public PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus Status { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public WindowsControlLibrary.WertEinheit Sollmenge { get { throw new NotImplementedException(); } }
		public WindowsControlLibrary.WertEinheit Zusatzmenge { get { throw new NotImplementedException(); } }
		public WindowsControlLibrary.FenvitoDate WunschStart { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public WindowsControlLibrary.FenvitoDate WunschFertig { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public WindowsControlLibrary.FenvitoDate EinzusteuernBis { get { throw new NotImplementedException(); } }
		public WindowsControlLibrary.FenvitoDate EingesteuertAm { get { throw new NotImplementedException(); } }
		public WindowsControlLibrary.FenvitoDate FruehestensFertigAm { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public WindowsControlLibrary.FenvitoDate SpaetestensBeginnAm { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public WindowsControlLibrary.FenvitoDate FertiggestelltAm { get { throw new NotImplementedException(); } }
		public Fertigungsauftrag(int id) { throw new NotImplementedException(); }
		public bool QueryEditmode() { throw new NotImplementedException(); }
		public void LeaveEditmode() { throw new NotImplementedException(); }
		public FertigungsauftragPosition GetPosition(int fapID) { throw new NotImplementedException(); }
		public bool InEditFormGeladen { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public WindowsControlLibrary.MehrsprachenText LangText { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}

	public class FertigungsauftragPicker : WindowsControlLibrary.BasePicker
	{
		public FertigungsauftragPicker() { throw new NotImplementedException(); }
		public int AuftragID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Fertigungsauftrag Fertigungsauftrag { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int TextBoxWidth { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}

	public partial class FertigungsauftragEditForm : FenvitoBaseForm
	{
		public FertigungsauftragEditForm(Fertigungsauftrag aktAuftrag) : base(LizenzTyp.PPS, "") { throw new NotImplementedException(); }
	}

	public class FertigungsauftragFormular : Form
	{
		public FertigungsauftragFormular() { throw new NotImplementedException(); }
		public FertigungsauftragFormular(bool suche, string begriff, int[] suchStatus) { throw new NotImplementedException(); }
		public Fertigungsauftrag GewählterAuftrag { get { throw new NotImplementedException(); } }
	}

	public partial class FertigungsauftragPosition
	{
		public string PositionsNummer { get { throw new NotImplementedException(); } }

		public bool IstEigenfertigung { get { throw new NotImplementedException(); } }

		public PPS.Planung.Technologien.TechnologiePosition TechPosition { get { throw new NotImplementedException(); } }

		public PPS.Planung.Technologien.PositionsTyp Typ { get { throw new NotImplementedException(); } }

		public int TechPosMatZuordnungID { get { throw new NotImplementedException(); } }

		public ArtikelModul.Artikel WaWiArtikel { get { throw new NotImplementedException(); } }

		public string Bezeichnung { get { throw new NotImplementedException(); } }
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
	public partial class Plantafel : Form
	{
		public Plantafel() { throw new NotImplementedException(); }
		public Plantafel(bool OnlyRead) { throw new NotImplementedException(); }
		internal PPS.Fertigungsaufträge.Fertigungsauftrag EinplanAuftrag { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}


namespace PPS.Planung.Technologien
{
	public partial class Technologie
	{
		public Technologie(int id) { throw new NotImplementedException(); }
		public Technologie(ArtikelModul.Artikel artikel) { throw new NotImplementedException(); }
		public Technologie(bool neu) { throw new NotImplementedException(); }
		public bool QueryEditmode() { throw new NotImplementedException(); }
		public void LeaveEditmode() { throw new NotImplementedException(); }
		public void Save() { throw new NotImplementedException(); }
		public void Delete() { throw new NotImplementedException(); }
		public WindowsControlLibrary.WertEinheit Losgröße { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Benutzerverwaltung.User Bearbeiter { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public PPS.Enumerations.TechnologieStatus Status { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Beschreibung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Bezeichnung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Nummer { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int ID { get { throw new NotImplementedException(); } }
		public TechnologiepositionCollection Positioncollection { get { throw new NotImplementedException(); } }
		public static bool IsGUID(string nummer) { throw new NotImplementedException(); }
		public static bool GetPfad(int techid, ref string Pfad) { throw new NotImplementedException(); }
	}

	public partial class TechnologiepositionCollection
	{
		public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
		public void UpdateSinglePosition(TechnologiePosition position, bool neu) { throw new NotImplementedException(); }
	}

	public abstract partial class MatZuordnungBase
	{
		public abstract int VariantenID { get; set; }
		public int MatZuOrdnungID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}

	public partial class TechnologiePosition
	{
		public TechPosMaterialCollection MaterialCollection { get { throw new NotImplementedException(); } }
		public TechPosBaugruppenCollection BaugruppenCollection { get { throw new NotImplementedException(); } }
		public TechnologiePosition(TechnologiepositionCollection collection, Technologie technologie) { throw new NotImplementedException(); }
		public PPS.Planung.Arbeitsgänge.Arbeitsgang Arbeitsgang { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int PositionsNummer { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int KomponentID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal MengeVar { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public WindowsControlLibrary.WertEinheit BenötigteMenge { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool CanEigenleistung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}

	public partial class TechPosMaterialCollection
	{
		public int Count { get { throw new NotImplementedException(); } }
		public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
	}

	public partial class TechPosBaugruppenCollection
	{
		public int Count { get { throw new NotImplementedException(); } }
		public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
	}

	public partial class MaterialPosition : MatZuordnungBase
	{
		public override int VariantenID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}

	public partial class BaugruppenPosition : MatZuordnungBase
	{
		public Technologie Technologie { get { throw new NotImplementedException(); } }
		public override int VariantenID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}


	public partial class TechnologieEditForm : Form
	{
		public TechnologieEditForm(Technologie technologie) { throw new NotImplementedException(); }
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





}

namespace PPS.Ressourcen.Pool
{

}

namespace PPS.Ressourcen.RessLaufkarten
{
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

namespace PPS.Planung.Arbeitsgänge
{

	public class ArbeitsgangFormular : FenvitoBaseForm
	{
		public ArbeitsgangFormular() : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
		public ArbeitsgangFormular(bool suche, string nummer) : base(LizenzTyp.PPS, "")
		{
			throw new NotImplementedException();
		}
		public Arbeitsgang GewaehlterArbeitsgang() { throw new NotImplementedException(); }
	}
}

namespace PPS.Planung.Arbeitsgänge
{
	public class ArbeitsgangPicker : WindowsControlLibrary.BasePicker
	{
		public Arbeitsgang Arbeitsgang { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string ArbeitsgangNummer { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PPS.Fertigungsaufträge.BDE
{
	public class ZeiterfassungAbschließenDlg : FenvitoDialog
	{
		public ZeiterfassungAbschließenDlg(FertigungsauftragPosition fap, PPS.Ressourcen.Arbeitskraft arbeitskraft, PPS.Ressourcen.Maschine maschine, string faBez, bool editMode) { throw new NotImplementedException(); }
	}
}

namespace PPS.Ressourcen.Kapazitätsübersicht
{
	public class Kapazitätressourcenauslastung
	{
		public Kapazitätressourcenauslastung() { throw new NotImplementedException(); }
		public ArrayList InitKapazitätressourcenauslastung(IRessourcenInterface ressourcenInterface, FenvitoDatePicker tmpDatePicker) { throw new NotImplementedException(); }
		public int HöchstWochenKapa(ArrayList aktarray) { throw new NotImplementedException(); }
		public void InitKapazitätMonatauslastung(IRessourcenInterface ressourcenInterface, FenvitoDate tmpDate) { throw new NotImplementedException(); }
		public DateTime Wochenbeginn(FenvitoDatePicker tmpDatepicker) { throw new NotImplementedException(); }
	}
}

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert
{
	using PPS.Planung.Technologien;
	public partial class AutoDispo
	{
		public static void UpdateDisposition(TechnologiePosition techPos, int faID, DateTime benötigtBis) { throw new NotImplementedException(); }
	}
}

namespace PPS.Planung.Technologien
{
	public partial class BedingungPosition
	{
	}
}

// Capacity planning (issue 17) calls these members of the orders and technologies (issues 15, 16).
namespace PPS.Planung.Technologien
{
	using ArtikelModul;
	using Benutzerverwaltung;
	using Fenvito.Globalization;
	using PPS.Enumerations;
	using PPS.Planung.Arbeitsgänge;
	using System.Collections;
	using System.Data.Common;
	using System.Data;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary;
	public partial class BaugruppenPosition
	{
		public string Bezeichnung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool CanEigenleistung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int TechnologieID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PPS.Planung.Technologien
{
	using Benutzerverwaltung;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary;
	public partial class BedingungPosition
	{
		public BedingungsTyp BedTyp { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal BedWertProzent { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int PositionID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PPS.Fertigungsaufträge
{
	using ArtikelModul;
	using Benutzerverwaltung;
	using CallaTia;
	using Fenvito.Customizing;
	using Fenvito.Data;
	using Fenvito.Globalization;
	using LagerModul;
	using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
	using PPS.Fertigungsaufträge.Enum;
	using PPS.Fertigungsaufträge.Lagerverwaltung;
	using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
	using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
	using PPS.Planung.Kapazitätsplanung.Einplanung;
	using PPS.Planung.Kapazitätsplanung;
	using PPS.Planung.Technologien.Kalkulation;
	using PPS.Planung.Technologien;
	using PPS.Planung;
	using System.Collections.Generic;
	using System.Collections;
	using System.Data;
	using System.Windows.Forms;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary.Logging;
	using WindowsControlLibrary;
	public partial class Fertigungsauftrag
	{
		public BelegZuordnungCollection BelegZuordnungCollection { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool Editiermodus { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public FertigungsauftragTyp Fertigungsauftragtyp { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Fertigungsauftrag GetUnterAuftrag(int TechPosMatZuoID) { throw new NotImplementedException(); }
		public FertigungsauftragPosition HauptPosition { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public WertEinheit MengeGesamt { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public void Save() { throw new NotImplementedException(); }
		public Technologie Technologie { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string VolleNummer { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PPS.Fertigungsaufträge
{
	using ArtikelModul;
	using Benutzerverwaltung;
	using Fenvito.Globalization;
	using FiBuModul;
	using GeschäftspartnerModul;
	using LagerModul;
	using PPS.Fertigungsaufträge.Enum;
	using PPS.Planung.Arbeitsgänge;
	using PPS.Planung.Technologien;
	using PPS.Ressourcen.Pool;
	using PPS.Ressourcen;
	using ProjektModul;
	using System.Collections;
	using System.Data;
	using System.Windows.Forms;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary.SpecialControls;
	using WindowsControlLibrary;
	public partial class FertigungsauftragPosition
	{
		public static int GetAGFAPID(int techPosID, int faidID) { throw new NotImplementedException(); }
		public static string GetAGFAPNummer(int techPosID, int faidID) { throw new NotImplementedException(); }
		public WindowsControlLibrary.WertEinheit Gutmenge { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int KomponentenID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal MengeAGSoll { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public WindowsControlLibrary.WertEinheit SollMenge { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int TechPosID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public ArrayList UnterPositionen { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PPS.Planung.Technologien
{
	using ArtikelModul;
	using Benutzerverwaltung;
	using Fenvito.Globalization;
	using LagerModul;
	using PPS.Enumerations;
	using System.Text;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary;
	public partial class MatZuordnungBase
	{
		public string Bezeichnung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PPS.Planung.Technologien
{
	using ArtikelModul;
	using Benutzerverwaltung;
	using Fenvito.Globalization;
	using GeschäftspartnerModul;
	using LieferantenModul;
	using PPS.Data;
	using PPS.Planung.Arbeitsgänge;
	using StücklistenModul;
	using System.Data;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary;
	public partial class MaterialPosition
	{
		public Artikel Artikel { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Bezeichnung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool IsDirektArtikel { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int LieferantID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PPS.Planung.Technologien
{
	using Fenvito.Globalization;
	using PPS.Planung.Arbeitsgänge;
	using System.Collections.Generic;
	using System.Collections;
	using System.Data;
	using System.Diagnostics;
	using System.Windows.Forms;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary;
	public partial class Technologie
	{
		public ArtikelModul.BasisArtikel BasisArtikel { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PPS.Planung.Technologien
{
	using Benutzerverwaltung;
	using Fenvito.Customizing;
	using Fenvito.Interfaces;
	using NPlot.Windows;
	using PPS.Planung.Arbeitsgänge;
	using System.Collections;
	using System.Linq;
	using System.Text;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary;
	public partial class TechnologiePosition
	{
		public BedingungCollection BedingungCollection { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool CanFremdleistung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public FremdleistungTechPos FLTechPos { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int ID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int PosID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Technologie Technologie { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PPS.Planung.Technologien
{
	using Benutzerverwaltung;
	using Fenvito.Globalization;
	using System.Collections.Generic;
	using System.Collections;
	using System.Data.OleDb;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary.Logging;
	public partial class TechnologiepositionCollection
	{
		public int Count { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PPS.Planung.Technologien
{
	public partial class BedingungsTyp
	{
	}

	public partial class BedingungCollection
	{
	}

	public partial class FremdleistungTechPos
	{
	}
}

namespace PPS.Fertigungsaufträge
{
	public partial class BelegZuordnungCollection
	{
	}
}
namespace PPS.Planung.Technologien
{
	public partial class BedingungCollection
	{
		public int Count { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PPS.Planung.Technologien
{
	public partial class BedingungsTyp
	{
		public static BedingungsTyp Gleichzeitig { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public static BedingungsTyp ProzentFertig { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PPS.Fertigungsaufträge
{
	public partial class FertigungsauftragPosition
	{
		public int ID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string PositionsNummerText { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PPS.Planung.Technologien
{
	public partial class FremdleistungTechPos
	{
		public WertEinheit Vorlaufzeit { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PPS.Planung.Technologien
{
	public abstract partial class MatZuordnungBase
	{
		public LagerModul.LagerBereich GetLagerBereich() { throw new NotImplementedException(); }
	}

	public partial class TechnologiepositionCollection
	{
		public TechnologiePosition this[int index] { get { throw new NotImplementedException(); } }
	}

	public class MengenAuswertControl : UserControl
	{
		public static decimal BerechneMaterialverfügbarkeitFIFO(int matPosID, PPS.Fertigungsaufträge.Fertigungsauftrag auftrag, ArtikelModul.Artikel artikel, decimal entnahmeMenge, decimal lagerMenge, bool bStartDatum, LagerModul.Lager lager, out decimal mengeMerken) { throw new NotImplementedException(); }
	}
}

namespace PPS.Fertigungsaufträge
{
	public partial class Fertigungsauftrag
	{
		public void Save(bool reload, bool saveua, bool savePos) { throw new NotImplementedException(); }
	}

	public class FAStatiChanger
	{
		public static void Erstellt2Terminiert(Fertigungsauftrag fa) { throw new NotImplementedException(); }
		public static void Ausgesteuert2Terminiert(Fertigungsauftrag fa) { throw new NotImplementedException(); }
		public static void Terminiert2Erstellt(Fertigungsauftrag fa) { throw new NotImplementedException(); }
	}

	public partial class BelegZuordnung
	{
	}
}

namespace PPS.Planung.Technologien
{
	public partial class BedingungCollection
	{
		public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
	}
}

namespace PPS.Fertigungsaufträge
{
	public partial class BelegZuordnungCollection
	{
		public System.Collections.IEnumerator GetEnumerator() { throw new NotImplementedException(); }
	}

	public partial class BelegZuordnung
	{
		public WindowsControlLibrary.WertEinheit Menge { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public WindowsControlLibrary.WertEinheit ZusatzMenge { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public long BelegNummer { get { throw new NotImplementedException(); } }
		public WindowsControlLibrary.FenvitoDate AngebotLieferFrist { get { throw new NotImplementedException(); } }
		public string KundenBez { get { throw new NotImplementedException(); } }
	}
}

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
	using System.Collections.Generic;
	// The manual control centre's assignment (issue 17): its files stay out until its drawing panel and dialogs join.
	public partial class LEFzuordnung
	{
		public static List<LEFzuordnung> QuickSort(IList<LEFzuordnung> list, LEFsortierung sortierung) { throw new NotImplementedException(); }
		public int LefMaschineID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public DateTime StartZeitUTC { get { throw new NotImplementedException(); } }
		public DateTime EndeZeitUTC { get { throw new NotImplementedException(); } }
		public int AnzahlMitarbeiter { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp BearbTyp { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int BruttoMinutenVonBis(DateTime utcVon, DateTime utcBis) { throw new NotImplementedException(); }
		public int FapAgID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public PPS.Fertigungsaufträge.Enum.FertigungsauftragTyp FertigungsauftragTyp { get { throw new NotImplementedException(); } }
		public bool IsEigenleistung { get { throw new NotImplementedException(); } }
		public static IList<LEFzuordnung> LadeEinträgeMaschine(DateTime vonLokal, DateTime bisLokal, int lefMaschID, SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFfehlerArbeitsgang> meldungsListe, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.IFertigungsauftragGetter faGetter, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEFNutzereinstellungen nutzerEinstellungen) { throw new NotImplementedException(); }
		public int NettoMinutenVonBis(DateTime utcVon, DateTime utcBis) { throw new NotImplementedException(); }
		public int LefAblageID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int WaWiAngebotPositionID { get { throw new NotImplementedException(); } }
		public int NettoMinutenLautAG { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}
