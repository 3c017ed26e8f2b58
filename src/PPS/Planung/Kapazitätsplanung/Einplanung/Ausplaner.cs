/*
 * Removes the scheduling of a production order. Terminiert, Ausgesteuert and Abgeschlossen orders
 * pass; any other status throws. The order's latest-start and earliest-finish dates are cleared, a
 * Terminiert order is moved back to Erstellt, and its resource bookings and scheduled operations
 * are deleted by order ID.
 */
using System;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
    public class Ausplaner
    {
        public static void Ausplanen(bool supressResetXML , PPS.Fertigungsaufträge.Fertigungsauftrag fa)
        {
            if (!supressResetXML)
                PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen.UndoRedoLog.ResetAll();

            // Disponiert is tested first so that such an order gets its own message to remove the
            // material disposition rather than the generic status message.
            if (fa.Status == Fertigungsaufträge.Enum.FertigungsauftragStatus.Disponiert)
                throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Löschen Sie zunächst die Materialdisposition!"));
            if (fa.Status != Fertigungsaufträge.Enum.FertigungsauftragStatus.Terminiert && fa.Status != Fertigungsaufträge.Enum.FertigungsauftragStatus.Ausgesteuert && fa.Status != Fertigungsaufträge.Enum.FertigungsauftragStatus.Abgeschlossen)
                throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("{0} hat den Status {1}.\r\nNur Aufträge mit dem Status 'Terminiert', 'Ausgesteuert' und 'Abgeschlossen' können ausgeplant werden.",
                    fa.VolleNummer, fa.Status.Bezeichnung_Translate));

            fa.SpaetestensBeginnAm = null;
            fa.FruehestensFertigAm = null;

            // Only Terminiert changes status here; Ausgesteuert and Abgeschlossen orders keep
            // their status while their scheduling data is deleted.
            if (fa.Status == Fertigungsaufträge.Enum.FertigungsauftragStatus.Terminiert)
                Fertigungsaufträge.FAStatiChanger.Terminiert2Erstellt(fa);

            PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung.DeleteTerminierung(fa.ID);
            PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.TerminierterArbeitsgang.DeleteTerminierteAGbyAuftrag(fa.ID);
        }
    }
}
