using System;
using System.Collections;
using System.Data.SqlClient;
using System.Resources;
using System.Text;
using System.Windows.Forms;


using WindowsControlLibrary;
using Fenvito.Data;
using Fenvito.Error;
using Fenvito.Globalization;

using Benutzerverwaltung;

using ArtikelModul;
using FormularModul;
using KundenModul;
using PersonalModul;
using ProjektModul;
using PPS.Fertigungsaufträge.Enum;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Planung.Kapazitätsplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Controls;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;


namespace PPS.Fertigungsaufträge
{
	#region Prozeduren der Fertigungsauftragsaktionen

	/// <summary>
	/// Bearbeitung und Zugriff auf Fertigungsaufträge
	/// </summary>
    public class FertigungsauftragAktionen
    {
        #region Terminierung / Plantafel

        /// <summary>
		/// Neuterminierung oder bestehende Terminierung bearbeiten
		/// </summary>
		/// <param name="neuTerminieren">Bestehende Terminierung löschen? Nur wenn der Auftrag bereits terminiert ist.</param>
		/// <param name="auftrag">Fertigungsauftrag</param>
		/// <param name="typ">Terminierungsmethode</param>
		/// <param name="mTyp">Materialterminierungsmethode</param>
		/// <param name="datum">Datum des Starttermins bei Vorwärtsterminierung oder des Endtermin bei Rückwärtsterminierung</param>
		/// <param name="unteraufträgeTerminieren">Sollen die Untertermine ebenfalls geplant werden</param>
		/// <param name="dispositionAktualisieren">Soll die Materialdisposition nach einer erfolgreichen Neuterminierung aktualisiert werden</param>
		/// <param name="alteRBZverwenden">Alternative Bearbeitungszeit verwenden, falls im AG vorhanden</param>
        public static void Terminierung(bool neuTerminieren, Fertigungsauftrag auftrag, Planungstyp typ, Materialplanungstyp mTyp, FenvitoDate datum,
                                        bool unteraufträgeTerminieren, bool dispositionAktualisieren, bool alteRBZverwenden)
        {
			// The zero check reads auftrag before the null check below; a null order gives a
			// NullReferenceException here, not an ArgumentNullException.
			if (auftrag.Sollmenge.Wert + auftrag.Zusatzmenge.Wert == 0)	// Sollmenge ist 0
			{
				if (MessageBox.Show(Sprachtools.Translate("Sollmenge ist 0.\nFortfahren?"),
					Sprachtools.Translate("Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
					return;
			}
			if( auftrag == null )
				throw new ArgumentNullException("auftrag");
			if( datum == null )
				throw new ArgumentNullException("datum");

		    // An order in status Erstellt always gets a new schedule (true is passed); a simulated
		    // order honours neuTerminieren; any other status is only reported.
		    if (auftrag.Status == FertigungsauftragStatus.Erstellt)
		    {
		        using (Plantafel pt = new Plantafel(true,ref auftrag,typ,mTyp,datum,unteraufträgeTerminieren,dispositionAktualisieren,alteRBZverwenden))
		        {
		            if (pt.ShowDialog(FenvitoBaseForm.MainWindow) != DialogResult.Retry)
		                auftrag.Status = new Fertigungsauftrag(auftrag.ID).Status;
		        }
		    }
		    else if( auftrag.Simuliert )
			{
			    using (Plantafel pt = new Plantafel(neuTerminieren, ref auftrag, typ, mTyp, datum,unteraufträgeTerminieren,dispositionAktualisieren,alteRBZverwenden))
			    {
					if( pt.ShowDialog(FenvitoBaseForm.MainWindow) != DialogResult.Retry )
						auftrag.Status = new Fertigungsauftrag(auftrag.ID).Status;
				}
			}
			else
				FenvitoEvents.Notification(Sprachtools.Translate("Der Auftrag wurde nicht terminiert!"));
		}

		/// <summary>
		/// Die aktuelle Terminierung löschen
		/// </summary>
		/// <param name="auftrag"></param>
		public static void TerminierungLöschen(Fertigungsauftrag auftrag)
		{
			if( auftrag == null )
				throw new ArgumentNullException("auftrag");

			if( auftrag.Status == FertigungsauftragStatus.Terminiert ) //nur wenn terminiert
			{
				// Only orders in status Terminiert are unscheduled; any other status is only
				// reported.
				Ausplaner.Ausplanen(false,auftrag);
			}
			else
				FenvitoEvents.Notification(Sprachtools.Translate("Der Auftrag muss den Status 'terminiert' besitzen damit die Disposition gelöscht werden kann!"));
		}
		#endregion

        #region Disposition

        /// <summary>
		/// Fertigungsauftrag disponieren
		/// </summary>
		/// <param name="auftrag">Fertigungsauftrag der disponiert werden soll</param>
        /// <param name="bAutoDispo">automatische Disposition anstossen</param>
        public static bool Disponieren(Fertigungsauftrag auftrag,bool bAutoDispo)
		{
			if( auftrag == null )
				throw new ArgumentNullException("auftrag");
            // Disponieren-Methoden der Klasse Fertigungsauftrag aufrufen,
            // da sie leichter aus der CTTerminierung aufgerufen werden können...
            return auftrag.Disponieren(bAutoDispo);
        }
		#endregion

		#region Bedarfe löschen
		/// <summary>
		/// Eine bestehende Disposition löschen
		/// </summary>
		public static void DispositionLöschen(Fertigungsauftrag auftrag)
		{
			if( auftrag == null )
				throw new ArgumentNullException("auftrag");

            // Funktionen auf die Klasse umgezogen,
            // da dort sonst die Reservierungen auf gezogene
            // Baugruppen nicht berücksichtigt werden können...
            auftrag.DispoLöschen();
		}


		#endregion

		#region Einsteuern
		/// <summary>
		/// Fertigungsauftrag in die Produktion einsteuern
		/// </summary>
		public static void Einsteuern(Fertigungsauftrag auftrag)
		{
			if(auftrag == null)
				throw new ArgumentNullException("auftrag");
			EinsteuernDialog dlg = null;
			try
			{
	            // neu (PPS95) wegen Einheitenkonflikt bei Technologiemengen
	            auftrag.AbbruchBeiEinheitenkonflikt();

				// The target quantity counts as zero only when Sollmenge plus Zusatzmenge is zero,
				// e.g. 0 + 0; 0 + 5 passes without asking.
				if (auftrag.Sollmenge.Wert + auftrag.Zusatzmenge.Wert == 0)	// Sollmenge ist 0
				{
					if (MessageBox.Show(Sprachtools.Translate("Sollmenge ist 0.\nFortfahren?"),
						Sprachtools.Translate("Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
						return;
				}
				// The pre-check returns an empty string when all is fine; any text is the reason
				// for refusal, it is shown, and Einsteuern stops before edit mode.
				string vpc = auftrag.EinsteuernPreCheck();
				if (vpc.Length > 0) //Pos.Typ oder Menge fehlt etc.
				{
					FenvitoEvents.Notification(vpc);
					return;
				}
				// Edit mode is taken before the first dialog; every return after this point still
				// goes through the finally block, which leaves edit mode again.
				auftrag.QueryEditmode();
				dlg = new EinsteuernDialog(auftrag);

				if (dlg.ShowDialog(FenvitoBaseForm.MainWindow) == DialogResult.Cancel)
				{
					return;
				}

				//Ressourcen (Lagerplatz, Arbeitsplatz, Mitarbeiter, Betriebsmittel
				//           Zellenbereich, Fahrzeug, Werkzeug, Vorrichtung) überprüfen
				#region Ressourcencheck
				string rp;
				// An empty string means no archived resources; otherwise the user sees the list
				// and only OK continues releasing the order.
				if( (rp = auftrag.RessourcenArchiviert(Fertigungsauftrag.EINSTEUERN)) != "")
				{
					TerminalEventLogWindow evf = new TerminalEventLogWindow(rp, "Fertigungsauftrag einsteuern", "Einsteuern abbrechen");
					evf.Text = "Ressourcen - Warnung";
					if (evf.ShowDialog(FenvitoBaseForm.MainWindow) != DialogResult.OK)
						return;
				}
				#endregion

				// 1.1.08 Kalkulation beim einsteuern erzeugen wegen locks
				// geändert am 23.9.11 auch wenn Staffelmenge nicht existiert (Absturz ProduktDienst2)
				#region Kalkulation erzeugen
				if( auftrag.Vorkalkulation != null && auftrag.TechnologieGeändertWarnung )
                {
					string s = "Seit dem Erstellen der Vorkalkulation wurde die Technologie dieses Fertigungsauftrags geändert.\r\nVor- und Nachkalkulation beziehen sich jedoch noch auf die alten Angaben.\r\nSoll jetzt eine neue Vorkalkulation mit den aktuellen Werten erstellt werden?\r\n";
                    if(MessageBox.Show(Sprachtools.Translate(s,auftrag.MengeGesamt.ToString("n"+FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS))
                        ,Sprachtools.Translate("Vorkalkulation nicht aktuell")
                        ,MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
                    {
                        VorKalkulieren(auftrag,auftrag.MengeGesamt);
						auftrag.TechnologieGeändertWarnung = false;
                    }
                }
				// Check ob der Auftrag schon eine Kalkulation hat von der richtigen Auftragsgröße
				KalkMengenStaffel kst = null;
				if (auftrag.Vorkalkulation != null && auftrag.Vorkalkulation.Status) // Staffel ist gewählt
				{
					foreach (KalkMengenStaffel staffel in auftrag.Vorkalkulation.KalkulationCollection)
					{
						// A manual pre-calculation is only reused when one of its tiers has
						// exactly the order's total quantity, e.g. a tier from 100 for an order of
						// 100 but not 120.
						if (staffel.MengeAb == auftrag.MengeGesamt)
						{
							kst = staffel;
							break;
						}
					}
					if (kst == null) // Auftragsmenge passt nicht zu einer eingestellten Menge in der Kalkulation
					{
						//sollmenge in der Kalkulation passt nicht auftragsmenge
						string s = "Die manuelle Vorkalkulation enthält keine Staffel der Größe {0}.\r\nSoll stattdessen eine automatische Vorkalkulation angelegt werden?\r\n(Nein = Einsteuern abbrechen)";
						if (MessageBox.Show(Sprachtools.Translate(s,
							auftrag.MengeGesamt.ToString("n"+FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)),
							Sprachtools.Translate("Falsche Staffelgröße",new object[]{}),
							MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						{
							return;
						}
					}
				}
				#endregion

				#region Kalkulieren

				// VorKalkulieren runs only when no matching tier was found, whether there is no
				// pre-calculation, it is not active, or the user accepted an automatic one.
				if (kst == null &&
					!VorKalkulieren(auftrag, auftrag.MengeGesamt)) //Sollmenge kann auch in Zusatzmenge enthalten sein
				{
					return;
				}
				#endregion

				#region Terminierung
				if (dlg.Terminierung == EinsteuernVoreinstellung.automatisch)
				{
					// Termine an Feiertagen werden in der Folge immer verschoben,
					// deshalb hier ist der Cache wichtig um die Berechnung zu beschleunigen
                    Betriebskalender.Betriebskalender.Betriebskalendar.ResetFeiertagsCache();
					// Automatic scheduling always runs forward from the requested start date,
					// using the material planning type and sub-order setting from the PPS
					// configuration.
					Einplaner ep = new Einplaner(ref auftrag,
						 Planungstyp.vorwärts,
						 PPSEinrichtung.GetEinrichtung().Materialplanungstyp,
						 auftrag.WunschStart.Date,
						 false,
						 PPSEinrichtung.GetEinrichtung().UnteraufträgeTerminieren,
						 false, true);
					ep.EinplanungStarten();
				}
				else if (dlg.Terminierung == EinsteuernVoreinstellung.manuell)
				{
					Planen(auftrag);
				}
			    #endregion
				#region Disposition
				// die Disposition muss nach der Termnierung erfolgen, da die Dispositionsstrategie i.a. Known verwenden soll,
				// d.h. das Festlegen von Produktionsbeginn und dem Beginn des letzten Arbeitsganges ist notwendig...
				if (dlg.Disposition == EinsteuernVoreinstellung.automatisch)
				{
					// Automatic and manual disposition both stop the release when they return
					// false; the status is then unchanged and nothing is saved.
					if (!auftrag.Disponieren(true))
						return;
				}
				if (dlg.Disposition == EinsteuernVoreinstellung.manuell)
				{
					if (!auftrag.Disponieren(false))
						return;
				}
				#endregion
				#region Statięnderung
				if (!auftrag.AllesGedruckt)
				{
					if (MessageBox.Show(Sprachtools.Translate("Es wurden noch nicht alle Auftragsdokumente gedruckt.\nFortfahren?"),
						Sprachtools.Translate("Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
						return;
				}
				// ist der FA komplett ohne Lagerplätze an den UBGs
				if (!auftrag.LagerbereicheÜberprüfen())
				{
					MessageBox.Show(
						Sprachtools.Translate("Bitte geben Sie für alle Baugruppen einen Lagerbereich an."),
						Sprachtools.Translate("Hinweis")
						, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				if (!auftrag.SeriennrMengenÜberprüfen())
				{
					MessageBox.Show(
						Sprachtools.Translate(
							"Bitte geben Sie für alle seriennummerpflichtigen Baugruppen eine Seriennummermenge ein\nund überprüfen Sie dass die Seriennummermenge ein Teiler der Eigenfertigungsmenge ist."),
						Sprachtools.Translate("Hinweis")
						, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				// Fertigungsauftragsstatus ändern
				if (auftrag.Status == FertigungsauftragStatus.Ausgesteuert)
					FAStatiChanger.Ausgesteuert2Eingesteuert(auftrag);
				else if (auftrag.Status == FertigungsauftragStatus.Erstellt)
				{
					if (!FAStatiChanger.Erstellt2Eingesteuert(auftrag))
						return;
				}

				else if (auftrag.Status == FertigungsauftragStatus.Terminiert)
				{
					if (!FAStatiChanger.Terminiert2Eingesteuert(auftrag))
						return;
				}

				else if (auftrag.Status == FertigungsauftragStatus.Disponiert)
				{
					if (!FAStatiChanger.Disponiert2Eingesteuert(auftrag))
						return;
				}
				#endregion

                // The release time comes from the database server clock, not the local machine.
                auftrag.EingesteuertAm = new FenvitoDate(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
                auftrag.Save();
			}
			catch (Exception )
			{
				throw;
			}
			finally
			{
				if (dlg != null)
					dlg.Dispose();
				auftrag.LeaveEditmode();
			}
		}
		#endregion

		#region Aussteuern
		/// <summary>
		/// Fertigungsauftrag aus der Produktion aussteuern
		/// </summary>
		public static bool Aussteuern(Fertigungsauftrag auftrag)
		{
			if(auftrag == null)
				throw new ArgumentNullException("auftrag");

			// The status is changed before the question; if the user says No, it is set back to
			// Eingesteuert without saving.
			FAStatiChanger.Eingesteuert2Ausgesteuert(auftrag);
            if(DialogResult.Yes == MessageBox.Show("Die Terminierung und Disponierung für diesen Auftrag werden gelöscht.\n\rSoll trotzdem ausgesteuert werden?", "Terminierung/Disponierung löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
				// A simulated order is first unscheduled and its sub-orders reset; then any
				// disposition is deleted.
				if(auftrag.Simuliert)
				{
					Ausplaner.Ausplanen(false, auftrag);
					auftrag.ResetUnteraufträge();
				}
				if (auftrag.Disponiert)
				{
					auftrag.DispoLöschen();
				}
			}
			else
			{
				// Status zurücksetzen
				FAStatiChanger.Ausgesteuert2Eingesteuert(auftrag);
				return false;
			}
            auftrag.Save();
			return true;
		}
		#endregion


		#region Kalkulieren
		/// <summary>
		/// Eine neue automatische Vorkalkulation anhand eines Mengenstaffelparameters erstellen
		/// Evtl. müssen im ArbeitsplanBrowser die Kostenstellen und Hilfs- und Normalstunsätze etc. auf Aktuell gesetzt werden
		///		Achtung: nur optimiert (bzgl. Lager und Fremdbezugspreisauswahl/Rahmenvereinbarungen als Aktuell gelabelt) mit Staffelparameter 1 wird
		///		in der Produktion gearbeitet werden bzw. angeboten werden können
		/// </summary>
		/// <param name="auftrag"></param>
		/// <param name="mengeGesamt"> Sollmenge+Zusatzmenge des Auftrags</param>
		/// <returns>wurde die Kalkulation (incl. Speichern) erfolgreich ausgeführt</returns>
		public static bool VorKalkulieren(Fertigungsauftrag auftrag, WertEinheit mengeGesamt)
		{
			StringBuilder ssLog = new StringBuilder();
			PPS.Planung.Technologien.Kalkulation.Kalkulation neueKalk = KalkulationForm.CreateKalkulation(mengeGesamt,
				auftrag.Technologie, auftrag.AusschussNachProduktionsmenge, ssLog, true);
			// A calculation object with log text means warnings only and the user may go on; a
			// null calculation means it failed, and the log is shown as an error.
			if (ssLog.Length > 0 || neueKalk == null)
			{
				if (neueKalk != null) //nur Warnings
				{
					TerminalEventLogWindow evf = new TerminalEventLogWindow(ssLog.ToString(),
						"Fertigungsauftrag einsteuern", "Einsteuern abbrechen");
					evf.Text = "Kalkulation - Warnung";
					if (evf.ShowDialog(FenvitoBaseForm.MainWindow) != DialogResult.OK)
						return false;
				}
				else
				{
					TerminalEventLogWindow evf = new TerminalEventLogWindow(ssLog.ToString());
					evf.Text = "Fehler beim Kalkulieren aufgetreten! Kalkulation abgebrochen.";
					evf.ShowDialog(FenvitoBaseForm.MainWindow);
					return false;
				}
			}
			try
			{
				if (neueKalk != null && DatensatzToolkit.IsValidID(neueKalk.ID)) //Fehler mit InvalidID
				{
					// The pre-calculation save and the order save share one transaction; if any
					// step below throws, the catch rolls back both together.
					User.Current.Datenbankverbindung.BeginTransaction();

					neueKalk.CheckPositionZumKalkulieren();		// checken 28.6.2010
					// Every other calculation of this technology is marked not current before the
					// new one is saved and flagged as current, so only the new one is current
					// afterwards.
					PPS.Planung.Technologien.Kalkulation.Kalkulation.SetKalksNotActual(auftrag.Technologie);
					neueKalk.Status = true;
					neueKalk.SaveDateLastKalk();					
					neueKalk.Save();
					
					neueKalk.LeaveEditmode();

					auftrag.Technologie.AktKalkulation = neueKalk;
					auftrag.VorkalkulationID = neueKalk.ID;
					//SetKalkActual & Save ist rechenintensiv --> in Select und SQL
					PPS.Planung.Technologien.Kalkulation.Kalkulation.SetKalkActual(neueKalk.ID, auftrag.Technologie.ID);

					//hier noch Vorkalkulation auf die FA-Statusänderung glaich grün stellen
					auftrag.SetModified();							// wichtig wegen TDCacheCntRepo
					auftrag.TechnologieGeändertWarnung = false;		// ja die Kalk ist jetzt neu 
					auftrag.Save();

					User.Current.Datenbankverbindung.Commit();
					return true;	// this is the only TRUE!
				}
				else
					return false;

			}
			catch (Exception theException)
			{
				// The rollback discards the saved calculation and the order change together; the
				// message wording depends on the order status, since only a released order being
				// processed here means Einsteuern is cancelled.
				User.Current.Datenbankverbindung.Rollback();
				if(auftrag.Status == FertigungsauftragStatus.Ausgesteuert)
					FenvitoEvents.Notification(
						theException.Message, Sprachtools.Translate("Fehler beim Kalkulieren aufgetreten!\r\nVersuchen Sie eine manuelle Vorkalkulation.")
						);
				else if (auftrag.Status == FertigungsauftragStatus.Abgeschlossen)
					FenvitoEvents.Notification(
						theException.Message, Sprachtools.Translate("Fehler beim Kalkulieren aufgetreten!")
						);
				else
					FenvitoEvents.Notification(
						theException.Message, Sprachtools.Translate("Fehler beim Kalkulieren aufgetreten! Einsteuern abgebrochen.\r\nVersuchen Sie eine manuelle Vorkalkulation.")
						);
			}
			return false;
		}


		#endregion

        /// <summary>
        /// Planen-Button aktiv machen, wenn der Auftrag noch nicht terminiert ist,
        /// Dialog für die Terminierungsart einblenden
        /// </summary>
        /// <param name="aktAuftrag"></param>
        public static void Planen(Fertigungsauftrag aktAuftrag)
        {
            EinplanungDialog emDlg = null;
            Plantafel pt = null;
            try
            {
                if (aktAuftrag.Sollmenge.Wert + aktAuftrag.Zusatzmenge.Wert == 0) // Sollmenge ist 0
                {
                    if (MessageBox.Show(Sprachtools.Translate("Sollmenge ist 0.\nFortfahren?"),
                        Sprachtools.Translate("Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) ==
                        DialogResult.No)
                        return;
                }
                //Auftrag ist gerade neu erstellt worden, ursprüngliche Menügruppe der Plantafel wird verwendet.
                if (aktAuftrag.Status == FertigungsauftragStatus.Erstellt)
                {
					bool alteRbz;
					bool aus;
					bool unter;// alternative Ressourcenbedarfe
					// The dialog is filled with the scheduling settings stored in the database for
					// this order.
					Fertigungsauftrag.GetTerminierungsEinstellungenAusDB(aktAuftrag.ID,out alteRbz,out aus,out unter);
					emDlg = new PPS.Planung.Kapazitätsplanung.Einplanung.Controls.EinplanungDialog(aktAuftrag.WunschStart, aktAuftrag.WunschFertig,
																		alteRbz,aus,unter);
                    if (emDlg.ShowDialog(FenvitoBaseForm.MainWindow) == DialogResult.OK)
                    {
                        // A confirmed dialog without a date is refused, since the board needs a
                        // start or end date.
                        if (emDlg.Datum == null)
                        {
                            FenvitoEvents.Notification(Sprachtools.Translate("Bitte geben sie ein Datum für die Terminierung an!"));
                            return;
                        }
                        pt = new Plantafel(false, ref aktAuftrag, emDlg.Typ, emDlg.MatTyp, emDlg.Datum,
							emDlg.UnteraufträgeTerminieren,emDlg.DispositionAktualisieren,emDlg.AlteRBZverwenden);
                    }
                    else
                        return;
                }
                //Auftrag ist neu terminiert oder simuliert worden, ursprüngliche Menügruppe wird aus der Plantafel übernommen
                else if (aktAuftrag.Simuliert)
                    pt = new Plantafel(false, ref aktAuftrag, Planungstyp.rückwärts, emDlg.MatTyp, null,
						emDlg.UnteraufträgeTerminieren,emDlg.DispositionAktualisieren,emDlg.AlteRBZverwenden);
                else
                {
                    FenvitoEvents.Notification(Sprachtools.Translate("Der Auftrag wurde nicht terminiert!"));
                    return;
                }

                // Retry leaves the status as the board left it; any other result reloads the
                // status from the database, because the board may have saved or discarded a
                // schedule.
                if (pt.ShowDialog(FenvitoBaseForm.MainWindow) != DialogResult.Retry)
                {
                    aktAuftrag.Status = new Fertigungsauftrag(aktAuftrag.ID).Status;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(Sprachtools.Translate("Es ist ein Fehler aufgetreten! {0}",new Object[]{e.Message}));
            }
            finally
            {
                if (pt != null)
                    pt.Dispose();
                if (emDlg != null)
                    emDlg.Dispose();
            }
        }


        /// <summary>
        /// Abschließen
        /// </summary>
        /// <param name="auftrag"></param>
        /// <param name="parent">parent form</param>
        public static bool Abschliessen(Fertigungsauftrag auftrag, Form parent)
        {
            try
            {
                // Check ob Vorkalkulation durchgeführt wurde
                if (auftrag.Vorkalkulation == null)
                {
                    if (MessageBox.Show(
                        Sprachtools.Translate("Es ist noch keine Vorkalkulation vorhanden.\nSoll automatisch eine Vorkalkulation der Staffelgröße {0} generiert werden.", new Object[] { auftrag.MengeGesamt }),
                        Sprachtools.Translate("Hinweis Vorkalkulation"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) ==
                        DialogResult.Yes)
                    {
                        PPS.Planung.Technologien.Kalkulation.Kalkulation kalk = KalkulationForm.CreateKalkulation(auftrag.MengeGesamt,
                            auftrag.Technologie, auftrag.AusschussNachProduktionsmenge, null, true);
                        if (kalk != null && DatensatzToolkit.IsValidID(kalk.ID))
                        {
                            auftrag.Technologie.AktKalkulation = kalk;
                            auftrag.VorkalkulationID = kalk.ID;
							//SetKalkActual & Save ist rechenintensiv --> in Select und SQL
							PPS.Planung.Technologien.Kalkulation.Kalkulation.SetKalkActual(kalk.ID, auftrag.Technologie.ID);
							//hier noch Vorkalkulation auf die FA-Statusänderung glaich grün stellen
							auftrag.SetModified();
                            auftrag.Save();
                        }
                    }
                    else
                    {
						using (KalkulationForm kf = new KalkulationForm(parent,
							auftrag.Technologie, auftrag.MengeGesamt, KalkFormModus.KalkulierenErlauben, KalkFormAutoNeu.Immer))
						{
							kf.ShowDialog();

							auftrag.Technologie.AktKalkulation = kf.GewählteKalkulation;

							if (auftrag.Technologie.AktKalkulation != null)
							{
								auftrag.VorkalkulationID = auftrag.Technologie.AktKalkulation.ID;

								auftrag.SetModified();
								auftrag.Save();
							}
						}
                    }
                }

                // Check ob Vorkalkulation nun vorhanden ist, falls nicht, Abbruch
                if (auftrag.Vorkalkulation == null)
                {
					string s = "Für den Auftrag {0} wurde noch keine Vorkalkulation durchgeführt!\nBitte führen Sie zuerst eine Vorkalkulation aus.";
					string[] sa = new string[1];
					sa[0] = auftrag.AuftragNummer.ToString();
					throw new Exception(Sprachtools.Translate(s, sa));
                }

				// Edit mode comes before the transaction; every exit, whether return or exception,
				// goes through the finally, which closes the progress dialog and leaves edit mode.
				auftrag.QueryEditmode();

                // transaktion öffnen
                User.Current.Datenbankverbindung.BeginTransaction();

                #region ist- soll abgleich
				// erste und letzte Technologieposition des Fertigungsauftrags
				FertigungsauftragPosition haudposition = auftrag.HauptPosition;
				// The main and last positions are needed because the actual quantities of the last
				// work step are copied to the main position below.
				FertigungsauftragPosition letzteposition = auftrag.LetztePosition;

				if (haudposition == null || letzteposition == null)
				{
					throw new Exception(Sprachtools.Translate("Erste oder letzte Fertigungsauftragposition sind fehlerhaft!"));
				}

                FertigstellenDialog beendenDialog = new FertigstellenDialog(auftrag);

                // einlagern wird bei JA bzw beim einzigen Button jetzt immer von der Buttonstellung abhängig gemacht (15.11.10)
				if (beendenDialog.ShowDialog(parent) == DialogResult.OK)
				{
					//Check ob lt.Radiobutton soll-ist-Abgleich ausgeführt werden soll
					if (beendenDialog.IstSoll || beendenDialog.IstSollManuell)
					{
						// This list collects the reasons why positions could not be reconciled;
						// any entry rolls back the whole completion.
						ArrayList ArgumentException = new ArrayList();

						try
						{
							// The article cache is switched on only during reconciliation and
							// always switched off again in finally, even when an exception occurs.
							Artikel.CacheDataFromDB = true;

							#region  soll ist abgleich

							// wenn der manuelle Abgleich gewählt wurde
							if (beendenDialog.IstSollManuell)
							{
								foreach (FertigungsauftragPosition pos in auftrag.GetAllePositionen())
								{
									if (pos.Typ == PositionsTyp.Arbeitsgang)
									{
										//istsoll abgleich vorbereiten
										pos.BDEIstSollAbgleich(
											beendenDialog.Überschreiben,
											(WertEinheit) beendenDialog.MengenFürFAPs[pos.ID]
											);
									}
								}

								// recursieve Übergabe von MengenHashtable....
								auftrag.IstSollAbgleichUnterpositionen(ArgumentException, beendenDialog.MengenFürFAPs);
							}
							else
							{
								foreach (FertigungsauftragPosition pos in auftrag.GetAllePositionen())
								{
									if (pos.Typ == PositionsTyp.Arbeitsgang)
									{
										//istsoll abgleich vorbereiten
										pos.BDEIstSollAbgleich(beendenDialog.Überschreiben);
									}
								}

								// rekursiev...
								auftrag.IstSollAbgleichUnterpositionen(ArgumentException);
							}
						}
						finally
						{
							Artikel.CacheDataFromDB = false;
						}

                        // Messages are collected and shown as one list, then the transaction is
                        // rolled back and nothing is completed.
                        if (ArgumentException.Count != 0)
                        {
                            FenvitoEvents.BeginCacheEvents(); // events in eine Liste packen

                            FenvitoEvents.Notification(Sprachtools.Translate("Es sind einige Bedingungen noch nicht erfüllt um alle Positionen abzugleichen:"));
                            FenvitoEvents.Notification(Sprachtools.Translate("\n"));

                            foreach (string exceptionMessage in ArgumentException)
                            {
                                FenvitoEvents.Notification(exceptionMessage);
                                FenvitoEvents.Notification(Sprachtools.Translate("\n"));
                            }
                            FenvitoEvents.EndCacheEvents(parent);

                            User.Current.Datenbankverbindung.Rollback();
                            return false;
                        }

						// die Erstposition aktualisieren
						// zuerst die genaue Summe der Unterpositionen bilden, aber das Verhältnis Nutzen/Mehr/Schrott beibehalten
						// je nachdem was eingegeben wurde....

						#endregion
					}

					// jetzt einfach die Erstpositionen = letzte Unterpositionen
					// das checkIstMehrMenge() wird erst vom Benutzer manuell aktiviert und kein automatischer
					// Abgleich gemacht! In den Spalten -,= und + wird auch soll/Nacharbeit/Ausschuss abgebildet
					haudposition.IstMenge    =  letzteposition.IstMenge;
					// Each copied quantity is converted to the main position's target unit, so the
					// main position keeps one unit.
					haudposition.IstMenge.ConvertTo(haudposition.SollMenge.AktEinheit);
					haudposition.Mehrarbeit  =  letzteposition.Mehrarbeit;
					haudposition.Mehrarbeit.ConvertTo(haudposition.SollMenge.AktEinheit);
					haudposition.Ausschuss   =  letzteposition.Ausschuss;
					haudposition.Ausschuss.ConvertTo(haudposition.SollMenge.AktEinheit);
					haudposition.Nacharbeit  =  letzteposition.Nacharbeit;
					haudposition.Nacharbeit.ConvertTo(haudposition.SollMenge.AktEinheit);

					haudposition.KorrigiereIstUndMehrMenge();

					// Save is nur beim Spaltenabgleich drin wohl falsch!
					haudposition.SetModified();
				}
				else
				{
					// dlg abgebrochen
					User.Current.Datenbankverbindung.Rollback();
					return false;
			}
			#endregion
			
			#region Produktart aufs Lager buchen ohne Seriennummmern oder Chargennr
				// aber erst nach dem ist soll abgleich, dann ist die ist menge + mehr aktuell
				// auch nur die einlagern, die noch nicht einlagert worden sind
				// geändert von IstMenge+Mehr-Nutz auf IstMenge+Mehr (Problem beim zweiten Abschliessen sonst)
				WertEinheit dasSoll = haudposition.IstMenge + haudposition.Mehrarbeit - haudposition.Eingelagert;	

				// zusätzlich die Sicherheitsfrage aus der letzten Version zum Abschluss wieder einbauen
				// diese wird auch angezeigt falls der soll-ist-Abgleich nicht gewählt wurde
				if (beendenDialog.Einlagern && dasSoll.Wert> 0 )
				{
					try
				{
						// seriennummern und chargen einlagern
						if (auftrag.Technologie.BasisArtikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf ||
						    auftrag.Technologie.BasisArtikel.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf ||
						    auftrag.Technologie.BasisArtikel.ZeichnungsNrVerw == ZeichnungsNrVerw.LagerPlusVerkauf)
						{
							// For serial, batch or drawing number handling the dialog is repeated
							// while stock is still missing and the user says Yes; it stops once
							// the remainder is zero or less.
							do
							{
								using (EinlagerungsDialog ed = new EinlagerungsDialog(auftrag))
								{
									ed.ShowDialog();
									// geändert 10.6.09
									dasSoll = haudposition.IstMenge + haudposition.Mehrarbeit - haudposition.Eingelagert;
								}
								if (dasSoll.Wert <= 0)
								{
									break;
								}

							} while (MessageBox.Show(Sprachtools.Translate("Es wurde noch nicht die gesamte Produktionsmenge eingelagert.\r\nSoll der Einlagerungsdialog erneut geöffnet werden?"),
								Sprachtools.Translate("{0} fertigstellen", new Object[] { auftrag.VolleNummer }),
								MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
						}
						else
						{
							// The actual and extra-work quantities are copied again before
							// booking, because the last position's values are the basis for
							// storing.
							haudposition.IstMenge = letzteposition.IstMenge;    		// 	IstMenge zurückholen
							haudposition.IstMenge.ConvertTo(haudposition.SollMenge.AktEinheit);
							haudposition.Mehrarbeit = letzteposition.Mehrarbeit;    	//  Mehrarbeit zurückholen
							haudposition.Mehrarbeit.ConvertTo(haudposition.SollMenge.AktEinheit);
							haudposition.Einlagern(dasSoll);
						}
				}
					catch
					{
						throw;
					}
					haudposition.SetModified();
				}
			#endregion 

#region Bildung von Summenpositionen
				//Summenbildung ist ab 1.1.05 bereits bei Disposition (FertigungsauftragPosition.CreateArtikelPos)
				// und nach Stücklistenänderung (FAPosPropsDialog) erfolgt. 
				// Beim Abschließen wäre es dann vielleicht nützlich noch mit dem Auftrag.UntergeordneteStückliste etc.
				// die Summenpositionen also direkte Unterpositionen der Arbeitsgänge zu bilden.
#endregion

			   // vor dem ASMelden noch schnell den Zeitstempel fürs erledigt setzen
                auftrag.FertiggestelltAm = new FenvitoDate(User.Current.Datenbankverbindung.GetDateTime());
				// Hinweisfenster zum abschließen
                string hinweis = "{0} wird abgeschlossen...";
                string[] hinweisArgs =
                    new String[1];
                hinweisArgs[0] = auftrag.VolleNummer;

                // The progress dialog is closed right after the status change and again in
                // finally, so an exception does not leave it open.
                ProgressDialogAsync.StartProgressbar((Form)null, Sprachtools.Translate(hinweis, hinweisArgs));
				FAStatiChanger.Eingesteuert2Abgeschlossen(auftrag);
                ProgressDialogAsync.DisposeProgressbar();

				// Fertigungsauftrag und Positionen archivieren
				if (beendenDialog.Archivieren)
				{
					Archivieren(auftrag);
				}
                //Abbehandeln der Änderungen in der DB
                auftrag.SetModified();
                auftrag.Save();

                // transaktion schließen
                User.Current.Datenbankverbindung.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Any failure rolls back the whole completion, including reconciliation, storing
                // and the status change, and returns false.
                User.Current.Datenbankverbindung.Rollback();
                FenvitoEvents.Notification(e);
                return false;
            }
            finally
            {
                ProgressDialogAsync.DisposeProgressbar();
                auftrag.LeaveEditmode();
            }

		}

		/// <summary>
		/// Zeitübersichtbericht anzeigen
		/// </summary>
		/// <param name="auftrag"></param>
		public static void Zeitübersicht(Fertigungsauftrag auftrag)
		{
			if(auftrag == null)
				throw new ArgumentNullException("auftrag");

			// Only simulated orders have times for the overview; all others get a notice.
			if( !auftrag.Simuliert )
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Der Auftrag wurde nicht terminiert oder den Arbeitsgängen wurden keine Zeiten zugeordnet."));
				return;
			}

			ZeitübersichtDialog dlg = new ZeitübersichtDialog(auftrag);
			dlg.ShowDialog(FenvitoBaseForm.MainWindow);
		}
		#region NeuErstellen
        /// <summary>
		/// NeuErstellen
		/// </summary>
		public static void NeuErstellen(Fertigungsauftrag auftrag)
		{
		}

		#endregion

		#region Archivieren
		/// <summary>
		/// Archivieren
		/// </summary>
		public static void Archivieren(Fertigungsauftrag auftrag)
		{
			if (auftrag == null)
				throw new ArgumentNullException("auftrag");
			// Only completed orders are archived; others get a notice and nothing changes.
			if (auftrag.Status != FertigungsauftragStatus.Abgeschlossen)
			{
				MessageBox.Show(
					Sprachtools.Translate("Nur abgeschlossene Aufträge können archiviert werden."),
					Sprachtools.Translate("Hinweis"),
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			auftrag.Archivieren();
		}
		#endregion

	} // class FertigungsauftragAktionen

	#endregion //Prozeduren

}
