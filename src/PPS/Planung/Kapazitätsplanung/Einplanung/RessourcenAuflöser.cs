using System;
using System.Collections;
using PPS.Data;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Ressourcen;
using PPS.Ressourcen.Pool;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;

namespace PPS.Planung.Kapazitätsplanung.Einplanung {
    /// <summary>
    /// Löst Ressourcen auf
    /// </summary>
    public class RessourcenAuflöser {
 
        // ACHTUNG !!!
        // Maschinenpools haben eine Sonderstellung: Sie können zusätzliche Maschinen
        // enthalten. Dies wird hier berücksichtigt

        /// <summary>
        /// Löst die benutzten Ressourcen auf. Ausgegeben wird eine Arraylist von Ressourcen
        /// </summary>
        public static System.Collections.ArrayList RessourcenAuflösen( ArrayList ressourcen, DateTime verfügbarkeitsdatum, int minuten, Planungstyp richtung, bool poolsIgnorieren ) {
            ArrayList output = new ArrayList();

            foreach( EigenleistungRessourcen elr in ressourcen ) {
                // Worker, machine and tool entries pass through unchanged. Other structure
                // types are silently skipped.
                switch( elr.Ressource.StrukturTyp ) {
                    case StrukturTyp.Arbeitskraft:
                        output.Add( elr.Ressource );
                        break;

                    case StrukturTyp.ArbeitskraftGruppe:	//Gruppe
                        // A group contributes one entry per member still active at the given date,
                        // or nothing if all members have left.
                        output.AddRange( ArbeitskraftgruppeAuflösen( elr, verfügbarkeitsdatum ) );
                        break;

                    case StrukturTyp.LohnPool:	//Pool
                        if( !poolsIgnorieren ) {
                            // With poolsIgnorieren set, both pool kinds add nothing, and only
                            // fixed resources and group members are returned. Only forward
                            // planning passes true for the direction.
                            output.Add( PoolAuflösen( elr, verfügbarkeitsdatum, minuten, ( richtung == Planungstyp.vorwärts ) ) );
                        }
                        break;

                    case StrukturTyp.Maschine:	//Maschine
                        output.Add( elr.Ressource );
                        break;

                    case StrukturTyp.MaschinenPool:	//Pool
                        if( !poolsIgnorieren ) {
                            output.Add( PoolAuflösen( elr, verfügbarkeitsdatum, minuten, ( richtung == Planungstyp.vorwärts ) ) );
                        }
                        break;

                    case StrukturTyp.Werkzeug:	//Werkzeug
                        output.Add( elr.Ressource );
                        break;
                }
            }

            // Pool resolution can add null entries, which are dropped here so callers get only
            // real resources. Iterating backwards keeps the indexes valid while RemoveAt shifts
            // later items down.
            for( int i = ( output.Count - 1 ); i >= 0; i-- ) {
                if( output[i] == null ) {
                    output.RemoveAt( i );
                };
            }
            // Keeps null picks out of the shared list so the RessourcenHeaderID comparison in
            // PoolAuflösen never meets a null entry.
            for( int i = ( maschinen_aus_pools.Count - 1 ); i >= 0; i-- ) {
                if( maschinen_aus_pools[i] == null ) {
                    maschinen_aus_pools.RemoveAt( i );
                };
            }

            return output;
        }

        /// <summary>
        /// Extrahiert die Gruppenmitglieder einer Gruppe, die für die Planung verfügbar sind
        /// </summary>
        /// <param name="elr">die EigenleistungRessourcen</param>
        /// <param name="startZeit">Die Datums-uhrzeit des Ressourceneinsatzes</param>
        /// <returns>Eine ArrayList mit den Gruppenmitgliedern</returns>
        private static ArrayList ArbeitskraftgruppeAuflösen( EigenleistungRessourcen elr, DateTime startZeit ) {
            ArrayList memberGroups = new ArrayList( );

            PPS.Ressourcen.ArbeitskraftGruppe ressource = elr.Ressource as ArbeitskraftGruppe;

            foreach( PPS.Ressourcen.Arbeitskraft Einzelperson in ressource.ArbeitskraftListe ) {
                // Members who have left as of startZeit are excluded, so the same group can yield
                // different members for different dates.
                if( !PPS.Ressourcen.Arbeitskraft.ArbeitskraftAusgeschieden( Einzelperson.ID, startZeit ) ) {
                    memberGroups.Add( Einzelperson );
                }
            }

            return memberGroups;
        }

        /// <summary>
        /// Ermittelt das Pool-Mitglied, das für die Planung verwendet wird
        /// </summary>
        /// <param name="elr">die EigenleistungRessourcen</param>
        /// <param name="verfügbarkeitsdatum">Die Datums-uhrzeit des Ressourceneinsatzes</param>
        /// <param name="minuten">Wieviel Zeit belegt wird</param>
        /// <param name="vorwärts">Ob vorwärts oder rückwärts geplant wird</param>
        /// <returns>Das gefundene Pool-Mitglied</returns>
        private static IRessourcenInterface PoolAuflösen( EigenleistungRessourcen elr, DateTime verfügbarkeitsdatum, int minuten, bool vorwärts ) {
            // Machine pools check the shared list first, so a machine already picked from any pool
            // is reused when this pool's members contain the same RessourcenHeaderID, and the pool
            // is not resolved to a second machine. The outer loop follows the order in which
            // machines were added.
            if( elr.Ressource.StrukturTyp == StrukturTyp.MaschinenPool && maschinen_aus_pools.Count != 0 ) {
                //Prüfe, ob schon eine nutzbare Maschine in Maschinen_aus_pools ist
                foreach( IRessourcenInterface maschine_aus_pool in maschinen_aus_pools ) {
                    foreach( IRessourcenInterface image_maschine in ( (PPS.Ressourcen.Pool.Maschinenpool)elr.Ressource ).MemberList ) {
                        if( maschine_aus_pool.RessourcenHeaderID == image_maschine.RessourcenHeaderID ) {
                            return maschine_aus_pool;
                        }
                    }
                }
            }

            // Best fit depends on the start date, the occupied minutes and the planning direction.
            // The cast requires every pool structure type to derive from PoolBase.
            IRessourcenInterface gefundenes_mitglied = ( (PoolBase)elr.Ressource ).GetBestFitMember( verfügbarkeitsdatum, minuten, vorwärts );

            // Only machine-pool picks are recorded for reuse; members picked from worker pools are
            // chosen again on every call.
            if( elr.Ressource.StrukturTyp == StrukturTyp.MaschinenPool && gefundenes_mitglied != null ) {
                maschinen_aus_pools.Add( gefundenes_mitglied );
            }
            
            return gefundenes_mitglied;
        }
        /// <summary>
        /// Filtert die für die Planung gebrauchten Ressourcen aus einer Liste von Ressourcen anhand der Einplanungskriterien heraus
        /// </summary>
        public static ArrayList RessourcenAnhandKriterienExtrahieren( ArrayList ressourcen, Bearbeitungstyp bearbeitungstyp ) {
            ArrayList outputList = new ArrayList( );
            // Rüst selects setup resources via Einrichter, and Durchlauf selects processing
            // resources via Bearbeiter. Within each, the order is workers, then machines, then
            // tools.
            if( bearbeitungstyp == Bearbeitungstyp.Rüst ) {
                outputList.AddRange( ArbeitskräfteZumRüstenExtrahieren( ressourcen ) );
                outputList.AddRange( MaschinenZumRüstenExtrahieren( ressourcen ) );
                outputList.AddRange( WerkzeugeZumRüstenExtrahieren( ressourcen ) );
            }
            else if( bearbeitungstyp == Bearbeitungstyp.Durchlauf ) {
                outputList.AddRange( ArbeitskräfteZumBearbeitenExtrahieren( ressourcen ) );
                outputList.AddRange( MaschinenZumBearbeitenExtrahieren( ressourcen ) );
                outputList.AddRange( WerkzeugeZumBearbeitenExtrahieren( ressourcen ) );
            }
            else {
                // Any other Bearbeitungstyp aborts the call instead of returning an empty list.
                throw new ApplicationException( Sprachtools.Translate( "Unbekannter Bearbeitungstyp!" ) );
            }
            return outputList;
        }




        /// <summary>
        /// Extrahiert Arbeitskräfte zum Rüsten heraus
        /// </summary>
        /// <returns>Arraylist mit EigenleistungRessourcen</returns>
        private static ArrayList ArbeitskräfteZumRüstenExtrahieren( ArrayList ressourcen ) {
            ArrayList outputList = new ArrayList( );
            ArrayList poolMembers = new ArrayList( );

            foreach( EigenleistungRessourcen elr in ressourcen ) {
                //Hole die Arbeitskräfte
                if( elr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft || elr.Ressource.StrukturTyp == StrukturTyp.ArbeitskraftGruppe ) {
                    // Both flags must hold. An entry marked as setter but excluded from scheduling
                    // is dropped.
                    if( elr.Einrichter == true && elr.BeimTerminierenBerücksichtigen ) {
                        outputList.Add( elr );
                    }
                    else
                        continue;
                }
                else {
                    if( elr.Ressource.StrukturTyp == StrukturTyp.LohnPool ) {
                        if( elr.Einrichter == true && elr.BeimTerminierenBerücksichtigen ) {
                            poolMembers.Add( elr );
                        }
                    }
                }
            }

            //Pools werden am Schluss geplant (wg. best fit)
            outputList.AddRange( poolMembers );

            return outputList;
        }

        /// <summary>
        /// Extrahiert Arbeitskräfte zum Bearbeiten heraus
        /// </summary>
        /// <returns>Arraylist mit EigenleistungRessourcen</returns>
        private static ArrayList ArbeitskräfteZumBearbeitenExtrahieren( ArrayList ressourcen ) {
            ArrayList outputList = new ArrayList( );
            ArrayList poolMembers = new ArrayList( );

            foreach( EigenleistungRessourcen elr in ressourcen ) {
                //Hole die Arbeitskräfte
                if( elr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft || elr.Ressource.StrukturTyp == StrukturTyp.ArbeitskraftGruppe ) {
                    if( elr.Bearbeiter == true && elr.BeimTerminierenBerücksichtigen ) {
                        outputList.Add( elr );
                    }
                    else
                        continue;
                }
                else {
                    if( elr.Ressource.StrukturTyp == StrukturTyp.LohnPool ) {
                        if( elr.Bearbeiter == true && elr.BeimTerminierenBerücksichtigen ) {
                            poolMembers.Add( elr );
                        }
                    }
                }
            }

            //Pools werden am Schluss geplant (wg. best fit)
            outputList.AddRange( poolMembers );

            return outputList;
        }

        /// <summary>
        /// Extrahiert Maschinen zum Rüsten heraus
        /// </summary>
        /// <returns>Arraylist mit EigenleistungRessourcen</returns>
        private static ArrayList MaschinenZumRüstenExtrahieren( ArrayList ressourcen ) {
            ArrayList outputList = new ArrayList( );
            ArrayList poolMembers = new ArrayList( );

            foreach( EigenleistungRessourcen elr in ressourcen ) {
                //Hole die Maschinen
                if( elr.Ressource.StrukturTyp == StrukturTyp.Maschine && elr.Einrichter == true && elr.BeimTerminierenBerücksichtigen ) {
                    outputList.Add( elr );
                }
                    //Hole die Pool-Maschinen
                else if( elr.Ressource.StrukturTyp == StrukturTyp.MaschinenPool && elr.Einrichter == true && elr.BeimTerminierenBerücksichtigen ) {
                    poolMembers.Add( elr );
                }
            }

            //Pools zum Schluss planen (wg. best fit)
            outputList.AddRange( poolMembers );

            return outputList;
        }

        /// <summary>
        /// Extrahiert Maschinen zum Bearbeiten heraus
        /// </summary>
        /// <returns>Arraylist mit EigenleistungRessourcen</returns>
        private static ArrayList MaschinenZumBearbeitenExtrahieren( ArrayList ressourcen ) {
            ArrayList outputList = new ArrayList( );
            ArrayList poolMembers = new ArrayList( );

            foreach( EigenleistungRessourcen elr in ressourcen ) {
                //Hole die Maschinen
                if( elr.Ressource.StrukturTyp == StrukturTyp.Maschine && elr.Bearbeiter == true && elr.BeimTerminierenBerücksichtigen ) {
                    outputList.Add( elr );
                }
                    //Hole die Pool-Maschinen
                else if( elr.Ressource.StrukturTyp == StrukturTyp.MaschinenPool && elr.Bearbeiter == true && elr.BeimTerminierenBerücksichtigen ) {
                    poolMembers.Add( elr );
                }
            }

            //Pools zum Schluss planen (wg. best fit)
            outputList.AddRange( poolMembers );

            return outputList;
        }

        /// <summary>
        /// Extrahiert Werkzeuge zum Rüsten heraus
        /// </summary>
        /// <returns>Arraylist mit EigenleistungRessourcen</returns>
        private static ArrayList WerkzeugeZumRüstenExtrahieren( ArrayList ressourcen ) {
            ArrayList outputList = new ArrayList( );

            foreach( EigenleistungRessourcen elr in ressourcen ) {
                //Hole die Werkzeuge
                if( elr.Ressource.StrukturTyp == StrukturTyp.Werkzeug && elr.Einrichter == true && elr.BeimTerminierenBerücksichtigen ) {
                    outputList.Add( elr );
                }
            }

            return outputList;
        }

        /// <summary>
        /// Extrahiert Werkzeuge zum Bearbeiten heraus
        /// </summary>
        /// <returns>Arraylist mit EigenleistungRessourcen</returns>
        private static ArrayList WerkzeugeZumBearbeitenExtrahieren( ArrayList ressourcen ) {
            ArrayList outputList = new ArrayList( );

            foreach( EigenleistungRessourcen elr in ressourcen ) {
                //Hole die Werkzeuge
                if( elr.Ressource.StrukturTyp == StrukturTyp.Werkzeug && elr.Bearbeiter == true && elr.BeimTerminierenBerücksichtigen ) {
                    outputList.Add( elr );
                }
            }

            return outputList;
        }

        /// <summary>
        /// Shared by all calls and only added to here. Null entries are removed at the end of each
        /// RessourcenAuflösen run. Nothing here clears the list, so machines picked in earlier runs
        /// still satisfy later pool lookups.
        /// </summary>
        public static System.Collections.ArrayList maschinen_aus_pools = new ArrayList();
    }
}
