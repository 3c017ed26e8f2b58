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
	}
}
