/*
 * Builds and maintains one position of a production order, which can be an operation, material,
 * sub-assembly or resource. Its constructors share the same setup: take the current user's
 * database connection, mark the object as new and modified, attach it under a parent position,
 * copy data from a technology position, material assignment or resource, and fill every quantity,
 * time and cost with zero. Properties compute stock figures through the warehouse module,
 * optionally through a static per-article cache, and resolve the technology position lazily.
 * Undo-delete methods restore hidden positions inside a database transaction, and static helpers
 * map resource types and look up operation rows.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.SpecialControls;
using ArtikelModul;
using FiBuModul;
using GeschäftspartnerModul;
using LagerModul;
using PPS.Ressourcen;
using PPS.Ressourcen.Pool;
using PPS.Planung.Technologien;
using PPS.Planung.Arbeitsgänge;
using PPS.Fertigungsaufträge.Enum;
using ProjektModul;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge {
    public partial class FertigungsauftragPosition : ILockableDatensatz, IFertigungsauftragPosition, IFertigungsauftragPositionLight {
        #region Private

        string kurzTextCache="";
        /// <summary>
        /// Remembers CanFremdleistung of the last technology position assigned; starting at true
        /// means the very first assignment never triggers the quantity correction in
        /// TechnologiePositionZuweisen.
        /// </summary>
        bool techPosCanFremdleistung=true;
        #endregion
        #region Interface IFertigungsauftragPosition

        /// <summary>
        /// Vorschlag wieviel Material dem Lager eingelagert werden soll
        /// </summary>
        public WertEinheit EinlagerVorschlag {
            get {
                // Negative suggestions are clamped in the stored object itself, so a stored value
                // of -3 is permanently overwritten with 0 on first read, not only hidden in the
                // result.
                if (einlagerVorschlag.Wert < 0) {
                    einlagerVorschlag.Wert = 0.0m;
                }
                return einlagerVorschlag;
            }
            set { einlagerVorschlag = value; }
        }
        /// <summary>
        /// Vorschlag wieviel Material dem Lager entnommen werden soll
        /// </summary>
        public WertEinheit EntnahmeVorschlag {
            get {
                // Created lazily as zero in the unit of MengeLager, so MengeLager must already be
                // set, which FillWithEmptyData does in every constructor.
                if (this.entnahmeVorschlag == null) {
                    this.entnahmeVorschlag = new WertEinheit(0.0m, this.MengeLager.AktEinheit);
                }
                return this.entnahmeVorschlag;
            }
            set { this.entnahmeVorschlag = value; }
        }
        /// <summary>
        /// Gesamtbestand
        /// </summary>
        public WertEinheit Lagerbestand {
            get {
                // Positions without an article always report zero in MengeLager's unit; with an
                // article the raw stock is converted by VkEinheitZuPpsEinheit and returned in the
                // article's PPSEinheit.
                decimal bestand = 0.0m;

                if(WaWiArtikel != null) { //normales Material

                    // With caching switched on, each article ID is queried from the warehouse only
                    // once and later reads reuse the stored decimal, even if stock has changed
                    // since.
                    if (FertigungsauftragPosition.htLagerBestand != null) {
                        if (FertigungsauftragPosition.htLagerBestand.ContainsKey(WaWiArtikel.ID)) {
                            bestand = (decimal) htLagerBestand[WaWiArtikel.ID];
                        } else {
                            // On a cache miss the stock is read for all storage places (null
                            // argument) and stored under the article ID; the ContainsKey check
                            // prevents a duplicate-key exception from Hashtable.Add.
                            bestand = LagerModul.Lagerverwaltung.Bestand(WaWiArtikel, null);
                            if (FertigungsauftragPosition.htLagerBestand.ContainsKey(WaWiArtikel.ID) == false) {
                                FertigungsauftragPosition.htLagerBestand.Add(WaWiArtikel.ID, bestand);
                            }
                        }
                    } else {
                        // Caching switched off: every read queries the warehouse module again.
                        bestand = LagerModul.Lagerverwaltung.Bestand(WaWiArtikel, null);
                    }

                }
                
                //sonst immer 0
                return WaWiArtikel != null ? new WertEinheit(WaWiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(bestand), WaWiArtikel.BasisArtikel.PPSEinheit) : new WertEinheit(bestand, this.MengeLager.AktEinheit);
            }
        }

        /// <summary>
        /// Static switch shared by all positions: enabling creates an empty cache only if none
        /// exists, disabling discards it completely, so re-enabling later always starts with fresh
        /// values.
        /// </summary>
        public static bool CacheLagerBestandFromDB {
            get {
                return htLagerBestand != null;
            }
            set {
                if (value) {
                    if (htLagerBestand == null) htLagerBestand = new Hashtable();
                } else {
                    htLagerBestand = null;
                }
            }
        }

        public WertEinheit VerfügbarerLagerbestand {
            get {
                decimal bestand = 0.0m;

                if (WaWiArtikel != null) { //normales Material
                    // Never cached: each read fetches current warehouse info for all storage
                    // places.
                    LagerInfo info = LagerModul.Lagerverwaltung.GetLagerInfo(WaWiArtikel, null);                    
                    // Available stock is physical stock plus ordered minus committed, e.g. 10 + 5
                    // - 3 = 12; it can become negative when more is committed than stocked or
                    // ordered.
                    bestand = info.Bestand + info.Bestellt - info.Verfügt;
                }

                //sonst immer 0
                return WaWiArtikel != null ? new WertEinheit(WaWiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(bestand), WaWiArtikel.BasisArtikel.PPSEinheit) : new WertEinheit(bestand, this.MengeLager.AktEinheit);
            }
        }

        /// <summary>
        /// Bestand am gesetzten Lagerplatz
        /// </summary>
        public WertEinheit LagerbestandPlatz {
            get {
                // Returns null instead of zero when no storage place or no article is set, so
                // callers must check for null.
                if(Lagerplatz != null && WaWiArtikel != null) { //normales Material
                    return GetLagerbestandPlatz(Lagerplatz);
                } else {
                    return null;
                }
            }
        }

        /// <summary>
        /// Wieviel vom Material wurde bereits eingelagert
        /// </summary>
        public WertEinheit Eingelagert {
            get { return fpEingelagert; }
            set { fpEingelagert = value; }
        }

        public WertEinheit Entnahme {
            get { return fpEntnahme; }
            set { fpEntnahme = value; }
        }

        /// <summary>
        /// Ist der Artikel seriennummerpflichtig
        /// </summary>
        public bool IstSeriennummerpflichtig {
            // Positions without an article, such as operations or resources, are never
            // serial-number or batch-number bound.
            get { return (WaWiArtikel == null) ? false : (WaWiArtikel.BasisArtikel.SerienNrVerw != SerienNrVerw.Keine); }
        }
        public bool IstChargennummerpflichtig {
            get { return (WaWiArtikel == null) ? false : (WaWiArtikel.BasisArtikel.ChargenNrVerw != ChargenNrVerw.Keine); }
        }
        /// <summary>
        /// Wieviel Artikel haben die Seriennummern
        /// </summary>
        public WertEinheit SeriennrMenge {
            get { return fpSeriennrMenge; }
            set { fpSeriennrMenge = value; }
        }

        /// <summary>
        /// Clearing the cached technology position makes the next TechPosition read in caching mode
        /// fetch it again from the parent or from the technology.
        /// </summary>
        internal void ResetTechPosition() {
            techPosition = null;
        }

        public TechnologiePosition TechPosition {
            get {
                //die Ã¼bergeordnete derjenigen
                bool IstMussÃœberordneteSein = feAuftrag.IsLoading || feAuftrag.TechPositionCaching;

                // While the order is loading or caching is enabled, a cached position is reused,
                // and otherwise the parent's technology position is taken when the parent carries
                // the same TechPosID, avoiding a scan of the technology.
                if(IstMussÃœberordneteSein) {
                    if(techPosition != null) {
                        return techPosition;
                    } else if(oberPosition != null && oberPosition.TechPosID == this.TechPosID) {
                        // laden aus Ã¼bergeordneter
                        return techPosition = oberPosition.TechPosition;
                    }
                }

                // Outside that shortcut the technology's positions are searched by PosID; when
                // nothing matches or TechPosID is 0, the previously stored techPosition is
                // returned unchanged.
                if (TechPosID != 0) {
                    foreach (TechnologiePosition tp in feAuftrag.Technologie.Positioncollection) {
                        if (tp.PosID == TechPosID) {
                            techPosition = tp;
                            break;
                        }
                    }
                }
                return techPosition;
            }
            set {
                // Hidden (deleted) positions never keep a technology position reference.
                if(IsHidden) {
                    techPosition = null;
                } else {
                    techPosition = value;
                }
            }
        }

        public bool Angearbeitet {
            get {
                // For the main position, every position from GetPositionen and its direct
                // sub-positions are checked, two levels deep; a status other than NichtBegonnen, a
                // nonzero actual quantity, a nonzero percentage or any history entry counts as
                // started.
                if (IstHauptPosition) {
                    foreach (FertigungsauftragPosition fap in GetPositionen()) {
                        if (fap.Status != (int)ArbeitsgangStatus.NichtBegonnen || fap.IstMenge.Wert != 0.0m || fap.StatusProzent != 0.0m || fap.history.Count != 0)  {
                            return true;
                        }
                        foreach (FertigungsauftragPosition ufap in fap.unterPositionen) {
                            if (ufap.Status != (int)ArbeitsgangStatus.NichtBegonnen || ufap.IstMenge.Wert != 0.0m || ufap.StatusProzent != 0.0m || ufap.history.Count != 0) {
                                return true;
                            }
                        }
                    }
                } else if (typ == PositionsTyp.Arbeitsgang) {
                    // An operation counts as started by its own values or by those of its material
                    // sub-positions; resource sub-positions are ignored here.
                    if (Status != (int)ArbeitsgangStatus.NichtBegonnen || IstMenge.Wert != 0.0m || StatusProzent != 0.0m || history.Count != 0) {
                        return true;
                    }
                    foreach (FertigungsauftragPosition ufap in unterPositionen) {
                        if (ufap.typ == PositionsTyp.Material) {
                            if (ufap.Status != (int)ArbeitsgangStatus.NichtBegonnen || ufap.IstMenge.Wert != 0.0m || ufap.StatusProzent != 0.0m || ufap.history.Count != 0) {
                                return true;
                            }
                        }
                    }

                } else if (typ == PositionsTyp.Material) {
                    // Material counts as started as soon as anything has been withdrawn from
                    // stock.
                    if (Entnahme.Wert != 0.0m)
                        return true;

                } else if (typ == PositionsTyp.Technologie && IstHauptPosition == false) {
                    // A sub-assembly (technology type that is not the main position) is judged
                    // only by its withdrawal, like material.
                    if (Entnahme.Wert != 0.0m) {
                        return true;
                    }
                }
                // Every other case, including resource positions, reports not started.
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Erstell neues Objekt dieser Klasse an einen bestimmten Fertigungsauftrag gebunden
        /// </summary>
        /// <param name="feAuftrag">anzuhÃ¤ngender Fertigungsauftrag</param>
        public FertigungsauftragPosition(Fertigungsauftrag feAuftrag) {
            // The connection is taken only when a user is logged in; otherwise dbConn stays unset
            // and later database calls on this object depend on it being assigned elsewhere.
            user = User.Current;
            if(user != null) {
                dbConn = user.Datenbankverbindung;
            }

            // New and modified together mark the object as not yet persisted, so saving has to
            // insert it.
            isNew = true;
            isModified = true;

            this.feAuftrag = feAuftrag;
            this.auftragID = feAuftrag.ID;
            // The child, hidden-child, history and number lists are created before
            // FillWithEmptyData so the object is complete before any property is read.
            this.unterPositionen = new ArrayList();
            this.verdeckteUnterPositionen = new ArrayList();
            this.history = new ArrayList();
            this.nummern = new ArrayList();
            this.nummernArchiv = new ArrayList();

            // Quantities start at zero in the unit of the order's target quantity.
            FillWithEmptyData(feAuftrag.Sollmenge.AktEinheit);
        }

        /// <summary>
        /// Erstellen neues FAP fÃ¼r ein Arbeitsgang welcher noch nicht am neuen FA verfÃ¼gbar war
        /// </summary>
        /// <param name="auftrag">aktueller Fertigungsauftrag</param>
        /// <param name="tp">TechnologieposiÃ¼ion anhand der Daten geladen werden</param>
        /// <param name="fapParent">Ã¼bergeordnete Position</param>
        public FertigungsauftragPosition(Fertigungsauftrag auftrag, TechnologiePosition tp, FertigungsauftragPosition fapParent) {
            user = User.Current;
            if(user != null) {
                dbConn = user.Datenbankverbindung;
            }

            isNew = true;
            isModified = true;

            feAuftrag = auftrag;
            auftragID = auftrag.ID;

            // The new position registers itself in the parent's sub-position list before its own
            // lists exist, so the parent already sees it during the remaining setup.
            fapParent.UnterPositionen.Add(this);
            oberPosition = fapParent;
            oberPositionID = fapParent.ID;

            // Called before FillWithEmptyData, so the quantity correction inside it only runs if
            // the quantity fields are already set at this point.
            TechnologiePositionZuweisen(tp);
            // The type is set after the assignment, because TechnologiePositionZuweisen does not
            // set a type itself.
            typ = PositionsTyp.Arbeitsgang;

            this.unterPositionen = new ArrayList();
            this.verdeckteUnterPositionen = new ArrayList();
            this.history = new ArrayList();
            this.nummern = new ArrayList();
            this.nummernArchiv = new ArrayList();

            // Fixed costs come from the operation, and quantities use the unit of the operation's
            // processing quantity.
            fixeKosten = tp.Arbeitsgang.FixeKosten; 
            FillWithEmptyData(tp.Arbeitsgang.Bearbeitungsmenge.AktEinheit);
        }

        /// <summary>
        /// Copies number, description, component and remarks from a technology position; it serves
        /// both the constructor and undoing a deletion of an operation.
        /// </summary>
        internal void TechnologiePositionZuweisen(TechnologiePosition tp) {
            this.PositionsNummer = tp.PositionsNummer.ToString();
            this.techPosID = tp.PosID;
            this.bezeichnung = tp.Arbeitsgang.Bezeichnung;
            this.komponentenNummer = tp.Arbeitsgang.Nummer;
            this.bemerkungenRtf = tp.Bemerkung.ConvertToRtfIfNot();
            this.techPosition = tp;
            this.komponentenID = tp.KomponentID;
            this.isModified = true;

            // Runs only when all quantities exist and the position switches from a technology
            // position without external work to one with it; the external quantity is then
            // subtracted, e.g. actual 10 minus external 4 leaves 6.
            if (SollMenge != null 
            && fpIstMenge != null 
            && fpMehrarbeit != null 
            && tp.CanFremdleistung 
            && !this.techPosCanFremdleistung) {
                    WertEinheit fl = FremdleistungsMenge;
                    IstMenge -= fl;
            }
            
            // Stored after the comparison so the next assignment compares against this position's
            // setting.
            this.techPosCanFremdleistung = tp.CanFremdleistung;
        }

        /// <summary>
        /// Erstellen neues FAP fÃ¼r Rohstoff/Fremdteil oder Baugruppe welches noch nicht am neuen Fertigungsauftrag verfÃ¼gbar war
        /// </summary>
        /// <param name="auftrag">der aktuelle Fertigungsauftrag</param>
        /// <param name="mbase">Material- bzw. BaugruppenPosition anhand welcher die benötigten Daten geladen werden</param>
        /// <param name="fapParent">Ã¼bergeordnete Position</param>
        public FertigungsauftragPosition(Fertigungsauftrag auftrag, MatZuordnungBase mbase, FertigungsauftragPosition fapParent) {
            user = User.Current;
            if(user != null) {
                dbConn = user.Datenbankverbindung;
            }

            isNew = true;
            isModified = true;

            feAuftrag = auftrag;
            auftragID = auftrag.ID;

            // Material data is copied before the parent link is made and before FillWithEmptyData,
            // which afterwards resets LieferantenID to 0.
            MaterialZuordnungZuweisen(mbase);

            fapParent.UnterPositionen.Add(this);
            oberPosition = fapParent;
            oberPositionID = fapParent.ID;

            this.unterPositionen = new ArrayList();
            this.verdeckteUnterPositionen = new ArrayList();
            this.history = new ArrayList();
            this.nummern = new ArrayList();
            this.nummernArchiv = new ArrayList();

            // Quantities use the unit of the fixed quantity when one exists, otherwise a unit
            // looked up by its ID.
            FillWithEmptyData(mbase.MengeFix != null ? mbase.MengeFix.AktEinheit : Einheiten.GetEinheitByID(32));
        }

        /// <summary>
        /// Every MatZuordnungBase that is not a MaterialPosition is handled as a BaugruppenPosition
        /// and becomes a technology-type position whose component is the sub-assembly's technology.
        /// </summary>
        internal void MaterialZuordnungZuweisen(MatZuordnungBase mbase) {
            TechPosMatZuordnungID = mbase.MatZuOrdnungID;
            this.techPosID = mbase.TechPosID;
            if(mbase is MaterialPosition) {
                var mp = mbase as MaterialPosition;

                typ = PositionsTyp.Material;
                // alte Verwendung von der KomponentenID (v_materialbasisartikel)
                komponentenID = mp.Artikel.ID;
                techposmatID = mp.MatZuOrdnungID;

                bezeichnung = mp.PrintBezeichnung;
                komponentenNummer = mp.PrintNummer;

                // Supplier ID and name are copied only when the base article has a supplier;
                // otherwise the previous values stay.
                if(mp.Artikel.BasisArtikel.Lieferant != null) {
                    lieferantenID = mp.Artikel.BasisArtikel.Lieferant.ID;
                    lieferant = mp.Artikel.BasisArtikel.Lieferant.Firmenname;
                }
            } else {
                var bp = mbase as BaugruppenPosition;

                typ = PositionsTyp.Technologie;
                komponentenID = bp.TechnologieID;
                techposmatID = bp.MatZuOrdnungID;

                bezeichnung = mbase.Bezeichnung;
                komponentenNummer = mbase.Nummer;
            }
        }

        /// <summary>
        /// Erstellen neues FAP fÃ¼r Ressource welches noch nicht am neuen Fertigungsauftrag verfÃ¼gbar war
        /// </summary>
        /// <param name="auftrag">der aktuelle Fertigungsauftrag</param>
        /// <param name="elr">technologische Ressource anhand welcher die benötigten Daten generiert werden</param>
        /// <param name="fapParent">Ã¼bergeordnete Position</param>
        public FertigungsauftragPosition(Fertigungsauftrag auftrag, EigenleistungRessourcen elr, FertigungsauftragPosition fapParent) {
            // Expects User.Current to be set, since its connection is read directly.
            user = Benutzerverwaltung.User.Current;
            this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

            isNew = true;
            isModified = true;

            feAuftrag = auftrag;
            auftragID = auftrag.ID;

            // An unknown resource structure type throws ApplicationException here, before the
            // position is linked to the parent.
            this.typ = FertigungsauftragPosition.RessourcenStrukturTyp2PositionsTyp(elr.Ressource.StrukturTyp);

            fapParent.UnterPositionen.Add(this);
            this.oberPosition = fapParent;
            this.oberPositionID = fapParent.ID;

            this.komponentenID = elr.Ressource.ID;
            // The parent must be able to resolve its TechPosition, because the resource shares the
            // parent's technology position ID.
            this.techPosID = fapParent.TechPosition.PosID;

            this.bezeichnung = elr.Ressource.Bezeichnung;
            this.komponentenNummer = elr.Ressource.Nummer;

            this.unterPositionen = new ArrayList();
            this.verdeckteUnterPositionen = new ArrayList();
            this.history = new ArrayList();
            this.nummern = new ArrayList();
            this.nummernArchiv = new ArrayList();

            FillWithEmptyData(feAuftrag.Sollmenge.AktEinheit);
        }

        #region Stuff

        /// <summary>
        /// Returns the ID of the first etyp 1 row for this order and technology position, or 0 when
        /// there is none.
        /// </summary>
        public static int GetAGFAPID(int techPosID, int faidID) {
            DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

            using(IDataReaderEx result = dbConn.getResultReaderEx("SELECT positionid FROM fertigungsauftragsposition WHERE auftragid = " + faidID + " AND etyp = 1 AND techposid = " + techPosID)) {
                if(result.Read()) {
                    return result.GetInt32("positionid");
                }
            }
            return 0;
        }

        /// <summary>
        /// Same lookup as GetAGFAPID, but returns the position number, or an empty string when no
        /// row matches.
        /// </summary>
        public static string GetAGFAPNummer(int techPosID, int faidID) {
            DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

            using(IDataReaderEx result = dbConn.getResultReaderEx("SELECT apositionsnummer FROM fertigungsauftragsposition WHERE auftragid = " + faidID + " AND etyp = 1 AND techposid = " + techPosID)) {
                if(result.Read()) {
                    return result.GetString("apositionsnummer");
                }
            }
            return "";
        }

        /// <summary>
        /// Inverse of PositionsTyp2RessourcenStrukturTyp; each of the six resource kinds maps to
        /// exactly one position type, and any other value throws.
        /// </summary>
        public static PositionsTyp RessourcenStrukturTyp2PositionsTyp(StrukturTyp strukturTyp) {
            if(strukturTyp == StrukturTyp.Maschine) {
                return PositionsTyp.Maschine;
            } else if(strukturTyp == StrukturTyp.Arbeitskraft) {
                return PositionsTyp.Mitarbeiter;
            } else if(strukturTyp == StrukturTyp.LohnPool) {
                return PositionsTyp.LohnPool;
            } else if(strukturTyp == StrukturTyp.MaschinenPool) {
                return PositionsTyp.MaschPool;
            } else if(strukturTyp == StrukturTyp.Werkzeug) {
                return PositionsTyp.Werkzeuge;
            } else if(strukturTyp == StrukturTyp.ArbeitskraftGruppe) {
                return PositionsTyp.Arbeitskraftgruppe;
            } else {
                throw new ApplicationException(Sprachtools.Translate("Unbekannter Ressourcentyp!"));
            }
        }

        public static StrukturTyp PositionsTyp2RessourcenStrukturTyp(PositionsTyp positionsTyp) {
            if(positionsTyp == PositionsTyp.Maschine) {
                return StrukturTyp.Maschine;
            } else if(positionsTyp == PositionsTyp.Mitarbeiter) {
                return StrukturTyp.Arbeitskraft;
            } else if(positionsTyp == PositionsTyp.LohnPool) {
                return StrukturTyp.LohnPool;
            } else if(positionsTyp == PositionsTyp.MaschPool) {
                return StrukturTyp.MaschinenPool;
            } else if(positionsTyp == PositionsTyp.Werkzeuge) {
                return StrukturTyp.Werkzeug;
            } else if(positionsTyp == PositionsTyp.Arbeitskraftgruppe) {
                return StrukturTyp.ArbeitskraftGruppe;
            } else {
                throw new ApplicationException(Sprachtools.Translate("Unbekannter Positionstyp!"));
            }
        }

        /// <summary>
        /// The position type is mapped back to a structure type for the query; an unknown type, a
        /// parse failure or a database error all end in 0, the same value as no match.
        /// </summary>
        internal int GetRessourcenHeaderID() {
            try {
                string query = "SELECT ressourcenheaderid FROM ressourcenheader WHERE typid = " + (int) PositionsTyp2RessourcenStrukturTyp(this.Typ) + " AND ressourcenid = " + this.komponentenID;
                IList res = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn(query);
                if(res.Count == 0) {
                    return 0;
                } else {
                    // The first column value is parsed from a string, so it must arrive as a
                    // string.
                    return int.Parse((string)(res[0]));
                }
            } catch { return 0; }
        }

        /// <summary>
        /// For pool and group resources the factor is the number of sub-resources, e.g. a pool with
        /// 3 machines gives 3; single resources and all other types give 1.
        /// </summary>
        internal decimal GetPoolFaktorRessource() {
            if(Typ == PositionsTyp.Arbeitskraftgruppe) {
                // Anzahl der Unterressourcen des Pools holen
                return (decimal) ArbeitskraftGruppe.GetAnzahlSubRessourcen(this.komponentenID);
            } else if(Typ == PositionsTyp.LohnPool) {
                // Anzahl der Unterressourcen des Pools holen
                return (decimal) Lohnpool.GetAnzahlSubRessourcen(this.komponentenID);
            } else if(Typ == PositionsTyp.MaschPool) {
                // Anzahl der Unterressourcen des Pools holen
                return (decimal) Maschinenpool.GetAnzahlSubRessourcen(this.komponentenID);
            } else {
                // Default
                return 1.0m;
            }
        }
        
        /// <summary>
        /// Resets a position to a clean zero state: quantities use the given unit, all times use
        /// one fixed unit looked up by ID, costs are 0 and the status is NichtBegonnen.
        /// </summary>
        private void FillWithEmptyData(Einheit einheit) {
            WertEinheit zeroeinheit = new WertEinheit(0.0m, einheit);
            WertEinheit zeroeinheitZeit = new WertEinheit(0.0m, Einheiten.GetEinheitByID(12));

            Status = (int)ArbeitsgangStatus.NichtBegonnen;

            IstMenge = zeroeinheit;
            SollMenge = zeroeinheit;
            Nacharbeit = zeroeinheit;
            Mehrarbeit = zeroeinheit;
            Ausschuss = zeroeinheit;
            
            IstZeit = zeroeinheitZeit;
            SollZeit = zeroeinheitZeit;
            IstZeitMaschine = zeroeinheitZeit;
            SollZeitMaschine = zeroeinheitZeit;
            RüstzeitIst = zeroeinheitZeit;
            RüstzeitSoll = zeroeinheitZeit;
            IstKosten = 0.0m;
            SollKosten = 0.0m;
            
            MengeEF = zeroeinheit;
            MengeFF = zeroeinheit;
            MengeLager = zeroeinheit;

            this.Eingelagert = zeroeinheit;
            this.Entnahme = zeroeinheit;
            LieferantenID = 0;
            this.lagerPlatzID = 0;
            SeriennrMenge = zeroeinheit;

        }

        /// <summary>
        /// Moves a child from the visible to the hidden list by ID; only the first match is
        /// removed, and the flag stays true only when no hidden entry has the same ID, so the child
        /// is hidden at most once.
        /// </summary>
        private void UnterpositionVerdecken(FertigungsauftragPosition unterFap) {
            int i;
            for(i = 0; i < unterPositionen.Count; i++) {
                if(((FertigungsauftragPosition)unterPositionen[i]).ID == unterFap.ID) {
                    unterPositionen.RemoveAt(i);
                    break;
                }
            }
            bool existiert = true;
            for(int j = 0; j < verdeckteUnterPositionen.Count; j++) {
                if(((FertigungsauftragPosition)verdeckteUnterPositionen[j]).ID == unterFap.ID) {
                    existiert = false;
                    break;
                }
            }
            if(existiert) {
                verdeckteUnterPositionen.Add(unterFap);
            }
        }

        /// <summary>
        /// Reverse of UnterpositionVerdecken: removes the first hidden entry with the same ID and
        /// adds the child back to the visible list only if no visible entry has that ID.
        /// </summary>
        private void UnterpositionVerdeckenRückgängig(FertigungsauftragPosition unterFap) {
            int i;
            for(i = 0; i < verdeckteUnterPositionen.Count; i++) {
                if(((FertigungsauftragPosition)verdeckteUnterPositionen[i]).ID == unterFap.ID) {
                    verdeckteUnterPositionen.RemoveAt(i);
                    break;
                }
            }
            bool existiert = true;
            for(int j = 0; j < unterPositionen.Count; j++) {
                if(((FertigungsauftragPosition)unterPositionen[j]).ID == unterFap.ID) {
                    existiert = false;
                    break;
                }
            }
            if(existiert) {
                unterPositionen.Add(unterFap);
            }
        }

        /// <summary>
        /// Undoes the deletion of material or sub-assembly positions only; other types return false
        /// without touching the database.
        /// </summary>
        internal bool LöschenRückgängigTechMat(MatZuordnungBase mbase) {
            if(this.typ != PositionsTyp.Material && this.typ != PositionsTyp.Technologie) {
                return false;
            }
            // All steps share one transaction; any exception rolls it back and returns false,
            // while true means the deletion record was removed and the position is visible again.
            dbConn.BeginTransaction();
            try {
                gelöschteFAPDaten.Delete();
                this.MaterialZuordnungZuweisen(mbase);
                // Restores the stock withdrawal before the position is made visible in its parent
                // again.
                LagerentnahmeWiederherstellen();
                oberPosition.UnterpositionVerdeckenRückgängig(this);
                this.isDeleted = false;
                gelöschteFAPDaten = null;
                this.SetModified();
                dbConn.Commit();
            } catch {
                dbConn.Rollback();
                return false;
            }
            return true;
        }

        internal bool LöschenRückgängigAG(TechnologiePosition techPos) {
            // Returns false only for a position that is neither hidden nor an operation; hidden
            // positions of any type continue.
            if(!this.IsHidden && this.typ != PositionsTyp.Arbeitsgang) {
                return false;
            }
            dbConn.BeginTransaction();
            try {
                gelöschteFAPDaten.Delete();
                this.TechnologiePositionZuweisen(techPos);
                oberPosition.UnterpositionVerdeckenRückgängig(this);
                // Hidden sub-positions of the operation get the restored position number as prefix
                // and are saved at once inside the same transaction.
                foreach(FertigungsauftragPosition unterFAP in this.verdeckteUnterPositionen) {
                    unterFAP.PositionsNummerSetPrefix(techPos.PositionsNummer);
                    unterFAP.Save(this.feAuftrag.ID, false);
                }
                this.isDeleted = false;
                gelöschteFAPDaten = null;
                // The stored position number is set after the sub-positions were renumbered.
                this.aPositionsNummer = techPos.PositionsNummer.ToString();
                this.SetModified();
                dbConn.Commit();
            } catch {
                dbConn.Rollback();
                return false;
            }
            return true;
        }

        internal bool LöschenRückgängigRess() {
            // Returns false only when the position is not hidden and is not one of the five listed
            // resource types; tool positions therefore pass only when hidden.
            if(!this.IsHidden && (this.typ != PositionsTyp.Arbeitskraftgruppe 
                              && this.typ != PositionsTyp.LohnPool
                              && this.typ != PositionsTyp.Mitarbeiter
                              && this.typ != PositionsTyp.Maschine
                              && this.typ != PositionsTyp.MaschPool)) {
                return false;
            }
            dbConn.BeginTransaction();
            try {
                gelöschteFAPDaten.Delete();
                oberPosition.UnterpositionVerdeckenRückgängig(this);
                this.isDeleted = false;
                gelöschteFAPDaten = null;
                this.SetModified();
                dbConn.Commit();
            } catch {
                dbConn.Rollback();
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Shorthand that saves under the current parent ID with false as third argument.
        /// </summary>
        public void Save(int FEAID, bool delTechMember) {
            Save(FEAID, delTechMember, false, this.oberPositionID);
        }
    }
}
