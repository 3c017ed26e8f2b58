namespace Fenvito.Dal.Schema
{
	/// <summary>Table UStPositionen: the lines of the VAT return forms, per year.</summary>
	public class UstpositionenTable : Table
	{
		public readonly TableColumn Jahr;

		public UstpositionenTable() : base("UStPositionen")
		{
			Jahr = new TableColumn(this, "Jahr");
		}
	}
}
