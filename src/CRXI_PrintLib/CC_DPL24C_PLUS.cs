/*
 * Supplies the DPL24C PLUS control codes, which match CC_ESC_P2 except for Font4 and its scale,
 * and has no paper slots.
 */
namespace CRXI_PrintLib
{
	/// <summary>The Fujitsu DPL24C PLUS code set (24-pin, ESC/P compatible; ESC J feeds in 1/180").</summary>
	public class CC_DPL24C_PLUS : CC
	{
		public CC_DPL24C_PLUS()
		{
			Name = "DPL24C PLUS";
			DpiX = 60; DpiY = 180;
			Bold_On = "27 69"; Bold_Off = "27 70";
			Italic_On = "27 52"; Italic_Off = "27 53";
			Underline_On = "27 45 1"; Underline_Off = "27 45 0";
			LetterQ = "27 120 1"; DraftQ = "27 120 0";
			Unidir = "27 85 1"; Bidir = "27 85 0";
			Font1 = "27 80"; Font2 = "27 77"; Font3 = "27 103"; Font4 = "27 77 15"; Font5 = "27 87 1";
			Font1_Scale = 1.0f; Font2_Scale = 0.83f; Font3_Scale = 0.67f; Font4_Scale = 0.5f; Font5_Scale = 2.0f;
		}

		public override byte[] MoveAbs_X(int XPos)
		{
			// XPos goes low byte first, then high byte, so 300 dots gives 44, 1.
			return new byte[] { 27, 36, (byte)(XPos % 256), (byte)(XPos / 256) };
		}

		public override byte[] MoveRel_Y(int YPos)
		{
			// Feeds reuse CC_ESC_P2.Feed with 74 as the command byte.
			return CC_ESC_P2.Feed(YPos, 74);
		}
	}
}
