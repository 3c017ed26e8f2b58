/*
 * Provides two-way lookups between an integer ID column and a name column of a database table.
 * Each subclass owns a pair of static SortedLists and passes them by ref together with its table
 * and column names, so each lookup table keeps its own cache. The first call fills both lists from
 * the whole table through Init. Later misses query one row and add it to the lists. When several
 * IDs share a name, string2int keeps the first ID that was read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WindowsControlLibrary;
using Db = WindowsControlLibrary.DbTools;
using Fenvito.Globalization;

namespace FiBuModul
{
  /// <summary>
  /// Basisklasse für Listen, die zu einer IntID aus einer Datenbanktabelle einen String liefern
  /// und umgekehrt.
  /// </summary>
  public abstract class IntStringListe
  {
    /// <summary>
    /// Liefert den Bezeichnung, Je nach dem, von welcher IntStringListen-Klasse diese Methode
    /// aufgerufen wird. (Statische vererbung)
    /// </summary>
    /// <param name="id">Die ID</param>
    public static string GetBezeichnung(int id)
    {
      // Returns only "" or 0. The subclasses hide this method and GetID with versions that call
      // the protected helpers.
      return "";
    }

    /// <summary>
    /// Liefert die Id, Je nach dem, von welcher IntStringListen-Klasse diese Methode
    /// aufgerufen wird. (Statische vererbung)
    /// </summary>
    /// <param name="bezeichnung">Die Bezeichnung</param>
    public static int GetID(string bezeichnung)
    {
      return 0;
    }

    /// <summary>
    /// A cache hit returns the name directly. On a miss, the single row for the ID is queried,
    /// cached and returned. If no row exists, "" is returned and nothing is cached, so the same
    /// unknown ID is queried again on every call.
    /// </summary>
    protected static string getBezeichung(
      string table, string idrow, string bezeichnungrow, int id,
      ref SortedList<int, string> int2string, ref SortedList<string, int> string2int)
    {
      if (int2string == null) Init(table, idrow, bezeichnungrow, ref int2string, ref string2int);

      if (int2string.ContainsKey(id))
      {
        return int2string[id];
      }

      DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
      using (IDataReaderEx rd = dbConn.getResultReaderEx(
        "SELECT " + idrow + "," + bezeichnungrow + " FROM " + table + " WHERE " + idrow + "=" + id))
      {
        if (rd.Read())
        {
          // This Add has no guard because the ContainsKey check above already ruled out the ID.
          int2string.Add(rd.GetInt32(idrow), rd.GetString(bezeichnungrow));
          if (!string2int.ContainsKey(rd.GetString(bezeichnungrow)))
          {
            string2int.Add(rd.GetString(bezeichnungrow), rd.GetInt32(idrow));
          }

          return rd.GetString(bezeichnungrow);
        }
      }
      return "";
    }

    /// <summary>
    /// Looks up an exact name in the cache first. On a miss, the table is queried by name. 0 is
    /// returned both for the "keine Angaben" text and for a name that is not in the table.
    /// </summary>
    protected static int getID(
      string table, string idrow, string bezeichnungrow, string bezeichnung,
      ref SortedList<int, string> int2string, ref SortedList<string, int> string2int)
    {
      if (string2int == null) Init(table, idrow, bezeichnungrow, ref int2string, ref string2int);

      if (string2int.ContainsKey(bezeichnung))
      {
        return string2int[bezeichnung];
      }

      // Both sides are trimmed, so "keine Angaben " also matches. This check runs only after the
      // cache lookup, so a table row with exactly that name still returns its own ID.
      if (bezeichnung.Trim() == Sprachtools.Translate("keine Angaben").Trim())
        return 0;

      DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

      using (IDataReaderEx rd = dbConn.getResultReaderEx(
        "SELECT "
        + idrow + "," + bezeichnungrow
        + " FROM "
        + table
        + " WHERE "
        + bezeichnungrow + "='" + Db.Escape(bezeichnung) + "'"))
      {
        if (rd.Read())
        {
          if (!int2string.ContainsKey(rd.GetInt32(idrow)))
          {
            int2string.Add(rd.GetInt32(idrow), rd.GetString(bezeichnungrow));          
          }
          if (!string2int.ContainsKey(rd.GetString(bezeichnungrow)))
          {
            string2int.Add(rd.GetString(bezeichnungrow), rd.GetInt32(idrow));
          }

          return rd.GetInt32(idrow);
        }
      }
      return 0;
    }

    /// <summary>
    /// Replaces both lists with new ones built from every row of the table. A repeated ID makes
    /// int2string.Add throw. For example, rows (1,"gut") and (4,"gut") give GetBezeichnung(4) =
    /// "gut" but GetID("gut") = 1.
    /// </summary>
    private static void Init(string table, string idrow, string bezeichnungrow, ref SortedList<int, string> int2string, ref SortedList<string, int> string2int)
    {
      int2string = new SortedList<int, string>();
      string2int = new SortedList<string, int>();
      DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
      using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT " + idrow + "," + bezeichnungrow + " FROM " + table))
      {
        while (rd.Read())
        {
          int2string.Add(rd.GetInt32(idrow), rd.GetString(bezeichnungrow));
          if (!string2int.ContainsKey(rd.GetString(bezeichnungrow)))
          {
            string2int.Add(rd.GetString(bezeichnungrow), rd.GetInt32(idrow));
          }
        }
      }
    }

  }
}
