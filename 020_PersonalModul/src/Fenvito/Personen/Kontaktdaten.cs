using WindowsControlLibrary;

namespace Fenvito.Personen
{
	/// <summary>
	/// The contact data of a person (employee, temporary worker, …) as contacts, appointments and
	/// letters read and change them; each kind of person has its adapter.
	/// </summary>
	public abstract class Kontaktdaten
	{
		public abstract string Nummer { get; }
		public abstract Anschrift Anschrift { get; }
		public abstract string VollName { get; }
		public abstract string Vorname { get; }
		public abstract string Nachname { get; }
		public abstract string Telefon { get; set; }
		public abstract string TelefonVorw { get; set; }
		public abstract string Fax { get; set; }
		public abstract string FaxVorw { get; set; }
		public abstract string Mobil { get; set; }
		public abstract string MobilVorw { get; set; }
		public abstract string Email { get; set; }
	}
}
