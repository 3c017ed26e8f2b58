/*
 * Stores links between order positions (bapid) and routing steps (techposid) in the
 * fremdleistungpreisanfrage table, and reads them back as read-only objects. Static methods add a
 * link (skipping pairs already present), delete one by id, copy all links of one step to another,
 * and query links by step id or by technology number and article. The article query can also be
 * limited by delivery date. Every query passes through the private Load, which joins each link
 * with its order position, document, business partner, purchase factor and payment terms, and
 * builds one instance per row. Load is the only code that fills the fields, all through the
 * private constructor. The results are ArrayLists sorted with the latest delivery date first.
 */
using System;
using System.Data;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using System.Collections;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// housekeeping table for fremdleistungstechpos rows
	/// </summary>
    [Serializable]
	public class FremdleistungPreisanfrage
	{
        /// <summary>
        /// Primary key of the link row (fremdleistungpreisanfrageid); the fields below have no
        /// setters and are filled only by Load.
        /// </summary>
        private int id;
		private int belegID;
		private int belegPositionID;
        private int techPositionID;
        private int artikelID;
        private string bezeichnung;
		/// <summary>
		/// Read with GetInt64, so document numbers wider than int fit here.
		/// </summary>
		private long belegNummer;
		/// <summary>
		/// Business partner of the purchase document (geschaeftspartnerid), read with the
		/// null-tolerant getter.
		/// </summary>
		private int lieferantID;
		private string lieferantBezeichnung;
		private decimal menge;
		private string einheit;
		private decimal einzelpreis;
		private decimal rabatt;
        private decimal gesamtpreis;
		private DateTime liefertermin;
        private int zahlungsbedingungenID;
        private string zahlungsbedingungen;

        public int ID
        {
            get { return id; }
        }
		public int BelegID
		{
			get{return belegID;}
		}
		public int BelegPositionID
		{
			get{return belegPositionID;}
		}
        public int TechPositionID
        {
            get { return techPositionID; }
        }
        public int ArtikelID
        {
            get { return artikelID; }
        }
        public string Bezeichnung
        {
            get { return bezeichnung; }
        }
		public long BelegNummer
		{
			get{return belegNummer;}
		}
		public int LieferantID
		{
			get{return lieferantID;}
		}
		public string LieferantBezeichnung
		{
			get{return lieferantBezeichnung;}
		}
		public decimal Menge
		{
			get{return menge;}
		}
		public string Einheit
		{
			get{return einheit;}
		}
		public decimal Einzelpreis
		{
			get{return einzelpreis;}
		}
		public decimal Rabatt
		{
			get{return rabatt;}
		}
		public decimal Gesamtpreis
		{
			get{return gesamtpreis;}
		}
		public DateTime Liefertermin
		{
			get{return liefertermin;}
		}
        public int ZahlungsbedingungenID
        {
            get { return zahlungsbedingungenID; }
        }
        public string Zahlungsbedingungen
        {
            get { return zahlungsbedingungen; }
        }

        /// <summary>
        /// Private, so instances come only from Load, never half-filled from outside.
        /// </summary>
        private FremdleistungPreisanfrage()
        {
        }

		/// <summary>
		/// Does nothing when the pair of order position and routing step is already linked. Any
		/// failure of the insert is passed on to the caller.
		/// </summary>
		public static void CreateFremdleistungPreisanfrage(int belegPositionID, int techPosID)
		{
            //Versuche: gibt es schon? 
            using (IDataReaderEx rdrExists = User.Current.Datenbankverbindung.getResultReaderEx("SELECT fremdleistungpreisanfrageid FROM fremdleistungpreisanfrage WHERE techposid = @techpos AND bapid = @bap",
                new Parameter("techpos", techPosID), new Parameter("bap", belegPositionID)))
            {
			    // The reader is disposed by the using block before the INSERT below runs, so the
			    // insert never shares the connection with an open reader.
			    if (rdrExists.Read())
			    {
				    return;
			    }
            }

			//falls nicht: gute nacht - wir haben hier keine SPs zur Verfügung...
		    User.Current.Datenbankverbindung.nonquery("INSERT INTO fremdleistungpreisanfrage (bapid, techposid) VALUES (" + belegPositionID + "," + techPosID + ")");

		}

        public static void Delete(int id)
        {
            // Removes only the link row; the order position and the routing step it pointed to
            // stay untouched.
            User.Current.Datenbankverbindung.nonquery("DELETE FROM fremdleistungpreisanfrage WHERE fremdleistungpreisanfrageid = " + id);
        }

		public static System.Collections.ArrayList GetFremdleistungPreisanfragen(int techPosID)
		{
			// A plain WHERE works here because Load places the clause after its join chain, where
			// alias f is the link table.
			return FremdleistungPreisanfrage.Load("WHERE f.techposid = " + techPosID);
		}

        /// <summary>
        /// Matches links whose step belongs to the technology with this number and whose order
        /// position is for this article.
        /// </summary>
        public static System.Collections.ArrayList GetFremdleistungPreisanfragen(string technologieNummer, int flArtikelID)
        {
            return FremdleistungPreisanfrage.Load(FremdleistungPreisanfrage.GetWhereClause(technologieNummer, flArtikelID));
        }

        /// <summary>
        /// Links the target step to every order position of the source step; pairs already present
        /// are skipped.
        /// </summary>
        public static void CopyTechposition(int techPosSource, int techPosDest)
        {
            // For example, if the source step is linked to positions 5 and 7 and the target
            // already to 7, only the pair (5, target) is inserted.
            using (IDataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT bapid FROM fremdleistungpreisanfrage WHERE techposid = " + techPosSource))
            {
                while (rdr.Read())
                {
                    CreateFremdleistungPreisanfrage(rdr.GetInt32("bapid"), techPosDest);
                }
            }
        }

        public static System.Collections.ArrayList GetFremdleistungPreisanfragen(string technologieNummer, int flArtikelID, System.DateTime lieferTerminVon, System.DateTime lieferTerminBis)
        {
            // The clause already ends in "WHERE p.artikelid = ...", so the date bounds below are
            // appended with AND.
            string whereClause = FremdleistungPreisanfrage.GetWhereClause(technologieNummer, flArtikelID);
            // Dates with a year up to 1900, such as DateTime.MinValue, mean "no bound". The lower
            // bound is cut to its date, while the upper bound is compared with its time of day
            // included.
            if (lieferTerminVon.Year > 1900)
			{
				whereClause += " AND p.datelieferfrist >= " + DbTools.DateTimeToDBValueApostr( lieferTerminVon.Date );
			}
            if (lieferTerminBis.Year > 1900)
			{
				whereClause += " AND p.datelieferfrist <= " + DbTools.DateTimeToDBValueApostr( lieferTerminBis );
			}
			return FremdleistungPreisanfrage.Load(whereClause);
		}

        /// <summary>
        /// Begins with JOINs, so the result must be appended straight after the FROM part in Load
        /// and not after a WHERE.
        /// </summary>
        private static string GetWhereClause(string technologieNummer, int flArtikelID)
		{
			// Ends with the WHERE keyword, so callers may only add further conditions with AND.
			// The technology number is escaped and quoted; the article id is inlined as a number.
			return "JOIN techposition tpos ON tpos.positionid = f.techposid JOIN technologie tech ON " +
                "tech.technologieid = tpos.technologieid AND tech.atechnologienummer = '" + 
                DbTools.Escape(technologieNummer) + "' WHERE p.artikelid = " + flArtikelID;
		}

        private static ArrayList Load(string whereClause)
        {
            // An empty list, not null, is returned when no row matches.
            ArrayList arr = new ArrayList();
            // The inner joins drop requests whose order position, document, business partner or
            // purchase factor row is missing; only the payment terms are optional.
            string sql = "SELECT DISTINCT f.fremdleistungpreisanfrageid, f.bapid, f.techposid, k.aekeinheit, " + 
                "b.zahlungsbedid, z.abezeichnung AS zahlungsbedingung, b.belegid, " +
                "b.belegnummer, b.geschaeftspartnerid, l.afirm1, p.fpeinzelpreis, p.fpgesamtpreis, " + 
                "p.fprabatt, p.fpmenge, p.datelieferfrist, p.artikelid, p.abez1 " +
                "FROM fremdleistungpreisanfrage f JOIN bestellungartikelpositionen p ON " +
                "p.bestellungartikelpositionenid = f.bapid JOIN einkaufbeleg b ON " +
                "b.belegid = p.bestellungid JOIN kunden l ON " +
                "l.kundenid = b.geschaeftspartnerid JOIN einkauffaktor k ON " +
                "k.ekfaktorid = p.ekfaktorid LEFT JOIN zahlungsbedingungen z ON " +
                "z.zbedid = b.zahlungsbedid " + whereClause + " " + 
                "ORDER BY p.datelieferfrist DESC";
		    // DISTINCT in the query folds rows that the joins would repeat, so each link appears
		    // once per distinct column set.
		    using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sql))
		    {
		        while (rd.Read())
		        {
		            FremdleistungPreisanfrage fpa = new FremdleistungPreisanfrage();
                    // Only geschaeftspartnerid, artikelid, afirm1, aekeinheit, zahlungsbedid and
                    // zahlungsbedingung use the null-tolerant getters; zahlungsbedingung needs it
                    // because the LEFT JOIN can leave it empty.
                    fpa.id = rd.GetInt32("fremdleistungpreisanfrageid");
                    fpa.lieferantID = rd.GetNullsafeInt("geschaeftspartnerid");
                    fpa.artikelID = rd.GetNullsafeInt("artikelid");
                    fpa.menge = rd.GetDecimal("fpmenge");
		            fpa.belegID = rd.GetInt32("belegid");
		            fpa.belegPositionID = rd.GetInt32("bapid");
                    fpa.techPositionID = rd.GetInt32("techposid");
                    // The description comes from the order position (abez1), not from the article
                    // master.
                    fpa.bezeichnung = rd.GetString("abez1");
		            fpa.belegNummer = rd.GetInt64("belegnummer");
                    fpa.lieferantBezeichnung = rd.GetNullsafeString("afirm1");
                    fpa.einheit = rd.GetNullsafeString("aekeinheit");
                    fpa.einzelpreis = rd.GetDecimal("fpeinzelpreis");
                    fpa.rabatt = rd.GetDecimal("fprabatt");
		            fpa.gesamtpreis = rd.GetDecimal("fpgesamtpreis");
                    fpa.liefertermin = rd.GetDateTime("datelieferfrist");
                    fpa.zahlungsbedingungenID = rd.GetNullsafeInt("zahlungsbedid");
                    fpa.zahlungsbedingungen = rd.GetNullsafeString("zahlungsbedingung");
                    arr.Add(fpa);
		        }
		    }
		    return arr;
        }
	}
}
