using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Helpers for the input checks of masks and dialogs.</summary>
	public static class FenvitoDialogHelper
	{
		/// <summary>Validates every control inside <paramref name="container"/>; false if one refuses its input.</summary>
		public static bool ValidateAllControls(ContainerControl container)
		{
			return container.ValidateChildren();
		}

		/// <summary>
		/// Checks the number fields inside a control that is no container control (a group box);
		/// an invalid one gets the focus and the result is false.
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
