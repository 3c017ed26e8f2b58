/*
 * Names the fertigungsauftrag table and its single column AuftragID.
 */
namespace Fenvito.Dal.Schema
{
	public class FertigungsauftragTable : Table
	{
		public readonly Column AuftragID = new Column("AuftragID");

		public FertigungsauftragTable() : base("fertigungsauftrag")
		{
		}
	}
}
