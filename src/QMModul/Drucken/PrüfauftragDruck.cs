/*
 * Builds two DataSets for printing from one Prüfauftrag: one with a single header row for the
 * order, the other with one row per Prüfanweisung of its Prüfplan. All the work happens in the
 * constructor, where each Init method defines its columns and then fills its table. Values are
 * turned into display strings, with "-" for missing optional entries. The two public properties
 * hand out the filled DataSets.
 */
using System;
using System.Data;
using WindowsControlLibrary;

using QMModul.OBRAVO;
using WaWi.Ressource;
using Fenvito;

namespace QMModul.Drucken
{
    public class PrüfauftragDruck
    {
        private Prüfauftrag prüfauftrag;
        /// <summary>
        /// Each DataSet holds exactly one table, added in the constructor, so consumers find the
        /// data in Tables[0] or under the table's name.
        /// </summary>
        private DataSet dsPrüfauftrag;
        private DataTable dtPrüfauftrag;
        private DataSet dsPositionen;
        private DataTable dtPositionen;

        public PrüfauftragDruck(Prüfauftrag auftrag)
        {
            this.prüfauftrag = auftrag;
            this.dsPrüfauftrag = new DataSet("Pruefauftrag");
            this.dsPositionen  = new DataSet("Positionen");

            this.dtPrüfauftrag = new DataTable("Pruefauftrag");
            this.dtPositionen  = new DataTable("Positionen");

            dsPrüfauftrag.Tables.Add(dtPrüfauftrag);
            dsPositionen.Tables.Add(dtPositionen);

            // Rows.Add assigns values by column position, so the column order in each Init method
            // must match the argument order in its Fill method. Filling runs only after all
            // columns exist.
            InitPrüfauftragTable();
            InitPositionenTable();
        }

        private void InitPrüfauftragTable()
        {
            dtPrüfauftrag.Columns.Add("Nummer", typeof(string));
            dtPrüfauftrag.Columns.Add("Bezeichnung", typeof(string));
            dtPrüfauftrag.Columns.Add("Bearbeiter", typeof(string));
            dtPrüfauftrag.Columns.Add("gültig von", typeof(string));
            dtPrüfauftrag.Columns.Add("gültig bis", typeof(string));
            dtPrüfauftrag.Columns.Add("Version", typeof(int));
            dtPrüfauftrag.Columns.Add("Prüfer", typeof(string));
            FillPrüfauftragDataTable();
        }

        private void InitPositionenTable()
        {
            dtPositionen.Columns.Add("Nummer", typeof(string));
            dtPositionen.Columns.Add("Merkmal", typeof(string));
            dtPositionen.Columns.Add("Einheit", typeof(string));
            dtPositionen.Columns.Add("Prüfart", typeof(string));
            dtPositionen.Columns.Add("Prüfumfang", typeof(string));
            dtPositionen.Columns.Add("Sollwert", typeof(string));
            dtPositionen.Columns.Add("UGW", typeof(string));
            dtPositionen.Columns.Add("OGW", typeof(string));
            dtPositionen.Columns.Add("Frequenz", typeof(string));
            dtPositionen.Columns.Add("Prüfmittel", typeof(string));
            dtPositionen.Columns.Add("Prüfort", typeof(string));

            FillPositionenDataTable();
        }

        private void FillPrüfauftragDataTable()
        {
            // An order without an assigned Prüfer prints "-" instead of a name.
            string prüfer = prüfauftrag.Prüfer == null ? "-" : prüfauftrag.Prüfer.VollName;

            dtPrüfauftrag.Rows.Add( prüfauftrag.Nummer,
                                    prüfauftrag.Bezeichnung,
                                    prüfauftrag.Bearbeiter.VollName,
                                    FenvitoDate.ToShortDateString(prüfauftrag.GültigVon),
                                    FenvitoDate.ToShortDateString(prüfauftrag.GültigBis),
                                    prüfauftrag.Version.ToString(),
                                    prüfer);
        }

        private void FillPositionenDataTable()
        {
            string prüfart;
            string prüfmittel;

            string prüfort;
            string einheit;
            string sollwert;

            // Rows keep the enumeration order of Anweisungen. An empty plan leaves a table with
            // columns but no rows.
            foreach (Prüfanweisung p in prüfauftrag.Prüfplan.Anweisungen)
            {
                // Attributiv selects both the Prüfart text and the Sollwert source. Attributive
                // rows show the text SollwertAttr unchanged, and variable rows format the numeric
                // Sollwert through Format.NKSMinAnzeige.
                prüfart = p.Attributiv ? "attributiv" : "variabel";
                prüfmittel = p.Prüfmittel == null ? "-" : p.Prüfmittel.Bezeichnung;
                prüfort = p.Prüfort == null ? "-" : p.Prüfort.Bezeichnung;
                // Both null and "" become "-", so the printed unit column is never blank.
                einheit = string.IsNullOrEmpty(p.Einheit) ? "-" : p.Einheit;
                sollwert = p.Attributiv ? p.SollwertAttr : Format.NKSMinAnzeige(p.Sollwert);

                // SpUmfang fills the Prüfumfang column. UGW and OGW use the same formatting as
                // numeric Sollwerte, while Frequenz is passed through unformatted.
                dtPositionen.Rows.Add(  p.Nummer,
                                        p.Merkmal,
                                        einheit,
                                        prüfart,
                                        Format.NKSMinAnzeige(p.SpUmfang),
                                        sollwert,
                                        Format.NKSMinAnzeige(p.UGW),
                                        Format.NKSMinAnzeige(p.OGW),
                                        p.Frequenz,
                                        prüfmittel,
                                        prüfort);
            }
        }
        
        /// <summary>
        /// Liefert ein Dataset mit dem Prüfauftrag
        /// </summary>
        public DataSet Prüfauftrag { get { return dsPrüfauftrag; } }

        /// <summary>
        /// Liefert ein Dataset mit den Prüfzeilen des Prüfauftrags
        /// </summary>
        public DataSet Positionen { get { return dsPositionen; } }
    }
}
