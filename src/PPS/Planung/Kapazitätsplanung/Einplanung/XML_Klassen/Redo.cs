/*
 * Marked obsolete, Redo loads the redo DataSet through FileWorking and, for each row of its
 * umplanung table, loads the Ressourcenbelegung by ID. It copies von and bis from the row's first
 * umplanung_destination child, then saves.
 */
using System; 
using System.Data;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen {
    /// <summary>
    /// Verwendung veraltet - stattdessen UndoRedoLogs verwenden
    /// </summary>
    [Obsolete("Das Konzept Änderungen in XML-Dateien zu schreiben wurde verworfen, bitte stattdessen UndoRedoLog verwenden.")]
    public class Redo  
    {
        public static void MakeRedo()
        {
            DataSet ds = FileWorking.LoadRedoDataSet();
            DataTable dt = ds.Tables["umplanung"];
            Ressourcenbelegung res; 

            foreach(DataRow row in dt.Rows)
            {
                res = new Ressourcenbelegung((int)row["ressourcenbelegungID"]);
                // A row without a child row throws IndexOutOfRangeException here.
                res.DateVon = (DateTime)row.GetChildRows("umplanung_destination")[0]["von"];
                res.DateBis = (DateTime)row.GetChildRows("umplanung_destination")[0]["bis"];
                res.Save();
            }
        }
    }
}
