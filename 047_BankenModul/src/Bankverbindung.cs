using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BankenModul
{
	/// <summary>
	/// A bank account of a partner or of the tenant (table bankverbindung): bank, account number
	/// (or IBAN) and BIC.
	/// </summary>
	public class Bankverbindung
	{
		private int id;
		private Bank bank;
		private string kontonummer = "";
		private string swift = "";

		private Bankverbindung()
		{
		}

		/// <summary>The account with this key, or null.</summary>
		public static Bankverbindung GetByID(int id)
		{
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM bankverbindung WHERE BankverbindungID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					return null;
				Bankverbindung bv = new Bankverbindung();
				bv.id = id;
				bv.bank = new Bank(rd.GetString("aBLZ"), rd.GetString("aBankname"));
				bv.kontonummer = rd.GetString("aKontonummer");
				bv.swift = rd.GetString("aSWIFT");
				return bv;
			}
		}

		public int ID { get { return id; } }

		public Bank Bank { get { return bank; } }

		public string Kontonummer { get { return kontonummer; } }

		/// <summary>The bank's BIC.</summary>
		public string SWIFT { get { return swift; } }
	}
}
