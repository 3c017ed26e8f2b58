namespace WindowsControlLibrary
{
	/// <summary>A text field with a list of suggestions to pick from (e.g. dialling codes).</summary>
	public class InputHelperCombo : FenvitoComboBox
	{
	}
}
