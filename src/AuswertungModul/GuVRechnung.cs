/*
 * Computes profit-and-loss figures from the posting tables through the user's database connection.
 * The constructor picks a time range, builds two SQL strings and then calls GuVVariablenZuweisen.
 * That method fills the Z fields with sums for the chosen range and the J fields with totals kept
 * on the accounts, each grouped by the account's guv code. The static GuV_Rechnung overloads work
 * separately through User.Current. Inside one transaction they empty and refill the
 * kontenauswertung table with per-account sums for one or two period ranges.
 */
using System;
using Fenvito.Globalization;
using WindowsControlLibrary;
using Benutzerverwaltung;
using FiBuModul;

namespace AuswertungModul
{
	/// <summary>
	/// Zusammenfassung für GuVRechnung.
	/// </summary>
	public class GuVRechnung
	{
		/// <summary>
		/// Set from the user's connection in the constructor and used only by GuVVariablenZuweisen.
		/// The static methods use User.Current instead.
		/// </summary>
		private DB_Connection dbConn;
		public User user;

		/// <summary>
		/// Sums for the chosen range, one per guv code. Z5, Z6, Z7, Z14, Z17 and Z20 are derived
		/// from the others, and each Z…davon amount is also folded into its parent field.
		/// </summary>
		public decimal Z1;
		public decimal Z2;
		public decimal Z3;
		public decimal Z4;
		public decimal Z5;
		public decimal Z5a;
		public decimal Z5b;
		public decimal Z6;
		public decimal Z6a;
		public decimal Z6b;
		public decimal Z6davon;
		public decimal Z7;
		public decimal Z7a;
		public decimal Z7b;
		public decimal Z8;
		public decimal Z9;
		public decimal Z9davon;
		public decimal Z10;
		public decimal Z10davon;
		public decimal Z11;
		public decimal Z11davon;
		public decimal Z12;
		public decimal Z13;
		public decimal Z13davon;
		public decimal Z14;
		public decimal Z15;
		public decimal Z16;
		public decimal Z17;
		public decimal Z18;
		public decimal Z19;
		public decimal Z20;

		/// <summary>
		/// Same layout as the Z fields, but filled from the balances stored on the Sachkonto rows
		/// rather than from postings in the chosen range.
		/// </summary>
		public decimal J1;
		public decimal J2;
		public decimal J3;
		public decimal J4;
		public decimal J5;
		public decimal J5a;
		public decimal J5b;
		public decimal J6;
		public decimal J6a;
		public decimal J6b;
		public decimal J6davon;
		public decimal J7;
		public decimal J7a;
		public decimal J7b;
		public decimal J8;
		public decimal J9;
		public decimal J9davon;
		public decimal J10;
		public decimal J10davon;
		public decimal J11;
		public decimal J11davon;
		public decimal J12;
		public decimal J13;
		public decimal J13davon;
		public decimal J14;
		public decimal J15;
		public decimal J16;
		public decimal J17;
		public decimal J18;
		public decimal J19;
		public decimal J20;

		/// <summary>
		/// Per-account listing of number, label, summed amount and guv code for the chosen range.
		/// It is only built here and never executed in this class.
		/// </summary>
		public string Query;
		/// <summary>
		/// Prefix that ends in "s.guv = ", so that appending a code and " group by s.guv" gives a
		/// complete single-sum query.
		/// </summary>
		private string query;

		/// <summary>
		/// Precedence is periode, then jahr, then the periodeVon/periodeBis pair; the first
		/// non-null or valid choice wins and later arguments are ignored. If none applies, an
		/// ApplicationException with a translated message is thrown, and no fields are filled.
		/// </summary>
		public GuVRechnung( User user, BuchungPeriode periode, GeschaeftsJahr jahr, int periodeVon, int periodeBis )
		{
			try
			{
				this.user = user;
				dbConn = user.Datenbankverbindung;

				// Runs before any query is built; a non-empty result aborts construction with that
				// text as the exception message.
				string errorstring = SachKonto.AuswertungKonsistenzprüfung();
				if( errorstring != "" )
				{
					throw new ApplicationException( errorstring );
				}

				if( periode != null ) //eine Periode
				{
					// Haben minus Soll makes credit turnover positive; for example, Haben 500 and
					// Soll 200 give 300. Rows whose booking has the Saldenvortrag origin are
					// excluded.
					query = "select sum(bv.fpUmsatzHaben - bv.fpUmsatzSoll) from Buchungsvorgang bv " +
							" left join buchung b on b.buchungID = bv.buchungID" +
							" left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " +
							" left join Sachkonto s on bv.Konto = s.Nummer " +
							" where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
							" and b.eHerkunft <>" + (int)Herkunft.Saldenvortrag + // keine EBK-Buchungen
							" and bp.PeriodeID=" + periode.ID +
							" and s.guv = " ;


					// Same filters as the prefix above but with no guv restriction, grouped per
					// account number, so each account appears once.
					Query = "select s.nummer, s.abezeichnung, sum(bv.fpUmsatzHaben - bv.fpUmsatzSoll),s.guv " +
						" from Buchungsvorgang bv " +
						" left join buchung b on b.buchungID = bv.buchungID" +
						" left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " +
						" left join Sachkonto s on bv.Konto = s.Nummer " +
						" where s.SKRNummer = " + FiBuModul.FiBuParameter.GetFibuParameter().SKR.ID +
						" and b.eHerkunft <>" + (int)Herkunft.Saldenvortrag + // keine EBK-Buchungen
						" and bp.PeriodeID=" + periode.ID +
						" group by s.nummer";
				}
				else if( jahr != null ) // das Jahr
				{
					// The year bounds compare (Jahr, Monat) pairs. With a start in month 7 of year
					// Y and an end in month 6 of Y+1, period (Y, 8) passes the first clause
					// through Jahr=Y and Monat>=7, while (Y+1, 7) fails the second clause.
					query = "select sum(bv.fpumsatzhaben - bv.fpumsatzsoll) from Buchungsvorgang bv " +
						" left join buchung b on bv.BuchungID = b.BuchungID " +
						" left join buchungsperiode bp on bp.PeriodeID = b.PeriodeID " +
						" left join sachkonto s on s.Nummer = bv.Konto " +
						" where s.SKRNummer = " + FiBuModul.FiBuParameter.GetFibuParameter().SKR.ID +
						" and b.eHerkunft <>" + (int)Herkunft.Saldenvortrag + // keine EBK-Buchungen
						" and (bp.Jahr>" + jahr.DateBeginn.Year + " or bp.Jahr=" + jahr.DateBeginn.Year + " and bp.Monat>=" + jahr.DateBeginn.Month + ")" +
						" and (bp.Jahr<" + jahr.DateEnde.Year + " or bp.Jahr=" + jahr.DateEnde.Year + " and bp.Monat<=" + jahr.DateEnde.Month + ") and s.guv = ";

					Query = "select s.nummer, s.abezeichnung, sum(bv.fpUmsatzHaben - bv.fpUmsatzSoll),s.guv " +
						" from Buchungsvorgang bv " +
						" left join buchung b on bv.BuchungID = b.BuchungID " +
						" left join buchungsperiode bp on bp.PeriodeID = b.PeriodeID " +
						" left join sachkonto s on s.Nummer = bv.Konto " +
						" where s.SKRNummer = " + FiBuModul.FiBuParameter.GetFibuParameter().SKR.ID +
						" and b.eHerkunft <>" + (int)Herkunft.Saldenvortrag + // keine EBK-Buchungen
						" and (bp.Jahr>" + jahr.DateBeginn.Year + " or bp.Jahr=" + jahr.DateBeginn.Year + " and bp.Monat>=" + jahr.DateBeginn.Month + ")" +
						" and (bp.Jahr<" + jahr.DateEnde.Year + " or bp.Jahr=" + jahr.DateEnde.Year + " and bp.Monat<=" + jahr.DateEnde.Month + ")" +
						" group by s.nummer";
				}
				// nach Perioden:
				else if( DatensatzToolkit.IsValidID( periodeVon ) && DatensatzToolkit.IsValidID( periodeBis ) )
				{
					query = "select sum(bv.fpUmsatzHaben - bv.fpUmsatzSoll) from Buchungsvorgang bv " +
						" left join buchung b on b.buchungID = bv.buchungID" +
						" left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " +
						" left join Sachkonto s on bv.Konto = s.Nummer " +
						" where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
						" and b.eHerkunft <>" + (int)Herkunft.Saldenvortrag + // keine EBK-Buchungen
						" and bp.PeriodeID >=" + periodeVon +
						" and bp.PeriodeID <=" + periodeBis +
						" and s.guv = " ;

					Query = "select s.nummer, s.abezeichnung, sum(bv.fpUmsatzHaben - bv.fpUmsatzSoll),s.guv " +
						" from Buchungsvorgang bv " +
						" left join buchung b on bv.BuchungID = b.BuchungID " +
						" left join buchungsperiode bp on bp.PeriodeID = b.PeriodeID " +
						" left join sachkonto s on s.Nummer = bv.Konto " +
						" where s.SKRNummer = " + FiBuModul.FiBuParameter.GetFibuParameter().SKR.ID +
						" and b.eHerkunft <>" + (int)Herkunft.Saldenvortrag + // keine EBK-Buchungen
						" and bp.PeriodeID >=" + periodeVon +
						" and bp.PeriodeID <=" + periodeBis +
						" group by s.nummer";
				}
				else
					throw( new ApplicationException( Sprachtools.Translate( "Bitte wählen Sie einen gültigen Zeitraum aus" ) ) );

				// Runs last, so a constructed object always has its Z and J fields filled.
				GuVVariablenZuweisen();
			}
			catch( ApplicationException e )
			{
				throw e;
			}
		}

		/// <summary>
		/// Each assignment appends a guv code to the prefix and runs it through gettext. A null
		/// result (no matching postings) becomes 0; otherwise the same query runs a second time and
		/// its text is parsed with Decimal.Parse.
		/// </summary>
		public void GuVVariablenZuweisen()
		{
			Z1 	 = dbConn.gettext( query + 1 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 1 + " group by s.guv" ) ) : 0;
			Z2 	 = dbConn.gettext( query + 2 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 2 + " group by s.guv" ) ) : 0;
			Z3 	 = dbConn.gettext( query + 3 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 3 + " group by s.guv" ) ) : 0;
			Z4 	 = dbConn.gettext( query + 4 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 4 + " group by s.guv" ) ) : 0;
			Z5a 	 = dbConn.gettext( query + 5 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 5 + " group by s.guv" ) ) : 0;
			Z5b 	 = dbConn.gettext( query + 6 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 6 + " group by s.guv" ) ) : 0;
			// Z5 is derived from the amounts read for codes 5 and 6 rather than read itself.
			Z5 		 = Z5a + Z5b;
			Z6a 	 = dbConn.gettext( query + 7 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 7 + " group by s.guv" ) ) : 0;
			Z6b 	 = dbConn.gettext( query + 8 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 8 + " group by s.guv" ) ) : 0;
			Z6davon  = dbConn.gettext( query + 9 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 9 + " group by s.guv" ) ) : 0;
			// The davon amount is added into its parent before Z6 is summed. With Z6a 100, Z6b 40
			// and Z6davon 10, Z6b becomes 50 and Z6 becomes 150.
			Z6b 	+= Z6davon;
			Z6 		 = Z6a + Z6b;
			Z7a 	 = dbConn.gettext( query + 10 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 10 + " group by s.guv" ) ) : 0;
			Z7b 	 = dbConn.gettext( query + 11 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 11 + " group by s.guv" ) ) : 0;
			Z7		 = Z7a + Z7b;
			Z8 	 = dbConn.gettext( query + 12 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 12 + " group by s.guv" ) ) : 0;
			Z9 	 = dbConn.gettext( query + 13 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 13 + " group by s.guv" ) ) : 0;
			Z9davon  = dbConn.gettext( query + 14 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 14 + " group by s.guv" ) ) : 0;
			// Same folding as for Z6b: Z9 ends up as the code 13 sum plus the code 14 sum. Z10,
			// Z11 and Z13 below follow the same pattern with their davon codes.
			Z9		+= Z9davon;
			Z10 	 = dbConn.gettext( query + 15 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 15 + " group by s.guv" ) ) : 0;
			Z10davon = dbConn.gettext( query + 16 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 16 + " group by s.guv" ) ) : 0;
			Z10		+= Z10davon;
			Z11 	 = dbConn.gettext( query + 17 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 17 + " group by s.guv" ) ) : 0;
			Z11davon = dbConn.gettext( query + 18 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 18 + " group by s.guv" ) ) : 0;
			Z11		+= Z11davon;
			Z12 	 = dbConn.gettext( query + 19 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 19 + " group by s.guv" ) ) : 0;
			Z13 	 = dbConn.gettext( query + 20 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 20 + " group by s.guv" ) ) : 0;
			Z13davon = dbConn.gettext( query + 21 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 21 + " group by s.guv" ) ) : 0;
			Z13		+= Z13davon;
			// Codes 1 through 21 each enter exactly once, because each davon value is already
			// inside its parent field. Code 22 is not queried; Z14 is computed instead.
			Z14 	 = Z1 + Z2 + Z3 + Z4 + Z5 + Z6 + Z7 + Z8 + Z9 + Z10 + Z11 + Z12 + Z13;
			Z15 	 = dbConn.gettext( query + 23 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 23 + " group by s.guv" ) ) : 0;
			Z16 	 = dbConn.gettext( query + 24 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 24 + " group by s.guv" ) ) : 0;
			// Code 25 is not queried; Z17 is the sum of codes 23 and 24.
			Z17 	 = Z15 + Z16;
			Z18 	 = dbConn.gettext( query + 26 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 26 + " group by s.guv" ) ) : 0;
			Z19 	 = dbConn.gettext( query + 27 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 27 + " group by s.guv" ) ) : 0;
			// Adds Z14, Z17 and the code 26 and 27 sums. Z14 already contains codes 1 to 21, so
			// those are not added again here.
			Z20 	 = Z14 + Z17 + Z18 + Z19;
			// This temporarily replaces the period query built in the constructor; it is restored
			// at the end, so calling GuVVariablenZuweisen again reads the chosen period.
			// The J fields ignore the selected period and year and use the account's own Vortrag
			// and yearly turnover.
			string periodQuery = query;
			// No eHerkunft filter and no period join here; each account's stored Vortrag and
			// yearly Haben/Soll turnover are summed per guv code.
			query =  "select sum(s.fpVortrag + s.fpUmsatzHabenJahr - s.fpUmsatzSollJahr) from Sachkonto s" + // Gesamtsaldo im Vorjahr
					" where s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID + " and s.guv = ";
			// The J fields follow exactly the code numbers and derivations used for the Z fields
			// above, so both columns line up position by position.
			J1 	 = dbConn.gettext( query + 1 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 1 + " group by s.guv" ) ) : 0;
			J2   = dbConn.gettext( query + 2 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 2 + " group by s.guv" ) ) : 0;
			J3 	 = dbConn.gettext( query + 3 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 3 + " group by s.guv" ) ) : 0;
			J4 	 = dbConn.gettext( query + 4 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 4 + " group by s.guv" ) ) : 0;
			J5a  = dbConn.gettext( query + 5 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 5 + " group by s.guv" ) ) : 0;
			J5b  = dbConn.gettext( query + 6 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 6 + " group by s.guv" ) ) : 0;
			J5 	 = J5a + J5b;
			J6a  = dbConn.gettext( query + 7 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 7 + " group by s.guv" ) ) : 0;
			J6b  = dbConn.gettext( query + 8 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 8 + " group by s.guv" ) ) : 0;
			J6davon = dbConn.gettext( query + 9 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 9 + " group by s.guv" ) ) : 0;
			J6b += J6davon;
			J6 	= J6a + J6b;
			J7a  = dbConn.gettext( query + 10 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 10 + " group by s.guv" ) ) : 0;
			J7b  = dbConn.gettext( query + 11 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 11 + " group by s.guv" ) ) : 0;
			J7 	 = J7a + J7b;
			J8 	 = dbConn.gettext( query + 12 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 12 + " group by s.guv" ) ) : 0;
			J9 	 = dbConn.gettext( query + 13 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 13 + " group by s.guv" ) ) : 0;
			J9davon = dbConn.gettext( query + 14 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 14 + " group by s.guv" ) ) : 0;
			J9 += J9davon;
			J10  = dbConn.gettext( query + 15 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 15 + " group by s.guv" ) ) : 0;
			J10davon = dbConn.gettext( query + 16 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 16 + " group by s.guv" ) ) : 0;
			J10 += J10davon;
			J11  = dbConn.gettext( query + 17 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 17 + " group by s.guv" ) ) : 0;
			J11davon = dbConn.gettext( query + 18 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 18 + " group by s.guv" ) ) : 0;
			J11 += J11davon;
			J12  = dbConn.gettext( query + 19 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 19 + " group by s.guv" ) ) : 0;
			J13  = dbConn.gettext( query + 20 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 20 + " group by s.guv" ) ) : 0;
			J13davon = dbConn.gettext( query + 21 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 21 + " group by s.guv" ) ) : 0;
			J13 += J13davon;
			J14  = J1 + J2 + J3 + J4 + J5 + J6 + J7 + J8 + J9 + J10 + J11 + J12 + J13;
			J15  = dbConn.gettext( query + 23 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 23 + " group by s.guv" ) ) : 0;
			J16  = dbConn.gettext( query + 24 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 24 + " group by s.guv" ) ) : 0;
			J17  = J15 + J16;
			J18  = dbConn.gettext( query + 26 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 26 + " group by s.guv" ) ) : 0;
			J19  = dbConn.gettext( query + 27 + " group by s.guv" ) != null ? Decimal.Parse( dbConn.gettext ( query + 27 + " group by s.guv" ) ) : 0;
			J20  = J14 + J17 + J18 + J19;
			query = periodQuery;
		}
		
		/// <summary>
		/// Two-range variant. It refills kontenauswertung with one row per account that has
		/// postings in either range, then stores the first range's sum in fpwert1 and the second
		/// range's sum in fpwert2. Unlike the constructor's queries, no eHerkunft filter is
		/// applied.
		/// </summary>
		public static void GuV_Rechnung( int vonID, int bisID, int vvonID, int vbisID, AuswertungsBereich bereich )
		{
			try
			{
				// All statements up to Commit share one transaction, so the DELETE and the refill
				// become visible together or, after a failure, not at all.
				User.Current.Datenbankverbindung.BeginTransaction();
				// Every existing row is removed, so the table holds only the result of the latest
				// call.
				User.Current.Datenbankverbindung.nonquery( "DELETE from kontenauswertung" );
				string queryStr;
				// Rows are inserted without amounts so that an account with postings in only one
				// range still gets a row; the UPDATEs below then fill each column.
				string qrystr = "INSERT INTO kontenauswertung (PositionID, Nummer ,aBezeichnung) " + // ohne Wert, der kommt später
								"\r\n\t\t\t\tselect s.GuV, s.Nummer, s.aBezeichnung" +
								"\r\n\t\t\t\tfrom Buchungsvorgang bv " +
								"\r\n\t\t\t\tleft join buchung b on b.buchungID = bv.buchungID" +
								"\r\n\t\t\t\tleft join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " +
								"\r\n\t\t\t\tleft join Sachkonto s on bv.Konto= s.Nummer " +
								"\r\n\t\t\t\twhere s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID +
								" and (bp.PeriodeID>=" + vonID + " and bp.PeriodeID<=" + bisID +
								" or bp.PeriodeID>=" + vvonID + " and bp.PeriodeID<=" + vbisID + ")";
				// Journal keeps bookings with eStapelKennzeichen 1, and Stapel (next line) keeps
				// those with 0. Any other area adds no condition, so both kinds are counted.
				qrystr += !bereich.Equals( AuswertungsBereich.Journal ) ? "" : " and b.eStapelKennzeichen = 1";
				qrystr += !bereich.Equals( AuswertungsBereich.Stapel ) ? "" : " and b.eStapelKennzeichen = 0";
				// Grouping by account number yields one row per account; accounts with GuV 0 or
				// less are left out.
				qrystr += " and s.GuV >0 group by s.Nummer";
				User.Current.Datenbankverbindung.nonquery( qrystr );

				// Correlated subquery matched to each row by guv code and account number. If an
				// account has no postings in the first range, the subquery returns no row and
				// fpwert1 becomes NULL.
				queryStr = "UPDATE kontenauswertung k" +
							"\r\n\t\t\t\tset fpwert1=" +
							"\r\n\t\t\t\t(select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)" +
							"\r\n\t\t\t\tfrom Buchungsvorgang bv " +
							"\r\n\t\t\t\tleft join buchung b on b.buchungID = bv.buchungID" +
							"\r\n\t\t\t\tleft join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " +
							"\r\n\t\t\t\tleft join Sachkonto s on bv.Konto= s.Nummer " +
							"\r\n\t\t\t\twhere s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID +
							" and bp.PeriodeID>=" + vonID + " and bp.PeriodeID<=" + bisID;
				queryStr += !bereich.Equals( AuswertungsBereich.Journal ) ? "" : " and b.eStapelKennzeichen = 1";
				queryStr += !bereich.Equals( AuswertungsBereich.Stapel ) ? "" : " and b.eStapelKennzeichen = 0";
				queryStr += " and s.GuV = k.positionid and s.Nummer = k.nummer and s.GuV >0 group by s.Nummer)";

				// Same subquery as for fpwert1 but over vvonID to vbisID; an account with no
				// postings there gets a NULL fpwert2.
				string queryStr2 = "UPDATE kontenauswertung k" +
				"\r\n\t\t\t\tset fpwert2 = " +
				"\r\n\t\t\t\t(select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)" +
				"\r\n\t\t\t\tfrom Buchungsvorgang bv " +
				"\r\n\t\t\t\tleft join buchung b on b.buchungID = bv.buchungID" +
				"\r\n\t\t\t\tleft join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " +
				"\r\n\t\t\t\tleft join Sachkonto s on bv.Konto= s.Nummer " +
				"\r\n\t\t\t\twhere s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID +
				" and bp.PeriodeID>=" + vvonID + " and bp.PeriodeID<=" + vbisID;
				queryStr2 += !bereich.Equals( AuswertungsBereich.Journal ) ? "" : " and b.eStapelKennzeichen = 1";
				queryStr2 += !bereich.Equals( AuswertungsBereich.Stapel ) ? "" : " and b.eStapelKennzeichen = 0";
				queryStr2 += " and s.GuV = k.positionid and s.Nummer = k.nummer and s.GuV >0 group by s.Nummer)";

				// Both UPDATEs run after the INSERT because they only change rows that already
				// exist.
				User.Current.Datenbankverbindung.nonquery( queryStr );
				User.Current.Datenbankverbindung.nonquery( queryStr2 );

				User.Current.Datenbankverbindung.Commit();
			}
			catch( Exception e )
			{
				// The rollback also undoes the DELETE, so a failure leaves the table as it was
				// before the call.
				User.Current.Datenbankverbindung.Rollback(); throw e;
			}
		}
		/// <summary>
		/// Single-range variant: the sums go straight into fpwert1 in the INSERT, with the same
		/// area and GuV&gt;0 filters. fpwert2 is not set.
		/// </summary>
		public static void GuV_Rechnung( int vonID, int bisID, AuswertungsBereich bereich )
		{
			try
			{
				User.Current.Datenbankverbindung.BeginTransaction();
				User.Current.Datenbankverbindung.nonquery( "DELETE from kontenauswertung" );
				string qrystr = "INSERT INTO kontenauswertung (PositionID, Nummer ,aBezeichnung, fpwert1) " +
				"\r\n\t\t\t\tselect s.GuV, s.Nummer, s.aBezeichnung,  sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)" +
				"\r\n\t\t\t\tfrom Buchungsvorgang bv " +
				"\r\n\t\t\t\tleft join buchung b on b.buchungID = bv.buchungID" +
				"\r\n\t\t\t\tleft join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " +
				"\r\n\t\t\t\tleft join Sachkonto s on bv.Konto= s.Nummer " +
				"\r\n\t\t\t\twhere s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID +
				" and bp.PeriodeID>=" + vonID + " and bp.PeriodeID<=" + bisID;
				qrystr += !bereich.Equals( AuswertungsBereich.Journal ) ? "" : " and b.eStapelKennzeichen = 1";
				qrystr += !bereich.Equals( AuswertungsBereich.Stapel ) ? "" : " and b.eStapelKennzeichen = 0";
				qrystr += " and s.GuV >0 group by s.Nummer";
				User.Current.Datenbankverbindung.nonquery( qrystr );
				// Committing here makes the emptied and refilled table visible in one step.
				User.Current.Datenbankverbindung.Commit();
			}
			catch( Exception e )
			{
				User.Current.Datenbankverbindung.Rollback(); throw e;
			}
		}
	}
}
