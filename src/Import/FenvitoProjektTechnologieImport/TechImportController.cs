/*
 * Reads fixed-name ASC export files through a TechnologieReader, turns each split line into a row
 * of a typed DataSet, and hands the filled DataSet to the matching import method under
 * ImportFactorys. The methods follow the same order. They Init the reader with one file, set the
 * progress bar caption, loop over the lines while advancing the bar, and then run the database
 * import in a separate try, so rows parsed before a read failure are still imported. Errors appear
 * in a message box, except in BasisArtikelImportieren, which collects them into a returned string.
 * The technology import also reads a second file of positions and uses a MandantenDatenBereich to
 * drop excluded clients, dates and technologies.
 */
using System;
using System.Collections.Generic;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Planung.Technologien;
using System.Collections;
using System.IO;
using System.Data;
using PPS.Planung.Arbeitsgänge;
using Import.DataSetKlassen.PPS;
using Import.DataSetKlassen.Personal;
using Import.DataSetKlassen.WaWi;
using System.Windows.Forms;

namespace Import.FenvitoProjektTechnologieImport
{
    public class TechImportController
    {
        //Verweis auf die benötigten Dateien
        private const string TechnologieKopfDatei = "D600.ASC";
        private const string TechnologiePositionsDatei = "D601.ASC";
        private const string KalkulationsvorgabenDatei = "D605.ASC";
        private const string ArbeitsgangDatei = "D610.ASC";
        private const string MaschinenDatei = "D620.ASC";
        private const string WerkzeugDatei = "D621.ASC";
        private const string MandantenstammDatei = "D997.ASC";
        private const string PersonalstammDatei = "D016.ASC";
        private const string ArtikelstammDatei = "D002.ASC";

        /// <summary>
        /// Builds Technologie rows from the head file and TechnologiePosition rows from the
        /// position file, then passes techDS to TechnologieImport.ImportTech. The
        /// AusgeschlosseneTechnologien list is filled during the head loop and cleared after the
        /// position loop, so it only holds this run's date-excluded numbers while positions are
        /// read.
        /// </summary>
        public static void TechnologienImportieren(TechnologieDataSet techDS, TechnologieReader reader, Ladebalken ladebalken, MandantenDatenBereich mDBereich)
        {
            // sr is declared outside the try so that the finally block can close the position file
            // even when reading fails part way.
            StreamReader sr = null;
            try
            {
                //1. Technologien erstellen

                reader.Init(TechnologieKopfDatei);
                ladebalken.Aktion = ("Importiere Technologieköpfe");
                //Schleifeninhalt lesen und anlegen
                for (int i = 0; i < reader.DateiZeilen.Length - 1; i++)
                {
                    // The bar advances once per line before any skip check, so skipped lines still
                    // count. The loop stops at Length - 1, so the last entry of DateiZeilen is
                    // never processed.
                    ladebalken.EinzelInkrementieren(reader.DateiZeilen.Length - 1);
                    ArrayList ZeileGetrennt = reader.DateiReader(TechnologieKopfDatei, i);
                    // Only heads whose field 6 is "0" are imported; any other value skips the
                    // line.
                    if ((string)ZeileGetrennt[6] != "0") 
                        continue;
                    if(mDBereich.IstMandantAusgeschlossen((string)ZeileGetrennt[0]))
                        continue;
                    // A head excluded by its date (field 91) is not imported, but its number
                    // (field 1) is remembered in AusgeschlosseneTechnologien.
                    if (mDBereich.IstDatumAusgeschlossen((string)ZeileGetrennt[91]))
                    {
                        mDBereich.AusgeschlosseneTechnologien.Add((string)ZeileGetrennt[1]);
                        continue;
                    }
                    TechnologieDataSet.TechnologieRow TechRow = techDS.Technologie.NewTechnologieRow();
                    TechRow.Nummer = (string)ZeileGetrennt[1];
                    TechRow.Matchcode = (string)ZeileGetrennt[2];
                    
                    TechRow.Bezeichnung = (string)ZeileGetrennt[3];
                    TechRow.LosgroesseEinheit = (string)ZeileGetrennt[5];
                    TechRow.BearbeiterNummer = (string)ZeileGetrennt[67];
                    TechRow.Bemerkung = (string)ZeileGetrennt[69];
                    techDS.Technologie.Rows.Add(TechRow);
                }
                reader.AlleLangtexteInsDataSetSchreiben(techDS, ladebalken);

                //2. Technologiepositionen erstellen
                sr = null;
                // Positions are read line by line from the stream rather than from DateiZeilen.
                // Init sets sr through ref and returns the line count lanz, which bounds the loop.
                int lanz = reader.Init(TechnologiePositionsDatei, ref sr);
                // zfehler counts the positions that were rejected by a techDS constraint when
                // added.
                int zfehler = 0;
                //Schleifeninhalt lesen und anlegen
                ladebalken.Aktion = ("Importiere Technologiepositionen");
                for (int i = 0; i < lanz; i++)
                {
                    ladebalken.EinzelInkrementieren(lanz);
                    ArrayList ZeileGetrennt = reader.ZeileAuslesen(sr.ReadLine());

                    if ((string)ZeileGetrennt[3] == "3") //Bei Textzeilen direkt zum nächsten Schleifendurchlauf
                        continue;
                    bool mitBaugruppen = false;
                    foreach (string e in reader.MandantenMitBaugruppenFertigung)
                    {
                        if ((string)ZeileGetrennt[0] == e)
                            mitBaugruppen = true;
                    }
                    // Only lines of type "5" whose field 33 is "0" become positions. Lines of
                    // excluded clients or excluded technology numbers are then dropped before a
                    // row is built.
                    if ((string)ZeileGetrennt[3] == "5" && (string)ZeileGetrennt[33] == "0")
                    {
                        if (mDBereich.IstMandantAusgeschlossen((string)ZeileGetrennt[0])
                            || mDBereich.IstTechnologieNummerAusgeschlossen((string)ZeileGetrennt[1]))
                            continue;
                        TechnologieDataSet.TechnologiePositionRow PosRow = techDS.TechnologiePosition.NewTechnologiePositionRow();
                        PosRow.TechnologieNummer = (string)ZeileGetrennt[1];
                        // Like the other amounts, Menge is converted after changing "." to
                        // ",".
                        PosRow.Menge = Convert.ToDecimal(((string)ZeileGetrennt[4]).Replace(".", ","));
                        PosRow.Nummer = (string)ZeileGetrennt[5];
                        PosRow.Bezeichnung = (string)ZeileGetrennt[6];
                        PosRow.Einheit = (string)ZeileGetrennt[24];
                        PosRow.Bemerkung = (string)ZeileGetrennt[60];

                        // Rows.Add throws InvalidConstraintException when the row breaks a
                        // constraint of techDS. Such a position is counted and skipped instead of
                        // ending the whole loop.
                        try
                        {
                            techDS.TechnologiePosition.Rows.Add(PosRow);
                        }
                        catch (InvalidConstraintException)
                        {
                            zfehler++;
                            continue;
                        }
                    }
                }
                // Clearing here keeps this run's excluded numbers from carrying over into a later
                // call that uses the same mDBereich.
                mDBereich.AusgeschlosseneTechnologien.Clear();
                // The count is reported once after the loop, e.g. "4 nicht zuordenbare
                // Technologiepositionen" when four Rows.Add calls failed.
                if (zfehler != 0)
                    MessageBox.Show(Sprachtools.Translate("{0} nicht zuordenbare Technologiepositionen!", zfehler));
            }
            catch (Exception e)
            {
                // Any other failure ends both loops. Rows added up to that point stay in techDS.
                MessageBox.Show(Sprachtools.Translate("Fehler!!!!!!!!!! {0}", e.Message));
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
            // Runs even after a read error, so it imports whatever head and position rows were
            // collected.
            try
            {
                Import.ImportFactorys.TechnologieImport.ImportTech(techDS);
            }
            catch (Exception e)
            {
                MessageBox.Show(Sprachtools.Translate("Fehler!!!!!!!!!! {0}", e.Message));
            }
        }

        public static void StammArbeitsgängeImportieren(ArbeitsgangDataSet agDS, TechnologieReader reader, Ladebalken ladebalken)
        {
            try
            {
                reader.Init(ArbeitsgangDatei);
                ladebalken.Aktion = ("Importiere Arbeitsgänge");
                //Schleifeninhalt lesen und anlegen
                for (int i = 0; i < reader.DateiZeilen.Length - 1; i++)
                {
                    ladebalken.EinzelInkrementieren(reader.DateiZeilen.Length - 1);
                    ArrayList ZeileGetrennt = reader.DateiReader(ArbeitsgangDatei, i);
                    ArbeitsgangDataSet.ArbeitsgangRow AGRow = agDS.Arbeitsgang.NewArbeitsgangRow();
                    AGRow.Nummer = (string)ZeileGetrennt[1];
                    AGRow.Bezeichnung = (string)ZeileGetrennt[2];
                    // Decimal fields use "." in the file. The dot is replaced by "," and the value
                    // is parsed with the current culture, so "1.5" becomes 1.5 only where the
                    // comma is the decimal separator. A non-numeric field throws and ends the
                    // loop, which leaves later lines unread.
                    AGRow.TA = Convert.ToDecimal(((string)ZeileGetrennt[3]).Replace(".", ","));
                    // The field indexes do not follow the row's column order: TSLohn comes from
                    // field 14, while TSMasch comes from field 4.
                    AGRow.TSLohn = Convert.ToDecimal(((string)ZeileGetrennt[14]).Replace(".", ","));
                    AGRow.TSMasch = Convert.ToDecimal(((string)ZeileGetrennt[4]).Replace(".", ","));
                    AGRow.AusbringEinheit = (string)ZeileGetrennt[13];
                    AGRow.MaschinenNummer = (string)ZeileGetrennt[9];
                    AGRow.MaschinenkostenTAMin = Convert.ToDecimal(((string)ZeileGetrennt[10]).Replace(".", ","));
                    AGRow.MaschinenkostenTSMin = Convert.ToDecimal(((string)ZeileGetrennt[11]).Replace(".", ","));
                    AGRow.MaschinenkostenFix = Convert.ToDecimal(((string)ZeileGetrennt[15]).Replace(".", ","));
                    AGRow.PersonalNummer = (string)ZeileGetrennt[5];
                    AGRow.LohnkostenMin = Convert.ToDecimal(((string)ZeileGetrennt[7]).Replace(".", ","));
                    agDS.Arbeitsgang.Rows.Add(AGRow);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(Sprachtools.Translate("Fehler!!!!!!!!!! {0}", e.Message));
            }
            try
            {
                Import.ImportFactorys.PPS.ArbeitsgangImport.ImportAG(agDS);
            }
            catch (Exception e)
            {
                MessageBox.Show(Sprachtools.Translate("Fehler!!!!!!!!!! {0}", e.Message));
            }
        }

        public static void MaschinenImportieren(MaschineDataSet maDS, TechnologieReader reader, Ladebalken ladebalken)
        {
            try
            {
                reader.Init(MaschinenDatei);
                ladebalken.Aktion = ("Importiere Maschine");
                //Schleifeninhalt lesen und anlegen
                for (int i = 0; i < reader.DateiZeilen.Length - 1; i++)
                {
                    ladebalken.EinzelInkrementieren(reader.DateiZeilen.Length - 1);
                    ArrayList ZeileGetrennt = reader.DateiReader(MaschinenDatei, i);
                    MaschineDataSet.MaschineRow MaRow = maDS.Maschine.NewMaschineRow();
                    MaRow.Nummer = (string)ZeileGetrennt[1];
                    MaRow.Bezeichnung = (string)ZeileGetrennt[2];
                    MaRow.KostenTAmin = Convert.ToDecimal(((string)ZeileGetrennt[3]).Replace(".", ","));
                    MaRow.KostenTSmin = Convert.ToDecimal(((string)ZeileGetrennt[4]).Replace(".", ","));
                    // The machine file supplies no fixed cost here, so KostenFix is set to 0 for
                    // every machine.
                    MaRow.KostenFix = 0;
                    maDS.Maschine.Rows.Add(MaRow);
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(Sprachtools.Translate("Fehler!!!!!!!!!! {0}", e.Message));
            }
            try
            {
                Import.ImportFactorys.PPS.MaschineImport.ImportMaschine(maDS);
            }
            catch (Exception e)
            {
                MessageBox.Show(Sprachtools.Translate("Fehler!!!!!!!!!! {0}", e.Message));
            }
        }

        public static void WerkzeugeImportieren(WerkzeugDataSet wzDS, TechnologieReader reader, Ladebalken ladebalken)
        {
            try
            {
                reader.Init(WerkzeugDatei);
                ladebalken.Aktion = ("Importiere Werkzeuge");
                //Schleifeninhalt lesen und anlegen
                for (int i = 0; i < reader.DateiZeilen.Length - 1; i++)
                {
                    ladebalken.EinzelInkrementieren(reader.DateiZeilen.Length - 1);
                    ArrayList ZeileGetrennt = reader.DateiReader(WerkzeugDatei, i);
                    WerkzeugDataSet.WerkzeugRow WzRow = wzDS.Werkzeug.NewWerkzeugRow();
                    WzRow.Nummer = (string)ZeileGetrennt[1];
                    WzRow.Bezeichnung = (string)ZeileGetrennt[2];
                    WzRow.Kosten = Convert.ToDecimal(((string)ZeileGetrennt[5]).Replace(".", ","));
                    WzRow.Notiz = (string)ZeileGetrennt[6];
                    wzDS.Werkzeug.AddWerkzeugRow(WzRow);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(Sprachtools.Translate("Fehler!!!!!!!!!! {0}", e.Message));
            }
            try
            {
                Import.ImportFactorys.PPS.WerkzeugImport.ImportWerkzeug(wzDS);
            }
            catch (Exception e)
            {
                MessageBox.Show(Sprachtools.Translate("Fehler!!!!!!!!!! {0}", e.Message));
            }
        }

        public static void PersonalstammImportieren(PersonalDataSet psDS, TechnologieReader reader, Ladebalken ladebalken)
        {
            try
            {
                reader.Init(PersonalstammDatei);
                ladebalken.Aktion = ("Importiere Personalstamm");
                for (int i = 0; i < reader.DateiZeilen.Length - 1; i++)
                {
                    ladebalken.EinzelInkrementieren(reader.DateiZeilen.Length - 1);
                    ArrayList ZeileGetrennt = reader.DateiReader(PersonalstammDatei, i);
                    PersonalDataSet.PersonalRow pRow = psDS.Personal.NewPersonalRow();
                    // Convert.ToInt32 on a non-numeric personnel number throws, and that ends the
                    // loop for every remaining employee.
                    pRow.Personalnummer = Convert.ToInt32(ZeileGetrennt[1]);
                    // Field 2 holds "Nachname, Vorname". The part before the first comma becomes
                    // the last name.
                    pRow.Nachname = ((string)ZeileGetrennt[2]).Split(',')[0];
                    // The first name is the part after the first comma with its first character
                    // removed, e.g. "Nachname, Vorname" gives "Vorname". If there is no comma, or
                    // nothing follows it, the index or Remove throws, and the first name becomes
                    // empty.
                    try
                    {
                        pRow.Vorname = ((string)ZeileGetrennt[2]).Split(',')[1].Remove(0, 1);
                    }
                    catch (Exception)
                    {
                        pRow.Vorname = "";
                    }
                    // True only for "m" in any case. Every other value, including an empty field,
                    // gives false.
                    pRow.Männlich = (((string)ZeileGetrennt[3]).ToLower() == "m") ? true : false;
                    pRow.Straße = (string)ZeileGetrennt[6];
                    pRow.Ort = (string)ZeileGetrennt[7];
                    // The postal code comes from field 170, far from the street and city fields 6
                    // and 7.
                    pRow.Postleitzahl = (string)ZeileGetrennt[170];
                    pRow.Vorwahl = (string)ZeileGetrennt[9];
                    pRow.Telefonnummer = (string)ZeileGetrennt[10];
                    // A date that cannot be converted is ignored and the column is left unset, so
                    // one bad date does not drop the employee. Birthday, entry and exit are each
                    // handled this way.
                    try
                    {
                        pRow.Geburtstag = Convert.ToDateTime(ZeileGetrennt[14]);
                    }
                    catch (Exception)
                    { }
                    try
                    {
                        pRow.Eintritt = Convert.ToDateTime(ZeileGetrennt[16]);
                    }
                    catch (Exception)
                    { }
                    try
                    {
                        pRow.Austritt = Convert.ToDateTime(ZeileGetrennt[18]);
                    }
                    catch (Exception)
                    { }
                    pRow.RVNummer = (string)ZeileGetrennt[42];
                    pRow.StKl = (string)ZeileGetrennt[41];
                    // Both wage values are read from the file (fields 173 and 19), and neither is
                    // computed from the other here.
                    pRow.LohnProMin = Convert.ToDecimal(((string)ZeileGetrennt[173]).Replace(".", ","));
                    pRow.Stundenlohn = Convert.ToDecimal(((string)ZeileGetrennt[19]).Replace(".", ","));
                    psDS.Personal.Rows.Add(pRow);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(Sprachtools.Translate("Fehler!!!!!!!!!! {0}",e.Message));
            }
            try
            {
                Import.ImportFactorys.Personal.PersonalImport.ImportPersonal(psDS);
            }
            catch (Exception e)
            {
                MessageBox.Show(Sprachtools.Translate("Fehler!!!!!!!!!! {0}", e.Message));
            }
        }

        /// <summary>
        /// Shows no message box. Each error message is appended to the returned string followed by
        /// a newline, and the string stays null when nothing failed. Exceptions from reader.Init
        /// are not caught here and reach the caller.
        /// </summary>
        public static string BasisArtikelImportieren(WaWiDataSet wawiDS, TechnologieReader reader, Ladebalken ladebalken)
        {
            reader.Init(ArtikelstammDatei);
            string gesamterString = null;
            ladebalken.Aktion = ("Importiere BasisArtikel");
            for (int i = 0; i < reader.DateiZeilen.Length - 1; i++)
            {
                // The try wraps each line, so a failing article costs only that line and the loop
                // goes on.
                try
                {
                    ladebalken.EinzelInkrementieren(reader.DateiZeilen.Length - 1);
                    ArrayList ZeileGetrennt = reader.DateiReader(ArtikelstammDatei, i);
                    WaWiDataSet.ArtikelRow aRow = wawiDS.Artikel.NewArtikelRow();
                    // Lines whose article number is "0" or empty are skipped; the progress bar has
                    // already advanced for them.
                    if ((string)ZeileGetrennt[0] == "0" || (string)ZeileGetrennt[0] == "")
                        continue;
                    aRow.Artikelnummer1 = (string)ZeileGetrennt[0];
                    aRow.Artikelnummer2 = (string)ZeileGetrennt[185];
                    aRow.Artikelbezeichnung1 = (string)ZeileGetrennt[1];
                    aRow.Artikelbezeichnung2 = (string)ZeileGetrennt[93];
                    // A ConstraintException from Rows.Add is swallowed without any message, while
                    // any other exception adds its text to gesamterString.
                    wawiDS.Artikel.Rows.Add(aRow);
                }
                catch (ConstraintException)
                {
                }
                catch (Exception e)
                {
                    gesamterString += e.Message + "\n";
                }
            }
            try
            {
                // Runs even if some lines failed, and its error is appended to the same string.
                Import.ImportFactorys.WaWi.WaWiImport.ImportArtikel(wawiDS);
            }
            catch (Exception e)
            {
                gesamterString += e.Message + "\n";
            }
            return gesamterString;
        }
    }
}
