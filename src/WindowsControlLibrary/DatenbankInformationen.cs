namespace WindowsControlLibrary
{
	/// <summary>Fixed records of the tenant database the program names by number.</summary>
	public class DatenbankInformationen
	{
		/// <summary>Units by their number in table einheit (Stück is the row the schema gives, 32 'ST').</summary>
		public enum Einheit
		{
			Minuten = 12,
			Quadratmeter = 22,
			Stück = 32
		}
	}
}
