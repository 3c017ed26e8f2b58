/*
 * Binds the table name Anrede for queries and declares no columns of its own.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Anrede: salutations.</summary>
	public class AnredeTable : Table
	{
		public AnredeTable() : base("Anrede")
		{
		}
	}
}
