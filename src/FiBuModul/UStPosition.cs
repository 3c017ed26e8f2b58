/*
 * Holds one line of the VAT forms stored in UStPositionen and guards edits with a row lock on that
 * table. One constructor inserts a fresh row at once and marks it IsNew; the other loads an
 * existing row by UStID, and both end up with a DataRowLocker keyed on that ID. Callers take the
 * lock with QueryEditmode, which also reloads the fields; Save then writes every column in one
 * transaction, and LeaveEditmode releases the lock. Delete takes and releases the lock itself, and
 * UStPositionLaden finds a position by type and Kennzahl.
 */
using System;
using System.Text;
using WindowsControlLibrary.Data;
using FenvitoAttributes;
using WindowsControlLibrary;
using Fenvito.Globalization;
using System.Windows.Forms;
using System.Data;

namespace FiBuModul
{
    public class UStPosition : ILockableDatensatz
    {
        #region Spalten
        public readonly DB_Connection dbConn;
        private Benutzerverwaltung.User user;
        /// <summary>
        /// Lock on this row; it is set by the inserting constructor and again by each Load.
        /// </summary>
        private DataRowLocker rowLocker;

        private bool modified = false;
        private bool isnew = false;
        private bool deleted = false;
        private int positionID;
        private String bezeichnung;
        private String detailliert;
        private Int32 zeile;
        private Int32 spalte;
        private Int32 kennzahl;
        private Int32 ustPosition;
        private Int32 options;
        /// <summary>
        /// Form the position belongs to; its int value is stored in eTyp and decides which
        /// Sachkonto columns Delete clears and which account columns UmsatzLaden matches.
        /// </summary>
        private PositionsTyp typ;

        public readonly decimal Umsatz;
        public readonly FenvitoDataTable Sachkonto;

        [ZAttribute(typeof(ZError_StringNotEmpty))]
        public string Bezeichnung { get { return bezeichnung; } set { bezeichnung = value; } }
        public string Detailliert { get { return detailliert; } set { detailliert = value; } }
        public int ID { get { return positionID; } }
        public Benutzerverwaltung.User User { get { return user; } }
        public int Zeile { get { return zeile; } set { zeile = value; } }
        public int Spalte { get { return spalte; } set { spalte = value; } }

        public int Kennzahl { get { return kennzahl; } set { kennzahl = value; } }
        public int UstPosition { get { return ustPosition; } set { ustPosition = value; } }
        /// <summary>The line's kind as UStVa reads it: 0 a value, -1 a value of reversed sign, -2/-3 a total adding/subtracting the lines since the last total.</summary>
        public int Options { get { return options; } set { options = value; } }
        public PositionsTyp Typ { get { return typ; } set { typ = value; } }
        public bool IsNew { get { return isnew; } set { isnew = value; } }
        public bool Deleted { get { return deleted; } }
        public bool Modified { get { return modified; } }
        public void SetModified() { modified = true; }
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Inserts a row straight away, with Kennzahl 0, the given type and the year the current
        /// fiscal year begins in (the returns take the lines of the newest year up to their own),
        /// so the position has a real ID before anything is edited; Reject deletes that row again
        /// while IsNew is still true.
        /// </summary>
        public UStPosition(Benutzerverwaltung.User user, PositionsTyp typ)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.kennzahl = 0;
            this.typ = typ;
            this.positionID = dbConn.InsertValues_ID("ustpositionen",
                new Parameter("Kennzahl", kennzahl),
                new Parameter("eTyp", this.typ),
                new Parameter("Jahr", FiBuParameter.GetFibuParameter(user).DateBeginnJahr.Year));

            // The locker is keyed by the new ID, so it can only be built after the insert; the
            // lock itself is not taken here.
            rowLocker = CreateRowLocker();
            isnew = true;
        }

        /// <summary>
        /// Loads at once; a UStID with no row makes the constructor throw an ApplicationException.
        /// </summary>
        public UStPosition(Benutzerverwaltung.User user, int positionID)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.positionID = positionID;

            Load();
        }
        #endregion

        #region Datensatzmethoden
        /// <summary>
        /// Writes all editable columns, with Typ as its int, over the row with this UStID inside a
        /// transaction; on success both flags are cleared, so a later Reject no longer deletes the
        /// row.
        /// </summary>
        public void Save()
        {

            try
            {
                dbConn.BeginTransaction();

                dbConn.UpdateValues("UStPositionen", "UStID = " + positionID,
                        new Parameter("aBezeichnung", Bezeichnung),
                        new Parameter("aDetailliert", Detailliert),
                        new Parameter("UStPosition", UstPosition),
                        new Parameter("UStZeile", Zeile),
                        new Parameter("UStSpalte", Spalte),
                        new Parameter("Kennzahl", Kennzahl),
                        new Parameter("eTyp", (int)Typ),
                        new Parameter("Options", Options));

                dbConn.Commit();

                modified = false;
                isnew = false;

            }
            catch (FenvitoDuplicateEntryException)
            {
                // A duplicate-entry error from the database is reported as the Kennzahl already
                // being taken.
                throw new ApplicationException("USt-Kennzahl ist schon vergeben!".Translate());
            }
            catch (Exception ex)
            {
                // Any other failure rolls the transaction back and is rethrown.
                dbConn.Rollback();
                throw ex;
            }
        }
        /// <summary>
        /// Takes the edit lock, unlinks the accounts that refer to this position, deletes the row
        /// and commits, so the unlinking and the deletion succeed or fail together; finally
        /// releases the lock on every path.
        /// </summary>
        public void Delete()
        {
            try
            {
                QueryEditmode();
                dbConn.BeginTransaction();

                switch (typ)
                {
                    // Declaration positions are referenced from Sachkonto by ID in UstEID, which
                    // is reset to 0.
                    case PositionsTyp.Erklärung:
                        dbConn.UpdateValues("Sachkonto", "UstEID=" + ID, new Parameter("UstEID", 0));
                        break;
                    // Advance-return positions are referenced by line and column rather than by
                    // ID, so every account with the same UstZeile and UStSpalte is reset to 0 and
                    // 0.
                    case PositionsTyp.Voranmeldung:
                        dbConn.UpdateValues("Sachkonto", "UstZeile=" + zeile + " and UStSpalte= " + spalte, new Parameter("UstZeile", 0),
                                                                                                      new Parameter("UstSpalte", 0));
                        break;
                    // Each of the two annex types stores the ID in its own column, AnlageUN or
                    // AnlageUR, which is reset to 0.
                    case PositionsTyp.AnlageUN:
                        dbConn.UpdateValues("Sachkonto", "AnlageUN=" + ID, new Parameter("AnlageUN", 0));
                        break;
                    case PositionsTyp.AnlageUR:
                        dbConn.UpdateValues("Sachkonto", "AnlageUR=" + ID, new Parameter("AnlageUR", 0));
                        break;
                }
                dbConn.nonquery("delete from UStPositionen where UStID = " + positionID);
                dbConn.Commit();
                deleted = true;
                modified = false;
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
            finally
            {
                LeaveEditmode();
            }
        }
        /// <summary>
        /// A row inserted by the new-position constructor and not yet saved is removed through
        /// Delete; otherwise only the modified flag is cleared.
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
                // Zeile, Spalte, Kennzahl, UstPosition and Options may be NULL in the table and are
                // read null-safe; aBezeichnung and eTyp are read directly.
                using (IDataReaderEx result = dbConn.getResultReaderEx("SELECT * FROM UStPositionen " +
                        " WHERE UstID = " + positionID))
                {
                    if (result.Read() == false)
                        throw new ApplicationException("Der Datensatz \"{0}\" konnte nicht gefunden werden".Translate(ID));

                    Bezeichnung = result.GetString("aBezeichnung");
                    Detailliert = result.GetString("aDetailliert");
                    typ = (PositionsTyp)result.GetInt32("eTyp");
                    Kennzahl = result.GetNullsafeInt("kennzahl");
                    zeile = result.GetNullsafeInt("UstZeile");
                    spalte = result.GetNullsafeInt("Ustspalte");
                    ustPosition = result.GetNullsafeInt("UstPosition");
                    options = result.GetNullsafeInt("Options");

                }
                // Each load builds a new locker for this ID.
                rowLocker = CreateRowLocker();

            }
            catch (ApplicationException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sums Soll minus Haben, the negated Haben-minus-Soll, for booking lines in periods vonID
        /// through bisID inclusive, on accounts of the current SKR whose line and column match this
        /// position. Example: Haben 100 and Soll 30 give -70.
        /// </summary>
        private decimal UmsatzLaden(int vonID, int bisID)
        {
            string sql = "select -(sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll))  " +
                            "from Buchungsvorgang bv  " +
                            "left join buchung b on b.buchungID = bv.buchungID " +
                            "left join user us on b.BearbeiterID = us.UserID  " +
                            "left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID  " +
                            "left join Sachkonto s on bv.Konto= s.Nummer " +
                            " where  " +
                            "s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID
                            + " and bp.PeriodeID>=" + vonID
                            + " and bp.PeriodeID<=" + bisID;

            // Declaration positions match the accounts' UStEZeile and UStESpalte; every other type
            // matches the advance-return columns UStZeile and UStSpalte.
            if (typ == PositionsTyp.Erklärung)
            {
                sql += " and s.UStEZeile = " + zeile +
                       " and s.UStESpalte =" + spalte + " group by s.UStEZeile, s.UStEZeile";


            }
            else
            {
                sql += " and s.UStZeile = " + zeile +
                " and s.UStSpalte =" + spalte + " group by s.UStZeile, s.UStZeile";
            }
            // A null result means no matching bookings and returns 0; otherwise the same query
            // runs a second time and its text is parsed with decimal.Parse.
            if (dbConn.gettext(sql) == null)
                return 0;
            else

                return decimal.Parse(dbConn.gettext(sql));

        }
        #endregion

        #region IEditlock Member

        public bool Editiermodus
        {
            get { return rowLocker.Editiermodus; }
        }

        /// <summary>
        /// The lock is identified by the table UStPositionen, the key column UStID and this
        /// position's ID.
        /// </summary>
        private DataRowLocker CreateRowLocker()
        {
            return new DataRowLocker(user, "UStPositionen", "UStID", ID);
        }


        /// <summary>
        /// Returns false without reloading when the locker refuses. On success the fields are
        /// reloaded from the database, so edits start from the stored row. A lock held by another
        /// user arrives as EditmodeFailedException and is rethrown as an ApplicationException
        /// naming that user's full name.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (rowLocker.QueryEditmode())
                {
                    this.Load();
                    return true;
                }
                else
                    return false;
            }
            catch (EditmodeFailedException ex)
            {
                throw new ApplicationException(("Die Position kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird").Translate(ex.User.VollName));
            }
        }

        public void LeaveEditmode()
        {
            rowLocker.LeaveEditmode();
        }
        #endregion

        /// <summary>
        /// The int value is what eTyp stores: Voranmeldung 0, Erklärung 1, AnlageUR 2, AnlageUN 3;
        /// ElsterPosition queries eTyp 1, the Erklärung value.
        /// </summary>
        public enum PositionsTyp { Voranmeldung, Erklärung, AnlageUR, AnlageUN }

        #region Statische Funktionen
        /// <summary>
        /// Looks up the UStID with the given type and numeric Kennzahl. A non-numeric Kennzahl or
        /// no match loads UStID -1 instead, and Load then throws its not-found ApplicationException
        /// unless a row with that ID exists.
        /// </summary>
        public static UStPosition UStPositionLaden(Benutzerverwaltung.User user, string kennzahl, PositionsTyp typ)
        {
            int kennzahlWert;
            if (!int.TryParse(kennzahl, out kennzahlWert))
                return new UStPosition(user, -1);

            string sql = "SELECT UStID FROM UStPositionen " +
                        " WHERE eTyp = " + (int)typ + " and Kennzahl = " + kennzahlWert;

            String result = user.Datenbankverbindung.gettext(sql);

            if (result == null)
                return new UStPosition(user, -1);
            else
                return new UStPosition(user, int.Parse(result));
        }
        #endregion
    }
}
