/*
 * Loads, exposes and saves the production-planning settings kept as a single row of the
 * PPSEinrichtung table. Many yes/no options and several multi-bit choices are packed into the
 * integer field optionen and read or changed through masking properties. GetEinrichtung creates
 * one shared instance whose constructor runs ReLoad, which calls Load to read the first row and
 * then puts defaults in place of zero or null values. Save replaces the whole table content with
 * one row inside a transaction. NotizInDB, derived once from the client's version string, decides
 * whether the note column is read and written.
 */
using Benutzerverwaltung;
using PPS.Fertigungsauftrag.Druckoptionen;
using PPS.Planung.Kapazitätsplanung;
using PPS.Planung.Technologien.Druckoptionen;
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;

namespace PPS
{
    ///<summary>
    ///Row-Klasse für die Tabelle PPSEinrichtung.<para/>
    ///Basis der Row-Klassen ist ein einfaches Objekt, das einer Zeile einer DB-Tabelle entspricht. Es enthält Eigenschaften für jede Spalte, die eingerichtet werden sollen. Die Klasse muss die folgenden Interfaces implementieren:
    ///<list type="bullet">
    ///<item>Datensatz: ermöglicht das Aufheben von Änderungen((Methode "Reject")</item>
    ///<item>IDatenbankRow: speichern, laden, löschen von Datensätzen (Methoden Load, Save und Delete)</item>
    ///<item>Optional IComplexDatensatz: wenn noch Zusatzdaten in der DB geladen werden sollen (z.B. bestehende Daten einer 1:n Verknüpfung)</item>
    ///</list>
    ///</summary>
    public class PPSEinrichtung : ILockableDatensatz, IDatensatz, IDatabaseRow
    {
        #region ... Felder ...
        /// <summary>
        /// Bits 0 to 5 are independent cost and planning flags. Because optionen starts at 255, all
        /// six read as true when no table row is loaded.
        /// </summary>
        private const int MATERIALKOSTEN = 1 << 0;
        private const int LOHNKOSTEN = 1 << 1;
        private const int FREMDLEISTUNGSKOSTEN = 1 << 2;
        private const int MASCHINENKOSTEN = 1 << 3;
        private const int DURCHLAUFZEIT = 1 << 4;
        private const int FIFO_STARTDATE = 1 << 5;
        /// <summary>
        /// The calculation schema is a field value, not a set of independent flags: a 3-bit value
        /// in bits 6 to 8 (0x40 to 0x1C0) plus bit 24 for EKP_EINGESTELLT. LAGER_DURCHSCHNITT
        /// (0xC0) equals BILLIGSTER_ANBIETER | FESTER_ERANBIETER, so the schema must be read by
        /// comparing the masked value for equality, as GetPPSKalkulationsSchema does.
        /// </summary>
        private const int KALKSCHEMAMASKE = 0x10001C0;
        private const int BILLIGSTER_ANBIETER = 0x40;
        private const int FESTER_ERANBIETER = 0x80;
        private const int LAGER_DURCHSCHNITT = 0xC0;
        private const int HAUPT_LIEFERANT = 0x100;
        private const int MINIMALE_LIEFERZEIT = 0x140;
        private const int EKP_DURCHSCHNITT = 0x180;
        private const int EKP_MANUELL = 0x1C0;
        /// <summary>
        /// Bit 24 lies outside the 3-bit field but inside KALKSCHEMAMASKE. SetPPSKalkulationsSchema
        /// sets it only on its own, with the 3-bit part left at zero.
        /// </summary>
        private const int EKP_EINGESTELLT = 0x1000000;
        public const int AUSSCHUSSNACHPRODMENGE = 0x200;
        private const int BEDARF_IN_BEDARFSLISTE = 0x400;
        public const int ARTIKELTYP = 0x800;

        /// <summary>
        /// The first three filter bits are stored inverted: a set bit makes the matching Filter
        /// property return false.
        /// </summary>
        private const int FILTER_AK = 0x1000;
        private const int FILTER_MA = 0x2000;
        private const int FILTER_WZ = 0x4000;
        private const int FILTER_USER = 0x8000;
        private const int PLAN_FA_VERSCHIEBEN = 0x10000;
        private const int PLAN_SCHICHTMODELLE = 0x20000;
        private const int PLAN_USER = 0x40000;

        /// <summary>
        /// Stored inverted as well: a set bit means BeiMehrArbeitWarnen is false.
        /// </summary>
        private const int BEI_MEHRARBEIT_WARNEN = 0x80000;
        private const int KURZTEXTABGLEICHEN = 0x100000;
        private const int UA_TERMINIEREN = 0x200000;
        /// <summary>
        /// MAT_TERM1 and MAT_TERM2 together encode the four Materialplanungstyp values.
        /// </summary>
        private const int MAT_TERM1 = 0x400000;
        private const int MAT_TERM2 = 0x800000;
        private const int KALKSCHEMA_DEFAULT_EINGESTELLT = 0x2000000;
        private const int KALKSCHEMA_BG_KALKULIERT = 0x4000000;          // Baugruppenpreis in Fremdkostenänderung bei bestehenden FA
        /// <summary>
        /// Bits 27 and 28 form the two-bit BGkalkschema field that is read through the mask
        /// 0x18000000.
        /// </summary>
        private const int KALKSCHEMA_BG_DEFAULT_EINGESTELLT = 0x8000000;
        private const int KALKSCHEMA_BG_DEFAULT_KALKULIERT = 0x10000000;
        /// <summary>
        /// Divisor used to pack a flag and a digit into the single column eBezugInProdListe: the
        /// tens carry BezugInProdlisteVerwenden and the remainder carries BezugInProdliste.
        /// Example: a stored 13 decodes to true and 3.
        /// </summary>
        public const int Zählschritte = 10;
        /// <summary>
        /// Not stored in the PPSEinrichtung table: Load reads it from a per-user setting,
        /// defaulting to true, and Save writes it back there.
        /// </summary>
        public bool BearbBaugrupp;
        #endregion

        #region ... Zugriffsmethoden ...
        /// <summary>
        /// Inverted bit: the property returns true while 0x1000 is clear. The default value 255
        /// leaves that bit clear, so this filter starts out true.
        /// </summary>
        public bool FilterArbeitskraft
        {
            get { return (optionen & 0x1000) != 0x1000; }
            set { if (!value) optionen |= 0x1000; else optionen &= ~0x1000; }
        }
        public bool FilterMaschine
        {
            get { return (optionen & 0x2000) != 0x2000; }
            set { if (!value) optionen |= 0x2000; else optionen &= ~0x2000; }
        }
        public bool FilterWerkzeug
        {
            get { return (optionen & 0x4000) != 0x4000; }
            set { if (!value) optionen |= 0x4000; else optionen &= ~0x4000; }
        }
        /// <summary>
        /// Unlike the three filters above, this bit is not inverted: a set bit means true.
        /// </summary>
        public bool FilterNutzer
        {
            get { return (optionen & 0x8000) == 0x8000; }
            set { if (value) optionen |= 0x8000; else optionen &= ~0x8000; }
        }
        public bool PlantafelFAganzVerschieben
        {
            get { return (optionen & 0x10000) == 0x10000; }
            set { if (value) optionen |= 0x10000; else optionen &= ~0x10000; }
        }
        public bool UnteraufträgeTerminieren
        {
            get { return (optionen & 0x200000) == 0x200000; }
            set { if (value) optionen |= 0x200000; else optionen &= ~0x200000; }
        }
        /// <summary>
        /// Two bits give four states. Neither bit set gives aus, only 0x800000 gives vorlauf, only
        /// 0x400000 gives bestellungen, and both set give bestellungenBestätigt.
        /// </summary>
        public Materialplanungstyp Materialplanungstyp
        {
            get
            {
                if ((optionen & 0x400000) == 0x400000)
                {
                    if ((optionen & 0x800000) == 0x800000)
                        return Materialplanungstyp.bestellungenBestätigt;
                    else
                        return Materialplanungstyp.bestellungen;
                }
                else
                {
                    if ((optionen & 0x800000) == 0x800000)
                        return Materialplanungstyp.vorlauf;
                    else
                        return Materialplanungstyp.aus;
                }
            }
            // Each branch sets or clears both bits, so no bit from the previous state is left
            // behind. Any value other than the three compared ones falls into the final branch and
            // sets both bits.
            set
            {
                if (value == Materialplanungstyp.aus)
                {
                    optionen &= ~0x400000;
                    optionen &= ~0x800000;
                }
                else if (value == Materialplanungstyp.vorlauf)
                {
                    optionen &= ~0x400000;
                    optionen |= 0x800000;
                }
                else if (value == Materialplanungstyp.bestellungen)
                {
                    optionen |= 0x400000;
                    optionen &= ~0x800000;
                }
                else
                {
                    optionen |= 0x400000;
                    optionen |= 0x800000;
                }
            }
        }
        public bool PlantafelSchichtmodelle
        {
            get { return (optionen & 0x20000) == 0x20000; }
            set { if (value) optionen |= 0x20000; else optionen &= ~0x20000; }
        }
        public bool PlantafelAnsichtNutzer
        {
            get { return (optionen & 0x40000) == 0x40000; }
            set { if (value) optionen |= 0x40000; else optionen &= ~0x40000; }
        }
        /// <summary>
        /// Inverted bit: setting the property to false sets 0x80000.
        /// </summary>
        public bool BeiMehrArbeitWarnen
        {
            get { return (optionen & 0x80000) != 0x80000; }
            set { if (!value) optionen |= 0x80000; else optionen &= ~0x80000; }
        }
        public bool KurztextAutomatischÜbernehmen
        {
            get { return (optionen & 0x100000) == 0x100000; }
            set { if (value) optionen |= 0x100000; else optionen &= ~0x100000; }
        }
        public bool KalkDefaultEinstellungen
        {
            get { return (optionen & 0x2000000) == 0x2000000; }
            set { if (value) optionen |= 0x2000000; else optionen &= ~0x2000000; }
        }
        public bool KalkBGkalkuliert
        {
            get { return (optionen & 0x4000000) == 0x4000000; }
            set { if (value) optionen |= 0x4000000; else optionen &= ~0x4000000; }
        }
        /// <summary>
        /// Both bit 27 and bit 28 set (0x18000000) match neither case, so that pattern reads as
        /// EKPManuell, the same as when neither bit is set.
        /// </summary>
        public BGKalkschema BGkalkschema
        {
            get
            {
                int mask = optionen & 0x18000000;
                switch (mask)
                {
                    case 0x8000000:
                        return BGKalkschema.EKPEingestellt;

                    case 0x10000000:
                        return BGKalkschema.EKPKalkuliert;

                    default:
                        return BGKalkschema.EKPManuell;
                }
            }
            set
            {
                // Both field bits are cleared first so only the newly chosen value remains.
                // EKPManuell, and any other value, leaves the field at zero.
                optionen &= ~0x18000000;
                if (value == BGKalkschema.EKPEingestellt)
                    optionen |= KALKSCHEMA_BG_DEFAULT_EINGESTELLT;
                else if (value == BGKalkschema.EKPKalkuliert)
                    optionen |= KALKSCHEMA_BG_DEFAULT_KALKULIERT;
            }
        }

        /// <summary>
        /// The stored value is not clamped when it is set, but reads are clamped between
        /// FAD_LETZTES and FAD_FA, which are 0 and 4 as initialised. Example: a stored 7 reads as 4
        /// and a stored -1 reads as 0. Save writes the raw, unclamped field.
        /// </summary>
        public int FaSchnellDruck
        {
            get
            {
                return Math.Max(PPSEinrichtung.FAD_LETZTES, Math.Min(PPSEinrichtung.FAD_FA, faSchnellDruck));
            }
            set
            {
                faSchnellDruck = value;
            }
        }

        public string FLnotiz
        {
            get { return flNotiz; }
            set { flNotiz = value; }
        }

        public bool AusschussNachProduktionsmenge
        {
            get { return (optionen & 0x200) == 0x200; }
            set { if (value) optionen |= 0x200; else optionen &= ~0x200; }
        }
        public FADruckOptionen FAPrintOptions
        {
            get { return faDruckOptionen; }
            set { faDruckOptionen = value; }
        }
        public TechPrintOptions TechPrintOptions
        {
            get { return techPrintOptions; }
            set { techPrintOptions = value; }
        }

        public decimal MaterialZuschlag
        {
            get { return materialZuschlag; }
            set { materialZuschlag = value; }
        }
        public decimal MaschineZuschlag
        {
            get { return maschineZuschlag; }
            set { maschineZuschlag = value; }
        }
        public decimal LohnZuschlag
        {
            get { return lohnZuschlag; }
            set { lohnZuschlag = value; }
        }
        public decimal FremdleistungZuschlag
        {
            get { return fremdleistungZuschlag; }
            set { fremdleistungZuschlag = value; }
        }

        // Archivbewegungen beim Einlagern auch auf Artikelstamm übertragen
        public bool ArchivToArtikelstamm
        {
            get { return barchivtoartikelstamm; }
            set { barchivtoartikelstamm = value; }
        }

        public int StaffelNummer
        {
            get { return staffelnummer; }
            set { staffelnummer = value; }
        }

        /// <summary>
        /// Keeps only the schema bits and compares them with each value in turn. Example: optionen
        /// 0x1C3 masks to 0x1C0 and gives EKPManuell. A masked value of zero, or bit 24 combined
        /// with a 3-bit value such as 0x1000040, matches nothing and gives Unbekannt.
        /// </summary>
        public PPSEinrichtungKalkSchema GetPPSKalkulationsSchema()
        {
            int i = PPSEinrichtung.KALKSCHEMAMASKE & this.optionen;
            if (i == 0x40)
            {
                return PPSEinrichtungKalkSchema.BilligsterAnbieter;
            }
            if (i == 0x80)
            {
                return PPSEinrichtungKalkSchema.FesterAnbieter;
            }
            if (i == 0xc0)
            {
                return PPSEinrichtungKalkSchema.Lagerdurchschnitt;
            }
            if (i == 0x100)
            {
                return PPSEinrichtungKalkSchema.Hauptlieferant;
            }
            if (i == 0x140)
            {
                return PPSEinrichtungKalkSchema.MinimaleLieferzeit;
            }
            if (i == 0x180)
            {
                return PPSEinrichtungKalkSchema.EKPDurchschnitt;
            }
            if (i == 0x1c0)
            {
                return PPSEinrichtungKalkSchema.EKPManuell;
            }
            if (i == 0x1000000)
            {
                return PPSEinrichtungKalkSchema.EKP;
            }
            return PPSEinrichtungKalkSchema.Unbekannt;
        }
        /// <summary>
        /// Clears the whole mask before setting one value, so other option bits are kept and no old
        /// schema bits remain. A schema that matches no branch, such as Unbekannt, leaves the field
        /// at zero, and GetPPSKalkulationsSchema then returns Unbekannt.
        /// </summary>
        public void SetPPSKalkulationsSchema(PPSEinrichtungKalkSchema schema)
        {
            this.optionen &= ~PPSEinrichtung.KALKSCHEMAMASKE;
            if (schema == PPSEinrichtungKalkSchema.BilligsterAnbieter)
            {
                this.optionen |= 0x40;
                return;
            }
            if (schema == PPSEinrichtungKalkSchema.FesterAnbieter)
            {
                this.optionen |= 0x80;
                return;
            }
            if (schema == PPSEinrichtungKalkSchema.Lagerdurchschnitt)
            {
                this.optionen |= 0xc0;
                return;
            }
            if (schema == PPSEinrichtungKalkSchema.Hauptlieferant)
            {
                this.optionen |= 0x100;
                return;
            }
            if (schema == PPSEinrichtungKalkSchema.MinimaleLieferzeit)
            {
                this.optionen |= 0x140;
                return;
            }
            if (schema == PPSEinrichtungKalkSchema.EKPDurchschnitt)
            {
                this.optionen |= 0x180;
                return;
            }
            if (schema == PPSEinrichtungKalkSchema.EKPManuell)
            {
                this.optionen |= 0x1c0;
                return;
            }
            if (schema == PPSEinrichtungKalkSchema.EKP)
            {
                this.optionen |= 0x1000000;
            }
        }

        public bool MaterialKosten
        {
            get { return (optionen & MATERIALKOSTEN) == MATERIALKOSTEN; }
            set { if (value) optionen |= MATERIALKOSTEN; else optionen &= ~MATERIALKOSTEN; }
        }
        public bool LohnKosten
        {
            get { return (optionen & LOHNKOSTEN) == LOHNKOSTEN; }
            set { if (value) optionen |= LOHNKOSTEN; else optionen &= ~LOHNKOSTEN; }
        }
        public bool FremdleistungsKosten
        {
            get { return (optionen & FREMDLEISTUNGSKOSTEN) == FREMDLEISTUNGSKOSTEN; }
            set { if (value) optionen |= FREMDLEISTUNGSKOSTEN; else optionen &= ~FREMDLEISTUNGSKOSTEN; }
        }
        public bool MaschinenKosten
        {
            get { return (optionen & MASCHINENKOSTEN) == MASCHINENKOSTEN; }
            set { if (value) optionen |= MASCHINENKOSTEN; else optionen &= ~MASCHINENKOSTEN; }
        }
        public bool Durchlaufzeit
        {
            get { return (optionen & DURCHLAUFZEIT) == DURCHLAUFZEIT; }
            set { if (value) optionen |= DURCHLAUFZEIT; else optionen &= ~DURCHLAUFZEIT; }
        }
        public bool FifoStartDate
        {
            get { return (optionen & FIFO_STARTDATE) == FIFO_STARTDATE; }
            set { if (value) optionen |= FIFO_STARTDATE; else optionen &= ~FIFO_STARTDATE; }
        }

        /// <summary>
        /// Inverted bit: 0x400 set means false, so with the default 255 (bit clear) this reads as
        /// true.
        /// </summary>
        public bool BedarfInProduktionsliste
        {
            get { return (optionen & BEDARF_IN_BEDARFSLISTE) != BEDARF_IN_BEDARFSLISTE; }
            set { if (!value) optionen |= BEDARF_IN_BEDARFSLISTE; else optionen &= ~BEDARF_IN_BEDARFSLISTE; }
        }


        public bool BezugInProdlisteVerwenden
        {
            get { return bezugInProdlisteVerwenden; }
            set { bezugInProdlisteVerwenden = value; }
        }

        /// <summary>
        /// Save adds Zählschritte to this value when BezugInProdlisteVerwenden is true, and Load
        /// decodes it with division and remainder by 10. The packing therefore round-trips only for
        /// 0 to 9. Example: 12 saved with the flag false loads back as flag true and value 2.
        /// </summary>
        public int BezugInProdliste
        {
            get { return bezugInProdliste; }
            set { bezugInProdliste = value; }
        }

        /// <summary>
        /// Bit 11 set means true; the stored default (clear) keeps the master article selected.
        /// </summary>
        public bool FLArtikelTyp
        {
            get { return (optionen & ARTIKELTYP) == ARTIKELTYP; }
            set { if (value) optionen |= ARTIKELTYP; else optionen &= ~ARTIKELTYP; }
        }
        public KalkPrintOptions KalkDruckOptionen
        {
            get { return kalkPrintOptions; }
            set { kalkPrintOptions = value; }
        }
        /// <summary>
        /// Clamps to the range 0 to 2: 5 becomes 2 and -1 becomes 0. Load writes the field directly
        /// and skips this clamp.
        /// </summary>
        public int DispositionSchema
        {
            get { return this.dispositionSchema; }
            set { this.dispositionSchema = Math.Min(2, Math.Max(0, value)); }
        }
        /// <summary>
        /// Same 0 to 2 clamp as DispositionSchema, which Load also bypasses.
        /// </summary>
        public int TerminierungSchema
        {
            get { return this.terminierungSchema; }
            set { this.terminierungSchema = Math.Min(2, Math.Max(0, value)); }
        }
        public bool AutomatischAuslagernBeiBDE
        {
            get { return this.automatischAuslagernBeiBDE; }
            set { this.automatischAuslagernBeiBDE = value; }
        }
        public PPS.Enumerations.TechnologieStatus TechnologieStartStatus
        {
            get
            {
                return technologieStartStatus;
            }
            set
            {
                technologieStartStatus = value;
            }
        }
        public int ProduktionslistenAnzeigestart
        {
            get
            {
                return produktionslistenAnzeigestart;
            }
            set
            {
                produktionslistenAnzeigestart = value;
            }
        }
        public WindowsControlLibrary.WertEinheit AblaufAngebotWE
        {
            get { return ablaufAngebotWE; }
            set { ablaufAngebotWE = value; }
        }
        public bool TermDel
        {
            get { return termDel; }
            set { termDel = value; }
        }
        public bool DispoDel
        {
            get { return dispoDel; }
            set { dispoDel = value; }
        }
        public WindowsControlLibrary.WertEinheit AblaufWunschendeWE
        {
            get { return ablaufWunschendeWE; }
            set { ablaufWunschendeWE = value; }
        }
        public byte GreenHigh
        {
            get { return greenHigh; }
            set { greenHigh = value; }
        }
        public byte GreenMedium
        {
            get { return greenMedium; }
            set { greenMedium = value; }
        }
        /// <summary>
        /// Setting RedMedium also derives redLow as one below it. With a value of 25, redLow
        /// becomes 24. A value of 0 gives -1 before the byte cast, which in an unchecked context
        /// wraps to 255.
        /// </summary>
        public byte RedMedium
        {
            get { return redMedium; }
            set { redMedium = value; redLow = (byte)(redMedium - 1); }
        }
        /// <summary>
        /// Has no setter of its own; it changes only through the RedMedium setter.
        /// </summary>
        public byte RedLow { get { return redLow; } }
        /// <summary>
        /// Colours are stored as ARGB integers, and 0 means "not set" and reads back as
        /// SystemColors.Control. Fully transparent black, whose ARGB value is 0, therefore cannot
        /// be stored as a colour of its own. The same rule applies to the five colour properties
        /// below.
        /// </summary>
        public Color FarbeRessourcen { get { return (farbeRes != 0) ? Color.FromArgb(farbeRes) : SystemColors.Control; } set { farbeRes = value.ToArgb(); } }
        public Color FarbeMaterial { get { return (farbeMat != 0) ? Color.FromArgb(farbeMat) : SystemColors.Control; } set { farbeMat = value.ToArgb(); } }
        public Color FarbeBaugruppen { get { return (farbeBG != 0) ? Color.FromArgb(farbeBG) : SystemColors.Control; } set { farbeBG = value.ToArgb(); } }
        public Color FarbeTechnologie { get { return (farbeTech != 0) ? Color.FromArgb(farbeTech) : SystemColors.Control; } set { farbeTech = value.ToArgb(); } }
        public Color FarbeArbeitsgang { get { return (farbeArb != 0) ? Color.FromArgb(farbeArb) : SystemColors.Control; } set { farbeArb = value.ToArgb(); } }
        public Color FarbeEntnommenesMaterial { get { return (farbeEntMat != 0) ? Color.FromArgb(farbeEntMat) : SystemColors.Control; } set { farbeEntMat = value.ToArgb(); } }
        public bool AutomatischEinlagern { get { return automatischEinlagern; } set { automatischEinlagern = value; } }
        public bool AutomatischEinlagernBDE { get { return automatischEinlagernBDE; } set { automatischEinlagernBDE = value; } }
        public int MaxZeitEinheit
        {
            get { return maxZeitEinheit; }
            set { maxZeitEinheit = value; }
        }
        /// <summary>
        /// ReLoad assigns billigFLA true and there is no setter, so this returns true once
        /// construction has finished.
        /// </summary>
        public bool BilligsterFremdleistungAnbieter { get { return billigFLA; } }

        #endregion

        #region ... interne methoden ...
        ///die Klasse WindowsControlLibrary.FenvitoEinrichtung enthält die allgemeinen Einstellungen für Fenvito
        private FenvitoEinrichtung fenvitoEinrichtung
        {
            // Fetches the general settings on first access and caches them in zEinrichtung,
            // because the assignment expression both stores and returns the result.
            get { return zEinrichtung == null ? zEinrichtung = FenvitoEinrichtung.GetEinrichtung() : zEinrichtung; }
        }
        #endregion

        #region ... members ...
        private FenvitoEinrichtung zEinrichtung;
        private int RundungAnzeige;
        /// <summary>
        /// Decimal places for quantity calculations, copied from the general settings on each
        /// ReLoad.
        /// </summary>
        public int RundungRechnung;
        /// <summary>
        /// Set by SetModified and cleared by DeleteModified or a successful Save. The property
        /// setters do not change it.
        /// </summary>
        private bool modified;
        private bool billigFLA;
        private int farbeBG;
        private int farbeMat;
        private int farbeRes;
        private int farbeTech;
        private int farbeArb;
        private int farbeEntMat;
        private bool automatischEinlagern;
        private bool automatischAuslagernBeiBDE;
        private bool automatischEinlagernBDE;
        private int dispositionSchema;
        private int terminierungSchema;
        private byte greenHigh;
        private byte greenMedium;
        private byte redMedium;
        private byte redLow;
        private WindowsControlLibrary.WertEinheit ablaufAngebotWE;
        private bool termDel;
        private bool dispoDel;
        private WindowsControlLibrary.WertEinheit ablaufWunschendeWE;
        private int produktionslistenAnzeigestart;
        private int faSchnellDruck;
        private decimal materialZuschlag;
        private decimal maschineZuschlag;
        private decimal lohnZuschlag;
        private decimal fremdleistungZuschlag;
        private bool barchivtoartikelstamm;
        private int staffelnummer;
        private int bezugInProdliste;
        private bool bezugInProdlisteVerwenden;
        /// <summary>
        /// Read and written only as a whole integer by Load and Save.
        /// </summary>
        private int optionen2;
        #endregion

        #region ... construction ...

        /// <summary>
        /// These initialisers run before the constructor body. They are the values that remain when
        /// the table has no row, because Load then assigns nothing.
        /// </summary>
        PPS.Enumerations.TechnologieStatus technologieStartStatus = PPS.Enumerations.TechnologieStatus.InEntwicklung;
        PPS.Planung.Technologien.Druckoptionen.KalkPrintOptions kalkPrintOptions = PPS.Planung.Technologien.Druckoptionen.KalkPrintOptions.TechnologiePosition;
        PPS.Planung.Technologien.Druckoptionen.TechPrintOptions techPrintOptions = PPS.Planung.Technologien.Druckoptionen.TechPrintOptions.TechPosition;
        PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen faDruckOptionen = FADruckOptionen.FALangtext;
        int maxZeitEinheit = 14;
        /// <summary>
        /// RTF text with bracketed tokens. Load uses it as the note whenever flNotiz is still empty
        /// after reading a row. If no row exists, flNotiz stays empty, because that replacement
        /// sits inside the row branch.
        /// </summary>
        string defaultFLNotiz = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1031{\fonttbl{\f0\fnil\fcharset0 Arial;}{\f1\fswiss\fcharset0 Arial;}}
\viewkind4\uc1\pard\tx720\tx1440\tx2160\tx2880\tx3600\tx4320\tx5040\tx5760\tx6480\tx7200\tx7920\tx8640\tx9360\tx10080\tx10800\tx11520\tx12240\tx12960\tx13680\tx14400\tx15120\fs18 Bestellung laut Zeichnungsnummer: [ZNr] \par
Fertigungsauftrag: [FANr] Position: [FAP] (Fremdleistung)\par
Technologie: [TNr] [TBez]\par
Arbeitsgang: [AGNr] [AGBez]\f1\fs20\par
}";
        string flNotiz = "";
        /// <summary>
        /// Default 255 sets bits 0 to 7. That makes the six cost and planning flags true, and the
        /// schema bits 0x40 | 0x80 = 0xC0 make GetPPSKalkulationsSchema return Lagerdurchschnitt.
        /// </summary>
        int optionen = 255;

        /// <summary>
        /// Construction reads the database straight away, so it needs User.Current and its
        /// connection to be available.
        /// </summary>
        public PPSEinrichtung()
        {
            ReLoad();
        }

        /// <summary>
        /// Reads the row first and then replaces unset values, which is why defaults also apply to
        /// zeros that were stored in the table. Thresholds of zero become 75, 50 and 25, and
        /// RedMedium goes through its setter so redLow becomes 24. Because the method is internal,
        /// it can refresh the shared instance in place.
        /// </summary>
        internal void ReLoad()
        {
            this.Load();

            if (this.GreenHigh == 0)
                this.GreenHigh = 75;

            if (this.GreenMedium == 0)
                this.GreenMedium = 50;

            if (this.RedMedium == 0)
                this.RedMedium = 25;

            // A missing WertEinheit becomes the value 2 with the unit that
            // Einheiten.GetEinheitByID returns for id 14, in both places.
            if (ablaufAngebotWE == null)
                ablaufAngebotWE = new WindowsControlLibrary.WertEinheit(2, Einheiten.GetEinheitByID(14));

            if (ablaufWunschendeWE == null)
                ablaufWunschendeWE = new WindowsControlLibrary.WertEinheit(2, Einheiten.GetEinheitByID(14));

            // Restores the start status that the field initialiser gave, in case Load assigned
            // null.
            if (technologieStartStatus == null)
                technologieStartStatus = PPS.Enumerations.TechnologieStatus.InEntwicklung;

            billigFLA = true;
            // The rounding settings come from the general settings, not from the PPSEinrichtung
            // table, and are refreshed on every ReLoad.
            this.RundungAnzeige = this.fenvitoEinrichtung.MengenAngabenNKS_PPS;
            this.RundungRechnung = this.fenvitoEinrichtung.MengenangabenNKS;
        }

        // Einrichtung laden
        void Load()
        {
            // Selects every row but reads at most the first one; when the table is empty, every
            // field keeps its previous value.
            using (IDataReaderEx RdEx = User.Current.Datenbankverbindung.getResultReaderEx("Select * from PPSEinrichtung"))
            {
                if (RdEx.Read())
                {
                    // The colours go through their property setters, which store the ARGB integers
                    // again.
                    this.FarbeBaugruppen = Color.FromArgb(RdEx.GetInt32("FarbeBG"));
                    this.FarbeRessourcen = Color.FromArgb(RdEx.GetInt32("FarbeRes"));
                    this.FarbeMaterial = Color.FromArgb(RdEx.GetInt32("FarbeMat"));
                    this.FarbeTechnologie = Color.FromArgb(RdEx.GetInt32("FarbeTech"));
                    this.FarbeArbeitsgang = Color.FromArgb(RdEx.GetInt32("FarbeArb"));
                    this.FarbeEntnommenesMaterial = Color.FromArgb(RdEx.GetInt32("FarbeEntMat"));
                    this.AutomatischEinlagern = RdEx.GetBoolean("bautoEinlagern");
                    this.AutomatischEinlagernBDE = RdEx.GetBoolean("bautoEinlagernBDE");
                    this.AutomatischAuslagernBeiBDE = RdEx.GetBoolean("bautoAuslagern");
                    // RedMedium is assigned through its property here so that redLow is derived
                    // from the loaded value.
                    this.GreenHigh = RdEx.GetByte("greenHigh");
                    this.GreenMedium = RdEx.GetByte("greenMedium");
                    this.RedMedium = RdEx.GetByte("redMedium");
                    this.TermDel = RdEx.GetBoolean("bTermDel");
                    this.DispoDel = RdEx.GetBoolean("bDispoDel");
                    this.AblaufAngebotWE = WindowsControlLibrary.WE.GetWertEinheit(RdEx, "ablaufAngebot");
                    this.AblaufWunschendeWE = WindowsControlLibrary.WE.GetWertEinheit(RdEx, "ablaufWunschende");
                    this.TechnologieStartStatus = PPS.Enumerations.TechnologieStatus.GetByID(RdEx.GetInt32("technologieStartStatus"));
                    // The lines from here on write fields directly, so they skip the setters,
                    // including the clamps of DispositionSchema, TerminierungSchema and
                    // FaSchnellDruck.
                    this.produktionslistenAnzeigestart = RdEx.GetInt32("produktionslistenAnzeigestart");
                    this.kalkPrintOptions = (KalkPrintOptions)RdEx.GetInt32("xDruckOption");
                    this.techPrintOptions = (TechPrintOptions)RdEx.GetInt32("xTechDruckOption");

                    this.materialZuschlag = RdEx.GetDecimal("fpMaterialZuschlag");
                    this.maschineZuschlag = RdEx.GetDecimal("fpMaschineZuschlag");
                    this.lohnZuschlag = RdEx.GetDecimal("fpLohnZuschlag");
                    this.fremdleistungZuschlag = RdEx.GetDecimal("fpFremdleistungZuschlag");

                    this.barchivtoartikelstamm = RdEx.GetBoolean("bArchivToArtikelstamm");
                    this.staffelnummer = RdEx.GetInt32("Staffelnummer");
                    this.optionen = RdEx.GetInt32("Optionen");
                    this.optionen2 = RdEx.GetInt32("Optionen2");
                    this.faDruckOptionen = (FADruckOptionen)RdEx.GetInt32("xFADruckOption");
                    this.maxZeitEinheit = RdEx.GetInt32("MaxZeitEinheit");
                    // Unpacks the combined column. Example: 13 gives 13 / 10 = 1, so the flag is
                    // true, and 13 % 10 = 3. A stored 7 gives false and 7.
                    this.bezugInProdlisteVerwenden = RdEx.GetInt16("eBezugInProdListe") / PPSEinrichtung.Zählschritte >= 1;
                    this.bezugInProdliste = RdEx.GetInt32("eBezugInProdListe") % PPSEinrichtung.Zählschritte;
                    this.terminierungSchema = RdEx.GetInt16("eTerminierungSchema");
                    this.dispositionSchema = RdEx.GetInt16("eDispositionSchema");
                    this.faSchnellDruck = RdEx.GetInt16("eFaSchnellDruck");
                    // The note column is read only when NotizInDB is true; otherwise flNotiz keeps
                    // its current value, which is the empty string on a first load and is then
                    // replaced by the default text.
                    if (NotizInDB)
                        flNotiz = RdEx.GetString("aFLnotiz");
                    if (flNotiz == "")
                        flNotiz = defaultFLNotiz;
                }

                // Read whether or not a row exists, from the user-level settings keyed by
                // TechnologieEditForm, with true as the default.
                BearbBaugrupp = User.Current.GetBoolValue(typeof(PPS.Planung.Technologien.TechnologieEditForm), "UBGtechSpeichernWarnung", true);
            }
        }
        #endregion

        #region ... implementation ILockableDatensatz ...
        /// <summary>
        /// Edit mode is never entered: the query returns false, there is nothing to leave, and the
        /// record never counts as new.
        /// </summary>
        public bool QueryEditmode()
        {
            return false;
        }
        public bool Editiermodus { get { return false; } }
        public void LeaveEditmode() { }
        public bool IsNew { get { return false; } }
        #endregion

        #region ... implementation Datensatz ...
        public bool Modified { get { return modified; } }
        internal void DeleteModified() { modified = false; }
        public void SetModified()
        {
            modified = true;
        }
        /// <summary>
        /// Reject only calls Delete, whose body is empty, so in-memory changes stay in place and
        /// the database is not touched.
        /// </summary>
        public void Reject() { Delete(); }
        #endregion

        #region ... implementation IDatenbankIZRow ...
        public void Delete() { /* nicht möglich */ }

        /// <summary>
        /// Computed once and cached in the static notizInDB for the rest of the process. The
        /// version string must have at least three dot-separated numeric parts, or the split and
        /// the conversion throw. Example: "2.2.12" gives 2021200, which is below 2021300, so false;
        /// "2.2.13" gives exactly 2021300, so true.
        /// </summary>
        public static bool NotizInDB
        {
            get
            {
                if (notizInDB == -1)
                {
                    var v = User.Current.Mandant.FenvitoVersion;
                    string[] stArr = v.Split('.');
                    int vZ = Convert.ToInt32(stArr[0]) * 1000000 + Convert.ToInt32(stArr[1]) * 10000 + Convert.ToInt32(stArr[2]) * 100;
                    notizInDB = vZ < 2021300 ? 0 : 1;   // Version zu der die Spalte eingefügt wurde
                }
                return notizInDB == 1;
            }
        }

        // PPS-Einrichtung speichern
        public void Save()
        {
            // Any failure inside the try block rolls the transaction back and is rethrown as an
            // ApplicationException that keeps only the original message, not the original
            // exception.
            try
            {
                // Packs the flag and the digit into one number. Example: value 3 with the flag
                // true is saved as 13.
                int bezug1 = bezugInProdliste;
                if (this.bezugInProdlisteVerwenden)
                    bezug1 += PPSEinrichtung.Zählschritte;

                // The delete and the insert share one transaction, so the table ends with exactly
                // one row, and a failed insert does not leave it empty once the rollback has run.
                User.Current.Datenbankverbindung.BeginTransaction();
                User.Current.Datenbankverbindung.nonquery("delete from PPSEinrichtung");
                // The two inserts differ only in the aFLnotiz column, which is written only when
                // NotizInDB says the column exists.
                if (NotizInDB)
                    User.Current.Datenbankverbindung.InsertValues("PPSEinrichtung", new Parameter("FarbeRes", FarbeRessourcen.ToArgb()),
                        new Parameter("FarbeMat", FarbeMaterial.ToArgb()),
                        new Parameter("FarbeBG", FarbeBaugruppen.ToArgb()),
                        new Parameter("FarbeTech", FarbeTechnologie.ToArgb()),
                        new Parameter("FarbeArb", FarbeArbeitsgang.ToArgb()),
                        new Parameter("FarbeEntMat", FarbeEntnommenesMaterial.ToArgb()),
                        new Parameter("bautoEinlagern", automatischEinlagern),
                        new Parameter("bautoEinlagernBDE", automatischEinlagernBDE),
                        new Parameter("greenHigh", greenHigh),
                        new Parameter("greenMedium", greenMedium),
                        new Parameter("redMedium", redMedium),
                        new Parameter("bTermDel", termDel),
                        new Parameter("bDispoDel", dispoDel),
                        new WertParameter("ablaufAngebot", ablaufAngebotWE),
                        new EinheitParameter("ablaufAngebotWE", ablaufAngebotWE),
                        new WertParameter("ablaufWunschende", ablaufWunschendeWE),
                        new EinheitParameter("ablaufWunschendeWE", ablaufWunschendeWE),
                        new Parameter("technologieStartStatus", (int)technologieStartStatus),
                        new Parameter("produktionslistenAnzeigestart", produktionslistenAnzeigestart),
                        new Parameter("bAutoAuslagern", this.automatischAuslagernBeiBDE),
                        new Parameter("xDruckOption", kalkPrintOptions),
                        new Parameter("xTechDruckOption", techPrintOptions),
                        new Parameter("fpMaterialZuschlag", this.materialZuschlag),
                        new Parameter("fpMaschineZuschlag", this.maschineZuschlag),
                        new Parameter("fpLohnZuschlag", this.lohnZuschlag),
                        new Parameter("fpFremdleistungZuschlag", this.fremdleistungZuschlag),
                        new Parameter("bArchivToArtikelstamm", this.barchivtoartikelstamm),
                        new Parameter("Staffelnummer", staffelnummer),
                        new Parameter("Optionen", this.optionen),
                        new Parameter("Optionen2", this.optionen2),
                        new Parameter("xFADruckOption", faDruckOptionen),
                        new Parameter("MaxZeitEinheit", this.maxZeitEinheit),
                        new Parameter("eBezugInProdListe", bezug1),
                        new Parameter("eTerminierungSchema", terminierungSchema),
                        new Parameter("eDispositionSchema", dispositionSchema),
                        new Parameter("aFLnotiz", flNotiz),
                        new Parameter("eFaSchnellDruck", faSchnellDruck));
                else
                    User.Current.Datenbankverbindung.InsertValues("PPSEinrichtung", new Parameter("FarbeRes", FarbeRessourcen.ToArgb()),
                    new Parameter("FarbeMat", FarbeMaterial.ToArgb()),
                    new Parameter("FarbeBG", FarbeBaugruppen.ToArgb()),
                    new Parameter("FarbeTech", FarbeTechnologie.ToArgb()),
                    new Parameter("FarbeArb", FarbeArbeitsgang.ToArgb()),
                    new Parameter("FarbeEntMat", FarbeEntnommenesMaterial.ToArgb()),
                    new Parameter("bautoEinlagern", automatischEinlagern),
                    new Parameter("bautoEinlagernBDE", automatischEinlagernBDE),
                    new Parameter("greenHigh", greenHigh),
                    new Parameter("greenMedium", greenMedium),
                    new Parameter("redMedium", redMedium),
                    new Parameter("bTermDel", termDel),
                    new Parameter("bDispoDel", dispoDel),
                    new WertParameter("ablaufAngebot", ablaufAngebotWE),
                    new EinheitParameter("ablaufAngebotWE", ablaufAngebotWE),
                    new WertParameter("ablaufWunschende", ablaufWunschendeWE),
                    new EinheitParameter("ablaufWunschendeWE", ablaufWunschendeWE),
                    new Parameter("technologieStartStatus", (int)technologieStartStatus),
                    new Parameter("produktionslistenAnzeigestart", produktionslistenAnzeigestart),
                    new Parameter("bAutoAuslagern", this.automatischAuslagernBeiBDE),
                    new Parameter("xDruckOption", kalkPrintOptions),
                    new Parameter("xTechDruckOption", techPrintOptions),
                    new Parameter("fpMaterialZuschlag", this.materialZuschlag),
                    new Parameter("fpMaschineZuschlag", this.maschineZuschlag),
                    new Parameter("fpLohnZuschlag", this.lohnZuschlag),
                    new Parameter("fpFremdleistungZuschlag", this.fremdleistungZuschlag),
                    new Parameter("bArchivToArtikelstamm", this.barchivtoartikelstamm),
                    new Parameter("Staffelnummer", staffelnummer),
                    new Parameter("Optionen", this.optionen),
                    new Parameter("Optionen2", this.optionen2),
                    new Parameter("xFADruckOption", faDruckOptionen),
                    new Parameter("MaxZeitEinheit", this.maxZeitEinheit),
                    new Parameter("eBezugInProdListe", bezug1),
                    new Parameter("eTerminierungSchema", terminierungSchema),
                    new Parameter("eDispositionSchema", dispositionSchema),
                    new Parameter("eFaSchnellDruck", faSchnellDruck));

                // The per-user warning flag is saved through the user settings, not as a column of
                // the table.
                User.Current.SetBoolValue(typeof(PPS.Planung.Technologien.TechnologieEditForm), "UBGtechSpeichernWarnung", BearbBaugrupp);
                User.Current.Datenbankverbindung.Commit();
                // The flag is cleared only after Commit has succeeded; on failure it keeps its
                // value.
                modified = false;
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>
        /// The settings form a single record, so the identifier is fixed at 0.
        /// </summary>
        public int ID { get { return 0; } }
        #endregion

        #region ... allg. Methoden ...
        /// <summary>
        /// Maps each calculation schema to a translated label. Unbekannt and any unmatched value
        /// give the translation of "unbekannt".
        /// </summary>
        public static string KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema kalkulationsSchema)
        {
            if (kalkulationsSchema == PPSEinrichtungKalkSchema.EKPDurchschnitt)
                return Sprachtools.Translate("EKP Durchschnitt");
            else if (kalkulationsSchema == PPSEinrichtungKalkSchema.EKPManuell)
                return Sprachtools.Translate("EKP manuell");
            else if (kalkulationsSchema == PPSEinrichtungKalkSchema.EKP)
                return Sprachtools.Translate("EKP aus Artikelstamm");
            else if (kalkulationsSchema == PPSEinrichtungKalkSchema.FesterAnbieter)
                return Sprachtools.Translate("frei gewählter Anbieter");
            else if (kalkulationsSchema == PPSEinrichtungKalkSchema.BilligsterAnbieter)
                return Sprachtools.Translate("günstigster Anbieter");
            else if (kalkulationsSchema == PPSEinrichtungKalkSchema.Hauptlieferant)
                return Sprachtools.Translate("Hauptlieferant");
            else if (kalkulationsSchema == PPSEinrichtungKalkSchema.Lagerdurchschnitt)
                return Sprachtools.Translate("Lagerdurchschnitt");
            else if (kalkulationsSchema == PPSEinrichtungKalkSchema.MinimaleLieferzeit)
                return Sprachtools.Translate("minimale Lieferzeit");
            else
                return Sprachtools.Translate("unbekannt");
        }

        /// <summary>
        /// Returns true for the resource kinds Arbeitskraft, ArbeitskraftGruppe and
        /// TransportSchein, and also when no resource is passed. Every other structure type gives
        /// false.
        /// </summary>
        public static bool IsLohnTS(IRessourcenInterface ress)
        {
            if (ress != null)
            {
                if (ress.StrukturTyp == StrukturTyp.Arbeitskraft || ress.StrukturTyp == StrukturTyp.ArbeitskraftGruppe || ress.StrukturTyp == StrukturTyp.TransportSchein)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// The shared instance is created by the first call to GetEinrichtung and reused
        /// afterwards. ReLoad refreshes it without creating a new object.
        /// </summary>
        static PPSEinrichtung einrichtung = null;
        /// <summary>
        /// Three values from 0 to 2, the same range that the DispositionSchema and
        /// TerminierungSchema setters clamp to.
        /// </summary>
        public static int AUTO = 0;
        public static int MANUAL = 1;
        public static int QUERY = 2;

        /// <summary>
        /// Values from 0 to 4. FAD_LETZTES and FAD_FA are the lower and upper bounds that
        /// FaSchnellDruck applies when it is read.
        /// </summary>
        public static int FAD_LETZTES = 0;
        public static int FAD_ML = 1;
        public static int FAD_LS = 2;
        public static int FAD_PDLS = 3;
        public static int FAD_FA = 4;

        /// <summary>
        /// Lazy creation means the first caller pays for the database read done in the constructor,
        /// and later callers get the same object.
        /// </summary>
        public static PPSEinrichtung GetEinrichtung()
        {
            if (einrichtung == null)
                einrichtung = new PPSEinrichtung();
            return einrichtung;
        }

        public static string DocTableAG = "ArbeitsgangDokumente";

        /// <summary>
        /// Compares against the thresholds from high to low using strict greater-than. With the
        /// defaults 75, 50 and 25: 80 gives 0, 75 gives 1, 50 gives 2, and both 25 and 0 give 3.
        /// </summary>
        public int GetImageIndexForChance(byte chance)
        {
            if (chance > greenHigh)
                return 0;
            else if (chance > greenMedium)
                return 1;
            else if (chance > redMedium)
                return 2;
            else
                return 3;
        }
        #endregion

        /// <summary>
        /// Cached result of NotizInDB: -1 means not yet computed, 0 means the note column is absent
        /// and 1 means it is present.
        /// </summary>
        static int notizInDB = -1;
    }
}
