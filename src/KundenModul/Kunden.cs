using System;
using System.Collections;
using Benutzerverwaltung;
using GeschäftspartnerModul;
using WindowsControlLibrary;

namespace KundenModul
{
	/// <summary>
	/// A customer (or supplier) of table kunden, with its address (table anschrift), its
	/// categories, its contact persons and its bank connections. Its fields can be changed and
	/// saved under the edit lock. A new customer (made with the empty constructor) gets its row on
	/// the first save; without number it then takes the next free one from MinKuNr on.
	/// </summary>
	public class Kunden
	{
		private int id;
		private int nummer;
		private readonly Anschrift anschrift;
		private readonly KategorienListe kategorienListe;
		private readonly IList ansprechpartner;
		private DataRowLocker locker;
		private int bankverbindungenID;
		private BankenModul.Bankverbindungen bankverbindungen;

		public GeschäftspartnerStatus Status = GeschäftspartnerStatus.Aktiv;
		public string EigeneNummer = "";
		public string MatchCode = "";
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

		/// <summary>A new customer, not stored yet.</summary>
		public Kunden()
		{
			FirmBez1 = FirmBez2 = TelefonVorw = Telefon = FaxVorw = Fax = Email = Web = "";
			anschrift = new Anschrift();
			ansprechpartner = new ArrayList();
		}

		/// <summary>Loads the customer with this key (kunden.KundenID).</summary>
		public Kunden(int id)
		{
			this.id = id;
			DB_Connection db = User.Current.Datenbankverbindung;
			int anschriftID;
			using (DataReaderEx rd = db.getResultReaderEx("SELECT * FROM kunden WHERE KundenID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new FenvitoIllegalOperationException(Fenvito.Globalization.Sprachtools.Translate("Kunde {0} nicht gefunden", id));
				nummer = rd.GetInt32("Nummer");
				FirmBez1 = rd.GetString("aFirm1");
				FirmBez2 = rd.GetString("aFirm2");
				TelefonVorw = rd.GetString("aTelefonVorw");
				Telefon = rd.GetString("aTelefon");
				FaxVorw = rd.GetString("aFaxVorw");
				Fax = rd.GetString("aFax");
				Email = rd.GetString("aEmail");
				Web = rd.GetString("aWeb");
				anschriftID = rd.GetNullsafeInt("AnschriftID");
				Status = (GeschäftspartnerStatus)rd.GetInt32("eStatus");
				EigeneNummer = rd.GetString("aEigeneNummer");
				MatchCode = rd.GetString("aMatchcode");
				Mobil = rd.GetString("aMobil");
				MobilVorw = rd.GetString("aMobilVorw");
				UST = rd.GetString("UST");
				Steuernummer = rd.GetString("aSteuernummer");
				Notizen = rd.GetString("aNotizen");
				FakturaNotizen = rd.GetString("aFakturaNotizen");
				BetreuerID = rd.GetInt32("BetreuerID");
				Preisliste = rd.GetInt32("PreislisteID");
				KostenStelleID = rd.GetInt32("KostenstelleID");
				bankverbindungenID = rd.GetInt32("BankVerbindungenID");
				int zbedID = rd.GetInt32("ZBedID");
				if (DatensatzToolkit.IsValidID(zbedID))
					Zahlungsbedingung = new FiBuModul.Zahlungsbedingung(User.Current, zbedID);
				int liefID = rd.GetInt32("LieferbedingungID");
				if (DatensatzToolkit.IsValidID(liefID))
					Lieferbedingung = new LieferbedingungsModul.Lieferbedingung(User.Current, liefID);
			}
			anschrift = DatensatzToolkit.IsValidID(anschriftID) ? new Anschrift(anschriftID) : new Anschrift();
			kategorienListe = new KategorienListe("kundenkategorienzuordnung", "KundenID", id);
			ansprechpartner = GeschäftspartnerModul.Ansprechpartner.Laden(id);
			locker = new DataRowLocker(User.Current, "kunden", "KundenID", id);
		}

		/// <summary>The customer as a business partner (same row of kunden).</summary>
		public static implicit operator Geschäftspartner(Kunden kunde)
		{
			return kunde == null ? null : Geschäftspartner.CreateGeschäftspartner(kunde.ID);
		}

		/// <summary>The business partner as a customer (same row of kunden).</summary>
		public static explicit operator Kunden(Geschäftspartner gp)
		{
			return gp == null ? null : new Kunden(gp.ID);
		}

		public int ID { get { return id; } }

		public int Nummer { get { return nummer; } set { nummer = value; } }

		public string FirmBez1 { get; set; }

		public string FirmBez2 { get; set; }

		public string TelefonVorw { get; set; }

		public string Telefon { get; set; }

		public string FaxVorw { get; set; }

		public string Fax { get; set; }

		public string Email { get; set; }

		public string Web { get; set; }

		public Anschrift Anschrift { get { return anschrift; } }

		/// <summary>The categories the customer is in (table kundenkategorienzuordnung).</summary>
		public KategorienListe KategorienListe { get { return kategorienListe; } }

		/// <summary>The customer's contact persons.</summary>
		public IList Ansprechpartner { get { return ansprechpartner; } }

		/// <summary>The customer's bank connections; a new customer gets its (empty) list here.</summary>
		public BankenModul.Bankverbindungen Bankverbindungen
		{
			get
			{
				if (bankverbindungen == null)
					bankverbindungen = new BankenModul.Bankverbindungen(User.Current, bankverbindungenID);
				return bankverbindungen;
			}
		}

		/// <summary>Takes the edit lock of the customer (a new one needs none).</summary>
		public bool QueryEditmode()
		{
			return locker == null || locker.QueryEditmode();
		}

		public void LeaveEditmode()
		{
			if (locker != null)
				locker.LeaveEditmode();
		}

		/// <summary>Writes the customer's fields and its address.</summary>
		public void Save()
		{
			anschrift.Save();
			User.Current.Datenbankverbindung.UpdateValues("kunden", "KundenID=" + id,
				new Parameter("aFirm1", FirmBez1), new Parameter("aFirm2", FirmBez2), new Parameter("aFirmBez1", FirmBez1),
				new Parameter("aTelefonVorw", TelefonVorw), new Parameter("aTelefon", Telefon),
				new Parameter("aFaxVorw", FaxVorw), new Parameter("aFax", Fax),
				new Parameter("aEmail", Email), new Parameter("aWeb", Web),
				new Parameter("AnschriftID", anschrift.ID));
		}

		/// <summary>
		/// Saves the customer without writing a history entry: a new one gets its row (and the
		/// next free number from MinKuNr on when it has none), then all its fields, its address and
		/// its bank connections are written.
		/// </summary>
		public void SpeichernOhneHistorie()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			if (!DatensatzToolkit.IsValidID(id))
			{
				if (nummer == 0)
					nummer = Math.Max(FiBuModul.FiBuParameter.GetFibuParameter().Kontonummern.MinKuNr,
						Convert.ToInt32(db.gettext("SELECT IFNULL(MAX(Nummer),0)+1 FROM kunden WHERE eTyp=1")));
				id = db.InsertValues_ID("kunden", new Parameter("Nummer", nummer), new Parameter("eTyp", 1));
				locker = new DataRowLocker(User.Current, "kunden", "KundenID", id);
			}
			Save();
			// a new group of accounts takes its key as it is saved, before the customer's row names it
			if (bankverbindungen != null)
			{
				bankverbindungen.Save();
				bankverbindungenID = bankverbindungen.ID;
			}
			db.UpdateValues("kunden", "KundenID=" + id,
				new Parameter("Nummer", nummer), new Parameter("eStatus", (int)Status),
				new Parameter("aEigeneNummer", EigeneNummer), new Parameter("aMatchcode", MatchCode),
				new Parameter("aMobil", Mobil), new Parameter("aMobilVorw", MobilVorw),
				new Parameter("UST", UST), new Parameter("aSteuernummer", Steuernummer),
				new Parameter("aNotizen", Notizen), new Parameter("aFakturaNotizen", FakturaNotizen),
				new Parameter("BetreuerID", DB_Connection.NullsafeInt(BetreuerID)),
				new Parameter("PreislisteID", DB_Connection.NullsafeInt(Preisliste)),
				new Parameter("KostenstelleID", DB_Connection.NullsafeInt(KostenStelleID)),
				new Parameter("BankVerbindungenID", DB_Connection.NullsafeInt(bankverbindungenID)),
				new Parameter("ZBedID", DB_Connection.NullsafeInt(Zahlungsbedingung == null ? 0 : Zahlungsbedingung.ID)),
				new Parameter("LieferbedingungID", DB_Connection.NullsafeInt(Lieferbedingung == null ? 0 : Lieferbedingung.ID)));
		}

		/// <summary>Deletes the customer with its category links and contact persons.</summary>
		public void Delete()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			db.nonquery("DELETE FROM kundenkategorienzuordnung WHERE KundenID=@id", new Parameter("id", id));
			db.nonquery("DELETE FROM ansprechpartner WHERE KundenID=@id", new Parameter("id", id));
			db.nonquery("DELETE FROM kunden WHERE KundenID=@id", new Parameter("id", id));
			if (DatensatzToolkit.IsValidID(anschrift.ID))
				db.nonquery("DELETE FROM anschrift WHERE AnschriftID=@id", new Parameter("id", anschrift.ID));
		}
	}
}
