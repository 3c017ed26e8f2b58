using System;
using System.Text;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;
using Fenvito.Base;

namespace Stammdaten.Länder
{
	/// <summary>
	/// <b>Bundesland</b> ist die Datenklasse für die Tabelle bundesland
	/// </summary>
	public class Bundesland : Fenvito.Base.FenvitoDatenklasse
	{
		/// <summary>
		/// Die Länder-ID
		/// </summary>
		private int landID;

		/// <summary>
		/// Der Name des Bundeslands
		/// </summary>
		private string name;

		public int LandID
		{
			get { return landID; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

        /// <summary>
        /// Referenz auf das Bundesland schema
        /// </summary>
        private BundeslandTable t = Tables.Bundesland;

        /// <summary>
        /// Vorlage des Bundeslands für eine neue Instanz.
        /// </summary>
        /// <param name="land">Das Land, zu dem das Bundesland gehört.</param>
		public Bundesland(Land land)
            : base(land)
		{
			this.landID = land.ID;
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="land">Das Land, zu dem das Bundesland gehört.</param>
		/// <param name="bundID">Die ID des Bundeslands.</param>
        public Bundesland(Land land, int bundID)
            : base(land, bundID)
		{
			this.landID = land.ID;
		}

        protected override void Insert()
        {
            Parameter[] par = GetSaveFields();
            Parameter[] par2 = new Parameter[par.Length + 1];

            Array.Copy(par, par2, par.Length);

            // Zunächst eine noch nicht verwendete ID ermitteln.
            int id = Db.NextAvailableID(t.TableName, t.PrimaryKey.ColumnName);

            par2[par2.Length - 1] = new Parameter(t.PrimaryKey.ColumnName, id);

            // Die neue Liste in eine neue Zeile einfuegen
            Db.InsertValues(t.TableName, par2);
            ID = id;
        }

        protected override void CreateEntityParameter(EntityParams parms)
        {
            parms.EntityBezeichnung = "Bundesland";
            parms.EntityGeschlecht = Geschlecht.Sächlich;
            parms.Tabelle = Tables.Bundesland;
        }

        protected override Parameter[] GetSaveFields()
        {
            Parameter[] par = new Parameter[]
            {
                new Parameter(t.aBundName, Name),
            
                new Parameter(t.LandID, LandID)
            };

            return par;
        }


        protected override void LoadFields(IDataReaderEx rd)
        {
            Name = rd.GetString(t.aBundName.ColumnName);
        }
    }
}
