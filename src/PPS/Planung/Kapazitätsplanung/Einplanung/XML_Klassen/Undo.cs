/*
 * Marked obsolete; reads the undo data set from file and, for each row of table umplanung, resets
 * the referenced resource booking to the from and to times of its first umplanung_source child
 * row, then saves it.
 */
namespace PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen
{
	using System;
	using System.Data;
	using Datenklassen;

	[Obsolete("Das Konzept Änderungen in XML-Dateien zu schreiben wurde verworfen, bitte stattdessen UndoRedoLog verwenden.")]
	public class Undo
	{
		public static void MakeUndo()
		{
			DataSet ds = FileWorking.LoadUndoDataSet();
			DataTable dt = ds.Tables["umplanung"];
			Ressourcenbelegung r;
			foreach (DataRow row in dt.Rows)
			{
				r = new Ressourcenbelegung((int)row["ressourcenbelegungID"]);
				r.DateVon = (DateTime)row.GetChildRows("umplanung_source")[0]["von"];
				r.DateBis = (DateTime)row.GetChildRows("umplanung_source")[0]["bis"];
				r.Save();
			}
		}
	}
}
