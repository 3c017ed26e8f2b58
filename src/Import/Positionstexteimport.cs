/*
 * Handles long position texts in two separate modes chosen by the constructor. With a folder path,
 * Transfer maps the first line of every HWT* file to that file's path, then closes the status
 * dialog and the mapping. With a StringBuilder, Positionstextdateilesen collects the keys of a
 * key=value file that contain the given text. Each method needs the fields its own constructor
 * sets.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.IO;
using WindowsControlLibrary;
using Benutzerverwaltung;
using FiBuModul;

namespace Import
{
   public class Positionstexteimport
   {
      private string textepfad;
      private IdZuordnung idzuordnung;
      private StringBuilder postext;
      public ArrayList posidlist;
      private Statusdialog stat;

      public Positionstexteimport(string Pfad)
      {
         textepfad = Pfad;
         idzuordnung = new IdZuordnung("1", "Positionstexte", true);
         stat = new Statusdialog();
         stat.Show();
         stat.UpdateTextBox("Langtexte");
         stat.Info(textepfad);
      }
      public Positionstexteimport(StringBuilder s)
      {
         postext = s;
      }

      public void Transfer()
      {
         int i = 0;
         string sa;

         string[] fatext = Directory.GetFiles(textepfad, "HWT*");

         for (; i < fatext.Length; i++)
         {
            sa = "";
            if (i == fatext.Length)
            {
               break;
            }
            else
            {
               string Dateiname = fatext[i].ToString();

               // Code page 850 is used for reading; only the first line is kept.
               StreamReader sr = new StreamReader(Dateiname.ToString(), Encoding.GetEncoding(850));
               sa = sr.ReadLine();
               idzuordnung.Schreiben_(sa, Dateiname, "Not use");

               sr.Close();
            }
            stat.Schritt(1, 0);
         }
         stat.Close();
         idzuordnung.SchreibenSchließen();
      }

      public void Positionstextdateilesen()
      {
         StreamReader sr = new StreamReader(IdZuordnung.Verzeichnis + "Positionstexte_1.txt", Encoding.GetEncoding(850));
         string zeile = "";
         posidlist = new ArrayList();

         while (zeile != null)
         {
            zeile = sr.ReadLine();
            if (zeile == null)
            {
               sr.Close();
               return;
            }

            // The key is the part before the first '='; a key matches when it contains the search
            // text anywhere, e.g. 12 matches 123 and 412.
            string[] worte = zeile.Split('=');
            if (worte[0].IndexOf(postext.ToString()) != -1)
               posidlist.Add(worte[0].ToString());
         }
      }
   }
}
