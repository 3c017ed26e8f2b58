/*
 * Plans material for a production order (Fertigungsauftrag). UpdateDisposition moves the
 * dateTermin of existing lagerplanung rows to a new due date. Disponieren builds one
 * Entnahmevorschlag per qualifying order position, passes the collection to LagerplanungGenerator
 * and then moves the order to the Disponiert status. All of this runs inside one database
 * transaction with a progress dialog, and any exception rolls the transaction back and shows a
 * message instead of propagating. FindFapID and FindFap map a technology position ID to the
 * matching order position.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Fenvito.Globalization;

using PPS.Planung.Technologien;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;

using Benutzerverwaltung;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert
{
	
	public class AutoDispo
   {
      /// <summary>
      /// Collects the MatZuOrdnungID of every material position and every assembly position of
      /// techPos. It then sets dateTermin to benötigtBis on the lagerplanung rows of order faID
      /// whose matposid is in that list. If techPos has no positions, no statement is sent.
      /// </summary>
      public static void UpdateDisposition(TechnologiePosition techPos, int faID, DateTime benötigtBis)
      {
         ArrayList matZO = new ArrayList();
         foreach (MaterialPosition mp in techPos.MaterialCollection)
         {
            matZO.Add(mp.MatZuOrdnungID);
         }
         foreach (BaugruppenPosition mp in techPos.BaugruppenCollection)
         {
            matZO.Add(mp.MatZuOrdnungID);
         }
         
         if(matZO.Count>0)
         {
            // The first ID opens the IN list and each further ID is appended with a leading comma,
            // so IDs 5, 8 and 13 give "matposid IN (5,8,13)". The Count > 0 check guarantees that
            // matZO[0] exists.
            string sqlstr = "UPDATE lagerplanung SET dateTermin = '"+
               DbTools.DateTimeToDBValue(benötigtBis) + "' WHERE fertigungsauftragid = " + 
               faID + " AND matposid IN ("+(int)matZO[0];
            for(int i=1;i<matZO.Count;i++)
            {
               sqlstr += ","+(int)matZO[i];
            }
            sqlstr += ")";
            User.Current.Datenbankverbindung.nonquery(sqlstr);
         }
      }


		/// <summary>
		/// Disposes every position of the order, with no parent form, and reserves quantities.
		/// </summary>
		public static bool Disponieren(Fertigungsauftrag auftrag)
		{
			return Disponieren(auftrag, null, null, true);
        }

		/// <summary>
		/// A null position disposes the whole order; otherwise only the order position with the
		/// same ID is handled. If mengenReservieren is false, each proposal carries an empty
		/// quantity in the SollMenge unit, so stock plannings are written without reserving stock.
		/// </summary>
		public static bool Disponieren(Fertigungsauftrag auftrag, FertigungsauftragPosition position, System.Windows.Forms.Form parent, bool mengenReservieren)
		{
			User.Current.Datenbankverbindung.BeginTransaction();
			ProgressDialogAsync.StartProgressbar(null,Sprachtools.Translate("Fertigungsauftrag {0} wird disponiert...", auftrag.VolleNummer));
			try
			{
				EntnahmevorschlagCollection entnahmevorschlagCollection = new EntnahmevorschlagCollection();

				ArrayList terminierteArbeitsvorgänge = PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.TerminierterArbeitsgang.GetTerminierteAGbyAuftrag(auftrag.ID);
				foreach (FertigungsauftragPosition fapos in auftrag.GetAllePositionen())
				{
					// Positions with no SollMenge or a SollMenge of zero produce no proposal.
					if ((position==null || position.ID==fapos.ID) && fapos.SollMenge != null && fapos.SollMenge.Wert != 0)
					{
						if (fapos.Typ == PPS.Planung.Technologien.PositionsTyp.Material || fapos.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie)
						{
							// benötigtBis stays at default(DateTime) unless the order has
							// scheduled operations and the position has a parent. In that case it
							// takes the start time of the parent's scheduled operation.
							DateTime benötigtBis = new DateTime();
							if ( terminierteArbeitsvorgänge.Count > 0) 
							{
								if (fapos.OberPosition != null)
								{
									benötigtBis = PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.TerminierterArbeitsgang.GetStartzeit(terminierteArbeitsvorgänge, fapos.OberPosition.ID);
								}
							}

							MatZuordnungBase matZuordnung = FertigungsauftragUtils.GetMatZuordnungsBase(fapos);

							if (matZuordnung != null)
							{
								int varianteID = matZuordnung.VariantenID;
								int lagerplatzID = matZuordnung.LagerplatzIDVerifizieren();

								WertEinheit _benötigteMenge;
								if (mengenReservieren)
								{
									// The quantity already produced is subtracted: a SollMenge of
									// 10 with a Gutmenge of 4 requests 6.
									_benötigteMenge = fapos.SollMenge;
									WertEinheit gutMenge = fapos.Gutmenge;
									if (gutMenge != null)
										_benötigteMenge -= gutMenge; //Gutmenge mit Sollmenge verrechnen
								}
								else
								{
									//Es werden keine Mengen Reservert, sondern nur Materialplanungen geschrieben.
									_benötigteMenge = new WertEinheit(fapos.SollMenge.AktEinheit);
								}

								Entnahmevorschlag e = new Entnahmevorschlag(varianteID, lagerplatzID, fapos.ID, _benötigteMenge, matZuordnung.MatZuOrdnungID);
								e.BenötigtBis_NONDB = benötigtBis;
								entnahmevorschlagCollection.Add(e);
							}
						}
					}
				}

				// All proposals are handed over in one call before the status changes, so the
				// plannings and the status change share the same transaction.
				LagerplanungGenerator.GenerateLagerplanungen(entnahmevorschlagCollection, auftrag, false);
				// The states Erstellt, Terminiert and Ausgesteuert each move to Disponiert through
				// their own transition. Any other state is handled only when
				// MaterialEntnahmeKorrektrur is set.
				if(auftrag.Status==Fertigungsaufträge.Enum.FertigungsauftragStatus.Erstellt)
				{
					FAStatiChanger.Erstellt2Disponiert(auftrag);
				}
				else if(auftrag.Status==Fertigungsaufträge.Enum.FertigungsauftragStatus.Terminiert)
				{
					FAStatiChanger.Terminiert2Disponiert(auftrag);
				}
				else if(auftrag.Status==Fertigungsaufträge.Enum.FertigungsauftragStatus.Ausgesteuert)
				{
					FAStatiChanger.Ausgesteuert2Disponiert(auftrag);
				}
				else
				{
					// With the correction flag set, an Eingesteuert or Abgeschlossen order keeps
					// its status and has WunschStart reset to EingesteuertAm. Any other status
					// throws when the whole order is disposed, but commits without a status change
					// when only a single position is disposed.
					if(auftrag.MaterialEntnahmeKorrektrur)
					{
						if(auftrag.Status==Fertigungsaufträge.Enum.FertigungsauftragStatus.Eingesteuert
							|| auftrag.Status==Fertigungsaufträge.Enum.FertigungsauftragStatus.Abgeschlossen)
						{
							auftrag.WunschStart = auftrag.EingesteuertAm;
							auftrag.Save();
						}
						else if(position==null)
							throw new ApplicationException(Sprachtools.Translate("Auftrag besitzt ungültigen Status zum Disponieren!"));
					}
					else if(position==null)
						throw new ApplicationException(Sprachtools.Translate("Auftrag besitzt ungültigen Status zum Disponieren!"));
				}

				User.Current.Datenbankverbindung.Commit();
				ProgressDialogAsync.DisposeProgressbar();
			}
			catch (Exception ex)
			{
				ProgressDialogAsync.DisposeProgressbar();
				// The hint to try a manual disposition is added only when
				// AutomatischAuslagernBeiBDE is off.
				string verweisMessage = PPS.PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE ? "" : Sprachtools.Translate("Versuchen Sie eine manuelle Disposition.\r\n");

				// Discards the transaction begun at the start of this method before the message
				// box blocks.
				User.Current.Datenbankverbindung.Rollback();
				MessageBox.Show(Sprachtools.Translate("Fehler beim automatischen Disponieren aufgetreten.\r\n{0}{1}", verweisMessage, ex.Message), Sprachtools.Translate("Abbruch"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the ID of the first position whose TechPosID matches and throws if none does.
		/// FindFap below does the same but returns the position itself.
		/// </summary>
		public static int FindFapID(Fertigungsauftrag auftrag, int techPosID)
		{
			foreach (FertigungsauftragPosition fapos in auftrag.GetAllePositionen())
			{
				if (techPosID == fapos.TechPosID)
					return fapos.ID;
			}
			throw new Exception(Sprachtools.Translate("ID - Inkosistenzen zwischen Technologie und Auftrag!"));
		}

		public static FertigungsauftragPosition FindFap(Fertigungsauftrag auftrag, int techPosID)
		{
			foreach (FertigungsauftragPosition fapos in auftrag.GetAllePositionen())
			{
				if (techPosID == fapos.TechPosID)
					return fapos;
			}
			throw new Exception(Sprachtools.Translate("ID - Inkosistenzen zwischen Technologie und Auftrag!"));
		}
	}
}
