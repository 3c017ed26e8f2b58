/*
 * Turns a participant kind and key into an IPerson whose Kontaktdaten give its number, address and
 * names. GetPerson first drops invalid keys and the kinds Kein and Manuell. It loads staff and
 * temporary workers by type name from the WaWi assembly through ObjectSupport. Business partners,
 * or one of their contact persons found through GetAnsprechpartner, are wrapped in a Person with a
 * private Kontaktdaten adapter. The adapters read the loaded objects on every access, and members
 * they don't override keep the base class's empty strings and null address.
 */
using System.Collections;
using GeschäftspartnerModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Interface;

namespace Fenvito.Personen
{
	/// <summary>
	/// A participant of an appointment or contact, found by its kind and key: a business partner
	/// (or one of its contact persons), an employee or applicant, or a temporary worker.
	/// </summary>
	public class Person : IPerson
	{
		private readonly Kontaktdaten kontaktdaten;

		public Person(Kontaktdaten kontaktdaten)
		{
			this.kontaktdaten = kontaktdaten;
		}

		public Kontaktdaten Kontaktdaten
		{
			get { return kontaktdaten; }
		}

		public string VollName
		{
			get { return kontaktdaten.VollName; }
		}

		/// <summary>
		/// Passes 0 as the contact person key, so only the participant itself is looked up.
		/// </summary>
		public static IPerson GetPerson(TeilnehmerTyp typ, int id)
		{
			return GetPerson(typ, id, 0);
		}

		/// <summary>The participant; for a business partner with a contact person, that person. Null without one.</summary>
		public static IPerson GetPerson(TeilnehmerTyp typ, int id, int ansprechpartnerID)
		{
			// These checks run first, so neither the loader nor the partner lookup runs for a bad
			// key or for a kind that has no record.
			if (!DatensatzToolkit.IsValidID(id) || typ == null || typ == TeilnehmerTyp.Kein || typ == TeilnehmerTyp.Manuell)
				return null;
			// The explicit cast throws InvalidCastException if the loaded object does not
			// implement IPerson.
			if (typ == TeilnehmerTyp.PersonalBewerber)
				return (IPerson)ObjectSupport.ObjectLoader(Dlls.WaWi, "PersonalModul.Personal", new object[] { id });
			if (typ == TeilnehmerTyp.Leiharbeiter)
				return (IPerson)ObjectSupport.ObjectLoader(Dlls.WaWi, "PersonalModul.Leiharbeiter", new object[] { id });
			// With a valid contact key the result is that contact person, or null if the key
			// doesn't belong to this partner, never the partner itself.
			if (DatensatzToolkit.IsValidID(ansprechpartnerID))
				return GetAnsprechpartner(typ, id, ansprechpartnerID);
			return new Person(new GeschäftspartnerKontaktdaten(Geschäftspartner.CreateGeschäftspartner(id)));
		}

		/// <summary>The contact person of a business partner, or null.</summary>
		public static Person GetAnsprechpartner(TeilnehmerTyp typ, int id, int ansprechpartnerID)
		{
			// Only customers/prospects and suppliers/manufacturers have contact persons, so any
			// other kind gives null without a database lookup.
			if (typ != TeilnehmerTyp.KundeInteressent && typ != TeilnehmerTyp.LieferantHersteller)
				return null;
			// Loads all contact persons of the partner and takes the first with a matching ID; the
			// partner is loaded again for its number and address.
			foreach (Ansprechpartner a in Ansprechpartner.Laden(id))
				if (a.ID == ansprechpartnerID)
					return new Person(new AnsprechpartnerKontaktdaten(a, Geschäftspartner.CreateGeschäftspartner(id)));
			return null;
		}

		private class GeschäftspartnerKontaktdaten : Kontaktdaten
		{
			private readonly Geschäftspartner gp;

			public GeschäftspartnerKontaktdaten(Geschäftspartner gp)
			{
				this.gp = gp;
			}

			public override string Nummer { get { return gp.Nummer.ToString(); } }
			public override Anschrift Anschrift { get { return gp.Anschrift; } }
			/// <summary>
			/// The full name is the company name; Vorname and Nachname stay empty from the base
			/// class.
			/// </summary>
			public override string VollName { get { return gp.Firmenname; } }
		}

		private class AnsprechpartnerKontaktdaten : Kontaktdaten
		{
			private readonly Ansprechpartner a;
			private readonly Geschäftspartner gp;

			public AnsprechpartnerKontaktdaten(Ansprechpartner a, Geschäftspartner gp)
			{
				this.a = a;
				this.gp = gp;
			}

			public override string Nummer { get { return gp.Nummer.ToString(); } }
			public override Anschrift Anschrift { get { return gp.Anschrift; } }
			public override string Vorname { get { return a.Vorname; } }
			public override string Nachname { get { return a.Nachname; } }
			/// <summary>
			/// With an empty first name the joined string would start with a space, which Trim
			/// removes.
			/// </summary>
			public override string VollName { get { return (a.Vorname + " " + a.Nachname).Trim(); } }
		}
	}
}
