/*
 * Computes actual setup, processing and fixed costs for one atomic resource (worker, machine or
 * tool) within a technology position. Each method first searches the working step's own resource
 * entries. It matches the resource directly or as a member of a worker group, wage pool or machine
 * pool, and takes its rate from the first matching entry. With no match, it uses the resource's
 * own cost object when noDlg is set, or else asks the user through a Kostenquellenwahl dialog.
 * Time-based costs are the duration converted to the unit with ID 11, times the chosen rate
 * divided by 60.
 */
using System;

namespace PPS.Fertigungsaufträge.Kalkulation
{
	/// <summary>
	/// Hilfsroutinen zur Nachkalkulation
	/// </summary>
	public class NachKalkulation
	{
		/// <summary>
		/// Throws ApplicationException for a duration that is not a time unit and for a resource
		/// that is not a worker, machine or tool, before any lookup. Example: a converted duration
		/// of 30 and a KostenTAmin of 12 give 30 * 12 / 60 = 6.
		/// </summary>
		public static decimal GetRüstKostenForRessource(WindowsControlLibrary.WertEinheit dauer,
			PPS.Planung.Technologien.TechnologiePosition techPos, PPS.IRessourcenInterface iri, bool noDlg)
		{
			if(dauer.AktEinheit.Kategorie!=WindowsControlLibrary.EinheitKategorie.Zeit)
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Methode kann nur temporale Werteinheiten verarbeiten!"));
			if(iri.StrukturTyp==WindowsControlLibrary.SpecialControls.StrukturTyp.Arbeitskraft||
				iri.StrukturTyp==WindowsControlLibrary.SpecialControls.StrukturTyp.Maschine||
				iri.StrukturTyp==WindowsControlLibrary.SpecialControls.StrukturTyp.Werkzeug)
			{

				// The first matching entry wins and later entries are not examined. The tests form
				// one else-if chain, so a group or pool entry is searched only when the entry
				// itself is not the resource.
				foreach (PPS.Planung.Arbeitsgänge.EigenleistungRessourcen egRess in techPos.Arbeitsgang.Eigenleistung.Ressourcen)
					if(egRess.Ressource.RessourcenHeaderID==iri.RessourcenHeaderID)
						return dauer.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11),true).Wert*(egRess.KostenTAmin/60.0m);
					else if(egRess.Ressource is PPS.Ressourcen.ArbeitskraftGruppe)
					{
						foreach (PPS.Ressourcen.Arbeitskraft ak in (egRess.Ressource as PPS.Ressourcen.ArbeitskraftGruppe).ArbeitskraftListe)
							if(ak.RessourcenHeaderID==iri.RessourcenHeaderID)
								return dauer.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11),true).Wert*(egRess.KostenTAmin/60.0m);
					}
				else if(egRess.Ressource is PPS.Ressourcen.Pool.Lohnpool)
				{
					foreach (PPS.Ressourcen.Arbeitskraft ak in (egRess.Ressource as PPS.Ressourcen.Pool.Lohnpool).MemberList)
						if(ak.RessourcenHeaderID==iri.RessourcenHeaderID)
							return dauer.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11),true).Wert*(egRess.KostenTAmin/60.0m);
				}
				else if(egRess.Ressource is PPS.Ressourcen.Pool.Maschinenpool)
				{
					foreach (PPS.Ressourcen.Maschine maschine in (egRess.Ressource as PPS.Ressourcen.Pool.Maschinenpool).MemberList)
						if(maschine.RessourcenHeaderID==iri.RessourcenHeaderID)
							return dauer.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11),true).Wert*(egRess.KostenTAmin/60.0m);
				}
				// Reached only when no entry matched. With noDlg, the KostenTA rate from the
				// resource's cost object is used; otherwise control falls through to the dialog
				// below.
				if(noDlg)
					return dauer.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11),true).Wert*(iri.Kostenobjekt.KostenTA/60.0m);
			}
			else 
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Nur atomare Ressourcen (Maschinen, Arbeitskräfte und Werkzeuge) können nachkalkuliert werden!"));
			
			// Hier ist der eigentliche Abschnitt erreicht, bei dem der Benutzer ein Dialogfeld ausfüllen muss!
			// Wertvorgabe durch Default aus den Stammdaten..
			using(Kostenquellenwahl kw=new Kostenquellenwahl(techPos,iri))
			{
			// Blocks until the user closes the dialog; the rate is then read from it, and the
			// using block disposes the dialog after the return value has been computed.
			kw.ShowDialog();
			return dauer.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11),true).Wert*(kw.KostenTA/60.0m);
			}


		}

		/// <summary>
		/// Uses the same input checks and search order as GetRüstKostenForRessource, but chooses
		/// between a wage rate and a machine rate depending on how the resource was matched.
		/// </summary>
		public static decimal GetBearbeitungsKostenForRessource(WindowsControlLibrary.WertEinheit dauer,
			PPS.Planung.Technologien.TechnologiePosition techPos, PPS.IRessourcenInterface iri, bool noDlg)
		{
			if(dauer.AktEinheit.Kategorie!=WindowsControlLibrary.EinheitKategorie.Zeit)
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Methode kann nur temporale Werteinheiten verarbeiten!"));
			if(iri.StrukturTyp==WindowsControlLibrary.SpecialControls.StrukturTyp.Arbeitskraft||
				iri.StrukturTyp==WindowsControlLibrary.SpecialControls.StrukturTyp.Maschine||
				iri.StrukturTyp==WindowsControlLibrary.SpecialControls.StrukturTyp.Werkzeug)
			{

				foreach (PPS.Planung.Arbeitsgänge.EigenleistungRessourcen egRess in techPos.Arbeitsgang.Eigenleistung.Ressourcen)
					if(egRess.Ressource.RessourcenHeaderID==iri.RessourcenHeaderID)
					{
						// A direct match takes the wage rate for human resources and the machine
						// rate for all others.
						decimal kostenSek=egRess.Ressource.IsHumanRessource?egRess.KostenTSminLohn:egRess.KostenTSminMasch;
						return dauer.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11),true).Wert*(kostenSek/60.0m);
					}
					else if(egRess.Ressource is PPS.Ressourcen.ArbeitskraftGruppe)
					{
						// Members of worker groups and wage pools take the wage rate; members of
						// machine pools take the machine rate.
						foreach (PPS.Ressourcen.Arbeitskraft ak in (egRess.Ressource as PPS.Ressourcen.ArbeitskraftGruppe).ArbeitskraftListe)
							if(ak.RessourcenHeaderID==iri.RessourcenHeaderID)
								return dauer.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11),true).Wert*(egRess.KostenTSminLohn/60.0m);
					}
					else if(egRess.Ressource is PPS.Ressourcen.Pool.Lohnpool)
					{
						foreach (PPS.Ressourcen.Arbeitskraft ak in (egRess.Ressource as PPS.Ressourcen.Pool.Lohnpool).MemberList)
							if(ak.RessourcenHeaderID==iri.RessourcenHeaderID)
								return dauer.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11),true).Wert*(egRess.KostenTSminLohn/60.0m);
					}
					else if(egRess.Ressource is PPS.Ressourcen.Pool.Maschinenpool)
					{
						foreach (PPS.Ressourcen.Maschine maschine in (egRess.Ressource as PPS.Ressourcen.Pool.Maschinenpool).MemberList)
							if(maschine.RessourcenHeaderID==iri.RessourcenHeaderID)
								return dauer.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11),true).Wert*(egRess.KostenTSminMasch/60.0m);
					}
				if(noDlg)
				{
					// Divides before multiplying, which gives the same value as the other
					// branches. Example: 30 / 60 * 24 = 12.
					decimal kostenMin=dauer.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11),true).Wert/60.0m;
					// Only an Arbeitskraft gets KostenTSLohn here, so machines and tools fall back
					// to KostenTSMasch.
					if(iri is PPS.Ressourcen.Arbeitskraft)
						return kostenMin*iri.Kostenobjekt.KostenTSLohn;
					else
						return kostenMin*iri.Kostenobjekt.KostenTSMasch;
				}
			}
			else 
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Nur atomare Ressourcen (Maschinen, Arbeitskräfte und Werkzeuge) können nachkalkuliert werden!"));
			// Hier ist der eigentliche Abschnitt erreicht, bei dem der Benutzer ein Dialogfeld ausfüllen muss!
			// Wertvorgabe durch Default aus den Stammdaten..
			using(Kostenquellenwahl kw=new Kostenquellenwahl(techPos,iri))
			{
			kw.ShowDialog();
			// Uses the dialog's single KostenTS value, without the wage/machine split made in the
			// branches above.
			return dauer.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11),true).Wert*(kw.KostenTS/60.0m);
			}


		}

		/// <summary>
		/// Fixed costs do not depend on a duration, so there is no unit check. The stored value is
		/// returned as it is, not scaled by 60.
		/// </summary>
		public static decimal GetFixeKostenForRessource(
			PPS.Planung.Technologien.TechnologiePosition techPos, PPS.IRessourcenInterface iri, bool noDlg)
		{
			if(iri.StrukturTyp==WindowsControlLibrary.SpecialControls.StrukturTyp.Arbeitskraft||
				iri.StrukturTyp==WindowsControlLibrary.SpecialControls.StrukturTyp.Maschine||
				iri.StrukturTyp==WindowsControlLibrary.SpecialControls.StrukturTyp.Werkzeug)
			{

				// Uses the same first-match search as the time-based methods, but returns the
				// entry's KostenFix.
				foreach (PPS.Planung.Arbeitsgänge.EigenleistungRessourcen egRess in techPos.Arbeitsgang.Eigenleistung.Ressourcen)
					if(egRess.Ressource.RessourcenHeaderID==iri.RessourcenHeaderID)
						return egRess.KostenFix;
					else if(egRess.Ressource is PPS.Ressourcen.ArbeitskraftGruppe)
					{
						foreach (PPS.Ressourcen.Arbeitskraft ak in (egRess.Ressource as PPS.Ressourcen.ArbeitskraftGruppe).ArbeitskraftListe)
							if(ak.RessourcenHeaderID==iri.RessourcenHeaderID)
								return egRess.KostenFix;
					}
					else if(egRess.Ressource is PPS.Ressourcen.Pool.Lohnpool)
					{
						foreach (PPS.Ressourcen.Arbeitskraft ak in (egRess.Ressource as PPS.Ressourcen.Pool.Lohnpool).MemberList)
							if(ak.RessourcenHeaderID==iri.RessourcenHeaderID)
								return egRess.KostenFix;
					}
					else if(egRess.Ressource is PPS.Ressourcen.Pool.Maschinenpool)
					{
						foreach (PPS.Ressourcen.Maschine maschine in (egRess.Ressource as PPS.Ressourcen.Pool.Maschinenpool).MemberList)
							if(maschine.RessourcenHeaderID==iri.RessourcenHeaderID)
								return egRess.KostenFix;
					}
				// With noDlg, the resource's own KostenFix is the fallback; otherwise the dialog
				// below supplies the value.
				if(noDlg)
					return iri.Kostenobjekt.KostenFix;

			}
			else 
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Nur atomare Ressourcen (Maschinen, Arbeitskräfte und Werkzeuge) können nachkalkuliert werden!"));
			// Hier ist der eigentliche Abschnitt erreicht, bei dem der Benutzer ein Dialogfeld ausfüllen muss!
			// Wertvorgabe durch Default aus den Stammdaten..
			using(Kostenquellenwahl kw=new Kostenquellenwahl(techPos,iri))
			{
			kw.ShowDialog();
			return kw.KostenFix;
			}


		}

	}
}
