using StücklistenModul;
using WindowsControlLibrary;

namespace ArtikelModul
{
	/// <summary>Picks a bill of materials; the number field shows its ID.</summary>
	public class StücklistenPicker : BasePicker
	{
		private Stückliste stückliste;

		public StücklistenPicker() : base(true)
		{
		}

		/// <summary>The picked bill of materials, or null.</summary>
		public Stückliste Stückliste
		{
			get { return stückliste; }
			set
			{
				stückliste = value;
				tbNummer.Text = value == null ? "" : value.ID.ToString();
				OnAuswahlGeändert();
			}
		}
	}
}
