using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Base of the program's small modal dialogs, with OK and Abbrechen buttons.</summary>
	public class FenvitoDialog : Form
	{
		public FenvitoDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>The dialog's OK button.</summary>
		public Button OkButton
		{
			get { return AcceptButton as Button; }
			set { AcceptButton = value; }
		}

		/// <summary>The dialog's cancel button.</summary>
		public Button AbbrechenButton
		{
			get { return CancelButton as Button; }
			set { CancelButton = value; }
		}
	}
}
