#region Using Directives

using System;
using System.Collections;

using Benutzerverwaltung;
using PPS.Data;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen;
using PPS.Ressourcen.Pool;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;

#endregion

namespace PPS.Fertigungsaufträge.BDE
{
	/// <summary>
	/// Summary description for CachedFAP.
	/// </summary>
	internal class CachedFAP : IFertigungsauftragPosition 
	{
		#region Constructors
		/// <summary>
		/// Erzeugt einen Arbeitsgang
		/// </summary>
		/// <param name="fap">Grunddaten</param>
		/// <param name="fa">FA Cache</param>
		public CachedFAP(FertigungsauftragPosition fap, CachedFA fa)
		{
			sollMenge = new WertEinheit(fap.SollMenge);
			IstUndMehrMenge = new WertEinheit(fap.IstMenge+fap.Mehrarbeit);
			ausschuss = new WertEinheit(fap.Ausschuss);
			nacharbeit = new WertEinheit(fap.Nacharbeit);
			reineIstmenge = new WertEinheit(fap.IstMenge);
			reineMehrmenge = new WertEinheit(fap.Mehrarbeit);
			// History tallies start at zero in the totals' units; the replay below fills them.
			IstUndMehrMengeLtHistorie = new WertEinheit(0m,fap.IstMenge.AktEinheit);
			AusschussLtHistorie = new WertEinheit(0m, fap.Ausschuss.AktEinheit);
			NacharbeitLtHistorie = new WertEinheit(0m, fap.Nacharbeit.AktEinheit);
			
			rüstzeitSoll = new WertEinheit(fap.RüstzeitSoll);
			// Actual times start empty and are rebuilt from the history replay with zeitenAddieren
			// true.
			rüstzeitIst = new WertEinheit(Einheiten.GetEinheitByID(12));
			sollZeit = new WertEinheit(fap.SollZeit);
			istZeit = new WertEinheit(Einheiten.GetEinheitByID(12));
			sollZeitMaschine = new WertEinheit(fap.SollZeitMaschine);
			istZeitMaschine = new WertEinheit(Einheiten.GetEinheitByID(12));
			id = fap.ID;
			// Nummer stays 0 when PositionsNummer is not numeric.
			int.TryParse(fap.PositionsNummer, out Nummer);
			history = new ArrayList();
			historyNurMaschinen = new ArrayList();
			historyNurPersonal = new ArrayList();
			istFremdfertigung = fap.IstFremdfertigung;
			this.fa = fa;
			this.fap = fap;
			// Time flags are set only for own production. Without a resource list all three are
			// on.
			if (fap.IstEigenfertigung)
			{
				if (fap.TechPosition != null && fap.TechPosition.Arbeitsgang != null
					&& fap.TechPosition.Arbeitsgang.Eigenleistung != null && fap.TechPosition.Arbeitsgang.Eigenleistung.Ressourcen != null)
				{
					foreach (EigenleistungRessourcen er in fap.TechPosition.Arbeitsgang.Eigenleistung.Ressourcen) 
					{
						if (er.Bearbeiter) 
						{
							// Only Bearbeiter resources decide the time flags, by resource type.
							// Einrichter sets the setup flag independently.
							if (er.Ressource.StrukturTyp == StrukturTyp.Maschine || er.Ressource.StrukturTyp == StrukturTyp.MaschinenPool)
								bZeitMaschine = true;
							else if (er.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft || er.Ressource.StrukturTyp == StrukturTyp.Gruppe || er.Ressource.StrukturTyp == StrukturTyp.LohnPool)
								bZeit = true;
						}

						if (er.Einrichter)
							bRüstZeit = true;
					}
				}
				else
				{
					bRüstZeit = true;
					bZeit = true;
					bZeitMaschine = true;
				}
			}

			#region Aktuelle Werte in Alt-Werte kopieren
			// The Alt values are separate objects taken before any history replay; Modified
			// compares against them.
			IstUndMehrMengeAlt = new WertEinheit(fap.IstMenge + fap.Mehrarbeit);
			// ist hier echt sehr wichtig, da reineMehrmenge einen anderen wert haben kann als
			// Istundmehrmenge.Mehrarbeit, da das sonst leicht null auft.
			AusschussAlt = new WertEinheit(fap.Ausschuss);
			NacharbeitAlt = new WertEinheit(fap.Nacharbeit);
			ReineIstmengeAlt = new WertEinheit(fap.IstMenge);
			ReineMehrmengeAlt = new WertEinheit(fap.Mehrarbeit);
			#endregion

			
			// Fremdfertigung hat noch keinen History-Eintrag, wenn der FEA nach dem 11.10.2003 angelegt wurde
			WertEinheit weFremdleistungsmenge = fap.FremdleistungsMenge;
			// The virtual outsourced entry is only added when its unit category matches the
			// quantity unit.
			if (weFremdleistungsmenge != null && weFremdleistungsmenge.AktEinheit.Kategorie == IstUndMehrMenge.AktEinheit.Kategorie)
			{
				FertigungsauftragHistory fah = new FertigungsauftragHistory(fap.ID, 0, 0, ArbeitsgangStatus.Zurückgemeldet,
					weFremdleistungsmenge, 1, false);
				fah.ArbeitskraftName = "";
				fah.Maschinenbezeichung = "";
				fah.EingetragenAm = null;// mit null-Datum herumlungern, sonst wird er weit vorne eingefügt
				fah.Sollmenge = fap.SollMenge;
				fah.Istmenge = weFremdleistungsmenge;
				fah.Ausschuss = new WertEinheit(0,IstUndMehrMenge.AktEinheit);
				fah.Nacharbeit = new WertEinheit(0,IstUndMehrMenge.AktEinheit);
				fah.Mehrarbeit = new WertEinheit(0,IstUndMehrMenge.AktEinheit);
				fah.IstVirtuell = true;
				AddFertigungsauftragHistory(fah, true);
			}
			// Only booking and time statuses are replayed into the cache.
			foreach (FertigungsauftragHistory fah in fap.History)
			{
				if (fah.Status == ArbeitsgangStatus.Zurückgemeldet || fah.Status == ArbeitsgangStatus.Nacharbeit ||
					fah.Status == ArbeitsgangStatus.Ausschuss || fah.Status == ArbeitsgangStatus.Mehrarbeit ||
					fah.Status == ArbeitsgangStatus.Zeiterfassung || fah.Status == ArbeitsgangStatus.Rüstzeit) 
				{
					FertigungsauftragHistory fah2 = new FertigungsauftragHistory(fah);
					AddFertigungsauftragHistory(fah2, true);// True, da diese zeiten ja eh schon da sind,
					// und im Falle von Mehrarbeit nicht unbedingt wieder zu addieren sind!
				}
			}

			// Time-keeping
			RüstzeitAlt = rüstzeitIst;
			IstZeitAlt = istZeit;
			IstZeitMaschineAlt = istZeitMaschine;
		}
		#endregion

		#region Functions
		/// <summary>
		/// Fügt einen History-in der Reihenfolge an die richtige Stelle ein, weiter zum ersten
		/// Eintrag vom Vortag
		/// </summary>
		/// <param name="fah"></param>
		/// <param name="zeitenAddieren">Wenn true, werden die Zeiten der FertigungsauftragHistory beim Ist-Wert
		/// hinzuaddiert</param>
		public void AddFertigungsauftragHistory(FertigungsauftragHistory fah, bool zeitenAddieren)
		{
			// Compared by reference. Adding the same object twice would otherwise count its
			// quantity and time twice.
			foreach (FertigungsauftragHistory fah2 in history)
				if (fah2 == fah) // gleiche Objekte können sonst in der Liste stehen, dann wird alles doppelt...
					return; // dann keine weiteren Aktionen; bestehen lassen.
			// This changes the caller's object. Extra output is tallied as a normal report in
			// IstUndMehrMengeLtHistorie.
			if (fah.Status == ArbeitsgangStatus.Mehrarbeit)
				fah.Status = ArbeitsgangStatus.Zurückgemeldet;
			if (!fah.MarkedAsDeleted) 
			{
				if (fah.Status == ArbeitsgangStatus.Zurückgemeldet)
				{
					// An entry in a different unit category is overwritten with zero in the
					// tally's unit. It stays in the list but adds nothing.
					if (fah.Wert.AktEinheit.Kategorie != IstUndMehrMengeLtHistorie.AktEinheit.Kategorie)
						fah.Wert = new WertEinheit(0, IstUndMehrMengeLtHistorie.AktEinheit);
					IstUndMehrMengeLtHistorie += fah.Wert;
				}
				else if (fah.Status == ArbeitsgangStatus.Ausschuss)
				{
					if (fah.Wert.AktEinheit.Kategorie != AusschussLtHistorie.AktEinheit.Kategorie)
						fah.Wert = new WertEinheit(0, AusschussLtHistorie.AktEinheit);
					AusschussLtHistorie += fah.Wert;
					// Zurückgemeldet entries include scrap (MengenMelden books good + scrap +
					// extra). Each scrap entry is therefore taken back out of the ist+mehr tally.
					// Example: report 10 with 2 scrap gives a history tally of 8 ist+mehr and 2
					// scrap.
					IstUndMehrMengeLtHistorie -= fah.Wert;
				}
				else if (fah.Status == ArbeitsgangStatus.Nacharbeit)
				{
					if (fah.Wert.AktEinheit.Kategorie != NacharbeitLtHistorie.AktEinheit.Kategorie)
						fah.Wert = new WertEinheit(0, NacharbeitLtHistorie.AktEinheit);
					NacharbeitLtHistorie += fah.Wert;
				}
				else if (fah.Status == ArbeitsgangStatus.Zeiterfassung && fah.IstPersonaleintrag)
				{
					if (fah.Wert.AktEinheit.Kategorie != istZeit.AktEinheit.Kategorie)
						fah.Wert = new WertEinheit(Einheiten.GetEinheitByID(12));
					// Times are only added when asked. Booking paths pass false because
					// ZeitErfassen has already raised the totals. Quantity tallies are always
					// updated.
					if (zeitenAddieren)
						istZeit += fah.Wert;
				}
				else if (fah.Status == ArbeitsgangStatus.Zeiterfassung && fah.IstMaschineneintrag)
				{
					if (fah.Wert.AktEinheit.Kategorie != istZeitMaschine.AktEinheit.Kategorie)
						fah.Wert = new WertEinheit(Einheiten.GetEinheitByID(12));
					if (zeitenAddieren)
						istZeitMaschine += fah.Wert;
				}
				else if (fah.Status == ArbeitsgangStatus.Rüstzeit)
				{
					if (fah.Wert.AktEinheit.Kategorie != rüstzeitIst.AktEinheit.Kategorie)
						fah.Wert = new WertEinheit(Einheiten.GetEinheitByID(12));
					if (zeitenAddieren)
						rüstzeitIst += fah.Wert;
				}
			}

			// Walk backwards from the end; i ends as the insert position. An entry with a null
			// date already in the list stops the walk, so nothing is placed in front of it. A new
			// entry with a null date passes every dated entry and lands directly after the last
			// null-dated one, or at index 0.
			int i = history.Count;
			for (i = history.Count; i >= 0; i--) 
			{ 
				if (i == 0) 
					break;
				
				FertigungsauftragHistory ref2fah = (FertigungsauftragHistory)history[i - 1];
				if (ref2fah.EingetragenAm == null) break;
				// The new entry can only merge with the one entry where the walk stops. If that
				// entry differs in status, worker, machine, unit category or day, the new entry is
				// simply inserted there.
				if (fah.EingetragenAm != null &&
					(ref2fah.EingetragenAm.Date < fah.EingetragenAm.Date ||
					ref2fah.EingetragenAm.Date == fah.EingetragenAm.Date && ref2fah.Status.ID <= fah.Status.ID))
				{
					//Wenn Einträge vorhanden sind, die alle Kriterien gleich haben, können diese Einträge
					//ohne Einschränkungen aufsummiert werden.
					if (ref2fah.MarkedAsDeleted ||
						ref2fah.Status != fah.Status ||
						ref2fah.ArbeitskraftID != fah.ArbeitskraftID ||
						ref2fah.MaschinenID != fah.MaschinenID ||
						ref2fah.Wert.AktEinheit.Kategorie != fah.Wert.AktEinheit.Kategorie ||
						ref2fah.EingetragenAm.Date != fah.EingetragenAm.Date)
						break;

					// im ref2fah werden die Einträge aufsummiert, im aktuellen Eintrag wird fah.Wert genullt --> beim ins-array-einfügenggleich eliminieren.
					ref2fah.Wert += fah.Wert;
					// The sum must be taken before zeroing, or the merge would add 0. The totals
					// were already raised above, so the merged amount counts once. Example: an
					// existing 5 plus a new 3 from the same worker on the same day leaves 8 on the
					// old entry and a deleted 0 in the list.
					fah.Wert.Wert = 0;
					fah.MarkedAsDeleted = true;
					break;
				}
			}
			history.Insert(i, fah);

			if (fah.IstMaschineneintrag)
			{
				i = historyNurMaschinen.Count;
				for (i = historyNurMaschinen.Count; i >= 0; i--)
				{ 
					if (i == 0) break;
					FertigungsauftragHistory ref2fah = (FertigungsauftragHistory)historyNurMaschinen[i - 1];
					if (ref2fah.EingetragenAm == null || fah.EingetragenAm != null &&
						(ref2fah.EingetragenAm.Date < fah.EingetragenAm.Date ||
						ref2fah.EingetragenAm.Date == fah.EingetragenAm.Date && ref2fah.Status.ID <= fah.Status.ID))
						break;
				}
				historyNurMaschinen.Insert(i, fah);
			}
			if (fah.IstPersonaleintrag)
			{
				i = historyNurPersonal.Count;
				for (i = historyNurPersonal.Count; i >= 0; i--)
				{ 
					if (i == 0) 
						break;
					FertigungsauftragHistory ref2fah = (FertigungsauftragHistory)historyNurPersonal[i - 1];
					if (ref2fah.EingetragenAm == null || fah.EingetragenAm != null &&
						(ref2fah.EingetragenAm.Date < fah.EingetragenAm.Date ||
						ref2fah.EingetragenAm.Date == fah.EingetragenAm.Date && ref2fah.Status.ID <= fah.Status.ID))
						break;
				}
				historyNurPersonal.Insert(i, fah);
			}
		}

		/// <summary>
		/// Erstellt einen neuen Eintrag für einen Entfall einer Position (fehlende Teile oder Ähnliches)
		/// </summary>
		/// <param name="menge">Die Menge, die wegfällt</param>
		/// <param name="status">Der derzeitige Status sollte so bleiben</param>
		/// <param name="date">Datum des Eintrags</param>
		public void NeuenHistoryEintragAnlegen(WertEinheit menge, ArbeitsgangStatus status, DateTime date)
		{
			// A position with ID 0 gets no entry.
			if (id == 0) return; // Interne w-Anlage

			FertigungsauftragHistory fah = new FertigungsauftragHistory(id, 0, 0, status,menge,1,false);
			fah.ArbeitskraftName = "";
			fah.Maschinenbezeichung = "";
			fah.EingetragenAm = null;// mit null-Datum herumlungern, sonst wird er weit vorne eingefügt
			fah.Sollmenge = SollMenge;
			fah.Istmenge = new WertEinheit(0, IstUndMehrMenge.AktEinheit);
			fah.Ausschuss = new WertEinheit(0, IstUndMehrMenge.AktEinheit);
			fah.Nacharbeit = new WertEinheit(0, IstUndMehrMenge.AktEinheit);
			fah.Mehrarbeit = new WertEinheit(0, IstUndMehrMenge.AktEinheit);
			fah.IstVirtuell = false; // ist keiner
			fah.BDEEingabe = false;
			// A default date leaves the entry undated.
			if (date != default(DateTime)) {
				fah.EingetragenAm = new FenvitoDate(date);
			}
			// Totals are left alone, but the history tallies still rise. This is how
			// HistoryAutoKorrektur closes the gap.
			AddFertigungsauftragHistory(fah, false);
			
			// Modified compares only quantities, so a history-only change needs the flag.
			SetModified();
		}
		/// <summary>
		/// Löscht einen bestehenden HistoryEintrag im derzeitigen Cache Object
		/// </summary>
		/// <param name="fah">Der zuzlöschende History-Eintrag</param>
		/// <seealso cref="CachedFAPs.HistoryEintragHinzufuegen"/>
		/// <seealso cref="CachedFAPs.HistoryEintragLoeschen"/>
		public void HistoryEintragLöschen(FertigungsauftragHistory fah)
		{
			foreach (FertigungsauftragHistory fah2 in History)
				if (fah2 == fah) // Einträge, für die BDE-Eintrag oder der gleiche History-Eintrag eines anderen
				// Fertigungsauftrages sind
				{
					fah.MarkedAsDeleted = true;
					if (fah.Status == ArbeitsgangStatus.Zurückgemeldet)
					{
						// Each branch undoes exactly what AddFertigungsauftragHistory and the
						// booking did, on both the total and the history tally.
						IstUndMehrMenge -= fah.Wert;
						IstUndMehrMengeLtHistorie -= fah.Wert;
						if(istFremdfertigung)
							reineMehrmenge -= fah.Wert;
					}
						
					else if (fah.Status == ArbeitsgangStatus.Ausschuss)
					{
						// Removing scrap moves it back into ist+mehr, mirroring the subtraction
						// when it was added.
						Ausschuss -= fah.Wert;
						AusschussLtHistorie -= fah.Wert;
						IstUndMehrMenge += fah.Wert;
						IstUndMehrMengeLtHistorie += fah.Wert;
						if(istFremdfertigung)
							reineIstmenge += fah.Wert;
					}
					else if (fah.Status == ArbeitsgangStatus.Nacharbeit)
					{
						Nacharbeit -= fah.Wert;
						NacharbeitLtHistorie -= fah.Wert;
					}
					else if (fah.Status == ArbeitsgangStatus.Rüstzeit && fah.IstPersonaleintrag)
						RüstzeitIst -= fah.Wert;
					else if (fah.Status == ArbeitsgangStatus.Zeiterfassung && fah.IstPersonaleintrag)
						IstZeit -= fah.Wert;
					if (fah.Status == ArbeitsgangStatus.Zeiterfassung && fah.IstMaschineneintrag)
						IstZeitMaschine -= fah.Wert;
					// Only the first matching reference is processed.
					break;
				}
		}

		/// <summary>
		/// Erstellt fehlende History-Einträge und gleicht die aggregierten Mengen mit der Historie ab
		/// </summary>
		public void HistoryAutoKorrektur() 
		{
			fa.DeleteHistoryCache();
			WertEinheit weNewMengeZurückgemeldet, weNewMengeAusschuss, weNewMengeNacharbeit;
			DateTime date;
			// A finished order books on its completion date, otherwise on the database time.
			if (fa.Fertigungsauftrag.Status == FertigungsauftragStatus.Abgeschlossen)
				date = fa.Fertigungsauftrag.FertiggestelltAm.Date;
			else
				date = User.Current.Datenbankverbindung.GetDateTime();
			// History Zurückgemeldet entries carry scrap, so scrap is added on both sides.
			// Example: IstUndMehrMenge 8, Ausschuss 2, tallies 5 and 1 give a new report of 4,
			// then a scrap entry of 1. The tallies end at 8 and 2.
			if (istFremdfertigung)
				weNewMengeZurückgemeldet = (reineIstmenge + reineMehrmenge + Ausschuss) - (IstUndMehrMengeLtHistorie + AusschussLtHistorie);
			else
				weNewMengeZurückgemeldet = (IstUndMehrMenge + Ausschuss) - (IstUndMehrMengeLtHistorie + AusschussLtHistorie);
			if (weNewMengeZurückgemeldet.Wert != 0)
				NeuenHistoryEintragAnlegen(weNewMengeZurückgemeldet, ArbeitsgangStatus.Zurückgemeldet, date);
			weNewMengeAusschuss = Ausschuss - AusschussLtHistorie;
			if (weNewMengeAusschuss.Wert != 0)
				NeuenHistoryEintragAnlegen(weNewMengeAusschuss, ArbeitsgangStatus.Ausschuss, date);
			weNewMengeNacharbeit = Nacharbeit - NacharbeitLtHistorie;
			if (weNewMengeNacharbeit.Wert != 0)
				NeuenHistoryEintragAnlegen(weNewMengeNacharbeit, ArbeitsgangStatus.Nacharbeit, date);
		}

		/// <summary>
		/// Trägt Produktionsmengen ein, die an einem Arbeitsgang gebucht wurden
		/// </summary>
		/// <param name="zurückgemeldet">Aufaddierte zurückgemeldete Menge (Teile, die ausschuss und mehrmenge beinhalten!)</param>
		/// <param name="ausschuss">Ausschuss-Menge</param>
		/// <param name="mehrmenge">Mehrmenge</param>
		/// <param name="nacharbeit">Nacharbeit-Menge</param>
		/// <param name="arbeitskraft"> Die Arbeitskraft, die die Meldung verursacht</param>
		/// <param name="maschine">Die Maschine, die die Meldung verursacht</param>
		public void MengenMelden(WertEinheit zurückgemeldet, WertEinheit ausschuss, WertEinheit mehrmenge, WertEinheit nacharbeit, 
			Arbeitskraft arbeitskraft, Maschine maschine, bool terminal)
		{
			// Wenn alle Mengen null sind, ist wieder nichts zu tun!!
			if (zurückgemeldet.Wert == 0m && ausschuss.Wert == 0m && mehrmenge.Wert == 0m && nacharbeit.Wert == 0m)
				return;

			// zurückgemeldet includes scrap; only the good parts remain here.
			WertEinheit weIstMenge = zurückgemeldet - ausschuss;
			WertEinheit weMehrmenge = mehrmenge;
			WertEinheit weHelp;

			// All three checks run before any state changes, so a throw leaves the object
			// untouched.
			if ((weHelp = nacharbeit + Nacharbeit).Wert < 0)
				throw new System.ArgumentException(Sprachtools.Translate("Summierte Nacharbeit kann nicht negativ sein!", weHelp.ToString()));
			if ((weHelp = ausschuss + Ausschuss).Wert < 0)
				throw new System.ArgumentException(Sprachtools.Translate("Summierter Ausschuss kann nicht negativ sein!", weHelp.ToString()));
			// Überprüft, ob eventuell die angegebene Menge ins minus führt!

			
			if ((weHelp = weIstMenge + weMehrmenge + IstMenge + Mehrarbeit).Wert < 0)
				throw new System.ArgumentException(Sprachtools.Translate("Summierte zurückgemeldete Menge kann nicht negativ sein!", weHelp.ToString()));
			// Hier darf zurückgemeldete Menge (also alle gemeldeten Mengen auf Istmenge und Mehrarbeit) nicht negativ werden.

			// wenn wir eine istmenge-reduktion haben, dann wird wenns dann zuviel wird in die Mehrmenge geschutzzt
			// das ist so wichtig, weil sich der Risikomengenkram sonst ständig umstellt.
			if ((weHelp = weIstMenge + IstMenge - SollMenge).Wert > 0)
			{
				weIstMenge = weIstMenge - weHelp;
				weMehrmenge += weHelp;
			}

			// Below Soll, reported extra output first fills the gap. Example: Soll 100, Ist 90, 2
			// Ist and 5 Mehr reported gives 7 Ist and 0 Mehr.
			if ((weHelp = weIstMenge + IstMenge - SollMenge).Wert < 0 && weMehrmenge.Wert > 0)
			{
				// -----> Soll-ist-menge braucht noch was, der Rest aus der Mehrarbeit kommt dazu
				// alles klar, soll-ist-menge braucht (<0) noch was
				WertEinheit weListMengeErsatz = new WertEinheit(0 - weHelp.Wert, weHelp.AktEinheit);
				if (weListMengeErsatz > weMehrmenge)
					weListMengeErsatz = weMehrmenge;
				weIstMenge += weListMengeErsatz;
				weMehrmenge -= weListMengeErsatz;
			}

			// A negative Ist correction is covered from the existing Mehrarbeit, at most its
			// current amount.
			if ((weHelp = weIstMenge).Wert < 0 && Mehrarbeit.Wert > 0)
			{
				// --------------> Wenn ist-menge braucht, holt sie sich noch was aus der alten Mehrmerge
				WertEinheit weListMengeErsatz = new WertEinheit(0 - weHelp.Wert, weHelp.AktEinheit);
				if (weListMengeErsatz > Mehrarbeit)	// punkt 1
					weListMengeErsatz = Mehrarbeit;	// punkt 2
				weIstMenge += weListMengeErsatz;
				weMehrmenge -= weListMengeErsatz;
			}
		
			// Open Fremdfertigung books everything reported as Mehrarbeit.
			if (istFremdfertigung && fap.FEAuftrag.Status != FertigungsauftragStatus.Abgeschlossen) 
			{
				Mehrarbeit += (weIstMenge + weMehrmenge);
			}
			else
			{
				// For own production these setters only write reineIstmenge/reineMehrmenge. The
				// getters derive from IstUndMehrMenge, which is updated below.
				IstMenge += weIstMenge;
				Mehrarbeit += weMehrmenge;
			}
			Ausschuss += ausschuss;
			// Muss nach unten, da sonst die aktuell gemeldeten Werte nicht in die Historie kommen!!
			Nacharbeit += nacharbeit;

			IstUndMehrMenge += weIstMenge + weMehrmenge;

			// This books good + scrap + extra, matching how AddFertigungsauftragHistory subtracts
			// scrap entries again.
			if ((weHelp = (weIstMenge + ausschuss + weMehrmenge)).Wert != 0)
			{
				HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Zurückgemeldet,
					weHelp, SollMenge, IstMenge, 1, true);
			}

			if (ausschuss.Wert != 0)
			{
				HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Ausschuss,
					ausschuss, SollMenge, IstMenge, 1, true);
			}
			if (nacharbeit.Wert != 0)
			{
				HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Nacharbeit,
					nacharbeit, SollMenge, IstMenge, 1, true);
			}
		}
		public void ZeitErfassen(WertEinheit dauer, Arbeitskraft arbeitskraft, Maschine maschine, bool rüst)
		{
			ZeitErfassen(dauer, arbeitskraft, maschine, rüst, 1, true);
		}
		private void ZeitErfassen(WertEinheit dauer, Arbeitskraft arbeitskraft, Maschine maschine, bool rüst,
			int poolGröße, bool bdeMeldung)
		{
			// Setup time raises only the personnel total. Machine setup still gets a history entry
			// but changes no total.
			if (rüst && arbeitskraft != null)
				RüstzeitIst += dauer;
			else if (arbeitskraft != null)
				IstZeit += dauer;
			else if (maschine != null && !rüst)
				IstZeitMaschine += dauer;

			if (rüst)
				HistoryeintragAnlegen(arbeitskraft, maschine, rüst ? ArbeitsgangStatus.Rüstzeit : ArbeitsgangStatus.Zeiterfassung,
															dauer, RüstzeitSoll, RüstzeitIst, poolGröße, bdeMeldung);
			else if (arbeitskraft != null)
				HistoryeintragAnlegen(arbeitskraft, maschine, rüst ? ArbeitsgangStatus.Rüstzeit : ArbeitsgangStatus.Zeiterfassung,
															dauer, SollZeit, IstZeit, poolGröße, bdeMeldung);
			else if (maschine != null)
				HistoryeintragAnlegen(arbeitskraft, maschine, rüst ? ArbeitsgangStatus.Rüstzeit : ArbeitsgangStatus.Zeiterfassung,
															dauer, SollZeitMaschine, IstZeitMaschine, poolGröße, bdeMeldung);
			else
				//weil ist nicht schluckt!! :(
			{
				// With neither worker nor machine, empty values stand in for target and actual.
				WertEinheit we = new WertEinheit();
				HistoryeintragAnlegen(arbeitskraft, maschine, rüst ? ArbeitsgangStatus.Rüstzeit : ArbeitsgangStatus.Zeiterfassung,
															dauer, we, we, poolGröße, bdeMeldung);
			}
		}
		private FertigungsauftragHistory HistoryeintragAnlegen(Arbeitskraft arbeitskraft, Maschine maschine, 
			ArbeitsgangStatus status, WertEinheit menge, WertEinheit weSollmenge, WertEinheit weIstmenge, int poolGröße, bool bdeEingabe)
		{
			int akid = arbeitskraft == null ? 0 : arbeitskraft.ID;
			int masid = maschine == null ? 0 : maschine.ID;
			FertigungsauftragHistory fah = new FertigungsauftragHistory(ID, akid, masid, 
				status, menge, poolGröße, bdeEingabe);
			fah.Fap = fap;
			fah.Sollmenge = weSollmenge;
			fah.Istmenge = weIstmenge;
			if (arbeitskraft != null)
				fah.ArbeitskraftName = arbeitskraft.Bezeichnung;
			if (maschine != null)
				fah.Maschinenbezeichung = maschine.Bezeichnung;
			if (status.ID == ArbeitsgangStatus.Ausschuss.ID ||
				status.ID == ArbeitsgangStatus.Nacharbeit.ID ||
				status.ID == ArbeitsgangStatus.Zurückgemeldet.ID ||
				status.ID == ArbeitsgangStatus.Mehrarbeit.ID) 
			{
				// A snapshot of the totals at booking time.
				fah.Nacharbeit = Nacharbeit;
				fah.Ausschuss = Ausschuss;
				fah.Mehrarbeit = Mehrarbeit;
			}
			// False because callers have already updated the time totals.
			AddFertigungsauftragHistory(fah, false);
			fa.DeleteHistoryCache();
			return fah;
		}

		/// <summary>
		/// The result is the larger of the personnel and machine setup sums, not their total.
		/// Deleted entries are ignored.
		/// </summary>
		public WertEinheit RüstzeitIstNeuErmitteln()
		{
            WertEinheit weMaschine = new WertEinheit(Einheiten.GetEinheitByID(13)), weArbeitskraft = new WertEinheit(Einheiten.GetEinheitByID(13));
			foreach (FertigungsauftragHistory fah in History)
			{
				if (fah.IstPersonaleintrag && fah.Status == ArbeitsgangStatus.Rüstzeit && !fah.MarkedAsDeleted)
					weArbeitskraft += fah.Wert;
				if (fah.IstMaschineneintrag && fah.Status == ArbeitsgangStatus.Rüstzeit && !fah.MarkedAsDeleted)
					weMaschine += fah.Wert;
			}

			if (weMaschine > weArbeitskraft)
				return weMaschine;
			else
				return weArbeitskraft;
		}

		/// <summary>
		/// Macht Sollmenge = Ist(+Mehr)-Menge, ohne dabei History-Einträge hinzuzufügen
		/// der BDE-Ist-Ist-Abgleich
		/// </summary>
		/// <param name="überschreiben">Gleicht an gemeldeten Istmengen und der Sollmengen gar aggressiv auch dann
		/// an, wenn diese Mengen eigentlich schon stimmen sollten.</param>
		public void BDEIstSollAbgleich(bool überschreiben)
		{
			// Wenn original Fremdfertigung, dann ist das mit den Ist-Sollabgleich zu vergessen,
			// das könnte die aktuelle Ist-Bewegung stören!
			// FREMDFERTIGUNGSAUFTRÄGE HABEN KEINEN HISTORY-EINTRAG BEI BDE!

			if (istFremdfertigung) return;

			// The fraction still outstanding, from 0 to 1. Example: Soll 100 and Ist 40 give 0.6,
			// a booked quantity of 60 and all times scaled by 0.6.
			decimal ausbleibenderStatus = 1;
			WertEinheit weMenge;
			// A Soll of 0 falls into the overwrite branch even when überschreiben is false.
			if (!überschreiben && sollMenge.Wert != 0) 
			{
				WertEinheit weIst = IstMenge.GetConverted(sollMenge.AktEinheit);
				ausbleibenderStatus = 1 - weIst.Wert / sollMenge.Wert; // Wenn auf Menge gelegt
				// Ausbleibender Status, als Prozentangabe, Fertiggestellt sind 0, ausbleibend 1
				if (ausbleibenderStatus <= 0) return;
				weMenge = sollMenge - weIst;
			}
			else
			{
				// BDE-Ist-Ist-Abgleich oder Überschreiben im F-Auftrag
				foreach (FertigungsauftragHistory fah in history) 
					fah.MarkedAsDeleted = true;
				weMenge = sollMenge;

				rüstzeitIst.Wert = 0;
				istZeit.Wert = 0;
				istZeitMaschine.Wert = 0;
				ausschuss.Wert = 0;
				Mehrarbeit.Wert = 0;

				IstUndMehrMengeLtHistorie.Wert = 0;
				AusschussLtHistorie.Wert = 0;

			}
			// Und dann noch ein paar aggregierte Mengen leer haun, dann braucht man kein recalculate()
			reineIstmenge = sollMenge;
			IstUndMehrMenge = sollMenge;

			Arbeitsgang ag = new Arbeitsgang(fap.KomponentenID);
			// Without own production the quantities are set but no history entry or times are
			// booked.
			if (!ag.CanEigen) return;
			HistoryeintragAnlegen(null, null, ArbeitsgangStatus.Zurückgemeldet, weMenge,
				sollMenge, sollMenge, 1, false);
			foreach (EigenleistungRessourcen er in ag.Eigenleistung.Ressourcen) 
			{
				if (er.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft) 
				{
					Arbeitskraft ak = new Arbeitskraft(er.Ressource.ID);

					if (er.Bearbeiter) 
					{
						// Processing time scales with the target quantity; setup time (TA) below
						// does not.
						ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TSLohn) * fap.MengeAGSoll * ausbleibenderStatus, ak, 
							null, false, 1, false);
						
					}
					if (er.Einrichter) 
					{
						ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TA) * ausbleibenderStatus, ak, null, 
							true, 1, false);
							
					}
				} 
				else if (er.Ressource.StrukturTyp == StrukturTyp.LohnPool) 
				{
					Lohnpool lp = new Lohnpool(er.Ressource.ID);
					ArrayList aks = lp.MemberList;
					// Empty pools are skipped, which also avoids dividing by zero.
					if (aks.Count == 0) continue;
					foreach (Arbeitskraft ak in aks) 
					{
						if (er.Bearbeiter) 
						{
							// Split evenly among members, with the member count as pool size.
							// Example: TSLohn 2, quantity 10 and 4 members give 5 each.
							ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TSLohn) * fap.MengeAGSoll * ausbleibenderStatus / aks.Count, ak,
								null, false, aks.Count, false);
							
						}
						if (er.Einrichter) 
						{
							ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TA) * ausbleibenderStatus / aks.Count, ak,
								null, true, aks.Count, false);
							
						}
					}
				} 
				else if (er.Ressource.StrukturTyp == StrukturTyp.Gruppe) 
				{
					ArbeitskraftGruppe ag2 = new ArbeitskraftGruppe(er.Ressource.ID);
					ArrayList aks = ag2.ArbeitskraftListe;
					decimal weAnzahlMitglieder;
					if (aks.Count == 0) continue;
					weAnzahlMitglieder = 1;
					// The group divides through a 1/count factor; the result equals the pool
					// split.
					weAnzahlMitglieder = 1m / aks.Count;
					foreach (Arbeitskraft ak in aks) 
					{
						if (er.Bearbeiter) 
						{
							ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TSLohn) * fap.MengeAGSoll * weAnzahlMitglieder * ausbleibenderStatus, 
								ak, null, false, aks.Count, false);
							
						}
						if (er.Einrichter) 
						{
							ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TA) * weAnzahlMitglieder * ausbleibenderStatus, ak, 
								null, true, aks.Count, false);
						}
					}
				} 
				else if (er.Ressource.StrukturTyp == StrukturTyp.Maschine) 
				{
					Maschine ma = new Maschine(er.Ressource.ID);
					if (er.Bearbeiter) 
					{
						ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TSMasch) * fap.MengeAGSoll * ausbleibenderStatus, 
							null, ma, false, 1, false);
						
					}
					if (er.Einrichter) 
					{
						ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TA) * ausbleibenderStatus, null, ma, true, 1, false);
						
					}
				} 
				else if (er.Ressource.StrukturTyp == StrukturTyp.MaschinenPool) 
				{
					Maschinenpool mapool = new Maschinenpool(er.Ressource.ID);
					ArrayList masl = mapool.MemberList;
					if (masl.Count == 0) continue;
					foreach (Maschine ma in masl) 
					{
						if (er.Bearbeiter) 
						{
							ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TSMasch) * fap.MengeAGSoll * ausbleibenderStatus / masl.Count, 
								null, ma, false, masl.Count, false);
							
						}
						if (er.Einrichter) 
						{
							ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TA) * ausbleibenderStatus / masl.Count, null, ma, 
								true, masl.Count, false);
						}
					}
				}
			}
			// Zählt ja auch zur BDE-Meldung, da ist alles leer!
			IstMenge = SollMenge;
			if (überschreiben) Ausschuss.Wert = 0;
		}

		/// <summary>
		/// Füllt nullwerte oder nicht vorhandene Zeitobjekte von Arbeitsgängen mit Default-Werten aus
		/// </summary>
		/// <param name="we"></param>
		/// <returns></returns>
		private WertEinheit NullsafeWerteinheitZeit(WertEinheit we) 
		{
			// Missing time values become zero.
			if (we != null) return we;
			return new WertEinheit(Einheiten.GetEinheitByID(12)); 
		}
		#endregion

		#region Properties
		public WertEinheit IstZeit
		{
			get{ return istZeit;}
			set{ istZeit = value;}
		}
		public WertEinheit SollZeit
		{
			get{ return sollZeit;}
			set{ sollZeit = value;}
		}
		public WertEinheit IstZeitMaschine
		{
			get{ return istZeitMaschine;}
			set{ istZeitMaschine = value;}
		}
		public WertEinheit SollZeitMaschine
		{
			get{ return sollZeitMaschine;}
			set{ sollZeitMaschine = value;}
		}

		public WertEinheit RüstzeitSoll
		{
			get{ return rüstzeitSoll;}
			set{ rüstzeitSoll = value;}
		}
		public WertEinheit RüstzeitIst
		{
			get{ return rüstzeitIst;}
			set{ rüstzeitIst = value;}
		}

		/// <summary>
		/// Bezeichnung
		/// </summary>
		public string Bezeichnung { get { return fap.Bezeichnung; } set { } }

		/// <summary>
		/// Sollmenge
		/// </summary>
		public WertEinheit SollMenge { get { return sollMenge; } set { sollMenge = value; } }

		/// <summary>
		/// Sollmenge ohne geplanten Ausschuss
		/// </summary>
		public WertEinheit SollMengeOhneGeplantenAusschuss { get { return fap.SollMengeOhneGeplantenAusschuss; } set { } }

		/// <summary>
		/// Sollmenge laut vorhergehendem StL (TPs)
		/// </summary>
		public WertEinheit SollMengeLautVorhergehendemAG
		{
			get
			{
				// Deprecated
				return null;
			}
		}

		public WertEinheit Ausschuss 
		{ 
			get
			{
				return ausschuss;
			} 
			set 
			{ 
				ausschuss = value;
			}
		}
		public WertEinheit Nacharbeit { get { return nacharbeit; } set { nacharbeit = value; } }

		/// <summary>
		/// Menge Fremdfertigung
		/// </summary>
		public WertEinheit MengeFF { get { return fap.MengeFF; } set { } }

		/// <summary>
		/// Istmenge
		/// </summary>
		public WertEinheit IstMenge
		{
			// For own production Ist is min(Soll, IstUndMehrMenge), returned as a new object.
			// Example: Soll 100 and 110 give 100.
			get { 
				if (istFremdfertigung) 
					return reineIstmenge;
				
				if (sollMenge < IstUndMehrMenge)
					return new WertEinheit(sollMenge);
				else
					return new WertEinheit(IstUndMehrMenge); 
			}
			set { reineIstmenge = value; }
		}
		/// <summary>
		/// Mehrarbeit
		/// </summary>
		public WertEinheit Mehrarbeit { get { 
			if (istFremdfertigung)
				return reineMehrmenge;
			
			// max(0, IstUndMehrMenge − Soll) for own production. Example: Soll 100 and 110 give
			// 10.
			if (sollMenge > IstUndMehrMenge)
				return new WertEinheit(0, sollMenge.AktEinheit);
			else
				return new WertEinheit(IstUndMehrMenge - sollMenge); }
			set { reineMehrmenge = value; }  }
		/// <summary>
		/// Unterpositionen
		/// </summary>
		public ArrayList UnterPositionen { get { return fap.UnterPositionen; } set { } }
		/// <summary>
		/// History
		/// </summary>
		public ArrayList History { get { return history; } }	
		/// <summary>
		/// Für Statusberichte
		/// </summary>
		public ArrayList HistoryNurMaschineneinträge { get { return historyNurMaschinen; } }	
		/// <summary>
		/// Für Statusberichte
		/// </summary>
		public ArrayList HistoryNurPersonaleinträge { get { return historyNurPersonal; } }
		/// <summary>
		/// Istfremdfertigung
		/// </summary>
		public bool IstFremdfertigung
		{
			get { return istFremdfertigung; }
		}
		/// <summary>
		/// Stimmen die aggregierten Mengen mit der Historie überein?
		/// </summary>
		public bool BDEHistoryStimmt
		{
			get 
			{
				// For Fremdfertigung the history is checked against the pure Ist plus Mehr values.
				if (!this.istFremdfertigung)
				{
					return (this.IstUndMehrMengeLtHistorie == this.IstUndMehrMenge
						&& this.AusschussLtHistorie == this.ausschuss
						&& this.NacharbeitLtHistorie == this.nacharbeit);
				}
				else
				{
					return (this.IstUndMehrMengeLtHistorie == (this.reineIstmenge + this.reineMehrmenge)
						&& this.AusschussLtHistorie == this.ausschuss
						&& this.NacharbeitLtHistorie == this.nacharbeit);
				}
			}
		}
		/// <summary>
		/// ist dieser Eintrag modifiziert?!
		/// </summary>
		public bool Modified
		{
			get { 
				if (modified) return true; 
				// The pure Mehrmenge only counts for Fremdfertigung.
				return (IstUndMehrMengeAlt != IstUndMehrMenge || 
						AusschussAlt != ausschuss || 
						NacharbeitAlt != nacharbeit || 
						(ReineMehrmengeAlt != reineMehrmenge && istFremdfertigung)); }
		}

		/// <summary>
		/// Eingebundener FertigungsauftragPosition
		/// </summary>
		public FertigungsauftragPosition FertigungsauftragPosition { get { return fap; } }
		public bool KommtVor(CachedFAP cfap)
		{
			// Null or the object itself is never before or after.
			if (cfap == this || cfap == null)
				return false;
			FertigungsauftragPositionComparer fapc = new FertigungsauftragPositionComparer();
			// Only an exact -1 from the comparer counts as "before".
			return (fapc.Compare(fap, cfap.fap) == -1);
		}
		public bool KommtNach(CachedFAP cfap)
		{
			if (cfap == this || cfap == null)
				return false;
			FertigungsauftragPositionComparer fapc = new FertigungsauftragPositionComparer();
			return (fapc.Compare(cfap.fap, fap) == -1);
		}
		#endregion

		/// <summary>
		/// ToString-Override
		/// </summary>
		/// <returns>Zeigt die Bezeichnung an</returns>
		public override string ToString() { return Bezeichnung; }

		/// <summary>
		/// Markiert als verändert
		/// </summary>
		public void SetModified() { modified = true; }

		#region internal properties
		public int ID { get { return id; } }
		#endregion
		#region internal vars

		WertEinheit sollMenge;
		WertEinheit ausschuss, nacharbeit;
		WertEinheit rüstzeitSoll, rüstzeitIst;
		WertEinheit sollZeit, istZeit;
		WertEinheit sollZeitMaschine, istZeitMaschine;


		WertEinheit reineIstmenge, reineMehrmenge;

		public WertEinheit RüstzeitAlt, IstZeitAlt, IstZeitMaschineAlt;
		public bool bRüstZeit, bZeit, bZeitMaschine;
		public int Nummer;

		public WertEinheit IstUndMehrMenge, IstUndMehrMengeAlt;
		public WertEinheit AusschussAlt, NacharbeitAlt;
		public WertEinheit IstUndMehrMengeLtHistorie, AusschussLtHistorie, NacharbeitLtHistorie;

		public WertEinheit ReineIstmengeAlt, ReineMehrmengeAlt;
		
		ArrayList history, historyNurMaschinen, historyNurPersonal;
		int id; // id des FAP
		bool istFremdfertigung;

		bool modified;

		CachedFA fa;
		FertigungsauftragPosition fap;
		#endregion
	}
}
