using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>The program's key bindings: which key triggers which action.</summary>
	public class FenvitoTastenBelegung
	{
		/// <summary>The key bound to an action: F4 opens the picker beside a field.</summary>
		public static Keys GetKey(FenvitoKeyActions action)
		{
			switch (action)
			{
				case FenvitoKeyActions.IMAGE_RIGHT:
					return Keys.F4;
				case FenvitoKeyActions.Löschen:
					return Keys.Delete;
			}
			return Keys.None;
		}
	}
}
