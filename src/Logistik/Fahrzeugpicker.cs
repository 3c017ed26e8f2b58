using Benutzerverwaltung;
using WindowsControlLibrary;
using Logistik.Fuhrpark;

namespace Logistik
{
	/// <summary>
	/// Picks a vehicle of the fleet by its licence plate; the make and type stand beside it.
	/// </summary>
	public class Fahrzeugpicker : BasePicker
	{
		private Fahrzeug fahrzeug;

		public Fahrzeugpicker()
		{
			tbNummer.Validating += delegate { PickerValidating(); };
		}

		/// <summary>The picked vehicle, or null.</summary>
		public Fahrzeug Fahrzeug
		{
			get { return fahrzeug; }
			set
			{
				fahrzeug = value;
				DatensatzID = value == null ? 0 : value.ID;
				tbNummer.Text = value == null ? "" : value.Kennzeichen;
				tbBezeichnung.Text = value == null ? "" : value.Marke + " " + value.Typ;
				OnAuswahlGeändert();
			}
		}

		/// <summary>The licence plate in the number field.</summary>
		public string Nummer
		{
			get { return tbNummer.Text; }
			set { tbNummer.Text = value; }
		}

		/// <summary>The text beside the licence plate.</summary>
		public string BezeichnungFahrzeug
		{
			get { return tbBezeichnung.Text; }
			set { tbBezeichnung.Text = value; }
		}

		/// <summary>Takes the vehicle with the licence plate typed in (none: no vehicle).</summary>
		protected override void PickerValidating()
		{
			if (User.Current == null || (fahrzeug != null && fahrzeug.Kennzeichen == tbNummer.Text))
				return;
			int id = DB_Connection.DBToInt(User.Current.Datenbankverbindung.gettext(
				"SELECT FahrzeugID FROM Fahrzeug WHERE aKennzeichen=@k", new Parameter("k", tbNummer.Text)));
			Fahrzeug = id > 0 ? new Fahrzeug(User.Current, id) : null;
		}
	}
}
