// Scaffold: the classes of 025_BuchungModul that joined code names, until that part joins.
using System;
using WindowsControlLibrary;
using GeschäftspartnerModul;
using BankenModul;
using WährungsModul;
using WindowsControlLibrary.Data;

namespace BuchungModul
{
	public class OffenePosten : ILockableDatensatz
	{
		public bool Modified { get { throw new NotImplementedException(); } }
		public bool IsNew { get { throw new NotImplementedException(); } }
		public void SetModified() { throw new NotImplementedException(); }
		public OffenePosten(Benutzerverwaltung.User user, int opID) { throw new NotImplementedException(); }
		public int ID { get { throw new NotImplementedException(); } }
		public Geschäftspartner Geschäftspartner { get { throw new NotImplementedException(); } }
		public string BelegnummerFürVerwendungszweck { get { throw new NotImplementedException(); } }
		public FenvitoDate DatumBeleg { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal SkontoAbzug { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal ZahlungsBetrag { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string VerwZweck1 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string VerwZweck2 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string VerwZweck3 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string VerwZweck4 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Bankverbindung Bankverbindung { get { throw new NotImplementedException(); } }
		public AuslandsZV AuslandsZV { get { throw new NotImplementedException(); } }
		public decimal WertAnzeigen(decimal wert, int währungsNKS, bool istFremdwährung) { throw new NotImplementedException(); }
		public WindowsControlLibrary.ZahlungsArt ZahlungsArt { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal Restbetrag { get { throw new NotImplementedException(); } }
		public string KontoNr { get { throw new NotImplementedException(); } }
		public string BelegNr1 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public FenvitoDate DatumMitSkonto1 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public FenvitoDate DatumMitSkonto2 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal SkontoBetrag1 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal SkontoBetrag2 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool ZahlungGesperrt { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool ZVSammel { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public void Save() { throw new NotImplementedException(); }
		public bool QueryEditmode() { throw new NotImplementedException(); }
		public void LeaveEditmode() { throw new NotImplementedException(); }
	}

	public class Zahlung
	{
		public Zahlung(Benutzerverwaltung.User user, ZahlungsArt zahlungsArt) { throw new NotImplementedException(); }
		public Zahlung(Benutzerverwaltung.User user, int id) { throw new NotImplementedException(); }
		public void Verbuchen(Sitzung aktSitzung, FiBuModul.IKontoInterface konto, DateTime belegdatum, string belegNr, string buchungstext) { throw new NotImplementedException(); }
		public int ID { get { throw new NotImplementedException(); } }
		public ZahlungsArt ZahlungsArt { get { throw new NotImplementedException(); } }
		public Währung Währung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal Kurs { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Bankname { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal GesamtBetrag { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public long GesamtBLZ { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public long GesamtKontoNr { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Herkunft Herkunft { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Dateiname { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public void Save() { throw new NotImplementedException(); }
		public void Delete() { throw new NotImplementedException(); }
		public bool QueryEditmode() { throw new NotImplementedException(); }
		public void LeaveEditmode() { throw new NotImplementedException(); }
		public bool AWVMeldung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Firmenname { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Firmenname2 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Strasse { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Ort { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public long KontoNr { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public long BLZ { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public long KontoNr_A { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public long BLZ_A { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Währung_A { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public FenvitoDate DatumFällig { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal GesamtBetragVorkommastellen { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int AnzahlDatensätze { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}

	public class AuslandsZV
	{
		public bool AngabenBeschränken { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Bundesland { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Firmennummer { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public FenvitoDataTable Meldedatensätze { get { throw new NotImplementedException(); } }
		public void Save() { throw new NotImplementedException(); }
		public int Weisungsschlüssel { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Kostenverrechnung Kostenverrechnung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string ZusatzInfo { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool IstZahlungspflichtig { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Ansprechpartner { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Zahlungsartschlüssel { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool EURO_Gegenwert { get { throw new NotImplementedException(); } }
	}

	public class Weisungsschlüssel : WindowsControlLibrary.EnumWrapper
	{
		public readonly string Nummer;
		private Weisungsschlüssel() : base(0, "") { throw new NotImplementedException(); }
		static public Weisungsschlüssel[] GetValues() { throw new NotImplementedException(); }
	}

	public class Kostenverrechnung : WindowsControlLibrary.EnumWrapper
	{
		public readonly string Nummer;
		static public readonly Kostenverrechnung Entgelt00;
		static public readonly Kostenverrechnung Entgelt01;
		static public readonly Kostenverrechnung Entgelt02;
		private Kostenverrechnung() : base(0, "") { throw new NotImplementedException(); }
	}

	public class Belegart : WindowsControlLibrary.EnumWrapper
	{
		private Belegart() : base(0, "") { throw new NotImplementedException(); }
		static public Belegart GetByID(int val) { throw new NotImplementedException(); }
	}

	public class Zahlungsposition
	{
		public decimal Betrag;
		public decimal OPBetrag;
		public decimal SkontoBetrag;
		public string KundenNummer;
		public string KundenOrt;
		public string VZweck1, VZweck2, VZweck3, VZweck4;
		public Zahlungsposition(Benutzerverwaltung.User user, Zahlung zahlung) { throw new NotImplementedException(); }
		public string Firmenname { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Firmenname2 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public long KontoNr { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public long BLZ { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public void Save() { throw new NotImplementedException(); }
	}

	public class OPZahlungZuordnung
	{
		public OPZahlungZuordnung(Benutzerverwaltung.User user, Zahlungsposition aktZahlungsposition, OffenePosten op) { throw new NotImplementedException(); }
	}

	public class Meldedatensatz
	{
		public Meldedatensatz(int id) { throw new NotImplementedException(); }
		public Meldedatensatz(int opID, bool istTransithandel) { throw new NotImplementedException(); }
		public string BezeichnungE { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string BezeichnungV { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public FenvitoDate Fällig { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int KapitelNrE { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int KapitelNrV { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Land1 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal Betrag { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool VerkaufAnFremde { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool VerkaufAnAnsaessige { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool LagerAusland { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Land2 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal Verkaufspreis { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Angaben { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int ID { get { throw new NotImplementedException(); } }
		public void Save() { throw new NotImplementedException(); }
		public void Delete() { throw new NotImplementedException(); }
	}

	public class Sitzung
	{
		public Sitzung(Benutzerverwaltung.User user) { throw new NotImplementedException(); }
	}

	public class Standardbuchung : ILockableDatensatz
	{
		public Standardbuchung(Benutzerverwaltung.User user) { throw new NotImplementedException(); }
		public int ID { get { throw new NotImplementedException(); } }
		public int UrBelegID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string BuchungText = "";
		public string Belegnummer1 = "";
		public string Belegnummer2 = "";
		public FiBuModul.Zahlungsbedingung Zahlungsbedingung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public FiBuModul.IKontoInterface KontoHaben { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public FiBuModul.IKontoInterface KontoSoll { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Kostenstelle { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Kostenträger { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Herkunft Herkunft;
		public DateTime Belegdatum;
		public decimal Betrag = 0;
		public decimal SkontoBetrag = 0;
		public int DatevSchl = 0;
		public bool Modified { get { throw new NotImplementedException(); } }
		public bool IsNew { get { throw new NotImplementedException(); } }
		public void SetModified() { throw new NotImplementedException(); }
		public void LeaveEditmode() { throw new NotImplementedException(); }
	}

	public class SachKontoPicker : WindowsControlLibrary.BasePicker
	{
		public SachKontoPicker() : base(true) { throw new NotImplementedException(); }
		public new FiBuModul.IKontoInterface Konto { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int KontoID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public WindowsControlLibrary.KontoFunktion Funktion { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool TextBoxVisible { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Nummer { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public override int DatensatzID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public override bool Protected { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}
