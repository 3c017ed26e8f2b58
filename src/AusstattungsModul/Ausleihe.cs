/*
 * Represents one loan of an equipment item as a row of table Ausleihe. A loan holds quantities,
 * dates, borrower names and a reference to either an employee (PersID) or a temporary worker
 * (LeiharbID). Creating or copying a loan inserts a row at once with only its keys; the public
 * fields then stay in memory until Save writes them. The constructors that take an Ausstattung add
 * the loan to that item's Ausleihen list, and Delete removes it again. Reject deletes a row that
 * was inserted but never saved.
 */
using System;

using Fenvito;
using Fenvito.Globalization;
using WindowsControlLibrary;
using Benutzerverwaltung;
namespace AusstattungsModul
{
	public class Ausleihe
	{
    /// <summary>
    /// Taken from the owning item or from the user; every query, update and transaction of this
    /// class runs on it.
    /// </summary>
    public DB_Connection dbConn;
    /// <summary>
    /// Set only by the (User, int) constructor; Load passes it on when it has to build the owning
    /// item itself.
    /// </summary>
    readonly User user;
    int ausleiheID;

    /// <summary>
    /// Set when this object inserted its own row and cleared by Save; while it is set, Reject
    /// deletes the row.
    /// </summary>
    bool isnew;
    bool dirty;

    /// <summary>
    /// Owning item, set by the constructors or, if still null, by Load.
    /// </summary>
    Ausstattung ausstattung;
    /// <summary>
    /// Borrower keys: Save treats a PersID of 0 as a loan to a temporary worker and stores
    /// LeiharbID instead.
    /// </summary>
    public int PersID;
    public int LeiharbID;
    public int AusstattungsID;

    public string Nachname;
    public string Vorname;
    public FenvitoDate dateAusleihe;
    public FenvitoDate dateRueckgabe;
    public FenvitoDate dateRückgabefrist;
    public string Bemerkungen;
    public bool Rückgabe = false;
    public bool Ausbuchen = false;
    /// <summary>
    /// Restmenge is subtracted from the item's stock by Ausstattung.Lagermenge; Zurück is derived
    /// from these three amounts.
    /// </summary>
    public decimal Restmenge;
    public decimal Ausgebucht;
    public decimal Gesamtmenge = 1;

    /// <summary>
    /// Filled only by Load from Personal or Leiharbeiter; new and copied loans keep 0.
    /// </summary>
    public int PersNummer = 0;
    public int LeiharbNummer = 0;

    public Ausstattung Ausstattung
    {
      get { return ausstattung; }
    }

    public decimal Zurück
    {
      get
      {
        // Amount neither remaining nor written off, e.g. Gesamtmenge 10, Restmenge 3, Ausgebucht 2
        // gives 5; it is not clamped and can go negative.
        return Gesamtmenge - Restmenge - Ausgebucht;
      }
    }

    public int AusleiheID
    {
      get { return ausleiheID; }
    }

    public bool IsNew
    {
      get { return isnew; }
    }
    bool deleted;

    public bool Deleted
    {
      get { return deleted; }
    }
    public bool Modified
    {
      get { return dirty; }
    }

    /// <summary>
    /// Erstellt eine neue Ausleihe anhand der gegebenden Ausstattung
    /// </summary>
    /// <param name="ausstattung"></param>
    public Ausleihe(Ausstattung ausstattung)
    {
      // A new loan starts as modified and new, so Reject will delete the row inserted below.
      SetModified();
      dbConn = ausstattung.dbConn;

      isnew = true;
      this.ausstattung = ausstattung;
      // Registering the loan makes it count in the item's Lagermenge and be written by
      // Ausstattung.Save.
      this.ausstattung.Ausleihen.Add(this);

      // The ID is reserved and the row inserted here without the transaction that InsertNew uses.
      ausleiheID = dbConn.NextAvailableID("Ausleihe", "AusleiheID");
      dbConn.nonquery(string.Format("insert into Ausleihe(AusleiheID,AusstattungsID)values({0},{1})", AusleiheID, ausstattung.AusstattungsID));
    }

    /// <summary>
    /// Lädt eine bestehende Ausleihe anhand ihrer AusleiheID.
    /// </summary>
    /// <param name="user"></param>
    /// <param name="ausleiheID"></param>
    public Ausleihe(User user, int ausleiheID)
    {
      this.user = user;
      dbConn = user.Datenbankverbindung;
      this.ausleiheID = ausleiheID;

      // No owner is passed in, so Load builds the Ausstattung from the row's AusstattungsID.
      Load();
    }

    /// <summary>
    /// Lädt Ausleihe anhand von ausstattung und AusleiheID und fügt sie an Liste
    /// von Ausleihen an.
    /// </summary>
    /// <param name="ausstattung"></param>
    /// <param name="ausleiheID"></param>
    public Ausleihe(Ausstattung ausstattung, int ausleiheID)
    {
      dbConn = ausstattung.dbConn;
      
      this.ausstattung = ausstattung;
      // Added before Load runs, so the item's list holds the loan even if Load throws.
      this.ausstattung.Ausleihen.Add(this);
      
      this.ausleiheID = ausleiheID;
      
      Load();
    }

    /// <summary>
    /// Kopiert die Gegebene Ausleihe. ausleiheID wird neu vergeben.
    /// </summary>
    /// <param name="kopie"></param>
    public Ausleihe(Ausleihe kopie)
    {
      // Copies data fields only; Rückgabe, Ausbuchen, PersNummer and LeiharbNummer keep their
      // defaults, and the copy is not added to the item's Ausleihen list.
      this.dbConn = kopie.dbConn;
      this.PersID = kopie.PersID;
      this.LeiharbID = kopie.LeiharbID;
      this.Vorname = kopie.Vorname;
      this.Nachname = kopie.Nachname;
      this.Ausgebucht = kopie.Ausgebucht;
      this.Restmenge = kopie.Restmenge;
      this.Gesamtmenge = kopie.Gesamtmenge;
      this.dateAusleihe = kopie.dateAusleihe;
      this.dateRueckgabe = kopie.dateRueckgabe;
      this.dateRückgabefrist = kopie.dateRückgabefrist;
      this.Bemerkungen = kopie.Bemerkungen;
      this.ausstattung = kopie.ausstattung;
      this.AusstattungsID = kopie.ausstattung.AusstattungsID;

      // The copied loan belongs to the same item as the original; the new row receives an ID
      // and the item's AusstattungsID.
      this.InsertNew();
      dbConn.UpdateValues("Ausleihe","AusleiheID="+AusleiheID,
        new Parameter("AusstattungsID",this.AusstattungsID));
    }

    /// <summary>
    /// Insert new DS in Ausleihe with new ID.
    /// </summary>
    public void InsertNew()
    {
      // Reserves the ID and inserts the row in one transaction; on failure it rolls back and
      // rethrows, otherwise it commits after the try block.
      dbConn.BeginTransaction();
      try
      {
        ausleiheID = dbConn.NextAvailableID("Ausleihe","AusleiheID");
        dirty = true;

        string cmd = "insert into Ausleihe(AusleiheID) values("+AusleiheID+")";

        dbConn.nonquery(cmd);
        // isnew is set only after the insert succeeded.
        isnew = true;
      }
      catch
      {
        dbConn.Rollback();
        throw;
      }

      dbConn.Commit();
    }

    /// <summary>
    /// Lädt alle für diese Ausleihe relevanten Daten aus der Datenbank in das Objekt.
    /// </summary>
    public void Load()
    {
      try
      { 
        // A missing row throws below and ends up as the wrapped load error.
        using (IDataReaderEx ws = dbConn.getResultReaderEx("select * from Ausleihe a where a.ausleiheID = "+AusleiheID))
        {
          if (!ws.Read())
            throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));

          AusstattungsID = DB_Connection.DBToInt(ws["AusstattungsID"]);
          PersID = ws.GetNullsafeInt("PersID");
          LeiharbID = ws.GetNullsafeInt("LeihArbID");

          Nachname = ws["aNachname"] as string;
          Vorname = ws["aVorname"] as string;
          // Hard casts: a NULL quantity fails here and surfaces as the wrapped error.
          Gesamtmenge = (decimal)ws["fpGesamtmenge"];
          Ausgebucht = (decimal)ws["fpAusgebucht"];
          Restmenge = (decimal)ws["fpRestmenge"];

          this.Bemerkungen = ws["aBemerkungen"] as string; 
          this.dateAusleihe = ws.GetFenvitoDate("dateAusleihe");
          this.dateRueckgabe = ws.GetFenvitoDate("dateRueckgabe");
          this.dateRückgabefrist = ws.GetFenvitoDate("dateRueckgabefrist");                 
        }
        // Only the (User, int) constructor reaches this point without an owner; the new
        // Ausstattung loads its own Ausleihe objects for its loans.
        if(ausstattung == null)
          ausstattung = new Ausstattung(user, AusstattungsID);

        // Only one number is looked up, and an employee wins if both keys are set; int.Parse
        // throws if Nummer is not numeric.
        if(PersID != 0)
          PersNummer = int.Parse(dbConn.gettext("select Nummer from Personal where PersID="+PersID));
        else if (LeiharbID != 0)
          LeiharbNummer = int.Parse(dbConn.gettext("select Nummer from Leiharbeiter where LeihArbID="+LeiharbID));
      }
      catch(Exception) 
      {
        // Any failure, including the not-found case, becomes this translated message naming the
        // loan ID; the original exception is not attached.
        throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Ausleihe #{0}\" aufgetreten.",ausleiheID));
      }
    }

    /// <summary>
    /// Save this Ausleihe into Database.
    /// </summary>
    public void Save()
    {
      try 
      {
        // Writes the common columns, then the borrower keys. With PersID 0, PersID is set to NULL
        // and LeiharbID is written, even when it is 0. With PersID set and LeiharbID 0, the
        // reverse happens. With both set, neither key is written.
        dbConn.BeginTransaction();
        
        //Gemeinsame Daten anlegen, unabhängig von Leihart
        dbConn.UpdateValues("Ausleihe","AusleiheID="+AusleiheID,
          new Parameter("aNachname",this.Nachname),
          new Parameter("aVorname",this.Vorname),
          new Parameter("fpGesamtmenge",this.Gesamtmenge),
          new Parameter("fpAusgebucht",this.Ausgebucht),
          new Parameter("fpRestmenge",this.Restmenge),
          new Parameter("dateAusleihe",this.dateAusleihe),
          new Parameter("dateRueckgabe",this.dateRueckgabe),
          new Parameter("dateRueckgabefrist",this.dateRückgabefrist),
          new Parameter("aBemerkungen",this.Bemerkungen));

        //Daten je nach Leihart übergeben
        if(PersID == 0)
          dbConn.UpdateValues("Ausleihe","AusleiheID=" + AusleiheID,
            new Parameter("PersID", null),
            new Parameter("LeihArbID", this.LeiharbID));
        else if(LeiharbID == 0)
          dbConn.UpdateValues("Ausleihe","AusleiheID=" + AusleiheID,
            new Parameter("PersID", this.PersID),
            new Parameter("LeihArbID", null));
        this.dbConn.Commit();

        // Flags are cleared only after a successful commit.
        this.isnew=false;
        this.dirty=false;
      }
      catch(Exception ex) 
      {
        // Rolls back the whole save and rethrows, leaving IsNew and Modified unchanged.
        dbConn.Rollback(); throw ex;
      }
    }

    public void Delete()
    {
      // Deletes the row at once, without a transaction, and marks the object as deleted.
      this.dirty = false;
      this.deleted = true;
      dbConn.nonquery("delete from Ausleihe where AusleiheID="+this.AusleiheID);
      // Delete needs an owning item; every constructor sets one.
      ausstattung.Ausleihen.Remove(this);
    }

    /// <summary>
    /// Only a loan that was inserted but never saved is deleted; a loaded loan just loses the flag
    /// and keeps its edited fields.
    /// </summary>
    public void Reject()
    {
      this.dirty = false;
      if(isnew)
        this.Delete();
    }

    /// <summary>
    /// Writing public fields does not set the flag, so callers must call this after editing.
    /// </summary>
    public void SetModified()
    {
      this.dirty = true;
    }
	}
}
