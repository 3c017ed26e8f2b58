using System;
using System.Collections;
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
				tbNummer.Text = "";
				tbBezeichnung.Text = "";
				if (DatensatzToolkit.IsValidID(value))
				{
					IList row = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleRow(
						"SELECT Nummer, CONCAT(IFNULL(aVName,''),' ',IFNULL(aName,'')) FROM leiharbeiter WHERE LeihArbID=" + value);
					if (row != null)
					{
						leihArbID = value;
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
			set
			{
				leiharbeiter = value;
				if (value == null)
					LeihArbID = 0;
			}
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
