/*
 * Holds one credit-rating record of the Bonitaet table in public fields and moves it between this
 * object and the database. The constructor that takes a partner type fills default values through
 * Insert and then writes a new row at once through Save, which stores the generated key in boniID.
 * The constructor that takes an ID loads an existing row, or only fills defaults when the ID is 0.
 * Payment experience, delivery experience and employee count are held as display names: loading
 * turns their stored IDs into names through the lookup classes, and Save turns the names back into
 * IDs.
 */
using System;
using System.Windows.Forms;
using Db = WindowsControlLibrary.DbTools;
using Fenvito.Globalization;
using System.Data.SqlTypes;
using WindowsControlLibrary;

namespace FiBuModul
{
  public class Bonitaet
  {
    public int kontoNr;

    private DB_Connection dbConn;

    private Benutzerverwaltung.User user;

    /// <summary>
    /// 0 means no row exists yet. Save inserts while it is 0 and updates the row with this key
    /// otherwise.
    /// </summary>
    private int boniID;

    /// <summary>
    ///Liefert die BoniID
    /// </summary>
    public int BonitaetID
    {
      get { return boniID; }
      set { boniID = value; }
    }

    /// <summary>
    /// Insert leaves this unset, so a new record is saved with the field's default value.
    /// </summary>
    public FenvitoDate AnfrageDate;

    public string Mitarbeiterzahl;

    public string BoniIndex;

    public string BoniInfo;    

    public string UmsatzJahr;

    public string HandelsRegNr;

    public decimal Kreditlimit;

    public decimal Kapital;

    public decimal KreditAuskunft;

    /// <summary>
    /// Holds display text rather than an ID. Save maps it back through
    /// BonitätLiefererfahrung.GetID, and the same holds for Zahlungserf and Mitarbeiterzahl.
    /// </summary>
    public string Liefererf;

    public string Zahlungserf;

    public GeschäftspartnerTyp geschäftspartnerTyp;

    /// <summary>
    /// Der Konstruktor, wenn keine BonitätsID existiert
    /// </summary>
    public Bonitaet(GeschäftspartnerTyp geschäftspartnerTyp)
    {
      user = Benutzerverwaltung.User.Current;
      dbConn = user.Datenbankverbindung;
      this.geschäftspartnerTyp = geschäftspartnerTyp;
      // Insert followed by Save means that constructing this way always writes a new Bonitaet row
      // and leaves boniID set to its key.
      Insert();
      Save();
    }

    /// <summary>
    /// Fills defaults without writing anything. Kreditlimit is copied from the bonitaet row linked
    /// to the kunden record with KundenID 1 for a Kunde, or KundenID 2 for a Lieferant. Any other
    /// partner type leaves Kreditlimit at 0.
    /// </summary>
    private void Insert()
    {
      BoniIndex = "";

      Kapital = 0.00M;
      if(geschäftspartnerTyp == GeschäftspartnerTyp.Kunde)
      {
        Kreditlimit = Convert.ToDecimal(dbConn.gettext("select b.fpKreditlimit from bonitaet b Join kunden k ON k.BoniID = b.BoniID where k.KundenID = 1"));
      }
      else if (geschäftspartnerTyp == GeschäftspartnerTyp.Lieferant)
      {
        Kreditlimit = Convert.ToDecimal(dbConn.gettext("select b.fpKreditlimit from bonitaet b Join kunden k ON k.BoniID = b.BoniID where k.KundenID = 2"));
      }
      

      KreditAuskunft = 0.00M;

      UmsatzJahr = "";

      HandelsRegNr = "";

      BoniInfo = "";

      // GetID returns 0 for this translated text without querying, so a new record stores ID 0 for
      // each of these three fields.
      Liefererf = Sprachtools.Translate("keine Angaben");

      Zahlungserf = Sprachtools.Translate("keine Angaben");

      Mitarbeiterzahl = Sprachtools.Translate("keine Angaben");
    }

    /// <summary>
    /// Der Konstruktor, wenn eine BonitätsId existiert
    /// </summary>
    /// <param name="bID"></param>
    public Bonitaet(int bID)
    {
      user = Benutzerverwaltung.User.Current;
      dbConn = user.Datenbankverbindung;

      boniID = bID;
      // ID 0 only sets defaults and reads nothing. A later Save then inserts a row, because boniID
      // is still 0.
      if (boniID == 0)
      {
        Insert();
        return;
      }

      boniID = bID;

      // Reads the row for this key. If there is no row, an ApplicationException with a translated
      // message is thrown.
      using (IDataReaderEx rd = dbConn.getResultReaderEx("select * from Bonitaet where BoniID=" + boniID))
      {
        if (!rd.Read())
        {
          throw new ApplicationException(Sprachtools.Translate("Die Bonität konnte nicht gefunden werden"));
        }

        // The decimal columns are parsed from their text form with the current culture.
        Kreditlimit = Decimal.Parse(rd["fpKreditlimit"].ToString());

        AnfrageDate = rd.GetFenvitoDate("dateAnfragedatum");

        BoniIndex = rd["aBoniIndex"].ToString();

        // The lookup IDs are kept in locals and turned into names only after rd.Close. A value of
        // -1 is treated as no stored value.
        int iZAdr = DB_Connection.DBToInt(rd["ZErfID"]);
        int iLAdr = DB_Connection.DBToInt(rd["liefererfahrungID"]);

        Kapital = Decimal.Parse(rd["fpKapital"].ToString());

        BoniInfo = rd["aBoniInfo"].ToString();

        UmsatzJahr = rd["aUmsatzJahr"].ToString();

        int iMAnzahl = DB_Connection.DBToInt(rd["MitarbID"]);

        HandelsRegNr = rd["aHandelsRegNr"].ToString();

        KreditAuskunft = Decimal.Parse(rd["fpKreditAuskunft"].ToString());

        rd.Close();

        // For example, a ZErfID of 3 becomes the abez name of zahlungserfahrung row 3, or "" if
        // that row is missing. A value of -1 becomes the translated "keine Angaben" text.
        Zahlungserf =  iZAdr != -1 ? BonitätZahlungserfahrung.GetBezeichnung(iZAdr) : Sprachtools.Translate("keine Angaben");
        Liefererf = iLAdr != -1 ? BonitätLiefererfahrung.GetBezeichnung(iLAdr) : Sprachtools.Translate("keine Angaben");
        Mitarbeiterzahl = iMAnzahl != -1 ? BonitätMitarbeiterzahl.GetBezeichnung(iMAnzahl) : Sprachtools.Translate("keine Angaben");
      }
    }

    /// <summary>
    /// Mit dieser Funktion wird der Bonitaetsdatensatz gelöscht
    /// </summary>
    public void Delete()
    {
      // Only the table row is removed. boniID and the fields keep their values.
      dbConn.nonquery("Delete from Bonitaet where BoniID=" + boniID);
    }


    /// <summary>
    /// Speichert die Daten im Objekt als neuen DB-Datensatz (insert) oder aktualisiert
    /// den existierenden Datensatz (update).
    /// </summary>
    public void Save()
    {
      // Names are mapped back to IDs. An unknown name, or the "keine Angaben" text, gives 0.
      int iLiefererfahrungID = BonitätLiefererfahrung.GetID(Liefererf);
      int iZErfahrungID = BonitätZahlungserfahrung.GetID(Zahlungserf);
      int iMitaMenge = BonitätMitarbeiterzahl.GetID(Mitarbeiterzahl);

      if (boniID == 0)
      {
        // The generated key is kept, so every later Save on this object updates that row instead
        // of inserting another.
        boniID = dbConn.InsertValues_ID("Bonitaet",
              new Parameter("dateAnfragedatum", this.AnfrageDate),
              new Parameter("aBoniIndex", this.BoniIndex),
              new Parameter("ZErfID", DB_Connection.NullsafeInt(iZErfahrungID)),
              new Parameter("liefererfahrungID", DB_Connection.NullsafeInt(iLiefererfahrungID)),
              new Parameter("fpKapital", this.Kapital),
              new Parameter("fpKreditLimit", this.Kreditlimit),
              new Parameter("fpKreditAuskunft", this.KreditAuskunft),
              new Parameter("aUmsatzJahr", this.UmsatzJahr),
              new Parameter("MitarbID", DB_Connection.NullsafeInt(iMitaMenge)),
              new Parameter("aHandelsRegNr", this.HandelsRegNr),
              new Parameter("aBoniInfo", this.BoniInfo));
        return;
      }

      // Writes the same eleven columns as the insert, limited to the row with the current boniID.
      dbConn.UpdateValues("Bonitaet", "BoniID=" + boniID,
        new Parameter("dateAnfragedatum", this.AnfrageDate),
        new Parameter("aBoniIndex", this.BoniIndex),
        new Parameter("ZErfID", DB_Connection.NullsafeInt(iZErfahrungID)),
        new Parameter("liefererfahrungID", DB_Connection.NullsafeInt(iLiefererfahrungID)),
        new Parameter("fpKapital", this.Kapital),
        new Parameter("fpKreditLimit", this.Kreditlimit),
        new Parameter("fpKreditAuskunft", this.KreditAuskunft),
        new Parameter("aUmsatzJahr", this.UmsatzJahr),
        new Parameter("MitarbID", DB_Connection.NullsafeInt(iMitaMenge)),
        new Parameter("aHandelsRegNr", this.HandelsRegNr),
        new Parameter("aBoniInfo", this.BoniInfo)
      );
      return;
    }
  }
}
