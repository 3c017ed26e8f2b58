// Scaffold until 011_FiBuModul joins (issue 5): the classes and members of FiBuModul that joined
// code names, with their first-commit signatures. Delete this file when 011 joins.
using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	public class Kostenstelle
	{
		public Kostenstelle(User user, KstKtrTyp typ) { throw new NotImplementedException(); }
		public int ID { get { throw new NotImplementedException(); } }
		public string Bezeichnung { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public void Save() { throw new NotImplementedException(); }
	}

	public class KstKtrTyp
	{
		private KstKtrTyp() { }
		public static readonly KstKtrTyp Kostenstelle = new KstKtrTyp();
		public static readonly KstKtrTyp Kostenträger = new KstKtrTyp();
	}

	public interface IKontoInterface
	{
	}

	public abstract class KontoFactory
	{
		public static IKontoInterface CreateKonto(User user, int kontoNr, KontoArt kontoKennzeichen) { throw new NotImplementedException(); }
	}

	public class SchlüsselArt
	{
	}

	public class Steuerschlüssel
	{
		public Steuerschlüssel(User user) { throw new NotImplementedException(); }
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
	}

	public class Zahlungsbedingung
	{
		public string Matchcode;
		public int SkontoTage;
		public decimal SkontoSatz;
		public int NettoTage;
		public string Bezeichnung;
		public Zahlungsbedingung(User user) { throw new NotImplementedException(); }
		public int ID { get { throw new NotImplementedException(); } }
		public void Save() { throw new NotImplementedException(); }
	}

	public class BetragAnzeigePicker : System.Windows.Forms.UserControl
	{
		public BetragAnzeigePicker() { throw new NotImplementedException(); }
		public decimal Betrag { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace WindowsControlLibrary
{
	public enum Herkunft
	{
		SB, OP, EK, VK, SV, ZV, KB,
		// DTAZV payments: the payment list (ZahlungSuchPanel) shows zahlung.eHerkunft 5.
		DTAZahlung = ZV
	}
}
