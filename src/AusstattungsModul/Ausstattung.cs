/*
 * Represents an equipment item as a row of table Ausstattung, together with the loans that refer
 * to it. Loading by ID reads the item and creates one Ausleihe per matching loan row, and each
 * Ausleihe adds itself to Ausleihen. New and copied items insert a row holding only their ID at
 * once. Save writes every loan and then the item's own columns. Lagermenge derives the stock from
 * the loans' Restmenge, and CheckInventarnummer tells whether an inventory number is unused or
 * held by this item.
 */
using System;
using System.Collections;

using Fenvito;
using Fenvito.Globalization;
using WindowsControlLibrary;
using Benutzerverwaltung;

namespace AusstattungsModul
{
	public class Ausstattung : IDatensatz, IDatabaseRow
	{
    Benutzerverwaltung.User user;
    /// <summary>
    /// Shared with every Ausleihe created for this item.
    /// </summary>
    public readonly DB_Connection dbConn;
    int ausstattungsID;
    public string Inventarnummer;
    public string Seriennummer;
    public string Bezeichnung;
    public string Beschreibung;
    public decimal Gesamtmenge = 1;
    public FenvitoDate dateKauf;
    /// <summary>
    /// Filled by the Ausleihe constructors that take this item, so it must exist before they run.
    /// </summary>
    public IList Ausleihen;

    bool isnew;
    bool modified;
    bool deleted;

    public bool Deleted
    {
      get { return deleted; }
    }

    public bool IsNew
    {
      get { return isnew; }
    }
    public bool Modified
    {
      get { return modified; }
    }

    public decimal Lagermenge
    {
      get
      {
        // Total minus every positive Restmenge: Gesamtmenge 10 with loans of Restmenge 3, 0 and -1
        // gives 7.
        decimal summe = Gesamtmenge;
        foreach (Ausleihe ausleihe in Ausleihen)
        {
          if (ausleihe.Restmenge > 0)
            summe -= ausleihe.Restmenge;
        }
        return summe;
      }
    }

    public int AusstattungsID
    {
      get{ return ausstattungsID; }
    }

    #region IDatensatz Members

    public int ID
    {
      get { return ausstattungsID; }
    }

    /// <summary>
    /// Always true, like QueryEditmode below.
    /// </summary>
    public bool Editiermodus
    {
      get { return true; }
    }

    #endregion

    public Ausstattung(Benutzerverwaltung.User user, int ID)
    {        
      this.user = user;
      dbConn = user.Datenbankverbindung;
      ausstattungsID = ID;
      try
      {
        // The table column is named AusstattungID, while the property is AusstattungsID.
        string cmd = "select * from Ausstattung where AusstattungID= "+AusstattungsID;
        using(IDataReaderEx ws = dbConn.getResultReaderEx(cmd)) // abfragen der Ausstattung
        {
          if (!ws.Read())
            throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));

          // Hard string and decimal casts: a NULL in any of these columns fails here and is
          // reported as the wrapped error.
          this.Inventarnummer = (string)ws["aInventarnummer"];
          this.Seriennummer = (string)ws["aSeriennummer"];
          this.Bezeichnung = (string)ws["aBezeichnung"];
          this.Beschreibung = (string)ws["aBeschreibung"];
          this.Gesamtmenge = (decimal)ws["fpGesamtmenge"];
          this.dateKauf =  ws.GetFenvitoDate("dateKauf");
        }
        // Created before the loop because each Ausleihe(this, id) constructor adds itself to this
        // list; the new objects are not kept anywhere else.
        Ausleihen = new ArrayList();
        IList list = dbConn.getSingleColumn("select AusleiheID from Ausleihe where AusstattungsID="+ausstattungsID);
        foreach (object o in list)
        {
          // Each call runs Ausleihe.Load, so there is one query per loan.
          new Ausleihe(this,int.Parse(o.ToString()));
        }

      }
      catch(Exception) 
      {
        // Replaces any load failure, including a failing loan, with a translated message naming
        // this item's ID.
        throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Ausstattung #{0}\" aufgetreten.",ausstattungsID));
      }

    }


    /// <summary>
    /// Constructor of new Objekts
    /// </summary>
    public Ausstattung(Benutzerverwaltung.User user)
    {
      this.user=user;
      this.dbConn= user.Datenbankverbindung;
      // The row is inserted before Ausleihen exists; the new item starts with no loans.
      this.InsertNew();
      Ausleihen = new ArrayList();
    }

    /// <summary>
    /// Kopiert die angegebene Ausstattung, besitzt aber keine Ausleihen und besitzt eine neue ID
    /// </summary>
    /// <param name="kopie"></param>
    public Ausstattung(Ausstattung kopie)
    {
      // Copies data fields but not the user, loans or flags; InsertNew gives the copy its own ID
      // and row.
      this.dbConn = kopie.dbConn;

      this.Inventarnummer = kopie.Inventarnummer;
      this.Seriennummer = kopie.Seriennummer;
      this.Bezeichnung = kopie.Bezeichnung;
      this.Beschreibung = kopie.Beschreibung;
      this.Gesamtmenge = kopie.Gesamtmenge;
      this.dateKauf = kopie.dateKauf;
      this.InsertNew();

      this.Ausleihen = new ArrayList();
    }


    /// <summary>
    /// Insert new DS in Ausstattung with new ID.
    /// </summary>
    public void InsertNew()
    {
      dbConn.BeginTransaction();
      try
      {
        // The ID and the insert share one transaction, which is rolled back and the exception
        // rethrown on failure.
        this.ausstattungsID = dbConn.NextAvailableID("Ausstattung","AusstattungID");
        this.modified = true;

        string cmd = "insert into Ausstattung(AusstattungID) values("+AusstattungsID+")";

        dbConn.nonquery(cmd);
        this.isnew = true;
      }
      catch
      {
        dbConn.Rollback();
        throw;
      }

      dbConn.Commit();
    }

    /// <summary>
    /// Save this Ausstattung into Database.
    /// </summary>
    public void Save()
    {
      try 
      {
        dbConn.BeginTransaction();

        // Loans are saved first, each through Ausleihe.Save on the same connection, then the
        // item's columns; deleted loans have already left the list.
        foreach (Ausleihe ausleihe in Ausleihen)
        {
          ausleihe.Save();
        }


        dbConn.UpdateValues("Ausstattung","AusstattungID="+AusstattungsID,
          new Parameter("aInventarnummer",this.Inventarnummer),
          new Parameter("aSeriennummer",this.Seriennummer),
          new Parameter("aBezeichnung",this.Bezeichnung),
          new Parameter("aBeschreibung",this.Beschreibung),
          new Parameter("fpGesamtmenge",this.Gesamtmenge),
          new Parameter("dateKauf",this.dateKauf)          
          );
        this.dbConn.Commit();

        // Cleared only after commit; each loan's own flags are cleared by its Save.
        this.isnew=false;
        this.modified=false;
      }
      catch(Exception ex) 
      {
        dbConn.Rollback(); throw ex;
      }
    }

    public bool CheckInventarnummer(string aktNummer)
    {
      bool result = false;
      // Null counts as empty, and single quotes are doubled because the number is embedded in an
      // SQL string literal.
      string nummer = (aktNummer ?? "").Replace("'", "''");
      IList list = dbConn.getSingleColumn("select AusstattungID from Ausstattung where aInventarnummer='"+nummer+"'");
      // True when no item uses the number or one of its holders is this item; e.g. a number held
      // only by ID 7 gives true for item 7 and false for item 8.
      if (list.Count == 0)
        return true;
      foreach (string Nummer in list)
      {
        if(this.ausstattungsID==int.Parse(Nummer))
          result=true;
      }
      return result;

    }

    /// <summary>
    /// Seets the Modified-Status to true.
    /// </summary>
    public void SetModified()
    {
      this.modified = true;
    }

    public void Reject()
    {
      // A new item's row is deleted; a loaded item keeps its edited fields and only loses the
      // flag.
      if(isnew)
        Delete();

      this.modified = false;
    }
    public void Delete()
    {
      // Deletes only the item row; loan rows and the Ausleihen list are left as they are.
      dbConn.nonquery("delete from Ausstattung where AusstattungID="+this.AusstattungsID);
      isnew = false;
      deleted = true;
      modified = false;
    }


    #region IDatensatz Members

    public bool QueryEditmode()
    {
      return true;
    }

    public void LeaveEditmode()
    {
      
    }
    #endregion
  }
}
