using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BankenModul
{
	/// <summary>
	/// A bank account of a partner or of the tenant (table bankverbindung): bank, account number
	/// (or IBAN) and BIC.
	/// </summary>
	public class Bankverbindung : IDatensatz
	{
		private int id;
		private Bank bank;
		private string kontonummer = "";
		private string swift = "";
		private string iban = "";
		private bool standard;

		private Bankverbindung()
		{
		}

		/// <summary>The account with this key among the partner's accounts (loaded from its row).</summary>
		public Bankverbindung(Bankverbindungen bankverbindungen, int id)
		{
			Bankverbindung bv = GetByID(id);
			if (bv == null)
				throw new FenvitoRecordNotFoundException(Fenvito.Globalization.Sprachtools.Translate("Bankverbindung {0} nicht gefunden", id));
			this.id = bv.id;
			bank = bv.bank;
			kontonummer = bv.kontonummer;
			swift = bv.swift;
			iban = bv.iban;
			standard = bv.standard;
		}

		/// <summary>The account with this key, or null.</summary>
		/// <summary>A new bank connection in the list; it is stored when the list is saved.</summary>
		public Bankverbindung(Bankverbindungen liste)
		{
			liste.Hinzufügen(this);
		}

		/// <summary>Writes the connection as one of the list with this ID; a new one gets its row.</summary>
		public void Save(int bankverbindungenID)
		{
			Parameter[] p = new Parameter[]
			{
				new Parameter("BankverbindungenID", bankverbindungenID), new Parameter("bStandard", standard),
				new Parameter("aBLZ", bank == null ? "" : bank.BLZ), new Parameter("aBankname", bank == null ? "" : bank.Name),
				new Parameter("aKontonummer", kontonummer), new Parameter("aSWIFT", swift), new Parameter("aIBAN", iban)
			};
			if (DatensatzToolkit.IsValidID(id))
				User.Current.Datenbankverbindung.UpdateValues("bankverbindung", "BankverbindungID=" + id, p);
			else
				id = User.Current.Datenbankverbindung.InsertValues_ID("bankverbindung", p);
		}

		public static Bankverbindung GetByID(int id)
		{
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT bv.*, b.aBLZ AS BankBLZ, b.aName AS BankName, b.aSwift AS BankSwift FROM bankverbindung bv"
				+ " LEFT JOIN bank b ON b.BankID=bv.BankID WHERE BankverbindungID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					return null;
				Bankverbindung bv = new Bankverbindung();
				bv.id = id;
				// an account the bank-details import writes names its bank by BankID (a row of bank)
				if (DatensatzToolkit.IsValidID(rd.GetNullsafeInt("BankID")))
					bv.bank = new Bank(rd.GetString("BankBLZ"), rd.GetString("BankName")) { Swift = rd.GetString("BankSwift") };
				else
					bv.bank = new Bank(rd.GetString("aBLZ"), rd.GetString("aBankname"));
				bv.kontonummer = rd.GetString("aKontonummer");
				bv.swift = rd.GetString("aSWIFT");
				bv.iban = rd.GetString("aIBAN");
				bv.standard = rd.GetBoolean("bStandard");
				if (DatensatzToolkit.IsValidID(rd.GetInt32("LandID")))
				{
					bv.bank.Anschrift = new Anschrift();
					bv.bank.Anschrift.LandID = rd.GetInt32("LandID");
				}
				return bv;
			}
		}

		public int ID { get { return id; } }

		public int BankverbindungID { get { return id; } }

		public Bank Bank { get { return bank; } set { bank = value; } }

		public string Kontonummer { get { return kontonummer; } set { kontonummer = value; } }

		/// <summary>The bank's BIC.</summary>
		public string SWIFT { get { return swift; } set { swift = value; } }

		public string IBAN { get { return iban; } set { iban = value; } }

		/// <summary>The account number, with its bank's name where one is set, as a list shows the account.</summary>
		public override string ToString()
		{
			return bank == null || string.IsNullOrEmpty(bank.Name) ? kontonummer : kontonummer + " (" + bank.Name + ")";
		}

		/// <summary>The partner's default account among its accounts.</summary>
		public bool Standard { get { return standard; } set { standard = value; } }

		private bool modified;

		public bool Modified { get { return modified; } }

		/// <summary>Writes the account back to its row.</summary>
		public void Save()
		{
			User.Current.Datenbankverbindung.UpdateValues("bankverbindung", "BankverbindungID=" + id,
				new Parameter("aBLZ", bank.BLZ), new Parameter("aBankname", bank.Name),
				new Parameter("aKontonummer", kontonummer), new Parameter("aSWIFT", swift),
				new Parameter("aIBAN", iban), new Parameter("bStandard", standard));
			modified = false;
		}

		/// <summary>The record is not stored yet (it has no key).</summary>
		public bool IsNew { get { return ID == 0; } }

		public void SetModified()
		{
			modified = true;
		}
	}
}
