namespace WindowsControlLibrary
{
	/// <summary>The manual a window's help belongs to.</summary>
	public enum HandBuchTyp
	{
		Standard = 0,
		LeistungsBeschreibung = 1
	}
}
