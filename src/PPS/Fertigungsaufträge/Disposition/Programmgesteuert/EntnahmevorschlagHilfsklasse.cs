/*
 * Works out which stocked materials and assemblies of one operation's technology position still
 * lack withdrawal quantity. It either builds withdrawal proposals for them or only reports whether
 * any exist. For each candidate, FehlendeMenge uses FindMatFap to find the matching sub-position
 * of the operation's order position, then subtracts that sub-position's good quantity and all
 * proposals already in the given collection from its target quantity. FehlendeMengenBerechnen puts
 * new proposals in a fresh collection and does not add them to the one passed in.
 */
using System;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Planung.Technologien;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert
{
	/// <summary>
	/// Ermittelt die noch fehlenden Entnahmemengen für einen Arbeitsgang
	/// </summary>
	public class EntnahmevorschlagHilfsklasse
	{
		#region Methoden

		public static EntnahmevorschlagCollection FehlendeMengenBerechnen(EntnahmevorschlagCollection evc, FertigungsauftragPosition arbeitsgangFap, Technologie tech, Fertigungsauftrag auftrag, bool perAG)
		{
			TechnologiePosition techPosition = arbeitsgangFap.TechPosition;
			EntnahmevorschlagCollection vorschlaege = new EntnahmevorschlagCollection();
			DateTime benoetigtBis = default(DateTime);

			// A needed-by date is taken only when planning per operation: the Start of the
			// scheduled operation for the order position matching this technology position. If
			// none is scheduled, the date stays default and is not set on the proposals.
			if (perAG)
			{
				TerminierterArbeitsgang arbeitsgang = TerminierterArbeitsgang.GetTerminierteAGbyFAP(auftrag.FindFapByTechPosID(techPosition.ID).ID);
				if (arbeitsgang != null)
					benoetigtBis = arbeitsgang.Start;
			}

			foreach (MaterialPosition material in techPosition.MaterialCollection)
			{
				if (!material.Lagerführung)
					continue;

				WertEinheit fehlmenge = FehlendeMenge(evc, material.MatZuOrdnungID, arbeitsgangFap);
				// A zero or negative shortfall gives no proposal.
				if (fehlmenge.Wert > 0m)
				{
					int lagerplatzID = material.LagerplatzIDVerifizieren();
					Entnahmevorschlag vorschlag = new Entnahmevorschlag(material.VariantenID, lagerplatzID, arbeitsgangFap.ID, fehlmenge, material.MatZuOrdnungID);
					if (benoetigtBis != default(DateTime))
						vorschlag.BenötigtBis_NONDB = benoetigtBis;
					vorschlaege.Add(vorschlag);
				}
			}

			foreach (BaugruppenPosition baugruppe in techPosition.BaugruppenCollection)
			{
				// Assemblies that can be made in-house but not bought are skipped; all others,
				// including ones that can be neither, are checked.
				if (baugruppe.CanEigenleistung && !baugruppe.CanEinkauf)
					continue;

				WertEinheit fehlmenge = FehlendeMenge(evc, baugruppe.MatZuOrdnungID, arbeitsgangFap);
				if (fehlmenge.Wert > 0m)
				{
					int lagerplatzID = baugruppe.LagerplatzIDVerifizieren();
					Entnahmevorschlag vorschlag = new Entnahmevorschlag(baugruppe.VariantenID, lagerplatzID, arbeitsgangFap.ID, fehlmenge, baugruppe.MatZuOrdnungID);
					if (benoetigtBis != default(DateTime))
						vorschlag.BenötigtBis_NONDB = benoetigtBis;
					vorschlaege.Add(vorschlag);
				}
			}

			return vorschlaege;
		}

		public static bool ExistierenFehlendeMengen(EntnahmevorschlagCollection evc, FertigungsauftragPosition arbeitsgangFap, Technologie tech, Fertigungsauftrag auftrag)
		{
			TechnologiePosition techPosition = arbeitsgangFap.TechPosition;

			foreach (MaterialPosition material in techPosition.MaterialCollection)
			{
				if (!material.Lagerführung)
					continue;

				// Returns at the first positive shortfall, using the same filters as
				// FehlendeMengenBerechnen but without building proposals.
				if (FehlendeMenge(evc, material.MatZuOrdnungID, arbeitsgangFap).Wert > 0m)
					return true;
			}

			foreach (BaugruppenPosition baugruppe in techPosition.BaugruppenCollection)
			{
				if (baugruppe.CanEigenleistung && !baugruppe.CanEinkauf)
					continue;

				if (FehlendeMenge(evc, baugruppe.MatZuOrdnungID, arbeitsgangFap).Wert > 0m)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Sollmenge abzüglich Gutmenge und bereits vorgeschlagener Entnahmen
		/// </summary>
		private static WertEinheit FehlendeMenge(EntnahmevorschlagCollection evc, int matZuOrdnungID, FertigungsauftragPosition arbeitsgangFap)
		{
			// Example: a target of 10, a good quantity of 3 and earlier proposals of 4 and 2 for
			// this assignment leave 1. The result can go below zero, which the callers treat as
			// nothing missing.
			FertigungsauftragPosition matFap = FindMatFap(matZuOrdnungID, arbeitsgangFap);
			WertEinheit fehlmenge = matFap.SollMenge;
			if (matFap.Gutmenge != null)
				fehlmenge -= matFap.Gutmenge;

			foreach (Entnahmevorschlag vorschlag in evc)
			{
				if (vorschlag.MatPosID == matZuOrdnungID)
					fehlmenge -= vorschlag.Menge;
			}

			return fehlmenge;
		}

		private static FertigungsauftragPosition FindMatFap(int techPosMatZuordnungID, FertigungsauftragPosition agFap)
		{
			// Only direct sub-positions are searched, and the first match wins. With no match, the
			// exception propagates out of both public methods.
			foreach (FertigungsauftragPosition unterPosition in agFap.UnterPositionen)
			{
				if (unterPosition.TechPosMatZuordnungID == techPosMatZuordnungID)
					return unterPosition;
			}

			throw new ApplicationException(Sprachtools.Translate("Es existiert ein Missmatch der Fertigungsauftrags-ID"));
		}

		#endregion
	}
}
