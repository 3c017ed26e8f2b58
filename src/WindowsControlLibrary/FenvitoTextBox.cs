using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A text field; a protected field can't be edited.</summary>
	public class FenvitoTextBox : TextBox, IProtectableControl, IContentchangeableControl
	{
		/// <summary>Enter in the field starts the search of the panel it stands on.</summary>
		public bool SucheBeginnenBeiEnter { get; set; }

		/// <summary>The user changed the text.</summary>
		public event EventHandler ContentChanged;

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (ContentChanged != null)
				ContentChanged(this, e);
		}

		public bool Protected
		{
			get { return ReadOnly; }
			set { ReadOnly = value; }
		}

		/// <summary>The field stays as it is: its protection is not changed from outside.</summary>
		public bool ProtectedSperre { get; set; }

		/// <summary>Enter moves the focus on to the next field.</summary>
		public bool TabForwardHandling { get; set; }

		private ErrorProvider error;

		/// <summary>
		/// Ends a number field's check: a refused entry gets its message beside the field (or beside
		/// <paramref name="neben"/>), an accepted one clears it; returns whether it is accepted. A
		/// protected field shows what the program put there and is not refused.
		/// </summary>
		protected bool ZahlGeprüft(bool gültig, Control neben)
		{
			gültig = gültig || Protected;
			if (!gültig || error != null)
				(error ?? (error = new ErrorProvider())).SetError(neben ?? this, gültig ? "" : Fenvito.Globalization.Sprachtools.Translate("Bitte geben Sie eine gültige Zahl ein."));
			return gültig;
		}
	}
}
