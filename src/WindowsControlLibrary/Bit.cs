/*
 * Single-bit masks, each 1 shifted left by its index: Bit3 = 1 << 3 = 8.
 */
namespace WindowsControlLibrary
{
	/// <summary>Single-bit masks for flag fields.</summary>
	public static class Bit
	{
		public const int Bit0 = 1 << 0;
		public const int Bit1 = 1 << 1;
		public const int Bit2 = 1 << 2;
		public const int Bit3 = 1 << 3;
		public const int Bit4 = 1 << 4;
		public const int Bit5 = 1 << 5;
		public const int Bit6 = 1 << 6;
		public const int Bit7 = 1 << 7;
	}
}
