using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>
	/// Picks a document of the given type by its number.
	/// </summary>
	public class BelegPicker : BasePicker
	{
		public IBeleg Beleg { get; set; }

		public string BelegNummer
		{
			get { return Beleg == null ? "" : Beleg.BelegNummer; }
			set { }
		}

		/// <summary>The kind of documents offered.</summary>
		public BelegTyp BelegTyp { get; set; }

		/// <summary>Whether a document opened from the picker is an MDI child window (false: a dialog).</summary>
		public bool BelegEditFormMDI { get; set; } = true;

		/// <summary>Which documents the search offers for the manual control centre (Keiner: all).</summary>
		public LEFsuchmodus LefSuchmodus { get; set; }
	}
}
