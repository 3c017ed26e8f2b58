// Scaffold: the classes of 020_PersonalModul's files still left out (their window is not built yet) that joined code names.
using System;

namespace PersonalModul
{
	public class PersonalPicker : WindowsControlLibrary.BasePicker
	{
		public int PersID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Personal Mitarbeiter { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Nachname { get { throw new NotImplementedException(); } }
		public string Vorname { get { throw new NotImplementedException(); } }
		public bool AllowEmpty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}

	public class PersonalFormular : WindowsControlLibrary.FenvitoBaseForm
	{
		public PersonalFormular(Benutzerverwaltung.User user, bool suche, string searchstring) : base(CallaTia.LizenzTyp.WaWi_Personal, "") { throw new NotImplementedException(); }
	}

	public class BewerberFormular : WindowsControlLibrary.FenvitoBaseForm
	{
		public BewerberFormular(Benutzerverwaltung.User user, int id) : base(CallaTia.LizenzTyp.WaWi_Personal, "") { throw new NotImplementedException(); }
	}

	public class LeiharbeiterFormular : WindowsControlLibrary.FenvitoBaseForm
	{
		public LeiharbeiterFormular(Benutzerverwaltung.User user, bool suche, string searchstring) : base(CallaTia.LizenzTyp.WaWi_Personal, "") { throw new NotImplementedException(); }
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

	public class Projektstunde
	{
		public decimal Stunden { get { throw new NotImplementedException(); } }
	}

	public class RessourcenListView : WindowsControlLibrary.FenvitoUserControl
	{
		public event EventHandler Änderung;
		public RessourcenListView() { throw new NotImplementedException(); }
		public void Laden(int projektID, int aufgabenID, RessourcenCollection ressourcen, ProjektstundenCollection stunden) { throw new NotImplementedException(); }
		public void Löschen() { throw new NotImplementedException(); }
	}

	public class ProjektStundenListen
	{
		public static ProjektstundenCollection GetProjektStundenListe(int projektID) { throw new NotImplementedException(); }
		public static ProjektstundenCollection GetAufgabenStundenListe(int aufgabenID) { throw new NotImplementedException(); }
	}
}
