using System;

using Fenvito;
using Fenvito.Globalization;
using WindowsControlLibrary;
using Benutzerverwaltung;

namespace PersonalModul
{
  #region Angehöriger
	/// <summary>
	/// Ein Angehöriger eines Mitarbeiters.
	/// </summary>
	public class Angehöriger
  {
    public DB_Connection dbConn;
    public Anschrift anschrift;
    readonly Personal personal;
    int angehörigeID;
    public Benutzerverwaltung.User user;

    public string Status;
    public string Vorname;
    public string Nachname;
    public string Telefon;
    public string Email;
    public FenvitoDate Geburtstag;
    public string Anmerkungen;

    bool isnew;
    bool modified;
    bool deleted;

    /// <summary>
    /// Lädt einen bestehenden Angehörigen anhand seiner ID.
    /// </summary>
    /// <param name="personal"></param>
    /// <param name="ID"></param>
    public Angehöriger(Personal personal, int ID)
    {
      this.personal = personal;
      user=personal.user;
      this.dbConn = user.Datenbankverbindung;
          
      this.angehörigeID=ID;
      try
      {
        int id;
        using(IDataReaderEx ws = dbConn.getResultReaderEx("select * from Angehoerige a where a.AngehoerID= "+AngehörigID))
        {
          if (!ws.Read())
            throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));

          this.Status=(string)ws["aStatus"];
          this.Nachname = (string)ws["aNachname"];
          this.Vorname=(string)ws["aVorname"];
          id = DB_Connection.DBToInt(ws["AnschriftID"]);
          this.Telefon=(string)ws["aTelefon"];
          this.Email=(string)ws["aEmail"];
          this.Geburtstag=ws.GetFenvitoDate("dateGebDat");
          this.Anmerkungen=(string)ws["aAnmerkungen"];                   
        }
        // The address is loaded separately after the reader is closed, using the AnschriftID read
        // from the row.
        anschrift = new WindowsControlLibrary.Anschrift(id);

        // A loaded relative is neither new nor modified.
        isnew = false;
        modified = false;
      }
      catch(Exception) 
      {
        throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des/der Angehörigen #{0}\" aufgetreten.",AngehörigID));
      }
    }

    /// <summary>
    /// Neuer Angehöriger
    /// </summary>
    /// <param name="personal"></param>
    public Angehöriger(Personal personal)
    {
      this.personal = personal;
      user=personal.user;
      this.dbConn = user.Datenbankverbindung;

      // The address is created first, because InsertNew writes its AnschriftID into the new row.
      this.anschrift = new WindowsControlLibrary.Anschrift(user);
      this.InsertNew();
    }

    /// <summary>
    /// Kopiert den gegebenen Angehörigen zum gegebenen Personal. AngehörigID wird neu vergeben.
    /// </summary>
    /// <param name="personal"></param>
    /// <param name="angehöriger"></param>
    public Angehöriger(Personal personal, Angehöriger angehöriger)
    {
      this.isnew = true;
      this.personal = personal;
      user = personal.user;
      this.dbConn = user.Datenbankverbindung;

      this.Anmerkungen = angehöriger.Anmerkungen;
      this.anschrift = new WindowsControlLibrary.Anschrift(angehöriger.anschrift);
      this.Email = angehöriger.Email;
      this.Geburtstag = angehöriger.Geburtstag;
      this.Nachname = angehöriger.Nachname;
      this.Status = angehöriger.Status;
      this.Telefon = angehöriger.Telefon;
      this.Vorname = angehöriger.Vorname;

      this.InsertNew();
    }

    #region properties
    /// <summary>
    /// Liefert die AngehörigenID.
    /// </summary>
    public int AngehörigID
    {
      get{ return angehörigeID; }
    }

    /// <summary>
    /// Status ob der Angehöriege vor dem letzten Update hinzugefügt wurde.
    /// </summary>
    public bool IsNew
    {
      get { return isnew; }
    }

    /// <summary>
    /// Status ob der Angehörige seit dem letzten Update verändert wurde.
    /// </summary>
    public bool Modified
    {
      get { return modified; }
    }

    /// <summary>
    /// Status ob diese Angehörigen seit dem letzten Update gelöscht wurde.
    /// </summary>
    public bool Deleted
    {
      get { return deleted; }
    }
    #endregion

    /// <summary>
    /// Insert new DS in Angehoerige with new ID.
    /// </summary>
    public void InsertNew()
    {
      dbConn.BeginTransaction();
      try
      {
        this.angehörigeID = dbConn.NextAvailableID("Angehoerige","AngehoerID");
        this.modified = true;

        // The row is tied to the owning employee's PersID and to this address when the ID is
        // reserved.
        string cmd = "insert into Angehoerige(AngehoerID,PersID,AnschriftID) values("+
          angehörigeID+","+personal.PersID+","+anschrift.AnschriftID+")";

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
    /// Save this Angehoerige into Database.
    /// </summary>
    public void Save()
    {        
      // The address is saved before the relative's own columns. The two writes are not wrapped in
      // a transaction here.
      anschrift.Save();
      dbConn.UpdateValues("Angehoerige","AngehoerID="+this.AngehörigID,
        new Parameter("aStatus",this.Status),
        new Parameter("aNachname",this.Nachname),
        new Parameter("aVorname",this.Vorname),
        new Parameter("aTelefon",this.Telefon),
        new Parameter("aEmail",this.Email),
        new Parameter("aAnmerkungen",this.Anmerkungen),
        new Parameter("dateGebDat",this.Geburtstag));

      this.isnew=false;
      this.modified=false;
    }

    /// <summary>
    /// Deletes this Angehoerige from DB.
    /// </summary>
    public void Delete()
    {
      dbConn.nonquery("delete from Angehoerige where AngehoerID="+angehörigeID);
      // Deleting only removes the row; the address record is left in place.
      isnew=false;
      deleted=true;
    }
  }
  #endregion

  #region Angehörige
  /// <summary>
  /// Lädt alle Angehörigen zur vorhandenen PersID aus der Tabelle Angehoerige.
  /// </summary>
  public class Angehörige
  {
    public readonly Personal personal;
    public readonly System.Collections.IList AngehörigeListe = new System.Collections.ArrayList();

    public Angehörige(Personal personal)
    {
      this.personal = personal;
      System.Collections.IList list = personal.dbConn.getSingleColumn("select AngehoerID from Angehoerige where PersID="+personal.PersID);
      // The IDs are cast to string, so this assumes getSingleColumn returns string values; any
      // other type would throw an InvalidCastException.
      foreach(string Angehöriger in list)
      {
        Angehöriger a = new Angehöriger(this.personal,int.Parse(Angehöriger));
        AngehörigeListe.Add(a);
      }
    }




    /// <summary>
    /// Save all Angehörige in database.
    /// </summary>
    public void Save()
    {
      foreach(Angehöriger angehöriger in AngehörigeListe)
      {
        angehöriger.Save();
      }

    }

    public void Delete()
    {
      // This removes every relative of the employee in a single statement and does not update the
      // objects in AngehörigeListe.
      personal.dbConn.nonquery("delete from angehoerige where PersID="+personal.PersID);
    }

    public static void Delete(int personalID)
    {
      // The static variant uses the current user's connection instead of an employee's.
      User.Current.Datenbankverbindung.nonquery("delete from angehoerige where PersID="+personalID);
    }
  }
  #endregion
}
