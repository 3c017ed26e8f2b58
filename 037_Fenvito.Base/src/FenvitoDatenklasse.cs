using WindowsControlLibrary;

namespace Fenvito.Base
{
	/// <summary>
	/// A data class whose records belong to a parent record (a vehicle's reminders, a carrier's
	/// transport types); loaded, saved and deleted like any data class.
	/// </summary>
	public abstract class FenvitoDatenklasse : FenvitoLockableDatenklasse
	{
		private readonly IDatensatz parent;

		protected FenvitoDatenklasse(IDatensatz parent)
		{
			this.parent = parent;
		}

		protected FenvitoDatenklasse(IDatensatz parent, int id) : base(id)
		{
			this.parent = parent;
		}

		public IDatensatz Parent
		{
			get { return parent; }
		}
	}
}
