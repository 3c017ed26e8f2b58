/*
 * Stores which error messages the user has hidden. For LEFfehlerZuWenigAK, hiding a day inserts
 * its date into the LEFfehlerZuWenigAK table and showing it deletes that date. Its two static
 * helpers read the hidden dates for a period and drop hidden days from a sorted list of days.
 * LEFfehlerArbeitsgang keeps one bit mask per FAPagID or BestellungArtikelPositionID, where each
 * set bit hides one message type. Every change of a bit is written back at once by replacing the
 * row in LEFfehler.
 */
using System;
using System.Collections.Generic;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using System.Windows.Forms;
using System.Data;
using Fenvito.Globalization;
using Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
	public class LEFfehlerZuWenigAK : LEFfehlermeldungen
	{
		private DateTime datum;
		
		public LEFfehlerZuWenigAK(DateTime datum)
		{
			this.datum = datum;
		}

		public DateTime Datum
		{
			get
			{
				return datum;
			}
		}

		public override void SetAnzeigen(bool value)
		{
			// Acts only when value differs from the current anzeigen state. The delete runs first,
			// so hiding never adds a second row for the date, and the insert follows only when
			// hiding (value false). Both steps run in one transaction that is rolled back and
			// rethrown on error.
			if (value != base.anzeigen)
			{
				User.Current.Datenbankverbindung.BeginTransaction();
				try
				{
					Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFfehlerZuWenigAK WHERE dateValue= " + DbTools.DateToDBValue(datum));
					if (!value)
					{
						Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("INSERT INTO LEFfehlerZuWenigAK VALUES("
							+ DbTools.DateToDBValue(datum) + ")");
					}
					User.Current.Datenbankverbindung.Commit();
				}
				catch
				{
					User.Current.Datenbankverbindung.Rollback();
					throw;
				}
			}
		}

		/// <summary>Fügt zu anzuzeigende Tage hinzu, bei dennen auch der AK-Fehler bestehen bleiben soll</summary>
		public static IList<DateTime> Anzuzeigen(IList<DateTime> tage, LeitstandEF leitstand)
		{
			// Walks both lists in one pass with idxBlenden only moving forward, which requires
			// tage and the hidden dates to be sorted ascending. Example: tage 1, 2, 3 with hidden
			// 2 yields 1 and 3. When either list is empty, tage itself is returned rather than a
			// new list.
			List<DateTime> result = new List<DateTime>();

			List<DateTime> auszublenden = leitstand.AuszublendendeAKfehler;
			if (auszublenden.Count == 0 || tage.Count == 0) return tage;

			int idxBlenden = 0;
			foreach (DateTime datum in tage)
			{
				for (; idxBlenden < auszublenden.Count && auszublenden[idxBlenden] < datum; idxBlenden++) ;
				if (idxBlenden == auszublenden.Count || auszublenden[idxBlenden] > datum) //eingeblendet
					result.Add(datum);
			}

			return result;
		}

		public static List<DateTime> Auszublenden(DateTime start, DateTime ende)
		{
			List<DateTime> result = new List<DateTime>();
			// Widens the range by one day on each side and orders by date, giving the ascending
			// order that Anzuzeigen's walk requires of its hidden list.
			string sql = "SELECT DISTINCT * FROM LEFfehlerZuWenigAK WHERE "
				+ "dateValue >= " + DbTools.DateToDBValue(start.AddDays(-1)) + " AND dateValue <= " + DbTools.DateToDBValue(ende.AddDays(1))
				+ " ORDER BY dateValue";
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (reader.Read())
				{
					result.Add(reader.GetDateTime("dateValue"));
				}
			}
			return result;
		}
	}

	public class LEFfehlerArbeitsgang
	{
		/// <summary>
		/// Each constant is one bit of optionen; FL_MASCHINE shares bit 1 with EL_FREMDLEISTER, so
		/// those two message types are always hidden or shown together.
		/// </summary>
		const int EL_FREMDLEISTER = 1;
		const int FL_MASCHINE = EL_FREMDLEISTER;
		const int NOCH_NICHT_BEGONNEN = 2;
		const int VERSPÄTET_BEGONNEN = 4;
		const int VERSPÄTET_NOCH_NICHT_BEENDET = 8;
		const int VERSPÄTET_BEENDET = 16;
		const int NETTOZEIT_MIT_RATE = 32;
		const int NETTOZEIT = 64;
		const int RÜSTZEIT = 128;
		const int SPEDITION = 256;
		const int REIHENFOLGE = 512;
		const int KOLLISION = 1024;
		const int SPEDITION2 = 2048;
		int agFapID, belegPosID;
		/// <summary>
		/// Set bits mean hidden, so 0 means every message is shown.
		/// </summary>
		int optionen;

		public LEFfehlerArbeitsgang(int fapID, int belegPosID, int optionen)
		{
			this.optionen = optionen;
			agFapID = fapID;
			this.belegPosID = belegPosID;
		}

		private bool Ausgeblendet(int bit)
		{
			return (optionen & bit) == bit;
		}

		/// <summary>
		/// Returns without saving when the bit already matches, so only a real change writes to the
		/// database. Example: starting from 0, hiding VERSPÄTET_BEGONNEN gives 4, hiding RÜSTZEIT
		/// then gives 132, and showing VERSPÄTET_BEGONNEN again gives 128.
		/// </summary>
		private void SetAusblenden(int bit, bool ausblenden)
		{
			if (Ausgeblendet(bit) == ausblenden) return;
			if (ausblenden) optionen |= bit;
			else optionen &= ~bit;
			Save();
		}

		/// <summary>
		/// Maps a message type to its bit; anzeigen true clears the bit, false sets it, and types
		/// without a bit are ignored.
		/// </summary>
		public void AddMeldungTyp(LEFagMeldungTyp typ, bool anzeigen)
		{
			if (typ == LEFagMeldungTyp.EL_FREMDLEISTER || typ == LEFagMeldungTyp.FL_MASCHINE)
				SetAusblenden(EL_FREMDLEISTER, !anzeigen);
			else if (typ == LEFagMeldungTyp.NOCH_NICHT_BEGONNEN)
				SetAusblenden(NOCH_NICHT_BEGONNEN, !anzeigen);
			else if (typ == LEFagMeldungTyp.VERSPÄTET_BEGONNEN)
				SetAusblenden(VERSPÄTET_BEGONNEN, !anzeigen);
			else if (typ == LEFagMeldungTyp.VERSPÄTET_NOCH_NICHT_BEENDET)
				SetAusblenden(VERSPÄTET_NOCH_NICHT_BEENDET, !anzeigen);
			else if (typ == LEFagMeldungTyp.VERSPÄTET_BEENDET)
				SetAusblenden(VERSPÄTET_BEENDET, !anzeigen);
			else if (typ == LEFagMeldungTyp.NETTOZEIT_MIT_RATE)
				SetAusblenden(NETTOZEIT_MIT_RATE, !anzeigen);
			else if (typ == LEFagMeldungTyp.NETTOZEIT)
				SetAusblenden(NETTOZEIT, !anzeigen);
			else if (typ == LEFagMeldungTyp.RÜSTZEIT)
				SetAusblenden(RÜSTZEIT, !anzeigen);
			else if (typ == LEFagMeldungTyp.SPEDITION)
				SetAusblenden(SPEDITION, !anzeigen);
			else if (typ == LEFagMeldungTyp.REIHENFOLGE)
				SetAusblenden(REIHENFOLGE, !anzeigen);
			else if (typ == LEFagMeldungTyp.KOLLISION)
				SetAusblenden(KOLLISION, !anzeigen);
			else if (typ == LEFagMeldungTyp.SPEDITION2)
				SetAusblenden(SPEDITION2, !anzeigen);
		}

		/// <summary>
		/// Types without a bit are always reported as shown.
		/// </summary>
		public bool MeldungAnzeigen(LEFagMeldungTyp typ)
		{
			if (typ == LEFagMeldungTyp.EL_FREMDLEISTER || typ == LEFagMeldungTyp.FL_MASCHINE)
				return !Ausgeblendet(EL_FREMDLEISTER);
			if (typ == LEFagMeldungTyp.NOCH_NICHT_BEGONNEN)
				return !Ausgeblendet(NOCH_NICHT_BEGONNEN);
			if (typ == LEFagMeldungTyp.VERSPÄTET_BEGONNEN)
				return !Ausgeblendet(VERSPÄTET_BEGONNEN);
			if (typ == LEFagMeldungTyp.VERSPÄTET_NOCH_NICHT_BEENDET)
				return !Ausgeblendet(VERSPÄTET_NOCH_NICHT_BEENDET);
			if (typ == LEFagMeldungTyp.VERSPÄTET_BEENDET)
				return !Ausgeblendet(VERSPÄTET_BEENDET);
			if (typ == LEFagMeldungTyp.NETTOZEIT_MIT_RATE)
				return !Ausgeblendet(NETTOZEIT_MIT_RATE);
			if (typ == LEFagMeldungTyp.NETTOZEIT)
				return !Ausgeblendet(NETTOZEIT);
			if (typ == LEFagMeldungTyp.RÜSTZEIT)
				return !Ausgeblendet(RÜSTZEIT);
			if (typ == LEFagMeldungTyp.SPEDITION)
				return !Ausgeblendet(SPEDITION);
			if (typ == LEFagMeldungTyp.REIHENFOLGE)
				return !Ausgeblendet(REIHENFOLGE);
			if (typ == LEFagMeldungTyp.KOLLISION)
				return !Ausgeblendet(KOLLISION);
			if (typ == LEFagMeldungTyp.SPEDITION2)
				return !Ausgeblendet(SPEDITION2);
			return true;
		}

		/// <summary>
		/// With both IDs 0 there is no key, so nothing is stored. Otherwise rows for each nonzero
		/// ID are deleted, and a new row is inserted only when some bit is set, so an all-shown
		/// state leaves no row; a zero ID is written as NULL.
		/// </summary>
		private void Save()
		{
			if (belegPosID == 0 && agFapID == 0) return;

			User.Current.Datenbankverbindung.BeginTransaction();
			try
			{
				if (agFapID != 0) User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFfehler WHERE FAPagID=" + agFapID);
				if (belegPosID != 0) User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFfehler WHERE BestellungArtikelPositionID=" + belegPosID);
				if (optionen != 0)
					User.Current.Datenbankverbindung.nonquery("INSERT INTO LEFfehler (FAPagID,BestellungArtikelPositionID,optionen) VALUES ("
						+ (agFapID == 0 ? "NULL" : agFapID.ToString()) + "," + (belegPosID == 0 ? "NULL" : belegPosID.ToString()) + "," + optionen + ")");
				User.Current.Datenbankverbindung.Commit();
			}
			catch
			{
				User.Current.Datenbankverbindung.Rollback();
				throw;
			}
		}
	}
}
