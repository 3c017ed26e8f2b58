using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>
	/// Picks a storage place, optionally limited to one storage area (owned by issue 15's list
	/// helper; here only the members the order windows call).
	/// </summary>
	public class LagerPicker : BasePicker
	{
		private LagerPlatz lagerplatz;

		/// <summary>The area the choice is limited to; null allows all areas.</summary>
		public LagerBereich LagerBereich { get; set; }

		/// <summary>The choice offers the places of a stock-taking instead of all places.</summary>
		public bool LagerAuswahlAusInventur { get; set; }

		/// <summary>The chosen place; shows its full name.</summary>
		public LagerPlatz Lagerplatz
		{
			get { return lagerplatz; }
			set
			{
				lagerplatz = value;
				tbBezeichnung.Text = value == null ? "" : value.FullName;
			}
		}
	}
}
