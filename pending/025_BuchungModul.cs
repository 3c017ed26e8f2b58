// Scaffold: the classes of 025_BuchungModul that joined code names, until that part joins.
using System;
using WindowsControlLibrary;
using GeschäftspartnerModul;
using BankenModul;
using WährungsModul;

namespace BuchungModul
{
	public class OffenePosten
	{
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
	}

	public class Zahlung
	{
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
		private Kostenverrechnung() : base(0, "") { throw new NotImplementedException(); }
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
		public void SetModified() { throw new NotImplementedException(); }
		public void LeaveEditmode() { throw new NotImplementedException(); }
	}
}
