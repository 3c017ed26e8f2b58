namespace BankenModul
{
	/// <summary>
	/// A bank: its German bank code (BLZ) and name.
	/// </summary>
	public class Bank
	{
		public readonly string BLZ;
		public readonly string Name;

		/// <summary>The bank's address, or null when not known.</summary>
		public WindowsControlLibrary.Anschrift Anschrift;

		public Bank(string blz, string name)
		{
			BLZ = blz;
			Name = name;
		}
	}
}
