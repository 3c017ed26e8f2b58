/*
 * Manages a cash sheet for one booking period of a cash book, stored as a Kassenblatt row and
 * locked for editing through a DataRowLocker. The first constructor picks the current or the
 * following period, depending on which one already has a sheet, then inserts the row at once and
 * keeps its new ID. The second constructor loads an existing row by ID. Balances come from the
 * sheet's Kassenbeleg rows: Ausrechnen_Kassenblatt totals income and spending into the end
 * balance, while BeständeAktualisieren and BeständePrüfen walk the running balance receipt by
 * receipt. Verbuchen(Sitzung) turns unposted receipts into Standardbuchung bookings inside one
 * transaction and then marks the sheet posted, and BelegInKasseBuchen transfers a document into a
 * cash receipt and recomputes the sheet and cash book totals.
 */
using System;
using System.Collections;
using System.Data;
using BelegeModul;
using Benutzerverwaltung;
using FiBuModul;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;

using Fenvito.Globalization;


namespace BuchungModul
{
	/// <summary>
	/// ILockableDatensatz is met by QueryEditmode, Editiermodus and LeaveEditmode, which all
	/// delegate to rowVersionInfo. Both constructors create that locker only once kassenblattID is
	/// known.
	/// </summary>
	public class Kassenblatt : ILockableDatensatz
	{
		DB_Connection dbConn;
		/// <summary>
		/// Primary key of the row. The creating constructor sets it from the insert, the loading
		/// constructor receives it, and every query's WHERE clause uses it.
		/// </summary>
		int kassenblattID;
		int periodeID;

		decimal anfangsbestand;
		decimal einnahmenBetrag;
		decimal ausgabenBetrag;
		decimal endbestand;

		int geoeffnetBearbeiterID;
		int verbuchtBearbeiterID = 0;

		string bezeichnung;
		string kommentar;

		LaufendeNummer nummer;
		FenvitoDate dateEroeffnet;
		FenvitoDate dateVerbucht;

		int kontoID;
		/// <summary>
		/// Display form of the cash account number, prefixed with "S " whenever it is built from an
		/// account object.
		/// </summary>
		string kontoNr;

		IKontoInterface sachkonto;
		BuchungPeriode buchPeriode;

		/// <summary>
		/// The creating constructor sets the object directly. Load sets only kassenbuchID, and the
		/// Kassenbuch getter builds the object from it on first use.
		/// </summary>
		Kassenbuch kassenbuch;
		int kassenbuchID;

		bool verbucht;
		bool abgeschlossen;

		/// <summary>
		/// True from the creating constructor until a successful Save. Reject uses it to delete a
		/// row that was inserted but never saved.
		/// </summary>
		bool isNew;
		
		// Kassenbelege[]
		IList kassenbelege = new System.Collections.ArrayList();
		User user;

		DataRowLocker rowVersionInfo;

		bool modified;
		bool deleted;

		// Kassenblatt vorhanden: pruefe ob man neue eroeffnen kann
		public Kassenblatt(User user, Kassenbuch kassenbuch)
		{
			// The four combinations of existing sheets decide the outcome. If both periods already
			// have a sheet, the constructor throws; if one has a sheet, a message is shown and the
			// other period is chosen; if neither has one, the current period is chosen.
			Kassenblatt aktKB = kassenbuch.GetKassenblatt(BuchungPeriode.GetAktBuchungsPeriode().ID);
			Kassenblatt folgeKB = kassenbuch.GetKassenblatt(BuchungPeriode.GetFolgeBuchungsPeriode().ID);

			if (aktKB != null && folgeKB != null)
			{
				throw new FenvitoIllegalOperationException(Sprachtools.Translate("Für die aktuelle Periode sowie die Folgeperiode existiert jeweils schon ein Kassenblatt."));
			}
			else if (aktKB != null && folgeKB == null)
			{
				System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Für die aktuelle Periode existiert bereits ein Kassenblatt. "
					+ "Ein neues Kassenblatt lässt sich nur für die Folgeperiode anlegen."), "Existierende Kassenblätter");
				this.BuchPeriode = BuchungPeriode.GetFolgeBuchungsPeriode();
			}
			else if (aktKB == null && folgeKB != null)
			{
				System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Für die Folgeperiode existiert bereits ein Kassenblatt. "
					+ "Ein neues Kassenblatt lässt sich nur für die aktuelle Periode anlegen."), "Existierende Kassenblätter");
				this.BuchPeriode = BuchungPeriode.GetAktBuchungsPeriode();
			}
			else
			{
				this.BuchPeriode = BuchungPeriode.GetAktBuchungsPeriode();
			}

			this.user = user;
			this.isNew = true;
			this.dbConn = user.Datenbankverbindung;

			geoeffnetBearbeiterID = user.UserID;
			verbuchtBearbeiterID = 0;

			// The opening date comes from the database connection's clock, not the local machine.
			dateEroeffnet = new FenvitoDate(dbConn.GetDateTime());
			this.kassenbuch = kassenbuch;
			this.Sachkonto = this.kassenbuch.Sachkonto;
			// The start balance carries over the cash book's current end balance. With no receipts
			// yet, the end balance equals the start balance.
			this.Anfangsbestand = kassenbuch.Endbestand;
			this.Endbestand = this.Anfangsbestand;
			this.verbucht = false;
			
			// The condition " 1=1" matches every Kassenblatt row, not only the rows of this cash
			// book.
			this.nummer = new LaufendeNummer(dbConn, false, "Kassenblatt","Nummer", " 1=1");


			// The row is written here, before any Save, so the sheet exists in the table right
			// after construction and has the ID the locker below needs.
			this.kassenblattID = dbConn.InsertValues_ID("Kassenblatt",
				new Parameter("GeoeffnetBearbeiterID", user),
				new Parameter("dateEroeffnet", dateEroeffnet),
				new Parameter("bVerbucht", verbucht),
				new Parameter("KassenbuchID", kassenbuch),
				new Parameter("PeriodeID", BuchPeriode),
				new Parameter("Nummer", nummer),
				new Parameter("KontoID", DB_Connection.NullsafeInt(kontoID)),
				new Parameter("aKontoNr", kontoNr)
				);

			this.rowVersionInfo = CreateDataRowLocker();
		}

		public Kassenblatt(User user, int id)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			kassenblattID = id;
			// Load throws FenvitoRecordNotFoundException when no row has this ID, so the locker is
			// created only after a successful read.
			this.Load();
			this.rowVersionInfo = CreateDataRowLocker();
		}
		public int ID
		{
			get
			{
				return kassenblattID;
			}
		}
		#region properties

		public int PeriodeID
		{
			get	{ return periodeID; }
			set { periodeID = value; }
		}
		/// <summary>
		/// Whenever periodeID is valid, the getter builds a new BuchungPeriode through User.Current
		/// on every read, replacing the stored object. The setter stores ID 0 for null.
		/// </summary>
		public BuchungPeriode BuchPeriode
		{
			get
			{
				if (DatensatzToolkit.IsValidID(periodeID))
				{
					buchPeriode = new BuchungPeriode(User.Current, periodeID);
				}
				return buchPeriode;
			}
			set
			{
				buchPeriode = value;
				periodeID = (buchPeriode != null ? buchPeriode.ID :  0);
			}
		}
		/// <summary>
		/// The number is kept as a string in LaufendeNummer. int.Parse throws if that string is not
		/// an integer.
		/// </summary>
		public int Nummer
		{
			get
			{
				return int.Parse(nummer.Nummer);
			}
			set
			{
				nummer.Nummer = value.ToString();
			}
		}
		public Kassenbuch Kassenbuch
		{
			get
			{
				if (kassenbuch == null && DatensatzToolkit.IsValidID(kassenbuchID))
				{
					kassenbuch = new Kassenbuch(user, kassenbuchID);
				}
				return kassenbuch;
			}

		}
		public User GeoeffnetBearbeiter
		{
			get
			{
				if (DatensatzToolkit.IsValidID(geoeffnetBearbeiterID))
				{
					return new User(user, geoeffnetBearbeiterID);
				}
				return null;
			}
		}
		/// <summary>
		/// After Load only kontoID is known, so the getter builds the SachKonto and refreshes
		/// kontoNr on first use. The setter keeps kontoID and kontoNr in step, resetting them to 0
		/// and "" for null.
		/// </summary>
		public IKontoInterface Sachkonto
		{
			get{
				if(sachkonto == null && DatensatzToolkit.IsValidID(kontoID))
				{
					sachkonto = new SachKonto(user, kontoID);
					kontoNr = "S " + sachkonto.KontoNr;
				}
				return sachkonto;
			}
			set{
				sachkonto = value;
				if (sachkonto != null)
				{
					kontoID = sachkonto.ID;
					kontoNr = "S " + sachkonto.KontoNr;
				}
				else
				{
					kontoID = 0;
					kontoNr = "";
				}
			}
		}
		/// <summary>
		/// Returns a new User object on each call, or null when DatensatzToolkit.IsValidID rejects
		/// the stored ID.
		/// </summary>
		public User VerbuchtBearbeiter
		{
			get
			{
				if (DatensatzToolkit.IsValidID(verbuchtBearbeiterID))
				{
					return new User(user, verbuchtBearbeiterID);
				}
				else
				{
					return null;
				}
			}
		}

		public int VerbuchtBearbeiterID
		{
			get
			{
				return verbuchtBearbeiterID;
			}

			set
			{
				verbuchtBearbeiterID = value;
			}
		}

		public bool Verbucht
		{
			get
			{
				return verbucht;
			}
			set
			{
				verbucht = value;
			}
		}
		public bool Abgeschlossen
		{
			get
			{
				return abgeschlossen;
			}
			set
			{
				abgeschlossen = value;
			}
		}
		/// <summary>
		/// Maps the two flags to a fixed, untranslated text. For example, both false gives "Offen";
		/// Verbuchen sets both, giving "Abgeschlossen und gebucht"; and Abschließen alone gives
		/// "Abgeschlossen".
		/// </summary>
		public string Status
		{
			get
			{
				if (verbucht == false && abgeschlossen == true)
				{
					return "Abgeschlossen";
				}
				else if (verbucht == true && abgeschlossen == false)
				{
					return "Gebucht";
				}
				else if (verbucht == true && abgeschlossen == true)
				{
					return "Abgeschlossen und gebucht";
				}
				else
				{
					return "Offen";
				}
			}
		}

		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				bezeichnung = value;
			}
		}
		public string Kommentar
		{
			get
			{
				return kommentar;
			}
			set
			{
				kommentar = value;
			}
		}
		public FenvitoDate DateVerbucht
		{
			get
			{
				return dateVerbucht;
			}
		}

		public FenvitoDate DateEroeffnet
		{
			get
			{
				return dateEroeffnet;
			}
		}
		public decimal Anfangsbestand
		{
			get
			{
				return anfangsbestand;
			}
			set
			{
				anfangsbestand = value;
			}
		}

		/// <summary>
		/// Only Load and Ausrechnen_Kassenblatt set this value and AusgabenBetrag.
		/// </summary>
		public decimal EinnahmenBetrag
		{
			get
			{
				return einnahmenBetrag;
			}
		}

		public decimal AusgabenBetrag
		{
			get
			{
				return ausgabenBetrag;
			}
		}
		/// <summary>
		/// The constructor and BelegInKasseBuchen set this value, and Ausrechnen_Kassenblatt
		/// overwrites it with the value recomputed from the receipts.
		/// </summary>
		public decimal Endbestand
		{
			get
			{
				return endbestand;

			}
			set
			{
				endbestand = value;
			}
		}
		/// <summary>
		/// Runs a query on every read. It is true when at least one receipt of this sheet has
		/// bVerbucht=1, and Delete refuses in that case.
		/// </summary>
		public bool VerbuchteEinträge
		{
			get
			{
				return int.Parse(dbConn.gettext("select count(*) from Kassenbeleg where bVerbucht=1 and KassenblattID =" + this.ID)) > 0;
			}
		}

		#endregion properties

		/// <summary>
		/// Replaces every cached column value. It does not reset the cached sachkonto or kassenbuch
		/// objects, so their getters keep returning the objects they already hold.
		/// </summary>
		private void Load()
		{
			using (IDataReaderEx r = dbConn.getResultReaderEx("select * from Kassenblatt where KassenblattID=" + kassenblattID))
			{
				if (r.Read() == false)
				{
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Kein Kassenblatt gefunden!"));
				}

				nummer = new LaufendeNummer(r["Nummer"].ToString());
				bezeichnung = r.GetString("aBezeichnung");
				kommentar = r.GetString("aKommentar");

				anfangsbestand = r.GetDecimal("fpAnfangsbestand");
				einnahmenBetrag = r.GetDecimal("fpEinnahme_Betrag");
				ausgabenBetrag = r.GetDecimal("fpAusgabe_Betrag");
				endbestand = r.GetDecimal("fpEndbestand");

				kassenbuchID = r.GetNullsafeInt("KassenbuchID");

				geoeffnetBearbeiterID = r.GetNullsafeInt("GeoeffnetBearbeiterID");
				verbuchtBearbeiterID = r.GetNullsafeInt("VerbuchtBearbeiterID");

				verbucht = r.GetBoolean("bVerbucht");
				abgeschlossen = r.GetBoolean("bAbgeschlossen");

				dateEroeffnet = r.GetFenvitoDate("dateEroeffnet");
				dateVerbucht = r.GetFenvitoDate("dateVerbucht");

				this.kontoID = r.GetNullsafeInt("kontoID");
				this.kontoNr = r.GetString("aKontoNr");
				this.periodeID = r.GetNullsafeInt("periodeID");

			}

		}

		/// <summary>
		/// Writes the cached totals as they are, without recomputing them. The KassenbuchID
		/// parameter goes through the Kassenbuch getter, and GeoeffnetBearbeiter builds a User from
		/// the stored ID. Only after the update does rowVersionInfo.Modify run and the new and
		/// modified flags clear.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.UpdateValues("Kassenblatt", "KassenblattID = " + this.ID,
					new Parameter("aBezeichnung", bezeichnung),
					new Parameter("aKommentar", kommentar),

					new Parameter("Nummer", this.Nummer),

					new Parameter("KassenbuchID", this.Kassenbuch),

					new Parameter("fpAnfangsbestand", anfangsbestand),
					new Parameter("fpEinnahme_Betrag", einnahmenBetrag),
					new Parameter("fpAusgabe_Betrag", ausgabenBetrag),
					new Parameter("fpEndbestand", endbestand),

					new Parameter("PeriodeID", DB_Connection.NullsafeInt(this.PeriodeID)),
					new Parameter("KontoID", DB_Connection.NullsafeInt(kontoID)),
					new Parameter("aKontoNr", kontoNr),

					new Parameter("GeoeffnetBearbeiterID", this.GeoeffnetBearbeiter.UserID)
					);

				rowVersionInfo.Modify();
				this.isNew = false;
				this.modified = false;
			}
			catch (FenvitoDuplicateEntryException )
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
			}
			catch (Exception e)
			{
				throw e;
			}

		}

		/// <summary>
		/// Sums fpEinnahmen and fpAusgaben of this sheet's receipts. With no receipts, the WHERE
		/// clause leaves no row and both totals become 0. For example, a start balance of 100 with
		/// income of 50 and spending of 30 gives an end balance of 120. Only the end balance and
		/// the two totals are written back, and the method returns the end balance.
		/// </summary>
		public decimal Ausrechnen_Kassenblatt()
		{

			try
			{
				string qry = "SELECT fpAnfangsbestand, "
					+ " sum(fpEinnahmen) Einnahmen, sum(fpAusgaben) Ausgaben from Kassenblatt k "
					+ " left join Kassenbeleg e on k.KassenblattID = e.KassenblattID "
					+ " where e.KassenblattID = " + this.ID + " group by k.KassenblattID, fpAnfangsbestand";

				using (IDataReaderEx  r = dbConn.getResultReaderEx(qry))
				{	
					if  (r.Read() == false)
					{	
						einnahmenBetrag = 0.00m;
						ausgabenBetrag = 0.00m;
				
					}
					else
					{
						einnahmenBetrag = r.GetDecimal("Einnahmen");
						ausgabenBetrag = r.GetDecimal("Ausgaben");
					}
				}
				endbestand = anfangsbestand + einnahmenBetrag - ausgabenBetrag;
				dbConn.UpdateValues("Kassenblatt",
					"KassenblattID = " + kassenblattID,
					new Parameter("fpEndbestand", endbestand),
					new Parameter("fpEinnahme_Betrag", einnahmenBetrag),
					new Parameter("fpAusgabe_Betrag",ausgabenBetrag )
					);
			}
			catch (ApplicationException e)
			{
				throw e;
			}

			return endbestand;
		}

		/// <summary>
		/// Nach Änderung oder Löschung eines Belegs muss hier der Kassenblattbestand aktualisiert werden
		/// </summary>
		public void BeständeAktualisieren()
		{

			// For i from 1 to the receipt count, sums the receipts with Nummer <= i, so it relies
			// on receipt numbers running 1..count within the sheet. The receipt numbered i gets
			// start + income − spending up to i. For example, a start of 100, receipt 1 with +20
			// and receipt 2 with −50 give balances of 120 and then 70. Each receipt costs three
			// queries.
			decimal nBestand = 0.00m;
			decimal nEinnahmen = 0.00m;
			decimal nAusgaben = 0.00m;

			// Anzahl der Kassenbelege zu diesem Blatt ermitteln
			int cnt = int.Parse(dbConn.gettext("select count(*) from kassenbeleg where KassenblattID = " + kassenblattID));

			// Beträge ermitteln
			for (int i = 1; i <= cnt; i++)
			{
				nEinnahmen = decimal.Parse(dbConn.gettext("SELECT sum(fpEinnahmen) from Kassenbeleg where KassenblattID = " + kassenblattID + " and Nummer <= " + i));
				nAusgaben = decimal.Parse(dbConn.gettext("SELECT sum(fpAusgaben) from Kassenbeleg where KassenblattID = " + kassenblattID + " and Nummer <= " + i));

				nBestand = (anfangsbestand + nEinnahmen) - nAusgaben;
				// Bestand eines Kassenbeleges schreiben
				dbConn.UpdateValues("Kassenbeleg", "KassenblattID = " + kassenblattID + " and Nummer = " + i,
					new Parameter("fpBestand", nBestand));
			}
		}

		public bool BeständePrüfen()
		{
			// Runs the same running computation without writing anything and returns false at the
			// first negative balance. For example, a start of 10 with a first receipt spending 30
			// gives −20, so it returns false. A sheet without receipts returns true.
			decimal nBestand = 0.00m;
			decimal nEinnahmen = 0.00m;
			decimal nAusgaben = 0.00m;

			// Anzahl der Kassenbelege zu diesem Blatt ermitteln
			int cnt = int.Parse(
				dbConn.gettext("select count(*) from Kassenbeleg where KassenblattID = " + kassenblattID));

			//Beträge ermitteln
			for (int i = 1; i <= cnt; i++)
			{
				nEinnahmen = decimal.Parse(dbConn.gettext("SELECT sum(fpEinnahmen) from Kassenbeleg where KassenblattID = " + kassenblattID + " and Nummer <= " + i));
				nAusgaben = decimal.Parse(dbConn.gettext("SELECT sum(fpAusgaben) from Kassenbeleg where KassenblattID = " + kassenblattID + " and Nummer <= " + i));

				nBestand = (anfangsbestand + nEinnahmen) - nAusgaben;

				if (nBestand < 0.00m)
				{
					return false;
				}
			}
			return true;
		}

		public bool IsNew
		{
			get { return isNew; }
		}

		/// <summary>
		/// Only sets the flag. Save and Reject clear it.
		/// </summary>
		public void SetModified()
		{
			this.modified = true;
		}

		public bool Modified
		{
			get { return this.modified; }
		}

		public bool Deleted
		{
			get { return this.deleted; }
		}

		#region Validierungseigenschaften

		/// <summary>
		/// Prueft ob der im Kassenblatt betriebene Anfangsbestand mit dem Endbestand des
		/// vorherigen Kassenblatt uebereinstimmt.
		/// Wird kein Kassenblatt gefunden das geprueft werden kann wird ein leerer String zurueck gegeben.
		/// </summary>
		public string AnfangsbestandSoll
		{
			get
			{
				// Takes fpEndbestand from the row with the next lower KassenblattID in the whole
				// table, not only within this cash book. If gettext returns null because no
				// earlier row exists, the result is "". The mismatch message is not translated.
				string prev_endbestand = dbConn.gettext("select fpEndbestand from Kassenblatt where KassenblattID < " + kassenblattID + " order by KassenblattID desc limit 1");
				if (prev_endbestand == null)
				{
					return "";
				}
				else if (decimal.Parse(prev_endbestand) == this.Anfangsbestand)
				{
					return "";
				}
				return "Der Anfangsbestand (" + this.Anfangsbestand + ") simmt nicht mit dem Endbestand des vorherigen Kassenblattes ("
					+ decimal.Parse(prev_endbestand) + ") überein!\n";
			}
		}

		public bool EinträgeVerbucht
		{
			get 
			{
				// Also true for a sheet that has no receipts.
				return int.Parse(dbConn.gettext("select count(*) from Kassenbeleg where bVerbucht = 0 and KassenblattID = " + kassenblattID))== 0;
			}
		}

		public bool SitzungenAbgeschlossen
		{
			get 
			{
				// Counts sessions with eStapelKennzeichen=0 that reach this sheet's receipts
				// through their bookings. The property is true when there are none.
				return int.Parse(dbConn.gettext("select count(*) from sitzung s"
					+ " left join buchung b on s.sitzungid=b.sitzungid "
					+ " left join Kassenbeleg k on b.buchungid = k.buchungid"
					+ " where eStapelKennzeichen=0 "
					+ " and KassenblattID = " + kassenblattID))
					== 0;
			}
		}
		#endregion Validierungseigenschaften

		/// <summary>
		/// A new sheet was already inserted by its constructor, so rejecting it deletes the row.
		/// For a loaded sheet, only the modified flag is cleared.
		/// </summary>
		public void Reject()
		{
			if (isNew)
			{
				modified = false;
				this.Delete();
			}
			modified = false;
		}

		public void Delete()
		{
			try
			{
				if (Deleted)
				{
					throw new ApplicationException(Sprachtools.Translate("Das Kassenblatt ist bereits gelöscht!"));
				}

				// Order matters: the posted checks run first, then QueryEditmode takes the lock
				// and reloads the row, then the receipts are deleted before the sheet itself.
				if (verbucht == true)
				{
					throw new ApplicationException(Sprachtools.Translate("Das Kassenblatt ist bereits geschlossen. Buchungen sind bereits gebucht\nund können nicht mehr gelöscht werden!"));
				}
				if (this.VerbuchteEinträge == true)
				{
					throw new ApplicationException(Sprachtools.Translate("Das Kassenblatt enthält bereits gebuchte Einträge\nund kann nicht mehr gelöscht werden!"));
				}

				QueryEditmode();
				dbConn.nonquery("delete from Kassenbeleg where KassenblattID= " + kassenblattID);

				// The count of all sheet rows is treated as the last number. When this sheet is
				// not the last one and more than one sheet exists, the higher numbers shift down
				// by one. For example, with a count of 5 and this number 3, the row is deleted,
				// then 4 becomes 3 and 5 becomes 4, in ascending order so each target number is
				// already free.
				int nLetzteKassenblattnummer = int.Parse(dbConn.gettext("select count(*) from kassenblatt "));

				if (this.Nummer != nLetzteKassenblattnummer && nLetzteKassenblattnummer> 1)
				{
					dbConn.nonquery("delete from Kassenblatt where KassenblattID = " + kassenblattID);
					for (int i = this.Nummer + 1; i <= nLetzteKassenblattnummer; i++)
					{
						int j = i - 1;
						dbConn.UpdateValues("Kassenblatt", "Nummer = " + i,new Parameter("Nummer", j));
					}
				}
				else
				{
					dbConn.nonquery("delete from Kassenblatt where KassenblattID= " + kassenblattID);
				}
				deleted = true;
			}
			catch (ApplicationException a)
			{
				// A constraint violation is turned into a message about existing receipts, and any
				// other ApplicationException is rethrown.
				if (a is FenvitoConstraintException)
				{
					throw new ApplicationException(Sprachtools.Translate("Das Kassenblatt kann nicht gelöscht werden da Kassenbelege vorhanden sind."));
				}
				else
				{
					throw a;
				}
			}
				
		}

		#region Kassenbelege
		/// <summary>
		/// Builds a new list on every call, replacing the field. It loads each receipt by its ID in
		/// Nummer order, and the column values are read as strings.
		/// </summary>
		public IList Kassenbelege()
		{
			kassenbelege = new System.Collections.ArrayList();

			IList belegIds = user.Datenbankverbindung.getSingleColumn("select KassenbelegID from Kassenbeleg where KassenblattID =" + this.ID + " order by Nummer");

			foreach (string id in belegIds)
			{  
				Kassenbeleg beleg = new Kassenbeleg(user, int.Parse(id)
					);
				kassenbelege.Add(beleg);
			}

			return kassenbelege;
		}
		#endregion Kassenbelege

		public static IList AlleOffenenKassenblattenIDs(User user)
		{
			// Returns the IDs of sheets with bVerbucht = 0 that were opened by the given user.
			return user.Datenbankverbindung.getSingleColumn("select KassenblattID from Kassenblatt where bVerbucht = 0 and GeoeffnetBearbeiterID = " + user.UserID);
		}

		/// <summary>
		/// Sets the posted and closed flags and stamps the poster and the date from the database
		/// clock. Only those four columns are written.
		/// </summary>
		public void Verbuchen()
		{
			this.verbucht = true;
			this.abgeschlossen = true;
			this.verbuchtBearbeiterID = user.UserID;
			this.dateVerbucht = new FenvitoDate(user.Datenbankverbindung.GetDateTime());
			user.Datenbankverbindung.UpdateValues("Kassenblatt", "KassenblattID=" + this.ID,
				new Parameter("bAbgeschlossen", abgeschlossen),
				new Parameter("bVerbucht", verbucht),
				new Parameter("VerbuchtBearbeiterID", user.UserID),
				new Parameter("dateVerbucht", dateVerbucht)
				);
		}

		/// <summary>
		/// Posts the receipts not yet posted into the session, one booking each (origin cash book,
		/// which Standardbuchung.Delete takes back): income from the sheet's cash account to the
		/// receipt's counter account, spending the other way, the gross amount with the receipt's
		/// tax key and cost centre and unit on the counter account's side. Each receipt keeps its
		/// booking and is marked posted; then the sheet is posted (Verbuchen).
		/// </summary>
		public void Verbuchen(Sitzung sitzung)
		{
			try
			{
				// All bookings, receipt updates and the sheet's flags are committed together. Any
				// exception rolls everything back and is rethrown with its original stack.
				dbConn.BeginTransaction();
				foreach (Kassenbeleg beleg in Kassenbelege())
				{
					// Receipts that are already posted are skipped, so a repeated run books only
					// the remaining ones.
					if (beleg.Verbucht)
						continue;
					Standardbuchung buchung = new Standardbuchung(user);
					buchung.AktPeriode = sitzung.AktPeriode;
					buchung.SitzungID = sitzung.ID;
					buchung.Herkunft = Herkunft.Kasse;
					// Income debits the sheet's cash account and credits the receipt's account,
					// and spending does the reverse. The cost centre and cost unit always go to
					// the receipt account's side.
					bool einnahme = beleg.EinnahmeAusgabeTyp == EinnahmeAusgabeTyp.Einnahme;
					buchung.KontoSoll = einnahme ? Sachkonto : beleg.Konto;
					buchung.KontoHaben = einnahme ? beleg.Konto : Sachkonto;
					if (einnahme)
					{
						buchung.KSTHaben = beleg.Kostenstelle;
						buchung.KTRHaben = beleg.Kostenträger;
					}
					else
					{
						buchung.KSTSoll = beleg.Kostenstelle;
						buchung.KTRSoll = beleg.Kostenträger;
					}
					// A receipt without a tax key gets the key with ID 0.
					buchung.AktStSchl = beleg.Steuerschlüssel ?? new Steuerschlüssel(user, 0);
					buchung.Betrag = einnahme ? beleg.BetragEinnahme : beleg.BetragAusgabe;
					buchung.Belegdatum = beleg.DateBelegDatum.Date;
					buchung.BuchungDatum = dbConn.GetDateTime();
					buchung.Belegnummer1 = beleg.BelegNr1;
					buchung.Belegnummer2 = beleg.BelegNr2;
					buchung.BuchungText = beleg.BuchungsText;
					buchung.DatevSchl = beleg.DATEV;
					buchung.StandardBuchungVerbuchen();
					beleg.BuchungID = buchung.ID;
					beleg.Verbucht = true;
					beleg.Save();
				}
				Verbuchen();
				dbConn.Commit();
			}
			catch (Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Closes the sheet without posting it. bVerbucht stays unchanged, but the poster ID and
		/// dateVerbucht are still stamped.
		/// </summary>
		public void Abschließen()
		{
			this.abgeschlossen = true;
			this.verbuchtBearbeiterID = user.UserID;
			this.dateVerbucht = new FenvitoDate(user.Datenbankverbindung.GetDateTime());
			user.Datenbankverbindung.UpdateValues("Kassenblatt", "KassenblattID=" + this.ID,
				new Parameter("bAbgeschlossen", abgeschlossen),
				new Parameter("VerbuchtBearbeiterID", user.UserID),
				new Parameter("dateVerbucht", dateVerbucht)
				);
		}
		public static Kassenblatt KassenblattLaden(User user, int nummer)
		{
			// Looks only among unposted sheets. When none has this number, the loading constructor
			// is called with -1, and its Load throws unless a row has that ID.
			string kbID = user.Datenbankverbindung.gettext(
				"select KassenblattID from Kassenblatt where bVerbucht = 0 and Nummer =" + nummer);

			//kein Kassenblatt offen
			if (kbID == null)
			{
				return new Kassenblatt(user, -1);
			}
			// es ist noch ein Kassenblatt offen
			else
			{
				return new Kassenblatt(user, int.Parse(kbID));
			}

		}
		#region ILockableDatensatz methods
		public bool QueryEditmode()
		{
			try
			{
				// When the lock is granted, the row is reloaded so the fields reflect the last
				// saved state. A lock held by another user becomes a translated message naming
				// that user.
				if (rowVersionInfo.QueryEditmode() == true)
				{
					Load();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (EditmodeFailedException e)
			{
				throw new ApplicationException(Sprachtools.Translate("Dieses Kassenblatt kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird.", e.User.VollName));
			}
		}
		public bool Editiermodus
		{
			get
			{
				return rowVersionInfo.Editiermodus;
			}
		}

		public void LeaveEditmode()
		{
			// The check lets LeaveEditmode run even when no locker was created.
			if (rowVersionInfo != null)
			{
				rowVersionInfo.LeaveEditmode();
			}
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(user, "Kassenblatt", "KassenblattID", this.ID);
		}

		#endregion ILockableDatensatz methods

		public IBeleg BelegInKasseBuchen(IBeleg beleg)
		{
			// Kassenblatt öffnen
			this.QueryEditmode();
			// Beleg Überführen
			
			BelegeModul.Belegüberführung belegUeberführung = new Belegüberführung();
			// The source document is first transferred into a KASSENBON. The new document is then
			// closed, saved and released, and the source document is locked again so its status
			// can change.
			BelegeModul.IBeleg neuerBeleg = belegUeberführung.Komplettüberführung(null,beleg, BelegTyp.KASSENBON, true,true);
			
			// Neuen Beleg abschliessen
			if (neuerBeleg != null)
			{
				neuerBeleg.Abgeschlossen = true;
				neuerBeleg.Save();
				neuerBeleg.LeaveEditmode();

				// Quell-Beleg wieder oeffnen für Statusaenderung
				beleg.QueryEditmode();
			}
			else
			{
				throw new FenvitoIllegalOperationException(Sprachtools.Translate("Beleg konnte nicht überführt werden."));
			}

			// Kassenbeleg anlegen, Nummern versehen
			Kassenbeleg kassenbeleg = new Kassenbeleg(beleg.Bearbeiter, this);
			kassenbeleg.BelegNr1 = beleg.BelegNummer.ToString();
			kassenbeleg.BelegNr2 = beleg.BelegNummer2;
			kassenbeleg.DateBelegDatum = beleg.BelegDatum;
			kassenbeleg.Kostenstelle = beleg.DefaultKostenstelle;
			kassenbeleg.Kostenträger = beleg.DefaultKostenträger;
			kassenbeleg.Steuerschlüssel = null;
			kassenbeleg.Steuer = 0m;
			kassenbeleg.Konto = beleg.Geschäftspartner.PersonKonto;
			kassenbeleg.Verbucht = true;

			// The sign of Gesamtwert chooses the side, and zero counts as income. The amount is
			// always the absolute gross total; for example, a negative Gesamtwert records
			// Math.Abs(BruttoGesamtWert) as spending.
			if (beleg.Gesamtwert >= 0.00m)
			{
				kassenbeleg.BetragEinnahme = Math.Abs(beleg.BruttoGesamtWert);
			}
			else
			{
				kassenbeleg.BetragAusgabe = Math.Abs(beleg.BruttoGesamtWert);
			}

			kassenbeleg.BuchungsText = "Kassenbon " + beleg.BelegNummer.ToString();
			// The receipt is saved, its balance is computed, and it is saved again to store the
			// result.
			kassenbeleg.Save();
			kassenbeleg.Bestandausrechnen();
			kassenbeleg.Save();

			// Bestand in Kassenblatt anpassen
			this.Endbestand += beleg.Gesamtwert;

			// Aktuelles Kassenblatt und Kassenbuch Speichern
			this.Save();
			// Save has just written the end balance adjusted by Gesamtwert. This call then
			// recomputes the end balance from all receipts and overwrites it.
			this.Ausrechnen_Kassenblatt();
			// The cash book totals are recomputed after the sheet's totals.
			this.Kassenbuch.Ausrechnen_Kassenbuch();

			// Releases only this sheet's lock. The lock taken again on the source document stays
			// in place.
			LeaveEditmode();
			
			return neuerBeleg;
		}
	}
}
