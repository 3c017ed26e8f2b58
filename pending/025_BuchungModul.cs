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
}
