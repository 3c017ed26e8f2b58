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

		private bool editmode;

		/// <summary>The record is being edited (entered by QueryEditmode, ended by LeaveEditmode).</summary>
		public bool Editmode { get { return editmode; } }

		/// <summary>Enters edit mode; true when the record may be edited.</summary>
		public virtual bool QueryEditmode()
		{
			editmode = true;
			return true;
		}

		/// <summary>Ends edit mode.</summary>
		public virtual void LeaveEditmode()
		{
			editmode = false;
		}
	}
}
