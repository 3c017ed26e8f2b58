namespace Import
{
	/// <summary>
	/// One line of a mapping file: the new ID of an old record and the extra text beside it
	/// ("NULL" as neuID when the old record has no mapping).
	/// </summary>
	public struct Info
	{
		public string neuID;
		public string Text;
	}
}
