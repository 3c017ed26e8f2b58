namespace BankenModul
{
	/// <summary>
	/// A bank: its German bank code (BLZ) and name.
	/// </summary>
	public class Bank
	{
		public readonly string BLZ;
		public readonly string Name;

		public Bank(string blz, string name)
		{
			BLZ = blz;
			Name = name;
		}
	}
}
