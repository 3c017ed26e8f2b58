/*
 * Builds, reloads, saves and deletes one dunning proposal row per business partner in the
 * Mahnvorschlag table, with the proposal ID taken from the partner's ID. The four-argument
 * constructor sums the partner's open items from a caller-supplied query through MahnungDaten,
 * picks the next dunning level with its text and fee, and inserts the row. The two-argument
 * constructor reads an existing row through Load instead. Both end with a DataRowLocker keyed on
 * KundenID, which backs Editiermodus, QueryEditmode and LeaveEditmode, and Save calls Modify on it
 * after writing. The static UpdateOP recomputes dunning flags and interest on the open items of
 * one partner type, and DeleteAll empties the proposal table.
 */
using System;
using System.Data;
using System.Text;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Stammdaten;
using Stammdaten.Länder;
using Fenvito.Globalization;
using FiBuModul;
using GeschäftspartnerModul;
using FormularModul;
using WährungsModul;

namespace MahnwesenModul
{
  public class MahnVorschlag : ILockableDatensatz
  {
    private DB_Connection dbConn;
    private User user;
    private DataRowLocker rowVersionInfo;
    public DateTime DatumAktMahn;
    public DateTime DatumZahlungsziel;
    /// <summary>
    /// Starts at -1 until the constructor or Load sets it; the Ansprechpartner getter loads a
    /// contact only for an ID that DatensatzToolkit.IsValidID accepts.
    /// </summary>
    private int AnspID = -1;
    /// <summary>
    /// Filled lazily by the DatumLtzBuch getter when still null, or directly through its setter, as
    /// Load does.
    /// </summary>
    private FenvitoDate datumLtzBuch;

    private decimal gebühr;

    /// <summary>
    /// New proposals use firma.ID here; Load reads it back from MVorschlagID.
    /// </summary>
    private int mahnVorschlagID;
    private Ansprechpartner ansp;
    public int AnschriftID;
    private Geschäftspartner firma;
    /// <summary>
    /// Set only in MahnungDaten, so a proposal built by Load leaves it null.
    /// </summary>
    private MahnStufe aktMahnStufe;
    /// <summary>
    /// Holds the chosen level's MahnStufeNr, while the insert writes MaxMahnStufeOPs + 1 to the
    /// Mahnstufe column.
    /// </summary>
    public int MahnStufe;
    public string Firmenname;
    public bool Mahnstatus;
    public int MaxMahnStufeOPs;
    public int AnzahlOPs;
    public decimal ZinsenOPs;
    public decimal BetragOPs;
    private string mahnText;
    private bool modified;
    private bool isNew;      

    /// <summary>
    /// Currency of the open items, compared with the client's currency to decide whether the fee
    /// must be converted.
    /// </summary>
    private int währungID;

    /// <summary>
    /// The list argument is a SQL query run by MahnungDaten, and tage is the number of days from
    /// today to the payment deadline.
    /// </summary>
    public MahnVorschlag(User user, Geschäftspartner firma, string list, int tage)
    {
      this.user = user;
      this.dbConn = user.Datenbankverbindung;
      this.firma = firma;

      // Must come before MahnungDaten, because that method reads Ansprechpartner to choose the
      // text language.
      this.AnspID = this.MahnAnsp(firma);

      // The date comes from the database connection, not the local clock.
      DateTime today = user.Datenbankverbindung.GetDate();

      this.MahnungDaten(list);
      // With a dunning contact, the name is its two company lines joined by a space, otherwise the
      // partner's own company name.
      this.Firmenname = this.Ansprechpartner == null ? firma.Firmenname : this.Ansprechpartner.FirmBez1 + " " + this.Ansprechpartner.FirmBez2;
      this.AnschriftID = this.Ansprechpartner != null ? this.Ansprechpartner.Anschrift.ID : firma.Anschrift.ID;
      this.mahnVorschlagID = firma.ID;

      // With no open items MaxMahnStufeOPs stays 0, so the Mahnstufe column gets 1, while the
      // MahnStufe field holds level 0's number. With tage = 14 the deadline is today plus 14 days.
      this.dbConn.InsertValues("Mahnvorschlag",
        new Parameter("MVorschlagID"    , mahnVorschlagID),
        new Parameter("KundenID"        , firma.ID),
        new Parameter("dateAktMahn"     , today),
        new Parameter("dateZahlungsziel", today.AddDays(tage)),
        new Parameter("AnspID"          , this.Ansprechpartner),
        new Parameter("AnschriftID"     , this.AnschriftID),
        new Parameter("Mahnstufe"       , this.MaxMahnStufeOPs + 1),
        new Parameter("aFirma"          , Firmenname),
        new Parameter("fpBetrag"        , this.BetragOPs),
        new Parameter("fpZinsen"        , this.ZinsenOPs),
        new Parameter("AnzahlOP"        , this.AnzahlOPs),
        new Parameter("dateLtzBuch"     , this.DatumLtzBuch),
        new Parameter("fpGebuehr"       , this.Gebühr),
        new Parameter("bMahnstatus"     , this.Mahnstatus),
        new Parameter("aText"           , this.mahnText)
      );

      // The locker is created only after the row exists, keyed by the same partner ID.
      this.rowVersionInfo = this.CreateRowVersionInfo();

    }

    /// <summary>
    /// Loads the partner's existing proposal; Load throws an ApplicationException if there is none.
    /// </summary>
    public MahnVorschlag(User user, Geschäftspartner firma)
    {
      this.user = user;
      this.dbConn = user.Datenbankverbindung;
      this.firma = firma;
      this.Load();
    }

    public int ID
    {
      get 
      {
        return this.mahnVorschlagID;
      }
    }

    public string MahnText
    {
      get { return this.mahnText; }
      set { this.mahnText = value; }
    }

    public Ansprechpartner Ansprechpartner
    {
      get
      {

        if (this.ansp == null && DatensatzToolkit.IsValidID(this.AnspID))
        {   // Wenn der Ansprechpartner noch nicht geladen wurde und die ID > 0 ist, dann wird der Ansprechpartner geladen
          this.ansp = new Ansprechpartner(this.user, this.AnspID);
        }

        return this.ansp; 
      }
      set
      {
        // The key follows the pick, so that a cleared contact person is not loaded again on Save.
        this.ansp = value;
        this.AnspID = value == null ? 0 : value.ID;
      }
    }

    public decimal Gebühr
    {
      get { return this.gebühr; }
      set { this.gebühr = value; }   
    }

    public DateTime DatumLtzBuch
    {
      get 
      {
        // Only when no date is held yet does it ask the database for the latest booking document
        // date. The query joins bookings to ledger accounts with eFunktion=3 on either the debit
        // or the credit side.
        if (this.datumLtzBuch == null)
        {
          string s;

          s = this.dbConn.gettext("select MAX(dateBelegDatum) from buchung b left join sachkonto sk on sk.nummer =  b.kontosoll or sk.nummer =  b.kontohaben where eFunktion=3");

          if (!(s == null))
          {
            this.datumLtzBuch = new FenvitoDate(DB_Connection.DBStringToDate(s));
          }
          else
          {
            // When the query yields null, the database's current date is used instead.
            this.datumLtzBuch = new FenvitoDate(user.Datenbankverbindung.GetDate());
          }
        }

        return this.datumLtzBuch.Date;
      }
      set
      {
        this.datumLtzBuch = new FenvitoDate(value);
      }
    }

    public Geschäftspartner Firma
    {
      get { return this.firma; }
    }

    public Anschrift Anschrift
    {
      get
      {
        // Builds a new Anschrift from AnschriftID on every call.
        return new Anschrift(this.AnschriftID);
      }
    }

    private void Load()
    {

      // lade den Mahnvorschlag

      using (IDataReaderEx reader = this.dbConn.getResultReaderEx(
        "SELECT * FROM mahnvorschlag WHERE KundenID="+this.firma.ID))
      {
        if (!reader.Read())
          throw new ApplicationException(Sprachtools.Translate("Der MahnVorschlag konnte nicht gefunden werden"));

        this.mahnVorschlagID    = reader.GetInt32("MVorschlagID");

        // Going through the setter fills datumLtzBuch, so the lazy query in the getter is skipped
        // afterwards.
        this.DatumLtzBuch       
          = DB_Connection.DBStringToDateTime(reader["dateLtzBuch"].ToString());
          
        this.DatumAktMahn       
          = DB_Connection.DBStringToDateTime(reader["dateAktMahn"].ToString());
          
        this.DatumZahlungsziel  
          = DB_Connection.DBStringToDateTime(reader["dateZahlungsziel"].ToString());

        this.BetragOPs          = reader.GetDecimal("fpBetrag");
        this.ZinsenOPs          = reader.GetDecimal("fpZinsen");
        this.Gebühr             = reader.GetDecimal("fpGebuehr");

        this.AnspID             = DB_Connection.DBToInt(reader["AnspID"]);
        this.AnschriftID        = DB_Connection.DBToInt(reader["AnschriftID"]);
        this.MahnStufe          = reader.GetInt32("Mahnstufe");

        this.AnzahlOPs          = reader.GetInt32("AnzahlOP");
        this.Firmenname         = reader.GetString("aFirma");

        this.Mahnstatus         = reader.GetBoolean("BMahnstatus");
        this.mahnText            = reader.GetString("aText");

      }//using

      // Recreated after every load so that locking refers to the row just read.
      this.rowVersionInfo = this.CreateRowVersionInfo();

    }

    /// <summary>
    /// Overwrites every editable column of the row keyed by mahnVorschlagID. Reading
    /// Ansprechpartner or DatumLtzBuch here can trigger their lazy loads.
    /// </summary>
    public void Save()
    {
      this.dbConn.UpdateValues("Mahnvorschlag",
        "MVorschlagId = " + this.mahnVorschlagID,
        new Parameter("dateAktMahn"     , this.DatumAktMahn),
        new Parameter("dateZahlungsziel", this.DatumZahlungsziel),
        new Parameter("AnspID"          , this.Ansprechpartner),
        new Parameter("AnschriftID"     , this.AnschriftID),
        new Parameter("aFirma"          , this.Firmenname),
        new Parameter("dateLtzBuch"     , this.DatumLtzBuch),
        new Parameter("Mahnstufe"       , this.MahnStufe),
        new Parameter("fpBetrag"        , this.BetragOPs),
        new Parameter("fpZinsen"        , this.ZinsenOPs),
        new Parameter("AnzahlOP"        , this.AnzahlOPs),        
        new Parameter("fpGebuehr"       , this.Gebühr),
        new Parameter("BMahnstatus"     , this.Mahnstatus),
        new Parameter("aText"           , this.mahnText)
      );

      this.rowVersionInfo.Modify();
      this.modified = false;
    }

    public void Delete()
    {
      // Removes only this proposal's row; the lock object and fields stay as they are.
      this.dbConn.nonquery("delete from mahnvorschlag where MVorschlagID =" + this.ID);
    }

    public void Reject()
    {
      // Only a proposal flagged through IsNew is deleted; any other proposal just has its modified
      // flag cleared.
      if (this.isNew)
      {
        this.modified = false;
        this.Delete();
      }
      this.modified = false;
    }

    private int MahnAnsp(Geschäftspartner firma)
    {
      // Takes the first contact of the partner with bMahnung set. It uses User.Current's
      // connection rather than dbConn, and int.Parse throws if the value is not numeric.
      string s = User.Current.Datenbankverbindung.gettext("select anspID from ansprechpartner where bMahnung > 0 and KundenID=" + firma.ID + " limit 1");

      if (s != null)
      {
        return int.Parse(s);
      }
      else
        return 0;
    }


    /// <summary>
    /// The list query must return the columns anzahl, Stufe, Zinsen, Restbetrag and WaehrungID;
    /// only its first row is read.
    /// </summary>
    public void MahnungDaten(string list)
    {

      //eigenen/welt-abhngige defaults einstellen
      try
      {
        // Zero defaults remain when the query returns no row, which then leads to level 0, no fee
        // and Mahnstatus false.
        this.AnzahlOPs = 0;
        this.MaxMahnStufeOPs = 0;
        this.ZinsenOPs = 0.0m;
        this.BetragOPs = 0.0m;

        //Theoretisch nicht nötig, da auch von Buchungswährung...
        this.währungID = User.Current.Mandant.WährungID;

        using (IDataReaderEx reader = this.dbConn.getResultReaderEx(list))
        {
          if (reader.Read())
          {

              this.AnzahlOPs = reader.GetInt32("anzahl");
              this.MaxMahnStufeOPs = reader.GetInt32("Stufe");
              this.ZinsenOPs = FMath.Round(reader.GetDecimal("Zinsen"));
              this.BetragOPs = FMath.Round(reader.GetDecimal("Restbetrag"));
              this.währungID = reader.GetInt32("WaehrungID");
          }     

        }//using

        // Open items advance one level past their highest current level. For example, items whose
        // highest level is 2 give level 3, and no open items give level 0.
        this.aktMahnStufe = (AnzahlOPs > 0) ? new MahnStufe(user, MaxMahnStufeOPs + 1) : new MahnStufe(user, 0);

        // The text language is the contact's language, else the language of the partner's country,
        // else the client's. An empty text in the first two cases also falls back to the client's
        // language.
        if (this.Ansprechpartner != null && DatensatzToolkit.IsValidID(this.Ansprechpartner.SprachID))
        {
          this.mahnText = this.aktMahnStufe.MahnText[this.Ansprechpartner.SprachID];

          if (this.mahnText == "")
          {
            this.mahnText = this.aktMahnStufe.MahnText[User.Current.Mandant.SprachID];
          }
        }
        else if (firma.Anschrift != null && DatensatzToolkit.IsValidID(firma.Anschrift.LandID))
        {
          Land Lt = new Land(firma.Anschrift.LandID);
          this.mahnText = this.aktMahnStufe.MahnText[Lt.SpracheID];

          if (this.mahnText == "")
          {
            this.mahnText = this.aktMahnStufe.MahnText[User.Current.Mandant.SprachID];
          }
        }
        else
        {
          this.mahnText = this.aktMahnStufe.MahnText[User.Current.Mandant.SprachID];
        }

        // A proposal is marked for dunning exactly when it has open items.
        this.Mahnstatus = AnzahlOPs > 0;

        if (this.währungID != User.Current.Mandant.WährungID)
        {
          Währung währung = Währung.GetByID(this.währungID);
          // For foreign-currency items the level's fee is multiplied by the currency's rate and
          // rounded; a fee of 5.00 at a rate of 1.1 gives 5.50.
          this.Gebühr = AnzahlOPs > 0 ? FMath.Round(this.aktMahnStufe.Gebühr * währung.Kurs) : 0;
        }
        else
        {
          this.Gebühr = AnzahlOPs > 0 ? this.aktMahnStufe.Gebühr : 0;
        }

        // MahnStufeNr of the level chosen above, so 0 when there are no open items.
        this.MahnStufe = this.aktMahnStufe.MahnStufeNr;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    public bool IsNew
    {
      get
      {
        return this.isNew;      
      }
      set
      {
        this.isNew = value;    
      }
    }

    public void SetModified()
    {
      this.modified = true;
    }
    public bool Modified
    {
      get { return this.modified; }
    }
    #region Locking sachen

    /// <summary>
    /// Erstellt ein DataRowLocker Objekt für den Mahnvorschlag
    /// </summary>
    /// <returns></returns>
    private DataRowLocker CreateRowVersionInfo()
    {
      // The lock targets table MahnVorschlag, column KundenID, with value firma.ID.
      return new DataRowLocker(this.user, "MahnVorschlag", "KundenID", this.firma.ID);
    }
    public bool Editiermodus
    {
      get
      {
        return this.rowVersionInfo.Editiermodus;
      }
    }
    public void LeaveEditmode()
    {
      this.rowVersionInfo.LeaveEditmode();
    }
    public bool QueryEditmode()
    {
      try
      {
        // When the lock is obtained, the row is reloaded so that editing starts from the stored
        // values.
        if (this.rowVersionInfo.QueryEditmode())
        {
          this.Load();
          return true;
        }
        return false;
      }
      catch (EditmodeFailedException e)
      {
        // A lock held by another user surfaces as an ApplicationException naming that user.
        throw new ApplicationException(Sprachtools.Translate("Der Vorschlag kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", e.User.VollName));
      }
    }

    #endregion

    #region static Methoden

    /// <summary>
    /// Aktualisiert die OPs von allen Kunden, deren OPs nicht im Sammellastschrifteinzug sind
    /// </summary>
    public static void UpdateOP(User user,GeschäftspartnerTyp typ)
    {
      try
      {
        FiBuParameter fiBuParameter = FiBuParameter.GetFibuParameter(user);

        // Rechnungsdatum bzw. Fälligkeitsdatum oder Mahnungsdatum prüfen
        // um in den nächsten Mahnlauf aufgenommen zu werden.
        // Zuvor prüfen,ob evtl. noch Neufälligkeit in Stunden ansteht,dann
        // muss beim letztenmal Mahnstatus auf 0 gesetzt werden.
        // Kulanztage OP > Kulanztage Mahnstufe!!

        DateTime current = user.Datenbankverbindung.GetDate();

        bool mahnstatus    = true;
        bool mahnvorschlag = true;
        bool stunden       = false;
        decimal zinsBetrag = 0.00m;

        // Selects open items of partners of the given type that are not in the ausgeglichen status
        // and have bZVSammel = 0, joined with their partner's settings.
        string query = "SELECT OPID, op.MahnStufe, bMahnstatus, bMahnVorschlag, fpRestbetragHaben, fpRestbetragSoll, dateFaelligOhneSK, bStunden, fpZinsen, bMahnsperre, op.dateLtzMahn, dateNeuFaellig,  MahnRhythmus, Kulanztage1, Kulanztage2, Kulanztage3, eTyp, eOPTyp, op.eZahlungsart FROM offene_posten op LEFT JOIN kunden k ON k.kundenID=op.kundenID WHERE k.eTyp=" + typ.ID + " AND op.eStatus<>" + (int)BuchungModul.OPStatus.ausgeglichen + " AND bZVSammel=0";
            

        int difftage = 0;

        FenvitoDataTable table = new FenvitoDataTable(user.Datenbankverbindung, query);

        if (table.RowCount == 0)
        {
          return;
        }

        table.First();

        while (!table.EOF)
        {
          //bei jedem neuen Datensatz wieder mit anfang anfangen...
          mahnstatus = true;
          mahnvorschlag = true;
          stunden = false;
          zinsBetrag = 0.00m;

          // Whole days from the due date to now, since a day has 864,000,000,000 ticks. An item
          // due 10 days and 6 hours ago gives 10.
          difftage = (int)((current.Ticks - table.GetFenvitoDate("dateFaelligOhneSK").Date.Ticks) / (10000L * 1000 * 60 * 60 * 24));
                    
          // in der letzten Mahnstufe wurde die Neufälligkeiten auf Stunden versetzt
          if (table.GetFenvitoDate("dateNeuFaellig") != null && table.GetFenvitoDate("dateNeuFaellig") >= current && table.GetBoolean("bStunden"))
          {
            mahnstatus = false;
            stunden = true;
          }
          else
          {
            stunden = false;
          }

          // Because && binds tighter than ||, a lock applies either through bMahnsperre or for a
          // customer paying by Lastschrift.
          if (table.GetBoolean("bMahnsperre")
            || GeschäftspartnerTyp.GetByID(table.GetInt32("eTyp")) == GeschäftspartnerTyp.Kunde
            && ZahlungsArt.GetByID(table.GetInt32("eZahlungsart")) == ZahlungsArt.Lastschrift)
          {
              mahnstatus = false;
          }

          // Interest uses the rate of the next level on a 360-day year. A balance of 1000 at 5
          // percent over 36 days gives 1000 * 5 / 100 / 360 * 36 = 5.00.
          MahnStufe mahnStufe = new MahnStufe(user, table.GetInt32("MahnStufe") + 1);
          zinsBetrag = FMath.Round((table.GetDecimal("fpRestbetragSoll") - table.GetDecimal("fpRestbetragHaben")) * mahnStufe.Zinssatz / 100 / 360 * difftage);

          FenvitoDate lastMahnDate = table.GetFenvitoDate("dateLtzMahn");
          // Every level requires now ≥ due date + Kulanztage1, where 0 falls back to the FiBu
          // default for level 1. The last-dunning check then uses Kulanztage1 with a strict > at
          // level 0, Kulanztage2 at 1, Kulanztage3 at 2, and MahnRhythmus above that, each
          // defaulting from FiBuParameter when 0.
          switch (table.GetInt32("MahnStufe"))
          {
            case 0: mahnvorschlag = current >= table.GetFenvitoDate("dateFaelligOhneSK").Date.AddDays(table.GetInt32("Kulanztage1") == 0 ? fiBuParameter.MahnStufe1.Kulanztage : table.GetInt32("Kulanztage1"))
                      && (lastMahnDate == null || (lastMahnDate != null && current > lastMahnDate.Date.AddDays(table.GetInt32("Kulanztage1") == 0 ? fiBuParameter.MahnStufe1.Kulanztage : table.GetInt32("Kulanztage1"))));
              break;
            case 1: mahnvorschlag = current >= table.GetFenvitoDate("dateFaelligOhneSK").Date.AddDays(table.GetInt32("Kulanztage1") == 0 ? fiBuParameter.MahnStufe1.Kulanztage : table.GetInt32("Kulanztage1"))
                      && (lastMahnDate == null || (lastMahnDate != null && current >= lastMahnDate.Date.AddDays(table.GetInt32("Kulanztage2") == 0 ? fiBuParameter.MahnStufe2.Kulanztage : table.GetInt32("Kulanztage2"))));
              break;
            case 2: mahnvorschlag = current >= table.GetFenvitoDate("dateFaelligOhneSK").Date.AddDays(table.GetInt32("Kulanztage1") == 0 ? fiBuParameter.MahnStufe1.Kulanztage : table.GetInt32("Kulanztage1"))
                      && (lastMahnDate == null || (lastMahnDate != null && current >= lastMahnDate.Date.AddDays(table.GetInt32("Kulanztage3") == 0 ? fiBuParameter.MahnStufe3.Kulanztage : table.GetInt32("Kulanztage3"))));
              break;
            default: mahnvorschlag = current >= table.GetFenvitoDate("dateFaelligOhneSK").Date.AddDays(table.GetInt32("Kulanztage1") == 0 ? fiBuParameter.MahnStufe1.Kulanztage : table.GetInt32("Kulanztage1"))
                      && (lastMahnDate == null || (lastMahnDate != null && current >= lastMahnDate.Date.AddDays(table.GetInt32("MahnRhythmus") == 0 ? fiBuParameter.MahnRhythmus : table.GetInt32("MahnRhythmus"))));
              break;
          }

          // Writes the recomputed flags and interest back to this open item only.
          user.Datenbankverbindung.UpdateValues("Offene_Posten", "OPID =" + table.GetInt32("OPID"),
            new Parameter("bMahnstatus", mahnstatus),
            new Parameter("bMahnVorschlag", mahnvorschlag),
            new Parameter("bStunden", stunden),
            new Parameter("fpZinsen", zinsBetrag));

          table.Next();
        }//while WEITER

      }
      catch (System.ApplicationException e)
      {
        throw e;
      }    
    }
    /// <summary>
    /// Löscht alle MahnVorschläge
    /// </summary>
    public static void DeleteAll(DB_Connection dbConn)
    {
      // Removes every proposal of every partner, regardless of type or lock.
      dbConn.nonquery("delete from mahnvorschlag");      
    }
    #endregion
  }
}
