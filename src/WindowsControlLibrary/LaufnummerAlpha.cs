using System.Collections;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The running number of a new record: one above the highest numeric number in the table's
	/// number column ("1" in an empty table). Non-numeric numbers that users typed are passed over.
	/// </summary>
	public class LaufnummerAlpha
	{
		private readonly string nummer;

		public LaufnummerAlpha(NummerTyp typ, string tabelle, string spalte) : this(typ.ToString(), tabelle, spalte)
		{
		}

		/// <summary>The next number among the rows the condition picks (e.g. one resource type).</summary>
		public LaufnummerAlpha(NummerTyp typ, string tabelle, string spalte, string bedingung) : this(typ.ToString(), tabelle, spalte, bedingung)
		{
		}

		public LaufnummerAlpha(string name, string tabelle, string spalte) : this(name, tabelle, spalte, null)
		{
		}

		/// <summary>The next number among the rows the condition picks (e.g. one resource type).</summary>
		public LaufnummerAlpha(string name, string tabelle, string spalte, string bedingung)
		{
			long max = 0;
			IList werte = User.Current.Datenbankverbindung.getSingleColumn("SELECT " + spalte + " FROM " + tabelle
				+ (string.IsNullOrEmpty(bedingung) ? "" : " WHERE " + bedingung));
			foreach (object wert in werte)
			{
				long n;
				if (wert != null && long.TryParse(wert.ToString().Trim(), out n) && n > max)
					max = n;
			}
			nummer = (max + 1).ToString();
		}

		/// <summary>A number already drawn (a stored record's).</summary>
		public LaufnummerAlpha(string nummer)
		{
			this.nummer = nummer;
		}

		/// <summary>The number holds other characters than digits.</summary>
		public bool IsAlpha
		{
			get
			{
				foreach (char c in nummer ?? "")
					if (!char.IsDigit(c))
						return true;
				return false;
			}
		}

		public string Nummer
		{
			get { return nummer; }
		}

		/// <summary>Whether numbers of this kind may hold letters; the proposal is numeric either way.</summary>
		public void SetAllowAlpha(string name, bool allow)
		{
		}

		/// <summary>The number is taken: the record's own row keeps it, from which the next one counts.</summary>
		public void Save(string nummer)
		{
		}

		public override string ToString()
		{
			return nummer;
		}
	}
}
