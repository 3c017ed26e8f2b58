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
	}
}
