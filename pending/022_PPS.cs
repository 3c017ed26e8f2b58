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
		public PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus Status { get { throw new NotImplementedException(); } }
		public WindowsControlLibrary.WertEinheit Sollmenge { get { throw new NotImplementedException(); } }
		public WindowsControlLibrary.WertEinheit Zusatzmenge { get { throw new NotImplementedException(); } }
		public WindowsControlLibrary.FenvitoDate WunschStart { get { throw new NotImplementedException(); } }
		public WindowsControlLibrary.FenvitoDate WunschFertig { get { throw new NotImplementedException(); } }
		public WindowsControlLibrary.FenvitoDate EinzusteuernBis { get { throw new NotImplementedException(); } }
		public WindowsControlLibrary.FenvitoDate EingesteuertAm { get { throw new NotImplementedException(); } }
		public WindowsControlLibrary.FenvitoDate FruehestensFertigAm { get { throw new NotImplementedException(); } }
		public WindowsControlLibrary.FenvitoDate SpaetestensBeginnAm { get { throw new NotImplementedException(); } }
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
	public class Plantafel : Form
	{
		public Plantafel() { throw new NotImplementedException(); }
		public Plantafel(bool OnlyRead) { throw new NotImplementedException(); }
	}
}


namespace PPS.Planung.Technologien.Zeitplanung
{
	public class ZeitPlanungObjekt
	{
		public ZeitPlanungObjekt(IRessourcenInterface ressource) { throw new NotImplementedException(); }
		public ZeitmodellCollection ZeitmodellCollection { get { throw new NotImplementedException(); } }
	}

	public class ZeitmodellCollection
	{
		public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
	}

	public class Zeitmodell
	{
		public DateTime Beginn { get { throw new NotImplementedException(); } }
		public EinsatzplanungCollection EinsatzplanungCollection { get { throw new NotImplementedException(); } }
		public bool IsAktuell(DateTime datumAb) { throw new NotImplementedException(); }
		public int AbstandWochen(DateTime aktDatum, DateTime schichtDatum) { throw new NotImplementedException(); }
		public int AktWoNummer(int abstand) { throw new NotImplementedException(); }
	}

	public class EinsatzplanungCollection
	{
		public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
	}

	public class EinsatzplanungObjekt
	{
		public int WoNr { get { throw new NotImplementedException(); } }
		public int WoTag { get { throw new NotImplementedException(); } }
		public Betriebskalender.Betriebskalender.Betriebskalendar AktSchicht { get { throw new NotImplementedException(); } }
	}
}




namespace PPS.Planung.Technologien
{
	public class Technologie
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

	public class TechnologiepositionCollection
	{
		public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
		public int Count { get { throw new NotImplementedException(); } }
		public void UpdateSinglePosition(TechnologiePosition position, bool neu) { throw new NotImplementedException(); }
	}

	public abstract class MatZuordnungBase
	{
		public abstract int VariantenID { get; set; }
		public int MatZuOrdnungID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}

	public class TechnologiePosition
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

	public class TechPosMaterialCollection
	{
		public int Count { get { throw new NotImplementedException(); } }
		public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
	}

	public class TechPosBaugruppenCollection
	{
		public int Count { get { throw new NotImplementedException(); } }
		public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
	}

	public class MaterialPosition : MatZuordnungBase
	{
		public override int VariantenID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}

	public class BaugruppenPosition : MatZuordnungBase
	{
		public Technologie Technologie { get { throw new NotImplementedException(); } }
		public override int VariantenID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}


	public partial class TechnologieEditForm : Form
	{
		public TechnologieEditForm(Technologie technologie) { throw new NotImplementedException(); }
	}
}

namespace PPS.Planung.Kapazitätsplanung
{
	public enum Materialplanungstyp {aus, vorlauf, bestellungen, bestellungenBestätigt}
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
