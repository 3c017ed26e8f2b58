using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Logistik.Intrastat
{
	/// <summary>
	/// Picks an Intrastat commodity number; its description stands beside it when
	/// BezeichnungVisible.
	/// </summary>
	public class WarennummerPicker : BasePicker
	{
		public WarennummerPicker()
		{
			tbNummer.Validating += delegate { PickerValidating(); };
		}

		/// <summary>The commodity number in the number field.</summary>
		public string Warennummer
		{
			get { return tbNummer.Text; }
			set
			{
				tbNummer.Text = value;
				PickerValidating();
			}
		}

		public bool BezeichnungVisible
		{
			get { return tbBezeichnung.Visible; }
			set { tbBezeichnung.Visible = value; }
		}

		/// <summary>Shows the description of the number typed in (none: empty).</summary>
		protected override void PickerValidating()
		{
			if (User.Current == null)
				return;
			string beschreibung = User.Current.Datenbankverbindung.gettext(
				"SELECT aBeschreibung FROM IntrastatWarenNummern WHERE aWarenNummer=@n", new Parameter("n", tbNummer.Text));
			tbBezeichnung.Text = beschreibung ?? "";
			DatensatzID = DB_Connection.DBToInt(User.Current.Datenbankverbindung.gettext(
				"SELECT WarenNummernID FROM IntrastatWarenNummern WHERE aWarenNummer=@n", new Parameter("n", tbNummer.Text)));
			OnAuswahlGeändert();
		}
	}
}
