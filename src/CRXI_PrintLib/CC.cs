using System;
using WindowsControlLibrary.Data;

namespace CRXI_PrintLib
{
	/// <summary>
	/// A dot-matrix printer's control-code set. Codes are written as decimal byte values separated
	/// by blanks (e.g. "27 69" for ESC E); Bytes turns such a text into the bytes sent. Positions
	/// are moved by the set's own commands (MoveAbs_X, MoveRel_Y) in dots of DpiX/DpiY.
	/// </summary>
	public abstract class CC
	{
		public string Name = "";
		public string Comment = "";
		/// <summary>Printers this set is for, one name a line ('\n').</summary>
		public string AsgPrinter = "";
		public bool CP850;
		public CC BaseCC;

		public int DpiX, DpiY, OffsetX, OffsetY;
		public string Bold_On = "", Bold_Off = "", Italic_On = "", Italic_Off = "", Underline_On = "", Underline_Off = "";
		public string LetterQ = "", DraftQ = "", Unidir = "", Bidir = "";
		public string Font1 = "", Font2 = "", Font3 = "", Font4 = "", Font5 = "";
		public float Font1_Scale = 1, Font2_Scale = 1, Font3_Scale = 1, Font4_Scale = 1, Font5_Scale = 1;
		public string Paper1 = "", Paper2 = "", Paper3 = "", Slot1 = "", Slot2 = "", Slot3 = "";
		public string Cust1 = "", Cust2 = "", Cust3 = "", Cust4 = "", Cust5 = "", Cust6 = "";
		public string Prolog = "", Epilog = "";

		protected bool is_new;
		protected bool modified;
		protected FenvitoDataTable zdt;

		public bool IsNew { get { return is_new; } }
		public bool Modified { get { return modified; } }

		/// <summary>The built-in sets have nothing to store.</summary>
		public virtual void Save()
		{
		}

		/// <summary>Moves the print head to XPos dots from the left margin.</summary>
		public abstract byte[] MoveAbs_X(int XPos);

		/// <summary>Feeds the paper YPos dots.</summary>
		public abstract byte[] MoveRel_Y(int YPos);

		/// <summary>The bytes of a code text; words that are no byte value are skipped.</summary>
		public static byte[] Bytes(string code)
		{
			if (code == null) return new byte[0];
			System.Collections.Generic.List<byte> l = new System.Collections.Generic.List<byte>();
			foreach (string w in code.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
			{
				byte b;
				if (Byte.TryParse(w, out b)) l.Add(b);
			}
			return l.ToArray();
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
