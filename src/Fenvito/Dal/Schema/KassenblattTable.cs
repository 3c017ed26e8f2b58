/*
 * Describes table kassenblatt with every column as a TableColumn tied to this instance, so each
 * can be selected, sorted and compared in a SelectQuery.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table kassenblatt: the sheets (sessions) of a cash book.</summary>
	public class KassenblattTable : Table
	{
		public readonly TableColumn KassenblattID;
		public readonly TableColumn KassenbuchID;
		public readonly TableColumn PeriodeID;
		public readonly TableColumn GeoeffnetBearbeiterID;
		public readonly TableColumn dateVerbucht;

		public KassenblattTable() : base("kassenblatt")
		{
			// The columns are set here because a field initializer can't pass this; with no
			// PrimaryKey override the key is the base's "kassenblattID".
			KassenblattID = new TableColumn(this, "KassenblattID");
			KassenbuchID = new TableColumn(this, "KassenbuchID");
			PeriodeID = new TableColumn(this, "PeriodeID");
			GeoeffnetBearbeiterID = new TableColumn(this, "GeoeffnetBearbeiterID");
			dateVerbucht = new TableColumn(this, "dateVerbucht");
		}
	}
}
