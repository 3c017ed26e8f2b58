/*
 * Holds one vehicle event record (vehicle ID, date, description, handler's surname and first name,
 * cost, VAT and receipt number) that belongs to a parent record. It maps the record to the
 * Fahrzeugereignisse table through the base class's hooks: GetSaveFields writes the fields and
 * LoadFields reads them back.
 */
using Fenvito;
using Fenvito.Base;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace Logistik.Fuhrpark
{
    public class Ereigniss : Fenvito.Base.FenvitoDatenklasse
    {
        int fahrzeugid;
        WindowsControlLibrary.FenvitoDate datum;
        decimal kosten;
        decimal ust;
        string bezeichnung = "";
        string bearbeiterName = "";
        /// <summary>
        /// This field backs BearbeiterVorname and the aBearbeiterVorname column.
        /// </summary>
        string bearbeiteVorname = "";
        FahrzeugereignisseTable table = Tables.Fahrzeugereignisse;
        string belegnr = "";

        /// <summary>
        /// A new record is tied to its parent; the second constructor also takes the ID of an
        /// existing row.
        /// </summary>
        public Ereigniss(WindowsControlLibrary.IDatensatz parent)
            : base(parent) { }
        public Ereigniss(WindowsControlLibrary.IDatensatz parent, int id)
            : base(parent, id) { }

        public int Fahrzeugid
        {
            get { return fahrzeugid; }
            set { fahrzeugid = value; }
        }

        public WindowsControlLibrary.FenvitoDate Datum
        {
            get { return datum; }
            set { datum = value; }
        }

        public decimal Kosten
        {
            get { return kosten; }
            set { kosten = value; }
        }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        public string BearbeiterName
        {
            get { return bearbeiterName; }
            set { bearbeiterName = value; }
        }

        public string BearbeiterVorname
        {
            get { return bearbeiteVorname; }
            set { bearbeiteVorname = value; }
        }

        public decimal UST
        {
            get { return ust; }
            set { ust = value; }
        }

        public string BelegNr
        {
            get { return belegnr; }
            set { belegnr = value; }
        }

        /// <summary>
        /// Gives the base class the table, the display name and no grammatical gender.
        /// </summary>
        protected override void CreateEntityParameter(EntityParams parms)
        {
            parms.Tabelle = Fenvito.Dal.Schema.Tables.Fahrzeugereignisse;
            parms.EntityBezeichnung = "Ereigniss";
            parms.EntityGeschlecht = Geschlecht.Kein;
        }

        /// <summary>
        /// Writes eight columns. Cost and VAT are stored as given, and nothing in this class
        /// derives one from the other.
        /// </summary>
        protected override Parameter[] GetSaveFields()
        {
            Parameter[] p ={	new Parameter(table.FahrzeugID,fahrzeugid),
								new Parameter(table.DatetimeDatum,datum),
								new Parameter(table.aBezeichnung,bezeichnung),
								new Parameter(table.aBearbeiterName,bearbeiterName),
								new Parameter(table.aBearbeiterVorname,bearbeiteVorname),
								new Parameter(table.fpKosten,kosten),
								new Parameter(table.fpUST,ust),
								new Parameter(table.aBelegNr,belegnr)};
            return p;
        }

        /// <summary>
        /// The date is read with GetFenvitoDate into a FenvitoDate; every other column uses a plain
        /// getter, so none is read null-safe here.
        /// </summary>
        protected override void LoadFields(IDataReaderEx rd)
        {
            fahrzeugid = rd.GetInt32(table.FahrzeugID.ColumnName);
            datum = rd.GetFenvitoDate(table.DatetimeDatum.ColumnName);
            kosten = rd.GetDecimal(table.fpKosten.ColumnName);
            bezeichnung = rd.GetString(table.aBezeichnung.ColumnName);
            bearbeiterName = rd.GetString(table.aBearbeiterName.ColumnName);
            bearbeiteVorname = rd.GetString(table.aBearbeiterVorname.ColumnName);
            ust = rd.GetDecimal(table.fpUST.ColumnName);
            belegnr = rd.GetString(table.aBelegNr.ColumnName);
        }

        /// <summary>
        /// No checks run, so any combination of values is saved, including zero cost and empty
        /// strings.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
        }		
    }
}
