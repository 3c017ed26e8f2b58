/*
 * Writes error lines to a UTF-8 log file in the Import_Log folder and reads such a log back. An
 * instance appends lines through one open StreamWriter until DateiAbschließen closes it. The
 * static FehlerdateiAuslesen then returns all lines and deletes the file, so each log is read
 * once.
 */
using System.Text;

namespace Import.ImportFactorys
{
    public class Fehlerdatei
    {
        private string fehlerDatei;
        private System.IO.StreamWriter writer;
        /// <summary>
        /// Log files always live in Import_Log below the program folder.
        /// </summary>
        private string ordnerpfad = System.Windows.Forms.Application.StartupPath + "\\Import_Log";

        /// <summary>
        /// The folder is created when missing, and the writer opens the file in append mode, so an
        /// existing log keeps its lines. For a null name nothing is opened.
        /// </summary>
        public Fehlerdatei(string dateiName)
        {
            if (dateiName != null)
            {
                this.fehlerDatei = dateiName;
                System.IO.Directory.CreateDirectory(ordnerpfad);
                writer = new System.IO.StreamWriter(ordnerpfad + "\\" + fehlerDatei, true, System.Text.Encoding.UTF8);
            }
        }

        public void DateiAbschließen()
        {
            writer.Close();
        }

        /// <summary>Lines written to the logs so far; the ASCII import counts its refused records by it.</summary>
        public static int Zeilen;

        public void Hinzufügen(string fehler)
        {
            this.writer.WriteLine(fehler);
            // Zeilen is static, so it sums the lines written by all instances, not just this one.
            Zeilen++;
        }

        public static System.Collections.ArrayList FehlerdateiAuslesen(string dateiName)
        {
            System.Collections.ArrayList arr = new System.Collections.ArrayList();

            System.IO.StreamReader read = new System.IO.StreamReader(System.Windows.Forms.Application.StartupPath + "\\Import_Log\\" + dateiName, System.Text.Encoding.UTF8);

            string zeile = null;

            do
            {
                zeile = read.ReadLine();
                if (zeile != null)
                {
                    arr.Add(zeile);
                }
            } while (zeile != null);

            read.Close();
            // Because the file is deleted after reading, a second call for the same name finds no
            // file to read.
            DateiLöschen(dateiName);

            return arr;
        }

        public static bool DateiLöschen(string dateiName)
        {
            System.IO.File.Delete(System.Windows.Forms.Application.StartupPath + "\\Import_Log\\" + dateiName);

            // File.Delete raises no error for a missing file, so the result comes from checking
            // whether the file still exists afterwards.
            if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\Import_Log\\" + dateiName))
            {
                return false;
            }
            return true;
        }
    }
}
