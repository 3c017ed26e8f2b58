namespace VDA
{
	/// <summary>Turns the call-offs of a loaded file into customer orders.</summary>
	public interface IVDA4905import
	{
		string LieferabrufImport(System.Windows.Forms.Form parent);
	}
}
