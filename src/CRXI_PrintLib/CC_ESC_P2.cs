/*
 * Supplies the ESC/P2 control codes, along with the shared Feed that the other ESC sets call for
 * their paper moves.
 */
namespace CRXI_PrintLib
{
	/// <summary>The Epson ESC/P2 code set (360 dpi; ESC $ moves in 1/60", ESC J feeds in 1/180").</summary>
	public class CC_ESC_P2 : CC
	{
		public CC_ESC_P2()
		{
			Name = "ESC/P2";
			DpiX = 60; DpiY = 180;
			Bold_On = "27 69"; Bold_Off = "27 70";
			Italic_On = "27 52"; Italic_Off = "27 53";
			Underline_On = "27 45 1"; Underline_Off = "27 45 0";
			LetterQ = "27 120 1"; DraftQ = "27 120 0";
			Unidir = "27 85 1"; Bidir = "27 85 0";
			Font1 = "27 80"; Font2 = "27 77"; Font3 = "27 103"; Font4 = "27 80 15"; Font5 = "27 87 1";
			Font1_Scale = 1.0f; Font2_Scale = 0.83f; Font3_Scale = 0.67f; Font4_Scale = 0.6f; Font5_Scale = 2.0f;
			Slot1 = "27 25 49"; Slot2 = "27 25 50"; Slot3 = "27 25 48";
		}

		public override byte[] MoveAbs_X(int XPos)
		{
			// The position is sent as two bytes, low first, so 1000 dots gives 232, 3; positions
			// from 65536 on wrap in the high byte.
			return new byte[] { 27, 36, (byte)(XPos % 256), (byte)(XPos / 256) };
		}

		public override byte[] MoveRel_Y(int YPos)
		{
			return Feed(YPos, 74);
		}

		/// <summary>ESC J n in steps of at most 255.</summary>
		internal static byte[] Feed(int YPos, byte cmd)
		{
			System.Collections.Generic.List<byte> l = new System.Collections.Generic.List<byte>();
			// Feed emits one command per step of at most 255 dots, so 600 gives 255, 255 and 90; a
			// zero or negative YPos gives no bytes.
			for (; YPos > 0; YPos -= 255)
			{
				l.Add(27); l.Add(cmd); l.Add((byte)System.Math.Min(YPos, 255));
			}
			return l.ToArray();
		}
	}
}
