using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace FiBuModul
{
	/// <summary>
	/// Summary description for Sachkonto.
	/// </summary>
	public class SachKonto : KontoBase1, IKontoInterface, ILockableDatensatz
	{
		/// <summary>
		/// Datenbankverbindung
		/// </summary>
		private WindowsControlLibrary.DB_Connection dbConn;

		/// <summary>
		/// Versionscheck-Helperklasse
		/// </summary>
		private DataRowLocker rowVersionInfo;

		/// <summary>
		/// Datum letzter Umsatz
		/// </summary>
		private FenvitoDate datumLtzUmsatz = new FenvitoDate(DateTime.MinValue);

		/// <summary>
		/// Static and shared by all instances. Only VorlJahresAbschluss uses them, as scratch
		/// values for each account.
		/// </summary>
		private static decimal soll;
		private static decimal haben;
		
		private User user;
		private bool	automatikkonto;
		private bool	saldoübernahme;
		private int		uStEID;
		private int		kontoID;
		private LaufendeNummer kontoNr;
		private KontoArt kontoKennzeichen;
		private Zahlungsbedingung	zahlungsbedingung;
		private string	bezeichnung;
		private bool	kSTRechnung;
		private decimal umsatzSollGesamt;
		private decimal umsatzHabenGesamt;
		private decimal umsatzSoll2VorJahr;
		private decimal umsatzHaben2VorJahr;
		private decimal ltzUmsatz;
		/// <summary>
		/// Each pair holds the loaded base and a pending difference. The property returns base plus
		/// difference.
		/// </summary>
		private decimal planMonatBase, planMonatDiff; //PlanMonat
		private decimal planJahrBase, planJahrDiff; //PlanJahr
		private decimal vortragBase, vortragDiff;  //Vortrag
		private decimal vortragVorJahrBase, vortragVorJahrDiff; //VortragVorJahr
		private decimal vortrag2VorJahr; //Vortrag2VorJahr
		private bool	opKonto;
		private bool	kassekonto;
		private bool	sperre;
		private bool	uStVA;
		private int		kontoKlasse;
		private int		bwa;
		private int		bilanz1;
		private int		bilanz2;
		private int		uStZeile;
		private int		uStSpalte;
		private int		anlageUR;
		private int		anlageUN;
		private int		guv;
		private int		kategorieID;
		private string	buchungsText;
		private KontoSeite		kontoSeite;
		private KontoFunktion	funktion;
		private Steuerschlüssel steuerschlüssel;
		private int				steuerschlüsselID;
		public  int				SchlüsselVorgabe;
		private	bool			modified;
		private	bool			deleted;
		private	bool			isnew;

		/// <summary>
		/// Neuanlage eines Sachkontos.
		/// </summary>
		/// <param name="user"></param>
		public SachKonto(User user)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			InsertNew();
		}

		/// <summary>
		/// Laden eines Sachkontos.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="kontoID"></param>
		public SachKonto( User user, int kontoID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.kontoID = kontoID;
			this.kontoKennzeichen = KontoArt.Sachkonto;
			Load();
		}

		/// <summary>
		/// Kopie eines angegeben Kontos als neues Sachkonto, das mit den Daten
		/// des ersten gefüllt wird.
		/// </summary>
		/// <param name="aktSachKonto"></param>
		public SachKonto( SachKonto aktSachKonto )
		{
			// Creates a new account row with the next free number at or after the source number in
			// the same chart of accounts. It then copies the tax return assignments and the
			// settings. Turnovers and carry-forwards are not copied.
			user	= aktSachKonto.user;
			dbConn = aktSachKonto.dbConn;

			try
			{
				modified = true;
				// The new ID and number are inserted at once, so that a duplicate number surfaces
				// here as FenvitoDuplicateEntryException.
				kontoID = dbConn.NextAvailableID("Sachkonto","SachkontoId");
				kontoNr = new LaufendeNummer( dbConn,
					false, "Sachkonto","Nummer",
					"SKRNummer = "+FiBuParameter.GetFibuParameter().SKR.ID
					+" AND (Nummer >"+aktSachKonto.kontoNr
					+" OR Nummer ="+aktSachKonto.kontoNr+")" );

				dbConn.InsertValues("Sachkonto",
					new Parameter("SachkontoId", kontoID),
					new Parameter("Nummer", kontoNr.Nummer),
					new Parameter("SKRNummer", FiBuParameter.GetFibuParameter().SKR.ID));
				
				string query = "SELECT UStID FROM ustvakontozuordnung WHERE SkID = "+aktSachKonto.ID;
				using(DataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
					while(dr.Read())
						dbConn.nonquery("INSERT INTO ustvakontozuordnung (UStID, SkID) VALUES ("+dr.GetInt32("UStID")+", "+kontoID+")");
				
				isnew = true;
				
				kontoKennzeichen = KontoArt.Sachkonto;
				
				Bezeichnung			= aktSachKonto.Bezeichnung;
				funktion			= aktSachKonto.funktion;
				Kassekonto			= aktSachKonto.Kassekonto;
				OPKonto				= aktSachKonto.OPKonto;
				Saldoübernahme		= aktSachKonto.Saldoübernahme;
				Automatikkonto		= aktSachKonto.Automatikkonto;
				kSTRechnung			= aktSachKonto.kSTRechnung;
				Sperre				= aktSachKonto.Sperre;
				UStZeile			= aktSachKonto.UStZeile;
				UStSpalte			= aktSachKonto.UStSpalte;
				GuV					= aktSachKonto.GuV;
				UStVA				= aktSachKonto.UStVA;
				steuerschlüsselID	= aktSachKonto.steuerschlüsselID;
				Bilanz1				= aktSachKonto.Bilanz1;
				Bilanz2				= aktSachKonto.Bilanz2;
				BWA					= aktSachKonto.BWA;
				KategorieID			= aktSachKonto.KategorieID;
				KontoKlasse			= aktSachKonto.KontoKlasse;

				// Through the setters these become differences to a base of 0, so the next Save
				// writes them incrementally.
				PlanMonat			= aktSachKonto.PlanMonat;
				PlanJahr			= aktSachKonto.PlanJahr;
			}
			catch (FenvitoDuplicateEntryException)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten!"));
			}
			rowVersionInfo = CreateRowVersionInfo();
			// Clears the pending differences. PlanMonat and PlanJahr are then set again, so the
			// next Save writes them.
			ResetDiff();
			PlanMonat			= aktSachKonto.PlanMonat;
			PlanJahr			= aktSachKonto.PlanJahr;
		}

		/// <summary>
		/// Daten laden.
		/// </summary>
		private void Load()
		{
			using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM sachkonto"+
				" WHERE SachKontoID="+kontoID))
			{
				if (!reader.Read())
					throw new ApplicationException(Sprachtools.Translate("Das Konto wurde nicht gefunden"));

				kontoNr		= new LaufendeNummer( reader.GetString("Nummer") );
				bezeichnung = reader.GetString("aBezeichnung");

				funktion	= KontoFunktion.GetByID(reader.GetInt32("eFunktion"));
				kassekonto	= reader.GetBoolean("bKassekonto");
				automatikkonto = reader.GetBoolean("bDatevAutomatikkonto");
				opKonto		= reader.GetBoolean("bOPKonto");
				saldoübernahme = reader.GetBoolean("bSaldouebernahme");
				kSTRechnung = reader.GetBoolean("bKST");
				sperre		= reader.GetBoolean("bSperre");
				uStZeile	= reader.GetNullsafeInt("UStZeile");
				uStSpalte	= reader.GetNullsafeInt("UstSpalte");
				uStEID		= reader.GetNullsafeInt("UStEID");
				anlageUN	= reader.GetNullsafeInt("AnlageUN");
				anlageUR	= reader.GetNullsafeInt("AnlageUR");
				guv			= reader.GetNullsafeInt("GuV");
				uStVA		= reader.GetBoolean("bUstVA");
				steuerschlüsselID = reader.GetNullsafeInt("StSchl");
				bilanz1		= reader.GetNullsafeInt("Bilanz1");
				bilanz2		= reader.GetNullsafeInt("Bilanz2");
				bwa			= reader.GetNullsafeInt("BWA");
				KategorieID = reader.GetNullsafeInt("KategorieID");
				KontoKlasse	= reader.GetInt32("KontoKlasse");
				
				base.Load(reader);

				umsatzSoll2VorJahr = reader.GetDecimal("fpUmsatzSoll2VorJahr");
				umsatzHaben2VorJahr = reader.GetDecimal("fpUmsatzHaben2VorJahr");
				vortragBase = reader.GetDecimal("fpVortrag");
				vortrag2VorJahr = reader.GetDecimal("fpVortrag2Vorjahr");
				vortragVorJahrBase = reader.GetDecimal("fpVortragVorjahr");

				planMonatBase = reader.GetDecimal("fpPlanMonat");
				planJahrBase = reader.GetDecimal("fpPlanJahr");

				// The version hash that was read is kept, so the lock helper can later tell
				// whether another session changed the row.
				rowVersionInfo = CreateRowVersionInfo((ulong) reader.GetInt64("VersionHash"));
				ResetDiff();
			}
		}

		/// <summary>
		/// Versionscheck-Klasse
		/// </summary>
		public bool DataRowLocker_Changed { get { return rowVersionInfo.Changed; } }

		private void ResetDiff()
		{
			planMonatDiff = 0.0M;
			planJahrDiff = 0.0M;
			vortragDiff = 0.0M;
			vortragVorJahrDiff = 0.0M;
		}

		/// <summary>
		/// Die Kontenklasse bestimmen.
		/// </summary>
		private void KontenklasseErmitteln()
		{
			try
			{
				FiBuParameter fbParameter = FiBuParameter.GetFibuParameter();
				// Account numbers below 10^(digits-1) are too short to carry a class digit and get
				// class 0. For example, with 4 digits any number below 1000 is class 0, and 4711
				// is class 4. A number that cannot be parsed as Int32 is not caught here.
				if (Int32.Parse(kontoNr.Nummer) < Math.Pow(10, fbParameter.Kontonummern.ID-1))
					KontoKlasse = 0;
				else
					KontoKlasse = Int32.Parse(kontoNr.Nummer.Substring(0,1));
			}
			catch (System.ArgumentOutOfRangeException) {}
		}

		/// <summary>
		/// Umsätze für Sollseite oder Haben bebuchen.
		/// Die Kontenhistorie der zugehörenden Periode wird dabei ebenfalls aktualisiert.
		/// </summary>
		/// <param name="betrag"></param>
		/// <param name="kontoSeite"></param>
		/// <param name="periode"></param>
		public void UmsatzBuchen( decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
		{
			if (buchPeriode.Gesperrt)
				throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
			// Taking the edit lock reloads the account, so everything after this line works on the
			// current database values.
			QueryEditmode();
			// Current, following and previous periods all count toward UmsatzSollJahr. The last
			// month of the prior year counts toward UmsatzSollVorJahr. Any other period counts
			// toward the prior year only while its year is still provisionally closed, and
			// otherwise toward the current year.
			if (kontoSeite==KontoSeite.Soll)
			{
				if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
				{
					UmsatzSollAktPeriode	+= betrag;
					UmsatzSollJahr +=betrag;
				}
				else
					if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
				{
					UmsatzSollFolgePeriode	+= betrag;
					UmsatzSollJahr +=betrag;
				}
				else
					if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
				{
					UmsatzSollVorPeriode		+= betrag;
					UmsatzSollJahr +=betrag;
				}
				else
					if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
				{
					UmsatzSollLMVorJahr += betrag;
					UmsatzSollVorJahr +=betrag;
				}
				else
					if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
					UmsatzSollVorJahr +=betrag;
				else
					UmsatzSollJahr +=betrag;
			}
			else
			{
				if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
				{
					UmsatzHabenAktPeriode	+= betrag;
					UmsatzHabenJahr +=betrag;
				}
				else
					if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
				{
					UmsatzHabenFolgePeriode	+= betrag;
					UmsatzHabenJahr +=betrag;
				}
				else
					if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
				{
					UmsatzHabenVorPeriode		+= betrag;
					UmsatzHabenJahr +=betrag;
				}
				else
					if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
				{
					UmsatzHabenLMVorJahr += betrag;
					UmsatzHabenVorJahr +=betrag;
				}
				else
					if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
					UmsatzHabenVorJahr +=betrag;
				else
					UmsatzHabenJahr +=betrag;
			}
			// The account row is saved and the lock released before the monthly table is touched.
			// If the monthly updates below fail, the account totals are already stored.
			Save_and_LeaveEditmode();
			string query;
			query = "SELECT COUNT(*) FROM monatsabschluss WHERE PeriodeID=" + buchPeriode.ID +
				" AND SachkontoID=" + kontoID;
			// Each account has at most one Monatsabschluss row per period. The first booking
			// creates it with only the booked side filled in, and later bookings add to it.
			if (Int32.Parse(dbConn.gettext(query)) == 0)
			{//Neuanlage
				dbConn.InsertValues_ID("Monatsabschluss",
					new Parameter("PeriodeID", buchPeriode.ID),
					new Parameter("sachkontoid", ID),
					new Parameter("fpUmsatzSollFakt", kontoSeite==KontoSeite.Soll ? betrag : 0),
					new Parameter("fpUmsatzHabenFakt", kontoSeite==KontoSeite.Haben ? betrag : 0));
			}
			else
			{
				if (kontoSeite==KontoSeite.Soll)
					dbConn.nonquery("UPDATE Monatsabschluss" +
						" SET fpUmsatzSollFakt=fpUmsatzSollFakt+" +
						DbTools.ValueToDBValue(betrag)+
						" WHERE PeriodeID=" + buchPeriode.ID +
						" AND SachkontoID=" + ID);
				else
					dbConn.nonquery("UPDATE Monatsabschluss" +
						" SET fpUmsatzHabenFakt=fpUmsatzHabenFakt+" +
						DbTools.ValueToDBValue(betrag)+
						" WHERE PeriodeID=" + buchPeriode.ID +
						" AND SachkontoID=" + ID);
			}
			// The year total is cumulative, so every Monatsabschluss row of this account from this
			// period onward in the same JahrID is raised. For example, booking 100 in period 5
			// adds 100 to the rows for periods 5, 6, 7 and so on of that year, but not to the rows
			// of the following year. This relies on PeriodeID increasing with time within a year.
			if (kontoSeite==KontoSeite.Soll)
				dbConn.nonquery(
					"UPDATE Monatsabschluss ma" +
					" SET fpUmsatzSollJahr=fpUmsatzSollJahr+" +
					DbTools.ValueToDBValue(betrag)+
					" WHERE ma.PeriodeID>=" + buchPeriode.ID +
					" AND SachkontoID=" + ID +
					" AND " + buchPeriode.JahrID+
					"=(SELECT JahrID FROM buchungsperiode bp WHERE bp.PeriodeID=ma.PeriodeID)");
			else
				dbConn.nonquery(
					"UPDATE Monatsabschluss ma" +
					" SET fpUmsatzHabenJahr=fpUmsatzHabenJahr+" +
					DbTools.ValueToDBValue(betrag)+
					" WHERE ma.PeriodeID>=" + buchPeriode.ID +
					" AND SachkontoID=" + ID +
					" AND " + buchPeriode.JahrID+
					"=(SELECT JahrID FROM buchungsperiode bp WHERE bp.PeriodeID=ma.PeriodeID)");
		}

		/// <summary>
		/// Addieren eines Saldenvortrags.
		/// </summary>
		/// <param name="betrag"></param>
		/// <param name="kontoSeite"></param>
		public void SaldenvortragBuchen( decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
		{
			if (buchPeriode.Gesperrt)
				throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
			QueryEditmode();
			if (kontoSeite==KontoSeite.Soll)
				Vortrag		-= betrag;
			else
				Vortrag		+= betrag;
			Save_and_LeaveEditmode();
		}

		/// <summary>
		/// Addieren eines Saldenvortrags Vorjahr.
		/// </summary>
		/// <param name="betrag"></param>
		/// <param name="kontoSeite"></param>
		/// <param name="periode"></param>
		public void SaldenvortragVorjahrBuchen( decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
		{
			if (buchPeriode.Gesperrt)
				throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
			QueryEditmode();
			if (kontoSeite==KontoSeite.Soll)
				VortragVorJahr		-= betrag;
			else
				VortragVorJahr		+= betrag;
			Save_and_LeaveEditmode();
		}

		/// <summary>
		/// Reduziert Umsätze für Sollseite oder Haben.
		/// Die Kontenhistorie der zugehörenden Periode wird dabei ebenfalls aktualisiert.
		/// </summary>
		/// <param name="betrag"></param>
		/// <param name="kontoSeite"></param>
		/// <param name="periode"></param>
		public void UmsatzLöschen( decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
		{
			if (buchPeriode.Gesperrt)
				throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
			// For accounts with balance transfer, or collective accounts, a booking into the prior
			// year's last month or into a provisionally closed year also carried the balance
			// forward, so that carry-forward is taken back here as well. The nested call takes the
			// edit lock, saves and releases it on its own before the turnover is reduced under the
			// lock taken after it.
			if (Saldoübernahme || Funktion == KontoFunktion.Sammelkonto)
			{
				if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
					SaldenvortragLöschen(betrag, kontoSeite, buchPeriode);
			}
			QueryEditmode();
			if (kontoSeite==KontoSeite.Soll)
			{
				if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
				{
					UmsatzSollAktPeriode	-= betrag;
					UmsatzSollJahr -=betrag;
				}
				else
					if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
				{
					UmsatzSollFolgePeriode	-= betrag;
					UmsatzSollJahr -=betrag;
				}
				else
					if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
				{
					UmsatzSollVorPeriode		-= betrag;
					UmsatzSollJahr -=betrag;
				}
				else
					if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
				{
					UmsatzSollLMVorJahr -= betrag;
					UmsatzSollVorJahr -=betrag;
				}
				else
					if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
					UmsatzSollVorJahr -=betrag;
				else
					UmsatzSollJahr -=betrag;
			}
			else
			{
				if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
				{
					UmsatzHabenAktPeriode	-= betrag;
					UmsatzHabenJahr -=betrag;
				}
				else
					if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
				{
					UmsatzHabenFolgePeriode	-= betrag;
					UmsatzHabenJahr -=betrag;
				}
				else
					if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
				{
					UmsatzHabenVorPeriode		-= betrag;
					UmsatzHabenJahr -=betrag;
				}
				else
					if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
				{
					UmsatzHabenLMVorJahr -= betrag;
					UmsatzHabenVorJahr -=betrag;
				}
				else
					if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
					UmsatzHabenVorJahr -=betrag;
				else
					UmsatzHabenJahr -=betrag;
			}
			
			// The monthly rows are assumed to exist already, because UmsatzBuchen created them. If
			// the row is missing, the UPDATE changes nothing.
			Save_and_LeaveEditmode();
			if (kontoSeite==KontoSeite.Soll)
				dbConn.nonquery(
					@"UPDATE Monatsabschluss
							SET fpUmsatzSollFakt = fpUmsatzSollFakt-" +
						DB_Connection.DecimalToDBDecimal(betrag) +
						@" where PeriodeID= " + buchPeriode.ID +
						@" and sachkontoid =" + ID);
			else
				dbConn.nonquery(
					@"UPDATE Monatsabschluss
							SET fpUmsatzHabenFakt = fpUmsatzHabenFakt-" +
						DB_Connection.DecimalToDBDecimal(betrag) +
						@" where PeriodeID= " + buchPeriode.ID +
						@" and sachkontoid =" + ID);
			// Mirrors the cumulative year update in UmsatzBuchen: every row from this period
			// onward within the same year is lowered.
			if (kontoSeite==KontoSeite.Soll)
				dbConn.nonquery(
					@"UPDATE Monatsabschluss ma
						SET fpUmsatzSollJahr = fpUmsatzSollJahr- " +
					DB_Connection.DecimalToDBDecimal(betrag) +
						@" where ma.PeriodeID >= " + buchPeriode.ID +
						@" and sachkontoid =" + ID +
						@" and " + buchPeriode.JahrID +
						@" = (select jahrID from buchungsperiode bp where bp.periodeID = ma.PeriodeID)");
			else
				dbConn.nonquery(
					@"UPDATE Monatsabschluss ma
						SET fpUmsatzHabenJahr = fpUmsatzHabenJahr- " +
					DB_Connection.DecimalToDBDecimal(betrag) +
						@" where ma.PeriodeID >= " + buchPeriode.ID +
						@" and sachkontoid =" + ID +
						@" and " + buchPeriode.JahrID +
						@" = (select jahrID from buchungsperiode bp where bp.periodeID = ma.PeriodeID)");
		}

		/// <summary>
		/// Subtrahieren eines Saldenvortrags.
		/// </summary>
		/// <param name="betrag"></param>
		/// <param name="kontoSeite"></param>
		public void SaldenvortragLöschen( decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
		{
			if (buchPeriode.Gesperrt)
				throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
			QueryEditmode();
			if (kontoSeite==KontoSeite.Soll)
				Vortrag		+= betrag;
			else
				Vortrag		-= betrag;
			Save_and_LeaveEditmode();
		}

		/// <summary>
		/// Subtrahieren eines Saldenvortrags Vorjahr.
		/// </summary>
		/// <param name="betrag"></param>
		/// <param name="kontoSeite"></param>
		/// <param name="periode"></param>
		public void SaldenvortragVorjahrLöschen( decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
		{
			if (buchPeriode.Gesperrt)
				throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen"));
			QueryEditmode();
			if (kontoSeite==KontoSeite.Soll)
				VortragVorJahr		+= betrag;
			else
				VortragVorJahr		-= betrag;
			Save_and_LeaveEditmode();
		}
		#region Properties
		public override string ToString()
		{
			return KontoNr.ToString();
		}
		/// <summary>
		/// Datenbank ID
		/// </summary>
		public int ID { get { return kontoID; } }
		/// <summary>
		/// Datensatz wurde verändert
		/// </summary>
		public bool Modified { get { return modified; } }
		/// <summary>
		/// Datensatz wurde bereits gelöscht
		/// </summary>
		public bool Deleted { get { return deleted; } }
		/// <summary>
		/// Datensatz ist nicht in der Datenbank erfasst
		/// </summary>
		public bool IsNew { get { return isnew; } }
		/// <summary>
		/// Kennzeichen Kostenrechnung
		/// </summary>
		public bool KSTRechnung { get { return kSTRechnung; } set { kSTRechnung = value; } }
		/// <summary>
		/// Automatikkonto
		/// </summary>
		public bool Automatikkonto { get { return automatikkonto; } set { automatikkonto = value; } }
		/// <summary>
		/// Dieses Konto ist ein Saldenvortrag-Sachkonto / SKRID <br>
		/// Ist das Fibuobjekt nicht initialisiert, wird nur false zurückgegeben
		/// </summary>
		public bool Saldenvortragkonto
		{
			get
			{
				FiBuParameter fibuParam = FiBuParameter.GetFibuParameter();
				// a carry-forward account the set-up leaves empty names no account
				return this.ID == fibuParam.SaldenvortragKukonto?.ID
					|| this.ID == fibuParam.SaldenvortragLikonto?.ID
					|| this.ID == fibuParam.SaldenvortragSKkonto?.ID;
			}
		}

		/// <summary>
		/// Kontonummer
		/// </summary>
		public int KontoNr
		{
			get { return Int32.Parse(kontoNr.Nummer); }
			set { kontoNr = new LaufendeNummer(value.ToString()); }
		}

		/// <summary>
		/// WährungID
		/// </summary>
		public int WährungID { get { return Benutzerverwaltung.User.Current.Mandant.WährungID; } }

		/// <summary>
		/// Bezeichnung
		/// </summary>
		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}

		/// <summary>
		/// KundenID für IKontoInterface
		/// </summary>
		public int KundenID { get { return 0; } }

		/// <summary>
		/// Liefert den letzten Umsatz auf dieses Konto.
		/// </summary>
		public decimal LtzUmsatz
		{
			get
			{
				// Reset so that an account without bookings returns 0 instead of the previous
				// value.
				ltzUmsatz = 0;
				using (IDataReaderEx drd = dbConn.getResultReaderEx(
					"SELECT bv.fpUmsatzsoll,bv.fpUmsatzhaben,bu.dateBelegDatum,bu.aBuchungtext FROM" +
					" buchungsvorgang bv JOIN buchung bu ON bu.BuchungID=bv.BuchungID WHERE" +
					" bv.Konto="+ kontoNr +
					" ORDER BY bu.dateBelegDatum DESC,bv.BuchungVorgangID DESC LIMIT 1"
					))
				{
					if (drd.Read())
					{
						buchungsText = drd.GetString("aBuchungtext");
						datumLtzUmsatz = drd.GetFenvitoDate("dateBelegDatum");
						ltzUmsatz = drd.GetDecimal("fpUmsatzHaben") - drd.GetDecimal("fpUmsatzSoll");
					}
				}
				return ltzUmsatz;
			}
		}

		/// <summary>
		/// Art des Kontos kommt aus der Benutzeroberfläche
		/// </summary>
		public int UStEID
		{
			get { return uStEID; }
			set { uStEID = value; }
		}

		/// <summary>
		/// Art des Kontos kommt aus der Benutzeroberfläche.
		/// <c>null</c> wird genau dann zurückgegeben, wenn es keine zugeordnete
		/// Umsatzsteuervoranmeldungsposition zu diesem Konto gibt.
		/// </summary>
		public UStPosition UStEPosition
		{
			get
			{
				if (DatensatzToolkit.IsValidID(uStEID))
					return new UStPosition(this.user, uStEID);
				else
					return null;
			}
			set
			{
				if (value != null)
					this.uStEID = value.ID;
				else
					this.uStEID = 0;
			}
		}

		/// <summary>
		/// UmsatzSoll im Gesamten
		/// </summary>
		public decimal UmsatzSollGesamt
		{
			set { umsatzSollGesamt = value;	}
			get { return umsatzSollGesamt; }
		}
		
		/// <summary>
		/// UmsatzHaben im Gesamten
		/// </summary>
		public decimal UmsatzHabenGesamt
		{
			set { umsatzHabenGesamt = value; }
			get { return umsatzHabenGesamt; }
		}


		/// <summary>
		/// UmsatzHaben im Vorvorjahr
		/// </summary>
		public decimal UmsatzHaben2VorJahr { get { return umsatzHaben2VorJahr; }  }
		/// <summary>
		/// UmsatzSoll im Vorvorjahr
		/// </summary>
		public decimal UmsatzSoll2VorJahr { get { return umsatzSoll2VorJahr; } }

		/// <summary>
		/// Saldo der aktuellen Periode
		/// </summary>
		public decimal SaldoAktPeriode { get { return SaldoAktuell - (UmsatzHabenFolgePeriode - UmsatzSollFolgePeriode); }  }
		
		/// <summary>
		/// Saldo im akt Jahr
		/// </summary>
		public decimal SaldoAktuell { get { return Vortrag + (UmsatzHabenJahr - UmsatzSollJahr);	 } }
		
		/// <summary>
		/// Saldo im Vorjahr
		/// </summary>
		public decimal SaldoVorJahr { get { return VortragVorJahr + (UmsatzHabenVorJahr - UmsatzSollVorJahr); } }

		/// <summary>
		/// Vortrag
		/// </summary>
		public decimal Vortrag
		{
			get { return vortragBase + vortragDiff; }
			private set { vortragDiff = value - vortragBase; }
		}

		/// <summary>
		/// Vortrag Vorjahr
		/// </summary>
		public decimal VortragVorJahr
		{
			get { return vortragVorJahrBase + vortragVorJahrDiff; }
			private set { vortragVorJahrDiff = value - vortragVorJahrBase; }
		}

		/// <summary>
		/// Vortrag vom letzten Jahr
		/// </summary>
		public decimal Vortrag2VorJahr { get { return vortrag2VorJahr; } }
		/// <summary>
		/// Kontokennzeichen
		/// </summary>
		public KontoArt KontoArt
		{
			get { return kontoKennzeichen; }
			set { kontoKennzeichen = value; }
		}

		/// <summary>
		/// Steuerschlüssel des Kontos
		/// </summary>
		public Steuerschlüssel Steuerschlüssel
		{
			get
			{
				if (steuerschlüssel == null)
				{
					// ID 0 is also loaded, so that "no tax key" gets a tax key object as well. An
					// ID that is neither valid nor 0 leaves the property null.
					if (DatensatzToolkit.IsValidID(steuerschlüsselID) || steuerschlüsselID == 0)
						steuerschlüssel = new Steuerschlüssel(Benutzerverwaltung.User.Current, steuerschlüsselID);
				}
				return steuerschlüssel;
			}
			set
			{
				steuerschlüsselID = DatensatzToolkit.GetNullSafeID(value);
				steuerschlüssel = value;
			}
		}

		/// <summary>
		/// Steuerschkuessel des Kontos; kleiner-gleich Null bedeutet, dass es sich um kein UStVA-Relevant handelt.
		/// </summary>
		public int SteuerschlüsselID
		{
			get { return steuerschlüsselID; } set { steuerschlüsselID = value; }
		}

		/// <summary>
		/// Konto Funktion
		/// </summary>
		public KontoFunktion Funktion
		{
			get { return funktion; }
			set { funktion = value; }
		}

		public Zahlungsbedingung Zahlungsbedingung { get { return zahlungsbedingung; } set { zahlungsbedingung = value; } }
		/// <summary>
		/// Kennzeichen des Kontos
		/// </summary>
		public KontoSeite KontoSeite { get { return kontoSeite; } set { kontoSeite = value; } }
		/// <summary>
		/// true oder false.
		/// Gibt an, ob es auf dem angegebenen Konto bereits eine Umsatz/Buchung gibt
		/// </summary>
		public bool KontoBebucht {  get { return dbConn.gettext("SELECT BuchungVorgangID FROM"+
													" buchungsvorgang WHERE "+kontoNr+" IN (Konto,Gegenkonto) LIMIT 1")!=null; } }
		/// <summary>
		/// Saldenübernahme
		/// </summary>
		public bool Saldoübernahme { get { return saldoübernahme; } set { saldoübernahme = value; } }
		/// <summary>
		/// OPKonto
		/// </summary>
		public bool OPKonto { get { return opKonto; } set { opKonto = value; } }
		/// <summary>
		/// Kassekonto
		/// </summary>
		public bool Kassekonto { get { return kassekonto; } set { kassekonto = value;} }
		/// <summary>
		/// Sperre
		/// </summary>
		public bool Sperre { get { return sperre; } set { sperre = value; } }
		/// <summary>
		/// UStVA
		/// </summary>
		public bool UStVA { get { return uStVA; } set { uStVA = value; } }

		/// <summary>
		/// Kontenklasse ob 9-Stellig 8-Stellig usw.
		/// </summary>
		public int KontoKlasse { get { return kontoKlasse; } set { kontoKlasse = value; } }
		/// <summary>
		/// BWA Position (für Ist - Analyse)
		/// </summary>
		public int BWA { get { return bwa; } set { bwa = value; } }
		/// <summary>
		/// Bilanz1-Position (für den Bilanzausweis)
		/// </summary>
		public int Bilanz1 { get { return bilanz1; } set { bilanz1 = value; } }
		/// <summary>
		/// Bilanz2-Position (für den Bilanzausweis)
		/// </summary>
		public int Bilanz2 { get { return bilanz2; } set { bilanz2 = value; } }
		/// <summary>
		/// Ust Zeile kommt aus der Benutzeroberfläche
		/// </summary>
		public int UStZeile { get { return uStZeile; } set { uStZeile = value; } }
		/// <summary>
		/// Ust Spalte kommt aus der Benutzeroberfläche
		/// </summary>
		public int UStSpalte { get { return uStSpalte; } set { uStSpalte = value; } }
		
		/// <summary>
		/// Anlage UR
		/// </summary>
		public int AnlageUR { get { return anlageUR; } set { anlageUR = value; } }
		/// <summary>
		/// Anlage UN
		/// </summary>
		public int AnlageUN { get { return anlageUN; } set { anlageUN = value; } }
		/// <summary>
		/// GuV bzw Erfolgsrechnung
		/// </summary>
		public int GuV { get { return guv; } set { guv = value; } }
		/// <summary>
		/// Kategorie ID für Kennzahlen
		/// </summary>
		public int KategorieID { get { return kategorieID; } set { kategorieID = value; } }
		/// <summary>
		/// Kontobuchungstext für Autobuchung
		/// </summary>
		public string BuchungsText { get { return buchungsText; } set { buchungsText = value; } }
		public FenvitoDate DatumLtzUmsatz{ get { return datumLtzUmsatz;} set { datumLtzUmsatz = value; } }
		/// <summary>
		/// PlanMonat
		/// </summary>
		public decimal PlanMonat {
			get { return planMonatBase + planMonatDiff; }
			set { planMonatDiff = value - planMonatBase; }
		}
		
		/// <summary>
		/// PlanJahr
		/// </summary>
		public decimal PlanJahr {
			get { return planJahrBase + planJahrDiff; }
			set { planJahrDiff = value - planJahrBase; }
		}

		#endregion

		#region "INTERFACE Persistence: Anlage, Editciermodus, Speichern, Löschen"
		public void SetModified() { modified = true; }
		public void Reject() 
		{ 
			if (isnew) Delete();
			modified = false;
		}
		public void InsertNew()
		{
			modified = true;
			kontoID = dbConn.NextAvailableID("Sachkonto", "SachkontoId");
			kontoNr = new LaufendeNummer( dbConn, false, "sachkonto", "Nummer",
				"SKRNummer="+FiBuParameter.GetFibuParameter().SKR.ID );
			dbConn.InsertValues("Sachkonto", 
				new Parameter("SachkontoId", kontoID),
				new Parameter("Nummer", kontoNr.Nummer),
				new Parameter("SKRNummer", FiBuParameter.GetFibuParameter().SKR.ID));
			isnew = true;
			rowVersionInfo = CreateRowVersionInfo();
		}
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				KontenklasseErmitteln();
				dbConn.UpdateValues("sachkonto", "SachKontoID=" + kontoID,
					new Parameter("Nummer", kontoNr),
					new Parameter("aBezeichnung", this.Bezeichnung),
					new Parameter("eFunktion", this.Funktion),
					new Parameter("bSperre", this.Sperre),
					new Parameter("bKassekonto", this.Kassekonto),
					new Parameter("bOPKonto", this.OPKonto),
					new Parameter("bSaldouebernahme", this.Saldoübernahme),
					new Parameter("bKST", this.KSTRechnung),
					new Parameter("BWA", DB_Connection.NullsafeInt(this.BWA)),
					new Parameter("Bilanz1", DB_Connection.NullsafeInt(this.Bilanz1)),
					new Parameter("Bilanz2", DB_Connection.NullsafeInt(this.Bilanz2)),
					new Parameter("StSchl", this.Steuerschlüssel),
					new Parameter("UStZeile", DB_Connection.NullsafeInt(this.UStZeile)),
					new Parameter("UStSpalte", DB_Connection.NullsafeInt(this.UStSpalte)),
					new Parameter("UStEID", DB_Connection.NullsafeInt(this.UStEID)),
					new Parameter("AnlageUR", DB_Connection.NullsafeInt(this.AnlageUR)),
					new Parameter("AnlageUN", DB_Connection.NullsafeInt(this.AnlageUN)),
					new Parameter("GuV", DB_Connection.NullsafeInt(this.GuV)),
					new Parameter("KategorieID", DB_Connection.NullsafeInt(this.KategorieID)),
					new Parameter("bUStVA", this.UStVA),
					new Parameter("bDatevAutomatikkonto", this.Automatikkonto),
					new Parameter("KontoKlasse", this.KontoKlasse),
					new Parameter("fpUmsatzSoll2VorJahr", this.UmsatzSoll2VorJahr),
					new Parameter("fpUmsatzHaben2VorJahr", this.UmsatzHaben2VorJahr),
					new Parameter("fpVortrag", this.Vortrag),
					new Parameter("fpVortrag2VorJahr", this.Vortrag2VorJahr));
				// Collects incremental "field=field+diff," assignments. Columns without a
				// difference are left out, so unchanged stored values are not overwritten.
				System.Text.StringBuilder fieldsetter = new System.Text.StringBuilder();
				const string fsSave = "\r\n {0}={0}+{1},";
				if (vortragVorJahrDiff != 0.0M)
					fieldsetter.AppendFormat(fsSave, "fpVortragVorJahr", DbTools.ValueToDBValue(vortragVorJahrDiff));
				if (planMonatDiff != 0.0M)
					fieldsetter.AppendFormat(fsSave, "fpPlanMonat", DbTools.ValueToDBValue(planMonatDiff));
				if (planJahrDiff != 0.0M)
					fieldsetter.AppendFormat(fsSave, "fpPlanJahr", DbTools.ValueToDBValue(planJahrDiff));
				// The base class may add further assignments to the same statement.
				PreSave(ref fieldsetter);
				if (fieldsetter.Length > 0)
				{
					fieldsetter.Insert(0, "UPDATE sachkonto SET");
					// Removes the trailing comma left by the last assignment.
					fieldsetter.Length -= 1;
					dbConn.nonquery(fieldsetter.Append("\r\n WHERE SachkontoID=" + kontoID).ToString());
				}
				// PostSave runs only after the commit. isnew and modified are reset only once
				// everything has succeeded.
				dbConn.Commit();
				vortragBase += vortragDiff;
				vortragVorJahrBase += vortragVorJahrDiff;
				planMonatBase += planMonatDiff;
				planJahrBase += planJahrDiff;
				ResetDiff();
				PostSave();
				this.isnew = false;
				modified = false;
			}
			catch (FenvitoDuplicateEntryException)
			{
				dbConn.Rollback();				
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten!"));
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}
		}

		public void Delete()
		{
			QueryEditmode();
			try
			{
				dbConn.BeginTransaction();
				// An account that has bookings may only be deleted while it is still new.
				// Otherwise the ApplicationException is caught below, and the method only rolls
				// back and sets Deleted to false.
				if (KontoBebucht && !isnew) throw new ApplicationException(Sprachtools.Translate("Das Konto kann nicht gelöscht werden, da es bereits bebucht ist."));
				// The tax return assignments are removed first, so that no rows referring to the
				// account remain.
				dbConn.nonquery("DELETE FROM ustvakontozuordnung WHERE SKID=" + kontoID);
				dbConn.nonquery("DELETE FROM sachkonto WHERE SachKontoID=" + kontoID);
				dbConn.Commit();
				deleted = true;
			}
			catch (ApplicationException)
			{
				dbConn.Rollback();			
				deleted = false;
				LeaveEditmode();
			}
		}
		#region Editiermodus
		public bool QueryEditmode()
		{
			try
			{
				// When the lock is granted, the record is reloaded, so edits start from the stored
				// version.
				if (rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				else
					return false;
			}
			catch (EditmodeFailedException e)
			{
 				// The lock is held by another user. That user's name is shown in the message.
 				throw new ApplicationException(Sprachtools.Translate(
					"Das Sachkonto Nr.{0} kann nicht bearbeitet werden, da es bereits von {1} bearbeitet wird.",
					kontoNr, e.User.VollName));
			}
		}
		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}
		/// <summary>
		/// Save runs first, and the lock is released and its version advanced only if Save
		/// succeeded. If Save throws, the lock stays held.
		/// </summary>
		public void Save_and_LeaveEditmode()
		{
			Save();
			rowVersionInfo.Modify_and_LeaveEditmode();
		}
		public bool Editiermodus { get { return rowVersionInfo.Editiermodus; } }
		#endregion
		#endregion
		
		/// <summary>
		/// Erzeugt sich ein Konkretisierung des DataRowLocker-Objekts und
		/// übergibt diese Referenz Hinterher dem Aufrufer.
		/// </summary>
		/// <returns>Referenz auf eine DataRowLocker-Instanz</returns>
		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(this.user, "Sachkonto", "SachkontoID", this.ID);
		}

		/// <summary>
		/// Speziellerer Convenience-Konstruktor, der sich die Versionshash in der OOP-
		/// Instanz merkt.
		/// </summary>
		/// <param name="VersionHash"></param>
		/// <returns></returns>
		private DataRowLocker CreateRowVersionInfo(ulong VersionHash)
		{
			return new DataRowLocker(this.user, "Sachkonto", "SachkontoID", this.ID, VersionHash);
		}

		/// <summary>
		/// Periodenabschluss
		/// Die Salden aus der aktuellen Periode werden in die jeweilige Historienspalte kopiert. 
		/// Die Aktuelle Periode wird in die Vorperiode , die Folgeperiode in die aktuelle Periode umgewandelt. 
		/// Die Umsätze und Salden der Folgeperiode werden nach dem Abschluss gelöscht.
		/// </summary>
		/// <param name="dbConn">Datenbankverbindung</param>
		public static void PeriodenAbschluss( User user, BuchungPeriode periode )
		{
			// Shifts the period columns for every account in the table in one statement. Current
			// becomes previous, following becomes current, and following is cleared. Running it
			// twice shifts twice.
			try
			{
				DB_Connection dbConn = user.Datenbankverbindung;
				dbConn.nonquery(
					@"UPDATE sachkonto
					SET fpUmsatzSollVorPeriode=fpUmsatzSollAktPeriode,
					fpUmsatzHabenVorPeriode=fpUmsatzHabenAktPeriode,
					fpUmsatzSollAktPeriode=fpUmsatzSollFolgePeriode,
					fpUmsatzHabenAktPeriode=fpUmsatzHabenFolgePeriode,
					fpUmsatzSollFolgePeriode=0,
					fpUmsatzHabenFolgePeriode=0");
			}
			catch(ApplicationException e)
			{
				throw e; 
			}
		}

		/// <summary>
		/// Periodenupdate.
		/// Die Salden aus der aktuellen Periode werden in die jeweilige Historienspalte kopiert. 
		/// Die Aktuelle Periode wird in die Vorperiode , die Folgeperiode in die aktuelle Periode umgewandelt. 
		/// Die Umsätze und Salden der Folgeperiode werden nach dem Abschluss gelöscht.
		/// </summary>
		/// <param name="dbConn">Datenbankverbindung</param>
		public static void PeriodenUpdate( User user, BuchungPeriode periode )
		{
		}

        /// <summary>
        /// Vorläufiger Jahresabschluss.
        /// Die Monatssalden aus der Jahrestabelle und die monatliche Monatsumsätze der Monatsförderen
        /// werden in die jeweilige Historienspalte kopiert.
        /// </summary>
        /// <param name="dbConn">Datenbankverbindung</param>
        /// <param name="jahr">das abzuschliessende Jahr</param>
        public static void VorlJahresAbschluss(User user)
        {
			// Runs in one transaction. For every account of the current chart, it checks the
			// stored year turnover against the sum of the bookings, excluding opening entries, and
			// rolls everything back on any mismatch. It then moves the year columns back by one
			// year.
			DB_Connection dbConn = user.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();
				FiBuParameter fibuParam = FiBuParameter.GetFibuParameter(user);
				IList tabnames = dbConn.getSingleColumn("SELECT SachkontoID FROM sachkonto WHERE SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID);
				foreach(object tabname in tabnames)//die Daten aus den Monatstabellen in dei Jahrestabellen aktualisieren
				{
					// Each account is loaded only to read its stored UmsatzSollJahr and
					// UmsatzHabenJahr for the comparison.
					SachKonto sachKonto = new SachKonto(user, int.Parse((string)tabname));
					using(IDataReaderEx drd = dbConn.getResultReaderEx(
						" SELECT SUM(bv.fpUmsatzSoll) AS Soll, SUM(bv.fpUmsatzHaben) AS Haben"+
						" FROM sachkonto sk"+
						" LEFT JOIN buchungsvorgang bv on sk.Nummer=bv.Konto"+
						" LEFT JOIN buchung bu on bv.BuchungID=bu.BuchungID"+
						" LEFT JOIN buchungsperiode bp on bp.PeriodeID=bu.PeriodeID"+
						" WHERE sk.SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID +
						" AND sk.SachkontoID=" + sachKonto.ID +
						" AND bu.eHerkunft<>4"+//Eröffnung
						" AND bp.Jahr*100+bp.Monat BETWEEN " + (fibuParam.DateBeginnJahr.Year*100 + fibuParam.DateBeginnJahr.Month) +
						" AND " + (fibuParam.DateEndeJahr.Year*100 + fibuParam.DateEndeJahr.Month) +
						" GROUP BY bv.Konto"
						))
					{
						// An account without matching bookings gets 0 and 0. The shared static
						// fields are overwritten for every account, so this method is not safe to
						// run from two threads at once.
						if (drd.Read())
						{
							soll = drd.GetDecimal("Soll");
							haben = drd.GetDecimal("Haben");
						}
						else
						{
							soll = 0;
							haben = 0;
						}
					}
					// A year row is written only for accounts that have turnover.
					if (!(soll == 0 && haben == 0))
						dbConn.InsertValues_ID("jahresabschluss",
							new Parameter("JahrID",	fibuParam.JahrID),
							new Parameter("SachKontoID", sachKonto.ID),
							new Parameter("fpUmsatzSollFakt", soll),
							new Parameter("fpUmsatzHabenFakt", haben));
					// Compares after rounding to cents, so differences below 0.005 are ignored.
					if (Math.Round(sachKonto.UmsatzSollJahr,2) != Math.Round(soll,2) 
						|| Math.Round(sachKonto.UmsatzHabenJahr,2) != Math.Round(haben,2))
							throw new ApplicationException(Sprachtools.Translate(
								"Die Daten sind inkonsistent. Es wird dringend empfohlen "
								+"\nden Vorgang abzubrechen und sich mit dem Systemverwalter in Verbindung zu setzen."));
				}
				// In the SET list, the older values are copied out before they are overwritten,
				// for example fpVortragVorJahr is copied into fpVortrag2VorJahr before it receives
				// fpVortrag. Changing the order changes the results on databases that evaluate
				// assignments from left to right. The following period stays in the new year: for
				// example, Jahr Soll 1000 with following Soll 200 leaves 800 in the prior year and
				// 200 in the new one.
				dbConn.nonquery("UPDATE sachkonto SET " +
					" fpVortrag2VorJahr=fpVortragVorJahr," +
					" fpSaldo2VorJahr=fpVortragVorJahr+(fpUmsatzHabenVorJahr-fpUmsatzSollVorJahr)," +
					" fpUmsatzSoll2VorJahr=fpUmsatzSollVorJahr," +
					" fpUmsatzHaben2VorJahr=fpUmsatzHabenVorJahr," +
					" fpVortragVorJahr=fpVortrag," +
					" fpVortrag=0," +
					" fpUmsatzSollVorJahr=fpUmsatzSollJahr-fpUmsatzSollFolgePeriode," +
					" fpUmsatzHabenVorJahr=fpUmsatzHabenJahr-fpUmsatzHabenFolgePeriode," +
					" fpUmsatzSollJahr=fpUmsatzSollFolgePeriode," +
					" fpUmsatzHabenJahr=fpUmsatzHabenFolgePeriode," +
					" fpUmsatzSollVorPeriode=0," +
					" fpUmsatzHabenVorPeriode=0," +
					" fpUmsatzSollLMVorjahr=fpUmsatzSollAktPeriode," +
					" fpUmsatzHabenLMVorjahr=fpUmsatzHabenAktPeriode," +
					" fpUmsatzSollAktPeriode=fpUmsatzSollFolgePeriode," +
					" fpUmsatzHabenAktPeriode=fpUmsatzHabenFolgePeriode," +
					" fpUmsatzSollFolgePeriode=0," +
					" fpUmsatzHabenFolgePeriode=0");
				dbConn.Commit();
			}
			catch(ApplicationException e)
			{
				dbConn.Rollback();
				throw e; 
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}
        }

		/// <summary>
		/// Jahresabschluss
		/// Die Monatssalden aus der Jahrestabelle und die monatliche Monatsumsätze der Monatsförderen
		/// werden in die jeweilige Historienspalte kopiert.
		/// </summary>
		/// <param name="dbConn">Datenbankverbindung</param>
		/// <param name="jahr">Das aktuelle Geschäftsjahr</param>
		public static void JahresAbschluss(DB_Connection dbConn)
		{
		}

		/// <summary>
		/// Sachkonto erzeugen (oder vorhandenes AUS DER DATENBANK ladenzurückliefern)
		/// </summary>
		/// <param name="dbConn">Datenbankverbindung</param>
		/// <param name="nummer">Kontonummer</param>
		/// <returns>Sachkonto, mit gefüllten Daten</returns>
		public static SachKonto SachKontoLaden( User user, int nummer)
		{
			DB_Connection dbConn = user.Datenbankverbindung;
			string tabID; //string key
			tabID = dbConn.gettext("SELECT SachKontoID FROM sachkonto WHERE Nummer="+nummer + " AND SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID);
			// A missing number yields new SachKonto(user, -1). Load then throws "Das Konto wurde
			// nicht gefunden" instead of returning null.
			if (tabID == null)
				return new SachKonto(user, -1);
			else
				return new SachKonto(user, int.Parse(tabID));
		}


		public static SachKonto ErstesKonto()
        {
			DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			string key;
			// Number 0 is excluded. A null result means the chart has no accounts, and in that
			// case the method returns null.
			key = dbConn.gettext("SELECT MIN(Nummer) FROM sachkonto WHERE Nummer<>0 AND SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID);
			if (key == null)
				return null;
			else
				return SachKontoLaden(Benutzerverwaltung.User.Current, int.Parse(key));
        }

		public static SachKonto LetztesKonto()
		{
			DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			string key;
			key = dbConn.gettext("SELECT MAX(Nummer) FROM sachkonto WHERE Nummer<>0 AND SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID);
			if (key == null)
				return null;
			else
				return SachKontoLaden(Benutzerverwaltung.User.Current, int.Parse(key));
		}

		/// <summary>
		/// Sachkontenkonsistenzprüfung wird beim Start der Kontenauswertungen, in 
		/// Übersicht, BWA, GuV oder "Jahresbilanz aus den bebuchten Konten?" aufgerufen, 
		/// parallel kann dies auch über das Hauptmenü der FIBU mit "Konsistenzprüfung Auswertungen",
		/// die für jedes Sachkonto prüft, ob es 
		/// - gebucht wurde, zu einer GuV - Zeile zugeordnet ist, zu einer BWA - Zeile zugeordnet ist,
		/// - einen Saldo hat, Bilanz 1 zugeordnet ist, Bilanz 2 zugeordnet ist auch irgendwo dazwischen
		/// buttons Zuordnung,Saldovortrag, Prüfen aufgerufen werden. Der erste Weg prüft mit Zuordnung 
		/// das zweite nun mit dem Button Prüfen. die Konten ermittelt er aus dem Button Zuordnung
		/// </summary>
		public static string AuswertungKonsistenzprüfung()
		{
			FenvitoDataTable dt = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung,
				"SELECT DISTINCT(Konto), sk.aBezeichnung, GUV, Bilanz1, Bilanz2 FROM buchungsvorgang bv join sachkonto sk ON sk.Nummer=bv.Konto" +
				" WHERE sk.Nummer<9000 and SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID + " ORDER BY sk.Nummer");
			string message = "";
			// An empty string means nothing needs reporting. The header is added only before the
			// first account that is reported.
			if (dt.RowCount == 0) return message;
			dt.First();
			while (!dt.EOF)
			{
				// Counts matching GuV lines and balance sheet lines together. An account is
				// reported only when none of its GuV, Bilanz1 and Bilanz2 assignments exist.
				int guvzeitab = int.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
					"select count(*) from guvpositionen where GuVPositionID=" + dt.GetInt32("GuV")));
				int rowcount = guvzeitab;
				rowcount += int.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
					"select count(*) from Bilanzaufbau where BilanzpositionID=" + dt.GetInt32("Bilanz1")+
					" or BilanzpositionID =" + dt.GetInt32("Bilanz2")));
					if (rowcount == 0)
					{
						if (message == "")
							message = "\nGuV-/Bilanzposition nicht zugeordnet:\n\n";
						message = message + dt.GetInt32("Konto") + " " + dt.GetString("aBezeichnung") + "\n";
					}
				dt.Next();
			}
			return message;
		}

		public static string BWAKonsistenzprüfung()
		{			
			FenvitoDataTable dt = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung,
				"SELECT DISTINCT(Konto), sk.aBezeichnung, BWA, Bilanz1, Bilanz2 FROM buchungsvorgang bv JOIN sachkonto sk ON sk.Nummer=bv.Konto" +
				" WHERE sk.Nummer < 9000 AND SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID  + " ORDER BY sk.Nummer");
			string message = "";
			if (dt.RowCount == 0) return message;
			dt.First();
			while (!dt.EOF)
			{
				// Same rule as AuswertungKonsistenzprüfung, with the BWA line in place of the GuV
				// line.
				int bwazeitab = int.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
					"select count(*) from BWAAufbau where BWAPositionID=" + dt.GetInt32("BWA")));
				int rowcount = bwazeitab;
				rowcount += int.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
					"select count(*) from Bilanzaufbau  where BilanzpositionID =" + dt.GetInt32("Bilanz1")+
					" or BilanzpositionID =" + dt.GetInt32("Bilanz2")));
					if (rowcount == 0)
					{
						if (message == "")
							message = "\nBWA-/Bilanzposition nicht zugeordnet:\n\n";
						message = message + dt.GetInt32("Konto") + " " + dt.GetString("aBezeichnung") + "\n";
					}
				dt.Next();
			}
			return message;
		}


		public static string KennzahlenKonsistenzprüfung()
		{
			FenvitoDataTable dt = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung,
				"SELECT DISTINCT(konto), sk.aBezeichnung, KategorieID FROM buchungsvorgang bv JOIN sachkonto sk ON sk.Nummer=bv.Konto" +
				" WHERE KategorieID=0 AND SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID + " ORDER BY sk.Nummer");
			string message = "";
			if (dt.RowCount == 0) return message;
			dt.First();
			while (!dt.EOF)
			{
				if (message == "")
					message = "\nKontenkategorie nicht zugeordnet:\n\n";
				message = message + dt.GetInt32("Konto") + " " + dt.GetString("abezeichnung") + "\n";
				dt.Next();
			}
			return message;
		}

		public static void SummenSaldenLaden()
		{
			DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			FiBuParameter fibuParam = FiBuParameter.GetFibuParameter();
			int skrid = fibuParam.SKR.ID;
			// Rebuilds the monthly totals from scratch. Only the rows of the current year and
			// chart are removed and refilled.
			string scope = " WHERE PeriodeID IN (SELECT PeriodeID FROM buchungsperiode WHERE JahrID=@scopeJahrID)" +
				" AND SachKontoID IN (SELECT SachKontoID FROM sachkonto WHERE SKRNummer=@scopeSKR)";
			Parameter[] scopeParameter = { new Parameter("scopeJahrID", fibuParam.JahrID), new Parameter("scopeSKR", skrid) };
			dbConn.nonquery("DELETE FROM monatsabschluss" + scope, scopeParameter);
			// Creates one row for each account and each period of the current year, for accounts
			// that have at least one booking in any period.
			dbConn.nonquery("INSERT INTO monatsabschluss (SachKontoID, PeriodeID)"+
				" SELECT s.SachKontoID, bp.PeriodeID FROM buchungsperiode bp, sachkonto s, buchungsvorgang bv"+
				" WHERE bp.JahrID=" + fibuParam.JahrID +
				" AND s.SKRNummer=" + skrid +
				" AND bv.Konto=s.Nummer"+
				" GROUP BY bv.Konto, bp.PeriodeID");
			// Opening entries are left out. Periods without bookings get 0.
			dbConn.nonquery(
				@"UPDATE monatsabschluss ma SET fpUmsatzSollFakt = (Select COALESCE(sum(fpUmsatzSoll),0) from Buchungsvorgang  bv
				left join buchung b on b.buchungID = bv.buchungID
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID 
				left join Sachkonto s on bv.Konto = s.Nummer 
				where s.SKRNummer = " + skrid + @" and b.eHerkunft <>" + (int)BuchungEHerkunft.Jahreseroeffnung + @" and bp.PeriodeID= ma.periodeID and s.SachKontoID=ma.SachKontoID)" + scope, scopeParameter);

			dbConn.nonquery(
				@"UPDATE monatsabschluss ma SET fpUmsatzHabenFakt = (Select COALESCE(sum(fpUmsatzHaben),0) from Buchungsvorgang  bv
				left join buchung b on b.buchungID = bv.buchungID
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID 
				left join Sachkonto s on bv.Konto = s.Nummer 
				where s.SKRNummer = " + skrid + @" and b.eHerkunft <>" + (int)BuchungEHerkunft.Jahreseroeffnung + @" and bp.PeriodeID= ma.periodeID and s.SachKontoID=ma.SachKontoID )" + scope, scopeParameter);

			dbConn.nonquery(
				@"UPDATE monatsabschluss ma SET dateLtzBuchung = (Select max(dateBelegdatum) from Buchungsvorgang  bv
				left join buchung b on b.buchungID = bv.buchungID
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID 
				left join Sachkonto s on bv.Konto = s.Nummer 
				where s.SKRNummer = " + skrid + @" and b.eHerkunft <>" + (int)BuchungEHerkunft.Jahreseroeffnung + @" and bp.PeriodeID= ma.periodeID and s.SachKontoID=ma.SachKontoID)" + scope, scopeParameter);

			// The running year total adds up the bookings of all periods up to and including this
			// one within the same JahrID, which fits the increments done in UmsatzBuchen.
			dbConn.nonquery(
				@"UPDATE monatsabschluss ma SET fpUmsatzSollJahr = (Select COALESCE(sum(fpUmsatzSoll),0) from Buchungsvorgang  bv
				left join buchung b on b.buchungID = bv.buchungID
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID 
				left join Sachkonto s on bv.Konto = s.Nummer 
				where s.SKRNummer = " + skrid + @" and b.eHerkunft <>" + (int)BuchungEHerkunft.Jahreseroeffnung + @" and bp.PeriodeID<= ma.periodeID and s.SachKontoID=ma.SachKontoID and bp.jahrID = (select jahrid from buchungsperiode bp1 where bp1.periodeID = ma.periodeID))" + scope, scopeParameter);

			dbConn.nonquery(
				@"UPDATE monatsabschluss ma SET fpUmsatzHabenJahr = (Select COALESCE(sum(fpUmsatzHaben),0) from Buchungsvorgang  bv
				left join buchung b on b.buchungID = bv.buchungID
				left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID 
				left join Sachkonto s on bv.Konto = s.Nummer 
				where s.SKRNummer = " + skrid + @" and b.eHerkunft <>" + (int)BuchungEHerkunft.Jahreseroeffnung + @" and bp.PeriodeID<= ma.periodeID and s.SachKontoID=ma.SachKontoID and bp.jahrID = (select jahrid from buchungsperiode bp1 where bp1.periodeID = ma.periodeID))" + scope, scopeParameter);
		}
	}
}
