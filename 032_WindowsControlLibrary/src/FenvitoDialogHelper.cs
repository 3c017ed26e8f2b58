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
	}
}
