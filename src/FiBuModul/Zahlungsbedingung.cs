/*
 * Represents one row of the Zahlungsbedingungen table: skonto days and rates, net days, a name, a
 * description and a multilingual text. The public constructors either insert a new row at once
 * inside a transaction, taking a running number as the Matchcode, or read an existing row through
 * Load. Changes are written back by Save, which fills an empty Bezeichnung from the terms first.
 * QueryEditmode takes a row lock through DataRowLocker and reloads the row. Delete removes the
 * row, or marks it hidden when a constraint blocks the delete.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using WindowsControlLibrary;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace FiBuModul
{
  public class Zahlungsbedingung : ILockableDatensatz
  {
    [FenvitoNonSerialisable]
    public DB_Connection dbConn;
    [FenvitoNonSerialisable]
    public readonly User User;
    
    private DataRowLocker rowVersionInfo;
    private bool isnew, deleted, modified;
    /// <summary>
    /// Zero means visible and any other value means hidden; Hide stores the next available number
    /// from the bhidden column rather than a fixed flag.
    /// </summary>
    private int hidden;
    private MehrsprachenText mehrsprachenText;

    public int ZahlungsbedingungenID;
    public string Matchcode;
    public int SkontoTage;
    public decimal SkontoSatz;
    public int SkontoTage2;
    public decimal SkontoSatz2;
    public int NettoTage;
    public string Beschreibung;
    public string Bezeichnung;
    private LaufendeNummer lfdnr;

    public bool Hidden
    {
      get
      {
        return (hidden == 0) ? false : true;
      }
    }

    public MehrsprachenText MehrsprachenText
    {
      get
      {
        // For the entry in the client's language (User.Mandant.SprachID), an empty or null Text is
        // filled from its Rtf, which changes the stored entry; the same object is returned either
        // way.
        foreach (SprachText t in mehrsprachenText.Texte)
        {
          if (t.SprachID == User.Mandant.SprachID)
          {
            if (t.Text == "" || t.Text == null)
            {
              t.Text = Converter.ConvertRtfToText(t.Rtf);
              return mehrsprachenText;
            }
          }
        }
        return mehrsprachenText;
      }
      set
      {
        mehrsprachenText = value;
      }
    }

    public LaufendeNummer LaufendeNummer
    {
      get
      {
        return lfdnr;
      }
    }

    /// <summary>
    /// The row is inserted immediately with only ID, Matchcode and bHidden=0; the other columns get
    /// their values on the first Save, which also stores the running number.
    /// </summary>
    public Zahlungsbedingung (User user)
    {
      User = user;
      dbConn = user.Datenbankverbindung;
      try
      {
        dbConn.BeginTransaction();
        modified = true;
        isnew = true;
        lfdnr = new LaufendeNummer (dbConn, false, "zahlungsbedingungen", "aMatchcode", " 1=1 ");
        Matchcode = lfdnr.Nummer;
        mehrsprachenText = new MehrsprachenText (user);
        InsertNew();
        dbConn.Commit();
        // The locker needs the ID assigned by InsertNew, so it is created only after the insert.
        rowVersionInfo = CreateDataRowLocker();
      }
      catch (Exception ex)
      {
        dbConn.Rollback();
        throw ex;
      }
    }

    /// <summary>
    /// Leaves every field empty and creates no locker; LadenOderErstellen fills it through Load.
    /// </summary>
    private Zahlungsbedingung (User user, bool priv)
    {
      User = user;
      dbConn = user.Datenbankverbindung;
    }

    public Zahlungsbedingung (Zahlungsbedingung aktZahlungsbedingung)
    {
      User = aktZahlungsbedingung.User;
      dbConn = aktZahlungsbedingung.dbConn;
      try
      {
        modified = true;
        isnew = true;
        dbConn.BeginTransaction();
        lfdnr = new LaufendeNummer (dbConn, false, "zahlungsbedingungen", "aMatchcode", " 1=1 ");
        mehrsprachenText = new MehrsprachenText (User);
        Matchcode = lfdnr.Nummer;
        InsertNew();
        // Only these values are carried over, and only in memory; they reach the database on the
        // next Save.
        SkontoTage = aktZahlungsbedingung.SkontoTage;
        NettoTage = aktZahlungsbedingung.NettoTage;
        SkontoSatz = aktZahlungsbedingung.SkontoSatz;
        Beschreibung = aktZahlungsbedingung.Beschreibung;
        Bezeichnung = aktZahlungsbedingung.Bezeichnung;
        rowVersionInfo = CreateDataRowLocker();
        dbConn.Commit();
      }
      catch (Exception ex)
      {
        dbConn.Rollback();
        throw ex;
      }
    }

    public Zahlungsbedingung (User user, string matchcode)
    {
      User = user;
      dbConn = user.Datenbankverbindung;
      // Single quotes are doubled so the matchcode stays inside the SQL literal; null is treated
      // as an empty string.
      Load ("amatchcode = '" + (matchcode ?? "").Replace ("'", "''") + "'");
      rowVersionInfo = CreateDataRowLocker();
    }

    public Zahlungsbedingung (User user, int ZahlungsbedingungenID)
    {
      User = user;
      dbConn = user.Datenbankverbindung;
      Load ("ZBEDID=" + ZahlungsbedingungenID);
      rowVersionInfo = CreateDataRowLocker();
    }

    /// <summary>
    /// The condition is appended to the query verbatim. Only the first matching row is read, and a
    /// missing row raises the ApplicationException that LadenOderErstellen relies on. Numbers go
    /// through ToString and Parse, so they follow the current culture. The text object is built
    /// after the reader is closed.
    /// </summary>
    private void Load (string bedingung)
    {
      int textID;
      using (IDataReaderEx MyReader2 = dbConn.getResultReaderEx ("select * from Zahlungsbedingungen where " + bedingung))
      {
        if (!MyReader2.Read())
        {
          throw new ApplicationException (Sprachtools.Translate ("Die Zahlungsbedingung konnte nicht gefunden werden"));
        }
        
        Matchcode = MyReader2["aMatchcode"].ToString();
        SkontoTage = int.Parse (MyReader2["SkontoTage"].ToString());
        NettoTage = int.Parse (MyReader2["NettoTage"].ToString());
        SkontoSatz = decimal.Parse (MyReader2["fpskonto"].ToString());
        SkontoTage2 = int.Parse (MyReader2["SkontoTage2"].ToString());
        SkontoSatz2 = decimal.Parse (MyReader2["fpskonto2"].ToString());
        Beschreibung = MyReader2["aBeschreibung"].ToString();
        ZahlungsbedingungenID = MyReader2.GetInt32("ZBedID");
        Bezeichnung = MyReader2.GetString("aBezeichnung");
        hidden = MyReader2.GetInt32("bHidden");

        textID = MyReader2.GetNullsafeInt("TextID");
      }
      mehrsprachenText = new MehrsprachenText (User, textID);
    }

    /// <summary>
    /// Looks the term up by Bezeichnung. If none exists, it creates and saves a new record from the
    /// string arguments.
    /// </summary>
    public static Zahlungsbedingung LadenOderErstellen (User user, string bezeichnung, string netto, string ssatz1, string stage1, string ssatz2, string stage2)
    {
      Zahlungsbedingung o = new Zahlungsbedingung (user, true);
      try
      {
        o.Load ("aBezeichnung = '" + (bezeichnung ?? "").Replace ("'", "''") + "'");
      }
      catch (ApplicationException)
      {
        //kenn ich nicht, muss ich wohl anlegen

        char s2 = '.';
        char s1 = ',';
        {
          // Probes the current culture: if "1.1" parses to about 11, the dot is a group separator.
          // In that case dots in the rate strings become commas ("2.5" to "2,5"); otherwise commas
          // become dots ("2,5" to "2.5").
          decimal testi = decimal.Parse ("1.1");
          if (testi > 10.9M && testi < 11.1M)
          {
            s2 = ',';
            s1 = '.';
          }
        }

        o = new Zahlungsbedingung (user);

        // Each value is parsed on its own, and a FormatException leaves that field at 0.
        try { o.SkontoTage = int.Parse (stage1); } catch (FormatException) { }
        try { o.SkontoSatz = decimal.Parse (ssatz1.Replace (s1, s2)); }  catch (FormatException) { }

        try { o.SkontoTage2 = int.Parse (stage2); } catch (FormatException) { }
        try { o.SkontoSatz2 = decimal.Parse (ssatz2.Replace (s1, s2)); } catch (FormatException) { }

        try { o.NettoTage = int.Parse (netto); } catch (FormatException) { }
        o.Bezeichnung = bezeichnung;
        // Save fills an empty Bezeichnung via ApplyFormat and stores the running number, because
        // the record is new.
        o.Save();
      }
      return o;
    }

    private void InsertNew()
    {
      // Takes the next free ZBEDID from the database; the remaining columns are written later by
      // Save.
      ZahlungsbedingungenID = dbConn.NextAvailableID ("Zahlungsbedingungen", "ZBEDID");
      dbConn.InsertValues ("Zahlungsbedingungen", new Parameter ("ZBEDID", ZahlungsbedingungenID), new Parameter ("aMatchcode", Matchcode), new Parameter ("bHidden", 0));
    }

    private string AddTage (int tage)
    {
      if (tage == 1)
      {
        return "1 Tag";
      }
      else
      {
        return tage + " Tage";
      }
    }

    /// <summary>
    /// Example: NettoTage 30, SkontoTage 10, SkontoSatz 2, SkontoTage2 0, SkontoSatz2 0 gives "30
    /// Tage Netto, 10 Tage 2% Skonto / 0 Tage 0% Skonto".
    /// </summary>
    private string Format()
    {
      return AddTage (NettoTage) + " Netto, " +
                   AddTage (SkontoTage) + " " + SkontoSatz + "% Skonto / " +
                   AddTage (SkontoTage2) + " " + SkontoSatz2 + "% Skonto";
    }

    public void ApplyFormat()
    {
      // Only an empty string triggers this; a null Bezeichnung is left as it is.
      if (Bezeichnung == "")
      {
        Bezeichnung = Format();
      }
    }

    /// <summary>
    /// Runs its own transaction around Save, so the nonzero hidden value is written together with
    /// the other fields.
    /// </summary>
    private void Hide()
    {
      dbConn.BeginTransaction();
      hidden = dbConn.NextAvailableID ("Zahlungsbedingungen", "bhidden");
      Save();
      dbConn.Commit();
    }

    /// <summary>
    /// Matchcode, Beschreibung and the text are not touched. Nothing is saved and the modified flag
    /// is not set.
    /// </summary>
    public void WerteÜbernehmen (Zahlungsbedingung zahlungsbedingung)
    {
      SkontoTage = zahlungsbedingung.SkontoTage;
      SkontoSatz = zahlungsbedingung.SkontoSatz;
      SkontoTage2 = zahlungsbedingung.SkontoTage2;
      SkontoSatz2 = zahlungsbedingung.SkontoSatz2;
      NettoTage = zahlungsbedingung.NettoTage;
      Bezeichnung = zahlungsbedingung.Bezeichnung;
    }

    public static Zahlungsbedingung GetStandardZBedingung (User user)
    {
      // The standard payment term is the row with ZBEDID 1, which Delete refuses to remove.
      return new Zahlungsbedingung (user, 1);
    }

    #region IDatensatz-Interface

    public int ID
    {
      get
      {
        return ZahlungsbedingungenID;
      }
    }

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

    public void SetModified()
    {
      modified = true;
    }

    /// <summary>
    /// ApplyFormat runs before the transaction. The text is saved first so that its ID can be
    /// written into TextID. The flags are reset only after the commit, so a failed save leaves the
    /// record new or modified.
    /// </summary>
    public void Save()
    {
      try
      {
        ApplyFormat();
        dbConn.BeginTransaction();
        mehrsprachenText.Save();
        dbConn.UpdateValues ("Zahlungsbedingungen", "ZBEDID=" + ZahlungsbedingungenID,
          new Parameter ("aMatchcode", Matchcode),
          new Parameter ("aBezeichnung", Bezeichnung),
          new Parameter ("SkontoTage", SkontoTage),
          new Parameter ("NettoTage", NettoTage),
          new Parameter ("fpskonto", SkontoSatz),
          new Parameter ("SkontoTage2", SkontoTage2),
          new Parameter ("fpskonto2", SkontoSatz2),
          new Parameter ("TextID", DB_Connection.NullsafeInt (mehrsprachenText.ID)),
          new Parameter ("aBeschreibung", Beschreibung),
          new Parameter ("bHidden", hidden)
        );
        if (IsNew)
        {
          lfdnr.Save();
        }
        dbConn.Commit();
        isnew = false; modified = false;
      }
      catch (FenvitoDuplicateEntryException e)
      {
        dbConn.Rollback();
        // A duplicate key, such as a Matchcode already in use, is reported as a translated message
        // with the original exception as inner exception.
        throw new ApplicationException(Sprachtools.Translate("Die Nummer war schon vorhanden."), e);
      }
      catch (Exception e)
      {
        dbConn.Rollback();
        throw e;
      }
    }

    public static void Delete (int zbedID)
    {
      // Uses the connection of User.Current rather than an instance connection, and opens no
      // transaction of its own.
      User.Current.Datenbankverbindung.nonquery ("delete from Zahlungsbedingungen where ZBEDID=" + zbedID);
    }

    public void Delete()
    {
      if (ZahlungsbedingungenID == 1)
      {
        throw new ApplicationException(Sprachtools.Translate("Die Standardzahlungsbedingung darf nicht gelöscht werden."));
      }
      else if (Deleted)
      {
        throw new ApplicationException (Sprachtools.Translate ("Diese Zahlungsbedingung ist bereits gelöscht."));
      }
      // Takes the row lock and reloads the row before deleting; a lock held elsewhere raises the
      // ApplicationException from QueryEditmode.
      QueryEditmode();
      try
      {
        dbConn.BeginTransaction();
        Delete (ZahlungsbedingungenID);
        MehrsprachenText.Delete();
        dbConn.Commit();
        deleted = true;
      }
      catch (FenvitoConstraintException)
      {
        // A referencing row blocks the delete, so the record is hidden instead; deleted stays
        // false.
        dbConn.Rollback();
        Hide();
        LeaveEditmode();
      }
      catch (Exception)
      {
        dbConn.Rollback();
        LeaveEditmode();
        throw;
      }
    }

    /// <summary>
    /// A new record already exists as a row from its constructor, so rejecting it deletes that row.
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

    public bool QueryEditmode()
    {
      try
      {
        // When the lock is granted, the fields are reloaded so that edits start from the current
        // database values.
        bool editiermodus = rowVersionInfo.QueryEditmode();
        if (editiermodus == true)
        {
          Load ("ZBEDID=" + ID);
        }
        return editiermodus;
      }
      catch (EditmodeFailedException ex)
      {
        // The name of the user who holds the lock is filled into the placeholder.
        string msg = "Diese Zahlungsbedingungn kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird.";

        throw new ApplicationException(Sprachtools.Translate( msg, ex.User.VollName));
      }
    }

    public bool Editiermodus
    {
      get
      {
        return rowVersionInfo.Editiermodus;
      }
    }

    public void LeaveEditmode()
    {
      // rowVersionInfo stays null for a record returned by the lookup path of LadenOderErstellen,
      // which never creates a locker.
      if (rowVersionInfo != null)
      {
        rowVersionInfo.LeaveEditmode();
      }
    }

    private DataRowLocker CreateDataRowLocker()
    {
      return new DataRowLocker (User, "Zahlungsbedingungen", "ZBEDID", ID);
    }

    public override string ToString()
    {
      return Bezeichnung;
    }
  }
}
