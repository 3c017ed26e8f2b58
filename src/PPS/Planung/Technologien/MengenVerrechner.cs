using System;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Planung.Arbeitsgänge;


namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Dient zur Errechung der einzelnen Soll- und Restmengen aller Arbeitsgänge im System.
	/// </summary>
	public abstract class MengenVerrechner
	{
		/// <summary>
		/// Errechnung der Sollmenge von Material-Technik-Komponenten in Technologien.
		/// Für den Modus: Originalmengen.
		/// </summary>
		/// <param name="TechLosgröße">Operand1</param>
		/// <param name="MengeTechnologie">Operand2</param>
		/// <param name="AGBenötigteMenge">Operand3</param>
		/// <returns>Errechnete Sollmenge von Material-Technik-Komp.</returns>
		public static WertEinheit OriginSollMengeBerechnen(WertEinheit TechLosgröße, WertEinheit MengeTechnologie,
			WertEinheit AGBenötigteMenge)
		{
			// Returns null, rather than throwing, as soon as any operand is null. Unlike the
			// decimal variants, it does no unit-category check.
			WertEinheit rueckgabewert = null;
			WertEinheit tempWertEinheit = null;

			if (TechLosgröße != null && MengeTechnologie != null && AGBenötigteMenge != null)
			{
				// The technology quantity per lot scales the quantity the work step needs. For
				// example, 200 / 100 = 2, so a need of 3 gives 6.
				tempWertEinheit = MengeTechnologie / TechLosgröße;
				rueckgabewert   = AGBenötigteMenge * tempWertEinheit.Wert;
			}
			return rueckgabewert;
		}


		/// <summary>
		/// Errechnung der Sollmenge des vorhandenen Arbeitsgangs.
		/// Es wird auf die nächste ganze Zahl aufgerundet.
		/// </summary>
		/// <param name="TechLosgröße">Losgröße des Arbeitsgangs.</param>
		/// <param name="MengeTechnologie">Menge der Technologie.</param>
		/// <param name="AGBearbeitungsmenge">Bearbeitungsmenge des Arbeitsgangs.</param>
		/// <param name="AGBenötigteMenge">Durch den Arbeitsgang benötigte Anzahl.</param>
		/// <param name="agMengeFix">Fixer Mengenanteil vom Arbeitsgang, welcher nicht skaliert wird.</param>
		/// <param name="aufrunden">Soll aufgerundet werden.</param>
		/// <returns>Die errechneten Soll-Stückzahl.</returns>
		public static decimal OriginalArbeitsgangSollMengeBerechnen(WertEinheit TechLosgröße,
			WertEinheit MengeTechnologie, WertEinheit AGBearbeitungsmenge, WertEinheit AGBenötigteMenge,
			decimal agMengeFix, bool aufrunden)
		{
			// Any missing operand leads to the ApplicationException at the end instead of a
			// result.
			if (TechLosgröße != null && MengeTechnologie != null && AGBearbeitungsmenge != null && 
				AGBenötigteMenge != null)
			{
				// Only the lot size and the technology quantity must share a unit category. The
				// two work-step quantities are divided without this check.
				if (TechLosgröße.AktEinheit.Kategorie != MengeTechnologie.AktEinheit.Kategorie)
				{
					throw new InvalidOperationException(Sprachtools.Translate("Die herzustellende Menge besitzt " + 
						"eine andere Einheit als die Losgröße der Technologie!"));
				}		
				
				decimal quotientStd = WertEinheit.Dividieren(MengeTechnologie, TechLosgröße, false, false);
				decimal sollAg = WertEinheit.Dividieren(AGBenötigteMenge, AGBearbeitungsmenge, false, false);

				// The fixed share is added after scaling, so it does not grow with the lot. For
				// example, 200/100 = 2 and 3/2 = 1.5, so 2 * 1.5 + 1 = 4.
				decimal ergebnis = quotientStd * sollAg + agMengeFix;

				if (aufrunden)
				{
					// Rounding goes through double, so the decimal result is converted there and
					// back.
					ergebnis = (decimal)Math.Ceiling((double)ergebnis);
				}
				else
				{
					ergebnis = (decimal)Math.Floor((double)ergebnis);
				}
				return ergebnis;
			}			

			throw new ApplicationException(Sprachtools.Translate("Eine Werteinheit ist nicht initialisiert!"));
		}

		/// <summary>
		/// Errechnung der Sollmenge von Material-Technik-Komponenten in Technologien.
		/// Auf einen Nachkommaanteil wird aufgerundet.
		/// Für den Modus: Mehrmengen.
		/// </summary>
		/// <param name="TechLosgröße">Operand1</param>
		/// <param name="MengeTechnologie">Operand2</param>
		/// <param name="AGBenötigteMenge">Operand3</param>
		/// <param name="Ausschuss">Operand4</param>
		/// <param name="ausschussQuote">Operand5</param>
		/// <returns>Errechnete Sollmenge von Material-Technik-Komp.</returns>
		public static WertEinheit SollMengeBerechnen(WertEinheit TechLosgröße, WertEinheit MengeTechnologie,
			WertEinheit AGBenötigteMenge, WertEinheit Ausschuss, decimal ausschussQuote)
		{
			WertEinheit rueckgabewert = null;
			WertEinheit tempWertEinheit = null;

			if (TechLosgröße != null && MengeTechnologie != null && AGBenötigteMenge != null)
			{
				tempWertEinheit = MengeTechnologie / TechLosgröße;
				rueckgabewert   = AGBenötigteMenge * tempWertEinheit.Wert;

				// The fixed scrap is converted into the unit of the computed quantity so that
				// CalcSollMenge adds like to like. Ausschuss must be non-null here.
				WertEinheit tmpAusschuss= Ausschuss.ConvertTo(rueckgabewert.AktEinheit, true);

				rueckgabewert.Wert = CalcSollMenge(rueckgabewert.Wert, tmpAusschuss.Wert, ausschussQuote);
			}
			
			return rueckgabewert;
		}

		/// <summary>
		/// Errechnung der Sollmenge des vorhandenen Arbeitsgangs.
		/// Es wird auf die nächste ganze Zahl aufgerundet.
		/// Für den Modus: Originalmengen.
		/// </summary>
		/// <param name="TechLosgröße">Losgröße des Arbeitsgangs.</param>
		/// <param name="MengeTechnologie">Menge der Technologie.</param>
		/// <param name="AGBearbeitungsmenge">Bearbeitungsmenge des Arbeitsgangs.</param>
		/// <param name="AGBenötigteMenge">Durch den Arbeitsgang benötigte Anzahl.</param>
		/// <param name="agMengeFix">Fixer Mengenanteil vom Arbeitsgang, welcher nicht skaliert wird.</param>
		/// <param name="Ausschuss">Ausschuss des Arbeitsgangs als fester Wert.</param>
		/// <param name="ausschussQuote">Ausschuss des Arbeitsgangs als prozentueller Wert.</param>
		/// <param name="aufrunden">Soll aufgerundet werden.</param>
		/// <returns>Die errechneten Soll-Stückzahl.</returns>
		public static decimal ArbeitsgangSollMengeBerechnen(WertEinheit TechLosgröße, WertEinheit MengeTechnologie,
			WertEinheit AGBearbeitungsmenge, WertEinheit AGBenötigteMenge, decimal agMengeFix,
			WertEinheit Ausschuss, decimal ausschussQuote, bool aufrunden)
		{
			if (TechLosgröße != null && MengeTechnologie != null && AGBearbeitungsmenge != null && 
				AGBenötigteMenge != null)
			{
				if (TechLosgröße.AktEinheit.Kategorie != MengeTechnologie.AktEinheit.Kategorie)
				{
					throw new InvalidOperationException(Sprachtools.Translate("Die herzustellende Menge besitzt " + 
						"eine andere Einheit als die Losgröße der Technologie!"));
				}		
				
				decimal quotientStd = WertEinheit.Dividieren(MengeTechnologie, TechLosgröße, false, false);
				decimal sollAg = WertEinheit.Dividieren(AGBenötigteMenge, AGBearbeitungsmenge, false, false);

				// The Ausschuss and ausschussQuote parameters do not enter this result. Only the
				// scaled quantity plus the fixed share is rounded.
				decimal ergebnis = quotientStd * sollAg + agMengeFix;

				if (aufrunden)
				{
					ergebnis = (decimal)Math.Ceiling((double)ergebnis);
				}
				else
				{
					ergebnis = (decimal)Math.Floor((double)ergebnis);
				}
				return ergebnis;
			}			

			throw new ApplicationException(Sprachtools.Translate("Eine Werteinheit ist nicht initialisiert!"));
		}

		/// <summary>
		/// Errechnung der Sollmenge des vorhandenen Arbeitsgangs.
		/// Es wird auf die nächste ganze Zahl aufgerundet.
		/// Für den Modus: Mehrmengen.
		/// </summary>
		/// <param name="TechLosgröße">Losgröße des Arbeitsgangs.</param>
		/// <param name="MengeTechnologie">Menge der Technologie.</param>
		/// <param name="AGBearbeitungsmenge">Bearbeitungsmenge des Arbeitsgangs.</param>
		/// <param name="AGBenötigteMenge">Durch den Arbeitsgang benötigte Anzahl.</param>
		/// <param name="agMengeFix">Fixer Mengenanteil vom Arbeitsgang, welcher nicht skaliert wird.</param>
		/// <param name="Ausschuss">Ausschuss des Arbeitsgangs als fester Wert.</param>
		/// <param name="ausschussQuote">Ausschuss des Arbeitsgangs als prozentueller Wert.</param>
		/// <param name="aufrunden">Soll aufgerundet werden.</param>
		/// <returns>Die errechneten Soll-Stückzahl.</returns>
		public static decimal ArbeitsgangSollMehrMengeBerechnen(WertEinheit TechLosgröße, WertEinheit MengeTechnologie,
			WertEinheit AGBearbeitungsmenge, WertEinheit AGBenötigteMenge, decimal agMengeFix,
			WertEinheit Ausschuss, decimal ausschussQuote, bool aufrunden)
		{
			if (TechLosgröße != null && MengeTechnologie != null && AGBearbeitungsmenge != null && 
				AGBenötigteMenge != null)
			{
				if (TechLosgröße.AktEinheit.Kategorie != MengeTechnologie.AktEinheit.Kategorie)
				{
					throw new InvalidOperationException(Sprachtools.Translate("Die herzustellende Menge besitzt " + 
						"eine andere Einheit als die Losgröße der Technologie!"));
				}		
				
				decimal quotientStd = WertEinheit.Dividieren(MengeTechnologie, TechLosgröße, false, false);
				decimal sollAg = WertEinheit.Dividieren(AGBenötigteMenge, AGBearbeitungsmenge, false, false);

				decimal ergebnis = quotientStd * sollAg + agMengeFix;

				// The fixed scrap is converted to the unit of the needed quantity and then added
				// as a plain number. For example, 4 + 1 scrap = 5.
				WertEinheit tmpAusschuss= Ausschuss.ConvertTo(AGBenötigteMenge.AktEinheit, true);

				ergebnis+= tmpAusschuss.Wert;

				// The percentage applies to the quantity after the fixed scrap is added, and only
				// when it is positive. For example, 5 * 1.10 = 5.5, which rounds up to 6 or down
				// to 5.
				if (ausschussQuote > 0)
				{
					ergebnis = (1.0m + ausschussQuote / 100.0m) * ergebnis;
				}

				if (aufrunden)
				{
					ergebnis = (decimal)Math.Ceiling((double)ergebnis);
				}
				else
				{
					ergebnis = (decimal)Math.Floor((double)ergebnis);
				}
				return ergebnis;
			}			

			throw new ApplicationException(Sprachtools.Translate("Eine Werteinheit ist nicht initialisiert!"));
		}

		/// <summary>
		/// Target quantity including scrap. The fixed scrap is added first, then the percentage is
		/// applied, and the result is always rounded up. For example, (10 + 2) * 1.05 = 12.6,
		/// giving 13.
		/// </summary>
		public static decimal CalcSollMenge(decimal mengeAGSoll, decimal ausschuss, decimal ausschussQuote)
		{
			mengeAGSoll+= ausschuss;

			if (ausschussQuote > 0)
			{
				mengeAGSoll = (1.0m + ausschussQuote / 100.0m) * mengeAGSoll;
			}
			
			return Math.Ceiling(mengeAGSoll);
		}

		/// <summary>
		/// Errechnung der Restmenge von Material-Technik-Komponenten in Technologien.
		/// </summary>
		/// <param name="TechLosgröße">Operand1</param>
		/// <param name="MengeTechnologie">Operand2</param>
		/// <param name="AGBenötigteMenge">Operand3</param>
		/// <param name="Ausschuss">Operand4</param>
		/// <param name="ausschussQuote">Operand5</param>
		/// <returns>Errechnete Restmenge von Material-Technik-Komp.</returns>
		public static WertEinheit RestMengeBerechnen(WertEinheit TechLosgröße, WertEinheit MengeTechnologie,
			WertEinheit AGBenötigteMenge, WertEinheit Ausschuss, decimal ausschussQuote)
		{
			WertEinheit rueckgabewert = null;
			WertEinheit tempWertEinheit = null;

			if (TechLosgröße != null && MengeTechnologie != null && AGBenötigteMenge != null)
			{
				tempWertEinheit = MengeTechnologie / TechLosgröße;
				rueckgabewert   = AGBenötigteMenge * tempWertEinheit.Wert;

				// The same conversion as in SollMengeBerechnen, but the scrap is subtracted
				// through CalcRestMenge.
				WertEinheit tmpAusschuss = Ausschuss.ConvertTo(rueckgabewert.AktEinheit, true);

				rueckgabewert.Wert = CalcRestMenge(rueckgabewert.Wert, tmpAusschuss.Wert, ausschussQuote);
			}
			
			return rueckgabewert;
		}

		/// <summary>
		/// Remaining quantity after scrap. The fixed scrap is subtracted, the result is clamped at
		/// zero, the percentage is taken off, and the result is always rounded down. For example,
		/// (10 - 2) * 0.95 = 7.6 gives 7, and 10 - 12 gives 0.
		/// </summary>
		public static decimal CalcRestMenge(decimal mengeAGSoll, decimal ausschuss, decimal ausschussQuote)
		{
			mengeAGSoll -= ausschuss;

			if (mengeAGSoll < 0)
			{
				mengeAGSoll = 0;
			}

			if (ausschussQuote > 0)
			{
				mengeAGSoll = (1.0m - ausschussQuote / 100.0m) * mengeAGSoll;
			}

			return Math.Floor(mengeAGSoll);
		}
	}
}
