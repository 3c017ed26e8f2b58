/*
 * Defines the filing intervals of the VAT advance return as three fixed instances numbered 0 to 2,
 * found by number or listed through the EnumWrapper helpers, which are given this type.
 */
namespace WindowsControlLibrary
{
	/// <summary>How often the VAT advance return is filed (column fibuparameter.eUSTVoranmeldung).</summary>
	public class UStVoranmeldungArt : EnumWrapper
	{
		public static readonly UStVoranmeldungArt Monatliche = new UStVoranmeldungArt(0, "Monatliche");
		public static readonly UStVoranmeldungArt Vierteljährliche = new UStVoranmeldungArt(1, "Vierteljährliche");
		public static readonly UStVoranmeldungArt Jährliche = new UStVoranmeldungArt(2, "Jährliche");

		/// <summary>
		/// The constructor is private, so these three fields are the only instances.
		/// </summary>
		private UStVoranmeldungArt(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static UStVoranmeldungArt GetByID(int id)
		{
			return (UStVoranmeldungArt)GetByID(typeof(UStVoranmeldungArt), id);
		}

		public static UStVoranmeldungArt[] GetValues()
		{
			return (UStVoranmeldungArt[])GetValues(typeof(UStVoranmeldungArt));
		}
	}
}
