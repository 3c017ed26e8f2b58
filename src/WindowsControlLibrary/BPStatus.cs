/*
 * Fixed posting-period statuses, each an instance holding a number and a name; look-up by number
 * and the list of all go through the base wrapper's generic methods.
 */
namespace WindowsControlLibrary
{
	/// <summary>The status of a posting period (column buchungsperiode.eStatus).</summary>
	public class BPStatus : EnumWrapper
	{
		public static readonly BPStatus Kein = new BPStatus(0, "Kein");
		public static readonly BPStatus Aktuell = new BPStatus(1, "Aktuell");
		public static readonly BPStatus Folgeperiode = new BPStatus(2, "Folgeperiode");
		public static readonly BPStatus Vorperiode = new BPStatus(3, "Vorperiode");
		public static readonly BPStatus LtzMonVorjahr = new BPStatus(4, "LtzMonVorjahr");

		private BPStatus(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		/// <summary>
		/// The base look-up's result is cast back to this type.
		/// </summary>
		public static BPStatus GetByID(int id)
		{
			return (BPStatus)GetByID(typeof(BPStatus), id);
		}

		public static BPStatus[] GetValues()
		{
			return (BPStatus[])GetValues(typeof(BPStatus));
		}
	}
}
