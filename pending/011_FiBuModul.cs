// Scaffold until 011_FiBuModul joins (issue 5): the classes and members of FiBuModul that joined
// code names, with their first-commit signatures. Delete this file when 011 joins.
using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace WindowsControlLibrary
{
	public enum Herkunft
	{
		SB, OP, EK, VK, SV, ZV, KB,
		Verkauf, Einkauf,
		// DTAZV payments: the payment list (ZahlungSuchPanel) shows zahlung.eHerkunft 5.
		DTAZahlung = ZV
	}
}

namespace FiBuModul
{
	public class Kostenstelle : IDatensatz
	{
		public Kostenstelle(User user, KstKtrTyp typ) { throw new NotImplementedException(); }
		public Kostenstelle(User user, int id) { throw new NotImplementedException(); }
		public int ID { get { throw new NotImplementedException(); } }
		public int Nummer { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Bezeichnung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public void Save() { throw new NotImplementedException(); }
		public bool Modified { get { throw new NotImplementedException(); } }
		public void SetModified() { throw new NotImplementedException(); }
	}

	public class KstKtrTyp
	{
		private KstKtrTyp() { }
		public static readonly KstKtrTyp Kostenstelle = new KstKtrTyp();
		public static readonly KstKtrTyp Kostenträger = new KstKtrTyp();
	}

	public interface IKontoInterface : ILockableDatensatz
	{
		int KontoNr { get; set; }
		bool Automatikkonto { get; }
	}

	public abstract class KontoFactory
	{
		public static IKontoInterface CreateKonto(User user, int kontoNr, KontoArt kontoKennzeichen) { throw new NotImplementedException(); }
	}

	public class SchlüsselArt
	{
	}

	public class Steuerschlüssel : IDatensatz
	{
		public Steuerschlüssel(User user) { throw new NotImplementedException(); }
		public Steuerschlüssel(User user, int StSchlID) { throw new NotImplementedException(); }
		public IKontoInterface Kostenkonto { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public IKontoInterface Erlöskonto { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public IKontoInterface VstKonto { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public IKontoInterface MwStKonto { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public IKontoInterface SkontoKonto { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public IKontoInterface MwStNFKonto { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Bezeichnung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public decimal Steuersatz { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int Datev { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int StSchlNr { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int ID { get { throw new NotImplementedException(); } }
		public void Save() { throw new NotImplementedException(); }
		public void Delete() { throw new NotImplementedException(); }
		public SchlüsselArt SchlüsselCheck() { throw new NotImplementedException(); }
		public static Steuerschlüssel CreateImportSchlüssel(int schlüsselID, decimal stSatz) { throw new NotImplementedException(); }
		public bool Modified { get { throw new NotImplementedException(); } }
		public void SetModified() { throw new NotImplementedException(); }
	}

	public class Zahlungsbedingung
	{
		public string Matchcode;
		public int SkontoTage;
		public decimal SkontoSatz;
		public int SkontoTage2;
		public decimal SkontoSatz2;
		public int NettoTage;
		public string Bezeichnung;
		public Zahlungsbedingung(User user) { throw new NotImplementedException(); }
		public Zahlungsbedingung(User user, int ZahlungsbedingungenID) { throw new NotImplementedException(); }
		public int ID { get { throw new NotImplementedException(); } }
		public void Save() { throw new NotImplementedException(); }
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

namespace FiBuModul
{
	public class KostenstellePicker : WindowsControlLibrary.BasePicker
	{
		public KostenstellePicker() : base(true) { throw new System.NotImplementedException(); }
		public KstKtrTyp Typ { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
		public Kostenstelle Kostenstelle { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
		public bool TextBoxVisible { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
		public Benutzerverwaltung.User user { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
		public string KSTNummer { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
		public bool KSTValidieren { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
	}
}
