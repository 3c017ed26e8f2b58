/*
 * Imports tool rows from a typed data set, each in its own database transaction, with progress
 * shown in a dialog and notification events cached for the whole run. A row that fails is reported
 * and rolled back, and the loop moves on to the next row.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using PPS;
using PPS.Planung;
using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace Import.ImportFactorys.PPS
{
	public class WerkzeugImport
	{
        public static void ImportWerkzeug(Import.DataSetKlassen.PPS.WerkzeugDataSet wzDS)
        {
            ProgressDialog3 pd3=new ProgressDialog3();
            pd3.SetMaximum(wzDS.Werkzeug.Rows.Count);
            pd3.Show();
            FenvitoEvents.BeginCacheEvents();
            
            for (int i=0;i<wzDS.Werkzeug.Rows.Count;i++)
            {
                // The counter is zero-based, so the first row shows 0 of N.
                pd3.Text=Sprachtools.Translate("Werkzeug erstellen: {0} von {1}",i,wzDS.Werkzeug.Rows.Count);
                pd3.Increment(1);
					
                Import.DataSetKlassen.PPS.WerkzeugDataSet.WerkzeugRow row=(Import.DataSetKlassen.PPS.WerkzeugDataSet.WerkzeugRow)wzDS.Werkzeug.Rows[i];
                Werkzeug wz=null;
						
                try
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                    
                    wz=new Werkzeug();
                    // Edit mode is entered before any field is set and left in the finally block,
                    // whether the row succeeded or failed.
                    wz.QueryEditmode();
                    wz.Nummer=row.Nummer;
                    wz.Bezeichnung=row.Bezeichnung;
                    // The single cost column fills both the run cost and the machine setup cost.
                    wz.Kostenobjekt.KostenTA=row.Kosten;
                    wz.Kostenobjekt.KostenTSMasch=row.Kosten;
                    wz.Bemerkung=row.Notiz;
                    wz.Save();
					
                    
                    
                    
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                }
                catch(Exception wzerr)
                {
                    FenvitoEvents.Notification(wzerr);
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                    // The finally block still runs after this continue, so the tool leaves edit
                    // mode even when its row failed.
                    continue;
                }
                finally
                {
                    if(wz!=null){wz.LeaveEditmode();}
                }
            }

            if(pd3!=null){pd3.CloseDialog(false);}
            
            FenvitoEvents.EndCacheEvents(null);
        }
	}
}
