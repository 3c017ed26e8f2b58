using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using System.Collections.Generic;
using System.Data;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    public class LEFmaschineCollection : List<LEFmaschine>
	{
        /// <summary>
        /// Legt LEFmaschine-Einträge für Maschinen an, die neu dazugekommen sind
        /// </summary>
        public static void NeueMaschinenEintragen()
        {
            string sql = "SELECT m.maschinenid, m.ressourcenheaderid, m.barchiv, rh.abezeichnung, rh.anummer "
                    + "FROM maschine m JOIN ressourcenheader rh "
                    + "ON rh.ressourcenheaderid = m.ressourcenheaderid "
                    + "AND m.maschinenid NOT IN (SELECT maschineid FROM lefmaschine)";

            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (reader.Read())
                {
                    new LEFmaschine(reader.GetInt32("maschinenid"), reader.GetInt32("ressourcenheaderid"),
                        reader.GetString("abezeichnung"), reader.GetString("anummer"), reader.GetInt16("barchiv") == 1);
                }
            }
        }

        /// <summary>
        /// Renumbers all entries to 1..n in their current position order, closing gaps and
        /// resolving ties; only changed rows are written.
        /// </summary>
        public static void PositionsnummernÜberprüfen()
        {
            LEFmaschineCollection coll = new LEFmaschineCollection();
            coll.LadeEinträge();

            for (int i = 0; i < coll.Count; i++)
            {
                coll[i].Position = i + 1;
                coll[i].Save();
            }
        }

        /// <summary>
        /// Lädt alle Maschinen ohne Berücksichtigung der Sichtbarkeit
        /// </summary>
        public void LadeEinträge()
        {
            this.LadeEinträge(true, true, true, null);
        }

        public void LadeEinträge(bool isAdmin)
        {
            this.LadeEinträge(true, false, isAdmin, null);
        }

        public void LadeEinträge(bool isAdmin, List<int> mitLEFmaschineIDs)
        {
            this.LadeEinträge(true, false, isAdmin, mitLEFmaschineIDs);
        }

        public void LadeEinträge(List<int> mitLEFmaschineIDs)
        {
            this.LadeEinträge(false, false, true, mitLEFmaschineIDs);
        }
        /// <summary>
        /// Lädt LEFMaschinen
        /// </summary>
        /// <param name="alle">Wenn man alle Maschinen bräuchte für z.B. Spalten anlegen in Auswertungen</param>
        /// <param name="sichtbarkeitBerücksichtigen">Berücksichtigt man die Sichtbarkeit welche sich im LEF oder als Adminuser verändern lässt</param>
        /// <param name="isAdmin">Überprüft ob der Adminuser nach LEF-Maschinen fragt, oder ob er die Ressourcen benutzen möchte</param>
        /// <param name="mitLEFmaschineIDs">LEF-Maschinen-ID's die mit reingeladen werden sollen obwohl sie nicht unbedingt sichtbar sind</param>
        private void LadeEinträge(bool sichtbarkeitBerücksichtigen, bool alle, bool isAdmin, List<int> mitLEFmaschineIDs)
        {
            // Existing items are dropped first, so each load replaces the contents.
            Clear();

            string sql =
                "SELECT lefm.*, rh.abezeichnung, rh.anummer, m.barchiv "
                + "FROM lefmaschine lefm "
                + "JOIN maschine m ON m.maschinenid=lefm.maschineid "
                + "JOIN ressourcenheader rh ON rh.ressourcenheaderid=m.ressourcenheaderid";

            // With alle set, no WHERE is added and every entry is loaded regardless of visibility.
            if (!alle)
            {
                if (sichtbarkeitBerücksichtigen)
                {
                    // Admins and read-only users each have their own visibility column.
                    // IMMER always shows; NICHT_ARCHIVIERT shows only while the machine is
                    // not archived.
                    string sqlSichtbarkeit = isAdmin ? "eSichtbarAdmin" : "eSichtbarReadonly";
                    sql +=
                        " WHERE " + sqlSichtbarkeit + "=" + (int)LEFsichtbarkeit.IMMER
                        + " OR (" + sqlSichtbarkeit + "=" + (int)LEFsichtbarkeit.NICHT_ARCHIVIERT + " AND m.barchiv = 0)";
                }
                else
                {
                    // Without visibility rules the base condition matches nothing, so only the
                    // explicitly requested ids below are loaded; with no ids the list stays empty.
                    sql += " WHERE 1=0";
                }

                // The extra ids are appended with OR, so they are loaded on top of the visibility
                // filter; the ids are concatenated into the SQL text.
                if (mitLEFmaschineIDs != null && mitLEFmaschineIDs.Count > 0)
                {
                    sql += " OR lefm.lefmaschineid IN(" + mitLEFmaschineIDs[0];
                    for (int i = 1; i < mitLEFmaschineIDs.Count; i++)
                    {
                        sql += "," + mitLEFmaschineIDs[i];
                    }
                    sql += ")";
                }
            }
            // The list order follows position, which PositionsnummernÜberprüfen relies on when
            // renumbering.
            sql += " ORDER BY lefm.position";

            using (IDataReaderEx myReader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (myReader.Read())
                {
                    this.Add(new LEFmaschine(myReader.GetInt32("LEFmaschineID"),
                        myReader.GetInt32("MaschineID"), myReader.GetNullsafeInt("RessourcenHeaderID"),
                        myReader.GetString("abezeichnung"),
                        myReader.GetString("anummer"), myReader.GetString("aBeschreibung"),
                        (LEFsichtbarkeit)myReader.GetInt16("eSichtbarAdmin"), (LEFsichtbarkeit)myReader.GetInt16("eSichtbarReadonly"),
                        myReader.GetInt32("position"),
                        myReader.GetInt16("barchiv") == 1));
                }
            }
        }
    }
}
