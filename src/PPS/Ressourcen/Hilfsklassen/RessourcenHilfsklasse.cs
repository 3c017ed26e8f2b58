/*
 * Sorts a structure type into human or non-human resources, for callers that must treat people
 * differently.
 */
using System;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;

namespace PPS.Ressourcen.Hilfsklassen
{
	public class RessourcenHilfsklasse
	{

		#region Allgemeine Ressourcenmethoden

		#region Statische Methoden

		public static bool IsHumanRessource(StrukturTyp typ)
		{
			if(typ == StrukturTyp.Arbeitskraft || typ == StrukturTyp.Mehrarbeiter || typ == StrukturTyp.Team)
				return true;
			// The resource kinds an operation's resource has: workers' groups and pools are human,
			// machines, their pools and tools are not.
			if(typ == StrukturTyp.ArbeitskraftGruppe || typ == StrukturTyp.PersonalPool || typ == StrukturTyp.LohnPool)
				return true;
			if(typ == StrukturTyp.Maschine || typ == StrukturTyp.MaschinenPool || typ == StrukturTyp.Werkzeug || typ == StrukturTyp.Betriebsmittel)
				return false;
			// Workplaces, material and articles are resource types too, but not human ones.
			if(typ == StrukturTyp.Arbeitsplatz || typ == StrukturTyp.Material || typ == StrukturTyp.Artikel)
				return false;
			// Any type not named above throws a translated ApplicationException, so a new
			// StrukturTyp value needs its own branch here.
			throw new System.ApplicationException(Sprachtools.Translate("Unbekannter Ressourcentyp!"));
		}

		#endregion
		#endregion
	}
}
