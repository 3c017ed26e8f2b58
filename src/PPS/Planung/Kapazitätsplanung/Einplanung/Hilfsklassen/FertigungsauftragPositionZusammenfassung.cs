/*
 * Loads summary rows of work-step positions with their scheduled dates and resource bookings,
 * either for one production order or for one technology position, and reads an order's header
 * details as strings. The two public list methods differ only in the filter that
 * GetZusammenfassung adds to a shared SQL join. Each result row becomes one immutable instance,
 * filled from nullable columns with defaults. Rows are inserted into the returned list ordered by
 * their numeric position number. GetFABasisInformationen returns a fixed six-element string array
 * built from one order row and all of its customer assignments.
 */
namespace PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen
{
  using System;
  using System.Data;
  using System.Collections;

  using Fenvito.Globalization;

  using WindowsControlLibrary.Data;
  using WindowsControlLibrary;

	internal class FertigungsauftragPositionZusammenfassung
	{
    /// <summary>
    /// Codes for Bearbeitungstyp; NONE (2) is used when a row has no resource booking type.
    /// </summary>
    public static int TA = 0;
    public static int TS = 1;
    public static int NONE = 2;

    private int fapID;
    private int auftragID;
    private int techPosID;
    private PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus status;
    private string positionsnummer;
    /// <summary>
    /// Numeric form of positionsnummer, used only for sorting; 0 when the text is not a whole
    /// number.
    /// </summary>
    private int positionsnummerInt;
    private int bearbeitungstyp;
    private string agBezeichnung;
    private string agNummer;
    private WindowsControlLibrary.WertEinheit sollmenge;
    private WindowsControlLibrary.WertEinheit istmenge;
    private int ressourcenbelegungID;
    private bool canEigen;
    private PPS.Fertigungsaufträge.Enum.FertigungsauftragTyp faTyp;

    /// <summary>
    /// Nullable date columns leave these at default(DateTime), so callers can compare against that
    /// value to detect a missing date.
    /// </summary>
    private DateTime von = default(DateTime);
    private DateTime bis = default(DateTime);
    private DateTime vonTermAG = default(DateTime);
    private DateTime bisTermAG = default(DateTime);
    
    public DateTime Von
    {
      get
      {
        return this.von;        
      }
    }

    public DateTime Bis
    {
      get
      {
        return this.bis;
      }
    }

    public DateTime VonTermAG
    {
      get
      {
        return this.vonTermAG;
      }
    }

    public DateTime BisTermAG
    {
      get
      {
        return this.bisTermAG;
      }
    }

    public int FapID
    {
      get
      {
        return this.fapID;
      }
    }

    public int AuftragID
    {
      get
      {
        return this.auftragID;
      }
    }

    public int TechPosID
    {
      get
      {
        return this.techPosID;
      }
    }

    public PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus Status
    {
      get
      {
        return this.status;
      }
    }

    public string Positionsnummer
    {
      get
      {
        return this.positionsnummer;
      }
    }

    public int Bearbeitungstyp
    {
      get
      {
        return this.bearbeitungstyp;
      }
    }

    public string AGBezeichnung
    {
      get
      {
        return this.agBezeichnung;
      }
    }

    public string AGNummer
    {
      get
      {
        return this.agNummer;
      }
    }

    public WindowsControlLibrary.WertEinheit Sollmenge
    {
      get
      {
        return this.sollmenge;
      }
    }

    public WindowsControlLibrary.WertEinheit Istmenge
    {
      get
      {
        return this.istmenge;
      }
    }

    public int RessourcenbelegungID
    {
      get
      {
        return this.ressourcenbelegungID;
      }
    }

    public bool CanEigen
    {
      get
      {
        return this.canEigen;
      }
    }

    public PPS.Fertigungsaufträge.Enum.FertigungsauftragTyp FaTyp
    {
      get
      {
        return this.faTyp;
      }
    }

		/// <summary>
		/// Instances are created only by the loaders below.
		/// </summary>
		private FertigungsauftragPositionZusammenfassung()
		{

		}

    public static ArrayList GetZusammenfassungByFA(int faid) 
    {
      return (GetZusammenfassung(faid, false));
    }

		public static ArrayList GetZusammenfassungByTP(int techposid)
		{
			return GetZusammenfassung(techposid, true);
		}

    private static ArrayList GetZusammenfassung(int id, bool byTechpos) 
    {
      ArrayList returnVal = new ArrayList();

      // Joins each position to its parent position, with both required to be unarchived; the
      // filter that follows picks the parent's order or the position's technology position.
      string sql = "SELECT fap.positionid AS fapid, fap.apositionsnummer as fapposnum, fap.auftragid, f.estatus, ag.abezeichnung, ag.aarbeitsgangnummer, fap.fpsollmenge, fap.fpsollmengewe, fap.fpistmenge, fap.fpistmengewe, f.bFertigungsauftragTyp, terag.dateStart AS dateStartAG, terag.dateEnde AS dateEndeAG, rb.dateVon AS dateStartRB, rb.dateBis AS dateEndeRB, rb.ebearbeitungstyp, rb.ressourcenbelegungsid, tp.bcaneigen AS tpcaneigen, tp.positionid AS techposid FROM fertigungsauftragsposition fap JOIN fertigungsauftragsposition hpos ON hpos.barchiv=0 AND fap.barchiv=0 AND hpos.positionid = fap.oberpositionid ";

      if (byTechpos)
      {
        sql += "AND fap.techposid = " + id.ToString();
      }
      else
      {
        sql += "AND hpos.auftragid = " + id.ToString();
      }

      // The parent must be top-level, the position must have etyp 1 and must not be deleted. The
      // LEFT JOINs with the WHERE clause keep only positions that have a booking or a scheduled
      // step. Because bookings join on techposid, one position can yield several rows, ordered by
      // bearbeitungstyp.
      sql += " AND hpos.oberpositionid IS NULL AND fap.etyp = 1 AND fap.fapgeloeschtid IS NULL JOIN arbeitsgang ag ON ag.arbeitsgangid = fap.komponentenid JOIN fertigungsauftrag f ON f.barchiv=0 AND f.auftragid = fap.auftragid JOIN techposition tp ON fap.techposid = tp.positionid LEFT JOIN terminierterag terag ON terag.fapid = fap.positionid LEFT JOIN ressourcenbelegung rb ON rb.posid = fap.techposid WHERE rb.ressourcenbelegungsid IS NOT NULL OR terag.terminierteragid IS NOT NULL ORDER by fap.positionid, rb.ebearbeitungstyp";

      using 
      (
        DataReaderEx dataReader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql, new Parameter[0])
      ) 
      {
        
        while (dataReader.Read()) 
        {
          FertigungsauftragPositionZusammenfassung obj = new FertigungsauftragPositionZusammenfassung();

          // Each of these four dates is set only when its column holds a value.
          if (!dataReader.IsDBNull("dateStartAG"))
          {
            obj.vonTermAG = dataReader.GetDateTime("dateStartAG");
          }

          if (!dataReader.IsDBNull("dateEndeAG"))
          {
            obj.bisTermAG = dataReader.GetDateTime("dateEndeAG");
          }

          if (!dataReader.IsDBNull("dateStartRB"))
          {
            obj.von = dataReader.GetDateTime("dateStartRB");
          }

          if (!dataReader.IsDBNull("dateEndeRB"))
          {
            obj.bis = dataReader.GetDateTime("dateEndeRB");
          }

          obj.auftragID = dataReader.GetInt32("auftragID");
          obj.fapID = dataReader.GetInt32("fapID");
          obj.techPosID = dataReader.GetInt32("techposid");
          obj.status =  
            PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.GetByID(dataReader.GetInt32("eStatus"));

          obj.positionsnummer = dataReader.GetNullsafeString("fapposnum");
          // Rows without a booking carry no booking type and get NONE.
          if (dataReader.IsDBNull("ebearbeitungstyp"))
          {
            obj.bearbeitungstyp = FertigungsauftragPositionZusammenfassung.NONE;
          }
          else
          {
            obj.bearbeitungstyp = dataReader.GetInt32("ebearbeitungstyp");
          }

          obj.agBezeichnung = dataReader.GetNullsafeString("abezeichnung");
          obj.agNummer = dataReader.GetNullsafeString("aarbeitsgangnummer");

          obj.sollmenge = WindowsControlLibrary.WE.GetWertEinheit(dataReader, "fpsollmenge");

          obj.istmenge = WindowsControlLibrary.WE.GetWertEinheit(dataReader, "fpistmenge");

          obj.ressourcenbelegungID = dataReader.GetNullsafeInt("ressourcenbelegungsid");

          // The flag is read as a 16-bit value; only 1 counts as true.
          obj.canEigen = (dataReader.GetInt16("tpcaneigen") == 1);

          obj.faTyp = (PPS.Fertigungsaufträge.Enum.FertigungsauftragTyp)dataReader.GetInt32("bFertigungsauftragTyp");

          // sortiert einfügen

          int.TryParse(obj.positionsnummer, out obj.positionsnummerInt);

          bool inserted = false;

          // Scans backward for the last entry whose number is less than or equal to the new one
          // and inserts after it. For example, a new 20 into 10, 20, 30 lands after the existing
          // 20 at index 2, so equal numbers keep the reader's order.
          for (int i = returnVal.Count - 1; i >= 0 && !inserted; i--)
          {
            if (((FertigungsauftragPositionZusammenfassung)returnVal[i]).positionsnummerInt <= obj.positionsnummerInt)
            {
              inserted = true;

              returnVal.Insert(i + 1, obj);
            }
          }

          // No entry was less than or equal, so the row becomes the first one; this also handles
          // the empty list.
          if (! inserted)
          {
            returnVal.Insert(0, obj);
          }
        }
      }

      return (returnVal);
    }

    /// <summary>
    /// Index 0 holds the type abbreviation plus the order number, 1 the technology number and
    /// description, 2 the latest date or else the wish start, 3 the earliest date or else the wish
    /// finish, 4 the customer names and 5 the offer label or status text.
    /// </summary>
    public static string[] GetFABasisInformationen(int faid) 
    {
      string[] returnValue = new string[6];

      // An ID of 0 returns six null entries without querying; a missing order row does the same.
      if (faid == 0) 
      {
        return returnValue;
      }

      string sql = "SELECT f.eart, f.aauftragnummer, t.atechnologienummer, t.abezeichnung, f.datefruehester, f.datespaetester, f.datewunschstart, f.datewunschfertig, f.bFertigungsauftragTyp, f.estatus, k.afirm1 FROM fertigungsauftrag f JOIN technologie t ON t.technologieid = f.technologieid AND f.auftragid = " + faid.ToString() + " LEFT JOIN feauftragbelegzuordnung fbz ON fbz.feauftragid = f.auftragid LEFT JOIN kunden k ON k.kundenid = fbz.kundenid ";

      using 
      (
        DataReaderEx dataReader = 
          Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql, new Parameter[0])
      ) 
      {
        if (dataReader.Read())
        {
          // The abbreviation is placed directly before the number, with no separator.
          returnValue[0] = 
            PPS.Fertigungsaufträge.Enum.FertigungsauftragArt.GetByID(dataReader.GetInt32("eArt")).Kürzel + 
            dataReader.GetInt32("aauftragnummer");

          // Type 0 shows the translated offer label instead of a status.
          if (dataReader.GetInt32("bFertigungsauftragTyp") == 0)
          {
            returnValue[5] = Sprachtools.Translate("Angebot");
          }
          else
          {
            returnValue[5] = 
              PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.GetByID(
              dataReader.GetInt32("eStatus")).Bezeichnung_Translate;
          }

          returnValue[1] = 
            dataReader.GetString("atechnologienummer") + " - " + 
            dataReader.GetString("abezeichnung");

          // Dates are formatted as the short date followed by a 24-hour time; if neither column
          // holds a value, the entry stays null.
          if (!dataReader.IsDBNull("datespaetester")) 
          {
            returnValue[2] = dataReader.GetDateTime("datespaetester").ToShortDateString() + " " + dataReader.GetDateTime("datespaetester").ToString("HH:mm");
          } 
          else if (!dataReader.IsDBNull("datewunschstart"))
          {
            returnValue[2] = dataReader.GetDateTime("datewunschstart").ToShortDateString() + " " + dataReader.GetDateTime("datewunschstart").ToString("HH:mm");
          }

          if (!dataReader.IsDBNull("datefruehester")) 
          {
            returnValue[3] = dataReader.GetDateTime("datefruehester").ToShortDateString() + " " + dataReader.GetDateTime("datefruehester").ToString("HH:mm");
          } 
          else if (!dataReader.IsDBNull("datewunschfertig"))
          {
            returnValue[3] = dataReader.GetDateTime("datewunschfertig").ToShortDateString() + " " + dataReader.GetDateTime("datewunschfertig").ToString("HH:mm");
          }

          returnValue[4] = dataReader.GetNullsafeString("afirm1");

          // The LEFT JOIN to customer assignments gives one row per assignment, so further rows
          // append their names, e.g. two assignments give "A, B".
          while (dataReader.Read()) 
          {
            returnValue[4] += ", " + dataReader.GetNullsafeString("afirm1");
          }
        }
      }

      return returnValue;
    }
	}
}
