using System;

namespace WindowsControlLibrary
{
	/// <summary>A text box for a decimal number shown in Format (e.g. "n2").</summary>
	public class DecimalTextBox : FenvitoTextBox
	{
		private string format = "n2";

		public decimal MaxValue { get; set; }

		public decimal MinValue { get; set; }

		public string Format
		{
			get { return format; }
			set { format = value; }
		}

		/// <summary>The number in the box; 0 when it is empty or no number.</summary>
		public decimal Value
		{
			get
			{
				decimal d;
				return decimal.TryParse(Text, out d) ? d : 0m;
			}
			set { Text = value.ToString(format); }
		}
	}
}
