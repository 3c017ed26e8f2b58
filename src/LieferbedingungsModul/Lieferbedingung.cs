/*
 * Represents one delivery term row in the Lieferbedingung table, with its code, its description
 * and a linked MehrsprachenText. The user-only constructor inserts a row that holds just a new ID.
 * Code and description reach the database later through Save or SaveWithoutLangID. Static helpers
 * load a record by matchcode, or find one by description or code and create it when none matches.
 * Delete removes the row and its text together, and Reject deletes a record that is still new.
 * Every query runs over the connection taken from the User.
 */
using System;
using System.Collections.Generic;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace LieferbedingungsModul
{
    public class Lieferbedingung : IDatensatz
    {
        #region Attribute

        /// <summary>
        /// Taken from the User's Datenbankverbindung in every constructor and used for all reads
        /// and writes of this record.
        /// </summary>
        [FenvitoNonSerialisable]
        public DB_Connection dbConn;
        [FenvitoNonSerialisable]
        public User user;

        /// <summary>
        /// Readonly, so only constructors set it: a fresh text for new records, or the one named by
        /// TexteID when loading. Save writes it to the TexteID column.
        /// </summary>
        public readonly MehrsprachenText MehrsprachenText;
        private int lieferbedingungID;
        private string beschreibung = "";
        private string code = "";
        /// <summary>
        /// Set only after the inserting constructor commits, and cleared by both save methods.
        /// Reject relies on it to decide whether the row must be deleted.
        /// </summary>
        private bool isnew = false;
        private bool deleted = false;
        /// <summary>
        /// Only SetModified sets this; the Code and Beschreibung setters leave it alone. Saving,
        /// deleting and rejecting clear it.
        /// </summary>
        public bool modified = false;

        #endregion Attribute

        #region Konstruktoren

        /// <summary>
        /// Opens a transaction, creates an empty MehrsprachenText and inserts an ID-only row, then
        /// commits. If any step throws, everything is rolled back and the exception is rethrown.
        /// </summary>
        public Lieferbedingung(User user)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            try
            {
                dbConn.BeginTransaction();
                MehrsprachenText = new MehrsprachenText(user);
                InsertNew();
                dbConn.Commit();
                isnew = true;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }

        public static Lieferbedingung LadenFromMatchcode(User user, string matchcode)
        {
            // The matchcode is escaped before it is embedded. A null result from gettext means no
            // row matched and leads to the translated exception.
            string id =user.Datenbankverbindung.gettext(
                "select LieferbedingungID from Lieferbedingung where acode='" + DbTools.Escape(matchcode) + "'");
            if (id != null)
            {
                return new Lieferbedingung(user, int.Parse(id));
            }
            else
            {
                throw new ApplicationException(Sprachtools.Translate(
                    "Die Lieferbedingung mit dem Matchcode \"{0}\" konnte nicht gefunden werden.", matchcode));
            }
        }

        public static Lieferbedingung LadenOderErstellen(User user, string beschreibung)
        {
            // A row matches when its description equals the text or its code equals the text in
            // upper case, so "cpt" finds code "CPT".
            string id = user.Datenbankverbindung.gettext(
                "select LieferbedingungID from Lieferbedingung where aBeschreibung='" +
                DbTools.Escape(beschreibung) +"' OR acode ='" + DbTools.Escape(beschreibung).ToUpper() + "'");

            if (id != null)
            {
                return new Lieferbedingung(user, int.Parse(id));
            }
            else
            {
                Lieferbedingung bedingung = new Lieferbedingung( user);
                //Bei CPT wird die Beschreibung angepasst automatisch
                if (beschreibung == "CPT")
                {
                    bedingung.Beschreibung = "Fracht bezahlt bis";
                    bedingung.code = beschreibung;
                }
                else
                {
                    bedingung.Beschreibung = beschreibung;
                }
                // Writes code and description but not TexteID, so the new MehrsprachenText stays
                // unlinked. It also clears isnew, so a later Reject keeps this row.
                bedingung.SaveWithoutLangID();

                return bedingung;
            }
        }

        private void InsertNew()
        {
            // The ID is chosen inside the constructor's transaction, and only the key column is
            // inserted.
            LieferbedingungID = dbConn.NextAvailableID("Lieferbedingung", "LieferbedingungID");
            dbConn.InsertValues("Lieferbedingung", new Parameter("LieferbedingungID", LieferbedingungID));
        }

        public Lieferbedingung(User user, int LieferbedingungID)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;

            this.LieferbedingungID = LieferbedingungID;
            System.Collections.IList row = dbConn.getSingleRow(
                "Select aCode, aBeschreibung,TexteID from Lieferbedingung where LieferbedingungID=" + this.LieferbedingungID);
            if (row == null)
            {
                throw new ApplicationException(Sprachtools.Translate(
                    "Der Datensatz \"{0}\" konnte nicht gefunden werden", this.LieferbedingungID));
            }

            Code = row[0].ToString();
            Beschreibung = row[1].ToString();
            // A null TexteID reaches MehrsprachenText as 0.
            MehrsprachenText = new MehrsprachenText(user, row[2]==null?0:int.Parse(row[2].ToString()));
        }

        /// <summary>
        /// Copies only code and description. The copy gets its own fresh MehrsprachenText, and Save
        /// runs at once, so the copy no longer counts as new.
        /// </summary>
        public Lieferbedingung(Lieferbedingung aktLieferbedingung)
            :this(aktLieferbedingung.user)
        {
            Code = aktLieferbedingung.Code;
            Beschreibung = aktLieferbedingung.Beschreibung;
            Save();
        }



        #endregion Konstruktoren

        #region Methoden

        #region IDatensatz Member

        public bool IsNew
        {
            get { return isnew; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public void SetModified()
        {
            modified = true;
        }

        public bool Deleted
        {
            get { return deleted; }
        }

        /// <summary>
        /// Opens no transaction of its own. On failure it rolls back the connection before
        /// rethrowing.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.UpdateValues("Lieferbedingung", "LieferbedingungID=" + LieferbedingungID,
                    new Parameter("aCode", Code), new Parameter("aBeschreibung", Beschreibung), new Parameter("TexteID", MehrsprachenText));
                isnew = false;
                modified = false;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }
        private void SaveWithoutLangID()
        {
            try
            {
                dbConn.UpdateValues("Lieferbedingung", "LieferbedingungID=" + LieferbedingungID,
                    new Parameter("aCode", Code), new Parameter("aBeschreibung", Beschreibung));
                isnew = false;
                modified = false;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// The row and its text are removed in one transaction, so a failure in either step rolls
        /// back both.
        /// </summary>
        public void Delete()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.nonquery("delete from Lieferbedingung where LieferbedingungID=" + LieferbedingungID);
                MehrsprachenText.Delete();
                dbConn.Commit();
                deleted = true;
                modified = false;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Only a record that was created and never saved is deleted. Changed Code or Beschreibung
        /// values stay in memory.
        /// </summary>
        public void Reject()
        {
            if (isnew)
            {
                Delete();
            }
            modified = false;
        }

        #endregion

        #endregion Methoden

        #region Eigenschaften
        public int LieferbedingungID
        {
            get { return lieferbedingungID; }
            set { lieferbedingungID = value; }
        }
        /// <summary>
        /// Der volle Text für die Lieferbedingung
        /// </summary>
        public string Beschreibung
        {
            get { return beschreibung; }
            set { beschreibung = value; }
        }
        /// <summary>
        /// Der Code der Lieferbedingung, z.B.:
        /// 
        /// DAP - Delivered at place/DAT - Delivered at Terminal/CPT - Carriage Paid to/
        /// DDP - Delivered duty paid/DDU - Delivered duty unpaid/EXW - Ex Works
        /// </summary>
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        #region IDatensatz Member

        public int ID
        {
            get { return LieferbedingungID; }
        }

        #endregion

        #endregion Eigenschaften

        #region Object Member

        /// <summary>
        /// Returns the code, which is empty for records that were created without one.
        /// </summary>
        public override string ToString()
        {
            return this.Code;
        }

        #endregion
    }
}
