namespace WindowsControlLibrary
{
	/// <summary>
	/// Kinds of the documents accounting books (einkaufbeleg.BelegTyp): purchase documents carry
	/// the flag 0x40000000 beside their kind.
	/// </summary>
	public enum BuchhaltungBelegTyp
	{
		EINKAUF_RECHNUNG = 0x40000003,
		RETOURE = 0x40000004
	}
}
