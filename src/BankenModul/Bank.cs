namespace BankenModul
{
	/// <summary>
	/// A bank: its German bank code (BLZ) and name.
	/// </summary>
	public class Bank
	{
		public string BLZ;
		public string Name;
		public string Swift = "";
		private int id;

		/// <summary>The bank's row ID in table bank (0 for a bank not made as a new one).</summary>
		public int ID { get { return id; } }

		/// <summary>A new bank: its row is made at once, so its key is known before it is saved (the bank-details import names a new bank by it).</summary>
		public Bank()
		{
			id = Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("bank");
		}

		/// <summary>Stores the new bank (table bank: code, name, swift).</summary>
		public void Save()
		{
			Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("bank", "BankID=" + id, new WindowsControlLibrary.Parameter("aBLZ", BLZ), new WindowsControlLibrary.Parameter("aName", Name), new WindowsControlLibrary.Parameter("aSwift", Swift));
		}

		/// <summary>The bank's address, or null when not known.</summary>
		public WindowsControlLibrary.Anschrift Anschrift;

		/// <summary>
		/// The bank with this sort code as the bank connections know it, else a new one with the
		/// given name (address and swift code are not kept with the bank here).
		/// </summary>
		public static Bank LadenOderErstellen(Benutzerverwaltung.User user, string blz, string name, string straße, string plz, string ort, string land, string telefon, string fax, string swift)
		{
			string bekannt = user.Datenbankverbindung.gettext("SELECT aBankname FROM bankverbindung WHERE aBLZ=@blz AND aBankname<>'' LIMIT 1", new WindowsControlLibrary.Parameter("blz", blz));
			return new Bank(blz, string.IsNullOrEmpty(name) && bekannt != null ? bekannt : name);
		}

		public Bank(string blz, string name)
		{
			BLZ = blz;
			Name = name;
		}
	}
}
