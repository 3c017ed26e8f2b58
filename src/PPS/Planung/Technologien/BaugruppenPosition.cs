/*
 * Models one assembly position: a row of the techposmatzuordnung data, held in the inherited zdr,
 * that points from a parent technology (ObertechnologieID) to the technology of a sub-assembly
 * (TechnologieID). Number, names, variant and article are read from that Technologie, which is
 * loaded lazily and kept in aktTechnologie; VariantenID can instead come from a cached query
 * without loading it. Changing TechnologieID or Technologie records replaced IDs in a static set
 * shared by every instance, and ÜberschriebeneBGTechnologienLöschen later deletes the marked
 * copies that nothing references any more, then empties the set. Static helpers walk the
 * techposmatzuordnung links upward to find the technologies and variants that use an assembly.
 */
using PPS.Enumerations;
using PPS.Planung.Arbeitsgänge;
using System;
using System.Collections;
using WindowsControlLibrary;
using Benutzerverwaltung;
using ArtikelModul;
using System.Data;
using System.Data.Common;
using Fenvito.Globalization;
using WindowsControlLibrary.Data;

namespace PPS.Planung.Technologien
{
    /// <summary>
    /// Baugruppe übernimmt die Funktion eines Knotenelement im Stücklistenbaum.
    /// </summary>
    public class BaugruppenPosition : MatZuordnungBase
    {
        /// <summary>
        /// Cached Technologie object; the Technologie getter reuses it only while its ID still
        /// equals TechnologieID, so a changed ID leads to a fresh load.
        /// </summary>
        Technologie aktTechnologie;

        public override string Nummer
        {
            get { return Technologie.Nummer; }
        }

        public override string Bezeichnung
        {
            get { return Technologie.Bezeichnung; }
        }

        public string Bezeichnung2
        {
            get { return Technologie.BasisArtikel.DefaultVariante.Beschreibung; }
        }

        /// <summary>
        /// Variant ID found by the query in VariantenID; 0 means not yet looked up, and both
        /// technology setters reset it to 0 so a changed technology is queried again.
        /// </summary>
        int variantenIDcache;

        public override int VariantenID
        {
            get
            {
                // The query path runs only when no Technologie object is loaded and a positive ID
                // is set; otherwise, or when the query finds no row, the result comes from the
                // base article's default variant, which loads the Technologie if needed.
                if (aktTechnologie == null && TechnologieID>0)
                {
                    if (variantenIDcache != 0)
                    {
                        return variantenIDcache;
                    }
                    // Finds the variant whose article number equals the technology number; the
                    // first value is parsed from its string form and cached.
                    IList v = User.Current.Datenbankverbindung.getSingleColumn("SELECT v.variantenid FROM varianten v JOIN technologie t ON t.atechnologienummer=v.aartikelnummer AND" +
                                                                                        " t.technologieid=" + TechnologieID, null);
                    if(v != null && v.Count> 0)
                    {
                        variantenIDcache= int.Parse((string)v[0]);
                        return variantenIDcache;
                    }
                }
                return Technologie.BasisArtikel.DefaultVariante.VariantenID;
            }

            set
            {
                throw new NotImplementedException(Sprachtools.Translate("Einer Baugruppenposition darf keine VariantenID zugewiesen werden!"));
            }
        }

        /// <summary>
        /// Always false for an assembly position; the setter ignores its value.
        /// </summary>
        public override bool IsDirektArtikel
        {
            get { return false; }
            set { }
        }

        public int TechnologieID
        {
            get
            {
                return zdr.GetInt32("TechnologieID");
            }
            set
            {
                // Bookkeeping for later deletion. Example: changing 7 to 9 marks 7 and unmarks 9
                // if it was marked; setting it back to 7 unmarks 7 again, so only IDs no longer in
                // use stay marked. An unchanged value returns after the cache reset and the row
                // write.
                variantenIDcache = 0;
                int alteTechnologieID = zdr.GetNullsafeInt("TechnologieID");
                zdr["TechnologieID"] = value;

                if (value == alteTechnologieID) 
                    return;

                if(zuLöschendeTechnologien == null)
                {
                    zuLöschendeTechnologien = new Hashtable();
                }
                if (!zuLöschendeTechnologien.ContainsKey(alteTechnologieID))
                {
                    zuLöschendeTechnologien.Add(alteTechnologieID, alteTechnologieID);
                }
                if(zuLöschendeTechnologien.ContainsKey(TechnologieID))
                {
                    zuLöschendeTechnologien.Remove(TechnologieID);
                }
            }
        }

        public void TechnologieIDSpeichern()
        {
            // Writes only the technology ID straight to the database for this MatZuOrdnungID,
            // separate from the table update done in Update.
            User.Current.Datenbankverbindung.nonquery("UPDATE techposmatzuordnung SET Technologieid = " + TechnologieID + " WHERE techposmatzuordnungid = " + MatZuOrdnungID);
        }

        /// <summary>
        /// StammtechnologieID der aktuell hinterlegten BG
        /// </summary>
        public int StammtechnologieID
        {
            get
            {
                if (TechnologieID > 0)
                {
                    // Returns 0 when no technology is set; otherwise uses the static DB-cached
                    // lookup, so the Technologie object isn't loaded.
                    return Technologie.StammtechnologieID_DBCached(TechnologieID);
                }
                return 0;
            }
        }

        /// <summary>
        /// gibt den defaultVarianten der Technologie zurück
        /// </summary>
        protected override Artikel thisArtikel
        {
            get
            {
                return Technologie.BasisArtikel.DefaultVariante;
            }
        }

        public Technologie Technologie
        {
            get
            {
                // Reuses the cached object or loads the technology for the current ID; an ID of 0
                // raises an ApplicationException, which also affects Nummer, Bezeichnung and
                // ToString.
                if (aktTechnologie != null && aktTechnologie.ID == TechnologieID)
                    return aktTechnologie;
                else if (TechnologieID != 0)
                {
                    return aktTechnologie = new Technologie(TechnologieID);
                }
                else
                {
                    throw new ApplicationException(Sprachtools.Translate("Die zugewiesen Technologie existiert nicht!"));
                }
            }

            set
            {
                variantenIDcache = 0;
                // The old object's ID is marked when it is replaced by null or by a technology
                // with a different ID.
                if (aktTechnologie != value && aktTechnologie!=null)
                {
                    if (zuLöschendeTechnologien == null)
                    {
                        zuLöschendeTechnologien = new System.Collections.Hashtable();
                    }
                    if ((value == null || value.ID != aktTechnologie.ID) && !zuLöschendeTechnologien.ContainsKey(aktTechnologie.ID))
                    {
                        zuLöschendeTechnologien.Add(aktTechnologie.ID, aktTechnologie.ID);
                    }
                }
                // Assigning null clears only the cached object; TechnologieID keeps its value, so
                // the next get loads that technology again. Otherwise the new ID is unmarked and
                // written through TechnologieID, whose setter repeats the bookkeeping on the row
                // value.
                if ((aktTechnologie = value) != null)
                {
                    if(zuLöschendeTechnologien != null && zuLöschendeTechnologien.ContainsKey(value.ID))
                    {
                        zuLöschendeTechnologien.Remove(value.ID);
                    }
                    TechnologieID = value.ID;
                }
            }
        }

        /// <summary>
        /// Static, so it is shared by all positions; keys and values are both the technology ID,
        /// and the table is used as a set.
        /// </summary>
        private static System.Collections.Hashtable zuLöschendeTechnologien;

        /// <summary>
        /// Löscht evtl freigewordene BG-Technologien, deren BG im aktuellen Vorgang nicht mehr hinterlegt ist.
        /// </summary>
        public static void ÜberschriebeneBGTechnologienLöschen()
        {
            if (zuLöschendeTechnologien == null || zuLöschendeTechnologien.Count == 0)
            {
                return;
            }
            // The leading 0 lets every marked ID be appended with a comma. Example: marked {7, 9}
            // gives "IN (0,7,9)".
            string SelectStr = "SELECT technologieID FROM technologie WHERE kopienummer > 0 AND technologieID IN (0";
            foreach (System.Collections.DictionaryEntry entry in zuLöschendeTechnologien)
            {
                SelectStr += "," + entry.Key;
            }
            // Only copies (kopienummer > 0) that no production order and no material assignment
            // row still references are selected.
            SelectStr += ") AND technologieID NOT IN" +
                                  " (SELECT DISTINCT technologieID FROM Fertigungsauftrag" +
                                  " WHERE technologieID IS NOT NULL)";
            SelectStr += " AND technologieID NOT IN" +
                                  " (SELECT DISTINCT technologieID FROM TechPosMatZuordnung" +
                                  " WHERE technologieID IS NOT NULL)";
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(SelectStr))
            {
                while (dr.Read())
                {
                    // A failed delete is skipped so the remaining technologies are still
                    // processed.
                    try
                    {
                        Technologie technologie = new Technologie(dr.GetInt32("technologieID"));
                        technologie.Delete();
                    }
                    catch { }
                }
            }
            // The set is emptied after the pass, including IDs that were not selected or could not
            // be deleted.
            zuLöschendeTechnologien = new System.Collections.Hashtable();
        }


        public const int OHNE_ARCHIV = 0;
        public const int MIT_ARCHIV = 1;
        public const int NUR_ARCHIV = 2;

        /// <summary>
        /// CanEigenleistung and CanEinkauf map to bEigenfertigung and bLagerentnahme; ToString and
        /// LightELB read them.
        /// </summary>
        public bool CanEigenleistung
        {
            get { return zdr.GetBoolean("bEigenfertigung"); }
            set { zdr["bEigenfertigung"] = value; }
        }
        public bool CanEinkauf
        {
            get { return zdr.GetBoolean("bLagerentnahme"); }
            set { zdr["bLagerentnahme"] = value; }
        }
        private bool vonAG = true;
        public bool VonAG
        {
            get { return vonAG; }
            set { vonAG = value; }
        }

        /// <summary>
        /// Erstellt eine neue Baugruppensposition
        /// </summary>
        /// <param name="techPos">Position der Baugruppe in der Technologie</param>
        /// <param name="technologieID">Technologie der Baugruppe</param>
        public BaugruppenPosition(TechnologiePosition techPos, int technologieID) : base((FenvitoDataRow)null)
        {
            // Adds a new row to the technology position's assembly table; storing this at
            // ObjektIndex links the row back to this object.
            zdr = techPos.BaugruppenCollection.Table.AddDataRow();
            zdr[zdr.ObjektIndex] = this;

            TechPosID = techPos.PosID;
            // Goes through the TechnologieID setter, so the deletion bookkeeping runs for the new
            // row too.
            TechnologieID = technologieID;
            ObertechnologieID = techPos.ParentTechnologieID;
            // Defaults: quantities 0, both own production and stock withdrawal allowed, not
            // optional, reference to output quantity, empty remark, withdrawn quantity 0 in the
            // standard quantity unit.
            zdr["fpMengeFix"] = 0;
            zdr["fpMengeVar"] = 0;
            zdr["fpMaterialFaktor"] = 0.0;

            CanEigenleistung = true;
            CanEinkauf = true;
            OptionalSelected = OptionalSelected.NonOptional;
            MaterialBaugruppenBezug = PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße;
            Bemerkung = "";
            zdr["fpEntnommen"] = 0;

            zdr["fpEntnommenWE"] = Einheiten.GetStandardEinheit(EinheitKategorie.Menge).ID;

			zdr.Table.Fehlerdiagnose_SpeichernErlauben = false;

            zdr["bKundenbeistellung"] = 0;         // DB-Regeln
            zdr["LagerplatzID"] = DBNull.Value;
        }

        /// <summary>
        /// Runs the defaulting constructor first, then overwrites quantities, units, flags and
        /// storage place with the values of the EigenleistungBaugruppe; the technology ID comes
        /// from elb.Baugruppe.Technologie.
        /// </summary>
        internal BaugruppenPosition(TechnologiePosition techPos, EigenleistungBaugruppe elb) : this(techPos, elb.Baugruppe.Technologie.ID)
        {
            zdr["fpMengeFix"] = elb.MengeFix.Wert;
            zdr["fpMengeFixWE"] = elb.MengeFix.AktEinheit.ID;
            zdr["fpMengeVar"] = elb.MengeVar.Wert;
            zdr["fpMengeVarWE"] = elb.MengeVar.AktEinheit.ID;
            zdr["bEigenfertigung"] = elb.CanEigen ? 1 : 0;
            zdr["bLagerentnahme"] = elb.CanLager ? 1 : 0;
            zdr["fpMaterialFaktor"] = 0;
            zdr["bKundenbeistellung"] = 0;                              // DB-Regeln

            // Storage place 0 is stored as DBNull.
            if (elb.LagerplatzID == 0)
                zdr["LagerPlatzID"] = DBNull.Value;
            else
                zdr["LagerPlatzID"] = elb.LagerplatzID;
            
            // An optional source position always starts as optional and not selected.
            OptionalSelected = elb.IsOptional ? OptionalSelected.OptionalAndNonSelected : OptionalSelected.NonOptional;

            MaterialBaugruppenBezug = elb.BaugruppenBezug;
            Bemerkung = elb.Bemerkung == null ? "" : elb.Bemerkung;
        }

        /// <summary>
        /// Erstellt aus einer bestehenden Baugruppenposition eine neue und ordnet sie den angegebenen TechPos zu
        /// </summary>
        /// <param name="techPos"></param>
        /// <param name="technologieID"></param>
        /// <param name="oldPos"></param>
        public BaugruppenPosition(TechnologiePosition techPos, int technologieID, BaugruppenPosition oldPos)
            : base((FenvitoDataRow)null)
        {
            // The referenced technology, quantities, flags, remark, storage place and withdrawn
            // quantity come from oldPos, while the technologieID argument becomes the parent
            // (ObertechnologieID) of the copy under techPos.
            zdr = techPos.BaugruppenCollection.Table.AddDataRow();
            zdr[zdr.ObjektIndex] = this;

            TechPosID = techPos.PosID;

            TechnologieID = oldPos.TechnologieID;
            ObertechnologieID = technologieID;
            MengeFix = oldPos.MengeFix;
            MengeVar = oldPos.GetMengeVar();
            CanEigenleistung = oldPos.CanEigenleistung;
            CanEinkauf = oldPos.CanEinkauf;
            OptionalSelected = oldPos.OptionalSelected;
            MaterialBaugruppenBezug = oldPos.MaterialBaugruppenBezug;
            Bemerkung = oldPos.Bemerkung;
            zdr["fpMaterialFaktor"] = oldPos.zdr["fpMaterialFaktor"];
            zdr["bKundenbeistellung"] = oldPos.IsKundenbeistellung ? 1 : 0;
            zdr["LagerPlatzID"] = oldPos.zdr["LagerPlatzID"];
            EntnommeneMenge = oldPos.EntnommeneMenge;

			zdr.Table.Fehlerdiagnose_SpeichernErlauben = false;
        }

        /// <summary>
        /// erstellt eine existierende BGpos aus einem DataRow
        /// </summary>
        /// <param name="zdr"></param>
        public BaugruppenPosition(FenvitoDataRow zdr)
            : base(zdr)
        {
            // Fills missing quantities when a row with a technology is loaded: a null MengeFix
            // becomes an empty value in the base article's PPS unit.
            if (TechnologieID != 0)
            {
                string aSQL = "SELECT ba.ppseinheitID FROM technologie t JOIN varianten v ON v.aartikelnummer = t.atechnologienummer JOIN basisartikel ba ON v.BasisartikelID = ba.BasisartikelID WHERE t.technologieid = " + TechnologieID;
                if (MengeFix == null)
                {
                    using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(aSQL))
                    {
                        if (dr.Read())
                        {
                            MengeFix = new WertEinheit(Einheiten.GetEinheitByID(dr.GetInt32("ppseinheitID")));
                        }
                    }
                }
                if (GetMengeVar() == null)
                {
                    using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(aSQL))
                    {
                        if (dr.Read())
                        {
                            // Example: fixed quantity 0 gives variable quantity 1, fixed quantity
                            // 5 gives 0; the unit is the same PPS unit as above.
                            this.zdr["fpMengeVar"] = MengeFix.Wert == 0 ? 1 : 0;
                            this.zdr["fpMengeVarWE"] = dr.GetInt32("ppseinheitID");
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Löscht den zugeordneten DataRow
        /// </summary>
        public void Delete()
        {
            // Deletes only the data row; the referenced technology is neither touched nor marked
            // for deletion here.
            zdr.Delete();
        }

        /// <summary>
        /// Gibt die Datenbankzwischenspeicherung zu dieser Materialzuordnung zurück.
        /// </summary>
        /// <returns></returns>
        public override MatZuordnungBaseDaten GetMatZuordnungBaseDaten()
        {
            MatZuordnungBaseDaten zdr = new MatZuordnungBaseDaten();

            zdr.TechPosMatZuordungID = MatZuOrdnungID;

            zdr.EKP = 0;
            zdr.Lieferzeit = null;

            zdr.TechnologieID = TechnologieID;
            // VariantenID 0 with IstTechPosition true matches MatZuordnungBaseDaten.Load, which
            // derives IstTechPosition from VariantenID == 0; purchase price and lead time are
            // fixed to 0 and null.
            zdr.VariantenID = 0;
            zdr.IstTechPosition = true;

            zdr.Bezeichnung = Bezeichnung;
            zdr.Bemerkung = Bemerkung;

            zdr.MengeFix = MengeFix;
            zdr.MengeVar = MengeVar;
            zdr.Bezug = MaterialBaugruppenBezug;

            zdr.OberTechnologieID = ObertechnologieID;
            zdr.IsKundenbeistellung = IsKundenbeistellung;

            zdr.LagerplatzID = LagerplatzID;

            return zdr;
        }

        public override string ToString()
        {
            string aText = "";

            // Both optional states print OPTIONAL; numbers use the configured PPS decimal places,
            // and reading Losgröße loads the Technologie.
            if (OptionalSelected == OptionalSelected.OptionalAndNonSelected || OptionalSelected == OptionalSelected.OptionalAndSelected)
                aText += "OPTIONAL, ";

            if (CanEigenleistung && CanEinkauf)
                aText += "EIGENLEISTUNG & EINKAUF, ";
            else if (CanEigenleistung && !CanEinkauf)
                aText += "EIGENLEISTUNG, ";
            else if (!CanEigenleistung && CanEinkauf)
                aText += "EINKAUF, ";

            aText += "variable Menge: " + GetMengeVar().ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) +
                 "; fixe Menge: " + MengeFix.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) +
                 "; Losgröße: " + Technologie.Losgröße.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);

            return aText;
        }

        /// <summary>
        /// Gibt die IDs der Artikel zurück, in welchen die Baugruppe Verwendung findet
        /// </summary>
        /// <param name="baugruppenArtikelID">Baugruppenartikel-ID</param>
        /// <param name="rekursiv">true, wenn Rekursiv gelten soll</param>
        /// <returns>eindeutige Aufstellung der Artikel-IDs</returns>
        public static int[] GetOberArtikelIDs(int baugruppenArtikelID, bool rekursiv)
        {
            // With archive status 0 and the production-order flag false, only master technologies
            // (Kopienummer 0) come back; their variants are then collected.
            int[] tIds = GetOberTechnologieIDs(baugruppenArtikelID, rekursiv, false, 0);
            if (tIds.Length == 0) return new int[0];

            // The first ID is written before the loop so every later one gets a comma; an empty
            // array already returned above.
            string SQL = "SELECT VariantenID FROM varianten" +
                        " WHERE technologieID in (" + tIds[0];

            for (int i = 1; i < tIds.Length; i++)
            {
                SQL += ", " + tIds[i];
            }
            SQL += ")";

            ArrayList VariantenIDs = new ArrayList();
            using (var dr = User.Current.Datenbankverbindung.getResultReaderEx(SQL))
            {
                while (dr.Read())
                {
                    VariantenIDs.Add(dr.GetInt32("VariantenID"));
                }
            }
            int[] ids = new int[VariantenIDs.Count];
            for (int i = 0; i < VariantenIDs.Count; i++)
            {
                ids[i] = (int)VariantenIDs[i];
            }
            return ids;
        }

        /// <summary>
        /// Gibt die IDs der Technologien zurück, in welchen die Baugruppe Verwendung findet
        /// </summary>
        /// <param name="baugruppenArtikelID">Baugruppenartikel-ID</param>
        /// <param name="rekursiv">true, wenn Rekursiv gelten soll</param>
        /// <param name="fertigigungsaufträge">beim Rekursiven Ermitteln nur Fertigungsaufträge finden</param>
        /// <returns>eindeutige Aufstellung der Technologie-IDs</returns>
        public static int[] GetOberTechnologieIDs(int baugruppenArtikelID, bool rekursiv, bool fertigigungsaufträge, int archivstatus)
        {
            ArrayList Ids = new ArrayList();

            // baugruppenArtikelID is matched against VariantenID; the start technologies are those
            // whose number equals that variant's article number.
            using (var dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT t.TechnologieID FROM varianten v"
                                                                        + " JOIN technologie t ON t.aTechnologienummer = v.aArtikelnummer" +
                " WHERE v.VariantenID = " + baugruppenArtikelID))
            {
                while (dr.Read())
                {
                    if (!dr.IsDBNull("TechnologieID"))
                        Ids.Add(dr.GetInt32("TechnologieID"));
                }
            }
            if (Ids.Count < 1) return new int[0];

            ArrayList ergebnis = new ArrayList();
            ArrayList listeNeu = new ArrayList();

            // Walks at most 50 levels upward. Example: A used in B, B used in C: level 0 finds B,
            // level 1 finds C, level 2 finds nothing and stops, giving [B, C].
            for (int i = 0; i < 50; i++)
            {
                string SQL = "SELECT DISTINCT tpmz.OberTechnologieID FROM Technologie t";
                SQL += " JOIN techposmatzuordnung tpmz ON tpmz.TechnologieID = t.TechnologieID";

                if (i == 0)
                {
                    SQL += " WHERE t.TechnologieID IN (" + Ids[0];
                    for (int j = 1; j < Ids.Count; j++)
                    {
                        SQL += ", " + (int)Ids[j];
                    }
                }
                else
                {
                    if (listeNeu.Count < 1) break;

                    SQL += " WHERE t.TechnologieID IN (" + listeNeu[0];
                    for (int k = 1; k < listeNeu.Count; k++)
                    {
                        SQL += ", " + (int)listeNeu[k];
                    }
                }


                // Baugruppenaufträge nie aufnehmen
                SQL += ") AND (tpmz.OberTechnologieID NOT IN (" + Ids[0];
                for (int j = 1; j < Ids.Count; j++)
                {
                    SQL += ", " + (int)Ids[j];
                }
                for (int j = 0; j < ergebnis.Count; j++)
                {
                    SQL += ", " + (int)ergebnis[j];
                }
                SQL += "))";

                bool found = false;
                listeNeu.Clear();
                using (var dr = User.Current.Datenbankverbindung.getResultReaderEx(SQL))
                {
                    while (dr.Read())
                    {
                        listeNeu.Add(dr.GetInt32("OberTechnologieID"));
                        ergebnis.Add(dr.GetInt32("OberTechnologieID"));
                        found = true;
                    }
                }

                // Without rekursiv only the direct parents of the start technologies are
                // collected.
                if (!rekursiv || !found) break;
            }

            if (ergebnis.Count == 0)
            {
                return new int[0];
            }

            // true returns all collected IDs unfiltered; false keeps only those with Kopienummer
            // 0.
            if (fertigigungsaufträge)
            {
                int[] list = new int[ergebnis.Count];
                for (int i = 0; i < ergebnis.Count; i++)
                {
                    list[i] = (int)ergebnis[i];
                }
                return list;
            }
            else
            {
                string SQLFert = "SELECT TechnologieID FROM Technologie WHERE TechnologieID in (" + ergebnis[0];
                for (int i = 1; i < ergebnis.Count; i++)
                {
                    SQLFert += ", " + (int)ergebnis[i];
                }
                SQLFert += ") AND Kopienummer = 0";
                ergebnis.Clear();
                using (var dr = User.Current.Datenbankverbindung.getResultReaderEx(SQLFert))
                {
                    while (dr.Read())
                    {
                        ergebnis.Add(dr.GetInt32("TechnologieID"));
                    }
                }
                int[] list = new int[ergebnis.Count];
                for (int i = 0; i < ergebnis.Count; i++)
                {
                    list[i] = (int)ergebnis[i];
                }
                return list;
            }
        }

        /// <summary>
        /// Bestehende Baugruppenposition Speichert.
        /// </summary>
        /// <exception cref="WindowsControlLibrary.FenvitoException">Wird geworfen, falls die Baugruppenposition neu ist
        /// oder eine Stammtechnologie referenziert.</exception>
        public override void Update()
        {
            // Saving is refused for new positions and for positions referencing a master
            // technology (KopieNummer 0); otherwise the update runs on the row's whole table.
            if (IsNew || this.Technologie.KopieNummer == 0)
            {
                throw new FenvitoException(Sprachtools.Translate("Eine Baugruppe darf keine Stammtechnologie referenzieren"));
            }
            zdr.Table.Update();
        }

        /// <summary>
        /// Erlaubt dass leichte Kopieren der Eigenleistung-Eigenschaften.
        /// </summary>
        public LightELB LightELB
        {
            get
            {
                LightELB light = new LightELB();
                light.MengeFix = MengeFix;
                light.MengeVar = MengeVar;
                light.EntnommeneMenge = EntnommeneMenge;
                light.CanEigen = CanEigenleistung;
                light.CanLager = CanEinkauf;
                // A null material factor is returned as 0.
                light.MaterialFaktor = zdr.IsDBNull("fpMaterialFaktor") ? 0 : (decimal)zdr["fpMaterialFaktor"];
                // A selected optional position comes back as optional, and the setter turns it
                // into optional and not selected.
                light.IsOptional = OptionalSelected == OptionalSelected.OptionalAndNonSelected || OptionalSelected == OptionalSelected.OptionalAndSelected;
                light.MaterialBaugruppenBezug = MaterialBaugruppenBezug;
                light.Bemerkung = Bemerkung;
                return light;
            }
            set
            {
                // The setter reads MengeFix and MengeVar directly, so both must be non-null;
                // Bemerkung is stored as given, without the null-to-empty step of the
                // EigenleistungBaugruppe constructor.
                zdr["fpMengeFix"] = value.MengeFix.Wert;
                zdr["fpMengeFixWE"] = value.MengeFix.AktEinheit.ID;
                zdr["fpMengeVar"] = value.MengeVar.Wert;
                zdr["fpMengeVarWE"] = value.MengeVar.AktEinheit.ID;
                zdr["bEigenfertigung"] = value.CanEigen ? 1 : 0;
                zdr["bLagerentnahme"] = value.CanLager ? 1 : 0;
                zdr["fpMaterialFaktor"] = value.MaterialFaktor;
                OptionalSelected = value.IsOptional ? OptionalSelected.OptionalAndNonSelected : OptionalSelected.NonOptional;
                MaterialBaugruppenBezug = value.MaterialBaugruppenBezug;
                Bemerkung = value.Bemerkung;
                EntnommeneMenge = value.EntnommeneMenge;
            }
        }
    }
}
