namespace Fenvito.Base
{
	/// <summary>
	/// Base of the data classes whose records are edited in a mask: one record of a table, loaded
	/// by its ID through the logged-in user's connection.
	/// </summary>
	public abstract class FenvitoLockableDatenklasse : FenvitoDatenklasse, WindowsControlLibrary.ILockableDatensatz
	{
		protected FenvitoLockableDatenklasse()
		{
		}

		/// <summary>Loads the record with this ID.</summary>
		protected FenvitoLockableDatenklasse(int id) : base(id)
		{
		}

		/// <summary>Ends the mask's editing of the record.</summary>
		public virtual void LeaveEditmode()
		{
		}
	}
}
