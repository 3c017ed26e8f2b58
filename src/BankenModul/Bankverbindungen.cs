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
		private int id;

		private Bankverbindungen()
		{
		}

		/// <summary>The accounts of the group (0: a new group, which gets its ID when saved).</summary>
		public Bankverbindungen(User user, int bankverbindungenID)
		{
			id = bankverbindungenID;
			if (DatensatzToolkit.IsValidID(id))
				foreach (object bv in user.Datenbankverbindung.getSingleColumn(
					"SELECT BankverbindungID FROM bankverbindung WHERE BankverbindungenID=" + id + " ORDER BY BankverbindungID"))
					liste.Add(Bankverbindung.GetByID(System.Convert.ToInt32(bv)));
		}

		/// <summary>The group's key (BankverbindungenID), 0 until a new group is saved.</summary>
		public int ID { get { return id; } }

		/// <summary>Deletes the group's accounts.</summary>
		public void Delete()
		{
			if (DatensatzToolkit.IsValidID(id))
				User.Current.Datenbankverbindung.nonquery("DELETE FROM bankverbindung WHERE BankverbindungenID=@id", new Parameter("id", id));
			liste.Clear();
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

		internal void Hinzufügen(Bankverbindung bv)
		{
			liste.Add(bv);
		}

		/// <summary>Writes every connection of the list under the list's ID; a new group first takes its key, a new row of bankverbindungen (as the bank-details import makes one).</summary>
		public void Save()
		{
			if (!DatensatzToolkit.IsValidID(id))
				id = User.Current.Datenbankverbindung.InsertValues_ID("bankverbindungen");
			foreach (Bankverbindung bv in liste)
				bv.Save(id);
		}

		/// <summary>The account marked as default, or null.</summary>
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
