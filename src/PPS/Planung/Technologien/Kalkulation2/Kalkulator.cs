/*
 * Computes the cost results of one quantity tier (KalkMengenStaffel) for a technology's
 * calculation and saves them on the tier. KalkulierenOptionalMitCache first has the
 * KalkulationMatrix work out quantities per operation, then optionally runs a price phase
 * (InitEKPs/InitEKPsSub) that picks a purchase price for every material, stock-withdrawn assembly
 * and external service by the configured pricing scheme and stores them as KalkEKP records in
 * kms.KalkEKPCollection. The cost phase (Kalkulieren/KalkAG) then reads those records back by
 * their Grundlagen IDs and writes Kosten fields onto each operation, resource, material, assembly
 * and external service, recursing into calculated assemblies. The category totals only re-sum
 * those Kosten fields, so the order quantities, prices, costs, totals, surcharges must be kept.
 */
using System;
using System.Collections;
using System.Text;
using Fenvito.Globalization;
using PPS.Enumerations;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Kalkulation2.Datenklassen;
using KalkEinkaufspreisGrundlagen = PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkEinkaufspreisGrundlagen;
using PPS.Ressourcen.Hilfsklassen;
using LieferantenkatalogModul;
using ArtikelModul;
using ArtikelModul.Rabatte;
using LieferantenModul;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using GeschäftspartnerModul;

namespace PPS.Planung.Technologien.Kalkulation2
{
    /// <summary>
    /// Kalkulationsergebnisse für eine Technologie werden errechnet.
    /// Es können Kalkulationen für Mengenstaffeln durchgeführt werden. Die Mengenbasis für die Kalkulation kommt aus der Matrix km.
    /// </summary>
    public class Kalkulator
    {
        #region private classes

        /// <summary>
        ///     wird für die Ermittlung von Fremdleistungen verwendet
        /// </summary>
        private class LieferantenData
        {
            /// <summary>
            /// One purchase offer for an article, built by FindLieferantenKandidaten from either a
            /// supplier price tier or a plain catalogue entry; ErmittleBilligstenAnbieter and
            /// ErmittleMinimaleLieferzeit compare these entries to pick the winner.
            /// </summary>
            public int LieferantenID;
            public string LieferantenBezeichnung;
            /// <summary>
            /// Lead time of the offer; ErmittleMinimaleLieferzeit compares it with the WertEinheit
            /// operators &lt; and == to find the fastest supplier.
            /// </summary>
            public WertEinheit Lieferzeit;
            /// <summary>
            /// Tier quantity of the rebate the offer came from, or 1 for an offer taken from a
            /// plain catalogue entry.
            /// </summary>
            public decimal Menge;
            /// <summary>
            /// Price per single unit in the catalogue entry's unit, already reduced by tier or
            /// catalogue discount, so offers from different suppliers can be compared directly.
            /// </summary>
            public decimal EKP;
            /// <summary>
            /// ID of the catalogue entry the offer belongs to; copied into KalkEKP.KatalogartikelID
            /// so the cost phase converts quantities into that entry's unit.
            /// </summary>
            public int KatalogartikelID;
        }
        #endregion

        #region private static fields
        /// <summary>
        /// Numeric format string for quantities in messages: "n" followed by the installation's
        /// number of decimal places for PPS quantities, so with a setting of 3 the value 12.5
        /// prints with three decimals.
        /// </summary>
        private static string nks = "n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
        #endregion

        #region public methods

        /// <summary>
        /// Entry point for a single calculation run: clears the supplier catalogue cache so prices
        /// and catalogue data are read anew, then does the full work in
        /// KalkulierenOptionalMitCache.
        /// </summary>
        public static bool KalkulierenOptional(KalkMengenStaffel kms, Kalkulation.Kalkulation kalkulation, bool initEKPs, KalkulationMatrix km,
                                  StringBuilder error_messages, bool nurKosten)
        {
            // The cache is shared by all static lookups below (catalogue entries, lead times);
            // clearing it here keeps a new run from using data fetched by an earlier one.
            KalkulationLieferantenCache.ClearCache();

            // The cache-keeping variant can be called directly by code that calculates several
            // tiers one after another and wants to reuse the same cached supplier data.
            return KalkulierenOptionalMitCache(kms, kalkulation, initEKPs, km, error_messages, nurKosten);
        }
        /// <summary>
        /// Returns false when the matrix cannot compute quantities, appending the reason to
        /// error_messages when a builder was given; otherwise fills the tier's costs, surcharge
        /// result and optional throughput times, saves kms and returns true.
        /// </summary>
        public static bool KalkulierenOptionalMitCache(KalkMengenStaffel kms, Kalkulation.Kalkulation kalkulation, bool initEKPs, KalkulationMatrix km,
                                  StringBuilder error_messages, bool nurKosten)
        {
                // Without a prepared matrix a new one is built from the calculation, so callers
                // may pass null and let this method derive the node structure.
                if (km == null)
                {
                    km = new KalkulationMatrix(kalkulation);
                }

                // Only the quantity computation is guarded; exceptions from the price or cost
                // phase below (for example the ApplicationException for an unknown assembly type)
                // leave this method to the caller.
                try
                {
                    // ausbringungsmengen, etc. berechnen

                    if (!km.BerechneMengen(kalkulation, kms.MengeAb, kalkulation.AusschussNachProduktionsmenge))
                    {
                        if (error_messages != null)
                        {
                            // Two causes are reported by text: no nodes at all, or a last
                            // operation whose output quantity is 0; any other failure of
                            // BerechneMengen returns false without a message.
                            if (km.Nodes <= 0)
                            {
                                error_messages.Append(Sprachtools.Translate("Die Technologie hat keine Positionen.\r\n"));
                            }
                            else if (km.LetzteAusbringmenge0)
                            {
                                error_messages.Append(Sprachtools.Translate("Die Ausbringmenge des letzten Arbeitsgangs ist 0.\r\n"));
                            }
                        }
                        return false;
                    }
                }
                catch (Exception e)
                {
                    if (error_messages != null)
                    {
                        // The exception text is appended as is, without the line break the other
                        // messages end with.
                        error_messages.Append(e.Message);
                    }
                    return false;
                }

                // Einkaufspreise initialisieren
                if (initEKPs)
                {
                    // InitEKPsSub and the Ermittle methods append to error_messages without null
                    // checks, so a local builder is created; its messages are dropped when the
                    // caller passed null.
                    if (error_messages == null)
                    {
                        error_messages = new StringBuilder();
                    }
                    // The pricing scheme comes from the calculation itself; InitEKPsSub compares
                    // it with the installation's scheme to decide whether a zero price triggers a
                    // fallback.
                    InitEKPs(kms, kalkulation, km, kalkulation.GetPPSKalkulationsSchema(), error_messages);
                }

                // All totals are cleared before the cost phase so a category switched off in this
                // run shows 0 instead of a value from an earlier run.
                kms.Selbstkosten = 0;

                // Kosten zurücksetzen
                kms.GesamtKostenMaterial = 0;
                kms.GesamtKostenLohn = 0;
                kms.GesamtKostenMaschine = 0;
                kms.GesamtKostenFremdleistung = 0;

                // Kalkulieren reads prices from kms.KalkEKPCollection; when initEKPs is false no
                // new prices are determined and whatever records the collection already holds are
                // used.
                kms.Selbstkosten = Kalkulieren(kms, kalkulation, km);

                // Each category total is only a re-sum of the Kosten fields Kalkulieren has just
                // written; a category whose flag is off stays at 0.
                if (kalkulation.MaterialKosten)
                {
                    kms.GesamtKostenMaterial = MaterialGesamtKosten(kalkulation);
                }
                if (kalkulation.LohnKosten)
                {
                    kms.GesamtKostenLohn = LohnKostenGesamt(kalkulation);
                }
                if (kalkulation.MaschinenKosten)
                {
                    kms.GesamtKostenMaschine = MaschinenKostenGesamt(kalkulation);
                }
                if (kalkulation.FremdleistungsKosten)
                {
                    kms.GesamtKostenFremdleistung = FremdleistungKostenGesamt(kalkulation);
                }
                
                // Whatever part of the cost price does not belong to the four categories, mainly
                // the per-operation fixed costs (MengeAGSoll × FixeKosten). Example: Selbstkosten
                // 500, material 200, labour 100, machine 50, external 0 gives restKosten 150.
                decimal restKosten = kms.Selbstkosten - (kms.GesamtKostenMaterial +kms.GesamtKostenLohn + kms.GesamtKostenMaschine + kms.GesamtKostenFremdleistung);
                // Surcharges apply to the four categories only; restKosten is added unchanged.
                // Continuing the example with material factor 10, labour 20, machine 0: 220 + 120
                // + 50 + 0 + 150 = 540.
                kms.SelbstkostenMitZuschlag = FaktorenAufschlagen(kms, kalkulation) + restKosten;

                // Throughput times are only computed in runs that also determined prices and only
                // when the installation has the Durchlaufzeit setting on; otherwise the tier keeps
                // its previous values.
                if (initEKPs && PPSEinrichtung.GetEinrichtung().Durchlaufzeit)
                {
                    // Computed once including and once without the external service share (the
                    // boolean argument), plus a net figure, all by the matrix.
                    kms.GesamtDurchlaufzeit = km.BerechneDurchlaufzeit(false);
                    kms.DurchlaufzeitAnteilFL = km.BerechneDurchlaufzeit(true);
                    kms.GesamtDurchlaufzeitNetto = km.BerechneDurchlaufzeitNetto();
                }

                // Persists the tier with its totals; the KalkEKP records were already saved one by
                // one during the price phase.
                kms.Save();
                return true;
        }
        #endregion

        #region private static methods


        /// <summary>
        /// Price phase entry: walks the top-level operations of the calculation, gives each one its
        /// target quantity from the matrix and lets InitEKPsSub create price records for it and
        /// everything below it.
        /// </summary>
        static void InitEKPs(KalkMengenStaffel kms, Kalkulation.Kalkulation kalkulation, KalkulationMatrix km,
                          PPSEinrichtungKalkSchema kalkulationsSchema,
                          StringBuilder error_messages)
        {
            // Brings the tier's start quantity into the unit of the calculation's lot size so
            // later quantity arithmetic works in one unit.
            kms.MengeAb.ConvertTo(kalkulation.Losgröße.AktEinheit);

            foreach (KalkAGGrundlagen kalkAGGrundl in kalkulation.KalkulationsGrundlagen)
            {

                // Positions with Kalkulationssperre are skipped here and in every cost and total
                // method below, so they get neither price records nor costs.
                if (kalkAGGrundl.Kalkulationssperre)
                        continue; //Diese Position soll bei der Kalkulation ignoriert werden!


                // Operations the matrix has no node for are skipped, so they are priced and costed
                // as nothing.
                KalkNode kalkNode = km.GetKalkNode(kalkAGGrundl.ID);
                if (kalkNode == null)
                    continue;

                // MengeAGSoll must be set before InitEKPsSub, because material quantities referred
                // to the operation quantity are derived from it; Kalkulieren sets the same value
                // again.
                kalkAGGrundl.MengeAGSoll = kalkNode.Arbeitsgänge;

                // The operation's position string starts the technology path that nested
                // assemblies extend and that appears in error messages.
                InitEKPsSub(kms, kms.MengeAb, kalkulation.Losgröße, kalkAGGrundl, km, kalkAGGrundl.Position, kalkulationsSchema, error_messages);
            }
        }
        /// <summary>
        /// Prices one operation: one KalkEKP per material, one per stock-withdrawn assembly and one
        /// for the external service, each saved and added to kms.KalkEKPCollection; for calculated
        /// assemblies it recurses into their operations with the path extended.
        /// </summary>
        static void InitEKPsSub(KalkMengenStaffel kms, WertEinheit oberMenge, WertEinheit losgroesse, KalkAGGrundlagen kalkAGGrundl,
                       KalkulationMatrix km, string technologiepfad, PPSEinrichtungKalkSchema kalkulationsSchema,
                       StringBuilder error_messages)
        {
            PPSEinrichtung einrichtung = PPSEinrichtung.GetEinrichtung();

            // An operation unknown to the matrix gets no price records at all, including its
            // materials and assemblies.
            KalkNode kalkNode = km.GetKalkNode(kalkAGGrundl.ID);
            if (kalkNode == null)
                return;

            WertEinheit gesamtMenge;

            foreach (KalkMatGrundlagen kalkMatGrundl in kalkAGGrundl.KalkMaterialien)
            {
                // Start value handed to BerechneMaterialMenge: zero in the material's variable
                // unit, replaced by MaterialFaktor in the article's PPS unit when
                // KalkulationMatrix knows such a unit for the article (id not -1).
                gesamtMenge = new WertEinheit(0, kalkMatGrundl.MengeVar.AktEinheit);

                int id = KalkulationMatrix.GetPPSEinheitID(kalkMatGrundl.VariantenID);
                if (id != -1)
                    gesamtMenge = new WertEinheit(kalkMatGrundl.MaterialFaktor, Einheiten.GetEinheitByID(id));

                // The quantity refers either to the operation's output quantity (Ausbringmenge) or
                // to its target quantity MengeAGSoll, depending on the material's MaterialBezug.
                gesamtMenge = kalkMatGrundl.MaterialBezug == MatBgBezug.BezugAufAusbringgröße
                    ? KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.Ausbringmenge, kalkMatGrundl.MengeVar, kalkMatGrundl.MengeFix, gesamtMenge)
                    : KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.MengeAGSoll, kalkMatGrundl.MengeVar, kalkMatGrundl.MengeFix, gesamtMenge);

                // Each material gets its own price record bound to this tier.
                KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP = new KalkEinkaufspreisGrundlagen.KalkEKP(kms);

                //wenn ich irgendwelche Materialvariablen auslasse oder z.B. 0 eingebe, dann wird das Material
                //als Kauf-mitgelieferte-Komponente verwendet.
                if (kalkMatGrundl.VariantenID <= 1)
                {
                    kalkEKP.EK = kalkMatGrundl.EK;
                    kalkEKP.KalkMatGrundlagenID = kalkMatGrundl.ID;
                    kalkEKP.KalkMengenStaffelID = kms.ID;
                    kalkEKP.Save();
                }
                else
                {
                    // The quantity is converted from the PPS unit into the article's purchase
                    // unit, because supplier tiers and messages are expressed in that unit.
                    Artikel searchedArtikel = Artikel.Load(kalkMatGrundl.VariantenID);
                    decimal menge_in_ek = PPS2EKEinheit(searchedArtikel, gesamtMenge);

                    //falls Kalkulationssperre aktiv ist wird für dieses Material hier der EKP auf 0 gesetzt!
                    if (searchedArtikel.BasisArtikel.Kalkulationssperre)
                    {
                        kalkEKP.EK = 0;
                        error_messages.Append(Sprachtools.Translate(searchedArtikel.Artikelnummer + " - " + searchedArtikel.Bezeichnung + ": wird aufgrund der Kalkulationssperre preislich ignoriert.\r\n"));
                    }
                    else
                    {
                        // Every Ermittle method first resets EK and Lieferantenbezeichnung, so the
                        // record reflects only the chosen scheme's result; EK 0 means no price was
                        // found.
                        switch (kalkulationsSchema)
                        {
                            case PPSEinrichtungKalkSchema.BilligsterAnbieter:
                                ErmittleBilligstenAnbieter(kalkMatGrundl.VariantenID, menge_in_ek, kalkEKP, error_messages);
                                break;
                            case PPSEinrichtungKalkSchema.FesterAnbieter:
                                ErmittleFestenAnbieter(kalkMatGrundl.VariantenID, kalkMatGrundl.LieferantID, kalkMatGrundl.RabattID, kalkMatGrundl.KatalogartikelID, menge_in_ek, kalkEKP, error_messages);
                                break;
                            case PPSEinrichtungKalkSchema.Lagerdurchschnitt:
                                ErmittleLagerDurchschnitt(kalkMatGrundl.VariantenID, kalkEKP, error_messages);
                                break;
                            case PPSEinrichtungKalkSchema.Hauptlieferant:
                                ErmittleHauptLieferanten(kalkMatGrundl.VariantenID, menge_in_ek, kalkEKP, error_messages);
                                break;
                            case PPSEinrichtungKalkSchema.MinimaleLieferzeit:
                                ErmittleMinimaleLieferzeit(kalkMatGrundl.VariantenID, menge_in_ek, kalkEKP, error_messages);
                                break;
                            case PPSEinrichtungKalkSchema.EKPDurchschnitt:
                                ErmittleEkpDurchschnitt(kalkMatGrundl.VariantenID, kalkEKP, error_messages);
                                break;
                            case PPSEinrichtungKalkSchema.EKPManuell:
                                ErmittleEkpManuell(kalkMatGrundl.VariantenID, kalkEKP, error_messages);
                                break;
                            case PPSEinrichtungKalkSchema.EKP:
                                ErmittleEkp(kalkMatGrundl.VariantenID, menge_in_ek, kalkEKP, error_messages);
                                break;
                        }
                        // A fallback only runs when no price was found and the scheme used differs
                        // from the installation's scheme. Example: installation scheme EKP,
                        // calculation scheme BilligsterAnbieter and no supplier offer gives EK 0,
                        // so the fallback below supplies a price.
                        if (kalkEKP.EK == 0 && kalkulationsSchema != einrichtung.GetPPSKalkulationsSchema())
                        {
                            // KalkDefaultEinstellungen chooses between the article master price
                            // (ErmittleEkp) and the manual price with surcharge
                            // (ErmittleEkpManuell); either way the used value is reported rounded
                            // to two places.
                            if (einrichtung.KalkDefaultEinstellungen)
                            {
                                ErmittleEkp(kalkMatGrundl.VariantenID, menge_in_ek, kalkEKP, error_messages);
                                error_messages.Append(Sprachtools.Translate("Material: {0}: EKP aus Artikelstamm {1} € herangezogen\r\n", kalkMatGrundl.Nummer + " - " + kalkMatGrundl.Bezeichnung, Math.Round(kalkEKP.EK, 2, MidpointRounding.AwayFromZero)));
                            }
                            else
                            {
                                ErmittleEkpManuell(kalkMatGrundl.VariantenID, kalkEKP, error_messages);
                                error_messages.Append(Sprachtools.Translate("Material: {0}: EKP manuell {1} € herangezogen\r\n", kalkMatGrundl.Nummer + " - " + kalkMatGrundl.Bezeichnung, Math.Round(kalkEKP.EK, 2, MidpointRounding.AwayFromZero)));
                            }
                        }
                    }

                    // The material ID links the record to the material so KalkAG can find it with
                    // FindEKByKalkMatGrundlagenID.
                    kalkEKP.KalkMatGrundlagenID = kalkMatGrundl.ID;
                    kalkEKP.KalkMengenStaffelID = kms.ID;
                    kalkEKP.Save();
                }
                // Added in both branches, so each material of a priced operation contributes
                // exactly one record to the tier.
                kms.KalkEKPCollection.Add(kalkEKP);

            }

            foreach (KalkBgGrundlagen kalkBGGrundl in kalkAGGrundl.KalkBaugruppen)
            {
                // Assembly quantity is derived like a material quantity, but without a PPS unit
                // factor: the start value stays zero in the assembly's variable unit.
                WertEinheit menge = new WertEinheit(0, kalkBGGrundl.MengeVar.AktEinheit);

                menge = kalkBGGrundl.BaugruppenBezug == MatBgBezug.BezugAufAusbringgröße 
                    ? KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.Ausbringmenge, kalkBGGrundl.MengeVar, kalkBGGrundl.MengeFix, menge)
                    : KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.MengeAGSoll, kalkBGGrundl.MengeVar, kalkBGGrundl.MengeFix, menge);

                Artikel searchedArtikel = Artikel.Load(kalkBGGrundl.VariantenID);

                // The purchase-unit quantity is only used for stock-withdrawn assemblies;
                // calculated assemblies are priced through their own operations instead.
                decimal menge_in_ek = PPS2EKEinheit(searchedArtikel, menge);
                decimal gesamtMengeBG = 0;
                // For a calculated assembly the needed quantity is divided by its lot size, and
                // each unlocked sub-operation gets lots × MengeVar + MengeFix; a quotient of 2.5
                // with MengeVar 2 and MengeFix 1 gives 6.
                if (kalkBGGrundl.Baugruppenbezugsart == BaugruppenBezugsArt.KalkulierteBaugruppe)
                {
                    gesamtMengeBG = WertEinheit.Dividieren(menge, kalkBGGrundl.Losgroesse, false, false);

                    foreach (KalkAGGrundlagen kalkAGGrundlSub in kalkBGGrundl.KalkArbeitsgänge)
                    {
                        if (kalkAGGrundlSub.Kalkulationssperre)
                            continue; //Diese Position soll bei der Kalkulation ignoriert werden!

                        // This MengeAGSoll only serves pricing here; KostenBaugruppe later sets
                        // the sub-operation's MengeAGSoll again from the matrix node, divided by
                        // the lot size and rounded up.
                        kalkAGGrundlSub.MengeAGSoll = gesamtMengeBG * kalkAGGrundlSub.MengeVar + kalkAGGrundlSub.MengeFix;

                        // The assembly quantity becomes the parent quantity of the recursion, and
                        // the sub-operation's position is appended to the path so errors deeper
                        // down name the whole chain.
                        InitEKPsSub(kms, menge, kalkBGGrundl.Losgroesse, kalkAGGrundlSub, km, technologiepfad + kalkAGGrundlSub.Position, kalkulationsSchema, error_messages);
                    }
                 
                }
                else if (kalkBGGrundl.Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme)
                {
                    // A stock-withdrawn assembly is priced like a bought article, with its own
                    // record.
                    KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP = new KalkEinkaufspreisGrundlagen.KalkEKP(kms);
                    // With KalkBGkalkuliert the calculated manufacturing price is tried first;
                    // only if it is 0 does BGkalkschema pick the article master price
                    // (EKPEingestellt) or the manual price.
                    if (einrichtung.KalkBGkalkuliert)
                    {
                       ErmittleKalkPreis(kalkBGGrundl.VariantenID, menge_in_ek, kalkEKP, error_messages);
                        if (kalkEKP.EK == 0)
                        {
                            if (einrichtung.BGkalkschema == BGKalkschema.EKPEingestellt)
                            {
                                ErmittleEkp(kalkBGGrundl.VariantenID, menge_in_ek, kalkEKP, error_messages);
                                error_messages.Append(Sprachtools.Translate("Material: {0}: EKP aus Artikelstamm {1} € herangezogen\r\n", kalkBGGrundl.Nummer + " - " + kalkBGGrundl.Bezeichnung, Math.Round(kalkEKP.EK, 2, MidpointRounding.AwayFromZero)));

                            }
                            else
                            {
                                ErmittleEkpManuell(kalkBGGrundl.VariantenID, kalkEKP, error_messages);
                                error_messages.Append(Sprachtools.Translate("Baugruppe: {0}: EKP manuell {1} € herangezogen\r\n", kalkBGGrundl.Nummer + " - " + kalkBGGrundl.Bezeichnung, Math.Round(kalkEKP.EK, 2, MidpointRounding.AwayFromZero)));

                            }
                        }
                    }
                    else
                    {
                        // Without KalkBGkalkuliert the same scheme dispatch as for materials is
                        // used.
                        switch (kalkulationsSchema)
                        {
                            case PPSEinrichtungKalkSchema.BilligsterAnbieter:
                                ErmittleBilligstenAnbieter(kalkBGGrundl.VariantenID, menge_in_ek, kalkEKP, error_messages);
                                break;
                            case PPSEinrichtungKalkSchema.FesterAnbieter:
                                ErmittleFestenAnbieter(kalkBGGrundl.VariantenID, kalkBGGrundl.LieferantID, kalkBGGrundl.RabattID, kalkBGGrundl.KatalogartikelID, menge_in_ek, kalkEKP, error_messages);
                                break;
                            case PPSEinrichtungKalkSchema.Lagerdurchschnitt:
                                ErmittleLagerDurchschnitt(kalkBGGrundl.VariantenID, kalkEKP, error_messages);
                                break;
                            case PPSEinrichtungKalkSchema.Hauptlieferant:
                                ErmittleHauptLieferanten(kalkBGGrundl.VariantenID, menge_in_ek, kalkEKP, error_messages);
                                break;
                            case PPSEinrichtungKalkSchema.MinimaleLieferzeit:
                                ErmittleMinimaleLieferzeit(kalkBGGrundl.VariantenID, menge_in_ek, kalkEKP, error_messages);
                                break;
                            case PPSEinrichtungKalkSchema.EKPDurchschnitt:
                                ErmittleEkpDurchschnitt(kalkBGGrundl.VariantenID, kalkEKP, error_messages);
                                break;
                            case PPSEinrichtungKalkSchema.EKPManuell:
                                ErmittleEkpManuell(kalkBGGrundl.VariantenID, kalkEKP, error_messages);
                                break;
                            case PPSEinrichtungKalkSchema.EKP:
                                ErmittleEkp(kalkBGGrundl.VariantenID, menge_in_ek, kalkEKP, error_messages);
                                break;
                        }
                        // Same fallback condition as for materials, but with three outcomes chosen
                        // by BGkalkschema: article master price, manual price, or calculated
                        // manufacturing price.
                        if (kalkEKP.EK == 0 && kalkulationsSchema != einrichtung.GetPPSKalkulationsSchema())
                        {
                            if (einrichtung.BGkalkschema == BGKalkschema.EKPEingestellt)
                            {
                                ErmittleEkp(kalkBGGrundl.VariantenID, menge_in_ek, kalkEKP, error_messages);
                                error_messages.Append(Sprachtools.Translate("Material: {0}: EKP aus Artikelstamm {1} € herangezogen\r\n", kalkBGGrundl.Nummer + " - " + kalkBGGrundl.Bezeichnung, Math.Round(kalkEKP.EK, 2, MidpointRounding.AwayFromZero)));
                            }
                            else if (einrichtung.BGkalkschema == BGKalkschema.ManuellerPreis)
                            {
                                ErmittleEkpManuell(kalkBGGrundl.VariantenID, kalkEKP, error_messages);
                                error_messages.Append(Sprachtools.Translate("Baugruppe: {0}: EKP manuell {1} € herangezogen\r\n", kalkBGGrundl.Nummer + " - " + kalkBGGrundl.Bezeichnung, Math.Round(kalkEKP.EK, 2, MidpointRounding.AwayFromZero)));
                            }
                            else
                            {
                                ErmittleKalkPreis(kalkBGGrundl.VariantenID, menge_in_ek, kalkEKP, error_messages);
                                error_messages.Append(Sprachtools.Translate("Baugruppe: {0}: kalkulierter Preis {1} € herangezogen\r\n", kalkBGGrundl.Nummer + " - " + kalkBGGrundl.Bezeichnung, Math.Round(kalkEKP.EK, 2, MidpointRounding.AwayFromZero)));

                            }
                        }
                    } 
                  
                      // The assembly ID links the record so KalkAG and KostenBaugruppe can find it
                      // with FindEKByKalkBGGrundlagenID.
                      kalkEKP.KalkBGGundlagenID = kalkBGGrundl.ID;
                      kalkEKP.KalkMengenStaffelID = kms.ID;
                      kalkEKP.Save();
                      kms.KalkEKPCollection.Add(kalkEKP);
                }
                else
                {
                    // Any other Bezugsart stops the whole price phase; the exception carries the
                    // technology path and is not caught by KalkulierenOptionalMitCache.
                    error_messages.Append(Sprachtools.Translate("Unbekannte Bezugsart einer Baugruppe!\r\n"));
                    throw new ApplicationException(Sprachtools.Translate("Unbekannte Bezugsart einer Baugruppe!\r\n\r\n{0}", technologiepfad));
                }
            }

            //Falls bei dieser Technologie in diesem Ag eine Fremdleistung vorkommt der Preis aus dem Favoritenlieferanten ermittelt!
            if (kalkAGGrundl.KalkFremdleistung != null)
            {
                // With a fixed RabattID that single tier is used; otherwise the tiers for the
                // external service's position, the operation's target quantity and the given
                // supplier are loaded.
                RabattCollection rabatte = (kalkAGGrundl.KalkFremdleistung.RabattID != 0) 
                    ? RabattCollection.EinkaufArtikelAnhandVonRabattID(kalkAGGrundl.KalkFremdleistung.RabattID, kalkAGGrundl.KalkFremdleistung.TechPosID)
                    : RabattCollection.EinkaufArtikelStaffelpreise(kalkAGGrundl.KalkFremdleistung.TechPosID, kalkAGGrundl.MengeAGSoll, false, kalkAGGrundl.KalkFremdleistung.LieferantenID);
                
                // Copied into an ArrayList so the best entry can be addressed by index after the
                // search.
                ArrayList l = new ArrayList();
                l.AddRange(rabatte.Rabatte);
                // Without any tier the external service cannot be priced; the message is appended
                // and an exception naming the position path ends the price phase.
                if (l.Count == 0)
                {
                    error_messages.Append(Sprachtools.Translate("Fremdleistung: '{0}' '{1}' - keine gültigen Staffeln\r\n", 
                        kalkAGGrundl.Bezeichnung, 
                        kalkAGGrundl.MengeAGSoll.ToString(nks)));
                    throw new ApplicationException(Sprachtools.Translate("Fremdleistung: '{1}' '{2}' - keine gültigen Staffeln oder Lieferanten gesperrt.\r\nPositionspfad: {0}", 
                        TechnologiePosition.GetPfad(kalkAGGrundl.TechnologiePositionID), 
                        kalkAGGrundl.Bezeichnung, 
                        kalkAGGrundl.MengeAGSoll.ToString(nks)));
                }


                // Two searches run side by side: the overall cheapest entry
                // (minpreis_kat/minwert_kat) and the cheapest entry that comes from a supplier
                // catalogue article (minpreis_lief/minwert_lief_zu_kat).
                int minwert_lief_zu_kat = 0;

                decimal minpreis_lief = 0;

                int minwert_kat = 0;
                decimal minpreis_kat = 0;

                for (int i = 0; i < l.Count; i++)
                {
                    Rabatt rt = (Rabatt)l[i];

                    // Price per unit: catalogue tiers divide by their price unit PreisPro, other
                    // tiers by 1, each scaled by the catalogue factor. Example: Wert 50, PreisPro
                    // 10, factor 1 gives 5; a plain tier with Wert 12 and factor 2 gives 6.
                    decimal zwpreis = (rt.lieferantenartikelID > 0) ? rt.PreisPro : 1;
                    zwpreis = zwpreis * rt.KatalogartikelFaktorEkZuVK;
					// A divisor of zero or below is replaced by 1.
					decimal verh = rt.Wert / (zwpreis > 0 ? zwpreis : 1);

                    //es wird der niedrigste Preis gesucht; bei gleichem Preis wird ein Eintrag aus dem Lieferantenkatalog bevorzugt
                    if (minpreis_kat == 0 || (verh < minpreis_kat) ||
                        (verh == minpreis_kat && rt.lieferantenartikelID > 0))
                    {
                        	// A minimum of 0 counts as none found yet, so the next entry replaces
                        	// it.
                        	minpreis_kat = verh;
                            minwert_kat = i;
                        // A catalogue entry is only remembered when it is the running overall
                        // minimum at the moment it is seen.
                        if (rt.lieferantenartikelID > 0)
                        {
                            minpreis_lief = verh;
                            minwert_lief_zu_kat = i;
                        }
                    }
                }

                // When any catalogue entry was ever the running minimum, that entry wins over the
                // overall minimum. Example: catalogue price 5 followed by a plain tier at 4 gives
                // minpreis_kat 4 but minpreis_lief 5, so the catalogue entry at 5 is chosen.
                Rabatt bestRabatt = (Rabatt)l[(minpreis_lief == 0) ? minwert_kat : minwert_lief_zu_kat];
                KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP = new KalkEinkaufspreisGrundlagen.KalkEKP(kms);

                // der niedrigste Wert wird rausgesucht
                kalkEKP.EK = (minpreis_lief == 0) ? minpreis_kat : minpreis_lief;
                kalkEKP.KalkFLGrundlagenID = kalkAGGrundl.KalkFremdleistung.ID;
	            kalkEKP.KalkMengenStaffelID = kms.ID;
	            // Lead time comes from the chosen tier first; the block below only fills it when
	            // the tier has none or a zero value.
	            kalkEKP.Lieferzeit = bestRabatt.Lieferzeit;
				// Fallback order for the lead time: the catalogue entry's lead time from the cache
				// for catalogue tiers, else the article's ordering lead time (VorlaufBestellung)
				// for tiers bound to an article ID above 1.
				if (kalkEKP.Lieferzeit == null || kalkEKP.Lieferzeit.Wert == 0) {
					if (bestRabatt.lieferantenartikelID > 0)
					{
						kalkEKP.Lieferzeit = KalkulationLieferantenCache.GetLieferzeit(bestRabatt.lieferantenartikelID);
					} else if (bestRabatt.ArtikelID > 1) {
						// falls keine variablen Zeiten angegeben sind ist es im Artikelstamm zu finden
						WertEinheit beschaffungsdauer = Artikel.Load(bestRabatt.ArtikelID).VorlaufBestellung;
						if(beschaffungsdauer != null)
							kalkEKP.Lieferzeit = beschaffungsdauer;
					}
				}
	            // The catalogue entry ID lets the cost phase convert quantities into that entry's
	            // unit.
	            kalkEKP.KatalogartikelID = bestRabatt.KatalogartikelID;
                // The supplier name is only set when the tier carries a supplier.
                if (bestRabatt.Lieferant != null)
                {
                    kalkEKP.Lieferantenbezeichnung = ((Geschäftspartner)bestRabatt.Lieferant).FirmBez1;
                }
                kalkEKP.Save();
                kms.KalkEKPCollection.Add(kalkEKP);
            }
        }

        /// <summary>
        /// Picks the lowest positive EKP among all candidate offers. decimal.MaxValue serves as the
        /// start value; offers of 0 or below never win. If nothing qualifies, EK is set to 0 and a
        /// message names the article and quantity.
        /// </summary>
        private static void ErmittleBilligstenAnbieter(int VariantenID, decimal gesamtMenge, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
        {
            kalkEKP.EK = decimal.MaxValue;
            kalkEKP.Lieferantenbezeichnung = string.Empty;

            Artikel artikel = Artikel.Load(VariantenID);
            if (artikel != null) {
                ArrayList kandidaten = FindLieferantenKandidaten(artikel, gesamtMenge);

                foreach (object o in kandidaten) {
                    LieferantenData ld = o as LieferantenData;
                    if(ld != null) {
                        decimal ekp = ld.EKP;
                        if (ekp < kalkEKP.EK && ekp > 0) {
                            kalkEKP.EK = ekp;
                            kalkEKP.Lieferantenbezeichnung = ld.LieferantenBezeichnung;
                            kalkEKP.Lieferzeit = ld.Lieferzeit;
                            kalkEKP.KatalogartikelID = ld.KatalogartikelID;
                        }
                    }
                }

                // An empty supplier name or the untouched start value means no offer qualified; EK
                // 0 lets the fallback in InitEKPsSub take over.
                if(kalkEKP.Lieferantenbezeichnung.Length == 0 || kalkEKP.EK == decimal.MaxValue) {
                    kalkEKP.EK = 0;

                    string quelle = "Material:";
                    // Articles with a technology of their own are reported as sub-assemblies,
                    // others as materials.
                    if(artikel.TechnologieID != 0)
                        quelle = "Unterbaugruppe:";

                    error_messages.Append(Sprachtools.Translate("{2} {0} {1} - kein geeigneter Lieferant gefunden\r\n",  artikel.Bezeichnung, gesamtMenge.ToString(nks) + " " + artikel.BasisArtikel.EKEinheit, quelle));
                }
            }
        }

        /// <summary>
        /// Uses the fixed supplier stored on the material: the first cached catalogue entry of that
        /// supplier for the article supplies the Lieferant object, and FesterLieferant then prices
        /// with the stored RabattID and KatalogartikelID.
        /// </summary>
        private static void ErmittleFestenAnbieter(int VariantenID, int LieferantID, int RabattID, int KatalogartikelID, decimal gesamtMenge, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
        {
            kalkEKP.EK = 0;
            kalkEKP.Lieferantenbezeichnung = "Unbekannt";

            Lieferantenkatalog[] katalogartikel = KalkulationLieferantenCache.GetLieferantenkatalog(VariantenID, LieferantID);

            // No catalogue entry of that supplier leaves EK 0 and Lieferantenbezeichnung
            // "Unbekannt" and adds a message.
            if (katalogartikel.Length > 0)
            {
                FesterLieferant(VariantenID, gesamtMenge, kalkEKP, katalogartikel[0].Lieferant, RabattID, KatalogartikelID, error_messages);
            }
            else
            {
                 Artikel artikel = Artikel.Load(VariantenID);
                 if (artikel == null)
                     return;

                string quelle = "Material:";
                if (artikel.TechnologieID != 0)
                    quelle = "Unterbaugruppe:";

                error_messages.Append(Sprachtools.Translate("{2} {0} {1} - kein geeigneter Lieferant gefunden\r\n", artikel.Bezeichnung, gesamtMenge.ToString(nks) + " " + artikel.BasisArtikel.EKEinheit, quelle));
            }
        }

        /// <summary>
        /// Stock average price per single purchase unit: DurchschnittEKP / EKMenge, e.g. 12 per 10
        /// units gives 1.2; no surcharge is applied.
        /// </summary>
        private static void ErmittleLagerDurchschnitt(int VariantenID, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
        {
            kalkEKP.EK = 0;
            kalkEKP.Lieferantenbezeichnung = "Unbekannt";

            Artikel artikel = Artikel.Load(VariantenID);
            if(artikel == null)
                return;

            kalkEKP.Lieferantenbezeichnung = "Lagerdurchschnitt";
            kalkEKP.EK = artikel.DurchschnittEKP / artikel.BasisArtikel.EKMenge;
        }

        /// <summary>
        /// Uses the article's main supplier from the base article and prices through
        /// FesterLieferant with no fixed tier or catalogue entry (both 0), so every catalogue entry
        /// of that supplier competes.
        /// </summary>
        private static void ErmittleHauptLieferanten(int VariantenID, decimal gesamtMenge, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
        {
            kalkEKP.EK = 0;
            kalkEKP.Lieferantenbezeichnung = "Unbekannt";

            Artikel artikel = Artikel.Load(VariantenID);
            if (artikel == null)
                return;

            Lieferant lieferant = artikel.BasisArtikel.Lieferant;
            // Without a main supplier EK stays 0 and a message is added, which allows the
            // zero-price fallback in InitEKPsSub.
            if (lieferant != null)
            {
                FesterLieferant(VariantenID, gesamtMenge, kalkEKP, lieferant, 0, 0, error_messages);
            }
            else
            {
                string quelle = "Material:";
                if (artikel.TechnologieID != 0)
                    quelle = "Unterbaugruppe:";

                error_messages.Append(Sprachtools.Translate("{2} {0} {1} - kein geeigneter Lieferant gefunden\r\n", artikel.Bezeichnung, gesamtMenge.ToString(nks) + " " + artikel.BasisArtikel.EKEinheit, quelle));
            }
        }

        /// <summary>
        /// Collects candidate offers from two sources: first valid supplier price tiers whose
        /// quantity range fits, then one plain catalogue offer for each supplier that had no
        /// fitting tier and is not order-blocked. A supplier may contribute several tier offers.
        /// </summary>
        private static ArrayList FindLieferantenKandidaten(Artikel artikel, decimal menge) {
            Hashtable found = new Hashtable();
            ArrayList result = new ArrayList();

            Lieferantenkatalog katalogartikel;
            decimal menge_in_katalog;
            int lieferant_id;
            LieferantenData ld;

            RabattCollection rabatte = RabattCollection.EinkaufArtikelMitLieferantenStaffelpreise(artikel);

            if (rabatte != null && rabatte.Rabatte != null)
            {
                foreach (Rabatt rt in rabatte.Rabatte)
                {
                    // Only valid tiers tied to a supplier catalogue article are considered in this
                    // pass.
                    if (rt.IsGültig() && rt.lieferantenartikelID != 0)
                    {
                        katalogartikel = KalkulationLieferantenCache.GetLieferantenkatalog(artikel.ID, rt.LieferantID, rt.KatalogartikelID);

                        // nur die Artikel mitberücksichtigen, für die die Staffel des Artikels und Staffel des Lieferantenkataloges zutrifft
                        // Als zu Preis -> wird der Preis des Artikelkataloges heranzogen, faktorisiert auf den Lieferantenkatalog
                        if(katalogartikel != null) {
                            // The quantity is converted into the catalogue entry's unit before the
                            // tier check: 100 units with article factor 1 and catalogue factor 10
                            // gives 10.
                            menge_in_katalog = menge * artikel.BasisArtikel.FaktorEkZuVK / katalogartikel.FaktorEkZuVK;
                            // A "from" tier only fits when its Menge does not exceed the quantity,
                            // an "up to" tier only when its Menge is not below it; a "from 50"
                            // tier is skipped for a quantity of 10.
                            if((rt.RabattTypMengeAb && rt.Menge  > menge_in_katalog ) || 
                                (!rt.RabattTypMengeAb && rt.Menge  < menge_in_katalog ))
                                continue;

                            lieferant_id = ((Geschäftspartner) rt.Lieferant).ID;

                            ld = new LieferantenData();

                            ld.LieferantenID = ((Geschäftspartner)rt.Lieferant).ID;
                            ld.LieferantenBezeichnung = rt.Lieferantenbezeichnung;
                            ld.Lieferzeit = rt.Lieferzeit;
                            ld.KatalogartikelID = katalogartikel.ID;

                            ld.Menge = rt.Menge;
                            // Only the first price of the tier's price list is used, converted to
                            // the catalogue unit and divided by the tier's price unit.
                            ld.EKP = rt.Preisliste[0] * artikel.BasisArtikel.FaktorEkZuVK / katalogartikel.FaktorEkZuVK / rt.PreisPro;

                            // Every fitting tier is kept as a candidate, not only one per
                            // supplier.
                            result.Add(ld);

                            // Remembers the supplier so the catalogue pass below does not add a
                            // second, untiered offer for it.
                            if (!found.ContainsKey(lieferant_id))
                                found[lieferant_id] = ld;
                        }
                    }
                }
            }

            // The catalogue pass fills gaps: suppliers without a fitting tier still compete with
            // their catalogue list price.
            foreach (Lieferantenkatalog katalogerg in KalkulationLieferantenCache.GetLieferantenkatalog(artikel.ID))
            {
                if (!found.ContainsKey(katalogerg.LieferantenID) && !((Geschäftspartner)katalogerg.Lieferant).Auftragssperre)
                {
                    ld = new LieferantenData();

                    ld.LieferantenID = katalogerg.LieferantenID;
                    ld.LieferantenBezeichnung = ((Geschäftspartner)katalogerg.Lieferant).FirmBez1;
                    ld.Lieferzeit = katalogerg.Lieferzeit;
                    ld.KatalogartikelID = katalogerg.ID;

                    ld.Menge = 1;
                    // List price per unit less the discount group percentage: 80 per 10 units with
                    // group 25 gives 8 × 0.75 = 6.
                    ld.EKP = katalogerg.Einkaufspreis / katalogerg.PreisPro * (1-(katalogerg.Rabattgruppe / 100));
                    // Registering the supplier here means only the first catalogue entry of each
                    // supplier becomes an offer.
                    found[katalogerg.LieferantenID] = ld;

                    result.Add(ld);
                }
            }

            return result;
        }

        /// <summary>
        /// Derives a unit price from a catalogue entry's tiers: starts from the first fixed price
        /// or from the list price less discount group, subtracts fixed discounts, applies
        /// percentage discounts and divides by PreisPro. With no tiers it returns decimal.MaxValue.
        /// </summary>
        private static decimal BerechneEKP(Lieferantenkatalog artikel, decimal menge)
        {
            decimal preis = 0;
            decimal rabatt_abmengen = 0;
            decimal nachlass_fest = 0;
            bool found_one = false;
            bool found_preis = false;

            decimal menge_in_katalog = menge / artikel.PreisPro;

			RabattCollection rabatte = RabattCollection.EinkaufKatalogartikelStaffelpreise(artikel, false);
			if (rabatte.Rabatte.Length == 0)
				return decimal.MaxValue;

			// Only entries sharing the first entry's Menge are combined; entries of other
			// quantities are not read.
			Rabatt startrab = rabatte.Rabatte[0];
			foreach (Rabatt rt in rabatte.Rabatte)
			{
				if (rt.Menge == startrab.Menge)
				{
					found_preis = true;

					// The first fixed price becomes the base and its entry contributes nothing
					// else; later fixed prices are ignored.
					if (rt.RabattTyp == RabattTyp.FestpreisAbMenge || rt.RabattTyp == RabattTyp.FestpreisBisMenge)
					{
						if (!found_one)
						{
							preis = rt.Wert;
							found_one = true;
							continue;
						}
					}

					// Percentage discounts add up and percentage surcharges subtract; fixed
					// discounts and fixed surcharges work the same way on nachlass_fest.
					if (rt.RabattTyp == RabattTyp.RabattAbMenge)
					{
						rabatt_abmengen += rt.Wert;
					}
					else if (rt.RabattTyp == RabattTyp.AufschlagProzentBisMenge)
					{
						rabatt_abmengen -= rt.Wert;
					}
					else if (rt.RabattTyp == RabattTyp.NachlassFestAbMenge)
					{
						nachlass_fest += rt.Wert;
					}
					else if (rt.RabattTyp == RabattTyp.AufschlagFestBisMenge)
					{
						nachlass_fest -= rt.Wert;
					}

					// Until a fixed price turns up, the base is the catalogue list price less the
					// discount group percentage.
					if (!found_one)
					{
						preis = artikel.Einkaufspreis * (1 - (artikel.Rabattgruppe / 100));
					}
				}
			}

            if(found_preis)
                return ((preis - nachlass_fest) * (1 - (rabatt_abmengen/100)))/ artikel.PreisPro;
            return decimal.MaxValue;
        }

        /// <summary>
        /// Chooses the candidate offer with the shortest lead time and, among equal lead times, the
        /// cheaper one. Unlike ErmittleBilligstenAnbieter, an offer's price is not checked for
        /// being positive.
        /// </summary>
        private static void ErmittleMinimaleLieferzeit(int VariantenID, decimal gesamtMenge, 
            KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, 
            StringBuilder error_messages)
        {
            kalkEKP.EK = 0;
            kalkEKP.Lieferantenbezeichnung = string.Empty;

            Artikel artikel = Artikel.Load(VariantenID);
            if (artikel == null)
                return;

            // Start values that any real offer beats: the largest decimal price and the largest
            // decimal lead time in unit 14.
            kalkEKP.EK = decimal.MaxValue;
            WertEinheit minTime = new WertEinheit(decimal.MaxValue, Einheiten.GetEinheitByID(14));

            ArrayList kandidaten = FindLieferantenKandidaten(artikel, gesamtMenge);

            foreach (object o in kandidaten)
            {
                LieferantenData ld = o as LieferantenData;
                if (ld != null)
                {
                    decimal ekp = ld.EKP;

                    if (ld.Lieferzeit < minTime) //kleinerer Zeitfaktor hat IMMER Vorrang
                    {
                        minTime = ld.Lieferzeit;
                        kalkEKP.EK = ekp;
                        kalkEKP.Lieferantenbezeichnung = ld.LieferantenBezeichnung;
                        kalkEKP.KatalogartikelID = ld.KatalogartikelID;
                    }
                    else if (ld.Lieferzeit == minTime) //falls die Lieferzeiten identisch sind wird der günstigere Preis genommen!
                    {
                        if (ekp < kalkEKP.EK)
                        {
                            kalkEKP.EK = ekp;
                            kalkEKP.Lieferantenbezeichnung = ld.LieferantenBezeichnung;
                            kalkEKP.KatalogartikelID = ld.KatalogartikelID;
                        }
                    }
                }
            }
            // No candidate leaves the start values in place; EK is reset to 0 and a message added
            // so the fallback can run.
            if (kalkEKP.Lieferantenbezeichnung.Length == 0 || kalkEKP.EK == decimal.MaxValue)
            {
                kalkEKP.EK = 0;

                string quelle = "Material:";
                if (artikel.TechnologieID != 0)
                    quelle = "Unterbaugruppe:";

                error_messages.Append(Sprachtools.Translate("{2} {0} {1} - kein geeigneter Lieferant gefunden\r\n", artikel.Bezeichnung, gesamtMenge.ToString(nks) + " " + artikel.BasisArtikel.EKEinheit, quelle));
            }
        }

        /// <summary>
        /// Average of all purchase prices per single purchase unit: DurchschnittAllerEKP / EKMenge,
        /// without surcharge.
        /// </summary>
        private static void ErmittleEkpDurchschnitt(int VariantenID, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
        {
            kalkEKP.EK = 0;
            kalkEKP.Lieferantenbezeichnung = "Unbekannt";

            Artikel artikel = Artikel.Load(VariantenID);
            if (artikel == null)
                return;

            kalkEKP.Lieferantenbezeichnung = "EKP-Durchschnitt";
            kalkEKP.EK = artikel.DurchschnittAllerEKP / artikel.BasisArtikel.EKMenge;
        }

        /// <summary>
        /// Manual price per single purchase unit plus the article's EkZuschlag percentage:
        /// EKPmanuell 20, EKMenge 4, surcharge 10 gives 1.1 × 5 = 5.5.
        /// </summary>
        private static void ErmittleEkpManuell(int VariantenID, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
        {
            kalkEKP.EK = 0;
            kalkEKP.Lieferantenbezeichnung = "Unbekannt";

            Artikel artikel = Artikel.Load(VariantenID);
            if (artikel == null)
                return;

            decimal ekzuschlag = artikel.EkZuschlag;

            kalkEKP.EK = (1+(ekzuschlag/100))*(artikel.EKPmanuell / artikel.BasisArtikel.EKMenge);
            kalkEKP.Lieferantenbezeichnung = "EKP - manuell";
        }

        /// <summary>
        /// Follows the article's own EkpSchema: manual (or no base article) goes to
        /// ErmittleEkpManuell, main supplier goes to ErmittleHauptLieferanten, all others use the
        /// article's EKP divided by EKMenge without surcharge.
        /// </summary>
        private static void ErmittleEkp(int VariantenID, decimal menge, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
        {
            kalkEKP.EK = 0;
            kalkEKP.Lieferantenbezeichnung = "Unbekannt";

            Artikel artikel = Artikel.Load(VariantenID);
            if (artikel == null)
                return;

            if (artikel.BasisArtikel == null || artikel.BasisArtikel.EkpSchema == EkpSchema.EkpManuell)
            {
                ErmittleEkpManuell(VariantenID, kalkEKP, error_messages);
                return;
            }

            if (artikel.BasisArtikel.EkpSchema == EkpSchema.ImmerEkpHauptlieferant)
            {
                ErmittleHauptLieferanten(VariantenID, menge, kalkEKP, error_messages);
                return;
            }

            decimal ekzuschlag = artikel.EkZuschlag;

            kalkEKP.EK = artikel.EKP / artikel.BasisArtikel.EKMenge;
            kalkEKP.Lieferantenbezeichnung = "EKP aus Artikelstamm";
        }

        /// <summary>
        /// Takes the first manufacturing cost entry, in the order GetKostenHerstellung returns
        /// them, whose MengeAb does not exceed the quantity. With MengeAb 100, 10, 1 in that order
        /// and menge 25 the entry for 10 is used; if none fits EK stays 0.
        /// </summary>
        private static void ErmittleKalkPreis(int VariantenID, decimal menge, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
        {
            kalkEKP.EK = 0;
            kalkEKP.Lieferantenbezeichnung = "Unbekannt";

            Artikel artikel = Artikel.Load(VariantenID);
            if (artikel != null && artikel.BasisArtikel != null)
            {
                Fertigungskosten[] fks = artikel.BasisArtikel.GetKostenHerstellung();

                for (int j = 0; j < fks.Length; j++)
                {
                    if (fks[j].MengeAb <= menge)
                    {
                        kalkEKP.EK = fks[j].KostenHerstellungStück;
                        kalkEKP.Lieferantenbezeichnung = "kalkulierter Preis";
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Prices an article at one supplier. Each of the supplier's catalogue entries (or only the
        /// given KatalogartikelID) yields an ID/price/lead-time triple, stored in guenstigste when
        /// tiers applied and in katalog otherwise. The cheapest tier triple wins, then the cheapest
        /// catalogue triple; with no supplier or no entry the article's EkpSchema decides.
        /// </summary>
        static void FesterLieferant(int VariantenID, decimal wawiMenge, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, 
                    Lieferant lieferant, int RabattID, int KatalogartikelID, StringBuilder error_messages )
        {
            kalkEKP.EK = 0;
            kalkEKP.Lieferantenbezeichnung = "Unbekannt";

			decimal menge;

            Artikel artikel = Artikel.Load(VariantenID);
            if (artikel == null)
                return;

            decimal ekzuschlag = artikel.EkZuschlag;

            if (lieferant != null)
            {
                kalkEKP.Lieferantenbezeichnung = ((Geschäftspartner)lieferant).FirmBez1;

                StringBuilder errormessages = new StringBuilder();

                Lieferantenkatalog[] katalogArtikel = KalkulationLieferantenCache.GetLieferantenkatalog(artikel.ID, ((Geschäftspartner)lieferant).ID);

                ArrayList guenstigste = new ArrayList();
                ArrayList katalog = new ArrayList();

                foreach (Lieferantenkatalog k in katalogArtikel)
                {
                    // KatalogartikelID 0 or below means every catalogue entry of the supplier is
                    // considered.
                    if (KatalogartikelID <= 0 || k.ID == KatalogartikelID)
                    {
	                    decimal preis = 0;
						decimal rabattAbMengen = 0;
						decimal nachlassFest = 0;
						bool gefunden = false;
						bool preisdabei = false;

						// Beschaffungsdauer aus dem Artikelstamm
						WertEinheit lieferzeit = (k.Lieferzeit == null || k.Lieferzeit.Wert == 0) ? artikel.VorlaufBestellung : k.Lieferzeit;

						// The WaWi quantity is converted into the catalogue entry's unit: 100 with
						// article factor 1 and catalogue factor 10 gives 10.
						if (k != null)
							menge = wawiMenge * artikel.BasisArtikel.FaktorEkZuVK / k.FaktorEkZuVK;
						else
							menge = wawiMenge;

						ArrayList l = new ArrayList();

						// With RabattID 0 and KatalogartikelID above 0 no tiers are loaded, so the
						// entry is priced at its list price below.
						RabattCollection rab = null;

						// falls eine bestimmte RabattID bekannt ist dann wird der Preis unabhängig von der Menge genommen
						if (RabattID > 0)
						{
							rab = RabattCollection.EinkaufArtikelAnhandVonRabattID(artikel, RabattID);
						}
						else if (KatalogartikelID == 0)
						{
							// Loads the tiers of this catalogue entry for the converted quantity.
							rab = RabattCollection.EinkaufArtikelStaffelpreiseByKatalogartikel(artikel, menge, false, k.ID);
						}

                        if (rab != null)
						{
							foreach(Rabatt r in rab.Rabatte)
								l.Add(r);
						}

                        // Combines the tier entries that share the first entry's Menge in the same
                        // way as BerechneEKP and takes a tier lead time when one is set.
                        if (l.Count != 0)
                        {
                            Rabatt ersterRabatt = l[0] as Rabatt;

						    foreach (Rabatt rt in l)
						    {
							    if (rt.Menge == ersterRabatt.Menge)
							    {
								    preisdabei = true;
								    if ((rt.RabattTyp == RabattTyp.FestpreisAbMenge || rt.RabattTyp == RabattTyp.FestpreisBisMenge) && !gefunden)
								    {
									    preis = rt.Wert;
									    gefunden = true;
								    }
								    else if (rt.RabattTyp == RabattTyp.RabattAbMenge)
								    {
									    rabattAbMengen += rt.Wert;
								    }
								    else if (rt.RabattTyp == RabattTyp.AufschlagProzentBisMenge)
								    {
									    rabattAbMengen -= rt.Wert;
								    }
								    else if (rt.RabattTyp == RabattTyp.NachlassFestAbMenge)
								    {
									    nachlassFest += rt.Wert;
								    }
								    else if (rt.RabattTyp == RabattTyp.AufschlagFestBisMenge)
								    {
									    nachlassFest -= rt.Wert;
								    }

								    if (!gefunden)
								    {
									    preis = rt.Katalogartikel.Einkaufspreis * (1 - (rt.Katalogartikel.Rabattgruppe / 100));
								    }

								    // Falls Lieferzeiten in der Staffel eingestellt sind, dann werden sie von dort genommen
								    if (rt.Lieferzeit != null && rt.Lieferzeit.Wert != 0)
								    {
									    lieferzeit = rt.Lieferzeit;
								    }
							    }
						    }
                        }

					    // preisdabei marks that at least one tier applied; such entries go to the
					    // tier list, all others to the list-price list, three slots per entry.
					    if (preisdabei)
					    {
                            guenstigste.Add(k.ID);
                            // Unit price from the tier data: (base − fixed discounts) × (1 −
                            // percentage/100) / PreisPro.
                            guenstigste.Add((preis - nachlassFest) * (1 - (rabattAbMengen / 100)) / k.PreisPro);
                            // A missing lead time is replaced by an empty value in unit 14 so the
                            // triple is always complete.
                            guenstigste.Add(lieferzeit == null ? new WertEinheit(Einheiten.GetEinheitByID(14)) : lieferzeit);
					    }
					    else
					    {
						    katalog.Add(k.ID);
						    // List price per unit less the discount group percentage, as in
						    // FindLieferantenKandidaten.
						    katalog.Add(k.Einkaufspreis / k.PreisPro * (1 - (k.Rabattgruppe / 100)));
						    katalog.Add(lieferzeit == null ? new WertEinheit(Einheiten.GetEinheitByID(14)) : lieferzeit);
					    }
                    }
                }

                // der niedrigste Wert wird rausgesucht: zuerst unter den Staffelpreisen, danach unter den Katalogpreisen
                if (guenstigste.Count > 0)
                {
                    // The first triple is the start value; later ones only replace it when
                    // strictly cheaper, so on equal prices the earlier entry stays.
                    kalkEKP.KatalogartikelID = (int)guenstigste[0];
                    kalkEKP.EK = (decimal)guenstigste[1];

                    kalkEKP.Lieferzeit = (WertEinheit)guenstigste[2];

					for (int i = 3; i < guenstigste.Count; i += 3)
					{
						decimal e2 = (decimal)guenstigste[i + 1];
                        if (e2 < kalkEKP.EK)
                        {
                            kalkEKP.KatalogartikelID = (int)guenstigste[i];
                            kalkEKP.EK = e2;
                            kalkEKP.Lieferzeit = (WertEinheit)guenstigste[i + 2];
                        }
                    }
                    // A tier price ends the search even if a list price in katalog would be lower.
                    return;
                }

                if (katalog.Count > 0)
                {
                    kalkEKP.KatalogartikelID = (int)katalog[0];
                    kalkEKP.EK = (decimal)katalog[1];

					kalkEKP.Lieferzeit = (WertEinheit)katalog[2];

					for (int i = 3; i < katalog.Count; i += 3)
					{
						decimal e2 = (decimal)katalog[i + 1];
                        if (e2 < kalkEKP.EK)
                        {
                            kalkEKP.KatalogartikelID = (int)katalog[i];
                            kalkEKP.EK = e2;
                            kalkEKP.Lieferzeit = (WertEinheit)katalog[i + 2];
                        }
                    }

                    // The missing-tier message is only written when no catalogue entry was fixed
                    // or a fixed tier was given; with a fixed catalogue entry and no tier the list
                    // price is used silently.
                    if (KatalogartikelID == 0 || RabattID > 0)
                    {
                        error_messages.Append(Sprachtools.Translate("Material: {0} {2} {3} ({1}) - keine geeigneten Staffeln definiert", 
                               artikel.Bezeichnung, ((Geschäftspartner)lieferant).FirmBez1, Math.Round(wawiMenge, 4, MidpointRounding.AwayFromZero).ToString(nks), artikel.BasisArtikel.EKEinheit));
                        error_messages.Append(Sprachtools.Translate(" - Katalogpreis {0} € herangezogen\r\n", kalkEKP.EK));
                    }
                    return;
                }
            }

            // Reached when there is no supplier or none of its catalogue entries matched; the
            // article's EkpSchema picks a stored price, divided by EKMenge, and a message names
            // the price used. Other schemas leave EK at 0.
            string ausgabe = artikel.Artikelnummer + " - " + artikel.Bezeichnung;

            if (artikel.BasisArtikel.EkpSchema == EkpSchema.EkpManuell)
            {
                kalkEKP.EK = artikel.EKPmanuell / artikel.BasisArtikel.EKMenge;

                kalkEKP.EK *= (1 + (ekzuschlag / 100));

                error_messages.Append(Sprachtools.Translate("Material: {0}: EKP manuell {1} € herangezogen\r\n", ausgabe, kalkEKP.EK.ToString(nks)));
            }
            else if (artikel.BasisArtikel.EkpSchema == EkpSchema.ImmerLetzter)
            {
                kalkEKP.EK = artikel.LetzterEKP / artikel.BasisArtikel.EKMenge;
                kalkEKP.EK *= (1 + (ekzuschlag / 100));

                error_messages.Append(Sprachtools.Translate("Material: {0}: letzten Einkaufspreis {1} € herangezogen\r\n", ausgabe, kalkEKP.EK.ToString(nks)));
            }
            else if (artikel.BasisArtikel.EkpSchema == EkpSchema.ImmerDurchschnitt)
            {
                // Unlike the other stored prices, the stock average is used without the EkZuschlag
                // surcharge.
                kalkEKP.EK = artikel.DurchschnittEKP / artikel.BasisArtikel.EKMenge;

                error_messages.Append(Sprachtools.Translate("Material: {0}: Lagerdurchschnittspreis {1} € herangezogen\r\n", ausgabe, kalkEKP.EK.ToString(nks)));
            }
            else if (artikel.BasisArtikel.EkpSchema == EkpSchema.ImmerEkpHauptlieferant)
            {
                kalkEKP.EK = artikel.LetzterEKPHauptlief / artikel.BasisArtikel.EKMenge;
                kalkEKP.EK *= (1 + (ekzuschlag / 100));

                error_messages.Append(Sprachtools.Translate("Material: {0}: EKP des Hauptlieferanten {1} € herangezogen\r\n", ausgabe, kalkEKP.EK.ToString(nks)));
            }
            else if (artikel.BasisArtikel.EkpSchema == EkpSchema.ImmerDurchschnittAllerEKP)
            {
                kalkEKP.EK = artikel.DurchschnittAllerEKP / artikel.BasisArtikel.EKMenge;
                kalkEKP.EK *= (1 + (ekzuschlag / 100));

                error_messages.Append(Sprachtools.Translate("Material: {0}: EKP-Durchschnitt {1} € herangezogen\r\n", ausgabe, kalkEKP.EK.ToString(nks)));
            }
        }

        /// <summary>
        /// Converts a price per purchase unit into a price per PPS unit: divide by FaktorEkZuVK,
        /// EKMenge and FaktorVkZuPPS. Example: 12 with factor 2, EKMenge 1, FaktorVkZuPPS 3 gives
        /// 2.
        /// </summary>
        private static decimal GetEKForPPSEinheit(decimal ekInEKEinheit, BasisArtikel ba)
        {
            decimal ekInVkEinheit = ekInEKEinheit * (1 / ba.FaktorEkZuVK) / ba.EKMenge;
            decimal ekInPpsEinheit = ekInVkEinheit / ba.FaktorVkZuPPS;
            return ekInPpsEinheit;
        }

        /// <summary>
        /// ConvertTo is called on the caller's WertEinheit before the base article turns the PPS
        /// quantity into a purchase-unit quantity.
        /// </summary>
        public static decimal PPS2EKEinheit(Artikel artikel, WertEinheit mengePPS)
        {
            mengePPS.ConvertTo(artikel.BasisArtikel.PPSEinheit);
            return artikel.BasisArtikel.PpsEinheitZuEkEinheit(mengePPS.Wert);
        }

        /// <summary>
        /// Like PPS2EKEinheit, then scales the purchase quantity into the unit of a supplier
        /// catalogue entry by FaktorEkZuVK of the article divided by that of the entry. checkCache
        /// chooses between the cache (specific entry or first of the supplier) and a fresh load,
        /// whose first entry is only used when no ID is given or the ID matches.
        /// </summary>
        public static decimal PPS2EKEinheitKatalogartikel(Artikel artikel, WertEinheit mengePPS, int lieferantid, int katalogartikelID, bool checkCache)
        {
            mengePPS.ConvertTo(artikel.BasisArtikel.PPSEinheit);
            decimal mengeEK = artikel.BasisArtikel.PpsEinheitZuEkEinheit(mengePPS.Wert);

            // A one-element array holding null, so the check below skips scaling when the cache is
            // not asked.
            Lieferantenkatalog[] katalog = new Lieferantenkatalog[1];
            if (checkCache)
            {
                if (katalogartikelID > 0)
                    katalog[0] = KalkulationLieferantenCache.GetLieferantenkatalog(artikel.ID, lieferantid, katalogartikelID);
                else
                    katalog = KalkulationLieferantenCache.GetLieferantenkatalog(artikel.ID, lieferantid);
            }

            // Example: 20 purchase units with article factor 1 and catalogue factor 5 give 4
            // catalogue units; without a catalogue entry the purchase quantity is returned
            // unchanged.
            if (katalog.Length > 0 && katalog[0] != null)
                mengeEK = mengeEK * artikel.BasisArtikel.FaktorEkZuVK / katalog[0].FaktorEkZuVK;

            if (!checkCache)
            {
                Lieferantenkatalog[] geladen = Lieferantenkatalog.KatalogartikelFürArtikelLaden(artikel.ID, lieferantid);
                if (geladen.Length > 0 && (katalogartikelID == 0 || katalogartikelID == geladen[0].ID))
                    mengeEK = mengeEK * artikel.BasisArtikel.FaktorEkZuVK / geladen[0].FaktorEkZuVK;
            }

            return mengeEK;
        }

        /// <summary>
        /// Same catalogue lookup as PPS2EKEinheitKatalogartikel, returning the catalogue entry's
        /// unit name instead of a quantity, or the article's purchase unit when no entry is found.
        /// </summary>
        public static string GetEinheitKatalogartikel(Artikel artikel, int lieferantid, int katalogartikelID, bool checkCache)
        {
            string einheit = artikel.BasisArtikel.EKEinheit;

            Lieferantenkatalog[] katalog = new Lieferantenkatalog[1];
            if (checkCache)
            {
                if (katalogartikelID > 0)
                    katalog[0] = KalkulationLieferantenCache.GetLieferantenkatalog(artikel.ID, lieferantid, katalogartikelID);
                else
                    katalog = KalkulationLieferantenCache.GetLieferantenkatalog(artikel.ID, lieferantid);
            }

            if (katalog.Length > 0 && katalog[0] != null)
                einheit = katalog[0].Einheit;

            if (!checkCache)
            {
                Lieferantenkatalog[] geladen = Lieferantenkatalog.KatalogartikelFürArtikelLaden(artikel.ID, lieferantid);
                if (geladen.Length > 0 && (katalogartikelID == 0 || katalogartikelID == geladen[0].ID))
                    einheit = geladen[0].Einheit;
            }

            return einheit;
        }

        #endregion

        #region private methods
        /// <summary>
        /// Applies each category's percentage surcharge as (factor + 100) / 100, so factor 15
        /// multiplies by 1.15 and factor 0 leaves the cost unchanged; the start value is zero with
        /// one decimal place.
        /// </summary>
        private static decimal FaktorenAufschlagen(KalkMengenStaffel kms, Kalkulation.Kalkulation kalkulation)
        {
            decimal ret = new decimal(0, 0, 0, false, 1);

            ret = ret + (kms.GesamtKostenMaterial * ((kalkulation.FaktorMaterial + 100) / 100));
            ret = ret + (kms.GesamtKostenLohn * ((kalkulation.FaktorPersonal + 100) / 100));
            ret = ret + (kms.GesamtKostenMaschine * ((kalkulation.FaktorRessourcen + 100) / 100));
            ret = ret + (kms.GesamtKostenFremdleistung * ((kalkulation.FaktorFremdleistung + 100) / 100));

            return ret;
        }

        /// <summary>
        /// Cost phase: for every unlocked top-level operation with a matrix node, sets MengeAGSoll,
        /// lets KalkAG compute and store its cost, and sums these into the cost price.
        /// </summary>
        private static decimal Kalkulieren(KalkMengenStaffel kms, Kalkulation.Kalkulation kalkulation, KalkulationMatrix km)
        {
            decimal selbstkosten = new decimal(0);
            // Repeated here so the start quantity is in the lot-size unit even when the price
            // phase was skipped.
            kms.MengeAb.ConvertTo(kalkulation.Losgröße.AktEinheit);

            // Kalkulation aller Arbeitsgänge der Technologie

            foreach (KalkAGGrundlagen kalkAGGrundl in kalkulation.KalkulationsGrundlagen)
            {
                if (kalkAGGrundl.Kalkulationssperre)
                        continue; //Diese Position soll bei der Kalkulation ignoriert werden!


                KalkNode kalkNode = km.GetKalkNode(kalkAGGrundl.ID);
                if (kalkNode == null)
                    continue;

                kalkAGGrundl.MengeAGSoll = kalkNode.Arbeitsgänge;

                // The operation's Kosten is stored on the operation so the category totals can
                // re-sum its parts later.
                kalkAGGrundl.Kosten = KalkAG(kalkAGGrundl, kms, kalkulation.Losgröße, kms.MengeAb, kalkulation, km);
                selbstkosten += kalkAGGrundl.Kosten;
            }
            return selbstkosten;
        }

        static void GetBestLieferanten(int VariantenID)
        {
            RabattCollection rabatte = RabattCollection.EinkaufArtikelStaffelpreise(Artikel.Load(VariantenID), 0, false);
            foreach (Rabatt ps in rabatte.Rabatte)
            {
            }
        }

        /// <summary>
        /// Cost of one operation: setup and processing per resource, material, assemblies, external
        /// service and fixed costs. Each part writes its own Kosten field, which the category
        /// totals read afterwards. A null calculation counts as every category switched on.
        /// </summary>
        static decimal KalkAG(KalkAGGrundlagen kalkAGGrundl, KalkMengenStaffel kms, WertEinheit losgroesse,
                          WertEinheit oberMenge, Kalkulation.Kalkulation kalkulation, KalkulationMatrix km)
        {
            decimal ergebnis = 0;


            // Für jeden Bediener oder Rüster die Rüstzeit / Bearbeitungszeit * Stundensatz ermitteln

            foreach (KalkResGrundlagen kalkResGrundl in kalkAGGrundl.KalkRessourcen)
            {
                // A resource can be both setter and worker, in which case both setup and
                // processing costs are added.
                if (kalkResGrundl.IsRüster) //Nur bei Rüstern muss gerüstet werden
                {
                    kalkResGrundl.KostenRüsten = KostenRessourceRüsten(kalkAGGrundl, kalkResGrundl, kalkulation);
                    ergebnis += kalkResGrundl.KostenRüsten;
                }
                if (kalkResGrundl.IsBearbeiter)
                {
                    //MengeAGSoll kommt so mit, da evtl. bei der berechnung nicht eine neue KalkMenge vorliegt!!!
                    kalkResGrundl.KostenBearbeiten = KostenRessourceBearbeiten(kalkAGGrundl, kalkResGrundl, kalkAGGrundl.MengeAGSoll, kalkulation);
                    ergebnis += kalkResGrundl.KostenBearbeiten;
                }
            }

            // Für alle Materialien die kostenberechnung durchführen

            KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP;
            bool mat = (kalkulation == null) || ((kalkulation != null) && (kalkulation.MaterialKosten == true));

            foreach (KalkMatGrundlagen kalkMatGrundl in kalkAGGrundl.KalkMaterialien)
            {
                // EK and supplier name are cleared on every run, so a material without a matching
                // price record costs 0 rather than keeping an earlier price.
                kalkMatGrundl.EK = 0;
                kalkMatGrundl.Lieferant = string.Empty;

                // Looks up the record InitEKPsSub stored for this material in this tier.
                kalkEKP = kms.KalkEKPCollection.FindEKByKalkMatGrundlagenID(kalkMatGrundl.ID);
                if (kalkEKP != null)
                {
                    kalkMatGrundl.Lieferant = kalkEKP.Lieferantenbezeichnung;
                }

                // With material costs switched off Kosten stays 0, which is still added below.
                kalkMatGrundl.Kosten = 0;

                if (mat)
                {
                    if (kalkEKP != null)
                    {
                        kalkMatGrundl.EK = kalkEKP.EK;
                    }

                    kalkMatGrundl.Kosten = KostenMaterial(kalkMatGrundl, kalkAGGrundl.MengeAGSoll, losgroesse, oberMenge, kalkulation);
                }

                ergebnis += kalkMatGrundl.Kosten;
            }

            foreach (KalkBgGrundlagen kalkBGGrundl in kalkAGGrundl.KalkBaugruppen)
            {
                if (mat)
                {
                    // For calculated assemblies KostenBaugruppe recurses into KalkAG for each
                    // sub-operation, so their labour, machine and material costs are part of this
                    // value.
                    kalkBGGrundl.Kosten = KostenBaugruppe(kalkBGGrundl, kalkAGGrundl.MengeAGSoll, kms, losgroesse, oberMenge, kalkulation, km);
                }

                // Only stock-withdrawn assemblies have their own price record whose supplier name
                // can be shown.
                if (kalkBGGrundl.Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme)
                {
                    kalkEKP = kms.KalkEKPCollection.FindEKByKalkBGGrundlagenID(kalkBGGrundl.ID);
                    if (kalkEKP != null)
                    {
                        kalkBGGrundl.Lieferant = kalkEKP.Lieferantenbezeichnung;
                    }
                }

                ergebnis += kalkBGGrundl.Kosten;
            }

            bool fremdleistung = (kalkulation == null) || ((kalkulation != null) && (kalkulation.FremdleistungsKosten == true));
            if (fremdleistung)
            {
                if (kalkAGGrundl.KalkFremdleistung != null)
                {
                    // Reset first so an external service without a price record costs 0.
                    kalkAGGrundl.KalkFremdleistung.EK = 0;
                    kalkAGGrundl.KalkFremdleistung.Lieferant = string.Empty;


                    kalkEKP = kms.KalkEKPCollection.FindEKByKalkFLGrundlagenID(kalkAGGrundl.KalkFremdleistung.ID);
                    if (kalkEKP != null)
                    {
                        kalkAGGrundl.KalkFremdleistung.EK = kalkEKP.EK;
                        kalkAGGrundl.KalkFremdleistung.Lieferant = kalkEKP.Lieferantenbezeichnung;
                        // The lead time of the chosen tier is kept on the external service for
                        // display and throughput time.
                        kalkAGGrundl.KalkFremdleistung.Lieferzeit = kalkEKP.Lieferzeit;
                    }

                    kalkAGGrundl.KalkFremdleistung.Kosten = KostenFremdleistung(kalkAGGrundl.KalkFremdleistung, kalkAGGrundl.MengeAGSoll, kalkulation);
                    ergebnis += kalkAGGrundl.KalkFremdleistung.Kosten;
                }
            }
            //Fixkosten berechnen

            ergebnis += kalkAGGrundl.MengeAGSoll*kalkAGGrundl.FixeKosten;

            return ergebnis;
        }

        /// <summary>
        /// Setup cost of one resource: setup time TA converted to unit 11 times KostenTA / 60.
        /// Example: KostenTA 60 and a converted TA of 30 gives 1 × 30 = 30. Group and
        /// machine-booking types depend on the labour flag, the machine and terminal types on the
        /// machine flag.
        /// </summary>
        private static decimal KostenRessourceRüsten(KalkAGGrundlagen kalkAGGrundl, KalkResGrundlagen kalkResGrundl, Kalkulation.Kalkulation kalkulation)
        {
            decimal ret;
            try
            {
                //Rüstzeit umrechnen
                decimal rüstzeit = kalkAGGrundl.TA.ConvertTo(Einheiten.GetEinheitByID(11), true).Wert;
                decimal stundensatz = kalkResGrundl.KostenTA / 60;

                bool p = (kalkulation == null) || ((kalkulation != null) && (kalkulation.LohnKosten == true));
                bool m = (kalkulation == null) || ((kalkulation != null) && (kalkulation.MaschinenKosten == true));

                switch (kalkResGrundl.RessourcenTyp)
                {
                    case StrukturTyp.Gruppenrüster:
                        ret = p ? ( stundensatz * rüstzeit ) : 0;
                        break;
                    case StrukturTyp.Maschinenrüster:
                        ret = m ? (stundensatz * rüstzeit ) : 0;
                        break;
                    case StrukturTyp.Terminalrüster:
                        ret = m ? (stundensatz * rüstzeit) : 0; 
                        break;
                    case StrukturTyp.GruppenBuchung:
                        ret = p ? (stundensatz * rüstzeit) : 0;
                        break;
                    case StrukturTyp.TerminalBuchung:
                        ret = m ? (stundensatz * rüstzeit) : 0;
                        break;
                    case StrukturTyp.MaschinenBuchung:
                        ret = p ? (stundensatz * rüstzeit) : 0;
                        break;
                    default:
                        // This exception is caught by the method's own catch below, so an unknown
                        // type shows a message box and costs 0 instead of stopping the run.
                        throw new ApplicationException(Sprachtools.Translate("Unbekannter Ressourcentyp in der Rüstkostenberechnung!\r\n\r\n{0}", kalkAGGrundl.Position));
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user in a message box and counted as 0, so the run
                // continues with a lower cost.
                System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Fehler bei der Rüstkostenberechnung! {0}", ex.Message));
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Processing cost of one resource: the per-piece time times mengeAGSoll times KostenTS /
        /// 60, plus KostenFix. Example: quantity 100, converted TSLohn 0.5, KostenTS 120 and
        /// KostenFix 5 give 2 × 50 + 5 = 105. The type decides between labour and machine time.
        /// </summary>
        private static decimal KostenRessourceBearbeiten(KalkAGGrundlagen kalkAGGrundl, KalkResGrundlagen kalkResGrundl, decimal mengeAGSoll, Kalkulation.Kalkulation kalkulation)
        {
            decimal ret;
            try
            {
                //Durchlaufzeiten umrechnen
                decimal durchlaufzeitLohn = mengeAGSoll * kalkAGGrundl.TSLohn.ConvertTo(Einheiten.GetEinheitByID(11), true).Wert;
                decimal durchlaufzeitMaschine = mengeAGSoll*kalkAGGrundl.TSMaschine.ConvertTo(Einheiten.GetEinheitByID(11), true).Wert;
                decimal stundensatz = kalkResGrundl.KostenTS / 60;
                
                bool h = (kalkulation == null) || ((kalkulation != null) && (kalkulation.MaschinenKosten == true));
                bool p = (kalkulation == null) || ((kalkulation != null) && (kalkulation.LohnKosten == true));

                switch (kalkResGrundl.RessourcenTyp)
                {
                    case StrukturTyp.Gruppenrüster:
                        ret = p ? (stundensatz * durchlaufzeitLohn + kalkResGrundl.KostenFix) : 0;
                        break;
                    case StrukturTyp.Maschinenrüster:
                        ret = h ? (stundensatz * durchlaufzeitMaschine + kalkResGrundl.KostenFix) : 0;
                        break;
                    case StrukturTyp.Terminalrüster:
                        ret = h ? (stundensatz * durchlaufzeitMaschine + kalkResGrundl.KostenFix) : 0;
                        break;
                    case StrukturTyp.GruppenBuchung:
                        ret = p ? (stundensatz * durchlaufzeitLohn + kalkResGrundl.KostenFix) : 0;
                        break;
                    case StrukturTyp.TerminalBuchung:
                        ret = h ? (stundensatz * durchlaufzeitMaschine + kalkResGrundl.KostenFix) : 0;
                        break;
                    case StrukturTyp.MaschinenBuchung:
                        ret = p ? (stundensatz * durchlaufzeitLohn + kalkResGrundl.KostenFix) : 0;
                        break;
                    default:
                        throw new ApplicationException(Sprachtools.Translate("Unbekannter Ressourcentyp in der Rüstkostenberechnung!\r\n\r\n{0}", kalkAGGrundl.Position));
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Fehler bei der Durchlaufkostenberechnung! {0}", ex.Message));
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Finds the operation that holds the given material by ID and computes its quantity into
        /// gesamtMenge; if not found there, descends into the unlocked operations of calculated
        /// assemblies. A result above 0 stops the search; if the material is never found
        /// gesamtMenge keeps its value.
        /// </summary>
        static void KostenMaterialRekursiv(KalkMatGrundlagen kalkMatGrundl, KalkAGGrundlagen kag,
                                    WertEinheit MaterialFaktor, ref WertEinheit gesamtMenge, WertEinheit oberMenge)
        {
            foreach (KalkMatGrundlagen m in kag.KalkMaterialien)
            {
                if (m.KalkAGGrundlagenID == kag.ID &&
                    m.ID == kalkMatGrundl.ID)
                {
                    if (kalkMatGrundl.MaterialBezug == MatBgBezug.BezugAufAusbringgröße)
                    {
                        // An operation without output quantity falls back to the parent quantity
                        // handed down from the enclosing assembly.
                        if (kag.Ausbringmenge != 0)
                        {
                            gesamtMenge = KalkulationMatrix.BerechneMaterialMenge(
                                kag.Ausbringmenge,
                                kalkMatGrundl.MengeVar, kalkMatGrundl.MengeFix,
                                MaterialFaktor);
                        }
                        else
                        {
                            gesamtMenge = KalkulationMatrix.BerechneMaterialMenge(
                                oberMenge.Wert,
                                kalkMatGrundl.MengeVar, kalkMatGrundl.MengeFix,
                                MaterialFaktor);
                        }

                    }
                    else
                    {
                        gesamtMenge = KalkulationMatrix.BerechneMaterialMenge(kag.MengeAGSoll,
                            kalkMatGrundl.MengeVar, kalkMatGrundl.MengeFix, MaterialFaktor);
                    }
                    return;
                }
            }

            // Rekursion für Baugruppeninhalte
            foreach (KalkBgGrundlagen bg in kag.KalkBaugruppen)
            {
                if (bg.Baugruppenbezugsart == BaugruppenBezugsArt.KalkulierteBaugruppe)
                {
                    foreach (KalkAGGrundlagen bkag in bg.KalkArbeitsgänge)
                    {
                        if (bkag.Kalkulationssperre)
                                continue; //Diese Position soll bei der Kalkulation ignoriert werden!

                        KostenMaterialRekursiv(kalkMatGrundl, bkag, MaterialFaktor,
                                               ref gesamtMenge, oberMenge);
                        // Only a positive quantity ends the search, so a material found with
                        // quantity 0 lets the search continue in further assemblies.
                        if (gesamtMenge.Wert > 0)
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Material cost: finds the material's quantity anywhere in the tree, converts it through
        /// the price record's catalogue entry into purchase or catalogue units and multiplies by
        /// EK. IDs of 1 or below use the raw quantity. Exceptions show a message box and give 0.
        /// </summary>
        private static decimal KostenMaterial(KalkMatGrundlagen kalkMatGrundl, decimal mengeAGSoll, WertEinheit losgroesse, WertEinheit oberMenge, Kalkulation.Kalkulation kalkulation)
        {
            decimal ret;
            try
            {
                // Same start value rule as in InitEKPsSub, so quantities here match those used for
                // pricing.
                WertEinheit MaterialFaktor = new WertEinheit(0, kalkMatGrundl.MengeVar.AktEinheit);

                int id = KalkulationMatrix.GetPPSEinheitID(kalkMatGrundl.VariantenID);
                if (id != -1)
                    MaterialFaktor = new WertEinheit(kalkMatGrundl.MaterialFaktor, Einheiten.GetEinheitByID(id));

                WertEinheit gesamtMenge = new WertEinheit(0, kalkMatGrundl.MengeVar.AktEinheit);

                foreach (KalkAGGrundlagen kag in kalkulation.KalkulationsGrundlagen)
                {
                    if (kag.Kalkulationssperre)
                                continue; //Diese Position soll bei der Kalkulation ignoriert werden!

                    KostenMaterialRekursiv(kalkMatGrundl, kag, MaterialFaktor, ref gesamtMenge, oberMenge);
                    // Stops at the first top-level operation whose subtree yields a positive
                    // quantity.
                    if (gesamtMenge.Wert > 0) break;
                }

                // Bei der Baugruppe oder dem Material muss die Menge in EKEinheit umgerechnet werden.
                if (kalkMatGrundl.VariantenID > 1)
                {
                    Artikel materialArtikel = Artikel.Load(kalkMatGrundl.VariantenID);

                    // Using the material's supplier and catalogue entry makes the quantity's unit
                    // match the unit the price was found in.
                    decimal mengeineinheit = PPS2EKEinheitKatalogartikel(materialArtikel, gesamtMenge,kalkMatGrundl.LieferantID,kalkMatGrundl.KatalogartikelID, true);
                    ret = mengeineinheit * kalkMatGrundl.EK;
                }
                else ret =  gesamtMenge.Wert * kalkMatGrundl.EK;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Fehler bei der Materialkostenberechnung! {0}", ex.Message));
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Assembly cost. Calculated assemblies: each unlocked sub-operation gets MengeAGSoll =
        /// ceiling(node quantity / lot size), e.g. 250 / 100 gives 3, and its cost from KalkAG is
        /// summed. Stock-withdrawn assemblies: quantity × EK from the price record.
        /// </summary>
        private static decimal KostenBaugruppe(KalkBgGrundlagen kalkBGGrundl, decimal mengeAGSoll, KalkMengenStaffel kms, WertEinheit losgroesse, WertEinheit oberMenge, Kalkulation.Kalkulation kalkulation, KalkulationMatrix km)
        {
            decimal ret = new decimal(0);

            // BaugruppenMenge
            WertEinheit gesamtMenge = mengeAGSoll * kalkBGGrundl.MengeVar + kalkBGGrundl.MengeFix;

            if (kalkBGGrundl.Baugruppenbezugsart == BaugruppenBezugsArt.KalkulierteBaugruppe)
            {
                foreach (KalkAGGrundlagen kag in kalkBGGrundl.KalkArbeitsgänge)
                {
                    if (kag.Kalkulationssperre)
                            continue; //Diese Position soll bei der Kalkulation ignoriert werden!

                    KalkNode kalkNode = km.GetKalkNode(kag.ID);

                    // Rounding up means a started lot counts as a whole lot for the
                    // sub-operations' costs.
                    kag.MengeAGSoll = System.Math.Ceiling(kalkNode.Arbeitsgänge / kalkBGGrundl.Losgroesse.Wert); 

                    // The assembly's lot size becomes the sub-operation's lot size and the
                    // assembly quantity its parent quantity.
                    kag.Kosten = KalkAG(kag, kms, kalkBGGrundl.Losgroesse, gesamtMenge, kalkulation, km);
                    ret += kag.Kosten;
                }
            }
            else if (kalkBGGrundl.Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme)
            {
                // Cleared first so an assembly without a price record costs 0.
                kalkBGGrundl.EK = 0;

                KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP = kms.KalkEKPCollection.FindEKByKalkBGGrundlagenID(kalkBGGrundl.ID);
                if (kalkEKP != null)
                {
                    kalkBGGrundl.EK = kalkEKP.EK;
                }

                //Material auf Ausgabemenge beziehen!
                WertEinheit materialmenge = new WertEinheit(0, kalkBGGrundl.MengeVar.AktEinheit);

                // The quantity is searched among the top-level operations' assemblies only,
                // matched by operation and assembly ID; without a match it stays zero.
                foreach (KalkAGGrundlagen kag in kalkulation.KalkulationsGrundlagen)
                {
                    if (kag.Kalkulationssperre)
                                continue; //Diese Position soll bei der Kalkulation ignoriert werden!

                    foreach (KalkBgGrundlagen b in kag.KalkBaugruppen)
                    {
                        if (b.KalkAGGrundlagenID == kag.ID && b.ID == kalkBGGrundl.ID)
                        {
                            if (kalkBGGrundl.BaugruppenBezug == MatBgBezug.BezugAufAusbringgröße)
                            {
                                if (kag.Ausbringmenge != 0)
                                {
                                    materialmenge = KalkulationMatrix.BerechneMaterialMenge(
                                        kag.Ausbringmenge,
                                        kalkBGGrundl.MengeVar, kalkBGGrundl.MengeFix,
                                        null);
                                }
                                else
                                {
                                    materialmenge = KalkulationMatrix.BerechneMaterialMenge(
                                        oberMenge.Wert,
                                        kalkBGGrundl.MengeVar, kalkBGGrundl.MengeFix,
                                        null);
                                }
                            }
                            else
                            {
                                materialmenge = KalkulationMatrix.BerechneMaterialMenge(
                                    kag.MengeAGSoll,
                                    kalkBGGrundl.MengeVar, kalkBGGrundl.MengeFix,
                                    null);
                            }
                        }
                    }
                }

                // Einheit holen
                if (kalkBGGrundl.VariantenID > 1)
                {
                    // For IDs of 1 or below ret stays 0.
                    Artikel bgMaterialArtikel = Artikel.Load(kalkBGGrundl.VariantenID);
                    decimal mengeineinheit = PPS2EKEinheitKatalogartikel(bgMaterialArtikel, materialmenge, kalkBGGrundl.LieferantID, kalkBGGrundl.KatalogartikelID, true);
                    ret = mengeineinheit * kalkBGGrundl.EK;
                }
            }
            else
            {
                // Not caught in Kalkulieren, so an unknown assembly type ends the whole cost phase
                // with this exception.
                throw new ApplicationException(Sprachtools.Translate("Unbekannte Bezugsart einer Baugruppe!"));
            }

            return ret;
        }

        /// <summary>
        /// External service cost: mengeAGSoll × EK, with a positive WertBeistellungen added per
        /// unit. Example: 10 units, EK 3, Beistellungen 2 give 50; 0 when the category is switched
        /// off or on an exception.
        /// </summary>
        private static decimal KostenFremdleistung(KalkFLGrundlagen kalkFLGrundl, decimal mengeAGSoll, Kalkulation.Kalkulation kalkulation)
        {
            try
            {
                bool sumFl = (kalkulation == null) || ((kalkulation != null) && (kalkulation.FremdleistungsKosten == true));

                if (kalkFLGrundl.WertBeistellungen > 0)
                {
                    //BUG:0001644: Kalkulation Fremdleistung Beistellung
                    return sumFl ? mengeAGSoll * (kalkFLGrundl.EK + kalkFLGrundl.WertBeistellungen) : 0;
                }
                else
                {
                    return sumFl ? mengeAGSoll * kalkFLGrundl.EK : 0;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Fehler bei der Fremdleistungskostenberechnung! {0}", ex.Message));
                return 0;
            }
        }

        /// <summary>
        /// Re-sums the material Kosten fields KalkAG has just written; nothing is recalculated
        /// here, so it must run after Kalkulieren.
        /// </summary>
        private static decimal MaterialGesamtKosten(Kalkulation.Kalkulation kalkulation)
        {
            decimal kosten = new decimal(0, 0,0,false, 1);

            //Wenn die Kalkulation keine Materialkosten berücksichtigen soll...
            if (kalkulation.MaterialKosten == false)
                return kosten;

            foreach (KalkAGGrundlagen kalkAGGrundl in kalkulation.KalkulationsGrundlagen)
            {
                if (kalkAGGrundl.Kalkulationssperre)
                        continue; //Diese Position soll bei der Kalkulation ignoriert werden!

                kosten += MaterialKostenPosition(kalkAGGrundl);
            }
            return kosten;
        }

        /// <summary>
        /// Material cost of one operation: its materials plus stock-withdrawn assemblies; for
        /// calculated assemblies only the material parts of their sub-operations are counted,
        /// because the assembly's own Kosten also holds labour and machine costs.
        /// </summary>
        private static decimal MaterialKostenPosition(KalkAGGrundlagen kalkAgGrundl)
        {
            decimal ret = new decimal(0, 0, 0, false, 1);

            foreach (KalkMatGrundlagen kalkMatGrundl in kalkAgGrundl.KalkMaterialien)
            {
                ret += kalkMatGrundl.Kosten;
            }

            foreach (KalkBgGrundlagen kalkBgGrundl in kalkAgGrundl.KalkBaugruppen)
            {
                if (kalkBgGrundl.Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme)
                {
                    ret += kalkBgGrundl.Kosten;
                }
                else
                {
                    foreach (KalkAGGrundlagen kalkAGGrundl in kalkBgGrundl.KalkArbeitsgänge)
                    {
                        if (kalkAGGrundl.Kalkulationssperre)
                                continue; //Diese Position soll bei der Kalkulation ignoriert werden!

                        ret += MaterialKostenPosition(kalkAGGrundl);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Re-sums labour costs (setup and processing of human resources) of every unlocked
        /// operation from the Kosten fields.
        /// </summary>
        private static decimal LohnKostenGesamt(Kalkulation.Kalkulation kalkulation)
        {
            decimal kosten = new decimal(0, 0,0,false, 1);

            //Wenn die Kalkulation keine Lohnkosten berücksichtigen soll...
            if (kalkulation.LohnKosten == false)
                return kosten;


            foreach (KalkAGGrundlagen kalkAGGrundl in kalkulation.KalkulationsGrundlagen)
            {
                if (kalkAGGrundl.Kalkulationssperre)
                        continue; //Diese Position soll bei der Kalkulation ignoriert werden!

                kosten += LohnKostenPosition(kalkAGGrundl);
            }
            return kosten;
        }

        /// <summary>
        /// Human resources are those RessourcenHilfsklasse.IsHumanRessource accepts;
        /// MaschinenKostenPosition uses the negation, so each resource falls into exactly one of
        /// the two totals.
        /// </summary>
        private static decimal LohnKostenPosition(KalkAGGrundlagen kalkAGGrundl)
        {
            decimal ret = new decimal(0, 0, 0, false, 1);

            foreach (KalkResGrundlagen kalkResGrundl in kalkAGGrundl.KalkRessourcen)
            {
                if (RessourcenHilfsklasse.IsHumanRessource(kalkResGrundl.RessourcenTyp))
                {
                    ret += kalkResGrundl.KostenRüsten;
                    ret += kalkResGrundl.KostenBearbeiten;
                }
            }

            // Calculated assemblies are entered so the labour of their sub-operations counts too;
            // stock-withdrawn assemblies carry no labour.
            foreach (KalkBgGrundlagen kalkBgGrundl in kalkAGGrundl.KalkBaugruppen)
            {
                if (kalkBgGrundl.Baugruppenbezugsart == BaugruppenBezugsArt.KalkulierteBaugruppe)
                {
                    foreach (KalkAGGrundlagen kalkAGGrundlSub in kalkBgGrundl.KalkArbeitsgänge)
                    {
                        if (kalkAGGrundlSub.Kalkulationssperre)
                                continue; //Diese Position soll bei der Kalkulation ignoriert werden!

                        ret += LohnKostenPosition(kalkAGGrundlSub);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Re-sums the machine costs of every unlocked operation, mirroring LohnKostenGesamt with
        /// the non-human resources.
        /// </summary>
        private static decimal MaschinenKostenGesamt(Kalkulation.Kalkulation kalkulation)
        {
            decimal kosten = new decimal(0, 0,0,false, 1);

            //Wenn die Kalkulation keine Maschinenkosten berücksichtigen soll...
            if (kalkulation.MaschinenKosten == false)
                return kosten;


            foreach (KalkAGGrundlagen kalkAGGrundl in kalkulation.KalkulationsGrundlagen)
            {
                if (kalkAGGrundl.Kalkulationssperre)
                        continue; //Diese Position soll bei der Kalkulation ignoriert werden!

                kosten += MaschinenKostenPosition(kalkAGGrundl);
            }
            return kosten;
        }

        private static decimal MaschinenKostenPosition(KalkAGGrundlagen kalkAGGrundl)
        {
            decimal ret = new decimal(0, 0, 0, false, 1);

            foreach (KalkResGrundlagen kalkResGrundl in kalkAGGrundl.KalkRessourcen)
            {
                if (RessourcenHilfsklasse.IsHumanRessource(kalkResGrundl.RessourcenTyp) == false)
                {
                    ret += kalkResGrundl.KostenRüsten;
                    ret += kalkResGrundl.KostenBearbeiten;
                }
            }

            foreach (KalkBgGrundlagen kalkBgGrundl in kalkAGGrundl.KalkBaugruppen)
            {
                if (kalkBgGrundl.Baugruppenbezugsart == BaugruppenBezugsArt.KalkulierteBaugruppe)
                {
                    foreach (KalkAGGrundlagen kalkAGGrundlSub in kalkBgGrundl.KalkArbeitsgänge)
                    {
                        if (kalkAGGrundlSub.Kalkulationssperre)
                                continue; //Diese Position soll bei der Kalkulation ignoriert werden!

                        ret += MaschinenKostenPosition(kalkAGGrundlSub);
                    }
                }
            }

            return ret;
        }



        /// <summary>
        /// Re-sums the external service costs of every unlocked operation, including those inside
        /// calculated assemblies.
        /// </summary>
        private static decimal FremdleistungKostenGesamt(Kalkulation.Kalkulation kalkulation)
        {
            decimal kosten = new decimal(0, 0,0,false, 1);

            //Wenn die Kalkulation keine Fremdleistungskosten berücksichtigen soll...
            if (kalkulation.FremdleistungsKosten == false)
                return kosten;

            foreach (KalkAGGrundlagen kalkAGGrundl in kalkulation.KalkulationsGrundlagen)
            {
                if (kalkAGGrundl.Kalkulationssperre)
                        continue; //Diese Position soll bei der Kalkulation ignoriert werden!

                kosten += FremdleistungKostenPosition(kalkAGGrundl);
            }
            return kosten;
        }

        /// <summary>
        /// An operation has at most one external service; its stored Kosten is added, then
        /// calculated assemblies are searched recursively.
        /// </summary>
        private static decimal FremdleistungKostenPosition(KalkAGGrundlagen kalkAGGrundl)
        {
            decimal ret = new decimal(0, 0, 0, false, 1);

            if (kalkAGGrundl.KalkFremdleistung != null)
            {
                ret += kalkAGGrundl.KalkFremdleistung.Kosten;
            }

            foreach (KalkBgGrundlagen kalkBgGrundl in kalkAGGrundl.KalkBaugruppen)
            {
                if (kalkBgGrundl.Baugruppenbezugsart == BaugruppenBezugsArt.KalkulierteBaugruppe)
                {
                    foreach (KalkAGGrundlagen kalkAGGrundlSub in kalkBgGrundl.KalkArbeitsgänge)
                    {
                        if (kalkAGGrundlSub.Kalkulationssperre)
                                continue; //Diese Position soll bei der Kalkulation ignoriert werden!

                        ret += FremdleistungKostenPosition(kalkAGGrundlSub);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Linear search by ID through the collection; returns null when no position matches.
        /// </summary>
        private static TechnologiePosition GetTechnologiePosition(int TechPosID, TechnologiepositionCollection coll)
        {
            foreach (TechnologiePosition pos in coll)
            {
                if (pos.ID == TechPosID)
                    return pos;
            }

            return null;
        }

        /// <summary>
        /// Ermittelt die Zeit, in der das Kalkulationsobjekt seine Technologie komplett durchläuft. 
        /// </summary>
        private static uint GesamtDurchlaufzeit(Kalkulation.Kalkulation kalkulation)
        {
            // Builds a graph from every unlocked operation's target quantity and technology
            // position and lets it compute the total duration in seconds.
            TechnologiePositionGraph graph = new TechnologiePositionGraph();

            foreach (KalkAGGrundlagen kalkAGGrundl in kalkulation.KalkulationsGrundlagen)
            {
                if (kalkAGGrundl.Kalkulationssperre)
                        continue; //Diese Position soll bei der Kalkulation ignoriert werden!

                TechnologiePosition pos = GetTechnologiePosition(kalkAGGrundl.TechnologiePositionID, kalkulation.AktuelleTechnologie.Positioncollection);
                graph.AddTechnologiePosition(kalkAGGrundl.MengeAGSoll, pos);
            }

            return graph.CalcDurationInSeconds();
        }

        #endregion

    }
}
