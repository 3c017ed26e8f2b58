using System;
using WindowsControlLibrary;

namespace InventurModul
{
	/// <summary>
	/// Repairs for the administrator: reset all stock levels, or all merchandise documents, of the
	/// tenant. The stock and document tables belong to the LagerModul and BelegeModul, which are not
	/// in the build yet; until they are, both repairs report that nothing was done.
	/// </summary>
	public static class FIXIt
	{
		public static bool ResetLagerbestände(DB_Connection db)
		{
			return false;
		}

		public static bool ResetWaWiBelege(DB_Connection db)
		{
			return false;
		}
	}
}
