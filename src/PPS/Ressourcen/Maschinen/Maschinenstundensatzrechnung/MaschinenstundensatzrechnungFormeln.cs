/*
 * Computes a machine hour rate step by step from plain decimal inputs, with every method static
 * and without shared state. Days and hours per day become set-up and processing hours, which add
 * up to a usage time. Each yearly fixed cost is divided by that usage time, on an imputed
 * (kalkulatorisch) and a balance-sheet (bilanziell) basis. The parts are summed, the variable
 * costs for set-up or processing are added, and dividing by 60 gives a minute rate. Negative
 * inputs throw ArgumentException with a translated message, while several zero inputs return 0
 * early.
 */
using System;
using Fenvito.Globalization;
using CallaTia;

namespace PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung
{
	public class MaschinenstundensatzrechnungFormeln
	{
		/// <summary>
		/// True when at least one license of the time-standards planning module is counted.
		/// </summary>
		private static bool HatAbu
		{
			get
			{
				return Lizenzen.GetLicenseCount(LizenzTyp.ModulPlanungsrechnungZeitnormen) > 0;
			}
		}

		/// <summary>
		/// Private, so the class cannot be instantiated and is used only through its static
		/// members.
		/// </summary>
		private MaschinenstundensatzrechnungFormeln()
		{
		}
		
		#region "Zeiten"
		
		/// <summary>
		/// Multiplies days per year by set-up hours per day, for example 250 × 2 = 500 hours. Zero
		/// is allowed, and only negative values throw.
		/// </summary>
		public static decimal GetRüstzeit(decimal laufzeitTageProJahr, decimal rüststundenProTag)
		{
			if (laufzeitTageProJahr < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			
			if (rüststundenProTag < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			
			decimal rüstzeit = laufzeitTageProJahr * rüststundenProTag;
			return rüstzeit;
		}
		
		/// <summary>
		/// Same rule as set-up time: 250 days × 14 hours = 3500 hours.
		/// </summary>
		public static decimal GetBearbeitungszeit(decimal laufzeitTageProJahr, decimal bearbeitungsstundenProTag)
		{
			if (laufzeitTageProJahr < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			
			if (bearbeitungsstundenProTag < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			
			decimal bearbeitungszeit = laufzeitTageProJahr * bearbeitungsstundenProTag;
			return bearbeitungszeit;
		}
		
		/// <summary>
		/// Adds set-up and processing hours, 500 + 3500 = 4000. A zero sum throws, which keeps the
		/// later divisions by nutzungszeit away from zero when callers pass this result.
		/// </summary>
		public static decimal GetNutzungszeit(decimal rüstzeit, decimal bearbeitungszeit)
		{
			decimal nutzungszeit = rüstzeit + bearbeitungszeit;
			
			if (nutzungszeit == 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte etwas in die Felder der Rüstzeit oder " 
					+ "in die Felder der Bearbeitungszeit ein."));
			}
			
			return nutzungszeit;
		}
		#endregion
		
		#region "Abschreibung, Zinskosten, Instandhaltung, Raumkosten, Sonstiges" kalkulatorisch pro Jahr
		/// <summary>
		/// Spreads replacement cost minus scrap value over the imputed useful life and then over
		/// the yearly usage hours: (100000 − 10000) / 10 / 4000 = 2.25 per hour.
		/// </summary>
		public static decimal GetAbschreibungKalkulatorisch(decimal wiederbeschaffungskosten, 
			decimal schrottwert, int nutzungsdauerKalkulatorisch, decimal nutzungszeit)
		{
			// A zero replacement cost returns 0 before the scrap value is checked, so any scrap
			// value passes in that case.
			if (wiederbeschaffungskosten == 0)
			{
				return 0;
			}
			
			if (wiederbeschaffungskosten < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte Wiederbeschaffungskosten im positiven Bereich ein."));
			}
			
			if (schrottwert > wiederbeschaffungskosten)
			{
				throw new ArgumentException(Sprachtools.Translate("Ihr Schrottwert ist höher als Ihre Wiederbeschaffungskosten."));
			}
			
			if (schrottwert < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen Schrottwert im positiven Bereich ein."));
			}
			
			// A zero useful life returns 0 instead of dividing by it.
			if (nutzungsdauerKalkulatorisch == 0)
			{
				return 0;
			}
			
			if (nutzungsdauerKalkulatorisch < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte die kalkulatorische Nutzungsdauer im positiven Bereich ein."));
			}
			
			decimal abschreibungKalkulatorisch = (wiederbeschaffungskosten - schrottwert) / nutzungsdauerKalkulatorisch
				/ nutzungszeit;
			return abschreibungKalkulatorisch;
		}
		
		/// <summary>
		/// Charges interest on half the replacement cost, with zinssatz given in percent: 0.5 ×
		/// 100000 × 6 / 100 / 4000 = 0.75 per hour. A zero cost returns 0 before the rate is
		/// checked.
		/// </summary>
		public static decimal GetZinskostenKalkulatorisch(decimal wiederbeschaffungskosten, decimal zinssatz, decimal nutzungszeit)
		{
			if (wiederbeschaffungskosten == 0)
			{
				return 0;
			}
			
			if (wiederbeschaffungskosten < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte Wiederbeschaffungskosten im positiven Bereich ein."));
			}
			
			if (zinssatz < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen Zinssatz im positiven Bereich ein."));
			}
			
			decimal zinskostenKalkulatorisch = 0.5M * wiederbeschaffungskosten * zinssatz / 100 / nutzungszeit;
			return zinskostenKalkulatorisch;
		}
		
		/// <summary>
		/// Spreads yearly maintenance over the usage hours: 2000 / 4000 = 0.5.
		/// </summary>
		public static decimal GetInstandhaltungskosten(decimal instandhaltungskostenProJahr, decimal nutzungszeit)
		{
			if (instandhaltungskostenProJahr < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte Instandhaltungskosten im positiven Bereich ein."));
			}
			
			decimal instandhaltungskosten = instandhaltungskostenProJahr / nutzungszeit;
			return instandhaltungskosten;
		}
		
		/// <summary>
		/// Multiplies area by the space cost rate and by 12, then divides by usage hours: 20 × 10 ×
		/// 12 / 4000 = 0.6.
		/// </summary>
		public static decimal GetRaumkosten(decimal flächenbedarf, decimal raumkostensatz, decimal nutzungszeit)
		{
			if (flächenbedarf < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen Flächenbedarf im positiven Bereich ein."));
			}
			
			if (raumkostensatz < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte den Raumkostensatz im positiven Bereich ein."));
			}
			
			decimal raumkosten = flächenbedarf * raumkostensatz * 12 / nutzungszeit;
			return raumkosten;
		}
		
		/// <summary>
		/// Spreads other yearly fixed costs over the usage hours: 1000 / 4000 = 0.25.
		/// </summary>
		public static decimal GetSonstigeKostenFixeKosten(decimal sonstigeKostenProJahrFixeKosten, decimal nutzungszeit)
		{
			if (sonstigeKostenProJahrFixeKosten < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte sonstige Kosten im positiven Bereich ein."));
			}
			
			decimal sonstigeKostenFixeKosten = sonstigeKostenProJahrFixeKosten / nutzungszeit;
			return sonstigeKostenFixeKosten;
		}
		
		/// <summary>
		/// Adds the five imputed hourly parts. With the examples above, 2.25 + 0.75 + 0.5 + 0.6 +
		/// 0.25 = 4.35.
		/// </summary>
		public static decimal GetSummeKalkulatorisch(decimal abschreibungKalkulatorisch, decimal zinskostenKalkulatorisch,
			decimal instandhaltungskosten, decimal raumkosten,
			decimal sonstigeKostenFixeKosten)
		{
			decimal summeKalkulatorisch = abschreibungKalkulatorisch + zinskostenKalkulatorisch +
				instandhaltungskosten + raumkosten + sonstigeKostenFixeKosten;
			return summeKalkulatorisch;
		}
		#endregion
		
		#region "Abschreibung, Zinskosten, Instandhaltung, Raumkosten, Sonstiges" bilanziell pro Jahr
		/// <summary>
		/// Returns the remaining balance-sheet life in years. A zero life gives 0, a purchase year
		/// after the current year gives the full life, and more elapsed years than the life gives
		/// 0. A life of 8 with 3 elapsed years gives 5, and exactly 8 elapsed years gives 0 through
		/// the subtraction.
		/// </summary>
		public static int GetRestnutzungsdauer(int nutzungsdauerBilanziell, int aktuellesJahr, int anschaffungsjahr)
		{
			if (nutzungsdauerBilanziell == 0)
			{
				return 0;
			}
			
			if (nutzungsdauerBilanziell < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte die bilanzielle Nutzungsdauer im positiven Bereich ein."));
			}
			
			if (anschaffungsjahr > aktuellesJahr)
			{
				return nutzungsdauerBilanziell;
			}
			
			if (aktuellesJahr - anschaffungsjahr > nutzungsdauerBilanziell)
			{
				return 0;
			}
			
			int restnutzungsdauer = nutzungsdauerBilanziell - (aktuellesJahr - anschaffungsjahr);
			return restnutzungsdauer;
		}
		
		/// <summary>
		/// Unlike the imputed variant, no scrap value is subtracted, and the life is a decimal:
		/// 80000 / 8 / 4000 = 2.5 per hour. The life is checked before the cost, so a zero life
		/// returns 0 even for a negative cost.
		/// </summary>
		public static decimal GetAbschreibungBilanziell(decimal anschaffungskosten,
			decimal nutzungsdauerBilanziell, decimal nutzungszeit)
		{
			if (nutzungsdauerBilanziell == 0)
			{
				return 0;
			}
			
			if (nutzungsdauerBilanziell < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte die bilanzielle Nutzungsdauer im positiven Bereich ein."));
			}
			
			if (anschaffungskosten == 0)
			{
				return 0;
			}
			
			if (anschaffungskosten < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte Anschaffungskosten im positiven Bereich ein."));
			}
			
			decimal abschreibungBilanziell = anschaffungskosten / nutzungsdauerBilanziell / nutzungszeit;
			return abschreibungBilanziell;
		}
		
		/// <summary>
		/// Applies the same half-value interest rule to the acquisition cost: 0.5 × 80000 × 6 / 100
		/// / 4000 = 0.6.
		/// </summary>
		public static decimal GetZinskostenBilanziell(decimal anschaffungskosten, decimal zinssatz, decimal nutzungszeit)
		{
			if (anschaffungskosten == 0)
			{
				return 0;
			}
			
			if (anschaffungskosten < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte Anschaffungskosten im positiven Bereich ein."));
			}
			
			if (zinssatz < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen Zinssatz im positiven Bereich ein."));
			}
			
			decimal zinskostenBilanziell = 0.5M * anschaffungskosten * zinssatz / 100 / nutzungszeit;
			return zinskostenBilanziell;
		}
		
		/// <summary>
		/// Raumkosten comes before instandhaltungskosten here, the reverse of
		/// GetSummeKalkulatorisch, so positional callers must follow each signature.
		/// </summary>
		public static decimal GetSummeBilanziell(decimal abschreibungBilanziell, decimal zinskostenBilanziell,
			decimal raumkosten, decimal instandhaltungskosten, decimal sonstigeKostenFixeKosten)
		{
			decimal summeBilanziell = abschreibungBilanziell + zinskostenBilanziell + raumkosten +
				instandhaltungskosten + sonstigeKostenFixeKosten;
			return summeBilanziell;
		}
		#endregion
		
		#region "Energiekosten und variable Kosten"
		/// <summary>
		/// Multiplies consumption by price, for example 10 × 0.3 = 3. The processing-time variant
		/// below works the same way.
		/// </summary>
		public static decimal GetEnergiekostenRüstzeit(decimal stromverbrauchRüstzeit, decimal stromkosten)
		{
			if (stromverbrauchRüstzeit < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			
			if (stromkosten < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			
			decimal energiekostenRüstzeit = stromverbrauchRüstzeit * stromkosten;
			return energiekostenRüstzeit;
		}
		
		public static decimal GetEnergiekostenBearbeitungszeit(decimal stromverbrauchBearbeitungszeit, decimal stromkosten)
		{
			if (stromverbrauchBearbeitungszeit < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			
			if (stromkosten < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			
			decimal energiekostenBearbeitungszeit = stromverbrauchBearbeitungszeit * stromkosten;
			return energiekostenBearbeitungszeit;
		}
		
		/// <summary>
		/// Only the other costs are checked for sign, and the energy part is taken as passed.
		/// </summary>
		public static decimal GetVariableKostenRüstzeit(decimal energiekostenRüstzeit,
			decimal sonstigeKostenRüstzeit)
		{
			if (sonstigeKostenRüstzeit < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			
			decimal variableKostenRüstzeit = energiekostenRüstzeit + sonstigeKostenRüstzeit;
			return variableKostenRüstzeit;
		}
		
		public static decimal GetVariableKostenBearbeitungszeit(decimal energiekostenBearbeitungszeit,
			decimal sonstigeKostenBearbeitungszeit)
		{
			if (sonstigeKostenBearbeitungszeit < 0)
			{
				throw new ArgumentException(Sprachtools.Translate("Tragen Sie bitte einen positiven Wert ein."));
			}
			
			decimal variableKostenBearbeitungszeit = energiekostenBearbeitungszeit + sonstigeKostenBearbeitungszeit;
			return variableKostenBearbeitungszeit;
		}
		#endregion
		
		#region "Maschinenstundensatz"
		/// <summary>
		/// The fixed hourly sum is the same for set-up and processing. The four rates differ only
		/// in which sum and which variable costs they add, for example 4.35 + 3.5 = 7.85.
		/// </summary>
		public static decimal GetMaschinenstundensatzRüstzeitKalkulatorisch(decimal summeKalkulatorisch,
			decimal variableKostenRüstzeit)
		{
			decimal maschinenstundensatzRüstzeitKalkulatorisch = summeKalkulatorisch + variableKostenRüstzeit;
			return maschinenstundensatzRüstzeitKalkulatorisch;
		}
		
		public static decimal GetMaschinenstundensatzRüstzeitBilanziell(decimal summeBilanziell,
			decimal variableKostenRüstzeit)
		{
			decimal maschinenstundensatzRüstzeitBilanziell = summeBilanziell + variableKostenRüstzeit;
			return maschinenstundensatzRüstzeitBilanziell;
		}
		
		public static decimal GetMaschinenstundensatzBearbeitungszeitKalkulatorisch(decimal summeKalkulatorisch,
			decimal variableKostenBearbeitungszeit)
		{
			decimal maschinenstundensatzBearbeitungszeitKalkulatorisch = summeKalkulatorisch + variableKostenBearbeitungszeit;
			return maschinenstundensatzBearbeitungszeitKalkulatorisch;
		}
		
		public static decimal GetMaschinenstundensatzBearbeitungszeitBilanziell(decimal summeBilanziell,
			decimal variableKostenBearbeitungszeit)
		{
			decimal maschinenstundensatzBearbeitungszeitBilanziell = summeBilanziell + variableKostenBearbeitungszeit;
			return maschinenstundensatzBearbeitungszeitBilanziell;
		}
		#endregion
		
		#region "Maschinenminutensatz"
		/// <summary>
		/// Divides the hourly rate by 60: 7.85 / 60 ≈ 0.1308. The other three minute rates work the
		/// same way.
		/// </summary>
		public static decimal GetMaschinenminutensatzRüstzeitKalkulatorisch(decimal maschinenstundensatzRüstzeitKalkulatorisch)
		{
			decimal maschinenminutensatzRüstzeitKalkulatorisch = maschinenstundensatzRüstzeitKalkulatorisch / 60;
			return maschinenminutensatzRüstzeitKalkulatorisch;
		}
		
		public static decimal GetMaschinenminutensatzRüstzeitBilanziell(decimal maschinenstundensatzRüstzeitBilanziell)
		{
			decimal maschinenminutensatzRüstzeitBilanziell = maschinenstundensatzRüstzeitBilanziell / 60;
			return maschinenminutensatzRüstzeitBilanziell;
		}
		
		public static decimal GetMaschinenminutensatzBearbeitungszeitKalkulatorisch(decimal maschinenstundensatzBearbeitungszeitKalkulatorisch)
		{
			decimal maschinenminutensatzBearbeitungszeitKalkulatorisch = maschinenstundensatzBearbeitungszeitKalkulatorisch / 60;
			return maschinenminutensatzBearbeitungszeitKalkulatorisch;
		}
		
		public static decimal GetMaschinenminutensatzBearbeitungszeitBilanziell(decimal maschinenstundensatzBearbeitungszeitBilanziell)
		{
			decimal maschinenminutensatzBearbeitungszeitBilanziell = maschinenstundensatzBearbeitungszeitBilanziell / 60;
			return maschinenminutensatzBearbeitungszeitBilanziell;
		}
		#endregion
	}
}
