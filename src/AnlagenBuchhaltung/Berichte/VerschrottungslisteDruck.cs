/*
 * Builds and previews the scrapping list for a date range. A header DataSet holds one row with the
 * client's firm name, the current user's full name and the range. A second DataSet is filled with
 * every abzuschreibung entry of type 3 dated within the range, joined to its asset's inventory
 * number and description. Both sets go to a PreviewForm, with the detail set registered as
 * subreport "Verschrottungsliste2", and the form is opened as an MDI child.
 */
using System;
using System.Text;
using Fenvito.Mailing;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using FormularModul;
using System.Data;

namespace AnlagenBuchhaltung.Berichte
{
    class VerschrottungslisteDruck
    {

        public static void Verschrottungsliste(DateTime von, DateTime bis)
        {
            DataSet theDS;
            DataSet subDS;

            theDS = new DataSet("Verschrottungsliste");

            subDS = new DataSet("Verschrottungsliste2");


            DataTable subTable;
            DataColumn subCol1;
            DataColumn subCol2;
            DataColumn subCol3;


            // The detail rows live in their own DataSet because the preview receives them through
            // the subreport source, not through the main data set.
            subTable = new DataTable("Verschrottungsliste");
            subCol1 = subTable.Columns.Add("Inventarnummer", typeof(string));
            subCol2 = subTable.Columns.Add("Bezeichnung", typeof(string));
            subCol3 = subTable.Columns.Add("Verschrottungstag", typeof(DateTime));
            subDS.Tables.Add(subTable);

            DataTable theTable;
            DataColumn col1;
            DataColumn col2;
            DataColumn col3;
            DataColumn col4;
            theTable = new DataTable("Allgemeine_Informationen");

            col1 = theTable.Columns.Add("Mandant", typeof(string));
            col2 = theTable.Columns.Add("Verantwortlicher", typeof(string));
            col3 = theTable.Columns.Add("Von", typeof(DateTime));
            col4 = theTable.Columns.Add("Bis", typeof(DateTime));
            theDS.Tables.Add(theTable);

            DataRow row;
            row = theTable.NewRow();
            row[col1] = User.Current.Mandant.Firma;
            row[col2] = User.Current.VollName;
            // Only the date part is stored, so any time of day in the arguments does not appear in
            // the report header.
            row[col3] = von.Date;
            row[col4] = bis.Date;
            
           theTable.Rows.Add(row);



           // Both bounds are inclusive. The dates are inserted into the SQL text after formatting
           // by DbTools.ValueToDBValue.
           String query = @"SELECT abzuschreibung.dateAbZuschreibung AS Verschrottungstag, anlagegut.aInventarNr AS Inventarnummer, anlagegut.aBezeichnung AS Bezeichnung FROM abzuschreibung INNER JOIN anlagegut ON abzuschreibung.AnlagegutID = anlagegut.AnlagegutId where abzuschreibung.AbZuschrArtId = 3 AND abzuschreibung.dateAbZuschreibung >= "+DbTools.ValueToDBValue(von)+" AND abzuschreibung.dateAbZuschreibung <= "+ DbTools.ValueToDBValue(bis);
            using (IDataReaderEx inventarUmslungList = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                while (inventarUmslungList.Read())
                {
                    DataRow dataRow = subTable.NewRow();

                    dataRow[subCol1] = inventarUmslungList.GetString("Inventarnummer");
                    dataRow[subCol2] = inventarUmslungList.GetString("Bezeichnung");

                    // The date is read as a string and parsed with DateTime.Parse, so parsing
                    // depends on the current culture's date format. The time part is then dropped.
                    DateTime verschrottungsTag = DateTime.Parse(inventarUmslungList.GetString("Verschrottungstag"));

                    dataRow[subCol3] = verschrottungsTag.Date;
                    subTable.Rows.Add(dataRow);
                }
            }

            // The name given here matches the name of subDS.
            SubreportDataSource[] subreportDataSources = new SubreportDataSource[1];
            subreportDataSources[0] = new SubreportDataSource("Verschrottungsliste2", subDS);

            PreviewForm previewsForm = new PreviewForm(User.Current, 101, 4, 1, 0, null, theDS, null, true, subreportDataSources);
            // The preview is added as an MDI child, and the method returns without waiting for it
            // to close.
            MdiHelper.AddChild(previewsForm);
        }
    }
}
