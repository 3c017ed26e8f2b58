using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BankenModul
{
	/// <summary>
	/// The bank accounts of one partner (bankverbindung rows sharing a BankverbindungenID), in the
	/// order entered.
	/// </summary>
	public class Bankverbindungen : IEnumerable
	{
		private readonly ArrayList liste = new ArrayList();

		private Bankverbindungen()
		{
		}

		public static Bankverbindungen Laden(int bankverbindungenID)
		{
			Bankverbindungen bvs = new Bankverbindungen();
			bvs.id = bankverbindungenID;
			foreach (object id in User.Current.Datenbankverbindung.getSingleColumn(
				"SELECT BankverbindungID FROM bankverbindung WHERE BankverbindungenID=" + bankverbindungenID + " ORDER BY BankverbindungID"))
				bvs.liste.Add(Bankverbindung.GetByID(System.Convert.ToInt32(id)));
			return bvs;
		}

		/// <summary>The account marked as default, or null.</summary>
		private int id;

		internal void Hinzufügen(Bankverbindung bv)
		{
			liste.Add(bv);
		}

		/// <summary>Writes every connection of the list under the list's ID.</summary>
		public void Save()
		{
			foreach (Bankverbindung bv in liste)
				bv.Save(id);
		}

		public Bankverbindung DefaultKonto
		{
			get
			{
				foreach (Bankverbindung bv in liste)
					if (bv.Standard)
						return bv;
				return null;
			}
		}

		public int Count { get { return liste.Count; } }

		public IEnumerator GetEnumerator()
		{
			return liste.GetEnumerator();
		}
	}
}
