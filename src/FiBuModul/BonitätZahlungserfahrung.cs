/*
 * Maps payment-experience IDs to names and back, using the zahlungserfahrungid and abez columns of
 * the zahlungserfahrung table. Its own pair of static caches is passed by ref to the
 * IntStringListe helpers, which fill the caches on first use.
 */
using System.Collections.Generic;
using WindowsControlLibrary;

namespace FiBuModul
{
  public class BonitätZahlungserfahrung : IntStringListe
  {
    static SortedList<int, string> int2string = null;

    static SortedList<string, int> string2int = null;


    /// <summary>
    /// Liefert die Bonitaetszahlungserfahrungsbezeichnung zur gegebenen ID.
    /// </summary>
    public static string GetBezeichnung(int id)
    {
      return getBezeichung("zahlungserfahrung", "zahlungserfahrungid", "abez", id, ref int2string, ref string2int);
    }

    public static int GetID(string bezeichnung)
    {
      return getID("zahlungserfahrung", "zahlungserfahrungid", "abez", bezeichnung, ref int2string, ref string2int);
    }
  }
}
