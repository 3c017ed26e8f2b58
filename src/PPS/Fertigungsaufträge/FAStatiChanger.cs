/*
 * Moves a production order between the statuses Erstellt, Terminiert, Disponiert, Eingesteuert,
 * Ausgesteuert and Abgeschlossen. Each public transition checks the current status and throws
 * ApplicationException on a mismatch. Otherwise it sets the new status and saves the order.
 * Entering Eingesteuert also writes a Lagerplanung entry of type Produziert for the order's
 * output, and leaving it for Ausgesteuert or Abgeschlossen deletes that entry. Closing also ends
 * time records, deletes material and sub-assembly reservations recursively and calls Ausplaner.
 * Disponiert2Eingesteuert also moves each sub-order into Eingesteuert through the transition that
 * matches its status.
 */
using System;
using System.Data;
using System.Windows.Forms;

using WindowsControlLibrary;
using Benutzerverwaltung;
using Fenvito.Globalization;

using PPS.Fertigungsaufträge.Enum;
using PPS.Planung;
using ArtikelModul;
using ProjektModul;
using PPS.Planung.Technologien;
using LagerModul;

using PPS.Fertigungsaufträge.BDE;

using PPS.Planung.Kapazitätsplanung.Einplanung;

namespace PPS.Fertigungsaufträge
{
	public class FAStatiChanger
	{
		public static void Erstellt2Terminiert(Fertigungsauftrag fa)
		{
			// Every transition starts with this guard, so calling one from the wrong status
			// changes nothing.
			if(fa.Status != FertigungsauftragStatus.Erstellt) 
				throw new ApplicationException(Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status!"));
			fa.Status = FertigungsauftragStatus.Terminiert;
			fa.Save();
		}

		public static void Terminiert2Disponiert(Fertigungsauftrag fa)
		{
			if(fa.Status != FertigungsauftragStatus.Terminiert)
				throw new ApplicationException(Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status!"));
			fa.Status = FertigungsauftragStatus.Disponiert;
			fa.Save();
		}

		public static void Erstellt2Disponiert(Fertigungsauftrag fa)
		{
			if(fa.Status != FertigungsauftragStatus.Erstellt)
				throw new ApplicationException(Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status!"));
			fa.Status = FertigungsauftragStatus.Disponiert;
			fa.Save();
		}

		public static bool Erstellt2Eingesteuert(Fertigungsauftrag fa)
		{
			if(fa.Status != FertigungsauftragStatus.Erstellt) 
				throw new ApplicationException(Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status!"));
			fa.Status = FertigungsauftragStatus.Eingesteuert;
			// The planning entry is written before Save; if that throws, the new status is set in
			// memory but not saved.
			artikelInProduktionSetzen(fa);
			fa.Save();
			return true;
		}

		public static bool Terminiert2Eingesteuert(Fertigungsauftrag fa)
		{
			if(fa.Status != FertigungsauftragStatus.Terminiert)
				throw new ApplicationException(Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status!"));
			fa.Status = FertigungsauftragStatus.Eingesteuert;
			artikelInProduktionSetzen(fa);
			fa.Save();
			return true;
		}

		public static bool Disponiert2Eingesteuert(Fertigungsauftrag fa)
		{
			if(fa.Status != FertigungsauftragStatus.Disponiert)
				throw new ApplicationException(Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status!"));
			fa.Status = FertigungsauftragStatus.Eingesteuert;
			artikelInProduktionSetzen(fa);
			// The parent is saved before its sub-orders, so a failure in a sub-order leaves the
			// parent already Eingesteuert.
			fa.Save();
			// Sub-orders already Eingesteuert or Abgeschlossen are skipped; only those that were
			// Disponiert recurse into their own sub-orders.
			foreach(Fertigungsauftrag auftrag in fa.UnterAufträge)
				if(auftrag.Status == FertigungsauftragStatus.Ausgesteuert)
					FAStatiChanger.Ausgesteuert2Eingesteuert(auftrag);
				else if(auftrag.Status == FertigungsauftragStatus.Erstellt)
					FAStatiChanger.Erstellt2Eingesteuert(auftrag);
				else if(auftrag.Status == FertigungsauftragStatus.Terminiert)
					FAStatiChanger.Terminiert2Eingesteuert(auftrag);
				else if(auftrag.Status == FertigungsauftragStatus.Disponiert)
					FAStatiChanger.Disponiert2Eingesteuert(auftrag);

			return true;
		}

		public static void Eingesteuert2Ausgesteuert(Fertigungsauftrag fa)
		{
			if(fa.Status != FertigungsauftragStatus.Eingesteuert)
				throw new ApplicationException(Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status!"));
			fa.Status = FertigungsauftragStatus.Ausgesteuert;
			// Deletes the planning entry written on entering Eingesteuert.
			artikelInProduktionRücksetzen(fa);
			fa.Save();
		}

		public static void Ausgesteuert2Eingesteuert(Fertigungsauftrag fa)
		{
			if(fa.Status != FertigungsauftragStatus.Ausgesteuert)
				throw new ApplicationException(Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status!"));
			fa.Status = FertigungsauftragStatus.Eingesteuert;
			artikelInProduktionSetzen(fa);
			fa.Save();
		}

		public static void Eingesteuert2Abgeschlossen(Fertigungsauftrag fa)
		{
			// The message names both the actual and the required status.
			if(fa.Status != FertigungsauftragStatus.Eingesteuert)
				throw new ApplicationException(Sprachtools.Translate("Der Auftrag hat den Status {0}. Er muss aber den Status {1} haben.", ((EnumWrapper)fa.Status).Bezeichnung, ((EnumWrapper)FertigungsauftragStatus.Eingesteuert).Bezeichnung));
 
			// Time records are ended before the status changes and before any reservation is
			// deleted.
			Zeiterfassung.ZeiterfassungenBeenden(fa);
			fa.Status = FertigungsauftragStatus.Abgeschlossen;

			artikelInProduktionRücksetzen(fa);
			ReservierungRücksetzen(fa, fa.Technologie);
			// The order is saved only after these steps finish.
			Ausplaner.Ausplanen(false, fa);
			fa.Save();
		}

		/// <summary>
		/// Public entry that starts the reservation cleanup at the order's top-level technology; it
		/// does not check the status.
		/// </summary>
		public static void ReservierungRücksetzen(Fertigungsauftrag fa)
		{
			ReservierungRücksetzen(fa, fa.Technologie);
		}

		public static void Disponiert2Terminiert(Fertigungsauftrag fa)
		{
			if(fa.Status != FertigungsauftragStatus.Disponiert)
				throw new ApplicationException(Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status!"));
			// Returns to Erstellt when the order's Terminiert flag is false, otherwise to
			// Terminiert.
			if(!fa.Terminiert)
				fa.Status = FertigungsauftragStatus.Erstellt;
			else
				fa.Status = FertigungsauftragStatus.Terminiert;
			fa.Save();
		}

		public static void Terminiert2Erstellt(Fertigungsauftrag fa)
		{
			if(fa.Status != FertigungsauftragStatus.Terminiert)
				throw new ApplicationException(Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status!"));
			fa.Status = FertigungsauftragStatus.Erstellt;
			fa.Save();
		}

		private static void artikelInProduktionSetzen(Fertigungsauftrag fa)
		{
			Lagerplanung lgp = new Lagerplanung();

			// The planned output is the default variant of the technology's base article.
			lgp.Artikel = Artikel.Load(fa.Technologie.BasisArtikel.DefaultVariante.ID);
			// Uses the article's default storage place, falling back to the configured standard
			// warehouse.
			if(fa.Technologie.BasisArtikel.DefaultLager!=null)
			lgp.LagerPlatz = LagerManager.GetLagerPlatz(User.Current, fa.Technologie.BasisArtikel.DefaultLager.ID);
			else
				lgp.LagerPlatz = LagerManager.GetLagerPlatz(User.Current, LagerEinrichtung.GetEinrichtung().Standardlager.ID);
 
			// Converts the order's total quantity into the article's PPS unit, then turns that
			// value into the sales unit.
			decimal menge = lgp.Artikel.BasisArtikel.PpsEinheitZuVkEinheit(fa.MengeGesamt.ConvertTo(lgp.Artikel.BasisArtikel.PPSEinheit, true).Wert);
			lgp.Menge = menge;
			// Fixed priority for every entry written here.
			lgp.Priorität = 100;

			// Due date is the earliest finish date, otherwise the database's current time.
			if (fa.FruehestensFertigAm != null)
				lgp.Termin = fa.FruehestensFertigAm.Date;
			else
				lgp.Termin = User.Current.Datenbankverbindung.GetDateTime();

			lgp.LagerplanungsTyp = LagerModul.LagerplanungsTyp.Produziert;
			lgp.FertigungsauftragID = fa.ID;
			// Order type abbreviation followed by order number, e.g. "FA" and 123 give "FA123".
			lgp.Belegnummer = fa.Art.Kürzel + fa.AuftragNummer;
			lgp.Save();
		}



		/// <summary>
		/// Looks up the planning row for the main position's article variant and this order, and
		/// deletes it; nothing happens when the main position has no WaWi article.
		/// </summary>
		public static void artikelInProduktionRücksetzen(Fertigungsauftrag fa)
		{
			if (fa.HauptPosition.WaWiArtikel != null)
			{
				var lgp = new Lagerplanung(Convert.ToInt32(User.Current.Datenbankverbindung.gettext(@"select LagerplanungID from lagerplanung where VariantenID = " 
					+ fa.HauptPosition.WaWiArtikel.VariantenID + " and FertigungsAuftragID = " + fa.ID)));
				lgp.Delete();
			}
		}

		/// <summary>
		/// For each position, deletes the order's planning rows for every material article and
		/// every sub-assembly's default variant. It then recurses into each sub-assembly's
		/// technology, so nested levels are covered too.
		/// </summary>
		private static void ReservierungRücksetzen(Fertigungsauftrag auftrag, Technologie technologie)
		{
			foreach(TechnologiePosition pos in technologie.Positioncollection)
			{
				//Materialien löschen
				foreach(MaterialPosition matPos in pos.MaterialCollection)
				{
					Lagerplanung[] rows = Fertigungsauftrag.GetLagerPlanung(auftrag, matPos.Artikel);
					foreach(Lagerplanung row in rows)
					{
						row.Delete();
					}
				}
				//Baugruppen löschen
				foreach(BaugruppenPosition bgPos in pos.BaugruppenCollection)
				{
					Lagerplanung[] bgrows = Fertigungsauftrag.GetLagerPlanung(auftrag, bgPos.Technologie.BasisArtikel.DefaultVariante);
					foreach(Lagerplanung bgrow in bgrows)
					{
						bgrow.Delete();
					}
					//Rekursion
					ReservierungRücksetzen(auftrag, bgPos.Technologie);
				}
			}
		}
		
		/// <summary>
		/// Planning entries are not touched here; leaving Eingesteuert already removed them.
		/// </summary>
		public static void Ausgesteuert2Terminiert(Fertigungsauftrag fa)
		{
			if(fa.Status != FertigungsauftragStatus.Ausgesteuert)
				throw new ApplicationException(Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status!"));
			fa.Status = FertigungsauftragStatus.Terminiert;
			fa.Save();
		}

		/// <summary>
		/// Like Ausgesteuert2Terminiert, this transition only changes the status and saves.
		/// </summary>
		public static void Ausgesteuert2Disponiert(Fertigungsauftrag fa)
		{
			if(fa.Status != FertigungsauftragStatus.Ausgesteuert)
				throw new ApplicationException(Sprachtools.Translate("Der Auftrag besitzt nicht den benötigten Status!"));
			fa.Status = FertigungsauftragStatus.Disponiert;
			fa.Save();
		}
	}
}
