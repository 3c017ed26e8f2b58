using WindowsControlLibrary;

namespace Terminal.Steuerelemente
{
	/// <summary>A key of the on-screen keyboard: it shows and types its value.</summary>
	public class WertButton : FenvitoButton
	{
		private string wert;

		/// <summary>The value the key types; setting it also sets the key's caption.</summary>
		public string Wert
		{
			get { return wert; }
			set
			{
				wert = value;
				Text = value;
			}
		}

		/// <summary>Sets the typed value but keeps the caption (for control characters).</summary>
		public void NurWertSetzen(string wert)
		{
			this.wert = wert;
		}
	}
}
