/*
 * Wraps the setting of posting marks in column fibuparameter.eKennzeichen, with Standard (ID 0) as
 * its only value. GetByID and GetValues cast what the EnumWrapper lookups return for this type.
 */
namespace WindowsControlLibrary
{
	/// <summary>Setting of the posting marks (column fibuparameter.eKennzeichen).</summary>
	public class KennzeichenEinstellung : EnumWrapper
	{
		public static readonly KennzeichenEinstellung Standard = new KennzeichenEinstellung(0, "Standard");

		private KennzeichenEinstellung(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static KennzeichenEinstellung GetByID(int id)
		{
			return (KennzeichenEinstellung)GetByID(typeof(KennzeichenEinstellung), id);
		}

		public static KennzeichenEinstellung[] GetValues()
		{
			return (KennzeichenEinstellung[])GetValues(typeof(KennzeichenEinstellung));
		}
	}
}
