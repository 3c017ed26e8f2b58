/*
 * Books shop-floor feedback for a production-order position: reported quantities, scrap, extra
 * work, rework and times. It also takes material from stock for the fed-back quantity and can
 * close an operation by matching actual to target. MengenMelden and BDEIstSollAbgleich split the
 * figures, write history entries through HistoryeintragAnlegen, and route time through the private
 * ZeitErfassen overload. Material withdrawal goes through EntnahmeMengeBerechnen, which builds
 * withdrawal assignments on a Materialentnahmeschein, either directly or through a modal dialog.
 * The dialog's result is kept in the shared field dlgResult, which Fertigstellen checks
 * afterwards.
 */
using System;
using System.Collections;
using System.Windows.Forms;


using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

using Fenvito.Globalization;

using ArtikelModul;


using LagerModul;

using Benutzerverwaltung;




using PPS.Ressourcen;
using PPS.Planung.Technologien;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Ressourcen.Pool;
using PPS.Fertigungsaufträge.Fremdleistung;
using PPS.Fertigungsaufträge.Enum;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Positionsklasse für den Fertigungsauftrag - lädt/speichert anhand der ID die Positionen
	/// </summary>
	public partial class FertigungsauftragPosition : ILockableDatensatz, IFertigungsauftragPosition, IFertigungsauftragPositionLight
	{
		/// <summary>
		/// Führt eine automatische materialentnahme anhand des angegebenen Terminals ab
		/// </summary>
		private void AutoAuslagernBeiBDETerminal(WertEinheit mengeBDE)
		{
			// When the setup switch for automatic withdrawal is off, the method returns before any
			// transaction is opened.
			if (!PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE)
			{
				return;
			}
			Materialentnahmeschein mes = null;
			bool eventsGecached = false;
			try
			{
                // The transaction covers creating the slip, every withdrawal line and the final
                // save, so any failure below rolls all of them back together.
                Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				// Fertigungsauftragsposition muß auf Arbeitsgang stehen
				if (Typ != PositionsTyp.Arbeitsgang)
				{
					// This is thrown inside the try, so it is rolled back and rewrapped with the
					// generic withdrawal-error prefix like any other failure.
					throw new ApplicationException(Sprachtools.Translate("Die Fertigungsauftragposition muss für eine automatische Materialentnahme vom Typ 'Arbeitsgang' sein!"));
				}
				// falls Materialentnahmeschein schon da - ihn holen, ansonsten neu initialisieren
				mes = this.FEAuftrag.MaterialEntnahmeSchein;
				// An existing slip of the order is reused; a new one is saved at once, inside the
				// transaction, before any line is attached to it.
				if (mes == null)
				{
					mes = new Materialentnahmeschein();
					mes.Fertigungsauftrag = this.FEAuftrag;
					mes.Save();
				}
				// Notifications are collected until EndCacheEvents; the flag tells the catch block
				// whether the cache still has to be closed.
				FenvitoTerminalEvents.BeginCacheEvents();
				eventsGecached = true;
				FenvitoTerminalEvents.Notification("Es wird versucht folgende Materialien bzw. Baugruppen automatisch aus dem Lager zu entnehmen: ");
				FenvitoTerminalEvents.Notification("");
				this.DispositionSicherstellen();
				// Entnahmevorschläge lt. Materialzuordnungen abholen
				EntnahmevorschlagCollection evCol = EntnahmevorschlagCollection.Load(TechPosition);
				string notifyMsg = null;
				bool hasMsg = false;
				// falls nicht genau ein Entnahmevorschlag vorhanden - passende Entnahmevorschläge ermitteln
				if (evCol != null && evCol.Count != 1)
				{
					evCol = this.GetRightEntnahmevorschlagCollection(evCol);
				}
				if (evCol != null)
				foreach (Entnahmevorschlag evorschlag in evCol)
				{
					// terminal is true, so any assignment built is added to Nummern and to the
					// slip; null means nothing is left to take for this proposal.
					MatZuordnungBase nextMatBgPos = this.EntnahmeMengeBerechnen(evorschlag, ref mes, mengeBDE, false, null, 0, 0, null, true, null, null);
					if (nextMatBgPos != null)
					{
						// Each message line holds the quantity, formatted with the number of
						// decimals set in the setup, then the number and the name, separated by
						// tabs.
						notifyMsg = evorschlag.ZuEntnehmendeMenge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
							+ "\t" + nextMatBgPos.Nummer + " \t" + nextMatBgPos.Bezeichnung;
						hasMsg = true;
						FenvitoTerminalEvents.Notification(notifyMsg, true);
					}
				}
				FenvitoTerminalEvents.EndCacheEvents(null, hasMsg);
				eventsGecached = false;
				// The collected lines are booked only after the loop, once all proposals have been
				// processed.
				mes.Entnahme(true);
				mes.SetModified();
				mes.Save();
                Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
			}
			catch(Exception ex)
			{
                Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				// The collection is ended unshown: its withdrawals were rolled back.
				if (eventsGecached)
					FenvitoTerminalEvents.EndCacheEvents(null, false);
				// Only the message of the cause is carried into the new exception.
				throw new Exception(Sprachtools.Translate("Fehler bei der automatischen Materialauslagerung: {0}", ex.Message));
			}
			finally
			{
				if (mes != null)
				{
					// Edit mode on the slip is left on both success and failure; mes is still null
					// if the failure came before the slip was fetched.
					mes.LeaveEditmode();
				}
			}
		}

		/// <summary>
		/// Works out how much of one proposal's material is still due and sets it on the proposal.
		/// It then builds the matching withdrawal assignment and returns the material position. It
		/// returns null only when the computed quantity makes nothing to book.
		/// </summary>
		private MatZuordnungBase EntnahmeMengeBerechnen(Entnahmevorschlag ev,
			ref Materialentnahmeschein mes, WertEinheit mengeBDE,
			bool rückgabeMöglich, WertEinheit vorgeschriebeneEntnahmeMenge,
			int gesamtindex, int matindex, MatZuordnungBase matBgPos,
			bool terminal, EntnahmeEinlagerungZuo eezuo, System.Collections.ArrayList Zuos)
		{
			// Bei Materialien nachsehen, welche Menge bereits entnommen wurde lt. Auftrag - dann anbuchen
			if (matBgPos == null)
			{
				// When no position is given, it is taken from the proposal for this position's
				// technology line.
				matBgPos = ev.GetMatBgPos(this.TechPosition);
			}
			// Quantity already taken for this order and material; it is subtracted below, so
			// repeated calls only take the difference.
			WertEinheit eEntnehmen = EntnahmeEinlagerungZuo.GetEntnommeneMenge(FEAuftrag, matBgPos);
			if (vorgeschriebeneEntnahmeMenge == null)
			{
				// Scrap, extra work and the new feedback are added only when their unit category
				// matches IstMenge; values in other categories are left out of the total.
				WertEinheit istmenge = IstMenge;
				if (Ausschuss != null && Ausschuss.AktEinheit.Kategorie == istmenge.AktEinheit.Kategorie)
				{
					istmenge += Ausschuss;
				}
				if (Mehrarbeit != null && Mehrarbeit.AktEinheit.Kategorie == istmenge.AktEinheit.Kategorie)
				{
					istmenge += Mehrarbeit;
				}
				if (mengeBDE != null && mengeBDE.AktEinheit.Kategorie == istmenge.AktEinheit.Kategorie)
				{
					istmenge += mengeBDE;
				}
				// Rounding to 8 decimals keeps summation residue from producing a tiny nonzero
				// quantity.
				istmenge.Wert = Math.Round(istmenge.Wert, 8);

				// Multiplikator ermitteln, ab wievielen durchgeführten Teilen gerechnet wird
				// Für die Mengenberechnung ist Die AG-Zahl pro Durchführung zu ermitteln
				decimal bearbeitungsmenge;
                // When all operations are fixed, there is no variable share to scale, so the
                // factor is 1.
                if (MengeAGSoll == TechPosition.MengeFix)
                {
                    bearbeitungsmenge = 1;
                }
                else if (matBgPos.MaterialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufDurchführungen)
				{
					// Example: MengeAGSoll 10, MengeFix 2, SollMenge 100, istmenge 45 gives ag =
					// 45 × 8 / 100 = 3.6, which is rounded up to 4. The factor is then (4 + 2) /
					// 10 = 0.6. A zero SollMenge counts as one operation.
					decimal ag = SollMenge.Wert == 0 ? 1 : WertEinheit.Dividieren(istmenge * (MengeAGSoll - TechPosition.MengeFix), SollMenge, false, false);
					bearbeitungsmenge = (decimal.Ceiling(ag) + TechPosition.MengeFix) / MengeAGSoll;
				}
                else
                {
                    // Example: MengeAGSoll 10, MengeFix 2, MengeVar 4, Bearbeitungsmenge 5 gives a
                    // divisor of (8 / 4) × 5 = 10. With istmenge 45 the factor is 4.5. MengeVar
                    // below 1 is treated as 1.
                    bearbeitungsmenge = WertEinheit.Dividieren(istmenge, ((MengeAGSoll - TechPosition.MengeFix) / Math.Max(1, TechPosition.MengeVar) * TechPosition.Arbeitsgang.Bearbeitungsmenge), false, false);
                }

				// ggf. notwendigen Umrechnungsfaktor für Artikel mit Varianten (Maße etc.) bestimmen
				WertEinheit faktorWE = null;
				// A conversion factor is used only for a MaterialPosition whose variant ID is
				// above 1 and has a PPS unit (ID not -1).
				if (matBgPos.VariantenID > 1)
				{
					if (matBgPos is MaterialPosition)
					{
						int artikelcoleinheit = KalkulationMatrix.GetPPSEinheitID(matBgPos.VariantenID);
						if (artikelcoleinheit != -1)
						{
							faktorWE = new WertEinheit(((MaterialPosition)matBgPos).MaterialFaktor, Einheiten.GetEinheitByID(artikelcoleinheit));
						}
					}
				}
				// The base is the order's target quantity for output-related material, and the
				// target operation count otherwise.
				WertEinheit rohMenge = KalkulationMatrix.BerechneMaterialMenge((matBgPos.MaterialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße ? SollMenge.Wert : MengeAGSoll), matBgPos.GetMengeVar(), matBgPos.MengeFix, faktorWE);

				WertEinheit materialMenge;
				if (matBgPos.MaterialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufDurchführungen)
				{
					// The fixed share is taken once and only the rest scales. Example: rohMenge
					// 26, MengeFix 2, factor 0.6 gives 0.6 × 24 + 2 = 16.4.
					materialMenge = bearbeitungsmenge * (rohMenge - matBgPos.MengeFix) + matBgPos.MengeFix;
				}
				else
				{
					materialMenge = bearbeitungsmenge * (rohMenge - matBgPos.MengeFix) + matBgPos.MengeFix;
				}
				// falls Ist-Menge 0 => auch das Material hat die Menge 0
				if (istmenge.Wert == 0)
				{
					materialMenge.Wert = (decimal)0;
				}
				WertEinheit gesamtMenge = materialMenge;
				WertEinheit toDoMenge = gesamtMenge;
				if (eEntnehmen != null)
				{
					toDoMenge -= eEntnehmen;
				}
				if (toDoMenge.Wert <= 0 && !rückgabeMöglich || toDoMenge.Wert == 0)
				{
					return null;
				}
				ev.ZuEntnehmendeMenge = toDoMenge;
			}
			else
			{
				// A prescribed quantity skips the calculation and the check against what was
				// already taken.
				ev.ZuEntnehmendeMenge = vorgeschriebeneEntnahmeMenge;
			}
			// Materialposition ermitteln
			FertigungsauftragPosition mp = Fertigungsauftrag.FindMatBgFapByMatPos(matBgPos, UnterPositionen);
			EntnahmeEinlagerungZuo ez = null;
			
			// Articles without number management in stock get an assignment straight from the
			// proposal's storage location. The others need the dialog to choose the entries.
			if (!Artikel.Load(matBgPos.VariantenID).NummernverwaltungInLager)
			{
				ez = new EntnahmeEinlagerungZuo(mp, FEAuftrag.ID, LagerModul.LagerManager.GetLagerPlatz(Benutzerverwaltung.User.Current, ev.LagerPlatzID).ID, ev.ZuEntnehmendeMenge);
				ez.Materialschein = mes;
				ez.Bezeichnung = mp.Bezeichnung;
				ez.Positionsnummer = mp.PositionsNummer;
				ez.Auftragsposition = mp;
				ez.EntnahmeVorschlagID = ev.ID;
				ez.IstEntnahme = true;
			}
			else
			{
				// The dialog opens with the window state of the previous dialog, kept in MEDisMaxi
				// and MEDisexpand.
				using (MaterialEntnahmeDialog med = new MaterialEntnahmeDialog(FEAuftrag, mp, matBgPos, null, true, gesamtindex, matindex, eezuo, Zuos, MEDisMaxi, MEDisexpand))
				{
					// dlgResult is a field that Fertigstellen reads later to stop on Abort. A
					// result not listed here leaves ez null and dlgResult unchanged.
					switch (med.ShowDialog())
					{
						case DialogResult.OK:
							ez = med.EntnahmeZuordnung;
							dlgResult = DialogResult.OK;
							break;
						case DialogResult.Abort:
							ez = null;
							dlgResult = DialogResult.Abort;
							break;
						case DialogResult.Ignore:
							ez = med.EntnahmeZuordnung;
							dlgResult = DialogResult.Ignore;
							break;
						case DialogResult.Retry:
							ez = med.EntnahmeZuordnung;
							dlgResult = DialogResult.Retry;
							break;
						case DialogResult.Cancel:
							ez = med.EntnahmeZuordnung;
							dlgResult = DialogResult.Cancel;
							break;
					}
					MEDisexpand = med.MSShow;
					MEDisMaxi = med.Maximized;
				}
			}

			// Only terminal calls attach the assignment to the position and the slip. Otherwise
			// the assignment, even when null, is left in currentZuo for the caller.
			if (ez != null && terminal != false)
			{
				this.Nummern.Add(ez); 
				mes.Positionen.Add(ez);
			}
			else
			{
				currentZuo = ez;
			}
			// Returned even when the dialog gave no assignment.
			return matBgPos;
		}
		#region Methoden

		#region Mengenrückmeldung / Zeiterfassung

		/// <summary>
		/// Splits one feedback into good quantity, extra quantity, scrap and rework, and checks
		/// that the new totals stay non-negative. It writes one history entry per kind and
		/// withdraws material for the total. Only then does it raise the stored totals. A call with
		/// all four values zero changes nothing.
		/// </summary>
		public void MengenMelden(WertEinheit zurückgemeldet, WertEinheit ausschuss, WertEinheit mehrmenge, WertEinheit nacharbeit, Arbeitskraft arbeitskraft, Maschine maschine, bool terminal)
		{
			if (zurückgemeldet.Wert == 0 && ausschuss.Wert == 0 && mehrmenge.Wert == 0 && nacharbeit.Wert == 0)
			{
				return;
			}
            WertEinheit ist, korr, korrteil, ressall;
			// Die zurückgemeldete Menge ist brutto (inkl. Ausschuß), die Nacharbeit ist separat zu buchen
			WertEinheit brutto = zurückgemeldet - ausschuss;
			// zurückgemeldet includes scrap, so brutto is the good share of this feedback.
			WertEinheit mehr = mehrmenge;
			ist = nacharbeit + Nacharbeit;
			if (ist.Wert < 0)
			{
				// Eine summierte Nacharbeit kann nicht negativ sein
                throw new ArgumentException(Sprachtools.Translate("Summierte Nacharbeit kann nicht negativ sein!", ist.ToString()));
			}
			ist = ausschuss + Ausschuss;
			if (ist.Wert < 0)
			{
                throw new ArgumentException(Sprachtools.Translate("Summierter Ausschuss kann nicht negativ sein!", ist.ToString()));
			}
			// Each check adds the new value to the stored total and throws before anything is
			// booked.
			ist = brutto + mehr + IstMenge + Mehrarbeit;
			if (ist.Wert < 0)
			{
				// Eine summierte bruttomenge kann nicht negativ sein
                throw new ArgumentException(Sprachtools.Translate("Summierte zurückgemeldete Menge kann nicht negativ sein!", ist.ToString()));
			}
			// Above target goes to extra quantity. Example: Soll 100, Ist 90, good 15 gives an
			// excess of 5, so brutto becomes 10 and mehr becomes 5.
			ist = brutto + IstMenge - SollMenge;
			if (ist.Wert > 0)
			{
				// Überschuss über die Soll-Menge als Mehrmenge buchen
				brutto -= ist;
				mehr += ist;
			}
			// Below target is topped up from extra quantity, at most by what is there. Example:
			// Soll 100, Ist 80, brutto 10, mehr 5 gives a shortfall of 10, so brutto becomes 15
			// and mehr becomes 0.
			ist = brutto + IstMenge - SollMenge;
			if (ist.Wert < 0)
			{
				// Fehlmenge zur Soll-Menge aus der Mehrmenge auffüllen
				if (mehr.Wert > 0)
				{
					korr = new WertEinheit(0 - ist.Wert, ist.AktEinheit);
					if (korr > mehr)
					{
						korr = mehr;
					}
					brutto += korr;
					mehr -= korr;
				}
			}
			// A negative good quantity, which is a correction, is offset against earlier extra
			// work, at most by that amount, and the offset is taken from mehr.
			if (Mehrarbeit.Wert > 0 && brutto.Wert < 0)
			{
				// negative Gutmenge aus der bisherigen Mehrarbeit ausgleichen
				korrteil = new WertEinheit(0 - brutto.Wert, brutto.AktEinheit);
				if (korrteil > Mehrarbeit)
				{
					korrteil = Mehrarbeit;
				}
				brutto += korrteil;
                mehr -= korrteil;
			}

			ressall = brutto + ausschuss;

			// Gutmenge zurückmelden
			GutmengenWrapper gw = new GutmengenWrapper(SollMenge, IstMenge + Mehrarbeit);
			// Each history entry gets the running total after its own step, built from IstMenge
			// plus the parts booked before it.
			if (ressall.Wert != 0)
			{
				gw.Gutmenge += zurückgemeldet;
				// BDE-Positionsrückmeldung anlegen
				HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Zurückgemeldet, ressall, SollMenge, gw.Istmenge, 1, true);
			}
			// Gutmengen-Mehrzurückmeldung
			if (mehr.Wert != 0)
			{
				gw.Gutmenge += mehr;
				HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Mehrarbeit, mehr, SollMenge, IstMenge + ressall + mehr, 1, true);
			}
			// Ausschußrückmeldung
			if (ausschuss.Wert != 0)
			{
				gw.Gutmenge += ausschuss;
				HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Ausschuss, ausschuss, SollMenge, IstMenge + ressall + mehr - ausschuss, 1, true);
			}
			// Nacharbeitsrückmeldung
			if (nacharbeit.Wert != 0)
			{
				HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Nacharbeit, nacharbeit, SollMenge, IstMenge + ressall + mehr - ausschuss, 1, true);
			}
			// Materialmengen über Artikelliste abbuchen
			// Mehrmengen auch dazu rechnen
			ist = brutto + ausschuss + mehr;
			// The stored totals are raised only after this call, so the quantity passed here is
			// not yet in IstMenge, Mehrarbeit or Ausschuss.
			if (ist.Wert != 0)
			{
				// Article data caching is switched on for the withdrawal and restored to its
				// earlier value even when the withdrawal throws.
				bool cached = ArtikelModul.Artikel.CacheDataFromDB;
				try
				{
					ArtikelModul.Artikel.CacheDataFromDB = true;
					this.AutoAuslagernBeiBDE(ist, false, true, 0, null);
				}
				finally
				{
					ArtikelModul.Artikel.CacheDataFromDB = cached;
				}
			}
            // For external work on an order not yet closed, the whole feedback including scrap is
            // booked as Mehrarbeit, and IstMenge is left unchanged.
            if (Fremdleistung != null && FEAuftrag.Status != FertigungsauftragStatus.Abgeschlossen)
			{
				// im Fall der Fremdleistung die gesamte Menge inkl. Ausschuss als Mehrarbeit buchen
                Mehrarbeit += brutto + mehr + ausschuss;
			}
            else
            {
                Mehrarbeit += mehr;
                IstMenge += brutto;
            }
            Ausschuss += ausschuss;
			Nacharbeit += nacharbeit;

			// falls Fertigungsauftragsposition die letzte Position des Auftrags ist - die Auftragsmenge danach inkrementieren
			if (ID == FEAuftrag.LetztePosition.ID)
			{
				// Only feedback on the order's last position passes quantities on to the main
				// position.
				this.HauptposMengenSetzen();
			}
		}

		/// <summary>
		/// BDE entry by one resource, with a pool size of 1.
		/// </summary>
		public void ZeitErfassen(WertEinheit dauer, Arbeitskraft arbeitskraft, Maschine maschine, bool rüst)
		{
			ZeitErfassen(dauer, arbeitskraft, maschine, rüst, 1, true);
		}

		/// <summary>
		/// Adds the duration to one actual-time field and writes one history entry. Setup time with
		/// only a machine is added to IstZeitMaschine but is still logged as setup time against the
		/// setup target and actual.
		/// </summary>
		private void ZeitErfassen(WertEinheit dauer, Arbeitskraft arbeitskraft, Maschine maschine, bool rüst, int poolGröße, bool bdeEingabe)
		{
			// Ist-Zeiten abwickeln
			if (rüst && arbeitskraft != null)
			{
				this.RüstzeitIst += dauer;
			}
			else if (arbeitskraft != null)
			{
				this.IstZeit += dauer;
			}
			else if (maschine != null)
			{
				this.IstZeitMaschine += dauer;
			}
			// Einzelwerthistory
			if (rüst)
			{
				HistoryeintragAnlegen(arbeitskraft, maschine, rüst ? ArbeitsgangStatus.Rüstzeit : ArbeitsgangStatus.Zeiterfassung, dauer, RüstzeitSoll, RüstzeitIst, poolGröße, bdeEingabe);
			}
			else if (arbeitskraft != null)
			{
				HistoryeintragAnlegen(arbeitskraft, maschine, rüst ? ArbeitsgangStatus.Rüstzeit : ArbeitsgangStatus.Zeiterfassung, dauer, SollZeit, IstZeit, poolGröße, bdeEingabe);
			}
			else if (maschine != null)
			{
				HistoryeintragAnlegen(arbeitskraft, maschine, rüst ? ArbeitsgangStatus.Rüstzeit : ArbeitsgangStatus.Zeiterfassung, dauer, SollZeitMaschine, IstZeitMaschine, poolGröße, bdeEingabe);
			}
			else
			{
                // With neither a worker nor a machine, no field is changed and empty target and
                // actual values are logged.
                WertEinheit null2 = new WertEinheit();
				HistoryeintragAnlegen(arbeitskraft, maschine, rüst ? ArbeitsgangStatus.Rüstzeit : ArbeitsgangStatus.Zeiterfassung, dauer, null2, null2, poolGröße, bdeEingabe);
			}
		}
		#endregion

		private void BDELöschen()
		{
			// Clears the in-memory history and deletes this position's stored feedback rows and
			// status rows.
			history.Clear();
			Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM fertigungsauftragspositionsrueckmeldung WHERE PositionID = " + ID);
			Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM arbeitsgangstatus WHERE PositionID = " + ID);
		}

        /// <summary>
        /// Übernimmt die Soll-Menge in die Ist-Menge für die Endgruppierung i.V.m. Arbeitsgang (für nicht bearbeitete Artikel)
        /// </summary>
		public void BDEIstSollAbgleich(bool überschreiben)
		{
			// Uses the position's own target quantity.
			BDEIstSollAbgleich(überschreiben, SollMenge);
		}

        /// <summary>
        /// Übernimmt die Soll-Menge in die Ist-Menge für die Endgruppierung i.V.m. Arbeitsgang (für nicht bearbeitete Artikel)
        /// </summary>
		public void BDEIstSollAbgleich(bool überschreiben, WertEinheit sollMenge)
		{
			// falls noch Zeiten noch laufen => Stoppen
			LEFmaschZeiterfassung.Beenden(ID);
			// Running machine times are stopped even when the method then returns because the
			// target is missing or zero.
			if (sollMenge == null || sollMenge.Wert == 0)
			{
				return;
			}
			decimal faktor = 1;
            WertEinheit restMenge;
			if (!überschreiben && sollMenge.Wert != 0)
			{
				// Position hat schon was gemeldet - auf anteilige Menge buchen
				WertEinheit ist = IstMengeKorrigiert.GetConverted(sollMenge.AktEinheit);
				// Example: target 100, corrected actual 40 gives a factor of 0.6 and a rest of 60.
				// An actual of 120 gives -0.2, and the method returns without booking.
				faktor = 1 - (ist.Wert / sollMenge.Wert);
				if (faktor < 0)
				{
					return;
				}
				restMenge = sollMenge - ist;

			}
			else
			{
				// BDE-Meldungen löschen - und Soll-Abgleich mit Rückmeldung machen
				this.BDELöschen();
				// Overwriting discards all feedback and resets times, scrap and extra work. This
				// happens before the type check, so it also applies to positions that are not
				// operations.
				restMenge = sollMenge;
				this.RüstzeitIst.Wert = 0;
				this.IstZeit.Wert = 0;
				this.IstZeitMaschine.Wert = 0;
				this.Ausschuss.Wert = 0;
				this.Mehrarbeit.Wert = 0;
			}
			if (this.Typ != PositionsTyp.Arbeitsgang)
			{
				return;
			}
			Arbeitsgang ag = new Arbeitsgang(komponentenID);
			// falls keine Eigenleistung vorhanden => Abbruch
			if (!ag.CanEigen)
			{
				return;
			}
			// falls Eigenleistung
			this.HistoryeintragAnlegen(null, null, ArbeitsgangStatus.Zurückgemeldet, restMenge, sollMenge, sollMenge, 1, false);
			// Target times are booked per resource of the in-house work. Per-unit times are
			// multiplied by MengeAGSoll, setup time TA is not, and both are scaled by the factor.
			// Resource types not listed are skipped.
			foreach (EigenleistungRessourcen er in ag.Eigenleistung.Ressourcen)
			{
				if (er.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft)
				{
					Arbeitskraft ak = new Arbeitskraft(er.Ressource.ID);
					if (er.Bearbeiter)
					{
						// Example: TSLohn 3, MengeAGSoll 10, factor 0.6 gives 18 for the worker.
						this.ZeitErfassen(this.NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TSLohn) * this.MengeAGSoll * faktor, ak, null, false, 1, false);
					}
					if (er.Einrichter)
					{
						this.ZeitErfassen(this.NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TA) * faktor, ak, null, true, 1, false);
					}
				}
				else if (er.Ressource.StrukturTyp == StrukturTyp.LohnPool)
				{
					Lohnpool lp = new Lohnpool(er.Ressource.ID);
					ArrayList mitgliederLp = lp.MemberList;
					if (mitgliederLp.Count != 0)
					{
						foreach (Arbeitskraft ak in mitgliederLp)
						{
							if (er.Bearbeiter)
							{
								// Pool time is split evenly. A pool of 3 with the same values
								// gives 6 for each member, and the pool size goes into the
								// history. Empty pools book nothing.
								ZeitErfassen(this.NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TSLohn) * this.MengeAGSoll * faktor / mitgliederLp.Count, ak, null, false, mitgliederLp.Count, false);
							}
							if (er.Einrichter)
							{
								ZeitErfassen(this.NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TA) * faktor / mitgliederLp.Count, ak, null, true, mitgliederLp.Count, false);
							}
						}
					}
				}
				else if (er.Ressource.StrukturTyp == StrukturTyp.ArbeitskraftGruppe)
				{
					ArbeitskraftGruppe akg = new ArbeitskraftGruppe(er.Ressource.ID);
					ArrayList mitgliederAKG = akg.ArbeitskraftListe;
					if (mitgliederAKG.Count != 0)
					{
						decimal faktorAKGP;
						faktorAKGP = 1;
						// Groups split by the share 1/count, which gives the same result as
						// dividing by the count.
						faktorAKGP = 1 / (decimal)mitgliederAKG.Count;
						foreach (Arbeitskraft ak in mitgliederAKG)
						{
							if (er.Bearbeiter)
							{
								ZeitErfassen(this.NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TSLohn) * this.MengeAGSoll * faktorAKGP * faktor, ak, null, false, mitgliederAKG.Count, false);
							}
							if (er.Einrichter)
							{
								ZeitErfassen(this.NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TA) * faktorAKGP * faktor, ak, null, true, mitgliederAKG.Count, false);
							}
						}
					}
				}
				else if (er.Ressource.StrukturTyp == StrukturTyp.Maschine)
				{
					Maschine m = new Maschine(er.Ressource.ID);
					if (er.Bearbeiter)
					{
						// Machines take their own per-unit time TSMasch.
						ZeitErfassen(this.NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TSMasch) * this.MengeAGSoll * faktor, null, m, false, 1, false);
					}
					if (er.Einrichter)
					{
						ZeitErfassen(this.NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TA) * faktor, null, m, true, 1, false);
					}
				}
				else if (er.Ressource.StrukturTyp == StrukturTyp.MaschinenPool)
				{
					Maschinenpool mp = new Maschinenpool(er.Ressource.ID);
					ArrayList mitgliederMP = mp.MemberList;
					if (mitgliederMP.Count != 0)
					{
						foreach (Maschine m in mitgliederMP)
						{
							if (er.Bearbeiter)
							{
								ZeitErfassen(this.NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TSMasch) * this.MengeAGSoll * faktor / mitgliederMP.Count, null, m, false, mitgliederMP.Count, false);
							}
							if (er.Einrichter)
							{
								ZeitErfassen(this.NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TA) * faktor / mitgliederMP.Count, null, m, true, mitgliederMP.Count, false);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Null("leere") - Zeiten berücksichtigen
		/// </summary>
        private WertEinheit NullsafeWerteinheitZeit(WertEinheit we)
		{
			// Null times become a new WertEinheit, so the products in BDEIstSollAbgleich always
			// have an operand.
			if (we != null)
			{
				return we;
			}
            return new WertEinheit(Einheiten.GetEinheitByID(12));
		}

        /// <summary>
        /// Abschlussmethode für den ArbeitsgangPos (vorher mit der BDE manipuliert)
        /// </summary>
        /// <param name="überschreiben"></param>
		public void Fertigstellen(bool überschreiben)
		{
			// Running time recordings are ended and edit mode is entered first; the finally block
			// always leaves edit mode.
			try
			{
				BDE.Zeiterfassung.ZeiterfassungenBeenden(this);
				this.QueryEditmode();
				// Soll-Ist-Abgleich machen
				if (this.MengeFF.Wert == 0)
				{
					// Matching and withdrawal share one transaction. The withdrawal covers what is
					// still missing to the target.
					try
					{
						Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
						this.BDEIstSollAbgleich(überschreiben);
						// auf dieser Ebene dann  zu buchende Materialien entnehmen
						AutoAuslagernBeiBDE(this.SollMenge - IstMenge, true, true, 0, null);
                        Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
					}
					catch
					{
                        Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
						// On any failure both steps are rolled back, and the user decides whether
						// to close without withdrawal; No ends the method.
						if (MessageBox.Show(Sprachtools.Translate("Soll der Arbeitsgang \"{0}\" ohne Materialentnahme abgeschlossen werden?", bezeichnung), Sprachtools.Translate("Materialbestand zu niedrig"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
						{
							return;
						}
					}
				}
				else if(MessageBox.Show(Sprachtools.Translate("Soll die Fremdleistung \"" + this.bezeichnung + "\" wirklich ohne eine erfolgte Bestellung bzw. Wareneingang abgeschlossen werden?\r\n"
					+ "Danach ist die Zuweisung eines Fremdleisteranbieters nicht mehr möglich!"), Sprachtools.Translate("Fremdleistung abschließen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				// Abort comes from the withdrawal dialog through dlgResult.
				if (dlgResult == DialogResult.Abort)
				{
					return;
				}
				// Ist-Menge von der Soll-Menge übernehmen (wenn überschreiben kein Ausschuß machen)
				this.IstMenge = this.SollMenge;
				if (überschreiben)
				{
					this.Ausschuss.Wert = 0;
				}
				this.Status = (int)ArbeitsgangStatus.Fertiggestellt;
				this.SetModified();
				// Mengen speichern
				this.SaveMengen();
			}
			catch (ApplicationException ex)
			{
				// Only ApplicationException is shown as a notification; other exceptions leave the
				// method.
				FenvitoEvents.Notification(ex);
			}
			finally
			{
				this.LeaveEditmode();
			}
		}
		/// <summary>
		/// Sets a storage location only when an article exists and none is set yet. The article's
		/// default location comes first, then the standard location from the stock setup.
		/// </summary>
		public void DefaultLagerbereichÜbernehmen()
		{
			// falls Lagerplatz noch nicht gesetzt - Default-Lager des Artikels oder Standardlager übernehmen
			if (this.WaWiArtikel != null)
			{
				if (this.lagerPlatz == null)
				{
					if (this.WaWiArtikel.DefaultLager != null)
					{
						this.lagerPlatz = this.WaWiArtikel.DefaultLager;
					}
					else
					{
						// Standardlager aus Einstellungen holen
						this.lagerPlatz = LagerEinrichtung.GetEinrichtung().Standardlager;
					}
				}
			}
		}


		/// <summary>
		/// Holt den Lagerbestand des Artikels auf dem angegebenen Lagerplatz
		/// </summary>
		/// <returns>Lagerbestand</returns>
		public WertEinheit GetLagerbestandPlatz(LagerPlatz lagerPlatz)
		{
			// Without an article the stock is zero in the standard quantity unit, and this check
			// comes before the null check on the location.
			if (WaWiArtikel == null)
			{
				return new WertEinheit(0.0m, Einheiten.GetStandardEinheit(EinheitKategorie.Menge));
			}
			if (lagerPlatz == null)
			{
				throw new ArgumentNullException("lagerbereich");
			}
			LagerVariante lv = new LagerVariante(WaWiArtikel, lagerPlatz);
			// The stock is converted from the article's sales unit into its PPS unit.
			return new WertEinheit(WaWiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(lv.Bestand), WaWiArtikel.BasisArtikel.PPSEinheit);
		}
		/// <summary>
		/// Einlagern-Verfahren mit integrierter Position-One-Kontrolle
		/// </summary>
		/// <param name="menge">Die einzulagernde Menge</param>
		public void Einlagern(WertEinheit menge)
		{
			// Stores with no remnant number.
			Einlagern(menge, "");
		}

		/// <summary>
		/// Einlagern-Verfahren mit integrierter Position-One-Kontrolle
		/// </summary>
		/// <param name="menge">Die einzulagernde Menge</param>
		/// <param name="reststücknummer"></param>
		public void Einlagern(WertEinheit menge, string reststücknummer)
		{
			// The main position stores the finished product, and the remnant number is not passed
			// on. Every other position returns material with the remnant number.
			if (ID == FEAuftrag.HauptPosition.ID)
			{
				ProduktEinlagern(menge, "", "");
			}
			else
			{
				Materialrückgabe(menge, reststücknummer);
			}
		}

		#endregion

	}
}
