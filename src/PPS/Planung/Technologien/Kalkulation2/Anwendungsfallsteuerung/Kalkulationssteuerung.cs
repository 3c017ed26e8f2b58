/*
 * Static helpers for the calculation dialogs. The tier overload of KalkulationVorbereiten builds
 * one calculation object per tier quantity and marks each as a pre-calculation. It also sets that
 * object's quantity and has the technology fill in its overhead bases. KalkulationDurchführen then
 * runs every object in that collection, so preparation must come first. GetZuschlagssätze reads
 * the overhead rates from the cost areas table, independent of the other methods.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using PPS;
using PPS.Enumerations;
using PPS.Planung.Technologien.Kalkulation2.Dialogsteuerung;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using PPS.Planung.Technologien.Kalkulation2.Collections;
using PPS.Planung.Technologien.Kalkulation2;


namespace PPS.Planung.Technologien.Kalkulation2.Anwendungsfallsteuerung
{
	/// <summary>
	/// Zwischenschicht zur Kommunikation der Dialog-Klassen miteinander.
	/// </summary>
	public abstract class Kalkulationssteuerung
	{

        public Kalkulationssteuerung()
		{
		}
        /// <summary>
	    /// Kalkulationsobjekt-Collection für Schrittweiten-Berechnung erstellen (für den KalkulationsForm-Dialog).
	    /// </summary>
	    public static KalkMengStaffelCollection KalkulationVorbereiten(Auswahldaten auswahldaten, Technologie technologie, 
		    Schrittweitencollection schrittweitenCollection)
	    {
		    KalkMengStaffelCollection kalkulationsobjektCollection = new KalkMengStaffelCollection();
            KalkulationK kalkulationsobjekt;
            WertEinheit mengeAb;

		    foreach(Staffelmenge staffelMenge in schrittweitenCollection)
		    {
                // Each tier gets its own object from the factory, so the results of one tier are
                // not stored on another.
                kalkulationsobjekt = KalkulationsFactory.CreateKalkObjekt(auswahldaten);
      
                kalkulationsobjekt.Auswahldaten.Kalkulationszeitbezug = Kalkulationszeitbezug.Vorkalkulation;
			
                // The tier quantity takes the lot-size unit, so tier 500 with a lot size in pieces
                // becomes 500 pieces.
                mengeAb = new WertEinheit(staffelMenge.Menge, technologie.Losgröße.AktEinheit);
                kalkulationsobjekt.MengeAb = mengeAb;

                // Runs after MengeAb is assigned, so the technology is called with this tier's
                // quantity already set on the object.
                technologie.GetZuschlagsgrundlagenSEK(kalkulationsobjekt);
                
                kalkulationsobjektCollection.Add(kalkulationsobjekt);
		    }
		    // An empty tier collection yields an empty calculation collection, not null.
		    return kalkulationsobjektCollection;
	    }

        public static Zuschlagssatz[] GetZuschlagssätze()
        {
            string select =
                "SELECT Nummer,aBezeichnung,fpGKF FROM kostenbereich order by nummer asc";
            
            FenvitoDataTable zdt = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, select);

            // The array is sized from RowCount and filled in ascending Nummer order; Nummer is
            // read but not stored.
            Zuschlagssatz[] zuschlagssätze = new Zuschlagssatz[zdt.RowCount];
            int i=0;

            // The loop walks the rows with Next until EOF; with no cost areas it ends at once and
            // an empty array is returned.
            while (!zdt.EOF)
            {
                zdt.GetInt32("Nummer");
                decimal satz = zdt.GetDecimal("fpGKF");
                string bezeichnung = zdt.GetString("aBezeichnung");
                
                Zuschlagssatz zuschlag = new Zuschlagssatz();
                zuschlag.Bezeichnung = bezeichnung;
                zuschlag.Satz = satz;

                zuschlagssätze[i++] = zuschlag;
                zdt.Next();
            }
                        return zuschlagssätze;

        }


        /// <summary>
        /// Delegates to the technology; this is the same call the tier preparation makes for each
        /// tier.
        /// </summary>
        public static void GetZuschlagsgrundlagen(KalkulationK kalk, Technologie tech)
        {
            tech.GetZuschlagsgrundlagenSEK(kalk);
        }

        /// <summary>
        /// Unlike the tier overload, it sets no time reference, quantity or overhead bases, so the
        /// object comes back exactly as the factory built it.
        /// </summary>
        public static KalkulationK KalkulationVorbereiten(Auswahldaten auswahldaten, 
            PPS.Fertigungsaufträge.Fertigungsauftrag fertigungsauftrag)
        {
            return KalkulationsFactory.CreateKalkObjekt(auswahldaten);
        }

        /// <summary>
        /// Runs the calculation for every tier in collection order; no tier depends on another.
        /// </summary>
        public static void KalkulationDurchführen(KalkMengStaffelCollection kalkMengStaffelCollection)
        {
            foreach(KalkulationK kalk in kalkMengStaffelCollection)
            {
                kalk.Kalkulieren();
            }

        }

        public static void KalkulationSpeichern(int erzeugnisID, KalkulationK kalkulation)
        {
        }

        public static void KalkulationLaden(int erzeugnisID)
        {
        }
        
    }
}
