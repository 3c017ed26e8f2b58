using System;
using System.Globalization;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>The plain WinForms date and time picker as the masks use it.</summary>
	public class WinFormsDateTimePicker : DateTimePicker
	{
		/// <summary>
		/// A text is read as a date or time of the current culture, as .NET's picker does (Mono's
		/// reads it only in the picker's own display format, so "08:00" failed under "HH:mm 'Uhr'").
		/// </summary>
		public override string Text
		{
			get { return base.Text; }
			set
			{
				if (string.IsNullOrEmpty(value))
					base.Text = value;
				else
					Value = DateTime.Parse(value, CultureInfo.CurrentCulture);
			}
		}
	}
}
