// Scaffold: the classes of 020_PersonalModul that joined code names, until that part joins (issue 7).
using System;

namespace PersonalModul
{
	public class Personal
	{
		public WindowsControlLibrary.FenvitoDate AustrittsDatum;
		public WindowsControlLibrary.FenvitoDate EintrittsDatum;
		public string Vorname;
		public int Nummer;
		public string Name;
		public int KostenträgerID;
		public int KostenstelleID;
		public string Matchcode;
		public decimal Lohnkosten_min;
		public decimal FaktorVKalk;

		public Personal(int PersID) { throw new NotImplementedException(); }
		public Personal(int PersID, bool isPPS) { throw new NotImplementedException(); }
		public static Personal LoadCached(int persID) { throw new NotImplementedException(); }
		public static System.Collections.ArrayList AbwesenheitOhneFehlzeitenSortiert_AusDB(int PersonalID, DateTime von, DateTime bis) { throw new NotImplementedException(); }
		public static System.Collections.Hashtable AbwesenheitOhneFehlzeitenSortiert_AusDB(System.Collections.ArrayList personalIDs, DateTime von, DateTime bis) { throw new NotImplementedException(); }
		public int SchichtmodellsetID { get { throw new NotImplementedException(); } }
		public bool NochAktiv { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool AktivLautDatum { get { throw new NotImplementedException(); } }
		public System.Collections.ArrayList AbwesenheitListe { get { throw new NotImplementedException(); } }
		public WindowsControlLibrary.Data.FenvitoDataTable AlternativeLohnkostenTabelle { get { throw new NotImplementedException(); } }
		public string VollName { get { throw new NotImplementedException(); } }
		public int ID { get { throw new NotImplementedException(); } }
	}

	public class Leiharbeiter
	{
		public decimal Kostensatz;
		public WindowsControlLibrary.FenvitoDate AustrittsDatum;
		public WindowsControlLibrary.FenvitoDate EintrittsDatum;
		public String Vorname;
		public int Nummer;
		public String Name;
		public int KostenträgerID;
		public int KostenstelleID;
		public String Matchcode;

		public Leiharbeiter(int leihArbID) { throw new NotImplementedException(); }
		public static Leiharbeiter LoadCached(int leihArbID) { throw new NotImplementedException(); }
		public Kostensatzeinheit KostenPro { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int SchichtmodellsetID { get { throw new NotImplementedException(); } }
		public bool NochAktiv { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool AktivLautDatum { get { throw new NotImplementedException(); } }
	}

	public class Kostensatzeinheit : WindowsControlLibrary.EnumWrapper
	{
		private Kostensatzeinheit(int val, string bez) : base(val, bez) { }
		public static readonly Kostensatzeinheit Minute = new Kostensatzeinheit(1, "Minute");
	}

	public class Quali
	{
		public Quali(Personal personal) { throw new NotImplementedException(); }
		public Quali(Leiharbeiter leiharbeiter) { throw new NotImplementedException(); }
		public readonly System.Collections.IList QualiListe;
	}

	public class PersonalPicker : WindowsControlLibrary.BasePicker
	{
		public int PersID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Personal Mitarbeiter { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Nachname { get { throw new NotImplementedException(); } }
		public string Vorname { get { throw new NotImplementedException(); } }
	}

}

namespace Unternehmensstruktur
{
	public class Arbeitsplatz
	{
		public Arbeitsplatz(int id) { throw new NotImplementedException(); }
		public int ID { get { throw new NotImplementedException(); } }
		public string Bezeichnung { get { throw new NotImplementedException(); } }
	}

	public class ArbeitsplatzPicker : WindowsControlLibrary.BasePicker
	{
		public Arbeitsplatz Arbeitsplatz { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string ArbeitsplatzNummer { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public override int DatensatzID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}

	public class BereichePicker : WindowsControlLibrary.BasePicker
	{
		public override int DatensatzID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int BereichsID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public override bool Protected { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}
