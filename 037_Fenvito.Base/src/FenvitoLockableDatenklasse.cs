namespace Fenvito.Base
{
	/// <summary>
	/// Base of the data classes whose records are edited in a mask: one record of a table, loaded
	/// by its ID through the logged-in user's connection.
	/// </summary>
	public abstract class FenvitoLockableDatenklasse : FenvitoDatenklasse
	{
		protected FenvitoLockableDatenklasse()
		{
		}

		/// <summary>Loads the record with this ID.</summary>
		protected FenvitoLockableDatenklasse(int id) : base(id)
		{
		}
	}
}
