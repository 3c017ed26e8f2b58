/*
 * Builds a one-row DataSet that describes a single loan (item, dates, borrower and quantity) and
 * hands it to a PreviewForm, which is loaded and then added as an MDI child window. Nothing is
 * kept after the call: the table, the row and the form are all created anew each time Drucken
 * runs.
 */
using System;
using System.Data;
using WindowsControlLibrary;
using FormularModul;

namespace AusstattungsModul
{
	/// <summary>
	/// Summary description for AusleiheDruck.
	/// </summary>
	public class AusleiheDruck
	{
        /// <summary>
        /// Druckt die Ausleihe
        /// </summary>
        /// <param name="ausleihe"></param>
		public void Drucken(Ausleihe ausleihe)
		{
			// The table is named Ausleihe and is the only table in the set. Its column names and
			// types fix the shape of the data the preview receives.
			DataSet dSet = new DataSet();
			DataTable report = new DataTable("Ausleihe");
			DataColumn aID = report.Columns.Add("AusleiheID", typeof(int));
			DataColumn siNummer = report.Columns.Add("Nummer", typeof(int));
			DataColumn aBez = report.Columns.Add("Bezeichnung", typeof(string));
            DataColumn aInv = report.Columns.Add("Inventarnummer", typeof(string));
            DataColumn aSnr = report.Columns.Add("Seriennummer", typeof(string));
			DataColumn aAus1 = report.Columns.Add("AusgeliehenAm", typeof(DateTime));
			DataColumn aAus2 = report.Columns.Add("ZurückgebenBis", typeof(DateTime));		
			DataColumn aBem = report.Columns.Add("Bemerkungen", typeof(string));
			DataColumn pn = report.Columns.Add("Person", typeof(string));
			DataColumn pNrBez = report.Columns.Add("PersonalnummerBez", typeof(string));
			DataColumn pNr = report.Columns.Add("Personalnummer", typeof(string));		
			
			DataColumn men = report.Columns.Add("Menge", typeof(decimal));
			
			dSet.Tables.Add(report);
			DataRow row = report.NewRow();		
			
			row[aID] = ausleihe.AusleiheID;		
			row[siNummer] = ausleihe.AusleiheID;
            row[aBez] = ausleihe.Ausstattung.Bezeichnung;
            row[aInv] = ausleihe.Ausstattung.Inventarnummer;
            row[aSnr] = ausleihe.Ausstattung.Seriennummer;
			// The cast to object lets both branches of the conditional share one type. A missing
			// date is written as DBNull so the typed column holds no value; otherwise only the
			// date part is kept, so a loan made at 14:30 on a given day is stored as that day at
			// midnight.
			row[aAus1] = ausleihe.dateAusleihe == null ? System.DBNull.Value : (object)ausleihe.dateAusleihe.Date;
			row[aAus2] = ausleihe.dateRückgabefrist == null ? System.DBNull.Value : (object)ausleihe.dateRückgabefrist.Date;
			row[aBem] = ausleihe.Bemerkungen;
			row[pn] = ausleihe.Vorname + " " + ausleihe.Nachname;
			// With a valid PersID the row is labelled and numbered as staff; otherwise it takes
			// the LeiharbNummer under the label Fremdarbeiternummer. Both columns use the same
			// test, so the label and the number always agree.
			row[pNrBez] = (DatensatzToolkit.IsValidID(ausleihe.PersID)) ? "Personalnummer" : "Fremdarbeiternummer";
			row[pNr] = (DatensatzToolkit.IsValidID(ausleihe.PersID)) ? ausleihe.PersNummer : ausleihe.LeiharbNummer;			
			row[men] = ausleihe.Restmenge;
			
			report.Rows.Add(row);
			
			// This list is passed to Laden empty.
			System.Collections.ArrayList akten = new System.Collections.ArrayList();	
			
			PreviewForm prev = new PreviewForm();
			prev.DataSet = dSet;
			
			// The DataSet and both flags are set before Laden is called, so they are already in
			// place when the preview loads.
			prev.DatenbankAnmeldung = true;
			prev.KomplettesDataSet = true;

			prev.Laden(FormularModul.ModulNummer.Personal, 2, 1, 0, akten);
			// The preview is added to the MDI parent, and Drucken keeps no reference to it.
			MdiHelper.AddChild(prev);
		}
	}
}
