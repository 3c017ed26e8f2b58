using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A text box for whole numbers between MinValue and MaxValue.</summary>
	public class IntegerTextBox : FenvitoTextBox
	{
		public int MinValue { get; set; } = int.MinValue;
		public int MaxValue { get; set; } = int.MaxValue;
		/// <summary>The number's display format.</summary>
		public string Format { get; set; }

		/// <summary>The number entered; 0 when the text is not a number.</summary>
		public int Value
		{
			get
			{
				int v;
				return Int32.TryParse(Text, out v) ? Math.Max(MinValue, Math.Min(MaxValue, v)) : 0;
			}
			set { Text = value.ToString(Format); }
		}
	}
}
