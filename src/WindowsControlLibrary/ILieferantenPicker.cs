namespace WindowsControlLibrary
{
	/// <summary>A supplier picker another module supplies (loaded by name): the picked supplier's key.</summary>
	public interface ILieferantenPicker
	{
		int LieferantID { get; set; }
	}
}
