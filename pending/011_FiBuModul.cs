// Scaffold: the classes of 011_FiBuModul that joined code names, until that part joins.
namespace WindowsControlLibrary
{
	public enum Herkunft
	{
		SB, OP, EK, VK, SV, ZV, KB,
		Verkauf, Einkauf
	}
}

namespace FiBuModul
{
	using System;
	using Benutzerverwaltung;
	using WindowsControlLibrary;

	public interface IKontoInterface : ILockableDatensatz
	{
		int KontoNr { get; set; }
		bool Automatikkonto { get; }
	}

	public class Steuerschlüssel : IDatensatz
	{
		public Steuerschlüssel(User user, int StSchlID) { throw new NotImplementedException(); }
		public int ID { get { throw new NotImplementedException(); } }
		public IKontoInterface Kostenkonto { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public IKontoInterface Erlöskonto { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal Steuersatz { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int Datev { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool Modified { get { throw new NotImplementedException(); } }
		public void SetModified() { throw new NotImplementedException(); }
	}

	public class Kostenstelle : IDatensatz
	{
		public Kostenstelle(User user, int id) { throw new NotImplementedException(); }
		public int ID { get { throw new NotImplementedException(); } }
		public int Nummer { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool Modified { get { throw new NotImplementedException(); } }
		public void SetModified() { throw new NotImplementedException(); }
	}

	public class Zahlungsbedingung
	{
		public Zahlungsbedingung(User user, int ZahlungsbedingungenID) { throw new NotImplementedException(); }
		public int SkontoTage;
		public decimal SkontoSatz;
		public int SkontoTage2;
		public decimal SkontoSatz2;
		public int NettoTage;
	}

	public class Bonitaet
	{
		public Bonitaet(int bID) { throw new NotImplementedException(); }
		public decimal Kreditlimit;
	}

	public class PersonKonto
	{
		public static PersonKonto PersonKontoLaden(User user, int nummer, KontoArt kontoArt) { throw new NotImplementedException(); }
		public KontoArt KontoArt { get { throw new NotImplementedException(); } }
	}

	public class FiBuParameter
	{
		public static FiBuParameter GetFibuParameter() { throw new NotImplementedException(); }
		public decimal MinBetrag { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal Zinssatz { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int ZinsenMahnStufe { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public IKontoInterface Kostenkonto { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public IKontoInterface Erlöskonto { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}
