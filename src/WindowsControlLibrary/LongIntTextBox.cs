using System.Globalization;

namespace WindowsControlLibrary
{
	/// <summary>A text field for a whole number (long).</summary>
	public class LongIntTextBox : FenvitoTextBox, IValidatableControl
	{
		/// <summary>Display format of the number; null shows it plainly.</summary>
		public string Format { get; set; }

		public long MinValue { get; set; }

		/// <summary>The number in the field; 0 when it is empty or not a number.</summary>
		public long Value
		{
			get
			{
				long l;
				if (long.TryParse(Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out l))
					return l;
				return 0;
			}
			set { Text = value.ToString(Format, CultureInfo.CurrentCulture); }
		}

		/// <summary>Empty, or a whole number not below MinValue.</summary>
		public bool IsValid
		{
			get
			{
				long l;
				return Text.Trim() == "" || (long.TryParse(Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out l) && l >= MinValue);
			}
		}

		/// <summary>IsValid; a refused entry gets its message beside the field.</summary>
		public bool ValidateAndAcceptChanges()
		{
			return ZahlGeprüft(IsValid, null);
		}
	}
}
