/*
 * Supplies the PCL III control codes, which move by ASCII commands with decimal numbers instead of
 * binary bytes.
 */
using System.Text;

namespace CRXI_PrintLib
{
	/// <summary>The HP PCL III code set (300 dpi; ESC * p moves in dots).</summary>
	public class CC_PCL_III : CC
	{
		public CC_PCL_III()
		{
			Name = "PCL III";
			DpiX = 300; DpiY = 300;
			Bold_On = "27 40 115 51 66"; Bold_Off = "27 40 115 48 66";
			Italic_On = "27 40 115 49 83"; Italic_Off = "27 40 115 48 83";
			Underline_On = "27 38 100 48 68"; Underline_Off = "27 38 100 64";
			Font1 = "27 40 115 49 48 72"; Font2 = "27 40 115 49 50 72"; Font3 = "27 40 115 49 54 46 54 55 72";
			Font1_Scale = 1.0f; Font2_Scale = 0.83f; Font3_Scale = 0.6f;
			Slot1 = "27 38 108 49 72"; Slot2 = "27 38 108 52 72"; Slot3 = "27 38 108 50 72";
			// ZFormatEngine sends this same code both before the text and after it.
			Prolog = "27 69";
			Epilog = "27 69";
		}

		public override byte[] MoveAbs_X(int XPos)
		{
			// 150 dots becomes ESC * p 150 X, and the decimal text lets XPos go past 65535.
			return Encoding.ASCII.GetBytes("\x1B*p" + XPos + "X");
		}

		public override byte[] MoveRel_Y(int YPos)
		{
			return Encoding.ASCII.GetBytes("\x1B*p+" + YPos + "Y");
		}
	}
}
