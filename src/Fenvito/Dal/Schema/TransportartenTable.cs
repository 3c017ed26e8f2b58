/*
 * Names table Transportarten's two ID columns as unqualified Column objects.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Transportarten: the transport types of a carrier.</summary>
	public class TransportartenTable : Table
	{
		public readonly Column glTransportartenID = new Column("glTransportartenID");
		public readonly Column glTransportdienstID = new Column("glTransportdienstID");

		public TransportartenTable() : base("Transportarten")
		{
		}

		/// <summary>
		/// Builds a new Column "glTransportartenID" on each read instead of returning the field;
		/// the base would give "TransportartenID".
		/// </summary>
		public override Column PrimaryKey
		{
			get { return new Column("glTransportartenID"); }
		}
	}
}
