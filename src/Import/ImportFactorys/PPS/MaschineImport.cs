/*
 * Creates one PPS machine per row of the machine dataset, copying its number, name and three cost
 * rates, with the subtype set equal to the type. Each row is saved in its own transaction, and a
 * failure raises a notification, rolls the row back and lets the loop go on. Rows are read by
 * index and stay in the table.
 */
using System;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace Import.ImportFactorys.PPS
{
	/// <summary>Imports the machines read from the FENVITO-Projekt export (D620) as PPS machines, like WerkzeugImport does the tools.</summary>
	public class MaschineImport
	{
		public static void ImportMaschine(Import.DataSetKlassen.PPS.MaschineDataSet maDS)
		{
			ProgressDialog3 pd3 = new ProgressDialog3();
			pd3.SetMaximum(maDS.Maschine.Rows.Count);
			pd3.Show();
			// Events stay cached for the whole loop, and EndCacheEvents releases them only after
			// the dialog is closed.
			FenvitoEvents.BeginCacheEvents();

			for (int i = 0; i < maDS.Maschine.Rows.Count; i++)
			{
				// The counter i is zero-based, so the first row shows 0 von N.
				pd3.Text = Sprachtools.Translate("Maschine erstellen: {0} von {1}", i, maDS.Maschine.Rows.Count);
				pd3.Increment(1);

				Import.DataSetKlassen.PPS.MaschineDataSet.MaschineRow row = (Import.DataSetKlassen.PPS.MaschineDataSet.MaschineRow)maDS.Maschine.Rows[i];
				global::PPS.Ressourcen.Maschine ma = null;
				try
				{
					// One transaction per row: a failing row is rolled back and reported.
					Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
					ma = new global::PPS.Ressourcen.Maschine();
					ma.QueryEditmode();
					ma.Nummer = row.Nummer;
					ma.Bezeichnung = row.Bezeichnung;
					ma.Kostenobjekt.KostenTA = row.KostenTAmin;
					ma.Kostenobjekt.KostenTSMasch = row.KostenTSmin;
					ma.Kostenobjekt.KostenFix = row.KostenFix;
					ma.UnterTyp = ma.Typ;
					ma.Save();
					Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				}
				catch (Exception err)
				{
					FenvitoEvents.Notification(err);
					Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				}
				finally
				{
					if (ma != null)
						ma.LeaveEditmode();
				}
			}

			pd3.CloseDialog(false);
			FenvitoEvents.EndCacheEvents(null);
		}
	}
}
