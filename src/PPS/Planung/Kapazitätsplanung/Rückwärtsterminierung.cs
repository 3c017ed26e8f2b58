using System;
using System.Collections;
using System.Windows.Forms;
using Fenvito.Globalization;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary;
using Benutzerverwaltung;
using PPS.Planung.Technologien;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung.Einplanung;

namespace PPS.Planung.Kapazitätsplanung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	public class Rückwärtsterminierung : BaseTerminierung
	{
		private DateTime enddatum;
		/// <summary>
		/// The constructor does the whole scheduling at once, including showing the progress
		/// dialog, so creating the object already writes the plan.
		/// </summary>
		public Rückwärtsterminierung(Fertigungsauftrag fa, DateTime enddatum, Grobplanung planung)
		{

			this.fa = fa;
			this.tech = this.fa.Technologie;
			this.planung = planung;
			ArrayList typen = new ArrayList();
			typen.Add(PPS.Planung.Technologien.PositionsTyp.Arbeitsgang);
			typen.Add((PositionsTyp.Technologie)); 			
			// Only Arbeitsgang and Technologie positions are counted, which sets the progress
			// maximum; the loop itself walks every technology position.
			this.faPositionen = this.fa.GetAllePositionen(typen);
			this.enddatum = enddatum;
			ProgressDialog3 pd = new ProgressDialog3();
			pd.Text = "Der Fertigungsauftrag {0} wird rückwärtsterminiert".Translate(this.fa.AuftragNummer);
			pd.ShowCancelButton = false;
			pd.Show();
			this.ProgressBerechnePositionen(pd);

		}
		private void ProgressBerechnePositionen(ProgressDialog3 pd)
		{
			try
			{
				// All three steps run in one transaction; any failure rolls back and empties the
				// plan's positions, so callers see either a full plan or none.
				User.Current.Datenbankverbindung.BeginTransaction();
				this.FertigungsauftragPlanen(pd);
				this.PositionenDrehen();
				this.StartUndEndeBestimmen();
				User.Current.Datenbankverbindung.Commit();

			}
			catch (ApplicationException ex)
			{
				MessageBox.Show(ex.Message, "Anwendungsfehler".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				User.Current.Datenbankverbindung.Rollback();
				this.planung.Positionen.Clear();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Schwerer Fehler".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				User.Current.Datenbankverbindung.Rollback();
				this.planung.Positionen.Clear();
			}
			finally
			{
				// The dialog closes on success and on every error path.
				pd.CloseDialog(false);
			}
		}
		private void FertigungsauftragPlanen(ProgressDialog3 pd)
		{
			if (pd != null)
				pd.SetMaximum(this.faPositionen.Count);

			// Walks from the last position to the first because planning runs backwards from the
			// due date; the list is reversed afterwards.
			for (int posCounter = tech.Positioncollection.Count - 1; posCounter >= 0; posCounter--)
			{
				
				TechnologiePosition tempTP = this.tech.Positioncollection[posCounter];
				Arbeitsgang ag = new Arbeitsgang(tempTP.KomponentID);
				SchichtKapazitätBuilder skb_einrichten = null;
				SchichtKapazitätBuilder skb_bearbeiten = null;
				GrobplanungPosition gp = new GrobplanungPosition(this.planung.ID, tempTP);
				// Only the last position takes the due date directly; every earlier one ends at
				// the earliest time its successors allow.
				if (posCounter == this.tech.Positioncollection.Count - 1)
				{
					gp.Ende = this.enddatum;
				}
				else
				{
					gp.Ende = this.AusBedingungenEnddatumUndUhrzeitBerechnen(tempTP, ref gp, ref skb_bearbeiten, ag);

				}
				int minutenDurchlaufZeit = 0;
				// Run time is the per-unit machine time converted to unit 12 times the order
				// quantity, truncated to whole minutes, e.g. 2.5 per unit times 7 units gives 17.
				if (tempTP.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null) //wenn es die DLZeit gibt, dann auch Einplanung aller TS-masch eine Etage tiefer
				//wenn von der Position z.B. nur das arbeitsgang ePosition und mit TSMasch definiert ist, hier alle Ebenen Nr ProduktionP darüber auch holen
				//weil sie benötigt werden, um hier die Menge verwenden zu können.
				{
					minutenDurchlaufZeit = (int)(tempTP.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ConvertTo(Einheiten.GetEinheitByID(12),true).Wert
						* PPS.Planung.Kapazitätsplanung.Einplanung.Einplaner.MengeBestimmen(tempTP.PosID, this.fa));


					ArrayList alleDLRessourcen = RessourcenAuflöser.RessourcenAnhandKriterienExtrahieren(
						ag.Eigenleistung.Ressourcen, Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf
						);

					ArrayList aufgelösteDLRessourcen = RessourcenAuflöser.RessourcenAuflösen(alleDLRessourcen,
						gp.Ende, minutenDurchlaufZeit, Planungstyp.rückwärts, false);
					// No run resource aborts the whole plan through the rollback in
					// ProgressBerechnePositionen.
					if (aufgelösteDLRessourcen.Count == 0)
					{
						throw new ApplicationException("Dem Arbeitsgang {0} wurden keine Ressourcen zum Durchlaufen zugewiesen! Die Planung wird abgebrochen!".Translate(ag.Nummer));
					}
					skb_bearbeiten = new SchichtKapazitätBuilder(aufgelösteDLRessourcen);


					gp.DZStart = this.StartDatumUhrzeit(gp.Ende, skb_bearbeiten, minutenDurchlaufZeit);

					//Rüstzeitplanung
					gp.RZEnde = gp.DZStart;

				}
				else
				{
					// Without run time the run and setup phases shrink to the end point, so setup
					// ends where the position ends.
					gp.DZStart = gp.Ende;
					gp.RZEnde = gp.Ende;
				}

				// Setup is planned backwards from the run start, so the order inside a position is
				// setup, then run, then end.
				int minutenRüstZeit;
				if (tempTP.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
				{
					//Einplanung der Rüstzeit
					minutenRüstZeit = (int)tempTP.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ConvertTo(Einheiten.GetEinheitByID(12),true).Wert;

					//Spezielle RüstRessourcen aus dem Arbeitsgang holen und Rüstzeit einplanen
					ArrayList alleRZRessourcen = RessourcenAuflöser.RessourcenAnhandKriterienExtrahieren(
						ag.Eigenleistung.Ressourcen, Einplanung.Datenklassen.Bearbeitungstyp.Rüst
						);

					ArrayList aufgelösteRZRessourcen = RessourcenAuflöser.RessourcenAuflösen(alleRZRessourcen,
						gp.RZEnde, minutenRüstZeit, Planungstyp.rückwärts, false);


					if (aufgelösteRZRessourcen.Count == 0)
					{

						throw new ApplicationException("Dem Arbeitsgang {0} wurden keine Ressourcen zum Rüsten zugewiesen! Die Planung wird abgebrochen!".Translate(ag.Nummer));
					}
					skb_einrichten = new SchichtKapazitätBuilder(aufgelösteRZRessourcen);

					gp.Start = this.StartDatumUhrzeit(gp.RZEnde, skb_einrichten, minutenRüstZeit);
				}
				else
				{
					//wenn keine Rüstzeit definiert worden ist
					gp.Start = gp.RZEnde;
				}
				// A builder stays null when its phase has no time defined.
				gp.SKB_Einrichten = skb_einrichten;
				gp.SKB_Bearbeiten = skb_bearbeiten;
				this.planung.Positionen.Add(gp);
				if (pd != null)
					pd.Increment(1);
			}

		}
		private void PositionenDrehen()
		{
			// Restores forward order because positions were added from last to first.
			this.planung.Positionen.Reverse();
		}
		private DateTime StartDatumUhrzeit(DateTime endDate, SchichtKapazitätBuilder skb, int minuten)
		{
			return PPS.Planung.Kapazitätsplanung.Einplanung.Einplaner.StartBestimmen(minuten, endDate, skb);
		}


		/// <summary>
		/// Finds the planned positions that name this position in their conditions and returns the
		/// earliest end time those conditions allow.
		/// </summary>
		private DateTime AusBedingungenEnddatumUndUhrzeitBerechnen(TechnologiePosition tp, ref GrobplanungPosition gpp_aktuell, ref SchichtKapazitätBuilder skb_bearbeiten_aktuell, Arbeitsgang ag)
		{
			ArrayList bedi = new ArrayList();
			ArrayList vorgänger = new ArrayList();
			ArrayList arrEndTime = new ArrayList();
			foreach (GrobplanungPosition gpp in this.planung.Positionen)
			{
				if (gpp.TechPos.BedingungCollection != null)
				{
					foreach (BedingungPosition bp in gpp.TechPos.BedingungCollection)
					{
						if (bp.PositionID == tp.PosID)
						{
							bedi.Add(bp);
							vorgänger.Add(gpp);
						}
					}
				}
			}
			//gibt es Bedingungen , dann Ende GP auf die früheste Zeit setzen
			//und für die Zeit von vorherigen Bedingungen die Korrektur der
			//Endplanung auszuführen
			if (bedi.Count == 0)
			{
				// Without a condition the position ends when the most recently planned one starts;
				// this needs at least one planned position, which the last-position case
				// guarantees.
				GrobplanungPosition vorgängerGr = ((GrobplanungPosition)this.planung.Positionen[this.planung.Positionen.Count - 1]);
				((GrobplanungPosition)this.planung.Positionen[this.planung.Positionen.Count - 1]).Bedingungspositionen.Add(tp.PosID);
				arrEndTime.Add(vorgängerGr.Start);

			}
			else
			{
				int i = 0;
				// vorgänger was filled in the same order as bedi, so index i pairs each condition
				// with its position.
				foreach (BedingungPosition bp in bedi)  //wenn das Ende der aktuellen Position eine mehrfache Bedingung inne hat, so muss iteriert werden
				{

					GrobplanungPosition gpp = (GrobplanungPosition)vorgänger[i];
					//für jede Beding Planung endTime ermitteln
					//ProzentFertig

					if (bp.BedTyp == BedingungsTyp.ProzentFertig)
					{
						decimal prozGut = new decimal(0);
						decimal menge = this.MengeBestimmen(tp);
						decimal bed1 = bp.BedWertProzent; //vorgänger
						// Share of the quantity that must be done before the successor may start,
						// e.g. 40 percent of 50 units is 20, leaving 30 units.
						prozGut = MengeBestimmen(tp) * bed1 / 100;

						decimal restMengeInProzent = menge - prozGut; //hier in Anzahl
						int minutenBedienerZeit = 0;
						if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
						//wenn es die DLZeit gibt, dann auch Einplanung aller TS-masch eine Etage tiefer
						//wenn von der Position z.B. nur das arbeitsgang ePosition und mit TSMasch definiert ist, hier alle Ebenen Nr ProduktionP darüber auch holen
						//weil sie benötigt werden, um hier die Menge verwenden zu können.
						{
							// Time for the remaining quantity, which is planned forward from the
							// successor's start to get this position's end.
							minutenBedienerZeit = (int)(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ConvertTo(Einheiten.GetEinheitByID(12),true).Wert
								* restMengeInProzent);
						}

						ArrayList alleBEZBedienerRessourcen = RessourcenAuflöser.RessourcenAnhandKriterienExtrahieren(
							ag.Eigenleistung.Ressourcen, Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf
							);

						ArrayList aufgelösteBEZBedienerRessourcen = RessourcenAuflöser.RessourcenAuflösen(alleBEZBedienerRessourcen,
							gpp.Start, minutenBedienerZeit, Planungstyp.vorwärts, false);
						if (aufgelösteBEZBedienerRessourcen.Count == 0)
						{
							throw new ApplicationException("Dem Arbeitsgang {0} wurden keine Ressourcen zum Durchlaufen zugewiesen! Die Planung wird abgebrochen!".Translate(ag.Nummer));
						}
						skb_bearbeiten_aktuell = new SchichtKapazitätBuilder(aufgelösteBEZBedienerRessourcen);

						DateTime _neuEndeDerNaehstenSekundäreOp = PPS.Planung.Kapazitätsplanung.Einplanung.Einplaner.EndeBestimmen(minutenBedienerZeit, gpp.Start, skb_bearbeiten_aktuell);

						// Every planned entry with the same technology position gets the link, not
						// just the first.
						foreach (GrobplanungPosition gpSuche in this.planung.Positionen)
						{
							//foreach weil alle APos der TechPos gefunden werden müssen
							if (gpSuche.TechPosID == gpp.TechPosID)
							{
								gpSuche.Bedingungspositionen.Add(tp.PosID);  //Eintrag hier
							}
						}


						arrEndTime.Add(_neuEndeDerNaehstenSekundäreOp);
					}
					else if (bp.BedTyp == BedingungsTyp.Gleichzeitig)
					{
						// Simultaneous conditions let this position end together with its
						// successor.
						arrEndTime.Add(gpp.Ende);
					}
					i++;
				}
			}

			// Condition types other than the two handled add no time; with no time at all the
			// result is DateTime.MaxValue.
			return this.Früheste_Zeit(arrEndTime);

		}
		private DateTime Früheste_Zeit(ArrayList zeiten)
		{
			DateTime retDT = DateTime.MaxValue;
			foreach (DateTime dt in zeiten)
			{
				if (dt < retDT)
					retDT = dt;
			}
			return retDT;
		}
	}
}
