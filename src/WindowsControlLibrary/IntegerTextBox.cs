using System;
using System.Globalization;

namespace WindowsControlLibrary
{
	/// <summary>A text field for a whole number between MinValue and MaxValue.</summary>
	public class IntegerTextBox : FenvitoTextBox, IContentchangeableControl, IValidatableControl
	{
		public event EventHandler ContentChanged;

		/// <summary>The control beside which an input error is shown.</summary>
		public System.Windows.Forms.Control ErrorProviderHost { get; set; }

		public int MinValue { get; set; }
		public int MaxValue { get; set; } = int.MaxValue;
		/// <summary>Display format of the number (null: plain digits).</summary>
		public string Format { get; set; }

		/// <summary>The number in the field; 0 when it is empty or not a number.</summary>
		public int Value
		{
			get
			{
				int i;
				if (int.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out i))
					return i;
				return 0;
			}
			set { Text = Format == null ? value.ToString(CultureInfo.CurrentCulture) : value.ToString(Format, CultureInfo.CurrentCulture); }
		}

		/// <summary>
		/// Checks the entry (empty, or a number within MinValue..MaxValue); false when it is refused,
		/// with its message beside ErrorProviderHost or the field.
		/// </summary>
		public bool ValidateAndAcceptChanges()
		{
			int i;
			if (Text.Trim() == "")
				return ZahlGeprüft(true, ErrorProviderHost);
			if (!int.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out i) || i < MinValue || i > MaxValue)
				return ZahlGeprüft(false, ErrorProviderHost);
			Value = i;
			return ZahlGeprüft(true, ErrorProviderHost);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (ContentChanged != null)
				ContentChanged(this, e);
		}
	}
}
