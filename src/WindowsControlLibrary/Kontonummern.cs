using System;
namespace WindowsControlLibrary
{
	/// <summary>
	/// Length of the account numbers of a tenant (eKontonummern): the ID is the number of digits
	/// of a general-ledger account; customer and supplier accounts have one digit more.
	/// </summary>
	public class Kontonummern : EnumWrapper
	{
		public static readonly Kontonummern S4P5 = new Kontonummern(4, "Sachkonten 4-stellig, Personenkonten 5-stellig");
		public static readonly Kontonummern S5P6 = new Kontonummern(5, "Sachkonten 5-stellig, Personenkonten 6-stellig");

		private Kontonummern(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		/// <summary>Lowest customer account number: 10000 (5-digit personal accounts) or 100000.</summary>
		public int MinKuNr { get { return (int)Math.Pow(10, ID); } }

		/// <summary>Highest customer account number: 69999 or 699999 (suppliers follow from 70000).</summary>
		public int MaxKuNr { get { return 7 * (int)Math.Pow(10, ID) - 1; } }

		/// <summary>Lowest and highest supplier account number: 70000 to 99999 (or 700000 to 999999).</summary>
		public int MinLiNr { get { return 7 * (int)Math.Pow(10, ID); } }
		public int MaxLiNr { get { return 10 * (int)Math.Pow(10, ID) - 1; } }

		public static Kontonummern GetByID(int id)
		{
			return (Kontonummern)GetByID(typeof(Kontonummern), id);
		}
	}
}
