using System;
using System.Collections;
using System.Windows.Forms;

using PPS.Planung.Technologien;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge.BDE
{
	/// <summary>
	/// Datenstrcuktur für die Speicherung von Fertigungsaufträgen, die in der BDE bearbeitet werden.
	/// </summary>
	internal class CachedFA
	{
		ArrayList					positionen;
		Fertigungsauftrag			fertigungsauftrag;

		ArrayList					history;                

		public CachedFAP			LetztePosition;
		public WertEinheit			Eingelagert;

		public CachedFA(Fertigungsauftrag auftrag)
		{
			this.fertigungsauftrag	= auftrag;
			this.positionen			= new ArrayList();

			// An order without a main position or without sub-positions is rejected before
			// anything is built.
			if (auftrag.HauptPosition == null || auftrag.HauptPosition.UnterPositionen.Count == 0)
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Fertigungsauftrag enthält keine Positionen."));

			this.Eingelagert		= new WindowsControlLibrary.WertEinheit(auftrag.HauptPosition.Eingelagert);

			CachedFAP help;

			foreach (FertigungsauftragPosition pos in auftrag.HauptPosition.UnterPositionen) 
			{
				// Only work steps are cached; other position types are skipped.
				if (pos.Typ != PositionsTyp.Arbeitsgang)
					continue;

				help = new CachedFAP(pos, this);

				int index = 0;
				// Insertion sort by work-step order: the new step goes before the first cached
				// step for which KommtNach(help) is true, otherwise it is appended, so positionen
				// stays sorted.
				for (index = 0; index < positionen.Count; index++)
					if ((positionen[index] as CachedFAP).KommtNach(help))
						break;

				positionen.Insert(index, help);

				// die letzte Position des Fertigungsauftrags merken
				if (pos.ID == auftrag.LetztePosition.ID) 
					LetztePosition = help;
			}

			// The stored last position must be one of the cached work steps, otherwise the order
			// cannot be processed.
			if (LetztePosition == null)  
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Letzte Position des Fertigungsauftrags nicht vorhanden."));
			
		}

		/// <summary>
		/// Holt die History aus allen FAPs des FAs oder greift auf den Cache zurück.
		/// </summary>
		public ArrayList History 
		{ 
			get 
			{
				// The cache is built once, in the order of positionen, and stays the same after
				// later changes until DeleteHistoryCache or line 209 sets it to null.
				if (history == null) 
				{
					history = new ArrayList();

					foreach (CachedFAP pos in positionen) 
						history.AddRange(pos.History);

				}
				return history;
			}
		}

		/// <summary>
		/// Gibt die FAPs des FAs zurück.
		/// </summary>
		public ArrayList Positionen
		{
			get
			{ return positionen; }
		}

		/// <summary>
		/// Gibt den Fertigungsauftrag zurück.
		/// </summary>
		public Fertigungsauftrag Fertigungsauftrag
		{
			get
			{ return fertigungsauftrag; }
		}
                               
		/// <summary>
		/// Prüft, ob es an den FAPs partielle Änderungen gibt.
		/// </summary>
		public bool IsModified 
		{
			get 
			{
				// True as soon as any single step reports a change.
				foreach (CachedFAP pos in positionen)
					if (pos.Modified)
						return true;

				return false;
			}
		}

		/// <summary>
		/// Gibt die Liefenwert-FAP zurück.
		/// </summary>
		public CachedFAP GetLwFap(int fapID) 
		{
			foreach (CachedFAP pos in positionen)
				if (pos.ID == fapID) 
					return pos;
          
			// Null when no cached step has this ID.
			return null;
		}

		/// <summary>
		/// Löscht den Cache für die History.
		/// </summary>
		public void DeleteHistoryCache() 
		{ 
			history = null; 
		}

		/// <summary>
		/// Aktualisiert die History-Einträge um die neuen Werte.
		/// </summary>
		/// <param name="aktHistory">Der Ausgangshitory-Basiseintrag.</param>
		/// <param name="differenz">Die Änderung, um die sich die aktuelle selektierte Menge verändert hat.</param>
		/// <returns>Neu angelegte History-Einträge.</returns>
		public ArrayList UpdateHistory(FertigungsauftragHistory aktHistory, WertEinheit differenz) 
		{
			// aktualisiere die später angelegten BDE-History-Einträge um den Differenzbetrag
			WertEinheit neueMenge = new WertEinheit(aktHistory.Istmenge.AktEinheit);

			ArrayList ret = null; // Liste der neu angelegten History-Einträge
			int anzahlMehrarbeit	= -1;

			// Returns null if no cached step has the entry's FapID, and reading cfap.History then
			// throws.
			CachedFAP cfap			= GetLwFap(aktHistory.FapID);

			WertEinheit summe = new WertEinheit(aktHistory.Istmenge.AktEinheit);
			WertEinheit summeNacharbeit = new WertEinheit(aktHistory.Istmenge.AktEinheit);
			WertEinheit summeAusschuss	= new WertEinheit(aktHistory.Istmenge.AktEinheit);
			WertEinheit summeZurueckgemeldet = new WertEinheit(aktHistory.Istmenge.AktEinheit);

			// Loops over a copy of the step's history, so changes to cfap.History during the loop
			// cannot disturb the enumeration.
			ArrayList list = new ArrayList(); 
			list.AddRange(cfap.History);
			
			foreach (FertigungsauftragHistory hist in list) 
			{
				// Datum ist größer als das des Ausgangsobjekts und es ist auch der gleiche Status
				if (hist.EingetragenAm >= aktHistory.EingetragenAm && hist.Status == aktHistory.Status) 
				{
					if (hist.Status == ArbeitsgangStatus.Ausschuss)
					{
						// The unit is saved before adding differenz and restored afterwards, so
						// each entry keeps its own unit even if differenz is in another unit.
						Einheit ehelper					= hist.Ausschuss.AktEinheit;

						hist.Ausschuss					+= differenz;
						hist.Ausschuss.ConvertTo(ehelper);
					}
					else if (hist.Status == ArbeitsgangStatus.Nacharbeit)
					{
						Einheit ehelper					= hist.Nacharbeit.AktEinheit;

						hist.Nacharbeit					+= differenz;
						hist.Nacharbeit.ConvertTo(ehelper);
					}
					else if (hist.Status == ArbeitsgangStatus.Zurückgemeldet) 
					{
						Einheit ehelper		= hist.Istmenge.AktEinheit;
	
						hist.Istmenge		+= differenz;

				
						hist.Istmenge.ConvertTo(ehelper);
					}
					else
					{
						Einheit ehelper		= hist.Istmenge.AktEinheit;

						hist.Istmenge		+= differenz;
				
						hist.Istmenge.ConvertTo(ehelper);
					}
				}
	
			}
			
			if (anzahlMehrarbeit > -1) 
			{
				string message				= "";
 
				if (anzahlMehrarbeit == 1)
					message					= "\nEin neuer BDE-Eintrag vom Typ \"Mehrarbeit\" wurde angelegt.";
				else if (anzahlMehrarbeit > 1)
					message					= "\nNeue BDE-Einträge vom Typ \"Mehrarbeit\" wurden angelegt.";
				
				// Clearing the cache makes the next History read gather the entries again.
				if (anzahlMehrarbeit > 0)
					history					= null;

				MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Die zulässige Menge für den Punkt \"zurückgemeldete Positionen\" wurde überschritten." + message), Fenvito.Globalization.Sprachtools.Translate("Hinweis"), 
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			return ret;
		}
	}
}
