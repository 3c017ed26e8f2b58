using System;
using Benutzerverwaltung;
using Fenvito.Base;
using GeschäftspartnerModul;
using WindowsControlLibrary;

namespace KundenModul
{
	/// <summary>
	/// A customer: one row of the table kunden (eTyp 1), with its address and bank connections. A
	/// new customer gets its row on the first save; a customer without number then takes the next
	/// free one from MinKuNr on.
	/// </summary>
	public class Kunden : FenvitoLockableDatenklasse
	{
		public int Nummer;
		public GeschäftspartnerStatus Status = GeschäftspartnerStatus.Aktiv;
		public string EigeneNummer = "";
		public string FirmBez1 = "";
		public string FirmBez2 = "";
		public string MatchCode = "";
		public string Email = "";
		public string Web = "";
		public string Telefon = "";
		public string TelefonVorw = "";
		public string Fax = "";
		public string FaxVorw = "";
		public string Mobil = "";
		public string MobilVorw = "";
		public string UST = "";
		public string Steuernummer = "";
		public string Notizen = "";
		public string FakturaNotizen = "";
		public int BetreuerID;
		public int Preisliste;
		public int KostenStelleID;
		public FiBuModul.Zahlungsbedingung Zahlungsbedingung;
		public LieferbedingungsModul.Lieferbedingung Lieferbedingung;
		private readonly Anschrift anschrift = new Anschrift();
		private int bankverbindungenID;
		private BankenModul.Bankverbindungen bankverbindungen;

		public Kunden()
		{
		}

		public Kunden(int id) : base(id)
		{
		}

		public Anschrift Anschrift { get { return anschrift; } }

		/// <summary>The customer's bank connections; a new customer gets its (empty) list here.</summary>
		public BankenModul.Bankverbindungen Bankverbindungen
		{
			get
			{
				if (bankverbindungen == null)
				{
					if (!DatensatzToolkit.IsValidID(bankverbindungenID))
						bankverbindungenID = Convert.ToInt32(Db.gettext("SELECT IFNULL(MAX(BankVerbindungenID),0)+1 FROM kunden"));
					bankverbindungen = BankenModul.Bankverbindungen.Laden(bankverbindungenID);
				}
				return bankverbindungen;
			}
		}

		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = new Fenvito.Dal.Schema.Table("kunden");
			parms.EntityBezeichnung = "Kunde";
			parms.EntityGeschlecht = Geschlecht.Männlich;
		}

		protected override void LoadFields(IDataReaderEx rd)
		{
			Nummer = rd.GetInt32("Nummer");
			Status = (GeschäftspartnerStatus)rd.GetInt32("eStatus");
			EigeneNummer = rd.GetString("aEigeneNummer");
			FirmBez1 = rd.GetString("aFirmBez1");
			FirmBez2 = rd.GetString("aFirmBez2");
			MatchCode = rd.GetString("aMatchcode");
			anschrift.Straße = rd.GetString("aStrasse");
			anschrift.Postfach = rd.GetString("aPostfach");
			anschrift.PLZ = rd.GetString("aPLZ");
			anschrift.Ort = rd.GetString("aOrt");
			anschrift.LandID = rd.GetInt32("LandID");
			anschrift.Land = rd.GetString("aLand");
			Email = rd.GetString("aEmail");
			Web = rd.GetString("aWeb");
			Telefon = rd.GetString("aTelefon");
			TelefonVorw = rd.GetString("aTelefonVorw");
			Fax = rd.GetString("aFax");
			FaxVorw = rd.GetString("aFaxVorw");
			Mobil = rd.GetString("aMobil");
			MobilVorw = rd.GetString("aMobilVorw");
			UST = rd.GetString("aUST");
			Steuernummer = rd.GetString("aSteuernummer");
			Notizen = rd.GetString("aNotizen");
			FakturaNotizen = rd.GetString("aFakturaNotizen");
			BetreuerID = rd.GetInt32("BetreuerID");
			Preisliste = rd.GetInt32("PreislisteID");
			KostenStelleID = rd.GetInt32("KostenstelleID");
			bankverbindungenID = rd.GetInt32("BankVerbindungenID");
			int zbedID = rd.GetInt32("ZahlungsbedingungenID");
			if (DatensatzToolkit.IsValidID(zbedID))
				Zahlungsbedingung = new FiBuModul.Zahlungsbedingung(User.Current, zbedID);
			int liefID = rd.GetInt32("LieferbedingungID");
			if (DatensatzToolkit.IsValidID(liefID))
				Lieferbedingung = new LieferbedingungsModul.Lieferbedingung(User.Current, liefID);
		}

		protected override Parameter[] GetSaveFields()
		{
			return new Parameter[]
			{
				new Parameter("Nummer", Nummer), new Parameter("eTyp", 1), new Parameter("eStatus", (int)Status),
				new Parameter("aEigeneNummer", EigeneNummer), new Parameter("aFirmBez1", FirmBez1), new Parameter("aFirmBez2", FirmBez2),
				new Parameter("aMatchcode", MatchCode), new Parameter("aStrasse", anschrift.Straße), new Parameter("aPostfach", anschrift.Postfach),
				new Parameter("aPLZ", anschrift.PLZ), new Parameter("aOrt", anschrift.Ort), new Parameter("LandID", DB_Connection.NullsafeInt(anschrift.LandID)),
				new Parameter("aLand", anschrift.Land), new Parameter("aEmail", Email), new Parameter("aWeb", Web),
				new Parameter("aTelefon", Telefon), new Parameter("aTelefonVorw", TelefonVorw), new Parameter("aFax", Fax),
				new Parameter("aFaxVorw", FaxVorw), new Parameter("aMobil", Mobil), new Parameter("aMobilVorw", MobilVorw),
				new Parameter("aUST", UST), new Parameter("aSteuernummer", Steuernummer), new Parameter("aNotizen", Notizen),
				new Parameter("aFakturaNotizen", FakturaNotizen), new Parameter("BetreuerID", DB_Connection.NullsafeInt(BetreuerID)),
				new Parameter("PreislisteID", DB_Connection.NullsafeInt(Preisliste)), new Parameter("KostenstelleID", DB_Connection.NullsafeInt(KostenStelleID)),
				new Parameter("BankVerbindungenID", DB_Connection.NullsafeInt(bankverbindungenID)),
				new Parameter("ZahlungsbedingungenID", DB_Connection.NullsafeInt(Zahlungsbedingung == null ? 0 : Zahlungsbedingung.ID)),
				new Parameter("LieferbedingungID", DB_Connection.NullsafeInt(Lieferbedingung == null ? 0 : Lieferbedingung.ID))
			};
		}

		/// <summary>A customer without number takes the next free one from MinKuNr on.</summary>
		protected override void ValidateBeforeSave()
		{
			if (Nummer == 0)
			{
				int min = FiBuModul.FiBuParameter.GetFibuParameter().Kontonummern.MinKuNr;
				Nummer = Math.Max(min, Convert.ToInt32(Db.gettext("SELECT IFNULL(MAX(Nummer),0)+1 FROM kunden WHERE eTyp=1")));
			}
		}

		protected override void SaveAdditionalData()
		{
			if (bankverbindungen != null)
				bankverbindungen.Save();
		}

		/// <summary>Saves the customer without writing a history entry.</summary>
		public void SpeichernOhneHistorie()
		{
			Save();
		}
	}
}
