using System.Collections.Generic;
using WindowsControlLibrary;

namespace FiBuModul
{
  /// <summary>
  /// Liefert die Bonitätsliefererfahrungsinformationen zu einer gegeben ID.
  /// </summary>
  public class BonitätLiefererfahrung : IntStringListe
  {
    //Lookup von ID nach Bezeichnung
    static SortedList<int, string> int2string = null;

    //Lookup von Bezeichnung nach ID
    static SortedList<string, int> string2int = null;


    /// <summary>
    /// Returns an empty string if the ID is not in the liefererfahrung table.
    /// </summary>
    public static string GetBezeichnung(int id)
    {
      return getBezeichung("liefererfahrung", "liefererfahrungid", "abez", id, ref int2string, ref string2int);
    }

    /// <summary>
    /// Returns 0 for "keine Angaben" or a label not found; Save relies on this.
    /// </summary>
    public static int GetID(string bezeichnung)
    {
      return getID("liefererfahrung", "liefererfahrungid", "abez", bezeichnung, ref int2string, ref string2int);
    }
  }
}
