/*
 * Static helpers for a vehicle logbook that read and change trips, vehicle mileage, the order of
 * trips in a journey and vehicle reminders. They work by building SQL text from the shared table
 * schema descriptors and sending it over the current user's database connection. Mileage starts at
 * the vehicle's starting km and runs through the trips in arrival order. UpdateAllEntries rebuilds
 * each trip's start and end km, GetAktuellenKmStand reads the latest end km, and CheckErinnerung
 * compares that value with km reminders. Buchen recalculates mileage before it marks a month's
 * open trips as booked.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Fenvito.Dal.Schema;
using Fenvito.Globalization;

using Benutzerverwaltung;

using FormularModul;
using Logistik.Fahrtenbücher;
using Logistik.Reisen;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace Logistik.Tools
{
	/// <summary>
	/// Holds only static members, so callers use it as a helper class and never create an instance.
	/// </summary>
	public abstract class FBToolkit
	{
		/// <summary>
		/// Captured once, when the type is first used, from the user who is logged in at that
		/// moment. All later calls reuse this connection, except CheckFahrtzeit and
		/// UpdateAllEntries, which read User.Current again.
		/// </summary>
		private static DB_Connection dbConn = User.Current.Datenbankverbindung;

		/// <summary>
		/// Schema descriptors that supply the table and column names for every SQL string built
		/// below.
		/// </summary>
		private static FahrtenbuchTable ftab = Tables.Fahrtenbuch;
		private static FahrzeugTable fztab = Tables.Fahrzeug;
		private static FahrzeugrouteTable rtab = Tables.Fahrzeugroute;
		private static FahrzeugerinnerungTable eritab = Tables.Fahrzeugerinnerung;
		private static FahrzeugereignisseTable ergtab = Tables.Fahrzeugereignisse;
		private static FahrtenbuchreiseTable reitab = Tables.Fahrtenbuchreise;
		private static FahrtenbuchreisezuordnungTable reizutab = Tables.Fahrtenbuchreisezuordnung;
		private static AnschriftTable atab = Tables.Anschrift;
		private static PersonalTable perstab = Tables.Personal;
		private static LeiharbeiterTable leihtab = Tables.Leiharbeiter;

		public static readonly decimal StdUST = 16.0M;

		public static string GetWährung()
		{
			return User.Current.Mandant.Währung.WKZ;
		}

		/// <summary>
		/// Joins the date and time parts with hyphens and no zero padding, so a month of 3 is
		/// written as "3", not "03". The result is used as a quoted literal in comparisons against
		/// date columns.
		/// </summary>
		public static string MakeDBDateString(DateTime zeit)
		{
			return zeit.Year + "-" + zeit.Month + "-" + zeit.Day + "-" + zeit.Hour + "-" + zeit.Minute + "-" + zeit.Second;
		}

		/// <summary>
		/// Only non-cancelled trips count. If the vehicle has any, the highest end km among them is
		/// returned. Otherwise the vehicle's own starting km is returned, so a vehicle with no
		/// trips still has a mileage.
		/// </summary>
		public static decimal GetAktuellenKmStand(int FahrzeugID)
		{
			if (dbConn.gettext("select count(*) from " + ftab.TableName + " where " + ftab.FahrzeugID.ColumnName + " = " + FahrzeugID + " and " + ftab.bStorniert.ColumnName + " = 0") != "0")
				return Convert.ToDecimal(dbConn.gettext("select max(" + ftab.fpKmStandEnde + ") from " + ftab.TableName + " where " + ftab.FahrzeugID.ColumnName + " = " + FahrzeugID + " and " + ftab.bStorniert.ColumnName + " = 0"));
			else
				return Convert.ToDecimal(dbConn.gettext("select " + fztab.fpAnfangsKm.ColumnName + " from " + fztab.TableName + " where " + fztab.FahrzeugID.ColumnName + " = " + FahrzeugID));
		}

		/// <summary>
		/// Counts every trip of the vehicle, cancelled ones included, because the query has no
		/// cancellation filter.
		/// </summary>
		public static int AnzahlDerFahrten(int FahrzeugID)
		{
			return Convert.ToInt32(dbConn.gettext("select count(*) from " + ftab.TableName + " where " + ftab.FahrzeugID + " = " + FahrzeugID.ToString()));
		}

		/// <summary>
		/// Returns true when the period from anfang to ende collides with another open trip of the
		/// vehicle. Pass the trip's own FahrtenbuchID when re-saving it, so the trip is not
		/// compared with itself.
		/// </summary>
		public static bool CheckFahrtzeit(int FahrzeugID, DateTime anfang, DateTime ende, int FahrtenbuchID = 0)
		{
			// A vehicle ID of zero is rejected here, before any query runs.
			if (FahrzeugID == 0) throw new ArgumentException(Sprachtools.Translate("FahrzeugID nicht gesetzt."));

			DateTime Abfahrt = new DateTime();
			DateTime Ankunft = new DateTime();

			// Columns 0, 1 and 2 of this result are departure, arrival and trip ID, which the loop
			// reads by index.
			FenvitoDataTable Buchungen = new FenvitoDataTable(User.Current.Datenbankverbindung, "select " + ftab.DatetimeAbfahrt.ColumnName + ", " + ftab.DatetimeAnkunft.ColumnName + ", " + ftab.FahrtenbuchID.ColumnName + " from " + ftab.TableName + " where " + ftab.bStorniert.ColumnName + " = 0 and " + ftab.bVerbucht.ColumnName + " = 0 and " + ftab.FahrzeugID.ColumnName + " = " + FahrzeugID);
			for (int i = 0; i < Buchungen.RowCount; i++)
			{
				Abfahrt = Convert.ToDateTime(Buchungen[i, 0]);
				Ankunft = Convert.ToDateTime(Buchungen[i, 1]);
				// A booking counts as overlapping when it shares any time with an existing
				// unbooked, non-cancelled trip other than itself (FahrtenbuchID, when a saved trip
				// is saved again); trips that only touch (one ends when the other starts) do not,
				// and booked trips are not checked.
				if (anfang < Ankunft && ende > Abfahrt && Convert.ToInt32(Buchungen[i, 2]) != FahrtenbuchID)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Recomputes the mileage chain of all non-cancelled trips, booked ones included, and saves
		/// the changes. Example: starting km 10000 with trips of 120 and 80 km gives 10000 to
		/// 10120, then 10120 to 10200.
		/// </summary>
		public static void UpdateAllEntries(int FahrzeugID)
		{
			if (FahrzeugID == 0) throw new ArgumentException(Sprachtools.Translate("FahrzeugID nicht gesetzt."));

			// Rows are ordered by arrival time, which defines the chain. The trip ID column is
			// passed as the key that tb.Update uses to write the rows back.
			FenvitoDataTable tb = new FenvitoDataTable(User.Current.Datenbankverbindung, ftab.TableName,
				"select " + ftab.fpKmStandAnfang.ColumnName + ", " + ftab.fpEntfernung.ColumnName + ", " + ftab.fpKmStandEnde.ColumnName + ", " + ftab.FahrtenbuchID.ColumnName + " from " + ftab.TableName + " where " + ftab.FahrzeugID.ColumnName + " = " + FahrzeugID + " and " + ftab.bStorniert.ColumnName + " = 0 order by " + ftab.DatetimeAnkunft.ColumnName + " asc", null, false, ftab.FahrtenbuchID.ColumnName);
			for (int i = 0; i < tb.RowCount; i++)
			{
				if (i == 0)
				{
					// The first trip always starts at the vehicle's starting km, even if its
					// stored start differs.
					if (Convert.ToDecimal(dbConn.gettext("select " + fztab.fpAnfangsKm.ColumnName + " from " + fztab.TableName + " where " + fztab.FahrzeugID.ColumnName + " = " + FahrzeugID)) != (decimal)tb[0, 0])
						tb[0, 0] = Convert.ToDecimal(dbConn.gettext("select " + fztab.fpAnfangsKm.ColumnName + " from " + fztab.TableName + " where " + fztab.FahrzeugID.ColumnName + " = " + FahrzeugID));
				}
				else
				{
					// Each later trip starts where the previous trip in arrival order ended.
					if (tb[i, 0] != tb[i - 1, 2])
						tb[i, 0] = tb[i - 1, 2];
				}
				// The end km is always start km plus distance, so distances stay authoritative and
				// the stored end values follow from them.
				if ((decimal)tb[i, 0] + (decimal)tb[i, 1] != (decimal)tb[i, 2])
					tb[i, 2] = (decimal)tb[i, 0] + (decimal)tb[i, 1];
			}
			tb.Update();
		}

		/// <summary>
		/// Copies the trip data from quelle onto ziel. The two addresses are passed through
		/// Übernehmen on ziel's existing address objects, so ziel keeps its own instances instead
		/// of sharing quelle's.
		/// </summary>
		public static void CopyFields(Fahrtenbuch quelle, Fahrtenbuch ziel)
		{
			ziel.Abfahrt = quelle.Abfahrt;
			ziel.Ankunft = quelle.Ankunft;
			ziel.Bemerkungen = quelle.Bemerkungen;
			ziel.Entfernung = quelle.Entfernung;
			ziel.Fahrername = quelle.Fahrername;
			ziel.Fahrervorname = quelle.Fahrervorname;
			ziel.Fahrzeugid = quelle.Fahrzeugid;
			ziel.Fremdid = quelle.Fremdid;
			ziel.KmStandAnfang = quelle.KmStandAnfang;
			ziel.KmStandEnde = quelle.KmStandEnde;
			ziel.NachOrt = quelle.NachOrt;
			ziel.AnschriftVon.Übernehmen(quelle.AnschriftVon);
			ziel.AnschriftNach.Übernehmen(quelle.AnschriftNach);
			ziel.Nutzung = quelle.Nutzung;
			ziel.Nutzungsid = quelle.Nutzungsid;
			ziel.Personalid = quelle.Personalid;
			ziel.Route = quelle.Route;
			ziel.Storniert = quelle.Storniert;
			ziel.VonOrt = quelle.VonOrt;
			ziel.Verbucht = quelle.Verbucht;
		}

		/// <summary>
		/// Clears the cancelled flag of one trip inside a transaction, which makes it count again
		/// in mileage and overlap checks.
		/// </summary>
		public static void StornoRückgängig(int id)
		{
			dbConn.BeginTransaction();
			dbConn.nonquery("update " + ftab.TableName + " set " + ftab.bStorniert.ColumnName + " = 0 where " + ftab.FahrtenbuchID.ColumnName + " = " + id);
			dbConn.Commit();
		}

		public static ArrayList GetFahrernamen()
		{
			return GetFahrernamen(0);
		}

		/// <summary>
		/// A FahrzeugID of 0 lists the drivers of all trips. Staff and temporary workers are
		/// collected separately, and IsPersonal tells them apart in the mixed result.
		/// </summary>
		public static ArrayList GetFahrernamen(int FahrzeugID)
		{
			ArrayList ret = new ArrayList();

            IList ids, leihidss;
			if (FahrzeugID != 0)
			{
                ids = dbConn.getSingleColumn("SELECT distinct " + ftab.PersID.ColumnName + " FROM " + ftab.TableName + " WHERE " + ftab.FahrzeugID.ColumnName + " = " + FahrzeugID.ToString());
                leihidss = dbConn.getSingleColumn("SELECT distinct " + ftab.LeihArbID.ColumnName + " FROM " + ftab.TableName + " WHERE " + ftab.FahrzeugID.ColumnName + " = " + FahrzeugID.ToString());
			}
			else
			{
                ids = dbConn.getSingleColumn("SELECT distinct " + ftab.PersID.ColumnName + " FROM " + ftab.TableName);
                leihidss = dbConn.getSingleColumn("SELECT distinct " + ftab.LeihArbID.ColumnName + " FROM " + ftab.TableName);
			}

            for (int i = 0; i < ids.Count; i++)
			{
                // The distinct query yields a null entry when some trips have no staff driver, and
                // such entries are skipped.
                if (ids[i] != null)
                {
                    Fahrerdaten fd = new Fahrerdaten();
                    // The name is built as first name, a space, then last name.
                    fd.Name = dbConn.gettext("select concat(" + perstab.aVName.ColumnName + ",' ', " + perstab.aName.ColumnName + ") from " + perstab.TableName + " where " + perstab.PersID.ColumnName + " = " + ids[i].ToString());
                    fd.IsPersonal = true;
                    fd.ID = Convert.ToInt32(ids[i]);
                    ret.Add(fd);
                }
			}
            for (int i = 0; i < leihidss.Count; i++)
			{
                if (leihidss[i] != null)
                {
                    Fahrerdaten fdl = new Fahrerdaten();
                    fdl.Name = dbConn.gettext("select concat(" + leihtab.aVName.ColumnName + ",' ', " + leihtab.aName.ColumnName + ") from " + leihtab.TableName + " where " + leihtab.LeihArbID.ColumnName + " = " + leihidss[i].ToString());
                    fdl.IsPersonal = false;
                    fdl.ID = Convert.ToInt32(leihidss[i]);
                    ret.Add(fdl);
                }
            }

			return ret;
		}

		/// <summary>
		/// Reverses a route that uses the hyphen as separator.
		/// </summary>
		public static string RouteUmdrehen(string route)
		{
			return RouteUmdrehen(route, '-');
		}

		/// <summary>
		/// Splits the route, trims each stop and rejoins the stops in reverse order with the
		/// separator surrounded by spaces. Example: "Köln-Bonn" becomes "Bonn - Köln - ", and
		/// dropping the last three characters leaves "Bonn - Köln".
		/// </summary>
		public static string RouteUmdrehen(string route, char Seperator)
		{
			string[] alt;
			string neu = "";

			alt = route.Split(Seperator);

			for (int i = alt.Length - 1; i >= 0; i--)
				neu += alt[i].Trim() + " " + Seperator + " ";

			// Removes the trailing space, separator and space that the loop appended after the
			// last stop.
			neu = neu.Remove(neu.Length - 3, 3);

			return neu;
		}

		/// <summary>
		/// Finds stored routes whose start and destination contain the given place names as
		/// substrings. The results are sorted from shortest to longest distance, and repeated
		/// identical rows collapse through distinct.
		/// </summary>
		public static Route[] GetRouten(string VonOrt, string NachOrt)
		{
			FenvitoDataTable tb = new FenvitoDataTable(dbConn, "select distinct " + rtab.aRoute.ColumnName + ", " + rtab.fpEntfernung.ColumnName + ", " + rtab.aNachPLZ.ColumnName + ", " + rtab.aNachOrt.ColumnName + " from " + rtab.TableName + " where " + rtab.aVonOrt.ColumnName + " like '%" + EscapeSqlString(VonOrt) + "%' and " + rtab.aNachOrt.ColumnName + " like '%" + EscapeSqlString(NachOrt) + "%' order by " + rtab.fpEntfernung.ColumnName + " asc");
			Route[] r = new Route[tb.RowCount];
			for (int i = 0; i < tb.RowCount; i++)
			{
				r[i] = new Route(User.Current);
				r[i].Entfernung = (decimal)tb[i, 1];
				r[i].aRoute = tb[i, 0].ToString();
				r[i].NachPLZ = tb[i, 2].ToString();
				r[i].NachOrt = tb[i, 3].ToString();
			}
			return r;
		}

		/// <summary>
		/// The next position in a journey is one above the highest Sequence already assigned to it.
		/// </summary>
		public static int GetNextSequence(int ReiseID)
		{
			return Convert.ToInt32(dbConn.gettext("select max(" + reizutab.Sequence.ColumnName + ") from " + reizutab.TableName + " where " + reizutab.ReiseID.ColumnName + " = " + ReiseID.ToString())) + 1;
		}

		/// <summary>
		/// Moves a trip one place earlier in a journey by swapping its Sequence with that of the
		/// nearest assignment with a lower Sequence. If the trip is already first, a message box is
		/// shown instead.
		/// </summary>
		public static void MoveSequenceUp(Reise rei, int ReiseFahrtID)
		{
			ReiseFahrt rf = new ReiseFahrt(rei, ReiseFahrtID);

			int lowest = Convert.ToInt32(dbConn.gettext("select min(" + reizutab.Sequence.ColumnName + ") from " + reizutab.TableName + " where " + reizutab.ReiseID.ColumnName + " = " + rei.ID.ToString()));

			if (rf.Sequence > lowest)
			{
				// This query picks the assignment whose Sequence lies directly below the current
				// one, so gaps in the numbering are skipped.
				int nextID = Convert.ToInt32(dbConn.gettext("select " + reizutab.FahrtenbuchReiseZuordnungID.ColumnName + " from " + reizutab.TableName + " where " + reizutab.ReiseID.ColumnName + " = " + rei.ID.ToString() + " and " + reizutab.Sequence.ColumnName + " < " + rf.Sequence.ToString() + " group by " + reizutab.Sequence.ColumnName + " desc limit 1"));
				ReiseFahrt tauschFahrt = new ReiseFahrt(rei, nextID);
				int temp = rf.Sequence;
				rf.Sequence = tauschFahrt.Sequence;
				tauschFahrt.Sequence = temp;
				// Both rows are saved separately, so the swap only takes effect once both saves
				// have run.
				rf.Save();
				tauschFahrt.Save();
			}
			else
				MessageBox.Show("Diese Fahrt ist bereits die erste der Reise.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Mirror of MoveSequenceUp: the trip swaps its Sequence with the nearest higher one and
		/// moves one place later, unless it is already last.
		/// </summary>
		public static void MoveSequenceDown(Reise rei, int ReiseFahrtID)
		{
			ReiseFahrt rf = new ReiseFahrt(rei, ReiseFahrtID);

			int highest = Convert.ToInt32(dbConn.gettext("select max(" + reizutab.Sequence.ColumnName + ") from " + reizutab.TableName + " where " + reizutab.ReiseID.ColumnName + " = " + rei.ID.ToString()));

			if (rf.Sequence < highest)
			{
				int nextID = Convert.ToInt32(dbConn.gettext("select " + reizutab.FahrtenbuchReiseZuordnungID.ColumnName + " from " + reizutab.TableName + " where " + reizutab.ReiseID.ColumnName + " = " + rei.ID.ToString() + " and " + reizutab.Sequence.ColumnName + " > " + rf.Sequence.ToString() + " group by " + reizutab.Sequence.ColumnName + " asc limit 1"));
				ReiseFahrt tauschFahrt = new ReiseFahrt(rei, nextID);
				int temp = rf.Sequence;
				rf.Sequence = tauschFahrt.Sequence;
				tauschFahrt.Sequence = temp;
				rf.Save();
				tauschFahrt.Save();
			}
			else
				MessageBox.Show("Diese Fahrt ist bereits die letzte der Reise.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Adds up the time-of-day part of each assignment's driving time in the journey. Example:
		/// 01:30 plus 02:45 gives 04:15. Because the totals are kept as a TimeSpan, sums of 24
		/// hours or more are still possible.
		/// </summary>
		public static TimeSpan GetFahrtzeit(int ReiseID)
		{
			TimeSpan ret = new TimeSpan(0);
			using (IDataReaderEx dr = dbConn.getResultReaderEx("select time(" + reizutab.DatetimeFahrtzeit.ColumnName + ") as zeit from " + reizutab.TableName + " where " + reizutab.ReiseID.ColumnName + " = " + ReiseID.ToString()))
			{
				while (dr.Read())
					ret = ret.Add(new TimeSpan(dr.GetFenvitoDate("zeit").Date.Hour, dr.GetFenvitoDate("zeit").Date.Minute, dr.GetFenvitoDate("zeit").Date.Second));
			}
			return ret;
		}

		/// <summary>
		/// Returns the open trip (not booked, not cancelled) with the earliest arrival for the
		/// vehicle.
		/// </summary>
		public static Int32 GetNextBuchungsID(int FahrzeugID)
		{
			return Convert.ToInt32(dbConn.gettext("select " + ftab.FahrtenbuchID.ColumnName + " from " + ftab.TableName + " where " + ftab.FahrzeugID.ColumnName + " = " + FahrzeugID.ToString() + " and " + ftab.bVerbucht.ColumnName + " = 0 and " + ftab.bStorniert.ColumnName + " = 0 order by " + ftab.DatetimeAnkunft.ColumnName + " asc limit 1"));
		}

		public static DateTime GetAnkunftszeit(int FahrtenbuchID)
		{
			DateTime ret = new DateTime();
			ret = Convert.ToDateTime(dbConn.gettext("select " + ftab.DatetimeAnkunft.ColumnName + " from " + ftab.TableName + " where " + ftab.FahrtenbuchID.ColumnName + " = " + FahrtenbuchID.ToString()));
			return ret;
		}

		/// <summary>
		/// Books every open trip of the vehicle that arrives before the first day of the month
		/// after zeit. For December, the limit rolls over to January of the next year.
		/// </summary>
		public static void Buchen(int FahrzeugID, DateTime zeit)
		{
			string from = "";
			string to = "";

			from = MakeDBDateString(new DateTime(zeit.Year, zeit.Month, 1));
			if (zeit.Month == 12)
				to = MakeDBDateString(new DateTime(zeit.Year + 1, 1, 1));
			else
				to = MakeDBDateString(new DateTime(zeit.Year, zeit.Month + 1, 1));

			// Trip IDs are collected before the mileage is recalculated, and the recalculation
			// does not change which trips match.
			IList ids = dbConn.getSingleColumn("select " + ftab.FahrtenbuchID.ColumnName + " from " + ftab.TableName + " where " + ftab.bVerbucht.ColumnName + " = 0 and " + ftab.bStorniert.ColumnName + " = 0 and " + ftab.FahrzeugID.ColumnName + " = " + FahrzeugID.ToString() + " and " + ftab.DatetimeAnkunft.ColumnName + " < '" + to + "'");

			// Mileage is recalculated so that the booked trips carry a consistent km chain.
			UpdateAllEntries(FahrzeugID);

			// All booking updates run in a single transaction.
			dbConn.BeginTransaction();
			for (int i = 0; i < ids.Count; i++)
				dbConn.nonquery("update " + ftab.TableName + " set " + ftab.bVerbucht.ColumnName + " = 1 where " + ftab.FahrtenbuchID.ColumnName + " = " + ids[i].ToString());
			dbConn.Commit();
		}

		/// <summary>
		/// Returns the IDs of due, visible reminders in four groups. Kind 0 is due by date only,
		/// kind 1 by km only, kind 2 needs both the date and the km reached, and kind 3 needs
		/// either one.
		/// </summary>
		public static ArrayList CheckErinnerung(int FahrzeugID)
		{
			decimal aktkm = GetAktuellenKmStand(FahrzeugID);

			// The date comparison uses the database's current time from GetDateTime, not the local
			// clock.
			IList Zeit = dbConn.getSingleColumn("select " + eritab.FahrzeugErinnerungID.ColumnName + " from " + eritab.TableName + " where " + eritab.eAnzeigen.ColumnName + " = 1 and " + eritab.eArt.ColumnName + " = 0 and " + eritab.FahrzeugID.ColumnName + " = " + FahrzeugID + " and " + eritab.dateErinnerungsdatum.ColumnName + " <= '" + MakeDBDateString(dbConn.GetDateTime()) + "'");
			// A km reminder is due once its stored km is at or below the vehicle's current
			// mileage.
			IList KmStand = dbConn.getSingleColumn("select " + eritab.FahrzeugErinnerungID.ColumnName + " from " + eritab.TableName + " where " + eritab.eAnzeigen.ColumnName + " = 1 and " + eritab.eArt.ColumnName + " = 1 and " + eritab.FahrzeugID.ColumnName + " = " + FahrzeugID + " and " + eritab.fpKmStand.ColumnName + " <= '" + aktkm.ToString() + "'");
			IList Beides = dbConn.getSingleColumn("select " + eritab.FahrzeugErinnerungID.ColumnName + " from " + eritab.TableName + " where " + eritab.eAnzeigen.ColumnName + " = 1 and " + eritab.eArt.ColumnName + " = 2 and " + eritab.FahrzeugID.ColumnName + " = " + FahrzeugID + " and (" + eritab.dateErinnerungsdatum.ColumnName + " <= '" + MakeDBDateString(dbConn.GetDateTime()) + "' and " + eritab.fpKmStand.ColumnName + " <= '" + aktkm.ToString() + "')");
			IList Eins = dbConn.getSingleColumn("select " + eritab.FahrzeugErinnerungID.ColumnName + " from " + eritab.TableName + " where " + eritab.eAnzeigen.ColumnName + " = 1 and " + eritab.eArt.ColumnName + " = 3 and " + eritab.FahrzeugID.ColumnName + " = " + FahrzeugID + " and (" + eritab.dateErinnerungsdatum.ColumnName + " <= '" + MakeDBDateString(dbConn.GetDateTime()) + "' or " + eritab.fpKmStand.ColumnName + " <= '" + aktkm.ToString() + "')");

			ArrayList ret = new ArrayList();
			foreach (string s in Zeit)
				ret.Add(Convert.ToInt32(s));
			foreach (string s in KmStand)
				ret.Add(Convert.ToInt32(s));
			foreach (string s in Beides)
				ret.Add(Convert.ToInt32(s));
			foreach (string s in Eins)
				ret.Add(Convert.ToInt32(s));

			return ret;
		}

		/// <summary>
		/// Deletes the reminders listed in Erledigt and hides those listed in DontShow by clearing
		/// their display flag, all in one transaction.
		/// </summary>
		public static void ErinnerungenUpdaten(ArrayList Erledigt, ArrayList DontShow)
		{
			dbConn.BeginTransaction();
			if (Erledigt.Count > 0)
				foreach (int i in Erledigt)
					dbConn.nonquery("delete from " + eritab.TableName + " where " + eritab.FahrzeugErinnerungID.ColumnName + " = " + i);
			if (DontShow.Count > 0)
				foreach (int i in DontShow)
					dbConn.nonquery("update " + eritab.TableName + " set " + eritab.eAnzeigen.ColumnName + " = 0 where " + eritab.FahrzeugErinnerungID.ColumnName + " = " + i);
			dbConn.Commit();
		}

		/// <summary>
		/// Makes a value usable inside a single-quoted SQL literal. Quotes are doubled, so "a'b"
		/// becomes "a''b", and backslashes are doubled so they stay literal. A null input is
		/// returned as null.
		/// </summary>
		private static string EscapeSqlString(string wert)
		{
			if (wert == null)
				return null;
			return wert.Replace("\\", "\\\\").Replace("'", "''");
		}
	}
}
