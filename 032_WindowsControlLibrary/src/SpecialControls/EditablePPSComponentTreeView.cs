namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>A component tree list whose rows the user adds, edits and deletes.</summary>
	public class EditablePPSComponentTreeView : PPSComponentTreeView
	{
		/// <summary>Activating the empty row adds a new item.</summary>
		public bool NeuItemActivated { get; set; }
	}
}
