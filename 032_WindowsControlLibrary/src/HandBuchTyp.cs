namespace WindowsControlLibrary
{
	/// <summary>The manuals the windows' help opens.</summary>
	public enum HandBuchTyp
	{
		Planung
	}
}
