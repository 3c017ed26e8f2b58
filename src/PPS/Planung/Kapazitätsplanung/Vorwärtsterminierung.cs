namespace PPS.Planung.Kapazitätsplanung
{
	using System;
	using System.Collections;
	using Fenvito.Globalization;


	using PPS.Fertigungsaufträge;
	using PPS.Planung.Technologien;
	using PPS.Planung.Arbeitsgänge;
	using PPS.Planung.Kapazitätsplanung.Einplanung;

	using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;

	/// <summary>
	/// Führt eine Vorwärtsterminierung eines Fertigungsauftrages durch.
	/// </summary>
	public class Vorwärtsterminierung : BaseTerminierung
	{
		
		System.DateTime startdatum;
		/// <summary>
		/// Erzeugt einen neuen Terminierungsplan anhand des Fertigungsauftrages
		/// </summary>
		/// <param name="fa">Fertigungsauftrag</param>
		/// <param name="startdatum">Beginn der Planung</param>
		/// <param name="planung">Planung welche aktualisiert werden soll</param>
		public Vorwärtsterminierung(Fertigungsauftrag fa, DateTime startdatum,Grobplanung planung)
		{
			

			this.fa = fa;
			this.planung = planung;
			// Positions are planned from the order's technology; faPositionen only sizes the
			// progress bar.
			this.tech	= this.fa.Technologie;
			
			System.Collections.ArrayList typen = new ArrayList();
			typen.Add(PositionsTyp.Arbeitsgang);
			typen.Add(PositionsTyp.Technologie);

			this.faPositionen = this.fa.GetAllePositionen(typen);

			this.startdatum = startdatum;
	
			
			WindowsControlLibrary.ProgressDialog3 pd = new WindowsControlLibrary.ProgressDialog3();
			pd.Text = Sprachtools.Translate("Der Fertigungsauftrag {0} wird vorwärtsterminiert",fa.AuftragNummer);
			pd.ShowCancelButton = false;
			// The constructor shows the dialog and runs the whole planning at once, so creating
			// this object immediately changes the plan and the database.
			pd.Show();
			this.ProgressBerechnePositionen(pd);
		}

		/// <summary>
		/// Einplanung der Positionen bzw. der Ressourcen innerhalb des Dialoges
		/// </summary>
		private void ProgressBerechnePositionen(WindowsControlLibrary.ProgressDialog3 pd)
		{
			try
			{
				// All positions and the order dates are written in one transaction, so a failure
				// in any step leaves nothing half planned.
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

				// terminierung der positionen
				this.FertigungsauftragPlanen(pd);

				// start und ende des auftrages bestimmen
				this.StartUndEndeBestimmen();
				
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
	
			}
			catch(System.ApplicationException ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, Sprachtools.Translate("Anwendungsfehler"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();

				// The in-memory plan is emptied as well, so it does not keep positions whose
				// database writes were rolled back.
				planung.Positionen.Clear();
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, Sprachtools.Translate("Schwerer Fehler"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();

				planung.Positionen.Clear();
			}
			finally
			{
				// Closing in finally ensures the dialog disappears on success and on both error
				// paths.
				pd.CloseDialog(false);
			}
		
		}

		private void FertigungsauftragPlanen(WindowsControlLibrary.ProgressDialog3 pd)
		{
			if(pd != null)
			{
				// The maximum counts the order positions, while the loop advances once per
				// technology position; the bar reaches its end only if both counts are equal.
				pd.SetMaximum(this.faPositionen.Count);
			}
			// Steps are planned strictly in technology order, because each start may depend on
			// positions already placed earlier in the loop.
			for(int outer = 0; outer < tech.Positioncollection.Count; outer++)
			{
				TechnologiePosition tp = tech.Positioncollection[outer];
				Arbeitsgang ag = new Arbeitsgang(tp.KomponentID);
				

				// Skb... dienen zur Neuberechnung nach Zufälligkeitsbedingung
				PPS.Planung.Kapazitätsplanung.Einplanung.SchichtKapazitätBuilder skb_einrichten = null;
				PPS.Planung.Kapazitätsplanung.Einplanung.SchichtKapazitätBuilder skb_bearbeiten = null;
				GrobplanungPosition gpp_aktuell = new GrobplanungPosition(this.planung.ID,tp);

				if(outer == 0)
				{
					gpp_aktuell.Start = startdatum;
				}
				else
				{
					// Every step after the first derives its start from its conditions or from the
					// previous planned step, never from the given start date.
					gpp_aktuell.Start = AusBedingungenStartdatumUndUhrzeitBerechnen(tp,ref gpp_aktuell);
				}
				


				
				if(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
				{
					// Einplanung des Rüstens
					int minuteneinrichten = (int)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID((int)WindowsControlLibrary.Groessen.Zeit),true).Wert;
                    //Datenübergabe an den RessourcenAuflöser
                    System.Collections.ArrayList kriterienRüsten = RessourcenAuflöser.RessourcenAnhandKriterienExtrahieren(ag.Eigenleistung.Ressourcen, Bearbeitungstyp.Rüst);
                    System.Collections.ArrayList verfügbareRessourcenRüsten =
                        RessourcenAuflöser.RessourcenAuflösen(kriterienRüsten, gpp_aktuell.Start, minuteneinrichten, Planungstyp.vorwärts, 
                        false);
                    // Without resources no shift capacity exists to place the minutes on, so
                    // planning is aborted and the transaction rolled back.
                    if (verfügbareRessourcenRüsten.Count == 0)
                    {
                        throw new ApplicationException(
                            Sprachtools.Translate("Dem Arbeitsgang {0} wurden keine Ressourcen zum Rüsten zugewiesen! Die Planung wird abgebrochen!",
                            ag.Nummer));
                    }

                    skb_einrichten = new SchichtKapazitätBuilder(verfügbareRessourcenRüsten);
                    gpp_aktuell.RZEnde = EndDatumUhrzeit(gpp_aktuell.Start,skb_einrichten,minuteneinrichten);
					// The run phase begins exactly where setup ends; with no setup time both equal
					// the step start.
					gpp_aktuell.DZStart = gpp_aktuell.RZEnde;
				}
				else
				{
					// No setup time means zero-length setup, so the setup builder stays null.
					gpp_aktuell.RZEnde = gpp_aktuell.Start;
					gpp_aktuell.DZStart = gpp_aktuell.Start;
				}

				
				if(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
				{
					// Einplanung des Durchlaufens
					int minutenbearbeiten = (int)(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID((int)WindowsControlLibrary.Groessen.Zeit),true).Wert 
						* Einplaner.MengeBestimmen(tp.PosID,fa));
                    //Datenübergabe an den RessourcenAuflöser
                    System.Collections.ArrayList kriterienBearbeiten = RessourcenAuflöser.RessourcenAnhandKriterienExtrahieren(ag.Eigenleistung.Ressourcen, Bearbeitungstyp.Durchlauf);
                    System.Collections.ArrayList verfügbareRessourcenBearbeiten =
                        RessourcenAuflöser.RessourcenAuflösen(kriterienBearbeiten, gpp_aktuell.DZStart, minutenbearbeiten,
                        Planungstyp.vorwärts, false);
                    if (verfügbareRessourcenBearbeiten.Count == 0)
                    {
                        throw new ApplicationException(
                            Sprachtools.Translate("Dem Arbeitsgang {0} wurden keine Ressourcen zum Durchlaufen zugewiesen! Die Planung wird abgebrochen!",
                            ag.Nummer));
                    }
                    skb_bearbeiten = new SchichtKapazitätBuilder(verfügbareRessourcenBearbeiten);
                    gpp_aktuell.Ende = EndDatumUhrzeit(gpp_aktuell.DZStart,skb_bearbeiten,minutenbearbeiten);
				}
				else
				{
					gpp_aktuell.Ende = gpp_aktuell.DZStart;
				}

				// SKBs in grobplanungsobjekt schieben
				gpp_aktuell.SKB_Einrichten = skb_einrichten;
				gpp_aktuell.SKB_Bearbeiten = skb_bearbeiten;

				this.planung.Positionen.Add(gpp_aktuell);

				if(pd != null)
				{
					pd.Increment(1);
				}
			}
		}

		/// <summary>
		/// Bestimmt den Endzeitpunkt anhand einer SchichtKapazitätsplantabelle
		/// </summary>
		/// <param name="beginDate">Startdatum from</param>
		/// <param name="skb">SchichtKapazitätsbuilder</param>
		/// <param name="minuten">Summe der zu leistenden Minuten</param>
		/// <returns>Endzeitpunkt</returns>
		private DateTime EndDatumUhrzeit(DateTime beginDate,PPS.Planung.Kapazitätsplanung.Einplanung.SchichtKapazitätBuilder skb,int minuten)
		{
			return PPS.Planung.Kapazitätsplanung.Einplanung.Einplaner.EndeBestimmen(
				minuten,
				beginDate,
				skb);
		}
		/// <summary>
		/// Bestimmt startdatum und uhrzeit über der Bedingungen der verschiedenen Positionen
		/// </summary>
		/// <param name="tp"></param>
		/// <param name="gpp_aktuell"></param>
		/// <returns>Echtes Startdatum und Uhrzeit</returns>
		private DateTime AusBedingungenStartdatumUndUhrzeitBerechnen(TechnologiePosition tp,ref GrobplanungPosition gpp_aktuell)
		{
			ArrayList alleZeiten2 = new ArrayList();
			
			// Falls keine Bedingungen gesetzt sind, wie z.b. bei erstabschnitten, nimm die Zeit der letzen Position,
			// welche bereits in den Plan aufgenommen wurde

			if(tp.BedingungCollection == null || tp.BedingungCollection.Count == 0)
			{
				// With no conditions the step follows the most recently added position; this
				// relies on outer > 0, so at least one position is already in the plan.
				GrobplanungPosition last= (GrobplanungPosition)this.planung.Positionen[this.planung.Positionen.Count-1];
				gpp_aktuell.Bedingungspositionen.Add(last.TechPosID);
				alleZeiten2.Add(last.Ende);	
			}
			else // Wenn Bedingungen gesetzt sind, dann Start des Vorgängers suchen, und nach den Bedingungen das Startdatum setzen
			{
					
				foreach(BedingungPosition bedPos in tp.BedingungCollection)
				{
					// Suche die gesetzte Bedingung in der Grobplanung
					foreach(GrobplanungPosition gpp in this.planung.Positionen)
					{
						// Only predecessors already in the plan are found; a condition pointing to
						// a later or unknown position adds no time.
						if(gpp.TechPosID == bedPos.PositionID)
						{

							// A "Gleichzeitig" condition is not recorded as a predecessor link; it
							// only contributes the predecessor's start time.
							if(bedPos.BedTyp != BedingungsTyp.Gleichzeitig)
							{
								gpp_aktuell.Bedingungspositionen.Add(gpp.TechPosID);
							}
							if(bedPos.BedTyp == BedingungsTyp.Gleichzeitig) // Falls Gleichzeitig gewählt
							{
								alleZeiten2.Add(gpp.Start);
								break;
							}
							else if(bedPos.BedTyp == BedingungsTyp.ProzentFertig) // Falls Prozentual Fertigzeitpunkt gewählt
							{
								// Without run time the predecessor's run phase has zero length and ends at its run start.
								if(gpp.SKB_Bearbeiten == null || gpp.TechPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch == null)
								{
									alleZeiten2.Add(gpp.DZStart);
									break;
								}
								decimal vorgaengerMenge = new decimal(0);
								decimal prozentsatz= bedPos.BedWertProzent; // Prozentsatz steht im BedWert
								

								// Worked example: predecessor quantity 200 at 25 percent gives 50
								// pieces; with 3 minutes per piece the step may start once 150 run
								// minutes after the predecessor's run start are placed on its
								// shift capacity.
								vorgaengerMenge = this.MengeBestimmen(gpp.TechPos);
								vorgaengerMenge = (vorgaengerMenge * prozentsatz) / 100;

								// Vom Vorgänger über die Menge den Prozentualen Wert bestimmen und das ende an alleZeiten2 übergeben
								
								int gesamtzeitDurchlauf = (int)(gpp.TechPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID((int)WindowsControlLibrary.Groessen.Zeit),true).Wert
									* vorgaengerMenge);

								System.DateTime aktuell = gpp.DZStart;
								// Reuses the predecessor's run capacity builder, so the percentage
								// point is measured on the same shifts the predecessor was planned
								// on.
								aktuell = PPS.Planung.Kapazitätsplanung.Einplanung.Einplaner.EndeBestimmen(gesamtzeitDurchlauf,aktuell,gpp.SKB_Bearbeiten);
								alleZeiten2.Add(aktuell);
								break;
							}
							else // Falls by Ende gewählt
							{
								alleZeiten2.Add(gpp.Ende);
								break;
							}
						}
					}
				}
					
			}
			// Das älteste Startdatum = Das spätestens Enddatum aller Vorgänger, rauspicken
			return Späteste_Zeit(alleZeiten2);
		}

		/// <summary>
		/// Returns the latest of the collected times, since a step may start only after all its
		/// conditions are met.
		/// </summary>
		private DateTime Späteste_Zeit(ArrayList zeiten)
		{
			// If no time was collected, DateTime.MinValue is returned and becomes the step start.
			DateTime returndate = DateTime.MinValue;
			foreach(DateTime zeit in zeiten)
			{
				
				if(zeit > returndate )
				{
					returndate = zeit ;
				}
			}
			return returndate;
		}
		
	}
}
