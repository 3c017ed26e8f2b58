using System;
using GeschäftspartnerModul;

namespace LieferantenModul
{
	/// <summary>
	/// A supplier: a business partner (table kunden) loaded by its key.
	/// </summary>
	public class Lieferant : Geschäftspartner
	{
		public Lieferant(int id) : base(id)
		{
			using (WindowsControlLibrary.IDataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM kunden WHERE KundenID=@id", new WindowsControlLibrary.Parameter("id", id)))
			{
				if (!rd.Read())
					return;
				MatchCode = rd.GetString("aMatchcode");
				BetreuerID = rd.GetNullsafeInt("BetreuerID");
				FakturaNotizen = rd.GetString("aFakturaNotizen") ?? "";
				int lieferbedingungID = rd.GetNullsafeInt("LieferbedingungID");
				if (WindowsControlLibrary.DatensatzToolkit.IsValidID(lieferbedingungID))
					Lieferbedingung = new LieferbedingungsModul.Lieferbedingung(Benutzerverwaltung.User.Current, lieferbedingungID);
				FrachtHausNR = rd.GetString("aFrachtHausNr");
				FrachtPLZ = rd.GetString("aFrachtPLZ");
				FrachtStraße = rd.GetString("aFrachtStrasse");
				Lieferzeit = rd.GetString("aLieferzeit");
				WaehrungID = rd.GetNullsafeInt("WaehrungID");
				Steuernummer = rd.GetString("aSteuernummer");
				KostenStelleID = rd.GetNullsafeInt("KostenstelleID");
			}
		}

		/// <summary>A new supplier, not stored yet; its credit rating is a new one with the limit of new suppliers (Bonitaet of the supplier type).</summary>
		public Lieferant()
		{
			Bonitaet = new FiBuModul.Bonitaet(WindowsControlLibrary.GeschäftspartnerTyp.Lieferant);
		}

		private Fenvito.Änderungsverfolgung.History history;
		private BankenModul.Bankverbindungen bankverbindungen;
		private WindowsControlLibrary.DataRowLocker locker;

		/// <summary>The supplier's change history (Enabled false: saving writes none).</summary>
		public Fenvito.Änderungsverfolgung.History History
		{
			get { return history ?? (history = new Fenvito.Änderungsverfolgung.History(this, null, null, null)); }
		}

		public string MatchCode { get; set; } = "";
		/// <summary>The employee (personal.PersID) who looks after the supplier (0: none).</summary>
		public int BetreuerID { get; set; }
		public string FakturaNotizen { get; set; } = "";
		public LieferbedingungsModul.Lieferbedingung Lieferbedingung { get; set; }
		/// <summary>The freight address: house number, postcode, street.</summary>
		public string FrachtHausNR { get; set; } = "";
		public string FrachtPLZ { get; set; } = "";
		public string FrachtStraße { get; set; } = "";
		/// <summary>The supplier's usual lead time, as entered.</summary>
		public string Lieferzeit { get; set; } = "";
		/// <summary>The currency the supplier invoices in (0: the tenant's).</summary>
		public int WaehrungID { get; set; }
		public string Steuernummer { get; set; } = "";

		/// <summary>The supplier's bank connections; a new supplier gets its (empty) list here.</summary>
		public new BankenModul.Bankverbindungen Bankverbindungen
		{
			get
			{
				if (bankverbindungen == null)
					bankverbindungen = new BankenModul.Bankverbindungen(Benutzerverwaltung.User.Current, BankverbindungenID);
				return bankverbindungen;
			}
		}

		/// <summary>Takes the edit lock of the supplier (a new one needs none).</summary>
		public bool QueryEditmode()
		{
			if (ID == 0)
				return true;
			locker = new WindowsControlLibrary.DataRowLocker(Benutzerverwaltung.User.Current, "kunden", "KundenID", ID);
			return locker.QueryEditmode();
		}

		/// <summary>
		/// Saves the supplier without writing a history entry: a new one gets its row (and the next
		/// free number from MinLiNr on when it has none), then all its fields, its address and its
		/// bank connections are written.
		/// </summary>
		public void SpeichernOhneHistorie()
		{
			WindowsControlLibrary.DB_Connection db = Benutzerverwaltung.User.Current.Datenbankverbindung;
			if (ID == 0)
			{
				if (Nummer == 0)
					Nummer = System.Math.Max(FiBuModul.FiBuParameter.GetFibuParameter().Kontonummern.MinLiNr,
						System.Convert.ToInt32(db.gettext("SELECT IFNULL(MAX(Nummer),0)+1 FROM kunden WHERE eTyp=2")));
				Anlegen(WindowsControlLibrary.GeschäftspartnerTyp.Lieferant);
			}
			// a new group of accounts takes its key as it is saved, before the supplier's row names it
			if (bankverbindungen != null)
			{
				bankverbindungen.Save();
				BankverbindungenID = bankverbindungen.ID;
			}
			FelderSpeichern();
			db.UpdateValues("kunden", "KundenID=" + ID,
				new WindowsControlLibrary.Parameter("aMatchcode", MatchCode), new WindowsControlLibrary.Parameter("BetreuerID", WindowsControlLibrary.DB_Connection.NullsafeInt(BetreuerID)),
				new WindowsControlLibrary.Parameter("aFakturaNotizen", FakturaNotizen),
				new WindowsControlLibrary.Parameter("LieferbedingungID", WindowsControlLibrary.DB_Connection.NullsafeInt(Lieferbedingung == null ? 0 : Lieferbedingung.ID)),
				new WindowsControlLibrary.Parameter("aFrachtHausNr", FrachtHausNR), new WindowsControlLibrary.Parameter("aFrachtPLZ", FrachtPLZ),
				new WindowsControlLibrary.Parameter("aFrachtStrasse", FrachtStraße), new WindowsControlLibrary.Parameter("aLieferzeit", Lieferzeit),
				new WindowsControlLibrary.Parameter("WaehrungID", WindowsControlLibrary.DB_Connection.NullsafeInt(WaehrungID)),
				new WindowsControlLibrary.Parameter("aSteuernummer", Steuernummer),
				new WindowsControlLibrary.Parameter("KostenstelleID", WindowsControlLibrary.DB_Connection.NullsafeInt(KostenStelleID)));
		}

		private static readonly System.Collections.Generic.Dictionary<int, Lieferant> cache = new System.Collections.Generic.Dictionary<int, Lieferant>();

		/// <summary>While true, GetLieferant keeps each supplier it has loaded and hands it out again.</summary>
		public static bool CacheDataFromDB_Lieferanten { get; set; }

		/// <summary>The supplier with this key (kunden.KundenID), or null.</summary>
		public static Lieferant GetLieferant(int id)
		{
			Lieferant l;
			if (CacheDataFromDB_Lieferanten && cache.TryGetValue(id, out l))
				return l;
			l = new Lieferant(id);
			if (l.ID != id)
				l = null;
			if (CacheDataFromDB_Lieferanten)
				cache[id] = l;
			return l;
		}

		/// <summary>The supplier with this number (kunden.Nummer of a supplier); FenvitoRecordNotFoundException when there is none.</summary>
		public static Lieferant LieferantLaden(int nummer)
		{
			string id = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT KundenID FROM kunden WHERE eTyp=@t AND Nummer=@n",
				new WindowsControlLibrary.Parameter("t", WindowsControlLibrary.GeschäftspartnerTyp.Lieferant.ID), new WindowsControlLibrary.Parameter("n", nummer));
			if (id == null)
				throw new WindowsControlLibrary.FenvitoRecordNotFoundException();
			return new Lieferant(int.Parse(id));
		}

		/// <summary>The cost centre the supplier's work is booked to (0: none).</summary>
		public int KostenStelleID { get; set; }

		/// <summary>The cost unit the supplier's work is booked to (0: none).</summary>
		public int KostenTraegerID { get; set; }

		/// <summary>The supplier's name (its first company line), as a list shows it (the outsourcing dialog's catalogue items).</summary>
		public override string ToString()
		{
			return FirmBez1;
		}
	}
}
