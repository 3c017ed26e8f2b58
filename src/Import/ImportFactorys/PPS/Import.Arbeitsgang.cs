/*
 * Imports operation rows from a typed data set into the planning model, using one database
 * transaction per row, while a progress dialog counts the rows and notification events are cached
 * until the end. Each row becomes an operation with an output unit, optional times, and up to two
 * resources (a machine and a worker) attached to its own-work part. A row that throws anything,
 * including an unknown unit, is reported, rolled back and skipped, and the loop carries on. Edit
 * mode is left in every case, and afterwards the dialog closes and cached events are released.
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
	public class ArbeitsgangImport
	{
        /// <summary>
        /// Rows are handled in table order, and each commits on its own, so rows before a failed
        /// one stay stored.
        /// </summary>
        public static void ImportAG(Import.DataSetKlassen.PPS.ArbeitsgangDataSet agDS)
        {
            ProgressDialog3 pd3=new ProgressDialog3();
            pd3.SetMaximum(agDS.Arbeitsgang.Rows.Count);
            pd3.Show();
            // Paired with EndCacheEvents after the loop, so every notification raised for failed
            // rows falls between the two calls.
            FenvitoEvents.BeginCacheEvents();
            
            for (int i=0;i<agDS.Arbeitsgang.Rows.Count;i++)
            {
                Import.DataSetKlassen.PPS.ArbeitsgangDataSet.ArbeitsgangRow row=(Import.DataSetKlassen.PPS.ArbeitsgangDataSet.ArbeitsgangRow)agDS.Arbeitsgang.Rows[i];
                #region FORMULAR AKTUALISIEREN
                // The counter is zero-based, so the first row shows 0 of N and the last shows N-1
                // of N.
                pd3.Text=Sprachtools.Translate("Arbeitsgänge erstellen: {0} von {1}",i,agDS.Arbeitsgang.Rows.Count);
                pd3.Increment(1);
                #endregion
				
                global::PPS.Planung.Arbeitsgänge.Arbeitsgang ag=null;
                Einheit einheit=null;

                try
                {
                    #region ARBEITSGANG ERSTELLEN

                    // The commit at the end or the rollback in the catch closes this transaction,
                    // so one bad row never undoes earlier rows.
                    Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

                    ag= new global::PPS.Planung.Arbeitsgänge.Arbeitsgang();

                    ag.Nummer=row.Nummer;
                    ag.Status=true;

                    #region Einheit
                    // The match code is tried first, and only if it fails are the two fallback
                    // codes resolved by fixed ID; any other code throws, which rolls back the
                    // whole row.
                    einheit=Einheiten.GetEinheitByMatchCode(row.AusbringEinheit);
                    if (einheit==null)
                    {
                        if (row.AusbringEinheit=="X") einheit=Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Stück);
                        else if (row.AusbringEinheit=="m²") einheit=Einheiten.GetEinheitByID(23);
                        else throw new ApplicationException(Sprachtools.Translate("Unbekannte Einheit! {0}",row.AusbringEinheit));
                    }
                    // The output quantity is always 1 in the unit found above.
                    ag.Bearbeitungsmenge=new WindowsControlLibrary.WertEinheit(1.0m,einheit);

                    #endregion

                    if (!row.IsBezeichnungNull())
                        ag.Bezeichnung=row.Bezeichnung;

                    #region ZEITOBJEKT

                    ag.Eigenleistung.Zeitobjekt=new Zeitobjekt();
                    if (!row.IsTANull())
                        ag.Eigenleistung.Zeitobjekt.TA=new WertEinheit(row.TA,Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Minuten));

                    // Setup times are taken only when both the labour and machine values exist;
                    // with either one missing, neither is set and no factor is computed.
                    if (!row.IsTSLohnNull() && !row.IsTSMaschNull())
                    {
                        // Machine setup time is raised to at least the labour time and written
                        // back into the row itself, e.g. TSLohn 45 and TSMasch 30 become 45 and
                        // 45.
                        if (row.TSMasch<row.TSLohn)
                            row.TSMasch=row.TSLohn;

                        ag.Eigenleistung.Zeitobjekt.TSLohn=new WertEinheit(row.TSLohn,Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Minuten));
                        ag.Eigenleistung.Zeitobjekt.TSMasch=new WertEinheit(row.TSMasch,Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Minuten));

                        // Guards the division. The factor is the labour share of machine setup
                        // time in percent, truncated by the int cast: 30 and 60 give 50, while 20
                        // and 30 give 66. After the adjustment above it is at most 100 for
                        // non-negative times.
                        if (row.TSMasch!=0)
                            ag.Eigenleistung.Zeitobjekt.FaktorLohnTS=(int)(ag.Eigenleistung.Zeitobjekt.TSLohn.Wert/ag.Eigenleistung.Zeitobjekt.TSMasch.Wert*100);
                    }

                    #endregion

                    #region EIGENLEISTUNG

                    ag.Eigenleistung.Modified=true;
                    // Saved before the resources, which are built with its EigenleistungID, and
                    // saved again once they have been added.
                    ag.Eigenleistung.Save();

                    #endregion

                    #region MASCHINE

                    Maschine m=null;
                    // A machine that cannot be loaded is reported and the row goes on without
                    // one; an empty number names none.
                    try
                    {
                        if (!row.IsMaschinenNummerNull())
                            m=new Maschine(row.MaschinenNummer);
                    }
                    catch(Exception merr)
                    {
                        if (row.MaschinenNummer!="")
                            FenvitoEvents.Notification(merr);
                    }

                    if (m!=null)
                    {
                        // Machine costs are copied only where the column is set, and the machine
                        // acts as both operator and setter.
                        EigenleistungRessourcen er_m=new EigenleistungRessourcen(ag,ag.Eigenleistung.EigenleistungID);
                        er_m.Ressource=m;

                        if (!row.IsMaschinenkostenTAMinNull())
                            er_m.KostenTAmin=row.MaschinenkostenTAMin;

                        if (!row.IsMaschinenkostenTSMinNull())
                            er_m.KostenTSminMasch=row.MaschinenkostenTSMin;

                        if (!row.IsMaschinenkostenFixNull())
                            er_m.KostenFix=row.MaschinenkostenFix;


                        er_m.Bearbeiter=true;
                        er_m.Einrichter=true;

                        er_m.Save();
                        ag.Eigenleistung.AddEigenleistungRessource(er_m);
                    }

                    #endregion

                    #region ARBEITER

                    Arbeitskraft a=null;
                    try
                    {
                        if (!row.IsPersonalNummerNull())
                            a=new Arbeitskraft("p"+row.PersonalNummer);
                    }
                    catch(Exception aerr)
                    {
                        if (row.PersonalNummer!="")
                            FenvitoEvents.Notification(aerr);
                    }

                    if (a!=null)
                    {
                        EigenleistungRessourcen er_p=new EigenleistungRessourcen(ag,ag.Eigenleistung.EigenleistungID);
                        er_p.Ressource=a;

                        if (!row.IsLohnkostenMinNull())
                            er_p.KostenTAmin=row.LohnkostenMin;

                        // The same per-minute labour rate fills both the run cost and the labour
                        // setup cost.
                        if (!row.IsLohnkostenMinNull())
                            er_p.KostenTSminLohn=row.LohnkostenMin;

                        er_p.Bearbeiter=true;
                        er_p.Einrichter=true;

                        er_p.Save();
                        ag.Eigenleistung.AddEigenleistungRessource(er_p);
                    }

                    #endregion

                    ag.Eigenleistung.Modified=true;
                    ag.Eigenleistung.Save();
                

                    #region SPEICHERN

                    // The hash is taken after all fields and resources are set, just before the
                    // final save.
                    ag.AGHash=global::PPS.Planung.Arbeitsgänge.Arbeitsgang.GetHashCodeAG(ag);
                    ag.Save();

                    #endregion

                    Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                    #endregion
                }
                catch(Exception wzerr)
                {
                    FenvitoEvents.Notification(wzerr);
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                    continue;
                }
                finally
                {
                    // Runs on success and also after the continue in the catch; ag is null only if
                    // the failure came before it was created.
                    if(ag!=null){ag.LeaveEditmode();}
                }
            }

            if(pd3!=null){pd3.CloseDialog(false);}
            
            FenvitoEvents.EndCacheEvents(null);
        }
	}
}
