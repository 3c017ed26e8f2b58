using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Helpers for the program's dialogs.</summary>
	public static class FenvitoDialogHelper
	{
		/// <summary>
		/// Checks the number fields inside the container; an invalid one gets the focus and the
		/// result is false.
		/// </summary>
		public static bool ValidateAllControls(Control container)
		{
			foreach (Control c in container.Controls)
			{
				LongIntTextBox tb = c as LongIntTextBox;
				if (tb != null && !tb.IsValid)
				{
					tb.Focus();
					return false;
				}
				if (!ValidateAllControls(c))
					return false;
			}
			return true;
		}
	}
}
