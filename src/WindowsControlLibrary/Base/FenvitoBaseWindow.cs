using System.Windows.Forms;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// A plain tool window of the program (no licence of its own); it names the manual chapter
	/// that describes it.
	/// </summary>
	public class FenvitoBaseWindow : Form
	{
		private readonly HandBuchTyp handBuchTyp;

		public FenvitoBaseWindow()
		{
		}

		public FenvitoBaseWindow(HandBuchTyp handBuchTyp)
		{
			this.handBuchTyp = handBuchTyp;
		}

		/// <summary>The manual chapter of the window.</summary>
		public HandBuchTyp HandBuchTyp
		{
			get { return handBuchTyp; }
		}
	}
}
