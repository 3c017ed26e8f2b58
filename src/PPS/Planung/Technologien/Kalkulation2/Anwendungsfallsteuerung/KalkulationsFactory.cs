/*
 * Chooses the concrete KalkulationK subclass for a calculation and attaches the given Auswahldaten
 * to the new object. The choice depends on the basis (Vollkosten or Teilkosten) and the procedure
 * (Einstufig, Mehrstufig, Differenziert or Maschine) stored in those Auswahldaten. The class is
 * abstract and its only member is static, so callers use KalkulationsFactory.CreateKalkObjekt
 * without creating an instance.
 */
using System;
using Enumerations = PPS.Enumerations;

namespace PPS.Planung.Technologien.Kalkulation2.Anwendungsfallsteuerung
{
	/// <summary>
	/// Zusammenfassung für KalkulationsFactory.
	/// </summary>
	public abstract class KalkulationsFactory
	{
		/// <summary>
		/// Tests the basis and procedure pairs in order and creates the type of the first match.
		/// For example, Teilkosten with Differenziert gives DifferenzierteZuschlagskalkulationTK,
		/// and Vollkosten with Mehrstufig gives MehrstufigeZuschlagskalkulationVK. A null argument
		/// throws InvalidOperationException with a translated message.
		/// </summary>
		public static PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.KalkulationK 
			CreateKalkObjekt(Auswahldaten auswahldaten)
		{
			PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.KalkulationK kalkulation = null;
			// Checked before any property of auswahldaten is read.
			if(auswahldaten == null) 
			{
				throw new System.InvalidOperationException(Fenvito.Globalization.Sprachtools.Translate("Keine Erzeugung ohne Auswahldaten möglich"));
			}
				// Kalkulationsverfahren und Kalkulationsbasis kombinierbar.
			if( ( auswahldaten.Kalkulationsbasis == Enumerations.KalkBasis.Vollkosten )
				&& ( auswahldaten.Kalkulationsverfahren == Enumerations.Kalkulationsverfahren.Einstufig))
			{
				kalkulation = new 
					PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.EinstufigeZuschlagskalkulationVK();
			}
				// Kalkulationsverfahren und Kalkulationsbasis kombinierbar.
			else if ( ( auswahldaten.Kalkulationsbasis == Enumerations.KalkBasis.Teilkosten )
				&& ( auswahldaten.Kalkulationsverfahren == Enumerations.Kalkulationsverfahren.Einstufig))
			{
				kalkulation = new 
					PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.EinstufigeZuschlagskalkulationTK();
			}
				// Kalkulationsverfahren und Kalkulationsbasis kombinierbar.
			else if (( auswahldaten.Kalkulationsbasis == Enumerations.KalkBasis.Vollkosten )
				&& ( auswahldaten.Kalkulationsverfahren == Enumerations.Kalkulationsverfahren.Mehrstufig ))
			{
				kalkulation = new 
					PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationVK();
			}
				// Kalkulationsverfahren und Kalkulationsbasis kombinierbar.
			else if ((auswahldaten.Kalkulationsbasis == Enumerations.KalkBasis.Teilkosten )
				&& ( auswahldaten.Kalkulationsverfahren == Enumerations.Kalkulationsverfahren.Mehrstufig ))
			{
				kalkulation = new 
					PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationTK();
			}
			
				// Kalkulationsverfahren und Kalkulationsbasis kombinierbar.
			else if ( ( auswahldaten.Kalkulationsbasis == Enumerations.KalkBasis.Vollkosten  )
				&& ( auswahldaten.Kalkulationsverfahren == Enumerations.Kalkulationsverfahren.Differenziert))
			{
				kalkulation = new 
					PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationVK();
			}
				// Kalkulationsverfahren und Kalkulationsbasis kombinierbar.
			else if ( ( auswahldaten.Kalkulationsbasis == Enumerations.KalkBasis.Teilkosten )
				&& ( auswahldaten.Kalkulationsverfahren == Enumerations.Kalkulationsverfahren.Differenziert ))
			{
				kalkulation = new 
					PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationTK();
			}
				// Kalkulationsverfahren und Kalkulationsbasis kombinierbar.
			else if ( ( auswahldaten.Kalkulationsbasis == Enumerations.KalkBasis.Vollkosten )
					&& ( auswahldaten.Kalkulationsverfahren == Enumerations.Kalkulationsverfahren.Maschine ) )
			{
				// Both Maschine branches create MehrstufigeZuschlagskalkulationTK, whichever basis
				// is chosen.
				kalkulation = new 
					PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationTK();
			}
			else if( ( auswahldaten.Kalkulationsbasis == Enumerations.KalkBasis.Teilkosten )
					&& ( auswahldaten.Kalkulationsverfahren == Enumerations.Kalkulationsverfahren.Maschine ) )
			{
				kalkulation = new 
					PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationTK();
			}

			// If no branch matched, kalkulation is still null here and this assignment throws
			// NullReferenceException; otherwise the returned object carries the given
			// Auswahldaten.
			kalkulation.Auswahldaten = auswahldaten;
			return kalkulation;
		}
	}
}
