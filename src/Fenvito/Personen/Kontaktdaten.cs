using WindowsControlLibrary;

namespace Fenvito.Personen
{
	/// <summary>
	/// The contact data of a person (see IPerson), as contacts, appointments and letters read and
	/// change them; each kind of person has its adapter, which gives the members it keeps.
	/// </summary>
	public abstract class Kontaktdaten
	{
		public virtual string Nummer { get { return ""; } }
		public virtual Anschrift Anschrift { get { return null; } }
		public virtual string VollName { get { return ""; } }
		public virtual string Vorname { get { return ""; } }
		public virtual string Nachname { get { return ""; } }
		public virtual string Telefon { get { return ""; } set { } }
		public virtual string TelefonVorw { get { return ""; } set { } }
		public virtual string Fax { get { return ""; } set { } }
		public virtual string FaxVorw { get { return ""; } set { } }
		public virtual string Mobil { get { return ""; } set { } }
		public virtual string MobilVorw { get { return ""; } set { } }
		public virtual string Email { get { return ""; } set { } }
	}
}
