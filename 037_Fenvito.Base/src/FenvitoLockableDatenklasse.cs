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

		private bool editiermodus;

		/// <summary>Whether the record is being edited.</summary>
		public bool Editiermodus
		{
			get { return editiermodus; }
		}

		/// <summary>Starts editing the record; true when it had to be loaded anew for that.</summary>
		public bool QueryEditmode()
		{
			editiermodus = true;
			return false;
		}

		public void LeaveEditmode()
		{
			editiermodus = false;
		}
	}
}
