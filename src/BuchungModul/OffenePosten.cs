/*
 * Models one open item of a posting on a customer or supplier account, stored as a row of the
 * offene_posten table. The first constructor derives a new item from a posting and an account: it
 * sets the type, the collective account, the payment terms and the due dates. The caller then
 * adjusts fields and calls OPVerbuchen, which inserts the row and takes the new ID. The second
 * constructor loads an existing row by ID. Edits follow QueryEditmode (lock and reload), then
 * Save, then LeaveEditmode. Related objects load lazily on first access, and helpers recompute
 * discounts, due dates and currency amounts at the stored rate.
 */
using System;
using System.Windows.Forms;

using WindowsControlLibrary;
using System.Data;
using System.Data.OleDb;

using FiBuModul;
using BankenModul;
using GeschäftspartnerModul;

namespace BuchungModul
{
	/// <summary>
	/// Dies ist die Klasse zum anlegen / öffnen von Offenen Posten.	
	/// </summary>
	public class OffenePosten : ILockableDatensatz
	{
		Benutzerverwaltung.User user;
		/// <summary>
		/// Instance queries go through this connection, taken from the user passed in; Skontoabzug,
		/// the DatumBeleg fallback and the WertAnzeigen/WertEingeben overloads use the current
		/// user's connection instead.
		/// </summary>
		WindowsControlLibrary.DB_Connection dbConn;
		/// <summary>
		/// Row locker, created only by Load and OPVerbuchen; Save, QueryEditmode, LeaveEditmode and
		/// Editiermodus dereference it, so one of those two must have run first.
		/// </summary>
		WindowsControlLibrary.DataRowLocker rowVersionInfo;
		bool modified;
		/// <summary>
		/// Stays 0 for an item built from a posting until OPVerbuchen stores the ID returned by the
		/// insert.
		/// </summary>
		private int opID = 0;
		
		WindowsControlLibrary.ZahlungsArt zahlungsArt;
		KontoArt kontoArt;
		int buchungID;
		FenvitoDate belegDatum;
		FenvitoDate datumAusgleich;
		FenvitoDate datumErzeugt;
		string belegNr1;
		string belegNr2;
		OPTyp opTyp;
		OPStatus opStatus;
		/// <summary>
		/// Set only by the posting constructor; Load leaves it null, so OPVerbuchen, which reads
		/// KundenID and KontoArt from it, needs that constructor.
		/// </summary>
		IKontoInterface konto;
		Standardbuchung aktBuchung;
		Zahlungsbedingung aktZahlungsbedingung;
		private FenvitoDate datumMitSkonto1;
		FenvitoDate datumMitSkonto2;
		FenvitoDate datumOhneSkonto;
		int sachKontoID;
		decimal umsatzSoll;
		decimal umsatzHaben;
		/// <summary>
		/// The two remaining-amount fields hold one signed amount split by side: the Restbetrag
		/// setter leaves at most one of them nonzero.
		/// </summary>
		decimal restbetragSoll;
		decimal restbetragHaben;
		decimal skontoBetrag1;
		decimal skontoBetrag2;
		int mahnStufe;
		bool mahnen;
		bool mahnVorschlag;
		bool stunden;
		decimal zinsen;
		FenvitoDate datumNeuFällig;
		FenvitoDate datumLtzMahn;
		int kundenID;
		/// <summary>
		/// -1 marks "no bank account"; the Bankverbindung setter restores it when given null.
		/// </summary>
		int bankverbindungID = -1;
		private Geschäftspartner aktGeschäftspartner;
		Bankverbindung bankverbindung;
		bool zusammenfassen;
		bool zahlungGesperrt;
		bool zvEinzel;
		bool zvSammel;
		decimal skontoAbzug;
		decimal zahlungsBetrag;
		string verwZweck1;
		string verwZweck2;
		string verwZweck3;
		string verwZweck4;
        AuslandsZV auslandsZV;
        // Währung
        private WährungsModul.Währung währung;
		/// <summary>
		/// Kept in step with währung by the Währung setter; Load fills only this ID and the
		/// currency object is fetched on demand.
		/// </summary>
		private int währungID;
		decimal kurs;
		decimal kursGuV;
		decimal zahlungskurs;
		
        /// <summary>
        /// Neuen OP anlegen
        /// Die Felder müssen anschließend noch angepasst werden
        /// </summary>
        /// <param name="AktBuchung"></param>
        /// <param name="Konto"></param>
        public OffenePosten(Benutzerverwaltung.User user, Standardbuchung AktBuchung, IKontoInterface Konto)
		{
            this.user = user;
			dbConn = user.Datenbankverbindung;
			aktBuchung = AktBuchung;
			buchungID = aktBuchung.ID;
			konto = Konto;
			kundenID = Konto.KundenID;
			kontoArt = Konto.KontoArt;
			// Assigned through the property so that währungID follows the posting's currency.
			Währung = aktBuchung.Währung;
			kurs = aktBuchung.Kurs;
			DatumBeleg = new FenvitoDate(aktBuchung.Belegdatum);

			// The collective ledger account is the receivables account for customer accounts and
			// the payables account for every other account type.
			if (Konto.KontoArt == KontoArt.Kunde)
				sachKontoID = ((WindowsControlLibrary.IDatabaseRow)FiBuModul.FiBuParameter.GetFibuParameter().Forderungenkonto).ID;
			else
				sachKontoID = ((WindowsControlLibrary.IDatabaseRow)FiBuModul.FiBuParameter.GetFibuParameter().Verbindlichkeitenkonto).ID;

			belegNr1 = aktBuchung.Belegnummer1;
			belegNr2 = aktBuchung.Belegnummer2;
			opStatus = OPStatus.offen;
			// Besides the type, OPTypSetzen may set the dunning flag, so it runs before Mahnen is
			// read by OPVerbuchen.
			OPTypSetzen(aktBuchung.KontoSoll , aktBuchung.KontoHaben, aktBuchung.Herkunft);
			datumErzeugt = new FenvitoDate(dbConn.GetDate());

			// When the posting carries no payment type, the account's own type is used, which
			// requires Konto to be a PersonKonto or the cast throws.
			ZahlungsArt = aktBuchung.ZahlungsArt != null ? aktBuchung.ZahlungsArt : ((PersonKonto)Konto).ZahlungsArt;
			// Both sources may be null; the setter then stores null, and the getter read on the
			// next line resolves the terms lazily from the posting or partner.
			Zahlungsbedingung = aktBuchung.Zahlungsbedingung != null ? aktBuchung.Zahlungsbedingung : Konto.Zahlungsbedingung;

            // Computes the three due dates from the document date, e.g. a document dated 1 March
            // with 10 discount days and 30 net days gives 11 March and 31 March.
            TageBerechnen(Zahlungsbedingung, DatumBeleg.Date);
		}
		
        /// <summary>
        /// Einen Offenen Posten laden
        /// </summary>
        /// <param name="opID"></param>
        public OffenePosten(Benutzerverwaltung.User user, int opID)
		{
            this.user = user;
			dbConn = user.Datenbankverbindung;
			this.opID = opID;
			// Throws an ApplicationException when no row with this ID exists.
			Load();
		}

		public int ID
		{
			get 
			{
				return opID;
			}
		}
		#region Nicht in DB
		public WindowsControlLibrary.ZahlungsArt ZahlungsArt 
		{
			get
			{
				return zahlungsArt;
			}
			set
			{
				zahlungsArt = value;
			}
		}

		public Zahlungsbedingung Zahlungsbedingung
		{
			get
			{
				// Resolved once and cached; a periodic posting uses its recurring terms if that ID
				// is valid, any other posting uses the partner's terms, and the standard terms
				// fill in when neither exists. Assigning null makes the next read resolve again.
				if(aktZahlungsbedingung == null)
				{
                    if (AktBuchung.PeriodischVerbuchen)
					{
                        if (DatensatzToolkit.IsValidID(AktBuchung.WiederkehrendeZBEDID))
							aktZahlungsbedingung		= new Zahlungsbedingung(user, aktBuchung.WiederkehrendeZBEDID);
						else
							aktZahlungsbedingung		= Zahlungsbedingung.GetStandardZBedingung(user);
					}
					else
					{
                        if (Geschäftspartner.Zahlungsbedingung == null)
							aktZahlungsbedingung		= Zahlungsbedingung.GetStandardZBedingung(user);
						else
							aktZahlungsbedingung		= Geschäftspartner.Zahlungsbedingung;
					}
				}

				return aktZahlungsbedingung;
			}
			set
			{
				aktZahlungsbedingung = value;
			}
		}

		public decimal Restbetrag
		{
			get
			{
				// Credit minus debit, so a positive result is a credit balance and a negative one
				// a debit balance.
				return this.restbetragHaben - this.restbetragSoll;
			}
			set
			{
				// Example: setting -150 stores 150 on the debit side and 0.00 on the credit side,
				// and the getter returns -150 again; setting 0 takes the else branch and leaves
				// both sides at zero.
				if (value > 0)
				{
					this.restbetragHaben = Math.Abs(value);
					// This constructor yields zero with two decimal places (0.00).
					this.restbetragSoll = new decimal(0, 0, 0, false, 2);
				}
				else
				{
					this.restbetragHaben = new decimal(0, 0, 0, false, 2);
					this.restbetragSoll = Math.Abs(value);
				}
			}
		}

		public Geschäftspartner Geschäftspartner
		{
			get
			{
				if (aktGeschäftspartner == null)
				{
					// Built from kundenID on first access and cached, so kundenID must already be
					// set by a constructor or by Load.
					aktGeschäftspartner = Geschäftspartner.CreateGeschäftspartner(kundenID);
				}

				return aktGeschäftspartner;
			}
		}

		public Bankverbindung Bankverbindung
		{
			get
			{
                // Loaded only when a valid ID is stored and the partner has a bank account list;
                // otherwise null is returned and nothing is cached.
                if (bankverbindung == null && DatensatzToolkit.IsValidID(bankverbindungID) && Geschäftspartner.Bankverbindungen != null)
					bankverbindung = new Bankverbindung(Geschäftspartner.Bankverbindungen, bankverbindungID);

				return bankverbindung;
			}
			set
			{
				bankverbindung = value;
				bankverbindungID = (bankverbindung != null) ? bankverbindung.BankverbindungID : -1;
			}
		}

		public Standardbuchung AktBuchung
		{
			get
			{
                // For a loaded item the posting is built from BuchungID on first access; an item
                // created from a posting already holds it.
                if (aktBuchung == null && DatensatzToolkit.IsValidID(BuchungID))
				{
					aktBuchung = new Standardbuchung(user, this.BuchungID);
				}

				return aktBuchung;
			}
		}

		public string BuchungText
		{
			get
			{
				// Runs a query on every access; the value is not cached.
				return dbConn.gettext("select aBuchungText from Buchung where BuchungID=" + BuchungID);
			}
		}

		public string KontoNr
		{
			get
			{
				// Concatenates the partner's account type label with its account number.
				return Geschäftspartner.KontoArt.Bezeichnung + Geschäftspartner.KontoNr; 
			}
		}

		public decimal KursGuV 
		{
			get { return kursGuV; }
			set { kursGuV = value; }
		}

		public decimal Kurs 
		{ 
			get { return kurs; }
			set { kurs = value; }
		}

		public decimal Zahlungskurs 
		{ 
			get { return zahlungskurs; }
			set { zahlungskurs = value; }
		}

		public WährungsModul.Währung Währung 
		{ 
			get 
			{ 
				// Fetched by ID on first access after Load; once set, the cached object is
				// returned.
				if (DatensatzToolkit.IsValidID(währungID) && this.währung == null)
					this.währung = WährungsModul.Währung.GetByID(währungID);

				return this.währung; 
			}
			set 
			{ 
                // Storing the ID alongside the object keeps the lazy getter and Save writing the
                // same currency.
                währungID = DatensatzToolkit.GetNullSafeID(value);
				währung = value; 
			}
		}
		#endregion

		public FenvitoDate DatumBeleg 
		{
			get
			{
				// Without a stored document date a new date from the database's current date is
				// returned on each call and not stored; OPVerbuchen and Save then write that date.
				if (belegDatum != null)
					return belegDatum;
				else
                    return new WindowsControlLibrary.FenvitoDate(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Date);
			}
			set
			{
				belegDatum = value;
			}
		}
		
		#region Funktionen eingebaut
		public AuslandsZV AuslandsZV 
		{
			get 
			{
				// Created from the current ID on first access and cached, so for an item that is
				// not yet inserted it is bound to ID 0.
				if (auslandsZV == null)
					auslandsZV = new AuslandsZV(this.ID);

				return auslandsZV;
			}
		}
		#endregion

		#region Behaviour

		public int BuchungID
		{
			get
			{
				return buchungID;
			}
		}

		public FenvitoDate DatumAusgleich
		{
			get
			{
				return datumAusgleich;
			}
		}

		public FenvitoDate DatumErzeugt
		{
			get 
			{
				return datumErzeugt;
			}
		}
		public string BelegnummerFürVerwendungszweck
		{
			get
			{
				// For a supplier the second document number is used when it is non-empty; every
				// other case falls back to the first.
				if(Geschäftspartner.Typ == GeschäftspartnerTyp.Lieferant && BelegNr2 != null && BelegNr2.Length > 0)
					return BelegNr2;
				else
					return BelegNr1;
			}
		}
		
		public string BelegNr1
		{
			get
			{
				return belegNr1;
			}
			set 
			{ 
				belegNr1 = value;
			}
		}
		
		public string BelegNr2
		{
			get
			{
				return belegNr2;
			}
			set
			{
				belegNr2 = value;
			}
		}
		
		public OPTyp OffenerPostenTyp
		{
			get
			{
				return opTyp;
			}
			set
			{
					opTyp = value;
			}
		}

		public OPStatus OPStatus
		{
			get
			{
				return opStatus;
			}
			set 
			{ 
					opStatus = value; 
			}
		}
		
		public FenvitoDate DatumMitSkonto1
		{
			get 
			{ 
				return datumMitSkonto1;
			}
			set
			{
					datumMitSkonto1 = value;
			}
		}
		
		public FenvitoDate DatumMitSkonto2
		{
			get 
			{ 
				return datumMitSkonto2;
			}
			set
			{
					datumMitSkonto2 = value;
			}
		}

		public FenvitoDate DatumOhneSkonto
		{
			get 
			{ 
				return datumOhneSkonto;
			}
			set
			{
					datumOhneSkonto = value;
			}
		}
		
		public int SachKontoID
		{
			get
			{
				return sachKontoID;
			}
		}

		public decimal UmsatzSoll
		{
			get 
			{ 
				return umsatzSoll;
			}
			set
			{
					umsatzSoll = value;
			}
		}
		
		public decimal UmsatzHaben
		{
			get 
			{ 
				return umsatzHaben;
			}
			set
			{
					umsatzHaben = value;
			}
		}
		
		public decimal SkontoBetrag1
		{
			get 
			{ 
				return skontoBetrag1;
			}
			set
			{
					skontoBetrag1 = value;
			}
		}

		public decimal SkontoBetrag2
		{
			get 
			{ 
				return skontoBetrag2;
			}
			set
			{
					skontoBetrag2 = value;
			}
		}

		public decimal SkontoAbzug
		{
			get
			{
				return skontoAbzug;
			}
			set
			{
				skontoAbzug = value;
			}
		}

		public decimal ZahlungsBetrag
		{
			get
			{
				return zahlungsBetrag;
			}
			set
			{
				zahlungsBetrag = value;
			}
		}

		public int MahnStufe
		{
			get
			{
				return mahnStufe;
			}
			set
			{
					mahnStufe = value;
			}
		}

		public bool Mahnen
		{
			get
			{
				return mahnen;
			}
			set
			{
				mahnen = value;
			}
		}

		public bool MahnVorschlag
		{
			get
			{
				return mahnVorschlag;
			}
			set
			{
				mahnVorschlag = value;
			}
		}

		public bool Stunden
		{
			get
			{
				return stunden;
			}
			set
			{
				stunden = value;
			}
		}

		public decimal Zinsen
		{
			get
			{
				return zinsen;
			}
			set 
			{ 
				zinsen = value;
			}
		}
		
		public FenvitoDate DatumNeuFällig
		{
			get 
			{ 
				return datumNeuFällig;
			}
			set
			{
					datumNeuFällig = value;
			}
		}

		public FenvitoDate DatumLtzMahn
		{
			get 
			{ 
				return datumLtzMahn;
			}
			set
			{
				datumLtzMahn = value;
			}
		}

		public string VerwZweck1
		{
			get { return verwZweck1; }
			set { verwZweck1 = value;}
		}

		public string VerwZweck2
		{
			get { return verwZweck2; }
			set { verwZweck2 = value;}
		}

		public string VerwZweck3
		{
			get { return verwZweck3; }
			set { verwZweck3 = value;}
		}

		public string VerwZweck4
		{
			get { return verwZweck4; }
			set { verwZweck4 = value;}
		}

		public bool Zusammenfassen
		{
			get 
			{
				return zusammenfassen;
			}
			set
			{
				zusammenfassen = value;
			}
		}

		public bool ZahlungGesperrt
		{
			get 
			{
				return zahlungGesperrt;
			}
			set
			{
				zahlungGesperrt = value;
			}
		}

		public bool ZVEinzel
		{
			get { return zvEinzel; }
			set { zvEinzel = value; }
		}

		public bool ZVSammel
		{
			get { return zvSammel; }
			set { zvSammel = value; }
		}

		public int Anzahl_ZahlungsZuordnungen
		{
			get
			{
				// Counts the payment assignment rows for this item with a fresh query on each
				// access.
				return Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM opzahlungzuordnung WHERE OPID=" + ID));
			}
		}
		#endregion
		#region LoadSave

		private void Load()
		{
			// Reads every persisted column of the row into the fields, replacing any unsaved
			// in-memory values.
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM offene_posten WHERE OPID=" + ID))
			{
	            if (dr.Read() == false)
	                throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Datensatz konnte nicht gefunden werden"));

	            buchungID = dr.GetNullsafeInt("BuchungID");
	            kundenID = dr.GetNullsafeInt("KundenID");
				belegNr1 = dr.GetString("aBelegNr1");
				belegNr2 = dr.GetString("aBelegNr2");
				datumErzeugt = dr.GetFenvitoDate("dateErzeugt");
				datumAusgleich = dr.GetFenvitoDate("dateAusgleich");
				datumMitSkonto1 = dr.GetFenvitoDate("dateFaelligMitSK1");
				datumMitSkonto2 = dr.GetFenvitoDate("dateFaelligMitSK2");
				datumOhneSkonto = dr.GetFenvitoDate("dateFaelligOhneSK");
				datumNeuFällig = dr.GetFenvitoDate("dateNeuFaellig");
				datumLtzMahn = dr.GetFenvitoDate("dateLtzMahn");
				belegDatum = dr.GetFenvitoDate("dateBelegDatum");
				kontoArt = WindowsControlLibrary.KontoArt.GetByID(dr.GetInt32("eKontoArt"));
				mahnStufe = dr.GetInt32("MahnStufe");
				opTyp = WindowsControlLibrary.OPTyp.GetByID(dr.GetInt32("eOPTyp"));
				// Status is stored as the enum's integer value, whereas account type, item type
				// and payment type are mapped through their GetByID lookups.
				opStatus = (OPStatus)dr.GetInt32("eStatus");
				sachKontoID = dr.GetNullsafeInt("SachKontoID");
				skontoBetrag1 = dr.GetDecimal("fpSkontoBetrag1");
	            skontoBetrag2 = dr.GetDecimal("fpSkontoBetrag2");
	            umsatzHaben = dr.GetDecimal("fpUmsatzHaben");
	            umsatzSoll = dr.GetDecimal("fpUmsatzSoll");
	            restbetragHaben = dr.GetDecimal("fpRestbetragHaben");
	            restbetragSoll = dr.GetDecimal("fpRestbetragSoll");
	            zinsen = dr.GetDecimal("fpZinsen");
				mahnen = dr.GetBoolean("bMahnStatus");
				mahnVorschlag = dr.GetBoolean("bMahnVorschlag");
				stunden = dr.GetBoolean("bStunden");
	            zahlungsArt = WindowsControlLibrary.ZahlungsArt.GetByID(dr.GetInt32("eZahlungsart"));
	            zusammenfassen = dr.GetBoolean("bZusammenfassen");
	            ZahlungGesperrt = dr.GetBoolean("bZahlungGesperrt");
	            zvEinzel = dr.GetBoolean("bZVEinzel");
	            zvSammel = dr.GetBoolean("bZVSammel");
	            skontoAbzug = dr.GetDecimal("fpSkontoAbzug");
	            zahlungsBetrag = dr.GetDecimal("fpZahlungsBetrag");
				bankverbindungID = dr.GetNullsafeInt("BankverbindungID");
				verwZweck1 = dr.GetString("aVerwZweck1");
				verwZweck2 = dr.GetString("aVerwZweck2");
				verwZweck3 = dr.GetString("aVerwZweck3");
				verwZweck4 = dr.GetString("aVerwZweck4");

	            kurs = dr.GetDecimal("fpKurs");
	            zahlungskurs = dr.GetDecimal("fpZahlungsKurs");
	            währungID = dr.GetInt32("waehrungID");
			}

			// A fresh locker is created for the loaded ID on each Load.
			rowVersionInfo = CreateRowVersionInfo();
		}

		public void OPAusbuchen(FenvitoDate date)
		{
			try
			{
				// QueryEditmode reloads the row, so the settling below starts from the stored
				// values.
				QueryEditmode();
				//daten ausbuchen
				opStatus = OPStatus.ausgeglichen;
				// Settling marks the item as balanced on the given date, blocks further payment
				// and clears both remaining sides before the full Save.
				datumAusgleich = date;
				zahlungGesperrt = true;
				restbetragSoll = Convert.ToDecimal(0);
				restbetragHaben = Convert.ToDecimal(0);
                // Speichern
                Save();

				LeaveEditmode();
			}
            catch (Exception e)
            {
				throw e;
			}
            finally
            {
                // The finally block releases the lock also when Save throws.
                LeaveEditmode();
			}
		}

		public void OPVerbuchen()
		{
			// A new item starts with its remaining amount equal to its turnover on each side.
			restbetragSoll = UmsatzSoll;
			restbetragHaben = UmsatzHaben;

			// Inserts the row and keeps the returned key as the item's ID; the status is written
			// as open regardless of the opStatus field, and both discount amounts are rounded with
			// FMath.Round before storing.
			opID = dbConn.InsertValues_ID(
				"Offene_Posten",
				new Parameter("BuchungID", BuchungID),
                new Parameter("KundenID", konto.KundenID),
				new Parameter("SachKontoID", SachKontoID),
				new Parameter("eZahlungsart", ZahlungsArt),
				new Parameter("EOPTYP", OffenerPostenTyp),
				new Parameter("fpUmsatzSoll", UmsatzSoll),
				new Parameter("fpUmsatzHaben", UmsatzHaben),
				new Parameter("fpRestbetragSoll", UmsatzSoll),
				new Parameter("fpRestbetragHaben", UmsatzHaben),
				new Parameter("eKontoArt", konto.KontoArt),
				new Parameter("dateErzeugt", DatumErzeugt),
				new Parameter("dateFaelligmitSK1", DatumMitSkonto1), 
				new Parameter("dateFaelligmitSK2", DatumMitSkonto2), 
				new Parameter("dateFaelligohneSK", DatumOhneSkonto), 
				new Parameter("aBelegNr1", BelegNr1), 
				new Parameter("aBelegNr2", BelegNr2),
				new Parameter("fpSkontoBetrag1", WindowsControlLibrary.FMath.Round(SkontoBetrag1)), 
				new Parameter("fpSkontoBetrag2", WindowsControlLibrary.FMath.Round(SkontoBetrag2)),
				new Parameter("dateBelegdatum", DatumBeleg), 
				new Parameter("bMahnstatus", Mahnen), 
				new Parameter("eStatus", OPStatus.offen), 
				new Parameter("fpKurs", Kurs), 
				new Parameter("waehrungID", Währung)
				);

			// The locker is created only now, because it is keyed by the ID just returned.
			rowVersionInfo = CreateRowVersionInfo();
		}

		public void SkontoAusrechnen()
		{
			// Each discount is the gap between the remaining amount and that amount after
			// FMath.ProzentAbschlagen with the terms' rate. Math.Abs keeps it positive for both
			// debit and credit items, and a rate of 0 would leave no gap, giving a discount of 0.
			SkontoBetrag1 = Math.Abs(Restbetrag - WindowsControlLibrary.FMath.ProzentAbschlagen(Restbetrag, Zahlungsbedingung.SkontoSatz));
			SkontoBetrag2 = Math.Abs(Restbetrag - WindowsControlLibrary.FMath.ProzentAbschlagen(Restbetrag, Zahlungsbedingung.SkontoSatz2));
		}

        public void TageBerechnen(Zahlungsbedingung zahlungsbedingung, DateTime belegDatum)
		{
			// With no first discount rate the first discount date falls back to the net due date.
			if(zahlungsbedingung.SkontoSatz > 0)
				DatumMitSkonto1 = new FenvitoDate(belegDatum.Date.AddDays(zahlungsbedingung.SkontoTage));
			else
				DatumMitSkonto1 = new FenvitoDate(belegDatum.AddDays(zahlungsbedingung.NettoTage));

			// The second discount date follows the same rule with the second rate and day count.
			if(zahlungsbedingung.SkontoSatz2 > 0)
				DatumMitSkonto2 = new FenvitoDate(belegDatum.Date.AddDays(zahlungsbedingung.SkontoTage2));
			else
				DatumMitSkonto2 = new FenvitoDate(belegDatum.AddDays(zahlungsbedingung.NettoTage));

			// The net due date is always the document date plus the net days.
			DatumOhneSkonto = new FenvitoDate(belegDatum.Date.AddDays(zahlungsbedingung.NettoTage));
		}

        public void SkontoDatumAbweichendFällig(Zahlungsbedingung aktZahlungsbedingung, System.DateTime FälligDatum)
		{
			// The discount dates are counted back from a changed net due date by the gap between
			// net days and discount days. Example: net 30, discount 10, due on the 31st gives the
			// 11th. The condition and the values come from the aktZahlungsbedingung parameter;
			// without one (a document without payment terms) from the property Zahlungsbedingung.
			Zahlungsbedingung zb = aktZahlungsbedingung != null ? aktZahlungsbedingung : Zahlungsbedingung;
			// Here the discount days, not the rates, decide; with zero discount days the discount
			// date equals the new due date.
			if(zb.SkontoTage > 0)
				DatumMitSkonto1 = new FenvitoDate(FälligDatum.AddDays(-zb.NettoTage+zb.SkontoTage));
			else
				DatumMitSkonto1 = new FenvitoDate(FälligDatum);

			if(zb.SkontoTage2 > 0)
				DatumMitSkonto2 = new FenvitoDate(FälligDatum.AddDays(-zb.NettoTage+zb.SkontoTage2));
			else
				DatumMitSkonto2 = new FenvitoDate(FälligDatum);
						   
			DatumOhneSkonto = new FenvitoDate(FälligDatum);
		}

        public void OPTypSetzen(IKontoInterface KontoSoll, IKontoInterface KontoHaben, Herkunft herkunft)
        {
			// With no debit account only the credit side decides: a supplier there makes an
			// invoice, any other account a credit note. Returning early skips the dunning logic
			// below.
			if(KontoSoll == null)
			{
				if(KontoHaben.KontoArt == KontoArt.Lieferant)
					opTyp = OPTyp.Rechnung;
				else
					opTyp = OPTyp.Gutschrift;
				return;
			}
			// With no credit account the rule is mirrored: a supplier on the debit side makes a
			// credit note, any other account an invoice.
			if(KontoHaben == null)
			{
				if(KontoSoll.KontoArt == KontoArt.Lieferant)
					opTyp = OPTyp.Gutschrift;
				else
					opTyp = OPTyp.Rechnung;
				return;
			}
            //Rechnungen
            if (KontoSoll.KontoArt == KontoArt.Kunde && 
				(KontoHaben.Funktion == KontoFunktion.Mehrwertst || herkunft == Herkunft.VK || herkunft == Herkunft.ER || herkunft == Herkunft.Warenausgang))
            {
                opTyp = OPTyp.Rechnung;
				// Only this branch and the supplier credit-note branch switch dunning on; the
				// others leave the flag as it was.
				mahnen = true;
            }
            else if ((KontoSoll.Funktion == KontoFunktion.Mehrwertst || herkunft == Herkunft.VK || herkunft == Herkunft.ER || herkunft == Herkunft.Warenausgang) &&
				KontoHaben.KontoArt == KontoArt.Kunde)
            {
                opTyp = OPTyp.Gutschrift;
            }
            else if (KontoSoll.KontoArt == KontoArt.Lieferant && 
				(KontoHaben.Funktion == KontoFunktion.Vorst || herkunft == Herkunft.VK || herkunft == Herkunft.ER || herkunft == Herkunft.Warenausgang))
            {
                opTyp = OPTyp.Gutschrift;
				mahnen = true;
            }
            else if ((KontoSoll.Funktion == KontoFunktion.Vorst || herkunft == Herkunft.VK || herkunft == Herkunft.ER || herkunft == Herkunft.Warenausgang) &&
				KontoHaben.KontoArt == KontoArt.Lieferant)
            {
                opTyp = OPTyp.Rechnung;
            }
            else if (KontoSoll.KontoArt != KontoArt.Sachkonto && KontoHaben.KontoArt != KontoArt.Sachkonto)
            {
                opTyp = OPTyp.Umbuchung;
            }
            else
            {
                opTyp = OPTyp.Umbuchung;
            }
		}

		public void OPLöschen(Standardbuchung AktBuchung)
		{
			// The dependent rows are removed first, while their subqueries can still find the
			// items' OPIDs in offene_posten.
			dbConn.nonquery("DELETE FROM opmeldedatensatz WHERE OPID IN (SELECT OPID FROM offene_posten WHERE BuchungID=@id)", new Parameter("id", AktBuchung.ID));
			dbConn.nonquery("DELETE FROM opauslandszv WHERE OPID IN (SELECT OPID FROM offene_posten WHERE BuchungID=@id)", new Parameter("id", AktBuchung.ID));
			// Deletes every item of the posting, together with the linked report and foreign
			// payment rows of all those items.
			dbConn.nonquery("DELETE FROM offene_posten WHERE BuchungID="+AktBuchung.ID);
		}

        public void SpeichernKorrektur()
		{			  
			// The difference is the item's document date minus the posting's current document
			// date. Example: item dated 10 May, posting now dated 15 May gives -5 days, so a due
			// date of 9 June becomes 14 June. The in-memory fields are not updated; only the row
			// changes.
			TimeSpan dif = DatumBeleg.Date.Subtract(AktBuchung.Belegdatum.Date);
			dbConn.UpdateValues
			(
				"offene_posten",
				"OPID=" + ID,
				new Parameter("aBelegNr1", AktBuchung.Belegnummer1),
				new Parameter("aBelegNr2", AktBuchung.Belegnummer2),
				new Parameter("dateFaelligmitSK1", DatumMitSkonto1.Date.Subtract(dif)),
				new Parameter("dateFaelligmitSK2", DatumMitSkonto2.Date.Subtract(dif)),
				new Parameter("dateFaelligohneSK", DatumOhneSkonto.Date.Subtract(dif)),
				new Parameter("dateBelegdatum", AktBuchung.Belegdatum)
			);
		}

        public static void Skontoabzug(FenvitoDate datum, IKontoInterface konto)
		{
			// A missing date or account leaves all rows unchanged.
			if(datum == null || konto == null)
				return;

			DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			// Restricts the updates to the account's items with status 1 that are flagged for
			// neither single nor collective payment.
			string sqlOption = " WHERE eStatus=1 AND bZVEinzel=0 AND bZVSammel=0 AND KundenID=" + konto.KundenID;

			//macht alle ops beim aufruf auf 0
			dbConn.nonquery("UPDATE offene_posten SET fpSkontoabzug=0" + sqlOption);
			//schreibt skonto 2 fällig rein
			dbConn.nonquery("UPDATE offene_posten SET fpSkontoabzug=fpSkontobetrag2" + sqlOption + 
				" AND dateFaelligmitSK2>=" + WindowsControlLibrary.DbTools.DateToDBValue(datum.Date));
			//schreibt skonto 1 fällig rein
			dbConn.nonquery("UPDATE offene_posten SET fpSkontoabzug=fpSkontobetrag1" + sqlOption + 
				" AND dateFaelligmitSK1>=" + WindowsControlLibrary.DbTools.DateToDBValue(datum.Date));
		}

		public decimal WertAnzeigen(decimal wert)
		{
			// Without an active booking dialog the amount is converted at the item rate only when
			// the item's currency differs from the client currency.
			if (BuchungModul.StandardbuchungDialog1.AktuelleBuchung == null)
				return WertAnzeigen(wert, 2, this.währungID != Benutzerverwaltung.User.Current.Mandant.WährungID);

			int MandantenWährungID = Benutzerverwaltung.User.Current.Mandant.WährungID;
			WährungsModul.Währung Buchungswährung = BuchungModul.StandardbuchungDialog1.AktuelleBuchung.Währung;

			bool IstBelegwährung = this.währungID != MandantenWährungID;
			bool IstBelegwährungZahlungswährungUngleich = this.währungID != Buchungswährung.ID;
			bool IstZahlungswährungMandantenwährungUngleich = MandantenWährungID != Buchungswährung.ID;

			// When the dialog's booking currency is not the client currency, an item in another
			// currency passes unchanged. An item in the booking currency is multiplied by kurs,
			// e.g. 100 at 1.1 gives 110.00.
			if (IstZahlungswährungMandantenwährungUngleich)
			{
				if (IstBelegwährungZahlungswährungUngleich)
					return wert;
				else
					return WindowsControlLibrary.FMath.Round(wert * kurs, 2);
			}

			// When the booking currency equals the client currency the two remaining flags are
			// equal, so both following checks return the amount unchanged.
			if (!IstBelegwährung && !IstBelegwährungZahlungswährungUngleich && !IstZahlungswährungMandantenwährungUngleich)
				return wert;
			if (IstBelegwährung && IstBelegwährungZahlungswährungUngleich)
				return wert;
			return WertAnzeigen(wert, 2, IstBelegwährungZahlungswährungUngleich);
		}

		public decimal WertAnzeigen(decimal wert, int währungsNKS, bool istFremdwährung)
		{
			// Multiplies by Kurs and rounds to the given decimal places only for a foreign
			// currency; otherwise the amount passes unchanged.
			if (! istFremdwährung)
				return wert;
			return WindowsControlLibrary.FMath.Round(wert * Kurs, währungsNKS);
		}

		public decimal WertEingeben(decimal wert)
		{
			// Inverse of WertAnzeigen: the same case analysis, but converting by division.
			if (BuchungModul.StandardbuchungDialog1.AktuelleBuchung == null)
				return WertEingeben(wert, 2, this.währungID != Benutzerverwaltung.User.Current.Mandant.WährungID);

			int MandantenWährungID = Benutzerverwaltung.User.Current.Mandant.WährungID;
			WährungsModul.Währung Buchungswährung = BuchungModul.StandardbuchungDialog1.AktuelleBuchung.Währung;

			bool IstBelegwährung = this.währungID != MandantenWährungID;
			bool IstBelegwährungZahlungswährungUngleich = this.währungID != Buchungswährung.ID;
			bool IstZahlungswährungMandantenwährungUngleich = MandantenWährungID != Buchungswährung.ID;

			// In the branch that converts, a kurs of 0 makes the decimal division throw
			// DivideByZeroException.
			if (IstZahlungswährungMandantenwährungUngleich)
			{
				if (IstBelegwährungZahlungswährungUngleich)
					return wert;
				else
					return WindowsControlLibrary.FMath.Round(wert / kurs, 2);
			}

			if (!IstBelegwährung && !IstBelegwährungZahlungswährungUngleich && !IstZahlungswährungMandantenwährungUngleich)
				return wert;
			if (IstBelegwährung && IstBelegwährungZahlungswährungUngleich)
				return wert;
			return WertEingeben(wert, 2, IstBelegwährungZahlungswährungUngleich);
		}

		public decimal WertEingeben(decimal wert, int währungsNKS, bool istFremdwährung)
		{
			if (! istFremdwährung)
				return wert;
			// Divides by Kurs and rounds to the given decimal places; a Kurs of 0 throws
			// DivideByZeroException.
			return WindowsControlLibrary.FMath.Round(wert / Kurs, währungsNKS);
		}

		public void Save()
		{
			// Writes the editable columns for this ID; posting, partner, collective account,
			// turnover, account type and item type are written only by OPVerbuchen.
			dbConn.UpdateValues(
				"Offene_Posten",
				"OPID =" + ID,
				new Parameter("eZahlungsart", ZahlungsArt), 
				new Parameter("eStatus", this.OPStatus), 
				new Parameter("bMahnstatus", Mahnen), 
				new Parameter("bMahnVorschlag", MahnVorschlag), 
				new Parameter("dateNeuFaellig", DatumNeuFällig), 
				new Parameter("dateAusgleich", DatumAusgleich), 
				new Parameter("dateLtzMahn", DatumLtzMahn), 
				new Parameter("MahnStufe", MahnStufe), 
				new Parameter("bStunden", Stunden), 
				new Parameter("fpZinsen", Zinsen), 
				new Parameter("fpRestbetragSoll", this.restbetragSoll), 
				new Parameter("fpRestbetragHaben", this.restbetragHaben), 
				new Parameter("dateFaelligmitSK1", DatumMitSkonto1), 
				new Parameter("dateFaelligmitSK2", DatumMitSkonto2), 
				new Parameter("dateFaelligohneSK", DatumOhneSkonto), 
				new Parameter("fpSkontoBetrag1", SkontoBetrag1), 
				new Parameter("fpSkontoBetrag2", SkontoBetrag2), 
				new Parameter("aBelegNr1", BelegNr1), 
				new Parameter("aBelegNr2", BelegNr2), 
				new Parameter("dateBelegdatum", DatumBeleg), 
				new Parameter("bZusammenfassen", Zusammenfassen), 
				new Parameter("bZahlungGesperrt", ZahlungGesperrt), 
				new Parameter("bZVEinzel", ZVEinzel), 
				new Parameter("bZVSammel", ZVSammel), 
				new Parameter("fpSkontoAbzug", SkontoAbzug), 
				new Parameter("fpZahlungsBetrag", ZahlungsBetrag), 
				new Parameter("BankverbindungID", DB_Connection.NullsafeInt(bankverbindungID)), 
				new Parameter("aVerwZweck1", VerwZweck1), 
				new Parameter("aVerwZweck2", VerwZweck2), 
				new Parameter("aVerwZweck3", VerwZweck3), 
				new Parameter("aVerwZweck4", VerwZweck4), 
				new Parameter("fpKurs", Kurs), 
				new Parameter("fpZahlungsKurs", Zahlungskurs), 
				new Parameter("WaehrungID", Währung)
			);

			modified = false;
			// Clears the change flag and records the write on the row locker.
			rowVersionInfo.Modify();

			// Runs after the update so the partner's level is taken from the stored rows,
			// including this item's new dunning level. Example: unsettled items at levels 1 and 3
			// give 3.
			Geschäftspartner.MahnStufe = LtzMahnStufe;
			Geschäftspartner.SaveLtzMahnung();
		}

		private int LtzMahnStufe
		{
			get
			{
				// Takes the highest dunning level among the partner's items that are not balanced;
				// when there are none the query yields no text and 0 is used.
				string rs  = dbConn.gettext("select max(MAHNSTUFE) from Offene_Posten where  KundenID = " + kundenID + " and eStatus <> " + (int)OPStatus.ausgeglichen);
				return (rs != null) ? int.Parse(rs) : 0;
			}
		}
		#endregion
		#region ILockableObject Member
		public bool Modified
		{
			get
			{
				return modified;
			}
			set
			{
				modified = value;
			}
		}

		public void Reject()
		{
			// Only clears the flag; field values are not restored.
			modified = false;
		}

		public void SetModified()
		{
			modified = true;
		}
		#endregion

		#region IDatensatz Member
        public bool IsNew
        {
            get
            {
                return false;
            }
        }

		public void Delete()
		{
		}
		#endregion

		#region EditingMode
		public bool QueryEditmode()
		{
			try
			{
				// When the locker grants edit mode the row is reloaded so edits start from the
				// stored state; false means edit mode was not granted.
				if (rowVersionInfo.QueryEditmode())
				{
					Load();

					return true;
				}
				return false;
			}
            catch (EditmodeFailedException ex)
            {
                // A lock held by another user surfaces as an ApplicationException naming that
                // user.
                throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Offene Posten kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}

		public void LeaveEditmode() 
		{ 
			rowVersionInfo.LeaveEditmode();
		}
		public bool Editiermodus
		{
			get
			{
				return rowVersionInfo.Editiermodus;
			}
		}

		private DataRowLocker CreateRowVersionInfo()
		{
            // Keyed by table, key column and the current ID, so it has to be created after the ID
            // is known.
            return new DataRowLocker(user, "offene_posten", "OPID", ID);
		}
		#endregion
	}
}
