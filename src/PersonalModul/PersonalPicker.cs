using WindowsControlLibrary;
using System.Windows.Forms;
using System.ComponentModel;
using System;
using PersonalModul;
using Fenvito.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Picker for own employees; every contact accessor returns an empty string, or null for
	/// objects, when nothing is selected.
	/// </summary>
	public class PersonalPicker : WindowsControlLibrary.BasePicker, IPersonalPicker
	{
		Personal mitarbeiter;

		#region Implementation of abstract/virtual methods in BasePicker
		/// <summary>
		/// The <c>DatensatzID</c> property shall access the ID of the Picker's current datarecord available to it.
		/// </summary>
		public override int DatensatzID
		{
			get
			{
				return this.PersID;
			}
			set
			{
				this.PersID=value;
			}
		}

		/// <summary>
		/// Implements the searching for records to display in the Picker.
		/// This method might be implemented to call a Formular or just do a simple database seach.
		/// If records are available to it based on its current search criteria (nr and/or text) it shall return the first
		/// of these records in the result set. The search criteria might get augmented as a consequence of the search.
		/// I.e. when the customer number is not specified but the Picker is allowed to search it shall search customer by name
		/// and return the first record found while setting the customer number of the Picker.
		/// It shall return true if it could find records to focus and false otherwise.
		/// </summary>
		/// <returns>true if there exist at least one record for the current search criteria; false otherwise.</returns>
		protected override bool Suchen()
		{
			// The search form opens with the typed number, so a partial entry becomes the starting
			// search.
			using (PersonalModul.PersonalFormular formular = new PersonalModul.PersonalFormular(User,true,this.tbNummer.Text))
			if (formular.ShowDialog() == DialogResult.OK)
			{
				// Goes through the Mitarbeiter setter, so the record with ID 1 is rejected there
				// too.
				this.Mitarbeiter = formular.Mitarbeiter;
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Implements the loading of one database record into the Picker.
		/// If the current search criteria (nr and/or text) allow for fetching one distinct record from the database,
		/// this method shall be implemented accordingly.
		/// </summary>
		protected override void PickerValidating()
		{
			// An empty number field clears the selection rather than failing to parse.
			if (this.tbNummer.Text =="")
			{
				this.Mitarbeiter = null;
				return;
			}
			try
			{
				// A non-numeric entry throws here; the selection is cleared first and the
				// exception is rethrown to the caller.
				int nr = int.Parse(this.tbNummer.Text);
				this.Mitarbeiter = Personal.PersonalLaden(nr);
			}
			catch (Exception)
			{
				this.Mitarbeiter = null;
				throw;
			}
		}

		/// <summary>
		/// Default constructor - autosearch is defaulted to true
		/// </summary>
		public PersonalPicker(): base(true)
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.Name = "PersonalPicker";
		}

		public byte[] Image
		{
			get
			{
				if (this.Mitarbeiter != null)
					return this.Mitarbeiter.ImageData;
				else return null;
			}
		}
		#endregion

		/// <summary>
		/// Publizierte Propertie zur Verarbeitung des geladenen/zu ladenden Mitarbeiters
		/// </summary>
		public Personal Mitarbeiter
		{
			get 
			{
				return this.mitarbeiter;
			}
			set 
			{
				if (value != null)
				{
					// ID 1 is the default settings record and must never be chosen; the setter
					// returns early, so the previous selection and text stay as they were and no
					// change event fires.
					if (value.ID == 1)
					{
						FenvitoEvents.Notification(
							Sprachtools.Translate(
								"Standarddatensatz Personal Voreinstellungen darf nicht verwendet werden!"));
						return;
					}
					// The text fields are updated before the field and the change event, so
					// listeners see consistent display text.
					this.tbNummer.Text = value.Nummer.ToString();
					this.tbBezeichnung.Text = value.VollName;
				}
				else
				{
					this.tbNummer.Text = Sprachtools.Translate("");
					this.tbBezeichnung.Text = Sprachtools.Translate("");
				}
				this.mitarbeiter = value;
				// Raised on every accepted assignment, including null and re-assigning the same
				// record.
				this.OnAuswahlGeändert();
			}
		}

		/// <summary>
		/// Published property to access the current selected personal record's ID.
		/// This is intended to help implementing input fields with <code>DataBinding</code>.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int PersID
		{
			get 
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.ID;
				else
					return 0;
			}
			set 
			{
				// 0 stands for "no employee", matching what the getter returns when nothing is
				// selected.
				if (value==0)
				{
					this.Mitarbeiter=null;
					return;
				}
				// Builds a new Personal object from the ID instead of looking up an existing
				// instance.
				this.Mitarbeiter = new PersonalModul.Personal(value);
			}
		}
		
		#region Implementation of IPersonalPicker

		public Anschrift Anschrift
		{
			get 
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.Anschrift;
				else
					return null;
			}
		}

		public string Abteilung
		{
			get 
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.Abteilung;
				else 
					return "";
			}
		}

		public string Funktion
		{
			get 
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.Funktion;
				else
					return "";
			}
		}

		public string Nachname
		{
			get 
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.Name;
				else
					return "";
			}
		}

		public string Vorname
		{
			get
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.Vorname;
				else
					return "";
			}
		}
		
		public string Titel
		{
			get
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.Titel;
				else
					return "";
			}
		}

		public string Anrede
		{
			get
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.Anrede;
				else
					return "";
			}
		}

		public string Vorw
		{
			get
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.Vorw;
				else
					return "";
			}
		}

		public string Tel
		{
			get
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.Tel;
				else
					return "";
			}
		}

		public string FaxVorw
		{
			get
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.FaxVorw;
				else
					return "";
			}
		}

		public string Fax
		{
			get
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.Fax;
				else
					return "";
			}
		}

		public string HandyVorw
		{
			get
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.HandyVorw;
				else
					return "";
			}
		}

		public string Handy
		{
			get
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.Handy;
				else
					return "";
			}
		}

		public string Email
		{
			get 
			{
				if (this.mitarbeiter == null) return "";
				// Falls back to the private address only when the business address is empty.
				if (this.mitarbeiter.Email != "")
					return this.mitarbeiter.Email;
				else
					return this.mitarbeiter.PrivEmail;
			}
		}

		/// <summary>
		/// Joins the non-empty parts with single spaces; for example Anrede "Herr", empty Titel,
		/// Vorname "Max", Nachname "Muster" gives "Herr Max Muster".
		/// </summary>
		public string VollerName
		{
			get
			{
				string Ausgabe = "";
				if (this.Anrede != "")
					Ausgabe += this.Anrede+" ";
				if (this.Titel != "")
					Ausgabe += this.Titel+" ";
				if (this.Vorname != "")
					Ausgabe += this.Vorname+" ";
				if (this.Nachname != "")
					Ausgabe += this.Nachname+" ";
				return Ausgabe.Trim();
			}
		}

		#endregion
	}
}
