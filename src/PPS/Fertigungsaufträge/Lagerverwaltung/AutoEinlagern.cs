/*
 * Stores the output of a production order in stock. For each main technology position, it computes
 * what is still to be stored: the target quantity plus any surplus, minus what is already stored.
 * It then either stores that amount directly or opens a number-assignment dialog when serial or
 * batch numbers are needed. EinlagerungNotwendig does the same arithmetic without side effects to
 * tell whether anything is still pending.
 */
using System.Windows.Forms;
using System.Collections;

using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	public class AutoEinlagern
	{
		public static void Einlagern(Fertigungsauftrag aktAuftrag)
		{
			ArrayList typen = new ArrayList();
			typen.Add(Planung.Technologien.PositionsTyp.Technologie);
		
			foreach (FertigungsauftragPosition position in aktAuftrag.GetAllePositionen(typen))
			{
				position.AuftragID = aktAuftrag.ID;
				
				WertEinheit einlagerMenge = position.SollMenge;
				// This sits inside the loop, so the surplus notice appears once for each position,
				// including non-main ones.
				if (aktAuftrag.Mehrmenge.Wert > 0)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Der Auftrag besitzt eine produzierte Mehrmenge. Diese wird mit eingelagert!"));
					einlagerMenge += aktAuftrag.Mehrmenge;
				}

				// Example: SollMenge 10, Mehrmenge 2 and Eingelagert 5 leave 7 to store. With 12
				// already stored, the result is 0 and the position is skipped.
				einlagerMenge -= position.Eingelagert;
				if(einlagerMenge.Wert > 0.0M && position.IstHauptPosition)
				{
					// && binds tighter than ||. Batch-number positions always go to the dialog,
					// while serial-number positions do so only with a positive serial quantity.
					if(position.IstSeriennummerpflichtig && position.SeriennrMenge!=null && position.SeriennrMenge.Wert>0 || position.IstChargennummerpflichtig)
					{
						// The quantity reaches the dialog through the position, so it must be set
						// before the dialog is built.
						position.EinlagerVorschlag = einlagerMenge;
						NummernvergabeDialog dlg = new NummernvergabeDialog(position);
						dlg.ShowDialog();
					}
					else
					{
						try
						{
							position.Einlagern(einlagerMenge);
						}
						catch (FenvitoIllegalOperationException ex)
						{
							// A refused storage is only reported, and the loop continues with the
							// next position.
							FenvitoEvents.Notification(ex.Message);
						}
					}
				}
			}
			
			LagerModul.Lagerverwaltung.UpdateBelegeLieferbarkeit();
		}

		public static bool EinlagerungNotwendig(Fertigungsauftrag aktAuftrag)
		{
			ArrayList typen = new ArrayList();
			typen.Add(Planung.Technologien.PositionsTyp.Technologie);
		
			foreach (FertigungsauftragPosition position in aktAuftrag.GetAllePositionen(typen))
			{
				if (position.IstHauptPosition)
				{
					// Returns true at the first main position with a positive remainder and false
					// if there is none.
					WertEinheit einlagerMenge = position.SollMenge + aktAuftrag.Mehrmenge - position.Eingelagert;
					if(einlagerMenge.Wert > 0.0M)
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
