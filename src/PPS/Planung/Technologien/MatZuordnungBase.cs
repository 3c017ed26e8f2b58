using System;
using System.Text;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using ArtikelModul;
using PPS.Enumerations;
using LagerModul;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien
{
    /// <summary>
    /// Thin wrapper over one FenvitoDataRow. Most properties read and write its columns directly, so
    /// Row must be set before they are used.
    /// </summary>
    public abstract class MatZuordnungBase
    {
        #region Felder

        /// <summary>
        /// DataRow des Datensatz
        /// </summary>
        protected FenvitoDataRow zdr;

        private WertEinheit tmpVarKumuliert;
        /// <summary>
        /// Hilfsvariable: Die gesamten variablen Mengen inkl. Ausschuss des oberen Techarbeitsganges
        /// </summary>
        public WertEinheit MengeVarKummuliert
        {
            get { return tmpVarKumuliert; }
            set { tmpVarKumuliert = value; }
        }

        private WertEinheit tmpKumuliert;
        /// <summary>
        /// Hilfsvariable: Die gesamten Mengen inkl. Ausschuss des oberen Techarbeitsganges
        /// </summary>
        public WertEinheit MengeKummuliert
        {
            get { return tmpKumuliert; }
            set { tmpKumuliert = value; }
        }

        private WertEinheit tmpEntnommen;
        /// <summary>
        /// Hilfsvariable: Die gesamten entnommenen Mengen inkl. Ausschuss des oberen Techarbeitsganges
        /// </summary>
        public WertEinheit EntnommenKummuliert
        {
            get { return tmpEntnommen; }
            set { tmpEntnommen = value; }
        }
        #endregion Felder

        #region Eigenschaften

        /// <summary>
        /// Nummer des Artikels
        /// </summary>
        public abstract string Nummer { get; }

        /// <summary>
        /// Bezeichnung des Artikels
        /// </summary>
        public abstract string Bezeichnung { get; }

        /// <summary>
        /// Die ID der verwendeten Variant
        /// </summary>
        public abstract int VariantenID { get; set; }

        /// <summary>
        /// Greift auf die DataRow zu
        /// </summary>
        public FenvitoDataRow Row
        {
            get
            {
                return zdr;
            }
            set
            {
                zdr = value;
            }
        }

        /// <summary>
        /// Gibt an, ob das Material die Variablen der BG verwendet
        /// </summary>
        public MatBgBezug MaterialBaugruppenBezug
        {
            get
            {
                //Für alle die bisher BG-Variable verwendet haben wird in diese Variable die den Wert MatBgBezug.BezugAufAusbringgröße einbehalten haben, 
                //als wert "Leer" eingetragen, das bedeutet, dass das entsprechende Material mit der Ausbringgröße multipliziert wird.
                if ((MatBgBezug.GetByID(Row.GetInt32("eBezug"))).ID == MatBgBezug.BezugAufLosgröße.ID)
                {
                    return MatBgBezug.BezugAufAusbringgröße;
                }
                return MatBgBezug.GetByID(Row.GetInt32("eBezug"));
            }
            set
            {
                // BezugAufLosgröße is never written. It is stored as BezugAufAusbringgröße, and
                // the getter applies the same mapping.
                if (value.ID == MatBgBezug.BezugAufLosgröße.ID)
                {
                    Row["eBezug"] = PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße.ID;
                }
                else
                {
                    Row["eBezug"] = value.ID;
                }
            }
        }

        /// <summary>
        /// Eine Bemerkung zur Material- bzgw. Baugruppenzuordnung
        /// </summary>
        public string Bemerkung
        {
            get
            {
                return Row.GetString("aBemerkung");
            }
            set
            {
                Row["aBemerkung"] = value;
            }
        }

        /// <summary>
        /// Liefert die Objekt das dem von uns oben drüber MatZuordnung zugeordnet ist.
        /// </summary>
        protected abstract Artikel thisArtikel
        {
            get;
        }

        /// <summary>
        /// Hier wird abgelegt ob das Artikel evtl. optional ist.
        /// </summary>
        public OptionalSelected OptionalSelected
        {
            get
            {
                return (OptionalSelected)Row.GetInt32("eOptionalSelected");
            }
            set
            {
                Row["eOptionalSelected"] = value;
            }
        }

        /// <summary>
        /// Gibt an ob es sich um einen direkt vorgegebenen Artikel handelt also einen Artikel mit Rohmateriälcharakter.
        /// </summary>
        public abstract bool IsDirektArtikel
        {
            get; set;
        }

        /// <summary>
        /// Gibt ab ob Kundenbeistellungslager
        /// </summary>
        public bool IsKundenbeistellung
        {
            // The flag is stored as the integer 1 or 0.
            get { return Row.GetInt16("bKundenbeistellung") == 1; }
            set { Row["bKundenbeistellung"] = value ? 1 : 0; }
        }

        /// <summary>
        /// Stellt fest, ob der DataRow neu ist
        /// </summary>
        public bool IsNew
        {
            get
            {
                // Fails with an explicit message instead of a null dereference when no row is
                // assigned.
                if (zdr == null)
                {
                    throw new InvalidOperationException(Sprachtools.Translate("DataRow nicht zugewiesen!"));
                }
                return zdr.IsNew;
            }
        }

        /// <summary>
        /// Die ID der zugeordneten Technologieposition
        /// </summary>
        public int TechPosID
        {
            get
            {
                return Row.GetInt32("TechPosID");
            }
            set
            {
                Row["TechPosID"] = value;
            }
        }

        /// <summary>
        /// Die ID des zugeordneten Lagerplatzes
        /// </summary>
        public int LagerplatzID
        {
            get
            {
                return Row.GetNullsafeInt("LagerplatzID");
            }
            set
            {
                // Zero or negative means no storage location is given, and DBNull is written.
                if (value > 0)
                {
                    // Lagerplatz wird gesetzt.
                    Row["LagerplatzID"] = value;
                }
                else
                {
                    // Lagerplatz nicht gesetzt, DBNull keine Lagerführung
                    Row["LagerplatzID"] = DBNull.Value;
                }
            }
        }

        /// <summary>
        /// Die feste Menge der Materialzuordnung
        /// </summary>
        public WertEinheit MengeFix
        {
            get
            {
                return WE.GetWertEinheit(Row, "fpMengeFix");
            }
            set
            {
                // Null is ignored and the row keeps its old quantity.
                if (value != null)
                {
                    Row["fpMengeFix"] = value.Wert;
                    Row["fpMengeFixWE"] = value.AktEinheit.ID;
                }
            }
        }

        /// <summary>
        /// Überprüft die angegebene Lagerplatz-ID, ob dieser Lagerplatz zum ausgewählten Artikel gehört.
        /// Wenn der Lagerplatz nicht zum Artikel gehört, wird der DefaultLagerplatz der Artikelvariante zurückgegeben.
        /// </summary>
        /// <returns>LagerplatzID</returns>
        public int LagerplatzIDVerifizieren()
        {
            // Fallback order when the location is not set up for the variant: customer supply
            // store, then the article's default store, then the standard store.
            if (LagerVariante.LagerEingerichtet(this.VariantenID, this.LagerplatzID, this.IsKundenbeistellung ? LagerTyp.Kundenbeistelllager : LagerTyp.Normal) == false)
            {
                if (this.IsKundenbeistellung)
                {
                    return Lager.GetKundenbeistellLager(User.Current).DefaultLagerPlatz.ID;
                }
                else if (this.thisArtikel != null && this.thisArtikel.DefaultLager != null)
                {
                    return this.thisArtikel.DefaultLager.ID;
                }
                else
                {
                    // Das Standardlager generieren und als LagerplatzID zuordnen
                    // Standardlager erstellen falls nicht vorhanden
                    return LagerEinrichtung.GetEinrichtung().Standardlager.ID;
                }
            }
            else
            {
                return LagerplatzID;
            }
        }

        /// <summary>
        /// Gibt den Lagerbereich der Materialzuordnung zurueck, falls kein Lagerbereich dann DefaultLager bzw Standardlager.
        /// </summary>
        /// <returns>Lagerbereich</returns>
        public LagerBereich GetLagerBereich()
        {
            // ID 0 skips the lookup and goes straight to the fallbacks.
            LagerBereich lb = LagerplatzID == 0 ? null : LagerManager.GetLagerBereichByLagerplatzID(User.Current, LagerplatzID);

            if (lb != null)
            {
                return lb;
            }
            else if (this.IsKundenbeistellung)
            {
                return Lager.GetKundenbeistellLager(User.Current);
            }
            else if (thisArtikel != null && thisArtikel.DefaultLager != null)
            {
                return thisArtikel.DefaultLager.LagerBereich;
            }
            else
            {
                // Standardlager erstellen falls nicht vorhanden
                return LagerEinrichtung.GetEinrichtung().Standardlager.LagerBereich;
            }
        }

        /// <summary>
        /// Ermittelt, ob eine Lagerführung verwendet wird
        /// </summary>
        public bool Lagerführung
        {
            get
            {
                // A missing article or base article counts as no stock keeping.
                Artikel artikel = thisArtikel;
                if (artikel == null)
                {
                    return false;
                }
                var basisArtikel = artikel.BasisArtikel;
                if (basisArtikel == null)
                {
                    return false;
                }
                return basisArtikel.Bestandführung;
            }
        }

        /// <summary>
        /// Gibt die Menge der Materialzuordnung in Abhängigkeit der Ausbringgröße zurück
        /// </summary>
        public WertEinheit GetMengeVar(TechnologiePosition techPos, decimal agDurchführungen)
        {
            // A null position yields null, not a zero quantity.
            if (techPos == null)
                return null;
            //Hilfsreferenz:
            Technologie positionsTechnologie = techPos.Technologie;

            // Compared against the mapped getter, which never returns BezugAufLosgröße.
            if (this.MaterialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufLosgröße)
            {
                // Die Losgröße wird verwendet

                WertEinheit vMenge = agDurchführungen * WE.GetWertEinheit(Row, "fpMengeVar");
                //Wenn Materialfaktor gegeben ist so static:
                if ((decimal)Row["fpMaterialFaktor"] != new decimal(0, 0, 0, false, 1))
                {
                    WertEinheit Soll = new WertEinheit((decimal)Row["fpMaterialFaktor"], vMenge.AktEinheit);
                    if (vMenge.Wert < Soll.Wert)
                    {
                        vMenge = Soll;
                    }
                    else
                    {
                        decimal fm = Soll.Wert;
                        // Steps up one factor at a time, so the loop runs about quantity divided
                        // by factor times.
                        while (vMenge.Wert > fm)
                        {
                            fm += Soll.Wert;
                        }
                        vMenge.Wert = fm;
                    }

                    return vMenge;
                }
                return agDurchführungen * WE.GetWertEinheit(Row, "fpMengeVar");

            }
            else if (this.MaterialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße)
            {
                // Die Ausbringungsgröße wird verwendet
                WertEinheit vMenge = agDurchführungen * WE.GetWertEinheit(Row, "fpMengeVar") * techPos.BearbeitungsMenge.Wert;
                //Wenn Materialfaktor gegeben ist so static:
                if ((decimal)Row["fpMaterialFaktor"] != new decimal(0, 0, 0, false, 1))
                {
                    WertEinheit Soll = new WertEinheit((decimal)Row["fpMaterialFaktor"], vMenge.AktEinheit);
                    if (vMenge.Wert < Soll.Wert)
                    {
                        vMenge = Soll;
                    }
                    else
                    {
                        decimal fm = Soll.Wert;
                        while (vMenge.Wert > fm)
                        {
                            fm += Soll.Wert;
                        }
                        vMenge.Wert = fm;
                    }

                    return vMenge;
                }
                return agDurchführungen * WE.GetWertEinheit(Row, "fpMengeVar") * techPos.BearbeitungsMenge.Wert;

            }
            else if (this.MaterialBaugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufDurchführungen)
            {
                // Example: 2 runs × position MengeVar 3 × fpMengeVar 5, plus position MengeFix 1 ×
                // fpMengeVar 5 = 35.
                WertEinheit vMenge = agDurchführungen * techPos.MengeVar * WE.GetWertEinheit(Row, "fpMengeVar") + techPos.MengeFix * WE.GetWertEinheit(Row, "fpMengeVar");
                //Wenn Materialfaktor gegeben ist so static:
                if ((decimal)Row["fpMaterialFaktor"] != new decimal(0, 0, 0, false, 1))
                {
                    WertEinheit Soll = new WertEinheit((decimal)Row["fpMaterialFaktor"], vMenge.AktEinheit);
                    if (vMenge.Wert < Soll.Wert)
                    {
                        vMenge = Soll;
                    }
                    else
                    {
                        decimal fm = Soll.Wert;
                        while (vMenge.Wert > fm)
                        {
                            fm += Soll.Wert;
                        }
                        vMenge.Wert = fm;
                    }

                    return vMenge;
                }
                return agDurchführungen * techPos.MengeVar * WE.GetWertEinheit(Row, "fpMengeVar") + techPos.MengeFix * WE.GetWertEinheit(Row, "fpMengeVar");
            }
            else
            {
                // Any other reference kind is rejected instead of being treated as a quantity.
                throw new ApplicationException(Sprachtools.Translate("Unbekannter Material- bzw. Baugruppenbezug"));
            }
        }

        /// <summary>
        /// Ermittelt die Menge Qvar
        /// </summary>
        public WertEinheit MengeVar
        {
            get
            {
                return new WertEinheit(Row.GetDecimal("fpMengeVar"), Einheiten.GetEinheitByID(Row.GetInt16("fpMengeVarWE")));
            }
            set
            {
                if (value != null)
                {
                    Row["fpMengeVar"] = value.Wert;
                    Row["fpMengeVarWE"] = value.AktEinheit.ID;
                }
            }
        }

        /// <summary>
        /// Die ID der Technologie der übergeordneten BG
        /// </summary>
        public int ObertechnologieID
        {
            get
            {
                return Row.GetInt32("ObertechnologieID");
            }
            set
            {
                Row["ObertechnologieID"] = value;
            }
        }
        /// <summary>
        /// Die ID der Materialzuordnung
        /// </summary>
        public int MatZuOrdnungID
        {
            get
            {
                return Row.GetInt32("TechPosMatZuordnungID");
            }
        }

        /// <summary>
        /// Die bereits entnommene Menge
        /// </summary>
        public WertEinheit EntnommeneMenge
        {
            get
            {
                decimal mge = Row.GetDecimal("fpEntnommen");
                int weid = Row.GetInt32("fpEntnommenWE");
                // Unit ID 0, which the setter writes for null, falls back to the standard quantity
                // unit.
                if (weid == 0)
                {
                    weid = Einheiten.GetStandardEinheit(EinheitKategorie.Menge).ID;
                }
                return WertEinheit.GetWertEinheit(mge, weid);
            }
            set
            {
                if (value != null)
                {
                    Row["fpEntnommen"] = value.Wert;
                    Row["fpEntnommenWE"] = value.AktEinheit.ID;
                }
                else
                {
                    // Null resets both the quantity and the unit to 0. The getter then reads this
                    // as 0 in the standard unit.
                    Row["fpEntnommen"] = 0;
                    Row["fpEntnommenWE"] = 0;
                }
            }
        }
        #endregion Eigenschaften

        #region Konstruktoren

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="zdr"></param>
        public MatZuordnungBase(FenvitoDataRow zdr)
        {
            this.zdr = zdr;
        }
        #endregion Konstruktoren

        #region Funktionen

        /// <summary>
        /// Aktualisiert die MatZuordnung
        /// </summary>
        public virtual void Update()
        {
            // Updates the whole table behind the row, not just this one record.
            zdr.Table.Update();
        }

        /// <summary>
        /// Die Menge der Materialzuordnung die verwendet wird
        /// </summary>
        public WertEinheit GetMengeVar()
        {
            // The raw per-unit quantity, with no scaling by runs or by the material factor.
            return WE.GetWertEinheit(Row, "fpMengeVar");
        }

        public abstract MatZuordnungBaseDaten GetMatZuordnungBaseDaten();

        #endregion Funktionen
    }
}
