/*
 * Reads one ELSTER form line for a given assignment number and year from ElsterNummern and turns
 * its booked turnover into the text the form expects. The constructor calls Load at once, so a
 * constructed object has already passed through Load. Load reads the line and column of the form
 * entry and finds the declaration position in UStPositionen with the same coordinates, to get its
 * ID and Kennzahl. UmsatzLaden then sums that year's bookings, and ConvertWert formats the sum
 * according to the first character of Format.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Benutzerverwaltung;
using Fenvito.Globalization;
using FenvitoAttributes;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using System.Text;

namespace FiBuModul
{
    public class ElsterPosition : IDatensatz
    {
        #region Spalten

        public readonly DB_Connection dbConn;
        private User user;

        private bool modified;
        private bool isnew;

        private int positionID;
        private string bezeichnung;
        private string detailliert;
        private int zeile;
        private int spalte;
        private string format;
        private string typ;
        /// <summary>
        /// ID of the UStPositionen row of type 1 whose line and column equal this entry's, or 0
        /// when none matches.
        /// </summary>
        private int ustPositionID;
        /// <summary>
        /// Year of the form; it selects the ElsterNummern row and restricts both the booking
        /// periods and the form rows in UmsatzLaden.
        /// </summary>
        private int jahr;
        /// <summary>
        /// Turnover already formatted by ConvertWert, or an empty string when the sum query returns
        /// null.
        /// </summary>
        private string umsatz;
        /// <summary>
        /// Kennzahl of the matching UStPositionen row, empty when no row matches.
        /// </summary>
        private string kz;

        public readonly FenvitoDataTable Sachkonto;


        [ZAttribute(typeof (ZError_StringNotEmpty))]
        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        public string Detailliert
        {
            get { return detailliert; }
            set { detailliert = value; }
        }

        public int ID
        {
            get { return positionID; }
        }

        public User User
        {
            get { return user; }
        }

        public int Zeile
        {
            get { return zeile; }
            set { zeile = value; }
        }

        public int Spalte
        {
            get { return spalte; }
            set { spalte = value; }
        }

        public string KZ
        {
            get { return kz; }
            set { kz = value; }
        }

        public string Format
        {
            get { return format; }
            set { format = value; }
        }

        public int UstPositionID
        {
            get { return ustPositionID; }
            set { ustPositionID = value; }
        }

        public string Typ
        {
            get { return typ; }
            set { typ = value; }
        }


        public bool IsNew
        {
            get { return isnew; }
            set { isnew = value; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        /// <summary>
        /// Setzt den Datensatz manuell auf geändert.
        /// </summary>
        public void SetModified()
        {
            modified = true;
        }

        public string Umsatz
        {
            get { return umsatz; }
            set { umsatz = value; }
        }

        #endregion

        public enum ElsterPositionsTyp { USt2A, UR, UN }

        #region Konstruktoren

        /// <summary>
        /// Loads immediately; if no ElsterNummern row exists for this number and year, the
        /// constructor throws an ApplicationException.
        /// </summary>
        public ElsterPosition(User user, int positionID, int jahr)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            this.positionID = positionID;
            this.jahr = jahr;

            this.Load();
        }

        #endregion

        #region Datensatzmethoden

        public void Save()
        {
        }

        public void Delete()
        {
        }

        /// <summary>
        /// A record marked new is first passed to Delete, then the modified flag is cleared.
        /// </summary>
        public void Reject()
        {
            if (isnew)
            {
                this.Delete();
            }
            modified = false;
        }

        #endregion

        #region private Methoden

        private void Load()
        {
            try
            {

                // Both key values are ints and are concatenated straight into the SQL text.
                string sql = "SELECT * FROM ElsterNummern " +
                            " WHERE Zuordnungsnummer = " + positionID + " and jahr = " + jahr;

                using (IDataReaderEx result = dbConn.getResultReaderEx(sql))
                {
                    if (result.Read() == false)
                        throw new ApplicationException("Der Datensatz \"{0}\" konnte nicht gefunden werden".Translate(ID));

                    // Bezeichnung and Detailliert are both filled from the one column
                    // Beschreibungstext.
                    Bezeichnung = result.GetString("Beschreibungstext");
                    Detailliert = result.GetString("Beschreibungstext");
                   // Typ takes the form name from Vordruck; zeile and spalte come from the columns
                   // Zeile and feld, read null-safe.
                   typ = result.GetString("Vordruck");
                    zeile = result.GetNullsafeInt("Zeile");
                    spalte = result.GetNullsafeInt("feld");
                    format = result.GetString("format");
                }

                // eTyp 1 is the int value of UStPosition.PositionsTyp.Erklärung, so only
                // declaration positions at the same line and column match; a null result means no
                // such position.
                string id = user.Datenbankverbindung.gettext("SELECT UStID FROM UStPositionen " +
                            " WHERE eTyp = 1 and UStZeile = " + zeile + " and UStspalte = " + spalte);
                if (id != null)
                {
                    ustPositionID = int.Parse(id);
                    // The Kennzahl is fetched by a second query keyed on the ID just found.
                    kz = user.Datenbankverbindung.gettext("SELECT Kennzahl FROM UStPositionen " +
                               " WHERE UStID = " + ustPositionID);
                }
                else
                {
                    ustPositionID = 0;
                    kz = "";
                }
                // Restricts the turnover query to the form rows with this assignment number; ID is
                // the positionID passed to the constructor.
                this.umsatz = UmsatzLaden("zuordnungsnummer = " + ID);


                
            }
            catch (ApplicationException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds one query over accounts, their booking lines, bookings, periods and the
        /// declaration position each account points to through USTEID, then joins the form rows at
        /// the same line and field; the caller's condition is appended to the WHERE clause
        /// unchanged.
        /// </summary>
        private string UmsatzLaden(string id)
        {
            string sql = " select sum(fpUmsatzHaben-fpUmsatzSoll)  " +
                         "from Sachkonto sk  " +
                         "left join Buchungsvorgang bv on bv.Konto = sk.Nummer  " +
                         "left join Buchung b on bv.BUCHUNGid = b.BuchungID  " +
                         "left join Buchungsperiode bp on b.PeriodeID = bp.PeriodeID  " +
                         "left join UStpositionen up on sk.USTEID = up.UstID " +
                         "left join elsternummern en on (up.ustZeile = en.zeile and up.ustspalte = en.feld and etyp =1 )";

            // Excludes closing bookings, keeps only accounts of the current chart of accounts
            // (SKR) that carry the bUSTVA flag, and requires both the booking period and the form
            // row to lie in jahr; the sum is Haben minus Soll, grouped per declaration position.
            sql += " WHERE  b.eHerkunft <> " + (int) Buchung.eBuchungsart.Abschluß + " and sk.SKRNummer = " +
                   FiBuParameter.GetFibuParameter().SKR.ID +
                   " and sk.bUSTVA = 1 and bp.jahr =" + jahr + " and en.jahr=" + jahr + " and " + id +
                   " group by sk.USTEID ";


            string w = dbConn.gettext(sql);

            // A null result yields an empty string instead of passing through ConvertWert.
            if (w != null)
                return ConvertWert(w);
            else
                return "";
        }

        /// <summary>
        /// Format must hold at least one character; its first character selects the conversion, and
        /// any character not listed, Q and T included, returns wert unchanged. Parsing and output
        /// use decimal.Parse and ToString under the current culture.
        /// </summary>
        public string ConvertWert(string wert)
        {
            switch (Format[0])
            {
                // U, G, N and O round to whole units with Math.Round, which sends halves to the
                // even neighbour: 1234.5 gives 1234 and 1235.5 gives 1236, written without
                // decimals.
                case 'U':

                    decimal z = Math.Round(decimal.Parse(wert), 0);
                    wert = z.ToString("F0");
                    break;
                case 'G':
                    decimal z2 = Math.Round(decimal.Parse(wert), 0);
                    wert = z2.ToString("F0");
                    break;
                case 'N':
                    decimal z3 = Math.Round(decimal.Parse(wert), 0);
                    wert = z3.ToString("F0");
                    break;
                case 'O':
                    decimal z4 = Math.Round(decimal.Parse(wert), 0);
                    wert = z4.ToString("F0");
                    break;
                // %, P, R and S keep two decimals and drop the point, giving the amount in
                // hundredths: 19.5 becomes 19.50 and then 1950 when the point is the separator.
                case '%':
                    decimal h2 = decimal.Parse(wert);

                    wert = h2.ToString("F2").Replace(".", "");
                    break;
                case 'P':
                    decimal h3 = decimal.Parse(wert);

                    wert = h3.ToString("F2").Replace(".", "");
                    break;
                case 'R':
                    decimal h4 = decimal.Parse(wert);

                    wert = h4.ToString("F2").Replace(".", "");
                    break;
                case 'S':
                    wert = decimal.Parse(wert).ToString("F2").Replace(".", "");
                    break;
                case 'Q':
                    break;
                case 'T':
                    break;
            }
            return wert;
        }
        #endregion
    }
}
