/*
 * Holds one set of material values for a calculation in plain fields, each read and written
 * through its own property with no checks and no derived values.
 */
using Benutzerverwaltung;
using PPS.Planung.Technologien.Kalkulation2.Collections;
using System.Data.OleDb;
using System.Windows.Forms;
using WaWi;
using WindowsControlLibrary;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using Fenvito.Data;

namespace PPS.Planung.Technologien.Kalkulation2
{
    #region Material-Daten

    namespace Collections {
        public class MaterialDaten {
            private int matID;
            /// <summary>
            /// Starts as an empty string, so the getter returns "" rather than null until a caller
            /// sets it.
            /// </summary>
            private string strMatBezeichnung = "";
            private WertEinheit wertEinh;
            private WertEinheit mengeVar;
            private WertEinheit mengeFix;
            private decimal einzelpreis;
            /// <summary>
            /// Kept as a decimal, so a fractional number of operations can be stored as it is.
            /// </summary>
            private decimal anzahlArbeitsgänge;
            private decimal decBetrag;

            /// <summary>
            /// Leaves the id, the price and both decimal amounts at 0 until callers assign them.
            /// </summary>
            public MaterialDaten() {
            }

            public int MatID {
                get {
                    return matID;
                }
                set {
                    matID = value;
                }
            }
            
            public string StrMatBezeichnung {
                get {
                    return strMatBezeichnung;
                }
                set {
                    strMatBezeichnung = value;
                }
            }

            public WertEinheit WertEinh {
                get {
                    return wertEinh;
                }
                set {
                    wertEinh= value;
                }
            }

            /// <summary>
            /// Stored as given; nothing here computes it from Einzelpreis, the quantities or
            /// AnzahlArbeitsgänge, so whoever sets those values also has to set this amount to
            /// match.
            /// </summary>
            public decimal DecBetrag {
                get {
                    return decBetrag;
                }
                set {
                    decBetrag = value;
                }
            }
            public WertEinheit MengeVar {
                get {
                    return mengeVar;
                }
                set {
                    mengeVar = value;
                }
            }
            public WertEinheit MengeFix {
                get {
                    return mengeFix;
                }
                set {
                    mengeFix = value;
                }
            }


            public decimal Einzelpreis {
                get {
                    return einzelpreis;
                }
                set {
                    einzelpreis = value;
                }
            }

            /// <summary>
            /// Like the other setters, this accepts any value, zero and negative numbers included,
            /// without a range check.
            /// </summary>
            public decimal AnzahlArbeitsgänge {
                get {
                    return anzahlArbeitsgänge;
                }
                set {
                    anzahlArbeitsgänge = value;
                }
            }

        }
    #endregion

    }
}
