/*
 * Builds quantity evaluations of a production order in two tree list views: a structure parts
 * list, a flattened quantity parts list and two stock views, picked by FertigungsauftragAnzeigen.
 * The recursive structure builder passes each assembly's cumulative quantity down as the base for
 * its children's variable quantities. CreateMengenStückliste and ShowMengenStückliste share the
 * materialien and baugruppen lists; the first fills them and the second drains them while merging
 * duplicates, so they must be called in that order. Static FIFO helpers work out how much stock
 * one order can take from an article's stock plans. Tooltips on the stock view are held back by a
 * timer until the mouse rests.
 */
using System;
using System.Collections;
using System.Data.Common;
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;
using Fenvito;
using Fenvito.Data;
using Fenvito.Globalization;
using WindowsControlLibrary;
using ArtikelModul;
using CrystalDecisions.Shared;
using LagerModul;
using System.Windows.Forms;
using ProjektModul;
using FormularModul;

namespace PPS.Planung.Technologien
{
    public partial class MengenAuswertControl : FenvitoUserControl, IProtectableControl, IEmptyableControl
    {
        /// <summary>
        /// Adds one row per material position and per subassembly position of every Technologie
        /// position under tlviParent, and descends into each subassembly so the tree mirrors the
        /// nesting. oberMenge is the cumulative quantity of the enclosing assembly and must not be
        /// null, because its Wert is read for every subassembly and for each material that has a
        /// variable quantity.
        /// </summary>
        private void CreateStrukturStücklistenAnsicht(System.Windows.Forms.TreeListViewItem tlviParent, Technologie technologie, WertEinheit oberMenge)
        {
            System.Windows.Forms.TreeListViewItem tlviNewMat;
            TechnologiePosition curTechPos;
            WertEinheit erwAusschussMenge;
            decimal ausschussProz;
            string baugruppenBezeichnung;
            string artikelBezeichnung;

            foreach (TechnologiePosition tmpTechPos in technologie.Positioncollection)
            {
                curTechPos = tmpTechPos;
                // Scrap settings come from the work step of the Technologie position and apply to
                // all of its materials and subassemblies alike, so every row of that position
                // shows the same scrap text.
                erwAusschussMenge = curTechPos.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix;
                ausschussProz = curTechPos.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote;

                //ein Arbeitsgang kann mehr als ein Material- und mehr als eine Technologie-Position enthalten!!!
                //soll (Änderung 07/2007): soll eine Baugruppe komisch definiert sein (also bei Mengen oder Prozent ausschuß dazuaddiert werden)
                //dann findet kein beachten des dahinterliegenden Artikels stat, nur des materials/der technologie
                foreach (MaterialPosition tmpMatPos in curTechPos.MaterialCollection)
                {
                    // Sizing the string array to the column count creates one sub item per column,
                    // so every SubItems[column.Index] assignment below finds an existing cell.
                    tlviNewMat = new System.Windows.Forms.TreeListViewItem(new string[this.tlvAnsicht.Columns.Count]);
                    tlviNewMat.Tag = null;

                    tlviNewMat.SubItems[chAusschuss.Index].Text = "";

                    // The scrap cell joins the percentage and the fixed amount: a 5 percent quote
                    // and a fixed scrap of 2 give the percentage, the translated " und ", then the
                    // amount followed by " fix". A zero quote together with a null or non-positive
                    // fixed amount leaves the cell empty.
                    if (ausschussProz > 0)
                    {
                        tlviNewMat.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeige(ausschussProz) + " %";
                    }

                    if ((erwAusschussMenge != null) && (erwAusschussMenge.Wert > 0))
                    {
                        if (tlviNewMat.SubItems[chAusschuss.Index].Text.Length > 0)
                        {
                            tlviNewMat.SubItems[chAusschuss.Index].Text += Sprachtools.Translate(" und ");
                        }
                        tlviNewMat.SubItems[chAusschuss.Index].Text += erwAusschussMenge.ToString() + Sprachtools.Translate(" fix");
                    }
                    baugruppenBezeichnung = "";
                    // Any exception while reading the article is swallowed, so a position without
                    // resolvable article data still gets a row, with an empty description and
                    // drawing number.
                    try
                    {
                        if (tmpMatPos.Artikel != null)
                        {
                            baugruppenBezeichnung = tmpMatPos.Artikel.Beschreibung;
                            if (tmpMatPos.Artikel.BasisArtikel != null)
                            {
                                tlviNewMat.SubItems[chZeichnNr.Index].Text = tmpMatPos.Artikel.BasisArtikel.Zeichnungsnummer;
                            }
                        }
                    }
                    catch
                    {
                    }

                    tlviNewMat.SubItems[chBezeichnung2.Index].Text = baugruppenBezeichnung;
                    tlviNewMat.SubItems[chBezeichnung.Index].Text = tmpMatPos.PrintBezeichnung;
                    tlviNewMat.SubItems[chNummer.Index].Text = tmpMatPos.PrintNummer;

                    // Customer-supplied material gets a translated KBS suffix after the type name.
                    if (tmpMatPos.IsKundenbeistellung)
                    {
                        tlviNewMat.SubItems[chTyp.Index].Text = PositionsTyp.Material.Bezeichnung + " (" + Sprachtools.Translate("KBS") + ")";
                    }
                    else
                    {
                        tlviNewMat.SubItems[chTyp.Index].Text = PositionsTyp.Material.Bezeichnung;
                    }

                    // The parameterless GetMengeVar only tests whether a variable quantity exists.
                    // The value shown is the one GetMengeVar computes from this Technologie
                    // position and the parent's cumulative quantity.
                    if (tmpMatPos.GetMengeVar() != null)
                    {
                        tlviNewMat.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(tmpMatPos.GetMengeVar(curTechPos, oberMenge.Wert));
                    }

                    if (tmpMatPos.MengeFix != null)
                    {
                        tlviNewMat.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(tmpMatPos.MengeFix);
                    }

                    // This view shows no cumulative quantity per row; the column holds a dash.
                    tlviNewMat.SubItems[chMengeKumuliert.Index].Text = Sprachtools.Translate("-");

                    tlviNewMat.ImageIndex = (int)TreeListViewFertigungsauftragIcons.Material;

                    tlviParent.Items.Add(tlviNewMat);
                }
                //Für Änderung 07/2007 siehe oben
                foreach (BaugruppenPosition blutter in curTechPos.BaugruppenCollection)
                {
                    tlviNewMat = new System.Windows.Forms.TreeListViewItem(new string[this.tlvAnsicht.Columns.Count]);
                    tlviNewMat.Tag = null;

                    tlviNewMat.SubItems[chAusschuss.Index].Text = "";

                    if (ausschussProz > 0)
                    {
                        tlviNewMat.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeige(ausschussProz) + " %";
                    }

                    if ((erwAusschussMenge != null) && (erwAusschussMenge.Wert > 0))
                    {
                        if (tlviNewMat.SubItems[chAusschuss.Index].Text.Length > 0)
                        {
                            tlviNewMat.SubItems[chAusschuss.Index].Text += Sprachtools.Translate(" und ");
                        }
                        tlviNewMat.SubItems[chAusschuss.Index].Text += erwAusschussMenge.ToString() + Sprachtools.Translate(" fix");
                    }

                    artikelBezeichnung = "";
                    try
                    {
                        tlviNewMat.SubItems[chZeichnNr.Index].Text = blutter.Technologie.BasisArtikel.Zeichnungsnummer;
                        artikelBezeichnung = blutter.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
                    }
                    catch
                    {
                    }


                    tlviNewMat.SubItems[chBezeichnung2.Index].Text = artikelBezeichnung;
                    tlviNewMat.SubItems[chBezeichnung.Index].Text = blutter.Bezeichnung;
                    tlviNewMat.SubItems[chNummer.Index].Text = blutter.Nummer;

                    tlviNewMat.SubItems[chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;

                    if (blutter.GetMengeVar() != null)
                    {
                        // As with materials, the parameterless GetMengeVar call only checks that a
                        // variable quantity exists.
                        tlviNewMat.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(blutter.GetMengeVar(curTechPos, oberMenge.Wert));
                    }

                    if (blutter.MengeFix != null)
                    {
                        tlviNewMat.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(blutter.MengeFix);
                    }

                    tlviNewMat.SubItems[chMengeKumuliert.Index].Text = Sprachtools.Translate("-");

                    tlviNewMat.ImageIndex = (int)TreeListViewFertigungsauftragIcons.Baugruppe;

                    tlviParent.Items.Add(tlviNewMat);

                    // The cumulative quantity is the variable plus the fixed amount, combined
                    // through AddMengen. AddMengen throws ArgumentNullException when both are
                    // null, which aborts the whole build. The result is stored on the position and
                    // becomes oberMenge for the recursive call, so deeper levels are computed
                    // relative to this assembly's amount.
                    blutter.MengeKummuliert = AddMengen(blutter.GetMengeVar(curTechPos, oberMenge.Wert), blutter.MengeFix, blutter.Bezeichnung);

                    //füge Kindelemente der Baugruppenposition in TreeListView-TreeNode ein (rekursiv)
                    CreateStrukturStücklistenAnsicht(tlviNewMat, blutter.Technologie, blutter.MengeKummuliert);
                }
            }

        }

        /// <summary>
        /// Flattens the Technologie tree into the baugruppen and materialien lists and computes
        /// each position's cumulative quantity from mengeParent along the way. Nothing here clears
        /// the lists, so they must be empty before the outermost call, or entries left from an
        /// earlier run get merged in. For each position, its subassemblies and everything beneath
        /// them are appended before its own materials.
        /// </summary>
        private void CreateMengenStückliste(WertEinheit mengeParent, Technologie technologieParent)
        {
            TechnologiePosition tPos;
            WertEinheit mengeParentNew;

            foreach (TechnologiePosition tmpTechPos in technologieParent.Positioncollection)
            {
                tPos = tmpTechPos;

                //suche rekursiv nach Materialien und Baugruppenelementen

                //per Material gleicher Artikel soll nur eine Zeile in der Stückliste sein.
                //Addieren der Mengen (anstatt search)

                //Baugruppen auf erste Ebene, für weitere Verarbeitung in baugruppen ablegen

                foreach (BaugruppenPosition blutter in tPos.BaugruppenCollection)
                {
                    // Subassemblies add variable and fixed quantity with the WertEinheit +
                    // operator directly, without going through AddMengen and its category check.
                    // Each subassembly is recorded before its children, and its cumulative
                    // quantity then becomes the parent quantity of the recursion.
                    blutter.MengeKummuliert = blutter.GetMengeVar(tPos, mengeParent.Wert) + blutter.MengeFix;
                    baugruppen.Add(blutter);
                    mengeParentNew = blutter.MengeKummuliert;
                    CreateMengenStückliste(mengeParentNew, blutter.Technologie);
                }

                //Materialen erhalten (wie diese aufbereitet werden siehe später)
                foreach (MaterialPosition mpos in tPos.MaterialCollection)
                {
                    // Materials use AddMengen, so a position that has only one of the two
                    // quantities keeps that one, and a position that has neither throws.
                    mpos.MengeKummuliert = AddMengen(mpos.GetMengeVar(tPos, mengeParent.Wert), mpos.MengeFix, mpos.PrintBezeichnung);
                    materialien.Add(mpos);
                }
            }
        }
        /// <summary>
        /// Drains materialien and baugruppen, as filled by CreateMengenStückliste, into rows under
        /// tlviParent. It writes one row per distinct material and one per distinct subassembly,
        /// each with the summed cumulative quantity. Both lists are empty afterwards.
        /// </summary>
        private void ShowMengenStückliste(System.Windows.Forms.TreeListViewItem tlviParent)
        {
            WertEinheit mengeKum = null;
            System.Windows.Forms.TreeListViewItem tlviNewMat;
            MaterialPosition mpos;
            BaugruppenPosition bpos;
            int i;
            while (materialien.Count > 0)
            {
                // Taking and removing the first entry and then scanning the rest handles each
                // entry exactly once, either as the head of a row or as a merged duplicate.
                mpos = (MaterialPosition) materialien[0];
                materialien.RemoveAt(0);
                mengeKum = mpos.MengeKummuliert;

                //DoppelteArtikelPosen finden und Mengen (Var, Fix, Kummuliert) werden addiert
                for (i = 0; i < materialien.Count; i++)
                {
                    MaterialPosition tmpMat2 = (MaterialPosition)materialien[i];
                    // A later entry is merged when it is not a direct article and has the same
                    // VariantenID; the double negation is plain equality. Only the later entry's
                    // IsDirektArtikel is tested, not the head's. Example: three entries with
                    // VariantenID 7 and cumulative quantities 2, 3 and 5 become one row showing
                    // 10.
                    if (!tmpMat2.IsDirektArtikel && !(tmpMat2.VariantenID != mpos.VariantenID))
                    {
                        // mpos moves to the merged entry, so the row's texts come from the last
                        // duplicate found. The i-- keeps the scan on the element that RemoveAt
                        // shifted into slot i.
                        mpos = (MaterialPosition)materialien[i];
                        materialien.RemoveAt(i);
                        i--;
                        mengeKum += mpos.MengeKummuliert;
                    }
                }

                tlviNewMat = new System.Windows.Forms.TreeListViewItem(new string[this.tlvAnsicht.Columns.Count]);
                tlviNewMat.Tag = null;
                string artikelBezeichnung = "";

                    try
                    {
                        if (mpos.Artikel != null)
                        {
                            artikelBezeichnung = mpos.Artikel.Beschreibung;
                            if (mpos.Artikel.BasisArtikel != null)
                            {
                                tlviNewMat.SubItems[chZeichnNr.Index].Text = mpos.Artikel.BasisArtikel.Zeichnungsnummer;
                            }
                        }
                    }
                    catch
                    {
                    }

                tlviNewMat.SubItems[chBezeichnung2.Index].Text = artikelBezeichnung; 
                tlviNewMat.SubItems[chBezeichnung.Index].Text = mpos.PrintBezeichnung;
                tlviNewMat.SubItems[chNummer.Index].Text = mpos.PrintNummer;
                if (mpos.IsKundenbeistellung)
                {
                    tlviNewMat.SubItems[chTyp.Index].Text = PositionsTyp.Material.Bezeichnung + " (" + Sprachtools.Translate("KBS") + ")";
                }
                else
                {
                    tlviNewMat.SubItems[chTyp.Index].Text = PositionsTyp.Material.Bezeichnung;
                }
                // Variable and fixed columns show a dash, because a merged row can combine
                // positions with different splits; only the summed cumulative quantity is shown.
                tlviNewMat.SubItems[chMengeVar.Index].Text = Sprachtools.Translate("-");
                tlviNewMat.SubItems[chMengeFix.Index].Text = Sprachtools.Translate("-");
                tlviNewMat.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(mengeKum);
                tlviNewMat.ImageIndex = (int)TreeListViewFertigungsauftragIcons.Material;
                tlviParent.Items.Add(tlviNewMat);
            }

            // Subassemblies are emitted after all materials, so in this list every material row
            // comes before every subassembly row.
            while (baugruppen.Count > 0)
            {
                bpos = (BaugruppenPosition)baugruppen[0];
                baugruppen.RemoveAt(0);
                mengeKum = bpos.MengeKummuliert;

                //DoppelteArtikelPosen finden und Mengen (Var, Fix, Kummuliert) werden addiert
                for (i = 0; i < baugruppen.Count; i++)
                {
                    // Subassemblies are merged by the Nummer of their Technologie, using the same
                    // head-and-scan scheme and index correction as the materials above.
                    if (((BaugruppenPosition)baugruppen[i]).Technologie.Nummer == bpos.Technologie.Nummer)
                    {
                        bpos = (BaugruppenPosition)baugruppen[i];
                        baugruppen.RemoveAt(i);
                        i--;
                        mengeKum += bpos.MengeKummuliert;
                    }
                }

                tlviNewMat = new System.Windows.Forms.TreeListViewItem(new string[this.tlvAnsicht.Columns.Count]);
                tlviNewMat.Tag = null;

                string artikelBezeichnung = "";
                try
                {
                    tlviNewMat.SubItems[chZeichnNr.Index].Text = bpos.Technologie.BasisArtikel.Zeichnungsnummer;
                    artikelBezeichnung = bpos.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
                }
                catch
                {
                }

                tlviNewMat.SubItems[chBezeichnung2.Index].Text = artikelBezeichnung;
                tlviNewMat.SubItems[chBezeichnung.Index].Text = bpos.Bezeichnung;
                tlviNewMat.SubItems[chNummer.Index].Text = bpos.Nummer;
                tlviNewMat.SubItems[chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
                tlviNewMat.SubItems[chMengeVar.Index].Text = Sprachtools.Translate("-");
                tlviNewMat.SubItems[chMengeFix.Index].Text = Sprachtools.Translate("-");
                tlviNewMat.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(mengeKum);


                tlviNewMat.ImageIndex = (int)TreeListViewFertigungsauftragIcons.Baugruppe;

                tlviParent.Items.Add(tlviNewMat);
            }
        }
          
        /// <summary>
        /// Reports whether two quantities can be combined. It returns false if either is null, and
        /// otherwise true only when their current units belong to the same category.
        /// </summary>
        private static bool ValidWertEinheiten(WertEinheit we1, WertEinheit we2)
        {
            if (we1 == null || we2 == null) return false;

            return we1.AktEinheit.Kategorie == we2.AktEinheit.Kategorie;
        }

        /// <summary>
        /// Combines the variable and fixed quantity of a position. If one side is null the other is
        /// returned unchanged; if both are null an ArgumentNullException is thrown. Differing unit
        /// categories bring up a notice that names the position by Bezeichnung, and the sum is
        /// still returned afterwards.
        /// </summary>
        private static WertEinheit AddMengen(WertEinheit varMenge, WertEinheit fixMenge, string Bezeichnung)
        {
            if (varMenge == null && fixMenge == null) throw new System.ArgumentNullException();

            if (varMenge == null)
            {
                return fixMenge;
            }

            if (fixMenge == null)
            {
                return varMenge;
            }

            if (varMenge.AktEinheit.Kategorie != fixMenge.AktEinheit.Kategorie)
            {
                MessageBox.Show(Sprachtools.Translate("Die Einheiten für die variable und fixe Mengen im Material {0} sind nicht verträglich.", Bezeichnung),
                                    Sprachtools.Translate("Hinweis"));
            }

            return varMenge + fixMenge;
        }



        /// <summary>
        /// Returns how much of entnahmeMenge the order can draw from lagerMenge, walking the
        /// article's stock plans for lager in the order GetLagerPlanung returns them. lastMenge
        /// sums the plans of other orders that come first and consume stock before this one. A
        /// matPosID of 0 matches any plan of the order. mengeMerken stays 0 once any visited plan
        /// carried this non-zero matPosID. Otherwise it receives the amount drawn in the early-pull
        /// and end-of-plans cases, and stays 0 when the exhaustion case returns.
        /// </summary>
        public static decimal BerechneMaterialverfügbarkeitFIFO(int matPosID, PPS.Fertigungsaufträge.Fertigungsauftrag auftrag, Artikel artikel, decimal entnahmeMenge, decimal lagerMenge, bool bStartDatum, Lager lager, out decimal mengeMerken)
        {
            decimal entnahme;
            decimal lastMenge = 0.0m;
            Lagerplanung[] lagerplanung;
            bool bMatPosIDDa = false;

            mengeMerken = 0.0m;

            if (auftrag != null)
            {

                lagerplanung = PPS.Fertigungsaufträge.Fertigungsauftrag.GetLagerPlanung(artikel, lager, bStartDatum);

                //suche Fertigungsauftrag in der Lagerplanung
                foreach (Lagerplanung plan in lagerplanung)
                {
                    // The flag accumulates and includes the current plan, so it stays true once
                    // any visited plan has carried the requested position id.
                    bMatPosIDDa |= (plan.MatPosID == matPosID) && matPosID != 0;
                    // Stock runs out inside this plan. If the plan belongs to another order, or to
                    // another position of this order when both ids are non-zero, nothing is left
                    // and 0 is returned; otherwise the remainder is returned. Example: lagerMenge
                    // 100, a foreign plan of 60, then this order's plan of 50. The first plan
                    // raises lastMenge to 60, the second reaches 110 ≥ 100, and 100 − 60 = 40 is
                    // returned.
                    if (lastMenge + plan.Menge >= lagerMenge)
                    {
                        //ich habe den richtigen plan gefunden
                        if (plan.FertigungsauftragID != auftrag.ID || (plan.MatPosID != matPosID && matPosID != 0 && plan.MatPosID != 0))
                        {
                            //aber nicht für Fertigungsauftrag
                            return 0.0m;
                        }
                        else
                        {
                            entnahme = lagerMenge - lastMenge;
                            // A plan with zero quantity yields 0 even when a remainder exists.
                            return plan.Menge != 0.0m ? entnahme : 0.0m;
                        }
                    }
                    //plan ist noch nicht ausreichend. Falls es der richtige auftrag ist, mache entnahme pauschal
                    if (plan.FertigungsauftragID == auftrag.ID && (plan.MatPosID == matPosID || matPosID == 0 || plan.MatPosID == 0))
                    {
                        // This order's plan is reached while stock still reaches beyond it, so the
                        // full demand is available. Example: lagerMenge 100 with a foreign plan of
                        // 30 and then this order's plan of 20 returns entnahmeMenge in full.
                        if (!bMatPosIDDa)
                            mengeMerken = entnahmeMenge;
                        return entnahmeMenge;
                    }
                    //ansonsten setze summe und entnehme bis zum schluß
                    lastMenge += plan.Menge;
                }
            }
            // Reached when auftrag is null, or when no plan either exhausted the stock or matched
            // the order. What remains after all foreign plans is available, capped at
            // entnahmeMenge. With auftrag null, lastMenge stays 0 and the result is the smaller of
            // lagerMenge and entnahmeMenge. A zero demand returns 0.
            entnahme = lagerMenge - lastMenge;
            if (!bMatPosIDDa)
                mengeMerken = Math.Min(entnahme, entnahmeMenge);
            return entnahmeMenge != 0.0m ? Math.Min(entnahme, entnahmeMenge) : 0;
        }

        /// <summary>
        /// Expresses the FIFO result as a percentage of entnahmeMenge; for example, 40 of 50 gives
        /// 80. A zero demand returns 0 before the division, and mengeMerken is left at 0.
        /// </summary>
        public static decimal BerechneMaterialverfügbarkeitFIFOprozent(int matPosID, PPS.Fertigungsaufträge.Fertigungsauftrag auftrag, Artikel artikel, decimal entnahmeMenge, decimal lagerMenge, bool bStartDatum, Lager lager, out decimal mengeMerken)
        {
            mengeMerken = 0.0m;
            if (entnahmeMenge == 0)
                return 0;

            decimal menge = BerechneMaterialverfügbarkeitFIFO(matPosID, auftrag, artikel, entnahmeMenge, lagerMenge, bStartDatum, lager, out mengeMerken);
            return (menge / entnahmeMenge) * 100.0m;
        }

        /// <summary>
        /// The getter reports only tlvAnsicht's state, while the setter applies the value to both
        /// views.
        /// </summary>
        public bool Protected
        {
            get
            {
                return tlvAnsicht.Protected;
            }
            set
            {
               tlvAnsicht.Protected = value;
               tlvLager.Protected = value;
            }
        }

        /// <summary>
        /// Clears only tlvAnsicht; the stock view and the IsCleared flag are left as they are.
        /// </summary>
        public void Empty()
        {
            tlvAnsicht.Items.Clear();
        }

        /// <summary>
        /// Clears both views and marks the control as cleared; the next FertigungsauftragAnzeigen
        /// resets the flag in its finally block.
        /// </summary>
        public void Clear()
        {
            tlvAnsicht.Items.Clear();
            tlvLager.Items.Clear();
            isCleared = true;
        }

        public bool IsCleared
        {
            get
            {
                return isCleared;
            }
        }

       /// <summary>
       /// Rebuilds the display for auftrag in the view chosen by auswahl. The two parts-list kinds
       /// go to tlvAnsicht and the two stock kinds to tlvLager, and the other view is hidden. A
       /// null order, or one without HauptPosition, returns without touching anything. Stock
       /// planning data is cached from the database only while the view is built; the finally block
       /// turns caching off and clears isCleared even when an exception escapes.
       /// </summary>
       public void FertigungsauftragAnzeigen(PPS.Fertigungsaufträge.Fertigungsauftrag auftrag, PPS.Enumerations.MengenAuswertArt auswahl)
        {
           if (auftrag == null || auftrag.HauptPosition == null) return;
           LagerModul.Lagerplanung.CacheDataFromDB = true;
           try
           {
               // Disposition data is fetched once and handed on to the fill routines; istDaten is
               // passed as an empty table.
               Hashtable dispoDaten = auftrag.GetDispositionsDaten();
               Hashtable istDaten = new Hashtable();
               // Order, Technologie, facility settings and the main position's planned quantity
               // are stored in fields before any fill routine runs.
               this.aktPPSEintrichtung = PPSEinrichtung.GetEinrichtung();
               this.aktFertigungsauftrag = auftrag;
               this.aktTechnologie = auftrag.Technologie;

               //die werden benötigt für die Stückliste

               this.oberoberMenge = auftrag.HauptPosition.SollMenge;

               // This check comes after the fields are assigned, so when it throws, the fields
               // already refer to the new order while the views still show their previous content.
               if (this.aktTechnologie == null)
                   throw new System.ApplicationException(Sprachtools.Translate("Die Technologie sollte über die Property Technologie zugewiesen werden!"));

               //alle Elemente von der TreeListView entfernen
               this.tlvAnsicht.Empty();
               this.tlvLager.Empty();

               // An auswahl that matches none of the four branches leaves both views empty, with
               // their visibility unchanged.
               if (auswahl == PPS.Enumerations.MengenAuswertArt.StrukturStückliste)
               {
                   this.tlvAnsicht.Visible = true;
                   this.tlvLager.Visible = false;

                   this.tlvAnsicht.BeginUpdate();
                   // The shared filler walks the order with FillStrukturStückListeItem as the item
                   // callback. Afterwards every top-level item is sorted and the tree is expanded,
                   // all inside BeginUpdate/EndUpdate.
                   PPSTreeListViewUtils.FillTreeListViewFromFertigungsauftrag(tlvAnsicht, auftrag,
                                                                              istDaten, dispoDaten,
                                                                              new PPSTreeListViewUtils.FillTreeListViewItem(
                                                                                  this.FillStrukturStückListeItem));
                   foreach (System.Windows.Forms.TreeListViewItem tlvi in tlvAnsicht.Items)
                   {
                       SortTreeListViewItems(tlvi);
                   }
                   tlvAnsicht.ExpandAll();

                   this.tlvAnsicht.EndUpdate();
               }
               else if (auswahl == PPS.Enumerations.MengenAuswertArt.MengenStückliste)
               {
                   this.tlvAnsicht.Visible = true;
                   this.tlvLager.Visible = false;
                   this.tlvAnsicht.BeginUpdate();

                   Hashtable kumulierteMengen = new Hashtable();
                   ArrayList directMengen = new ArrayList();
                   // Sub positions are sorted in place with FertigungsauftragPositionComparer
                   // before MaterialStückliste visits them, so the visiting order follows the
                   // comparer. The sorted order also stays on the order object.
                   auftrag.HauptPosition.UnterPositionen.Sort(new Fertigungsaufträge.FertigungsauftragPositionComparer());

                   foreach (PPS.Fertigungsaufträge.FertigungsauftragPosition fap in auftrag.HauptPosition.UnterPositionen)
                   {
                       // Each sub position contributes to the kumulierteMengen table and the
                       // directMengen list.
                       MaterialStückliste(kumulierteMengen, directMengen, fap);
                   }

                   PPS.Fertigungsaufträge.FertigungsauftragPosition fapParent = auftrag.HauptPosition;
                   // One root row stands for the main position, and all collected quantities
                   // become its direct children, so this list has two levels.
                   System.Windows.Forms.TreeListViewItem tlvNewParent = new System.Windows.Forms.TreeListViewItem(new string[this.tlvAnsicht.Columns.Count]);
                   tlvNewParent.SubItems[chBezeichnung.Index].Text = fapParent.Bezeichnung;
                   tlvNewParent.SubItems[chBezeichnung2.Index].Text = fapParent.Bezeichnung2;
                   tlvNewParent.SubItems[chNummer.Index].Text = fapParent.PositionsNummerText;
                   tlvNewParent.SubItems[chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
                   tlvNewParent.ImageIndex = (int)TreeListViewFertigungsauftragIcons.Baugruppe;

                   // Hashtable values come back in no defined order; the rows are put through
                   // SortTreeListViewItems further down.
                   foreach (MengenStruct ms in kumulierteMengen.Values)
                   {
                       System.Windows.Forms.TreeListViewItem tlviNew = new System.Windows.Forms.TreeListViewItem(new string[this.tlvAnsicht.Columns.Count]);
                       tlviNew.SubItems[chTyp.Index].Text = ms.PosTyp.Bezeichnung;
                       tlviNew.SubItems[chNummer.Index].Text = ms.Nummer;
                       tlviNew.SubItems[chBezeichnung.Index].Text = ms.Bezeichnung;
                       tlviNew.SubItems[chBezeichnung2.Index].Text = ms.Bezeichnung2;
                       tlviNew.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(ms.varMenge);
                       tlviNew.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(ms.geplantFix);
                       tlviNew.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeigeWE(ms.erwAusschuss);
                       tlviNew.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(ms.weFapSollMenge);
                       tlviNew.SubItems[chZeichnNr.Index].Text = ms.ZeichnungsNr;
                       tlviNew.Tag = null;
                       // Only the material and Technologie types get an icon; any other type keeps
                       // the default image index.
                       if (ms.PosTyp == PositionsTyp.Material) tlviNew.ImageIndex = (int)TreeListViewFertigungsauftragIcons.MaterialWX;
                       else if (ms.PosTyp == PositionsTyp.Technologie) tlviNew.ImageIndex = (int)TreeListViewFertigungsauftragIcons.BaugruppeWX;

                       tlvNewParent.Items.Add(tlviNew);
                   }
                   // Entries from directMengen are appended after the table entries, using the
                   // same column layout.
                   foreach (MengenStruct ms in directMengen)
                   {
                       System.Windows.Forms.TreeListViewItem tlviNew = new System.Windows.Forms.TreeListViewItem(new string[this.tlvAnsicht.Columns.Count]);
                       tlviNew.SubItems[chTyp.Index].Text = ms.PosTyp.Bezeichnung;
                       tlviNew.SubItems[chNummer.Index].Text = ms.Nummer;
                       tlviNew.SubItems[chBezeichnung.Index].Text = ms.Bezeichnung;
                       tlviNew.SubItems[chBezeichnung2.Index].Text = ms.Bezeichnung2;
                       tlviNew.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(ms.varMenge);
                       tlviNew.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(ms.geplantFix);
                       tlviNew.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeigeWE(ms.erwAusschuss);
                       tlviNew.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(ms.weFapSollMenge);
                       tlviNew.SubItems[chZeichnNr.Index].Text = ms.ZeichnungsNr;
                       tlviNew.Tag = null;
                       if (ms.PosTyp == PositionsTyp.Material) tlviNew.ImageIndex = (int)TreeListViewFertigungsauftragIcons.MaterialWX;
                       else if (ms.PosTyp == PositionsTyp.Technologie) tlviNew.ImageIndex = (int)TreeListViewFertigungsauftragIcons.BaugruppeWX;

                       tlvNewParent.Items.Add(tlviNew);
                   }
                   tlvAnsicht.Items.Add(tlvNewParent);

                   foreach (System.Windows.Forms.TreeListViewItem tlvi in tlvAnsicht.Items)
                   {
                       SortTreeListViewItems(tlvi);
                   }
                   tlvAnsicht.ExpandAll();

                   this.tlvAnsicht.EndUpdate();
               }
               else if (auswahl == PPS.Enumerations.MengenAuswertArt.LagerÜbersicht)
               {
                   this.tlvAnsicht.Visible = false;
                   this.tlvLager.Visible = true;
                   this.tlvLager.BeginUpdate();
                   // A new MaterialClassforTreeListView is assigned before each stock overview, so
                   // the two calls below start from a new object.
                   this.mattlv = new MaterialClassforTreeListView();

                   MaterialLagerÜbersicht(auftrag.HauptPosition, istDaten, dispoDaten);
                   MaterialLagerÜbersichtinTreeListView();

                   foreach (System.Windows.Forms.TreeListViewItem tlvi in tlvLager.Items)
                   {
                       SortTreeListViewItems(tlvi);
                   }
                   tlvLager.ExpandAll();

                   this.tlvLager.EndUpdate();
               }
               else if (auswahl == PPS.Enumerations.MengenAuswertArt.LagerStrukturÜbersicht)
               {
                   this.tlvAnsicht.Visible = false;
                   this.tlvLager.Visible = true;
                   this.tlvLager.BeginUpdate();

                   // The structural stock view uses the same filler as the structure parts list,
                   // but with FillStrukturLagerÜbersichtItem as the callback and tlvLager as the
                   // target.
                   PPSTreeListViewUtils.FillTreeListViewFromFertigungsauftrag(tlvLager, auftrag,
                                                                              istDaten, dispoDaten,
                                                                              new PPSTreeListViewUtils.FillTreeListViewItem(
                                                                                  this.FillStrukturLagerÜbersichtItem));
                   foreach (System.Windows.Forms.TreeListViewItem tlvi in tlvLager.Items)
                   {
                       SortTreeListViewItems(tlvi);
                   }
                   tlvLager.ExpandAll();

                   this.tlvLager.EndUpdate();
               }

               // Both views are refreshed, whichever one was filled.
               this.tlvLager.Refresh();
               this.tlvAnsicht.Refresh();
           }
           finally
           {
               LagerModul.Lagerplanung.CacheDataFromDB = false;
               isCleared = false;
           }

        }


       /// <summary>
       /// Each mouse move stores the position and restarts the timer. Disabling and starting again
       /// resets the interval, so the tick fires only after the mouse has rested for a full
       /// interval.
       /// </summary>
       private void tlvLager_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
       {
           toolTipMouseX = e.X;
           toolTipMouseY = e.Y;
           // restart the timer
           toolTipTimer.Enabled = false;
           toolTipTimer.Start();
       }

       private void toolTipTimer_Tick(object sender, System.EventArgs e)
       {
           // The timer is stopped first, so each rest produces one tick.
           toolTipTimer.Enabled = false;

           // The item is looked up at the last stored mouse position, which can be empty space,
           // giving null.
           ListViewItem lvItem = tlvLager.GetItemAt(toolTipMouseX, toolTipMouseY);

           // don't show the tooltip again if it for the same item as before
           if (toolTipListViewItem == lvItem)
           {
               return;
           }
           toolTipListViewItem = lvItem;

           // work out the text for the tip
           RequestToolTipEventArgs eArgs = new RequestToolTipEventArgs(lvItem);
           eArgs.AutoPopDelay = 20000;
           // The tip text is the string kept in the Tag of the available-percent sub item; a
           // missing item or Tag clears the tip.
           if (lvItem != null && lvItem.SubItems[chLagerVerfügbarProzent.Index].Tag != null)
           {
               eArgs.SetToolTip((string)lvItem.SubItems[chLagerVerfügbarProzent.Index].Tag);
           }
           else
           {
               eArgs.SetToolTip(null);
           }
           counter++;
       }


       /// <summary>
       /// Answers the view's tooltip request from the item recorded by the last timer tick, so the
       /// tip follows the rested mouse position. The Tag must hold a string, or the cast throws.
       /// </summary>
       private void tlvLager_RequestToolTip(object sender, RequestToolTipEventArgs e)
       {
           if (toolTipListViewItem != null && toolTipListViewItem.SubItems[chLagerVerfügbarProzent.Index].Tag != null)
           {
               e.SetToolTip((string)toolTipListViewItem.SubItems[chLagerVerfügbarProzent.Index].Tag);
           }
           else
           {
               e.SetToolTip(null);
           }
       }
	}
}
