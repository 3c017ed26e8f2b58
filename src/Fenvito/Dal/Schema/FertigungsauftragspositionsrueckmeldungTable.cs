namespace Fenvito.Dal.Schema
{
	/// <summary>Table fertigungsauftragspositionsrueckmeldung: a quantity and time report on an order position.</summary>
	public class FertigungsauftragspositionsrueckmeldungTable : Table
	{
		public override Column PrimaryKey
		{
			get { return new Column("RueckmeldungID"); }
		}

		public FertigungsauftragspositionsrueckmeldungTable() : base("fertigungsauftragspositionsrueckmeldung")
		{
		}
	}
}
