// Scaffold: the classes of 020_PersonalModul that joined code names, until that part joins (issue 7).
using System;

namespace PersonalModul
{
	public class Personal : WindowsControlLibrary.IDatabaseRow
	{
		public Personal(int PersID) { throw new NotImplementedException(); }
		public string VollName { get { throw new NotImplementedException(); } }
		public int ID { get { throw new NotImplementedException(); } }
		public readonly int PersID;
	}

	public class PersonalPicker : WindowsControlLibrary.BasePicker
	{
		public Personal Mitarbeiter { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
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
	}
}

namespace ProjektModul.Ressourcen
{
	public class Ressource
	{
		internal Ressource(WindowsControlLibrary.IDataReaderEx rd) { throw new NotImplementedException(); }
		public WindowsControlLibrary.Interface.IProjekt Projekt { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public void Save() { throw new NotImplementedException(); }
	}

	public class RessourcenCollection : Fenvito.Base.FenvitoBaseCollection
	{
		public void Add(Ressource an) { throw new NotImplementedException(); }
	}

	public class ProjektstundenCollection : Fenvito.Base.FenvitoBaseCollection
	{
	}

	public class ProjektStundenListen
	{
		public static ProjektstundenCollection GetProjektStundenListe(int projektID) { throw new NotImplementedException(); }
		public static ProjektstundenCollection GetAufgabenStundenListe(int aufgabenID) { throw new NotImplementedException(); }
	}
}
