using System;
using System.Globalization;

namespace WindowsControlLibrary
{
	/// <summary>A text field for a decimal number, shown in Format (e.g. "n2") when one is set.</summary>
	public class DecimalTextBox : FenvitoTextBox, IValidatableControl
	{
		/// <summary>A click selects the whole content, so typing replaces it.</summary>
		public bool SelectContentOnClick { get; set; }

		public decimal MinValue { get; set; }
		public decimal MaxValue { get; set; } = decimal.MaxValue;
		/// <summary>Display format of the number (e.g. "n2"; null: as typed).</summary>
		public string Format { get; set; }

		/// <summary>The field may be left empty.</summary>
		public bool AllowEmpty { get; set; } = true;
		/// <summary>The field may hold 0.</summary>
		public bool AllowZero { get; set; } = true;

		/// <summary>
		/// Checks the entry (a number, not empty or 0 unless allowed, within MinValue..MaxValue) and
		/// shows it formatted; false when it is refused, with its message beside the field.
		/// </summary>
		public bool ValidateAndAcceptChanges()
		{
			decimal d;
			if (Text.Trim() == "")
				return ZahlGeprüft(AllowEmpty, null);
			if (!decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out d))
				return ZahlGeprüft(false, null);
			if ((d == 0 && !AllowZero) || d < MinValue || d > MaxValue)
				return ZahlGeprüft(false, null);
			Value = d;
			return ZahlGeprüft(true, null);
		}

		/// <summary>The number in the field; 0 when it is empty or not a number.</summary>
		public decimal Value
		{
			get
			{
				decimal d;
				if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out d))
					return d;
				return 0;
			}
			set { Text = Format == null ? value.ToString(CultureInfo.CurrentCulture) : value.ToString(Format, CultureInfo.CurrentCulture); }
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (SelectContentOnClick)
				SelectAll();
		}
	}
}
