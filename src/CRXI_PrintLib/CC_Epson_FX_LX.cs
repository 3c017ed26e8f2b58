/*
 * Supplies the 9-pin Epson FX/LX control codes; its feed counts in 216 dots an inch, and Font3 is
 * the single byte 15 with scale 0.58.
 */
namespace CRXI_PrintLib
{
	/// <summary>The Epson FX/LX (9-pin ESC/P) code set (ESC $ moves in 1/60", ESC J feeds in 1/216").</summary>
	public class CC_Epson_FX_LX : CC
	{
		public CC_Epson_FX_LX()
		{
			Name = "EPSON FX/LX";
			DpiX = 60; DpiY = 216;
			Bold_On = "27 69"; Bold_Off = "27 70";
			Italic_On = "27 52"; Italic_Off = "27 53";
			Underline_On = "27 45 1"; Underline_Off = "27 45 0";
			LetterQ = "27 120 1"; DraftQ = "27 120 0";
			Unidir = "27 85 1"; Bidir = "27 85 0";
			Font1 = "27 80"; Font2 = "27 77"; Font3 = "15"; Font4 = "27 77 15"; Font5 = "27 87 1";
			Font1_Scale = 1.0f; Font2_Scale = 0.83f; Font3_Scale = 0.58f; Font4_Scale = 0.5f; Font5_Scale = 2.0f;
		}

		public override byte[] MoveAbs_X(int XPos)
		{
			return new byte[] { 27, 36, (byte)(XPos % 256), (byte)(XPos / 256) };
		}

		public override byte[] MoveRel_Y(int YPos)
		{
			// This borrows the ESC/P2 stepwise feed, so a move over 255 dots is split into several
			// commands.
			return CC_ESC_P2.Feed(YPos, 74);
		}
	}
}
