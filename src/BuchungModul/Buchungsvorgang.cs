/*
 * Represents one posting line of a booking and keeps its row in the Buchungsvorgang table in step
 * with the account balances. One constructor loads an existing row by its ID. The other checks its
 * inputs, gives the line a running number within the fiscal year, inserts the row and then books
 * the amount on the account, either as turnover or as a balance carried forward.
 * KorrekturKontenErstellen and KSTBuchenLöschen undo the account and cost-centre amounts along the
 * same branches, and Löschen deletes a posting's lines and moves the running numbers of later
 * lines down. The remaining methods overwrite the text and document numbers directly in the
 * database.
 */
using System;
namespace BuchungModul
{
    using Benutzerverwaltung;
    using FiBuModul;
    using System.Data.OleDb;
    using System.Data;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Data;
    using Fenvito.Globalization;

	/// <summary>
	/// Die konkrete Buchung auf ein Konto.
	/// </summary>
	public class Buchungsvorgang
	{
		private DB_Connection dbConn;
		private User user;
		private KontoArt kontoArtKonto;
		private KontoArt kontoArtGKonto;
		private string buchungText;
		private int buchungID;
		/// <summary>
		/// The creating constructor sets only the side that was booked and leaves the other at 0,
		/// so KorrekturKontenErstellen can use umsatzSoll != 0 to find the booked side.
		/// </summary>
		private decimal umsatzSoll;
		private decimal umsatzHaben;
		private int buchungsVorgangID;
		private int kontoID;
		private int gegenKontoID;
		private LaufendeNummer nummer;
		/// <summary>
		/// Cached tax key object, built on first read of the Steuerschlüssel property from
		/// stSchlID; the load constructor fills only the ID.
		/// </summary>
		private Steuerschlüssel stSchl;
		private int stSchlID;
		private decimal steuersatz;
		private int kstID;
		private int ktrID;
		
		/// <summary>
		/// Loads a stored line by its ID and throws an ApplicationException if no row matches; the
		/// reader is disposed when the using block ends.
		/// </summary>
		public Buchungsvorgang(User user, int buchVorgangID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			buchungsVorgangID = buchVorgangID;
			
			using (IDataReaderEx dbReader = dbConn.getResultReaderEx("select * from BuchungsVorgang where BuchungvorgangID=" + buchungsVorgangID))
			{
			if (!(dbReader.Read()))
			{
				throw new ApplicationException(Sprachtools.Translate("Der Datensatz konnte nicht gefunden werden"));
			}
			
			// The optional references are read null-safe, while the amounts, account kinds and
			// document numbers below use the plain getters.
			kstID = dbReader.GetNullsafeInt("KostenstelleID");
			ktrID = dbReader.GetNullsafeInt("KostentraegerID");
			// The running number is kept as stored text; the Nummer property parses it back to an
			// int.
			nummer = new LaufendeNummer(dbReader["Nummer"].ToString());
			buchungID = dbReader.GetNullsafeInt("BuchungID");
			kontoID = dbReader.GetNullsafeInt("Konto");
			gegenKontoID = dbReader.GetNullsafeInt("GegenKonto");
			umsatzSoll = dbReader.GetDecimal("fpUmsatzSoll");
			umsatzHaben = dbReader.GetDecimal("fpUmsatzHaben");
			steuersatz = dbReader.GetDecimal("fpSteuersatz");
			stSchlID = DB_Connection.DBToInt(dbReader["SteuerschluesselID"]);

			kontoArtKonto =KontoArt.GetByID(dbReader.GetInt32("eKontoArtKonto"));
			kontoArtGKonto =KontoArt.GetByID(dbReader.GetInt32("eKontoArtGegenKonto"));
            buchungID = dbReader.GetInt32("BuchungID");

            belegnummer1 = dbReader.GetString("aBelegnr1");
            belegnummer2 = dbReader.GetString("aBelegnr2");
			}
		}

        /// <summary>
        /// Overload with no cost centre, cost unit, tax key or text, so the line's text falls back
        /// to the booking's own text.
        /// </summary>
        public Buchungsvorgang(Standardbuchung aktBuchung, IKontoInterface konto, IKontoInterface gegenKonto, decimal betrag,KontoSeite kontoSeite)
            :this(aktBuchung,konto,gegenKonto,betrag,kontoSeite,null,null,null,null)
        {

        }

		public Buchungsvorgang(Standardbuchung aktBuchung, IKontoInterface konto, IKontoInterface gegenKonto, decimal betrag, KontoSeite kontoSeite, Kostenstelle KST, Kostenstelle KTR,
			Steuerschlüssel stSchl, string Text)
		{
			// Every ApplicationException raised in this block, including those from the null
			// checks, is rethrown with a leading message that the line could not be created,
			// followed by the original message.
			try
			{
                if (aktBuchung == null)
					throw new ApplicationException(Sprachtools.Translate("Buchungsvorgang kann nicht erzeugt, werden da Buchung null ist."));
				
				if (konto == null)
					throw new ApplicationException(Sprachtools.Translate("Buchungsvorgang kann nicht erzeugt, werden da Konto null ist."));
				
				if (gegenKonto == null)
					throw new ApplicationException(Sprachtools.Translate("Buchungsvorgang kann nicht erzeugt, werden da Gegenkonto null ist."));
				
				// Uses the current user rather than a user passed by the caller.
				user = User.Current;
				dbConn = User.Current.Datenbankverbindung;
				// Eigenschaften zuweisen
				kontoID = konto.KontoNr;
				kontoArtKonto = konto.KontoArt;
				gegenKontoID = gegenKonto.KontoNr;
				kontoArtGKonto = gegenKonto.KontoArt;
				// Example: betrag 100 on KontoSeite.Soll gives umsatzSoll 100 and leaves
				// umsatzHaben at 0.
				if (kontoSeite == KontoSeite.Soll)
					umsatzSoll = betrag;
				else
					umsatzHaben = betrag;
				kstID = DatensatzToolkit.GetNullSafeID(KST);
				ktrID = DatensatzToolkit.GetNullSafeID(KTR);
				// Assigning through the property also copies the key's ID into stSchlID when the
				// key is not null.
				Steuerschlüssel = stSchl;
				steuersatz = Steuerschlüssel != null?Steuerschlüssel.Steuersatz : (decimal)0.0;
				// A null Text takes the booking's text; an empty string is kept as given.
				buchungText = Text != null ? Text : aktBuchung.BuchungText;
				// Only the column of the booked side goes into the insert.
				string umsatz = (kontoSeite == KontoSeite.Soll) ? "fpUmsatzSoll" : "fpUmsatzHaben";
			
				// Laufende Nummer erzeugen
				nummer = new LaufendeNummer(dbConn,false,
					"Buchungsvorgang bv left join buchung b on b.buchungiD=bv.BuchungID left join buchungsperiode bp on bp.periodeID=b.periodeID",
                    "bv.Nummer", "jahrID="+ aktBuchung.AktPeriode.JahrID);
				// Datensatz in DB speichern
				buchungsVorgangID = dbConn.InsertValues_ID("Buchungsvorgang", new WindowsControlLibrary.Parameter("BuchungID",aktBuchung.ID),
                    new WindowsControlLibrary.Parameter("aBelegNr1",aktBuchung.Belegnummer1),
                    new WindowsControlLibrary.Parameter("aBelegNr2", aktBuchung.Belegnummer2),
                    new WindowsControlLibrary.Parameter("Nummer", nummer), 
					new WindowsControlLibrary.Parameter("Konto", konto.KontoNr), new WindowsControlLibrary.Parameter("eKontoArtKonto", konto.KontoArt),
					new WindowsControlLibrary.Parameter("GegenKonto", gegenKonto.KontoNr), new WindowsControlLibrary.Parameter("eKontoArtGegenKonto", gegenKonto.KontoArt),
					new WindowsControlLibrary.Parameter(umsatz, betrag), new WindowsControlLibrary.Parameter("SteuerschluesselID", Steuerschlüssel),
					new WindowsControlLibrary.Parameter("fpSteuersatz", steuersatz), new WindowsControlLibrary.Parameter("KostenstelleID", KST),
					new WindowsControlLibrary.Parameter("KostentraegerID", KTR), new WindowsControlLibrary.Parameter("aBuchungsText", buchungText));
				
				// Umsatz im Konto buchen
                konto = FiBuModul.KontoFactory.CreateKonto(Benutzerverwaltung.User.Current, konto.KontoNr, konto.KontoArt);

				// Uses the account object rebuilt by the factory just above. Ordinary postings
				// update turnover. Carry-forward postings go to the prior-year carry-forward when
				// the period is the last month of the prior year or the year-end closing is
				// provisional, and to the normal carry-forward otherwise.
				if (aktBuchung.Herkunft != Herkunft.Saldenvortrag)
					konto.UmsatzBuchen(betrag, kontoSeite, aktBuchung.AktPeriode);
				else if ((aktBuchung.AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr) || (aktBuchung.AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig))
				{
					konto.SaldenvortragVorjahrBuchen(betrag, kontoSeite, aktBuchung.AktPeriode);
				}
				else
				{
					konto.SaldenvortragBuchen(betrag, kontoSeite, aktBuchung.AktPeriode);
				}

			}
			catch (ApplicationException aEx)
			{
				throw new ApplicationException(Sprachtools.Translate("Buchungsvorgang kann nicht erzeugt werden.\n{0}", aEx.Message));
			}
		}

		public int ID
		{
			get
			{
				return buchungsVorgangID;
			}
		}

		/// <summary>
		/// int.Parse throws a FormatException if the stored number text is not a plain integer.
		/// </summary>
		public int Nummer
		{
			get
			{
				return int.Parse (nummer.Nummer);
			}
		}

		public Steuerschlüssel Steuerschlüssel
		{
			get
			{
				// Without a cached object and without a valid ID, the getter returns null.
				if (this.stSchl == null && DatensatzToolkit.IsValidID(stSchlID))
					this.stSchl = new Steuerschlüssel(User.Current, stSchlID);

				return this.stSchl;
			}
			set
			{
				// Setting null clears the cache but keeps stSchlID, so a later read loads the key
				// again from that ID.
				stSchl = value;
				if (stSchl != null)
					this.stSchlID = stSchl.ID;
			}
		}

		
		/// <summary>
		/// Every access asks the factory for a new account object built from the stored number and
		/// kind.
		/// </summary>
		public IKontoInterface Konto
		{
			get
			{
                return FiBuModul.KontoFactory.CreateKonto(user, kontoID, kontoArtKonto);
			}
		}
		
		public IKontoInterface GegenKonto
		{
			get
			{
                return FiBuModul.KontoFactory.CreateKonto(user, gegenKontoID, kontoArtGKonto);
			}
		}

		

        /// <summary>
        /// Undoes the booking made by the creating constructor, and only on Konto. Turnover is left
        /// alone when either account is a carry-forward account. Example: umsatzSoll 0 and
        /// umsatzHaben 50 removes 50 from the Haben side.
        /// </summary>
        public void KorrekturKontenErstellen(Standardbuchung aktBuchung)
        {
            // Umsatz im Konto löschen, nicht für Saldenvortrag
            if (aktBuchung.Herkunft != Herkunft.Saldenvortrag)
			{
                if (!Konto.Saldenvortragkonto && !GegenKonto.Saldenvortragkonto)
                {
                    if (this.umsatzSoll != 0)
                        Konto.UmsatzLöschen(umsatzSoll, KontoSeite.Soll, aktBuchung.AktPeriode);
                    else
                        Konto.UmsatzLöschen(umsatzHaben, KontoSeite.Haben, aktBuchung.AktPeriode);
                }
			}
            else 
            { // und im Saldenvortrag
                // Uses the same test as the creating constructor, so a reversal takes the same
                // carry-forward branch as the original booking.
                if ((aktBuchung.AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr) || (aktBuchung.AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig))
                {
                   if (this.umsatzSoll != 0)
                       Konto.SaldenvortragVorjahrLöschen(umsatzSoll, KontoSeite.Soll, aktBuchung.AktPeriode);
                   else
                       Konto.SaldenvortragVorjahrLöschen(umsatzHaben, KontoSeite.Haben, aktBuchung.AktPeriode);
                }
                else
                {
                    if (this.umsatzSoll != 0)
                        Konto.SaldenvortragLöschen(umsatzSoll, KontoSeite.Soll, aktBuchung.AktPeriode);
                    else
                        Konto.SaldenvortragLöschen(umsatzHaben, KontoSeite.Haben, aktBuchung.AktPeriode);
                }
            }                             

		}

		/// <summary>
		/// Deletes every line that belongs to the booking, then passes the number of deleted rows
		/// on so later running numbers can be shifted down.
		/// </summary>
		public void Löschen(Standardbuchung aktBuchung)
		{
			int count = dbConn.DeleteMultipleRows("buchungsvorgang", "BuchungID=" + aktBuchung.ID);
			NummernAktualisieren(aktBuchung,count);
		}
		
		private void NummernAktualisieren(Standardbuchung aktBuchung,int count)
		{
			DB_Connection dbCon = Benutzerverwaltung.User.Current.Datenbankverbindung;
			// Finds the highest BuchungvorgangID among lines of later postings (higher BuchungID)
			// in the same fiscal year; null when there are none, in which case no number is
			// changed.
			string max = dbCon.gettext("select max(buchungvorgangID) from buchungsvorgang bv left join buchung b on b.buchungiD=bv.BuchungID "+
				"left join buchungsperiode bp on bp.periodeID=b.periodeID where bv.BuchungID >" + aktBuchung.ID+ " and jahrID="+ aktBuchung.AktPeriode.JahrID +" group by jahrID");
			// No later lines in the fiscal year means no running numbers need changing.
			if (max == null)
				return;
			
			// Example: count 2, this.ID 10 and max 25 lower Nummer by 2 for line IDs 11 through
			// 25.
			string sqlCount = "update buchungsvorgang set Nummer = nummer -" + count + " where buchungvorgangID >" + this.ID;
			sqlCount = sqlCount + " and buchungvorgangID <=" + max;

			User.Current.Datenbankverbindung.nonquery(sqlCount);
		}
		
		/// <summary>
		/// Cost-centre and cost-unit amounts are removed only for a valid ID on a Sachkonto; both
		/// sides are passed, and one of them is 0 for lines created here.
		/// </summary>
		public void KSTBuchenLöschen(BuchungPeriode buchPeriode)
		{

			if (DatensatzToolkit.IsValidID(this.kstID) && this.Konto.KontoArt == KontoArt.Sachkonto)
			{
				Kostenstelle kst = new Kostenstelle(user, this.kstID);
				kst.UmsatzLöschen((SachKonto)this.Konto,this.umsatzSoll,this.umsatzHaben, buchPeriode);
			}
			if (DatensatzToolkit.IsValidID(this.ktrID) && this.Konto.KontoArt == KontoArt.Sachkonto)
			{
				Kostenstelle ktr = new Kostenstelle(user, this.ktrID);
				ktr.UmsatzLöschen((SachKonto)this.Konto,this.umsatzSoll,this.umsatzHaben, buchPeriode);
			}
		}

        /// <summary>
        /// Empty unless the load constructor fills them from aBelegnr1 and aBelegnr2.
        /// </summary>
        private string belegnummer1 = "";
        private string belegnummer2 = "";
        /// <summary>
        /// Keeps a known prefix of the stored text and appends the new text, checking the markers
        /// in this order. Example: stored "Skonto Re 12" and text "neu" give "Skonto neu". The
        /// ".aus " and " aus " prefixes keep the marker itself. "MwSt. " and "VorSt. " replace the
        /// whole prefix, and with no marker the text is stored unchanged.
        /// </summary>
        public void SpeichernKorrektur(string text)
        {

            string altText = dbConn.gettext("select aBuchungsText from Buchungsvorgang where BuchungvorgangID =" + this.ID);
            if (altText.IndexOf("Skonto") > -1)
            {
                text = altText.Substring(0, altText.IndexOf("Skonto") + 6) + " " + text;
 
            }
            else if (altText.IndexOf(".aus ") > -1)
            {
                text = altText.Substring(0, altText.IndexOf(".aus ") + 5) + " " + text;

            }
            else if (altText.IndexOf(" aus ") > -1)
            {
                text = altText.Substring(0, altText.IndexOf(" aus ") + 5) + " " + text;

            }
            else if (altText.IndexOf("MwSt. ") > -1)
            {
                text = "MwSt.aus " + text;

            }
            else if (altText.IndexOf("VorSt. ") > -1)
            {
                text = "VSt.aus " + text;

            }

            dbConn.UpdateValues("Buchungsvorgang", "BuchungvorgangID =" + this.ID, new WindowsControlLibrary.Parameter("aBuchungsText", text));
        }

        public void SpeichernBuchungstext(string text)
        {
            dbConn.UpdateValues("Buchungsvorgang", "BuchungvorgangID =" + this.ID, new WindowsControlLibrary.Parameter("aBuchungsText", text));
        }

        /// <summary>
        /// Only the database row is changed; this object's belegnummer fields keep the values they
        /// were loaded with.
        /// </summary>
        public void SpeichernBelegNr(string belegNr1, string belegNr2)
        {
            dbConn.UpdateValues("Buchungsvorgang", "BuchungvorgangID =" + this.ID, new WindowsControlLibrary.Parameter("aBelegNr1", belegNr1), new WindowsControlLibrary.Parameter("aBelegNr2", belegNr2));
        }
	}

}
