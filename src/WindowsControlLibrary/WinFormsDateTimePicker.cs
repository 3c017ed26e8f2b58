using System;
using System.Globalization;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>The plain WinForms date and time picker as the masks use it.</summary>
	public class WinFormsDateTimePicker : DateTimePicker
	{
		/// <summary>
		/// A text sets the value as the WinForms picker of .NET does: parsed in the current culture
		/// ("09:30" is today at 09:30), an empty text gives now. (Mono's picker reads only its own
		/// display format, such as "HH:mm 'Uhr'".)
		/// </summary>
		public override string Text
		{
			get { return base.Text; }
			set { Value = string.IsNullOrEmpty(value) ? DateTime.Now : DateTime.Parse(value, CultureInfo.CurrentCulture); }
		}
	}
}
