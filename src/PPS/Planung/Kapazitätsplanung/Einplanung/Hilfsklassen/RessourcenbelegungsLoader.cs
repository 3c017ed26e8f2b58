/*
 * Static entry points for resource bookings: the three loaders pass their arguments unchanged to
 * the matching Ressourcenbelegung.LoadRessourcenbelegung overloads, and one method switches every
 * booking of an order to production type.
 */
using System;
using System.Collections;
using Benutzerverwaltung;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	public class RessourcenbelegungsLoader
	{
		public static ArrayList LoadRessourcenbelegung()
		{
			return Ressourcenbelegung.LoadRessourcenbelegung();
		}
		
		public static ArrayList LoadRessourcenbelegung(DateTime von,bool Arbeitskraft,bool Maschine,bool Werkzeug , int WerkbereichID)
		{
			return Ressourcenbelegung.LoadRessourcenbelegung(von,Arbeitskraft,Maschine,Werkzeug , WerkbereichID);
		}

		public static ArrayList LoadRessourcenbelegung(int auftragID)
		{
			return Ressourcenbelegung.LoadRessourcenbelegung(auftragID);
		}

		public static void SetRessourcenbelegungenFromAngebot2Auftrag(Fertigungsauftrag fa)
		{
			// Affects all bookings whose feauid is the order's ID, whatever their current type.
			string cmd =	"UPDATE ressourcenbelegung SET eFertigungsauftragtyp = " + 
																			(int)PPS.Fertigungsaufträge.Enum.FertigungsauftragTyp.Produktion  +
																			" WHERE feauid = " + fa.ID;

			// Any database error is replaced by a translated message, with no inner exception
			// attached.
			try
			{
				User.Current.Datenbankverbindung.nonquery(cmd, null);
			}
			catch (Exception)
			{
				throw(new Exception(Fenvito.Globalization.Sprachtools.Translate("Stati der Ressourcenbelegungen lassen sich nicht auf Produktion setzen!")));
			}
		}
	}
}
