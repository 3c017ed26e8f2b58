/*
 * Turns a technology's work-step positions into the per-step cost basis for a multi-stage markup
 * sales calculation. GetZuschlagsgrundlagenSEK walks the positions that have a variable or fixed
 * quantity and works out how many runs the order needs. For in-house steps it then collects
 * material costs, per-worker labour and machine or team pool labour. For outsourced steps it picks
 * the cheapest valid tiered purchase price instead. Each step's figures go into one
 * AG_mit_Technologiedaten record, and the finished list replaces the calculation's
 * Technologiegrößen after the loop.
 */
using System;
using PPS.Planung.Technologien.Kalkulation2.Collections;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using PPS.Planung.Technologien.Kalkulation2.Controlklassen;

using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen;
using Artikel = ArtikelModul.Artikel;
using Rabatt = ArtikelModul.Rabatte.Rabatt;
using RabattTyp =ArtikelModul.Rabatte.RabattTyp;
using BasisArtikel = ArtikelModul.BasisArtikel;
using RabattCollection = ArtikelModul.Rabatte.RabattCollection;


namespace PPS.Planung.Technologien.Kalkulation2.Controlklassen
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of calculations, and calls do not
    /// affect each other.
    /// </summary>
    public class ControlMehrstufigeZuschlagskalkulationVK
    {
        #region Konstruktoren

        public ControlMehrstufigeZuschlagskalkulationVK()
        {

        }

        #endregion

        #region Offlinefähigkeit nach Zuschlag berechnen

        /// <summary>
        /// Reads kalkulation.MengeAb and technolgie.Losgröße for every counted position, and reads
        /// the scrap data of each position's Eigenleistung even when the step is outsourced. It
        /// also writes back onto the technology, because null material quantities are replaced by
        /// zero values.
        /// </summary>
        public void GetZuschlagsgrundlagenSEK(MehrstufigeZuschlagskalkulationVK kalkulation, Technologie technolgie)
        {
            Technologiegrößen technologiegrößenSEK = new Technologiegrößen();

            #region  Grundlagen SEK berechnen
            // These four values are declared outside the position loop and are set again for
            // every position.
            Decimal devBearbeitungLosgr = new Decimal(0);
            Decimal devMengeDurchLosgr = new Decimal(0);
            Decimal devBenötigteMengeProStk = new Decimal(0);
            Decimal devBenötigterFa = new Decimal(0);
            Arbeitsgang ag;
            MaterialCollectionProAG materialGKCollectionProAG;
            FertigungsCollectionProAG fertigungGKCollectionProAG;
            LohnPoolCollectionProAG lohnpoolGKCollectionProAG;
            Decimal decAnzahlArbeitsgänge;
            WertEinheit benötigteMengeProAG;
            WertEinheit vonAusMenge;
            bool eigengefertigt;
            bool fremgefertigt;

            WertEinheit wertEinheit;
            WertEinheit wertEinheit2;
            WertEinheit wertEinheit3;
            WertEinheit devBestellmenge = null;

            WertEinheit ausschussFix;
            Decimal ausschussQuote;
            Decimal ekp;
            Decimal ekmm;
            Decimal preisMin;
            Decimal vk;
            Decimal s2;

            foreach (TechnologiePosition tp in technolgie.Positioncollection)
            {
                // A position with both quantities at zero gets no record at all, so the result can
                // hold fewer entries than the technology has positions.
                if (tp.MengeVar != 0 || tp.MengeFix != 0)
                {
                    #region  Grundlagen abspeichern
                    ag = tp.Arbeitsgang;
                    materialGKCollectionProAG = new MaterialCollectionProAG();
                    fertigungGKCollectionProAG = new FertigungsCollectionProAG();
                    lohnpoolGKCollectionProAG = new LohnPoolCollectionProAG();
                    ausschussFix = tp.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix;
                    ausschussQuote = tp.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote;
                    // The number of runs computed here is the multiplier used below for variable
                    // material quantities, per-run processing times and labour, and the outsourced
                    // order quantity.
                    devBearbeitungLosgr = MengenVerrechner.ArbeitsgangSollMengeBerechnen(technolgie.Losgröße, kalkulation.MengeAb, tp.BearbeitungsMenge, tp.BenötigteMenge, tp.MengeFix, ausschussFix, ausschussQuote, true);
                    eigengefertigt = false;
                    fremgefertigt = false;
                    // This ratio is only copied into the result record and is not used in any cost
                    // figure.
                    devMengeDurchLosgr = WertEinheit.Dividieren(kalkulation.MengeAb, technolgie.Losgröße, false, false);
                    devBenötigteMengeProStk = tp.MengeVar;
                    devBenötigterFa = tp.MengeFix;
                    // In-house costing runs only when the position cannot be outsourced. A
                    // position with both flags set is costed only as outsourced, and a position
                    // with neither flag set gets empty collections and both flags false.
                    if (tp.CanEigenleistung == true && tp.CanFremdleistung == false)
                    {
                        eigengefertigt = true;
                        decAnzahlArbeitsgänge = new Decimal(0);
                        benötigteMengeProAG = null;
                        vonAusMenge = null;
                        foreach (MaterialPosition tm in tp.MaterialCollection)
                        {
                            // Materials with neither a variable nor a fixed quantity are skipped
                            // and produce no MaterialDaten entry.
                            if (tm.GetMengeVar() != null || tm.MengeFix != null)
                            {

                                #region  Material im Detail
                                BasisArtikel ba = tm.Artikel.BasisArtikel;

                                ekp = tm.Artikel.EKP;
                                ekmm = ekp * (1 / ba.FaktorEkZuVK) / ba.EKMenge;
                                Decimal decimal3 = ekmm / ba.FaktorVkZuPPS;
                                // A missing quantity is replaced by zero in the article's PPS unit
                                // and stored on the material position, so the arithmetic below
                                // never sees null.
                                if (tm.GetMengeVar() == null)
                                {
                                    tm.MengeVar = new WertEinheit(new Decimal(0), ba.PPSEinheit);
                                }
                                wertEinheit = tm.GetMengeVar().GetConverted(ba.PPSEinheit);
                                if (tm.MengeFix == null)
                                {
                                    tm.MengeFix = new WertEinheit(new Decimal(0), ba.PPSEinheit);
                                }
                                wertEinheit2 = tm.MengeFix.GetConverted(ba.PPSEinheit);

                                // Total material need is the per-run quantity times the runs plus
                                // the fixed quantity. Example: 10 runs, 2 kg per run and 1 kg
                                // fixed give 21 kg.
                                wertEinheit3 = devBearbeitungLosgr * wertEinheit + wertEinheit2;

                                Decimal decimal4 = wertEinheit3.Wert / ba.FaktorVkZuPPS;
                                // Converts the total from PPS units into purchase units, because
                                // the purchase price tiers are looked up against that quantity.
                                Decimal ak = decimal4 / ba.FaktorEkZuVK;





                                // The article is loaded again by its ID, and its purchase price
                                // for quantity ak is taken. That tier price, not the EKP read
                                // above, sets the unit price stored below.
                                Artikel al = Artikel.Load(tm.Artikel.ID);

                                Rabatt ap_r = al.GetEinkaufspreisFürMenge(ak);

                                Decimal decimal5 = ap_r.Wert;
                                // Turns the tier price into a price per PPS unit. Example: 50 per
                                // EKMenge of 100 with both factors at 1 gives 0.5 per unit.
                                Decimal ekmma = decimal5 * (1 / ba.FaktorEkZuVK) / ba.EKMenge;
                                Decimal decimal6 = ekmma / ba.FaktorVkZuPPS;



                                Decimal decimal7 = decimal6;
                                // Line amount is total quantity times unit price. Continuing the
                                // example, 21 units at 0.5 give 10.5.
                                Decimal dezwert = wertEinheit3.Wert * decimal7;



                                decAnzahlArbeitsgänge = devBearbeitungLosgr;
                                benötigteMengeProAG = wertEinheit;
                                vonAusMenge = wertEinheit2;

                                // MengeVar and MengeFix hold the per-run and fixed quantities in
                                // PPS units, and WertEinh holds their combined total.
                                MaterialDaten materialGK = new MaterialDaten();
                                materialGK.MatID = ba.ArtikelID;
                                materialGK.StrMatBezeichnung = tm.Bezeichnung;
                                materialGK.WertEinh = wertEinheit3;



                                materialGK.Einzelpreis = decimal6;
                                materialGK.AnzahlArbeitsgänge = decAnzahlArbeitsgänge;
                                materialGK.DecBetrag = dezwert;
                                if (benötigteMengeProAG != null)
                                {
                                    materialGK.MengeVar = benötigteMengeProAG;
                                }
                                if (vonAusMenge != null)
                                {
                                    materialGK.MengeFix = vonAusMenge;
                                }
                                materialGKCollectionProAG.Add(materialGK);
                                #endregion
                            }
                        }

                        #region  Bearbeiter rein mit Zuschlagssatz EPE
                        Decimal decimal9 = new Decimal(0);
                        Decimal decimal10 = new Decimal(0);
                        // Each resource is checked against two separate type tests. Workers become
                        // FertigungsDaten entries, and machines or teams become LohnPoolDaten
                        // entries. Other resource types add nothing.
                        foreach (EigenleistungRessourcen er in ag.Eigenleistung.Ressourcen)
                        {
                            WertEinheit wertEinheit4 = null;
                            WertEinheit wertEinh1 = null;
                            if (er.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft)
                            {
                                // The cast assumes every resource of type Arbeitskraft is an
                                // Arbeitskraft instance.
                                int mitarbeiterID = ((Arbeitskraft)er.Ressource).Personal.ID;
                                string mitarbeiterName = er.Ressource.Bezeichnung;
                                decAnzahlArbeitsgänge = devBearbeitungLosgr;

                                // In a branch not taken, wertEinheit4 and wertEinh1 stay null,
                                // because they are declared for every resource.
                                decimal9 = er.KostenTSminLohn;

                                WertEinheit wertEinh = null;
                                WertEinheit wertEinhl = null;
                                // A worker who both sets up and processes is charged setup once
                                // plus processing per run. Example: TA 30, TS 2, 10 runs, setup
                                // rate 1 and processing rate 0.5 give time 30 + 20 = 50 and cost
                                // 30 + 10 = 40.
                                if (er.Einrichter == true && er.Bearbeiter == true)
                                {
                                    wertEinheit4 = ag.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(Einheiten.GetEinheitByID(12));
                                    wertEinh1 = ag.Eigenleistung.Zeitobjekt.TA.GetConverted(Einheiten.GetEinheitByID(12));
                                    WertEinheit wertEinh2 = ag.Eigenleistung.Zeitobjekt.TA.GetConverted(Einheiten.GetEinheitByID(12));
                                    WertEinheit wertEinh3 = ag.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(Einheiten.GetEinheitByID(12)) * devBearbeitungLosgr;
                                    wertEinh = wertEinh2 + wertEinh3;
                                    WertEinheit wertEinhl1 = ag.Eigenleistung.Zeitobjekt.TA.GetConverted(Einheiten.GetEinheitByID(12)) * er.KostenTAmin;

                                    WertEinheit wertEinhl2 = ag.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(Einheiten.GetEinheitByID(12)) * er.KostenTSminLohn;
                                    WertEinheit wertEinhl3 = wertEinhl2 * devBearbeitungLosgr;
                                    wertEinhl = wertEinhl1 + wertEinhl3;
                                }
                                else if (er.Einrichter == true)
                                {
                                    wertEinh1 = ag.Eigenleistung.Zeitobjekt.TA.GetConverted(Einheiten.GetEinheitByID(12));
                                    wertEinh = ag.Eigenleistung.Zeitobjekt.TA.GetConverted(Einheiten.GetEinheitByID(12));
                                    wertEinhl = ag.Eigenleistung.Zeitobjekt.TA.GetConverted(Einheiten.GetEinheitByID(12)) * er.KostenTAmin;


                                }
                                else if (er.Bearbeiter == true)
                                {
                                    wertEinheit4 = ag.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(Einheiten.GetEinheitByID(12));
                                    wertEinh = ag.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(Einheiten.GetEinheitByID(12)) * devBearbeitungLosgr;


                                    WertEinheit wertEinhl2 = ag.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(Einheiten.GetEinheitByID(12)) * er.KostenTSminLohn;

                                    wertEinhl = wertEinhl2 * devBearbeitungLosgr;
                                }


                                // If the worker is neither setter nor processor, ArbeitsStunden
                                // and Lohn stay null. LohnMinutenSatz always carries the
                                // processing rate, even for a setup-only worker.
                                FertigungsDaten fa = new FertigungsDaten();
                                fa.MitarbeiterID = mitarbeiterID;
                                fa.StrMitarbeiterName = mitarbeiterName;
                                fa.ArbeitsStunden = wertEinh;
                                fa.Lohn = wertEinhl;
                                fa.LohnMinutenSatz = decimal9;

                                fa.AnzahlArbeitsgänge = decAnzahlArbeitsgänge;
                                fa.Bearbeitungszeit = wertEinheit4;
                                fa.Rüstzeit = wertEinh1;
                                fertigungGKCollectionProAG.Add(fa);

                            }
                            // Machine and team resources go into the pool collection, with their
                            // counts of resources multiplying time and cost.
                            if (er.Ressource.StrukturTyp == StrukturTyp.Masch_Anlage || er.Ressource.StrukturTyp == StrukturTyp.RessTeamMasch)
                            {

                                int lohnpoolID = ((IDatabaseRow)er.Ressource).ID;
                                string lohnpoolName = er.Ressource.Bezeichnung;
                                int AnzahlEingesetzteMitarbeiter = er.AnzahlRessourcen;
                                decAnzahlArbeitsgänge = devBearbeitungLosgr;
                                // The pool rate for a Gespann is the processing rate split across
                                // its members, while a Team and a plain machine use it whole.
                                // Example: rate 1.2 across 3 members gives 0.4. An empty member
                                // list makes the division throw.
                                if (er.Ressource.StrukturTyp == StrukturTyp.RessTeamMasch)
                                {
                                    ArbeitskraftGruppe arbeitskraftGruppe_r = (ArbeitskraftGruppe)er.Ressource;
                                    // For any other group status the rate is not set here, so it
                                    // keeps the previous pool resource's value within this
                                    // position, or zero for the first one.
                                    if (arbeitskraftGruppe_r.SpStatus == SpezifikationStatus.Gespann)
                                    {
                                        decimal10 = (er.KostenTSminLohn / (Decimal)(arbeitskraftGruppe_r.ArbeitskraftListe.Count));
                                    }
                                    else if (arbeitskraftGruppe_r.SpStatus == SpezifikationStatus.Team)
                                    {
                                        decimal10 = er.KostenTSminLohn;
                                    }
                                }
                                else
                                {
                                    decimal10 = er.KostenTSminLohn;
                                }

                                WertEinheit wertEinh4 = null;
                                WertEinheit wertEinh4l = null;
                                // Unlike worker costing, setup time here is priced at the pool
                                // rate, and both times are multiplied by AnzahlRessourcen.
                                // Example: TA 30, TS 2, 10 runs, 2 resources and rate 0.4 give
                                // time 60 + 40 = 100 and cost 24 + 16 = 40.
                                if (er.Einrichter == true && er.Bearbeiter == true)
                                {
                                    wertEinheit4 = ag.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(Einheiten.GetEinheitByID(12));
                                    wertEinh1 = ag.Eigenleistung.Zeitobjekt.TA.GetConverted(Einheiten.GetEinheitByID(12));

                                    WertEinheit wertEinh5 = ag.Eigenleistung.Zeitobjekt.TA.GetConverted(Einheiten.GetEinheitByID(12)) * er.AnzahlRessourcen;
                                    WertEinheit wertEinh6 = ag.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(Einheiten.GetEinheitByID(12)) * devBearbeitungLosgr * er.AnzahlRessourcen;

                                    wertEinh4 = wertEinh5 + wertEinh6;

                                    WertEinheit wertEinhl1 = ag.Eigenleistung.Zeitobjekt.TA.GetConverted(Einheiten.GetEinheitByID(12)) * decimal10 * er.AnzahlRessourcen; //TA Einrichter
                                    WertEinheit wertEinhl2 = ag.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(Einheiten.GetEinheitByID(12)) * decimal10 * er.AnzahlRessourcen; //TS Bearbeiter

                                    WertEinheit wertEinhl3 = wertEinhl2 * devBearbeitungLosgr;

                                    wertEinh4l = wertEinhl1 + wertEinhl3;
                                }
                                else if (er.Einrichter == true)
                                {
                                    wertEinh1 = ag.Eigenleistung.Zeitobjekt.TA.GetConverted(Einheiten.GetEinheitByID(12));
                                    wertEinh4 = ag.Eigenleistung.Zeitobjekt.TA.GetConverted(Einheiten.GetEinheitByID(12)) * er.AnzahlRessourcen;

                                    wertEinh4l = ag.Eigenleistung.Zeitobjekt.TA.GetConverted(Einheiten.GetEinheitByID(12)) * decimal10 * er.AnzahlRessourcen;

                                }
                                else if (er.Bearbeiter == true)
                                {
                                    wertEinheit4 = ag.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(Einheiten.GetEinheitByID(12));
                                    wertEinh4 = ag.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(Einheiten.GetEinheitByID(12)) * devBearbeitungLosgr * er.AnzahlRessourcen;

                                    WertEinheit wertEinhl2 = ag.Eigenleistung.Zeitobjekt.TSLohn.GetConverted(Einheiten.GetEinheitByID(12)) * decimal10 * er.AnzahlRessourcen;
                                    wertEinh4l = wertEinhl2 * devBearbeitungLosgr;
                                }


                                LohnPoolDaten lha = new LohnPoolDaten();
                                lha.LohnpoolID = lohnpoolID;
                                lha.StrLohnPoolName = lohnpoolName;
                                lha.ArbeitsStunden = wertEinh4;
                                lha.Lohn = wertEinh4l;
                                lha.LohnMinutenSatz = decimal10;
                                lha.AnzahlArbeitsgänge = decAnzahlArbeitsgänge;

                                // Rüstzeit and Bearbeitungszeit hold the single-resource times,
                                // and stay null for a role the resource does not have.
                                lha.Rüstzeit = wertEinh1;
                                lha.Bearbeitungszeit = wertEinheit4;
                                // A team's headcount is its member list size, while other pools
                                // report AnzahlRessourcen. A team whose status is neither Team nor
                                // Gespann keeps the default PoolTyp.
                                if (er.Ressource.StrukturTyp == StrukturTyp.RessTeamMasch)
                                {
                                    ArbeitskraftGruppe arbeitskraftGruppe_r = (ArbeitskraftGruppe)er.Ressource;
                                    lha.AnzahlEingesetzteMitarbeiter = arbeitskraftGruppe_r.ArbeitskraftListe.Count;
                                    if (arbeitskraftGruppe_r.SpStatus == SpezifikationStatus.Team)
                                    {
                                        lha.PoolTyp = poolTyp.Team;
                                    }
                                    if (arbeitskraftGruppe_r.SpStatus == SpezifikationStatus.Gespann)
                                    {
                                        lha.PoolTyp = poolTyp.Gespann;
                                    }
                                }
                                else
                                {
                                    lha.AnzahlEingesetzteMitarbeiter = AnzahlEingesetzteMitarbeiter;
                                    lha.PoolTyp = poolTyp.Personalpool;
                                }

                                lohnpoolGKCollectionProAG.Add(lha);
                            }
                        }
                        #endregion
                    }
                    // The reset is needed because the material loop reused wertEinheit and
                    // wertEinheit2. Without it, an in-house position would report its last
                    // material quantities as outsourced quantities in the result record.
                    devBestellmenge = null;
                    wertEinheit = null;
                    wertEinheit2 = null;
                    preisMin = new Decimal(0);
                    vk = new Decimal(0);
                    s2 = new Decimal(0);

                    // This runs whenever the step can be outsourced, including positions that
                    // could also be produced in-house.
                    if (tp.CanFremdleistung == true)
                    {
                        fremgefertigt = true;

                        // The order quantity is the processing quantity per run times the number
                        // of runs.
                        devBestellmenge = (tp.BearbeitungsMenge * devBearbeitungLosgr);

                        BasisArtikel ba = tp.Arbeitsgang.FremdleistungArtikel.BasisArtikel;


                        wertEinheit = devBestellmenge.GetConverted(ba.PPSEinheit);
                        wertEinheit2 = tp.BearbeitungsMenge.GetConverted(ba.PPSEinheit);

                        Decimal decimal3 = wertEinheit.Wert / ba.FaktorVkZuPPS;
                        // The order quantity is converted into purchase units, because the price
                        // tiers compare their Menge against that value.
                        Decimal ak = decimal3 / ba.FaktorEkZuVK;


                        RabattCollection rc = ArtikelModul.Rabatte.RabattCollection.EinkaufArtikelStaffelpreise(tp.Arbeitsgang.FremdleistungArtikel);
                        // The starting value acts as a ceiling. If no valid tier matches, the
                        // price stays at Int32.MaxValue and flows into vk and s2 unchanged.
                        preisMin = new decimal(Int32.MaxValue);
                        // The lowest price wins among valid tiers whose range covers ak. Example:
                        // with ak 300, "from 100 at 8" qualifies, "from 500 at 7" does not, "up to
                        // 50 at 9" does not, so 8 is used.
                        foreach (Rabatt r in rc.Rabatte)
                        {
                            if (r.IsGültig() == true)
                            {
                                if (r.RabattTyp == RabattTyp.FestpreisAbMenge)
                                {
                                    if (r.Menge <= ak)
                                    {
                                        if (r.Wert < preisMin)
                                        {
                                            preisMin = r.Wert;
                                        }
                                    }
                                }
                                if (r.RabattTyp == RabattTyp.FestpreisBisMenge)
                                {
                                    if (r.Menge >= ak)
                                    {
                                        if (r.Wert < preisMin)
                                        {
                                            preisMin = r.Wert;
                                        }
                                    }
                                }
                            }
                        }
                        // The tier price is converted per EKMenge into VK units, and then into a
                        // price per PPS unit. s2 is that price times the order quantity.
                        Decimal ek = preisMin / ba.EKMenge * (1 / ba.FaktorEkZuVK);
                        vk = ek / ba.FaktorVkZuPPS;
                        s2 = vk * wertEinheit.Wert;
                    }

                    #endregion
                    #region Ergebnis
                    // In-house positions carry null outsourced quantities and zero prices.
                    // Outsourced positions carry empty material and labour collections.
                    AG_mit_Technologiedaten ta = new AG_mit_Technologiedaten();

                    ta.MaterialCollectionProAG = materialGKCollectionProAG;
                    ta.FertigungsCollectionProAG = fertigungGKCollectionProAG;
                    ta.LohnPoolCollectionProAG = lohnpoolGKCollectionProAG;
                    // ArbeitsgangID receives the position's ID, not the ID of its Arbeitsgang.
                    ta.ArbeitsgangID = tp.PosID;
                    ta.StrArbeitsgangBezeichnung = tp.Arbeitsgang.Bezeichnung;
                    ta.MengeAuftragDurchLosgröße = devMengeDurchLosgr;
                    ta.MengeVarBenötigteStück = devBenötigteMengeProStk;
                    ta.MengeFixGesamt = devBenötigterFa;

                    ta.Eigengefertigt = eigengefertigt;
                    ta.AnzahlDurchläufe = devBearbeitungLosgr;
                    ta.Fremdgefertigt = fremgefertigt;
                    ta.AusbringmengeProAG = wertEinheit2;
                    ta.MengeFremdfertigungGesamt = wertEinheit;
                    ta.PreisFremdleistung = vk;
                    ta.PreisFremdleistungGesamt = s2;


                    technologiegrößenSEK.Add(ta);
                    #endregion

                }
            }
            // Any earlier Technologiegrößen on the calculation is replaced, not merged, so the
            // calculation only ever holds the figures of the latest call.
            kalkulation.Technologiegrößen = technologiegrößenSEK;

            #endregion

        }



        #endregion






    }
}
