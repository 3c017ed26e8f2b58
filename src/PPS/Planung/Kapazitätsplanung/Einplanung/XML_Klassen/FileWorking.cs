using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data;
using System.Xml;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen;
using System.Xml.Schema;
using Fenvito.Globalization;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen
{
    /// <summary>
    /// Diese Klasse übernimmt die arbeitsdatei mit entsprechenen UndoRedo informationen
    /// </summary>
    [Obsolete("Das Konzept Änderungen in XML-Dateien zu schreiben wurde verworfen, " +
        "bitte stattdessen UndoRedoLog verwenden.")]
    public class FileWorking
    {
        #region behelf funktionen zur ermittelung der pfade und attribute
        
        /// <summary>
        /// Ermittelt ob ein Registryschema angelegt wurde
        /// </summary>
        /// <returns></returns>
        private static bool RegistrySchemeExists()
        {
            string pfad = Application.StartupPath;
            // All files live in a PlanungXML subfolder of the program directory, so the program
            // needs write access there.
            pfad = pfad + @"\PlanungXML\Registry.xsd";
            return(File.Exists(pfad));
            
        }

        private static bool RegistryDataExists()
        {
            string pfad = Application.StartupPath;
            pfad = pfad + @"\PlanungXML\Registry.xml";
            return(File.Exists(pfad));
        }

        private static string RegistrySchemeFilePath()
        {
            string pfad = Application.StartupPath;
            pfad = pfad + @"\PlanungXML\Registry.xsd";
            return (pfad);
        }

        private static string RegistryDataFilePath()
        {
            string pfad = Application.StartupPath;
            pfad = pfad + @"\PlanungXML\Registry.xml";
            return (pfad);
        }

        private static bool PlanungDataExists(int ID)
        {
            string pfad = Application.StartupPath;
            pfad = pfad + @"\PlanungXML\Planung" + ID.ToString() + ".xml";
            return (File.Exists(pfad));
        }

        private static string PlanungDataFilePath(int ID)
        {
            string pfad = Application.StartupPath;
            pfad = pfad + @"\PlanungXML\Planung" + ID.ToString() + ".xml";
            return (pfad);
        }

        #endregion

        /// <summary>
        /// Ein DataSet mit der UndoRedo-Struktur laden und retournieren
        /// </summary>
        private static DataSet LoadRegistry()
        {
            //test ob Schema vorhanden ist
            if (!FileWorking.RegistrySchemeExists())
            {
                throw new FileNotFoundException(Sprachtools.Translate("Das Registryschema konnte nicht gefunden werden!"));
            }
            //test ob Registry vorhanden ist
            if (!FileWorking.RegistryDataExists())
            {
                throw new FileNotFoundException(Sprachtools.Translate("Die Registrydaten konnten nicht gefunden werden!"));
            }

            DataSet dsRegistry = new DataSet();
            dsRegistry.ReadXmlSchema(FileWorking.RegistrySchemeFilePath());
            dsRegistry.ReadXml(FileWorking.RegistryDataFilePath());
            return (dsRegistry);
        }

        /// <summary>
        /// Eine PlanungDataSet mit der entsprechenden XML-ID laden und retournieren
        /// </summary>
        private static UmplanungDataSet LoadPlanung(int ID)
        {
            //test ob erste Planung vorhanden ist
            if (!FileWorking.PlanungDataExists(ID))
            {
                throw new FileNotFoundException(Sprachtools.Translate("Die benötigte Daten zum Undo konnten nicht gefunden werden!"));
            }
            UmplanungDataSet ds = new UmplanungDataSet();
            FileStream FS = new FileStream(FileWorking.PlanungDataFilePath(ID), FileMode.Open);
            XmlTextReader xmlTR = new XmlTextReader(FS);
            // Setting the resolver to null prevents external entities or DTDs from being loaded
            // while the file is read.
            xmlTR.XmlResolver = null;
            XmlValidatingReader xmlVR = new XmlValidatingReader(xmlTR);
            xmlVR.ValidationEventHandler += new ValidationEventHandler(xmlVR_ValidationEventHandler);
            try
            {
                // Reading goes through the plain text reader, so the validating reader and its
                // handler are not involved in this read.
                ds.ReadXml(xmlTR);
            }
            catch (XmlException xmlExc)
            {
                throw new System.Exception(Sprachtools.Translate("Beim Lesen der Daten ist ein Fehler aufgetreten! {0}",
                    xmlExc.Message));
            }
            finally
            {
                // Only the file stream is closed; the readers are not disposed separately.
                FS.Close();
            }
            return (ds);
        }

        private static void xmlVR_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            throw new XmlException(Sprachtools.Translate("Die eingelesenen XML-Daten sind nicht schemakonform!"));
        }

        /// <summary>
        /// Laden eines PlanungDataSets im Sinne eines Undo Vorganges
        /// </summary>
        public static UmplanungDataSet LoadUndoDataSet()
        {
            //Registry laden
            DataSet dsReg = FileWorking.LoadRegistry();
            DataTable dtRegistry = dsReg.Tables["registry"];
            DataRow drRegistry1 = dtRegistry.Rows[0];

            // Only the first row of the registry table is used; the ids are file numbers starting
            // at 1, and -1 means "not possible".
            int undoID = (int)drRegistry1["undoID"];
            int redoID = (int)drRegistry1["redoID"];

            //prüfe ob ein Undo überhaupt sinnvoll ist
            if (undoID == -1)
            {
                throw new System.ApplicationException(Sprachtools.Translate("Rückgängigmachen(Undo) nicht möglich!"));
            }

            //Anzahl der gültigen Planungen ermitteln
            int planungsAnzahl = 0;
            if (redoID == -1)
            {
                planungsAnzahl = undoID;
            }
            else
            {
                // When redo is possible, the planning files 1..redoID-1 are the valid history.
                planungsAnzahl = redoID - 1;
            }
            //neuen RedoZeiger ermitteln
            int newRedoID = planungsAnzahl;

            //Planung mit entspr. XmlID öffnen
            UmplanungDataSet ds = FileWorking.LoadPlanung(undoID);
            
            //neue UndoID ermitteln
            int newUndoID = undoID - 1;
            // Id 0 never exists because files start at 1, so moving back from 1 marks undo as
            // impossible.
            if (newUndoID == 0) newUndoID = -1;

            //Undo und Redo-Zeiger Aktualisieren
            drRegistry1["undoID"] = newUndoID;
            drRegistry1["redoID"] = newRedoID;
            // The registry is written only after the planning has loaded, so a missing file leaves
            // the pointers unchanged.
            dsReg.WriteXml(FileWorking.RegistryDataFilePath());

            return (ds);
        }

        /// <summary>
        /// Laden eines PlanungDataSets im Sinne eines Redo Vorganges
        /// </summary>
        public static UmplanungDataSet LoadRedoDataSet()
        {
            //Registry laden
            DataSet dsReg = FileWorking.LoadRegistry();
            DataTable dtRegistry = dsReg.Tables["registry"];
            DataRow drRegistry = dtRegistry.Rows[0];

            int undoID = (int)drRegistry["undoID"];
            int redoID = (int)drRegistry["redoID"];

            //teste ob ein Redo überhaupt sinnvoll ist
            if (redoID == -1)
            {
                throw new System.ApplicationException(Sprachtools.Translate("Wiederholen(Redo) nicht möglich!"));
            }
            
            //Neuen IDs ermitteln
            int newRedoID;
            int newUndoID;
            if (undoID == -1)
            {
                newUndoID = 1;
            }
            else
            {
                newUndoID = undoID + 1;
            }
            newRedoID = redoID + 1;
            // The redo pointer moves forward only while a next file exists; after the last one,
            // redo becomes -1.
            if (!FileWorking.PlanungDataExists(newRedoID))
            {
                newRedoID = -1;
            }

            drRegistry["undoID"] = newUndoID;
            drRegistry["redoID"] = newRedoID;

            // Unlike undo, the pointers are saved before loading; if LoadPlanung fails, the
            // registry has already moved.
            dsReg.WriteXml(FileWorking.RegistryDataFilePath());

            //Planung mit entspr. XmlID öffnen
            UmplanungDataSet ds = FileWorking.LoadPlanung(redoID);

            return (ds);
        }

        /// <summary>
        /// laden eines leeren PlanungsDataSets
        /// </summary>
        public static UmplanungDataSet LoadEmptyPlanungDataSet()
        {
            
            UmplanungDataSet ds = new UmplanungDataSet();
            

            return (ds);
        }

        /// <summary>
        /// Speichert einen neue Planung in das System (Registry sowie Planungen)
        /// </summary>
        public static void DatenZurückschreiben(UmplanungDataSet dsPlanung)
        {
            //Registry laden
            DataSet dsReg = FileWorking.LoadRegistry();
            DataTable dtRegistry = dsReg.Tables["registry"];
            DataRow drRegistry = dtRegistry.Rows[0];

            int redoID = (int)drRegistry["redoID"];
            int undoID = (int)drRegistry["undoID"];

            int newPlanungID;
            int newUndoID;
            int newRedoID;

            //Falls ein Redo möglich war müssen alle folgenden Planungen 
            //(mit ID >= redoID) im spez. Verzeichnis gelöscht werden
            //und die neue Planung erhält die bisherige redoID
            if (redoID == -1)
            {
                //keine Redomöglichkeit vorhanden
                if (undoID == -1)
                {
                    //Undo nicht möglich
                    newPlanungID = 1;
                }
                else
                {
                    //Undo möglich
                    newPlanungID = undoID + 1;
                }
                newUndoID = newPlanungID;
                newRedoID = -1;
            }
            else
            {
                //Redo möglich
                int ID = redoID;
                // Deletes contiguous files from redoID on and stops at the first gap, so files
                // after a gap remain.
                while (true)
                {
                    if (!FileWorking.PlanungDataExists(ID)) break;
                    File.Delete(FileWorking.PlanungDataFilePath(ID));
                    ID++;
                }
                newPlanungID = redoID;
                
                //undo möglich
                newUndoID = newPlanungID;
                newRedoID = -1;
            }

            //Neue Planung abspeichern
            XmlTextWriter planTW;
            // FileMode.Create overwrites an existing file with the same number.
            FileStream fsPlan = new FileStream(FileWorking.PlanungDataFilePath(newPlanungID),
                FileMode.Create);
            planTW = new XmlTextWriter(fsPlan, System.Text.Encoding.UTF8);
            dsPlanung.WriteXml(planTW);
            // Only the stream is closed, which also ends the writer's output once it has been
            // flushed by WriteXml.
            fsPlan.Close();

            //Registry mit neuen Daten versorgen
            drRegistry["undoID"] = newUndoID;
            drRegistry["redoID"] = newRedoID;

            //Registry wegschreiben
            dsReg.WriteXml(FileWorking.RegistryDataFilePath());

        }

        

        /// <summary>
        /// für Debugging: Registry zurücksetzen und alle Planungen löschen
        /// </summary>
        public static void ResetAll()
        {
            //Registry laden
            DataSet dsReg = FileWorking.LoadRegistry();
            DataTable dtRegistry = dsReg.Tables["registry"];
            DataRow drRegistry = dtRegistry.Rows[0];

            // Pointers are reset before deleting, so an interrupted delete still leaves a
            // consistent empty state.
            drRegistry["undoID"] = -1;
            drRegistry["redoID"] = -1;

            dsReg.WriteXml(FileWorking.RegistryDataFilePath());

            //alle Dateien im spez. Verzeichnis löschen
            int counter = 1;
            // Starts at 1 and stops at the first missing number, like the delete loop in
            // DatenZurückschreiben.
            while (true)
            {
                if (!FileWorking.PlanungDataExists(counter)) break;
                File.Delete(FileWorking.PlanungDataFilePath(counter));
                counter++;
            }
        }
    }
}
