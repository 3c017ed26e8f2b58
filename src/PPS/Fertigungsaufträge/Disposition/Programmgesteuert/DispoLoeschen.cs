/*
 * Removes the planning of a production order inside one database transaction. It gathers the
 * material-assignment IDs of all material and assembly positions in the order's technology, loads
 * every withdrawal proposal that references them, and deletes each proposal together with its
 * stock planning entry where a reservation exists. Unless the whole order is being deleted, an
 * order not in status Ausgesteuert is then passed to FAStatiChanger.Disponiert2Terminiert. Any
 * exception rolls all of this back and is only reported in a message box, so callers cannot tell
 * success from failure.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Benutzerverwaltung;
using LagerModul;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Technologien;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert 
{
	public class DispoLöschen 
	{
        /// <summary>
        /// Löschen der Disposition eines Fertigungsauftrages
        /// der Vorschlag und ggf reservierungen werden gelöscht
        /// </summary>
        /// <param name="auftrag"></param>
        public static void Löschen(Fertigungsauftrag auftrag, bool auftragLöschen, bool supressQuestions)
        {
            //Transaktion starten
            try
            {
                // Everything below, including the status change, runs in this one transaction, so
                // a failure leaves neither proposals nor reservations half deleted.
                Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                ArrayList materialpositionsid = new ArrayList();

                if (auftrag.Technologie != null)
                {
                    foreach (TechnologiePosition techPos in auftrag.Technologie.Positioncollection)
                    {
                        foreach (MaterialPosition mp in techPos.MaterialCollection)
                        {
                            materialpositionsid.Add(mp.MatZuOrdnungID);
                        }
                        foreach (BaugruppenPosition bg in techPos.BaugruppenCollection)
                        {
                            materialpositionsid.Add(bg.MatZuOrdnungID);
                        }
                    }
                }
                // With no positions there is nothing to delete, and the query below could not be
                // built because it reads element 0; the status is still handled and the empty
                // transaction committed.
                if (materialpositionsid.Count == 0)
                {
                    if (!auftragLöschen)
                    {
                        if (auftrag.Status != FertigungsauftragStatus.Ausgesteuert)
                        {
                            FAStatiChanger.Disponiert2Terminiert(auftrag);
                        }
                    }
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                    return;
                }

                // Builds an IN list from the collected IDs, e.g. IDs 5, 7 and 9 give "matposid IN
                // (5,7,9)"; each element must be a boxed int or the cast throws.
                string sql = "SELECT entnahmevorschlagID FROM entnahmevorschlag WHERE matposid IN (" + (int)materialpositionsid[0];
                for (int i = 1; i < materialpositionsid.Count; i++)
                {
                    sql += "," + (int)materialpositionsid[i];
                }
                sql += ")";

                FenvitoDataTable dt = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, sql);

                // All rows are first read into proposal objects, and only then deleted in a second
                // loop.
                ArrayList entnahmeVorschlaege = new ArrayList();
                while (!dt.EOF)
                {
                    entnahmeVorschlaege.Add(new Entnahmevorschlag(dt.GetInt32("entnahmevorschlagID")));
                    dt.Next();
                }
                foreach (Entnahmevorschlag ev in entnahmeVorschlaege)
                {
                    // Every proposal is deleted; only one with a reservation has a stock
                    // planning entry to delete as well.
                    ev.Delete();
                    if (ev.ReservID != 0)
                    {
                        Lagerplanung lagerPlan = new Lagerplanung(ev.ReservID);
                        lagerPlan.Delete();
                    }
                }
                if (!auftragLöschen)
                {
                    if (auftrag.Status != FertigungsauftragStatus.Ausgesteuert)
                    {
                        FAStatiChanger.Disponiert2Terminiert(auftrag);
                    }
                }
                Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                return;
            }
            catch (Exception e)
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Es ist ein Fehler beim Löschen der Disposition des Auftrages {0} aufgetreten! {1}",
                    auftrag.ToString(), e.Message));
            }
        }
    }
}
