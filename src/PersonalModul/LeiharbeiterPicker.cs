using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PersonalModul
{
	/// <summary>
	/// Picks a temporary worker (table leiharbeiter) by key; the boxes show the number and
	/// "first name last name".
	/// </summary>
	public class LeiharbeiterPicker : BasePicker
	{
		private int leihArbID;

		public LeiharbeiterPicker() : base(true)
		{
		}

		/// <summary>The chosen worker's key, 0 for none.</summary>
		public int LeihArbID
		{
			get { return leihArbID; }
			set
			{
				leihArbID = 0;
				leiharbeiter = null;
				tbNummer.Text = "";
				tbBezeichnung.Text = "";
				if (DatensatzToolkit.IsValidID(value))
				{
					IList row = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleRow(
						"SELECT Nummer, CONCAT(IFNULL(aVName,''),' ',IFNULL(aName,'')) FROM leiharbeiter WHERE LeihArbID=" + value);
					if (row != null)
					{
						leihArbID = value;
						leiharbeiter = new Leiharbeiter(value);
						tbNummer.Text = Convert.ToString(row[0]);
						tbBezeichnung.Text = Convert.ToString(row[1]).Trim();
					}
				}
				OnAuswahlGeändert();
			}
		}

		private Leiharbeiter leiharbeiter;

		/// <summary>The chosen worker; null clears the choice.</summary>
		public Leiharbeiter Leiharbeiter
		{
			get { return leiharbeiter; }
			set { LeihArbID = value == null ? 0 : value.LeihArbID; }
		}

		/// <summary>
		/// The typed number picks its worker, an empty one clears the choice; an unknown one clears it
		/// too, stays in the field (as RessourcenPicker keeps it) and throws ("Die Leiharbeiter ID war
		/// ungültig."), which the base shows beside the field, keeping the field refused.
		/// </summary>
		protected override void PickerValidating()
		{
			try
			{
				Leiharbeiter = tbNummer.Text == "" ? null : Leiharbeiter.LeiharbeiterLaden(int.Parse(tbNummer.Text));
			}
			catch (Exception)
			{
				string nummer = tbNummer.Text;
				Leiharbeiter = null;
				tbNummer.Text = nummer;
				throw;
			}
		}

		/// <summary>The temporary workers' window in its search mode, opened with the typed number.</summary>
		protected override bool Suchen()
		{
			LeiharbeiterFormular formular = new LeiharbeiterFormular(User, true, tbNummer.Text);
			if (formular.ShowDialog() == DialogResult.OK)
			{
				Leiharbeiter = formular.Leiharbeiter;
				return true;
			}
			return false;
		}

		private string Spalte(string spalte)
		{
			return leihArbID == 0 ? "" : Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
				"SELECT " + spalte + " FROM leiharbeiter WHERE LeihArbID=" + leihArbID) ?? "";
		}

		public string Nachname { get { return Spalte("aName"); } }

		public string Vorname { get { return Spalte("aVName"); } }

		public override int DatensatzID
		{
			get { return LeihArbID; }
			set { LeihArbID = value; }
		}
	}
}
