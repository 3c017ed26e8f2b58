/*
 * Reads workers or machines whose header number lies in a given range into a single five-column
 * table, then opens that DataSet in a preview form added as an MDI child. The constructor takes
 * the connection from the current user. Each Init method rebuilds the DataSet, fills it from one
 * query and passes it to Drucken. The two Init methods differ only in query, type label, barcode
 * prefix and how errors are shown.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Benutzerverwaltung;
using FormularModul;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Ressourcen.RessLaufkarten
{
    public class RessourcenLoad
    {
        /// <summary>
        /// Replaced by a new DataSet on every Init call, so only the most recent listing is held.
        /// </summary>
        private DataSet ds;

        private User user;
        private DB_Connection dbconn;

        public RessourcenLoad()
        {
            // Both fields stay null when no user is logged in, and the Init methods then have no
            // connection to query.
            if ((User.Current != null))
            {
                user = User.Current;
                dbconn = user.Datenbankverbindung;    
            }
        }

        public void InitRessTypArbeitskraft(string von_akNr, string bis_akNr)
        {
            ds = new DataSet("RessLaufkarten");
            #region Tabelle für Ressourcenübersicht erstellen
            DataTable aktTable = new DataTable("dtRessÜbersicht");
            // The column layout is the same in both Init methods, so the preview gets one shape of
            // data whatever the resource type.
            aktTable.Columns.Add("RessID", typeof(int));
            aktTable.Columns.Add("RessNummer", typeof(string));
            aktTable.Columns.Add("RessArt", typeof(string));
            aktTable.Columns.Add("RessBezeichnung", typeof(string));
            aktTable.Columns.Add("RessBarcode", typeof(string));
            ds.Tables.Add(aktTable);
            #endregion

            // Both bounds are inclusive string comparisons on aNummer, and only headers of the
            // worker structure type are returned; a null bound becomes the empty literal ''
            // through SqlText and string concatenation.
            string sql = "SELECT Distinct a.ArbeitskraftID," +
                            "h.aNummer," +
                            "h.aBezeichnung " +
                            "FROM " +
                            "arbeitskraft a left join StrukturTyp ts on a.UnterTypID = ts.StrukturTypID " +
                            "LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = a.RessourcenHeaderID," +
                            "RessourcenDetailDatensatz d " +
                            "Where " +
                            "h.aNummer >= '" + SqlText(von_akNr) + "' and h.aNummer <= '" + SqlText(bis_akNr) + "' " +
                            "and h.ressourcenHeaderID = a.RessourcenHeaderID and " +
                            "h.TypID = " + (int)StrukturTyp.Arbeitskraft;

            // Errors raised while opening the reader occur outside the try block and reach the
            // caller; only failures while reading rows or printing are caught.
            using (IDataReaderEx dr_ressource = dbconn.getResultReaderEx(sql))
            {
                try
                {
                    while (dr_ressource.Read())
                    {
                        DataRow drRow = aktTable.NewRow();
                        drRow["RessID"] = dr_ressource.GetInt32("ArbeitskraftID");
                        drRow["RessNummer"] = dr_ressource.GetString("aNummer");
                        drRow["RessArt"] = "Arbeitskraft";
                        drRow["RessBezeichnung"] = dr_ressource.GetString("aBezeichnung");
                        // The barcode joins a fixed prefix with the ID, e.g. ArbeitskraftID 42
                        // gives "07:42"; machines use "10:" instead.
                        drRow["RessBarcode"] = "07:" + dr_ressource.GetInt32("ArbeitskraftID");
                        aktTable.Rows.Add(drRow);
                    }
                    // Runs after all rows are added, so the preview also opens when the range
                    // matched nothing and the table is empty.
                    Drucken(ds);
                }
                catch (Exception ex)
                {
                    ErrorDialog eD = new ErrorDialog(ex);
                    eD.ExitOnButtonClick = false;
                    eD.ShowDialog();
                }
            }
        }

        public void InitRessTypMaschinen(string von_akNr, string bis_akNr)
        {
            ds = new DataSet("RessLaufkarten");
            #region Tabelle für Ressourcenübersicht erstellen
            DataTable aktTable = new DataTable("dtRessÜbersicht");
            aktTable.Columns.Add("RessID", typeof(int));
            aktTable.Columns.Add("RessNummer", typeof(string));
            aktTable.Columns.Add("RessArt", typeof(string));
            aktTable.Columns.Add("RessBezeichnung", typeof(string));
            aktTable.Columns.Add("RessBarcode", typeof(string));
            ds.Tables.Add(aktTable);
            #endregion

            //Ressourcenübersicht erstellen
            string sql = "SELECT Distinct m.MaschinenID," +
                            "h.aNummer," +
                            "h.aBezeichnung " +
                            "FROM " +
                            "maschine m, " +
                            "Ressourcendetaildatensatz d," +
                            "RessourcenHeader h " +
                            "Where " +
                            "h.aNummer >= '" + SqlText(von_akNr) + "' and h.aNummer <= '" + SqlText(bis_akNr) + "' " +
                            "and m.detailID = d.RessourcendetailID and " +
                            "h.RessourcenHeaderID = m.RessourcenHeaderID and " +
                            "h.TypID = " + (int)StrukturTyp.Maschine;

            using (IDataReaderEx dr_ressource = dbconn.getResultReaderEx(sql))
            {
                try
                {
                    while (dr_ressource.Read())
                    {
                        DataRow drRow = aktTable.NewRow();
                        drRow["RessID"] = dr_ressource.GetInt32("MaschinenID");
                        drRow["RessNummer"] = dr_ressource.GetString("aNummer");
                        drRow["RessArt"] = "Maschine";
                        drRow["RessBezeichnung"] = dr_ressource.GetString("aBezeichnung");
                        drRow["RessBarcode"] = "10:" + dr_ressource.GetInt32("MaschinenID");
                        aktTable.Rows.Add(drRow);
                    }
                    Drucken(ds);
                }
                catch (Exception ex)
                {
                    // Unlike the worker listing, a failure here is reported as a translated
                    // message box with the exception text rather than an ErrorDialog.
                    MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Fehler beim Bau des DataSets {0}", ex.Message));
                }
            }
        }

        /// <summary>
        /// Doubles each single quote so the input stays inside its quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null is returned as null.
        /// </summary>
        private static string SqlText(string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }

        private void Drucken(DataSet aktds)
        {
            // With a null DataSet no preview is opened.
            if(aktds != null)
            {
                // The form receives User.Current directly, not the user captured in the
                // constructor.
                PreviewForm prvForm = new PreviewForm(Benutzerverwaltung.User.Current, 13, 4, 1, 0, true, aktds);
                WindowsControlLibrary.MdiHelper.AddChild(prvForm);
            }
        }
    }
}
