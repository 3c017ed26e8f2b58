/*
 * Builds the data behind a print preview of fixed assets and wraps it in a PreviewForm. Two paths
 * fill the shared dataSet and pf fields. The query constructor builds a list table plus a one-row
 * parameter table joined by a relation. The asset constructors build a single wide row and a
 * separate table of special depreciations that goes in as a subreport. Each constructor sets Text
 * before building, because the build copies Text into the preview caption; callers then use
 * ShowPreviewForm, which returns false when no preview was created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary;
using AnlagenBuchhaltung.AbZuschreibungen;
using Benutzerverwaltung;
using FiBuModul;
using BuchungModul;
using FormularModul;
using GeschäftspartnerModul;
using Unternehmensstruktur;
using Fenvito;
using Fenvito.Globalization;
using Fenvito.Mailing;

namespace AnlagenBuchhaltung.AnlagenGüter
{
    /// <summary>
    /// Dialog zur Generierung eines DataSets und eines Previews mit gewünschter Anlagegütern
    /// </summary>
    public class AnlageGutDruckDialog : FenvitoBaseDialog
    {
        /// <summary>
        /// Filled by createCompleteList or createOneDataSet and handed to the PreviewForm; it is
        /// replaced each time one of them runs.
        /// </summary>
        private DataSet dataSet;
        /// <summary>
        /// Stays null when the single-asset preview constructor throws, because that exception is
        /// caught; ShowPreviewForm checks for this.
        /// </summary>
        private PreviewForm pf;
        private System.ComponentModel.Container components = null;

        #region Konstruktoren / Destruktor

        /// <summary>
        /// Standard-Konstruktor
        /// zum manuellen Erstellen der DataSet
        /// </summary>
        private AnlageGutDruckDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Konstruktor mit Query-String
        /// </summary>
        /// <param name="query">Query-String als DataSource</param>
        public AnlageGutDruckDialog(string query) : this()
        {
            // Text must be set before the build call, since the build assigns Text to pf.Caption.
            Text = Sprachtools.Translate("Anlagegüterliste drucken");
            createCompleteList(query);
        }

        /// <summary>
        /// Konstruktor mit Anlagegut-Objekt
        /// </summary>
        /// <param name="anlagegut">Anlagegut-Objekt als DataSource</param>
        public AnlageGutDruckDialog(Anlagengut anlagegut) : this()
        {
            // The inventory number and description are joined into the string before translation,
            // so Translate receives the full caption text.
            Text = Sprachtools.Translate("Anlagegut drucken (" + anlagegut.InventarNr + ", " + anlagegut.Bezeichnung + ")");
            createOneDataSet(anlagegut);
        }
        /// <summary>
        /// Konstruktor mit Anlagegut-Objekt und Sonderabschreibungen-Liste
        /// </summary>
        /// <param name="anlagegut"></param>
        /// <param name="sa"></param>
        public AnlageGutDruckDialog(Anlagengut anlagegut, List<Sonderabschreibungen> sa)
            : this()
        {
            Text = Sprachtools.Translate("Anlagegut drucken (" + anlagegut.InventarNr + ", " + anlagegut.Bezeichnung + ")");
            // Must be assigned before createOneDataSet, which reads sonderAbschr once to fill the
            // subreport table.
            sonderAbschr = sa;
            createOneDataSet(anlagegut);
        }
        #endregion

        #region Eigenschaften

        /// <summary>
        /// The initializer runs before any constructor body, so without the two-argument
        /// constructor the subreport gets an empty list. Setting SonderAbschrList after
        /// construction does not rebuild the preview that already exists.
        /// </summary>
        List<Sonderabschreibungen> sonderAbschr = new List<Sonderabschreibungen>();
        public List<Sonderabschreibungen> SonderAbschrList
        {
            get { return sonderAbschr; }
            set { sonderAbschr = value; }
        }

        #endregion // Eigenschaften

       

        #region Sonstige Methoden

        /// <summary>
        /// Erstellt eine komplette Anlagegut-Liste
        /// </summary>
        /// <param name="query">Query-String</param>
        private void createCompleteList(string query)
        {
            // Rejects a null query before any table is built; the exception leaves the
            // constructor, so no dialog object is returned.
            if (query == null)
                throw new NullReferenceException(Sprachtools.Translate("Der Query-String darf nicht NULL sein."));
            
            dataSet = new DataSet("Anlagegut-Liste");

            DataTable table = new DataTable("Anlagegut_Liste");
            DataColumn aID = table.Columns.Add("ID", typeof(int));
            table.PrimaryKey = new DataColumn[] {aID};
            // Rows never set ID, so the auto-increment supplies unique primary keys. With the
            // default seed and step of DataColumn these are 0, 1, 2 and so on.
            aID.AutoIncrement = true;
            DataColumn dcFK = table.Columns.Add("FK", typeof(int));
            DataColumn dcInventr = table.Columns.Add("InventarNr", typeof(string));
            DataColumn dcBez = table.Columns.Add("Bezeichnung", typeof(string));
            DataColumn dcKategorie = table.Columns.Add("Kategorie", typeof(string));
            DataColumn dcLieferant = table.Columns.Add("Lieferant", typeof(string));
            DataColumn dcArbeitsplatz = table.Columns.Add("Arbeitsplatz", typeof(string));
            DataColumn dcNutzer = table.Columns.Add("Nutzer", typeof(string));
            DataColumn dcNutzungsdauer = table.Columns.Add("Nutzungsdauer", typeof(int));
            DataColumn dcKaufdatum = table.Columns.Add("Kaufdatum", typeof(string));
            DataColumn dcEinkaufspreis = table.Columns.Add("Einkaufspreis", typeof(decimal));
            DataColumn dcAnschaffungskosten = table.Columns.Add("Anschaffungskosten", typeof(string));

            // The query runs as given, with an empty parameter array. It must return every column
            // name read below; an empty result still yields an empty list table and the parameter
            // table.
            using (DataReaderEx myReader = User.Current.Datenbankverbindung.getResultReaderEx(query, new WindowsControlLibrary.Parameter[0]))
            {
                while (myReader.Read())
                {
                    DataRow row = table.NewRow();
                    // Every list row gets FK 1, which matches the ID of the single parameter row
                    // built below, so the relation finds the same parent for each row.
                    row[dcFK] = 1;
                    row[dcInventr] = myReader.GetString("aInventarNr");
                    row[dcBez] = myReader.GetString("aBezeichnung");
                    row[dcKategorie] = myReader.GetString("aKategorieName");
                    row[dcLieferant] = myReader.GetString("aFirm1");
                    row[dcArbeitsplatz] = myReader.GetString("aBez");
                    row[dcNutzer] = myReader.GetString("aNutzer");

                    row[dcNutzungsdauer] = myReader.GetInt32("Nutzungsdauer");
                    // Dates and the purchase cost go into string columns, so the report receives
                    // already formatted text.
                    row[dcKaufdatum] = Format.Date(myReader.GetFenvitoDate("dateKaufdatum"));
                    row[dcEinkaufspreis] = Format.Währung(myReader.GetDecimal("fpEinkaufspreis"));
                    row[dcAnschaffungskosten] = Format.Währung(myReader.GetDecimal("fpAnschaffungskosten"));

                    table.Rows.Add(row);
                }
            }
            dataSet.Tables.Add(table);

            // Holds one row of header data for the report, namely the client's company name and
            // the local date at the moment of printing.
            DataTable pTable = new DataTable("Anlagegut_Liste_Parameter");
            DataColumn pID = pTable.Columns.Add("ID", typeof(int));
            pTable.PrimaryKey = new DataColumn[] {pID};
            DataColumn dcFirma = pTable.Columns.Add("Firma", typeof(string));
            DataColumn dcDatum = pTable.Columns.Add("Datum", typeof(string));
            
            DataRow pRow = pTable.NewRow();
            pRow[pID] = 1;
            pRow[dcFirma] = User.Current.Mandant.Firma1;
            pRow[dcDatum] = DateTime.Now.ToShortDateString();
            pTable.Rows.Add(pRow);
            dataSet.Tables.Add(pTable);

            // The relation is added after both tables hold their rows, so the child values of 1
            // already match the parent key 1.
            DataRelation relation = new DataRelation("FK_dcFK_dcpID", pID, dcFK);
            dataSet.Relations.Add(relation);

            // Unlike the single-asset path, any exception thrown here is not caught and propagates
            // out of the constructor.
            pf = new PreviewForm(User.Current, 101, 2, 1, 0, true, dataSet);
            pf.Caption = Text;
        }

        /// <summary>
        /// Erstellt einen PrintOut-Anlagegut-Preview
        /// </summary>
        /// <param name="Parent">das Eltern-Fenster</param>
        /// <returns>Erfolg beim Anzeigen der Vorschau</returns>
        public bool ShowPreviewForm(Form Parent)
        {
            // pf is null only if the single-asset preview failed to be created; in that case
            // nothing is shown.
            if (pf == null)
                return false;

            // Only the preview is opened, as an MDI child of Parent; this dialog itself is not
            // shown.
            MdiHelper.AddChild(pf, Parent);

            return true;
        }

        #endregion // Sonstige Methoden

        /// <summary>
        /// Produces one row with every printable field of the asset, plus a ZuAbgänge table built
        /// from sonderAbschr that is passed as the subreport source instead of being added to
        /// dataSet.
        /// </summary>
        private void createOneDataSet(Anlagengut anlagegut)
        {
            if (null == anlagegut)
                throw new NullReferenceException(Sprachtools.Translate("Das Datenobjekt darf nicht NULL sein."));

            dataSet = new DataSet("Anlagegut-Datensatz");

            DataTable table = new DataTable("Anlagegut_Datensatz");
            
            // The single row is filled column by column, each column added just before its value
            // is set, and the row is added to the table only at the end.
            DataRow row = table.NewRow();
            DataColumn inventr = table.Columns.Add("InventarNr", typeof(string));
            row[inventr] = anlagegut.InventarNr;
            DataColumn bez = table.Columns.Add("Bezeichnung", typeof(string));
            row[bez] = getString(anlagegut.Bezeichnung);
            DataColumn kat = table.Columns.Add("Kategorie", typeof(string));
            row[kat] = anlagegut.Kategorie.Bezeichnung;
            DataColumn konto = table.Columns.Add("Konto", typeof(string));
            // A SachKontoPicker turns the category's asset account ID into its display text. User
            // is assigned before DatensatzID, as in every picker block here, and each picker is
            // disposed once the text has been read.
            using (SachKontoPicker skp = new SachKontoPicker())
            {
                skp.User = User.Current;
                skp.DatensatzID = anlagegut.Kategorie.AnlagenkontoID;
                row[konto] = skp.Bezeichnung;
            }
            DataColumn kontoNr = table.Columns.Add("KontoNr", typeof(string));
            // KontoNr holds the raw account ID, while Konto holds the picker's text for it.
            row[kontoNr] = anlagegut.Kategorie.AnlagenkontoID;
            DataColumn standort = table.Columns.Add("Standort", typeof(string));
            using (BereichePicker bp = new BereichePicker())
            {
                bp.User = User.Current;
                bp.DatensatzID = anlagegut.StandortID;
                row[standort] = bp.Bezeichnung;
            }
            DataColumn arbeitsplatz = table.Columns.Add("Arbeitsplatz", typeof(string));
            using (ArbeitsplatzPicker ap = new ArbeitsplatzPicker())
            {
                ap.User = User.Current;
                ap.DatensatzID = anlagegut.ArbeitsplatzID;
                row[arbeitsplatz] = ap.Bezeichnung;
            }
            DataColumn arbeitsplatzNr = table.Columns.Add("ArbeitsplatzNr", typeof(string));
            row[arbeitsplatzNr] = anlagegut.ArbeitsplatzID;
            DataColumn raum = table.Columns.Add("Raum", typeof(string));
            row[raum] = getString(anlagegut.Raum);
            DataColumn nutzer = table.Columns.Add("Nutzer", typeof(string));
            row[nutzer] = getString(anlagegut.Nutzer);
            DataColumn nutzerNr = table.Columns.Add("NutzerNr", typeof(string));
            row[nutzerNr] = anlagegut.NutzerID;
            DataColumn nutzerTyp = table.Columns.Add("NutzerTyp", typeof(string));
            row[nutzerTyp] = getString(anlagegut.NutzerTyp.Bezeichnung);
            DataColumn bemerkung = table.Columns.Add("Bemerkung", typeof(string));
            row[bemerkung] = getString(anlagegut.Bemerkung);
            DataColumn kaufdatum = table.Columns.Add("Kaufdatum", typeof(string));
            row[kaufdatum] = getDate(anlagegut.DateKaufdatum);
            DataColumn verkaufdatum = table.Columns.Add("Verkaufsdatum", typeof(string));
            row[verkaufdatum] = getDate(anlagegut.DateVerkaufsdatum);
            DataColumn einkaufspreis = table.Columns.Add("Einkaufspreis", typeof(decimal));
            row[einkaufspreis] = anlagegut.Einkaufspreis;
            DataColumn verkaufspreis = table.Columns.Add("Verkaufspreis", typeof(decimal));
            row[verkaufspreis] = anlagegut.Verkaufspreis;
            DataColumn belegnummer = table.Columns.Add("Belegnummer", typeof(string));
            row[belegnummer] = getString(anlagegut.BelegNr);
            DataColumn anschaffungsnebenkosten = table.Columns.Add("Anschaffungsnebenkosten", typeof(decimal));
            row[anschaffungsnebenkosten] = anlagegut.Anschaffungsnebenkosten;
            DataColumn preisnachlass = table.Columns.Add("Preisnachlass", typeof(decimal));
            row[preisnachlass] = anlagegut.Preisnachlass;
            DataColumn preisnachlassInProzent = table.Columns.Add("PreisnachlassInProzent", typeof(decimal));
            // Gives the discount as a percentage of the purchase price, for example a price of 200
            // with a discount of 30 yields 100 × 30 / 200 = 15. A price of 0 yields 100 and avoids
            // division by zero.
            row[preisnachlassInProzent] = (anlagegut.Einkaufspreis == 0 ? 100 : 100*anlagegut.Preisnachlass/anlagegut.Einkaufspreis);
            DataColumn lieferant = table.Columns.Add("Lieferant", typeof(string));
            // An asset without a supplier prints an empty supplier name.
            row[lieferant] = (anlagegut.Lieferant == null) ? "" : anlagegut.Lieferant.Firmenname;
            DataColumn anschaffungskosten = table.Columns.Add("Anschaffungskosten", typeof(decimal));
            row[anschaffungskosten] = anlagegut.Anschaffungskosten;
            DataColumn restwert = table.Columns.Add("Restwert", typeof(decimal));
            row[restwert] = anlagegut.Restwert;
            DataColumn nutzerbeginn = table.Columns.Add("Abschreibungsdatum", typeof(string));
            // BeginnAbschreibung is cast to FenvitoDate so the same null-safe formatting as the
            // other dates applies.
            row[nutzerbeginn] = getDate((FenvitoDate)anlagegut.BeginnAbschreibung);
            DataColumn restwertJaNein = table.Columns.Add("ErinnerungswertBelassen", typeof(string));
            // Prints "Ja" only for a residual value above zero; zero or a negative value prints
            // "Nein".
            row[restwertJaNein] = (anlagegut.Restwert > 0) ? "Ja" : "Nein";
            DataColumn abschreibsatz = table.Columns.Add("AfaSatz", typeof(decimal));
            // The year passed in comes from the date returned by the database connection, whereas
            // the Datum column uses the local clock.
            row[abschreibsatz] = anlagegut.GetAfaSatz(User.Current.Datenbankverbindung.GetDate().Year);
            DataColumn nutzungsdauer = table.Columns.Add("Nutzungsdauer", typeof(int));
            row[nutzungsdauer] = anlagegut.Nutzungsdauer;
            DataColumn afaKonto = table.Columns.Add("Abschreibungskonto", typeof(string));
            using (SachKontoPicker skp = new SachKontoPicker())
            {
                skp.User = User.Current;
                skp.DatensatzID = anlagegut.Kategorie.AbschreibKontoID;
                row[afaKonto] = skp.Bezeichnung;
            }
            DataColumn afaKontoNr = table.Columns.Add("AbschreibungskontoNr", typeof(string));
            row[afaKontoNr] = anlagegut.Kategorie.AbschreibKontoID;
            DataColumn afaMethode = table.Columns.Add("Abschreibungsmethode", typeof(string));
            row[afaMethode] = getString(anlagegut.AbschreibungsMethode.Bezeichnung);
            DataColumn gesamtleistung = table.Columns.Add("Gesamtleistung", typeof(decimal));
            row[gesamtleistung] = anlagegut.Gesamtleistung;
            DataColumn leistungJahr = table.Columns.Add("LeistungImJahr", typeof(decimal));
            row[leistungJahr] = anlagegut.LeistungImJahr;
            DataColumn wiederbeschaffungswert = table.Columns.Add("Wiederbeschaffungswert", typeof(decimal));
            row[wiederbeschaffungswert] = anlagegut.Wiederbeschaffungswert;
            DataColumn kalkNg = table.Columns.Add("NutzungsdauerKA", typeof(int));
            row[kalkNg] = anlagegut.NutzungsdauerKalkulatorisch;
            DataColumn sonschrottwert = table.Columns.Add("Schrottwert", typeof(decimal));
            row[sonschrottwert] = anlagegut.Schrottwert;
            DataColumn kalk = table.Columns.Add("KalkulatorischeAbschreibung", typeof(string));
            row[kalk] = anlagegut.Kalkulatorisch?"Ja":"Nein";
            DataColumn firma = table.Columns.Add("Firma", typeof(string));
            row[firma] = User.Current.Mandant.Firma1;
            DataColumn datum = table.Columns.Add("Datum", typeof(string));
            row[datum] = DateTime.Now.ToShortDateString();
            table.Rows.Add(row);
            dataSet.Tables.Add(table);
            // This table is never added to dataSet; it reaches the report only through the
            // SubreportDataSource named "Sonderabschreibungen".
            DataTable subTable = new DataTable("ZuAbgänge");
            DataColumn datumZUA = subTable.Columns.Add("ZuAbgangsDatum", typeof(string));
            DataColumn artZUA = subTable.Columns.Add("ZuAbgangsArt", typeof(string)); 
            DataColumn betragZUA = subTable.Columns.Add("ZuAbgangsBetrag", typeof(decimal));
            DataColumn grundZUA = subTable.Columns.Add("ZuAbgangsGrund", typeof(string));
            DataColumn waehrungZUA = subTable.Columns.Add("Waehrung", typeof(string));
            // The currency code is read once by building the client's currency ID into the SQL
            // text, and the same code is written into every subreport row.
            string wkz = User.Current.Datenbankverbindung.gettext("Select aWKZ from waehrung where WaehrungID = " + User.Current.Mandant.WährungID, new WindowsControlLibrary.Parameter[0]);
            // An empty list yields a subreport table with columns but no rows.
            foreach (Sonderabschreibungen sa in sonderAbschr)
            {
                DataRow drSa = subTable.NewRow();
                drSa[datumZUA] = sa.Datum;
                drSa[artZUA] = sa.Art;
                drSa[betragZUA] = sa.Betrag;
                drSa[grundZUA] = sa.Grund;
                drSa[waehrungZUA] = wkz;
                subTable.Rows.Add(drSa);
            }
            try
            {
                // If building the preview throws, the message is shown and pf stays null, so
                // ShowPreviewForm later returns false.
                pf = new PreviewForm(User.Current, 101, 2, 2, 0, (ArrayList)null, dataSet, (MailMessage)null, true, new SubreportDataSource[] { new SubreportDataSource("Sonderabschreibungen", subTable) });

                pf.Caption = Text;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Maps null to an empty string, so printed text fields show nothing instead of a null
        /// value.
        /// </summary>
        private string getString(string value)
        {
            return (value == null) ? "" : value;
        }

        /// <summary>
        /// Used for the purchase, sale and depreciation-start dates of the single-asset row.
        /// </summary>
        private string getDate(FenvitoDate value)
        {
            // A null date prints as empty. Otherwise the short date string is cut to at most its
            // first 10 characters.
            return (value == null) ? "" : value.Date.ToShortDateString().Substring(0, Math.Min(10, value.Date.ToShortDateString().Length));
        }
        #region Code, der vom Windows Form-Designer generiert wird
        /// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is never assigned a container in this class, so this branch disposes
			// nothing unless that changes.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base dialog is disposed on both the explicit and the finalizer path.
			base.Dispose( disposing );
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // AnlageGutDruckDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(840, 525);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.MinimumSize = new System.Drawing.Size(488, 280);
            this.Name = "AnlageGutDruckDialog";
            this.ShowInTaskbar = true;
            this.Text = "Anlagegut-Druck";
            this.ResumeLayout(false);

		}
        #endregion // Code, der vom Windows Form-Designer generiert wird
    }
}
