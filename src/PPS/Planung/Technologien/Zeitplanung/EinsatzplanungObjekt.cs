using System;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;

namespace PPS.Planung.Technologien.Zeitplanung
{
  /// <summary>
  /// Wrapper um ein Ergebnis des Datensatzes für die zeitlichen Anforderungen, die für den Personaleinsatz zu beplanen ist.
  /// </summary>
  public class EinsatzplanungObjekt
  {
    #region Konstruktoren
    private DB_Connection dbConn;
    private FenvitoDataRow zdr;

    /// <summary>
    /// Places this wrapper in the row's object slot so that the row leads back to its wrapper; the
    /// database connection is taken from the current user when the wrapper is built.
    /// </summary>
    public EinsatzplanungObjekt(FenvitoDataRow zdr)
    {
      dbConn = User.Current.Datenbankverbindung;
      this.zdr = zdr;
      this.zdr[this.zdr.ObjektIndex] = this;
    }
    #endregion

    #region Wochennummer
    /// <summary>
    /// Die Wochennummer aus dem Datensatz.
    /// </summary>
    public int WoNr
    {
      // The week number, weekday, calendar ID and holiday flag are read from the row on every
      // access, so they always reflect the row's current values.
      get { return zdr.GetInt32("Wochennummer"); }
    }
    #endregion

    #region Wochentag
    /// <summary>
    /// Der Wochentag aus dem Datensatz.
    /// </summary>
    public int WoTag
    {
      get { return zdr.GetInt32("WochenTag"); }
    }
    #endregion

    #region Schicht
    /// <summary>
    /// Referenz auf den DB-Datensatz für das Schichtmodell
    /// </summary>
    public int SchichtID
    {
      get { return zdr.GetInt32("BetriebskalendarID"); }
    }

    private Betriebskalender.Betriebskalender.Betriebskalendar bk;
    /// <summary>
    /// Objektzugriff auf die DB-Zeile für das Schichtmodell.
    /// </summary>
    public Betriebskalender.Betriebskalender.Betriebskalendar AktSchicht
    {
      get
      {
        // The calendar is loaded once and then cached. If the row's BetriebskalendarID changes
        // afterwards, the old calendar is still returned.
        if (bk != null)
          return bk;
        // An ID of 0 means no shift calendar is assigned, and null is returned without a lookup.
        // Because null is not cached, each later access checks the ID again.
        if (this.SchichtID != 0)
        {
          bk = Betriebskalender.Betriebskalender.Betriebskalendar.GetBetriebskalender(SchichtID);
          return bk;
        }
        return null;
      }
    }
    #endregion

    #region Feiertage
    /// <summary>
    /// Flag, welches bestimmt, ob an Feiertagen gearbeitet wird.
    /// </summary>
    public bool ArbeitAnFeiertage
    {
      get { return zdr.GetBoolean("ArbeitFeiertag"); }
    }
    #endregion

    void GetSchichtModellFürTag(DateTime aktDatum)
    {
    }
  }
}
