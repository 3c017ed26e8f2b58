/*
 * Adapts a Personal record to the Kontaktdaten interface, so staff can be handled like other
 * contact holders. Each property reads from the wrapped object on every access. The phone, fax,
 * mobile and email setters write through to that same Personal instance. Number, address, names
 * and full name are read-only here.
 */
using WindowsControlLibrary;

using PersonalModul;

using Fenvito.Base;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using Fenvito.Personen;


namespace Fenvito.Personen {
	/// <summary>
	/// Kontaktdaten-Adapter für Mitarbeiter.
	/// </summary>
	public class PersonalKontaktdaten : Kontaktdaten {
		private Personal gp;

		/// <summary>
		/// The reference is kept as given, so with null every later property access throws a
		/// NullReferenceException.
		/// </summary>
		public PersonalKontaktdaten(Personal gp) {
			this.gp = gp;
		}

		public override string Nummer {
			get { 
				// The numeric staff number is turned into a string here.
				return gp.Nummer.ToString();
			}
		}

		public override Anschrift Anschrift {
			get {
				return gp.Anschrift;
			}
		}

		public override string VollName {
			get {
				return gp.VollName;
			}
		}
		
		public override string Telefon {
			get {
				return gp.Tel;
			}
			set {
				gp.Tel = value;
			}
		}

		public override string TelefonVorw {
			get {
				return gp.Vorw;
			}
			set {
				gp.Vorw = value;
			}
		}

		public override string Fax {
			get {
				return gp.Fax;
			}
			set {
				gp.Fax = value;
			}
		}

		public override string FaxVorw {
			get {
				return gp.FaxVorw;
			}
			set {
				gp.FaxVorw = value;
			}
		}

		public override string Mobil {
			get {
				return gp.Handy;
			}
			set {
				gp.Handy = value;
			}
		}

		public override string MobilVorw {
			get {
				return gp.HandyVorw;
			}
			set {
				gp.HandyVorw = value;
			}
		}

		public override string Email {
			get {
				return gp.Email;
			}
			set {
				gp.Email = value;
			}
		}



		public override string Vorname {
			get {
				return gp.Vorname;
			}
		}

		public override string Nachname {
			get {
				return gp.Name;
			}
		}
	}
}
