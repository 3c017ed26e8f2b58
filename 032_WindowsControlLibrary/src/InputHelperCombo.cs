namespace WindowsControlLibrary
{
	/// <summary>A combo box that offers earlier inputs (dialling codes) and takes any text.</summary>
	public class InputHelperCombo : FenvitoComboBox
	{
	}
}
