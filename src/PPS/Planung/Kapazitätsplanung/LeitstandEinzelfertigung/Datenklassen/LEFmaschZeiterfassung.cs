/*
 * Reads and writes rows of the table LEFmaschZeiterfassung, each of which records a time span in
 * which a worker works on an order position at a machine. The static methods Beginnen and Beenden
 * open and close such spans directly in the database. Load and the query methods built on it
 * create objects from rows joined with lefmaschine; an open span gets the current database time as
 * its end and is marked as running. Internal setters raise a modified flag that Save clears after
 * an insert or update. Further helpers group entries by LEF machine or by order, measure overlaps
 * and seconds within time windows, draw an entry, and look up order labels and lightweight order
 * records.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Data.SqlTypes;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
  /// <summary>
  /// One time-capture row; instances come only from the static loaders in this class, since the
  /// constructor is internal.
  /// </summary>
  public class LEFmaschZeiterfassung : IDatabaseRow
  {
    /// <summary>
    /// Primary key; 0 means the row is not yet stored, which makes Save insert instead of update.
    /// </summary>
    protected int id;
    protected int maschID;
    protected int arbeitskraftID;
    protected int fapAgID;
    /// <summary>
    /// Written to the bBearbTyp column; the loaders read only rows with a value below 2.
    /// </summary>
    protected Bearbeitungstyp bearbTyp = Bearbeitungstyp.Durchlauf;
    /// <summary>
    /// For a running entry loaded from the database this holds the database time at load, not a
    /// real end.
    /// </summary>
    protected DateTime startZeitUTC = LeitstandEF.MINDATE;
    protected DateTime endeZeitUTC = LeitstandEF.MINDATE;
    /// <summary>
    /// True while the row has no end time; Save then writes NULL to dateEndeUTC whatever
    /// endeZeitUTC holds.
    /// </summary>
    protected bool läuft;
    /// <summary>
    /// Filled only from the lefmaschine join in the loaders, so it has no setter.
    /// </summary>
    protected int lefMaschineID;

    /// <summary>
    /// Pixel coordinates set from outside and read by Draw, which shifts them by the scroll offset.
    /// </summary>
    public int DrawCoordLeft, DrawCoordRight, DrawCoordTop, DrawCoordBottom, DrawLevel;

    /// <summary>
    /// One pen shared by every instance; Draw sets its colour on each call.
    /// </summary>
    protected static Pen drawPen = new Pen(new SolidBrush(Color.Green));

    /// <summary>
    /// Set when an internal setter changes a value or when Delete runs; cleared only by a
    /// successful Save.
    /// </summary>
    protected bool modified = false;

    internal LEFmaschZeiterfassung() { }

    /// <summary>Eindeutige ID des Zeiterfassungseintrags in der Datenbank.</summary>
    public int ID
    {
      get
      {
        return id;
      }
    }

    /// <summary>ID der Arbeitskraft, die an dieser Maschine arbeitet.</summary>
    public int ArbeitskraftID
    {
      get
      {
        return arbeitskraftID;
      }
      internal set
      {
        // OR-ing keeps the flag set once any earlier change raised it, even if this value is
        // unchanged.
        modified |= arbeitskraftID != value;
        arbeitskraftID = value;
      }
    }

    public Bearbeitungstyp Bearbeitungstyp
    {
      get
      {
        return bearbTyp;
      }
      internal set
      {
        modified |= bearbTyp != value;
        bearbTyp = value;
      }
    }

    /// <summary>UTC-Zeit des Bearbeitungsbeginns</summary>
    public DateTime StartZeitUTC
    {
      get
      {
        return startZeitUTC;
      }
      internal set
      {
        modified |= startZeitUTC != value;
        startZeitUTC = value;
      }
    }

    /// <summary>UTC-Zeit des Bearbeitungsendes</summary>
    public DateTime EndeZeitUTC
    {
      get
      {
        return endeZeitUTC;
      }
      internal set
      {
        modified |= endeZeitUTC != value;
        endeZeitUTC = value;
      }
    }

    /// <summary>
    /// Returns the order position ID, widened to long.
    /// </summary>
    public long TechPosIndex { get { return fapAgID; } }
    public int MaschID
    {
      get
      {
        return maschID;
      }
      internal set
      {
        modified |= maschID != value;
        maschID = value;
      }
    }
    public int FapAgID
    {
      get
      {
        return fapAgID;
      }
      internal set
      {
        modified |= fapAgID != value;
        fapAgID = value;
      }
    }
    public int LefMaschineID
    {
      get
      {
        return lefMaschineID;
      }
    }
    public bool Läuft
    {
      get
      {
        return läuft;
      }
      set
      {
        // Stamps the end with the database server time in UTC whenever the running state flips,
        // both when a span is stopped and when it is started again.
        if (läuft != value) endeZeitUTC = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();
        läuft = value;
      }
    }

    internal void Delete()
    {
      // Only a stored row (id above 0) needs a DELETE; the object is then reset to unsaved so that
      // a later Save inserts it again.
      if (id > 0)
      {
        User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFmaschZeiterfassung WHERE LEFmaschZeiterfassungID=" + id);
      }
      id = 0;
      modified = true;
    }

    internal bool Save()
    {
      try
      {
        // A running entry stores NULL as its end, which is how Beginnen, Beenden and Load
        // recognise open spans.
        Parameter p0 = läuft ? new Parameter("dateEndeUTC", DBNull.Value) : new Parameter("dateEndeUTC", endeZeitUTC);
        Parameter[] h = new Parameter[] {new Parameter("FAPagID", fapAgID),
                                       new Parameter("MaschineID", maschID),
                                       new Parameter("ArbeitskraftID", arbeitskraftID),
                                       new Parameter("bBearbTyp", bearbTyp),
                                       new Parameter("dateStartUTC", startZeitUTC),
                                       p0};
        // id 0 means insert, and the new key is kept so that the next Save updates the same row.
        if (id == 0)
        {
          id = User.Current.Datenbankverbindung.InsertValues_ID("LEFmaschZeiterfassung", h);
        }
        else
          User.Current.Datenbankverbindung.UpdateValues("LEFmaschZeiterfassung", "LEFmaschZeiterfassungID=" + id, h);
        // Reached only when the insert or update did not throw; on failure Save returns false and
        // the modified flag stays as it was.
        modified = false;
      }
      catch
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Tests whether the two spans overlap, with ends treated as exclusive. Example: this 10–20 and
    /// mz 5–12 collide, since 12 &gt; 10 and 5 &lt;= 10; mz 20–30 does not, because 20 &gt; 20
    /// fails.
    /// </summary>
    public bool KollidiertMit(LEFmaschZeiterfassung mz)
    {
      return ((mz.endeZeitUTC > startZeitUTC) && (mz.startZeitUTC <= startZeitUTC)) || ((startZeitUTC <= mz.startZeitUTC) && (endeZeitUTC > mz.startZeitUTC));
    }

    /// <summary>Berechnet, wie viele Sekunden dieser Eintrag vor dem angebenen Zeitpunkt verstrichen ist.</summary>
    /// <param name="inclLaufend">True, wenn laufende Einträge mitgezählt werden sollen.</param>
    public uint SekundenVor(DateTime utcBis, bool inclLaufend)
    {
      // Running entries count as zero unless the caller asks for them.
      if (läuft && !inclLaufend) return 0;
      // Running entries are measured up to utcBis; closed ones up to their end or utcBis,
      // whichever is earlier. Example: 08:00–09:00 with utcBis 08:30 gives 1800 s, with utcBis
      // 10:00 gives 3600 s.
      DateTime ef = läuft || (utcBis <= EndeZeitUTC) ? utcBis : EndeZeitUTC;
      if (ef <= StartZeitUTC) return 0;
      return (uint) (ef - StartZeitUTC).TotalSeconds;
    }

    /// <summary>Berechnet, wie viele Sekunden dieser Eintrag von einem Startzeitpunkt bis zu einem Endzeitpunkt verstrichen ist.</summary>
    /// <param name="laufendeBegrenzen">True, wenn laufende Einträge durch ihr Ende begrenzt werden sollen.</param>
    public uint SekundenVonBis(DateTime utcVon, DateTime utcBis, bool laufendeBegrenzen)
    {
      // The && binds first: a running entry without limiting is measured up to utcBis. Otherwise
      // the cut-off is the earlier of utcBis and EndeZeitUTC, which for loaded running entries is
      // the load time.
      DateTime ef = läuft && !laufendeBegrenzen || (utcBis <= EndeZeitUTC) ? utcBis : EndeZeitUTC;
      // The span is clipped to the later of utcVon and the start. Example: entry 08:00–09:00 with
      // window 08:15–08:45 gives 08:15 to 08:45, that is 1800 s.
      DateTime erst = (utcVon >= StartZeitUTC) ? utcVon : StartZeitUTC;
      // A window that lies wholly before or after the entry yields 0 instead of a negative span.
      if (ef <= erst) return 0;
      return (uint) (ef - erst).TotalSeconds;
    }

    /// <summary>
    /// Opens a span with no end in the database without creating an object; a zero machine or
    /// worker ID does nothing.
    /// </summary>
    public static void Beginnen(DateTime startUTC, int maschid, int akid, int agFapID, Bearbeitungstyp bearbTyp)
    {
      if ((maschid == 0) || (akid == 0)) return;
      try
      {
        // The column is written as 1 for Durchlauf and 0 for every other type.
        int bbearbtyp = (bearbTyp == Bearbeitungstyp.Durchlauf) ? 1 : 0;
        using (var eintrag = User.Current.Datenbankverbindung.getResultReaderEx(
          "SELECT LEFmaschZeiterfassungID FROM LEFmaschZeiterfassung WHERE dateEndeUTC IS NULL AND MaschineID=" + maschid +
          " AND FAPagID = " + agFapID + " AND bBearbTyp=" + bbearbtyp + " AND ArbeitskraftID=" + akid))
        {
          // A new row is inserted only if no open row exists for the same machine, position, type
          // and worker, so repeated calls do not stack open spans.
          if (!eintrag.Read())
          {
            // Es sollte in der Datenbank immer nur einen offenen Eintrag geben, der noch nicht geschlossen wurde!
            Parameter[] h =
              new Parameter[]
              {
                new Parameter("FAPagID", agFapID),
                new Parameter("MaschineID", maschid),
                new Parameter("ArbeitskraftID", akid),
                new Parameter("bBearbTyp", bbearbtyp),
                new Parameter("dateStartUTC", startUTC),
                new Parameter("dateEndeUTC", DBNull.Value)
              };
            User.Current.Datenbankverbindung.InsertValues_ID("LEFmaschZeiterfassung", h);
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Closes the open span matching machine, position, type and worker, using the same 1/0
    /// encoding of the type as Beginnen.
    /// </summary>
    public static void Beenden(int maschid, int akid, int agFapID, Bearbeitungstyp bearbTyp)
    {
      if ((maschid == 0) || (akid == 0)) return;
      int bbearbtyp = (bearbTyp == Bearbeitungstyp.Durchlauf) ? 1 : 0;
      using (var eintrag = User.Current.Datenbankverbindung.getResultReaderEx(
        "SELECT LEFmaschZeiterfassungID FROM LEFmaschZeiterfassung WHERE dateEndeUTC IS NULL AND MaschineID=" + maschid +
        " AND FAPagID= " + agFapID + " AND bBearbTyp=" + bbearbtyp + " AND ArbeitskraftID=" + akid + " ORDER BY LEFmaschZeiterfassungID DESC"))
      {
        // The rows come newest first (highest ID). The first one gets the current database time as
        // its end; any older open rows for the same key are deleted, so at most one closed row
        // remains.
        bool first = true;
        while (eintrag.Read())
        {
          if (first)
            User.Current.Datenbankverbindung.nonquery("UPDATE LEFmaschZeiterfassung SET dateEndeUTC='" + WindowsControlLibrary.DbTools.DateTimeToDBValue(User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime())
                      + "' WHERE LEFmaschZeiterfassungID=" + eintrag.GetInt32("LEFmaschZeiterfassungID"));
          else
            User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFmaschZeiterfassung WHERE LEFmaschZeiterfassungID=" + eintrag.GetInt32("LEFmaschZeiterfassungID"));
          first = false;
        }
      }
    }

    /// <summary>
    /// Closes every open span of this order position at once, whatever the machine or worker, but
    /// only rows with a type value below 2.
    /// </summary>
    public static void Beenden(int agFapID)
    {
      User.Current.Datenbankverbindung.nonquery("UPDATE LEFmaschZeiterfassung SET dateEndeUTC='" + WindowsControlLibrary.DbTools.DateTimeToDBValue(User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime())
                      + "' WHERE dateEndeUTC IS NULL AND bbearbtyp<2 AND FAPagID=" + agFapID);
    }

    public static List<LEFmaschZeiterfassung> LadeEinträgeLefMaschinenMonat(DateTime monatLokal, int lefMaschid)
    {
      // The first day of the month is built in local time and then converted to UTC. Example:
      // monatLokal 15 March gives von = 1 March 00:00 and bis = 1 April 00:00, both local and
      // converted to UTC.
      DateTime von = new DateTime(monatLokal.Year, monatLokal.Month, 1).ToUniversalTime();
      DateTime bis = new DateTime(monatLokal.AddMonths(1).Year, monatLokal.AddMonths(1).Month, 1).ToUniversalTime();
      // Selects spans that start before the month ends and either end after it begins, or are
      // still open while the month start is not in the future.
      List<LEFmaschZeiterfassung> list = Load("SELECT z.*, m.lefmaschineid FROM lefmaschzeiterfassung z " +
                      " JOIN lefmaschine m ON m.maschineid = z.maschineid AND m.lefmaschineid=" + lefMaschid + " AND z.bbearbtyp<2" +
                      " WHERE z.dateStartUTC< " + DbTools.DateToDBValue(bis) + " AND (" +
                      "z.dateEndeUTC> " + DbTools.DateToDBValue(von) + " OR (z.dateEndeUTC IS NULL AND " +
                      DbTools.DateToDBValue(von) + " <= " + DbTools.DateToDBValue(User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime()) + "))");
      foreach (LEFmaschZeiterfassung z in list)
      {
        // Entries are clipped to the month and treated as closed, so a running entry ends at the
        // load time, or at bis if that comes earlier.
        z.läuft = false;
        if (z.startZeitUTC < von) z.startZeitUTC = von;
        if (z.endeZeitUTC > bis) z.endeZeitUTC = bis;
      }
      return list;
    }

    /// <summary>
    /// Returns spans across all LEF machines that overlap the local window, plus every open span,
    /// ordered by start time.
    /// </summary>
    public static List<LEFmaschZeiterfassung> LadeEinträgeSortiert(DateTime vonLokal, DateTime bisLokal)
    {
      return Load("SELECT z.*, m.lefmaschineid FROM lefmaschzeiterfassung z " +
                      " JOIN lefmaschine m ON m.maschineid = z.maschineid AND z.bbearbtyp<2" +
                      " WHERE z.dateStartUTC< " + DbTools.DateToDBValue(bisLokal.ToUniversalTime()) + " AND (" +
                      "z.dateEndeUTC> " + DbTools.DateToDBValue(vonLokal.ToUniversalTime()) + " OR z.dateEndeUTC IS NULL) ORDER BY z.dateStartUTC");
    }

    /// <summary>
    /// Returns all spans of one order position on one LEF machine, ordered by start time.
    /// </summary>
    public static List<LEFmaschZeiterfassung> LadeEinträgeSortiert(int agFapID, int lefMaschID)
    {
      return Load("SELECT z.*, m.lefmaschineid FROM lefmaschzeiterfassung z " +
                      " JOIN lefmaschine m ON m.maschineid = z.maschineid AND z.bbearbtyp<2 AND m.lefmaschineid=" + lefMaschID + " WHERE z.fapAgID=" + agFapID + " ORDER BY z.dateStartUTC");
    }

    /// <summary>
    /// The query must yield the columns read below, including lefmaschineid from the lefmaschine
    /// join.
    /// </summary>
    protected static List<LEFmaschZeiterfassung> Load(string query)
    {
      List<LEFmaschZeiterfassung> list = new List<LEFmaschZeiterfassung>();
      using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(query))
      {
        // Read once before the loop, so all running entries in one result share the same end time.
        DateTime jetzt = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();
        while (dr.Read())
        {
          LEFmaschZeiterfassung eintrag = new LEFmaschZeiterfassung();
          eintrag.id = dr.GetInt32("LEFmaschZeiterfassungID");
          eintrag.fapAgID = dr.GetInt32("fapAgID");
          eintrag.maschID = dr.GetInt32("maschineID");
          eintrag.arbeitskraftID = dr.GetInt32("arbeitskraftID");
          eintrag.startZeitUTC = dr.GetDateTime("dateStartUTC");
          eintrag.lefMaschineID = dr.GetInt32("lefmaschineid");
          eintrag.bearbTyp = (Bearbeitungstyp)dr.GetInt16("bbearbtyp");
          // A NULL end marks the entry as running; the object's modified flag stays false.
          if (dr.IsDBNull("dateEndeUTC"))
          {
            eintrag.läuft = true;
            eintrag.endeZeitUTC = jetzt;
          }
          else eintrag.endeZeitUTC = dr.GetDateTime("dateEndeUTC");
          list.Add(eintrag);
        }
      }
      return list;
    }

    /// <summary>
    /// Groups entries by LEF machine ID. Keys come out in ascending order, and within each group
    /// the input order is kept.
    /// </summary>
    public static SortedList<int, List<LEFmaschZeiterfassung>> AufMaschinenObjekteAufteilen(IList<LEFmaschZeiterfassung> inputList)
    {
      SortedList<int, List<LEFmaschZeiterfassung>> outputList = new SortedList<int, List<LEFmaschZeiterfassung>>();
      List<LEFmaschZeiterfassung> list;
      foreach (LEFmaschZeiterfassung eintrag in inputList)
      {
        if (!outputList.TryGetValue(eintrag.lefMaschineID, out list))
        {
          list = new List<LEFmaschZeiterfassung>();
          outputList.Add(eintrag.lefMaschineID, list);
        }
        list.Add(eintrag);
      }
      return outputList;
    }

    public void Draw(Graphics gDraw, int offsetX, int offsetY, Color color)
    {
      // Subtracting the offsets turns stored chart coordinates into coordinates on the visible
      // surface.
      int left = DrawCoordLeft - offsetX;
      int top = DrawCoordTop - offsetY;
      int right = DrawCoordRight - offsetX;
      int bottom = DrawCoordBottom - offsetY;

      drawPen.Color = color;
      // A span with zero width is drawn as a one-pixel vertical line that stops one pixel short of
      // the bottom; otherwise it is drawn as a filled rectangle.
      if (right == left)
      {
        gDraw.DrawLine(drawPen, left, top, right, bottom - 1);
      }
      else
      {
        using (Brush brush = drawPen.Brush)
          gDraw.FillRectangle(brush, left, top, right - left, bottom - top);
      }
    }

    #region Lade FA-Bezeichnung

    /// <summary>Liefert alle Bezeichnungen, die zu einem Fertigungsauftrag gehören.</summary>
    /// <param name="agfapid">ID der Fertigungsauftragsposition der Arbeitsganges.</param>
    /// <param name="faVolleNummer">Kürzel + Nummer des Fertigungsauftrages.</param>
    /// <param name="fapPosNum">Positionsnummer der Arbeitsganges.</param>
    /// <param name="artNum">Artikelnummer bzw. Zeichnungsnummer des Fertigungsauftrages.</param>
    /// <param name="artBez">Bezeichnung des Fertigungsauftrages.</param>
    public static void LadeFAbezeichnung(int agfapid, out string faVolleNummer, out string fapPosNum, out string artNum, out string artBez)
    {
      // Every output starts as an empty string, so callers get empty strings when no row matches.
      faVolleNummer = fapPosNum = artNum = artBez = "";
      using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
        "SELECT fa.aauftragnummer, fa.eart, fap.apositionsnummer, v.aartikelnummer, v.abez FROM fertigungsauftrag fa " +
        "JOIN fertigungsauftragsposition fap ON fap.auftragid=fa.auftragid AND fap.positionid=" + agfapid +
        " JOIN varianten v ON v.technologieid=fa.originaltechnologieid"))
        if (dr.Read())
        {
          // The full number is the abbreviation of the order type followed by the order number.
          faVolleNummer = FertigungsauftragArt.GetByID(dr.GetInt32("eArt")).Kürzel + dr.GetString("aauftragnummer");
          fapPosNum = dr.GetString("apositionsnummer");
          artNum = dr.GetString("aartikelnummer");
          artBez = dr.GetString("abez");
        }
    }

    /// <summary>Liefert alle Bezeichnungen, die zu einem Fertigungsauftrag gehören.</summary>
    /// <param name="agfapid">ID der Fertigungsauftragsposition der Arbeitsganges.</param>
    /// <param name="faVolleNummer">Kürzel + Nummer des Fertigungsauftrages.</param>
    /// <param name="fapPosNum">Positionsnummer der Arbeitsganges.</param>
    /// <param name="agBez">Bezeichnung des Arbeitsganges.</param>
    public static void LadeFAbezeichnung(int agfapid, out string faVolleNummer, out string fapPosNum, out string agBez)
    {
      // Same lookup as the overload above, but returns the name of the operation linked through
      // komponentenid instead of the article data.
      faVolleNummer = fapPosNum = agBez = "";
      using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
        "SELECT fa.aauftragnummer, fa.eart, fap.apositionsnummer, a.abezeichnung FROM fertigungsauftrag fa " +
        "JOIN fertigungsauftragsposition fap ON fap.auftragid=fa.auftragid AND fap.positionid=" + agfapid +
        " JOIN arbeitsgang a ON a.arbeitsgangid=fap.komponentenid"))
        if (dr.Read())
        {
          // Built the same way as in the overload above, from the order-type abbreviation and the
          // order number.
          faVolleNummer = FertigungsauftragArt.GetByID(dr.GetInt32("eArt")).Kürzel + dr.GetString("aauftragnummer");
          fapPosNum = dr.GetString("apositionsnummer");
          agBez = dr.GetString("abezeichnung");
        }
    }
    #endregion

    /// <summary>
    /// Loads the spans of the given orders, keyed by order ID, with variant, operation name,
    /// position number and the ID of the base operation, which is the one with the same operation
    /// number and kopienummer 0.
    /// </summary>
    public static SortedList<int, List<ExtendedLEFmaschZeiterfassung>> NachFertigungsaaufträgenSortiertLaden(IList<int> faIDs)
    {
      SortedList<int, List<ExtendedLEFmaschZeiterfassung>> outputList = new SortedList<int, List<ExtendedLEFmaschZeiterfassung>>();
      List<ExtendedLEFmaschZeiterfassung> list;
      string query = "SELECT z.*, sag.arbeitsgangid, fap.auftragID, m.lefmaschineid, v.variantenid, ag.abezeichnung, fap.apositionsnummer FROM lefmaschzeiterfassung z " +
        "JOIN lefmaschine m ON m.maschineid=z.maschineid AND z.bbearbtyp<2 JOIN fertigungsauftragsposition fap ON fap.positionid=z.fapagid AND fap.auftragID IN(";
      DateTime jetzt = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();
      string ids = string.Empty;
      // IDs collect into a comma-led string. A query runs whenever (i - 1) is a multiple of 500 or
      // i is the last index. Example: with three IDs it runs once after index 1 (two IDs) and
      // again after index 2 (one ID).
      for (int i = 0; i < faIDs.Count; i++)
      {
        ids += "," + faIDs[i];
        if ((i - 1) % 500 == 0 || faIDs.Count - 1 == i)
        {
          using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
            query + ids.Substring(1) + ") JOIN fertigungsauftrag fa ON fap.auftragid=fa.auftragid " +
            "JOIN varianten v ON v.technologieid=fa.originaltechnologieid " +
            "JOIN arbeitsgang ag ON ag.arbeitsgangid=fap.komponentenid " +
            "JOIN arbeitsgang sag ON ag.aarbeitsgangnummer=sag.aarbeitsgangnummer AND sag.kopienummer=0 ORDER BY auftragID"))
            while (dr.Read())
            {
              // Rows are ordered by order ID, and a list for each order is created the first time
              // the order is seen, including across batches.
              if (!outputList.TryGetValue(dr.GetInt32("auftragid"), out list))
              {
                list = new List<ExtendedLEFmaschZeiterfassung>();
                outputList.Add(dr.GetInt32("auftragid"), list);
              }
              ExtendedLEFmaschZeiterfassung eintrag = new ExtendedLEFmaschZeiterfassung();
              eintrag.id = dr.GetInt32("LEFmaschZeiterfassungID");
              eintrag.fapAgID = dr.GetInt32("fapAgID");
              eintrag.maschID = dr.GetInt32("maschineID");
              eintrag.arbeitskraftID = dr.GetInt32("arbeitskraftID");
              eintrag.startZeitUTC = dr.GetDateTime("dateStartUTC");
              eintrag.lefMaschineID = dr.GetInt32("lefmaschineid");
              eintrag.bearbTyp = (Bearbeitungstyp)dr.GetInt16("bbearbtyp");
              eintrag.VariantenID = dr.GetInt32("variantenid");
              eintrag.BezeichnungArbeitsgang = dr.GetString("abezeichnung");
              eintrag.PositionAGinFA = dr.GetString("apositionsnummer");
              eintrag.StammArbeitsgangID = dr.GetInt32("arbeitsgangid");
              // Open spans are handled as in Load: marked as running and ended at the database
              // time read before the loop.
              if (dr.IsDBNull("dateEndeUTC"))
              {
                eintrag.läuft = true;
                eintrag.endeZeitUTC = jetzt;
              }
              else eintrag.endeZeitUTC = dr.GetDateTime("dateEndeUTC");
              list.Add(eintrag);
            }
          // Clearing the collected IDs starts the next batch.
          ids = string.Empty;
        }
      }
      return outputList;
    }

    /// <summary>
    /// Adds to the caller's list a lightweight record for each single-item production order that
    /// has spans in the local window. Each filter is applied only when its ID is not 0.
    /// </summary>
    public static void LadeFaIDs(SortedList<int, LEFlightWeightFertigungsauftrag> ids, DateTime vonLokal, DateTime bisLokal, int kundeID, int arbeitsgangID, int variantenID,
      int fertigungsauftragID, int lefMaschineID)
    {
      string query = "SELECT DISTINCT fa.auftragid,fa.eArt,fa.aAuftragNummer,fa.fpSollmenge,fa.fpSollmengeWE,fa.fpZusatzmenge,fa.fpZusatzmengeWE,fa.eStatus AS fastat,fa.azeichnungsnummer FROM lefmaschzeiterfassung z " +
      "JOIN fertigungsauftragsposition fap ON fap.positionid=z.fapagid AND z.bbearbtyp<2 JOIN fertigungsauftrag fa ON fap.auftragid=fa.auftragid AND fa.bFertigungsauftragTyp=" +
      (int)FertigungsauftragTyp.Einzelfertigung + " ";
      if (fertigungsauftragID != 0) query += "AND fa.auftragid=" + fertigungsauftragID + " ";
      if (arbeitsgangID != 0) query += "JOIN arbeitsgang ag ON ag.arbeitsgangid=fap.komponentenid JOIN arbeitsgang agStamm ON ag.aarbeitsgangnummer=agStamm.aarbeitsgangnummer AND agStamm.arbeitsgangid=" +
        arbeitsgangID + " ";
      // The variant join is added whenever either the variant or the customer filter is active,
      // because the customer join links positions to v.variantenid.
      if (variantenID != 0 || kundeID != 0) query += "JOIN varianten v ON v.technologieid=fa.originaltechnologieid ";
      if (variantenID != 0) query += "AND v.variantenID=" + variantenID + " ";
      if (kundeID != 0) query += "JOIN feauftragbelegzuordnung fz ON fz.feauftragid=fa.auftragid JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid " +
        "AND p.artikelid=v.variantenid JOIN einkaufbeleg b ON p.bestellungid=b.belegid AND b.geschaeftspartnerid=" + kundeID + " ";
      if (lefMaschineID != 0) query += " JOIN lefmaschine lm ON lm.maschineID=z.maschineID AND lm.lefmaschineID=" + lefMaschineID;
      // Unlike the other loaders, both bounds are inclusive here; open spans count if the window
      // start is not in the future.
      query += " WHERE z.dateStartUTC<= " + DbTools.DateToDBValue(bisLokal.ToUniversalTime()) + " AND (z.dateEndeUTC>= " +
             DbTools.DateToDBValue(vonLokal.ToUniversalTime()) + " OR (z.dateEndeUTC IS NULL AND " + DbTools.DateToDBValue(vonLokal.ToUniversalTime()) + " <= " +
             DbTools.DateToDBValue(User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime()) + "))";
      using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(query))
        while (dr.Read())
        {
          // Orders already in the list are left untouched, so repeated calls only add new orders.
          if (!ids.Keys.Contains(dr.GetInt32("auftragid")))
          {
            try
            {
              LEFlightWeightFertigungsauftrag lwfa = new LEFlightWeightFertigungsauftrag();
              lwfa.ID = dr.GetInt32("auftragid");
              // The target quantity is the planned quantity plus the additional quantity, each
              // read with its unit.
              lwfa.SollmengePlusMehrarbeit = WindowsControlLibrary.WE.GetWertEinheit(dr, "fpSollmenge") + WindowsControlLibrary.WE.GetWertEinheit(dr, "fpZusatzmenge");
              lwfa.VolleNummer = PPS.Fertigungsaufträge.Enum.FertigungsauftragArt.GetByID(dr.GetInt32("eArt")).Kürzel + dr.GetInt32("aAuftragNummer");
              lwfa.Status = PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.GetByID(dr.GetInt32("fastat"));
              lwfa.Zeichnungsnummer = dr.GetString("azeichnungsnummer");
              ids.Add(lwfa.ID, lwfa);
            }
            catch { }
          }
        }
    }
  }

  /// <summary>
  /// Entry type used by NachFertigungsaaufträgenSortiertLaden, with public fields holding the
  /// joined order data.
  /// </summary>
  public class ExtendedLEFmaschZeiterfassung : LEFmaschZeiterfassung
  {
    public int VariantenID;
    public string BezeichnungArbeitsgang;
    public string PositionAGinFA;
    public int StammArbeitsgangID;
  }
}
