using System.Collections.Generic;
using WindowsControlLibrary;

namespace FiBuModul
{
  /// <summary>
  /// Liefert die Bonitätsmitarbeiterzahlinformationen zu einer gegeben ID.
  /// </summary>
  public class BonitätMitarbeiterzahl : IntStringListe
  {
    //Lookup von ID nach Bezeichnung
    static SortedList<int, string> int2string = null;

    //Lookup von Bezeichnung nach ID
    static SortedList<string, int> string2int = null;


    /// <summary>
    /// Returns an empty string if the ID is not in the mitarbeiterzahl table.
    /// </summary>
    public static string GetBezeichnung(int id)
    {
      return getBezeichung("mitarbeiterzahl", "mitarbeiterzahlid", "aanzahl", id, ref int2string, ref string2int);
    }

    /// <summary>
    /// Labels come from the aanzahl column; unknown or "keine Angaben" gives 0.
    /// </summary>
    public static int GetID(string bezeichnung)
    {
      return getID("mitarbeiterzahl", "mitarbeiterzahlid", "aanzahl", bezeichnung, ref int2string, ref string2int);
    }
  }
}
