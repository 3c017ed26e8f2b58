/*
 * Builds ADO.NET DataSets for a production order's print documents and hands them to a report
 * engine that either prints at once or opens a preview window. The four order-based documents
 * (material list, shop-floor data list, routing slip and wage slip) share one set of tables, which
 * AlleTablesDrucken builds and links with DataRelations. The withdrawal slip builds its own three
 * tables. Each builder turns part of the order into one DataTable, and bit flags in the order's
 * Druckoptionen decide which columns get values. Relations look up tables and columns by the names
 * the builders gave them, so those names must match exactly. Drucken is always the last step and
 * picks the report layout from four numbers.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using FormularModul;
using Fenvito.Globalization;
using WindowsControlLibrary;
using ProjektModul;
// ReSharper disable ArrangeRedundantParentheses

namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// The class is abstract and has only static members, so it works as a holder for print
    /// routines and is never instantiated. Callers use the public print methods and pass an order
    /// or a withdrawal slip.
    /// </summary>
    public abstract class FertigungsauftragDruck
    {
        #region Konstante Feldnamen
        /// <summary>
        /// The same constants name a column when a builder creates it and again when
        /// AlleTablesDrucken or TechPosÜbernehmen look it up, so creation and lookup stay in step.
        /// </summary>
        private const string AuftragTabelle = ("Fertigungsauftrag");
        private const string AuftragID = ("FEA_ID");
        private const string AuftragNummer = ("FEA_Nummer");
        private const string AuftragBarcode = ("AuftragBarcode");
        private const string AuftragTechNummer = ("FEA_TechNummer");
        private const string AuftragTechBezeichnung = ("FEA_TechBezeichnung");
        private const string AuftragMatchCode = ("FEA_TechMatchCode");
        private const string AuftragSollmenge = ("FEA_Sollmenge");
        private const string AuftragSollmengeWE = ("FEA_SollmengeWE");
        private const string AuftragZusatzmenge = ("FEA_Zusatzmenge");
        private const string AuftragZusatzmengeWE = ("FEA_ZusatzmengeWE");
        private const string AuftragKundennr = ("FEA_Kundennummer");
        private const string AuftragKundenBez = ("FEA_KundenBez");
        private const string AuftragFirmenBez1 = ("FEA_FirmenBez1");
        private const string AuftragFirmenBez2 = ("FEA_FirmenBez2");
        private const string AuftragFirmenStraße = ("FEA_FirmenStrasse");
        private const string AuftragFirmenStadt = ("FEA_FirmenStadt");
        private const string AuftragTelefon = ("FEA_Telefon");
        private const string AuftragTelefax = ("FEA_Telefax");
        private const string AuftragErstelltAm = ("FEA_ErstelltAm");
        private const string AuftragZeichnungsNr = ("FEA_Zeichnungsnummer");
        private const string AuftragZeichnungsNrVersion = ("FEA_ZeichnungsnummerVersion");
        private const string AuftragZeichnungsNrVom = ("FEA_ZeichnungsnummerVom");

        /// <summary>
        /// MaterialienInDataTablePositionen and MaterialscheinInDataTable both create a table named
        /// MaterialTabelle. They use different column sets, and each DataSet contains only one of
        /// them.
        /// </summary>
        private const string MaterialTabelle = ("Material");
        private const string MatID = ("MA_ID");
        private const string MatFAPID = ("MAFAP_ID");
        private const string MatAuftragID = ("MA_AuftragID");
        private const string MatArbeitsgangID = ("MA_ArbeitsgangID");
        private const string MatAGBemerkung = ("MA_AGBemerkung");
        private const string MatNummer = ("MA_Nummer");
        private const string MatPosNr = ("MA_PosNr");
        private const string MatArt = ("MA_Art");
        private const string MatBezeichnung = ("MA_Bezeichnung");
        private const string MatBezeichnung2 = ("MA_Bezeichnung2");
        private const string MatKurztext = ("MatKurztext");
        private const string MatSollmenge = ("MA_Sollmenge");
        private const string MatSollmengeWE = ("MA_SollmengeWE");
        private const string MatLieferant = ("MA_Lieferant");
        private const string MatLagerbereich = ("MA_Lagerbereich");
        private const string MatTA = ("MA_TA");
        private const string MatTAWE = ("MA_TAWE");
        private const string MatTSLohn = ("MA_TSLohn");
        private const string MatTSLohnWE = ("MA_TSLohnWE");
        private const string MatTSMasch = ("MA_TSMasch");
        private const string MatTSMaschWE = ("MA_TSMaschWE");
        private const string MatWartezeit = ("MA_Wartezeit");
        private const string MatWartezeitWE = ("MA_WartezeitWE");
        private const string MatTransportzeit = ("MA_Transportzeit");
        private const string MatTransportzeitWE = ("MA_TransportzeitWE");
        private const string MatEigenFremd = ("MA_EigenFremdLeistung");

        /// <summary>
        /// TechPosÜbernehmen fills the wage position table through these string names rather than
        /// through column objects. A renamed constant changes the created column and the row access
        /// together, but a literal spelled differently would fail when the row is written.
        /// </summary>
        private const string LohnPosTabelle = ("LohnPos");
        private const string LohnPosID = ("LohnPosID");
        private const string LohnPosAuftragID = ("LohnPos_AuftragID");
        private const string LohnPosBez = ("LohnPosBez");
        private const string LohnPosBarcode = ("LohnPosBarcode");
        private const string LohnMenge = ("LohnMenge");
        private const string LohnNacharbeit = ("NachArbeit");
        private const string LohnAusschuss = ("Ausschuss");
        private const string LohnTA = ("TA");
        private const string LohnTS = ("TS");
        private const string LohnTSMasch = ("TSMasch");
        private const string LohnBemerkung = ("Bemerkung");

        /// <summary>
        /// LohnResPosID is the child side of the PosZuRESS relation. It holds the LohnPosID of the
        /// wage position that each resource detail row belongs to.
        /// </summary>
        private const string PosDetailsTabelle = ("PosDetails");
        private const string LohnResPosID = ("LohnPosResID");
        private const string LohnResBez = ("ResBez");
        private const string Einrichter = ("Einrichter");
        private const string Bearbeiter = ("Bearbeiter");
        #endregion

#pragma warning restore 414

        #region Properties
        /// <summary>
        /// GetEinrichtung runs on every access, and this class keeps no copy of the result. Each
        /// read of formatstring therefore fetches the settings again.
        /// </summary>
        private static FenvitoEinrichtung AktEinrichtungen
        {
            get { return FenvitoEinrichtung.GetEinrichtung(); }
        }

        /// <summary>
        /// Numeric format "N" with the number of decimal places configured for PPS quantities.
        /// Example: 2 places give "N2", which prints 1234.5 as "1,234.50" in an English culture.
        /// </summary>
        private static string formatstring
        {
            // The decimal setting is appended without a check. A setting of 0 gives "N0", which
            // rounds quantities to whole numbers, so 12.5 prints as "13" in an English culture.
            get { return "N" + AktEinrichtungen.MengenAngabenNKS_PPS; }
        }
        #endregion


        #region Private functions
        //********************************************
        // Erzeuge den ersten 5 Datatalbes für den ProdDLSchein
        //********************************************
        private static DataSet AlleTablesDrucken(DataSet ds, Fertigungsauftrag feAuftrag, int filterFapID, int filterArbeitskraftID, int filterMaschinenID, bool istLohnschein)
        {
            // The list limits GetAllePositionen to material and operation positions before they
            // are turned into Material table rows.
            var type = new ArrayList();
            type.Add(PPS.Planung.Technologien.PositionsTyp.Material);
            type.Add(PPS.Planung.Technologien.PositionsTyp.Arbeitsgang);

            // Every table must exist before a relation refers to it, which is why all builders run
            // first. Some builders also change the order object: TextfelderInDataTable sorts its
            // subposition lists in place, and TechPosÜbernehmen replaces the technology's position
            // collection. The order is therefore altered after printing.
            ds.Tables.Add(AuftragInDataTable(feAuftrag));
            ds.Tables.Add(MaterialienInDataTable(feAuftrag, type));
            ds.Tables.Add(KundenInDataTable(feAuftrag));
            // Adds two tables at once: the wage positions and their resource details.
            ds.Tables.AddRange(LohnPosInDataTable(feAuftrag, istLohnschein));
            // Only the history table uses the three filter IDs. The other tables always show the
            // whole order.
            ds.Tables.Add(HistoryInDataTable(feAuftrag, filterFapID, filterArbeitskraftID, filterMaschinenID));
            ds.Tables.Add(TextfelderInDataTable(feAuftrag));

            // The column names here must match the names set in the table builders. A mismatch
            // gives a null column, and creating the relation throws.
            DataColumn dcAuftragID = ds.Tables[AuftragTabelle].Columns[AuftragID];
            // Each literal has to be spelled exactly like the DataTable name used in its builder,
            // including "HistroyBDE", or the table lookup returns null.
            DataColumn dcKundenAID = ds.Tables["Kunden"].Columns["AuftragID"];
            DataColumn dcHistAID = ds.Tables["HistroyBDE"].Columns["AuftragID"];
            DataColumn dcArbeitsGAID = ds.Tables["Arbeitsgang"].Columns["AuftragID"];
            DataColumn dcMatAID = ds.Tables[MaterialTabelle].Columns[MatAuftragID];
            // This is the same column object as dcAuftragID, so the order's ID column is the
            // parent in five relations.
            DataColumn dcLohnPosAID = ds.Tables[AuftragTabelle].Columns[AuftragID];
            DataColumn dcLohnPosPosID = ds.Tables[LohnPosTabelle].Columns[LohnPosAuftragID];
            DataColumn dcLohnPosID = ds.Tables[LohnPosTabelle].Columns[LohnPosID];
            DataColumn dcPosDetailsPosID = ds.Tables[PosDetailsTabelle].Columns[LohnResPosID];

            // By default a DataRelation also creates a unique constraint on the parent column and
            // a foreign-key constraint on the child column. Adding it therefore checks every
            // existing child row: a customer row whose AuftragID has no match in the single order
            // row throws at this point.
            DataRelation relation1 = new DataRelation("Auftrag-Kunden", dcAuftragID, dcKundenAID);
            ds.Relations.Add(relation1);

            DataRelation relation2 = new DataRelation("Auftrag-Histroie", dcAuftragID, dcHistAID);
            ds.Relations.Add(relation2);

            DataRelation relation3 = new DataRelation("Auftrag-Arbeitsgänge", dcAuftragID, dcArbeitsGAID);
            ds.Relations.Add(relation3);

            // Material rows store actPos.AuftragID rather than the order's own ID. Every position
            // returned by GetAllePositionen must carry this order's ID, or adding this relation
            // throws.
            DataRelation relation4 = new DataRelation("Auftrag-Material", dcAuftragID, dcMatAID);
            ds.Relations.Add(relation4);

            // Links wage positions to the order ID, and resource detail rows to their wage
            // position. Every detail row must have a LohnPosID that exists in the parent table, or
            // adding the relation fails.
            ds.Relations.Add(new DataRelation("PosZuAU", dcLohnPosAID, dcLohnPosPosID));
            // LohnPosID becomes the parent key here and gets a unique constraint. Two operations
            // with the same PosID would make this call throw.
            ds.Relations.Add(new DataRelation("PosZuRESS", dcLohnPosID, dcPosDetailsPosID));

            // The return value is the same object that was passed in. The callers ignore it and
            // keep working with their own reference.
            return ds;
        }

        /// <summary> Drucken verkürzte Version nur für den BDE-Materialien-Druckschein </summary>
        public static void MAListeDrucken(Fertigungsauftrag feAuftrag, Form parent, bool quick, int filterFapID, int filterArbeitskraftID, int filterMaschinenID)
        {
            // A null order returns without any message, unlike DruckLohn, which reports the null
            // value in a dialog.
            if (feAuftrag == null) return;

            var ds = new DataSet("Materialliste");

            // istLohnschein is false here, so outsourced operations never appear in this
            // document's wage position table.
            AlleTablesDrucken(ds, feAuftrag, filterFapID, filterArbeitskraftID, filterMaschinenID, false);
            // The numbers passed here are module, mask, submask and variant, and together they
            // pick the report layout. The four shop-floor lists differ only in the submask number.
            Drucken(ds, 13, 2, 5, 0, parent, quick);
            // The DataSet is disposed as soon as Drucken returns, including the preview case,
            // where the preview form was given the same DataSet.
            ds.Dispose();
        }

        /// <summary>Druckt die  BDE-Liste mit Arbeitsgängen, Material und Zeitwerten aus</summary> 
        public static void BDEListenDrucken(Fertigungsauftrag feAuftrag, Form parent, bool quick, int filterFap, int filterArbeitskraftID, int filterMaschinenID)
        {
            // A null order returns silently, exactly as in MAListeDrucken.
            if (feAuftrag == null) return;

            var ds = new DataSet("BDE-Liste");

            AlleTablesDrucken(ds, feAuftrag, filterFap, filterArbeitskraftID, filterMaschinenID, false);

            // The tables are the same as for the material list. Only submask 4 selects a different
            // layout.
            Drucken(ds, 13, 2, 4, 0, parent, quick);
            ds.Dispose();
        }

        /// <summary>Druckt den Produktionsdurchlaufschein mit Arbeitsgängen, Material und Zeitwerten aus</summary> 
        public static void ProdDLScheinDrucken(Fertigungsauftrag feAuftrag, Form parent, bool quick, int filterFapID, int filterArbeitskraftID, int filterMaschinenID)
        {
            // Null input ends the call quietly. The routing slip uses the same tables with submask
            // 2.
            if (feAuftrag == null) return;

            var ds = new DataSet("Produktionsdurchlaufschein");

            AlleTablesDrucken(ds, feAuftrag, filterFapID, filterArbeitskraftID, filterMaschinenID, false);

            Drucken(ds, 13, 2, 2, 0, parent, quick);
            ds.Dispose();
        }


        /// <summary>Druckt den Lohnschein mit Arbeitsgängen, Material und Zeitwerten aus</summary> 
        public static void DruckLohn(Fertigungsauftrag feAuftrag, Form parent, bool quick, int filterID, int filterArbeitskraftID, int filterMaschinenID)
        {
            if (feAuftrag == null)
            {
                // The dialog is owned by the application's main window rather than by parent, so
                // it appears even when parent is null.
                MessageBox.Show(FenvitoBaseForm.MainWindow, Sprachtools.Translate("Der übergebene Fertigungsauftrag hat den Wert null.\n"), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }

            System.Data.DataSet ds = new System.Data.DataSet("Lohnschein");

            // Passing true is the only data difference from the other order documents. It allows
            // outsourced operations into the wage position table, but only when the order also has
            // the FLLohnschein option set.
            AlleTablesDrucken(ds, feAuftrag, filterID, filterArbeitskraftID, filterMaschinenID, true);

            // Unlike the other print methods, this DataSet is not disposed after printing.
            Drucken(ds, 13, 2, 3, 0, parent, quick);
        }

        /// <summary>
        /// Drucken der Materialentnahmeschein
        /// </summary>
        public static void MAEntnahmescheinDrucken(PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein ms, Form parent, bool quick)
        {
            // Throws if ms is null. An empty withdrawal slip only shows a notification and prints
            // nothing.
            if (ms.Positionen.Count == 0)
            {
                // The notification replaces any printing. No DataSet is created for an empty slip.
                FenvitoEvents.Notification(Sprachtools.Translate("Es wurden noch keine Materialübernahmen durchgeführt!\nSomit können keine Materialentnahmescheine gedruckt werden!"));
                return;
            }

            var ds = new DataSet("Materialentnahmeschein");

            // The order's full position list is read once and then searched for each withdrawal
            // line. A line without a matching position ID keeps whatever Auftragsposition it
            // already had.
            var fp = ms.Fertigungsauftrag.GetAllePositionen();

            // Links each withdrawal line to its order position by ID. MaterialscheinInDataTable
            // reads Auftragsposition without a check, so every line needs a matching position
            // here.
            foreach (PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo ez in ms.Positionen)
            {
                foreach (FertigungsauftragPosition p in fp)
                {
                    if (ez.PositionID == p.ID)
                    {
                        ez.Auftragsposition = p;
                        break;
                    }
                }
            }

            // The withdrawal slip uses just three tables: the order, every order position in
            // FAPTabelle, and the withdrawal lines in the Material table.
            ds.Tables.Add(AuftragInDataTable(ms.Fertigungsauftrag));
            ds.Tables.Add(FAPsInDataTable(ms));
            ds.Tables.Add(MaterialscheinInDataTable(ms));

            //Auftrag - Materialentnahmen : 1:n
            DataColumn dcLohnPosAID = ds.Tables[AuftragTabelle].Columns[AuftragID];
            // "FAPTabelle" and "AuftragID" must match the names set in FAPsInDataTable.
            DataColumn dcMatEAID = ds.Tables["FAPTabelle"].Columns["AuftragID"];
            // The default constraints demand that every FAPTabelle row's AuftragID equal the one
            // order ID. The rows come from ms.Fertigungsauftrag's own positions, so they refer to
            // that order.
            DataRelation relMatE1 = new DataRelation("Auftrag-FAP", dcLohnPosAID, dcMatEAID);
            ds.Relations.Add(relMatE1);

            //1:1
            DataColumn dcMatPosID = ds.Tables["FAPTabelle"].Columns["FAPID"];
            // This relation uses the column named "dcMatFAPID" that is created in
            // MaterialscheinInDataTable. Both names must stay identical.
            DataColumn dcMatPosPosID = ds.Tables[MaterialTabelle].Columns["dcMatFAPID"];
            // FAPID gets a unique constraint as the parent key. Every withdrawal row's dcMatFAPID
            // must appear among the FAPIDs, which holds when the matching loop above found a
            // position for each line.
            DataRelation relMatE2 = new DataRelation("FAP-Material", dcMatPosID, dcMatPosPosID);
            ds.Relations.Add(relMatE2);

            // Submask 1 selects the withdrawal slip layout. Unlike the order documents, the
            // relations here were built in this method rather than in AlleTablesDrucken.
            Drucken(ds, 13, 2, 1, 0, parent, quick);
            ds.Relations.CanRemove(relMatE1);
            ds.Dispose();
        }

        /// <summary>
        /// Daten an Druckfunktion übergeben und ggf. Vorschau einblenden
        /// </summary>
        /// <param name="ds">Das Dataset mit den zu druckenden Daten</param>
        /// <param name="modulID">Die ID des Moduls</param>
        /// <param name="maskeID">Die ID der Maske</param>
        /// <param name="submaskeID">Die ID der Untermaske</param>
        /// <param name="varianteID">Die ID der zu verwendenden Variante</param>
        /// <param name="parent">Das Elternfenster der Druckvorschau. Ist Null, wenn kein Elternfenster vorhanden ist</param>
        /// <param name="quick">Soll statt der Druckvorschau sofort gedruckt werden?</param>
        private static void Drucken(DataSet ds, int modulID, int maskeID, int submaskeID, int varianteID, Form parent, bool quick)
        {
            // The report reads the short name of the current tenant as a form parameter.
            var formParams = new ArrayList();

            // MandantKurzBez übergeben
            formParams.Add(new FormParam("MandantKurzBez", Benutzerverwaltung.User.Current.Mandant.Firmenkurzbez));

            // Any exception while creating the kernel, printing or opening the preview is only
            // passed to a notification and then swallowed. The calling print method therefore
            // continues normally, for example to dispose its DataSet.
            try
            {
                if (quick)
                {
                    // Quick printing needs a single report index, which EncodeID builds from the
                    // four layout numbers. The preview form takes the four numbers separately
                    // instead.
                    int reportIndex = Tools.EncodeID(modulID, maskeID, submaskeID, varianteID);
                    // The DataSet and the tenant parameter go straight to the print call, and no
                    // window is opened.
                    KernelBase.CreateKernel(Benutzerverwaltung.User.Current).QuickPrint(reportIndex, null, formParams, true, true, null, ds, null, "");
                }
                else
                {
                    // The preview form receives the DataSet and is opened as an MDI child of
                    // parent. The doc comment allows parent to be null.
                    var pf = new PreviewForm(Benutzerverwaltung.User.Current, modulID, maskeID, submaskeID, varianteID, formParams, ds);
                    MdiHelper.AddChild(pf, parent);
                    // The preview form is disposed when it closes. Quick printing opens no form,
                    // so nothing is registered in that case.
                    pf.FormClosed += pf_FormClosed;
                }
            }
            catch (Exception ex)
            {
                FenvitoEvents.Notification(ex);
            }
        }


        /// <summary>
        /// Tabelle für die Kundendaten im Fertigungsauftrag erzeugen
        /// </summary>
        /// <param name="feAuftrag">Der aktuelle Fertigungsauftrag</param>
        /// <returns>Gibt die Datatabelle zurück</returns>
        private static DataTable KundenInDataTable(Fertigungsauftrag feAuftrag)
        {
            // The table gets one row per document assignment of the order. When there are no
            // assignments it has columns but no rows, so the Auftrag-Kunden relation can still be
            // built.
            var dt = new DataTable("Kunden");

            // Felder der neuen Datatable
            DataColumn dcAuftragKundenBez = new DataColumn("Kundenbezeichnung", typeof(string));
            DataColumn dcAuftragBelegnr = new DataColumn(("Belegnummer"), typeof(string));
            DataColumn dcAuftragKundennr = new DataColumn((AuftragKundennr), typeof(string));
            DataColumn dcAuftragKundenBez2 = new DataColumn((AuftragKundenBez), typeof(string));
            DataColumn dcAuftragLieferDat = new DataColumn(("Liefertermin"), typeof(DateTime));
            DataColumn dcAuftragMenge = new DataColumn(("Menge"), typeof(string));
            DataColumn dcAuftragZusatz = new DataColumn(("Zusatzmenge"), typeof(string));
            DataColumn dcAuftragID = new DataColumn(("AuftragID"), typeof(int));
            DataColumn dcAuftragIstMenge = new DataColumn(("IstMenge"), typeof(string));
            DataColumn dcAuftragLieferfrist = new DataColumn(("Lieferfrist"), typeof(string));
            DataColumn dcAuftragDifferenz = new DataColumn(("Differenz"), typeof(string));
            DataColumn dcAuftragBelegnr2 = new DataColumn(("Bestellnummer"), typeof(string));

            // Spalten der Tabelle hinzufügen
            dt.Columns.Add(dcAuftragKundenBez);
            dt.Columns.Add(dcAuftragBelegnr);
            dt.Columns.Add(dcAuftragKundennr);
            dt.Columns.Add(dcAuftragKundenBez2);
            dt.Columns.Add(dcAuftragLieferDat);
            dt.Columns.Add(dcAuftragMenge);
            dt.Columns.Add(dcAuftragZusatz);
            dt.Columns.Add(dcAuftragID);
            dt.Columns.Add(dcAuftragIstMenge);
            dt.Columns.Add(dcAuftragLieferfrist);
            dt.Columns.Add(dcAuftragDifferenz);
            dt.Columns.Add(dcAuftragBelegnr2);

            // A null or empty assignment collection skips the loop entirely, which leaves the
            // table without rows.
            if (feAuftrag.BelegZuordnungCollection != null && feAuftrag.BelegZuordnungCollection.Count != 0)
            {

                //Nur die Istmenge wird pro AuftragGruppe einheitlich verwendet, kein Kunde-/FA zuordnung
                WertEinheit restIstmenge = feAuftrag.HauptPosition.IstMenge;

                for (int actZuo = 0; actZuo < feAuftrag.BelegZuordnungCollection.Count; actZuo++)
                {
                    DataRow row = dt.NewRow();
                    // Every row stores the order's own ID, which is why the Auftrag-Kunden
                    // relation always finds its parent.
                    row[dcAuftragID] = feAuftrag.ID;

                    BelegZuordnung actZuordnung = feAuftrag.BelegZuordnungCollection[actZuo];
                    WertEinheit actMenge = new WertEinheit();

                    // A null entry in the collection produces no row and does not use up any of
                    // the remaining actual quantity.
                    if (actZuordnung != null)
                    {
                        if (actZuordnung.KundenBez != null)
                            row[dcAuftragKundenBez] = actZuordnung.KundenBez;

                        // The document and customer numbers are written as text through ToString,
                        // so a numeric value is stored in its default string form.
                        row[dcAuftragBelegnr] = actZuordnung.BelegNummer.ToString();
                        row[dcAuftragKundennr] = actZuordnung.KundenNummer.ToString();
                        row[dcAuftragKundenBez2] = Convert.ToString(actZuordnung.KundenBez);
                        row[dcAuftragBelegnr2] = actZuordnung.Beleg.BelegNummer2;

                        // Only the date part is kept. The time of day is dropped from the delivery
                        // date column.
                        row[dcAuftragLieferDat] = actZuordnung.AngebotLieferFrist.Date.Date;
                        // Days until delivery are counted from the current time, so the value
                        // depends on when the document is printed. Overdue deadlines give negative
                        // days.
                        TimeSpan day = actZuordnung.AngebotLieferFrist.Date.Subtract(DateTime.Now);
                        // TimeSpan.Days is truncated toward zero. A deadline at midnight five days
                        // ahead, printed at 10:00 today, gives 4 days 14 hours and prints "4 d",
                        // and a deadline 10 hours past also prints "0 d".
                        row[dcAuftragLieferfrist] = string.Format("{0} d", day.Days);

                        // Both quantities keep their unit in the text, because WertEinheit is
                        // formatted as a whole with the quantity format.
                        if (actZuordnung.Menge != null)
                            row[dcAuftragMenge] = actZuordnung.Menge.ToString(formatstring);
                        if (actZuordnung.ZusatzMenge != null)
                            row[dcAuftragZusatz] = actZuordnung.ZusatzMenge.ToString(formatstring);

                        if (restIstmenge != null)
                        {
                            // The order's actual quantity is spread over the assignments in list
                            // order. Each assignment that fits into the remainder takes its full
                            // quantity. Example: actual 100 and assignments 60, 60 give 60 for the
                            // first; the second gets the remaining 40.
                            if (actZuordnung.Menge <= restIstmenge && restIstmenge.Wert != 0)
                            {
                                actMenge = actZuordnung.Menge;
                                restIstmenge -= actZuordnung.Menge;
                            }
                            else if (restIstmenge.Wert > 0)
                            {
                                // Setting the remainder to 0 in its own unit makes every later
                                // assignment skip both earlier branches and fall through to the
                                // zero case.
                                actMenge = restIstmenge;
                                restIstmenge = new WertEinheit(0, restIstmenge.AktEinheit);
                            }
                            else
                            {
                                // Once the remainder is used up, later assignments show an actual
                                // quantity of 0 in the remainder's unit.
                                actMenge = new WertEinheit(0, restIstmenge.AktEinheit);
                            }
                            // The actual quantity column is written only when the main position
                            // has an actual quantity. Otherwise it stays empty.
                            row[dcAuftragIstMenge] = actMenge.ToString(formatstring);
                        }
                        // The difference uses the quantity just assigned, so in the example the
                        // first row shows 60 − 60 = 0 and the second shows 40 − 60 = −20.
                        if (actZuordnung.Menge != null && restIstmenge != null)
                        {
                            // Differenz is actual minus target, so a shortfall shows as negative:
                            // 40 − 60 = −20.
                            WertEinheit differenz = actMenge - actZuordnung.Menge;
                            row[dcAuftragDifferenz] = differenz.ToString(formatstring);
                        }
                        dt.Rows.Add(row);
                    }
                }
            }

            return dt;
        }

        /// <summary>
        /// Tabelle für die BDE-Historie im Fertigungsauftrag erzeugen
        /// </summary>
        /// <param name="feAuftrag">Der aktuelle Fertigungsauftrag</param>
        /// <returns>Gibt die Datatabelle zurück</returns>
        private static DataTable HistoryInDataTable(Fertigungsauftrag feAuftrag, int filterFapID, int filterArbeitskraftID, int filterMaschinenID)
        {
            // The history list from GetHistory is sorted in place with the operation-aware
            // comparer before any grouping, because the grouping below only compares each entry
            // with the current group.
            var administration = feAuftrag.GetHistory();
            // Sorting only happens when there are at least two entries. The histories of deleted
            // operations are appended afterwards.
            if (administration != null)
            {
                if (administration.Count >= 2)
                    administration.Sort(new FertigungsauftragHistoryComparerMitAG());
                // The entries of deleted operations keep their own order and always come after the
                // sorted part, so they form their own groups at the end of the table.
                administration.AddRange(feAuftrag.GetHistoryGelöschteAG());
            }

            // AlleTablesDrucken looks this table up by the exact name "HistroyBDE".
            var dt = new DataTable("HistroyBDE");

            // Felder der neuen Datatable
            DataColumn dcHistTypNr = new DataColumn(("Position"), typeof(string));
            DataColumn dcHistBez = new DataColumn(("Bezeichnung"), typeof(string));
            DataColumn dcHistState = new DataColumn(("Ereignis"), typeof(string));
            DataColumn dcHistAku = new DataColumn(("Mitarbeiter"), typeof(string));
            DataColumn dcHistMaschine = new DataColumn(("Maschine"), typeof(string));
            // Entry times are stored as text produced by DateTime.ToString, so the printed format
            // follows the current culture.
            DataColumn dcHistEingetragenAm = new DataColumn(("Eingetragen am"), typeof(string));
            DataColumn dcHistWert = new DataColumn(("Menge/Dauer"), typeof(string));
            DataColumn dcHistAuftrAID = new DataColumn(("AuftragID"), typeof(int));
            DataColumn dcAuftragSpFarbe = new DataColumn(("Spaltenfarbe"), typeof(string));

            DataColumn dcHistSollmenge = new DataColumn(("Sollmenge"), typeof(string));
            DataColumn dcHistIstmenge = new DataColumn(("Istmenge"), typeof(string));
            DataColumn dcHistDif = new DataColumn(("Differenz"), typeof(string));
            DataColumn dcHistAusschuss = new DataColumn((LohnAusschuss), typeof(string));
            DataColumn dcHistNacharbeit = new DataColumn(("Nacharbeit"), typeof(string));
            DataColumn dcHistMehrarbeit = new DataColumn(("Mehrarbeit"), typeof(string));

            // Spalten der Tabelle hinzufügen
            dt.Columns.Add(dcHistTypNr);
            dt.Columns.Add(dcHistBez);
            dt.Columns.Add(dcHistState);
            dt.Columns.Add(dcHistAku);
            dt.Columns.Add(dcHistMaschine);
            dt.Columns.Add(dcHistEingetragenAm);
            dt.Columns.Add(dcHistWert);
            dt.Columns.Add(dcHistAuftrAID);
            dt.Columns.Add(dcAuftragSpFarbe);

            dt.Columns.Add(dcHistSollmenge);
            dt.Columns.Add(dcHistIstmenge);
            dt.Columns.Add(dcHistDif);
            dt.Columns.Add(dcHistAusschuss);
            dt.Columns.Add(dcHistNacharbeit);
            dt.Columns.Add(dcHistMehrarbeit);



            // These variables describe the group that is currently being collected. args holds
            // that group's rows until they are either added to the table or dropped together.
            DateTime compareDate = new DateTime();
            bool compareZeitmeldung = false;
            int compareFapID = 0;
            int compareAkID = 0;

            // A filter ID of 0 starts its flag as true, so that filter never holds a group back.
            bool fapCheck = filterFapID == 0;
            bool akCheck = filterArbeitskraftID == 0;
            bool maCheck = filterMaschinenID == 0;

            // istGerade chooses the shading for the rows being built. istBDE is set only from the
            // very first entry and is not updated on a group change, so every entry whose
            // BDEEingabe differs from that first entry's starts a group.
            bool istGerade = true;
            bool istBDE = true;

            // Without the BDEHistorie option the table keeps its columns but gets no rows,
            // whatever the filters are.
            if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.BDEHistorie) != 0)
            {
                ArrayList args = new ArrayList();

                // administration is read without a null check here, so this loop expects
                // GetHistory to return a list whenever the history print option is set.
                for (int i = 0; i < administration.Count; i++)
                {
                    // An entry that is not a FertigungsauftragHistory is skipped: it neither
                    // starts a group nor produces a row.
                    FertigungsauftragHistory actRow = administration[i] as FertigungsauftragHistory;

                    if (actRow != null)
                    {
                        DataRow newRow = dt.NewRow();

                        // The first entry seeds all comparison values. Without this, the first row
                        // would always be treated as a group change against an empty starting
                        // state.
                        if (i == 0)
                        {
                            compareDate = (actRow.EingetragenAm.Date);
                            compareZeitmeldung = actRow.IstZeitmeldung;
                            compareFapID = actRow.FapID;
                            // A worker ID of 0 never replaces the compared worker, so entries
                            // without a worker stay in the current group.
                            if (actRow.ArbeitskraftID != 0)
                                compareAkID = actRow.ArbeitskraftID;
                            istBDE = actRow.BDEEingabe;
                        }

                        // The window is anchored at the group's first entry, not at the previous
                        // entry. Entries at 10:00:00, 10:00:20 and 10:00:40 therefore form two
                        // groups, because 10:00:40 falls outside 10:00:00 ± 30 s.
                        DateTime actRowEingetragenAmMINUSSekunden = compareDate.AddSeconds(-30.0);
                        // For BDE entries, the last part of the condition also ends a group when
                        // the current entry is not a time report but the group started with one.
                        // Because && binds more tightly than ||, a worker change counts only when
                        // the new entry's worker ID is not 0.
                        DateTime actRowEingetragenAmPLUSSekunden = compareDate.AddSeconds(30.0);
                       

                        // Starts a new group when the position, the day, the input kind or the
                        // worker changes. The time window is 30 seconds around the first entry of
                        // the current group: for a group at 10:00:00, an entry at 10:00:29 stays
                        // in the group and one at 10:00:30 starts a new one. Each group is written
                        // out whole or dropped whole.
                        if (compareFapID != actRow.FapID || 
                            actRow.EingetragenAm.Date <= actRowEingetragenAmMINUSSekunden ||
                            actRow.EingetragenAm.Date >= actRowEingetragenAmPLUSSekunden ||
                            istBDE != actRow.BDEEingabe ||
                            (actRow.BDEEingabe && ((!actRow.IstZeitmeldung && compareZeitmeldung != false) ||
                                                   (compareFapID != actRow.FapID || actRow.ArbeitskraftID != compareAkID
                                                    && actRow.ArbeitskraftID != 0))))
                        {
                            // The new group is anchored at the entry that caused the change.
                            // compareZeitmeldung keeps that entry's flag for the rest of the
                            // group.
                            compareDate = (actRow.EingetragenAm.Date);
                            compareZeitmeldung = actRow.IstZeitmeldung;
                            // A finished group is added to the table only if at least one of its
                            // entries matched each non-zero filter. Only then does the row shading
                            // switch, so hidden groups do not break the alternating colours.
                            if (fapCheck && akCheck && maCheck)
                            {
                                // The buffered rows were created with NewRow but only become part
                                // of the table here. Rows of a dropped group are discarded when
                                // args is cleared.
                                foreach (DataRow dataRow in args)
                                {
                                    dt.Rows.Add(dataRow);
                                }
                                istGerade = !istGerade;
                            }
                            // The position and worker being compared move on to the new group
                            // before the current entry is coloured and buffered.
                            compareFapID = actRow.FapID;
                            if (actRow.ArbeitskraftID != 0)
                                compareAkID = actRow.ArbeitskraftID;

                            // Resets the filter flags for the next group. A filter value of 0
                            // counts as "no filter" and always passes.
                            fapCheck = filterFapID == 0;
                            akCheck = filterArbeitskraftID == 0;
                            maCheck = filterMaschinenID == 0;
                            args.Clear();
                        }
                        // The group change happens before the colour is chosen, so the new group's
                        // first row already has the new shade. For example, the first printed
                        // group is "silber", the next printed one is "nocolor", and a filtered-out
                        // group in between does not change this.
                        if (istGerade)
                            newRow[dcAuftragSpFarbe] = "silber";
                        else
                            newRow[dcAuftragSpFarbe] = "nocolor";

                        // The flags only ever become true within a group, so one matching entry is
                        // enough to let the whole group through.
                        fapCheck = fapCheck || actRow.FapID == filterFapID;
                        akCheck = akCheck || actRow.ArbeitskraftID == filterArbeitskraftID;
                        maCheck = maCheck || actRow.MaschinenID == filterMaschinenID;

                        // The converted values are written back onto the history entry itself. The
                        // objects in the list from GetHistory therefore hold the larger units
                        // afterwards.
                        if (actRow.Wert.AktEinheit.Kategorie.ID ==
                            WindowsControlLibrary.EinheitKategorie.Zeit.ID)
                        {
                            // Time values are moved into a larger unit before formatting, so long
                            // durations do not print as large second or minute counts.
                            actRow.Wert = InGrößereEinheit(actRow.Wert);
                            actRow.Istmenge = InGrößereEinheit(actRow.Istmenge);
                            actRow.Sollmenge = InGrößereEinheit(actRow.Sollmenge);
                        }

                        // Each row stores the order ID, which is the child key of the
                        // Auftrag-Histroie relation.
                        newRow[dcHistAuftrAID] = feAuftrag.ID;

                        newRow[dcHistTypNr] = actRow.PositionsNummerText;
                        newRow[dcHistBez] = actRow.PositionsName;
                        newRow[dcHistState] = actRow.Status.Bezeichnung;
                        newRow[dcHistAku] = actRow.ArbeitskraftName;
                        newRow[dcHistMaschine] = actRow.Maschinenbezeichung;
                        newRow[dcHistEingetragenAm] = actRow.EingetragenAm.Date.ToString();
                       
                        // The value column is always written, even if all of the optional BDE
                        // quantity flags are off.
                        newRow[dcHistWert] = actRow.Wert.ToString(formatstring);
                        // Each of the following option bits controls one column on its own. With
                        // BDEHistorie set but BDESoll not set, for example, the Sollmenge column
                        // stays DBNull in every row.
                        if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.BDESoll) != 0
                            && actRow.Sollmenge != null)
                            newRow[dcHistSollmenge] = actRow.Sollmenge.ToString(formatstring);
                        if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.BDEIst) != 0
                            && actRow.Istmenge != null)
                            newRow[dcHistIstmenge] = actRow.Istmenge.ToString(formatstring);
                        if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.BDEAuss) != 0
                            && actRow.Ausschuss != null)
                            newRow[dcHistAusschuss] = actRow.Ausschuss.ToString(formatstring);
                        if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.BDENach) != 0
                            && actRow.Nacharbeit != null)
                            newRow[dcHistNacharbeit] = actRow.Nacharbeit.ToString(formatstring);
                        if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.BDEMehr) != 0
                            && actRow.Mehrarbeit != null)
                            newRow[dcHistMehrarbeit] = actRow.Mehrarbeit.ToString(formatstring);
                        // With BDEDiff set, the column is always given a value: the computed
                        // difference, or an empty string when a quantity or unit is missing or the
                        // unit categories differ.
                        if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.BDEDiff) != 0)
                        {
                            if (actRow.Istmenge != null && actRow.Istmenge.AktEinheit != null
                                && actRow.Sollmenge != null && actRow.Sollmenge.AktEinheit != null)
                            {
                                if (actRow.Istmenge.AktEinheit.Kategorie ==
                                    actRow.Sollmenge.AktEinheit.Kategorie)
                                {
                                    // Here the difference is target minus actual, the opposite of
                                    // the customer table. A target of 50 and an actual of 45 print
                                    // as 5.
                                    WertEinheit differenz =
                                        actRow.Sollmenge - actRow.Istmenge;
                                    // The difference gets the same step-up to a larger unit as the
                                    // values it was computed from.
                                    if (differenz.AktEinheit.Kategorie.ID ==
                                        WindowsControlLibrary.EinheitKategorie.Zeit.ID)
                                    {
                                        differenz = InGrößereEinheit(differenz);
                                    }
                                    newRow[dcHistDif] = differenz.ToString(formatstring);
                                }
                                else
                                {
                                    newRow[dcHistDif] = "";
                                }
                            }
                            else
                            {
                                newRow[dcHistDif] = "";
                            }
                        }
                        // The row is only buffered here. Whether it reaches the table depends on
                        // how its group ends.
                        args.Add(newRow);
                    }
                }
                // The last group never reaches a group change inside the loop, so it is checked
                // and added here.
                if (fapCheck && akCheck && maCheck)
                {
                    // The final group does not toggle the shading, because no further rows follow
                    // it.
                    foreach (DataRow dataRow in args)
                    {
                        dt.Rows.Add(dataRow);
                    }
                }

            }

            return dt;
        }

        /// <summary>
        /// Tabelle für die Textfelder im Fertigungsauftrag erzeugen. Diese sind im Falle von Arbeitsgang, Langtext und technischer Textmartix => Auftrag-Arbeitsgänge!
        /// </summary>
        /// <param name="feAuftrag">Der Fertigungsauftrag</param>
        /// <returns>Datatable des Fertigungsauftrags mit den Textfeldern</returns>
        private static DataTable TextfelderInDataTable(Fertigungsauftrag feAuftrag)
        {
            // The table is named "Arbeitsgang", which is the name AlleTablesDrucken uses for the
            // Auftrag-Arbeitsgänge relation. The column names below are used exactly as they are
            // spelled.
            var dt = new DataTable("Arbeitsgang");

            // Felder der neuen Datatable
            DataColumn dcAGktyp = new DataColumn(("Art"), typeof(string));
            DataColumn dcAGMenge = new DataColumn(("Menge"), typeof(string));
            DataColumn dcAGPos = new DataColumn(("Positionsnr"), typeof(string));
            DataColumn dcAGBez = new DataColumn(("Bezeichung"), typeof(string));
            DataColumn dcAGTa = new DataColumn((LohnTA), typeof(string));
            DataColumn dcAGTs = new DataColumn((LohnTS), typeof(string));
            DataColumn dcAGKurztext = new DataColumn(("Kurztext"), typeof(string));
            DataColumn dcAGLangtext = new DataColumn(("Langtest"), typeof(string));
            // AuftragID is the child key of Auftrag-Arbeitsgänge, and every row written here
            // stores the order's ID.
            DataColumn dcAGID = new DataColumn(("AuftragID"), typeof(int));

            DataColumn dcAGSollmenge = new DataColumn(("Sollmenge"), typeof(string));
            DataColumn dcAGIstmenge = new DataColumn(("Istmenge"), typeof(string));
            DataColumn dcAGAusschuss = new DataColumn((LohnAusschuss), typeof(string));
            DataColumn dcAGNacharbeit = new DataColumn(("Nacharbeit"), typeof(string));
            DataColumn dcAGDiff = new DataColumn(("Differenz"), typeof(string));

            // Spalten der Tabelle hinzufügen
            dt.Columns.Add(dcAGktyp);
            dt.Columns.Add(dcAGMenge);
            dt.Columns.Add(dcAGPos);
            dt.Columns.Add(dcAGBez);
            dt.Columns.Add(dcAGTa);
            dt.Columns.Add(dcAGTs);
            dt.Columns.Add(dcAGKurztext);
            dt.Columns.Add(dcAGLangtext);
            dt.Columns.Add(dcAGID);

            // The columns are added in a different order than they are declared. Values are set
            // through the column objects, so the order only affects how the table lists its
            // columns.
            dt.Columns.Add(dcAGSollmenge);
            dt.Columns.Add(dcAGIstmenge);
            dt.Columns.Add(dcAGDiff);
            dt.Columns.Add(dcAGAusschuss);
            dt.Columns.Add(dcAGNacharbeit);

            // The sort changes the order's own subposition list, so the list stays in this order
            // after printing. A list with fewer than two entries is left alone.
            if (feAuftrag.HauptPosition.UnterPositionen != null &&
                feAuftrag.HauptPosition.UnterPositionen.Count >= 2)
            {
                feAuftrag.HauptPosition.UnterPositionen.Sort(
                    new PPS.FertigungsauftragsMatrix.FertigungsauftragsPositionComparer());
            }

            // Without the Arbeitsgang option the table has no rows at all, and no deleted
            // operations are listed either.
            if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.Arbeitsgang) != 0)
            {
                // Deleted operations are walked as a second pass only when AGgelöscht is set. The
                // limit is either 1 or 2, so when AGgelöscht is not set only the visible operations
                // are listed.
                int limit = (feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.AGgelöscht) != 0
                    ? 2
                    : 1;

                for (int l = 0; l < limit; l++)
                {
                    // The first pass reads the visible subpositions and the second pass reads the
                    // hidden ones, which are the deleted operations.
                    ArrayList list = l == 0
                        ? feAuftrag.HauptPosition.UnterPositionen
                        : feAuftrag.HauptPosition.VerdeckteUnterPositionen;
                    foreach (FertigungsauftragPosition fePos in list)
                    {
                        // Only operations create a top row. A top-level subposition of any other
                        // type is skipped together with its own subpositions.
                        if (fePos.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang)
                        {
                            PPS.Planung.Arbeitsgänge.Arbeitsgang ag = null;
                            DataRow topRow = dt.NewRow();
                            WertEinheit sollMenge = fePos.SollMenge;

                            // A visible operation takes its quantity and name from the
                            // technology's operation. A hidden one reads them from the stored data
                            // of the deleted position, and ag stays null for it.
                            if (!fePos.IsHidden)
                            {
                                ag = fePos.TechPosition.Arbeitsgang;

                                topRow[dcAGMenge] = ag.Bearbeitungsmenge.ToString(formatstring);
                                topRow[dcAGBez] = ag.Bezeichnung;
                            }
                            else
                            {
                                var wert = fePos.SollMenge;
                                // For hidden positions the printed quantity is taken before the
                                // division. The target quantity is then divided by MengeAGSoll,
                                // and that divided value is what the target column shows.
                                if (fePos.MengeAGSoll > 0)
                                    sollMenge = fePos.SollMenge / fePos.MengeAGSoll;
                                // For example, with a target of 100 and MengeAGSoll of 4 the
                                // quantity column prints 100 and the target column prints 25.
                                topRow[dcAGMenge] = wert.ToString(formatstring);
                                topRow[dcAGBez] = fePos.GelöschteFAPDaten.Bezeichnung1;
                            }

                            topRow[dcAGID] = feAuftrag.ID;
                            topRow[dcAGktyp] = PPS.Planung.Technologien.PositionsTyp.Arbeitsgang.Bezeichnung;
                            topRow[dcAGPos] = fePos.PositionsNummerText;

                            if (sollMenge != null)
                                topRow[dcAGSollmenge] = sollMenge.ToString(formatstring);
                            if (fePos.IstMenge != null)
                                topRow[dcAGIstmenge] = fePos.IstMenge.ToString(formatstring);
                            // The difference is target minus actual and is written only when both
                            // units share a category. A target of 25 pieces with 20 pieces done
                            // prints 5.
                            if (sollMenge.AktEinheit.Kategorie == fePos.IstMenge.AktEinheit.Kategorie)
                            {
                                WertEinheit diff = sollMenge - fePos.IstMenge;
                                topRow[dcAGDiff] = diff.ToString(formatstring);
                            }
                            if (fePos.Ausschuss != null)
                                topRow[dcAGAusschuss] = fePos.Ausschuss.ToString(formatstring);
                            if (fePos.Nacharbeit != null)
                                topRow[dcAGNacharbeit] = fePos.Nacharbeit.ToString(formatstring);

                            // When the AGTA option is set, a visible operation prints its TA or an
                            // empty string. A deleted one gets a value built from its stored
                            // seconds through MinimierteZeitEinheit.
                            if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.AGTA) != 0)
                            {
                                if (ag == null)
                                {
                                    topRow[dcAGTa] = 
                                        WertEinheit.MinimierteZeitEinheit(fePos.GelöschteFAPDaten.ELTA_InSekunden).ToString(formatstring);
                                }
                                else
                                {
                                    if (ag.Eigenleistung.Zeitobjekt.TA != null)
                                    {
                                        topRow[dcAGTa] = ag.Eigenleistung.Zeitobjekt.TA.ToString(formatstring);
                                    }
                                    else topRow[dcAGTa] = "";
                                }
                            }
                            if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.AGTS) != 0)
                            {
                                if (ag == null)
                                {
                                    // For deleted operations, the larger of the labour and machine
                                    // piece times is shown as TS.
                                    var maxTs = Math.Max(fePos.GelöschteFAPDaten.ELTSBearb_InSekunden, fePos.GelöschteFAPDaten.ELTSMasch_InSekunden);
                                    topRow[dcAGTs] = WertEinheit.MinimierteZeitEinheit(maxTs).ToString(formatstring);
                                }
                                else
                                {
                                    // When both labour and machine times exist, the machine time
                                    // is written second and replaces the labour time in the TS
                                    // column.
                                    if (ag.Eigenleistung.Zeitobjekt.TSLohn != null)
                                    {
                                        topRow[dcAGTs] = ag.Eigenleistung.Zeitobjekt.TSLohn.ToString(formatstring);
                                    }
                                    if (ag.Eigenleistung.Zeitobjekt.TSMasch != null)
                                    {
                                        topRow[dcAGTs] = ag.Eigenleistung.Zeitobjekt.TSMasch.ToString(formatstring);
                                    }
                                }
                                
                            }
                            // For deleted operations an empty short text leaves the column DBNull.
                            // For visible ones the test reads the operation's remark, while the
                            // text written comes from the technology position's remark.
                            if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.AGKurztext) != 0)
                            {
                                if (ag == null)
                                {
                                    var txt = fePos.GelöschteFAPDaten.KurzText.ConvertToTextIfNot();
                                    if (txt != string.Empty)
                                    {
                                        topRow[dcAGKurztext] = txt;
                                    }
                                }
                                else
                                {
                                    if (ag.Bemerkung != null)
                                    {
                                        topRow[dcAGKurztext] =
                                            fePos.TechPosition.Bemerkung.ConvertToTextIfNot();
                                    }
                                }
                            }
                            // The long text is only printed for visible operations. Deleted ones
                            // have no ag, so their column stays empty.
                            if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.AGLangtext) != 0
                                && ag != null && ag.Langtext != null)
                                topRow[dcAGLangtext] = fePos.TechPosition.Langtext;

                            // The operation row is added before its subrows, so in the table each
                            // operation appears directly above its materials, assemblies and
                            // resources.
                            dt.Rows.Add(topRow);

                            // As with the main list, these sorts change the position's own lists.
                            if (fePos.UnterPositionen != null && fePos.UnterPositionen.Count >= 2)
                            {
                                fePos.UnterPositionen.Sort(
                                    new PPS.FertigungsauftragsMatrix.FertigungsauftragsPositionComparer());
                            }
                            if (fePos.VerdeckteUnterPositionen != null && fePos.VerdeckteUnterPositionen.Count >= 2)
                            {
                                fePos.VerdeckteUnterPositionen.Sort(new PPS.FertigungsauftragsMatrix.FertigungsauftragsPositionComparer());
                            }
                            // The visible subpositions come first and the hidden ones after them,
                            // each list sorted separately before they are combined.
                            ArrayList first = (ArrayList)fePos.UnterPositionen.Clone();
                            first.AddRange(fePos.VerdeckteUnterPositionen);
                            foreach (FertigungsauftragPosition en in first)
                            {
                                // Null entries in either list are skipped and produce no row.
                                if (en != null)
                                {
                                    DataRow row = dt.NewRow();

                                    row[dcAGID] = feAuftrag.ID;
                                    // The prefix marks the row as a subrow of the operation above
                                    // it, followed by the type's text.
                                    row[dcAGktyp] = " --| " + en.Typ.ToString();

                                    row[dcAGBez] = en.Bezeichnung;
                                    // A hidden material or assembly shows the translated word
                                    // "gelöscht" instead of a position number. Other hidden types
                                    // leave the position column empty, and every hidden subrow has
                                    // an empty quantity.
                                    if (en.IsHidden)
                                    {
                                        if (en.Typ == PPS.Planung.Technologien.PositionsTyp.Material ||
                                            en.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie)
                                        {
                                            row[dcAGPos] = Sprachtools.Translate("gelöscht");
                                        }
                                        row[dcAGMenge] = string.Empty;
                                    }
                                    else
                                    {
                                        row[dcAGPos] = en.PositionsNummerText;
                                        row[dcAGMenge] = en.SollMenge.ToString(formatstring);
                                    }
                                    // The quantity columns are filled only for material and
                                    // assembly subrows. Resource subrows get none of them.
                                    if (en.Typ == PPS.Planung.Technologien.PositionsTyp.Material ||
                                        en.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie)
                                    {
                                        if (!en.IsHidden && en.SollMenge != null)
                                            row[dcAGSollmenge] = en.SollMenge.ToString(formatstring);

                                        if (en.IstMenge != null)
                                            row[dcAGIstmenge] = en.IstMenge.ToString(formatstring);

                                        // Hidden subrows never get a difference, because their
                                        // target quantity is not printed either.
                                        if (!en.IsHidden && en.SollMenge.AktEinheit.Kategorie == en.IstMenge.AktEinheit.Kategorie)
                                        {
                                            WertEinheit diff = en.SollMenge - en.IstMenge;
                                            row[dcAGDiff] = diff.ToString(formatstring);
                                        }

                                        if (en.Ausschuss != null)
                                            row[dcAGAusschuss] = en.Ausschuss.ToString(formatstring);

                                        if (en.Nacharbeit != null)
                                            row[dcAGNacharbeit] = en.Nacharbeit.ToString(formatstring);
                                    }
                                    // The time columns of a subrow repeat the values of its parent
                                    // operation. Subrows of a deleted operation (ag is null) get
                                    // no times and no short text.
                                    if (ag != null)
                                    {
                                        if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.AGTA) != 0)
                                        {
                                            if (ag.Eigenleistung.Zeitobjekt.TA != null)
                                            {
                                                row[dcAGTa] = ag.Eigenleistung.Zeitobjekt.TA.ToString(formatstring);
                                            }
                                            else row[dcAGTa] = "";
                                        }
                                        if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.AGTS) != 0)
                                        {
                                            if (ag.Eigenleistung.Zeitobjekt.TSLohn != null)
                                            {
                                                row[dcAGTs] = ag.Eigenleistung.Zeitobjekt.TSLohn.ToString(formatstring);
                                            }
                                            if (ag.Eigenleistung.Zeitobjekt.TSMasch != null)
                                            {
                                                row[dcAGTs] = ag.Eigenleistung.Zeitobjekt.TSMasch.ToString(formatstring);
                                            }
                                        }
                                        if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.AGKurztext) != 0
                                            && en.TechPosition != null)
                                        {
                                            // A material or assembly subrow is matched to its
                                            // technology entry through the assignment ID, and the
                                            // first matching entry supplies the short text. Any
                                            // other type is treated as a resource.
                                            if (en.Typ == PPS.Planung.Technologien.PositionsTyp.Material
                                                && en.TechPosition.MaterialCollection.Count > 0)
                                            {
                                                foreach (PPS.Planung.Technologien.MaterialPosition mpos in en.TechPosition.MaterialCollection)
                                                {
                                                    if (mpos.MatZuOrdnungID == en.TechPosMatZuordnungID)
                                                    {
                                                        row[dcAGKurztext] = mpos.Bemerkung.ConvertToTextIfNot();
                                                        break;
                                                    }
                                                }
                                            }
                                            else if (en.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie
                                                && en.TechPosition.BaugruppenCollection.Count > 0)
                                            {
                                                foreach (PPS.Planung.Technologien.BaugruppenPosition bpos in en.TechPosition.BaugruppenCollection)
                                                {
                                                    if (bpos.MatZuOrdnungID == en.TechPosMatZuordnungID)
                                                    {
                                                        row[dcAGKurztext] = bpos.Bemerkung.ConvertToTextIfNot();
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            { // Ressource
                                                // Resources are matched to the operation by name.
                                                // The operation is loaded again by ID here, and the
                                                // first resource with the same designation supplies
                                                // the short text.
                                                PPS.Planung.Arbeitsgänge.Arbeitsgang agNew = new PPS.Planung.Arbeitsgänge.Arbeitsgang(ag.ArbeitsgangId);
                                                for (int x = 0; x < agNew.Eigenleistung.Ressourcen.Count; x++)
                                                {
                                                    PPS.Planung.Arbeitsgänge.EigenleistungRessourcen actRess = agNew.Eigenleistung.Ressourcen[x] as PPS.Planung.Arbeitsgänge.EigenleistungRessourcen;
                                                    if (actRess != null && actRess.Ressource != null && actRess.Ressource.Bezeichnung == en.Bezeichnung)
                                                    {
                                                        row[dcAGKurztext] = actRess.KurzText.ConvertToTextIfNot();
                                                        break;
                                                    }
                                                }

                                            }
                                        }
                                    }
                                    // Langtext ist nicht vorhanden.
                                    row[dcAGLangtext] = "";

                                    dt.Rows.Add(row);
                                }
                            }
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Tabelle für die Auftragsdaten im Fertigungsauftrag erzeugen
        /// </summary>
        /// <param name="feAuftrag">Der aktuelle Fertigungsauftrag</param>
        private static System.Data.DataTable AuftragInDataTable(Fertigungsauftrag feAuftrag)
        {
            // The table has a single row that holds the order head: numbers, quantities,
            // technology, article, delivery and text fields.
            PPS.Planung.Technologien.Technologie originalTech = feAuftrag.Technologie;

            DataTable dt = new DataTable(AuftragTabelle);

            // Felder der neuen Datatable
            DataColumn dcAuftragID = new DataColumn(AuftragID, typeof(int));
            DataColumn dcAuftragNr = new DataColumn(AuftragNummer, typeof(string));
            DataColumn dcAuftragBarcode = new DataColumn(AuftragBarcode, typeof(string));
            DataColumn dcAuftragTechNr = new DataColumn(AuftragTechNummer, typeof(string));
            DataColumn dcAuftragTechBez = new DataColumn(AuftragTechBezeichnung, typeof(string));

            // The target and additional quantities are split into a number column and a unit
            // column. The material table stores its quantities the same way.
            DataColumn dcAuftragSM = new DataColumn(AuftragSollmenge, typeof(decimal));
            DataColumn dcAuftragSMWE = new DataColumn(AuftragSollmengeWE, typeof(string));
            DataColumn dcAuftragZM = new DataColumn(AuftragZusatzmenge, typeof(decimal));
            DataColumn dcAuftragZMWE = new DataColumn(AuftragZusatzmengeWE, typeof(string));

            DataColumn dcAuftragKundennr = new DataColumn(AuftragKundennr, typeof(string));
            DataColumn dcAuftragKundenBez = new DataColumn(AuftragKundenBez, typeof(string));

            DataColumn dcAuftragFirmenBez1 = new DataColumn(AuftragFirmenBez1, typeof(string));
            DataColumn dcAuftragFirmenBez2 = new DataColumn(AuftragFirmenBez2, typeof(string));
            DataColumn dcAuftragFirmenStrasse = new DataColumn(AuftragFirmenStraße, typeof(string));
            DataColumn dcAuftragFirmenStadt = new DataColumn(AuftragFirmenStadt, typeof(string));
            DataColumn dcAuftragDatum = new DataColumn(AuftragErstelltAm, typeof(string));
            DataColumn dcAuftragTelefon = new DataColumn(AuftragTelefon, typeof(string));
            DataColumn dcAuftragTelefax = new DataColumn(AuftragTelefax, typeof(string));
            DataColumn dcAuftragUser = new DataColumn("User", typeof(string));
            DataColumn dcAuftragTermin = new DataColumn("Termin", typeof(DateTime));
            DataColumn dcAuftragTechBarcode = new DataColumn("TechBarcode", typeof(string));
            DataColumn dcAuftragFaBarcode = new DataColumn("FaBarcode", typeof(string));
            DataColumn dcAuftragLieferDatum = new DataColumn("LieferDatum", typeof(DateTime));
            DataColumn dcAuftragArtNr = new DataColumn("ArtNummer", typeof(string));
            DataColumn dcAuftragArtNr2 = new DataColumn("ArtNummer2", typeof(string));
            DataColumn dcAuftragArtBez1 = new DataColumn("ArtBez1", typeof(string));
            DataColumn dcAuftragArtBez2 = new DataColumn("ArtBez2", typeof(string));
            DataColumn dcAuftragWaWiAuftrNr = new DataColumn("AuftragWaWiAuftrNr", typeof(string));
            DataColumn dcFeLangtext = new DataColumn("feLangtext", typeof(string));
            DataColumn dcTechLangtext = new DataColumn("TechLangtext", typeof(string));
            DataColumn dcTechKurztext = new DataColumn("TechBemerkung", typeof(string));
            DataColumn dcAuftragZeichnungsNr = new DataColumn(AuftragZeichnungsNr, typeof(string));
            DataColumn dcAuftragZeichnungsNrVersion = new DataColumn(AuftragZeichnungsNrVersion, typeof(string));
            DataColumn dcAuftragZeichnungsNrVom = new DataColumn(AuftragZeichnungsNrVom, typeof(DateTime));
            DataColumn dcAuftragKW = new DataColumn("KW", typeof(string));
            DataColumn dcAuftragEingelagert = new DataColumn("Eingelagert", typeof(string));
            DataColumn dcAuftragIstmenge = new DataColumn("Istmenge", typeof(string));

            // Spalten der Tabelle hinzufügen
            dt.Columns.Add(dcAuftragID);
            dt.Columns.Add(dcAuftragNr);
            dt.Columns.Add(dcAuftragBarcode);
            dt.Columns.Add(dcAuftragTechNr);
            dt.Columns.Add(dcAuftragTechBez);

            dt.Columns.Add(dcAuftragSM);
            dt.Columns.Add(dcAuftragSMWE);
            dt.Columns.Add(dcAuftragZM);
            dt.Columns.Add(dcAuftragZMWE);

            dt.Columns.Add(dcAuftragKundennr);
            dt.Columns.Add(dcAuftragKundenBez);

            dt.Columns.Add(dcAuftragFirmenBez1);
            dt.Columns.Add(dcAuftragFirmenBez2);
            dt.Columns.Add(dcAuftragFirmenStrasse);
            dt.Columns.Add(dcAuftragFirmenStadt);
            dt.Columns.Add(dcAuftragDatum);
            dt.Columns.Add(dcAuftragTelefon);
            dt.Columns.Add(dcAuftragTelefax);
            dt.Columns.Add(dcAuftragUser);
            dt.Columns.Add(dcAuftragTermin);
            dt.Columns.Add(dcAuftragTechBarcode);
            dt.Columns.Add(dcAuftragFaBarcode);
            dt.Columns.Add(dcAuftragArtNr);
            dt.Columns.Add(dcAuftragArtNr2);
            dt.Columns.Add(dcAuftragWaWiAuftrNr);
            dt.Columns.Add(dcAuftragLieferDatum);
            dt.Columns.Add(dcTechKurztext);
            dt.Columns.Add(dcAuftragZeichnungsNr);
            dt.Columns.Add(dcAuftragZeichnungsNrVersion);
            dt.Columns.Add(dcAuftragZeichnungsNrVom);
            dt.Columns.Add(dcFeLangtext);
            dt.Columns.Add(dcTechLangtext);
            dt.Columns.Add(dcAuftragKW);
            dt.Columns.Add(dcAuftragEingelagert);
            dt.Columns.Add(dcAuftragIstmenge);
            dt.Columns.Add(dcAuftragArtBez1);
            dt.Columns.Add(dcAuftragArtBez2);

            //Hauptdatentabelle mit Sollmenge,Zusatzmenge,Nummer,Bezeichnung und Firmendaten
            string format = formatstring;
            // Only this one row is ever added. Every relation in AlleTablesDrucken uses it as the
            // parent.
            DataRow row = dt.NewRow();
            row[dcAuftragID] = feAuftrag.ID;
            // The barcode is the enum name followed by the order ID. Scanners that read it depend
            // on this exact concatenation.
            row[dcAuftragBarcode] = ((WindowsControlLibrary.BarcodeEnum.PPS_FEAuftragLohn).ToString())
                    + feAuftrag.ID;
            // The order number is the kind's abbreviation, a space and the number, so abbreviation
            // "FA" and number 123 give "FA 123".
            row[dcAuftragNr] = feAuftrag.Art.Kürzel + " " + feAuftrag.AuftragNummer;
            row[dcAuftragSM] = feAuftrag.Sollmenge.Wert.ToString(format);
            row[dcAuftragSMWE] = feAuftrag.Sollmenge.AktEinheit.ToString();
            row[dcAuftragZM] = feAuftrag.Zusatzmenge.Wert.ToString(format);
            row[dcAuftragZMWE] = feAuftrag.Zusatzmenge.AktEinheit.ToString();
            row[dcAuftragDatum] = feAuftrag.AngelegtAm.Date.ToShortDateString();
            row[dcAuftragUser] = Benutzerverwaltung.User.Current.VollName;
            // FaBarcode holds the bare order ID, while AuftragBarcode carries the enum name before
            // it.
            row[dcAuftragFaBarcode] = feAuftrag.ID;
            if (originalTech != null)
            {
                // TechBarcode is the technology's ID, and it falls back to "0" when there is no
                // technology.
                row[dcAuftragTechBarcode] = originalTech.ID;
                row[dcAuftragTechBez] = originalTech.Bezeichnung;
                row[dcAuftragTechNr] = originalTech.TechnologieNummer;
            }
            else
            {
                // A missing technology only shows a message. The row is still filled with empty
                // values and printing continues.
                MessageBox.Show(FenvitoBaseForm.MainWindow, Sprachtools.Translate("Die übergebene Technologie des Fertigungsauftrags hat den Wert 'null'."), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                row[dcAuftragTechBarcode] = "0";
                row[dcAuftragTechBez] = "";
                row[dcAuftragTechNr] = "";
            }
            // The Eingelagert option controls both the actual quantity and the stored quantity of
            // the main position.
            if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.Eingelagert) != 0
                && feAuftrag.HauptPosition != null)
            {
                if (feAuftrag.HauptPosition.IstMenge != null)
                    row[dcAuftragIstmenge] = feAuftrag.HauptPosition.IstMenge.ToString(formatstring);
                if (feAuftrag.HauptPosition.Eingelagert != null)
                    row[dcAuftragEingelagert] =
                        feAuftrag.HauptPosition.Eingelagert.ToString(formatstring);
            }

            // The drawing number comes from the order. Its version and version date come from the
            // technology's base article, and they stay empty when there is none.
            row[dcAuftragZeichnungsNr] = feAuftrag.ZeichnungsNummer;

            if (originalTech != null && originalTech.BasisArtikel != null)
            {
                if (originalTech.BasisArtikel.Version != null)
                    row[dcAuftragZeichnungsNrVersion] = originalTech.BasisArtikel.Version;
                if (originalTech.BasisArtikel.VersionVon != null)
                {
                    row[dcAuftragZeichnungsNrVom] = originalTech.BasisArtikel.VersionVon.Date;
                }
                if (originalTech.BasisArtikel.DefaultVariante != null)
                {
                    row[dcAuftragArtNr] = originalTech.BasisArtikel.DefaultVariante.Artikelnummer;
                    row[dcAuftragArtNr2] = originalTech.BasisArtikel.DefaultVariante.Artikelnummer2;
                    row[dcAuftragArtBez1] = originalTech.BasisArtikel.DefaultVariante.Bezeichnung;
                    row[dcAuftragArtBez2] = originalTech.BasisArtikel.DefaultVariante.Beschreibung;
                }
            }

            // The due date fills both the Termin column and the calendar week column.
            if (feAuftrag.WunschFertig != null)
            {
                row[dcAuftragTermin] = feAuftrag.WunschFertig.Date;

                System.Globalization.Calendar cal =
                    System.Globalization.CultureInfo.CurrentCulture.Calendar;

                // The calendar week follows the current culture's week rule and first day of week,
                // so the same date can print a different week on machines with other cultures.
                int kw = cal.GetWeekOfYear(
                    feAuftrag.WunschFertig.Date,
                    System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.CalendarWeekRule,
                    System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);

                if (kw > 0)
                    row[dcAuftragKW] = kw;
            }

           

            // Orders derived from another order print the root order's document assignments
            // instead of their own.
            if (feAuftrag.rootID > 0)
            {
                // Die Belegzuordnungen des Ursprungsauftrags verwenden
                BelegZuordnungCollection rootBelegColl = BelegZuordnungCollection.GetBelegzuordnungenByFeAUID(feAuftrag.rootID);

                // DataRow is a reference type, so the helper writes into this same row whether or
                // not it is passed by ref.
                WaWiDaten_Ermitteln(rootBelegColl, dcAuftragKundennr, dcAuftragKundenBez, dcAuftragWaWiAuftrNr, dcAuftragLieferDatum, ref row);
            }
            else
            {
                WaWiDaten_Ermitteln(feAuftrag.BelegZuordnungCollection, dcAuftragKundennr, dcAuftragKundenBez, dcAuftragWaWiAuftrNr, dcAuftragLieferDatum, ref row);
            }

            // Every text is taken in the current user's base language and only when its option bit
            // is set and at least one text exists. Note that the Bemerkungen option controls the
            // technology long text.
            if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.FALangtext) != 0
                && feAuftrag.LangText != null && feAuftrag.LangText.Texte.Count > 0)
                row[dcFeLangtext] = feAuftrag.LangText[Benutzerverwaltung.User.Current.Sprache.BasisSprachID].ToString();
            if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.Bemerkungen) != 0
                && feAuftrag.Technologie != null && feAuftrag.Technologie.LangBeschreibung != null
                && feAuftrag.Technologie.LangBeschreibung.Texte.Count > 0)
                row[dcTechLangtext] = feAuftrag.Technologie.LangBeschreibung[Benutzerverwaltung.User.Current.Sprache.BasisSprachID].ToString();
            if ((feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.TechKurztext) != 0
                && feAuftrag.Technologie != null && feAuftrag.Technologie.KurzBeschreibung != null
                && feAuftrag.Technologie.KurzBeschreibung.Texte.Count > 0)
                row[dcTechKurztext] =
                    feAuftrag.Technologie.KurzBeschreibung[Benutzerverwaltung.User.Current.Sprache.BasisSprachID].ToString();
            // The row is added only after all fields are set, so the table never holds a partly
            // filled row.
            dt.Rows.Add(row);

            return dt;
        }

        /// <summary>
        /// The customer number, customer name and document number of all assignments are joined
        /// into single text columns, and the earliest delivery date is kept. A null or empty
        /// collection leaves all four columns DBNull.
        /// </summary>
        private static void WaWiDaten_Ermitteln(BelegZuordnungCollection BelegZuoColl, DataColumn dcAuftragKundennr, DataColumn dcAuftragKundenBez, DataColumn dcAuftragWaWiAuftrNr, DataColumn dcLieferDatum, ref DataRow row)
        {
            if (BelegZuoColl != null && BelegZuoColl.Count != 0)
            {

                // DateTime.MaxValue is the starting value, so any real delivery date is smaller
                // than it.
                FenvitoDate minFenvitoDate = (FenvitoDate)DateTime.MaxValue.Date;
                for (int actZuo = 0; actZuo < BelegZuoColl.Count; actZuo++)
                {
                    BelegZuordnung actZuordnung = BelegZuoColl[actZuo];

                    //Kundennr anhängen in die eigene Spalte anfügen.
                    row[dcAuftragKundennr] = row[dcAuftragKundennr] + actZuordnung.KundenNummer.ToString();

                    //Kundenbezeichnung anhängen in die eigene Spalte anfügen.
                    row[dcAuftragKundenBez] = row[dcAuftragKundenBez] + actZuordnung.KundenBez;

                    //WaWIAuftragsnr anhängen in die eigene Spalte anfügen.
                    row[dcAuftragWaWiAuftrNr] = row[dcAuftragWaWiAuftrNr] + actZuordnung.BelegNummer.ToString();

                    //Wenn noch nicht das letzte Element ein ", " anhängen
                    if (actZuo + 1 < BelegZuoColl.Count)
                    {
                        //Kundennr anhängen in die eigene Spalte anfügen.
                        row[dcAuftragKundennr] = row[dcAuftragKundennr] + ", ";

                        //Kundenbezeichnung anhängen in die eigene Spalte anfügen.
                        row[dcAuftragKundenBez] = row[dcAuftragKundenBez] + "" + ", ";

                        //WaWIAuftragsnr anhängen in die eigene Spalte anfügen.
                        row[dcAuftragWaWiAuftrNr] = row[dcAuftragWaWiAuftrNr] + ", ";

                    }

                    // Keeps the earliest delivery date across all assignments. DateTime.MaxValue
                    // acts as "none found", and the column stays empty if no assignment has a
                    // date.
                    if (actZuordnung.AngebotLieferFrist != null && actZuordnung.AngebotLieferFrist < minFenvitoDate)
                    {
                        minFenvitoDate = (FenvitoDate)actZuordnung.AngebotLieferFrist.Date;
                    }
                }

                FenvitoDate liefDatum = minFenvitoDate;
                //Minimum LieferTermin setzen
                if (liefDatum < (FenvitoDate)DateTime.MaxValue.Date)
                    row[dcLieferDatum] = liefDatum.Date;
            }
        }

        /// <summary>
        /// Datentabelle für die einzelnen Positionsdaten im Fertigungsauftrag erzeugen. 
        /// </summary>
        /// <remarks>
        /// Diese Tabelle enthält: Materialien und/oder Baugruppen.
        /// </remarks>
        /// <param name="feAuftrag">Der aktuelle Fertigungsauftrag</param>
        /// <param name="positionen">Die  im Fertigungsauftrag angegebenen
        /// Technologiepositionen.</param>
        /// <returns>Die erzeugte Datatable des Fertigungsauftrags</returns>
        private static DataTable MaterialienInDataTablePositionen(Fertigungsauftrag feAuftrag, ArrayList positionen)
        {
            // The table gets one row per position passed in. Operations and materials share the
            // same columns.
            DataTable dt = new DataTable(MaterialTabelle);

            // Felder der neuen Datatable
            DataColumn dcMatID = new DataColumn(MatID, typeof(int));
            DataColumn dcMatFAPID = new DataColumn(MatFAPID, typeof(int));
            DataColumn dcMatAuftragID = new DataColumn(MatAuftragID, typeof(int));
            DataColumn dcMatNr = new DataColumn(MatNummer, typeof(string));
            DataColumn dcMatPosNr = new DataColumn(MatPosNr, typeof(string));
            DataColumn dcMatBez = new DataColumn(MatBezeichnung, typeof(string));
            DataColumn dcMatArt = new DataColumn(MatArt, typeof(string));
            DataColumn dcMatSM = new DataColumn(MatSollmenge, typeof(decimal));
            DataColumn dcMatSMWE = new DataColumn(MatSollmengeWE, typeof(string));
            DataColumn dcMatLieferant = new DataColumn(MatLieferant, typeof(string));
            DataColumn dcMatLager = new DataColumn(MatLagerbereich, typeof(string));
            DataColumn dcMatBarcode = new DataColumn("MatBarcode", typeof(string));
            DataColumn dcMatArbeitsGangID = new DataColumn(MatArbeitsgangID, typeof(int));
            DataColumn dcMatAGBemerkung = new DataColumn(MatAGBemerkung, typeof(string));
            DataColumn dcMatTa = new DataColumn(MatTA, typeof(decimal));
            DataColumn dcMatTaWE = new DataColumn(MatTAWE, typeof(string));
            DataColumn dcMatTsLohn = new DataColumn(MatTSLohn, typeof(decimal));
            DataColumn dcMatTsLohnWE = new DataColumn(MatTSLohnWE, typeof(string));
            DataColumn dcMatTsMasch = new DataColumn(MatTSMasch, typeof(decimal));
            DataColumn dcMatTsMaschWE = new DataColumn(MatTSMaschWE, typeof(string));
            DataColumn dcMatWartezeit = new DataColumn(MatWartezeit, typeof(decimal));
            DataColumn dcMatWartezeitWE = new DataColumn(MatWartezeitWE, typeof(string));
            DataColumn dcMatTransportzeit = new DataColumn(MatTransportzeit, typeof(decimal));
            DataColumn dcMatTransportzeitWE = new DataColumn(MatTransportzeitWE, typeof(string));
            DataColumn dcMatKurztext = new DataColumn(MatKurztext, typeof(string));
            DataColumn dcMatZeichnr = new DataColumn("MatZeichnr", typeof(string));
            DataColumn dcMatEigenFremd = new DataColumn(MatEigenFremd, typeof(string));
            DataColumn dcMatBezeichnung2 = new DataColumn(MatBezeichnung2, typeof(string));

            // Spalten der Tabelle hinzufügen
            dt.Columns.Add(dcMatID);
            dt.Columns.Add(dcMatFAPID);
            dt.Columns.Add(dcMatAuftragID);
            dt.Columns.Add(dcMatEigenFremd);
            dt.Columns.Add(dcMatNr);
            dt.Columns.Add(dcMatPosNr);
            dt.Columns.Add(dcMatBez);
            dt.Columns.Add(dcMatBezeichnung2);
            dt.Columns.Add(dcMatArt);
            dt.Columns.Add(dcMatSM);
            dt.Columns.Add(dcMatSMWE);
            dt.Columns.Add(dcMatLieferant);
            dt.Columns.Add(dcMatLager);
            dt.Columns.Add(dcMatBarcode);
            dt.Columns.Add(dcMatArbeitsGangID);
            dt.Columns.Add(dcMatAGBemerkung);
            dt.Columns.Add(dcMatTa);
            dt.Columns.Add(dcMatTaWE);
            dt.Columns.Add(dcMatTsLohn);
            dt.Columns.Add(dcMatTsLohnWE);
            dt.Columns.Add(dcMatTsMasch);
            dt.Columns.Add(dcMatTsMaschWE);
            dt.Columns.Add(dcMatWartezeit);
            dt.Columns.Add(dcMatWartezeitWE);
            dt.Columns.Add(dcMatTransportzeit);
            dt.Columns.Add(dcMatTransportzeitWE);
            dt.Columns.Add(dcMatKurztext);
            dt.Columns.Add(dcMatZeichnr);

            string format = formatstring;

            // The list passed in is sorted in place by the comparer for operations and their
            // subpositions. The rows follow that order.
            if (positionen != null && positionen.Count >= 2)
                positionen.Sort(new PPS.FertigungsauftragsMatrix.FertigungsauftragAGundUnterposComparer());

            foreach (FertigungsauftragPosition actPos in positionen)
            {
                DataRow row = dt.NewRow();

                // Drawing number and short text start as empty strings, so when nothing matches
                // they print as empty text rather than DBNull.
                row[dcMatZeichnr] = "";
                row[dcMatKurztext] = "";
                // The same type test appears twice. The drawing number and texts are filled from
                // the first material entry whose assignment ID matches; if that entry has no
                // drawing number, these fields are skipped.
                if (actPos.Typ == PPS.Planung.Technologien.PositionsTyp.Material &&
                actPos.Typ == PPS.Planung.Technologien.PositionsTyp.Material &&
                actPos.TechPosition.MaterialCollection.Count > 0)
                {
                    foreach (PPS.Planung.Technologien.MaterialPosition matPos in actPos.TechPosition.MaterialCollection)
                    {
                        if (matPos.MatZuOrdnungID == actPos.TechPosMatZuordnungID)
                        {
                            // An entry without an article, base article or drawing number ends the
                            // search, and Bezeichnung2 then stays DBNull.
                            if (matPos.Artikel == null || matPos.Artikel.BasisArtikel == null ||
                                matPos.Artikel.BasisArtikel.Zeichnungsnummer == null)
                                break;
                            row[dcMatZeichnr] = matPos.Artikel.BasisArtikel.Zeichnungsnummer;
                            row[dcMatBezeichnung2] = matPos.Artikel.Beschreibung;
                            row[dcMatKurztext] = matPos.Bemerkung;
                            break;
                        }
                    }
                }

                // Wage fields and material fields share this table, so operation rows and material
                // rows both end up here in the comparer's order.
                row[dcMatID] = actPos.KomponentenID;
                // MA_ID holds the component ID and MAFAP_ID the position ID, while the withdrawal
                // slip's Material table uses MA_ID for the withdrawal line ID.
                row[dcMatFAPID] = actPos.ID;

                // Only operation rows get a barcode: the enum name followed by the component ID.
                if (actPos.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang)
                    row[dcMatBarcode] = ((WindowsControlLibrary.BarcodeEnum.PPS_Arbeitsgang).ToString()) + actPos.KomponentenID;
                row[dcMatAuftragID] = actPos.AuftragID;
                row[dcMatNr] = actPos.KomponentenNummer;
                row[dcMatPosNr] = actPos.PositionsNummerText;
                row[dcMatBez] = actPos.Bezeichnung;
                // Operations are labelled "AG", and every other type uses its ToString text.
                if (actPos.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang)
                    row[dcMatArt] = "AG";
                else
                    row[dcMatArt] = actPos.Typ.ToString();
                // MA_ArbeitsgangID receives the technology position's ID, which is read for every
                // row regardless of type.
                row[dcMatArbeitsGangID] = actPos.TechPosition.ID;
                // The "Bemerkung: " prefix appears only when an operation's remark is not empty.
                // Every other row gets an empty string.
                if (actPos.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang &&
                    actPos.TechPosition.Bemerkung.ConvertToTextIfNot() != "")
                {
                    row[dcMatAGBemerkung] = "Bemerkung: " + actPos.TechPosition.Bemerkung.ConvertToTextIfNot();
                }
                else
                {
                    row[dcMatAGBemerkung] = "";
                }
                row[dcMatSM] = actPos.SollMenge.Wert.ToString(format);
                row[dcMatSMWE] = actPos.SollMenge.AktEinheit.ToString();
                if (actPos.TechPosition != null && actPos.TechPosition.Arbeitsgang != null &&
                    actPos.TechPosition.Arbeitsgang.Eigenleistung != null &&
                    actPos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt != null)
                {
                    // The times are stored as a raw number column plus a unit text column, unlike
                    // the Arbeitsgang table, which stores the formatted value with its unit.
                    if (actPos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
                    {
                        row[dcMatTa] = actPos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.Wert;
                        row[dcMatTaWE] =
                            actPos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.AktEinheit.ToString();
                    }
                    if (actPos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
                    {
                        row[dcMatTsLohn] = actPos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.Wert;
                        row[dcMatTsLohnWE] =
                            actPos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.AktEinheit.ToString();
                    }
                    if (actPos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
                    {
                        row[dcMatTsMasch] = actPos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.Wert;
                        row[dcMatTsMaschWE] =
                            actPos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.AktEinheit.ToString();
                    }
                    if (actPos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
                    {
                        row[dcMatWartezeit] =
                            actPos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.Wert;
                        row[dcMatWartezeitWE] =
                            actPos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.AktEinheit.
                                ToString();
                    }
                    if (actPos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
                    {
                        row[dcMatTransportzeit] =
                            actPos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Wert;
                        row[dcMatTransportzeitWE] =
                            actPos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.
                                AktEinheit.ToString();
                    }
                }
                
                if (actPos.TechPosition.Arbeitsgang != null)
                {
                    // Only a clear in-house or outsourced flag gets printed. If both or neither
                    // flag is set, the field is left empty.
                    if (actPos.TechPosition.Arbeitsgang.CanEigen == true &&
                        actPos.TechPosition.Arbeitsgang.CanFremd == false)
                        row[dcMatEigenFremd] = "Eigenleistung";
                    else if (actPos.TechPosition.Arbeitsgang.CanEigen == false &&
                        actPos.TechPosition.Arbeitsgang.CanFremd == true)
                        row[dcMatEigenFremd] = "Fremdleistung";
                    else
                        row[dcMatEigenFremd] = "";
                }

                // A supplier set on the position takes precedence over the article's supplier.
                if (actPos.LieferantenID != 0)
                {
                    // The supplier is loaded by its ID and read as a business partner to get its
                    // number.
                    row[dcMatLieferant] = ((GeschäftspartnerModul.Geschäftspartner)new LieferantenModul.Lieferant(actPos.LieferantenID)).Nummer.ToString();
                }
                else if (actPos.WaWiArtikel != null && actPos.WaWiArtikel.BasisArtikel.Lieferant != null)
                {
                    row[dcMatLieferant] =
                        ((GeschäftspartnerModul.Geschäftspartner)actPos.WaWiArtikel.BasisArtikel.Lieferant).Nummer.ToString();
                }
                else
                {
                    row[dcMatLieferant] = "";
                }
                
                // A component ID greater than 1 is required before a storage area is shown. The
                // article's default store is used first; otherwise the default area of the first
                // store variant is used.
                if (actPos.KomponentenID > 1 && actPos.WaWiArtikel != null && actPos.WaWiArtikel.DefaultLager !=null)
                {
                    row[dcMatLager] = actPos.WaWiArtikel.DefaultLager.FullName;
                } //Hacky!
                else if (actPos.KomponentenID > 1 && actPos.WaWiArtikel != null && actPos.WaWiArtikel.LagerVarianten.Count != 0)
                {
                    // Only the first store variant is used, and what is printed is the default
                    // area of that area's store, not the area itself.
                    ArtikelModul.LagerVariante lv = (ArtikelModul.LagerVariante)actPos.WaWiArtikel.LagerVarianten[0];
                    row[dcMatLager] = lv.LagerBereich.Lager.DefaultBereich.FullName;
                }
                else
                {
                    row[dcMatLager] = "";
                }

                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// Datentabelle für die einzelnen Positionsdaten im Fertigungsauftrag erzeugen. 
        /// </summary>
        /// <remarks>
        /// Diese Tabelle enthält: Materialien und/oder Baugruppen.
        /// </remarks>
        /// <param name="feAuftrag">Der aktuelle Fertigungsauftrag</param>
        /// <param name="typen">Die  im Fertigungsauftrag angegebenen Technologiepositionen. Z.B. Material, Arbeitsgang, Baugruppe</param>
        /// <returns>Die erzeugte Datatable des Fertigungsauftrags</returns>
        private static DataTable MaterialienInDataTable(Fertigungsauftrag feAuftrag, ArrayList typen)
        {
            // The positions returned for the requested types go straight into the table builder,
            // which also sorts them.
            return MaterialienInDataTablePositionen(feAuftrag, feAuftrag.GetAllePositionen(typen));
        }

        /// <summary>
        /// Datentabelle für FAP erzeugen (für den Fallback, falls ein FAP gelöscht wurde)
        /// </summary>
        /// <param name="ms">Der aktuelle Materialentnahmeschein</param>
        private static DataTable FAPsInDataTable(PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein ms)
        {
            // The table gets one row for every position of the order, whether or not it has a
            // withdrawal line. Only material positions get a Bezeichnung.
            DataTable dt = new DataTable("FAPTabelle");

            // Felder der neuen Datatable
            DataColumn dcFAPID = new DataColumn("FAPID", typeof(int));
            DataColumn dcAuftID = new DataColumn("AuftragID", typeof(int));
            DataColumn dcBez = new DataColumn("Bezeichnung", typeof(string));

            // Spalten der Tabelle hinzufügen
            dt.Columns.Add(dcFAPID);
            dt.Columns.Add(dcBez);
            dt.Columns.Add(dcAuftID);

            foreach (FertigungsauftragPosition fp in ms.Fertigungsauftrag.GetAllePositionen())
            {
                DataRow row = dt.NewRow();

                // FAPID is the parent key of the FAP-Material relation and gets a unique
                // constraint when that relation is added.
                row[dcFAPID] = fp.ID;
                row[dcAuftID] = fp.AuftragID;

                if (fp.Typ == PPS.Planung.Technologien.PositionsTyp.Material)
                {
                    // Material positions take their label from the operation above them. This
                    // expects each material position to have a parent with an operation.
                    row[dcBez] = fp.OberPosition.TechPosition.Arbeitsgang.Bezeichnung;
                }

                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// Datentabelle für Material erzeugen
        /// </summary>
        /// <param name="ms">Der aktuelle Materialentnahmeschein</param>
        /// <returns>Die erzeugte Datatable des Fertigungsauftrags</returns>
        private static DataTable MaterialscheinInDataTable(PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein ms)
        {
            // It has the same table name as the order documents' Material table but a smaller
            // column set, with one row per withdrawal line.
            DataTable dt = new DataTable(MaterialTabelle);

            // Felder der neuen Datatable
            DataColumn dcMatID = new DataColumn(MatID, typeof(int));
            DataColumn dcMatAuftragID = new DataColumn(MatAuftragID, typeof(int));
            DataColumn dcMatNr = new DataColumn(MatNummer, typeof(string));
            DataColumn dcMatPosNr = new DataColumn(MatPosNr, typeof(string));
            DataColumn dcMatBez = new DataColumn(MatBezeichnung, typeof(string));
            DataColumn dcMatArt = new DataColumn(MatArt, typeof(string));
            DataColumn dcMatSM = new DataColumn(MatSollmenge, typeof(decimal));
            DataColumn dcMatSMWE = new DataColumn(MatSollmengeWE, typeof(string));
            DataColumn dcMatLieferant = new DataColumn(MatLieferant, typeof(string));
            DataColumn dcMatLager = new DataColumn(MatLagerbereich, typeof(string));
            DataColumn dcdcMatFAPID = new DataColumn("dcMatFAPID", typeof(int));
            DataColumn dcLagername = new DataColumn("dcMatLager", typeof(string));

            // Spalten der Tabelle hinzufügen
            dt.Columns.Add(dcMatID);
            dt.Columns.Add(dcMatAuftragID);
            dt.Columns.Add(dcMatNr);
            dt.Columns.Add(dcMatPosNr);
            dt.Columns.Add(dcMatBez);
            dt.Columns.Add(dcMatArt);
            dt.Columns.Add(dcMatSM);
            dt.Columns.Add(dcMatSMWE);
            dt.Columns.Add(dcMatLieferant);
            dt.Columns.Add(dcMatLager);
            dt.Columns.Add(dcLagername);
            dt.Columns.Add(dcdcMatFAPID);

            string format = formatstring;
            foreach (PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo ez in ms.Positionen)
            {
                // Auftragsposition is only set by the matching loop in MAEntnahmescheinDrucken, so
                // this builder must run after that loop.
                FertigungsauftragPosition actPos = ez.Auftragsposition;
                // The withdrawal proposal is loaded once per line. Its VarID then selects the
                // article whose designation is printed.
                PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag entVorschlag =
                    new PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag(
                    ez.EntnahmeVorschlagID);

                DataRow row = dt.NewRow();

                // Here MA_ID holds the withdrawal line's ID, not a component ID.
                row[dcMatID] = ez.ID;
                row[dcMatAuftragID] = actPos.AuftragID;
                row[dcMatNr] = actPos.KomponentenNummer;
                row[dcMatPosNr] = actPos.PositionsNummerText;
                // The designation is loaded from the article of the withdrawal proposal, not from
                // the order position.
                row[dcMatBez] = ArtikelModul.Artikel.Load(entVorschlag.VarID).Bezeichnung;
                row[dcMatArt] = actPos.Typ.ToString();
                // The quantity is the amount actually withdrawn on this line, not the position's
                // target quantity.
                row[dcMatSM] = ez.Menge.Wert;
                row[dcMatSMWE] = ez.Menge.AktEinheit.ToString();
                // This value is the child key of the FAP-Material relation and must equal a FAPID
                // in FAPTabelle.
                row[dcdcMatFAPID] = actPos.ID;
                // The storage place column carries the full place name from the withdrawal line.
                row[dcLagername] = ez.LagerPlatzBezeichnungKomplett;
                // The supplier lookup works as in MaterialienInDataTablePositionen: the position's
                // own supplier first, then the article's, otherwise an empty string.
                if (actPos.LieferantenID != 0)
                {
                    row[dcMatLieferant] = ((GeschäftspartnerModul.Geschäftspartner)new LieferantenModul.Lieferant(actPos.LieferantenID)).Nummer.ToString();
                }
                else if (actPos.WaWiArtikel != null && actPos.WaWiArtikel.BasisArtikel.Lieferant != null)
                {
                    row[dcMatLieferant] =
                        ((GeschäftspartnerModul.Geschäftspartner)actPos.WaWiArtikel.BasisArtikel.Lieferant).Nummer.ToString();
                }
                else
                {
                    row[dcMatLieferant] = "";
                }
                
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// Erzeugt die Datatable für den LohnSchein
        /// </summary>
        /// <param name="feAuftrag">Der Fertigungsauftrag</param>
        /// <returns>Die Lohnscheindatatable</returns>
        private static DataTable[] LohnPosInDataTable(Fertigungsauftrag feAuftrag, bool istLohnschein)
        {
            // Index 0 is the wage position table and index 1 is its resource details.
            // AlleTablesDrucken adds both through AddRange, and the PosZuRESS relation links them.
            DataTable[] dts = new DataTable[2];
            DataTable dt1 = new DataTable(LohnPosTabelle);

            // Felder der neuen Datatable
            DataColumn dcLohnPosID = new DataColumn(LohnPosID, typeof(int));
            DataColumn dcLohnPosAID = new DataColumn(LohnPosAuftragID, typeof(int));
            DataColumn dcLohnPosText = new DataColumn(LohnPosBez, typeof(string));
            DataColumn dcLohnPosBarcode = new DataColumn(LohnPosBarcode, typeof(string));
            DataColumn dcLohnPosMenge = new DataColumn(LohnMenge, typeof(string));
            DataColumn dcLohnPosNarcharbeit = new DataColumn(LohnNacharbeit, typeof(string));
            DataColumn dcLohnPosAusschuss = new DataColumn(LohnAusschuss, typeof(string));
            DataColumn dcLohnPosTA = new DataColumn(LohnTA, typeof(string));
            DataColumn dcLohnPosTS = new DataColumn(LohnTS, typeof(string));
            DataColumn dcLohnPosTSMasch = new DataColumn(LohnTSMasch, typeof(string));
            DataColumn dcLohnPosBemerkung = new DataColumn(LohnBemerkung, typeof(string));

            // Spalten der Tabelle hinzufügen
            dt1.Columns.Add(dcLohnPosID);
            dt1.Columns.Add(dcLohnPosAID);
            dt1.Columns.Add(dcLohnPosText);
            dt1.Columns.Add(dcLohnPosBarcode);
            dt1.Columns.Add(dcLohnPosMenge);
            dt1.Columns.Add(dcLohnPosNarcharbeit);
            dt1.Columns.Add(dcLohnPosAusschuss);
            dt1.Columns.Add(dcLohnPosTA);
            dt1.Columns.Add(dcLohnPosTS);
            dt1.Columns.Add(dcLohnPosTSMasch);
            dt1.Columns.Add(dcLohnPosBemerkung);

            dts[0] = dt1;

            var dt = new DataTable(PosDetailsTabelle);
            DataColumn dcResPosID = new DataColumn(LohnResPosID, typeof(int));
            DataColumn dcResPosBez = new DataColumn(LohnResBez, typeof(string));
            DataColumn dcBearbeiter = new DataColumn(Bearbeiter, typeof(string));
            DataColumn dcEinrichter = new DataColumn(Einrichter, typeof(string));

            dt.Columns.Add(dcResPosID);
            dt.Columns.Add(dcResPosBez);
            dt.Columns.Add(dcBearbeiter);
            dt.Columns.Add(dcEinrichter);

            dts[1] = dt;

            // Both tables start empty and are filled together, so that every detail row refers to
            // a wage position written in the same pass.
            TechPosÜbernehmen(feAuftrag, feAuftrag.Technologie, dt1, dt, istLohnschein);

            return dts;
        }

        /// <summary>
        /// Die Positionen der Techonologie im Lohnposition-DataTable eintragen
        /// </summary>
        /// <param name="feAuftrag">der Fertigungsauftrag</param>
        /// <param name="t">die Technoloige aus der die komplette Positionescollection geholt wird</param>
        /// 
        private static void TechPosÜbernehmen(Fertigungsauftrag feAuftrag, PPS.Planung.Technologien.Technologie t, DataTable dtFELohnpos, DataTable dtPosDetails, bool istLohnschein)
        {
            // The order quantity is divided by the technology's lot size. Afterwards it is only
            // checked for null; the printed quantity is always the position's target quantity.
            var auftragsMenge = feAuftrag.MengeGesamt;

            auftragsMenge = auftragsMenge / t.Losgröße;


            // Replaces the technology's position collection on the passed object before the wage
            // rows are built.
            t.Positioncollection = new PPS.Planung.Technologien.TechnologiepositionCollection(t);

            // Anzahl der Stellen abholen
            string format = formatstring;

            // Only the direct subpositions of the main position are walked, and each one is
            // treated as an operation through its technology position.
            foreach (FertigungsauftragPosition position in feAuftrag.HauptPosition.UnterPositionen)
            {
                PPS.Planung.Technologien.TechnologiePosition item = position.TechPosition;
                PPS.Planung.Arbeitsgänge.Arbeitsgang aGang = item.Arbeitsgang;

                // Operations done in-house always get a row plus at least one detail row. An empty
                // detail row is added when there are no resources, so the detail relation has a
                // child for every row.
                if (aGang.CanEigen)
                {
                    DataRow row1 = dtFELohnpos.NewRow();

                    row1[LohnPosAuftragID] = feAuftrag.ID;
                    // The barcode is the enum name followed by the operation's ID. It uses the
                    // same prefix as the operation rows in the Material table.
                    row1[LohnPosBarcode] = ((WindowsControlLibrary.BarcodeEnum.PPS_Arbeitsgang).ToString()) + aGang.ID.ToString();
                    // The technology position's PosID becomes the parent key of PosZuRESS, so it
                    // must be unique across all rows written here.
                    row1[LohnPosID] = item.PosID;
                    row1[LohnPosBez] = item.Arbeitsgang.Bezeichnung;
                    row1[LohnBemerkung] = item.Bemerkung.ConvertToTextIfNot();

                    if (auftragsMenge != null)
                    {
                        // Only the number of the target quantity is printed, without its unit, and
                        // it uses the configured decimals.
                        row1[LohnMenge] = (position.SollMenge.Wert).ToString(format);
                    }
                    row1[LohnNacharbeit] = "";

                    // Scrap, piece times and setup time are written only when they exist.
                    // Otherwise the columns stay DBNull.
                    if (aGang.Eigenleistung.AusschussObjekt.AusschussFix != null)
                    {
                        row1[LohnAusschuss] = aGang.Eigenleistung.AusschussObjekt.AusschussFix.ToString(format);
                    }

                    if (aGang.Eigenleistung.Zeitobjekt.TSLohn != null)
                    {
                        row1[LohnTS] = aGang.Eigenleistung.Zeitobjekt.TSLohn.ToString(format);
                    }

                    if (aGang.Eigenleistung.Zeitobjekt.TSMasch != null)
                    {
                        row1[LohnTSMasch] = aGang.Eigenleistung.Zeitobjekt.TSMasch.ToString(format);
                    }

                    if (aGang.Eigenleistung.Zeitobjekt.TA != null)
                    {
                        row1[LohnTA] = aGang.Eigenleistung.Zeitobjekt.TA.ToString(format);
                    }

                    dtFELohnpos.Rows.Add(row1);

                    if (aGang.Eigenleistung.Ressourcen != null && aGang.Eigenleistung.Ressourcen.Count > 0)
                    {
                        foreach (PPS.Planung.Arbeitsgänge.EigenleistungRessourcen actRes in aGang.Eigenleistung.Ressourcen)
                        {
                            DataRow resRow = dtPosDetails.NewRow();

                            // Each resource gives one detail row under the operation's PosID. The
                            // Bearbeiter and Einrichter flags are written as "Ja" or "Nein".
                            resRow[LohnResPosID] = item.PosID;
                            resRow[LohnResBez] = actRes.Ressource.Bezeichnung;
                            resRow[Bearbeiter] = actRes.Bearbeiter ? "Ja" : "Nein";
                            resRow[Einrichter] = actRes.Einrichter ? "Ja" : "Nein";

                            dtPosDetails.Rows.Add(resRow);

                        }
                    }
                    else
                    {
                        // This placeholder detail row carries only the PosID, so the resource name
                        // and the flags print empty.
                        DataRow resRow = dtPosDetails.NewRow();
                        resRow[LohnResPosID] = item.PosID;

                        dtPosDetails.Rows.Add(resRow);
                    }
                }
                else
                {
                    // Outsourced operations are listed only on wage slips, and only when the
                    // FLLohnschein option is set. Their time columns print "-".
                    if (istLohnschein && (feAuftrag.Druckoptionen & (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.FLLohnschein) != 0)
                    {
                        DataRow row1 = dtFELohnpos.NewRow();

                        row1[LohnPosAuftragID] = feAuftrag.ID;
                        row1[LohnPosBarcode] = ((WindowsControlLibrary.BarcodeEnum.PPS_Arbeitsgang).ToString()) + aGang.ID.ToString();
                        row1[LohnPosID] = item.PosID;
                        row1[LohnPosBez] = item.Arbeitsgang.Bezeichnung;
                        // The translated label and a line break come before the operation's
                        // remark, so outsourced rows can be told apart in the remark column.
                        row1[LohnBemerkung] = Sprachtools.Translate("Fremdleistung\r\n")
                                              + item.Bemerkung.ConvertToTextIfNot();

                        if (auftragsMenge != null)
                        {
                            row1[LohnMenge] = (position.SollMenge.Wert).ToString(format);
                        }
                        row1[LohnNacharbeit] = "";

                        row1[LohnTA] = "-";
                        row1[LohnTSMasch] = "-";
                        row1[LohnTS] = "-";

                        dtFELohnpos.Rows.Add(row1);

                        // Outsourced rows always get exactly one empty detail row, whether or not
                        // they have resources.
                        DataRow resRow = dtPosDetails.NewRow();
                        resRow[LohnResPosID] = item.PosID;
                        dtPosDetails.Rows.Add(resRow);
                    }

                }

            }
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Drucken registers this handler only for preview forms. The sender is cast to
        /// IPreviewForm and disposed once the window has closed.
        /// </summary>
        private static void pf_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((IPreviewForm)sender).Dispose();
        }

        /// <summary>
        /// Rechnet die angegebene Weeinheit in die jeweils nächstgrößere um, sofern es für die Einheit eine
        /// Rechenformel gibt
        /// </summary>
        /// <param name="weEinheit">Die weEinheit, die umgerechnet werden soll</param>
        /// <returns>Gibt die umgerechnete WeEinheit zurück</returns>
        private static WindowsControlLibrary.WertEinheit InGrößereEinheit(WindowsControlLibrary.WertEinheit weEinheit)
        {
            // Steps the value up one unit at a time while its whole part is at least 1000. The
            // inner check stops on exactly 1000, so only whole parts above 1000 are converted:
            // 1000 s stays as 1000 s, while 1500 s goes to the next larger unit. If
            // UmrechnenGrößereEinheit returns a value unchanged, this loop does not end.
            while (Math.Floor(weEinheit.Wert) >= 1000)
            {
                if (Math.Floor(weEinheit.Wert) <= 1000)
                    break;

                // Each call moves the value one unit up, and the loop then tests the new whole
                // part against the same limit, so a value can climb several units before it stops.
                weEinheit = WindowsControlLibrary.WertEinheit.UmrechnenGrößereEinheit(weEinheit);
            }
            // A value whose whole part is 1000 or less comes back as the same object, unchanged.
            return weEinheit;
        }
        #endregion
    }
}
