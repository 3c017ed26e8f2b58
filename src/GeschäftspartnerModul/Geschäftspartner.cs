using System;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;
using BankenModul;

namespace GeschäftspartnerModul
{
	/// <summary>
	/// A customer or supplier (table kunden; eTyp tells which), its address a row of anschrift (kunden.AnschriftID).
	/// </summary>
	public class Geschäftspartner : IDatensatz
	{
		private int id;
		private GeschäftspartnerTyp typ;
		private int nummer;
		private string eigeneNummer = "";
		private string firmBez1 = "";
		private string firmBez2 = "";
		private Anschrift anschrift = new Anschrift();
		private int zahlungsbedingungID;
		private int bonitaetID;
		private FiBuModul.Bonitaet bonitaet;
		private ZahlungsArt zahlungsArt;
		private int mahnStufe;
		private int bankverbindungenID;
		private Bankverbindungen bankverbindungen;
		private string ust = "";
		private string email = "";
		private string mobil = "";
		private string mobilVorw = "";
		private string fax = "";
		private string faxVorw = "";
		private string telefon = "";
		private string telefonVorw = "";
		private string web = "";
		private bool mahnsperre;
		private bool auftragssperre;
		private int kontoID;
		private int mTag1, mTag2, mTag3, mahnRhyt;
		private FenvitoDate mahnungDate;

		/// <summary>A new partner, not stored yet (a subclass gives it its row; Load fills it).</summary>
		public Geschäftspartner()
		{
		}

		/// <summary>The partner with this key (kunden.KundenID), loaded; empty when there is none.</summary>
		protected Geschäftspartner(int kundenID)
		{
			Laden(kundenID);
		}

		/// <summary>The partner with this key (kunden.KundenID), or null.</summary>
		public static Geschäftspartner CreateGeschäftspartner(int kundenID)
		{
			Geschäftspartner gp = new Geschäftspartner();
			return gp.Laden(kundenID) ? gp : null;
		}

		/// <summary>The partner with this number (kunden.Nummer), or null.</summary>
		public static Geschäftspartner GeschäftspartnerLaden(string nummer)
		{
			string id = User.Current.Datenbankverbindung.gettext("SELECT KundenID FROM kunden WHERE Nummer=@n", new Parameter("n", nummer));
			return id == null ? null : CreateGeschäftspartner(int.Parse(id));
		}

		private bool Laden(int kundenID)
		{
			int anschriftID;
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM kunden WHERE KundenID=@id", new Parameter("id", kundenID)))
			{
				if (!rd.Read())
					return false;
				Geschäftspartner gp = this;
				gp.id = rd.GetInt32("KundenID");
				gp.typ = GeschäftspartnerTyp.GetByID(rd.GetInt32("eTyp"));
				gp.nummer = rd.GetInt32("Nummer");
				gp.eigeneNummer = rd.GetString("aEigeneNummer");
				gp.firmBez1 = rd.GetString("aFirmBez1");
				gp.firmBez2 = rd.GetString("aFirmBez2");
				anschriftID = rd.GetNullsafeInt("AnschriftID");
				gp.zahlungsbedingungID = rd.GetInt32("ZBedID");
				gp.bonitaetID = rd.GetInt32("BoniID");
				gp.bonitaet = null;
				gp.zahlungsArt = ZahlungsArt.GetByID(rd.GetInt32("eZahlungsart"));
				gp.mahnStufe = rd.GetInt32("MahnStufe");
				gp.bankverbindungenID = rd.GetInt32("BankVerbindungenID");
				gp.bankverbindungen = null;
				gp.ust = rd.GetString("UST");
				gp.email = rd.GetString("aEmail");
				gp.mobil = rd.GetString("aMobil");
				gp.mobilVorw = rd.GetString("aMobilVorw");
				gp.fax = rd.GetString("aFax");
				gp.faxVorw = rd.GetString("aFaxVorw");
				gp.telefon = rd.GetString("aTelefon");
				gp.telefonVorw = rd.GetString("aTelefonVorw");
				gp.web = rd.GetString("aWeb");
				gp.mahnsperre = rd.GetBoolean("bMahnsperre");
				gp.auftragssperre = rd.GetBoolean("bAuftragssperre");
				gp.kontoID = rd.GetInt32("KontoID");
				gp.mTag1 = rd.GetInt32("Kulanztage1");
				gp.mTag2 = rd.GetInt32("Kulanztage2");
				gp.mTag3 = rd.GetInt32("Kulanztage3");
				gp.mahnRhyt = rd.GetInt32("MahnRhythmus");
				gp.mahnungDate = rd.GetFenvitoDate("dateLtzMahn");
				gp.status = (GeschäftspartnerStatus)rd.GetInt32("eStatus");
				gp.notizen = rd.GetString("aNotizen") ?? "";
				gp.fakturaNotizen = rd.GetString("aFakturaNotizen") ?? "";
			}
			anschrift = new Anschrift(anschriftID);
			return true;
		}

		public int ID { get { return id; } }

		public GeschäftspartnerTyp Typ { get { return typ; } }

		/// <summary>The partner's number with us (its person account number).</summary>
		public int Nummer { get { return nummer; } set { nummer = value; } }

		/// <summary>Our own number with the partner (a supplier's customer number for us).</summary>
		public string EigeneNummer { get { return eigeneNummer; } set { eigeneNummer = value; } }

		/// <summary>The two lines of the company name.</summary>
		public string FirmBez1 { get { return firmBez1; } set { firmBez1 = value; } }

		public string FirmBez2 { get { return firmBez2; } set { firmBez2 = value; } }

		/// <summary>The company name, both lines.</summary>
		public string Firmenname { get { return (firmBez1 + " " + firmBez2).Trim(); } }

		public Anschrift Anschrift { get { return anschrift; } }

		/// <summary>Writes name, address and the bank accounts loaded back (the address to its anschrift row, made when there is none).</summary>
		public void Save()
		{
			anschrift.Save();
			if (bankverbindungen != null)
				bankverbindungen.Save();
			User.Current.Datenbankverbindung.UpdateValues("kunden", "KundenID=" + id,
				new Parameter("aFirmBez1", firmBez1), new Parameter("aFirmBez2", firmBez2),
				new Parameter("aFirm1", firmBez1),
				new Parameter("AnschriftID", anschrift.ID));
		}

		/// <summary>Loads the partner with this key (kunden.KundenID) into this object.</summary>
		public void Load(int kundenID)
		{
			if (!Laden(kundenID))
				throw new FenvitoRecordNotFoundException(Fenvito.Globalization.Sprachtools.Translate("Geschäftspartner {0} nicht gefunden", kundenID));
		}

		/// <summary>Locks the partner for the user's edit (see DataRowLocker); false when another holds it.</summary>
		public bool QueryEditmode()
		{
			return new DataRowLocker(User.Current, "kunden", "KundenID", id).QueryEditmode();
		}

		/// <summary>Releases the user's edit lock of the partner (see DataRowLocker), if he holds one.</summary>
		public void LeaveEditmode()
		{
			new DataRowLocker(User.Current, "kunden", "KundenID", id).LeaveEditmode();
		}

		/// <summary>The partner's payment terms, or null.</summary>
		public FiBuModul.Zahlungsbedingung Zahlungsbedingung
		{
			get { return DatensatzToolkit.IsValidID(zahlungsbedingungID) ? new FiBuModul.Zahlungsbedingung(User.Current, zahlungsbedingungID) : null; }
			set { zahlungsbedingungID = value == null ? 0 : value.ID; }
		}

		/// <summary>The partner's credit rating (kunden.BoniID), or null; loaded once and kept, so that what is set on it is written when the partner's fields are.</summary>
		public FiBuModul.Bonitaet Bonitaet
		{
			get { return bonitaet ?? (bonitaet = DatensatzToolkit.IsValidID(bonitaetID) ? new FiBuModul.Bonitaet(bonitaetID) : null); }
			protected set { bonitaet = value; }
		}

		/// <summary>The partner's person account (customer or supplier account of its number).</summary>
		public FiBuModul.PersonKonto PersonKonto
		{
			get { return FiBuModul.PersonKonto.PersonKontoLaden(User.Current, nummer, typ == GeschäftspartnerTyp.Kunde ? KontoArt.Kunde : KontoArt.Lieferant); }
		}

		public ZahlungsArt ZahlungsArt { get { return zahlungsArt; } }

		/// <summary>The partner with this key (kunden.KundenID), or null.</summary>
		public static Geschäftspartner GeschäftspartnerLaden(int kundenID)
		{
			return CreateGeschäftspartner(kundenID);
		}

		/// <summary>Whether the key names a default partner (kunden.KundenID 1 and 2, PersonKonto's DefaultKundenID and DefaultLieferantID); a ledger account's key 0 names none.</summary>
		public static bool IsDefaultGeschäftspartner(int kundenID)
		{
			return kundenID == 1 || kundenID == 2;
		}

		/// <summary>The kind of the partner's person account.</summary>
		public KontoArt KontoArt
		{
			get { return typ == GeschäftspartnerTyp.Kunde ? KontoArt.Kunde : KontoArt.Lieferant; }
		}

		/// <summary>The key of the partner's person account (personenkonto.PersonenKontoID).</summary>
		public int KontoID { get { return kontoID; } }

		/// <summary>The number of the partner's person account (its number).</summary>
		public int KontoNr { get { return nummer; } }

		/// <summary>The dunning level reached (0 none).</summary>
		public int MahnStufe { get { return mahnStufe; } set { mahnStufe = value; } }

		/// <summary>Date of the last dunning letter (null: none yet).</summary>
		public FenvitoDate MahnungDate { get { return mahnungDate; } set { mahnungDate = value; } }

		/// <summary>Dunning is blocked for the partner.</summary>
		public bool Mahnsperre { get { return mahnsperre; } }

		/// <summary>No orders may be placed with the partner.</summary>
		public bool Auftragssperre { get { return auftragssperre; } }

		/// <summary>The partner's own grace days of levels 1 to 3 and dunning rhythm (0: those of the ledger set-up).</summary>
		public int MTag1 { get { return mTag1; } }

		public int MTag2 { get { return mTag2; } }

		public int MTag3 { get { return mTag3; } }

		public int MahnRhyt { get { return mahnRhyt; } }

		/// <summary>Writes the dunning level reached and the date of the last letter.</summary>
		public void SaveLtzMahnung()
		{
			User.Current.Datenbankverbindung.UpdateValues("kunden", "KundenID=" + id,
				new Parameter("MahnStufe", mahnStufe),
				new Parameter("dateLtzMahn", mahnungDate == null ? null : (object)mahnungDate.Date));
		}

		/// <summary>The balance of the partner's open items, signed as their remainders (Haben minus Soll: a customer's credit notes positive).</summary>
		public decimal OffenePosten
		{
			get
			{
				string summe = User.Current.Datenbankverbindung.gettext(
					"SELECT SUM(fpRestbetragHaben-fpRestbetragSoll) FROM offene_posten WHERE KundenID=@id", new Parameter("id", id));
				return string.IsNullOrEmpty(summe) ? 0m : Convert.ToDecimal(summe);
			}
		}

		/// <summary>The partner's bank accounts, or null when it has none; loaded once and kept, so that a default account picked among them is written when the partner is saved.</summary>
		public Bankverbindungen Bankverbindungen
		{
			get { return bankverbindungen ?? (bankverbindungen = DatensatzToolkit.IsValidID(bankverbindungenID) ? Bankverbindungen.Laden(bankverbindungenID) : null); }
		}

		/// <summary>The key of the partner's bank accounts (kunden.BankVerbindungenID, 0: none).</summary>
		protected int BankverbindungenID { get { return bankverbindungenID; } set { bankverbindungenID = value; } }

		/// <summary>Stores a new partner of this kind: its row, numbered, then its key.</summary>
		protected void Anlegen(GeschäftspartnerTyp typ)
		{
			this.typ = typ;
			id = User.Current.Datenbankverbindung.InsertValues_ID("kunden", new Parameter("Nummer", nummer), new Parameter("eTyp", typ.ID));
		}

		/// <summary>Writes the partner's own fields (numbers, names, communication, notes, payment terms, credit rating, bank accounts, status) and its address.</summary>
		protected void FelderSpeichern()
		{
			Save();
			if (bonitaet != null)
				bonitaet.Save();
			User.Current.Datenbankverbindung.UpdateValues("kunden", "KundenID=" + id,
				new Parameter("Nummer", nummer), new Parameter("aEigeneNummer", eigeneNummer), new Parameter("eStatus", (int)status),
				new Parameter("UST", ust), new Parameter("aEmail", email), new Parameter("aMobil", mobil), new Parameter("aMobilVorw", mobilVorw),
				new Parameter("aFax", fax), new Parameter("aFaxVorw", faxVorw), new Parameter("aTelefon", telefon), new Parameter("aTelefonVorw", telefonVorw),
				new Parameter("aWeb", web), new Parameter("aNotizen", notizen),
				new Parameter("ZBedID", DB_Connection.NullsafeInt(zahlungsbedingungID)),
				new Parameter("BoniID", DB_Connection.NullsafeInt(bonitaet == null ? bonitaetID : bonitaet.BonitaetID)),
				new Parameter("BankVerbindungenID", DB_Connection.NullsafeInt(bankverbindungenID)));
		}

		/// <summary>The partner's contact persons (Ansprechpartner), in the order entered.</summary>
		public IList Ansprechpartner
		{
			get { return GeschäftspartnerModul.Ansprechpartner.Laden(id); }
		}

		/// <summary>VAT identification number.</summary>
		public string UST { get { return ust; } set { ust = value; } }

		public string Email { get { return email; } set { email = value; } }

		public string Mobil { get { return mobil; } set { mobil = value; } }

		public string MobilVorw { get { return mobilVorw; } set { mobilVorw = value; } }

		public string Fax { get { return fax; } set { fax = value; } }

		public string FaxVorw { get { return faxVorw; } set { faxVorw = value; } }

		public string Telefon { get { return telefon; } set { telefon = value; } }

		public string TelefonVorw { get { return telefonVorw; } set { telefonVorw = value; } }

		public string Web { get { return web; } set { web = value; } }

		private GeschäftspartnerStatus status;
		private string notizen = "";

		/// <summary>A customer or only a prospect.</summary>
		public GeschäftspartnerStatus Status { get { return status; } }

		public string Notizen { get { return notizen; } set { notizen = value; } }

		private string fakturaNotizen = "";

		/// <summary>The partner's note shown when a document of theirs is opened (kunden.aFakturaNotizen).</summary>
		public string FakturaNotizen { get { return fakturaNotizen; } }

		private bool modified;

		public bool Modified { get { return modified; } }

		/// <summary>The record is not stored yet (it has no key).</summary>
		public bool IsNew { get { return ID == 0; } }

		public void SetModified()
		{
			modified = true;
		}
	}
}
