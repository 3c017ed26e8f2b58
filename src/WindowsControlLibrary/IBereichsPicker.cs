namespace WindowsControlLibrary
{
	/// <summary>A picker of an organisation area, as other modules load it by reflection.</summary>
	public interface IBereichsPicker
	{
		int DatensatzID { get; set; }
	}
}
