/*
 * List of LEFzuordnung entries that also carries a Gelesen flag, which stays false until some
 * caller sets it.
 */
using System.Collections.Generic;
using WindowsControlLibrary;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
    public class ListLEFzuordnung : List<LEFzuordnung>
    {
        public bool Gelesen = false;
    }
}
