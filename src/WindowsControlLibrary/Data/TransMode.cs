namespace WindowsControlLibrary.Data
{
	/// <summary>How FenvitoDataTable.Update writes: on its own, or inside the caller's transaction.</summary>
	public enum TransMode
	{
		None = 0,
		Transaction = 1
	}
}
